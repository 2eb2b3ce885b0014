namespace Quest.Toad.Oracle.SessionBrowser
{
    #region usings

    using System.Text;
    using Quest.Toad.Db;
    using Quest.FastData;
    #endregion usings

    /// <summary>
    /// SqlTextTrl get sql text for a Sql in the Sga
    /// </summary>
    public sealed class SqlTextTrl
    {
        /// <summary>
        /// Setup the Sql for DBA and non-DBA
        /// </summary>
        public static void Init()
        {
            // As in SQLPerSessionList, the DBA and non-DBA texts share one query name and differ
            // only by tag.
            SqlTextSql.Add(NonDbaSql, "Oracle", "10.0", "NONDBA");
            SqlTextSql.Add(DBASQL, "Oracle", "10.0", "DBA");
        }

        #region private

        /// <summary>
        /// The current connection
        /// </summary>
        private OracleToadConnection currcon;

        /// <summary>
        /// A db address - this is the id property of a Sql in Sga query results
        /// </summary>
        private string address;

        /// <summary>
        /// Identifier along with address - this is the parentId property of a Sql in Sga query results
        /// </summary>
        private string hash;
        #endregion private

        /// <summary>
        /// Constuctor - save the parms
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="currAddress"></param>
        /// <param name="currHash"></param>
        public SqlTextTrl(Connection conn, string currAddress, string currHash)
        {
            // A connection that is not an OracleToadConnection leaves currcon null, which makes
            // Parser build its own parser shell.
            currcon = conn as OracleToadConnection;

            // The address is compared with UPPER(address), so it must be upper case to match;
            // SQLPerSessionList already returns it that way.
            address = currAddress;
            // The hash is compared after negative values are shifted up by 2^32, so it must be the
            // unsigned form, e.g. -1 is matched by 4294967295.
            hash = currHash;
        }

        /// <summary>
        /// The sql query
        /// </summary>
        private static Sql SqlTextSql = new Sql(typeof(SqlTextTrl),
            "SQLTextFromSga",
            "Get SQL text for one Sql in Sga");

        /// <summary>
        /// The DBA sql
        /// </summary>
        private static string DBASQL = "Select piece, sql_text from sys.v_$sqltext_with_newlines \r\n" +
            " Where UPPER(address) = :f1\r\n" +
            " and decode(sign(hash_value),-1,hash_value+power(2,32),hash_value) = :f2\r\n" +
            " order by piece\r\n";

        /// <summary>
        /// The Non DBA Sql
        /// </summary>
        private static string NonDbaSql = "Select 'Select on SYS.v_$sqlarea a, SYS.v_$session s, SYS.v_$sess_io i is necessary for this Tab',  ' ' from dual";

        /// <summary>
        /// Get the SQL Text from the database
        /// </summary>
        public string SqlText
        {
            get
            {
                return GetSessionSqlText();
            }
        }
        /// <summary>
        /// Do the fetch and return formatted SQL text
        /// </summary>
        /// <returns></returns>
        private string GetSessionSqlText()
        {
            // address binds to :f1 and hash to :f2, in that order.
            ToadDataAdapter da = currcon.Adapter(SqlTextSql.String(currcon, false), address, hash);

            FastTable dt = new FastTable();
            da.Fill(dt);
            StringBuilder sqltext = new StringBuilder();

            // Rows arrive ordered by piece, so appending them in order rebuilds the statement;
            // with no rows the formatter receives an empty string.
            foreach (FastRow dr in dt.Rows)
            {
                sqltext.Append(dr["sql_text"]);
            }
            return Quest.Toad.Formatting.SqlFormatter.FormatText(this.Parser, sqltext.ToString());
        }

        /// <summary>
        /// Uses the parser of the connection when there is one, otherwise a standalone PL/SQL
        /// parser.
        /// </summary>
        private Quest.Toad.Parser.IParser Parser
        {
            get
            {
                if (currcon == null)
                {
                    // The shell is initialised and given its message settings before any Shell
                    // instance is created.
                    Quest.QP5.Shell.Init(0);
                    Quest.Toad.Parser.ParserShell.SetQp5SystemMessage();
                    var shell = new Quest.QP5.Shell(Quest.QP5.Language.LANG_PLSQL);
                    shell.SetParseInfoVersion(Quest.QP5.ParseInfoVersion.PARSEINFO_BLOCK);
                    shell.SetLanguageExtensions(Quest.QP5.LanguageExtensions.LANGX_COMMANDLINE);
                    return new Quest.Toad.Parser.ParserShell(shell);
                }
                return currcon.Parser;
            }
        }
    }
}
