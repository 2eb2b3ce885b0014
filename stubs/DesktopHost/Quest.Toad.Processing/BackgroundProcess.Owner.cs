// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Processing
{
    public sealed partial class BackgroundProcess
    {
        /// <summary>A background task run for an owner (a window that shows its progress).</summary>
        public BackgroundProcess(IBackgroundTask task, object owner) : this(task) { Owner = owner; }
        public object Owner { get; private set; }
    }
}
