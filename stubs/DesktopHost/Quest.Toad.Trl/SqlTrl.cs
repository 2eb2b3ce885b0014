// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Db;

namespace Quest.Toad.Trl
{
    /// <summary>A list node running SQL (see BaseSqlTrl).</summary>
    public partial class SqlTrl : BaseSqlTrl
    {
        public SqlTrl(string location) : base(location) { }
        public SqlTrl(string location, IConnection conn) : base(location, conn) { }
    }
}
