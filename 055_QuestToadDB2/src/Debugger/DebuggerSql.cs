/*
 * Defines named SQL statements and stored-procedure calls for DB2 debugger sessions, and fills in
 * their text for each platform and server version. Each public static Sql field is built when the
 * class is first used. Init then calls Add on the fields with three values: a statement or
 * procedure name, a platform key ("DB2" or "DB2ZOS") and a version string. Init is what gives
 * these fields their text. A repeat call returns at once because IsFenced already holds versions.
 */
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Parse;

namespace Quest.Toad.DB2.Debugger
{
    public class DebuggerSql
    {
        /// <summary>
        /// Each field pairs its owning type with a lookup name and a description. The lookup name
        /// need not match the field name: IsFenced uses "IsFencedProcedure" and DebuggerLevel uses
        /// "GetLevel".
        /// </summary>
        public static readonly Sql IsFenced = new Sql( typeof(DebuggerSql), "IsFencedProcedure", "Determine if procedure is fenced" );
        public static readonly Sql SetCompilemode = new Sql( typeof(DebuggerSql), "SetCompilemode", "Set compile mode for connection" );
        public static readonly Sql DebuggerLevel = new Sql( typeof(DebuggerSql), "GetLevel", "Get level for debug session" );
        public static readonly Sql InitSession = new Sql( typeof(DebuggerSql), "InitSession", "Initialize session for router" );
        public static readonly Sql SetSession = new Sql( typeof(DebuggerSql), "SetSession", "Set session for target connection for trusted procedure" );
        public static readonly Sql PutCommand = new Sql( typeof(DebuggerSql), "PutCommand", "Put commands to router" );
        public static readonly Sql GetReport = new Sql( typeof(DebuggerSql), "GetReport", "Get report from router" );
        public static readonly Sql TermSession = new Sql( typeof(DebuggerSql), "TermSession", "Terminate target session" );
        public static readonly Sql ClearSession = new Sql( typeof(DebuggerSql), "ClearSession", "Clear target session resources for trusted procedure" );
        public static readonly Sql SetSessionFenced = new Sql( typeof(DebuggerSql), "SetSessionFenced", "Set session for target connection for untrusted procedure" );
        public static readonly Sql ClearSessionFenced = new Sql( typeof(DebuggerSql), "ClearSessionFenced", "Clear target session resources for untrusted procedure" );
        public static readonly Sql Values = new Sql( typeof(DebuggerSql), "Values", "Query connection for current values of special registers" );
        public static readonly Sql IsInstalled = new Sql( typeof(DebuggerSql), "IsInstalled", "Query connection for Z/OS debug procedure installation" );
        public static readonly Sql LookupSessionManager = new Sql( typeof(DebuggerSql), "LookupSessionManager", "Lookup Session Manager" );

        /// <summary>
        /// These three fields and PutRequest get text only in the DB2 8.2.14 and DB2ZOS blocks of
        /// Init, so Init gives them no entry for older versions.
        /// </summary>
        public static readonly Sql RunSessionManager = new Sql( typeof(DebuggerSql), "RunSessionManager", "Run Session Manager" );
        public static readonly Sql EndSessionManager = new Sql( typeof(DebuggerSql), "EndSessionManager", "End Session Manager" );
        public static readonly Sql PingSessionManager = new Sql( typeof(DebuggerSql), "PingSessionManager", "Ping Session Manager" );
        public static readonly Sql PutRequest = new Sql( typeof(DebuggerSql), "PutRequest", "Put requests to router" );

        public static void Init()
        {
            // IsFenced is the first field Init fills, so a non-empty Versions list means an
            // earlier call got at least that far. Returning here keeps a second call from adding
            // every entry again.
            if ( IsFenced.Versions.Count > 0 )
            {
                return;
            }

            // The 7.2 entries name routines in "library!entry" form. The trusted calls use
            // db2psmdr, while the fenced variants below use db2psmds.
            IsFenced.Add( "SELECT Fenced FROM SYSCAT.PROCEDURES WHERE ProcSchema = ? AND SpecificName = ?", "DB2", "7.2" );
            // The {0} format item makes this a template rather than complete SQL. It is registered
            // at version 0.0, below every other version string in Init.
            Values.Add( "VALUES {0}", "DB2", "0.0" );
            SetCompilemode.Add( "db2udp!compile_for_debug", "DB2", "7.2" );
            InitSession.Add( "db2psmdr!psmd_Initialize", "DB2", "7.2" );
            SetSession.Add( "db2psmdr!psmd_SetSessionId", "DB2", "7.2" );
            PutCommand.Add( "db2psmdr!psmd_Command", "DB2", "7.2" );
            GetReport.Add( "db2psmdr!psmd_GetStatus", "DB2", "7.2" );
            TermSession.Add( "db2psmdr!psmd_Terminate", "DB2", "7.2" );
            ClearSession.Add( "db2psmdr!psmd_CleanupSession", "DB2", "7.2" );
            DebuggerLevel.Add( "db2psmdr!psmd_DebuggerLevel", "DB2", "7.2" );
            SetSessionFenced.Add( "db2psmds!psmd_SetSessionId", "DB2", "7.2" );
            ClearSessionFenced.Add( "db2psmds!psmd_CleanupSession", "DB2", "7.2" );

            SetCompilemode.Add( "SYSPROC.PSMD_SET_COMPILEMODE", "DB2", "8.2" );
            InitSession.Add( "SYSPROC.PSMD_INIT_SESSION", "DB2", "8.2" );
            SetSession.Add( "SYSPROC.PSMD_SET_SESSION", "DB2", "8.2" );
            PutCommand.Add( "SYSPROC.PSMD_PUT_COMMAND", "DB2", "8.2" );
            GetReport.Add( "SYSPROC.PSMD_GET_REPORT", "DB2", "8.2" );
            TermSession.Add( "SYSPROC.PSMD_TERM_SESSION", "DB2", "8.2" );
            ClearSession.Add( "SYSPROC.PSMD_CLEAR_SESSION", "DB2", "8.2" );
            DebuggerLevel.Add( "SYSPROC.PSMD_GET_LEVEL", "DB2", "8.2" );
            // From 8.2 on, the fenced and trusted session calls name the same SYSPROC procedures,
            // so the two differ in routine name only at 7.2.
            SetSessionFenced.Add( "SYSPROC.PSMD_SET_SESSION", "DB2", "8.2" );
            ClearSessionFenced.Add( "SYSPROC.PSMD_CLEAR_SESSION", "DB2", "8.2" );

            // On DB2ZOS the fenced check reads SYSIBM.SYSROUTINES instead of SYSCAT.PROCEDURES,
            // and ROUTINETYPE = 'P' limits the rows to procedures. Both forms take the schema and
            // the specific name as two positional parameters.
            IsFenced.Add( "SELECT Fenced FROM SYSIBM.SYSROUTINES WHERE SCHEMA = ? AND SpecificName = ? AND ROUTINETYPE = 'P'", "DB2ZOS", "8.1" );
            // The 8.2.14 block registers no SetSession, ClearSession, DebuggerLevel or fenced
            // entries, and it repeats the 8.2 compile-mode procedure.
            SetCompilemode.Add( "SYSPROC.PSMD_SET_COMPILEMODE", "DB2", "8.2.14" );
            InitSession.Add( "SYSPROC.DBG_InitializeClient", "DB2", "8.2.14" );
            PutCommand.Add( "SYSPROC.DBG_SendClientCommands", "DB2", "8.2.14" );
            PutRequest.Add( "SYSPROC.DBG_SendClientRequests", "DB2", "8.2.14" );
            GetReport.Add( "SYSPROC.DBG_RecvClientReports", "DB2", "8.2.14" );
            TermSession.Add( "SYSPROC.DBG_TerminateClient", "DB2", "8.2.14" );
            LookupSessionManager.Add( "SYSPROC.DBG_LookupSessionManager", "DB2", "8.2.14" );
            RunSessionManager.Add( "SYSPROC.DBG_RunSessionManager", "DB2", "8.2.14" );
            EndSessionManager.Add( "SYSPROC.DBG_EndSessionManager", "DB2", "8.2.14" );
            PingSessionManager.Add( "SYSPROC.DBG_PingSessionManager", "DB2", "8.2.14" );

            // On DB2ZOS the compile mode is a single DSNTPSMP call with REBUILD_DEBUG in its text.
            // This block has no RunSessionManager entry; that entry is added only at 9.0.0.
            SetCompilemode.Add( "SYSPROC.DSNTPSMP(REBUILD_DEBUG)", "DB2ZOS", "8.1.0" );
            InitSession.Add( "SYSPROC.DBG_InitializeClient", "DB2ZOS", "8.1.0" );
            PutCommand.Add( "SYSPROC.DBG_SendClientCommands", "DB2ZOS", "8.1.0" );
            PutRequest.Add( "SYSPROC.DBG_SendClientRequests", "DB2ZOS", "8.1.0" );
            GetReport.Add( "SYSPROC.DBG_RecvClientReports", "DB2ZOS", "8.1.0" );
            TermSession.Add( "SYSPROC.DBG_TerminateClient", "DB2ZOS", "8.1.0" );
            LookupSessionManager.Add( "SYSPROC.DBG_LookupSessionManager", "DB2ZOS", "8.1.0" );
            EndSessionManager.Add( "SYSPROC.DBG_EndSessionManager", "DB2ZOS", "8.1.0" );
            PingSessionManager.Add( "SYSPROC.DBG_PingSessionManager", "DB2ZOS", "8.1.0" );

            // Counts the SYSPROC routines whose names start with DBG, the prefix shared by the
            // DBG_ procedures registered above.
            IsInstalled.Add( "SELECT COUNT(*) FROM SYSIBM.SYSROUTINES WHERE SCHEMA = 'SYSPROC' AND NAME LIKE 'DBG%'", "DB2ZOS", "9.0" );
            RunSessionManager.Add( "SYSPROC.DBG_RunSessionManager", "DB2ZOS", "9.0.0" );
        }
    }
}
