// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Db
{
    public partial class CommandResult
    {
        /// <summary>What the statement gave back: the rows (a FastTable) of a query, else null.</summary>
        public object Result { get; set; }
    }
}
