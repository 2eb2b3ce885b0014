/*
 * Shows space usage for one z/OS tablespace as rows from SYSTABLEPART, joined to SYSTABLESPACE,
 * SYSDATABASE and, where present, SYSTABSTATS. Init builds the query once. The constructor binds
 * it with the tablespace and database names parsed from the trl, and GetControl shows the rows in
 * a SpaceUsageViewControlZos set up for tablespaces.
 */
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.DB2.Dov;
using Quest.Toad.DB2.DB;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System.Windows.Forms;

namespace Quest.Toad.DB2.Trl
{
	/// <summary>
	/// Provides sql for z/OS for storage usage on a tablespace
	/// </summary>
	public sealed class TablespaceSpaceUsageZosTrl : DB2BaseSqlTrl, ITrlHelpTopic
	{
		private static Sql mTsSpaceSQL;

		public static void Init()
		{
			// Repeated Init calls keep the first Sql.
			if (mTsSpaceSQL == null)
			{
				// SYSTABSTATS is joined only on database, tablespace and partition, not on table.
				// A partition with statistics rows for several tables therefore yields one result
				// row per such table, and a partition with none still appears, with null
				// statistics columns.
				mTsSpaceSQL = new Sql(typeof(TablespaceSpaceUsageZosTrl), "GetTSSpaceUsageZOS", "Get zOS tablespace space info",
			"SELECT SYSIBM.RTRIM(TS.NAME) AS NAME, " +
	"SYSIBM.RTRIM(TS.CREATOR) AS CREATOR, SYSIBM.RTRIM(TS.DBNAME) AS DBNAME, " +
	"TS.DBID, TS.OBID, TS.PSID, TS.BPOOL, TS.PARTITIONS, " +
	"TS.LOCKRULE, TS.LOG, TS.PGSIZE, TS.ERASERULE, " +
	"TS.STATUS, TS.IMPLICIT, TS.NTABLES, TS.SEGSIZE, " +
	"TS.SPACE AS TS_SPACE, TS.SPACEF AS TS_SPACEF," +
	"TS.STATSTIME AS TS_STATSTIME, TS.LOCKMAX, TS.TYPE AS TS_TYPE, " +
	"TS.MAXROWS, TS.NACTIVEF, TS.DSSIZE, " +
	"TBPART.PARTITION, " +
	"SYSIBM.RTRIM(TBPART.IXNAME) AS IXNAME, SYSIBM.RTRIM(TBPART.IXCREATOR) AS IXCREATOR, TBPART.PQTY, TBPART.SQTY, " +
	"SYSIBM.RTRIM(TBPART.STORTYPE) AS STORTYPE, SYSIBM.RTRIM(TBPART.STORNAME) AS STORNAME, SYSIBM.RTRIM(TBPART.VCATNAME) AS VCATNAME, " +
	"TBPART.FARINDREF, TBPART.NEARINDREF, TBPART.PERCACTIVE, TBPART.PERCDROP, TBPART.IBMREQD, " +
	"SYSIBM.RTRIM(TBPART.LIMITKEY) AS LIMITKEY, TBPART.FREEPAGE, TBPART.PCTFREE, TBPART.CHECKFLAG, " +
	"TBPART.COMPRESS, TBPART.PAGESAVE, TBPART.STATSTIME AS TP_STATSTIME, " +
	"TBPART.EPOCH, TBPART.SECQTYI, TBPART.CARDF, TBPART.IPREFIX, " +
	"TBPART.SPACE, TBPART.CARD, TBPART.SPACEF, " +
	"TBPART.DSNUM, TBPART.EXTENTS, " +
	"STATS.NPAGES, STATS.PCTPAGES, STATS.NACTIVE, STATS.PCTROWCOMP, " +
	"DB.TYPE AS DB_TYPE " +
	"FROM SYSIBM.SYSTABLESPACE TS " +
	"JOIN SYSIBM.SYSTABLEPART TBPART " +
  "  ON TS.NAME = TBPART.TSNAME " +
  " AND  TS.DBNAME = TBPART.DBNAME " +
	"JOIN SYSIBM.SYSDATABASE DB " +
  "  ON TS.DBNAME = DB.NAME " +
	"LEFT OUTER JOIN SYSIBM.SYSTABSTATS STATS " +
  "  ON TBPART.DBNAME = STATS.DBNAME " +
	"AND TBPART.TSNAME = STATS.TSNAME " +
  "AND TBPART.PARTITION = STATS.PARTITION " +
	"WHERE (TS.NAME = ? AND " +
				"TS.DBNAME = ? ) " +
	"ORDER BY TS.DBNAME, TS.NAME, TBPART.PARTITION " +
	"FOR FETCH ONLY WITH UR", "DB2ZOS", "8.1");
			}
		}

		public TablespaceSpaceUsageZosTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			TrlParser parser = new TrlParser(trl);
			Sql = mTsSpaceSQL;
			this.Name = DB2Captions.SpaceUsage;
			// The parsed DatabaseObject fills TS.NAME and the parsed Schema fills TS.DBNAME, so
			// the trl's schema segment must carry the database name.
			Parameters = new object[] {
        parser.DatabaseObject,
				parser.Schema
            };
		}

		protected override Control GetControl(Control previous)
		{
			SpaceUsageViewControlZos usageViewControl;
			// A previous control of the same type is reused; either way it is pointed at this trl
			// before being returned.
			if (previous is SpaceUsageViewControlZos)
			{
				usageViewControl = (SpaceUsageViewControlZos)previous;
			}
			else
			{
				usageViewControl = new SpaceUsageViewControlZos(ToadObjectType.TableSpace);
			}
			usageViewControl.Trl = this;
			return usageViewControl;
		}

		public override string Description
		{
			get { return Global.GetString("Space Usage"); }
			// The setter discards its value; the getter always returns the localized "Space Usage"
			// string.
			set { }
		}

		#region ITrlHelpTopic Members

		/// <summary>
		/// Help Topic.
		/// </summary>
		public string HelpTopic
		{
			get { return "129"; }
		}

		/// <summary>
		/// Help file.
		/// </summary>
		public string HelpFile
		{
			get { return "TS90.chm"; }
		}

		#endregion
	}
}
