/*
 * Shows space usage for one z/OS DB2 index. Init builds a single shared catalog query once. The
 * query finds the index's table and returns one row per partition of the table space that holds
 * it. Each instance binds the index name and schema taken from its path as the query parameters.
 * GetControl then hands the object to a z/OS space usage view, reusing the previous view where it
 * can.
 */
using System;
using System.Text;
using System.Windows.Forms;

using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.DB2.Dov;
using Quest.Toad.DB2.DB;

namespace Quest.Toad.DB2.Trl.Index
{
   public sealed class IndexSpaceUsageZosTrl : DB2BaseSqlTrl, ITrlHelpTopic
   {
      /// <summary>
      /// Shared by all instances and null until Init runs, so an instance built before Init gets a
      /// null Sql.
      /// </summary>
      private static Sql mIndexSpaceSQL;

      public static void Init()
      {
         // Because of the null check, repeated Init calls keep the first Sql object instead of
         // rebuilding it.
         if (mIndexSpaceSQL == null)
         {
            // The query walks from the index to its table, the table space, each partition and the
            // database. Statistics are left-joined, so a partition with no matching SYSTABSTATS
            // row still appears, with null STATS columns. The two placeholders are the index name,
            // then the creator. Rows come sorted by database, table space and partition.
            mIndexSpaceSQL = new Sql(typeof(IndexSpaceUsageZosTrl), "GetIndexSpaceUsageZOS",
                "Get zOS index space info",
                "SELECT SYSIBM.RTRIM(IX.NAME) AS INDEX_NAME, "
                + "SYSIBM.RTRIM(IX.CREATOR) AS INDEX_CREATOR, "
                + "SYSIBM.RTRIM(TS.NAME) AS NAME, "
                + "SYSIBM.RTRIM(TS.CREATOR) AS CREATOR, "
                + "SYSIBM.RTRIM(TS.DBNAME) AS DBNAME, TS.DBID, TS.OBID, TS.PSID, TS.BPOOL, TS.PARTITIONS, TS.LOCKRULE, "
                + "TS.LOG, TS.PGSIZE, TS.ERASERULE, TS.STATUS, TS.IMPLICIT, TS.NTABLES, TS.SEGSIZE, TS.SPACE AS TS_SPACE, "
                + "TS.SPACEF AS TS_SPACEF,"
                + "TS.STATSTIME AS TS_STATSTIME, TS.LOCKMAX, TS.TYPE AS TS_TYPE, TS.MAXROWS, TS.NACTIVEF, TS.DSSIZE, "
                + "TBPART.PARTITION, "
                + "SYSIBM.RTRIM(TBPART.IXNAME) AS IXNAME, SYSIBM.RTRIM(TBPART.IXCREATOR) AS IXCREATOR, TBPART.PQTY, "
                + "TBPART.SQTY, "
                + "SYSIBM.RTRIM(TBPART.STORTYPE) AS STORTYPE, SYSIBM.RTRIM(TBPART.STORNAME) AS STORNAME, "
                + "SYSIBM.RTRIM(TBPART.VCATNAME) AS VCATNAME, TBPART.FARINDREF, TBPART.NEARINDREF, TBPART.PERCACTIVE, "
                + "TBPART.PERCDROP, TBPART.IBMREQD, SYSIBM.RTRIM(TBPART.LIMITKEY) AS LIMITKEY, TBPART.FREEPAGE, TBPART.PCTFREE, "
                + "TBPART.CHECKFLAG, TBPART.COMPRESS, TBPART.PAGESAVE, TBPART.STATSTIME AS TP_STATSTIME, TBPART.EPOCH, "
                + "TBPART.SECQTYI, TBPART.CARDF, TBPART.IPREFIX, TBPART.SPACE, TBPART.CARD, TBPART.SPACEF, TBPART.DSNUM, "
                + "TBPART.EXTENTS, "
                + "STATS.NPAGES, STATS.PCTPAGES, STATS.NACTIVE, STATS.PCTROWCOMP, "
                + "DB.TYPE AS DB_TYPE "
                + "FROM SYSIBM.SYSINDEXES IX "
                + "JOIN SYSIBM.SYSTABLES TB "
                + "  ON TB.NAME = IX.TBNAME AND TB.CREATOR = IX.TBCREATOR "
                + "JOIN SYSIBM.SYSTABLESPACE TS "
                + "  ON TB.TSNAME = TS.NAME AND TB.DBNAME = TS.DBNAME "
                + "JOIN SYSIBM.SYSTABLEPART TBPART "
                + "  ON TS.NAME = TBPART.TSNAME AND TS.DBNAME = TBPART.DBNAME "
                + "JOIN SYSIBM.SYSDATABASE DB "
                + "  ON TS.DBNAME = DB.NAME "
                + "LEFT OUTER JOIN SYSIBM.SYSTABSTATS STATS "
                + "  ON TBPART.DBNAME = STATS.DBNAME AND TBPART.TSNAME = STATS.TSNAME AND TBPART.PARTITION = STATS.PARTITION "
                + "  AND TB.CREATOR = STATS.OWNER AND TB.NAME = STATS.NAME "
                + "WHERE (IX.NAME = ? AND IX.CREATOR = ? ) "
                + "ORDER BY TS.DBNAME, TS.NAME, TBPART.PARTITION "
                + "FOR FETCH ONLY WITH UR",
                "DB2ZOS", "8.1");
         }
      }

      public IndexSpaceUsageZosTrl(string trl, IConnection conn)
         : base(trl, conn)
      {
         // Parses the path so its object and schema parts can become the query parameters.
         TrlParser p = new TrlParser(trl);

         Sql = mIndexSpaceSQL;
         Name = DB2Captions.SpaceUsage;

         // Order matters: the object name fills IX.NAME and the schema fills IX.CREATOR.
         Parameters = new object[]
            {
                p.DatabaseObject,
                p.Schema
            };
      }

      protected override System.Windows.Forms.Control GetControl(System.Windows.Forms.Control previous)
      {
         SpaceUsageViewControlZos dov;

         // A previous view of the same type is reused, so navigation keeps the existing control.
         // Any other control, including null, gets a new view.
         if (previous is SpaceUsageViewControlZos)
            dov = (SpaceUsageViewControlZos)previous;
         else
            dov = new SpaceUsageViewControlZos(ToadObjectType.Table);
         // Gives the view this object so it can reach the query and its connection.
         dov.Trl = this;
         return dov;
      }
      public override string Description
      {
         get
         {
            return Global.GetString("Space Usage");
         }
         // The setter discards assigned values, so Description always returns the localized
         // caption.
         set
         {
         }
      }

      public string HelpTopic
      {
         get { return "129"; }
      }

      public string HelpFile
      {
         get { return "TS90.chm"; }
      }
   }


}
