/*
 * Filters a date column's rows by a list of expression strings and returns the keys of the
 * matching rows. Each row's stored value is turned into a date part by
 * DataAccess.getDatePartfromKey. The DatePart view option compares that part as text. Every other
 * option converts it to a double and compares it numerically. Each expression yields a key set,
 * and the sets are merged: OR joins expressions inside a group and AND joins the groups. If
 * exclude is set, the final set is then replaced by its complement over all keys in the column
 * buffer.
 */
using Quest.Analytics.DataStore;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using Quest.Talsaro.IMDDB.QueryManager;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Quest.Talsaro.IMDDB.OperationManager
{
    public partial class FilterManager
    {

        /// <summary>
        /// Reads only dbCol.t_existing_fmrbyrow_buffer, whose keys are row keys and whose nullable
        /// values are the stored date keys. An empty expression list runs no loop and returns an
        /// empty set, or every buffer key when exclude is set.
        /// </summary>
        public HashSet<uint> ApplyDatePartFilterExpressions(STSDBDateColumn dbCol, string Operator, bool exclude, List<string> expressionValues, DateOptionView dateViewOption)
        {

            // Holds the intersection of all finished AND groups. It is only filled once the first
            // AND connector is seen.
            HashSet<uint> res_intersect = new HashSet<uint>();
            // Stays true until the first AND connector. While true, the final intersection step is
            // skipped.
            bool isFirstAndGroup = true;

            // Holds the union of the current OR group. At the end it also becomes the returned
            // set.
            HashSet<uint> res_union = new HashSet<uint>();
            if (expressionValues.Count == 1)
            {
                // A single "ALL" (any case) or empty expression returns null rather than an empty
                // set. The caller can therefore tell "no filter" apart from "nothing matched".
                if (expressionValues[0].ToUpper() == "ALL" || expressionValues[0] == "")
                {
                    return null;
                }
            }
            string colname = string.Empty;
            // DatePart compares the date part as a string. Every other view option goes to the
            // numeric branch below.
            if (dateViewOption == DateOptionView.DatePart)
            {
                for (int i = 0; i < expressionValues.Count; i++)
                {
                    string filter_exp = expressionValues[i];

                    // Takes the text up to and including the first "]". With no "]", IndexOf gives
                    // -1 and colname becomes empty. colname is used only for the NOT EXISTS IN
                    // lookup.
                    colname = filter_exp.Substring(0, filter_exp.IndexOf("]") + 1).Trim();

                    // Splits on single spaces only so the first word can be checked for a
                    // connector.
                    string[] currfilarr = expressionValues[i].Split(' ');
                    string docond = string.Empty;
                    if (currfilarr[0].ToUpper() == "AND" || currfilarr[0].ToUpper() == "OR")
                    {
                        // The connector is taken from the leading word only, so text such as
                        // "[Order]" elsewhere in the expression does not change it.
                        if (currfilarr[0].ToUpper() == "AND")
                        {
                            docond = "and";
                        }

                        if (currfilarr[0].ToUpper() == "OR")
                        {
                            docond = "or";
                        }

                        // Example: "AND [Month] = 3" splits into "AND", "[Month]", "=", "3".
                        // Blanking the first entry and rejoining gives " [Month] = 3", and Trim
                        // drops the leading space.
                        currfilarr[0] = "";
                        filter_exp = currfilarr.ToList().joinListValues(" ").Trim();

                    }
                    // The first token is treated as the operator and the second as the operand in
                    // every case below.
                    var expTokens = filter_exp.stringExpressionTokens();
                    // If the operator matches no case and is not NOT EXISTS IN, this stays null.
                    // UnionWith(null) below then throws ArgumentNullException.
                    IEnumerable<uint> filterRes = null;
                    // The operator is upper-cased here, so it matches in any case.
                    switch (expTokens[0].ToUpper())
                    {

                        // IS NULL returns the rows without a value.
                        case "IS NULL":

                            filterRes = dbCol.t_existing_fmrbyrow_buffer.Where(p => !p.Value.HasValue).Select(p => p.Key).ToList();
                            break;

                        case "IS NOT NULL":

                            // IS NOT NULL keeps every key in the buffer whose value is present.
                            filterRes = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value.HasValue).Select(p => p.Key).ToList();

                            break;

                        case "CONTAINS":

                            // The date part is rendered with ToString and searched for the
                            // upper-cased operand. String.Contains is ordinal, so only an
                            // upper-case rendering can match letters. Rows without a value never
                            // match.
                            filterRes = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value.HasValue ? (DataAccess.getDatePartfromKey(p.Value.Value, dateViewOption)).ToString().Contains(expTokens[1].ToUpper()) : false).Select(p => p.Key).ToList();

                            break;

                        case "DOES NOT CONTAIN":

                            // The negated text operators also drop rows without a value. Those
                            // rows can therefore only be selected through IS NULL.
                            filterRes = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value.HasValue ? !(DataAccess.getDatePartfromKey(p.Value.Value, dateViewOption)).ToString().Contains(expTokens[1].ToUpper()) : false).Select(p => p.Key).ToList();

                            break;

                        case "STARTS WITH":

                            filterRes = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value.HasValue ? (DataAccess.getDatePartfromKey(p.Value.Value, dateViewOption)).ToString().StartsWith(expTokens[1].ToUpper()) : false).Select(p => p.Key).ToList();

                            break;

                        case "DOES NOT STARTS WITH":

                            filterRes = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value.HasValue ? !(DataAccess.getDatePartfromKey(p.Value.Value, dateViewOption)).ToString().StartsWith(expTokens[1].ToUpper()) : false).Select(p => p.Key).ToList();

                            break;

                        case "ENDS WITH":

                            filterRes = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value.HasValue ? (DataAccess.getDatePartfromKey(p.Value.Value, dateViewOption)).ToString().EndsWith(expTokens[1].ToUpper()) : false).Select(p => p.Key).ToList();

                            break;

                        case "DOES NOT ENDS WITH":

                            filterRes = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value.HasValue ? !(DataAccess.getDatePartfromKey(p.Value.Value, dateViewOption)).ToString().EndsWith(expTokens[1].ToUpper()) : false).Select(p => p.Key).ToList();

                            break;

                        case "EXACTLY MATCHES":

                            // EXACTLY MATCHES needs the whole rendered date part to equal the
                            // upper-cased operand.
                            filterRes = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value.HasValue ? (DataAccess.getDatePartfromKey(p.Value.Value, dateViewOption)).ToString() == expTokens[1].ToUpper() : false).Select(p => p.Key).ToList();

                            break;

                        case "DOES NOT EXACTLY MATCHES":

                            // Rows without a value are left out here as well, not counted as "not
                            // matching".
                            filterRes = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value.HasValue ? (DataAccess.getDatePartfromKey(p.Value.Value, dateViewOption)).ToString() != expTokens[1].ToUpper() : false).Select(p => p.Key).ToList();

                            break;

                        // Both the = and != tokens land here. The comparison is chosen by the
                        // Operator argument, not by the token.
                        case "=":
                        case "!=":



                            // The operand is trimmed but not upper-cased, unlike the text
                            // operators above.
                            string val = expTokens[1].Trim();
                            // An Operator of "=" or "IN" (any case) selects equality. Anything
                            // else selects inequality.
                            if (Operator == "=" || Operator.ToUpper() == "IN")
                            {
                                filterRes = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value.HasValue ? (DataAccess.getDatePartfromKey(p.Value.Value, dateViewOption)).ToString() == val : false).Select(p => p.Key).ToList();

                            }
                            else
                            {
                                filterRes = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value.HasValue ? (DataAccess.getDatePartfromKey(p.Value.Value, dateViewOption)).ToString() != val : false).Select(p => p.Key).ToList();
                            }


                            break;

                        case "IN":

                            // Quotes are stripped first so that quoted list items compare as bare
                            // text.
                            expTokens[1] = expTokens[1].Replace("'", "");
                            // Example: "('Jan', 'Feb')" becomes "Jan  Feb" after the replacements.
                            // Split() keeps empty entries, so the list is "Jan", "", "Feb".
                            var InVals = expTokens[1].Replace("(", "").Replace(")", "").Replace(",", " ").Split().Select(s =>
                            {
                                return s;
                            });

                            // InVals is a deferred sequence over the split array, so Contains
                            // walks it again for each row.
                            filterRes = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value.HasValue ? InVals.Contains(DataAccess.getDatePartfromKey(p.Value.Value, dateViewOption)) : false).Select(p => p.Key).ToList();

                            break;

                        case "NOT IN":

                            expTokens[1] = expTokens[1].Replace("'", "");
                            var notInVals = expTokens[1].Replace("(", "").Replace(")", "").Replace(",", " ").Split().Select(s =>
                            {
                                return s;
                            });
                            // NOT IN keeps only rows that have a value whose date part is absent
                            // from the list.
                            filterRes = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value.HasValue ? (!notInVals.Contains(DataAccess.getDatePartfromKey(p.Value.Value, dateViewOption))) : false).Select(p => p.Key).ToList();
                            break;

                    }
                    // NOT EXISTS IN is matched by no case in the switch, so it is handled here
                    // with filterRes still null.
                    if (expTokens[0].ToUpper() == "NOT EXISTS IN")
                    {
                        // CacheDimFmrBuffers is called on the first shared joining dataset only
                        // when at least one exists.
                        if (ObjFilterClass.SharedFCJoiningDS.Count > 0)
                        {
                            var check_fncol = CacheDimFmrBuffers(ObjFilterClass.SharedFCJoiningDS[0]);

                            STSDBDateColumn checklongcol = check_fncol as STSDBDateColumn;

                        }

                        IEnumerable<string> InVal = null;
                        // The lookup key is the column name with its enclosing brackets stripped.
                        if (ObjFilterClass.MissingValuesforSharedFC.ContainsKey(colname.stripEnclosingChar("[", "]")))
                        {
                            InVal = ObjFilterClass.MissingValuesforSharedFC[colname.stripEnclosingChar("[", "]")].Select(s =>
                            {
                                return s;
                            });
                        }

                        // Rows match when their date part is in the recorded missing values for
                        // this column.
                        if (InVal != null)
                        {

                            filterRes = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value.HasValue ? ((InVal).Contains(DataAccess.getDatePartfromKey(p.Value.Value, dateViewOption))) : false).Select(p => p.Key).ToList();
                        }
                        else
                        {
                            // With no recorded missing values for the column, this expression
                            // matches no rows.
                            filterRes = new List<uint>();
                        }
                    }
                    // Trace for A, or B, and C, or D, and E. After A and B, res_union is A∪B. The
                    // first AND copies A∪B into res_intersect and restarts res_union as C. "or D"
                    // gives C∪D. The next AND makes res_intersect (A∪B)∩(C∪D) and restarts
                    // res_union as E. The final step yields (A∪B)∩(C∪D)∩E.
                    if (i == 0)
                    {
                        res_union.UnionWith(filterRes);
                    }
                    else
                    {
                        // An expression after the first one without an AND connector, including
                        // one with no connector at all, is treated as OR.
                        if (docond.ToUpper() == "AND")
                        {
                            if (isFirstAndGroup)
                            {
                                res_intersect.UnionWith(res_union);
                                isFirstAndGroup = false;
                            }
                            else
                            {
                                // Each later AND folds the finished OR group into the running
                                // intersection.
                                res_intersect.IntersectWith(res_union);
                            }
                            // The current OR group is restarted with only this expression's rows.
                            res_union = new HashSet<uint>();

                            res_union.UnionWith(filterRes);
                        }
                        else
                        {
                            res_union.UnionWith(filterRes);
                        }

                    }

                }
                // The last OR group is never folded inside the loop, so it is intersected here.
                // This only happens when an AND appeared.
                if (!isFirstAndGroup)
                {
                    res_union.IntersectWith(res_intersect);
                }

                List<uint> tofilterres = null;
                if (exclude)
                {
                    // The complement is taken over every key in the buffer, including rows without
                    // a value. Example: keys {1,2,3,4} with result {2} give {1,3,4}.
                    tofilterres = dbCol.t_existing_fmrbyrow_buffer.Where(p => !(res_union).Contains(p.Key)).Select(p => p.Key).ToList();
                    res_union.Clear();
                    res_union.UnionWith(tofilterres);
                    tofilterres.Clear();
                }




            }
            else
            {
                for (int i = 0; i < expressionValues.Count; i++)
                {
                    string filter_exp = expressionValues[i];

                    colname = filter_exp.Substring(0, filter_exp.IndexOf("]") + 1).Trim();



                    string docond = string.Empty;
                    // From the indexes used below, tokenlist[0] holds the column text with any
                    // connector, [1] the operator, and [2] and [3] the operands.
                    var tokenlist = filter_exp.numericAndDateExpressionTokens();

                    string[] currfilarr = tokenlist[0].Split(' ');
                    // Only an exact lower-case "and" or "or" as the first word counts as a
                    // connector here. In the DatePart branch, any case is accepted.
                    if (currfilarr[0] == "and" || currfilarr[0] == "or")
                    {
                        if (currfilarr[0].Contains("and"))
                        {
                            docond = "and";
                        }

                        if (currfilarr[0].Contains("or"))
                        {
                            docond = "or";
                        }
                        // Removes the connector from the first word and rejoins the words, leaving
                        // the column text in tokenlist[0].
                        currfilarr[0] = currfilarr[0].Replace(docond, "").Trim();
                        tokenlist[0] = currfilarr.ToList().joinListValues(" ").Trim();

                    }



                    IEnumerable<uint> filterRes = null;
                    double inputval1 = 0;
                    double inputval2 = 0;
                    // The operator is matched case-sensitively here, with no upper-casing.
                    switch (tokenlist[1])
                    {

                        case "IS NULL":

                            filterRes = dbCol.t_existing_fmrbyrow_buffer.Where(p => !p.Value.HasValue).Select(p => p.Key).ToList();
                            break;

                        case "IS NOT NULL":

                            filterRes = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value.HasValue).Select(p => p.Key).ToList();

                            break;

                        case "BETWEEN":

                            inputval1 = Convert.ToDouble(tokenlist[2]);
                            inputval2 = Convert.ToDouble(tokenlist[3]);

                            // BETWEEN is inclusive at both ends. BETWEEN 3 and 5 keeps parts 3, 4
                            // and 5.
                            filterRes = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value.HasValue ? Convert.ToDouble(DataAccess.getDatePartfromKey(p.Value.Value, dateViewOption)) >= inputval1 && Convert.ToDouble(DataAccess.getDatePartfromKey(p.Value.Value, dateViewOption)) <= inputval2 : false).Select(p => p.Key).ToList();

                            break;

                        case "NOT BETWEEN":

                            inputval1 = Convert.ToDouble(tokenlist[2]);
                            inputval2 = Convert.ToDouble(tokenlist[3]);

                            // NOT BETWEEN is strictly outside. With 3 and 5 it keeps 2 and 6 but
                            // not 3 or 5. Rows without a value are excluded from both.
                            filterRes = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value.HasValue ? Convert.ToDouble(DataAccess.getDatePartfromKey(p.Value.Value, dateViewOption)) < inputval1 || Convert.ToDouble(DataAccess.getDatePartfromKey(p.Value.Value, dateViewOption)) > inputval2 : false).Select(p => p.Key).ToList();

                            break;

                        case "=":

                            inputval1 = Convert.ToDouble(tokenlist[2]);

                            // This is exact double equality, so it is only reliable for
                            // whole-number date parts.
                            filterRes = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value.HasValue ? Convert.ToDouble(DataAccess.getDatePartfromKey(p.Value.Value, dateViewOption)) == inputval1 : false).Select(p => p.Key).ToList();

                            break;

                        case "!=":

                            inputval1 = Convert.ToDouble(tokenlist[2]);

                            filterRes = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value.HasValue ? Convert.ToDouble(DataAccess.getDatePartfromKey(p.Value.Value, dateViewOption)) != inputval1 : false).Select(p => p.Key).ToList();

                            break;

                        case ">":

                            inputval1 = Convert.ToDouble(tokenlist[2]);

                            filterRes = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value.HasValue ? Convert.ToDouble(DataAccess.getDatePartfromKey(p.Value.Value, dateViewOption)) > inputval1 : false).Select(p => p.Key).ToList();

                            break;

                        case ">=":

                            inputval1 = Convert.ToDouble(tokenlist[2]);

                            filterRes = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value.HasValue ? Convert.ToDouble(DataAccess.getDatePartfromKey(p.Value.Value, dateViewOption)) >= inputval1 : false).Select(p => p.Key).ToList();

                            break;

                        case "<":

                            inputval1 = Convert.ToDouble(tokenlist[2]);

                            filterRes = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value.HasValue ? Convert.ToDouble(DataAccess.getDatePartfromKey(p.Value.Value, dateViewOption)) < inputval1 : false).Select(p => p.Key).ToList();

                            break;

                        case "<=":

                            inputval1 = Convert.ToDouble(tokenlist[2]);

                            filterRes = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value.HasValue ? Convert.ToDouble(DataAccess.getDatePartfromKey(p.Value.Value, dateViewOption)) <= inputval1 : false).Select(p => p.Key).ToList();

                            break;

                        case "IN":

                            // Splitting on whitespace with RemoveEmptyEntries drops gaps. "(1,
                            // 2,3)" becomes "1  2 3" and then 1, 2 and 3.
                            var inVals = tokenlist[2].Replace("(", "").Replace(")", "").Replace(",", " ").Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Select(s =>
                            {
                                return s.GetAsDouble();
                            });

                            // Rows without a value pass null to Contains. They match IN only if
                            // the parsed list holds a null.
                            filterRes = dbCol.t_existing_fmrbyrow_buffer.Where(p => inVals.Contains(p.Value.HasValue ? Convert.ToDouble(DataAccess.getDatePartfromKey(p.Value.Value, dateViewOption)) : (double?)null)).Select(p => p.Key).ToList();

                            break;

                        case "NOT IN":

                            var notInVals = tokenlist[2].Replace("(", "").Replace(")", "").Replace(",", " ").Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Select(s =>
                            {
                                return s.GetAsDouble();
                            });
                            // For the same reason, NOT IN keeps rows without a value unless the
                            // parsed list holds a null.
                            filterRes = dbCol.t_existing_fmrbyrow_buffer.Where(p => !notInVals.Contains(p.Value.HasValue ? Convert.ToDouble(DataAccess.getDatePartfromKey(p.Value.Value, dateViewOption)) : (double?)null)).Select(p => p.Key).ToList();

                            break;

                        case "NOT EXISTS IN":

                            if (ObjFilterClass.SharedFCJoiningDS.Count > 0)
                            {
                                var check_fncol = CacheDimFmrBuffers(ObjFilterClass.SharedFCJoiningDS[0]);

                                STSDBStringColumn checklongcol = check_fncol as STSDBStringColumn;

                            }

                            IEnumerable<double> InVals = null;
                            if (ObjFilterClass.MissingValuesforSharedFC.ContainsKey(colname.stripEnclosingChar("[", "]")))
                            {
                                // The missing values are converted lazily during each Contains
                                // call. A non-numeric entry throws only when rows are filtered.
                                InVals = ObjFilterClass.MissingValuesforSharedFC[colname.stripEnclosingChar("[", "]")].Select(s =>
                                {
                                    return Convert.ToDouble(s);
                                });
                            }

                            if (InVals != null)
                            {

                                // Only rows with a value whose numeric date part is among the
                                // missing values are selected.
                                filterRes = dbCol.t_existing_fmrbyrow_buffer.Where(p => p.Value.HasValue ? (InVals).Contains(Convert.ToDouble(DataAccess.getDatePartfromKey(p.Value.Value, dateViewOption))) : false).Select(p => p.Key).ToList();
                            }
                            else
                            {
                                // With no recorded missing values for the column, this expression
                                // matches no rows.
                                filterRes = new List<uint>();
                            }
                            break;




                    }
                    // This combines the expressions the same way as the date part branch; exclude
                    // is applied after the loop.
                    if (i == 0)
                    {
                        res_union.UnionWith(filterRes);
                    }
                    else
                    {
                        if (docond.ToUpper() == "AND")
                        {


                            if (isFirstAndGroup)
                            {
                                res_intersect.UnionWith(res_union);
                                isFirstAndGroup = false;
                            }
                            else
                            {
                                res_intersect.IntersectWith(res_union);
                            }



                            res_union = new HashSet<uint>();
                            res_union.UnionWith(filterRes);


                        }
                        else
                        {
                            res_union.UnionWith(filterRes);
                        }

                    }

                }
                // As in the DatePart branch, the last OR group is intersected only when at least
                // one AND connector was seen.
                if (!isFirstAndGroup)
                {
                    res_union.IntersectWith(res_intersect);
                }

                if (exclude)
                {
                    // The complement is taken over all buffer keys, and the same res_union
                    // instance is refilled with it.
                    List<uint> tofilterres = dbCol.t_existing_fmrbyrow_buffer.Where(p => !(res_union).Contains(p.Key)).Select(p => p.Key).ToList();
                    res_union.Clear();
                    res_union.UnionWith(tofilterres);
                    tofilterres.Clear();
                }

            }


            // Returns the set built by whichever branch ran. It is empty when nothing matched and
            // exclude is false.
            return res_union;
        }
    }
}
