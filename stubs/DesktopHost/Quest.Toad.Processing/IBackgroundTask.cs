// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Processing
{
    /// <summary>Work shown in the host's background-process indicator while it runs.</summary>
    public interface IBackgroundTask
    {
        string Description { get; }
        bool CanCancel { get; }
        int TotalSteps { get; }
        bool Processing { get; }
        int FinishedSteps { get; }
        void Cancel();
    }
}
