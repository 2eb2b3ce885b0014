/*
 * Lists the active utilities of a DB2 database, with their progress steps, in the background for
 * the same utilities view as the V8 variant. Init must run before BackgroundData is read, because
 * it builds the shared static query that joins the utility snapshot with the progress snapshot.
 * BackgroundData gets the query text for this connection and empties the filter slot. It passes
 * the text and the connection's credentials to UtilityInfoV9 and wraps the returned table in a
 * FastTable. EncapsulateData wraps that data in a FilterLiveCache, and Show invalidates the cache
 * before binding the view to this object.
 */
using Quest.Toad.ActionManagement;
using Quest.Toad.Cache;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov;
using Quest.Toad.DB2Wrapper;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using System.Windows.Forms;

namespace Quest.Toad.DB2.Trl.LUWDatabase
{
	public sealed class UtilityDetailTrlV9 : BackgroundCachedTrl, ITrlShowExtended, ITrlShow, ITrlHelpTopic
	{
		/// <summary>
		/// Shared by all instances and null until Init runs, so reading BackgroundData before Init
		/// throws a NullReferenceException.
		/// </summary>
		private static Sql LUWUtilitiesSql;

		public UtilityDetailTrlV9(string trl, IConnection conn) : base(trl, conn)
		{
			Name = DB2Captions.Utilities;
			Description = DB2Captions.Utilities;
			BackgroundProcessing = true;
		}

		public static void Init()
		{
			// U reads each utility and P reads each progress step. The left outer join on utility
			// id and partition keeps utilities that have no progress rows. For example, a utility
			// with three steps gives three rows, and one with no steps gives a single row whose P
			// columns are null. {{Filter}} sits after the join condition.
			string arg = "WITH U (UTILITY_DBNAME, DBPARTITIONNUM, UTILITY_ID, UTILITY_TYPE, UTILITY_PRIORITY, UTILITY_DESCRIPTION, UTILITY_STATE, UTILITY_START_TIME, UTILITY_INVOKER_TYPE, PROGRESS_LIST_ATTR, PROGRESS_LIST_CUR_SEQ_NUM) AS (SELECT UTILITY_DBNAME, DBPARTITIONNUM, UTILITY_ID, UTILITY_TYPE, UTILITY_PRIORITY, CAST(UTILITY_DESCRIPTION AS VARCHAR(128)), UTILITY_STATE, UTILITY_START_TIME, UTILITY_INVOKER_TYPE, PROGRESS_LIST_ATTR, PROGRESS_LIST_CUR_SEQ_NUM FROM TABLE(SNAP_GET_UTIL(-2)) AS UTEMP ORDER BY DBPARTITIONNUM, UTILITY_ID), P (DBPARTITIONNUM, UTILITY_ID, PROGRESS_SEQ_NUM, PROGRESS_UTILITY_STATE, PROGRESS_DESCRIPTION, PROGRESS_START_TIME, PROGRESS_WORK_METRIC, PROGRESS_TOTAL_UNITS,\tPROGRESS_COMPLETED_UNITS) AS (SELECT DBPARTITIONNUM, UTILITY_ID, PROGRESS_SEQ_NUM, UTILITY_STATE, CAST(PROGRESS_DESCRIPTION AS VARCHAR(128)), PROGRESS_START_TIME, PROGRESS_WORK_METRIC, PROGRESS_TOTAL_UNITS, PROGRESS_COMPLETED_UNITS FROM TABLE(SNAP_GET_UTIL_PROGRESS(-2)) AS PTEMP ORDER BY\tDBPARTITIONNUM, UTILITY_ID, PROGRESS_SEQ_NUM) SELECT U.UTILITY_DBNAME, U.DBPARTITIONNUM, U.UTILITY_ID, U.UTILITY_TYPE, U.UTILITY_PRIORITY, U.UTILITY_DESCRIPTION, U.UTILITY_STATE, U.UTILITY_START_TIME, U.UTILITY_INVOKER_TYPE, U.PROGRESS_LIST_ATTR, U.PROGRESS_LIST_CUR_SEQ_NUM, P.PROGRESS_SEQ_NUM, P.PROGRESS_UTILITY_STATE, P.PROGRESS_DESCRIPTION, P.PROGRESS_START_TIME, P.PROGRESS_WORK_METRIC, P.PROGRESS_TOTAL_UNITS, P.PROGRESS_COMPLETED_UNITS FROM U LEFT OUTER JOIN P ON U.UTILITY_ID = P.UTILITY_ID AND U.DBPARTITIONNUM = P.DBPARTITIONNUM {{Filter}} FOR FETCH ONLY WITH UR";
			// The query is registered under the name ListLUWUtilities for DB2, with 9.1 as its
			// version argument.
			LUWUtilitiesSql = new Sql(typeof(UtilityDetailTrlV9), "ListLUWUtilities", "List Active LUW Utilities", arg, "DB2", "9.1");
		}

		public Control Show(Control previous)
		{
			((CachedTrl)this).InvalidateCache();
			UtilitiesViewControl utilitiesViewControl = previous as UtilitiesViewControl;
			if (utilitiesViewControl == null)
			{
				utilitiesViewControl = new UtilitiesViewControl();
				ContainerControl containerControl = utilitiesViewControl;
				if ((object)utilitiesViewControl != previous && containerControl != null && utilitiesViewControl != null)
				{
					new SimpleExtensible(containerControl, Connection);
				}
			}
			if (utilitiesViewControl != null)
			{
				utilitiesViewControl.Trl = this;
			}
			return utilitiesViewControl;
		}

		public Control Show() => Show((Control)null);

		public string HelpTopic
		{
			get
			{
				if (Connection.Type == "DB2")
				{
					return "Utilities\\Utilities.htm";
				}
				return null;
			}
		}

		public string HelpFile => "TS90.chm";

		/// <summary>
		/// Cached data is wrapped in a FilterLiveCache bound to this object.
		/// </summary>
		protected override object EncapsulateData(object data) => new FilterLiveCache((ITrl)this, data);

		protected override object BackgroundData
		{
			get
			{
				DB2ToadConnection val = (DB2ToadConnection)Connection;
				// A null query text makes the property return null instead of running anything.
				string str = LUWUtilitiesSql.String((IConnection)val, false);
				if (str == null)
				{
					return null;
				}
				// The filter slot is cleared, so every utility row is returned.
				str = str.Replace("{{Filter}}", string.Empty);
				// UtilityInfoV9 gets the database, user and password directly instead of an open
				// connection object.
				UtilityInfoV9 utilityInfoV = new UtilityInfoV9(val.Database, val.User, val.Password, str);
				return new Quest.FastData.FastTable(utilityInfoV.DataTable);
			}
		}
	}
}
