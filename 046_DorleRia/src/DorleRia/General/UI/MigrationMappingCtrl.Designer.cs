namespace DorleRia.General.UI
{
    partial class MigrationMappingCtrl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MigrationMappingCtrl));
            this.gcMapping = new DorleRia.General.UI.MigrationWizard.Controls.GridControl2();
            this.maskItemBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gvMapping = new DorleRia.General.UI.MigrationWizard.Controls.AdvBandedGridView2();
            this.bandType = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.gcObjType = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.riCBType = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.gcOType = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.riCBOwnerType = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.bandSource = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.gcSource = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.riCBSource = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.gcOSource = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.riccbeOwners = new DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit();
            this.bandMappingType = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.gcEqual = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.riCBMappingType = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.TrRules = new System.Windows.Forms.ImageList(this.components);
            this.bandTarget = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.gcTarget = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.riCBTarget = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.splitterMessages = new DevExpress.XtraEditors.SplitterControl();
            this.pnlWarnings = new DevExpress.XtraEditors.PanelControl();
            this.memMessages = new DevExpress.XtraEditors.MemoEdit();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnClear = new DevExpress.XtraEditors.SimpleButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnResolve = new DevExpress.XtraEditors.SimpleButton();
            this.btnLoad = new DevExpress.XtraEditors.SimpleButton();
            this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            this.btnRefresh = new DevExpress.XtraEditors.SimpleButton();
            this.btnDel = new DevExpress.XtraEditors.SimpleButton();
            this.btnAdd = new DevExpress.XtraEditors.SimpleButton();
            this.SplitComments = new DevExpress.XtraEditors.SplitterControl();
            ((System.ComponentModel.ISupportInitialize)this.gcMapping).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maskItemBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvMapping)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCBType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCBOwnerType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCBSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riccbeOwners)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCBMappingType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCBTarget)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlWarnings)).BeginInit();
            this.pnlWarnings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memMessages.Properties)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // gcMapping
            // 
            resources.ApplyResources(this.gcMapping, "gcMapping");
            this.gcMapping.DataSource = this.maskItemBindingSource;
            this.gcMapping.MainView = this.gvMapping;
            this.gcMapping.Name = "gcMapping";
            this.gcMapping.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riCBSource,
            this.riCBTarget,
            this.riCBType,
            this.riCBMappingType,
            this.riCBOwnerType,
            this.riccbeOwners});
            this.gcMapping.ToolTipController = this.toolTipController1;
            this.gcMapping.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvMapping});
            // 
            // maskItemBindingSource
            // 
            this.maskItemBindingSource.DataSource = typeof(DorleRia.General.UI.MappingItem);
            // 
            // gvMapping
            // 
            this.gvMapping.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.bandType,
            this.bandSource,
            this.bandMappingType,
            this.bandTarget});
            this.gvMapping.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.gcObjType,
            this.gcSource,
            this.gcEqual,
            this.gcTarget,
            this.gcOType,
            this.gcOSource});
            this.gvMapping.GridControl = this.gcMapping;
            this.gvMapping.Images = this.TrRules;
            this.gvMapping.Name = "gvMapping";
            this.gvMapping.OptionsNavigation.UseTabKey = false;
            this.gvMapping.OptionsView.ColumnAutoWidth = true;
            this.gvMapping.OptionsView.ShowColumnHeaders = false;
            this.gvMapping.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gvMapping.OptionsView.ShowGroupPanel = false;
            this.gvMapping.OptionsView.ShowIndicator = false;
            this.gvMapping.MasterRowExpanding += new DevExpress.XtraGrid.Views.Grid.MasterRowCanExpandEventHandler(this.gvMapping_MasterRowExpanding);
            this.gvMapping.MasterRowGetRelationCount += new DevExpress.XtraGrid.Views.Grid.MasterRowGetRelationCountEventHandler(this.gvMapping_MasterRowGetRelationCount);
            this.gvMapping.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.gvMapping_CustomColumnDisplayText);
            // 
            // bandType
            // 
            resources.ApplyResources(this.bandType, "bandType");
            this.bandType.Columns.Add(this.gcObjType);
            this.bandType.Columns.Add(this.gcOType);
            this.bandType.VisibleIndex = 0;
            // 
            // gcObjType
            // 
            resources.ApplyResources(this.gcObjType, "gcObjType");
            this.gcObjType.ColumnEdit = this.riCBType;
            this.gcObjType.FieldName = FieldObjType;
            this.gcObjType.Name = "gcObjType";
            // 
            // riCBType
            // 
            resources.ApplyResources(this.riCBType, "riCBType");
            this.riCBType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riCBType.Buttons"))))});
            this.riCBType.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("riCBType.Columns"), resources.GetString("riCBType.Columns1"))});
            this.riCBType.DisplayMember = "Display";
            this.riCBType.Name = "riCBType";
            this.riCBType.PopupSizeable = false;
            this.riCBType.ShowFooter = false;
            this.riCBType.ShowHeader = false;
            this.riCBType.ShowLines = false;
            this.riCBType.ValueMember = "Value";
            // 
            // gcOType
            // 
            resources.ApplyResources(this.gcOType, "gcOType");
            this.gcOType.ColumnEdit = this.riCBOwnerType;
            this.gcOType.FieldName = FieldOwnerType;
            this.gcOType.Name = "gcOType";
            this.gcOType.RowIndex = 1;
            // 
            // riCBOwnerType
            // 
            resources.ApplyResources(this.riCBOwnerType, "riCBOwnerType");
            this.riCBOwnerType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riCBOwnerType.Buttons"))))});
            this.riCBOwnerType.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("riCBOwnerType.Columns"), resources.GetString("riCBOwnerType.Columns1"))});
            this.riCBOwnerType.DisplayMember = "Value";
            this.riCBOwnerType.DropDownRows = 2;
            this.riCBOwnerType.Name = "riCBOwnerType";
            this.riCBOwnerType.PopupSizeable = false;
            this.riCBOwnerType.ShowFooter = false;
            this.riCBOwnerType.ShowHeader = false;
            this.riCBOwnerType.ShowLines = false;
            this.riCBOwnerType.ValueMember = "Key";
            // 
            // bandSource
            // 
            resources.ApplyResources(this.bandSource, "bandSource");
            this.bandSource.Columns.Add(this.gcSource);
            this.bandSource.Columns.Add(this.gcOSource);
            this.bandSource.VisibleIndex = 1;
            // 
            // gcSource
            // 
            resources.ApplyResources(this.gcSource, "gcSource");
            this.gcSource.ColumnEdit = this.riCBSource;
            this.gcSource.FieldName = FieldSource;
            this.gcSource.Name = "gcSource";
            // 
            // riCBSource
            // 
            resources.ApplyResources(this.riCBSource, "riCBSource");
            this.riCBSource.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riCBSource.Buttons"))))});
            this.riCBSource.Name = "riCBSource";
            // 
            // gcOSource
            // 
            resources.ApplyResources(this.gcOSource, "gcOSource");
            this.gcOSource.ColumnEdit = this.riccbeOwners;
            this.gcOSource.FieldName = "OwnersDisplayString";
            this.gcOSource.Name = "gcOSource";
            this.gcOSource.RowIndex = 1;
            // 
            // riccbeOwners
            // 
            resources.ApplyResources(this.riccbeOwners, "riccbeOwners");
            this.riccbeOwners.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riccbeOwners.Buttons"))))});
            this.riccbeOwners.Name = "riccbeOwners";
            // 
            // bandMappingType
            // 
            this.bandMappingType.AppearanceHeader.Options.UseTextOptions = true;
            this.bandMappingType.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.bandMappingType, "bandMappingType");
            this.bandMappingType.Columns.Add(this.gcEqual);
            this.bandMappingType.VisibleIndex = 2;
            // 
            // gcEqual
            // 
            resources.ApplyResources(this.gcEqual, "gcEqual");
            this.gcEqual.ColumnEdit = this.riCBMappingType;
            this.gcEqual.FieldName = "Direction";
            this.gcEqual.Name = "gcEqual";
            this.gcEqual.RowCount = 2;
            // 
            // riCBMappingType
            // 
            resources.ApplyResources(this.riCBMappingType, "riCBMappingType");
            this.riCBMappingType.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riCBMappingType.Items"), resources.GetObject("riCBMappingType.Items1"), ((int)(resources.GetObject("riCBMappingType.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riCBMappingType.Items3"), resources.GetObject("riCBMappingType.Items4"), ((int)(resources.GetObject("riCBMappingType.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riCBMappingType.Items6"), resources.GetObject("riCBMappingType.Items7"), ((int)(resources.GetObject("riCBMappingType.Items8"))))});
            this.riCBMappingType.LargeImages = this.TrRules;
            this.riCBMappingType.Name = "riCBMappingType";
            // 
            // TrRules
            // 
            this.TrRules.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("TrRules.ImageStream")));
            this.TrRules.TransparentColor = System.Drawing.Color.Teal;
            this.TrRules.Images.SetKeyName(0, "equal");
            this.TrRules.Images.SetKeyName(1, "wildcard");
            this.TrRules.Images.SetKeyName(2, "regular");
            // 
            // bandTarget
            // 
            resources.ApplyResources(this.bandTarget, "bandTarget");
            this.bandTarget.Columns.Add(this.gcTarget);
            this.bandTarget.VisibleIndex = 3;
            // 
            // gcTarget
            // 
            resources.ApplyResources(this.gcTarget, "gcTarget");
            this.gcTarget.ColumnEdit = this.riCBTarget;
            this.gcTarget.FieldName = FieldTarget;
            this.gcTarget.Name = "gcTarget";
            this.gcTarget.RowCount = 2;
            // 
            // riCBTarget
            // 
            resources.ApplyResources(this.riCBTarget, "riCBTarget");
            this.riCBTarget.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riCBTarget.Buttons"))))});
            this.riCBTarget.Name = "riCBTarget";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gcMapping);
            this.panel1.Controls.Add(this.splitterMessages);
            this.panel1.Controls.Add(this.pnlWarnings);
            this.panel1.Controls.Add(this.panel2);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // splitterMessages
            // 
            resources.ApplyResources(this.splitterMessages, "splitterMessages");
            this.splitterMessages.Name = "splitterMessages";
            this.splitterMessages.TabStop = false;
            // 
            // pnlWarnings
            // 
            this.pnlWarnings.Controls.Add(this.memMessages);
            resources.ApplyResources(this.pnlWarnings, "pnlWarnings");
            this.pnlWarnings.Name = "pnlWarnings";
            // 
            // memMessages
            // 
            resources.ApplyResources(this.memMessages, "memMessages");
            this.memMessages.Name = "memMessages";
            this.memMessages.Properties.ReadOnly = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnClear);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Controls.Add(this.btnLoad);
            this.panel2.Controls.Add(this.btnSave);
            this.panel2.Controls.Add(this.btnRefresh);
            this.panel2.Controls.Add(this.btnDel);
            this.panel2.Controls.Add(this.btnAdd);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // btnClear
            // 
            resources.ApplyResources(this.btnClear, "btnClear");
            this.btnClear.Name = "btnClear";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btnResolve);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // btnResolve
            // 
            resources.ApplyResources(this.btnResolve, "btnResolve");
            this.btnResolve.Name = "btnResolve";
            // 
            // btnLoad
            // 
            resources.ApplyResources(this.btnLoad, "btnLoad");
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnRefresh
            // 
            resources.ApplyResources(this.btnRefresh, "btnRefresh");
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnDel
            // 
            resources.ApplyResources(this.btnDel, "btnDel");
            this.btnDel.Name = "btnDel";
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // btnAdd
            // 
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // SplitComments
            // 
            resources.ApplyResources(this.SplitComments, "SplitComments");
            this.SplitComments.Name = "SplitComments";
            this.SplitComments.TabStop = false;
            // 
            // MigrationMappingCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.panel1);
            this.Name = "MigrationMappingCtrl";
            ((System.ComponentModel.ISupportInitialize)(this.gcMapping)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maskItemBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvMapping)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCBType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCBOwnerType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCBSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riccbeOwners)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCBMappingType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riCBTarget)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlWarnings)).EndInit();
            this.pnlWarnings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.memMessages.Properties)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DorleRia.General.UI.MigrationWizard.Controls.AdvBandedGridView2 gvMapping;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gcSource;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gcTarget;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gcEqual;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riCBSource;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riCBTarget;
        private DorleRia.General.UI.MigrationWizard.Controls.GridControl2 gcMapping;
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraEditors.SplitterControl SplitComments;
        private System.Windows.Forms.BindingSource maskItemBindingSource;
        private System.Windows.Forms.Panel panel2;
        private DevExpress.XtraEditors.SimpleButton btnDel;
        private DevExpress.XtraEditors.SimpleButton btnAdd;
        private System.Windows.Forms.ImageList TrRules;
        private DevExpress.XtraEditors.SimpleButton btnRefresh;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gcObjType;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit riCBType;
        private System.Windows.Forms.Panel panel3;
        private DevExpress.XtraEditors.SimpleButton btnResolve;
        private DevExpress.XtraEditors.SimpleButton btnClear;
        private DevExpress.XtraEditors.SimpleButton btnSave;
        private DevExpress.XtraEditors.SimpleButton btnLoad;
        private DevExpress.XtraEditors.PanelControl pnlWarnings;
        private DevExpress.XtraEditors.SplitterControl splitterMessages;
        private DevExpress.XtraEditors.MemoEdit memMessages;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riCBMappingType;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gcOType;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gcOSource;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit riCBOwnerType;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand bandType;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand bandSource;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand bandMappingType;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand bandTarget;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit riccbeOwners;
        private DevExpress.Utils.ToolTipController toolTipController1;
    }
}
