/*
 * Lists catalog statistics for one DB2 for z/OS tablespace from SYSIBM.SYSTABLESPACE. Init builds
 * the shared Sql from the static query text. Each instance binds the tablespace name and database
 * name taken from its TRL string, then shows the rows in a StatisticsControl with localized column
 * captions.
 */
using Quest.Toad.DB2.Dov;
using Quest.Toad.DB2.DB;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.Tablespace {
    using Quest.Toad.Db;
    using Quest.Toad.Exceptions;
    using Quest.Toad.Util;

    /// <summary>
    /// Tablespace Statistics
    /// </summary>
    public sealed class TablespaceStatisticsSQLTrl : DB2BaseSqlTrl, ITrlHelpTopic {
        /// <summary>
        /// This is null until Init runs, and every instance shares it.
        /// </summary>
        private static Sql sqlTablespaceStatistics;

        public static void Init() {
            // The query is registered only for the DB2ZOS provider tag. Its text comes from the
            // static field initializer below, which has already run by the time Init is first
            // called.
            TablespaceStatisticsSQLTrl.sqlTablespaceStatistics = new Sql(
                typeof(TablespaceStatisticsSQLTrl), "TablespaceStatistics", "Tablespace Statistics",
                TablespaceStatisticsSQLTrl.strTablespaceStatistics_ZOS, "DB2ZOS", "8.1");
        }

        public TablespaceStatisticsSQLTrl(string trl, IConnection conn) : base(trl, conn) {
            Sql = TablespaceStatisticsSQLTrl.sqlTablespaceStatistics;
            TrlParser parser = new TrlParser(trl);
            Name = DB2Captions.Statistics;
            // Order matters: the first value binds TS.NAME and the second, parser.Schema, binds
            // TS.DBNAME.
            Parameters = new object[] { parser.DatabaseObject, parser.Schema };
        }

        protected override System.Windows.Forms.Control GetControl(System.Windows.Forms.Control previous) {
            // An existing StatisticsControl is reused; anything else, including null, yields a new
            // one.
            StatisticsControl control = previous as StatisticsControl ?? new StatisticsControl();
            control.Trl = this;
            return control;
        }

        /// <summary>
        /// Each key must match a column alias returned by the query exactly, since captions are
        /// looked up by name.
        /// </summary>
        protected override void SetColumnCaptions(Quest.FastData.FastTable table) {
            TrlUtil.SetColumnCaption(table, "NAME", Global.GetString("Name"));
            TrlUtil.SetColumnCaption(table, "CREATOR", Global.GetString("Creator"));
            TrlUtil.SetColumnCaption(table, "DBNAME", Global.GetString("Database"));
            TrlUtil.SetColumnCaption(table, "NTABLES", Global.GetString("Number of tables"));
            TrlUtil.SetColumnCaption(table, "NACTIVE", Global.GetString("Number of Active pages"));
            TrlUtil.SetColumnCaption(table, "SPACEF", Global.GetString("Space"));
            TrlUtil.SetColumnCaption(table, "DSSIZE", Global.GetString("Dataset size"));
            TrlUtil.SetColumnCaption(table, "AVGROWLEN", Global.GetString("Average row length"));
            TrlUtil.SetColumnCaption(table, "STATS_DATETIME", Global.GetString("Last statistics time"));
        }
        #region ITrlHelpTopic Members
        public string HelpTopic {
            get {
                return "1003";
            }
        }
        public string HelpFile {
            get {
                return "Toad.chm";
            }
        }
        #endregion


        /// <summary>
        /// STATS_DATETIME joins the ISO date and the ISO time of STATSTIME with one space. The name
        /// columns are right-trimmed of padding.
        /// </summary>
        static string strTablespaceStatistics_ZOS = @"Select 
          SYSIBM.RTRIM(TS.NAME) as NAME,
          SYSIBM.RTRIM(TS.CREATOR) AS CREATOR,
          SYSIBM.RTRIM(TS.DBNAME) AS DBNAME,                           
          TS.SPACEF,  
          TS.AVGROWLEN,
          CHAR(DATE(TS.STATSTIME), ISO) CONCAT ' ' CONCAT CHAR(TIME(TS.STATSTIME), ISO) AS STATS_DATETIME                                 
        from SYSIBM.SYSTABLESPACE TS
        where TS.NAME = ? and TS.DBNAME = ?              
        order by TS.DBNAME, TS.NAME, TS.CREATOR
        for fetch only with UR";
    }
}
