/*
 * Reports capabilities and naming conventions of an ODBC data source by asking OdbcDriverManager
 * for SQLGetInfo items on the connection handle it was given. Each property queries its item on
 * first access, stores the result in a matching field and returns that cached value afterwards.
 * All of this runs under a lock on the instance, so two threads never query the same item at once.
 * String items use null as the not-yet-read marker, numeric items use an empty nullable, and
 * numeric results are cast to OdbcAPI enums. ToString reads every property, so calling it queries
 * every item not cached yet.
 */
using System.Text;

namespace Quest.Toad.NativeOdbc
{
    public sealed class OdbcDataSourceInformation
    {
        #region instance variables

        /// <summary>
        /// Used only when a property is read for the first time. Values already cached are returned
        /// without touching the handle.
        /// </summary>
        private readonly OdbcHandle _connectionHandle;

        /// <summary>
        /// Cache fields: each string stays null until its property is read, and each nullable
        /// number stays empty. A field's width, ushort or uint, matches the getter used for it,
        /// GetUInt16Data or GetUInt32Data.
        /// </summary>
        private string accessibleProcedures;
        private string accessibleTables;
        private uint? bookmarkPersistence;
        private string catalogTerm;
        private string collationSequence;
        private ushort? concatNullBehavior;
        private ushort? cursorCommitBehavior;
        private ushort? cursorRollbackBehavior;
        private string dataSourceReadOnly;
        private uint? defaultTransactionIsolation;
        private string describeParameter;
        private string multipleResultSets;
        private string multipleActiveTransactions;
        private string needLongDataLength;
        private ushort? nullCollation;
        private string procedureTerm;
        private string schemaTerm;
        private uint? scrollOptions;
        private string tableTerm;
        private ushort? transactionCapable;
        private uint? transactionIsolationOption;
        private string username;
      
        #endregion

        #region constructors

        /// <summary>
        /// Nothing is queried here; every driver round trip is deferred to the first read of a
        /// property.
        /// </summary>
        public OdbcDataSourceInformation(OdbcHandle connectionhandle)
        {
            _connectionHandle = connectionhandle;
        }

        #endregion

        #region properties

        /// <summary>
        /// Per the ODBC standard, SQL_ACCESSIBLE_PROCEDURES answers "Y" or "N". The raw string is
        /// returned, not converted to a bool.
        /// </summary>
        public string AccessibleProcedures
        {
            get
            {
                lock (this)
                {
                    // If GetStringData yields null, the cache stays empty and the next access
                    // queries the driver again.
                    if (accessibleProcedures == null)
                        accessibleProcedures = OdbcDriverManager.GetStringData(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_ACCESSIBLE_PROCEDURES);
                    return accessibleProcedures;
                }
            }
        }

        /// <summary>
        /// Also a "Y" or "N" string, telling whether the user can select from every table the
        /// catalog functions return.
        /// </summary>
        public string AccessibleTables
        {
            get
            {
                lock (this)
                {
                    if (accessibleTables == null)
                        accessibleTables = OdbcDriverManager.GetStringData(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_ACCESSIBLE_TABLES);
                    return accessibleTables;
                }
            }
        }

        /// <summary>
        /// The 32-bit bitmask from SQL_BOOKMARK_PERSISTENCE is cast straight to the enum, so
        /// combined bits pass through unchanged.
        /// </summary>
        public OdbcAPI.BOOKMARK_PERSISTENCE BookmarkPersistence
        {
            get
            {
                lock (this)
                {
                    // The first read stores the value, and later reads return the cache even if
                    // the driver's answer would now differ.
                    if (!bookmarkPersistence.HasValue) 
                        bookmarkPersistence = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_BOOKMARK_PERSISTENCE);
                    return (OdbcAPI.BOOKMARK_PERSISTENCE)bookmarkPersistence.Value;
                }
            }
        }

        /// <summary>
        /// SQL_QUALIFIER_TERM is the ODBC 2 name of the catalog-term item, the vendor's own word
        /// for a catalog.
        /// </summary>
        public string CatalogTerm
        {
            get
            {
                lock (this)
                {
                    if (catalogTerm == null)
                        catalogTerm = OdbcDriverManager.GetStringData(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_QUALIFIER_TERM);
                    return catalogTerm;
                }
            }
        }

        /// <summary>
        /// SQL_COLLATION_SEQ gives the name of the default collation for the data source's
        /// character set.
        /// </summary>
        public string CollationSequence
        {
            get
            {
                lock (this)
                {
                    if (collationSequence == null)
                        collationSequence = OdbcDriverManager.GetStringData(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_COLLATION_SEQ);
                    return collationSequence;
                }
            }
        }

        /// <summary>
        /// SQL_CONCAT_NULL_BEHAVIOR is a 16-bit item, hence GetUInt16Data. It tells whether
        /// concatenating NULL with a non-NULL value yields NULL.
        /// </summary>
        public OdbcAPI.CONCAT_NULL_BEHAVIOR ConcatNullBehavior
        {
            get
            {
                lock (this)
                {
                    if (!concatNullBehavior.HasValue)
                        concatNullBehavior = OdbcDriverManager.GetUInt16Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_CONCAT_NULL_BEHAVIOR);
                    return (OdbcAPI.CONCAT_NULL_BEHAVIOR)concatNullBehavior.Value;
                }
            }
        }

        /// <summary>
        /// Commit and rollback behavior share one enum because ODBC uses the same codes for both.
        /// The code tells whether open cursors and prepared statements are deleted, closed or
        /// preserved.
        /// </summary>
        public OdbcAPI.CURSOR_COMMIT_ROLLBACK_BEHAVIOR CursorCommitBehavior
        {
            get
            {
                lock (this)
                {
                    if (!cursorCommitBehavior.HasValue)
                        cursorCommitBehavior = OdbcDriverManager.GetUInt16Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_CURSOR_COMMIT_BEHAVIOR);
                    return (OdbcAPI.CURSOR_COMMIT_ROLLBACK_BEHAVIOR)cursorCommitBehavior.Value;
                }
            }
        }

        public OdbcAPI.CURSOR_COMMIT_ROLLBACK_BEHAVIOR CursorRollbackBehavior
        {
            get
            {
                lock (this)
                {
                    if (!cursorRollbackBehavior.HasValue)
                        cursorRollbackBehavior = OdbcDriverManager.GetUInt16Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_CURSOR_ROLLBACK_BEHAVIOR);
                    return (OdbcAPI.CURSOR_COMMIT_ROLLBACK_BEHAVIOR)cursorRollbackBehavior.Value;
                }
            }
        }

        /// <summary>
        /// A "Y" or "N" string telling whether the data source is read-only.
        /// </summary>
        public string DataSourceReadOnly
        {
            get
            {
                lock (this)
                {
                    if (dataSourceReadOnly == null)
                        dataSourceReadOnly = OdbcDriverManager.GetStringData(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_DATA_SOURCE_READ_ONLY);
                    return dataSourceReadOnly;
                }
            }
        }

        /// <summary>
        /// Holds a single isolation level, the default, while TransactionIsolationOption below
        /// holds a bitmask of all supported levels. Both are cast to the same enum.
        /// </summary>
        public OdbcAPI.TXN_ISOLATION_OPTION DefaultTransactionIsolation
        {
            get
            {
                lock (this)
                {
                    if (!defaultTransactionIsolation.HasValue)
                        defaultTransactionIsolation = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_DEFAULT_TXN_ISOLATION);
                    return (OdbcAPI.TXN_ISOLATION_OPTION)defaultTransactionIsolation.Value;
                }
            }
        }

        /// <summary>
        /// DescribeParameter, MultipleResultSets, MultipleActiveTransactions and NeedLongDataLength
        /// are all "Y" or "N" strings returned as is.
        /// </summary>
        public string DescribeParameter
        {
            get
            {
                lock (this)
                {
                    if (describeParameter == null)
                        describeParameter = OdbcDriverManager.GetStringData(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_DESCRIBE_PARAMETER);
                    return describeParameter;
                }
            }
        }

        public string MultipleResultSets
        {
            get
            {
                lock (this)
                {
                    if (multipleResultSets == null)
                        multipleResultSets = OdbcDriverManager.GetStringData(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_MULT_RESULT_SETS);
                    return multipleResultSets;
                }
            }
        }

        public string MultipleActiveTransactions
        {
            get
            {
                lock (this)
                {
                    if (multipleActiveTransactions == null)
                        multipleActiveTransactions = OdbcDriverManager.GetStringData(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_MULTIPLE_ACTIVE_TXN);
                    return multipleActiveTransactions;
                }
            }
        }

        public string NeedLongDataLength
        {
            get
            {
                lock (this)
                {
                    if (needLongDataLength == null)
                        needLongDataLength = OdbcDriverManager.GetStringData(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_NEED_LONG_DATA_LEN);
                    return needLongDataLength;
                }            
            }
        }

        /// <summary>
        /// SQL_NULL_COLLATION is a 16-bit code telling where NULLs sort in a result set.
        /// </summary>
        public OdbcAPI.NULL_COLLATION NullCollation
        {
            get
            {
                lock (this)
                {
                    if (!nullCollation.HasValue)
                        nullCollation = OdbcDriverManager.GetUInt16Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_NULL_COLLATION);
                    return (OdbcAPI.NULL_COLLATION)nullCollation.Value;
                }
            }
        }

        /// <summary>
        /// ProcedureTerm, SchemaTerm and TableTerm return the vendor's own words. SchemaTerm is
        /// queried with SQL_OWNER_TERM, the ODBC 2 name of the schema-term item.
        /// </summary>
        public string ProcedureTerm
        {
            get
            {
                lock (this)
                {
                    if (procedureTerm == null)
                        procedureTerm = OdbcDriverManager.GetStringData(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_PROCEDURE_TERM);
                    return procedureTerm;
                }
            }
        }

        public string SchemaTerm
        {
            get
            {
                lock (this)
                {
                    if (schemaTerm == null)
                        schemaTerm = OdbcDriverManager.GetStringData(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_OWNER_TERM);
                    return schemaTerm;
                }
            }
        }

        /// <summary>
        /// SQL_SCROLL_OPTIONS is a 32-bit bitmask of supported scroll types, cast without checking
        /// individual bits.
        /// </summary>
        public OdbcAPI.SCROLL_OPTIONS ScrollOptions
        {
            get
            {
                lock (this)
                {
                    if (!scrollOptions.HasValue)
                        scrollOptions = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_SCROLL_OPTIONS);
                    return (OdbcAPI.SCROLL_OPTIONS)scrollOptions.Value;                
                }
            }
        }

        public string TableTerm
        {
            get
            {
                lock (this)
                {
                    if (tableTerm == null)
                        tableTerm = OdbcDriverManager.GetStringData(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_TABLE_TERM);
                    return tableTerm;
                }
            }
        }

        /// <summary>
        /// SQL_TXN_CAPABLE is a 16-bit code for which kinds of statements a transaction may
        /// contain.
        /// </summary>
        public OdbcAPI.TXN_CAPABLE TransactionCapable
        {
            get
            {
                lock (this)
                {
                    if (!transactionCapable.HasValue)
                        transactionCapable = OdbcDriverManager.GetUInt16Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_TXN_CAPABLE);
                    return (OdbcAPI.TXN_CAPABLE)transactionCapable.Value;           
                }
            }
        }

        /// <summary>
        /// A 32-bit bitmask, so its ToString may show several levels at once, unlike
        /// DefaultTransactionIsolation.
        /// </summary>
        public OdbcAPI.TXN_ISOLATION_OPTION TransactionIsolationOption
        {
            get
            {
                lock (this)
                {
                    if (!transactionIsolationOption.HasValue)
                        transactionIsolationOption = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_TXN_ISOLATION_OPTION);
                    return (OdbcAPI.TXN_ISOLATION_OPTION)transactionIsolationOption.Value;       
                }
            }
        }

        /// <summary>
        /// SQL_USER_NAME is the name used inside the database, which can differ from the login
        /// name.
        /// </summary>
        public string UserName
        {
            get
            {
                lock (this)
                {
                    if (username == null)
                        username = OdbcDriverManager.GetStringData(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_USER_NAME);
                    return username;                
                }
            }
        }

        /// <summary>
        /// Reads every property in turn, each taking the lock. On the first call this makes one
        /// driver round trip per item not yet cached. Enum values print through their own ToString.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("Accessible Procedures: ");
            sb.AppendLine(AccessibleProcedures);
            sb.Append("Accessible Tables: ");
            sb.AppendLine(AccessibleTables);
            sb.Append("Bookmark Persistence: ");
            sb.AppendLine(BookmarkPersistence.ToString());
            sb.Append("Catalog Term: ");
            sb.AppendLine(CatalogTerm);
            sb.Append("Collation Sequence: ");
            sb.AppendLine(CollationSequence);
            sb.Append("Concat Null Behavior: ");
            sb.AppendLine(ConcatNullBehavior.ToString());
            sb.Append("Cursor Commit Behavior: ");
            sb.AppendLine(CursorCommitBehavior.ToString());
            sb.Append("Cursor Rollback Behavior: ");
            sb.AppendLine(CursorRollbackBehavior.ToString());
            sb.Append("Data Source Read Only: ");
            sb.AppendLine(DataSourceReadOnly);
            sb.Append("Default Transaction Isolation: ");
            sb.AppendLine(DefaultTransactionIsolation.ToString());
            sb.Append("Describe Parameter: ");
            sb.AppendLine(DescribeParameter);
            sb.Append("Multiple Active Transactions: ");
            sb.AppendLine(MultipleActiveTransactions);
            sb.Append("Nultiple Result Sets: ");
            sb.AppendLine(MultipleResultSets);
            sb.Append("Need Long Data Length: ");
            sb.AppendLine(NeedLongDataLength);
            sb.Append("Null Collation: ");
            sb.AppendLine(NullCollation.ToString());
            sb.Append("Procedure Term: ");
            sb.AppendLine(ProcedureTerm);
            sb.Append("Schema Term: ");
            sb.AppendLine(SchemaTerm);
            sb.Append("Scroll Options: ");
            sb.AppendLine(ScrollOptions.ToString());
            sb.Append("Table Term: ");
            sb.AppendLine(TableTerm);
            sb.Append("Transaction Capable: ");
            sb.AppendLine(TransactionCapable.ToString());
            sb.Append("Transaction Isolation Option: ");
            sb.AppendLine(TransactionIsolationOption.ToString());
            sb.Append("Username: ");
            sb.AppendLine(UserName);
            return sb.ToString();
        }

        #endregion
    }
}
