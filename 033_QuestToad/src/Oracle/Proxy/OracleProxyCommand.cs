/*
 * Oracle-specific proxy command. It extends the generic proxy command to describe result columns
 * as FastColumns and to read rows into object arrays using Devart's Oracle types.
 * CreateTableColumn maps each schema row to a FastColumn and records the native type, size and
 * precision in ExtendedProperties. It also sets ExcludeAdapter to force string handling or to hold
 * back LOBs, and sends XMLTYPE columns through ProcessXmlColumn's catalog lookup.
 * GetColumnDefinition appends one unnamed column, which ReadRow fills with a summary of per-column
 * read errors. ExecuteArray sends the row count and parameter values through Toad64Client to
 * ActualExecuteArray, which binds and executes them under LockObject.
 */
using System;
using System.Data;
using Devart.Data.Oracle;
using Quest.FastData;
using Quest.NamedPipeRPC;
using Quest.Toad.Db.ConnectionProxy;

namespace Quest.Toad.Oracle.Proxy
{
    [Serializable]
    public class OracleProxyCommand : ProxyConnectionCommand<OracleProxyParameter>
    {
        /// <summary>
        /// Key under which CreateTableColumn tags CHAR and NCHAR columns. Both are tagged with the
        /// same value, stringChar.
        /// </summary>
        private const string oracleTypeNameKey = "OracleTypeName";
        private const string stringChar = "Char";
        private const string stringNChar = "NChar";

        internal OracleProxyCommand(int objId, OracleProxyConnection connection) : base(objId, connection, null)
        {
        }

        /// <summary>
        /// Like the other settings, this is read and written through the base class's GetProperty
        /// and SetProperty, with no local storage.
        /// </summary>
        public bool ParameterCheck
        {
            get { return (bool)GetProperty(); }
            set { SetProperty(value); }
        }

        public int FetchSize
        {
            get { return (int)GetProperty(); }
            set { SetProperty(value); }
        }

        public override OracleProxyParameter CreateParameter(int objId)
        {
            return new OracleProxyParameter(objId);
        }

        protected override IDataReader CreateReader(int readerId)
        {
            return new OracleProxyReader(readerId, this);
        }

        public override FastColumn[] GetColumnDefinition(IDataReader reader, bool includeLobs)
        {
            // The extra trailing column is where ReadRow stores its error text. For example, a
            // reader with 3 columns gives an array of 4, and index 3 is the error slot.
            FastColumn[] fastColumnArray = base.GetColumnDefinition(reader, includeLobs);
            int errorColumnIndex = fastColumnArray.Length;
            Array.Resize(ref fastColumnArray, errorColumnIndex + 1);
            fastColumnArray[errorColumnIndex] = new FastColumn("");
            return fastColumnArray;
        }

        private static void AddParameter(IDbCommand cmd, string name, object value)
        {
            var parameter = cmd.CreateParameter();
            parameter.ParameterName = name;
            // Null values are bound as DBNull.Value. A missing BaseSchemaName or BaseTableName
            // therefore compares OWNER or TABLE_NAME with NULL, which matches no rows in SQL.
            parameter.Value = value ?? DBNull.Value;
            cmd.Parameters.Add(parameter);
        }

        public static void ProcessXmlColumn(FastColumn column, IDbConnection conn, Version clientVersion)
        {
            // If Native Data Type is SYS.XMLTYPE, query the all_XML_tab_cols and store it into the
            // ext prop for the use by everyone in place of the regular .GetString(pos) calls
            var nativeDataType = (string)column.ExtendedProperties["NativeDataType"];
            if (nativeDataType == "SYS.XMLTYPE")
            {
                // Set before the query, so the column is flagged as XML even if the lookup below
                // fails.
                column.ExtendedProperties["XML"] = true;
                // Any exception from the catalog query is swallowed by the empty catch, which
                // leaves XMLSchema and XMLStorage unset.
                try
                {
                    using (var cmd = conn.CreateCommand())
                    {
                        // XMLSCHEMA == NULL, STORAGE_TYPE == CLOB, XMLSCHEMA IS NOT NULL, STORAGE_TYPE = OBJECT-RELATIONAL
                        // GET XMLSCHEMA AND STORAGE_TYPE
                        cmd.CommandText = "SELECT XMLSCHEMA,STORAGE_TYPE FROM all_XML_tab_cols WHERE OWNER = :owner1 and TABLE_NAME = :table1 UNION SELECT XMLSCHEMA, NULL FROM ALL_XML_TABLES   WHERE OWNER = :owner2 AND TABLE_NAME = :table2";
                        // The UNION uses owner and table once per branch, so four parameters are
                        // bound from the two stored properties.
                        AddParameter(cmd, "owner1", column.ExtendedProperties["BaseSchemaName"]);
                        AddParameter(cmd, "table1", column.ExtendedProperties["BaseTableName"]);
                        AddParameter(cmd, "owner2", column.ExtendedProperties["BaseSchemaName"]);
                        AddParameter(cmd, "table2", column.ExtendedProperties["BaseTableName"]);
                        using (var xmlReader = cmd.ExecuteReader())
                        {
                            // Only the first row returned is used. With no row at all, neither
                            // XMLSchema nor XMLStorage is written.
                            if (xmlReader.Read())
                            {
                                var XMLSchema = xmlReader.IsDBNull(0) ? null : xmlReader.GetString(0);
                                var XMLStorage = xmlReader.IsDBNull(1) ? null : xmlReader.GetString(1);
                                if (!string.IsNullOrEmpty(XMLSchema))
                                {
                                    column.ExtendedProperties["XMLSchema"] = XMLSchema;
                                }
                                // XMLStorage is written even when it is null, so after a row is
                                // read this key is present.
                                column.ExtendedProperties["XMLStorage"] = XMLStorage;

                                // Exclude Adapter hack for XMLType with Version < 11.2
                                if (!string.IsNullOrEmpty(XMLSchema) && (clientVersion < new Version(11, 2) || !Environment.Is64BitProcess))
                                {
                                    // Only schema-based XML columns are excluded, and only when
                                    // the client is older than 11.2 or the process is 32-bit. For
                                    // example, client 11.1 in a 64-bit process is excluded, while
                                    // 12.1 in a 64-bit process is not.
                                    column.ExcludeAdapter = ExcludeAdapterStates.NoAdapter;
                                }
                                
                            }
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Builds the FastColumn for schema row i. Devart date, number, timestamp and interval
        /// provider types get fixed data types, and every other column is built by the base
        /// implementation. The native type, size and precision are then recorded, and
        /// ExcludeAdapter is chosen from the type and from includeLobs.
        /// </summary>
        protected override FastColumn CreateTableColumn(IDataReader actualReader, DataRow schemaRow, int i, bool includeLobs)
        {
            // ProviderSpecificDataType is preferred when the schema table has that column;
            // otherwise ProviderType is used. Either way, a value that is not a Type gives null,
            // which matches none of the branches below.
            Type providerType = schemaRow.Table.Columns.Contains("ProviderSpecificDataType") ? schemaRow["ProviderSpecificDataType"] as Type : schemaRow["ProviderType"] as Type;
            FastColumn fastColumn = null;
            string dataTypeName = string.Empty;
            string schemaTypeName = string.Empty;
            if (schemaRow.Table.Columns.Contains("TypeName"))
            {
                schemaTypeName = schemaRow["TypeName"].ToString();
            }
            if (providerType == typeof(OracleNumber))
            {
                // OracleNumber is kept as the column type, so ReadRow can return GetOracleNumber
                // values unchanged.
                fastColumn = new FastColumn((string)schemaRow["ColumnName"], typeof(OracleNumber));
            }
            else if (providerType == typeof(OracleDate))
            {
                // DATE maps to DateTime. dataTypeName is fixed to DATE here, so the reader's own
                // type name is not fetched for this column.
                fastColumn = new FastColumn((string)schemaRow["ColumnName"], typeof(DateTime));
                dataTypeName = "DATE";
            }
            else if (providerType == typeof(OracleTimeStamp))
            {
                fastColumn = new FastColumn((string)schemaRow["ColumnName"], typeof(OracleTimeStamp));
            }
            else if (providerType == typeof(OracleIntervalDS))
            {
                fastColumn = new FastColumn((string)schemaRow["ColumnName"], typeof(OracleIntervalDS));
            }
            else if (providerType == typeof(OracleIntervalYM))
            {
                fastColumn = new FastColumn((string)schemaRow["ColumnName"], typeof(OracleIntervalYM));
            }
            if (fastColumn == null)
            {
                // CHAR and NCHAR are matched ignoring case, and both receive the same
                // OracleTypeName tag.
                if (schemaRow.Table.Columns.Contains("TypeName") &&
                    (string.Equals(schemaRow["TypeName"].ToString(), stringChar, StringComparison.InvariantCultureIgnoreCase) ||
                     string.Equals(schemaRow["TypeName"].ToString(), stringNChar, StringComparison.InvariantCultureIgnoreCase)))
                {
                    fastColumn = base.CreateTableColumn(actualReader, schemaRow, i, includeLobs);
                    fastColumn.ExtendedProperties.Add(oracleTypeNameKey, stringChar);
                }
                else
                {
                    fastColumn = base.CreateTableColumn(actualReader, schemaRow, i, includeLobs);
                }
            }

            // Only the DATE branch sets dataTypeName above. Every other column takes the reader's
            // type name in upper case, for example NUMBER or SYS.XMLTYPE.
            if (string.IsNullOrEmpty(dataTypeName))
                dataTypeName = actualReader.GetDataTypeName(i).ToUpper();

            if (schemaRow.Table.Columns.Contains("ColumnSize"))
                fastColumn.ExtendedProperties["ColumnSize"] = schemaRow["ColumnSize"];

            // Precision and scale are copied only for NUMBER columns, and only when the schema
            // table has those columns.
            if (dataTypeName.Equals("NUMBER"))
            {
                if (schemaRow.Table.Columns.Contains("NumericPrecision"))
                    fastColumn.ExtendedProperties["NumericPrecision"] = schemaRow["NumericPrecision"];
                if (schemaRow.Table.Columns.Contains("NumericScale"))
                    fastColumn.ExtendedProperties["NumericScale"] = schemaRow["NumericScale"];
            }
            // Add Native DataType to extended properties
            fastColumn.ExtendedProperties["NativeDataType"] = dataTypeName;

            // If an OracleObject, then it's really an SDO or something we can't handle...all other things must match too
            // treat as string, give exclude adapter which forces string
            if (fastColumn.DataType == typeof(OracleObject))
            {
                // Could be SDO_GEOMETRY and in that case, we want to go through the payment of translating with Text
                if (dataTypeName == "MDSYS.SDO_GEOMETRY")
                {
                    fastColumn.DataType = typeof(string);
                    // Not excluding the column...will attempt to translate to Text
                }
                else
                {
                    fastColumn.DataType = typeof(string);
                    fastColumn.ExcludeAdapter = ExcludeAdapterStates.NoAdapter;
                }
            }
            else if (dataTypeName == "SYS.XMLTYPE")
            {
                // ProcessXmlColumn reads these two properties to bind its catalog query, so they
                // must be set before it is called.
                fastColumn.ExtendedProperties["BaseSchemaName"] = schemaRow["BaseSchemaName"];
                fastColumn.ExtendedProperties["BaseTableName"] = schemaRow["BaseTableName"];
                // The actual provider command's connection is used. Its ClientVersion string is
                // parsed into a Version for the 11.2 check in ProcessXmlColumn.
                var proxyCommandConnection = (OracleConnection)GetActualCommand().Connection;
                ProcessXmlColumn(fastColumn, proxyCommandConnection, new Version(proxyCommandConnection.ClientVersion));
            }
            else if (fastColumn.DataType == typeof(OracleArray) || fastColumn.DataType == typeof(IDataReader))
            {
                // OracleArray and IDataReader columns get the same treatment as non-geometry
                // OracleObject columns: the type becomes string and ExcludeAdapter becomes
                // NoAdapter.
                fastColumn.DataType = typeof(string);
                fastColumn.ExcludeAdapter = ExcludeAdapterStates.NoAdapter;
            }

            if (!includeLobs)
            {
                // When includeLobs is false, BLOB, LONG, CLOB and NCLOB columns become
                // AdapterOnly. This overrides any ExcludeAdapter state set above.
                if (dataTypeName != null && (dataTypeName == "BLOB" || dataTypeName == "LONG" || dataTypeName == "CLOB" || dataTypeName == "NCLOB"))
                {
                    fastColumn.ExcludeAdapter = ExcludeAdapterStates.AdapterOnly;
                }
            }
            return fastColumn;
        }

        protected override bool ReadDataColumn(FastColumn column, bool includeLobs)
        {
            // Returns true for every column, whatever includeLobs is.
            return true;
        }

        public override object[] ReadRow(IDataReader reader, FastColumn[] columns, bool readLobs)
        {
            // Set only in the typed-getter branch below. The catch uses it to decide whether to
            // rethrow.
            string nativeDataType = string.Empty;
            // Size of object[] is the number of columns + 1 (last one for error message)
            object[] objArray = new object[columns.Length];
            // The cast requires a Devart OracleDataReader; any other reader throws
            // InvalidCastException before any column is read.
            OracleDataReader oraReader = (OracleDataReader)reader;
            // Created only when the first column fails, so a row with no errors leaves the last
            // slot null.
            System.Text.StringBuilder builder = null;
            for (int i = 0; i < (objArray.Length - 1); i++)
            {
                if ((columns[i].ExcludeAdapter == ExcludeAdapterStates.NotExcluded) ||
                ((!readLobs) && (columns[i].ExcludeAdapter == ExcludeAdapterStates.NoAdapter)))
                {
                    if (readLobs || (columns[i].ExcludeAdapter == ExcludeAdapterStates.NotExcluded))
                    {
                        try
                        {
                            // Nulls are checked first, so the typed getters below only see
                            // non-null values.
                            if (oraReader.IsDBNull(i))
                                objArray[i] = DBNull.Value;
                            else
                            {
                                // Special case: OracleNumber Type is just provider type, returns OracleNumber
                                if (columns[i].DataType == typeof(OracleNumber))
                                {
                                    objArray[i] = oraReader.GetOracleNumber(i);
                                }
                                else
                                {

                                    // Allow the Oracle provider to return the object based on the native DATATYPE which we
                                    // know already from the the GetColumnDefinition call. This way, we can get the object
                                    // and translate to text directly without having to return back to Toad.exe via the Value
                                    // property so that it can convert to .Text before going back to feStickyGrid
                                    nativeDataType = oraReader.GetDataTypeName(i);
                                    switch (nativeDataType)
                                    {
                                        case "DATE":
                                            // Date Type
                                            objArray[i] = oraReader.GetOracleDate(i).Value;
                                            break;
                                        case "TIMESTAMP":
                                            // TimeStamp Type
                                            objArray[i] = oraReader.GetOracleTimeStamp(i);
                                            break;
                                        case "TIMESTAMP WITH TIME ZONE":
                                            // TimeStamp Type
                                            objArray[i] = oraReader.GetOracleTimeStamp(i);
                                            break;
                                        case "TIMESTAMP WITH LOCAL TIME ZONE":
                                            // TimeStamp Type
                                            objArray[i] = oraReader.GetOracleTimeStamp(i);
                                            break;
                                        case "INTERVAL YEAR TO MONTH":
                                            objArray[i] = oraReader.GetOracleIntervalYM(i);
                                            break;
                                        case "INTERVAL DAY TO SECOND":
                                            objArray[i] = oraReader.GetOracleIntervalDS(i);
                                            break;
                                        case "SYS.XMLTYPE":
                                            // XML Types - This may be an expensive call, but let's at least try
                                            objArray[i] = oraReader.GetOracleXml(i).Value;
                                            break;
                                        case "MDSYS.SDO_GEOMETRY":
                                            // SDO_GEOMETRY, use whatever Toad.exe already has for display
                                            SdoGeometry geo = null;
                                            try
                                            {
                                                // A geometry that cannot be read is ignored, and its
                                                // slot stays null rather than DBNull. Otherwise the
                                                // geometry's ToString text is stored.
                                                geo = SdoGeometry.ReadGeometryObject(oraReader.GetOracleObject(i));
                                            }
                                            catch
                                            {
                                            }
                                            if (geo != null)
                                                objArray[i] = geo.ToString();
                                            break;
                                        default:
                                            // All other native types use the provider's default
                                            // value conversion.
                                            objArray[i] = oraReader.GetValue(i);
                                            break;
                                    }
                                }
                            }
                        }
                        catch (Exception ex) // Trap Exception not handled, including OracleConversionException
                        {
                            // Each failure adds a line of the form Caption = Error: message to the
                            // shared builder. For example, a column captioned AMOUNT adds "AMOUNT
                            // = Error: " followed by the exception message.
                            string exceptionText = $"Error: {ex.Message}";
                            
                            if (builder == null)
                            {
                                builder = new System.Text.StringBuilder("There was an error(s) reading a row: ");
                            }
                            builder.AppendLine($"{columns[i].Caption} = {exceptionText}");
                            // For SYS.XMLTYPE the exception is rethrown, and the whole ReadRow
                            // call fails. For other types the slot gets DBNull and reading
                            // continues with the next column.
                            if (nativeDataType != "SYS.XMLTYPE")
                                objArray[i] = DBNull.Value;
                            else
                                throw;
                        }
                    }
                }
            }
            if (builder != null)
                objArray[objArray.Length-1] = builder.ToString();
            return objArray;
        }

        public int ExecuteArray(int rows)
        {
            // The outer array holds the single object[] argument that ActualExecuteArray receives:
            // the row count first, then the current parameter values from ParameterArray.
            return (int) Toad64Client.Instance.Invoke(new ProxyConnection.CallHandler(ActualExecuteArray), new object[]{
                new object[]{ rows, ParameterArray() }
            });
        }

        private object ActualExecuteArray(object[] parameters)
        {
            // The lock is held across binding and execution, so no other call that locks
            // LockObject can run between them.
            lock (LockObject)
            {
                try
                {
                    // parameters[1] holds the values from ParameterArray and parameters[0] holds
                    // the row count, matching the order built in ExecuteArray.
                    UpdateCommandParameters((object[]) parameters[1]);
                    var actualCommand = (OracleCommand)GetActualCommand();
                    return actualCommand.ExecuteArray((int) parameters[0]);
                }
                catch (OracleException ex)
                {
                    // Only exceptions with more than one error get extra Data entries, keyed by
                    // each error's ArrayBindIndex. Data.Add throws ArgumentException if two errors
                    // share the same index.
                    if (ex.Errors.Count > 1)
                    {
                        // Do manual array bind messages since OracleException.ArrayBindCount & ArrayBindIndex don't get serialized when thrown
                        foreach (OracleError error in ex.Errors)
                        {
                            ex.Data.Add(error.ArrayBindIndex, error);
                        }
                    }
                    // Rethrows the same exception object, now carrying its Data entries.
                    throw;
                }
            }
        }
    }
}
