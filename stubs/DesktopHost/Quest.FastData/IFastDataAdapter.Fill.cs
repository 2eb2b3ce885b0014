// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;

namespace Quest.FastData
{
    public partial interface IFastDataAdapter
    {
        /// <summary>Reads every result set of the command, one table each.</summary>
        List<FastTable> Fill();
    }
}
