/*
 * Selects row ids from cached date and time columns, where each id is a key of the column's
 * t_existing_fmrbyrow_buffer and its nullable stored value is matched against a filter.
 * Date-column business filters are evaluated one by one and their row sets unioned. Time-column
 * expression strings are split into tokens, the operator picks a predicate over the stored keys,
 * and the per-expression sets are merged by their AND/OR combinators. Time-part filters build a
 * value-list set and an expression set and hand both to GetFilterFactByIntersect. The time entry
 * points read the class's dbFilterColumn and ObjFilterClass state, so both must be set before they
 * are called.
 */
using Quest.Analytics.DataStore;
using Quest.Talsaro.DataStore;
using Quest.Analytics.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Analytics.Utils;
using Quest.Talsaro.IMDDB.AdhocMetricsManager;
using Quest.Talsaro.IMDDB.QueryManager;
using System.Collections.Concurrent;
using Quest.Analytics.Model.Enums;
using Quest.Talsaro.IMDDB.CatalogManager;
using System.Collections;
using Quest.Talsaro.IMDDB.Factory;
using Quest.Talsaro.IMDDB.DataCache;
using System.Data;
using System.Runtime.CompilerServices;

namespace Quest.Talsaro.IMDDB.OperationManager
{
    public partial class FilterManager
    {
        /// <summary>
        /// Keeps rows whose stored value is present, whose year part equals year and whose quarter
        /// part, turned into a string, is one of quarters. The query is lazy, so the buffer is read
        /// only when the caller enumerates the result.
        /// </summary>
        private IEnumerable<uint> GetRows(int year, List<string> quarters, STSDBDateColumn dbCol)
        {
            IEnumerable<uint> TestDelete = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value.HasValue && (Convert.ToInt32(DataAccess.getDatePartfromKey(p.Value.Value, DateOptionView.Year)) == year && quarters.Contains(Convert.ToString(DataAccess.getDatePartfromKey(p.Value.Value, DateOptionView.Quarter))))).Select(p => p.Key);
            return TestDelete;
        }
        #region Filter On Date Column. BizFilter lives on DateField


        /// <summary>
        /// Each business filter is evaluated against the date column and the row sets are unioned,
        /// so a row passes if any filter selects it. With an empty filter list the loop never runs
        /// and null is returned.
        /// </summary>
        public HashSet<uint> ApplyDateBusinessFilterExpressions(FactColumn factColumn, List<BusinessFilter> bizFilter)
        {
            HashSet<uint> filteredRows = null;
            STSDBColumn dbCol = CacheDimFmrBuffers(factColumn);

            STSDBDateColumn dateColumn = dbCol as STSDBDateColumn;

            foreach (BusinessFilter bf in bizFilter)
            {
                // The filter is given the START_OF_YEAR type before evaluation, matching the
                // constant passed to GetBizFilterResult below.
                bf.SetBizFilterType(CatalogManager.CatalogManager.START_OF_YEAR);

                if (filteredRows == null)
                {
                    // The first result becomes the working set, and later results are added into
                    // that same set object rather than into a copy.
                    filteredRows = GetBizFilterResult(bf, dateColumn, CatalogManager.CatalogManager.START_OF_YEAR);
                }

                else
                {
                    filteredRows.UnionWith(GetBizFilterResult(bf, dateColumn, CatalogManager.CatalogManager.START_OF_YEAR));
                }
            }
            return filteredRows;
        }

        #endregion

        #region Filter On Time Column

        /// <summary>
        /// Rows come from the dbFilterColumn field, not from factColumn. The BizFilter check runs
        /// only after the expressions are evaluated, so a time column that has business filters
        /// ends in ArgumentException instead of a row set.
        /// </summary>
        public HashSet<uint> ApplyTimeFilter(FactColumn factColumn, string Operator, List<string> selectedValues,
            List<string> expressionValues, List<string> aggregationValues, ValueSelectionType selectionType)
        {
            STSDBTimeColumn dbCol = dbFilterColumn as STSDBTimeColumn;

            HashSet<uint> filteredRows = ApplyTimeFilterExpressions(dbCol, expressionValues, selectionType);
 
            if (ObjFilterClass.BizFilter.Count > 0)
            {
                throw new ArgumentException("Not use BizFilter for Time column");
            }
            return filteredRows;
        }

        /// <summary>
        /// localSet gathers the current group of OR-joined expressions; an AND closes that group
        /// into resultSet (copied the first time, intersected after) and starts a new group. So AND
        /// binds looser than OR: with "[T] &gt; a", "OR [T] &lt; b", "AND [T] IS NOT NULL" the
        /// result is (A ∪ B) ∩ C.
        /// </summary>
        public HashSet<uint> ApplyTimeFilterExpressions(STSDBTimeColumn dbCol, List<string> expressionValues, ValueSelectionType selectionType)
        {

            HashSet<uint> resultSet = new HashSet<uint>();
            bool bIsFirstExpr = true;

            HashSet<uint> localSet = new HashSet<uint>();

            // A lone expression has shortcuts: "ALL" in any case with IncludeAll returns every row
            // key, while Excluding or an empty string returns an empty set.
            if (expressionValues.Count == 1)
            {
                #region SELECT ALL Optimization & Non Inclusive - Return Empty Set
                if (expressionValues[0].ToUpper() == "ALL" && selectionType == ValueSelectionType.IncludeAll)
                {
                    localSet = new HashSet<uint>(dbCol.t_existing_fmrbyrow_buffer.Keys);
                    return localSet;
                }
                else if (selectionType == ValueSelectionType.Excluding)
                {
                    return localSet;
                }
                else if (expressionValues[0] == "")
                {
                    return localSet;
                }
                #endregion
            }
            //Logic will be that all values specified get evaluated with an AND/OR defining the combinator
            for (int i = 0; i < expressionValues.Count; i++)
            {


                String strFilterPredicate = expressionValues[i];
                // Quotes are stripped before tokenizing, so date and time operands reach
                // ToDateTime as bare text.
                strFilterPredicate = strFilterPredicate.Replace("'", "");

                // The switch below reads lstTokens[1] as the operator and lstTokens[2] and
                // lstTokens[3] as its operands.
                List<string> lstTokens = strFilterPredicate.numericAndDateExpressionTokens();

                string strCombinator = string.Empty;
                // Any text before the first '[' is the combinator, e.g. "AND [T] > 10:00" gives
                // "AND". A predicate with no '[' makes IndexOf return -1, and Substring then
                // throws ArgumentOutOfRangeException.
                strCombinator = strFilterPredicate.Substring(0, strFilterPredicate.IndexOf("[")).Trim();
                if (!string.IsNullOrEmpty(strCombinator))
                {
                    strFilterPredicate = strFilterPredicate.Substring(strCombinator.Length).Trim();
                }

                // The column name keeps its brackets, e.g. "[T]"; only NOT EXISTS IN uses it,
                // after stripping them.
                String strColName = strFilterPredicate.Substring(0, strFilterPredicate.IndexOf("]") + 1).Trim();

                IEnumerable<uint> lstResultSet = null;

                switch (lstTokens[1])
                {
                    // A row counts as null when its stored entry has no value.
                    case "IS NULL":
                        lstResultSet = dbCol.t_existing_fmrbyrow_buffer.Where(p => !p.Value.HasValue).Select(p => p.Key);
                        break;
                    case "IS NOT NULL":
                        lstResultSet = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value.HasValue).Select(p => p.Key);
                        break;
                    case "BETWEEN":
                        // Operands are turned into the column's double keys so they compare
                        // directly with the stored values.
                        double dMinVal = dbCol.GetDoubleSmartKey(lstTokens[2].ToDateTime()).Value;
                        double dMaxVal = dbCol.GetDoubleSmartKey(lstTokens[3].ToDateTime()).Value;

                        // Lifted comparisons with a null stored value yield false, so rows without
                        // a value fall outside both BETWEEN and NOT BETWEEN.
                        lstResultSet = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value >= dMinVal && p.Value <= dMaxVal).Select(p => p.Key);

                        break;
                    case "NOT BETWEEN":
                        double dMinVal1 = dbCol.GetDoubleSmartKey(lstTokens[2].ToDateTime()).Value;
                        double dMaxVal1 = dbCol.GetDoubleSmartKey(lstTokens[3].ToDateTime()).Value;
                        lstResultSet = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value < dMinVal1 || p.Value > dMaxVal1).Select(p => p.Key);

                        break;

                    case "=":
                        double value = dbCol.GetDoubleSmartKey(lstTokens[2].ToDateTime()).Value;
                        lstResultSet = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value == value).Select(p => p.Key);

                        break;
                    case "!=":
                        double valuePlus = dbCol.GetDoubleSmartKey(lstTokens[2].ToDateTime()).Value;
                        // A null stored value is not equal to any double, so "!=" keeps rows that
                        // have no value.
                        lstResultSet = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value != valuePlus).Select(p => p.Key);


                        break;
                    case ">":
                        double target = dbCol.GetDoubleSmartKey(lstTokens[2].ToDateTime()).Value;
                        lstResultSet = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value > target).Select(p => p.Key);
                        break;
                    case ">=":
                        double target1 = dbCol.GetDoubleSmartKey(lstTokens[2].ToDateTime()).Value;
                        lstResultSet = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value >= target1).Select(p => p.Key);
                        break;
                    case "<":
                        double target2 = dbCol.GetDoubleSmartKey(lstTokens[2].ToDateTime()).Value;
                        lstResultSet = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value < target2).Select(p => p.Key);
                        break;
                    case "<=":
                        double target3 = dbCol.GetDoubleSmartKey(lstTokens[2].ToDateTime()).Value;
                        lstResultSet = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value <= target3).Select(p => p.Key);
                        break;
                    case "IN":
                        // The list loses its parentheses and is split on commas, e.g.
                        // "(09:00,10:00)" gives two operands, each turned into a key.
                        IEnumerable<string> lstStringInVals = lstTokens[2].Replace("(", "").Replace(")", "").Split(',').Select(s => s);
                        List<double> inVals = new List<double>();

                        foreach (string dblVal in lstStringInVals)
                        {
                            dMinVal = dbCol.GetDoubleSmartKey(dblVal.ToDateTime()).Value;
                            inVals.Add(dMinVal);
                        }

                        lstResultSet = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value != null && inVals.Contains(p.Value.Value)).Select(p => p.Key);
                        break;
                    case "NOT IN":
                        List<string> lstStringNInVals = lstTokens[2].Replace("(", "").Replace(")", "").Split(',').Select(s => s).ToList();
                        List<double> notInVals = new List<double>();

                        foreach (string dblVal in lstStringNInVals)
                        {
                            dMinVal = dbCol.GetDoubleSmartKey(dblVal.ToDateTime()).Value;
                            notInVals.Add(dMinVal);
                        }

                        // Rows with no value are excluded here, unlike the "!=" case.
                        lstResultSet = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value != null && !notInVals.Contains(p.Value.Value)).Select(p => p.Key);
                        break;
                    case "NOT EXISTS IN":
                        if (ObjFilterClass.SharedFCJoiningDS.Count > 0)
                        {
                            // The returned column is not kept; the call is made for the caching
                            // CacheDimFmrBuffers does.
                            STSDBColumn clCol = CacheDimFmrBuffers(ObjFilterClass.SharedFCJoiningDS[0]);
                        }

                        IEnumerable<double> InVals = null;
                        // Missing values are looked up by the bare column name and converted with
                        // GetTimeSmartKey; with no entry the result is empty.
                        if (ObjFilterClass.MissingValuesforSharedFC.ContainsKey(strColName.stripEnclosingChar("[", "]")))
                        {
                            InVals = ObjFilterClass.MissingValuesforSharedFC[strColName.stripEnclosingChar("[", "]")].Select(s => Convert.ToDouble(dbCol.GetTimeSmartKey(s.ToDateTime())));
                        }

                        if (InVals != null)
                            lstResultSet = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value != null && InVals.Contains(p.Value.Value)).Select(p => p.Key);
                        else
                            lstResultSet = new List<uint>();
                        break;

                }

                // The first expression's combinator is ignored; it only seeds the current group.
                if (i == 0)
                {
                    localSet.UnionWith(lstResultSet);
                }
                else
                {
                    if (strCombinator.ToUpper() == "AND")
                    {
                        if (bIsFirstExpr)
                        {
                            resultSet.UnionWith(localSet);
                            bIsFirstExpr = false;
                        }
                        else
                        {
                            resultSet.IntersectWith(localSet);
                        }
                        localSet = new HashSet<uint>();
                        localSet.UnionWith(lstResultSet);
                    }
                    else
                    {
                        localSet.UnionWith(lstResultSet);
                    }

                }
            }

            // If any AND was seen, the last open group is intersected with the folded groups;
            // otherwise localSet alone is the OR of all expressions.
            if (!bIsFirstExpr)
            {
                localSet.IntersectWith(resultSet);
            }
            resultSet.Clear();
            return localSet;
        }
        #endregion
        #region Filter On Time Part Column

        /// <summary>
        /// Both row sets are built on dbFilterColumn using the column's DateViewOption, then
        /// combined by GetFilterFactByIntersect.
        /// </summary>
        public HashSet<uint> ApplyTimePartFilter(FactColumn factColumn, string Operator, List<string> selectedValues,
            List<string> expressionValues, List<string> aggregationValues, ValueSelectionType selectionType)
        {
            STSDBTimeColumn dbCol = dbFilterColumn as STSDBTimeColumn;
            // The second IncludeExclude entry for this column, when it reads "TRUE" in any case,
            // is passed on as the exclude flag of the expressions.
            bool IncludeLegacyNullForDatePart = false;
            // The flag is looked up under factColumn.FilterKeyName(), and its entry list must hold
            // at least two items, or the index throws.
            if (ObjFilterClass.IncludeExclude.ContainsKey(factColumn.FilterKeyName()) &&
                ObjFilterClass.IncludeExclude[factColumn.FilterKeyName()][1].ToUpper().Equals("TRUE"))
            {
                IncludeLegacyNullForDatePart = true;
            }

                HashSet<uint> filteredRows = ApplyTimePartFilterValueList(dbCol, Operator, selectedValues, selectionType, factColumn.DateViewOption);
            HashSet<uint> resultSetExpressions = ApplyTimePartFilterExpressions(dbCol, Operator, IncludeLegacyNullForDatePart, expressionValues, factColumn.DateViewOption);
            return GetFilterFactByIntersect(filteredRows, resultSetExpressions, null);
        }
        #endregion
    }
}
