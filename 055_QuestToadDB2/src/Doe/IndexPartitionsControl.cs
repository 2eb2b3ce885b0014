/*
 * Edits the partitions of a table or index through a master-detail grid. The master table
 * Partitions has one row per partition, and the detail table Columns has one row per partition and
 * key column; the two are joined on the Partition text. LoadData and LoadIndexData rebuild both
 * tables for a given partition count and keep any values already typed, matched by partition and
 * column name. InsertData fills the tables from existing rows and splits each VALUES string into
 * per-column values. After a detail row is edited, each partition's Values text is rebuilt from
 * its column values. Connection must be set before the storage group and volume catalog lists can
 * fill.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DorleRia.Schema.DB2.DBModel;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.Trl.StorageGroup;
using Quest.Toad.Grid;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Doe
{
    public sealed partial class IndexPartitionsControl : BaseUserControl
    {
        public IndexPartitionsControl()
        {
            InitializeComponent();
            // Grid styling is skipped at design time; ForceInitialize makes the grid build its
            // views before the style scheme is applied to gridView.
            if (!Global.InDesignMode)
            {
                GridSettings settings = GridSettings.Instance;
                gridControl.ForceInitialize();
                GridStyleSchemeManager.ApplyStyle(settings.StyleScheme, gridView);
            }
        }

        [Description("Connection")]
        public IConnection Connection
        {
            get { return connection; }
            set
            {
                connection = value;
                // Every assignment builds new list sources for both combos; a null connection
                // leaves the existing ones in place.
                Initialize();
            }
        }

        [Description("Grid Control")]
        public GridControl GridControl
        {
            get { return gridControl; }
        }

        [Description("Data Table")]
        public DataTable DataTable
        {
            get { return dsPartitions.Tables[0]; }
        }

        [Description("Grid View")]
        public GridView GridView
        {
            get { return gridControl.DefaultView as GridView; }
        }

        [Description("ColumnAutoWidth")]
        public bool ColumnAutoWidth
        {
            get { return GridView.OptionsView.ColumnAutoWidth; }
            set { GridView.OptionsView.ColumnAutoWidth = value; }
        }

        [Browsable(false)]
        public ObjectType ObjectType
        {
            get { return objType; }
            set
            {
                objType = value;
                // Only Table changes the layout: it hides the storage panel and shows the detail
                // Order column. Other values do not undo an earlier Table setting.
                if (objType == ObjectType.Table)
                {
                    panelProperties.Visible = false;
                    colOrder1.Visible = true;
                }
            }
        }

        public bool HashSpaceColVisible
        {
            get { return colHashSpace.Visible; }
            set
            {
                if (value)
                {
                    colHashSpace.Visible = true;
                    // The Values column narrows to 300 while HashSpace is shown and widens back to
                    // 400 when it is hidden.
                    colValues.Width = 300;
                    return;
                }
                colHashSpace.Visible = false;
                colValues.Width = 400;
            }
        }

        private void Initialize()
        {
            if (Connection != null)
            {
                ITrl typeTrl = Connection.TypeTrl;
                // The list locations are the connection type's location with a fixed suffix
                // appended.
                string location = typeTrl.Location + "STORAGEGROUPS";
                StorageGroupListTrl storageGroupTrl = new StorageGroupListTrl(location, Connection);
                trlcbStorageGroups.Trl = storageGroupTrl;
                location = typeTrl.Location + "VOLUMECATALOGS";
                VolumeCatalogListTrl volumeCatalogTrl = new VolumeCatalogListTrl(location, Connection);
                trlcbVolumeCatalog.Trl = volumeCatalogTrl;
            }
        }

        public void LoadData(DataRow[] columns, int numPartitions)
        {
            // Values are captured before the tables are cleared, so a column that still exists
            // under the same partition number keeps what the user entered.
            Dictionary<KeyValuePair<string, string>, string> oldValues = GetOldColumnValues();
            Columns.Rows.Clear();
            Partitions.Rows.Clear();
            for (int partition = 1; partition <= numPartitions; partition++)
            {
                // The partition number is passed as the auto-increment ID and, as text, as the
                // Partition key that the detail relation joins on.
                Partitions.Rows.Add(partition, partition.ToString());
                foreach (DataRow column in columns)
                {
                    // A null ID lets the Columns auto-increment assign one. For 3 partitions and 2
                    // columns this adds 3 partition rows and 6 column rows.
                    Columns.Rows.Add(null, partition.ToString(), column["COLUMN"].ToString(), column["VALUE"].ToString(), column["ORDER"].ToString());
                }
            }
            ApplyOldColumnValues(oldValues);
        }

        public void LoadIndexData(List<DBIndexColumn> columns, int numPartitions)
        {
            Dictionary<KeyValuePair<string, string>, string> oldValues = GetOldColumnValues();
            Columns.Rows.Clear();
            Partitions.Rows.Clear();
            for (int partition = 1; partition <= numPartitions; partition++)
            {
                // New index partitions get fixed defaults: FreePage 0, Pctfree 10, Cache
                // "Changed", Erase off, primary 12, secondary 0, and storage group chosen over
                // catalog.
                Partitions.Rows.Add(partition, partition.ToString(), "", "", "", "0", "10", "Changed", false, "12", "0", true, false);
                foreach (DBIndexColumn column in columns)
                {
                    Columns.Rows.Add(null, partition.ToString(), column.Name, "", column.SortType.ToString());
                }
            }
            ApplyOldColumnValues(oldValues);
        }

        /// <summary>
        /// Unlike the Load methods, this does not keep earlier user values.
        /// </summary>
        public void InsertData(DataTable dtParts, DataTable dtCols)
        {
            Columns.Rows.Clear();
            Partitions.Rows.Clear();
            foreach (DataRow partRow in dtParts.Rows)
            {
                if (ObjectType == ObjectType.Table)
                {
                    DataRow newRow = Partitions.Rows.Add(partRow["PARTNO"], partRow["PARTNO"].ToString(), partRow["VALUES"].ToString());
                    if (partRow.Table.Columns.Contains("HashSpace") && !string.IsNullOrEmpty(partRow["HashSpace"] as string))
                    {
                        newRow["HashSpace"] = partRow["HashSpace"];
                    }
                }
                else
                {
                    Partitions.Rows.Add(partRow["PARTNO"], partRow["PARTNO"].ToString(), partRow["VALUES"].ToString(), partRow["CATALOG"].ToString(), partRow["STOGROUP"].ToString(), partRow["FREEPAGE"].ToString(), partRow["PCTFREE"].ToString(), partRow["GBPCACHE"].ToString(), partRow["ERASERULE"], partRow["PRIQTY"].ToString(), partRow["SECQTY"].ToString(), partRow["USESSTOGROUP"], partRow["USESCAT"]);
                }

                // colNum is 1-based, so the Nth row of dtCols takes the Nth value parsed from the
                // partition's VALUES text.
                int colNum = 0;
                foreach (DataRow colRow in dtCols.Rows)
                {
                    colNum++;
                    if (ObjectType == ObjectType.Table)
                    {
                        Columns.Rows.Add(null, partRow["PARTNO"], colRow["NAME"].ToString(), GetPartColValue(colNum, partRow["VALUES"].ToString()), colRow["ORDER"].ToString());
                    }
                    else
                    {
                        Columns.Rows.Add(null, partRow["PARTNO"], colRow["NAME"].ToString(), GetPartColValue(colNum, partRow["VALUES"].ToString()), "");
                    }
                }
            }
        }

        public void ClearData()
        {
            DataTable.DataSet.Clear();
        }

        public void EnableEraseControl(bool bVal)
        {
            cbEraseOnDrop.Enabled = bVal;
        }

        private string GetPartColValue(int colNum, string values)
        {
            // If there are fewer matches than columns, for example colNum 3 with only 2 matches,
            // the column gets an empty string.
            MatchCollection matches = Regex.Matches(values, CNS2Table_ZOS.TabPartitioning.TabPartition.PartitionLimitKeyPattern);
            if (colNum > matches.Count)
                return string.Empty;
            return matches[colNum - 1].ToString();
        }

        public List<string> GetPartitionColsNames()
        {
            List<string> names = new List<string>();
            // Partition "1" stands for all partitions. Its columns are sorted by the Order text,
            // and an empty list is returned when there are no partitions.
            if (Partitions.Rows.Count > 0)
            {
                IEnumerable<string> columnNames = Columns.AsEnumerable()
                    .Where(r => r.Field<string>("Partition") == "1")
                    .OrderBy(r => r.Field<string>("Order"))
                    .Select(r => r.Field<string>("Column"));
                foreach (string name in columnNames)
                    names.Add(name);
            }
            return names;
        }

        /// <summary>
        /// Both radio buttons share this handler. The catalog combo follows the volume catalog
        /// choice, and the allocation group and storage group combo follow the storage group
        /// choice.
        /// </summary>
        private void rbVolumeCatalog_CheckedChanged(object sender, EventArgs e)
        {
            trlcbVolumeCatalog.Enabled = rbVolumeCatalog.Checked;
            gbStorageAllocation.Enabled = rbStorageGroup.Checked;
            trlcbStorageGroups.Enabled = rbStorageGroup.Checked;
        }

        /// <summary>
        /// gridView1 is the detail view. After a column value is committed, each partition's Values
        /// text is rejoined with commas, for example "10" and "'A'" become "10,'A'". The i-th
        /// Partitions row takes the values of column rows whose Partition is i+1, so partition rows
        /// must stay in order 1..n.
        /// </summary>
        private void gridView1_RowUpdated(object sender, RowObjectEventArgs e)
        {
            RefreshPartitionValuesByColValues();
        }
    }
}
