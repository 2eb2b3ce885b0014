/*
 * Selects the row keys of a time column whose time part, as computed by getTimePartfromKey for the
 * chosen DateOptionView, meets a filter, and returns them as a HashSet<uint>. Both methods scan
 * dbCol.t_existing_fmrbyrow_buffer, a key-to-value map in which a null value is treated as a
 * missing entry. ApplyTimePartFilterValueList matches against a picked list of values, either
 * keeping or excluding them. ApplyTimePartFilterExpressions parses text expressions with
 * comparison, range, list and null operators, and folds their results using and/or prefixes.
 * Neither method changes the buffer; the NOT EXISTS IN case also reads ObjFilterClass.
 */
using Quest.Analytics.DataStore;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Quest.Talsaro.IMDDB.OperationManager
{
    public partial class FilterManager
    {
        /// <summary>
        /// AllValues returns every key, including null-valued ones, and NoValues returns an empty
        /// set; selectedValues is read only in the remaining case.
        /// </summary>
        public HashSet<uint> ApplyTimePartFilterValueList(STSDBTimeColumn dbCol, string Operator, List<string> selectedValues, ValueSelectionType selectionType, DateOptionView dateViewOption)
        {
            HashSet<uint> dbRowColIndexes = null;
            if (selectionType == ValueSelectionType.AllValues)
            {
                dbRowColIndexes = new HashSet<uint>(dbCol.t_existing_fmrbyrow_buffer.Keys);
            }
            else if (selectionType == ValueSelectionType.NoValues)
            {
                dbRowColIndexes = new HashSet<uint>();
            }
            else
            {
                dbRowColIndexes = new HashSet<uint>();
                IEnumerable<uint> results = null;
                // TimeParts compares string forms of the time part, while every other view parses
                // the selected values as Int32 and compares integers.
                if (dateViewOption == DateOptionView.TimeParts)
                {
                    // Operator must not be null, since a null reaches ToUpper; any operator other
                    // than "=" or a case-insensitive "IN" is treated as an exclusion.
                    if (Operator == "=" || Operator.ToUpper() == "IN")
                    {
                        // A row is kept if its time part string equals any selected value;
                        // null-valued rows never match, and an empty selectedValues list yields no
                        // rows.
                        results =
                            from p in dbCol.t_existing_fmrbyrow_buffer
                            where selectedValues.Any(s => p.Value != null && s == p.Value.getTimePartfromKey(dateViewOption).ToString())
                            select p.Key;
                    }
                    else
                    {
                        // Exclusion keeps rows whose time part differs from every selected value;
                        // with an empty list All is vacuously true, so every key, null-valued ones
                        // too, is returned, while a non-empty list drops null rows through the
                        // p.Value != null test.
                        results =
                            from p in dbCol.t_existing_fmrbyrow_buffer
                            where selectedValues.All(s => p.Value != null && s != p.Value.getTimePartfromKey(dateViewOption).ToString())
                            select p.Key;
                    }
                }
                else
                {
                    // This query is deferred, so Convert.ToInt32 runs again for each row, and a
                    // non-numeric selected value throws FormatException only when results is
                    // enumerated below.
                    IEnumerable<int> selVals = from s in selectedValues select Convert.ToInt32(s);

                    if (Operator == "=" || Operator.ToUpper() == "IN")
                    {
                        results =
                            from p in dbCol.t_existing_fmrbyrow_buffer
                            where selVals.Any(s => p.Value != null && s == Convert.ToInt32(p.Value.getTimePartfromKey(dateViewOption)))
                            select p.Key;
                    }
                    else
                    {
                        results =
                            from p in dbCol.t_existing_fmrbyrow_buffer
                            where selVals.All(s => p.Value != null && s != Convert.ToInt32(p.Value.getTimePartfromKey(dateViewOption)))
                            select p.Key;
                    }
                }
                // The LINQ queries above are lazy, so the actual scan of the buffer, and any
                // conversion exception, happens in this loop.
                foreach (uint rowcolNo in results)
                {
                    dbRowColIndexes.Add(rowcolNo);
                }
            }
            return dbRowColIndexes;
        }

        /// <summary>
        /// Each expression yields a row set, the sets are combined by their and/or prefixes, and
        /// exclude then turns the combined set into its complement over the buffer's keys.
        /// </summary>
        public HashSet<uint> ApplyTimePartFilterExpressions(STSDBTimeColumn dbCol, string Operator, bool exclude, List<string> expressionValues, DateOptionView dateViewOption)
        {
            HashSet<uint> dbRowColIndexes = new HashSet<uint>();
            bool firstFilter = true;
            HashSet<uint> finalRowColIndexes = new HashSet<uint>();
            // Only a lone "ALL" (any case) or empty string short-circuits; such values among
            // several expressions go through normal parsing.
            if (expressionValues.Count == 1)
            {
                if (expressionValues[0].ToUpper() == "ALL" || expressionValues[0] == "")
                {
                    // Returns null rather than an empty set, so callers must tell "no filter"
                    // apart from "no matching rows".
                    return null;
                }
            }
            string SharedFactColumn = string.Empty;
            for (int i = 0; i < expressionValues.Count; i++)
            {
                string expr = expressionValues[i];
                // For "[OrderDate] > 5" this gives "[OrderDate]"; without a "]" IndexOf returns -1
                // and Substring(0, 0) yields an empty string, so NOT EXISTS IN finds no stored
                // values.
                SharedFactColumn = expr.Substring(0, expr.IndexOf("]") + 1).Trim();
                string logicOperator = string.Empty;
                var tokens = expr.numericAndDateExpressionTokens();
                string[] filterstatement = tokens[0].Split(' ');
                // For "or [OrderDate] ..." the first word sets logicOperator to "or", and that
                // word is then removed; an expression with no prefix leaves logicOperator empty
                // and is combined below like "or".
                if (filterstatement[0] == "and" || filterstatement[0] == "or")    //for supporting and/or conditional filters for the same column
                {
                    if (filterstatement[0].Contains("and"))
                        logicOperator = "and";
                    if (filterstatement[0].Contains("or"))
                        logicOperator = "or";
                    filterstatement[0] = filterstatement[0].Replace(logicOperator, "").Trim();
                    tokens[0] = filterstatement.ToList().joinListValues(" ").Trim();
                }
                IEnumerable<uint> results = null;

                // tokens[1] holds the operator and tokens[2]/tokens[3] its operands; every case
                // except IS NULL skips null-valued rows, and an operator not listed leaves results
                // null, which makes the UnionWith calls below throw ArgumentNullException.
                switch (tokens[1])
                {
                    case "IS NOT NULL":
                        // Returns every key in the buffer whose value is not null.
                        results = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value != null).Select(p => p.Key);
                        break;
                    case "IS NULL":
                        // Yields the rows whose value is null.
                        results = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value == null).Select(p => p.Key);
                        break;
                    case "BETWEEN":
                        {
                            var rangeMin = Convert.ToDouble(tokens[2]);
                            var rangeMax = Convert.ToDouble(tokens[3]);
                            results =
                                    from p in dbCol.t_existing_fmrbyrow_buffer
                                    where p.Value != null
                                    &&
                                        Convert.ToDouble(p.Value.getTimePartfromKey(dateViewOption)) >= rangeMin
                                            && Convert.ToDouble(p.Value.getTimePartfromKey(dateViewOption)) <= rangeMax
                                    select p.Key;

                        }
                        break;
                    case "NOT BETWEEN":
                        {
                            var rangeMin = Convert.ToDouble(tokens[2]);
                            var rangeMax = Convert.ToDouble(tokens[3]);
                            // Keeps values strictly outside the range; because null rows are
                            // skipped here too, BETWEEN and NOT BETWEEN together do not cover the
                            // whole buffer.
                            results =
                                    from p in dbCol.t_existing_fmrbyrow_buffer
                                    where p.Value != null
                                    &&
                                         (Convert.ToDouble(p.Value.getTimePartfromKey(dateViewOption)) < rangeMin
                                            || Convert.ToDouble(p.Value.getTimePartfromKey(dateViewOption)) > rangeMax)
                                    select p.Key;

                        }
                        break;
                    case "=":
                        {
                            var value = Convert.ToDouble(tokens[2]);
                            results =
                                from p in dbCol.t_existing_fmrbyrow_buffer
                                where p.Value != null
                                && Convert.ToDouble(p.Value.getTimePartfromKey(dateViewOption)) == value
                                select p.Key;
                        }
                        break;
                    case "!=":
                        {
                            var value = Convert.ToDouble(tokens[2]);
                            results =
                                from p in dbCol.t_existing_fmrbyrow_buffer
                                where p.Value != null
                                && Convert.ToDouble(p.Value.getTimePartfromKey(dateViewOption)) != value
                                select p.Key;
                        }
                        break;
                    case ">":
                        {
                            var value = Convert.ToDouble(tokens[2]);
                            results =
                                from p in dbCol.t_existing_fmrbyrow_buffer
                                where p.Value != null
                                && Convert.ToDouble(p.Value.getTimePartfromKey(dateViewOption)) > value
                                select p.Key;
                        }
                        break;
                    case ">=":
                        {
                            var value = Convert.ToDouble(tokens[2]);
                            results =
                                from p in dbCol.t_existing_fmrbyrow_buffer
                                where p.Value != null
                                && Convert.ToDouble(p.Value.getTimePartfromKey(dateViewOption)) >= value
                                select p.Key;
                        }
                        break;
                    case "<":
                        {
                            var rangeMin = Convert.ToDouble(tokens[2]);
                            results =
                              from p in dbCol.t_existing_fmrbyrow_buffer
                              where p.Value != null
                              && Convert.ToDouble(p.Value.getTimePartfromKey(dateViewOption)) < rangeMin
                              select p.Key;
                        }
                        break;
                    case "<=":
                        {
                            var rangeMin = Convert.ToDouble(tokens[2]);
                            results =
                              from p in dbCol.t_existing_fmrbyrow_buffer
                              where p.Value != null
                              && Convert.ToDouble(p.Value.getTimePartfromKey(dateViewOption)) <= rangeMin
                              select p.Key;
                        }
                        break;
                    case "IN":
                        {
                            // For "(1, 2,3)" the parentheses are stripped and commas become
                            // spaces, and splitting on whitespace with empty entries removed gives
                            // 1, 2 and 3; the sequence is lazy, so it is reparsed for each row.
                            IEnumerable<double> inVals =
                             from s in tokens[2].Replace("(", "").Replace(")", "").Replace(",", " ").Split((char[])null, StringSplitOptions.RemoveEmptyEntries)
                             select Convert.ToDouble(s);
                            results =
                                   from p in dbCol.t_existing_fmrbyrow_buffer
                                   where p.Value != null
                                   && inVals.Contains(Convert.ToDouble(p.Value.getTimePartfromKey(dateViewOption)))
                                   select p.Key;
                        }
                        break;
                    case "NOT IN":
                        {
                            // Null-valued rows are not returned, even though their value is not in
                            // the list.
                            IEnumerable<double> notInVals =
                             from s in tokens[2].Replace("(", "").Replace(")", "").Replace(",", " ").Split((char[])null, StringSplitOptions.RemoveEmptyEntries)
                             select Convert.ToDouble(s);
                            results =
                                   from p in dbCol.t_existing_fmrbyrow_buffer
                                   where p.Value != null
                                   && !notInVals.Contains(Convert.ToDouble(p.Value.getTimePartfromKey(dateViewOption)))
                                   select p.Key;
                        }
                        break;
                    case "NOT EXISTS IN":
                        {
                            if (ObjFilterClass.SharedFCJoiningDS.Count > 0)
                            {
                                STSDBColumn dbCol2 = CacheDimFmrBuffers(ObjFilterClass.SharedFCJoiningDS[0]);
                            }
                            IEnumerable<double> InVals = null;
                            // The lookup key is the column name without brackets, for example
                            // "OrderDate"; rows are kept when their time part is in the stored
                            // list, and with no entry the result is empty.
                            if (ObjFilterClass.MissingValuesforSharedFC.ContainsKey(SharedFactColumn.stripEnclosingChar("[", "]")))
                            {
                                InVals = from s in ObjFilterClass.MissingValuesforSharedFC[SharedFactColumn.stripEnclosingChar("[", "]")]
                                         select Convert.ToDouble(s);
                            }
                            if (InVals != null)
                            {
                                results =
                                      from p in dbCol.t_existing_fmrbyrow_buffer
                                      where p.Value != null
                                      && InVals.Contains(Convert.ToDouble(p.Value.getTimePartfromKey(dateViewOption)))
                                      select p.Key;
                            }
                            else
                            { results = new List<uint>(); }
                        }
                        break;
                }
                // The first expression seeds the current group whatever its prefix.
                if (i == 0)
                {
                    finalRowColIndexes.UnionWith(results);
                }   
                else if (logicOperator.ToUpper() == "AND")
                {
                    if (firstFilter)
                    {
                        dbRowColIndexes.UnionWith(finalRowColIndexes);
                        firstFilter = false;
                    }
                    else
                    {
                        dbRowColIndexes.IntersectWith(finalRowColIndexes);
                    }
                    finalRowColIndexes = new HashSet<uint>();
                    finalRowColIndexes.UnionWith(results);
                }
                else
                {
                    finalRowColIndexes.UnionWith(results);
                }
            }
            // firstFilter is false once an "and" has been seen; the last open group has not yet
            // been intersected, so it is folded in here. For [A, or B, and C]: i=0 gives final=A,
            // i=1 gives A∪B, i=2 sets db=A∪B and final=C, and this step leaves C∩(A∪B).
            if (!firstFilter)
            {
                finalRowColIndexes.IntersectWith(dbRowColIndexes);
            }

            // The complement is taken over all buffer keys, so null-valued rows that failed every
            // comparison are returned when exclude is true.
            if (exclude)
            {
                List<uint> tofilterres = dbCol.t_existing_fmrbyrow_buffer.Where(p => !finalRowColIndexes.Contains(p.Key)).Select(p => p.Key).ToList();
                finalRowColIndexes.Clear();
                finalRowColIndexes.UnionWith(tofilterres);
            }

            return finalRowColIndexes;
        }
    }
}
