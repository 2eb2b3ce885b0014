/*
 * Drives a wizard form that creates or drops a DB2 LUW database. The static Create entry points
 * read the local DB2 catalog into a node map and a database map, and warn and stop when no node is
 * found. Otherwise they build the form through the action's parameterless constructor, set create
 * or drop mode from the action ID, and fill the node and alias combo boxes before showing it. On
 * load, every page gets the same help topic and the welcome page can be skipped. Page events route
 * Create to the name page and Drop to the alias page, and validating the name page starts a
 * background attach test.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DorleRia.Schema.DB2.Scripter;
using Quest.FastData;
using Quest.Toad.ActionManagement;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Controls;
using Quest.Toad.Controls.Wizard;
using Quest.Toad.DB2.FTP;
using Quest.Toad.DB2Wrapper;
using Quest.Toad.Db;
using Quest.Toad.Editor;
using Quest.Toad.Grid;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Gui;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Help;
using Quest.Toad.TreeList;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Wizards.DatabaseLUW
{
    public sealed partial class DatabaseWizard : BaseDialogForm
    {
        /// <summary>
        /// Set only in CreateWizardForm from the action ID. It selects the welcome text, the help
        /// topic, the start page when the welcome page is skipped, and where Next goes from the
        /// welcome page.
        /// </summary>
        private ActionType actionType;
        private DatabaseVersion instanceVersion;

        /// <summary>
        /// Maps each catalog node name to its TCP/IP host name. Non-TCP nodes and the DB2INSTANCE
        /// entry map to an empty string. CreateWizardForm replaces this empty map with the one
        /// built by PopulateCatalogInfo.
        /// </summary>
        private SortedDictionary<string, string> nodeList = new SortedDictionary<string, string>();
        /// <summary>
        /// Maps each cataloged database alias to its node name. Databases cataloged without a node
        /// map to the DB2INSTANCE value instead.
        /// </summary>
        private SortedDictionary<string, string> dbList = new SortedDictionary<string, string>();

        private bool isWindows;

        /// <summary>
        /// The change handler is held in a field and passed to the folder-browser factory. The
        /// single editor built from it is shared by the storage path list and all three container
        /// lists.
        /// </summary>
        private readonly EventHandler fbEditorChangedEvent;
        private RepositoryItemButtonEdit fbEditor;

        private char pathChar = '/';

        private DatabaseProperties properties;
        private DatabaseTSProperties catTSProperties;
        private DatabaseTSProperties userTSProperties;
        private DatabaseTSProperties tempTSProperties;
        private bool specifyCatTS;
        private bool specifyUserTS;
        private bool specifyTempTS;
        private FastTable permissionsTable;

        /// <summary>
        /// Toolbar of grant buttons over the permissions grid, built once in the constructor on the
        /// grid's own BarManager.
        /// </summary>
        private readonly Bar permissionsBar;
        /// <summary>
        /// Disabled, read-only cell editor registered with the permissions grid so cells can be
        /// given a non-editable editor.
        /// </summary>
        private readonly RepositoryItemTextEdit valueEmptyRepository = new RepositoryItemTextEdit();
        private readonly RepositoryItemImageComboBox grantsRepositoryComboBox = new RepositoryItemImageComboBox();
        private readonly BarButtonItem grantAddUserButton;
        private readonly BarButtonItem grantAddGroupButton;
        private readonly BarButtonItem grantAllButton;
        private readonly BarButtonItem revokeAllButton;

        private bool executeComplete = false;

        /// <summary>
        /// Non-null once an attach test thread has been started. pageDBName_ShowFromNext checks it
        /// to decide whether the name page's inputs stay enabled.
        /// </summary>
        private Thread AsyncThread;
        /// <summary>
        /// Cleared to an empty string before each attach test thread starts.
        /// </summary>
        private string AttachInfo;

        private readonly DB2ConnectMediator mediator = new DB2ConnectMediator();

        /// <summary>
        /// Statement terminator read once from DB2Settings when the form is constructed.
        /// </summary>
        private readonly string terminator;
        private string dbAlias;
        private DB2Scripter.Factory factory;
        private string createScript;
        private string createStatement;
        private string grantsScript;
        private string createResult;
        private string grantsResult;
        private string dropScript;
        private string dropResult;
        private bool connectionCreated;

        private UserLookAndFeel defaultLookAndFeel;
        private IContainer components;
        private Wizard wizard;
        private WizardPage pageWelcome;
        private WizardPage pageScript;
        private ErrorProvider errorProvider;
        private EditorControl editor;
        private WizardPage pageDBName;
        private CheckEdit cbxNoWelcome;
        private ToadLabel lblInstance;
        private WizardPage pageDBTS;
        private WizardPage pageDBPaths;
        private WizardPage pageDBProperties;
        private WizardPage pageComplete;
        private ToadLabel lblScriptExecute;
        private BarDockControl barDockControlRight;
        private TextEdit txtDBName;
        private ComboBoxEdit cbxNodes;
        private ToadLabel lblDBName;
        private ToadLabel lblCreatePassword;
        private TextEdit txtCreateUserid;
        private ToadLabel lblCreateUserid;
        private TextEdit txtCreatePassword;
        private CheckEdit ckeAutomaticStorage;
        private ToadLabel lblDBPath;
        private FolderBrowserControl fbDBPath;
        private ToadTreeList pathList;
        private TreeListColumn storagePaths;
        private SimpleButton btnPathMoveUp;
        private SimpleButton btnPathMoveDown;
        private SimpleButton btnAddPath;
        private SimpleButton btnRemovePath;
        private LivePropertyGrid DatabasePropertyGrid;
        private WizardPage pageDBParms;
        private WizardPage pageDBPermissions;
        private ToadLabel lblApply;
        private ComboBoxEdit cbxApply;
        private TabControl TSTabControl;
        private TabPage tabCatTS;
        private TabPage tabUserTS;
        private TabPage tabTempTS;
        private SplitContainerControl catTSSplitContainerControl;
        private ToadTreeList catTSContainerList;
        private TreeListColumn catTSColumnContainerType;
        private RepositoryItemComboBox catTSContainerTypeComboBoxEdit;
        private TreeListColumn catTSColumnContainerLocation;
        private TreeListColumn catTSColumnContainerSize;
        private RepositoryItemButtonEdit catTSContainerSizeButtonEdit;
        private LivePropertyGrid catTSPropertyGrid;
        private ToadLabel lblCatTSContainers;
        private SimpleButton btnCatTSMoveDown;
        private SimpleButton btnCatTSMoveUp;
        private SimpleButton btnCatTSRemove;
        private SimpleButton btnCatTSAdd;
        private SplitContainerControl userTSSplitContainerControl;
        private SimpleButton btnUserTSRemove;
        private SimpleButton btnUserTSAdd;
        private SimpleButton btnUserTSMoveDown;
        private SimpleButton btnUserTSMoveUp;
        private ToadLabel lblUserTSContainers;
        private ToadTreeList userTSContainerList;
        private TreeListColumn userTSColumnContainerType;
        private RepositoryItemComboBox userTSContainerTypeComboBoxEdit;
        private TreeListColumn userTSColumnContainerLocation;
        private TreeListColumn userTSColumnContainerSize;
        private RepositoryItemButtonEdit userTSContainerSizeButtonEdit;
        private LivePropertyGrid userTSPropertyGrid;
        private SplitContainerControl tempTSSplitContainerContro;
        private SimpleButton btnTempTSRemove;
        private SimpleButton btnTempTSAdd;
        private SimpleButton btnTempTSMoveDown;
        private SimpleButton btnTempTSMoveUp;
        private ToadLabel lblTempTSContainers;
        private ToadTreeList tempTSContainerList;
        private TreeListColumn tempTSColumnContainerType;
        private RepositoryItemComboBox tempTSContainerTypeComboBoxEdit;
        private TreeListColumn tempTSColumnContainerLocation;
        private TreeListColumn tempTSColumnContainerSize;
        private RepositoryItemButtonEdit tempTSContainerSizeButtonEdit;
        private LivePropertyGrid tempTSPropertyGrid;
        private BarEditItem progressItem;
        private ToadLabel lblAlias;
        private TextEdit txtCatalogAs;
        private MarqueeProgressBarControl attachProgressBar;
        private MarqueeProgressBarControl scriptProgressBar;
        private ToadGridControl PermissionsGridControl;
        private WizardPage pageToadConnection;
        private ConnectionPropertiesControl ToadConnectionPropertiesControl;
        private SimpleButton btnCreateConnection;
        private WizardPage pageScriptResults;
        private MemoEdit memoScriptResults;
        private TextEdit txtTerritory;
        private ToadLabel lblTerritory;
        private TextEdit txtCodeset;
        private ToadLabel lblCodeset;
        private ToadLabel lblCollate;
        private ComboBoxEdit cbxCollate;
        private CheckEdit ckeAutoconfigure;
        private WizardPage pageDBAlias;
        private ComboBoxEdit cbxAliasName;
        private ToadLabel lblDBAlias;
        private TextEdit txtDropPassword;
        private ToadLabel lblDropPassword;
        private TextEdit txtDropUserid;
        private ToadLabel lblDropUserid;
        private CheckEdit ckeDropToadConnections;
        private DatabaseAutoconfigureGridControl autoconfigureGridControl;

        public DatabaseWizard()
        {
            // Must run first, because every designer control used below is created here.
            InitializeComponent();

            terminator = DB2Settings.Instance.StatementTerminator;

            errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            // Masks both password boxes with a filled circle.
            txtCreatePassword.Properties.PasswordChar = '\u25CF';
            txtDropPassword.Properties.PasswordChar = '\u25CF';

            fbEditorChangedEvent = fbEditor_EditValueChanged;
            // One folder-browser editor serves column 0 of the storage path list and column 1
            // (location) of each tablespace container list, so any edit in those cells reaches
            // fbEditor_EditValueChanged.
            fbEditor = FolderBrowserControl.NewRepositoryItemFolderBrowser(fbEditorChangedEvent);
            fbEditor.EditValueChanged += fbEditor_EditValueChanged;
            pathList.Columns[0].ColumnEdit = fbEditor;
            catTSContainerList.Columns[1].ColumnEdit = fbEditor;
            userTSContainerList.Columns[1].ColumnEdit = fbEditor;
            tempTSContainerList.Columns[1].ColumnEdit = fbEditor;

            // The apply combo and the autoconfigure grid start disabled.
            cbxApply.Enabled = false;
            autoconfigureGridControl.Enabled = false;

            // The bar is locked down: it cannot be deleted, renamed, closed or customized. It
            // fills the whole top row of the grid.
            permissionsBar = new Bar(PermissionsGridControl.BarManager);
            permissionsBar.BarName = "permissionsBar";
            permissionsBar.DockCol = 0;
            permissionsBar.DockRow = 0;
            permissionsBar.DockStyle = BarDockStyle.Top;
            permissionsBar.OptionsBar.AllowDelete = false;
            permissionsBar.OptionsBar.AllowQuickCustomization = false;
            permissionsBar.OptionsBar.AllowRename = false;
            permissionsBar.OptionsBar.DisableClose = true;
            permissionsBar.OptionsBar.DisableCustomization = true;
            permissionsBar.OptionsBar.DrawDragBorder = false;
            permissionsBar.OptionsBar.UseWholeRow = true;
            permissionsBar.Text = "Database Permissions";

            // Image indices refer to the image list used by the grid's bar manager. Hints are
            // passed through Global.GetString for localization.
            grantAddUserButton = new BarButtonItem();
            grantAddUserButton.ImageIndex = 114;
            grantAddUserButton.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            grantAddUserButton.Hint = Global.GetString("Add user");
            grantAddUserButton.ItemClick += grantAddUserButton_ItemClick;

            grantAddGroupButton = new BarButtonItem();
            grantAddGroupButton.ImageIndex = 103;
            grantAddGroupButton.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            grantAddGroupButton.Hint = Global.GetString("Add group");
            grantAddGroupButton.ItemClick += grantAddGroupButton_ItemClick;

            grantAllButton = new BarButtonItem();
            grantAllButton.ImageIndex = 384;
            grantAllButton.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            grantAllButton.Hint = Global.GetString("Grant all privileges for selected rows");

            revokeAllButton = new BarButtonItem();
            revokeAllButton.ImageIndex = 385;
            revokeAllButton.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            revokeAllButton.Hint = Global.GetString("Revoke all privileges for selected rows");

            // Registered with the grid's repository so the per-cell editor handler can hand out
            // this disabled editor.
            valueEmptyRepository.Enabled = false;
            valueEmptyRepository.ReadOnly = true;
            PermissionsGridControl.RegisterRepository(valueEmptyRepository);

            permissionsBar.AddItems(new BarItem[] { grantAddUserButton, grantAddGroupButton, grantAllButton, revokeAllButton });

            // The grant combo draws its item icons from Global.ImageList. Its Enter and
            // value-change handlers follow the user's edits to grant cells.
            grantsRepositoryComboBox.SmallImages = Global.ImageList;
            grantsRepositoryComboBox.Enter += grantsRepositoryComboBox_Enter;
            grantsRepositoryComboBox.EditValueChanged += GrantsRepositoryEditor_EditValueChanged;
            PermissionsGridControl.RegisterRepository(grantsRepositoryComboBox);

            // Hooks the grid view for custom cell drawing, its right-click menu, and choosing an
            // editor per row and cell.
            PermissionsGridControl.GridView.CustomDrawCell += PermissionsGridView_CustomDrawCell;
            PermissionsGridControl.GridView.PopupMenuShowing += PermissionsGridView_PopupMenuShowing;
            PermissionsGridControl.GridView.CustomRowCellEdit += PermissionsGridView_CustomRowCellEdit;
        }

        /// <summary>
        /// Passes straight through to the base form's UseDefaultIcon and is hidden from the
        /// designer's property browser.
        /// </summary>
        [Browsable(false)]
        public bool DBWizardUseDefaultIcon
        {
            get { return base.UseDefaultIcon; }
            set { base.UseDefaultIcon = value; }
        }

        /// <summary>
        /// Entry point for a bar item click. The catalog is read first so the "no nodes" warning
        /// appears before any form is built. If the clicked item has no UIActionEntry, nothing else
        /// happens.
        /// </summary>
        public static void Create(object sender, ItemClickEventArgs e)
        {
            var nodeList = new SortedDictionary<string, string>();
            var dbList = new SortedDictionary<string, string>();
            PopulateCatalogInfo(nodeList, dbList);

            // A count can't be negative, so this triggers only on an empty node map, which
            // includes the case where the catalog read failed before adding any node.
            if (nodeList.Count <= 0)
            {
                ConfirmationForm.Show(Global.GetString("No LUW nodes exist in the catalog."),
                    new ConfButtons(ConfirmationButtons.OK),
                    new ConfIcon(SystemIcons.Warning),
                    new ConfCaption(Global.GetString("Toad")));
                return;
            }

            UIActionEntry entry = UIActionEntry.GetUIActionEntry(e.Item);
            if (entry != null)
            {
                ActionEntry actionEntry = entry.InvocationPoint.Action;
                CreateWizardForm(actionEntry, nodeList, dbList);
            }
        }

        /// <summary>
        /// Same flow as the click overload, but the action entry is given directly.
        /// </summary>
        public static void Create(ActionEntry entry)
        {
            var nodeList = new SortedDictionary<string, string>();
            var dbList = new SortedDictionary<string, string>();
            PopulateCatalogInfo(nodeList, dbList);

            if (nodeList.Count <= 0)
            {
                ConfirmationForm.Show(Global.GetString("No LUW nodes exist in the catalog."),
                    new ConfButtons(ConfirmationButtons.OK),
                    new ConfIcon(SystemIcons.Warning),
                    new ConfCaption(Global.GetString("Toad")));
                return;
            }

            CreateWizardForm(entry, nodeList, dbList);
        }

        /// <summary>
        /// Fills both maps from the local DB2 catalog. Nodes come first, so each database can be
        /// checked against the known node names. The catch-all swallows any failure, leaving
        /// whatever was added up to that point.
        /// </summary>
        private static void PopulateCatalogInfo(SortedDictionary<string, string> nodeList, SortedDictionary<string, string> dbList)
        {
            DB2NodeCollection dcl = null;
            string instanceName = string.Empty;

            try
            {
                // Nodes whose OSType is 8 are skipped. Each node is added with Add, which throws
                // on a duplicate key, and that throw ends the whole scan through the empty catch.
                dcl = new DB2NodeCollection(true, true);

                foreach (DictionaryEntry o in dcl)
                {
                    DB2Node entry = o.Value as DB2Node;
                    if (entry != null && entry.OSType != 8)
                    {
                        // TCP nodes keep their host name. Other nodes are listed with an empty
                        // host unless they are unnamed or named "Local".
                        if (entry.ProtocolType.StartsWith("TCP"))
                        {
                            nodeList.Add(entry.NodeName, entry.TCPIPHostName);
                        }
                        else if (entry.NodeName != "Local" && !string.IsNullOrEmpty(entry.NodeName))
                        {
                            nodeList.Add(entry.NodeName, string.Empty);
                        }
                    }
                }

                DatabasesCollection dc = dcl.Databases;
                // The current DB2 instance is added as a node with no host. For example, with
                // DB2INSTANCE set to "DB2", nodeList gains "DB2" → "". If the variable is unset,
                // nothing is added and instanceName stays empty.
                instanceName = System.Environment.GetEnvironmentVariable("DB2INSTANCE");
                if (!string.IsNullOrEmpty(instanceName))
                    nodeList.Add(instanceName, "");

                foreach (DictionaryEntry o in dc)
                {
                    DB2Wrapper.Database entry = o.Value as DB2Wrapper.Database;
                    if (entry != null)
                    {
                        // A database is kept only if it has no node or its node is already in
                        // nodeList. For example, an alias cataloged with no node becomes
                        // dbList[alias] = "DB2" under the instance above. It maps to "" when
                        // DB2INSTANCE is unset.
                        if (string.IsNullOrEmpty(entry.NodeName) || nodeList.ContainsKey(entry.NodeName))
                        {
                            if (string.IsNullOrEmpty(entry.NodeName))
                            {
                                dbList.Add(entry.AliasName, instanceName);
                            }
                            else
                            {
                                dbList.Add(entry.AliasName, entry.NodeName);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds and shows the wizard from the action's registered type. That type must have a
        /// public parameterless constructor and cast to DatabaseWizard, or the call throws.
        /// </summary>
        private static void CreateWizardForm(ActionEntry entry, SortedDictionary<string, string> nodeList, SortedDictionary<string, string> dbList)
        {
            ConstructorInfo constructorInfo = entry.Invoker.ActionType.GetConstructor(Type.EmptyTypes);
            DatabaseWizard wizard = (DatabaseWizard)constructorInfo.Invoke(new object[] { });

            // When the action has a glyph, it becomes the window icon through a bitmap's icon
            // handle, and the default icon is turned off.
            Image image = entry.Glyph;
            if (image != null)
            {
                var bitmap = new Bitmap(image);
                wizard.Icon = Icon.FromHandle(bitmap.GetHicon());
                wizard.UseDefaultIcon = false;
            }

            // Any action ID containing "Drop" gives drop mode. Every other ID gives create mode.
            if (entry.ActionID.Contains("Drop"))
            {
                wizard.actionType = ActionType.Drop;
                wizard.pageWelcome.Description = Global.GetString("This wizard guides you through the process of dropping an LUW DB2 database.");
            }
            else
            {
                wizard.actionType = ActionType.Create;
                wizard.pageWelcome.Description = Global.GetString("This wizard guides you through the process of creating an LUW DB2 database.");
            }

            // The maps are stored and the combo boxes filled before Show, so the Load handler and
            // the first pages see them. The alias combo is filled only when at least one database
            // was found.
            wizard.nodeList = nodeList;
            wizard.dbList = dbList;
            wizard.cbxNodes.Properties.Items.AddRange(nodeList.Keys);
            if (dbList.Count > 0)
                wizard.cbxAliasName.Properties.Items.AddRange(dbList.Keys);
            // Show is modeless, so the static caller returns while the wizard stays open.
            wizard.Show();
        }

        private void CreateDatabaseWizard_Load(object sender, EventArgs e)
        {
            // Every page gets the same help file and one topic chosen by mode. F1 on any page
            // therefore opens the same topic.
            string helpLink = (actionType == ActionType.Drop ? DropDBHelp : CreateDBHelp);
            helpTopicProvider.SetHelpFile(pageWelcome, "TS90.chm");
            helpTopicProvider.SetHelpTopic(pageWelcome, helpLink);
            helpTopicProvider.SetHelpFile(pageDBAlias, "TS90.chm");
            helpTopicProvider.SetHelpTopic(pageDBAlias, helpLink);
            helpTopicProvider.SetHelpFile(pageDBName, "TS90.chm");
            helpTopicProvider.SetHelpTopic(pageDBName, helpLink);
            helpTopicProvider.SetHelpFile(pageDBPaths, "TS90.chm");
            helpTopicProvider.SetHelpTopic(pageDBPaths, helpLink);
            helpTopicProvider.SetHelpFile(pageDBProperties, "TS90.chm");
            helpTopicProvider.SetHelpTopic(pageDBProperties, helpLink);
            helpTopicProvider.SetHelpFile(pageDBTS, "TS90.chm");
            helpTopicProvider.SetHelpTopic(pageDBTS, helpLink);
            helpTopicProvider.SetHelpFile(pageDBParms, "TS90.chm");
            helpTopicProvider.SetHelpTopic(pageDBParms, helpLink);
            helpTopicProvider.SetHelpFile(pageDBPermissions, "TS90.chm");
            helpTopicProvider.SetHelpTopic(pageDBPermissions, helpLink);
            helpTopicProvider.SetHelpFile(pageScript, "TS90.chm");
            helpTopicProvider.SetHelpTopic(pageScript, helpLink);
            helpTopicProvider.SetHelpFile(pageScriptResults, "TS90.chm");
            helpTopicProvider.SetHelpTopic(pageScriptResults, helpLink);
            helpTopicProvider.SetHelpFile(pageToadConnection, "TS90.chm");
            helpTopicProvider.SetHelpTopic(pageToadConnection, helpLink);
            helpTopicProvider.SetHelpFile(pageComplete, "TS90.chm");
            helpTopicProvider.SetHelpTopic(pageComplete, helpLink);

            // All pages share one help handler, which looks up the topic for whichever page is
            // current.
            pageWelcome.ShowHelp += pageChooseAction_ShowHelp;
            pageDBAlias.ShowHelp += pageChooseAction_ShowHelp;
            pageDBName.ShowHelp += pageChooseAction_ShowHelp;
            pageDBPaths.ShowHelp += pageChooseAction_ShowHelp;
            pageDBProperties.ShowHelp += pageChooseAction_ShowHelp;
            pageDBTS.ShowHelp += pageChooseAction_ShowHelp;
            pageDBParms.ShowHelp += pageChooseAction_ShowHelp;
            pageDBPermissions.ShowHelp += pageChooseAction_ShowHelp;
            pageScript.ShowHelp += pageChooseAction_ShowHelp;
            pageScriptResults.ShowHelp += pageChooseAction_ShowHelp;
            pageToadConnection.ShowHelp += pageChooseAction_ShowHelp;
            pageComplete.ShowHelp += pageChooseAction_ShowHelp;

            // Skipping the welcome page means starting further in: Drop starts at page index 1 and
            // Create at index 2.
            if (!showWelcome)
            {
                if (actionType == ActionType.Drop)
                {
                    wizard.StartPageIndex = 1;
                }
                else
                {
                    wizard.StartPageIndex = 2;
                }
            }
        }

        /// <summary>
        /// Opens help for the wizard's current page. It does nothing if the sender is not a Wizard
        /// or the page has no topic.
        /// </summary>
        private void pageChooseAction_ShowHelp(Object sender, EventArgs e)
        {
            Wizard wizard = sender as Wizard;
            if (wizard != null)
            {
                string helpTopic = helpTopicProvider.GetHelpTopic(wizard.Page);
                string helpFile = helpTopicProvider.GetHelpFile(wizard.Page);

                if (helpTopic != null && helpTopic.Length > 0)
                {
                    // Always show web help
                    bool internalHelp = false;
                    // InternalHelp is switched off for the call so the web help is shown, then
                    // switched back on only if it was on before.
                    if (Global.Settings.InternalHelp == true)
                    {
                        internalHelp = true;
                        Global.Settings.InternalHelp = false;
                    }

                    // Uses the page's help file when one is set. Otherwise it shows the topic by
                    // itself.
                    if (helpFile != null && helpFile.Length > 0)
                    {
                        HelpSystem.ShowTopic(helpTopic, helpFile, true);
                    }
                    else
                    {
                        HelpSystem.ShowTopic(helpTopic, true);
                    }

                    if (internalHelp == true)
                    {
                        Global.Settings.InternalHelp = true;
                    }
                }
            }
        }

        /// <summary>
        /// Tracks the inverse of the "don't show welcome" checkbox. It is read when the form loads
        /// to pick the start page.
        /// </summary>
        private bool showWelcome = true;
        private void cbxNoWelcome_CheckedChanged(object sender, EventArgs e)
        {
            if (cbxNoWelcome.Checked)
            {
                showWelcome = false;
            }
            else
            {
                showWelcome = true;
            }
        }

        /// <summary>
        /// Setting e.Page picks the next page: Create goes to the name page and Drop to the alias
        /// page.
        /// </summary>
        private void pageWelcome_CloseFromNext(object sender, PageEventArgs e)
        {
            if (actionType == ActionType.Create)
            {
                e.Page = pageDBName;
            }
            else
            {
                e.Page = pageDBAlias;
            }
        }

        /// <summary>
        /// Inputs stay disabled once an attach test thread has been started, and enabled otherwise.
        /// </summary>
        private void pageDBName_ShowFromNext(object sender, EventArgs e)
        {
            pageDBName_Focus();
            if (AsyncThread != null)
            {
                EnablePageDBName(false);
            }
            else
            {
                EnablePageDBName(true);
            }
        }

        private void pageDBName_ShowFromBack(object sender, EventArgs e)
        {
            pageDBName_Focus();
        }

        /// <summary>
        /// Focuses the node combo until a node is chosen, then the create userid box. CanFocus
        /// keeps it from focusing a hidden or disabled control.
        /// </summary>
        private void pageDBName_Focus()
        {
            Control focusControl;
            if (cbxNodes.SelectedIndex < 0)
            {
                focusControl = cbxNodes;
            }
            else
            {
                focusControl = txtCreateUserid;
            }
            if (focusControl.CanFocus)
                focusControl.Focus();
        }

        /// <summary>
        /// The catalog alias follows every change to the database name, overwriting any alias typed
        /// by hand.
        /// </summary>
        private void txtDBName_TextChanged(object sender, EventArgs e)
        {
            txtCatalogAs.Text = txtDBName.Text;
        }

        /// <summary>
        /// Setting e.Page to this page holds the wizard here both when validation fails and when
        /// the attach test starts.
        /// </summary>
        private void pageDBName_CloseFromNext(object sender, PageEventArgs e)
        {
            e.Page = pageDBName;
            Control errorControl = null;

            // Clears old errors so only the current failures are flagged.
            errorProvider.Clear();
            if (cbxNodes.SelectedIndex < 0)
            {
                errorProvider.SetError(cbxNodes, Global.GetString("Target node has not been selected"));
                errorControl = cbxNodes;
            }
            // A password is required only when a userid is given. With both left blank, the check
            // passes.
            if (!string.IsNullOrEmpty(txtCreateUserid.Text) && string.IsNullOrEmpty(txtCreatePassword.Text))
            {
                errorProvider.SetError(txtCreatePassword, Global.GetString("Password not provided for userid"));
                if (errorControl == null)
                {
                    errorControl = txtCreatePassword;
                }
            }
            // The name is checked after RealObjectName, not as typed.
            if (string.IsNullOrEmpty(Trl.TrlUtil.RealObjectName(txtDBName.Text)))
            {
                errorProvider.SetError(txtDBName, Global.GetString("Database name not provided"));
                if (errorControl == null)
                {
                    errorControl = txtDBName;
                }
            }

            // Focus goes to the first failing control in the order node, password, name. For
            // example, a userid with no password and a blank name flags both fields and focuses
            // the password box.
            if (errorControl != null)
            {
                if (errorControl.CanFocus)
                    errorControl.Focus();
            }
            else
            {
                // With all checks passing, AttachInfo is reset and the TestAttach thread is
                // created. The marquee bar is shown and started before the thread starts.
                AttachInfo = string.Empty;
                AsyncThread = Plugin.Plugin.CreateThread(TestAttach);
                attachProgressBar.Visible = true;
                attachProgressBar.Properties.Stopped = false;
                AsyncThread.Start();
            }
        }
    }
}
