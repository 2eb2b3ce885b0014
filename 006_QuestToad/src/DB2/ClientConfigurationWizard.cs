/*
 * Runs a multi-page wizard that adds, edits, removes, imports and exports DB2 client catalog
 * entries: TCP/IP nodes, databases, DCS entries and ODBC registrations. It does this by generating
 * catalog command scripts and then running them. Each time the welcome page becomes visible, a
 * worker thread reads the node, database and DCS catalogs into shared dictionaries and into a
 * mutex-guarded list, which the UI thread drains into the grid. The panel's action event sets the
 * mode and jumps to the matching page, and the page show/close handlers validate input and choose
 * the next page. The command page shows a script built from the bound ConfigurationProperties, or
 * in edit mode a diff against a snapshot; leaving that page runs the script on a worker thread,
 * reports each output block, and keeps the form open once if an error code appears.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Quest.Toad;
using Quest.Toad.Gui;
using Quest.Toad.Util;
using Quest.Toad.SupportBundle;
using Quest.Toad.Notification;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.DB2Wrapper;
using DevExpress.XtraTreeList;
using Quest.Data.DB2.Admin;
using System.Linq;

namespace Quest.Toad.DB2
{
    using DB2Wrapper = Quest.Toad.DB2Wrapper;

    /// <summary>
    /// Wizard form whose state (mode, catalog dictionaries, uncatalog script, edit snapshot) lives
    /// as long as the form and is rebuilt each time the welcome page becomes visible; the static
    /// lookup tables below are shared by every instance.
    /// </summary>
    public sealed class ClientConfigurationWizard : BaseDialogForm
    {
        /// <summary>
        /// Localized result texts that ExportProfile and ImportProfile return; runScript appends
        /// them to scriptOutput, and from there they reach the results dialog.
        /// </summary>
        static readonly string importOKMsg = Global.GetString("Profile import completed.");
        static readonly string exportOKMsg = Global.GetString("Profile export completed.");
        static readonly string exportFailedMsg = Global.GetString("Profile export failed");
        static readonly string exportExcMsg = Global.GetString("Unexpected Exception during export");

        /// <summary>
        /// Placeholders for catalog entries that have no host or no node name. getDatabases stores
        /// localInstanceMsg as the node name of local databases, and other code compares against it
        /// to keep local entries out of node commands.
        /// </summary>
        static readonly string localHostMsg = Global.GetString("***Local Host***");
        static readonly string localInstanceMsg = Global.GetString("***Local Instance***");
        /// <summary>
        /// osType turns a display OS name into the OSTYPE clause of CATALOG TCPIP NODE. Its keys
        /// must match the values that cbOperatingSystem and osTypeIndex produce, or the node
        /// builders' dictionary lookup finds no key.
        /// </summary>
        static readonly Dictionary<string, string> osType = new Dictionary<string, string>();
        /// <summary>
        /// osTypeIndex maps the numeric OS code reported for a catalog node to a display name.
        /// Several codes share one name, and a code that is not listed leaves
        /// NodeCatalogEntry.OSType unset.
        /// </summary>
        static readonly Dictionary<ushort, string> osTypeIndex = new Dictionary<ushort, string>();
        /// <summary>
        /// authenticationType maps both the combo box spellings and the catalog spellings to the
        /// AUTHENTICATION keyword, so a value read back from the catalog is looked up the same way
        /// as one the user picked. "Not Specified" maps to an empty keyword, which the add path
        /// treats as no clause.
        /// </summary>
        static readonly Dictionary<string, string> authenticationType = new Dictionary<string, string>();
        /// <summary>
        /// authenticationTypeByIndex converts the numeric authentication code from the database
        /// catalog into a keyword; for codes not listed, getDatabases leaves the entry's
        /// AuthenticationType unset.
        /// </summary>
        static readonly Dictionary<ushort, string> authenticationTypeByIndex = new Dictionary<ushort, string>();
        /// <summary>
        /// authenticationTypeByValue turns a catalog keyword into the enum shown in the edit page's
        /// property grid.
        /// </summary>
        static readonly Dictionary<string, ConfigurationProperties.UdbAuthenticationType> authenticationTypeByValue = new Dictionary<string, ConfigurationProperties.UdbAuthenticationType>();

        /// <summary>
        /// Node name chosen by getNewNodeName for a z/OS add. generateScript sets it before
        /// buildNodeCommand and buildDatabaseCommand read it, so those builders depend on running
        /// after it.
        /// </summary>
        string zOSNode = string.Empty;
        /// <summary>
        /// Folder holding the DB2 command line tools: the constructor's argument plus BIN. Import
        /// and export start db2cfimp.exe and db2cfexp.exe from here.
        /// </summary>
        private readonly string clientPath = string.Empty;
        /// <summary>
        /// Text gathered by runScript on the worker thread; pageCommand_CloseFromNext reads it only
        /// after the worker has signalled resetEvent.
        /// </summary>
        private string scriptOutput = string.Empty;

        /// <summary>
        /// Hand-off list between getDatabases on the worker thread and refreshCatalogEntries on the
        /// UI thread. Both sides touch it only while holding mutex, except for the final drain,
        /// which happens after the worker has finished.
        /// </summary>
        List<DatabaseCatalogEntry> dbList = new List<DatabaseCatalogEntry>();
        /// <summary>
        /// Entries selected for removal. generateUncatalogScript fills it, DatabasesAreConnected
        /// checks it, and runScript uses it to drop matching connections before clearing it.
        /// </summary>
        List<DatabaseCatalogEntry> m_ConnectionsToDelete = new List<DatabaseCatalogEntry>();
        /// <summary>
        /// DCS entries keyed by local database name; used to decide whether an uncatalog or an edit
        /// also touches a DCS entry.
        /// </summary>
        Dictionary<string, DcsCatalogEntry> DcsDictionary = new Dictionary<string, DcsCatalogEntry>();
        /// <summary>
        /// Number of catalogued databases per raw catalog node name; compared with the selected
        /// count to decide whether the node can be uncatalogued as well.
        /// </summary>
        Dictionary<string, int> nodeCountDictionary = new Dictionary<string, int>();
        /// <summary>
        /// Node entries keyed by node name, with localInstanceMsg as the key for the unnamed local
        /// entry; the add, edit and remove paths all look nodes up here.
        /// </summary>
        Dictionary<string, NodeCatalogEntry> nodeDictionary = new Dictionary<string, NodeCatalogEntry>();

        /// <summary>
        /// Current action from the panel; pageCommand_ShowFromNext, pageCommand_CloseFromBack and
        /// runScript branch on it.
        /// </summary>
        private ConfigurationMode mode;
        /// <summary>
        /// One-shot flag: set when a script reports errors so that the next FormClosing is
        /// cancelled, and reset by that handler.
        /// </summary>
        private bool cancelClosing = false;
        private string[] messages;
        private bool scriptHasErrors = false;

        /// <summary>
        /// mutex guards dbList, and resetEvent is set by a worker thread when it is done; both are
        /// recreated for each background run.
        /// </summary>
        private System.Threading.Mutex mutex = null;
        private ManualResetEvent resetEvent = null;
        /// <summary>
        /// Remove-mode script built from the grid selection. It stays null until the first Remove
        /// action, and pageCommand_ShowFromNext reads it only in that mode.
        /// </summary>
        private StringBuilder m_UncatalogScript = null;

        /// <summary>
        /// Snapshot of the edited entry taken when the edit page is shown; the edit script builders
        /// diff the grid's object against it.
        /// </summary>
        private ConfigurationProperties originalProperties;

        private System.ComponentModel.IContainer components;
        private Controls.Wizard.Wizard wizard;
        private Controls.Wizard.WizardPage pageWelcome;
        private Controls.Wizard.WizardPage pageDB2Subsystem;
        private Controls.Wizard.WizardPage pageHost;
        private Controls.Wizard.WizardPage pageCommand;
        private DevExpress.XtraEditors.TextEdit edtHost;
        private System.Windows.Forms.Label lblOS;
        private System.Windows.Forms.Label lblHost;
        private DevExpress.XtraEditors.ComboBoxEdit cbOperatingSystem;
        private DevExpress.XtraEditors.GroupControl grpTcpIpProperties;
        private System.Windows.Forms.Label lblPortNumber;
        private System.Windows.Forms.Label lblSubsystemComment;
        private System.Windows.Forms.Label lblSubsytemDatabaseAlias;
        private System.Windows.Forms.Label lblLocationName;
        private DevExpress.XtraEditors.TextEdit edtSubsystemComment;
        private DevExpress.XtraEditors.TextEdit edtSubsystemDatabaseAlias;
        private DevExpress.XtraEditors.TextEdit edtLocationName;
        private Controls.Wizard.WizardPage pageInstance;
        private DevExpress.XtraEditors.TextEdit edtInstanceComment;
        private DevExpress.XtraEditors.TextEdit edtInstanceName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblInstanceName;
        private System.Windows.Forms.Label lblNodeName;
        private Controls.Wizard.WizardPage pageDatabase;
        private DevExpress.XtraEditors.TextEdit edtDatabaseComment;
        private DevExpress.XtraEditors.TextEdit edtDatabaseAlias;
        private DevExpress.XtraEditors.TextEdit edtDatabaseName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblDatabaseAlias;
        private System.Windows.Forms.Label lblDatabaseName;
        private DevExpress.XtraEditors.ComboBoxEdit cboAuthentication;
        private System.Windows.Forms.Label lblDatabaseAuthentication;
        private Controls.Wizard.WizardPage pageOdbc;
        private DevExpress.XtraEditors.CheckEdit chkRegisterAsOdbc;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private DevExpress.XtraEditors.RadioGroup rgSourceType;
        private DevExpress.XtraEditors.TextEdit edtPortNumber;
        private DevExpress.XtraEditors.TextEdit edtInstanceNodeName;
        private Controls.Wizard.WizardPage pageImport;
        private DevExpress.XtraEditors.ButtonEdit edtProfileName;
        private System.Windows.Forms.Label lblProfileName;
        private DevExpress.XtraEditors.MemoEdit editor;
        private DevExpress.XtraEditors.GroupControl grpOdbcOptions;
        private DevExpress.XtraEditors.TextEdit edtDataSourceName;
        private System.Windows.Forms.Label lblDataSourceName;
        private DevExpress.XtraEditors.MemoEdit memoProfile;
        private DevExpress.XtraEditors.TextEdit edtTargetPrincipalName;
        private System.Windows.Forms.Label lblTargetPrincipal;
        private System.Windows.Forms.BindingSource nodeCatalogEntryBindingSource;
        private System.Windows.Forms.BindingSource databaseCatalogEntryBindingSource;
        private System.Windows.Forms.BindingSource dcsCatalogEntryBindingSource;
        private Controls.Wizard.WizardPage pageEdit;
        private LivePropertyGrid nodePropertiesGrid;
        private System.Windows.Forms.BindingSource configurationPropertiesBindingSource;
        private System.Windows.Forms.SplitContainer splitContainer;
        private DevExpress.XtraEditors.MemoEdit editScriptPreview;
        private Controls.Wizard.WizardPage pageExport;
        private DevExpress.XtraEditors.ButtonEdit edtExportProfileName;
        private System.Windows.Forms.Label lblExportProfileName;
        private DevExpress.XtraEditors.RadioGroup rgExportOptions;
        private ClientConfigurationPanel clientConfigurationPanel;
        private DevExpress.XtraEditors.ComboBoxEdit cbSecurityType;
        private System.Windows.Forms.Label label3;
        private DevExpress.XtraEditors.TextEdit edtSubsystemDcsAlias;
        private System.Windows.Forms.Label lblSubsytemDcsAlias;

        /// <summary>
        /// Wires the panel's action event, points clientPath at the BIN subfolder, and seeds the
        /// binding source with an empty ConfigurationProperties for the page editors to bind to.
        /// Each static table is filled under its own lock and only while it is empty, so later
        /// instances reuse the first fill instead of throwing on duplicate keys.
        /// </summary>
        public ClientConfigurationWizard(string clientPath)
        {
            InitializeComponent();

            clientConfigurationPanel.OnAction += new ClientConfigurationPanel.ConfigurationActionEventDelegate(clientConfigurationPanel_OnAction);
            helpTopicProvider.SetHelpTopic(this, "Connection_Manager\\Configure_DB2_Client_Connections.htm");
            this.clientPath = System.IO.Path.Combine(clientPath, "BIN");
            // This bound object is what generateScript and the add-page validators read through
            // configurationPropertiesBindingSource.Current.
            configurationPropertiesBindingSource.Add(new ConfigurationProperties());

            lock (osType)
            {
                if (osType.Count <= 0)
                {
                    osType.Add("AIX", "OSTYPE AIX");
                    osType.Add("HP/UX", "OSTYPE HPUX");
                    osType.Add("Linux", "OSTYPE LINUX");
                    osType.Add("z/OS", "OSTYPE MVS");
                    osType.Add("OS/2", "OSTYPE OS2");
                    osType.Add("SCO", "OSTYPE SCO");
                    osType.Add("SGI", "OSTYPE SGI");
                    osType.Add("SNI", "OSTYPE SNI");
                    osType.Add("Sun Solaris", "OSTYPE SUN");
                    osType.Add("Windows", "OSTYPE WIN");
                };
            };
            lock (osTypeIndex)
            {
                if (osTypeIndex.Count <= 0)
                {
                    osTypeIndex.Add(4, "AIX");
                    osTypeIndex.Add(6, "HP/UX");
                    osTypeIndex.Add(22, "HP/UX");
                    osTypeIndex.Add(31, "HP/UX");
                    osTypeIndex.Add(32, "HP/UX");
                    osTypeIndex.Add(18, "Linux");
                    osTypeIndex.Add(8, "z/OS");
                    osTypeIndex.Add(1, "OS/2");
                    osTypeIndex.Add(16, "SCO");
                    osTypeIndex.Add(17, "SGI");
                    osTypeIndex.Add(13, "SNI");
                    osTypeIndex.Add(7, "Sun Solaris");
                    osTypeIndex.Add(3, "Windows");
                    osTypeIndex.Add(5, "Windows");
                };
            };
            lock (authenticationType)
            {
                if (authenticationType.Count <= 0)
                {
                    authenticationType.Add("Client", "CLIENT");
                    authenticationType.Add("CLIENT", "CLIENT");
                    authenticationType.Add("DCE", "DCE");
                    authenticationType.Add("DCS", "DCS");
                    authenticationType.Add("DCS encrypt", "DCS_ENCRYPT");
                    authenticationType.Add("DCS_ENCRYPT", "DCS_ENCRYPT");
                    authenticationType.Add("Kerberos", "KERBEROS");
                    authenticationType.Add("KERBEROS", "KERBEROS");
                    authenticationType.Add("Server", "SERVER");
                    authenticationType.Add("SERVER", "SERVER");
                    authenticationType.Add("Server encrypt", "SERVER_ENCRYPT");
                    authenticationType.Add("SERVER_ENCRYPT", "SERVER_ENCRYPT");
                    authenticationType.Add("GSS plugin", "GSSPLUGIN");
                    authenticationType.Add("GSSPLUGIN", "GSSPLUGIN");
                    authenticationType.Add("Data encrypt", "DATA_ENCRYPT");
                    authenticationType.Add("DATA_ENCRYPT", "DATA_ENCRYPT");
                    authenticationType.Add("Not Specified", "");
                };
            };
            lock (authenticationTypeByIndex)
            {
                if (authenticationTypeByIndex.Count <= 0)
                {
                    authenticationTypeByIndex.Add(1, "CLIENT");
                    authenticationTypeByIndex.Add(3, "DCE");
                    authenticationTypeByIndex.Add(2, "DCS");
                    authenticationTypeByIndex.Add(5, "DCS_ENCRYPT");
                    authenticationTypeByIndex.Add(7, "KERBEROS");
                    authenticationTypeByIndex.Add(0, "SERVER");
                    authenticationTypeByIndex.Add(4, "SERVER_ENCRYPT");
                    authenticationTypeByIndex.Add(9, "GSSPLUGIN");
                    authenticationTypeByIndex.Add(11, "DATA_ENCRYPT");
                };
            };
            lock (authenticationTypeByValue)
            {
                if (authenticationTypeByValue.Count <= 0)
                {
                    authenticationTypeByValue.Add("CLIENT", ConfigurationProperties.UdbAuthenticationType.Client);
                    authenticationTypeByValue.Add("DCE", ConfigurationProperties.UdbAuthenticationType.Dce);
                    authenticationTypeByValue.Add("DCS", ConfigurationProperties.UdbAuthenticationType.Dcs);
                    authenticationTypeByValue.Add("DCS_ENCRYPT", ConfigurationProperties.UdbAuthenticationType.DcsEncrypt);
                    authenticationTypeByValue.Add("KERBEROS", ConfigurationProperties.UdbAuthenticationType.Kerberos);
                    authenticationTypeByValue.Add("SERVER", ConfigurationProperties.UdbAuthenticationType.Server);
                    authenticationTypeByValue.Add("SERVER_ENCRYPT", ConfigurationProperties.UdbAuthenticationType.ServerEncrypt);
                    authenticationTypeByValue.Add("GSSPLUGIN", ConfigurationProperties.UdbAuthenticationType.GssPlugin);
                    authenticationTypeByValue.Add("DATA_ENCRYPT", ConfigurationProperties.UdbAuthenticationType.DataEncrypt);
                };
            };
        }

        /// <summary>
        /// Starts the wizard on the import page with a fixed profile path that the user cannot
        /// change. It switches to Import mode directly, so the mode is set without the panel's
        /// action. Setting edtProfileName.Text also fires the change handler, which previews the
        /// file.
        /// </summary>
        public void SetImportPageToFirst(string FileImport)
        {
            edtProfileName.Text= FileImport;
            edtProfileName.Enabled = false;
            pageImport.PageTitle = @"Import File Review";
            pageCommand.Description = @"You can review and make changes to the generated catalog commands.";
            wizard.StartPageIndex = wizard.Pages.IndexOf(pageImport);
            clientConfigurationPanel_OnAction(new object(), ConfigurationMode.Import);
        }

        #region Database Import/Export Methods

        /// <summary>
        /// Runs db2cfexp.exe from applicationFolder with the profile and option as arguments,
        /// capturing its error and output streams. If this process's DB2PATH differs from the one
        /// derived from applicationFolder, the DB2 environment is set on the child process only.
        /// Success is judged by the target file existing with non-zero length, not by the tool's
        /// output. A missing or empty file gets the failure text prefixed; on success, empty output
        /// becomes exportOKMsg. Exceptions are folded into the returned string rather than thrown.
        /// </summary>
        public static string ExportProfile(string profile, string option, string applicationFolder, string instance)
        {
            string result = string.Empty;
            try
            {
                DebugLogging.Debug("DB2PROVIDER", "Entered ExportProfile");
                DebugLogging.Debug("DB2PROVIDER", "..profile: " + profile);
                DebugLogging.Debug("DB2PROVIDER", "..option: " + option);
                DebugLogging.Debug("DB2PROVIDER", "..applicationFolder: " + applicationFolder);
                DebugLogging.Debug("DB2PROVIDER", "..instance: " + instance);

                Process newProcess = new Process();
                newProcess.StartInfo.FileName = Path.Combine(applicationFolder, "db2cfexp.exe");

                DebugLogging.Debug("DB2PROVIDER", "..newProcess.StartInfo.FileName: " + newProcess.StartInfo.FileName);

                // profile is expected to be quoted already (runScript wraps it), so a path with
                // spaces reaches the tool as one argument; option is passed through as given.
                newProcess.StartInfo.Arguments = string.Format("{0} {1}", profile, option);

                DebugLogging.Debug("DB2PROVIDER", "..newProcess.StartInfo.Arguments: " + newProcess.StartInfo.Arguments);

                newProcess.StartInfo.UseShellExecute = false;
                newProcess.StartInfo.CreateNoWindow = true;
                newProcess.StartInfo.RedirectStandardError = true;
                newProcess.StartInfo.RedirectStandardOutput = true;
                newProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

                // Derives the DB2 root from the tool folder: the path is upper-cased, then \BIN is
                // replaced by \, so C:\DB\BIN becomes C:\DB\.
                string stringDB2PATH = applicationFolder.ToUpper(CultureInfo.InvariantCulture).Replace(@"\BIN", @"\");

                DebugLogging.Debug("DB2PROVIDER", "..db2path: " + stringDB2PATH);

                string envDB2Path = Environment.GetEnvironmentVariable("DB2PATH");

                DebugLogging.Debug("DB2PROVIDER", "..GetEnvironmentDB2Path: " + envDB2Path);

                // The comparison ignores case. When the paths are equal, the current process
                // environment already points at this client, and the child inherits it unchanged.
                if (System.String.Compare(Environment.GetEnvironmentVariable("DB2PATH"), stringDB2PATH, true) != 0)
                {
                    DebugLogging.Debug("DB2PROVIDER", "..setting DB2 Environment");

                    var EnvVars = newProcess.StartInfo.EnvironmentVariables;

                    // PATH becomes the root's BIN, FUNCTION and REPL folders followed by
                    // DB2Provider.InitialPath; with root C:\DB\ that gives
                    // C:\DB\BIN;C:\DB\FUNCTION;C:\DB\REPL;<InitialPath>.
                    string pathValue = string.Format(@"{0}BIN;{0}FUNCTION;{0}REPL;{1}", stringDB2PATH, DB2Provider.InitialPath);
                    if (EnvVars.ContainsKey("PATH"))
                        EnvVars["PATH"] = pathValue;
                    else
                        EnvVars.Add("PATH", pathValue);

                    if (EnvVars.ContainsKey("DB2PATH"))
                        EnvVars["DB2PATH"] = stringDB2PATH;
                    else
                        EnvVars.Add("DB2PATH", stringDB2PATH);

                    if (EnvVars.ContainsKey("DB2TEMPDIR"))
                        EnvVars["DB2TEMPDIR"] = stringDB2PATH;
                    else
                        EnvVars.Add("DB2TEMPDIR", stringDB2PATH);

                    // DB2INSTANCE is taken from the caller's instance argument and selects which
                    // client instance the tool works against.
                    if (EnvVars.ContainsKey("DB2INSTANCE"))
                        EnvVars["DB2INSTANCE"] = instance;
                    else
                        EnvVars.Add("DB2INSTANCE", instance);

                    string binDirectory = Path.Combine(stringDB2PATH, "BIN");
                    newProcess.StartInfo.WorkingDirectory = binDirectory;
                }

                // Both streams are read to the end before waiting, so result holds the error text
                // first and then the normal output.
                newProcess.Start();
                result = newProcess.StandardError.ReadToEnd();
                result += newProcess.StandardOutput.ReadToEnd();
                newProcess.WaitForExit();

                DebugLogging.Debug("DB2PROVIDER", "..result: " + result);

                // The surrounding quotes are trimmed before the file check, because profile
                // arrives quoted.
                FileInfo targetFile = new FileInfo(profile.Trim(new char[] { '\"' }));
                if (!targetFile.Exists || targetFile.Length <= 0L)
                {
                    result = result.Insert(0, exportFailedMsg + (string.IsNullOrEmpty(result) ? "." : ": " + result));
                }
                else
                {
                    if (string.IsNullOrEmpty(result))
                        result = exportOKMsg;
                }
            }
            catch (Exception ex)
            {
                result = result.Insert(0, exportExcMsg + ex.Message);
            }

            return result;
        }

        /// <summary>
        /// Copies the profile to a temporary file with the CLI_ODBC block removed, then runs
        /// db2cfimp.exe on the copy. Unlike export, a differing DB2PATH is handled by calling
        /// DB2Provider.SetDB2Environment in this process before the tool starts. Tool output is
        /// returned as is; empty output becomes importOKMsg, and an exception's message replaces
        /// the result. The catalog is refreshed in every case, and the temporary file is kept only
        /// while debug logging is on.
        /// </summary>
        public static string ImportProfile(string profile, string applicationFolder, string instance)
        {
            string result = string.Empty;

            //
            // Path to where we found DB2 on this machine
            //
            string stringDB2PATH = (applicationFolder.ToUpper(CultureInfo.InvariantCulture)).Replace(@"\BIN", @"\");
            DebugLogging.Debug("DB2PROVIDER", "Entered ImportProfile");

            //
            // Get the current environmental path
            //
            string strDB2PathEnv = Environment.GetEnvironmentVariable("DB2PATH");
            DebugLogging.Debug("DB2PROVIDER", "...strDB2PathEnv: " + strDB2PathEnv);
            DebugLogging.Debug("DB2PROVIDER", "...db2Path: " + stringDB2PATH);
            if (string.Compare(strDB2PathEnv, stringDB2PATH, true) != 0)
                DB2Provider.SetDB2Environment(stringDB2PATH, instance, false);

            //
            // Load the file to import
            //
            string temporaryFile = string.Empty;

            //
            // Create a temporary file that will be used to house the new profile
            //
            string tempFileName = System.IO.Path.GetTempFileName();

            try
            {
                // Precondition: profile arrives wrapped in one character on each side, the quotes
                // added by runScript, and Substring drops exactly those two characters.
                using (StreamReader fileName = new StreamReader(profile.Substring(1, profile.Length - 2)))
                {
                    temporaryFile = fileName.ReadToEnd();
                }

                //
                // remove CLI_ODBC Section (which is really not used)
                //
                string regularExpression = @"(\[CLI_ODBC>[^\[]*)";
                // The pattern matches from a "[CLI_ODBC>" marker up to, but not including, the
                // next '['. Singleline lets the match span lines; the pattern contains no
                // whitespace, so IgnorePatternWhitespace changes nothing.
                RegexOptions regularExpressionOptions = RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace;
                Regex regExp = new Regex(regularExpression, regularExpressionOptions);
                temporaryFile = regExp.Replace(temporaryFile, string.Empty);

                //
                // Write out new temporary file
                //
                using (StreamWriter outFile = new StreamWriter(tempFileName))
                {
                    outFile.Write(temporaryFile);
                }

                Process newProcess = new Process();
                newProcess.StartInfo.FileName = Path.Combine(applicationFolder, "db2cfimp.exe");

                DebugLogging.Debug("DB2PROVIDER", "...newProcess.StartInfo.FileName: " + newProcess.StartInfo.FileName);

                // The temporary path is quoted here because this method builds the tool's argument
                // itself.
                newProcess.StartInfo.Arguments = string.Format("\"{0}\"", tempFileName);

                DebugLogging.Debug("DB2PROVIDER", "...newProcess.StartInfo.Arguments: " + newProcess.StartInfo.Arguments);

                newProcess.StartInfo.UseShellExecute = false;
                newProcess.StartInfo.CreateNoWindow = true;
                newProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                newProcess.StartInfo.RedirectStandardError = true;
                newProcess.StartInfo.RedirectStandardOutput = true;
                newProcess.Start();
                result = newProcess.StandardError.ReadToEnd();
                result += newProcess.StandardOutput.ReadToEnd();
                newProcess.WaitForExit();

                DebugLogging.Debug("DB2PROVIDER", "...result: " + result);

                // Any db2cfimp output is passed back as the message to show; only silence is
                // turned into the success text.
                if (result.Length == 0)
                    result = importOKMsg;
            }
            catch (Exception ex)
            {
                result = ex.Message;
            }
            finally
            {
                // The refresh runs even after a failure, so the connection control reflects
                // whatever the tool managed to apply.
                DB2ConnectionControl.RefreshDB2DatabaseCatalog();
                if (DebugLogging.Logging)
                {
                    DebugLogging.Debug("DB2PROVIDER", "... not deleting file " + tempFileName + " for debugging");
                }
                else
                {
                    File.Delete(tempFileName);
                }
            }

            return result;
        }

        #endregion Database Import/Export Methods

        #region Database Add Methods
        /// <summary>
        /// Builds the Add-mode script from the bound properties: an optional CATALOG TCPIP NODE
        /// block, a blank line, then the database block. For z/OS the node name comes from
        /// getNewNodeName, which reuses a node with the same host and port. For other systems, the
        /// node command is added only when no catalogued node has the entered name. OperatingSystem
        /// must be non-null because of the Contains checks.
        /// </summary>
        private string generateScript()
        {
            StringBuilder result = new StringBuilder();
            ConfigurationProperties properties = (ConfigurationProperties)configurationPropertiesBindingSource.Current;

            if (properties.OperatingSystem.Contains("z/OS"))
            {
                bool newNode = false;
                // This call must come before the builders below, because they read zOSNode.
                zOSNode = getNewNodeName(out newNode);

                if (newNode)
                    result.AppendLine(buildNodeCommand());
            }

            //
            // Only check for LUW node name. This is to limit
            // reporting of errors for the LUW nodes and their
            // databases
            //
            else
            {
                if (!isNodeExists(properties.InstanceNodeName))
                    result.AppendLine(buildNodeCommand());
            }

            result.AppendLine(string.Empty);
            result.AppendLine(buildDatabaseCommand());

            return result.ToString();
        }

        /// <summary>
        /// Emits one CATALOG TCPIP NODE statement with tab-indented clauses, ending in ';'.
        /// Example: node N1, host db1, port 50000, instance inst1, OS Linux, and no security or
        /// comment give CATALOG TCPIP NODE N1 / REMOTE db1 / SERVER 50000 / REMOTE_INSTANCE inst1 /
        /// OSTYPE LINUX; where each slash is a line break. A non-empty OperatingSystem must be a
        /// key of osType.
        /// </summary>
        private string buildNodeCommand()
        {
            ConfigurationProperties properties = (ConfigurationProperties)configurationPropertiesBindingSource.Current;

            StringBuilder result = new StringBuilder();

            if (properties.OperatingSystem.Contains("z/OS"))
            {
                result.AppendFormat(@"CATALOG TCPIP NODE {0}{1}", zOSNode, Environment.NewLine);
            }
            else
            {
                result.AppendFormat(@"CATALOG TCPIP NODE {0}{1}", properties.InstanceNodeName, Environment.NewLine);
            }

            result.AppendFormat(@"	REMOTE {0}{1}", properties.HostName, Environment.NewLine);
            // SERVER is written without a line break after it. Each optional clause below starts
            // by ending the previous line, so the ';' always lands on the last clause written.
            result.AppendFormat(@"	SERVER {0}", properties.PortNumber);

            // Only the exact values SOCKS and SSL add a SECURITY clause; any other value, such as
            // (none), adds nothing.
            if (properties.SecurityType == "SOCKS")
            {
                result.AppendLine(string.Empty);
                result.Append(@"	SECURITY SOCKS");
            }
            else if (properties.SecurityType == "SSL")
            {
                result.AppendLine(string.Empty);
                result.Append(@"	SECURITY SSL");
            }

            if (!string.IsNullOrEmpty(properties.InstanceName))
            {
                result.AppendLine(string.Empty);
                result.AppendFormat(@"	REMOTE_INSTANCE {0}", properties.InstanceName);
            }

            if (!string.IsNullOrEmpty(properties.OperatingSystem))
            {
                result.AppendLine(string.Empty);
                result.AppendFormat(@"	{0}", osType[properties.OperatingSystem]);
            }

            if (!string.IsNullOrEmpty(properties.InstanceComment))
            {
                result.AppendLine(string.Empty);
                result.AppendFormat(@"	WITH '{0}'", properties.InstanceComment);
            }

            result.AppendLine(@";");

            return result.ToString();
        }

        /// <summary>
        /// Emits the CATALOG DATABASE statement, then a CATALOG DCS DATABASE statement for z/OS,
        /// then an optional ODBC registration. z/OS uses SubsystemDcsAlias as the database name,
        /// SubsystemDatabaseAlias as the alias, zOSNode as the node, and always AUTHENTICATION DCS.
        /// Other systems use DatabaseName, DatabaseAlias, InstanceNodeName and the mapped
        /// authentication keyword. runScript later splits this text on ';', so each statement ends
        /// with one.
        /// </summary>
        private string buildDatabaseCommand()
        {
            StringBuilder result = new StringBuilder();
            ConfigurationProperties properties = (ConfigurationProperties)configurationPropertiesBindingSource.Current;

            if (properties.OperatingSystem.Contains("z/OS"))
            {
                result.AppendFormat(@"CATALOG DATABASE {0}", properties.SubsystemDcsAlias);
            }
            else
            {
                result.AppendFormat(@"CATALOG DATABASE {0}", properties.DatabaseName);
            }

            if (!string.IsNullOrEmpty(properties.DatabaseAlias) || !string.IsNullOrEmpty(properties.SubsystemDatabaseAlias))
            {
                result.AppendLine(string.Empty);
                if (properties.OperatingSystem.Contains("z/OS"))
                {
                    result.AppendFormat(@"	AS {0}", properties.SubsystemDatabaseAlias);
                }
                else
                {
                    result.AppendFormat(@"	AS {0}", properties.DatabaseAlias);
                }
            }

            if (properties.OperatingSystem.Contains("z/OS"))
            {
                result.AppendLine(string.Empty);
                result.AppendFormat(@"	AT NODE {0}", zOSNode);
            }
            else
            {
                result.AppendLine(string.Empty);
                result.AppendFormat(@"	AT NODE {0}", properties.InstanceNodeName);
            }

            if (properties.OperatingSystem.Contains("z/OS"))
            {
                result.AppendLine(string.Empty);
                result.Append(@"	AUTHENTICATION DCS");
            }
            else if (!string.IsNullOrEmpty(properties.DatabaseAuthentication) && !string.IsNullOrEmpty(authenticationType[properties.DatabaseAuthentication]))
            {
                result.AppendLine(string.Empty);
                result.AppendFormat(@"	AUTHENTICATION {0}", authenticationType[properties.DatabaseAuthentication]);

                // A Kerberos choice adds TARGET PRINCIPAL with the entered principal;
                // cboAuthentication_SelectedIndexChanged shows that field only for Kerberos.
                if (authenticationType[properties.DatabaseAuthentication] == "KERBEROS")
                {
                    result.AppendLine(string.Empty);
                    result.AppendFormat(@"	TARGET PRINCIPAL {0}", properties.TargetPrincipalName);
                }
            }

            // The subsystem comment takes precedence and the database comment is used only when it
            // is empty, so at most one WITH clause is written.
            if (!string.IsNullOrEmpty(properties.SubsystemComment))
            {
                result.AppendLine(string.Empty);
                result.AppendFormat(@"	WITH '{0}'", properties.SubsystemComment);
            }
            else if (!string.IsNullOrEmpty(properties.DatabaseComment))
            {
                result.AppendLine(string.Empty);
                result.AppendFormat(@"	WITH '{0}'", properties.DatabaseComment);
            }

            result.AppendLine(@";");
            result.AppendLine(string.Empty);

            if (properties.OperatingSystem.Contains("z/OS"))
            {
                // Maps the DCS alias to the location name, for example CATALOG DCS DATABASE DCSA
                // AS LOC1; followed by a blank line.
                result.AppendFormat(@"CATALOG DCS DATABASE {0} AS {1}; {2}", properties.SubsystemDcsAlias, properties.SubsystemLocationName, Environment.NewLine);
                result.AppendLine(string.Empty);
            }

            if (properties.RegisterOdbc)
            {
                // When RegisterOdbc is true, DataSourceType must be set; pageOdbc_CloseFromNext
                // enforces this on the ODBC page.
                result.AppendFormat(@"CATALOG {0} ODBC DATA SOURCE {1};{2}", properties.DataSourceType.ToUpper(), properties.DataSourceName, Environment.NewLine);
            }

            return result.ToString();
        }

        /// <summary>
        /// Finds a node name for a z/OS add. If a catalogued node has the same trimmed host and has
        /// the port as its service name, that name is returned with newNode false, so only the
        /// database is catalogued. Otherwise it takes the first number n among the TCPnnnn names
        /// whose successor n+1 is free: nodes TCP0001, TCP0002 and TCP0005 give TCP0003. With no
        /// parsable names, no nodes, or an unreadable catalog, the result is TCP0001. Every path
        /// that reaches the end returns newNode true, including after an exception, which is
        /// reported through NotificationManager.
        /// </summary>
        private string getNewNodeName(out bool newNode)
        {
            string zNodeName = "TCP0001";

            try
            {
                DB2NodeCollection entryList = null;
                // The collection is first requested with its second flag true and, on an admin API
                // failure, again with it false; if both calls fail, entryList stays null and the
                // default name is used.
                try
                {
                    entryList = new DB2NodeCollection(true, true);
                }
                catch (AdminApiException)
                {
                    try
                    {
                        entryList = new DB2NodeCollection(true, false);
                    }
                    catch (AdminApiException)
                    {
                    }
                }

                if (entryList != null && 0 < entryList.Count)
                {
                    ConfigurationProperties properties = (ConfigurationProperties)configurationPropertiesBindingSource.Current;

                    foreach (DictionaryEntry entry in entryList)
                    {
                        DB2Node node = entry.Value as DB2Node;
                        if (node.TCPIPHostName != null && node.TCPIPServiceName != null &&
                            node.TCPIPHostName.Trim() == properties.HostName.Trim() && node.TCPIPServiceName.Trim() == properties.PortNumber.ToString())
                        {
                            zNodeName = node.NodeName;
                            newNode = false;
                            return zNodeName;
                        }
                    }

                    List<int> nodeNumberList = new List<int>();
                    foreach (DictionaryEntry entry in entryList)
                    {
                        DB2Node node = entry.Value as DB2Node;

                        int nodeNumber = 0;
                        // Removes every "TCP" and parses what remains: TCP0012 gives 12, while a
                        // name such as NODE1 fails to parse and is ignored.
                        if (int.TryParse(node.NodeName.Trim().Replace("TCP", string.Empty), out nodeNumber))
                        {
                            nodeNumberList.Add(nodeNumber);
                        }
                    }

                    foreach (int nodeNumber in nodeNumberList)
                    {
                        // Scans the numbers in the collection's order and stops at the first one
                        // whose successor is free, formatting the successor to four digits.
                        if (!nodeNumberList.Contains(nodeNumber + 1))
                        {
                            zNodeName = string.Format(@"TCP{0:D4}", nodeNumber + 1);
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                NotificationManager.Exception(this, e);
            }

            newNode = true;
            return zNodeName;
        }
        #endregion Database Add Methods

        #region Database Edit Methods
        /// <summary>
        /// Returns the catalog node behind a single selected grid row. It returns null when nothing
        /// or several rows are selected, when the node is unknown, or on any exception. A selected
        /// group row is followed down its first child until a data row is reached. hostRowSelected
        /// is set when the group's text starts with Host or when the node's OS is z/OS;
        /// pageHost_ShowFromNext then copies only the host and OS.
        /// </summary>
        private NodeCatalogEntry getNodeEntryFromSelectedRow(out bool hostRowSelected)
        {
            hostRowSelected = false;

            NodeCatalogEntry nodeEntry = null;

            try
            {
				int[] selectedRows = clientConfigurationPanel.View.GetSelectedRows();

                if (1 == selectedRows.Length)
                {
                    int index = selectedRows[0];
                    // A group row whose display text starts with Host marks a host-level
                    // selection.
                    if (clientConfigurationPanel.View.IsGroupRow(index) && clientConfigurationPanel.View.GetGroupRowDisplayText(index).StartsWith("Host"))
                    {
                        hostRowSelected = true;
                    }

                    // Descends through nested groups by always taking child 0 until the handle is
                    // a data row.
                    while (clientConfigurationPanel.View.IsGroupRow(index))
                    {
                        int row = clientConfigurationPanel.View.GetChildRowCount(index);
                        index = clientConfigurationPanel.View.GetChildRowHandle(index, 0);
                    }

                    DatabaseCatalogEntry dbEntry = clientConfigurationPanel.View.GetRow(index) as DatabaseCatalogEntry;
                    if (nodeDictionary.ContainsKey(dbEntry.NodeName))
                    {
                        nodeEntry = nodeDictionary[dbEntry.NodeName];

                        if (nodeEntry.OSType != null && nodeEntry.OSType.Contains("z/OS"))
                        {
                            hostRowSelected = true;
                        }
                    }
                }
            }
            catch
            {
            }

            return nodeEntry;
        }

        /// <summary>
        /// Counts rows in the grid's binding source whose node name equals nodeName exactly.
        /// generateLUWEditScript uses the count to decide whether the old node is still needed by
        /// other databases.
        /// </summary>
        private int countDatabasesForNode(string nodeName)
        {
            int count = 0;
            for (int i = 0; i < databaseCatalogEntryBindingSource.Count; i++)
            {
                DatabaseCatalogEntry entry = databaseCatalogEntryBindingSource[i] as DatabaseCatalogEntry;
                if (entry != null && entry.NodeName == nodeName)
                    count++;
            }
            return count;
        }

        /// <summary>
        /// Rebuilds m_UncatalogScript and m_ConnectionsToDelete from the grid selection, expanding
        /// group rows to all of their data rows. Each database gives UNCATALOG DATABASE, plus
        /// UNCATALOG DCS DATABASE when a DCS entry exists. A node is uncatalogued only when every
        /// one of its catalogued databases was selected. For a node with three databases, selecting
        /// two leaves the node in place; selecting all three appends UNCATALOG NODE after the
        /// database commands.
        /// </summary>
        private void generateUncatalogScript()
        {
            m_UncatalogScript = new StringBuilder();
            m_ConnectionsToDelete.Clear();

            Dictionary<string, int> databaseNodes = new Dictionary<string, int>();
			int[] selectedRows = clientConfigurationPanel.View.GetSelectedRows();

			if (selectedRows != null)
            {
                foreach (int handle in selectedRows)
                {
                    if (clientConfigurationPanel.View.IsGroupRow(handle))
                    {
                        processGroupRow(handle, ref databaseNodes);
                    }
                    else
                    {
                        processRow(handle, ref databaseNodes);
                    }
                }

				foreach (string node in databaseNodes.Keys)
				{
					// Local-instance entries are skipped: nodeCountDictionary counts them under
					// the raw catalog node name, not under this placeholder.
					if (node != localInstanceMsg && databaseNodes[node] == nodeCountDictionary[node])
					{
						m_UncatalogScript.AppendFormat(@"UNCATALOG NODE {0};{1}", node.Trim(), Environment.NewLine);
					}
				}
			}
        }

        /// <summary>
        /// Walks a group row's children depth-first, recursing into nested groups and passing data
        /// rows to processRow, so selecting a group covers every database beneath it.
        /// </summary>
        private void processGroupRow(int handle, ref Dictionary<string, int> databaseNodes)
        {
            int numberOfChildren = clientConfigurationPanel.View.GetChildRowCount(handle);

            for (int childHandle = 0; childHandle < numberOfChildren; childHandle++)
            {
                int newHandle = clientConfigurationPanel.View.GetChildRowHandle(handle, childHandle);

                if (clientConfigurationPanel.View.IsGroupRow(newHandle))
                {

                    processGroupRow(newHandle, ref databaseNodes);
                }
                else
                {

                    processRow(newHandle, ref databaseNodes);
                }
            }
        }

        /// <summary>
        /// Counts the row under its node name, records it for connection cleanup, and appends its
        /// uncatalog commands; every data row is expected to hold a DatabaseCatalogEntry.
        /// </summary>
        private void processRow(int handle, ref Dictionary<string, int> databaseNodes)
        {
            DatabaseCatalogEntry entry = clientConfigurationPanel.View.GetRow(handle) as DatabaseCatalogEntry;

            if (databaseNodes.ContainsKey(entry.NodeName))
            {
                databaseNodes[entry.NodeName] = databaseNodes[entry.NodeName] + 1;
            }
            else
            {
                databaseNodes.Add(entry.NodeName, 1);
            }

            m_ConnectionsToDelete.Add(entry);

            m_UncatalogScript.Append(getScriptForEntry(entry));
        }

        /// <summary>
        /// Uncatalogs by alias. The DCS entry is matched by the trimmed database name, because DCS
        /// entries are keyed by their local database name.
        /// </summary>
        private string getScriptForEntry(DatabaseCatalogEntry databaseEntry)
        {
            StringBuilder result = new StringBuilder();

            result.AppendFormat(@"UNCATALOG DATABASE {0};{1}", databaseEntry.DatabaseAlias.Trim(), Environment.NewLine);

            if (DcsDictionary.ContainsKey(databaseEntry.DatabaseName.Trim()))
            {
                result.AppendFormat(@"UNCATALOG DCS DATABASE {0};{1}", databaseEntry.DatabaseName.Trim(), Environment.NewLine);
            }

            return result.ToString();
        }

        #region Edit Uncatalog Methods
        /// <summary>
        /// Uncatalog helpers for the edit path. They are given originalProperties, so they remove
        /// the names the entry had before editing.
        /// </summary>
        private static string editUncatalogNode(ConfigurationProperties properties)
        {
            return string.Format(@"UNCATALOG NODE {0};{1}", properties.InstanceNodeName.Trim(), Environment.NewLine);
        }

        private static string editUncatalogDatabase(ConfigurationProperties properties)
        {
            return string.Format(@"UNCATALOG DATABASE {0};{1}", properties.DatabaseAlias.Trim(), Environment.NewLine);
        }

        /// <summary>
        /// With no DCS alias this returns only a newline, so callers can append it unconditionally;
        /// runScript strips the newline and skips the resulting empty command.
        /// </summary>
        private static string editUncatalogDcs(ConfigurationProperties properties)
        {
            if (!string.IsNullOrEmpty(properties.SubsystemDcsAlias))
            {
                return string.Format(@"UNCATALOG DCS DATABASE {0};{1}", properties.SubsystemDcsAlias.Trim(), Environment.NewLine);
            }
            else
            {
                return Environment.NewLine;
            }
        }
        #endregion Edit Uncatalog Methods

        #region Edit Catalog Methods
        /// <summary>
        /// Node statement for a z/OS entry: the same as the LUW form but without REMOTE_INSTANCE or
        /// a comment, and with the OSTYPE clause always present, so OperatingSystem must be a key
        /// of osType. The last format writes a line break, a tab, the OSTYPE text, ';' and a line
        /// break.
        /// </summary>
        private string editCatalogNodeZOS(ConfigurationProperties properties)
        {
            StringBuilder result = new StringBuilder();

            result.AppendFormat(@"CATALOG TCPIP NODE {0}{1}", properties.InstanceNodeName.Trim(), Environment.NewLine);
            result.AppendFormat(@"	REMOTE {0}{1}", properties.HostName, Environment.NewLine);
            result.AppendFormat(@"	SERVER {0}", properties.PortNumber);

            if (properties.SecurityType == "SOCKS")
            {
                result.AppendLine(string.Empty);
                result.Append(@"	SECURITY SOCKS");
            }
            else if (properties.SecurityType == "SSL")
            {
                result.AppendLine(string.Empty);
                result.Append(@"	SECURITY SSL");
            }

            result.AppendFormat(@"{1}	{0};{1}", osType[properties.OperatingSystem], Environment.NewLine);

            return result.ToString();
        }

        /// <summary>
        /// Same statement shape as buildNodeCommand, but driven by the edited properties and with
        /// the node name trimmed.
        /// </summary>
        private string editCatalogNodeLUW(ConfigurationProperties properties)
        {
            StringBuilder result = new StringBuilder();

            result.AppendFormat(@"CATALOG TCPIP NODE {0}{1}", properties.InstanceNodeName.Trim(), Environment.NewLine);
            result.AppendFormat(@"	REMOTE {0}{1}", properties.HostName, Environment.NewLine);
            result.AppendFormat(@"	SERVER {0}", properties.PortNumber);

            if (properties.SecurityType == "SOCKS")
            {
                result.AppendLine(string.Empty);
                result.Append(@"	SECURITY SOCKS");
            }
            else if (properties.SecurityType == "SSL")
            {
                result.AppendLine(string.Empty);
                result.Append(@"	SECURITY SSL");
            }

            if (!string.IsNullOrEmpty(properties.InstanceName))
            {
                result.AppendLine(string.Empty);
                result.AppendFormat(@"	REMOTE_INSTANCE {0}", properties.InstanceName);
            }

            if (!string.IsNullOrEmpty(properties.OperatingSystem))
            {
                result.AppendLine(string.Empty);
                result.AppendFormat(@"	{0}", osType[properties.OperatingSystem]);
            }

            if (!string.IsNullOrEmpty(properties.InstanceComment))
            {
                result.AppendLine(string.Empty);
                result.AppendFormat(@"	WITH '{0}'", properties.InstanceComment);
            }

            result.AppendLine(@";");

            return result.ToString();
        }

        /// <summary>
        /// Recatalogs a z/OS database under its DCS alias with AUTHENTICATION DCS and the edited
        /// comment. Without a DCS alias it returns only a newline and writes no statement.
        /// DatabaseAlias must be non-null because it is trimmed.
        /// </summary>
        private static string editCatalogDatabaseZOS(ConfigurationProperties properties)
        {
            StringBuilder result = new StringBuilder();

            if (!string.IsNullOrEmpty(properties.SubsystemDcsAlias))
            {
                result.AppendFormat(@"CATALOG DATABASE {0}{1}", properties.SubsystemDcsAlias.Trim(), Environment.NewLine);
            }
            else
            {
                return Environment.NewLine;
            }

            result.AppendFormat(@"	AS {0}{1}", properties.DatabaseAlias.Trim(), Environment.NewLine);
            result.AppendFormat(@"	AT NODE {0}{1}", properties.InstanceNodeName, Environment.NewLine);
            result.Append(@"	AUTHENTICATION DCS");

            if (!string.IsNullOrEmpty(properties.DatabaseComment))
            {
                result.AppendLine(string.Empty);
                result.AppendFormat(@"	WITH '{0}'", properties.DatabaseComment);
            }

            result.AppendLine(@";");

            return result.ToString();
        }

        /// <summary>
        /// Recatalogs a non-z/OS database. The AT NODE clause is left out for the local-instance
        /// placeholder, so the entry is catalogued as local again. A non-empty
        /// DatabaseAuthentication must be a key of authenticationType.
        /// </summary>
        private static string editCatalogDatabaseLUW(ConfigurationProperties properties)
        {
            StringBuilder result = new StringBuilder();
            result.AppendFormat(@"CATALOG DATABASE {0}{1}", properties.DatabaseName.Trim(), Environment.NewLine);
            result.AppendFormat(@"	AS {0}", properties.DatabaseAlias.Trim());
            if (properties.InstanceNodeName != localInstanceMsg)
            {
                result.AppendLine(string.Empty);
                result.AppendFormat(@"	AT NODE {0}", properties.InstanceNodeName);
            }

            if (!string.IsNullOrEmpty(properties.DatabaseAuthentication))
            {
                result.AppendLine(string.Empty);
                result.AppendFormat(@"	AUTHENTICATION {0}", authenticationType[properties.DatabaseAuthentication]);

                if (authenticationType[properties.DatabaseAuthentication] == "KERBEROS")
                {
                    result.AppendLine(string.Empty);
                    result.AppendFormat(@"	TARGET PRINCIPAL {0}", properties.TargetPrincipalName);
                }
            }

            if (!string.IsNullOrEmpty(properties.DatabaseComment))
            {
                result.AppendLine(string.Empty);
                result.AppendFormat(@"	WITH '{0}'", properties.DatabaseComment);
            }

            result.AppendLine(@";");

            return result.ToString();
        }

        /// <summary>
        /// Writes the DCS statement only when both the alias and the location are set; otherwise it
        /// returns a bare newline, which runScript skips.
        /// </summary>
        private static string editCatalogDcs(ConfigurationProperties properties)
        {
            if (!string.IsNullOrEmpty(properties.SubsystemDcsAlias) && !string.IsNullOrEmpty(properties.SubsystemLocationName))
            {
                return string.Format(@"CATALOG DCS DATABASE {0} AS {1}; {2}", properties.SubsystemDcsAlias.Trim(), properties.SubsystemLocationName.Trim(), Environment.NewLine);
            }
            else
            {
                return Environment.NewLine;
            }
        } 
        #endregion Edit Catalog Methods

        /// <summary>
        /// Compares the grid's object with originalProperties and applies the first matching level
        /// of change. Node-level changes (node name, security, host, port) drop the DCS entry,
        /// database and node, then recatalog node, database and DCS entry, so dependants are
        /// removed first and added last. Alias changes redo the database and DCS entry; a
        /// comment-only change becomes CHANGE DATABASE ... COMMENT WITH; a location change redoes
        /// only the DCS entry. Only one branch applies, and an unchanged entry gives an empty
        /// script.
        /// </summary>
        private string generateZOSEditScript()
        {
            StringBuilder result = new StringBuilder();
            ConfigurationProperties properties = (ConfigurationProperties)nodePropertiesGrid.SelectedObject;

            if (originalProperties.InstanceNodeName != properties.InstanceNodeName ||
                originalProperties.SecurityType != properties.SecurityType ||
                originalProperties.HostName != properties.HostName ||
                originalProperties.PortNumber != properties.PortNumber)
            {
                result.Append(editUncatalogDcs(originalProperties));
                result.Append(editUncatalogDatabase(originalProperties));
                result.Append(editUncatalogNode(originalProperties));

                result.Append(editCatalogNodeZOS(properties));
                result.Append(editCatalogDatabaseZOS(properties));
                result.Append(editCatalogDcs(properties));
            }
            else if (originalProperties.DatabaseAlias != properties.DatabaseAlias ||
                originalProperties.SubsystemDcsAlias != properties.SubsystemDcsAlias)
            {
                result.Append(editUncatalogDcs(originalProperties));
                result.Append(editUncatalogDatabase(originalProperties));

                result.Append(editCatalogDatabaseZOS(properties));
                result.Append(editCatalogDcs(properties));
            }
            else if (originalProperties.DatabaseComment != properties.DatabaseComment)
            {
                // The comment goes inside single quotes as entered: alias DB1 with comment test
                // gives CHANGE DATABASE DB1 COMMENT WITH 'test';
                result.AppendFormat(@"CHANGE DATABASE {0} COMMENT WITH '{1}';{2}", properties.DatabaseAlias.Trim(), properties.DatabaseComment, Environment.NewLine);
            }
            else if (originalProperties.SubsystemLocationName != properties.SubsystemLocationName)
            {
                result.Append(editUncatalogDcs(originalProperties));
                result.Append(editCatalogDcs(properties));
            }

            return result.ToString();
        }

        /// <summary>
        /// Same tiered diff for non-z/OS entries. Node-level changes (node name, host, port,
        /// instance, security, OS) uncatalog the database and, where allowed, the node, then
        /// recatalog node and database. Database-level changes (alias, name, or authentication
        /// compared ignoring case) redo only the database. A comment-only change becomes CHANGE
        /// DATABASE ... COMMENT WITH.
        /// </summary>
        private string generateLUWEditScript()
        {
            StringBuilder result = new StringBuilder();
            ConfigurationProperties properties = (ConfigurationProperties)nodePropertiesGrid.SelectedObject;

            if (originalProperties.InstanceNodeName != properties.InstanceNodeName ||
                originalProperties.HostName != properties.HostName ||
                originalProperties.PortNumber != properties.PortNumber ||
                originalProperties.InstanceName != properties.InstanceName ||
                originalProperties.SecurityType != properties.SecurityType ||
                originalProperties.OperatingSystem != properties.OperatingSystem)
            {
                result.Append(editUncatalogDatabase(originalProperties));
                // The old node is uncatalogued when it is about to be recatalogued under the same
                // name, or when this database is its only user. If other databases still use the
                // old name, the node is kept: renaming N1 to N2 while N1 has three databases
                // leaves N1 in place.
                if (originalProperties.InstanceNodeName == properties.InstanceNodeName ||
                    countDatabasesForNode(originalProperties.InstanceNodeName) <= 1)
                {
                    result.Append(editUncatalogNode(originalProperties));
                }

                result.Append(editCatalogNodeLUW(properties));
                result.Append(editCatalogDatabaseLUW(properties));
            }
            else if (originalProperties.DatabaseAlias != properties.DatabaseAlias ||
                originalProperties.DatabaseName != properties.DatabaseName ||
                String.Compare(originalProperties.DatabaseAuthentication, properties.DatabaseAuthentication, true) != 0)
            {
                result.Append(editUncatalogDatabase(originalProperties));
                result.Append(editCatalogDatabaseLUW(properties));
            }
            else if (originalProperties.DatabaseComment != properties.DatabaseComment)
            {
                result.AppendFormat(@"CHANGE DATABASE {0} COMMENT WITH '{1}';{2}", properties.DatabaseAlias.Trim(), properties.DatabaseComment, Environment.NewLine);
            }

            return result.ToString();
        }

        /// <summary>
        /// Chooses the builder from the snapshot's OS, so an OS change made in the grid is diffed
        /// with the rules for the OS the entry had; the z/OS match is exact.
        /// </summary>
        private string generateEditScript()
        {
            string script = string.Empty;

            if (originalProperties.OperatingSystem == "z/OS")
            {
                script = generateZOSEditScript();
            }
            else
            {
                script = generateLUWEditScript();
            }

            return script;
        }
        #endregion Database Edit Methods


        #region Event Handlers
        #region Radio button handlers
        /// <summary>
        /// Turning ODBC off clears the chosen source type both in the editor and in the bound
        /// object, so the later validation and buildDatabaseCommand see no type.
        /// </summary>
        private void chkRegisterAsOdbc_CheckedChanged(object sender, EventArgs e)
        {
            grpOdbcOptions.Enabled = chkRegisterAsOdbc.Checked;
            if (!grpOdbcOptions.Enabled)
            {
                rgSourceType.EditValue = null;
                rgSourceType.SelectedIndex = -1;
                if (configurationPropertiesBindingSource.Current != null)
                {
                    (configurationPropertiesBindingSource.Current as ConfigurationProperties).DataSourceType = null;
                }
            }
        }
        #endregion Radio button handlers

        #region Buttonedit handlers
        /// <summary>
        /// Lets the user browse for the profile; the text change handler then loads its preview.
        /// </summary>
        private void edtProfileName_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            DialogResult result = dialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                edtProfileName.Text = dialog.FileName;
            }
        }

        /// <summary>
        /// Copies each new location into the subsystem alias while the alias still equals the
        /// previous location (the user has not typed a different one), for values up to eight
        /// characters. Example: location DSNA and alias DSNA; typing DSNAB also sets the alias to
        /// DSNAB. EndEdit pushes the pending editor values into the bound properties.
        /// </summary>
        private void edtLocationName_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            //
            // If the Database Alias has been copied from the Target Database name, change it as well.
            // We can only go as far as length of 8 characters
            //
            if ((e.OldValue.ToString()).Equals(edtSubsystemDatabaseAlias.Text) &&
                e.NewValue.ToString().Length >= 0 &&
                e.NewValue.ToString().Length <= 8)
            {
                edtSubsystemDatabaseAlias.Text = e.NewValue.ToString();
            }

            configurationPropertiesBindingSource.EndEdit();
        }

        /// <summary>
        /// Same mirroring one step further: the DCS alias follows the subsystem alias while the two
        /// were equal, for values up to eight characters.
        /// </summary>
        private void edtSubsystemDatabaseAlias_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            //
            // If the DCS Alias has been copied from the Database Alias name, change it as well.
            // We can only go as far as length of 8 characters
            //
            if ((e.OldValue.ToString()).Equals(edtSubsystemDcsAlias.Text) &&
                e.NewValue.ToString().Length >= 0 &&
                e.NewValue.ToString().Length <= 8)
            {
                edtSubsystemDcsAlias.Text = e.NewValue.ToString();
            }

            configurationPropertiesBindingSource.EndEdit();
        }

        /// <summary>
        /// The database alias follows the database name while it still equals the name's previous
        /// value; unlike the subsystem fields, there is no length limit.
        /// </summary>
        private void edtDatabaseName_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            //
            // If the Database Alias has been copied from Database Name, then copy it over.
            //
            if ((e.OldValue.ToString()).Equals(edtDatabaseAlias.Text))
            {
                edtDatabaseAlias.Text = e.NewValue.ToString();
            }

            configurationPropertiesBindingSource.EndEdit();
        }
        #endregion Buttonedit handlers

        #region Combo box handlers
        /// <summary>
        /// The principal field is shown only when the displayed text is exactly Kerberos;
        /// buildDatabaseCommand writes the principal only for that choice.
        /// </summary>
        private void cboAuthentication_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool visibility = cboAuthentication.Text == @"Kerberos";
            lblTargetPrincipal.Visible = visibility;
            edtTargetPrincipalName.Visible = visibility;
        }
        #endregion Combo box handlers

        #region Text edit handlers
        /// <summary>
        /// Shows the chosen profile's content; a path that does not exist clears the preview.
        /// </summary>
        private void edtProfileName_EditValueChanged(object sender, EventArgs e)
        {
            if (System.IO.File.Exists(edtProfileName.Text))
            {
                using (StreamReader temporaryFile = new StreamReader(edtProfileName.Text))
                {
                    memoProfile.Text = temporaryFile.ReadToEnd();
                }
            }
            else
            {
                memoProfile.Text = string.Empty;
            }
        }
        #endregion Text edit handlers

        /// <summary>
        /// Cancels one close after a failed script, so the user can correct the commands, then
        /// resets the flag so the next close goes ahead.
        /// </summary>
        private void ClientConfigurationWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = cancelClosing;
            cancelClosing = false;
        }
        #endregion Event Handlers

        #region Data Processing methods
        /// <summary>
        /// Reloads the grid. getCatalogData runs on a worker thread while this UI-thread loop waits
        /// on resetEvent in 500 ms steps; each step moves what the worker has queued in dbList into
        /// the binding source under the mutex, then repaints. After the event is set, the remaining
        /// entries are moved without the mutex, because the worker no longer writes. At the end,
        /// groups are collapsed and the selection is cleared, so Edit and Remove need a fresh
        /// selection.
        /// </summary>
        private void refreshCatalogEntries()
        {
            Cursor oldCursor = Cursor;
			Cursor = Cursors.WaitCursor;

            dbList.Clear();
            databaseCatalogEntryBindingSource.Clear();
			// Binding before the worker starts lets rows appear in the grid as they are added.
			clientConfigurationPanel.Grid.DataSource = databaseCatalogEntryBindingSource;

			// Both synchronisation objects must exist before the thread starts, because
			// getDatabases uses mutex and getCatalogData sets resetEvent.
			resetEvent = new ManualResetEvent(false);

            mutex = new System.Threading.Mutex();
            Thread runscript = Plugin.Plugin.CreateThread(new System.Threading.ThreadStart(getCatalogData));
            // The catalog reader runs in a single-threaded apartment.
            runscript.SetApartmentState(ApartmentState.STA);
            runscript.Start();

            // Each 500 ms timeout drains the queued entries and repaints, keeping the form
            // responsive while the catalog loads.
            while (!resetEvent.WaitOne(500, false))
            {
                mutex.WaitOne();

                foreach (DatabaseCatalogEntry entry in dbList)
                {
                    databaseCatalogEntryBindingSource.Add(entry);
                }

                dbList.Clear();
                mutex.ReleaseMutex();

                Refresh();
            }

            foreach (DatabaseCatalogEntry entry in dbList)
            {
                databaseCatalogEntryBindingSource.Add(entry);
            }

            dbList.Clear();

		    DevExpress.XtraGrid.Views.Grid.GridView view = clientConfigurationPanel.View;
		    if (view != null)
		    {
				view.CollapseAllGroups();
                view.TopRowIndex = -1;
                view.SelectRow(-1);
			}

			Refresh();
            Cursor = oldCursor;
        }
        #endregion


        #region Page event handlers
        /// <summary>
        /// In edit mode the wizard goes straight from the edit page to the command page.
        /// </summary>
        private void pageEdit_CloseFromNext(object sender, Controls.Wizard.PageEventArgs e)
        {
            e.Page = pageCommand;
        }

        /// <summary>
        /// Builds the edit object from the first selected row and its node and DCS entries,
        /// snapshots it into originalProperties, and shows it in the property grid. A database
        /// whose node is missing from nodeDictionary is marked as an orphan alias with only the
        /// node name set. The port is replaced only when the catalog service name parses as an
        /// integer. A row must be selected, because selectedRows[0] is read.
        /// </summary>
        private void pageEdit_ShowFromNext(object sender, EventArgs e)
        {
            editScriptPreview.Text = string.Empty;

            int[] selectedRows = clientConfigurationPanel.View.GetSelectedRows();
            DatabaseCatalogEntry dbEntry = clientConfigurationPanel.View.GetRow(selectedRows[0]) as DatabaseCatalogEntry;

            FilteredConfigurationProperties properties = new FilteredConfigurationProperties();

            properties.DatabaseName = dbEntry.DatabaseName;
            properties.DatabaseAlias = dbEntry.DatabaseAlias;
            properties.DatabaseComment = dbEntry.Comment;
            properties.DatabaseAuthentication = dbEntry.AuthenticationType;

            ConfigurationProperties.UdbAuthenticationType authType = ConfigurationProperties.UdbAuthenticationType.NotSpecified;
            if (!string.IsNullOrEmpty(properties.DatabaseAuthentication))
            {
                // When the keyword is not listed, TryGetValue writes the enum's default value into
                // authType.
                authenticationTypeByValue.TryGetValue(properties.DatabaseAuthentication, out authType);
            }
            properties.AuthenticationType = authType;

            // A node name equal to the placeholder marks the local database;
            // editCatalogDatabaseLUW leaves out its AT NODE clause.
            if (dbEntry.NodeName == localInstanceMsg)
            {
                properties.IsLocalDatabase = true;
            }

            if (nodeDictionary.ContainsKey(dbEntry.NodeName))
            {
                NodeCatalogEntry nEntry = nodeDictionary[dbEntry.NodeName];

                properties.HostName = nEntry.HostName;
                properties.InstanceNodeName = nEntry.NodeName;
                properties.InstanceName = nEntry.RemoteInstance;
                properties.InstanceComment = nEntry.Comment;
                properties.OperatingSystem = nEntry.OSType;
                properties.SecurityType = nEntry.SecurityType;

                int ParsedPortNumber = properties.PortNumber;
                if (int.TryParse(nEntry.PortNumber, out ParsedPortNumber))
                {
                    properties.PortNumber = ParsedPortNumber;
                }
            }
            else
            {
                properties.IsOrphanAlias = true;
                properties.InstanceNodeName = dbEntry.NodeName;
            }

            // DCS entries are keyed by local database name, so the trimmed database name finds the
            // location and DCS alias used by z/OS edits.
            if (DcsDictionary.ContainsKey(dbEntry.DatabaseName.Trim()))
            {
                properties.SubsystemLocationName = DcsDictionary[dbEntry.DatabaseName.Trim()].TargetDatabaseName;
                properties.SubsystemDcsAlias = DcsDictionary[dbEntry.DatabaseName.Trim()].LocalDatabaseName;
            }

            //
            // Set up the properties now for later comparison
            //
            this.originalProperties = properties.Clone() as ConfigurationProperties;

            nodePropertiesGrid.SelectedObject = properties;
        }

        /// <summary>
        /// Import requires only a non-empty path; whether the file exists is left to the import
        /// step.
        /// </summary>
        private void pageImport_CloseFromNext(object sender, Controls.Wizard.PageEventArgs e)
        {
            errorProvider.Clear();
            if (edtProfileName.Text.Length == 0)
            {
                errorProvider.SetError(edtProfileName, Global.GetString("Required value"));
                e.Page = pageImport;
            }
            else
            {
                e.Page = pageCommand;
            }
        }

        private void pageImport_CloseFromBack(object sender, Controls.Wizard.PageEventArgs e)
        {
            e.Page = pageWelcome;
        }

        /// <summary>
        /// Checks host, OS and port in that order, flags the first missing one and stays on the
        /// page. z/OS continues to the subsystem page. Other systems first try to fill in an
        /// existing node name for the same host and port, then continue to the instance page.
        /// </summary>
        private void pageHost_CloseFromNext(object sender, Controls.Wizard.PageEventArgs e)
        {
            errorProvider.Clear();
            if (string.IsNullOrEmpty(edtHost.Text))
            {
                errorProvider.SetError(edtHost, Global.GetString("Required value"));
                e.Page = pageHost;
            }
            else if (string.IsNullOrEmpty(cbOperatingSystem.SelectedItem as string))
            {
                errorProvider.SetError(cbOperatingSystem, Global.GetString("Required value"));
                e.Page = pageHost;
            }
            else if (string.IsNullOrEmpty(edtPortNumber.Text))
            {
                errorProvider.SetError(edtPortNumber, Global.GetString("Required value"));
                e.Page = pageHost;
            }
            else
            {
                if (cbOperatingSystem.SelectedItem.ToString().Contains("z/OS"))
                {
                    e.Page = pageDB2Subsystem;
                }
                else
                {
                    checkExistingNode();
                    e.Page = pageInstance;
                }
            }
        }

        /// <summary>
        /// Only when no node name is set yet: finds the first catalogued node whose trimmed host
        /// matches ignoring case and whose service name parses to the entered port, and writes its
        /// name into the bound properties. Admin API failures leave the name empty.
        /// </summary>
        private void checkExistingNode()
        {
            try
            {
                DB2NodeCollection entryList = new DB2NodeCollection(true, false);

                ConfigurationProperties properties = (ConfigurationProperties)configurationPropertiesBindingSource.Current;
                if (string.IsNullOrEmpty(properties.InstanceNodeName))
                {
                    foreach (DictionaryEntry entry in entryList)
                    {
                        DB2Node node = entry.Value as DB2Node;
                        if (!string.IsNullOrEmpty(node.TCPIPHostName) &&
                            !string.IsNullOrEmpty(node.TCPIPServiceName) &&
                            String.Compare(node.TCPIPHostName.Trim(), properties.HostName.Trim(), true) == 0 &&
                            int.TryParse(node.TCPIPServiceName, out int portNumber) &&
                            portNumber == properties.PortNumber)
                        {
                            properties.InstanceNodeName = node.NodeName.Trim();
                            configurationPropertiesBindingSource.EndEdit();
                            break;
                        }
                    }
                }
            }
            catch (AdminApiException)
            {
            }
        }

        /// <summary>
        /// True when a catalogued node already has the entered name (trimmed, ignoring case) but a
        /// different host. The same name on the same host is allowed, so that node can be reused.
        /// Admin API failures count as no duplicate.
        /// </summary>
        private bool isDuplicateNode()
        {
            bool isDuplicate = false;

            try
            {
                DB2NodeCollection entryList = new DB2NodeCollection(true, false);

                ConfigurationProperties properties = (ConfigurationProperties)configurationPropertiesBindingSource.Current;

                foreach (DictionaryEntry entry in entryList)
                {
                    DB2Node node = entry.Value as DB2Node;
                    if (String.Compare(node.NodeName.Trim(), properties.InstanceNodeName.Trim(), true) == 0 &&
                        String.Compare(node.TCPIPHostName.Trim(), properties.HostName.Trim(), true) != 0)
                    {
                        isDuplicate = true;
                        break;
                    }
                }
            }
            catch (AdminApiException)
            {
            }

            return isDuplicate;
        }

        private void pageHost_CloseFromBack(object sender, Controls.Wizard.PageEventArgs e)
        {
            e.Page = pageWelcome;
        }

        /// <summary>
        /// Requires node and instance names, rejects a node name equal to the DB2INSTANCE
        /// environment value (ignoring case), and rejects a name already used for another host
        /// before moving on to the database page.
        /// </summary>
        private void pageInstance_CloseFromNext(object sender, Controls.Wizard.PageEventArgs e)
        {
            errorProvider.Clear();
            if (string.IsNullOrEmpty(edtInstanceNodeName.Text))
            {
                errorProvider.SetError(edtInstanceNodeName, Global.GetString("Required value"));
                e.Page = pageInstance;
            }
            else if (string.IsNullOrEmpty(edtInstanceName.Text))
            {
                errorProvider.SetError(edtInstanceName, Global.GetString("Required value"));
                e.Page = pageInstance;
            }
            else if (String.Compare(edtInstanceNodeName.Text.Trim(), Environment.GetEnvironmentVariable("DB2INSTANCE"), true) == 0)
            {
                errorProvider.SetError(edtInstanceNodeName, Global.GetString("The specified node name cannot be the same as the local instance name"));
                e.Page = pageInstance;
            }
            else if (isDuplicateNode())
            {
                errorProvider.SetError(edtInstanceNodeName, Global.GetString("The specified node already configured for another host"));
                e.Page = pageInstance;
            }
            else
            {
                e.Page = pageDatabase;
            }
        }

        private void pageInstance_CloseFromBack(object sender, Controls.Wizard.PageEventArgs e)
        {
            e.Page = pageHost;
        }

        /// <summary>
        /// Location name and subsystem alias are required; the DCS alias and the comment are
        /// optional here.
        /// </summary>
        private void pageDB2Subsystem_CloseFromNext(object sender, Controls.Wizard.PageEventArgs e)
        {
            errorProvider.Clear();
            if (string.IsNullOrEmpty(edtLocationName.Text))
            {
                errorProvider.SetError(edtLocationName, Global.GetString("Required value"));
                e.Page = pageDB2Subsystem;
            }
            else if (string.IsNullOrEmpty(edtSubsystemDatabaseAlias.Text))
            {
                errorProvider.SetError(edtSubsystemDatabaseAlias, Global.GetString("Required value"));
                e.Page = pageDB2Subsystem;
            }
            else
            {
                e.Page = pageCommand;
            }
        }

        /// <summary>
        /// Name and alias are required; after this page the add path goes straight to the command
        /// page.
        /// </summary>
        private void pageDatabase_CloseFromNext(object sender, Controls.Wizard.PageEventArgs e)
        {
            errorProvider.Clear();
            if (string.IsNullOrEmpty(edtDatabaseName.Text))
            {
                errorProvider.SetError(edtDatabaseName, Global.GetString("Required value"));
                e.Page = pageDatabase;
            }
            else if (string.IsNullOrEmpty(edtDatabaseAlias.Text))
            {
                errorProvider.SetError(edtDatabaseAlias, Global.GetString("Required value"));
                e.Page = pageDatabase;
            }
            else
            {
                e.Page = pageCommand;
            }
        }

        /// <summary>
        /// A source type is required only when ODBC registration is turned on.
        /// </summary>
        private void pageOdbc_CloseFromNext(object sender, Controls.Wizard.PageEventArgs e)
        {
            errorProvider.Clear();
            if (chkRegisterAsOdbc.Checked && string.IsNullOrEmpty(rgSourceType.EditValue as string))
            {
                errorProvider.SetError(rgSourceType, Global.GetString("Required value"));
                e.Page = pageOdbc;
            }
            else
            {
                e.Page = pageCommand;
            }
        }

        /// <summary>
        /// Defaults the ODBC data source name to the alias entered for the chosen OS and pushes it
        /// into the bound properties.
        /// </summary>
        private void pageOdbc_ShowFromNext(object sender, EventArgs e)
        {
            if (cbOperatingSystem.Text == @"z/OS")
            {
                edtDataSourceName.Text = edtSubsystemDatabaseAlias.Text;
            }
            else
            {
                edtDataSourceName.Text = edtDatabaseAlias.Text;
            }

            configurationPropertiesBindingSource.EndEdit();
        }

        /// <summary>
        /// For z/OS, Back goes to the subsystem page; otherwise e.Page is left as the wizard
        /// supplied it.
        /// </summary>
        private void pageOdbc_CloseFromBack(object sender, Controls.Wizard.PageEventArgs e)
        {
            if (cbOperatingSystem.SelectedItem.ToString().Contains("z/OS"))
            {
                e.Page = pageDB2Subsystem;
            }
        }

        /// <summary>
        /// Runs the script shown in the editor; an editor holding only whitespace returns without
        /// running anything. runScript runs on a worker thread while this loop repaints every 500
        /// ms until it signals. The output is split into blocks. A block starting with SQL or CCA,
        /// then four or five digits, then N (for example SQL1234N) counts as an error, as does
        /// every block if starting the run threw. Errors keep the form open once and show the
        /// output with an error icon; otherwise the output is shown as information.
        /// </summary>
        private void pageCommand_CloseFromNext(object sender, Controls.Wizard.PageEventArgs e)
        {
            if (string.IsNullOrEmpty(editor.Text.Trim()))
                return;

            bool databaseWithErrors = false;

            Cursor oldCursor = Cursor;

            try
            {
                Cursor = Cursors.WaitCursor;
                // A fresh event for each run; runScript sets it in its finally block.
                resetEvent = new ManualResetEvent(false);
                Thread runscript = Plugin.Plugin.CreateThread(new System.Threading.ThreadStart(runScript));
                runscript.Start();

                while (!resetEvent.WaitOne(500, false))
                {
                    Refresh();
                }

                scriptHasErrors = false;
            }
            catch (Exception ex)
            {
                scriptOutput = ex.Message;
                databaseWithErrors = true;
            }
            finally
            {
                Cursor = oldCursor;
            }

            // Blocks are separated by CR LF followed by a form feed, and empty pieces are dropped;
            // the form feeds are removed again before the full text goes into the dialog.
            messages = scriptOutput.Split(new string[] { "\r\n\f" }, StringSplitOptions.RemoveEmptyEntries);
            Regex error = new Regex(@"^SQL[\d]{4,5}N");
            Regex anotherError = new Regex(@"^CCA[\d]{4,5}N");

            foreach (string message in messages)
            {
                // Line breaks are removed and tabs become spaces before matching, so the pattern
                // is tested against the start of the block as a single line.
                string text = message.Replace("\r", "").Replace("\n", "").Replace("\t", " ");
                if (databaseWithErrors || error.IsMatch(text) || anotherError.IsMatch(text))
                {
                    NotificationManager.SendOutput(this, 330, new OutputEventArgs.OutputCategory(Global.GetString("Client Configuration Wizard")), text);
                    scriptHasErrors = true;
                }
                else
                {
                    NotificationManager.SendOutput(this, 331, new OutputEventArgs.OutputCategory(Global.GetString("Client Configuration Wizard")), text);
                }
            }

            if (scriptHasErrors)
            {
                cancelClosing = true;
                ConfirmationForm.Show(Confirmations.OK,
                    ConfirmationButtons.None, SystemIcons.Error,
                    Global.GetString("Client Configuration Wizard"),
                    Global.GetString("Client Configuration Wizard Results"), null,
                    scriptOutput.Replace("\f", string.Empty), string.Empty, string.Empty);
            }
            else
            {
                ConfirmationForm.Show(Confirmations.OK,
                    ConfirmationButtons.None, SystemIcons.Information,
                    Global.GetString("Client Configuration Wizard"),
                    Global.GetString("Client Configuration Wizard Results"), null,
                    scriptOutput.Replace("\f", string.Empty), string.Empty, string.Empty);
            }
        }

        /// <summary>
        /// Fills the editor with the script for the current mode: generated catalog commands for
        /// Add, a db2cfimp or db2cfexp command line for Import and Export, the uncatalog script
        /// prepared by the panel action for Remove, and the diff script for Edit. The user may
        /// change the text before pressing Next; runScript executes the edited text only in Add,
        /// Remove and Edit modes.
        /// </summary>
        private void pageCommand_ShowFromNext(object sender, EventArgs e)
        {
            switch (mode)
            {
                case ConfigurationMode.Add:
                    editor.Text = generateScript();
                    break;
                case ConfigurationMode.Import:
                    editor.Text = string.Format(@"db2cfimp.exe ""{0}""", edtProfileName.Text);
                    break;
                case ConfigurationMode.Export:
                    // The export option is upper-cased, so an option must already be selected on
                    // the export page when this runs.
                    editor.Text = string.Format(@"db2cfexp.exe ""{0}"" {1}", edtExportProfileName.Text, (rgExportOptions.EditValue as String).ToUpper());
                    break;
                case ConfigurationMode.Remove:
                    editor.Text = m_UncatalogScript.ToString();
                    break;
                case ConfigurationMode.Edit:
                    editor.Text = generateEditScript();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Back from the command page returns to the page that led to it in each mode; Remove
        /// returns to the welcome page, where it started.
        /// </summary>
        private void pageCommand_CloseFromBack(object sender, Controls.Wizard.PageEventArgs e)
        {
            switch (mode)
            {
                case ConfigurationMode.Add:
                    if (cbOperatingSystem.SelectedItem.ToString().Contains("z/OS"))
                    {
                        e.Page = pageDB2Subsystem;
                    }
                    else
                    {
                        e.Page = pageDatabase;
                    }
                    break;
                case ConfigurationMode.Import:
                    e.Page = pageImport;
                    break;
                case ConfigurationMode.Export:
                    e.Page = pageExport;
                    break;
                case ConfigurationMode.Remove:
                    e.Page = pageWelcome;
                    break;
                case ConfigurationMode.Edit:
                    e.Page = pageEdit;
                    break;
                default:
                    break;
            }
        }
        #endregion Page event handlers

        /// <summary>
        /// Executes one command through CommandExec.ExecCmd and refreshes the catalog after each
        /// one. An exception's message becomes the result text, which runScript then scans for an
        /// SQL error code.
        /// </summary>
        private string runClpCommand(string command)
        {
            string result = string.Empty;

            try
            {
                result = DB2Wrapper.CommandExec.ExecCmd(command, DB2Wrapper.DB2CLPServer.Required.None, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);

                DB2ConnectionControl.RefreshDB2DatabaseCatalog();
            }
            catch (Exception ex)
            {
                result = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Uses the client selected for the data server client installation type; when none is
        /// found, it returns a message instead of running the tool.
        /// </summary>
        private string importProfile(string profile)
        {
            ProviderCommon.ClientInfo client = ProviderCommon.DB2Utils.GetUserSelectedClient(ProviderCommon.DB2InstallationType.DataServerClient);
            if (client == null)
            {
                return Global.GetString("Unable to import client profile, because no supported DB2 client was detected.");
            }
            else
            {
                return ImportProfile(profile, this.clientPath, client.Instance);
            }
        }

        /// <summary>
        /// Exports from the currently active client interface; when none is found, it returns a
        /// message instead of running the tool.
        /// </summary>
        private string exportProfile(string profile, string option)
        {
            string result = string.Empty;
            ProviderCommon.ClientInfo client = ProviderCommon.DB2Utils.ActiveDB2Interface;
            if (client == null)
            {
                return Global.GetString("Unable to import client profile, because no supported DB2 client was detected.");
            }
            else
            {
                result = ExportProfile(profile, option, this.clientPath, client.Instance);
            }

            return result;
        }

        /// <summary>
        /// Worker body for refreshCatalogEntries. resetEvent is set after getDatabases returns, so
        /// the UI loop ends only once every entry has been queued.
        /// </summary>
        private void getCatalogData()
        {
            getDatabases();
            resetEvent.Set();
        }

        /// <summary>
        /// Worker body for pageCommand_CloseFromNext. In Add, Remove and Edit modes, the editor
        /// text is split on ';'; each non-empty piece, with line breaks removed and tabs turned
        /// into spaces, runs as one command, and the first result carrying an SQLnnnnN code stops
        /// the rest. Import and Export call the profile tools with the path quoted. Then
        /// connections matching the removed entries are dropped from the connection hierarchy.
        /// Exceptions are logged, and the finally block always clears the removal list and sets
        /// resetEvent, so the waiting UI loop ends.
        /// </summary>
        private void runScript()
        {
            scriptOutput = string.Empty;

            try
            {
                if (mode == ConfigurationMode.Add || mode == ConfigurationMode.Remove || mode == ConfigurationMode.Edit)
                {
                    string[] lines = editor.Text.Split(";".ToCharArray());
                    Regex error = new Regex(@"^SQL[\d]{4,5}N");
                    foreach (string line in lines)
                    {
                        // The text after the last ';' is usually only a line break; it becomes
                        // empty here and is skipped.
                        string command = line.Replace(Environment.NewLine, string.Empty).Replace('\t', ' ');
                        if (!string.IsNullOrEmpty(command))
                        {
                            string result = runClpCommand(command);
                            scriptOutput += Environment.NewLine;
                            scriptOutput += result;
                            result = result.Replace("\r", "").Replace("\n", "").Replace("\f", "").Replace("\t", " ");

                            // Stopping here means no statement after a failed one is run.
                            if (error.IsMatch(result))
                            {
                                break;
                            }
                        }
                    }
                }
                else
                {
                    scriptOutput += Environment.NewLine;
                    if (mode == ConfigurationMode.Import)
                    {
                        scriptOutput += importProfile(string.Format("\"{0}\"", edtProfileName.Text));
                    }
                    else
                    {
                        scriptOutput += exportProfile(string.Format("\"{0}\"", edtExportProfileName.Text), rgExportOptions.EditValue as String);
                    }
                }

                // Only Remove fills this list, through generateUncatalogScript, so the cleanup
                // runs only after a Remove.
                if (m_ConnectionsToDelete.Count > 0)
                {
                    foreach (DatabaseCatalogEntry entry in m_ConnectionsToDelete)
                    {
                        // A hierarchy entry matches when it is a DB2 connection whose database
                        // equals the entry's alias and whose host equals the catalogued node's
                        // host, both trimmed and compared ignoring case; an entry whose node is
                        // unknown never matches.
                        Grouping.NodeCollection nc = Global.ConnHierarchy.FindAll(entry, (mediator, deleteEntry) =>
                        {
                            bool result = false;

                            if (mediator is DB2ConnectMediator && nodeDictionary.ContainsKey(deleteEntry.NodeName))
                            {
                                NodeCatalogEntry thatEntry = (NodeCatalogEntry)nodeDictionary[deleteEntry.NodeName];
                                if (string.Equals(mediator.Database.Trim(), deleteEntry.DatabaseAlias.Trim(), StringComparison.CurrentCultureIgnoreCase) &&
                                    string.Equals(mediator.HostName.Trim(), thatEntry.HostName.Trim(), StringComparison.CurrentCultureIgnoreCase))
                                {
                                    result = true;
                                }
                            }

                            return result;
                        });

                        Global.ConnHierarchy.Remove(nc);
                    }
                }
            }
            catch (Exception ex)
            {
                Exceptions.ExceptionLogger.WriteException(ex);
            }
            finally
            {
                m_ConnectionsToDelete.Clear();
                resetEvent.Set();
            }
        }

        /// <summary>
        /// True when a catalogued node has the bound InstanceNodeName (trimmed, ignoring case). Any
        /// exception yields false, and generateScript then emits a node command.
        /// </summary>
        private bool isNodeExists(string nodeName)
        {
            bool result = false;

            try
            {
                DB2NodeCollection entryList = new DB2NodeCollection(true, false);

                ConfigurationProperties properties = (ConfigurationProperties)configurationPropertiesBindingSource.Current;

                foreach (DictionaryEntry entry in entryList)
                {
                    DB2Node node = entry.Value as DB2Node;
                    if (node.NodeName != null && String.Compare(node.NodeName.Trim(), properties.InstanceNodeName.Trim(), true) == 0)
                    {
                        result = true;
                        break;
                    }
                }
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// Rebuilds the shared dictionaries from the client catalog and queues one
        /// DatabaseCatalogEntry per database into dbList. DCS entries are optional: if they cannot
        /// be read, no DCS commands are generated. Each node gets localInstanceMsg when it is
        /// unnamed, a host taken from the system name, else the TCP/IP host, else localHostMsg, an
        /// OS display name from osTypeIndex, and a security type. Any exception ends the load
        /// silently and keeps what was already queued.
        /// </summary>
        private void getDatabases()
        {
            try
            {
                nodeDictionary.Clear();
                nodeCountDictionary.Clear();
                DcsDictionary.Clear();

                DB2NodeCollection entryList = new DB2NodeCollection(true, false);
                DatabasesCollection dbEntryList = entryList.Databases;
                DcsCollection dcsEntryList = null;

                try
                {
                    dcsEntryList = new DcsCollection();
                }
                catch
                {
                }

                if (dcsEntryList != null)
                {
                    foreach (DictionaryEntry entry in dcsEntryList)
                    {
                        Dcs dcsEntry = entry.Value as Dcs;
                        DcsCatalogEntry newEntry = new DcsCatalogEntry();
                        newEntry.LocalDatabaseName = dcsEntry.LocalName;
                        newEntry.TargetDatabaseName = dcsEntry.TargetName;
                        newEntry.Comment = dcsEntry.Comment.Trim();
                        // Keys are the local database names as reported; a repeated name throws,
                        // and the outer catch then ends the load.
                        DcsDictionary.Add(newEntry.LocalDatabaseName, newEntry);
                    }
                }

                foreach (DictionaryEntry entry in entryList)
                {
                    DB2Node node = entry.Value as DB2Node;
                    NodeCatalogEntry newEntry = new NodeCatalogEntry();
                    // The unnamed node gets the placeholder key, the same key that databases
                    // without a node name use.
                    if (String.IsNullOrEmpty(node.NodeName))
                    {
                        newEntry.NodeName = localInstanceMsg;
                    }
                    else
                    {
                        newEntry.NodeName = node.NodeName;
                    }
                    if (String.IsNullOrEmpty(node.SystemName))
                    {
                        newEntry.HostName = node.TCPIPHostName;
                    }
                    else
                    {
                        newEntry.HostName = node.SystemName;
                    }

                    if (String.IsNullOrEmpty(newEntry.HostName))
                    {
                        newEntry.HostName = localHostMsg;
                    }

                    newEntry.Comment = node.Comment;
                    if (osTypeIndex.ContainsKey(node.OSType))
                        newEntry.OSType = osTypeIndex[node.OSType];

                    newEntry.PortNumber = node.TCPIPServiceName;
                    newEntry.RemoteInstance = node.RemoteInstanceName;
                    // Code 1 becomes SOCKS and code 2 becomes SSL, matching the SECURITY values
                    // the node builders write; any other code leaves the field empty.
                    if (node.CPICSecurityType == 1)
                    {
                        newEntry.SecurityType = "SOCKS";
                    }
                    else if (node.CPICSecurityType == 2)
                    {
                        newEntry.SecurityType = "SSL";
                    }

                    nodeDictionary.Add(newEntry.NodeName, newEntry);

                }

                foreach (DictionaryEntry entry in dbEntryList)
                {
                    Database dbEntry = entry.Value as Database;
                    // Entries whose type is 52 are left out of both the grid and the node counts.
                    if (dbEntry.EntryType != 52)
                    {
                        DatabaseCatalogEntry newEntry = new DatabaseCatalogEntry();
                        newEntry.DatabaseName = dbEntry.DatabaseName;
                        newEntry.DatabaseAlias = dbEntry.AliasName;
                        newEntry.Comment = dbEntry.Comment;

                        if (String.IsNullOrEmpty(dbEntry.NodeName))
                        {
                            newEntry.NodeName = localInstanceMsg;
                        }
                        else
                        {
                            newEntry.NodeName = dbEntry.NodeName;
                        }

                        if (nodeDictionary.ContainsKey(newEntry.NodeName))
                        {
                            newEntry.HostName = ((NodeCatalogEntry)nodeDictionary[newEntry.NodeName]).HostName;
                        }
                        // Counts under the raw catalog node name, not the placeholder;
                        // generateUncatalogScript compares the selection against this count.
                        if (nodeCountDictionary.ContainsKey(dbEntry.NodeName))
                        {
                            nodeCountDictionary[dbEntry.NodeName] = nodeCountDictionary[dbEntry.NodeName] + 1;
                        }
                        else
                        {
                            nodeCountDictionary.Add(dbEntry.NodeName, 1);
                        }

                        if (authenticationTypeByIndex.ContainsKey(dbEntry.AuthenticationType))
                            newEntry.AuthenticationType = authenticationTypeByIndex[dbEntry.AuthenticationType];

                        // The mutex is held only around the add, so the UI loop can drain the list
                        // between entries.
                        mutex.WaitOne();
                        dbList.Add(newEntry);
                        mutex.ReleaseMutex();
                    }
                }

            }
            catch
            {
            }
        }
        #region Generated Code
        /// <summary>
        /// Opens the same help topic that the constructor registers for the form.
        /// </summary>
        void ShowHelp(object sender, EventArgs e)
        {
            Help.HelpSystem.ShowTopic("Connection_Manager\\Configure_DB2_Client_Connections.htm");
        }


        // PropertyValueChangedEventHandler
        private void nodePropertiesGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // Regenerates the preview after each grid edit, so it always shows the current diff
            // against originalProperties.
            editScriptPreview.Text = generateEditScript();
        }

        /// <summary>
        /// CheckFileExists is off so the user can name a new file for the export to create.
        /// </summary>
        private void edtExportProfileName_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.CheckFileExists = false;
            DialogResult result = dialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                edtExportProfileName.Text = dialog.FileName;
            }
        }

        private void pageExport_CloseFromBack(object sender, Controls.Wizard.PageEventArgs e)
        {
            e.Page = pageWelcome;
        }

        /// <summary>
        /// Only a non-empty path is required here; ExportProfile later checks that a non-empty file
        /// was produced.
        /// </summary>
        private void pageExport_CloseFromNext(object sender, Controls.Wizard.PageEventArgs e)
        {
            errorProvider.Clear();
            if (edtExportProfileName.Text.Length == 0)
            {
                errorProvider.SetError(edtExportProfileName, Global.GetString("Required value"));
                e.Page = pageExport;
                return;
            }

            e.Page = pageCommand;
        }

        /// <summary>
        /// Each time the welcome page becomes visible, the catalog is reloaded and Next is
        /// disabled, because actions start from the panel's OnAction event; leaving the page
        /// enables Next again.
        /// </summary>
        private void pageWelcome_VisibleChanged(object sender, EventArgs e)
        {
            if (pageWelcome.Visible)
            {
                wizard.NextEnabled = false;
                refreshCatalogEntries();
            }
            else
            {
                wizard.NextEnabled = true;
            }
        }

        /// <summary>
        /// Stores the mode before navigating, because the page handlers reached next branch on it.
        /// Remove builds the uncatalog script first, since DatabasesAreConnected checks the list
        /// that step fills. If any selected database is connected, an error is shown together with
        /// the script, the list is cleared, and the wizard stays where it is.
        /// </summary>
        private void clientConfigurationPanel_OnAction(object sender, ConfigurationMode mode)
        {
            this.mode = mode;

            switch (mode)
            {
                case ConfigurationMode.Add:
                    wizard.NextTo(pageHost);
                    break;
                case ConfigurationMode.Remove:
                    generateUncatalogScript();

                    if (DatabasesAreConnected())
                    {
                        ConfirmationForm.Show(Confirmations.OK,
                            ConfirmationButtons.None, SystemIcons.Error,
                            Global.GetString("Client Configuration Wizard"),
                            Global.GetString("At least one database is currently connected.  Disconnect database before removing entry."), null,
                            m_UncatalogScript.ToString(), string.Empty, string.Empty);

                        m_ConnectionsToDelete.Clear();
                    }
                    else
                    {
                        wizard.NextTo(pageCommand);
                    }
                    break;
                case ConfigurationMode.Import:
                    wizard.NextTo(pageImport);
                    break;
                case ConfigurationMode.Export:
                    wizard.NextTo(pageExport);
                    break;
                case ConfigurationMode.Edit:
                    wizard.NextTo(pageEdit);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// For each entry queued for removal, finds matching hierarchy entries with the same
        /// alias-and-host test that runScript uses, and asks the connection manager whether any of
        /// them is connected. It stops at the first connected one; an empty list gives false.
        /// </summary>
        private bool DatabasesAreConnected()
        {
            bool result = false;

            if (m_ConnectionsToDelete.Count > 0)
            {
                foreach (DatabaseCatalogEntry entry in m_ConnectionsToDelete)
                {
                    if (result) break;

                    Grouping.NodeCollection nc = Global.ConnHierarchy.FindAll(entry, (mediator, deleteEntry) =>
                    {
                        bool osresult = false;

                        if (mediator is DB2ConnectMediator && nodeDictionary.ContainsKey(deleteEntry.NodeName))
                        {
                            NodeCatalogEntry thatEntry = (NodeCatalogEntry)nodeDictionary[deleteEntry.NodeName];
                            if (string.Equals(mediator.Database.Trim(), deleteEntry.DatabaseAlias.Trim(), StringComparison.CurrentCultureIgnoreCase) &&
                                string.Equals(mediator.HostName.Trim(), thatEntry.HostName.Trim(), StringComparison.CurrentCultureIgnoreCase))
                            {
                                osresult = true;
                            }
                        }

                        return osresult;
                    });

                    foreach (Grouping.Node conn in nc)
                    {
                        Db.Connection db = ConnectionManager.ConnectionHierarchy.FindConnection(conn);
                        if (db != null && db.Connected)
                        {
                            result = true;
                            break;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returning to the welcome page keeps Next disabled.
        /// </summary>
        private void pageWelcome_ShowFromBack(object sender, EventArgs e)
        {
            wizard.NextEnabled = false;
        }

        /// <summary>
        /// Resets the host page and, when a remote node row is selected, prefills it from that
        /// node. For a host-level or z/OS selection, only the OS and host are copied, so a new node
        /// can be added on that host. Otherwise the port, security, node and instance are copied
        /// too. The local-instance placeholder is never used for prefill, and EndEdit pushes the
        /// text into the bound properties.
        /// </summary>
        private void pageHost_ShowFromNext(object sender, EventArgs e)
        {
            bool hostRowSelected = false;
            NodeCatalogEntry nodeEntry = getNodeEntryFromSelectedRow(out hostRowSelected);

            ConfigurationProperties properties = (ConfigurationProperties)configurationPropertiesBindingSource.Current;

            cbOperatingSystem.Text = string.Empty;
            edtHost.Text = string.Empty;
            edtPortNumber.Text = string.Empty;
            // (none) is the security choice that the node builders turn into no SECURITY clause.
            cbSecurityType.Text = @"(none)";
            edtInstanceNodeName.Text = string.Empty;
            properties.InstanceNodeName = string.Empty;
            properties.InstanceName = string.Empty;

            if (nodeEntry != null && nodeEntry.NodeName != localInstanceMsg)
            {
                cbOperatingSystem.Text = nodeEntry.OSType;
                edtHost.Text = nodeEntry.HostName;

                if (!hostRowSelected)
                {
                    edtPortNumber.Text = nodeEntry.PortNumber;
                    if (string.IsNullOrEmpty(nodeEntry.SecurityType))
                    {
                        cbSecurityType.Text = @"(none)";
                    }
                    else
                    {
                        cbSecurityType.Text = nodeEntry.SecurityType;
                    }

                    edtInstanceNodeName.Text = nodeEntry.NodeName;
                    edtInstanceName.Text = nodeEntry.RemoteInstance;

                    properties.InstanceNodeName = nodeEntry.NodeName;
                    properties.InstanceName = nodeEntry.RemoteInstance;
                }
            }

            configurationPropertiesBindingSource.EndEdit();
        }

        private void pageExport_Load(object sender, EventArgs e)
        {

        }

        #endregion Generated Code

        private void pageImport_Enter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Disposes the components container, which owns the error provider and the binding
        /// sources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the pages and controls and applies the resource layout. It binds each add-page
        /// editor's Text and EditValue to a ConfigurationProperties property through
        /// configurationPropertiesBindingSource, and attaches the page show/close handlers. Pages
        /// lists the pages as welcome, edit, import, export, host, subsystem, instance, database,
        /// ODBC and command; the close handlers choose the next page explicitly through e.Page.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClientConfigurationWizard));
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.wizard = new Controls.Wizard.Wizard();
            this.pageHost = new Controls.Wizard.WizardPage();
            this.grpTcpIpProperties = new DevExpress.XtraEditors.GroupControl();
            this.cbSecurityType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.configurationPropertiesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.label3 = new System.Windows.Forms.Label();
            this.edtPortNumber = new DevExpress.XtraEditors.TextEdit();
            this.edtHost = new DevExpress.XtraEditors.TextEdit();
            this.lblPortNumber = new System.Windows.Forms.Label();
            this.lblHost = new System.Windows.Forms.Label();
            this.cbOperatingSystem = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblOS = new System.Windows.Forms.Label();
            this.pageExport = new Controls.Wizard.WizardPage();
            this.rgExportOptions = new DevExpress.XtraEditors.RadioGroup();
            this.edtExportProfileName = new DevExpress.XtraEditors.ButtonEdit();
            this.lblExportProfileName = new System.Windows.Forms.Label();
            this.pageImport = new Controls.Wizard.WizardPage();
            this.edtProfileName = new DevExpress.XtraEditors.ButtonEdit();
            this.lblProfileName = new System.Windows.Forms.Label();
            this.memoProfile = new DevExpress.XtraEditors.MemoEdit();
            this.pageEdit = new Controls.Wizard.WizardPage();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.nodePropertiesGrid = new LivePropertyGrid();
            this.editScriptPreview = new DevExpress.XtraEditors.MemoEdit();
            this.pageWelcome = new Controls.Wizard.WizardPage();
            this.clientConfigurationPanel = new ClientConfigurationPanel();
            this.pageCommand = new Controls.Wizard.WizardPage();
            this.editor = new DevExpress.XtraEditors.MemoEdit();
            this.pageOdbc = new Controls.Wizard.WizardPage();
            this.grpOdbcOptions = new DevExpress.XtraEditors.GroupControl();
            this.edtDataSourceName = new DevExpress.XtraEditors.TextEdit();
            this.rgSourceType = new DevExpress.XtraEditors.RadioGroup();
            this.lblDataSourceName = new System.Windows.Forms.Label();
            this.chkRegisterAsOdbc = new DevExpress.XtraEditors.CheckEdit();
            this.pageDatabase = new Controls.Wizard.WizardPage();
            this.edtTargetPrincipalName = new DevExpress.XtraEditors.TextEdit();
            this.lblTargetPrincipal = new System.Windows.Forms.Label();
            this.cboAuthentication = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblDatabaseAuthentication = new System.Windows.Forms.Label();
            this.edtDatabaseComment = new DevExpress.XtraEditors.TextEdit();
            this.edtDatabaseAlias = new DevExpress.XtraEditors.TextEdit();
            this.edtDatabaseName = new DevExpress.XtraEditors.TextEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.lblDatabaseAlias = new System.Windows.Forms.Label();
            this.lblDatabaseName = new System.Windows.Forms.Label();
            this.pageInstance = new Controls.Wizard.WizardPage();
            this.edtInstanceNodeName = new DevExpress.XtraEditors.TextEdit();
            this.edtInstanceComment = new DevExpress.XtraEditors.TextEdit();
            this.edtInstanceName = new DevExpress.XtraEditors.TextEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.lblInstanceName = new System.Windows.Forms.Label();
            this.lblNodeName = new System.Windows.Forms.Label();
            this.pageDB2Subsystem = new Controls.Wizard.WizardPage();
            this.edtSubsystemDcsAlias = new DevExpress.XtraEditors.TextEdit();
            this.lblSubsytemDcsAlias = new System.Windows.Forms.Label();
            this.edtSubsystemComment = new DevExpress.XtraEditors.TextEdit();
            this.edtSubsystemDatabaseAlias = new DevExpress.XtraEditors.TextEdit();
            this.edtLocationName = new DevExpress.XtraEditors.TextEdit();
            this.lblSubsystemComment = new System.Windows.Forms.Label();
            this.lblSubsytemDatabaseAlias = new System.Windows.Forms.Label();
            this.lblLocationName = new System.Windows.Forms.Label();
            this.dcsCatalogEntryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.databaseCatalogEntryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.nodeCatalogEntryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.wizard.SuspendLayout();
            this.pageHost.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpTcpIpProperties)).BeginInit();
            this.grpTcpIpProperties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbSecurityType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.configurationPropertiesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtPortNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHost.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbOperatingSystem.Properties)).BeginInit();
            this.pageExport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rgExportOptions.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtExportProfileName.Properties)).BeginInit();
            this.pageImport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtProfileName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoProfile.Properties)).BeginInit();
            this.pageEdit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.editScriptPreview.Properties)).BeginInit();
            this.pageWelcome.SuspendLayout();
            this.pageCommand.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.editor.Properties)).BeginInit();
            this.pageOdbc.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpOdbcOptions)).BeginInit();
            this.grpOdbcOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtDataSourceName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgSourceType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRegisterAsOdbc.Properties)).BeginInit();
            this.pageDatabase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtTargetPrincipalName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboAuthentication.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDatabaseComment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDatabaseAlias.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDatabaseName.Properties)).BeginInit();
            this.pageInstance.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtInstanceNodeName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtInstanceComment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtInstanceName.Properties)).BeginInit();
            this.pageDB2Subsystem.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtSubsystemDcsAlias.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSubsystemComment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSubsystemDatabaseAlias.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLocationName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dcsCatalogEntryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.databaseCatalogEntryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nodeCatalogEntryBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // form
            // 
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.globalImageListManager.SetGlobalImages(this.toolTip, ((string[])(null)));
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // wizard
            // 
            this.wizard.Controls.Add(this.pageHost);
            this.wizard.Controls.Add(this.pageExport);
            this.wizard.Controls.Add(this.pageImport);
            this.wizard.Controls.Add(this.pageEdit);
            this.wizard.Controls.Add(this.pageWelcome);
            this.wizard.Controls.Add(this.pageCommand);
            this.wizard.Controls.Add(this.pageOdbc);
            this.wizard.Controls.Add(this.pageDatabase);
            this.wizard.Controls.Add(this.pageInstance);
            this.wizard.Controls.Add(this.pageDB2Subsystem);
            resources.ApplyResources(this.wizard, "wizard");
            this.helpTopicProvider.SetHelpFile(this.wizard, "");
            this.helpTopicProvider.SetHelpTopic(this.wizard, "Connection_Manager\\Configure_DB2_Client_Connections.htm");
            this.wizard.Name = "wizard";
            this.wizard.Pages.AddRange(new Controls.Wizard.WizardPage[] {
            this.pageWelcome,
            this.pageEdit,
            this.pageImport,
            this.pageExport,
            this.pageHost,
            this.pageDB2Subsystem,
            this.pageInstance,
            this.pageDatabase,
            this.pageOdbc,
            this.pageCommand});
            // 
            // pageHost
            // 
            this.pageHost.Controls.Add(this.grpTcpIpProperties);
            this.pageHost.Controls.Add(this.cbOperatingSystem);
            this.pageHost.Controls.Add(this.lblOS);
            resources.ApplyResources(this.pageHost, "pageHost");
            this.helpTopicProvider.SetHelpFile(this.pageHost, "");
            this.helpTopicProvider.SetHelpTopic(this.pageHost, "");
            this.pageHost.Name = "pageHost";
            this.pageHost.CloseFromNext += new Controls.Wizard.PageEventHandler(this.pageHost_CloseFromNext);
            this.pageHost.ShowFromNext += new System.EventHandler(this.pageHost_ShowFromNext);
            this.pageHost.CloseFromBack += new Controls.Wizard.PageEventHandler(this.pageHost_CloseFromBack);
            this.pageHost.ShowHelp += new System.EventHandler(this.ShowHelp);
            // 
            // grpTcpIpProperties
            // 
            resources.ApplyResources(this.grpTcpIpProperties, "grpTcpIpProperties");
            this.grpTcpIpProperties.Controls.Add(this.cbSecurityType);
            this.grpTcpIpProperties.Controls.Add(this.label3);
            this.grpTcpIpProperties.Controls.Add(this.edtPortNumber);
            this.grpTcpIpProperties.Controls.Add(this.edtHost);
            this.grpTcpIpProperties.Controls.Add(this.lblPortNumber);
            this.grpTcpIpProperties.Controls.Add(this.lblHost);
            this.helpTopicProvider.SetHelpFile(this.grpTcpIpProperties, "");
            this.helpTopicProvider.SetHelpTopic(this.grpTcpIpProperties, "");
            this.grpTcpIpProperties.Name = "grpTcpIpProperties";
            // 
            // cbSecurityType
            // 
            resources.ApplyResources(this.cbSecurityType, "cbSecurityType");
            this.cbSecurityType.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.configurationPropertiesBindingSource, "SecurityType", true));
            this.cbSecurityType.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.configurationPropertiesBindingSource, "SecurityType", true));
            this.helpTopicProvider.SetHelpFile(this.cbSecurityType, "");
            this.helpTopicProvider.SetHelpTopic(this.cbSecurityType, "");
            this.cbSecurityType.Name = "cbSecurityType";
            this.cbSecurityType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbSecurityType.Properties.Buttons"))))});
            this.cbSecurityType.Properties.Items.AddRange(new object[] {
            resources.GetString("cbSecurityType.Properties.Items"),
            resources.GetString("cbSecurityType.Properties.Items1"),
            resources.GetString("cbSecurityType.Properties.Items2")});
            this.cbSecurityType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // configurationPropertiesBindingSource
            // 
            this.configurationPropertiesBindingSource.DataSource = typeof(ConfigurationProperties);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.globalImageListManager.SetGlobalImages(this.label3, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.label3, "");
            this.helpTopicProvider.SetHelpTopic(this.label3, "");
            this.label3.Name = "label3";
            // 
            // edtPortNumber
            // 
            this.edtPortNumber.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.configurationPropertiesBindingSource, "PortNumber", true));
            this.edtPortNumber.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.configurationPropertiesBindingSource, "PortNumber", true));
            this.helpTopicProvider.SetHelpFile(this.edtPortNumber, "");
            this.helpTopicProvider.SetHelpTopic(this.edtPortNumber, "");
            resources.ApplyResources(this.edtPortNumber, "edtPortNumber");
            this.edtPortNumber.Name = "edtPortNumber";
            this.edtPortNumber.Properties.Mask.EditMask = resources.GetString("edtPortNumber.Properties.Mask.EditMask");
            this.edtPortNumber.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("edtPortNumber.Properties.Mask.MaskType")));
            // 
            // edtHost
            // 
            resources.ApplyResources(this.edtHost, "edtHost");
            this.edtHost.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.configurationPropertiesBindingSource, "HostName", true));
            this.edtHost.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.configurationPropertiesBindingSource, "HostName", true));
            this.helpTopicProvider.SetHelpFile(this.edtHost, "");
            this.helpTopicProvider.SetHelpTopic(this.edtHost, "");
            this.edtHost.Name = "edtHost";
            // 
            // lblPortNumber
            // 
            resources.ApplyResources(this.lblPortNumber, "lblPortNumber");
            this.globalImageListManager.SetGlobalImages(this.lblPortNumber, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.lblPortNumber, "");
            this.helpTopicProvider.SetHelpTopic(this.lblPortNumber, "");
            this.lblPortNumber.Name = "lblPortNumber";
            // 
            // lblHost
            // 
            resources.ApplyResources(this.lblHost, "lblHost");
            this.globalImageListManager.SetGlobalImages(this.lblHost, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.lblHost, "");
            this.helpTopicProvider.SetHelpTopic(this.lblHost, "");
            this.lblHost.Name = "lblHost";
            // 
            // cbOperatingSystem
            // 
            resources.ApplyResources(this.cbOperatingSystem, "cbOperatingSystem");
            this.cbOperatingSystem.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.configurationPropertiesBindingSource, "OperatingSystem", true));
            this.cbOperatingSystem.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.configurationPropertiesBindingSource, "OperatingSystem", true));
            this.helpTopicProvider.SetHelpFile(this.cbOperatingSystem, "");
            this.helpTopicProvider.SetHelpTopic(this.cbOperatingSystem, "");
            this.cbOperatingSystem.Name = "cbOperatingSystem";
            this.cbOperatingSystem.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbOperatingSystem.Properties.Buttons"))))});
            this.cbOperatingSystem.Properties.Items.AddRange(new object[] {
            resources.GetString("cbOperatingSystem.Properties.Items"),
            resources.GetString("cbOperatingSystem.Properties.Items1"),
            resources.GetString("cbOperatingSystem.Properties.Items2"),
            resources.GetString("cbOperatingSystem.Properties.Items3"),
            resources.GetString("cbOperatingSystem.Properties.Items4"),
            resources.GetString("cbOperatingSystem.Properties.Items5")});
            this.cbOperatingSystem.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // lblOS
            // 
            resources.ApplyResources(this.lblOS, "lblOS");
            this.globalImageListManager.SetGlobalImages(this.lblOS, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.lblOS, "");
            this.helpTopicProvider.SetHelpTopic(this.lblOS, "");
            this.lblOS.Name = "lblOS";
            // 
            // pageExport
            // 
            this.pageExport.Controls.Add(this.rgExportOptions);
            this.pageExport.Controls.Add(this.edtExportProfileName);
            this.pageExport.Controls.Add(this.lblExportProfileName);
            resources.ApplyResources(this.pageExport, "pageExport");
            this.helpTopicProvider.SetHelpFile(this.pageExport, "");
            this.helpTopicProvider.SetHelpTopic(this.pageExport, "");
            this.pageExport.Name = "pageExport";
            this.pageExport.CloseFromNext += new Controls.Wizard.PageEventHandler(this.pageExport_CloseFromNext);
            this.pageExport.CloseFromBack += new Controls.Wizard.PageEventHandler(this.pageExport_CloseFromBack);
            this.pageExport.Load += new System.EventHandler(this.pageExport_Load);
            // 
            // rgExportOptions
            // 
            resources.ApplyResources(this.rgExportOptions, "rgExportOptions");
            this.helpTopicProvider.SetHelpFile(this.rgExportOptions, "");
            this.helpTopicProvider.SetHelpTopic(this.rgExportOptions, "");
            this.rgExportOptions.Name = "rgExportOptions";
            this.rgExportOptions.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetString("rgExportOptions.Properties.Items"), resources.GetString("rgExportOptions.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetString("rgExportOptions.Properties.Items2"), resources.GetString("rgExportOptions.Properties.Items3")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetString("rgExportOptions.Properties.Items4"), resources.GetString("rgExportOptions.Properties.Items5"))});
            // 
            // edtExportProfileName
            // 
            resources.ApplyResources(this.edtExportProfileName, "edtExportProfileName");
            this.helpTopicProvider.SetHelpFile(this.edtExportProfileName, "");
            this.helpTopicProvider.SetHelpTopic(this.edtExportProfileName, "");
            this.edtExportProfileName.Name = "edtExportProfileName";
            this.edtExportProfileName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edtExportProfileName.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.edtExportProfileName_ButtonClick);
            // 
            // lblExportProfileName
            // 
            resources.ApplyResources(this.lblExportProfileName, "lblExportProfileName");
            this.globalImageListManager.SetGlobalImages(this.lblExportProfileName, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.lblExportProfileName, "");
            this.helpTopicProvider.SetHelpTopic(this.lblExportProfileName, "");
            this.lblExportProfileName.Name = "lblExportProfileName";
            // 
            // pageImport
            // 
            this.pageImport.Controls.Add(this.edtProfileName);
            this.pageImport.Controls.Add(this.lblProfileName);
            this.pageImport.Controls.Add(this.memoProfile);
            resources.ApplyResources(this.pageImport, "pageImport");
            this.helpTopicProvider.SetHelpFile(this.pageImport, "");
            this.helpTopicProvider.SetHelpTopic(this.pageImport, "");
            this.pageImport.Name = "pageImport";
            this.pageImport.CloseFromNext += new Controls.Wizard.PageEventHandler(this.pageImport_CloseFromNext);
            this.pageImport.CloseFromBack += new Controls.Wizard.PageEventHandler(this.pageImport_CloseFromBack);
            this.pageImport.ShowHelp += new System.EventHandler(this.ShowHelp);
            // 
            // edtProfileName
            // 
            resources.ApplyResources(this.edtProfileName, "edtProfileName");
            this.helpTopicProvider.SetHelpFile(this.edtProfileName, "");
            this.helpTopicProvider.SetHelpTopic(this.edtProfileName, "");
            this.edtProfileName.Name = "edtProfileName";
            this.edtProfileName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edtProfileName.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.edtProfileName_ButtonClick);
            this.edtProfileName.EditValueChanged += new System.EventHandler(this.edtProfileName_EditValueChanged);
            // 
            // lblProfileName
            // 
            resources.ApplyResources(this.lblProfileName, "lblProfileName");
            this.globalImageListManager.SetGlobalImages(this.lblProfileName, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.lblProfileName, "");
            this.helpTopicProvider.SetHelpTopic(this.lblProfileName, "");
            this.lblProfileName.Name = "lblProfileName";
            // 
            // memoProfile
            // 
            resources.ApplyResources(this.memoProfile, "memoProfile");
            this.helpTopicProvider.SetHelpFile(this.memoProfile, "");
            this.helpTopicProvider.SetHelpTopic(this.memoProfile, "");
            this.memoProfile.Name = "memoProfile";
            this.memoProfile.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("memoProfile.Properties.Appearance.Font")));
            this.memoProfile.Properties.Appearance.Options.UseFont = true;
            this.memoProfile.Properties.ReadOnly = true;
            this.memoProfile.Properties.WordWrap = false;
            // 
            // pageEdit
            // 
            this.pageEdit.Controls.Add(this.splitContainer);
            resources.ApplyResources(this.pageEdit, "pageEdit");
            this.helpTopicProvider.SetHelpFile(this.pageEdit, "");
            this.helpTopicProvider.SetHelpTopic(this.pageEdit, "");
            this.pageEdit.Name = "pageEdit";
            this.pageEdit.CloseFromNext += new Controls.Wizard.PageEventHandler(this.pageEdit_CloseFromNext);
            this.pageEdit.ShowFromNext += new System.EventHandler(this.pageEdit_ShowFromNext);
            // 
            // splitContainer
            // 
            resources.ApplyResources(this.splitContainer, "splitContainer");
            this.helpTopicProvider.SetHelpFile(this.splitContainer, "");
            this.helpTopicProvider.SetHelpTopic(this.splitContainer, "");
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.nodePropertiesGrid);
            this.helpTopicProvider.SetHelpFile(this.splitContainer.Panel1, "");
            this.helpTopicProvider.SetHelpTopic(this.splitContainer.Panel1, "");
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.editScriptPreview);
            this.helpTopicProvider.SetHelpFile(this.splitContainer.Panel2, "");
            this.helpTopicProvider.SetHelpTopic(this.splitContainer.Panel2, "");
            // 
            // nodePropertiesGrid
            // 
            resources.ApplyResources(this.nodePropertiesGrid, "nodePropertiesGrid");
            this.helpTopicProvider.SetHelpFile(this.nodePropertiesGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.nodePropertiesGrid, "");
            this.nodePropertiesGrid.Name = "nodePropertiesGrid";
            this.nodePropertiesGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.nodePropertiesGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.nodePropertiesGrid_PropertyValueChanged);
            // 
            // editScriptPreview
            // 
            resources.ApplyResources(this.editScriptPreview, "editScriptPreview");
            this.helpTopicProvider.SetHelpFile(this.editScriptPreview, "");
            this.helpTopicProvider.SetHelpTopic(this.editScriptPreview, "");
            this.editScriptPreview.Name = "editScriptPreview";
            this.editScriptPreview.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("editScriptPreview.Properties.Appearance.Font")));
            this.editScriptPreview.Properties.Appearance.Options.UseFont = true;
            // 
            // pageWelcome
            // 
            this.pageWelcome.Controls.Add(this.clientConfigurationPanel);
            resources.ApplyResources(this.pageWelcome, "pageWelcome");
            this.helpTopicProvider.SetHelpFile(this.pageWelcome, "");
            this.helpTopicProvider.SetHelpTopic(this.pageWelcome, "");
            this.pageWelcome.Name = "pageWelcome";
            this.pageWelcome.ShowFromBack += new System.EventHandler(this.pageWelcome_ShowFromBack);
            this.pageWelcome.ShowHelp += new System.EventHandler(this.ShowHelp);
            this.pageWelcome.VisibleChanged += new System.EventHandler(this.pageWelcome_VisibleChanged);
            // 
            // clientConfigurationPanel
            // 
            resources.ApplyResources(this.clientConfigurationPanel, "clientConfigurationPanel");
            this.helpTopicProvider.SetHelpFile(this.clientConfigurationPanel, "");
            this.helpTopicProvider.SetHelpTopic(this.clientConfigurationPanel, "");
            this.clientConfigurationPanel.Name = "clientConfigurationPanel";
            // 
            // pageCommand
            // 
            this.pageCommand.Controls.Add(this.editor);
            resources.ApplyResources(this.pageCommand, "pageCommand");
            this.helpTopicProvider.SetHelpFile(this.pageCommand, "");
            this.helpTopicProvider.SetHelpTopic(this.pageCommand, "");
            this.pageCommand.Name = "pageCommand";
            this.pageCommand.CloseFromNext += new Controls.Wizard.PageEventHandler(this.pageCommand_CloseFromNext);
            this.pageCommand.ShowFromNext += new System.EventHandler(this.pageCommand_ShowFromNext);
            this.pageCommand.CloseFromBack += new Controls.Wizard.PageEventHandler(this.pageCommand_CloseFromBack);
            this.pageCommand.ShowHelp += new System.EventHandler(this.ShowHelp);
            // 
            // editor
            // 
            resources.ApplyResources(this.editor, "editor");
            this.helpTopicProvider.SetHelpFile(this.editor, "");
            this.helpTopicProvider.SetHelpTopic(this.editor, "");
            this.editor.Name = "editor";
            this.editor.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("editor.Properties.Appearance.Font")));
            this.editor.Properties.Appearance.Options.UseFont = true;
            // 
            // pageOdbc
            // 
            this.pageOdbc.Controls.Add(this.grpOdbcOptions);
            this.pageOdbc.Controls.Add(this.chkRegisterAsOdbc);
            resources.ApplyResources(this.pageOdbc, "pageOdbc");
            this.helpTopicProvider.SetHelpFile(this.pageOdbc, "");
            this.helpTopicProvider.SetHelpTopic(this.pageOdbc, "");
            this.pageOdbc.Name = "pageOdbc";
            this.pageOdbc.CloseFromNext += new Controls.Wizard.PageEventHandler(this.pageOdbc_CloseFromNext);
            this.pageOdbc.ShowFromNext += new System.EventHandler(this.pageOdbc_ShowFromNext);
            this.pageOdbc.CloseFromBack += new Controls.Wizard.PageEventHandler(this.pageOdbc_CloseFromBack);
            this.pageOdbc.ShowHelp += new System.EventHandler(this.ShowHelp);
            // 
            // grpOdbcOptions
            // 
            resources.ApplyResources(this.grpOdbcOptions, "grpOdbcOptions");
            this.grpOdbcOptions.Controls.Add(this.edtDataSourceName);
            this.grpOdbcOptions.Controls.Add(this.rgSourceType);
            this.grpOdbcOptions.Controls.Add(this.lblDataSourceName);
            this.helpTopicProvider.SetHelpFile(this.grpOdbcOptions, "");
            this.helpTopicProvider.SetHelpTopic(this.grpOdbcOptions, "");
            this.grpOdbcOptions.Name = "grpOdbcOptions";
            // 
            // edtDataSourceName
            // 
            resources.ApplyResources(this.edtDataSourceName, "edtDataSourceName");
            this.helpTopicProvider.SetHelpFile(this.edtDataSourceName, "");
            this.helpTopicProvider.SetHelpTopic(this.edtDataSourceName, "");
            this.edtDataSourceName.Name = "edtDataSourceName";
            this.edtDataSourceName.Properties.Mask.EditMask = resources.GetString("edtDataSourceName.Properties.Mask.EditMask");
            this.edtDataSourceName.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("edtDataSourceName.Properties.Mask.MaskType")));
            // 
            // rgSourceType
            // 
            resources.ApplyResources(this.rgSourceType, "rgSourceType");
            this.helpTopicProvider.SetHelpFile(this.rgSourceType, "");
            this.helpTopicProvider.SetHelpTopic(this.rgSourceType, "");
            this.rgSourceType.Name = "rgSourceType";
            this.rgSourceType.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.rgSourceType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetString("rgSourceType.Properties.Items"), resources.GetString("rgSourceType.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetString("rgSourceType.Properties.Items2"), resources.GetString("rgSourceType.Properties.Items3"))});
            // 
            // lblDataSourceName
            // 
            resources.ApplyResources(this.lblDataSourceName, "lblDataSourceName");
            this.globalImageListManager.SetGlobalImages(this.lblDataSourceName, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.lblDataSourceName, "");
            this.helpTopicProvider.SetHelpTopic(this.lblDataSourceName, "");
            this.lblDataSourceName.Name = "lblDataSourceName";
            // 
            // chkRegisterAsOdbc
            // 
            this.helpTopicProvider.SetHelpFile(this.chkRegisterAsOdbc, "");
            this.helpTopicProvider.SetHelpTopic(this.chkRegisterAsOdbc, "");
            resources.ApplyResources(this.chkRegisterAsOdbc, "chkRegisterAsOdbc");
            this.chkRegisterAsOdbc.Name = "chkRegisterAsOdbc";
            this.chkRegisterAsOdbc.Properties.Caption = resources.GetString("chkRegisterAsOdbc.Properties.Caption");
            this.chkRegisterAsOdbc.CheckedChanged += new System.EventHandler(this.chkRegisterAsOdbc_CheckedChanged);
            // 
            // pageDatabase
            // 
            this.pageDatabase.Controls.Add(this.edtTargetPrincipalName);
            this.pageDatabase.Controls.Add(this.lblTargetPrincipal);
            this.pageDatabase.Controls.Add(this.cboAuthentication);
            this.pageDatabase.Controls.Add(this.lblDatabaseAuthentication);
            this.pageDatabase.Controls.Add(this.edtDatabaseComment);
            this.pageDatabase.Controls.Add(this.edtDatabaseAlias);
            this.pageDatabase.Controls.Add(this.edtDatabaseName);
            this.pageDatabase.Controls.Add(this.label2);
            this.pageDatabase.Controls.Add(this.lblDatabaseAlias);
            this.pageDatabase.Controls.Add(this.lblDatabaseName);
            resources.ApplyResources(this.pageDatabase, "pageDatabase");
            this.helpTopicProvider.SetHelpFile(this.pageDatabase, "");
            this.helpTopicProvider.SetHelpTopic(this.pageDatabase, "");
            this.pageDatabase.Name = "pageDatabase";
            this.pageDatabase.CloseFromNext += new Controls.Wizard.PageEventHandler(this.pageDatabase_CloseFromNext);
            this.pageDatabase.ShowHelp += new System.EventHandler(this.ShowHelp);
            // 
            // edtTargetPrincipalName
            // 
            resources.ApplyResources(this.edtTargetPrincipalName, "edtTargetPrincipalName");
            this.edtTargetPrincipalName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.configurationPropertiesBindingSource, "TargetPrincipalName", true));
            this.edtTargetPrincipalName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.configurationPropertiesBindingSource, "TargetPrincipalName", true));
            this.helpTopicProvider.SetHelpFile(this.edtTargetPrincipalName, "");
            this.helpTopicProvider.SetHelpTopic(this.edtTargetPrincipalName, "");
            this.edtTargetPrincipalName.Name = "edtTargetPrincipalName";
            this.edtTargetPrincipalName.Properties.Mask.EditMask = resources.GetString("edtTargetPrincipalName.Properties.Mask.EditMask");
            this.edtTargetPrincipalName.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("edtTargetPrincipalName.Properties.Mask.MaskType")));
            // 
            // lblTargetPrincipal
            // 
            resources.ApplyResources(this.lblTargetPrincipal, "lblTargetPrincipal");
            this.globalImageListManager.SetGlobalImages(this.lblTargetPrincipal, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.lblTargetPrincipal, "");
            this.helpTopicProvider.SetHelpTopic(this.lblTargetPrincipal, "");
            this.lblTargetPrincipal.Name = "lblTargetPrincipal";
            // 
            // cboAuthentication
            // 
            this.cboAuthentication.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.configurationPropertiesBindingSource, "DatabaseAuthentication", true));
            this.cboAuthentication.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.configurationPropertiesBindingSource, "DatabaseAuthentication", true));
            resources.ApplyResources(this.cboAuthentication, "cboAuthentication");
            this.helpTopicProvider.SetHelpFile(this.cboAuthentication, "");
            this.helpTopicProvider.SetHelpTopic(this.cboAuthentication, "");
            this.cboAuthentication.Name = "cboAuthentication";
            this.cboAuthentication.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cboAuthentication.Properties.Buttons"))))});
            this.cboAuthentication.Properties.Items.AddRange(new object[] {
            resources.GetString("cboAuthentication.Properties.Items"),
            resources.GetString("cboAuthentication.Properties.Items1"),
            resources.GetString("cboAuthentication.Properties.Items2"),
            resources.GetString("cboAuthentication.Properties.Items3"),
            resources.GetString("cboAuthentication.Properties.Items4"),
            resources.GetString("cboAuthentication.Properties.Items5"),
            resources.GetString("cboAuthentication.Properties.Items6"),
            resources.GetString("cboAuthentication.Properties.Items7"),
            resources.GetString("cboAuthentication.Properties.Items8"),
            resources.GetString("cboAuthentication.Properties.Items9")});
            this.cboAuthentication.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cboAuthentication.SelectedIndexChanged += new System.EventHandler(this.cboAuthentication_SelectedIndexChanged);
            // 
            // lblDatabaseAuthentication
            // 
            resources.ApplyResources(this.lblDatabaseAuthentication, "lblDatabaseAuthentication");
            this.globalImageListManager.SetGlobalImages(this.lblDatabaseAuthentication, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.lblDatabaseAuthentication, "");
            this.helpTopicProvider.SetHelpTopic(this.lblDatabaseAuthentication, "");
            this.lblDatabaseAuthentication.Name = "lblDatabaseAuthentication";
            // 
            // edtDatabaseComment
            // 
            resources.ApplyResources(this.edtDatabaseComment, "edtDatabaseComment");
            this.edtDatabaseComment.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.configurationPropertiesBindingSource, "DatabaseComment", true));
            this.edtDatabaseComment.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.configurationPropertiesBindingSource, "DatabaseComment", true));
            this.helpTopicProvider.SetHelpFile(this.edtDatabaseComment, "");
            this.helpTopicProvider.SetHelpTopic(this.edtDatabaseComment, "");
            this.edtDatabaseComment.Name = "edtDatabaseComment";
            this.edtDatabaseComment.Properties.Mask.EditMask = resources.GetString("edtDatabaseComment.Properties.Mask.EditMask");
            this.edtDatabaseComment.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("edtDatabaseComment.Properties.Mask.MaskType")));
            // 
            // edtDatabaseAlias
            // 
            resources.ApplyResources(this.edtDatabaseAlias, "edtDatabaseAlias");
            this.edtDatabaseAlias.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.configurationPropertiesBindingSource, "DatabaseAlias", true));
            this.edtDatabaseAlias.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.configurationPropertiesBindingSource, "DatabaseAlias", true));
            this.helpTopicProvider.SetHelpFile(this.edtDatabaseAlias, "");
            this.helpTopicProvider.SetHelpTopic(this.edtDatabaseAlias, "");
            this.edtDatabaseAlias.Name = "edtDatabaseAlias";
            this.edtDatabaseAlias.Properties.Mask.EditMask = resources.GetString("edtDatabaseAlias.Properties.Mask.EditMask");
            this.edtDatabaseAlias.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("edtDatabaseAlias.Properties.Mask.MaskType")));
            // 
            // edtDatabaseName
            // 
            resources.ApplyResources(this.edtDatabaseName, "edtDatabaseName");
            this.edtDatabaseName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.configurationPropertiesBindingSource, "DatabaseName", true));
            this.edtDatabaseName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.configurationPropertiesBindingSource, "DatabaseName", true));
            this.helpTopicProvider.SetHelpFile(this.edtDatabaseName, "");
            this.helpTopicProvider.SetHelpTopic(this.edtDatabaseName, "");
            this.edtDatabaseName.Name = "edtDatabaseName";
            this.edtDatabaseName.Properties.Mask.EditMask = resources.GetString("edtDatabaseName.Properties.Mask.EditMask");
            this.edtDatabaseName.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("edtDatabaseName.Properties.Mask.MaskType")));
            this.edtDatabaseName.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.edtDatabaseName_EditValueChanging);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.globalImageListManager.SetGlobalImages(this.label2, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.label2, "");
            this.helpTopicProvider.SetHelpTopic(this.label2, "");
            this.label2.Name = "label2";
            // 
            // lblDatabaseAlias
            // 
            resources.ApplyResources(this.lblDatabaseAlias, "lblDatabaseAlias");
            this.globalImageListManager.SetGlobalImages(this.lblDatabaseAlias, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.lblDatabaseAlias, "");
            this.helpTopicProvider.SetHelpTopic(this.lblDatabaseAlias, "");
            this.lblDatabaseAlias.Name = "lblDatabaseAlias";
            // 
            // lblDatabaseName
            // 
            resources.ApplyResources(this.lblDatabaseName, "lblDatabaseName");
            this.globalImageListManager.SetGlobalImages(this.lblDatabaseName, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.lblDatabaseName, "");
            this.helpTopicProvider.SetHelpTopic(this.lblDatabaseName, "");
            this.lblDatabaseName.Name = "lblDatabaseName";
            // 
            // pageInstance
            // 
            this.pageInstance.Controls.Add(this.edtInstanceNodeName);
            this.pageInstance.Controls.Add(this.edtInstanceComment);
            this.pageInstance.Controls.Add(this.edtInstanceName);
            this.pageInstance.Controls.Add(this.label1);
            this.pageInstance.Controls.Add(this.lblInstanceName);
            this.pageInstance.Controls.Add(this.lblNodeName);
            resources.ApplyResources(this.pageInstance, "pageInstance");
            this.helpTopicProvider.SetHelpFile(this.pageInstance, "");
            this.helpTopicProvider.SetHelpTopic(this.pageInstance, "");
            this.pageInstance.Name = "pageInstance";
            this.pageInstance.CloseFromNext += new Controls.Wizard.PageEventHandler(this.pageInstance_CloseFromNext);
            this.pageInstance.CloseFromBack += new Controls.Wizard.PageEventHandler(this.pageInstance_CloseFromBack);
            this.pageInstance.ShowHelp += new System.EventHandler(this.ShowHelp);
            // 
            // edtInstanceNodeName
            // 
            resources.ApplyResources(this.edtInstanceNodeName, "edtInstanceNodeName");
            this.edtInstanceNodeName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.configurationPropertiesBindingSource, "InstanceNodeName", true));
            this.edtInstanceNodeName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.configurationPropertiesBindingSource, "InstanceNodeName", true));
            this.helpTopicProvider.SetHelpFile(this.edtInstanceNodeName, "");
            this.helpTopicProvider.SetHelpTopic(this.edtInstanceNodeName, "");
            this.edtInstanceNodeName.Name = "edtInstanceNodeName";
            this.edtInstanceNodeName.Properties.Mask.EditMask = resources.GetString("edtInstanceNodeName.Properties.Mask.EditMask");
            this.edtInstanceNodeName.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("edtInstanceNodeName.Properties.Mask.MaskType")));
            // 
            // edtInstanceComment
            // 
            resources.ApplyResources(this.edtInstanceComment, "edtInstanceComment");
            this.edtInstanceComment.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.configurationPropertiesBindingSource, "InstanceComment", true));
            this.edtInstanceComment.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.configurationPropertiesBindingSource, "InstanceComment", true));
            this.helpTopicProvider.SetHelpFile(this.edtInstanceComment, "");
            this.helpTopicProvider.SetHelpTopic(this.edtInstanceComment, "");
            this.edtInstanceComment.Name = "edtInstanceComment";
            this.edtInstanceComment.Properties.Mask.EditMask = resources.GetString("edtInstanceComment.Properties.Mask.EditMask");
            this.edtInstanceComment.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("edtInstanceComment.Properties.Mask.MaskType")));
            // 
            // edtInstanceName
            // 
            resources.ApplyResources(this.edtInstanceName, "edtInstanceName");
            this.edtInstanceName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.configurationPropertiesBindingSource, "InstanceName", true));
            this.edtInstanceName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.configurationPropertiesBindingSource, "InstanceName", true));
            this.helpTopicProvider.SetHelpFile(this.edtInstanceName, "");
            this.helpTopicProvider.SetHelpTopic(this.edtInstanceName, "");
            this.edtInstanceName.Name = "edtInstanceName";
            this.edtInstanceName.Properties.Mask.EditMask = resources.GetString("edtInstanceName.Properties.Mask.EditMask");
            this.edtInstanceName.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("edtInstanceName.Properties.Mask.MaskType")));
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.globalImageListManager.SetGlobalImages(this.label1, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.label1, "");
            this.helpTopicProvider.SetHelpTopic(this.label1, "");
            this.label1.Name = "label1";
            // 
            // lblInstanceName
            // 
            resources.ApplyResources(this.lblInstanceName, "lblInstanceName");
            this.globalImageListManager.SetGlobalImages(this.lblInstanceName, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.lblInstanceName, "");
            this.helpTopicProvider.SetHelpTopic(this.lblInstanceName, "");
            this.lblInstanceName.Name = "lblInstanceName";
            // 
            // lblNodeName
            // 
            resources.ApplyResources(this.lblNodeName, "lblNodeName");
            this.globalImageListManager.SetGlobalImages(this.lblNodeName, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.lblNodeName, "");
            this.helpTopicProvider.SetHelpTopic(this.lblNodeName, "");
            this.lblNodeName.Name = "lblNodeName";
            // 
            // pageDB2Subsystem
            // 
            this.pageDB2Subsystem.Controls.Add(this.edtSubsystemDcsAlias);
            this.pageDB2Subsystem.Controls.Add(this.lblSubsytemDcsAlias);
            this.pageDB2Subsystem.Controls.Add(this.edtSubsystemComment);
            this.pageDB2Subsystem.Controls.Add(this.edtSubsystemDatabaseAlias);
            this.pageDB2Subsystem.Controls.Add(this.edtLocationName);
            this.pageDB2Subsystem.Controls.Add(this.lblSubsystemComment);
            this.pageDB2Subsystem.Controls.Add(this.lblSubsytemDatabaseAlias);
            this.pageDB2Subsystem.Controls.Add(this.lblLocationName);
            resources.ApplyResources(this.pageDB2Subsystem, "pageDB2Subsystem");
            this.helpTopicProvider.SetHelpFile(this.pageDB2Subsystem, "");
            this.helpTopicProvider.SetHelpTopic(this.pageDB2Subsystem, "");
            this.pageDB2Subsystem.Name = "pageDB2Subsystem";
            this.pageDB2Subsystem.CloseFromNext += new Controls.Wizard.PageEventHandler(this.pageDB2Subsystem_CloseFromNext);
            this.pageDB2Subsystem.ShowHelp += new System.EventHandler(this.ShowHelp);
            // 
            // edtSubsystemDcsAlias
            // 
            resources.ApplyResources(this.edtSubsystemDcsAlias, "edtSubsystemDcsAlias");
            this.edtSubsystemDcsAlias.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.configurationPropertiesBindingSource, "SubsystemDcsAlias", true));
            this.edtSubsystemDcsAlias.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.configurationPropertiesBindingSource, "SubsystemDcsAlias", true));
            this.helpTopicProvider.SetHelpFile(this.edtSubsystemDcsAlias, "");
            this.helpTopicProvider.SetHelpTopic(this.edtSubsystemDcsAlias, "");
            this.edtSubsystemDcsAlias.Name = "edtSubsystemDcsAlias";
            this.edtSubsystemDcsAlias.Properties.Mask.EditMask = resources.GetString("edtSubsystemDcsAlias.Properties.Mask.EditMask");
            this.edtSubsystemDcsAlias.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("edtSubsystemDcsAlias.Properties.Mask.MaskType")));
            // 
            // lblSubsytemDcsAlias
            // 
            resources.ApplyResources(this.lblSubsytemDcsAlias, "lblSubsytemDcsAlias");
            this.globalImageListManager.SetGlobalImages(this.lblSubsytemDcsAlias, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.lblSubsytemDcsAlias, "");
            this.helpTopicProvider.SetHelpTopic(this.lblSubsytemDcsAlias, "");
            this.lblSubsytemDcsAlias.Name = "lblSubsytemDcsAlias";
            // 
            // edtSubsystemComment
            // 
            resources.ApplyResources(this.edtSubsystemComment, "edtSubsystemComment");
            this.edtSubsystemComment.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.configurationPropertiesBindingSource, "SubsystemComment", true));
            this.edtSubsystemComment.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.configurationPropertiesBindingSource, "SubsystemComment", true));
            this.helpTopicProvider.SetHelpFile(this.edtSubsystemComment, "");
            this.helpTopicProvider.SetHelpTopic(this.edtSubsystemComment, "");
            this.edtSubsystemComment.Name = "edtSubsystemComment";
            this.edtSubsystemComment.Properties.Mask.EditMask = resources.GetString("edtSubsystemComment.Properties.Mask.EditMask");
            this.edtSubsystemComment.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("edtSubsystemComment.Properties.Mask.MaskType")));
            // 
            // edtSubsystemDatabaseAlias
            // 
            resources.ApplyResources(this.edtSubsystemDatabaseAlias, "edtSubsystemDatabaseAlias");
            this.edtSubsystemDatabaseAlias.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.configurationPropertiesBindingSource, "SubsystemDatabaseAlias", true));
            this.edtSubsystemDatabaseAlias.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.configurationPropertiesBindingSource, "SubsystemDatabaseAlias", true));
            this.helpTopicProvider.SetHelpFile(this.edtSubsystemDatabaseAlias, "");
            this.helpTopicProvider.SetHelpTopic(this.edtSubsystemDatabaseAlias, "");
            this.edtSubsystemDatabaseAlias.Name = "edtSubsystemDatabaseAlias";
            this.edtSubsystemDatabaseAlias.Properties.Mask.EditMask = resources.GetString("edtSubsystemDatabaseAlias.Properties.Mask.EditMask");
            this.edtSubsystemDatabaseAlias.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("edtSubsystemDatabaseAlias.Properties.Mask.MaskType")));
            this.edtSubsystemDatabaseAlias.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.edtSubsystemDatabaseAlias_EditValueChanging);
            // 
            // edtLocationName
            // 
            resources.ApplyResources(this.edtLocationName, "edtLocationName");
            this.edtLocationName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.configurationPropertiesBindingSource, "SubsystemLocationName", true));
            this.edtLocationName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.configurationPropertiesBindingSource, "SubsystemLocationName", true));
            this.helpTopicProvider.SetHelpFile(this.edtLocationName, "");
            this.helpTopicProvider.SetHelpTopic(this.edtLocationName, "");
            this.edtLocationName.Name = "edtLocationName";
            this.edtLocationName.Properties.Mask.EditMask = resources.GetString("edtLocationName.Properties.Mask.EditMask");
            this.edtLocationName.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("edtLocationName.Properties.Mask.MaskType")));
            this.edtLocationName.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.edtLocationName_EditValueChanging);
            // 
            // lblSubsystemComment
            // 
            resources.ApplyResources(this.lblSubsystemComment, "lblSubsystemComment");
            this.globalImageListManager.SetGlobalImages(this.lblSubsystemComment, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.lblSubsystemComment, "");
            this.helpTopicProvider.SetHelpTopic(this.lblSubsystemComment, "");
            this.lblSubsystemComment.Name = "lblSubsystemComment";
            // 
            // lblSubsytemDatabaseAlias
            // 
            resources.ApplyResources(this.lblSubsytemDatabaseAlias, "lblSubsytemDatabaseAlias");
            this.globalImageListManager.SetGlobalImages(this.lblSubsytemDatabaseAlias, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.lblSubsytemDatabaseAlias, "");
            this.helpTopicProvider.SetHelpTopic(this.lblSubsytemDatabaseAlias, "");
            this.lblSubsytemDatabaseAlias.Name = "lblSubsytemDatabaseAlias";
            // 
            // lblLocationName
            // 
            resources.ApplyResources(this.lblLocationName, "lblLocationName");
            this.globalImageListManager.SetGlobalImages(this.lblLocationName, ((string[])(null)));
            this.helpTopicProvider.SetHelpFile(this.lblLocationName, "");
            this.helpTopicProvider.SetHelpTopic(this.lblLocationName, "");
            this.lblLocationName.Name = "lblLocationName";
            // 
            // dcsCatalogEntryBindingSource
            // 
            this.dcsCatalogEntryBindingSource.DataSource = typeof(DcsCatalogEntry);
            // 
            // databaseCatalogEntryBindingSource
            // 
            this.databaseCatalogEntryBindingSource.DataSource = typeof(DatabaseCatalogEntry);
            // 
            // nodeCatalogEntryBindingSource
            // 
            this.nodeCatalogEntryBindingSource.DataSource = typeof(NodeCatalogEntry);
            // 
            // ClientConfigurationWizard
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.wizard);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "ClientConfigurationWizard";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ClientConfigurationWizard_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.wizard.ResumeLayout(false);
            this.pageHost.ResumeLayout(false);
            this.pageHost.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpTcpIpProperties)).EndInit();
            this.grpTcpIpProperties.ResumeLayout(false);
            this.grpTcpIpProperties.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbSecurityType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.configurationPropertiesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtPortNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHost.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbOperatingSystem.Properties)).EndInit();
            this.pageExport.ResumeLayout(false);
            this.pageExport.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rgExportOptions.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtExportProfileName.Properties)).EndInit();
            this.pageImport.ResumeLayout(false);
            this.pageImport.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtProfileName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoProfile.Properties)).EndInit();
            this.pageEdit.ResumeLayout(false);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.editScriptPreview.Properties)).EndInit();
            this.pageWelcome.ResumeLayout(false);
            this.pageCommand.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.editor.Properties)).EndInit();
            this.pageOdbc.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpOdbcOptions)).EndInit();
            this.grpOdbcOptions.ResumeLayout(false);
            this.grpOdbcOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtDataSourceName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgSourceType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRegisterAsOdbc.Properties)).EndInit();
            this.pageDatabase.ResumeLayout(false);
            this.pageDatabase.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtTargetPrincipalName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboAuthentication.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDatabaseComment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDatabaseAlias.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDatabaseName.Properties)).EndInit();
            this.pageInstance.ResumeLayout(false);
            this.pageInstance.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtInstanceNodeName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtInstanceComment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtInstanceName.Properties)).EndInit();
            this.pageDB2Subsystem.ResumeLayout(false);
            this.pageDB2Subsystem.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtSubsystemDcsAlias.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSubsystemComment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSubsystemDatabaseAlias.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLocationName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dcsCatalogEntryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.databaseCatalogEntryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nodeCatalogEntryBindingSource)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
