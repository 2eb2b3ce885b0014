/*
 * Holds a table's range partitions for batch analysis. A TablePartitions owns a list that
 * AddPartition fills in call order, and each TablePartition owns its own list of key bounds.
 * TablePartitionKey values are fixed once they are created. Callers set the name, row count and
 * keys on the partition that AddPartition returns.
 */
using System.Collections.Generic;
using Quest.Toad.DB2.Trl.Table;

namespace Quest.Toad.DB2.BatchAnalysis
{
    /// <summary>The range partitions of a table, each with its bounds and row count.</summary>
    public class TablePartitions
    {
        public TablePartitions(TableTrl tableTrl)
        {
            TableTrl = tableTrl;
            // The list starts empty and is never replaced. The private setter guards only the
            // reference, not the contents, so callers can still add to it directly.
            Partitions = new List<TablePartition>();
        }

        public TableTrl TableTrl { get; private set; }

        public List<TablePartition> Partitions { get; private set; }

        public TablePartition AddPartition(int index, bool startInclusive, bool endInclusive, string tablespace, string lobTablespace, string indexTablespace)
        {
            TablePartition partition = new TablePartition
            {
                Index = index,
                StartInclusive = startInclusive,
                EndInclusive = endInclusive,
                Tablespace = tablespace,
                LobTablespace = lobTablespace,
                IndexTablespace = indexTablespace
            };
            // The index is stored as given, with no check for duplicates or order, so list order
            // is call order.
            Partitions.Add(partition);
            return partition;
        }
    }

    /// <summary>One range partition: its name, bounds per key column, tablespaces and row count.</summary>
    public class TablePartition
    {
        public TablePartition()
        {
            // Callers add the keys, one per partitioning column.
            PartitionKeys = new List<TablePartitionKey>();
        }

        public int Index { get; set; }
        public string PartitionName { get; set; }
        public bool StartInclusive { get; set; }
        public bool EndInclusive { get; set; }
        public string Tablespace { get; set; }
        public string LobTablespace { get; set; }
        public string IndexTablespace { get; set; }
        /// <summary>
        /// Stays zero until the caller sets it.
        /// </summary>
        public long RowCount { get; set; }
        public List<TablePartitionKey> PartitionKeys { get; private set; }
    }

    /// <summary>The bounds of one partitioning key column in a partition (MINVALUE / MAXVALUE for open ends).</summary>
    public class TablePartitionKey
    {
        /// <summary>
        /// Every value is set here once; nothing outside the constructor can change them.
        /// </summary>
        public TablePartitionKey(string columnName, string startValue, string endValue, bool nullsFirst, bool notNull)
        {
            ColumnName = columnName;
            StartValue = startValue;
            EndValue = endValue;
            NullsFirst = nullsFirst;
            NotNull = notNull;
        }

        public string ColumnName { get; private set; }
        public string StartValue { get; private set; }
        public string EndValue { get; private set; }
        public bool NullsFirst { get; private set; }
        public bool NotNull { get; private set; }
    }
}
