/*
 * Reports a connection's SQL size and count limits by asking the ODBC driver manager through
 * OdbcDriverManager, with one info flag per property. Each property queries on its first read,
 * stores the answer in a nullable field beside it, and returns that cached value from then on, so
 * a numeric limit is asked for at most once per instance. Every getter locks the instance, so two
 * first reads of the same limit cannot both query the driver, and all limits of one instance share
 * that single lock. ToString reads every property in turn and so fetches any limit not yet cached.
 */
using System;

namespace Quest.Toad.NativeOdbc
{
    /// <summary>
    /// Holds one connection handle and one cache field per limit, and a null cache field means that
    /// limit has not been fetched yet.
    /// </summary>
    public sealed class OdbcSQLLimitsInformation
    {

        /// <summary>
        /// Used for every query, but each result is kept after its first read, so a cached limit is
        /// not refreshed if the connection's state changes afterwards.
        /// </summary>
        private readonly OdbcHandle _connectionHandle;

        /// <summary>
        /// Only stores the handle and makes no driver call, so nothing about the handle is checked
        /// until some property is first read.
        /// </summary>
        public OdbcSQLLimitsInformation(OdbcHandle connectionHandle)
        {
            _connectionHandle = connectionHandle;
        }

        /// <summary>
        /// Read as a 32-bit value, unlike the name-length and count limits, which are read as
        /// 16-bit values.
        /// </summary>
        public uint MaxBinaryLiteralLength
        {
            get
            {
                // Locking makes the null check and the fill one step, and without it two threads
                // could both see null and both query the driver. Every getter takes this same
                // lock, so a slow first query also blocks reads of the other limits.
                lock (this)
                {
                    if (maxBinaryLiteralLength == null)
                    {
                        maxBinaryLiteralLength = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_MAX_BINARY_LITERAL_LEN);
                    }
                    // The cast from uint? cannot throw here, because the field either was already
                    // set or was just assigned from a non-nullable return value.
                    return (uint)maxBinaryLiteralLength;
                }
            }
        }
        /// <summary>
        /// Cache for MaxBinaryLiteralLength, which stays null until the first read.
        /// </summary>
        uint? maxBinaryLiteralLength = null;

        /// <summary>
        /// A 16-bit limit, fetched with GetUInt16Data and cached the same way as the 32-bit ones.
        /// </summary>
        public ushort MaxCatalogNameLength
        {
            get
            {
                lock(this)
                {
                    if (maxCatalogNameLength == null)
                    {
                        maxCatalogNameLength = OdbcDriverManager.GetUInt16Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_MAX_CATALOG_NAME_LEN);
                    }
                    return (ushort)maxCatalogNameLength;
                }
            }
        }
        ushort? maxCatalogNameLength = null;

        public uint MaxCharacterLiteralLength
        {
            get
            {
                lock(this)
                {
                    if (maxCharacterLiteralLength == null)
                    {
                        maxCharacterLiteralLength = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_MAX_CHAR_LITERAL_LEN);
                    }
                    return (uint)maxCharacterLiteralLength;
                }
            }
        }
        uint? maxCharacterLiteralLength = null;

        public ushort MaxColumnNameLength
        {
            get
            {
                lock (this)
                {
                    if (maxColumnNameLength == null)
                    {
                        maxColumnNameLength = OdbcDriverManager.GetUInt16Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_MAX_COLUMN_NAME_LEN);
                    }
                    return (ushort)maxColumnNameLength;
                }
            }
        }
        ushort? maxColumnNameLength = null;

        /// <summary>
        /// Count limits such as this one are fetched as 16-bit values, so they lie between 0 and
        /// 65535.
        /// </summary>
        public ushort MaxColumnsInGroupBy
        {
            get
            {
                lock(this)
                {
                    if (maxColumnsInGroupBy == null)
                    {
                        maxColumnsInGroupBy = OdbcDriverManager.GetUInt16Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_MAX_COLUMNS_IN_GROUP_BY);
                    }
                    return (ushort)maxColumnsInGroupBy;
                }
            }
        }
        ushort? maxColumnsInGroupBy = null;

        public ushort MaxColumnsInIndex
        {
            get
            {
                lock(this)
                {
                    if (maxColumnsInIndex == null)
                    {
                        maxColumnsInIndex = OdbcDriverManager.GetUInt16Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_MAX_COLUMNS_IN_INDEX);
                    }
                    return (ushort)maxColumnsInIndex;
                }
            }
        }
        ushort? maxColumnsInIndex = null;

        public ushort MaxColumnsInOrderBy
        {
            get
            {
                lock(this)
                {
                    if (maxColumnsInOrderBy == null)
                    {
                        maxColumnsInOrderBy = OdbcDriverManager.GetUInt16Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_MAX_COLUMNS_IN_ORDER_BY);
                    }
                    return (ushort)maxColumnsInOrderBy;
                }
            }
        }
        ushort? maxColumnsInOrderBy = null;

        public ushort MaxColumnsInSelect
        {
            get
            {
                lock(this)
                {
                    if (maxColumnsInSelect == null)
                    {
                        maxColumnsInSelect = OdbcDriverManager.GetUInt16Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_MAX_COLUMNS_IN_SELECT);
                    }
                    return (ushort)maxColumnsInSelect;
                }
            }
        }
        ushort? maxColumnsInSelect = null;

        public ushort MaxColumnsInTable
        {
            get
            {
                lock(this)
                {
                    if (maxColumnsInTable == null)
                    {
                        maxColumnsInTable = OdbcDriverManager.GetUInt16Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_MAX_COLUMNS_IN_TABLE);
                    }
                    return (ushort)maxColumnsInTable;
                }
            }
        }
        ushort? maxColumnsInTable = null;

        public ushort MaxCursorNameLength
        {
            get
            {
                lock(this)
                {
                    if (maxCursorNameLength == null)
                    {
                        maxCursorNameLength = OdbcDriverManager.GetUInt16Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_MAX_CURSOR_NAME_LEN);
                    }
                    return (ushort)maxCursorNameLength;
                }
            }
        }
        ushort? maxCursorNameLength = null;

        public ushort MaxIdentifierLength
        {
            get {
                lock (this)
                {
                    if (maxIdentifierLength == null)
                    {
                        maxIdentifierLength = OdbcDriverManager.GetUInt16Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_MAX_IDENTIFIER_LEN);
                    }
                    return (ushort)maxIdentifierLength;
                }
            }
        }
        ushort? maxIdentifierLength = null;

        /// <summary>
        /// One of the five limits read as 32 bits, along with MaxBinaryLiteralLength,
        /// MaxCharacterLiteralLength, MaxRowSize and MaxStatementLength.
        /// </summary>
        public uint MaxIndexSize
        {
            get
            {
                lock(this)
                {
                    if (maxIndexSize == null)
                    {
                        maxIndexSize = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_MAX_INDEX_SIZE);
                    }
                    return (uint)maxIndexSize;
                }
            }
        }
        uint? maxIndexSize = null;

        public ushort MaxProcedureNameLength
        {
            get
            {
                lock(this)
                {
                    if (maxProcedureNameLength == null)
                    {
                        maxProcedureNameLength = OdbcDriverManager.GetUInt16Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_MAX_PROCEDURE_NAME_LEN);
                    }
                    return (ushort)maxProcedureNameLength;
                }
            }
        }
        ushort? maxProcedureNameLength = null;

        public uint MaxRowSize
        {
            get
            {
                lock(this)
                {
                    if (maxRowSize == null)
                    {
                        maxRowSize = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_MAX_ROW_SIZE);
                    }
                    return (uint)maxRowSize;
                }
            }
        }
        uint? maxRowSize = null;

        /// <summary>
        /// The only limit returned as text rather than a number, and it is fetched with
        /// GetStringData.
        /// </summary>
        public string MaxRowSizeIncludesLong
        {
            get
            {
                lock(this)
                {
                    // Unlike the numeric caches, a null result from GetStringData leaves this
                    // field null, so the driver is asked again on the next read.
                    if (maxRowSizeIncludesLong == null)
                    {
                        maxRowSizeIncludesLong = OdbcDriverManager.GetStringData(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_MAX_ROW_SIZE_INCLUDES_LONG);
                    }
                    return maxRowSizeIncludesLong;
                }
            }
        }
        /// <summary>
        /// A plain string rather than a nullable value type, so null serves as the not-yet-fetched
        /// marker.
        /// </summary>
        string maxRowSizeIncludesLong = null;

        public ushort MaxSchemaNameLength
        {
            get
            {
                lock(this)
                {
                    if (maxSchemaNameLength == null)
                    {
                        maxSchemaNameLength = OdbcDriverManager.GetUInt16Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_MAX_SCHEMA_NAME_LEN);
                    }
                    return (ushort)maxSchemaNameLength;
                }
            }
        }
        ushort? maxSchemaNameLength = null;

        public uint MaxStatementLength
        {
            get
            {
                lock(this)
                {
                    if (maxStatementLength == null)
                    {
                        maxStatementLength = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_MAX_STATEMENT_LEN);
                    }
                    return (uint)maxStatementLength;
                }
            }
        }
        uint? maxStatementLength = null;

        public ushort MaxTableNameLength
        {
            get
            {
                lock(this)
                {
                    if (maxTableNameLength == null)
                    {
                        maxTableNameLength = OdbcDriverManager.GetUInt16Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_MAX_TABLE_NAME_LEN);
                    }
                    return (ushort)maxTableNameLength;
                }
            }
        }
        ushort? maxTableNameLength = null;

        public ushort MaxTablesInSelect
        {
            get
            {
                lock(this)
                {
                    if (maxTablesInSelect == null)
                    {
                        maxTablesInSelect = OdbcDriverManager.GetUInt16Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_MAX_TABLES_IN_SELECT);
                    }
                    return (ushort)maxTablesInSelect;
                }
            }
        }
        ushort? maxTablesInSelect = null;

        public ushort MaxUserNameLength
        {
            get
            {
                lock(this)
                {
                    if (maxUserNameLength == null)
                    {
                        maxUserNameLength = OdbcDriverManager.GetUInt16Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_MAX_USER_NAME_LEN);
                    }
                    return (ushort)maxUserNameLength;
                }
            }
        }
        ushort? maxUserNameLength = null;

        /// <summary>
        /// Builds one labelled line per limit in declaration order. Each property is read once
        /// here, so the first call may make up to twenty driver queries, and each read takes the
        /// lock separately rather than the whole method holding it.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder results = new System.Text.StringBuilder();
            // Each label is followed by its value, and AppendLine ends the line with
            // Environment.NewLine.
            results.Append ("Max Binary Literal Length: ");
            results.AppendLine(MaxBinaryLiteralLength.ToString ());
            results.Append ("Max Catalog Name Length: ");
            results.AppendLine(MaxCatalogNameLength.ToString ());
            results.Append ("Max Character Literal Length: ");
            results.AppendLine(MaxCharacterLiteralLength.ToString ());
            results.Append ("Max Column Name Length: ");
            results.AppendLine(MaxColumnNameLength.ToString ());
            results.Append ("Max Columns In GroupBy: ");
            results.AppendLine(MaxColumnsInGroupBy.ToString ());
            results.Append ("Max Columns In Index: ");
            results.AppendLine(MaxColumnsInIndex.ToString ());
            results.Append ("Max Columns In OrderBy: ");
            results.AppendLine(MaxColumnsInOrderBy.ToString ());
            results.Append ("Max Columns In Select: ");
            results.AppendLine(MaxColumnsInSelect.ToString ());
            results.Append ("Max Columns In Table: ");
            results.AppendLine(MaxColumnsInTable.ToString ());
            results.Append ("Max Cursor Name Length: ");
            results.AppendLine(MaxCursorNameLength.ToString ());
            results.Append ("Max Indentifier Literal Length: ");
            results.AppendLine(MaxIdentifierLength.ToString ());
            results.Append ("Max Index Size: ");
            results.AppendLine(MaxIndexSize.ToString ());
            results.Append ("Max Procedure Name Length: ");
            results.AppendLine(MaxProcedureNameLength.ToString ());
            results.Append ("Max Row Size: ");
            results.AppendLine(MaxRowSize.ToString ());
            results.Append ("Max Row Size Includes Long: ");
            // No ToString call is needed because the value is already a string, and if it is null,
            // AppendLine adds only the line break.
            results.AppendLine(MaxRowSizeIncludesLong);
            results.Append ("Max Schema Name Length: ");
            results.AppendLine(MaxSchemaNameLength.ToString ());
            results.Append ("Max Statement Length: ");
            results.AppendLine(MaxStatementLength.ToString ());
            results.Append ("Max Table Name Length: ");
            results.AppendLine(MaxTableNameLength.ToString ());
            results.Append ("Max Tables In Select: ");
            results.AppendLine(MaxTablesInSelect.ToString ());
            results.Append ("Max User Name Length: ");
            results.AppendLine(MaxUserNameLength.ToString ());
            return results.ToString ();
        }

    }

}
