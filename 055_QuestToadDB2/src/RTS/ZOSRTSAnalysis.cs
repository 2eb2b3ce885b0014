/*
 * Produces DB2 for z/OS real-time-statistics reports as PDF files. Generate checks OutputPath and
 * turns '*' in DatabaseReport into the SQL wildcard '%'. For each selected object kind
 * (tablespaces, then indexes) and each selected recommendation (reorg, copy, runstats), it runs
 * one catalog query through LoadData. Each non-null result goes to the matching Create...Report
 * method, which maps rows to report items and saves a fixed-name PDF under OutputPath. LoadData
 * borrows a connection from the shared IConnection and releases it after every query; a failed
 * query is reported through NotificationManager and skipped, so the remaining reports still run.
 */
using IBM.Data.DB2Types;
using Quest.FastData;
using Quest.Toad;
using Quest.Toad.Db;
using Quest.Toad.Notification;
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.DB2.RTS
{
	public class ZOSRTSAnalysis
	{
		#region private fields

		/// <summary>
		/// Supplied by the caller; LoadData borrows one standard connection from it per query and
		/// hands it back in its finally block.
		/// </summary>
		private readonly IConnection m_connection;
		/// <summary>
		/// Tablespace reorg query, whose single ? is the LIKE pattern built in Generate. The left
		/// outer join keeps tablespaces that have no stats row, so RTS columns can come back NULL
		/// and then print as "-". Each percent is a change counter over TOTALROWS times 100, 0 when
		/// TOTALROWS is 0 and capped at 99999. The threshold column is 'T' when the last reorg is
		/// more than 30 days old, 'F' otherwise, and '' when no reorg is recorded.
		/// </summary>
		private string m_rtsTsReorgQuery = @"
SELECT SYSIBM.RTRIM(TS.DBNAME) AS DBNAME,
SYSIBM.RTRIM(TS.NAME) AS TSNAME,
PARTITION,
RTS.DBID,
RTS.PSID,
TOTALROWS,
CASE WHEN TOTALROWS = 0 THEN 0 WHEN (((REORGINSERTS + REORGDELETES + REORGUPDATES) / TOTALROWS) * 100) > 99999 THEN 99999 ELSE TRUNC((((REORGINSERTS + REORGDELETES + REORGUPDATES) / TOTALROWS) * 100), 0 ) END AS REORG_PERCENT_UPDATED,
CASE WHEN TOTALROWS = 0 THEN 0 WHEN ((REORGUNCLUSTINS / TOTALROWS) * 100) > 99999 THEN 99999 ELSE TRUNC(((REORGUNCLUSTINS / TOTALROWS) * 100), 0) END AS REORG_PERCENT_UNCLUSTERED,
CASE WHEN TOTALROWS = 0 THEN 0 WHEN ((REORGDISORGLOB / TOTALROWS) * 100) > 99999 THEN 99999 ELSE TRUNC(((REORGDISORGLOB / TOTALROWS) * 100), 0) END AS REORG_PERCENT_UNCHUNKED,
CASE WHEN TOTALROWS = 0 THEN 0 WHEN (((REORGNEARINDREF + REORGFARINDREF) / TOTALROWS) * 100) > 99999 THEN 99999 ELSE TRUNC((((REORGNEARINDREF + REORGFARINDREF) / TOTALROWS) * 100), 0) END AS REORG_PERCENT_OVERFLOW,
REORGMASSDELETE,
RTS.NACTIVE,
RTS.SPACE, EXTENTS,
REORGLASTTIME AS LAST_REORG,
CASE WHEN REORGLASTTIME IS NOT NULL
THEN CASE WHEN (DAYS(current date) - DAYS(REORGLASTTIME) > 30) THEN 'T' ELSE 'F' END
ELSE '' END AS LAST_REORG_TRESHOLD_EXC
FROM SYSIBM.SYSTABLESPACE TS
LEFT OUTER JOIN SYSIBM.SYSTABLESPACESTATS RTS
ON TS.DBNAME = RTS.DBNAME AND TS.NAME = RTS.NAME
WHERE TS.DBNAME LIKE ?
ORDER BY REORG_PERCENT_UPDATED DESC, REORG_PERCENT_UNCLUSTERED DESC, REORG_PERCENT_UNCHUNKED DESC, REORG_PERCENT_OVERFLOW DESC
FOR READ ONLY";
		/// <summary>
		/// Copy query for tablespaces, using a 10-day threshold instead of 30. COPY_PERCENT_UPDATED
		/// divides updated pages by active pages, with 100E0 forcing floating point and TRUNC
		/// keeping two decimals: 3 updated of 8 active pages gives 37.5. Both percents are 0 when
		/// their divisor is 0 and capped at 99999.
		/// </summary>
		private string m_rtsTsCopyQuery = @"
SELECT SYSIBM.RTRIM(TS.DBNAME) AS DBNAME,
SYSIBM.RTRIM(TS.NAME) AS TSNAME,
PARTITION,
RTS.DBID,
RTS.PSID,
TOTALROWS,
CASE WHEN TOTALROWS = 0 THEN 0 WHEN ((COPYCHANGES / TOTALROWS) * 100) > 99999 THEN 99999 ELSE TRUNC(((COPYCHANGES/TOTALROWS)* 100), 0 ) END AS COPY_PERCENT_CHANGED,
CASE WHEN RTS.NACTIVE = 0 THEN 0 WHEN ((COPYUPDATEDPAGES * 100E0) / RTS.NACTIVE) > 99999 THEN 99999 ELSE TRUNC(((COPYUPDATEDPAGES * 100E0) / RTS.NACTIVE), 2) END AS COPY_PERCENT_UPDATED,
RTS.NACTIVE, RTS.SPACE, EXTENTS,
COPYLASTTIME AS LAST_COPY,
COPYUPDATETIME AS LAST_COPY_UPDATE,
CASE WHEN COPYLASTTIME IS NOT NULL
THEN CASE WHEN (DAYS(current date) - DAYS(COPYLASTTIME) > 10) THEN 'T' ELSE 'F' END
ELSE '' END AS LAST_COPY_TRESHOLD_EXC
FROM SYSIBM.SYSTABLESPACE TS
LEFT OUTER JOIN SYSIBM.SYSTABLESPACESTATS RTS ON TS.DBNAME = RTS.DBNAME AND TS.NAME = RTS.NAME
WHERE TS.DBNAME LIKE ?
ORDER BY COPY_PERCENT_CHANGED DESC, COPY_PERCENT_UPDATED DESC
FOR READ ONLY";
		/// <summary>
		/// Runstats query for tablespaces: inserts, deletes and updates since the last statistics
		/// run, as a percent of TOTALROWS, plus a 30-day age flag. Rows sort by that percent and
		/// then by mass-delete count, largest first.
		/// </summary>
		private string m_rtsTsRunstatsQuery = @"
SELECT SYSIBM.RTRIM(TS.DBNAME) AS DBNAME,
SYSIBM.RTRIM(TS.NAME) AS TSNAME,
PARTITION,
RTS.DBID,
RTS.PSID,
TOTALROWS,
CASE WHEN TOTALROWS = 0 THEN 0 WHEN (((STATSINSERTS + STATSDELETES + STATSUPDATES) / TOTALROWS) * 100) > 99999 THEN 99999 ELSE TRUNC((((STATSINSERTS + STATSDELETES + STATSUPDATES) / TOTALROWS) * 100), 0 ) END AS STATS_PERCENT_CHANGED,
STATSMASSDELETE, RTS.NACTIVE, RTS.SPACE, EXTENTS,
UPDATESTATSTIME AS LAST_STATS_UPDATE,
STATSLASTTIME AS LAST_RUNSTATS,
CASE WHEN STATSLASTTIME IS NOT NULL
THEN CASE WHEN (DAYS(current date) - DAYS(STATSLASTTIME) > 30) THEN 'T' ELSE 'F' END
ELSE '' END AS LAST_STATS_TRESHOLD_EXC
FROM SYSIBM.SYSTABLESPACE TS
LEFT OUTER JOIN SYSIBM.SYSTABLESPACESTATS RTS
ON TS.DBNAME = RTS.DBNAME AND TS.NAME = RTS.NAME
WHERE TS.DBNAME LIKE ?
ORDER BY STATS_PERCENT_CHANGED DESC, STATSMASSDELETE DESC
FOR READ ONLY";
		/// <summary>
		/// Index reorg query joining SYSINDEXES to SYSINDEXSPACESTATS on database and index space.
		/// Here the counters are multiplied by 100 before dividing, and there is no 99999 cap: 30
		/// inserts plus 20 deletes over 200 entries gives 5000 / 200 = 25. The append-insert
		/// percent is taken over REORGINSERTS, not over TOTALENTRIES.
		/// </summary>
		private string m_rtsIxReorgQuery = @"
SELECT SYSIBM.RTRIM(IX.DBNAME) AS DBNAME, SYSIBM.RTRIM(IX.INDEXSPACE) AS IXSPACENAME,
PARTITION, SYSIBM.RTRIM(IX.CREATOR) AS IX_CREATOR, SYSIBM.RTRIM(IX.NAME) AS IX_NAME,
TOTALENTRIES, RTS.NLEVELS, RTS.NACTIVE,
RTS.SPACE, EXTENTS,
REORGMASSDELETE,
REORGLASTTIME AS LAST_REORG,
CASE TOTALENTRIES WHEN 0 THEN 0 ELSE TRUNC((((REORGINSERTS + REORGDELETES) * 100) / TOTALENTRIES), 0) END AS REORG_PERCENT_UPDATED,
CASE TOTALENTRIES WHEN 0 THEN 0 ELSE TRUNC((((REORGLEAFNEAR + REORGLEAFFAR) * 100) / TOTALENTRIES), 0) END AS REORG_PERCENT_OVERFLOW,
CASE REORGINSERTS WHEN 0 THEN 0 ELSE TRUNC(((REORGAPPENDINSERT * 100) / REORGINSERTS), 0) END AS REORG_PERCENT_APPEND_INSERT,
CASE TOTALENTRIES WHEN 0 THEN 0 ELSE TRUNC(((REORGPSEUDODELETES * 100) / TOTALENTRIES), 0) END AS REORG_PERCENT_PSEUDO_DELETED,
CASE WHEN REORGLASTTIME IS NOT NULL
THEN CASE WHEN (DAYS(current date) - DAYS(REORGLASTTIME) > 30) THEN 'T' ELSE 'F' END
ELSE '' END AS LAST_REORG_TRESHOLD_EXC
FROM SYSIBM.SYSINDEXES IX
LEFT OUTER JOIN SYSIBM.SYSINDEXSPACESTATS RTS
ON IX.DBNAME = RTS.DBNAME AND IX.INDEXSPACE = RTS.INDEXSPACE
WHERE IX.DBNAME LIKE ?
ORDER BY REORG_PERCENT_UPDATED DESC, REORG_PERCENT_OVERFLOW DESC, REORG_PERCENT_APPEND_INSERT DESC, REORG_PERCENT_PSEUDO_DELETED DESC
FOR READ ONLY";
		/// <summary>
		/// Index copy query, with the same 10-day age flag as the tablespace copy query; each
		/// percent falls back to 0 when its divisor is 0.
		/// </summary>
		private string m_rtsIxCopyQuery = @"
SELECT SYSIBM.RTRIM(IX.DBNAME) AS DBNAME, SYSIBM.RTRIM(IX.INDEXSPACE) AS IXSPACENAME,
PARTITION, SYSIBM.RTRIM(IX.CREATOR) AS IX_CREATOR, SYSIBM.RTRIM(IX.NAME) AS IX_NAME,
TOTALENTRIES, RTS.NLEVELS, RTS.NACTIVE, 
RTS.SPACE, EXTENTS,
COPYLASTTIME AS LAST_COPY, COPYUPDATETIME AS LAST_COPY_UPDATE,
CASE TOTALENTRIES WHEN 0 THEN 0 ELSE TRUNC(((COPYCHANGES * 100) / TOTALENTRIES), 0 ) END AS COPY_PERCENT_CHANGED,
CASE NACTIVE WHEN 0 THEN 0 ELSE TRUNC(((COPYUPDATEDPAGES * 100) / NACTIVE), 2) END AS COPY_PERCENT_UPDATED,
CASE WHEN COPYLASTTIME IS NOT NULL
THEN CASE WHEN (DAYS(current date) - DAYS(COPYLASTTIME) > 10) THEN 'T' ELSE 'F' END
ELSE '' END AS LAST_COPY_TRESHOLD_EXC
FROM SYSIBM.SYSINDEXES IX
LEFT OUTER JOIN SYSIBM.SYSINDEXSPACESTATS RTS ON IX.DBNAME = RTS.DBNAME AND IX.INDEXSPACE = RTS.INDEXSPACE
WHERE IX.DBNAME LIKE ?
ORDER BY COPY_PERCENT_CHANGED DESC, COPY_PERCENT_UPDATED DESC
FOR READ ONLY";
		/// <summary>
		/// Index runstats query: inserts plus deletes since the last statistics run, as a percent
		/// of TOTALENTRIES, with a 30-day age flag.
		/// </summary>
		private string m_rtsIxRunstatsQuery = @"
SELECT SYSIBM.RTRIM(IX.DBNAME) AS DBNAME, SYSIBM.RTRIM(IX.INDEXSPACE) AS IXSPACENAME,
PARTITION, SYSIBM.RTRIM(IX.CREATOR) AS IX_CREATOR, SYSIBM.RTRIM(IX.NAME) AS IX_NAME,
TOTALENTRIES, RTS.NLEVELS, RTS.NACTIVE,
RTS.SPACE, EXTENTS,
CASE TOTALENTRIES WHEN 0 THEN 0 ELSE TRUNC((((STATSINSERTS + STATSDELETES) * 100) / TOTALENTRIES), 0 ) END AS STATS_PERCENT_CHANGED,
STATSMASSDELETE,
UPDATESTATSTIME AS LAST_STATS_UPDATE,
STATSLASTTIME AS LAST_RUNSTATS,
CASE WHEN STATSLASTTIME IS NOT NULL
THEN CASE WHEN (DAYS(current date) - DAYS(STATSLASTTIME) > 30) THEN 'T' ELSE 'F' END
ELSE '' END AS LAST_STATS_TRESHOLD_EXC
FROM SYSIBM.SYSINDEXES IX
LEFT OUTER JOIN SYSIBM.SYSINDEXSPACESTATS RTS
ON IX.DBNAME = RTS.DBNAME AND IX.INDEXSPACE = RTS.INDEXSPACE
WHERE IX.DBNAME LIKE ?
ORDER BY STATS_PERCENT_CHANGED DESC, STATSMASSDELETE DESC
FOR READ ONLY";
		#endregion private fields
		#region public	properties

		/// <summary>
		/// Chooses the tablespace reports; it works only together with one or more of the three
		/// recommendation flags below, which also apply to index reports.
		/// </summary>
		public bool IsTablespaceReport { get; set; }
		public bool IsIndexReport { get; set; }
		public bool IsReorgRecommendedReport { get; set; }
		public bool IsCopyRecommendedReport { get; set; }
		public bool IsRunstatsRecommendedReport { get; set; }
		/// <summary>
		/// Database name pattern in which '*' is turned into '%' for the LIKE filter, so "DB*"
		/// matches every database starting with DB. Generate calls Replace on it, so it must be set
		/// before Generate is called.
		/// </summary>
		public string DatabaseReport { get; set; }
		/// <summary>
		/// Directory that receives the PDFs; each file name is appended after a backslash.
		/// </summary>
		public string OutputPath { get; set; }

		#endregion public	properties

		#region constructors

		public ZOSRTSAnalysis(IConnection connection)
		{
			this.m_connection = connection;
		}
		#endregion constructors

		#region public methods

		/// <summary>
		/// Runs up to six reports in a fixed order: tablespace reorg, copy and runstats, then index
		/// reorg, copy and runstats. The flags are independent, each report writes its own file
		/// name, and if neither object flag is set nothing is queried.
		/// </summary>
		public void Generate()
		{
			// Rejects a null or empty output path before any database work is done.
			if (string.IsNullOrEmpty(OutputPath))
			{
				throw new ArgumentNullException("OutputPath", "Fill the output path for the report file name!");
			}
			
			object[] db2ParamValues;
			string query;
			FastTable table;
			// Replace runs here even when no report is selected, so a null DatabaseReport throws
			// NullReferenceException before any flag is checked.
			db2ParamValues = new object[] { DatabaseReport.Replace('*', '%') };

			if (IsTablespaceReport)
			{
				if (IsReorgRecommendedReport)
				{
					query = m_rtsTsReorgQuery;
					db2ParamValues = new object[] { DatabaseReport.Replace('*', '%') };
					table = LoadData(query, db2ParamValues);

					// A null table means LoadData caught an error and already reported it; an
					// empty table still produces a report with no rows.
					if (table != null)
					{
						CreateTsReorgReport(table);
					}
				}

				if (IsCopyRecommendedReport)
				{
					query = m_rtsTsCopyQuery;
					db2ParamValues = new object[] { DatabaseReport.Replace('*', '%') };
					FastTable dataTableTsCopy = LoadData(query, db2ParamValues);

					if (dataTableTsCopy != null)
					{
						CreateTsCopyReport(dataTableTsCopy);
					}
				}

				if (IsRunstatsRecommendedReport)
				{
					query = m_rtsTsRunstatsQuery;
					db2ParamValues = new object[] { DatabaseReport.Replace('*', '%') };
					FastTable dataTableTsRunstats = LoadData(query, db2ParamValues);

					if (dataTableTsRunstats != null)
					{
						CreateTsRunstatsReport(dataTableTsRunstats);
					}
				}
			}
			if (IsIndexReport)
			{
				if (IsReorgRecommendedReport)
				{
					query = m_rtsIxReorgQuery;
					db2ParamValues = new object[] { DatabaseReport.Replace('*', '%') };
					FastTable dataTableIxReorg = LoadData(query, db2ParamValues);

					if (dataTableIxReorg != null)
					{
						CreateIxReorgReport(dataTableIxReorg);
					}
				}

				if (IsCopyRecommendedReport)
				{
					query = m_rtsIxCopyQuery;
					db2ParamValues = new object[] { DatabaseReport.Replace('*', '%') };
					FastTable dataTableIxCopy = LoadData(query, db2ParamValues);

					if (dataTableIxCopy != null)
					{
						CreateIxCopyReport(dataTableIxCopy);
					}
				}

				if (IsRunstatsRecommendedReport)
				{
					query = m_rtsIxRunstatsQuery;
					db2ParamValues = new object[] { DatabaseReport.Replace('*', '%') };
					FastTable dataTableIxRunstats = LoadData(query, db2ParamValues);

					if (dataTableIxRunstats != null)
					{
						CreateIxRunstatsReport(dataTableIxRunstats);
					}
				}
			}
		}

		#endregion public methods
		#region private methods

		/// <summary>
		/// Fills a FastTable from one parameterized query. It returns null rather than throwing
		/// when the adapter call or the fill fails, and the borrowed connection is released on both
		/// paths.
		/// </summary>
		private FastTable LoadData(string query, object[] par)
		{
			FastTable table = new FastTable();
			IDbConnection conn = m_connection.Db(ConnectionType.Standard);
			try
			{
				// The cast requires m_connection to be the concrete Connection type; because it
				// sits inside the try, a failed cast is also caught and yields null.
				ToadDataAdapter adapter = ((Connection)m_connection).AdapterSpecialExecute(conn, query, par);
				adapter.Fill(table);
				return table;
			}
			catch (Exception ex)
			{
				// The exception is shown through the notification manager instead of being
				// rethrown, so Generate goes on to the next selected report.
				NotificationManager.Exception(this, ex);
				return null;
			}
			finally
			{
				m_connection.Release(conn);
			}
		}

		/// <summary>
		/// Turns each reorg row into an item, keeping the query's sort order. NULL names become
		/// empty strings and other NULL values become "-". Timestamps are formatted as MM/dd/yy
		/// HH:mm, and the threshold flag is true only for 'T', so both 'F' and '' give false.
		/// </summary>
		private void CreateTsReorgReport(FastTable table)
		{
			List<ZOSRTSTsReorgReportItem> preparedItems = new List<ZOSRTSTsReorgReportItem>();

			foreach (FastRow row in table)
			{
				preparedItems.Add(new ZOSRTSTsReorgReportItem()
				{
					Database = row["DBNAME"] is DBNull ? string.Empty : row["DBNAME"].ToString(),
					SpaceName = row["TSNAME"] is DBNull ? string.Empty : row["TSNAME"].ToString(),
					Partition = row["PARTITION"] is DBNull ? "-" : row["PARTITION"].ToString(),
					LastReorgTimestamp = row["LAST_REORG"] is DBNull ? "-" : GetDb2TimeStamp(row["LAST_REORG"]).ToString("MM/dd/yy HH:mm"),
					PctUpdated = row["REORG_PERCENT_UPDATED"] is DBNull ? "-" : row["REORG_PERCENT_UPDATED"].ToString(),
					PctUnclustered = row["REORG_PERCENT_UNCLUSTERED"] is DBNull ? "-" : row["REORG_PERCENT_UNCLUSTERED"].ToString(),
					PctUnchunked = row["REORG_PERCENT_UNCHUNKED"] is DBNull ? "-" : row["REORG_PERCENT_UNCHUNKED"].ToString(),
					PctOverflow = row["REORG_PERCENT_OVERFLOW"] is DBNull ? "-" : row["REORG_PERCENT_OVERFLOW"].ToString(),
					MassDeletes = row["REORGMASSDELETE"] is DBNull ? "-" : row["REORGMASSDELETE"].ToString(),
					Extents = row["EXTENTS"] is DBNull ? "-" : row["EXTENTS"].ToString(),
					LastReorgTresholdExc = row["LAST_REORG_TRESHOLD_EXC"] is DBNull || !row["LAST_REORG_TRESHOLD_EXC"].ToString().Equals("T") ? false : true
				});
			}

			if (preparedItems == null)
			{
				throw new ArgumentNullException("Items", "Fill items by calling Prepare method before Saving report!");
			}

			ZOSRTSTsReorgXtraReport report = new ZOSRTSTsReorgXtraReport(preparedItems);
			// With OutputPath "reports", the file is written as
			// reports\RTS_Analysis_TablespaceReorgReport.pdf.
			report.Save(OutputPath + "\\" + "RTS_Analysis_TablespaceReorgReport.pdf");
		}

		/// <summary>
		/// Same mapping as the reorg report, but with copy columns; LAST_COPY_UPDATE is selected by
		/// the query but is not placed in the item.
		/// </summary>
		private void CreateTsCopyReport(FastTable table)
		{
			List<ZOSRTSTsCopyReportItem> preparedItems = new List<ZOSRTSTsCopyReportItem>();

			foreach (FastRow row in table)
			{
				preparedItems.Add(new ZOSRTSTsCopyReportItem()
				{
					Database = row["DBNAME"] is DBNull ? string.Empty : row["DBNAME"].ToString(),
					SpaceName = row["TSNAME"] is DBNull ? string.Empty : row["TSNAME"].ToString(),
					Partition = row["PARTITION"] is DBNull ? "-" : row["PARTITION"].ToString(),
					LastCopyTimestamp = row["LAST_COPY"] is DBNull ? "-" : GetDb2TimeStamp(row["LAST_COPY"]).ToString("MM/dd/yy HH:mm"),
					PctChanged = row["COPY_PERCENT_CHANGED"] is DBNull ? "-" : row["COPY_PERCENT_CHANGED"].ToString(),
					PctUpdated = row["COPY_PERCENT_UPDATED"] is DBNull ? "-" : row["COPY_PERCENT_UPDATED"].ToString(),
					LastCopyTresholdExc = row["LAST_COPY_TRESHOLD_EXC"] is DBNull || !row["LAST_COPY_TRESHOLD_EXC"].ToString().Equals("T") ? false : true
				});
			}

			if (preparedItems == null)
			{
				throw new ArgumentNullException("Items", "Fill items by calling Prepare method before Saving report!");
			}

			ZOSRTSTsCopyXtraReport report = new ZOSRTSTsCopyXtraReport(preparedItems);
			report.Save(OutputPath + "\\" + "RTS_Analysis_TablespaceCopyReport.pdf");
		}

		/// <summary>
		/// Maps runstats rows; LAST_STATS_UPDATE is selected but unused, and the timestamp shown
		/// comes from LAST_RUNSTATS.
		/// </summary>
		private void CreateTsRunstatsReport(FastTable table)
		{
			List<ZOSRTSTsRunstatsReportItem> preparedItems = new List<ZOSRTSTsRunstatsReportItem>();

			foreach (FastRow row in table)
			{
				preparedItems.Add(new ZOSRTSTsRunstatsReportItem()
				{
					Database = row["DBNAME"] is DBNull ? string.Empty : row["DBNAME"].ToString(),
					SpaceName = row["TSNAME"] is DBNull ? string.Empty : row["TSNAME"].ToString(),
					Partition = row["PARTITION"] is DBNull ? "-" : row["PARTITION"].ToString(),
					LastStatisticsTimestamp = row["LAST_RUNSTATS"] is DBNull ? "-" : GetDb2TimeStamp(row["LAST_RUNSTATS"]).ToString("MM/dd/yy HH:mm"),
					PctChanged = row["STATS_PERCENT_CHANGED"] is DBNull ? "-" : row["STATS_PERCENT_CHANGED"].ToString(),
					MassDeletes = row["STATSMASSDELETE"] is DBNull ? "-" : row["STATSMASSDELETE"].ToString(),
					LastRunstatsTresholdExc = row["LAST_STATS_TRESHOLD_EXC"] is DBNull || !row["LAST_STATS_TRESHOLD_EXC"].ToString().Equals("T") ? false : true
				});
			}

			if (preparedItems == null)
			{
				throw new ArgumentNullException("Items", "Fill items by calling Prepare method before Saving report!");
			}

			ZOSRTSTsRunstatsXtraReport report = new ZOSRTSTsRunstatsXtraReport(preparedItems);
			report.Save(OutputPath + "\\" + "RTS_Analysis_TablespaceRunstatsReport.pdf");
		}

		/// <summary>
		/// Index reorg mapping: SpaceName comes from IXSPACENAME, IndexTree from NLEVELS, and
		/// PseudoDeletes holds the pseudo-deleted percentage rather than a count.
		/// </summary>
		private void CreateIxReorgReport(FastTable table)
		{
			List<ZOSRTSIxReorgReportItem> preparedItems = new List<ZOSRTSIxReorgReportItem>();

			foreach (FastRow row in table)
			{
				preparedItems.Add(new ZOSRTSIxReorgReportItem()
				{
					Database = row["DBNAME"] is DBNull ? string.Empty : row["DBNAME"].ToString(),
					SpaceName = row["IXSPACENAME"] is DBNull ? string.Empty : row["IXSPACENAME"].ToString(),
					Partition = row["PARTITION"] is DBNull ? "-" : row["PARTITION"].ToString(),
					LastReorgTimestamp = row["LAST_REORG"] is DBNull ? "-" : GetDb2TimeStamp(row["LAST_REORG"]).ToString("MM/dd/yy HH:mm"),
					PctUpdated = row["REORG_PERCENT_UPDATED"] is DBNull ? "-" : row["REORG_PERCENT_UPDATED"].ToString(),
					PctOverflow = row["REORG_PERCENT_OVERFLOW"] is DBNull ? "-" : row["REORG_PERCENT_OVERFLOW"].ToString(),
					PctAppendInsert = row["REORG_PERCENT_APPEND_INSERT"] is DBNull ? "-" : row["REORG_PERCENT_APPEND_INSERT"].ToString(),
					PseudoDeletes = row["REORG_PERCENT_PSEUDO_DELETED"] is DBNull ? "-" : row["REORG_PERCENT_PSEUDO_DELETED"].ToString(),
					MassDeletes = row["REORGMASSDELETE"] is DBNull ? "-" : row["REORGMASSDELETE"].ToString(),
					Extents = row["EXTENTS"] is DBNull ? "-" : row["EXTENTS"].ToString(),
					IndexTree = row["NLEVELS"] is DBNull ? "-" : row["NLEVELS"].ToString(),
					LastReorgTresholdExc = row["LAST_REORG_TRESHOLD_EXC"] is DBNull || !row["LAST_REORG_TRESHOLD_EXC"].ToString().Equals("T") ? false : true
				});
			}

			if (preparedItems == null)
			{
				throw new ArgumentNullException("Items", "Fill items by calling Prepare method before Saving report!");
			}

			ZOSRTSIxReorgXtraReport report = new ZOSRTSIxReorgXtraReport(preparedItems);
			report.Save(OutputPath + "\\" + "RTS_Analysis_IndexReorgReport.pdf");
		}

		/// <summary>
		/// Index copy mapping, with the same columns as the tablespace copy mapping but reading the
		/// index space name.
		/// </summary>
		private void CreateIxCopyReport(FastTable table)
		{
			List<ZOSRTSIxCopyReportItem> preparedItems = new List<ZOSRTSIxCopyReportItem>();

			foreach (FastRow row in table)
			{
				preparedItems.Add(new ZOSRTSIxCopyReportItem()
				{
					Database = row["DBNAME"] is DBNull ? string.Empty : row["DBNAME"].ToString(),
					SpaceName = row["IXSPACENAME"] is DBNull ? string.Empty : row["IXSPACENAME"].ToString(),
					Partition = row["PARTITION"] is DBNull ? "-" : row["PARTITION"].ToString(),
					LastCopyTimestamp = row["LAST_COPY"] is DBNull ? "-" : GetDb2TimeStamp(row["LAST_COPY"]).ToString("MM/dd/yy HH:mm"),
					PctChanged = row["COPY_PERCENT_CHANGED"] is DBNull ? "-" : row["COPY_PERCENT_CHANGED"].ToString(),
					PctUpdated = row["COPY_PERCENT_UPDATED"] is DBNull ? "-" : row["COPY_PERCENT_UPDATED"].ToString(),
					LastCopyTresholdExc = row["LAST_COPY_TRESHOLD_EXC"] is DBNull || !row["LAST_COPY_TRESHOLD_EXC"].ToString().Equals("T") ? false : true
				});
			}

			if (preparedItems == null)
			{
				throw new ArgumentNullException("Items", "Fill items by calling Prepare method before Saving report!");
			}

			ZOSRTSIxCopyXtraReport report = new ZOSRTSIxCopyXtraReport(preparedItems);
			report.Save(OutputPath + "\\" + "RTS_Analysis_IndexCopyReport.pdf");
		}

		/// <summary>
		/// Index runstats mapping; its result is saved to RTS_Analysis_IndexRunstatsReport.pdf in
		/// OutputPath.
		/// </summary>
		private void CreateIxRunstatsReport(FastTable table)
		{
			List<ZOSRTSIxRunstatsReportItem> preparedItems = new List<ZOSRTSIxRunstatsReportItem>();

			foreach (FastRow row in table)
			{
				preparedItems.Add(new ZOSRTSIxRunstatsReportItem()
				{
					Database = row["DBNAME"] is DBNull ? string.Empty : row["DBNAME"].ToString(),
					SpaceName = row["IXSPACENAME"] is DBNull ? string.Empty : row["IXSPACENAME"].ToString(),
					Partition = row["PARTITION"] is DBNull ? "-" : row["PARTITION"].ToString(),
					LastStatisticsTimestamp = row["LAST_RUNSTATS"] is DBNull ? "-" : GetDb2TimeStamp(row["LAST_RUNSTATS"]).ToString("MM/dd/yy HH:mm"),
					PctChanged = row["STATS_PERCENT_CHANGED"] is DBNull ? "-" : row["STATS_PERCENT_CHANGED"].ToString(),
					MassDeletes = row["STATSMASSDELETE"] is DBNull ? "-" : row["STATSMASSDELETE"].ToString(),
					LastRunstatsTresholdExc = row["LAST_STATS_TRESHOLD_EXC"] is DBNull || !row["LAST_STATS_TRESHOLD_EXC"].ToString().Equals("T") ? false : true
				});
			}

			if (preparedItems == null)
			{
				throw new ArgumentNullException("Items", "Fill items by calling Prepare method before Saving report!");
			}

			ZOSRTSIxRunstatsXtraReport report = new ZOSRTSIxRunstatsXtraReport(preparedItems);
			report.Save(OutputPath + "\\" + "RTS_Analysis_IndexRunstatsReport.pdf");
		}



		/// <summary>
		/// Parses the value's string form with DB2TimeStamp.Parse, and any parse exception is
		/// swallowed. When nothing was parsed, Convert.ToDateTime(null) returns DateTime.MinValue,
		/// which the callers' format prints as 01/01/01 00:00. The callers pass only non-DBNull
		/// values.
		/// </summary>
		private DateTime GetDb2TimeStamp(object StatsTime)
		{
			DB2TimeStamp timestamp = DB2TimeStamp.Null;
			try
			{
				if (StatsTime != DBNull.Value)
				{
					timestamp = DB2TimeStamp.Parse(StatsTime.ToString());
				}
			}
			catch (Exception)
			{
			}


			if (!timestamp.IsNull)
			{
				return Convert.ToDateTime(timestamp.Value);
			}
			else
			{
				return Convert.ToDateTime(null);
			}
		}
		#endregion
	}
}
