/*
 * Shows a dialog that collects one partition specification for a table: an optional name, an
 * optional segment and a set of values tied to the partition key columns. The constructor picks
 * Range or List mode from the PartitionType, shows the matching panel and binds that panel's grid
 * to a new FastTable. In Range mode the table starts with one row per key column and an empty
 * value. In List mode it has a single column named after the first key, and rows are added and
 * removed with buttons. Callers set Trl to fill the segment combo, show the dialog, then read
 * PartitionName, Segment and Specificatitions after OK.
 */
using System;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.SAP.Doe.Base.Controls;
using Quest.Toad.SAP.Trl.ASE.Segment;
using Quest.Toad.Trl;
using Quest.Toad.Gui;

namespace Quest.Toad.SAP.Doe.ASE.Table
{
    public class PartitionConditionAddForm : BaseDialogForm
    {
        private PartitionType m_type;
        private ITrl m_trl;

        /// <summary>
        /// Set in the constructor before either grid is built, because CreateRangeTable and
        /// CreateListTable read it. List mode uses only element 0, so it needs at least one entry.
        /// </summary>
        public string[] PartitionKeys;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.PanelControl plTop;
        private TrlListComboBox cbSegment;
        private DevExpress.XtraEditors.LabelControl lbSegment;
        private DevExpress.XtraEditors.LabelControl lbName;
        private DevExpress.XtraEditors.TextEdit txtName;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.PanelControl plList;
        private DevExpress.XtraGrid.GridControl gridList;
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView advBandedGridView1;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand3;
        private DevExpress.XtraEditors.PanelControl panelControl3;
        private DevExpress.XtraEditors.SimpleButton btnRemove;
        private DevExpress.XtraEditors.SimpleButton btnAdd;
        private DevExpress.XtraEditors.PanelControl plRang;
        private DevExpress.XtraGrid.GridControl gridRange;
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView advBandedGridView2;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand4;
        private DevExpress.XtraEditors.SimpleButton btnCancle;
        private DevExpress.XtraEditors.SimpleButton btnOk;

        public PartitionConditionAddForm(PartitionType type, string[] columns)
        {
            // Runs first because the panels, grids and views used below are created here.
            InitializeComponent();

            m_type = type;
            // For example, PartitionType.Range gives the caption "Range Partition Specification".
            Text = string.Format("{0} Partition Specification", type.ToString());

            PartitionKeys = columns;

            // For any other type neither grid gets a DataSource, so Specificatitions returns null.
            if (type == PartitionType.Range)
            {
                plRang.Visible = true;
                plList.Visible = false;
                SetRangeGridStyle();
            }
            else if (type == PartitionType.List)
            {
                plRang.Visible = false;
                plList.Visible = true;
                SetListGridStyle();
            }
        }

        public ITrl Trl
        {
            get
            {
                return m_trl;
            }
            // A null value is ignored and the previous Trl stays in place.
            set
            {
                if (value != null)
                {
                    m_trl = value;

                    // Trl here reads back m_trl, which was just assigned. The segment list is
                    // therefore built from the new schema and connection.
                    SegmentListTrl trl = new SegmentListTrl(Trl.Parser.Schema, Trl.Connection);
                    cbSegment.Trl = trl;
                }
            }
        }

        public string Segment
        {
            get
            {
                return cbSegment.Text;
            }
        }

        public string PartitionName
        {
            get
            {
                return txtName.Text;
            }
        }

        /// <summary>
        /// Returns the grid's bound table itself, so edits made in the grid are already in it.
        /// Range reads gridRange and every other type reads gridList.
        /// </summary>
        public FastTable Specificatitions
        {
            get
            {
                if(m_type == PartitionType.Range)
                {
                    return gridRange.DataSource as FastTable;
                }

                return gridList.DataSource as FastTable;
            }
        }

        #region Common Method
        /// <summary>
        /// Makes columns resizable and sortable but turns off grouping, merging and filtering.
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

        /// <summary>
        /// Appends a row holding one empty string for the single list column, then refreshes the
        /// view so the row appears. The Add button sits on plList, which is shown only in List
        /// mode, where gridList is bound.
        /// </summary>
        private void AddColumn()
        {
            FastTable ft = gridList.DataSource as FastTable;

            ft.AddRow(new object[] { "" });
             
            gridList.MainView.RefreshData();
            gridList.Refresh();
        }

        private void RemoveColumn()
        {
            FastTable ft = gridList.DataSource as FastTable;

            // Returns early when no table is bound or it has no rows, so there is nothing to
            // remove.
            if(ft == null || ft.Rows.Count == 0)
            {
                return;
            }

            // Maps the focused row handle back to the FastRow it shows, so the row removed is the
            // one the user has selected.
            FastRow fr = gridList.MainView.GetRow((gridList.MainView as DevExpress.XtraGrid.Views.Grid.GridView).FocusedRowHandle) as FastRow;
            ft.Rows.Remove(fr);

            gridList.MainView.RefreshData();
            gridList.Refresh();
        }
        #endregion

        #region Range Method
        /// <summary>
        /// Runs inside Begin/End update pairs so the view redraws once at the end. Clearing the
        /// bands drops the designer's placeholder band. Column headers are hidden, so the "Column"
        /// and "Value" band captions act as headers.
        /// </summary>
        private void SetRangeGridStyle()
        {
            var bView = this.advBandedGridView2;

            bView.BeginUpdate();
            bView.BeginDataUpdate();
            bView.Bands.Clear();

            bView.OptionsView.ColumnAutoWidth = true;

            bView.OptionsView.ShowColumnHeaders = false;
            bView.OptionsView.ShowGroupPanel = false;
            bView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;

            bView.OptionsCustomization.AllowGroup = false;
            bView.OptionsCustomization.AllowFilter = false;
            bView.OptionsCustomization.AllowSort = true;
            bView.OptionsSelection.EnableAppearanceFocusedCell = true;

            bView.OptionsBehavior.Editable = true;

            DevExpress.XtraGrid.Views.BandedGrid.GridBand aBand = bView.Bands.AddBand("Column");
            DevExpress.XtraGrid.Views.BandedGrid.GridBand bBand = bView.Bands.AddBand("Value");
            
            aBand.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            bBand.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

            FastTable ft = CreateRangeTable();
            gridRange.DataSource = ft;

            // Must follow the DataSource assignment. It creates grid columns named after the table
            // columns, which is why the lookups by "Column" and "Value" below find them.
            gridRange.MainView.PopulateColumns();
            bView.Columns["Column"].OwnerBand = aBand;
            SetColumnOptions(bView.Columns["Column"]);

            bView.Columns["Value"].OwnerBand = bBand;
            SetColumnOptions(bView.Columns["Value"]);

            bView.EndDataUpdate();
            bView.EndUpdate();
        }

        /// <summary>
        /// For example, PartitionKeys {"a","b"} gives the rows ("a","") and ("b",""). The user then
        /// fills in the Value cells.
        /// </summary>
        private FastTable CreateRangeTable()
        {
            FastTable table = new FastTable();
            
            table.Columns.Add("Column", typeof(string));
            table.Columns.Add("Value", typeof(string));

            foreach(string tmp in PartitionKeys)
            {
                table.AddRow(new object[] { tmp, string.Empty });
            }

            return table;
        }
        #endregion

        #region List Method
        /// <summary>
        /// Mirrors SetRangeGridStyle but uses a single band captioned with the first key column.
        /// Its table starts empty and is filled through the Add button.
        /// </summary>
        private void SetListGridStyle()
        {
            var bView = this.advBandedGridView1;

            bView.BeginUpdate();
            bView.BeginDataUpdate();
            bView.Bands.Clear();

            bView.OptionsView.ColumnAutoWidth = true;

            bView.OptionsView.ShowColumnHeaders = false;
            bView.OptionsView.ShowGroupPanel = false;
            bView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;

            bView.OptionsCustomization.AllowGroup = false;
            bView.OptionsCustomization.AllowFilter = false;
            bView.OptionsCustomization.AllowSort = true;
            bView.OptionsSelection.EnableAppearanceFocusedCell = true;

            bView.OptionsBehavior.Editable = true;

            DevExpress.XtraGrid.Views.BandedGrid.GridBand aBand = bView.Bands.AddBand(PartitionKeys[0]);

            aBand.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

            FastTable ft = CreateListTable();
            gridList.DataSource = ft;

            gridList.MainView.PopulateColumns();
            // Resolves because CreateListTable named its only column PartitionKeys[0] and
            // PopulateColumns copied that name.
            bView.Columns[PartitionKeys[0]].OwnerBand = aBand;
            SetColumnOptions(bView.Columns[PartitionKeys[0]]);

            bView.EndDataUpdate();
            bView.EndUpdate();
        }

        private FastTable CreateListTable()
        {
            FastTable table = new FastTable();

            table.Columns.Add(PartitionKeys[0], typeof(string));

            return table;
        }
        #endregion

        private void btnAdd_Click(object sender, EventArgs e)
            => AddColumn();

        private void btnRemove_Click(object sender, EventArgs e)
            => RemoveColumn();

        /// <summary>
        /// Setting DialogResult closes the modal dialog. The caller then reads the properties
        /// above.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
            => DialogResult = DialogResult.OK;

        private void btnCancle_Click(object sender, EventArgs e)
            => DialogResult = DialogResult.Cancel;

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
        /// plTop and the button bar dock top and bottom, plList docks below plTop and plRang fills
        /// the rest. The visible one of the two grid panels therefore occupies the middle of the
        /// form.
        /// </summary>
        private void InitializeComponent()
        {
            this.plTop = new DevExpress.XtraEditors.PanelControl();
            this.txtName = new DevExpress.XtraEditors.TextEdit();
            this.cbSegment = new TrlListComboBox();
            this.lbName = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.lbSegment = new DevExpress.XtraEditors.LabelControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.btnCancle = new DevExpress.XtraEditors.SimpleButton();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.plList = new DevExpress.XtraEditors.PanelControl();
            this.gridList = new DevExpress.XtraGrid.GridControl();
            this.advBandedGridView1 = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.gridBand3 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
            this.btnRemove = new DevExpress.XtraEditors.SimpleButton();
            this.btnAdd = new DevExpress.XtraEditors.SimpleButton();
            this.plRang = new DevExpress.XtraEditors.PanelControl();
            this.gridRange = new DevExpress.XtraGrid.GridControl();
            this.advBandedGridView2 = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.gridBand4 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            ((System.ComponentModel.ISupportInitialize)(this.plTop)).BeginInit();
            this.plTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSegment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plList)).BeginInit();
            this.plList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.advBandedGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
            this.panelControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plRang)).BeginInit();
            this.plRang.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridRange)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.advBandedGridView2)).BeginInit();
            this.SuspendLayout();
            // 
            // toolTip
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // plTop
            // 
            this.plTop.Controls.Add(this.txtName);
            this.plTop.Controls.Add(this.cbSegment);
            this.plTop.Controls.Add(this.lbName);
            this.plTop.Controls.Add(this.labelControl1);
            this.plTop.Controls.Add(this.lbSegment);
            this.plTop.Dock = DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.plTop, "");
            this.helpTopicProvider.SetHelpTopic(this.plTop, "");
            this.plTop.Location = new System.Drawing.Point(0, 0);
            this.plTop.Name = "plTop";
            this.plTop.Size = new System.Drawing.Size(310, 91);
            this.plTop.TabIndex = 0;
            // 
            // txtName
            // 
            this.txtName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.helpTopicProvider.SetHelpFile(this.txtName, "");
            this.helpTopicProvider.SetHelpTopic(this.txtName, "");
            this.txtName.Location = new System.Drawing.Point(140, 11);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(158, 20);
            this.txtName.TabIndex = 22;
            // 
            // cbSegment
            // 
            this.cbSegment.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.helpTopicProvider.SetHelpFile(this.cbSegment, "");
            this.helpTopicProvider.SetHelpTopic(this.cbSegment, "");
            this.cbSegment.Location = new System.Drawing.Point(140, 39);
            this.cbSegment.Name = "cbSegment";
            this.cbSegment.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbSegment.Size = new System.Drawing.Size(158, 20);
            this.cbSegment.TabIndex = 21;
            this.cbSegment.Trl = null;
            this.cbSegment.TrlWithOwner = null;
            // 
            // lbName
            // 
            this.helpTopicProvider.SetHelpFile(this.lbName, "");
            this.helpTopicProvider.SetHelpTopic(this.lbName, "");
            this.lbName.Location = new System.Drawing.Point(12, 12);
            this.lbName.Name = "lbName";
            this.lbName.Size = new System.Drawing.Size(122, 13);
            this.lbName.TabIndex = 20;
            this.lbName.Text = "Partition Name(Optional):";
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            this.labelControl1.Location = new System.Drawing.Point(13, 66);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(252, 13);
            this.labelControl1.TabIndex = 20;
            this.labelControl1.Text = "Enter the values for this partition spicification below:";
            // 
            // lbSegment
            // 
            this.helpTopicProvider.SetHelpFile(this.lbSegment, "");
            this.helpTopicProvider.SetHelpTopic(this.lbSegment, "");
            this.lbSegment.Location = new System.Drawing.Point(40, 42);
            this.lbSegment.Name = "lbSegment";
            this.lbSegment.Size = new System.Drawing.Size(94, 13);
            this.lbSegment.TabIndex = 20;
            this.lbSegment.Text = "Segment(Optional):";
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.btnCancle);
            this.panelControl1.Controls.Add(this.btnOk);
            this.panelControl1.Dock = DockStyle.Bottom;
            this.helpTopicProvider.SetHelpFile(this.panelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl1, "");
            this.panelControl1.Location = new System.Drawing.Point(0, 286);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(310, 30);
            this.panelControl1.TabIndex = 1;
            // 
            // btnCancle
            // 
            this.btnCancle.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.globalImageListManager.SetGlobalImages(this.btnCancle, null);
            this.helpTopicProvider.SetHelpFile(this.btnCancle, "");
            this.helpTopicProvider.SetHelpTopic(this.btnCancle, "");
            this.btnCancle.Location = new System.Drawing.Point(201, 4);
            this.btnCancle.Name = "btnCancle";
            this.btnCancle.Size = new System.Drawing.Size(83, 23);
            this.btnCancle.TabIndex = 29;
            this.btnCancle.Text = "Cancel";
            this.btnCancle.Click += new EventHandler(this.btnCancle_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.globalImageListManager.SetGlobalImages(this.btnOk, null);
            this.helpTopicProvider.SetHelpFile(this.btnOk, "");
            this.helpTopicProvider.SetHelpTopic(this.btnOk, "");
            this.btnOk.Location = new System.Drawing.Point(104, 4);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(82, 23);
            this.btnOk.TabIndex = 28;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // plList
            // 
            this.plList.Controls.Add(this.gridList);
            this.plList.Controls.Add(this.panelControl3);
            this.plList.Dock = DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.plList, "");
            this.helpTopicProvider.SetHelpTopic(this.plList, "");
            this.plList.Location = new System.Drawing.Point(0, 91);
            this.plList.Name = "plList";
            this.plList.Size = new System.Drawing.Size(310, 186);
            this.plList.TabIndex = 29;
            // 
            // gridList
            // 
            this.gridList.Dock = DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.gridList, "");
            this.helpTopicProvider.SetHelpTopic(this.gridList, "");
            this.gridList.Location = new System.Drawing.Point(2, 36);
            this.gridList.MainView = this.advBandedGridView1;
            this.gridList.Name = "gridList";
            this.gridList.Size = new System.Drawing.Size(306, 148);
            this.gridList.TabIndex = 33;
            this.gridList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.advBandedGridView1});
            // 
            // advBandedGridView1
            // 
            this.advBandedGridView1.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBand3});
            this.globalImageListManager.SetGlobalImages(this.advBandedGridView1, null);
            this.advBandedGridView1.GridControl = this.gridList;
            this.advBandedGridView1.Name = "advBandedGridView1";
            this.advBandedGridView1.OptionsView.ColumnAutoWidth = true;
            this.advBandedGridView1.OptionsView.ShowGroupPanel = false;
            // 
            // gridBand3
            // 
            this.gridBand3.Caption = "gridBand1";
            this.gridBand3.Name = "gridBand3";
            // 
            // panelControl3
            // 
            this.panelControl3.Controls.Add(this.btnRemove);
            this.panelControl3.Controls.Add(this.btnAdd);
            this.panelControl3.Dock = DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.panelControl3, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl3, "");
            this.panelControl3.Location = new System.Drawing.Point(2, 2);
            this.panelControl3.Name = "panelControl3";
            this.panelControl3.Size = new System.Drawing.Size(306, 34);
            this.panelControl3.TabIndex = 29;
            // 
            // btnRemove
            // 
            this.btnRemove.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.globalImageListManager.SetGlobalImages(this.btnRemove, null);
            this.helpTopicProvider.SetHelpFile(this.btnRemove, "");
            this.helpTopicProvider.SetHelpTopic(this.btnRemove, "");
            this.btnRemove.Location = new System.Drawing.Point(197, 5);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(103, 23);
            this.btnRemove.TabIndex = 27;
            this.btnRemove.Text = "Remove Condition";
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.globalImageListManager.SetGlobalImages(this.btnAdd, null);
            this.helpTopicProvider.SetHelpFile(this.btnAdd, "");
            this.helpTopicProvider.SetHelpTopic(this.btnAdd, "");
            this.btnAdd.Location = new System.Drawing.Point(100, 5);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(82, 23);
            this.btnAdd.TabIndex = 26;
            this.btnAdd.Text = "Add Condition";
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            // 
            // plRang
            // 
            this.plRang.Controls.Add(this.gridRange);
            this.plRang.Dock = DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.plRang, "");
            this.helpTopicProvider.SetHelpTopic(this.plRang, "");
            this.plRang.Location = new System.Drawing.Point(0, 277);
            this.plRang.Name = "plRang";
            this.plRang.Size = new System.Drawing.Size(310, 9);
            this.plRang.TabIndex = 30;
            // 
            // gridRange
            // 
            this.gridRange.Dock = DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.gridRange, "");
            this.helpTopicProvider.SetHelpTopic(this.gridRange, "");
            this.gridRange.Location = new System.Drawing.Point(2, 2);
            this.gridRange.MainView = this.advBandedGridView2;
            this.gridRange.Name = "gridRange";
            this.gridRange.Size = new System.Drawing.Size(306, 5);
            this.gridRange.TabIndex = 32;
            this.gridRange.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.advBandedGridView2});
            // 
            // advBandedGridView2
            // 
            this.advBandedGridView2.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBand4});
            this.globalImageListManager.SetGlobalImages(this.advBandedGridView2, null);
            this.advBandedGridView2.GridControl = this.gridRange;
            this.advBandedGridView2.Name = "advBandedGridView2";
            this.advBandedGridView2.OptionsView.ColumnAutoWidth = true;
            this.advBandedGridView2.OptionsView.ShowGroupPanel = false;
            // 
            // gridBand4
            // 
            this.gridBand4.Caption = "gridBand1";
            this.gridBand4.Name = "gridBand4";
            // 
            // PartitionConditionAddForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(310, 316);
            this.Controls.Add(this.plRang);
            this.Controls.Add(this.plList);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.plTop);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "PartitionConditionAddForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "PartitionConditionAddForm";
            ((System.ComponentModel.ISupportInitialize)(this.plTop)).EndInit();
            this.plTop.ResumeLayout(false);
            this.plTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSegment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.plList)).EndInit();
            this.plList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.advBandedGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
            this.panelControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.plRang)).EndInit();
            this.plRang.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridRange)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.advBandedGridView2)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
