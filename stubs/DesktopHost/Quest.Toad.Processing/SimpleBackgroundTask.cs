// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Processing
{
    /// <summary>A background task with only a description (no steps, not cancellable).</summary>
    public partial class SimpleBackgroundTask : IBackgroundTask
    {
        public SimpleBackgroundTask(string description) { Description = description; }
        public string Description { get; private set; }
        public bool CanCancel { get; set; }
        public int TotalSteps { get { return 0; } }
        public bool Processing { get; set; } = true;
        public int FinishedSteps { get { return 0; } }
        public void Cancel() { if (CancelInvoked != null) CancelInvoked(this, System.EventArgs.Empty); }
    }
}
