/*
 * Builds column metadata and data set facts from a query or an in-memory FastTable. Either source
 * is first reduced to a small sample held in _ds. GetTableColumnInfo reads _ds into three parallel
 * lists: column names, first-row sample values and type names. GetFactColumns turns those lists
 * into FactColumn entries, so _ds must be filled before the first call and the first before the
 * second. The generator methods wrap the result in a PreloadedDataSetFact that carries any
 * still-open adapter. ConfigureDataSetFact then gives the fact a single data-source step and a
 * DataSource.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using Quest.FastData;
using Quest.Toad.Db;

namespace Quest.Talsaro.ToadSTSdb
{
    public class ToadSTSdbDataHandler
    {
        /// <summary>
        /// TableNames, TableColumnName, TableSampleData and TableColumnType are public and
        /// settable. GetFactColumns reads TableColumnName, TableSampleData and TableColumnType by
        /// the same index as the columns of _ds.Tables[0].
        /// </summary>
        public List<string> TableNames { get; set; }

        public List<string> TableColumnName { get; set; }

        public List<string> TableSampleData { get; set; }

        public List<string> TableColumnType { get; set; }

        MirandaList<FactColumn> FactColumnList { get; set; }

        private string _driverName = "";
        public string DriverName
        {
            get { return this._driverName; }
            set { this._driverName = value; }
        }

        public string ConectionString { get; set; }

        /// <summary>
        /// The sample DataSet shared by GetTableColumnInfo and GetFactColumns. Each loader replaces
        /// it, so its contents belong to the most recent call.
        /// </summary>
        private DataSet _ds;

        /// <summary>
        /// Makes one FactColumn per column of _ds.Tables[0]. Numeric columns become measures and
        /// all others dimensions. For example, a System.Int32 column arrives as "Numeric", is
        /// uppercased to "NUMERIC" and becomes DataType.Numeric with ColumnType.Measure.
        /// </summary>
        public MirandaList<FactColumn> GetFactColumns(IIMDBInterface imdb)
        {
            FactColumnList = new MirandaList<FactColumn>();

            List<string> fcols = new List<string>();
            List<string> rawImdbCols = new List<string>();

            for (int i = 0; i < _ds.Tables[0].Columns.Count; i++)
            {
                FactColumn fc = new FactColumn();
                fc.SourceColumnName = TableColumnName[i].Trim();
                // fcols holds the friendly names already chosen for earlier columns and is passed
                // in before the new name is added.
                fc.FriendlyName = fcols.getValidFriendlyColumnName(TableColumnName[i].Trim());
                fcols.Add(fc.FriendlyName);
                fc.Name = fc.FriendlyName;
                // The internal name comes from the IMDB catalog, based on the friendly name rather
                // than the raw source name.
                fc.InternalName = imdb.CatalogGetValidName(fc.FriendlyName);
                rawImdbCols.Add(fc.InternalName);
                // GetTableColumnInfo supplies enum names such as "Date", "Numeric", "String",
                // "Time" and "Binary". Uppercasing them lets them match these cases. "BINARY" has
                // no case, so a Byte[] column falls to the default and becomes a String dimension.
                // The MEMO, FLOAT and other labels match only when TableColumnType was set from
                // outside.
                switch (TableColumnType[i].ToUpper())
                {
                    case "DATE":
                        fc.DataType = DataType.Date;
                        // Plain DATE columns default to a day view. DATETIME sets no
                        // DateViewOption.
                        fc.DateViewOption = DateOptionView.Day;
                        break;
                    case "DECIMAL":
                        fc.DataType = DataType.Numeric;
                        break;
                    case "NUMERIC":
                        fc.DataType = DataType.Numeric;
                        break;
                    case "STRING":
                        fc.DataType = DataType.String;
                        break;
                    case "DOUBLE":
                        fc.DataType = DataType.Numeric;
                        break;
                    case "MEMO":
                        fc.DataType = DataType.Memo;
                        break;
                    case "FLOAT":
                        fc.DataType = DataType.Numeric;
                        break;
                    case "SMALLINT":
                        fc.DataType = DataType.Numeric;
                        break;
                    case "TINYINT":
                        fc.DataType = DataType.Numeric;
                        break;
                    case "DATETIME":
                        fc.DataType = DataType.Date;
                        break;
                    case "TIME":
                        fc.DataType = DataType.Time;
                        fc.DateViewOption = DateOptionView.Time;
                        break;
                    default:
                        fc.DataType = DataType.String;
                        break;
                }
                if (fc.DataType == DataType.Numeric)
                {
                    fc.ColumnType = ColumnType.Measure;
                }
                else
                {
                    fc.ColumnType = ColumnType.Dimension;
                }
                // This index is always valid after GetTableColumnInfo, which pads TableSampleData
                // to the column count.
                fc.SampleData = TableSampleData[i];
                fc.Properties.ColumnName = fc.Name;
                fc.Properties.Description = "";
                // The source expression refers to the column by its bracketed friendly name, not
                // its source name.
                fc.Properties.SourceExpression = "[" + fc.Name + "]";
                fc.Properties.DataType = fc.DataType.ToString();

                fc.Properties.Datalength = new KeyValuePair<int, int>(0, 0);
                fc.Properties.ErrorValue = "";

                FactColumnList.Add(fc);
            }
            return FactColumnList;
        }

        /// <summary>
        /// Rebuilds the three parallel lists from _ds.Tables[0], so _ds must hold a table before
        /// the call.
        /// </summary>
        public void GetTableColumnInfo()
        {
            TableColumnName = new List<string>();
            for (int i = 0; i < _ds.Tables[0].Columns.Count; i++)
            {
                TableColumnName.Add(_ds.Tables[0].Columns[i].ColumnName);
            }

            TableSampleData = new List<string>();
            // Only the first row supplies sample values, and the loop breaks after it.
            foreach (DataRow dr in _ds.Tables[0].Rows)
            {
                for (int i = 0; i < _ds.Tables[0].Columns.Count; i++)
                {
                    TableSampleData.Add(dr[i].ToString());
                }
                break;
            }
            // With no rows the sample list is empty, so every column gets "" instead. For example,
            // a 3-column table with 0 rows yields three empty samples.
            if (TableSampleData.Count != _ds.Tables[0].Columns.Count)
            {
                TableSampleData.Clear();
                for (int i = 0; i < _ds.Tables[0].Columns.Count; i++)
                {
                    TableSampleData.Add("");
                }
            }

            TableColumnType = new List<string>();
            for (int i = 0; i < _ds.Tables[0].Columns.Count; i++)
            {
                // Matches on the column's CLR type full name and stores the DataType enum name
                // that GetFactColumns switches on. System.TimeSpan becomes "Time" and
                // System.Byte[] becomes "Binary". Any type not listed falls back to "String".
                switch (_ds.Tables[0].Columns[i].DataType.ToString())
                {
                    case "System.DateTime":
                        TableColumnType.Add(DataType.Date.ToString());
                        break;
                    case "System.Int64":
                        TableColumnType.Add(DataType.Numeric.ToString());
                        break;
                    case "NUMERIC":
                            TableColumnType.Add(DataType.Numeric.ToString());
                        break;

                    case "System.String":
                        TableColumnType.Add(DataType.String.ToString());
                        break;

                    case "System.Decimal":
                        TableColumnType.Add(DataType.Numeric.ToString());
                        break;

                    case "System.Double":
                        TableColumnType.Add(DataType.Numeric.ToString());
                        break;

                    case "System.Int32":
                        TableColumnType.Add(DataType.Numeric.ToString());
                        break;

                    case "System.Int16":
                        TableColumnType.Add(DataType.Numeric.ToString());
                        break;

                    case "System.Byte":
                        TableColumnType.Add(DataType.Numeric.ToString());
                        break;

                    case "System.SmallInt":
                        TableColumnType.Add(DataType.Numeric.ToString());
                        break;

                    case "System.SByte":
                        TableColumnType.Add(DataType.Numeric.ToString());
                        break;

                    case "System.Float":
                        TableColumnType.Add(DataType.Numeric.ToString());
                        break;

                    case "System.Date":
                        TableColumnType.Add(DataType.Date.ToString());
                        break;

                    case "System.Single":
                        TableColumnType.Add(DataType.Numeric.ToString());
                        break;

                    case "System.TimeSpan":
                        TableColumnType.Add(DataType.Time.ToString());
                        break;

                    case "System.Byte[]":
                        TableColumnType.Add(DataType.Binary.ToString());
                        break;

                    default:
                        TableColumnType.Add(DataType.String.ToString());
                        break;
                }
            }
        }

        /// <summary>
        /// On .NET Framework this attribute lets the catch below also receive corrupted-state
        /// exceptions such as access violations.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        private MirandaList<FactColumn> GetDataFromTable(IIMDBInterface imdb, Quest.FastData.FastTable table)
        {
            try
            {
                FactColumnList = new MirandaList<FactColumn>();
                _ds = new DataSet();
                // Only 2 rows should be necessary to get column info & data types
                var samplingData = table.Clone(true);
                // Copies at most the first two rows, or fewer when the table is shorter.
                for (int i = 0; i < 2 && i < table.Rows.Count; i++)
                {
                    samplingData.AddRowAccepted(table.Rows[i].ItemArray);
                }
                _ds.Tables.Add(samplingData.GetDataTable(new SystemDatatypeConversion()));

                GetTableColumnInfo();
                FactColumnList = GetFactColumns(imdb);
                // Called with true on the column list built from the sample.
                FactColumnList.ValidateFCNameAgainstKayWords(true);
                
                return FactColumnList;
            }
            catch (Exception ex)
            {
                // Keeps only the text after the last "]" of the message. For example,
                // "[Driver][Db] bad column" becomes " bad column". With no "]", LastIndexOf is -1
                // and the whole message is kept. The new Exception carries only this text, not the
                // original exception.
                string message = "Unable to connect to the source file. Reason : " + ex.Message.Substring(ex.Message.LastIndexOf("]") + 1,
                ex.Message.Length - ex.Message.LastIndexOf("]") - 1);
                throw new Exception(message);
            }
        }

        /// <summary>
        /// Runs the query only far enough to sample two rows and leaves the adapter paused with the
        /// rest unread. The adapter and table go back to the caller through the out parameters. The
        /// caller decides whether to dispose them or hand them to a data set fact for later
        /// reading.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        private MirandaList<FactColumn> GetDataForSQL(IIMDBInterface imdb, string query, IConnection iConnection, out ToadDataAdapter reader, out FastTable table, IDataParameter[] para = null)
        {
            reader = null;
            table = new Quest.FastData.FastTable();

            IDbConnection conn = iConnection.Db(ConnectionType.Statement);

            if (!iConnection.Capabilities.Heterogeneous)
            {
                // For connections that are not heterogeneous, the statement connection is switched
                // to the last used schema before the query runs.
                iConnection.ChangeSchema(conn, iConnection.LastSchema);
            }
            try
            {
                FactColumnList = new MirandaList<FactColumn>();

                _ds = new DataSet();
                // Only the concrete Connection type runs the query. For any other IConnection the
                // table stays empty and reader stays null.
                if (iConnection is Connection)
                {
                    Connection c = (Connection) iConnection;
                    reader = c.AdapterSpecialExecute(conn, query, para);
                    reader.AlwaysAllowPause = true;
                    // Stops the background fill after two rows. AlwaysAllowPause lets the adapter
                    // pause there instead of finishing.
                    reader.ReadRows = 2;
                    reader.FillBackground(table, new Quest.Toad.Db.CommandResult());
                    // Polls every 100 ms until the fill thread has ended or paused after its two
                    // rows.
                    while (reader.IsAlive && !reader.IsPaused)
                    {
                        System.Threading.Thread.Sleep(100);
                    }
                    // Errors from the background fill are stored in CommandResult rather than
                    // thrown, so they are re-thrown here to reach the catch.
                    if (reader.CommandResult.Exception != null)
                    {
                        throw reader.CommandResult.Exception;
                    }
                }
                _ds.Tables.Add(table.GetDataTable(new SystemDatatypeConversion()));
                GetTableColumnInfo();
                FactColumnList = GetFactColumns(imdb);
                FactColumnList.ValidateFCNameAgainstKayWords(true);

                return FactColumnList;
            }
            catch (Exception ex)
            {
                // On failure the adapter is disposed before the message is rewrapped the same way
                // as in GetDataFromTable.
                if (reader != null)
                {
                    reader.Dispose();
                }
                string message = "Unable to connect to the source file. Reason : " + ex.Message.Substring(ex.Message.LastIndexOf("]") + 1,
                ex.Message.Length - ex.Message.LastIndexOf("]") - 1);
                throw new Exception(message);
            }
        }

        /// <summary>
        /// Used when only the columns are needed. The finally releases the adapter's statement
        /// connection back to its Connection, then disposes the adapter and the sampled table. Only
        /// the column list survives the call.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        public MirandaList<FactColumn> GetDataForSQL(IIMDBInterface imdb, string query, IConnection _connection)
        {
            ToadDataAdapter adapter = null;
            FastTable table = null;
            try
            {
                return GetDataForSQL(imdb, query, _connection, out adapter, out table);
            }
            finally
            {
                if (adapter != null)
                {
                    if (adapter.DbDataAdapter != null)
                    {
                        adapter.Connection.Release(adapter.DbDataAdapter.SelectCommand.Connection);
                    }
                    adapter.Dispose();
                }
                if (table != null)
                {
                    table.Dispose();
                }
            }
        }

        /// <summary>
        /// Applies only when the connection's data source name, uppercased, equals the Excel enum
        /// name. The SQL is split on single spaces and the first token after the first FROM, in any
        /// case, is wrapped in brackets. Empty tokens from repeated spaces are skipped, and any
        /// existing brackets are stripped first. For example, "select * from  Sheet1$" becomes
        /// "select * from  [Sheet1$]", and the join keeps the double space.
        /// </summary>
        public string getFormatedQryForExcel(OdbcConnection conn, string EvaluatedSQL)
        {
            if (conn.DataSource.ToUpper() == DataSourceType.Excel.ToString())
            {
                string[] splits = EvaluatedSQL.Split(' ');

                for (int i = 0; i < splits.Length; i++)
                {
                    if (splits[i].ToUpper() == "FROM")
                    {
                        for (int j = i + 1; j < splits.Length; j++)
                        {
                            if (splits[j] != String.Empty)
                            {
                                var tablename = splits[j].stripEnclosingChar("[", "]");
                                splits[j] = tablename.EnclosingChar("[", "]");
                                break;
                            }
                        }
                        break;
                    }
                }
                EvaluatedSQL = String.Join(" ", splits);
            }
            return EvaluatedSQL;
        }
        #region DataSetFact Generators
        /// <summary>
        /// For a table already fully in memory, so the fact gets no adapter. Columns come from a
        /// two-row sample of the table.
        /// </summary>
        public DataSetFact GetFullyLoadedDatasetFact(IIMDBInterface imdb, IConnection conn, string objectName, string evaluatedSQL, FastTable table, out MirandaList<FactColumn> factColumns)
        {
            factColumns = GetDataFromTable(imdb, table);
            var rawDataSetFact = new PreloadedDataSetFact(null, table, false);
            return ConfigureDataSetFact(rawDataSetFact, objectName, conn, evaluatedSQL, factColumns);
        }
        
        /// <summary>
        /// Same as the overload above, but the DataSource keeps a null connection and query.
        /// </summary>
        public DataSetFact GetFullyLoadedDatasetFact(IIMDBInterface imdb, string objectName, FastTable table, out MirandaList<FactColumn> factColumns)
        {
            factColumns = GetDataFromTable(imdb, table);
            var rawDataSetFact = new PreloadedDataSetFact(null, table, false);
            return ConfigureDataSetFact(rawDataSetFact, objectName, null, null, factColumns);
        }

        /// <summary>
        /// The table holds the rows read so far and the adapter still holds the rest. Both go to
        /// the fact. The adapter's Connection and its select command's DB connection are passed to
        /// SetConnectionToClose.
        /// </summary>
        public DataSetFact GetPartiallyLoadedDatasetFact(IIMDBInterface imdb, IConnection conn, string objectName, string evaluatedSQL, ToadDataAdapter adapter, FastTable table, out MirandaList<FactColumn> factColumns)
        {
            factColumns = GetDataFromTable(imdb, table);
            adapter.AlwaysAllowPause = true;

            var rawDataSourceFact = new PreloadedDataSetFact(adapter, table, false, false);
            rawDataSourceFact.SetConnectionToClose(adapter.Connection, adapter.DbDataAdapter.SelectCommand.Connection);

            return ConfigureDataSetFact(rawDataSourceFact, objectName, conn, evaluatedSQL, factColumns);
        }

        /// <summary>
        /// Runs the query and samples two rows. The paused adapter and the sampled table both go to
        /// a new PreloadedDataSetFact, so reading can continue from the adapter later.
        /// </summary>
        public DataSetFact GetDatasetFact(IIMDBInterface imdb, IConnection conn, string objectName, string evaluatedSQL, out MirandaList<FactColumn> factColumns)
        {
            ToadDataAdapter adapter;
            FastTable table;
            factColumns = GetDataForSQL(imdb, evaluatedSQL, conn, out adapter, out table);
            adapter.AlwaysAllowPause = true;

            var rawDataSetFact = new PreloadedDataSetFact(adapter, table);
            rawDataSetFact.SetConnectionToClose(adapter.Connection, adapter.DbDataAdapter.SelectCommand.Connection);

            return ConfigureDataSetFact(rawDataSetFact, objectName, conn, evaluatedSQL, factColumns);
        }

        /// <summary>
        /// Reuses the given fact instead of creating one. Its reader, preloaded rows and connection
        /// to close are replaced with those of a fresh query run, with optional parameters.
        /// </summary>
        public DataSetFact GetRefreshDatasetFact(PreloadedDataSetFact toRefresh, IIMDBInterface imdb, IConnection conn, string objectName, string evaluatedSQL, out MirandaList<FactColumn> factColumns, IDataParameter[] para = null)
        {
            ToadDataAdapter adapter;
            FastTable table;
            factColumns = GetDataForSQL(imdb, evaluatedSQL, conn, out adapter, out table, para);
            adapter.AlwaysAllowPause = true;

            var rawDataSetFact = toRefresh;
            rawDataSetFact.DataReader = adapter;
            rawDataSetFact.PreloadedRows = table;
            rawDataSetFact.SetConnectionToClose(adapter.Connection, adapter.DbDataAdapter.SelectCommand.Connection);

            return ConfigureDataSetFact(rawDataSetFact, objectName, conn, evaluatedSQL, factColumns);
        }

        /// <summary>
        /// Unlike the other generators, this fills _ds from the whole table rather than a two-row
        /// sample. It also skips the keyword validation, and it leaves the fact's existing
        /// DataReader in place.
        /// </summary>
        public DataSetFact GetRefreshDatasetFact(PreloadedDataSetFact toRefresh, IIMDBInterface imdb, string objectName, FastTable table, out MirandaList<FactColumn> factColumns)
        {
            _ds = new DataSet();
            _ds.Tables.Add(table.GetDataTable(new SystemDatatypeConversion()));
            GetTableColumnInfo();
            factColumns = GetFactColumns(imdb);

            var rawDataSetFact = toRefresh;
            rawDataSetFact.PreloadedRows = table;

            return ConfigureDataSetFact(rawDataSetFact, objectName, null, null, factColumns);
        }

        /// <summary>
        /// Resets the fact to a single DataSource step that points back to the fact. A DataSource
        /// is attached, named "ODBC-" followed by the fact's Name rather than objectName. Every
        /// column's ParentFactName is set before OriginalFactColumns is taken from CloneCopy. The
        /// step holds the same list instance that callers get back through their out parameter.
        /// </summary>
        private DataSetFact ConfigureDataSetFact(DataSetFact rawDataSetFact, string objectName, IConnection conn, string evaluatedSQL, MirandaList<FactColumn> factColumns)
        {
            rawDataSetFact.ObjectName = objectName;

            DataSourceStep importedDsStep = new DataSourceStep();
            importedDsStep.Name = objectName;
            importedDsStep.Type = Analytics.Model.Enums.DataSetFactStepType.DataSource;
            importedDsStep.ParentDataSet = rawDataSetFact;
            rawDataSetFact.StepList.Clear();
            rawDataSetFact.StepList.Add(importedDsStep, new MirandaItemProperties { selected = importedDsStep.IsSelected });

            DataSource toadODBCDataSource = new DataSource()
            {
                Name = "ODBC-" + rawDataSetFact.Name,
                Connection = conn,
                ObjectName = objectName,
                QueryString = evaluatedSQL
            };
            rawDataSetFact.DataSource = toadODBCDataSource;

            foreach (FactColumn fc in factColumns)
            {
                fc.ParentFactName = rawDataSetFact.Name;
            }
            rawDataSetFact.OriginalFactColumns = factColumns.CloneCopy();
            importedDsStep.FactColumnsSourceConfigured = factColumns;
            
            return rawDataSetFact;
        }
        #endregion
    }
}
