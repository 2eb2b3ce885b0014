/*
 * Filters rows of an in-memory column store by a condition on per-group aggregates and returns the
 * ids of the rows that pass. ApplyStringFilterAggregation reads an aggregation expression and
 * picks a path: a GROUP BY form goes to the top/bottom-N helpers, and a WHERE form goes to
 * GetWhereClauseAggResult. In both paths the aggregation column is first looked up by name and
 * loaded through CacheDimFmrBuffers. GetWhereClauseAggResult groups rows by their filter-column
 * value, reduces each group's aggregation values, keeps the groups whose result meets the
 * condition, and maps those groups back to row ids limited to EffectiveFilterFact.
 * ApplyNumericFilter reads the dbFilterColumn field rather than its factColumn argument, so that
 * field must be set before it is called.
 */
using FastData;
using Quest.Analytics.DataStore;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using Quest.Talsaro.IMDDB.Aggregation;
using Quest.Talsaro.IMDDB.Extensions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Quest.Talsaro.IMDDB.OperationManager
{
    public partial class FilterManager
    {
        /// <summary>
        /// Groups rows by their value in the filter column, aggregates the aggregation column
        /// within each group, and tests each group's aggregate against the condition in
        /// aggExpTokens. It returns the ids of the rows whose group passed. Only rows in
        /// EffectiveFilterFact that have a filter value take part; a row with no aggregation
        /// value adds nothing to its group's aggregate.
        /// </summary>
        public IEnumerable<UInt32> GetWhereClauseAggResult(STSDBColumn dbFilterCol, STSDBColumn dbAggCol, String AggFunction, List<string> aggExpTokens, HashSet<UInt32> EffectiveFilterFact)
        {
            // Holds the first operand of the condition, parsed from aggExpTokens[2]; the lambdas
            // in the second switch capture it, and the ToList near the end runs them before the
            // method returns.
            Double lowLimit;

            // Holds the second operand, parsed from aggExpTokens[3]; only the BETWEEN and NOT
            // BETWEEN cases set it.
            Double highLimit;

            // Maps each group key, which is a distinct filter-column value, to that group's
            // aggregate. One case of the first switch fills it, and the second switch reads it.
            IEnumerable<KeyValuePair<Double, Double>> projectionBuffer = null;

            // Maps row id to filter value for rows that have both values and are in
            // EffectiveFilterFact. Its keys come from a dictionary, so Add never meets a duplicate
            // key.
            Dictionary<UInt32, Double> effectiveFilFactBuffer = new Dictionary<UInt32, Double>();

            IEnumerable<UInt32> selectedProjFacts = null;

            // Rows with no value are dropped from both columns up front. The groups are built only
            // from rows that also have an aggregation value (filterFm), so the aggregationFm
            // lookups in the cases below always find their key; rowFilterFm keeps every row with
            // a filter value for the result.
            Dictionary<UInt32, Double> rowFilterFm = dbFilterCol.t_existing_fmrbyrow_buffer.Where(b => b.Value.HasValue)
                                                              .ToDictionary(b => b.Key, b => b.Value.Value);
            Dictionary<UInt32, Double> aggregationFm = dbAggCol.t_existing_fmrbyrow_buffer.Where(b => b.Value.HasValue)
                                                               .ToDictionary(b => b.Key, b => b.Value.Value);
            Dictionary<UInt32, Double> filterFm = rowFilterFm.Where(b => aggregationFm.ContainsKey(b.Key)).ToDictionary(b => b.Key, b => b.Value);

            // The case labels are matched exactly and are case-sensitive; the WHERE path in
            // ApplyStringFilterAggregation upper-cases the name before it gets here.
            switch (AggFunction)
            {
                case "SUM":
                    {
                        Dictionary<Double, Double> sumProjectionBuffer = new Dictionary<Double, Double>();

                        foreach (KeyValuePair<UInt32, Double> kv in filterFm)
                        {
                            // Every case repeats this step, so only rows in EffectiveFilterFact
                            // reach the grouping.
                            if (EffectiveFilterFact.Contains(kv.Key))
                                effectiveFilFactBuffer.Add(kv.Key, kv.Value);
                        }

                        // Groups are keyed on the filter value as a Double, so rows with equal
                        // filter values share a group: rows 1 (filter 10, agg 5), 2 (10, 7) and 3
                        // (20, 1) give {10: 12, 20: 1}.
                        foreach (KeyValuePair<UInt32, Double> kv in effectiveFilFactBuffer)
                        {
                            if (sumProjectionBuffer.ContainsKey(kv.Value))
                                sumProjectionBuffer[kv.Value] += aggregationFm[kv.Key];
                            else
                                sumProjectionBuffer[kv.Value] = aggregationFm[kv.Key];
                        }
                        projectionBuffer = sumProjectionBuffer;
                        break;
                    }


                case "STDEV":
                    {
                        // Collects each group's aggregation values into a list, in row enumeration
                        // order, and then reduces each list with ComputeAggregateValue. MEDIAN,
                        // MEAN, COUNT and COUNTD follow the same steps and differ only in the
                        // AggregateType they pass.
                        Dictionary<Double, LinkedList<Double>> currentProjectionBuffer = new Dictionary<Double, LinkedList<Double>>();

                        foreach (KeyValuePair<UInt32, Double> kv in filterFm)
                        {
                            if (EffectiveFilterFact.Contains(kv.Key))
                                effectiveFilFactBuffer.Add(kv.Key, kv.Value);
                        }

                        foreach (KeyValuePair<UInt32, Double> kv in effectiveFilFactBuffer)
                        {
                            if (!currentProjectionBuffer.ContainsKey(kv.Value))
                                currentProjectionBuffer[kv.Value] = new LinkedList<Double>();
                            currentProjectionBuffer[kv.Value].AddLast(aggregationFm[kv.Key]);
                        }

                        var finalProjectionBuffer = new Dictionary<Double, Double>();

                        foreach (KeyValuePair<Double, LinkedList<Double>> kv in currentProjectionBuffer)
                        {
                            // Each list holds at least one value, because a list is created only
                            // when a row is about to be added to it.
                            finalProjectionBuffer.Add(kv.Key, kv.Value.ComputeAggregateValue(AggregateType.STDEV));
                        }
                        projectionBuffer = finalProjectionBuffer;
                        break;
                    }


                case "MEDIAN":
                    {
                        Dictionary<Double, LinkedList<Double>> currentProjectionBuffer = new Dictionary<Double, LinkedList<Double>>();

                        foreach (KeyValuePair<UInt32, Double> kv in filterFm)
                        {
                            if (EffectiveFilterFact.Contains(kv.Key))
                                effectiveFilFactBuffer.Add(kv.Key, kv.Value);
                        }

                        foreach (KeyValuePair<UInt32, Double> kv in effectiveFilFactBuffer)
                        {
                            if (!currentProjectionBuffer.ContainsKey(kv.Value))
                                currentProjectionBuffer[kv.Value] = new LinkedList<Double>();
                            currentProjectionBuffer[kv.Value].AddLast(aggregationFm[kv.Key]);
                        }

                        var finalProjectionBuffer = new Dictionary<Double, Double>();

                        foreach (KeyValuePair<Double, LinkedList<Double>> kv in currentProjectionBuffer)
                        {
                            // Same list-then-reduce steps as STDEV, with AggregateType.Median.
                            finalProjectionBuffer.Add(kv.Key, kv.Value.ComputeAggregateValue(AggregateType.Median));
                        }
                        projectionBuffer = finalProjectionBuffer;
                        break;
                    }


                case "MEAN":
                    {
                        Dictionary<Double, LinkedList<Double>> currentProjectionBuffer = new Dictionary<Double, LinkedList<Double>>();

                        foreach (KeyValuePair<UInt32, Double> kv in filterFm)
                        {
                            if (EffectiveFilterFact.Contains(kv.Key))
                                effectiveFilFactBuffer.Add(kv.Key, kv.Value);
                        }

                        foreach (KeyValuePair<UInt32, Double> kv in effectiveFilFactBuffer)
                        {
                            if (!currentProjectionBuffer.ContainsKey(kv.Value))
                                currentProjectionBuffer[kv.Value] = new LinkedList<Double>();
                            currentProjectionBuffer[kv.Value].AddLast(aggregationFm[kv.Key]);
                        }

                        var finalProjectionBuffer = new Dictionary<Double, Double>();

                        foreach (KeyValuePair<Double, LinkedList<Double>> kv in currentProjectionBuffer)
                        {
                            // Same list-then-reduce steps as STDEV, with AggregateType.Mean.
                            finalProjectionBuffer.Add(kv.Key, kv.Value.ComputeAggregateValue(AggregateType.Mean));
                        }
                        projectionBuffer = finalProjectionBuffer;
                        break;
                    }



                case "COUNT":
                    {
                        Dictionary<Double, LinkedList<Double>> currentProjectionBuffer = new Dictionary<Double, LinkedList<Double>>();

                        foreach (KeyValuePair<UInt32, Double> kv in filterFm)
                        {
                            if (EffectiveFilterFact.Contains(kv.Key))
                                effectiveFilFactBuffer.Add(kv.Key, kv.Value);
                        }

                        foreach (KeyValuePair<UInt32, Double> kv in effectiveFilFactBuffer)
                        {
                            if (!currentProjectionBuffer.ContainsKey(kv.Value))
                                currentProjectionBuffer[kv.Value] = new LinkedList<Double>();
                            // Each row adds one entry, its aggregation value, so the list length
                            // equals the group's row count.
                            currentProjectionBuffer[kv.Value].AddLast(aggregationFm[kv.Key]);
                        }

                        var finalProjectionBuffer = new Dictionary<Double, Double>();

                        foreach (KeyValuePair<Double, LinkedList<Double>> kv in currentProjectionBuffer)
                        {
                            finalProjectionBuffer.Add(kv.Key, kv.Value.ComputeAggregateValue(AggregateType.Count));
                        }
                        projectionBuffer = finalProjectionBuffer;
                        break;
                    }


                case "COUNTD":
                    {
                        Dictionary<Double, LinkedList<Double>> currentProjectionBuffer = new Dictionary<Double, LinkedList<Double>>();

                        foreach (KeyValuePair<UInt32, Double> kv in filterFm)
                        {
                            if (EffectiveFilterFact.Contains(kv.Key))
                                effectiveFilFactBuffer.Add(kv.Key, kv.Value);
                        }

                        foreach (KeyValuePair<UInt32, Double> kv in effectiveFilFactBuffer)
                        {
                            if (!currentProjectionBuffer.ContainsKey(kv.Value))
                                currentProjectionBuffer[kv.Value] = new LinkedList<Double>();
                            // Duplicate aggregation values stay in the list; the reduction
                            // receives all of them.
                            currentProjectionBuffer[kv.Value].AddLast(aggregationFm[kv.Key]);
                        }

                        var finalProjectionBuffer = new Dictionary<Double, Double>();

                        foreach (KeyValuePair<Double, LinkedList<Double>> kv in currentProjectionBuffer)
                        {
                            finalProjectionBuffer.Add(kv.Key, kv.Value.ComputeAggregateValue(AggregateType.CountD));
                        }
                        projectionBuffer = finalProjectionBuffer;
                        break;
                    }


                case "MIN":
                    {
                        Dictionary<Double, Double> minProjectionBuffer = new Dictionary<Double, Double>();

                        foreach (KeyValuePair<UInt32, Double> kv in filterFm)
                        {
                            if (EffectiveFilterFact.Contains(kv.Key))
                                effectiveFilFactBuffer.Add(kv.Key, kv.Value);
                        }

                        foreach (KeyValuePair<UInt32, Double> kv in effectiveFilFactBuffer)
                        {
                            // The first row of a group sets the minimum, and later rows replace it
                            // only when strictly smaller. For values 4, 2, 3 the minimum goes 4,
                            // then 2, and stays 2.
                            if (minProjectionBuffer.ContainsKey(kv.Value))
                            {
                                if (minProjectionBuffer[kv.Value] > aggregationFm[kv.Key])
                                    minProjectionBuffer[kv.Value] = aggregationFm[kv.Key];
                            }
                            else
                                minProjectionBuffer[kv.Value] = aggregationFm[kv.Key];
                        }
                        projectionBuffer = minProjectionBuffer;
                        break;
                    }


                case "MAX":
                    {
                        Dictionary<Double, Double> maxProjectionBuffer = new Dictionary<Double, Double>();

                        foreach (KeyValuePair<UInt32, Double> kv in filterFm)
                        {
                            if (EffectiveFilterFact.Contains(kv.Key))
                                effectiveFilFactBuffer.Add(kv.Key, kv.Value);
                        }

                        foreach (KeyValuePair<UInt32, Double> kv in effectiveFilFactBuffer)
                        {
                            // Mirror of MIN: a later row replaces the stored maximum only when
                            // strictly larger, so ties keep the earlier value.
                            if (maxProjectionBuffer.ContainsKey(kv.Value))
                            {
                                if (maxProjectionBuffer[kv.Value] < aggregationFm[kv.Key])
                                    maxProjectionBuffer[kv.Value] = aggregationFm[kv.Key];
                            }
                            else
                                maxProjectionBuffer[kv.Value] = aggregationFm[kv.Key];
                        }
                        projectionBuffer = maxProjectionBuffer;
                        break;
                    }


                default:
                    selectedProjFacts = new List<UInt32>();
                    break;
            }


            IEnumerable<double> dimKeyRange = null;
            // aggExpTokens[1] is the operator; aggExpTokens[2] holds the operand, and for the
            // BETWEEN forms aggExpTokens[3] holds the second one. Matching is exact and
            // case-sensitive.
            switch (aggExpTokens[1])
            {
                case "IS NULL":
                    {
                        // No keys pass, so no row passes. Every group in projectionBuffer already
                        // has an aggregate, because only rows with both values were grouped.
                        dimKeyRange = new List<double>();
                        break;
                    }
                case "IS NOT NULL":
                    {
                        // Every group passes, so every grouped row in EffectiveFilterFact is
                        // returned.
                        dimKeyRange = projectionBuffer.Select(p => p.Key);
                        break;
                    }
                case "BETWEEN":
                    {
                        lowLimit = Convert.ToDouble(aggExpTokens[2]);
                        highLimit = Convert.ToDouble(aggExpTokens[3]);
                        // Both ends are inclusive: with 10 and 20, aggregates 10, 15 and 20 pass.
                        // A low limit above the high limit lets no group through.
                        dimKeyRange = projectionBuffer.Where(p => p.Value >= lowLimit && p.Value <= highLimit).Select(p => p.Key);
                        break;
                    }

                case "NOT BETWEEN":
                    {
                        lowLimit = Convert.ToDouble(aggExpTokens[2]);
                        highLimit = Convert.ToDouble(aggExpTokens[3]);
                        // The exact complement of BETWEEN: with 10 and 20, aggregates 9.5 and 20.5
                        // pass, but 10 and 20 do not.
                        dimKeyRange = projectionBuffer.Where(p => p.Value < lowLimit || p.Value > highLimit).Select(p => p.Key);
                        break;
                    }
                case "=":
                    {
                        lowLimit = Convert.ToDouble(aggExpTokens[2]);
                        // This is an exact Double comparison, so a computed aggregate such as a
                        // mean of 1/3 matches only an operand that parses to the very same Double.
                        dimKeyRange = projectionBuffer.Where(p => p.Value == lowLimit).Select(p => p.Key);
                        break;
                    }
                case "!=":
                    {
                        lowLimit = Convert.ToDouble(aggExpTokens[2]);
                        dimKeyRange = projectionBuffer.Where(p => p.Value != lowLimit).Select(p => p.Key);
                        break;
                    }
                case ">":
                    {
                        lowLimit = Convert.ToDouble(aggExpTokens[2]);
                        dimKeyRange = projectionBuffer.Where(p => p.Value > lowLimit).Select(p => p.Key);
                        break;
                    }
                case ">=":
                    {
                        lowLimit = Convert.ToDouble(aggExpTokens[2]);
                        dimKeyRange = projectionBuffer.Where(p => p.Value >= lowLimit).Select(p => p.Key);
                        break;
                    }
                case "<":
                    {
                        lowLimit = Convert.ToDouble(aggExpTokens[2]);
                        dimKeyRange = projectionBuffer.Where(p => p.Value < lowLimit).Select(p => p.Key);
                        break;
                    }
                case "<=":
                    {
                        lowLimit = Convert.ToDouble(aggExpTokens[2]);
                        dimKeyRange = projectionBuffer.Where(p => p.Value <= lowLimit).Select(p => p.Key);
                        break;
                    }
                case "IN":
                    {
                        // The list is parsed by stripping the parentheses, turning commas into
                        // spaces and splitting on whitespace with empty entries dropped: "(1,
                        // 2,3)" becomes "1  2 3" and then 1, 2, 3. inVals is deferred, so the
                        // parse runs again for each group tested.
                        IEnumerable<double> inVals = aggExpTokens[2].Replace("(", "").Replace(")", "").Replace(",", " ").Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Select(s => Convert.ToDouble(s));
                        dimKeyRange = projectionBuffer.Where(p => inVals.Contains(p.Value)).Select(p => p.Key);
                        break;
                    }
                case "NOT IN":
                    {
                        IEnumerable<double> notInVals = aggExpTokens[2].Replace("(", "").Replace(")", "").Replace(",", " ").Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Select(s => Convert.ToDouble(s));
                        // Keeps groups whose aggregate equals none of the listed values; an empty
                        // list keeps every group.
                        dimKeyRange = projectionBuffer.Where(p => !notInVals.Contains(p.Value)).Select(p => p.Key);
                        break;
                    }
            }

            // ToList runs the key query once, so the row filter below does not re-run it per row;
            // each row then does a linear Contains over the list. The returned sequence is itself
            // deferred and is only evaluated, against the current EffectiveFilterFact, when the
            // caller enumerates it.
            List<double> dimKeys = dimKeyRange.ToList();
            // A row is kept when its filter-column value is one of the group keys that passed the
            // condition, also when it has no aggregation value. Rows dropped earlier, by
            // EffectiveFilterFact or a missing filter value, never come back.
            return selectedProjFacts = rowFilterFm.Where(p => EffectiveFilterFact.Contains(p.Key) && dimKeys.Contains(p.Value)).Select(p => p.Key);
        }


        /// <summary>
        /// Only the first entry of aggregationValues is read as the expression. The result is null
        /// when there is nothing to apply; otherwise it is a new set of the matching row ids.
        /// </summary>
        public HashSet<UInt32> ApplyStringFilterAggregation(STSDBStringColumn dbFilterCol, String Operator, List<string> aggregationValues, HashSet<UInt32> EffectiveFilterFact)
        {
            HashSet<UInt32> aggregateResult = null;
            // An empty list, or a first entry of "NONE" in any case, gives null rather than an
            // empty set, so callers can tell "no aggregation" apart from "nothing matched".
            if (aggregationValues.Count == 0 || aggregationValues[0].ToUpper() == "NONE")
            {
                return null;
            }
            else
            {
                aggregateResult = new HashSet<uint>();
                string aggExp = aggregationValues[0];
                IEnumerable<UInt32> finalAggregateResult = null;
                // The checks are ordinal and case-sensitive, and GROUP BY is checked first, so an
                // expression containing both phrases takes this branch.
                if (aggExp.Contains("GROUP BY"))
                {
                    // Each single space becomes one separator, so the tokens have fixed positions:
                    // "TOP 5 a b c SUM Amount" gives [0] "TOP", [1] "5", [5] "SUM" and [6]
                    // "Amount". A doubled space adds an empty token and shifts every later
                    // position.
                    string[] tokens = aggExp.Replace(" ", "|").Split('|');
                    var aggCol = GetFilterColumnsByName(tokens[6]);
                    // True only when the first word is TOP in any case; any other first word gives
                    // false.
                    Boolean IsTop = tokens[0].ToUpper() == "TOP" ? true : false;
                    // AllowThousands accepts group separators of the current culture, so "1,000"
                    // parses as 1000 under a comma-grouping culture; text that isn't a whole
                    // number throws.
                    int N = int.Parse(tokens[1], NumberStyles.AllowThousands);
                    STSDBColumn localDbAggCol = CacheDimFmrBuffers(aggCol);

                    if (aggCol.DataType == DataType.Decimal || aggCol.DataType == DataType.Numeric)
                    {
                        STSDBColumn dbAggCol = localDbAggCol;
                        // The numeric path upper-cases the function name; the Date and Time paths
                        // pass tokens[5] as written.
                        finalAggregateResult = GetStringNumericGroupByClauseAggResult(dbFilterCol, dbAggCol, tokens[5].ToUpper(), IsTop, N, EffectiveFilterFact);
                    }
                    else if (aggCol.DataType == DataType.Date)
                    {
                        // The cached column is narrowed with as, so it is null if the cache holds
                        // another column type for this name.
                        STSDBDateColumn dbAggCol = localDbAggCol as STSDBDateColumn;
                        finalAggregateResult = GetDateGroupByClauseAggResult(dbFilterCol, dbAggCol, tokens[5], IsTop, N, EffectiveFilterFact);
                    }
                    else if (aggCol.DataType == DataType.Time)
                    {
                        STSDBTimeColumn dbAggCol = localDbAggCol as STSDBTimeColumn;
                        finalAggregateResult = GetDateGroupByClauseAggResult(dbFilterCol, dbAggCol, tokens[5], IsTop, N, EffectiveFilterFact);
                    }
                }
                else if (aggExp.Contains("WHERE"))
                {
                    // Tracing "WHERE SUM [Sales] > 100": after Replace and Trim it reads "SUM
                    // [Sales] > 100". The operator becomes "SUM", and aggExp is cut to "[Sales] >
                    // 100".
                    aggExp = aggExp.Replace("WHERE", "").Trim();
                    string AggOperator = aggExp.Substring(0, aggExp.IndexOf("[")).Trim().ToUpper();
                    aggExp = aggExp.Substring(aggExp.IndexOf("["));
                    // aggExp now starts with '[', so the start is 1 and the length is the index of
                    // ']' minus one. For "[Sales] > 100" that is Substring(1, 5), which gives
                    // "Sales".
                    string colName = aggExp.Substring(aggExp.IndexOf("[") + 1, aggExp.IndexOf("]") - 1).Trim();
                    FactColumn aggCol = GetFilterColumnsByName(colName);
                    STSDBColumn localDbAggCol = CacheDimFmrBuffers(aggCol);

                    // GetWhereClauseAggResult reads index 1 of these tokens as the operator and
                    // indexes 2 and 3 as operands, so the tokenizer's output must keep that
                    // layout.
                    var expressions = aggExp.numericAndDateExpressionTokens();

                    STSDBColumn dbAggCol = localDbAggCol;
                    finalAggregateResult = GetWhereClauseAggResult(dbFilterCol, dbAggCol, AggOperator, expressions, EffectiveFilterFact);
                }
                // UnionWith enumerates the deferred sequence once, and any repeated row ids
                // collapse in the set.
                aggregateResult.UnionWith(finalAggregateResult);
                return aggregateResult;
            }
        }

        /// <summary>
        /// Filters by numeric expressions only. It casts the dbFilterColumn field with as, which
        /// gives null when that field holds a non-numeric column.
        /// </summary>
        public HashSet<UInt32> ApplyNumericFilter(FactColumn factColumn, String Operator, List<String> expressionValues, List<String> aggregationValues, ValueSelectionType selectionType)
        {
            STSDBNumericColumn dbFilterCol = dbFilterColumn as STSDBNumericColumn;

            HashSet<UInt32> filterResult = ApplyNumericFilterExpressions(dbFilterCol, expressionValues, selectionType);
            HashSet<UInt32> aggregateResult = null;
            // The expression result goes to GetFilterFactByIntersect with null in both the first
            // and third positions, since aggregateResult is never assigned here.
            return GetFilterFactByIntersect(null, filterResult, aggregateResult);
        }

    }
}
