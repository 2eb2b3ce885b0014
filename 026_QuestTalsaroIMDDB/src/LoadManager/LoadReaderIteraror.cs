/*
 * Streams rows from a DataReader into the in-memory fact held by a LoadManager, one row at a time.
 * The constructor wires up data preparation, row sampling and source filters from the reader's
 * connection fact. LoadData maps each source row into a read table and a configured table,
 * prepares and type-converts it into a DBRow, and runs it through filters, sampling and a
 * delta-refresh presence check before loading the survivors. LoadValidateStepData is the path for
 * validation steps and applies column or row rules instead. The static RowScanContinue flag is
 * shared by all instances and lets other code stop a scan after the row in progress.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Quest.Analytics.Model;
using Quest.Analytics.Utils;
using Quest.FastData;
using Quest.Talsaro.IMDDB.OperationManager;
using Quest.Talsaro.IMDDB.Expressions;

namespace Quest.Talsaro.IMDDB.LoadManager
{
    public class LoadReaderIteraror : IDisposable
    {
        private DataReader SourceReader = null;
        private DataPreparation Prep = null;
        private SampleStep RowSampler = null;
        private DataSourceFilter SourceFilters = null;
        private LoadManager LoadMgr = null;
        /// <summary>
        /// Static, so a false value stops whichever scan reads it next in any instance. The loop
        /// that stops resets it to true, so one stop request ends one scan.
        /// </summary>
        private static bool _rowScanContinue = true;
        public static bool RowScanContinue
        {
            get
            {
                return _rowScanContinue;
            }
            set
            {
                _rowScanContinue = value;
            }
        }
        /// <summary>
        /// Created by LoadData only when the source fact has columns selected for aggregation. It
        /// receives copies of rows that pass every gate, and Dispose clears and disposes it.
        /// </summary>
        public FastTable AllDataForAggregateCalculation;
        public bool ThreadedWrites
        {
            get;
            set;
        }

        private DataSetFact SourceFact;

        /// <summary>
        /// Drops every reference and releases the aggregation FastTable if one was created.
        /// </summary>
        public void Dispose()
        {
            SourceReader = null;
            Prep = null;
            RowSampler = null;
            SourceFilters = null;
            LoadMgr = null;
            SourceFact = null;

            if (AllDataForAggregateCalculation != null)
            {
                AllDataForAggregateCalculation.Clear();
                AllDataForAggregateCalculation.Dispose();
            }
        }


        /// <summary>
        /// The workbook is taken only when the connection fact belongs to a data sheet. When the
        /// fact has no sampling task, a SampleStep with SampleType.None is created, so RowSampler
        /// is never null and both load loops read its members without a check.
        /// </summary>
        public LoadReaderIteraror(DataReader rdr, LoadManager loadMgr)
        {
            LoadMgr = loadMgr;
            ThreadedWrites = loadMgr.threadWrites;
            SourceReader = rdr;
            SourceFact = rdr.ConnectionFact;
            Prep = new DataPreparation();
            if (rdr.ConnectionFact.ParentDataSheet != null)
            {
                Prep.CurrentWorkbook = rdr.ConnectionFact.ParentDataSheet.ParentWorkBook;
            }
            Prep.IMDDB = rdr.imdb;
            Prep.DataSetFact = rdr.ConnectionFact;
            Prep.PrepareDataForLoad();
            RowSampler = rdr.ConnectionFact.SamplingTask;
            if (RowSampler != null)
            {
                RowSampler.InitForRowWiseSampling();
            }
            else
            {
                RowSampler = new SampleStep();
                RowSampler.SampleMethod = Analytics.Model.Enums.SampleType.None;
            }
            SourceFilters = new DataSourceFilter(rdr.ConnectionFact, rdr.imdb);
        }

        /// <summary>
        /// Reads source rows until the reader is exhausted, the sample is full or RowScanContinue
        /// is cleared, and loads the rows that pass every gate into LoadMgr.Fact.
        /// LoadMgr.CommitInterval must be nonzero because the read count is taken modulo it.
        /// LoadManager.CancelDataLoad is checked only after the loop and turns into an exception.
        /// </summary>
        public void LoadData()
        {
            long cnt = 0;
            long readRowCount = 0;
            long scannedCnt = 0;

            MirandaList<FactColumn> selectedFactColumns = this.SourceFact.GetAllSourceFactColumnsForAggreagation();
            // The same Count check guards every later use of the FastTable, so it is never touched
            // when no column feeds aggregates.
            if (selectedFactColumns.Count != 0)
            {
                AllDataForAggregateCalculation = selectedFactColumns.GetDataTableFast(false);
            }
            // ConfiguredTable and ReadTable each hold the current row: a row is added at the start
            // of each iteration and both tables are cleared once it has been processed.
            DataTable ConfiguredTable = this.SourceReader.ConnectionFact.FactColumnsConfigured.GetTypedDataTable();
            ConfiguredTable.BeginLoadData();
            // cc is one DBRow reused for every row; its data is overwritten column by column
            // before each LoadValue call.
            DBRow cc = DBRow.FromFactColumns(this.SourceReader.ConnectionFact.FactColumnsConfigured);
            DataTable ReadTable = this.SourceReader.ReadRowFactColumns.GetTypedDataTable();
            ReadTable.BeginLoadData();
            List<string> patterns = Analytics.Model.ValueType.GetDateTimePatterns();
            // Advances only for loaded rows and indexes SourceReader.RowIds for delta-deleted
            // steps.
            int valueRow = 0;
            this.SourceReader.LogProgress(Analytics.Model.Enums.DataStepLogType.None, "RowScanStart", string.Format("Row scan started {1}", "", DateTimeExtensions.GetDisplayTime(System.DateTime.Now)));
            foreach (var row in this.SourceReader.DataRows())
            {
                DataRow configuredRow = ConfiguredTable.NewRow();
                ConfiguredTable.Rows.Add(configuredRow);
                configuredRow.BeginEdit();
                DataRow readRow = ReadTable.NewRow();
                ReadTable.Rows.Add(readRow);
                readRow.BeginEdit();
                readRowCount++;
                // Starts true and stays true only while the row passes each gate below. Only rows
                // still true are copied for aggregation and loaded.
                bool entireRowIsEmpty = true;
                // Empty rows are skipped only for data-source step readers; other readers process
                // empty rows like any other.
                if (!row.IsRowEmpty || !SourceReader.IsDataSourceStepReader)
                {
                    Dictionary<string, object> dataFromRow = new Dictionary<string, object>();
                    Dictionary<string, object> configuredFactData = new Dictionary<string, object>();
                    int i = 0;
                    foreach (var col in row.columns)
                    {
                        dataFromRow[col.FriendlyColumnName] = row.data[col.IMDBColumnName];
                        // A value goes to the configured row only when three conditions hold: the
                        // configured table has the column, the source row has data under its IMDB
                        // name, and the DBRow column with that friendly name has the same data
                        // type.
                        if (configuredRow.Table.Columns.Contains(col.FriendlyColumnName)
                            && row.data.ContainsKey(col.IMDBColumnName)
                            && cc.columns.Any(c => c.FriendlyColumnName == col.FriendlyColumnName
                            && c.ColumnDataType == col.ColumnDataType))
                        {
                            configuredFactData[col.FriendlyColumnName] = row.data[col.IMDBColumnName];

                        }
                        i++;
                    }
                    // Values are laid out by table column position, and columns with no source
                    // value stay null in the array.
                    object[] readRowArray = new object[ReadTable.Columns.Count];
                    for (int j = 0; j < ReadTable.Columns.Count; j++)
                    {
                        if (dataFromRow.ContainsKey(ReadTable.Columns[j].ColumnName))
                        {
                            readRowArray[j] = dataFromRow[ReadTable.Columns[j].ColumnName];
                        }
                    }
                    object[] configuredRowArray = new object[ConfiguredTable.Columns.Count];
                    for (int k = 0; k < ConfiguredTable.Columns.Count; k++)
                    {
                        if (configuredFactData.ContainsKey(ConfiguredTable.Columns[k].ColumnName))
                        {
                            configuredRowArray[k] = configuredFactData[ConfiguredTable.Columns[k].ColumnName];
                        }
                    }
                    readRow.ItemArray = readRowArray;
                    configuredRow.ItemArray = configuredRowArray;
                    // ProcessRowForLoad receives both the read row and the configured row, and its
                    // returned row is the one used from here on.
                    configuredRow = Prep.ProcessRowForLoad(readRow, configuredRow, patterns);

                    foreach (var thisColumn in cc.columns)
                    {
                        // Each configured value is converted to its column's type before it enters
                        // the DBRow, with ValueOnTypeConversionError and the date-time patterns
                        // passed along for failed conversions.
                        cc.data[thisColumn.IMDBColumnName] = Analytics.Model.ObjectModelExtensions.ValidateData(configuredRow[thisColumn.FriendlyColumnName], thisColumn.ColumnDataType, thisColumn.ValueOnTypeConversionError, patterns);
                    }

                    // The gates short-circuit in order. Sampling only sees rows that passed the
                    // filters, so the sample is drawn from filtered rows, and the IMDDB presence
                    // check runs only on rows the sampler kept.
                    if (entireRowIsEmpty && SourceFilters.DoFiltering)
                    {
                        entireRowIsEmpty = (SourceFilters.TestFilters(configuredRow));
                    }
                    if (entireRowIsEmpty && RowSampler.DoSampling)
                    {
                        entireRowIsEmpty = RowSampler.SampleRow(cc);
                    }

                    //test if delta refresh with no new columns
                    // skip row if present in IMDDB, because 
                    // we want to add only new rows
                    if (entireRowIsEmpty && LoadMgr.Fact.IsDeltaRefreshWithNoNewColumns)
                    {
                        entireRowIsEmpty = !IsDBRowPresentInIMDDB(cc, LoadMgr.Fact);
                    }
                    FastRow FastLoadRow = null;
                    // The aggregation copy takes values from readRow rather than the prepared
                    // configuredRow, for the columns the FastTable has.
                    if (entireRowIsEmpty && selectedFactColumns.Count != 0)
                    {
                        FastLoadRow = AllDataForAggregateCalculation.AddRowEmpty();
                        foreach (var thisCol in row.columns)
                        {
                            if (FastLoadRow.Table.Columns.Contains(thisCol.FriendlyColumnName))
                                FastLoadRow[thisCol.FriendlyColumnName] = readRow[thisCol.FriendlyColumnName];
                        }
                    }

                    if (entireRowIsEmpty)
                    {
                        // The row id comes from RowIds at the position of this loaded row, so
                        // RowIds has to line up with the sequence of rows that pass the gates.
                        if (SourceReader.DataStepType == Analytics.Model.Enums.DataSetFactStepType.DeltaRowDeleted)
                        {
                            LoadMgr.Fact.LoadValue(cc, SourceReader.RowIds[valueRow++]);
                        }
                        else
                        {
                            LoadMgr.Fact.LoadValue(cc);
                        }

                        cnt++;
                    }

                    // Logs progress every CommitInterval rows read, kept or not: with an interval
                    // of 1000 and 2500 rows read, messages appear at 1000 and 2000.
                    if (readRowCount % LoadMgr.CommitInterval == 0)
                    {
                        this.SourceReader.LogProgress(Analytics.Model.Enums.DataStepLogType.None, "RowScanInprogress",
                            string.Format("Scanned {0:#,###0} rows... {1}", readRowCount, DateTimeExtensions.GetDisplayTime(System.DateTime.Now)));
                        // Remembers the count of the last progress message so the closing message
                        // does not repeat it.
                        scannedCnt = readRowCount;
                    }

                    // Stops reading once the sampler reports its sample full; the table clears
                    // below are skipped because the tables are disposed right after the loop.
                    if (RowSampler.DoSampling && RowSampler.SampleSizeFilled)
                    {
                        this.SourceReader.LogProgress(Analytics.Model.Enums.DataStepLogType.None, "RowScanInprogress", string.Format("Sampled {0:#,###0} rows... {1}", RowSampler.SampleSize, DateTimeExtensions.GetDisplayTime(System.DateTime.Now)));
                        break;
                    }

                    // A cleared RowScanContinue ends the scan after this row and is set back to
                    // true for the next scan.
                    if (!_rowScanContinue)
                    {
                        RowScanContinue = true;
                        break;
                    }
                    ReadTable.Clear();
                    ConfiguredTable.Clear();
                }
            }
            ReadTable.Dispose();
            ConfiguredTable.Dispose();

            if (LoadManager.CancelDataLoad == true)
            {
                this.SourceReader.LogProgress(Analytics.Model.Enums.DataStepLogType.None, "RowScanDone", string.Format("Cancelling row scan {1}", readRowCount, DateTimeExtensions.GetDisplayTime(System.DateTime.Now)));
                throw new Exception("Refresh process cancelled by user");
            }
            // If the last progress message already reported the final count, for example exactly
            // 2000 rows with an interval of 1000, the done entry carries an empty message.
            if (scannedCnt != readRowCount)
            {
                this.SourceReader.LogProgress(Analytics.Model.Enums.DataStepLogType.None, "RowScanDone", string.Format("Scanned a total of {0:#,###0} rows. {1}", readRowCount, DateTimeExtensions.GetDisplayTime(System.DateTime.Now)));
            }
            else
            {
                this.SourceReader.LogProgress(Analytics.Model.Enums.DataStepLogType.None, "RowScanDone", string.Empty);
            }
        }

        /// <summary>
        /// Loads a validation step's rows: each source row is copied into one reused read row,
        /// checked against the step's rules, and loaded only if the rules let it through. Rule log
        /// writers are opened before the scan and closed after it. Unlike LoadData, this path has
        /// no preparation, type conversion, sampling, filtering or cancel check.
        /// </summary>
        public void LoadValidateStepData()
        {
            bool rowContinue;
            long cnt = 0;
            long readRowCount = 0;
            long scannedCnt = 0;

            DBRow cc = DBRow.FromFactColumns(this.SourceReader.ConnectionFact.FactColumnsConfigured);
            DataTable ReadTable = this.SourceReader.ReadRowFactColumns.GetTypedDataTable();
            DataRow readRow = ReadTable.NewRow();
            ReadTable.Rows.Add(readRow);
            List<string> patterns = Analytics.Model.ValueType.GetDateTimePatterns();

            // Global variables are substituted on the result of Clone(), while the log writers
            // below are built from SourceReader.validationStep itself.
            ValidateStep valStep = (ValidateStep)((ICloneable)SourceReader.validationStep).Clone();
            //Replace GlobalVariable in rules with their values
            ReplaceGlobalVarWithValueInRule(valStep, SourceReader.imdb);
            Dictionary<string, System.IO.StreamWriter> columnLogbook = ValidationStepExpressionManager.GetAllLogFilesStreamWriters(SourceReader.validationStep, ReadTable);

            foreach (var row in this.SourceReader.DataRows())
            {
                readRowCount++;
                foreach (var thisColumn in row.columns)
                {
                    readRow[thisColumn.FriendlyColumnName] = row.data[thisColumn.IMDBColumnName];
                }
                rowContinue = true;
                if (valStep.LevelOperation == Analytics.Model.Enums.Validatelevel.Column)
                {
                    // Rules run in list order, and the first one that returns false ends rule
                    // checking for this row. ApplyColumnValidationRule receives readRow by ref and
                    // may replace it.
                    foreach (var rule in valStep.ColumnValidationRule.ValidateRuleList)
                    {
                        if (rowContinue)
                            rowContinue = ValidationStepExpressionManager.ApplyColumnValidationRule(rule, ref readRow, columnLogbook, patterns);
                    }

                    //Finally just Configure Data row
                    foreach (var thisColumn in cc.columns)
                    {
                        // Values enter the DBRow as they stand in readRow, without the
                        // ValidateData conversion that LoadData applies.
                        cc.data[thisColumn.IMDBColumnName] = readRow[thisColumn.FriendlyColumnName];
                    }
                }
                else
                {
                    foreach (var thisColumn in cc.columns)
                    {
                        cc.data[thisColumn.IMDBColumnName] = readRow[thisColumn.FriendlyColumnName];
                    }
                    // The presence result only tells ApplyRowValidationRule whether the row
                    // already exists in the IMDDB; the row is loaded only when that call returns
                    // false.
                    rowContinue = !IsDBRowPresentInIMDDB(cc, LoadMgr.Fact);
                    rowContinue = !ValidationStepExpressionManager.ApplyRowValidationRule(valStep, readRow, columnLogbook, !rowContinue);
                }

                if (rowContinue)
                {
                    LoadMgr.Fact.LoadValue(cc);
                    cnt++;
                }

                if (readRowCount % LoadMgr.CommitInterval == 0)
                {
                    this.SourceReader.LogProgress(Analytics.Model.Enums.DataStepLogType.None, "RowScanInprogress",
                        string.Format("Scanned {0:#,###0} rows... {1}", readRowCount, DateTimeExtensions.GetDisplayTime(System.DateTime.Now)));
                    scannedCnt = readRowCount;
                }

                if (!_rowScanContinue)
                {
                    RowScanContinue = true;
                    break;
                }
            }

            // Closes every rule log writer opened before the scan.
            foreach (KeyValuePair<string, System.IO.StreamWriter> item in columnLogbook)
            {
                CsvFile.CloseCsvFile(item.Value);
            }
        }

        /// <summary>
        /// Substitutes global variables in seven text fields of each column-level rule; row-level
        /// steps are left unchanged. For BETWEEN rules whose bounds both have a recognised type, it
        /// also checks the range and throws unless min is strictly less than max, so a range of 10
        /// to 10 is rejected just like 10 to 5.
        /// </summary>
        private void ReplaceGlobalVarWithValueInRule(ValidateStep valStep, IIMDBInterface IMDDB)
        {
            if (valStep.LevelOperation == Analytics.Model.Enums.Validatelevel.Column)
            {
                foreach (var rule in valStep.ColumnValidationRule.ValidateRuleList)
                {
                    rule.RuleString = GlobalVariableEvaluator.SubstituteVariables(rule.RuleString, IMDDB);
                    rule.SourceColumnExpression = GlobalVariableEvaluator.SubstituteVariables(rule.SourceColumnExpression, IMDDB);
                    rule.MinValue = GlobalVariableEvaluator.SubstituteVariables(rule.MinValue, IMDDB);
                    rule.MaxValue = GlobalVariableEvaluator.SubstituteVariables(rule.MaxValue, IMDDB);
                    rule.NewValue = GlobalVariableEvaluator.SubstituteVariables(rule.NewValue, IMDDB);
                    rule.OldValue = GlobalVariableEvaluator.SubstituteVariables(rule.OldValue, IMDDB);
                    rule.SourceValue = GlobalVariableEvaluator.SubstituteVariables(rule.SourceValue, IMDDB);

                    //Evaluate new Min and Max value for Number and dates datatype
                    if (rule.Operator.ToUpper().Contains("BETWEEN"))
                    {
                        string minValue;
                        string maxValue;

                        minValue = rule.MinValue;
                        maxValue = rule.MaxValue;
                        if (rule.SourceExprType == Analytics.Model.Enums.DataType.Date || rule.SourceExprType == Analytics.Model.Enums.DataType.Time)
                        {
                            // Date and time bounds have any # marks removed before their type is
                            // inspected and converted.
                            minValue = minValue.Replace("#", "");
                            maxValue = maxValue.Replace("#", "");
                        }

                        // Bounds without a recognised type skip the range check entirely, and
                        // source types other than Numeric, Date and Time pass it without
                        // comparison.
                        if (Analytics.Model.ValueType.ValueTypeInfo(minValue) != Analytics.Model.Enums.DataType.None &&
                            Analytics.Model.ValueType.ValueTypeInfo(maxValue) != Analytics.Model.Enums.DataType.None)
                        {
                            bool continueLoad = true;
                            if (rule.SourceExprType == Analytics.Model.Enums.DataType.Numeric)
                            {
                                double numberMin = Convert.ToDouble(minValue);
                                double numberMax = Convert.ToDouble(maxValue);
                                continueLoad = numberMin < numberMax;
                            }
                            else if (rule.SourceExprType == Analytics.Model.Enums.DataType.Date || rule.SourceExprType == Analytics.Model.Enums.DataType.Time)
                            {
                                DateTime minDate = DateTime.MinValue;
                                Analytics.Model.ValueType.ConvertToDateFormat(minValue, out minDate);
                                DateTime maxDate = DateTime.MinValue;
                                Analytics.Model.ValueType.ConvertToDateFormat(maxValue, out maxDate);
                                continueLoad = minDate < maxDate;
                            }

                            if (!continueLoad)
                                throw new Exception("Invalid validation rule where min value is greater than max value.");

                        }
                    }
                }
            }

        }

        /// <summary>
        /// Asks the fact whether the configured row already exists. LoadData uses it for the
        /// delta-refresh gate and LoadValidateStepData on its row-level path.
        /// </summary>
        public bool IsDBRowPresentInIMDDB(DBRow configuredDBRow, IMDBFact dbFact)
        {
            bool returnVal = dbFact.RowExistInIMDB(configuredDBRow);
            return returnVal;
        }
    }
}
