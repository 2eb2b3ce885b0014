/*
 * Defines the enums this model uses for DB2 type casting results, synchronization message ids,
 * bind and session options, data collection levels, encodings, isolation levels and permission
 * kinds. Several enums declare alias members that share another member's value, so two names can
 * denote one number, and Enum.ToString may return either name. DB2SyncMsgId groups ids by
 * hundreds: warnings from 100, errors from 200 and restrictions from 300, each formed as a base
 * member plus an offset.
 */
using System;
using System.Collections.Generic;
using Quest.Toad.GlobalizedProperties;

namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>
    /// Values do not follow declaration order: Unknown is -1 and Forbidden is 5, so the zero
    /// default is CanNotCast.
    /// </summary>
    public enum DB2TypeCastingInd
    {
        CanNotCast = 0,
        Implicitly = 1,
        DependsOnParameters = 2,//will be Implicitly
        Explicitly = 3,
        ExplicitlyForUnicodeDBs = 4,
        Unknown = -1,
        Forbidden = 5,
        NO = 6,
    }
    /// <summary>
    /// Each id is its group base plus an offset; for example, Object_Invalid is WarningMsg + 6 =
    /// 106 and Column_CanNotCastDatatype is ErrorMsg + 2 = 202, so every id in a group shares its
    /// hundreds digit.
    /// </summary>
    public enum DB2SyncMsgId
    {
        AttentionMsg = 0,
        WarningMsg = 100,
        RefToOtherSchema = WarningMsg + 1,
        RefByOtherSchema = WarningMsg + 2,
        Column_CastOnlyForUnicodeDatabases = WarningMsg + 3,
        UDT_CastingCanCauseErrors = WarningMsg + 4,
        UDT_CastingCanCauseErrorsForNonunicodeDBs = WarningMsg + 5,
        Object_Invalid = WarningMsg + 6,
        Package_PathNotSpecified = WarningMsg + 7,
        NonNullColumnWithoutDefault = WarningMsg + 8,
        PartitioningIsNotSupported = WarningMsg + 9,
        PageSizeOfTableSpaceWillBeChange = WarningMsg + 10,
        DatabasePartNumNotContain = WarningMsg + 11,
        TablespacePathAreNotCompared = WarningMsg + 12,
        Table_WillBeDropped = WarningMsg + 13,
        SpacesIgnoredBecauseOfSameServer = WarningMsg + 14,
        /// <summary>
        /// The warning range ends at 115, well below ErrorMsg at 200.
        /// </summary>
        ImplicitTsCannotBeRecreated = WarningMsg + 15,
        ErrorMsg = 200,
        Type_CanNotCreate_SchemaNameTooLong = ErrorMsg + 1,
        Column_CanNotCastDatatype = ErrorMsg + 2,
        Tablespace_NotExistsInSource = ErrorMsg + 3,
        DatabaseSet_NotExistsInSource = ErrorMsg + 4,
        RemoteServer_NotExistsInSource = ErrorMsg + 5,
        Table_RestrictOnDrop_CannotSync = ErrorMsg + 6,
        Procedure_SQLBodyNotFound = ErrorMsg + 7,
        NativeSQLRestriction =ErrorMsg + 8,
        SourcedProcedureRestriction = ErrorMsg + 9,
        /// <summary>
        /// The error range ends at 210, below RestrictionMsg at 300.
        /// </summary>
        PLSQLRestriction=ErrorMsg + 10,
        RestrictionMsg = 300,
        Object_WillBeRecreated = RestrictionMsg + 1,
        /// <summary>
        /// Restriction ids run to 302; AttentionMsg at 0 stands alone outside the hundreds groups.
        /// </summary>
        Tablespace_WillBeSelfCreated = RestrictionMsg + 2,
    }
    //EXPLAIN_NO, EXPLAIN_YES, EXPLAIN_ONLY
    public enum ExplainInd
    {
        NO = 0,
        YES = 1,
        ONLY = 2,
    }
    //BIND_IMMEDWRITE_
    public enum ImmedWriteInd
    {
        /// <summary>
        /// Blank is the zero default, distinct from both NO (1) and NOT_SPECIFIED (5).
        /// </summary>
        Blank = 0,
        NO = 1,
        YES = 2,
        INHERITFROMPLAN = 3,
        PH1 = 4,
        NOT_SPECIFIED = 5,
    }
    /// <summary>
    /// Concurrent Access Resolution to decide what will happen if a statement encounters an uncommitted transaction or a cursor stability 
    /// uncommitted read (cursor with the WITH CS clause). This setting allows you to define whether or not the DB2 Engine will skip the locked rows or 
    /// wait for the lock to be released.
    /// </summary>
    public enum ConcurrentAccessResolutionInd
    {
        /// <summary>
        /// Undefined is the zero default, so an unset field holds neither resolution.
        /// </summary>
        Undefined = 0,
        USE_CURRENTLY_COMMITED = 1,
        WAIT_FOR_OUTCOME = 2,
    }
    public enum Rounding
    {
        /// <summary>
        /// CEILING is the zero default; NULL (7) is an ordinary member, not a C# null.
        /// </summary>
        CEILING = 0,
        DOWN = 1,
        FLOOR = 2,
        HALF_DOWN = 3,
        HALF_EVEN = 4,
        HALF_UP = 5,
        UP = 6,
        NULL = 7,
    }
    public enum ApplicationCompatibilityInd
    {
        Undefined = 0,
        V10R1 = 1,
        V11R1 = 2
    }
    public enum ArraySubTypeInd
    {
        /// <summary>
        /// Array is the zero default; AssociativeArray is 1.
        /// </summary>
        Array = 0,
        AssociativeArray = 1,
    }
    public enum ConnectionAttrib
    {
        ADDRESS = 0,
        APPLNAME = 1,
        SYSTEM_USER = 2,
        SESSION_USER = 3,
        /// <summary>
        /// Members 4 to 9 have display names that keep some underscores and turn one into a space;
        /// for example, SESSION_USER_GROUP shows as SESSION_USER GROUP.
        /// </summary>
        [GlobalizedName("SESSION_USER GROUP")]
        SESSION_USER_GROUP = 4,
        [GlobalizedName("SESSION_USER ROLE")]
        SESSION_USER_ROLE = 5,
        [GlobalizedName("CURRENT CLIENT_USERID")]
        CURRENT_CLIENT_USERID = 6,
        [GlobalizedName("CURRENT CLIENT_APPLNAME")]
        CURRENT_CLIENT_APPLNAME = 7,
        [GlobalizedName("CURRENT CLIENT_WRKSTNNAME")]
        CURRENT_CLIENT_WRKSTNNAME = 8,
        [GlobalizedName("CURRENT CLIENT_ACCTNG")]
        CURRENT_CLIENT_ACCTNG = 9
    }
    /// <summary>
    /// Values do not follow detail order: WODetails is 3, after WithDetails (1) and
    /// WithDetailsAndValues (2).
    /// </summary>
    public enum indCollectData
    {
        None = 0,
        [GlobalizedName("With Details")]
        WithDetails = 1,
        [GlobalizedName("With Details and Values")]
        WithDetailsAndValues = 2,
        [GlobalizedName("Without Details")]
        WODetails = 3,
        [GlobalizedName("With Details and Section")]
        WithDetailsAndSection = 4,
        [GlobalizedName("With Details, Section and Values")]
        WithDetailsSectionAndValues = 5,
    }
    public enum indCollectUOWData
    {
        None = 0,
        Base = 1,
        [GlobalizedName("Package List")]
        PackageList = 2
    }
    /// <summary>
    /// EstimatedBase is 3, after Base and Extended, rather than sitting next to Base.
    /// </summary>
    public enum indCollectAggActivityData
    {
        None = 0,
        Base = 1,
        Extended = 2,
        EstimatedBase = 3,
    }
    public enum indCollectLockTimeoutData
    {
        None = 0,
        [GlobalizedName("Without History")]
        WithoutHistory = 1,
        [GlobalizedName("With History")]
        WithHistory = 2,
        [GlobalizedName("With History and Values")]
        WithHistoryAndValues = 3,
    }
    /// <summary>
    /// NOT_SPECIFIED is an alias of Undefined, so both are 0.
    /// </summary>
    public enum DynamicRulesInd
    {
        Undefined = 0,
        RUN = 1,
        BIND = 2,
        INVOKERUN = 3,
        DEFINERUN = 4,
        INVOKEBIND = 5,
        DEFINEBIND = 6,
        NOT_SPECIFIED = Undefined,
    }
    /// <summary>
    /// Members refer to later ones, which C# allows as long as there is no cycle. Unknown resolves
    /// through Undefined and NONE to None, so None, NONE, Unknown, Undefined and NOT_SPECIFIED all
    /// equal 0. Unicode, Ascii and Ebcdic equal UNICODE 3, ASCII 2 and EBCDIC 1.
    /// </summary>
    public enum DB2EncodingInd
    {
        [GlobalizedName("")]
        None = 0,
        EBCDIC = 1,
        ASCII = 2,
        UNICODE = 3,
        NONE = None,
        Unicode = UNICODE,
        Ascii = ASCII,
        Ebcdic = EBCDIC,
        Unknown = Undefined,
        Undefined = NONE,
        NOT_SPECIFIED = Undefined,
    }
    public enum GetAccelArchiveInd
    {
        Undefined = 0,
        No = 1,
        Yes = 2,
    }
    /// <summary>
    /// GRANT through GRANT_ROLE take 1 to 4 implicitly, so RevokeAll's explicit 5 follows without a
    /// gap.
    /// </summary>
    public enum GrantInd
    {
        Undefined = 0,
        GRANT,
        GRANT_GROUP,
        GRANT_USER,
        GRANT_ROLE,
        RevokeAll = 5,
    }
    /// <summary>
    /// RR to NC take 1 to 5, and NOT_SPECIFIED aliases Undefined at 0.
    /// </summary>
    public enum IsolationInd
    {
        Undefined = 0,
        RR = 1,
        RS = 2,
        CS = 3,
        UR = 4,
        NC = 5,
        NOT_SPECIFIED = Undefined,
    }
    public enum ConcentrateStatementsInd
    {
        Undefined = 0,
        Off = 1,
        WithLiterals = 2,
    }
    public enum ReoptVarInd
    {
        /// <summary>
        /// NONE is the zero default; NULL (4) is an ordinary member.
        /// </summary>
        NONE = 0,
        ALWAYS = 1,
        ONCE = 2,
        AUTO = 3,
        NULL = 4,
    }
    public enum ResolveInd
    {
        ANY = 0,
        CONSERVATIVE = 1
    }
    public enum BINDMessageFlagInd
    {
        /// <summary>
        /// I, W, E and C take 1 to 4, and NOT_SPECIFIED aliases Undefined at 0.
        /// </summary>
        Undefined = 0,
        I = 1,
        W = 2,
        E = 3,
        C = 4,
        NOT_SPECIFIED = Undefined,
    }
    /// <summary>
    /// The enum is backed by byte, so every value must fit in 0 to 255; the highest used is 92.
    /// </summary>
    public enum DB2PermissionType : byte
    {
        None = 0,

        #region L CL
        SELECT = 1,
        INSERT = 2,
        UPDATE = 3,
        ALTER = 4,
        DELETE = 5,
        INDEX = 6,
        REFERENCES = 7,
        EXECUTE = 8,
        #endregion

        #region L SCH
        USAGE = 9,
        #endregion

        #region L PKG
        BIND = 10,
        #endregion

        /// <summary>
        /// From CONTROL onward, values are implicit: CONTROL is 11, and each member adds one,
        /// reaching READ 68, WRITE 69 and PASSTHRU 70. Inserting a member in this run renumbers
        /// every later implicit member and each alias that points at one.
        /// </summary>
        CONTROL,
        SYSOPR,
        SYSCTRL,
        SYSADM,

        #region CREATENOTFENCE
        CREATEDBC,
        CREATEDBA,
        CREATESG,
        DBADM,
        CONNECT,
        CREATETAB,
        IMPLICIT_SCHEMA,
        BINDADD,
        CREATE_NOT_FENCED_ROUTINE,
        LOAD,
        CREATE_EXTERNAL_ROUTINE,
        QUIESCE_CONNECT,
        ALTERIN,
        CREATEIN,
        DROPIN,
        #endregion

        #region v97part
        DBCTRL,
        DBMAINT,
        CREATETS,
        DISPLAYDB,
        DROP,
        IMAGCOPY,
        RECOVERDB,
        REORG,
        REPAIR,
        STARTDB,
        STATS,
        STOPDB,
        DISPLAY,
        STOPALL,
        #endregion

        #region L DB
        #region L DB NT
        ARCHIVE,
        #endregion
        BINDAGENT,
        BSDS,
        CREATEALIAS,
        CREATETMTAB,
        MONITOR1,
        MONITOR2,
        RECOVER,
        STOSPACE,
        TRACE,
        TRIGGER,
        COPY,
        PACKADM,
        CREATE,
        #endregion

        #region SECADM
        SECADM,
        ROLE,
        SQLADM,
        WLMADM,
        EXPLAIN,
        DATAACCESS,
        ACCESSCTRL,
        SETSESSIONUSER,
        READACCESS,
        WRITEACCESS,
        READ,
        WRITE,
        #endregion

        PASSTHRU,
        /// <summary>
        /// From here, members mostly alias an earlier value under another name; for example, Select
        /// equals SELECT (1) and DBADMAUTH equals DBADM (18).
        /// </summary>
        BndAdd = BINDADD,
        BsdsAccess = BSDS,
        CreateDatabaseA = CREATEDBA,
        CreateDatabaseC = CREATEDBC,
        CreateStogroup = CREATESG,
        Display = DISPLAY,
        Recover = RECOVER,
        StopAll = STOPALL,
        Stospace = STOSPACE,
        Trace = TRACE,
        Monitor1 = MONITOR1,
        Monitor2 = MONITOR2,
        CreateAlias = CREATEALIAS,
        CreateTempTable = CREATETMTAB,
        BindAgent = BINDAGENT,
        Archive = ARCHIVE,
        DatabaseAdmin = DBADM,
        CreateTable = CREATETAB,
        CreateTablespace = CREATETS,
        DatabaseControl = DBCTRL,
        DatabaseMaintenance = DBMAINT,
        DisplayDB = DISPLAYDB,
        Drop = DROP,
        ImageCopy = IMAGCOPY,
        Load = LOAD,
        Reorg = REORG,
        RecoverDB = RECOVERDB,
        Repair = REPAIR,
        StartDb = STARTDB,
        Stats = STATS,
        StopDb = STOPDB,
        AlterIn = ALTERIN,
        CreateIn = CREATEIN,
        DropIn = DROPIN,
        Alter = ALTER,
        Delete = DELETE,
        Index = INDEX,
        Insert = INSERT,
        Select = SELECT,
        Update = UPDATE,
        References = REFERENCES,
        Trigger = TRIGGER,
        Usage = USAGE,
        Execute = EXECUTE,
        /// <summary>
        /// PackageAdmin, SECURITYADMAUTH, USEAUTH, REFAUTH, ADMIN, ALTERWITH and CHANGESECLBLCOMP
        /// take literal numbers from 82 to 92 instead of aliasing an earlier member. Values 71 to
        /// 81, 83 to 85 and 90 stay unused.
        /// </summary>
        PackageAdmin = 82,
        Create = CREATE,
        Bind = BIND,
        Copy = COPY,
        DBADMAUTH = DBADM,
        CREATETABAUTH = CREATETAB,
        BINDADDAUTH = BINDADD,
        CONNECTAUTH = CONNECT,
        NOFENCEAUTH = CREATE_NOT_FENCED_ROUTINE,
        IMPLSCHEMAAUTH = IMPLICIT_SCHEMA,
        LOADAUTH = LOAD,
        EXTERNALROUTINEAUTH = CREATE_EXTERNAL_ROUTINE,
        QUIESCECONNECTAUTH = QUIESCE_CONNECT,
        SECURITYADMAUTH = 86,
        SQLADMAUTH = SQLADM,
        WLMADMAUTH = WLMADM,
        EXPLAINAUTH = EXPLAIN,
        DATAACCESSAUTH = DATAACCESS,
        ACCESSCTRLAUTH = ACCESSCTRL,
        USEAUTH = 87,
        CREATEINAUTH = CREATEIN,
        ALTERINAUTH = ALTERIN,
        DROPINAUTH = DROPIN,
        CONTROLAUTH = CONTROL,
        ALTERAUTH = ALTER,
        DELETEAUTH = DELETE,
        INDEXAUTH = INDEX,
        INSERTAUTH = INSERT,
        SELECTAUTH = SELECT,
        REFAUTH = 88,
        UPDATEAUTH = UPDATE,
        EXECUTEAUTH = EXECUTE,
        BINDAUTH = BIND,
        ADMIN = 89,
        PASSTHRUAUTH = PASSTHRU,
        SETSESSIONUSERAUTH = SETSESSIONUSER,
        /// <summary>
        /// Undefined aliases None, so both are 0.
        /// </summary>
        Undefined = None,
        ALTERWITH = 91,
        CHANGESECLBLCOMP = 92,
    }
}
