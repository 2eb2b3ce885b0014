/*
 * Lists the indexes and tables stored in one DB2 tablespace as a dependency grid. A static Sql
 * object holds three query texts, which Init registers under a platform name and version. Each
 * instance points at that object and binds the object name parsed from its TRL string to its
 * parameter slots. When the query finishes, ObjectQueryDone swaps the raw column headings for
 * localized captions, and the grid built by CreateSimpleGridControl cannot be opened in the report
 * designer or table browser. Init must run before any instance is built, because the constructor
 * copies the static field as it stands at that moment.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Dov;
using Quest.FastData;

using Quest.Toad.Util;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.Trl.Tablespace
{
    /// <summary>
    ///  Summary description for TablespaceObjectTrl.
    /// </summary>
    public sealed class TablespaceObjectTrl : ShowListTrl
    {
        /// <summary>
        /// Shared by every instance; it stays null until Init assigns it.
        /// </summary>
        private static Sql sqlAllObjects;

        public TablespaceObjectTrl(string trl, IConnection conn) : base(trl, conn)
        {
            TrlParser parser = new TrlParser(trl);

            this.Sql = sqlAllObjects;
            this.Description = Global.GetString("Dependencies");
            this.Name = this.Description;
            this.HelpFile = "Toad.chm";
            this.HelpTopic = "1003";
            // The LUW 8.1 text has four markers, each wanting the same tablespace name, so the
            // parsed object name is repeated four times.
            this.Parameters = new object[] { parser.DatabaseObject, parser.DatabaseObject, parser.DatabaseObject
                                                , parser.DatabaseObject};
            this.QueryDone += new EventHandler(ObjectQueryDone);
            this.ShowCallback = new ShowTrlCallback(CreateSimpleGridControl);
            this.CreateTrlCallback = SimpleGridViewControl.CreateDependencyTrl;
        }

        public static void Init()
        {
            // Static field initializers for the query strings have already run by the time Init
            // executes, so the strings it passes are set.
            sqlAllObjects = new Sql(typeof(TablespaceObjectTrl), "ShowAllObjects", "Show All Objects reside in a tablespace"
                                        , sqlStringAllObjects, "DB2", "8.1");
            // Added variants are keyed like the first one: DB2 9.0 gets the partition-aware text
            // and DB2ZOS 8.1 gets the SYSIBM.SYSTABLES query.
            sqlAllObjects.Add(sqlStringAllObjectsV9, "DB2", "9.0");
            sqlAllObjects.Add(sqlStringAllObjectsZOS, "DB2ZOS", "8.1");
        }

        public static Control CreateSimpleGridControl(ShowTrl trl, Control oldControl)
        {
            SimpleGridViewControl ctrl = (SimpleGridViewControl)SimpleGridViewControl.CreateControl(trl, oldControl);

            ctrl.Grid.AllowOpenInReportDesigner = false;
            ctrl.Grid.AllowOpenInTableBrowser = false;

            return ctrl;
        }

        /// <summary>
        /// Works from the sender alone, so it can be static. When no table can be taken from the
        /// sender, it returns without changing anything.
        /// </summary>
        public static void ObjectQueryDone(object sender, EventArgs e)
        {
            FastTable table;
            table = TrlUtil.GetDataTable(sender);
            if (table == null)
            {
                return;
            }
            // These renames match the SCHEMA, NAME and OBJECT TYPE aliases that the LUW queries
            // produce.
            FastUtil.RenameCaption(table, "OBJECT TYPE", Quest.Toad.DB2.DB.DB2Captions.ObjectType);
            FastUtil.RenameCaption(table, "SCHEMA", Quest.Toad.DB2.DB.DB2Captions.Schema);
            FastUtil.RenameCaption(table, "NAME", Quest.Toad.DB2.DB.DB2Captions.Name);
        }

        /// <summary>
        /// CTE T gathers the tables whose indexes live in the given tablespace: those whose index
        /// tablespace equals it, plus those with no index tablespace whose data tablespace equals
        /// it. The first branch lists the indexes on those tables. The second lists tables of type
        /// T (Table) or S (MQ Table) whose data or long tablespace matches. WITH UR reads without
        /// waiting on locks.
        /// </summary>
        private static string sqlStringAllObjects = "WITH T (TABNAME, TABSCHEMA) "
                    + "AS (SELECT TABNAME, TABSCHEMA FROM SYSCAT.TABLES WHERE INDEX_TBSPACE IS NOT NULL AND INDEX_TBSPACE = ? "
                    + "UNION ALL "
                    + "SELECT TABNAME, TABSCHEMA FROM SYSCAT.TABLES WHERE INDEX_TBSPACE IS NULL AND TBSPACE = ? ) "
                    + "SELECT "
                    + "DISTINCT "
                    + "I.INDSCHEMA AS SCHEMA, "
                    + "I.INDNAME AS NAME, "
                    + " 'Index' AS \"OBJECT TYPE\" "
                    + "FROM "
                    + "SYSCAT.INDEXES I, "
                    + "T "
                    + "WHERE "
                    + "( "
                    + "I.TABNAME = T.TABNAME "
                    + "AND I.TABSCHEMA = T.TABSCHEMA"
                    + ") "
                    + "UNION ALL "
                    + "SELECT "
                    + "DISTINCT TB.TABSCHEMA AS SCHEMA, "
                    + "TB.TABNAME AS NAME, "
                    + "CASE WHEN TB.TYPE  = 'T' THEN 'Table' WHEN TB.TYPE  = 'S' THEN 'MQ Table' END AS \"OBJECT TYPE\" "
                    + "FROM SYSCAT.TABLES TB "
                    + "WHERE TB.TYPE in ('T', 'S') "
                    + "AND (TB.TBSPACE = ? OR (TB.LONG_TBSPACE IS NOT NULL AND TB.LONG_TBSPACE = ?)) "
                    + "FOR FETCH ONLY WITH UR";

        /// <summary>
        /// Resolves the tablespace name to its id, then lists indexes by TBSPACEID, tables that
        /// have a data partition there, and tables whose long data is there. The second branch
        /// drops tables whose long tablespace equals the name, because the third branch already
        /// returns them, so such a table is not listed by both branches.
        /// </summary>
        private static string sqlStringAllObjectsV9 = "WITH T (TBSPACEID) AS (SELECT TBSPACEID FROM SYSCAT.TABLESPACES WHERE TBSPACE = ?) "
                        + "SELECT DISTINCT "
                        + "I.INDSCHEMA AS SCHEMA, "
                        + "I.INDNAME AS NAME, "
                        + "'Index' AS \"OBJECT TYPE\" "
                        + "FROM "
                        + "SYSCAT.INDEXES I "
                        + "WHERE I.TBSPACEID IN (SELECT * FROM T) "
                        + "UNION ALL "
                        + "SELECT DISTINCT "
                        + "DP.TABSCHEMA AS SCHEMA, "
                        + "DP.TABNAME AS NAME, "
                        + "CASE WHEN TB.TYPE = 'T' THEN 'Table' WHEN TB.TYPE = 'S' THEN 'MQ Table' END AS \"OBJECT TYPE\" "
                        + "FROM SYSCAT.DATAPARTITIONS DP, SYSCAT.TABLES TB "
                        + "WHERE DP.TBSPACEID IN (SELECT * FROM T) "
                        + "AND DP.TABSCHEMA = TB.TABSCHEMA "
                        + "AND DP.TABNAME   = TB.TABNAME   AND TB.TYPE in ('T', 'S')       "
                        + "AND (TB.LONG_TBSPACE IS NULL OR TB.LONG_TBSPACE <> ?) "
                        + "UNION ALL "
                        + "SELECT "
                        + "TB.TABSCHEMA AS SCHEMA, "
                        + "TB.TABNAME AS NAME, "
                        + "CASE WHEN TB.TYPE = 'T' THEN 'Table' WHEN TB.TYPE = 'S' THEN 'MQ Table' END AS \"OBJECT TYPE\" "
                        + "FROM SYSCAT.TABLES TB "
                        + "WHERE TB.TYPE IN ('T', 'S')       "
                        + "AND TB.LONG_TBSPACE IS NOT NULL AND TB.LONG_TBSPACE = ? "
                        + "FOR FETCH ONLY WITH UR";

        /// <summary>
        /// Trailing blanks are trimmed from NAME and CREATOR, and every row is labelled TABLE.
        /// </summary>
        private static string sqlStringAllObjectsZOS = "SELECT SYSIBM.RTRIM(NAME) as NAME, SYSIBM.RTRIM(CREATOR) as CREATOR, 'TABLE' AS \"OBJECT TYPE\" "
                                                        + "FROM SYSIBM.SYSTABLES "
                                                        + "WHERE TSNAME = ?\t\t"
                                                        + "FOR FETCH ONLY with UR";
    }
}
