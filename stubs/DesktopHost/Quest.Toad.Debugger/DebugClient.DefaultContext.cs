// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Debugger
{
    public partial class DebugClient
    {
        /// <summary>The call-stack level the watches are read in by default (negative: the innermost frame).</summary>
        public int DefaultContext { get; set; } = -1;
    }
}
