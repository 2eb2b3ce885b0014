/*
 * Turns numeric filter expressions and aggregation expressions into sets of record IDs, drawn from
 * a column buffer that maps each record ID to its value, which may be null.
 * ApplyNumericFilterExpressions tokenizes each expression, picks rows by the operator and merges
 * the per-expression results with their and/or connectors. ApplyNumericFilterAggregation parses
 * either a GROUP BY or a WHERE aggregation string and hands the work to grouping or where helpers.
 * ApplyDateFilter runs the date expression filter on the instance's current filter column and
 * narrows it by any business filters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Analytics.Model;
using Quest.Analytics.DataStore;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;

namespace Quest.Talsaro.IMDDB.OperationManager
{
    public partial class FilterManager
    {
        /// <summary>
        /// Expressions are combined in groups: an "or" or no connector unions into the current
        /// group, and an "and" closes the group and starts a new one. The result is the
        /// intersection of all groups. For example, "= 5", "or &gt; 10", "and &lt; 20" gives ({=5}
        /// ∪ {&gt;10}) ∩ {&lt;20}.
        /// </summary>
        public HashSet<uint> ApplyNumericFilterExpressions(STSDBNumericColumn dbCol, List<string> expressionValues, ValueSelectionType selectionType)
        {
            // Running intersection of the groups already closed by an "and"; it stays empty until
            // the first "and" is seen.
            HashSet<uint> endResult = new HashSet<uint>();
            // Stays true until the first "and" connector, and so tells the final step whether any
            // intersection is needed.
            bool isFirstIteration = true;
            HashSet<uint> resultRecIDs = new HashSet<uint>();

            // With a single expression, some values are settled without any parsing.
            if (expressionValues.Count == 1)
            {
                // "ALL" with an include selection means every record that has an entry in the
                // buffer.
                if (expressionValues[0].ToUpper() == "ALL" && selectionType == ValueSelectionType.SelectiveInclude)
                {
                    resultRecIDs = new HashSet<uint>(dbCol.t_existing_fmrbyrow_buffer.Keys);
                    return resultRecIDs;
                }
                else if (selectionType == ValueSelectionType.SelectiveExclude)
                {
                    return resultRecIDs;
                }

                if (expressionValues[0] == "")
                {
                    return resultRecIDs;
                }
            }

            for (int i = 0; i < expressionValues.Count; i++)
            {
                string expValue = expressionValues[i];
                string connector = string.Empty;
                // The tokens are assumed to be: test[0] is the leading text, possibly with a
                // connector; test[1] is the operator; test[2] and, for BETWEEN, test[3] are the
                // operands.
                List<string> test = expValue.numericAndDateExpressionTokens();
                string[] token1 = test[0].Split(' ');

                // The connector is removed from the first token so that test[0] no longer carries
                // it. Only the connector value is used further on.
                if (token1[0] == "and" || token1[0] == "or")
                {
                    if (token1[0].Contains("and"))
                        connector = "and";
                    if (token1[0].Contains("or"))
                        connector = "or";
                    token1[0] = token1[0].Replace(connector, "").Trim();
                    test[0] = token1.ToList().joinListValues(" ").Trim();

                }

                // Each case leaves a lazy query here. It is only evaluated when it is unioned into
                // a set below. The operator must be one of these cases, because a null here makes
                // HashSet.UnionWith throw ArgumentNullException.
                IEnumerable<uint> filterResults = null;
                switch (test[1])
                {
                    // Yields no records at all, not the null-valued rows.
                    case "IS NULL":
                        filterResults = new List<uint>();
                        break;
                    case "IS NOT NULL":
                        filterResults = dbCol.t_existing_fmrbyrow_buffer.Select(p => p.Key);
                        break;
                    case "BETWEEN":
                        double v1 = Convert.ToDouble(test[2]);
                        double v2 = Convert.ToDouble(test[3]);
                        // Both bounds are inclusive. Null values fail lifted comparisons and are
                        // therefore left out.
                        filterResults = dbCol.t_existing_fmrbyrow_buffer.Where(p => (p.Value >= v1 && p.Value <= v2)).Select(p => p.Key);
                        break;

                    case "NOT BETWEEN":
                        double v3 = Convert.ToDouble(test[2]);
                        double v4 = Convert.ToDouble(test[3]);
                        // Selects values strictly outside [v3, v4]. A null value fails both
                        // comparisons, so it is not selected.
                        filterResults = dbCol.t_existing_fmrbyrow_buffer.Where(p => (p.Value < v3 || p.Value > v4)).Select(p => p.Key);
                        break;

                    case "=":
                        double v5 = Convert.ToDouble(test[2]);
                        filterResults = dbCol.t_existing_fmrbyrow_buffer.Where(p => (p.Value == v5)).Select(p => p.Key);
                        break;

                    case "!=":
                        double v6 = Convert.ToDouble(test[2]);
                        filterResults = dbCol.t_existing_fmrbyrow_buffer.Where(p => (p.Value != v6)).Select(p => p.Key);
                        break;

                    case ">":
                        double ge1 = Convert.ToDouble(test[2]);
                        filterResults = dbCol.t_existing_fmrbyrow_buffer.Where(p => (p.Value > ge1)).Select(p => p.Key);
                        break;

                    case ">=":
                        double ge2 = Convert.ToDouble(test[2]);
                        filterResults = dbCol.t_existing_fmrbyrow_buffer.Where(p => (p.Value >= ge2)).Select(p => p.Key);
                        break;

                    case "<":
                        double le1 = Convert.ToDouble(test[2]);
                        filterResults = dbCol.t_existing_fmrbyrow_buffer.Where(p => (p.Value < le1)).Select(p => p.Key);
                        break;

                    case "<=":
                        double le2 = Convert.ToDouble(test[2]);
                        filterResults = dbCol.t_existing_fmrbyrow_buffer.Where(p => (p.Value <= le2)).Select(p => p.Key);
                        break;

                    case "IN":
                        // The list can contain null, so the Contains check on the nullable value
                        // also matches rows whose value is null when the literal "null" is listed.
                        var inVals = GetValuesFromExp(test);
                        filterResults = dbCol.t_existing_fmrbyrow_buffer.Where(p => inVals.Contains(p.Value)).Select(p => p.Key);
                        break;

                    case "NOT IN":
                        var notInVals = GetValuesFromExp(test);
                        // Rows with a null value are always left out here, even if "null" is not
                        // in the list.
                        filterResults = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value.HasValue && !notInVals.Contains(p.Value.Value)).Select(p => p.Key);
                        break;
                    case "NOT EXISTS IN":
                        if (ObjFilterClass.SharedFCJoiningDS.Count > 0)
                        {
                            STSDBColumn objc1 = CacheDimFmrBuffers(ObjFilterClass.SharedFCJoiningDS[0]);
                            var objc1_dblCol = (objc1 as STSDBNumericColumn);
                        }
                        IEnumerable<double> InVals = null;
                        // The values to match come from MissingValuesforSharedFC under this
                        // column's name. Empty strings are skipped, and the rest are parsed as
                        // doubles.
                        if (ObjFilterClass.MissingValuesforSharedFC.ContainsKey(dbCol.IMDBColumnName))
                        {
                            InVals = ObjFilterClass.MissingValuesforSharedFC[dbCol.IMDBColumnName].Where(s => s != string.Empty).Select(s => Convert.ToDouble(s));
                        }
                        // If no entry exists for the column, no records are selected.
                        if (InVals != null)
                            filterResults = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value.HasValue && InVals.Contains(p.Value.Value)).Select(p => p.Key);
                        else
                        {
                            filterResults = new List<uint>();
                        }

                        break;
                }

                // The first expression always starts the first group, whatever its connector.
                if (i == 0)
                    resultRecIDs.UnionWith(filterResults);
                else if (connector.ToUpper() == "AND")
                {
                    // On the first "and", the group built so far becomes the intersection seed.
                    // Later "and"s intersect it with the group just closed.
                    if (isFirstIteration)
                    {
                        endResult.UnionWith(resultRecIDs);
                        isFirstIteration = false;
                    }
                    else
                    {
                        endResult.IntersectWith(resultRecIDs);
                    }
                    resultRecIDs = new HashSet<uint>();
                    resultRecIDs.UnionWith(filterResults);
                }
                else
                    resultRecIDs.UnionWith(filterResults);
            }
            // The last group is still open in resultRecIDs, so it is intersected with the groups
            // that were closed earlier.
            if(!isFirstIteration)
            {
                resultRecIDs.IntersectWith(endResult);
            }
            endResult.Clear();
            return resultRecIDs;
        }

        /// <summary>
        /// Parses an IN list such as "(1, 2.5, null)" into {1, 2.5, null}. Passing a null separator
        /// array to Split splits on any whitespace. The result is lazy, so it is parsed again each
        /// time it is enumerated.
        /// </summary>
        private static IEnumerable<double?> GetValuesFromExp(List<string> expTokens)
        {
            return expTokens[2].Replace("(", "").Replace(")", "").Replace(",", " ").Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Select(s =>
             {
                 if (s == "null")
                     return null;
                 else
                     return (double?)Convert.ToDouble(s);
             });
        }

        /// <summary>
        /// A null return means there is no aggregation filter, which is different from an empty
        /// set, where no record passed. The expression must contain GROUP BY or WHERE, because
        /// otherwise a null query result reaches UnionWith, which throws.
        /// </summary>
        public HashSet<uint> ApplyNumericFilterAggregation(STSDBNumericColumn dbFilterCol, List<string> aggregationValues, HashSet<uint> EffectiveFilterFact)
        {
            HashSet<uint> filterRecIDs = null;
            if (aggregationValues.Count == 0 || aggregationValues[0].ToUpper() == "NONE")
            {
                return null;
            }
            else
            {
                filterRecIDs = new HashSet<uint>();
                IEnumerable<uint> aggregationFilterQryResult = null;
                string aggFilterExpression = aggregationValues[0];
                if (aggFilterExpression.Contains("GROUP BY"))
                {
                    // Tokens are taken by position: [0] is TOP or another keyword, [1] is the
                    // count, [5] is the aggregation name and [6] is the grouping column name.
                    string[] aggFilterExpressionTokens = aggFilterExpression.Replace(" ", "|").Split('|');
                    FactColumn objFilterCol = GetFilterColumnsByName(aggFilterExpressionTokens[6]);
                    bool isTop = aggFilterExpressionTokens[0].ToUpper() == "TOP" ? true : false;
                    int aggValue = Convert.ToInt32(aggFilterExpressionTokens[1]);

                    STSDBColumn objCoupledCol = CacheDimFmrBuffers(objFilterCol);
                    // The helper is chosen by the grouping column's type. Any type other than
                    // String, BLOB, Date or Time leaves the query result null.
                    if (objFilterCol.DataType == Quest.Analytics.Model.Enums.DataType.String || objFilterCol.DataType == Quest.Analytics.Model.Enums.DataType.BLOB)
                    {
                        {
                            STSDBColumn objStringCol = objCoupledCol;
                            aggregationFilterQryResult = GetStringNumericGroupByClauseAggResult(dbFilterCol, objStringCol, aggFilterExpressionTokens[5].ToUpper(), isTop, aggValue, EffectiveFilterFact);
                        }
                    }
                    else if (objFilterCol.DataType == Quest.Analytics.Model.Enums.DataType.Date)
                    {
                        {
                            STSDBDateColumn objDateCol = objCoupledCol as STSDBDateColumn;
                            aggregationFilterQryResult = GetDateGroupByClauseAggResult(dbFilterCol, objDateCol, aggFilterExpressionTokens[5], isTop, aggValue, EffectiveFilterFact);
                        }
                    }
                    else if (objFilterCol.DataType == Quest.Analytics.Model.Enums.DataType.Time)
                    {
                        {
                            STSDBTimeColumn objDateCol = objCoupledCol as STSDBTimeColumn;
                            aggregationFilterQryResult = GetDateGroupByClauseAggResult(dbFilterCol, objDateCol, aggFilterExpressionTokens[5], isTop, aggValue, EffectiveFilterFact);
                        }
                    }
                    // The same set is unioned again after the if/else. Because it is a set union,
                    // the second pass adds nothing.
                    filterRecIDs.UnionWith(aggregationFilterQryResult);
                }

                else if (aggFilterExpression.Contains("WHERE"))
                {
                    aggFilterExpression = aggFilterExpression.Replace("WHERE", "").Trim();
                    // The text before the first "[" is the aggregation name, uppercased.
                    string aggregationValue = aggFilterExpression.Substring(0, aggFilterExpression.IndexOf("[")).Trim().ToUpper();
                    aggFilterExpression = aggFilterExpression.Substring(aggFilterExpression.IndexOf("["));
                    // The remaining text now starts with "[", so IndexOf("]") - 1 is the length of
                    // the name. For "[Sales] > 100", the "]" is at index 6, giving Substring(1, 5)
                    // = "Sales".
                    string aggregationColName = aggFilterExpression.Substring(aggFilterExpression.IndexOf("[") + 1, aggFilterExpression.IndexOf("]") - 1).Trim();

                    FactColumn objFilterCol = GetFilterColumnsByName(aggregationColName);
                    STSDBColumn objCoupledCol = CacheDimFmrBuffers(objFilterCol);
                    STSDBColumn objWhereDimCol = objCoupledCol;

                    // The condition is tokenized from the bracketed column name onward and passed
                    // to the where-clause helper together with the aggregation name.
                    List<string> test = aggFilterExpression.numericAndDateExpressionTokens();

                    aggregationFilterQryResult = GetWhereClauseAggResult(dbFilterCol, objWhereDimCol, aggregationValue, test, EffectiveFilterFact);
                }
                filterRecIDs.UnionWith(aggregationFilterQryResult);
            }
            return filterRecIDs;
        }

        private string GetBusinessFilterQry(FactColumn fc, List<BusinessFilter> bizFilter)
        {
            string strBizFilter = string.Empty;
            return strBizFilter;
        }

        /// <summary>
        /// Filters on this.dbFilterColumn as a date column, not on a column taken from the
        /// factColumn argument. Only expressionValues and selectionType take part in the expression
        /// step.
        /// </summary>
        public HashSet<uint> ApplyDateFilter(FactColumn factColumn, string Operator, List<string> selectedValues, List<string> expressionValues, List<string> aggregationValues, ValueSelectionType selectionType)
        {
            STSDBDateColumn dbCol = this.dbFilterColumn as STSDBDateColumn;
            var effectiveFilter = ApplyDateFilterExpressions(dbCol, expressionValues, selectionType);
            HashSet<uint> bizFilterQryResult = null;
            // Business filters are looked up by the column's FilterKeyName and can only narrow the
            // result. A null business result leaves the expression result unchanged.
            if (ObjFilterClass.BizFilter.Count > 0)
            {
                bizFilterQryResult = ApplyDateBusinessFilterExpressions(factColumn, ObjFilterClass.BizFilter[factColumn.FilterKeyName()]);
                if (bizFilterQryResult != null)
                    effectiveFilter.IntersectWith(bizFilterQryResult);
            }
            return effectiveFilter;
        }
    }
}
