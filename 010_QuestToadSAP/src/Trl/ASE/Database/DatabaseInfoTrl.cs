/*
 * Presents one database's status as a single-row show node with a typed getter for each result
 * column. The parent-based constructor has the base build the path with a "DATABASEINFO" segment;
 * the other constructor takes a path that is already built. Numeric status columns are read as
 * int? and flag-like ones as bool through the base's column readers over FastTable. The query
 * behind this node must therefore produce each column name exactly as it is spelled here.
 */
using System;

using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Trl.ASE.Database
{
    public sealed class DatabaseInfoTrl : SybaseShowTrl
    {
        /// <summary>
        /// Takes the parent node and passes "DATABASEINFO", so the base derives this node's
        /// location from the parent.
        /// </summary>
        public DatabaseInfoTrl(ITrl trl, IConnection conn, ShowTrlCallback showCallback)
            : base(trl, conn, showCallback, "DATABASEINFO")
        {
        }

        /// <summary>
        /// Takes a location string that is already built, for callers that compute the path
        /// themselves.
        /// </summary>
        public DatabaseInfoTrl(string trl, IConnection conn, ShowTrlCallback showCallback)
            : base(trl, conn, showCallback)
        {
        }

        #region public properties

        /// <summary>
        /// String getters read the text of the named column from FastTable.
        /// </summary>
        public string DatabaseName
        {
            get { return base.GetColumnDataAsString(base.FastTable, "DatabaseName"); }
        }

        /// <summary>
        /// Nullable, so a caller comparing against a number must check HasValue first.
        /// </summary>
        public int? DatabaseID
        {
            get { return base.GetColumnDataAsInt(base.FastTable, "DatabaseID"); }
        }

        public string DatabaseOwner
        {
            get { return base.GetColumnDataAsString(base.FastTable, "DatabaseOwner"); }
        }

        /// <summary>
        /// CreationDate and LastDumpTransaction are DateTime? and come from the base's date reader,
        /// so callers must expect no value.
        /// </summary>
        public DateTime? CreationDate
        {
            get { return base.GetColumnDataAsDateTime(base.FastTable, "CreationDate"); }
        }

        public DateTime? LastDumpTransaction
        {
            get { return base.GetColumnDataAsDateTime(base.FastTable, "LastDumpTransaction"); }
        }

        public int? Durability
        {
            get { return base.GetColumnDataAsInt(base.FastTable, "Durability"); }
        }

        /// <summary>
        /// BulkCopy and the option columns that follow, up to StandbyAccess, are read as int?
        /// rather than bool. Callers must test for a value before treating one as a flag.
        /// </summary>
        public int? BulkCopy
        {
            get { return base.GetColumnDataAsInt(base.FastTable, "BulkCopy"); }
        }

        public int? TruncateLogOnCheckpoint
        {
            get { return base.GetColumnDataAsInt(base.FastTable, "TruncateLogOnCheckpoint"); }
        }

        public int? NoCheckpointOnRecovery
        {
            get { return base.GetColumnDataAsInt(base.FastTable, "NoCheckpointOnRecovery"); }
        }

        public int? ForLoadCrash
        {
            get { return base.GetColumnDataAsInt(base.FastTable, "ForLoadCrash"); }
        }

        public int? DatabaseSuspect
        {
            get { return base.GetColumnDataAsInt(base.FastTable, "DatabaseSuspect"); }
        }

        public int? DDLInTransactions
        {
            get { return base.GetColumnDataAsInt(base.FastTable, "DDLInTransactions"); }
        }

        /// <summary>
        /// The property name differs from its column: it reads "Read_Only", so a query that
        /// produces "ReadOnly" would not feed it.
        /// </summary>
        public int? ReadOnly
        {
            get { return base.GetColumnDataAsInt(base.FastTable, "Read_Only"); }
        }

        public int? DBOUseOnly
        {
            get { return base.GetColumnDataAsInt(base.FastTable, "DBOUseOnly"); }
        }

        public int? SingleUser
        {
            get { return base.GetColumnDataAsInt(base.FastTable, "SingleUser"); }
        }

        public int? AllowNullsByDefault
        {
            get { return base.GetColumnDataAsInt(base.FastTable, "AllowNullsByDefault"); }
        }

        public int? AbortTransactionOnLogFull
        {
            get { return base.GetColumnDataAsInt(base.FastTable, "AbortTransactionOnLogFull"); }
        }

        public int? NoFreeSpaceAcctg
        {
            get { return base.GetColumnDataAsInt(base.FastTable, "NoFreeSpaceAcctg"); }
        }

        public int? AutoIdentity
        {
            get { return base.GetColumnDataAsInt(base.FastTable, "AutoIdentity"); }
        }

        public int? IdentityInNonUniqueIndex
        {
            get { return base.GetColumnDataAsInt(base.FastTable, "IdentityInNonUniqueIndex"); }
        }

        public int? DatabaseOffline
        {
            get { return base.GetColumnDataAsInt(base.FastTable, "DatabaseOffline"); }
        }

        public int? OfflineUntilRecoveryCompletes
        {
            get { return base.GetColumnDataAsInt(base.FastTable, "OfflineUntilRecoveryCompletes"); }
        }

        public int? DatabaseIsBeingRecovered
        {
            get { return base.GetColumnDataAsInt(base.FastTable, "DatabaseIsBeingRecovered"); }
        }

        public int? DatabaseHasSuspectPages
        {
            get { return base.GetColumnDataAsInt(base.FastTable, "DatabaseHasSuspectPages"); }
        }

        public int? TableStructureWrittenToDisk
        {
            get { return base.GetColumnDataAsInt(base.FastTable, "TableStructureWrittenToDisk"); }
        }

        public int? DatabaseBeingUpgraded
        {
            get { return base.GetColumnDataAsInt(base.FastTable, "DatabaseBeingUpgraded"); }
        }

        public int? StandbyAccess
        {
            get { return base.GetColumnDataAsInt(base.FastTable, "StandbyAccess"); }
        }

        /// <summary>
        /// From NormalDatabase through HasHACreatedProxyDatabase the columns are read as bool, not
        /// int?, so what an absent value turns into is decided by the base reader.
        /// </summary>
        public bool NormalDatabase
        {
            get { return base.GetColumnDataAsBool(base.FastTable, "NormalDatabase"); }
        }

        public bool UserCreatedProxyDatabase
        {
            get { return base.GetColumnDataAsBool(base.FastTable, "UserCreatedProxyDatabase"); }
        }

        public bool HACreatedProxyDatabase
        {
            get { return base.GetColumnDataAsBool(base.FastTable, "HACreatedProxyDatabase"); }
        }

        public bool HasHACreatedProxyDatabase
        {
            get { return base.GetColumnDataAsBool(base.FastTable, "HasHACreatedProxyDatabase"); }
        }

        /// <summary>
        /// InShutdown and FailedOverDatabase go back to int?. Because int and bool getters are
        /// interleaved, check the type of each one before use.
        /// </summary>
        public int? InShutdown
        {
            get { return base.GetColumnDataAsInt(base.FastTable, "InShutdown"); }
        }

        public int? FailedOverDatabase
        {
            get { return base.GetColumnDataAsInt(base.FastTable, "FailedOverDatabase"); }
        }

        /// <summary>
        /// The mount, quiesce, tempdb, failover, logging and shutdown columns below are all read as
        /// bool.
        /// </summary>
        public bool MountedMaster
        {
            get { return base.GetColumnDataAsBool(base.FastTable, "MountedMaster"); }
        }

        public bool MountedDatabase
        {
            get { return base.GetColumnDataAsBool(base.FastTable, "MountedDatabase"); }
        }

        public bool WriteBlockQuiesce
        {
            get { return base.GetColumnDataAsBool(base.FastTable, "WriteBlockQuiesce"); }
        }

        public bool UserCreatedTempDB
        {
            get { return base.GetColumnDataAsBool(base.FastTable, "UserCreatedTempDB"); }
        }

        /// <summary>
        /// The spelling "DiallowDatabaseFailover" is used for both the property and the column, and
        /// it must match the query as written.
        /// </summary>
        public bool DiallowDatabaseFailover
        {
            get { return base.GetColumnDataAsBool(base.FastTable, "DiallowDatabaseFailover"); }
        }

        public bool UserEnableAsyncLogging
        {
            get { return base.GetColumnDataAsBool(base.FastTable, "UserEnableAsyncLogging"); }
        }

        public bool ShutdownSuccess
        {
            get { return base.GetColumnDataAsBool(base.FastTable, "ShutdownSuccess"); }
        }

        /// <summary>
        /// EncryptionStatus, its text form and EncryptionProgress come from three separate columns;
        /// this class never derives one from another.
        /// </summary>
        public int? EncryptionStatus
        {
            get { return base.GetColumnDataAsInt(base.FastTable, "EncryptionStatus"); }
        }

        public string EncryptionStatusText
        {
            get { return base.GetColumnDataAsString(base.FastTable, "EncryptionStatusText"); }
        }

        /// <summary>
        /// Because the type is int?, callers must handle a null progress separately from zero.
        /// </summary>
        public int? EncryptionProgress
        {
            get { return base.GetColumnDataAsInt(base.FastTable, "EncryptionProgress"); }
        }

        #endregion public properties
    }
}
