// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.ModelerDrawing.DrawingControls
{
    /// <summary>A table placed in the query builder.</summary>
    public partial class TableObject
    {
        public IConnection Connection { get; set; }
        public ITrl Trl { get; set; }
        public string Schema { get; set; }
        public string TableName { get; set; }
        public string Alias { get; set; }
        /// <summary>The table's name as shown (the TableName).</summary>
        public string Name { get { return TableName; } set { TableName = value; } }
        /// <summary>What the table was made from (its node, when dropped from the browser).</summary>
        public object Tag { get { return Trl; } set { Trl = value as ITrl; } }
    }
}
