/*
 * Holds the per-table settings of a z/OS LOAD: field specifications, selection criteria,
 * partitions, column names, and table and index statistics. The parameterless constructor creates
 * the lists and the criteria object so none of them start null. The TableTrl constructor chains to
 * it, then fills the schema, the name and the statistics from the table. MakePartitions rebuilds
 * the partition list and keeps NumParts in step with it, while the NumParts and Partitions setters
 * each change only their own value.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.DB2.Utilities.Common;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.Load.LoadZOS
{
    /// <summary>
    /// Load (table) specification properties
    /// </summary>
    public sealed class LoadObjProp : DB2BaseUtilObject
    {
        /// <summary>
        /// Only MakePartitions sets this together with m_partitions. Setting NumParts or Partitions
        /// directly can leave the count and the list length different.
        /// </summary>
        private int m_NumParts;
        private List<LoadPartZOS> m_partitions;
        /// <summary>
        /// These stay null after the parameterless constructor; only the TableTrl constructor or
        /// the setters fill them.
        /// </summary>
        private TableStatisticsZOS m_tableStats;
        private List<IndexStatisticsZOS> m_indexes;

        public LoadObjProp()
        {
            FieldSpecifications = new List<LoadObjFieldSpec>();
            SelectionCriteria = new LoadCriteriaProp();
            m_NumParts = 0;
            m_partitions = new List<LoadPartZOS>();
            Columns = new List<string>();
        }

        /// <summary>
        /// this() runs first, so the lists already exist before any table data is read.
        /// </summary>
        public LoadObjProp(TableTrl tableTrl)
            : this()
        {
            Schema = tableTrl.Parser.Schema;
            Name = tableTrl.Parser.DatabaseObject;
            TableStats = new TableStatisticsZOS(tableTrl);
            m_indexes = FindTableIndexes(tableTrl);
        }

        /// <summary>
        /// Builds one IndexStatisticsZOS per index trl of the table, stamping each with the table's
        /// name and schema. When GetTrls returns null the result is an empty list, so IndexesStats
        /// is never null for an object built from a table.
        /// </summary>
        private List<IndexStatisticsZOS> FindTableIndexes(TableTrl tableTrl)
        {
            List<IndexStatisticsZOS> foundIndexes = new List<IndexStatisticsZOS>();
            var items = new TableIndexesListTrl(tableTrl).GetTrls();
            if(items != null)
                items.ForEach(idx => foundIndexes.Add(new IndexStatisticsZOS(idx)
                {
                    TabName = tableTrl.Name, TabCreator = tableTrl.Parser.Schema,
                }));
            return foundIndexes;
        }

        internal void CopySettings(LoadObjProp TargetObj)
        {

        }

        /// <summary>
        /// Replaces any existing partitions with new ones numbered from 1, each selected, and sets
        /// the count to match. For example, MakePartitions(3) gives parts 1, 2 and 3
        /// and NumParts 3; calling it twice still leaves 3 parts and NumParts 3.
        /// </summary>
        internal void MakePartitions(int NumParts)
        {
            m_NumParts = NumParts;
            // Clearing first is what stops repeated calls from appending. A zero or negative count
            // leaves the list empty, while m_NumParts still takes the given value.
            m_partitions.Clear();
            for (int i = 0; i < NumParts; i++)
            {
                LoadPartZOS part = new LoadPartZOS();
                part.PartNumber = i + 1;
                part.Selected = true;
                m_partitions.Add(part);
            }
        }
        #region Copy Sepecification

        [GlobalizedCategory("\t Copy Specification")]
        [GlobalizedName("Copy type")]
        [PropertyOrder(0)]
        public LoadObjCopyTypeEnum CopyType { get; set; }

        #endregion

        /// <summary>
        /// Object property
        /// </summary>
        public List<LoadObjFieldSpec> FieldSpecifications { get; set; }

        /// <summary>
        /// Selection Criteria
        /// </summary>
        public LoadCriteriaProp SelectionCriteria { get; set; }

        /// <summary>
        /// Setting this does not add or remove partitions.
        /// </summary>
        public int NumParts
        {
            get { return m_NumParts; }
            set { m_NumParts = value; }
        }

        public List<LoadPartZOS> Partitions
        {
            get { return m_partitions; }
            set { m_partitions = value; }
        }

        public List<string> Columns { get; set; }

        public TableStatisticsZOS TableStats
        {
            get { return m_tableStats; }
            set { m_tableStats = value; }
        }

        public List<IndexStatisticsZOS> IndexesStats
        {
            get { return m_indexes; }
            set { m_indexes = value; }
        }
    }
}
