// Replacement for the SQL parser library QP5 (not served): only the members the parts call.
namespace Quest.QP5
{
    public enum Language : uint { Plain = 0, SQL, DB2, UDB_DB2, SQLDB2, SQLZOS, DB2LUW, DB2ZOS, UDB, SQL_DB2,
        // ODBC/PostgreSQL/MySQL parts:
        Oracle, Impala, JetSQL, Netezza, PostgreSQL, SqlServer, TextCsv, MySQL,
        // Teradata part:
        Teradata,
        LANG_USER_EXPRESSION = 19,
        LANG_USER_INFOCENTER_IR_EXPRESSION = 20,
        SqlDb2 = SQLDB2,
        SqlIds = 21,
        PlSQL_DB2 = 22,
        SqlPl = 23,
        SQLDB2_LUW_V9 = 24,
        SQLDB2_V9_0_UDBDB2 = 25,
        ISERIES = 26,
        TSQL = 27,
        SQLCompareDB2 = 28,
        Db2zOs = DB2ZOS,
        Db2LuW = DB2LUW,
        // DorleRia DB2 scripter (047):
        UDBDB2 = DB2LUW,
        ZOSDB2 = DB2ZOS,
        // SAP parts:
        SAP_IQ = 40, SAP_ASE = 41, SAP_HANA = 42,
        // Oracle part (052):
        ORACLE = Oracle, JDWP = 50, LANG_PLSQL = Oracle,
        // hub client part (019):
        Informix7, Generic, FastAntlr,
        // SAP ASE/SA part (010):
        Anywhere9, Sybase,
        // DB2 part (055):
        DB2UDB = UDB_DB2, IBM_DB2 = DB2, PlSql = PlSQL_DB2, QP_DB2 = DB2, lngLUW = DB2LUW, sqlDB2UDB = SQLDB2_LUW_V9, sqlDB2ZOS = SQLZOS
    }
    public enum ParseInfoVersion { None = 0, V2010, V11_4, Version_3_2, DB2_V9_7, Current, Version_3_1_2,
        // Teradata part:
        Version2,
        V32 = 8,
        V10_5 = 9,
        Db2v101 = 10,
        DB2_V11 = 11,
        LUW_97_FP5 = 12,
        VersionMin20 = 13,
        // PostgreSQL part:
        HARDCODE_TABLEREF_LIST = 14,
        // SAP parts:
        Version2010SP02 = 15,
        // Oracle part (052):
        NEW = Current, PARSEINFO_BLOCK = 30,
        // hub client part (019):
        QPro11_12,
        // SAP ASE/SA part (010):
        Edition2007R3p1,
        // DB2 part (055):
        ExtendedV3 = 40, PARSEINFO_VERSION_LATEST = Current, Ver32 = V32, Version1 = 41, Version5_4 = 42,
        // names the DB2 plug-in uses
        DBMS,
    }
    public enum LanguageExtensions { None = 0, DB2_V9_7, ParseTable, Ext_SQLPL_7,
        // ODBC/PostgreSQL parts:
        PIVOT, Placeholders, PostgreSQL_Native, TableQuestionMarkColumn,
        // Teradata part:
        Teradata,
        Db2Luw = 9,
        OraEmbPlSql = 10,
        // SAP parts (flags combined with |):
        SystemHelpFunctions = 0x100, IQ = 0x200, InboundQ = 0x400, ExportQ = 0x800, SQLAnywhere = 0x1000, ToadExtensions = 0x2000,
        // Oracle part (052):
        LANGX_COMMANDLINE = 0x10000, QPO = 0x20000,
        // hub client part (019):
        DotDot = 0x1000000, MySQL5 = 0x2000000, LooseKeywordCheck = 0x4000000,
        // SAP ASE/SA part (010):
        ExtraSpecialCharacters, TOADMain,
        // DB2 part (055):
        DBMS = 0x10000000, LANGUAGE_EXTENSION_TRIGGER = 0x20000000, ObjectNames = 0x40000000, PlSqlOra11g = 0x100000, Scripting = 0x200000, Toad = 0x400000, UseFSPPkg = 0x800000
    }
    public enum Severity { Info = 0, Warning, Error }
    public enum ChunkTypes
    {
        Unknown = 0,
        Text = 1,
        Comment = 2,
        COMMENT = 3,
        COMMENT_BLOCK = 4,
        COMMENT_LINE = 5,
        DashComment = 6,
        BEGINNING_TOKEN = 7,
        CreateTable = 10, CREATE_TABLE_STATEMENT = CreateTable,
        AlterTable = 11,
        CreateTablespace = 12,
        CreateIndex = 13,
        CreateView = 14,
        CreateStructType = 15,
        CreateComment = 16, CommentOn = CreateComment,
        // A SET SCHEMA/SQLID/PATH statement: the DDL loader calls it Set, the script shrinker ConnectionContext.
        ConnectionContext = 17, Set = ConnectionContext,
        CreateTrigger = 18,
        CreateSchema = 19,
        CreateAlias = 20, AliasClause = CreateAlias,
        CreateProcedure = 21, ChunkCreateProcedureBody = CreateProcedure,
        CreateFunction = 22, ChunkCreateFunctionBody = CreateFunction,
        CHUNK_TABLE = 100, CHUNK_TABLE_HIERARCHY, CHUNK_FUNCTION, CHUNK_FUNCTION_CREATE, CHUNK_VIEW, CHUNK_INDEX, CHUNK_ALTER_TABLE,
        CHUNK_TABLESPACE, CHUNK_COMMENT, CHUNK_SET, CHUNK_TRIGGER, CHUNK_SCHEMA, CHUNK_ALIAS, CHUNK_PROCEDURE, CHUNK_TYPE, CHUNK_OTHER,
        // ODBC/PostgreSQL/MySQL parts:
        Command = 200, Select, Insert, Update, Delete, Empty, Blank, CREATE_BODY, CREATE_STATEMENT,
        // Teradata part:
        ExecuteCommand,
        // SAP HANA part:
        Create = 300, DML, ProcCall, DML_WHOLE_SELECT,
        // Oracle part (052):
        Constraint = 400, Function, Merge, Procedure, WithQueryExpression,
        // hub client part (019):
        Select_statement = 500, Describe, Begin,
        // SAP ASE/SA part (010):
        AlterFunction, CreateProc, Create_Procedure, DECLARE, DECLAREBLOCK, PCALL,
        // DB2 part (055):
        ALTER_TABLE = 4000, CP_CALL_STATEMENT, CREATE_INDEX, CREATE_TABLE, CallStatement, CreateDatabase, CreatePackageBody, CreatePackageSpec,
        FullSelect, OpenIngresCommandChunk, RunStatement, SelectStatement, SemiColon, Whitespace, htcBlock, htcInstruction, htcSQLChunk,
        htcSQLCREATE_ALIAS, htcSQLCREATE_AUXILIARY_TABLE, htcSQLCREATE_BUFFERPOOL, htcSQLCREATE_CONSTRAINT, htcSQLCREATE_FUNCTION,
        htcSQLCREATE_HIERARCHY, htcSQLCREATE_INDEX, htcSQLCREATE_METHOD_BODY, htcSQLCREATE_PROCEDURE, htcSQLCREATE_SEQUENCE,
        htcSQLCREATE_TABLE, htcSQLCREATE_TABLESPACE, htcSQLCREATE_TRIGGER, htcSQLCREATE_VIEW, htcSQLEXPLICITCREATEMETHOD, htcSQLMETHODSPEC
    }
}
