/*
 * Decides whether a source DataRow passes the configured filters. There are three kinds:
 * value-list filters, expression filters and business-date filters. Prepare builds one list for
 * each kind from the source filter's maps. TestFilters runs the kinds in that order, and within
 * each kind a filter whose column is absent from the row's table is ignored. ValueBasedFilters
 * matches the cell's text against a selected list. ExpressionBasedFilters parses each rule string
 * into a five-slot token list and tests each rule with TestExpression. PassFilterCondition then
 * joins the rule results through their and/or connectors.
 */
using System.Collections.Generic;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using System;
using Quest.Talsaro.IMDDB.Utils;
using Quest.Talsaro.IMDDB.Expressions;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Quest.Talsaro.IMDDB.CatalogManager;

namespace Quest.Talsaro.IMDDB.LoadManager
{
    public class DataSourceFilter
    {
        /// <summary>
        /// Filled by Prepare and read in list order by the matching filter method.
        /// </summary>
        private List<ValueBasedFilters> valueFilters = new List<ValueBasedFilters>();
        private List<ExpressionBasedFilters> expressionFilters = new List<ExpressionBasedFilters>();
        private List<DateBusinessFilter> bizFilters = new List<DateBusinessFilter>();

        public bool DoFiltering = false;
        private Filter sourceFilter;
        /// <summary>
        /// Used by Prepare to evaluate global variables and column expressions.
        /// </summary>
        private IIMDBInterface IMDB;

        public DataSourceFilter(DataSetFact factTable)
        {
            this.DoFiltering = false;
        }

        public DataSourceFilter(DataSetFact factTable, IIMDBInterface IMDB)
        {
            this.DoFiltering = false;
            this.IMDB = IMDB;
        }

        /// <summary>
        /// Each map is keyed by column name, and a key that GetFactColFromName does not resolve is
        /// skipped. IncludeExclude[key] holds the exclude flag for value filters at index 0 and for
        /// expression filters at index 1.
        /// </summary>
        void Prepare()
        {
            foreach (var filters in sourceFilter.FilterValue)
            {
                FactColumn col = GetFactColFromName(filters.Key);
                if (col != null)
                    valueFilters.Add(new ValueBasedFilters(col.FriendlyName, filters.Value.ToList<string>(), sourceFilter.IncludeExclude[filters.Key][0]));
            }

            foreach (var filters in sourceFilter.ExpressionValue)
            {
                FactColumn col = GetFactColFromName(filters.Key);
                if (col != null)
                {
                    List<string> GetExpressionList = new List<string>();
                    filters.Value.GetExpressionList().ForEach(f1 => GetExpressionList.Add(GlobalVariableEvaluator.EvaluatedValue(f1, IMDB)));
                    // The rule strings come from IMDB.GetEvaluatedExp for the column.
                    // Convert.ToBoolean accepts "True" or "False" in any case and throws for any
                    // other text.
                    expressionFilters.Add(new ExpressionBasedFilters(col.FriendlyName, IMDB.GetEvaluatedExp(sourceFilter, col), col.FilterDataType, Convert.ToBoolean(sourceFilter.IncludeExclude[filters.Key][1])));
                }
            }
            foreach (var biz in sourceFilter.BizFilter)
            {
                FactColumn col = GetFactColFromName(biz.Key);
                if (col != null)
                    bizFilters.Add(new DateBusinessFilter(col.FriendlyName,sourceFilter.BizFilter[col.FilterKeyName()]));

            }
        }

        /// <summary>
        /// Runs the value, expression and business-date filters in that order and stops at the
        /// first kind that rejects the row. A row facing no filters passes.
        /// </summary>
        public bool TestFilters(DataRow row)
        {
            bool passes = true;
         
            // Filter By Select All Value Based
            passes = FilterBySelectedValues(row);
            
            // Filter By Expression based
            if(passes)
                passes = FilterByExpression(row);

            if (passes)
                passes = BizFilterExpression(row);

            return passes;
        }

        /// <summary>
        /// The first failing filter ends the loop and decides the result. Filters on columns
        /// missing from the row's table are passed over.
        /// </summary>
        private bool FilterBySelectedValues(DataRow row)
        {
            bool passes = true;
            foreach (var valueFilters in valueFilters)
            {
                if (row.Table.Columns.Contains(valueFilters.ColumnName))
                {
                    passes = valueFilters.PassFilterCondition(row);
                    if (!passes)
                        break;
                }
            }
            return passes;
        }
        
        private bool BizFilterExpression(DataRow row)
        {
            bool passes = true;
            foreach (var bizfilters in bizFilters)
            {
                if (row.Table.Columns.Contains(bizfilters.ColumnName))
                {
                    // Each business filter is tested against CatalogManager.START_OF_YEAR.
                    passes = bizfilters.PassBizFilterCondition(row, CatalogManager.CatalogManager.START_OF_YEAR);
                    if (!passes)
                        break;
                }
            }
            return passes;
        }

        private bool FilterByExpression(DataRow row)
        {
            bool passes = true;
            foreach (var expressionFilters in expressionFilters)
            {
                if (row.Table.Columns.Contains(expressionFilters.ColumnName))
                {
                    // Passes the filter's own exclude flag, which changes how chained rules
                    // combine.
                    passes = expressionFilters.PassFilterCondition(row,expressionFilters.exclude);
                    if (!passes)
                        break;
                }
            }
            return passes;
        }

        private FactColumn GetFactColFromName(string strName)
        {
            return null;
        }
    }

    class ValueBasedFilters
    {
        public string ColumnName;
        public List<string> SelectedValues;
        public bool Exclude;

        /// <summary>
        /// An empty or null exclude text leaves Exclude at false, which means include mode.
        /// </summary>
        public ValueBasedFilters(string colName, List<string> selValues, string strExclude)
        {
            this.ColumnName = colName;
            this.SelectedValues = selValues;

            if (!string.IsNullOrEmpty(strExclude))
                this.Exclude = Convert.ToBoolean(strExclude);
        }

        /// <summary>
        /// In include mode, an empty list or a first entry of "All" lets every row pass; otherwise
        /// the cell must be in the list. In exclude mode, a first entry of "All" rejects every row;
        /// otherwise the cell must not be in the list. Matching is case-sensitive, and DBNull
        /// becomes "". For example, the list East, West with the cell North fails in include mode
        /// and passes in exclude mode.
        /// </summary>
        public bool PassFilterCondition(DataRow row)
        {
            bool passes = true;
           
            if (Exclude == false)
            {
                if (SelectedValues.Count > 0 && SelectedValues[0] != "All")
                    passes = SelectedValues.Contains(Convert.ToString(row[ColumnName]));
            }
            else
            {
                if (SelectedValues.Count > 0 && SelectedValues[0] == "All")
                    passes = false;
                else
                    passes = !SelectedValues.Contains(Convert.ToString(row[ColumnName]));
            }

            return passes;
        }
    }

    /// <summary>
    /// Each rule is parsed once into five slots. For string filters, slot 0 is the operator and
    /// slot 1 the operand. For numeric and date filters, slot 0 is the bracketed column key, slot 1
    /// the operator, and slots 2 and 3 the operands. Slot 4 is the connector to the previous rule.
    /// </summary>
    class ExpressionBasedFilters
    {
        public string ColumnName;
        public List<List<string>> ExpressionsWithTokens;
        DataType filterType;
        public bool exclude;

        public ExpressionBasedFilters(string colName, List<string> exps, DataType type,bool Exclude)
        {
            this.ColumnName = colName;
            filterType = type;
            this.exclude = Exclude;
            ExpressionsWithTokens = new List<List<string>>();
            // Date filters share the numeric tokenizer, so their operator is in slot 1.
            if (type == DataType.Numeric || type == DataType.Date || type == DataType.Date)
            {
                foreach (var exp in exps)
                    ExpressionsWithTokens.Add(numericExpressionTokens(exp));
            }
            else
            {
                foreach (var exp in exps)
                    ExpressionsWithTokens.Add(stringExpressionTokens(exp));
            }
        }

        /// <summary>
        /// We need to identify whether the exclude flag is true or false and then apply AND and OR logic ..
        /// ex: this is for text type
        /// * If exclude = false
        ///      true     AND OR SDFS EQUALS m  --> true     --> true AND true = true
        ///      true     OR   SDFS STARTS WITH m  --> true  --> true OR true = true
        ///      true     AND SDFS IS NULL --> false         -->  true AND false = false
        ///      true     OR SDFS CONTAINS m --> false       --> true OR false = true
        ///      false    AND OR SDFS EQUALS m --> true  --> false AND true = false
        ///      false    OR SDFS STARTS WITH m --> true --> false OR true = true
        /// * If exclude = true
        ///      true   AND OR SDFS EQUALS m  --> true      --> true AND true = false which final value should not be false
        ///      true   OR SFDS CONTAINS m --> false        --> true OR false = true
        ///      true   AND  SDFS IS NULL --> false         --> true AND false = true
        ///      true  OR SFDS STARTS WITH m --> false      --> true OR false = true
        ///      false  AND OR SDFS EQUALS M --> true       --> false AND true = false
        ///      false  OR SFDS STARTS WITH m --> true      --> false OR true = false which final value should not be false
        /// </summary>
        public bool PassFilterCondition(DataRow row,bool exclude)
        {
            // prevRecord holds the running result and ifirstRecord counts the rules evaluated so
            // far. "All" rules are skipped and change neither value, so a list made only of "All"
            // rules passes.
            bool passes = true;
            int ifirstRecord = 0;
            bool prevRecord = false;
            foreach (var exp in ExpressionsWithTokens)
            {
                if (exp[0] != "All")
                {
                    passes = TestExpression(exp, row);
                    // From the second rule on, slot 4 decides how this rule's result joins the
                    // running result. The comparison is case-sensitive, so a connector written
                    // "AND", or no connector at all, lets this rule's result replace the running
                    // result.
                    if (ifirstRecord > 0)
                    {
                        if (!string.IsNullOrEmpty(exp[4]))
                        {
                            if (exp[4].Equals("and"))
                            {
                                // With exclude set, "and" gives the negation of both being true.
                                // The result is false only when both the previous and the current
                                // rule pass.
                                if (exclude)
                                {
                                    if (!prevRecord && (passes))
                                        passes = true;
                                    else if (prevRecord && (!passes))
                                        passes = true;
                                    else if (!prevRecord && (!passes))
                                        passes = true;
                                    else if (prevRecord && passes)
                                        passes = false;
                                }
                                else
                                {
                                    // Without exclude this is a plain AND: a false running result
                                    // rejects the row at once and ends the loop, otherwise this
                                    // rule's result stands. For example, A true followed by "and"
                                    // B false gives false, and a further "and" rule then ends the
                                    // loop with false.
                                    if (prevRecord)
                                    {
                                        if (passes)
                                        {
                                            prevRecord = true;
                                        }
                                    }
                                    if (!prevRecord)
                                    {
                                        passes = false;
                                        break;
                                    }
                                }
                            }
                            else if (exp[4].Equals("or"))
                            {

                                // With exclude set, "or" gives true only when neither the running
                                // result nor this rule passes.
                                if (exclude)
                                {
                                    if (!prevRecord && (passes))
                                        passes = false;
                                    else if (prevRecord && (!passes))
                                        passes = false;
                                    else if (!prevRecord && (!passes))
                                        passes = true;
                                    else if (prevRecord && passes)
                                        passes = false;
                                }
                                else
                                {
                                    // Without exclude this is a plain OR. When both results are
                                    // true, the loop ends early with true.
                                    if (prevRecord && !passes)
                                        passes = true;
                                    else if (!prevRecord && passes)
                                        passes = true;
                                    else if (!prevRecord && !passes)
                                        passes = false;
                                    else if (prevRecord && passes)
                                    {
                                        passes = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // With exclude set, the first rule is negated only when it is the only
                        // rule. With several rules, the first result is kept as it is, and
                        // exclusion works through the connector branches instead.
                        if (exclude && ExpressionsWithTokens.Count==1)
                        {
                            prevRecord = !passes;
                            passes = prevRecord;
                        }
                    }
                    prevRecord = passes;
                    ifirstRecord += 1;
                }

            }
          
            return passes;
        }

        /// <summary>
        /// Testing each rule
        /// </summary>
        /// <param name="expTokens"></param>
        /// <returns></returns>
        private bool TestExpression(List<string> expTokens, DataRow row)
        {

            // For string and numeric filters an unrecognised operator gives false. For date
            // filters it leaves this initial true.
            bool passes = true;
            //string
            if (filterType == DataType.String)
            {
                List<string> tokens = expTokens;

                if (tokens[0] == "IS NULL")
                {
                    // IS NULL treats DBNull, null and whitespace-only text as empty. IS NOT NULL
                    // is the exact opposite.
                    passes =(row[ColumnName] == System.DBNull.Value || row[ColumnName] == null || Convert.ToString(row[ColumnName]).Trim().Length == 0);
                    return passes;
                }

                if (tokens[0] == "IS NOT NULL")
                {
                    passes = (row[ColumnName] != System.DBNull.Value && row[ColumnName] != null && Convert.ToString(row[ColumnName]).Trim().Length != 0);
                    return passes;
                }

                passes = false;

                // Every string operator other than the null checks rejects a DBNull cell.
                if (row[ColumnName] == System.DBNull.Value)
                    return passes;

                switch (tokens[0])
                {
                    // These comparisons ignore case by uppercasing both sides. The EXACTLY MATCHES
                    // pair below compares ordinally and is case-sensitive.
                    case "CONTAINS":
                        passes = Convert.ToString(row[ColumnName]).ToUpper().Contains(tokens[1].ToUpper());
                        break;
                    case "DOES NOT CONTAIN":
                        passes = !Convert.ToString(row[ColumnName]).ToUpper().Contains(tokens[1].ToUpper());
                        break;
                    case "STARTS WITH":
                        passes = Convert.ToString(row[ColumnName]).ToUpper().StartsWith(tokens[1].ToUpper());
                        break;
                    case "DOES NOT STARTS WITH":
                        passes = !Convert.ToString(row[ColumnName]).ToUpper().StartsWith(tokens[1].ToUpper());
                        break;
                    case "ENDS WITH":
                        passes = Convert.ToString(row[ColumnName]).ToUpper().EndsWith(tokens[1].ToUpper());
                        break;
                    case "DOES NOT ENDS WITH":
                        passes = !Convert.ToString(row[ColumnName]).ToUpper().EndsWith(tokens[1].ToUpper());
                        break;
                    case "EXACTLY MATCHES":
                        passes = Convert.ToString(row[ColumnName]) == (tokens[1]);
                        break;
                    case "DOES NOT EXACTLY MATCHES":
                        passes = Convert.ToString(row[ColumnName]) != (tokens[1]);
                        break;
                    case "IN":
                        // The quotes are removed from the stored token itself, so later rows see
                        // the stripped text, and repeating the removal changes nothing. Items are
                        // split on commas without trimming, so an item written after a space keeps
                        // that space.
                        expTokens[1] = expTokens[1].Replace("'", "");
                        string[] varsIn = Regex.Split(expTokens[1], ",");
                        var varSubListIn = varsIn.Select(s => s.ToUpper());
                        passes = varSubListIn.Contains(Convert.ToString(row[ColumnName]).ToUpper());
                        break;
                    case "NOT IN":
                        expTokens[1] = expTokens[1].Replace("'", "");
                        string[] varsNin = Regex.Split(expTokens[1], ",");
                        var varSubListNin = varsNin.Select(s => s.ToUpper());
                        passes = !varSubListNin.Contains(Convert.ToString(row[ColumnName]).ToUpper());
                        break;
                }
            }

            //Numeric
            if (filterType == DataType.Numeric)
            {
                List<string> tokens = expTokens;

                if (tokens[1] == "IS NULL")
                {
                    passes = (row[ColumnName] == System.DBNull.Value || row[ColumnName] == null);
                    return passes;
                }

                if (tokens[1] == "IS NOT NULL")
                {
                    passes = (row[ColumnName] != System.DBNull.Value && (row[ColumnName] != null));
                    return passes;
                }

                passes = false;

                if (row[ColumnName] == System.DBNull.Value)
                    return passes;

                Double dVal = Convert.ToDouble(row[ColumnName]);

                switch (tokens[1])
                {
                    // Both bounds are inclusive: 5 passes BETWEEN 1 and 5, and NOT BETWEEN passes
                    // only strictly outside the bounds.
                    case "BETWEEN":
                        Double dMin = Convert.ToDouble(tokens[2]);
                        Double dMax = Convert.ToDouble(tokens[3]);
                        passes = (dVal >= dMin && dVal <= dMax);
                        break;
                    case "NOT BETWEEN":
                        dMin = Convert.ToDouble(tokens[2]);
                        dMax = Convert.ToDouble(tokens[3]);
                        passes = (dVal < dMin || dVal > dMax);
                        break;
                    case "=":
                        Double dVal2 = Convert.ToDouble(tokens[2]);
                        passes = (dVal == dVal2);
                        break;
                    case "!=":
                        Double dVal2NotEquals = Convert.ToDouble(tokens[2]);
                        passes = (dVal != dVal2NotEquals);
                        break;
                    case ">":
                        Double dVal2Greater = Convert.ToDouble(tokens[2]);
                        passes = (dVal > dVal2Greater);
                        break;
                    case ">=":
                        Double dVal2GreaterThan = Convert.ToDouble(tokens[2]);
                        passes = (dVal >= dVal2GreaterThan);
                        break;
                    case "<":
                        Double dVal2Lesser = Convert.ToDouble(tokens[2]);
                        passes = (dVal < dVal2Lesser);
                        break;
                    case "<=":
                        Double dVal2ConditionLesser = Convert.ToDouble(tokens[2]);
                        passes = (dVal <= dVal2ConditionLesser);
                        break;

                    case "IN":
                        // Parentheses are removed and commas become spaces, so "(1, 2,3)" yields
                        // the values 1, 2 and 3.
                        List<double> varsIn = tokens[2]
                            .Replace("(", "")
                            .Replace(")", "")
                            .Replace(",", " ")
                            .Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries)
                            .Select(s => Convert.ToDouble(s)).ToList();
                        passes = varsIn.Contains(dVal);
                        break;

                    case "NOT IN":
                        List<Double> varsNin = tokens[2]
                            .Replace("(", "")
                            .Replace(")", "")
                            .Replace(",", " ")
                            .Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries)
                            .Select(s => Convert.ToDouble(s)).ToList();
                        passes = !varsNin.Contains(dVal);
                        break;
                }

            }

            //Date
            if (filterType == DataType.Date || filterType == DataType.Date)
            {
                List<string> tokens = expTokens;
                // Bounds are parsed with the invariant culture. A failed TryParse sets the bound
                // to DateTime.MinValue, overwriting the DateTime.Now default. Comparisons use the
                // full DateTime, so a cell at 10:30 does not equal a bound given as a bare date.
                switch (tokens[1])
                {
                    case "BETWEEN":
                        DateTime dMin = DateTime.Now;
                        DateTime dMax = DateTime.Now;
                        DateTime dVal = Convert.ToDateTime(row[ColumnName]);
                        DateTime.TryParse(tokens[2], System.Globalization.DateTimeFormatInfo.InvariantInfo, System.Globalization.DateTimeStyles.None, out dMin);
                        DateTime.TryParse(tokens[3], System.Globalization.DateTimeFormatInfo.InvariantInfo, System.Globalization.DateTimeStyles.None, out dMax);
                        passes = (dVal >= dMin && dVal <= dMax);
                        break;
                    case "NOT BETWEEN":
                        dVal = Convert.ToDateTime(row[ColumnName]);
                        DateTime.TryParse(tokens[2], System.Globalization.DateTimeFormatInfo.InvariantInfo, System.Globalization.DateTimeStyles.None, out dMin);
                        DateTime.TryParse(tokens[3], System.Globalization.DateTimeFormatInfo.InvariantInfo, System.Globalization.DateTimeStyles.None, out dMax);
                        passes = (dVal < dMin || dVal > dMax);
                        dMin = Convert.ToDateTime(tokens[2], System.Globalization.DateTimeFormatInfo.InvariantInfo);
                        passes = (dVal < dMin || dVal > dMax);
                        break;
                    case "=":
                        dVal = Convert.ToDateTime(row[ColumnName]);
                        DateTime dVal2 = DateTime.Now;
                        DateTime.TryParse(tokens[2], System.Globalization.DateTimeFormatInfo.InvariantInfo, System.Globalization.DateTimeStyles.None, out dVal2);
                        passes = (dVal == dVal2);
                        break;
                    case "!=":
                        dVal = Convert.ToDateTime(row[ColumnName]);
                        DateTime dVal2NotEquals = DateTime.Now;
                        DateTime.TryParse(tokens[2], System.Globalization.DateTimeFormatInfo.InvariantInfo, System.Globalization.DateTimeStyles.None, out dVal2NotEquals);
                        passes = (dVal != dVal2NotEquals);
                        break;
                    case ">":
                        dVal = Convert.ToDateTime(row[ColumnName]);
                        DateTime dVal2Greater = DateTime.Now;
                        DateTime.TryParse(tokens[2], System.Globalization.DateTimeFormatInfo.InvariantInfo, System.Globalization.DateTimeStyles.None, out dVal2Greater);
                        passes = (dVal > dVal2Greater);
                        break;
                    case ">=":
                        dVal = Convert.ToDateTime(row[ColumnName]);
                        DateTime dVal2GreaterThan = DateTime.Now;
                        DateTime.TryParse(tokens[2], System.Globalization.DateTimeFormatInfo.InvariantInfo, System.Globalization.DateTimeStyles.None, out dVal2GreaterThan);
                        passes = (dVal >= dVal2GreaterThan);
                        break;
                    case "<":
                        dVal = Convert.ToDateTime(row[ColumnName]);
                        DateTime dVal2Lesser = DateTime.Now;
                        DateTime.TryParse(tokens[2], System.Globalization.DateTimeFormatInfo.InvariantInfo, System.Globalization.DateTimeStyles.None, out dVal2Lesser);
                        passes = (dVal < dVal2Lesser);
                        break;
                    case "<=":
                        dVal = Convert.ToDateTime(row[ColumnName]);
                        DateTime dVal2ConditionLesser = DateTime.Now;
                        DateTime.TryParse(tokens[2], System.Globalization.DateTimeFormatInfo.InvariantInfo, System.Globalization.DateTimeStyles.None, out dVal2ConditionLesser);
                        passes = (dVal <= dVal2ConditionLesser);
                        break;

                    // Date IS NULL tests the converted cell for DateTime.MinValue.
                    case "IS NULL":
                        dVal = Convert.ToDateTime(row[ColumnName]);
                        passes = (dVal == DateTime.MinValue);
                        break;
                    case "IS NOT NULL":
                        dVal = Convert.ToDateTime(row[ColumnName]);
                        passes = (dVal != DateTime.MinValue);
                        break;
                    case "IN":
                        dVal = Convert.ToDateTime(row[ColumnName]);
                        // IN splits on commas and converts each item with ToDateTime. Membership
                        // needs an exact DateTime match.
                        var varsIn = tokens[2].Split(',').Select(s => s);
                        List<DateTime> dateListIn = new List<DateTime>();
                        foreach (var fact in varsIn)                            
                        {
                            DateTime i = fact.ToDateTime().Value;
                            dateListIn.Add(i);
                        }

                        passes = dateListIn.Contains(dVal);
                        break;

                    case "NOT IN":
                        dVal = Convert.ToDateTime(row[ColumnName]);
                        var varsNin = tokens[2].Split(',').Select(s => s);
                        List<DateTime> dateListNin = new List<DateTime>();
                        foreach (var fact in varsNin)
                        {
                            DateTime i = fact.ToDateTime().Value;
                            dateListNin.Add(i);
                        }
                        passes = !dateListNin.Contains(dVal);
                        break;
                }

            }

            return passes;
        }

        /// <summary>
        /// Parses string rules such as "or does not starts with 'ab'". A leading AND or OR, in any
        /// case, is stored as written in slot 4. The operator words are uppercased into slot 0 and
        /// the operand goes into slot 1. "All" fills only slot 0.
        /// </summary>
        public List<string> stringExpressionTokens(string exp)
        {
            exp = exp.Trim();
            string[] tokens = new string[5];
            if (exp == "All")
            {
                tokens[0] = exp;
                return tokens.ToList();
            }

            string And_OrRule = string.Empty;
            string[] strArrvalues = exp.Split(' ');
            if (strArrvalues[0].ToUpper() == "AND" || strArrvalues[0].ToUpper() == "OR")
            {
                And_OrRule = exp.Split(' ').ToArray()[0];
                exp = exp.Replace(And_OrRule, "").Trim();
            }
            tokens[4] = And_OrRule;
            // Splitting into at most four parts leaves any further words in the last part, so a
            // multi-word operand stays together.
            string[] vals = exp.Split(new char[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
            vals[0] = vals[0].ToUpper();
            bool doesExpression = false;
            if (vals[0] == "DOES")
            {
                doesExpression = true;
                // Drops the first eight characters, the length of "does not", and splits the rest
                // again. The DOES NOT prefix is added back to the operator below.
                string afterDoesNot = exp.Substring(8).Trim();
                vals = afterDoesNot.Split(new char[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
                vals[0] = vals[0].ToUpper();
            }

            // For example, "starts with 'ab c'" gives STARTS, with, 'ab and c', so slot 0 becomes
            // "STARTS WITH" and slot 1 "'ab c'" before the enclosing quotes are stripped.
            if (vals[0] == "STARTS" || vals[0] == "ENDS" || vals[0] == "EXACTLY")
            {
                if (doesExpression)
                    tokens[0] = "DOES NOT " + vals[0] + " " + vals[1].ToUpper();
                else
                    tokens[0] = vals[0] + " " + vals[1].ToUpper();

                for (int i = 2; i < vals.Length; i++)
                {
                    if (!string.IsNullOrEmpty(vals[i]))
                        tokens[1] = tokens[1]+" " +vals[i];
                }
                tokens[1] = tokens[1].Trim();
            }
            else if (vals[0] == "IS")
            {
                // Any word after IS other than NULL is read as IS NOT NULL.
                if (vals[1].ToUpper() == "NULL")
                    tokens[0] = "IS NULL";
                else
                    tokens[0] = "IS NOT NULL";
            }

            else if (vals[0] == "IN")
            {
                if (doesExpression)
                    tokens[0] = "NOT IN";
                else
                    tokens[0] = "IN";

                for (int i = 1; i < vals.Length; i++)
                {
                    if (!string.IsNullOrEmpty(vals[i]))
                        tokens[1] = tokens[1] + " " + vals[i];
                }
                tokens[1] = tokens[1].Trim();
            }

            else if (vals[0] == "CONTAINS" || vals[0] == "CONTAIN")
            {
                // Only the single word after the operator is kept as the operand. For example,
                // "does not contain x" gives "DOES NOT CONTAIN" with the operand x.
                if (doesExpression)
                    tokens[0] = "DOES NOT " + vals[0];
                else
                    tokens[0] = vals[0];
                tokens[1] = vals[1];
            }


            else if (vals[0] == "NOT")
            {
                if (doesExpression)
                    tokens[0] = vals[0];
                else
                    tokens[0] = vals[0] + " " + vals[1];

                for (int i = 2; i < vals.Length; i++)
                {
                    if (!string.IsNullOrEmpty(vals[i]))
                        tokens[1] = tokens[1] + " " + vals[i];
                }
                tokens[1] = tokens[1].Trim();
            }
            else
            {
                // Any other operator is taken to be the first word, with the next word as its
                // operand.
                tokens[0] = vals[0];
                tokens[1] = vals[1];
            }
            if (tokens[1] != null)
                tokens[1] = tokens[1].stripEnclosingChar("'", "'");

            return tokens.ToList();
        }

        /// <summary>
        /// Parses rules made of a connector, a bracketed column, an operator and operands, so the
        /// text must contain "[" and "]". For example, "and [Amount] between 10 and 20" gives slot
        /// 4 "and", slot 0 "[Amount]", slot 1 "BETWEEN", and slots 2 and 3 "10" and "20".
        /// </summary>
        public List<string> numericExpressionTokens(string exp)
        {
            string[] tokens = new string[5];
            if (exp == "All")
            {
                tokens[0] = exp;
                return tokens.ToList();
            }

            string And_OrRule = string.Empty;
            // The text before the first "[" is the connector, kept in its written case.
            And_OrRule = exp.Substring(0, exp.IndexOf("[")).Trim();
            if (!string.IsNullOrEmpty(And_OrRule))
            {
                exp = exp.Substring(And_OrRule.Length).Trim();
                tokens[4] = And_OrRule;
            }
         
            string ColumnKey = exp.Substring(0, exp.IndexOf("]") + 1).Trim();
            // The "x " prefix shifts the words so that the operator always lands in vals[1]. The
            // rest is uppercased and split into at most four parts.
            string[] vals = ("x " + exp.Substring(exp.IndexOf("]") + 1)).Trim().ToUpper().Split(new char[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
            tokens[0] = ColumnKey;
            // NOT followed by BETWEEN gives NOT BETWEEN. NOT followed by any other word is read as
            // NOT IN.
            if (vals[1] == "NOT")
            {
                if (vals[2] == "BETWEEN")
                    tokens[1] = "NOT BETWEEN";
                else
                    tokens[1] = "NOT IN";
            }
            else if (vals[1] == "IS")
            {
                if (vals[2] == "NULL")
                    tokens[1] = "IS NULL";
                else
                    tokens[1] = "IS NOT NULL";
            }
            else
                tokens[1] = vals[1];


            string tempExp = tokens[0] + " " + tokens[1];
            // The operands are found by cutting the length of the normalised key and operator from
            // the front. This lines up only when single spaces separate the key and the operator's
            // words.
            string operandText = exp.Remove(0, tempExp.Length).Trim();

            if (tokens[1].Contains("BETWEEN"))
            {
                // BETWEEN bounds are split at the first " AND " or " and ". Without either, the
                // whole text becomes the lower bound and the upper bound is empty.
                if (operandText.Contains(" AND "))
                {
                    string[] strVals = operandText.Split(new string[] { " AND " }, 2, StringSplitOptions.None);
                    tokens[2] = strVals[0].Replace("'", "");
                    tokens[3] = strVals[1].Replace("'", "");
                }
                else if (operandText.Contains(" and "))
                {
                    string[] strVals = operandText.Split(new string[] { " and " }, 2, StringSplitOptions.None);
                    tokens[2] = strVals[0].Replace("'", "");
                    tokens[3] = strVals[1].Replace("'", "");
                }
                else
                {
                    tokens[2] = operandText.Replace("'", "");
                    tokens[3] = "";
                }
            }
            else if (tokens[1] == "NOT IN")
            {
                tokens[2] = operandText.Replace("'", "");
                tokens[3] = "";
            }
            else
            {
                // IN and comparison operands keep their parentheses here. TestExpression removes
                // them for IN.
                tokens[2] = operandText.Replace("'", "");
            }

            return tokens.ToList();
        }
    }
}
