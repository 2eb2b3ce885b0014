/*
 * Turns date filter conditions into sets of row ids by scanning a date column's
 * t_existing_fmrbyrow_buffer, which maps each row id to a nullable double key.
 * ApplyDateFilterExpressions parses bracketed column expressions and converts their date operands
 * to keys with GetDoubleSmartKey. It then folds each expression's matches into one set, using the
 * AND or OR word in front of that expression. ApplyDatePartFilter works on the column in
 * dbFilterColumn. It matches selected values against the date part DataAccess.getDatePartfromKey
 * derives from each key, then joins that set with ApplyDatePartFilterExpressions' result through
 * GetFilterFactByIntersect.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Quest.Analytics.DataStore;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using Quest.Talsaro.IMDDB.QueryManager;

namespace Quest.Talsaro.IMDDB.OperationManager
{
    public partial class FilterManager
    {
        #region Filter Application Methods

        /// <summary>
        /// Returns the buffered row ids matching the expressions; AND splits the list into groups
        /// whose members are joined by OR, and the groups are intersected, so "A", "OR B", "AND C"
        /// gives (A ∪ B) ∩ C.
        /// </summary>
        public HashSet<UInt32> ApplyDateFilterExpressions(STSDBDateColumn dbCol, List<String> expressionValues, ValueSelectionType selectionType)
        {
            // resultantFactIds holds the intersection of the finished AND groups, tempFactIds the
            // group being built, and isInitialTake stays true until the first AND is seen.
            var resultantFactIds = new HashSet<UInt32>();
            var isInitialTake = true;
            var tempFactIds = new HashSet<UInt32>();
            if (expressionValues.Count == 1)
            {
                // "ALL" is matched in any case; with Exclude it returns every buffered row id
                // without parsing anything.
                if (expressionValues[0].ToUpper() == "ALL" && selectionType == ValueSelectionType.Exclude)
                {
                    tempFactIds = new HashSet<UInt32>(dbCol.t_existing_fmrbyrow_buffer.Keys);
                    return tempFactIds;
                }
                // A single expression under Summary yields an empty set; an empty expression list
                // also ends with an empty set because the loop never runs.
                if (selectionType == ValueSelectionType.Summary)
                {
                    return tempFactIds;
                }
                if (expressionValues[0] == "")
                {
                    return tempFactIds;
                }
            }

            for (int i = 0; i < expressionValues.Count; ++i)
            {
                var exprStr = expressionValues[i];
                // Single quotes around date literals are removed before tokenizing and before the
                // bracket positions are read.
                exprStr = exprStr.Replace("'", "");
                var exprTokens = exprStr.numericAndDateExpressionTokens();
                var nextConditionOperator = String.Empty;
                // The text before the first "[" is the joining word; every expression must contain
                // "[", otherwise IndexOf returns -1 and Substring throws
                // ArgumentOutOfRangeException.
                nextConditionOperator = exprStr.Substring(0, exprStr.IndexOf("[")).Trim();
                if (!String.IsNullOrEmpty(nextConditionOperator))
                {
                    exprStr = exprStr.Substring(nextConditionOperator.Length).Trim();
                }
                // The bracketed column name, brackets included, is used only by the NOT EXISTS IN
                // case.
                var dimColName = exprStr.Substring(0, exprStr.IndexOf("]") + 1).Trim();
                IEnumerable<UInt32> tempOffsetIDs = null;
                // The operator is expected at token index 1 and operands from index 2; matching is
                // case-sensitive, and an operator with no case leaves tempOffsetIDs null, which
                // UnionWith rejects with ArgumentNullException.
                switch (exprTokens[1])
                {
                    // Only rows present in the buffer are searched, so this case selects the
                    // buffered rows whose value is null.
                    case "IS NULL":
                        tempOffsetIDs = dbCol.t_existing_fmrbyrow_buffer.Where(p => !p.Value.HasValue).Select(p => p.Key);
                        break;

                    case "IS NOT NULL":
                        tempOffsetIDs = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value.HasValue).Select(p => p.Key);
                        break;

                    case "BETWEEN":
                        // Both bounds are inclusive; rows with a null key fail the lifted
                        // comparisons and are left out, and a date with no key makes .Value throw
                        // InvalidOperationException.
                        var b1 = (double)(dbCol.GetDoubleSmartKey(exprTokens[2].ToDateTime())).Value;
                        var b2 = (double)(dbCol.GetDoubleSmartKey(exprTokens[3].ToDateTime())).Value;
                        tempOffsetIDs = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value >= b1 &&
                                                               p.Value <= b2).Select(p => p.Key);
                        break;

                    case "NOT BETWEEN":
                        var b3 = (double)(dbCol.GetDoubleSmartKey(exprTokens[2].ToDateTime())).Value;
                        var b4 = (double)(dbCol.GetDoubleSmartKey(exprTokens[3].ToDateTime())).Value;
                        // Keeps keys strictly outside the range; null keys make both comparisons
                        // false, so those rows are not returned.
                        tempOffsetIDs = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value < b3 || p.Value > b4).Select(p => p.Key);
                        break;

                    case "=":
                        var eq1 = (double) (dbCol.GetDoubleSmartKey(exprTokens[2].ToDateTime())).Value;
                        tempOffsetIDs = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value == eq1).Select(p => p.Key);
                        break;

                    case "!=":
                        var neq1 = (double)(dbCol.GetDoubleSmartKey(exprTokens[2].ToDateTime())).Value;
                        // A lifted != between null and a number is true, so rows with a null key
                        // are included here.
                        tempOffsetIDs = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value != neq1).Select(p => p.Key);
                        break;

                    case ">":
                        var gt1 = (double)(dbCol.GetDoubleSmartKey(exprTokens[2].ToDateTime())).Value;
                        tempOffsetIDs = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value > gt1).Select(p => p.Key);
                        break;

                    case ">=":
                        var ge = (double)(dbCol.GetDoubleSmartKey(exprTokens[2].ToDateTime())).Value;
                        tempOffsetIDs = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value >= ge).Select(p => p.Key);
                        break;

                    case "<":
                        var lt1 = (double) (dbCol.GetDoubleSmartKey(exprTokens[2].ToDateTime())).Value;
                        tempOffsetIDs = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value < lt1).Select(p => p.Key);
                        break;

                    case "<=":
                        var le = (double) (dbCol.GetDoubleSmartKey(exprTokens[2].ToDateTime())).Value;
                        tempOffsetIDs = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value <= le).Select(p => p.Key);
                        break;

                    case "IN":
                        // The list operand loses its parentheses and is split on commas, so
                        // "(d1,d2)" yields "d1" and "d2", each turned into a key before matching.
                        var inValArray = exprTokens[2].Replace("(", "").Replace(")", "").Split(',').Select(s => s);
                        var inVals = new List<double?>();
                        foreach (var incVal in inValArray)
                        {
                            var inNum = dbCol.GetDoubleSmartKey(incVal.ToDateTime());
                            inVals.Add(inNum);
                        }

                        tempOffsetIDs = dbCol.t_existing_fmrbyrow_buffer.Where( p => inVals.Contains(p.Value) ).Select(p => p.Key);
                        break;

                    case "NOT IN":
                        var notInValArray = exprTokens[2].Replace("(", "").Replace(")", "").Split(',').Select(s => s);
                        var notInVals = new List<double?>();
                        foreach (var n in notInValArray)
                        {
                            var notInNum = dbCol.GetDoubleSmartKey(n.ToDateTime());
                            notInVals.Add(notInNum);
                        }

                        // Unlike "!=", rows with a null key are dropped here by the HasValue test.
                        tempOffsetIDs = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value.HasValue && !notInVals.Contains(p.Value.Value) )
                                    .Select(p=>p.Key);

                        break;

                    case "NOT EXISTS IN":
                        if (ObjFilterClass.SharedFCJoiningDS.Count > 0)
                        {
                            var parentBuffer = CacheDimFmrBuffers(ObjFilterClass.SharedFCJoiningDS[0]);
                            var pb = parentBuffer as STSDBDateColumn;
                        }

                        IEnumerable<double> filterValsColl = null;
                        // MissingValuesforSharedFC is looked up by the column name with its
                        // brackets stripped; its values become keys through GetDateSmartKey, and a
                        // missing entry gives an empty match set.
                        if (ObjFilterClass.MissingValuesforSharedFC.ContainsKey(dimColName.stripEnclosingChar("[", "]")))
                        {
                            filterValsColl = ObjFilterClass.MissingValuesforSharedFC[dimColName.stripEnclosingChar("[", "]")]
                                                                                        .Select(s=>Convert.ToDouble(dbCol.GetDateSmartKey(s.ToDateTime())));
                        }

                        if (filterValsColl != null)
                        {
                            tempOffsetIDs = dbCol.t_existing_fmrbyrow_buffer.Where(p => 
                                                                            p.Value.HasValue 
                                                                            && filterValsColl.Contains(p.Value.Value)).Select(p => p.Key);

                        }
                        else
                        {
                            tempOffsetIDs = new List<UInt32>();
                        }
                        break;
                }

                // The first expression seeds the current group, so its joining word, if any, is
                // ignored.
                if (i == 0)
                {
                    tempFactIds.UnionWith(tempOffsetIDs);
                }
                else
                {
                    //should keep on doing AND's
                    if (nextConditionOperator.ToUpper() == "AND")
                    {
                        // The first AND copies the group built so far into resultantFactIds; each
                        // later AND intersects the finished group into it.
                        if (isInitialTake)
                        {
                            resultantFactIds.UnionWith(tempFactIds);
                            isInitialTake = false;
                        }
                        else
                        {
                            resultantFactIds.IntersectWith(tempFactIds);
                        }
                        // A fresh group is started with the current expression's matches so that
                        // following OR expressions extend it.
                        tempFactIds = new HashSet<UInt32>();
                        tempFactIds.UnionWith(tempOffsetIDs);
                    }
                    else //OR
                    {
                        // Any joining word other than AND, in any case, is treated as OR.
                        tempFactIds.UnionWith(tempOffsetIDs);
                    }
                }
            }
            // The last group is intersected only if an AND occurred; for "A", "OR B", "AND C" the
            // loop ends with resultantFactIds = A ∪ B and tempFactIds = C, giving (A ∪ B) ∩ C.
            if (!isInitialTake)
            {
                tempFactIds.IntersectWith(resultantFactIds);
            }
            // Only the accumulator is cleared; the returned set is tempFactIds.
            resultantFactIds.Clear();
            return tempFactIds;
        }
        /// <summary>
        /// Applies the date part filter.
        /// </summary>
        /// <param name="factColumn">The fact column.</param>
        /// <param name="selectedValues">The selected values.</param>
        /// <param name="aggregationValues">The aggregation values.</param>
        /// <param name="selectionType">Type of the selection.</param>
        /// <returns>
        /// Returns the matching fact ids
        /// </returns>
        public HashSet<UInt32> ApplyDatePartFilter(FactColumn factColumn, string Operator, List<string> selectedValues, List<string> expressionValues, List<string> aggregationValues,
            ValueSelectionType selectionType)
        {
            // The as cast yields null when dbFilterColumn is not an STSDBDateColumn.
            STSDBDateColumn dbCol = (dbFilterColumn as STSDBDateColumn);
            bool append = false;
            // append is true when the IncludeExclude entry for this column's filter key has
            // "TRUE", in any case, as its second element; it is passed only to the expression
            // filter.
            if (ObjFilterClass.IncludeExclude.ContainsKey(factColumn.FilterKeyName()) && ObjFilterClass.IncludeExclude[factColumn.FilterKeyName()][1].ToUpper().Equals("TRUE"))
            {
                append = true;
            }
            var factIdsBasedOnValues = ApplyDatePartFilterValueList(dbCol, Operator, selectedValues, selectionType, factColumn.DateViewOption);
            var factIdsBasedOnExpressions = ApplyDatePartFilterExpressions(dbCol, Operator, append, expressionValues, factColumn.DateViewOption);

            // Both id sets are handed to GetFilterFactByIntersect with a null third argument.
            return GetFilterFactByIntersect(factIdsBasedOnValues, factIdsBasedOnExpressions, null);
        }

        /// <summary>
        /// Matches rows by the date part of their key, chosen by dateViewOption, against
        /// selectedValues; Exclude returns every buffered row id and Summary an empty set, both
        /// without reading selectedValues.
        /// </summary>
        public HashSet<UInt32> ApplyDatePartFilterValueList(STSDBDateColumn dbCol, string Operator, List<string> selectedValues, ValueSelectionType selectionType, DateOptionView dateViewOption)
        {
            var resultantFacts = new HashSet<UInt32>();
            if (selectionType == ValueSelectionType.Exclude)
            {
                resultantFacts = new HashSet<UInt32>(dbCol.t_existing_fmrbyrow_buffer.Keys);
            }
            else if (selectionType == ValueSelectionType.Summary)
            {
                resultantFacts = new HashSet<UInt32>();
            }
            else
            {
                resultantFacts = new HashSet<UInt32>();
                IEnumerable<UInt32> tempOffsetIds = null;
                if (dateViewOption == DateOptionView.DateValue)
                {
                    // "=" must match exactly while "IN" is compared in any case; a row qualifies
                    // when any selected string equals the string form of its date part.
                    if (Operator == "=" || Operator.ToUpper() == "IN")
                    {
                        tempOffsetIds = dbCol.t_existing_fmrbyrow_buffer.Where(p => selectedValues.Any(s => 
                                                                        p.Value.HasValue &&
                                                                        s == DataAccess.getDatePartfromKey(p.Value.Value, dateViewOption).ToString())).Select(p => p.Key);
                    }
                    else
                    {
                        // For any other operator a row qualifies only when it has a key and its
                        // date part differs from every selected value; with no selected values All
                        // is true for every row, null keys included.
                        tempOffsetIds = dbCol.t_existing_fmrbyrow_buffer.Where(p => selectedValues.All(s => 
                                                                        p.Value.HasValue && 
                                                                        s != DataAccess.getDatePartfromKey(p.Value.Value, dateViewOption).ToString())).Select(p => p.Key);
                    }
                }
                else
                {
                    // Selected values are parsed as integers lazily, once per row tested; a
                    // non-numeric value throws FormatException.
                    var selVals = selectedValues.Select(s => Convert.ToInt32(s));
                    if (Operator == "=" || Operator.ToUpper() == "IN")
                    {
                        tempOffsetIds = dbCol.t_existing_fmrbyrow_buffer.Where(p => selVals.Any(s => 
                                                                        p.Value.HasValue && 
                                                                        s == Convert.ToInt32(DataAccess.getDatePartfromKey(p.Value.Value, dateViewOption))))
                                                                        .Select(p => p.Key);
                    }
                    else
                    {
                        tempOffsetIds = dbCol.t_existing_fmrbyrow_buffer.Where(p => selVals.All( s => 
                                                                        p.Value.HasValue && 
                                                                        s != Convert.ToInt32(DataAccess.getDatePartfromKey(p.Value.Value, dateViewOption))))
                                                                        .Select(p => p.Key);
                    }
                }

                // The lazy query runs here, once, and its ids are copied into the result set.
                foreach (var fact in tempOffsetIds)
                {
                    resultantFacts.Add(fact);
                }
            }
            return resultantFacts;
        }
        #endregion
    }
}
