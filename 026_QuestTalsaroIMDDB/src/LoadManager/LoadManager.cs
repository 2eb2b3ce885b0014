/*
 * Loads rows from a query reader, a DataTable or a FastTable into an in-memory fact built by a
 * DataStoreEngine, and tests DataRow dates against relative fiscal-period filters. The
 * reader-driven loads run in one transaction: they prepare and open the fact, start the
 * transaction, stream the rows, compute any aggregated calculated columns, then commit through
 * FinalizeLoad or roll back on an exception. The status held in refreshStatus decides whether
 * FinalizeLoad commits or rolls back. The static CancelDataLoad flag and the iterator's
 * RowScanContinue flag are shared across instances and are reset when each reader load ends.
 * DateBusinessFilter is a standalone row predicate that ORs a set of business filters over one
 * date column.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using Quest.Analytics.DataStore;
using Quest.Analytics.Model.Schema;
using System.Data;
using Quest.Talsaro.IMDDB.CatalogManager;
using Quest.Talsaro.IMDDB.Expressions;
using Quest.Analytics.Model.Exceptions;
using Quest.Talsaro.IMDDB;

namespace Quest.Talsaro.IMDDB.LoadManager
{
    /// <summary>
    /// Row predicate over one date column: a row passes when at least one of its business filters
    /// matches the column's value, judged in fiscal terms from a configurable start-of-year month.
    /// </summary>
    class DateBusinessFilter
    {
        /// <summary>
        /// Name of the DataRow column read by every test; its value must convert to DateTime.
        /// </summary>
        public string ColumnName;
        public List<BusinessFilter> listBizFilter = new List<BusinessFilter>();
        /// <summary>
        /// Keeps the caller's list itself, so changes the caller makes to it later are seen here.
        /// It also sets each filter's type once, using the catalog-wide start of year rather than a
        /// value passed per call.
        /// </summary>
        public DateBusinessFilter(string colName, List<BusinessFilter> bizFilters)
        {
            ColumnName = colName;
            listBizFilter = bizFilters;
            foreach (BusinessFilter b in listBizFilter)
                b.SetBizFilterType(CatalogManager.CatalogManager.START_OF_YEAR);
        }
        /// <summary>
        /// ORs the filters and stops at the first that passes. An empty list returns true. If none
        /// pass, the result of the last filter tested, which is false, is returned.
        /// </summary>
        public bool PassBizFilterCondition(DataRow row, int startOfYear)
        {
            bool result = true;
            foreach (BusinessFilter b in listBizFilter)
            {
                result = TestBizFilter(b, row, startOfYear);
                if (result)
                    break;
            }
            return result;
        }
        /// <summary>
        /// Computes the current and previous fiscal year, quarter and month from DateTime.Now on
        /// every call, then compares the row's value against them according to the filter type.
        /// Each case converts the row date through the same DateTimeExtensions helpers, so both
        /// sides use the same fiscal calendar.
        /// </summary>
        private bool TestBizFilter(BusinessFilter bizF, DataRow row, int startOfYear)
        {
            bool passFilter = true;
            int currYear = DateTimeExtensions.GetYear(DateTime.Now.Year, DateTime.Now.Month, startOfYear);
            string currQrt = DateTimeExtensions.GetQuarter(DateTime.Now, startOfYear);
            int currMnt = DateTimeExtensions.GetVirtualMonth(DateTime.Now.Month, startOfYear);
            // The previous fiscal year is the current fiscal year minus one. Every
            // "Last...Standard" and "Last..." case below compares the row's fiscal year with this
            // value.
            int LastyearStd = DateTimeExtensions.GetYear(DateTime.Now.Year, DateTime.Now.Month, startOfYear) - 1;
            // Builds the quarter label as "Q" plus a number so it can be compared directly with
            // the strings that GetQuarter returns.
            string LastQrt = "Q" + DateTimeExtensions.GetLastQuarterInNum(DateTime.Now, startOfYear).ToString();
            int LastMnt = DateTimeExtensions.GetVirtualMonth(DateTime.Now.Month, startOfYear) - 1;
            DateTime aCurrentDate = DateTime.Now;
            int currentYear = DateTimeExtensions.GetYear(aCurrentDate.Year, aCurrentDate.Month, startOfYear);
            int currentMonth = DateTimeExtensions.GetVirtualMonth(aCurrentDate.Month, startOfYear); 
            // When the current virtual month is the first of the fiscal year, the month before it
            // becomes 12. Only the month number is wrapped here; the year each case compares with
            // is chosen separately in that case.
            if (LastMnt == 0)
                LastMnt = 12;
            // The cell is converted on each call, so a value that cannot be converted to a date,
            // such as DBNull, throws instead of failing the filter.
            DateTime dataVal = Convert.ToDateTime(row[this.ColumnName]);
            // Any filter type that no case names leaves passFilter at its initial true, so the row
            // passes.
            switch (bizF.BizFilterType)
            {
                case BizFilterExpType.CurrentYearStandard:
                    // Passes when the row's fiscal year equals the current fiscal year, whatever
                    // its month.
                    passFilter = DateTimeExtensions.GetYear(dataVal.Year, dataVal.Month, startOfYear) == currYear;
                    break;
                case BizFilterExpType.LastYearStandard:
                    passFilter = DateTimeExtensions.GetYear(dataVal.Year, dataVal.Month, startOfYear) == LastyearStd;
                    break;
                case BizFilterExpType.FirstNYearStandard:
                    // Passes when the row's fiscal year is in the filter's YearFirstNList. The
                    // quarter and month cases below look up YearSecondNList instead.
                    passFilter = bizF.YearFirstNList.Contains(DateTimeExtensions.GetYear(dataVal.Year, dataVal.Month, startOfYear));
                    break;
                case BizFilterExpType.CurrentQuarterStandard:
                    // Both the fiscal year and the quarter label must match now. For example, with
                    // the fiscal year starting in the current calendar year, a row dated this
                    // month passes.
                    passFilter = DateTimeExtensions.GetYear(dataVal.Year, dataVal.Month, startOfYear) == currYear && DateTimeExtensions.GetQuarter(dataVal, startOfYear) == currQrt;
                    break;
                case BizFilterExpType.LastQuarterStandard:
                    passFilter = DateTimeExtensions.GetYear(dataVal.Year, dataVal.Month, startOfYear) == LastyearStd && DateTimeExtensions.GetQuarter(dataVal, startOfYear) == currQrt;
                    break;
                case BizFilterExpType.FirstNQuarterStandard:
                    passFilter = bizF.YearSecondNList.Contains(DateTimeExtensions.GetYear(dataVal.Year, dataVal.Month, startOfYear)) && DateTimeExtensions.GetQuarter(dataVal, startOfYear) == currQrt;
                    break;
                case BizFilterExpType.CurrentQuarter:
                    // Pairs the current fiscal year with the previous-quarter label LastQrt. The
                    // Standard variants above compare with currQrt instead.
                    passFilter = DateTimeExtensions.GetYear(dataVal.Year, dataVal.Month, startOfYear) == currYear && DateTimeExtensions.GetQuarter(dataVal, startOfYear) == LastQrt;
                    break;
                case BizFilterExpType.LastQuarter:
                    passFilter = DateTimeExtensions.GetYear(dataVal.Year, dataVal.Month, startOfYear) == LastyearStd && DateTimeExtensions.GetQuarter(dataVal, startOfYear) == LastQrt;
                    break;
                case BizFilterExpType.FirstNQuarter:
                    passFilter = bizF.YearSecondNList.Contains(DateTimeExtensions.GetYear(dataVal.Year, dataVal.Month, startOfYear)) && DateTimeExtensions.GetQuarter(dataVal, startOfYear) == LastQrt;
                    break;
                case BizFilterExpType.LastNQuarter:
                    // Delegates to the quarter-list check, passing the catalog start of year
                    // rather than this call's startOfYear argument.
                    passFilter = ValidateLastNQuarter(dataVal, ColumnName, 5,bizF, CatalogManager.CatalogManager.START_OF_YEAR);
                    break;
                case BizFilterExpType.CurrentMonthStandard:
                    // The row's fiscal year and virtual month must both equal the current ones.
                    passFilter = DateTimeExtensions.GetYear(dataVal.Year, dataVal.Month, startOfYear) == currYear && DateTimeExtensions.GetVirtualMonth(dataVal.Month, startOfYear) == currMnt;
                    break;
                case BizFilterExpType.LastMonthStandard:
                    passFilter = DateTimeExtensions.GetYear(dataVal.Year, dataVal.Month, startOfYear) == LastyearStd && DateTimeExtensions.GetVirtualMonth(dataVal.Month, startOfYear) == currMnt;
                    break;
                case BizFilterExpType.FirstNMonthStandard:
                    passFilter = bizF.YearSecondNList.Contains(DateTimeExtensions.GetYear(dataVal.Year, dataVal.Month, startOfYear)) && DateTimeExtensions.GetVirtualMonth(dataVal.Month, startOfYear) == currMnt;
                    break;
                case BizFilterExpType.CurrentMonth:
                    // Pairs the current fiscal year with the wrapped previous month LastMnt.
                    passFilter = DateTimeExtensions.GetYear(dataVal.Year, dataVal.Month, startOfYear) == currYear && DateTimeExtensions.GetVirtualMonth(dataVal.Month, startOfYear) == LastMnt;
                    break;
                case BizFilterExpType.LastMonth:
                    passFilter = DateTimeExtensions.GetYear(dataVal.Year, dataVal.Month, startOfYear) == LastyearStd && DateTimeExtensions.GetVirtualMonth(dataVal.Month, startOfYear) == LastMnt;
                    break;
                case BizFilterExpType.FirstNMonth:
                    passFilter = bizF.YearSecondNList.Contains(DateTimeExtensions.GetYear(dataVal.Year, dataVal.Month, startOfYear)) && DateTimeExtensions.GetVirtualMonth(dataVal.Month, startOfYear) == LastMnt;
                    break;
                case BizFilterExpType.LastNMonth:
                    // Passes when the row's virtual month is in MonthFirstNList and the row falls
                    // in the current fiscal year.
                    passFilter = bizF.MonthFirstNList.Contains(DateTimeExtensions.GetVirtualMonth(dataVal.Month, startOfYear)) && DateTimeExtensions.GetYear(dataVal.Year, dataVal.Month, startOfYear) == currYear;
                    break;
                case BizFilterExpType.LastNMonthLastYear:
                    // Same month-list test as the case above, but limited to the previous fiscal
                    // year.
                    passFilter = bizF.MonthFirstNList.Contains(DateTimeExtensions.GetVirtualMonth(dataVal.Month, startOfYear)) && DateTimeExtensions.GetYear(dataVal.Year, dataVal.Month, startOfYear) == LastyearStd;
                    break;
                case BizFilterExpType.NLastYearNLastMonth:
                    // Both lists must match: the row's fiscal year must be in YearSecondNList and
                    // its virtual month in MonthFirstNList.
                    passFilter = bizF.YearSecondNList.Contains(DateTimeExtensions.GetYear(dataVal.Year, dataVal.Month, startOfYear)) &&
                        bizF.MonthFirstNList.Contains(DateTimeExtensions.GetVirtualMonth(dataVal.Month, startOfYear));
                    break;
            }
            return passFilter;
        }
        /// <summary>
        /// Checks the row against the filter's QuarterNList, which maps each fiscal year to its
        /// allowed quarter labels. An empty map skips the loop and returns true. The i counter
        /// tracks when the last key has been reached.
        /// </summary>
        private bool ValidateLastNQuarter(DateTime dataVal, string ColumnName, int nValue, BusinessFilter bizF, int startOfYear)
        {
            bool passFilter = true;
            Dictionary<int, List<string>> aQrtLst = new Dictionary<int, List<string>>();
            // The map created on the line above is replaced by the filter's own map, so the
            // lookups read the filter's data.
            aQrtLst = bizF.QuarterNList;
            int i = 0;
            // Each key is a fiscal year. The row's quarter must appear in that year's list and the
            // row's fiscal year must equal the key. A match on any key returns true.
            foreach (int k in aQrtLst.Keys)
            {
                if (aQrtLst[k].Contains(Convert.ToString(DateTimeExtensions.GetQuarter(dataVal, startOfYear))) && k == DateTimeExtensions.GetYear(dataVal.Year, dataVal.Month, startOfYear))
                {
                    passFilter = true;
                    break;
                }
                passFilter = false;
                i = i + 1;
                // On the last key no key has matched, so the row fails.
                if (i == aQrtLst.Keys.Count && !passFilter)
                {
                    if (!aQrtLst[k].Contains(Convert.ToString(DateTimeExtensions.GetQuarter(dataVal, startOfYear))) || k != DateTimeExtensions.GetYear(dataVal.Year, dataVal.Month, startOfYear))
                    {
                        passFilter = false;
                        break;
                    }
                    else
                        passFilter = true;
                }
            }
            // Returns true when some key matched, or when the map was empty, and false otherwise.
            return passFilter;
        }
    }

    /// <summary>
    /// Moves data into the in-memory fact store through a DataStoreEngine. Each public load method
    /// takes a fact from InitDBFact and keeps the fact in the Fact field, which later helpers and
    /// FinalizeLoad read.
    /// </summary>
    public class LoadManager
    {
        protected DataStoreEngine _datastore { get; set; }

        protected IIMDBInterface _imdbInterface { get; set; }

        /// <summary>
        /// Fact starts as null. The catch and finally blocks of the reader loads test it for null
        /// before they touch it.
        /// </summary>
        public LoadManager(IIMDBInterface imdb, DataStoreEngine ds)
        {
            _datastore = ds;
            _imdbInterface = imdb;
            Fact = null;
        }

        /// <summary>
        /// This flag determine should this load be done by single thread or multiple thread
        /// </summary>
        public bool threadWrites = false;
        /// <summary>
        /// Threads used for read operations
        /// </summary>
        public int threadReadCount = 0;

        /// <summary>
        /// Number of rows loaded by CreateFactTableByDataTable between incremental commits; at the
        /// default of 50000, the flags are set after rows 50000, 100000 and so on.
        /// </summary>
        public int CommitInterval = 50000;
        /// <summary>
        /// Flag to cancel any active refresh of data into fact.
        /// </summary>
        public static bool CancelDataLoad
        {
            get;
            set;
        }
        public IMDBFact Fact = null;
        /// <summary>
        /// Reader of the load in progress; OnFactProgress and the aggregate-evaluator setup read it
        /// after the load has begun.
        /// </summary>
        private DataReader _reader;
        private DataSetFact mDataset { get; set; }
        /// <summary>
        /// Set to BadDataLoad at the start of a load and to Success only after all rows are in;
        /// FinalizeLoad commits only when it is not BadDataLoad.
        /// </summary>
        private RefreshStatus refreshStatus;

        public delegate void ColumnEvent(object value, FactColumnDataValueEventArgs e);

        #region DataSetReader

        /// <summary>
        /// Each reader load runs these steps in order: check for cancel, prepare the datastore and
        /// fact, open the fact, start the transaction, iterate the rows, compute aggregates, then
        /// finalize. Because the catch rethrows, the method either returns the result of
        /// FinalizeLoad, which is true after Success, or throws.
        /// </summary>
        public bool LoadDataInIMDDB(DataReader reader)
        {
            bool bStatus = true;
            _reader = reader;
            mDataset = reader.ConnectionFact;
            Object inTrans = null;
            this.refreshStatus = RefreshStatus.BadDataLoad;

            try
            {
                // Thrown before any transaction exists, so the catch skips the rollback; the
                // finally still clears the cancel flag, so the next call runs.
                if (CancelDataLoad) throw new Exception("Refresh process cancelled by user");
                
                reader.LogProgress(DataStepLogType.Progress, "Start", ("Load Started... " + DateTime.Now.GetDisplayTime()));

                _datastore.OnPrepareForLoad();
                Fact = _datastore.InitDBFact(reader.ConnectionFact, true);
                Fact.PrepareForLoad(reader.ConnectionFact.DataSource.RefreshMode, reader.IsDataSourceStepReader);
                Fact.OnProgress += OnFactProgress;

                // The iterator is disposed at the end of the using block even when loading throws,
                // before the catch and finally blocks run.
                using (LoadReaderIteraror rdrIterator = new LoadReaderIteraror(reader, this))
                {
                    Fact.Open(OpenMode.CreateOrChange);
                    Fact.StartTransaction();
                    // Marker that the transaction is open; the catch rolls back only when it is
                    // set, so failures in setup do not roll back a transaction that was never
                    // started.
                    inTrans = 1;
                    rdrIterator.LoadData();

                    // Runs after all rows are loaded, because the aggregate evaluators read the
                    // full data set that the iterator collected.
                    ProcessAggregateCalculations(Fact, rdrIterator);
                    this.refreshStatus = RefreshStatus.Success;
                    bStatus = FinalizeLoad(reader.ConnectionFact);
                    reader.LogProgress(DataStepLogType.Progress, "Start", ("Processing complete... " + DateTime.Now.GetDisplayTime()));
                }
            }
            catch (Exception ex)
            {
                this.refreshStatus = RefreshStatus.BadDataLoad;
                bStatus = false;
                // On a cancel, each source column's key and FMR buffers are emptied so that partly
                // loaded data is not left in them.
                if (CancelDataLoad && Fact != null)
                {
                    foreach(IMDBObject column in Fact.DBSourceColumns)
                    {
                        column.ClearFmrByKeyBuffer();
                        column.ClearFmrByRowBuffer();
                        column.ClearKeyBuffer();
                    }
                }
                if (inTrans != null) 
                {
                    Fact.RollbackTransaction();
                    Fact.Close(false);
                }
                throw;
            }
            finally
            {
                // Resets the static iterator and fact cancel flags and detaches the progress
                // handler on every exit path, so the next load starts clean and this instance
                // stops receiving the fact's events.
                LoadReaderIteraror.RowScanContinue = true;
                CancelDataLoad = false;
                IMDBFact.CancelDataLoad = false;
                if(Fact != null)
                    Fact.OnProgress -= OnFactProgress;
                _datastore.OnLoadFinished();
            }
            return bStatus;
        }

        /// <summary>
        /// Forwards to the reader only events in the "close" category, with a display timestamp
        /// added; other categories are dropped, as are all events when no reader is set.
        /// </summary>
        private void OnFactProgress(IMDBFact sender, string eventCategory, string msg)
        {
            if (eventCategory == "close" && _reader != null)
                _reader.OnProgress(DataStepLogType.Progress, "C", msg + " " + DateTime.Now.GetDisplayTime());
        }

        /// <summary>
        /// Writes the transactions per IMDB Specification.
        /// One transaction - if no errors getting committed else will be rolled back
        /// </summary>
        /// <returns>Returns true if data loading succeeds , else false</returns>
        public bool FinalizeLoad(DataSetFact factTable)
        {
            // The factTable argument is not read; the outcome depends only on refreshStatus and
            // CancelDataLoad.
            bool bStatus = true;
            if (this.refreshStatus != RefreshStatus.BadDataLoad)
            {
                // Write to transaction log the successful data load to transaction log
                Fact.CommitTransaction();
                // The commit is made first. Passing !CancelDataLoad then closes without whatever
                // the true argument triggers if a cancel was requested during the load.
                Fact.Close(!CancelDataLoad);
            }
            else
            {
                bStatus = false;
                // Write to transaction log the failed data load to transaction log
                Fact.RollbackTransaction();
                Fact.Close(false);
            }
            return bStatus;
        }

        /// <summary>
        /// Evaluators and calculatedColumns are paired by position. Both come from
        /// Fact.DBSourceColumns filtered on IsAggregatedCalcualtedColumn in the same order, so
        /// evaluator k fills calculated column k.
        /// </summary>
        private void ProcessAggregateCalculations(IMDBFact Fact, LoadReaderIteraror rdrIterator)
        {
            List<STSDBColumn> calculatedColumns = Fact.DBSourceColumns.Where(c => c.IsAggregatedCalcualtedColumn == true).Select(c => (STSDBColumn)c).ToList();

            if (calculatedColumns.Count > 0)
            {
                
                //Initialize evaluators required for aggregate calculation
                MirandaList<FactColumn> requiredSourceColumns = this.mDataset.GetAllSourceFactColumnsForAggreagation();
                List<ExpressionEvaluator> evaluators = InitExpressionEvaluators(requiredSourceColumns, rdrIterator);
                
                int counter = 0;
                foreach (ExpressionEvaluator evaluator in evaluators)
                {
                    //Calculate the aggregation Column and load the data
                    CalculateAggregationandLoadValue(evaluator, calculatedColumns[counter]);
                    counter++;
                }
                // Clears the collected row data once all aggregates are computed, since nothing
                // after this reads it.
                if (rdrIterator.AllDataForAggregateCalculation != null) rdrIterator.AllDataForAggregateCalculation.Clear();
            }
        }
        /// <summary>
        /// Builds one evaluator per aggregated calculated column, in column order. Each evaluator
        /// reads the iterator's collected data and gets its expression from the configured fact
        /// column at the same index.
        /// </summary>
        private List<ExpressionEvaluator> InitExpressionEvaluators(MirandaList<FactColumn> requiredSourceColumns, LoadReaderIteraror rdrIterator)
        {
            List<ExpressionEvaluator> evaluators = new List<ExpressionEvaluator>();
            foreach (IMDBObject col in Fact.DBSourceColumns)
            {
                if (col.IsAggregatedCalcualtedColumn == true)
                {
                    ExpressionEvaluator evaluator = new ExpressionEvaluator(ExpressionContext.DataProfile);
                    evaluator.FastTable = rdrIterator.AllDataForAggregateCalculation;
                    evaluator.Dataset = this._reader.ConnectionFact;
                    // Assumes DBSourceColumns and FactColumnsConfigured are parallel lists; the
                    // index of the DB column picks its configuration.
                    FactColumn anchor = _reader.ConnectionFact.FactColumnsConfigured[Fact.DBSourceColumns.IndexOf(col)];
                    // A column mapped to a domain column combines the domain's source expression
                    // with its own through GetMappedExpression; an unmapped column uses its
                    // Expression directly.
                    string originalExpression = anchor.MappedDomainColumn == null ? anchor.Expression : ModelStringExtensions.GetMappedExpression(anchor.MappedDomainColumn.Properties.SourceExpression, anchor.Properties.SourceExpression);
                    // Expands references to other aggregated calculated fields before parsing, so
                    // the evaluator receives an expression built from source fields.
                    originalExpression = this._reader.ConnectionFact.SubtituteCalcualatedFields(originalExpression, CalculationTypes.AggregatedCalculated);
                    evaluator.SetExpression(originalExpression,_imdbInterface);
                    evaluator.AllData = requiredSourceColumns.GetDataTable();
                    evaluators.Add(evaluator);
                }
            }
            return evaluators;
        }

        /// <summary>
        /// Collects the distinct source fact columns that all aggregated calculated columns
        /// reference, matched by friendly name, so each column is added once no matter how many
        /// expressions use it.
        /// </summary>
        public MirandaList<FactColumn> GetRequiredFactColumnsForAggreagation()
        {
            IEnumerable<IMDBObject> CALCULATEDCOLUMNS = from IMDBObject c in Fact.DBSourceColumns
                                                        where c.IsAggregatedCalcualtedColumn
                                                        select c;
            MirandaList<FactColumn> requiredSourceColumns = new MirandaList<FactColumn>();
            List<STSDBColumn> calculatedColumns = CALCULATEDCOLUMNS.Select(c => (STSDBColumn)c).ToList();
            foreach (IMDBObject col in calculatedColumns)
            {
                // A fresh DataSetFact over the reader's row columns, used only to resolve which
                // columns an expression refers to.
                DataSetFact refreshFact = new DataSetFact();
                refreshFact.FactColumnsConfigured = this._reader.ReadRowFactColumns;
                
                // The substituted expression is written to this clone, and its source expression
                // is set to match before the references are looked up.
                FactColumn clonedFC = (FactColumn)_reader.ConnectionFact.FactColumnsConfigured[Fact.DBSourceColumns.IndexOf(col)].Clone();
                  
                clonedFC.Expression = Quest.Talsaro.IMDDB.Expressions.Parser.SubtituteCalcualatedFields(clonedFC.Expression, this._reader.ConnectionFact, CalculationTypes.AggregatedCalculated);
                clonedFC.Properties.SourceExpression = clonedFC.Expression;
                List<FactColumn> referencedColumns = refreshFact.GetReferencedFactColumnsByExpression(clonedFC);

                foreach (FactColumn ac in referencedColumns)
                {
                    if (requiredSourceColumns.FindByFriendlyName(ac) == null)
                        requiredSourceColumns.Add(ac);
                }
            }
            return requiredSourceColumns;
        }

        /// <summary>
        /// Loads the evaluator's results into the column one value at a time, in the order the
        /// result yields them.
        /// </summary>
        private void CalculateAggregationandLoadValue(ExpressionEvaluator eval, IMDBObject dbCol)
        {
            var result = eval.GetCalculatedData(false, false);
            foreach (var pfrow in result)
            {
                dbCol.LoadValue(pfrow.Value);
            }
        }
        
        #endregion

        #region DataSet Preview

        /// <summary>
        /// This load method is used for preview data for each step. Previous step column fact mapped with IMDD
        /// This mapping is stored context or aggregate table cache
        /// </summary>
        /// <param name="reader">Data Reader object is prepared by the Query Engine</param>
        /// <returns>Returns true if data transfered successfully, false otherwise</returns>
        public bool LoadValidateStepDataInIMDDB(DataReader reader)
        {
            bool bStatus = true;
            _reader = reader;
            mDataset = reader.ConnectionFact;
            Object inTrans = null;
            this.refreshStatus = RefreshStatus.BadDataLoad;
            try
            {
                if (CancelDataLoad) throw new Exception("Refresh process cancelled by user");

                reader.LogProgress(DataStepLogType.Progress, "Start", ("Load Started... " + DateTime.Now.GetDisplayTime()));

                _datastore.OnPrepareForLoad();
                Fact = _datastore.InitDBFact(reader.ConnectionFact, true);
                Fact.PrepareForLoad(reader.ConnectionFact.DataSource.RefreshMode,reader.IsDataSourceStepReader);
                Fact.OnProgress += OnFactProgress;

                using (LoadReaderIteraror rdrIterator = new LoadReaderIteraror(reader, this))
                {
                    Fact.Open(OpenMode.CreateOrChange);
                    Fact.StartTransaction();
                    inTrans = 1;
                    // Uses the step-validation iteration; no aggregated calculated columns are
                    // processed on this path.
                    rdrIterator.LoadValidateStepData();
                    this.refreshStatus = RefreshStatus.Success;
                    bStatus = FinalizeLoad(reader.ConnectionFact);

                    reader.LogProgress(DataStepLogType.Progress, "Start", ("Processing complete... " + DateTime.Now.GetDisplayTime()));
                }
            }
            catch
            {
                this.refreshStatus = RefreshStatus.BadDataLoad;
                bStatus = false;
                if (CancelDataLoad && Fact != null)
                {
                    foreach (IMDBObject column in Fact.DBSourceColumns)
                    {
                        column.ClearFmrByKeyBuffer();
                        column.ClearFmrByRowBuffer();
                        column.ClearKeyBuffer();
                    }
                }
                if (inTrans != null)
                {
                    Fact.RollbackTransaction();
                    Fact.Close(false);
                }
                throw;
            }
            finally
            {
                LoadReaderIteraror.RowScanContinue = true;
                CancelDataLoad = false;
                IMDBFact.CancelDataLoad = false;
                if (Fact != null)
                    Fact.OnProgress -= OnFactProgress;
                _datastore.OnLoadFinished();
            }
            return bStatus;
        }

        #endregion

        #region DataTable Previews
        /// <summary>
        /// Loads a DataTable into a fresh fact with a full refresh, keeping the previous step's
        /// columns as the last refreshed ones. The status is set to Success before FinalizeLoad
        /// so that the table loaded here is committed.
        /// </summary>
        public bool CreateFactTable(DataSetFact factTable, DataTable data, MirandaList<FactColumn> previousStepfactColumns)
        {
            bool retStatus = true;
            mDataset = factTable;
            Object inTrans = null;
            try
            {
                Fact = _datastore.InitDBFact(factTable, true);
                // Sets the previous step's columns before PrepareForLoad, which then runs as a
                // full refresh with the step-reader flag set to true.
                Fact.InitLastRefreshedColumns(previousStepfactColumns);

                Fact.PrepareForLoad(RefreshMode.FullRefresh, true);

                Fact.OnProgress += OnFactProgress;

                Fact.Open(OpenMode.CreateOrChange);
                Fact.StartTransaction();
                inTrans = 1;

                CreateFactTableByDataTable(factTable, data);

                this.refreshStatus = RefreshStatus.Success;
                retStatus = FinalizeLoad(factTable);
            }
            catch
            {
                retStatus = false;

                if (inTrans != null) 
                {
                    Fact.RollbackTransaction();
                    Fact.Close(false);
                }
                throw;
            }
            finally
            {
                // Detaches the handler without a null check, so this relies on Fact having been
                // assigned.
                Fact.OnProgress -= OnFactProgress;
                _datastore.OnLoadFinished();
            }
            return retStatus;
        }

        /// <summary>
        /// Copies each DataTable row into one reused DBRow. Values are read by FriendlyColumnName
        /// and stored by IMDBColumnName, then the row is passed to Fact.LoadValue.
        /// </summary>
        private void CreateFactTableByDataTable(DataSetFact factTable, DataTable data)
        {
            int commitCount = 0;
            DBRow Row = DBRow.FromFactColumns(factTable.FactColumnsConfigured);

            // Turns off the aggregated flag on every column, so values that are already calculated
            // in the table load as plain data.
            foreach (IMDBObject col in this.Fact.DBSourceColumns)
            {
                col.IsAggregatedCalcualtedColumn = false;
            }
            
            foreach (DataRow aRow in data.Rows)
            {
                foreach (DBColumn c in Row.columns)
                {
                    Row.data[c.IMDBColumnName] = aRow[c.FriendlyColumnName];
                }
                Fact.LoadValue(Row);
                commitCount = commitCount + 1;
                // A CommitInterval of zero makes this modulo throw DivideByZeroException on the
                // first row.
                if (commitCount % CommitInterval == 0)  //write incremental commit to flush transactional memory
                {
                    foreach (IMDBObject col in Fact.DBSourceColumns)
                    {
                        // Only sets a flag on each column; the columns act on it, and the load
                        // goes on without a commit here.
                        col.ExecuteIncrementalCommit = true;
                    }
                }
            }
            
        }
        //Fact Temporary Table  for PublishDataLoadInIMDDB operations
        public bool PublishDataLoadInIMDDB(DataSetFact connectionFact, Quest.FastData.FastTable factData)
        {
            bool retStatus = true;
            IMDBFact tempFact = null;
            try
            {
                _datastore.OnPrepareForLoad();
                tempFact = _datastore.InitDBFact(connectionFact, true);
                tempFact.PrepareForLoad(RefreshMode.FullRefresh, false);

                tempFact.Open(OpenMode.CreateOrChange);

                // A single DBRow is reused for all rows; each configured column is copied from the
                // FastRow under the same IMDB column name, overwriting the previous row's values.
                DBRow row = DBRow.FromFactColumns(connectionFact.FactColumnsConfigured);
                foreach (Quest.FastData.FastRow aRow in factData.Rows)
                {
                    foreach (FactColumn fc in connectionFact.FactColumnsConfigured)
                    {
                        row.data[fc.IMDBColumnName] = aRow[fc.IMDBColumnName];
                    }
                    tempFact.LoadValue(row);
                }

                tempFact.CommitTransaction();
                // Closes with true after the commit; on an exception neither call is made, and
                // only OnLoadFinished runs.
                tempFact.Close(true);
            }
            catch
            {
                retStatus = false;
                throw;
            }
            finally
            {
                _datastore.OnLoadFinished();
            }
            return retStatus;
        }
        #endregion
    }
}
