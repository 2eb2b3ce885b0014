using System;

using Quest.Toad.Trl;

namespace Quest.Toad.DB2.DB
{
    /// <summary>
    /// Represents options such as length, precision, scale that can be specified for a type
    /// </summary>
    public sealed class DBTypeOptions
    {
        #region members

        /// <summary>
        /// Length when requesting a system type
        /// </summary>
        private long m_length;
        /// <summary>
        /// Precision when requesting a system type
        /// </summary>
        private int m_precision;
        /// <summary>
        /// Scale when requesting a system type
        /// </summary>
        private int m_scale;
        /// <summary>
        /// Gets value indicting whether option Length or Precision and Scale can be used for the type
        /// </summary>
        private bool m_isLengthFixed;
        /// <summary>
        /// Both cached results start stale, so the first read always computes them.
        /// </summary>
        private bool m_isNeedGetExpression = true;
        private bool m_isNeedGetAdvanced = true;
        private BoolOptionValues m_isRequiresWriteToken;
        private BoolOptionValues m_isSupportPointInTimeRecovery;
        private BoolOptionValues m_isFileLinkControl;
        private BoolOptionValues m_isLogged;
        private BoolOptionValues m_isCompact;
        private BoolOptionValues m_isForBitData;
        private DataLinkFilePermissions m_readPermission = DataLinkFilePermissions.ByFileSystem;
        private DataLinkFilePermissions m_writePermission = DataLinkFilePermissions.ByFileSystem;
        private DataLinkUnlinkAction m_unlinkAction;
        /// <summary>
        /// Names start empty rather than null; getExpression and getAdvanced call Length and
        /// TrimEnd on them.
        /// </summary>
        private string m_typeName = string.Empty;
        private string m_typeSchema = string.Empty;
        private string m_typeExpression = string.Empty;
        private string m_sourceTypeName = string.Empty;

        #endregion

        #region constructors

        public DBTypeOptions()
        {
        }

        /// <summary>
        /// Initializes an instance of the DBTypeOptions class
        /// </summary>
        /// <param name="typeSchema">Type schema</param>
        /// <param name="typeName">Type name</param>
        public DBTypeOptions(string typeSchema, string typeName)
        {
            m_typeSchema = typeSchema;
            m_typeName = typeName;
        }

        #endregion

        #region properties

        /// <summary>
        /// Type name
        /// </summary>
        public string TypeName
        {
            get { return m_typeName; }
            set
            {
                m_isNeedGetExpression = true;
                // Advanced flags are recomputed when the name actually changes or are still pending,
                // but the expression is always rebuilt.
                m_isNeedGetAdvanced = m_isNeedGetAdvanced || m_typeName != value;
                m_typeName = value;
            }
        }

        /// <summary>
        /// Source type name
        /// </summary>
        public string SourceTypeName
        {
            get { return m_sourceTypeName; }
            set { m_sourceTypeName = value; }
        }

        /// <summary>
        /// Type schema
        /// </summary>
        public string TypeSchema
        {
            get { return m_typeSchema; }
            set
            {
                m_isNeedGetExpression = true;
                // This compares the new schema to the type name, not the old schema, so changing
                // the schema usually marks the advanced flags stale.
                m_isNeedGetAdvanced = m_typeName != value;
                m_typeSchema = value;
            }
        }

        /// <summary>
        /// Creates type expression
        /// </summary>
        public string TypeExpression
        {
            get
            {
                if (m_isNeedGetExpression)
                    getExpression();
                return m_typeExpression;
            }
        }

        /// <summary>
        /// Length
        /// </summary>
        public long Length
        {
            get { return m_length; }
            set { m_isNeedGetExpression = true; m_length = value; }
        }

        /// <summary>
        /// Precision
        /// </summary>
        public int Precision
        {
            get { return m_precision; }
            set { m_isNeedGetExpression = true; m_precision = value; }
        }

        /// <summary>
        /// Scale
        /// </summary>
        public int Scale
        {
            get { return m_scale; }
            set { m_isNeedGetExpression = true; m_scale = value; }
        }

        /// <summary>
        /// Gets or sets value indicting whether option Reference can be used for the type
        /// </summary>
        public bool IsReference { get; set; }

        /// <summary>
        /// Gets value indicting whether option Length or Precision and Scale can be used for the type
        /// </summary>
        public bool IsLengthFixed
        {
            get
            {
                if (m_isNeedGetAdvanced)
                    getAdvanced();
                return m_isLengthFixed;
            }
        }

        /// <summary>
        /// Gets or sets value indicates whether modifications to the datalink column logged
        /// </summary>
        public BoolOptionValues IsLogged
        {
            // Reading this can trigger getAdvanced, which sets only m_isLengthFixed, so the value
            // returned is whatever was last set.
            get
            {
                if (m_isNeedGetAdvanced)
                    getAdvanced();
                return m_isLogged;
            }
            set { m_isLogged = value; }
        }

        /// <summary>
        /// Gets or sets value indicates whether the data is stored compactly
        /// </summary>
        public BoolOptionValues IsCompact
        {
            get { return m_isCompact; }
            set { m_isCompact = value; }
        }

        /// <summary>
        /// Gets or sets value indicates whether column is allowed to contain BIT DATA for character types
        /// </summary>
        public BoolOptionValues IsForBitData
        {
            get { return m_isForBitData; }
            set { m_isNeedGetExpression = true; m_isForBitData = value; }
        }

        /// <summary>
        /// Gets value indicates whether column is allowed to contain BIT DATA for current type
        /// </summary>
        public bool IsCanForBitData
        {
            // Exact, case-sensitive matches; a name with trailing blanks does not qualify.
            get { return m_typeName == "LONG VARCHAR" || m_typeName == "CHARACTER" || m_typeName == "VARCHAR"; }
        }

        ///<summary>
        /// Gets or sets value indicates whether integrity of the datalink column and the datalink file is maintained after
        ///forward and backward recovery to a previous point in time. Valid only if the type is DATALINK
        ///</summary>
        public BoolOptionValues IsSupportPointInTimeRecovery
        {
            get { return m_isSupportPointInTimeRecovery; }
            set { m_isSupportPointInTimeRecovery = value; }
        }

        /// <summary>
        /// Gets or sets value indicates whether a token is required in order to update a datalink. Valid only if the type is
        /// DATALINK and DLURLWriteTokenLifetime is 0
        /// </summary>
        public BoolOptionValues IsRequiresWriteToken
        {
            get { return m_isRequiresWriteToken; }
            set { m_isRequiresWriteToken = value; }
        }

        /// <summary>
        /// Gets or sets value indicates whether files referenced by URLs that are stored in this datalink column are linked
        /// to the Data Links Manager and physically protected by it. Valid only if the type is DATALINK
        /// </summary>
        public BoolOptionValues IsFileLinkControl
        {
            get { return m_isFileLinkControl; }
            set { m_isFileLinkControl = value; }
        }

        /// <summary>
        /// Gets or sets value indicates how the read access permission for the files that are referenced by datalink values. Valid
        /// only if value of the IsFileLinkControl property is true
        /// </summary>
        public DataLinkFilePermissions ReadPermission
        {
            get { return m_readPermission; }
            set { m_readPermission = value; }
        }

        /// <summary>
        /// Gets or sets value indicates the write access permission for the files that are referenced by datalink values. Valid only if
        /// the IsFileLinkControl property is true
        /// </summary>
        public DataLinkFilePermissions WritePermission
        {
            get { return m_writePermission; }
            set { m_writePermission = value; }
        }

        /// <summary>
        /// Gets or sets value indicates the access control for the file referenced by a datalink value when the value is
        /// unlinked. Valid only if the IsFileLinkControl property is true
        /// </summary>
        public DataLinkUnlinkAction UnlinkAction
        {
            get { return m_unlinkAction; }
            set { m_unlinkAction = value; }
        }

        /// <summary>
        /// Gets expression of DATALINK parameters
        /// </summary>
        public string DataLinkExpression
        {
            get
            {
                // Returns a clause only for DATALINK types with link control set. With NO LINK
                // CONTROL only that clause is returned.
                if (TypeName == "DATALINK" || SourceTypeName == "DATALINK")
                    if (IsFileLinkControl == BoolOptionValues.No)
                        return " LINKTYPE URL NO LINK CONTROL";
                    else if (IsFileLinkControl != BoolOptionValues.Notset)
                        return string.Format("{0}{1}{2}{3}{4}{5}",
                            IsFileLinkControl == BoolOptionValues.Yes ? " LINKTYPE URL FILE LINK CONTROL INTEGRITY ALL" : " LINKTYPE URL NO LINK CONTROL",
                            ReadPermission == DataLinkFilePermissions.ByFileSystem ? " READ PERMISSION FS" : " READ PERMISSION DB",
                            WritePermission == DataLinkFilePermissions.ByFileSystem ? " WRITE PERMISSION FS" :
                            WritePermission == DataLinkFilePermissions.BlockDirectUpdates ? " WRITE PERMISSION BLOCKED" :
                            WritePermission == DataLinkFilePermissions.ByManager ? " WRITE PERMISSION ADMIN" : string.Empty,
                            IsRequiresWriteToken == BoolOptionValues.Yes ? " REQUIRING TOKEN FOR UPDATE" :
                            IsRequiresWriteToken == BoolOptionValues.No ? " NOT REQUIRING TOKEN FOR UPDATE" : string.Empty,
                            IsSupportPointInTimeRecovery == BoolOptionValues.Yes ? " RECOVERY YES" : " RECOVERY NO",
                            UnlinkAction == DataLinkUnlinkAction.RestoreFilePermissions ? " ON UNLINK RESTORE" :
                            UnlinkAction == DataLinkUnlinkAction.DeleteFile ? " ON UNLINK DELETE" : string.Empty);
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets options of DATALINK parameters
        /// </summary>
        public string DataLinkOptions
        {
            get
            {
                // Builds a 7-letter option code. Without file link control it is the fixed
                // "UNNFFNN"; otherwise "UFA" plus read, write, recovery and unlink letters. For
                // example, FS read, blocked write, recovery yes and unlink restore give "UFAFBYR".
                string ret = "UFA";
                if (IsFileLinkControl != BoolOptionValues.Yes)
                    return "UNNFFNN";
                ret += ReadPermission == DataLinkFilePermissions.ByFileSystem ? "F" : "D";
                ret += WritePermission == DataLinkFilePermissions.ByFileSystem ? "F" :
                    WritePermission == DataLinkFilePermissions.BlockDirectUpdates ? "B" :
                    WritePermission == DataLinkFilePermissions.ByManager && IsRequiresWriteToken == BoolOptionValues.Yes ? "A" : "N";
                ret += IsSupportPointInTimeRecovery == BoolOptionValues.Yes ? "Y" : "N";
                ret += UnlinkAction == DataLinkUnlinkAction.RestoreFilePermissions ? "R" : UnlinkAction == DataLinkUnlinkAction.DeleteFile ? "D" : "N";
                return ret;
            }
        }
        #endregion

        #region get creation parameters

        /// <summary>
        /// Makes expression
        /// </summary>
        private void getExpression()
        {
            // Built-in types, meaning no schema or SYSIBM, get size arguments. Any other schema
            // gives a quoted "schema"."name" form with no size.
            if (m_typeName.Length == 0)
                m_typeExpression = string.Empty;
            else if (m_typeSchema.Length == 0 || m_typeSchema.TrimEnd() == "SYSIBM")
            {
                m_typeExpression = m_typeName;
                // A type without fixed length gets one argument: the precision for DECFLOAT, the
                // length otherwise. For example, VARCHAR with length 20 gives "VARCHAR (20)".
                if (!IsLengthFixed)
                {
                    if (m_typeName == "DECFLOAT")
                        m_typeExpression += string.Format(" ({0})", m_precision);
                    else
                        m_typeExpression += string.Format(" ({0})", m_length);
                }
                else if (m_typeName == "DECIMAL")
                    m_typeExpression += string.Format(" ({0}, {1})", m_precision, m_scale);
                // This runs after the size arguments, so the clause follows them, as in "VARCHAR
                // (20) FOR BIT DATA".
                if (IsCanForBitData && IsForBitData == BoolOptionValues.Yes)
                {
                    m_typeExpression += " FOR BIT DATA";
                }
            }
            else
                m_typeExpression = string.Format("{0}.{1}", DB2TrlParser.DoubleQuote(m_typeSchema), DB2TrlParser.DoubleQuote(m_typeName));
            m_isNeedGetExpression = false;
        }

        /// <summary>
        /// Gets created parameters
        /// </summary>
        private void getAdvanced()
        {     // for distinct types
            // These built-in names never take a length. Every other built-in name does;
            // user-schema types never do.
            if (m_typeName == "BIGINT" || m_typeName == "BOOLEAN" || m_typeName == "DATALINK" || m_typeName == "DOUBLE" || m_typeName == "INTEGER" ||
                m_typeName == "REAL" || m_typeName == "REFERENCE" || m_typeName == "SMALLINT" || m_typeName == "TIME" || m_typeName == "TIMESTAMP" ||
                m_typeName == "DECIMAL" || m_typeName == "DATE" || m_typeName == "LONG VARCHAR")
            {
                m_isLengthFixed = true;
                return;
            }
            m_isLengthFixed = (m_typeSchema.Length != 0 && m_typeSchema.TrimEnd() != "SYSIBM");
        }
        #endregion

    }
}
