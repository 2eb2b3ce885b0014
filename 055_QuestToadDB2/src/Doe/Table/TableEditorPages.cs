/*
 * Provides the LUW table editor's pages for range partitions, the distribution key,
 * multi-dimensional clustering and range clustering, each working on the shared TableProperties of
 * its base page. The partitions page keeps its rows in a DataTable bound to a grid and rebuilds
 * Partitions from it whenever it needs them, so the grid holds the real state and Partitions is
 * only a snapshot. The tablespace list beside the grid mirrors the current row's tablespace.
 * Loading runs Initialize, then MapCnsTableToControls, then ResumeFocusedNodeChanged, while
 * Validate and MapControlsToCnsTable each read the grid again first. The MDC page owns its own
 * dimension list, whereas the range clustering page edits TableProperties.Dimensions in place.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using Quest.FastData;
using Quest.Toad.DB2.Trl.Tablespace;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Doe.Table
{
    /// <summary>
    /// The LUW table editor's page of range partitions: the partitioning columns (the columns
    /// marked for partitioning on the Columns page), one row per partition with its STARTING and
    /// ENDING bounds and tablespaces, and the tablespaces a partitioned table is cycled over.
    /// </summary>
    public class TableEditorPartitionsPage : TableEditorBasePage
    {
        private const string ColName = "Name";
        private const string ColStart = "Start";
        private const string ColStartInclusive = "StartInclusive";
        private const string ColEnd = "End";
        private const string ColEndInclusive = "EndInclusive";
        private const string ColTablespace = "Tablespace";
        private const string ColTablespaceLob = "TablespaceLob";
        private const string ColTablespaceIndex = "TablespaceIndex";

        /// <summary>
        /// Backs the grid; its column order must match the positional values that
        /// MapCnsTableToControls adds for each row.
        /// </summary>
        private readonly DataTable partitionTable = new DataTable("Partitions");
        private readonly DataGridView gridPartitions = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = true, AllowUserToDeleteRows = true };
        private readonly CheckedListBox listPartTablespaces = new CheckedListBox { Dock = DockStyle.Right, Width = 180, CheckOnClick = true };
        private readonly Label labelColumns = new Label { Dock = DockStyle.Top, Height = 20 };
        /// <summary>
        /// True from Initialize until ResumeFocusedNodeChanged; while it is set, focus and check
        /// changes neither update the list nor write a tablespace into a row.
        /// </summary>
        private bool focusedNodeChangedSuspended;

        public TableEditorPartitionsPage()
        {
            partitionTable.Columns.Add(ColName, typeof(string));
            partitionTable.Columns.Add(ColStart, typeof(string));
            // New rows start with inclusive bounds; a cell later cleared to DBNull reads as
            // exclusive in TakePartitionsFromGrid.
            partitionTable.Columns.Add(ColStartInclusive, typeof(bool)).DefaultValue = true;
            partitionTable.Columns.Add(ColEnd, typeof(string));
            partitionTable.Columns.Add(ColEndInclusive, typeof(bool)).DefaultValue = true;
            partitionTable.Columns.Add(ColTablespace, typeof(string));
            partitionTable.Columns.Add(ColTablespaceLob, typeof(string));
            partitionTable.Columns.Add(ColTablespaceIndex, typeof(string));
            gridPartitions.DataSource = partitionTable;
            // Each move of the current cell syncs the tablespace list to the current row again.
            gridPartitions.CurrentCellChanged += (s, e) => PartitionFocusChanged();
            // Clicking a tablespace writes it into the current row's Tablespace cell.
            listPartTablespaces.ItemCheck += (s, e) => BeginInvokeIfCreated(SetPartitionTablespace);
            // The filling grid is added first, so the right-docked list and the top label claim
            // their edges and the grid takes the space that is left.
            Controls.Add(gridPartitions);
            Controls.Add(listPartTablespaces);
            Controls.Add(labelColumns);
            Partitions = new List<PartitionLUW>();
            PartColumns = new List<PartitionColumnLUW>();
            TablespacesForParts = new List<PartitionTSList>();
            CycledTablespaces = new List<CycledTSList>();
        }

        /// <summary>The partitions as last taken from the grid.</summary>
        internal List<PartitionLUW> Partitions { get; private set; }

        /// <summary>The partitioning key columns, in key order.</summary>
        internal List<PartitionColumnLUW> PartColumns { get; private set; }

        /// <summary>The tablespaces a partition can be put in (the list beside the grid).</summary>
        internal List<PartitionTSList> TablespacesForParts { get; private set; }

        /// <summary>The tablespaces the table can be cycled over (IN ts1, ts2, ...).</summary>
        internal List<CycledTSList> CycledTablespaces { get; private set; }

        /// <summary>Whether the list of tablespaces for partitions has the focus.</summary>
        internal bool TreelistPartTSFocused()
        {
            return listPartTablespaces.Focused;
        }

        /// <summary>Fills the tablespace list and stops tracking the focused partition until the table is loaded.</summary>
        internal void Initialize()
        {
            // Tracking stays off until ResumeFocusedNodeChanged, so loading rows into the grid
            // afterwards does not drive the list.
            focusedNodeChangedSuspended = true;
            TablespacesForParts.Clear();
            listPartTablespaces.Items.Clear();
            // TablespacesForParts and the list items are filled in the same order, so index i
            // names the same tablespace in both; PartitionFocusChanged and SetPartitionTablespace
            // depend on this.
            foreach (DataRow row in ReadTablespaces())
            {
                TablespacesForParts.Add(new PartitionTSList
                {
                    Name = Convert.ToString(row["TBSPACE"]).TrimEnd(),
                    Type = Convert.ToString(row["TBSPACETYPE"]).TrimEnd(),
                    LOB = Convert.ToString(row["DATATYPE"]).TrimEnd() == "L"
                });
            }
            foreach (PartitionTSList ts in TablespacesForParts)
                listPartTablespaces.Items.Add(ts.Name);
        }

        /// <summary>Tracks the focused partition again (after the table was loaded).</summary>
        internal void ResumeFocusedNodeChanged()
        {
            focusedNodeChangedSuspended = false;
            // Syncs once right away, so the list matches whichever row is current after loading.
            PartitionFocusChanged();
        }

        /// <summary>The cycled tablespace list: every regular or large tablespace, none chosen.</summary>
        internal void CreateCycledTablespaces()
        {
            // Queries the catalog again instead of copying TablespacesForParts, and every entry
            // starts unselected.
            CycledTablespaces.Clear();
            foreach (DataRow row in ReadTablespaces())
            {
                CycledTablespaces.Add(new CycledTSList
                {
                    Name = Convert.ToString(row["TBSPACE"]).TrimEnd(),
                    Type = Convert.ToString(row["TBSPACETYPE"]).TrimEnd(),
                    LOB = Convert.ToString(row["DATATYPE"]).TrimEnd() == "L"
                });
            }
        }

        /// <summary>Takes the partitioning columns from the Columns page and shows them above the grid.</summary>
        internal void RefreshData()
        {
            List<PartitionColumnLUW> columns = new List<PartitionColumnLUW>();
            // The order follows TableColumns, not the former PartColumns. Example: with columns A,
            // B and C where A and C are marked, PartColumns becomes A, C and the label lists "A,
            // C".
            foreach (LuwTableColumnProperties column in TableProperties.TableColumns.Where(c => c.Partitioning))
            {
                // Reusing an existing entry by name keeps its settings, such as Original from a
                // loaded table; columns no longer marked simply drop out.
                PartitionColumnLUW existing = PartColumns.FirstOrDefault(pc => pc.Name == column.Name);
                columns.Add(existing ?? new PartitionColumnLUW(column));
            }
            PartColumns = columns;
            labelColumns.Text = Global.GetString("Partitioning columns: {0}", string.Join(", ", PartColumns.Select(pc => pc.Name).ToArray()));
        }

        /// <summary>Shows the table's partitioning (columns, partitions and cycled tablespaces).</summary>
        internal void MapCnsTableToControls(CNS2Table_UDB table)
        {
            // Loading a table's partitioning always marks the table as partitioned, even when no
            // partitions follow.
            TableProperties.IsPartitioned = true;
            PartColumns = new List<PartitionColumnLUW>();
            foreach (CNS2Table_UDB.TabPartitioning.TabPartColumn partColumn in table.Partitioning.Columns.Values)
            {
                LuwTableColumnProperties column = TableProperties.GetColumnByName(partColumn.Name);
                // A partitioning column that has no column property is skipped, so it is neither
                // marked nor added to the key.
                if (column == null)
                    continue;
                column.Partitioning = true;
                column.NullsFirst = partColumn.NullsFirst;
                PartColumns.Add(new PartitionColumnLUW(column) { Original = !IsCreateLike });
            }

            // The grid is refilled from scratch, and the positional values must follow the
            // DataTable's column order.
            partitionTable.Rows.Clear();
            foreach (CNS2Table_UDB.TabPartitioning.TabPartition partition in table.Partitioning.Partitions.Values)
            {
                partitionTable.Rows.Add(partition.Name, partition.LowValue, partition.LowInclusive, partition.HighValue, partition.HighInclusive,
                    partition.Tablespace, NodeName(partition.TablespaceLob), NodeName(partition.IndexTablespace));
            }
            // PartColumns has already been rebuilt above, so each partition picks up the key
            // column names; RefreshData then derives PartColumns again from the marked columns,
            // keeping the same objects.
            TakePartitionsFromGrid();
            RefreshData();

            // The cycled list is read from the catalog only on the first load; later loads only
            // reset Selected.
            if (CycledTablespaces.Count == 0)
                CreateCycledTablespaces();
            foreach (CycledTSList ts in CycledTablespaces)
            {
                // LOB entries are looked up as LOB tablespaces and all others as regular ones.
                CNS2Tablespace.TypeInd type = ts.LOB ? CNS2Tablespace.TypeInd.LOB : CNS2Tablespace.TypeInd.REGULAR;
                ts.Selected = table.Partitioning.ContainsCycledTablespace(ts.Name, type);
            }
        }

        /// <summary>Writes the partitioning key, the partitions and the cycled tablespaces into the table node.</summary>
        internal void MapControlsToCnsTable(CNS2Table_UDB tableNode)
        {
            // The grid is read first because it holds the state; Clear then drops everything the
            // node had, so the node ends up holding exactly what the page shows.
            TakePartitionsFromGrid();
            tableNode.Partitioning.Clear();
            // Key sequence numbers start at 1 and follow the PartColumns order.
            int seq = 1;
            foreach (PartitionColumnLUW column in PartColumns)
            {
                tableNode.Partitioning.AddColumn(seq++, DB2BaseDoeForm.NameToModel(column.Name), column.NullsFirst);
            }
            int number = 1;
            foreach (PartitionLUW partition in Partitions)
            {
                // Example: an unnamed third partition becomes PART3; number counts only the rows
                // TakePartitionsFromGrid kept, so deleted rows leave no gap.
                string name = string.IsNullOrEmpty(partition.ID) ? "PART" + number : partition.ID;
                tableNode.Partitioning.AddPartition(number++, name,
                    partition.StartValues == null ? null : partition.Start, partition.StartInclusive,
                    partition.EndValues == null ? null : partition.End, partition.EndInclusive,
                    partition.Tablespace, partition.TablespaceLob, partition.TablespaceIndex);
            }
            // Only the tablespaces marked Selected are written, each with the LOB or regular type
            // it was read with.
            foreach (CycledTSList ts in CycledTablespaces.Where(ts => ts.Selected))
            {
                tableNode.Partitioning.AddCycledTablespace(ts.Name, ts.LOB ? CNS2Tablespace.TypeInd.LOB : CNS2Tablespace.TypeInd.REGULAR);
            }
        }

        /// <summary>A partitioned table needs a partitioning column and partitions with a bound each.</summary>
        internal void Validate(ScriptInfo si, DoePageControl page)
        {
            if (!TableProperties.IsPartitioned)
                return;
            // Reading the grid again means the checks also see edits that have not been saved yet.
            TakePartitionsFromGrid();
            // The checks do not stop at the first failure; every problem is added, and each one
            // points at the grid.
            if (PartColumns.Count == 0)
                si.Errors.Add(new ScriptError(Global.GetString("Missing partitioning columns"), Global.GetString("Please mark the columns of the partitioning key on the Columns page"), page, gridPartitions));
            if (Partitions.Count == 0)
                si.Errors.Add(new ScriptError(Global.GetString("Partitions not defined"), Global.GetString("Partitioning values must be defined for a partitioned table"), page, gridPartitions));
            foreach (PartitionLUW partition in Partitions)
            {
                // One bound is enough; a partition fails only when both are missing.
                if (partition.StartValues == null && partition.EndValues == null)
                    si.Errors.Add(new ScriptError(Global.GetString("Missing partition bounds"), Global.GetString("Partition {0} needs a starting or an ending value", partition.ID), page, gridPartitions));
            }
        }

        /// <summary>The partitions as the grid shows them now.</summary>
        private void TakePartitionsFromGrid()
        {
            // A new list is built on each call, so a caller still holding the old Partitions keeps
            // the former snapshot.
            Partitions = new List<PartitionLUW>();
            int index = 0;
            foreach (DataRow row in partitionTable.Rows)
            {
                // Deleted rows stay in Rows until changes are accepted and throw on value access,
                // so they are skipped; index counts only the kept rows.
                if (row.RowState == DataRowState.Deleted)
                    continue;
                PartitionLUW partition = new PartitionLUW(index++);
                string name = Convert.ToString(row[ColName]);
                // Empty cells leave ID, Start and End unset on the partition instead of storing
                // empty strings.
                if (!string.IsNullOrEmpty(name))
                    partition.ID = name;
                string start = Convert.ToString(row[ColStart]);
                string end = Convert.ToString(row[ColEnd]);
                if (!string.IsNullOrEmpty(start))
                    partition.Start = start;
                if (!string.IsNullOrEmpty(end))
                    partition.End = end;
                // Only an actual true counts; DBNull or any other value gives an exclusive bound.
                partition.StartInclusive = row[ColStartInclusive] is bool && (bool)row[ColStartInclusive];
                partition.EndInclusive = row[ColEndInclusive] is bool && (bool)row[ColEndInclusive];
                partition.Tablespace = Convert.ToString(row[ColTablespace]);
                partition.TablespaceLob = Convert.ToString(row[ColTablespaceLob]);
                partition.TablespaceIndex = Convert.ToString(row[ColTablespaceIndex]);
                // Each partition copies the current key column names, so PartColumns must be up to
                // date before this runs.
                foreach (PartitionColumnLUW column in PartColumns)
                    partition.Columns.Add(column.Name);
                Partitions.Add(partition);
            }
        }

        /// <summary>The tablespace list shows the focused partition's tablespace as the checked one.</summary>
        private void PartitionFocusChanged()
        {
            // Nothing happens while loading, or when the grid has no current row.
            if (focusedNodeChangedSuspended || gridPartitions.CurrentRow == null)
                return;
            DataRowView view = gridPartitions.CurrentRow.DataBoundItem as DataRowView;
            // Without a bound row the tablespace is null, and every item ends up unchecked.
            string tablespace = view == null ? null : Convert.ToString(view[ColTablespace]);
            for (int i = 0; i < listPartTablespaces.Items.Count; i++)
                listPartTablespaces.SetItemChecked(i, string.Equals((string)listPartTablespaces.Items[i], tablespace, StringComparison.Ordinal));
            // Copies the check states into TablespacesForParts by index, which relies on the list
            // and the collection being in the same order.
            for (int i = 0; i < TablespacesForParts.Count; i++)
                TablespacesForParts[i].Selected = listPartTablespaces.GetItemChecked(i);
        }

        /// <summary>The checked tablespace becomes the focused partition's tablespace.</summary>
        private void SetPartitionTablespace()
        {
            if (focusedNodeChangedSuspended || gridPartitions.CurrentRow == null)
                return;
            DataRowView view = gridPartitions.CurrentRow.DataBoundItem as DataRowView;
            if (view == null)
                return;
            string chosen = null;
            for (int i = 0; i < listPartTablespaces.Items.Count; i++)
            {
                bool isChecked = listPartTablespaces.GetItemChecked(i);
                TablespacesForParts[i].Selected = isChecked;
                // When several items are checked, the first in list order wins; with none checked
                // the cell is set to an empty string.
                if (isChecked && chosen == null)
                    chosen = (string)listPartTablespaces.Items[i];
            }
            view[ColTablespace] = chosen ?? string.Empty;
        }

        /// <summary>
        /// Without a window handle the action is dropped, not run later.
        /// </summary>
        private void BeginInvokeIfCreated(Action action)
        {
            // ItemCheck is raised before the check state changes, so the state is read afterwards.
            if (IsHandleCreated)
                BeginInvoke(action);
        }

        /// <summary>The regular and large tablespaces of the database (catalog rows).</summary>
        private IEnumerable<DataRow> ReadTablespaces()
        {
            // No connection gives an empty result, so both tablespace lists stay empty.
            if (Connection == null)
                return new DataRow[0];
            try
            {
                TablespaceRegularListTrl tablespaceList = new TablespaceRegularListTrl(Connection.TypeTrl.Location + "TABLESPACEREGULARLIST/QUEST_SCHEMA_PLACE_HOLDER", Connection);
                FastTable table = tablespaceList.FastTable;
                if (table == null)
                    return new DataRow[0];
                // Only rows whose DATATYPE is "A" or "L" after trimming pass. ToList runs the
                // filter inside the try, so a failure while reading the rows also ends in the
                // empty result.
                return table.ToDataTable().Rows.Cast<DataRow>()
                    .Where(row => Convert.ToString(row["DATATYPE"]).TrimEnd() == "A" || Convert.ToString(row["DATATYPE"]).TrimEnd() == "L")
                    .ToList();
            }
            catch (Exception)
            {
                // Without the catalog list the tablespaces are typed into the grid.
                return new DataRow[0];
            }
        }

        private static string NodeName(NodeId node)
        {
            // A null node gives a null cell value.
            return node == null ? null : node.Name;
        }
    }

    /// <summary>The LUW table editor's page of the distribution (hash) key.</summary>
    public class TableEditorDistributionPage : DoePageControl
    {
    }

    /// <summary>
    /// The LUW table editor's page of the multi-dimensional clustering dimensions: each dimension
    /// is one column or a group of columns (ORGANIZE BY DIMENSIONS).
    /// </summary>
    public class TableEditorMdcPage : TableEditorBasePage
    {
        /// <summary>
        /// Owned by this page; IDs are 1-based and taken from the count when a dimension is added.
        /// </summary>
        private readonly List<Dimension> dimensions = new List<Dimension>();
        private readonly ListBox listDimensions = new ListBox { Dock = DockStyle.Fill, DisplayMember = "StrColumns" };
        private readonly CheckedListBox listColumns = new CheckedListBox { Dock = DockStyle.Left, Width = 200, CheckOnClick = true };
        private readonly FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Left, Width = 110, FlowDirection = FlowDirection.TopDown };

        public TableEditorMdcPage()
        {
            Button add = new Button { Text = "Add >", Width = 100 };
            Button remove = new Button { Text = "< Remove", Width = 100 };
            add.Click += (s, e) => AddDimension();
            remove.Click += (s, e) => RemoveDimension();
            buttons.Controls.Add(add);
            buttons.Controls.Add(remove);
            // Added in this order so that the left-docked column list sits at the far left, the
            // buttons sit beside it and the dimension list fills the rest.
            Controls.Add(listDimensions);
            Controls.Add(buttons);
            Controls.Add(listColumns);
        }

        /// <summary>The dimensions, in clustering order.</summary>
        internal IList<Dimension> Dimensions
        {
            get { return dimensions; }
        }

        /// <summary>Takes the table's MDC dimensions (column groups by their order).</summary>
        internal void LoadDimensions(CNS2Table_UDB table)
        {
            dimensions.Clear();
            // Any other clustering leaves the list empty.
            if (table.ClusteredStatus != CNS2Table_UDB.TableClusteredInd.Dimension)
                return;
            foreach (List<string> columnNames in table.Dimensions.Values)
            {
                // The ID is one more than the number of dimensions kept so far. Example: groups
                // [A], [X] and [B, C], with X unknown, give IDs 1 and 2, because the empty group
                // is dropped.
                Dimension dimension = new Dimension(ClusterStringListConverter.ClusteringMDC) { ID = dimensions.Count + 1, Selected = true };
                foreach (string name in columnNames)
                {
                    LuwTableColumnProperties column = TableProperties.GetColumnByName(name);
                    if (column != null)
                        dimension.Columns.Add(column);
                }
                if (dimension.Columns.Count > 0)
                    dimensions.Add(dimension);
            }
        }

        /// <summary>Binds the lists to the dimensions and the table's columns.</summary>
        internal void InitDimensionsDataSource()
        {
            // Setting the source to null first makes the ListBox read the list again, since a
            // plain List raises no change events.
            listDimensions.DataSource = null;
            listDimensions.DataSource = dimensions;
            // Set again after the rebind, because clearing DataSource resets DisplayMember.
            listDimensions.DisplayMember = "StrColumns";
            // Rebuilding the column list clears all of its checks.
            listColumns.Items.Clear();
            foreach (LuwTableColumnProperties column in TableProperties.TableColumns)
                listColumns.Items.Add(column.Name);
        }

        /// <summary>
        /// Rebinds every time the page is shown, so columns changed on other pages appear.
        /// </summary>
        internal override void PageSelected()
        {
            InitDimensionsDataSource();
        }

        /// <summary>An MDC table needs at least one dimension.</summary>
        internal void Validate(ScriptInfo si, DoePageControl page)
        {
            // Checked only when the clustering is MDC; other kinds of clustering pass.
            if (TableProperties.Clustering == ClusterStringListConverter.ClusteringMDC && dimensions.Count == 0)
                si.Errors.Add(new ScriptError(Global.GetString("Missing dimensions"), Global.GetString("A multi-dimensional clustered table needs at least one dimension"), page, listDimensions));
        }

        /// <summary>The checked columns become one new dimension.</summary>
        private void AddDimension()
        {
            Dimension dimension = new Dimension(ClusterStringListConverter.ClusteringMDC) { ID = dimensions.Count + 1, Selected = true };
            // Columns go into the dimension in list order, not in the order they were checked.
            foreach (string name in listColumns.CheckedItems.Cast<string>())
            {
                LuwTableColumnProperties column = TableProperties.TableColumns.FirstOrDefault(c => c.Name == name);
                if (column != null)
                    dimension.Columns.Add(column);
            }
            // Nothing checked, or no matching column, adds nothing.
            if (dimension.Columns.Count == 0)
                return;
            dimensions.Add(dimension);
            for (int i = 0; i < listColumns.Items.Count; i++)
                listColumns.SetItemChecked(i, false);
            InitDimensionsDataSource();
        }

        private void RemoveDimension()
        {
            // With no selection the click does nothing, and the remaining dimensions keep their
            // IDs.
            Dimension dimension = listDimensions.SelectedItem as Dimension;
            if (dimension == null)
                return;
            dimensions.Remove(dimension);
            InitDimensionsDataSource();
        }
    }

    /// <summary>
    /// The LUW table editor's page of range clustering (ORGANIZE BY KEY SEQUENCE): the key columns
    /// with their STARTING FROM and ENDING AT values, kept in the table properties' dimensions.
    /// </summary>
    public class TableEditorRcPage : TableEditorBasePage
    {
        /// <summary>
        /// Columns are built by hand and bound by property name to Dimension; rows cannot be added
        /// or deleted, only ticked as key columns.
        /// </summary>
        private readonly DataGridView gridKeys = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, AutoGenerateColumns = false };

        public TableEditorRcPage()
        {
            gridKeys.Columns.Add(new DataGridViewCheckBoxColumn { DataPropertyName = "Selected", HeaderText = "Key" });
            gridKeys.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "RCTColumn", HeaderText = "Column", ReadOnly = true });
            gridKeys.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "StartAt", HeaderText = "Starting from" });
            gridKeys.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "EndAt", HeaderText = "Ending at" });
            Controls.Add(gridKeys);
        }

        /// <summary>Takes the table's key sequence columns, overflow and percent free.</summary>
        internal void LoadDimensions(CNS2Table_UDB table)
        {
            // Rebuilt from the table: each key sequence column becomes one selected single-column
            // dimension that carries its starting and ending values.
            TableProperties.Dimensions.Clear();
            foreach (KeyValuePair<string, CNS2Table_UDB.KeySeqOrganization.ColParms> key in table.KeySequenceOrganization.Columns)
            {
                LuwTableColumnProperties column = TableProperties.GetColumnByName(key.Key);
                // Key columns without a column property are skipped.
                if (column == null)
                    continue;
                Dimension dimension = new Dimension(ClusterStringListConverter.ClusteringRange) { ID = TableProperties.Dimensions.Count + 1, Selected = true, StartAt = key.Value.StartingFrom, EndAt = key.Value.EndingAt };
                dimension.Columns.Add(column);
                TableProperties.Dimensions.Add(dimension);
            }
            // Overflow and percent free are taken only when the table has key sequence columns;
            // otherwise RCTProps keeps its values.
            if (table.KeySequenceOrganization.Columns.Count > 0)
            {
                TableProperties.RCTProps.AllowOverflow = table.KeySequenceOrganization.OverflowAllowed;
                TableProperties.RCTProps.PercentFree = table.PCTFree;
            }
        }

        /// <summary>Offers every column; the ones already in the key keep their values.</summary>
        internal override void PageSelected()
        {
            // Every column not yet in a dimension is added unselected, so the grid lists all
            // columns with the key columns ticked.
            foreach (LuwTableColumnProperties column in TableProperties.TableColumns)
            {
                if (!TableProperties.Dimensions.Any(d => d.Columns.Contains(column)))
                {
                    Dimension dimension = new Dimension(ClusterStringListConverter.ClusteringRange) { ID = TableProperties.Dimensions.Count + 1 };
                    dimension.Columns.Add(column);
                    TableProperties.Dimensions.Add(dimension);
                }
            }
            // Then dimensions that name a column no longer in the table are dropped. Example:
            // deleting key column B on the Columns page removes its row, while A keeps its values.
            TableProperties.Dimensions.RemoveAll(d => d.Columns.Any(c => !TableProperties.TableColumns.Contains(c)));
            // Rebinding through null makes the grid read the changed list again.
            gridKeys.DataSource = null;
            gridKeys.DataSource = TableProperties.Dimensions;
        }

        /// <summary>A range clustered table needs a key column, each with an ending value not below its start.</summary>
        internal void Validate(ScriptInfo si, DoePageControl page)
        {
            if (TableProperties.Clustering != ClusterStringListConverter.ClusteringRange)
                return;
            // Only ticked rows count as keys, and the values on unticked rows are ignored.
            List<Dimension> keys = TableProperties.Dimensions.Where(d => d.Selected).ToList();
            if (keys.Count == 0)
                si.Errors.Add(new ScriptError(Global.GetString("Missing key columns"), Global.GetString("A range clustered table needs at least one key column"), page, gridKeys));
            // Example: starting from 10 and ending at 5 adds an error naming that column, while
            // equal values pass.
            foreach (Dimension key in keys.Where(k => k.EndAt < k.StartAt))
                si.Errors.Add(new ScriptError(Global.GetString("Invalid key range"), Global.GetString("The ending value of {0} is below its starting value", key.RCTColumn), page, gridKeys));
        }
    }
}
