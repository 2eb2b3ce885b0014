/*
 * Keeps one analysis session: a list of datasets, the joins between them, and one Filter per
 * dataset keyed by dataset name, each holding per-column entries keyed by the column's
 * FilterKeyName. A filter change is first written into those per-column dictionaries, then pushed
 * to the imdb handle by calling SetObjClassFilter, SetFilterRemoveState and GetActiveFilterFact in
 * that order. It is then copied to datasets that share the column and pushed to joined datasets
 * through shared filter fact tables. Removing a dataset cascades to datasets that hang only on it.
 * The session can be cloned, persisted to and loaded from XML, and disposed, which asks imdb to
 * clear its filter fact tables.
 */
namespace Quest.Analytics.Model.DataSession
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;
    using System.Xml.Serialization;

    using Newtonsoft.Json;

    using Quest.Analytics.Model.Enums;
    using Quest.Analytics.Utils;
    using Quest.Analytics.Utils.Resources;

    /// <summary>
    /// The dataset list and join collection are readonly references that the methods change in
    /// place; only sessionFilters is ever replaced, and only by Clone.
    /// </summary>
    public class DBSession : ICloneable, IDisposable, IComponentXML
    {
        /// <summary>
        /// A new Guid per constructed session, overwritten by Load; CreateFilterInstance and
        /// Filter.CreateCopy stamp filters with it, so filters created before Load carry the
        /// constructor's id.
        /// </summary>
        private Guid sessionId;

        /// <summary>
        ///     key- dataset name
        ///     Value- Filter
        /// </summary>
        private Dictionary<string, Filter> sessionFilters;

        /// <summary>
        ///     List of datasets
        /// </summary>
        private readonly List<DataSetFact> dataSets;

        /// <summary>
        /// Join pairs between datasets; every propagation step looks up shared columns and related
        /// datasets here, so datasets added without a join have no neighbours to update.
        /// </summary>
        private readonly ViewJoinCollection joinSettings;

        /// <summary>
        /// Backend handle that every filter change is pushed to; it is excluded from JSON and XML
        /// serialization, so only the constructor sets it and Load leaves it as it was.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public IIMDBInterface imdb;

        /// <summary>
        /// Set by Dispose(bool) so that later Dispose calls skip clearing imdb filter fact tables.
        /// </summary>
        private bool disposed = false;

        public Guid SessionID
        {
            get
            {
                return this.sessionId;
            }
        }

        public int DatasetCount
        {
            get
            {
                return this.dataSets.Count;
            }
        }

        /// <summary>
        /// Builds a new dictionary on each read, mapping each dataset name to its filter's
        /// ViewFilterFact; changing the result does not touch sessionFilters.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public Dictionary<string, string> FilterFacts
        {
            get
            {
                Dictionary<string, string> rtn = new Dictionary<string, string>();
                foreach (KeyValuePair<string, Filter> kvp in this.sessionFilters)
                {
                    rtn.Add(kvp.Key, kvp.Value.ViewFilterFact);
                }

                return rtn;
            }
        }

        /// <summary>
        /// Returns the live dictionary, so callers that change it change the session's filters
        /// directly.
        /// </summary>
        public Dictionary<string, Filter> SessionFilters
        {
            get
            {
                return this.sessionFilters;
            }
        }

        public ViewJoinCollection JoinSettings
        {
            get
            {
                return this.joinSettings;
            }
        }

        /// <summary>
        /// Returns the live list; adding to it bypasses join validation and filter creation.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public List<DataSetFact> Datasets
        {
            get
            {
                return this.dataSets;
            }
        }

        /// <summary>
        /// Round-trips through GetXml and Load as the enum member's name.
        /// </summary>
        public JoinType DefaultJoin = JoinType.NotSpecified;

        /// <summary>
        /// Every collection starts empty; the filter for a dataset is created when that dataset is
        /// added, or lazily by GetFilterInstance with AddNew set.
        /// </summary>
        public DBSession(IIMDBInterface dbHandle)
        {
            sessionId = Guid.NewGuid();
            imdb = dbHandle;
            dataSets = new List<DataSetFact>();
            joinSettings = new ViewJoinCollection();
            sessionFilters = new Dictionary<string, Filter>();
        }

        /// <summary>
        /// Nothing changes unless the join collection accepts the pair; an invalid join skips the
        /// dataset silently. On success the join is added or replaced, the dataset appended and a
        /// filter created. CreateFilterInstance uses Dictionary.Add, so a dataset name that already
        /// has a filter throws ArgumentException after the dataset was appended.
        /// </summary>
        public void AddDataset(DataSetFact dsf, DatasetJoinPair join)
        {
            if (joinSettings.IsJoinValid(join))
            {
                joinSettings.AddOrReplace(join);
                dataSets.Add(dsf);
                this.CreateFilterInstance(dsf.Name);
            }
        }

        /// <summary>
        /// Seeds an empty session with its first dataset, which needs no join; once any dataset is
        /// present it throws instead.
        /// </summary>
        public void AddDataset(DataSetFact dsf)
        {
            if (dataSets.Count == 0)
            {
                dataSets.Add(dsf);
                this.CreateFilterInstance(dsf.Name);
            }
            else
            {
                throw new Exception("This method can only be used for adding first dataset to db-session.");
            }
        }

        /// <summary>
        /// Registers a join and appends either side whose name is not yet in the session, but,
        /// unlike AddDataset, creates no Filter for them; GetFilterInstance with AddNew creates
        /// those later.
        /// </summary>
        public void AddJoinPair(DatasetJoinPair join)
        {
            if (joinSettings.IsJoinValid(join))
            {
                joinSettings.AddOrReplace(join);
                if (dataSets.FindByName(join.FirstDatasetFact.Name) == null)
                {
                    dataSets.Add(join.FirstDatasetFact);
                }

                if (dataSets.FindByName(join.SecondDatasetFact.Name) == null)
                {
                    dataSets.Add(join.SecondDatasetFact);
                }
            }
        }

        /// <summary>
        /// The decrement and increment cancel, so i stays 0 and each pass removes the current first
        /// dataset (plus any datasets the cascade removes with it); the loop ends once the list is
        /// empty.
        /// </summary>
        public void RemoveAllDataSets()
        {
            for (var i = 0; i < this.dataSets.Count; i--, i++)
            {
                this.RemoveDataset(this.dataSets[i]);
            }
        }

        /// <summary>
        /// Filters are cleared before the cascade; the cascade calls UpdateFiltersOnDatasetRemove
        /// again, which then finds no filter for this dataset and returns at once.
        /// </summary>
        public void RemoveDataset(DataSetFact dsRemoved)
        {
            this.UpdateFiltersOnDatasetRemove(dsRemoved);
            this.UpdateSessionOnDataasetRemove(dsRemoved, new List<string>());
        }

        /// <summary>
        /// The clone gets a new SessionID but the same imdb handle. The first dataset is added
        /// directly, and the rest arrive through AddJoinPair in join-list order. Each source filter
        /// is then copied for the new session id under the same dataset key.
        /// </summary>
        public object Clone()
        {
            DBSession dbSession = new DBSession(this.imdb);
            dbSession.sessionFilters = new Dictionary<string, Filter>();

            ////Transfer all DataSetFact instances
            if (this.dataSets.Count > 0)
            {
                // AddDataset creates an empty filter for the first dataset here; the copy loop
                // below overwrites it through the indexer, and datasets added by AddJoinPair get
                // their filters only from that loop.
                dbSession.AddDataset(this.dataSets[0]);
            }

            foreach (DatasetJoinPair joinPair in this.joinSettings.ViewJoinList)
            {
                dbSession.AddJoinPair(joinPair);
            }

            foreach (var filter in this.sessionFilters)
            {
                // The indexer rather than Add is used because the first dataset's key already
                // exists in the new dictionary.
                dbSession.sessionFilters[filter.Key] = filter.Value.CreateCopy(this.imdb, dbSession.SessionID, filter.Key);
            }

            return dbSession;
        }

        /// <summary>
        /// Rebuilds datasets and joins with fresh, empty filters from CreateFilterInstance; none of
        /// the source filter state is carried over.
        /// </summary>
        public DBSession CloneWithOutFilters()
        {
            DBSession dbSession = new DBSession(this.imdb);

            if (this.dataSets.Count > 0)
            {
                dbSession.AddDataset(this.dataSets[0]);
            }

            for (int i = 1; i < this.dataSets.Count; i++)
            {
                // Dataset i is paired with join i-1. For datasets [A,B,C] and joins [A-B, B-C], B
                // is added with A-B and C with B-C. The join list must be at least one shorter
                // than the dataset list, and a join the collection rejects drops its dataset from
                // the copy.
                dbSession.AddDataset(this.dataSets[i], this.joinSettings.ViewJoinList[i - 1]);
            }

            return dbSession;
        }

        /// <summary>
        /// Lazy iterator over every Filter's FilteringFactColumns; the dictionaries are read only
        /// as the caller enumerates, so later changes show up in it.
        /// </summary>
        public IEnumerable<FactColumn> GetAllFilteringColumns()
        {
            foreach (var kvp in this.SessionFilters)
            {
                foreach (var fc in kvp.Value.FilteringFactColumns)
                {
                    yield return fc;
                }
            }
        }

        /// <summary>
        /// Each query is built on this session and sees its live datasets and filters.
        /// </summary>
        public DBQuery NewQuery()
        {
            DBQuery dbq = new DBQuery(this);
            return dbq;
        }

        /// <summary>
        /// Merges a new selection for one column into its dataset's Filter (creating the filter if
        /// needed), rewriting the values, expression, aggregation, include/exclude flags, selection
        /// type and business filter for the column's key. It then pushes the result to imdb and
        /// propagates it to sharing and joined datasets. The caller's selectedValues list can be
        /// appended to in place before being replaced locally.
        /// </summary>
        public void AddFilter(
            FactColumn fc,
            string strOperator,
            List<string> selectedValues,
            List<string> expressionValues,
            List<string> aggregationValues,
            ValueSelectionType selectionType,
            List<BusinessFilter> BizFilter,
            bool CaseSensitve)
        {
            Filter objClassFilter = this.GetFilterInstance(fc, true);
            objClassFilter.CaseSensitive = CaseSensitve;

            Dictionary<string, ExpressionType> expTypes = new Dictionary<string, ExpressionType>();
            // All per-column dictionaries of a Filter are keyed by this name, and the same key
            // names the column in other datasets that share it.
            string columnFilterKey = fc.FilterKeyName();

            // Becomes the stored IncludeExclude pair: [0] marks excluding the selected values, [1]
            // marks excluding the not-selected values, each as "True" or "False".
            List<string> closeSelectionList = new List<string>();
            bool excludeSelectedValues = false;
            bool excludeNotSelectedValues = false;
            // The stored flags are read with bool.Parse, so any entry other than true/false in any
            // letter case throws FormatException. The operator "!=" forces the exclude-selected
            // flag whether or not a previous entry exists.
            if (objClassFilter.IncludeExclude.ContainsKey(columnFilterKey))
            {
                excludeSelectedValues = bool.Parse(objClassFilter.IncludeExclude[columnFilterKey][0].ToLower());
                if (strOperator == "!=")
                {
                    excludeSelectedValues = true;
                }

                excludeNotSelectedValues = bool.Parse(objClassFilter.IncludeExclude[columnFilterKey][1].ToLower());
            }
            else
            {
                if (strOperator == "!=")
                {
                    excludeSelectedValues = true;
                }
            }

            // The stored [0] is "True" only when exclusion is active and the operator is "!=" or
            // "NOT IN". For example, a previous ["True","False"] with operator "IN" stores
            // "False", so a plain IN turns exclusion off.
            if (excludeSelectedValues)
            {
                if (strOperator == "!=" || strOperator == "NOT IN")
                {
                    closeSelectionList.Add("True");
                }
                else
                {
                    closeSelectionList.Add("False");
                }
            }
            else
            {
                closeSelectionList.Add("False");
            }

            // [1] needs both the previous not-selected flag and operator "NOT IN"; a fresh column
            // always stores "False" here.
            if (excludeNotSelectedValues && strOperator == "NOT IN")
            {
                closeSelectionList.Add("True");
            }
            else
            {
                closeSelectionList.Add("False");
            }

            ////if facts contain current fact and include exclude Key
            /// Step 1: Additional selections for inexation and not included values for not all filtering
            ////
            if (objClassFilter.FilterValue.ContainsKey(columnFilterKey) && objClassFilter.IncludeExclude.ContainsKey(columnFilterKey))
            {
                // Runs only when the column already has values and the previous and current states
                // are both exclude; it merges earlier selections into selectedValues so that
                // re-applying an exclusion keeps them.
                if (excludeSelectedValues && objClassFilter.IncludeExclude[columnFilterKey][0].ToUpper() == "TRUE")
                {
                    // A previous expression list other than the single "All" marker holds explicit
                    // values, which are read back from the expression text below.
                    if (objClassFilter.ExpressionValue[columnFilterKey].GetExpressionList()[0] != "All")
                    {
                        string exp = null;
                        string[] expString = null;
                        for (var i = 0; i < objClassFilter.ExpressionValue[columnFilterKey].GetExpressionList().Count; i++)
                        {
                            exp = objClassFilter.ExpressionValue[columnFilterKey].GetExpressionList()[i];
                            // After the loop expString holds the tokens of the last expression.
                            // Trace for "[Price] NOT IN (5,7)": cut through "]" gives " NOT IN
                            // (5,7)", "x " is prefixed, then trim, upper-case and a split into at
                            // most 4 non-empty parts give ["X","NOT","IN","(5,7)"]. "[Price] IN
                            // (5,7)" gives ["X","IN","(5,7)"].
                            expString = exp.Remove(0, exp.IndexOf("]") + 1).Insert(0, "x ").Trim().ToUpper()
                                .Split(new char[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
                        }

                        // For string columns the old values are reused only when the caller passed
                        // none, so a new non-empty selection replaces them.
                        if (fc.FilterDataType == DataType.String)
                        {
                            if (selectedValues.Count == 0)
                            {
                                selectedValues.AddRange(objClassFilter.FilterValue[columnFilterKey]);
                            }
                        }
                        else if (fc.FilterDataType == DataType.Numeric)
                        {
                            // The value list is the last token: index 3 when the operator has two
                            // words such as NOT IN, index 2 for a single word such as IN,
                            // following the token trace above.
                            int index = 3;
                            if (expString.Length == 4)
                            {
                                index = 3;
                            }
                            else
                            {
                                index = 2;
                            }

                            // The helper named stripEnclosingParenthesis is applied to the token,
                            // which is then split on commas, and empty pieces are skipped; values
                            // arrive upper-cased because the whole expression was upper-cased.
                            string[] strSelectedValues = expString[index].stripEnclosingParenthesis().Split(new char[] { ',' });

                            foreach (string str in strSelectedValues)
                            {
                                if (!string.IsNullOrEmpty(str))
                                {
                                    selectedValues.Add(str);
                                }
                            }
                        }
                        else
                        {
                            // Other data types always read token 3 and drop every parenthesis
                            // before splitting on commas; unlike the numeric path, empty pieces
                            // are kept.
                            IEnumerable<string> strSelectedItemList =
                                expString[3].Replace("(", "").Replace(")", "").Split(new char[] { ',' }).Select(s => s);

                            foreach (string val in strSelectedItemList)
                            {
                                selectedValues.Add(val);
                            }
                        }
                    }
                    else if (fc.FilterDataType == DataType.String)
                    {
                        if (selectedValues.Count == 0)
                        {
                            selectedValues.AddRange(objClassFilter.FilterValue[columnFilterKey]);
                        }
                        else if (bool.Parse(closeSelectionList[0]))
                        {
                            foreach (string item in objClassFilter.FilterValue[columnFilterKey])
                            {
                                if (selectedValues.Find(s => s == item) == null)
                                {
                                    selectedValues.Add(item);
                                }
                            }
                        }
                    }
                }
            }

            // Numeric, date and time selections are moved into the expression text; the stored
            // value list shrinks to either ["All"] or nothing. A lone "All" selection is left
            // untouched.
            if (fc.FilterDataType == DataType.Numeric || fc.FilterDataType == DataType.Date || fc.FilterDataType == DataType.Time)
            {
                if (!(selectedValues.Count == 1 && selectedValues[0] == "All"))
                {
                    List<string> selectionList = new List<string>();
                    foreach (string val in selectedValues)
                    {
                        if (fc.FilterDataType == DataType.Numeric)
                        {
                            // Month views of date columns accept month numbers or names. A value
                            // that does not parse as an int, or parses to 0, goes through
                            // GetMonthIndex with the workbook's StartOfYear, and an empty result
                            // is dropped. So "3" stays "3", while a name becomes whatever index
                            // that helper returns.
                            if (fc.DataType == DataType.Date && fc.DateViewOption == DateOptionView.Month)
                            {
                                int intValue;
                                int.TryParse(val, out intValue);
                                if (intValue == 0)
                                {
                                    string indexedValue =
                                        Quest.Analytics.Utils.HeplerStaticMethods.GetMonthIndex(
                                            val,
                                            (int)this.imdb.CurentWorkbook.StartOfYear);

                                    if (!string.IsNullOrEmpty(indexedValue))
                                    {
                                        selectionList.Add(indexedValue);
                                    }
                                }
                                else
                                {
                                    selectionList.Add(Convert.ToInt32(intValue).ToString());
                                }
                            }
                            else
                            {
                                // A value that fails to parse stays 0 and is written as "0". The
                                // "r" round-trip format with invariant culture always uses a dot,
                                // so "3.50" becomes "3.5".
                                double dblValue = 0;
                                double.TryParse(val, out dblValue);
                                selectionList.Add(dblValue.ToString("r", System.Globalization.CultureInfo.InvariantCulture));
                            }
                        }
                        else
                        {
                            selectionList.Add(val);
                        }
                    }

                    // Only "=" and "!=" are rewritten, to IN and NOT IN, because the built
                    // expression uses list syntax; any other operator is written as given.
                    string tempOp = strOperator;
                    if (strOperator == "=")
                    {
                        tempOp = "IN";
                    }

                    if (strOperator == "!=")
                    {
                        tempOp = "NOT IN";
                    }

                    // Produces "[key] OP (v1,v2)", for example "[Price] IN (5,7)". It replaces
                    // only the first caller expression, and only when the caller supplied at least
                    // one, so an empty expressionValues stays empty.
                    if (selectionList.Count != 0)
                    {
                        string newExp = string.Format(
                            "[{0}] {1} ({2})",
                            columnFilterKey,
                            tempOp,
                            string.Join(",", selectionList.ToArray()));

                        if (expressionValues.Count != 0)
                        {
                            expressionValues[0] = newExp;
                        }
                    }

                    // The count of selectedValues, including month values that were dropped from
                    // the expression, is compared with imdb's distinct value count. With 12
                    // distinct months and 12 selected, the stored value becomes ["All"]; with 3
                    // selected it becomes empty.
                    if (selectedValues.Count == this.imdb.getDistinctStringValues(fc).Count)
                    {
                        selectedValues = new List<string> { "All" };
                    }
                    else
                    {
                        selectedValues = new List<string>();
                    }
                }
            }

            // Each per-column dictionary is updated by remove-then-add so that Add never meets an
            // existing key.
            if (objClassFilter.IncludeExclude.ContainsKey(columnFilterKey))
            {
                objClassFilter.IncludeExclude.Remove(columnFilterKey);
            }

            objClassFilter.IncludeExclude.Add(columnFilterKey, closeSelectionList);

            if (objClassFilter.FilterValue.ContainsKey(columnFilterKey))
            {
                objClassFilter.FilterValue.Remove(columnFilterKey);
            }

            objClassFilter.FilterValue.Add(columnFilterKey, selectedValues.ToArray());

            ////set expression type
            /// Step 2: Create Expression
            //// ER.OPEN, ER.CLOSE are combined into one as no different treatment now. Views will differe based on what the type of exp.
            ////
            ExpressionType expType = ExpressionType.Value;
            // The new expressions inherit the type recorded for the first previous expression, and
            // default to Value when the column had no expressions.
            if (objClassFilter.ExpressionValue.ContainsKey(columnFilterKey))
            {
                if (objClassFilter.ExpressionValue[columnFilterKey].GetExpressionList().Count > 0)
                {
                    expType = objClassFilter.ExpressionValue[columnFilterKey].ExpressionList[objClassFilter.ExpressionValue[columnFilterKey].GetExpressionList()[0]];
                }

                objClassFilter.ExpressionValue.Remove(columnFilterKey);
            }

            // Dictionary.Add throws ArgumentException if expressionValues contains the same string
            // twice.
            foreach (string exp in expressionValues)
            {
                expTypes.Add(exp, expType);
            }

            ExpressionValue expressionVal = new ExpressionValue(expTypes);
            objClassFilter.ExpressionValue.Add(columnFilterKey, expressionVal);

            ////set aggregation value
            /// Step 3: Set Aggregation Values is exists
            ////
            if (objClassFilter.AggregationValue.ContainsKey(columnFilterKey))
            {
                objClassFilter.AggregationValue.Remove(columnFilterKey);
            }

            objClassFilter.AggregationValue.Add(columnFilterKey, aggregationValues);

            ////set filterValueselectionType
            /// Step 4: Map Filter value selection type.
            ////
            if (objClassFilter.FilterValueSelectionType.ContainsKey(columnFilterKey))
            {
                objClassFilter.FilterValueSelectionType.Remove(columnFilterKey);
            }

            objClassFilter.FilterValueSelectionType.Add(columnFilterKey, selectionType);

            if (objClassFilter.BizFilter.ContainsKey(columnFilterKey))
            {
                objClassFilter.BizFilter.Remove(columnFilterKey);
            }

            // Passing null leaves the column with no business filter, because the old entry was
            // removed just above.
            if (BizFilter != null)
            {
                objClassFilter.BizFilter.Add(columnFilterKey, BizFilter);
            }

            // Columns are matched by friendly name, so the column is listed once even if a
            // different FactColumn instance is passed later.
            if (objClassFilter.FilteringFactColumns.FindByFriendlyName(fc) == null)
            {
                objClassFilter.FilteringFactColumns.Add(fc);
            }

            // imdb is given the parent dataset's columns only when that dataset is in the session;
            // otherwise its previous column selection stays.
            if (this.dataSets.FindByName(fc.ParentFactName) != null)
            {
                this.imdb.SelectedColumns(this.dataSets.FindByName(fc.ParentFactName).FactColumns);
            }

            // FirstOrDefault yields null when no quick filter has this key, so the Contains test
            // skips the block in that case.
            QuickFilterState qf = objClassFilter.OpenQuickFilters.FirstOrDefault(f => f.QFName == columnFilterKey);

            if (objClassFilter.OpenQuickFilters.Contains(qf))
            {
                QuickFilterState qferror = objClassFilter.OpenQuickFilters.FirstOrDefault(f => f.QFName == columnFilterKey);
                // A quick filter showing ReadyToSelect or Exclude switches to view 1 when the
                // stored [0] flag equals bool.TrueString ("True", which matches the strings
                // written above) and to view 0 otherwise; other views are kept as they are.
                if (qf.QFView == QuickFilterCurrentView.ReadyToSelect ||
                    qf.QFView == QuickFilterCurrentView.Exclude)
                {
                    qferror.QFView =
                        (QuickFilterCurrentView)(objClassFilter.IncludeExclude[columnFilterKey][0].Equals(bool.TrueString)
                            ? 1
                            : 0);
                }
                else
                {
                    qferror.QFView = qf.QFView;
                }

                if (!ReferenceEquals(qferror, qf))
                {
                    objClassFilter.OpenQuickFilters.Add(qferror);
                    objClassFilter.OpenQuickFilters.Remove(qf);
                }
            }

            // imdb receives the filter and the add state before GetActiveFilterFact, which gets
            // the possibly replaced selectedValues and the stored expression and aggregation
            // lists. Propagation runs last so that it reads the entries just stored.
            this.imdb.SetObjClassFilter(objClassFilter);
            this.imdb.SetFilterRemoveState(false);
            this.imdb.GetActiveFilterFact(fc, strOperator, selectedValues, objClassFilter.ExpressionValue[columnFilterKey].GetExpressionList(), objClassFilter.AggregationValue[columnFilterKey], selectionType);
            this.UpdateFiltersOnFilterAdd(selectionType, fc);
        }

        /// <summary>
        /// Clears every filtered column of every dataset, refreshes imdb for each with the fixed
        /// All/All/None lists in remove state, and returns the cleared columns in the order they
        /// were processed.
        /// </summary>
        public List<FactColumn> RemoveAllFilters()
        {
            List<FactColumn> filterRemoveCols = new List<FactColumn>();
            foreach (var kvp in sessionFilters)
            {
                Filter objClassFilter = kvp.Value;
                ////Iterate through each filter column
                for (int i = 0; i < objClassFilter.FilteringFactColumns.Count; i++)
                {
                    // The column is read before its entries are removed, and i is stepped back so
                    // the loop reads index 0 again; the loop ends when FilteringFactColumns has no
                    // entries left.
                    FactColumn fc = objClassFilter.FilteringFactColumns[i];
                    ////Remove all values associated with the column
                    objClassFilter.removeFilterKeyEntries(fc);
                    filterRemoveCols.Add(fc);

                    ////Make IMDB calls to update the summary information
                    i--;
                    var ignoreConstraints = new List<string> { "All" };
                    var emptySelectionList = new List<string> { "All" };
                    var exluedAllvalue = new List<string> { "None" };
                    // Column selection is cleared before each removal refresh, as RemoveFilter
                    // does for later calls back into the session.
                    imdb.SelectedColumns(null);
                    this.imdb.SetFilterRemoveState(true);
                    this.imdb.SetObjClassFilter(objClassFilter);

                    this.imdb.GetActiveFilterFact(
                        fc,
                        "IN",
                        ignoreConstraints,
                        emptySelectionList,
                        exluedAllvalue,
                        ValueSelectionType.valueList);
                    // Propagation runs per column so that datasets sharing or joined to it drop
                    // their copies too.
                    UpdateFiltersOnFilterRemove(fc);
                }
            }

            return filterRemoveCols;
        }

        /// <summary>
        /// Needs an existing filter for fc's parent dataset, since it is fetched without AddNew and
        /// used at once. The sequence is the same as one pass of RemoveAllFilters: clear the
        /// column's entries, refresh imdb in remove state with All/All/None, then propagate the
        /// removal.
        /// </summary>
        public void RemoveFilter(FactColumn fc)
        {
            Filter objClassFilter = this.GetFilterInstance(fc, false);
            objClassFilter.removeFilterKeyEntries(fc);
            string filterKey = fc.FilterKeyName();
            var ignoreConstraints = new List<string> { "All" };
            var emptySelectionList = new List<string> { "All" };
            var exluedAllvalue = new List<string> { "None" };

            //// This is to handle the subsequent feedback calls
            imdb.SelectedColumns(null);

            this.imdb.SetFilterRemoveState(true);
            this.imdb.SetObjClassFilter(objClassFilter);

            this.imdb.GetActiveFilterFact(
                fc,
                "IN",
                ignoreConstraints,
                emptySelectionList,
                exluedAllvalue,
                ValueSelectionType.valueList);

            this.UpdateFiltersOnFilterRemove(fc);
        }

        /// <summary>
        /// Resets one column to "no filter": values ["All"], one expression "All" of type Value,
        /// aggregation ["None"], flags ["False","False"] and selection type allValues. The result
        /// is pushed to imdb and propagated. A null column does nothing; a column whose dataset has
        /// no filter throws from the dictionary indexer.
        /// </summary>
        public void SetToDefaultFilters(FactColumn FC)
        {
            if (FC != null)
            {
                string filterKey = FC.FilterKeyName();
                List<string> selectedFilterValues = new List<string>();
                List<string> expressionFilterValues = new List<string>();
                List<string> aggregationFilterValues = new List<string>();
                List<string> includeExclude = new List<string>();
                selectedFilterValues.Add("All");
                expressionFilterValues.Add("All");
                aggregationFilterValues.Add("None");
                includeExclude.Add("False");
                includeExclude.Add("False");
                // Dictionary.Remove on a missing key just returns false, so the resets below work
                // whether or not the column was filtered before.
                Filter objClassFilter = this.sessionFilters[FC.ParentFactName];
                string FilterKey = FC.FilterKeyName();
                objClassFilter.FilterValue.Remove(FilterKey);
                objClassFilter.ExpressionValue.Remove(FilterKey);
                objClassFilter.AggregationValue.Remove(FilterKey);
                objClassFilter.IncludeExclude.Remove(FilterKey);
                // Only FC's business filter is cleared; other columns of this dataset keep theirs.
                objClassFilter.BizFilter.Remove(FilterKey);
                objClassFilter.FilterValue.Add(FilterKey, selectedFilterValues.ToArray());
                Dictionary<string, ExpressionType> expTypes = new Dictionary<string, ExpressionType>();

                ////Update expression types
                foreach (string exp in expressionFilterValues)
                {
                    expTypes.Add(exp, ExpressionType.Value);
                }

                ExpressionValue expressionVal = new ExpressionValue(expTypes);

                ////Update expression filter key
                objClassFilter.ExpressionValue.Add(FilterKey, expressionVal);

                ////Aggregation declarations
                objClassFilter.AggregationValue.Add(FilterKey, aggregationFilterValues);
                objClassFilter.IncludeExclude.Add(FilterKey, includeExclude);
                objClassFilter.FilterValueSelectionType.Remove(FilterKey);
                objClassFilter.FilterValueSelectionType.Add(FilterKey, ValueSelectionType.allValues);

                QuickFilterState qf = objClassFilter.OpenQuickFilters.FirstOrDefault(f => f.QFName == FilterKey);

                if (qf != null)
                {
                    // includeExclude[0] is always "False" here, so an open quick filter always
                    // returns to view 0.
                    qf.QFView = (QuickFilterCurrentView)(Convert.ToBoolean(includeExclude[0]) ? 1 : 0);
                }

                imdb.SelectedColumns(this.dataSets.FindByName(FC.ParentFactName).FactColumns);
                imdb.SetObjClassFilter(objClassFilter);
                imdb.SetFilterRemoveState(false);

                // Operator "=" with an empty value list and selection type allValues tells imdb
                // that every value is selected; the expression and aggregation lists are the
                // defaults just stored.
                imdb.GetActiveFilterFact(
                    FC,
                    "=",
                    new List<string>(),
                    objClassFilter.ExpressionValue[filterKey].GetExpressionList(),
                    objClassFilter.AggregationValue[filterKey],
                    ValueSelectionType.allValues);

                this.UpdateFiltersOnFilterAdd(ValueSelectionType.allValues, FC);
            }
        }

        /// <summary>
        /// When the collection accepts the join, dsf must be one side of it and the other side must
        /// already be in the session, or an exception names the missing dataset. It returns true in
        /// every case that does not throw, including a join the collection rejects.
        /// </summary>
        private bool IsJoinValid(DataSetFact dsf, DatasetJoinPair join)
        {
            if (joinSettings.IsJoinValid(join))
            {
                if (join.FirstDatasetFact.Name == dsf.Name)
                {
                    if (
                        !this.dataSets.Any(d => d.Name == join.SecondDatasetFact.Name))
                    {
                        throw new Exception(
                            string.Format(
                                "Dataset '{0}' is not present in session.",
                                join.SecondDatasetFact.FriendlyName));
                    }
                }
                else if (join.SecondDatasetFact.Name == dsf.Name)
                {
                    if (
                        !this.dataSets.Any(d => d.Name == join.FirstDatasetFact.Name))
                    {
                        throw new Exception(
                            string.Format(
                                "Dataset '{0}' is not present in session.",
                                join.FirstDatasetFact.FriendlyName));
                    }
                }
                else
                {
                    throw new Exception(string.Format("Dataset '{0}' is not present in provided join pair.", dsf.FriendlyName));
                }
            }

            return true;
        }

        /// <summary>
        /// Datasets related to dsRemoved whose only relation is dsRemoved are removed first,
        /// recursively. In a chain A-B-C, removing B removes A and C as well, while D joined to
        /// both C and another dataset stays. processedDS prevents visiting a dataset twice.
        /// </summary>
        private void UpdateSessionOnDataasetRemove(DataSetFact dsRemoved, List<string> processedDS)
        {
            var relatedDS = this.JoinSettings.GetAllRelatedDatasetsByDataset(dsRemoved);
            foreach (var relDS in relatedDS)
            {
                var rels = this.JoinSettings.GetAllRelatedDatasetsByDataset(relDS);
                if (rels.Count == 1 && !processedDS.Contains(relDS.Name))
                {
                    processedDS.Add(relDS.Name);
                    UpdateSessionOnDataasetRemove(relDS, processedDS);
                }
            }

            // Join settings are updated only after the recursion, so that related datasets still
            // see their join to dsRemoved while their relation count is checked.
            this.JoinSettings.UpdateOnDatasetRemoved(dsRemoved);
            this.UpdateFiltersOnDatasetRemove(dsRemoved);
            this.dataSets.Remove(dsRemoved);
        }

        /// <summary>
        ///     This function performs updates to IMDB
        ///     ON Removing a filter
        /// </summary>
        /// <param name="filterByFc"></param>
        public void UpdateFiltersOnFilterRemove(FactColumn filterByFc)
        {
            // With a single dataset there is nothing to propagate to, and the removal has already
            // been applied to that dataset's own filter.
            if (this.dataSets.Count == 1)
            {
                return;
            }

            Filter objClassFilter = this.GetFilterInstance(filterByFc, false);
            // Phase one clears the same key in every other dataset that shares this column; phase
            // two refreshes the shared filter fact tables of joined datasets that do not share it.
            List<DataSetFact> datasets = this.joinSettings.GetDatasetsWithSharedColumn(filterByFc);
            List<string> processedDatasets = new List<string>();

            ////always update current dataset so add it in the processed dataset
            processedDatasets.Add(filterByFc.ParentFactName);

            var ignoraConstraints = new List<string> { "All" };
            var emptySelection = new List<string> { "All" };
            var excludeall = new List<string> { "None" };

            foreach (DataSetFact ds in datasets)
            {
                if (ds.Name != filterByFc.ParentFactName)
                {
                    string filterKey = filterByFc.FilterKeyName();
                    FactColumn fc = this.GetFactColumnByDataset(ds, filterKey);
                    Filter filterOnFilterAxis = this.GetFilterInstance(fc, false);

                    ////Step 2: Remove from facts
                    filterOnFilterAxis.FilterValue.Remove(filterKey);
                    filterOnFilterAxis.ExpressionValue.Remove(filterKey);
                    filterOnFilterAxis.AggregationValue.Remove(filterKey);
                    filterOnFilterAxis.IncludeExclude.Remove(filterKey);
                    filterOnFilterAxis.FilterValueSelectionType.Remove(filterKey);

                    // The column is matched by friendly name, because each dataset has its own
                    // FactColumn instance for the shared column.
                    if (filterOnFilterAxis.FilteringFactColumns.Find(f => f.FriendlyName == fc.FriendlyName) != null)
                    {
                        filterOnFilterAxis.FilteringFactColumns.Remove(
                            filterOnFilterAxis.FilteringFactColumns.Find(f => f.FriendlyName == fc.FriendlyName));
                    }

                    if (filterOnFilterAxis.ReferrencedAggregationFactColumns.ContainsKey(filterKey))
                    {
                        filterOnFilterAxis.ReferrencedAggregationFactColumns.Remove(filterKey);
                    }

                    this.imdb.SetObjClassFilter(filterOnFilterAxis);
                    this.imdb.SetFilterRemoveState(true);

                    this.imdb.GetActiveFilterFact(
                        fc,
                        "IN",
                        ignoraConstraints,
                        emptySelection,
                        excludeall,
                        ValueSelectionType.valueList);

                    processedDatasets.Add(ds.Name);
                }
            }

            // Without sharing datasets, phase two still starts from the column's own dataset, so
            // its direct join partners are refreshed.
            if (datasets.Count == 0)
            {
                datasets.Add(this.dataSets.FindByName(filterByFc.ParentFactName));
            }

            // The shared table key is parent name, internal name and date view option joined by
            // underscores, for example Sales_Region_ followed by the DateViewOption's name;
            // UpdateFiltersOnFilterAdd and UpdateFiltersOnDatasetRemove build the same key.
            string sharedFilterFactTable = filterByFc.ParentFactName + '_' + filterByFc.InternalName + '_' + filterByFc.DateViewOption;

            foreach (DataSetFact ds in datasets)
            {
                var relatedDatasets = this.joinSettings.GetAllRelatedDatasetsByDataset(ds);
                foreach (DataSetFact rds in relatedDatasets)
                {
                    if (!processedDatasets.Contains(rds.Name))
                    {
                        DatasetJoinPair dsJoin = this.joinSettings.GetJoinPairByDatasets(ds, rds);
                        Filter otherDatasetFilter = this.GetFilterInstance(rds.Name, false);
                        // Passes no join column and no values, with the last flag true, for every
                        // related dataset not yet processed; each dataset is refreshed at most
                        // once because of processedDatasets.
                        this.imdb.UpdateSharedFilterFacts(otherDatasetFilter, null, null, sharedFilterFactTable, true);
                        processedDatasets.Add(rds.Name);
                    }
                }
            }
        }

        /// <summary>
        ///     This Method will update filters on filter
        /// </summary>
        public void UpdateFiltersOnFilterAdd(ValueSelectionType selectionType, FactColumn filterOnFc)
        {
            // A single dataset has no partners; AddFilter has already updated its own filter.
            if (this.dataSets.Count == 1)
            {
                return;
            }

            Filter objClassFilter = this.GetFilterInstance(filterOnFc, false);
            List<DataSetFact> datasets = this.joinSettings.GetDatasetsWithSharedColumn(filterOnFc);
            List<string> processedDatasets = new List<string>();

            ////always update current dataset so add it in the processed dataset
            processedDatasets.Add(filterOnFc.ParentFactName);
            // Every dataset that shares the column receives a copy of the source filter's value,
            // expression, aggregation, flag, selection-type and business-filter entries for this
            // key, then its own imdb refresh.
            string filterKey = filterOnFc.FilterKeyName();
            foreach (DataSetFact ds in datasets)
            {
                if (ds.Name != filterOnFc.ParentFactName)
                {
                    FactColumn fc = this.GetFactColumnByDataset(ds, filterKey);
                    Filter filterOnFilterAxis = this.GetFilterInstance(fc, true);
                    if (filterOnFilterAxis.FilterValue.ContainsKey(filterKey))
                    {
                        filterOnFilterAxis.FilterValue.Remove(filterKey);
                    }

                    // The source entries are read with the indexer, so the source filter must
                    // already hold this key, as AddFilter and SetToDefaultFilters ensure before
                    // calling here.
                    filterOnFilterAxis.FilterValue.Add(filterKey, objClassFilter.FilterValue[filterKey]);

                    ////Step 2: Expressions update
                    
                    if (filterOnFilterAxis.ExpressionValue.ContainsKey(filterKey))
                    {
                        filterOnFilterAxis.ExpressionValue.Remove(filterKey);
                    }

                    filterOnFilterAxis.ExpressionValue.Add(filterKey, objClassFilter.ExpressionValue[filterKey]);

                    ////Step 3: Aggregation Ref + value
                    if (filterOnFilterAxis.AggregationValue.ContainsKey(filterKey))
                    {
                        filterOnFilterAxis.AggregationValue.Remove(filterKey);
                    }

                    filterOnFilterAxis.AggregationValue.Add(filterKey, objClassFilter.AggregationValue[filterKey]);

                    ////Step 4: Set include exclude
                    if (filterOnFilterAxis.IncludeExclude.ContainsKey(filterKey))
                    {
                        filterOnFilterAxis.IncludeExclude.Remove(filterKey);
                    }

                    filterOnFilterAxis.IncludeExclude.Add(filterKey, objClassFilter.IncludeExclude[filterKey]);

                    ////Step 5: Set include selection type
                    if (filterOnFilterAxis.FilterValueSelectionType.ContainsKey(filterKey))
                    {
                        filterOnFilterAxis.FilterValueSelectionType.Remove(filterKey);
                    }

                    filterOnFilterAxis.FilterValueSelectionType.Add(filterKey, selectionType);

                    if (filterOnFilterAxis.BizFilter.ContainsKey(filterKey))
                    {
                        filterOnFilterAxis.BizFilter.Remove(filterKey);
                    }

                    if (objClassFilter.BizFilter.ContainsKey(filterKey))
                    {
                        filterOnFilterAxis.BizFilter.Add(filterKey, objClassFilter.BizFilter[filterKey]);
                    }

                    // The operator is derived from the copied exclude flag rather than passed in,
                    // so receivers always use IN or NOT IN.
                    string tempOp = "IN";
                    if (filterOnFilterAxis.IncludeExclude[filterKey][0].ToUpper() == "TRUE")
                    {
                        tempOp = "NOT IN";
                    }

                    if (filterOnFilterAxis.FilteringFactColumns.FindByFriendlyName(fc) == null)
                    {
                        filterOnFilterAxis.FilteringFactColumns.Add(fc);
                    }

                    // A referenced aggregation column is mapped into the receiving dataset by
                    // friendly name. If that dataset has no such column, the first shared column
                    // of all joins, including date components, is used; with no shared columns a
                    // null entry is stored.
                    if (!filterOnFilterAxis.ReferrencedAggregationFactColumns.ContainsKey(filterKey)
                        && objClassFilter.ReferrencedAggregationFactColumns.ContainsKey(filterKey))
                    {
                        FactColumn refFactColumn =
                            this.GetFactColumnByDataset(
                                ds,
                                objClassFilter.ReferrencedAggregationFactColumns[filterKey].FriendlyName);

                        if (refFactColumn == null)
                        {
                            MirandaList<FactColumn> shareCols =
                                this.JoinSettings.GetAllSharedColumnsIncludingDateComponents();
                            if (shareCols.Count > 0)
                            {
                                refFactColumn =
                                    this.GetFactColumnByDataset(ds, shareCols[0].FriendlyName);
                            }
                        }

                        filterOnFilterAxis.ReferrencedAggregationFactColumns.Add(filterKey, refFactColumn);
                    }

                    ////Step 5: Set shared filter column in referrenced ref column and aggregation type
                    if (!filterOnFilterAxis.ReferrencedAggregationFactColumns.ContainsKey(filterKey)
                        && objClassFilter.ReferrencedAggregationFactColumns.ContainsKey(filterKey))
                    {
                        FactColumn refFactColumn =
                            this.GetFactColumnByDataset(
                            ds,
                            objClassFilter.ReferrencedAggregationFactColumns[filterKey].FriendlyName);

                        filterOnFilterAxis.ReferrencedAggregationFactColumns.Add(filterKey, refFactColumn);
                    }

                    this.imdb.SetObjClassFilter(filterOnFilterAxis);
                    this.imdb.SetFilterRemoveState(false);

                    this.imdb.GetActiveFilterFact(
                        fc,
                        tempOp,
                        filterOnFilterAxis.FilterValue[filterKey].ToList(),
                        filterOnFilterAxis.ExpressionValue[filterKey].GetExpressionList(),
                        filterOnFilterAxis.AggregationValue[filterKey],
                        selectionType);

                    processedDatasets.Add(ds.Name);
                }
            }

            // Without sharing datasets, phase two starts from the column's own dataset.
            if (datasets.Count == 0)
            {
                var dataSetFact = this.dataSets.FindByName(filterOnFc.ParentFactName);
                datasets.Add(dataSetFact);
            }

            string sharedFilterFactTable = filterOnFc.ParentFactName + '_' + filterOnFc.InternalName + '_' + filterOnFc.DateViewOption;
            List<DataSetFact> notSharedDatasets = new List<DataSetFact>();
            string keyFilterName = filterOnFc.FilterKeyName();
            foreach (DataSetFact ds in datasets)
            {
                var relatedDatasets = this.joinSettings.GetAllRelatedDatasetsByDataset(ds);
                Filter datasetFilter = this.GetFilterInstance(ds.Name, false);
                foreach (DataSetFact rds in relatedDatasets)
                {
                    if (!processedDatasets.Contains(rds.Name))
                    {
                        DatasetJoinPair dsJoin = this.joinSettings.GetJoinPairByDatasets(ds, rds);
                        // Joined datasets that do not share the column get a filter created if
                        // needed. Their shared CFF table for this key is dropped first, so each
                        // refresh rebuilds it from nothing.
                        Filter otherDatasetFilter = this.GetFilterInstance(rds.Name, true);
                        string sharedCFFTable = otherDatasetFilter.GetSharedCFFTableName(sharedFilterFactTable);
                        this.imdb.DropFilterFactTable(sharedCFFTable);
                        foreach (FactColumn jc in dsJoin.JoinColumns)
                        {
                            FactColumn factColumnForJoin = null;
                            // A join column that belongs to the source side is looked up in the
                            // related dataset by filter key name; one already owned by the related
                            // dataset is used as is.
                            if (jc.ParentFactName != rds.Name)
                            {
                                factColumnForJoin = this.GetFactColumnByDataset(rds, jc.FilterKeyName());
                            }
                            else
                            {
                                factColumnForJoin = jc;
                            }

                            List<string> sharedDimensions = null;
                            // Shared dimension values are computed only for explicit value lists.
                            // For allValues or excludeAllValues an empty list is passed. The
                            // indexer needs the source dataset's filter to hold a selection type
                            // for the key, which phase one or AddFilter has set.
                            if (datasetFilter.FilterValueSelectionType[filterOnFc.FilterKeyName()] == ValueSelectionType.valueList)
                            {
                                sharedDimensions = this.imdb.GetSharedDimValuesByFilter(
                                    filterOnFc,
                                    this.GetFactColumnByDataset(ds, jc.FilterKeyName()),
                                    factColumnForJoin,
                                    datasetFilter.ViewFilterFact);
                            }
                            else
                            {
                                sharedDimensions = new List<string>();
                            }

                            // Called once per join column, so a multi-column join writes several
                            // updates into the same shared table.
                            this.imdb.UpdateSharedFilterFacts(otherDatasetFilter, factColumnForJoin, sharedDimensions, sharedFilterFactTable, false);
                        }

                        processedDatasets.Add(rds.Name);
                    }
                }
            }
        }

        /// <summary>
        ///     This funcion will update all referrencing filters to be able to create filter on filter using shared filters.
        ///     This will apply to objClassfilter facts for referenced filters.
        /// </summary>
        /// <param name="dsNew"></param>
        public void UpdateFiltersOnDatasetAdd(DataSetFact dsNew)
        {
            // Brings a newly joined dataset up to date with filters already set on its related
            // datasets. Shared columns are copied directly into its filter and pushed to imdb;
            // other filtered columns reach it through shared dimension values on the join columns.
            string newDataSetName = dsNew.Name;

            ////Step 1: Get current filter instance
            Filter objClassFilter = this.GetFilterInstance(newDataSetName, true);
            // The new dataset's filter is created here if missing, so the copies below always have
            // a target.
            List<DataSetFact> dsToProcess = this.JoinSettings.GetAllRelatedDatasetsByDataset(dsNew);

            ////Step 1: Mark all filter columns based on shared or not shared.
            foreach (DataSetFact ds in dsToProcess)
            {
                ////Case 1: Dataset under consideration is Fact and the other Dim
                if (ds.Name != newDataSetName)
                {
                    var filterOnOtherDS = this.GetFilterInstance(ds.Name, false);

                    ////Check all the filter entries related to other dataset.
                    foreach (var kvp in filterOnOtherDS.FilterValue)
                    {
                        // Filter keys are resolved against the other dataset, including date
                        // components; keys with no matching column are skipped.
                        FactColumn fc = this.GetFactColumnByDataset(ds, kvp.Key);
                        ////Case 2: if the fc is shared fact column
                        if (fc != null)
                        {
                            string filterKeyName = fc.FilterKeyName();
                            // Only keys the new filter does not hold yet are copied, so an
                            // existing filter on the new dataset is never overwritten.
                            if (this.JoinSettings.IsFactColumnShared(fc, ds, dsNew))
                            {
                                ////Update values for Filters on fact col
                                if (!objClassFilter.FilterValue.ContainsKey(filterKeyName))
                                {
                                    ////Step 1: Check if the new F.C is shared fci i.e exists in original or not.
                                    string filterKey = fc.FilterKeyName();
                                    FactColumn newFCForSharedCol = this.GetFactColumnByDataset(dsNew, filterKey);

                                    ////Step 2: Update the objClassFacts
                                    if (objClassFilter.FilterValue.ContainsKey(filterKey))
                                    {
                                        objClassFilter.FilterValue.Remove(filterKey);
                                    }

                                    objClassFilter.FilterValue.Add(filterKey, filterOnOtherDS.FilterValue[filterKeyName]);

                                    if (objClassFilter.ExpressionValue.ContainsKey(filterKey))
                                    {
                                        objClassFilter.ExpressionValue.Remove(filterKey);
                                    }

                                    objClassFilter.ExpressionValue.Add(filterKey, filterOnOtherDS.ExpressionValue[filterKeyName]);

                                    if (objClassFilter.AggregationValue.ContainsKey(filterKey))
                                    {
                                        objClassFilter.AggregationValue.Remove(filterKey);
                                    }

                                    objClassFilter.AggregationValue.Add(filterKey, filterOnOtherDS.AggregationValue[filterKeyName]);

                                    if (objClassFilter.IncludeExclude.ContainsKey(filterKey))
                                    {
                                        objClassFilter.IncludeExclude.Remove(filterKey);
                                    }

                                    objClassFilter.IncludeExclude.Add(filterKey, filterOnOtherDS.IncludeExclude[filterKeyName]);

                                    string tempOp = "IN";
                                    if (objClassFilter.IncludeExclude[filterKey][0].ToUpper() == "TRUE")
                                    {
                                        tempOp = "NOT IN";
                                    }

                                    if (objClassFilter.FilterValueSelectionType.ContainsKey(filterKey))
                                    {
                                        objClassFilter.FilterValueSelectionType.Remove(filterKey);
                                    }

                                    // A missing selection type on the source defaults to
                                    // valueList, the same default RebuildFilterByFactColumn uses.
                                    ValueSelectionType otherFilterSelectionType = filterOnOtherDS.FilterValueSelectionType.ContainsKey(filterKeyName) ? filterOnOtherDS.FilterValueSelectionType[filterKeyName] : ValueSelectionType.valueList;

                                    objClassFilter.FilterValueSelectionType.Add(filterKey, otherFilterSelectionType);

                                    if (objClassFilter.FilteringFactColumns.FindByFriendlyName(newFCForSharedCol) == null)
                                    {
                                        objClassFilter.FilteringFactColumns.Add(newFCForSharedCol);
                                    }

                                    this.imdb.SetObjClassFilter(objClassFilter);
                                    this.imdb.SetFilterRemoveState(false);

                                    // The refresh uses the new dataset's own column for the shared
                                    // key, not the column of the dataset the values came from.
                                    this.imdb.GetActiveFilterFact(
                                        newFCForSharedCol,
                                        tempOp,
                                        objClassFilter.FilterValue[filterKey].ToList(),
                                        objClassFilter.ExpressionValue[filterKey].GetExpressionList(),
                                        objClassFilter.AggregationValue[filterKey],
                                        otherFilterSelectionType);
                                }
                            }
                            else
                            {
                                ////Case 3: if the fc is not shared fact column
                                string sharedFilterFactTable = fc.ParentFactName + '_' + fc.InternalName + '_' + fc.DateViewOption;
                                // The table key is built from the filtered column of the other
                                // dataset, so filters from several datasets produce separate
                                // shared tables.
                                DatasetJoinPair dsJoin = this.JoinSettings.GetJoinPairByDatasets(ds, dsNew);

                                //// There might be multiple columns involved in join, so take into account all those columns also.
                                foreach (FactColumn jc in dsJoin.JoinColumns)
                                {
                                    var sharedDimensions = this.imdb.GetSharedDimValuesByFilter(
                                        fc,
                                        this.GetFactColumnByDataset(ds, jc.FilterKeyName()),
                                        this.GetFactColumnByDataset(dsNew, jc.FilterKeyName()),
                                        filterOnOtherDS.ViewFilterFact);

                                    ////Step 3: Updates the materiazed cff
                                    var newFactJoinColumn = this.GetFactColumnByDataset(dsNew,
                                        jc.DataType == DataType.Date || jc.DataType == DataType.Time ? jc.DateInternalName : jc.InternalName);
                                    // The join column is looked up in the new dataset by
                                    // DateInternalName for date and time columns and by
                                    // InternalName otherwise.
                                    this.imdb.UpdateSharedFilterFacts(
                                        objClassFilter,
                                        newFactJoinColumn,
                                        sharedDimensions,
                                        sharedFilterFactTable,
                                        false);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gathers every filter fact table tied to the dataset being removed, including shared
        /// tables that other datasets hold for its unshared filtered columns. imdb removes them
        /// all, and the dataset's Filter is dropped. Returns the unshared filtered columns. A
        /// dataset without a filter returns an empty list, which is how the second call made during
        /// removal ends.
        /// </summary>
        public List<FactColumn> UpdateFiltersOnDatasetRemove(DataSetFact dsRemoved)
        {
            List<FactColumn> FCList = new List<FactColumn>();
            string removedDatasetName = dsRemoved.Name;
            Filter objClassFilter = this.GetFilterInstance(removedDatasetName, false);
            if (objClassFilter == null)
            {
                return FCList;
            }

            // Starts with the dataset's own column filter fact tables; shared tables found below
            // are appended.
            List<string> cffToBeDropped = new List<string>(objClassFilter.ColumnFilterFacts.Values);
            foreach (var kvp in objClassFilter.FilterValue)
            {
                FactColumn fc = this.GetFactColumnByDataset(dsRemoved, kvp.Key);
                if (fc != null)
                {
                    ////Remove Filter on filters
                    ////Section to clean references for any facts on other filters.

                    if (!this.JoinSettings.IsFactColumnShared(fc))
                    {
                        // Only unshared columns own shared tables in other datasets; shared
                        // columns were copied into those filters instead.
                        string sharedFilterFactTable = fc.ParentFactName + '_' + fc.InternalName + '_' + fc.DateViewOption;
                        // The removed dataset is still in the list at this point, because
                        // UpdateSessionOnDataasetRemove removes it afterwards, so it is skipped by
                        // name.
                        List<DataSetFact> allRemFacts = this.dataSets;
                        foreach (DataSetFact ds in allRemFacts)
                        {
                            if (ds.Name != removedDatasetName)
                            {
                                Filter dsFilter = this.GetFilterInstance(ds.Name, false);
                                if (dsFilter != null && dsFilter.SharedFilterFacts.ContainsKey(sharedFilterFactTable))
                                {
                                    cffToBeDropped.Add(dsFilter.SharedFilterFacts[sharedFilterFactTable]);
                                    dsFilter.SharedFilterFacts.Remove(sharedFilterFactTable);
                                }
                            }
                        }

                        FCList.Add(fc);
                    }
                }
            }

            this.imdb.RemoveSharedFilter(objClassFilter, this.sessionFilters, cffToBeDropped);

            ////Remove from session filters
            this.sessionFilters.Remove(dsRemoved.Name);
            // The caller receives the unshared columns whose filters no longer reach other
            // datasets.
            return FCList;
        }

        /// <summary>
        /// Acts only when the pair already exists and the new pair is Fixed. For each old join
        /// column missing from the new pair, both datasets of the old pair lose their filter on
        /// that column, and imdb is refreshed in remove state with All/All/None.
        /// </summary>
        public void UpdateFiltersOnJoinSettingsEdit(DatasetJoinPair newJoinPair)
        {
            List<string> ignorList = new List<string>();
            List<string> selecedValing = new List<string>();
            List<string> exList = new List<string>();
            ignorList.Add("All");
            selecedValing.Add("All");
            exList.Add("None");

            DatasetJoinPair oldJoinPair = this.joinSettings.GetJoinPairByDatasets(newJoinPair.FirstDatasetFact, newJoinPair.SecondDatasetFact);

            if (oldJoinPair != null && newJoinPair.JoinType == ViewDatasetJoinType.Fixed)
            {
                foreach (FactColumn fc in oldJoinPair.JoinColumns)
                {
                    // Date and time join columns are compared by DateInternalName, others by
                    // InternalName, matching how filter keys are looked up elsewhere.
                    string joinColName = fc.DataType == DataType.Date || fc.DataType == DataType.Time ? fc.DateInternalName : fc.InternalName;
                    ////if last to first new join settings, clear filters.
                    if (newJoinPair.JoinColumns.findColumnByName(joinColName) == null)
                    {
                        List<DataSetFact> processList = new List<DataSetFact>();
                        processList.Add(oldJoinPair.FirstDatasetFact);
                        processList.Add(oldJoinPair.SecondDatasetFact);
                        foreach (var ds in processList)
                        {
                            var fillteronOthADS = this.GetFilterInstance(ds.Name, false);

                            // Both datasets of the old pair must have filters, since the instance
                            // is used without a null check.
                            if (fillteronOthADS.FilterValue.ContainsKey(joinColName))
                            {
                                FactColumn joinFC = this.GetFactColumnByDataset(ds, joinColName);
                                if (joinFC != null)
                                {
                                    string column = joinFC.DataType == DataType.Date || joinFC.DataType == DataType.Time ? joinFC.DateInternalName : joinFC.InternalName;

                                    fillteronOthADS.FilterValue.Remove(column);
                                    fillteronOthADS.ExpressionValue.Remove(column);
                                    fillteronOthADS.AggregationValue.Remove(column);
                                    fillteronOthADS.IncludeExclude.Remove(column);
                                    fillteronOthADS.FilterValueSelectionType.Remove(column);

                                    if (fillteronOthADS.FilteringFactColumns.Find(f => f.FriendlyName == fc.FriendlyName) != null)
                                    {
                                        fillteronOthADS.FilteringFactColumns.Remove(
                                            fillteronOthADS.FilteringFactColumns.Find(f => f.FriendlyName == fc.FriendlyName));
                                    }

                                    this.imdb.SetObjClassFilter(fillteronOthADS);
                                    this.imdb.SetFilterRemoveState(true);
                                    this.imdb.GetActiveFilterFact(joinFC, "IN", ignorList, selecedValing, exList, ValueSelectionType.valueList);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The lookup includes date components, so date part columns resolve as well; callers check
        /// the result for null where a column may be absent.
        /// </summary>
        private FactColumn GetFactColumnByDataset(DataSetFact ds, string fcName)
        {
            FactColumn newFC = ds.FactColumnsIncludingDateComponents.findColumnByName(fcName);
            return newFC;
        }

        /// <summary>
        /// Ties the new filter to this session's id and the dataset name before storing it;
        /// Dictionary.Add throws if the name already has a filter.
        /// </summary>
        private Filter CreateFilterInstance(string keyDatasetName)
        {
            Filter objFilter = new Filter();
            objFilter.SetViewFilterFact(SessionID, keyDatasetName);
            sessionFilters.Add(keyDatasetName, objFilter);
            return objFilter;
        }

        /// <summary>
        ///     Function to retrieve a DB filter instance for a given fact column
        /// </summary>
        public Filter GetFilterInstance(FactColumn fc, bool AddNew)
        {
            string keyDatasetName = fc.ParentFactName;
            return this.GetFilterInstance(keyDatasetName, AddNew);
        }

        /// <summary>
        /// Returns null for an unknown dataset name when AddNew is false; with AddNew true it
        /// creates and stores a new filter.
        /// </summary>
        private Filter GetFilterInstance(string keyDatasetName, bool AddNew)
        {
            Filter objFilter = null;
            if (sessionFilters.ContainsKey(keyDatasetName))
            {
                objFilter = sessionFilters[keyDatasetName];
            }
            else
            {
                if (AddNew)
                {
                    objFilter = this.CreateFilterInstance(keyDatasetName);
                }
            }

            return objFilter;
        }

        /// <summary>
        ///     Function to rebuild filters after clone
        /// </summary>
        public void UpdateDBwithFilterobjects()
        {
            // Replays every stored column filter into imdb, dataset by dataset, for a session
            // whose Filter objects exist, such as a loaded or cloned one.
            foreach (KeyValuePair<string, Filter> item in sessionFilters)
            {
                Filter objClassFilter = item.Value;
                foreach (FactColumn fc in objClassFilter.FilteringFactColumns)
                {
                    this.RebuildFilterByFactColumn(objClassFilter, fc);
                }
            }
        }

        /// <summary>
        ///     Function to rebuild filters in DB-The Client object has the filters but not the DB.
        /// </summary>
        /// <param name="fc"></param>
        protected virtual void RebuildFilterByFactColumn(Filter objFilter, FactColumn fc)
        {
            // Only columns with a stored value entry are replayed. The stored exclude flag decides
            // between IN and NOT IN, and the selection type defaults to valueList when none is
            // stored.
            FactColumn originalFactColumn = fc;
            string columnFilterKey = fc.FilterKeyName();

            if (!objFilter.FilterValue.ContainsKey(columnFilterKey))
            {
                return;
            }

            string applyFilter = "IN";
            if (objFilter.IncludeExclude[columnFilterKey][0].ToUpper() == "TRUE")
            {
                applyFilter = "NOT IN";
            }

            ValueSelectionType selectionType = objFilter.FilterValueSelectionType.ContainsKey(columnFilterKey) ? objFilter.FilterValueSelectionType[columnFilterKey] : ValueSelectionType.valueList;

            List<string> filterValues = new List<string>();
            // allValues and excludeAllValues are always sent as ["All"], whatever values are
            // stored.
            if (selectionType == ValueSelectionType.allValues || selectionType == ValueSelectionType.excludeAllValues)
            {
                filterValues.Clear();
                filterValues.Add("All");
            }
            else if (objFilter.FilterValue[columnFilterKey].Length == 0 && !applyFilter.Equals("NOT IN"))
            {
                // An empty stored list under IN is sent as ["All"] with type excludeAllValues,
                // unless the type is valueList, which is sent as an empty list. An empty list
                // under NOT IN goes to the copy branch and is sent empty.
                if (selectionType != ValueSelectionType.valueList)
                {
                    filterValues.Add("All");
                    selectionType = ValueSelectionType.excludeAllValues;
                }
            }
            else
            {
                filterValues.AddRange(objFilter.FilterValue[columnFilterKey].ToList());
            }

            // The parent dataset must be in the session; otherwise the lookup yields nothing to
            // take FactColumns from.
            imdb.SelectedColumns(this.dataSets.FindByName(fc.ParentFactName).FactColumns);
            this.imdb.SetObjClassFilter(objFilter);
            this.imdb.SetFilterRemoveState(false);
            // Expressions are re-evaluated by imdb for this filter and column instead of using the
            // stored expression list directly.
            this.imdb.GetActiveFilterFact(fc, applyFilter, filterValues, this.imdb.GetEvaluatedExp(objFilter, fc), objFilter.AggregationValue[columnFilterKey], selectionType);
        }

        #region IDisposable and Destructor

        /// <summary>
        ///     Destructor
        /// </summary>
        ~DBSession()
        {
            // Do not re-create Dispose cleanup code here.
            // Calling Dispose(false) is optimal in terms of readability and maintainability.
            this.Dispose(false);
        }

        /// <summary>
        ///     Dispose Method
        /// </summary>
        public void Dispose()
        {
            // The finalizer is suppressed after a full dispose, because the imdb cleanup has
            // already run.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only an explicit Dispose clears imdb filter fact tables; the finalizer path leaves imdb
        /// alone.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    this.imdb.ClearAllFilterFactTables(sessionFilters);
                }
            }

            this.disposed = true;
        }
        #endregion

        /// <summary>
        /// Serializes the session id, default join, join settings, dataset references and filters.
        /// Datasets are written only as GUIDs, so Load needs the same DataSetFact objects passed in
        /// to resolve them.
        /// </summary>
        public XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement xEleComponent = xDoc.CreateElement("DBSession");
            xEleComponent.SetAttribute("SessionID", sessionId.ToString());
            xEleComponent.SetAttribute("DefaultJoin", DefaultJoin.ToString());

            XmlElement xJoin = joinSettings.GetXml(xDoc);
            xEleComponent.AppendChild(xJoin);

            XmlElement xDatasets = xDoc.CreateElement("Datasets");
            foreach (var ds in dataSets)
            {
                XmlElement xDataset = xDoc.CreateElement("Dataset");
                xDataset.SetAttribute("GUID", ds.GUID.ToString());
                xDatasets.AppendChild(xDataset);
            }

            xEleComponent.AppendChild(xDatasets);

            // Each filter's element carries its dataset name as the Key attribute, which Load uses
            // as the dictionary key.
            XmlElement xFilters = xDoc.CreateElement("SessionFilters");
            foreach (var item in sessionFilters)
            {
                XmlElement xFilter = xDoc.CreateElement("Filter");
                xFilter.AppendChild(item.Value.GetXMLOnElement(xDoc));
                xFilter.SetAttribute("Key", item.Key);
                xFilters.AppendChild(xFilter);
            }

            xEleComponent.AppendChild(xFilters);
            return xEleComponent;
        }

        /// <summary>
        /// Appends to the existing collections rather than replacing them, so a filter key that is
        /// already present makes Dictionary.Add throw. The supplied list must contain a DataSetFact
        /// for every stored GUID.
        /// </summary>
        public void Load(XmlElement objXmlEleComponent, List<DataSetFact> datasets)
        {
            // The id from XML replaces the constructor's Guid; filters loaded below keep whatever
            // they stored.
            sessionId = Guid.Parse(objXmlEleComponent.Attributes["SessionID"].Value);
            DefaultJoin = (JoinType)Enum.Parse(typeof(JoinType), objXmlEleComponent.Attributes["DefaultJoin"].Value);
            foreach (XmlNode xn in objXmlEleComponent["Datasets"])
            {
                // List.Find yields the default value when no GUID matches, and that value is
                // appended as it is.
                dataSets.Add(datasets.Find(d => d.GUID == Guid.Parse(xn.Attributes["GUID"].Value)));
            }

            // SessionFilters is optional in the XML; without it the session loads with no filters.
            if (objXmlEleComponent["SessionFilters"] != null)
            {
                foreach (XmlNode xn in objXmlEleComponent["SessionFilters"])
                {
                    Filter filter = new Filter();
                    filter.LoadFilterInfoFromXML((XmlElement)xn);
                    sessionFilters.Add(xn.Attributes["Key"].Value, filter);
                }
            }

            // Join settings load last because they are resolved against the datasets restored
            // above.
            this.joinSettings.LoadXml(objXmlEleComponent, this.dataSets);
        }

        public object GetComponentType()
        {
            throw new NotImplementedException();
        }

        public void Load(XmlElement objXmlEleComponent)
        {
        }
    }
}
