/*
 * Runs a four-page wizard that repartitions a database table. The user picks a partition strategy
 * and key columns, edits a grid of partitions (name, condition, segment), previews the generated
 * script and runs it on the table's connection. Setting Trl loads the table's current partition
 * type, which becomes the baseline OldType. SetGridColumnStyle then fills the key grid from the
 * table's columns and SetGridStyle fills the partition grid from its existing partitions, so Trl
 * must be set before either runs. Showing the preview page calls ReturnSql, which emits index
 * drops plus one ALTER TABLE ... PARTITION BY statement, and leaving that page executes it with
 * ScriptEngine.
 */
using DevExpress.XtraEditors.Controls;
using Quest.Toad.Gui.Confirmations;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Common.Util.Extensions;
using Quest.FastData;
using Quest.Toad.ActionManagement;
using Quest.Toad.Controls.Wizard;
using Quest.Toad.Db;
using Quest.Toad.Exceptions;
using Quest.Toad.Gui;
using Quest.Toad.Notification;
using Quest.Toad.Plugin;
using Quest.Toad.SAP.Doe.ASE.ScheduleJob;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.Column;
using Quest.Toad.SAP.Trl.ASE.Index;
using Quest.Toad.SAP.Trl.ASE.Segment;
using Quest.Toad.SAP.Trl.ASE.Table;
using Quest.Toad.SAP.Trl.ASE.Tabs;
using Quest.Toad.Trl;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Quest.Toad.SAP.Doe.ASE.Table.PartitionWizard
{
    /// <summary>
    /// Dialog hosting the partition wizard. The partition grid's FastTable (grid.DataSource) is the
    /// working set of partitions that GetAlterSql turns into SQL. m_partitionKeys holds the chosen
    /// key column names in the order they were checked.
    /// </summary>
    public class PartitionWizardForm : BaseDialogForm
    {
        /// <summary>
        /// Resolves the table context from a UI action entry through UIActionEntry.GetContextTrl,
        /// then does the same setup as the ITrl constructor.
        /// </summary>
        public PartitionWizardForm(UIActionEntry uiEntry)
        {
            InitializeComponent();

            // The script runs when the user moves past the preview page, and this handler is wired
            // here rather than in InitializeComponent.
            wizardPagePreviewScript.CloseFromNext += new PageEventHandler(scriptPage_CloseFromNext);
            labelLine.Text = "";

            m_uiEntry = uiEntry;

            // Assigning Trl queries the table's current partition type and records it as OldType.
            // It must come before SetGridColumnStyle and SetGridStyle, which cast Trl to TableTrl
            // and read its columns and partitions.
            Trl = UIActionEntry.GetContextTrl(m_uiEntry);

            SetGridColumnStyle();
            SetGridStyle();
            cbPartitions.Properties.Items.Clear();

            cbPartitions.Properties.Items.BeginUpdate();

            // Four strategies in a fixed order. PType maps the combo text back to PartitionType by
            // lower-casing it, so any displayed text other than roundrobin, range or list is read
            // as Hash.
            ImageComboBoxItem roundItem = new ImageComboBoxItem("RoundRobin", "RoundRobin", 634);
            ImageComboBoxItem rangeItem = new ImageComboBoxItem("Range", "Range", 634);
            ImageComboBoxItem listItem = new ImageComboBoxItem("List", "Index", 634);
            ImageComboBoxItem haskItem = new ImageComboBoxItem("Hash", "Hash", 634);

            cbPartitions.Properties.Items.Add(roundItem);
            cbPartitions.Properties.Items.Add(rangeItem);
            cbPartitions.Properties.Items.Add(listItem);
            cbPartitions.Properties.Items.Add(haskItem);

            cbPartitions.Properties.Items.EndUpdate();

            // Selecting a combo item fires cbPartitions_SelectedIndexChanged, which clears the key
            // selection and, for RoundRobin, swaps in an empty partition table. The loaded
            // partitions are kept here and put back afterwards so the existing definition survives
            // setup.
            FastTable loadedPartitions = grid.DataSource as FastTable;
            cbPartitions.SelectedIndex = 0;
            // Reselects the table's current strategy by enum name; for example,
            // PartitionType.Range selects the item named "Range".
            cbPartitions.SelectItemByName(Enum.GetName(typeof(PartitionType), OldType));
            grid.DataSource = loadedPartitions;
        }

        /// <summary>
        /// Same setup as the UIActionEntry constructor, with the table context passed in directly;
        /// m_uiEntry stays null.
        /// </summary>
        public PartitionWizardForm(ITrl trl)
        {
            InitializeComponent();

            wizardPagePreviewScript.CloseFromNext += new PageEventHandler(scriptPage_CloseFromNext);
            labelLine.Text = "";

            Trl = trl;

            SetGridColumnStyle();
            SetGridStyle();
            cbPartitions.Properties.Items.Clear();

            cbPartitions.Properties.Items.BeginUpdate();

            ImageComboBoxItem roundItem = new ImageComboBoxItem("RoundRobin", "RoundRobin", 634);
            ImageComboBoxItem rangeItem = new ImageComboBoxItem("Range", "Range", 634);
            ImageComboBoxItem listItem = new ImageComboBoxItem("List", "Index", 634);
            ImageComboBoxItem haskItem = new ImageComboBoxItem("Hash", "Hash", 634);

            cbPartitions.Properties.Items.Add(roundItem);
            cbPartitions.Properties.Items.Add(rangeItem);
            cbPartitions.Properties.Items.Add(listItem);
            cbPartitions.Properties.Items.Add(haskItem);

            cbPartitions.Properties.Items.EndUpdate();

            // As in the other constructor, the grid's table is saved around the combo selection so
            // the change handler does not discard it.
            FastTable loadedPartitions = grid.DataSource as FastTable;
            cbPartitions.SelectedIndex = 0;
            cbPartitions.SelectItemByName(Enum.GetName(typeof(PartitionType), OldType));
            grid.DataSource = loadedPartitions;
        }

        /// <summary>
        /// Null until Trl has been set, otherwise the table context's connection. ReturnSql and
        /// GetAlterSql use it for the batch terminator.
        /// </summary>
        public Toad.Db.IConnection Connection
        {
            get
            {
                if (Trl == null)
                {
                    return null;
                }
                return Trl.Connection;
            }
        }

        /// <summary>
        /// A null value is ignored and the previous context is kept. A non-null value must be a
        /// TableTrl, since the setter casts it.
        /// </summary>
        public ITrl Trl
        {
            get
            {
                return m_trl;
            }
            set
            {
                if (value != null)
                {
                    m_trl = value;

                    TableTrl table = (TableTrl)Trl;
                    // Reads the partition type from the first row of the partition info query.
                    // Example: "Range" lower-cases to "range" and gives PartitionType.Range, while
                    // any unrecognised text gives Hash. With no rows, PType and OldType are left
                    // unchanged.
                    ITrl trlPartitionInfo = PartitionInfoTab.CreatePartitionTypeTrl(table, table.Connection);
                    FastTable tb = ((ShowTrl)trlPartitionInfo).FastTable;
                    if (tb != null && tb.Rows.Count > 0)
                    {
                        var type = tb.Rows[0]["partition_type"].ToString().ToLower();
                        var partitionType = PartitionType.Hash;

                        if (type == "roundrobin")
                        {
                            partitionType = PartitionType.RoundRobin;
                        }
                        else if (type == "range")
                        {
                            partitionType = PartitionType.Range;
                        }
                        else if (type == "list")
                        {
                            partitionType = PartitionType.List;
                        }
                        else
                        {
                            partitionType = PartitionType.Hash;
                        }
                        // Goes through the PType setter, so the value becomes OldType, the
                        // baseline GetAlterSql compares against, and the combo is pointed at it.
                        PType = partitionType;
                    }

                    summaryControl1.Trl = m_trl;
                }
            }
        }

        /// <summary>
        /// The getter ignores the stored m_type and reads the combo's current text every time, so
        /// it reflects the user's choice rather than the last assigned value. The setter stores the
        /// value as both m_type and OldType and selects the combo item with the matching enum name.
        /// </summary>
        public PartitionType PType
        {
            get
            {
                PartitionType typeCbo;
                string selectText = cbPartitions.Text.ToLower();
                if (selectText == "roundrobin")
                {
                    typeCbo = PartitionType.RoundRobin;
                }
                else if (selectText == "range")
                {
                    typeCbo = PartitionType.Range;
                }
                else if (selectText == "list")
                {
                    typeCbo = PartitionType.List;
                }
                else
                {
                    typeCbo = PartitionType.Hash;
                }
                return typeCbo;
            }
            set
            {
                m_type = value;
                OldType = value;
                cbPartitions.SelectItemByName(Enum.GetName(typeof(PartitionType), m_type));
            }
        }

        private GridView CurrentGridView
        {
            get
            {
                return grid.MainView as GridView;
            }
        }

        private GridView CurrentColumnView
        {
            get
            {
                return gridColumns.MainView as GridView;
            }
        }

        /// <summary>
        /// Name of the TableTrl, used for generated partition names and as the ALTER target.
        /// </summary>
        public string TableName
        {
            get
            {
                return (Trl as TableTrl).Name;
            }
        }

        /// <summary>
        /// Names of the checked key columns in check order, rebuilt by _itemSel_EditValueChanged.
        /// It is null after each strategy change until a column is checked again.
        /// </summary>
        public string[] PartitionKeys
        {
            get
            {
                return m_partitionKeys;
            }
        }

        /// <summary>
        /// First Extra entry of the table's parser, used as the owner part of the three-part name
        /// in the ALTER statement.
        /// </summary>
        public string TableOwner
        {
            get
            {
                return (Trl as TableTrl).Parser.Extra[0];
            }
        }

        /// <summary>
        /// Rows of the key grid currently chosen; for List, at most one row is kept.
        /// </summary>
        public FastRow[] SelectColumn
        {
            get
            {
                return m_selectColumn;
            }
            set
            {
                m_selectColumn = value;
            }
        }

        /// <summary>
        /// Empty partition table with the same three columns the grid uses.
        /// cbPartitions_SelectedIndexChanged installs it when RoundRobin is chosen.
        /// </summary>
        private FastTable CreateTable()
        {
            FastTable table = new FastTable();
            table.Columns.Add("Partition_Name", typeof(string));
            table.Columns.Add("Segment", typeof(string));
            table.Columns.Add("Condition", typeof(string));

            return table;
        }

        /// <summary>
        /// Fills the partition grid from the table's existing partitions and sets up its editors.
        /// Each Condition is reduced to the bare comma-separated values the user edits and
        /// GetAlterSql re-quotes. Example: "VALUES &lt;= (100, 'x')" loses its parentheses, quotes
        /// and VALUES to become " &lt;= 100, x". For Range the "&lt;=" is then removed and the text
        /// trimmed, giving "100, x".
        /// </summary>
        private void SetGridStyle()
        {
            BandedGridView gv = this.advBandedGridView1;
            gv.BeginUpdate();
            gv.BeginDataUpdate();
            gv.Bands.Clear();
            gv.OptionsView.ColumnAutoWidth = true;
            gv.OptionsView.ShowColumnHeaders = false;
            gv.OptionsView.ShowGroupPanel = false;
            gv.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            gv.OptionsCustomization.AllowGroup = false;
            gv.OptionsCustomization.AllowFilter = false;
            gv.OptionsCustomization.AllowSort = true;
            gv.OptionsSelection.EnableAppearanceFocusedCell = true;
            gv.OptionsBehavior.Editable = true;

            GridBand gridband1 = gv.Bands.AddBand("Partition_Name");
            GridBand gridband2 = gv.Bands.AddBand("Condition");
            GridBand gridband3 = gv.Bands.AddBand("Segment");

            gridband1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            gridband2.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            gridband3.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

            TableTrl tableTrl = (TableTrl)Trl;

            ITrl trlPartition = PartitionInfoTab.CreateTablePartitionTrl(tableTrl, tableTrl.Connection);
            FastTable tbl = ((ShowTrl)trlPartition).FastTable.Copy();

            foreach (FastRow row in tbl)
            {
                row["Condition"] = row["Condition"].ToString().Replace("(", "").Replace(")", "").Replace("'", "").Replace("VALUES", "");
                // PType comes from the combo's text at the moment this runs.
                if (PType == PartitionType.Range && row["Condition"].ToString().IndexOf("<=") >= 0)
                {
                    row["Condition"] = row["Condition"].ToString().Replace("<=", "").Trim();
                }
            }
            grid.DataSource = tbl;
            grid.MainView.PopulateColumns();

            // The segment editor starts with a single placeholder item; its real list is loaded
            // from the database each time the editor is entered.
            RepositoryItemComboBox itemSegment = new RepositoryItemComboBox();
            itemSegment.Name = "Segment";
            itemSegment.Items.Add("Segment");
            itemSegment.Enter += new EventHandler(_itemSegment_Enter);
            grid.RepositoryItems.Add(itemSegment);
            gv.Columns["Segment"].ColumnEdit = itemSegment;

            // Edits to Condition update the row and the range or list summary line as the user
            // types.
            RepositoryItemTextEdit itemCondition = new RepositoryItemTextEdit();
            itemCondition.Name = "Condition";
            itemCondition.EditValueChanged += new EventHandler(_itemCondition_EditValueChanged);
            grid.RepositoryItems.Add(itemCondition);
            gv.Columns["Condition"].ColumnEdit = itemCondition;

            SetColumnOptions(gv.Columns["Segment"]);

            gv.Columns["Partition_Name"].OwnerBand = gridband1;
            SetColumnOptions(gv.Columns["Partition_Name"]);

            gv.Columns["Condition"].OwnerBand = gridband2;
            SetColumnOptions(gv.Columns["Condition"]);
            gv.Columns["Condition"].Width = 600;

            gv.Columns["Segment"].OwnerBand = gridband3;
            SetColumnOptions(gv.Columns["Segment"]);

            gv.EndDataUpdate();
            gv.EndUpdate();
        }

        /// <summary>
        /// Lets a column be resized and sorted, but not grouped, merged or filtered.
        /// </summary>
        private static void SetColumnOptions(GridColumn column)
        {
            column.OptionsColumn.AllowSize = true;
            column.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            column.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            column.OptionsFilter.AllowAutoFilter = false;
            column.OptionsFilter.AllowFilter = false;
            column.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
        }

        /// <summary>
        /// Reloads the segment names into the editor each time it is entered, selects the first and
        /// writes that name into the focused row's Segment. As a result, entering the cell sets the
        /// row to the first listed segment until the user picks another. With no segments the row's
        /// value is left as it was.
        /// </summary>
        private void _itemSegment_Enter(object sender, EventArgs e)
        {
            // Get the current view, table and row into variables.
            DevExpress.XtraGrid.Views.Base.ColumnView view = grid.MainView as DevExpress.XtraGrid.Views.Base.ColumnView;
            FastTable mytable = grid.DataSource as FastTable;
            FastRow myrow = grid.MainView.GetRow(view.FocusedRowHandle) as FastRow;

            DevExpress.XtraEditors.ComboBoxEdit cmbedit = sender as DevExpress.XtraEditors.ComboBoxEdit;
            cmbedit.Properties.Items.Clear();

            // Segments are listed for the table's schema (Trl.Parser.Schema) on its connection and
            // read from the Trl's cached Data.
            SegmentListTrl segments = new SegmentListTrl(Trl.Parser.Schema, Trl.Connection);

            FastTable listTb = (segments as CachedTrl).Data as FastTable;

            foreach (FastRow row in listTb.Rows)
            {
                cmbedit.Properties.Items.Add(row["name"].ToString());
            }

            cmbedit.SelectedIndex = 0;

            //load current select value to table
            if (cmbedit.Properties.Items.Count > 0)
            {
                myrow["Segment"] = cmbedit.Properties.Items[0].ToString();
            }
        }

        /// <summary>
        /// Only Range and List have conditions. The new text is written straight into the focused
        /// row, so the label built from all rows already includes it without waiting for the grid
        /// to post the edit.
        /// </summary>
        private void _itemCondition_EditValueChanged(object sender, EventArgs e)
        {
            if (PType == PartitionType.Range || PType == PartitionType.List)
            {
                // Get the current view, table and row into variables.
                DevExpress.XtraGrid.Views.Base.ColumnView view = grid.MainView as DevExpress.XtraGrid.Views.Base.ColumnView;
                FastTable mytable = grid.DataSource as FastTable;
                FastRow myrow = grid.MainView.GetRow(view.FocusedRowHandle) as FastRow;

                DevExpress.XtraEditors.TextEdit txtedit = sender as DevExpress.XtraEditors.TextEdit;
                myrow["Condition"] = txtedit.Text;

                string lineText = "";

                // Builds the same text as SetPartitionLine. Example: range rows 10 and 20 give
                // "(-∞ ->10 ->20 ->+∞)", and list rows a and b give "(a ,b)".
                if (PType == PartitionType.Range)
                {
                    lineText = "(-∞ ->";
                    foreach (FastRow row in mytable)
                    {
                        lineText += row["Condition"].ToString() + " ->";
                    }
                    lineText += "+∞)";
                }
                else if (PType == PartitionType.List)
                {
                    lineText += "(";

                    int idx = 0;
                    foreach (FastRow row in mytable)
                    {
                        if (idx != mytable.Rows.Count - 1)
                        {
                            lineText += row["Condition"].ToString() + " ,";
                        }
                        else
                        {
                            lineText += row["Condition"].ToString();
                        }
                        idx++;
                    }
                    lineText += ")";
                }
                labelLine.Text = lineText;
            }
        }

        /// <summary>
        /// Backing table for the key grid: a check flag plus the column's name and data type, which
        /// the grid shows read-only.
        /// </summary>
        private FastTable CreateColumnTable()
        {
            FastTable table = new FastTable();
            table.Columns.Add("Select", typeof(Boolean));
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("DataType", typeof(string));

            return table;
        }

        /// <summary>
        /// Fills the key grid with one unchecked row per column of the table, in the order
        /// GetColumnTrls returns them.
        /// </summary>
        private void SetGridColumnStyle()
        {
            BandedGridView gv = this.advBandedGridView2;
            gv.BeginUpdate();
            gv.BeginDataUpdate();
            gv.Bands.Clear();
            gv.OptionsView.ColumnAutoWidth = true;
            gv.OptionsView.ShowColumnHeaders = false;
            gv.OptionsView.ShowGroupPanel = false;
            gv.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            gv.OptionsCustomization.AllowGroup = false;
            gv.OptionsCustomization.AllowFilter = false;
            gv.OptionsCustomization.AllowSort = true;
            gv.OptionsSelection.EnableAppearanceFocusedCell = true;
            gv.OptionsBehavior.Editable = true;
            gv.OptionsSelection.MultiSelect = false;

            GridBand gridband1 = gv.Bands.AddBand("Select");
            GridBand gridband2 = gv.Bands.AddBand("Name");
            GridBand gridband3 = gv.Bands.AddBand("DataType");

            gridband1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            gridband2.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            gridband3.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

            TableTrl tableTrl = (TableTrl)Trl;
            TrlCollection columnNameTrl = tableTrl.GetColumnTrls();

            FastTable tbl = CreateColumnTable();
            foreach (var column in columnNameTrl)
            {
                tbl.AddRow(new object[] { false, (column as ColumnTrl).Name, (column as ColumnTrl).Datatype });
            }
            tbl.AcceptChanges();
            gridColumns.DataSource = tbl;
            gridColumns.MainView.PopulateColumns();

            // Changing the check state drives _itemSel_EditValueChanged, which keeps SelectColumn
            // and PartitionKeys in step with the grid.
            RepositoryItemCheckEdit itemSel = new RepositoryItemCheckEdit();
            itemSel.RadioGroupIndex = 1;
            itemSel.Name = "Select";
            gridColumns.RepositoryItems.Add(itemSel);
            itemSel.EditValueChanged += new EventHandler(_itemSel_EditValueChanged);
            gv.Columns["Select"].ColumnEdit = itemSel;

            SetColumnOptions(gv.Columns["Select"]);

            gv.Columns["Select"].OwnerBand = gridband1;
            gv.Columns["Select"].OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;

            SetColumnOptions(gv.Columns["Name"]);
            gv.Columns["Name"].OwnerBand = gridband2;
            gv.Columns["Name"].OptionsColumn.ReadOnly = true;
            SetColumnOptions(gv.Columns["Name"]);

            gv.Columns["DataType"].OwnerBand = gridband3;
            gv.Columns["DataType"].OptionsColumn.ReadOnly = true;
            SetColumnOptions(gv.Columns["DataType"]);

            gv.EndDataUpdate();
            gv.EndUpdate();
        }

        /// <summary>
        /// For List, checking a column unchecks every other row and makes it the only key, while
        /// unchecking leaves the selection as it was. For other strategies a checked row is
        /// appended and an unchecked one is removed by matching Name. Example: checking b and then
        /// a gives keys [b, a] and later "partition by range(b,a)".
        /// </summary>
        private void _itemSel_EditValueChanged(object sender, EventArgs e)
        {
            FastTable table = gridColumns.DataSource as FastTable;
            FastRow _selRow = gridColumns.MainView.GetRow((CurrentColumnView as GridView).FocusedRowHandle) as FastRow;
            DevExpress.XtraEditors.CheckEdit cmbedit = sender as DevExpress.XtraEditors.CheckEdit;
            if (PType == PartitionType.List)
            {
                if (cmbedit.Checked)
                {
                    foreach (FastRow row in table)
                    {
                        if (!row.Equals(_selRow))
                        {
                            row["Select"] = false;
                        }
                    }
                    SelectColumn = new FastRow[] { _selRow };
                }
            }
            else
            {
                List<FastRow> selectedColumns;
                if (SelectColumn != null)
                {
                    selectedColumns = new List<FastRow>(SelectColumn);
                }
                else
                {
                    selectedColumns = new List<FastRow>();
                }

                if (cmbedit.Checked)
                {
                    selectedColumns.Add(_selRow);
                }
                else
                {
                    FastRow _row = selectedColumns.Find((param) =>
                    {
                        return param["Name"].ToString() == _selRow["Name"].ToString();
                    });
                    selectedColumns.Remove(_row);
                }
                SelectColumn = selectedColumns.ToArray();
            }

            gridColumns.MainView.RefreshData();
            gridColumns.Refresh();

            // Rebuilt from scratch after every change, so PartitionKeys matches SelectColumn in
            // length and order.
            m_partitionKeys = new string[m_selectColumn.Length];
            for (int index = 0; index < m_selectColumn.Length; index++)
            {
                m_partitionKeys[index] = m_selectColumn[index]["Name"].ToString();
            }
        }

        /// <summary>
        /// Shows the partition layout under the grid. For Range the bounds sit between -∞ and +∞
        /// joined by arrows, for List the values form one parenthesised list, and Hash and
        /// RoundRobin get an empty line. It reads every row's Condition, so it must run after the
        /// grid table changes.
        /// </summary>
        private void SetPartitionLine()
        {
            string lineText = "";

            FastTable mytable = grid.DataSource as FastTable;

            if (PType == PartitionType.Range)
            {
                lineText = "(-∞ ->";
                foreach (FastRow row in mytable)
                {
                    lineText += row["Condition"].ToString() + " ->";
                }
                lineText += "+∞)";
            }
            else if (PType == PartitionType.List)
            {
                lineText += "(";

                int idx = 0;
                foreach (FastRow row in mytable)
                {
                    if (idx != mytable.Rows.Count - 1)
                    {
                        lineText += row["Condition"].ToString() + " ,";
                    }
                    else
                    {
                        lineText += row["Condition"].ToString();
                    }
                    idx++;
                }
                lineText += ")";
            }

            labelLine.Text = lineText;
        }

        /// <summary>
        /// Adds a row for RoundRobin and Hash, which need no condition dialog. The name is the
        /// table name plus one more than the number at the end of the last row's name. For example,
        /// "orders3" gives "orders4". A name with no trailing number counts as 0.
        /// </summary>
        private void AddColumn()
        {
            FastTable table = grid.DataSource as FastTable;

            int index_last_numb = 0;

            if (table.Rows.Count > 0)
            {
                string partition_name = table.Rows[table.Rows.Count - 1][0].ToString();
                // Collects the name's trailing digits by reversing it, taking digits while they
                // last and reversing back. The new name always starts with the table name, so a
                // last row "p7" on table t gives "t8".
                string trailing_digits = new string(partition_name.Reverse().TakeWhile(c => c >= '0' && c <= '9').Reverse().ToArray());
                index_last_numb = trailing_digits.Length > 0 ? Convert.ToInt32(trailing_digits) : 0;
            }

            string Partition_Name = TableName + (index_last_numb + 1).ToString();
            string Condition = string.Empty;

            // Range pre-fills one empty slot per key, separated by commas, so the condition splits
            // into as many values as there are keys; two keys give ",".
            if (cbPartitions.Text == "Range")
            {
                if (PartitionKeys != null && PartitionKeys.Length != 0)
                {
                    for (int i = 0; i < PartitionKeys.Length - 1; i++)
                    {
                        Condition += ",";
                    }
                }
                table.AddRow(new object[] { Partition_Name, "", Condition });
            }
            else if (cbPartitions.Text == "List")
            {
                table.AddRow(new object[] { Partition_Name, "", Condition });
            }
            else
            {
                table.AddRow(new object[] { Partition_Name, "", Condition });
            }
            grid.MainView.RefreshData();
            grid.Refresh();

            SetPartitionLine();
        }

        /// <summary>
        /// Removes the focused row from the grid table. It does nothing when the table is missing
        /// or empty.
        /// </summary>
        private void RemoveColumn()
        {
            FastTable table = grid.DataSource as FastTable;

            if (table == null || table.Rows.Count == 0)
            {
                return;
            }

            FastRow _row = grid.MainView.GetRow((CurrentGridView as GridView).FocusedRowHandle) as FastRow;
            table.Rows.Remove(_row);
            grid.MainView.RefreshData();
            grid.Refresh();
        }

        /// <summary>
        /// Adds the partition described by the condition dialog. Range takes column 1 of each
        /// specification row and List takes column 0, joined with commas in row order; for example,
        /// values 100 and x give "100,x". Other strategies get an empty condition.
        /// </summary>
        private void AddColumn(PartitionConditionAddForm form)
        {
            FastTable table = grid.DataSource as FastTable;

            StringBuilder values = new StringBuilder();
            int idx = 0;
            if (PType == PartitionType.Range)
            {
                foreach (FastRow row in form.Specificatitions.Rows)
                {
                    values.Append(row[1].ToString());
                    if (idx != form.Specificatitions.Rows.Count - 1)
                    {
                        values.Append(",");
                    }
                    idx++;
                }
            }
            else if (PType == PartitionType.List)
            {
                foreach (FastRow row in form.Specificatitions.Rows)
                {
                    values.Append(row[0].ToString());
                    if (idx != form.Specificatitions.Rows.Count - 1)
                    {
                        values.Append(",");
                    }
                    idx++;
                }
            }
            table.AddRow(new object[] { form.PartitionName, form.Segment, values.ToString() });
            grid.MainView.RefreshData();
            grid.Refresh();

            SetPartitionLine();
        }

        /// <summary>
        /// Builds the preview script: a drop statement for each distinct index on the table, each
        /// followed by the batch terminator, then the ALTER statement. Nothing is generated unless
        /// the strategy is RoundRobin or the grid has at least one partition. Indexes are dropped
        /// only when GetAlterSql returns text.
        /// </summary>
        public string ReturnSql()
        {
            TableTrl tableTrl = (TableTrl)Trl;
            PartitionType type = PType;
            string sql = string.Empty;
            StringBuilder sb = new StringBuilder();

            FastTable table = grid.DataSource as FastTable;
            if (type == PartitionType.RoundRobin || table.Rows.Count > 0)
            {
                sql = GetAlterSql(type);
                IndexListTrl indexTrl = new IndexListTrl(tableTrl.Parser.Schema, tableTrl.Connection, InitSql.ListIndexesForTable, tableTrl.Name, tableTrl.Parser.Extra[0]);
                // Forces a fresh index list from the database rather than a cached one.
                indexTrl.InvalidateCache();

                if (!string.IsNullOrEmpty(sql) && indexTrl.GetTrlCount() > 0)
                {
                    // The index list can name the same index more than once. Only the first
                    // IndexTrl of each name is kept, so each drop is emitted once.
                    TrlCollection indexNames = new TrlCollection();
                    foreach (IndexTrl manyIndex in indexTrl.GetTrls())
                    {
                        string manyIndexName = manyIndex.Name;
                        bool isExits = false;
                        foreach (IndexTrl manyIndexName1 in indexNames)
                        {
                            string manyIndexNameNew = manyIndexName1.Name;
                            if (manyIndexName.Equals(manyIndexNameNew))
                            {
                                isExits = true;
                            }
                        }
                        if (!isExits)
                        {
                            indexNames.Add(manyIndex);
                        }
                    }
                    foreach (IndexTrl dr in indexNames)
                    {
                        sb.AppendLine(dr.GetDropSql(null));
                        sb.AppendLine(Connection.BatchTerminator);
                    }
                }
            }
            // The drops come before the ALTER, so they run before the table is repartitioned.
            return sb.ToString() + sql;
        }

        /// <summary>
        /// Returns an empty string when the grid has no changes and the type equals OldType. In
        /// that case the script holds nothing at all.
        /// </summary>
        private string GetAlterSql(PartitionType type)
        {
            FastTable table = grid.DataSource as FastTable;

            if (!table.HasChanges && OldType == type)
            {
                return string.Empty;
            }

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("");
            string partitionKey = string.Empty;
            string addPartitionLine = string.Empty;

            // The header uses schema.owner.table, e.g. "alter table db.dbo.t partition by
            // range(id,name)(". RoundRobin takes no key list, and the strategy keyword is the
            // lower-cased combo text.
            addPartitionLine = string.Format(@"alter table {0}.{1}.{2}", Trl.Parser.Schema, TableOwner, TableName);

            if (PartitionKeys != null && PartitionKeys.Length != 0)
            {
                partitionKey = string.Join(",", PartitionKeys);
            }

            if (type == PartitionType.RoundRobin)
            {
                sb.AppendLine(string.Format(addPartitionLine + " partition by {0}(", cbPartitions.Text.ToLower()));
            }
            else
            {
                sb.AppendLine(string.Format(addPartitionLine + " partition by {0}({1})(", cbPartitions.Text.ToLower(), partitionKey));
            }

            StringBuilder valuesString = new StringBuilder();

            // Maps each key name to whether its column type is numeric, so values for non-numeric
            // keys get quoted. A user-defined type counts as numeric when its underlying type is
            // in the list. IsNumber is not reset between keys, so a key with no matching column
            // takes the previous key's flag.
            Dictionary<string, bool> valueKeys = new Dictionary<string, bool>();
            bool IsNumber = false;

            ITrl trlN;

            TableTrl tableTrl = (TableTrl)Trl;
            TrlCollection columnNameTrl = tableTrl.GetColumnTrls();

            #region get data type and set single quotation with is varchar

            if (PartitionKeys != null && PartitionKeys.Length != 0)
            {
                foreach (String _columnName in PartitionKeys)
                {
                    trlN = (columnNameTrl as List<ITrl>).Find((param) =>
                    {
                        return (param as ColumnTrl).Name == _columnName;
                    });

                    if (trlN != null)
                    {
                        IsNumber = (trlN as ColumnTrl).RawDatatype.In(new string[] { "bigint", "int", "smallint", "tinyint", "ubigint", "uint", "usmallint", "numeric" }, StringComparison.InvariantCultureIgnoreCase)
                        || (trlN as ColumnTrl).IsUserDefindedtype && (trlN as ColumnTrl).UserDefindedDatatype.In(new string[] { "bigint", "int", "smallint", "tinyint", "ubigint", "uint", "usmallint", "numeric" }, StringComparison.InvariantCultureIgnoreCase);
                    }
                    valueKeys.Add(_columnName, IsNumber);
                }
            }

            #endregion

            int idx = 0;
            int valueIndex = 0;
            // Emits one line per partition row. The condition is split on commas and each part
            // trimmed. For List, every value is quoted or not according to the first key; for
            // other strategies value j follows key j, but only when the counts match. Example with
            // keys id int and name varchar: "100, x" becomes "(100,'x')" and the line "p1 VALUES
            // <= (100,'x') on 'seg1'".
            foreach (FastRow row in table)
            {
                valuesString = new StringBuilder();
                valueIndex = 0;
                string[] values = row["Condition"].ToString().Split(new char[] { ',' });
                valuesString.Append("(");
                for (int j = 0; j < values.Length; j++)
                {
                    if (PType == PartitionType.List)
                    {
                        if (!valueKeys.Values.ToArray()[0])
                        {
                            // Embedded single quotes are doubled, so the value x'y is written as
                            // 'x''y'.
                            valuesString.Append("'" + values[j].Trim().Replace("'", "''") + "'");
                        }
                        else
                        {
                            valuesString.Append(values[j].Trim());
                        }
                    }
                    else
                    {
                        if (valueKeys.Count == values.Length
                            && !valueKeys.Values.ToArray()[j])
                        {
                            valuesString.Append("'" + values[j].Trim().Replace("'", "''") + "'");
                        }
                        else
                        {
                            valuesString.Append(values[j].Trim());
                        }
                    }
                    if (valueIndex != values.Length - 1)
                    {
                        valuesString.Append(",");
                    }
                    valueIndex += 1;
                }
                valuesString.Append(")");
                if (type == PartitionType.Range)
                {
                    sb.AppendLine(string.Format("{0} VALUES {1} {2} on '{3}'", row["Partition_Name"].ToString(), "<=", valuesString, row["Segment"].ToString().Replace("'", "''")));
                }
                else if (type == PartitionType.List)
                {
                    sb.AppendLine(string.Format("{0} VALUES {1} on '{2}'", row["Partition_Name"].ToString(), valuesString, row["Segment"].ToString().Replace("'", "''")));
                }
                else
                {
                    sb.AppendLine(string.Format("{0} on '{1}'", row["Partition_Name"].ToString(), row["Segment"].ToString().Replace("'", "''")));
                }
                // Rows are separated by a comma line, and the last one closes the partition list
                // with ")"; the batch terminator follows the loop.
                if (idx != table.Rows.Count - 1)
                {
                    sb.AppendLine(",");
                }
                else
                {
                    sb.AppendLine(")");
                }
                idx += 1;
            }
            sb.AppendLine(Connection.BatchTerminator);
            return sb.ToString();
        }

        /// <summary>
        /// Range and List need at least one key and use the condition dialog, whose OK result adds
        /// a row. Hash and RoundRobin add a generated row directly.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (PType == PartitionType.Range || PType == PartitionType.List)
            {
                if (PartitionKeys == null || PartitionKeys.Length == 0)
                {
                    ConfirmationForm.Show("Warning", "You have to select a partition key first..!");
                    return;
                }
                PartitionConditionAddForm form = new PartitionConditionAddForm(PType, PartitionKeys);
                form.Trl = Trl;
                form.PartitionKeys = PartitionKeys;

                DialogResult res = form.ShowDialog();
                if (res == DialogResult.OK)
                {
                    AddColumn(form);
                }
            }
            else
            {
                AddColumn();
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            RemoveColumn();
        }

        /// <summary>
        /// Runs whenever the strategy changes, including during construction. RoundRobin replaces
        /// the grid with an empty table, hides Condition and disables key selection. Hash hides
        /// Condition in both the data and the view but keeps the rows, and Range and List show
        /// Condition and redraw the line. In every case all key checks, SelectColumn and
        /// PartitionKeys are cleared.
        /// </summary>
        private void cbPartitions_SelectedIndexChanged(object sender, EventArgs e)
        {
            PartitionType type = PType;

            gridColumns.Enabled = true;
            btnAdd.Enabled = true;
            btnRemove.Enabled = true;

            if (type == PartitionType.RoundRobin)
            {
                FastTable table = CreateTable();
                grid.DataSource = table;

                BandedGridView gv = this.advBandedGridView1;

                gv.Columns["Condition"].Visible = false;
                gridColumns.Enabled = false;
            }
            else if (type == PartitionType.Hash)
            {
                FastTable mytable = grid.DataSource as FastTable;

                FastUtil.HideColumn(mytable, "Condition");

                BandedGridView gv = this.advBandedGridView1;

                gv.Columns["Condition"].Visible = false;
                gv.RefreshData();
                grid.Refresh();
                grid.RefreshDataSource();
            }
            else
            {
                FastTable mytable = grid.DataSource as FastTable;

                BandedGridView gv = this.advBandedGridView1;

                gv.Columns["Condition"].Visible = true;
                gv.RefreshData();
                grid.Refresh();
                grid.RefreshDataSource();
                SetPartitionLine();
            }

            FastTable columnsTable = gridColumns.DataSource as FastTable;

            foreach (FastRow _row in columnsTable)
            {
                _row["Select"] = false;
            }
            SelectColumn = null;
            m_partitionKeys = null;

            gridColumns.MainView.RefreshData();
            gridColumns.Refresh();
        }

        /// <summary>
        /// Regenerates the script each time the preview page is shown, so changes made after going
        /// back are included.
        /// </summary>
        private void wizard1_pageChanged(object sender, EventArgs e)
        {
            WizardPage page = wizardPartition.Page;
            if (page == wizardPagePreviewScript)
            {
                summaryControl1.Summary = ReturnSql();
            }
        }

        /// <summary>
        /// Runs the previewed script when the user leaves the preview page. An empty script only
        /// shows a warning, and a missing connection returns without a message. A failed command,
        /// or any exception during execution, is rethrown as an InformationException carrying the
        /// message, so the success message appears only when no command reported an exception.
        /// </summary>
        private void scriptPage_CloseFromNext(object sender, PageEventArgs e)
        {
            string sql = summaryControl1.Summary;
            if (string.IsNullOrEmpty(sql))
            {
                ConfirmationForm.Show("Warning", "Not script for executing..!");
                return;
            }

            IConnection conn = Trl.Connection;
            if (conn == null)
            {
                return;
            }

            try
            {
                ScriptEngine scriptEngine = new ScriptEngine(conn);

                scriptEngine.ExecutionFinished += new ScriptEngineDoneHandler(BackgroundExecutionFinished);

                List<CommandResult> results = scriptEngine.ExecuteScript(sql);
                foreach (CommandResult result in results)
                {
                    if (result.Exception != null)
                    {
                        throw new InformationException(result.Exception.InnerException.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new InformationException(ex.Message);
            }
            ConfirmationForm.Show("Successfully", string.Format("Creating partition successfully!"));
        }

        /// <summary>
        /// Raised by the script engine when execution finishes; it notifies listeners that the
        /// table was modified.
        /// </summary>
        private void BackgroundExecutionFinished(object sender, ScriptEngineDoneArgs e)
        {
            if (this.Trl != null)
            {
                NotificationManager.DBObjectAlert(this, Trl, ObjectActivity.Modified, null);
            }
        }

        /// <summary>
        /// Disposes the designer container, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code


        /// <summary>
        /// Designer layout. The page order is Intro, Select Keys And Type, Map Partitions, Preview
        /// Script. PageChanged and the combo's SelectedIndexChanged are wired here, so the combo
        /// handler also fires during the constructor's setup.
        /// </summary>
        private void InitializeComponent()
        {
            this.wizardPartition = new Quest.Toad.Controls.Wizard.Wizard();
            this.wizardPageIntro = new Quest.Toad.Controls.Wizard.WizardPage();
            this.wizardPagePreviewScript = new Quest.Toad.Controls.Wizard.WizardPage();
            this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
            this.summaryControl1 = new Quest.Toad.SAP.Doe.ASE.ScheduleJob.SummaryControl();
            this.wizardPageMapColumns = new Quest.Toad.Controls.Wizard.WizardPage();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.grid = new DevExpress.XtraGrid.GridControl();
            this.advBandedGridView1 = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.panelControl6 = new DevExpress.XtraEditors.PanelControl();
            this.btnRemove = new DevExpress.XtraEditors.SimpleButton();
            this.btnAdd = new DevExpress.XtraEditors.SimpleButton();
            this.panelControl5 = new DevExpress.XtraEditors.PanelControl();
            this.wizardPageSelectKeyAndType = new Quest.Toad.Controls.Wizard.WizardPage();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.gridColumns = new DevExpress.XtraGrid.GridControl();
            this.advBandedGridView2 = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.gridBand2 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.panelControl4 = new DevExpress.XtraEditors.PanelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.panelTop = new DevExpress.XtraEditors.PanelControl();
            this.cbPartitions = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox();
            this.lbPartitionType = new DevExpress.XtraEditors.LabelControl();
            this.labelLine = new DevExpress.XtraEditors.LabelControl();
            this.wizardPartition.SuspendLayout();
            this.wizardPagePreviewScript.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
            this.panelControl3.SuspendLayout();
            this.wizardPageMapColumns.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.advBandedGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl6)).BeginInit();
            this.panelControl6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl5)).BeginInit();
            this.panelControl5.SuspendLayout();
            this.wizardPageSelectKeyAndType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.advBandedGridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).BeginInit();
            this.panelControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelTop)).BeginInit();
            this.panelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbPartitions.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // globalImageListManager
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, ((string[])(null)));
            // 
            // wizardPartition
            // 
            this.wizardPartition.Controls.Add(this.wizardPageMapColumns);
            this.wizardPartition.Controls.Add(this.wizardPageSelectKeyAndType);
            this.wizardPartition.Controls.Add(this.wizardPageIntro);
            this.wizardPartition.Controls.Add(this.wizardPagePreviewScript);
            this.wizardPartition.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.wizardPartition, "");
            this.helpTopicProvider.SetHelpTopic(this.wizardPartition, "Exporting_data.htm");
            this.wizardPartition.Location = new System.Drawing.Point(0, 0);
            this.wizardPartition.Name = "wizardPartition";
            this.wizardPartition.Pages.AddRange(new Quest.Toad.Controls.Wizard.WizardPage[] {
            this.wizardPageIntro,
            this.wizardPageSelectKeyAndType,
            this.wizardPageMapColumns,
            this.wizardPagePreviewScript});
            this.wizardPartition.Size = new System.Drawing.Size(593, 450);
            this.wizardPartition.TabIndex = 5;
            this.wizardPartition.PageChanged += new System.EventHandler(this.wizard1_pageChanged);
            // 
            // wizardPageIntro
            // 
            this.wizardPageIntro.Description = "This wizard will help you select to create partitions.";
            this.wizardPageIntro.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.wizardPageIntro, "");
            this.helpTopicProvider.SetHelpTopic(this.wizardPageIntro, "Exporting_data.htm");
            this.wizardPageIntro.Location = new System.Drawing.Point(0, 0);
            this.wizardPageIntro.Name = "wizardPageIntro";
            this.wizardPageIntro.PageStyle = Quest.Toad.Controls.Wizard.WizardPageStyle.Welcome;
            this.wizardPageIntro.PageTitle = "Welcome to the Partition Create Wizard";
            this.wizardPageIntro.Size = new System.Drawing.Size(593, 410);
            this.wizardPageIntro.TabIndex = 1;
            this.wizardPageIntro.Visible = false;
            // 
            // wizardPagePreviewScript
            // 
            this.wizardPagePreviewScript.Controls.Add(this.panelControl3);
            this.wizardPagePreviewScript.Description = "The script contains the actions that will be conformed";
            this.wizardPagePreviewScript.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.wizardPagePreviewScript, "");
            this.helpTopicProvider.SetHelpTopic(this.wizardPagePreviewScript, "");
            this.wizardPagePreviewScript.Location = new System.Drawing.Point(0, 0);
            this.wizardPagePreviewScript.Name = "wizardPagePreviewScript";
            this.wizardPagePreviewScript.PageTitle = "Preview Script";
            this.wizardPagePreviewScript.Size = new System.Drawing.Size(593, 410);
            this.wizardPagePreviewScript.TabIndex = 13;
            this.wizardPagePreviewScript.Visible = false;
            // 
            // panelControl3
            // 
            this.panelControl3.Controls.Add(this.summaryControl1);
            this.panelControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.panelControl3, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl3, "");
            this.panelControl3.Location = new System.Drawing.Point(0, 60);
            this.panelControl3.Name = "panelControl3";
            this.panelControl3.Size = new System.Drawing.Size(593, 350);
            this.panelControl3.TabIndex = 6;
            // 
            // summaryControl1
            // 
            this.summaryControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.summaryControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.summaryControl1, "");
            this.summaryControl1.Location = new System.Drawing.Point(2, 2);
            this.summaryControl1.Name = "summaryControl1";
            this.summaryControl1.Size = new System.Drawing.Size(589, 346);
            this.summaryControl1.Summary = "";
            this.summaryControl1.TabIndex = 0;
            // 
            // wizardPageMapColumns
            // 
            this.wizardPageMapColumns.Controls.Add(this.panelControl2);
            this.wizardPageMapColumns.Description = "By select type,you can set you partition is condition value here";
            this.wizardPageMapColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.wizardPageMapColumns, "");
            this.helpTopicProvider.SetHelpTopic(this.wizardPageMapColumns, "");
            this.wizardPageMapColumns.Location = new System.Drawing.Point(0, 0);
            this.wizardPageMapColumns.Name = "wizardPageMapColumns";
            this.wizardPageMapColumns.PageTitle = "Map Partitions";
            this.wizardPageMapColumns.Size = new System.Drawing.Size(593, 410);
            this.wizardPageMapColumns.TabIndex = 12;
            this.wizardPageMapColumns.Visible = false;
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.grid);
            this.panelControl2.Controls.Add(this.panelControl6);
            this.panelControl2.Controls.Add(this.panelControl5);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.panelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl2, "");
            this.panelControl2.Location = new System.Drawing.Point(0, 60);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(593, 350);
            this.panelControl2.TabIndex = 6;
            // 
            // grid
            // 
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.grid, "");
            this.helpTopicProvider.SetHelpTopic(this.grid, "");
            this.grid.Location = new System.Drawing.Point(2, 33);
            this.grid.MainView = this.advBandedGridView1;
            this.grid.Name = "grid";
            this.grid.Size = new System.Drawing.Size(589, 270);
            this.grid.TabIndex = 28;
            this.grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.advBandedGridView1});
            // 
            // advBandedGridView1
            // 
            this.advBandedGridView1.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBand1});
            this.globalImageListManager.SetGlobalImages(this.advBandedGridView1, ((string[])(null)));
            this.advBandedGridView1.GridControl = this.grid;
            this.advBandedGridView1.Name = "advBandedGridView1";
            this.advBandedGridView1.OptionsView.ColumnAutoWidth = true;
            this.advBandedGridView1.OptionsView.ShowGroupPanel = false;
            // 
            // gridBand1
            // 
            this.gridBand1.Caption = "gridBand1";
            this.gridBand1.Name = "gridBand1";
            // 
            // panelControl6
            // 
            this.panelControl6.Controls.Add(this.btnRemove);
            this.panelControl6.Controls.Add(this.btnAdd);
            this.panelControl6.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.panelControl6, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl6, "");
            this.panelControl6.Location = new System.Drawing.Point(2, 2);
            this.panelControl6.Name = "panelControl6";
            this.panelControl6.Size = new System.Drawing.Size(589, 31);
            this.panelControl6.TabIndex = 1;
            // 
            // btnRemove
            // 
            this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.globalImageListManager.SetGlobalImages(this.btnRemove, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.btnRemove, "");
            this.helpTopicProvider.SetHelpTopic(this.btnRemove, "");
            this.btnRemove.Location = new System.Drawing.Point(481, 4);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(103, 23);
            this.btnRemove.TabIndex = 26;
            this.btnRemove.Text = "Remove Condition";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.globalImageListManager.SetGlobalImages(this.btnAdd, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.btnAdd, "");
            this.helpTopicProvider.SetHelpTopic(this.btnAdd, "");
            this.btnAdd.Location = new System.Drawing.Point(384, 4);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(82, 23);
            this.btnAdd.TabIndex = 25;
            this.btnAdd.Text = "Add Condition";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // panelControl5
            // 
            this.panelControl5.Controls.Add(this.labelLine);
            this.panelControl5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.helpTopicProvider.SetHelpFile(this.panelControl5, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl5, "");
            this.panelControl5.Location = new System.Drawing.Point(2, 303);
            this.panelControl5.Name = "panelControl5";
            this.panelControl5.Size = new System.Drawing.Size(589, 45);
            this.panelControl5.TabIndex = 0;
            // 
            // wizardPageSelectKeyAndType
            // 
            this.wizardPageSelectKeyAndType.Controls.Add(this.panelControl1);
            this.wizardPageSelectKeyAndType.Description = "Select key columns for partition and select partition type";
            this.wizardPageSelectKeyAndType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.wizardPageSelectKeyAndType, "");
            this.helpTopicProvider.SetHelpTopic(this.wizardPageSelectKeyAndType, "");
            this.wizardPageSelectKeyAndType.Location = new System.Drawing.Point(0, 0);
            this.wizardPageSelectKeyAndType.Name = "wizardPageSelectKeyAndType";
            this.wizardPageSelectKeyAndType.PageTitle = "Select Keys And Type";
            this.wizardPageSelectKeyAndType.Size = new System.Drawing.Size(593, 410);
            this.wizardPageSelectKeyAndType.TabIndex = 11;
            this.wizardPageSelectKeyAndType.Visible = false;
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.gridColumns);
            this.panelControl1.Controls.Add(this.panelControl4);
            this.panelControl1.Controls.Add(this.panelTop);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.panelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl1, "");
            this.panelControl1.Location = new System.Drawing.Point(0, 60);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(593, 350);
            this.panelControl1.TabIndex = 6;
            // 
            // gridColumns
            // 
            this.gridColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.gridColumns, "");
            this.helpTopicProvider.SetHelpTopic(this.gridColumns, "");
            this.gridColumns.Location = new System.Drawing.Point(2, 60);
            this.gridColumns.MainView = this.advBandedGridView2;
            this.gridColumns.Name = "gridColumns";
            this.gridColumns.Size = new System.Drawing.Size(589, 288);
            this.gridColumns.TabIndex = 29;
            this.gridColumns.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.advBandedGridView2});
            // 
            // advBandedGridView2
            // 
            this.advBandedGridView2.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBand2});
            this.globalImageListManager.SetGlobalImages(this.advBandedGridView2, ((string[])(null)));
            this.advBandedGridView2.GridControl = this.gridColumns;
            this.advBandedGridView2.Name = "advBandedGridView2";
            this.advBandedGridView2.OptionsView.ColumnAutoWidth = true;
            this.advBandedGridView2.OptionsView.ShowGroupPanel = false;
            // 
            // gridBand2
            // 
            this.gridBand2.Caption = "gridBand1";
            this.gridBand2.Name = "gridBand2";
            // 
            // panelControl4
            // 
            this.panelControl4.Controls.Add(this.labelControl1);
            this.panelControl4.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.panelControl4, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl4, "");
            this.panelControl4.Location = new System.Drawing.Point(2, 33);
            this.panelControl4.Name = "panelControl4";
            this.panelControl4.Size = new System.Drawing.Size(589, 27);
            this.panelControl4.TabIndex = 23;
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            this.labelControl1.Location = new System.Drawing.Point(34, 7);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(202, 13);
            this.labelControl1.TabIndex = 20;
            this.labelControl1.Text = "Select columns to use for the partition key";
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.cbPartitions);
            this.panelTop.Controls.Add(this.lbPartitionType);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.panelTop, "");
            this.helpTopicProvider.SetHelpTopic(this.panelTop, "");
            this.panelTop.Location = new System.Drawing.Point(2, 2);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(589, 31);
            this.panelTop.TabIndex = 22;
            // 
            // cbPartitions
            // 
            this.cbPartitions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.cbPartitions, "");
            this.helpTopicProvider.SetHelpTopic(this.cbPartitions, "");
            this.cbPartitions.Location = new System.Drawing.Point(98, 5);
            this.cbPartitions.Name = "cbPartitions";
            this.cbPartitions.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbPartitions.Size = new System.Drawing.Size(405, 20);
            this.cbPartitions.TabIndex = 21;
            this.cbPartitions.Trl = null;
            this.cbPartitions.TrlWithOwner = null;
            this.cbPartitions.SelectedIndexChanged += new System.EventHandler(this.cbPartitions_SelectedIndexChanged);
            // 
            // lbPartitionType
            // 
            this.helpTopicProvider.SetHelpFile(this.lbPartitionType, "");
            this.helpTopicProvider.SetHelpTopic(this.lbPartitionType, "");
            this.lbPartitionType.Location = new System.Drawing.Point(34, 8);
            this.lbPartitionType.Name = "lbPartitionType";
            this.lbPartitionType.Size = new System.Drawing.Size(46, 13);
            this.lbPartitionType.TabIndex = 20;
            this.lbPartitionType.Text = "Strategy:";
            // 
            // labelLine
            // 
            this.helpTopicProvider.SetHelpFile(this.labelLine, "");
            this.helpTopicProvider.SetHelpTopic(this.labelLine, "");
            this.labelLine.Location = new System.Drawing.Point(5, 16);
            this.labelLine.Name = "labelLine";
            this.labelLine.Size = new System.Drawing.Size(202, 13);
            this.labelLine.TabIndex = 21;
            this.labelLine.Text = "Select columns to use for the partition key";
            // 
            // PartitionWizardForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(593, 450);
            this.Controls.Add(this.wizardPartition);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "PartitionWizardForm";
            this.Text = "PartitionWizard";
            this.wizardPartition.ResumeLayout(false);
            this.wizardPagePreviewScript.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
            this.panelControl3.ResumeLayout(false);
            this.wizardPageMapColumns.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.advBandedGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl6)).EndInit();
            this.panelControl6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl5)).EndInit();
            this.panelControl5.ResumeLayout(false);
            this.panelControl5.PerformLayout();
            this.wizardPageSelectKeyAndType.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.advBandedGridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).EndInit();
            this.panelControl4.ResumeLayout(false);
            this.panelControl4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelTop)).EndInit();
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbPartitions.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Written by the PType setter; the getter reads the combo instead.
        /// </summary>
        private PartitionType m_type;
        /// <summary>
        /// Action entry that the first constructor resolved Trl from.
        /// </summary>
        private Quest.Toad.ActionManagement.UIActionEntry m_uiEntry;
        private string[] m_partitionKeys;
        private Quest.Toad.Trl.ITrl m_trl;
        /// <summary>
        /// Partition type the table had when Trl was set. GetAlterSql returns no script when this
        /// equals the chosen type and the grid has no changes.
        /// </summary>
        private PartitionType OldType;
        /// <summary>
        /// Backing field of SelectColumn; it is null until a key is checked and again after each
        /// strategy change.
        /// </summary>
        private FastRow[] m_selectColumn;

        /// <summary>
        /// Designer container, disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Quest.Toad.Controls.Wizard.Wizard wizardPartition;
        private Quest.Toad.Controls.Wizard.WizardPage wizardPageSelectKeyAndType;
        private Quest.Toad.Controls.Wizard.WizardPage wizardPageIntro;
        private Quest.Toad.Controls.Wizard.WizardPage wizardPagePreviewScript;
        private Quest.Toad.Controls.Wizard.WizardPage wizardPageMapColumns;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.PanelControl panelControl3;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.PanelControl panelTop;
        private Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox cbPartitions;
        private DevExpress.XtraEditors.LabelControl lbPartitionType;
        private DevExpress.XtraEditors.PanelControl panelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.PanelControl panelControl5;
        private DevExpress.XtraEditors.PanelControl panelControl6;
        /// <summary>
        /// Partition grid; its FastTable is the partition list turned into SQL.
        /// </summary>
        private DevExpress.XtraGrid.GridControl grid;
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView advBandedGridView1;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand1;
        private Quest.Toad.SAP.Doe.ASE.ScheduleJob.SummaryControl summaryControl1;
        private DevExpress.XtraEditors.SimpleButton btnRemove;
        private DevExpress.XtraEditors.SimpleButton btnAdd;
        /// <summary>
        /// Key column grid on the Select Keys And Type page.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gridColumns;
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView advBandedGridView2;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand2;
        /// <summary>
        /// Summary line under the partition grid, filled by SetPartitionLine and the condition
        /// editor.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl labelLine;
    }
}
