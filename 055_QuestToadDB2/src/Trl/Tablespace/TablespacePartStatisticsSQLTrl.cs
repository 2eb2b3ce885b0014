/*
 * Shows per-partition statistics for a z/OS tablespace, read from SYSIBM.SYSTABLEPART. Init
 * registers the only query variant, for DB2ZOS 8.1, and must run before the constructor, which
 * copies the static Sql and binds the two parsed values as parameters. Results go into a
 * StatisticsControl, which is reused when the previous control already is one. SetColumnCaptions
 * hides the identity columns and gives the statistic columns localized headings.
 */
using System.Text;
using System.Windows.Forms;
using Quest.Toad.Util;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov;
using Quest.FastData;
using Quest.Toad.Trl;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.Trl.Tablespace
{
    /// <summary>
    /// Summary description for TablespacePartStatisticsSQLTrl.
    /// </summary>
    internal sealed class TablespacePartStatisticsSQLTrl : DB2BaseSqlTrl, ITrlHelpTopic
    {
        /// <summary>
        /// Null until Init runs.
        /// </summary>
        private static Sql sqlTablespacePartStatistics;

        public static void Init()
        {
            sqlTablespacePartStatistics = new Sql(typeof(TablespacePartStatisticsSQLTrl), "TablespacePartStatistics"
                , "Tablespace partition Statistics", strTablespacePartStatistics_ZOS, "DB2ZOS", "8.1");
        }

        public TablespacePartStatisticsSQLTrl(string trl, IConnection conn) : base(trl, conn)
        {
            this.Sql = sqlTablespacePartStatistics;

            TrlParser parser = new TrlParser(trl);

            this.Name = DB2Captions.Statistics;
            // Order matters: the first value fills TSNAME = ? and the second fills DBNAME = ?, so
            // the schema part of the TRL string serves as the database name.
            this.Parameters = new object[] { parser.DatabaseObject, parser.Schema };        
        }

        protected override Control GetControl(Control previous)
        {
            StatisticsControl control;
            // Reusing an existing StatisticsControl avoids building a new one. Any other control
            // type, or null, fails the test and yields a fresh control.
            if (previous is StatisticsControl)
            {
                control = (StatisticsControl)previous;
            }
            else
            {
                control = new StatisticsControl();
            }

            return control;
        }

        protected override void SetColumnCaptions(FastTable table)
        {
            TrlUtil.HideColumn(table, "NAME");
            TrlUtil.HideColumn(table, "CREATOR");
            TrlUtil.HideColumn(table, "DBNAME");

            // Each heading is passed through Global.GetString before it is set; columns not named
            // here keep their raw names.
            TrlUtil.SetColumnCaption(table, "PARTITION", Global.GetString("Partition"));
            TrlUtil.SetColumnCaption(table, "NTABLES", Global.GetString("# Tables"));
            TrlUtil.SetColumnCaption(table, "NACTIVE", Global.GetString("# Active pages"));
            TrlUtil.SetColumnCaption(table, "SPACEF", Global.GetString("Space"));
            TrlUtil.SetColumnCaption(table, "CARDF", Global.GetString("# Rows"));
            TrlUtil.SetColumnCaption(table, "AVGROWLEN", Global.GetString("Avg row len"));
            TrlUtil.SetColumnCaption(table, "FARINDREF", Global.GetString("Far relocate"));
            TrlUtil.SetColumnCaption(table, "NEARINDREF", Global.GetString("Near relocate"));
            TrlUtil.SetColumnCaption(table, "PERCACTIVE", Global.GetString("% Active"));
            TrlUtil.SetColumnCaption(table, "DSNUM", Global.GetString("DS number"));
            TrlUtil.SetColumnCaption(table, "EXTENTS", Global.GetString("# Extents"));
            TrlUtil.SetColumnCaption(table, "PAGESAVE", Global.GetString("% Saved"));
            TrlUtil.SetColumnCaption(table, "PQTY", Global.GetString("Primary space"));
            TrlUtil.SetColumnCaption(table, "SQTY", Global.GetString("Secondary space"));
            TrlUtil.SetColumnCaption(table, "SECQTYI", Global.GetString("User secondary"));
            TrlUtil.SetColumnCaption(table, "PERCDROP", Global.GetString("% Dropped"));
            TrlUtil.SetColumnCaption(table, "STATS_DATETIME", Global.GetString("Last stats"));
        }

        /// <summary>
        /// Uses the same help file and topic as the tablespace dependency list.
        /// </summary>
        public string HelpTopic { get { return "1003"; } }
        public string HelpFile { get { return "Toad.chm"; } }

        /// <summary>
        /// Selects space, row and relocation figures for each partition. STATS_DATETIME joins the
        /// ISO date and the ISO time of STATSTIME with one space. Because the filter fixes TSNAME
        /// and DBNAME, the ORDER BY in effect sorts by PARTITION alone. The embedded CR-LF and tab
        /// characters only lay out the text and do not change the query.
        /// </summary>
        private static string strTablespacePartStatistics_ZOS = "Select " 
                                                                + "\t        \r\n\t        PARTITION,            \r\n            SPACEF,"
                                                                + "\r\n            CARDF,\r\n            AVGROWLEN,\r\n            FARINDREF,\r\n            NEARINDREF," 
                                                                + " \r\n            PERCACTIVE,\r\n            PERCDROP,    \r\n            DSNUM,\r\n            EXTENTS,\r\n            PAGESAVE,"
                                                                + "\r\n            PQTY,\r\n            SQTY,\r\n            SECQTYI,"
                                                                + "\r\n            CHAR(DATE(STATSTIME), ISO) CONCAT ' ' CONCAT CHAR(TIME(STATSTIME), ISO) AS STATS_DATETIME            "
                                                                + "\r\n          from SYSIBM.SYSTABLEPART"
                                                                + "\r\n          where (TSNAME = ? and DBNAME = ?)"
                                                                + "                \r\n          order by DBNAME, TSNAME, PARTITION"
                                                                + "\r\n          for fetch only with UR"; 
 
    }
}
