/*
 * Reads, writes and deletes the stored build record of one SQL routine in the DB2 z/OS tables
 * SYSROUTINES_SRC and SYSROUTINES_OPTS, keyed by schema, routine name and a one-character build
 * status. The create statement is kept as numbered source rows sized to the column, and the build
 * options as one options row. The fields hold the values between calls: ReadBuildInfo fills them,
 * the setters or SetDateTime adjust them, and StoreBuildInfo writes them back. Each method uses
 * the caller's IDbConnection when one was given, otherwise a metadata connection it releases
 * itself.
 */
using System;
using System.Data;
using System.Text;
using IBM.Data.DB2Types;
using Quest.FastData;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.DB
{
    public sealed class DBSQLProcedure_ZOS
    {
        #region QUERIES
        
        /// <summary>
        /// Returns the source rows of one build in SeqNo order, skipping SeqNo 0; the three markers
        /// take schema, routine name and build status, and "with UR" reads at uncommitted-read
        /// isolation.
        /// </summary>
        private const string strQuerySrc = "select CreateStmt from SYSIBM.SYSROUTINES_SRC where Schema = ? and RoutineName = ? and BuildStatus = ? and SeqNo > 0 order by SeqNo for fetch only with UR";
        
        /// <summary>
        /// Several text columns are right-trimmed on the server, and unquoted names, Debug_mode
        /// included, fold to upper case, which matches the names ReadBuildInfo searches for.
        /// </summary>
        private const string strQueryOpts = "select SYSIBM.RTRIM(SCHEMA) AS SCHEMA, SYSIBM.RTRIM(ROUTINENAME) AS ROUTINENAME, BUILDDATE, BUILDTIME, BUILDSTATUS, " +
                                            "SYSIBM.RTRIM(BUILDSCHEMA) AS BUILDSCHEMA, SYSIBM.RTRIM(BUILDNAME) AS BUILDNAME, SYSIBM.RTRIM(BUILDOWNER) AS BUILDOWNER, " +
                                            "IBMREQD, PRECOMPILE_OPTS, COMPILE_OPTS, PRELINK_OPTS, LINK_OPTS, BIND_OPTS, SOURCEDSN, Debug_mode " +
                                            "from SYSIBM.SYSROUTINES_OPTS where Schema = ? and RoutineName = ? and BuildStatus = ? for fetch only with UR";

        /// <summary>
        /// Both deletes use the same three markers as the queries, so one parameter array serves
        /// the script built from them.
        /// </summary>
        private const string strDeleteSrc = "Delete from SYSIBM.SYSROUTINES_SRC where Schema = ? and RoutineName = ? and BuildStatus = ?";

        private const string strDeleteOpts = "Delete from SYSIBM.SYSROUTINES_OPTS where Schema = ? and RoutineName = ? and BuildStatus = ?";

        /// <summary>
        /// Seven markers in column order: schema, name, date, time, status, SeqNo and one chunk of
        /// statement text; StoreBuildInfo fills index 5 and 6 per chunk.
        /// </summary>
        private const string strInsertSrc = "insert into SYSIBM.SYSROUTINES_SRC (\"SCHEMA\", RoutineName, BuildDate, BuildTime, BuildStatus, SeqNo, CreateStmt) " +
                                            "values(?, ?, ?, ?, ?, ?, ?)";
        
        /// <summary>
        /// Fourteen markers matching, in order, the parameter array StoreBuildInfo builds, ending
        /// with the debug character.
        /// </summary>
        private const string strInsertOpts = "insert into SYSIBM.SYSROUTINES_OPTS (\"SCHEMA\", RoutineName, BuildDate, BuildTime, BuildStatus, BuildSchema, " +
                                             "BuildName, BuildOwner, Precompile_Opts, Compile_Opts, PreLink_Opts, Link_Opts, Bind_Opts, Debug_Mode) " +
                                             "values(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";

		/// <summary>
		/// One row carrying the server's current date and time plus the declared length of
		/// SYSROUTINES_SRC.CREATESTMT, which StoreBuildInfo uses as the byte limit of each chunk.
		/// </summary>
		private const string strPreInsertStmt = "select current_date as CurrentDate, current_time as CurrentTime, Length " +
                                             "from SYSIBM.SYSCOLUMNS where TBCreator = 'SYSIBM' and TBName = 'SYSROUTINES_SRC' and Name = 'CREATESTMT' " +
                                             "for fetch only with UR fetch first 1 row only";

        /// <summary>
        /// Server date and time alone, read from the one-row SYSDUMMY1 table.
        /// </summary>
        private const string strDateTimeStmt = "select current_date as CurrentDate, current_time as CurrentTime from SYSIBM.SYSDUMMY1 for fetch only with UR ";
        #endregion

        #region FIELDS
        private string m_schema;
        private string m_name;
        private string m_createStmt;

        private string m_buildDate;
        private string m_buildTime;
        private string m_buildOwner;
        private string m_buildSchema;
        private string m_buildName;
        private string m_preCompileOpts;
        private string m_compileOpts;
        private string m_preLinkOpts;
        private string m_linkOpts;
        private string m_bindOpts;
        /// <summary>
        /// Kept as the stored character; the Debug property treats '0' as false and any other
        /// character as true.
        /// </summary>
        private char m_debug = '0';

        /// <summary>
        /// Byte capacity of one CREATESTMT row, set by StoreBuildInfo from the catalog; while it is
        /// 0 no source is written.
        /// </summary>
        private int m_textSize;
        private readonly IConnection m_connection;
        /// <summary>
        /// Optional caller connection; when null, each method takes its own metadata connection and
        /// releases it in its finally block.
        /// </summary>
        private IDbConnection m_dbConnection;

		/// <summary>
		/// OptionsAndSource is 3, the OR of 1 and 2; ReadBuildInfo compares with ==, so it acts on
		/// these three values only.
		/// </summary>
		public enum ReadWhat
        {
			Options=1,
			Source=2,
			OptionsAndSource=Options|Source
        }

		#endregion

        #region Constructors

        /// <summary>
        /// Chains to the three-argument constructor, then records a caller-supplied connection that
        /// the methods will not release.
        /// </summary>
        public DBSQLProcedure_ZOS( string schema, string name, IConnection conn, IDbConnection dbConn ) : this (schema,name,conn)
		{
			m_dbConnection = dbConn;
		}

		public DBSQLProcedure_ZOS( string schema, string name, IConnection conn )
        {
            m_connection = conn;
            m_schema = schema;
            m_name = name;
        }
        #endregion

		#region Methods

		/// <summary>
		/// All build fields are cleared first, so a missing row or a skipped part leaves empty
		/// strings and debug '0' rather than values from an earlier read.
		/// </summary>
		public void ReadBuildInfo( char buildStatus, ReadWhat readWhat)
		{
            m_createStmt = String.Empty;
            m_buildDate = String.Empty;
            m_buildTime = String.Empty;
            m_buildOwner = String.Empty;
            m_buildSchema = String.Empty;
            m_buildName = String.Empty;
            m_preCompileOpts = String.Empty;
            m_compileOpts = String.Empty;
            m_preLinkOpts = String.Empty;
            m_linkOpts = String.Empty;
            m_bindOpts = String.Empty;
            m_debug = '0';


            // Uses the supplied connection if there is one, otherwise borrows a metadata
            // connection that this method commits and releases.
            IDbConnection createCon = m_dbConnection ?? m_connection.Db(ConnectionType.StandardMetadata);
            try
            {
                // Order matches the three markers: schema, routine name, build status.
                object[] parms = new object[]{m_schema, m_name, buildStatus};
                if (readWhat == ReadWhat.Source || readWhat == ReadWhat.OptionsAndSource)
                {
                    FastTable srcTable = new FastTable();
                    IFastDataAdapter srcAdapt = m_connection.Adapter(strQuerySrc, parms);
                    srcAdapt.Fill(srcTable);

                    // Appends each row's text in SeqNo order, rebuilding the statement
                    // StoreBuildInfo split into chunks; no rows leaves it empty.
                    foreach (FastRow line in srcTable.Rows)
                    {
                        m_createStmt += line[0].ToString();
                    }
                }
                if (readWhat == ReadWhat.Options || readWhat == ReadWhat.OptionsAndSource)
                {
                    FastTable optTable = new FastTable();
                    IFastDataAdapter optAdapt = m_connection.Adapter(strQueryOpts, parms);
                    optAdapt.Fill(optTable);

                    // Only the first options row is used, and each column is copied only when the
                    // result contains it.
                    if (optTable.Rows.Count > 0)
                    {
                        int columnPos;
                        FastRow corr = optTable.Rows[0];
                        if ((columnPos = optTable.Columns.IndexOf("BUILDDATE")) >= 0)
                        {
                            m_buildDate = corr[columnPos].ToString();
                        }
                        if ((columnPos = optTable.Columns.IndexOf("BUILDTIME")) >= 0)
                        {
                            m_buildTime = corr[columnPos].ToString();
                        }
                        if ((columnPos = optTable.Columns.IndexOf("BUILDOWNER")) >= 0)
                        {
                            m_buildOwner = corr[columnPos].ToString();
                        }
                        if ((columnPos = optTable.Columns.IndexOf("BUILDSCHEMA")) >= 0)
                        {
                            m_buildSchema = corr[columnPos].ToString();
                        }
                        if ((columnPos = optTable.Columns.IndexOf("BUILDNAME")) >= 0)
                        {
                            m_buildName = corr[columnPos].ToString();
                        }
                        if ((columnPos = optTable.Columns.IndexOf("PRECOMPILE_OPTS")) >= 0)
                        {
                            m_preCompileOpts = corr[columnPos].ToString();
                        }
                        if ((columnPos = optTable.Columns.IndexOf("COMPILE_OPTS")) >= 0)
                        {
                            m_compileOpts = corr[columnPos].ToString();
                        }
                        if ((columnPos = optTable.Columns.IndexOf("PRELINK_OPTS")) >= 0)
                        {
                            m_preLinkOpts = corr[columnPos].ToString();
                        }
                        if ((columnPos = optTable.Columns.IndexOf("LINK_OPTS")) >= 0)
                        {
                            m_linkOpts = corr[columnPos].ToString();
                        }
                        if ((columnPos = optTable.Columns.IndexOf("BIND_OPTS")) >= 0)
                        {
                            m_bindOpts = corr[columnPos].ToString();
                        }
                        if ((columnPos = optTable.Columns.IndexOf("DEBUG_MODE")) >= 0)
                        {
                            // Keeps only the first character of the stored value.
                            m_debug = corr[columnPos].ToString()[0];
                        }
                    }
                }
                // The commit here and the release in finally apply only to a connection this
                // method borrowed; a supplied one is left to its owner.
                if (m_dbConnection == null)
                {
                    m_connection.CommitConnection( createCon );
                }
            }
            finally
            {
                if (m_dbConnection == null)
                {
                    m_connection.Release(createCon);
                }
            }
		}

		/// <summary>
		/// Removes the stored source and options of one build status and commits; the first failed
		/// statement rolls back a borrowed connection and rethrows its exception.
		/// </summary>
		public void DeleteBuildInfo( char buildStatus )
        {
            IDbConnection createCon = m_dbConnection ?? m_connection.Db(ConnectionType.StandardMetadata);
            try
            {
                ScriptEngine engine = new ScriptEngine(m_connection, createCon);
                // The two deletes are joined into one script with the connection's statement
                // terminator and a newline, and both receive the same three parameters.
                string strAll = strDeleteSrc + m_connection.StatementTerminator + Environment.NewLine +
                                strDeleteOpts + m_connection.StatementTerminator + Environment.NewLine;

                object[] parms = new object[]{m_schema, m_name, buildStatus};
                var results = engine.ExecuteScript(strAll, parms);
                // Results are checked in order; the first one carrying an exception ends the
                // method.
                foreach (CommandResult res in results)
                {
                    if (res.Exception != null)
                    {
                        if (m_dbConnection == null)
                        {
                            m_connection.RollbackConnection(createCon);
                        }
                        throw res.Exception;
                    }
                }
                if (m_dbConnection == null)
                {
                    m_connection.CommitConnection(createCon);
                }
            }
            finally
            {
                if (m_dbConnection == null)
                {
                    m_connection.Release(createCon);
                }
            }
        }

		/// <summary>
		/// Stamps BuildDate and BuildTime with the server's current date and time; if no row comes
		/// back they keep their values, and since nothing is written no commit is made.
		/// </summary>
		public void SetDateTime( )
		{
            IDbConnection createCon = m_dbConnection ?? m_connection.Db(ConnectionType.StandardMetadata);
            try
            {
                FastTable datesTable = new FastTable();
                IFastDataAdapter dateAdapt = m_connection.Adapter(createCon, strDateTimeStmt);
                dateAdapt.Fill(datesTable);

                if (datesTable.Rows.Count > 0)
                {
                    m_buildDate = datesTable.Rows[0]["CURRENTDATE"].ToString();
                    m_buildTime = datesTable.Rows[0]["CURRENTTIME"].ToString();
                }
            }
            finally
            {
                if (m_dbConnection == null)
                {
                    m_connection.Release(createCon);
                }
            }
        }

		/// <summary>
		/// Replaces the stored build for one status: reads date, time and column length, deletes
		/// old source and options rows, writes the statement in numbered chunks, writes one options
		/// row, then commits.
		/// </summary>
		public void StoreBuildInfo( char buildStatus  )
		{
            IDbConnection createCon = m_dbConnection ?? m_connection.Db(ConnectionType.StandardMetadata);
            try
            {
                // set the build date & time if not already set.
                FastTable coldataTable = new FastTable();
                IFastDataAdapter coldataAdapt = m_connection.Adapter(createCon, strPreInsertStmt);
                coldataAdapt.Fill(coldataTable);

                // With no row, date and time stay as they are and m_textSize keeps its earlier
                // value, 0 on a new object, so nothing is deleted or inserted.
                if (coldataTable.Rows.Count > 0)
                {
                    // A date and time already present, e.g. from SetDateTime or ReadBuildInfo, are
                    // kept; if either is missing, both are taken from the server.
                    if (String.IsNullOrEmpty(m_buildDate) || String.IsNullOrEmpty(m_buildTime))
                    {
                        m_buildDate = coldataTable.Rows[0]["CURRENTDATE"].ToString();
                        m_buildTime = coldataTable.Rows[0]["CURRENTTIME"].ToString();
                    }
					// The LENGTH value arrives as a DB2Int16 and is unwrapped to Int16 before
					// widening to int.
					m_textSize = (Int16)(DB2Int16)coldataTable.Rows[0]["LENGTH"];
                }

                // An empty statement skips the deletes and inserts entirely, leaving earlier rows
                // for this status in place.
                if (m_textSize > 0 && m_createStmt.Length > 0)
                {
                    ScriptEngine engine = new ScriptEngine(m_connection, createCon);

                    //  First delete everything we are to write.
                    string strAll  = strDeleteSrc + m_connection.StatementTerminator + Environment.NewLine +
                                     strDeleteOpts + m_connection.StatementTerminator + Environment.NewLine;

                    object[] parms = new object[]{m_schema, m_name, buildStatus};
                    // Without removing old rows first, a shorter new statement would leave
                    // higher-SeqNo rows behind and ReadBuildInfo would append them to the new
                    // text.
                    var results = engine.ExecuteScript(strAll, parms);
                    foreach (CommandResult res in results)
                    {
                        if (res.Exception != null)
                        {
                            if (m_dbConnection == null)
                            {
                                m_connection.RollbackConnection(createCon);
                            }
                            throw res.Exception;
                        }
                    }

                    // seqNo counts stored chunks from 1; offset is the index of the first
                    // character not yet stored.
                    Int32 seqNo = 0;
                    int offset = 0;
                    var textLength = m_createStmt.Length;
                    // byteBuf only receives the encoded bytes so Convert can report how many
                    // characters fit into m_textSize bytes; the stored text is cut from the
                    // original string.
                    var byteBuf = new byte[m_textSize];
                    bool bEnd = false;
                    object[] parmSource = new object[]{m_schema, m_name, m_buildDate, m_buildTime, buildStatus, seqNo, String.Empty};
                    var utf8Encoder = Encoding.UTF8.GetEncoder();
                    var textBuf = m_createStmt.ToCharArray();
                    while (!bEnd)
                    {
                        int charNum, byteNum;

                        // Converts as many characters as fit in m_textSize UTF-8 bytes and sets
                        // bEnd once the input is consumed; with a size of 100 and a 250-character
                        // ASCII statement, passes take 100, 100 and 50 characters as SeqNo 1, 2
                        // and 3, while multi-byte characters shrink each chunk.
                        utf8Encoder.Convert(textBuf, offset, textLength - offset, byteBuf, 0, m_textSize, false, out charNum, out byteNum, out bEnd);

                        // The shared parameter array is updated in place for each insert: index 5
                        // is the SeqNo, index 6 the chunk text.
                        parmSource[5] = ++seqNo;
                        parmSource[6] = m_createStmt.Substring(offset,charNum);

                        // A failed insert rolls back a borrowed connection and rethrows before the
                        // commit below, so this method never commits a partial source.
                        CommandResult result = engine.ExecuteStatement(strInsertSrc, parmSource);
                        if (result.Exception != null)
                        {
                            if (m_dbConnection == null)
                            {
                                m_connection.RollbackConnection(createCon);
                            }
                            throw result.Exception;
                        }

                        offset += charNum;
                    }
                    // The options row takes the same schema, name and status as the source rows,
                    // so one ReadBuildInfo call finds both.
                    parms = new object[] { m_schema, m_name, m_buildDate, m_buildTime, buildStatus, m_buildSchema, m_buildName, m_buildOwner, m_preCompileOpts, m_compileOpts, m_preLinkOpts, m_linkOpts, m_bindOpts, m_debug };

                    CommandResult optionResult = engine.ExecuteStatement(strInsertOpts, parms);
                    if (optionResult.Exception != null)
                    {
                        if (m_dbConnection == null)
                        {
                            m_connection.RollbackConnection(createCon);
                        }
                        throw optionResult.Exception;
                    }
                }
                m_connection.CommitConnection(createCon);
            }
            finally
            {
                if (m_dbConnection == null)
                {
                    m_connection.Release(createCon);
                }
            }
		}
		#endregion

		#region Properties

        /// <summary>
        /// Setting this after construction sends later calls to that connection, which they then do
        /// not release.
        /// </summary>
        public System.Data.IDbConnection DBConnection
        {
            get { return m_dbConnection; }
            set { m_dbConnection = value; }
        }
        

        public string Schema
        {
            get { return m_schema; }
            set { m_schema = value; }
        }

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// Written by StoreBuildInfo only when non-empty, and rebuilt from the stored chunks by
        /// ReadBuildInfo.
        /// </summary>
        public string CreateStatement
        {
            get { return m_createStmt; }
            set { m_createStmt = value; }
        }

        public string PreCompileOptions
        {
            get { return m_preCompileOpts; }
            set { m_preCompileOpts = value; }
        }

        public string BuildDate
        {
            get { return m_buildDate; }
            set { m_buildDate = value; }
        }

        public string BuildTime
        {
            get { return m_buildTime; }
            set { m_buildTime = value; }
        }

        public string BuildOwner
        {
            get { return m_buildOwner; }
            set { m_buildOwner = value; }
        }

        public string BuildSchema
        {
            get { return m_buildSchema; }
            set { m_buildSchema = value; }
        }

        public string BuildName
        {
            get { return m_buildName; }
            set { m_buildName = value; }
        }

        public string CompileOptions
        {
            get { return m_compileOpts; }
            set { m_compileOpts = value; }
        }

        public string PreLinkOptions
        {
            get { return m_preLinkOpts; }
            set { m_preLinkOpts = value; }
        }

        public string LinkOptions
        {
            get { return m_linkOpts; }
            set { m_linkOpts = value; }
        }

        public string BindOptions
        {
            get { return m_bindOpts; }
            set { m_bindOpts = value; }
        }
        /// <summary>
        /// Maps the stored character: false for '0', true for anything else; setting writes '1' or
        /// '0'.
        /// </summary>
        public Boolean Debug
        {
            get  { return m_debug!='0' ? true : false ; }

            set  { m_debug = value ? '1' : '0';}
        }


		#endregion

}
}
