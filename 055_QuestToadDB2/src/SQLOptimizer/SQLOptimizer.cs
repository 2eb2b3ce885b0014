/*
 * Hands the SQL from the active editor, together with the current DB2 connection's credentials, to
 * an external SQL optimizer for DB2 LUW or z/OS. The public entry points read the editor's SQL,
 * detect an install through a registry key whose default value must name an existing file, append
 * the statement terminator, and ask the user to confirm. The private launchers then write a
 * command file into the provider's temp directory and open it through the shell. Each launcher
 * encrypts the password with Windows DPAPI, using per-user entropy kept under HKCU. A separate
 * launch path instead loads a native library and calls it through delegates, caching one handle
 * per database and user pair in a static dictionary.
 */
using System;
using System.Windows.Forms;
using Quest.Toad.Notification;
using System.Runtime.InteropServices;
using Quest.Toad.Util;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Xml.Serialization;
using System.IO;
using System.Data.Common;
using Quest.Toad.Db;
using Quest.Toad.Gui.HostInf;
using Microsoft.Win32;
using System.Security.Cryptography;
using Quest.Toad.BaseForms;
using Quest.Toad.Gui.Confirmations;
using System.Collections.Generic;
using Quest.Toad.WebBrowser;
using Quest.Toad.DB2.ProviderCommon;
using Quest.Toad.Editor;

namespace Quest.Toad.DB2.SQLOptimizer
{
    /// <summary>
    /// Static-only helper. Every member is static, so the loaded library handle, the wakeup
    /// delegate and the instance cache are shared by every caller in the process.
    /// </summary>
    public sealed class SQLOptimizer
    {
        /// <summary>
        /// Maps "database:username" to the handle returned by LTWakeup, so a second launch for the
        /// same connection can reuse a running instance. OptimizerInstances reads it under a lock
        /// on this dictionary.
        /// </summary>
        private static readonly Dictionary<string, uint> optimizerInstances = new Dictionary<string, uint>();
        /// <summary>
        /// Signatures for exports of the native library loaded into _HLTMain. Each one is bound
        /// with GetProcAddress and Marshal.GetDelegateForFunctionPointer just before it is used,
        /// and all but LTWakeup take the handle that LTWakeup returned.
        /// </summary>
        public delegate uint LTWakeup(string szTargetName, bool fDisplay, string szEnablePath, string szDisablePath, string szMenuName);
        public delegate int LTBringToFront(uint handle);
        public delegate int LTConnectDBEx(uint handle, string id, string pw, string server, string connectas, int driver, int timeout);
        public delegate int LTSubmitSQL(uint handle, string szSrcBuffer, int dwAction, string szSQLType, string szOptions, string szFilename);
        public delegate int LTSetConnectionProp(uint handle, string dbname, string dbowner, int timeout);
        public delegate int LTGetCurrentStatus(uint handle);
        public delegate int LTTerminate(uint handle, bool fClose);
        /// <summary>
        /// Module handle from LoadLibrary. It stays zero until the first load, and it is reset to
        /// zero when the library is freed on a binding failure or an exception.
        /// </summary>
        public static IntPtr _HLTMain = IntPtr.Zero;
        /// <summary>
        /// HKCU subkeys that hold the DPAPI entropy, one for LUW and one for z/OS, so each target
        /// gets its own random entropy value.
        /// </summary>
        private const string STR_KEY_LUW = @"Software\Quest Software\Quest SQL Optimizer for DB2 LUW Shared";
        private const string STR_KEY_ZOS = @"Software\Quest Software\Quest SQL Optimizer for DB2 zOS Shared";
        public static bool bChecked = false;
        /// <summary>
        /// Executable name chosen by the registry lookup in LaunchDB2UDBOptimizerWStmt_old and
        /// appended to the application path read from the registry.
        /// </summary>
        public static string strExeName;
        /// <summary>
        /// Bound delegate and last handle it returned. Both are static, so they are overwritten on
        /// each launch and reused by the later connect, submit and terminate calls.
        /// </summary>
        public static LTWakeup _LTWakeup;
        public static uint _HLTWakeup = 0;

        public enum TuningInstalled
        {
            SQLOzOSInstalled,
            ToadTuningInstalled,
            QCTuningInstalled,
            NoTuningInstalled
        }

        /// <summary>
        /// Launches SQL Optimizer for DB2 LUW with the SQL of the active editor.
        /// </summary>
        public static void LaunchDB2UDBOptimizer()
        {
            // Any active document that is not an EditorForm leaves this empty. The later
            // terminator handling then turns it into an empty SQLText: with a terminator of ";",
            // "" becomes ";" and is stripped back to "".
            string strSQL = string.Empty;
            // Get selected text from active DocumentForm/EditorForm
            if (Global.MainForm.ActiveDocument is Quest.Toad.Editor.EditorForm)
            {
                // Only the editor's SendSql result is used. A null SendSql result would make the
                // TrimEnd call in the next method throw, but only when the optimizer is installed.
                Quest.Toad.Editor.EditorForm ef = Global.MainForm.ActiveDocument as Quest.Toad.Editor.EditorForm;
                if (ef != null)
                {
                    strSQL = ef.SendSql();
                }
            }
            // Set the sqlQualifier parameter to empty since LaunchDB2UDBOptimizer is only called from toolbar and menu item.  
            LaunchDB2UDBOptimizerWStmt(strSQL, "");
        }

        /// <summary>
        /// This method calls LT_WAKEUP API to invoke SQL Optimizer for DB2 LUW.  If an instance of SQL Optimizer is
        /// already running, then the running instance comes to the top as active form.  Otherwise, a new instance
        /// of SQL Optimizer for DB2 LUW is invoked.
        /// </summary>
        public static void LaunchDB2UDBOptimizerWStmt_old(string sqlStatement, string sqlQualifier)
        {
            // Any exception escaping the steps below is reported, the wakeup delegate is cleared
            // and the native library is freed, so a later call starts by reloading it.
            try
            {
                //Check if this is 64 bit
                if (Environment.Is64BitProcess)
                {
                    // The native library is only loaded into 32-bit processes. A 64-bit process
                    // gets a warning and nothing is loaded.
                    ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Exclamation,
                                string.Format(Global.GetString("Torritix {0} LUW"), Global.ApplicationTitle),
                                    Global.GetString("The 64-bit version of Toad does not support this feature at this time."));
                    return;
                }
                // Looks under the LUW key first and falls back to the UDB key. Each key is paired
                // with its own executable name, so strExeName must be set together with the key
                // that was found.
                strExeName = "QuestSQLOptimizer_DB2LUW.exe";
                RegistryKey stringKeyLUW = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Quest Software\Quest SQL Optimizer for DB2 LUW");
                if (stringKeyLUW == null)
                {
                    stringKeyLUW = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Quest Software\Quest SQL Optimizer for DB2 UDB");
                    strExeName = "QuestSQLOptimizer_DB2UDB.exe";
                }
                if (stringKeyLUW != null)
                {

                    string strPath = string.Empty;
                    try
                    {
                        // A missing "Application Path" value makes ToString throw on null, which
                        // lands in the catch and shows RC=0001.
                        strPath = stringKeyLUW.GetValue("Application Path").ToString();
                    }
                    catch
                    {
                        ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Error,
                            string.Format(Global.GetString("Torritix {0} LUW"), Global.ApplicationTitle),
                                Global.GetString("Failed to launch SQL Optimizer for DB2 LUW (RC=0001)."));
                        return;
                    }
                    // Load LTAPI.dll.
                    if (_HLTMain == IntPtr.Zero)
                    {
                        // The library is loaded at most once while _HLTMain is non-zero. Later
                        // calls reuse the cached handle even if the application path has changed.
                        _HLTMain = KernelMethods.LoadLibrary(strPath + @"\LTAPI.dll");
                    }
                    // RC=0002 means LoadLibrary returned zero, for example when LTAPI.dll is not
                    // in the application folder.
                    if (_HLTMain == IntPtr.Zero)
                    {
                        ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Error,
                            string.Format(Global.GetString("Torritix {0} LUW"), Global.ApplicationTitle),
                                Global.GetString("Failed to launch SQL Optimizer for DB2 LUW (RC=0002)."));
                        return;
                    }

                    // Retrieve address of LT_WAKEUP into _LTWakup.                
                    IntPtr ip3 = KernelMethods.GetProcAddress(_HLTMain, "LTWakeup");

                    try
                    {
                        // A zero address from GetProcAddress makes GetDelegateForFunctionPointer
                        // throw. The catch then frees the library and clears the handle so that no
                        // half-bound state is kept.
                        _LTWakeup = (LTWakeup)Marshal.GetDelegateForFunctionPointer(ip3, typeof(LTWakeup));
                    }
                    catch
                    {
                        _LTWakeup = null;
                        if (_HLTMain != IntPtr.Zero)
                        {
                            KernelMethods.FreeLibrary(_HLTMain);
                            _HLTMain = IntPtr.Zero;
                        }
                        ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Error,
                            string.Format(Global.GetString("Torritix {0} LUW"), Global.ApplicationTitle),
                                Global.GetString("Failed to launch SQL Optimizer for DB2 LUW (RC=0003)."));
                        return;
                    }

                    // Launch SQL Optimizer for DB2 LUW only if it is not already running.
                    string strDatabase = Global.CurrentConnection.ConnectOptions.Database;
                    // The cache key joins database and user with a colon. For example, database
                    // SAMPLE and user db2admin give "SAMPLE:db2admin", so two users of one
                    // database get separate instances.
                    string strUserName = Global.CurrentConnection.ConnectOptions.UserName;
                    string strKey = strDatabase + ":" + strUserName;
                    if (String.IsNullOrEmpty(OptimizerInstances(strKey)))
                    {
                        // A new instance is woken only when the key is absent. The handle is
                        // cached straight away, even if it is zero, which the check below then
                        // reports as RC=0005.
                        _HLTWakeup = _LTWakeup(strPath + strExeName, false, "", "", "SQL Optimizer for DB2 LUW");
                        optimizerInstances.Add(strKey, _HLTWakeup);
                    }
                    else
                    {
                        // Reuses the cached handle. If that instance has gone away, the connect
                        // below fails and the else branch replaces it.
                        _HLTWakeup = optimizerInstances[strKey];
                    }

                    // A zero handle means the wakeup did not start an instance.
                    if (_HLTWakeup > 0)    //Only if the _STARTEPDONE is true and returns with non-zero will make it sucessful
                    {
                        // Connect to the database.
                        int nRetValue = 0;
                        // The loop runs at most twice. After the first pass nAttempts is 1, and
                        // the loop repeats only while nAttempts <= 1 and the last connect returned
                        // a positive code.
                        int nAttempts = 0;
                        do
                        {
                            // Functions are rebound on every pass because a restart in the else
                            // branch replaces the handle but not the library.
                            IntPtr ip6 = KernelMethods.GetProcAddress(_HLTMain, "LTConnectDBEx");
                            LTConnectDBEx lTConnectDBEx = (LTConnectDBEx)Marshal.GetDelegateForFunctionPointer(ip6, typeof(LTConnectDBEx));
                            // The stored password is decrypted here because LTConnectDBEx takes it
                            // in plain text. The timeout is 30000, and the client value passed is
                            // 0.
                            string decryptedPassword = Encryption.Decrypt(Global.CurrentConnection.ConnectOptions.Password);
                            int clientLocal = 0;
                            int timeOutLocal = 30000;
                            nRetValue = lTConnectDBEx(_HLTWakeup, strUserName, decryptedPassword, strDatabase, null, clientLocal, timeOutLocal);
                            // A zero return is treated as a successful connection.
                            if (nRetValue == 0)
                            {
                                // Only SQLMessage queue files where the requested command (e.g., SendToLab)
                                // has matching caller name (e.g., TOAD) will be read.  The requested tab will be set
                                // to the active tab upon invocation of SQL Optimizer.
                                if (!string.IsNullOrEmpty(sqlStatement))
                                {
                                    // At this point, SQL Optimizer for DB2 LUW will initiate the send to lab.
                                    IntPtr ip7 = KernelMethods.GetProcAddress(_HLTMain, "LTGetCurrentStatus");
                                    // Polls the optimizer with no delay until it reports status 4
                                    // (Ready). Submitting before that point can return -1, as the
                                    // comment above notes.
                                    LTGetCurrentStatus lTGetCurrentStatus = (LTGetCurrentStatus)Marshal.GetDelegateForFunctionPointer(ip7, typeof(LTGetCurrentStatus));
                                    int tempResult = lTGetCurrentStatus(_HLTWakeup);
                                    // LTGETCURRENTSTATUS will return the following values:
                                    // 0 - No activity, 1 - Busy, 2 - File Loaded, 3 - File Saved, 4 - Ready, 5 - Completed
                                    // Check for Ready status by loop until Ready.
                                    // Without this loop call to SubmitSql could return with the value -1
                                    while (tempResult != 4)
                                    {
                                        tempResult = lTGetCurrentStatus(_HLTWakeup);
                                    }
                                    if (tempResult <= 4)
                                    {
                                        // Action code 6 is passed unchanged to LTSubmitSQL. Empty
                                        // strings fill the SQL type, options and file name
                                        // arguments.
                                        IntPtr ip8 = KernelMethods.GetProcAddress(_HLTMain, "LTSubmitSQL");
                                        LTSubmitSQL lTSubmitSQL = (LTSubmitSQL)Marshal.GetDelegateForFunctionPointer(ip8, typeof(LTSubmitSQL));
                                        // SubmitSQL will send to SQLOptimizer with parameters encoded within a constructed string
                                        int tempret1 = lTSubmitSQL(_HLTWakeup, sqlStatement, 6, "", "", "");
                                        // Check if qualifier is provided as parameter
                                        if (!string.IsNullOrEmpty(sqlQualifier))
                                        {
                                            // After submitting, polls for Ready again before
                                            // setting the qualifier as the connection owner with a
                                            // 60000 timeout. The return value of
                                            // LTSetConnectionProp is not checked.
                                            tempResult = lTGetCurrentStatus(_HLTWakeup);
                                            while (tempResult != 4)
                                            {
                                                tempResult = lTGetCurrentStatus(_HLTWakeup);
                                            }
                                            if (tempResult <= 4)
                                            {
                                                IntPtr ip9 = KernelMethods.GetProcAddress(_HLTMain, "LTSetConnectionProp");
                                                LTSetConnectionProp lTSetConnectionProp = (LTSetConnectionProp)Marshal.GetDelegateForFunctionPointer(ip9, typeof(LTSetConnectionProp));
                                                int ret = lTSetConnectionProp(_HLTWakeup, strDatabase, sqlQualifier, 60000);
                                            }
                                        }
                                        // Break from loop when the Optimizer handles the Send to Lab request successfully.
                                        break;
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                                else
                                {
                                    // This code path will be taken if only invoke only SQLOptimizer (from main menu) is selected.
                                    break;
                                }
                            }
                            else
                            {
                                // If LTConnectDBEx failed with an existed instance, close the handle (no matter what) (Reset handle).
                                // Invoke a new instance of SQL Optimizer whether this is an existing instance or not.
                                if (nRetValue == 8) break;
                                // Restart path: terminates the current handle without closing,
                                // drops it from the cache and wakes a fresh instance under the
                                // same key. The next pass then connects to that new instance.
                                IntPtr ip5 = KernelMethods.GetProcAddress(_HLTMain, "LTTerminate");
                                LTTerminate lTTerminate = (LTTerminate)Marshal.GetDelegateForFunctionPointer(ip5, typeof(LTTerminate));
                                int nRetVal = lTTerminate(_HLTWakeup, false);
                                optimizerInstances.Remove(strKey);
                                _HLTWakeup = _LTWakeup(strPath + strExeName, false, "", "", "SQL Optimizer for DB2 LUW");
                                optimizerInstances.Add(strKey, _HLTWakeup);
                            }
                            // Example: a first connect returning 5 restarts the optimizer and sets
                            // nAttempts to 1. If the second connect also returns 5, nAttempts
                            // becomes 2 and the loop ends.
                            nAttempts++;
                        } while ((nAttempts <= 1) && (nRetValue > 0));

                        // Only connect codes above 4 are reported as RC=0004. The key is then
                        // removed and the library is freed, while _HLTMain keeps its old value.
                        if ((nAttempts >= 1) && (nRetValue > 4))
                        {
                            ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Error,
                                string.Format(Global.GetString("Torritix {0} LUW"), Global.ApplicationTitle),
                                Global.GetString("Failed to launch SQL Optimizer for DB2 LUW (RC=0004)."));
                            optimizerInstances.Remove(strKey);
                            if (_HLTMain != IntPtr.Zero)
                            {
                                KernelMethods.FreeLibrary(_HLTMain);
                            }
                        }
                    }
                    else
                    {
                        // Reached when the wakeup handle is zero. The message points the user to
                        // the license key.
                        ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Error,
                            string.Format(Global.GetString("Torritix {0} LUW"), Global.ApplicationTitle),
                                Global.GetString("SQL Optimizer for DB2 LUW failed to launch.  Verify that you have a valid SQL Optimizer for DB2 LUW license key and try again (RC=0005)."));
                        // Drops the cached zero handle so that the next launch for this key tries
                        // a fresh wakeup.
                        optimizerInstances.Remove(strKey);
                        if (_HLTMain != IntPtr.Zero)
                        {
                            KernelMethods.FreeLibrary(_HLTMain);
                        }
                    }
                }
                else
                {
                    // Neither the LUW key nor the UDB key exists under HKLM.
                    ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Exclamation,
                        string.Format(Global.GetString("Torritix {0} LUW"), Global.ApplicationTitle),
                            Global.GetString("SQL Optimizer for DB2 LUW is not installed."));
                }
            }
            catch (Exception ex)
            {
                NotificationManager.Exception(typeof(SQLOptimizer), ex);
                _LTWakeup = null;
                if (_HLTMain != IntPtr.Zero)
                {
                    KernelMethods.FreeLibrary(_HLTMain);
                    _HLTMain = IntPtr.Zero;
                }
            }
        }

        /// <summary>
        /// Entry point for the LUW optimizer. It takes the statement and an optional qualifier,
        /// detects an install, normalizes the statement and, after the user confirms, hands off to
        /// LaunchSqlOLUW.
        /// </summary>
        public static void LaunchDB2UDBOptimizerWStmt(string sqlStatement, string sqlQualifier)
        {
            string strPath = string.Empty;
            string strKey = string.Empty;

            RegistryKey stringKeyLUW = null;
            // On a 64-bit OS the 32-bit registration lives under Wow6432Node, so the key is chosen
            // by OS bitness rather than process bitness.
            if (Environment.Is64BitOperatingSystem)
            {
                stringKeyLUW = Registry.ClassesRoot.OpenSubKey(@"Wow6432Node\TypeLib\{92CFE3C2-9B3A-4675-81E7-2B9C36CA23DA}\1.0\0\win32");
            }
            else
            {
                stringKeyLUW = Registry.ClassesRoot.OpenSubKey(@"TypeLib\{92CFE3C2-9B3A-4675-81E7-2B9C36CA23DA}\1.0\0\win32");
            }

            bool bInstalled = false;
            if (stringKeyLUW != null)
            {
                try
                {
                    // The default value of the registration key must name an existing file. Any
                    // failure while reading it leaves bInstalled false, so the product is treated
                    // as not installed.
                    string strAppPath = (stringKeyLUW.GetValue("") as string);
                    if (File.Exists(strAppPath))
                    {
                        bInstalled = true;
                    }
                }
                catch
                {
                }
            }

            if (bInstalled)
            {
                // Guarantees exactly one trailing terminator. With ";", "SELECT 1 FROM T  "
                // becomes "SELECT 1 FROM T;", and "SELECT 1 FROM T;" is kept as is. LaunchSqlOLUW
                // relies on this ending to strip it again.
                sqlStatement = sqlStatement.TrimEnd();
                if (!sqlStatement.EndsWith(DB2Settings.Instance.StatementTerminator))
                {
                    sqlStatement = sqlStatement + DB2Settings.Instance.StatementTerminator;
                }

                // If the user suppressed this confirmation earlier, the Show call is expected to
                // return OK without asking. Cancel returns without launching.
                if (ConfirmationForm.Show(Confirmations.DoNotShow_toad_luw_ptTuningLaunch, ConfirmationButtons.OKCancel,
                    Global.ApplicationTitle,
                    Global.GetString("Launching SQL Optimizer for IBM DB2 LUW"),
                    Global.GetString("Don't show this message again"))
                    == DialogResult.OK)
                {
                    LaunchSqlOLUW(sqlStatement, sqlQualifier);
                    return;
                }
            }
            else
            {
                // Opens the product page in the built-in browser first, then shows the message
                // that refers to it.
                BrowserForm.Open("toad://db2luwsqltuning/");
                ConfirmationForm.Show(Confirmations.Empty, SystemIcons.Information, Global.ApplicationTitle,
                    Global.GetString("SQL Optimizer for DB2 LUW is not installed. You can learn more about this product from the open web page."));
            }
        }

        /// <summary>
        /// Writes an XML command file that the LUW optimizer reads and opens it with the shell. The
        /// Qualifier argument is not put into the command.
        /// </summary>
        private static void LaunchSqlOLUW(string Sql, string Qualifier)
        {
            string strEditorSQL = string.Empty;
            // Removes the one trailing terminator added by the caller. A statement without it
            // would leave strEditorSQL empty, so callers must pass a terminated statement.
            if (Sql.EndsWith(DB2Settings.Instance.StatementTerminator))
            {
                strEditorSQL = Sql.Remove(Sql.Length - DB2Settings.Instance.StatementTerminator.Length, DB2Settings.Instance.StatementTerminator.Length);
            }
            ClientInfo activeInfo = DB2Utils.ActiveDB2Interface;
            DB2ToadConnection temConnection = (DB2ToadConnection)Global.CurrentConnection;
            Command commandText = new Command();
            commandText.Caller = "TOAD";
            commandText.Action = CommandAction.oaNone;
            commandText.Connection = new Connection();
            commandText.Connection.DbAlias = temConnection.ConnectOptions.Database;
            commandText.Connection.UserName = temConnection.ConnectOptions.UserName;
            // The password is decrypted from the connection options and then re-protected with
            // DPAPI, using the LUW entropy mixed with the user name.
            commandText.Connection.Password = Encrypt(temConnection.ConnectOptions.UserName, Encryption.Decrypt(temConnection.ConnectOptions.Password), true, STR_KEY_LUW);
            // Send over the user's default schema name, see if this will be the resolved SQLID for dynamica SQL
            commandText.Connection.SetSchema = Global.CurrentConnection.LastSchema;
            commandText.Connection.DB2Client = activeInfo.Db2CopyName;
            commandText.Connection.ClientPath = "";
            // Send SQL text to Optimizer
            commandText.SQLText = strEditorSQL;
            commandText.CallFrom = "TOAD";

            // The file name is fixed, so each launch overwrites the previous command file in the
            // temp directory.
            string tempFileName = DB2Provider.TempFileDirectory + "\\" + "ToadSQLLUWOptimizerTemp.sqloptimizer_luw";

            XmlSerializer serializer = new XmlSerializer(typeof(Command));
            // This call will set the namespace to blank and remove the explicit schemas
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            // The blank prefix and namespace mapping stop XmlSerializer from writing the xsi and
            // xsd namespace declarations on the root element.
            ns.Add("", "");
            // Write LabRequest out to file with user's password encrypted
            try
            {
                using (FileStream fs = System.IO.File.Create(tempFileName))
                {
                    // File.Create truncates any existing file. A failure here is only reported,
                    // and execution continues to the process start below.
                    serializer.Serialize(fs, commandText, ns);
                }
            }
            catch (Exception e)
            {
                NotificationManager.Exception(typeof(SQLOptimizer), e);
            }
            // Starting the data file itself relies on the shell's file association for its
            // extension to run the optimizer, which receives the file path.
            Process p = new Process();
            p.StartInfo.FileName = tempFileName;
            p.Start();
        }

        /// <summary>
        /// Returns the cached handle as a decimal string, or an empty string for an unknown key. A
        /// cached handle of 0 still returns "0", not empty.
        /// </summary>
        public static string OptimizerInstances(string dbKey)
        {
            lock (optimizerInstances)
            {
                if (optimizerInstances.ContainsKey(dbKey))
                {
                    uint result = optimizerInstances[dbKey];
                    return result.ToString();
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// This method launches the Optimizer's lab tab with the current SQL from the Editor
        /// </summary>
        public static void LaunchDB2ZOSOptimizer()
        {
            // Unlike the LUW entry point, this uses an "as" cast, so a non-editor document simply
            // gives a null form and empty SQL.
            string strSQL = string.Empty;
            EditorForm form = Global.MainForm.ActiveDocument as EditorForm;
            if (form != null)
            {
                strSQL = form.SendSql();
            }
            // Set the sqlQualifier parameter to empty since LaunchDB2UDBOptimizer is only called from toolbar and menu item.  
            LaunchDB2ZOSOptimizerWStmt(strSQL, "");
        }

        /// <summary>
        /// z/OS counterpart of LaunchDB2UDBOptimizerWStmt. Detection uses the in-process server
        /// registration of a COM class instead of a type library, and the not-installed branch goes
        /// through zOSTuningNotInstalled.
        /// </summary>
        public static void LaunchDB2ZOSOptimizerWStmt(string sqlStatement, string sqlQualifier)
        {
            string strPath = string.Empty;
            string strKey = string.Empty;
            RegistryKey stringKeyZOS = null;
            if (Environment.Is64BitOperatingSystem)
            {
                // Same bitness rule as the LUW check: the Wow6432Node copy is read on 64-bit
                // Windows.
                stringKeyZOS = Registry.ClassesRoot.OpenSubKey(@"Wow6432Node\CLSID\{C6F05F81-2D23-4875-A119-1F550233C90A}\InprocServer32");
            }
            else
            {
                stringKeyZOS = Registry.ClassesRoot.OpenSubKey(@"CLSID\{C6F05F81-2D23-4875-A119-1F550233C90A}\InprocServer32");
            }

            bool bInstalled = false;
            if (stringKeyZOS != null)
            {
                try
                {
                    string strAppPath = (stringKeyZOS.GetValue("") as string);
                    if (File.Exists(strAppPath))
                    {
                        bInstalled = true;
                    }
                }
                catch { }
            }

            if (bInstalled)
            {
                // Same normalization as the LUW path. LaunchSqlOzOS strips the terminator again
                // and uses an empty result to choose the "None" action.
                sqlStatement = sqlStatement.TrimEnd();
                if (!sqlStatement.EndsWith(DB2Settings.Instance.StatementTerminator))
                {
                    sqlStatement = sqlStatement + DB2Settings.Instance.StatementTerminator;
                }
                if (ConfirmationForm.Show(Confirmations.DoNotShow_toad_zos_ptTuningLaunch, ConfirmationButtons.OKCancel,
                    Global.ApplicationTitle, Global.GetString("Launching SQL Optimizer for DB2 z/OS"),
                    Global.GetString("Don't show this message again"))
                    == DialogResult.OK)
                {
                    LaunchSqlOzOS(sqlStatement, sqlQualifier);
                    return;
                }
            }
            else
            {
                zOSTuningNotInstalled();
            }
        }

        /// <summary>
        /// Builds the z/OS command XML by string formatting rather than serialization, then writes
        /// it to a fixed temp file and opens it through the shell.
        /// </summary>
        private static void LaunchSqlOzOS(string Sql, string Qualifier)
        {
            string QLText = "";
            if (Sql.EndsWith(DB2Settings.Instance.StatementTerminator))
            {
                // With a terminator of ";", "SELECT * FROM T;" gives "SELECT * FROM T". A
                // statement that is only ";" gives "", which selects the "None" action below.
                QLText = Sql.Remove(Sql.Length - DB2Settings.Instance.StatementTerminator.Length, DB2Settings.Instance.StatementTerminator.Length);
            }
            // The optimizer reads the CommandAction as "None" if there is no explain plan. This prevents it from launching 
            // in the Statistics Advisor tab when there is no explain plan.
            string Action;
            if (string.IsNullOrEmpty(QLText))
            {
                // Making sure Optimizer picks up all the connection parameteres and then if no Explain Plan then the Action must be Send SQL.
                Action = @"""None""";
            }
            else
            {
                Action = @"""ExplainPlan""";
            }
            // The Action placeholder has no quotes in the template because each Action value
            // already includes its surrounding quotes. The ten other values go inside CDATA
            // sections, so XML special characters in them need no escaping.
            const string commandBlockStart = @"<?xml version=""1.0"" encoding=""UTF-8""?> <Command Name=""SendToLab"" Caller=""TOAD"" Action={0}>";
            const string commandBlockBodyTemplate =
                @"   <Connection>     <UserName><![CDATA[{1}]]></UserName>     <Password><![CDATA[{2}]]></Password>     <DbAlias><![CDATA[{3}]]></DbAlias>     <DB2Client><![CDATA[{4}]]></DB2Client>     <SetSchema><![CDATA[{5}]]></SetSchema>     <SetSQLID><![CDATA[{6}]]></SetSQLID>     <HostName><![CDATA[{7}]]></HostName>     <Port><![CDATA[{8}]]></Port>     <Database><![CDATA[{9}]]></Database>   </Connection>";
            const string commandBlockEnd =
                @"   <SQLText><![CDATA[{10}]]></SQLText> </Command>";
            // Placeholder map: {0} Action, {1} user, {2} protected password, {3} and {9} the
            // database name, {4} client copy name, {5} schema, {6} SQLID, {7} host, {8} port, {10}
            // SQL text.
            string commandBlock = commandBlockStart + commandBlockBodyTemplate + commandBlockEnd;
            ClientInfo activeInfo = DB2Utils.ActiveDB2Interface;
            string tempSQLID = string.Empty;
            string tempSetSchema = string.Empty;
            EditorForm edForm = Global.MainForm.ActiveDocument as EditorForm;
            DB2ToadConnection temConnection = (DB2ToadConnection)Global.CurrentConnection;
            #region Set Schema
            // An explicit qualifier becomes the SQLID, and the schema comes from the connection's
            // last schema.
            if (!string.IsNullOrEmpty(Qualifier))
            {
                tempSQLID = Qualifier;
                tempSetSchema = Global.CurrentConnection.LastSchema;
            }
            else if (edForm is EditorForm)
            {
                // Without a qualifier, the editor's own connection supplies the last SQLID change
                // made from the editor. A non-DB2 connection leaves both values empty.
                IConnection img = edForm.Connection;
                if (img is DB2ToadConnection)
                {
                    tempSQLID = ((DB2ToadConnection)img).LastZosSQLIDChange;
                    // If the SQLID is same as schema then check for the last explicit schema change from the editor. If someone changed the schema in code editor
                    // you want to send to lab to tune with that explicitly changed schema.
                    if (Global.CurrentConnection.LastSchema != ((DB2ToadConnection)img).LastZosSchemaChange)
                    {
                        tempSetSchema = Global.CurrentConnection.LastSchema;
                    }
                    else
                    {
                        tempSetSchema = ((DB2ToadConnection)img).LastZosSchemaChange;
                    }
                }

            }

            // If no SQLID was found yet, the current SQLID is queried from the server and the
            // schema falls back to the connection's last schema.
            if (string.IsNullOrEmpty(tempSQLID))
            {
                // Uses a connection outside the current transaction. It is rolled back before
                // CURRENT SQLID is read and released afterwards, so the lookup does not leave that
                // connection in an open state.
                System.Data.IDbConnection dbComNoTrans = temConnection.DbWithoutTransaction();
                temConnection.RollbackConnection(dbComNoTrans);
                tempSQLID = temConnection.CurrentSqlid(dbComNoTrans);
                temConnection.Release(dbComNoTrans);

                tempSetSchema = Global.CurrentConnection.LastSchema;
            }
            #endregion
            // The password is protected with the z/OS entropy. The port slot carries the
            // connection's service name only when the admin DLL can be used, and is empty
            // otherwise.
            string strText = string.Format(commandBlock,
                Action,
                temConnection.ConnectOptions.UserName,
                Encrypt(temConnection.ConnectOptions.UserName, Encryption.Decrypt(temConnection.ConnectOptions.Password), true, STR_KEY_ZOS),
                temConnection.ConnectOptions.Database,
                activeInfo.Db2CopyName,
                tempSetSchema,
                tempSQLID,
                temConnection.ConnectOptions.HostName,
                DB2Utils.CanUseAdminDll ? temConnection.ServiceName : "",
                temConnection.ConnectOptions.Database,
                QLText);

            // As in the LUW path, the fixed name means each launch overwrites the last command
            // file. A write failure is reported, but the shell start below still runs.
            string tempFileName = DB2Provider.TempFileDirectory + "\\" + "ToadSQLzOsOptimizerTemp.questsqloptimizer_zOS";
            try
            {
                using (StreamWriter sw = File.CreateText(tempFileName))
                {
                    sw.Write(strText);
                }
            }
            catch (Exception e)
            {
                NotificationManager.Exception(typeof(SQLOptimizer), e);
            }
            Process p = new Process();
            p.StartInfo.FileName = tempFileName;
            p.Start();
        }

        /// <summary>
        /// Shared not-installed handler for z/OS. It opens the product page, then tells the user
        /// that the page is open.
        /// </summary>
        public static void zOSTuningNotInstalled()
        {
            BrowserForm.Open("toad://db2zossqltuning/");
            ConfirmationForm.Show(Confirmations.Empty, SystemIcons.Information, Global.ApplicationTitle,
                Global.GetString("SQL Optimizer for DB2 z/OS is not installed. You can learn more about this product from the open web page."));
        }

        /// <summary>
        /// Returns the stored entropy string, or an empty string when the HKCU key or the value is
        /// missing.
        /// </summary>
        private static string ReadEntropy(string strKey, string strPath)
        {
            RegistryKey rsOpenTmp;
            rsOpenTmp = Registry.CurrentUser.OpenSubKey(strKey);
            // Reg Open tmp failed
            if (rsOpenTmp == null)
            {
                return "";
            }
            // The value is cast to string, so a value stored under this name as any other type
            // would throw here.
            if (rsOpenTmp.GetValue(strPath) != null)
            {
                return (string)rsOpenTmp.GetValue(strPath);
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Opens the key writable and creates it when it is missing, then stores the entropy as a
        /// string value.
        /// </summary>
        private static void WriteEntropy(string strKey, string strPath, string strEntropy)
        {
            RegistryKey rsOpenTmp;
            rsOpenTmp = Registry.CurrentUser.OpenSubKey(strKey, true);
            // Reg Open tmp failed
            if (rsOpenTmp == null)
            {
                rsOpenTmp = Registry.CurrentUser.CreateSubKey(strKey);
            }
            if (rsOpenTmp != null)
            {
                rsOpenTmp.SetValue(strPath, strEntropy);
            }
        }

        /// <summary>
        /// Hex-encodes the UTF-16LE bytes of the input with no separators. For example, "AB" gives
        /// bytes 41 00 42 00, and BitConverter's "41-00-42-00" becomes "41004200".
        /// </summary>
        private static string StringToHexString(string aInput)
        {
            byte[] Ba = System.Text.UnicodeEncoding.Unicode.GetBytes(aInput);
            string strValue = BitConverter.ToString(Ba);
            strValue = strValue.Replace("-", "");
            return strValue;
        }

        /// <summary>
        /// Fills 12 bytes from the cryptographic random generator, reads them as six UTF-16 code
        /// units and hex-encodes the re-encoded text. Invalid surrogate units are replaced during
        /// decoding, so the result is the hex of the decoded text, not of the raw bytes.
        /// </summary>
        private static string GenRandomEntropy()
        {
            byte[] buffer = new byte[12];
            var rngServiceProvider = new RNGCryptoServiceProvider();
            rngServiceProvider.GetBytes(buffer);
            return StringToHexString(System.Text.UnicodeEncoding.Unicode.GetString(buffer));
        }

        /// <summary>
        /// DPAPI wrapper. It encrypts to Base64 or decrypts from Base64, using the UTF-16 bytes of
        /// aKey as optional entropy. Null or empty input, and any failure, give an empty string.
        /// </summary>
        private static string Encrypt(string AsInput, string aKey, bool Encrypt, DataProtectionScope aProtectionScope)
        {
            if (AsInput == null)
            {
                return string.Empty;
            }
            else if (AsInput == string.Empty)
            {
                return string.Empty;
            }
            byte[] input, output;
            byte[] key = null;
            string result;

            // NOTE: Always use UnicodeEncoding for Windows because it is the 
            // native character format used internally
            UnicodeEncoding byteTransfrom = new UnicodeEncoding();

            // A null aKey means no entropy is used. Decrypting must use the same key bytes that
            // were used to encrypt.
            if (aKey != null)
            {
                // Wide-char Unicode is the native Windows format.
                key = byteTransfrom.GetBytes(aKey);

            }

            if (Encrypt)
            {
                // Encrypt the string
                try
                {
                    input = byteTransfrom.GetBytes(AsInput);
                    // With DataProtectionScope.CurrentUser, only the same Windows user can
                    // unprotect the result.
                    output = ProtectedData.Protect(input, key, aProtectionScope);
                    result = System.Convert.ToBase64String(output);
                }
                catch
                {
                    // Failed to encrypt
                    return string.Empty;
                }
            }
            else
            {
                // Decrypt the base64 input to a string
                try
                {
                    // An invalid Base64 input throws FormatException. That skips the ASCII retry
                    // and goes to the final catch, which returns empty.
                    input = System.Convert.FromBase64String(AsInput);
                    output = ProtectedData.Unprotect(input, key, aProtectionScope);
                    result = byteTransfrom.GetString(output);
                }
                catch (CryptographicException)
                {
                    // Fallback for data protected with an ASCII-encoded entropy and text. Both the
                    // key bytes and the decoded result switch to ASCII.
                    try
                    {
                        // The user may have entered the password before the entropy was written in the registry
                        // Retry the decryption using Ascii instead of Unicode
                        // This is needed for Toad 10.3´and below backward compatibility.
                        ASCIIEncoding byteTransformASCII = new ASCIIEncoding();

                        if (aKey != null)
                        {
                            // ASCII is also an alternative representation of a string.
                            key = byteTransformASCII.GetBytes(aKey);
                        }

                        // Decrypt the base64 input to a string
                        input = System.Convert.FromBase64String(AsInput);
                        output = ProtectedData.Unprotect(input, key, aProtectionScope);
                        result = byteTransformASCII.GetString(output);
                    }
                    catch
                    {
                        // Failed to unprotect
                        return string.Empty;
                    }
                }
                catch
                {
                    // Failed to unprotect
                    return string.Empty;
                }
            }

            return result;
        }

        /// <summary>
        /// Protects a value for the optimizer using per-user entropy. The stored random entropy is
        /// read, or created on first use, and then wrapped with the first two hex digits of the
        /// user name's UTF-16 hex form.
        /// </summary>
        private static string Encrypt(string strUserName, string AsInput, bool aEncrypt, string strKey)
        {
            string strPath = "Entropy";
            string strEntropy = ReadEntropy(strKey, strPath);
            // If this key was not found, need to generate one and write to registry
            if (strEntropy == "")
            {
                strEntropy = GenRandomEntropy();
                WriteEntropy(strKey, strPath, strEntropy);
                // Try to read again for a final time
                strEntropy = ReadEntropy(strKey, strPath);
            }

            // Single-character user names skip the wrap. Example: for user "AB" the hex is
            // "41004200", so an entropy of E becomes "4" + E + "1".
            if (!string.IsNullOrEmpty(strUserName) && strUserName.Length > 1)
            {
                string strUserHexString = StringToHexString(strUserName);
                if (strUserHexString.Length > 2)
                {
                    strEntropy = strUserHexString[0].ToString() + strEntropy + strUserHexString[1].ToString();
                }
                else if (strUserHexString.Length > 1)
                {
                    strEntropy = strUserHexString[0].ToString() + strEntropy;
                }
            }

            // Always protects in the CurrentUser scope with the combined entropy string. The
            // aEncrypt flag chooses whether to protect or unprotect.
            return Encrypt(AsInput, strEntropy, aEncrypt, DataProtectionScope.CurrentUser);
        }
    }
}
