/*
 * Runs DB2 command-line processor commands out of process. CommandExec keeps a locked pool of
 * CommandExecClient objects, and each one starts a numbered ToadDB2CLP.exe child and calls a
 * DB2CLPServer object inside it over IPC remoting. GetDB2Client picks or creates a client and
 * marks it InUse, and the client's ExecCmd forwards the command. DB2CLPServer.ExecCmd then starts
 * separate db2 processes to reset, connect or attach, set the schema and run the command from a
 * temporary file. Results come back as a serialisable DB2CLPResult, which the static ExecCmd
 * methods turn into a DatabaseException when Error is set. Whenever the pool is searched, idle
 * clients older than a timeout are killed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;

#pragma warning disable 1591

namespace Quest.Toad.DB2Wrapper 
{

  public static class CommandExec
  {
    /// <summary>
    /// The shared pool. Every search or change of this list in this class happens inside lock
    /// (clients), and AgeDB2Clients relies on its callers holding that lock.
    /// </summary>
    private static System.Collections.Generic.List<CommandExecClient> clients = new System.Collections.Generic.List<CommandExecClient>();
    /// <summary>
    /// Source of new client numbers, wrapping from 99999 back to 1. A client's number names its IPC
    /// channels and is passed to its child process.
    /// </summary>
    private static int lastClientNumber = 0;

    /// <summary>
    /// Takes each pooled client whose recorded Database and UserID match out of the pool, one per
    /// pass, then kills its server and disposes it. Busy clients are killed as well; only idle ones
    /// get a CONNECT RESET first. The lock is held just long enough to remove one entry, so Kill
    /// and Dispose run outside it.
    /// </summary>
    public static void TerminateCLPConnections(string DBAlias, string userID)
    {
      lock (clients)
      {
        // Aging first means clients that have already expired are discarded rather than matched.
        AgeDB2Clients();
      }

      CommandExecClient cmdClient = null;
      do
      {
        cmdClient = null;
        lock (clients)
        {
          for (int i = 0; i < clients.Count; i++)
          {
            cmdClient = clients[i];
            if (cmdClient.Database == DBAlias && cmdClient.UserID == userID)
            {
              clients.RemoveAt(i);
              break;
            }
            // Clearing here leaves cmdClient non-null after the for loop only when break fired,
            // that is when a match was removed, so the do loop ends on the first pass that finds
            // none.
            cmdClient = null;
          }
        }

        if (cmdClient != null)
        {
          // A busy client's server is in the middle of a command, so it is killed without asking
          // it to reset.
          if (!cmdClient.InUse)
          {
            cmdClient.ResetConnection();
          }
          cmdClient.InUse = false;
          cmdClient.KillServer();
          cmdClient.Dispose();
        }
      } while (cmdClient != null);

    }

    /// <summary>
    /// Borrows a pooled client, runs the command and releases the client again. Returns null only
    /// when GetDB2Client declines, which happens for "TERMINATE" when no client is free.
    /// </summary>
    public static string ExecCmd(string adminCmd, DB2CLPServer.Required requirements, string DBAlias, string instanceNode, string userID, string password, string currentSchema)
    {
      CommandExecClient cmdClient = GetDB2Client(adminCmd, DBAlias, userID);
      if (cmdClient == null)
      {
        // Client busy - do not proceed
        return null;
      }

      DB2CLPResult clpResult = cmdClient.ExecCmd(adminCmd, requirements, DBAlias, instanceNode, userID, password, currentSchema);
      // InUse is cleared before the error check, so a failing command does not leave the client
      // reserved.
      cmdClient.InUse = false;

      if (clpResult.Error)
      {
        throw new Quest.Toad.Exceptions.DatabaseException(clpResult.Result, clpResult.ExitCode, Quest.Toad.Util.Global.CurrentConnection, null);
      }

      return clpResult.Result;
    }

    /// <summary>
    /// Runs on a client the caller already holds and leaves InUse set, so releasing it (for example
    /// through FreeDB2Client) is up to the caller.
    /// </summary>
    public static string ExecCmd(CommandExecClient cmdClient, string adminCmd, DB2CLPServer.Required requirements, string DBAlias, string instanceNode, string userID, string password, string currentSchema)
    {
       if (cmdClient == null)
      {
         // No client given, auto-obtain one
         return ExecCmd(adminCmd, requirements, DBAlias, instanceNode, userID, password, currentSchema);
      }

      DB2CLPResult clpResult = cmdClient.ExecCmd(adminCmd, requirements, DBAlias, instanceNode, userID, password, currentSchema);

      if (clpResult.Error)
      {
        throw new Quest.Toad.Exceptions.DatabaseException(clpResult.Result, clpResult.ExitCode, Quest.Toad.Util.Global.CurrentConnection, null);
      }

      return clpResult.Result;
    }

    /// <summary>
    /// Checks credentials by running an empty command with Required.Connection, so only the CONNECT
    /// runs on the server. Passing userID as the schema matches the schema ExecConnect records, so
    /// no SET CURRENT SCHEMA follows. The connection is then reset so the client returns to the
    /// pool unconnected. Returns "" when the admin DLL cannot be used.
    /// </summary>
    public static string TestConnect(string DBAlias, string userID, string password)
    {
      if (!Util.CanUseAdminDll)
      {
        return "";
      }

      string strResult = null;

      string adminCmd = string.Empty;
      DB2CLPServer.Required requirements = DB2CLPServer.Required.Connection;

      // With a command other than "TERMINATE", GetDB2Client does not return null, so the result is
      // used directly.
      CommandExecClient cmdClient = GetDB2Client(string.Empty, DBAlias, userID);
      DB2CLPResult clpResult = cmdClient.ExecCmd(adminCmd, requirements, DBAlias, string.Empty, userID, password, userID);
      if (clpResult.Error)
      {
        cmdClient.InUse = false;
        throw new Quest.Toad.Exceptions.DatabaseException(clpResult.Result, clpResult.ExitCode, Quest.Toad.Util.Global.CurrentConnection, null);
      }

      strResult = clpResult.Result;

      cmdClient.ResetConnection();

      cmdClient.InUse = false;

      return strResult;
    }

    /// <summary>
    /// Under the lock, ages the pool and then returns a free client. One already bound to the same
    /// database and user is preferred, otherwise the first free one is used, otherwise a new one is
    /// created. Every returned client is marked InUse. For example, with client 3 busy and client 4
    /// free but bound to another database, client 4 is returned.
    /// </summary>
    public static CommandExecClient GetDB2Client(string adminCmd, string DBAlias, string userID)
    {
      CommandExecClient cmdClient = null;

      lock (clients)
      {
        // make sure old ones are dead
        AgeDB2Clients();

        System.Collections.Generic.List<int> busyClients = new System.Collections.Generic.List<int>();

        // find one currently free
        foreach (CommandExecClient client in clients)
        {
          if (!client.InUse)
          {
            if (client.Database == DBAlias && client.UserID == userID)
            {
              cmdClient = client;
              break;
            }

            // The first free client is kept as a fallback while the loop goes on looking for an
            // exact match.
            if (cmdClient == null)
            {
              cmdClient = client;
            }

          }
          else
          {
            busyClients.Add(client.Number);
          }
        }

        if (cmdClient == null)
        {
          // exclude ourselves from all clients
          if (adminCmd == "TERMINATE") return null;

          // need a new one
          if (++lastClientNumber > 99999)
          {
            // roll over the client number
            lastClientNumber = 1;
          }

          // Reaching here means every pooled client is busy, so busyClients holds all pooled
          // numbers. For example, if lastClientNumber was 99999 it wraps to 1, and if clients 1
          // and 2 are busy, newNum becomes 3.
          int newNum = lastClientNumber;

          // find a number not conflicting with in-use clients
          while (busyClients.Contains(newNum))
          {
            ++newNum;
          }

          // The constructor starts the child process, so this can throw when ToadDB2CLP.exe is
          // missing.
          cmdClient = new CommandExecClient(newNum);
          clients.Add(cmdClient);
        }

        // found one - mark in use
        cmdClient.InUse = true;
      }

      return cmdClient;
    }

    public static void FreeDB2Client(CommandExecClient cmdClient)
    {
      if (cmdClient == null) return;

      cmdClient.InUse = false;
    }

    /// <summary>
    /// Caller must hold the clients lock. Removes, kills and disposes idle clients whose last use
    /// is older than maxAge. maxAge is 5 minutes, except when IsReallyVista() is true and
    /// IsElevated() is false; then it is ElevationTimeout seconds, so 30 gives 30 s, and 0 or less
    /// expires every idle client at once.
    /// </summary>
    private static void AgeDB2Clients()
    {
      CommandExecClient cmdClient = null;

      TimeSpan maxAge = new TimeSpan(0, 5, 0);
      if (Elevation.ElevationTools.IsReallyVista() && !Elevation.ElevationTools.IsElevated())
      {
        if (Quest.Toad.Util.Global.Settings.ElevationTimeout <= 0)
        {
          maxAge = new TimeSpan(0, 0, 0);
        }
        else
        {
          maxAge = new TimeSpan(0, 0, 0, Quest.Toad.Util.Global.Settings.ElevationTimeout);
        }
      }

      int cntr = 0;

      while (cntr<clients.Count)
      {
        cmdClient = clients[cntr];

        if (!cmdClient.InUse)
        {
          // Duration() makes the age positive even if the clock moved backwards since LastUsed.
          if ((System.DateTime.Now - cmdClient.LastUsed).Duration() > maxAge)
          {
            clients.RemoveAt(cntr);
            cmdClient.KillServer();
            cmdClient.Dispose();
            // RemoveAt shifts the next client into index cntr, so the counter is not advanced.
            continue;
          }
        }

        cntr++;
      }
    }

    /// <summary>
    /// Host-side handle for one child server process, which it owns together with its IPC client
    /// channel and remote proxy. Database, UserID and Instance record what was last sent to the
    /// server, and resets and kills clear them.
    /// </summary>
    public class CommandExecClient : IDisposable
    {
      private int m_clientNumber;
      private bool m_inUse;

      private string m_database;
      private string m_instance;
      private string m_userid;

      private string m_directory;
      private System.DateTime m_lastUsed = System.DateTime.Now;

      private Process m_serverProcess;

      private System.Runtime.Remoting.Channels.Ipc.IpcClientChannel m_channel;
      private DB2CLPServer m_server;

      public CommandExecClient(int clientNumber)
      {
        m_clientNumber = clientNumber;

        StartServer();

        // now have server open a remoting conversation with it

        string strChannelName = "ToadDB2Client-" + m_clientNumber.ToString();
        m_channel = new System.Runtime.Remoting.Channels.Ipc.IpcClientChannel(strChannelName, null);
        ChannelServices.RegisterChannel(m_channel, true);

        //Client object has IPC address using URL construction syntax
        string strServerName = "ToadDB2CLP-" + m_clientNumber.ToString();
        // Activator.GetObject only builds a proxy; the first real remote call is IsReady in
        // CheckServerReady.
        m_server = (DB2CLPServer)Activator.GetObject(typeof(DB2CLPServer), "ipc://" + strServerName + "/ToadDB2CLPProcess");

        CheckServerReady();

        // A new client starts reserved, matching how GetDB2Client hands it out.
        m_inUse = true;
        m_lastUsed = System.DateTime.Now;

      }

      public bool InUse
      {
        get { return m_inUse; }
        set { m_inUse = value; }
      }

      public DateTime LastUsed
      {
        get { return m_lastUsed; }
      }

      public int Number
      {
        get { return m_clientNumber; }
      }

      public string UserID
      {
        get { return m_userid; }
      }
      public string Database
      {
        get { return m_database; }
      }
      public string Instance
      {
        get { return m_instance; }
      }

      /// <summary>
      /// Never lets a remote failure escape. An Attach request without an instance returns a -998
      /// error result without contacting the server. An exception from the server gives a -999
      /// result and kills the process, so the next call restarts it under the same number.
      /// </summary>
      public DB2CLPResult ExecCmd(string strAdminCmd, DB2CLPServer.Required requirements, string DBAlias, string instanceNode, string userID, string password, string currentSchema)
      {
        if (requirements == DB2CLPServer.Required.Attach && string.IsNullOrEmpty(instanceNode))
        {
          return new DB2CLPResult(DB2Classes.CmdClientInstanceError(), true, -998, 0);
        }

        m_lastUsed = System.DateTime.Now;

        if (m_serverProcess == null || m_serverProcess.HasExited)
        {
          // shouldn't be possible - but start the server again
          StartServer();

          // CheckServerReady
          CheckServerReady();
        }

        DB2CLPResult result;
        try
        {
          // Recorded before the call so pool matching sees the new binding; the catch path clears
          // it again through KillServer.
          m_database = DBAlias;
          m_instance = instanceNode;
          m_userid = userID;

          // db2Loaded is static and only ever set to true, so once ToadDB2 is found the loader is
          // not queried again; until then each call checks it.
          if (!db2Loaded)
          {
            lock (db2LoadCheck)
            {
              if (!db2Loaded && Toad.Util.Global.AssemblyLoader.GetAssembly("ToadDB2") != null) db2Loaded = true;
            }
          }

          string statementTerminator;
          if (db2Loaded)
          {
            statementTerminator = (string)Toad.Settings.ModuleSettings.GetSetting("DB2", "StatementTerminator");
          }
          else
          { 
            // ToadDB2 not loaded - fall back to the default terminator
            statementTerminator = ";";
          }

          result = m_server.ExecCmd(strAdminCmd, requirements, statementTerminator, DBAlias, instanceNode, userID, password, currentSchema);
        }
        catch (Exception ex)
        {
          result = new DB2CLPResult(DB2Classes.CmdClientExecError() + Environment.NewLine + ex.Message, true, -999, 0);
          KillServer();
        }

        m_lastUsed = System.DateTime.Now;
        return result;
      }

      /// <summary>
      /// Clears the recorded binding, then asks a live server to run CONNECT RESET. The process is
      /// killed when the server reports failure or the call throws, so the client is never left
      /// holding a connection in an unknown state.
      /// </summary>
      public void ResetConnection()
      {
        m_database = string.Empty;
        m_instance = string.Empty;
        m_userid = string.Empty;

        if (m_serverProcess == null || m_serverProcess.HasExited) return;

        try
        {
          if (!m_server.ResetConnection())
          {
            KillServer();
          }
        }
        catch 
        {
          KillServer();
        }

      }

      /// <summary>
      /// Launches Plugins\DB2\ToadDB2CLP.exe with no window. The application directory is prepended
      /// to PATH when it is not already in it. The arguments are the client number, DB2PATH\BIN (or
      /// "" when DB2PATH is unset or missing) and the application data directory, each directory
      /// quoted. With DB2PATH X:\DB2 and number 3 this gives 3 "X:\DB2\BIN" "…".
      /// </summary>
      private void StartServer()
      {
        m_serverProcess = new Process();

        string strExe = Toad.Util.Global.ResolveAppPath("Plugins\\DB2\\ToadDB2CLP.exe");
        ProcessStartInfo si = new ProcessStartInfo(strExe);
        si.UseShellExecute = false;
        si.CreateNoWindow = true;
        si.WorkingDirectory = Toad.Util.Global.ResolveAppPath("Plugins\\DB2");
        

        // make sure that the child processes can be found by adding the application path to the search path
        System.Collections.Specialized.StringDictionary env = si.EnvironmentVariables;

        string strPath = Environment.GetEnvironmentVariable("PATH");
        // A substring test, so a longer PATH entry that contains the directory also counts as
        // present.
        if (!strPath.Contains(Toad.Util.Global.ApplicationDirectory))
        {
          strPath = Toad.Util.Global.ApplicationDirectory + ";" + strPath;
        }
        env["PATH"] = strPath;

        m_directory = Environment.GetEnvironmentVariable("DB2PATH");
        if (!(string.IsNullOrEmpty(m_directory) || !Directory.Exists(m_directory)))
        {
          if (!m_directory.EndsWith("\\"))
            m_directory += "\\";
          m_directory += "BIN";
        }
        else
        {
          m_directory = string.Empty;
        }

        si.Arguments = m_clientNumber.ToString() + " \"" + m_directory + "\" \"" + Toad.Util.Global.ApplicationDataDirectory + "\"";

        m_serverProcess.StartInfo = si;

        if (!System.IO.File.Exists(m_serverProcess.StartInfo.FileName))
        {
          throw new System.IO.FileNotFoundException("Unable to locate ToadDB2CLP", m_serverProcess.StartInfo.FileName);
        }

        m_serverProcess.Start();
      }

      /// <summary>
      /// Polls IsReady up to 100 times, 100 ms apart, which is about 10 seconds. A remote exception
      /// counts as not ready. It returns without error even if the server never becomes ready.
      /// </summary>
      private void CheckServerReady()
      {
        bool bReady = false;

        for (int checkCount = 0; checkCount < 100; checkCount++)
        {
          try
          {
            bReady = m_server.IsReady();
          }
          catch
          {
            // assume that the ready check failed
          }

          if (bReady) break;

          System.Threading.Thread.Sleep(100);
        }
      }

      /// <summary>
      /// Clears the recorded binding and stops the child process. The channel and proxy stay
      /// registered until Dispose.
      /// </summary>
      public void KillServer()
      {
        m_database = string.Empty;
        m_instance = string.Empty;
        m_userid = string.Empty;

        if (m_serverProcess != null && !m_serverProcess.HasExited)
        {
          try
          {
            m_serverProcess.Kill();
          }
          catch
          {
            // assume that kill failed because the process has already exited.
          }
        }
      }

      /// <summary>
      /// Drops the proxy and unregisters the channel but does not stop the process, which is why
      /// the pool calls KillServer before Dispose.
      /// </summary>
      public void Dispose()
      {
        GC.SuppressFinalize(this);
        Dispose(true);
      }

      protected void Dispose(bool disposing)
      {
        m_server = null;
        if (m_channel != null)
        {
          ChannelServices.UnregisterChannel(m_channel);
          m_channel = null;
        }
      }

      /// <summary>
      /// Lock object and flag shared by every client in the process for the ToadDB2 load check.
      /// </summary>
      private static object db2LoadCheck = new object();
      private static bool db2Loaded = false;

    }

  }



  /// <summary>
  /// A serialisable object returned by the AGENT server
  /// </summary>
  [Serializable()]
  public class DB2CLPResult : System.Runtime.Serialization.ISerializable
  {
    /// <summary>
    /// Output text of the call, with stderr appended after stdout by the server.
    /// </summary>
    private string m_result;
    private bool m_bError;
    /// <summary>
    /// db2 process exit code, or -998/-999 when the client built the result itself.
    /// </summary>
    private int m_exitCode;
    /// <summary>
    /// SQLCODE read from the last output line, 0 when that line is not an integer.
    /// </summary>
    private int m_sqlcode;


    #region getters and setters
    public string Result
    {
      get { return m_result; }
      set { m_result = value; }
    }

    public bool Error
    {
      get { return m_bError; }
      set { m_bError = value; }
    }

    public int ExitCode
    {
      get { return m_exitCode; }
      set { m_exitCode = value; }
    }

    public int SQLCode
    {
      get { return m_sqlcode; }
      set { m_sqlcode = value; }
    }

    #endregion

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="result"></param>
    public DB2CLPResult(string result, bool bError, int exitCode, int sqlcode)
    {
      m_result = result;
      m_bError = bError;
      m_exitCode = exitCode;
      m_sqlcode = sqlcode;
    }

    #region ISerializable Members

    /// <summary>
    /// Reads entries by name, so their order does not matter; unknown names are ignored and missing
    /// ones keep default values.
    /// </summary>
    public DB2CLPResult(System.Runtime.Serialization.SerializationInfo sinfo, System.Runtime.Serialization.StreamingContext context)
    {
      foreach (System.Runtime.Serialization.SerializationEntry entry in sinfo)
      {
        switch (entry.Name)
        {
          case "Result":
            Result = sinfo.GetString(entry.Name);
            break;
          case "Error":
            Error = sinfo.GetBoolean(entry.Name);
            break;
          case "ExitCode":
            ExitCode = sinfo.GetInt32(entry.Name);
            break;
          case "SQLCode":
            SQLCode = sinfo.GetInt32(entry.Name);
            break;
        }
      }
    }

    public DB2CLPResult()
    {

    }

    /// <summary>
    /// The names written here must match the cases in the deserialising constructor.
    /// </summary>
    void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo sinfo, System.Runtime.Serialization.StreamingContext context)
    {
      sinfo.SetType(typeof(DB2CLPResult));

      sinfo.AddValue("Result", m_result);
      sinfo.AddValue("Error", m_bError);
      sinfo.AddValue("ExitCode", m_exitCode);
      sinfo.AddValue("SQLCode", m_sqlcode);
    }

    #endregion

  }

  /// <summary>
  /// Lives in the child process and runs each step as a separate db2 process. It relies on a
  /// CONNECT made in one db2 run still being in effect for the next, and tracks that in
  /// m_bConnected. The remote proxy calls ExecCmd, ResetConnection and IsReady.
  /// </summary>
  public sealed class DB2CLPServer : MarshalByRefObject
   {
    /// <summary>
    /// Process-wide state shared by every instance. ExecCmd sets inUse and lastUsed, and IsReady
    /// reports ready.
    /// </summary>
    private static string db2ServerNumber;
    private static string db2Directory;
    private static string tempDataDirectory;
    private static bool ready = false;
    private static bool inUse = false;
    private static System.DateTime lastUsed;

    private bool m_bConnected = false;
    private bool m_bAttached = false;
    private string m_database = string.Empty;
    private string m_instance = string.Empty;
    private string m_terminator = string.Empty;
    private string m_userID = string.Empty;
    private string m_currentSchema = string.Empty;

    /// <summary>
    /// The same literal makes GetDB2Client refuse to create a new client.
    /// </summary>
    public const string strCLPTerminate = "TERMINATE";

    #region Event Catcher Code

    /// <summary>
    /// Static, so every subscriber in the process hears a terminate from any instance.
    /// </summary>
    public static event EventHandler Terminate;
    #endregion

    #region static getters / setters
    public static string DB2ServerNumber
    {
      get { return DB2CLPServer.db2ServerNumber; }
      set { DB2CLPServer.db2ServerNumber = value; }
    }

    public static string DB2Directory
    {
      get { return DB2CLPServer.db2Directory; }
      set { DB2CLPServer.db2Directory = value; }
    }

    public static string TempDataDirectory
    {
      get { return DB2CLPServer.tempDataDirectory; }
      set { DB2CLPServer.tempDataDirectory = value; }
    }

    public static bool Ready
    {
      get { return DB2CLPServer.ready; }
      set { DB2CLPServer.ready = value; }
    }

    public static bool InUse
    {
      get { return DB2CLPServer.inUse; }
      set { DB2CLPServer.inUse = value; }
    }

    public static DateTime LastUsed
    {
      get { return DB2CLPServer.lastUsed; }
      set { DB2CLPServer.lastUsed = value; }
    }
    #endregion

    #region Server Instance fields

    public string Database
    {
      get { return m_database; }
      set { m_database = value; }
    }
    public string Instance
    {
      get { return m_instance; }
      set { m_instance = value; }
    }
    public string Terminator
    {
      get { return m_terminator; }
      set { m_terminator = value; }
    }
    public string UserID
    {
      get { return m_userID; }
      set { m_userID = value; }
    }
    public string CurrentSchema
    {
      get{ return m_currentSchema; }
      set{ m_currentSchema = value; }
    }

    #endregion

    /// <summary>
    /// Public instance method called by the client to see whether the object is ready.
    /// </summary>
    /// <returns></returns>
    public bool IsReady()
    {
      return DB2CLPServer.ready;
    }

    /// <summary>
    /// Connection, Attach and None take the implicit values 0, 1 and 2, so CLP and OSCommand
    /// continue the sequence. ExecCmd only distinguishes Connection and Attach: the other values
    /// run with no connect or attach and force a reset of an existing connection.
    /// </summary>
    public enum Required { 
      Connection,
      Attach,
      None,
      // members the DB2 plug-in (055) uses
      CLP = 3,
      OSCommand = 4,
    }

    public void TerminateCLPDB2bp()
    {
      ExecCmd(DB2CLPServer.strCLPTerminate, Required.None, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
    }
    
    /// <summary>
    /// Returns true when there was nothing to reset or CONNECT RESET succeeded; ExecReset reports
    /// an error flag, hence the negation.
    /// </summary>
    public bool ResetConnection()
    {
      if (!m_bConnected) return true;

      string strResult = string.Empty;
      string strError = string.Empty;
      int int_sqlcode = 0;
      Process process = GetDB2Process();

      return !ExecReset(process, out strResult, out strError, out int_sqlcode);
    }


    /// <summary>
    /// Runs, in order: TERMINATE (returning early), a reset when the current connection does not
    /// fit, connect or attach, schema change, the command itself, and a DETACH after an attach.
    /// Each later step is skipped once an earlier one sets bExecError. Returns the combined output,
    /// the error flag, the exit code of the last db2 run and the parsed SQLCODE.
    /// </summary>
    public DB2CLPResult ExecCmd(string adminCmd, Required requirements, string terminator, string DBAlias, string instanceNode, string userID, string password, string currentSchema)
    {
      bool bExecError = false;
      bool bConnectError = false;

      string strResult = string.Empty;
      string strError = string.Empty;
      int exitCode = 0;
      int sqlCode = 0;

      DB2CLPServer.inUse = true;
      lastUsed = System.DateTime.Now;

      // The variable is reused here as the "this is TERMINATE" flag.
      bConnectError = adminCmd == strCLPTerminate;

      Process process = GetDB2Process();
      ProcessStartInfo si = process.StartInfo;

      if (bConnectError)
      {
        // Termination command
        si.Arguments = strCLPTerminate;
        ExecDB2(process, out strResult, out strError, out sqlCode);
        m_bConnected = false;
        m_bAttached = false;
        OnTerminate(new EventArgs());
        // The early return reports success with exit code 0 whatever the CLP printed.
        return (new DB2CLPResult(strResult, false, 0, 0));
      }

      // For example, when connected to SAMPLE as A, a Connection request for SAMPLE as B first
      // runs CONNECT RESET and then connects as B.
      if (m_bConnected)
      {
        if (requirements != Required.Connection || m_database != DBAlias || m_userID != userID)
        {
          bExecError = ExecReset(process, out strResult, out strError, out sqlCode);
        }
      }
      if (!bExecError)
      {
        if (!m_bConnected)
        {
          if (requirements == Required.Connection)
          { bExecError = ExecConnect(process, DBAlias, userID, password, out strResult, out strError, out sqlCode); }
          else if (requirements == Required.Attach)
          { bExecError = ExecAttach(process, instanceNode, userID, password, out strResult, out strError, out sqlCode); }
        }
      }

      // Change current schema only if the connection left OK and we are now connected (We may have connected above)
      if (!bExecError && m_bConnected && !string.IsNullOrEmpty(currentSchema))
      {
        // Skipped when the schema already matches; after a fresh connect the recorded schema is
        // the user ID. A quote in the name is doubled for SQL and then backslash-escaped for the
        // command line, so ab"c becomes "ab""c" and then \"ab\"\"c\".
        if (m_currentSchema != currentSchema)
        {
          si.Arguments = EscapeCmd(string.Format("SET CURRENT SCHEMA \"{0}\"", currentSchema.Replace("\"", "\"\"")));
          bExecError = !ExecDB2(process, out strResult, out strError, out sqlCode);
          if (!bExecError)
          {
            m_currentSchema = currentSchema;
          }
        }
      }

      // The command goes through a file named after this server's number, so concurrent servers do
      // not overwrite each other's file. For example, with terminator ";" the text SELECT 1 is
      // written as SELECT 1;. It runs as -td; -ec -f"…\Server7.tmp", where -ec makes db2 print the
      // SQLCODE last for ExecDB2 to parse.
      if (!bExecError && !string.IsNullOrEmpty(adminCmd))
      {
        // Execute command
        string tempFile = DB2CLPServer.tempDataDirectory + @"\" + "Server" + DB2CLPServer.db2ServerNumber + @".tmp";

        if (adminCmd.EndsWith(terminator))
        {
          File.WriteAllText(tempFile, adminCmd);
        }
        else
        {
          File.WriteAllText(tempFile, adminCmd + terminator);
        }

        si.Arguments = "-td" + terminator + " -ec -f\"" + tempFile + "\"";
        bExecError = !ExecDB2(process, out strResult, out strError, out sqlCode);

        try
        {
          File.Delete(tempFile);
        }
        catch
        {
        }
      }

      if (!string.IsNullOrEmpty(strError))
      {
        if (!string.IsNullOrEmpty(strResult))
        {
          strResult += Environment.NewLine;
        }
        strResult += strError;
      }

      try
      {
        // process is one object restarted for every db2 run in this call, so this is the last
        // run's exit code; when nothing was started, ExitCode throws InvalidOperationException.
        exitCode = process.ExitCode;
      }
      catch (InvalidOperationException)
      {
        // No process was run for this call; the exit code stays 0.
      }

      // An attach lasts only for this call. The DETACH runs after the exit code is read, so it
      // does not affect the result, and it clears all recorded state.
      if (m_bAttached)
      {
        // Logout from instance
        si.Arguments = "DETACH";
        process.Start();                // Start the process
        process.WaitForExit();         // Wait for the process to finish
        m_bAttached = false;
        m_database = string.Empty;
        m_instance = string.Empty;
        m_userID = string.Empty;
        m_currentSchema = string.Empty;
      }

      // For example, "\r\nok\r\r\n" becomes "ok".
      char[] charsToTrim = { '\r', '\n' };
      strResult = strResult.Trim(charsToTrim);
      strResult = strResult.Replace("\r\r", "\r");

      lastUsed = System.DateTime.Now;
      inUse = false;

      return (new DB2CLPResult(strResult, bExecError, exitCode, sqlCode));
    }

    /// <summary>
    /// Backslash-escapes double quotes so the text survives as a process argument.
    /// </summary>
    private static string EscapeCmd(string cmd)
    {
      return cmd.Replace("\"", "\\\"");
    }

    private static string EscapeLiteral(string value)
    {
      // Doubles single quotes for a quoted SQL literal, so pa'ss is sent as 'pa''ss'; null passes
      // through unchanged.
      return value == null ? value : value.Replace("'", "''");
    }

    /// <summary>
    /// A fresh unstarted db2 process with stdout and stderr redirected, run in db2Directory.
    /// Callers set Arguments before each Start.
    /// </summary>
    private static Process GetDB2Process()
    {
      Process process = new Process();

      ProcessStartInfo si = new ProcessStartInfo("db2");
      si.UseShellExecute = false;
      si.RedirectStandardError = true;
      si.RedirectStandardOutput = true;
      si.CreateNoWindow = true;
      si.WorkingDirectory = DB2CLPServer.db2Directory;
      process.StartInfo = si;

      return process;
    }

    /// <summary>
    /// Returns true on error. Output containing "SQL30082" counts as failure even when ExecDB2
    /// reported success. On success it records the database and user, and takes the user ID as the
    /// current schema.
    /// </summary>
    private bool ExecConnect(Process db2CLP, string DBAlias, string userID, string password, out string strResult, out string strError, out int int_sqlcode)
    {
      bool bExecError = false;

      db2CLP.StartInfo.Arguments = EscapeCmd("CONNECT TO " + DBAlias + " USER " + userID + " USING '" + EscapeLiteral(password) + "'");
      bExecError = !ExecDB2(db2CLP, out strResult, out strError, out int_sqlcode);

      if (!bExecError)
      {
        if (strResult.Contains("SQL30082"))
        {
          // password Expired Or Needs To Be Reset
          bExecError = true;  // fall through to failure code
        }
        else
        {
          m_bConnected = true;
          m_database = DBAlias;
          m_userID = userID;
          m_currentSchema = userID;
        }
      }

      return bExecError;
    }

    /// <summary>
    /// Returns true on error. The USER clause is added only when a user ID is given. A successful
    /// attach sets m_bAttached, not m_bConnected.
    /// </summary>
    private bool ExecAttach(Process db2CLP, string instanceNode, string userID, string password, out string strResult, out string strError, out int int_sqlcode)
    {
      bool bExecError = false;

      string sCmd = "ATTACH TO " + instanceNode;

      if (!string.IsNullOrEmpty(userID))
      {
        sCmd += " USER " + userID + " USING '" + EscapeLiteral(password) + "'";
      }

      db2CLP.StartInfo.Arguments = EscapeCmd(sCmd);
      bExecError = !ExecDB2(db2CLP, out strResult, out strError, out int_sqlcode);

      if (!bExecError)
      {
        m_bAttached = true;
        m_instance = instanceNode;
        m_userID = userID;
      }

      return bExecError;
    }

    /// <summary>
    /// Returns true on error and clears the connection state only when the reset succeeds.
    /// </summary>
    private bool ExecReset(Process db2CLP, out string strResult, out string strError, out int int_sqlcode)
    {
      bool bExecError = false;

      db2CLP.StartInfo.Arguments = "CONNECT RESET";
      bExecError = !ExecDB2(db2CLP, out strResult, out strError, out int_sqlcode);

      if (!bExecError)
      {
        m_bConnected = false;
        m_database = string.Empty;
        m_instance = string.Empty;
        m_userID = string.Empty;
        m_currentSchema = string.Empty;
      }

      return bExecError;
    }

    /// <summary>
    /// Returns true on success, unlike the Exec helpers above. The last stdout line is parsed as
    /// the SQLCODE and, when it parses, is cut from the returned text. Failure is an exit code
    /// below 0 or of 4 and above, or a negative SQLCODE. Otherwise the first "DB2" token is
    /// checked: "DB21234E" fails because 'E' follows its four digits. When that token does not
    /// match, the first "SQL" token is checked: "SQL2019N" fails.
    /// </summary>
    private static bool ExecDB2(Process db2CLP, out string strResult, out string strError, out int int_sqlcode)
    {
      int int_pos;
      db2CLP.Start();                // Start the process
      string StdOut = db2CLP.StandardOutput.ReadToEnd();

      strError = db2CLP.StandardError.ReadToEnd();

      db2CLP.WaitForExit();          // Wait for the process to finish

      int_sqlcode = 0;
      strResult = string.Empty;

      if (!string.IsNullOrEmpty(StdOut))
      {
        strResult = StdOut.TrimEnd();
        // int_pos becomes the start of the last line, or stays -1 when there is only one line,
        // which then keeps the whole output.
        if ((int_pos = strResult.LastIndexOf('\n')) >= 0)
        {
          strResult = strResult.Substring(++int_pos);
        }

        if ((int.TryParse(strResult, out int_sqlcode)) && int_pos > 0)
        {
          StdOut = StdOut.Substring(0, int_pos);
        }
        strResult = StdOut;
      }

      if ((db2CLP.ExitCode < 0) || (db2CLP.ExitCode >= 4) || (int_sqlcode < 0))   // Command finished with an error code or an negative sqlcode
        return false;

      if (string.IsNullOrEmpty(strResult))
        return true;

      // Now examine the string for embedded sqlcodes
      int int_sqlcodeCheck;
      bool returnValue = true;

      int_pos = StdOut.IndexOf("DB2");
      if ((int_pos >= 0) && ((StdOut.Length >= int_pos + 8) && int.TryParse(StdOut.Substring(int_pos + 3, 4), out int_sqlcodeCheck)))
      {
        returnValue = StdOut[int_pos + 7] != 'E';   // Critical error
      }
      else
      {
        int_pos = StdOut.IndexOf("SQL");
        if ((int_pos >= 0) && ((StdOut.Length >= int_pos + 8) && int.TryParse(StdOut.Substring(int_pos + 3, 4), out int_sqlcodeCheck)))
        {
          if (int_sqlcodeCheck == 2019)
            returnValue = false;
        }
      }
      return returnValue;

    }

    #region Event catcher methods

    private void OnTerminate(EventArgs e)
    {
      if (Terminate != null)
      {
        Terminate(this, e);
      }
    }
    #endregion

    // Override MarshalByRefObject
    public override object InitializeLifetimeService()
    {
      System.Runtime.Remoting.Lifetime.ILease lease = (System.Runtime.Remoting.Lifetime.ILease)base.InitializeLifetimeService();

      if (lease.CurrentState == System.Runtime.Remoting.Lifetime.LeaseState.Initial)
      {
        // A zero initial lease time makes the lease infinite, so the server object is not
        // collected while the host keeps only its proxy.
        lease.InitialLeaseTime = new TimeSpan(0);
      }

      return lease;
    }

  }
}
