/*
 * Converts raw cell values into the form a column's DataType expects. Strings become one trimmed
 * line. Dates go through the lenient string-to-date parser with its error-value fallback. Numbers
 * become int or double. The short overload loads the date pattern list on each call, so bulk
 * callers can fetch the list once and pass it to the longer overload.
 */
using Quest.Analytics.Model.Enums;
using Quest.Analytics.StringResources;
using System;
using System.Collections.Generic;

namespace Quest.Analytics.Model
{
    public static class ObjectModelExtensions
    {

        public static object ValidateData(this object inputValue, DataType dataType, string errorValue = null)
        {
            List<string> DateFormats = ValueType.GetDateTimePatterns();
            return inputValue.ValidateData(dataType, errorValue, DateFormats);
        }
        /// <summary>
        /// For String and Numeric, errorValue is returned as raw text, or null when empty, so a
        /// numeric column can receive a string. For dates, errorValue is itself parsed as a date.
        /// </summary>
        public static object ValidateData(this object inputValue, DataType dataType, string errorValue, List<string> DateFormats)
        {
            //handle values
            switch (dataType)
            {
                case DataType.String:

                    var str = Convert.ToString(inputValue);
                    if (str.Length == 0)
                        return string.IsNullOrEmpty(errorValue) ? null : errorValue;


                    // Environment.NewLine is replaced before bare \n, so on Windows each \r\n
                    // becomes one space rather than leaving a stray \r. A lone \r is kept.
                    if(str.Contains(Environment.NewLine))
                    {
                        str = str.Replace(Environment.NewLine, " ");
                    }

                    if (str.Contains("\n"))
                    {
                        str = str.Replace("\n", " ");
                    }

                    return str.Trim();
                    

                case DataType.Date:                
                case DataType.Time:
                    if (inputValue is DateTime)
                        return inputValue; // the excel provider sends the data proper
                    else if (Convert.ToString(inputValue).Trim().Length == 0)
                        return null;
                    else
                        return Convert.ToString(inputValue).ToDateTime(errorValue, DateFormats);

                case DataType.Numeric:
                    if (inputValue == null)
                        return string.IsNullOrEmpty(errorValue) ? null : errorValue;
                    // int stays int, and decimal and double become double. Any other type, such as
                    // long or float, is parsed from its text with the current culture.
                    if (inputValue is int)
                        return (int)inputValue;
                    if (inputValue is decimal)
                        return (double)((decimal)inputValue);
                    if (inputValue is double)
                        return (double)inputValue;
                    double dValue;
                    if (double.TryParse(inputValue.ToString(), out dValue))
                        return dValue;
                    else
                        return string.IsNullOrEmpty(errorValue) ? null : errorValue;


            }
            // Any DataType without a case above converts to null.
            return null;
        }

        /// <summary>
        /// Unparseable text and NaN both become 0 so charts get a plotted value. The object must
        /// not be null, because ToString is called on it.
        /// </summary>
        public static double GetNumericForCharts(this object o)
        {
            double vv_numericV = 0;
            double.TryParse(o.ToString(), out vv_numericV);
            if (double.IsNaN(vv_numericV))
                vv_numericV = 0;
            return vv_numericV;
        }

    }

}
