/*
 * Hosts a multi-page DevExpress wizard that gathers the settings for publishing an object to a
 * server connection. The first page acts as a summary, and every forward move from a detail page
 * comes back to it after copying that page's summary text or values into the shared
 * `publishingAction`. Assigning a different, non-null `PublishingConnection` raises
 * `ConnectionChanged`, which reloads folders, object names, tags, sharing, authentication, bind
 * variables and schedule settings in a fixed order. Most control updates are wrapped in
 * `Global.Invoke`. The `loading` and `dontRefreshBindvars` flags decide which of those reload
 * steps run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Analyst;
using Quest.Toad.ConnectionManager;
using Quest.Toad.CloudDB.DOE;
using Quest.Toad.CloudDB.Trl;
using Quest.Toad.CloudDB.Trl.Publishing;
using Quest.Toad.CloudDB.Utils;
using Quest.Toad.Db;
using Quest.Toad.DimensionalBrowser;
using Quest.Toad.Editor;
using Quest.Toad.Gui;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Map;
using Quest.Toad.Processing;
using Quest.Toad.Publishing;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.WorkflowInterface;

namespace Quest.Toad.CloudDB.Publishing
{
    public partial class PublishingWizardAero : BaseDialogForm, IPublishingWizard
    {
        private EventHandler onFinished;

        /// <summary>
        /// Chooses the Finish button caption on the summary page: "OK" when set, "Publish"
        /// otherwise.
        /// </summary>
        private bool doNotPublish;
        public bool DoNotPublish
        {
            get
            {
                return doNotPublish;
            }
            set
            {
                doNotPublish = value;
            }
        }

        private bool forAutomation;
        public bool ForAutomation
        {
            get
            {
                return forAutomation;
            }
            set
            {
                forAutomation = value;
            }
        }

        /// <summary>
        /// Reads and writes the `Enabled` state of the object-name combo box directly, so it keeps
        /// no state of its own.
        /// </summary>
        public bool ObjectNameEnabled
        {
            get
            {
                return this.cbeObjectName.Enabled;
            }
            set
            {
                this.cbeObjectName.Enabled = value;
            }
        }

        public bool HideAppend { get; set; }

        public IWorkflowEngine WorkflowEngine { get; set; }

        private bool forWorkbook = false;
        private TableLayoutPanel treeListLayout;
        private IDataParameter[] predefinedParameters;
        /// <summary>
        /// Shared publishing state that every page writes into. It must be set before a connection
        /// is assigned, because the `PublishingConnection` setter reads its `ObjectType`.
        /// </summary>
        public PublishingAction publishingAction;
        private ITrl Trl;
        private FolderMoveControl folderControl;
        private ConnectionManager.ConnectionControl connectionControlQuery;
        private string connectionWarning;
        /// <summary>
        /// While true, `ValidateFinishButton` is skipped after a connection change and the
        /// credential and authentication controls are not re-initialized.
        /// </summary>
        private bool loading = false;
        private IConnection publishingConnection;
        private BaseSqlTrl allobjectsInfoTrl;
        private int stepCount;
        private bool objectExist = false;
        /// <summary>
        /// Starts as true, so the first connection change skips `PreprocessBindVariables` and only
        /// clears the flag. Every later change re-runs bind-variable processing.
        /// </summary>
        private bool dontRefreshBindvars = true;
        private ITrl objectTrl;
        private bool fullyQualifiedObjectExists = false;
        private PublishingSettings settings = PublishingSettings.Instance;
        private string destinationError = Global.GetString("New destinations can not start with 'data_'. Please click this button and enter in another name!");
        private bool ReturnEngineOnly = false;
        private IPublishingEngine EngineToReturn;
        /// <summary>
        /// Static, so its value is shared by every wizard instance in the process. It is one of the
        /// conditions for showing the credentials link.
        /// </summary>
        private static bool publishGenericFile = false;
        /// <summary>
        /// When non-null, `ClearTagltFields` wipes the tags and description on each connection
        /// change.
        /// </summary>
        private ITrl existingTrlOnRALLEREX;
        private int bgwCount;
        private BindingList<DimContainer> containersList = new BindingList<DimContainer>();
        private object bgwLock = new object();
        private object bgwLockDataset = new object();

        private IContainer components;
        private DevExpress.XtraWizard.WizardControl wizardControlPublish;
        private DevExpress.XtraWizard.WelcomeWizardPage welcomeWizardPage;
        private DevExpress.XtraWizard.WizardPage wizardPageSharing;
        private DevExpress.XtraWizard.WizardPage wizardPageSnapshotRefresh;
        private DevExpress.XtraWizard.WizardPage wizardPageAuthentication;
        private DevExpress.XtraWizard.WizardPage wizardPageIndexing;
        private DevExpress.XtraWizard.WizardPage wizardPageSQL;
        private DevExpress.XtraWizard.WizardPage wizardPageBindVars;
        private DevExpress.XtraEditors.SimpleButton btnApply;
        private DevExpress.XtraEditors.PanelControl panelSummary;
        private DevExpress.XtraEditors.MemoEdit memoEditDescription;
        private LinkLabel linkLabelSQL;
        private DevExpress.XtraEditors.GroupControl grpMappingDetails;
        private DevExpress.XtraEditors.PictureEdit pePublishTypeTooltip;
        private DevExpress.XtraEditors.LabelControl lblObjectWarning;
        private DevExpress.XtraEditors.ImageComboBoxEdit cmbPublishType;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.CheckEdit chkOverwrite;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.GroupControl grpDestinationOptions;
        private DevExpress.XtraEditors.PopupContainerControl popupContainerControlFolder;
        private DevExpress.XtraEditors.PopupContainerControl popupContainerControl1;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.SimpleButton btnConnectionProperties;
        private DevExpress.XtraEditors.LabelControl lblTeamServerConnection;
        private DevExpress.XtraEditors.PopupContainerEdit cbeConnection;
        private DevExpress.XtraEditors.PopupContainerEdit popupContainerEditFolder;
        private DevExpress.XtraEditors.LabelControl lcSQL;
        private DevExpress.XtraEditors.LabelControl lcSharing;
        private DevExpress.XtraEditors.LabelControl labelControlDesc;
        private LinkLabel linkLabelIndexing;
        private DevExpress.XtraEditors.LabelControl labelControlTag;
        private LinkLabel linkLabelRefresh;
        private DevExpress.XtraEditors.LabelControl lcRefresh;
        private LinkLabel linkLabelAuthentication;
        private DevExpress.XtraEditors.LabelControl lcIndexing;
        private LinkLabel linkLabelSharing;
        private DevExpress.XtraEditors.LabelControl lcAuthentication;
        private ObjectVisibilityControl objectVisibilityControl1;
        private PublishingAuthenticationControl publishingAuthenticationControl1;
        private PublishingIndexingControl publishingIndexingControl1;
        private EditorControl editorControl1;
        private ErrorProvider errorProvider;
        private PublishingSnapshotSchedueler publishingSnapshotSchedueler1;
        private TagInterface.TagIt tagIt1;
        private DevExpress.XtraEditors.SimpleButton btnTutorial;
        private DevExpress.XtraEditors.SimpleButton btnReset;
        private DevExpress.XtraEditors.LabelControl lbConnWarning;
        private DevExpress.XtraEditors.LabelControl lbDestinationWarning;
        private DevExpress.XtraEditors.CheckEdit ceTestRunScript;
        private DevExpress.XtraEditors.PictureEdit peFTPwarning;
        private DevExpress.XtraEditors.CheckEdit ceAppend;
        private DevExpress.XtraWizard.WizardPage wizardPageCredential;
        private PublishingCredentialControl publishingCredentialControl1;
        private LinkLabel linkLabelCredentials;
        private DevExpress.XtraEditors.LabelControl lcCredentials;
        private DevExpress.XtraEditors.PictureEdit peCredentialsWarning;
        private DevExpress.XtraEditors.SimpleButton btnDestinationSchema;
        private DevExpress.XtraEditors.ComboBoxEdit cbeObjectName;
        private DevExpress.XtraEditors.CheckEdit ceEmailNotifications;
        private DevExpress.XtraEditors.LabelControl lblBindVarWarning;
        private DevExpress.XtraEditors.LabelControl lcIncludesDefVars;
        private ParameterControl pcBindVars;
        private DevExpress.XtraEditors.LabelControl lcParameters;
        private LinkLabel linkBindVariables;
        private LinkLabel linkPublishDetail;
        private DevExpress.XtraEditors.LabelControl lblInnerViewsWarning;
        private DevExpress.XtraWizard.WizardPage wizardPagePublishConainers;
        private DevExpress.XtraGrid.GridControl gridControlContainersPublish;
        private DevExpress.XtraGrid.Views.Grid.GridView containersGridView;
        private DevExpress.XtraEditors.PictureEdit peSharingWaring;
        private DevExpress.XtraEditors.PictureEdit peIndexWarning;
        private DevExpress.XtraEditors.PanelControl pnlDetails;
        private FlowLayoutPanel flowLayoutPanel1;
        private FlowLayoutPanel flowLayoutPanel2;
        private DevExpress.XtraEditors.LabelControl lcSelectedSteps;
        private LinkLabel linkEdit;
        private DevExpress.XtraEditors.PictureEdit peWorkbookWarning;
        private DevExpress.XtraEditors.LabelControl lcWorkbookWarning;

        /// <summary>
        /// `InitializeComponent` runs first because every later step touches designer-created
        /// controls. The folder control and credential defaults are set up before the
        /// `ConnectionChanged` handler is attached.
        /// </summary>
        public PublishingWizardAero()
        {
            InitializeComponent();
            // Builds the connection selector control, which is shown on the connection popup.
            SetUpConnectionControl();
            SetupFolderControl();
            // Fills the credential control with the current user's credentials as soon as the
            // dialog is built.
            SetupDefaultCredential();
            ConnectionChanged += new EventHandler(PublishingWizard_ConnectionChanged);
            tagIt1.MouseLeave += new EventHandler(tagIt1_MouseLeave);
            this.cmbPublishType.Properties.SmallImages = Global.ImageList;
            btnTutorial.ImageList = Global.ImageList;
            btnTutorial.ImageIndex = 501;
            pePublishTypeTooltip.Image = Global.ImageList.Images[331];

            peFTPwarning.Image = Global.ImageList.Images[199];
            peSharingWaring.Image = Global.ImageList.Images[199];
            peCredentialsWarning.Image = Global.ImageList.Images[330];
            peIndexWarning.Image = Global.ImageList.Images[199];
            peWorkbookWarning.Image = Global.ImageList.Images[199];

            btnConnectionProperties.Image = Global.ImageList.Images[44];
            btnConnectionProperties.ToolTip = Global.GetString("Connection properties");
            btnDestinationSchema.Image = Global.ImageList.Images[206];
            btnDestinationSchema.ToolTip = Global.GetString("Customize destination schema name");
            // The SQL editor only displays the statement and cannot change it.
            editorControl1.ReadOnly = true;
            setHelpTopic();
        }

        /// <summary>
        /// Chains to the public constructor so all controls exist first. The stored parameters are
        /// later passed to `PreprocessBindVariables` on each connection change after the first.
        /// </summary>
        private PublishingWizardAero(IDataParameter[] predefinedParameters)
            :this()
        {
            this.predefinedParameters = predefinedParameters;
        }

        private void tagIt1_MouseLeave(object sender, EventArgs e)
        {

        }

        private void SetupDefaultCredential()
        {
            this.publishingCredentialControl1.RetrieveAndDisplayCurrentUserCredentials();
        }

        private void setHelpTopic()
        {
            helpTopicProvider.SetHelpFile(this, "Toad.chm");
            helpTopicProvider.SetHelpTopic(this, "1128");
        }

        #region WizardControl Event

        private void btnTutorial_Click(object sender, EventArgs e)
        {
            AnalystActionManager.OpenTutorial("toad://tdptutorialpublishing/", string.Empty);
        }

        /// <summary>
        /// Rearranges the command buttons on every page change. The summary page (index 0) shows
        /// only Cancel and Finish. Every other page hides all built-in buttons and uses the form's
        /// own Reset and Apply buttons in their place.
        /// </summary>
        private void wizardControlPublish_CustomizeCommandButtons(object sender, DevExpress.XtraWizard.CustomizeCommandButtonsEventArgs e)
        {
            // Addes customized buttons;
            var field = typeof(DevExpress.XtraWizard.WizardControl).GetField("btnBack", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            // The back button is a non-public field of `WizardControl`, so it is read by
            // reflection to control its visibility. The event arguments do not expose it.
            DevExpress.XtraEditors.BaseButton back = field.GetValue(this.wizardControlPublish) as DevExpress.XtraEditors.BaseButton;

            if (this.wizardControlPublish.SelectedPageIndex == 0)
            {
                back.Visible = false;
                this.btnApply.Visible = false;
                this.btnReset.Visible = false;
                e.CancelButton.Visible = true;
                e.FinishButton.Visible = true;
                e.NextButton.Visible = false;
                e.PrevButton.Visible = false;
                // Example: with `doNotPublish` set to true the button reads "OK", so confirming
                // the summary does not suggest a publish.
                e.FinishButton.Text = !doNotPublish ? Global.GetString("Publish") : Global.GetString("OK");
            }
            else
            {
                // On detail pages Reset is hidden for the SQL, bind-variable and credential pages.
                // Apply is hidden only on the SQL page.
                back.Visible = true;
                if (this.wizardControlPublish.SelectedPage == this.wizardPageSQL)
                {
                    this.btnReset.Visible = false;
                    this.btnApply.Visible = false;
                }
                else if (this.wizardControlPublish.SelectedPage == this.wizardPageBindVars)
                {
                    this.btnReset.Visible = false;
                    this.btnApply.Visible = true;
                }
                else if (this.wizardControlPublish.SelectedPage == this.wizardPageCredential)
                {
                    this.btnReset.Visible = false;
                    this.btnApply.Visible = true;
                }
                else
                {
                    this.btnReset.Visible = true;
                    this.btnApply.Visible = true;
                }

                // Reset takes the Cancel button's place and Apply takes the Next button's place,
                // so the custom buttons appear where the standard ones were.
                this.btnReset.Location = e.CancelButton.Location;
                this.btnApply.Location = e.NextButton.Location;

                e.NextButton.Visible = false;
                e.FinishButton.Visible = false;
                e.CancelButton.Visible = false;
                e.PrevButton.Visible = false;
            }
        }

        /// <summary>
        /// Redirects every forward move to the summary page, refreshing the summary for the page
        /// being left. Backward moves only re-enable the buttons.
        /// </summary>
        private void wizardControlPublish_SelectedPageChanging(object sender, DevExpress.XtraWizard.WizardPageChangingEventArgs e)
        {
            // Both custom buttons are re-enabled on every page change, in either direction.
            this.btnApply.Enabled = this.btnReset.Enabled = true;

            if (e.Direction == DevExpress.XtraWizard.Direction.Forward)
            {
                // Whatever page the wizard would move to, forward navigation always lands on the
                // summary page.
                e.Page = this.welcomeWizardPage; // go back to summary screen
                this.wizardControlPublish.Text = Global.GetString("Publish Summary");

                // update output for each individual page
                if (e.PrevPage == this.wizardPageSharing)
                {
                    this.linkLabelSharing.Text = objectVisibilityControl1.GetSummary();
                }
                else if (e.PrevPage == this.wizardPageIndexing)
                {
                    this.linkLabelIndexing.Text = this.publishingIndexingControl1.GetSummary();
                }
                else if (e.PrevPage == this.wizardPageAuthentication)
                {
                    this.linkLabelAuthentication.Text = this.publishingAuthenticationControl1.GetSummary(this.peFTPwarning);
                }
                else if (e.PrevPage == this.wizardPageSnapshotRefresh)
                {
                    this.linkLabelRefresh.Text = this.publishingSnapshotSchedueler1.GetSummary();
                }
                else if (e.PrevPage == this.wizardPageCredential)
                {
                    bool credentialWarning = false;
                    credentialWarning = !this.publishingCredentialControl1.ValidateForm();
                    // `ValidateCredentials` is evaluated before the `||`, so it runs even when
                    // `ValidateForm` has already failed. Both checks therefore always execute.
                    credentialWarning = !this.publishingCredentialControl1.ValidateCredentials() || credentialWarning;
                    if (credentialWarning)
                    {
                        // Leaving the page is cancelled by sending the wizard back to the
                        // credential page. The early return also skips the finish-button
                        // validation below.
                        e.Page = this.wizardPageCredential; // go back to credential screen
                        return;
                    }
                    this.linkLabelCredentials.Text = this.publishingCredentialControl1.GetSummary();
                }
                else if (e.PrevPage == this.wizardPageBindVars)
                {
                    // The bind-variable page writes its values straight into the action instead of
                    // updating a summary label.
                    this.publishingAction.BindVariables = this.pcBindVars.Variables;
                }

                // Passes whether more than one entry is in `ContainersList`.
                ValidateFinishButton(this.ContainersList.Count > 1);
                this.wizardControlPublish.Text = Global.GetString("Publish Summary");
            }
        }

        #endregion WizardControl Event

        /// <summary>
        /// Raised only by the `PublishingConnection` setter, and only when a different, non-null
        /// connection is assigned.
        /// </summary>
        private event EventHandler ConnectionChanged;

        /// <summary>
        /// Reports false while no publishing action exists yet. Otherwise it reflects the action's
        /// flag.
        /// </summary>
        private bool IsSupportScriptUniqueID
        {
            get
            {
                if (publishingAction == null)
                {
                    return false;
                }
                return publishingAction.IsSupportScriptUniqueID;
            }
        }

        /// <summary>
        /// Sets the action's script-unique-id support from the current connection. It then hands
        /// the current display name to `SetExistsObjectName` before clearing both name fields. The
        /// order matters, because clearing first would pass an empty name.
        /// </summary>
        private void RefreshIsSupportScriptUniqueID()
        {
            if (publishingConnection != null)
            {
                publishingAction.IsSupportScriptUniqueID = CloudDBConnection.IsSupportScriptUniqueID(publishingConnection);
                publishingAction.SetExistsObjectName(publishingAction.ObjectDisplayName);
                publishingAction.ExistsObjectName = string.Empty;
                publishingAction.ObjectDisplayName = string.Empty;
            }
        }

        /// <summary>
        /// Returns null when no connection is set.
        /// </summary>
        public IConnection PublishingConnection
        {
            get
            {
                if (publishingConnection == null)
                {
                    return null;
                }
                // In the analyst application, a connected connection whose `ConnectMediator`
                // options are hidden has them made visible and is then closed. The same connection
                // object is returned, but it is no longer open.
                if (MapValidation.IsAnalystsApp() && publishingConnection.Connected && !((ConnectMediator)publishingConnection.ConnectOptions).Visible)
                {
                    ((ConnectMediator)publishingConnection.ConnectOptions).Visible = true;
                    publishingConnection.Close();
                }
                return publishingConnection;
            }
            set
            {
                // Assigning the same instance again, or null, does not raise `ConnectionChanged`.
                // Null is stored and the setter returns before any warning is computed.
                if (publishingConnection != value)
                {
                    publishingConnection = value;
                    if (publishingConnection == null)
                    {
                        return;
                    }
                    // The licence check depends on the object type. Artifacts need the base
                    // licence, and other objects need the data-connectivity licence. A licensed
                    // server leaves `connectionWarning` empty.
                    if (publishingAction.ObjectType == Quest.Toad.Publishing.ObjectType.Artifact)
                    {
                        connectionWarning = (publishingConnection as CloudDBConnection).TeamServerBaseLicensed ? string.Empty : Global.GetString(" Publishing artifacts is not licensed on this server!");
                    }
                    else
                    {
                        connectionWarning = (publishingConnection as CloudDBConnection).TeamServerDataConnectivityLicensed ? string.Empty : Global.GetString(" Publishing data object is not licensed on this server!");
                    }
                    if (ConnectionChanged != null)
                    {
                        ConnectionChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        public string[] PreloadedTags { get; set; }

        public bool PublishDatasetOnly { get; set; }

        /// <summary>
        /// Returns whatever the folder popup displays. This can be the "No folder assigned"
        /// placeholder rather than a real folder name.
        /// </summary>
        public string FolderName
        {
            get
            {
                return this.popupContainerEditFolder.Text;
            }
        }

        /// <summary>
        /// Reloads every connection-dependent part of the wizard when the connection changes. The
        /// steps run in order because later steps read state set by earlier ones. For example, the
        /// folder control is initialized before the sharing control, which inspects the selected
        /// folder.
        /// </summary>
        private void PublishingWizard_ConnectionChanged(object sender, EventArgs e)
        {
            Logger.DebugStart("ConnectionChanged", "");
            // `Busy` is held for the whole refresh and released by `using`, even when an exception
            // is thrown.
            using (new Busy())
            {
                try
                {
                    if (PublishingConnection != null)
                    {
                        // Cached object info and the existence flag are reset so that the new
                        // connection's objects are looked up afresh.
                        allobjectsInfoTrl = null;
                        objectExist = false;
                        RefreshIsSupportScriptUniqueID();
                        HandlePublishDatasetOnly();
                        UpdateConnectionProperties();
                        InitializeFolderControl();
                        LoadAllObjects();
                        LoadAllTags();
                        ClearTagltFields();
                        HandelShowCredentialLinkLabel();
                        InitializeObjectVisibilityControl(true);
                        InitializePublishingAuthenticationControl();
                        Global.Invoke(new Action(SetObjectName));
                        // The first change only clears the flag. Later changes reprocess bind
                        // variables against the new connection, the action's original connection,
                        // its derived SQL and any predefined parameters.
                        if (!dontRefreshBindvars)
                        {
                            PreprocessBindVariables(publishingAction, PublishingConnection, publishingAction.OriginalConnection, publishingAction.DerivedSql, predefinedParameters);
                        }
                        else
                        {
                            dontRefreshBindvars = false;
                        }
                        Global.Invoke(new Action(() => ShowOrHideVariableControls(true)));
                        SetPublishingScheduleControlProperty();
                        Logger.DebugEnd("ConnectionChanged", "");
                    }
                    // Runs whether or not a connection is set, but not while `loading` is true.
                    if (!loading)
                    {
                        ValidateFinishButton(true);
                    }
                }
                catch (Exception ex)
                {
                    // On any failure the connection is dropped, which raises no event because null
                    // is assigned. The warning is cleared, the connection box is emptied and the
                    // error message is shown.
                    PublishingConnection = null;
                    connectionWarning = string.Empty;
                    Global.Invoke(new Action(() =>
                    {
                        this.cbeConnection.Text = string.Empty;
                        ConfirmationForm.Show(SystemIcons.Error, ex.Message);
                    }));
                    if (!loading)
                    {
                        ValidateFinishButton(true);
                    }
                    Logger.DebugEnd("ConnectionChanged", "Exception: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// When only a dataset may be published, the publish type is forced to the item at index 2
        /// and locked.
        /// </summary>
        private void HandlePublishDatasetOnly()
        {
            if (PublishDatasetOnly)
            {
                Global.Invoke(new Action(() =>
                {
                    this.cmbPublishType.SelectedIndex = 2;
                    this.cmbPublishType.Enabled = false;
                }));
            }
        }

        /// <summary>
        /// Rewrites the connection box only when its text differs from the connection name. It also
        /// resets the properties button's image and tooltip.
        /// </summary>
        private void UpdateConnectionProperties()
        {
            Global.Invoke(new Action(() =>
            {
                if (!publishingConnection.Name.Equals(this.cbeConnection.Text))
                {
                    this.cbeConnection.Text = PublishingConnection.Name;
                }
                btnConnectionProperties.Image = Global.ImageList.Images[44];
                btnConnectionProperties.ToolTip = Global.GetString("Connection properties");
            }));
        }

        /// <summary>
        /// Outside workbook mode, the folder identifier comes from `LoadLastConfiguration`. The
        /// folder control is then initialized with it.
        /// </summary>
        private void InitializeFolderControl()
        {
            Logger.DebugStart("InitializeFolderControl", "");
            if (!forWorkbook)
            {
                publishingAction.FolderIdentifier = LoadLastConfiguration();
            }
            folderControl.Initialize(PublishingConnection, publishingAction.FolderIdentifier);
            Global.Invoke(new Action(() =>
            {
                folderControl.Enabled = true;
                // With a folder identifier, the action takes the selected folder's trl and secured
                // flag, and the popup shows the folder's name. An empty name shows "No folder
                // assigned". Without one, `setDefaultFolder` runs instead.
                if (publishingAction.FolderIdentifier.HasValue)
                {
                    string folderName = folderControl.SelectedFolderName;
                    publishingAction.SecuredFolderTrl = (ITrl)folderControl.SelectedFolderTrl;
                    publishingAction.UseSecuredFolder = folderControl.SelectedFolderSecured;
                    this.popupContainerEditFolder.Enabled = true;
                    this.popupContainerEditFolder.EditValue = string.IsNullOrEmpty(folderName) ? "No folder assigned" : folderName;
                    return;
                }
                setDefaultFolder();
            }));
            Logger.DebugEnd("InitializeFolderControl", "");
        }

        /// <summary>
        /// Sets up the sharing control for the selected folder. When `loadFromSettings` is true and
        /// the folder is not secured, saved sharing choices may be restored. The folder popup
        /// passes false, so choices already made in this session are kept.
        /// </summary>
        private void InitializeObjectVisibilityControl(bool loadFromSettings = true)
        {
            if (PublishingConnection == null)
            {
                return;
            }
            Logger.DebugStart("InitializeObjectVisibilityControl", "");
            Global.Invoke(new Action(() =>
            {
                // A folder counts as secured only when its trl is a `CloudDBSecuredFolderTrl`. A
                // non-secured folder or no selection counts as not secured.
                bool securedFolder = folderControl.SelectedFolderTrl is CloudDBSecuredFolderTrl;
                if (loadFromSettings && !securedFolder)
                {
                    publishingAction.UsersCanManage.Clear();
                    // Saved sharing is restored only when the connection description equals the
                    // last saved destination description. Any other destination gets a reset,
                    // default selection.
                    if (PublishingConnection.Description != settings.LastDestinationDesc)
                    {
                        objectVisibilityControl1.ResetSelection();
                        objectVisibilityControl1.SetDefault();
                    }
                    else
                    {
                        publishingAction.UsersCanManage.AddRange(PublishingSettings.Instance.LastAlreadySharedList);
                        objectVisibilityControl1.SharingSetting = settings.LastSharingSetting;
                    }
                }
                // A secured folder with an identifier shares through the folder's own trl, with no
                // user list. Otherwise the object trl and the action's user list are used.
                if (publishingAction.FolderIdentifier.HasValue && securedFolder)
                {
                    objectVisibilityControl1.Initialize(PublishingConnection, (ITrl)folderControl.SelectedFolderTrl, null);
                }
                else
                {
                    objectVisibilityControl1.Initialize(PublishingConnection, objectTrl, publishingAction.UsersCanManage);
                }
                objectVisibilityControl1.Enabled = !securedFolder;
                publishingAction.UseSecuredFolder = securedFolder;
                // The warning shows only for a secured folder that is shared with nobody.
                peSharingWaring.Visible = securedFolder && objectVisibilityControl1.AllSharedUsers.Count == 0;
                // The control's visibility setting is a string, which is parsed into the
                // `Visibility` enum.
                publishingAction.ObjectVisibility = (Visibility)Enum.Parse(typeof(Visibility), objectVisibilityControl1.VisibilitySetting);
                linkLabelSharing.Enabled = objectVisibilityControl1.Enabled;
                linkLabelSharing.Text = objectVisibilityControl1.GetSummary();
                // For non-secured folders the action's manager list is replaced by the control's
                // full shared-user list.
                if (!securedFolder)
                {
                    publishingAction.UsersCanManage = objectVisibilityControl1.AllSharedUsers;
                }
            }));
            Logger.DebugEnd("InitializeObjectVisibilityControl", "");
        }

        /// <summary>
        /// The credential and authentication controls are wired to the action only when not
        /// loading. The authentication summary is refreshed for every object type except
        /// `Artifact`.
        /// </summary>
        private void InitializePublishingAuthenticationControl()
        {
            Logger.DebugStart("InitializePublishingAuthenticationControl", "");
            if (!loading)
            {
                publishingCredentialControl1.PublishingAction = publishingAction;
                publishingAuthenticationControl1.Initialize(PublishingConnection, publishingAction);
            }
            // For artifacts the authentication link is left as it was.
            if (publishingAction.ObjectType != Quest.Toad.Publishing.ObjectType.Artifact)
            {
                Global.Invoke(new Action(() =>
                {
                    linkLabelAuthentication.Text = publishingAuthenticationControl1.GetSummary(peFTPwarning);
                    linkLabelAuthentication.Enabled = true;
                }));
            }
            Logger.DebugEnd("InitializePublishingAuthenticationControl", "");
        }

        /// <summary>
        /// Always enables tag editing. Existing tags and the description are cleared only when
        /// `existingTrlOnRALLEREX` is set.
        /// </summary>
        private void ClearTagltFields()
        {
            Global.Invoke(new Action(() =>
            {
                if (existingTrlOnRALLEREX != null)
                {
                    tagIt1.ClearAllTags();
                    memoEditDescription.Text = string.Empty;
                }
                tagIt1.Enabled = true;
            }));
        }

        /// <summary>
        /// Shows the credentials link only when all of these hold: an action exists, its file type
        /// is "SCRIPT", `publishGenericFile` is false, and `IsTeamServer25` accepts the connection.
        /// </summary>
        private void HandelShowCredentialLinkLabel()
        {
            Global.Invoke(new Action(() =>
            {
                showCredentialLinkLabel(publishingAction != null && publishingAction.FileType == "SCRIPT" && !publishGenericFile && CloudDBConnection.IsTeamServer25(PublishingConnection, true));
            }));
        }

        /// <summary>
        /// Hosts a new folder picker inside the folder popup. Its cancel button is hidden and its
        /// OK button is moved into that spot. OK and a double-click both close the popup.
        /// </summary>
        private void SetupFolderControl()
        {
            folderControl = new FolderMoveControl();
            popupContainerControlFolder.Controls.Add(folderControl);
            folderControl.Dock = DockStyle.Fill;
            folderControl.cancelButton.Visible = false;
            folderControl.okButton.Location = folderControl.cancelButton.Location;
            folderControl.okButton.Click += new EventHandler(folderControl_okButton_Click);
            folderControl.FolderSelectionList.MouseDoubleClick += new MouseEventHandler(FolderTree_MouseDoubleClick);
        }

        /// <summary>
        /// The popup is closed first. Then, if the user cannot publish to the chosen secured
        /// folder, an error is shown and Finish is disabled.
        /// </summary>
        private void folderControl_okButton_Click(object sender, EventArgs e)
        {
            popupContainerControlFolder.OwnerEdit.ClosePopup();
            if (!AbletoPublishToSelectedFolder())
            {
                ConfirmationForm.Show(SystemIcons.Error, Global.GetString("You do not have publish rights to publish to this Secured Folder."));
                EnableFinishButton(false);
            }
        }

        /// <summary>
        /// Closes the folder popup when the Enter key is released.
        /// </summary>
        private void FolderTree_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
            {
                popupContainerControlFolder.OwnerEdit.ClosePopup();
            }
        }

        /// <summary>
        /// Only the left mouse button closes the popup.
        /// </summary>
        private void FolderTree_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                popupContainerControlFolder.OwnerEdit.ClosePopup();
            }
        }

        private void FolderTree_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                popupContainerControlFolder.OwnerEdit.ClosePopup();
            }
        }

        /// <summary>
        /// Applies the chosen folder when the popup closes, unless it was cancelled without
        /// accepting a value.
        /// </summary>
        private void popupContainerEditFolder_CloseUp(object sender, DevExpress.XtraEditors.Controls.CloseUpEventArgs e)
        {
            // Both conditions must hold to ignore the close. A close that accepts a value, or any
            // close mode other than Cancel, applies the folder.
            if (!e.AcceptValue && e.CloseMode == DevExpress.XtraEditors.PopupCloseMode.Cancel)
            {
                return;
            }
            // The popup text becomes the folder name, or "No folder assigned" when the name is
            // empty.
            string folderName = folderControl.SelectedFolderName;
            e.Value = string.IsNullOrEmpty(folderName) ? "No folder assigned" : folderName;
            publishingAction.FolderIdentifier = folderControl.SelectedFolderIdent;
            publishingAction.SecuredFolderTrl = (ITrl)folderControl.SelectedFolderTrl;
            // Changing folder invalidates the earlier existence check, so the object list is
            // reloaded for the new folder.
            objectExist = false;
            LoadAllObjects();
            // Passing false keeps the current sharing choices instead of restoring saved settings.
            InitializeObjectVisibilityControl(false);
            ValidateFinishButton(true);
            // A blank or whitespace-only object name triggers `LoadAllObjectsWhenNotInput` after
            // the folder change.
            if (string.IsNullOrWhiteSpace(publishingAction.ObjectName))
            {
                LoadAllObjectsWhenNotInput();
            }
        }

        /// <summary>
        /// Does nothing without a connection or scheduler. Otherwise the scheduler receives the
        /// connection for its timezone message and its end-date control state.
        /// </summary>
        private void SetPublishingScheduleControlProperty()
        {
            if (PublishingConnection != null && publishingSnapshotSchedueler1 != null)
            {
                Global.Invoke(new Action(() =>
                {
                    publishingSnapshotSchedueler1.SetTimezoneMessage((CloudDBConnection)PublishingConnection);
                    publishingSnapshotSchedueler1.SetEndDateControlEnabled(PublishingConnection);
                }));
            }
        }

        /// <summary>
        /// True only when the current user is both manager and publisher of the selected folder. A
        /// non-secured folder is passed to both checks as null through the `as` cast.
        /// </summary>
        private bool IsNewSecuredFolderEnabled()
        {
            bool isEnabled = PublishingHelper.IsSecuredFolderManager(folderControl.SelectedFolderTrl as CloudDBSecuredFolderTrl) && PublishingHelper.IsSecuredFolderPublisher(folderControl.SelectedFolderTrl as CloudDBSecuredFolderTrl);
            return isEnabled;
        }

        /// <summary>
        /// Loads the server's tag list into the tag editor, but only for a `CloudDBConnection` that
        /// reports itself as a team server.
        /// </summary>
        private void LoadAllTags()
        {
            Logger.DebugStart("LoadAllTags", "");
            CloudDBConnection connection = PublishingConnection as CloudDBConnection;
            if (connection == null || !connection.IsTeamServer())
            {
                return;
            }
            // A null trl leaves the tag editor's list unchanged.
            RALLEREXAllTagsTrl allTags = RALLEREXAllTagsTrl.CreateTrl(publishingConnection);
            if (allTags != null)
            {
                Global.Invoke(new Action(() => tagIt1.SetListOfServerTags(allTags.GetAllTags())));
            }
            Logger.DebugEnd("LoadAllTags", "");
        }

        /// <summary>
        /// Gets published object info, turns it into names and fills the object-name combo, in that
        /// order.
        /// </summary>
        private void LoadAllObjects()
        {
            Logger.DebugStart("LoadAllObjects", "");
            IEnumerable<FastRow> publishedObjects = GetPublishedObjectInfo();
            List<string> objectNames = GetObjectNames(publishedObjects);
            SetObjectNamesOnUI(objectNames);
            Logger.DebugEnd("LoadAllObjects", "");
        }

        /// <summary>
        /// Re-enters itself through `Global.Invoke` when called off the control's thread and
        /// returns immediately, so the items are only changed on that thread.
        /// </summary>
        private void SetObjectNamesOnUI(List<string> objectNames)
        {
            if (this.InvokeRequired)
            {
                Global.Invoke(new Action(() => SetObjectNamesOnUI(objectNames)));
                return;
            }
            try
            {
                // The list is cleared before adding, so a null `objectNames` leaves the combo
                // empty. Any exception while filling is caught and ignored.
                cbeObjectName.Properties.Items.Clear();
                if (objectNames != null)
                {
                    cbeObjectName.Properties.Items.AddRange(objectNames);
                }
            }
            catch
            {
            }
        }
    }
}
