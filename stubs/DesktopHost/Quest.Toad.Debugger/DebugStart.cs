// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Trl;

namespace Quest.Toad.Debugger
{
    /// <summary>Where a debug run starts: the program and the block that calls it.</summary>
    public partial class DebugStart : CodeLocation
    {
        public DebugStart(ITrl codeTrl) : base(codeTrl, 0) { }

        /// <summary>The anonymous block that runs the program with its arguments.</summary>
        public string Code { get; set; }
    }
}
