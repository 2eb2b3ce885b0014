/*
 * Parses filter expression text into an operator and an operand, and ranks groups of rows by an
 * aggregate to pick the rows that belong to the top or bottom groups. stringExpressionTokens turns
 * text such as "does not contain abc" into a four-slot list. The first slot holds the normalized
 * operator and the second holds the operand with single quotes removed.
 * GetStringNumericGroupByClauseAggResult reads the row-indexed numeric buffers of a group-by
 * column and an aggregate column, and keeps rows that are in the supplied filter set. It
 * aggregates the second column for each distinct value of the first, sorts the groups by that
 * aggregate and returns the row ids of the first aggCount groups. The two methods share no state.
 */
using Quest.Analytics.DataStore;
using Quest.Analytics.Model.Enums;
using Quest.Talsaro.IMDDB.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quest.Talsaro.IMDDB.OperationManager
{
    public partial class FilterManager
    {
        /// <summary>
        /// Returns four strings: slot 0 is the operator, slot 1 is the operand or null, and slots 2
        /// and 3 always stay null. Apart from "All", the trimmed text is expected to have at least
        /// two words, and the STARTS, ENDS, EXACTLY, CONTAINS, IN and NOT forms are expected to
        /// have an operand after the operator. Example: "starts with 'Ab C'" gives "STARTS WITH"
        /// and "Ab C", and "&gt; 10" gives "&gt;" and "10".
        /// </summary>
        public List<string> stringExpressionTokens(string exp)
        {
            exp = exp.Trim();
            string[] boundary = new string[4];
            // "All" is matched case-sensitively and returns at once with slot 1 null, so none of
            // the parsing below runs.
            if (exp == "All")
            {
                boundary[0] = exp;
                return boundary.ToList();
            }
            // The split keeps at most four pieces, so any words past the third stay joined inside
            // the fourth piece with their inner spacing intact. Only the first piece is
            // upper-cased, so operands keep their case.
            string[] array = exp.Split(new char[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
            array[0] = array[0].ToUpper();
            bool doesNot = false;
            if (array[0] == "DOES")
            {
                doesNot = true;
                // Skipping eight characters assumes the trimmed text starts with "DOES NOT". The
                // remainder is split again so that array[0] becomes the word after the negation.
                // Only the STARTS/ENDS/EXACTLY and CONTAINS branches read doesNot; the other
                // branches drop the negation.
                string temp_exp = exp.Substring(8).Trim();
                array = temp_exp.Split(new char[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
                array[0] = array[0].ToUpper();
            }
            #region All comparison BETWEEN filters where there is only combination of exact character string comparison
            if (array[0] == "STARTS" || array[0] == "ENDS" || array[0] == "EXACTLY")
            {
                if (doesNot)
                {
                    // The second word, such as WITH, is upper-cased into the operator. For
                    // example, "does not ends with x" becomes "DOES NOT ENDS WITH" with operand
                    // "x".
                    boundary[0] = "DOES NOT " + array[0] + " " + array[1].ToUpper();
                }
                else
                {
                    boundary[0] = array[0] + " " + array[1].ToUpper();
                }
                // Rejoins the remaining pieces with single spaces. boundary[1] starts null and
                // concatenating null adds nothing, so the text begins with a space that the Trim
                // after the loop removes.
                for (int i = 2; i < array.Length; i++)
                {
                    if (!string.IsNullOrEmpty(array[i]))
                    {
                        boundary[1] = boundary[1] + " " + array[i];
                    }
                }
                boundary[1] = boundary[1].Trim();
            }
            #endregion

            #region Is Null and Is Not Null
            else if (array[0] == "IS")
            {
                // Any second word other than NULL counts as IS NOT NULL, whether it is "not" or
                // something else; slot 1 stays null for both forms.
                if (array[1].ToUpper() == "NULL")
                    boundary[0] = "IS NULL";
                else
                    boundary[0] = "IS NOT NULL";
            }
            #endregion

            #region Contains and Contain filters where there is a probability of combination of exact or partial character string comparison
            else if (array[0] == "CONTAINS" || array[0] == "CONTAIN")
            {
                // CONTAIN and CONTAINS are kept as written, already upper-cased, and the operand
                // is everything after that verb: "contains 'a b'" gives "CONTAINS" and "a b".
                if (doesNot)
                {
                    boundary[0] = "DOES NOT " + array[0];
                }
                else
                {
                    boundary[0] = array[0];
                }
                for (int i = 1; i < array.Length; i++)
                {
                    if (!string.IsNullOrEmpty(array[i]))
                    {
                        boundary[1] = boundary[1] + " " + array[i];
                    }
                }
                boundary[1] = boundary[1].Trim();
            }
            #endregion

            #region IN filters where in between and combination of partial and exact character string comparison is permitted
            else if (array[0].Contains("IN"))
            {
                // Reached by any upper-cased first word that contains IN and was not matched
                // earlier; CONTAINS is caught first only because its branch comes before this one.
                // Commas and parentheses stay in the operand: "in ('a', 'b')" gives "IN" and "(a,
                // b)".
                boundary[0] = array[0];
                for (int i = 1; i < array.Length; i++)
                {
                    if (!string.IsNullOrEmpty(array[i]))
                    {
                        boundary[1] = boundary[1] + " " + array[i];
                    }
                }
                boundary[1] = boundary[1].Trim();
            }
            #endregion

            #region Rest of the functions including comparision operators, basic mathematical functions
            else if (array[0] == "NOT")
            {
                // The second word is copied without upper-casing, so "not in ('a')" gives operator
                // "NOT in" and operand "(a)".
                boundary[0] = array[0] + " " + array[1];
                for (int i = 2; i < array.Length; i++)
                {
                    if (!string.IsNullOrEmpty(array[i]))
                    {
                        boundary[1] = boundary[1] + " " + array[i];
                    }
                }
                boundary[1] = boundary[1].Trim();
            }
            else if (array[0].Contains("["))
            {
                // A first word containing '[' is taken as a bracketed column name and dropped, so
                // "[Price] > 5" gives ">" and "5". This needs at least three pieces, and a fourth
                // piece is ignored.
                array[0] = array[1];
                array[1] = array[2];

                boundary[0] = array[0];
                boundary[1] = array[1];
            }
            else
            {
                // Plain comparison such as ">= 10": the operator and operand are the first two
                // words, and any third or fourth piece is ignored.
                boundary[0] = array[0];
                boundary[1] = array[1];
            }
            #endregion
            // Every single quote in the operand is removed, inner ones included, so "'O'Brien'"
            // becomes "OBrien".
            if (boundary[1] != null)
            {
                boundary[1] = boundary[1].Replace("'", "");
            }
            return boundary.ToList();
        }
        /// <summary>
        /// Groups are the distinct values of dbFilterCol. Each group is scored by AggFunction over
        /// dbAggCol and sorted descending when IsOrderDSC is set, otherwise ascending. The first
        /// aggCount groups are kept, and every filtered row id in a kept group is returned. An
        /// unknown function name returns an empty list.
        /// </summary>
        public IEnumerable<uint> GetStringNumericGroupByClauseAggResult(STSDBColumn dbFilterCol, STSDBColumn dbAggCol, string AggFunction, bool IsOrderDSC, int aggCount, HashSet<uint> EffectiveFilterFact)
        {
            IEnumerable<KeyValuePair<double, double>> orderResult = null;
            IEnumerable<uint> finalResult = null;
            // Each case fills this map with the rows that are in EffectiveFilterFact and have a
            // group value. The query after the switch reads it, so any new case must fill it
            // before it breaks.
            Dictionary<uint, double> bufferFilteredRowsCol = new Dictionary<uint, double>();
            // Null values are dropped here, so a row with no group value belongs to no group and
            // is never returned.
            Dictionary<uint, double> BufferColValues = dbFilterCol.t_existing_fmrbyrow_buffer.Where(b => b.Value.HasValue).ToDictionary(b => b.Key, b => b.Value.Value);

            // Rows without an aggregate value are skipped when groups are scored, but such a row
            // is still returned if its group is kept.
            Dictionary<uint, double> BufferColAggValues = dbAggCol.t_existing_fmrbyrow_buffer.Where(b => b.Value.HasValue).ToDictionary(b => b.Key, b => b.Value.Value);
            // The switch compares the upper-cased name, so "sum" and "Sum" both select SUM.
            switch (AggFunction.ToUpper())
            {
                case "SUM":
                    // SUM adds the values directly instead of building lists. Rows 1 and 2 in
                    // group 10 with values 2 and 3, plus row 3 in group 20 with value 4, give sums
                    // of 5 and 4. Descending order with aggCount 1 keeps group 10 and returns rows
                    // 1 and 2.
                    Dictionary<double, double> AggregatedBufferResultsSum = new Dictionary<double, double>();
                    foreach (KeyValuePair<uint, double> pair in BufferColValues)
                    {
                        // The keys come from a dictionary, so the Add below never meets a
                        // duplicate row id.
                        if (EffectiveFilterFact.Contains(pair.Key))
                        {
                            bufferFilteredRowsCol.Add(pair.Key, pair.Value);
                        }
                    }
                    // The group key is the row's dbFilterCol value, and the amount added is the
                    // same row's dbAggCol value.
                    foreach (KeyValuePair<uint, double> pair in bufferFilteredRowsCol)
                    {
                        if (!BufferColAggValues.ContainsKey(pair.Key)) continue;
                        if (AggregatedBufferResultsSum.ContainsKey(pair.Value))
                        {
                            AggregatedBufferResultsSum[pair.Value] = AggregatedBufferResultsSum[pair.Value] + BufferColAggValues[pair.Key];
                        }
                        else
                        {
                            AggregatedBufferResultsSum.Add(pair.Value, BufferColAggValues[pair.Key]);
                        }
                    }
                    if (IsOrderDSC)
                    {
                        // The ordered query is deferred and is only enumerated by the cut loop
                        // after the switch.
                        orderResult = from x in AggregatedBufferResultsSum orderby x.Value descending select x;
                    }
                    else
                    {
                        orderResult = from x in AggregatedBufferResultsSum orderby x.Value ascending select x;
                    }
                    break;
                case "STDEV":
                    // STDEV collects every aggregate value of a group, duplicates included, then
                    // reduces the list with the ComputeAggregateValue extension and casts the
                    // result to double. MEDIAN, MEAN, COUNT and COUNTD repeat this and differ only
                    // in the AggregateType they pass.
                    Dictionary<double, LinkedList<double>> AggregatedBufferResultsStdev = new Dictionary<double, LinkedList<double>>();

                    foreach (KeyValuePair<uint, double> pair in BufferColValues)
                    {
                        if (EffectiveFilterFact.Contains(pair.Key))
                        {
                            bufferFilteredRowsCol.Add(pair.Key, pair.Value);
                        }
                    }
                    foreach (var pair in bufferFilteredRowsCol)
                    {
                        if (!BufferColAggValues.ContainsKey(pair.Key)) continue;
                        if (!AggregatedBufferResultsStdev.ContainsKey(pair.Value))
                        {
                            // A group's list is created on its first row that has an aggregate
                            // value, so every group in the final map has at least one value.
                            AggregatedBufferResultsStdev[pair.Value] = new LinkedList<double>();
                        }
                        AggregatedBufferResultsStdev[pair.Value].AddLast(BufferColAggValues[pair.Key]);
                    }
                    Dictionary<double, double> AggregatedFinalResultsStdev = new Dictionary<double, double>();
                    foreach (KeyValuePair<double, LinkedList<double>> pair in AggregatedBufferResultsStdev)
                    {
                        AggregatedFinalResultsStdev.Add(pair.Key, (double)pair.Value.ComputeAggregateValue(AggregateType.Stdev));
                    }
                    if (IsOrderDSC)
                    {
                        orderResult = from x in AggregatedFinalResultsStdev orderby x.Value descending select x;
                    }
                    else
                    {
                        orderResult = from x in AggregatedFinalResultsStdev orderby x.Value ascending select x;
                    }
                    break;
                case "MEDIAN":
                    // Same collection as STDEV; only AggregateType.Median differs.
                    Dictionary<double, LinkedList<double>> AggregatedBufferResultsMedian = new Dictionary<double, LinkedList<double>>();
                    foreach (KeyValuePair<uint, double> pair in BufferColValues)
                    {
                        if (EffectiveFilterFact.Contains(pair.Key))
                        {
                            bufferFilteredRowsCol.Add(pair.Key, pair.Value);
                        }
                    }
                    foreach (KeyValuePair<uint, double> pair in bufferFilteredRowsCol)
                    {
                        if (!BufferColAggValues.ContainsKey(pair.Key)) continue;
                        if (!AggregatedBufferResultsMedian.ContainsKey(pair.Value))
                        {
                            AggregatedBufferResultsMedian[pair.Value] = new LinkedList<double>();
                        }
                        AggregatedBufferResultsMedian[pair.Value].AddLast(BufferColAggValues[pair.Key]);
                    }
                    Dictionary<double, double> AggregatedFinalResultsMedian = new Dictionary<double, double>();
                    foreach (KeyValuePair<double, LinkedList<double>> pair in AggregatedBufferResultsMedian)
                    {
                        AggregatedFinalResultsMedian.Add(pair.Key, (double)pair.Value.ComputeAggregateValue(AggregateType.Median));
                    }
                    if (IsOrderDSC)
                    {
                        orderResult = from x in AggregatedFinalResultsMedian orderby x.Value descending select x;
                    }
                    else
                    {
                        orderResult = from x in AggregatedFinalResultsMedian orderby x.Value ascending select x;
                    }
                    break;
                case "MEAN":
                    // Same collection as STDEV; the mean is computed through AggregateType.Avg.
                    Dictionary<double, LinkedList<double>> AggregatedBufferResultsAverage = new Dictionary<double, LinkedList<double>>();

                    foreach (KeyValuePair<uint, double> pair in BufferColValues)
                    {
                        if (EffectiveFilterFact.Contains(pair.Key))
                        {
                            bufferFilteredRowsCol.Add(pair.Key, pair.Value);
                        }
                    }
                    foreach (var pair in bufferFilteredRowsCol)
                    {
                        if (!BufferColAggValues.ContainsKey(pair.Key)) continue;
                        if (!AggregatedBufferResultsAverage.ContainsKey(pair.Value))
                        {
                            AggregatedBufferResultsAverage[pair.Value] = new LinkedList<double>();
                        }
                        AggregatedBufferResultsAverage[pair.Value].AddLast(BufferColAggValues[pair.Key]);
                    }
                    Dictionary<double, double> AggregatedFinalResultsAverage = new Dictionary<double, double>();
                    foreach (KeyValuePair<double, LinkedList<double>> pair in AggregatedBufferResultsAverage)
                    {
                        AggregatedFinalResultsAverage.Add(pair.Key, (double)pair.Value.ComputeAggregateValue(AggregateType.Avg));
                    }
                    if (IsOrderDSC)
                    {
                        orderResult = from x in AggregatedFinalResultsAverage orderby x.Value descending select x;
                    }
                    else
                    {
                        orderResult = from x in AggregatedFinalResultsAverage orderby x.Value ascending select x;
                    }
                    break;
                case "COUNT":
                    // The values are gathered even for COUNT, and AggregateType.Count reduces each
                    // list to a single number.
                    Dictionary<double, LinkedList<double>> AggregatedBufferResultsCount = new Dictionary<double, LinkedList<double>>();

                    foreach (KeyValuePair<uint, double> pair in BufferColValues)
                    {
                        if (EffectiveFilterFact.Contains(pair.Key))
                        {
                            bufferFilteredRowsCol.Add(pair.Key, pair.Value);
                        }
                    }
                    foreach (var pair in bufferFilteredRowsCol)
                    {
                        if (!BufferColAggValues.ContainsKey(pair.Key)) continue;
                        if (!AggregatedBufferResultsCount.ContainsKey(pair.Value))
                        {
                            AggregatedBufferResultsCount[pair.Value] = new LinkedList<double>();
                        }
                        AggregatedBufferResultsCount[pair.Value].AddLast(BufferColAggValues[pair.Key]);
                    }
                    Dictionary<double, double> AggregatedFinalResultsCount = new Dictionary<double, double>();
                    foreach (KeyValuePair<double, LinkedList<double>> pair in AggregatedBufferResultsCount)
                    {
                        AggregatedFinalResultsCount.Add(pair.Key, (double)pair.Value.ComputeAggregateValue(AggregateType.Count));
                    }
                    if (IsOrderDSC)
                    {
                        orderResult = from x in AggregatedFinalResultsCount orderby x.Value descending select x;
                    }
                    else
                    {
                        orderResult = from x in AggregatedFinalResultsCount orderby x.Value ascending select x;
                    }
                    break;
                case "COUNTD":
                    // Duplicates stay in each list, so counting distinct values is left to
                    // AggregateType.CountD.
                    Dictionary<double, LinkedList<double>> AggregatedBufferResultsCountDistinct = new Dictionary<double, LinkedList<double>>();

                    foreach (KeyValuePair<uint, double> pair in BufferColValues)
                    {
                        if (EffectiveFilterFact.Contains(pair.Key))
                        {
                            bufferFilteredRowsCol.Add(pair.Key, pair.Value);
                        }
                    }
                    foreach (var pair in bufferFilteredRowsCol)
                    {
                        if (!BufferColAggValues.ContainsKey(pair.Key)) continue;
                        if (!AggregatedBufferResultsCountDistinct.ContainsKey(pair.Value))
                        {
                            AggregatedBufferResultsCountDistinct[pair.Value] = new LinkedList<double>();
                        }
                        AggregatedBufferResultsCountDistinct[pair.Value].AddLast(BufferColAggValues[pair.Key]);
                    }
                    Dictionary<double, double> AggregatedFinalResultsCountDistinct = new Dictionary<double, double>();
                    foreach (KeyValuePair<double, LinkedList<double>> pair in AggregatedBufferResultsCountDistinct)
                    {
                        AggregatedFinalResultsCountDistinct.Add(pair.Key, (double)pair.Value.ComputeAggregateValue(AggregateType.CountD));
                    }
                    if (IsOrderDSC)
                    {
                        orderResult = from x in AggregatedFinalResultsCountDistinct orderby x.Value descending select x;
                    }
                    else
                    {
                        orderResult = from x in AggregatedFinalResultsCountDistinct orderby x.Value ascending select x;
                    }
                    break;
                case "MIN":
                    Dictionary<double, double> AggregatedFinalResultsMin = new Dictionary<double, double>();
                    foreach (KeyValuePair<uint, double> pair in BufferColValues)
                    {
                        if (EffectiveFilterFact.Contains(pair.Key))
                        {
                            bufferFilteredRowsCol.Add(pair.Key, pair.Value);
                        }
                    }
                    // MIN and MAX do not go through the shared list-building step. They walk the
                    // filtered rows that have an aggregate value, sorted by that value, and keep at
                    // most aggCount distinct filter values; the first row seen for a group holds
                    // its minimum, which is the stored value. With groups A (5, 3), B (9) and C (4)
                    // and aggCount 2, ascending order keeps A at 3 and C at 4.
                    foreach (KeyValuePair<uint, double> pair in from x in bufferFilteredRowsCol where BufferColAggValues.ContainsKey(x.Key) orderby BufferColAggValues[x.Key] select x)
                    {
                        // Checking the count before adding means aggCount 0 keeps nothing. The walk
                        // stops early only for a bottom ranking: a top one needs every group.
                        if (!IsOrderDSC && AggregatedFinalResultsMin.Count == aggCount)
                        {
                            break;
                        }
                        if (!AggregatedFinalResultsMin.ContainsKey(BufferColValues[pair.Key]))
                        {
                            AggregatedFinalResultsMin[BufferColValues[pair.Key]] = BufferColAggValues[pair.Key];
                        }
                    }
                    // After an early stop, an ascending ranking holds at most aggCount groups, so
                    // the later cut changes nothing. A descending ranking holds every group, and
                    // the cut keeps the aggCount largest minima.
                    if (IsOrderDSC)
                    {
                        orderResult = from x in AggregatedFinalResultsMin orderby x.Value descending select x;
                    }
                    else
                    {
                        orderResult = from x in AggregatedFinalResultsMin orderby x.Value ascending select x;
                    }
                    break;
                case "MAX":
                    Dictionary<double, double> AggregatedFinalResultsMax = new Dictionary<double, double>();
                    foreach (KeyValuePair<uint, double> pair in BufferColValues)
                    {
                        if (EffectiveFilterFact.Contains(pair.Key))
                        {
                            bufferFilteredRowsCol.Add(pair.Key, pair.Value);
                        }
                    }
                    // Same as MIN but walks from the largest aggregate value down, so each group
                    // holds its maximum; it stops early only for a top ranking.
                    foreach (KeyValuePair<uint, double> pair in from x in bufferFilteredRowsCol where BufferColAggValues.ContainsKey(x.Key) orderby BufferColAggValues[x.Key] descending select x)
                    {
                        if (IsOrderDSC && AggregatedFinalResultsMax.Count == aggCount)
                        {
                            break;
                        }
                        if (!AggregatedFinalResultsMax.ContainsKey(BufferColValues[pair.Key]))
                        {
                            AggregatedFinalResultsMax[BufferColValues[pair.Key]] = BufferColAggValues[pair.Key];
                        }
                    }
                    // Here a top ranking arrives already cut to aggCount groups, while a bottom
                    // ranking holds every group and the cut keeps the aggCount smallest maxima.
                    if (IsOrderDSC)
                    {
                        orderResult = from x in AggregatedFinalResultsMax orderby x.Value descending select x;
                    }
                    else
                    {
                        orderResult = from x in AggregatedFinalResultsMax orderby x.Value ascending select x;
                    }
                    break;
                default:
                    // An unrecognized function returns before the filter set is read, so
                    // bufferFilteredRowsCol stays empty.
                    finalResult = new List<uint>();
                    return finalResult;
            }
            // Takes the first aggCount groups in sorted order. Because the count is checked before
            // adding, aggCount 0 keeps none, and a negative aggCount is never reached and keeps
            // every group. Since orderby is stable, groups tied on the aggregate keep their
            // dictionary enumeration order.
            int count = 0;
            HashSet<double> keys = new HashSet<double>();
            foreach (KeyValuePair<double, double> pair in orderResult)
            {
                if (count == aggCount)
                {
                    break;
                }
                keys.Add(pair.Key);
                ++count;
            }
            // Returns a deferred query that matches group values by exact double equality. Rows
            // come out in bufferFilteredRowsCol order, not in ranking order.
            return finalResult = from p in bufferFilteredRowsCol where keys.Contains(p.Value) select p.Key;

        }
    }
}
