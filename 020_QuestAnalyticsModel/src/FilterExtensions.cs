/*
 * Builds SQL filter fragments for several SQL dialects from filter lines attached to fact columns,
 * and turns stored date and time keys and business filters into values or display text.
 * getExpression is the main entry point for filter lines. It sends numeric, date and time columns
 * through prepareExpressionForSQL and handles text columns with its own operator switch, then
 * groups the terms into OR groups joined by AND. getBusinessExpression turns relative fiscal
 * periods into conditions, using the GetYearForSQL, GetQuarterForSQL and GetMonthForSQL helpers
 * for each dialect's date-part functions. Column names are quoted by cleanIndentifierForSQL and
 * prepareIdentiferForSQL, and values by escapeStringLiteralForSQL, prepareValueLiteralForSQL and
 * prepareDateValueForSQL; the class keeps no fields, so calls need no particular order.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.StringResources;
using Quest.Analytics.Utils;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Quest.Analytics.Model
{
    /// <summary>
    /// Every member is static and works only on its arguments, except that getBusinessExpression
    /// and its helpers also read the current clock.
    /// </summary>
    public static class FilterExtensions
    {
        /// <summary>
        /// Looks up a fact column by any of the names a filter may carry for it, and returns null
        /// when neither the data set's columns nor the first step's configured columns match.
        /// </summary>
        private static FactColumn findColumnByName(DataSetFact x, string aName)
        {
            FactColumn factcolumn = null;
            // A column matches on its InternalName, on IMDBColumnName when a domain column is
            // mapped, on DateInternalName for Date and Time columns, or on
            // InternalName_Aggregate_Time or InternalName_Aggregate_Date. For example,
            // InternalName C1 whose Aggregate prints as Sum matches "C1_Sum_Date".
            var columns = x.FactColumns.Cast<FactColumn>().Where(f => f.InternalName == aName ||
                                                                     (f.MappedDomainColumn != null && (f.IMDBColumnName == aName)) ||
                                                                     (f.DataType == DataType.Date && f.DateInternalName == aName) ||
                                                                     (f.DataType == DataType.Time && f.DateInternalName == aName) ||
                                                                     (f.InternalName + "_" + f.Aggregate.ToString() + "_" + DateOptionView.Time.ToString() == aName) ||
                                                                     (f.InternalName + "_" + f.Aggregate.ToString() + "_" + DateOptionView.Date.ToString() == aName));

            // When no data set column matches, the same tests are run on
            // FactColumnsSourceConfigured of Steps[0], which is read as a DataSourceStep.
            if (columns.Count() == 0)
            {
                // lookup the configured columns
                columns = (x.Steps[0] as DataSourceStep).FactColumnsSourceConfigured.Cast<FactColumn>().Where(f => f.InternalName == aName ||
                                                                     (f.MappedDomainColumn != null && (f.IMDBColumnName == aName)) ||
                                                                     (f.DataType == DataType.Date && f.DateInternalName == aName) ||
                                                                     (f.DataType == DataType.Time && f.DateInternalName == aName) ||
                                                                     (f.InternalName + "_" + f.Aggregate.ToString() + "_" + DateOptionView.Time.ToString() == aName) ||
                                                                     (f.InternalName + "_" + f.Aggregate.ToString() + "_" + DateOptionView.Date.ToString() == aName));
            }
            // With several matches, the first one in enumeration order is returned.
            if (columns.Count() > 0)
            {
                factcolumn = columns.First();
            }

            return factcolumn;
        }
        
        /// <summary>
        /// Returns the WHERE fragment for one column's filter lines, or an empty string when there
        /// are no lines or the first line is "All". Each line may start with AND or OR to link it
        /// to the previous line. Numeric, Date and Time columns are converted by
        /// prepareExpressionForSQL. Text columns are parsed here into LIKE, equality, null or IN
        /// tests. If any text line has an operator that is not recognised, the whole result is
        /// replaced by a plain IN or NOT IN list built from the raw lines.
        /// </summary>
        public static String getExpression(odbcSQLSyntaxType sqlSyntax, List<String> ExpressionValues, String ColumnName, FactColumn fc, Boolean IsExclude, DataSourceType DStype, ExpressionType ExpType)
        {
            // The column name is always taken from fc.Name, so the ColumnName argument's incoming
            // value has no effect on the result.
            ColumnName = fc.Name;
            Boolean IsCustomSel = false;
            String query = ""; String Exp = ""; String ExpPrev = "";
            if (ExpressionValues.Count > 0)
            {
                // Only the first line is checked for "All"; that alone yields an empty query, and
                // the lines after it are ignored.
                if (ExpressionValues[0] == "All")
                {
                    query = ""; 
                }
                else
                {
                    for (Int32 i = 0; i < ExpressionValues.Count; i++)
                    {
                        //Sometime data source virtual columns can have '[' and ']' characters that are removed in the frontend for making a sql query.
                        //Thsi this should be added back.
                        // Diamond explanation not honoring picklist by virtual column
                        var colName = string.Empty;
                        // The first bracketed name in the line is read and every occurrence of it
                        // in the line is replaced with fc.Name, in place in the caller's list, so
                        // the line refers to the column's current name. Numeric lines are left as
                        // they are.
                        if (ExpressionValues[i].Contains("[") && fc.DataType != DataType.Numeric)
                        {
                            colName = ExpressionValues[i].Substring(ExpressionValues[i].IndexOf('[') + 1, ExpressionValues[i].IndexOf(']') - ExpressionValues[i].IndexOf('[') - 1);
                            ExpressionValues[i] = ExpressionValues[i].Replace(colName, fc.Name);
                        }

                        string expOperator = string.Empty;
                        // In this branch IsExclude is not applied: neither the connector nor the
                        // condition is negated, and the line goes to prepareExpressionForSQL
                        // unchanged apart from losing its leading AND or OR.
                        if (fc.DataType == DataType.Date || fc.DataType == DataType.Time || fc.DataType == DataType.Numeric)
                        {
                            string[] splitWords = ExpressionValues[i].Split(' ');
                            // The connector is matched case-insensitively as the first
                            // space-separated word. A line with no connector leaves expOperator
                            // empty, which the joining step below treats like AND.
                            if (splitWords[0].ToUpper() == "AND" || splitWords[0].ToUpper() == "OR")
                            {
                                if (splitWords[0].ToUpper() == "AND")
                                {
                                    expOperator = "and";
                                }

                                if (splitWords[0].ToUpper() == "OR")
                                {
                                    expOperator = "or";
                                }
                                splitWords[0] = "";
                                // The blanked first word leaves a leading space after the join,
                                // which Trim removes, so "or [Amount] > 5" becomes "[Amount] > 5".
                                ExpressionValues[i] = splitWords.ToList().joinListValues(" ").Trim();
                            }
                            Exp = prepareExpressionForSQL(ExpressionValues[i], fc.DataType, sqlSyntax, DStype);
                        }
                        else
                        {
                            String columnExpression = ExpressionValues[i];
                            String Operator = string.Empty;
                            String exp = ExpressionValues[i];

                            // Text branch: the line may start with a connector, the operator comes
                            // next and then the value. The connector is removed before the line is
                            // tokenised.
                            String[] splitWords = ExpressionValues[i].Split(' ');
                            if (splitWords[0].ToUpper() == "AND" || splitWords[0].ToUpper() == "OR")
                            {
                                if (splitWords[0].ToUpper() == "AND")
                                {
                                    expOperator = "and";
                                }

                                if (splitWords[0].ToUpper() == "OR")
                                {
                                    expOperator = "or";
                                }
                                splitWords[0] = "";
                                // When excluding, the connector is swapped because each term is
                                // negated below. By De Morgan, NOT(a AND b) equals NOT a OR NOT b,
                                // so "and" becomes "or" and "or" becomes "and".
                                if (expOperator.Equals("and") & IsExclude)
                                {
                                    expOperator = "or";
                                }
                                else if (expOperator.Equals("or") & IsExclude)
                                {
                                    expOperator = "and";
                                }
                                exp = splitWords.ToList().joinListValues(" ").Trim();
                            }

                            string value = null;
                            // Only ExpressionType.Expression lines are tokenised. Any other line
                            // keeps value null and uses the whole text as columnExpression, and
                            // such text usually falls to the default case as a picked value.
                            if (ExpType == ExpressionType.Expression)
                            {
                                List<string> tokens = exp.stringExpressionTokens();

                                // The operator token is upper-cased so the switch matches whatever
                                // case the user typed. The value token is escaped for the dialect
                                // before it is placed between single quotes.
                                columnExpression = tokens[0].ToUpper();
                                value = tokens[1];
                                if (value != null)
                                {
                                    value = escapeStringLiteralForSQL(value, sqlSyntax); //to escape single quotes if any
                                }
                            }

                            bool IsNot = false;
                            // A "DOES NOT" prefix, such as "DOES NOT CONTAIN", turns on negation
                            // and is removed, so the same case label serves both forms.
                            if (columnExpression.ToUpper().Contains("DOES NOT"))
                            {
                                IsNot = true;
                                columnExpression = columnExpression.Replace("DOES NOT", "").Trim();
                            }
                            String Query = "";

                            // ColumnName is wrapped and cleaned on every pass of the loop. This
                            // stays stable because cleanIndentifierForSQL strips all brackets
                            // first and prepareIdentiferForSQL leaves a name alone when it already
                            // starts with a quote or bracket. For example, a lowercase name
                            // "color" on sqlserver becomes [color] on every pass.
                            ColumnName = "[" + ColumnName + "]";
                            ColumnName = cleanIndentifierForSQL(ColumnName, sqlSyntax, DStype);
                            // Exclusion negates every text term, and it does so on top of any DOES
                            // NOT already present rather than cancelling it.
                            if (IsExclude)
                            {
                                IsNot = true;
                            }
                            if (columnExpression != null)
                            {
                                switch (columnExpression)
                                {
                                    // For example, CONTAINS with value ab on column [color] gives
                                    // [color] LIKE '%ab%'; with negation it gives [color] NOT LIKE
                                    // '%ab%'. STARTS WITH and ENDS WITH below place the wildcard
                                    // on one side only.
                                    case "CONTAINS":
                                    case "CONTAIN":
                                        {
                                            if (IsNot)
                                            {
                                                Exp = ColumnName + " NOT LIKE '%" + value + "%'";
                                            }
                                            else
                                            {
                                                Exp = ColumnName + " LIKE '%" + value + "%'";
                                            }
                                            break;
                                        }
                                    case "STARTS WITH":
                                        {
                                            if (IsNot)
                                            {
                                                Exp = ColumnName + " NOT LIKE '" + value + "%'";
                                            }
                                            else
                                            {
                                                Exp = ColumnName + " LIKE '" + value + "%'";
                                            }
                                            break;
                                        }
                                    case "ENDS WITH":
                                        {
                                            if (IsNot)
                                            {
                                                Exp = ColumnName + " NOT LIKE '%" + value + "'";
                                            }
                                            else
                                            {
                                                Exp = ColumnName + " LIKE '%" + value + "'";
                                            }
                                            break;
                                        }
                                    // For SSAS the equality is written as LIKE with no wildcards,
                                    // which still compares against the whole value; other sources
                                    // use =. The negated form is != for every source.
                                    case "EXACTLY MATCHES":
                                        {
                                            if (IsNot)
                                            {
                                                Exp = ColumnName + " != '" + value + "'";
                                            }
                                            else
                                            {
                                               if (DStype == DataSourceType.SSAS)
                                                {
                                                    Exp = ColumnName + " LIKE '" + value + "'";
                                                }
                                                else
                                                {
                                                    Exp = ColumnName + " = '" + value + "'";
                                                }
                                            }
                                            break;
                                        }
                                    // On sqlserver this gives [color] IS NULL OR LEN([color])=0,
                                    // so empty strings count as null. Negated, it gives [color] IS
                                    // NOT NULL AND LEN([color])!=0. IS NOT NULL below is the
                                    // mirror of this case.
                                    case "IS NULL":
                                        {
                                            // [DIAMOND] External data with a space in the virtual column name produce errors in the Explain
                                            // as a result of the quotes we need to anchor the exp with the first column name and append the length check
                                            // so we don't end up with parmeter in quotes, rather than COL1 IS NULL OR length(COL1)=0
                                            Exp = IsNot ? ColumnName + " IS NOT NULL AND " + ZeroLengthFormatForSQL(ColumnName, sqlSyntax, true) : ColumnName + " " + columnExpression + " OR " + ZeroLengthFormatForSQL(ColumnName, sqlSyntax, false);
                                        }
                                        break;
                                    case "IS NOT NULL":
                                        {
                                            // [DIAMOND] External data with a space in the virtual column name produce errors in the Explain
                                            // as a result of the quotes we need to anchor the exp with the first column name and append the length check
                                            // so we don't end up with parmeter in quotes, rather than COL1 IS NOT NULL AND length(COL1)!=0
                                            Exp = IsNot ? ColumnName + " IS NULL OR " + ZeroLengthFormatForSQL(ColumnName, sqlSyntax, false) : ColumnName + " " + columnExpression + " AND " + ZeroLengthFormatForSQL(ColumnName, sqlSyntax, true);
                                        }
                                        break;
                                    // All single quotes are removed from the value before it is
                                    // split on commas, and empty pieces are skipped. Each piece is
                                    // then requoted. For example, value 'a','b' gives [color]
                                    // IN('a','b'), and the trailing comma is cut before ")" is
                                    // added.
                                    case "IN":
                                        Exp = ColumnName + (IsNot ? " NOT IN(" : " IN(");
                                        String[] splitqueryin = value.Replace("'", "").Split(',');
                                        foreach (String query1 in splitqueryin)
                                        {
                                            if (!string.IsNullOrEmpty(query1))
                                            {
                                                Exp = Exp + query1.EnclosingChar("'","'") + ",";
                                            }
                                        }
                                        Exp = Exp.Remove(Exp.LastIndexOf(","));
                                        Exp = Exp + ")";
                                        break;
                                    // NOT IN is the inverse of IN, so negation flips it back to
                                    // IN.
                                    case "NOT IN":
                                        Exp = ColumnName + (IsNot ? " IN(" : " NOT IN(");
                                        String[] splitqueryNotIn = value.Replace("'", "").Split(',');
                                        foreach (String query1 in splitqueryNotIn)
                                        {
                                            if (!string.IsNullOrEmpty(query1))
                                            {
                                                Exp = Exp + query1.EnclosingChar("'","'") + ",";
                                            }
                                        }
                                        Exp = Exp.Remove(Exp.LastIndexOf(","));
                                        Exp = Exp + ")";
                                        break;
                                    // An unrecognised operator word is treated as a picked value.
                                    // The equality built here is later discarded, because
                                    // IsCustomSel makes the whole query a value list.
                                    default:
                                        Exp = ColumnName + " = '" + columnExpression + "'";
                                        IsCustomSel = true;
                                        break;
                                }
                            }
                            else
                            {
                                Exp = ColumnName + " = '" + columnExpression + "'";
                                IsCustomSel = true;
                            }
                        }

                        // Terms linked by "or" are added to the current group, while "and" or a
                        // missing connector closes it. For example, lines A, "or B", "and C" give
                        // (A or B) and (C), with each group wrapped by EnclosingParenthesis.
                        if (i == 0)
                        {
                            ExpPrev = Exp;
                        }
                        else
                        {
                            if (expOperator == "or")
                            {
                                ExpPrev = ExpPrev + " " + expOperator + " " + Exp;
                            }
                            else
                            {
                                // An AND, or a line with no connector, closes the current OR group
                                // in parentheses, moves it into query, and starts a new group with
                                // this term.
                                ExpPrev = ExpPrev.EnclosingParenthesis();
                                query = query + ExpPrev + " and ";
                                ExpPrev = string.Empty;
                                // 23092014: Fixed multifilter issue in explanation
                                ExpPrev = Exp;
                            }
                        }
                    }

                    // The last open group is never closed inside the loop, so it is wrapped and
                    // added here. Because of this the query never ends with a dangling " and ".
                    if (!string.IsNullOrEmpty(ExpPrev))
                    {
                        ExpPrev = ExpPrev.EnclosingParenthesis();
                        query += ExpPrev;
                    }
                }
            }
            else
            {
                query = ""; // [Regression AW] Analytics.exe has stopped working After opening Data explanation
            }


            // When any line was a picked value, every line is sent as a literal into an IN or NOT
            // IN list. For example, lines Red and Blue on [color] give [color] IN ('Red' ,
            // 'Blue'), and any operator terms already built are dropped.
            if (IsCustomSel)
            {
                IsCustomSel = false;
                query = getCustomValueExpression(ExpressionValues, ColumnName, IsExclude);
            }

            return query;
        }

        /// <summary>
        /// Builds one year's block of consecutive quarters. For year Y and quarters {3,4} on mysql
        /// it gives (YEAR(`d`) = Y and QUARTER(`d`) between 3 and 4). Only the smallest and largest
        /// quarter are used, so the list is treated as a contiguous range.
        /// </summary>
        private static string GetQueryForNQuarter(int year, List<int> listQuarter, odbcSQLSyntaxType sqlSyntax, FactColumn Fc, DataSourceType DSType)
        {
            string Query = string.Empty;
            Query = GetYearForSQL(sqlSyntax, Fc) + " = " + year.ToString() + " and " + GetQuarterForSQL(sqlSyntax, Fc) + " between " + listQuarter.Min().ToString() + " and " + listQuarter.Max().ToString();
            Query = Query.EnclosingParenthesis();
            return Query;
        }
        /// <summary>
        /// Turns each relative business filter into a condition on the date column's fiscal year,
        /// quarter or month, and ORs the conditions together. The current period is computed once
        /// from DateTime.Now and startOfYear, so each filter in the list uses the same reference
        /// point.
        /// </summary>
        public static string getBusinessExpression(odbcSQLSyntaxType sqlSyntax, FactColumn Fc, DataSourceType DSType, List<BusinessFilter> bzList, int startOfYear)
        {
            string bizfilterQuery = string.Empty;
            string Query = string.Empty;
            // Year, quarter and month are fiscal values. DateTimeExtensions shifts them by
            // startOfYear, so the month and quarter numbers are positions within the fiscal year
            // rather than calendar numbers.
            int currYear = DateTimeExtensions.GetYear(DateTime.Now.Year, DateTime.Now.Month, startOfYear);
            int currQuarter = DateTimeExtensions.GetQuarterInNum(DateTime.Now, startOfYear);
            string currQuarter1 = DateTimeExtensions.GetQuarter(DateTime.Now, startOfYear);
            int currMonth = DateTimeExtensions.GetVirtualMonth(DateTime.Now.Month, startOfYear); ;
            int lastYear = DateTimeExtensions.GetYear(DateTime.Now.Year, DateTime.Now.Month, startOfYear) - 1;

            int lastQuarter = DateTimeExtensions.GetLastQuarterInNum(DateTime.Now, startOfYear);
            // The month before the first fiscal month becomes 12, while the year used by the
            // LastMonth cases stays as computed above.
            int lastMonth = DateTimeExtensions.GetVirtualMonth(DateTime.Now.Month, startOfYear) - 1;
            if (lastMonth == 0)
                lastMonth = 12;
            string andOpr = " and ";
            string eqOpr = " = ";
            string btwOpr = " between ";

            DateTime currDate = DateTime.Now;
            int dtfYear = DateTimeExtensions.GetYear(currDate.Year, currDate.Month, startOfYear);
            int dtfMonth = DateTimeExtensions.GetVirtualMonth(currDate.Month, startOfYear);

            // Filter types without a case leave bizfilterQuery as it was set by the previous
            // filter in the list.
            foreach (BusinessFilter bf in bzList)
            {
                switch (bf.BizFilterType)
                {
                    case BizFilterExpType.ThisYear:
                        {
                            bizfilterQuery = GetYearForSQL(sqlSyntax, Fc) + eqOpr + currYear.ToString();
                            break;
                        }
                    case BizFilterExpType.LastYear:
                        {
                            bizfilterQuery = GetYearForSQL(sqlSyntax, Fc) + eqOpr + lastYear.ToString();
                            break;
                        }
                    case BizFilterExpType.LastNYears:
                        {
                            // The range always ends at the year before the current one. With
                            // current fiscal year Y and NvalueFirst = 3 it is between Y-3 and Y-1,
                            // the three complete years before Y.
                            bizfilterQuery = GetYearForSQL(sqlSyntax, Fc) + btwOpr + (currYear - bf.NvalueFirst).ToString() + andOpr + lastYear.ToString();
                            break;
                        }
                    case BizFilterExpType.ThisQuarterThisYear:
                        {
                            bizfilterQuery = GetQuarterForSQL(sqlSyntax, Fc) + eqOpr + currQuarter.ToString() + andOpr + GetYearForSQL(sqlSyntax, Fc) + eqOpr + currYear.ToString();
                            break;
                        }
                    case BizFilterExpType.ThisQuarterLastYear:
                        {
                            bizfilterQuery = GetQuarterForSQL(sqlSyntax, Fc) + eqOpr + currQuarter.ToString() + andOpr + GetYearForSQL(sqlSyntax, Fc) + eqOpr + lastYear.ToString();
                            break;
                        }
                    case BizFilterExpType.ThisQuarterLastNYear:
                        {
                            // The quarter-and-N-years cases read their year count from
                            // NvalueSecond, because NvalueFirst belongs to the first date part.
                            bizfilterQuery = GetQuarterForSQL(sqlSyntax, Fc) + eqOpr + currQuarter.ToString() + andOpr + GetYearForSQL(sqlSyntax, Fc) + btwOpr + (currYear - bf.NvalueSecond).ToString() + andOpr + lastYear.ToString();
                            break;
                        }
                    case BizFilterExpType.LastQuarterThisYear:
                        {
                            bizfilterQuery = GetQuarterForSQL(sqlSyntax, Fc) + eqOpr + lastQuarter.ToString() + andOpr + GetYearForSQL(sqlSyntax, Fc) + eqOpr + currYear.ToString();
                            break;
                        }
                    case BizFilterExpType.LastQuarterLastYear:
                        {
                            bizfilterQuery = GetQuarterForSQL(sqlSyntax, Fc) + eqOpr + lastQuarter.ToString() + andOpr + GetYearForSQL(sqlSyntax, Fc) + eqOpr + lastYear.ToString();
                            break;
                        }
                    case BizFilterExpType.LastQuarterLastNYear:
                        {
                            bizfilterQuery = GetQuarterForSQL(sqlSyntax, Fc) + eqOpr + lastQuarter.ToString() + andOpr + GetYearForSQL(sqlSyntax, Fc) + btwOpr + (currYear - bf.NvalueSecond).ToString() + andOpr + lastYear.ToString();
                            break;
                        }
                    case BizFilterExpType.LastNQuarter:
                        {
                            Dictionary<int, List<int>> dictYearListQuarter = new Dictionary<int, List<int>>();
                            // getLastNQuarterConditionInt groups the last N quarters by fiscal
                            // year. Each year becomes a parenthesised block from
                            // GetQueryForNQuarter, and the blocks are joined with " or ", so a
                            // span that crosses a year boundary gives two blocks.
                            dictYearListQuarter = bf.getLastNQuarterConditionInt((int)bf.NvalueFirst, startOfYear);
                            string queryLastNQuarter = string.Empty;
                            foreach (KeyValuePair<int, List<int>> pairQuarter in dictYearListQuarter)
                            {
                                if (string.IsNullOrEmpty(queryLastNQuarter))
                                {
                                    queryLastNQuarter = GetQueryForNQuarter(pairQuarter.Key, pairQuarter.Value, sqlSyntax, Fc, DSType);
                                }
                                else
                                {
                                    queryLastNQuarter = queryLastNQuarter + " or " + GetQueryForNQuarter(pairQuarter.Key, pairQuarter.Value, sqlSyntax, Fc, DSType);
                                }
                            }

                            bizfilterQuery = queryLastNQuarter;
                            break;
                        }
                    case BizFilterExpType.ThisMonthThisYear:
                        {
                            bizfilterQuery = GetMonthForSQL(sqlSyntax, Fc) + eqOpr + currMonth.ToString() + andOpr + GetYearForSQL(sqlSyntax, Fc) + eqOpr + currYear.ToString();
                            break;
                        }
                    case BizFilterExpType.ThisMonthLastYear:
                        {
                            bizfilterQuery = GetMonthForSQL(sqlSyntax, Fc) + eqOpr + currMonth.ToString() + andOpr + GetYearForSQL(sqlSyntax, Fc) + eqOpr + lastYear.ToString();
                            break;
                        }
                    case BizFilterExpType.ThisMonthLastNYear:
                        {
                            bizfilterQuery = GetMonthForSQL(sqlSyntax, Fc) + eqOpr + currMonth.ToString() + andOpr + GetYearForSQL(sqlSyntax, Fc) + btwOpr + (currYear - bf.NvalueFirst).ToString() + andOpr + lastYear.ToString();
                            break;
                        }
                    case BizFilterExpType.LastMonthThisYear:
                        {
                            bizfilterQuery = GetMonthForSQL(sqlSyntax, Fc) + eqOpr + lastMonth.ToString() + andOpr + GetYearForSQL(sqlSyntax, Fc) + eqOpr + currYear.ToString();
                            break;
                        }
                    case BizFilterExpType.LastMonthLastYear:
                        {
                            bizfilterQuery = GetMonthForSQL(sqlSyntax, Fc) + eqOpr + lastMonth.ToString() + andOpr + GetYearForSQL(sqlSyntax, Fc) + eqOpr + lastYear.ToString();
                            break;
                        }
                    case BizFilterExpType.LastMonthLastNYear:
                        {
                            bizfilterQuery = GetMonthForSQL(sqlSyntax, Fc) + eqOpr + lastMonth.ToString() + andOpr + GetYearForSQL(sqlSyntax, Fc) + btwOpr + (currYear - bf.NvalueSecond).ToString() + andOpr + lastYear.ToString();
                            break;
                        }
                    case BizFilterExpType.LastNMonthThisYear:
                        {
                            // The months are taken as the range from the smallest to the largest
                            // entry of MonthFirstNList. For example, {4,5,6} gives month between 4
                            // and 6, and the fiscal year then narrows it down.
                            bizfilterQuery = GetMonthForSQL(sqlSyntax, Fc) + btwOpr +
                                             bf.MonthFirstNList.Min().ToString() + andOpr +
                                             bf.MonthFirstNList.Max().ToString() + andOpr + GetYearForSQL(sqlSyntax, Fc) + eqOpr + currYear.ToString();
                            break;
                        }
                    case BizFilterExpType.LastNMonthLastYear:
                        {
                            bizfilterQuery = GetMonthForSQL(sqlSyntax, Fc) + btwOpr +
                                             bf.MonthFirstNList.Min().ToString() + andOpr +
                                             bf.MonthFirstNList.Max().ToString() + andOpr + GetYearForSQL(sqlSyntax, Fc) + eqOpr + lastYear.ToString();
                            break;
                        }
                    case BizFilterExpType.LastNMonthLastNYear:
                        {
                            bizfilterQuery = GetMonthForSQL(sqlSyntax, Fc) + btwOpr +
                                             bf.MonthFirstNList.Min().ToString() + andOpr +
                                             bf.MonthFirstNList.Max().ToString() + andOpr + GetYearForSQL(sqlSyntax, Fc) + btwOpr + (currYear - bf.NvalueSecond).ToString() + andOpr + lastYear.ToString();
                            break;
                        }
                }

                // For SSAS the backtick-quoted column that the mysql branches of the date-part
                // helpers produce is wrapped in str_to_date, so text dates are parsed before YEAR
                // or MONTH is applied. Other quoting styles are not matched by this replacement.
                if (DSType == DataSourceType.SSAS)
                {
                    bizfilterQuery = bizfilterQuery.Replace("`" + Fc.SourceColumnName + "`", String.Format("str_to_date(`{0}`,'%M %d,%Y')", Fc.SourceColumnName));
                }

                // Clauses are joined with " or " and no parentheses. This works because AND binds
                // tighter than OR in SQL, so each clause's own "and" parts stay together.
                if (!string.IsNullOrEmpty(bizfilterQuery))
                {
                    if (string.IsNullOrEmpty(Query))
                        Query = bizfilterQuery;
                    else
                        Query = Query + " or " + bizfilterQuery;
                }
            }
            return Query;
        }
        /// <summary>
        /// Builds ColumnName IN (...) or NOT IN (...) from every value in the list. Each value is
        /// single-quoted with its inner quotes doubled, so O'Brien becomes 'O''Brien', and values
        /// are separated by " , ".
        /// </summary>
        public static String getCustomValueExpression(List<String> ExpressionValues, String ColumnName, Boolean IsExclude)
        {
            String Query = string.Empty;

            String strValues = string.Empty;
            for (Int32 j = 0; j < ExpressionValues.Count; j++)
            {
                // A null entry becomes an empty string literal '' and does not throw.
                string escapedValue = (ExpressionValues[j] ?? string.Empty).Replace("'", "''");
                if (j != ExpressionValues.Count - 1)
                {
                    strValues = strValues + "'" + escapedValue + "' , ";
                }
                else
                {
                    strValues = strValues + "'" + escapedValue + "'";
                }
            }

            string clause = " IN ";
            if (IsExclude)
            {
                clause = " NOT IN " ; 
            }
            return Query = ColumnName + clause + "(" + strValues + ")";

        }

        /// <summary>
        /// Doubling single quotes keeps a value inside its literal. On mysql backslashes act as
        /// escape characters inside literals, so they are doubled first, and a\b becomes a\\b.
        /// </summary>
        private static string escapeStringLiteralForSQL(string value, odbcSQLSyntaxType sqlSyntax)
        {
            if (sqlSyntax == odbcSQLSyntaxType.mysql)
                value = value.Replace("\\", "\\\\");
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Numbers pass through bare and anything else becomes a quoted, escaped string. For
        /// example, " 10.5 " gives 10.5, 'abc' gives 'abc' and it's gives 'it''s'.
        /// </summary>
        private static string prepareValueLiteralForSQL(string token, odbcSQLSyntaxType sqlSyntax)
        {
            string trimmed = (token ?? string.Empty).Trim();
            decimal number;
            // NumberStyles.Float with the invariant culture accepts a sign, "." as the decimal
            // point and an exponent, so 1e3 is left bare and 1,5 is quoted as text.
            if (decimal.TryParse(trimmed, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                return trimmed;
            // Only one pair of surrounding quotes is removed before escaping, so a value the user
            // already quoted is not quoted twice.
            if (trimmed.Length >= 2 && trimmed.StartsWith("'") && trimmed.EndsWith("'"))
                trimmed = trimmed.Substring(1, trimmed.Length - 2);
            return "'" + escapeStringLiteralForSQL(trimmed, sqlSyntax) + "'";
        }

        /// <summary>
        /// Date values get the dialect's conversion call. Numeric, Time and all other types go
        /// through the literal path.
        /// </summary>
        private static string prepareValueForSQL(string token, DataType dt, odbcSQLSyntaxType sqlSyntax, DataSourceType type)
        {
            if (dt == DataType.Date)
                return prepareDateValueForSQL(token, dt, sqlSyntax, type);
            return prepareValueLiteralForSQL(token, sqlSyntax);
        }

        /// <summary>
        /// Rewrites a numeric, date or time filter line into dialect SQL. The bracketed column
        /// becomes a quoted identifier, the first value token is the operator and the rest are
        /// values, which are converted by type. For example, [Amount] &gt; 5 on mysql gives Amount
        /// &gt; 5, while a name with spaces would be backtick-quoted.
        /// </summary>
        public static string prepareExpressionForSQL(this string exp, DataType dt, odbcSQLSyntaxType dbSQLSyntax, DataSourceType DStype)
        {
            // column_name keeps its brackets. The line must contain both [ and ], otherwise
            // Substring throws.
            string column_name = exp.Substring(exp.IndexOf("["), exp.IndexOf("]") - exp.IndexOf("[") + 1);

            List<string> exp_tokens = null;

            if (dt == DataType.Numeric || dt == DataType.Date || dt == DataType.Time)
            {
                exp_tokens = exp.numericAndDateExpressionTokens();
            }

            // The first token is dropped, so value_tokens starts with the operator. Entries that
            // are null after splitting are then removed.
            var value_tokens = new string[exp_tokens.Count - 1];

            for (int i = 1; i < exp_tokens.Count; i++)
                value_tokens[i - 1] = exp_tokens[i];

            // remove null values which could happen due to splitting.
            value_tokens = value_tokens.Where(val => val != null).ToArray();

            // With only the operator left, value stays empty and the result is the identifier
            // followed by the operator. With no tokens at all, the line is returned unchanged.
            if (value_tokens.Length >= 1)
            {
                string indentifer = cleanIndentifierForSQL(column_name, dbSQLSyntax, DStype);

                /*                
                    consider a date expression like x <= date '10/10/2010'
                   In this case the string is split as  [x, <=, '10/10/2010']
                 */
                string operator_token = value_tokens[0];

                // the value payload
                string value = "";


                // handling between and in.
                if (value_tokens.Length == 2)
                {
                    // the operator is either 'in' or some relational operator
                    if (operator_token.ToUpper().Contains("IN"))
                    {
                        string value_tokens_of_date = string.Empty;
                        // The list is split on commas and each item is converted on its own before
                        // being wrapped in parentheses. Contains("IN") also matches NOT IN, so
                        // both share this path: a date list on sqlserver gives (convert(datetime,
                        // '...', 120),...).
                        string[] splitExpValues = value_tokens[1].Split(',');
                        foreach (String token in splitExpValues)
                        {
                            value_tokens_of_date = value_tokens_of_date + prepareValueForSQL(token, dt, dbSQLSyntax, DStype) + ",";
                        }
                        value = value_tokens_of_date.Remove(value_tokens_of_date.LastIndexOf(",")).EnclosingChar("(", ")");
                    }
                    else
                        value = prepareValueForSQL(value_tokens[1], dt, dbSQLSyntax, DStype);
                }
                else if (value_tokens.Length == 3) // handling date with multiple values
                {
                    // BETWEEN bounds are converted by type. Dates get the dialect's conversion
                    // function, numbers stay bare and other values are quoted as strings.
                    if (operator_token.ToUpper().Contains("BETWEEN"))
                        value = prepareValueForSQL(value_tokens[1], dt, dbSQLSyntax, DStype) + " and " + prepareValueForSQL(value_tokens[2], dt, dbSQLSyntax, DStype);
                    else if (operator_token.ToUpper().Contains("IN"))
                    {
                        // With three value tokens, BETWEEN above joins both bounds with " and ".
                        // An IN operator converts only the second token's comma list, and any
                        // other operator uses only the second token.
                        string value_tokens_of_date = string.Empty;
                        string[] splitExpValues = value_tokens[1].Split(',');
                        foreach (String token in splitExpValues)
                        {
                            value_tokens_of_date = value_tokens_of_date + prepareValueForSQL(token, dt, dbSQLSyntax, DStype) + ",";
                        }
                        value = value_tokens_of_date.Remove(value_tokens_of_date.LastIndexOf(",")).EnclosingChar("(", ")");
                    }
                    else
                        value = prepareValueForSQL(value_tokens[1], dt, dbSQLSyntax, DStype);
                }

                //70395 [Cloud] When we apply the filter on couple of columns the EXE throws an error
                if (DataSource.IS_BI_DataSource(DStype))
                {
                    // Queries Generated in Explanation are not supported in raw SQL - large
                    // Need to map the date data type to a cast function to make it work with SSAS
                    if (DStype == DataSourceType.SSAS && dt == DataType.Date)
                        return String.Format("str_to_date({0},'%M %d,%Y') {1} {2}", indentifer, operator_token, value.Replace(" 00:00:00", "")).Trim();
                    else if (DStype == DataSourceType.SALESFORCE && dt == DataType.Date && operator_token == "=")
                    {
                        //67940 [CLOUD] SalesForce | Getting error message while executing a report with a filter condition on Data Source.
                        if (value.Contains(" 00:00:00"))
                            return String.Format("Date({0}) {1} {2}", indentifer, operator_token, value.Replace(" 00:00:00", "")).Trim();
                        else
                            return String.Format("({0}) {1} {2}", indentifer, operator_token, value).Trim();
                    }
                    else if (DStype != DataSourceType.OBIEE && DStype != DataSourceType.SAPBO && dt == DataType.Date && operator_token == "=")
                        return String.Format("Date({0}) {1} {2}", indentifer, operator_token, value.Replace(" 00:00:00", "")).Trim();
                }
                // Non-BI sources always end here. BI sources also end here unless one of the date
                // branches above returned first.
                return String.Format("{0} {1} {2}", indentifer, operator_token, value).Trim();
            }

            return exp;
        }

        /// <summary>
        /// Removes all square brackets and then applies dialect quoting for oracle, mysql, db2,
        /// unknown, and sqlserver except the HUB and TOADDATASERVICES source types. Every other
        /// combination gets the bare name. For example, [Order Date] on mysql gives `Order Date`.
        /// </summary>
        public static string cleanIndentifierForSQL(this string s, odbcSQLSyntaxType dbSQLSyntax, DataSourceType DStype)
        {
            if (dbSQLSyntax == odbcSQLSyntaxType.oracle || dbSQLSyntax == odbcSQLSyntaxType.mysql || dbSQLSyntax == odbcSQLSyntaxType.db2 || (dbSQLSyntax == odbcSQLSyntaxType.sqlserver && (DStype != DataSourceType.HUB && DStype != DataSourceType.TOADDATASERVICES))
                || (dbSQLSyntax == odbcSQLSyntaxType.unknown))
                return s.Replace("[", "").Replace("]", "").prepareIdentiferForSQL(dbSQLSyntax);
            else
                return s.Replace("[", "").Replace("]", "");
        }

        /// <summary>
        /// Turns a date token into the dialect's conversion call. All quotes are removed first and
        /// the text is then escaped, so the value cannot close the literal early. The format
        /// strings expect text in year-month-day hour:minute:second order.
        /// </summary>
        public static string prepareDateValueForSQL(this string s, DataType dt, odbcSQLSyntaxType dbSQLSyntax, DataSourceType type)
        {
            string retval = s;
            if (dt == DataType.Date)
            {
                // sanitize first
                s = escapeStringLiteralForSQL(s.Replace("'", ""), dbSQLSyntax);
                // Dialects with no case keep retval as the token exactly as passed in, quotes
                // included.
                switch (dbSQLSyntax)
                {
                    //GTM--DAT-3542-->Diamond || Unable to get data from cloud
                    case odbcSQLSyntaxType.oracle:
                        retval = String.Format("to_date('{0}','yyyy-mm-dd hh24:mi:ss')", s);
                        break;
                    case odbcSQLSyntaxType.mysql:
                        retval = String.Format("str_to_date('{0}','%Y-%m-%d %H:%i:%s')", s);
                        break;
                    case odbcSQLSyntaxType.sqlserver:
                        retval = String.Format("convert(datetime, '{0}', 120)", s);
                        break;
                    case odbcSQLSyntaxType.db2:
                        retval = String.Format("to_date('{0}','YYYY-MM-DD HH24:MI:SS')", s);
                        break;
                    case odbcSQLSyntaxType.msaccess:
                        retval = String.Format("#{0}#", s);
                        break;
                }

                // BI data sources ignore the dialect call and get the sanitised text as a plain
                // quoted string.
                if (DataSource.IS_BI_DataSource(type))
                    retval = "'" + s + "'";
            }
            return retval;
        }

        /// <summary>
        /// Returns the dialect's quarter expression on the raw SourceColumnName, quoted in that
        /// dialect's style. Dialects with no case get an empty string, which would leave the
        /// condition without its left side.
        /// </summary>
        public static string GetQuarterForSQL(odbcSQLSyntaxType dbSQLSyntax, FactColumn Fc)
        {
            string retVal = string.Empty;
            switch (dbSQLSyntax)
            {
                case odbcSQLSyntaxType.oracle:
                    retVal = "TO_CHAR(\"" + Fc.SourceColumnName + "\" , 'Q')";
                    break;
                case odbcSQLSyntaxType.db2:
                    retVal = "QUARTER(\"" + Fc.SourceColumnName + "\")";
                    break;
                case odbcSQLSyntaxType.mysql:
                    retVal = @"QUARTER(`" + Fc.SourceColumnName + "`)";
                    break;
                case odbcSQLSyntaxType.sqlserver:
                    retVal = "DATEPART(quarter, \"" + Fc.SourceColumnName + "\")";
                    break;
                case odbcSQLSyntaxType.msaccess:
                    retVal = "DATEPART('q', [" + Fc.SourceColumnName + "])";
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Same pattern as GetQuarterForSQL, for the calendar year of the column. Any fiscal shift
        /// comes from the compared values, not from this expression.
        /// </summary>
        public static string GetYearForSQL(odbcSQLSyntaxType dbSQLSyntax, FactColumn Fc)
        {
            string retVal = string.Empty;
            switch (dbSQLSyntax)
            {
                case odbcSQLSyntaxType.oracle:
                    retVal = "EXTRACT(YEAR FROM \"" + Fc.SourceColumnName + "\")";
                    break;
                case odbcSQLSyntaxType.mysql:
                    retVal = "YEAR(`" + Fc.SourceColumnName + "`)";
                    break;
                case odbcSQLSyntaxType.db2:
                    retVal = "YEAR(\"" + Fc.SourceColumnName + "\")";
                    break;
                case odbcSQLSyntaxType.sqlserver:
                    retVal = "YEAR(\"" + Fc.SourceColumnName + "\")";
                    break;
                case odbcSQLSyntaxType.msaccess:
                    retVal = "DATEPART('yyyy', [" + Fc.SourceColumnName + "])";
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Same pattern for the month number, 1 to 12, of the column.
        /// </summary>
        public static string GetMonthForSQL(odbcSQLSyntaxType dbSQLSyntax, FactColumn Fc)
        {
            string retVal = string.Empty;
            switch (dbSQLSyntax)
            {
                case odbcSQLSyntaxType.oracle:
                    retVal = "EXTRACT(MONTH FROM \"" + Fc.SourceColumnName + "\")";
                    break;
                case odbcSQLSyntaxType.db2:
                    retVal = "MONTH(\"" + Fc.SourceColumnName + "\")";
                    break;
                case odbcSQLSyntaxType.mysql:
                    retVal = "MONTH(`" + Fc.SourceColumnName + "`)";
                    break;
                case odbcSQLSyntaxType.sqlserver:
                    retVal = "MONTH(\"" + Fc.SourceColumnName + "\")";
                    break;
                case odbcSQLSyntaxType.msaccess:
                    retVal = "DATEPART('m', [" + Fc.SourceColumnName + "])";
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Identifers with the following characters require special quoting. Rest can avoid quoting.
        /// [a-bA-B0-9_]
        /// 
        /// Partial identifers not supported: no . allowed as delimiters.
        /// </summary>
        /// <param name="s"></param>
        /// <param name="dbSQLSyntax"></param>
        /// <returns></returns>
        public static string prepareIdentiferForSQL(this string s, odbcSQLSyntaxType dbSQLSyntax)
        {
            // Quotes an identifier only when it needs quoting, and each dialect uses its own
            // delimiter. For example, "ORDER_ID" on oracle stays bare, while "OrderId" on oracle
            // or sqlserver becomes "OrderId" in double quotes.
            string retval = s;


            // Any character outside letters, digits and underscore, including a space or a dot,
            // counts as special.
            Regex regex = new Regex("[^A-Za-z0-9_]");

            bool hasSpaces = s.Contains(" ");
            // Some of the Data Source Views getting duplicated with case difference after jan-24-2015-prod hot fix
            // we need to enclose the names in Quotes in case of mixed case Identifiers
            bool isMixedCase = (s != s.ToUpper() && s != s.ToLower());
            // A name that already starts with [, " or ` is returned as it is, which lets callers
            // run it through this method again without stacking quotes.
            bool encloseddlrs = s.StartsWith("[") || s.StartsWith("\"") || s.StartsWith("`");
            bool isSpecialCharacters = regex.IsMatch(s);
            if ((hasSpaces || isMixedCase || isSpecialCharacters) && !encloseddlrs)
            {
                switch (dbSQLSyntax)
                {
                    // SAP: Explain Returns error
                    // Not sure why check for space has been added for db2. Seems to be a mistake.
                    case odbcSQLSyntaxType.db2:
                        // db2 quotes only names with spaces, so mixed-case and other special names
                        // stay bare there.
                        if (!hasSpaces) break;
                        retval = String.Format("\"{0}\"", s);
                        break;
                    case odbcSQLSyntaxType.sqlserver:
                    case odbcSQLSyntaxType.oracle:
                        retval = String.Format("\"{0}\"", s);
                        break;
                    case odbcSQLSyntaxType.unknown:
                        retval = String.Format("[{0}]", s);
                        break;
                    case odbcSQLSyntaxType.mysql:
                        retval = String.Format("`{0}`", s);
                        break;
                    case odbcSQLSyntaxType.msaccess:
                        retval = String.Format("[{0}]", s);
                        break;
                }
            }

            // this can be enhanced using regex.
            // we can even quote all the simple identifers using regex.
            if (!encloseddlrs && !(hasSpaces || isMixedCase || isSpecialCharacters))
                if (dbSQLSyntax == odbcSQLSyntaxType.sqlserver)
                {
                    // On sqlserver even a plain name is bracketed, so order_id becomes [order_id],
                    // while names that need quoting got double quotes above.
                    retval = String.Format("[{0}]", s);
                }
            return retval;
        }

        /// <summary>
        /// Returns a length test for the column, LEN on sqlserver and LENGTH on mysql, oracle and
        /// db2. When not is true it tests !=0, otherwise =0. Other dialects get the column text
        /// back unchanged.
        /// </summary>
        public static string ZeroLengthFormatForSQL(this string s, odbcSQLSyntaxType dbSQLSyntax, bool not)
        {
            string retVal = s;

            switch (dbSQLSyntax)
            {
                // Query fails in informix
                // Using length to compare a numeric value is only supported in sqlserver
                case odbcSQLSyntaxType.sqlserver:
                    retVal = not ? String.Format("LEN({0})!=0", s) : String.Format("LEN({0})=0", s);
                    break;
                case odbcSQLSyntaxType.mysql:
                case odbcSQLSyntaxType.oracle:
                case odbcSQLSyntaxType.db2:
                    retVal = not ? String.Format("LENGTH({0})!=0", s) : String.Format("LENGTH({0})=0", s);
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Decodes a numeric date key whose digits read yyyyMMddHHmmss and returns the requested
        /// part. Month, Quarter and Year are fiscal values shifted by startOfYear, the other parts
        /// are calendar values, and any other option returns the whole DateTime. A null key returns
        /// null.
        /// </summary>
        public static object getDatePartfromKey(this double? dKey, DateOptionView dateViewOption, int startOfYear)
        {
            if (dKey == null)
                return null;

            // Convert.ToInt64 rounds a fractional key to the nearest whole number before its
            // digits are read.
            Int64 lDKey = Convert.ToInt64(dKey);

            // Left-padding to 14 digits restores leading zeros lost by the numeric type.
            // ParseExact throws a FormatException when the digits do not form a valid date.
            DateTime dt = DateTime.ParseExact(lDKey.ToString().PadLeft(14, '0'), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
            switch (dateViewOption)
            {
                case DateOptionView.Day:
                    return dt.Day;
                case DateOptionView.Hour:
                    return dt.Hour;
                case DateOptionView.Minute:
                    return dt.Minute;
                case DateOptionView.Month:
                    return DateTimeExtensions.GetVirtualMonth(dt.Month, startOfYear);
                case DateOptionView.Quarter:
                    return DateTimeExtensions.GetQuarter(dt.Month, startOfYear);
                case DateOptionView.Second:
                    return dt.Second;
                case DateOptionView.Year:
                    return DateTimeExtensions.GetYear(dt.Year, dt.Month, startOfYear);
                default:
                    return dt;
            }
        }
        /// <summary>
        /// Decodes a numeric time key read as HHmmss. For example, 93000 is padded to 093000 and
        /// read as 9:30:00, so Hour gives 9 and Minute gives 30. A null key returns null.
        /// </summary>
        public static object getTimePartfromKey(this double? dKey, DateOptionView dateViewOption)
        {
            if (dKey == null)
                return null;

            Int64 lDKey = Convert.ToInt64(dKey);

            DateTime dt = DateTime.ParseExact(lDKey.ToString().PadLeft(6, '0'), "HHmmss", CultureInfo.InvariantCulture);
            switch (dateViewOption)
            {
                case DateOptionView.Hour:
                    return dt.Hour;
                case DateOptionView.Minute:
                    return dt.Minute;
                case DateOptionView.Second:
                    return dt.Second;
                case DateOptionView.Time:
                    // The Time option returns the text from toSmartTimeKeyString, not a number.
                    // Any other option returns the DateTime, whose date part is the day of
                    // parsing.
                    return dt.toSmartTimeKeyString();
                default:
                    return dt;
            }
        }

        /// <summary>
        /// Builds readable text for each business filter and joins the entries with " and ". The
        /// text is made from the operator and date-part names and the N values, and it needs no SQL
        /// dialect.
        /// </summary>
        public static string BizFExp(this List<BusinessFilter> listBizF, StartOfYear StartOfYear)
        {
            string retVal = string.Empty;
            List<string> lsQuery = new List<string>();

            for (int i = 0; i < listBizF.Count; i++)
            {
                BusinessFilter biz = listBizF[i];

                // SetBizFilterType runs with the start-of-year value before the switch reads
                // biz.BizFilterType.
                var bizFilterType = biz.SetBizFilterType((int)StartOfYear);

                switch (biz.BizFilterType)
                {
                    case BizFilterExpType.ThisYear:
                    case BizFilterExpType.LastYear:
                        {
                            retVal = biz.OprFirst.ToString() + " " + biz.DatePartFirst.ToString();
                            break;
                        }
                    case BizFilterExpType.LastNYears:
                    case BizFilterExpType.LastNQuarter:
                        {
                            string oprFirst = biz.OprFirst.ToString();
                            // A LastN operator is shown as "Last ", so a LastNYears filter with
                            // NvalueFirst 3 reads Last (3) followed by the date-part name.
                            if(oprFirst == BusinessFilterOperator.LastN.ToString())
                            {
                                oprFirst = "Last ";
                            }
                            retVal = oprFirst + "(" + biz.NvalueFirst.ToString() + ") " + biz.DatePartFirst.ToString();
                            break;
                        }
                    case BizFilterExpType.ThisQuarterThisYear:
                    case BizFilterExpType.ThisQuarterLastYear:
                    case BizFilterExpType.LastQuarterThisYear:
                    case BizFilterExpType.LastQuarterLastYear:
                    case BizFilterExpType.ThisMonthThisYear:
                    case BizFilterExpType.ThisMonthLastYear:
                    case BizFilterExpType.LastMonthThisYear:
                    case BizFilterExpType.LastMonthLastYear:
                        {
                            retVal = biz.OprFirst.ToString() + " " + biz.DatePartFirst.ToString() + " " + biz.OprSecond.ToString() + " " + biz.DatePartSecond.ToString();
                            break;
                        }
                    case BizFilterExpType.ThisQuarterLastNYear:
                    case BizFilterExpType.LastQuarterLastNYear:
                    case BizFilterExpType.ThisMonthLastNYear:
                    case BizFilterExpType.LastMonthLastNYear:
                        {
                            string oprSecond = biz.OprSecond.ToString();
                            if (oprSecond == BusinessFilterOperator.LastN.ToString())
                            {
                                oprSecond = "Last ";
                            }
                            retVal = biz.OprFirst.ToString() + " " + biz.DatePartFirst.ToString() + " " + oprSecond + " (" + biz.NvalueSecond.ToString() + ") " + biz.DatePartSecond.ToString();
                            break;
                        }
                    case BizFilterExpType.LastNMonthThisYear:
                    case BizFilterExpType.LastNMonthLastYear:
                        {
                            string oprFirst = biz.OprFirst.ToString();
                            if (oprFirst == BusinessFilterOperator.LastN.ToString())
                            {
                                oprFirst = "Last ";
                            }
                            retVal = oprFirst + " (" + biz.NvalueFirst.ToString() + ") " + biz.DatePartFirst.ToString() + " " + biz.OprSecond.ToString() + " " + biz.DatePartSecond.ToString();
                            break;
                        }
                    case BizFilterExpType.LastNMonthLastNYear:
                        {
                            string oprOne = string.Empty;
                            // The "Last " prefix appears in front of both counts only when both
                            // operators are LastN. In every other case the text starts with " ("
                            // and the count.
                            if (biz.OprFirst.ToString() == BusinessFilterOperator.LastN.ToString())
                            {
                                if (biz.OprSecond.ToString() == BusinessFilterOperator.LastN.ToString())
                                {
                                    oprOne = "Last ";
                                }
                            }
                            retVal = oprOne + " (" + biz.NvalueFirst.ToString() + ") " + biz.DatePartFirst.ToString() + " " + oprOne + " (" + biz.NvalueSecond.ToString() + ") " + biz.DatePartSecond.ToString();
                            break;
                        }
                }
                lsQuery.Add(retVal);

            }
            // Each filter's text is kept in order in lsQuery, and the joined string is both stored
            // in retVal and returned.
            return retVal = lsQuery.joinListValues(" and ");
        }
    }
}
