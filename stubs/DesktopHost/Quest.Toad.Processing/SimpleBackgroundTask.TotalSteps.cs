// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Processing
{
    public partial class SimpleBackgroundTask
    {
        /// <summary>A task with a number of steps; -1 (or 0) when the number is not known (the stand-in shows no step count).</summary>
        public SimpleBackgroundTask(string description, int totalSteps) : this(description) { }
    }
}
