using Quest.Toad.Oracle.Debugger.EventArgs;

namespace Quest.Toad.Oracle.Debugger
{
    /// <summary>
    /// Generic debug event delegate
    /// </summary>
    internal delegate void JdwpDebugEventDelegate(DebugEventArgs args);
}
