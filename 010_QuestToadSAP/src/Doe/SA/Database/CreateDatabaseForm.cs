/*
 * Runs the Create Database wizard for an IQ server. The wizard has eleven pages, and each page
 * hosts one settings control. GetScript first calls CheckForErrors, which turns empty or
 * inconsistent fields into ScriptErrors and marks the matching edit boxes through the
 * ErrorProvider. Only when no error was found does GetScript call GetCreateScript, which reads
 * every control and builds one notification holding the CREATE DATABASE text and an optional START
 * DATABASE batch. Once Initialize has wired the handler, editing the database file path fills any
 * still-empty companion paths with names derived from it.
 */
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Gui;
using Quest.Toad.SAP.Trl.SA.Database;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Quest.Toad.SAP.Doe.SA.Database
{
    public class CreateDatabaseForm : SybaseBaseDoeForm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Each DoePageControl field is a wizard page holding the settings control declared after
        /// it; InitializeComponent adds them to Pages in this order, and ScriptErrors name the page
        /// and control so the user can be taken to the field.
        /// </summary>
        private DoePageControl doePageControlWelcome;
        private DoePageControl doePageControlGeneral;
        private WelcomeControl welcomeControl;
        private IQServerControl iqServerControl;
        private DoePageControl doePageControlPathToDataStore;
        private PathToDataStoreControl pathToDataStoreControl;
        private DoePageControl doePageControlPageSize;
        private PageSizeControl pageSizeControl;
        private DoePageControl doePageControlDBSpaceConfiguration;
        private TemporaryDBSpaceConfigurationControl dbSpaceConfigurationControl;
        private DoePageControl doePageControlTransactionLogMirrorFile;
        private TransactionLogMirrorFileControl transactionLogMirrorFileControl;
        private DoePageControl doePageControlEncryptionSetting;
        private EncryptionSettingControl encryptionSettingControl;
        private DoePageControl doePageControlAdditionalSetting;
        private AdditionalSettingControl additionalSettingControl;
        private DoePageControl doePageControlCollationSequence;
        private CollationSequenceControl collationSequenceControl;
        private DoePageControl doePageControlNCharDataCollationSequence;
        private NCharDataCollationSequenceControl ncharCollationSequenceControl;
        private DoePageControl doePageControlDBAUser;
        private DBAUserAndPasswordControl dbaUserAndPasswordControl;
        /// <summary>
        /// Puts an error icon beside the offending edit box; GetScript clears it at the start of
        /// every run so markers from an earlier attempt do not linger.
        /// </summary>
        private System.Windows.Forms.ErrorProvider errorProvider;

        public CreateDatabaseForm()
        {
            InitializeComponent();
            // The displayed type name comes from Global.GetString rather than a fixed English
            // word.
            this.DatabaseType = Global.GetString("Database");
        }
        protected override void Initialize()
        {
            base.Initialize();

            // The handler is attached only when the control exposes its database file edit;
            // otherwise the companion paths are never filled in automatically.
            DevExpress.XtraEditors.TextEdit textEditDatabaseFile = this.pathToDataStoreControl.TextEditDatabaseFile;
            if (textEditDatabaseFile != null)
            {
                textEditDatabaseFile.EditValueChanged += new EventHandler(this.TextEdit_databaseFile_editValueChanged);
            }

        }

        public override ScriptInfo GetScript()
        {
            // Clearing first means only the problems found in this run stay marked.
            errorProvider.Clear();

            ScriptInfo info = new ScriptInfo();
            // Errors are collected into the same ScriptInfo that is returned, so the caller gets
            // either the error list or the script, never both.
            this.CheckForErrors(info);
            if (info.Errors.Count > 0)
            {
                // On failure the returned script text is just these two comment lines, which point
                // the user to the error list instead of producing partial SQL.
                NotificationInfo noteInfo = new NotificationInfo(Quest.Toad.Notification.ObjectActivity.Unknown, this.Trl);
                noteInfo.Append(Global.GetString("-- Errors encountered generating script"));
                noteInfo.Append("\n");
                noteInfo.Append(Global.GetString("-- Select items in the error list to the left"));
                info.NotificationInfo.Add(noteInfo);
                return info;
            }

            this.GetCreateScript(info);
            return info;
        }

        private void CheckForErrors(ScriptInfo script)
        {
            //path to data store
            if (string.IsNullOrEmpty(this.pathToDataStoreControl.PathToDatabaseFile))
            {
                string databaseFilePath = this.pathToDataStoreControl.PathToDatabaseFile;
                //main error
                ScriptError error = new ScriptError(Global.GetString("Missing path of database file") , Global.GetString("You need to enter the path of database file"), doePageControlPathToDataStore, pathToDataStoreControl,this.pathToDataStoreControl.TextEditDatabaseFile);
                script.Errors.Add(error);
                this.errorProvider.SetError(this.pathToDataStoreControl.TextEditDatabaseFile, "Missing path");

                Regex re = new Regex(@"[a-z|A-Z]:((\\.*\\)|(/.*/))*.*\.db$");
                if (!re.IsMatch(databaseFilePath))
                {
                    ScriptError error1 = new ScriptError(Global.GetString("Please enter the full path of database file"), Global.GetString("Please enter the full path of database file"), doePageControlPathToDataStore, pathToDataStoreControl, this.pathToDataStoreControl.TextEditDatabaseFile);
                    script.Errors.Add(error1);
                    this.errorProvider.SetError(this.pathToDataStoreControl.TextEditDatabaseFile, "Incorrect path");
                }
            }

            //path of transaction log mirror file
            if (string.IsNullOrEmpty(this.transactionLogMirrorFileControl.PathOfTransactionLogMirrorFile))
            {                
                // Like the other checks, this records the page, the control and the exact edit
                // box, and marks that box. The checks do not stop at the first failure, so one run
                // can report every empty path at once.
                ScriptError error = new ScriptError(Global.GetString("Missing path of transaction log mirror file"), Global.GetString("You need to enter the path of transaction log mirror file"), doePageControlTransactionLogMirrorFile, transactionLogMirrorFileControl, this.transactionLogMirrorFileControl.TextEditTransactionLogMirrorFile);
                script.Errors.Add(error);
                this.errorProvider.SetError(this.transactionLogMirrorFileControl.TextEditTransactionLogMirrorFile, "Missing path");
            }

            //path of main IQ store file
            if (string.IsNullOrEmpty(this.pathToDataStoreControl.PathToMainIQStore))
            {
                ScriptError error = new ScriptError(Global.GetString("Missing path of main IQ store file"), Global.GetString("You need to enter the path of main IQ store file"), doePageControlPathToDataStore, pathToDataStoreControl, this.pathToDataStoreControl.TextEditMainIQStoreFile);
                script.Errors.Add(error);
                this.errorProvider.SetError(this.pathToDataStoreControl.TextEditMainIQStoreFile, "Missing path");
            }

            //path of temporary db space file
            if (string.IsNullOrEmpty(this.dbSpaceConfigurationControl.PathOfTemporaryDBSpaceFile))
            {
                ScriptError error = new ScriptError(Global.GetString("Missing path of temporary db space file"), Global.GetString("You need to enter the path of temporay db space file"), doePageControlPageSize, this.dbSpaceConfigurationControl, this.dbSpaceConfigurationControl.TextEditTemporaryDBSpaceFile);
                script.Errors.Add(error);
                this.errorProvider.SetError(this.dbSpaceConfigurationControl.TextEditTemporaryDBSpaceFile, "Missing path");
            }

            //check temporary db space size
            var temporaryDBSpaceFileSize = this.pageSizeControl.ReserveIQStoreSize;
            if (temporaryDBSpaceFileSize < 0)
            {
                ScriptError newSError = new ScriptError(Global.GetString("Temporary db space size should be larger than zero"), Global.GetString("Temporary db space size should be larger than zero"), doePageControlPageSize, this.pageSizeControl, this.pageSizeControl.CalcEditReserveDBSpaceSize);
                script.Errors.Add(newSError);
                this.errorProvider.SetError(this.pageSizeControl.CalcEditReserveDBSpaceSize, "Should be larger than zero");
            }


            //log file
            if (string.IsNullOrEmpty(this.dbSpaceConfigurationControl.PathOfLogFile))
            {
                ScriptError error = new ScriptError(Global.GetString("Missing path of log file"), Global.GetString("You need to enter the path of log file"), doePageControlDBSpaceConfiguration, dbSpaceConfigurationControl, this.dbSpaceConfigurationControl.TextEditLogFile);
                script.Errors.Add(error);
                this.errorProvider.SetError(this.dbSpaceConfigurationControl.TextEditLogFile, "Missing path");
            }

            //dba user and password
            var password = this.dbaUserAndPasswordControl.DBAUserPassword;
            var confirmPassword = this.dbaUserAndPasswordControl.DBAUserConfirmPassword;
            // The match is checked only when a password was typed; an empty password passes
            // whatever the confirmation field holds. Equals is ordinal and case-sensitive.
            if (!string.IsNullOrEmpty(password) && !password.Equals(confirmPassword))
            {
                ScriptError newSError = new ScriptError(Global.GetString("Make sure the password is matching"), Global.GetString("Make sure the password is matching"), doePageControlDBAUser, this.dbaUserAndPasswordControl, this.dbaUserAndPasswordControl.TextEditPassword);
                script.Errors.Add(newSError);
                this.errorProvider.SetError(this.dbaUserAndPasswordControl.TextEditPassword, "Password does not match");
            }
        }

        protected override bool HandleType(ITrl trl)
        {
            // Limits this form to DatabaseTrl objects.
            return trl is DatabaseTrl;
        }

        private static string EscapeLiteral(string value)
        {
            // Doubles each single quote so a value can sit inside a quoted SQL literal, for
            // example O'Neil becomes O''Neil; null passes through as null.
            return value == null ? null : value.Replace("'", "''");
        }

        private void GetCreateScript(ScriptInfo script)
        {
            // All values are read up front from their controls. GetScript reaches this method only
            // after CheckForErrors found nothing, so the paths that are trimmed below have already
            // been checked as non-empty.
            var databaseFileName = this.pathToDataStoreControl.PathToDatabaseFile;
            var mirrorFilePath = this.transactionLogMirrorFileControl.PathOfTransactionLogMirrorFile;
            var collationSequence = this.collationSequenceControl.CollationSequence;
            var pageSize = this.pageSizeControl.DatabasePageSize;
            var mainIQStorePath = this.pathToDataStoreControl.PathToMainIQStore;
            var mainIQStorePageSize = this.pageSizeControl.MainIQStorePageSize;
            var temporaryDBSpaceFilePath = this.dbSpaceConfigurationControl.PathOfTemporaryDBSpaceFile;
            var temporaryDBSpaceFileReserveSize = this.pageSizeControl.ReserveIQStoreSize;
            var logFilePath = this.dbSpaceConfigurationControl.PathOfLogFile;
            var encryptionKey = this.encryptionSettingControl.EncryptionString;
            var databaseRawDevice = this.pageSizeControl.DatabaseFileRawDevice;
            var mainIQStoreSize = this.pageSizeControl.MainIQStoreSize;
            var temporaryDBSpaceRawDevice = this.dbSpaceConfigurationControl.TemporaryDBSpaceFileRawDevice;
            var temporaryDBSpaceFileSize = this.dbSpaceConfigurationControl.TemporaryDBSpaceFileSize;
            var temporaryDBSpaceFileReserveSize2 = this.dbSpaceConfigurationControl.TemporaryDBSpaceFileReserveSize;
            var dbaUser = this.dbaUserAndPasswordControl.DBAUser;
            var dbaPassword = this.dbaUserAndPasswordControl.DBAUserPassword;

            System.Text.StringBuilder BasicBuilder = new System.Text.StringBuilder();

            //base script
            BasicBuilder.AppendLine(string.Format("CREATE DATABASE '{0}' ", EscapeLiteral(databaseFileName.Trim())));
            BasicBuilder.AppendLine(string.Format("TRANSACTION LOG ON '{0}' ", EscapeLiteral(logFilePath.Trim())));
            BasicBuilder.AppendLine(string.Format("MIRROR '{0}'", EscapeLiteral(mirrorFilePath.Trim())));
            BasicBuilder.AppendLine(string.Format("COLLATION '{0}' ", EscapeLiteral(collationSequence)));
            // The DBA clauses are written only for a custom user. An empty name, or any casing of
            // dba such as DBA or Dba, writes neither line, so the password is never emitted
            // without its user.
            if (!string.IsNullOrEmpty(dbaUser) && !dbaUser.ToLower().Equals("dba"))
            {
                BasicBuilder.AppendLine(string.Format("DBA USER '{0}'", EscapeLiteral(dbaUser)));
                BasicBuilder.AppendLine(string.Format("DBA PASSWORD '{0}'", EscapeLiteral(dbaPassword)));
            }            
            // Numeric settings are written unquoted in their default string form.
            BasicBuilder.AppendLine(string.Format("PAGE SIZE {0}", pageSize));
            if (!string.IsNullOrEmpty(encryptionKey))
            {
                // The encryption setting is appended as a complete line exactly as the control
                // returns it, with no quoting or escaping.
                BasicBuilder.AppendLine(encryptionKey);
            }
            BasicBuilder.AppendLine(string.Format("IQ PATH '{0}'", EscapeLiteral(mainIQStorePath.Trim())));
            // When the database file is marked as a raw device, IQ SIZE is left out; IQ RESERVE
            // below follows the same flag.
            if (!this.pageSizeControl.DatabaseFileRawDevice)
            {
                BasicBuilder.AppendLine(string.Format("IQ SIZE {0}", mainIQStoreSize));
            }
            BasicBuilder.AppendLine(string.Format("IQ PAGE SIZE {0}", mainIQStorePageSize));
            if (!databaseRawDevice)
            {
                BasicBuilder.AppendLine(string.Format("IQ RESERVE {0}", temporaryDBSpaceFileReserveSize));
            }
            BasicBuilder.AppendLine(string.Format("TEMPORARY PATH '{0}'", EscapeLiteral(temporaryDBSpaceFilePath.Trim())));
            // Only the size depends on the raw-device flag of the temporary dbspace; TEMPORARY
            // RESERVE is always written.
            if (!temporaryDBSpaceRawDevice)
            {
                BasicBuilder.AppendLine(string.Format("TEMPORARY SIZE {0}", temporaryDBSpaceFileSize));
            }
            BasicBuilder.AppendLine(string.Format("TEMPORARY RESERVE {0}", temporaryDBSpaceFileReserveSize2));

            // The connection's batch terminator closes the CREATE DATABASE statement, so the
            // optional START DATABASE goes in a separate batch.
            BasicBuilder.AppendLine(base.Connection.BatchTerminator + "\n");

            //if it need to run START DATABASE automatically
            if (this.iqServerControl.StartUpDatabaseAutomatically)
            {
                // Starts the same trimmed and escaped database file, followed by its own
                // terminator on the next line.
                BasicBuilder.AppendLine(string.Format("START DATABASE '{0}'\n{1}", EscapeLiteral(databaseFileName.Trim()), base.Connection.BatchTerminator));
            }

            NotificationInfo info = new NotificationInfo(Quest.Toad.Notification.ObjectActivity.Unknown, this.Trl);
            // The whole script goes into one notification added to the ScriptInfo.
            info.Append(BasicBuilder.ToString());
            script.NotificationInfo.Add(info);

        }
        private void TextEdit_databaseFile_editValueChanged(object sender, System.EventArgs e)
        {
            string databaseFilePath = this.pathToDataStoreControl.PathToDatabaseFile;
            // Nothing is derived while the database path is empty.
            if (!string.IsNullOrEmpty(databaseFilePath))
            {
                //temporary db space file
                var temporaryDBSpaceFilePath = this.dbSpaceConfigurationControl.PathOfTemporaryDBSpaceFile;
                if (string.IsNullOrEmpty(temporaryDBSpaceFilePath))
                {
                    // Each companion path is filled only while it is still empty. Once it has a
                    // value, later edits to the database path no longer change it, and a path the
                    // user typed is never overwritten. For example, C:\iq\sales.db gives
                    // C:\iq\sales.iqtmp here, then sales.log, sales.iqmsg and sales.mlg below.
                    this.dbSpaceConfigurationControl.PathOfTemporaryDBSpaceFile = AdjustFileExtensionSuffix(databaseFilePath, ".iqtmp", string.Empty);
                }

                //log file
                string logFilePath = this.dbSpaceConfigurationControl.PathOfLogFile;
                if (string.IsNullOrEmpty(logFilePath))
                {
                    this.dbSpaceConfigurationControl.PathOfLogFile = AdjustFileExtensionSuffix(databaseFilePath, ".log", string.Empty);
                }

                //message file
                string messageFilePath = this.dbSpaceConfigurationControl.PathOfMessageFile;
                if (string.IsNullOrEmpty(messageFilePath))
                {
                    this.dbSpaceConfigurationControl.PathOfMessageFile = AdjustFileExtensionSuffix(databaseFilePath, ".iqmsg", string.Empty);
                }

                //mirror file
                string mirrorFilePath = this.transactionLogMirrorFileControl.PathOfTransactionLogMirrorFile;
                if (string.IsNullOrEmpty(mirrorFilePath))
                {
                    // An empty error message is passed in every call here, so deriving a name
                    // never shows a message box.
                    this.transactionLogMirrorFileControl.PathOfTransactionLogMirrorFile = AdjustFileExtensionSuffix(databaseFilePath, ".mlg", string.Empty);
                }
                    
            }
           
        }

        /// <summary>
        /// 判断并调整后缀
        /// </summary>
        private string AdjustFileExtensionSuffix(string filePath,string suffix,string errorMsg)
        {
            // A null or empty path or suffix comes back unchanged.
            if (string.IsNullOrEmpty(filePath) || string.IsNullOrEmpty(suffix))
            {
                return filePath;
            }
            string fullPath = filePath;
            // The comparison ignores surrounding spaces but is case-sensitive, so a path already
            // ending in the suffix is returned as it was given.
            if (!filePath.Trim().EndsWith(suffix.Trim()))
            {
                if (!string.IsNullOrEmpty(errorMsg))
                {
                    // A box is shown only when a message is given, and the extension is replaced
                    // whether or not one appears.
                    MessageBox.Show(errorMsg, "Error", MessageBoxButtons.OK);
                }
                // Matches the last dot followed by word characters that sits at the end, allowing
                // trailing whitespace. For example, with suffix .log, C:\iq\sales.db becomes
                // C:\iq\sales.log. A path with no such extension is not matched and comes back
                // unchanged.
                Regex re = new Regex(@"\.\w+(?=\s*$)");
                // A suffix given without a leading dot, such as log, gets one added.
                suffix = suffix.Trim().StartsWith(".") ? suffix.Trim() : "." + suffix;
                fullPath = re.Replace(filePath, suffix);
            }
            return fullPath;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns the ErrorProvider created in InitializeComponent, so disposing the
            // container releases it too.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.doePageControlWelcome = new DoePageControl();
            this.welcomeControl = new WelcomeControl();
            this.doePageControlGeneral = new DoePageControl();
            this.iqServerControl = new IQServerControl();
            this.doePageControlPathToDataStore = new DoePageControl();
            this.pathToDataStoreControl = new PathToDataStoreControl();
            this.doePageControlPageSize = new DoePageControl();
            this.pageSizeControl = new PageSizeControl();
            this.doePageControlDBSpaceConfiguration = new DoePageControl();
            this.dbSpaceConfigurationControl = new TemporaryDBSpaceConfigurationControl();
            this.doePageControlTransactionLogMirrorFile = new DoePageControl();
            this.transactionLogMirrorFileControl = new TransactionLogMirrorFileControl();
            this.doePageControlEncryptionSetting = new DoePageControl();
            this.encryptionSettingControl = new EncryptionSettingControl();
            this.doePageControlAdditionalSetting = new DoePageControl();
            this.additionalSettingControl = new AdditionalSettingControl();
            this.doePageControlCollationSequence = new DoePageControl();
            this.collationSequenceControl = new CollationSequenceControl();
            this.doePageControlNCharDataCollationSequence = new DoePageControl();
            this.ncharCollationSequenceControl = new NCharDataCollationSequenceControl();
            this.doePageControlDBAUser = new DoePageControl();
            this.dbaUserAndPasswordControl = new DBAUserAndPasswordControl();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.doePageControlWelcome.SuspendLayout();
            this.doePageControlGeneral.SuspendLayout();
            this.doePageControlPathToDataStore.SuspendLayout();
            this.doePageControlPageSize.SuspendLayout();
            this.doePageControlDBSpaceConfiguration.SuspendLayout();
            this.doePageControlTransactionLogMirrorFile.SuspendLayout();
            this.doePageControlEncryptionSetting.SuspendLayout();
            this.doePageControlAdditionalSetting.SuspendLayout();
            this.doePageControlCollationSequence.SuspendLayout();
            this.doePageControlNCharDataCollationSequence.SuspendLayout();
            this.doePageControlDBAUser.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // globalImageListManager
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // doePageControlWelcome
            // 
            this.doePageControlWelcome.Controls.Add(this.welcomeControl);
            this.doePageControlWelcome.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageControlWelcome, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControlWelcome, "");
            this.doePageControlWelcome.ImageIndex = 44;
            this.doePageControlWelcome.Location = new System.Drawing.Point(144, 31);
            this.doePageControlWelcome.Name = "doePageControlWelcome";
            this.doePageControlWelcome.ShowLabel = false;
            this.doePageControlWelcome.ShowPage = true;
            this.doePageControlWelcome.Size = new System.Drawing.Size(480, 365);
            this.doePageControlWelcome.TabIndex = 0;
            this.doePageControlWelcome.Text = "Welcome";
            // 
            // welcomeControl
            // 
            this.welcomeControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.welcomeControl, "");
            this.helpTopicProvider.SetHelpTopic(this.welcomeControl, "");
            this.welcomeControl.Location = new System.Drawing.Point(0, 0);
            this.welcomeControl.Name = "welcomeControl";
            this.welcomeControl.Size = new System.Drawing.Size(480, 365);
            this.welcomeControl.TabIndex = 7;
            this.welcomeControl.Trl = null;
            // 
            // doePageControlGeneral
            // 
            this.doePageControlGeneral.Controls.Add(this.iqServerControl);
            this.doePageControlGeneral.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageControlGeneral, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControlGeneral, "");
            this.doePageControlGeneral.ImageIndex = 44;
            this.doePageControlGeneral.Location = new System.Drawing.Point(144, 31);
            this.doePageControlGeneral.Name = "doePageControlGeneral";
            this.doePageControlGeneral.ShowLabel = false;
            this.doePageControlGeneral.ShowPage = true;
            this.doePageControlGeneral.Size = new System.Drawing.Size(480, 365);
            this.doePageControlGeneral.TabIndex = 0;
            this.doePageControlGeneral.Text = "General";
            // 
            // iqServerControl
            // 
            this.iqServerControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.iqServerControl, "");
            this.helpTopicProvider.SetHelpTopic(this.iqServerControl, "");
            this.iqServerControl.Location = new System.Drawing.Point(0, 0);
            this.iqServerControl.Name = "iqServerControl";
            this.iqServerControl.Size = new System.Drawing.Size(480, 365);
            this.iqServerControl.TabIndex = 0;
            this.iqServerControl.Trl = null;
            // 
            // doePageControlPathToDataStore
            // 
            this.doePageControlPathToDataStore.Controls.Add(this.pathToDataStoreControl);
            this.doePageControlPathToDataStore.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageControlPathToDataStore, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControlPathToDataStore, "");
            this.doePageControlPathToDataStore.ImageIndex = 44;
            this.doePageControlPathToDataStore.Location = new System.Drawing.Point(144, 31);
            this.doePageControlPathToDataStore.Name = "doePageControlPathToDataStore";
            this.doePageControlPathToDataStore.ShowLabel = false;
            this.doePageControlPathToDataStore.ShowPage = true;
            this.doePageControlPathToDataStore.Size = new System.Drawing.Size(480, 365);
            this.doePageControlPathToDataStore.TabIndex = 7;
            this.doePageControlPathToDataStore.Text = "Path To Data Store";
            // 
            // pathToDataStoreControl
            // 
            this.pathToDataStoreControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.pathToDataStoreControl, "");
            this.helpTopicProvider.SetHelpTopic(this.pathToDataStoreControl, "");
            this.pathToDataStoreControl.Location = new System.Drawing.Point(0, 0);
            this.pathToDataStoreControl.Name = "pathToDataStoreControl";
            this.pathToDataStoreControl.Size = new System.Drawing.Size(480, 365);
            this.pathToDataStoreControl.TabIndex = 0;
            this.pathToDataStoreControl.Trl = null;
            // 
            // doePageControlPageSize
            // 
            this.doePageControlPageSize.Controls.Add(this.pageSizeControl);
            this.doePageControlPageSize.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageControlPageSize, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControlPageSize, "");
            this.doePageControlPageSize.ImageIndex = 44;
            this.doePageControlPageSize.Location = new System.Drawing.Point(144, 31);
            this.doePageControlPageSize.Name = "doePageControlPageSize";
            this.doePageControlPageSize.ShowLabel = false;
            this.doePageControlPageSize.ShowPage = true;
            this.doePageControlPageSize.Size = new System.Drawing.Size(480, 365);
            this.doePageControlPageSize.TabIndex = 9;
            this.doePageControlPageSize.Text = "Page Size";
            // 
            // pageSizeControl
            // 
            this.pageSizeControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.pageSizeControl, "");
            this.helpTopicProvider.SetHelpTopic(this.pageSizeControl, "");
            this.pageSizeControl.Location = new System.Drawing.Point(0, 0);
            this.pageSizeControl.Name = "pageSizeControl";
            this.pageSizeControl.Size = new System.Drawing.Size(480, 365);
            this.pageSizeControl.TabIndex = 0;
            this.pageSizeControl.Trl = null;
            // 
            // doePageControlDBSpaceConfiguration
            // 
            this.doePageControlDBSpaceConfiguration.Controls.Add(this.dbSpaceConfigurationControl);
            this.doePageControlDBSpaceConfiguration.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageControlDBSpaceConfiguration, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControlDBSpaceConfiguration, "");
            this.doePageControlDBSpaceConfiguration.ImageIndex = 44;
            this.doePageControlDBSpaceConfiguration.Location = new System.Drawing.Point(144, 31);
            this.doePageControlDBSpaceConfiguration.Name = "doePageControlDBSpaceConfiguration";
            this.doePageControlDBSpaceConfiguration.ShowLabel = false;
            this.doePageControlDBSpaceConfiguration.ShowPage = true;
            this.doePageControlDBSpaceConfiguration.Size = new System.Drawing.Size(480, 365);
            this.doePageControlDBSpaceConfiguration.TabIndex = 11;
            this.doePageControlDBSpaceConfiguration.Text = "DBSpace Configuration";
            // 
            // dbSpaceConfigurationControl
            // 
            this.dbSpaceConfigurationControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.dbSpaceConfigurationControl, "");
            this.helpTopicProvider.SetHelpTopic(this.dbSpaceConfigurationControl, "");
            this.dbSpaceConfigurationControl.Location = new System.Drawing.Point(0, 0);
            this.dbSpaceConfigurationControl.Name = "dbSpaceConfigurationControl";
            this.dbSpaceConfigurationControl.PathOfLogFile = "";
            this.dbSpaceConfigurationControl.PathOfMessageFile = "";
            this.dbSpaceConfigurationControl.PathOfTemporaryDBSpaceFile = "";
            this.dbSpaceConfigurationControl.Size = new System.Drawing.Size(480, 365);
            this.dbSpaceConfigurationControl.TabIndex = 0;
            this.dbSpaceConfigurationControl.Trl = null;
            // 
            // doePageControlTransactionLogMirrorFile
            // 
            this.doePageControlTransactionLogMirrorFile.Controls.Add(this.transactionLogMirrorFileControl);
            this.doePageControlTransactionLogMirrorFile.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageControlTransactionLogMirrorFile, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControlTransactionLogMirrorFile, "");
            this.doePageControlTransactionLogMirrorFile.ImageIndex = 44;
            this.doePageControlTransactionLogMirrorFile.Location = new System.Drawing.Point(144, 31);
            this.doePageControlTransactionLogMirrorFile.Name = "doePageControlTransactionLogMirrorFile";
            this.doePageControlTransactionLogMirrorFile.ShowLabel = false;
            this.doePageControlTransactionLogMirrorFile.ShowPage = true;
            this.doePageControlTransactionLogMirrorFile.Size = new System.Drawing.Size(480, 365);
            this.doePageControlTransactionLogMirrorFile.TabIndex = 13;
            this.doePageControlTransactionLogMirrorFile.Text = "Log Mirror File";
            // 
            // transactionLogMirrorFileControl
            // 
            this.transactionLogMirrorFileControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.transactionLogMirrorFileControl, "");
            this.helpTopicProvider.SetHelpTopic(this.transactionLogMirrorFileControl, "");
            this.transactionLogMirrorFileControl.Location = new System.Drawing.Point(0, 0);
            this.transactionLogMirrorFileControl.Name = "transactionLogMirrorFileControl";
            this.transactionLogMirrorFileControl.PathOfTransactionLogMirrorFile = "";
            this.transactionLogMirrorFileControl.Size = new System.Drawing.Size(480, 365);
            this.transactionLogMirrorFileControl.TabIndex = 0;
            this.transactionLogMirrorFileControl.Trl = null;
            // 
            // doePageControlEncryptionSetting
            // 
            this.doePageControlEncryptionSetting.Controls.Add(this.encryptionSettingControl);
            this.doePageControlEncryptionSetting.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageControlEncryptionSetting, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControlEncryptionSetting, "");
            this.doePageControlEncryptionSetting.ImageIndex = 44;
            this.doePageControlEncryptionSetting.Location = new System.Drawing.Point(144, 31);
            this.doePageControlEncryptionSetting.Name = "doePageControlEncryptionSetting";
            this.doePageControlEncryptionSetting.ShowLabel = false;
            this.doePageControlEncryptionSetting.ShowPage = true;
            this.doePageControlEncryptionSetting.Size = new System.Drawing.Size(480, 365);
            this.doePageControlEncryptionSetting.TabIndex = 15;
            this.doePageControlEncryptionSetting.Text = "Encryption Setting";
            // 
            // encryptionSettingControl
            // 
            this.encryptionSettingControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.encryptionSettingControl, "");
            this.helpTopicProvider.SetHelpTopic(this.encryptionSettingControl, "");
            this.encryptionSettingControl.Location = new System.Drawing.Point(0, 0);
            this.encryptionSettingControl.Name = "encryptionSettingControl";
            this.encryptionSettingControl.Size = new System.Drawing.Size(480, 365);
            this.encryptionSettingControl.TabIndex = 0;
            this.encryptionSettingControl.Trl = null;
            // 
            // doePageControlAdditionalSetting
            // 
            this.doePageControlAdditionalSetting.Controls.Add(this.additionalSettingControl);
            this.doePageControlAdditionalSetting.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageControlAdditionalSetting, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControlAdditionalSetting, "");
            this.doePageControlAdditionalSetting.ImageIndex = 44;
            this.doePageControlAdditionalSetting.Location = new System.Drawing.Point(144, 31);
            this.doePageControlAdditionalSetting.Name = "doePageControlAdditionalSetting";
            this.doePageControlAdditionalSetting.ShowLabel = false;
            this.doePageControlAdditionalSetting.ShowPage = true;
            this.doePageControlAdditionalSetting.Size = new System.Drawing.Size(480, 365);
            this.doePageControlAdditionalSetting.TabIndex = 17;
            this.doePageControlAdditionalSetting.Text = "Additional Setting";
            // 
            // additionalSettingControl
            // 
            this.additionalSettingControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.additionalSettingControl, "");
            this.helpTopicProvider.SetHelpTopic(this.additionalSettingControl, "");
            this.additionalSettingControl.Location = new System.Drawing.Point(0, 0);
            this.additionalSettingControl.Name = "additionalSettingControl";
            this.additionalSettingControl.Size = new System.Drawing.Size(480, 365);
            this.additionalSettingControl.TabIndex = 0;
            this.additionalSettingControl.Trl = null;
            // 
            // doePageControlCollationSequence
            // 
            this.doePageControlCollationSequence.Controls.Add(this.collationSequenceControl);
            this.doePageControlCollationSequence.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageControlCollationSequence, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControlCollationSequence, "");
            this.doePageControlCollationSequence.ImageIndex = 44;
            this.doePageControlCollationSequence.Location = new System.Drawing.Point(144, 31);
            this.doePageControlCollationSequence.Name = "doePageControlCollationSequence";
            this.doePageControlCollationSequence.ShowLabel = false;
            this.doePageControlCollationSequence.ShowPage = true;
            this.doePageControlCollationSequence.Size = new System.Drawing.Size(480, 365);
            this.doePageControlCollationSequence.TabIndex = 19;
            this.doePageControlCollationSequence.Text = "Collation Sequence";
            // 
            // collationSequenceControl
            // 
            this.collationSequenceControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.collationSequenceControl, "");
            this.helpTopicProvider.SetHelpTopic(this.collationSequenceControl, "");
            this.collationSequenceControl.Location = new System.Drawing.Point(0, 0);
            this.collationSequenceControl.Name = "collationSequenceControl";
            this.collationSequenceControl.Size = new System.Drawing.Size(480, 365);
            this.collationSequenceControl.TabIndex = 0;
            this.collationSequenceControl.Trl = null;
            // 
            // doePageControlNCharDataCollationSequence
            // 
            this.doePageControlNCharDataCollationSequence.Controls.Add(this.ncharCollationSequenceControl);
            this.doePageControlNCharDataCollationSequence.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageControlNCharDataCollationSequence, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControlNCharDataCollationSequence, "");
            this.doePageControlNCharDataCollationSequence.ImageIndex = 44;
            this.doePageControlNCharDataCollationSequence.Location = new System.Drawing.Point(144, 31);
            this.doePageControlNCharDataCollationSequence.Name = "doePageControlNCharDataCollationSequence";
            this.doePageControlNCharDataCollationSequence.ShowLabel = false;
            this.doePageControlNCharDataCollationSequence.ShowPage = true;
            this.doePageControlNCharDataCollationSequence.Size = new System.Drawing.Size(480, 365);
            this.doePageControlNCharDataCollationSequence.TabIndex = 21;
            this.doePageControlNCharDataCollationSequence.Text = "NChar Collation Sequence";
            // 
            // ncharCollationSequenceControl
            // 
            this.ncharCollationSequenceControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.ncharCollationSequenceControl, "");
            this.helpTopicProvider.SetHelpTopic(this.ncharCollationSequenceControl, "");
            this.ncharCollationSequenceControl.Location = new System.Drawing.Point(0, 0);
            this.ncharCollationSequenceControl.Name = "ncharCollationSequenceControl";
            this.ncharCollationSequenceControl.Size = new System.Drawing.Size(480, 365);
            this.ncharCollationSequenceControl.TabIndex = 0;
            this.ncharCollationSequenceControl.Trl = null;
            // 
            // doePageControlDBAUser
            // 
            this.doePageControlDBAUser.Controls.Add(this.dbaUserAndPasswordControl);
            this.doePageControlDBAUser.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageControlDBAUser, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControlDBAUser, "");
            this.doePageControlDBAUser.ImageIndex = 44;
            this.doePageControlDBAUser.Location = new System.Drawing.Point(144, 31);
            this.doePageControlDBAUser.Name = "doePageControlDBAUser";
            this.doePageControlDBAUser.ShowLabel = false;
            this.doePageControlDBAUser.ShowPage = true;
            this.doePageControlDBAUser.Size = new System.Drawing.Size(480, 365);
            this.doePageControlDBAUser.TabIndex = 23;
            this.doePageControlDBAUser.Text = "DBA User";
            // 
            // dbaUserAndPasswordControl
            // 
            this.dbaUserAndPasswordControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.dbaUserAndPasswordControl, "");
            this.helpTopicProvider.SetHelpTopic(this.dbaUserAndPasswordControl, "");
            this.dbaUserAndPasswordControl.Location = new System.Drawing.Point(0, 0);
            this.dbaUserAndPasswordControl.Name = "dbaUserAndPasswordControl";
            this.dbaUserAndPasswordControl.Size = new System.Drawing.Size(480, 365);
            this.dbaUserAndPasswordControl.TabIndex = 0;
            this.dbaUserAndPasswordControl.Trl = null;
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // CreateDatabaseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(624, 429);
            this.Controls.Add(this.doePageControlWelcome);
            this.Controls.Add(this.doePageControlGeneral);
            this.Controls.Add(this.doePageControlPathToDataStore);
            this.Controls.Add(this.doePageControlPageSize);
            this.Controls.Add(this.doePageControlDBSpaceConfiguration);
            this.Controls.Add(this.doePageControlTransactionLogMirrorFile);
            this.Controls.Add(this.doePageControlEncryptionSetting);
            this.Controls.Add(this.doePageControlAdditionalSetting);
            this.Controls.Add(this.doePageControlCollationSequence);
            this.Controls.Add(this.doePageControlNCharDataCollationSequence);
            this.Controls.Add(this.doePageControlDBAUser);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.MinimumSize = new System.Drawing.Size(600, 400);
            this.Name = "CreateDatabaseForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doePageControlWelcome,
            this.doePageControlGeneral,
            this.doePageControlPathToDataStore,
            this.doePageControlPageSize,
            this.doePageControlDBSpaceConfiguration,
            this.doePageControlTransactionLogMirrorFile,
            this.doePageControlEncryptionSetting,
            this.doePageControlAdditionalSetting,
            this.doePageControlCollationSequence,
            this.doePageControlNCharDataCollationSequence,
            this.doePageControlDBAUser});
            this.ShowSqlPage = true;
            this.Text = "Create Database";
            this.Controls.SetChildIndex(this.doePageControlDBAUser, 0);
            this.Controls.SetChildIndex(this.doePageControlNCharDataCollationSequence, 0);
            this.Controls.SetChildIndex(this.doePageControlCollationSequence, 0);
            this.Controls.SetChildIndex(this.doePageControlAdditionalSetting, 0);
            this.Controls.SetChildIndex(this.doePageControlEncryptionSetting, 0);
            this.Controls.SetChildIndex(this.doePageControlTransactionLogMirrorFile, 0);
            this.Controls.SetChildIndex(this.doePageControlDBSpaceConfiguration, 0);
            this.Controls.SetChildIndex(this.doePageControlPageSize, 0);
            this.Controls.SetChildIndex(this.doePageControlPathToDataStore, 0);
            this.Controls.SetChildIndex(this.doePageControlGeneral, 0);
            this.Controls.SetChildIndex(this.doePageControlWelcome, 0);
            this.doePageControlWelcome.ResumeLayout(false);
            this.doePageControlGeneral.ResumeLayout(false);
            this.doePageControlPathToDataStore.ResumeLayout(false);
            this.doePageControlPageSize.ResumeLayout(false);
            this.doePageControlDBSpaceConfiguration.ResumeLayout(false);
            this.doePageControlTransactionLogMirrorFile.ResumeLayout(false);
            this.doePageControlEncryptionSetting.ResumeLayout(false);
            this.doePageControlAdditionalSetting.ResumeLayout(false);
            this.doePageControlCollationSequence.ResumeLayout(false);
            this.doePageControlNCharDataCollationSequence.ResumeLayout(false);
            this.doePageControlDBAUser.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

    }

}
