// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Db;

namespace Quest.Toad.Trl
{
    /// <summary>A node running SQL whose result is shown as text (scripts).</summary>
    public partial class BaseSqlTrl : ShowTrl
    {
        public BaseSqlTrl(string location, IConnection conn) : base(location, conn) { }
    }
}
