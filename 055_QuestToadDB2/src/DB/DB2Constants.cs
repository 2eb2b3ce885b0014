namespace Quest.Toad.DB2.DB
{
    /// <summary>
    /// Catalog codes and server names the catalog queries compare with: the connection types
    /// (DB2, DB2ZOS), first versions of the catalog queries, and the codes SYSCAT.TRIGGERS uses
    /// for VALID, TRIGTIME, TRIGEVENT, GRANULARITY and SECURE.
    /// </summary>
    public static class DB2Constants
    {
        public const string DTYPE_DB2 = "DB2";
        public const string DTYPE_DB2ZOS = "DB2ZOS";

        public const string VERSION_8 = "8.0";
        public const string VERSION_8_1 = "8.1";
        public const string VERSION_10_0 = "10.0";

        /// <summary>VALID: Y valid, N invalid, X inoperative.</summary>
        public const string V_VALID = "Y";
        public const string V_INVALID = "N";
        public const string V_INOPERATIVE = "X";

        /// <summary>TRIGTIME: B before, A after, I instead of.</summary>
        public const string TD_BEFORE = "B";
        public const string TD_AFTER = "A";
        public const string TD_INSTEAD = "I";

        /// <summary>TRIGEVENT: I insert, U update, D delete, M multiple events.</summary>
        public const string TE_INSERT = "I";
        public const string TE_UPDATE = "U";
        public const string TE_DELETE = "D";
        public const string TE_MULTIPLE = "M";

        /// <summary>GRANULARITY: S for each statement, R for each row.</summary>
        public const string GR_STATEMENT = "S";
        public const string GR_ROW = "R";

        /// <summary>SECURE: Y secured, N not secured.</summary>
        public const string SE_YES = "Y";
        public const string SE_NO = "N";

        /// <summary>The trigger body's language as the trigger lists show it (PL/SQL bodies are compiled from PL/SQL).</summary>
        public const string TYPE_SQL = "SQL";
        public const string TYPE_PLSQL = "PL/SQL";
    }
}
