/*
 * Turns a list of text conditions on one string column into a set of row keys. Each condition is
 * split into an operator and an operand and tested against the column's key-to-value dictionary to
 * collect matching dimension keys. Those keys are then mapped to row keys through the column's row
 * buffer. Conditions joined by OR, or by no word, are unioned into a running group, and each AND
 * closes that group into an accumulated intersection, so OR binds tighter than AND.
 * ObjFilterClass.CaseSensitive picks case-sensitive or case-insensitive matching, and the exclude
 * flag replaces the result with its complement over all rows.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Quest.Analytics.DataStore;
using Quest.Analytics.Model;
using Quest.Analytics.Utils;
using System.Text.RegularExpressions;

namespace Quest.Talsaro.IMDDB.OperationManager
{
    public partial class FilterManager
    {
        /// <summary>
        /// Returns null when the only condition is "ALL" in any case or is empty, so no filtering
        /// applies. Otherwise it returns a new set of row keys, which may be empty. A condition
        /// after the first that starts with neither AND nor OR is joined like OR.
        /// </summary>
        public HashSet<uint> ApplyStringFilterExpressions(STSDBStringColumn dbCol, bool exclude, List<string> expressionValues)
        {
            // Intersectres holds the intersection of closed OR-groups and res holds the group
            // being built. firstRes stays true until the first AND, and it tells the final step
            // whether any intersection is pending.
            HashSet<uint> Intersectres = new HashSet<uint>();
            bool firstRes = true;
            HashSet<uint> res = new HashSet<uint>();
            if (expressionValues.Count == 1)
            {
                if (expressionValues[0].ToUpper() == "ALL" || expressionValues[0] == "")
                {
                    return null;
                }
            }

            for (int loop = 0; loop < expressionValues.Count; loop++)
            {
                string expVal = expressionValues[loop];
                string[] valAndOpr = expressionValues[loop].Split(' ');
                string opr = string.Empty;

                // A leading "AND" or "OR" word sets how this condition joins the ones before it;
                // the word is then removed before tokenizing. Since Contains is checked on the
                // lowercased text, "AND"/"and" and "OR"/"or" set opr in any case.
                if (valAndOpr[0].ToUpper()=="AND" || valAndOpr[0].ToUpper() == "OR")
                {
                    if (valAndOpr[0].ToLower().Contains("and")) { 
                        opr = "and";
                    }
                    if (valAndOpr[0].ToLower().Contains("or")) { 
                        opr = "or";
                    }
                    // The joining word is blanked rather than removed from the array, and the
                    // rejoined text is trimmed, so only the condition itself reaches the
                    // tokenizer.
                    valAndOpr[0] = "";
                    expVal = ListStringExtensions.joinListValues(valAndOpr.ToList()," ").Trim();
                }

                // expTokens[0] is used as the operator and expTokens[1] as the operand. The
                // operator is compared upper-cased, so each case label below must match its words
                // exactly, including "DOES NOT STARTS WITH" and "DOES NOT EXACTLY MATCHES".
                List<string> expTokens = Quest.Analytics.Utils.StringExtensions.stringExpressionTokens(expVal);

                IEnumerable<Int64> dimKeys = null;

                Regex tmpRegEx = new Regex(string.Empty);

                // The regex is built from the escaped operand, so in case-sensitive mode CONTAINS
                // matches the operand literally, as case-insensitive mode does with a plain
                // substring search.
                if (expTokens[1] != null)
                {
                    tmpRegEx = new Regex(Regex.Escape(expTokens[1]));
                }

                switch (expTokens[0].ToUpper())
                {
                    case "IS NULL":
                        // A null or empty dimension value counts as null here, and IS NOT NULL
                        // below selects exactly the remaining entries.
                        dimKeys = dbCol.t_dimbykey_buffer.Where(p => string.IsNullOrEmpty(p.Value)).Select(p => p.Key);
                        break;
                    case "IS NOT NULL":
                        dimKeys = dbCol.t_dimbykey_buffer.Where(p => !string.IsNullOrEmpty(p.Value)).Select(p => p.Key);
                        break;
                    case "CONTAINS":
                        if (ObjFilterClass.CaseSensitive)
                        {
                            dimKeys = dbCol.t_dimbykey_buffer.Where(p => tmpRegEx.IsMatch(p.Value)).Select(p => p.Key);
                        }
                        else
                        {
                            // Case-insensitive CONTAINS upper-cases both the value and the operand
                            // and does a plain substring search.
                            dimKeys = dbCol.t_dimbykey_buffer.Where(p => p.Value.ToUpper().Contains(expTokens[1].ToUpper())).Select(p => p.Key);
                        }
                        break;
                    case "DOES NOT CONTAIN":
                        if (ObjFilterClass.CaseSensitive)
                        {
                            dimKeys = dbCol.t_dimbykey_buffer.Where(p => !(tmpRegEx.IsMatch(p.Value))).Select(p => p.Key);
                        }
                        else
                        {
                            dimKeys = dbCol.t_dimbykey_buffer.Where(p => !p.Value.ToUpper().Contains(expTokens[1].ToUpper()) ).Select(p => p.Key);
                        }
                        break;
                    case "STARTS WITH":
                        if (ObjFilterClass.CaseSensitive)
                        {
                            dimKeys = dbCol.t_dimbykey_buffer.Where(p => p.Value.StartsWith(expTokens[1])).Select(p => p.Key);
                        }
                        else
                        {
                            // Ignoring case follows the current culture's rules, so the same
                            // operand can match differently under a different thread culture.
                            dimKeys = dbCol.t_dimbykey_buffer.Where(p => p.Value.StartsWith(expTokens[1], StringComparison.CurrentCultureIgnoreCase)).Select(p => p.Key);
                        }
                        break;
                    case "DOES NOT STARTS WITH":
                        if (ObjFilterClass.CaseSensitive)
                        {
                            dimKeys = dbCol.t_dimbykey_buffer.Where(p => !p.Value.StartsWith(expTokens[1])).Select(p => p.Key);
                        }
                        else
                        {
                            dimKeys = dbCol.t_dimbykey_buffer.Where(p => !p.Value.StartsWith(expTokens[1],StringComparison.CurrentCultureIgnoreCase)).Select(p => p.Key);
                        }
                        break;
                    case "ENDS WITH":
                        if (ObjFilterClass.CaseSensitive)
                        {
                            dimKeys = dbCol.t_dimbykey_buffer.Where(p => p.Value.EndsWith(expTokens[1])).Select(p => p.Key);
                        }
                        else
                        {
                            dimKeys = dbCol.t_dimbykey_buffer.Where(p => p.Value.EndsWith(expTokens[1],StringComparison.CurrentCultureIgnoreCase)).Select(p => p.Key);
                        }
                        break;
                    case "DOES NOT ENDS WITH":
                        if (ObjFilterClass.CaseSensitive)
                        {
                            dimKeys = dbCol.t_dimbykey_buffer.Where(p => !p.Value.EndsWith(expTokens[1])).Select(p => p.Key);
                        }
                        else
                        {
                            dimKeys = dbCol.t_dimbykey_buffer.Where(p => !p.Value.EndsWith(expTokens[1], StringComparison.CurrentCultureIgnoreCase)).Select(p => p.Key);
                        }
                        break;
                    case "EXACTLY MATCHES":
                        if (ObjFilterClass.CaseSensitive)
                        {
                            dimKeys = dbCol.t_dimbykey_buffer.Where(p => p.Value.Equals(expTokens[1])).Select(p => p.Key);
                        }
                        else
                        {
                            dimKeys = dbCol.t_dimbykey_buffer.Where(p => p.Value.Equals(expTokens[1],StringComparison.CurrentCultureIgnoreCase)).Select(p => p.Key);
                        }
                        break;
                    case "DOES NOT EXACTLY MATCHES":
                        if (ObjFilterClass.CaseSensitive)
                        {
                            dimKeys = dbCol.t_dimbykey_buffer.Where(p => !p.Value.Equals(expTokens[1])).Select(p => p.Key);
                        }
                        else
                        {
                            dimKeys = dbCol.t_dimbykey_buffer.Where(p => !p.Value.Equals(expTokens[1], StringComparison.CurrentCultureIgnoreCase)).Select(p => p.Key);
                        }
                        break;
                    // Quotes are stripped and the list is split on commas with each value
                    // trimmed, so "'a', 'b'" yields "a" and "b".
                    case "IN":
                        expTokens[1] = expTokens[1].Replace("'","").stripEnclosingParenthesis();
                        var inVals=Regex.Split(expTokens[1],",").Select(s => s.Trim()).ToArray();
                        if (ObjFilterClass.CaseSensitive)
                        {
                            dimKeys = dbCol.t_dimbykey_buffer.Where(p => inVals.Contains(p.Value)).Select(p => p.Key);
                        }
                        else
                        {
                            // StringComparer.CurrentCultureIgnoreCase lets a list entry match a
                            // value in any case, so the entry "abc" selects the value "ABC".
                            dimKeys = dbCol.t_dimbykey_buffer.Where(p => inVals.Contains(p.Value, StringComparer.CurrentCultureIgnoreCase)).Select(p => p.Key);
                        }

                        break;

                    case "NOT IN":
                        // NOT IN parses its list the same way as IN and keeps each value that
                        // equals none of the entries.
                        expTokens[1] = expTokens[1].Replace("'","").stripEnclosingParenthesis();
                        var notInVals=Regex.Split(expTokens[1],",").Select(s => s.Trim()).ToArray();
                        if (ObjFilterClass.CaseSensitive)
                        {
                            dimKeys = dbCol.t_dimbykey_buffer.Where(p => !notInVals.Contains(p.Value)).Select(p => p.Key);
                        }
                        else
                        {
                            dimKeys = dbCol.t_dimbykey_buffer.Where(p => !notInVals.Contains(p.Value, StringComparer.CurrentCultureIgnoreCase)).Select(p => p.Key);
                        }

                        break;
                }
                // This second switch tests the operand, not the operator. An operand of exactly
                // "NOT EXISTS IN" replaces any keys chosen above with those whose value appears in
                // MissingValuesforSharedFC for this column's name.
                switch (expTokens[1])
                {
                    case "NOT EXISTS IN":
                        if (ObjFilterClass.SharedFCJoiningDS.Count > 0)
                        {
                            var dmCol = CacheDimFmrBuffers(ObjFilterClass.SharedFCJoiningDS[0]);
                            var strClm = dmCol as STSDBStringColumn;
                        }

                        IEnumerable<string> InVals=null;
                        if(ObjFilterClass.MissingValuesforSharedFC.ContainsKey(((IMDBObject)dbCol).IMDBColumnName))
                        {
                            // The stored missing values are converted to strings, and the match
                            // against them is case-sensitive whatever ObjFilterClass.CaseSensitive
                            // says.
                            InVals = ObjFilterClass.MissingValuesforSharedFC[((IMDBObject)dbCol).IMDBColumnName].Select(s => Convert.ToString(s));
                        }
                        if (InVals!=null)
                        {
                            dimKeys = dbCol.t_dimbykey_buffer.Where(p => InVals.Contains( p.Value )).Select(p => p.Key);
                        } else
                        {
                            // If there is no entry for this column's name, the condition matches
                            // no dimension keys and adds no rows.
                            dimKeys = new List<Int64>();
                        }
                        break;
                    default:
                        break;
                }

                // dimKeys is a deferred query. Materializing it once here keeps the per-row
                // Contains below from re-running the whole dictionary scan for every row.
                List<Int64> Currdimkey = dimKeys.ToList();

                // This selects each row whose stored dimension key is among the matched keys. The
                // query stays deferred until UnionWith consumes it below.
                IEnumerable<uint> fmrs = dbCol.t_existing_fmrbyrow_buffer.Where(p => Currdimkey.Contains((long)p.Value.Value)).Select(p => p.Key);
                if (loop == 0)
                {
                    res.UnionWith(fmrs);
                }
                else
                {
                    // Each AND closes the group in res. For "A", "OR B", "AND C": after loop 0 res
                    // is A, and after loop 1 it is A∪B. Loop 2 moves A∪B into Intersectres and
                    // starts res as C, and the final step gives C∩(A∪B).
                    if (opr.ToUpper() == "AND")
                    {
                        if (firstRes)
                        {
                            Intersectres.UnionWith(res);
                            firstRes = false;
                        }
                        else
                        {
                            Intersectres.IntersectWith(res);
                        }
                        res = new HashSet<uint>();
                        res.UnionWith(fmrs);
                        
                    }
                    else
                    {
                        // OR, or no joining word, widens the current group with this condition's
                        // rows.
                        res.UnionWith(fmrs);
                    }
                }
                // Clearing is safe only here, after UnionWith has enumerated fmrs. Clearing
                // earlier would make the deferred query find no rows.
                Currdimkey.Clear();
            }
            if (!firstRes)
            {
                // This folds the last open group into the intersection of the groups closed by
                // AND. When no AND appeared, res already holds the plain union of all conditions.
                res.IntersectWith(Intersectres);
            }
            if (exclude)
            {
                // The complement is materialized with ToList before res is cleared, because the
                // query reads res. Clearing res first would let every row through.
                var exc = dbCol.t_existing_fmrbyrow_buffer.Where(p => !res.Contains(p.Key)).Select(p => p.Key).ToList();
                res.Clear();
                res.UnionWith(exc);
                exc.Clear();
            }
            Intersectres.Clear();
            // The caller receives res. With exclude set, res holds the row keys in the row buffer
            // that matched none of the combined conditions.
            return res;
        }
    }
}
