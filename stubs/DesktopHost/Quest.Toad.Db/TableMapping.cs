// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;

namespace Quest.Toad.Db
{
    /// <summary>How a table of another connection is mapped into a cross-connection statement.</summary>
    public class TableMapping
    {
        public string DatabaseName { get; set; }
        public string TableName { get; set; }
        public string RemoteObjectName { get; set; }
        public string DataQuery { get; set; }
        public List<ColumnMapping> Cols { get; } = new List<ColumnMapping>();
        public List<SubTableMapping> SubTables { get; } = new List<SubTableMapping>();
    }
}
