// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;
using Quest.FastData;

namespace Quest.Toad.Db
{
    public partial class ToadDataAdapter
    {
        /// <summary>Reads the results and keeps them in the command result too.</summary>
        public List<FastTable> Fill(CommandResult result)
        {
            List<FastTable> tables = Fill();
            if (result != null) result.Result = tables;
            return tables;
        }
    }
}
