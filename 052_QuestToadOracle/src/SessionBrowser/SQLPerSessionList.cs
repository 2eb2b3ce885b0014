namespace Quest.Toad.Oracle.SessionBrowser
{
    #region usings

    using Quest.Toad.Db;
    using Quest.FastData;


    #endregion usings

    /// <summary>
    /// SQLPerSIDList get sql for an open Session
    /// </summary>
    public sealed class SQLPerSessionList
    {
        /// <summary>
        /// Setup the Sql for DBA and non-DBA
        /// </summary>
        public static void Init()
        {
            // Two variants are registered under the same query name, keyed by the "NONDBA" and
            // "DBA" tags, so the connection can pick one by the privileges of the user.
            SQLPerSIDSql.Add(NonDbaSql, "Oracle", "10.0", "NONDBA");
            SQLPerSIDSql.Add(DBASQL, "Oracle", "10.0", "DBA");
        }

        #region private

        /// <summary>
        /// The connection
        /// </summary>
        private OracleToadConnection currcon;

        /// <summary>
        /// The session id of interest
        /// </summary>
        private string sid;
        #endregion private

        /// <summary>
        /// Constuctor - save the parms
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="currSID"></param>
        public SQLPerSessionList(Connection conn, string currSID)
        {
            // A connection that is not an OracleToadConnection leaves currcon null, and
            // GetSessionSql then fails when it calls Adapter.
            this.currcon = conn as OracleToadConnection;
            // An empty session id is bound as null, so "sid = :f1" matches no row and the table
            // comes back empty.
            if (currSID.Length == 0)
                sid = null;
            else
                sid = currSID;
        }



        /// <summary>
        /// The sql query
        /// </summary>
        private static Sql SQLPerSIDSql = new Sql(typeof(SQLPerSessionList),
            "SQLPerSession",
            "Get SQL for open Session");

        /// <summary>
        /// DBA SQL
        /// </summary>
        private static string DBASQL = "SELECT UPPER(o.address) address, s.hash_value, s.sql_text, \r\n" +
            "       buffer_gets \"Buffer Gets\",\r\n" +
            "       decode(executions, 0, 0, NULL, 0, round(decode(sign(buffer_gets),-1,buffer_gets+power(2,32),buffer_gets)/executions) ) \"Buffer Gets Per Execute\" ,\r\n " +
            "\t    disk_reads  \"Disk Reads\", \r\n" +
            "      decode(executions, 0, 0, NULL, 0, round(decode(sign(disk_reads),-1,disk_reads+power(2,32),disk_reads)/executions) ) \"Disk Reads Per Execute\",\r\n" +
            "\t   rows_processed \"Rows Processed\",\r\n" +
            "      decode(executions, 0, 0, NULL, 0, round(decode(sign(rows_processed),-1,rows_processed+power(2,32),rows_processed)/executions) ) \"Rows Processed Per Execute\",\r\n" +
            "\t    executions \"Executions\",\r\n" +
            "       sorts \"Sorts\", parse_calls \"Parse Calls\", user_name \"User\" \r\n" +
            "  FROM SYS.v_$sqlarea s, V$open_cursor  o\r\n" +
            "  WHERE sid = :f1 \r\n" +
            "   and s.ADDRESS = o.address\r\n" +
            "   and command_type in (2, 3, 6, 7, 47)\r\n" +
            "   order by \"Buffer Gets\" desc";

        /// <summary>
        /// Non DBA Sql
        /// </summary>
        private static string NonDbaSql = "Select  ' ' ID, ' ' ParentID, \r\n" +
            "'Select on SYS.v_$sqlarea a, SYS.v_$session s, SYS.v_$sess_io i is necessary for this Tab',  ' ', ' ', ' ',' ',' ',' ',' ',' ', ' ' from dual";

        /// <summary>
        /// Get the SQL from the db
        /// </summary>
        public FastTable SessionSql
        {
            // Each read runs the query again, so callers should keep the table rather than read
            // the property repeatedly.
            get
            {
                return GetSessionSql();
            }
        }
        /// <summary>
        /// Execute the query and fill the table
        /// </summary>
        /// <returns></returns>
        private FastTable GetSessionSql()
        {
            // The text for this connection is chosen from the registered variants, and sid is
            // bound to :f1.
            ToadDataAdapter da = currcon.Adapter(SQLPerSIDSql.String(currcon, false), sid);

            // Column names in the table come from the query aliases, such as "Buffer Gets" and
            // "Executions".
            FastTable dt = new FastTable();
            da.Fill(dt);
            return dt;

        }

    }
}
