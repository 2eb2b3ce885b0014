// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Loading
{
    /// <summary>Implemented once per plug-in assembly: the steps the host runs, by priority, when it loads the assembly.</summary>
    public partial interface IAssemblyInit
    {
        InitSteps GetInitializationSteps { get; }
    }
}
