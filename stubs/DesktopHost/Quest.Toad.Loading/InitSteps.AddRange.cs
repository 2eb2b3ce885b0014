// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;

namespace Quest.Toad.Loading
{
    public partial class InitSteps
    {
        public void AddRange(IEnumerable<IInitStep> steps) { if (steps != null) _steps.AddRange(steps); }
    }
}
