/*
 * Shows space usage for one z/OS table as one row per partition of its tablespace, drawing on
 * SYSTABLES, SYSTABLESPACE, SYSTABLEPART, SYSDATABASE and SYSTABSTATS. Init builds the query once.
 * The constructor binds it with the table name and creator parsed from the trl, and GetControl
 * hands this trl to a SpaceUsageViewControlZos for display.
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
	public sealed class TableSpaceUsageZosTrl : DB2BaseSqlTrl, ITrlHelpTopic
	{
		private static Sql mTableSpaceSQL;

		public static void Init()
		{
			// The null check means repeated calls keep the first Sql.
			if (mTableSpaceSQL == null)
			{
				// Table and tablespace columns repeat on every partition row. SYSTABSTATS is
				// outer-joined on database, tablespace, partition, owner and table name, so a
				// partition without statistics still appears, with null NPAGES, PCTPAGES, NACTIVE
				// and PCTROWCOMP.
				mTableSpaceSQL = new Sql(typeof(TableSpaceUsageZosTrl), "GetTableSpaceUsageZOS", "Get zOS table space info",
			"SELECT SYSIBM.RTRIM(TB.NAME) AS TABLE_NAME, " +
	"SYSIBM.RTRIM(TB.CREATOR) AS TABLE_CREATOR, " +
	"SYSIBM.RTRIM(TS.NAME) AS NAME, " +
	"SYSIBM.RTRIM(TS.CREATOR) AS CREATOR, SYSIBM.RTRIM(TS.DBNAME) AS DBNAME, " +
	"TS.DBID, TS.OBID, TS.PSID, TS.BPOOL, TS.PARTITIONS, " +
	"TS.LOCKRULE, TS.LOG, TS.PGSIZE, TS.ERASERULE, " +
	"TS.STATUS, TS.IMPLICIT, TS.NTABLES, TS.SEGSIZE, " +
	"TS.SPACE AS TS_SPACE, TS.SPACEF AS TS_SPACEF, " +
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
	"FROM SYSIBM.SYSTABLES TB " +
	"JOIN SYSIBM.SYSTABLESPACE TS " +
  "  ON TB.TSNAME = TS.NAME " +
	"AND TB.DBNAME = TS.DBNAME " +
	"JOIN SYSIBM.SYSTABLEPART TBPART " +
  "  ON TS.NAME = TBPART.TSNAME " +
	"AND TS.DBNAME = TBPART.DBNAME " +
	"JOIN SYSIBM.SYSDATABASE DB " +
  "  ON TS.DBNAME = DB.NAME " +
	"LEFT OUTER JOIN SYSIBM.SYSTABSTATS STATS " +
  "  ON TBPART.DBNAME = STATS.DBNAME " +
	"AND TBPART.TSNAME = STATS.TSNAME " +
  "AND TBPART.PARTITION = STATS.PARTITION " +
	"AND TB.CREATOR = STATS.OWNER " +
	"AND TB.NAME = STATS.NAME " +
	"WHERE (TB.NAME = ? AND " +
				"TB.CREATOR = ? ) " +
	"ORDER BY TS.DBNAME, TS.NAME, TBPART.PARTITION " +
	"FOR FETCH ONLY WITH UR", "DB2ZOS", "8.1");
			}
		}

		public TableSpaceUsageZosTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			TrlParser parser = new TrlParser(trl);
			Sql = mTableSpaceSQL;
			this.Name = DB2Captions.SpaceUsage;
			// The order must match the placeholders: the parsed DatabaseObject fills TB.NAME, then
			// the parsed Schema fills TB.CREATOR.
			Parameters = new object[] {
        parser.DatabaseObject,
				parser.Schema
            };
		}

		protected override Control GetControl(Control previous)
		{
			SpaceUsageViewControlZos usageViewControl;
			// A previous control of the same type is reused instead of rebuilt; either way it is
			// pointed at this trl before being returned.
			if (previous is SpaceUsageViewControlZos)
			{
				usageViewControl = (SpaceUsageViewControlZos)previous;
			}
			else
			{
				usageViewControl = new SpaceUsageViewControlZos(ToadObjectType.Table);
			}
			usageViewControl.Trl = this;
			return usageViewControl;
		}

		public override string Description
		{
			get { return Global.GetString("Space Usage"); }
			// Assignments are discarded, so the caption always comes from the localized "Space
			// Usage" string.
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
