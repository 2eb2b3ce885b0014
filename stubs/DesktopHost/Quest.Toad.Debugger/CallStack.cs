// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;

namespace Quest.Toad.Debugger
{
    /// <summary>The frames of a stopped run, innermost first.</summary>
    public partial class CallStack
    {
        public CallStack(CodeLocation[] frames) { Frames = frames ?? new CodeLocation[0]; }

        public CodeLocation[] Frames { get; }

        public int Count => Frames.Length;

        public CodeLocation this[int index] => Frames[index];
    }
}
