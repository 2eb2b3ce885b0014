/*
 * Edits the settings of a DB2 connection held in a DB2ConnectMediator, and shows what the local
 * DB2 client catalog says about the chosen database alias. InitUI loads the catalog through
 * InitDB2Data and RefreshCatalog. RefreshUI then fills the editors from the mediator while their
 * change handlers are unhooked. After that, each editor change writes straight into the mediator
 * and raises OnChange, and SaveChanges copies all fields back with a degree check. The node and
 * database collections are static and shared by every instance, guarded by DB2CatalogLock and
 * invalidated by RefreshDB2DatabaseCatalog, which flags each live instance to rebuild its alias
 * list. Static menu handlers reuse the catalog code to regroup connections by host and instance,
 * to create connections from catalog entries, and to copy a catalog profile from another installed
 * client.
 */
namespace Quest.Toad.DB2 {
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Collections.Generic;
    using System.Windows.Forms;

    using DevExpress.XtraEditors;
    using DevExpress.XtraTab;
    using DevExpress.XtraBars;

    using Quest.Data.DB2.Admin;
    using Quest.Toad.Exceptions;
    using Quest.Toad.ConnectionManager;
    using Quest.Toad.Controls;
    using Quest.Toad.SupportBundle;
    using Quest.Toad.Map;
    using Quest.Toad.TreeList;
    using Quest.Toad.DB2.ProviderCommon;
    using Quest.Toad.DB2Wrapper;
    using Quest.Toad.Gui.Confirmations;
    using Quest.Toad.Util;
    using Quest.Toad.Processing;
    using Quest.Toad.Animation;
    using Quest.Toad.Grouping;
    using Quest.Toad.Notification;
    using Quest.Toad.WebBrowser;
    using IsolationLevel = System.Data.IsolationLevel;
    
    /// <summary>
    /// Panel derived from BaseConnectionPropertiesPanel and hidden from COM; each instance stays
    /// registered in DB2ConnectionControlList from construction until Dispose(true).
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public sealed class DB2ConnectionControl : BaseConnectionPropertiesPanel {
        /// <summary>
        /// Controls created and wired in InitializeComponent. The first tab holds alias, login,
        /// password, schema and the catalog detail group box. The advanced tab holds isolation
        /// level, commit mode, degree, default path and the grpLUWOnly group with session user and
        /// lock timeout.
        /// </summary>
        SimpleButton btnCfgAssistant;
        LabelControl lblSchema;
        LabelControl lblIsolationLevel;
        TextEdit editCtrlPassword;
        LabelControl lblPassword;
        LabelControl lblLogin;
        TextEdit editCtrlLogin;
        LabelControl lblDatabaseAlias;
        ComboBoxEdit cbxDatabaseAlias;
        TextEdit editCtrlSchema;
        XtraTabControl loginTabControl;
        XtraTabPage xtraTabPage1;
        XtraTabPage tabAdvanced;
        TextEdit edtDefaultPath;
        LabelControl lblDefaultPath;
        GroupControl gbxConnInfo;
        LabelControl lblNodeValue;
        LabelControl lblNodename;
        LabelControl lblCommentValue;
        LabelControl lblComment;
        LabelControl lblSystemValue;
        LabelControl lblDatabaseNameValue;
        LabelControl lblInstance;
        LabelControl lblSystemName;
        LabelControl lblDatabaseName;
        LabelControl lblInstanceNodeValue;
        LinkLabel lblIBM;
        TextEdit edtSessionUser;
        LabelControl lblUser;
        TextEdit edtDegree;
        LabelControl lblDegree;
        GroupControl grpLUWOnly;
        ComboBoxEdit cbeIsolationLevel;
        LabelControl lblLockTimeout;
        ComboBoxEdit cbeLockTimeout;
        RadioGroup useTransactionRadioGroup;
        LabelControl commitModeLabelControl;
        /// <summary>
        /// Container for the designer-created components.
        /// </summary>
        private IContainer components;
        
        /// <summary>
        /// Held around each RefreshCatalog call in this class, so that loading and reading the
        /// shared DB2Nodes and DB2Databases happen one caller at a time; any dialogs opened by the
        /// load, such as those of transferCatalog, run while it is held.
        /// </summary>
        private static readonly object DB2CatalogLock = new object();
        /// <summary>
        /// Live instances, kept so that RefreshDB2DatabaseCatalog can set refreshList on each one;
        /// the constructor adds to it and Dispose(true) removes from it.
        /// </summary>
        private static readonly List<DB2ConnectionControl> DB2ConnectionControlList = new List<DB2ConnectionControl>();
        /// <summary>
        /// When true, the next RefreshCatalog clears and rebuilds the alias combo box and resets
        /// this flag; it is set by InitDB2Data and RefreshDB2DatabaseCatalog and tested by the
        /// popup handler.
        /// </summary>
        private bool refreshList;
        /// <summary>
        /// Shared cache of catalog nodes; null means not loaded, and RefreshCatalog reloads both
        /// collections whenever either of them is null.
        /// </summary>
        private static Quest.Toad.DB2Wrapper.DB2NodeCollection DB2Nodes;
        /// <summary>
        /// Database entries of the shared catalog, taken from DB2Nodes.Databases when the nodes are
        /// loaded.
        /// </summary>
        private static Quest.Toad.DB2Wrapper.DatabasesCollection DB2Databases;
        /// <summary>
        /// Set true by InitUI and passed to the catalog load and to GetSystemName; because the
        /// catalog is shared, the instance that loads it decides whether LDAP entries are included.
        /// </summary>
        private bool includeLDAP;
        /// <summary>
        /// Latched true by the Layout handler once a DatabaseBrowserForm ancestor is found; nothing
        /// here sets it back to false.
        /// </summary>
        private bool readOnly;
        /// <summary>
        /// Style passed to InitUI; EditorNoProvider moves focus to the password box, and
        /// DatabaseBrowser shows the stored password even when the password is not saved.
        /// </summary>
        private ConnectionFormStyle displayStyle;
        /// <summary>
        /// Mediator being edited, taken with an as cast in InitUI and RefreshUILocal; the change
        /// handlers write into it directly, so InitUI must run before the user edits anything.
        /// </summary>
        private DB2ConnectMediator connectMediator;
        /// <summary>
        /// Empty text used to blank editors whose mediator value is null or empty.
        /// </summary>
        private readonly string defaultText = String.Empty;
        /// <summary>
        /// Decides whether SaveChangesLocal copies the password box into the mediator;
        /// SetCredentials resets it, and it is set by editing the password or by a stored password
        /// that is not shown.
        /// </summary>
        private bool passwordModified;
        /// <summary>
        /// Decides whether SaveChangesLocal writes the schema, so a schema cleared on purpose
        /// overwrites the mediator while an untouched one is left alone.
        /// </summary>
        private bool schemaModified;

        /// <summary>
        /// Shows a red message in the detail group box, without the help link.
        /// </summary>
        private void displayErrorMessage(string message) {
            this.displayMessage(message);
        }

        /// <summary>
        /// Works like displayErrorMessage but also shows the lblIBM help link just under the
        /// message; since displayMessage places the label at top 24 with height 60, the link lands
        /// at top 84.
        /// </summary>
        private void displayErrorMessageAndLink(string message) {
            this.displayMessage(message);
            this.lblIBM.Enabled = true;
            this.lblIBM.Visible = true;
            this.lblIBM.Top = this.lblCommentValue.Top + this.lblCommentValue.Height;
        }

        /// <summary>
        /// Hides the catalog detail labels and turns lblCommentValue into a red, top-aligned,
        /// word-wrapped message box at left 18, top 24 and height 60, stretched to the group box
        /// edge; a group box 400 pixels wide gives it width 382. UpdateCatalogUI recognizes this
        /// state by lblComment being hidden and restores the labels and the black text.
        /// </summary>
        private void displayMessage(string message) {
            this.InitLabels(false);
            this.lblCommentValue.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblCommentValue.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCommentValue.ForeColor = Color.Red;
            this.lblCommentValue.Text = message;
            this.lblCommentValue.Left = 18;
            this.lblCommentValue.Top = 24;
            this.lblCommentValue.Width = this.gbxConnInfo.Width - this.lblCommentValue.Left;
            this.lblCommentValue.Height = 60;
            this.lblCommentValue.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblCommentValue.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
        }

        /// <summary>
        /// Shows or hides each catalog detail label together with lblIBM; lblCommentValue is left
        /// out because displayMessage reuses it for error text.
        /// </summary>
        private void InitLabels(bool value) {
            this.lblNodename.Visible = value;
            this.lblNodeValue.Visible = value;
            this.lblDatabaseName.Visible = value;
            this.lblDatabaseNameValue.Visible = value;
            this.lblInstance.Visible = value;
            this.lblInstanceNodeValue.Visible = value;
            this.lblSystemName.Visible = value;
            this.lblSystemValue.Visible = value;
            this.lblComment.Visible = value;
            this.lblIBM.Visible = value;
        }
        /// <summary>
        /// Initializes the DB2 provider once, before the first instance is created or any static
        /// member of this class is used.
        /// </summary>
        static DB2ConnectionControl() {
            DB2Provider.Initialize();
        }

        /// <summary>
        /// Create a new instance of DB2ConnectionControl.
        /// </summary>
        public DB2ConnectionControl() {
            // Builds the designer controls first, because the steps below change the alias combo
            // box's buttons and the isolation combo box's items; the instance is then registered
            // in the shared list.
            InitializeComponent();
            // add to list of connection controls
            DB2ConnectionControlList.Add(this);

            // Styles the second editor button, index 1, which cbxDatabaseAlias_ButtonClick treats
            // as the refresh button, as a flat image button 8 pixels wide.
            this.cbxDatabaseAlias.Properties.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.cbxDatabaseAlias.Properties.Buttons[1].Image = Global.ImageList.Images[12];
            this.cbxDatabaseAlias.Properties.Buttons[1].Width = 8;

            Quest.Toad.DB2.ProviderCommon.DB2Utils.GetIsolationLevels();

            //Add isolation levels to the combobox
            Dictionary<IsolationLevel, string> levels = Quest.Toad.DB2.ProviderCommon.DB2Utils.GetIsolationLevels();
            // The blank first item lets the user leave the isolation level unset. The other four
            // items are display names looked up by IsolationLevel, so GetIsolationLevels must
            // supply all four keys or the indexer throws KeyNotFoundException.
            this.cbeIsolationLevel.Properties.Items.Add("");
            this.cbeIsolationLevel.Properties.Items.Add(levels[IsolationLevel.ReadCommitted]);
            this.cbeIsolationLevel.Properties.Items.Add(levels[IsolationLevel.ReadUncommitted]);
            this.cbeIsolationLevel.Properties.Items.Add(levels[IsolationLevel.RepeatableRead]);
            this.cbeIsolationLevel.Properties.Items.Add(levels[IsolationLevel.Serializable]);
        }

        /// <summary>
        /// Removes the instance from the shared list only on an explicit dispose, so the finalizer
        /// path never touches the static list; the Contains guard makes a second Dispose harmless.
        /// </summary>
        protected override void Dispose(bool disposing) {
            //remove from list of connection controls
            if (disposing && DB2ConnectionControlList.Contains(this)) {
                DB2ConnectionControlList.Remove(this);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Entry point from the hosting dialog. InitDB2Data runs first so that the catalog and the
        /// combo list exist before RefreshUI copies the mediator into the editors. With no client
        /// installed, RefreshUI is skipped and only an empty Database is reported. The closing
        /// OnChange always fires, so the host sees the Database value chosen here.
        /// </summary>
        public override void InitUI(ConnectMediator connectOptions, ConnectionFormStyle displayStyle) {
            this.displayStyle = displayStyle;
            //Reset the connection data
            this.connectMediator = connectOptions as DB2ConnectMediator;
            this.includeLDAP = true;
            if (this.InitDB2Data()) {
                this.RefreshUI(connectMediator);
            }
            if (DB2Utils.DB2InstallationOK()) {
                // Takes the alias from the combo text, which RefreshUI has just set from the
                // mediator or from its HostNameDefault.
                this.connectMediator.Database = this.cbxDatabaseAlias.Text.Trim();
            }
            else {
                this.connectMediator.Database = string.Empty;
            }
            base.OnChange(new ConnectionPanelEventArgs(this.connectMediator));
        }

        /// <summary>
        /// Does no work when no DB2 client is installed and leaves the editors as they are.
        /// </summary>
        public override void RefreshUI(ConnectMediator connectOptions) {
            if (DB2Utils.DB2InstallationOK()) RefreshUILocal(connectOptions);
        }
        /// <summary>
        /// Copies the mediator into the editors, then checks that its alias and host still exist in
        /// the catalog. The alias is set while its change handler is unhooked, because that handler
        /// writes the selection back into the mediator and may call RefreshUI again.
        /// UpdateCatalogUI then fills the detail labels and rewrites Database and HostName on the
        /// mediator.
        /// </summary>
        private void RefreshUILocal(ConnectMediator connectOptions) {
            string msg;

            if (!DB2Utils.DB2InstallationOK()) return;

            connectMediator = connectOptions as DB2ConnectMediator;

            this.cbxDatabaseAlias.EditValueChanged -= new EventHandler(this.cbxDatabaseAlias_EditValueChanged);
            // An empty Database falls back to the mediator's HostNameDefault.
            if (connectMediator.Database == null || connectMediator.Database.Length == 0) {
                connectMediator.Database = connectMediator.HostNameDefault;
            }
            cbxDatabaseAlias.Text = connectMediator.Database;
            this.UpdateCatalogUI();
            this.cbxDatabaseAlias.EditValueChanged += new EventHandler(this.cbxDatabaseAlias_EditValueChanged);
            
            // Credentials and advanced fields are filled after the alias, so they come from the
            // mediator as UpdateCatalogUI left it.
            this.SetCredentials();
            
            //Validate the DB2 Connection Data
            lock (DB2CatalogLock) {
                // Reloads the shared catalog if it was cleared, and rebuilds the combo list if
                // refreshList is set, before the catalog is read below.
                msg = RefreshCatalog();

                //Validate the DB2 Alias Data
                if (DB2Nodes != null && DB2Databases != null) {
                    Dictionary<Database, string> databaseHostDictionary = new Dictionary<Database, string>();
                    foreach (DictionaryEntry entry in DB2Databases) {
                        Database database = entry.Value as Database;
                        foreach (DictionaryEntry entryNode in DB2Nodes) {
                            DB2Node node = entryNode.Value as DB2Node;
                            if (String.Equals(database.NodeName, node.NodeName, StringComparison.CurrentCultureIgnoreCase)) {
                                string host = node.SystemName;
                                if (String.IsNullOrEmpty(host)) {
                                    host = node.TCPIPHostName;
                                }
                                if (!databaseHostDictionary.ContainsKey(database)) {
                                    databaseHostDictionary.Add(database, host);
                                }
                            }
                        }
                        // Local entries with no matching node are kept with an empty host, as in
                        // the combo box.
                        if (!databaseHostDictionary.ContainsKey(database) && database.EntryType == 52 && Environment.GetEnvironmentVariable("DISALLOW_LDAP_ORPHANS") != "YES") {
                            databaseHostDictionary.Add(database, "");
                        }
                    }

                    // Shows the red no-catalog-entry message when the mediator's alias and host
                    // pair is not among these entries.
                    processOrphanedConnection(connectOptions, databaseHostDictionary);

                }
            }

            //Set focus to the password control
            if (displayStyle == ConnectionFormStyle.EditorNoProvider) {
                // With the provider already fixed, the password is the field most likely still to
                // need input.
                this.ActiveControl = this.editCtrlPassword;
            }
        }

        /// <summary>
        /// Save changes to the connection mediator
        /// </summary>
        /// <exception cref="DatabaseException">
        /// Thrown whenever a problem occurs.
        /// </exception>
        public override void SaveChanges(ConnectMediator connectOptions) {
            // Does nothing when no DB2 client is installed, so the mediator keeps its earlier
            // values.
            if (DB2Utils.DB2InstallationOK()) SaveChangesLocal(connectOptions);
        }
        /// <summary>
        /// Copies each editor into the mediator in order, and the degree check comes late. An
        /// invalid degree therefore throws InformationException after Database, HostName, user,
        /// password, schema, session user and default path have already been written. A failed host
        /// lookup throws after only Database has been written.
        /// </summary>
        private void SaveChangesLocal(ConnectMediator connectOptions) {
            string schemaValue;

            DB2ConnectMediator mediator = connectOptions as DB2ConnectMediator;

            mediator.Database = cbxDatabaseAlias.Text.TrimEnd();
            try {
                // Resolves the host for the alias from the catalog, with LDAP entries as chosen in
                // InitUI; admin API failures are rethrown as DatabaseException carrying the same
                // message, error code and inner exception.
                mediator.HostName = DB2Utils.GetSystemName(cbxDatabaseAlias.Text.TrimEnd(), this.includeLDAP);

            }
            catch (AdminApiException ae) {
                throw new DatabaseException(ae.Message, ae.ErrorCode, Global.CurrentConnection, ae.InnerException);
            }

            // The instance shown in the details is saved only when it is present; otherwise the
            // mediator's LUWInstance is left unchanged.
            if (lblInstanceNodeValue.Visible && !String.IsNullOrEmpty(lblInstanceNodeValue.Text)) {
                mediator.LUWInstance = lblInstanceNodeValue.Text;
            }
            mediator.UserName = this.editCtrlLogin.Text.Trim();
            // Only a changed or forcibly replaced password is copied, so an unchanged stored
            // password survives a save.
            if (this.passwordModified) {
                mediator.Password = this.editCtrlPassword.Text;
            }

            schemaValue = String.Empty;
            if (!String.IsNullOrEmpty(this.editCtrlSchema.Text)) {
                schemaValue = this.editCtrlSchema.Text.TrimEnd();
            }
            //Save the schema even when blank (to overwrite default schema in user environment)
            if (this.schemaModified) {
                mediator.DefaultSchema = schemaValue;
            }
            mediator.SessionUser = this.edtSessionUser.Text;
            mediator.DefaultPath = this.edtDefaultPath.Text;
            // A valid degree is normalized and quoted, then written back into both the editor and
            // the mediator; for example 8 becomes '8', any becomes 'ANY', and a blank degree stays
            // blank.
            if (this.ValidateDegreeValue(this.edtDegree.Text)) {
                this.edtDegree.Text = this.QuoteDegreeValue(this.edtDegree.Text);
                mediator.Degree = this.edtDegree.Text;
            } else {
                throw new InformationException(Global.GetString("Degree value must be an integer between 1 and 32767 inclusive or 'ANY'."));
            }
            mediator.IsolationLevel = this.cbeIsolationLevel.Text;
            // The first radio item means a transaction is used in auto-commit mode; the second
            // means it is not.
            mediator.UseTransactionInAutoCommitMode = useTransactionRadioGroup.SelectedIndex == 0 ? true : false;
            mediator.LockTimeout = this.cbeLockTimeout.Text;
        }

        /// <summary>
        /// Returns true for blank text, for ANY in any case, and for whole numbers from 1 to 32767,
        /// with or without surrounding single quotes. When the text both starts and ends with a
        /// quote, Trim removes every leading and trailing quote, so ''5'' passes too, while a lone
        /// quote trims to empty and fails. For example '8' passes, 0 and 32768 fail, any passes and
        /// abc fails. TryParse follows the current culture's integer rules, so +5 also passes.
        /// </summary>
        private bool ValidateDegreeValue(string value) {
            bool ret = true;

            value = value.Trim();
            if (!String.IsNullOrEmpty(value)) {
                int result;
                string QUOTE = "'";
                if (value.StartsWith(QUOTE) && value.EndsWith(QUOTE)) {
                    value = value.Trim(QUOTE.ToCharArray());
                }
                if (Int32.TryParse(value, out result)) {
                    if (result < 1 || result > 32767)
                        ret = false;
                }
                else {
                    if (String.Compare(value, "ANY", true) != 0) {
                        ret = false;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Trims the text, turns any in any case into ANY, and wraps the result in single quotes
        /// unless it already starts and ends with one; blank input returns empty. For example 8
        /// gives '8', any gives 'ANY', and '8' stays '8'. Both callers run it only after
        /// ValidateDegreeValue succeeds.
        /// </summary>
        private string QuoteDegreeValue(string degree) {
            string ret = degree.Trim();

            if (!String.IsNullOrEmpty(ret)) {
                if (String.Compare(ret, "any", true) == 0) {
                    ret = "ANY";
                }

                if (!ret.StartsWith("'") || !ret.EndsWith("'")) {
                    ret = "'" + ret + "'";
                }
            }

            return ret;
        }
        /// <summary>
        /// Designer code that creates each control, loads text, sizes and the alias combo box's two
        /// editor buttons from the resource file, and sets empty help topics. It also hooks the
        /// change, validation, popup, button, link, load and layout handlers used below, so changes
        /// here decide which editors write into the mediator.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Quest.Toad.DB2.DB2ConnectionControl));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            this.editCtrlPassword = new DevExpress.XtraEditors.TextEdit();
            this.lblPassword = new DevExpress.XtraEditors.LabelControl();
            this.lblLogin = new DevExpress.XtraEditors.LabelControl();
            this.lblDatabaseAlias = new DevExpress.XtraEditors.LabelControl();
            this.editCtrlLogin = new DevExpress.XtraEditors.TextEdit();
            this.cbxDatabaseAlias = new DevExpress.XtraEditors.ComboBoxEdit();
            this.btnCfgAssistant = new DevExpress.XtraEditors.SimpleButton();
            this.lblSchema = new DevExpress.XtraEditors.LabelControl();
            this.editCtrlSchema = new DevExpress.XtraEditors.TextEdit();
            this.loginTabControl = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.gbxConnInfo = new DevExpress.XtraEditors.GroupControl();
            this.lblNodeValue = new DevExpress.XtraEditors.LabelControl();
            this.lblNodename = new DevExpress.XtraEditors.LabelControl();
            this.lblCommentValue = new DevExpress.XtraEditors.LabelControl();
            this.lblComment = new DevExpress.XtraEditors.LabelControl();
            this.lblSystemValue = new DevExpress.XtraEditors.LabelControl();
            this.lblDatabaseNameValue = new DevExpress.XtraEditors.LabelControl();
            this.lblInstance = new DevExpress.XtraEditors.LabelControl();
            this.lblSystemName = new DevExpress.XtraEditors.LabelControl();
            this.lblDatabaseName = new DevExpress.XtraEditors.LabelControl();
            this.lblInstanceNodeValue = new DevExpress.XtraEditors.LabelControl();
            this.lblIBM = new System.Windows.Forms.LinkLabel();
            this.tabAdvanced = new DevExpress.XtraTab.XtraTabPage();
            this.useTransactionRadioGroup = new DevExpress.XtraEditors.RadioGroup();
            this.cbeIsolationLevel = new DevExpress.XtraEditors.ComboBoxEdit();
            this.grpLUWOnly = new DevExpress.XtraEditors.GroupControl();
            this.cbeLockTimeout = new DevExpress.XtraEditors.ComboBoxEdit();
            this.edtSessionUser = new DevExpress.XtraEditors.TextEdit();
            this.lblUser = new DevExpress.XtraEditors.LabelControl();
            this.lblLockTimeout = new DevExpress.XtraEditors.LabelControl();
            this.edtDegree = new DevExpress.XtraEditors.TextEdit();
            this.commitModeLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.lblIsolationLevel = new DevExpress.XtraEditors.LabelControl();
            this.lblDegree = new DevExpress.XtraEditors.LabelControl();
            this.edtDefaultPath = new DevExpress.XtraEditors.TextEdit();
            this.lblDefaultPath = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.editCtrlPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editCtrlLogin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxDatabaseAlias.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editCtrlSchema.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.loginTabControl)).BeginInit();
            this.loginTabControl.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbxConnInfo)).BeginInit();
            this.gbxConnInfo.SuspendLayout();
            this.tabAdvanced.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.useTransactionRadioGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeIsolationLevel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpLUWOnly)).BeginInit();
            this.grpLUWOnly.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbeLockTimeout.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSessionUser.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDegree.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDefaultPath.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // editCtrlPassword
            // 
            resources.ApplyResources(this.editCtrlPassword, "editCtrlPassword");
            this.helpTopicProvider.SetHelpFile(this.editCtrlPassword, "");
            this.helpTopicProvider.SetHelpTopic(this.editCtrlPassword, "");
            this.editCtrlPassword.Name = "editCtrlPassword";
            this.editCtrlPassword.Properties.PasswordChar = '*';
            this.editCtrlPassword.EditValueChanged += new System.EventHandler(this.editCtrlPassword_EditValueChanged);
            // 
            // lblPassword
            // 
            this.helpTopicProvider.SetHelpFile(this.lblPassword, "");
            this.helpTopicProvider.SetHelpTopic(this.lblPassword, "");
            resources.ApplyResources(this.lblPassword, "lblPassword");
            this.lblPassword.Name = "lblPassword";
            // 
            // lblLogin
            // 
            this.helpTopicProvider.SetHelpFile(this.lblLogin, "");
            this.helpTopicProvider.SetHelpTopic(this.lblLogin, "");
            resources.ApplyResources(this.lblLogin, "lblLogin");
            this.lblLogin.Name = "lblLogin";
            // 
            // lblDatabaseAlias
            // 
            this.helpTopicProvider.SetHelpFile(this.lblDatabaseAlias, "");
            this.helpTopicProvider.SetHelpTopic(this.lblDatabaseAlias, "");
            resources.ApplyResources(this.lblDatabaseAlias, "lblDatabaseAlias");
            this.lblDatabaseAlias.Name = "lblDatabaseAlias";
            // 
            // editCtrlLogin
            // 
            resources.ApplyResources(this.editCtrlLogin, "editCtrlLogin");
            this.helpTopicProvider.SetHelpFile(this.editCtrlLogin, "");
            this.helpTopicProvider.SetHelpTopic(this.editCtrlLogin, "");
            this.editCtrlLogin.Name = "editCtrlLogin";
            this.editCtrlLogin.EditValueChanged += new System.EventHandler(this.editCtrlLogin_EditValueChanged);
            // 
            // cbxDatabaseAlias
            // 
            resources.ApplyResources(this.cbxDatabaseAlias, "cbxDatabaseAlias");
            this.helpTopicProvider.SetHelpFile(this.cbxDatabaseAlias, "");
            this.helpTopicProvider.SetHelpTopic(this.cbxDatabaseAlias, "");
            this.cbxDatabaseAlias.Name = "cbxDatabaseAlias";
            this.cbxDatabaseAlias.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxDatabaseAlias.Properties.Buttons")))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxDatabaseAlias.Properties.Buttons1"))), resources.GetString("cbxDatabaseAlias.Properties.Buttons2"), ((int)(resources.GetObject("cbxDatabaseAlias.Properties.Buttons3"))), ((bool)(resources.GetObject("cbxDatabaseAlias.Properties.Buttons4"))), ((bool)(resources.GetObject("cbxDatabaseAlias.Properties.Buttons5"))), ((bool)(resources.GetObject("cbxDatabaseAlias.Properties.Buttons6"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("cbxDatabaseAlias.Properties.Buttons7"))), ((System.Drawing.Image)(resources.GetObject("cbxDatabaseAlias.Properties.Buttons8"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, resources.GetString("cbxDatabaseAlias.Properties.Buttons9"), ((object)(resources.GetObject("cbxDatabaseAlias.Properties.Buttons10"))), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("cbxDatabaseAlias.Properties.Buttons11"))), ((bool)(resources.GetObject("cbxDatabaseAlias.Properties.Buttons12"))))});
            this.cbxDatabaseAlias.Properties.DropDownRows = 12;
            this.cbxDatabaseAlias.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxDatabaseAlias.SelectedIndexChanged += new System.EventHandler(this.cbxDatabaseAlias_SelectedIndexChanged);
            this.cbxDatabaseAlias.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.cbxDatabaseAlias_QueryPopUp);
            this.cbxDatabaseAlias.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.cbxDatabaseAlias_ButtonClick);
            this.cbxDatabaseAlias.EditValueChanged += new System.EventHandler(this.cbxDatabaseAlias_EditValueChanged);
            // 
            // btnCfgAssistant
            // 
            this.globalImageListManager.SetGlobalImages(this.btnCfgAssistant, new string[] {
        "ImageList"});
            resources.ApplyResources(this.btnCfgAssistant, "btnCfgAssistant");
            this.helpTopicProvider.SetHelpFile(this.btnCfgAssistant, "");
            this.helpTopicProvider.SetHelpTopic(this.btnCfgAssistant, "");
            this.btnCfgAssistant.ImageIndex = 283;
            this.btnCfgAssistant.Name = "btnCfgAssistant";
            this.btnCfgAssistant.Click += new System.EventHandler(this.btnCfgAssistant_Click);
            // 
            // lblSchema
            // 
            this.helpTopicProvider.SetHelpFile(this.lblSchema, "");
            this.helpTopicProvider.SetHelpTopic(this.lblSchema, "");
            resources.ApplyResources(this.lblSchema, "lblSchema");
            this.lblSchema.Name = "lblSchema";
            // 
            // editCtrlSchema
            // 
            resources.ApplyResources(this.editCtrlSchema, "editCtrlSchema");
            this.helpTopicProvider.SetHelpFile(this.editCtrlSchema, "");
            this.helpTopicProvider.SetHelpTopic(this.editCtrlSchema, "");
            this.editCtrlSchema.Name = "editCtrlSchema";
            this.editCtrlSchema.EditValueChanged += new System.EventHandler(this.editCtrlSchema_EditValueChanged);
            // 
            // loginTabControl
            // 
            resources.ApplyResources(this.loginTabControl, "loginTabControl");
            this.globalImageListManager.SetGlobalImages(this.loginTabControl, null);
            this.helpTopicProvider.SetHelpFile(this.loginTabControl, "");
            this.helpTopicProvider.SetHelpTopic(this.loginTabControl, "");
            this.loginTabControl.Name = "loginTabControl";
            this.loginTabControl.SelectedTabPage = this.xtraTabPage1;
            this.loginTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.tabAdvanced});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.gbxConnInfo);
            this.xtraTabPage1.Controls.Add(this.cbxDatabaseAlias);
            this.xtraTabPage1.Controls.Add(this.btnCfgAssistant);
            this.xtraTabPage1.Controls.Add(this.editCtrlSchema);
            this.xtraTabPage1.Controls.Add(this.editCtrlLogin);
            this.xtraTabPage1.Controls.Add(this.lblSchema);
            this.xtraTabPage1.Controls.Add(this.lblDatabaseAlias);
            this.xtraTabPage1.Controls.Add(this.editCtrlPassword);
            this.xtraTabPage1.Controls.Add(this.lblLogin);
            this.xtraTabPage1.Controls.Add(this.lblPassword);
            this.helpTopicProvider.SetHelpFile(this.xtraTabPage1, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabPage1, "");
            this.xtraTabPage1.Name = "xtraTabPage1";
            resources.ApplyResources(this.xtraTabPage1, "xtraTabPage1");
            // 
            // gbxConnInfo
            // 
            this.gbxConnInfo.Controls.Add(this.lblNodeValue);
            this.gbxConnInfo.Controls.Add(this.lblNodename);
            this.gbxConnInfo.Controls.Add(this.lblCommentValue);
            this.gbxConnInfo.Controls.Add(this.lblComment);
            this.gbxConnInfo.Controls.Add(this.lblSystemValue);
            this.gbxConnInfo.Controls.Add(this.lblDatabaseNameValue);
            this.gbxConnInfo.Controls.Add(this.lblInstance);
            this.gbxConnInfo.Controls.Add(this.lblSystemName);
            this.gbxConnInfo.Controls.Add(this.lblDatabaseName);
            this.gbxConnInfo.Controls.Add(this.lblInstanceNodeValue);
            this.gbxConnInfo.Controls.Add(this.lblIBM);
            this.helpTopicProvider.SetHelpFile(this.gbxConnInfo, "");
            this.helpTopicProvider.SetHelpTopic(this.gbxConnInfo, "");
            this.gbxConnInfo.Name = "gbxConnInfo";
            resources.ApplyResources(this.gbxConnInfo, "gbxConnInfo");
            // 
            // lblNodeValue
            // 
            this.helpTopicProvider.SetHelpFile(this.lblNodeValue, "");
            this.helpTopicProvider.SetHelpTopic(this.lblNodeValue, "");
            resources.ApplyResources(this.lblNodeValue, "lblNodeValue");
            this.lblNodeValue.Name = "lblNodeValue";
            // 
            // lblNodename
            // 
            this.helpTopicProvider.SetHelpFile(this.lblNodename, "");
            this.helpTopicProvider.SetHelpTopic(this.lblNodename, "");
            resources.ApplyResources(this.lblNodename, "lblNodename");
            this.lblNodename.Name = "lblNodename";
            // 
            // lblCommentValue
            // 
            this.helpTopicProvider.SetHelpFile(this.lblCommentValue, "");
            this.helpTopicProvider.SetHelpTopic(this.lblCommentValue, "");
            resources.ApplyResources(this.lblCommentValue, "lblCommentValue");
            this.lblCommentValue.Name = "lblCommentValue";
            // 
            // lblComment
            // 
            this.helpTopicProvider.SetHelpFile(this.lblComment, "");
            this.helpTopicProvider.SetHelpTopic(this.lblComment, "");
            resources.ApplyResources(this.lblComment, "lblComment");
            this.lblComment.Name = "lblComment";
            // 
            // lblSystemValue
            // 
            this.helpTopicProvider.SetHelpFile(this.lblSystemValue, "");
            this.helpTopicProvider.SetHelpTopic(this.lblSystemValue, "");
            resources.ApplyResources(this.lblSystemValue, "lblSystemValue");
            this.lblSystemValue.Name = "lblSystemValue";
            // 
            // lblDatabaseNameValue
            // 
            this.helpTopicProvider.SetHelpFile(this.lblDatabaseNameValue, "");
            this.helpTopicProvider.SetHelpTopic(this.lblDatabaseNameValue, "");
            resources.ApplyResources(this.lblDatabaseNameValue, "lblDatabaseNameValue");
            this.lblDatabaseNameValue.Name = "lblDatabaseNameValue";
            // 
            // lblInstance
            // 
            this.helpTopicProvider.SetHelpFile(this.lblInstance, "");
            this.helpTopicProvider.SetHelpTopic(this.lblInstance, "");
            resources.ApplyResources(this.lblInstance, "lblInstance");
            this.lblInstance.Name = "lblInstance";
            // 
            // lblSystemName
            // 
            this.helpTopicProvider.SetHelpFile(this.lblSystemName, "");
            this.helpTopicProvider.SetHelpTopic(this.lblSystemName, "");
            resources.ApplyResources(this.lblSystemName, "lblSystemName");
            this.lblSystemName.Name = "lblSystemName";
            // 
            // lblDatabaseName
            // 
            this.helpTopicProvider.SetHelpFile(this.lblDatabaseName, "");
            this.helpTopicProvider.SetHelpTopic(this.lblDatabaseName, "");
            resources.ApplyResources(this.lblDatabaseName, "lblDatabaseName");
            this.lblDatabaseName.Name = "lblDatabaseName";
            // 
            // lblInstanceNodeValue
            // 
            this.helpTopicProvider.SetHelpFile(this.lblInstanceNodeValue, "");
            this.helpTopicProvider.SetHelpTopic(this.lblInstanceNodeValue, "");
            resources.ApplyResources(this.lblInstanceNodeValue, "lblInstanceNodeValue");
            this.lblInstanceNodeValue.Name = "lblInstanceNodeValue";
            // 
            // lblIBM
            // 
            this.helpTopicProvider.SetHelpFile(this.lblIBM, "");
            this.helpTopicProvider.SetHelpTopic(this.lblIBM, "");
            resources.ApplyResources(this.lblIBM, "lblIBM");
            this.lblIBM.Name = "lblIBM";
            this.lblIBM.TabStop = true;
            this.lblIBM.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.IBM_LinkClicked);
            // 
            // tabAdvanced
            // 
            this.tabAdvanced.Controls.Add(this.useTransactionRadioGroup);
            this.tabAdvanced.Controls.Add(this.cbeIsolationLevel);
            this.tabAdvanced.Controls.Add(this.grpLUWOnly);
            this.tabAdvanced.Controls.Add(this.edtDegree);
            this.tabAdvanced.Controls.Add(this.commitModeLabelControl);
            this.tabAdvanced.Controls.Add(this.lblIsolationLevel);
            this.tabAdvanced.Controls.Add(this.lblDegree);
            this.tabAdvanced.Controls.Add(this.edtDefaultPath);
            this.tabAdvanced.Controls.Add(this.lblDefaultPath);
            this.helpTopicProvider.SetHelpFile(this.tabAdvanced, "");
            this.helpTopicProvider.SetHelpTopic(this.tabAdvanced, "");
            this.tabAdvanced.Name = "tabAdvanced";
            resources.ApplyResources(this.tabAdvanced, "tabAdvanced");
            // 
            // useTransactionRadioGroup
            // 
            resources.ApplyResources(this.useTransactionRadioGroup, "useTransactionRadioGroup");
            this.helpTopicProvider.SetHelpFile(this.useTransactionRadioGroup, "");
            this.helpTopicProvider.SetHelpTopic(this.useTransactionRadioGroup, "");
            this.useTransactionRadioGroup.Name = "useTransactionRadioGroup";
            this.useTransactionRadioGroup.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("useTransactionRadioGroup.Properties.Appearance.BackColor")));
            this.useTransactionRadioGroup.Properties.Appearance.Options.UseBackColor = true;
            this.useTransactionRadioGroup.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("useTransactionRadioGroup.Properties.Items"), resources.GetString("useTransactionRadioGroup.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("useTransactionRadioGroup.Properties.Items2"), resources.GetString("useTransactionRadioGroup.Properties.Items3"))});
            // 
            // cbeIsolationLevel
            // 
            resources.ApplyResources(this.cbeIsolationLevel, "cbeIsolationLevel");
            this.helpTopicProvider.SetHelpFile(this.cbeIsolationLevel, "");
            this.helpTopicProvider.SetHelpTopic(this.cbeIsolationLevel, "");
            this.cbeIsolationLevel.Name = "cbeIsolationLevel";
            this.cbeIsolationLevel.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbeIsolationLevel.Properties.Buttons"))))});
            this.cbeIsolationLevel.Properties.DropDownRows = 12;
            this.cbeIsolationLevel.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbeIsolationLevel.EditValueChanged += new System.EventHandler(this.cbeIsolationLevel_EditValueChanged);
            // 
            // grpLUWOnly
            // 
            resources.ApplyResources(this.grpLUWOnly, "grpLUWOnly");
            this.grpLUWOnly.Controls.Add(this.cbeLockTimeout);
            this.grpLUWOnly.Controls.Add(this.edtSessionUser);
            this.grpLUWOnly.Controls.Add(this.lblUser);
            this.grpLUWOnly.Controls.Add(this.lblLockTimeout);
            this.helpTopicProvider.SetHelpFile(this.grpLUWOnly, "");
            this.helpTopicProvider.SetHelpTopic(this.grpLUWOnly, "");
            this.grpLUWOnly.Name = "grpLUWOnly";
            this.grpLUWOnly.TabStop = true;
            // 
            // cbeLockTimeout
            // 
            resources.ApplyResources(this.cbeLockTimeout, "cbeLockTimeout");
            this.helpTopicProvider.SetHelpFile(this.cbeLockTimeout, "");
            this.helpTopicProvider.SetHelpTopic(this.cbeLockTimeout, "");
            this.cbeLockTimeout.Name = "cbeLockTimeout";
            this.cbeLockTimeout.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbeLockTimeout.Properties.Buttons"))))});
            this.cbeLockTimeout.Properties.DropDownRows = 12;
            this.cbeLockTimeout.Properties.Items.AddRange(new object[] {
            resources.GetString("cbeLockTimeout.Properties.Items"),
            resources.GetString("cbeLockTimeout.Properties.Items1"),
            resources.GetString("cbeLockTimeout.Properties.Items2"),
            resources.GetString("cbeLockTimeout.Properties.Items3")});
            this.cbeLockTimeout.EditValueChanged += new System.EventHandler(this.cbeLockTimeout_EditValueChanged);
            // 
            // edtSessionUser
            // 
            resources.ApplyResources(this.edtSessionUser, "edtSessionUser");
            this.helpTopicProvider.SetHelpFile(this.edtSessionUser, "");
            this.helpTopicProvider.SetHelpTopic(this.edtSessionUser, "");
            this.edtSessionUser.Name = "edtSessionUser";
            this.edtSessionUser.EditValueChanged += new System.EventHandler(this.edtSessionUser_EditValueChanged);
            // 
            // lblUser
            // 
            this.helpTopicProvider.SetHelpFile(this.lblUser, "");
            this.helpTopicProvider.SetHelpTopic(this.lblUser, "");
            resources.ApplyResources(this.lblUser, "lblUser");
            this.lblUser.Name = "lblUser";
            // 
            // lblLockTimeout
            // 
            this.helpTopicProvider.SetHelpFile(this.lblLockTimeout, "");
            this.helpTopicProvider.SetHelpTopic(this.lblLockTimeout, "");
            resources.ApplyResources(this.lblLockTimeout, "lblLockTimeout");
            this.lblLockTimeout.Name = "lblLockTimeout";
            // 
            // edtDegree
            // 
            resources.ApplyResources(this.edtDegree, "edtDegree");
            this.helpTopicProvider.SetHelpFile(this.edtDegree, "");
            this.helpTopicProvider.SetHelpTopic(this.edtDegree, "");
            this.edtDegree.Name = "edtDegree";
            this.edtDegree.EditValueChanged += new System.EventHandler(this.edtDegree_EditValueChanged);
            this.edtDegree.Validating += new System.ComponentModel.CancelEventHandler(this.edtDegree_Validating);
            // 
            // commitModeLabelControl
            // 
            this.helpTopicProvider.SetHelpFile(this.commitModeLabelControl, "");
            this.helpTopicProvider.SetHelpTopic(this.commitModeLabelControl, "");
            resources.ApplyResources(this.commitModeLabelControl, "commitModeLabelControl");
            this.commitModeLabelControl.Name = "commitModeLabelControl";
            // 
            // lblIsolationLevel
            // 
            this.helpTopicProvider.SetHelpFile(this.lblIsolationLevel, "");
            this.helpTopicProvider.SetHelpTopic(this.lblIsolationLevel, "");
            resources.ApplyResources(this.lblIsolationLevel, "lblIsolationLevel");
            this.lblIsolationLevel.Name = "lblIsolationLevel";
            // 
            // lblDegree
            // 
            this.helpTopicProvider.SetHelpFile(this.lblDegree, "");
            this.helpTopicProvider.SetHelpTopic(this.lblDegree, "");
            resources.ApplyResources(this.lblDegree, "lblDegree");
            this.lblDegree.Name = "lblDegree";
            // 
            // edtDefaultPath
            // 
            resources.ApplyResources(this.edtDefaultPath, "edtDefaultPath");
            this.helpTopicProvider.SetHelpFile(this.edtDefaultPath, "");
            this.helpTopicProvider.SetHelpTopic(this.edtDefaultPath, "");
            this.edtDefaultPath.Name = "edtDefaultPath";
            this.edtDefaultPath.EditValueChanged += new System.EventHandler(this.edtDefaultPath_EditValueChanged);
            // 
            // lblDefaultPath
            // 
            this.helpTopicProvider.SetHelpFile(this.lblDefaultPath, "");
            this.helpTopicProvider.SetHelpTopic(this.lblDefaultPath, "");
            resources.ApplyResources(this.lblDefaultPath, "lblDefaultPath");
            this.lblDefaultPath.Name = "lblDefaultPath";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.loginTabControl);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "DB2ConnectionControl";
            this.Load += new System.EventHandler(this.DB2ConnectionControl_Load);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.DB2ConnectionControl_Layout);
            ((System.ComponentModel.ISupportInitialize)(this.editCtrlPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editCtrlLogin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxDatabaseAlias.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editCtrlSchema.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.loginTabControl)).EndInit();
            this.loginTabControl.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            this.xtraTabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbxConnInfo)).EndInit();
            this.gbxConnInfo.ResumeLayout(false);
            this.gbxConnInfo.PerformLayout();
            this.tabAdvanced.ResumeLayout(false);
            this.tabAdvanced.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.useTransactionRadioGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeIsolationLevel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpLUWOnly)).EndInit();
            this.grpLUWOnly.ResumeLayout(false);
            this.grpLUWOnly.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbeLockTimeout.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSessionUser.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDegree.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDefaultPath.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Styles the help link, and enables the configuration button only when a DB2 client is
        /// installed.
        /// </summary>
        private void DB2ConnectionControl_Load(object sender, System.EventArgs e) {
            editCtrlPassword.Properties.PasswordChar = '●';
            this.lblIBM.DisabledLinkColor = Color.Silver;
            this.lblIBM.VisitedLinkColor = Color.Blue;
            this.lblIBM.LinkColor = Color.Navy;
            this.lblIBM.TabIndex = 0;
            lblIBM.TabStop = true;
            // The link area is set before Text so that Links[0] exists for the next lines; it
            // spans 32 characters, which is the full length of the text set below.
            this.lblIBM.LinkArea = new LinkArea(0, 32);
            this.lblIBM.Links[0].Visited = true;
            this.lblIBM.Text = "DB2 connection issues (KB185655)";
            // The link target comes from a resolver key, and IBM_LinkClicked opens it.
            this.lblIBM.Links[0].LinkData = ToadResolver.ResolveLink("db2clientkb");
            if (!DB2Utils.DB2InstallationOK()) {
                this.btnCfgAssistant.Enabled = false;
                return;
            }
            this.btnCfgAssistant.Enabled = true;
        }

        /// <summary>
        /// Runs on each layout pass. It walks up the parent chain, remembers the nearest
        /// ConnectionPropertiesControl, and stops at the first DatabaseBrowserForm, which makes the
        /// panel read-only. Once the panel is read-only, each bottom-docked PanelControl of that
        /// properties control is disabled, along with everything it contains. The walk repeats on
        /// later layouts, but readOnly never returns to false here.
        /// </summary>
        private void DB2ConnectionControl_Layout(object sender, System.Windows.Forms.LayoutEventArgs e) {
            Control ctl = this.Parent;
            ConnectionPropertiesControl propertiesCtl = null;

            //if it is within the database browser disable buttons and text controls
            while (ctl != null) {
                Quest.Toad.DatabaseBrowser.DatabaseBrowserForm dbBrowser = ctl as Quest.Toad.DatabaseBrowser.DatabaseBrowserForm;

                if (propertiesCtl == null) {
                    propertiesCtl = ctl as ConnectionPropertiesControl;
                }
                if (dbBrowser != null) {   // parent is the DatabaseBrowser
                    this.readOnly = true;
                    this.SetReadOnly(this.readOnly);
                    break;
                }
                ctl = ctl.Parent;
            }
            if (this.readOnly && (propertiesCtl != null)) {
                foreach (Control control in propertiesCtl.Controls) {
                    if (control is PanelControl && control.Dock == DockStyle.Bottom) {
                        control.Enabled = false;
                    }
                }
            }

        }

        /// <summary>
        /// Stores each keystroke in the mediator and marks the password as changed, but raises
        /// OnChange only when the application allows saving passwords.
        /// </summary>
        private void editCtrlPassword_EditValueChanged(object sender, System.EventArgs e) {
            this.connectMediator.Password = editCtrlPassword.Text;
            this.passwordModified = true;
            if (Global.AllowSavingPasswords) {
                base.OnChange(new ConnectionPanelEventArgs(connectMediator));
            }
        }

        /// <summary>
        /// A new selection refreshes the catalog details and the mediator's Database and HostName.
        /// </summary>
        private void cbxDatabaseAlias_SelectedIndexChanged(object sender, System.EventArgs e) {

            this.UpdateCatalogUI();
        }

        /// <summary>
        /// Fills the detail group box for the alias in the combo text. Database and HostName are
        /// cleared first and written again only if the catalog is loaded, so a failed load leaves
        /// both empty. The alias match is exact after trimming. A node counts only if its name
        /// matches and its types pair up: CatalogNodeType 36 with EntryType 52, or neither value
        /// present. OnChange fires even when no client is installed.
        /// </summary>
        private void UpdateCatalogUI() {
            if (DB2Utils.DB2InstallationOK()) {
                string host = String.Empty;

                // A hidden lblComment means displayMessage took over the box, so the labels, the
                // alignment and the black text are restored first.
                if (!lblComment.Visible) {
                    this.InitLabels(true);
                    this.lblIBM.Visible = false;
                    this.lblCommentValue.Dock = DockStyle.None;
                    this.lblCommentValue.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
                    this.lblCommentValue.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
                    this.lblCommentValue.ForeColor = Color.Black;
                }
                this.lblDatabaseNameValue.Text = String.Empty;
                this.lblInstanceNodeValue.Text = String.Empty;
                this.lblSystemValue.Text = String.Empty;
                this.lblSystemValue.ToolTip = null;
                this.lblCommentValue.Text = String.Empty;
                connectMediator.Database = string.Empty;
                connectMediator.HostName = string.Empty;
                lock (DB2CatalogLock) {
                    RefreshCatalog();
                    if (DB2Nodes != null && DB2Databases != null) {
                        foreach (DictionaryEntry entry in DB2Databases) {
                            Database database = entry.Value as Database;
                            if (database.AliasName.Trim() == cbxDatabaseAlias.Text.Trim()) {
                                foreach (DictionaryEntry entryNode in DB2Nodes) {
                                    DB2Node node = entryNode.Value as DB2Node;
                                    if (node.NodeName.Trim() == database.NodeName.Trim()) {
                                        if ((node.CatalogNodeType == 36 && database.EntryType == 52) || (node.CatalogNodeType != 36 && database.EntryType != 52)) {
                                            this.lblInstanceNodeValue.Text = node.RemoteInstanceName;
                                            this.lblNodeValue.Text = node.NodeName;
                                            // The label shows SystemName or, when that is blank,
                                            // TCPIPHostName with the service name appended,
                                            // followed by the OS name. For example TCPIPHostName
                                            // db1, service 50000 and OSType 4 give db1:50000 -
                                            // AIX, while the mediator's HostName gets only db1.
                                            string syshost = node.SystemName;
                                            host = node.SystemName;
                                            if (node.SystemName != null && node.SystemName.Trim().Length == 0) {
                                                syshost = node.TCPIPHostName;

                                                host = node.TCPIPHostName;
                                                if (!String.IsNullOrEmpty(node.TCPIPServiceName)) {
                                                    syshost = syshost + ":" + node.TCPIPServiceName;
                                                }
                                            }
                                            string ost = xlateOSType(node.OSType);
                                            if (!String.IsNullOrEmpty(ost)) {
                                                syshost = syshost + " - " + ost;
                                            }
                                            this.lblSystemValue.Text = syshost;
                                            this.lblSystemValue.ToolTip = syshost;
                                            break;
                                        }
                                    }
                                }
                                this.lblDatabaseNameValue.Text = database.DatabaseName;
                                this.lblCommentValue.Text = database.Comment;
                                // With no matching node, the entry is shown as LOCAL, and if no
                                // instance was found the DB2INSTANCE environment variable fills
                                // the instance label.
                                if (this.lblSystemValue.Text.Trim().Length == 0) {
                                    this.lblSystemValue.Text = "LOCAL";
                                    if (this.lblInstanceNodeValue.Text.Trim().Length == 0) {
                                        this.lblInstanceNodeValue.Text = System.Environment.GetEnvironmentVariable("DB2INSTANCE");
                                    }
                                }
                                break;
                            }
                        }
                        // Reached only when the catalog is loaded; the alias is stored even if no
                        // entry matched it.
                        connectMediator.Database = cbxDatabaseAlias.Text.Trim();
                        connectMediator.HostName = host;
                    }
                }
            }
            base.OnChange(new ConnectionPanelEventArgs(connectMediator));
        }

        /// <summary>
        /// Stores the trimmed schema and marks it as changed, so SaveChangesLocal writes it even if
        /// it ends up blank.
        /// </summary>
        private void editCtrlSchema_EditValueChanged(object sender, System.EventArgs e) {
            this.connectMediator.DefaultSchema = this.editCtrlSchema.Text.Trim();
            base.OnChange(new ConnectionPanelEventArgs(this.connectMediator));
            schemaModified = true;
        }

        /// <summary>
        /// Writes the path into the mediator exactly as typed.
        /// </summary>
        private void edtDefaultPath_EditValueChanged(object sender, System.EventArgs e) {
            var mediator = this.connectMediator as DB2ConnectMediator;
            mediator.DefaultPath = this.edtDefaultPath.Text;
            base.OnChange(new ConnectionPanelEventArgs(this.connectMediator));
        }

        /// <summary>
        /// Writes the raw, unvalidated text. edtDegree_Validating and SaveChangesLocal check and
        /// quote it later, and the quoted text comes back into the mediator through this handler.
        /// </summary>
        private void edtDegree_EditValueChanged(object sender, System.EventArgs e) {
            var mediator = this.connectMediator as DB2ConnectMediator;
            mediator.Degree = this.edtDegree.Text;
            base.OnChange(new ConnectionPanelEventArgs(this.connectMediator));
        }

        /// <summary>
        /// Stores the session user untrimmed.
        /// </summary>
        private void edtSessionUser_EditValueChanged(object sender, System.EventArgs e) {
            var mediator = this.connectMediator as DB2ConnectMediator;
            mediator.SessionUser = this.edtSessionUser.Text;
            base.OnChange(new ConnectionPanelEventArgs(this.connectMediator));
        }

        /// <summary>
        /// Stores the display name of the chosen level, or blank when the empty item is chosen.
        /// </summary>
        private void cbeIsolationLevel_EditValueChanged(object sender, System.EventArgs e) {
            var mediator = this.connectMediator as DB2ConnectMediator;
            mediator.IsolationLevel = this.cbeIsolationLevel.Text;
            base.OnChange(new ConnectionPanelEventArgs(this.connectMediator));
        }

        /// <summary>
        /// Stores the lock timeout text as it is shown.
        /// </summary>
        private void cbeLockTimeout_EditValueChanged(object sender, System.EventArgs e) {
            var mediator = this.connectMediator as DB2ConnectMediator;
            mediator.LockTimeout = this.cbeLockTimeout.Text;
            base.OnChange(new ConnectionPanelEventArgs(this.connectMediator));
        }

        /// <summary>
        /// Runs the DB2 client configuration assistant.
        /// </summary>
		private void btnCfgAssistant_Click(object sender, System.EventArgs e) {
            // The wizard is modal, so the catalog reload and RefreshUI run after it closes; if
            // InitDB2Data reports no client, the refresh is skipped.
            runConfigurationWizard(DB2Utils.ActiveDB2Interface);
            if (!InitDB2Data()) {
                return;
            }
            this.RefreshUI(this.connectMediator);
        }

        /// <summary>
        /// Opens the client configuration wizard modally on the given client's path, or on an empty
        /// path when no client is active.
        /// </summary>
        private static void runConfigurationWizard(ClientInfo defaultClient) {
            string currentClientPath = string.Empty;
            if (defaultClient != null) {
                currentClientPath = defaultClient.Path;
            }
            ClientConfigurationWizard wiz = new ClientConfigurationWizard(currentClientPath);
            wiz.ShowDialog();
        }

        /// <summary>
        /// Works like runConfigurationWizard but starts on the import page with the given file.
        /// </summary>
        private static void runImportConfigurationWizard(ClientInfo defaultClient, string FileImport) {
            string currentClientPath = string.Empty;
            if (defaultClient != null) {
                currentClientPath = defaultClient.Path;
            }
            ClientConfigurationWizard wiz = new ClientConfigurationWizard(currentClientPath);
            wiz.SetImportPageToFirst(FileImport);
            wiz.ShowDialog();
        }

        /// <summary>
        /// Copies credentials and advanced settings from the mediator into the editors. Only the
        /// login, password and schema handlers are unhooked, so those three assignments neither
        /// rewrite the mediator nor raise OnChange. The other editors keep their handlers, so
        /// filling them writes their text back into the mediator and raises OnChange. Both modified
        /// flags are reset here.
        /// </summary>
        private void SetCredentials() {
            this.editCtrlLogin.EditValueChanged -= new System.EventHandler(this.editCtrlLogin_EditValueChanged);
            this.editCtrlPassword.EditValueChanged -= new System.EventHandler(this.editCtrlPassword_EditValueChanged);
            this.editCtrlSchema.EditValueChanged -= new System.EventHandler(this.editCtrlSchema_EditValueChanged);
            this.editCtrlLogin.Text = this.connectMediator.UserName;
            this.editCtrlLogin.Enabled = true;
            this.lblLogin.Enabled = editCtrlLogin.Enabled;
            this.passwordModified = false;
            // The stored password is shown when it is saved or when the panel sits in the database
            // browser. Otherwise the box stays empty, and if the mediator holds a password,
            // passwordModified makes SaveChangesLocal replace it with whatever the user types.
            if (this.connectMediator.SavePassword || this.displayStyle == ConnectionFormStyle.DatabaseBrowser) {
                this.editCtrlPassword.Text = this.connectMediator.Password;
            }
            else {
                this.editCtrlPassword.Text = String.Empty;
                if (this.connectMediator.Password != null && this.connectMediator.Password.Length > 0) {
                    //Force the password to be modified
                    this.passwordModified = true;
                }
            }
            this.editCtrlPassword.Enabled = true;
            this.lblPassword.Enabled = editCtrlPassword.Enabled;
            this.editCtrlSchema.Enabled = true;
            this.lblSchema.Enabled = editCtrlSchema.Enabled;

            this.editCtrlSchema.Text = this.connectMediator.DefaultSchema;
            this.schemaModified = false;
            if (!String.IsNullOrEmpty(connectMediator.SessionUser)) {
                edtSessionUser.Text = connectMediator.SessionUser;
            }
            else {
                edtSessionUser.Text = defaultText;
            }
            if (!String.IsNullOrEmpty(connectMediator.DefaultPath)) {
                edtDefaultPath.Text = connectMediator.DefaultPath;
            }
            else {
                edtDefaultPath.Text = defaultText;
            }
            if (!String.IsNullOrEmpty(connectMediator.Degree)) {
                edtDegree.Text = connectMediator.Degree;
            }
            else {
                edtDegree.Text = defaultText;
            }
            // Mediator isolation codes are mapped to display names: RR to Serializable, RS to
            // RepeatableRead, CS to ReadCommitted and UR to ReadUncommitted. Any other code that
            // GetMediatorLevel recognizes is shown as stored, and empty or unrecognized values
            // blank the box.
            if (!String.IsNullOrEmpty(connectMediator.IsolationLevel) && !(DB2Utils.GetMediatorLevel(connectMediator.IsolationLevel) == System.Data.IsolationLevel.Unspecified)) {
                Dictionary<IsolationLevel, string> levels = Quest.Toad.DB2.ProviderCommon.DB2Utils.GetIsolationLevels();
                switch (connectMediator.IsolationLevel) {
                    case "RR":
                        this.cbeIsolationLevel.Text = levels[IsolationLevel.Serializable];
                        break;
                    case "RS":
                        this.cbeIsolationLevel.Text = levels[IsolationLevel.RepeatableRead];
                        break;
                    case "CS":
                        this.cbeIsolationLevel.Text = levels[IsolationLevel.ReadCommitted];
                        break;
                    case "UR":
                        this.cbeIsolationLevel.Text = levels[IsolationLevel.ReadUncommitted];
                        break;
                    case "":
                        this.cbeIsolationLevel.Text = "";
                        break;
                    default:
                        this.cbeIsolationLevel.Text = DB2Utils.GetMediatorLevel(connectMediator.IsolationLevel) != IsolationLevel.Unspecified ? connectMediator.IsolationLevel : String.Empty;
                        break;
                }
            }
            else {
                this.cbeIsolationLevel.Text = defaultText;
            }

            // The first radio item stands for using a transaction in auto-commit mode, as in
            // SaveChangesLocal.
            if (connectMediator.UseTransactionInAutoCommitMode) {
                useTransactionRadioGroup.SelectedIndex = 0;
            }
            else {
                useTransactionRadioGroup.SelectedIndex = 1;
            }

            if (!String.IsNullOrEmpty(connectMediator.LockTimeout)) {
                this.cbeLockTimeout.Text = connectMediator.LockTimeout;
            }
            else {
                this.cbeLockTimeout.Text = defaultText;
            }

            // The handlers are hooked again only after every value is set, so that later user
            // edits reach the mediator.
            this.editCtrlLogin.EditValueChanged += new System.EventHandler(this.editCtrlLogin_EditValueChanged);
            this.editCtrlPassword.EditValueChanged += new System.EventHandler(this.editCtrlPassword_EditValueChanged);
            this.editCtrlSchema.EditValueChanged += new System.EventHandler(this.editCtrlSchema_EditValueChanged);
        }

        /// <summary>
        /// Stores the trimmed login name.
        /// </summary>
        private void editCtrlLogin_EditValueChanged(object sender, System.EventArgs e) {
            this.connectMediator.UserName = this.editCtrlLogin.Text.Trim();
            base.OnChange(new ConnectionPanelEventArgs(this.connectMediator));
        }

        /// <summary>
        /// Button index 1 is the refresh button styled in the constructor. The shared catalog is
        /// cleared and each live instance is flagged, then this instance reloads the catalog and
        /// rebuilds its list at once. The lock is taken first, so no other caller in this class
        /// reloads in between. Other instances rebuild their lists the next time their drop-down
        /// opens.
        /// </summary>
        private void cbxDatabaseAlias_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e) {
            if (e.Button.Index == 1) {
                lock (DB2CatalogLock) {
                    //Increase visibility of refreshing effort done by caller
                    RefreshDB2DatabaseCatalog();
                    if (DB2Utils.DB2InstallationOK()) {
                        this.RefreshCatalog();
                    }
                }
            }
        }
        /// <summary>
        /// Before the drop-down opens, rebuilds the list only when a refresh was requested, and
        /// reloads the shared catalog if it was cleared.
        /// </summary>
        private void cbxDatabaseAlias_QueryPopUp(object sender, CancelEventArgs e) {
            if (this.refreshList) {
                lock (DB2CatalogLock) {
                    if (DB2Utils.DB2InstallationOK()) {
                        this.RefreshCatalog();
                    }
                }
            }
        }

        /// <summary>
        /// Combo items are AliasItem objects built in RefreshCatalog, and a selected item copies
        /// its alias and host into the mediator. If the mediator then cannot connect, RefreshUI
        /// reloads the editors and unhooks this handler while it sets the text. Without a client,
        /// Database is cleared. OnChange fires in every case.
        /// </summary>
        private void cbxDatabaseAlias_EditValueChanged(object sender, System.EventArgs e) {
            if (DB2Utils.DB2InstallationOK()) {
                AliasItem item = cbxDatabaseAlias.SelectedItem as AliasItem;
                if (item != null) {
                    this.connectMediator.Database = item.Alias;
                    this.connectMediator.HostName = item.Host;
                    if (!this.connectMediator.CanConnect) {
                        this.RefreshUI(this.connectMediator);
                    }
                }
            }
            else {
                this.connectMediator.Database = string.Empty;
            }
            base.OnChange(new ConnectionPanelEventArgs(this.connectMediator));
        }

        /// <summary>
        /// Marks the clicked link as visited and opens its LinkData target with Process.Start,
        /// which hands it to the shell; if that fails, the exception is logged and a dialog points
        /// to the release notes.
        /// </summary>
        private void IBM_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            this.lblIBM.Links[this.lblIBM.Links.IndexOf(e.Link)].Visited = true;

            // Determine which link was clicked within the LinkLabel.            
            string target = e.Link.LinkData as string;

            // Display the appropriate link based on the value of the LinkData property of
            // the Link object.                
            if (target != null) {
                try {
                    System.Diagnostics.Process.Start(target);
                }
                catch (Exception ex) {
                    NotificationManager.PreProcessException(ex);
                    DebugLogging.Error("DB2PROVIDER", "Failed to launch IBM Web Page {0} (See exception trace for details)", new object[] { target });
                    ConfirmationForm.Show(SystemIcons.Information, Global.GetString("Please see release notes for IBM client download web address."));
                }
            }
        }

        /// <summary>
        /// Checks the mediator's alias and host against the catalog map. foundMatch starts true and
        /// becomes false when an entry has the same alias and host, both trimmed and compared
        /// ignoring case, with null taken as empty; that match also clears InvalidConfiguration.
        /// For example, Database SAMPLE with HostName db1 matches an entry sample on DB1. If
        /// foundMatch stays true, the red no-catalog-entry message is shown; an empty Database
        /// skips the check.
        /// </summary>
        private void processOrphanedConnection(ConnectMediator mediator, Dictionary<Database, string> databaseHostDictionary) {
            DB2ConnectMediator connectionMediator = mediator as DB2ConnectMediator;
            if (connectionMediator != null && !String.IsNullOrEmpty(connectionMediator.Database)) {
                bool foundMatch = true;
                foreach (KeyValuePair<Database, string> alias in databaseHostDictionary) {
                    Database db = alias.Key;
                    string node = alias.Value;
                    if (String.Equals(connectionMediator.Database.Trim(), db.AliasName.Trim(), StringComparison.CurrentCultureIgnoreCase)) {
                        if (String.Equals(connectionMediator.HostName == null ? "" : connectionMediator.HostName.Trim(),
                                          node == null ? "" : node.Trim(), StringComparison.CurrentCultureIgnoreCase)) {
                            foundMatch = false;
                            connectionMediator.InvalidConfiguration = false;
                            break;
                        }
                    }
                }
                if (foundMatch) {
                    displayErrorMessage("There is no DB2 catalog entry for this connection.");
                }
            }
        }

        /// <summary>
        /// Prepares the catalog for InitUI and the configuration button, after setting the
        /// process's current directory to the application directory. With no client installed, it
        /// shows a modal error dialog and an inline message with the link, then returns false.
        /// Otherwise it requests a list rebuild, reloads under the lock, shows any load message
        /// inline, and offers the import file when the catalog is empty. It returns true even when
        /// a message was shown.
        /// </summary>
        private bool InitDB2Data() {
            Directory.SetCurrentDirectory(Global.ApplicationDirectory);
            DebugLogging.Debug(DB2Utils.CategoryDB2Prov, "In InitDB2Data()");
            if (!DB2Utils.DB2InstallationOK()) {
                string message;
                string linkMessage;
                // The prefix is 64 bit followed by a space for a 64-bit process and empty
                // otherwise, and it is inserted at each {0} in both messages.
                string bitLevel = ToadEnvironment.IsApp64Bit() ? "64 bit " : "";
                message = Global.GetString("Toad did not find a default {0}DB2 client, and Toad no longer includes one in the install.\r\nInstall a supported default {0}DB2 Client to create a connection.\r\nSee Connection Details in the New Connection Wizard for more information.", bitLevel);
                linkMessage = Global.GetString("No default {0}DB2 client was found.\r\nUse the link below to learn how to download and install a default DB2 client", bitLevel);

                if (ToadEnvironment.IsApp64Bit() && DB2Utils.Is32BitClientInstalled()) {
                    message = Global.GetString("{0}\r\nSee Connection Details in the New Connection Wizard for more information.", DB2Utils.GetClientError());
                    linkMessage = Global.GetString("32 bit DB2 client is not compatible with 64 bit Toad\r\nUse the link below to learn how to download and install a default 64 bit DB2 client");
                }

                DebugLogging.Debug(DB2Utils.CategoryDB2Prov, "displayErrorMessageAndLink = " + message);
                ConfirmationForm.Show(message, new ConfIcon(System.Drawing.SystemIcons.Error), new ConfButtons(ConfirmationButtons.OK), new ConfCaption(Global.ApplicationTitle));
                this.displayErrorMessageAndLink(linkMessage);
                return false;
            }

            lock (DB2CatalogLock) {
                refreshList = true;
                string msg = RefreshCatalog();
                if (!String.IsNullOrEmpty(msg)) {
                    this.displayErrorMessageAndLink(msg);
                    DebugLogging.Debug(DB2Utils.CategoryDB2Prov, System.Environment.NewLine + "Message displayed: " + msg);
                }
                else {
                    // An empty catalog lets DetectConnections offer the import file kept at the
                    // drive root.
                    if (DB2Databases == null || DB2Databases.Count == 0) {
                        DB2ConnectionControl.DetectConnections();
                    }
                    else {
                        DebugLogging.Debug(DB2Utils.CategoryDB2Prov, "Failed to retrieve any nodes.");
                    }
                }
            }
            DebugLogging.Debug(DB2Utils.CategoryDB2Prov, "End of InintDB2Data = " + System.DateTime.Today);
            return true;
        }
        /// <summary>
        /// Path of the import file: a fixed file name at the root of the drive that holds the
        /// application data directory, so with that directory on C: the file sits directly under
        /// C:\.
        /// </summary>
        static readonly string _tempImportFilePath = String.Format("{0}{1}", Path.GetPathRoot(global::Quest.Toad.Util.Global.ApplicationDataDirectory), "toad.db2.import");
        /// <summary>
        /// Offers to import the catalog when the import file exists; on Yes the import wizard runs
        /// modally and true is returned, otherwise false. The dialog names only the drive root, not
        /// the full file path.
        /// </summary>
        public static bool DetectConnections() {
            if (File.Exists(_tempImportFilePath)) {
                DebugLogging.Debug(DB2Utils.CategoryDB2Prov, "There no databases in DB2 catalog");
                if (Quest.Toad.Gui.Confirmations.ConfirmationForm.Show(Quest.Toad.Gui.Confirmations.ConfirmationButtons.YesNo, "Import file", String.Format("{0} found DB2 catalog file at the following location: '{1}'.\r\nDo you want to import catalog?", Quest.Toad.Util.Global.ApplicationTitle, Path.GetPathRoot(_tempImportFilePath))) == DialogResult.Yes) {
                    DB2ConnectionControl.runImportConfigurationWizard(DB2Utils.ActiveDB2Interface, _tempImportFilePath);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Loads the shared catalog if either collection is null and, when refreshList is set,
        /// rebuilds the alias list; it returns a message to show, or null. The list holds each
        /// entry that has a node whose name matches ignoring case and whose types pair up, with
        /// SystemName or TCPIPHostName as the host. It also holds unmatched entries of EntryType 52
        /// with an empty host, unless DISALLOW_LDAP_ORPHANS is YES. An empty catalog leaves the
        /// list cleared.
        /// </summary>
        private string RefreshCatalog() {
            string bResult = null;

            if (!DB2Utils.DB2InstallationOK()) {
                bResult = Global.GetString("IBM DB2 client not available.  Catalog commands not issued.");
                DebugLogging.Debug(DB2Utils.CategoryDB2Prov, "RefreshCatalog = " + bResult);
                return bResult;
            }

            DebugLogging.Debug(DB2Utils.CategoryDB2Prov, "Refreshing Catalog Lists = " + bResult);

            if (DB2Nodes == null || DB2Databases == null) {
                // The load runs inside a Busy scope, may open transferCatalog dialogs, and uses
                // this instance's includeLDAP for the shared cache.
                using (new Busy()) {
                    bResult = GetDB2DatabaseCatalog(this, includeLDAP, out DB2Nodes, out DB2Databases);
                }
            }

            // The flag is reset before the rebuild, so each request rebuilds the list only once.
            if (refreshList) {
                refreshList = false;
                string disallowOrphans = Environment.GetEnvironmentVariable("DISALLOW_LDAP_ORPHANS");

                //Populate the combobox with the data
                this.cbxDatabaseAlias.ClosePopup();
                this.cbxDatabaseAlias.Properties.Items.Clear();
                if (DB2Databases != null && DB2Databases.Count > 0) {
                    Dictionary<Database, string> databaseHostDictionary = new Dictionary<Database, string>();
                    if (DB2Nodes != null && DB2Databases != null) {
                        foreach (DictionaryEntry entry in DB2Databases) {
                            bool match = false;
                            Database database = entry.Value as Database;
                            foreach (DictionaryEntry entryNode in DB2Nodes) {
                                DB2Node node = entryNode.Value as DB2Node;
                                if (String.Equals(database.NodeName, node.NodeName, StringComparison.CurrentCultureIgnoreCase)) {
                                    if ((node.CatalogNodeType == 36 && database.EntryType == 52) || (node.CatalogNodeType != 36 && database.EntryType != 52)) {
                                        string host = node.SystemName;
                                        if (String.IsNullOrEmpty(host)) {
                                            host = node.TCPIPHostName;
                                        }
                                        databaseHostDictionary.Add(database, host);
                                        match = true;
                                    }
                                }
                            }
                            // in addition, show any local nodes unless disallowOrphans = "YES"
                            if (!match && disallowOrphans != "YES") {
                                if (database.EntryType == 52) {
                                    databaseHostDictionary.Add(database, "");
                                }
                            }
                        }
                    }
                    List<AliasItem> entries = new List<AliasItem>();
                    foreach (KeyValuePair<Database, string> kvp in databaseHostDictionary) {
                        entries.Add(new AliasItem(kvp.Key.AliasName, kvp.Value));
                    }
                    // Entries are sorted with AliasItem's own comparison and added between
                    // BeginUpdate and EndUpdate, with EndUpdate in finally so the item list is not
                    // left in update mode.
                    entries.Sort();
                    this.cbxDatabaseAlias.Properties.Items.BeginUpdate();
                    try {
                        this.cbxDatabaseAlias.Properties.Items.AddRange(entries);
                    }
                    finally {
                        this.cbxDatabaseAlias.Properties.Items.EndUpdate();
                    }
                }
            }
            return bResult;
        }

        /// <summary>
        /// Retrieves catalog
        /// </summary>
        /// <param name="control"></param>
        /// <param name="includeLDAPEntries"></param>
        /// <param name="nodes"></param>
        /// <param name="databases"></param>
        /// <returns>Error message, or null when no error was found</returns>
        public static string GetDB2DatabaseCatalog(System.Windows.Forms.Control control, bool includeLDAPEntries, out DB2NodeCollection nodes, out DatabasesCollection databases) {
            nodes = null;
            databases = null;
            string msg = null;

            try {
                nodes = new DB2NodeCollection(true, includeLDAPEntries);
                databases = nodes.Databases;
                DebugLogging.Debug(DB2Utils.CategoryDB2Prov, "DB2 Connection Node List successfully loaded");
            }
            catch (Exception e) {
                FileNotFoundException notFound = e as FileNotFoundException;
                if (notFound != null) {
                    DebugLogging.Debug(DB2Utils.CategoryDB2Prov, "File not found = " + notFound.FileName);
                    // The wrapper assembly name is compared exactly, so any other file name gets
                    // the generic missing-file message.
                    if (notFound.FileName == "ToadDB2Wrapper") {
                        msg = Global.GetString("DB2 API calls are used by Toad and are not available. Check to see if you have privileges to all client files. The DB2 Client version installed is {0}. Download and Requirements links below.", Quest.Toad.DB2.ProviderCommon.DB2Utils.GetClientVersion());
                    }
                    else {
                        msg = Global.GetString("{0} is necessary for making a DB2 connection.", new Object[] { notFound.FileName });
                    }
                    return msg;
                }
            }

            if (databases == null || databases.Count == 0) {
                if (transferCatalog(control)) {
                    try {
                        nodes = new DB2NodeCollection(true, includeLDAPEntries);
                        databases = nodes.Databases;
                        DebugLogging.Debug(DB2Utils.CategoryDB2Prov, "DB2 Connection Node List successfully loaded");
                    }
                    catch {
                    }
                }
            }
            return msg;
        }


        /// <summary>
        /// Trigger refresh so catalogs legible for each DB2 control
        /// Useful when connection dialog called from within utility dialogs
        /// </summary>
        static public void RefreshDB2DatabaseCatalog() {
            // Drops the shared catalog and flags each live instance that is not disposing to
            // rebuild its list on next use; it takes no lock itself, and callers in this class
            // call it inside DB2CatalogLock.
            try {
                DB2ConnectionControl.DB2Nodes = null;
                DB2ConnectionControl.DB2Databases = null;
                foreach (DB2ConnectionControl control in DB2ConnectionControl.DB2ConnectionControlList) {
                    if (!control.Disposing) {
                        control.refreshList = true;
                    }
                }
            }
            catch {
                //ignore exceptions as it doesn't affect the functionality
                //and often times control has already been disposed.
            }
        }

        /// <summary>
        /// Consolidate DB2 locals and nodes
        /// Changed to use all possible source clients
        /// Assumption is export of a known profile (MAINTAIN)
        /// </summary>
        private static bool transferCatalog(Control control) {
            // Copies a catalog profile from another installed client into the active one. If no
            // clients are found, or only the active client, it offers the import file, runs the
            // configuration wizard and returns true. Otherwise the other clients are offered in a
            // drop-down inside a confirmation dialog. OK starts doStep under a progress dialog and
            // returns true whatever the step did, while Cancel, having no other client, or having
            // no selection returns false.
            bool catalogRetrieved = false;
            ClientInfo defaultClient = null; //agent in effect
            Quest.Toad.SupportBundle.DebugLogging.Debug("DB2PROVIDER", "entered: transferCatalog()");
            List<ClientInfo> clients = null, errors;
            DB2Utils.EnumerateClients(out clients, out errors);
            defaultClient = DB2Utils.ActiveDB2Interface;
            Quest.Toad.SupportBundle.DebugLogging.Debug("DB2PROVIDER", "defaultClient.string: " + ((defaultClient==null)?(null):(defaultClient.ToString())));
            if (defaultClient != null) {
                Quest.Toad.SupportBundle.DebugLogging.Debug("DB2PROVIDER", "defaultClient.path: " + defaultClient.Path);
            }
            if (clients != null) {
                Quest.Toad.SupportBundle.DebugLogging.Debug("DB2PROVIDER", "clients.Count: " + clients.Count);
                if (clients.Count >= 1) {
                    Quest.Toad.SupportBundle.DebugLogging.Debug("DB2PROVIDER", "clients[0].string: " + ((clients[0] != null) ? (clients[0].ToString()) : (null)));
                }
            }
            else {
                Quest.Toad.SupportBundle.DebugLogging.Debug("DB2PROVIDER", "No clients FOUND!  clients.Count: 0" );
            }
            if (clients == null || clients.Count == 0) {
                DB2ConnectionControl.DetectConnections();
                runConfigurationWizard(defaultClient);
                catalogRetrieved = true;
            }
            else if (clients.Count == 1 && clients[0].Equals(defaultClient)) {
                DB2ConnectionControl.DetectConnections();
                runConfigurationWizard(defaultClient);
                catalogRetrieved = true;
            }
            else {
                // The drop-down lists each client except the active one, so a single client that
                // differs from the active one still gets this dialog.
                ComboBoxEdit cbo = new ComboBoxEdit();
                foreach (ClientInfo client in clients) {
                    if (!client.Equals(defaultClient)) {
                        cbo.Properties.Items.Add(client);
                    }
                }
                cbo.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
                // When each listed client equals the active one there is nothing to offer, so
                // false is returned.
                if (cbo.Properties.Items.Count == 0) {
                    //Only one client to show so no list available
                    return catalogRetrieved;
                }

                cbo.SelectedIndex = 0;
                LabelControl lblClient = new LabelControl();
                lblClient.Text = "DB2 Client: ";
                lblClient.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
                lblClient.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
                System.Windows.Forms.Panel customPanel = new System.Windows.Forms.Panel();
                // The panel is two pixels taller than the drop-down, with the label docked left
                // and the drop-down filling the rest.
                customPanel.Height = cbo.Height + 2;
                customPanel.Controls.Add(cbo);
                customPanel.Controls.Add(lblClient);
                lblClient.Dock = DockStyle.Left;
                cbo.Dock = DockStyle.Fill;

                // Cancel is the default result, and the help topic string points the dialog's help
                // at the catalog migration page.
                if (ConfirmationForm.Show(Confirmations.Undefined, ConfirmationButtons.OKCancel, DialogResult.Cancel, System.Drawing.SystemIcons.Information, Global.GetString("Toad"), Global.GetString("If a DB2 Client is installed on this system, you can select a client in this dialog\nto automatically transfer the catalog profile to Toad.\n\nIf you want to import a remote or exported profile, click Cancel and use the\nClient Configuration Wizard in the Connections window."), "Connection_Manager\\Configure_DB2_Client_Connections.htm#MigrateCatalog", customPanel) == DialogResult.OK) {
                    // The progress dialog is owned by the given control's window, which
                    // Control.Handle creates if it does not exist yet; the using block disposes
                    // the dialog even on the early return.
                    using (WinProgressDialog winProgress = new WinProgressDialog(control.Handle)) {
                        winProgress.Title = Global.GetString("Transferring profile...");
                        winProgress.Flags = WinProgressDialog.ProgressFlags.CanCancel
                            | WinProgressDialog.ProgressFlags.AutoTime
                            | WinProgressDialog.ProgressFlags.ShowProgressBar
                            | WinProgressDialog.ProgressFlags.NoMinimize;
                        winProgress.Animation = WinProgressDialog.ProgressAnimations.FindingItemSrc
                            | WinProgressDialog.ProgressAnimations.FindingItemDest
                            | WinProgressDialog.ProgressAnimations.BounceClockwise
                            | WinProgressDialog.ProgressAnimations.ShowStepNumber;
                        // One unit of work, matching the single doStep callback.
                        winProgress.Total = 1;
                        winProgress.Complete = 0;

                        WinProgressDialog.ProgressOperationCallback proc = new WinProgressDialog.ProgressOperationCallback(doStep);
                        ClientInfo selectedClient = cbo.SelectedItem as ClientInfo;
                        if (selectedClient != null) {
                            // doStep takes no arguments, so the chosen and active clients are
                            // handed over in these static fields, which must be set before Start.
                            selectedClientInfo = selectedClient;
                            defaultClientInfo = defaultClient;
                            winProgress.Start(proc);
                        }
                        else {
                            return false;
                        }
                    }

                    catalogRetrieved = true;
                }
            }
            return catalogRetrieved;
        }

        /// <summary>
        /// Inputs for doStep, set by transferCatalog just before the progress dialog starts.
        /// </summary>
        private static ClientInfo selectedClientInfo = null;
        private static ClientInfo defaultClientInfo = null;

        /// <summary>
        /// Exports the profile of the selected client and imports it into the default client
        /// </summary>
        private static uint doStep() {
            // Exports the MAINTAIN profile of the selected client, run from that client's BIN
            // folder, into a temporary file, then imports the file into the active client from its
            // BIN folder. Path.GetTempFileName creates the empty file first. Errors are swallowed,
            // and the method always returns 1.
            string path = Path.GetTempFileName();
            try {
                string applicationFolder = Path.Combine(selectedClientInfo.Path, "BIN");
                Quest.Toad.SupportBundle.DebugLogging.Debug("DB2PROVIDER", "entered: doStep()");
                Quest.Toad.SupportBundle.DebugLogging.Debug("DB2PROVIDER", "..applicationFolder for Export: " + applicationFolder);
                // The temporary path is wrapped in double quotes before it is passed to both the
                // export and the import.
                string strParmProfile = String.Format("\"{0}\"", path);
                Quest.Toad.SupportBundle.DebugLogging.Debug("DB2PROVIDER", "..strParmProfile: " + strParmProfile);
                Quest.Toad.SupportBundle.DebugLogging.Debug("DB2PROVIDER", "..selectedClientInfo.Instance: " + selectedClientInfo.Instance);
                Quest.Toad.SupportBundle.DebugLogging.Debug("DB2PROVIDER", "..selectedClientInfo.tostring: " + ((selectedClientInfo != null) ? (selectedClientInfo.ToString()) : (null)));
                var resultCmd = Quest.Toad.DB2.ClientConfigurationWizard.ExportProfile(strParmProfile, "MAINTAIN", applicationFolder, selectedClientInfo.Instance);
                Quest.Toad.SupportBundle.DebugLogging.Debug("DB2PROVIDER", "..result of Export: " + applicationFolder);
                applicationFolder = Path.Combine(defaultClientInfo.Path, "BIN");
                Quest.Toad.SupportBundle.DebugLogging.Debug("DB2PROVIDER", "..applicationFolder for Import: " + applicationFolder);
                Quest.Toad.SupportBundle.DebugLogging.Debug("DB2PROVIDER", "..strParmProfile: " + strParmProfile);
                Quest.Toad.SupportBundle.DebugLogging.Debug("DB2PROVIDER", "..defaultClientInfo.Instance: " + defaultClientInfo.Instance);
                Quest.Toad.SupportBundle.DebugLogging.Debug("DB2PROVIDER", "..defaultClientInfo.tostring: " + ((defaultClientInfo != null) ? (defaultClientInfo.ToString()) : (null)));
                resultCmd = Quest.Toad.DB2.ClientConfigurationWizard.ImportProfile(strParmProfile, applicationFolder, defaultClientInfo.Instance);
                Quest.Toad.SupportBundle.DebugLogging.Debug("DB2PROVIDER", "..result of Import: " + applicationFolder);
            }
            catch {
                //ignore exception as proc(step) and delete of temp file will manage cleanup
            }
            // With debug logging on, the temporary profile is kept for inspection; otherwise the
            // file is removed.
            if (DebugLogging.Logging) {
                Quest.Toad.SupportBundle.DebugLogging.Debug("DB2PROVIDER", "Exiting doStep() .. not deleting file <" + path + "> for debugging");
            }
            else if (File.Exists(path)) {
                File.Delete(path);
            }
            return 1;
        }

        /// <summary>
        /// Validates the degree when focus leaves the box. An invalid value cancels the focus
        /// change and shows an error. A valid one is quoted, for example 16 becomes '16', and the
        /// change reaches the mediator through edtDegree_EditValueChanged.
        /// </summary>
        private void edtDegree_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            if (!ValidateDegreeValue(this.edtDegree.Text)) {
                e.Cancel = true;
                ConfirmationForm.Show(Confirmations.Undefined, ConfirmationButtons.OK, SystemIcons.Error, Global.GetString("Degree value"), Global.GetString("Degree value must be an integer between 1 and 32767 inclusive or 'ANY'."));
                return;
            }
            //only quote if validated ok.
            this.edtDegree.Text = this.QuoteDegreeValue(this.edtDegree.Text);
        }

        /// <summary>
        /// Makes each editor read-only and hides the configuration button, or undoes both; the
        /// commit radio group is disabled as well as made read-only. The Layout handler calls this
        /// with true inside the database browser.
        /// </summary>
        public void SetReadOnly(bool readOnly) {
            if (readOnly) {
                this.cbxDatabaseAlias.Properties.ReadOnly = true;
                this.btnCfgAssistant.Visible = false;
                this.editCtrlLogin.Properties.ReadOnly = true;
                this.editCtrlPassword.Properties.ReadOnly = true;
                this.editCtrlSchema.Properties.ReadOnly = true;
                this.edtDefaultPath.Properties.ReadOnly = true;
                this.edtDegree.Properties.ReadOnly = true;
                this.edtSessionUser.Properties.ReadOnly = true;
                this.cbeIsolationLevel.Properties.ReadOnly = true;
                this.cbeLockTimeout.Properties.ReadOnly = true;
                this.useTransactionRadioGroup.Properties.ReadOnly = true;
                this.useTransactionRadioGroup.Enabled = false;
            }
            else {
                this.cbxDatabaseAlias.Properties.ReadOnly = false;
                this.btnCfgAssistant.Visible = true;
                this.editCtrlLogin.Properties.ReadOnly = false;
                this.editCtrlPassword.Properties.ReadOnly = false;
                this.editCtrlSchema.Properties.ReadOnly = false;
                this.edtDefaultPath.Properties.ReadOnly = false;
                this.edtDegree.Properties.ReadOnly = false;
                this.edtSessionUser.Properties.ReadOnly = false;
                this.cbeIsolationLevel.Properties.ReadOnly = false;
                this.cbeLockTimeout.Properties.ReadOnly = false;
                this.useTransactionRadioGroup.Properties.ReadOnly = false;
                this.useTransactionRadioGroup.Enabled = true;
            }
        }

        /// <summary>
        /// Turns a node's numeric OS type into the short name shown after the host. Codes not
        /// listed give an empty string, so UpdateCatalogUI appends nothing. FindInstance compares
        /// the result with Z/OS.
        /// </summary>
        public static string xlateOSType(ushort OSType) {
            string retVal = string.Empty;
            switch (OSType) {
                case 3:
                case 5:
                case 15:
                    retVal = "WIN";
                    break;
                case 4:
                    retVal = "AIX";
                    break;
                case 30:
                case 31:
                case 32:
                case 6:
                    retVal = "HP/UX";
                    break;
                case 7:
                    retVal = "SUN";
                    break;
                case 18:
                case 24:
                case 25:
                case 26:
                case 27:
                case 28:
                case 29:
                    retVal = "LINUX";
                    break;
                case 8:
                    retVal = "Z/OS";
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Menu handler that regroups DB2 connections by host and instance. It stops with a notice
        /// when MapValidation.IsAnalystsApp is true. It needs the sender to be a ConnectionControl
        /// with a tree, and needs a DB2 group to exist. It asks for confirmation because the
        /// existing DB2 groups are dissolved.
        /// </summary>
        public static void BuildQCTree(object sender, ItemClickEventArgs e) {
            if (MapValidation.IsAnalystsApp()) {
                Quest.Toad.Gui.Confirmations.ConfirmationForm.Show(Global.GetString("Action not available in {0}.", MapValidation.AnalystAppTitle()), new ConfIcon(System.Drawing.SystemIcons.Information), new ConfButtons(ConfirmationButtons.OK), new ConfCaption(Global.GetString("Toad")));
                return;
            }
            ToadTreeList tree = null;
            ConnGroupNode DB2GroupNode = null;
            ConnectionControl connectionControl = sender as ConnectionControl;
            if ((connectionControl != null) && ((tree = connectionControl.ConnectionTree) != null) && ((DB2GroupNode = Global.ConnHierarchy.FindGroup("DB2", "DB2")) != null)) {
                if (ConfirmationForm.Show(Global.GetString("Click OK to show DB2 connections in a hierarchical host/instance tree. This action is not reversible and all current DB2 connection groups will be lost."), new ConfIcon(System.Drawing.SystemIcons.Warning), new ConfButtons(ConfirmationButtons.OKCancel), new ConfCaption(Global.GetString("Toad"))) == DialogResult.OK) {
                    DoBuildQCTree(tree, DB2GroupNode);
                }
            }
        }

        /// <summary>
        /// Rebuilds the DB2 group as host groups with instance subgroups. It reads a fresh catalog
        /// with LDAP entries instead of the shared cache, then flattens each subgroup back into the
        /// DB2 group. It collects distinct hosts ignoring case, records each connection's instance
        /// in upper case and in its LUWInstance, creates sorted groups, then moves each connection
        /// into its deepest matching group. For example, connections on db1 and DB1 with instances
        /// inst1 and none end up under group db1, one in subgroup INST1 and one directly in db1.
        /// </summary>
        public static void DoBuildQCTree(object tree, ConnGroupNode DB2GroupNode) {
            ToadTreeList listControl = (ToadTreeList)tree;
            DB2NodeCollection nodes = null;
            DatabasesCollection databases = null;
            try {
                nodes = new DB2NodeCollection(true, true);
                databases = nodes.Databases;
            }
            catch {
            }
            if (nodes == null) {
                Quest.Toad.Gui.Confirmations.ConfirmationForm.Show(Global.GetString("Error encountered reading Toad DB2 client instance directory."), new ConfIcon(System.Drawing.SystemIcons.Error), new ConfButtons(ConfirmationButtons.OK), new ConfCaption(Global.GetString("Toad")));
                return;
            }

            listControl.BeginUpdate();

            //RemoveAllGroups
            ConnGroupNode currGroup;
            bool retry = true;
            while (retry) {
                retry = false;
                // Removing a group shifts the child indices, so the scan restarts after each
                // removal until no subgroup remains.
                for (int ctr = 0; ctr < DB2GroupNode.ChildCount; ctr++) {
                    currGroup = DB2GroupNode.Child(ctr) as ConnGroupNode;
                    if (currGroup != null && currGroup.IsGroup) {
                        RemoveGroup(currGroup, DB2GroupNode);
                        retry = true;
                        break;
                    }
                }
            }

            //Collect unique host names
            ConnHostNode connectionNode;
            List<string> hosts = new List<string>();
            Dictionary<string, List<string>> instances = new Dictionary<string, List<string>>();
            for (int ctr = 0; ctr < DB2GroupNode.ChildCount; ctr++) {
                if ((connectionNode = DB2GroupNode.Child(ctr) as ConnHostNode) != null) {
                    DB2ConnectMediator mediator;
                    if ((mediator = connectionNode.ConnectOptions as DB2ConnectMediator) != null) {
                        // Hosts are compared in upper case, so db1 and DB1 share one group named
                        // after the first spelling seen.
                        string host = mediator.HostName.ToUpperInvariant();
                        bool found = false;
                        foreach (string item in hosts) {
                            if (host == item.ToUpperInvariant()) {
                                host = item;
                                found = true;
                                break;
                            }
                        }
                        if (!found) {
                            host = mediator.HostName;
                            hosts.Add(host);
                            instances.Add(host, new List<string>());
                        }
                        string instance;
                        // An empty instance adds no subgroup, and the connection then stays at the
                        // host group level.
                        if (!String.IsNullOrEmpty(instance = FindInstance(mediator, nodes, databases))) {
                            mediator.LUWInstance = instance;
                            if (!instances[host].Contains(instance.ToUpperInvariant())) {
                                instances[host].Add(instance.ToUpperInvariant());
                            }
                        }
                    }
                }
            }

            //Add main group nodes
            hosts.Sort();
            // Host groups are created in sorted order, each with its instance subgroups sorted and
            // named in upper case, and each addition is signaled to the hierarchy.
            foreach (string item in hosts) {
                ConnGroupNode DB2SubGroupNode = DB2GroupNode.AddGroup(item, String.Empty);
                Global.ConnHierarchy.SignalAdded(DB2SubGroupNode);
                List<string> instanceNames = instances[item];
                instanceNames.Sort();
                foreach (string instanceName in instanceNames) {
                    ConnGroupNode DB2InstElement = DB2SubGroupNode.AddGroup(instanceName.ToUpperInvariant(), String.Empty);
                    Global.ConnHierarchy.SignalAdded(DB2InstElement);
                }
            }

            //Move host connections to appropriate node
            retry = true;
            // Each move changes the DB2 group's children, so the scan restarts after every move
            // and ends when no connection left directly in the DB2 group has a destination group.
            while (retry) {
                retry = false;
                for (int ctr = 0; ctr < DB2GroupNode.ChildCount; ctr++) {
                    if ((connectionNode = DB2GroupNode.Child(ctr) as ConnHostNode) != null) {
                        DB2ConnectMediator mediator;
                        if ((mediator = connectionNode.ConnectOptions as DB2ConnectMediator) != null) {
                            ConnGroupNode destination;
                            if ((destination = FindQCGroup(DB2GroupNode, mediator)) != null) {
                                Global.ConnHierarchy.Move(connectionNode, destination, MoveEffect.Copy);
                                retry = true;
                                break;
                            }
                        }

                    }
                }
            }
            listControl.EndUpdate();
        }


        /// <summary>
        /// Empties a group depth-first: each host node moves up to the DB2 group, nested groups are
        /// emptied and removed the same way, then the group itself is removed. The loop always
        /// takes child 0, so it ends only once each child has been taken out of currGroup.
        /// </summary>
        private static void RemoveGroup(ConnGroupNode currGroup, ConnGroupNode DB2Group) {
            while (currGroup.ChildCount > 0) {
                Node node = currGroup.Child(0);
                if (node is ConnHostNode) {
                    Global.ConnHierarchy.Move(node, DB2Group, MoveEffect.Copy);
                }
                else if (node is ConnGroupNode && node.IsGroup) {
                    RemoveGroup((ConnGroupNode)node, DB2Group);
                }
            }
            Global.ConnHierarchy.Remove(currGroup);
        }

        /// <summary>
        /// Finds where a connection belongs: the child group whose name equals its host ignoring
        /// case, or inside that group the subgroup named by its upper-cased LUWInstance when one
        /// exists. For example, host db1 with instance inst1 returns subgroup INST1. With no
        /// instance or no such subgroup it returns the host group, and with no host group it
        /// returns null.
        /// </summary>
        private static ConnGroupNode FindQCGroup(ConnGroupNode DB2GroupNode, DB2ConnectMediator mediator) {
            ConnGroupNode groupNode = null;
            ConnGroupNode destHostNode = null;
            ConnGroupNode currNode;
            string targetName = mediator.HostName.ToUpperInvariant();

            for (int ctr = 0; ctr < DB2GroupNode.ChildCount; ctr++) {
                if ((currNode = DB2GroupNode.Child(ctr) as ConnGroupNode) != null && targetName == currNode.Name.ToUpperInvariant()) {
                    destHostNode = currNode;
                    groupNode = currNode;
                    break;
                }
            }
            if (!String.IsNullOrEmpty(mediator.LUWInstance) && (destHostNode != null)) {
                for (int ctr = 0; ctr < destHostNode.ChildCount; ctr++) {
                    if ((currNode = destHostNode.Child(ctr) as ConnGroupNode) != null && currNode.Name == mediator.LUWInstance.ToUpperInvariant()) {
                        groupNode = currNode;
                        break;
                    }
                }
            }
            return groupNode;
        }

        /// <summary>
        /// Finds the instance for the mediator's alias, compared exactly after trimming. An entry
        /// with a blank node name gives the DB2INSTANCE environment variable and ends the search.
        /// Otherwise the first paired node gives its RemoteInstanceName, except a Z/OS node, which
        /// leaves the instance empty. A later entry with the same alias can overwrite an earlier
        /// result.
        /// </summary>
        private static string FindInstance(DB2ConnectMediator mediator, DB2NodeCollection nodes, DatabasesCollection databases) {
            string instance = string.Empty;
            foreach (DictionaryEntry entry in databases) {
                Database database = entry.Value as Database;
                if (database.AliasName.Trim() == mediator.Database.Trim()) {
                    if (String.IsNullOrEmpty(database.NodeName.Trim())) {
                        instance = System.Environment.GetEnvironmentVariable("DB2INSTANCE");
                        break;
                    }
                    foreach (DictionaryEntry entryNode in nodes) {
                        DB2Node node = entryNode.Value as DB2Node;
                        if (node.NodeName.Trim() == database.NodeName.Trim()) {
                            if ((node.CatalogNodeType == 36 && database.EntryType == 52) || (node.CatalogNodeType != 36 && database.EntryType != 52)) {
                                if (xlateOSType(node.OSType) != "Z/OS")
                                    instance = node.RemoteInstanceName;
                                break;
                            }
                        }
                    }
                }
            }
            return instance;
        }



        /// <summary>
        /// Menu handler that runs transferCatalog for a sender control, unless the only client
        /// found is the one in use; in that case an information dialog explains that there is
        /// nothing to import from.
        /// </summary>
        public static void ImportDB2Catalog(object sender, ItemClickEventArgs e) {
            Control control = sender as Control;
            if (control != null) {
                List<ClientInfo> foundClients, foundErrors;
                DB2Utils.EnumerateClients(out foundClients, out foundErrors);
                if ((foundClients != null) && (foundClients.Count == 1) && foundClients[0].Equals(DB2Utils.ActiveDB2Interface)) {
                    ConfirmationForm.Show(System.Drawing.SystemIcons.Information, String.Format(Global.GetString("Only the DB2 client instance {0} which Toad is using was found. No usable client instance from which to import."), foundClients[0].Name));
                    return;
                }
                transferCatalog(control);
            }
        }

        /// <summary>
        /// Menu handler that asks for confirmation and then creates connections for catalog
        /// entries; it needs the same ConnectionControl, tree and DB2 group as BuildQCTree.
        /// </summary>
        public static void ImportDB2Connections(object sender, ItemClickEventArgs e) {
            ToadTreeList tree = null;
            ConnGroupNode DB2GroupNode = null;
            ConnectionControl connectionControl = sender as ConnectionControl;
            if ((connectionControl != null) && ((tree = connectionControl.ConnectionTree) != null) && ((DB2GroupNode = Global.ConnHierarchy.FindGroup("DB2", "DB2")) != null)) {
                if (ConfirmationForm.Show(Global.GetString("Click OK to create Toad connection profiles for all DB2 databases cataloged in the DB2 client instance that Toad is using ."), new ConfIcon(System.Drawing.SystemIcons.Warning), new ConfButtons(ConfirmationButtons.OKCancel), new ConfCaption(Global.GetString("Toad"))) == DialogResult.OK) {
                    DoImportDB2Connections(tree, DB2GroupNode);
                }
            }
        }


        /// <summary>
        /// Creates a connection under the DB2 group for each catalog entry whose alias is not yet
        /// used anywhere in that group's tree. The host is LOCAL for an entry without a node name;
        /// otherwise it is the SystemName, or if that is blank the TCPIPHostName, of the first
        /// paired node. Entries without a paired node are skipped. The count added is reported, so
        /// three entries with one already present and one unpaired give one new connection.
        /// </summary>
        public static void DoImportDB2Connections(object tree, ConnGroupNode DB2GroupNode) {
            ToadTreeList listControl = (ToadTreeList)tree;
            DB2NodeCollection nodes = null;
            DatabasesCollection databases = null;
            try {
                nodes = new DB2NodeCollection(true, true);
                databases = nodes.Databases;
            }
            catch {
            }
            if (nodes == null) {
                Quest.Toad.Gui.Confirmations.ConfirmationForm.Show(Global.GetString("Error encountered reading Toad DB2 client instance directory."), new ConfIcon(System.Drawing.SystemIcons.Error), new ConfButtons(ConfirmationButtons.OK), new ConfCaption(Global.GetString("Toad")));
                return;
            }
            listControl.BeginUpdate();
            int ctr = 0;
            string dbname;
            string hostname;
            foreach (DictionaryEntry entry in databases) {
                Database database = entry.Value as Database;
                dbname = database.AliasName.Trim();
                hostname = database.NodeName.Trim();
                if (!FindDatabase(DB2GroupNode, dbname)) {
                    string host = string.Empty;
                    if (String.IsNullOrEmpty(hostname)) {
                        host = "LOCAL";
                    }
                    else {
                        foreach (DictionaryEntry entryNode in nodes) {
                            DB2Node node = entryNode.Value as DB2Node;
                            if (node.NodeName.Trim() == hostname) {
                                if ((node.CatalogNodeType == 36 && database.EntryType == 52) || (node.CatalogNodeType != 36 && database.EntryType != 52)) {
                                    host = node.SystemName == null ? string.Empty : node.SystemName.Trim();
                                    if (!String.IsNullOrEmpty(host))
                                        break;
                                    host = node.TCPIPHostName.Trim();
                                    break;
                                }
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(host)) {
                        DB2ConnectMediator mediator = new DB2ConnectMediator();
                        mediator.Name = dbname;
                        mediator.Database = dbname;
                        mediator.HostName = host;
                        ConnHostNode DB2EleNode = new ConnHostNode(mediator);
                        DB2GroupNode.Add(DB2EleNode);
                        Global.ConnHierarchy.SignalAdded(DB2EleNode);
                        ctr++;
                    }
                }
            }

            listControl.EndUpdate();
            string msg;
            if (ctr > 0) {
                msg = String.Format(Global.GetString("{0} new DB2 connections added."), ctr);
            }
            else {
                msg = Global.GetString("No new DB2 connections found.");
            }
            Quest.Toad.Gui.Confirmations.ConfirmationForm.Show(msg, new ConfIcon(System.Drawing.SystemIcons.Information), new ConfButtons(ConfirmationButtons.OK), new ConfCaption(Global.GetString("Toad")));
        }

        /// <summary>
        /// Searches the group tree depth-first for a connection whose Database equals the alias
        /// exactly, case included, and stops at the first match.
        /// </summary>
        private static bool FindDatabase(ConnGroupNode groupNode, string dbname) {
            bool found = false;
            ConnGroupNode hostGroup;
            ConnHostNode hostGroupNode;
            for (int ctr = 0; ctr < groupNode.ChildCount; ctr++) {
                if ((hostGroup = groupNode.Child(ctr) as ConnGroupNode) != null) {
                    found = FindDatabase(hostGroup, dbname);
                }
                else if ((hostGroupNode = groupNode.Child(ctr) as ConnHostNode) != null) {
                    found = dbname == hostGroupNode.ConnectOptions.Database;
                }
                if (found) {
                    break;
                }
            }
            return found;
        }


        /// <summary>
        /// Menu handler that opens the client configuration wizard modally on the active client's
        /// path, or on an empty path when no client is active.
        /// </summary>
        public static void ConfigAssistant(object sender, ItemClickEventArgs e) {
            ClientInfo selectedClient = null;
            selectedClient = DB2Utils.ActiveDB2Interface;
            string currentClientPath = string.Empty;
            if (selectedClient != null) {
                currentClientPath = selectedClient.Path;
            }
            ClientConfigurationWizard wiz = new ClientConfigurationWizard(currentClientPath);
            wiz.ShowDialog();
        }
    }
}
