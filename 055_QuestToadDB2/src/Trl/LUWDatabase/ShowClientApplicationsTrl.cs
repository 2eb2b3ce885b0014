/*
 * Builds the Applications view for a DB2 LUW connection: a data-table node that supplies a
 * ClientApplicationsViewControl and, in the background, a DataSet3 of connected client
 * applications. BackgroundData creates the dataset, and LoadMonitorSQLData fills six tables
 * (Clients, General, Locks, Stmts, UOW, SQL) with one row each per row of MonitorSQL's application
 * query, linked by agent id. A second path, Loaddatatable, reads an XML snapshot instead. It picks
 * each application group, keeps those whose database name matches the connection's location, and
 * hands them to one loader per table, each of which silently drops its row when a node it needs is
 * absent. GetDateTime, GetTimeSpan and GetMSTimeSpan turn the snapshot's seconds, microseconds and
 * milliseconds into display strings, while the ApplicationMonitor property lazily builds a monitor
 * from the stored credentials when the connection allows it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Quest.Toad.ActionManagement;
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov;
using Quest.Toad.DB2.ProviderCommon;
using Quest.Toad.DB2Wrapper;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.LUWDatabase
{
	/// <summary>
	/// Implements ITrlType as a node outside any schema with no parent description or subfolder,
	/// and ITrlHelpTopic to point at its help page.
	/// </summary>
	public sealed class ShowClientApplicationsTrl : BaseDataTableTrl, ITrlType, ITrlHelpTopic
	{
		/// <summary>
		/// Cached monitor, created on the first read of ApplicationMonitor when the connection
		/// method and type allow it; the property setter can also replace it directly.
		/// </summary>
		private ApplicationMonitor appMonitor;
		/// <summary>
		/// databaseName is the connect-option database passed to the monitor; realDatabaseName is
		/// the connection's Location, which LoadRowData compares against each snapshot group's
		/// database name.
		/// </summary>
		private readonly string databaseName, realDatabaseName;
		private string hostName;
		private readonly string userName;
		/// <summary>
		/// Holds the connect option's value as stored; it goes through Encryption.Decrypt only at
		/// the moment the monitor is built.
		/// </summary>
		private readonly string password;
		/// <summary>
		/// Replaced on every LoadMonitorSQLData call with whatever GetMonitorSwitchesValues returns
		/// for this connection.
		/// </summary>
		private Dictionary<string, bool> monitorSwitches;

		/// <summary>
		/// A null user name or password becomes an empty string, so the monitor constructor never
		/// receives null. The connection must be a DB2ToadConnection, or the cast used to read
		/// Location throws InvalidCastException.
		/// </summary>
		public ShowClientApplicationsTrl(string trl, IConnection conn)
			: base(null, trl, conn)
		{
			Name = DB2Captions.Applications;
			userName = conn.ConnectOptions.UserName != null ? conn.ConnectOptions.UserName : string.Empty;
			password = conn.ConnectOptions.Password != null ? conn.ConnectOptions.Password : string.Empty;
			databaseName = conn.ConnectOptions.Database;
			realDatabaseName = ((DB2ToadConnection)conn).Location;
			hostName = conn.ConnectOptions.HostName;
			// Turns on the base class's background-processing flag; the data itself is produced by
			// the BackgroundData getter below.
			BackgroundProcessing = true;
		}

		/// <summary>
		/// Reuses the previous control when it already is a ClientApplicationsViewControl, so
		/// moving between nodes of this kind keeps one view. Any other previous control, or none,
		/// gets a new view with a SimpleExtensible attached for this connection.
		/// </summary>
		protected override Control getControl(Control previous)
		{
			var view = previous as ClientApplicationsViewControl;
			if (view == null)
			{
				view = new ClientApplicationsViewControl();

				ContainerControl ctn = view;
				if (view != previous)
					if (ctn != null)
						if (view != null)
						{
							new SimpleExtensible(ctn, Connection);
						}
			}
			
			// Runs on both the new-view and the reused-view paths, before the view is bound to
			// this node.
			InvalidateCache();

			// for grids/the rest controls, this is vital
			if (view != null)
				view.Trl = this;

			return view;
		}

		/// <summary>
		/// Always reports the ClientApplications caption; the setter discards any assigned value.
		/// </summary>
		public override string Description
		{
			get { return DB2Captions.ClientApplications; }
			set { }
		}

		/// <summary>
		/// Each read builds a new DataSet3 and fills it through the SQL monitor path, so every
		/// refresh runs the queries again. Exceptions from the queries are not caught here and
		/// leave this getter.
		/// </summary>
		protected override object BackgroundData
		{
			get
			{
				DataSet3 dataset = new DataSet3();
				LoadMonitorSQLData(dataset);
				return dataset;
			}
		}

		#region ApplicationMonitor

		/// <summary>
		/// With the ODBC driver method this returns null without caching, so the check repeats on
		/// every read. Otherwise a monitor is built only if DB2Utils.CanUseAdminDll holds and the
		/// installation type is not LocalClient. In any other case the field stays null and null is
		/// returned. Once built, the same instance is returned until the setter replaces it.
		/// </summary>
		public ApplicationMonitor ApplicationMonitor
		{
			get
			{
				if (appMonitor == null)
				{
					if ((Connection.ConnectOptions as DB2ConnectMediator).DB2ConnectionMethod == DB2ConnectionMethod.ODBCDriver)
					{
						return null;
					}
					else if (DB2Utils.CanUseAdminDll
						&& (Connection.ConnectOptions as DB2ConnectMediator).DB2ConnectionType != DB2InstallationType.LocalClient)
					{
						// The password is decrypted here, right before use, and the monitor gets
						// the connect-option database name, not the Location.
						appMonitor = new ApplicationMonitor(this.databaseName, this.userName, Encryption.Decrypt(this.password));
					}
				}
				return appMonitor;
			}
			set
			{
				appMonitor = value;
			}
		}

		public Dictionary<string, bool> MonitorSwitches
		{
			get { return monitorSwitches; }
			set { monitorSwitches = value; }
		}

		/// <summary>
		/// Fills the six tables in step from one query. For each result row, exactly one row is
		/// added to each of Clients, General, Locks, Stmts, UOW and SQL, and all six carry the same
		/// AGENT_ID, which links them. The DataSet3 must already contain these tables with the
		/// column names used below. A missing table makes the Tables indexer return null, and the
		/// first NewRow call then throws.
		/// </summary>
		private void LoadMonitorSQLData(DataSet3 dataset)
		{
			MonitorSQL client = new MonitorSQL();
			// get monitor switches values.
			MonitorSwitches = client.GetMonitorSwitchesValues(this.Connection);
			// get client application info
			FastData.FastTable dbQueryResult = client.GetMonitorApplicationData(this.Connection);
			// With zero result rows, the tables stay empty, but MonitorSwitches has already been
			// refreshed above.
			if (dbQueryResult.Rows.Count > 0)
			{
				for (int i = 0; i < dbQueryResult.Rows.Count; i++)
				{
					DataRow row = dataset.Tables["Clients"].NewRow();
					// Values in this loop are stored as their ToString() text, apart from UOW Com
					// Status.
					row["Application Name"] = dbQueryResult.Rows[i]["APPLICATION_NAME"].ToString();
					row["AGENT_ID"] = dbQueryResult.Rows[i]["AGENT_ID"].ToString();
					row["Application ID"] = dbQueryResult.Rows[i]["APPLICATION_ID"].ToString();
					row["Agent State"] = dbQueryResult.Rows[i]["AGENT_STATE"].ToString();
					row["Event Type"] = dbQueryResult.Rows[i]["EVENT_TYPE"].ToString();
					row["Event Object"] = dbQueryResult.Rows[i]["EVENT_OBJECT"].ToString();
					row["Event State"] = dbQueryResult.Rows[i]["EVENT_STATE"].ToString();
					row["Database User"] = dbQueryResult.Rows[i]["DATABASE_USER"].ToString();
					row["Client User ID"] = dbQueryResult.Rows[i]["CLIENT_USERID"].ToString();
					row["Client Process ID"] = dbQueryResult.Rows[i]["CLIENT_PROCESS_ID"].ToString();
					row["Client Product/Version"] = dbQueryResult.Rows[i]["CLIENT_PRODUCT_VERSION"].ToString();
					row["Client Host Name"] = dbQueryResult.Rows[i]["CLIENT_HOSTNAME"].ToString();
					row["Last Request Type"] = dbQueryResult.Rows[i]["LAST_REQUEST_TYPE"].ToString();
					dataset.Tables["Clients"].Rows.Add(row);

					// Extract General data
					row = dataset.Tables["General"].NewRow();
					row["agent_id"] = dbQueryResult.Rows[i]["AGENT_ID"].ToString();
					row["Comm Address"] = dbQueryResult.Rows[i]["CLIENT_IPADDR"].ToString();
					row["Log Space"] = dbQueryResult.Rows[i]["NUM_LOG_BUFFER_FULL"].ToString();
					row["Rows Read"] = dbQueryResult.Rows[i]["ROWS_READ"].ToString();
					row["Rows Written"] = dbQueryResult.Rows[i]["ROWS_INSERTED"].ToString();
					row["Direct Reads"] = dbQueryResult.Rows[i]["DIRECT_READS"].ToString();
					row["Direct Writes"] = dbQueryResult.Rows[i]["DIRECT_WRITES"].ToString();
					row["Sorts"] = dbQueryResult.Rows[i]["TOTAL_SORTS"].ToString();
					row["Sort Time"] = dbQueryResult.Rows[i]["TOTAL_SECTION_SORT_TIME"].ToString();
					dataset.Tables["General"].Rows.Add(row);

					// Extract Locks data
					row = dataset.Tables["Locks"].NewRow();
					row["agent_id"] = dbQueryResult.Rows[i]["AGENT_ID"].ToString();
					row["Lock Waits"] = dbQueryResult.Rows[i]["LOCK_WAITS"].ToString();
					row["Lock Wait Time"] = dbQueryResult.Rows[i]["LOCK_WAIT_TIME"].ToString();
					row["Lock Escals"] = dbQueryResult.Rows[i]["LOCK_ESCALS"].ToString();
					row["X Lock Escals"] = dbQueryResult.Rows[i]["LOCK_ESCALS_MAXLOCKS"].ToString();
					row["Deadlocks"] = dbQueryResult.Rows[i]["DEADLOCKS"].ToString();
					dataset.Tables["Locks"].Rows.Add(row);

					// Extract Stmts data
					row = dataset.Tables["Stmts"].NewRow();
					row["agent_id"] = dbQueryResult.Rows[i]["AGENT_ID"].ToString();
					row["Commit Stmts"] = dbQueryResult.Rows[i]["TOTAL_APP_COMMITS"].ToString();
					row["Rollback Stmts"] = dbQueryResult.Rows[i]["TOTAL_APP_ROLLBACKS"].ToString();
					row["Dynamic Stmts"] = dbQueryResult.Rows[i]["DYNAMIC_SQL_STMTS"].ToString();
					row["Static Stmts"] = dbQueryResult.Rows[i]["STATIC_SQL_STMTS"].ToString();
					row["Failed Stmts"] = dbQueryResult.Rows[i]["FAILED_SQL_STMTS"].ToString();
					row["Select Stmts"] = dbQueryResult.Rows[i]["SELECT_SQL_STMTS"].ToString();
					row["DDL Stmts"] = dbQueryResult.Rows[i]["DDL_SQL_STMTS"].ToString();
					row["UID Stmts"] = dbQueryResult.Rows[i]["UID_SQL_STMTS"].ToString();
					dataset.Tables["Stmts"].Rows.Add(row);

					// Extract UOW data
					row = dataset.Tables["UOW"].NewRow();
					row["agent_id"] = dbQueryResult.Rows[i]["AGENT_ID"].ToString();
					// UOW Com Status is written as a number only when the text parses as Int64;
					// for example, "1" gives 1. Empty or non-numeric text leaves the new row's
					// default in that column.
					Int64 UOW_COMP_STATUS;
					if (Int64.TryParse(dbQueryResult.Rows[i]["UOW_COMP_STATUS"].ToString(), out UOW_COMP_STATUS))
					{
						row["UOW Com Status"] = UOW_COMP_STATUS;
					}
					// Unlike the snapshot path, the UOW times are copied as the query returned
					// them, not converted through GetDateTime.
					row["UOW Start"] = dbQueryResult.Rows[i]["UOW_START_TIME"].ToString();
					row["UOW Stop"] = dbQueryResult.Rows[i]["UOW_STOP_TIME"].ToString();
					row["Previous UOW Stop"] = dbQueryResult.Rows[i]["PREV_UOW_STOP_TIME"].ToString();
					dataset.Tables["UOW"].Rows.Add(row);

					// Extract SQL data
					row = dataset.Tables["SQL"].NewRow();
					row["agent_id"] = dbQueryResult.Rows[i]["AGENT_ID"].ToString();
					row["Operation"] = dbQueryResult.Rows[i]["OPERATION"].ToString();
					row["Statement"] = dbQueryResult.Rows[i]["STMT_TEXT"].ToString();
					dataset.Tables["SQL"].Rows.Add(row);
				}
			}
		}

		/// <summary>
		/// Selects every LogicalGrouping named SQLM_ELM_APPL under the root LogicalGrouping and
		/// passes its OuterXml to LoadRowData. Any exception, whether from invalid XML or from a
		/// row, stops the loop and keeps the rows already added. The whole snapshot text is then
		/// written to ClientSnapshot.xml in the application data directory, overwriting any earlier
		/// copy.
		/// </summary>
		private void Loaddatatable(DataSet3 dataset, string snapshotdata)
		{
			XmlDocument doc = new XmlDocument();
			try
			{
				doc.LoadXml(snapshotdata);

				// The path is relative to the document, so the root element must itself be a
				// LogicalGrouping; any other root yields an empty list, and nothing is loaded.
				string xpath = "LogicalGrouping/LogicalGrouping[@Name='SQLM_ELM_APPL']";
				XmlNodeList nodeList = doc.SelectNodes(xpath);
				foreach (XmlNode row in nodeList)
				{
					LoadRowData(row.OuterXml, dataset);
				}
			}
			catch
			{
				File.WriteAllText(Path.Combine(Global.ApplicationDataDirectory, "ClientSnapshot.xml"), snapshotdata);
			}
		}

		/// <summary>
		/// Reparses one application group on its own, so the loaders' paths can start at this group
		/// as the root. Only groups whose trimmed database name equals realDatabaseName, compared
		/// case-insensitively with the invariant culture, produce rows; for example, "SAMPLE "
		/// matches a location of "sample". A group without the database-name node throws here,
		/// which ends the whole snapshot load in Loaddatatable's catch.
		/// </summary>
		private void LoadRowData(string rowdata, DataSet3 dataset)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(rowdata);

			// The path names no group, so SelectSingleNode takes the first matching Data element
			// in document order under any child group.
			XmlNode db_name = doc.SelectSingleNode("LogicalGrouping/LogicalGrouping/Data[@Name='SQLM_ELM_DB_NAME']");
			string db_name_text = db_name.InnerText.Trim();
			if (string.Compare(db_name_text, realDatabaseName, true, CultureInfo.InvariantCulture) == 0)
			{
				// Each loader catches its own exceptions, so a failure in one table does not stop
				// the others from getting their row for this application.
				LoadApplInfoRow(dataset, doc);
				LoadGeneralInfoRow(dataset, doc);
				LoadLocksInfoRow(dataset, doc);
				LoadStmtsInfoRow(dataset, doc);
				LoadUOWInfoRow(dataset, doc);
				LoadSQLInfoRow(dataset, doc);
			}
		}

		/// <summary>
		/// Maps the raw status value to a display caption through ApplStatus.
		/// </summary>
		private static string LoadAppStatus(string input)
		{
			return ApplStatus.GetApplStatusCaption(input);
		}

		/// <summary>
		/// Adds one Clients row for the group. Most fields are the trimmed inner text of their Data
		/// node, while agent id, status and process id come from the node's Value attribute. If a
		/// node read through InnerText is missing, the NullReferenceException is swallowed and no
		/// Clients row is added, while the other tables may still get theirs.
		/// </summary>
		private static void LoadApplInfoRow(DataSet3 dataset, XmlNode doc)
		{
			try
			{
				// Agent id ties this row to the General, Locks, Stmts, UOW and SQL rows of the
				// same application; its path names the SQLM_ELM_APPL_INFO group, unlike the
				// unnamed paths that follow.
				XmlNode agent_id = doc.SelectSingleNode("LogicalGrouping/LogicalGrouping[@Name='SQLM_ELM_APPL_INFO']/Data[@Name='SQLM_ELM_AGENT_ID']");
				XmlNode application_name = doc.SelectSingleNode("LogicalGrouping/LogicalGrouping/Data[@Name='SQLM_ELM_APPL_NAME']");
				XmlNode db_alias = doc.SelectSingleNode("LogicalGrouping/LogicalGrouping/Data[@Name='SQLM_ELM_CLIENT_DB_ALIAS']");
				XmlNode application_id = doc.SelectSingleNode("LogicalGrouping/LogicalGrouping/Data[@Name='SQLM_ELM_APPL_ID']");
				XmlNode app_status = doc.SelectSingleNode("LogicalGrouping/LogicalGrouping/Data[@Name='SQLM_ELM_APPL_STATUS']");
				XmlNode db_user = doc.SelectSingleNode("LogicalGrouping/LogicalGrouping/Data[@Name='SQLM_ELM_AUTH_ID']");
				XmlNode user = doc.SelectSingleNode("LogicalGrouping/LogicalGrouping/Data[@Name='SQLM_ELM_EXECUTION_ID']");
				XmlNode client_process_id = doc.SelectSingleNode("LogicalGrouping/LogicalGrouping/Data[@Name='SQLM_ELM_CLIENT_PID']");
				XmlNode client_product_version = doc.SelectSingleNode("LogicalGrouping/LogicalGrouping/Data[@Name='SQLM_ELM_CLIENT_PRDID']");

				DataRow row = dataset.Tables["Clients"].NewRow();
				row["Application Name"] = application_name.InnerText.Trim();
				row["agent_id"] = XmlUtil.GetElementAttribute(agent_id, "Value");
				row["Database Alias"] = db_alias.InnerText.Trim();
				row["Application ID"] = application_id.InnerText.Trim();
				row["Status"] = LoadAppStatus(XmlUtil.GetElementAttribute(app_status, "Value"));
				row["Database User"] = db_user.InnerText.Trim();
				row["Client User"] = user.InnerText.Trim();
				row["Client Process ID"] = XmlUtil.GetElementAttribute(client_process_id, "Value");
				row["Client Product/Version"] = client_product_version.InnerText.Trim();
				dataset.Tables["Clients"].Rows.Add(row);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Adds one General row. Counters are copied as Value attribute text unchanged, and only
		/// the communication address is read through InnerText, so a missing address node aborts
		/// the row.
		/// </summary>
		private static void LoadGeneralInfoRow(DataSet3 dataset, XmlNode doc)
		{
			try
			{
				XmlNode agent_id = doc.SelectSingleNode("LogicalGrouping/LogicalGrouping[@Name='SQLM_ELM_APPL_INFO']/Data[@Name='SQLM_ELM_AGENT_ID']");

				XmlNode comm_address = doc.SelectSingleNode("LogicalGrouping/Data[@Name='SQLM_ELM_INBOUND_COMM_ADDRESS']");
				XmlNode log_space = doc.SelectSingleNode("LogicalGrouping/Data[@Name='SQLM_ELM_UOW_LOG_SPACE_USED']");
				XmlNode rows_read = doc.SelectSingleNode("LogicalGrouping/Data[@Name='SQLM_ELM_ROWS_READ']");
				XmlNode rows_written = doc.SelectSingleNode("LogicalGrouping/Data[@Name='SQLM_ELM_ROWS_WRITTEN']");
				XmlNode direct_reads = doc.SelectSingleNode("LogicalGrouping/Data[@Name='SQLM_ELM_DIRECT_READS']");
				XmlNode direct_writes = doc.SelectSingleNode("LogicalGrouping/Data[@Name='SQLM_ELM_DIRECT_WRITES']");
				XmlNode sorts = doc.SelectSingleNode("LogicalGrouping/Data[@Name='SQLM_ELM_TOTAL_SORTS']");
				XmlNode sort_time = doc.SelectSingleNode("LogicalGrouping/Data[@Name='SQLM_ELM_TOTAL_SORT_TIME']");

				DataRow row = dataset.Tables["General"].NewRow();
				row["agent_id"] = XmlUtil.GetElementAttribute(agent_id, "Value");

				row["Comm Address"] = comm_address.InnerText.Trim();
				row["Log Space"] = XmlUtil.GetElementAttribute(log_space, "Value");
				row["Rows Read"] = XmlUtil.GetElementAttribute(rows_read, "Value");
				row["Rows Written"] = XmlUtil.GetElementAttribute(rows_written, "Value");
				row["Direct Reads"] = XmlUtil.GetElementAttribute(direct_reads, "Value");
				row["Direct Writes"] = XmlUtil.GetElementAttribute(direct_writes, "Value");
				row["Sorts"] = XmlUtil.GetElementAttribute(sorts, "Value");

				// Sort time is in milliseconds and is shown as a TimeSpan string; for example,
				// 2500 becomes 00:00:02.5000000.
				string sortTimeText = GetMSTimeSpan(sort_time);
				// GetMSTimeSpan returns at least "00:00:00", so this branch is taken whenever that
				// call returns normally.
				if (!string.IsNullOrEmpty(sortTimeText))
				{
					row["Sort Time"] = sortTimeText;
				}

				dataset.Tables["General"].Rows.Add(row);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Adds one Locks row from counters directly under the group root. Lock wait time is
		/// converted from milliseconds like the sort time, and the rest are copied as attribute
		/// text.
		/// </summary>
		private static void LoadLocksInfoRow(DataSet3 dataset, XmlNode doc)
		{
			try
			{
				XmlNode agent_id = doc.SelectSingleNode("LogicalGrouping/LogicalGrouping[@Name='SQLM_ELM_APPL_INFO']/Data[@Name='SQLM_ELM_AGENT_ID']");

				XmlNode lock_waits = doc.SelectSingleNode("LogicalGrouping/Data[@Name='SQLM_ELM_LOCK_WAITS']");
				XmlNode lock_wait_time = doc.SelectSingleNode("LogicalGrouping/Data[@Name='SQLM_ELM_LOCK_WAIT_TIME']");
				XmlNode lock_escals = doc.SelectSingleNode("LogicalGrouping/Data[@Name='SQLM_ELM_LOCK_ESCALS']");
				XmlNode x_lock_escals = doc.SelectSingleNode("LogicalGrouping/Data[@Name='SQLM_ELM_X_LOCK_ESCALS']");
				XmlNode deadlocks = doc.SelectSingleNode("LogicalGrouping/Data[@Name='SQLM_ELM_DEADLOCKS']");

				DataRow row = dataset.Tables["Locks"].NewRow();

				row["agent_id"] = XmlUtil.GetElementAttribute(agent_id, "Value");
				row["Lock Waits"] = XmlUtil.GetElementAttribute(lock_waits, "Value");
				string waitTime = GetMSTimeSpan(lock_wait_time);
				if (!string.IsNullOrEmpty(waitTime))
				{
					row["Lock Wait Time"] = waitTime;
				}
				row["Lock Escals"] = XmlUtil.GetElementAttribute(lock_escals, "Value");
				row["X Lock Escals"] = XmlUtil.GetElementAttribute(x_lock_escals, "Value");
				row["Deadlocks"] = XmlUtil.GetElementAttribute(deadlocks, "Value");

				dataset.Tables["Locks"].Rows.Add(row);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Adds one Stmts row; all eight counters are copied as Value attribute text with no
		/// conversion, and only the agent id path names a group.
		/// </summary>
		private static void LoadStmtsInfoRow(DataSet3 dataset, XmlNode doc)
		{
			try
			{
				XmlNode agent_id = doc.SelectSingleNode("LogicalGrouping/LogicalGrouping[@Name='SQLM_ELM_APPL_INFO']/Data[@Name='SQLM_ELM_AGENT_ID']");

				XmlNode commit_sql_stmts = doc.SelectSingleNode("LogicalGrouping/Data[@Name='SQLM_ELM_COMMIT_SQL_STMTS']");
				XmlNode rollback_sql_stmts = doc.SelectSingleNode("LogicalGrouping/Data[@Name='SQLM_ELM_ROLLBACK_SQL_STMTS']");
				XmlNode dynamic_sql_stmts = doc.SelectSingleNode("LogicalGrouping/Data[@Name='SQLM_ELM_DYNAMIC_SQL_STMTS']");
				XmlNode static_sql_stmts = doc.SelectSingleNode("LogicalGrouping/Data[@Name='SQLM_ELM_STATIC_SQL_STMTS']");
				XmlNode failed_sql_stmts = doc.SelectSingleNode("LogicalGrouping/Data[@Name='SQLM_ELM_FAILED_SQL_STMTS']");
				XmlNode select_sql_stmts = doc.SelectSingleNode("LogicalGrouping/Data[@Name='SQLM_ELM_SELECT_SQL_STMTS']");
				XmlNode ddl_sql_stmts = doc.SelectSingleNode("LogicalGrouping/Data[@Name='SQLM_ELM_DDL_SQL_STMTS']");
				XmlNode uid_sql_stmts = doc.SelectSingleNode("LogicalGrouping/Data[@Name='SQLM_ELM_UID_SQL_STMTS']");

				DataRow row = dataset.Tables["Stmts"].NewRow();

				row["agent_id"] = XmlUtil.GetElementAttribute(agent_id, "Value");
				row["Commit Stmts"] = XmlUtil.GetElementAttribute(commit_sql_stmts, "Value");
				row["Rollback Stmts"] = XmlUtil.GetElementAttribute(rollback_sql_stmts, "Value");
				row["Dynamic Stmts"] = XmlUtil.GetElementAttribute(dynamic_sql_stmts, "Value");
				row["Static Stmts"] = XmlUtil.GetElementAttribute(static_sql_stmts, "Value");
				row["Failed Stmts"] = XmlUtil.GetElementAttribute(failed_sql_stmts, "Value");
				row["Select Stmts"] = XmlUtil.GetElementAttribute(select_sql_stmts, "Value");
				row["DDL Stmts"] = XmlUtil.GetElementAttribute(ddl_sql_stmts, "Value");
				row["UID Stmts"] = XmlUtil.GetElementAttribute(uid_sql_stmts, "Value");

				dataset.Tables["Stmts"].Rows.Add(row);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Adds one UOW row. Start, stop and previous stop are second/microsecond pairs shown as
		/// local date-times, while elapsed and execution times are the same kind of pair shown as
		/// durations. Completion status is written as attribute text here, not parsed as in the SQL
		/// path.
		/// </summary>
		private static void LoadUOWInfoRow(DataSet3 dataset, XmlNode doc)
		{
			#region variables
			string strValue = null;
			#endregion variables
			try
			{
				XmlNode agent_id = doc.SelectSingleNode("LogicalGrouping/LogicalGrouping[@Name='SQLM_ELM_APPL_INFO']/Data[@Name='SQLM_ELM_AGENT_ID']");
				XmlNode uow_lock_wait_time = doc.SelectSingleNode("LogicalGrouping/Data[@Name='SQLM_ELM_UOW_LOCK_WAIT_TIME']");
				XmlNode uow_comp_status = doc.SelectSingleNode("LogicalGrouping/Data[@Name='SQLM_ELM_UOW_COMP_STATUS']");
				XmlNode uow_start_sec = doc.SelectSingleNode("LogicalGrouping/LogicalGrouping[@Name='SQLM_ELM_UOW_START_TIME']/Data[@Name='SQLM_ELM_SECONDS']");
				XmlNode uow_start_micro = doc.SelectSingleNode("LogicalGrouping/LogicalGrouping[@Name='SQLM_ELM_UOW_START_TIME']/Data[@Name='SQLM_ELM_MICROSEC']");
				XmlNode uow_stop_sec = doc.SelectSingleNode("LogicalGrouping/LogicalGrouping[@Name='SQLM_ELM_UOW_STOP_TIME']/Data[@Name='SQLM_ELM_SECONDS']");
				XmlNode uow_stop_micro = doc.SelectSingleNode("LogicalGrouping/LogicalGrouping[@Name='SQLM_ELM_UOW_STOP_TIME']/Data[@Name='SQLM_ELM_MICROSEC']");
				XmlNode uow_prevstop_sec = doc.SelectSingleNode("LogicalGrouping/LogicalGrouping[@Name='SQLM_ELM_PREV_UOW_STOP_TIME']/Data[@Name='SQLM_ELM_SECONDS']");
				XmlNode uow_prevstop_micro = doc.SelectSingleNode("LogicalGrouping/LogicalGrouping[@Name='SQLM_ELM_PREV_UOW_STOP_TIME']/Data[@Name='SQLM_ELM_MICROSEC']");
				XmlNode uow_elasp_sec = doc.SelectSingleNode("LogicalGrouping/LogicalGrouping[@Name='SQLM_ELM_UOW_ELAPSED_TIME']/Data[@Name='SQLM_ELM_SECONDS']");
				XmlNode uow_elasp_micro = doc.SelectSingleNode("LogicalGrouping/LogicalGrouping[@Name='SQLM_ELM_UOW_ELAPSED_TIME']/Data[@Name='SQLM_ELM_MICROSEC']");
				XmlNode elas_exec_sec = doc.SelectSingleNode("LogicalGrouping/LogicalGrouping[@Name='SQLM_ELM_ELAPSED_EXEC_TIME']/Data[@Name='SQLM_ELM_SECONDS']");
				XmlNode elas_exec_micro = doc.SelectSingleNode("LogicalGrouping/LogicalGrouping[@Name='SQLM_ELM_ELAPSED_EXEC_TIME']/Data[@Name='SQLM_ELM_MICROSEC']");

				DataRow row = dataset.Tables["UOW"].NewRow();
				row["agent_id"] = XmlUtil.GetElementAttribute(agent_id, "Value");
				row["UOW Lock Wait"] = XmlUtil.GetElementAttribute(uow_lock_wait_time, "Value");
				row["UOW Com Status"] = XmlUtil.GetElementAttribute(uow_comp_status, "Value");
				// An empty result, meaning no positive seconds or microseconds, leaves the column
				// at its default instead of writing an empty string.
				strValue = GetDateTime(uow_start_sec, uow_start_micro);
				if (!string.IsNullOrEmpty(strValue))
				{
					row["UOW Start"] = strValue;
				}
				strValue = GetDateTime(uow_stop_sec, uow_stop_micro);
				if (!string.IsNullOrEmpty(strValue))
				{
					row["UOW Stop"] = strValue;
				}
				strValue = GetDateTime(uow_prevstop_sec, uow_prevstop_micro);
				if (!string.IsNullOrEmpty(strValue))
				{
					row["Previous UOW Stop"] = strValue;
				}
				// GetTimeSpan never returns empty, so a missing elapsed time shows as 00:00:00
				// rather than staying blank.
				strValue = GetTimeSpan(uow_elasp_sec, uow_elasp_micro);
				if (!string.IsNullOrEmpty(strValue))
				{
					row["UOW Elaps Time"] = strValue;
				}
				strValue = GetTimeSpan(elas_exec_sec, elas_exec_micro);
				if (!string.IsNullOrEmpty(strValue))
				{
					row["Execute Time"] = strValue;
				}
				dataset.Tables["UOW"].Rows.Add(row);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Adds one SQL row for the application's current statement, and only if the statement text
		/// under SQLM_ELM_STMT is non-empty after trimming. A missing text node throws and is
		/// swallowed, so no row is added in that case either.
		/// </summary>
		private static void LoadSQLInfoRow(DataSet3 dataset, XmlNode doc)
		{
			#region variables
			string strValue = null;
			#endregion variables
			try
			{
				XmlNode agent_id = doc.SelectSingleNode("LogicalGrouping/LogicalGrouping[@Name='SQLM_ELM_APPL_INFO']/Data[@Name='SQLM_ELM_AGENT_ID']");
				XmlNode stmt_operation = doc.SelectSingleNode("LogicalGrouping/LogicalGrouping[@Name='SQLM_ELM_STMT']/Data[@Name='SQLM_ELM_STMT_OPERATION']");
				XmlNode stmt_start_sec = doc.SelectSingleNode("LogicalGrouping/LogicalGrouping[@Name='SQLM_ELM_STMT']/LogicalGrouping[@Name='SQLM_ELM_STMT_START']/Data[@Name='SQLM_ELM_SECONDS']");
				XmlNode stmt_start_micro = doc.SelectSingleNode("LogicalGrouping/LogicalGrouping[@Name='SQLM_ELM_STMT']/LogicalGrouping[@Name='SQLM_ELM_STMT_START']/Data[@Name='SQLM_ELM_MICROSEC']");
				XmlNode stmt_stop_sec = doc.SelectSingleNode("LogicalGrouping/LogicalGrouping[@Name='SQLM_ELM_STMT']/LogicalGrouping[@Name='SQLM_ELM_STMT_STOP']/Data[@Name='SQLM_ELM_SECONDS']");
				XmlNode stmt_stop_micro = doc.SelectSingleNode("LogicalGrouping/LogicalGrouping[@Name='SQLM_ELM_STMT']/LogicalGrouping[@Name='SQLM_ELM_STMT_STOP']/Data[@Name='SQLM_ELM_MICROSEC']");
				XmlNode stmt_elasp_sec = doc.SelectSingleNode("LogicalGrouping/LogicalGrouping[@Name='SQLM_ELM_STMT']/LogicalGrouping[@Name='SQLM_ELM_STMT_ELAPSED_TIME']/Data[@Name='SQLM_ELM_SECONDS']");
				XmlNode stmt_elasp_micro = doc.SelectSingleNode("LogicalGrouping/LogicalGrouping[@Name='SQLM_ELM_STMT']/LogicalGrouping[@Name='SQLM_ELM_STMT_ELAPSED_TIME']/Data[@Name='SQLM_ELM_MICROSEC']");
				XmlNode stmt_rows_read = doc.SelectSingleNode("LogicalGrouping/LogicalGrouping[@Name='SQLM_ELM_STMT']/Data[@Name='SQLM_ELM_ROWS_READ']");
				XmlNode stmt_rows_write = doc.SelectSingleNode("LogicalGrouping/LogicalGrouping[@Name='SQLM_ELM_STMT']/Data[@Name='SQLM_ELM_ROWS_WRITTEN']");
				XmlNode stmt_text = doc.SelectSingleNode("LogicalGrouping/LogicalGrouping[@Name='SQLM_ELM_STMT']/Data[@Name='SQLM_ELM_STMT_TEXT']/Value");

				string statementText = stmt_text.InnerText.Trim();

				if (!string.IsNullOrEmpty(statementText))
				{
					DataRow row = dataset.Tables["SQL"].NewRow();
					row["agent_id"] = XmlUtil.GetElementAttribute(agent_id, "Value");

					// Operation codes map to fixed English labels; codes without a case, such as
					// 13, 14 or anything above 19, keep GlobalString.Unknown.
					string strOperation = GlobalString.Unknown;
					switch (XmlUtil.GetElementAttribute(stmt_operation, "Value"))
					{
						case "1":
							strOperation = "Prepare";
							break;

						case "2":
							strOperation = "Execute";
							break;

						case "3":
							strOperation = "Execute immediate";
							break;

						case "4":
							strOperation = "Open";
							break;

						case "5":
							strOperation = "Fetch";
							break;

						case "6":
							strOperation = "Close";
							break;

						case "7":
							strOperation = "Describe";
							break;

						case "8":
							strOperation = "Static commit";
							break;

						case "9":
							strOperation = "Static rollback";
							break;

						case "10":
							strOperation = "Free locator";
							break;

						case "11":
							strOperation = "Prepare commit";
							break;

						case "12":
							strOperation = "Call";
							break;

						case "15":
							strOperation = "Select";
							break;

						case "16":
							strOperation = "Prepare open";
							break;

						case "17":
							strOperation = "Prepare execute";
							break;

						case "18":
							strOperation = "Compile";
							break;

						case "19":
							strOperation = "Set";
							break;
					}
					
					row["Operation"] = strOperation;
					// Statement start and stop use the same epoch conversion as the UOW times, and
					// elapsed time uses the same duration formatting.
					strValue = GetDateTime(stmt_start_sec, stmt_start_micro);
					if (!string.IsNullOrEmpty(strValue))
					{
						row["Start Time"] = strValue;
					}
					strValue = GetDateTime(stmt_stop_sec, stmt_stop_micro);
					if (!string.IsNullOrEmpty(strValue))
					{
						row["Stop Time"] = strValue;
					}
					strValue = GetTimeSpan(stmt_elasp_sec, stmt_elasp_micro);
					if (!string.IsNullOrEmpty(strValue))
					{
						row["Elapsed Time"] = strValue;
					}
					row["Rows Read"] = XmlUtil.GetElementAttribute(stmt_rows_read, "Value");
					row["Rows Written"] = XmlUtil.GetElementAttribute(stmt_rows_write, "Value");
					row["Statement"] = statementText;
					dataset.Tables["SQL"].Rows.Add(row);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Epoch for snapshot timestamps. It has DateTimeKind.Unspecified, so the ToLocalTime call
		/// in GetDateTime treats the computed moment as UTC.
		/// </summary>
		private static DateTime baseDT = new DateTime(1970, 1, 1);
		/// <summary>
		/// TimeSpan ticks are 100 ns, giving 10,000,000 per second, 10 per microsecond and 10,000
		/// per millisecond.
		/// </summary>
		private static Int64 lSecToTick = 10000000;
		private static Int64 lMicroToTick = 10;
		private static Int64 lMSToTick = 10000;

		/// <summary>
		/// Turns seconds since 1970 plus microseconds into a local date-time string in the current
		/// culture's default format. Text that is missing or fails to parse counts as 0. For
		/// example, 86400 seconds and 500000 microseconds give 1970-01-02 00:00:00.5 UTC, which is
		/// then shifted to local time.
		/// </summary>
		private static string GetDateTime(XmlNode secNode, XmlNode microNode)
		{
			string retValue = string.Empty;
			string lSec = XmlUtil.GetElementAttribute(secNode, "Value");
			string lMicro = XmlUtil.GetElementAttribute(microNode, "Value");
			Int64 lSecValue = 0;
			Int64 lMicroValue = 0;

			if (!string.IsNullOrEmpty(lSec))
			{
				Int64.TryParse(lSec, out lSecValue);
			}

			if (!string.IsNullOrEmpty(lMicro))
			{
				Int64.TryParse(lMicro, out lMicroValue);
			}
			// Zero or negative in both parts counts as not set and returns an empty string, which
			// is why callers leave such columns blank.
			if (lSecValue > 0 || lMicroValue > 0)
			{
				DateTime drowTime = baseDT.Add(new TimeSpan(lSecValue * lSecToTick + lMicroValue * lMicroToTick));
				drowTime = drowTime.ToLocalTime();
				retValue = drowTime.ToString();
			}
			return retValue;
		}

		/// <summary>
		/// Formats a seconds/microseconds pair as a TimeSpan string with no epoch. Unparseable or
		/// missing parts count as 0, so the result is never empty. For example, 65 seconds and 250
		/// microseconds give 650,002,500 ticks, printed as 00:01:05.0002500, and no data prints
		/// 00:00:00.
		/// </summary>
		private static string GetTimeSpan(XmlNode secNode, XmlNode microNode)
		{
			string lSec = XmlUtil.GetElementAttribute(secNode, "Value");
			string lMicro = XmlUtil.GetElementAttribute(microNode, "Value");
			Int64 lSecValue = 0;
			Int64 lMicroValue = 0;

			if (!string.IsNullOrEmpty(lSec))
			{
				Int64.TryParse(lSec, out lSecValue);
			}

			if (!string.IsNullOrEmpty(lMicro))
			{
				Int64.TryParse(lMicro, out lMicroValue);
			}

			TimeSpan timeValue = new TimeSpan(lSecValue * lSecToTick + lMicroValue * lMicroToTick);
			return timeValue.ToString();
		}

		/// <summary>
		/// Works like GetTimeSpan for a single millisecond value; for example, 1500 gives
		/// 15,000,000 ticks, shown as 00:00:01.5000000.
		/// </summary>
		private static string GetMSTimeSpan(XmlNode msNode)
		{
			string lMS = XmlUtil.GetElementAttribute(msNode, "Value");
			Int64 lMSValue = 0;

			if (!string.IsNullOrEmpty(lMS))
			{
				Int64.TryParse(lMS, out lMSValue);
			}

			TimeSpan timeValue = new TimeSpan(lMSValue * lMSToTick);
			return timeValue.ToString();
		}
		#endregion
		#region ITrlType Members

		/// <summary>
		/// This node is not tied to any schema.
		/// </summary>
		public bool InSchema
		{
			get { return false; }
		}

		public string ParentDescription
		{
			get { return null; }
		}

		public string SubFolder
		{
			get { return null; }
		}

		#endregion

		#region ITrlHelpTopic Members

		/// <summary>
		/// Help page path within the file named by HelpFile.
		/// </summary>
		public string HelpTopic
		{
			get { return "Applications\\Applications.htm"; }
		}

		public string HelpFile
		{
			get { return "TS90.chm"; }
		}

		#endregion
	}
}
