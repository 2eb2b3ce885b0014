// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;

namespace Quest.Toad.Db
{
    /// <summary>A nested table within a mapped table.</summary>
    public class SubTableMapping
    {
        public string TableName { get; set; }
        public string RemoteObjectName { get; set; }
        public List<ColumnMapping> Cols { get; } = new List<ColumnMapping>();
    }
}
