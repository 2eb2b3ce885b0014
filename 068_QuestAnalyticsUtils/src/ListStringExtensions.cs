/*
 * Helpers over lists of strings: joining and quoting values, checking filter expressions for IN
 * clauses or global variables, generating unused names, and turning a list of filter expressions
 * into a grouped summary. The column-naming helpers clean a name with StringExtensions parsing and
 * then pass it to getNextUniqueName. The summary builder formats each expression through
 * FormatSummaryValueForIN.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Analytics.StringResources;
using System.Data;


namespace Quest.Analytics.Utils
{
    public static class ListStringExtensions
    {
        /// <summary>
        /// An item arriving while the result is still empty is taken without a delimiter, so ["",
        /// "a", "b"] with "," gives "a,b", while an empty item later yields "a,,b".
        /// </summary>
        public static string ToDelimitedList(this List<string> lst, string delim)
        {
            String res = "";

            foreach (var item in lst)
            {
                if (res == "")
                {
                   res = item;
                }
                else
                {
                        res = res + delim + item;
                }
            }

            return res;
        }

        public static string joinListValues(this List<String> lst, string joinSeperator)
        {
            return string.Join(joinSeperator, lst.ToArray());
        }

        /// <summary>
        /// Splits each item into at most three space-separated parts and tests the second word
        /// case-insensitively, so "Region IN (...)" and any item whose second word is NOT both
        /// match; an empty list gives false.
        /// </summary>
        public static bool expressionHasInClause(this List<String> lst)
        {
            bool found = false;
            foreach (var item in lst)
            {
                string[] values = item.Split(new char[] { ' ' }, 3);
                if (values.Length > 1 && (values[1].ToUpper() == "IN" || values[1].ToUpper() == "NOT"))
                {
                    found = true;
                    break;
                }
            }
            return found;
        }

        /// <summary>
        /// Stops at the first item for which GetGlobalVariablesFromExpression finds anything; an
        /// empty list gives false.
        /// </summary>
        public static bool ExpressionContainsGlobalVariable(this List<String> lst)
        {
            bool found = false;
            foreach (var item in lst)
            {
                found = 
                    StringExtensions.GetGlobalVariablesFromExpression(item).Count > 0;
                if (found)
                {
                    break;
                }
            }
            return found;
        }
        
        /// <summary>
        /// Embedded quotes are doubled before wrapping, so O'Brien and X give 'O''Brien','X'; an
        /// empty list gives "".
        /// </summary>
        public static string getCommaSeperatedAndQuoteDelimited(this List<String> stringCollection)
        {
            string x = String.Join(",", stringCollection.Select(v => string.Format("'{0}'", v.Replace("'", "''"))).ToArray());
            return x;
        }

        /// <summary>
        /// Matching is case-insensitive, and the query is rebuilt each pass to test the current
        /// candidate. With Sales and SALES1 present, val sales gives sales2. An empty val starts at
        /// DefaultName plus 1, so with Column1 taken it gives Column2.
        /// </summary>
        public static string getNextUniqueName(this List<String> stringCollection, string val, string DefaultName)
        {
            string prefix = val;
            string res = val;
            int i = 1;

            if (res == "")
            {
                prefix = DefaultName;
                res = prefix+i.ToString();
                i++;
            }

            var q = from String n in stringCollection
                    where n.ToUpper() == res.ToUpper()
                    select n;


            while (q.Count() > 0)
            {
                
                    res = prefix + i.ToString();
                    i = i + 1;
                    q = from String n in stringCollection
                        where n.ToUpper() == res.ToUpper()
                        select n;

            }//while

            return res;
        }


        /// <summary>
        /// Matching here is exact and case-sensitive, with suffixes " (n)", and a val differing
        /// from DefaultName becomes the trimmed base. With Report and Report (1) present, Report
        /// gives Report (2). Since the base occupies one entry, at most Count - 1 suffixed names
        /// are taken, so one of the Count tries is free.
        /// </summary>
        public static string getNextUniqueNameForView(this List<String> stringCollection, string val, string DefaultName)
        {
            if (val != DefaultName) DefaultName = val.Trim();

            string res = DefaultName;


            if (stringCollection.Find(f => f == DefaultName) == null) return DefaultName;

            for (int i = 1; i <= stringCollection.Count; i++)
            {
                res = DefaultName + " (" + i.ToString() + ")";
                if (stringCollection.Find(f => f == res) == null)
                    return res;
            }//for


            return res;
        }

        /// <summary>
        /// A null val throws on Trim; if parsing leaves an empty string the result is the next free
        /// Column number, such as Column1.
        /// </summary>
        public static string getValidColumnName(this List<String> stringCollection, string val)
        {
            string newVal = StringExtensions.parseForInternalName(val.Trim());



            return stringCollection.getNextUniqueName(newVal, "Column");

        }

        /// <summary>
        /// Gets a friendly column name that is unique within the collection
        /// </summary>
        /// <param name="stringCollection"></param>
        /// <param name="val"></param>
        /// <returns></returns>

        public static string getValidFriendlyColumnName(this List<String> stringCollection, string val)
        {
            string newVal = StringExtensions.parseForFriendlyName(val.Trim());



            return stringCollection.getNextUniqueName(newVal, "Column");

        }

        /// <summary>
        /// Gets the summary of the Expression List, each item within the level is ANDed, each Expression list is ORed
        /// </summary>
        /// <param name="stringCollection"></param>
        /// <returns></returns>
        /// 
        public static string getParenthesisSummary(this List<String> stringCollection,string dataType)
        {
            // The current group lives in filterfield: the first expression opens it, an OR
            // expression joins it with " or ", and an AND expression closes it through
            // EnclosingParenthesis, appends it to result with " and ", and opens a new group. So
            // A, "OR B", "AND C" gives group A or B, then and, then group C. A later expression
            // with no leading AND or OR changes nothing.
            List<String> lst = stringCollection;
            string result = String.Empty;
            string filterfield = string.Empty;
            string filterField2 = string.Empty;

            for (int i = 0; i < lst.Count; i++)
            {
                string expres = lst[i];
                if (expres == "All")
                {
                    continue;   // Match all, no need for parens
                }

                string[] tokens = expres.Split(' ');
                string expressionSum = String.Empty;

                // First token check for and or or
                if (tokens[0].ToUpper() == "AND" || tokens[0].ToUpper() == "OR")
                {

                    if (tokens[0].ToUpper() == "AND")
                    {
                        expressionSum = "and"; //translation
                    }
                    if (tokens[0].ToUpper() == "OR")
                    {
                        expressionSum = "or"; //translation
                    }
                    // Blanking the connective and trimming the rejoined tokens turns "OR Amount >
                    // 5" into "Amount > 5".
                    tokens[0] = "";
                    expres = tokens.ToList<string>().joinListValues(" ").Trim();
                }
               
                // format the expression value and its operator
               if (i == 0)
                {
                    filterfield = FormatSummaryValueForIN(expres,dataType);
                    
                }
                else
                {
                    if (expressionSum == "or")
                    {
                       
                        filterField2 = FormatSummaryValueForIN(expres,dataType);
                        filterfield = filterfield + " " + expressionSum + " " + filterField2;
                    }
                    else if (expressionSum == "and")
                    {
                      
                        filterfield = filterfield.EnclosingParenthesis();
                        result = result + filterfield + " " + expressionSum + " ";
                        filterfield = String.Empty;
                        filterfield = FormatSummaryValueForIN(expres, dataType);
                       
                    }
                }
            }// for

            // The last group has no following AND to close it, so it is closed here.
            if (!String.IsNullOrEmpty(filterfield))
            {
                filterfield = filterfield.EnclosingParenthesis();
                result = result + filterfield;
            }

            return result;


        }

        /// <summary>
        /// Formats the values of an IN, NOT IN or CONTAINS expression for the summary
        /// </summary>
        /// <param name="exp"></param>
        /// <param name="dataType"></param>
        /// <returns></returns>

        public static string FormatSummaryValueForIN(String exp, string dataType)
        {
                // Date and Numeric tokens are read with the operator at index 1 and values at 2,
                // String tokens at 0 and 1. Only IN, NOT IN, and a String CONTAINS whose value
                // holds a quote get their values wrapped by EnclosingChar and
                // EnclosingParenthesis.
                if (dataType.Equals("Date") || dataType.Equals("Numeric"))
                {
                    List<string> tokens = exp.numericAndDateExpressionTokens();
                    if (tokens[1]!=null  && (tokens[1].ToUpper().Equals("IN") || tokens[1].ToUpper().Equals("NOT IN")))
                    {
                        string values = tokens[2];

                        values = values.EnclosingParenthesis();
                        return tokens[1] + " " + values;
                       
                    }

                }
                else if (dataType.Equals("String"))
                {
                    List<string> tokens = exp.stringExpressionTokens();
                    if (tokens[0].ToUpper().Equals("IN") || tokens[0].ToUpper().Equals("NOT IN"))
                    {
                        string values = tokens[1].EnclosingChar("'", "'");

                        values = values.EnclosingParenthesis();
                        return tokens[0] + " " + values;
                    }
                    else if (tokens[0].ToUpper().Equals("CONTAINS") && tokens[1].Contains("'"))
                    {
                        string values = tokens[1].EnclosingChar("'", "'");

                        values = values.EnclosingParenthesis();
                        return tokens[0] + " " + values;
                    }
                    
        }
                // check "ALL" case
                if (dataType.Equals("String"))
                {
                    // Other String expressions come back with the first token lowercased, and a
                    // leading all becomes None; other types return exp unchanged.
                    List<string> tokens = exp.stringExpressionTokens();
                    tokens[0] = tokens[0].ToLower();
                    if (tokens[0].Equals("all"))
                    {
                        tokens[0] = "None";
                    }
                    return tokens.joinListValues(" ").Trim();
                }

                return exp;
                
            
        }
        //For some reason clone did not work right on a list string so doing a custome one here
        public static List<string> clone(this List<String> lst)
        {
            // Adding or removing items in either list afterwards leaves the other unchanged.
            List<string> newList = new List<string>();
            foreach (var item in lst)
            {
                newList.Add(item);
            }

            return newList;
        }
    }
}
