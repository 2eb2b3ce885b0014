// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.VirtualViews.ToadView
{
    /// <summary>A virtual view (a saved cross-connection query shown as a table).</summary>
    public partial class ToadViewTrl : ObjectTrl
    {
        public ToadViewTrl(string location, IConnection conn) : base(location, conn) { }
        public string ViewSql { get; set; }
        /// <summary>The view's name, quoted as the SQL of its connection needs it.</summary>
        public string QuotedName { get { return "\"" + (Name ?? string.Empty).Replace("\"", "\"\"") + "\""; } }
    }
}
