/*
 * Applies a validation step's value rules and duplicate-row rules to DataRows. It decides per row
 * whether the row is collected, and can also log the row to a CSV file or rewrite one of its
 * columns. All rule evaluation shares one static ExpressionEvaluator built by
 * CreateExpressionEvaluator, so that method must run before any column rule is applied. A row is
 * tested in one of two ways: most operators become an Iif-style expression string evaluated
 * against the row's DataRowView, while operators containing "between" have their source, minimum
 * and maximum evaluated separately and compared in code. GetAllLogFilesStreamWriters opens one
 * writer per log path, and the apply methods look writers up by that same path.
 */
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using Quest.Talsaro.IMDDB.Expressions;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Quest.Talsaro.IMDDB.OperationManager
{
    public static class ValidationStepExpressionManager
    {
        /// <summary>
        /// Null until CreateExpressionEvaluator runs. Every evaluation first calls SetExpression on
        /// it and then evaluates, so the current expression is state shared by all callers of this
        /// class.
        /// </summary>
        private static ExpressionEvaluator expEvl;

        public static void CreateExpressionEvaluator(DataSetFact DSF, IMDDBInterface IMDDB)
        {
            // Calling this again replaces the evaluator, so later rules see the new dataset and
            // IMDDB interface.
            expEvl = new ExpressionEvaluator(ExpressionContext.IMDDB);
            expEvl.Dataset = DSF;
            expEvl.IMDDB = IMDDB;
        }

        //if column validation rule to new value is equal to expression then evaluate exp and set that new value in that column
        private static object GetNewValueToUpdate(ValueRule rule, DataRow inputRow)
        {
            // The raw NewValue text is the default and is returned unchanged when it is neither an
            // expression nor a date type, for example a plain string or number.
            object newValue = rule.NewValue;
            if (ContainsExpression(rule.NewValue, rule.NewValueExprType) ||
                rule.NewValueExprType == DataType.Date || rule.NewValueExprType == DataType.Date)
            {
                string updatedValue = rule.NewValue;
                // A plain date literal is wrapped before evaluation, e.g. 2020-01-31 becomes
                // #2020-01-31#, so the evaluator reads it as a date. Text already recognised as an
                // expression, such as Today()-1, is passed through as written.
                if (!ContainsExpression(rule.NewValue, rule.NewValueExprType))
                {
                    updatedValue = GetValidStringForExpressionEvaluator(rule.NewValue, rule.NewValueExprType);
                }
                try
                {
                    // The view row is picked by the row's position in Rows, so it matches inputRow
                    // only while the default view keeps the same order as the Rows collection.
                    DataRowView drv = inputRow.Table.DefaultView[inputRow.Table.Rows.IndexOf(inputRow)];

                    //evaluate expression by passing identifired filepath and column name to the expression
                    expEvl.SetExpression(updatedValue, expEvl.IMDDB);

                    //evalate validation rule's new value expression
                    newValue = expEvl.EvaluateExpressionRow(updatedValue, drv);
                }
                catch (Exception ex)
                {
                    // Date arithmetic that overflows is detected by the exception message and
                    // replaced with the null value of the rule's source type. Any other error
                    // propagates to the caller.
                    if (ex.Message.Contains("The added or subtracted value results in an un-representable DateTime"))
                    {
                        newValue = rule.SourceExprType.NullValue();
                    }
                    else
                    {
                        throw ex;
                    }
                }
            }
            return newValue;
        }

        //evalate whether respective row value is fit into defined vaildate rule or not 
        private static bool IsCurrentRowFitIntoCondition(ValueRule rule, DataRow inputRow)
        {
            // set the default view for the table, so that expression evaluate the row from default view 
            DataRowView drv = inputRow.Table.DefaultView[inputRow.Table.Rows.IndexOf(inputRow)];
            object evalutatedResult = null;
            // Only operator names containing "between" skip expression building; "between" and
            // "not between" both take the else branch and are compared in IsValidRule.
            if (!rule.Operator.Contains("between"))
            {
                // For example, operator ">" with source [Amount], value 100 and a numeric type
                // gives "Iif([Amount] > 100 , True, False)", which is then evaluated for this
                // single row.
                string expressionText = GetValidExpression(rule.Operator, rule.SourceColumnExpression, rule.SourceValue, rule.MinValue, rule.MaxValue, rule.SourceExprType);
                expEvl.SetExpression(expressionText, expEvl.IMDDB);
                //evaluate column validation rule expression for single row
                evalutatedResult = expEvl.EvaluateExpressionRow(expressionText, drv);
            }
            else
            {
                // The source expression is evaluated on its own, so a range test can compare its
                // value against bounds that may themselves be per-row expressions.
                expEvl.SetExpression(rule.SourceColumnExpression, expEvl.IMDDB);
                object SourceValue;
                try
                {
                    SourceValue = expEvl.EvaluateExpressionRow(rule.SourceColumnExpression, drv);
                }
                catch (Exception ex)
                {
                    if (ex.Message.Contains("The added or subtracted value results in an un-representable DateTime"))
                    {
                        SourceValue = rule.SourceExprType.NullValue();
                    }
                    else
                    {
                        throw ex;
                    }
                }
                object MinValue = null;
                object MaxValue = null;
                // Literal bounds are formatted here for the case where they contain no expression,
                // e.g. 2020-01-01 for a date type becomes #2020-01-01#. GetValidDateTimeData later
                // strips the # again before parsing.
                string minimumValue = GetValidStringForExpressionEvaluator(rule.MinValue, rule.SourceExprType);
                string maximumValue = GetValidStringForExpressionEvaluator(rule.MaxValue, rule.SourceExprType);
                // An expression bound is evaluated against the same row, and its result is then
                // reformatted as a literal so that it takes the same form as a literal bound.
                if (ContainsExpression(rule.MinValue, rule.SourceExprType))
                {
                    try
                    {
                        expEvl.SetExpression(rule.MinValue, expEvl.IMDDB);
                        MinValue = expEvl.EvaluateExpressionRow(rule.MinValue, drv);
                        MinValue = GetValidStringForExpressionEvaluator(Convert.ToString(MinValue), rule.SourceExprType);
                    }
                    catch (Exception ex)
                    {
                        if (ex.Message.Contains("The added or subtracted value results in an un-representable DateTime"))
                        {
                            MinValue = rule.SourceExprType.NullValue();
                        }
                        else
                        {
                            throw ex;
                        }
                    }

                }
                else
                {
                    MinValue = minimumValue;
                }

                if (ContainsExpression(rule.MaxValue, rule.SourceExprType))
                {
                    try
                    {
                        expEvl.SetExpression(rule.MaxValue, expEvl.IMDDB);
                        MaxValue = expEvl.EvaluateExpressionRow(rule.MaxValue, drv);
                        MaxValue = GetValidStringForExpressionEvaluator(Convert.ToString(MaxValue), rule.SourceExprType);
                    }
                    catch (Exception ex)
                    {
                        if (ex.Message.Contains("The added or subtracted value results in an un-representable DateTime"))
                        {
                            MaxValue = rule.SourceExprType.NullValue();
                        }
                        else
                        {
                            throw ex;
                        }
                    }

                }
                else
                {
                    MaxValue = maximumValue;
                }

                // The compare value is passed as an empty string because the between operators use
                // only the source and the two bounds.
                evalutatedResult = IsValidRule(rule.Operator, SourceValue, "", MinValue, MaxValue, rule.SourceExprType);
            }
            // When the result cannot be parsed as a boolean, TryParse overwrites the initial true
            // with false, so a null or non-boolean result means the row does not fit the rule.
            bool evalutatedBoolResult = true;
            bool.TryParse(Convert.ToString(evalutatedResult), out evalutatedBoolResult);

            return evalutatedBoolResult;
        }

        //return how expression look like based on operator and values of given expressions 
        private static string GetValidExpression(string Operator, string sourcExp, string valueExp, string minExp, string maxExp, DataType sourceExpDataType)
        {
            // All three values are formatted for the source type before being placed into a
            // template. For a string type, an empty value becomes '' so the template still
            // produces a complete expression.
            string expressionText = "";
            valueExp = GetValidStringForExpressionEvaluator(valueExp, sourceExpDataType);
            minExp = GetValidStringForExpressionEvaluator(minExp, sourceExpDataType);
            maxExp = GetValidStringForExpressionEvaluator(maxExp, sourceExpDataType);
            // Operator names are matched exactly and case-sensitively. Any name not listed, such
            // as "!=" or ">=", falls through to the default template.
            switch (Operator)
            {
                case ("between"):
                    expressionText = string.Format("Iif(({0} >= {1} AND {0} <= {2}), True, False)", sourcExp, minExp, maxExp);
                    break;
                case ("not between"):
                    expressionText = string.Format("Iif(({0} < {1} AND {0} > {2}), True, False)", sourcExp, minExp, maxExp);
                    break;
                // IN and NOT IN share this template. The value text is inserted as the list inside
                // the parentheses, so for strings it should already start with a quote, e.g.
                // 'A','B'. Without the leading quote, the whole text is wrapped as one literal.
                case ("IN"):
                case ("NOT IN"):
                    expressionText = string.Format("{0} In ({1})", sourcExp, valueExp);
                    break;
                case ("contains"):
                    expressionText = string.Format("Contains({0},{1})", sourcExp, valueExp);
                    break;
                case ("does not contain"):
                    // Negation is done by comparing the Contains result with 'False' inside an
                    // Iif, so the expression still yields True or False.
                    expressionText = string.Format("Iif(Contains({0},{1}) = 'False', True, False)", sourcExp, valueExp);
                    break;
                case ("starts with"):
                    expressionText = string.Format("StartsWith({0},{1})", sourcExp, valueExp);
                    break;
                case ("ends with"):
                    expressionText = string.Format("EndsWith({0},{1})", sourcExp, valueExp);
                    break;
                // "Null" is defined per type: a date equal to DateTime.MinValue written as a #
                // literal, a numeric value of 0, or otherwise an empty string via IsNullOrEmpty.
                // IsValidRule applies the same meanings.
                case ("is null"):
                    if (sourceExpDataType == DataType.Date || sourceExpDataType == DataType.Date)
                    {
                        expressionText = string.Format("Iif({0} = #" + DateTime.MinValue.ToString() + "# , True, False)", sourcExp);
                    }
                    else if (sourceExpDataType == DataType.Numeric)
                    {
                        expressionText = string.Format("Iif({0} = 0, True, False)", sourcExp);
                    }
                    else
                        expressionText = string.Format("IsNullOrEmpty({0})", sourcExp);
                    break;
                case ("is not null"):
                    if (sourceExpDataType == DataType.Date || sourceExpDataType == DataType.Date)
                    {
                        expressionText = string.Format("Iif({0} = #" + DateTime.MinValue.ToString() + "# , False, True)", sourcExp);
                    }
                    else if (sourceExpDataType == DataType.Numeric)
                    {
                        expressionText = string.Format("Iif({0} = 0, False, True)", sourcExp);
                    }
                    else
                        expressionText = string.Format("Iif(IsNullOrEmpty({0}) = 'False', True, False)", sourcExp);
                    break;
                default:
                    // The operator text is inserted verbatim between source and value. For
                    // example, "<=" with [Qty] and 5 gives "Iif([Qty] <= 5 , True, False)".
                    expressionText = string.Format("Iif({0} {1} {2} , True, False)", sourcExp, Operator, valueExp);
                    break;

            }

            // NOT IN is built as an IN test and then inverted here, e.g. "Iif([Code] In ('A'),
            // False, True)". IN is wrapped in the same way so that both yield True or False.
            if (Operator == "NOT IN")
            {
                expressionText = string.Format("Iif({0}, False, True)", expressionText);
            }
            else if (Operator == "IN")
            {
                expressionText = string.Format("Iif({0}, True, False)", expressionText);
            }
            return expressionText;
        }

        //updage the updated value string with valid format if source data type is string and value expr doesn't have any expression
        private static string GetValidStringForExpressionEvaluator(string ValueExp, DataType sourceExpDataType)
        {
            // Non-empty values are quoted for string types and marked with # for date types. An
            // empty value is turned into '' only for string types; for all other types it is
            // returned empty.
            if (ValueExp != "")
            {
                if (sourceExpDataType == DataType.String)
                {
                    // A value is quoted only when it has no leading quote and no expression, so
                    // ABC becomes 'ABC' while 'ABC' and Upper([Name]) stay as given.
                    if (!ValueExp.StartsWith("'") && !ContainsExpression(ValueExp, sourceExpDataType))
                    {
                        ValueExp = "'" + ValueExp + "'";
                    }
                }
                else if (sourceExpDataType == DataType.Date || sourceExpDataType == DataType.Date)
                {
                    if (!ContainsExpression(ValueExp, sourceExpDataType))
                    {
                        // For a comma-separated date list, each element is converted on its own,
                        // e.g. 2020-01-01,'2020-02-01' becomes #2020-01-01#,#2020-02-01#. Replace
                        // changes every occurrence of an element's text in the whole string.
                        if (ValueExp.Contains(","))
                        {
                            string[] values = ValueExp.Split(',');
                            foreach (string val in values)
                            {
                                if (val.StartsWith("'"))
                                {
                                    ValueExp = ValueExp.Replace(val, val.Replace("'", "#"));
                                }
                                else if (!val.StartsWith("#"))
                                {
                                    ValueExp = ValueExp.Replace(val, "#" + val + "#");
                                }
                            }
                        }
                        else if (ValueExp.StartsWith("'"))
                        {
                            // Single quotes around one date are swapped for #, so '2020-01-31'
                            // becomes #2020-01-31#.
                            ValueExp = ValueExp.Replace("'", "#");
                        }
                        else if (!ValueExp.StartsWith("#"))
                        {
                            ValueExp = "#" + ValueExp + "#";
                        }
                    }
                }
            }
            else
            {
                if (sourceExpDataType == DataType.String)
                {
                    ValueExp = "''";
                }
            }
            return ValueExp;
        }

        //evaluate whether it satisfies the operator condition or not
        private static bool IsValidRule(string Operator, object sourceValue, object compareValue, object minValue, object maxValue, DataType sourceDataType)
        {
            // Starts false, so any operator not handled below, or any type a case does not cover,
            // reports the row as not matching.
            bool isValid = false;
            // Values are converted only for date and numeric types. For every other type these
            // typed copies stay at MinValue and 0, and the string cases use the raw objects
            // instead.
            DateTime srcValue = DateTime.MinValue, compareVal = DateTime.MinValue, minVal = DateTime.MinValue, maxVal = DateTime.MinValue;
            double doubleSrcValue = 0.0, doubleCompareVal = 0.0, doubleMinVal = 0.0, doubleMaxVal = 0.0;
            if (sourceDataType == DataType.Date || sourceDataType == DataType.Date)
            {
                srcValue = GetValidDateTimeData(sourceValue);
                compareVal = GetValidDateTimeData(compareValue);
                minVal = GetValidDateTimeData(minValue);
                maxVal = GetValidDateTimeData(maxValue);
            }
            else if(sourceDataType == DataType.Numeric)
            {
                doubleSrcValue = GetValidDoubleData(sourceValue);
                doubleCompareVal = GetValidDoubleData(compareValue);
                doubleMinVal = GetValidDoubleData(minValue);
                doubleMaxVal = GetValidDoubleData(maxValue);
            }
            switch (Operator)
            {
                // Both bounds are inclusive, so 5 between 1 and 5 is true.
                case ("between"):
                    if (sourceDataType == DataType.Date || sourceDataType == DataType.Date)
                    {
                        isValid = srcValue >= minVal && srcValue <= maxVal;
                    }
                    else if(sourceDataType == DataType.Numeric)
                    {
                        isValid = doubleSrcValue >= doubleMinVal && doubleSrcValue <= doubleMaxVal;
                    }
                    break;
                // Both sides are strict, so 5 not between 1 and 5 is false, while 0 or 6 is true.
                case ("not between"):
                    if (sourceDataType == DataType.Date || sourceDataType == DataType.Date)
                    {
                        isValid = srcValue < minVal || srcValue > maxVal;
                    }
                    else if(sourceDataType == DataType.Numeric)
                    {
                        isValid = doubleSrcValue < doubleMinVal || doubleSrcValue > doubleMaxVal;
                    }
                    break;
                case ("="):
                    if (sourceDataType == DataType.Date || sourceDataType == DataType.Date)
                    {
                        isValid = srcValue == compareVal;
                    }
                    else if(sourceDataType == DataType.Numeric)
                    {
                        isValid = doubleSrcValue == doubleCompareVal;
                    }
                    else
                        isValid = sourceValue == compareValue;
                    break;
                case ("!="):
                    if (sourceDataType == DataType.Date || sourceDataType == DataType.Date)
                    {
                        isValid = srcValue != compareVal;
                    }
                    else if(sourceDataType == DataType.Numeric)
                    {
                        isValid = doubleSrcValue != doubleCompareVal;
                    }
                    else
                        isValid = sourceValue != compareValue;
                    break;
                // The ordering operators are defined only for date and numeric types. For any
                // other type, isValid keeps its false default.
                case ("<"):
                    if (sourceDataType == DataType.Date || sourceDataType == DataType.Date)
                    {
                        isValid = srcValue < compareVal;
                    }
                    else if(sourceDataType == DataType.Numeric)
                    {
                        isValid = doubleSrcValue < doubleCompareVal;
                    }
                    break;
                case (">"):
                    if (sourceDataType == DataType.Date || sourceDataType == DataType.Date)
                    {
                        isValid = srcValue > compareVal;
                    }
                    else if(sourceDataType == DataType.Numeric)
                    {
                        isValid = doubleSrcValue > doubleCompareVal;
                    }
                    break;
                case ("<="):
                    if (sourceDataType == DataType.Date || sourceDataType == DataType.Date)
                    {
                        isValid = srcValue <= compareVal;
                    }
                    else if(sourceDataType == DataType.Numeric)
                    {
                        isValid = doubleSrcValue <= doubleCompareVal;
                    }
                    break;
                case (">="):
                    if (sourceDataType == DataType.Date || sourceDataType == DataType.Date)
                    {
                        isValid = srcValue >= compareVal;
                    }
                    else if(sourceDataType == DataType.Numeric)
                    {
                        isValid = doubleSrcValue >= doubleCompareVal;
                    }
                    break;
                // The string cases compare text forms. Convert.ToString turns null into an empty
                // string, so a null value contains and starts with an empty compare value.
                case ("contains"):
                    isValid = Convert.ToString(sourceValue).Contains(Convert.ToString(compareValue));
                    break;
                case ("does not contain"):
                    isValid = !Convert.ToString(sourceValue).Contains(Convert.ToString(compareValue));
                    break;
                case ("starts with"):
                    isValid = Convert.ToString(sourceValue).StartsWith(Convert.ToString(compareValue));
                    break;
                case ("ends with"):
                    isValid = Convert.ToString(sourceValue).EndsWith(Convert.ToString(compareValue));
                    break;
                // A value that fails to parse has already become MinValue or 0 above, so
                // unparsable dates and numbers count as null here.
                case ("is null"):
                    if (sourceDataType == DataType.Date || sourceDataType == DataType.Date)
                    {
                        isValid = srcValue == DateTime.MinValue;
                    }
                    else if(sourceDataType == DataType.Numeric)
                    {
                        isValid = doubleSrcValue == 0.0;
                    }
                    else
                        isValid = string.IsNullOrEmpty(Convert.ToString(sourceValue));
                    break;
                case ("is not null"):
                    if (sourceDataType == DataType.Date || sourceDataType == DataType.Date)
                    {
                        isValid = srcValue != DateTime.MinValue;
                    }
                    else if(sourceDataType == DataType.Numeric)
                    {
                        isValid = doubleSrcValue != 0.0;
                    }
                    else
                        isValid = !string.IsNullOrEmpty(Convert.ToString(sourceValue));
                    break;

            }
            return isValid;
        }

        /// <summary>
        /// Null, empty or unparsable input yields 0, so for example "abc" compares equal to 0 and
        /// counts as null for numeric rules. Parsing follows the current culture.
        /// </summary>
        private static double GetValidDoubleData(object sourceValue)
        {
            double outputDoubleData = 0.0;
            double.TryParse(Convert.ToString(sourceValue), out outputDoubleData);
            return outputDoubleData;
        }
        //take any date string value and return only valid value which can be cast to datetime
        private static DateTime GetValidDateTimeData(object sourceValue)
        {
            // Strips # and then single quotes from both ends, so #2020-01-31# and '2020-01-31'
            // both parse as the same date. Unparsable text leaves DateTime.MinValue, which the
            // rules treat as null.
            sourceValue = Convert.ToString(sourceValue).Trim('#').Trim('\'');
            DateTime OutputDate = DateTime.MinValue;
            DateTime.TryParse(Convert.ToString(sourceValue), out OutputDate);
            return OutputDate;
        }

        /// <summary>
        /// The return value is true for a row that does not fit the condition. For a fitting row it
        /// depends on the action: CollectRow and CollectRowAndUpdateColumn return false, and the
        /// other actions return true. Column updates change the passed row in place.
        /// </summary>
        public static bool ApplyColumnValidationRule(ValueRule validateRule, ref DataRow sourceDataRow, Dictionary<string, StreamWriter> logFileStreamWriters, List<string> dateFormats)
        {
            bool collectRow = true;
            if (IsCurrentRowFitIntoCondition(validateRule, sourceDataRow))
            {
                // CollectRow only changes the return value; it neither logs the row nor updates a
                // column.
                if (validateRule.validateAction == ValueRule.ValidateAction.CollectRow)
                {
                    collectRow = false;
                }
                else if (validateRule.validateAction == ValueRule.ValidateAction.PassRow)
                {
                    collectRow = true;
                    // The writer is looked up by the rule's log path. The dictionary indexer
                    // throws KeyNotFoundException when no writer was opened for it, and
                    // GetAllLogFilesStreamWriters opens writers only for rules with a non-empty
                    // path.
                    CsvFile.CsvFileWriter((sourceDataRow), logFileStreamWriters[validateRule.LogFilePath]);
                }
                else if (validateRule.validateAction == ValueRule.ValidateAction.CollectRowAndUpdateColumn)
                {
                    // This action logs the row and returns false; this branch leaves the row's
                    // columns unchanged.
                    CsvFile.CsvFileWriter((sourceDataRow), logFileStreamWriters[validateRule.LogFilePath]);
                    collectRow = false;
                }
                else if (validateRule.validateAction == ValueRule.ValidateAction.PassRowAndUpdateColumn)
                {
                    collectRow = true;
                    object newValue = GetNewValueToUpdate(validateRule, sourceDataRow);
                    // Date targets are parsed with GetValidDateTimeData, so a value that cannot be
                    // parsed is stored as DateTime.MinValue. Other types are converted by
                    // ValidateData using the supplied date formats.
                    sourceDataRow[validateRule.ColumnToUpdate] = validateRule.NewValueExprType == DataType.Date || validateRule.NewValueExprType == DataType.Date ? GetValidDateTimeData(newValue) : ObjectModelExtensions.ValidateData(newValue, validateRule.NewValueExprType, "", dateFormats);
                }
                else if (validateRule.validateAction == ValueRule.ValidateAction.PassRowAndCollectRow)
                {
                    collectRow = true;
                    // The row is logged before the column update, so the log holds the value the
                    // row had before the rule changed it.
                    CsvFile.CsvFileWriter((sourceDataRow), logFileStreamWriters[validateRule.LogFilePath]);
                    object newValue = GetNewValueToUpdate(validateRule, sourceDataRow);
                    sourceDataRow[validateRule.ColumnToUpdate] = validateRule.NewValueExprType == DataType.Date || validateRule.NewValueExprType == DataType.Date ? GetValidDateTimeData(newValue) : ObjectModelExtensions.ValidateData(newValue, validateRule.NewValueExprType, "", dateFormats);
                }
            }
            else
            {
                //collect all those rows which are not fit condition
                collectRow = true;
            }
            return collectRow;
        }

        /// <summary>
        /// Acts only when the row already exists in the IMDDB. The log flag writes the row to the
        /// row rule's log, and the delete flag makes the method return true; a new row always
        /// returns false.
        /// </summary>
        public static bool ApplyRowValidationRule(ValidateStep valStep, DataRow sourceDataRow, Dictionary<string, StreamWriter> logFileStreamWriters, bool rowExistsInIMDB)
        {
            //delete row if exists in imdd
            bool collectRow = false;
            if (rowExistsInIMDB)
            {
                if (valStep.RowValidationRule.LogDuplicateRowsChecked && valStep.RowValidationRule.DeleteDuplicateRowsChecked)
                {
                    CsvFile.CsvFileWriter((sourceDataRow), logFileStreamWriters[valStep.RowValidationRule.LogFilePath]);
                    collectRow = true;
                }
                else if (valStep.RowValidationRule.LogDuplicateRowsChecked && !valStep.RowValidationRule.DeleteDuplicateRowsChecked)
                {
                    // Log-only duplicates are written out but still return false.
                    CsvFile.CsvFileWriter((sourceDataRow), logFileStreamWriters[valStep.RowValidationRule.LogFilePath]);
                }
                else if (!valStep.RowValidationRule.LogDuplicateRowsChecked && valStep.RowValidationRule.DeleteDuplicateRowsChecked)
                {
                    collectRow = true;
                }
            }

            return collectRow;
        }

        /// <summary>
        /// The returned writers stay open and are not closed here. Their lifetime is left to the
        /// caller, which passes the dictionary into the apply methods.
        /// </summary>
        public static Dictionary<string, StreamWriter> GetAllLogFilesStreamWriters(ValidateStep valStep, DataTable dt)
        {
            Dictionary<string, StreamWriter> stream_writers = new Dictionary<string, StreamWriter>();
            foreach (ValueRule vr in valStep.ColumnValidationRule.ValidateRuleList)
            {
                if (!string.IsNullOrEmpty(vr.LogFilePath))
                {
                    // Add throws ArgumentException when two value rules share one log path,
                    // because each path may open only one writer.
                    stream_writers.Add(vr.LogFilePath, CsvFile.CreateSchemaForCSVFile(vr.LogFilePath, dt));
                }
            }
            // The row rule gets a writer only when duplicate logging is on. ApplyRowValidationRule
            // writes to it only under the same flag.
            if (!string.IsNullOrEmpty(valStep.RowValidationRule.LogFilePath) && valStep.RowValidationRule.LogDuplicateRowsChecked)
            {
                stream_writers.Add(valStep.RowValidationRule.LogFilePath, CsvFile.CreateSchemaForCSVFile(valStep.RowValidationRule.LogFilePath, dt));
            }
            return stream_writers;
        }

        /// <summary>
        /// A value counts as an expression when it has an operator, bracket or slash. For date
        /// types a value that contains '-' or '/' and parses as a date is a date literal, so
        /// 2020-01-31 returns false while Today()-1 returns true. For string types '-' and '/'
        /// do not count, so a code such as AB-12/3 stays a literal.
        /// </summary>
        public static bool ContainsExpression(string value,DataType sourceExpressionType)
        {
            DateTime checkDate = DateTime.MinValue;
            // The character sets differ by type: string types ignore '-' and '/', while other
            // types treat them as operators too. A null value makes Regex.Match throw
            // ArgumentNullException.
            if (Regex.Match(value, sourceExpressionType == DataType.String ? @"[*()+\[\]]" : @"[-*()+\[\]\/]", RegexOptions.IgnoreCase).Success)
            {
                if (sourceExpressionType == DataType.Date)
                {
                    if (value.Contains("-") || value.Contains("/"))
                    {
                        if (DateTime.TryParse(value, out checkDate))
                        {
                            return false;
                        }
                    }
                }
                if (sourceExpressionType == DataType.Date)
                {
                    if (value.Contains("-") || value.Contains("/"))
                    {
                        if (DateTime.TryParse(value, out checkDate))
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            else
            {
                // Text with none of these characters, such as a name, 100 or a date written with
                // dots, is treated as a literal.
                return false;
            }
        }
    }
}
