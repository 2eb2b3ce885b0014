/*
 * Holds one filter's settings (an operator, selected values, expression and aggregation values,
 * and a selection type) and normalises them before use. AdjustParameters rewrites the operator
 * word as a comparison symbol and reformats date and time values into fixed text patterns.
 */
using Quest.Analytics.Utils;
using Quest.Analytics.Model.Enums;
namespace Quest.Analytics.Model
{
    using System;
    using System.Collections.Generic;

    public class FilterParameters
    {
        public string StrOperator;
        public List<string> SelectedValues;
        public List<string> ExpressionValues;
        public List<string> AggregationValues;
        public ValueSelectionType SelectionType;

        /// <summary>
        /// Stores the list references as given, so changes AdjustParameters makes to SelectedValues
        /// are seen by whoever passed that list.
        /// </summary>
        public FilterParameters(string strOperator, List<string> selectedValues, List<string> expressionValues, List<string> aggregationValues, ValueSelectionType selectionType)
        {
            this.StrOperator = strOperator;
            this.SelectedValues = selectedValues;
            this.ExpressionValues = expressionValues;
            this.AggregationValues = aggregationValues;
            this.SelectionType = selectionType;
        }
        /// <summary>
        /// Maps equals and Include to = and Exclude to !=, leaving any other operator unchanged;
        /// values are converted in place only for Date and Time filters.
        /// </summary>
        public void AdjustParameters(DataType filterDataType, string filterkeyname = "")
        {
            if (this.StrOperator == "equals")
            {
                this.StrOperator = "=";
            }
            if (this.StrOperator == "Include")
            {
                this.StrOperator = "=";
            }
            if (this.StrOperator == "Exclude")
            {
                this.StrOperator = "!=";
            }

            if (filterDataType == DataType.Date)
            {
                for (int i = 0; i < SelectedValues.Count; i++)
                {
                    DateTime tempDate = DateTime.MinValue;
                    // Tries IMDBDateToDateTime first and falls back to DateTime.TryParse on any
                    // exception; if both fail, TryParse leaves DateTime.MinValue, so the value
                    // becomes the minimum date text rather than an error.
                    try
                    {
                        tempDate = SelectedValues[i].IMDBDateToDateTime();
                    }
                    catch
                    {
                        DateTime.TryParse(SelectedValues[i], out tempDate);
                    }
                    SelectedValues[i] = tempDate.ToString("yyyy-MM-dd HH:mm:ss");
                }
            }
            if (filterDataType == DataType.Time)
            {
                for (int i = 0; i < SelectedValues.Count; i++)
                {
                    DateTime tempDate = DateTime.MinValue;
                    try
                    {
                        tempDate = SelectedValues[i].IMDBDateToDateTime();
                    }
                    catch
                    {
                        DateTime.TryParse(SelectedValues[i], out tempDate);
                    }
                    // Uses the same parsing and fallback as the Date branch but keeps only the
                    // time of day, in 24-hour form.
                    SelectedValues[i] = tempDate.ToString("HH:mm:ss");
                }
            }
        }
    }
}
