// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;

namespace Quest.Toad.Debugger
{
    /// <summary>The debugger window's side of a session: the breakpoints the user has set.</summary>
    public partial class DebugClient
    {
        private readonly List<Breakpoint> _breakpoints = new List<Breakpoint>();

        public Breakpoint[] GetBreakpoints() { lock (_breakpoints) return _breakpoints.ToArray(); }
        public void AddBreakpoint(Breakpoint breakpoint) { lock (_breakpoints) _breakpoints.Add(breakpoint); }
        public void RemoveBreakpoint(Breakpoint breakpoint) { lock (_breakpoints) _breakpoints.Remove(breakpoint); }
    }
}
