// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Debugger
{
    /// <summary>A breakpoint the user (or the debugger) set at a code location.</summary>
    public class Breakpoint
    {
        public Breakpoint(CodeLocation location) { Location = location; }

        public CodeLocation Location { get; private set; }
        public bool Enabled { get; set; } = true;
    }
}
