/*
 * Picks the record ids whose date falls in the top or bottom aggCount dates, ranked by an
 * aggregate of a second column. Each column's row buffer is first turned into a
 * record-id-to-double map, skipping null cells, and only ids in EffectiveFilterFact are used.
 * COUNT and COUNTD collect the aggregate values under each date and rank dates by
 * ComputeAggregateValue. MIN and MAX keep one aggregate value per date and rank dates by that
 * value. The chosen dates are then mapped back to every filtered record id that carries one of
 * them.
 */
using Quest.Analytics.DataStore;
using Quest.Analytics.Model.Enums;
using Quest.Talsaro.IMDDB.Extensions;
using Quest.Talsaro.IMDDB.QueryManager;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Quest.Talsaro.IMDDB.OperationManager
{
    public partial class FilterManager
    {
        public IEnumerable<uint> GetDateGroupByClauseAggResult(STSDBColumn dbFilterCol, STSDBColumn dbAggCol, string AggFunction, bool IsOrderDSC, int aggCount, HashSet<uint> EffectiveFilterFact)
        {
            IOrderedEnumerable<KeyValuePair<double, double>> FinalOrdered = null;
            Dictionary<uint, double> effAggValue = new Dictionary<uint, double>();
            IEnumerable<uint> FinalResult = null;

            // Both maps are keyed by record id, so a record joins a date group only when it has a
            // non-null cell in both columns. A record with a date but no aggregate value is
            // dropped later by the ContainsKey checks.
            var dateCol = dbFilterCol.t_existing_fmrbyrow_buffer.Where(b => b.Value != null).ToDictionary(b => b.Key, b => (double)b.Value);
            var valueCol = dbAggCol.t_existing_fmrbyrow_buffer.Where(b => b.Value != null).ToDictionary(b => b.Key, b => (double)b.Value);
            
            int itr;
            // The name is compared after ToUpper, so "count" and "Count" take the same branch, and
            // AggFunction must not be null. Any other name falls to default.
            switch (AggFunction.ToUpper())
            {
                case "COUNT":
                    Dictionary<double, LinkedList<double>> groupedVal = new Dictionary<double, LinkedList<double>>();
                    // Here effAggValue maps record id to its date. Add cannot hit a duplicate key
                    // because dateCol's keys come from ToDictionary and are unique.
                    foreach (var aggpair in dateCol)
                    {
                        if (EffectiveFilterFact.Contains(aggpair.Key))
                        {
                            effAggValue.Add(aggpair.Key, aggpair.Value);

                        }
                    }

                    // For example, records 7 and 9, both dated D with values 4 and 6, give
                    // groupedVal[D] = [4, 6]. A record dated D but missing from valueCol adds
                    // nothing. A date whose records all lack values gets no group and can never be
                    // picked.
                    foreach (var kv in effAggValue)
                    {
                        if (!valueCol.ContainsKey(kv.Key)) continue;
                        if (!groupedVal.ContainsKey(kv.Value))
                            groupedVal[kv.Value] = new LinkedList<double>();
                        groupedVal[kv.Value].AddLast(valueCol[kv.Key]);
                    }

                    Dictionary<double, double> countVal = new Dictionary<double, double>();
                    foreach (var group in groupedVal)
                    {
                        countVal.Add(group.Key, (double)AggregateFunctionExtensions.ComputeAggregateValue(group.Value, AggregateType.Count));
                    }

                    // OrderBy and OrderByDescending are stable, so dates with equal aggregates
                    // keep the dictionary's enumeration order, and that order settles ties at the
                    // aggCount cut below.
                    if (IsOrderDSC)
                        FinalOrdered = countVal.OrderByDescending(x => x.Value);
                    else
                        FinalOrdered = countVal.OrderBy(x => x.Value);

                    break;
                case "COUNTD":
                    // This is the same grouping as COUNT; only the aggregate type passed to
                    // ComputeAggregateValue differs.
                    Dictionary<double, LinkedList<double>> groupedValcountd = new Dictionary<double, LinkedList<double>>();
                    foreach (var aggpair in dateCol)
                    {
                        if (EffectiveFilterFact.Contains(aggpair.Key))
                        {
                            effAggValue.Add(aggpair.Key, aggpair.Value);

                        }
                    }

                    foreach (var kv in effAggValue)
                    {
                        if (!valueCol.ContainsKey(kv.Key)) continue;
                        if (!groupedValcountd.ContainsKey(kv.Value))
                            groupedValcountd[kv.Value] = new LinkedList<double>();
                        groupedValcountd[kv.Value].AddLast(valueCol[kv.Key]);
                    }

                    Dictionary<double, double> countdVal = new Dictionary<double, double>();
                    foreach (var group in groupedValcountd)
                    {
                        countdVal.Add(group.Key, (double)AggregateFunctionExtensions.ComputeAggregateValue(group.Value, AggregateType.CountDistinct));
                    }

                    if (IsOrderDSC)
                        FinalOrdered = countdVal.OrderByDescending(x => x.Value);
                    else
                        FinalOrdered = countdVal.OrderBy(x => x.Value);

                    break;
                case "MIN":
                    Dictionary<double, double> groupedVal1 = new Dictionary<double, double>();
                    // Unlike COUNT, effAggValue here maps record id to its aggregate value. The
                    // date bucket is looked up from dateCol for each record inside the loop.
                    foreach (var aggpair in valueCol)
                    {
                        if (EffectiveFilterFact.Contains(aggpair.Key))
                        {
                            effAggValue.Add(aggpair.Key, aggpair.Value);

                        }
                    }
                    #region logic for number of date buckts for agg
                    foreach (var kv in effAggValue.OrderBy(x => DataAccess.getDatePartfromKey(x.Value, DateOptionView.Date)))
                    {
                        // MIN keeps the earliest value for each date bucket. Records are walked in
                        // ascending date-part order of their value, and only the first one per
                        // bucket is stored. For a bottom ranking the walk stops once aggCount
                        // distinct buckets exist: with aggCount 2 and values dated 3, 5, 5 and 7,
                        // it keeps the buckets holding 3 and 5. A top ranking needs every bucket.
                        if (!IsOrderDSC && groupedVal1.Count == aggCount) break;
                        // A filtered record with no date cell is skipped before it can open a
                        // bucket, so it does not count toward aggCount.
                        if (!dateCol.ContainsKey(kv.Key)) continue;
                        if (!groupedVal1.ContainsKey(dateCol[kv.Key]))
                        {
                            groupedVal1[dateCol[kv.Key]] = kv.Value;
                        }                        
                    }


                    #endregion

                    // Buckets are ranked by their kept value. When the loop stopped early, the
                    // dictionary already holds at most aggCount buckets, and the cut below keeps
                    // all of them.
                    if (IsOrderDSC)
                        FinalOrdered = groupedVal1.OrderByDescending(x => x.Value);
                    else
                        FinalOrdered = groupedVal1.OrderBy(x => x.Value);

                    break;
                case "MAX":
                    Dictionary<double, double> groupedVal2 = new Dictionary<double, double>();
                    foreach (var aggpair in valueCol)
                    {
                        if (EffectiveFilterFact.Contains(aggpair.Key))
                        {
                            effAggValue.Add(aggpair.Key, aggpair.Value);

                        }
                    }

                    #region logic for number of date buckets for agg
                    foreach (var kv in effAggValue.OrderByDescending(x => DataAccess.getDatePartfromKey(x.Value, DateOptionView.Date)))
                    {
                        // MAX does the same as MIN in descending date-part order, so each bucket
                        // holds its latest value, and it stops early only for a top ranking.
                        if (IsOrderDSC && groupedVal2.Count == aggCount) break;
                        if (!dateCol.ContainsKey(kv.Key)) continue;
                        // The first record to reach a bucket wins, and the loop's descending order
                        // puts the latest value first.
                        if (!groupedVal2.ContainsKey(dateCol[kv.Key]))
                        {
                            groupedVal2[dateCol[kv.Key]] = kv.Value;
                        }
                    }
                    #endregion

                    if (IsOrderDSC)
                        FinalOrdered = groupedVal2.OrderByDescending(x => x.Value);
                    else
                        FinalOrdered = groupedVal2.OrderBy(x => x.Value);

                    break;
                default:
                    FinalResult = new List<uint>();
                    break;
            }

            // Only the default branch leaves FinalOrdered null, so an unknown function returns an
            // empty list rather than null.
            if (FinalOrdered == null)
                return FinalResult;

            itr = 0;
            HashSet<double> keys = new HashSet<double>();
            foreach (var kv in FinalOrdered)
            {
                // This takes the first aggCount dates in ranking order. With the ranking D3, D1,
                // D2 and aggCount 2, the keys are D3 and D1. An aggCount of 0 gives no keys and so
                // an empty result.
                if (itr == aggCount) break;
                keys.Add(kv.Key);
                itr++;
            }

            // Every record id in the current filter set whose date equals one of the chosen
            // buckets is returned, so one bucket can give many ids. This is a lazy query over
            // dateCol, run each time the result is enumerated.
            return FinalResult = dateCol.Where(p => EffectiveFilterFact.Contains(p.Key) && keys.Contains(p.Value)).Select(p => p.Key);
        }

    }
}
