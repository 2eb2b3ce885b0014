using System.ComponentModel;

namespace Quest.Toad.DB2.SpaceAdmin
{
    /// <summary>Space details for one index: its key, leaf pages and the page geometry of its table's tablespace.</summary>
    public sealed class SpaceAdminIndex : SpaceAdminObject
    {
        [Browsable(false)]
        public string TableSchema { get; set; }

        [Browsable(false)]
        public string TableName { get; set; }

        /// <summary>Number of distinct full key values (FULLKEYCARD).</summary>
        public long FullKeyCard { get; set; }

        /// <summary>Number of row identifiers (NUMRIDS).</summary>
        public long Rids { get; set; }

        public short PercentFree { get; set; }

        /// <summary>Number of leaf pages (NLEAF).</summary>
        public long NLeaf { get; set; }

        /// <summary>Sum of the key columns' lengths.</summary>
        public int KeySize { get; set; }

        /// <summary>Average key entry size, from the columns' average lengths.</summary>
        public long AvgRowSize { get; set; }

        [Browsable(false)]
        public long BaseTableTablespacePageSize { get; set; }

        [Browsable(false)]
        public long BaseTableTablespaceExtentSize { get; set; }
    }
}
