/*
 * Substitutes workbook global variables into expression text and SQL text. A variable is a
 * Constant (its stored text), an SQL variable (a query run through the instance's
 * QDSEvaluateMethod delegate, giving a comma-joined list of distinct values), or any other type,
 * which is evaluated as an expression through Parser. The SQL-facing methods quote string values
 * with doubled inner quotes. The expression-facing methods wrap strings in single quotes and dates
 * in # marks before splicing them in. Evaluation nests: an SQL variable's query and an expression
 * variable's text are themselves run through substitution, so one variable's value may reference
 * others.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using Quest.Analytics.Model.Enums;

using Quest.Analytics.Utils;

namespace Quest.Talsaro.IMDDB.Expressions
{
    /*************************************************
     * To evaluate Local and Global Variables as Factors in Column Mapping 
     * Date Created : 05/11/2016
     ************************************************/
    using Quest.Analytics.Model;

    public class GlobalVariableEvaluator
    {
        /*************************************************
        * To evaluate Local and Global Variables as Factors in Column Mapping 
        * Date Created : 05/11/2016
        ************************************************/
        public static string EvaluateGlobalVariablesForSQL(string sOrig,IIMDBInterface imdbInstance)
        {
            string sEval = sOrig;
            // Variables are replaced one at a time in workbook order, so a substituted value that
            // contains a later variable's name is replaced again when that variable's turn comes.
            foreach (GlobalVariable x in imdbInstance.CurentWorkbook.GlobalVariables)
            {
                if (sEval.IndexOf(x.m_varNameInExpression) != -1)
                {
                    //if variable to be replaced is of type stirng and its appended with quotes in query
                    //only eval the variable and replace and not the quotes as its used multiple times
                    if (x.DataType == DataType.String)
                    {
                        // Matches the variable's bracketed name together with any quotes, % or _
                        // around it, such as '%[name]%', so a LIKE pattern is rebuilt as one
                        // quoted literal. m_varName goes into the pattern unescaped.
                        Regex regex = new Regex("['%_]*" + @"\[" + x.m_varName + @"\]" + "[%_']*");
                        foreach (Match m in regex.Matches(sEval))
                        {                           
                            // The value is computed again for every match. For an SQL variable,
                            // that runs its query each time.
                            string sValue = EvaluatedValueForSQLInjection(x, imdbInstance);
                            // Strips the outer quotes that QuoteSqlLiteral added but keeps the
                            // doubled inner ones. Example: O'Brien becomes 'O''Brien' and then
                            // O''Brien.
                            if (sValue.Length >= 2 && sValue.StartsWith("'") && sValue.EndsWith("'"))
                            {
                                sValue = sValue.Substring(1, sValue.Length - 2);
                            }
                            // Quotes are removed from the matched text before the value is
                            // inserted, so the value's doubled quotes survive. With the example
                            // above, '%[name]%' gives %O''Brien%, which the next line wraps as
                            // '%O''Brien%'.
                            string sReplace = m.Groups[0].Value.Replace("'", "").Replace(x.m_varNameInExpression, sValue);
                            // Replace changes every copy of the matched text. A later identical
                            // match then finds nothing and changes nothing. The matches were
                            // collected from the earlier, immutable string, so they stay valid
                            // while sEval changes.
                            sEval = sEval.Replace(m.Groups[0].Value, "'" + sReplace + "'");
                        }
                    }
                    else
                    {
                        // Non-string variables are inserted as they are. For an SQL variable this
                        // is a comma list such as 1,2,3, which fits an IN clause.
                        sEval = sEval.Replace(x.m_varNameInExpression, EvaluatedValueForSQLInjection(x, imdbInstance));
                    }
                }
            }
            return sEval;
        }
        /// <summary>
        /// Plain substitution with no SQL quoting of its own. Each found variable becomes the
        /// ToString of the object-returning EvaluatedValue overload.
        /// </summary>
        public static string EvaluatedValue(string sOrig, IIMDBInterface imdbInstance)
        {
            string sEval = sOrig;
            foreach (GlobalVariable x in imdbInstance.CurentWorkbook.GlobalVariables)
            {
                if (sEval.IndexOf(x.m_varNameInExpression) != -1)
                {
                    sEval = sEval.Replace(x.m_varNameInExpression, GlobalVariableEvaluator.EvaluatedValue(x, imdbInstance).ToString());
                }
            }
            return sEval;
        }
        /// This method is used in Join case, when GV evaluated it should be in proper format so that query will not error
        private static string EvaluatedValueForSQLInjection(GlobalVariable x, IIMDBInterface imdbInstance)
        {
            // The delegate may be null. In that case SQL variables evaluate to an empty string.
            var QDSEvaluateMethod = imdbInstance.QDSEvaluateMethod;

            if (x.m_varType == "Constant")
            {
                string sValue = x.m_varValue;

                // Whether to quote is decided from the text of the value, not from the variable's
                // declared DataType.
                DataType dt = ValueType.ValueTypeInfo(sValue);
                if (dt == DataType.String)
                {
                    sValue = QuoteSqlLiteral(sValue);
                }

                return sValue;
            }
            else if (x.m_varType == "SQL")
            {
                IEnumerable<string> sEvalvalues = null;

                if (QDSEvaluateMethod != null)
                {
                    sEvalvalues = QDSEvaluateMethod(x.m_varValue);
                }

                if (sEvalvalues == null)
                {
                    return string.Empty;
                }

                // Keeps the first occurrence of each formatted value, in row order. For example,
                // rows a, b, a give 'a','b'.
                List<string> sDistinctvalues = new List<string>();
                string tempSqlGVValue;
                foreach (string sSqlGVValue in sEvalvalues)
                {
                    DataType valuetype = ValueType.ValueTypeInfo(sSqlGVValue);
                    if (valuetype == DataType.String)
                    {
                        tempSqlGVValue = QuoteSqlLiteral(sSqlGVValue);
                    }
                    else
                    {
                        tempSqlGVValue = sSqlGVValue;
                    }

                    if (sDistinctvalues.IndexOf(tempSqlGVValue) == -1)
                    {
                        sDistinctvalues.Add(tempSqlGVValue);
                    }
                }

                return string.Join(",", sDistinctvalues.ToArray());
            }

            // Any other variable type is evaluated as an expression, and its result is turned into
            // text.
            return Evaluate(x.m_varValue, imdbInstance).ToString();
        }

        private static string QuoteSqlLiteral(string value)
        {
            // A null value becomes ''. Every embedded quote is doubled, so It's becomes 'It''s'.
            return "'" + (value ?? string.Empty).Replace("'", "''") + "'";
        }

        /// <summary>
        /// Unlike EvaluatedValueForSQLInjection, this substitutes variables inside an SQL
        /// variable's query before running it. String results are wrapped in quotes here without
        /// doubling embedded quotes.
        /// </summary>
        public static object EvaluatedValue(GlobalVariable x, IIMDBInterface imdbInstance)
        {
            if (x.m_varType == "Constant")
            {
                return x.m_varValue;
            }
            else if (x.m_varType == "SQL")
            {
                var QDSEvaluateMethod = imdbInstance.QDSEvaluateMethod;
                string varsql = EvaluateGlobalVariablesForSQL(x.m_varValue, imdbInstance);
                IEnumerable<string> sEvalvalues = null;
                if (QDSEvaluateMethod != null)
                {
                    sEvalvalues = QDSEvaluateMethod(varsql);
                }

                if (sEvalvalues == null)
                {
                    return string.Empty;
                }

                List<string> sDistinctvalues = new List<string>();
                string tempSqlGVValue = "";
                foreach (string sSqlGVValue in sEvalvalues)
                {
                    DataType valuetype = ValueType.ValueTypeInfo(sSqlGVValue);
                    if (valuetype == DataType.String)
                    {
                        tempSqlGVValue = "'" + sSqlGVValue + "'";
                    }
                    else
                    {
                        tempSqlGVValue = sSqlGVValue;
                    }

                    if (sDistinctvalues.IndexOf(tempSqlGVValue) == -1)
                    {
                        sDistinctvalues.Add(tempSqlGVValue);
                    }
                }

                return string.Join(",", sDistinctvalues.ToArray());
            }
            // Returns the parser's object as is. For an expression variable, the result is not
            // necessarily a string.
            return Evaluate(x.m_varValue, imdbInstance);
        }
        /// <summary>
        /// Works out the variable's effective type from its evaluated value and, as a side effect,
        /// sets isMultiValued. That flag is true only for a comma list that looks like separate
        /// values.
        /// </summary>
        public static DataType EvaluatedValueDataType(GlobalVariable v, IIMDBInterface imdbInstance)
        {
            DataType finalDataType = DataType.String;
            // The cast assumes the evaluated value is a string.
            string sEvalResult = (string)GlobalVariableEvaluator.EvaluatedValue(v, imdbInstance);

            if (sEvalResult.Contains(","))
            {
                v.isMultiValued = true;

                string[] values = sEvalResult.Split(',');
                int i = 0;
                // The first element's detected type becomes the candidate. Any later element of
                // another type forces String.
                foreach (var val in values)
                {
                    DataType dt = ValueType.ValueTypeInfo(val);
                    if (i == 0)
                    {
                        finalDataType = dt;                        
                    }
                    if (dt != finalDataType)
                    {
                        finalDataType = DataType.String;
                    }
                    i++;
                }
                if (finalDataType == DataType.String)
                {
                    //check if all values inside IN clause are within quotes
                    Match match = Regex.Match(sEvalResult, "['.][\\s]*[,.]", RegexOptions.IgnoreCase);
                    if (match.Success)
                    {
                        v.isMultiValued = true;
                    }
                    else
                        v.isMultiValued = false;

                }
            }
            else
            {
                v.isMultiValued = false;
                // Evaluates the variable a second time. On this path, an SQL variable's query runs
                // again.
                finalDataType = ValueType.ValueTypeInfo((string)GlobalVariableEvaluator.EvaluatedValue(v, imdbInstance));
            }

            return finalDataType;
        }

        public static string DetectAndEvaluateValueForColumnMapping(string expression, IEnumerable<GlobalVariable> allGlobalVariables, bool addhash = false)
        {
            string result = expression;

            // The lazy prefix makes each match consume text up to and including one [@...] token.
            // Group 1 is that token with its brackets.
            string pattern = ".*?(" +
                                Regex.Escape("[") +
                                    "@[^" +
                                        Regex.Escape("[") +
                                        "]*" +
                                       Regex.Escape("]") +
                                ").*?";

            MatchCollection collection = Regex.Matches(expression, pattern);

            for (int i = 0; i < collection.Count; i++)
            {
                string strMatch = collection[i].Groups[0].Value;
                string strVariable = collection[i].Groups[1].Value;

                string strVarValue = allGlobalVariables.GetValueByVariable(strVariable);
                DataType dataType = DataType.Unknown;
                // The looked-up value is passed through AddQuotes, and the data type it reports is
                // not used here.
                strVarValue = strVarValue.AddQuotes(false, ref dataType).ToString();


                // Replaces every occurrence of the token. A repeated token is fully handled on its
                // first match, so its later matches do nothing.
                expression = expression.Replace(strVariable, strVarValue);
            }

            result = expression;
            // do not add hash for global variables or just specify a variable itself 

            if (addhash)
            {
                DataType dataType = DataType.Unknown;
                result = expression.AddQuotes(false, ref dataType).ToString();

                //only numbers and booleans
                if (dataType != DataType.Decimal && dataType != DataType.Boolean)
                {
                    result = expression;
                }
            }



            return result;
        }
        /// <summary>
        /// This method evaluates the expression for global/local variables 
        /// Date Created : 05/11/2016
        /// </summary>
        public static object Evaluate(string expression,  IIMDBInterface imdbInstance)
        {
            expression = expression.ConvertIfConstant();
            expression = SubstituteVariables(expression, imdbInstance);
            return Parser.GetSampleValue(expression,imdbInstance);
        }
        
        public static string SubstituteVariables(string expression, IIMDBInterface imdbInstance)
        {
            IEnumerable<DataSetFact>  facts = imdbInstance.CurentWorkbook.DataSheet.DataSets.Keys;
            IEnumerable<GlobalVariable> variables = imdbInstance.CurentWorkbook.GlobalVariables;
            int index = 0;
            StringBuilder varName = new StringBuilder();
            bool started = false;
            List<string> varList = new List<string>();

            // Collects variable names from [@...] tokens. ']' closes a name before the append
            // step, and '[' opens one after it, so the brackets are never captured. The '@' is
            // appended as the first character, so [@Rate]*2 yields @Rate.
            foreach (char ch in expression)
            {
                if (ch == ']' & started)
                {
                    started = false;
                    varList.Add(varName.ToString());
                    varName.Remove(0, varName.Length);
                }
                if (started)
                    varName.Append(ch);

                if (ch == '[' && expression.ElementAt(index + 1) == '@')
                {
                    started = true;
                }

                index += 1;
            }

            // A name that appears twice is evaluated twice, but the second replacement finds
            // nothing left to replace.
            foreach (string varStr in varList)
            {
                GlobalVariable gloabalvariable = variables.FindItemByName(varStr);
                //If global variable is not found then we should raise exception.
                if (gloabalvariable == null)
                    throw new Exception(string.Format("Global variable named {0} doesn't exists.", varStr));

                foreach (DataSetFact fact in facts)
                {
                    MirandaList<FactColumn> referencedFactColumns = fact.GetReferencedFactColumnsByExpression(expression);

                    // Only the first referenced fact column's type is compared.
                    if (referencedFactColumns.Count > 0 && referencedFactColumns[0].DataType != gloabalvariable.DataType) 
                    {
                        //We calculate gv to just show its value and not to set. While Calculation we have same expression in mapping.
                        //So, we need to skip throwing exception for calculate case.
                        if (expression == gloabalvariable.m_varNameInExpression)
                            throw new Exception(string.Format("Global variable {0}'s dataType mismatch with expression. It should be of type {1}.", varStr, referencedFactColumns[0].DataType));
                    }
                }
                object val = GlobalVariableEvaluator.EvaluatedValue(gloabalvariable, imdbInstance);

                // Only these three variable types get type-specific formatting. Values of any
                // other variable type are inserted as their plain text.
                if (gloabalvariable.m_varType == "Constant" || gloabalvariable.m_varType == "Expression" || gloabalvariable.m_varType == "SQL")
                {
                    switch (gloabalvariable.DataType)
                    {
                        case DataType.String:
                            // SQL lists of string values already start with a quote, so they are
                            // left as they are.
                            if (!val.ToString().StartsWith("'"))
                            {
                                val = "'" + val + "'";
                            }
                            break;
                        case DataType.Date:
                            //In case of constant and sql based variables, if expression evaluates multiple values, split each values which are
                            // & and replace these with # & values with '.
                            DateTime dt;

                            // In a comma list, each item that parses as a date is rewritten in
                            // en-US form. Every item, parsed or not, is wrapped in # marks.
                            if (val.ToString().Contains(","))
                            {
                                string[] date = val.ToString().Split(',');
                                string replaceValue = string.Empty;
                                foreach (string item in date)
                                {
                                    replaceValue = item;
                                    if (DateTime.TryParse(item, out dt))
                                    {
                                        replaceValue = dt.ToString(System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                    }

                                    val = val.ToString().Replace(item, "#" + replaceValue + "#");
                                }
                            }
                            else
                            {
                                if (DateTime.TryParse(val.ToString(), out dt))
                                {
                                    val = dt.ToString(System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                }
                                // A single value gets # marks even when it does not parse as a
                                // date.
                                val = "#" + val + "#";
                            }
                            break;
                    }
                }
                
                // Only the brackets are escaped. The name, including its @, is used as regex text,
                // and every occurrence of the token is replaced by the formatted value.
                string map_match_control_regex =
                            Regex.Escape("[") +
                            varStr +
                            Regex.Escape("]");
                expression = Regex.Replace(expression, map_match_control_regex, val.ToString());
            }
            return expression;
        }
    }
}
