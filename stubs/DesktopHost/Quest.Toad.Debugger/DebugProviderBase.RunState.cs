// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Debugger
{
    public abstract partial class DebugProviderBase
    {
        /// <summary>Whether the program was started under the debugger.</summary>
        protected bool Started { get { return start != null && _targetThread != null; } }

        /// <summary>Whether the program is running (not stopped at a break); the provider sets it as it resumes and breaks.</summary>
        protected bool Running { get; set; }
    }
}
