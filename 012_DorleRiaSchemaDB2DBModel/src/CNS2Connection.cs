/*
 * Wraps an IBM DB2 connection for the schema model: it builds a DB2 connection string from the
 * stored connection options, opens the connection and runs queries, readers, non-queries and
 * multi-statement scripts. It also lists catalog objects, choosing SYSIBM catalog SQL when the
 * server type is DBInd.DB2 and SYSCAT SQL when it is DBInd.Oracle. Static sorted lists of catalog
 * aliases, nodes and broadcast-discovered servers are filled by thread-pool work that the
 * constructor queues, and two state flags track that work. ConvertToFullConnection and the alias
 * listing poll the catalog flag for up to about a minute. Most listing methods open a connection
 * only for their own use and close it again afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IBM.Data.DB2;
using Quest.Toad.DB2.ProviderCommon;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.General.SysInterfaces;
using DorleRia.General.Sys;
using System.Text.RegularExpressions;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Text;
using System.IO;
using Quest.Toad.Util;
using System.Windows.Forms;
using Quest.Toad.Notification;
using Quest.Toad.DB2Wrapper;
using System.Reflection;

namespace DorleRia.Schema.DB2.DBModel
{
	/// <summary>
	/// DB2 implementation of CNSConnection. Every operation casts the underlying connection to
	/// DB2Connection, and the server type is cached in m_indServerType so it stays available when
	/// the connection is closed.
	/// </summary>
	[Serializable]
	public class CNS2Connection : CNSConnection
	{
        /// <summary>
        /// Path of a trace file in the application startup folder. The static constructor deletes
        /// it once, when the type is first initialised.
        /// </summary>
        public static readonly string s_sTraceCommands = Application.StartupPath + "\\TraceCommands.txt";

		#region IConnection

		#region Interface methods

		/// <summary>
		/// Each new instance calls StartDB2InfoExtraction, but the static flags let the background
		/// catalog and broadcast work be queued only on the first call in the process. Each
		/// construction also clears temporary files through the common helper.
		/// </summary>
		public CNS2Connection()
		{
			StartDB2InfoExtraction();
			CommonPLHelper.ClearTempFiles();
		}

		/// <summary>
		/// Cached server type, filled by Connect, by the setter, by Clone and by the getter.
		/// GetTablesWithData and ExtractFunctionsNames read this field directly and not the
		/// property.
		/// </summary>
		private DBInd m_indServerType;
		/// <summary>
		/// With an open connection, the getter takes the type from the driver. With a closed
		/// connection it takes the DbType saved in the options. If neither is available, it returns
		/// the last cached value.
		/// </summary>
		public DBInd DB2ServerType
		{
			get
			{
				if (m_idbConnection != null && m_idbConnection.State == ConnectionState.Open)
				{
					// The assignment inside the argument also writes the driver's ServerType into
					// m_ConnectionOptions.DbType, so the getter can still answer after the
					// connection is closed.
					m_indServerType = CNS2Connection.SwitchServerType(m_ConnectionOptions.DbType = ((DB2Connection)m_idbConnection).ServerType);
				}
				else
					if (m_ConnectionOptions.DbType != null)
						m_indServerType = CNS2Connection.SwitchServerType(m_ConnectionOptions.DbType);
				return m_indServerType;
			}
			set	{ m_indServerType = value; }
		}

		/// <summary>
		/// Removes any trace file left from an earlier run. Failures such as a missing file or no
		/// write access are ignored, so type initialisation cannot throw here.
		/// </summary>
		static CNS2Connection()
		{
			try
			{
				System.IO.File.Delete(s_sTraceCommands);
			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>
		/// Output category shared by every execution-trace message that this class posts to the
		/// notification output.
		/// </summary>
		private static OutputCategory Category = new OutputCategory("Execution trace");

		/// <summary>
		/// Only the exact, case-sensitive string "DB2" gives DBInd.DB2. Null and any other text
		/// give DBInd.Oracle, which selects the SYSCAT queries and which ToString labels as
		/// DB2/LUW.
		/// </summary>
		public static DBInd SwitchServerType(string sServerType)
		{
			return sServerType != null && sServerType == "DB2" ? DBInd.DB2 : DBInd.Oracle;
		}

		/// <summary>
		/// Only null or a DB2Connection is accepted, because every method below casts the stored
		/// connection to DB2Connection without checking.
		/// </summary>
		public override IDbConnection Connection
		{
			set
			{
				if (value != null && !(value is DB2Connection))
					throw new ArgumentException("Connection must be IBM.Data.DB2.DB2Connection object", "value");
				m_idbConnection = value;
			}
			get	{ return m_idbConnection; }
		}

        /// <summary>
		/// Open a connection to the database, using connection options
		/// </summary>
		public override void Connect()
		{
			// Fake, non-existent and explicit-reference-only options return without opening
			// anything. Callers that check the connection state after Connect then throw
			// Exc_CanNotConnect.
			if (m_ConnectionOptions.IsFake || m_ConnectionOptions.NotExists || m_ConnectionOptions.ConnectionType == ConnectionTypeInd.ExplicitReferenceOnly)
			{
				return;
			}
			// An existing connection object is reopened with the connection string it already has.
			// Options changed after the first connect do not reach it through this path. The
			// compatible version is computed only while it is still null.
			if (m_idbConnection != null)
			{
				if (m_idbConnection.State != ConnectionState.Open)
					m_idbConnection.Open();
				if (m_CompatibleVersion == null)
					this.UpdateCompatibleVersion();
				return;
			}

			// Alias-based options must name an alias. The catalog lookup replaces the options with
			// the database name, host and port found for that alias. Any failure is swallowed, so
			// connecting continues with the options as they were.
			if (m_ConnectionOptions.ConnectByDBAlias)
				if (String.IsNullOrEmpty(m_ConnectionOptions.DBAlias))
					throw new ApplicationException("Wrong connection params: 'ConnectByDBAlias' is 'true' while 'DBAlias' is null or empty.");
				else
					try
					{
						m_ConnectionOptions = ConvertToFullConnection(m_ConnectionOptions);
					}
					catch (Exception) { }

			// Construct connection string
			DB2ConnectionStringBuilder conStr = new DB2ConnectionStringBuilder();
			// A custom connection string is used exactly as given. The password from the options
			// is not added to it later.
			if (this.m_ConnectionOptions.UseCustomConnString)
				conStr = new DB2ConnectionStringBuilder(this.m_ConnectionOptions.CustomConnectionString);
			else
				if (this.m_ConnectionOptions.ConnectionType == ConnectionTypeInd.OleDB)
				{
					// The OleDB connection type passes DataSource as the server with no port and
					// uses DBAlias as the database name.
					conStr.Server = this.m_ConnectionOptions.DataSource;
					if (!String.IsNullOrEmpty(this.m_ConnectionOptions.Login))
						conStr.UserID = this.m_ConnectionOptions.Login;
					conStr.Database = this.m_ConnectionOptions.DBAlias;
					conStr.Pooling = false;
				}
				else
				{
					// Server is set only when not connecting by alias and DataSource is neither
					// empty, ".", nor "<LOCAL>" in any letter case. For example, DataSource
					// "host1" with Port null gives "host1:50000". Otherwise Server stays unset.
					if (!this.m_ConnectionOptions.ConnectByDBAlias && !String.IsNullOrEmpty(this.m_ConnectionOptions.DataSource) && this.m_ConnectionOptions.DataSource != "." && this.m_ConnectionOptions.DataSource.ToUpperInvariant() != "<LOCAL>")
						conStr.Server = String.Format("{0}:{1}", this.m_ConnectionOptions.DataSource, this.m_ConnectionOptions.Port ?? "50000");
					if (!String.IsNullOrEmpty(this.m_ConnectionOptions.Login))
						conStr.UserID = this.m_ConnectionOptions.Login;
					// When connecting by alias, the alias itself is the database name. Otherwise
					// CurrentDB is used, which ConvertToFullConnection may already have filled
					// from the catalog.
					conStr.Database = this.m_ConnectionOptions.ConnectByDBAlias ? this.m_ConnectionOptions.DBAlias : this.m_ConnectionOptions.CurrentDB;
					conStr.Pooling = false;
				}

			// And check if we need to cut the connection or not. Can't check it earlier because password could
			// be stored for the future use somehow...
			if (m_idbConnection != null && m_idbConnection.State == ConnectionState.Open &&
				m_idbConnection.ConnectionString == conStr.ToString())
				return;

			// The password is added only after the comparison with the open connection's string.
			// It is skipped for custom strings, which must carry their own credentials.
			if (!String.IsNullOrEmpty(this.m_ConnectionOptions.Password) && !this.m_ConnectionOptions.UseCustomConnString)
				conStr.Password = this.m_ConnectionOptions.Password;

			// Create and open a connection
			Disconnect();
			// A new DB2Connection is built from the final string. Pooling was switched off in both
			// built branches.
			m_idbConnection = (IDbConnection)new DB2Connection(conStr.ToString());
			((DB2Connection)m_idbConnection).InfoMessage += new DB2InfoMessageEventHandler(Connection_InfoMessage);
			m_idbConnection.Open();
			// The server type is cached right after opening, because DB2ServerType and the listing
			// queries depend on it.
			m_indServerType = CNS2Connection.SwitchServerType(((DB2Connection)m_idbConnection).ServerType);
			// Runs on every fresh connection so that m_CompatibleVersion reflects this server
			// before ServerVersion is read.
			UpdateCompatibleVersion();
		}

		/// <summary>
		/// Close connection to the db and destroy connection options
		/// </summary>
		public override void Disconnect()
		{
			// Only closes the connection and keeps the object. A later Connect reopens the same
			// connection object and its connection string.
			if (m_idbConnection != null && m_idbConnection.State != ConnectionState.Closed)
			{
				m_idbConnection.Close();
			}
		}

		/// <summary>
		/// Execute command and return as DataTable
		/// </summary>
		/// <param name="sQuery">Command</param>
		/// <param name="slParameters">Parameters</param>
		/// <returns>Command execution results</returns>
		public override System.Data.DataTable ExecuteQuery(ref string sQuery, System.Collections.SortedList slParameters)
		{
			// Connects lazily. Connect can return without opening the connection, for example with
			// fake options, so the state is checked again and Exc_CanNotConnect is thrown in that
			// case.
			if (m_idbConnection == null || m_idbConnection.State != ConnectionState.Open)
			{
				Connect();
				if (m_idbConnection == null || m_idbConnection.State != ConnectionState.Open)
					throw new ApplicationException(DorleRia.Schema.DB2.DBModel.Properties.Resources.Exc_CanNotConnect);
			}

			// A CommandTimeout of 0 makes the ADO.NET provider wait without limit. The text is
			// sent as plain SQL with no rewriting.
			IBM.Data.DB2.DB2Command icmd = new IBM.Data.DB2.DB2Command(sQuery, (DB2Connection)m_idbConnection);
			icmd.CommandTimeout = 0;
			icmd.CommandType = CommandType.Text;

			// Add parameters
			if (slParameters != null)
			{
				// Parameters are added in the SortedList's sorted key order, with each key as the
				// parameter name and the stored object as its value.
				for (int i = 0; i < slParameters.Count; i++)
				{
					if ((string)slParameters.GetKey(i) != null)
						icmd.Parameters.Add((string)slParameters.GetKey(i), slParameters.GetByIndex(i));
				}
			}

			// Execute command
			DB2DataAdapter idda = new DB2DataAdapter(icmd);
			DataTable idt = new DataTable();

			try
			{
				// Fill reads the whole result set into memory. DB2 errors are rethrown with the
				// query text prepended, and the original exception is kept as the inner exception.
				idda.Fill(idt);
			}
			catch (DB2Exception e)
			{
				throw new ApplicationException(string.Format("Query: {0}\r\n\r\nError mesage: {1}", sQuery, e.Message), e);
			}

			return idt;
		}

        /// <summary>
        /// Execute command and return as DataReader
        /// </summary>
        /// <param name="sQuery">Command</param>
        /// <param name="slParameters">Parameters</param>
        /// <returns>Command execution results</returns>
        public override IDataReader ExecuteReader(ref string sQuery, System.Collections.SortedList slParameters)
		{
			// Delegates with a timeout argument of -1.
			return ExecuteReader(ref sQuery, slParameters, -1);
		}
        /// <summary>
        /// Execute command and return as DataReader
        /// </summary>
        /// <param name="sQuery">Command</param>
        /// <param name="slParameters">Parameters</param>
        /// <param name="nTimeout">Timeout</param>
        /// <returns>Command execution results</returns>
        public IDataReader ExecuteReader(ref string sQuery, System.Collections.SortedList slParameters, int nTimeout)
		{
			IDbCommand tmp;
			// The created command is discarded; only the reader reaches the caller.
			return ExecuteReader(ref sQuery, slParameters, nTimeout, out tmp);
		}

		/// <summary>
		/// Core reader path, which also hands the created command back to internal callers. The
		/// returned reader stays open on the shared connection, so the caller must close it before
		/// the connection is closed or reused.
		/// </summary>
		internal IDataReader ExecuteReader(ref string sQuery, System.Collections.SortedList slParameters, int nTimeout, out IDbCommand iCommand)
		{
			if (m_idbConnection == null || m_idbConnection.State != ConnectionState.Open)
			{
				Connect();
				if (m_idbConnection == null || m_idbConnection.State != ConnectionState.Open)
					throw new ApplicationException(DorleRia.Schema.DB2.DBModel.Properties.Resources.Exc_CanNotConnect);
			}

			IBM.Data.DB2.DB2Command idcCmd = new IBM.Data.DB2.DB2Command(sQuery, (DB2Connection)m_idbConnection);
			idcCmd.CommandTimeout = 0;
			// Add parameters
			if (slParameters != null)
			{
				for (int i = 0; i < slParameters.Count; i++)
				{
					if ((string)slParameters.GetKey(i) != null)
						idcCmd.Parameters.Add((string)slParameters.GetKey(i), slParameters.GetByIndex(i));
				}
			}

			// Execute command
			iCommand = idcCmd;
			try
			{
				// When execution tracing is enabled, the SQL text is posted through
				// Global.BeginInvoke, so the output window is updated without blocking the query.
				if (Global.Settings != null && Global.Settings.EnabledExecutionTraceOutput)
					Global.BeginInvoke((Action<object, OutputCategory, string>)delegate(object sender, OutputCategory category, string text)
					{
						NotificationManager.SendOutput(sender, Global.ImageList.Images[192], category, text);
					}, this, Category, sQuery);
				// The reader is returned unread. Temporary connections opened by the listing
				// methods are closed only after they finish reading.
				DB2DataReader idrCmdRes = idcCmd.ExecuteReader();
				return idrCmdRes;
			}
			catch (DB2Exception e)
			{
				// The rethrown message has the driver message, a blank line, "Query:" on its own
				// line, and then the SQL text.
				throw new ApplicationException(
					String.Format("{0}{1}Query:{2}{3}", e.Message, Environment.NewLine + Environment.NewLine, Environment.NewLine, sQuery), e);
			}
		}

        /// <summary>
        /// Execute command and return execution result
        /// </summary>
        /// <param name="sCommand">Command</param>
        /// <returns>Command result</returns>
        public override string ExecuteNonQuery(ref string sCommand)
		{
            return ExecuteNonQuery(ref sCommand, null);
		}

        /// <summary>
        /// Execute command and return execution result
        /// </summary>
        /// <param name="sCommand">Command</param>
        /// <returns>Command result</returns>
        public override string ExecuteNonQuery(ref string sCommand, IDbTransaction iTransaction)
		{
            // The first two alternatives match single- and double-quoted text so that it passes
            // through unchanged. Only an unquoted REORG TABLE name, captured in group "this", is
            // rewritten. For example, "REORG TABLE S.T" becomes "CALL SYSPROC.ADMIN_CMD ('REORG
            // TABLE S.T')". Because sCommand is passed by ref, the caller sees the rewritten text.
            if (sCommand.IndexOf("REORG TABLE", StringComparison.CurrentCultureIgnoreCase) != -1)
            {
                string s = @"('.*?')+|("".*?"")+|(?<this>reorg\s+table\s+(" + RegexPatterns.DB2SQLFullNamePattern + "))";
                sCommand = Regex.Replace(sCommand, s,
                    new MatchEvaluator(CNS2Connection.Evaluator),
                    RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture | RegexOptions.Singleline);
            }

            // The message buffer is reset before execution, so the returned text holds only
            // messages raised by this command.
            if (m_sbInfoMsg.Length > 0) // Clean previous messages buffer
                m_sbInfoMsg = new StringBuilder();

            // Blank commands return an empty result without connecting.
            if (sCommand == null || sCommand.Trim() == String.Empty)
                return String.Empty;

			if (m_idbConnection == null || m_idbConnection.State != ConnectionState.Open)
			{
				Connect();
				if (m_idbConnection == null || m_idbConnection.State != ConnectionState.Open)
					throw new ApplicationException(DorleRia.Schema.DB2.DBModel.Properties.Resources.Exc_CanNotConnect);
			}

            IBM.Data.DB2.DB2Command idcCmd;

            // When a transaction is given, the command is enlisted in it. ExecuteScript relies on
            // this to run all of its statements in one transaction.
            if (iTransaction != null)
                idcCmd = new IBM.Data.DB2.DB2Command(sCommand, (DB2Connection)m_idbConnection, (DB2Transaction)iTransaction);
            else
                idcCmd = new IBM.Data.DB2.DB2Command(sCommand, (DB2Connection)m_idbConnection);

			if (Global.Settings != null && Global.Settings.EnabledExecutionTraceOutput)
				Global.BeginInvoke((Action<object, OutputCategory, string>)delegate(object sender, OutputCategory category, string text)
				{
					NotificationManager.SendOutput(sender, Global.ImageList.Images[192], category, text);
				}, this, Category, idcCmd.CommandText);
			// The affected-row count is ignored. The result is the text the info-message handler
			// collected while the command ran.
			idcCmd.ExecuteNonQuery();
            return m_sbInfoMsg.ToString();
		}

		/// <summary>
		/// Rebuilds the message buffer from each event. A non-empty buffer is replaced first, so
		/// only the latest event's messages are kept. One native error and SQLSTATE pair is
		/// skipped, and every other error is appended as its own line.
		/// </summary>
		protected virtual void Connection_InfoMessage(object sender, DB2InfoMessageEventArgs e)
		{
            if (m_sbInfoMsg.Length > 0) // Clean previous messages buffer
                m_sbInfoMsg = new StringBuilder();
            foreach(DB2Error ccErr in e.Errors)
            {
                if (ccErr.NativeError == 20383 && ccErr.SQLState == "02506")
                    continue;
            	m_sbInfoMsg.AppendLine(ccErr.ToString());
            }
        }

        /// <summary>
        /// Called once for each regex match. Quoted literals come back unchanged, and only a REORG
        /// TABLE match is wrapped in the ADMIN_CMD call string.
        /// </summary>
        private static string Evaluator(Match m)
        {
            if (!m.Groups["this"].Success)
                return m.Value;
            return "CALL SYSPROC.ADMIN_CMD ('" + m.Value + "')";
        }

        #region Etc & external connection methods

        /// <summary>
        /// Process-wide caches shared by every instance. Aliases map to catalog database entries,
        /// node names map to node entries, and server names map to the address that answered the
        /// broadcast.
        /// </summary>
        private static readonly SortedList<string, CatalogDB2DB> s_slAliases = new SortedList<string, CatalogDB2DB>();
        private static readonly SortedList<string, CatalogDB2Node> s_slNodes = new SortedList<string, CatalogDB2Node>();
        private static readonly SortedList<string, System.Net.IPAddress> s_slServers = new SortedList<string, System.Net.IPAddress>();
        /// <summary>
        /// Progress of the two background jobs, moving through Unqueued, Queued, Started and
        /// Finished. Only Finished releases the polling loops.
        /// </summary>
        private static ThreadStateInd n_indExtractLocalCatalogEntriesFlag;
        private static ThreadStateInd n_indThreadListServers523Flag;

        /// <summary>
        /// Each accessor takes the list's monitor while returning the shared static list. Callers
        /// use the returned list directly.
        /// </summary>
        private static SortedList<string, CatalogDB2DB> AliasesLocked { get { lock (CNS2Connection.s_slAliases) { return CNS2Connection.s_slAliases; } } }
        private static SortedList<string, CatalogDB2Node> NodesLocked { get { lock (CNS2Connection.s_slNodes) { return CNS2Connection.s_slNodes; } } }
        private static SortedList<string, System.Net.IPAddress> ServersLocked { get { lock (CNS2Connection.s_slServers) { return CNS2Connection.s_slServers; } } }

        /// <summary>
        /// Default entry point used by the constructor: no logger, and both jobs run in the
        /// background.
        /// </summary>
        public static void StartDB2InfoExtraction()
        {
            CNS2Connection.StartDB2InfoExtraction((ILogger)null);
        }

        /// <summary>
        /// With inBackground false, both jobs run on the caller's thread and skip the queued-state
        /// checks. The broadcast listing alone sleeps five seconds, so the call blocks at least
        /// that long.
        /// </summary>
        public static void StartDB2InfoExtraction(ILogger iLogger, bool inBackground)
        {
            if (inBackground)
                StartDB2InfoExtraction(iLogger);
            else
            {
                if (DB2Utils.ActiveDB2Interface == null || DB2Utils.ActiveDB2Interface.InstallationType != DB2InstallationType.Cloud)
                    ExtractLocalCatalogEntries(iLogger);
                ListServers523(iLogger);
            }
        }

        /// <summary>
        /// Queues each job only while its flag is still Unqueued, so later calls queue nothing. For
        /// a Cloud installation, the catalog flag goes straight to Finished, so code polling that
        /// flag does not wait for an extraction that never runs.
        /// </summary>
        public static void StartDB2InfoExtraction(ILogger iLogger)
        {
            ICNSPLLogger icplAdditionalLogger = new CNSPLLogger();
            if (iLogger != null)
                icplAdditionalLogger.Init(iLogger, Assembly.GetExecutingAssembly(), PLHelper.s_sResourcesPath);

            if ((int)n_indExtractLocalCatalogEntriesFlag == (int)ThreadStateInd.Unqueued)
            {
                if (DB2Utils.ActiveDB2Interface == null || DB2Utils.ActiveDB2Interface.InstallationType != DB2InstallationType.Cloud)
                {
                    n_indExtractLocalCatalogEntriesFlag = ThreadStateInd.Queued;
                    ThreadPool.QueueUserWorkItem(new WaitCallback(CNS2Connection.ExtractLocalCatalogEntries), (object)icplAdditionalLogger);
                }
                else
                    n_indExtractLocalCatalogEntriesFlag = ThreadStateInd.Finished;
            }
            if ((int)n_indThreadListServers523Flag == (int)ThreadStateInd.Unqueued)
            {
                n_indThreadListServers523Flag = ThreadStateInd.Queued;
                ThreadPool.QueueUserWorkItem(new WaitCallback(CNS2Connection.ListServers523));
            }
            icplAdditionalLogger.LogInfoRes("Log_ThreadBroadcast_Started");
        }

        /// <summary>
        /// Maps the authentication code stored in a catalog entry to its name for display. Codes
        /// without a case give "UNKNOWN".
        /// </summary>
        private static string TranslateAuthCode(ushort authCode)
        {
            switch (authCode)
            {
                case 0x00: return "SERVER";
                case 0x01: return "CLIENT";
                case 0x04: return "SERVER_ENCRYPT";
                case 0x07: return "KERBEROS";
                case 0x08: return "KRB_SERVER_ENCRYPT";
                case 0x09: return "GSSPLUGIN";
                case 0x0A: return "GSS_SERVER_ENCRYPT";
                case 0x0B: return "DATA_ENCRYPT";
                case 0x0C: return "DATA_ENCRYPT_CMP";
                case 0xFF: return "NOT_SPECIFIED";
                default:   return "UNKNOWN";
            }
        }

        /// <summary>
        /// Background job that copies the local catalog into the alias and node caches. It sets
        /// Started on entry and Finished in the finally block, so callers waiting on the flag are
        /// released even when the catalog cannot be read.
        /// </summary>
        private static void ExtractLocalCatalogEntries(object oLogger)
        {
            n_indExtractLocalCatalogEntriesFlag = ThreadStateInd.Started;
            ICNSPLLogger icplAdditionalLogger = oLogger as ICNSPLLogger;
            if (icplAdditionalLogger == null)
                icplAdditionalLogger = new CNSPLLogger();
            Exception e1 = null;
            Exception e2 = null;
            try
            {
                // The catalog is read first with both flags true. If that throws, it is read again
                // with the second flag false. Each failure is kept and logged only at the end.
                DB2NodeCollection db2 = null;
                DatabasesCollection dbs = null;

                try
                {
                    db2 = new DB2NodeCollection(true, true);
                }
                catch (Exception ex1)
                {
                    e1 = ex1;
                    try
                    {
                        db2 = new DB2NodeCollection(true, false);
                    }
                    catch (Exception ex2)
                    {
                        e2 = ex2;
                    }
                }
                // Databases and nodes are copied only when at least one node entry was read.
                // Otherwise the caches stay as they were.
                if (db2 != null && db2.Count > 0)
                {
                    dbs = db2.Databases;
                    if (dbs != null)
                    {
                        foreach (DictionaryEntry de in dbs)
                        {
                            Database db = de.Value as Database;
                            // Entries without both an alias and a database name are skipped, and
                            // the kept values are trimmed of padding.
                            if (!String.IsNullOrEmpty(db.AliasName) && !String.IsNullOrEmpty(db.DatabaseName))
                            {
                                CNS2Connection.CatalogDB2DB ce;
                                ce.Alias =  db.AliasName.Trim();
                                ce.Name = db.DatabaseName.Trim();
                                // An entry with no node is marked "Local". GetList later shows
                                // such entries with LOCAL as the system.
                                if (String.IsNullOrEmpty(db.NodeName))
                                    ce.Node = "Local";
                                else
                                    ce.Node = db.NodeName.Trim();
                                if (!String.IsNullOrEmpty(db.Comment))
                                    ce.Comment = db.Comment.Trim();
                                else
                                    ce.Comment = string.Empty;
                                ce.Authentication = CNS2Connection.TranslateAuthCode(db.AuthenticationType);
                                // The first entry for an alias wins. Later duplicates and entries
                                // already cached by an earlier run are not replaced.
                                if (!CNS2Connection.AliasesLocked.ContainsKey(ce.Alias))
                                    CNS2Connection.AliasesLocked.Add(ce.Alias, ce);
                            }
                        }
                        icplAdditionalLogger.LogTrace(DorleRia.Schema.DB2.DBModel.Properties.Resources.Log__DBsListExtracted);
                    }

                    foreach (DictionaryEntry de in db2)
                    {
                        DB2Node node = de.Value as DB2Node;
                        // Nodes without a name are skipped, and missing host, service and instance
                        // values become empty strings, not null.
                        if (node.NodeName != null && node.NodeName != String.Empty)
                        {
                            CNS2Connection.CatalogDB2Node ce;
                            ce.Name = node.NodeName.Trim();
                            if (!String.IsNullOrEmpty(node.TCPIPHostName))
                                ce.Host = node.TCPIPHostName.Trim();
                            else
                                ce.Host = String.Empty;
                            if (!String.IsNullOrEmpty(node.TCPIPServiceName))
                                ce.ServiceName = node.TCPIPServiceName.Trim();
                            else
                                ce.ServiceName = String.Empty;
                            if (!String.IsNullOrEmpty(node.RemoteInstanceName))
                                ce.Instance = node.RemoteInstanceName.Trim();
                            else
                                ce.Instance = String.Empty;
                            // RemoteInstance is filled from the same TCP/IP service name as
                            // ServiceName. GetList shows it when Instance is empty.
                            if (!String.IsNullOrEmpty(node.TCPIPServiceName))
                                ce.RemoteInstance = node.TCPIPServiceName.Trim();
                            else
                                ce.RemoteInstance = String.Empty;
                            // As with aliases, the first node cached under a name is kept.
                            if (!CNS2Connection.NodesLocked.ContainsKey(ce.Name))
                                CNS2Connection.NodesLocked.Add(ce.Name, ce);
                        }
                    }
                    icplAdditionalLogger.LogTrace(DorleRia.Schema.DB2.DBModel.Properties.Resources.Log__NodesListExtracted);
                }
            }
            catch (Exception e)
            {
                icplAdditionalLogger.LogInfo(DorleRia.Schema.DB2.DBModel.Properties.Resources.Log__ErrorExtractingNodeList);
                icplAdditionalLogger.LogException(e);
            }
            finally
            {
                // Setting Finished before logging the kept errors releases the polling loops as
                // early as possible.
                n_indExtractLocalCatalogEntriesFlag = ThreadStateInd.Finished;
                if (e1 != null)
                {
                    icplAdditionalLogger.LogInfo(DorleRia.Schema.DB2.DBModel.Properties.Resources.Log__ErrorExtractingNodeList);
                    icplAdditionalLogger.LogException(e1);
                }
                if (e2 != null)
                {
                    icplAdditionalLogger.LogInfo(DorleRia.Schema.DB2.DBModel.Properties.Resources.Log__ErrorExtractingNodeList);
                    icplAdditionalLogger.LogException(e2);
                }
            }
        }

        /// <summary>
        /// Convert connection by alias to full connection
        /// </summary>
        /// <param name="coSource">Connection options</param>
        /// <returns>Connection options for full connection</returns>
        public static ConnectionOptions ConvertToFullConnection(ConnectionOptions coSource)
        {
            // Returns options that are not alias-based unchanged. For alias-based options, it
            // waits for the catalog and then fills CurrentDB, DataSource and Port from the cached
            // alias and node entries.
            try
            {
                if (!coSource.ConnectByDBAlias)
                    return coSource;
                int iAttempts = 0;

                // Polls every 100 ms. The check iAttempts++ > 600 first succeeds when iAttempts
                // reaches 601, so the loop gives up after 601 sleeps, about 60.1 seconds, and
                // continues with whatever has been cached.
                while (n_indExtractLocalCatalogEntriesFlag != ThreadStateInd.Finished)
                {
                    if (iAttempts++ > 600)      // Max wait time == 600 * 100 == 1 minute
                        break;
                    Thread.Sleep(100);
                }

                if (coSource.DBAlias == null)
                    throw new ArgumentException("Unable to convert ConnectionOptions - DBalias is null");

                // An alias that is not cached makes the indexer throw KeyNotFoundException. The
                // catch-all below then returns the options with no field changed.
                CNS2Connection.CatalogDB2DB db = CNS2Connection.AliasesLocked[coSource.DBAlias];
                coSource.CurrentDB = db.Name;
                coSource.DataSource = null;
                coSource.Port = null;
                // DataSource and Port are cleared first, so an alias whose node is unknown or has
                // no host leads Connect to leave Server unset. A known host sets the node's
                // service name as the port.
                if (!String.IsNullOrEmpty(db.Node) && CNS2Connection.NodesLocked.ContainsKey(db.Node))
                {
                    CNS2Connection.CatalogDB2Node node = CNS2Connection.NodesLocked[db.Node];
                    if (!String.IsNullOrEmpty(node.Host))
                    {
                        coSource.DataSource = node.Host;
                        coSource.Port = node.ServiceName;
                    }
                }
            }
            catch {}
            return coSource;
        }

        /// <summary>
        /// Each received datagram is handed to ProcessSignal on the thread pool, and the next
        /// receive is started with the same state. A closed socket (null Client) or any exception
        /// ends the receive chain silently.
        /// </summary>
        private static void Udp523ReceiveCallback(IAsyncResult ar)
        {
            UdpClient u = ((UdpState)ar.AsyncState).oUdpClient;
            IPEndPoint e = null;
            if (u.Client == null)
                return;
            try
            {
            	Byte[] receiveBytes = u.EndReceive(ar, ref e);
				if(receiveBytes != null)
					ThreadPool.QueueUserWorkItem(new WaitCallback(CNS2Connection.ProcessSignal), new Signal(e.Address, receiveBytes));
				u.BeginReceive(new AsyncCallback(CNS2Connection.Udp523ReceiveCallback), ar.AsyncState);
            }
            catch (Exception) {}
        }

        /// <summary>
        /// Clears the server cache, broadcasts a fixed request to UDP port 523, starts the
        /// asynchronous receive chain, and sleeps five seconds before marking the job Finished.
        /// Replies that arrive during that window fill the server cache.
        /// </summary>
        private static void ListServers523(object oStub)
        {
            try
            {
                n_indThreadListServers523Flag = ThreadStateInd.Started;
                // Fixed 20-byte request payload, sent exactly as listed.
                Byte[] request_data = new Byte[]
                {
                    0x44, 0x42, 0x32, 0x47, 0x45, 0x54, 0x41, 0x44, 0x44, 0x52,
                    0x00, 0x53, 0x51, 0x4C, 0x30, 0x38, 0x30, 0x32, 0x30, 0x00
                };

                try
                {
                    // Clearing first means a repeated run replaces the earlier results instead of
                    // merging with them.
                    CNS2Connection.ServersLocked.Clear();
                    UdpClient udp_client = new UdpClient();

                    IPEndPoint ip_endpoint = new IPEndPoint(IPAddress.Broadcast, 523);
                    udp_client.Send(request_data, request_data.Length, ip_endpoint);
                    UdpState ss;
                    ss.oUdpClient = udp_client;
                    udp_client.BeginReceive(new AsyncCallback(CNS2Connection.Udp523ReceiveCallback), ss);

                 	Thread.Sleep(new TimeSpan(0,0,5));
                                     
                }
                catch (ThreadAbortException)
                {
                    // A thread abort is rethrown, while any other network error is ignored. The
                    // finally block still marks the job Finished in both cases.
                    throw;
                }
                catch (Exception) {}
            }
            finally
            {
                n_indThreadListServers523Flag = ThreadStateInd.Finished;
            }
        }

        /// <summary>
        /// One reply: the sender's address and the raw datagram bytes, passed as the single
        /// work-item state object.
        /// </summary>
        private struct Signal
        {
            public readonly System.Net.IPAddress Address;
            public readonly Byte[] Data;
            public Signal(IPAddress address, Byte[] bytes)
            {
                Address = address;
                Data = bytes;
            }
        }

        /// <summary>
        /// State object for the asynchronous receive. It carries the client, so each callback can
        /// end the pending receive and start the next one.
        /// </summary>
        private struct UdpState
        {
            public UdpClient oUdpClient;
        }

        /// <summary>
        /// Only replies that split into exactly four strings are used. The fourth string is the
        /// server name, and the first address cached for a name is kept. Anything unexpected is
        /// ignored.
        /// </summary>
        private static void ProcessSignal(object oSignal)
        {
            try
            {
                if (oSignal is Signal)
                {
                    Signal ss = (Signal)oSignal;
                    IList<string> data = CNS2Connection.SplitBytes(ss.Data);
                    if (data.Count == 4)
                    {
                        string sName = data[3];
                        if (sName != null && !CNS2Connection.ServersLocked.ContainsKey(sName))
                            CNS2Connection.ServersLocked.Add(sName, ss.Address);
                    }
                }
            }
            catch (Exception) {}
        }

        /// <summary>
        /// Decodes the bytes as ASCII and splits them at NUL characters. Runs of NULs produce no
        /// empty entries, and text after the last NUL is dropped. For example, "A\0\0BC\0D" gives
        /// ["A", "BC"].
        /// </summary>
        private static System.Collections.Generic.IList<string> SplitBytes(Byte[] bytes)
        {
            Char[] charbytes = System.Text.Encoding.ASCII.GetChars(bytes);
            StringBuilder sb = new StringBuilder();
            System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
            for (int i = 0; i < charbytes.Length; i++)
            {
                if (charbytes[i] == 0x00)
                {
                    if (sb.Length > 0)
                    {
                        names.Add(sb.ToString());
                        sb.Remove(0, sb.Length);
                    }
                }
                else
                    sb.Append(charbytes[i]);
            }
            return names;
        }

    	/// <summary>
    	/// Job states. The numeric values matter only because StartDB2InfoExtraction compares the
    	/// flags as ints.
    	/// </summary>
    	private enum ThreadStateInd : int
    	{
    		Unqueued = 0,
    		Queued = 1,
    		Started = 2,
    		Finished = 3
    	}

        /// <summary>
        /// Collapses every line break to a space so that multi-line arguments form one command line
        /// for db2 under DB2cmd.exe. A timeout of 0 makes Exec wait until the process exits.
        /// </summary>
        public static string ExecDB2CMD(string sArguments)
        {
            return Exec("DB2cmd.exe", "/c /w /i db2 " + sArguments.Replace("\r\n", " ").Replace('\r', ' ').Replace('\n', ' '), 0);
        }

        public string ExecDSNTPSMP(string sProcedureName, string sPackage, string sSourceList, string sSourceXREF, string sAMode, string sScriptCreateProcedureSQL, IDbTransaction transaction)
        {
            sScriptCreateProcedureSQL = Regex.Replace(sScriptCreateProcedureSQL, "''(?=[)];?\\Z)", "@Parameter");
            DB2Command cmdCreateProc = new DB2Command(sScriptCreateProcedureSQL, (DB2Connection)this.Connection, (DB2Transaction)transaction);
            cmdCreateProc.Parameters.Add("@Parameter", (Object)"");
            cmdCreateProc.Parameters["@Parameter"].Direction = ParameterDirection.Output;
            string sResult = String.Empty;
            IDataReader idrCmdRes = null;
            try
            {
                if (Global.Settings != null && Global.Settings.EnabledExecutionTraceOutput)
                    Global.BeginInvoke((Action<object, OutputCategory, string>)delegate(object sender, OutputCategory category, string text)
                    {
                        NotificationManager.SendOutput(sender, Global.ImageList.Images[192], category, text);
                    }, this, Category, cmdCreateProc.CommandText);
                idrCmdRes = cmdCreateProc.ExecuteReader();
                switch (cmdCreateProc.Parameters["@Parameter"].Value.ToString())
                {
                    case "0":
                        break;
                    case "4":
                        while (idrCmdRes.Read())
                        {
                            Object[] row = new Object[idrCmdRes.FieldCount];
                            idrCmdRes.GetValues(row);
                            sResult = sResult + row[3]?.ToString() + "\r\n";
                        }
                        break;
                    default:
                        throw new ApplicationException();
                }
            }
            catch
            {
                // Every failure, including the unexpected-code case, is replaced by one error that
                // carries the full script text. The reader is closed in the finally block in every
                // case.
                throw new ApplicationException("Error occures when trying to create procedure.\r\n" + sScriptCreateProcedureSQL);
            }
            finally
            {
                if (idrCmdRes != null)
                    idrCmdRes.Close();
            }
            return sResult;
        }

        /// <summary>
        /// Copies the script to a fixed file, deletes any old log, and runs db2clpex with -z for
        /// the log file, -td followed by the delimiter, and -tvf for the script. For delimiter '@'
        /// the argument becomes -td@. The log content, if a log was written, replaces the captured
        /// output. Errors are returned as text, and both files are deleted afterwards.
        /// </summary>
        public static string ExecDB2CLPEX(string sScriptFileName, char chDelimiter)
        {
            string sResult;
            try
            {
                File.Copy(sScriptFileName, @"c:\clpexscr.shc", true);
                File.Delete(@"c:\clpexlog.shc");
                sResult = Exec("db2clpex.exe", string.Format(" DB2 -z {0} -td{1} -tvf {2}", @"c:\clpexlog.shc", chDelimiter, @"c:\clpexscr.shc"), 0);
                if (File.Exists(@"c:\clpexlog.shc"))
                    using (StreamReader sr = new StreamReader(@"c:\clpexlog.shc", Encoding.Default))
                        sResult = sr.ReadToEnd();
                return sResult;
            }
            catch (Exception e)
            {
                return e.Message;
            }
            finally
            {
                File.Delete(@"c:\clpexscr.shc");
                File.Delete(@"c:\clpexlog.shc");
            }
        }

        /// <summary>
        /// Starts the process hidden with only standard output redirected. A timeout of 0 reads all
        /// output and then waits for exit. A positive timeout waits up to that many seconds before
        /// reading and returns an empty string if the process is still running.
        /// </summary>
        private static string Exec(string sFileName, string sArguments, int nTimeoutSec)
		{
            string sResult;
            System.Diagnostics.Process proc = new System.Diagnostics.Process();
            proc.StartInfo.FileName = sFileName;
            proc.StartInfo.Arguments = sArguments;
            proc.StartInfo.UseShellExecute = false;
            proc.StartInfo.CreateNoWindow = true;
            proc.StartInfo.RedirectStandardOutput = true;
            proc.Start();
            if (nTimeoutSec == 0)
            {
                sResult = proc.StandardOutput.ReadToEnd();
                proc.WaitForExit();
            }
            else
            {
                if (proc.WaitForExit(nTimeoutSec * 1000))
                    sResult = proc.StandardOutput.ReadToEnd();
                else
                    return String.Empty;
            }
            return sResult;
		}

        /// <summary>
        /// Reads the catalog directly instead of the alias cache, with the same two-step fallback
        /// as the background job. The first database whose trimmed alias equals the trimmed
        /// argument, compared case-sensitively, gives four named values. Null means no match or no
        /// readable catalog.
        /// </summary>
        public override Dictionary<string, string> GetParams(string alias)
        {
            DB2NodeCollection db2 = null;
            DatabasesCollection dbs = null;  
            try
            {
                db2 = new DB2NodeCollection(true, true);
            }
            catch
            {
                try
                {
                    db2 = new DB2NodeCollection(true, false);
                }
                catch {}
            }
            if (db2 != null && db2.Count > 0)
            {
                dbs = db2.Databases;
                if (dbs != null)
                {
                    foreach (DictionaryEntry de in dbs)
                    {
                        Database db = de.Value as Database;
                        if (db.AliasName.Trim() == alias.Trim())
                            return new Dictionary<string, string>()
                            {
                                { "DBName", db.DatabaseName.Trim() },
                                { "NodeName", (db.NodeName ?? String.Empty).Trim() },
                                { "Comment", (db.Comment ?? String.Empty).Trim() },
                                { "Auth", CNS2Connection.TranslateAuthCode(db.AuthenticationType) }
                            };
                    }
                }
            }
            return null;
        }

        #endregion Etc & external connection methods

        /// <summary>
        /// Builds a list per object type. Servers come from the broadcast cache without waiting for
        /// it, schemas come as names taken from the schema ids, and aliases wait for the catalog.
        /// Tables and tablespaces are queried directly. Any other type gives an empty list.
        /// </summary>
        public override ArrayList GetList(SQLObject type)
        {
            ArrayList alResult = new ArrayList();
            switch (type)
            {
                case SQLObject.Server:
                    if (ServersLocked != null)
                    {
                        for (int i = 0; i < ServersLocked.Count; i++)
                        {
                            if (ServersLocked.Keys[i] != null)
                                alResult.Add(ServersLocked.Keys[i]);
                        }
                    }
                    break;
                case SQLObject.Schema:
                    // Connects only if needed and remembers it, so that a connection opened just
                    // for this listing is closed again before returning.
                    bool bTempConnected = false;
                    if (m_ConnectionOptions.IsFake || m_ConnectionOptions.NotExists)
                        return alResult;
                    if (m_idbConnection == null || m_idbConnection.State != ConnectionState.Open)
                    {
                        bTempConnected = true;
                        Connect();
                        if (m_idbConnection == null || m_idbConnection.State != ConnectionState.Open)
                            throw new ApplicationException(DorleRia.Schema.DB2.DBModel.Properties.Resources.Exc_CanNotConnect);
                    }
                    foreach (NodeId id in GetListIDs(SQLObject.Schema))
                    {
                        alResult.Add(id.Name);
                    }
                    if (bTempConnected)
                    {
                        Disconnect();
                    }
                    return alResult;
                case SQLObject.Alias:
                case SQLObject.HelperObjects:
                    {
                        // The same polling loop as ConvertToFullConnection: up to 601 sleeps of
                        // 100 ms for the catalog job to finish.
                        int iAttempts = 0;

                        while (n_indExtractLocalCatalogEntriesFlag != ThreadStateInd.Finished)
                        {
                            if (iAttempts++ > 600)      // Max wait time == 600 * 100 == 1 minute
                                break;
                            Thread.Sleep(100);
                        }
                        if (AliasesLocked != null)
                        {
                            for (int i = 0; i < AliasesLocked.Count; i++)
                            {
                                CNS2Connection.CatalogDB2DB db = AliasesLocked.Values[i];
                                // A default node has null fields, so an alias whose node is not
                                // cached shows an empty instance.
                                CNS2Connection.CatalogDB2Node node = new CNS2Connection.CatalogDB2Node();
                                if (!String.IsNullOrEmpty(db.Node) && CNS2Connection.NodesLocked.ContainsKey(db.Node))
                                    node = CNS2Connection.NodesLocked[db.Node];
                                // Each alias becomes a five-string row: the alias, then database,
                                // instance, system and comment, each prefixed with a resource
                                // label. Instance falls back to RemoteInstance, and the system is
                                // LOCAL for local entries or the authentication name otherwise.
                                alResult.Add(new string[] {
                                        db.Alias,
                                        String.Concat(DorleRia.Schema.DB2.DBModel.Properties.Resources.AliasDescr_DBName, db.Name),
                                        String.Concat(DorleRia.Schema.DB2.DBModel.Properties.Resources.AliasDescr_Instance, !String.IsNullOrEmpty(node.Instance) ? node.Instance : node.RemoteInstance),
                                        String.Concat(DorleRia.Schema.DB2.DBModel.Properties.Resources.AliasDescr_System, (String.IsNullOrEmpty(db.Node) || db.Node == "Local") ? "LOCAL" : db.Authentication),
                                        String.Concat(DorleRia.Schema.DB2.DBModel.Properties.Resources.AliasDescr_Comment, db.Comment)
                                    });
                            }
                        }
                    }
                    break;
                case SQLObject.Table:
                    bTempConnected = false;
                    if (m_ConnectionOptions.IsFake || m_ConnectionOptions.NotExists)
                        return alResult;
                    if (m_idbConnection == null || m_idbConnection.State != ConnectionState.Open)
                    {
                        bTempConnected = true;
                        Connect();
                        if (m_idbConnection == null || m_idbConnection.State != ConnectionState.Open)
                            throw new ApplicationException(DorleRia.Schema.DB2.DBModel.Properties.Resources.Exc_CanNotConnect);
                    }
                    string sQuery;
                    // Table types are filtered separately per catalog: T, X and G in
                    // SYSIBM.SYSTABLES, and T and U in SYSCAT.TABLES. Rows are ordered by schema
                    // and then name.
                    if (DB2ServerType == DBInd.DB2)
                        sQuery = @" SELECT SYSIBM.RTRIM(t.creator) AS tabschema, t.name AS tabname FROM sysibm.systables t WHERE t.type IN ('T','X','G') ORDER BY t.creator, t.name";
                    else
                        sQuery = @" SELECT t.tabschema, t.tabname FROM syscat.tables t WHERE t.type IN ('T','U') ORDER BY t.tabschema, t.tabname";
                    CNSDataReader icdrd = new CNSDataReader(ExecuteReader(ref sQuery));
                    while (icdrd.Read())
                    {
                        // Each row becomes a two-level id, with the schema as parent and the table
                        // as child.
                        alResult.Add(NodeId.Create(icdrd[0].ToString(), SQLObject.Schema, icdrd[1].ToString(), SQLObject.Table, null));
                    }
                    if (bTempConnected)
                    {
                        Disconnect();
                    }
                    return alResult;
                case SQLObject.Tablespace:
                    bTempConnected = false;
                    if (m_ConnectionOptions.IsFake || m_ConnectionOptions.NotExists)
                        return alResult;
                    if (m_idbConnection == null || m_idbConnection.State != ConnectionState.Open)
                    {
                        bTempConnected = true;
                        Connect();
                        if (m_idbConnection == null || m_idbConnection.State != ConnectionState.Open)
                            throw new ApplicationException(DorleRia.Schema.DB2.DBModel.Properties.Resources.Exc_CanNotConnect);
                    }
                    // Only the DB2 branch returns a database name. The other branch selects an
                    // empty first column and builds a single-level tablespace id from the name
                    // alone.
                    if (DB2ServerType == DBInd.DB2)
                        sQuery = @" SELECT SYSIBM.RTRIM(dbname) as dbname, SYSIBM.RTRIM(name) as name FROM sysibm.systablespace ORDER BY dbname, name";
                    else
                        sQuery = @" SELECT '', tbspace FROM syscat.tablespaces ORDER BY tbspace";
                    icdrd = new CNSDataReader(ExecuteReader(ref sQuery));
                    while (icdrd.Read())
                    {
                        NodeId id;
                        if (DB2ServerType == DBInd.DB2)
                            id = NodeId.Create(icdrd[0].ToString(), SQLObject.Database, icdrd[1].ToString(), SQLObject.Tablespace, null);
                        else
                            id = NodeId.Create(icdrd[1].ToString(), SQLObject.Tablespace, null);
                        alResult.Add(id);
                    }
                    if (bTempConnected)
                    {
                        Disconnect();
                    }
                    return alResult;
            }
            return alResult;
        }

        /// <summary>
        /// Runs one catalog query per requested type, choosing SQL by server type, and turns each
        /// row into a NodeId. Types that a server type does not support return an empty list. The
        /// finally block closes any connection opened only for this call.
        /// </summary>
        public override List<NodeId> GetListIDs(SQLObject type, NodeId iParentID)
        {
            List<NodeId> idList = new List<NodeId>();
            bool bTempConnected = false;

            if (m_ConnectionOptions.IsFake || m_ConnectionOptions.NotExists)
                return idList;
            if (m_idbConnection == null || m_idbConnection.State != ConnectionState.Open)
            {
                bTempConnected = true;
                Connect();
                if (m_idbConnection == null || m_idbConnection.State != ConnectionState.Open)
                    throw new ApplicationException(DorleRia.Schema.DB2.DBModel.Properties.Resources.Exc_CanNotConnect);
            }

            try
            {
                string sQuery;
                switch (type)
                {
                    case SQLObject.Container:
                        if (DB2ServerType == DBInd.DB2)
                            throw new ArgumentException("Not supported in ZOS", "type");
                        // Servers older than 9.7 are read through SNAPSHOT_CONTAINER, and newer
                        // ones through MON_GET_CONTAINER. The cast requires ServerVersion to be a
                        // CNSVersion so the version operator can be used.
                        if ((CNSVersion)ServerVersion < new CNSVersion(9, 7))
                            sQuery = @"SELECT CONTAINER_NAME FROM SYSIBM.SYSDUMMY1 AS FOR_NON_UNICODE_DATABASES, TABLE(SNAPSHOT_CONTAINER('',-2)) AS CS";
                        else
                            sQuery = @"SELECT CONTAINER_NAME FROM SYSIBM.SYSDUMMY1 AS FOR_NON_UNICODE_DATABASES, TABLE(MON_GET_CONTAINER('',-2)) AS CS";
                        CNSDataReader icdrd = new CNSDataReader(ExecuteReader(ref sQuery));
                        while (icdrd.Read())
                        {
                            NodeId id = NodeId.Create(icdrd[0].ToString(), SQLObject.Container, null);
                            idList.Add(id);
                        }
                        break;
                    case SQLObject.StorageGroup:
                        if (DB2ServerType == DBInd.DB2)
                            sQuery = @"
SELECT SYSIBM.RTRIM(sg.name) as name
FROM sysibm.sysstogroup sg
ORDER BY sg.name
FOR READ ONLY WITH UR";
                        else if (DB2ServerType == DBInd.Oracle)
                        {
                            // For the Oracle type, storage groups are listed only from major
                            // version 10. Older servers get an empty list.
                            if (ServerVersion.Major < 10)
                                return idList;
                            else
                                sQuery = @"
SELECT SYSIBM.RTRIM(sg.sgname) as sgname
FROM syscat.stogroups sg
ORDER BY sg.sgname
FOR READ ONLY WITH UR";
                        }
                        else
                            return idList;
                        icdrd = new CNSDataReader(ExecuteReader(ref sQuery));
                        while (icdrd.Read())
                        {
                            NodeId id = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)icdrd[0]), SQLObject.StorageGroup, null);
                            idList.Add(id);
                        }
                        break;
                    case SQLObject.GroupBufferPool:
                        // On DB2, group buffer pools are listed as the distinct VCAT names of the
                        // storage groups. Other server types get an empty list.
                        if (DB2ServerType == DBInd.DB2)
                            sQuery = @"SELECT DISTINCT SYSIBM.RTRIM(sg.vcatname) as vcatname 
FROM SYSIBM.SYSSTOGROUP sg 
FOR READ ONLY WITH UR";
                        else
                            return idList;
                        icdrd = new CNSDataReader(ExecuteReader(ref sQuery));
                        while (icdrd.Read())
                        {
                            NodeId id = NodeId.Create(icdrd[0].ToString(), SQLObject.GroupBufferPool, null);
                            idList.Add(id);
                        }
                        break;
                    case SQLObject.Database:
                        if (DB2ServerType == DBInd.DB2)
                            sQuery = @"
SELECT SYSIBM.RTRIM(D.NAME) AS NAME
FROM SYSIBM.SYSDATABASE D
FOR READ ONLY WITH UR";
                        else
                            return idList;
                        icdrd = new CNSDataReader(ExecuteReader(ref sQuery));
                        while (icdrd.Read())
                        {
                            NodeId id = NodeId.Create(icdrd[0].ToString(), SQLObject.Database, null);
                            idList.Add(id);
                        }
                        break;
                    case SQLObject.Tablespace:
                        if (DB2ServerType == DBInd.DB2)
                            sQuery = @"
SELECT SYSIBM.RTRIM(dbname) as dbname, SYSIBM.RTRIM(name) as name,
  CASE WHEN partitions > 1 THEN 'partitioned' ELSE
    CASE WHEN type = 'O' THEN 'LOB' ELSE '' END 
  END AS description, type, partitions, ntables
FROM sysibm.systablespace
WHERE implicit = 'N' and creator <> 'SYSIBM'
ORDER BY dbname, name
FOR READ ONLY WITH UR";
                        else
                            sQuery = @" SELECT '', tbspace, datatype FROM syscat.tablespaces WHERE TBSPACE <> 'SYSCATSPACE' ORDER BY tbspace FOR READ ONLY WITH UR";
                        icdrd = new CNSDataReader(ExecuteReader(ref sQuery));
                        while (icdrd.Read())
                        {
                            // Each row fills a wrapper from the type-specific columns, but only
                            // its FullID goes into the result, and repeated ids are added once.
                            CNS2TablespaceIDWrapper iWait4 = new CNS2TablespaceIDWrapper();
                            if (DB2ServerType == DBInd.DB2)
                            {
                                iWait4.FullID = NodeId.Create(icdrd[1].ToString(), SQLObject.Tablespace, null);
                                iWait4.SetDataType(icdrd["TYPE"].ToString()[0]);
                                iWait4.CountPartitions = (short)icdrd["PARTITIONS"];
                                iWait4.TableExist = (short)icdrd["NTABLES"] > 0;
                            }
                            else
                            {
                                iWait4.FullID = NodeId.Create(icdrd[1].ToString(), SQLObject.Tablespace, null);
                                iWait4.SetDataType(icdrd["DATATYPE"].ToString()[0]);
                                iWait4.CountPartitions = -1;
                                iWait4.TableExist = false;
                            }
                            if (!idList.Contains(iWait4.FullID))
                                idList.Add(iWait4.FullID);
                        }
                        break;
                    case SQLObject.Table:
                        // A parent id limits the query to that schema, with its name quoted by
                        // QuoteSingle. Without a parent, every schema's tables are returned, and
                        // names are trimmed of trailing padding.
                        if (DB2ServerType == DBInd.DB2)
                            sQuery = string.Format(@"SELECT SYSIBM.RTRIM(tbcreator) AS tbcreator, tbname
FROM sysibm.systables
WHERE type IN ('T','M','X','G'){0}
ORDER BY tbcreator, tbname
            ", (iParentID != null ? string.Format(" AND tbcreator = {0}", CNSTextHelper.QuoteSingle(iParentID.Name)) : string.Empty));
                        else
                            sQuery = string.Format(@"SELECT SYSIBM.RTRIM(tabschema) AS tabschema, tabname
FROM syscat.tables
WHERE type IN ('T','U','S'){0}
ORDER BY tabschema, tabname", (iParentID != null ? string.Format(" AND tabschema = {0}", CNSTextHelper.QuoteSingle(iParentID.Name)) : string.Empty));
                        icdrd = new CNSDataReader(ExecuteReader(ref sQuery));
                        while (icdrd.Read())
                        {
                            NodeId id = NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)icdrd[0]),
                                SQLObject.Schema, CNSTextHelper.TrimEndDB2Name((string)icdrd[1]), SQLObject.Table, null);
                            idList.Add(id);
                        }
                        break;
                    case SQLObject.User:
                        // Users are the grantees gathered from every authorization catalog table.
                        // UNION removes duplicates, and on the SYSCAT side only grantee type 'U'
                        // is counted.
                        if (DB2ServerType == DBInd.DB2)
                            sQuery = @"
SELECT SYSIBM.RTRIM(grantee)
FROM
(
SELECT DISTINCT grantee
FROM sysibm.sysuserauth
UNION
SELECT DISTINCT grantee
FROM sysibm.sysdbauth dba
UNION
SELECT DISTINCT grantee
FROM sysibm.sysresauth
UNION
SELECT DISTINCT grantee
FROM sysibm.sysschemaauth
UNION
SELECT DISTINCT grantee
FROM sysibm.syssequenceauth
UNION
SELECT DISTINCT grantee
FROM sysibm.systabauth
UNION
SELECT DISTINCT grantee
FROM sysibm.sysroutineauth
UNION
SELECT DISTINCT grantee
FROM sysibm.sysplanauth
UNION
SELECT DISTINCT grantee
FROM sysibm.syspackauth
)t FOR READ ONLY WITH UR";
                        else
                            sQuery = string.Format(@"
SELECT SYSIBM.RTRIM(grantee)
FROM
(
SELECT DISTINCT grantee
FROM syscat.dbauth WHERE granteetype IN ({0})
UNION
SELECT DISTINCT grantee
FROM syscat.schemaauth WHERE granteetype IN ({0})
UNION
SELECT DISTINCT grantee
FROM syscat.tabauth WHERE granteetype IN ({0})
UNION
SELECT DISTINCT grantee
FROM syscat.colauth WHERE granteetype IN ({0})
UNION
SELECT DISTINCT grantee
FROM syscat.indexauth WHERE granteetype IN ({0})
UNION
SELECT DISTINCT grantee
FROM syscat.sequenceauth WHERE granteetype IN ({0})
UNION
SELECT DISTINCT grantee
FROM syscat.routineauth WHERE granteetype IN ({0})
UNION
SELECT DISTINCT grantee
FROM syscat.packageauth WHERE granteetype IN ({0})
) t
", "'U'");
                        icdrd = new CNSDataReader(ExecuteReader(ref sQuery));
                        while (icdrd.Read())
                        {
                            NodeId id = NodeId.Create(icdrd[0].ToString(), SQLObject.User, null);
                            idList.Add(id);
                        }
                        break;
                    case SQLObject.Role:
                        if (DB2ServerType == DBInd.DB2)
                            return idList;
                        // Roles use the same SYSCAT union as users but with grantee type 'G'. On
                        // DB2 the role list is empty.
                        sQuery = string.Format(@"
SELECT SYSIBM.RTRIM(grantee)
FROM
(
SELECT DISTINCT grantee
FROM syscat.dbauth WHERE granteetype IN ({0})
UNION
SELECT DISTINCT grantee
FROM syscat.schemaauth WHERE granteetype IN ({0})
UNION
SELECT DISTINCT grantee
FROM syscat.tabauth WHERE granteetype IN ({0})
UNION
SELECT DISTINCT grantee
FROM syscat.colauth WHERE granteetype IN ({0})
UNION
SELECT DISTINCT grantee
FROM syscat.indexauth WHERE granteetype IN ({0})
UNION
SELECT DISTINCT grantee
FROM syscat.sequenceauth WHERE granteetype IN ({0})
UNION
SELECT DISTINCT grantee
FROM syscat.routineauth WHERE granteetype IN ({0})
UNION
SELECT DISTINCT grantee
FROM syscat.packageauth WHERE granteetype IN ({0})
) t
", "'G'");
                        icdrd = new CNSDataReader(ExecuteReader(ref sQuery));
                        while (icdrd.Read())
                        {
                            NodeId id = NodeId.Create(icdrd[0].ToString(), SQLObject.Role, null);
                            idList.Add(id);
                        }
                        break;
                    case SQLObject.PartitionGroup:
                        // Partition groups exist only in the SYSCAT catalog, so the DB2 type
                        // returns an empty list.
                        if (DB2ServerType == DBInd.Oracle)
                            sQuery = @"
SELECT d.DBPGNAME
FROM SYSCAT.DBPARTITIONGROUPS d
FOR READ ONLY WITH UR";
                        else
                            return idList;
                        icdrd = new CNSDataReader(ExecuteReader(ref sQuery));
                        while (icdrd.Read())
                        {
                            NodeId id = NodeId.Create(icdrd[0].ToString(), SQLObject.PartitionGroup, null);
                            idList.Add(id);
                        }
                        break;
                    case SQLObject.BufferPool:
                        // On DB2, buffer pools are collected from the databases, indexes and
                        // tablespaces that use them. Rows with an empty name are skipped below.
                        if (DB2ServerType == DBInd.Oracle)
                            sQuery = @"
SELECT distinct d.BPNAME
FROM SYSCAT.BUFFERPOOLS d
Order by BPNAME
FOR READ ONLY WITH UR";
                        else
                            sQuery = @"
SELECT SYSIBM.RTRIM(d.BPOOL) 
FROM (SELECT BPOOL FROM SYSIBM.SYSDATABASE
UNION SELECT BPOOL FROM SYSIBM.SYSINDEXES 
UNION SELECT BPOOL FROM SYSIBM.SYSTABLESPACE) d
FOR READ ONLY WITH UR";
                        icdrd = new CNSDataReader(ExecuteReader(ref sQuery));
                        while (icdrd.Read())
                        {
                            if (icdrd[0].ToString() == string.Empty)
                                continue;
                            NodeId id = NodeId.Create(icdrd[0].ToString(), SQLObject.BufferPool, null);
                            idList.Add(id);
                        }
                        break;
                    case SQLObject.Schema:
                        // On DB2, schemas are every owner found in the synonym, sequence, routine,
                        // table, type, index and trigger catalogs. The SYSCAT branch adds
                        // SYSIBMADM to SYSCAT.SCHEMATA through a one-row dummy select.
                        if (DB2ServerType == DBInd.DB2)
                            sQuery = @"
selecT DISTINCT SYSIBM.RTRIM(schemaname) as schemaname
from
(
selecT creator AS schemaname
from sysibm.syssynonyms

union
selecT schema AS schemaname
from sysibm.syssequences

union
selecT schema AS schemaname
from sysibm.sysroutines

union
selecT creator AS schemaname
from sysibm.systables

union
selecT schema AS schemaname
from sysibm.sysdatatypes

union
selecT creator AS schemaname
from sysibm.sysindexes

union
selecT schema AS schemaname
from sysibm.systriggers
)t
order by schemaname 
FOR READ ONLY WITH UR
";
                        else
                            sQuery = @"SELECT schemaname FROM (
SELECT schemaname FROM syscat.schemata

UNION SELECT 'SYSIBMADM' AS schemaname FROM sysibm.sysdummy1
) t
ORDER BY schemaname 
FOR READ ONLY WITH UR
";
                        icdrd = new CNSDataReader(ExecuteReader(ref sQuery));
                        while (icdrd.Read())
                        {
                            idList.Add(NodeId.Create(CNSTextHelper.TrimEndDB2Name((string)icdrd[0]), SQLObject.Schema, null));
                        }
                        // The connection is closed here and again in the finally block. The second
                        // Disconnect does nothing because the state is already Closed.
                        if (bTempConnected)
                        {
                            Disconnect();
                        }
                        break;
                    default:
                        break;
                }
            }
            finally
            {
                if (bTempConnected)
                {
                    Disconnect();
                }
            }
            return idList;
        }

        /// <summary>
        /// Lists the versions of a DB2 procedure from SYSIBM.SYSROUTINES, using the parent name as
        /// schema. ACTIVE 'N' maps to 1, so the active version sorts first. Each version becomes an
        /// owner id combined with a name id that carries the version. Other server types throw, and
        /// other object types give an empty list.
        /// </summary>
        public List<NodeId> GetListVersions(SQLObject type, NodeId iObjectID)
        {
            List<NodeId> idList = new List<NodeId>();
            bool bTempConnected = false;

            if (m_ConnectionOptions.IsFake || m_ConnectionOptions.NotExists)
                return idList;
            if (m_idbConnection == null || m_idbConnection.State != ConnectionState.Open)
            {
                bTempConnected = true;
                Connect();
                if (m_idbConnection == null || m_idbConnection.State != ConnectionState.Open)
                    throw new ApplicationException(DorleRia.Schema.DB2.DBModel.Properties.Resources.Exc_CanNotConnect);
            }

            try
            {
                if (type == SQLObject.Package)
                {
                    if (DB2ServerType == DBInd.DB2)
                    {
                        string sQuery = String.Format(@"SELECT CASE ACTIVE WHEN 'N' THEN 1 ELSE 0 END AS ACTIVE, VERSION 
                                       FROM SYSIBM.SYSROUTINES
                                       WHERE ROUTINETYPE = 'P' AND SCHEMA={0} AND NAME={1}
                                       ORDER BY ACTIVE, VERSION
                                       FOR READ ONLY WITH UR", CNSTextHelper.QuoteSingle(iObjectID.Parent.Name), CNSTextHelper.QuoteSingle(iObjectID.Name));
                        CNSDataReader icdrd = new CNSDataReader(ExecuteReader(ref sQuery));
                        while (icdrd.Read())
                        {
                            NodeId id = NodeId.Create(iObjectID.Owner, SQLObject.Package, null) + NodeId.Create(iObjectID.Name, SQLObject.Package, icdrd[1].ToString());
                            idList.Add(id);
                        }
                        return idList;
                    }
                    else
                        throw new ArgumentException("Not supported in LUW", "type");
                }
            }
            finally
            {
                if (bTempConnected)
                {
                    Disconnect();
                }
            }
            return idList;
        }

        /// <summary>
        /// Runs each script item inside one transaction that is committed only after every item
        /// succeeds. The first failure rolls back, closes the connection and throws with that
        /// item's text. Messages returned by items are collected under a header.
        /// </summary>
        public override string ExecuteScript(ICollection<string> icollScript, params object[] execParams)
        {
            this.Connect();
            StringBuilder sb = new StringBuilder();
            IDbTransaction transaction = this.Connection.BeginTransaction();
            char[] delimiter = " @;\r\n".ToCharArray();
            string s = @"(?:--.*?(\n|\z))|(?:/\*.*?\*/)|((?<match>\w+)(?=\W))";
            Regex regex = new Regex(s, RegexOptions.Singleline | RegexOptions.Compiled);

            System.Collections.Generic.IEnumerator<string> scriptEnumerator = icollScript.GetEnumerator();
            
            string sScript = string.Empty;
            try
            {
                while (scriptEnumerator.MoveNext())
                {
                    sScript = scriptEnumerator.Current;
                    int startOfFirstKeyword = -1;

                    // The regex consumes line and block comments so that a word inside them is
                    // never taken. The first word outside comments that is followed by a non-word
                    // character marks where the command starts.
                    foreach (Match match in regex.Matches(sScript))
                    {
                        if (match.Groups["match"].Success)
                        {
                            startOfFirstKeyword = match.Groups["match"].Index;
                            break;
                        }
                    }
                    string sCommand = string.Empty;
                    if (startOfFirstKeyword >= 0)
                        sCommand = sScript.Remove(0, startOfFirstKeyword).TrimEnd(delimiter);
                    if (sCommand == string.Empty)
                        continue;
                    string sResult = string.Empty;
                    // A command starting with the exact uppercase prefix DSNTPSMP has the prefix
                    // removed and goes to ExecDSNTPSMP. That requires a string dictionary with the
                    // keys Bind, Compiler, Precompiler and Link as the first extra parameter.
                    if (sCommand.Length > 7 && sCommand.Substring(0, 8) == "DSNTPSMP")
                    {
                        sCommand = sCommand.Substring(8).Trim();
                        if (execParams.Length != 0 && execParams[0] is IDictionary<string, string>)
                        {
                            IDictionary<string, string> sqlParams = ((IDictionary<string, string>)execParams[0]);
                            // The procedure name is the full DB2 name that directly follows CREATE
                            // PROCEDURE.
                            s = string.Format(@"(?<=CREATE\s+PROCEDURE\s+){0}", RegexPatterns.DB2SQLFullNamePattern);
                            string sProcName = Regex.Match(sCommand, s).Value;
                            sResult = this.ExecDSNTPSMP(sProcName, sqlParams["Bind"], sqlParams["Compiler"], sqlParams["Precompiler"], sqlParams["Link"], sCommand, transaction);
                        }
                    }
                    else
                    {
                        // Goes through ExecuteNonQuery inside the shared transaction. The REORG
                        // rewrite changes sCommand by ref, so the collected messages show the
                        // rewritten command.
                        sResult = this.ExecuteNonQuery(ref sCommand, transaction);
                    }
                    // Only items that produced message text are recorded, each as the command, a
                    // blank line and the messages.
                    if (sResult != null && sResult.Trim() != string.Empty)
                    {
                        sb.AppendLine(sCommand);
                        sb.AppendLine();
                        sb.AppendLine(sResult);
                    }
                }
            }
            catch (Exception ex)
            {
                // Rollback is tried only while the transaction still has a connection. A failing
                // rollback is ignored so that the original error is the one reported.
                if (this.Connection != null && transaction.Connection != null)
                {
                    try
                    {
                        transaction.Rollback();
                    }
                    catch (Exception) { }
                }
                this.Disconnect();
                throw new ApplicationException(string.Format(PLHelper.GetResString("Execution_CommandExecError"), sScript, ex.Message));
            }

            if (transaction != null && transaction.Connection != null)
                transaction.Commit();
            this.Disconnect();

            // The header is added only when some item produced messages. Otherwise an empty string
            // is returned.
            if (sb.Length > 0)
                sb.Insert(0, DorleRia.Schema.DB2.DBModel.Properties.Resources.Execution_MessagesDuringExecHeader);
            return sb.ToString();
        }

        /// <summary>
        /// A known compatible version takes precedence. Otherwise the driver version is read from
        /// an open connection and saved into the options, so that a later closed-connection call
        /// can rebuild the version from the stored text.
        /// </summary>
        public override ICNSVersion ServerVersion
        {
            get
            {
                if (m_CompatibleVersion != null)
                    return m_CompatibleVersion;

                if (m_icnsServerVersion == null)
                    m_icnsServerVersion = new CNSVersion();

                if (m_idbConnection != null && m_idbConnection.State == ConnectionState.Open)
                {
                    CNSVersion ver = new CNSVersion(((DB2Connection)Connection).ServerVersion);
                    if (!ver.Equals(m_icnsServerVersion))
                        m_icnsServerVersion = ver;
                    m_ConnectionOptions.Version = ver.Value;
                }
                else
                {
                    if (this.m_ConnectionOptions.Version != null)
                        m_icnsServerVersion = new CNSVersion(this.m_ConnectionOptions.Version);
                }

                return m_icnsServerVersion;
            }
            set
            {
                m_icnsServerVersion = value;
            }
        }

        /// <summary>
        /// Finds the version the server actually behaves as. Only the DB2 type with major version 9
        /// or later runs a probe query. Success stores the real server version, and a failure whose
        /// message holds either listed code stores the previous major version.
        /// </summary>
        public override void UpdateCompatibleVersion()
        {
            if (m_idbConnection != null)
            {

                if (m_idbConnection.State != ConnectionState.Open)
                {
                    m_idbConnection.Open();
                }

                int majorVersion = ((DB2Connection)m_idbConnection).ServerMajorVersion;
                if (DB2ServerType == DBInd.DB2 && majorVersion >= 9)
                {
                    // The outcome of the probe query, success or exception, decides the version.
                    // Other exceptions leave m_CompatibleVersion null, so a later Connect that
                    // reuses the connection tries again.
                    try
                    {
                        using (IDbCommand cmd = m_idbConnection.CreateCommand())
                        {
                            if (majorVersion == 9)
                                cmd.CommandText = "SELECT CURRENT DECFLOAT ROUNDING MODE FROM SYSIBM.SYSDUMMY1";
                            else
                                cmd.CommandText = "SELECT CURRENT EXPLAIN MODE FROM SYSIBM.SYSDUMMY1";
                            if (Global.Settings != null && Global.Settings.EnabledExecutionTraceOutput)
                                Global.BeginInvoke((Action<object, OutputCategory, string>)delegate(object sender, OutputCategory category, string text)
                                {
                                    NotificationManager.SendOutput(sender, Global.ImageList.Images[192], category, text);
                                }, this, Category, cmd.CommandText);
                            using (IDataReader reader = cmd.ExecuteReader())
                            {
                                if (reader.Read())
                                {
                                    reader.GetString(0).TrimEnd();
                                }
                            }
                        }
                        // m_CompatibleVersion is still null here, so the ServerVersion getter
                        // reads the live driver version.
                        m_CompatibleVersion = ServerVersion;
                    }
                    catch (Exception ex)
                    {
                        if (ex.Message.Contains("4700") || ex.Message.Contains("56038"))
                        {
                            // The major version is lowered by one, and the minor and build numbers
                            // are kept. For example, 10.5.x failing with a listed code becomes
                            // 9.5.x.
                            m_CompatibleVersion = new CNSVersion(majorVersion - 1, ((DB2Connection)m_idbConnection).ServerMinorVersion, ((DB2Connection)m_idbConnection).ServerBuildVersion);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the connection summary from resource formats, resolving an alias to host and
        /// database first. Resolving can wait up to about a minute for the catalog job. A missing
        /// host shows the local label, and any exception falls back to the base ToString.
        /// </summary>
        public override string ToString()
        {
            try
            {
                if (Parameters.NotExists)
                    return String.Empty;
                StringBuilder sb = new StringBuilder();
                if (Parameters.IsFake)
                {
                    if (!String.IsNullOrEmpty(Parameters.Path))
                        sb.Append("Snapshot");
                }
                else
                {
                    ConnectionOptions coFullConn = ConvertToFullConnection(this.Parameters);
                    sb.Append(DorleRia.Schema.DB2.DBModel.Properties.Resources.ConnInfo_Header);
                    sb.AppendFormat(DorleRia.Schema.DB2.DBModel.Properties.Resources.ConnInfo_Host, string.IsNullOrEmpty(coFullConn.DataSource) ? DorleRia.Schema.DB2.DBModel.Properties.Resources.ConnInfo_HostLocal : coFullConn.DataSource);
                    if (!String.IsNullOrEmpty(coFullConn.CurrentDB))
                        sb.AppendFormat(DorleRia.Schema.DB2.DBModel.Properties.Resources.ConnInfo_Database, coFullConn.CurrentDB);
                    if (!String.IsNullOrEmpty(coFullConn.Port))
                        sb.AppendFormat(DorleRia.Schema.DB2.DBModel.Properties.Resources.ConnInfo_Port, coFullConn.Port);
                    // The Oracle type is labelled DB2/LUW and the DB2 type DB2/zOS. The version
                    // line is always written after it.
                    if (this.DB2ServerType == DBInd.Oracle || this.DB2ServerType == DBInd.DB2)
                        sb.AppendFormat(DorleRia.Schema.DB2.DBModel.Properties.Resources.ConnInfo_Type, this.DB2ServerType == DBInd.Oracle ? "DB2/LUW" : "DB2/zOS");
                    sb.AppendFormat(DorleRia.Schema.DB2.DBModel.Properties.Resources.ConnInfo_Version, ServerVersion);
                    if (!String.IsNullOrEmpty(coFullConn.CurrentSchema))
                        sb.AppendFormat(DorleRia.Schema.DB2.DBModel.Properties.Resources.ConnInfo_Schema, coFullConn.CurrentSchema);
                }
                return sb.ToString();
            }
            catch
            {
                return base.ToString();
            }
        }

        public override object Clone()
        {
            // The base clone is completed with the cached server type, so the copy can choose the
            // right catalog SQL before it connects.
            CNS2Connection c = (CNS2Connection) base.Clone();
            c.m_indServerType = m_indServerType;
            return c;
        }

		#endregion Interface methods

        /// <summary>
        /// Copies the input and removes every table that GetTablesWithData reports, relying on
        /// NodeId equality. Null input gives null, and an empty list gives a new empty list.
        /// </summary>
        public IList<NodeId> GetTablesWithNoData(IList<NodeId> tables)
        {
			if (tables == null)
				return null;
            if (tables.Count == 0)
                return new List<NodeId>(0);
            IList<NodeId> withData = GetTablesWithData(tables);
            IList<NodeId> res = new List<NodeId>(tables);
            foreach (NodeId tableWithData in withData)
            {
                res.Remove(tableWithData);
            }
            return res;
        }

        /// <summary>
        /// Two passes. First, catalog statistics mark tables whose CARD is positive or whose status
        /// is incomplete. The remaining tables are then probed by selecting one row from each. A
        /// failure in the first pass is swallowed, so every table left over goes to the second
        /// pass.
        /// </summary>
        public IList<NodeId> GetTablesWithData(IList<NodeId> tables)
        {
            if (tables == null)
                return null;
            if (tables.Count == 0)
                return new List<NodeId>(0);

            List<NodeId> leftTables = new List<NodeId>(tables);
            List<NodeId> resultList = new List<NodeId>(leftTables.Count/2);

            try
            {
                // Reads the cached field, not DB2ServerType, so the column names follow the type
                // recorded at the last connect.
                string schemaField = m_indServerType == DBInd.DB2 ? "CREATOR" : "TABSCHEMA";
                string nameField = m_indServerType == DBInd.DB2 ? "NAME" : "TABNAME";
                // Tables are sent in groups of 500. For example, 1200 tables give 1200/500 + 1 = 3
                // groups, of 500, 500 and 200 tables.
                int groupsCount = leftTables.Count/500 + 1;
                List<NodeId> allTables = new List<NodeId>(leftTables);
                for (int i = 0; i < groupsCount; i++)
                {
                    int requestStart = i*500;
                    int requestCount = requestStart + 500 <= allTables.Count ? 500 : allTables.Count - requestStart;

                    // Within a group, tables are grouped by owner into one OR-joined condition per
                    // schema, such as t.TABSCHEMA=S AND t.TABNAME IN(A,B) OR t.TABSCHEMA=T AND
                    // t.TABNAME IN(C), with every value quoted by QuoteSingle. AND binds tighter
                    // than OR, so each name stays tied to its own schema.
                    string sReq = string.Join(@"
  OR ", allTables.GetRange(requestStart, requestCount).GroupBy(key => key.Owner).Select(group =>
        string.Format("t.{0}={1} AND t.{2} IN({3})", schemaField, CNSTextHelper.QuoteSingle(group.Key), nameField,
                      group.JoinToSB(",", id => CNSTextHelper.QuoteSingle(id.Name)))));
                    string query = string.Format(m_indServerType == DBInd.DB2
                                ? @"
SELECT SYSIBM.RTRIM(t.{0}), SYSIBM.RTRIM(t.{1}),
    CASE WHEN CARD > 0 THEN 1 ELSE 0 END AS HasData,
    CASE WHEN t.STATUS= 'I' OR ts.STATUS = 'C' THEN 1 ELSE 0 END AS Incomplete
FROM SYSIBM.SYSTABLES t
INNER JOIN sysibm.systablespace ts ON ts.name = t.tsname AND ts.dbname = t.dbname
WHERE (
     {2}
  )
  AND (t.CARD > 0 OR t.STATUS= 'I' OR ts.STATUS = 'C')"
                                : @"
SELECT SYSIBM.RTRIM(t.{0}), SYSIBM.RTRIM(t.{1}),
    CASE WHEN CARD > 0 THEN 1 ELSE 0 END AS HasData,
    CASE WHEN STATUS= 'I' THEN 1 ELSE 0 END AS Incomplete
FROM SYSCAT.TABLES t
WHERE (
     {2}
  )
  AND (t.CARD > 0 OR t.STATUS= 'I') FOR READ ONLY WITH UR",
        schemaField, nameField, sReq);

                    using (IDataReader reader = ExecuteReader(ref query))
                    {
                        while (reader.Read())
                        {
                            // Incomplete tables count as having data, just like tables with a
                            // positive CARD. Remove succeeds only for tables still pending, so no
                            // table is added twice.
                            bool bHasData = reader.GetInt32(2) > 0;
                            bool bIncomplete = reader.GetInt32(3) > 0;
                            if (bHasData || bIncomplete)
                            {
                                NodeId iWaitFor = NodeId.Create(reader.GetString(0),
                                    SQLObject.Schema, reader.GetString(1), SQLObject.Table, null);
                                if (leftTables.Remove(iWaitFor))
                                    resultList.Add(iWaitFor);
                            }
                        }
                    }
                }
            }
            catch {}

            {
                // From version 9, or for the Oracle type, each batch of up to 100 tables is one
                // UNION ALL query. Each branch selects its own index from one row of its table, so
                // only non-empty tables return a row.
                if (ServerVersion.Major >= 9 || m_indServerType == DBInd.Oracle)
                {
                    StringBuilder cmdRes = new StringBuilder();

                    for (int i = 0; i < leftTables.Count; i++)
                    {
                        // A batch runs after every hundredth table and after the last one. For
                        // example, 250 remaining tables run at indexes 99, 199 and 249.
                        bool toEx = ((i + 1) % 100 == 0) || (i == leftTables.Count - 1);
                        cmdRes.AppendFormat(
                            "(SELECT {0} FROM {1}.{2} FETCH FIRST ROW ONLY)", i,
                            CNSTextHelper.QuoteDouble(leftTables[i].Owner),
                            CNSTextHelper.QuoteDouble(leftTables[i].Name));
                        cmdRes.Append("\r\nUNION ALL ");
                        if (toEx)
                        {
                            // The separator after the last branch is removed before the read-only
                            // clause is appended.
                            string cmd = cmdRes.Remove(cmdRes.Length - "\r\nUNION ALL ".Length, "\r\nUNION ALL ".Length).ToString();
                            cmd += " FOR READ ONLY WITH UR";
                            using (IDataReader reader = ExecuteReader(ref cmd))
                            {
                                while (reader.Read())
                                {
                                    Int32 iRes = reader.GetInt32(0);
                                    if (iRes >= 0)
                                        resultList.Add(leftTables[iRes]);
                                }
                            }
                            cmdRes = new StringBuilder();
                        }
                    }
                }
                else
                {
                    // Older DB2 servers run the probes as separate statements. A leading SELECT -1
                    // ensures there is a first result set, and its -1 value is filtered out by the
                    // iRes >= 0 check.
                    StringBuilder cmdRes = new StringBuilder();

                    for (int i = 0; i < leftTables.Count; i++)
                    {
                        bool toEx = ((i + 1) % 100 == 0) || (i == leftTables.Count - 1);
                        cmdRes.AppendFormat("SELECT {0} FROM {1}.{2} FETCH FIRST ROW ONLY FOR READ ONLY WITH UR;\r\n",
                            i, CNSTextHelper.QuoteDouble(leftTables[i].Owner),
                            CNSTextHelper.QuoteDouble(leftTables[i].Name));
                        if (toEx)
                        {
                            string cmd = "SELECT -1 FROM sysibm.sysdummy1;\r\n" + cmdRes;
                            using (IDataReader reader = ExecuteReader(ref cmd))
                            {
                                bool process = true;
                                // The batch holds (i % 100) + 1 probes plus the dummy statement. A
                                // full batch ending at index 99 gives 101 result sets, and a last
                                // batch ending at 249 gives 51.
                                int resultSetsLeft = (i % 100) + 2;
                                do
                                {
                                    try
                                    {
                                        if (reader.Read())
                                        {
                                            Int32 iRes = reader.GetInt32(0);
                                            if (iRes >= 0)
                                                resultList.Add(leftTables[iRes]);
                                        }
                                    }
                                    catch (DB2Exception) {}
                                    catch (Exception) {}
                                    try
                                    {
                                        // Errors on one result set are ignored, and a failing
                                        // NextResult keeps the loop going. The counter ends the
                                        // loop once every expected result set has been visited.
                                        process = reader.NextResult();
                                    }
                                    catch { process = true; }
                                } while (process && --resultSetsLeft > 0);
                            }
                            cmdRes = new StringBuilder();
                        }
                    }
                }
            }

            return resultList;
        }

        /// <summary>
        /// Returns Min/Max Value for specified Identity column
        /// </summary>
        public void LoadRestartIdentity(CNS2Column col, bool max, Action<Int64> callback)
        {
            // Uses the current connection directly, without connecting first. BinaryInteger
            // columns are cast to the name of their base type inside MIN or MAX. The callback runs
            // only with a non-null result parsed as Int64, and every error is ignored.
            IDbCommand cmd = this.Connection.CreateCommand();
            NodeId id = col.RealFullID;
            if (col.Datatype.TypeInd != DataTypeInd.BinaryInteger)
                cmd.CommandText ="SELECT " + (max ? "MAX(" : "MIN(") + CNSTextHelper.QuoteDouble(id.Name) +
                                 ") FROM " + CNSTextHelper.QuoteDouble(id.Parent);
            else
                cmd.CommandText = "SELECT " + (max ? "MAX(" : "MIN(") + "CAST(" + CNSTextHelper.QuoteDouble(id.Name) + 
                    " AS "+ col.Datatype.BaseTypeInd +")) FROM " +
                                 CNSTextHelper.QuoteDouble(id.Parent);
            try
            {
                if (Global.Settings != null && Global.Settings.EnabledExecutionTraceOutput)
                    Global.BeginInvoke((Action<object, OutputCategory, string>)delegate(object sender, OutputCategory category, string text)
                    {
                        NotificationManager.SendOutput(sender, Global.ImageList.Images[192], category, text);
                    }, this, Category, cmd.CommandText);
                Object oRes = cmd.ExecuteScalar();
                // MIN and MAX over an empty table give NULL, so the callback is not called.
                if (oRes == DBNull.Value)
                    return;
                callback(Int64.Parse(oRes.ToString()));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Extracts names for functions in the form NAME(@##@ in the order of parameters
        /// </summary>
        public IDictionary<NodeId, string> ExtractFunctionsNames(IList<NodeId> functions)
        {
            // Builds NAME(type, type, ...) strings from the routine parameter catalogs, matched on
            // schema and specific name. Results are returned as a map keyed by each given NodeId.
            if (functions.Count == 0)
                return new Dictionary<NodeId, string>();

            string cmdWhere = "";
            foreach (NodeId func in functions)
            {
                // Each function adds an OR-joined schema and specific-name pair. Substring(4)
                // later removes the leading " OR ", and AND binding tighter than OR keeps each
                // pair together.
                cmdWhere += string.Format(" OR {0} = {1} AND SPECIFICNAME = {2}",
                                          (m_indServerType == DBInd.Oracle ? "ROUTINESCHEMA" : "SCHEMA"), CNSTextHelper.QuoteSingle(func.Owner), CNSTextHelper.QuoteSingle(func.Name));
            }
            string query = "";
            if (m_indServerType == DBInd.Oracle)
                query = string.Format(@"SELECT SYSIBM.RTRIM(ROUTINESCHEMA) AS SCHEMA, ROUTINENAME AS NAME, SYSIBM.RTRIM(SPECIFICNAME) AS SPECIFICNAME, TYPENAME, ORDINAL FROM SYSCAT.ROUTINEPARMS
WHERE {0} ORDER BY ORDINAL", cmdWhere.Substring(4));
            else if (m_indServerType == DBInd.DB2)
                query = string.Format(@"SELECT SYSIBM.RTRIM(SCHEMA) AS SCHEMA, SYSIBM.RTRIM(NAME) AS NAME, SYSIBM.RTRIM(SPECIFICNAME) AS SPECIFICNAME, SYSIBM.RTRIM(TYPENAME) AS TYPENAME, ORDINAL FROM SYSIBM.SYSPARMS
WHERE {0} ORDER BY ORDINAL", cmdWhere.Substring(4));

            IDictionary<NodeId, string> fncs = new Dictionary<NodeId, string>();
            IDataReader reader = ExecuteReader(ref query);
            while (reader.Read())
            {
                string specificName = reader["SPECIFICNAME"] as string;
                string schema = reader["SCHEMA"] as string;
                string name = reader["NAME"] as string;

                NodeId nowProcessing = null;

                foreach (NodeId func in functions)
                {
                    if (func.Name == specificName && func.Owner == schema)
                    {
                        nowProcessing = func;
                        break;
                    }
                }

                if (nowProcessing == null)
                    continue;

                // The first row for a function starts "NAME(@##@". Each parameter with a nonzero
                // ordinal appends ", TYPENAME", and ORDER BY ORDINAL keeps the types in parameter
                // order.
                if (!fncs.ContainsKey(nowProcessing))
                    fncs.Add(nowProcessing, name + "(@##@");
                if ((short)reader["ORDINAL"] != 0)
                    fncs[nowProcessing] += ", " + reader["TYPENAME"];
            }

            foreach (NodeId func in functions)
            {
                // The marker is removed together with the comma that follows it, and the list is
                // closed. For example, "F(@##@, INTEGER, VARCHAR" becomes "F(INTEGER, VARCHAR)",
                // and "F(@##@" becomes "F()".
                fncs[func] = fncs[func].Replace("(@##@, ", "(").Replace("(@##@", "(") + ")";
            }

            return fncs;
        }

        /// <summary>
        /// One cached catalog database entry, keyed by its alias in the alias cache. Node holds the
        /// node name, or "Local" when none is catalogued.
        /// </summary>
        public struct CatalogDB2DB
        {
            public string Alias;
            public string Name;
            public string Node;
            public string Comment;
            public string Authentication;

            public override string ToString()
            {
                return Alias;
            }
        }

        /// <summary>
        /// One cached catalog node entry, keyed by name. Host and ServiceName become DataSource and
        /// Port in ConvertToFullConnection, and missing values are stored as empty strings.
        /// </summary>
        private struct CatalogDB2Node
        {
            public string Name;
            public string Host;
            public string ServiceName;
            public string Instance;
            public string RemoteInstance;

            public override string ToString()
            {
                return Name;
            }
        }

        #endregion IConnection
    }
}
