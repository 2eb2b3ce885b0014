/*
 * Hosts the wizard control in a document form with a top toolbar and a bottom status bar, and lets
 * outside code drive that toolbar. Every toolbar item starts hidden. Callers show groups of items
 * through write-only bool properties and subscribe to their clicks through events that forward
 * straight to the bar items. The status bar shows the source and target connection names. Saving
 * goes through DoFileSave, which raises SaveProject so a subscriber can write the project. The
 * Automation button reuses that save path before it hands the saved file to AnalystActionManager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;

using Quest.Toad.Db;
using Quest.Toad.Gui;
using Quest.Toad.Util;
using Quest.Toad.Analyst;
using Quest.Toad.Plugin;
using Quest.Toad.Controls;
using Quest.Windows.UI;

namespace DorleRia.General.UI
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class WizardDocumentForm : ActionDocument
    {
        /// <summary>Whether the document offers "Save As" (the wizard turns it on once there is a project to save).</summary>
        public new bool CanSaveFileAs { get; set; }

        private BarManager barManager1;
        private Bar bar1;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private BarButtonItem bbiAdvOpts;
        private BarButtonItem bbiOpenScriptInEditor;
        private BarButtonItem bbiGenerateReport;
        private BarCheckItem bciShowDiff;
        private BarCheckItem bciShowEquals;
        private BarCheckItem bciShowSourceOnly;
        private BarCheckItem bciShowTargetOnly;
        private BarCheckItem bciShowDiffDetails;
        private BarButtonItem bbiShowSmartFilter;
        private BarButtonItem bbiOpenMapping;
        private BarButtonItem bbiSaveMapping;
        private BarButtonItem bbiRefreshMI;
        private BarButtonItem bbiAddMI;
        private BarButtonItem bbiDeleteMI;
        private BarButtonItem bbiDeleteAllMI;
        private BarButtonItem bbiOpenOE;
        private Bar bar2;
        private BarStaticItem bsiSourceConn;
        private BarStaticItem bsiTargetConn;
        /// <summary>
        /// Container passed to the BarManager constructor in InitializeComponent, so the manager is
        /// registered with this form's components.
        /// </summary>
        private IContainer components;
        private BarCheckItem bciGenerateTest;
        private BarEditItem beiTestPath;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit1;
        private BarButtonItem AutomationBarButton;
        /// <summary>
        /// Fills the client area and receives the form's Activated event. It is exposed to callers
        /// only through the IWizardControlSC interface.
        /// </summary>
        private WizardControlSC wizardControl;

        /// <summary>
        /// Chains to the mode constructor with WizardMode.New, so a form made without arguments
        /// starts a new wizard.
        /// </summary>
        public WizardDocumentForm() : this(WizardMode.New)
        {
            SupportsFiles = true;
        }

        /// <summary>
        /// Order matters here. InitializeComponent creates every bar item and the wizard control,
        /// and InitializeComponentOwn dereferences them, so swapping the two calls would fail with
        /// null references. The mode is applied last, once the control exists.
        /// </summary>
        public WizardDocumentForm(WizardMode mode)
        {
            InitializeComponent();
            InitializeComponentOwn();
            SupportsFiles = true;
            wizardControl.WizardMode = mode;
        }

        /// <summary>
        /// Applies runtime settings on top of the designer layout. It locks bar customization, sets
        /// images and hints, and sets every toolbar item to Never, so nothing shows until a caller
        /// turns on a group. The four object-filter checks start checked and the detail check
        /// starts unchecked.
        /// </summary>
        private void InitializeComponentOwn()
        {
            KeyPreview = true;
            // Forwards form activation to the wizard control's own handler.
            Activated += wizardControl.WizardForm_Activated;
            barManager1.Images = Global.ImageList;
            barManager1.AllowQuickCustomization = false;
            barManager1.AllowCustomization = false;
            barManager1.AllowMoveBarOnToolbar = false;
            barManager1.AllowShowToolbarsPopup = false;
            bar1.OptionsBar.DrawDragBorder = false;
            bar1.DockStyle = BarDockStyle.Top;
            bar1.OptionsBar.UseWholeRow = true;
            bbiAdvOpts.ImageIndex = 13;
            bbiAdvOpts.Hint = Global.GetString("Advanced options");
            bbiAdvOpts.Visibility = BarItemVisibility.Never;
	        bbiOpenOE.ImageIndex = 61;
	        bbiOpenOE.Hint = Global.GetString("Object Explorer");
	        bbiOpenOE.Visibility = BarItemVisibility.Never;
            bbiShowSmartFilter.ImageIndex = 139;
            bbiShowSmartFilter.Hint = Global.GetString("Show find panel");
            bbiShowSmartFilter.Visibility = BarItemVisibility.Never;
            bbiOpenScriptInEditor.ImageIndex = 278;
            bbiOpenScriptInEditor.Hint = Global.GetString("Open script in editor");
            bbiOpenScriptInEditor.Visibility = BarItemVisibility.Never;
            bbiGenerateReport.ImageIndex = 414;
            bbiGenerateReport.Hint = Global.GetString("Generate report");
            bbiGenerateReport.Visibility = BarItemVisibility.Never;
            bciShowDiff.ImageIndex = 856;
            bciShowDiff.Checked = true;
            bciShowDiff.Hint = Global.GetString("Show different objects");
            bciShowDiff.Visibility = BarItemVisibility.Never;
            bciShowEquals.ImageIndex = 857;
            bciShowEquals.Checked = true;
            bciShowEquals.Hint = Global.GetString("Show equal objects");
            bciShowEquals.Visibility = BarItemVisibility.Never;
            bciShowSourceOnly.ImageIndex = 859;
            bciShowSourceOnly.Checked = true;
            bciShowSourceOnly.Hint = Global.GetString("Show source-only objects");
            bciShowSourceOnly.Visibility = BarItemVisibility.Never;
            bciShowTargetOnly.ImageIndex = 860;
            bciShowTargetOnly.Checked = true;
            bciShowTargetOnly.Hint = Global.GetString("Show target-only objects");
            bciShowTargetOnly.Visibility = BarItemVisibility.Never;
            bciShowDiffDetails.ImageIndex = 44;
            bciShowDiffDetails.Checked = false;
            bciShowDiffDetails.Hint = Global.GetString("Show difference details");
            bciShowDiffDetails.Visibility = BarItemVisibility.Never;
            AutomationBarButton.ImageIndex = 494;
            AutomationBarButton.Hint = Global.GetString("Send comparison to Automation");
            AutomationBarButton.Visibility = BarItemVisibility.Never;
            bbiOpenMapping.ImageIndex = CompositeImageManager.CompositeImageIndex(478, 5);
            bbiOpenMapping.Hint = Global.GetString("Load mapping from file");
            bbiOpenMapping.Visibility = BarItemVisibility.Never;
            bbiSaveMapping.ImageIndex = CompositeImageManager.CompositeImageIndex(478, 6);
            bbiSaveMapping.Hint = Global.GetString("Save mapping to file");
            bbiSaveMapping.Visibility = BarItemVisibility.Never;
            bbiRefreshMI.ImageIndex = 12;
            bbiRefreshMI.Hint = Global.GetString("Refresh mapping items");
            bbiRefreshMI.Visibility = BarItemVisibility.Never;
            bbiAddMI.ImageIndex = 875;
            bbiAddMI.Hint = Global.GetString("Add mapping item");
            bbiAddMI.Visibility = BarItemVisibility.Never;
            bbiDeleteMI.ImageIndex = 876;
            bbiDeleteMI.Hint = Global.GetString("Remove mapping item");
            bbiDeleteMI.Visibility = BarItemVisibility.Never;
            bbiDeleteAllMI.ImageIndex = 877;
            bbiDeleteAllMI.Hint = Global.GetString("Remove all mapping items");
            bbiDeleteAllMI.Visibility = BarItemVisibility.Never;
            
            // Checked is set before the CheckedChanged handler is attached, so this initial value
            // does not run the handler; the path editor keeps its default Enabled state.
            bciGenerateTest.Checked = true;
            bciGenerateTest.Visibility = BarItemVisibility.Never;
            bciGenerateTest.CheckedChanged += bciGenerateTest_CheckedChanged;
            beiTestPath.AutoFillWidth = true;
            beiTestPath.Visibility = BarItemVisibility.Never;
            beiTestPath.ItemClick += beiTestPath_ItemClick;
            
            bsiSourceConn.ImageIndex = 691;
            bsiTargetConn.ImageIndex = 692;
        }

        /// <summary>
        /// Opens a save dialog seeded from the path already typed. For example, "C:\t\run.db2test"
        /// opens in "C:\t" with "run.db2test" filled in. An empty path gives no seed. Cancelling
        /// leaves EditValue unchanged.
        /// </summary>
        private void beiTestPath_ItemClick(object sender, ItemClickEventArgs e)
        {
            var path = beiTestPath.EditValue as string;
            var fi = string.IsNullOrEmpty(path) ? null : new System.IO.FileInfo(path);
            var dlg = new SaveFileDialog
            {
                DefaultExt = "db2test",
                Filter = "Test for DB2|*.db2test",
                FileName = fi != null ? fi.Name : null,
                InitialDirectory = fi != null ? fi.DirectoryName : null,
            };
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                // This stores the dialog result directly and does not go through the Db2TestPath
                // setter. The dialog's DefaultExt supplies the extension when the user omits it.
                beiTestPath.EditValue = dlg.FileName;
            }
        }

        /// <summary>
        /// Builds the toolbar (bar1), the status bar (bar2), the dock controls and the wizard
        /// control. Each bar item needs a distinct Id. MaxItemId is 30, above the highest Id used
        /// (29), so a new item should take an unused Id and keep MaxItemId above it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.wizardControl = new DorleRia.General.UI.WizardControlSC();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.bbiAdvOpts = new DevExpress.XtraBars.BarButtonItem();
            this.bbiOpenOE = new DevExpress.XtraBars.BarButtonItem();
            this.bbiShowSmartFilter = new DevExpress.XtraBars.BarButtonItem();
            this.bbiOpenScriptInEditor = new DevExpress.XtraBars.BarButtonItem();
            this.bbiGenerateReport = new DevExpress.XtraBars.BarButtonItem();
            this.bciShowDiff = new DevExpress.XtraBars.BarCheckItem();
            this.bciShowEquals = new DevExpress.XtraBars.BarCheckItem();
            this.bciShowSourceOnly = new DevExpress.XtraBars.BarCheckItem();
            this.bciShowTargetOnly = new DevExpress.XtraBars.BarCheckItem();
            this.bciShowDiffDetails = new DevExpress.XtraBars.BarCheckItem();
            this.bbiOpenMapping = new DevExpress.XtraBars.BarButtonItem();
            this.bbiSaveMapping = new DevExpress.XtraBars.BarButtonItem();
            this.bbiRefreshMI = new DevExpress.XtraBars.BarButtonItem();
            this.bbiAddMI = new DevExpress.XtraBars.BarButtonItem();
            this.bbiDeleteMI = new DevExpress.XtraBars.BarButtonItem();
            this.bbiDeleteAllMI = new DevExpress.XtraBars.BarButtonItem();
            this.bciGenerateTest = new DevExpress.XtraBars.BarCheckItem();
            this.beiTestPath = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemButtonEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.AutomationBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.bar2 = new DevExpress.XtraBars.Bar();
            this.bsiSourceConn = new DevExpress.XtraBars.BarStaticItem();
            this.bsiTargetConn = new DevExpress.XtraBars.BarStaticItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).BeginInit();
            this.SuspendLayout();
            // 
            // wizardControl
            // 
            this.wizardControl.AllowBackNext = true;
            this.wizardControl.DialogResult = System.Windows.Forms.DialogResult.None;
            this.wizardControl.Dock = DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.wizardControl, "");
            this.helpTopicProvider.SetHelpTopic(this.wizardControl, "");
            this.wizardControl.InProgress = false;
            this.wizardControl.Location = new System.Drawing.Point(0, 29);
            this.wizardControl.Name = "wizardControl";
            this.wizardControl.Size = new System.Drawing.Size(1345, 334);
            this.wizardControl.TabIndex = 0;
            this.wizardControl.TopBanner = null;
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1,
            this.bar2});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.globalImageListManager.SetGlobalImages(this.barManager1, null);
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.bbiAdvOpts,
            this.bbiOpenScriptInEditor,
            this.bbiGenerateReport,
            this.bciShowDiff,
            this.bciShowEquals,
            this.bciShowSourceOnly,
            this.bciShowTargetOnly,
            this.bciShowDiffDetails,
            this.bbiShowSmartFilter,
            this.bbiSaveMapping,
            this.bbiOpenMapping,
            this.bbiAddMI,
            this.bbiDeleteMI,
            this.bbiDeleteAllMI,
            this.bbiRefreshMI,
            this.bbiOpenOE,
            this.bsiSourceConn,
            this.bsiTargetConn,
            this.bciGenerateTest,
            this.beiTestPath,
            this.AutomationBarButton});
            this.barManager1.MaxItemId = 30;
            this.barManager1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemButtonEdit1});
            this.barManager1.StatusBar = this.bar2;
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiAdvOpts),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiOpenOE, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiShowSmartFilter, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiOpenScriptInEditor, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiGenerateReport),
            new DevExpress.XtraBars.LinkPersistInfo(this.bciShowDiff, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.bciShowEquals),
            new DevExpress.XtraBars.LinkPersistInfo(this.bciShowSourceOnly),
            new DevExpress.XtraBars.LinkPersistInfo(this.bciShowTargetOnly),
            new DevExpress.XtraBars.LinkPersistInfo(this.bciShowDiffDetails),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiOpenMapping, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiSaveMapping),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiRefreshMI, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiAddMI, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiDeleteMI),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiDeleteAllMI),
            new DevExpress.XtraBars.LinkPersistInfo(this.bciGenerateTest, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.beiTestPath),
            new DevExpress.XtraBars.LinkPersistInfo(this.AutomationBarButton)});
            this.bar1.Text = "Tools";
            // 
            // bbiAdvOpts
            // 
            this.bbiAdvOpts.Caption = "AdvOpts";
            this.bbiAdvOpts.Id = 1;
            this.bbiAdvOpts.Name = "bbiAdvOpts";
            // 
            // bbiOpenOE
            // 
            this.bbiOpenOE.Caption = "OpenOE";
            this.bbiOpenOE.Id = 22;
            this.bbiOpenOE.Name = "bbiOpenOE";
            // 
            // bbiShowSmartFilter
            // 
            this.bbiShowSmartFilter.Caption = "ShowSmartFilter";
            this.bbiShowSmartFilter.Id = 15;
            this.bbiShowSmartFilter.Name = "bbiShowSmartFilter";
            // 
            // bbiOpenScriptInEditor
            // 
            this.bbiOpenScriptInEditor.Caption = "OpenScriptInEditor";
            this.bbiOpenScriptInEditor.Id = 2;
            this.bbiOpenScriptInEditor.Name = "bbiOpenScriptInEditor";
            // 
            // bbiGenerateReport
            // 
            this.bbiGenerateReport.Caption = "GenerateReport";
            this.bbiGenerateReport.Id = 3;
            this.bbiGenerateReport.Name = "bbiGenerateReport";
            // 
            // bciShowDiff
            // 
            this.bciShowDiff.Caption = "ShowDiff";
            this.bciShowDiff.Id = 8;
            this.bciShowDiff.Name = "bciShowDiff";
            // 
            // bciShowEquals
            // 
            this.bciShowEquals.Caption = "ShowEquals";
            this.bciShowEquals.Id = 9;
            this.bciShowEquals.Name = "bciShowEquals";
            // 
            // bciShowSourceOnly
            // 
            this.bciShowSourceOnly.Caption = "ShowSourceOnly";
            this.bciShowSourceOnly.Id = 10;
            this.bciShowSourceOnly.Name = "bciShowSourceOnly";
            // 
            // bciShowTargetOnly
            // 
            this.bciShowTargetOnly.Caption = "ShowTargetOnly";
            this.bciShowTargetOnly.Id = 11;
            this.bciShowTargetOnly.Name = "bciShowTargetOnly";
            // 
            // bciShowDiffDetails
            // 
            this.bciShowDiffDetails.Id = 28;
            this.bciShowDiffDetails.Name = "bciShowDiffDetails";
            // 
            // bbiOpenMapping
            // 
            this.bbiOpenMapping.Caption = "OpenMapping";
            this.bbiOpenMapping.Id = 17;
            this.bbiOpenMapping.Name = "bbiOpenMapping";
            // 
            // bbiSaveMapping
            // 
            this.bbiSaveMapping.Caption = "SaveMapping";
            this.bbiSaveMapping.Id = 16;
            this.bbiSaveMapping.Name = "bbiSaveMapping";
            // 
            // bbiRefreshMI
            // 
            this.bbiRefreshMI.Caption = "RefreshMI";
            this.bbiRefreshMI.Id = 21;
            this.bbiRefreshMI.Name = "bbiRefreshMI";
            // 
            // bbiAddMI
            // 
            this.bbiAddMI.Caption = "AddMI";
            this.bbiAddMI.Id = 18;
            this.bbiAddMI.Name = "bbiAddMI";
            // 
            // bbiDeleteMI
            // 
            this.bbiDeleteMI.Caption = "DeleteMI";
            this.bbiDeleteMI.Id = 19;
            this.bbiDeleteMI.Name = "bbiDeleteMI";
            // 
            // bbiDeleteAllMI
            // 
            this.bbiDeleteAllMI.Caption = "DeleteAllMI";
            this.bbiDeleteAllMI.Id = 20;
            this.bbiDeleteAllMI.Name = "bbiDeleteAllMI";
            // 
            // bciGenerateTest
            // 
            this.bciGenerateTest.Caption = "Generate Test:";
            this.bciGenerateTest.Id = 26;
            this.bciGenerateTest.Name = "bciGenerateTest";
            // 
            // beiTestPath
            // 
            this.beiTestPath.Caption = "barEditItem1";
            this.beiTestPath.Edit = this.repositoryItemButtonEdit1;
            this.beiTestPath.Id = 27;
            this.beiTestPath.Name = "beiTestPath";
            // 
            // repositoryItemButtonEdit1
            // 
            this.repositoryItemButtonEdit1.AutoHeight = false;
            this.repositoryItemButtonEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemButtonEdit1.Name = "repositoryItemButtonEdit1";
            // 
            // AutomationBarButton
            // 
            this.AutomationBarButton.Caption = "Automation";
            this.AutomationBarButton.Id = 29;
            this.AutomationBarButton.ItemAppearance.Normal.Options.UseTextOptions = true;
            this.AutomationBarButton.Name = "AutomationBarButton";
            this.AutomationBarButton.ItemClick += this.AutomationBarButton_ItemClick;
            // 
            // bar2
            // 
            this.bar2.BarName = "Custom 3";
            this.bar2.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.bar2.DockCol = 0;
            this.bar2.DockRow = 0;
            this.bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.bar2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bsiSourceConn),
            new DevExpress.XtraBars.LinkPersistInfo(this.bsiTargetConn)});
            this.bar2.OptionsBar.AllowQuickCustomization = false;
            this.bar2.OptionsBar.DrawDragBorder = false;
            this.bar2.OptionsBar.UseWholeRow = true;
            this.bar2.Text = "Custom 3";
            // 
            // bsiSourceConn
            // 
            this.bsiSourceConn.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.bsiSourceConn.Caption = "No connection";
            this.bsiSourceConn.Id = 23;
            this.bsiSourceConn.Name = "bsiSourceConn";
            this.bsiSourceConn.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.bsiSourceConn.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // bsiTargetConn
            // 
            this.bsiTargetConn.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.bsiTargetConn.Caption = "No connection";
            this.bsiTargetConn.Id = 24;
            this.bsiTargetConn.Name = "bsiTargetConn";
            this.bsiTargetConn.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.bsiTargetConn.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.barDockControlTop, "");
            this.helpTopicProvider.SetHelpTopic(this.barDockControlTop, "");
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(1345, 29);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.helpTopicProvider.SetHelpFile(this.barDockControlBottom, "");
            this.helpTopicProvider.SetHelpTopic(this.barDockControlBottom, "");
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 363);
            this.barDockControlBottom.Size = new System.Drawing.Size(1345, 25);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.helpTopicProvider.SetHelpFile(this.barDockControlLeft, "");
            this.helpTopicProvider.SetHelpTopic(this.barDockControlLeft, "");
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 29);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 334);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            helpTopicProvider.SetHelpFile(this.barDockControlRight, "");
            helpTopicProvider.SetHelpTopic(this.barDockControlRight, "");
            this.barDockControlRight.Location = new System.Drawing.Point(1345, 29);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 334);
            // 
            // WizardDocumentForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add((System.Windows.Forms.Control)this.wizardControl);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            helpTopicProvider.SetHelpFile(this, "");
            helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "WizardDocumentForm";
            this.Size = new System.Drawing.Size(1345, 388);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Prepares the wizard before the document is registered with the main form. The two calls
        /// run in that order: BeforeShowDialog first, then AddDocument.
        /// </summary>
        public void ShowDocumentForm()
        {
            wizardControl.BeforeShowDialog();
            Plugin.MainForm.AddDocument(this);
        }

        /// <summary>
        /// These event accessors keep no delegates of their own. Add and remove go straight to the
        /// bar item's ItemClick or CheckedChanged, so a handler fires only while its item is
        /// visible and clicked.
        /// </summary>
        public event ItemClickEventHandler AdvOptsClick
        {
            add { bbiAdvOpts.ItemClick += value; }
            remove { bbiAdvOpts.ItemClick -= value; }
        }

        public event ItemClickEventHandler OpenOEClick
        {
            add { bbiOpenOE.ItemClick += value; }
            remove { bbiOpenOE.ItemClick -= value; }
        }

	    /// <summary>
	    /// Returns the item itself rather than an event, so callers can wire and change it
	    /// directly.
	    /// </summary>
	    public BarButtonItem ShowSmartFilterItem
        {
            get { return bbiShowSmartFilter; }
        }

        public event ItemClickEventHandler OpenScriptInEditorClick
        {
            add { bbiOpenScriptInEditor.ItemClick += value; }
            remove { bbiOpenScriptInEditor.ItemClick -= value; }
        }

        public event ItemClickEventHandler ViewReportClick
        {
            add { bbiGenerateReport.ItemClick += value; }
            remove { bbiGenerateReport.ItemClick -= value; }
        }

        public event ItemClickEventHandler ShowDiffCheckedChanged
        {
            add { bciShowDiff.CheckedChanged += value; }
            remove { bciShowDiff.CheckedChanged -= value; }
        }

        public event ItemClickEventHandler ShowEqualsCheckedChanged
        {
            add { bciShowEquals.CheckedChanged += value; }
            remove { bciShowEquals.CheckedChanged -= value; }
        }

        public event ItemClickEventHandler ShowSourceOnlyCheckedChanged
        {
            add { bciShowSourceOnly.CheckedChanged += value; }
            remove { bciShowSourceOnly.CheckedChanged -= value; }
        }

        public event ItemClickEventHandler ShowTargetOnlyCheckedChanged
        {
            add { bciShowTargetOnly.CheckedChanged += value; }
            remove { bciShowTargetOnly.CheckedChanged -= value; }
        }

        public event ItemClickEventHandler ShowDiffDetailsCheckedChanged
        {
            add { bciShowDiffDetails.CheckedChanged += value; }
            remove { bciShowDiffDetails.CheckedChanged -= value; }
        }

        public event ItemClickEventHandler OpenMappingClick
        {
            add { bbiOpenMapping.ItemClick += value; }
            remove { bbiOpenMapping.ItemClick -= value; }
        }

        public event ItemClickEventHandler SaveMappingClick
        {
            add { bbiSaveMapping.ItemClick += value; }
            remove { bbiSaveMapping.ItemClick -= value; }
        }

        public event ItemClickEventHandler RefreshMIClick
        {
            add { bbiRefreshMI.ItemClick += value; }
            remove { bbiRefreshMI.ItemClick -= value; }
        }

        public event ItemClickEventHandler AddMIClick
        {
            add { bbiAddMI.ItemClick += value; }
            remove { bbiAddMI.ItemClick -= value; }
        }

        public event ItemClickEventHandler DeleteMIClick
        {
            add { bbiDeleteMI.ItemClick += value; }
            remove { bbiDeleteMI.ItemClick -= value; }
        }

        public event ItemClickEventHandler DeleteAllMIClick
        {
            add { bbiDeleteAllMI.ItemClick += value; }
            remove { bbiDeleteAllMI.ItemClick -= value; }
        }

        public IWizardControlSC WizardControl
        {
            get { return wizardControl; }
        }

        /// <summary>
        /// The visibility properties are write-only. True maps to Always and false to Never, and
        /// nothing records the last value set.
        /// </summary>
        public bool AdvOptsVisible
        {
            set { bbiAdvOpts.Visibility = value ? BarItemVisibility.Always : BarItemVisibility.Never; }
        }

        public bool OpenOEVisible
        {
            set { bbiOpenOE.Visibility = value ? BarItemVisibility.Always : BarItemVisibility.Never; }
        }

        public bool OpenScriptInEditorVisible
        {
            set { bbiOpenScriptInEditor.Visibility = value ? BarItemVisibility.Always : BarItemVisibility.Never; }
        }

        public bool ViewReportVisible
        {
            set { bbiGenerateReport.Visibility = value ? BarItemVisibility.Always : BarItemVisibility.Never; }
        }

        /// <summary>
        /// The getter reads only the checkbox's visibility. The setter shows or hides the checkbox
        /// and the path editor together.
        /// </summary>
        public bool Db2TestAllow
        {
            get { return bciGenerateTest.Visibility == BarItemVisibility.Always; }
            set { bciGenerateTest.Visibility = beiTestPath.Visibility = value ? BarItemVisibility.Always : BarItemVisibility.Never; }
        }

        /// <summary>
        /// Returns null unless the test option is both visible and checked. Otherwise it returns
        /// whatever string the editor holds, which may be empty.
        /// </summary>
        public string Db2TestPath
        {
            get
            {
                if (!Db2TestAllow || !bciGenerateTest.Checked)
                {
                    return null;
                }
                return beiTestPath.EditValue as string;
            }
            set
            {
                // The extension is matched without regard to case. "run" becomes "run.db2test",
                // while "run.DB2TEST" is kept as is. Null and empty values are stored unchanged.
                if (!string.IsNullOrEmpty(value) && !value.EndsWith(".db2test", true, System.Globalization.CultureInfo.InvariantCulture))
                {
                    value += ".db2test";
                }
                beiTestPath.EditValue = value;
            }
        }

        /// <summary>
        /// Besides the filter checks, this also toggles the find-panel button and the Automation
        /// button. FindPanelButtonVisible sets the same find-panel item, so whichever of the two is
        /// called last decides its visibility.
        /// </summary>
        public bool FilterButtonsVisible
        {
            set
            {
                bbiShowSmartFilter.Visibility =
                bciShowDiff.Visibility =
                bciShowEquals.Visibility =
                bciShowSourceOnly.Visibility =
                bciShowTargetOnly.Visibility =
                bciShowDiffDetails.Visibility =
                AutomationBarButton.Visibility = value ? BarItemVisibility.Always : BarItemVisibility.Never;
            }
        }

	    public bool FindPanelButtonVisible
        {
            set { bbiShowSmartFilter.Visibility = value ? BarItemVisibility.Always : BarItemVisibility.Never; }
        }

        public bool MappingButtonsVisible
        {
            set
            {
		        bbiOpenMapping.Visibility =
                bbiSaveMapping.Visibility = 
                bbiRefreshMI.Visibility =
                bbiAddMI.Visibility =
                bbiDeleteMI.Visibility = 
                bbiDeleteAllMI.Visibility = value ? BarItemVisibility.Always : BarItemVisibility.Never; 
            }
        }

        /// <summary>
        /// The document is not bound to any connection. It refuses every connection, always reports
        /// null and ignores assignment. Connection names appear only as captions through SourceConn
        /// and TargetConn.
        /// </summary>
        public override bool CanHandle(IConnection connection)
        {
            return false;
        }

        public override IConnection Connection
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// FileName is set before the base save runs. SaveProject is raised afterwards with the
        /// same path, so subscribers write the project content after the base class has finished.
        /// With no subscriber, only the base save happens.
        /// </summary>
        public override void DoFileSave(string file)
        {
            FileName = file;
            base.DoFileSave(file);
            if (SaveProject != null)
            {
                SaveProject(file);
            }
        }

        public event Action<string> SaveProject;

        /// <summary>
        /// Expects a non-null value. Its DisplayName replaces the initial "No connection" caption.
        /// TargetConn does the same for the second status item.
        /// </summary>
        public ConnectParams SourceConn
        {
            set
            {
                bsiSourceConn.Caption = value.DisplayName;
            }
        }

        public ConnectParams TargetConn
        {
            set
            {
                bsiTargetConn.Caption = value.DisplayName;
            }
        }

        /// <summary>
        /// Keeps the path editor enabled only while test generation is checked.
        /// </summary>
        private void bciGenerateTest_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            beiTestPath.Enabled = bciGenerateTest.Checked;
        }

        /// <summary>
        /// Asks for a project file, saves the project there through DoFileSave, and sends that file
        /// to AnalystActionManager. Cancelling the dialog leaves fileName null, so nothing is saved
        /// or sent.
        /// </summary>
        private void AutomationBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            var fileName = (string)null;

            System.IO.Stream stream;
            var saveFileDialog1 = new SaveFileDialog();

            saveFileDialog1.Filter = "Object Compare files (*.db2cprj)|*.db2cprj";
            saveFileDialog1.FilterIndex = 1;
            saveFileDialog1.RestoreDirectory = true;

            try
            {
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    // OpenFile creates the chosen file on disk, and closing the stream at once
                    // leaves it empty. That is why the existence check below succeeds, and
                    // DoFileSave then writes the real content.
                    if ((stream = saveFileDialog1.OpenFile()) != null)
                    {
                        stream.Close();
                    }

                    fileName = saveFileDialog1.FileName;
                }
            }
            
            catch (Exception ex)
            {
                // Any failure while the dialog runs or the file is created is rethrown with the
                // original as the inner exception. In that case nothing is saved or sent.
                throw new ApplicationException("An unexpected error occurred while saving a file.", ex);
            }

            if (fileName != null & System.IO.File.Exists(fileName))
            {
                DoFileSave(fileName);
                // The event arguments pair the fixed key "DB2ServerCompare" with the path of the
                // file just saved.
                var eventArgs = new ExternalPluginSendToAutomationEventArgs("DB2ServerCompare" , fileName);
                AnalystActionManager.SendActiveFormToAutomation(eventArgs);
            }
        }
    }
}
