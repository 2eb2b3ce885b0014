/*
 * Prepares the process to use one installed DB2 client and acts as the DB2 connection provider.
 * Initialize runs as a startup step through DB2ProviderInit and again before each connection is
 * created. It picks a client (the default installation, the user's stored choice, a prompt, or
 * under unit testing the first supported client), saves the original PATH in InitialPath and calls
 * SetDB2Environment. SetDB2Environment points PATH, DB2PATH, LIB and related variables at that
 * client and empties the temp folder. The other members build connection strings, TRL text,
 * connection panels and sub-providers from a DB2ConnectMediator, and choose forms by
 * DB2Utils.ActiveDB2Interface.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Quest.Toad.ConnectionManager;
using Quest.Toad.DB2.ProviderCommon;
using Quest.Toad.Db;
using Quest.Toad.ETL;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Loading;
using Quest.Toad.Map;
using Quest.Toad.SupportBundle;
using Quest.Toad.Util;
using Quest.Toad.WebBrowser;
using IBM.Data.DB2;
using DevExpress.XtraEditors;
using DevExpress.Utils;

namespace Quest.Toad.DB2
{
    public sealed class DB2Provider : Provider
    {
        /// <summary>
        /// Cached disclaimer text, built on the first read of AboutBoxDisclaimer.
        /// </summary>
        private static string aboutBoxDisclaimer;

        /// <summary>
        /// Makes Initialize run one thread at a time; InitialPath, checked inside the lock, marks a
        /// pass that has already finished.
        /// </summary>
        private static readonly object initialPathLock = new object();
        /// <summary>
        /// PATH as it was before any DB2 folders were added. SetDB2Environment rebuilds PATH from
        /// it, and it is set only when an Initialize pass succeeds.
        /// </summary>
        public static string InitialPath;
        /// <summary>
        /// Created, or emptied of its files, at the end of every SetDB2Environment call.
        /// </summary>
        public static string TempFileDirectory = Global.ApplicationDataDirectory + "\\Data\\DB2Temp";
        public const string DefaultPort = "523";
        public const string DB2_TYPE = "DB2";
        public const string DB2ZOS_TYPE = "DB2ZOS";
        public const string LOGMODULE = "DB2PROVIDER";

        /// <summary>
        /// Points the process environment at the installation in db2Path and can load the DB2 data
        /// provider assembly. db2Path needs a trailing separator, because BIN and FUNCTION are
        /// appended directly, e.g. C:\DB2\ gives C:\DB2\BIN;C:\DB2\FUNCTION;&lt;InitialPath&gt;.
        /// Ends by making sure the Data and temp folders exist.
        /// </summary>
        public static void SetDB2Environment(string db2Path, string defaultInstance, bool loadProvider)
        {
            // Runs before any variable changes; every failure to kill one of those processes is
            // ignored.
            KillAllCLPProcesses();
            try
            {
                var envText = Global.GetString("{0} Establishing DB2 environment, Current Variables: \r\nPATH = {1}\r\nDB2PATH = {2}\r\nDB2TEMPDIR = {3}\r\nDB2INSTANCE = {4}\r\nLIB = {5}");
                DebugLogging.Debug("SetDB2Environment",
                                   string.Format(envText, Global.GetString("BEFORE"), Environment.GetEnvironmentVariable("PATH"),
                                                 Environment.GetEnvironmentVariable("DB2PATH"), Environment.GetEnvironmentVariable("DB2TEMPDIR"),
                                                 Environment.GetEnvironmentVariable("DB2INSTANCE"), Environment.GetEnvironmentVariable("LIB")));

                // Built from InitialPath and not from the current PATH, so a second call for
                // another client replaces the earlier DB2 folders instead of adding to them.
                var path = string.Format(@"{0}BIN;{0}FUNCTION;{1}", db2Path, InitialPath);
                Environment.SetEnvironmentVariable("PATH", path);
                Environment.SetEnvironmentVariable("DB2PATH", db2Path);
                Environment.SetEnvironmentVariable("DB2TEMPDIR", db2Path);
                Environment.SetEnvironmentVariable("DB2INSTANCE", defaultInstance);
                // Unlike PATH, LIB keeps its current value and gets the installation's LIB folder
                // put in front of it.
                var lib = Environment.GetEnvironmentVariable("LIB");
                lib = string.Format(@"{0}\LIB;{1}", db2Path, lib);
                Environment.SetEnvironmentVariable("LIB", lib);

                DebugLogging.Debug("SetDB2Environment",
                                   string.Format(envText, Global.GetString("AFTER"), Environment.GetEnvironmentVariable("PATH"),
                                                 Environment.GetEnvironmentVariable("DB2PATH"), Environment.GetEnvironmentVariable("DB2TEMPDIR"),
                                                 Environment.GetEnvironmentVariable("DB2INSTANCE"), Environment.GetEnvironmentVariable("LIB")));

                // Set after the second log entry, so it is not among the logged values.
                Environment.SetEnvironmentVariable("DB2NMP_STATIC_LATCH", "1");

                var db2Bin = Path.Combine(db2Path, "BIN");
                // Makes BIN the process working directory, which also changes how any later
                // relative path in the process resolves.
                Environment.CurrentDirectory = db2Bin;

                if (loadProvider)
                {
                    string dllFolder = null;
                    // A 32-bit process on 64-bit Windows uses netf40_32 if that folder exists; in
                    // every other case, or if it is missing, netf40 is used.
                    if (DB2Utils.OS_64_BIT && !DB2Utils.TOAD_64_BIT)
                    {
                        dllFolder = Path.Combine(db2Bin, "netf40_32");
                        if (!Directory.Exists(dllFolder))
                        {
                            dllFolder = null;
                        }
                    }

                    if (string.IsNullOrEmpty(dllFolder))
                    {
                        dllFolder = Path.Combine(db2Bin, "netf40");
                    }

                    // Directory.GetFiles throws DirectoryNotFoundException when the chosen folder
                    // is missing, which the general catch below handles.
                    List<string> files = new List<string>(Directory.GetFiles(dllFolder, "IBM.Data.DB2.dll"));

                    //It's possible to have multple versions in the folder, use the most recent
                    if (files.Count >= 1)
                    {
                        // Sort ascending
                        files.Sort();
                        // Loads the last path left by the ascending sort, using Assembly.LoadFrom.
                        Assembly assemblies = Assembly.LoadFrom(files[files.Count - 1]);
                    }
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                // A permission error shows a message and ends the process with exit code 10, so
                // the folder setup below is never reached.
                var msg = string.Format(Global.GetString(@"Your current security settings caused the following error - {0}.Please check your settings and try again."), ex.Message);
                MessageBox.Show(msg, Global.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(10);
            }
            catch (Exception ex)
            {
                // Any other error ends the process with exit code 11. The one exception is a
                // DirectoryNotFoundException inside the analysts app, which is swallowed so
                // execution goes on to the folder setup.
                if (!MapValidation.IsAnalystsApp() || !(ex is DirectoryNotFoundException))
                {
                    var msg = string.Format(Global.GetString("The following error was encountered attempting to establish the DB2 environment - {0}."), ex.Message);
                    MessageBox.Show(msg, Global.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Environment.Exit(11);
                }
            }


            //always create a Data folder.  It might not exist during a fresh install
            if (!Directory.Exists(Global.ApplicationDataDirectory + "\\Data"))
            {
                // Reached whenever the process was not exited above, even if the environment setup
                // failed.
                Directory.CreateDirectory(Global.ApplicationDataDirectory + "\\Data");
            }

            // Delete all the preloadeds and re-create them
            if (!Directory.Exists(TempFileDirectory))
                Directory.CreateDirectory(TempFileDirectory);
            else
            {
                // Only files directly in the temp folder are deleted; subfolders stay, and a file
                // that cannot be deleted (for example one still in use) is skipped without notice.
                foreach (var file in Directory.GetFiles(TempFileDirectory))
                {
                    try { File.Delete(file); }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Kills every process found under the CLP image name; a process that has already exited or
        /// refuses to die is ignored.
        /// </summary>
        private static void KillAllCLPProcesses()
        {
            var processList = Process.GetProcessesByName("ToadDB2CLP");
            foreach (var proc in processList)
            {
                try
                {
                    proc.Kill();
                }
                catch { }
            }
        }

        /// <summary>
        /// Chooses which DB2 client the process uses and sets up the environment for it, returning
        /// at once if InitialPath is already set. One of three branches runs, for no default
        /// installation, only a Data Server Driver package, or a full Data Server Client. A stored
        /// user choice that is supported is kept, a missing or unsupported one leads to a prompt,
        /// and when there is no stored choice the default is stored. A failed prompt skips
        /// environment setup and queues an error notice.
        /// </summary>
        public static void Initialize()
        {
            ClientInfo defaultDb2Client;
            ClientInfo userSelectedDscClient;
            ClientInfo userSelectedDsdClient;

            bool fail = false;

            // We have an asynchronous call that must wait for main UI thread to be initialized
            if (Thread.CurrentThread.Name != "Toad UI Thread" && Thread.CurrentThread.Name != null && Thread.CurrentThread.Name.StartsWith("Context"))
            {
                // Polls every 10 ms with no timeout until the main form exists and has been
                // created.
                while (Global.MainForm == null || !Global.MainForm.Created)
                {
                    Thread.Sleep(10);
                }
            }

            lock (initialPathLock)
            {
                // InitialPath is set only after a pass without failure, so a failed selection is
                // tried again on the next call, such as the one in CreateProviderConnection.
                if (!string.IsNullOrEmpty(InitialPath)) return;

                ClientInfo defaultDb2Dsd;
                // Either output may be null; which of them is null picks the branch below.
                DB2Utils.GetDefaultDB2Installation(out defaultDb2Client, out defaultDb2Dsd);

                // A stored choice that is non-null but has an empty Path takes the "did not find
                // your selected client" branch further down.
                userSelectedDscClient = DB2Utils.GetUserSelectedClient(DB2InstallationType.DataServerClient);
                userSelectedDsdClient = DB2Utils.GetUserSelectedClient(DB2InstallationType.DataServerDriverPackage);

                #region
                if ((defaultDb2Client == null) && (defaultDb2Dsd == null))
                // Case where DB2 is NOT installed for the current user's #1 priority interface
                {
                    if (!Global.UnitTesting)
                    {
                        if (!MapValidation.IsAnalystsApp())
                        {
                            // With ShowAllClients the user is asked to pick any supported client.
                            // Otherwise only an error notice is queued on the UI thread and fail
                            // stays false, so this pass still counts as done.
                            if (DB2Utils.ShowAllClients())
                                fail = PromptOnUiThread(ref defaultDb2Client,
                                    "Toad did not find a supported default DB2 client, and no DB2 client has been selected in Toad. Select a DB2 client and restart:");
                            else
                                Global.BeginInvoke(delegate
                                {
                                    ConfirmationForm.Show(ConfirmationButtons.OK, Global.GetString("Toad for DB2"), DB2Utils.GetClientError(),
                                        "Click here to visit our knowledge base to get more info on this error",
                                        ToadResolver.ResolveLink("db2clientkb"));
                                });
                        }

                    }
                    else
                    {
                        // Under unit testing the first supported client is stored without a
                        // prompt.
                        fail = AutoSelectClientForSmokeTest();
                    }

                    // With no default installation there is no version to report, so the failure
                    // notice below uses the generic wording.
                    DB2Utils.SupportedDB2ClientVersion = null;
                }
                else if ((defaultDb2Client == null) && (defaultDb2Dsd != null)) // Case where the DSD is installed for the current user's #1 priority interface
                {
                    // Kept so the failure notice can name the expected version, formatted by
                    // ToString(3) as major.minor.build, e.g. 11.5.8.
                    DB2Utils.SupportedDB2ClientVersion = defaultDb2Dsd.Version;

                    var autoSelectMessageToUser = Global.GetString("Toad has auto-selected the default DB2 Data Server Driver client interface {0}.",
                        defaultDb2Dsd.Db2CopyName);
                    if (Global.UnitTesting)
                    {
                        // Unit tests set the active interface directly and skip stored choices and
                        // prompts.
                        DB2Utils.ActiveDB2Interface = defaultDb2Dsd;
                        Console.WriteLine(autoSelectMessageToUser);
                    }
                    else
                    {
                        if (userSelectedDsdClient == null)
                        {
                            // With no stored driver-package choice, the default becomes the stored
                            // choice and a notice is queued for the UI thread, except in the
                            // analysts app.
                            DB2Utils.SetToadLastUsedDb2Client(defaultDb2Dsd);

                            if (!MapValidation.IsAnalystsApp())
                            {
                                Global.BeginInvoke(delegate
                                {
                                    ConfirmationForm.Show(ConfirmationButtons.OK, Global.GetString("Toad"),
                                        autoSelectMessageToUser);
                                });
                            }
                        }
                        else if (!string.IsNullOrEmpty(userSelectedDsdClient.Path))
                        {
                            // An unsupported stored choice leads to a prompt (or an automatic pick
                            // in tests); a supported one is stored again as the last used client.
                            if (!DB2Utils.ClientIsSupported(userSelectedDsdClient))
                            {
                                if (!Global.UnitTesting)
                                {
                                    fail = PromptOnUiThread(ref userSelectedDscClient,
                                        "The user selected client version does not match the default DB2 client version. Toad can work with any of these listed clients:");
                                }
                                else
                                {
                                    fail = AutoSelectClientForSmokeTest();
                                }
                            }
                            else
                            {
                                DB2Utils.SetToadLastUsedDb2Client(userSelectedDsdClient);
                            }
                        }
                        else
                        {
                            if (!Global.UnitTesting)
                            {
                                // The stored choice has no Path, so the user is asked to pick
                                // again.
                                fail = PromptOnUiThread(ref userSelectedDsdClient,
                                    "Toad did not find your selected DB2 client.  Toad can work with any of these listed clients:");
                            }
                            else
                            {
                                fail = AutoSelectClientForSmokeTest();
                            }
                        }
                    }
                }
                else
                // The DB2 client is installed for the current user's #1 priority interface (most common)
                {
                    // Same steps as the driver-package branch, but with the Data Server Client
                    // default and the user's Data Server Client choice.
                    DB2Utils.SupportedDB2ClientVersion = defaultDb2Client.Version;

                    var autoSelectMessageToUser = Global.GetString("Toad has auto-selected the default DB2 Data Server Client {0}.",
                        defaultDb2Client.Db2CopyName);
                    if (Global.UnitTesting)
                    {
                        DB2Utils.ActiveDB2Interface = defaultDb2Client;
                        Console.WriteLine(autoSelectMessageToUser);
                    }
                    else
                    {
                        if (userSelectedDscClient == null)
                        {
                            DB2Utils.SetToadLastUsedDb2Client(defaultDb2Client);
                            if (!MapValidation.IsAnalystsApp())
                            {
                                Global.BeginInvoke(delegate
                                {
                                    ConfirmationForm.Show(ConfirmationButtons.OK, Global.GetString("Toad"),
                                        autoSelectMessageToUser);
                                });
                            }
                        }
                        else if (!string.IsNullOrEmpty(userSelectedDscClient.Path))
                        {
                            if (!DB2Utils.ClientIsSupported(userSelectedDscClient))
                            {
                                if (!Global.UnitTesting)
                                {
                                    fail = PromptOnUiThread(ref userSelectedDscClient,
                                        "The user selected client version does not match the default DB2 client version. Toad can work with any of these listed clients:");
                                }
                                else
                                {
                                    fail = AutoSelectClientForSmokeTest();
                                }
                            }
                            else
                            {
                                DB2Utils.SetToadLastUsedDb2Client(userSelectedDscClient);
                            }
                        }
                        else
                        {
                            if (!Global.UnitTesting)
                            {
                                fail = PromptOnUiThread(ref userSelectedDscClient,
                                    "Toad did not find your selected DB2 client.  Toad can work with any of these listed clients:");
                            }
                            else
                            {
                                fail = AutoSelectClientForSmokeTest();
                            }
                        }
                    }
                }
                #endregion

                // Only attempt initialization if there isn't a failure
                if (!fail)
                {
                    // Read before SetDB2Environment puts DB2 folders in front of it; once set,
                    // later calls return early.
                    InitialPath = Environment.GetEnvironmentVariable("PATH");
                    // If no interface became active, for example after the notice-only path, no
                    // environment is set up, yet the pass still counts as done.
                    if (DB2Utils.ActiveDB2Interface != null)
                    {
                        SetDB2Environment(DB2Utils.ActiveDB2Interface.Path, DB2Utils.ActiveDB2Interface.Instance, false);
                    }
                }
                else // No successful case above
                {
                    // The version-specific notice is used only when a default installation
                    // supplied a version.
                    if (DB2Utils.SupportedDB2ClientVersion != null)
                    {
                        string msg = Global.GetString(
                            "Toad did not find an IBM DB2 client interface. Toad can work with clients of version {0}.",
                            DB2Utils.SupportedDB2ClientVersion.ToString(3));
                        Global.BeginInvoke(delegate
                        {
                            ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Error, Global.GetString("Toad"),
                                 msg, null, null,
                                "Click here to visit our knowledge base to get more info on this error",
                                ToadResolver.ResolveLink("db2clientkb"));
                        });
                    }
                    else
                    {
                        Global.BeginInvoke(delegate
                        {
                            ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Error, Global.GetString("Toad"),
                                Global.GetString(
                                    "Toad did not find an IBM DB2 client. Toad requires a DB2 client to access DB2."),
                                null, null,
                                "Click here to visit our knowledge base to get more info on this error",
                                ToadResolver.ResolveLink("db2clientkb"));
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Runs PromptForUsableClient on the UI thread and waits for its result.
        /// </summary>
        private static bool PromptOnUiThread(ref ClientInfo client, string message)
        {
            // With no main form, or when already on the UI thread, the prompt runs directly; any
            // other thread marshals it through Control.Invoke and blocks until the dialog closes.
            var form = Global.MainForm;
            if (form == null || !form.InvokeRequired)
                return PromptForUsableClient(ref client, message);
            // A lambda cannot capture a ref parameter, so the value is copied to a local, passed
            // by ref inside the delegate, and copied back after Invoke returns.
            var chosen = client;
            var result = (bool)form.Invoke(new Func<bool>(() => PromptForUsableClient(ref chosen, message)));
            client = chosen;
            return result;
        }

        #region PromptForUsableClient
        /// <summary>
        /// Returns true (failure) when there is no supported client or the dialog is not confirmed.
        /// On confirmation the selection is stored as last used. A null client passed in receives
        /// the selection, and a null selection then counts as failure; a non-null client passed in
        /// is left unchanged.
        /// </summary>
        private static bool PromptForUsableClient(ref ClientInfo client, string message)
        // This displays the list of installed DB2 Data Server Drivers and Clients, and allows
        // the user to select one of them.
        // Upon successful selection, the selected client is set as the LastUsedDB2Client
        {
            bool fail = true;

            List<ClientInfo> dataServerClients;

            dataServerClients = DB2Utils.GetSupportedDB2Clients();

            if (dataServerClients.Count > 0)
            {
                var clientChooser = new ComboBoxEdit();
                // The ClientInfo objects go in as they are, so their ToString gives the list text
                // and SelectedItem casts back to ClientInfo.
                clientChooser.Properties.Items.AddRange(dataServerClients);
                clientChooser.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;

                LabelControl clientLabel = new LabelControl();
                clientLabel.Text = Global.GetString("DB2 Client: ");
                clientLabel.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
                clientLabel.Appearance.TextOptions.VAlignment = VertAlignment.Center;

                Panel pnl = new Panel();
                // The panel is the combo's height plus 2 pixels; with the label docked Left and
                // the combo docked Fill, the two sit in one row.
                pnl.Height = clientChooser.Height + 2;
                pnl.Controls.Add(clientChooser);
                pnl.Controls.Add(clientLabel);

                clientLabel.Dock = DockStyle.Left;
                clientChooser.Dock = DockStyle.Fill;

                if (
                    ConfirmationForm.Show(message,
                                          new ConfParam[]
                                          {
                                              new ConfButtons(new string[] {"Use Selected Client", "Cancel"}),
                                              new ConfIcon(SystemIcons.Warning),
                                              new ConfCaption(Global.GetString("Toad")),
                                              new ConfExtra(pnl)
                                          }) == DialogResult.OK)
                {
                    // SelectedItem is null if nothing was picked, and it is passed on unchanged.
                    DB2Utils.SetToadLastUsedDb2Client(clientChooser.SelectedItem as ClientInfo);
                    fail = false;

                    var selectedClient = clientChooser.SelectedItem as ClientInfo;

                    if (client == null)
                    {
                        if (selectedClient != null)
                            client = selectedClient;
                        else
                        {
                            fail = true;
                        }
                    }
                }
            }

            return fail;
        }
        #endregion

        private static bool AutoSelectClientForSmokeTest()
        // This checks if a client is selected.
        // If there's no selected client, it auto-selects a client [all clients are shown]
        {
            bool fail = true;

            List<ClientInfo> dataServerClients;

            dataServerClients = DB2Utils.GetSupportedDB2Clients();

            if (dataServerClients.Count > 0)
            {
                DB2Utils.SetToadLastUsedDb2Client(dataServerClients[0]);
                Console.WriteLine("No DB2 client was set. Automatically set client: " + dataServerClients[0]);
                fail = false;
            }

            return fail;
        }

        public override int ImageIndex
        {
            get
            {
                // The image index returned depends on whether the host is the DB2 app.
                if (MapValidation.IsDB2App())
                {
                    return 192;
                }
                return 353;
            }
        }

        public override int ImageOverlayIndex
        {
            get { return 530; }
        }

        public override string Scheme
        {
            get { return "db2"; }
        }

        public override string Type
        {
            get { return DB2_TYPE; }
        }

        /// <summary>
        /// Yields the base sub-providers first, then, outside the DB2 app, one more sub-provider of
        /// type DB2ZOS.
        /// </summary>
        public override IEnumerable<IProvider> GetSubProviders()
        {
            foreach (var sub in base.GetSubProviders())
            {
                yield return sub;
            }
            if (!MapValidation.IsDB2App())
            {
                yield return new SubProviderBase(this, DB2ZOS_TYPE)
                {
                    DisplayName = "IBM DB2 z/OS",
                    ImageIndex = 354,
                    ImageOverlayIndex = 933
                };
            }
        }

        protected override Connection
            CreateProviderConnection(ConnectMediator mediator)
        {
            // Runs Initialize before each connection, so a selection that failed at startup is
            // tried again; after a successful pass it returns at once.
            Initialize();

            var facility = FacilityFactory.GetFacility("Database:DB2/Connection:DB2");
            var implementationType = facility.ImplementationType;
            // The registered type must have a public constructor with exactly the parameters
            // (DB2Provider, DB2ConnectMediator), because GetConstructor matches those types.
            var constructor = implementationType.GetConstructor(new Type[] { GetType(), ConnectMediatorType });
            return (Connection)constructor.Invoke(new object[] { this, mediator });
        }

        public override ConnectMediator ConnectStringToMediator(string connectString)
        {
            throw new Exception("This method not implemented");
        }

        /// <summary>
        /// Builds a DB2 connection string from a mediator that must be a DB2ConnectMediator. A
        /// custom string is returned unchanged. Windows authentication builds the string by hand.
        /// Otherwise DB2ConnectionStringBuilder is used, with a hand-built fallback.
        /// </summary>
        public override string ConnectString(ConnectMediator mediator)
        {
            //This implementation used in connectToEntityForm to parse the DB2 connection string

            var med = mediator as DB2ConnectMediator;
            //"uid=;pwd=;database=SAMPLE;IsolationLevel=RepeatableRead"
            IsolationLevel isoLevel = DB2Utils.GetMediatorLevel(med.IsolationLevel);

            // In every branch an Unspecified isolation level leaves out the IsolationLevel key.
            string conn = string.Empty;

            if (med.DB2ConnectionMethod == DB2ConnectionMethod.CustomDefinedConnString)
            {
                return med.CustomConnectionString;
            }
            else if (med.WindowsAuthentication)
            {
                if (med.DB2ConnectionType == DB2InstallationType.DataServerDriverPackage)
                {
                    // The password and then the user id are put in front when present, e.g. "UID
                    // =u;Password=p;Server=h;Database=d;Connection Timeout=30".
                    conn = "Server=" + med.HostName
                    + ";Database=" + med.Database
                    + ";Connection Timeout=" + Global.Settings.ConnectionTimeout
                    + (isoLevel == IsolationLevel.Unspecified ? "" : ";IsolationLevel=" + isoLevel);

                    if (!string.IsNullOrWhiteSpace(Encryption.Decrypt(med.Password)))
                    {
                        conn = "Password=" + Encryption.Decrypt(med.Password) + ";" + conn;
                    }
                    if (!string.IsNullOrWhiteSpace(med.UserName))
                    {
                        conn = "UID =" + med.UserName + ";" + conn;
                    }
                }
                else
                {
                    // Full client with Windows authentication: empty UID and Password keys and no
                    // Server key.
                    conn = "UID=;Password=;Database=" + med.Database
                    + ";Connection Timeout=" + Global.Settings.ConnectionTimeout
                    + (isoLevel == IsolationLevel.Unspecified ? "" : ";IsolationLevel=" + isoLevel);
                }
            }
            else
            {
                //Build the connection string every iteration in case one fails
                for (var ii = 0; ii < 2; ii++)
                {
                    // The builder is rebuilt up to two times, and the loop stops as soon as it
                    // yields a non-empty string; pooling is always off here.
                    DB2ConnectionStringBuilder builder = new DB2ConnectionStringBuilder()
                    {
                        Database = med.Database,
                        Connect_Timeout = Global.Settings.ConnectionTimeout,
                        Pooling = false,
                    };
                    if (!string.IsNullOrWhiteSpace(med.UserName))
                    {
                        builder.UserID = med.UserName;
                    }
                    if (!string.IsNullOrWhiteSpace(Encryption.Decrypt(med.Password)))
                    {
                        builder.Password = Encryption.Decrypt(med.Password);
                    }
                    // Only the driver package gets a Server key; for the full client the string
                    // has database, credentials, timeout and isolation only.
                    if (med.DB2ConnectionType == DB2InstallationType.DataServerDriverPackage)
                    {
                        builder.Server = med.HostName;
                    }
                    if (isoLevel != IsolationLevel.Unspecified)
                    {
                        builder.IsolationLevel = isoLevel.ToString();
                    }

                    conn = builder.ConnectionString;

                    if (!string.IsNullOrEmpty(conn))
                    {
                        break;
                    }
                }

                // Hand-built fallback for when the builder gave an empty string both times; it
                // uses the key names User ID and Connect Timeout and keeps pooling off.
                if (string.IsNullOrEmpty(conn))
                {
                    if (med.DB2ConnectionType == DB2InstallationType.DataServerDriverPackage)
                    {
                        conn = "Server=" + med.HostName
                            + ";Database =" + med.Database
                            + ";Pooling=False;Connect Timeout=" + Global.Settings.ConnectionTimeout
                            + (isoLevel == IsolationLevel.Unspecified ? "" : ";IsolationLevel=" + isoLevel);

                        if (!string.IsNullOrWhiteSpace(med.Password))
                        {
                            conn = "Password=" + Encryption.Decrypt(med.Password) + ";" + conn;
                        }
                        if (!string.IsNullOrWhiteSpace(med.UserName))
                        {
                            conn = "User ID=" + med.UserName + ";" + conn;
                        }
                    }
                    else
                    {
                        // The full-client fallback always writes User ID and Password keys, left
                        // empty when the values are null.
                        conn = "Database=" + med.Database
                            + ";User ID=" + ((med.UserName ?? string.Empty))
                            + ";Password=" + ((med.Password != null) ? Encryption.Decrypt(med.Password) : string.Empty)
                            + ";Pooling=False;Connect Timeout=" + Global.Settings.ConnectionTimeout
                            + (isoLevel == IsolationLevel.Unspecified ? "" : ";IsolationLevel=" + isoLevel);
                    }
                }
            }

            return conn;
        }

        public override BaseConnectionPropertiesPanel CreateConnectionPanel(IProvider subProvider)
        {
            // Picks the panel from the active installation type: DB2ConnectionControl when no
            // client is active, a switch control for the Data Server Client, a free-form control
            // for the driver package, and null for any other type.
            if (DB2Utils.ActiveDB2Interface == null)
            {
                DebugLogging.Debug(LOGMODULE, "DB2Utils.ActiveDB2Interface == null");
                return new DB2ConnectionControl();
            }

            if (DB2Utils.ActiveDB2Interface.InstallationType == DB2InstallationType.DataServerClient)
            {
                // return the only control that can connect to a DB2 Server. 
                return new DB2ConnectionControlSwitch();
            }
            else if (DB2Utils.ActiveDB2Interface.InstallationType == DB2InstallationType.DataServerDriverPackage)
            {
                return new DB2ConnectionControlFreeForm();
            }
            else
            {
                DebugLogging.Debug(LOGMODULE, "DB2 provider does not support a Connection control for {0}", DB2Utils.ActiveDB2Interface.InstallationType.ToString());
                return null;
            }

        }

        public override string DisplayName
        {
            get
            {
                if (MapValidation.IsDB2App())
                {
                    return DB2_TYPE;
                }
                return "IBM DB2 LUW";
            }
        }

        public override string Trl(ConnectMediator connOptions)
        {
            // connOptions must be a DB2ConnectMediator. With the driver package the database is
            // qualified by host (SAMPLE on host db1 gives SAMPLE/db1); otherwise only SAMPLE is
            // used.
            var connECMediator = connOptions as DB2ConnectMediator;
            DB2TrlParser trlParser = new DB2TrlParser();
            if ((DB2Utils.ActiveDB2Interface != null) && (DB2Utils.ActiveDB2Interface.InstallationType == DB2InstallationType.DataServerDriverPackage))
            {
                trlParser.User = connECMediator.UserName;
                trlParser.Database = connECMediator.Database + "/" + connECMediator.HostName;
            }
            else
            {
                trlParser.User = connECMediator.UserName;
                trlParser.Database = connECMediator.Database;
            }
            return trlParser.Trl;
        }

        public override Type ConnectMediatorType
        {
            get { return typeof(DB2ConnectMediator); }
        }

        public override string AboutBoxDisclaimer
        {
            get
            {
                if (string.IsNullOrEmpty(aboutBoxDisclaimer))
                {
                    string line1 = Global.GetString(@"Contains IBM{0} DB2{0} Connect Personal Edition license file" + "\n" + "{1} Copyright IBM Corporation 2006  All Rights Reserved.", "®", "©");
                    string line2 = Global.GetString(@"Contains Debug class files for IBM{0} DB2{0} software" + "\n" + "{1} Copyright IBM Corporation 2006, 2007  All Rights Reserved.", "®", "©");
                    aboutBoxDisclaimer = line1 + "\n" + line2;
                }
                return aboutBoxDisclaimer;
            }
        }

        #region IETLProfile Members
        public override IETLFactory GetETLFactory()
        {
            // Returns the Instance of the facility registered for the DB2 profiler factory, cast
            // to IETLFactory.
            var facility = FacilityFactory.GetFacility("Database:DB2/ProfilerFactory:DB2");
            return (IETLFactory)facility.Instance;
        }
        #endregion
    }

    /// <summary>
    /// Registers Initialize as a database-initialization step with the assembly loader, so client
    /// selection runs during startup.
    /// </summary>
    internal sealed class DB2ProviderInit : IAssemblyInit
    {
        public InitSteps GetInitializationSteps
        {
            get
            {
                InitSteps steps = new InitSteps(new IInitStep[] {
                    new InitStep(InitPriority.DatabaseInitialization, DB2Provider.Initialize)
                });

                return steps;
            }
        }
    }
}
