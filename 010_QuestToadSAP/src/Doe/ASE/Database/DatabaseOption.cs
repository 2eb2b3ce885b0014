/*
 * Holds the editable options and encryption settings for an SAP ASE database, exposed as
 * attributed properties for a property grid. SetData fills the option flags from a
 * DatabaseOptionTrl and, if given, the encryption state from a DatabaseEncryptionTrl, and keeps
 * the option source for later connection lookups. PropertyFilter and ForceReadOnly then decide,
 * per property name, which entries appear and which are locked, based on the server provider and
 * version, IsAlter and the encryption flags. EncryptionKeyList loads its choices lazily from the
 * master database. SetData must run before EncryptionKeyList or PropertyFilter is used, because
 * both read the stored connection. Clone copies the state into a new instance.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.SAP.Trl.ASE.Database;
using Quest.Toad.SAP.Trl.ASE.EncryptionKey;
using Quest.Toad.Trl;
using PasswordPropertyTextAttribute = System.ComponentModel.PasswordPropertyTextAttribute;

namespace Quest.Toad.SAP.Doe.ASE.Database
{
    public sealed class DatabaseOption : GlobalizedObject, ICloneable
    {
        /// <summary>
        /// Source passed to SetData; its Connection supplies the provider and version checks in
        /// PropertyFilter and the connection used to load encryption keys.
        /// </summary>
        private ITrl _optionTrl;
        /// <summary>
        /// Cache for EncryptionKeyList; it stays null until the getter first runs or a caller
        /// assigns it.
        /// </summary>
        private TrlCollection _encryptionKeyList;
        /// <summary>
        /// Value of EncryptDatabase as loaded by SetData. PropertyFilter compares it with the
        /// current EncryptDatabase to detect whether the user toggled encryption while altering.
        /// </summary>
        private bool _originalEncryptDatabase;

        #region Option category

        /// <summary>
        /// Each of the sixteen flags in this category is loaded from the matching DatabaseOptionTrl
        /// property in SetData and copied by Clone.
        /// </summary>
        [GlobalizedName("Select into/bulkcopy")]
        [GlobalizedCategory("Option")]
        [PropertyOrder(1)]
        [GlobalizedDescription("select into/bulkcopy/pllsort")]
        public bool SelectIntoBulkCopy { get; set; }

        [GlobalizedName("Truncate log on checkpoint")]
        [GlobalizedCategory("Option")]
        [PropertyOrder(2)]
        [GlobalizedDescription("trunc log on chkpt")]
        public bool TruncateLogOnCheckpoint { get; set; }

        [GlobalizedName("No checkpoint on recovery")]
        [GlobalizedCategory("Option")]
        [PropertyOrder(3)]
        [GlobalizedDescription("no chkpt on recovery")]
        public bool NoCheckpointOnRecovery { get; set; }

        [GlobalizedName("DDL in transaction")]
        [GlobalizedCategory("Option")]
        [PropertyOrder(1)]
        [GlobalizedDescription("ddl in tran")]
        public bool DDLInTransaction { get; set; }

        [GlobalizedName("Read only")]
        [GlobalizedCategory("Option")]
        [PropertyOrder(1)]
        [GlobalizedDescription("read only")]
        public bool ReadOnly { get; set; }

        [GlobalizedName("DBO use only")]
        [GlobalizedCategory("Option")]
        [PropertyOrder(1)]
        [GlobalizedDescription("dbo use only")]
        public bool DBOUseOnly { get; set; }

        [GlobalizedName("Single user")]
        [GlobalizedCategory("Option")]
        [PropertyOrder(1)]
        [GlobalizedDescription("single user")]
        public bool SingleUser { get; set; }

        [GlobalizedName("Allow nulls by default")]
        [GlobalizedCategory("Option")]
        [PropertyOrder(1)]
        [GlobalizedDescription("allow nulls by default")]
        public bool AllowNullsByDefault { get; set; }

        [GlobalizedName("Abort transaction on log full")]
        [GlobalizedCategory("Option")]
        [PropertyOrder(1)]
        [GlobalizedDescription("abort tran on log full")]
        public bool AbortOnTransactionLogFull { get; set; }

        [GlobalizedName("No free space acctg")]
        [GlobalizedCategory("Option")]
        [PropertyOrder(1)]
        [GlobalizedDescription("no free space acctg")]
        public bool NoFreeSpaceAcctg { get; set; }

        [GlobalizedName("Auto identity")]
        [GlobalizedCategory("Option")]
        [PropertyOrder(1)]
        [GlobalizedDescription("auto identity")]
        public bool AutoIdentity { get; set; }

        [GlobalizedName("Identity in nonunique index")]
        [GlobalizedCategory("Option")]
        [PropertyOrder(1)]
        [GlobalizedDescription("identity in nonunique index")]
        public bool IdentityInNonUniqueIndex { get; set; }

        [GlobalizedName("Unique auto identity index")]
        [GlobalizedCategory("Option")]
        [PropertyOrder(1)]
        [GlobalizedDescription("unique auto_identity index")]
        public bool UniqueAutoIdentityIndex { get; set; }

        [GlobalizedName("Async log service")]
        [GlobalizedCategory("Option")]
        [PropertyOrder(1)]
        [GlobalizedDescription("async log service")]
        public bool AsyncLogService { get; set; }

        [GlobalizedName("Delayed commit")]
        [GlobalizedCategory("Option")]
        [PropertyOrder(1)]
        [GlobalizedDescription("delayed commit")]
        public bool DelayedCommit { get; set; }

        [GlobalizedName("Scratch database")]
        [GlobalizedCategory("Option")]
        [PropertyOrder(1)]
        [GlobalizedDescription("scratch database")]
        public bool ScratchDatabase { get; set; }

        #endregion

        #region Encryption

        [Browsable(false)]
        public TrlCollection EncryptionKeyList
        {
            get
            {
                // The first read queries the server once. Later reads reuse the cached collection
                // until the setter replaces it.
                if (_encryptionKeyList == null)
                {
                    // Keys are read from the master database and narrowed to those flagged as
                    // database keys. Each item is cast to EncryptionKeyTrl, so every item the list
                    // returns must be of that type.
                    _encryptionKeyList = new TrlCollection(new EncryptionKeyListTrl("master", _optionTrl.Connection)
                                                                                        .GetTrls().Where(w => ((EncryptionKeyTrl)w).EncryptionKeyData.IsDatabaseKey).ToArray());
                }

                return _encryptionKeyList;
            }
            // Assigning a collection here replaces the cache, and the server query is then
            // skipped.
            set { _encryptionKeyList = value; }
        }

        /// <summary>
        /// Feeds the visibility checks in PropertyFilter for EncryptionKey, MasterPassword and
        /// DegreeOfParallelism.
        /// </summary>
        [GlobalizedName("Encrypt database")]
        [GlobalizedCategory("Encryption")]
        [PropertyOrder(20)]
        [GlobalizedDescription("True if the database should be fully encrypted")]
        [PropertyChange(true)]
        public bool EncryptDatabase { get; set; }

        /// <summary>
        /// The TrlEditor attribute refers to EncryptionKeyList by name, so renaming that property
        /// affects this one. SetData picks its initial value from the same list.
        /// </summary>
        [TrlEditor("EncryptionKeyList", TrlDisplayType.ListTrl)]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(RequiredEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [GlobalizedName("Encryption key")]
        [GlobalizedCategory("Encryption")]
        [PropertyOrder(21)]
        [GlobalizedDescription("The name of the database encryption key.")]
        public ITrl EncryptionKey { get; set; }

        [GlobalizedName("Master password")]
        [GlobalizedCategory("Encryption")]
        [PropertyOrder(30)]
        [GlobalizedDescription("Specify password for master key for current session")]
        [PasswordPropertyText(true)]
        public string MasterPassword { get; set; }

        /// <summary>
        /// These four hidden flags are copied from DatabaseEncryptionTrl in SetData and control
        /// which resume, suspend and parallelism entries PropertyFilter offers.
        /// </summary>
        [Browsable(false)]
        public bool IsBeingEncrypted { get; set; }
        [Browsable(false)]
        public bool IsBeingDecrypted { get; set; }
        [Browsable(false)]
        public bool IsPartiallyEncrypted { get; set; }
        [Browsable(false)]
        public bool IsPartiallyDecrypted { get; set; }

        /// <summary>
        /// Offered only when altering a partially encrypted database whose encryption is not
        /// currently running.
        /// </summary>
        [GlobalizedName("Resume encryption")]
        [GlobalizedCategory("Encryption")]
        [PropertyOrder(23)]
        [GlobalizedDescription("Resumes the encryption process from the page where encryption was previously suspended.")]
        [PropertyChange(true)]
        public bool ResumeEncryption { get; set; }

        /// <summary>
        /// Offered only when altering a partially decrypted database whose decryption is not
        /// running. It also feeds the DegreeOfParallelism check.
        /// </summary>
        [GlobalizedName("Resume decryption")]
        [GlobalizedCategory("Encryption")]
        [PropertyOrder(23)]
        [GlobalizedDescription("Instructs SAP ASE to resume the decryption process for the database in which an earlier decryption process was suspended. SAP ASE ignores this command if the database_name is already completely decrypted.")]
        [PropertyChange(true)]
        public bool ResumeDecryption { get; set; }

        /// <summary>
        /// Offered only when altering while encryption is both partial and currently running.
        /// </summary>
        [GlobalizedName("Suspend encryption")]
        [GlobalizedCategory("Encryption")]
        [PropertyOrder(23)]
        [GlobalizedDescription("Terminates all encryption worker threads that are encrypting data. SAP ASE records the progress of encryption so that resume encryption can restart encryption where the previous encryption process stopped. SAP ASE ignores this command if there is no encryption in progress.")]
        public bool SuspendEncryption { get; set; }

        [GlobalizedName("Suspend decryption")]
        [GlobalizedCategory("Encryption")]
        [PropertyOrder(23)]
        [GlobalizedDescription("Terminates all decryption worker threads that are decrypting data. SAP ASE records the progress of decryption so that resume decryption can restart decryption where the previous decryption process stopped. SAP ASE ignores this command if there is no decryption in progress.")]
        public bool SuspendDecryption { get; set; }

        /// <summary>
        /// Shown only under the conditions computed in PropertyFilter.
        /// </summary>
        [GlobalizedName("Degree of parallelism")]
        [GlobalizedCategory("Encryption")]
        [PropertyOrder(24)]
        [GlobalizedDescription("Determines how many worker threads to initiate for the task.")]
        public int? DegreeOfParallelism { get; set; }
        #endregion

        /// <summary>
        /// Set by the caller, not by SetData. True means an existing database is being edited,
        /// which changes several visibility rules.
        /// </summary>
        [Browsable(false)]
        public bool IsAlter { get; set; }

        public void SetData(DatabaseOptionTrl optionTrl, DatabaseEncryptionTrl encryptTrl = null)
        {
            // The Trl is stored before anything else, because EncryptionKeyList reads its
            // connection during the key lookup below.
            _optionTrl = optionTrl;

            AbortOnTransactionLogFull = optionTrl.AbortTransactionOnLogFull;
            AllowNullsByDefault = optionTrl.AllowNullsByDefault;
            AsyncLogService = optionTrl.AsyncLogService;
            AutoIdentity = optionTrl.AutoIdentity;
            DBOUseOnly = optionTrl.DBOUseOnly;
            DDLInTransaction = optionTrl.DDLInTransaction;
            DelayedCommit = optionTrl.DelayedCommit;
            IdentityInNonUniqueIndex = optionTrl.IdentityInNonUniqueIndex;
            NoCheckpointOnRecovery = optionTrl.NoCheckpointOnRecovery;
            NoFreeSpaceAcctg = optionTrl.NoFreeSpaceAcctg;
            ReadOnly = optionTrl.ReadOnly;
            ScratchDatabase = optionTrl.ScratchDatabase;
            SelectIntoBulkCopy = optionTrl.SelectInto;
            SingleUser = optionTrl.SingleUser;
            TruncateLogOnCheckpoint = optionTrl.TruncateLogOnCheckpoint;
            UniqueAutoIdentityIndex = optionTrl.UniqueAutoIdentityIndex;

            // Without encryption data, the encryption properties keep their current values, which
            // on a new instance means false, and _originalEncryptDatabase stays false.
            if (encryptTrl != null)
            {
                // Reading EncryptionKeyList here triggers the lazy load. The result is null when
                // no key matches both name and owner, and SingleOrDefault throws
                // InvalidOperationException if more than one key matches.
                EncryptionKey = EncryptionKeyList.SingleOrDefault(s => (s.Name == encryptTrl.KeyName) &&
                                                                ((EncryptionKeyTrl)s).EncryptionKeyData.Owner ==  encryptTrl.KeyOwnerName );
                // The original value is recorded together with the current one, so the two compare
                // equal until the user changes EncryptDatabase.
                _originalEncryptDatabase = EncryptDatabase = encryptTrl.IsEncrypted;
                IsBeingEncrypted = encryptTrl.IsBeingEncrypted;
                IsBeingDecrypted = encryptTrl.IsBeingDecrypted;
                IsPartiallyEncrypted = encryptTrl.IsPartiallyEncrypted;
                IsPartiallyDecrypted = encryptTrl.IsPartiallyDecrypted;
            }
        }

        /// <summary>
        /// A true result keeps the named property. Names not listed in the switch always get true.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            switch (oProp.Name)
            {
                case "DelayedCommit":
                    // Delayed commit requires server version 15.0.0 or later.
                    return _optionTrl.Connection.Version >= new DatabaseVersion(15, 0, 0);

                case "ScratchDatabase":
                    // Scratch database requires server version 12.5.4 or later.
                    return _optionTrl.Connection.Version >= new DatabaseVersion(12, 5, 4);

                case "EncryptionKey":
                case "MasterPassword":

                    // Requires a Sybase provider, version 16.0 or later and EncryptDatabase set.
                    // Beyond that, a new database always qualifies, while an altered one qualifies
                    // only if EncryptDatabase differs from its loaded value. For example, altering
                    // an already encrypted database that stays encrypted hides both entries, while
                    // switching encryption on for an unencrypted one shows them.
                    return _optionTrl.Connection.Provider is SybaseProvider &&
                                _optionTrl.Connection.Version >= new DatabaseVersion("16.0") && EncryptDatabase &&
                                (( ! IsAlter ) || ( IsAlter && ( ! (_originalEncryptDatabase == EncryptDatabase) )));

                case "EncryptDatabase":

                    // The toggle itself depends only on the provider and version, not on the
                    // current encryption state.
                    return _optionTrl.Connection.Provider is SybaseProvider &&
                                _optionTrl.Connection.Version >= new DatabaseVersion("16.0");

                // Resume is offered only when the process is partial and not running, while
                // suspend below is offered only when it is partial and running, so the two never
                // appear together for the same direction.
                case "ResumeEncryption":
                    return IsAlter && IsPartiallyEncrypted && (!IsBeingEncrypted);

                case "ResumeDecryption":
                    return IsAlter && IsPartiallyDecrypted && (!IsBeingDecrypted);

                case "SuspendEncryption":
                    return IsAlter && IsPartiallyEncrypted && IsBeingEncrypted;

                case "SuspendDecryption":
                    return IsAlter && IsPartiallyDecrypted && IsBeingDecrypted;

                case "DegreeOfParallelism":
                    // Due to the parentheses, either branch must hold, and then the Sybase 16.0
                    // check also applies. The first branch covers altering an idle, non-partial
                    // database whose EncryptDatabase was toggled. The second covers a partial
                    // database where ResumeDecryption is set and EncryptDatabase was toggled. A
                    // new database (IsAlter false) never shows this entry. Example: altering an
                    // unencrypted, idle database and setting EncryptDatabase to true satisfies the
                    // first branch.
                    return ( IsAlter && (!IsBeingDecrypted) && (!IsBeingEncrypted) && (!IsPartiallyDecrypted) && (!IsPartiallyEncrypted) &&
                             ( ! (_originalEncryptDatabase == EncryptDatabase) ) || 
                             ( IsAlter && ( IsPartiallyDecrypted || IsPartiallyEncrypted ) && (ResumeDecryption && ( ! (_originalEncryptDatabase == EncryptDatabase) ) ) ) ) 
                            && 
                            _optionTrl.Connection.Provider is SybaseProvider &&
                            _optionTrl.Connection.Version >= new DatabaseVersion("16.0");
            }

            return true;
        }

        /// <summary>
        /// Locks the key and the encrypt toggle while encryption is running. All other properties
        /// are never forced read-only here.
        /// </summary>
        protected override bool ForceReadOnly(PropertyDescriptor oProp)
        {
            switch (oProp.Name)
            {
                case "EncryptionKey":
                case "EncryptDatabase":
                    return IsBeingEncrypted;
            }
            return false;
        }

        public object Clone()
        {
            // Copies the sixteen option flags, EncryptionKey, EncryptDatabase, the four progress
            // flags and IsAlter. EncryptionKey is a reference assignment, so the clone shares the
            // same key object.
            return new DatabaseOption { AbortOnTransactionLogFull = AbortOnTransactionLogFull,
                                        AllowNullsByDefault = AllowNullsByDefault,
                                        AsyncLogService = AsyncLogService,
                                        AutoIdentity = AutoIdentity,
                                        DBOUseOnly = DBOUseOnly,
                                        DDLInTransaction = DDLInTransaction,
                                        DelayedCommit = DelayedCommit,
                                        IdentityInNonUniqueIndex = IdentityInNonUniqueIndex,
                                        NoCheckpointOnRecovery = NoCheckpointOnRecovery,
                                        NoFreeSpaceAcctg = NoFreeSpaceAcctg,
                                        ReadOnly = ReadOnly,
                                        ScratchDatabase = ScratchDatabase,
                                        SelectIntoBulkCopy = SelectIntoBulkCopy,
                                        SingleUser = SingleUser,
                                        TruncateLogOnCheckpoint = TruncateLogOnCheckpoint,
                                        UniqueAutoIdentityIndex = UniqueAutoIdentityIndex,
                                        EncryptionKey = EncryptionKey,
                                        EncryptDatabase = EncryptDatabase,
                                        IsBeingEncrypted = IsBeingEncrypted,
                                        IsBeingDecrypted = IsBeingDecrypted,
                                        IsPartiallyEncrypted = IsPartiallyEncrypted,
                                        IsPartiallyDecrypted = IsPartiallyDecrypted,
                                        IsAlter = IsAlter
                                    };
        }
    }
}
