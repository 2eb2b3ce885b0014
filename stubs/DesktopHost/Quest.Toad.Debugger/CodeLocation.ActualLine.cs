// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Debugger
{
    public partial class CodeLocation
    {
        /// <summary>The line the server actually put a breakpoint on (it may move it to the next breakable line).</summary>
        public int ActualLine { get; set; }
    }
}
