/*
 * Implements the review step of a migration wizard as a DevExpress grid of INodeMigrationInfo rows
 * built from the source server's filter component, where the user chooses per row whether to
 * migrate structure, data and statistics, and sets global options through check boxes. Objects are
 * added by dropping tree items on the grid and removed with Delete or by dragging rows onto the
 * bin panel. Each change goes through RefreshPreviewGrid: it adds placeholder rows, locks the
 * wizard buttons and runs a BackgroundWorker. The worker pushes the options into the filter
 * component, reconnects and asks it for the preview list, which the completion handler binds back
 * to the grid. Footer summaries keep three counters that back SelectionValidated, and the control
 * raises SelectionValidating so its owner can re-read them. Parameters must be set before the grid
 * is refreshed, because the worker and most handlers read the source server through it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DorleRia.General.Sys;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.PlInterfaces;
using Quest.Toad.DB2.ScriptGeneration;
using Quest.Toad.Grid;
using Quest.Toad.Trl;
using Quest.Windows.UI;
using DorleRia.General.UI.Base;
using DorleRia.General.UI.MigrationWizard.Pages;
using DorleRia.General.UI.Properties;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Columns.ExcelColumns;
using DorleRia.Schema.Common.Pl;
using ImageComboBoxItem = DevExpress.XtraEditors.Controls.ImageComboBoxItem;

namespace DorleRia.General.UI
{
    using MigrationWizard;
    using Quest.Toad.Util;

    public class MigrationReviewCtrl : UCBaseDC
    {
        /// <summary>
        /// Name of the layout file that SaveUISettings and LoadUISettings use under
        /// Options.UserFolder, joined with a directory separator. The grid's Load and Leave
        /// handlers use a separate file, "ReviewGrid.xml".
        /// </summary>
        private const string UI_SETTINGS_FILE = "DB2MigrationReview.xml";

        private IContainer components;
        private ImageList ilMisc;
        private DevExpress.XtraEditors.PanelControl pcOptions;
        private DevExpress.XtraGrid.GridControl gcPreview;
        private DevExpress.XtraGrid.Views.Grid.GridView gvPreview;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraEditors.PanelControl pcMiddleButtons;
        private GridColumn gcType;
        private GridColumn gcSchema;
        private GridColumn gcName;
        private DevExpress.XtraEditors.CheckEdit ceIncludeRefTo_Uses;
        private DevExpress.XtraEditors.CheckEdit ceMultiple;
        private DevExpress.XtraEditors.CheckEdit ceIncludeRefBy_UsedBy;
        private DevExpress.XtraEditors.PanelControl pcRightButtons;
        private GridColumn gcMigrate;
        private DevExpress.XtraEditors.CheckEdit ceForceDrop;
        private DevExpress.XtraEditors.CheckEdit ceMigratePermissions;
        private DevExpress.XtraEditors.CheckEdit ceReplaceExistingData;
        private DevExpress.XtraEditors.CheckEdit cePreserveData;
        private DevExpress.XtraEditors.CheckEdit cePreservePermissions;
        private DevExpress.XtraEditors.PanelControl pcLeftButtons;
        private GridColumn gcStatistics;
        private GridColumn gcSelectedBy;
        private RepositoryItemPictureEdit repositoryItemPictureEdit1;
        private RepositoryItemTextEdit repositoryItemTextEdit2;
        private RepositoryItemImageComboBox repStatistics;
        private RepositoryItemTextEdit repositoryItemTextEdit3;
        private RepositoryItemPictureEdit repositoryItemPictureEdit2;
        private RepositoryItemImageComboBox rposTypeComboBox;
        /// <summary>
        /// Number of rows whose Statistics value is not Skip, as counted by the last footer summary
        /// pass. It is one of the three counters added up by SelectionValidated.
        /// </summary>
        private int m_MigrateStatisticsCount;
        /// <summary>
        /// Number of rows with MigrateStructure checked, taken from the last footer summary pass.
        /// </summary>
        private int m_MigrateStructureCount;
        /// <summary>
        /// Number of rows with MigrateData checked, taken from the last footer summary pass.
        /// </summary>
        private int m_MigrateDataCount;
        private GridColumn gcMigrateData;
        private ImageList m_ImageList;
        private GridColumn gcDependencyKind;
        private GridColumn gcDependentObjectName;

        /// <summary>
        /// Backing field of SelectionValidating. OnSelectionValidating calls it when it is not
        /// null.
        /// </summary>
        EventHandler m_SelectionValidating;
        /// <summary>
        /// Returns the filter component of the source server's root manager, or null while no
        /// source server is set. The drag, drop and Delete handlers use it without a null check, so
        /// they rely on Parameters.SourceServer being set.
        /// </summary>
        private IFilterComponent FilterComponent
        {
            get
            {
                if (Parameters.SourceServer == null)
                    return null;

                return Parameters.SourceServer.RootManager.FilterComponent;
            }
        }

        /// <summary>
        /// The designer layout must be built first, because MyInitializeComponent attaches handlers
        /// to those controls and creates the background worker that RefreshPreviewGrid uses.
        /// </summary>
        public MigrationReviewCtrl()
        {
            InitializeComponent();
            MyInitializeComponent();

            GUID = "8A79EE4B-D180-409d-BE47-D0A482FF995E";
        }

        /// <summary>
        /// The running worker is asked to cancel before the components are disposed. CancelAsync
        /// only sets CancellationPending, which bw_DoWork checks between its steps, so any step
        /// already in progress still runs to its end.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (bw != null && bw.IsBusy)
                {
                    bw.CancelAsync();
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated layout. The HasStatistics, HasData and DisplayTableType columns are
        /// locals hidden from the customization form. Their values are still read by name, as in
        /// gvPreview_CustomDrawCell, which looks up view.Columns["HasStatistics"] and
        /// view.Columns["HasData"].
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MigrationReviewCtrl));
            this.ilMisc = new System.Windows.Forms.ImageList();
            this.repositoryItemTextEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.gcPreview = new DevExpress.XtraGrid.GridControl();
            this.gvPreview = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rposTypeComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gcSchema = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.gcName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcMigrate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gcMigrateData = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcStatistics = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repStatistics = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gcSelectedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDependencyKind = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDependentObjectName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTextEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.repositoryItemPictureEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.repositoryItemPictureEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.pcOptions = new DevExpress.XtraEditors.PanelControl();
            this.pcBin = new DevExpress.XtraEditors.PanelControl();
            this.pbBin = new System.Windows.Forms.PictureBox();
            this.pcRightButtons = new DevExpress.XtraEditors.PanelControl();
            this.ceAllowDropTarget = new DevExpress.XtraEditors.CheckEdit();
            this.cePreserveData = new DevExpress.XtraEditors.CheckEdit();
            this.cePreservePermissions = new DevExpress.XtraEditors.CheckEdit();
            this.pcMiddleButtons = new DevExpress.XtraEditors.PanelControl();
            this.ceForceDrop = new DevExpress.XtraEditors.CheckEdit();
            this.ceMigratePermissions = new DevExpress.XtraEditors.CheckEdit();
            this.ceReplaceExistingData = new DevExpress.XtraEditors.CheckEdit();
            this.pcLeftButtons = new DevExpress.XtraEditors.PanelControl();
            this.ceIncludeRefTo_Uses = new DevExpress.XtraEditors.CheckEdit();
            this.ceMultiple = new DevExpress.XtraEditors.CheckEdit();
            this.ceIncludeRefBy_UsedBy = new DevExpress.XtraEditors.CheckEdit();
            this.ceFormatBody = new DevExpress.XtraEditors.CheckEdit();
            DevExpress.XtraGrid.Columns.GridColumn gcHasStatistics;
            DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rposDependencyKindComboBox;
            DevExpress.XtraGrid.Columns.GridColumn gcHasData;
            DevExpress.XtraGrid.Columns.GridColumn gcTableType;
            ((System.ComponentModel.ISupportInitialize)(rposDependencyKindComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox())).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcPreview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvPreview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rposTypeComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repStatistics)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcOptions)).BeginInit();
            this.pcOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pcBin)).BeginInit();
            this.pcBin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbBin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcRightButtons)).BeginInit();
            this.pcRightButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceAllowDropTarget.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cePreserveData.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cePreservePermissions.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcMiddleButtons)).BeginInit();
            this.pcMiddleButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceForceDrop.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceMigratePermissions.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceReplaceExistingData.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcLeftButtons)).BeginInit();
            this.pcLeftButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceIncludeRefTo_Uses.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceMultiple.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceIncludeRefBy_UsedBy.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceFormatBody.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // gcHasStatistics
            // 
            resources.ApplyResources(gcHasStatistics = new DevExpress.XtraGrid.Columns.GridColumn(), "gcHasStatistics");
            gcHasStatistics.FieldName = "HasStatistics";
            gcHasStatistics.Name = "gcHasStatistics";
            gcHasStatistics.OptionsColumn.AllowEdit = false;
            gcHasStatistics.OptionsColumn.FixedWidth = true;
            gcHasStatistics.OptionsColumn.ReadOnly = true;
            gcHasStatistics.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // rposDependencyKindComboBox
            // 
            resources.ApplyResources(rposDependencyKindComboBox, "rposDependencyKindComboBox");
            rposDependencyKindComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rposDependencyKindComboBox.Buttons"))))});
            rposDependencyKindComboBox.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rposDependencyKindComboBox.Items"), resources.GetObject("rposDependencyKindComboBox.Items1"), ((int)(resources.GetObject("rposDependencyKindComboBox.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rposDependencyKindComboBox.Items3"), resources.GetObject("rposDependencyKindComboBox.Items4"), ((int)(resources.GetObject("rposDependencyKindComboBox.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rposDependencyKindComboBox.Items6"), resources.GetObject("rposDependencyKindComboBox.Items7"), ((int)(resources.GetObject("rposDependencyKindComboBox.Items8")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rposDependencyKindComboBox.Items9"), resources.GetObject("rposDependencyKindComboBox.Items10"), ((int)(resources.GetObject("rposDependencyKindComboBox.Items11")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rposDependencyKindComboBox.Items12"), resources.GetObject("rposDependencyKindComboBox.Items13"), ((int)(resources.GetObject("rposDependencyKindComboBox.Items14"))))});
            rposDependencyKindComboBox.LargeImages = this.ilMisc;
            rposDependencyKindComboBox.Name = "rposDependencyKindComboBox";
            rposDependencyKindComboBox.SmallImages = this.ilMisc;
            // 
            // ilMisc
            // 
            this.ilMisc.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilMisc.ImageStream")));
            this.ilMisc.TransparentColor = System.Drawing.Color.Transparent;
            this.ilMisc.Images.SetKeyName(0, "double_right.ico");
            this.ilMisc.Images.SetKeyName(1, "double_left.ico");
            this.ilMisc.Images.SetKeyName(2, "right.ico");
            this.ilMisc.Images.SetKeyName(3, "left.ico");
            this.ilMisc.Images.SetKeyName(4, "0570-UsesDependency.png");
            this.ilMisc.Images.SetKeyName(5, "0569-UsedByDependency.png");
            this.ilMisc.Images.SetKeyName(6, "green_check.ico");
            this.ilMisc.Images.SetKeyName(7, "red_check.ico");
            this.ilMisc.Images.SetKeyName(8, "migratestat.png");
            this.ilMisc.Images.SetKeyName(9, "runstat.png");
            this.ilMisc.Images.SetKeyName(10, "no_runstat.png");
            // 
            // gcHasData
            // 
            resources.ApplyResources(gcHasData = new DevExpress.XtraGrid.Columns.GridColumn(), "gcHasData");
            gcHasData.FieldName = "HasData";
            gcHasData.Name = "gcHasData";
            gcHasData.OptionsColumn.AllowEdit = false;
            gcHasData.OptionsColumn.FixedWidth = true;
            gcHasData.OptionsColumn.ReadOnly = true;
            gcHasData.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcTableType
            // 
            resources.ApplyResources(gcTableType = new DevExpress.XtraGrid.Columns.GridColumn(), "gcTableType");
            gcTableType.ColumnEdit = this.repositoryItemTextEdit3;
            gcTableType.FieldName = "DisplayTableType";
            gcTableType.Name = "gcTableType";
            gcTableType.OptionsColumn.AllowEdit = false;
            gcTableType.OptionsColumn.ReadOnly = true;
            gcTableType.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // repositoryItemTextEdit3
            // 
            this.repositoryItemTextEdit3.Name = "repositoryItemTextEdit3";
            // 
            // gcPreview
            // 
            this.gcPreview.AllowDrop = true;
            resources.ApplyResources(this.gcPreview, "gcPreview");
            // 
            // gcPreview.EmbeddedNavigator
            // 
            ((System.Windows.Forms.Control)this.gcPreview.EmbeddedNavigator).Margin = ((System.Windows.Forms.Padding)(resources.GetObject("gcPreview.EmbeddedNavigator.Margin")));
            this.gcPreview.MainView = this.gvPreview;
            this.gcPreview.Name = "gcPreview";
            this.gcPreview.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit1,
            this.repositoryItemCheckEdit1,
            this.repositoryItemPictureEdit1,
            this.repositoryItemTextEdit2,
            this.repositoryItemTextEdit3,
            this.repositoryItemPictureEdit2,
            this.rposTypeComboBox,
            rposDependencyKindComboBox,
            this.repStatistics});
            this.gcPreview.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvPreview});
            this.gcPreview.Load += new System.EventHandler(this.gcPreview_Load);
            this.gcPreview.VisibleChanged += new System.EventHandler(this.gcPreview_VisibleChanged);
            this.gcPreview.DragDrop += new System.Windows.Forms.DragEventHandler(this.gcPreview_DragDrop);
            this.gcPreview.DragEnter += new System.Windows.Forms.DragEventHandler(this.gcPreview_DragEnter);
            this.gcPreview.Enter += new System.EventHandler(this.gcPreview_Validated);
            this.gcPreview.Leave += new System.EventHandler(this.gcPreview_Leave);
            this.gcPreview.Validated += new System.EventHandler(this.gcPreview_Validated);
            // 
            // gvPreview
            // 
            this.gvPreview.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcType,
            this.gcSchema,
            this.gcName,
            this.gcMigrate,
            this.gcMigrateData,
            this.gcStatistics,
            this.gcSelectedBy,
            gcHasStatistics,
            this.gcDependencyKind,
            this.gcDependentObjectName,
            gcHasData,
            gcTableType});
            this.gvPreview.CustomizationFormBounds = new System.Drawing.Rectangle(278, 307, 208, 170);
            this.gvPreview.GridControl = this.gcPreview;
            this.gvPreview.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("gvPreview.GroupSummary"))), resources.GetString("gvPreview.GroupSummary1"), ((DevExpress.XtraGrid.Columns.GridColumn)(resources.GetObject("gvPreview.GroupSummary2"))), resources.GetString("gvPreview.GroupSummary3"))});
            this.gvPreview.Name = "gvPreview";
            this.gvPreview.OptionsBehavior.CacheValuesOnRowUpdating = DevExpress.Data.CacheRowValuesMode.Disabled;
            this.gvPreview.OptionsFilter.AllowFilterEditor = false;
            this.gvPreview.OptionsNavigation.UseTabKey = false;
            this.gvPreview.OptionsSelection.MultiSelect = true;
            this.gvPreview.OptionsView.ShowFooter = true;
            this.gvPreview.OptionsView.ShowIndicator = false;
            // 
            // gcType
            // 
            resources.ApplyResources(this.gcType, "gcType");
            this.gcType.ColumnEdit = this.rposTypeComboBox;
            this.gcType.FieldName = "DisplayType";
            this.gcType.Name = "gcType";
            this.gcType.OptionsColumn.AllowEdit = false;
            this.gcType.OptionsColumn.ReadOnly = true;
            this.gcType.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("gcType.Summary"))), resources.GetString("gcType.Summary1"), resources.GetString("gcType.Summary2"))});
            // 
            // rposTypeComboBox
            // 
            this.rposTypeComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rposTypeComboBox.Buttons"))))});
            this.rposTypeComboBox.Name = "rposTypeComboBox";
            // 
            // gcSchema
            // 
            resources.ApplyResources(this.gcSchema, "gcSchema");
            this.gcSchema.ColumnEdit = this.repositoryItemTextEdit1;
            this.gcSchema.FieldName = "Schema";
            this.gcSchema.Name = "gcSchema";
            this.gcSchema.OptionsColumn.AllowEdit = false;
            // 
            // repositoryItemTextEdit1
            // 
            resources.ApplyResources(this.repositoryItemTextEdit1, "repositoryItemTextEdit1");
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            this.repositoryItemTextEdit1.ValidateOnEnterKey = true;
            // 
            // gcName
            // 
            resources.ApplyResources(this.gcName, "gcName");
            this.gcName.ColumnEdit = this.repositoryItemTextEdit1;
            this.gcName.FieldName = "Name";
            this.gcName.Name = "gcName";
            this.gcName.OptionsColumn.AllowEdit = false;
            // 
            // gcMigrate
            // 
            resources.ApplyResources(this.gcMigrate, "gcMigrate");
            this.gcMigrate.ColumnEdit = this.repositoryItemCheckEdit1;
            this.gcMigrate.FieldName = "MigrateStructure";
            this.gcMigrate.Name = "gcMigrate";
            // 
            // repositoryItemCheckEdit1
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit1, "repositoryItemCheckEdit1");
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // gcMigrateData
            // 
            resources.ApplyResources(this.gcMigrateData, "gcMigrateData");
            this.gcMigrateData.ColumnEdit = this.repositoryItemCheckEdit1;
            this.gcMigrateData.FieldName = "MigrateData";
            this.gcMigrateData.Name = "gcMigrateData";
            this.gcMigrateData.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            // 
            // gcStatistics
            // 
            resources.ApplyResources(this.gcStatistics, "gcStatistics");
            this.gcStatistics.ColumnEdit = this.repStatistics;
            this.gcStatistics.FieldName = "Statistics";
            this.gcStatistics.Name = "gcStatistics";
            this.gcStatistics.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.gcStatistics.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            // 
            // repStatistics
            // 
            this.repStatistics.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repStatistics.Buttons"))))});
            this.repStatistics.CycleOnDblClick = false;
            this.repStatistics.LookAndFeel.UseDefaultLookAndFeel = false;
            this.repStatistics.Name = "repStatistics";
            this.repStatistics.SmallImages = this.ilMisc;
            // 
            // gcSelectedBy
            // 
            resources.ApplyResources(this.gcSelectedBy, "gcSelectedBy");
            this.gcSelectedBy.ColumnEdit = this.repositoryItemTextEdit1;
            this.gcSelectedBy.FieldName = "SelectedByUser";
            this.gcSelectedBy.Name = "gcSelectedBy";
            this.gcSelectedBy.OptionsColumn.AllowEdit = false;
            // 
            // gcDependencyKind
            // 
            resources.ApplyResources(this.gcDependencyKind, "gcDependencyKind");
            this.gcDependencyKind.ColumnEdit = rposDependencyKindComboBox;
            this.gcDependencyKind.FieldName = "DependencyKind";
            this.gcDependencyKind.Name = "gcDependencyKind";
            this.gcDependencyKind.OptionsColumn.AllowEdit = false;
            // 
            // gcDependentObjectName
            // 
            resources.ApplyResources(this.gcDependentObjectName, "gcDependentObjectName");
            this.gcDependentObjectName.ColumnEdit = this.repositoryItemTextEdit2;
            this.gcDependentObjectName.FieldName = "DependentObjectDisplayName";
            this.gcDependentObjectName.Name = "gcDependentObjectName";
            this.gcDependentObjectName.OptionsColumn.AllowEdit = false;
            this.gcDependentObjectName.OptionsColumn.ReadOnly = true;
            // 
            // repositoryItemTextEdit2
            // 
            this.repositoryItemTextEdit2.AllowFocused = false;
            resources.ApplyResources(this.repositoryItemTextEdit2, "repositoryItemTextEdit2");
            this.repositoryItemTextEdit2.Name = "repositoryItemTextEdit2";
            this.repositoryItemTextEdit2.ReadOnly = true;
            // 
            // repositoryItemPictureEdit1
            // 
            this.repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
            this.repositoryItemPictureEdit1.ZoomAccelerationFactor = 1D;
            // 
            // repositoryItemPictureEdit2
            // 
            this.repositoryItemPictureEdit2.AllowFocused = false;
            this.repositoryItemPictureEdit2.Name = "repositoryItemPictureEdit2";
            resources.ApplyResources(this.repositoryItemPictureEdit2, "repositoryItemPictureEdit2");
            this.repositoryItemPictureEdit2.ReadOnly = true;
            this.repositoryItemPictureEdit2.ZoomAccelerationFactor = 1D;
            // 
            // pcOptions
            // 
            this.pcOptions.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pcOptions.Controls.Add(this.pcBin);
            this.pcOptions.Controls.Add(this.pcRightButtons);
            this.pcOptions.Controls.Add(this.pcMiddleButtons);
            this.pcOptions.Controls.Add(this.pcLeftButtons);
            resources.ApplyResources(this.pcOptions, "pcOptions");
            this.pcOptions.Name = "pcOptions";
            // 
            // pcBin
            // 
            this.pcBin.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pcBin.Controls.Add(this.pbBin);
            resources.ApplyResources(this.pcBin, "pcBin");
            this.pcBin.Name = "pcBin";
            // 
            // pbBin
            // 
            resources.ApplyResources(this.pbBin, "pbBin");
            this.pbBin.Image = global::DorleRia.General.UI.Properties.Resources.mac_user_trash;
            this.pbBin.Name = "pbBin";
            this.pbBin.TabStop = false;
            // 
            // pcRightButtons
            // 
            resources.ApplyResources(this.pcRightButtons, "pcRightButtons");
            this.pcRightButtons.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pcRightButtons.Controls.Add(this.ceAllowDropTarget);
            this.pcRightButtons.Controls.Add(this.cePreserveData);
            this.pcRightButtons.Controls.Add(this.cePreservePermissions);
            this.pcRightButtons.Name = "pcRightButtons";
            // 
            // ceAllowDropTarget
            // 
            resources.ApplyResources(this.ceAllowDropTarget, "ceAllowDropTarget");
            this.ceAllowDropTarget.Name = "ceAllowDropTarget";
            this.ceAllowDropTarget.Properties.Caption = resources.GetString("ceAllowDropTarget.Properties.Caption");
            // 
            // cePreserveData
            // 
            resources.ApplyResources(this.cePreserveData, "cePreserveData");
            this.cePreserveData.Name = "cePreserveData";
            this.cePreserveData.Properties.Caption = resources.GetString("cePreserveData.Properties.Caption");
            // 
            // cePreservePermissions
            // 
            resources.ApplyResources(this.cePreservePermissions, "cePreservePermissions");
            this.cePreservePermissions.Name = "cePreservePermissions";
            this.cePreservePermissions.Properties.Caption = resources.GetString("cePreservePermissions.Properties.Caption");
            // 
            // pcMiddleButtons
            // 
            resources.ApplyResources(this.pcMiddleButtons, "pcMiddleButtons");
            this.pcMiddleButtons.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pcMiddleButtons.Controls.Add(this.ceForceDrop);
            this.pcMiddleButtons.Controls.Add(this.ceMigratePermissions);
            this.pcMiddleButtons.Controls.Add(this.ceReplaceExistingData);
            this.pcMiddleButtons.Name = "pcMiddleButtons";
            // 
            // ceForceDrop
            // 
            resources.ApplyResources(this.ceForceDrop, "ceForceDrop");
            this.ceForceDrop.Name = "ceForceDrop";
            this.ceForceDrop.Properties.Caption = resources.GetString("ceForceDrop.Properties.Caption");
            // 
            // ceMigratePermissions
            // 
            resources.ApplyResources(this.ceMigratePermissions, "ceMigratePermissions");
            this.ceMigratePermissions.Name = "ceMigratePermissions";
            this.ceMigratePermissions.Properties.Caption = resources.GetString("ceMigratePermissions.Properties.Caption");
            // 
            // ceReplaceExistingData
            // 
            resources.ApplyResources(this.ceReplaceExistingData, "ceReplaceExistingData");
            this.ceReplaceExistingData.Name = "ceReplaceExistingData";
            this.ceReplaceExistingData.Properties.Caption = resources.GetString("ceReplaceExistingData.Properties.Caption");
            // 
            // pcLeftButtons
            // 
            resources.ApplyResources(this.pcLeftButtons, "pcLeftButtons");
            this.pcLeftButtons.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pcLeftButtons.Controls.Add(this.ceIncludeRefTo_Uses);
            this.pcLeftButtons.Controls.Add(this.ceFormatBody);
            this.pcLeftButtons.Controls.Add(this.ceMultiple);
            this.pcLeftButtons.Controls.Add(this.ceIncludeRefBy_UsedBy);
            this.pcLeftButtons.Name = "pcLeftButtons";
            // 
            // ceIncludeRefTo_Uses
            // 
            resources.ApplyResources(this.ceIncludeRefTo_Uses, "ceIncludeRefTo_Uses");
            this.ceIncludeRefTo_Uses.Name = "ceIncludeRefTo_Uses";
            this.ceIncludeRefTo_Uses.Properties.Caption = resources.GetString("ceIncludeRefTo_Uses.Properties.Caption");
            this.ceIncludeRefTo_Uses.CheckedChanged += new System.EventHandler(this.ceIncludeRefTo_Uses_CheckedChanged);
            // 
            // ceMultiple
            // 
            resources.ApplyResources(this.ceMultiple, "ceMultiple");
            this.ceMultiple.Name = "ceMultiple";
            this.ceMultiple.Properties.Caption = resources.GetString("ceMultiple.Properties.Caption");
            this.ceMultiple.CheckedChanged += new System.EventHandler(this.ceMultiple_CheckedChanged);
            // 
            // ceIncludeRefBy_UsedBy
            // 
            resources.ApplyResources(this.ceIncludeRefBy_UsedBy, "ceIncludeRefBy_UsedBy");
            this.ceIncludeRefBy_UsedBy.Name = "ceIncludeRefBy_UsedBy";
            this.ceIncludeRefBy_UsedBy.Properties.Caption = resources.GetString("ceIncludeRefBy_UsedBy.Properties.Caption");
            this.ceIncludeRefBy_UsedBy.CheckedChanged += new System.EventHandler(this.ceIncludeRefBy_UsedBy_CheckedChanged);
            // 
            // ceFormatBody
            // 
            resources.ApplyResources(this.ceFormatBody, "ceFormatBody");
            this.ceFormatBody.Name = "ceFormatBody";
            this.ceFormatBody.Properties.Caption = resources.GetString("checkEdit1.Properties.Caption");
            // 
            // MigrationReviewCtrl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.gcPreview);
            this.Controls.Add(this.pcOptions);
            this.MinimumSize = new System.Drawing.Size(1028, 429);
            this.Name = "MigrationReviewCtrl";
            ((System.ComponentModel.ISupportInitialize)(rposDependencyKindComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcPreview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvPreview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rposTypeComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repStatistics)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcOptions)).EndInit();
            this.pcOptions.ResumeLayout(false);
            this.pcOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pcBin)).EndInit();
            this.pcBin.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbBin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcRightButtons)).EndInit();
            this.pcRightButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ceAllowDropTarget.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cePreserveData.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cePreservePermissions.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcMiddleButtons)).EndInit();
            this.pcMiddleButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ceForceDrop.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceMigratePermissions.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceReplaceExistingData.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcLeftButtons)).EndInit();
            this.pcLeftButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ceIncludeRefTo_Uses.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceMultiple.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceIncludeRefBy_UsedBy.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceFormatBody.Properties)).EndInit();
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Additional initialize of components
        /// </summary>
        private void MyInitializeComponent()
        {
            repStatistics.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
                new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Skip", MigrateStatiscticType.Skip, 10),
                new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Migrate", MigrateStatiscticType.Migrate, 8),
                new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Run", MigrateStatiscticType.Run, 9)});
            ToadGridAppearanceService.RegisterGridControl(gcPreview);
            gvPreview.CustomDrawCell += new RowCellCustomDrawEventHandler(gvPreview_CustomDrawCell);
            gvPreview.CustomRowCellEdit += new CustomRowCellEditEventHandler(gvPreview_CustomRowCellEdit);
            gvPreview.CustomDrawEmptyForeground += new CustomDrawEventHandler(gvPreview_CustomDrawEmptyForeground);
            gvPreview.KeyDown += new KeyEventHandler(gvPreview_KeyDown);
            gcPreview.MouseMove += new MouseEventHandler(gcPreview_MouseMove);
            gcPreview.QueryContinueDrag += new QueryContinueDragEventHandler(gcPreview_QueryContinueDrag);
            pcBin.AllowDrop = true;
            pcBin.DragOver += new DragEventHandler(pcBin_DragOver);
            pcBin.DragDrop += new DragEventHandler(pcBin_DragDrop);
            repositoryItemCheckEdit1.CheckedChanged += new EventHandler(repositoryItemCheckEdit1_CheckedChanged);
            gvPreview.PopupMenuShowing += new PopupMenuShowingEventHandler(gvPreview_PopupMenuShowing);
            gcStatistics.View.CustomColumnSort += new CustomColumnSortEventHandler(View_CustomColumnSort);

            gvPreview.CellValueChanging += new CellValueChangedEventHandler(View_CellValueChanging);
            gcSchema.SummaryItem.SummaryType = gcType.SummaryItem.SummaryType = gcName.SummaryItem.SummaryType = gcMigrate.SummaryItem.SummaryType = gcSelectedBy.SummaryItem.SummaryType = gcStatistics.SummaryItem.SummaryType = gcMigrateData.SummaryItem.SummaryType = SummaryItemType.Custom;
            gvPreview.CustomSummaryCalculate += new CustomSummaryEventHandler(gvPreview_CustomSummaryCalculate);
            bw = new BackgroundWorker { WorkerSupportsCancellation = true };
            bw.DoWork += bw_DoWork;
            bw.RunWorkerCompleted += bw_RunWorkerCompleted;
        }

        /// <summary>
        /// A left-button move over a row cell starts a drag of the selected rows. Only rows whose
        /// KeyObject is in FilterComponent.SelectedItems are packed into the payload, so rows that
        /// are not in that list cannot be dragged to the bin.
        /// </summary>
        void gcPreview_MouseMove(object sender, MouseEventArgs e)
        {
            GridHitInfo info = gvPreview.CalcHitInfo(e.Location);
            if ((e.Button == MouseButtons.Left) && info.InRowCell)
            {
                var nodeMigrationInfoList = new List<INodeMigrationInfo>();
                // GetSelectedRows returns row handles, and GetRow maps each handle to the bound
                // INodeMigrationInfo object.
                foreach (int rowIndex in gvPreview.GetSelectedRows())
                {
                    var nmi = (INodeMigrationInfo)gvPreview.GetRow(rowIndex);
                    if (FilterComponent.SelectedItems.Contains(nmi.KeyObject))
                        nodeMigrationInfoList.Add(nmi);
                }
                // DoDragDrop is called only when at least one row qualifies. It blocks until the
                // drag ends, and during that time gcPreview_QueryContinueDrag shows or hides the
                // bin.
                if (nodeMigrationInfoList.Count > 0)
                    gcPreview.DoDragDrop(nodeMigrationInfoList, DragDropEffects.Move);
            }
        }

        /// <summary>
        /// Handles a drop on the bin. The key of each dragged row is removed from the filter
        /// selection and the row is removed from the grid list, then the preview is rebuilt from
        /// the reduced selection.
        /// </summary>
        private void pcBin_DragDrop(object sender, DragEventArgs e)
        {
            List<INodeMigrationInfo> dataSource = (List<INodeMigrationInfo>)e.Data.GetData(typeof(List<INodeMigrationInfo>));
            if (DataSource == null)
                DataSource = new List<INodeMigrationInfo>();
            // The payload is the list that gcPreview_MouseMove built, so each item here is a row
            // object from the current data source.
            foreach (INodeMigrationInfo nmi in (List<INodeMigrationInfo>)e.Data.GetData(typeof(List<INodeMigrationInfo>)))
            {
                FilterComponent.SelectedItems.Remove(nmi.KeyObject);
                DataSource.Remove(nmi);
            }
            // RefreshDataSource repaints the grid without the removed rows straight away.
            // RefreshPreviewGrid then asks the worker for a new preview based on the smaller
            // selection.
            gcPreview.RefreshDataSource();
            RefreshPreviewGrid();
            // When several rows are still selected after the removal, all of them are unselected
            // and the grid takes focus back, so the old multi-selection does not carry into the
            // next drag.
            if (gvPreview.GetSelectedRows().Count() > 1)
            {
                foreach (int rowIndex in gvPreview.GetSelectedRows())
                {
                    gvPreview.UnselectRow(rowIndex);
                }
                gvPreview.Focus();
            }
        }

        /// <summary>
        /// The bin accepts a Move only for a List&lt;INodeMigrationInfo&gt; payload, so other
        /// dragged data gets no drop effect here.
        /// </summary>
        private void pcBin_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(List<INodeMigrationInfo>)))
                e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// The bin is shown only while a drag started from the grid continues. A drop or a cancel
        /// sets another DragAction, which hides the bin again.
        /// </summary>
        void gcPreview_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            if (sender == gcPreview)
            {
                if (e.Action == DragAction.Continue)
                    pcBin.Visible = true;
                else
                    pcBin.Visible = false;
            }
        }


        /// <summary>
        /// Delete removes the selected rows that were picked into the filter selection.
        /// SelectedItems.Remove returns false for rows whose key is not in the selection, and those
        /// rows stay in the grid.
        /// </summary>
        private void gvPreview_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                List<INodeMigrationInfo> removableNodeList = new List<INodeMigrationInfo>();
                foreach (int rowIndex in gvPreview.GetSelectedRows())
                {
                    var nmi = (INodeMigrationInfo)gvPreview.GetRow(rowIndex);
                    if (FilterComponent.SelectedItems.Remove(nmi.KeyObject))
                        removableNodeList.Add(nmi);
                }

                // Rows are taken out of DataSource only after the loop, so the handles returned by
                // GetSelectedRows keep pointing at the same rows while they are read.
                foreach (INodeMigrationInfo nmi in removableNodeList)
                    DataSource.Remove(nmi);

                // The grid and the preview are refreshed only when at least one row was actually
                // removed.
                if (removableNodeList.Count > 0)
                {
                    gcPreview.RefreshDataSource();
                    RefreshPreviewGrid();
                }
            }
        }

        /// <summary>
        /// Runs when a grid check box, in the Migrate or Migrate Data column, is toggled.
        /// </summary>
        void repositoryItemCheckEdit1_CheckedChanged(object sender, EventArgs e)
        {
            UpdateChecksStates();
        }

        /// <summary>
        /// Update check box states
        /// </summary>
        private void UpdateChecksStates()
        {
            // CloseEditor posts the value of the open check box editor to its row first. Without
            // it, the row just clicked would still show its old MigrateData value in the query
            // below.
            gvPreview.CloseEditor();
            // Replace existing data is enabled only while at least one row has MigrateData set,
            // and an empty list disables it. While it is disabled, IsEmtyTablesTarget reads false
            // even if the box is checked.
            bool allowReplaceExistingData = DataSource.Any(nmi => nmi.MigrateData);
            ceReplaceExistingData.Enabled = allowReplaceExistingData;
        }


        /// <summary>
        /// Draws a centered gray hint inside the grid while it has no rows.
        /// </summary>
        void gvPreview_CustomDrawEmptyForeground(object sender, CustomDrawEventArgs e)
        {
            var sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
            e.Graphics.DrawString(Global.GetString("You can Drag & Drop Source Objects here from Object Explorer"), new Font("Tahoma", 16f), new SolidBrush(Color.Gray), e.Bounds, sf);
        }

        /// <summary>
        /// Notifies the owner to re-check SelectionValidated. It is called after each counter
        /// summary is finalized and when the grid's visibility changes.
        /// </summary>
        void OnSelectionValidating()
        {
            if (SelectionValidating != null)
                SelectionValidating(this, new EventArgs());
        }

        /// <summary>
        /// Writes each new value into the row and commits it while the editor is still open, so a
        /// toggled check box updates its row and the footer summaries at once instead of when the
        /// cell is left.
        /// </summary>
        void View_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            gvPreview.SetRowCellValue(e.RowHandle, e.Column, e.Value);
            gvPreview.UpdateCurrentRow();
        }

        /// <summary>
        /// Computes custom footer summaries in three groups of field names. Text fields count
        /// distinct values, flag fields count rows that are on and store the result in the
        /// counters, and any other field counts rows.
        /// </summary>
        void gvPreview_CustomSummaryCalculate(object sender, CustomSummaryEventArgs e)
        {
            var gridSummaryItem = e.Item as GridSummaryItem;
            if (gridSummaryItem != null)
                switch (gridSummaryItem.FieldName)
                {
                    case "Schema":
                    case "Type":
                    case "DisplayName":
                        // Start creates an empty list of distinct strings, Calculate adds each new
                        // non-null value once, and Finalize formats the field name with the list
                        // size. For example, schema values A, A and B give a count of 2.
                        if (e.SummaryProcess == CustomSummaryProcess.Start)
                            e.TotalValue = new ArrayList();
                        else if (e.SummaryProcess == CustomSummaryProcess.Calculate)
                        {
                            if ((e.FieldValue != null) && (((ArrayList)e.TotalValue).IndexOf(e.FieldValue.ToString()) == -1))
                                ((ArrayList)e.TotalValue).Add(e.FieldValue.ToString());
                        }
                        else if ((e.SummaryProcess == CustomSummaryProcess.Finalize) && (e.TotalValue != null))
                            e.TotalValue = string.Format(Properties.Resources.Schema_UI_MigrationWizard_ReviewSum_Format ,
                                gridSummaryItem.FieldName, ((ArrayList)e.TotalValue).Count);
                        break;
                    case "Statistics":
                    case "MigrateStructure":
                    case "MigrateData":
                        // For Statistics a row counts when its value is not Skip, and for the two
                        // flag fields a row counts when it is true. For example, Statistics values
                        // Skip, Migrate and Run count 2, and MigrateData values true, false and
                        // true count 2.
                        if (e.SummaryProcess == CustomSummaryProcess.Start)
                            e.TotalValue = 0;
                        else if (e.SummaryProcess == CustomSummaryProcess.Calculate)
                        {
                            if (gridSummaryItem.FieldName == "Statistics")
                            {
                                if ((MigrateStatiscticType)e.FieldValue != MigrateStatiscticType.Skip)
                                    e.TotalValue = (int)e.TotalValue + 1;
                            }
                            else if ((bool)e.FieldValue)
                                e.TotalValue = (int)e.TotalValue + 1;
                        }
                        else if ((e.SummaryProcess == CustomSummaryProcess.Finalize) && (e.TotalValue != null))
                        {
                            // Each finalized count is stored in its own counter before
                            // SelectionValidating is raised, so the handler sees the new
                            // SelectionValidated value. The event fires once for each of these
                            // three columns in every summary pass.
                            if (gridSummaryItem.FieldName == "Statistics")
                                this.m_MigrateStatisticsCount = (int)e.TotalValue;
                            if (gridSummaryItem.FieldName == "MigrateStructure")
                                this.m_MigrateStructureCount = (int)e.TotalValue;
                            if (gridSummaryItem.FieldName == "MigrateData")
                                this.m_MigrateDataCount = (int)e.TotalValue;
                            this.OnSelectionValidating();
                            e.TotalValue = Properties.Resources.Schema_UI_MigrationWizard_ReviewSumChecked_Text + (e.TotalValue)?.ToString();
                        }
                        break;
                    default:
                        // Any other summary counts rows: Start sets the total to 0 when it is
                        // null, each Calculate adds 1, and Finalize puts the count text in front
                        // of the number.
                        if (e.SummaryProcess == CustomSummaryProcess.Finalize)
                        {
                            if (e.TotalValue != null)
                                e.TotalValue = Properties.Resources.Schema_UI_MigrationWizard_ReviewSumCount_Text + (e.TotalValue)?.ToString();
                        }
                        else
                            e.TotalValue = (e.TotalValue == null) ? 0 : (int)e.TotalValue + 1;
                        break;
                }
        }

        /// <summary>
        /// Custom sort for the Migrate Data and Statistics columns, whose SortMode is Custom. Each
        /// row gets a rank from the bound list, taken by its list-source index, and the ranks are
        /// compared.
        /// </summary>
        private void View_CustomColumnSort(object sender, CustomColumnSortEventArgs e)
        {
            e.Handled = true;

            var dataSource = gvPreview.GridControl.DataSource as List<INodeMigrationInfo>;
            if (dataSource != null)
            {
                INodeMigrationInfo nmi1 = dataSource[e.ListSourceRowIndex1];
                INodeMigrationInfo nmi2 = dataSource[e.ListSourceRowIndex2];

                int statusRow1 = 0, statusRow2 = 0;
                if (e.Column == gcMigrateData)
                {
                    // Migrate Data rank: 0 when HasData is true, otherwise 2 when MigrateData is
                    // true and 1 when it is false.
                    statusRow1 = nmi1.HasData ? 0 : (nmi1.MigrateData ? 2 : 1);
                    statusRow2 = nmi2.HasData ? 0 : (nmi2.MigrateData ? 2 : 1);
                }
                else
                    if (e.Column == gcStatistics)
                    {
                        // Statistics rank: 0 without statistics, otherwise 2 when
                        // MigrateStatistics is true and 1 when it is false. For example, a row
                        // migrating statistics against a row without statistics gives 2 − 0, so
                        // Result is 1.
                        statusRow1 = !nmi1.HasStatistics ? 0 : (nmi1.MigrateStatistics ? 2 : 1);
                        statusRow2 = !nmi2.HasStatistics ? 0 : (nmi2.MigrateStatistics ? 2 : 1);
                    }

                // Math.Sign turns the difference of the ranks into -1, 0 or 1.
                e.Result = Math.Sign(statusRow1 - statusRow2);
            }
        }

        /// <summary>
        /// Adds items to the column-header menu. The Migrate and Migrate Data headers get Select
        /// All and Deselect All, and the Statistics header gets Skip, Migrate and Run. Each item's
        /// Tag holds the column caption, which gvContextMenuClick compares to pick the target
        /// column.
        /// </summary>
        private void gvPreview_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (e.HitInfo.InColumn)
            {
                if (e.HitInfo.Column == gcMigrate || e.HitInfo.Column == gcMigrateData)
                {
                    // The standard first item starts a new group, which separates it from the two
                    // items inserted above it.
                    e.Menu.Items[0].BeginGroup = true;
                    var miSelectAll = new DXMenuItem(Properties.Resources.sSelectAll, gvContextMenuClick, Properties.Resources.chek.ToBitmap());
                    var miDeselectAll = new DXMenuItem(Properties.Resources.sDeselectAll, gvContextMenuClick, Properties.Resources.unchek.ToBitmap());

                    miDeselectAll.Tag = miSelectAll.Tag = e.HitInfo.Column.Caption;

                    e.Menu.Items.Insert(0, miSelectAll);
                    e.Menu.Items.Insert(1, miDeselectAll);
                    // Returning here means a click on a Migrate or Migrate Data header never
                    // reaches the Statistics branch.
                    return;
                }
            }

            if (e.HitInfo.InColumn && e.HitInfo.Column == gcStatistics)
            {
                // Uses the same image indexes, 10, 8 and 9, that MyInitializeComponent gives the
                // Skip, Migrate and Run items of the statistics combo box.
                DXMenuItem miSkip = new DXMenuItem("Skip", gvContextMenuClick, ilMisc.Images[10]);
                DXMenuItem miMigrate = new DXMenuItem("Migrate", gvContextMenuClick, ilMisc.Images[8]);
                DXMenuItem miRun = new DXMenuItem("Run", gvContextMenuClick, ilMisc.Images[9]);

                miSkip.Tag = miRun.Tag = miMigrate.Tag = e.HitInfo.Column.Caption;
                e.Menu.Items.Insert(0, miSkip);
                e.Menu.Items.Insert(1, miMigrate);
                e.Menu.Items.Insert(2, miRun);
                return;
            }
        }

        /// <summary>
        /// Applies a header menu command to every data row. The flag value is true only for the
        /// Select All caption. The Statistics items get false here but are told apart by their
        /// captions in the switch instead.
        /// </summary>
        private void gvContextMenuClick(object sender, EventArgs e)
        {
            var value = (((DXMenuItem)sender).Caption == Properties.Resources.sSelectAll);
            // Handles from 0 to DataRowCount−1 are the data rows in their current visible order,
            // so rows hidden by a filter are not changed.
            for (int i = 0; i < gvPreview.DataRowCount; i++)
            {
                if (gvPreview.IsDataRow(i))
                {
                    var nmi = (INodeMigrationInfo)gvPreview.GetRow(i);
                    var txt = (string)((DXMenuItem)sender).Tag;
                    if (txt == gcMigrate.Caption)
                    {
                        if (nmi.MigrateStructure != value)
                            nmi.MigrateStructure = value;
                        continue;
                    }

                    if (txt == gcStatistics.Caption)
                    {
                        switch (((DXMenuItem)sender).Caption)
                        {
                            // The three statistics fields are always set together: Skip clears
                            // both flags, Migrate sets only MigrateStatistics, and Run sets only
                            // RunStatistics.
                            case "Skip":
                                nmi.MigrateStatistics = false;
                                nmi.RunStatistics = false;
                                nmi.Statistics = MigrateStatiscticType.Skip;
                                break;
                            case "Migrate":
                                nmi.MigrateStatistics = true;
                                nmi.RunStatistics = false;
                                nmi.Statistics = MigrateStatiscticType.Migrate;
                                break;
                            case "Run":
                                nmi.MigrateStatistics = false;
                                nmi.RunStatistics = true;
                                nmi.Statistics = MigrateStatiscticType.Run;
                                break;
                        }
                        continue;
                    }

                    if (txt == gcMigrateData.Caption)
                    {
                        // Rows without data are skipped, so Select All on Migrate Data never turns
                        // data migration on for them.
                        if (nmi.MigrateData != value && nmi.HasData)
                            nmi.MigrateData = value;
                        continue;
                    }
                }
            }
            // The grid is refreshed so the changed flags show, and Replace existing data is
            // re-evaluated from the new MigrateData values.
            gcPreview.RefreshDataSource();
            UpdateChecksStates();
        }

        private void gvPreview_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            GridView view = sender as GridView;
            if (e.Column == this.gcSelectedBy)
            {
                bool filterSelect = true;
                e.DisplayText = filterSelect ? Properties.Resources.Schema_UI_MigrationWizard_ReviewSelectedByUserFilter_Text : Properties.Resources.Schema_UI_MigrationWizard_ReviewSelectedByUserDependency_Text;
            }
            else
                if (e.Column == this.gcStatistics)
                {
                    // A Statistics cell is marked as drawn, so it stays blank, when the hidden
                    // HasStatistics value of its row is false. The cast expects that value to be a
                    // bool.
                    if (view != null)
                    {
                        e.Handled = !(bool)view.GetRowCellValue(e.RowHandle, view.Columns["HasStatistics"]);
                    }
                }
                else if (e.Column == this.gcMigrateData)
                {
                    // A Migrate Data cell stays blank in the same way when the hidden HasData
                    // value of its row is false.
                    if (view != null)
                    {
                        e.Handled = !(bool)view.GetRowCellValue(e.RowHandle, view.Columns["HasData"]);
                    }
                }
        }

        /// <summary>
        /// Rows that lack statistics or data get the read-only, unfocusable picture editor in those
        /// columns instead of the combo box or check box, so the cell cannot be edited. A
        /// non-negative RowHandle limits this to data rows.
        /// </summary>
        private void gvPreview_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            GridView view = sender as GridView;
            if (view != null)
                if ((e.Column == gcStatistics) && (e.RowHandle >= 0) && (this.gvPreview.GetRow(e.RowHandle) != null) && (!((INodeMigrationInfo)this.gvPreview.GetRow(e.RowHandle)).HasStatistics))
                {
                    e.RepositoryItem = repositoryItemPictureEdit2;
                }
                else
                    if ((e.Column == gcMigrateData) && (e.RowHandle >= 0) && (this.gvPreview.GetRow(e.RowHandle) != null) && (!((INodeMigrationInfo)this.gvPreview.GetRow(e.RowHandle)).HasData))
                    {
                        e.RepositoryItem = repositoryItemPictureEdit2;
                    }
        }

        /// <summary>
        /// Re-raises SelectionValidating when the grid is shown or hidden, so the owner re-checks
        /// the selection.
        /// </summary>
        private void gcPreview_VisibleChanged(object sender, EventArgs e)
        {
            this.OnSelectionValidating();
        }

        private void repStatistics_Click(object sender, EventArgs e)
        {
            ImageComboBoxEdit combo = (ImageComboBoxEdit)sender;
            if (combo.Properties.Buttons.Count > 0 && ((MouseEventArgs)e).X > combo.Width - combo.Properties.Buttons[0].Width - 3)
                return;
            if (combo.SelectedIndex < combo.Properties.Items.Count - 1)
                combo.SelectedIndex++;
            else
                combo.SelectedIndex = 0;
        }
        /// <summary>
        /// Sets option value to the all grid
        /// </summary>
        public void SetOptionsValue(OptionsValue value, bool b_value)
        {
            // The cast expects the grid to be bound to a List<INodeMigrationInfo>. MigrateData is
            // set even on rows where HasData is false. For statistics only MigrateStatistics is
            // assigned, and Statistics and RunStatistics are left as they are.
            foreach (INodeMigrationInfo nmi in (List<INodeMigrationInfo>)gcPreview.DataSource)
            {
                switch (value)
                {
                    case OptionsValue.MigrateData:
                        if (nmi.MigrateData != b_value)
                            nmi.MigrateData = b_value;
                        break;
                    case OptionsValue.MigrateObjects:
                        if (nmi.MigrateStructure != b_value)
                            nmi.MigrateStructure = b_value;
                        break;
                    case OptionsValue.MigrateStatistics:
                        if (nmi.MigrateStatistics != b_value)
                            nmi.MigrateStatistics = b_value;
                        break;
                }
            }

            gcPreview.RefreshDataSource();
        }

        public void ApplyParameters(ConnectedSchemas schemas, bool isMainMode)
        {
            Cursor tmpCur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
            }
            finally
            {
                Cursor.Current = tmpCur;
            }
        }

        /// <summary>
        /// The getter binds a new empty list the first time it is read, so callers can add rows
        /// before any preview has loaded. The as-cast returns null if some other IList type was
        /// bound.
        /// </summary>
        public IList<INodeMigrationInfo> DataSource
        {
            get
            {
                if (gcPreview.DataSource == null)
                    gcPreview.DataSource = new List<INodeMigrationInfo>();  // init
                return gcPreview.DataSource as List<INodeMigrationInfo>;
            }
            set
            {
                // The setter rebinds, repaints and updates the Replace existing data state for the
                // new rows.
                gcPreview.DataSource = value;
                gcPreview.RefreshDataSource();

                UpdateChecksStates();
            }
        }

        private CNSParameters m_LinkParameters;
        /// <summary>
        /// The setter reads value.UsedBy, so a null value cannot be assigned. In MigrateDB mode the
        /// right option panel is hidden. Hiding does not change Enabled, so the getters for those
        /// boxes still report their check state.
        /// </summary>
        public CNSParameters Parameters
        {
            get
            {
                return m_LinkParameters;
            }
            set
            {
                m_LinkParameters = value;
                if (value.UsedBy.ManageMode == ManageModeInd.MigrateDB)
                {
                    this.pcRightButtons.Visible = false;
                }
            }
        }

        /// <summary>
        /// Hides all three option panels. Their check boxes keep their values and their Enabled
        /// state, so FillSettings still reads them.
        /// </summary>
        public void LimitForDDLToLiveCompareMode()
        {
            this.pcRightButtons.Visible = false;
            this.pcMiddleButtons.Visible = false;
            this.pcLeftButtons.Visible = false;
        }
        /// <summary>
        /// Saves UI settings
        /// </summary>
        public void SaveUISettings()
        {
            // Failures while saving the layout are ignored, so they never interrupt the caller.
            // Nothing is saved while no parameters are set.
            try
            {
                if (m_LinkParameters != null)
                    gvPreview.SaveLayoutToXml(m_LinkParameters.Options.UserFolder + Path.DirectorySeparatorChar + UI_SETTINGS_FILE);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Loads UI settings
        /// </summary>
        public void LoadUISettings()
        {
            // The layout is restored only when the file exists, and failures while restoring are
            // ignored.
            try
            {
                if (m_LinkParameters != null)
                    if (File.Exists(m_LinkParameters.Options.UserFolder + Path.DirectorySeparatorChar + UI_SETTINGS_FILE))
                        gvPreview.RestoreLayoutFromXml(m_LinkParameters.Options.UserFolder + Path.DirectorySeparatorChar + UI_SETTINGS_FILE);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Fills the object that contains all migration setting or fills it back to this page 
        /// </summary>
        /// <param name="fromUI">
        /// if is true fills the settings object  else fills this page  </param>
        public void FillSettings(bool fromUI)
        {
            // With fromUI true, the check boxes are written into PLSettings and the filter
            // component. bw_DoWork runs this at the start of every preview refresh, so the filter
            // component builds its list from the current options. IsNoBackupandRestore is always
            // written as true.
            if (fromUI)
            {
                Parameters.PLSettings.SetOption(PlOptionIdx.IsReserve, IsReserve);
                Parameters.PLSettings.SetOption(PlOptionIdx.AllowDropTarget, AllowDropTargetObjects);
                Parameters.PLSettings.SetOption(PlOptionIdx.ForseDrop, IsForceDrop);
                Parameters.PLSettings.SetOption(PlOptionIdx.IsEmtyTableTarget, IsEmtyTablesTarget);
                Parameters.PLSettings.SetOption(PlOptionIdx.IsNoBackupandRestore, true);
                Parameters.PLSettings.SetOption(PlOptionIdx.IsMigratePermiscions, MigratePermissions);
                Parameters.PLSettings.SetOption(PlOptionIdx.IsPreservePermissions, PreservePermissions);
                Parameters.PLSettings.SetOption(PlOptionIdx.DB2TestPath, Db2TestPath);
                Parameters.PLSettings.SetOption(PlOptionIdx.FormatBody, FormatBody);
                if (FilterComponent != null)
                {
                    // Maps the two dependency boxes to one value: both checked give
                    // RefToAndRefByExtension, Uses alone gives RefToExstension, UsedBy alone gives
                    // RefByExtension, and neither gives NoneExtension.
                    if (Uses && UsedBy)
                        this.FilterComponent.DependenciesKind = ReferencesKindInd.RefToAndRefByExtension;
                    else
                        if (Uses)
                            this.FilterComponent.DependenciesKind = ReferencesKindInd.RefToExstension;
                        else
                            if (UsedBy)
                                this.FilterComponent.DependenciesKind = ReferencesKindInd.RefByExtension;
                            else
                                this.FilterComponent.DependenciesKind = ReferencesKindInd.NoneExtension;

                    this.FilterComponent.Multiple = Multiple;
                }
            }
            else
            {
                // With fromUI false, the check boxes are loaded back. FormatBody is written but
                // not read back here.
                IsReserve = Parameters.PLSettings.GetBoolean(PlOptionIdx.IsReserve);
                AllowDropTargetObjects = Parameters.PLSettings.GetBoolean(PlOptionIdx.AllowDropTarget);
                IsForceDrop = Parameters.PLSettings.GetBoolean(PlOptionIdx.ForseDrop);
                IsEmtyTablesTarget = Parameters.PLSettings.GetBoolean(PlOptionIdx.IsEmtyTableTarget);

                // The dependency boxes are derived from the flag bits of the filter component's
                // DependenciesKind, and only when a source server and its filter component exist.
                // Setting them raises their CheckedChanged handlers, which start a preview
                // refresh.
                if ((this.Parameters.SourceServer != null) && (this.FilterComponent != null))
                {
                    Uses = ((this.FilterComponent.DependenciesKind & ReferencesKindInd.Uses) > 0);
                    UsedBy = ((this.FilterComponent.DependenciesKind & ReferencesKindInd.UsedBy) > 0);
                    Multiple = this.FilterComponent.Multiple;
                }

                MigratePermissions = Parameters.PLSettings.GetBoolean(PlOptionIdx.IsMigratePermiscions);
                PreservePermissions = Parameters.PLSettings.GetBoolean(PlOptionIdx.IsPreservePermissions);
                CheckOptions();
            }
        }

        public void CheckOptions()
        {
        }

        /// <summary>
        /// Like most option getters below, this one returns true only when the box is both checked
        /// and enabled, so a disabled box reads false whatever its mark. The setter changes only
        /// the check mark.
        /// </summary>
        public bool IsReserve
        {
            get
            {
                return (this.cePreserveData.Checked && this.cePreserveData.Enabled);
            }
            set
            {
                this.cePreserveData.Checked = value;
            }
        }

        public bool IsForceDrop
        {
            get
            {
                return (this.ceForceDrop.Checked && this.ceForceDrop.Enabled);
            }
            set
            {
                this.ceForceDrop.Checked = value;
            }
        }

        public bool AllowDropTargetObjects
        {
            get
            {
                return (this.ceAllowDropTarget.Checked && this.ceAllowDropTarget.Enabled);
            }
            set
            {
                this.ceAllowDropTarget.Checked = value;
            }
        }

        /// <summary>
        /// ceReplaceExistingData is enabled only while some row migrates data (see
        /// UpdateChecksStates), so this option reads false whenever no row has MigrateData set.
        /// </summary>
        public bool IsEmtyTablesTarget
        {
            get
            {
                return (this.ceReplaceExistingData.Checked && this.ceReplaceExistingData.Enabled);
            }
            set
            {
                this.ceReplaceExistingData.Checked = value;
            }
        }

        public bool MigratePermissions
        {
            get
            {
                return (this.ceMigratePermissions.Checked && this.ceMigratePermissions.Enabled);
            }
            set
            {
                this.ceMigratePermissions.Checked = value;
            }
        }

        public bool PreservePermissions
        {
            get
            {
                return (this.cePreservePermissions.Checked && this.cePreservePermissions.Enabled);
            }
            set
            {
                this.cePreservePermissions.Checked = value;
            }
        }

        public string Db2TestPath
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public bool Uses
        {
            get
            {
                return (this.ceIncludeRefTo_Uses.Checked && this.ceIncludeRefTo_Uses.Enabled);
            }
            set
            {
                this.ceIncludeRefTo_Uses.Checked = value;
            }
        }

        public bool UsedBy
        {
            get
            {
                return (this.ceIncludeRefBy_UsedBy.Checked && this.ceIncludeRefBy_UsedBy.Enabled);
            }
            set
            {
                this.ceIncludeRefBy_UsedBy.Checked = value;
            }
        }

        /// <summary>
        /// Unlike the other options, Multiple ignores Enabled and returns the check mark alone.
        /// </summary>
        public bool Multiple
        {
            get
            {
                return this.ceMultiple.Checked;
            }
            set
            {
                this.ceMultiple.Checked = value;
            }
        }

        public bool FormatBody
        {
            get
            {
                return (this.ceFormatBody.Checked && this.ceFormatBody.Enabled);
            }
            set
            {
                this.ceFormatBody.Checked = value;
            }
        }

        /// <summary>
        /// True when any of the three summary counters is above zero. For example, 0 structures, 0
        /// data and 1 statistics row give true. The counters change only when the footer summaries
        /// are recalculated.
        /// </summary>
        public bool SelectionValidated
        {
            get { return (m_MigrateStatisticsCount + m_MigrateStructureCount + m_MigrateDataCount > 0); }
        }

        /// <summary>
        /// Assigning this property replaces the handler rather than adding one, so the control has
        /// at most one listener.
        /// </summary>
        public EventHandler SelectionValidating
        {
            get { return m_SelectionValidating; }
            set { m_SelectionValidating = value; }
        }
        /// <summary>
        /// Prepare list of types that is used in combo box in column of DB
        /// </summary>
        /// <param name="listDBObjectList">List of each DB Object types</param>
        public void PrepareComboTypeItems(IList listDBObjectList)
        {
            // A null list leaves the existing type items and images as they are.
            if (listDBObjectList == null)
                return;
            this.rposTypeComboBox.Items.Clear();
            // The image list is created once and shared by the grid and the type combo box. Later
            // calls clear its images, so the new icons are numbered from 0 again.
            if (m_ImageList == null)
            {
                m_ImageList = new ImageList();
                this.gvPreview.Images = m_ImageList;
                this.rposTypeComboBox.SmallImages = m_ImageList;
                this.rposTypeComboBox.LargeImages = m_ImageList;
            }
            else
            {
                this.m_ImageList.Images.Clear();
            }
            int icTableIndex = -1;
            ImageComboBoxItem item;
            foreach (SQLObjectItem objInfo in listDBObjectList)
            {
                // Each object type gets an item with its name, and its icon is appended so the
                // item's image index is the position of that icon.
                item = new ImageComboBoxItem(objInfo.Name);
                m_ImageList.Images.Add(objInfo.Icon);
                item.ImageIndex = m_ImageList.Images.Count - 1;

                // Remembers the table icon's index so the table subtypes added below can reuse it.
                // If no entry is a table, the index stays -1.
                if (objInfo.ObjectType == SQLObject.Table)
                    icTableIndex = item.ImageIndex;
                this.rposTypeComboBox.Items.Add(item);
            }
            string sCaption = null;

            // Every ActionObjectType for which FilterNodeInfo.GetDisplayType gives a table caption
            // adds one more item with that caption and the table icon.
            foreach (ActionObjectType objET in (ActionObjectType[])Enum.GetValues(typeof(ActionObjectType)))
            {
                if (FilterNodeInfo.GetDisplayType(SQLObject.Table, objET, out sCaption))
                {
                    item = new ImageComboBoxItem(sCaption, icTableIndex);
                    this.rposTypeComboBox.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Attached to both Enter and Validated, so the grid repaints from its data source whenever
        /// it gains focus or finishes validating.
        /// </summary>
        private void gcPreview_Validated(object sender, EventArgs e)
        {
            gcPreview.RefreshDataSource();
        }

        private void gcPreview_Load(object sender, EventArgs e)
        {
            // Restores the grid layout from "ReviewGrid.xml", appended directly to UserFolder.
            // Errors are passed to Options.DoRaiseException instead of being ignored.
            if (this.Parameters != null)
            {
                string fileGridName = this.Parameters.Options.UserFolder + "ReviewGrid.xml";
                if (File.Exists(fileGridName))
                {
                    try
                    {
                        gcPreview.MainView.RestoreLayoutFromXml(fileGridName);
                    }
                    catch (Exception ex)
                    {
                        this.Parameters.Options.DoRaiseException(this, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Saves the layout to the same "ReviewGrid.xml" path each time focus leaves the grid, and
        /// reports errors through Options.DoRaiseException.
        /// </summary>
        private void gcPreview_Leave(object sender, EventArgs e)
        {
            try
            {
                this.gcPreview.MainView.SaveLayoutToXml(this.Parameters.Options.UserFolder + "ReviewGrid.xml");
            }
            catch (Exception ex)
            {
                this.Parameters.Options.DoRaiseException(this, ex);
            }
        }

        /// <summary>
        /// Toggling a dependency or Multiple option rebuilds the preview, because the filter
        /// component's result depends on these options.
        /// </summary>
        private void ceIncludeRefTo_Uses_CheckedChanged(object sender, EventArgs e)
        {
            RefreshPreviewGrid();
        }

        /// <summary>
        /// Reload the list with objects for migration 
        /// </summary>
        public void RefreshPreviewGrid()
        {
            // While the worker is busy, the first call cancels it and sets the queued flag. Later
            // calls only find the flag already set, so any number of requests during one run lead
            // to a single restart from bw_RunWorkerCompleted.
            if (bw.IsBusy)
            {
                if (!refreshGridIsEnqueued)
                {
                    bw.CancelAsync();
                    refreshGridIsEnqueued = true;
                }
            }
            else
            {
                // Back and Next are disabled and the grid becomes read-only until the worker
                // finishes, so the user cannot leave the page or edit rows that are about to be
                // replaced.
                this.WizardControl.SetButtonEnabled(WizardButtonType.Back, false);
                this.WizardControl.SetButtonEnabled(WizardButtonType.Next, false);
                this.gvPreview.OptionsBehavior.Editable = false;
                // Newly selected ids that have no row yet get a placeholder FilterNodeInfo, so
                // they show at once. The whole list is replaced by the worker's result when it
                // completes.
                foreach (var nodeId in FilterComponent.SelectedItems)
                {
                    if (!DataSource.Any(nmi => nmi.KeyObject == nodeId))
                        DataSource.Add(new FilterNodeInfo(this.Parameters.SourceServer.DBType, nodeId));
                }
                
                gcPreview.RefreshDataSource();


                // The progress panel stays visible until the completion handler hides it.
                this.WizardControl.ProgressPanel.Show();
                bw.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Sets the filter component's IsAbortingLoad flag, and does nothing when there is no
        /// filter component.
        /// </summary>
        public void SetAbortLoading()
        {
            if (this.FilterComponent != null)
                this.FilterComponent.IsAbortingLoad = true;
        }

        private WizardControlSC WizardControl
        {
            get
            {
                try
                {
                    if (this.Parent == null)
                        return null;

                    // The wizard control is taken as the fourth ancestor. A missing intermediate
                    // parent raises NullReferenceException, which is caught and turned into null.
                    return ((WizardControlSC)this.Parent.Parent.Parent.Parent);
                }
                catch (NullReferenceException)
                {
                    return null;
                }
            }
        }

        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A cancelled run restarts only if a refresh was queued, and the flag is cleared first
            // so the new run starts with a clean state. A cancel with nothing queued, such as the
            // one from Dispose, leaves the wizard buttons and the grid as they are.
            if (e.Cancelled)   // background aborted 
            {
                if (refreshGridIsEnqueued)
                {
                    refreshGridIsEnqueued = false;
                    RefreshPreviewGrid();
                }
            }
            else
            {
                // A completed run needs both the wizard control and its WizardDocumentForm parent.
                // Without them it returns early, leaving the buttons disabled and the grid
                // read-only.
                WizardControlSC wizardCtrl = this.WizardControl;
                if (wizardCtrl == null)
                {
                    return;
                }

                var wizardForm = wizardCtrl.Parent as WizardDocumentForm;
                if (wizardForm == null)
                {
                    return;
                }

                wizardCtrl.SetButtonEnabled(WizardButtonType.Back, true);
                this.gvPreview.OptionsBehavior.Editable = true;
                if (this.Parent == null)
                    return;

                wizardCtrl.ProgressPanel.Hide();

                try
                {
                    // If the worker threw, reading e.Result rethrows the error. GetBaseException
                    // unwraps it so the original exception is reported, and the previous rows stay
                    // bound.
                    this.DataSource = (IList<INodeMigrationInfo>)e.Result;
                }
                catch (Exception ex)
                {
                    Quest.Toad.Notification.NotificationManager.Exception(this, ex.GetBaseException());
                }

                // Next is re-enabled only when the preview produced at least one row.
                if (this.DataSource.Count > 0)
                    wizardCtrl.SetButtonEnabled(WizardButtonType.Next, true);

                wizardForm.CanSaveFile = wizardForm.CanSaveFileAs = true;
            }
        }

        /// <summary>
        /// Created in MyInitializeComponent with cancellation support. DoWork and
        /// RunWorkerCompleted are attached there.
        /// </summary>
        BackgroundWorker bw;
        private PictureBox pbBin;
        private PanelControl pcBin;
        private CheckEdit ceAllowDropTarget;
        private CheckEdit ceFormatBody;
        /// <summary>
        /// Set when a refresh was requested while the worker was busy, and cleared by the
        /// completion handler right before it starts the queued run.
        /// </summary>
        private bool refreshGridIsEnqueued;

        /// <summary>
        /// Runs off the UI thread in four steps: push the options into the filter component,
        /// connect the source server, refresh the filter list, and build the preview list.
        /// CancellationPending is checked after each step, and a cancel after the last step
        /// discards the result already stored in e.Result.
        /// </summary>
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            FillSettings(true);
            if (bw.CancellationPending)
            {
                e.Cancel = true;
                return;
            }
            this.Parameters.SourceServer.Connection.Connect();
            if (bw.CancellationPending)
            {
                e.Cancel = true;
                return;
            }
            FilterComponent.RefreshList();
            if (bw.CancellationPending)
            {
                e.Cancel = true;
                return;
            }
           
            e.Result = this.FilterComponent.GetIDsListPreview();
            if (bw.CancellationPending)
            {
                e.Cancel = true;
                return;
            }
        }

        private void ceIncludeRefBy_UsedBy_CheckedChanged(object sender, EventArgs e)
        {
            RefreshPreviewGrid();
        }

        private void ceMultiple_CheckedChanged(object sender, EventArgs e)
        {
            RefreshPreviewGrid();
        }

        /// <summary>
        /// Items dragged from the object tree are accepted as Copy only when the source server's
        /// connection parameters equal those of the first item's connection. A single item must
        /// also be supported, while several items are accepted without checking each one here.
        /// Dropped files are accepted only if every one exists and has the exact extension ".sql".
        /// </summary>
        private void gcPreview_DragEnter(object sender, DragEventArgs e)
        {
            DragDropMode mode = DragDropManager.GetDragDropMode(e.Data);
            if (mode == DragDropMode.TrlMode)
            {
                TrlCollection trlItems = DragDropManager.ExtractTrlCollection(e.Data);
                if ((trlItems != null) && trlItems.Count > 0)
                {
                    if (this.Parameters.SourceServer.Connection.Parameters.Equals(
                            ConnectToDBPage.ConnMediatorToOpt(trlItems[0].Connection.ConnectOptions)))
                    {
                        if (trlItems.Count == 1)
                        {
                            var trl = trlItems[0];
                            if (DragDropManager.IsTrlSupported(trl))
                            {
                                e.Effect = DragDropEffects.Copy;
                                return;
                            }
                        }
                        else
                        {
                            e.Effect = DragDropEffects.Copy;
                            return;
                        }
                    }
                }
            }
            else if (mode == DragDropMode.FileMode)
            {
                string[] fileNames = DragDropManager.ExtractFileList(e.Data);
                if (fileNames != null && fileNames.Length > 0)
                {
                    foreach (string fileName in fileNames)
                    {
                        FileInfo fi = new FileInfo(fileName);
                        if (!fi.Exists || fi.Extension != ".sql")
                        {
                            e.Effect = DragDropEffects.None;
                            return;
                        }
                    }
                    e.Effect = DragDropEffects.Copy;
                    return;
                }
            }
            e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Adds the identifier of each supported dropped item that is not already selected to the
        /// filter selection, then rebuilds the preview once if anything was added. The drop reads
        /// only the tree-item list format, so a dropped file list changes nothing.
        /// </summary>
        private void gcPreview_DragDrop(object sender, DragEventArgs e)
        {
            DragDropMode mode = DragDropManager.GetDragDropMode(e.Data);
            bool refreshGrid = false;
            if (mode == DragDropMode.TrlMode)
            {
                TrlCollection trlCollection = (TrlCollection)e.Data.GetData("x-application/toad-trl-list");
                foreach (var trl in trlCollection)
                {
                    var nodeId = CNSScripterAdapter.GetCnsIdentifier(trl);
                    if (DragDropManager.IsTrlSupported(trl) && !FilterComponent.SelectedItems.Contains(nodeId))
                    {
                        this.FilterComponent.SelectedItems.Add(nodeId);
                        refreshGrid = true;
                    }
                }

            }

            if (refreshGrid)
                RefreshPreviewGrid();
        }
    }
}
