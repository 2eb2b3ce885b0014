/*
 * Provides a modal dialog where the user defines numeric, date or time rollup groups for one fact
 * column and saves them. The rules themselves are edited in a hosted NumericGroupCollectionUC. The
 * caller must set DataSetFact and NumericDateGroupToProcess before showing the form. Load then
 * reads the column's distinct values to show the min and max, and hands the group to process to
 * the editor. OK validates the rules, then creates, updates or removes the grouped column both in
 * the workbook's fact and through the IIMDBInterface. The distinct-value table loaded on Load is
 * reused by the value picker that the editor opens for each rule.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Quest.Analytics.Model;
using Quest.Analytics.StringResources;
using Quest.Analytics.Utils;
using Quest.Toad.Exceptions;
using Quest.Toad.Processing;
using DevExpress.XtraEditors;

namespace Quest.Toad.DimensionalBrowser
{
    using Enums = Quest.Analytics.Model.Enums;
    /// <summary>
    /// Dialog for defining numeric, date or time rollup groups of a column.
    /// </summary>
    public class ValueGroupManagerNumeric : DevExpress.XtraEditors.XtraForm, IValueGroupManager
    {
        /// <summary>
        /// Holds the object returned by selectedColumn.Clone() in the constructor; fillData changes
        /// its SortOrder and Aggregate, and its GUID is the key for every group-column lookup.
        /// </summary>
        private FactColumn _selectedColumn;
        private DataSetFact _fact;
        private ValueGroupFactColumn _groupFactColumn;
        /// <summary>
        /// Only read by SetAllOtherGroupCheckStatus to preset the checkbox; the value saved on OK
        /// comes from the checkbox through SetOtherGroupFlags, not from this field.
        /// </summary>
        public bool IsPlacedOtherGroup = false;

        private readonly NumericGroupCollectionUC _groupRuleCollectionUC;

        /// <summary>
        /// Set by ApplyOnColumnGroupsList: false only when ValidateRules fails, true on every other
        /// path; btnApply_Click closes the form only when it is true.
        /// </summary>
        public bool _Applied = false;

        public FactColumn SelectedColumn
        {
            get
            {
                return this._selectedColumn;
            }
            private set
            {
                this._selectedColumn = value;
            }
        }

        public DataSetFact DataSetFact
        {
            get
            {
                return _fact;
            }
            set
            {
                // A null value skips the lookup and leaves _groupFactColumn as it was; a non-null
                // value needs SelectedColumn already set, which the constructor does before its
                // own null assignment.
                _fact = value;
                if (value != null)
                {
                    _groupFactColumn = _fact.FindValueGroupColumnBySourceColumnGuid(this.SelectedColumn.GUID);
                    _groupRuleCollectionUC.GroupFactColumn = this.GroupFactColumn;
                }
            }
        }

        public ValueGroupFactColumn GroupFactColumn
        {
            get
            {
                return _groupFactColumn;
            }
        }

        public ToadDimensionalBrowser DimensionTreeUC1 { get; set; }

        private IIMDBInterface IMDDB { get; }

        public List<NumericDateGroup> GroupList
        {
            get
            {
                return _groupRuleCollectionUC.GroupList;
                
            }
        }

        public bool hasRules
        {
            get { return _groupRuleCollectionUC.hasRules; }
        }
        /// <summary>
        /// Passed to the editor's Init during Load, so it must be assigned before the form is
        /// shown.
        /// </summary>
        public NumericDateGroup NumericDateGroupToProcess
        {
            get; set;
        }
        /// <summary>
        /// Starts as an empty table and is replaced in fillData by the distinct values;
        /// OnGetColumnValues passes it to the value picker so the values are not queried again.
        /// </summary>
        System.Data.DataTable m_DataTable = new System.Data.DataTable("ValueGroup");

        /// <summary>
        /// 
        /// </summary>
        /// <param name="selectedColumn"></param>
        /// <param name="imdb"></param>
        public ValueGroupManagerNumeric(FactColumn selectedColumn, IIMDBInterface imdb)
        {
            // InitializeComponent must run first because it creates groupBox1, which hosts the
            // editor; note the editor receives the caller's column, not the clone stored below.
            this.InitializeComponent();
            this.IMDDB = imdb;
            _groupRuleCollectionUC = new NumericGroupCollectionUC(selectedColumn, imdb );
            this.groupBox1.Controls.Add(_groupRuleCollectionUC);

            _groupRuleCollectionUC.Dock = System.Windows.Forms.DockStyle.Fill;

            _groupRuleCollectionUC.OnGetColumnValues += OnGetColumnValues;
            this.SelectedColumn = (FactColumn)selectedColumn.Clone();
            // Runs the setter with null, so no lookup happens until the caller supplies the fact.
            this.DataSetFact = null; //Will be set later
            this._groupFactColumn = null; //Will be set later
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ValueGroupManagerNumeric_Load(object sender, EventArgs e)
        {
            // fillData runs before LoadCollection so txtMin and txtMax are filled before any rule
            // editing or the N-equal-groups button can read them.
            fillData();
            LoadCollection();
            _groupRuleCollectionUC.Focus();
        }

        public void SetAllOtherGroupCheckStatus()
        {
            this.chkPlaceAllUngroupVals.Checked = this.IsPlacedOtherGroup;
        }
        private void LoadCollection()
        {
            _groupRuleCollectionUC.Init(this.NumericDateGroupToProcess);
            IsPlacedAllOtherGroups();
        }
        /// <summary>
        /// Asks for a group count, prefilled with the current panel count, and replaces all groups
        /// with n groups over the range shown in txtMin and txtMax; for example, with 3 panels the
        /// box opens showing "3", and entering 0 or a negative number leaves the groups untouched.
        /// </summary>
        private void btnNEqualGroups_Click(object sender, EventArgs e)
        {
            using (new Busy())
            {
                using (NumericInputBox numInput = new NumericInputBox())
                {
                    numInput.FormTital = Res.IDS_TITAL_CELLVALUEGROUP;
                    numInput.TextValue = _groupRuleCollectionUC.GroupPanelCollection.Count.ToString();
                    DialogResult dr = numInput.ShowDialog();
                    if (dr == DialogResult.OK)
                    {
                        // Convert.ToInt32 throws on text that is not an integer, and nothing in
                        // this handler catches it.
                        int n = Convert.ToInt32(numInput.TextValue);
                        if (n >= 1)
                        {
                            _groupRuleCollectionUC.ClearCollection();
                            List<NumericDateGroup> newGroups = _groupRuleCollectionUC.CreateEqualGroupsByRange(n, txtMin.Text, txtMax.Text);
                            _groupRuleCollectionUC.AddGroupRange(newGroups);
                        }
                    }
                }
            }
        }
        private void SetOtherGroupFlags()
        {
            // Needs GroupFactColumn to be non-null, so callers assign _groupFactColumn before
            // calling this.
            this.GroupFactColumn.IsPlacedOtherGroup = chkPlaceAllUngroupVals.Checked;
            
        }
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// If ValidateRules throws the overlap InformationException, it leaves this handler with
        /// the form still open.
        /// </summary>
        private void btnApply_Click(object sender, System.EventArgs e)
        {
            using (new Busy())
            {
                ApplyOnColumnGroupsList();
                if (_Applied)
                {
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
        }
        public void LoadDatasetList()
        {
            LoadCollection();
        }

        public void ClearGroupValues()
        {
        }

        public void RefreshGroupValues()
        {
        }
        public void IsPlacedAllOtherGroups()
        {
        }

        /// <summary>
        /// Chooses one of three outcomes: create a new grouped column when rules exist and none is
        /// stored, replace the groups of the stored column when one exists, or remove the stored
        /// column when no rules remain. The stored column is found through _fact.FactColumns, while
        /// new columns are added to and removed from the fact that the workbook's DataSheet returns
        /// for the column's ParentFactName.
        /// </summary>
        public void ApplyOnColumnGroupsList()
        {
            if (!ValidateRules())
            {
                _Applied = false;
                return;
            }
            ValueGroupFactColumn viewColumns = _fact.FactColumns.FindGroupValueColumn(SelectedColumn.GUID);
            if (_groupRuleCollectionUC.hasRules && this.GroupList.Count > 0)
            {
                if (viewColumns == null)
                {
                    _groupFactColumn = ViewDataBase.CreateNewGroupedColumn(this.SelectedColumn);
                    this.SetOtherGroupFlags();
                    this.GroupFactColumn.ColumnNumericDateGroupsList.AddRange(this.GroupList);
                    this.IMDDB.CreateGroupFactColumn(this.GroupFactColumn, this.SelectedColumn);
                    //Add this group column to fact.
                    DimensionTreeUC1.CurrentWorkBook.DataSheet.GetDataSetFactByName(this.SelectedColumn.ParentFactName).FactColumnsViewConfigured.Add(GroupFactColumn);

                }
                else
                {
                    // The list is emptied and refilled in place, so the existing
                    // ValueGroupFactColumn object stays the one held by the fact and is
                    // re-registered through CreateGroupFactColumn.
                    viewColumns.ColumnNumericDateGroupsList.Clear();
                    foreach (var item in this.GroupList)
                    {
                        viewColumns.ColumnNumericDateGroupsList.Add(item);
                    }

                    _groupFactColumn = viewColumns;
                    this.SetOtherGroupFlags();
                    this.IMDDB.CreateGroupFactColumn(this.GroupFactColumn, this.SelectedColumn);
                }
            }
            else
            {
                // HasReferences receives viewColumns even when it is null; the null check only
                // guards the removal steps inside.
                if (!this.DimensionTreeUC1.HasReferences(viewColumns))
                {
                    if(viewColumns != null)
                    {
                        viewColumns.ColumnNumericDateGroupsList.Clear();
                        this.DimensionTreeUC1.CurrentWorkBook.DataSheet.GetDataSetFactByName(this.SelectedColumn.ParentFactName).FactColumnsViewConfigured.Remove(viewColumns);
                        this.IMDDB.UnregisterFactColumn(viewColumns);

                    }
                    // Runs whether or not a stored column existed, so after clearing all rules
                    // GroupFactColumn is null.
                    _groupFactColumn = null;
                    

                }
                else
                {
                    MessageBox.Show(this, Res.DimensionTreeUC_info_Delete_referenced_field, Res.AppName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }

            // Also reached after the referenced-field message, so the dialog still closes with OK
            // while the grouped column stays unchanged.
            _Applied = true;
        }

        /// <summary>
        /// Returns true without checks when the editor has no rules. Otherwise it checks in order:
        /// a blank group name, blank rules, incomplete rules, the hasValidInput flag, and duplicate
        /// names; the first failure is shown as a warning and returns false.
        /// </summary>
        private bool ValidateRules()
        {
            bool status = true;
            if(_groupRuleCollectionUC.hasRules)
            {
                string err = "";
                foreach (var item in _groupRuleCollectionUC.GroupList)
                {
                    if (string.IsNullOrWhiteSpace(item.GroupName))
                    {
                        err = "Validation error: Missing group name"; break; 
                    }
                }
                // The rule checks run only when every group has a name, so at most one message is
                // shown.
                if(string.IsNullOrWhiteSpace(err))
                {
                    if(_groupRuleCollectionUC.hasBlankRules)
                    {
                        err = "Validation error: One or more rollup groups are blank.";
                    }
                    else if (_groupRuleCollectionUC.hasInvalidRules)
                    {
                        err = "Validation error: One or more rollup groups are incomplete";
                    }
                    else if (_groupRuleCollectionUC.hasValidInput)
                    {
                        err = "Validation error: One or more rollup groups have wrong input.";
                    }
                    else
                    {
                        List<string> names = new List<string>();
                        foreach (var item in _groupRuleCollectionUC.GroupList)
                        {
                            // Names are compared ignoring case, so "Low" followed by "low" counts
                            // as a duplicate.
                            if (!names.Contains(item.GroupName, StringComparer.OrdinalIgnoreCase))
                                names.Add(item.GroupName);
                            else
                            {
                                err = "Validation error: Found duplicated rules";
                                names.Clear();
                                break;
                            }
                        }                        
                    }
                }
                if (err != "")
                {
                    status = false;
                    MessageBox.Show(err, Res.AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    // An overlap with existing rules raises InformationException instead of
                    // returning false, so the caller never sees _Applied reset for this case.
                    if(!this.IMDDB.ValidateNumericDateGroupRules(this.SelectedColumn, _groupRuleCollectionUC.GroupList))
                    {
                        throw new InformationException("Selected values to create or edit rollup rule overlaps with the existing rollup rule.");
                    }
                    else
                    {
                        status = true;
                    }                   
                }
            }
            return status;
        }

        /// <summary>
        /// Handles the event of showing the popup dialog to get column values.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="rule"></param>
        /// <returns></returns>
        public string OnGetColumnValues(object sender, NumericDateGroup rule)
        {
            
            // Opens the value picker for one rule and returns the chosen text, or "" when the
            // picker is cancelled. Multi-selection is switched on only for the "in" and "not in"
            // operators. A multi-selection that starts with a comma gets "null" put before it, so
            // ",5,7" becomes "null,5,7", and an empty selection becomes "null".
            using (GroupColumnValuesList gcvList = new GroupColumnValuesList())
            {
                
                gcvList.SelectedColumn = this.SelectedColumn;
                gcvList.IsMultiSelection = false;
                gcvList.Operator = rule.RuleTypeAsString;
                gcvList.SelectedValues = string.Empty;
                gcvList.IMDDB = this.IMDDB;
                gcvList.GCV_DataTable = m_DataTable;
                gcvList.IsMultiSelection = (gcvList.Operator.Equals("in") || gcvList.Operator.Equals("not in"));
                
                if (DialogResult.OK == gcvList.ShowDialog())
                {
                    if (gcvList.IsMultiSelection && gcvList.SelectedValues.IndexOf(',') == 0)
                        gcvList.SelectedValues = "null" + gcvList.SelectedValues;
                    return gcvList.SelectedValues == string.Empty ? "null" : gcvList.SelectedValues;
                }
                return "";
            }
        }
       

        /// <summary>
        /// Reads the distinct values of the column within DataSetFact and takes the first row as
        /// min and the last row as max. This relies on the rows coming back in ascending order, and
        /// SortOrder is set to Ascending on the column passed to the query. An empty result leaves
        /// both text boxes unchanged. Any exception is caught and shown to the user.
        /// </summary>
        public void fillData()
        {
            try
            {
                txtFieldName.Text = SelectedColumn.FriendlyName;
                SelectedColumn.SortOrder = Enums.SortOrder.Ascending;
                SelectedColumn.Aggregate = Enums.AggregateType.GroupBy;

                m_DataTable = this.IMDDB.GetDistinctValues(this.SelectedColumn, new List<DataSetFact>() { this.DataSetFact });

                if (m_DataTable.Rows.Count > 0)
                {
                    object min = m_DataTable.Rows[0][0];
                    object max = m_DataTable.Rows[m_DataTable.Rows.Count - 1][0];
                    if (SelectedColumn.DataType == Enums.DataType.Number)
                    {
                        // Only the min is checked for DBNull, because nulls sort first in the
                        // ascending list.
                        txtMin.Text = (min == DBNull.Value ? "null" : Convert.ToString(min));
                        txtMax.Text = (Convert.ToString(max));
                    }
                    else if (SelectedColumn.DataType == Enums.DataType.Date)
                    {
                        DateTime? dmin = Convert.ToString(min).DisplayDateToDateTime();
                        DateTime? dmax = Convert.ToString(max).DisplayDateToDateTime();
                        txtMin.Text = dmin.toDisplayString(true);
                        txtMax.Text = dmax.toDisplayString(true);
                    }
                    else if(SelectedColumn.DataType == Enums.DataType.Time)
                    {
                        // Time values are left-padded with zeros to six characters before parsing,
                        // so 93000 becomes "093000".
                        DateTime? dmin = Convert.ToString(min.ToString().PadLeft(6, '0')).DisplayTimeToDateTime();
                        DateTime? dmax = Convert.ToString(max.ToString().PadLeft(6, '0')).DisplayTimeToDateTime();
                        txtMin.Text = (min == DBNull.Value ? "null" : dmin.GetDisplayTime());
                        txtMax.Text = dmax.GetDisplayTime();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format(Res.ValueGroupManagerNumeric_err_in_value_grouping, ex.Message), Res.AppName);
            }
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container; the hosted editor is disposed with groupBox1's
            // controls by the base class.
            if (disposing)
            {
                components?.Dispose();
            }

            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ValueGroupManagerNumeric));
            this.treeViewImgList = new System.Windows.Forms.ImageList(this.components);
            this.treeViewImgList_old = new System.Windows.Forms.ImageList(components);
            this.cntxtMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addToGroupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnUnGroup = new DevExpress.XtraEditors.SimpleButton();
            this.btnEditgroupName = new DevExpress.XtraEditors.SimpleButton();
            this.PnlRangeOdValues = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnNEqualGroups = new DevExpress.XtraEditors.SimpleButton();
            this.txtMax = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtMin = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlField = new System.Windows.Forms.TableLayoutPanel();
            this.txtFieldName = new System.Windows.Forms.TextBox();
            this.lblFieldName = new System.Windows.Forms.Label();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnApply = new DevExpress.XtraEditors.SimpleButton();
            this.btnPanel = new System.Windows.Forms.Panel();
            this.pnlunroll = new DevExpress.XtraEditors.PanelControl();
            this.chkPlaceAllUngroupVals = new System.Windows.Forms.CheckBox();
            this.cntxtMenuStrip.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.PnlRangeOdValues.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.pnlField.SuspendLayout();
            this.btnPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlunroll)).BeginInit();
            this.pnlunroll.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeViewImgList
            // 
            this.treeViewImgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("treeViewImgList.ImageStream")));
            this.treeViewImgList.TransparentColor = System.Drawing.Color.Transparent;
            this.treeViewImgList.Images.SetKeyName(0, "unpinnned_3.png");
            this.treeViewImgList.Images.SetKeyName(1, "numeric_field_new2.png");
            this.treeViewImgList.Images.SetKeyName(2, "aggregations.png");
            this.treeViewImgList.Images.SetKeyName(3, "date.png");
            this.treeViewImgList.Images.SetKeyName(4, "unpinnned_3.png");
            this.treeViewImgList.Images.SetKeyName(5, "numeric_field_new.png");
            this.treeViewImgList.Images.SetKeyName(6, "alfa_field_new.png");
            this.treeViewImgList.Images.SetKeyName(7, "database.png");
            this.treeViewImgList.Images.SetKeyName(8, "date_component_new.png");
            this.treeViewImgList.Images.SetKeyName(9, "columns_folder_new.png");
            // 
            // treeViewImgList_old
            // 
            this.treeViewImgList_old.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("treeViewImgList_old.ImageStream")));
            this.treeViewImgList_old.TransparentColor = System.Drawing.Color.Transparent;
            this.treeViewImgList_old.Images.SetKeyName(0, "unpin.png");
            this.treeViewImgList_old.Images.SetKeyName(1, "calculations.png");
            this.treeViewImgList_old.Images.SetKeyName(2, "aggregations.png");
            this.treeViewImgList_old.Images.SetKeyName(3, "date.png");
            this.treeViewImgList_old.Images.SetKeyName(4, "group.png");
            this.treeViewImgList_old.Images.SetKeyName(5, "numeric_column.png");
            this.treeViewImgList_old.Images.SetKeyName(6, "string_column.png");
            this.treeViewImgList_old.Images.SetKeyName(7, "");
            this.treeViewImgList_old.Images.SetKeyName(8, "");
            this.treeViewImgList_old.Images.SetKeyName(9, "scalar.png");
            // 
            // cntxtMenuStrip
            // 
            this.cntxtMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToGroupToolStripMenuItem});
            this.cntxtMenuStrip.Name = "contextMenuStrip1";
            this.cntxtMenuStrip.Size = new System.Drawing.Size(151, 26);
            // 
            // addToGroupToolStripMenuItem
            // 
            this.addToGroupToolStripMenuItem.Name = "addToGroupToolStripMenuItem";
            this.addToGroupToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.addToGroupToolStripMenuItem.Text = "Add To Rollup";
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(247)))), ((int)(((byte)(248)))));
            this.groupBox1.Controls.Add(this.btnUnGroup);
            this.groupBox1.Controls.Add(this.btnEditgroupName);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 74);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(470, 246);
            this.groupBox1.TabIndex = 40;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "&Rollup";
            // 
            // btnUnGroup
            // 
            this.btnUnGroup.Location = new System.Drawing.Point(6, 362);
            this.btnUnGroup.Name = "btnUnGroup";
            this.btnUnGroup.Size = new System.Drawing.Size(72, 23);
            this.btnUnGroup.TabIndex = 15;
            this.btnUnGroup.Text = "&Ungroup";
            // 
            // btnEditgroupName
            // 
            this.btnEditgroupName.Location = new System.Drawing.Point(83, 362);
            this.btnEditgroupName.Name = "btnEditgroupName";
            this.btnEditgroupName.Size = new System.Drawing.Size(72, 23);
            this.btnEditgroupName.TabIndex = 14;
            this.btnEditgroupName.Text = "&Edit Name";
            // 
            // PnlRangeOdValues
            // 
            this.PnlRangeOdValues.ColumnCount = 1;
            this.PnlRangeOdValues.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.PnlRangeOdValues.Controls.Add(this.groupBox2, 0, 0);
            this.PnlRangeOdValues.Dock = System.Windows.Forms.DockStyle.Top;
            this.PnlRangeOdValues.Location = new System.Drawing.Point(0, 25);
            this.PnlRangeOdValues.Name = "PnlRangeOdValues";
            this.PnlRangeOdValues.RowCount = 1;
            this.PnlRangeOdValues.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.PnlRangeOdValues.Size = new System.Drawing.Size(470, 49);
            this.PnlRangeOdValues.TabIndex = 92;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnNEqualGroups);
            this.groupBox2.Controls.Add(this.txtMax);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.txtMin);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(3, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(464, 43);
            this.groupBox2.TabIndex = 21;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Range of Values";
            // 
            // btnNEqualGroups
            // 
            this.btnNEqualGroups.Location = new System.Drawing.Point(333, 16);
            this.btnNEqualGroups.Name = "btnNEqualGroups";
            this.btnNEqualGroups.Size = new System.Drawing.Size(121, 21);
            this.btnNEqualGroups.TabIndex = 30;
            this.btnNEqualGroups.Text = "Create N equal rollup";
            this.btnNEqualGroups.Click += new System.EventHandler(this.btnNEqualGroups_Click);
            // 
            // txtMax
            // 
            this.txtMax.Dock = System.Windows.Forms.DockStyle.Left;
            this.txtMax.Enabled = false;
            this.txtMax.Location = new System.Drawing.Point(189, 17);
            this.txtMax.Name = "txtMax";
            this.txtMax.Size = new System.Drawing.Size(136, 21);
            this.txtMax.TabIndex = 25;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = System.Windows.Forms.DockStyle.Left;
            this.label2.Location = new System.Drawing.Point(162, 17);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(27, 13);
            this.label2.TabIndex = 23;
            this.label2.Text = "Max";
            // 
            // txtMin
            // 
            this.txtMin.Dock = System.Windows.Forms.DockStyle.Left;
            this.txtMin.Enabled = false;
            this.txtMin.Location = new System.Drawing.Point(26, 17);
            this.txtMin.Name = "txtMin";
            this.txtMin.Size = new System.Drawing.Size(136, 21);
            this.txtMin.TabIndex = 24;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Left;
            this.label1.Location = new System.Drawing.Point(3, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(23, 13);
            this.label1.TabIndex = 22;
            this.label1.Text = "Min";
            // 
            // pnlField
            // 
            this.pnlField.ColumnCount = 2;
            this.pnlField.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.pnlField.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 85F));
            this.pnlField.Controls.Add(this.txtFieldName, 1, 0);
            this.pnlField.Controls.Add(this.lblFieldName, 0, 0);
            this.pnlField.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlField.Location = new System.Drawing.Point(0, 0);
            this.pnlField.Name = "pnlField";
            this.pnlField.RowCount = 1;
            this.pnlField.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.pnlField.Size = new System.Drawing.Size(470, 25);
            this.pnlField.TabIndex = 93;
            // 
            // txtFieldName
            // 
            this.txtFieldName.Enabled = false;
            this.txtFieldName.Location = new System.Drawing.Point(73, 3);
            this.txtFieldName.Name = "txtFieldName";
            this.txtFieldName.Size = new System.Drawing.Size(382, 21);
            this.txtFieldName.TabIndex = 16;
            // 
            // lblFieldName
            // 
            this.lblFieldName.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblFieldName.Location = new System.Drawing.Point(3, 4);
            this.lblFieldName.Name = "lblFieldName";
            this.lblFieldName.Size = new System.Drawing.Size(64, 16);
            this.lblFieldName.TabIndex = 17;
            this.lblFieldName.Text = "Field Name :";
            this.lblFieldName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(393, 12);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(65, 23);
            this.btnCancel.TabIndex = 90;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(319, 12);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(64, 23);
            this.btnApply.TabIndex = 80;
            this.btnApply.Text = "&OK";
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnPanel
            // 
            this.btnPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(248)))));
            this.btnPanel.Controls.Add(this.btnCancel);
            this.btnPanel.Controls.Add(this.btnApply);
            this.btnPanel.Location = new System.Drawing.Point(0, 342);
            this.btnPanel.Name = "btnPanel";
            this.btnPanel.Size = new System.Drawing.Size(470, 46);
            this.btnPanel.TabIndex = 94;
            // 
            // pnlunroll
            // 
            this.pnlunroll.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlunroll.Controls.Add(this.chkPlaceAllUngroupVals);
            this.pnlunroll.Location = new System.Drawing.Point(0, 322);
            this.pnlunroll.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pnlunroll.Name = "pnlunroll";
            this.pnlunroll.Size = new System.Drawing.Size(467, 19);
            this.pnlunroll.TabIndex = 95;
            // 
            // chkPlaceAllUngroupVals
            // 
            this.chkPlaceAllUngroupVals.AutoSize = true;
            this.chkPlaceAllUngroupVals.Location = new System.Drawing.Point(5, 1);
            this.chkPlaceAllUngroupVals.Name = "chkPlaceAllUngroupVals";
            this.chkPlaceAllUngroupVals.Size = new System.Drawing.Size(241, 17);
            this.chkPlaceAllUngroupVals.TabIndex = 71;
            this.chkPlaceAllUngroupVals.Text = "Place all unrolled values into an \"other\" rollup";
            this.chkPlaceAllUngroupVals.UseVisualStyleBackColor = true;
            // 
            // ValueGroupManagerNumeric
            // 
            this.AcceptButton = this.btnApply;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(470, 387);
            this.Controls.Add(this.pnlunroll);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.PnlRangeOdValues);
            this.Controls.Add(this.pnlField);
            this.Controls.Add(this.btnPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ValueGroupManagerNumeric";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New Rollup";
            this.Load += new System.EventHandler(this.ValueGroupManagerNumeric_Load);
            this.cntxtMenuStrip.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.PnlRangeOdValues.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.pnlField.ResumeLayout(false);
            this.pnlField.PerformLayout();
            this.btnPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlunroll)).EndInit();
            this.pnlunroll.ResumeLayout(false);
            this.pnlunroll.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.GroupBox groupBox1;
        private SimpleButton btnUnGroup;
        private SimpleButton btnEditgroupName;

        private System.Windows.Forms.TextBox txtFieldName;

        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private SimpleButton btnNEqualGroups;
        private System.Windows.Forms.TextBox txtMax;
        private System.Windows.Forms.TextBox txtMin;
        private System.Windows.Forms.ContextMenuStrip cntxtMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem addToGroupToolStripMenuItem;
        private System.Windows.Forms.ImageList treeViewImgList_old;
        private System.Windows.Forms.ImageList treeViewImgList;
        private System.Windows.Forms.TableLayoutPanel PnlRangeOdValues;
        private System.Windows.Forms.TableLayoutPanel pnlField;
        private SimpleButton btnCancel;
        private SimpleButton btnApply;

        private System.Windows.Forms.Panel btnPanel;
        private DevExpress.XtraEditors.PanelControl pnlunroll;
        /// <summary>
        /// Public so callers can read the choice; SetAllOtherGroupCheckStatus sets it and
        /// SetOtherGroupFlags copies it into the grouped column on OK.
        /// </summary>
        public System.Windows.Forms.CheckBox chkPlaceAllUngroupVals;
        private System.Windows.Forms.Label lblFieldName;
    }
}
