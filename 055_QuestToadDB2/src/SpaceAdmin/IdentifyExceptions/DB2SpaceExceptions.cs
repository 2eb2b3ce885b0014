using System.Collections.Generic;

namespace Quest.Toad.DB2.SpaceAdmin.IdentifyExceptions
{
    /// <summary>
    /// The space exceptions found for a database: tablespaces, tables and indexes past their
    /// thresholds, and which of the three lists are loaded.
    /// </summary>
    public sealed class DB2SpaceExceptions
    {
        public List<SpaceAdminTablespace> TSExceptionList { get; set; }

        public List<TableExceptions> TbExceptionsList { get; set; } = new List<TableExceptions>();

        public List<IndexExceptions> IxExceptionsList { get; set; } = new List<IndexExceptions>();

        public bool TablespaceLoaded { get; set; }

        public bool TablesLoaded { get; set; }

        public bool IndexesLoaded { get; set; }
    }
}
