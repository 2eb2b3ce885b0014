/*
 * Shows schema comparison results as a grouped, filterable grid. For the focused row it shows
 * either a script diff or statistics for that group. The constructor that takes parameters stores
 * LinkParameters, restores the saved grid layout and binds the grid to the m_Source list. The four
 * status check buttons drive a custom row filter, and focus changes decide which bottom pane is
 * shown. Ticking check boxes, one at a time or all at once from the column menu, decides whether
 * the wizard's Next button is enabled. InitImageList must run before a group row is focused,
 * because the statistics pane reads the object types it stores.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DorleRia.General.SysInterfaces;
using DorleRia.General.UI.ComparePanel;
using DorleRia.Schema.Common.PlInterfaces;
using Quest.Toad.Grid;
using Quest.Windows.UI;
using Quest.Windows.UI.Wizard;

namespace DorleRia.General.UI
{
    /// <summary>
    /// A wizard page whose state lives in m_Source, the filter buttons, LinkParameters and the
    /// WizardControl it reports button state to.
    /// </summary>
    public class MigrationReportCtrl : WizardBaseSC
    {
        /// <summary>
        /// Only the file name of the layout file. SaveUISettings and LoadUISettings combine it with
        /// LinkParameters.Options.UserFolder.
        /// </summary>
        private const string UI_SETTINGS_FILE = "DB2MigrationReport.xml";
        private ImageList m_imagelist;

        /// <summary>
        /// The grid's data source. gridView1_CustomRowFilter uses e.ListSourceRow as an index into
        /// this list, so grid list rows and list entries must stay aligned.
        /// </summary>
        readonly BindingList<ReportItem> m_Source = new BindingList<ReportItem>();

        /// <summary>
        /// gvContextMenuClick checks this for null, but riceSelected_EditValueChanged calls it
        /// directly, so it must be set before any check box is edited.
        /// </summary>
        private IWizardControlSC m_wzrdCtrl = null;

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraGrid.AligningGridControl gcReport;
        private DevExpress.XtraGrid.Views.Grid.AligningGridView gvReport;
        private DevExpress.XtraGrid.Columns.GridColumn colSourceParent;
        private DevExpress.XtraGrid.Columns.GridColumn colSourceName;
        private DevExpress.XtraGrid.Columns.GridColumn colTargetParent;
        private DevExpress.XtraGrid.Columns.GridColumn colTargetName;
        private DevExpress.XtraGrid.Columns.GridColumn colResultImg;
        private DevExpress.XtraGrid.Columns.GridColumn colTypeImg;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riicbObjectTypes;
        private DevExpress.XtraEditors.SplitContainerControl splitcntrReport;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.CheckButton btnSourceOnly;
        private DevExpress.XtraEditors.CheckButton btnUnequal;
        private DevExpress.XtraEditors.CheckButton btnEqual;
        private DevExpress.XtraEditors.CheckButton btnTargetOnly;
        private DevExpress.XtraEditors.CheckButton btnToadDiff;
        private Quest.Toad.Diff.DiffControl diffControl;
        private DevExpress.XtraGrid.Columns.GridColumn colSelected;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit riceSelected;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riicbCompareResult;
        private DorleRia.General.UI.ComparePanel.DiffReportPanel diffReportPanel;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private DevExpress.XtraGrid.Columns.GridColumn colSourceValue;
        private DevExpress.XtraGrid.Columns.GridColumn colTargetValue;
        private DevExpress.XtraGrid.Columns.GridColumn colCompareStatus;
        private DevExpress.XtraGrid.Columns.GridColumn colName_C;
        private DevExpress.XtraGrid.Columns.GridColumn colSourceValue_C;
        private DevExpress.XtraGrid.Columns.GridColumn colCompareStatus_C;
        private DevExpress.XtraGrid.Columns.GridColumn colTargetValue_C;
        private DevExpress.XtraGrid.Views.Grid.AligningGridView gvDifferences;
        private DevExpress.XtraGrid.Views.Grid.AligningGridView gvChildren;

        public IWizardControlSC WizardControl
        {
            get { return m_wzrdCtrl; }
            set { m_wzrdCtrl = value; }
        }
        
        public BindingList<ReportItem> Source { get { return m_Source; } }

        /// <summary>
        /// Picks the diff highlighting from the source server type: DB2LUW gives "SQL (DB2)" and
        /// any other type gives "SQL (DB2ZOS)". It then drops focus, rebinds and repaints, and
        /// reruns the filter handler so the current button states apply to the refreshed rows.
        /// </summary>
        public void InvalidateReport()
        {
            var name = LinkParameters.SourceServer.DBType == DBInd.DB2LUW ? "SQL (DB2)" : "SQL (DB2ZOS)";
            diffControl.SetSyntaxLanguage(name);

            gvReport.FocusedRowHandle = -1;
            gcReport.RefreshDataSource();
            gcReport.Invalidate();
            FilterButton_CheckedChanged(this, EventArgs.Empty);
        }

        public MigrationReportCtrl()
        {
            InitializeComponent();
        }

        public MigrationReportCtrl(CNSParameters parameters)
        {
            InitializeComponent();
            InitializeComponentOwn(parameters);
        }
        /// <summary>
        /// LinkParameters must be assigned before LoadUISettings, because without it the layout
        /// load is skipped. The saved layout is restored before the data source is bound. Detail
        /// expansion is switched off at the end.
        /// </summary>
        private void InitializeComponentOwn(CNSParameters parameters)
        {
            LinkParameters = parameters;
            LoadUISettings();

            ToadGridAppearanceService.RegisterGridControl(gcReport);
            gcReport.DataSource = m_Source;
            gvReport.CustomSummaryCalculate += gridView1_CustomSummaryCalculate;

            // The find panel searches only these four name fields.
            gvReport.OptionsFind.FindFilterColumns = @"SourceParent;SourceName;TargetParent;TargetName";

            riceSelected.EditValueChanged += riceSelected_EditValueChanged;

            ShowDiffDetails = false;
        }

        /// <summary>
        /// Copies the check box value into the focused item, closes the editor and rebinds. It then
        /// scans every item in the bound list, filtered out or not, for any tick. Unticking the
        /// last ticked item leaves noneSelected true and disables Next. The focused row must be a
        /// ReportItem.
        /// </summary>
        void riceSelected_EditValueChanged(object sender, EventArgs e)
        {
            var item = gvReport.GetFocusedRow() as ReportItem;
            item.Selected = (bool)((CheckEdit)sender).EditValue;
            gvReport.CloseEditor();
            gcReport.RefreshDataSource();
            
            var noneSelected = true;
            var rowItems = (gvReport.DataSource as BindingList<ReportItem>);
            foreach (ReportItem rowItem in rowItems)
            {
                if (rowItem.Selected)
                {
                    noneSelected = false;
                    break;
                }
            }
            WizardControl.SetButtonEnabled(WizardButtonType.Next, !noneSelected);
        }

        /// <summary>
        /// These counters are shared across the Start, Calculate and Finalize calls the grid makes
        /// for one group summary, so they only hold while those calls run in that order for one
        /// group at a time.
        /// </summary>
        int diffItemsInGroup;
        int totalItemsInGroup;
        void gridView1_CustomSummaryCalculate(object sender, DevExpress.Data.CustomSummaryEventArgs e)
        {
            // Only summary items whose Tag converts to 1 are handled. The designer's group summary
            // reads its tag from resources.
            var tag = Convert.ToInt32((e.Item as GridSummaryItem).Tag);
            if (tag != 1) return;
            
            switch (e.SummaryProcess)
            {
                case DevExpress.Data.CustomSummaryProcess.Start:
                    {
                        diffItemsInGroup = 0;
                        totalItemsInGroup = 0;
                    }
                    break;
                case DevExpress.Data.CustomSummaryProcess.Calculate:
                    {
                        totalItemsInGroup++;
                        var item = gvReport.GetRow(e.RowHandle);
                        // Anything other than Identical counts as a difference, including Missing
                        // and Adding. A group with 3 Identical rows, 1 Missing and 1 Different
                        // ends as "Total:5, Diff:2".
                        if (((ReportItem)item).Result != CompareStatus.Identical.ToString())
                        {
                            diffItemsInGroup++;
                        }
                    }
                    break;
                case DevExpress.Data.CustomSummaryProcess.Finalize:
                    {
                        e.TotalValue = string.Format("Total:{0}, Diff:{1}", totalItemsInGroup, diffItemsInGroup);
                    }
                    break;
            }

        }

        /// <summary>
        /// Assigning any of these status properties changes a button's Checked state. When the
        /// value actually changes, this raises CheckedChanged and refilters the grid at once.
        /// </summary>
        public bool ShowEqual { get { return btnEqual.Checked; } set { btnEqual.Checked = value; } }

        public bool ShowDiff { set { btnUnequal.Checked = value; } }

        public bool ShowSourceOnly { set { btnSourceOnly.Checked = value; } }

        public bool ShowTargetOnly { set { btnTargetOnly.Checked = value; } }

        /// <summary>
        /// When false, the grid cannot expand the Differences and Children detail levels built in
        /// InitializeComponent.
        /// </summary>
        public bool ShowDiffDetails { get { return gvReport.OptionsDetail.EnableMasterViewMode; } set { gvReport.OptionsDetail.EnableMasterViewMode = value; } }

        public override string GUID
        {
            get { return "FC67F207-BA1B-444a-95AB-6A01CBB74ABA"; }
        }

        /// <summary>
        /// ReportItem.Result holds enum names as strings, so rows are matched against these names
        /// rather than enum values.
        /// </summary>
        private static readonly string ObjectEqual = CompareStatus.Identical.ToString();
        private static readonly string ObjectNonEqual = CompareStatus.Different.ToString();
        private static readonly string ObjectTargetOnly = CompareStatus.Adding.ToString();
        private static readonly string ObjectSourceOnly = CompareStatus.Missing.ToString();

        /// <summary>
        /// Stays null until InitImageList runs; the group-statistics branch of
        /// gridView1_FocusedRowChanged reads it.
        /// </summary>
        IEnumerable<SQLObjectItem> objectTypeImages;

        /// <summary>
        /// Fills one ImageList that both image combo repositories share. The object-type icons,
        /// keyed by type name, come first, followed by the status icons keyed by status name. The
        /// counter i runs on across both loops, so each combo item's index points to the image
        /// added in the same step. With 3 object types, those take images 0 to 2 and the four
        /// statuses take 3 to 6.
        /// </summary>
        public void InitImageList(IList images)
        {
            objectTypeImages = images.Cast<SQLObjectItem>();
            m_imagelist = new System.Windows.Forms.ImageList();
            int i = 0;
            foreach (SQLObjectItem si in objectTypeImages)
            {
                var it = si;
                m_imagelist.Images.Add(it.ObjectType.ToString(), it.Icon);
                riicbObjectTypes.Items.Add(new ImageComboBoxItem(it.Name, it.ObjectType.ToString(), i++));
            }
            riicbObjectTypes.SmallImages = m_imagelist;
            riicbCompareResult.SmallImages = m_imagelist;
            riicbCompareResult.GlyphAlignment = HorzAlignment.Center;

            // Each status's int value goes through ImageListsColl.GetSCIconIndex to pick its icon
            // from the DB2 image list.
            var imageList = ImageListsColl.GetImageList(DBTypeInd.DB2);
            var statusIcons = new Dictionary<string, int>();
            statusIcons.Add(ObjectEqual, 1);
            statusIcons.Add(ObjectSourceOnly, 2);
            statusIcons.Add(ObjectNonEqual, 3);
            statusIcons.Add(ObjectTargetOnly, 4);
            // Each status reads as its filter button names it.
            var statusTexts = new Dictionary<string, string> { { ObjectEqual, btnEqual.Text }, { ObjectSourceOnly, btnSourceOnly.Text }, { ObjectNonEqual, btnUnequal.Text }, { ObjectTargetOnly, btnTargetOnly.Text } };
            foreach (var di in statusIcons)
            {
                m_imagelist.Images.Add(di.Key, imageList.Images[ImageListsColl.GetSCIconIndex(di.Value)]);
                this.riicbCompareResult.Items.Add(new ImageComboBoxItem(statusTexts[di.Key], di.Key, i++));
            }
            // The filter buttons reuse the status images keyed by name, so a button matches the
            // icon in the result column.
            this.btnEqual.Image = m_imagelist.Images[ObjectEqual];
            this.btnTargetOnly.Image = m_imagelist.Images[ObjectTargetOnly];
            this.btnUnequal.Image = m_imagelist.Images[ObjectNonEqual];
            this.btnSourceOnly.Image = m_imagelist.Images[ObjectSourceOnly];
        }

        /// <summary>
        /// Drives the bottom panes. A null row leaves them unchanged. A negative handle, which the
        /// grid uses for group rows, shows type statistics. Any other handle shows that item's
        /// scripts in the diff control.
        /// </summary>
        private void gridView1_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            var _reportitem = (ReportItem)gvReport.GetRow(e.FocusedRowHandle);
            if (_reportitem == null)
                return;
            diffControl.StringAwithoutMapping = _reportitem.ScriptFirstwithoutMapping;

            if (e.FocusedRowHandle < 0)
            {
                //Show stat panel
                Func<SQLObjectItem, bool> finder = item => item.ObjectType.ToString() == _reportitem.Type;
                
                // Uses the Name of the matching object-type entry when one exists; otherwise it
                // falls back to the raw type string.
                diffReportPanel.ObjectType = objectTypeImages.Count(finder) > 0 ? objectTypeImages.Single(finder).Name : _reportitem.Type;
                // Counts come from all of m_Source, not the filtered view. A type with 2 Adding
                // rows hidden by btnTargetOnly still reports Adding = 2.
                var filtered = m_Source.Where(ri => ri.Type == _reportitem.Type);
                diffReportPanel.Adding = filtered.Where(ri => ri.Result == CompareStatus.Adding.ToString()).Count();
                diffReportPanel.Missing = filtered.Where(ri => ri.Result == CompareStatus.Missing.ToString()).Count();
                diffReportPanel.Different = filtered.Where(ri => ri.Result == CompareStatus.Different.ToString()).Count();
                diffReportPanel.Identical = filtered.Where(ri => ri.Result == CompareStatus.Identical.ToString()).Count();
                diffReportPanel.InitTotal();

                diffReportPanel.Visible = true;
                diffReportPanel.BringToFront();
                diffControl.Visible = false;
                return;
            }

            //Show diff control
            diffControl.Visible = true;
            diffControl.BringToFront();
            diffReportPanel.Visible = false;

            diffControl.EnableShowMapping();

            var first = _reportitem.ScriptFirst;
            var second = _reportitem.ScriptSecond;

            // In DataLoader mode only the first script is shown, single-sided with a green strip.
            // Otherwise, if one script is blank, the other is shown alone. The strip is red when
            // the first is blank and green when the second is. When both scripts are present, they
            // are compared side by side with green and red strips.
            if (LinkParameters.UsedBy.ManageMode == ManageModeInd.DataLoader)
            {
                diffControl.SwitchToEmbeddedReadonlyMode(null, new Panel { BackColor = System.Drawing.Color.Green, Height = 3, BorderStyle = BorderStyle.None });
                diffControl.SingleSideMode = true;
                diffControl.CompareStrings(string.Empty, first);
            }
            else if (string.IsNullOrWhiteSpace(first) || string.IsNullOrWhiteSpace(second))
            {
                var isFirstEmpty = string.IsNullOrWhiteSpace(first);
                if (isFirstEmpty)
                    diffControl.SwitchToEmbeddedReadonlyMode(null, new Panel { BackColor = System.Drawing.Color.Red, Height = 3, BorderStyle = BorderStyle.None });
                else
                    diffControl.SwitchToEmbeddedReadonlyMode(null, new Panel { BackColor = System.Drawing.Color.Green, Height = 3, BorderStyle = BorderStyle.None });
                diffControl.SingleSideMode = true;
                diffControl.CompareStrings(string.Empty, isFirstEmpty ? second : first);
            }
            else
            {
                diffControl.SwitchToEmbeddedReadonlyMode(new Panel { BackColor = System.Drawing.Color.Green, Height = 3, BorderStyle = BorderStyle.None }, new Panel { BackColor = System.Drawing.Color.Red, Height = 3, BorderStyle = BorderStyle.None });
                diffControl.SingleSideMode = false;
                diffControl.CompareStrings(first, second);
            }
        }

        /// <summary>
        /// Hides an item unless the button for its status is checked; a Result matching none of the
        /// four names is hidden. Handled is set only when hiding, so visible rows still pass the
        /// grid's own filtering, such as the find panel. With btnEqual unchecked, an Identical row
        /// is hidden.
        /// </summary>
        private void gridView1_CustomRowFilter(object sender, RowFilterEventArgs e)
        {
            var target = sender as GridView;

            int position = e.ListSourceRow;
            if (position >= 0 && m_Source[position] != null)
            {
                var item = m_Source[position];
                e.Visible = false;

                if (item.Result == ObjectEqual && btnEqual.Checked)
                { e.Visible = true; }
                else if (item.Result == ObjectSourceOnly && btnSourceOnly.Checked)
                { e.Visible = true; }
                else if (item.Result == ObjectTargetOnly && btnTargetOnly.Checked)
                { e.Visible = true; }
                else if (item.Result == ObjectNonEqual && btnUnequal.Checked)
                { e.Visible = true; }

                if (!e.Visible) e.Handled = true;
            }
        }

        /// <summary>
        /// RefreshData reruns gridView1_CustomRowFilter with the current button states. When no row
        /// remains, both sides of the diff are cleared.
        /// </summary>
        private void FilterButton_CheckedChanged(object sender, EventArgs e)
        {
            gvReport.RefreshData();
            if (gvReport.RowCount == 0)
            {
                diffControl.CompareStrings(string.Empty, string.Empty);
            }
            else
            {   // otherwise the density is not correctly changed when changing the master view mode, because of bug "DXCore-5659"
                int row = gvReport.FocusedRowHandle;
                gvReport.FocusedRowHandle = -1;
                gvReport.FocusedRowHandle = row;
            }
        }
        /// <summary>
        /// Writes the grid layout into the user folder. Nothing is written without LinkParameters,
        /// and any exception is swallowed.
        /// </summary>
        public void SaveUISettings()
        {
            try
            {
                if (LinkParameters != null)
                {
                    gvReport.SaveLayoutToXml(Path.Combine(LinkParameters.Options.UserFolder, UI_SETTINGS_FILE));
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Restores the layout only when the file exists. Any failure is swallowed, leaving the
        /// designer layout in place.
        /// </summary>
        public void LoadUISettings()
        {
            try
            {
                if (LinkParameters != null)
                {
                    if (File.Exists(Path.Combine(LinkParameters.Options.UserFolder, UI_SETTINGS_FILE)))
                    {
                        gvReport.RestoreLayoutFromXml(Path.Combine(LinkParameters.Options.UserFolder, UI_SETTINGS_FILE));
                    }
                }
            }
            catch (Exception)
            {
            }

        }
        
        /// <summary>
        /// Shows or hides the find panel that searches the fields set in InitializeComponentOwn.
        /// </summary>
        public bool ShowSmartFilterPanel
        {
            get { return gvReport.IsFindPanelVisible; }
            set 
            { 
                if (value) 
                    gvReport.ShowFindPanel();
                else 
                    gvReport.HideFindPanel();                
            }
        }

        /// <summary>
        /// Only the header menu of the Selected column gets Select All and Deselect All at the top,
        /// with the existing first item starting a new group below them. Each item's Tag carries
        /// the column caption so the click handler can confirm its target.
        /// </summary>
        private void gridView1_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (e.HitInfo.InColumn)
            {
                if (e.HitInfo.Column == colSelected)
                {
                    (e.Menu as DXSubMenuItem).Items[0].BeginGroup = true;

                    var miSelectAll = new DXMenuItem(Properties.Resources.sSelectAll, gvContextMenuClick, Properties.Resources.chek.ToBitmap()) { Tag = colSelected.Caption };
                    var miDeselectAll = new DXMenuItem(Properties.Resources.sDeselectAll, gvContextMenuClick, Properties.Resources.unchek.ToBitmap()) { Tag = colSelected.Caption };

                    (e.Menu as DXSubMenuItem).Items.Insert(0, miSelectAll);
                    (e.Menu as DXSubMenuItem).Items.Insert(1, miDeselectAll);
                }
            }
        }

        /// <summary>
        /// Selecting all or deselecting all is decided by comparing the clicked caption with the
        /// Select All resource string. The loop covers handles 0 to DataRowCount - 1, which are
        /// only the rows passing the filter, so filtered-out items keep their ticks. The Next
        /// check, however, looks at all of m_Source.
        /// </summary>
        private void gvContextMenuClick(object sender, EventArgs e)
        {
            var selectAll = (sender as DXMenuItem).Caption == Properties.Resources.sSelectAll;
            for (var rowHandle = 0; rowHandle < gvReport.DataRowCount; rowHandle++)
            {
                if (gvReport.IsDataRow(rowHandle))
                {
                    var item = (ReportItem)gvReport.GetRow(rowHandle);
                    var colName = (string)(sender as DXMenuItem).Tag;

                    if (colName == colSelected.Caption && item.Selected != selectAll) item.Selected = selectAll;
                }
            }

            // The Next button state is updated here, as for a single tick through the check
            // box.
            gcReport.RefreshDataSource();
            UpdateChecksStates();
            if (WizardControl != null)
                WizardControl.SetButtonEnabled(WizardButtonType.Next, m_Source.Any(ri => ri.Selected));
        }

        /// <summary>
        /// Closes the active in-place editor after a bulk change; m_Source is assigned at
        /// construction, so the early return is not reached.
        /// </summary>
        private void UpdateChecksStates()
        {
            if (m_Source == null) return;

            gvReport.CloseEditor();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Splits the control vertically, with the grid on top and diffReportPanel and diffControl
        /// stacked below. The grid's levels run from gvReport to "Differences" (gvDifferences) to
        /// "Children" (gvChildren), then "Children" again. All four status buttons start checked
        /// and share FilterButton_CheckedChanged.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MigrationReportCtrl));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode2 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode3 = new DevExpress.XtraGrid.GridLevelNode();
            this.splitcntrReport = new DevExpress.XtraEditors.SplitContainerControl();
            this.gcReport = new DevExpress.XtraGrid.AligningGridControl();
            this.gvDifferences = new DevExpress.XtraGrid.Views.Grid.AligningGridView();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSourceValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCompareStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riicbCompareResult = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.colTargetValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gvChildren = new DevExpress.XtraGrid.Views.Grid.AligningGridView();
            this.colName_C = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSourceValue_C = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCompareStatus_C = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTargetValue_C = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gvReport = new DevExpress.XtraGrid.Views.Grid.AligningGridView();
            this.colSelected = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riceSelected = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colTypeImg = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riicbObjectTypes = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.colSourceParent = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSourceName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTargetParent = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTargetName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colResultImg = new DevExpress.XtraGrid.Columns.GridColumn();
            this.diffReportPanel = new DorleRia.General.UI.ComparePanel.DiffReportPanel();
            this.diffControl = new Quest.Toad.Diff.DiffControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.btnToadDiff = new DevExpress.XtraEditors.CheckButton();
            this.btnSourceOnly = new DevExpress.XtraEditors.CheckButton();
            this.btnUnequal = new DevExpress.XtraEditors.CheckButton();
            this.btnEqual = new DevExpress.XtraEditors.CheckButton();
            this.btnTargetOnly = new DevExpress.XtraEditors.CheckButton();
            ((System.ComponentModel.ISupportInitialize)(this.splitcntrReport)).BeginInit();
            this.splitcntrReport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcReport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvDifferences)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riicbCompareResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvChildren)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvReport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riceSelected)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riicbObjectTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitcntrReport
            // 
            this.splitcntrReport.CollapsePanel = DevExpress.XtraEditors.SplitCollapsePanel.Panel2;
            resources.ApplyResources(this.splitcntrReport, "splitcntrReport");
            this.splitcntrReport.Horizontal = false;
            this.splitcntrReport.Name = "splitcntrReport";
            this.splitcntrReport.Panel1.Controls.Add(this.gcReport);
            resources.ApplyResources(this.splitcntrReport.Panel1, "splitcntrReport.Panel1");
            this.splitcntrReport.Panel2.Controls.Add(this.diffReportPanel);
            this.splitcntrReport.Panel2.Controls.Add(this.diffControl);
            resources.ApplyResources(this.splitcntrReport.Panel2, "splitcntrReport.Panel2");
            this.splitcntrReport.SplitterPosition = 204;
            // 
            // gcReport
            // 
            this.gcReport.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.gcReport, "gcReport");
            gridLevelNode1.LevelTemplate = this.gvDifferences;
            gridLevelNode2.LevelTemplate = this.gvChildren;
            gridLevelNode3.LevelTemplate = this.gvChildren;
            gridLevelNode3.RelationName = "Children";
            gridLevelNode2.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode3});
            gridLevelNode2.RelationName = "Children";
            gridLevelNode1.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode2});
            gridLevelNode1.RelationName = "Differences";
            this.gcReport.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.gcReport.MainView = this.gvReport;
            this.gcReport.Name = "gcReport";
            this.gcReport.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riicbObjectTypes,
            this.riceSelected,
            this.riicbCompareResult});
            this.gcReport.ShowOnlyPredefinedDetails = true;
            this.gcReport.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvDifferences,
            this.gvChildren,
            this.gvReport});
            // 
            // gvDifferences
            // 
            this.gvDifferences.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gvDifferences.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colName,
            this.colSourceValue,
            this.colCompareStatus,
            this.colTargetValue});
            this.gvDifferences.GridControl = this.gcReport;
            this.gvDifferences.Name = "gvDifferences";
            this.gvDifferences.OptionsBehavior.AutoExpandAllGroups = true;
            this.gvDifferences.OptionsBehavior.Editable = false;
            this.gvDifferences.OptionsBehavior.ReadOnly = true;
            this.gvDifferences.OptionsDetail.ShowDetailTabs = false;
            this.gvDifferences.OptionsView.AutoSynchronizeDetailsLayout = true;
            this.gvDifferences.OptionsView.ColumnAutoWidth = false;
            this.gvDifferences.OptionsView.ShowGroupPanel = false;
            this.gvDifferences.OptionsView.ShowIndicator = false;
            this.gvDifferences.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            // 
            // colName
            // 
            resources.ApplyResources(this.colName, "colName");
            this.colName.FieldName = "DisplayText";
            this.colName.Name = "colName";
            this.colName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            // 
            // colSourceValue
            // 
            resources.ApplyResources(this.colSourceValue, "colSourceValue");
            this.colSourceValue.FieldName = "Value1";
            this.colSourceValue.Name = "colSourceValue";
            // 
            // colCompareStatus
            // 
            resources.ApplyResources(this.colCompareStatus, "colCompareStatus");
            this.colCompareStatus.ColumnEdit = this.riicbCompareResult;
            this.colCompareStatus.FieldName = "CompareStatusString";
            this.colCompareStatus.Name = "colCompareStatus";
            // 
            // riicbCompareResult
            // 
            resources.ApplyResources(this.riicbCompareResult, "riicbCompareResult");
            this.riicbCompareResult.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riicbCompareResult.Buttons"))))});
            this.riicbCompareResult.Name = "riicbCompareResult";
            // 
            // colTargetValue
            // 
            resources.ApplyResources(this.colTargetValue, "colTargetValue");
            this.colTargetValue.FieldName = "Value2";
            this.colTargetValue.Name = "colTargetValue";
            // 
            // gvChildren
            // 
            this.gvChildren.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gvChildren.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colName_C,
            this.colSourceValue_C,
            this.colCompareStatus_C,
            this.colTargetValue_C});
            this.gvChildren.GridControl = this.gcReport;
            this.gvChildren.Name = "gvChildren";
            this.gvChildren.OptionsBehavior.Editable = false;
            this.gvChildren.OptionsDetail.ShowDetailTabs = false;
            this.gvChildren.OptionsView.AutoSynchronizeDetailsLayout = true;
            this.gvChildren.OptionsView.ColumnAutoWidth = false;
            this.gvChildren.OptionsView.ShowColumnHeaders = false;
            this.gvChildren.OptionsView.ShowGroupPanel = false;
            this.gvChildren.OptionsView.ShowIndicator = false;
            this.gvChildren.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gvChildren.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            // 
            // colName_C
            // 
            resources.ApplyResources(this.colName_C, "colName_C");
            this.colName_C.FieldName = "DisplayText";
            this.colName_C.Name = "colName_C";
            // 
            // colSourceValue_C
            // 
            resources.ApplyResources(this.colSourceValue_C, "colSourceValue_C");
            this.colSourceValue_C.FieldName = "Value1";
            this.colSourceValue_C.Name = "colSourceValue_C";
            // 
            // colCompareStatus_C
            // 
            resources.ApplyResources(this.colCompareStatus_C, "colCompareStatus_C");
            this.colCompareStatus_C.ColumnEdit = this.riicbCompareResult;
            this.colCompareStatus_C.FieldName = "CompareStatusString";
            this.colCompareStatus_C.Name = "colCompareStatus_C";
            // 
            // colTargetValue_C
            // 
            resources.ApplyResources(this.colTargetValue_C, "colTargetValue_C");
            this.colTargetValue_C.FieldName = "Value2";
            this.colTargetValue_C.Name = "colTargetValue_C";
            // 
            // gvReport
            // 
            this.gvReport.Appearance.EvenRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gvReport.Appearance.EvenRow.BackColor")));
            this.gvReport.Appearance.EvenRow.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gvReport.Appearance.EvenRow.BackColor2")));
            this.gvReport.Appearance.EvenRow.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("gvReport.Appearance.EvenRow.GradientMode")));
            this.gvReport.Appearance.EvenRow.Options.UseBackColor = true;
            this.gvReport.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colSelected,
            this.colTypeImg,
            this.colSourceParent,
            this.colSourceName,
            this.colTargetParent,
            this.colTargetName,
            this.colResultImg});
            this.gvReport.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gvReport.GridControl = this.gcReport;
            this.gvReport.GroupCount = 1;
            this.gvReport.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("gvReport.GroupSummary"))), resources.GetString("gvReport.GroupSummary1"), ((DevExpress.XtraGrid.Columns.GridColumn)(resources.GetObject("gvReport.GroupSummary2"))), resources.GetString("gvReport.GroupSummary3"), resources.GetObject("gvReport.GroupSummary4"))});
            this.gvReport.Name = "gvReport";
            this.gvReport.OptionsDetail.ShowDetailTabs = false;
            this.gvReport.OptionsFind.ShowCloseButton = false;
            this.gvReport.OptionsFind.ShowFindButton = false;
            this.gvReport.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvReport.OptionsView.EnableAppearanceEvenRow = true;
            this.gvReport.OptionsView.ShowIndicator = false;
            this.gvReport.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colTypeImg, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gvReport.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.gridView1_PopupMenuShowing);
            this.gvReport.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView1_FocusedRowChanged);
            this.gvReport.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.gridView1_CustomRowFilter);
            // 
            // colSelected
            // 
            resources.ApplyResources(this.colSelected, "colSelected");
            this.colSelected.ColumnEdit = this.riceSelected;
            this.colSelected.FieldName = "Selected";
            this.colSelected.Name = "colSelected";
            // 
            // riceSelected
            // 
            resources.ApplyResources(this.riceSelected, "riceSelected");
            this.riceSelected.Name = "riceSelected";
            // 
            // colTypeImg
            // 
            resources.ApplyResources(this.colTypeImg, "colTypeImg");
            this.colTypeImg.ColumnEdit = this.riicbObjectTypes;
            this.colTypeImg.FieldName = "Type";
            this.colTypeImg.Name = "colTypeImg";
            this.colTypeImg.OptionsColumn.AllowEdit = false;
            this.colTypeImg.OptionsColumn.ReadOnly = true;
            // 
            // riicbObjectTypes
            // 
            this.riicbObjectTypes.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riicbObjectTypes.Buttons"))))});
            this.riicbObjectTypes.Name = "riicbObjectTypes";
            // 
            // colSourceParent
            // 
            resources.ApplyResources(this.colSourceParent, "colSourceParent");
            this.colSourceParent.FieldName = "SourceParent";
            this.colSourceParent.Name = "colSourceParent";
            this.colSourceParent.OptionsColumn.AllowEdit = false;
            this.colSourceParent.OptionsColumn.ReadOnly = true;
            // 
            // colSourceName
            // 
            resources.ApplyResources(this.colSourceName, "colSourceName");
            this.colSourceName.FieldName = "SourceName";
            this.colSourceName.Name = "colSourceName";
            this.colSourceName.OptionsColumn.AllowEdit = false;
            this.colSourceName.OptionsColumn.ReadOnly = true;
            // 
            // colTargetParent
            // 
            resources.ApplyResources(this.colTargetParent, "colTargetParent");
            this.colTargetParent.FieldName = "TargetParent";
            this.colTargetParent.Name = "colTargetParent";
            this.colTargetParent.OptionsColumn.AllowEdit = false;
            this.colTargetParent.OptionsColumn.ReadOnly = true;
            // 
            // colTargetName
            // 
            resources.ApplyResources(this.colTargetName, "colTargetName");
            this.colTargetName.FieldName = "TargetName";
            this.colTargetName.Name = "colTargetName";
            this.colTargetName.OptionsColumn.AllowEdit = false;
            this.colTargetName.OptionsColumn.ReadOnly = true;
            // 
            // colResultImg
            // 
            resources.ApplyResources(this.colResultImg, "colResultImg");
            this.colResultImg.ColumnEdit = this.riicbCompareResult;
            this.colResultImg.FieldName = "Result";
            this.colResultImg.Name = "colResultImg";
            this.colResultImg.OptionsColumn.AllowEdit = false;
            this.colResultImg.OptionsColumn.ReadOnly = true;
            // 
            // diffReportPanel
            // 
            resources.ApplyResources(this.diffReportPanel, "diffReportPanel");
            this.diffReportPanel.GUID = null;
            this.diffReportPanel.Name = "diffReportPanel";
            this.diffReportPanel.ObjectType = "Object Type:";
            // 
            // diffControl
            // 
            this.diffControl.DescriptionA = "";
            this.diffControl.DescriptionB = "";
            resources.ApplyResources(this.diffControl, "diffControl");
            this.diffControl.IgnoreCase = false;
            this.diffControl.IgnoreSpaces = false;
            this.diffControl.LineNumbersVisible = true;
            this.diffControl.MappingDisabled = false;
            this.diffControl.Name = "diffControl";
            this.diffControl.SingleSideMode = false;
            this.diffControl.StringA = null;
            this.diffControl.StringAwithoutMapping = null;
            this.diffControl.StringB = null;
            this.diffControl.TrimSpaces = false;
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.btnToadDiff);
            this.panelControl1.Controls.Add(this.btnSourceOnly);
            this.panelControl1.Controls.Add(this.btnUnequal);
            this.panelControl1.Controls.Add(this.btnEqual);
            this.panelControl1.Controls.Add(this.btnTargetOnly);
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.Name = "panelControl1";
            // 
            // btnToadDiff
            // 
            this.btnToadDiff.AllowFocus = false;
            this.btnToadDiff.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnToadDiff.Checked = true;
            this.btnToadDiff.Image = ((System.Drawing.Image)(resources.GetObject("btnToadDiff.Image")));
            resources.ApplyResources(this.btnToadDiff, "btnToadDiff");
            this.btnToadDiff.Name = "btnToadDiff";
            // 
            // btnSourceOnly
            // 
            this.btnSourceOnly.AllowFocus = false;
            this.btnSourceOnly.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnSourceOnly.Checked = true;
            resources.ApplyResources(this.btnSourceOnly, "btnSourceOnly");
            this.btnSourceOnly.Name = "btnSourceOnly";
            this.btnSourceOnly.CheckedChanged += new System.EventHandler(this.FilterButton_CheckedChanged);
            // 
            // btnUnequal
            // 
            this.btnUnequal.AllowFocus = false;
            this.btnUnequal.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnUnequal.Checked = true;
            resources.ApplyResources(this.btnUnequal, "btnUnequal");
            this.btnUnequal.Name = "btnUnequal";
            this.btnUnequal.CheckedChanged += new System.EventHandler(this.FilterButton_CheckedChanged);
            // 
            // btnEqual
            // 
            this.btnEqual.AllowFocus = false;
            this.btnEqual.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnEqual.Checked = true;
            resources.ApplyResources(this.btnEqual, "btnEqual");
            this.btnEqual.Name = "btnEqual";
            this.btnEqual.CheckedChanged += new System.EventHandler(this.FilterButton_CheckedChanged);
            // 
            // btnTargetOnly
            // 
            this.btnTargetOnly.AllowFocus = false;
            this.btnTargetOnly.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnTargetOnly.Checked = true;
            resources.ApplyResources(this.btnTargetOnly, "btnTargetOnly");
            this.btnTargetOnly.Name = "btnTargetOnly";
            this.btnTargetOnly.CheckedChanged += new System.EventHandler(this.FilterButton_CheckedChanged);
            // 
            // MigrationReportCtrl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.splitcntrReport);
            this.Controls.Add(this.panelControl1);
            this.Name = "MigrationReportCtrl";
            ((System.ComponentModel.ISupportInitialize)(this.splitcntrReport)).EndInit();
            this.splitcntrReport.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcReport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvDifferences)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riicbCompareResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvChildren)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvReport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riceSelected)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riicbObjectTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
