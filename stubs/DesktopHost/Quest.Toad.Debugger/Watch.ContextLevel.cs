// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Debugger
{
    public partial class Watch
    {
        /// <summary>The stack level the watch is evaluated at.</summary>
        public int ContextLevel { get { return Level; } }
    }
}
