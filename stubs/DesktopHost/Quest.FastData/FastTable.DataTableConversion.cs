// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.FastData
{
    public partial class FastTable
    {
        /// <summary>The rows as a DataTable for a grid (values as the connection read them).</summary>
        public DataTable GetDataTable(Quest.Toad.Db.Connection connection) { return ToDataTable(); }
        /// <summary>The rows as a DataTable (the values are kept as read).</summary>
        public DataTable GetDataTable(IFastConversion conversion) { return ToDataTable(); }
    }
}
