/*
 * Backs the DB2 LUW database monitor view. The constructor captures connection names and
 * credentials, getControl binds a MonitorViewControl to this node, and the BackgroundData getter
 * refills one reused dataset from MonitorSQL queries into a single tableDbaseAll row. DbMonitor
 * lazily builds a DatabaseMonitor from the captured credentials when the connection allows it. A
 * second path parses snapshot XML: Loaddatatable picks each database grouping, LoadRowData keeps
 * only groupings whose name matches the real database location, and LoadDbaseTable derives
 * transaction counts and cache hit ratios from their counters. Static helpers turn second,
 * microsecond and millisecond counters into date and duration strings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;

using Quest.FastData;

using Quest.Toad.Db;
using Quest.Toad.DB2Wrapper;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Dov;
using Quest.Toad.DB2.ProviderCommon;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.ActionManagement;

namespace Quest.Toad.DB2.Trl.LUWDatabase
{
	/// <summary>
	/// Tree node for the monitor view that also supplies type flags and a help topic;
	/// MonitorSwitches and the dataset contents are replaced on every background load.
	/// </summary>
	public sealed class MonitorTrl : BaseDataTableTrl, ITrlType, ITrlHelpTopic
	{
        /// <summary>
        /// Set by getControl; holds the reused or newly created view, which receives this node
        /// through its Trl property.
        /// </summary>
        private MonitorViewControl _Control;
		
		/// <summary>
		/// The connection to the database if there is a WinInstance data it is a DB2Wrapper else null
		/// </summary>
        private DatabaseMonitor monitor;
		/// <summary>
		/// The name of connection if there is a DB2Wrapper it is the alias else the Database location
		/// </summary>
		private readonly string databaseName;
		/// <summary>
		/// The actual Database Location
		/// </summary>
		private readonly string realDatabaseName;
		/// <summary>
		/// The IP or hostname for connection
		/// </summary>
		private string hostName;
		/// <summary>
		/// The UserName for the connection 
		/// </summary>
		private readonly string userName;
		/// <summary>
		/// The password for the connection
		/// </summary>
		private readonly string password;
		/// <summary>
		/// The dataset from load SQL data
		/// </summary>
		private DbaseAllDataset dataset;
        /// <summary>
        /// For storing the Buffer monitor switches status
        /// </summary>
        private Dictionary<string, bool> monitorSwitches;

		/// <summary>
		/// Initalize the new MonitorTrl.
		/// </summary>
		/// <param name="trl"></param>
		/// <param name="conn"></param>
		/// <returns> </returns>
		public MonitorTrl(string trl, IConnection conn)
			: base(null, trl, conn)
		{
			Name = GlobalString.Monitor;
			// Null user names and passwords become empty strings, so these fields are never null.
			userName = conn.ConnectOptions.UserName != null ? conn.ConnectOptions.UserName : string.Empty;
			password = conn.ConnectOptions.Password != null ? conn.ConnectOptions.Password : string.Empty;
			databaseName = conn.ConnectOptions.Database;
			// The cast requires a DB2ToadConnection. Its Location is what LoadRowData compares
			// snapshot database names against, while databaseName is what DatabaseMonitor
			// receives.
			realDatabaseName = ((DB2ToadConnection)conn).Location;
			hostName = conn.ConnectOptions.HostName;
			BackgroundProcessing = true;	// Because we use base.BackgroundData.
		}

		/// <summary>
		/// This function is called to get the user control.
		/// </summary>
		/// <param name="previous"></param>
		/// <returns></returns>
		protected override Control getControl(Control previous)
		{
			// A previous control of the same type is reused; any other control, or null, leads to
			// a new one.
			_Control = previous as MonitorViewControl;
			if (_Control == null)
			{
				_Control = new MonitorViewControl();
				// The extension host is attached only to a freshly created control, so a reused
				// one does not get a second SimpleExtensible.
				var isExtensionsPossible = _Control as ContainerControl;
				if (_Control != previous && isExtensionsPossible != null && _Control != null)
					new SimpleExtensible(isExtensionsPossible, Connection);
			}
			// Runs for reused and new controls alike, before the view is bound to this node.
			InvalidateCache();
			if (_Control != null) _Control.Trl = this;

			return _Control;
		}

		/// <summary>
		/// Returns a description of the component.
		/// </summary>
		public override string Description
		{
			get
			{
				return GlobalString.Monitor;
			}
			// Assignments are ignored, so the description stays fixed.
			set
			{
			}
		}

		/// <summary>
		/// Do the query stuff to get DBase Monitor from database.
		/// </summary>
		protected override object BackgroundData
		{
			get
			{
				// One dataset instance is kept and cleared between loads, so repeated refreshes
				// reuse the same object after dropping its previous rows.
				if (dataset == null)
					dataset = new DbaseAllDataset();
				else
					dataset.Clear();

				LoadMonitorSQLData(dataset);
				return dataset;
			}
		}

		/// <summary>
		/// This Wrapper is only load if administrative libraries are present.  Otherwise SQLs from
		/// MonitorSQL class will get information for the monitor.
		/// </summary>
		public DatabaseMonitor DbMonitor
		{
			get
			{
                if (monitor == null)
				{
					// ODBC connections get null without anything being cached, so this check
					// repeats on each access.
					if ((this.Connection.ConnectOptions as DB2ConnectMediator).DB2ConnectionMethod == DB2ConnectionMethod.ODBCDriver)
						return null;

					// A monitor is built only when the admin library is usable and the connection
					// is not the .NET data provider type; otherwise the field stays null and null
					// is returned. The stored password goes through Encryption.Decrypt before
					// being handed over.
					if (DB2Utils.CanUseAdminDll && (this.Connection.ConnectOptions as DB2ConnectMediator).DB2ConnectionType != DB2InstallationType.DotNetDataProvider)
                        monitor = new DatabaseMonitor(databaseName, userName, Encryption.Decrypt(password));
                }
                return monitor;
			}
			set
			{
                // Setting null lets the next get build a new monitor.
                monitor = value;
			}
		}

        /// <summary>
        /// Map from switch name to on/off state, replaced as a whole by each LoadMonitorSQLData
        /// call.
        /// </summary>
        public Dictionary<string,bool> MonitorSwitches
        { 
            get {return monitorSwitches;}
            set {monitorSwitches = value;}
        }

        /// <summary>
        /// To load SQL data to DBase Monitor
        /// </summary>
        /// <param name="dataset"></param>
		private void LoadMonitorSQLData(DbaseAllDataset dataset)
		{
            // All four queries run on every refresh against the current connection.
            MonitorSQL sqlEngine = new MonitorSQL();
            MonitorSwitches = sqlEngine.GetMonitorSwitchesValues(Connection);
            FastTable bufferPoolData = sqlEngine.GetBufferPoolHitRatioData(Connection);
            FastTable monitorApplicationData = sqlEngine.GetMonitorApplicationWidgetData(Connection);
            FastTable monitorSQLData = sqlEngine.GetMonitorSQLLockingChartsData(Connection);
            // A row is added only when both the buffer pool and the application queries return
            // rows; otherwise the table stays empty after the Clear in BackgroundData. Only the
            // first row of each result is read.
            if ((bufferPoolData.Rows.Count > 0) && (monitorApplicationData.Rows.Count > 0))
            {
                DataRow newrow = dataset.Tables["tableDbaseAll"].NewRow();
                // The row is labelled with the connection name, not with the database location
                // that the XML path matches on.
                newrow["DBaseName"] = Connection.Name;
                newrow["OverallHitRate"] = bufferPoolData.Rows[0]["BP_HIT_RATIO"];
                newrow["IndexHitRate"] = bufferPoolData.Rows[0]["INDEX_HIT_RATIO"];
                newrow["RowDataHitRate"] = bufferPoolData.Rows[0]["ROW_DATA_HIT_RATIO"];
                newrow["ColDataHitRate"] = bufferPoolData.Rows[0]["COL_DATA_HIT_RATIO"];
                newrow["ApplsCurCons"] = monitorApplicationData.Rows[0]["APPLS_CUR_CONS"];
                newrow["ActiveInDB2"] = monitorApplicationData.Rows[0]["ACTIVE_IN_DB2"];
                newrow["Deadlocks"] = monitorSQLData.Rows[0]["DEADLOCKS"];
                newrow["DeadlockRollbacks"] = monitorSQLData.Rows[0]["INT_ROLLBACKS"];
                newrow["Timeouts"] = monitorSQLData.Rows[0]["LOCK_TIMEOUTS"];
                newrow["LocksHeld"] = monitorSQLData.Rows[0]["NUM_LOCKS_HELD"];
                newrow["StaticSqlStmts"] = monitorSQLData.Rows[0]["STATIC_SQL_STMTS"];
                newrow["DynamicSqlStmts"] = monitorSQLData.Rows[0]["DYNAMIC_SQL_STMTS"];
                newrow["Transactions"] = monitorSQLData.Rows[0]["TRANSACTIONS"];

                dataset.Tables["tableDbaseAll"].Rows.Add(newrow);
            }
        }

		/// <summary>
		/// To load dataset by snapshot data
		/// </summary>
		/// <param name="dataset"></param>
		/// <param name="snapshotdata"></param>
		private void Loaddatatable(DataSet dataset, string snapshotdata)
		{
			XmlDocument xmldoc = new XmlDocument();

			try
			{
				xmldoc.LoadXml(snapshotdata);
				XmlNodeList nodelist;

				// Only database groupings directly under the root element are visited, and each
				// one is serialised and parsed again by LoadRowData.
				const string xpath = "LogicalGrouping/LogicalGrouping[@Name='SQLM_ELM_DBASE']";
				nodelist = xmldoc.SelectNodes(xpath);

				foreach (XmlNode node in nodelist)
				{
					LoadRowData(node.OuterXml, dataset);
				}
			}
			catch (System.Exception e)
			{
				// Any parse or selection failure propagates to the caller.
				throw e;
			}
		}

		/// <summary>
		/// To load row data to dataset
		/// </summary>
		/// <param name="rowdata"></param>
		/// <param name="dataset"></param>
		private void LoadRowData(string rowdata, DataSet dataset)
		{
			XmlDocument xmldoc = new XmlDocument();
			xmldoc.LoadXml(rowdata);
			// The path is relative to the reparsed grouping, whose root element is
			// LogicalGrouping; a grouping without a database name element is skipped.
			XmlNode xmlelem = xmldoc.SelectSingleNode("LogicalGrouping/Data[@Name='SQLM_ELM_DB_NAME']");
			if (xmlelem == null)
				return;

			string value = xmlelem.InnerText.Trim();
			// The match ignores case and culture after trimming, so a snapshot name "SAMPLE "
			// matches a location "sample"; groupings for other databases add no row.
			if (string.Compare(value, realDatabaseName, true, CultureInfo.InvariantCulture) == 0)
			{
				LoadDbaseTable(dataset, xmldoc);
			}
		}

        /// <summary>
        /// To load the database row from the snapshot node
        /// </summary>
        /// <param name="dataset"></param>
        /// <param name="doc"></param>
		private static void LoadDbaseTable(DataSet dataset, XmlNode doc)
		{
			try
			{
				// Each matching grouping adds one row, so a snapshot that lists the same database
				// twice yields two rows.
				DataRow newrow = dataset.Tables["tableDbaseAll"].NewRow();

				XmlNode xmlelem = doc.SelectSingleNode("LogicalGrouping/Data[@Name='SQLM_ELM_DB_NAME']");
				newrow["DBaseName"] = xmlelem.InnerText.Trim();

				xmlelem = doc.SelectSingleNode("LogicalGrouping/Data[@Name='SQLM_ELM_INT_DEADLOCK_ROLLBACKS']");
				newrow["DeadlockRollBacks"] = XmlUtil.GetElementAttribute(xmlelem, "Value");

				xmlelem = doc.SelectSingleNode("LogicalGrouping/Data[@Name='SQLM_ELM_LOCK_TIMEOUTS']");
				newrow["Timeouts"] = XmlUtil.GetElementAttribute(xmlelem, "Value");

				xmlelem = doc.SelectSingleNode("LogicalGrouping/Data[@Name='SQLM_ELM_DEADLOCKS']");
				newrow["Deadlocks"] = XmlUtil.GetElementAttribute(xmlelem, "Value");

				xmlelem = doc.SelectSingleNode("LogicalGrouping/Data[@Name='SQLM_ELM_LOCKS_HELD']");
				newrow["LocksHeld"] = XmlUtil.GetElementAttribute(xmlelem, "Value");

				xmlelem = doc.SelectSingleNode("LogicalGrouping/Data[@Name='SQLM_ELM_APPLS_CUR_CONS']");
				newrow["ApplsCurCons"] = XmlUtil.GetElementAttribute(xmlelem, "Value");

				xmlelem = doc.SelectSingleNode("LogicalGrouping/Data[@Name='SQLM_ELM_APPLS_IN_DB2']");
				newrow["ActiveInDB2"] = XmlUtil.GetElementAttribute(xmlelem, "Value");

				xmlelem = doc.SelectSingleNode("LogicalGrouping/Data[@Name='SQLM_ELM_DYNAMIC_SQL_STMTS']");
				newrow["DynamicSqlStmts"] = XmlUtil.GetElementAttribute(xmlelem, "Value");

				xmlelem = doc.SelectSingleNode("LogicalGrouping/Data[@Name='SQLM_ELM_STATIC_SQL_STMTS']");
				newrow["StaticSqlStmts"] = XmlUtil.GetElementAttribute(xmlelem, "Value");

				xmlelem = doc.SelectSingleNode("LogicalGrouping/Data[@Name='SQLM_ELM_INT_ROLLBACKS']");
				long rollbacks = Convert.ToInt64(XmlUtil.GetElementAttribute(xmlelem, "Value"));

				xmlelem = doc.SelectSingleNode("LogicalGrouping/Data[@Name='SQLM_ELM_INT_COMMITS']");
				long commits = Convert.ToInt64(XmlUtil.GetElementAttribute(xmlelem, "Value"));

				// Transactions are commits plus rollbacks; for example, 120 commits and 5
				// rollbacks give 125.
				newrow["Transactions"] = commits + rollbacks;

				double overallhitrate = 0.0;
				double indexhitrate = 0.0;
				double packagecachehitrate = 0.0;
				double catalogcachehitrate = 0.0;

				//some metric that used to calculate hit ratio.
				long indexpreads;
				long datapreads;
				long allindexreads;
				long packageinserts;
				long packagelookups;
				long catalogcacheinserts;
				long catalogcachelookups;
				long alldatareads;

				xmlelem = doc.SelectSingleNode("LogicalGrouping/Data[@Name='SQLM_ELM_POOL_INDEX_P_READS']");
				indexpreads = Convert.ToInt64(XmlUtil.GetElementAttribute(xmlelem, "Value"));

				xmlelem = doc.SelectSingleNode("LogicalGrouping/Data[@Name='SQLM_ELM_POOL_DATA_P_READS']");
				datapreads = Convert.ToInt64(XmlUtil.GetElementAttribute(xmlelem, "Value"));

				xmlelem = doc.SelectSingleNode("LogicalGrouping/Data[@Name='SQLM_ELM_POOL_INDEX_L_READS']");
				allindexreads = Convert.ToInt64(XmlUtil.GetElementAttribute(xmlelem, "Value"));

				xmlelem = doc.SelectSingleNode("LogicalGrouping/Data[@Name='SQLM_ELM_PKG_CACHE_INSERTS']");
				packageinserts = Convert.ToInt64(XmlUtil.GetElementAttribute(xmlelem, "Value"));

				xmlelem = doc.SelectSingleNode("LogicalGrouping/Data[@Name='SQLM_ELM_PKG_CACHE_LOOKUPS']");
				packagelookups = Convert.ToInt64(XmlUtil.GetElementAttribute(xmlelem, "Value"));

				xmlelem = doc.SelectSingleNode("LogicalGrouping/Data[@Name='SQLM_ELM_CAT_CACHE_INSERTS']");
				catalogcacheinserts = Convert.ToInt64(XmlUtil.GetElementAttribute(xmlelem, "Value"));

				xmlelem = doc.SelectSingleNode("LogicalGrouping/Data[@Name='SQLM_ELM_CAT_CACHE_LOOKUPS']");
				catalogcachelookups = Convert.ToInt64(XmlUtil.GetElementAttribute(xmlelem, "Value"));

				xmlelem = doc.SelectSingleNode("LogicalGrouping/Data[@Name='SQLM_ELM_POOL_DATA_L_READS']");
				alldatareads = Convert.ToInt64(XmlUtil.GetElementAttribute(xmlelem, "Value"));

				// Hit ratios are the percentage of requests that needed no physical read. For
				// example, 800 index and 200 data logical reads with 50 index and 50 data physical
				// reads give (1 - 100/1000) * 100 = 90. A zero denominator leaves the ratio at 0.0
				// instead of dividing by zero.
				if ((allindexreads + alldatareads) > 0)
				{
					overallhitrate = (1 - ((double)(indexpreads + datapreads) / (allindexreads + alldatareads))) * 100;
				}

				// Same formula for index reads alone: 50 physical out of 800 logical reads gives
				// 93.75.
				if (allindexreads > 0)
				{
					indexhitrate = (1 - ((double)indexpreads / allindexreads)) * 100;
				}

				// A lookup that needed an insert counts as a miss, so 40 inserts out of 1000
				// lookups gives 96.
				if (packagelookups > 0)
				{
					packagecachehitrate = (1 - ((double)packageinserts / packagelookups)) * 100;
				}

				if (catalogcachelookups > 0)
				{
					catalogcachehitrate = (1 - ((double)catalogcacheinserts / catalogcachelookups)) * 100;
				}

				// The row and column data hit rates that LoadMonitorSQLData fills are not set on
				// this path, while the package and catalog cache rates are set only here.
				newrow["OverallHitRate"] = overallhitrate;
				newrow["IndexHitRate"] = indexhitrate;
				newrow["PackageCacheHitRate"] = packagecachehitrate;
				newrow["CatalogCacheHitRate"] = catalogcachehitrate;

				dataset.Tables["tableDbaseAll"].Rows.Add(newrow);
			}
			catch (Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// To get date time from the node data
		/// </summary>
		/// <param name="secNode"></param>
		/// <param name="microNode"></param>
		/// <returns></returns>
		private static string GetDateTime(XmlNode secNode, XmlNode microNode)
		{
			// An empty string is returned when both counters are zero, empty or unparsable, since
			// TryParse leaves the value at 0 on failure.
			string retval = String.Empty;
			string secStr = XmlUtil.GetElementAttribute(secNode, "Value");
			string microStr = XmlUtil.GetElementAttribute(microNode, "Value");
			long micro = 0;
			long sec = 0;

			if (!String.IsNullOrEmpty(secStr))
				long.TryParse(secStr, out sec);
			if (!String.IsNullOrEmpty(microStr))
				long.TryParse(microStr, out micro);

			if (micro > 0 || sec > 0)
			{
				// The counters are seconds and microseconds since the Unix epoch, converted to
				// 100-nanosecond ticks. For example, sec 90 and micro 500000 add 900000000 +
				// 5000000 ticks, which is 90.5 seconds.
				DateTime dt = baseDT.Add(new TimeSpan((sec * lSecToTick) + (micro * lMicroToTick)));
				// baseDT has unspecified kind, so ToLocalTime treats the sum as UTC before
				// converting; ToString then formats with the current culture.
				dt = dt.ToLocalTime();
				retval = dt.ToString();
			}
			return retval;
		}

		/// <summary>
		/// Epoch for GetDateTime; the two constants below are 100-nanosecond ticks per second and
		/// per microsecond.
		/// </summary>
		private static DateTime baseDT = new DateTime(1970, 1, 1);
		private static long lSecToTick = 10000000;
		private static long lMicroToTick = 10;

		/// <summary>
		/// To get TimeSpan from node data
		/// </summary>
		/// <param name="secNode"></param>
		/// <param name="microNode"></param>
		/// <returns></returns>
		private static string GetTimeSpan(XmlNode secNode, XmlNode microNode)
		{
			string secStr = XmlUtil.GetElementAttribute(secNode, "Value");
			string microStr = XmlUtil.GetElementAttribute(microNode, "Value");
			long sec = 0;
			long micro = 0;

			if (!String.IsNullOrEmpty(secStr))
				long.TryParse(secStr, out sec);
			if (!String.IsNullOrEmpty(microStr))
				long.TryParse(microStr, out micro);

			// Unlike GetDateTime, there is no zero check here, so zero or unparsable input yields
			// "00:00:00"; sec 90 and micro 500000 give "00:01:30.5000000".
			return new TimeSpan((sec * lSecToTick) + (micro * lMicroToTick)).ToString();
		}

		/// <summary>
		/// Ticks per millisecond, used by GetMSTimeSpan.
		/// </summary>
		private static long lMSToTick = 10000;

		/// <summary>
		/// To get TimeSpan from millisecond
		/// </summary>
		/// <param name="msNode"></param>
		/// <returns></returns>
		private static string GetMSTimeSpan(XmlNode msNode)
		{
			string msStr = XmlUtil.GetElementAttribute(msNode, "Value");
			long ms = 0;
			if (!String.IsNullOrEmpty(msStr))
				long.TryParse(msStr, out ms);

			// 1500 ms becomes 15000000 ticks, formatted as "00:00:01.5000000"; empty or unparsable
			// input gives "00:00:00".
			return new TimeSpan(ms * lMSToTick).ToString();
		}

		/// <summary>
		/// We don't use SchemaRoot in control.
		/// </summary>
		public bool InSchema { get { return false; } }

		/// <summary>
		/// The description of parent trl
		/// </summary>
		public string ParentDescription
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// No subfolder or parent description is given for this node.
		/// </summary>
		public string SubFolder { get { return null; } }

		/// <summary>
		/// Help lookup uses topic 19 inside the compiled help file named by HelpFile.
		/// </summary>
		public string HelpTopic
		{
			get { return @"19"; }
		}

		public string HelpFile
		{
			get { return @"TS90.chm"; }
		}
	}
}
