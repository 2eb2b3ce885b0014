// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.FastData;

namespace Quest.Toad.Db
{
    public partial class ToadDataAdapter : IFastDataAdapter
    {
        /// <summary>Reads all the rows now (in the caller's thread); a failing query throws.</summary>
        void IFastDataAdapter.Fill(FastTable table)
        {
            if (CommandResult == null) CommandResult = new CommandResult();
            Fill(table);
            if (CommandResult.Exception != null) throw CommandResult.Exception;
        }
    }
}
