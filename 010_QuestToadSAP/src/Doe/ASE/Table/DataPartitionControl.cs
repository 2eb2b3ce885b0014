/*
 * Lets the user pick a partitioning strategy, check partition key columns on one tab and edit
 * partition rows (name, segment, condition) on another, then turns those rows into the text of a
 * "partition by" clause for creating or altering a table. Setting Trl calls DataUpdated. In create
 * mode that starts an empty condition grid; in alter mode it loads the stored strategy and
 * partitions through TableTrl queries. Setting Columns fills the key-column grid and, in alter
 * mode, checks the stored key columns, so IsAlter or IsCreate must be set first and Trl must be
 * set before Columns. Checked key rows live in SelectColumn and, as names, in PartitionKeys, which
 * the add dialog, the summary label, the tab caption and both SQL builders read. ReturnSql is the
 * exit point: it chooses GetAlterSql or GetCreateSql by IsAlter and yields empty text when there
 * is nothing to emit.
 */
using System;
using Quest.Toad.Gui.Confirmations;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DevExpress.XtraEditors.Controls;
using Quest.Common.Util.Extensions;
using Quest.FastData;
using Quest.Toad.Controls;
using Quest.Toad.Plugin;
using Quest.Toad.SAP.Doe.Base.Controls;
using Quest.Toad.SAP.Trl.ASE.Segment;
using Quest.Toad.SAP.Trl.ASE.Table;
using Quest.Toad.SAP.Trl.ASE.Tabs;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Doe.ASE.Table
{
    public class DataPartitionControl : BaseUserControl
    {
        /// <summary>
        /// Read by BindColumns, DataUpdated and ReturnSql, so it must be set before Trl or Columns
        /// is assigned.
        /// </summary>
        private bool m_isAlter;
        private bool m_isCreate;
        private ITrl m_trl;
        /// <summary>
        /// Source of the key-column grid rows; the SQL builders also look up each key's data type
        /// here to decide whether its values are quoted.
        /// </summary>
        private List<ColumnProperties> m_columnList;
        private PartitionType m_type;
        /// <summary>
        /// Column-grid rows whose Select box is checked, in the order they were checked; that order
        /// becomes the key order in the generated clause.
        /// </summary>
        private FastRow[] m_selectColumn;
        /// <summary>
        /// Names of the SelectColumn rows, same order; reset to null whenever the strategy combo
        /// changes.
        /// </summary>
        private string[] m_partitionKeys;
        /// <summary>
        /// Holds only the last value computed by IsRemoveAllPartition.
        /// </summary>
        private bool m_isRemoveAllPartition;
        /// <summary>
        /// Strategy last assigned through the PType setter, which in alter mode is the stored one;
        /// GetAlterSql compares against it to tell a strategy change from no change.
        /// </summary>
        PartitionType OldType;

        /// <summary>
        /// True when the condition grid has no rows, recomputed on every read from grid.DataSource,
        /// which the constructor has already set to a FastTable.
        /// </summary>
        public bool IsRemoveAllPartition
        {
            get
            {
                var _table = grid.DataSource as FastTable;
                m_isRemoveAllPartition = _table.Rows.Count == 0;
                return m_isRemoveAllPartition;
            }
        }

        /// <summary>
        /// Derived from the combo text, not from m_type; the match is case-insensitive and any
        /// other text, including empty, maps to Hash.
        /// </summary>
        public PartitionType PType
        {
            get
            {
                PartitionType _type;
                switch (cbPartitions.Text.ToLower())
                {
                    case "roundrobin":
                        _type = PartitionType.RoundRobin;
                        break;
                    case "range":
                        _type = PartitionType.Range;
                        break;
                    case "list":
                        _type = PartitionType.List;
                        break;
                    case "hash":
                    default:
                        _type = PartitionType.Hash;
                        break;
                }
                return _type;
            }
            // Also records the value as OldType; the combo item is found by the enum's name, so
            // item names must match PartitionType member names.
            set
            {
                m_type = value;
                OldType = value;
                cbPartitions.SelectItemByName(Enum.GetName(typeof (PartitionType), m_type));
            }
        }

        /// <summary>
        /// Null is ignored; a non-null value immediately reloads the condition grid through
        /// DataUpdated, which depends on IsCreate or IsAlter already being set.
        /// </summary>
        public ITrl Trl
        {
            get { return m_trl; }
            set
            {
                if (value != null)
                {
                    m_trl = value;
                    DataUpdated(null, null);
                }
            }
        }

        public string TableName { get; set; }
        public string TableOwner { get; set; }

        public bool IsAlter
        {
            get { return m_isAlter; }
            set { this.m_isAlter = value; }
        }

        public bool IsCreate
        {
            get { return m_isCreate; }
            set { m_isCreate = value; }
        }

        /// <summary>
        /// Null is ignored; a non-null list rebuilds the key-column grid, and in alter mode
        /// BindColumns queries the stored keys through Trl, which must already be a TableTrl.
        /// </summary>
        public List<ColumnProperties> Columns
        {
            get { return m_columnList; }
            set
            {
                if (value != null)
                {
                    m_columnList = value;
                    BindColumns();
                }
            }
        }

        public string[] PartitionKeys => m_partitionKeys;

        public FastRow[] SelectColumn
        {
            get { return m_selectColumn; }
            set { m_selectColumn = value; }
        }

        /// <summary>
        /// Exposes the Remove Condition button to the host.
        /// </summary>
        [System.ComponentModel.Description("Remove control")]
        public DevExpress.XtraEditors.SimpleButton RemoveControl => btnRemove;

        /// <summary>
        /// Key-column grid view, or null if its main view is not a GridView.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView CurrentColumnView =>
            gridColumns.MainView as DevExpress.XtraGrid.Views.Grid.GridView;

        /// <summary>
        /// Condition grid view, read for the focused row and column.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView CurrentGridView
            => grid.MainView as DevExpress.XtraGrid.Views.Grid.GridView;

        /// <summary>
        /// Grid styles are built before the combo is filled, so both grids already have a bound
        /// table and named columns when the strategy handler first runs.
        /// </summary>
        public DataPartitionControl()
        {
            InitializeComponent();

            // DataPartition design
            SetGridStyle();

            // DataPartition design
            labelControl1.Text = "";

            //Columns
            SetGridColumnStyle();

            // type
            cbPartitions.Properties.Items.Clear();
            cbPartitions.Properties.Items.BeginUpdate();
            var _roundRobin = new ImageComboBoxItem("RoundRobin", "RoundRobin", 634);
            var _range = new ImageComboBoxItem("Range", "Range", 634);
            var _list = new ImageComboBoxItem("List", "Index", 634);
            var _hash = new ImageComboBoxItem("Hash", "Hash", 634);
            // Item order sets what a combo index means: 0 RoundRobin, 1 Range, 2 List, 3 Hash.
            cbPartitions.Properties.Items.Add(_roundRobin);
            cbPartitions.Properties.Items.Add(_range);
            cbPartitions.Properties.Items.Add(_list);
            cbPartitions.Properties.Items.Add(_hash);
            cbPartitions.Properties.Items.EndUpdate();
            // Index 0 makes RoundRobin the starting strategy.
            cbPartitions.SelectedIndex = 0;
        }

        /// <summary>
        /// Column order matters: GetUniqueConditionName reads the name at index 0, and the AddRow
        /// calls pass name, segment, condition in this order.
        /// </summary>
        private FastTable CreateTable()
        {
            var _t = new FastTable();
            _t.Columns.Add("Partition_Name", typeof(string));
            _t.Columns.Add("Segment", typeof(string));
            _t.Columns.Add("Condition", typeof(string));
            return _t;
        }

        /// <summary>
        /// Create Column Table for Column List grid
        /// </summary>
        private FastTable CreateColumnTable()
        {
            // Column order matches the AddRow call in BindColumns: check flag, name, data type
            // name.
            var _t = new FastTable();
            _t.Columns.Add("Select", typeof(bool));
            _t.Columns.Add("Name", typeof(string));
            _t.Columns.Add("DataType", typeof(string));
            return _t;
        }

        /// <summary>
        /// Bind Columns to Column List Grid
        /// </summary>
        private void BindColumns()
        {
            // Every column starts unchecked; only alter mode checks any.
            var _t = CreateColumnTable();

            foreach (var _c in Columns)
            {
                _t.AddRow(false, _c.ColumnName, _c.DataType.Name);
            }

            // In alter mode, the stored partition key columns are read back from the database,
            // checked in the grid, and become SelectColumn and PartitionKeys in query order.
            if (IsAlter)
            {
                var _temp = new List<FastRow>();
                var _alterTrl = Trl as TableTrl;

                // Trl is cast to TableTrl here, so alter mode needs a TableTrl in Trl.
                var _keySql = PartitionInfoTab.CreatePartitionKeyTrl(_alterTrl, _alterTrl.Connection);
                var _keyTable = ((ShowTrl)_keySql).FastTable;

                foreach (FastRow _r in _keyTable)
                {
                    // Exact name match; a stored key with no matching column is skipped and does
                    // not appear in PartitionKeys.
                    var _searchR = _t.FindFirstRow("Name", _r["column_name"]);
                    if (_searchR != null)
                    {
                        _searchR["Select"] = true;
                        _temp.Add(_searchR);
                    }
                }

                SelectColumn = _temp.ToArray();

                m_partitionKeys = new string[SelectColumn.Length];
                for (int _x = 0; _x < SelectColumn.Length; _x++)
                {
                    m_partitionKeys[_x] = SelectColumn[_x]["Name"].ToString();
                }
            }


            // Makes the loaded check states the table's baseline before it is bound.
            _t.AcceptChanges();
            gridColumns.DataSource = _t;
            gridColumns.MainView.RefreshData();
            gridColumns.Refresh();
        }


        /// <summary>
        /// Set Column List GridView
        /// </summary>
        private void SetGridColumnStyle()
        {
            // Key-column grid: one band per column with hidden headers, only the Select check
            // editable, single row selection.
            var _view = advBandedGridView2;
            _view.BeginUpdate();
            _view.BeginDataUpdate();

            _view.Bands.Clear();
            _view.OptionsView.ColumnAutoWidth = true;
            _view.OptionsView.ShowColumnHeaders = false;
            _view.OptionsView.ShowGroupPanel = false;
            _view.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            _view.OptionsCustomization.AllowGroup = false;
            _view.OptionsCustomization.AllowFilter = false;
            _view.OptionsCustomization.AllowSort = true;
            _view.OptionsSelection.EnableAppearanceFocusedCell = true;
            _view.OptionsBehavior.Editable = true;
            _view.OptionsSelection.MultiSelect = false;


            var c1 = _view.Bands.AddBand("Select");
            var c2 = _view.Bands.AddBand("Name");
            var c3 = _view.Bands.AddBand("DataType");
            c1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            c2.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            c3.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

            // An empty table is bound so PopulateColumns creates the Select, Name and DataType
            // columns that the following lines look up by name; BindColumns later binds the real
            // table.
            var _t = CreateColumnTable();
            gridColumns.DataSource = _t;
            gridColumns.MainView.PopulateColumns();

            // Every check toggle in the Select column goes to _itemSel_EditValueChanged, which
            // keeps SelectColumn and PartitionKeys in step with the grid.
            var _itemSel = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            _itemSel.RadioGroupIndex = 1;
            _itemSel.Name = "Select";
            gridColumns.RepositoryItems.Add(_itemSel);
            _itemSel.EditValueChanged += new EventHandler(_itemSel_EditValueChanged);
            _view.Columns["Select"].ColumnEdit = _itemSel;
            SetColumnOptions(_view.Columns["Select"]);
            _view.Columns["Select"].OwnerBand = c1;
            _view.Columns["Select"].OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;

            SetColumnOptions(_view.Columns["Name"]);
            _view.Columns["Name"].OwnerBand = c2;
            // Name and DataType are read only so the check box is the only thing the user can
            // change.
            _view.Columns["Name"].OptionsColumn.ReadOnly = true;

            SetColumnOptions(_view.Columns["Name"]);
            _view.Columns["DataType"].OwnerBand = c3;
            _view.Columns["DataType"].OptionsColumn.ReadOnly = true;

            SetColumnOptions(_view.Columns["DataType"]);
            _view.EndDataUpdate();
            _view.EndUpdate();
        }


        /// <summary>
        /// The affected row is taken from the focused row, not from the editor. In List mode,
        /// checking a row unchecks all other rows and makes it the only key; unchecking leaves
        /// SelectColumn as it was. In other modes a check appends the row and an uncheck removes
        /// the entry with the same Name, so checking a then b gives keys ["a","b"] and then
        /// unchecking a gives ["b"].
        /// </summary>
        private void _itemSel_EditValueChanged(object sender, EventArgs e)
        {
            var _table = gridColumns.DataSource as FastTable;
            var _selRow = gridColumns.MainView.GetRow(CurrentColumnView.FocusedRowHandle) as FastRow;
            var _ce = sender as DevExpress.XtraEditors.CheckEdit;
            if(PType == PartitionType.List)
            {
                if (_ce.Checked)
                {
                    foreach (FastRow _r in _table)
                    {
                        if (!_r.Equals(_selRow))
                        {
                            _r["Select"] = false;
                        }
                    }
                    SelectColumn = new FastRow[] { _selRow };
                }
            }
            else
            {
                List<FastRow> _list;
                // SelectColumn is null before the first check and after any strategy change.
                if(SelectColumn != null)
                {
                    _list = new List<FastRow>(SelectColumn);
                }
                else
                {
                    _list = new List<FastRow>();
                }

                if (_ce.Checked)
                {
                    _list.Add(_selRow);
                }
                else
                {

                    // Matched by Name rather than by reference; when no entry matches, Remove gets
                    // null and the list stays unchanged.
                    FastRow _z = _list.Find(delegate (FastRow param)
                    {
                        return param["Name"].ToString() == _selRow["Name"].ToString();
                    });
                    _list.Remove(_z);
                }
                SelectColumn = _list.ToArray();
            }
            

            // The grid is refreshed so the unchecks done in List mode become visible.
            gridColumns.MainView.RefreshData();
            gridColumns.Refresh();

            // PartitionKeys is rebuilt from scratch after each toggle, so its order always follows
            // SelectColumn.
            m_partitionKeys = new string[m_selectColumn.Length];
            for (int _x = 0; _x < m_selectColumn.Length; _x++)
            {
                m_partitionKeys[_x] = m_selectColumn[_x]["Name"].ToString();
            }

        }

        /// <summary>
        /// If user select the data partition for create or alert data partition then it will call it.
        /// </summary>
        private void DataUpdated(object sender, EventArgs args)
        {
            // In create mode the condition grid starts empty; with neither flag set the grid keeps
            // whatever it had.
            if (IsCreate)
            {
                //Creation of Conditions Grind create
                FastTable _table = CreateTable();
                grid.DataSource = _table;
            }
            else if (IsAlter)
            {
                // Alter mode: first the stored strategy, then the stored partitions, each through
                // a query built from the TableTrl and its connection.
                var _alterTrl = Trl as TableTrl;

                //Getting the partition type
                var _typeSql = PartitionInfoTab.CreatePartitionTypeTrl(_alterTrl, _alterTrl.Connection);
                var _typeTable = ((ShowTrl)_typeSql).FastTable;
                // With no rows returned, the strategy in the combo stays as it was.
                if (_typeTable != null && _typeTable.Rows.Count > 0)
                {
                    switch (_typeTable.Rows[0]["partition_type"].ToString().ToLower())
                    {
                        case "roundrobin":
                            // Assigning through PType also sets OldType, the baseline GetAlterSql
                            // compares against.
                            PType = PartitionType.RoundRobin;
                            break;
                        case "range":
                            PType = PartitionType.Range;
                            break;
                        case "list":
                            PType = PartitionType.List;
                            break;
                        case "hash":
                        default:
                            PType = PartitionType.Hash;
                            break;
                    }
                }

                //Set Condition List for update
                var _partitionSql = PartitionInfoTab.CreateTablePartitionTrl(_alterTrl, _alterTrl.Connection);
                // A copy is bound so the cleanup below does not change the query's own table.
                var _partitionTable = (_partitionSql as ShowTrl).FastTable.Copy();
                foreach (FastRow _r in _partitionTable)
                {
                    // Strips parentheses, quotes and the word VALUES so the cell holds a bare
                    // comma list that the SQL builders wrap again: "VALUES ('a','b')" becomes "
                    // a,b", and the builders trim each piece.
                    _r["Condition"] = _r["Condition"].ToString().Replace("(", "").Replace(")", "").Replace("'", "").Replace("VALUES", "");
                    // Range conditions also lose their "<=" and are trimmed, so "VALUES <= (100)"
                    // ends as "100".
                    if (PType == PartitionType.Range && _r["Condition"].ToString().IndexOf("<=") >= 0)
                    {
                        _r["Condition"] = _r["Condition"].ToString().Replace("<=", "").Trim();
                    }
                }
                // Marks the loaded rows as unchanged, so GetAlterSql returns empty text if the
                // user edits nothing and keeps the strategy.
                _partitionTable.AcceptChanges();
                grid.DataSource = _partitionTable;
            }
        }

        #region Grid Stuff
        /// <summary>
        /// Condition grid: bands for name, condition and segment, a drop-down editor for Segment
        /// and a text editor for Condition that updates the summary label as the user types.
        /// </summary>
        private void SetGridStyle()
        {            
            var view = advBandedGridView1;
            view.BeginUpdate();
            view.BeginDataUpdate();
            view.Bands.Clear();
            view.OptionsView.ColumnAutoWidth = true;
            view.OptionsView.ShowColumnHeaders = false;
            view.OptionsView.ShowGroupPanel = false;
            view.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            view.OptionsCustomization.AllowGroup = false;
            view.OptionsCustomization.AllowFilter = false;
            view.OptionsCustomization.AllowSort = true;
            view.OptionsSelection.EnableAppearanceFocusedCell = true;
            view.OptionsBehavior.Editable = true;

            var c1 = view.Bands.AddBand("Partition_Name");
            var c2 = view.Bands.AddBand("Condition");
            var c3 = view.Bands.AddBand("Segment");
            c1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            c2.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            c3.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

            FastTable _table = CreateTable();
            grid.DataSource = _table;
            grid.MainView.PopulateColumns();

            // Typing is disabled, so a segment can only come from the list, which
            // _itemSegment_Enter refills each time the editor is entered.
            var _itemCondition=new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            _itemCondition.Name = "Segment";
            _itemCondition.ImmediatePopup = true;
            _itemCondition.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            _itemCondition.Items.Add("Segment");
            _itemCondition.Enter+=new EventHandler(_itemSegment_Enter);
            grid.RepositoryItems.Add(_itemCondition);            
            
            view.Columns["Segment"].ColumnEdit = _itemCondition;


            // Each change in this editor runs _itemCondition_EditValueChanged, which writes the
            // text into the row before the edit is committed.
            var _itemPartition = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            _itemPartition.Name = "Condition";
            _itemPartition.EditValueChanged += new EventHandler(_itemCondition_EditValueChanged);
            grid.RepositoryItems.Add(_itemPartition);
            view.Columns["Condition"].ColumnEdit = _itemPartition;

            SetColumnOptions(view.Columns["Segment"]);
            view.Columns["Partition_Name"].OwnerBand = c1;

            SetColumnOptions(view.Columns["Partition_Name"]);
            view.Columns["Condition"].OwnerBand = c2;

            SetColumnOptions(view.Columns["Condition"]);
            view.Columns["Condition"].Width = 600;

            view.Columns["Segment"].OwnerBand = c3;
            SetColumnOptions(view.Columns["Segment"]);
           
            view.EndDataUpdate();
            view.EndUpdate();
        }

        /// <summary>
        /// Allows resizing and sorting and turns off grouping, merging and filtering for one grid
        /// column.
        /// </summary>
        private static void SetColumnOptions(DevExpress.XtraGrid.Columns.GridColumn gridColumn)
        {
            gridColumn.OptionsColumn.AllowSize = true;
            gridColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            gridColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            gridColumn.OptionsFilter.AllowAutoFilter = false;
            gridColumn.OptionsFilter.AllowFilter = false;
            gridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
        }
        #endregion

        /// <summary>
        /// Each time the segment editor is entered, it asks SegmentListTrl for the segments of the
        /// current schema and lists their names. When the list is not empty, the first name is
        /// written into the focused row, so entering the cell sets the row to the first segment;
        /// with no segments the row keeps its value.
        /// </summary>
        private void _itemSegment_Enter(object sender, EventArgs e)
        {
            var _gv = grid.MainView as DevExpress.XtraGrid.Views.Base.ColumnView;
            var _table = grid.DataSource as FastTable;
            var _selRow = grid.MainView.GetRow(_gv.FocusedRowHandle) as FastRow;
            var _cew = sender as DevExpress.XtraEditors.ComboBoxEdit;
            _cew.Properties.Items.Clear();

            // A new query runs on every entry, so segments created meanwhile appear.
            SegmentListTrl _cmbTrl = new SegmentListTrl(Trl.Parser.Schema,Trl.Connection);
            FastTable _cmbTable = _cmbTrl.Data as FastTable;
            foreach (FastRow _r in _cmbTable.Rows)
            {
                _cew.Properties.Items.Add(_r["name"].ToString());
            }
            _cew.SelectedIndex = 0;

            if (_cew.Properties.Items.Count>0)
            {
                _selRow["Segment"]= _cew.Properties.Items[0].ToString();
            }
        }

        /// <summary>
        /// Only Range and List keep a condition. The typed text is copied into the focused row at
        /// once so the label can be rebuilt from the table while typing. Range rows 10 and 20 give
        /// "(-∞ -&gt;10 -&gt;20 -&gt;+∞)"; List rows "a,b" and "c" give "(a,b ,c)". The format
        /// matches SetPartitionLine.
        /// </summary>
        private void _itemCondition_EditValueChanged(object sender, EventArgs e)
        {
            if (PType == PartitionType.Range || PType == PartitionType.List)
            {
                var _gv = grid.MainView as DevExpress.XtraGrid.Views.Base.ColumnView;
                var _table = grid.DataSource as FastTable;
                var _selRow = grid.MainView.GetRow(_gv.FocusedRowHandle) as FastRow;
                var _te = sender as DevExpress.XtraEditors.TextEdit;
                _selRow["Condition"] = _te.Text;

                //Label update
                string _partitionCondition = "";
                if (PType == PartitionType.Range)
                {
                    _partitionCondition = "(-∞ ->";
                    foreach (FastRow _r in _table)
                    {
                        _partitionCondition += _r["Condition"] + " ->";
                    }
                    _partitionCondition += "+∞)";
                }
                else if (PType == PartitionType.List)
                {
                    _partitionCondition = "(";
                    int _i = 0;
                    foreach (FastRow _r in _table)
                    {
                        if (_i != _table.Rows.Count - 1)
                        {
                            _partitionCondition += _r["Condition"] + " ,";
                        }
                        else
                        {
                            _partitionCondition += _r["Condition"];
                        }
                        _i++;
                    }
                    _partitionCondition += ")";
                }
                labelControl1.Text = _partitionCondition;
            }
        }

        /// <summary>
        /// The base is TableName, or "condition" when it is empty; suffixes 1, 2, 3 and so on are
        /// tried until no row's Partition_Name equals the candidate. With TableName "t" and rows
        /// "t1" and "t2" the result is "t3"; each bump rescans all rows, so row order does not
        /// matter and the comparison is case-sensitive.
        /// </summary>
        private string GetUniqueConditionName()
        {
            string _conName = string.IsNullOrEmpty(TableName) ? "condition" : TableName;

            var _unicIndexName = _conName;
            var _table = grid.DataSource as FastTable;
            bool _isCur = true;
            int _i = 1;
            while (_isCur)
            {
                _isCur = false;
                _unicIndexName = $"{_conName}{_i}";
                foreach (FastRow _row in _table.Rows)
                {
                    if (_unicIndexName == _row[0].ToString())
                    {
                        _isCur = true;
                        _i += 1;
                        break;
                    }
                }
            }
            return _unicIndexName;
        }


        #region Add or Remove Condition
        /// <summary>
        /// Add Random Condition in grid if Roundrobin or Hash is selected for partition type.
        /// </summary>
        private void AddColumn()
        {
            // btnAdd_Click sends RoundRobin and Hash here; the new row gets a generated name, an
            // empty segment and a condition built below.
            var _table = grid.DataSource as FastTable;

            var _randomConditionName = GetUniqueConditionName();
            var _keyList = string.Empty;
            if (cbPartitions.Text == "Range")
            {
                // With Range selected the condition is prefilled with one comma per extra key, so
                // three keys give ",,".
                if (PartitionKeys != null && PartitionKeys.Length != 0)
                {
                    for (int _i = 0; _i < PartitionKeys.Length - 1; _i++)
                        _keyList += ",";
                }

                _table.AddRow(_randomConditionName, "", _keyList);
            }
            else if (cbPartitions.Text == "List")
            {
                _table.AddRow(_randomConditionName, "", _keyList);
            }
            else
            {
                _table.AddRow(_randomConditionName, "", _keyList);
            }

            grid.MainView.RefreshData();
            grid.Refresh();

            // The new last row gets focus before SelectFirstSegmentOnCurrentRow, which works on
            // the focused row, and the label is rebuilt after that.
            CurrentGridView.FocusedRowHandle = _table.Rows.Count - 1;
            SelectFirstSegmentOnCurrentRow();
            SetPartitionLine();
        }

        private void SelectFirstSegmentOnCurrentRow()
        {
            // The focused column is saved and put back at the end, so the user's column focus does
            // not move.
            var _currCol = CurrentGridView.FocusedColumn;
            CurrentGridView.FocusedColumn = CurrentGridView.Columns["Segment"];
            CurrentGridView.ShowEditor();

            // The first item is picked only when the open editor is a combo box; otherwise the
            // row's segment is not changed here.
            if ((object)CurrentGridView.ActiveEditor is DevExpress.XtraEditors.ComboBoxEdit _cb)
            {
                _cb.SelectedIndex = 0;
            }

            CurrentGridView.FocusedColumn = _currCol;
        }

        /// <summary>
        /// Remove Condition from gird
        /// </summary>
        private void RemoveColumn()
        {
            // Does nothing when the grid has no table or no rows.
            var _table = grid.DataSource as FastTable;

            if (_table == null || _table.Rows.Count == 0)
                return;

            // Removes whichever row has focus, then refreshes the grid and the summary label.
            var _selRow = grid.MainView.GetRow(CurrentGridView.FocusedRowHandle) as FastRow;

            //Remove Row
            _table.Rows.Remove(_selRow);

            grid.MainView.RefreshData();
            grid.Refresh();

            SetPartitionLine();
        }

        /// <summary>
        /// Add Condition in grid if Range or List is selected for partition type.
        /// </summary>
        private void AddColumn(PartitionConditionAddForm form)
        {
            // Builds the condition from the dialog's Specificatitions rows: Range takes each row's
            // second column and List its first, joined by commas, so Range values 100 and x give
            // "100,x". For other strategies the condition stays empty. The dialog also supplies
            // the partition name and segment.
            var _table = grid.DataSource as FastTable;

            StringBuilder _sb = new StringBuilder();
            int _i = 0;
            if (PType == PartitionType.Range)
            {
                foreach (FastRow _r in form.Specificatitions.Rows)
                {
                    _sb.Append(_r[1].ToString());
                    if (_i != form.Specificatitions.Rows.Count - 1)
                    {
                        _sb.Append(",");
                    }
                    _i++;
                }
            }
            else if (PType == PartitionType.List)
            {
                foreach (FastRow _r in form.Specificatitions.Rows)
                {
                    _sb.Append(_r[0].ToString());
                    if (_i != form.Specificatitions.Rows.Count - 1)
                    {
                        _sb.Append(",");
                    }
                    _i++;
                }
            }
            _table.AddRow(form.PartitionName, form.Segment, _sb.ToString());

            grid.MainView.RefreshData();
            grid.Refresh();

            SetPartitionLine();

        }
        #endregion

        #region Build Sql
        /// <summary>
        /// On okBtn clicked this function will call and creates the alert data partition script.
        /// </summary>
        /// <returns>Alert data partition script</returns>
        public string ReturnSql()
        {
            // RoundRobin always produces a clause, even with no rows; other strategies need at
            // least one row, otherwise the result is empty text.
            var _type = PType;
            var _sql = string.Empty;
            var _table = grid.DataSource as FastTable;

            if (_type == PartitionType.RoundRobin || _table.Rows.Count > 0)
            {
                if (IsAlter)
                {
                    _sql = GetAlterSql(_type);
                }
                else
                {
                    _sql = GetCreateSql(_type);
                }
            }
            return _sql;
        }

        /// <summary>
        /// Create Script for normal CREATE TABLE
        /// </summary>
        /// <param name="type">Type of the Partition</param>
        /// <returns>SQL script to create a table or alert data partition.</returns>
        private string GetCreateSql(PartitionType type)
        {
            // Empty text when the table has no changes since its last AcceptChanges; a create-mode
            // table never had AcceptChanges, so any added row counts.
            var _table = grid.DataSource as FastTable;
            if (!_table.HasChanges)
            {
                return string.Empty;
            }
            var _keys = string.Empty;
            var _sb = new StringBuilder();

            //First part of sql
            if (PartitionKeys != null && PartitionKeys.Length != 0)
                _keys = string.Join(",", PartitionKeys);

            // The clause starts on a new line and has no table name; RoundRobin lists no keys.
            // With Range keys id (int) and name (varchar) and row p1, condition "100,abc", segment
            // s1, the output is "partition by range(id,name)(" then "p1 VALUES <= (100,'abc') on
            // 's1')".
            _sb.AppendLine("");
            if (type == PartitionType.RoundRobin)
            {
                _sb.AppendLine(string.Format(" partition by {0}(", cbPartitions.Text.ToLower()));
            }
            else
            {
                _sb.AppendLine(string.Format("partition by {0}({1})(", cbPartitions.Text.ToLower(), _keys));
            }

            //Create Check sql
            var _sbCheck=new StringBuilder();
            // One flag per key, paired with condition values by position: true when the column
            // type, or the base of a user-defined type, is in the integer or numeric list, so its
            // values stay bare; other values are quoted with inner quotes doubled.
            var _columListWithFlag = new Dictionary<string, bool>();

            bool _isNumber = false;
            if (PartitionKeys != null && PartitionKeys.Length != 0)
            {
                foreach (var _columnName in PartitionKeys)
                {
                    // Find returns null when a key is not in Columns, so every key must name a
                    // column in that list.
                    var pr = Columns.Find(delegate (ColumnProperties param) { return param.ColumnName == _columnName; });
                    _isNumber = pr.DataType.Name.In(new string[] { "bigint", "int", "smallint", "tinyint", "ubigint", "uint", "usmallint", "numeric" }, StringComparison.InvariantCultureIgnoreCase) || (pr.IsUserDefindedtype && pr.UserDefindedDatatype.In(new string[] { "bigint", "int", "smallint", "tinyint", "ubigint", "uint", "usmallint", "numeric" }, StringComparison.InvariantCultureIgnoreCase));
                    _columListWithFlag.Add(_columnName, _isNumber);
                }
            }

                
            //Each Row
            int i=0;
            int x = 0;
            foreach (FastRow row in (IEnumerable)_table)
            {
                _sbCheck = new StringBuilder();
                x = 0;
                var _conditionSplit = row["Condition"].ToString().Split(new[] { ',' });
                _sbCheck.Append("(");
                for (var j = 0; j < _conditionSplit.Length; j++)
                {
                    // List uses the first key's flag for every value, matching the single key that
                    // List mode allows.
                    if (PType == PartitionType.List)
                    {
                        if (_columListWithFlag.Values.ToArray()[0] == false)
                        {
                            _sbCheck.Append("'" + _conditionSplit[j].Trim().Replace("'", "''") + "'");
                        }
                        else
                        {
                            _sbCheck.Append(_conditionSplit[j].Trim());
                        }
                    }
                    else if (_columListWithFlag.Count == _conditionSplit.Length && _columListWithFlag.Values.ToArray()[j] == false)
                    {
                        _sbCheck.Append("'" + _conditionSplit[j].Trim().Replace("'", "''") + "'");
                    }
                    else
                    {
                        _sbCheck.Append(_conditionSplit[j].Trim());
                    }

                    if (x != _conditionSplit.Length - 1)
                    {
                        _sbCheck.Append(",");
                    }
                    x++;
                }
                _sbCheck.Append(")");

                // Range adds "VALUES <=", List adds "VALUES", and Hash or RoundRobin emit only the
                // name and segment.
                if (type == PartitionType.Range)
                {
                    _sb.Append(string.Format("{0} VALUES {1} {2} on '{3}'", row["Partition_Name"].ToString(), "<=", _sbCheck, row["Segment"].ToString()));
                }
                else if (type == PartitionType.List)
                {
                    _sb.Append(string.Format("{0} VALUES {1} on '{2}'", row["Partition_Name"].ToString(), _sbCheck, row["Segment"].ToString()));
                }
                else
                {
                    _sb.Append(string.Format("{0} on '{1}'", row["Partition_Name"].ToString(), row["Segment"].ToString()));
                }

                // Rows are separated by a comma and a line break; the last row closes the
                // parenthesis opened after "partition by".
                if (i != _table.Rows.Count - 1)
                {
                    _sb.AppendLine(",");
                }
                else
                {
                    _sb.AppendLine(")");
                }
                i++;
            }
            

            return _sb.ToString();
        }


        /// <summary>
        /// Create Script for normal ALTER TABLE
        /// </summary>
        /// <param name="type">Type of the Partition</param>
        /// <returns>SQL script to creae a table or alert data partition.</returns>
        private string GetAlterSql(PartitionType type)
        {
            var _table = grid.DataSource as FastTable;

            // Empty text only when the rows are unchanged and the strategy still equals OldType; a
            // strategy change alone is enough to emit a statement.
            if (!_table.HasChanges && OldType == type)
            {
                return string.Empty;
            }
            var _sb = new StringBuilder();
            var _keys = string.Empty;

            var _tableName = string.Empty;
            // Three-part name from the parser's schema, TableOwner and TableName, so all three
            // must be set before ReturnSql.
            _tableName = string.Format("alter table {0}.{1}.{2}", Trl.Parser.Schema, TableOwner, TableName);
            if (PartitionKeys != null && PartitionKeys.Length != 0)
                _keys = string.Join(",", PartitionKeys);

            _sb.AppendLine("");
            if (type == PartitionType.RoundRobin)
            {
                _sb.AppendLine(string.Format(_tableName + " partition by {0}(", cbPartitions.Text.ToLower()));
            }
            else
            {
                _sb.AppendLine(string.Format(_tableName + " partition by {0}({1})(", cbPartitions.Text.ToLower(), _keys));
            }

            //Create Check sql
            var _sbCheck = new StringBuilder();
            var _columListWithFlag = new Dictionary<string, bool>();

            bool _isNumber = false;
            if (PartitionKeys != null && PartitionKeys.Length != 0)
            {
                foreach (var _columnName in PartitionKeys)
                {
                    var pr = Columns.Find(delegate (ColumnProperties param) { return param.ColumnName == _columnName; });
                    _isNumber = pr.DataType.Name.In(new string[] { "bigint", "int", "smallint", "tinyint", "ubigint", "uint", "usmallint", "numeric" }, StringComparison.InvariantCultureIgnoreCase) || (pr.IsUserDefindedtype && pr.UserDefindedDatatype.In(new string[] { "bigint", "int", "smallint", "tinyint", "ubigint", "uint", "usmallint", "numeric" }, StringComparison.InvariantCultureIgnoreCase));
                    _columListWithFlag.Add(_columnName, _isNumber);
                }
            }


            //Each Row
            int i = 0;
            int x = 0;
            // The row loop is the same as in GetCreateSql, including the quoting rules and the row
            // separators.
            foreach (FastRow row in (IEnumerable)_table)
            {
                _sbCheck = new StringBuilder();
                x = 0;
                var _conditionSplit = row["Condition"].ToString().Split(new[] { ',' });
                _sbCheck.Append("(");
                for (var j = 0; j < _conditionSplit.Length; j++)
                {
                    if (PType == PartitionType.List)
                    {
                        if (_columListWithFlag.Values.ToArray()[0] == false)
                        {
                            _sbCheck.Append("'" + _conditionSplit[j].Trim().Replace("'", "''") + "'");
                        }
                        else
                        {
                            _sbCheck.Append(_conditionSplit[j].Trim());
                        }
                    }
                    else if (_columListWithFlag.Count == _conditionSplit.Length && _columListWithFlag.Values.ToArray()[j] == false)
                    {
                        _sbCheck.Append("'" + _conditionSplit[j].Trim().Replace("'", "''") + "'");
                    }
                    else
                    {
                        _sbCheck.Append(_conditionSplit[j].Trim());
                    }

                    if (x != _conditionSplit.Length - 1)
                    {
                        _sbCheck.Append(",");
                    }
                    x++;
                }
                _sbCheck.Append(")");

                if (type == PartitionType.Range)
                {
                    _sb.Append(string.Format("{0} VALUES {1} {2} on '{3}'", row["Partition_Name"].ToString(), "<=", _sbCheck, row["Segment"].ToString()));
                }
                else if (type == PartitionType.List)
                {
                    _sb.Append(string.Format("{0} VALUES {1} on '{2}'", row["Partition_Name"].ToString(), _sbCheck, row["Segment"].ToString()));
                }
                else
                {
                    _sb.Append(string.Format("{0} on '{1}'", row["Partition_Name"].ToString(), row["Segment"].ToString()));
                }

                if (i != _table.Rows.Count - 1)
                {
                    _sb.AppendLine(",");
                }
                else
                {
                    _sb.AppendLine(")");
                }
                i++;
            }

            // The statement ends with the connection's batch terminator on its own line, which
            // GetCreateSql does not add.
            _sb.AppendLine(this.Trl.Connection.BatchTerminator);

            return _sb.ToString();
        }
        #endregion
        
        /// <summary>
        /// Fill the partition label text in the property dialog
        /// </summary>
        private void SetPartitionLine()
        {
            //Label Seting
            string _f = "";
            // Range shows the bounds between minus and plus infinity; List shows the values in
            // parentheses; Hash and RoundRobin clear the label. An empty Range grid gives "(-∞
            // ->+∞)" and an empty List grid gives "()".
            var _table = grid.DataSource as FastTable;
            if (PType == PartitionType.Range)
            {
                _f = "(-∞ ->";
                foreach (FastRow _row in _table)
                {
                    _f += _row["Condition"] + " ->";
                }
                _f += "+∞)";
            }
            else if (PType == PartitionType.List)
            {
                _f = "(";
                int _i = 0;
                foreach (FastRow _row in _table)
                {
                    if (_i != _table.Rows.Count - 1)
                    {
                        _f += _row["Condition"] + " ,";
                    }
                    else
                    {
                        _f += _row["Condition"];
                    }
                    _i++;
                }
                _f += ")";
            }
            labelControl1.Text = _f;
        }

        #region EventHandler
        /// <summary>
        /// Range and List need at least one key first; the dialog gets the strategy and keys, and a
        /// row is added only when it closes with OK. The other strategies add a generated row
        /// directly.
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

                var _partitionConditionSpecificationForm = new PartitionConditionAddForm(PType, PartitionKeys);
                _partitionConditionSpecificationForm.Trl = Trl;
                _partitionConditionSpecificationForm.PartitionKeys = PartitionKeys;
                if (_partitionConditionSpecificationForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    AddColumn(_partitionConditionSpecificationForm);
                }
                return;
            }
            AddColumn();
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            RemoveColumn();
        }

        /// <summary>
        /// Enable or disable the GridViews andaccording to PartitionType
        /// </summary>
        private void cbPartitions_SelectedIndexChanged(object sender, EventArgs e)
        {
            var _type = PType;
            var _bandedGridView = advBandedGridView1;
            gridColumns.Enabled = true;
            btnAdd.Enabled = true;
            btnRemove.Enabled = true;
            grid.DataSource = CreateTable();

            if (_type == PartitionType.RoundRobin)
            {
                _bandedGridView.Columns["Condition"].Visible = false;
                gridColumns.Enabled = false;
            }
            else if (_type == PartitionType.Hash)
            {
                _bandedGridView.Columns["Condition"].Visible = false;
                _bandedGridView.RefreshData();
                grid.Refresh();
                grid.RefreshDataSource();
            }
            else
            {
                _bandedGridView.Columns["Condition"].Visible = true;
                _bandedGridView.RefreshData();
                grid.Refresh();
                grid.RefreshDataSource();
                SetPartitionLine();
            }

            // The key table already exists here, because SetGridColumnStyle binds one during
            // construction.
            var table = gridColumns.DataSource as FastTable;
            foreach (FastRow _r in table)
            {
                _r["Select"] = false;
            }
            SelectColumn = null;
            m_partitionKeys = null;
            gridColumns.MainView.RefreshData();
            gridColumns.Refresh();
        }

        private void cbColumnList_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// On entering the Conditions tab with keys chosen, the Condition column caption becomes
        /// the key names joined by commas, such as "id,name", in both the table and the view.
        /// </summary>
        private void xtraTabControl1_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            var _name = xtraTabControl1.SelectedTabPage.Text;
            if ("Conditions".Equals(_name) && PartitionKeys != null && PartitionKeys.Length != 0)
            {
                var table = grid.DataSource as FastTable;
                var temp = string.Empty;

                temp = string.Join(",", PartitionKeys);

                FastUtil.RenameCaption(table, "Condition", temp);

                var view = advBandedGridView1;
                view.Columns["Condition"].Caption = temp;

                grid.Refresh();
                grid.RefreshDataSource();
            }
        }

        #endregion

        /// <summary>
        /// Disposes the designer component container, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer layout: a Columns tab with the strategy combo, key label and key-column grid,
        /// and a Conditions tab with the add and remove buttons, summary label and condition grid;
        /// it also wires the combo, button and column-list events.
        /// </summary>
        private void InitializeComponent()
        {
            this.pl1Top = new DevExpress.XtraEditors.PanelControl();
            this.cbColumnList = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox();
            this.lbKey = new DevExpress.XtraEditors.LabelControl();
            this.cbPartitions = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox();
            this.lbPartitionType = new DevExpress.XtraEditors.LabelControl();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.btnRemove = new DevExpress.XtraEditors.SimpleButton();
            this.btnAdd = new DevExpress.XtraEditors.SimpleButton();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.grid = new DevExpress.XtraGrid.GridControl();
            this.advBandedGridView1 = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.gridColumns = new DevExpress.XtraGrid.GridControl();
            this.advBandedGridView2 = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.gridBand2 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.panelControl4 = new DevExpress.XtraEditors.PanelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.pl1Top)).BeginInit();
            this.pl1Top.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbColumnList.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPartitions.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.advBandedGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            this.xtraTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.advBandedGridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).BeginInit();
            this.panelControl4.SuspendLayout();
            this.SuspendLayout();
            // 
            // pl1Top
            // 
            this.pl1Top.Controls.Add(this.cbColumnList);
            this.pl1Top.Controls.Add(this.lbKey);
            this.pl1Top.Controls.Add(this.cbPartitions);
            this.pl1Top.Controls.Add(this.lbPartitionType);
            this.pl1Top.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.pl1Top, "");
            this.helpTopicProvider.SetHelpTopic(this.pl1Top, "");
            this.pl1Top.Location = new System.Drawing.Point(0, 0);
            this.pl1Top.Name = "pl1Top";
            this.pl1Top.Size = new System.Drawing.Size(533, 37);
            this.pl1Top.TabIndex = 6;
            // 
            // cbColumnList
            // 
            this.cbColumnList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.cbColumnList, "");
            this.helpTopicProvider.SetHelpTopic(this.cbColumnList, "");
            this.cbColumnList.Location = new System.Drawing.Point(129, 37);
            this.cbColumnList.Name = "cbColumnList";
            this.cbColumnList.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbColumnList.Size = new System.Drawing.Size(399, 20);
            this.cbColumnList.TabIndex = 21;
            this.cbColumnList.Trl = null;
            this.cbColumnList.TrlWithOwner = null;
            this.cbColumnList.SelectedIndexChanged += new System.EventHandler(this.cbColumnList_SelectedIndexChanged);
            // 
            // lbKey
            // 
            this.helpTopicProvider.SetHelpFile(this.lbKey, "");
            this.helpTopicProvider.SetHelpTopic(this.lbKey, "");
            this.lbKey.Location = new System.Drawing.Point(20, 40);
            this.lbKey.Name = "lbKey";
            this.lbKey.Size = new System.Drawing.Size(63, 13);
            this.lbKey.TabIndex = 20;
            this.lbKey.Text = "Partiton Key:";
            // 
            // cbPartitions
            // 
            this.cbPartitions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.cbPartitions, "");
            this.helpTopicProvider.SetHelpTopic(this.cbPartitions, "");
            this.cbPartitions.Location = new System.Drawing.Point(129, 13);
            this.cbPartitions.Name = "cbPartitions";
            this.cbPartitions.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbPartitions.Size = new System.Drawing.Size(399, 20);
            this.cbPartitions.TabIndex = 19;
            this.cbPartitions.Trl = null;
            this.cbPartitions.TrlWithOwner = null;
            this.cbPartitions.SelectedIndexChanged += new System.EventHandler(this.cbPartitions_SelectedIndexChanged);
            // 
            // lbPartitionType
            // 
            this.helpTopicProvider.SetHelpFile(this.lbPartitionType, "");
            this.helpTopicProvider.SetHelpTopic(this.lbPartitionType, "");
            this.lbPartitionType.Location = new System.Drawing.Point(20, 16);
            this.lbPartitionType.Name = "lbPartitionType";
            this.lbPartitionType.Size = new System.Drawing.Size(46, 13);
            this.lbPartitionType.TabIndex = 3;
            this.lbPartitionType.Text = "Strategy:";
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.labelControl1);
            this.panelControl2.Controls.Add(this.btnRemove);
            this.panelControl2.Controls.Add(this.btnAdd);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.panelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl2, "");
            this.panelControl2.Location = new System.Drawing.Point(2, 2);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(529, 43);
            this.panelControl2.TabIndex = 28;
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            this.labelControl1.Location = new System.Drawing.Point(17, 13);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(63, 13);
            this.labelControl1.TabIndex = 25;
            this.labelControl1.Text = "labelControl1";
            // 
            // btnRemove
            // 
            this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.btnRemove, "");
            this.helpTopicProvider.SetHelpTopic(this.btnRemove, "");
            this.btnRemove.Location = new System.Drawing.Point(413, 10);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(103, 23);
            this.btnRemove.TabIndex = 27;
            this.btnRemove.Text = "Remove Condition";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.btnAdd, "");
            this.helpTopicProvider.SetHelpTopic(this.btnAdd, "");
            this.btnAdd.Location = new System.Drawing.Point(316, 10);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(82, 23);
            this.btnAdd.TabIndex = 26;
            this.btnAdd.Text = "Add Condition";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.grid);
            this.panelControl1.Controls.Add(this.panelControl2);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.panelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl1, "");
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(533, 417);
            this.panelControl1.TabIndex = 5;
            // 
            // grid
            // 
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.grid, "");
            this.helpTopicProvider.SetHelpTopic(this.grid, "");
            this.grid.Location = new System.Drawing.Point(2, 45);
            this.grid.MainView = this.advBandedGridView1;
            this.grid.Name = "grid";
            this.grid.Size = new System.Drawing.Size(529, 370);
            this.grid.TabIndex = 29;
            this.grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.advBandedGridView1});
            // 
            // advBandedGridView1
            // 
            this.advBandedGridView1.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBand1});
            this.advBandedGridView1.GridControl = this.grid;
            this.advBandedGridView1.Name = "advBandedGridView1";
            // 
            // gridBand1
            // 
            this.gridBand1.Caption = "gridBand1";
            this.gridBand1.Name = "gridBand1";
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.xtraTabControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabControl1, "");
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabControl1.Size = new System.Drawing.Size(539, 445);
            this.xtraTabControl1.TabIndex = 28;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.gridColumns);
            this.xtraTabPage1.Controls.Add(this.panelControl4);
            this.xtraTabPage1.Controls.Add(this.pl1Top);
            this.helpTopicProvider.SetHelpFile(this.xtraTabPage1, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabPage1, "");
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(533, 417);
            this.xtraTabPage1.Text = "Columns";
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.panelControl1);
            this.helpTopicProvider.SetHelpFile(this.xtraTabPage2, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabPage2, "");
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(533, 417);
            this.xtraTabPage2.Text = "Conditions";
            // 
            // gridColumns
            // 
            this.gridColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.gridColumns, "");
            this.helpTopicProvider.SetHelpTopic(this.gridColumns, "");
            this.gridColumns.Location = new System.Drawing.Point(0, 64);
            this.gridColumns.MainView = this.advBandedGridView2;
            this.gridColumns.Name = "gridColumns";
            this.gridColumns.Size = new System.Drawing.Size(533, 353);
            this.gridColumns.TabIndex = 31;
            this.gridColumns.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.advBandedGridView2});
            // 
            // advBandedGridView2
            // 
            this.advBandedGridView2.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBand2});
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
            this.panelControl4.Controls.Add(this.labelControl2);
            this.panelControl4.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.panelControl4, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl4, "");
            this.panelControl4.Location = new System.Drawing.Point(0, 37);
            this.panelControl4.Name = "panelControl4";
            this.panelControl4.Size = new System.Drawing.Size(533, 27);
            this.panelControl4.TabIndex = 30;
            // 
            // labelControl2
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
            this.labelControl2.Location = new System.Drawing.Point(34, 7);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(202, 13);
            this.labelControl2.TabIndex = 20;
            this.labelControl2.Text = "Select columns to use for the partition key";
            // 
            // DataPartitionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.xtraTabControl1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "DataPartitionControl";
            this.Size = new System.Drawing.Size(539, 445);
            ((System.ComponentModel.ISupportInitialize)(this.pl1Top)).EndInit();
            this.pl1Top.ResumeLayout(false);
            this.pl1Top.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbColumnList.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPartitions.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            this.panelControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.advBandedGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            this.xtraTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.advBandedGridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).EndInit();
            this.panelControl4.ResumeLayout(false);
            this.panelControl4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Designer container released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private DevExpress.XtraEditors.PanelControl pl1Top;
        private DevExpress.XtraEditors.LabelControl lbPartitionType;
        private Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox cbPartitions;
        private DevExpress.XtraEditors.LabelControl lbKey;
        private Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox cbColumnList;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraGrid.GridControl grid;
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView advBandedGridView1;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand1;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.SimpleButton btnRemove;
        private DevExpress.XtraEditors.SimpleButton btnAdd;
        private DevExpress.XtraGrid.GridControl gridColumns;
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView advBandedGridView2;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand2;
        private DevExpress.XtraEditors.PanelControl panelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl2;
    }
}
