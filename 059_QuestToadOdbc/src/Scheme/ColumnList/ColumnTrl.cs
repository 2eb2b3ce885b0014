/*
 * Builds column items for one table or view over ODBC. ColumnListTrl's GenerateData asks the
 * native connection for column metadata, choosing its catalog and schema arguments by driver
 * traits. GetTrls then walks those rows: it normalizes type, nullability, size, scale and default
 * text, marks primary-key membership from a key list fetched once per instance, and on PostgreSQL
 * connections fills missing remarks from a separate comment query. ColumnTrl holds one column's
 * values and uses the driver's supported-type list to report whether literals of its type are
 * quoted and what length suffix the type takes. Every borrowed background connection is released
 * in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.NativeOdbc;
using Quest.Toad.Processing;
using Quest.Toad.Trl;

namespace Quest.Toad.Odbc.Scheme.ColumnList
{

    public class ColumnListTrl : Quest.Toad.Odbc.Trl.OdbcCachedObjectTrl, ITrlFilter
    {

        /// <summary>
        /// Filled on the first GetPrimaryKeyList call and reused for the life of the instance; a
        /// null result is fetched again on the next call.
        /// </summary>
        private FastTable _primaryKeyList;

        public ColumnListTrl(string trl, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(ColumnListTrl), trl, null, null), conn)
        {
        }

        public override TrlCollection GetTrls()
        {
            TrlCollection ret = new TrlCollection();

            // The cast throws if Data holds another type, while a null Data yields an empty
            // collection.
            FastTable ft = (FastTable)Data;
            FastTable primaryKeys = GetPrimaryKeyList();

            // PostgreSQL doesnt seem to support column comments/remarks with the ODBC provider
            OdbcToadConnection pgcheck = Connection as OdbcToadConnection;
            // Either PostgreSQL flag on the connection, or a provider type named PostgreSQL,
            // enables the extra comment query. Other drivers get an empty dictionary, so the
            // lookups below simply miss.
            bool isPostgresql = pgcheck != null && (pgcheck.IsPostgreSql || pgcheck.Provider.Type.Equals("PostgreSQL"));
            Dictionary<String, String> columncomments = isPostgresql ? GetColumnComments() : new Dictionary<string, string>();

            if (null != ft)
            {

                // Redshift will never have any comments or remarks
                bool checkRemarks = ft.Columns.Contains("REMARKS");

                // COLUMN_NAME, TYPE_NAME, COLUMN_SIZE, NULLABLE(1/0)
                foreach (FastRow row in ft.Rows)
                {
                    string columnName = string.Empty;
                    if (null != row["COLUMN_NAME"])
                    {
                        columnName = row["COLUMN_NAME"].ToString();
                    }

                    // Example: TYPE_NAME VARCHAR, DATA_TYPE 12 and COLUMN_SIZE 50 give
                    // VARCHAR(50). An empty result falls back to Text, so every item has a type.
                    string dataType = ColumnTrl.ContructDatatype(row);
                    if (string.IsNullOrEmpty(dataType))
                    {
                        // Lets make sure we have some thing.
                        dataType = "Text";
                    }

                    // The display type defaults to VARCHAR when the driver gives no TYPE_NAME.
                    string rawDatatype = "VARCHAR";
                    if (null != row["TYPE_NAME"])
                    {
                        rawDatatype = row["TYPE_NAME"].ToString();
                    }

                    string comment = string.Empty;
                    if (checkRemarks)
                    {
                        // A non-null REMARKS value, even an empty one, wins. The PostgreSQL
                        // comment is consulted only when REMARKS is null and the dictionary holds
                        // a non-empty entry for this column.
                        if (null != row["REMARKS"])
                        {
                            comment = row["REMARKS"].ToString();
                        }
                        else if (columncomments.ContainsKey(columnName) && !string.IsNullOrEmpty(columncomments[columnName]))
                        {
                            row["REMARKS"] = columncomments[columnName]; // Fill out the remarks column so we can export it
                            comment = row["REMARKS"].ToString();
                        }
                    }

                    bool allowNull = false;
                    if (null != row["NULLABLE"])
                    {
                        // Only the text 1 counts as nullable; 0, 2 or any other value gives false.
                        allowNull = row["NULLABLE"].ToString().Equals("1");
                    }

                    string pkName;
                    bool primaryKey = IsColumnPartOfPrimaryKey(columnName, primaryKeys, out pkName);

                    int columnSize = 0, precision = 0;
                    if (null != row["COLUMN_SIZE"])
                    {
                        // Precision mirrors COLUMN_SIZE. int.Parse throws if the driver returns
                        // non-numeric text, and the same holds for DECIMAL_DIGITS below.
                        columnSize = precision = int.Parse(row["COLUMN_SIZE"].ToString());
                    }

                    int scale = 0;
                    if (null != row["DECIMAL_DIGITS"])
                    {
                        scale = int.Parse(row["DECIMAL_DIGITS"].ToString());
                    }

                    string defaultValue = null;
                    if (null != row["COLUMN_DEF"])
                    {
                        string colDef = row["COLUMN_DEF"].ToString();
                        // NULL and TRUNCATED mean there is no usable default and leave
                        // defaultValue null.
                        if (colDef != "NULL" && colDef != "TRUNCATED")
                        {
                            if (colDef.StartsWith("'"))
                            {
                                // Keeps only the text between the first and last quote and
                                // re-quotes it. For 'abc'::text the last quote is at 4, so
                                // Substring(1, 3) gives abc and the default becomes 'abc'. A value
                                // whose only quote is the leading one (idx 0) is kept as it is.
                                int idx = colDef.LastIndexOf('\'');
                                if (idx > 0)
                                {
                                    defaultValue = string.Format("'{0}'", colDef.Substring(1, idx - 1));
                                }
                                else
                                {
                                    defaultValue = colDef;
                                }
                            }
                            else
                            {
                                defaultValue = colDef;
                            }
                        }
                    }

                    ret.Add(new ColumnTrl(Location, columnName, dataType, rawDatatype, comment,
                        allowNull, primaryKey, columnSize, precision, scale, defaultValue,
                        pkName, Connection));
                }
            }
            return ret;
        }

        private Dictionary<string, string> GetColumnComments()
        {
            // The first positional parameter is the double-quoted schema.table name cast to
            // regclass; the second and third filter information_schema.columns by schema and
            // table.
            string query = @"select col_description((?)::regclass::oid, ordinal_position) as column_comment, column_name from information_schema.columns " +
                        @"WHERE table_schema = ? and table_name = ? ";


            Dictionary<string, string> columnComments = new Dictionary<string, string>();

            // Connections of other types return an empty dictionary without querying.
            if (Connection is OdbcToadConnection)
            {
                NativeOdbcConnection conn = (NativeOdbcConnection)Connection.Db(ConnectionType.Background);
                try
                {
                    string cmd = query;
                    if (!string.IsNullOrEmpty(cmd))
                    {
                        using (var command = conn.CreateCommand())
                        {
                            command.CommandText = cmd;
                            DbParameter p = command.CreateParameter();
                            p.DbType = DbType.String;
                            p.Value = string.Format(@"""{0}"".""{1}""", Parser.Schema, Parser.DatabaseObject);
                            command.Parameters.Add(p);

                            p = command.CreateParameter();
                            p.DbType = DbType.String;
                            p.Value = Parser.Schema;
                            command.Parameters.Add(p);

                            p = command.CreateParameter();
                            p.DbType = DbType.String;
                            p.Value = Parser.DatabaseObject;
                            command.Parameters.Add(p);

                            using (var reader = command.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    // A SQL NULL comment is stored as null. Keys come from the
                                    // second result column, the column name.
                                    var comment = reader.IsDBNull(0) ? null : reader.GetString(0);
                                    var table = reader.GetString(1);

                                    // Add throws on a repeated column name. That exception, like
                                    // any query error, is caught below, and the rows read so far
                                    // are returned.
                                    columnComments.Add(table, comment);
                                }
                            }
                        }
                    }


                }
                catch (Exception e)
                {
                    Debug.WriteLine("Error fetching table comment:");
                    Debug.WriteLine(e.Message);
                }
                finally
                {
                    Connection.Release(conn);
                }
            }
            return columnComments;
        }


        private FastTable GetPrimaryKeyList()
        {
            if (null == _primaryKeyList)
            {
                // The owner comes from the first extra part of the parsed location and falls back
                // to the schema; file-based databases pass a null owner.
                string connOwner = string.Empty;
                if (null != Parser.Extra)
                {
                    connOwner = Parser.Extra[0];
                }

                NativeOdbcConnection conn = (NativeOdbcConnection)Connection.Db(ConnectionType.Background);
                try
                {
                    string owner = connOwner;
                    if (string.IsNullOrEmpty(owner))
                    {
                        owner = Parser.Schema;
                    }

                    if (((OdbcToadConnection)Connection).IsFileBasedDatabase)
                    {
                        owner = null;
                    }

                    _primaryKeyList = conn.GetPrimaryKeys(owner, Parser.DatabaseObject);
                }
                finally
                {
                    // The key fetch is rolled back and then released even on failure, so the
                    // background connection is returned without an open transaction.
                    Connection.RollbackConnection(conn);
                    Connection.Release(conn);
                }
            }
            return _primaryKeyList;
        }

        private bool IsColumnPartOfPrimaryKey(string columnName, FastTable keyList, out string pkName)
        {
            if ((null != keyList) && (keyList.Rows.Count > 0))
            {
                foreach (FastRow row in keyList.Rows)
                {
                    if (null != row["COLUMN_NAME"])
                    {
                        string cname = row["COLUMN_NAME"].ToString();
                        // Matching is case-insensitive under the current culture and stops at the
                        // first matching key row. A blank or whitespace PK_NAME is reported as
                        // null.
                        if (!string.IsNullOrEmpty(cname)
                            && cname.Equals(columnName, StringComparison.CurrentCultureIgnoreCase))
                        {
                            pkName = null != row["PK_NAME"] ? row["PK_NAME"].ToString() : null;
                            if (string.IsNullOrWhiteSpace(pkName))
                            {
                                pkName = null;
                            }
                            return true;
                        }
                    }
                }
            }
            pkName = null;
            return false;
        }

        public Type FilterInfoType
        {
            get { throw new NotImplementedException(); }
        }

        protected override object GenerateData
        {
            get
            {
                NativeOdbcConnection conn = (NativeOdbcConnection)Connection.Db(ConnectionType.Background);
                try
                {
                    // Owner-aware drivers get schema, owner and object. Other drivers get a null
                    // first argument, and Jet engine connections also get a null schema.
                    if (conn.HasOwner)
                    {
                        string connOwner = string.Empty;
                        if (null != Parser.Extra)
                        {
                            connOwner = Parser.Extra[0];
                        }

                        return conn.GetColumns(Parser.Schema, connOwner, Parser.DatabaseObject);
                    }

                    string schemaName = Parser.Schema;
                    if (conn.IsJetEngineConnection)
                    {
                        schemaName = null;
                    }

                    return conn.GetColumns(null, schemaName, Parser.DatabaseObject);
                }
                finally
                {
                    Connection.RollbackConnection(conn);
                    Connection.Release(conn);
                }
            }
        }

        public TrlCollection GetFilteredTrls(Filter.FilterInfo info)
        {
            throw new NotImplementedException();
        }

        public TrlCollection GetFilteredTrls(Filter.FilterInfo info, int offset, int maxCount)
        {
            throw new NotImplementedException();
        }

        public int GetFilteredTrlCount(Filter.FilterInfo info)
        {
            throw new NotImplementedException();
        }
    }


    /// <summary>
    /// Holds one column's metadata as built by ColumnListTrl.GetTrls or by a column tab callback;
    /// only DescendingInIndex can change after construction.
    /// </summary>
    public sealed class ColumnTrl : BaseTrl, ITrlColumn, ITrlDatatype, ITrlImages, ITrlComment
    {
        // ODBC SQL data type codes
        private const short SqlChar = 1;
        private const short SqlVarChar = 12;
        private const short SqlWChar = -8;
        private const short SqlWVarChar = -9;
        private const short SqlDecimal = 3;
        private const short SqlNumeric = 2;
        private const short SqlBinary = -2;
        private const short SqlVarBinary = -3;

        readonly string _datatype;
        readonly string _rawDatatype;
        readonly bool _allowNull;
        readonly bool _primaryKey;
        readonly string _comment;
        readonly int _columnsize;
        readonly int _precision;
        readonly int _scale;
        bool _descendingInIndex;
        readonly object _defaultValue;
        readonly string _pkName;
        string _trl;
        string _columnName;

        public ColumnTrl(string trl, string columnName, string datatype, string datatypeForDisplay,
            string comment, bool allowNull, bool primaryKey, int columnSize, int precision, int scale, object defaultValue,
            string pkName, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(ColumnTrl), trl, columnName, null), conn)
        {
            // _trl and _columnName are read only by ChangeDataType, which rebuilds the item with
            // the same location and name.
            _trl = trl;
            _columnName = columnName;
            // Name is read from the trl string that the base constructor parsed, not from the
            // columnName argument.
            Description = String.Format("Column {0}", Name);
            _datatype = datatype;
            _rawDatatype = datatypeForDisplay;
            _allowNull = allowNull;
            _comment = comment;
            _primaryKey = primaryKey;
            _columnsize = columnSize;
            _precision = precision;
            _scale = scale;
            _defaultValue = defaultValue;
            _pkName = pkName;
        }

        /// <summary>
        /// The column name
        /// </summary>
        public override string Name
        {
            get
            {
                // Returns the second extra part of the parsed location; with no extra parts the
                // name is empty.
                if (null != Parser.Extra)
                {
                    return Parser.Extra[1];
                }
                return string.Empty;
            }
        }


        /// <summary>
        /// The datatype as a string without parameters
        /// </summary>
        public string Datatype
        {
            get { return _datatype; }
        }

        public string RawDatatype
        {
            get
            {
                return _rawDatatype;
            }
        }

        public int ImageIndex
        {
            get { return 157; }
        }

        public int SelectedImageIndex
        {
            get { return ImageIndex; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }

        /// <summary>
        /// Does this column need to be quoted in a SQL-insert expression
        /// </summary>
        public bool QuoteInSql
        {
            get
            {
                // Almost all ODBC drivers returns the data type as VARCHAR etc, so this is eady to check
                string datatype;
                // Parameters are stripped first, so VARCHAR(50) is checked as VARCHAR.
                int idx = _datatype.IndexOf("(");
                if (idx != -1)
                {
                    datatype = _datatype.Substring(0, idx);
                }
                else
                {
                    datatype = _datatype;
                }
                // Char and varchar return true without a driver round trip, and PostgreSQL and
                // Redshift connections add bpchar to that list.
                if (datatype.Equals("Char", StringComparison.InvariantCultureIgnoreCase) || datatype.Equals("Varchar", StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
                if (((OdbcToadConnection)Connection).IsPostgreSql || ((OdbcToadConnection)Connection).IsRedShift)
                {
                    if (datatype.Equals("bpchar", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return true;
                    }
                }
                // Otherwise the driver's supported-type list is fetched on every call, and the
                // connection is returned before the list is scanned.
                NativeOdbcConnection conn = (NativeOdbcConnection)Connection.Db(ConnectionType.Background);

                FastTable rs;
                try
                {

                    rs = conn.GetSupportedDataTypes();
                }
                finally
                {
                    Connection.RollbackConnection(conn);
                    Connection.Release(conn);
                }
                // On Redshift, int8 gives false before the fetched list is scanned.
                if (((OdbcToadConnection)Connection).IsRedShift
                    && datatype.Equals("int8", StringComparison.InvariantCultureIgnoreCase))
                {
                    return false;
                }
                // Only the first row whose TYPE_NAME matches decides. True requires both the
                // literal prefix and suffix to be non-empty; a missing one, or no matching row,
                // gives false.
                foreach (FastRow row in rs.Rows)
                {
                    if (((object)row["TYPE_NAME"]).ToString().Equals(datatype, StringComparison.InvariantCultureIgnoreCase))
                    {
                        object oLiteralPrefix = row["LITERAL_PREFIX"];
                        object oLiteralSuffix = row["LITERAL_SUFFIX"];
                        if (null == oLiteralPrefix)
                            break;
                        if (null == oLiteralSuffix)
                            break;
                        if (string.IsNullOrEmpty(oLiteralPrefix.ToString())
                            || string.IsNullOrEmpty(oLiteralSuffix.ToString()))
                        {
                            break;
                        }
                        return true;
                    }
                }
                return false;
            }
        }

        public ParameterDirection Direction
        {
            get { return ParameterDirection.ReturnValue; }
        }


        public string GetLength()
        {
            NativeOdbcConnection conn = (NativeOdbcConnection)Connection.Db(ConnectionType.Background);
            FastTable rs;
            try
            {
                rs = conn.GetSupportedDataTypes();
            }
            finally
            {
                Connection.RollbackConnection(conn);
                Connection.Release(conn);
            }
            foreach (FastRow row in rs.Rows)
            {
                // The whole _datatype, including any parameters, is compared with TYPE_NAME. A
                // match whose CREATE_PARAMS mentions length returns the stored size, e.g. (50);
                // any other case returns an empty string.
                if (((object)row["TYPE_NAME"]).ToString().Equals(_datatype, StringComparison.InvariantCultureIgnoreCase))
                {
                    if (null == row["CREATE_PARAMS"])
                        break;
                    string s = row["CREATE_PARAMS"].ToString();
                    if (string.IsNullOrEmpty(s) || s.IndexOf("length", StringComparison.InvariantCultureIgnoreCase) == -1)
                        break;
                    return "(" + _columnsize.ToString() + ")";
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Builds a SQL type string from a driver metadata row; a null row gives an empty string.
        /// </summary>
        public static string ContructDatatype(FastRow row)
        {
            // This is mainly used for basic sql statemnt
            StringBuilder builder = new StringBuilder();
            if (null != row)
            {
                builder.Append(row["TYPE_NAME"]);
                // Type names that already contain parentheses skip this branch. Character,
                // national character, binary and decimal/numeric codes get (COLUMN_SIZE), and
                // decimal and numeric add the scale when present: DECIMAL with size 10 and 2
                // digits becomes DECIMAL(10, 2).
                if (builder.ToString().IndexOf("(") == -1
                    && !string.IsNullOrEmpty(row["DATA_TYPE"].ToString()))
                {
                    short dataType = short.Parse(row["DATA_TYPE"].ToString());
                    if (dataType.Equals(SqlChar)
                    || dataType.Equals(SqlVarChar)
                    || dataType.Equals(SqlWChar)
                    || dataType.Equals(SqlWVarChar)
                    || dataType.Equals(SqlDecimal)
                    || dataType.Equals(SqlNumeric)
                    || dataType.Equals(SqlBinary)
                    || dataType.Equals(SqlVarBinary))
                    {
                        builder.Append("(");
                        builder.Append(row["COLUMN_SIZE"]);
                        if (dataType.Equals(SqlDecimal)
                        || dataType.Equals(SqlNumeric))
                        {
                            if (null != row["DECIMAL_DIGITS"] && !string.IsNullOrEmpty(row["DECIMAL_DIGITS"].ToString()))
                            {
                                builder.Append(", ");
                                builder.Append(row["DECIMAL_DIGITS"]);
                            }

                        }
                        builder.Append(")");
                    }

                }
                else if (builder.ToString().IndexOf("()") > 0 &&
                    !string.IsNullOrEmpty(row["DATA_TYPE"].ToString()))
                {
                    // An empty pair such as varchar() gets COLUMN_SIZE inserted after the opening
                    // parenthesis, so size 20 gives varchar(20).
                    builder.Insert(builder.ToString().IndexOf("(") + 1, row["COLUMN_SIZE"]);
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Indicates if a column can have NULL:s
        /// </summary>
        public bool AllowNulls
        {
            get { return _allowNull; }
        }

        /// <summary>
        /// Indicates if this column is part of a primary key
        /// </summary>
        public bool PrimaryKey
        {
            get { return _primaryKey; }
        }

        public int Precision
        {
            get { return _precision; }
        }

        public int Scale
        {
            get { return _scale; }
        }

        public object DefaultValue
        {
            get { return _defaultValue; }
        }

        public bool ReadOnly
        {
            get { return false; }
        }

        public int ColumnSize
        {
            get
            {
                return _columnsize;
            }
        }

        public string Comment
        {
            get { return _comment; }
        }

        public bool DescendingInIndex
        {
            get { return _descendingInIndex; }
            set { _descendingInIndex = value; }
        }

        public string[] Categories
        {
            get
            {
                return null;
            }
        }

        public string PKName
        {
            get
            {
                return _pkName;
            }
        }

        public ColumnTrl ChangeDataType(string newDataType)
        {
            // Copies every constructor value but replaces both the datatype and the display type.
            // DescendingInIndex is not carried over and starts false.
            ColumnTrl newTrl = new ColumnTrl(
                _trl, _columnName, newDataType, newDataType, _comment, _allowNull,
                _primaryKey, _columnsize, _precision, _scale, _defaultValue, _pkName,
                Connection);
            return newTrl;
        }
    }

}
