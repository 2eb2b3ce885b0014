namespace Quest.Toad.DimensionalBrowser
{
    partial class ValueGroupManagerString
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblFieldName;
        private System.Windows.Forms.TextBox txtFieldName;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private DevExpress.XtraGrid.GridControl grdControl;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel pnlFindPanel;
        private System.Windows.Forms.CheckBox chkShowSoundsLikeGroup;
        private System.Windows.Forms.CheckBox chkShowOnlyUnGrouped;
        private DevExpress.XtraEditors.SimpleButton btnFind;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraEditors.SimpleButton btnAddToGroup;
        private DevExpress.XtraEditors.SimpleButton btnPanelClear;
        private DevExpress.XtraEditors.SimpleButton btnPanelFind;
        private CustomTreeUC tvGroupFields;
        private System.Windows.Forms.CheckBox chkPlaceAllUngroupVals;
        private DevExpress.XtraEditors.SimpleButton btnUnGroup;
        private DevExpress.XtraEditors.SimpleButton btnEditgroupName;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnApply;
        private DevExpress.XtraEditors.ComboBoxEdit cmbOperator;
        private System.Windows.Forms.ContextMenuStrip cntxtMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem addToGroupToolStripMenuItem;
        private System.Windows.Forms.ImageList treeViewImgList_old;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private System.Windows.Forms.ImageList treeViewImgList;
        private MultiButtonEditableControl multiBtnUngroupedList;
        private System.Windows.Forms.Panel btnPanel;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ValueGroupManagerString));
            this.lblFieldName = new System.Windows.Forms.Label();
            this.txtFieldName = new System.Windows.Forms.TextBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.grdControl = new DevExpress.XtraGrid.GridControl();
            this.cntxtMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addToGroupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.btnAddToGroup = new DevExpress.XtraEditors.SimpleButton();
            this.multiBtnUngroupedList = new Quest.Toad.DimensionalBrowser.MultiButtonEditableControl();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.tvGroupFields = new Quest.Toad.DimensionalBrowser.CustomTreeUC();
            this.treeViewImgList = new System.Windows.Forms.ImageList(this.components);
            this.chkPlaceAllUngroupVals = new System.Windows.Forms.CheckBox();
            this.btnUnGroup = new DevExpress.XtraEditors.SimpleButton();
            this.btnEditgroupName = new DevExpress.XtraEditors.SimpleButton();
            this.treeViewImgList_old = new System.Windows.Forms.ImageList(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pnlFindPanel = new System.Windows.Forms.Panel();
            this.cmbOperator = new DevExpress.XtraEditors.ComboBoxEdit();
            this.btnPanelClear = new DevExpress.XtraEditors.SimpleButton();
            this.btnPanelFind = new DevExpress.XtraEditors.SimpleButton();
            this.chkShowSoundsLikeGroup = new System.Windows.Forms.CheckBox();
            this.chkShowOnlyUnGrouped = new System.Windows.Forms.CheckBox();
            this.btnFind = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnApply = new DevExpress.XtraEditors.SimpleButton();
            this.btnPanel = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdControl)).BeginInit();
            this.cntxtMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.pnlFindPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbOperator.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblFieldName
            // 
            this.lblFieldName.AutoSize = true;
            this.lblFieldName.Location = new System.Drawing.Point(6, 6);
            this.lblFieldName.Name = "lblFieldName";
            this.lblFieldName.Size = new System.Drawing.Size(66, 13);
            this.lblFieldName.TabIndex = 0;
            this.lblFieldName.Text = "Field Name :";
            // 
            // txtFieldName
            // 
            this.txtFieldName.Enabled = false;
            this.txtFieldName.Location = new System.Drawing.Point(80, 3);
            this.txtFieldName.Name = "txtFieldName";
            this.txtFieldName.Size = new System.Drawing.Size(415, 21);
            this.txtFieldName.TabIndex = 1;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Location = new System.Drawing.Point(2, 70);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.grdControl);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.simpleButton1);
            this.splitContainer1.Panel2.Controls.Add(this.btnAddToGroup);
            this.splitContainer1.Size = new System.Drawing.Size(490, 204);
            this.splitContainer1.SplitterDistance = 168;
            this.splitContainer1.TabIndex = 3;
            // 
            // grdControl
            // 
            this.grdControl.ContextMenuStrip = this.cntxtMenuStrip;
            this.grdControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdControl.Location = new System.Drawing.Point(0, 0);
            this.grdControl.MainView = this.gridView1;
            this.grdControl.Name = "grdControl";
            this.grdControl.Size = new System.Drawing.Size(490, 168);
            this.grdControl.TabIndex = 0;
            this.grdControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // cntxtMenuStrip
            // 
            this.cntxtMenuStrip.AccessibleRole = System.Windows.Forms.AccessibleRole.Cell;
            this.cntxtMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToGroupToolStripMenuItem});
            this.cntxtMenuStrip.Name = "contextMenuStrip1";
            this.cntxtMenuStrip.Size = new System.Drawing.Size(151, 26);
            this.cntxtMenuStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cntxtMenuStrip_ItemClicked);
            // 
            // addToGroupToolStripMenuItem
            // 
            this.addToGroupToolStripMenuItem.Name = "addToGroupToolStripMenuItem";
            this.addToGroupToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.addToGroupToolStripMenuItem.Text = "Add To Rollup";
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.grdControl;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsCustomization.AllowColumnMoving = false;
            this.gridView1.OptionsCustomization.AllowColumnResizing = false;
            this.gridView1.OptionsCustomization.AllowGroup = false;
            this.gridView1.OptionsMenu.EnableColumnMenu = false;
            this.gridView1.OptionsMenu.EnableFooterMenu = false;
            this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            this.gridView1.OptionsView.EnableAppearanceEvenRow = true;
            this.gridView1.OptionsView.EnableAppearanceOddRow = true;
            this.gridView1.OptionsView.RowAutoHeight = true;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsView.ShowIndicator = false;
            this.gridView1.RowCellClick += new DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler(this.gridView1_RowCellClick);
            this.gridView1.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.gridView1_PopupMenuShowing);
            this.gridView1.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.gridView1_ShowingEditor);
            this.gridView1.ShownEditor += new System.EventHandler(this.gridView1_ShownEditor);
            this.gridView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridView1_MouseDown);
            // 
            // simpleButton1
            // 
            this.simpleButton1.Location = new System.Drawing.Point(341, 3);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(143, 23);
            this.simpleButton1.TabIndex = 13;
            this.simpleButton1.Text = "Create sounds like rollup";
            this.simpleButton1.Visible = false;
            // 
            // btnAddToGroup
            // 
            this.btnAddToGroup.Enabled = false;
            this.btnAddToGroup.Location = new System.Drawing.Point(4, 4);
            this.btnAddToGroup.Name = "btnAddToGroup";
            this.btnAddToGroup.Size = new System.Drawing.Size(143, 23);
            this.btnAddToGroup.TabIndex = 12;
            this.btnAddToGroup.Text = "Add Rollup";
            this.btnAddToGroup.Click += new System.EventHandler(this.btnAddToGroup_Click);
            // 
            // multiBtnUngroupedList
            // 
            this.multiBtnUngroupedList.AddHashToDates = false;
            this.multiBtnUngroupedList.BtnDateEnabled = true;
            this.multiBtnUngroupedList.BtnDateVisible = false;
            this.multiBtnUngroupedList.BtnExpressionEnabled = true;
            this.multiBtnUngroupedList.BtnExpressionVisible = false;
            this.multiBtnUngroupedList.BtnGlobalEnabled = false;
            this.multiBtnUngroupedList.BtnGlobalVisible = false;
            this.multiBtnUngroupedList.BtnValueListEnabled = true;
            this.multiBtnUngroupedList.BtnValueListVisible = true;
            this.multiBtnUngroupedList.DateFormat = "dd-MMM-yyyy HH:mm:ss";
            this.multiBtnUngroupedList.Location = new System.Drawing.Point(108, 3);
            this.multiBtnUngroupedList.Margin = new System.Windows.Forms.Padding(4);
            this.multiBtnUngroupedList.Name = "multiBtnUngroupedList";
            this.multiBtnUngroupedList.Size = new System.Drawing.Size(174, 20);
            this.multiBtnUngroupedList.TabIndex = 1;
            this.multiBtnUngroupedList.OnValueListButtonClicked += new Quest.Toad.DimensionalBrowser.ButtonclickEvent(this.multiBtnUngroupedList_OnValueListButtonClicked);
            // 
            // splitContainer2
            // 
            this.splitContainer2.AllowDrop = true;
            this.splitContainer2.Location = new System.Drawing.Point(3, 278);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.tvGroupFields);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.chkPlaceAllUngroupVals);
            this.splitContainer2.Panel2.Controls.Add(this.btnUnGroup);
            this.splitContainer2.Panel2.Controls.Add(this.btnEditgroupName);
            this.splitContainer2.Size = new System.Drawing.Size(492, 178);
            this.splitContainer2.SplitterDistance = 142;
            this.splitContainer2.TabIndex = 4;
            // 
            // tvGroupFields
            // 
            this.tvGroupFields.AllowDrop = true;
            this.tvGroupFields.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tvGroupFields.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvGroupFields.DoNotDisturb = false;
            this.tvGroupFields.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.tvGroupFields.FullRowSelect = true;
            this.tvGroupFields.HotTracking = true;
            this.tvGroupFields.ImageIndex = 0;
            this.tvGroupFields.ImageList = this.treeViewImgList;
            this.tvGroupFields.Indent = 16;
            this.tvGroupFields.ItemHeight = 16;
            this.tvGroupFields.Location = new System.Drawing.Point(0, 0);
            this.tvGroupFields.Margin = new System.Windows.Forms.Padding(1, 3, 0, 3);
            this.tvGroupFields.Name = "tvGroupFields";
            this.tvGroupFields.SelectedImageIndex = 0;
            this.tvGroupFields.SelectedNodes = null;
            this.tvGroupFields.Size = new System.Drawing.Size(492, 142);
            this.tvGroupFields.TabIndex = 2;
            this.tvGroupFields.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.tvGroupFields_ItemDrag);
            this.tvGroupFields.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvGroupFields_AfterSelect);
            this.tvGroupFields.DragDrop += new System.Windows.Forms.DragEventHandler(this.tvGroupFields_DragDrop);
            this.tvGroupFields.DragEnter += new System.Windows.Forms.DragEventHandler(this.tvGroupFields_DragEnter);
            this.tvGroupFields.DragOver += new System.Windows.Forms.DragEventHandler(this.tvGroupFields_DragOver);
            this.tvGroupFields.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvGroupFields_KeyDown);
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
            // chkPlaceAllUngroupVals
            // 
            this.chkPlaceAllUngroupVals.AutoSize = true;
            this.chkPlaceAllUngroupVals.Location = new System.Drawing.Point(168, 7);
            this.chkPlaceAllUngroupVals.Name = "chkPlaceAllUngroupVals";
            this.chkPlaceAllUngroupVals.Size = new System.Drawing.Size(241, 17);
            this.chkPlaceAllUngroupVals.TabIndex = 16;
            this.chkPlaceAllUngroupVals.Text = "Place all unrolled values into an \"other\" rollup";
            this.chkPlaceAllUngroupVals.UseVisualStyleBackColor = true;
            this.chkPlaceAllUngroupVals.CheckedChanged += new System.EventHandler(this.chkPlaceAllUngroupVals_CheckedChanged);
            // 
            // btnUnGroup
            // 
            this.btnUnGroup.Enabled = false;
            this.btnUnGroup.Location = new System.Drawing.Point(3, 3);
            this.btnUnGroup.Name = "btnUnGroup";
            this.btnUnGroup.Size = new System.Drawing.Size(72, 23);
            this.btnUnGroup.TabIndex = 15;
            this.btnUnGroup.Text = "Unroll";
            this.btnUnGroup.Click += new System.EventHandler(this.btnUnGroup_Click);
            // 
            // btnEditgroupName
            // 
            this.btnEditgroupName.Enabled = false;
            this.btnEditgroupName.Location = new System.Drawing.Point(80, 3);
            this.btnEditgroupName.Name = "btnEditgroupName";
            this.btnEditgroupName.Size = new System.Drawing.Size(72, 23);
            this.btnEditgroupName.TabIndex = 14;
            this.btnEditgroupName.Text = "Edit Name";
            this.btnEditgroupName.Click += new System.EventHandler(this.btnEditgroupName_Click);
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
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.pnlFindPanel);
            this.groupBox1.Controls.Add(this.chkShowSoundsLikeGroup);
            this.groupBox1.Controls.Add(this.chkShowOnlyUnGrouped);
            this.groupBox1.Controls.Add(this.splitContainer1);
            this.groupBox1.Controls.Add(this.btnFind);
            this.groupBox1.Controls.Add(this.splitContainer2);
            this.groupBox1.Location = new System.Drawing.Point(-1, 29);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(496, 462);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Values && Rollups";
            // 
            // pnlFindPanel
            // 
            this.pnlFindPanel.Controls.Add(this.multiBtnUngroupedList);
            this.pnlFindPanel.Controls.Add(this.cmbOperator);
            this.pnlFindPanel.Controls.Add(this.btnPanelClear);
            this.pnlFindPanel.Controls.Add(this.btnPanelFind);
            this.pnlFindPanel.Location = new System.Drawing.Point(81, 16);
            this.pnlFindPanel.Name = "pnlFindPanel";
            this.pnlFindPanel.Size = new System.Drawing.Size(411, 29);
            this.pnlFindPanel.TabIndex = 8;
            this.pnlFindPanel.Visible = false;
            // 
            // cmbOperator
            // 
            this.cmbOperator.Location = new System.Drawing.Point(3, 3);
            this.cmbOperator.Name = "cmbOperator";
            this.cmbOperator.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbOperator.Properties.Items.AddRange(new object[] {
            "between",
            "not between",
            "=",
            "!=",
            "<",
            ">",
            ">=",
            "<=",
            "contains",
            "does not contain",
            "is null",
            "is not null"});
            this.cmbOperator.Properties.Items.AddRange(new object[] {
            "IN",
            "NOT IN"});
            this.cmbOperator.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbOperator.Size = new System.Drawing.Size(92, 20);
            this.cmbOperator.TabIndex = 12;
            this.cmbOperator.SelectedValueChanged += new System.EventHandler(this.cmbOperator_SelectedValueChanged);
            // 
            // btnPanelClear
            // 
            this.btnPanelClear.Location = new System.Drawing.Point(353, 3);
            this.btnPanelClear.Name = "btnPanelClear";
            this.btnPanelClear.Size = new System.Drawing.Size(57, 20);
            this.btnPanelClear.TabIndex = 11;
            this.btnPanelClear.Text = "Clear";
            this.btnPanelClear.Click += new System.EventHandler(this.btnPanelClear_Click);
            // 
            // btnPanelFind
            // 
            this.btnPanelFind.Location = new System.Drawing.Point(292, 3);
            this.btnPanelFind.Name = "btnPanelFind";
            this.btnPanelFind.Size = new System.Drawing.Size(57, 20);
            this.btnPanelFind.TabIndex = 10;
            this.btnPanelFind.Text = "Find";
            this.btnPanelFind.Click += new System.EventHandler(this.btnPanelFind_Click);
            // 
            // chkShowSoundsLikeGroup
            // 
            this.chkShowSoundsLikeGroup.AutoSize = true;
            this.chkShowSoundsLikeGroup.Location = new System.Drawing.Point(201, 49);
            this.chkShowSoundsLikeGroup.Name = "chkShowSoundsLikeGroup";
            this.chkShowSoundsLikeGroup.Size = new System.Drawing.Size(137, 17);
            this.chkShowSoundsLikeGroup.TabIndex = 6;
            this.chkShowSoundsLikeGroup.Text = "Show sounds like rollup";
            this.chkShowSoundsLikeGroup.UseVisualStyleBackColor = true;
            this.chkShowSoundsLikeGroup.Visible = false;
            // 
            // chkShowOnlyUnGrouped
            // 
            this.chkShowOnlyUnGrouped.AutoSize = true;
            this.chkShowOnlyUnGrouped.Location = new System.Drawing.Point(13, 49);
            this.chkShowOnlyUnGrouped.Name = "chkShowOnlyUnGrouped";
            this.chkShowOnlyUnGrouped.Size = new System.Drawing.Size(149, 17);
            this.chkShowOnlyUnGrouped.TabIndex = 5;
            this.chkShowOnlyUnGrouped.Text = "Show only unrolled values";
            this.chkShowOnlyUnGrouped.UseVisualStyleBackColor = true;
            this.chkShowOnlyUnGrouped.CheckedChanged += new System.EventHandler(this.chkShowOnlyUnGrouped_CheckedChanged);
            // 
            // btnFind
            // 
            this.btnFind.Location = new System.Drawing.Point(13, 19);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(65, 20);
            this.btnFind.TabIndex = 9;
            this.btnFind.Text = "Find >>";
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(419, 502);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(65, 23);
            this.btnCancel.TabIndex = 14;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(348, 502);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(65, 23);
            this.btnApply.TabIndex = 60;
            this.btnApply.Text = "&OK";
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnPanel
            // 
            this.btnPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(248)))));
            this.btnPanel.Location = new System.Drawing.Point(-1, 493);
            this.btnPanel.Name = "btnPanel";
            this.btnPanel.Size = new System.Drawing.Size(497, 42);
            this.btnPanel.TabIndex = 61;
            // 
            // ValueGroupManagerString
            // 
            this.AcceptButton = this.btnApply;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(494, 532);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lblFieldName);
            this.Controls.Add(this.txtFieldName);
            this.Controls.Add(this.btnPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ValueGroupManagerString";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New Rollup";
            this.Load += new System.EventHandler(this.ValueGroupManagerString_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdControl)).EndInit();
            this.cntxtMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.pnlFindPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbOperator.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
