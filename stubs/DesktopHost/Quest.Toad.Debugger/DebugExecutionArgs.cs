// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.Debugger
{
    /// <summary>A debugged run moved: where it stands now.</summary>
    public partial class DebugExecutionArgs : EventArgs
    {
        public DebugExecutionArgs(CodeLocation location, ExecutionState state, int frameIndex)
        {
            Location = location;
            State = state;
            FrameIndex = frameIndex;
        }

        public CodeLocation Location { get; }

        public ExecutionState State { get; }

        public int FrameIndex { get; }
    }
}
