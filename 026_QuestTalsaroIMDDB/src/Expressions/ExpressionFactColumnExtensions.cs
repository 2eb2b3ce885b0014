/*
 * Extension methods on FactColumn that classify a column (aggregated, filterable, skippable on
 * recalculation), check or bind its expression by evaluating it over preview data, and read the
 * decimal count from its Round call. HasValidExpression and BindCurrentExpression both run the
 * expression through an ExpressionEvaluator in PREVIEWDATA context over the dataset's fact-column
 * table, and both treat an empty result as failure. When evaluation fails on "[Count of rows]",
 * HasValidExpression retries on a temporary dataset that also carries the dataset's CountOfRows
 * column.
 */
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Quest.Talsaro.IMDDB.Expressions
{
    public static class ExpressionFactColumnExtensions
    {
        /// <summary>
        /// True when IsAggregatedCalcualtedField holds or the FriendlyName is exactly "Count of
        /// rows", compared with case.
        /// </summary>
        public static bool IsAggregated(this FactColumn c)
        {
            return c.IsAggregatedCalcualtedField() || c.FriendlyName == "Count of rows";
        }

        // Skip Recalculate only if its a default database column
        public static bool SkipRecalculate(this FactColumn c)
        {
            // Returns false only when all three hold: the calculation type is Expression, the
            // column type is Database, and the expression contains aggregate functions; any one
            // failing makes the column skippable.
            return c.CalcType != CalculationTypes.Expression || c.ColumnType != ColumnType.Database || !c.Expression.ContainsAggregateFunctions();
        }

        public static bool HasValidExpression(this FactColumn fc, List<string> datasets, List<string> sharedColumns, DataSetFact dsf, IIMDBInterface imdbInstance)
        {
            try
            {
                // Non-join columns are judged by evaluating preview data, while join-calculated
                // columns are judged only by parsing and the component check below.
                if (!fc.IsJoinCalcualtedColumn)
                {
                    var evaluator = new ExpressionEvaluator(ExpressionContext.PREVIEWDATA);
                    var values = evaluator.GetCalculatedData(dsf, fc.Expression, dsf.FactColumns.GetDataTable(), imdbInstance);
                    // Error Calculating preview using Universal expression.
                    if (values.Length == 0)
                        throw new Exception();

                    // Each preview value's text is classified and must match DataType, unless the
                    // lowercased expression contains one of the listed calls, which turns the
                    // check off for every value; e.g. an expression containing "tostr(" passes
                    // whatever types its values have.
                    var isValidType = true;
                    foreach (var value in values)
                    {
                        var valueType = Quest.Analytics.Model.ValueType.ValueTypeInfo(value.ToString());
                        if (valueType != fc.DataType && !fc.Expression.ToLower().Contains("tostr(") && !fc.Expression.ToLower().Contains("tonumber(")
                            && !fc.Expression.ToLower().Contains("len(") && !fc.Expression.ToLower().Contains("values(") && !fc.Expression.ToLower().Contains("alpha(")
                            && !fc.Expression.ToLower().Contains("numeric(") && !fc.Expression.ToLower().Contains("replace(") && !fc.Expression.ToLower().Contains("substring("))
                        {
                            isValidType = false;
                            break;
                        }
                    }

                    return isValidType;
                }

                //check if current expression is valid
                if (Parser.ValidateExpression(fc.Expression, imdbInstance.CurentWorkbook, fc))
                {
                    //check if all expression componets are valid
                    var missingComponents = Parser.AreAllComponetsPresent(fc, datasets, sharedColumns, imdbInstance.CurentWorkbook.DataSheet.DataSets.Keys);

                    // The result of AreAllComponetsPresent is returned unchanged: true means the
                    // expression is valid.
                    if (missingComponents)
                    {
                        return true;
                    }
                    return false;
                }

                return false;
            }
            catch (Exception ex)
            {
                // The message text is the one DefaultFunction throws for an unknown field. Any
                // other failure, including the empty-result exception above, returns false unless
                // the expression mentions "[Count of rows]".
                if (ex.Message == "Can't find property '[Count of rows]'" || fc.Expression.Contains("[Count of rows]"))
                {
                    // The temporary dataset copies the name, friendly name and fact columns and
                    // adds CountOfRows, so the evaluated table has that column without it being
                    // added to dsf.
                    var tempDsf = new DataSetFact();
                    tempDsf.Name = dsf.Name;
                    tempDsf.FriendlyName = dsf.FriendlyName;
                    tempDsf.FactColumnsConfigured.AddRange(dsf.FactColumns);
                    tempDsf.FactColumnsConfigured.Add(dsf.CountOfRows);
                    var evaluator = new ExpressionEvaluator(ExpressionContext.PREVIEWDATA);
                    // An exception thrown by this retry is not caught here and reaches the caller.
                    var calculatedRows = evaluator.GetCalculatedData(tempDsf, fc.Expression, tempDsf.GetDataTable(), imdbInstance);
                    if(calculatedRows.Length > 0)
                    {
                        return true;
                    }
                    return false;
                }

                return false;
            }
        }

        public static void BindCurrentExpression(this FactColumn fc, DataSetFact dsf, IIMDBInterface imdbInstance)
        {
            try
            {
                var evaluator = new ExpressionEvaluator(ExpressionContext.PREVIEWDATA);
                List<DataSetFact> dataSets = new List<DataSetFact>();
                dataSets.Add(dsf);
                // Only the first evaluated value is kept as SampleData, and an empty result throws
                // so that the catch marks the expression invalid.
                var results = evaluator.GetCalculatedData(dsf, fc.Expression, dsf.FactColumns.GetDataTable(), imdbInstance);
                if (results.Length > 0)
                    fc.SampleData = results[0].ToString();
                else
                    throw new Exception();
                // SetAggType runs only once a sample exists, and hasValidExpression becomes true
                // only if SetAggType also succeeds.
                Parser.SetAggType(fc);
                fc.hasValidExpression = true;
            }
            catch (Exception e)
            {
                // If SetAggType fails, the SampleData set just before it stays in place.
                fc.hasValidExpression = false;
            }

        }

        /// <summary>
        /// Aggregated columns, including the row-count column, cannot be filtered.
        /// </summary>
        public static bool CanBeFiltered(this FactColumn c)
        {
            return !c.IsAggregated();
        }

        /// <summary>
        /// Returns -1 when there is no expression, no Round call, or three or more arguments; 0 for
        /// a one-argument Round; and the parsed second argument for two.
        /// </summary>
        public static int RoundValue(this FactColumn fc)
        {
            if (fc.Expression != null)
            {
                // Match from the first "Round(" to its balancing ")", e.g. "Round([Price],2)"
                // captures "[Price],2" and yields 2.
                string patternRound = "Round" + Regex.Escape("(") + "((?:[^()]|(?<o>\\()|(?<-o>\\)))*(?(o)(?!)))" + Regex.Escape(")") + ".*?";

                Match matchRound = Regex.Match(fc.Expression, patternRound);
                if (matchRound.Success)
                {
                    var decimalsText = matchRound.Groups[1].ToString();
                    // The split is on every comma inside the call, so "Round(Max([A],[B]),2)"
                    // yields three parts and the method returns -1.
                    var arguments = decimalsText.Split(',');
                    if (arguments.Count() == 1)
                        return 0;
                    if (arguments.Count() == 2)
                        return Convert.ToInt32(arguments[1]);
                }
            }

            return -1;
        }
    }
}
