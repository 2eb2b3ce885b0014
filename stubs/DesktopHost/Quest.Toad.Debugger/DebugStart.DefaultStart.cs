// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Debugger
{
    public partial class DebugStart
    {
        /// <summary>Whether the program may be started with the default values of its arguments.</summary>
        public bool AllowDefaultStart { get; set; } = true;
    }
}
