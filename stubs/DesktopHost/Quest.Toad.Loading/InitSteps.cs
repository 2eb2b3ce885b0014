// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;
using System.Linq;

namespace Quest.Toad.Loading
{
    /// <summary>The start steps a plug-in hands to the host.</summary>
    public partial class InitSteps : IEnumerable<IInitStep>
    {
        private readonly List<IInitStep> _steps = new List<IInitStep>();

        public InitSteps(params IInitStep[] steps) { if (steps != null) _steps.AddRange(steps); }
        public InitSteps(IEnumerable<IInitStep> steps) { if (steps != null) _steps.AddRange(steps); }

        public void Add(IInitStep step) { _steps.Add(step); }
        public int Count { get { return _steps.Count; } }
        public IEnumerator<IInitStep> GetEnumerator() { return _steps.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return _steps.GetEnumerator(); }
    }
}
