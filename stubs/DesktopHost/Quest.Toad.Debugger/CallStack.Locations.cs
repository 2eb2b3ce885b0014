// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Debugger
{
    public partial class CallStack
    {
        /// <summary>The frames' locations, innermost first.</summary>
        public CodeLocation[] GetLocations() { return Frames; }
    }
}
