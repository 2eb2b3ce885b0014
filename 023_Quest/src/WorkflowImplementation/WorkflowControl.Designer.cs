using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Data.Linq;
using DevExpress.Data.Linq.Helpers;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using Quest.FastData;
using Quest.Toad.ActionManagement;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.Gui;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Plugin;
using Quest.Toad.Util;
using Quest.WorkflowEngine;
using Quest.WorkflowInterface;
using Quest.WorkflowUI.ViewModels;
using Quest.WorkflowUI.View;
using Quest.Toad.Gui.Dialogs;
using Quest.Toad.Settings;
using Quest.Toad.Controls;
using Quest.Toad.CloudDB;
using Quest.Toad.CloudDB.Publishing;
using DevExpress.XtraBars.Ribbon;
using Quest.Toad.Map;
using Quest.Toad.Notification;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using Quest.Toad.DocumentRecovery;

namespace Quest.WorkflowImplementation
{
    public class WorkflowControl : ToolWinControl, IWorkflowControl, IEditControl, IEditControlOpen, IEditControlEx, IDocumentRecovery
    {
        private const int MIN_WIDTH = 320;

        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private System.Windows.Forms.Integration.ElementHost elementHost1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private string originalSessionName;
        private static DockPanel workflowDock;
        private static WorkflowIntroForm introFrom;
        private bool _objectExplorerIsOpened = false;
        private IWorkflowEngine workflowEngine;
        private static Dictionary<Bar, bool> originalVisibility = new Dictionary<Bar, bool>();
        private static String trialExpiringMsg = string.Empty;
        private string _recoveredWBFileName;

        private WorkbookViewModel WorkflowViewModel
        {
            get { return WorkbookViewModel.WorkbookMainModel; }
        }
        /// <summary>
        /// The minimum width of the Workflow Panel
        /// </summary>
        private static int MinWidth => DpiScaling.Scale(MIN_WIDTH);


        #region Initialize

        public WorkflowControl()
        {
            InitializeComponent();
            this.Disposed += new EventHandler(WorkflowControl_Disposed);
            Global.WorkflowInstanc = this;
            WorkbookViewModel.CreateWorkbookViewModel(this);
            WorkbookView wbView = new WorkbookView();
            elementHost1.Child = wbView;
            NotificationManager.SettingsChangedEvent += NotificationManager_SettingsChangedEvent;
            NotificationManager.RevertSettingsEvent += NotificationManager_SettingsChangedEvent;
            helpTopicProvider.SetHelpFile(this, "Toad.chm");
            helpTopicProvider.SetHelpTopic(this, @"Automation\Workbook.htm");
        }

        private void InitializeComponent()
        {
            layoutControl1 = new LayoutControl();
            elementHost1 = new ElementHost();
            layoutControlGroup1 = new LayoutControlGroup();
            layoutControlItem1 = new LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(layoutControl1)).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).BeginInit();
            SuspendLayout();
            // 
            // layoutControl1
            // 
            layoutControl1.Controls.Add(elementHost1);
            layoutControl1.Dock = DockStyle.Fill;
            globalImageListManager.SetGlobalImages(layoutControl1, null);
            helpTopicProvider.SetHelpFile(layoutControl1, "");
            helpTopicProvider.SetHelpTopic(layoutControl1, "");
            layoutControl1.Location = new Point(0, 0);
            layoutControl1.Margin = new Padding(0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(2189, 382, 650, 400);
            layoutControl1.Root = layoutControlGroup1;
            layoutControl1.Size = new Size(300, 150);
            layoutControl1.TabIndex = 0;
            layoutControl1.Text = "layoutControl1";
            // 
            // elementHost1
            // 
            elementHost1.BackColorTransparent = true;
            helpTopicProvider.SetHelpFile(elementHost1, "");
            helpTopicProvider.SetHelpTopic(elementHost1, "");
            elementHost1.Location = new Point(0, 0);
            elementHost1.Name = "elementHost1";
            elementHost1.Size = new Size(300, 150);
            elementHost1.TabIndex = 4;
            elementHost1.Text = "elementHost1";
            elementHost1.Child = null;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] { layoutControlItem1 });
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup1.Size = new Size(300, 150);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = elementHost1;
            globalImageListManager.SetGlobalImages(layoutControlItem1, null);
            layoutControlItem1.Location = new Point(0, 0);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlItem1.Size = new Size(300, 150);
            layoutControlItem1.TextSize = new Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // WorkflowControl
            // 
            AutoScroll = true;
            Controls.Add(layoutControl1);
            helpTopicProvider.SetHelpFile(this, "");
            helpTopicProvider.SetHelpTopic(this, "");
            MinimumSize = new Size(300, 0);
            Name = "WorkflowControl";
            Size = new Size(300, 150);
            ((System.ComponentModel.ISupportInitialize)(layoutControl1)).EndInit();
            layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).EndInit();
            ResumeLayout(false);
        }

#endregion

        #region Public Methods

        public void ShowData(FastTable source, string caption)
        {
            Guid docId = new Guid("{62B05E7D-0DFE-444E-864B-F7F053B43C54}");
            SimpleDataViewerForm viewerDocumet = Global.MainForm.Documents.FirstOrDefault(doc => doc.Guid.Equals(docId)) as SimpleDataViewerForm;
            if (viewerDocumet == null)
            {
                viewerDocumet = new SimpleDataViewerForm();
                Global.MainForm.AddDocument(viewerDocumet);

            }
            viewerDocumet.UpdateSource(source, caption);
            Global.MainForm.ActiveDocument = viewerDocumet;
        }

        public static void Init()
        {
            WorkflowLogging.SetLogger(new WorkflowLogger());
            Task.Run(() => CloudDBConnection.PreInitHub());
        }

        protected override void OnParentChanged(EventArgs e)
        {
            if ((this.Parent != null) && (this.Parent is ControlContainer))
            {
                workflowDock = this.Parent.Parent as DockPanel;
                workflowDock.DockManager.EndSizing += DockManager_EndSizing;
            }
            base.OnParentChanged(e);
        }

        private void NotificationManager_SettingsChangedEvent(object sender, EventArgs args)
        {
            if (Global.WorkflowMode)
            {
                RunWorkflowMode(true);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (WorkflowViewModel != null)
            {
                WorkflowViewModel.Close();
            }
            base.Dispose(disposing);
        }

        private void WorkflowControl_Disposed(object sender, EventArgs e)
        {
            if (Global.WorkflowMode)
            {
                RunWorkflowMode(false);
            }
        }

        public static void WorkflowMode()
        {
            if (!MapValidation.IsAnalystProEdition)
            {
                Global.WorkflowMode = false;
                MessageBoxWithCustomButton.Show("Professional License Required", "This feature is available in the Professional Edition only.", "Buy Now", ConfirmationButtons.OK);
                Global.MainForm.Close();
            }

            if (!Global.BatchMode)
            {
                ActionEntry befEntry = ActionManager.GetActionByName("Workflow.WorkflowDock");
                ToolWinControl Instance = Global.WorkflowInstanc == null ? ToolWinControl.CreateDock(befEntry) : Global.WorkflowInstanc;
                if (befEntry != null)
                {
                    DockPanel dock = Global.MainForm.ShowToolWin(befEntry.Guid, true, true);
                    dock.Size = new Size(MinWidth, 100);
                    dock.Options.ShowCloseButton = false;
                }
                
                ((WorkflowControl)Instance).RunWorkflowMode(true);
                if(introFrom == null)
                {
                    introFrom = new WorkflowIntroForm();
                    Global.MainForm.AddDocument(introFrom);
                }
                Global.DocumentRecoveryManager.CheckWorkbookDocumentsForRecovery();
            }
        }
        private static void DockManager_EndSizing(object sender, EndSizingEventArgs e)
        {
            if(e.Panel == workflowDock && e.Panel.Width < MinWidth)
            {
                workflowDock.Size = new Size(MinWidth, 100);
            }
        }

        #endregion

        #region Private Methods

        private void RunWorkflowMode(bool enableWFMode)
        {
            if (enableWFMode)
            {
                if (this.originalSessionName == null)
                {
                    this.originalSessionName = Global.Settings.CurrentSession.Name;
                }
                ConfigurationWizard.SetDesktop("Workflow");
                Global.SuspendLayout(Global.MainForm);
            }
            else
            {
                ConfigurationWizard.SetDesktop(this.originalSessionName);
                this.originalSessionName = null;
            }

            Global.MainForm.BarManager.BeginUpdate();
            foreach (Bar bar in Global.MainForm.BarManager.Bars)
            {
                if (enableWFMode)
                {
                    if (bar != Global.MainForm.StatusBar && bar != Global.MainForm.MenuBar)
                    {
                        if (!originalVisibility.ContainsKey(bar))
                        {
                            originalVisibility[bar] = bar.Visible;
                        }
                        bar.Visible = false;
                    }
                }
                else
                {
                    if (originalVisibility.ContainsKey(bar))
                    {
                        bar.Visible = originalVisibility[bar];
                    }
                }
            }
            if (!enableWFMode)
            {
                originalVisibility.Clear();
            }
            Global.MainForm.BarManager.EndUpdate();
            if (enableWFMode)
            {
                Global.ResumeLayout(Global.MainForm);
            }
        }

        private static void CreateNewWorkbook(ActionEntry entry)
        {
            WorkbookViewModel.WorkbookMainModel.CreateNewWorkbook();
        }

        private static void AddStepExportToExcel(ActionEntry entry)
        {
            WorkbookViewModel.WorkbookMainModel.AddReportToSelectedItem(ReportTypeEnum.Excel);
        }

        private static void AddStepExportToExcelPivot(ActionEntry entry)
        {
            WorkbookViewModel.WorkbookMainModel.AddReportToSelectedItem(ReportTypeEnum.ExcelPivot);
        }

        private static void AddStepExportToExcelDim(ActionEntry entry)
        {
            WorkbookViewModel.WorkbookMainModel.AddReportToSelectedItem(ReportTypeEnum.ExcelDim);
        }

        private static void AddStepExportToPdf(ActionEntry entry)
        {
            WorkbookViewModel.WorkbookMainModel.AddReportToSelectedItem(ReportTypeEnum.Pdf);
        }

        private static void AddStepExportToCsv(ActionEntry entry)
        {
            WorkbookViewModel.WorkbookMainModel.AddReportToSelectedItem(ReportTypeEnum.Csv);
        }

        private static void AddStepPublish(ActionEntry entry)
        {
            WorkbookViewModel.WorkbookMainModel.AddReportToSelectedItem(ReportTypeEnum.Publish);
        }

        private static void AddStepSaveToStorage(ActionEntry entry)
        {
            WorkbookViewModel.WorkbookMainModel.AddReportToSelectedItem(ReportTypeEnum.Save);
        }

        private static void AddStepToadView(ActionEntry entry)
        {
            WorkbookViewModel.WorkbookMainModel.AddReportToSelectedItem(ReportTypeEnum.ToadView);
        }

        private static void AddStepPivotGrid(ActionEntry entry)
        {
            WorkbookViewModel.WorkbookMainModel.AddStepToSelectedItem(ProjectTypeEnum.PivotGrid, "Pivot Grid");
        }

        private static void AddStepDataCleanse(ActionEntry entry)
        {
            WorkbookViewModel.WorkbookMainModel.AddStepToSelectedItem(ProjectTypeEnum.DataCleanse, "Data Cleanse");
        }
        private static void AddStepDimViewer(ActionEntry entry)
        {
            WorkbookViewModel.WorkbookMainModel.AddStepToSelectedItem(ProjectTypeEnum.DimViewer, "Dim Viewer");
        }
        #region Activeacting
        public static void CreateNewWorkbookIdleDelegate(BarItem item)
        {
            if (WorkbookViewModel.WorkbookMainModel != null)
            {
                item.Enabled = WorkbookViewModel.WorkbookMainModel.EnableControls;
            }
        }

        public static void InsertMenuIdleDelegateExcel(BarItem item)
        {
            if (WorkbookViewModel.WorkbookMainModel != null)
            {
                SetItemVisibility(item, WorkbookViewModel.WorkbookMainModel.SelectedItemProjectType != ProjectTypeEnum.DimViewer);
            }
        }

        public static void InsertMenuIdleDelegateExcelPivot(BarItem item)
        {
            if (WorkbookViewModel.WorkbookMainModel != null)
            {
                SetItemVisibility(item, WorkbookViewModel.WorkbookMainModel.SelectedItemProjectType == ProjectTypeEnum.PivotGrid);
            }
        }

        public static void InsertMenuIdleDelegateExcelDim(BarItem item)
        {
            if (WorkbookViewModel.WorkbookMainModel != null)
            {
                SetItemVisibility(item, WorkbookViewModel.WorkbookMainModel.SelectedItemProjectType == ProjectTypeEnum.DimViewer);
            }
        }

        public static void InsertMenuIdleDelegateToadView(BarItem item)
        {
            if (WorkbookViewModel.WorkbookMainModel != null)
            {
                SetItemVisibility(item, WorkbookViewModel.WorkbookMainModel.SelectedItemProjectType == ProjectTypeEnum.SQL || WorkbookViewModel.WorkbookMainModel.SelectedItemProjectType == ProjectTypeEnum.StorageQuery);
            }
        }

        private static void SetItemVisibility(BarItem item, bool visible)
        {
            if (visible)
            {
                item.Visibility = BarItemVisibility.Always;
                item.Enabled = true;
            }
            else
            {
                item.Visibility = BarItemVisibility.Never;
                item.Enabled = false;
            }
        }
#endregion

        #endregion

        #region IWorkflowControl Members

        public void DoFileOpen(string file)
        {
            if (!Global.WorkflowMode)
            {
                Global.WorkflowMode = true;
                WorkflowMode();
            }
            if (Global.BatchMode)
            {
                EventHandler handler = null;
                handler = (o, e) =>
                {
                    workflowEngine.FileOpenCompleted -= handler;
                    workflowEngine.RunAllWorkflows();
                };
                workflowEngine.FileOpenCompleted += handler;
                workflowEngine.FileLoadingCompleted += delegate (object o, CancelEventArgs e)
                {
                    if (e.Cancel)
                    {
                        WorkflowLogging.LogInfo("Script failed, closing application.");
                        Global.BeginInvoke(new Action(Global.MainForm.Close));
                    }
                };
                workflowEngine.RunAllWorkflowsFinished += delegate (object o, EventArgs e)
                {
                    workflowEngine.WorkbookSchedulerItem.CheckNotificationEmail();
                    WorkflowLogging.LogInfo("Script processed, closing application.");
                    Global.BeginInvoke(new Action(Global.MainForm.Close));
                };
                workflowEngine.FileOpen(file);
            }
            else
            {
                WorkflowViewModel.DoFileOpen(file);
            }
        }

        public bool CanCut
        {
            get
            {
                return false;
            }
        }

        public bool CanCopy
        {
            get
            {
                return false;
            }
        }

        public bool CanPaste
        {
            get
            {
                return false;
            }
        }

        public bool CanDelete
        {
            get
            {
                return false;
            }
        }

        public bool CanSaveFile
        {
            get
            {
                return WorkflowViewModel.CanSaveFile;
            }
        }

        public bool CanSaveFileAs
        {
            get
            {
                return WorkflowViewModel.CanSaveFileAs;
            }
        }

        public bool CanClose
        {
            get
            {
                return WorkflowViewModel.CanClose;
            }
        }

        public bool CanUndo
        {
            get
            {
                return false;
            }
        }

        public bool CanRedo
        {
            get
            {
                return false;
            }
        }

        public bool CanFind
        {
            get
            {
                return false;
            }
        }

        public bool CanRefresh
        {
            get
            {
                return false;
            }
        }

        public bool CanSelectAll
        {
            get
            {
                return false;
            }
        }

        public bool CanPrint
        {
            get
            {
                return false;
            }
        }

        public bool CanRename
        {
            get
            {
                return false;
            }
        }


        public bool IsModified
        {
            get
            {
                return WorkflowViewModel.IsModified;
            }
        }

        public bool Passthrough
        {
            get
            {
                return false;
            }
        }

        public string FilterForSave
        {
            get
            {
                return @"Toad Workbook (*.twf)|*.twf";
            }
        }

        public string FileName
        {
            get
            {
                return WorkflowViewModel?.FileName;
            }
            set
            {
            }
        }

        public virtual string ShortDisplayFileName
        {
            get
            {
                if (string.IsNullOrEmpty(FileName))
                {
                    return "Workbook";
                }
                else
                {
                    return Path.GetFileName(FileName);
                }
            }
        }

        public void UpdateStatus()
        {

        }

        public void DoCut()
        {

        }

        public void DoCopy()
        {

        }

        public void DoPaste()
        {

        }

        public void DoDelete()
        {
            WorkflowViewModel.CreateNewWorkbook();
        }

        public void DoRename()
        {

        }

        public void DoFileSave(string file)
        {
            WorkflowViewModel.DoFileSave(file);
        }

        public void DoFileSaveAs(string file)
        {
            WorkflowViewModel.DoFileSaveAs(file);
        }

        public void DoUndo()
        {

        }

        public void DoRedo()
        {

        }

        public void DoFind()
        {
        }

        public void DoFindNext()
        {
        }

        public void DoRefresh()
        {
        }

        public void DoSelectAll()
        {
        }

        public void DoPrint(bool prompt)
        {
        }

        public void DoPrintPreview()
        {
        }

        public PrintDocument GetPrintDocument()
        {
            return null;
        }

        public event EventHandler StatusChanged;

        public bool DoFileSaveEx()
        {
            string msg = PluginImplementation.GetString(typeof(DocumentForm), "Save changes to {0}?", this.ShortDisplayFileName);
            DialogResult result = ConfirmationForm.Show(ConfirmationButtons.YesNoCancel, SystemIcons.Question,
                PluginImplementation.GetString(typeof(DocumentForm), "Modified File"), msg);

            if (result == DialogResult.Yes)
            {
                AutoResetEvent are = new AutoResetEvent(false);
                CancelEventHandler handler = null;
                handler = (sender, e) =>
                {
                    workflowEngine.FileSaveCompleted -= handler;
                    are.Set();
                };
                workflowEngine.FileSaveCompleted += handler;
                if (WorkflowViewModel.DoFileSave())
                {
                    while (workflowEngine.IsFileSaving)
                    {
                        Application.DoEvents();
                        are.WaitOne(1000);
                    }
                    return true;
                }
                return false;
            }
            if (result == DialogResult.No)
            {
                DeleteRecoveryFile();
                WorkflowViewModel.Close();
                return true;
            }
            return false;
        }

        #endregion

        #region IDocumentRecovery members

        public bool Recyclable { get; }

        public string PreferredExtension { get; }

        public string SuggestedFileName { get; }

        public string AutoRecoveryFileName { get; set; }

        public override string ToString()
        {
            return "Workflow " + Path.GetFileName(this.FileName);
        }

        public void SaveAutoRecoveryFile(string file)
        {
            if (IsModified)
            {
                WorkflowViewModel.DoRecoveryFileSave(file);
            }
        }

        public void LoadAutoRecoveryFile(string file)
        {
            this._recoveredWBFileName = file;
            DoFileOpen(file);
        }

        public void DeleteRecoveryFile()
        {
            Global.DocumentRecoveryManager.DeleteWorkbookRecoveryFile(AutoRecoveryFileName);
            AutoRecoveryFileName = null;
        }

        public void DeleteRecoveryFileLoaded()
        {
            if (string.IsNullOrEmpty(this._recoveredWBFileName))
            {
                return;
            }
            Global.DocumentRecoveryManager.DeleteWorkbookRecoveryFile(this._recoveredWBFileName);
            this._recoveredWBFileName = null;
        }

        public void UpdateRecoveryFileName(string newName)
        {
            if (!string.IsNullOrEmpty(newName) && AutoRecoveryFileName != newName)
            {
                Global.DocumentRecoveryManager.DeleteWorkbookRecoveryFile(AutoRecoveryFileName);
                AutoRecoveryFileName = newName;
            }
        }

        #endregion

        public void OpenOE()
        {
            if (Plugin.InvokeRequired)
            {
                Plugin.BeginInvoke(
                    new Action(delegate ()
                    {
                        this.OpenOE();
                    })
                    );
                return;
            }
            else
            {
                if (this._objectExplorerIsOpened)
                {
                    return;
                }
                Control plw = Plugin.MainForm.FindOpenedToolWin(typeof(ObjectPaletteControl));
                if (plw == null)
                {
                    plw = Plugin.MainForm.GetToolWin(typeof(ObjectPaletteControl), true);
                }
                DockPanel dockPanel = plw.Parent.Parent as DockPanel;
                DockPanelEventHandler handler = null;
                handler = (o, e) =>
                    {
                        dockPanel.ClosedPanel -= handler;
                        Plugin.MainForm.ConnectionChanged -= MainForm_ConnectionChanged;
                        this._objectExplorerIsOpened = false;
                    };
                dockPanel.ClosedPanel += handler;
                dockPanel.Options.AllowFloating = false;
                dockPanel.Options.ShowAutoHideButton = false;
                dockPanel.Options.AllowDockAsTabbedDocument = false;
                dockPanel.Options.AllowDockBottom = false;
                Plugin.MainForm.ConnectionChanged += MainForm_ConnectionChanged;
                this._objectExplorerIsOpened = true;
            }
        }

        private void MainForm_ConnectionChanged(object sender, ConnectionEventArgs e)
        {
            ObjectPaletteControl oe = Plugin.MainForm.FindOpenedToolWin(typeof(ObjectPaletteControl)) as ObjectPaletteControl;
            if (oe == null)
            {
                return;
            }
            else
            {
                if (Plugin.Connections.Length > 1)
                {
                    if (oe.PaneType != BrowserSettings.LeftPaneType.ConnectionExplorer)
                    {
                        oe.ChangePaneType(BrowserSettings.LeftPaneType.ConnectionExplorer);
                    }
                }
                else
                {
                    oe.ChangePaneType(BrowserSettings.LeftPaneType.ProjectExplorer);
                }
            }
        }

        public void PublishToRALLEREX(string projectPath , IWorkflowEngine engine)
        {
            PublishingWizardAero.PublishGenericFile(projectPath, engine);
        }

        public IWorkflowEngine CreateWorkflowEngine()
        {
            workflowEngine = new WorkflowEngine.WorkflowEngine(new ModuleFactory());
            return workflowEngine;
        }


    }
}
