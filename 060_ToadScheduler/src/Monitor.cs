/*
 * Runs the scheduler's polling loop and the script-management calls the service exposes. The
 * constructor reads the XML settings file and opens a database connection. DoMonitor then loads or
 * migrates the RSA key pair through DoStartInit. After that, every 30 seconds until RequestStop,
 * it kills processes that exceed their execution limit and runs every script SqlEngine returns.
 * The static members are shared across threads: CryptoProvider holds the active key pair, and
 * killingScriptLocks maps "owner_scriptId" to a reference-counted reader/writer lock so
 * DeleteScriptFromServer and KillRunningScript exclude each other on the same script.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using System.IO;
using System.Threading;
using System.Security.Cryptography;
using Newtonsoft.Json.Linq;
using Toad.Scheduler.Helpers;
using Quest.Toad.Util;

namespace Toad.Scheduler
{
    public class Monitor
    {
	    /// <summary>
	    /// Volatile because RequestStop writes it from the service thread while DoMonitor and
	    /// CheckStopAndSleep read it on the monitoring thread.
	    /// </summary>
	    private volatile bool stopRequested;
	    /// <summary>
	    /// Static: once any settings file has a TDP element, Init and CheckForToadExecutable stop
	    /// looking the path up themselves, for every Monitor in the process.
	    /// </summary>
	    private static bool enforceTDP = false;
	    private readonly string initFileName;
	    private IDbConnection connection;
	    /// <summary>
	    /// True only when the settings file has a Server element; the constructor then passes its
	    /// credentials to SqlEngine.InitUser before getting a connection.
	    /// </summary>
	    private bool useExternalConnection;
	    /// <summary>
	    /// Result of the last DoStartInit; while it is false, each loop iteration retries the key
	    /// setup.
	    /// </summary>
	    private bool isPublicKeyInitiallized;
	    /// <summary>
	    /// Per-script locks keyed "owner_scriptId"; read and changed only inside getterLock,
	    /// through GetLock and ReleaseLock.
	    /// </summary>
	    static Dictionary<String, LockWithRefCount> killingScriptLocks = new Dictionary<string, LockWithRefCount>();
	    static object getterLock = new object();
	    /// <summary>
	    /// Set by the connection-taking constructor and read by TestGetScript, which runs one key
	    /// setup and one schedule pass on this connection.
	    /// </summary>
	    internal static IDbConnection TestConnection = null;
	    internal static Boolean Testing = false;
	    /// <summary>
	    /// Passed to KillProcess as the user name, so processes killed for overrunning record this
	    /// text instead of a real user.
	    /// </summary>
	    internal static String ExceedExecutionLimit = "Exceed execution limit";
	    /// <summary>
	    /// Set to true whenever DoStartInit stores a new key pair or a changed public key; nothing
	    /// in this class resets it.
	    /// </summary>
	    public static Boolean Regeneratedkeys = false;

        /// <summary>
        /// Exceptions from loading settings, setting up the user or connecting are logged and
        /// swallowed, so the object is always constructed; a missing connection is obtained later
        /// by CheckSchedule.
        /// </summary>
        public Monitor(string initFileName)
        {
		    LogExecution.WriteLog("Enter Monitor(fileName);");
		    this.stopRequested = false;
		    this.initFileName = initFileName;
		    try
		    {
			    this.Init();
			    if (this.useExternalConnection)
			    {
				    // Must run before GetConnection so the connection uses the credentials read
				    // from the settings file.
				    SqlEngine.InitUser(this.UserName, this.UserPassword);
			    }
			
			    this.connection = SqlEngine.GetConnection();
			    if (this.connection == null)
			    {
				    LogExecution.WriteError(null, null, null, "Monitor constructor - connection is  null", null);
			    }
			    else
			    {
				    if (this.connection.State == ConnectionState.Open)
				    {
				 	    LogExecution.WriteLogExtended("Monitor constructor - connection is opened.");
				    }
			    }
		    }
		    catch (Exception ex)
		    {
			    LogExecution.WriteErrorToFile("Monitor constructor raises exception - ", ex);
		    }
	    }
	
        /// <summary>
        /// Skips settings and connection setup entirely; TestGetScript uses the stored connection
        /// instead.
        /// </summary>
        public Monitor(IDbConnection conn)
        {
            Monitor.TestConnection = conn;
            Testing = true;
        }

        public void TestGetScript(IDbConnection conn)
        {
            int p = IntPtr.Size;
            this.connection = Monitor.TestConnection;
            if (this.connection.State != ConnectionState.Open)
            {
                this.connection.Open();
            }
            // Key setup comes before the schedule pass, the same order DoMonitor uses.
            this.isPublicKeyInitiallized = DoStartInit();
            this.CheckSchedule();
        }

        /// <summary>
        /// Blocks the calling thread until RequestStop; the first schedule pass happens only after
        /// the first 30-second wait.
        /// </summary>
        public void DoMonitor()
        {
		    LogExecution.WriteLog("Monitor.DoMonitor: entering.");
		
		    this.isPublicKeyInitiallized = DoStartInit();

		    try
		    {
			    // Runs once before the loop; a failure is logged and the loop still starts.
			    SqlEngine.SetStatusInterrupted();
		    }
		    catch (Exception ex)
		    {
			    LogExecution.WriteError("Monitor.DoMonitor: exception in SqlEngine.SetStatusInterapted() ", ex);
		    }

		    LogExecution.WriteLog("Monitor.DoMonitor: start the main loop.");
		    while(true)
		    {
			    if (!this.isPublicKeyInitiallized)
			    {
				    // A failed key setup does not stop scheduling; it is retried on every pass
				    // until it returns true.
				    this.isPublicKeyInitiallized = DoStartInit();
			    }

			    if (this.stopRequested || CheckStopAndSleep(30))
			    {
				    break;
			    }
				
			    LogExecution.WriteLogExtended("Monitor.DoMonitor: before CheckSchedule();");
			    // Overdue processes are killed before new scripts are started in the same pass.
			    CheckExecutionTimeAndKill();

			    CheckSchedule();
		    }
		    // Reached only through the break above, once the stop flag is seen.
		    this.DoStopAndExit();
        }
	
        public void RequestStop()
        {
            this.stopRequested = true;
        }

        /// <summary>
        /// Reruns key setup whatever its result, then has SqlEngine check the public key directly.
        /// </summary>
        public static void ForceInitPublicKey()
        {
            DoStartInit();
            SqlEngine.HasPublicKeyDirect();
        }

        /// <summary>
        /// Active RSA key pair shared by the static key methods: DoStartInit replaces it, and
        /// ReEncryptOldKey and GenerateAndStoreKey read it.
        /// </summary>
        internal static RSACryptoServiceProvider CryptoProvider { get; set; }


        /// <summary>
        /// One scheduling pass: a connection that is not open is disposed and replaced, the
        /// executable path is refreshed, and each returned script gets that path and is run in list
        /// order. Any exception is logged and ends the pass, so scripts after the failing one wait
        /// for the next pass.
        /// </summary>
        private void CheckSchedule()
        {
            LogExecution.WriteLogExtended("Monitor.CheckSchedule(): entering.");
            try
            {
                if (this.connection == null)
                {
                    this.connection = SqlEngine.GetConnection();
                }
                else if (this.connection.State != ConnectionState.Open)
                {
                    this.connection.Dispose();
                    this.connection = SqlEngine.GetConnection();
                }

                CheckForToadExecutable();

                if (this.connection != null)
                {
                    LogExecution.WriteLogExtended("Monitor.CheckSchedule(): connection is not null ");
                }
                else
                {
                    // Covers the case where the GetConnection calls above returned null.
                    this.connection = SqlEngine.GetConnection();
                }

                List<Script> scriptsAndConnections = SqlEngine.GetScriptsAndConnections(this.connection);

                LogExecution.WriteLogExtended(String.Format("Monitor.CheckSchedule(): Get {0} scripts", scriptsAndConnections.Count));
                foreach (Script script in scriptsAndConnections)
                {
                    LogExecution.WriteLogExtended(String.Format("Monitor.CheckSchedule(): execute script {0}.{1} {2}", script.Owner, script.ScriptId, script.FullName));

                    script.TDPExecutable = this.TDPExecutable;
                    LogExecution.WriteLogExtended("Monitor.CheckSchedule(): TDP - " + this.TDPExecutable);

                    ExecuteScript(script);
                }

            }
            catch (Exception ex)
            {
                LogExecution.WriteError(null, null, null, "Monitor.CheckSchedule(): exception ", ex);
            }

            LogExecution.WriteLogExtended("Monitor.CheckSchedule(): exit.");
        }

        /// <summary>
        /// Checks every pooled process and kills those whose ExceedExecutionLimit reports true.
        /// </summary>
        private void CheckExecutionTimeAndKill()
        {
            foreach (ToadProcess toadProcess in ProcessPool.GetProcesses())
            {
                if (toadProcess.ExceedExecutionLimit())
                {
                    KillProcess(Monitor.ExceedExecutionLimit, toadProcess);
                }
            }
        }

        /// <summary>
        /// Holds the process's own write lock for the whole kill. Killed and UserThatKilled are set
        /// before the tree is killed, so they stay set even if the kill throws. Failures are logged
        /// and not rethrown, and the lock is always released in finally.
        /// </summary>
        static void KillProcess(string user, ToadProcess process)
        {
            // lock the process to make sure will not kill an exit process which may cause unknown result
            ReaderWriterLockSlim l = process.Lock;
            l.EnterWriteLock();
            try
            {
                process.Killed = true;
                process.UserThatKilled = user;
                Utils.KillProcessTree(process);
            }
            catch(Exception ex)
            {
                Script script = process.Script;
                LogExecution.WriteError(string.Format("Failed to kill process of {0}.{1}", script.Owner, script.ScriptId), ex);
            }
            finally
            {
                l.ExitWriteLock();
            }
        }

        /// <summary>
        /// Sleeps in one-second steps so a stop request is seen within about a second. For example,
        /// with 30 and a stop at 12.4 s, it returns true after the thirteenth sleep. It returns
        /// false once the full delay has passed.
        /// </summary>
        private bool CheckStopAndSleep(int delayInSec)
        {
            for (int i = 0; i < delayInSec; i++)
            {
                Thread.Sleep(1000);
                if (this.stopRequested)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// XmlDocument.Load throws on a missing or malformed file. Because Init calls this outside
        /// its try, that exception goes straight to the constructor's catch. Missing attributes
        /// read as empty strings through GetAttribute.
        /// </summary>
        private void InitSettings()
        {
            XmlDocument xmlSettingDoc = new XmlDocument();
            xmlSettingDoc.Load(this.initFileName);

            XmlNode serverRootNode = xmlSettingDoc.SelectSingleNode("//ServerInfo/Server");
            XmlElement elem;
            if (serverRootNode != null)
            {
                elem = serverRootNode as XmlElement;
                ServerName = GetAttribute(elem, "Name");
                Port = GetAttribute(elem, "Port");
                UserName = GetAttribute(elem, "Username");
                UserPassword = GetAttribute(elem, "Password");
                // Set whenever the Server element exists, even if its attributes are empty.
                this.useExternalConnection = true;
            }

            serverRootNode = xmlSettingDoc.SelectSingleNode("//ServerInfo/TDP");
            if (serverRootNode != null)
            {
                elem = serverRootNode as XmlElement;
                this.TDPExecutable = GetAttribute(elem, "path");
                enforceTDP = true;
                LogExecution.WriteLogExtended("Monitor.Init(): TDPExecutable is " + this.TDPExecutable);
            }

            serverRootNode = xmlSettingDoc.SelectSingleNode("//ServerInfo/AddDebugLog");
            if (serverRootNode != null)
            {
                elem = serverRootNode as XmlElement;
                string v = GetAttribute(elem, "value");
                // Only the text "true", in any letter case, turns debug logging on; any other
                // value leaves it as it was.
                if (!string.IsNullOrEmpty(v) && v.Equals("true", StringComparison.InvariantCultureIgnoreCase))
                {
                    LogExecution.LocalDebug = true;
                }
            }
        }

        /// <summary>
        /// Settings load first, so the TDP path and the debug flag are known before logging is set
        /// up. Errors inside the try are logged and rethrown to the constructor.
        /// </summary>
        private void Init()
        {
            InitSettings();

            LogExecution.WriteLogExtended("Monitor.Init(): enteringt.");
            try
            {
                LogExecution.Init();
                // IntPtr.Size is 4 in a 32-bit process and 8 in a 64-bit one.
                int ptrSize = IntPtr.Size;
                LogExecution.WriteLogExtended(String.Format("IntPtr.Size is {0}", ptrSize));

                if (ptrSize == 4)
                {
                    LogExecution.WriteLogExtended("32 bit process.");
                }
                else if (ptrSize == 8)
                {
                    LogExecution.WriteLogExtended("64 bit process.");
                }
                else
                {
                    LogExecution.WriteLogExtended("Unknown process.");
                }

                if (!enforceTDP)
                {
                    // Without a configured path, the path is looked up here and again on every
                    // scheduling pass.
                    this.TDPExecutable = ToadPath.GetToadPath();
                }

                // A missing or nonexistent executable is only logged; scripts still receive the
                // value.
                if (string.IsNullOrEmpty(this.TDPExecutable))
                {
                    LogExecution.WriteLogExtended("Monitor.Init(): TDP executable is not found.");
                }
                else if (!File.Exists(this.TDPExecutable))
                {
                    LogExecution.WriteLogExtended(String.Format("Monitor.Init(): TDP executable file {0} does not exist.", TDPExecutable));
                }

            }
            catch (Exception ex)
            {
                LogExecution.WriteError(null, null, null, "Monitor.Init " + ex.Message, ex);
                throw;
            }
            finally
            {
                LogExecution.WriteLogExtended("Monitor.Init(): leaving.");
            }
        }

        private string ServerName { get; set; }
        private string Port { get; set; }
        private string UserName { get; set; }
        private string UserPassword { get; set; }
        private string TDPExecutable { get; set; }


        /// <summary>
        /// Rewraps every stored script key and script connection key: each is opened with the old
        /// 1024-bit provider and wrapped again with CryptoProvider. The map goes from old value to
        /// new value, and empty results are skipped. A key that throws is logged and left as
        /// stored; this includes a duplicate, because Dictionary.Add throws on it.
        /// </summary>
        private static void ReEncryptOldKey(RSACryptoServiceProvider OldRSAProvider)
        {
            List<string> encryptedKeys = SqlEngine.GetScriptEncryptionKeys();
            Dictionary<string, string> reEncryptedKeys = new Dictionary<string, string>();
            foreach (string key in encryptedKeys)
            {
                try
                {
                    string reEncrypted = HubEncryption.RegenerateAESKey(key, OldRSAProvider, CryptoProvider);
                    if (reEncrypted != string.Empty)
                    {
                        reEncryptedKeys.Add(key, reEncrypted);
                    }

                }
                catch
                {
                    LogExecution.WriteLog("Exception re-encrypt old key:" + key);
                }
            }

            // Only keys present in the map are updated.
            SqlEngine.UpdateScriptEncryptionKey(reEncryptedKeys);

            // Both collections are cleared so the second pass starts with an empty map.
            encryptedKeys.Clear();
            reEncryptedKeys.Clear();
            encryptedKeys = SqlEngine.GetScriptConnectionEncryptionKeys();
            foreach (string key in encryptedKeys)
            {
                try
                {
                    string reEncrypted = HubEncryption.RegenerateAESKey(key, OldRSAProvider, CryptoProvider);
                    if (reEncrypted != string.Empty)
                    {
                        reEncryptedKeys.Add(key, reEncrypted);
                    }
                }
                catch
                {
                    LogExecution.WriteLog("Exception re-encrypt old key:" + key);
                }
            }

            SqlEngine.UpdateScriptConnectionEncryptionKey(reEncryptedKeys);
        }

        /// <summary>
        /// Exports the full key pair, private parameters included, encrypts it with HubEncryption
        /// and stores it together with the public key.
        /// </summary>
        private static void GenerateAndStoreKey()
        {
            byte[] encrypted = HubEncryption.GetEncryptedBytes(CryptoProvider.ExportCspBlob(true));
            SqlEngine.StoreKeys(HubEncryption.GetPublicKey(CryptoProvider), encrypted);
            Regeneratedkeys = true;
        }

        /// <summary>
        /// Chooses the active key pair. The container key comes first. A stored 2048-bit private
        /// key replaces it, a stored 1024-bit key triggers migration to the container key, and no
        /// stored key means the container key is stored. It then makes the stored public key match.
        /// Returns false on any exception, so DoMonitor retries.
        /// </summary>
        private static bool DoStartInit()
        {
            try
            {
                LogExecution.WriteLog("Monitor.DoStartInit: entering.");

                try
                {
                    LogExecution.WriteLog("Monitor.DoStartInit: FetchOrCreatePorridge for ToadSchedulerContainer");
                    CryptoProvider = HubEncryption.FetchOrCreatePorridge("ToadSchedulerContainer");
                    LogExecution.WriteLog("Monitor.DoStartInit: Get CryptoProvider ");
                }
                catch (Exception excep)
                {
                    LogExecution.WriteError("Exception in DoStartInit ", excep);
                    // A fresh 2048-bit pair is used when the container cannot be opened, so key
                    // setup can go on.
                    CryptoProvider = new RSACryptoServiceProvider(2048);
                }

                LogExecution.WriteLog("Monitor.DoStartInit: get crypto provider for ToadSchedulerContainer");

                // Get the private key
                byte[] encryptedPrivateKey = SqlEngine.GetPrivateKey();

                // Null and empty both mean no key has been stored yet.
                if (encryptedPrivateKey == null || encryptedPrivateKey.Length == 0)
                {
                    GenerateAndStoreKey();
                    LogExecution.WriteLog("Monitor.DoStartInit: store keys.");
                }
                else
                {
                    // decrypt database stored private key
                    byte[] PrivateKey = HubEncryption.GetDecryptedBytes(encryptedPrivateKey);

                    // Temporary crypto provider, for reading the key size
                    using (RSACryptoServiceProvider temCrypto = new RSACryptoServiceProvider(2048))
                    {
                        // load the private key
                        temCrypto.ImportCspBlob(PrivateKey);

                        // update crypto provider with private key if key size is 1024 and re-encrypt existing keys
                        if (temCrypto.KeySize == 1024)
                        {
                            // Must run before GenerateAndStoreKey: existing keys are rewrapped
                            // with the current CryptoProvider, and that same provider's pair is
                            // stored next. Example: the stored blob holds a 1024-bit key, and
                            // ImportCspBlob replaced the 2048-bit key the temporary provider was
                            // created with, so KeySize reads 1024 and this branch runs.
                            ReEncryptOldKey(temCrypto);

                            GenerateAndStoreKey();
                        }
                        else
                        {
                            // use private key to update
                            CryptoProvider = new RSACryptoServiceProvider(2048);
                            // Importing replaces the freshly generated key, so the stored pair
                            // wins over the container's.
                            CryptoProvider.ImportCspBlob(PrivateKey);
                        }
                    }
                }

                string genPublicKey = HubEncryption.GetPublicKey(CryptoProvider);
                string publicKeyInDatabase = SqlEngine.GetPublicKey();
                // Also rewrites the stored public key when the generated one is empty.
                if (string.IsNullOrEmpty(genPublicKey) || !genPublicKey.Equals(publicKeyInDatabase))
                {
                    LogExecution.WriteLog("Monitor.DoStartInit: store public key.");
                    SqlEngine.StoreUpdatePublicKey(genPublicKey);
                    Regeneratedkeys = true;
                }
                else
                {
                    LogExecution.WriteLog("Monitor.DoStartInit: check public key - OK.");
                }
                LogExecution.WriteLog("Monitor.DoStartInit: public key - " + genPublicKey);
                LogExecution.WriteLog("Monitor.DoStartInit: retuning true.");
                return true;
            }
            catch (Exception excep)
            {
                LogExecution.WriteError("Exception in DoStartInit ", excep);
            }
            LogExecution.WriteLog("Monitor.DoStartInit: retuning false.");
            return false;
        }

        /// <summary>
        /// Returns string.Empty, never null, when the element is null or lacks the attribute.
        /// </summary>
        private string GetAttribute(XmlElement element, string attribute)
        {
            string value = string.Empty;
            if (element != null)
            {
                if (element.HasAttribute(attribute))
                {
                    value = element.Attributes[attribute].Value;
                }
            }
            return value;
        }

        /// <summary>
        /// Only an open connection is closed; errors are logged.
        /// </summary>
        private void DoStopAndExit()
        {
            try
            {
                // Close connection to the database
                if (this.connection != null && this.connection.State == ConnectionState.Open)
                {
                    this.connection.Close();
                }
            }
            catch (Exception exc)
            {
                LogExecution.WriteError("Exception in Monitor.DoStopAndExit() ", exc);
            }
        }

        /// <summary>
        /// Refreshes the path on each pass unless the settings file fixed it; if the lookup throws,
        /// the previous path is kept.
        /// </summary>
        private void CheckForToadExecutable()
        {
            LogExecution.WriteLogExtended("Monitor.CheckForToadExecutable(): enter.");
            try
            {
                if (enforceTDP == true)
                {
                    return;
                }

                this.TDPExecutable = ToadPath.GetToadPath();

                LogExecution.WriteLogExtended("Monitor.CheckForToadExecutable(): TDPExecutable = " + this.TDPExecutable);
            }
            catch (Exception exc)
            {
                LogExecution.WriteError(null, null, null, "Exception in Monitor.CheckForToadExecutable() ", exc);
            }

            LogExecution.WriteLogExtended("Monitor.CheckForToadExecutable(): exit.");
        }

        /// <summary>
        /// Each script gets its own ScriptExecuter.
        /// </summary>
        private void ExecuteScript(Script script)
        {
            ScriptExecuter executer = new ScriptExecuter(script);
            executer.Execute();
        }

        /// <summary>
        /// Tries the per-script lock for 100 ms; if another thread holds it, nothing is done. With
        /// forceToKill false the call returns after logging, leaving processes and folder alone.
        /// Otherwise running processes are killed before the data folder is deleted. Example key:
        /// owner "HR" and scriptId "42" give "HR_42".
        /// </summary>
        public static void DeleteScriptFromServer(string owner, string scriptId, bool forceToKill, string user)
        {
            string key = owner + "_" + scriptId;
            ReaderWriterLockSlim l = GetLock(key);
            if (l.TryEnterWriteLock(100))
            {
                try
                {
                    LogExecution.WriteLogExtended( string.Format("Monitor.DeleteScriptFromServer - {0}.{1} ", owner, scriptId));

                    if (forceToKill == false)
                    {
                        //temporarily do not drop schedule table, and raise a msg
                        return;
                    }
                    // Takes the same lock again on this thread. The lock's recursion policy allows
                    // this, and its reference count goes 1, 2, 1 before the release below drops it
                    // to 0.
                    KillRunningScript(user, owner, scriptId);
                    DeleteScriptFolder(owner, scriptId);
                    LogExecution.WriteLogExtended( string.Format("Monitor.DeleteScriptFromServer: deleted the folder. {0}.{1}. ", owner, scriptId));
                    LogExecution.WriteLogExtended("Monitor.DeleteScriptFromServer: exit.");
                }
                finally
                {
                    l.ExitWriteLock();
                }
            }

            // Runs whether or not the lock was acquired, balancing the GetLock call above.
            ReleaseLock(key);
        }

        /// <summary>
        /// Also tries the per-script lock for 100 ms; on timeout no process is killed. Each
        /// matching process goes through KillProcess with the given user name recorded.
        /// </summary>
        public static void KillRunningScript(string userName, string owner, string scriptId)
        {
            string key = owner + "_" + scriptId;
            ReaderWriterLockSlim deleteScriptLock = GetLock(key);
            if (deleteScriptLock.TryEnterWriteLock(100))
            {
                try
                {
                    foreach (ToadProcess process in ProcessPool.GetProcesses(owner,scriptId))
                    {
                        KillProcess(userName, process);
                    }
                }
                finally
                {
                    deleteScriptLock.ExitWriteLock();
                }
            }
            ReleaseLock(key);
        }

        /// <summary>
        /// True when the pool holds at least one process for this owner and script.
        /// </summary>
        public static bool IsScriptRunning(string owner, string scriptId)
        {
            List<ToadProcess> processes = ProcessPool.GetProcesses(owner, scriptId);
            return processes.Count > 0;
        }

        /// <summary>
        /// Checks the database by opening a direct connection and disposing it. Returns true with
        /// an empty msg on success, and false with the exception text otherwise. A null connection
        /// also returns true.
        /// </summary>
        public static bool GetSchedulerStatus(out string msg)
        {
            msg = string.Empty;
            try
            {
                LogExecution.WriteLog( "Monitor.GetSchedulerStatus: enter.");
                using (IDbConnection cnn = SqlEngine.GetConnectionDirectly())
                {
                    if (cnn != null && cnn.State != ConnectionState.Open)
                    {
                        cnn.Open();
                    }
                }
                LogExecution.WriteLog( "Monitor.GetSchedulerStatus: leave.");
                return true;
            }
            catch (Exception ex)
            {
                LogExecution.WriteError( "Monitor.GetSchedulerStatus: raises exception ", ex);
                msg = ex.Message;
            }

            return false;

        }

        /// <summary>
        /// Delete the folder for script.
        /// </summary>
        /// <exception cref="Exception">generic exception if error</exception>
        static void DeleteScriptFolder(string owner, string scriptId)
        {
            // Errors from the delete are logged with the script's owner and id, then rethrown to
            // the caller.
            string scriptPath = Script.GetDataFolder(owner, scriptId);
            try
            {
                DeleteAllDirectory(scriptPath);

            }
            catch (Exception ex)
            {
                LogExecution.WriteError(owner, scriptId, null, "DeleteScriptFolder", ex);
                throw;
            }

        }

        /// <summary>
        /// Works depth-first, emptying subfolders before the files here. Attributes are reset to
        /// Normal because File.Delete fails on read-only files. Throws if the path does not exist.
        /// </summary>
        private static void DeleteAllDirectory(string path)
        {
            // remove files in all subfolders recursively.
            foreach (string dir in Directory.GetDirectories(path))
            {
                DeleteAllDirectory(dir);
            }

            // remove file in current directory
            foreach (string file in Directory.GetFiles(path))
            {
                File.SetAttributes(file, FileAttributes.Normal);
                File.Delete(file);
            }

            // finally remove the directory
            Directory.Delete(path, true);

        }

        /// <summary>
        /// Logs and rethrows any error from SqlEngine.DropScrip.
        /// </summary>
        static private void DropScript(string owner, string scriptId)
        {
            try
            {
                SqlEngine.DropScrip(owner, scriptId);

            }
            catch (Exception ex)
            {
                LogExecution.WriteError(owner, scriptId, null, "DropScript", ex);
                throw;
            }
        }

        /// <summary>
        /// Creates the entry on first use and increments its count; every call must be matched by
        /// one ReleaseLock with the same key.
        /// </summary>
        static ReaderWriterLockSlim GetLock(String key)
        {
            lock (getterLock)
            {
                if (!killingScriptLocks.ContainsKey(key))
                {
                    killingScriptLocks.Add(key, new LockWithRefCount());
                }
                killingScriptLocks[key].IncreaseRefCount();
                return killingScriptLocks[key];
            }
        }

        /// <summary>
        /// Removes and disposes the lock when its count reaches zero; an unknown key is ignored.
        /// </summary>
        static void ReleaseLock(String key)
        {
            lock (getterLock)
            {
                if (killingScriptLocks.ContainsKey(key))
                {
                    LockWithRefCount l = killingScriptLocks[key];
                    l.DecreaseRefCount();
                    if (l.RefCount == 0)
                    {
                        killingScriptLocks.Remove(key);
                        l.Dispose();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reader/writer lock that carries a count of current GetLock users. The count itself is not
    /// synchronized; the shown code changes it only under getterLock.
    /// </summary>
    class LockWithRefCount : ReaderWriterLockSlim
    {
        public int RefCount
        {
            get;
            private set;
        }
        /// <summary>
        /// Recursion is allowed so a thread holding the write lock can enter it again, as
        /// DeleteScriptFromServer does through KillRunningScript.
        /// </summary>
        public LockWithRefCount() : base(LockRecursionPolicy.SupportsRecursion) { this.RefCount = 0; }
        public void IncreaseRefCount() { this.RefCount++; }
        public void DecreaseRefCount() { this.RefCount--; }
    }
}
