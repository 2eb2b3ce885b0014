/*
 * Shows the DB2 options page: the constructor copies values from the DB2Settings singleton into
 * the editors, and SaveConfig writes the editors back into that singleton. SaveConfig also passes
 * the session user, isolation level and lock timeout to the first connection in the connection
 * hierarchy, but only when its connect options are a DB2ConnectMediator. The DB2 client combo
 * works apart from SaveConfig: each change is stored at once through DB2Utils, and the user is
 * told to restart. The template-folder buttons fill the folder editor, and the default-templates
 * check box enables or disables the three template-scope choices.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Quest.Toad.Controls;
using Quest.Toad.DB2.ProviderCommon;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Map;
using Quest.Toad.Notification;
using Quest.Toad.Settings;
using Quest.Toad.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace Quest.Toad.DB2
{
    /// <summary>
    /// DB2ConfigControl is the IBM DB2Administration's Options page
    /// entitled "IBM DB2" that is selectable from the left-hand selector
    /// of the Toad Global Options page.
    /// </summary>
    public sealed class DB2ConfigControl : ConfigControl
    {
        #region Constructor
        /// <summary>
        /// DB2ConfigControl constructor.
        /// </summary>
        public DB2ConfigControl()
        {
            // InitializeComponent must run first, because it creates every editor used below. The
            // help file and topic set next are applied after InitializeComponent has already set a
            // different pair on this same control.
            InitializeComponent();
            helpTopicProvider.SetHelpFile(this, "Toad.chm");
            helpTopicProvider.SetHelpTopic(this, @"53");

            DB2Settings DB2Settings = DB2Settings.Instance;
            edtStatementDelimiter.Text = DB2Settings.StatementTerminator;
            ceStripSQLComments.Checked = DB2Settings.RemoveSQLComments;
            ceAddSyncpoints.Checked = DB2Settings.GenerateSyncpoints;
            ceOmitDefaults.Checked = DB2Settings.OmitDefaults;
            edtTemplatesFolder.Text = DB2Settings.DefaultTemplatesFolder;
            cbUseDefaultTemplates.Checked = DB2Settings.UseDefaultTemplates;

            // The CheckedChanged handler does the same work, but the assignment above raises that
            // event only when the value actually changes. This line makes sure the radios start in
            // the right state even when the box stays unchecked.
            rbForConnection.Enabled =
            rbForDatabase.Enabled =
            rbForObjectType.Enabled = cbUseDefaultTemplates.Checked;
            Dictionary<IsolationLevel, string> isolationLevelsDict = DB2Utils.GetIsolationLevels();
            // The empty entry at index 0 is the fallback used when no stored level matches. If it
            // is picked, SaveConfig stores an empty string.
            cbeIsolationLevel.Properties.Items.Add(string.Empty);
            cbeIsolationLevel.Properties.Items.Add(isolationLevelsDict[IsolationLevel.ReadCommitted]);
            cbeIsolationLevel.Properties.Items.Add(isolationLevelsDict[IsolationLevel.ReadUncommitted]);
            cbeIsolationLevel.Properties.Items.Add(isolationLevelsDict[IsolationLevel.RepeatableRead]);
            cbeIsolationLevel.Properties.Items.Add(isolationLevelsDict[IsolationLevel.Serializable]);

            // If the stored option matches none of these cases, all three choices stay unchecked.
            // SaveConfig then leaves DefaultTemplateOption as it was.
            switch (DB2Settings.DefaultTemplateOption)
            {
                case DefaultTemplateOptions.ObjectType:
                    rbForObjectType.Checked = true;
                    break;
                case DefaultTemplateOptions.Database:
                    rbForDatabase.Checked = true;
                    break;
                case DefaultTemplateOptions.Connection:
                    rbForConnection.Checked = true;
                    break;
                default:
                    break;
            }

            edtSessionUser.Text = DB2Settings.SessionUser;
            // The match is by exact item text. For example, a stored level that is not one of the
            // four names above falls back to the blank entry.
            if (cbeIsolationLevel.Properties.Items.Contains(DB2Settings.IsolationLevel))
            {
                cbeIsolationLevel.SelectedItem = DB2Settings.IsolationLevel;
            }
            else
            {
                cbeIsolationLevel.SelectedIndex = 0;
            }

            // A value is kept if it is one of the list items loaded from resources or any text
            // that parses as an int. For example, "30" is shown even when it is not in the list.
            // Anything else falls back to the first list item.
            if (cbeLockTimeout.Properties.Items.Contains(DB2Settings.LockTimeout) ||
            int.TryParse(DB2Settings.LockTimeout, out int temp))
            {
                cbeLockTimeout.Text = DB2Settings.LockTimeout;
            }
            else
            {
                cbeLockTimeout.SelectedIndex = 0;
            }

            if (DB2Utils.SupportedDB2ClientVersion == null)
            {
                // Set for show all supported db2 clients.
                if (DB2Utils.ShowAllClients())
                {
                    comboUsedDB2Client.Properties.Items.AddRange(DB2Utils.GetSupportedDB2Clients());
                    // No client version was found here, so this branch does not format the label
                    // and the list holds clients only when ShowAllClients allows it.
                    labUsedDB2Client.Text = Global.GetString("DB2 Client (ver 0.0.0 - no default client):");
                }
                else
                {
                    labUsedDB2Client.Text = Global.GetString("No default DB2 client, no eligible clients:");
                }
            }
            else
            {
                comboUsedDB2Client.Properties.Items.AddRange(DB2Utils.GetSupportedDB2Clients());
                // The label text loaded from resources is used as a format string. The version's
                // ToString(3) result fills its placeholder.
                labUsedDB2Client.Text = String.Format(labUsedDB2Client.Text, DB2Utils.SupportedDB2ClientVersion.ToString(3));
            }
            // The current client is selected before the changing handler is attached. This keeps
            // the initial selection from going through the switch-and-restart logic.
            comboUsedDB2Client.SelectedItem = DB2Utils.ActiveDB2Interface;
            comboUsedDB2Client.EditValueChanging += comboUsedDB2Client_EditValueChanging;

            // In the freeware build the client combo is read-only, so no client switch can be
            // attempted.
            if (MapValidation.IsAppFreeware())
            {
                labUsedDB2Client.ToolTip = "Not licensed.";
                comboUsedDB2Client.Enabled = false;
            }
            else
            {
                comboUsedDB2Client.Enabled = true;
            }
        }

        /// <summary>
        /// Handles a change of DB2 client as soon as it happens, not on SaveConfig. Picking the
        /// client that is already active is cancelled. For a different client,
        /// SetToadLastUsedDb2Client must succeed before the change is allowed and the restart
        /// notice is shown. If it fails, the change is cancelled and the combo keeps its old value.
        /// </summary>
        private void comboUsedDB2Client_EditValueChanging(object sender, ChangingEventArgs e)
        {
            ClientInfo ci = (ClientInfo)e.NewValue;
            if (DB2Utils.ActiveDB2Interface != ci)
            {
                if (DB2Utils.SetToadLastUsedDb2Client(ci))
                {
                    Quest.Toad.Gui.Confirmations.ConfirmationForm.Show(System.Drawing.SystemIcons.Information, Global.GetString("Toad need to be restarted to apply this option"));
                    e.Cancel = false;
                }
                else e.Cancel = true;
            }
            else
                e.Cancel = true;
        }

        #endregion

        #region ConfigControl Overrides

        /// <summary>
        /// Saves changes made to the options.
        /// </summary>
        public override void SaveConfig()
        {
            // Copies every editor back into the singleton. The two combos are saved by their Text,
            // so a blank isolation level is saved as an empty string.
            DB2Settings DB2Settings = DB2Settings.Instance;
            DB2Settings.StatementTerminator = this.edtStatementDelimiter.Text;
            DB2Settings.RemoveSQLComments = this.ceStripSQLComments.Checked;
            DB2Settings.GenerateSyncpoints = this.ceAddSyncpoints.Checked;
            DB2Settings.OmitDefaults = this.ceOmitDefaults.Checked;            
            DB2Settings.DefaultTemplatesFolder = this.edtTemplatesFolder.Text;
            DB2Settings.UseDefaultTemplates = this.cbUseDefaultTemplates.Checked;
            DB2Settings.SessionUser = this.edtSessionUser.Text;
            DB2Settings.IsolationLevel = cbeIsolationLevel.Text;
            DB2Settings.LockTimeout = cbeLockTimeout.Text;

            // Only the first child of the hierarchy root is updated. If its connect options are of
            // another type, nothing is pushed.
            DB2ConnectMediator mediator = Global.ConnHierarchy.Root.Child(0).ConnectOptions as DB2ConnectMediator;
            if (mediator != null)
            {
                mediator.SessionUser = DB2Settings.SessionUser;
                mediator.IsolationLevel = DB2Settings.IsolationLevel;
                mediator.LockTimeout = DB2Settings.LockTimeout;
            }

            // The three choices share a radio group, so at most one is checked. The early returns
            // stop at the first one that is. If none is checked, the stored option is left
            // unchanged.
            if (this.rbForObjectType.Checked)
            {
                DB2Settings.DefaultTemplateOption = DefaultTemplateOptions.ObjectType;
                return;
            }
            if (this.rbForDatabase.Checked)
            {
                DB2Settings.DefaultTemplateOption = DefaultTemplateOptions.Database;
                return;
            }
            if (this.rbForConnection.Checked)
            {
                DB2Settings.DefaultTemplateOption = DefaultTemplateOptions.Connection;
            }
        }

        #endregion

        #region Private Event Hanlers

        /// <summary>
        /// Handler for the "Defaults..." button.
        /// Assigns the folder to the edtTemplatesFolder edit box with th default folder.
        /// </summary>
        /// <param name="sender">The object that the event come from.</param>
        /// <param name="e">The event arguments for the event.</param>
        private void btnDefaultFolder_Click(object sender, System.EventArgs e)
        {
            // The default folder is the Templates\DOE subfolder under the application data
            // directory.
            edtTemplatesFolder.Text = Path.Combine(Global.ApplicationDataDirectory, "Templates\\DOE");
        }

        /// <summary>
        /// Handler for the "Browse..." (ButtonClick) button.
        /// Opens the Select Folder dialog and assigns the folder to the edtTemplatesFolder edit box.
        /// </summary>
        private void edtTemplatesFolder_ButtonClick(object sender, ButtonPressedEventArgs e)
        {

            // Trailing spaces are removed, and the folder is created if it is missing, so the
            // dialog can open on it. An empty text makes CreateDirectory throw, which is caught
            // here. The error is reported, and the dialog still opens.
            string rootFolder = this.edtTemplatesFolder.Text.TrimEnd();

           try
            {
                if (!Directory.Exists(rootFolder))
                {
                    Directory.CreateDirectory(rootFolder);
                }
            }
            catch (Exception ex)
            {
                NotificationManager.PreProcessException(ex);
                ConfirmationForm.Show(ConfirmationButtons.OK, System.Drawing.SystemIcons.Error, Global.GetString("Folder access error"), ex.Message, null);
            }

            this.folderBrowserDialog.Description = Global.GetString("Select the templates root folder");
            this.folderBrowserDialog.SelectedPath = rootFolder;
            // The dialog is owned by the main form. If the user cancels, the editor keeps its
            // current text.
            if (folderBrowserDialog.ShowDialog(Global.MainForm) == DialogResult.OK)
            {
                this.edtTemplatesFolder.Text = folderBrowserDialog.SelectedPath;
            }
        }

        /// <summary>
        /// Keeps the three scope choices usable only while default templates are turned on.
        /// </summary>
        private void cbUseDefaultTemplates_CheckedChanged(object sender, EventArgs e)
        {
            this.rbForConnection.Enabled =
            this.rbForDatabase.Enabled =
            this.rbForObjectType.Enabled = cbUseDefaultTemplates.Checked;
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Builds the layout from resources. The three rbFor editors are check edits styled as
        /// radios that share RadioGroupIndex 3, which makes them mutually exclusive. The
        /// isolation-level and client combos disable typing, so only list items can be chosen. The
        /// lock-timeout combo allows typed values beside its four resource items.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DB2ConfigControl));
            this.grpDoeTemplates = new DevExpress.XtraEditors.GroupControl();
            this.grpDefaultTemplates = new DevExpress.XtraEditors.GroupControl();
            this.cbUseDefaultTemplates = new DevExpress.XtraEditors.CheckEdit();
            this.rbForConnection = new DevExpress.XtraEditors.CheckEdit();
            this.rbForDatabase = new DevExpress.XtraEditors.CheckEdit();
            this.rbForObjectType = new DevExpress.XtraEditors.CheckEdit();
            this.edtTemplatesFolder = new DevExpress.XtraEditors.ButtonEdit();
            this.btnDefaultFolder = new DevExpress.XtraEditors.SimpleButton();
            this.lblRootFolder = new System.Windows.Forms.Label();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.grpScriptOptions = new DevExpress.XtraEditors.GroupControl();
            this.ceOmitDefaults = new DevExpress.XtraEditors.CheckEdit();
            this.ceAddSyncpoints = new DevExpress.XtraEditors.CheckEdit();
            this.edtStatementDelimiter = new DevExpress.XtraEditors.TextEdit();
            this.ceStripSQLComments = new DevExpress.XtraEditors.CheckEdit();
            this.lblStatementDelimiter = new System.Windows.Forms.Label();
            this.grpConnectionOptions = new DevExpress.XtraEditors.GroupControl();
            this.cbeLockTimeout = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbeIsolationLevel = new DevExpress.XtraEditors.ComboBoxEdit();
            this.edtSessionUser = new DevExpress.XtraEditors.TextEdit();
            this.lblUser = new DevExpress.XtraEditors.LabelControl();
            this.lblLockTimeout = new DevExpress.XtraEditors.LabelControl();
            this.lblIsolationLevel = new DevExpress.XtraEditors.LabelControl();
            this.labUsedDB2Client = new DevExpress.XtraEditors.LabelControl();
            this.comboUsedDB2Client = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.grpDoeTemplates)).BeginInit();
            this.grpDoeTemplates.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpDefaultTemplates)).BeginInit();
            this.grpDefaultTemplates.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbUseDefaultTemplates.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbForConnection.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbForDatabase.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbForObjectType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtTemplatesFolder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpScriptOptions)).BeginInit();
            this.grpScriptOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceOmitDefaults.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceAddSyncpoints.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtStatementDelimiter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceStripSQLComments.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpConnectionOptions)).BeginInit();
            this.grpConnectionOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbeLockTimeout.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeIsolationLevel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSessionUser.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboUsedDB2Client.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // grpDoeTemplates
            // 
            this.grpDoeTemplates.Controls.Add(this.grpDefaultTemplates);
            this.grpDoeTemplates.Controls.Add(this.edtTemplatesFolder);
            this.grpDoeTemplates.Controls.Add(this.btnDefaultFolder);
            this.grpDoeTemplates.Controls.Add(this.lblRootFolder);
            this.helpTopicProvider.SetHelpFile(this.grpDoeTemplates, "");
            this.helpTopicProvider.SetHelpTopic(this.grpDoeTemplates, "");
            resources.ApplyResources(this.grpDoeTemplates, "grpDoeTemplates");
            this.grpDoeTemplates.Name = "grpDoeTemplates";
            // 
            // grpDefaultTemplates
            // 
            this.grpDefaultTemplates.Controls.Add(this.cbUseDefaultTemplates);
            this.grpDefaultTemplates.Controls.Add(this.rbForConnection);
            this.grpDefaultTemplates.Controls.Add(this.rbForDatabase);
            this.grpDefaultTemplates.Controls.Add(this.rbForObjectType);
            this.helpTopicProvider.SetHelpFile(this.grpDefaultTemplates, "");
            this.helpTopicProvider.SetHelpTopic(this.grpDefaultTemplates, "");
            resources.ApplyResources(this.grpDefaultTemplates, "grpDefaultTemplates");
            this.grpDefaultTemplates.Name = "grpDefaultTemplates";
            this.grpDefaultTemplates.TabStop = true;
            // 
            // cbUseDefaultTemplates
            // 
            this.helpTopicProvider.SetHelpFile(this.cbUseDefaultTemplates, "");
            this.helpTopicProvider.SetHelpTopic(this.cbUseDefaultTemplates, "");
            resources.ApplyResources(this.cbUseDefaultTemplates, "cbUseDefaultTemplates");
            this.cbUseDefaultTemplates.Name = "cbUseDefaultTemplates";
            this.cbUseDefaultTemplates.Properties.Caption = resources.GetString("cbUseDefaultTemplates.Properties.Caption");
            this.cbUseDefaultTemplates.CheckedChanged += new System.EventHandler(this.cbUseDefaultTemplates_CheckedChanged);
            // 
            // rbForConnection
            // 
            this.helpTopicProvider.SetHelpFile(this.rbForConnection, "");
            this.helpTopicProvider.SetHelpTopic(this.rbForConnection, "");
            resources.ApplyResources(this.rbForConnection, "rbForConnection");
            this.rbForConnection.Name = "rbForConnection";
            this.rbForConnection.Properties.Caption = resources.GetString("rbForConnection.Properties.Caption");
            this.rbForConnection.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbForConnection.Properties.RadioGroupIndex = 3;
            this.rbForConnection.TabStop = false;
            // 
            // rbForDatabase
            // 
            this.helpTopicProvider.SetHelpFile(this.rbForDatabase, "");
            this.helpTopicProvider.SetHelpTopic(this.rbForDatabase, "");
            resources.ApplyResources(this.rbForDatabase, "rbForDatabase");
            this.rbForDatabase.Name = "rbForDatabase";
            this.rbForDatabase.Properties.Caption = resources.GetString("rbForDatabase.Properties.Caption");
            this.rbForDatabase.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbForDatabase.Properties.RadioGroupIndex = 3;
            this.rbForDatabase.TabStop = false;
            // 
            // rbForObjectType
            // 
            resources.ApplyResources(this.rbForObjectType, "rbForObjectType");
            this.helpTopicProvider.SetHelpFile(this.rbForObjectType, "");
            this.helpTopicProvider.SetHelpTopic(this.rbForObjectType, "");
            this.rbForObjectType.Name = "rbForObjectType";
            this.rbForObjectType.Properties.Caption = resources.GetString("rbForObjectType.Properties.Caption");
            this.rbForObjectType.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbForObjectType.Properties.RadioGroupIndex = 3;
            // 
            // edtTemplatesFolder
            // 
            this.helpTopicProvider.SetHelpFile(this.edtTemplatesFolder, "");
            this.helpTopicProvider.SetHelpTopic(this.edtTemplatesFolder, "");
            resources.ApplyResources(this.edtTemplatesFolder, "edtTemplatesFolder");
            this.edtTemplatesFolder.Name = "edtTemplatesFolder";
            this.edtTemplatesFolder.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edtTemplatesFolder.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.edtTemplatesFolder_ButtonClick);
            // 
            // btnDefaultFolder
            // 
            this.globalImageListManager.SetGlobalImages(this.btnDefaultFolder, null);
            this.helpTopicProvider.SetHelpFile(this.btnDefaultFolder, "");
            this.helpTopicProvider.SetHelpTopic(this.btnDefaultFolder, "");
            resources.ApplyResources(this.btnDefaultFolder, "btnDefaultFolder");
            this.btnDefaultFolder.Name = "btnDefaultFolder";
            this.btnDefaultFolder.Click += new System.EventHandler(this.btnDefaultFolder_Click);
            // 
            // lblRootFolder
            // 
            this.globalImageListManager.SetGlobalImages(this.lblRootFolder, null);
            this.helpTopicProvider.SetHelpFile(this.lblRootFolder, "");
            this.helpTopicProvider.SetHelpTopic(this.lblRootFolder, "");
            resources.ApplyResources(this.lblRootFolder, "lblRootFolder");
            this.lblRootFolder.Name = "lblRootFolder";
            // 
            // grpScriptOptions
            // 
            this.grpScriptOptions.Controls.Add(this.ceOmitDefaults);
            this.grpScriptOptions.Controls.Add(this.ceAddSyncpoints);
            this.grpScriptOptions.Controls.Add(this.edtStatementDelimiter);
            this.grpScriptOptions.Controls.Add(this.ceStripSQLComments);
            this.grpScriptOptions.Controls.Add(this.lblStatementDelimiter);
            this.helpTopicProvider.SetHelpFile(this.grpScriptOptions, "");
            this.helpTopicProvider.SetHelpTopic(this.grpScriptOptions, "");
            resources.ApplyResources(this.grpScriptOptions, "grpScriptOptions");
            this.grpScriptOptions.Name = "grpScriptOptions";
            // 
            // ceOmitDefaults
            // 
            this.helpTopicProvider.SetHelpFile(this.ceOmitDefaults, "");
            this.helpTopicProvider.SetHelpTopic(this.ceOmitDefaults, "");
            resources.ApplyResources(this.ceOmitDefaults, "ceOmitDefaults");
            this.ceOmitDefaults.Name = "ceOmitDefaults";
            this.ceOmitDefaults.Properties.Caption = resources.GetString("ceOmitDefaults.Properties.Caption");
            // 
            // ceAddSyncpoints
            // 
            this.helpTopicProvider.SetHelpFile(this.ceAddSyncpoints, "");
            this.helpTopicProvider.SetHelpTopic(this.ceAddSyncpoints, "");
            resources.ApplyResources(this.ceAddSyncpoints, "ceAddSyncpoints");
            this.ceAddSyncpoints.Name = "ceAddSyncpoints";
            this.ceAddSyncpoints.Properties.Caption = resources.GetString("ceAddSyncpoints.Properties.Caption");
            this.ceAddSyncpoints.ToolTipController = this.toolTip;
            // 
            // edtStatementDelimiter
            // 
            resources.ApplyResources(this.edtStatementDelimiter, "edtStatementDelimiter");
            this.helpTopicProvider.SetHelpFile(this.edtStatementDelimiter, "");
            this.helpTopicProvider.SetHelpTopic(this.edtStatementDelimiter, "");
            this.edtStatementDelimiter.Name = "edtStatementDelimiter";
            // 
            // ceStripSQLComments
            // 
            this.helpTopicProvider.SetHelpFile(this.ceStripSQLComments, "");
            this.helpTopicProvider.SetHelpTopic(this.ceStripSQLComments, "");
            resources.ApplyResources(this.ceStripSQLComments, "ceStripSQLComments");
            this.ceStripSQLComments.Name = "ceStripSQLComments";
            this.ceStripSQLComments.Properties.Caption = resources.GetString("ceStripSQLComments.Properties.Caption");
            // 
            // lblStatementDelimiter
            // 
            this.globalImageListManager.SetGlobalImages(this.lblStatementDelimiter, null);
            this.helpTopicProvider.SetHelpFile(this.lblStatementDelimiter, "TS95.chm");
            this.helpTopicProvider.SetHelpTopic(this.lblStatementDelimiter, "DB2_Options.htm");
            resources.ApplyResources(this.lblStatementDelimiter, "lblStatementDelimiter");
            this.lblStatementDelimiter.Name = "lblStatementDelimiter";
            // 
            // grpConnectionOptions
            // 
            this.grpConnectionOptions.Controls.Add(this.cbeLockTimeout);
            this.grpConnectionOptions.Controls.Add(this.cbeIsolationLevel);
            this.grpConnectionOptions.Controls.Add(this.edtSessionUser);
            this.grpConnectionOptions.Controls.Add(this.lblUser);
            this.grpConnectionOptions.Controls.Add(this.lblLockTimeout);
            this.grpConnectionOptions.Controls.Add(this.lblIsolationLevel);
            this.helpTopicProvider.SetHelpFile(this.grpConnectionOptions, "");
            this.helpTopicProvider.SetHelpTopic(this.grpConnectionOptions, "");
            resources.ApplyResources(this.grpConnectionOptions, "grpConnectionOptions");
            this.grpConnectionOptions.Name = "grpConnectionOptions";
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
            // 
            // edtSessionUser
            // 
            resources.ApplyResources(this.edtSessionUser, "edtSessionUser");
            this.helpTopicProvider.SetHelpFile(this.edtSessionUser, "");
            this.helpTopicProvider.SetHelpTopic(this.edtSessionUser, "");
            this.edtSessionUser.Name = "edtSessionUser";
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
            // lblIsolationLevel
            // 
            this.helpTopicProvider.SetHelpFile(this.lblIsolationLevel, "");
            this.helpTopicProvider.SetHelpTopic(this.lblIsolationLevel, "");
            resources.ApplyResources(this.lblIsolationLevel, "lblIsolationLevel");
            this.lblIsolationLevel.Name = "lblIsolationLevel";
            // 
            // labUsedDB2Client
            // 
            resources.ApplyResources(this.labUsedDB2Client, "labUsedDB2Client");
            this.helpTopicProvider.SetHelpFile(this.labUsedDB2Client, "");
            this.helpTopicProvider.SetHelpTopic(this.labUsedDB2Client, "");
            this.labUsedDB2Client.Name = "labUsedDB2Client";
            // 
            // comboUsedDB2Client
            // 
            this.helpTopicProvider.SetHelpFile(this.comboUsedDB2Client, "");
            this.helpTopicProvider.SetHelpTopic(this.comboUsedDB2Client, "");
            resources.ApplyResources(this.comboUsedDB2Client, "comboUsedDB2Client");
            this.comboUsedDB2Client.Name = "comboUsedDB2Client";
            this.comboUsedDB2Client.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboUsedDB2Client.Properties.Buttons"))))});
            this.comboUsedDB2Client.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // DB2ConfigControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Controls.Add(this.labUsedDB2Client);
            this.Controls.Add(this.comboUsedDB2Client);
            this.Controls.Add(this.grpConnectionOptions);
            this.Controls.Add(this.grpScriptOptions);
            this.Controls.Add(this.grpDoeTemplates);
            this.helpTopicProvider.SetHelpFile(this, "TSOptions.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database\\DB2.htm");
            this.Name = "DB2ConfigControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.grpDoeTemplates)).EndInit();
            this.grpDoeTemplates.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpDefaultTemplates)).EndInit();
            this.grpDefaultTemplates.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbUseDefaultTemplates.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbForConnection.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbForDatabase.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbForObjectType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtTemplatesFolder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpScriptOptions)).EndInit();
            this.grpScriptOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ceOmitDefaults.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceAddSyncpoints.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtStatementDelimiter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceStripSQLComments.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpConnectionOptions)).EndInit();
            this.grpConnectionOptions.ResumeLayout(false);
            this.grpConnectionOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbeLockTimeout.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeIsolationLevel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSessionUser.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboUsedDB2Client.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraEditors.GroupControl grpDoeTemplates;
        private DevExpress.XtraEditors.SimpleButton btnDefaultFolder;
        private System.Windows.Forms.Label lblRootFolder;
        private DevExpress.XtraEditors.ButtonEdit edtTemplatesFolder;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private DevExpress.XtraEditors.GroupControl grpDefaultTemplates;
        /// <summary>
        /// Radio-styled check edits that choose which scope default templates apply to. The
        /// constructor and SaveConfig map them to DefaultTemplateOptions.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit rbForConnection;
        private DevExpress.XtraEditors.CheckEdit rbForDatabase;
        private DevExpress.XtraEditors.CheckEdit rbForObjectType;
        private DevExpress.XtraEditors.GroupControl grpScriptOptions;
        private DevExpress.XtraEditors.CheckEdit ceStripSQLComments;
        private DevExpress.XtraEditors.CheckEdit ceAddSyncpoints;
        private System.Windows.Forms.Label lblStatementDelimiter;
        private DevExpress.XtraEditors.TextEdit edtStatementDelimiter;
        private DevExpress.XtraEditors.GroupControl grpConnectionOptions;
        /// <summary>
        /// Accepts free text. The constructor keeps any integer text it loads.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit cbeLockTimeout;
        private DevExpress.XtraEditors.ComboBoxEdit cbeIsolationLevel;
        private DevExpress.XtraEditors.TextEdit edtSessionUser;
        private DevExpress.XtraEditors.LabelControl lblUser;
        private DevExpress.XtraEditors.LabelControl lblLockTimeout;
        private DevExpress.XtraEditors.LabelControl lblIsolationLevel;
        private DevExpress.XtraEditors.LabelControl labUsedDB2Client;
        /// <summary>
        /// Its selection is stored through DB2Utils as soon as it changes, not by SaveConfig.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit comboUsedDB2Client;
        private DevExpress.XtraEditors.CheckEdit ceOmitDefaults;
        private DevExpress.XtraEditors.CheckEdit cbUseDefaultTemplates;

        #endregion
    }
}
