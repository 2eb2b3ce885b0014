/*
 * String extension helpers for the model: lenient date parsing, building data sources from file
 * paths, classifying filter expressions, mapping calculation types and quoting values for
 * expressions. The list-based ToDateTime remembers the last exact format and culture that worked
 * in two static fields, so every later call in the process tries that format first. The
 * three-argument ToDateTime wraps the two-argument one and falls back to parsing an error value.
 * ValueType classification drives the quoting helpers.
 */
using Quest.Analytics.Model.Enums;
using Quest.Analytics.StringResources;
using Quest.Analytics.Utils.Model.Excel;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Odbc;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Quest.Analytics.Utils;

namespace Quest.Analytics.Model
{
    public static class ModelStringExtensions
    {
        /// <summary>
        /// Format and culture of the last exact pattern that matched in ToDateTime. These fields
        /// are static, so they are shared by all callers and threads.
        /// </summary>
        private static string _lastUseFormat = null;
        private static CultureInfo _lastCultureInfo = null;

        /// <summary>
        /// Fetches the pattern list from ValueType.GetDateTimePatterns on every call.
        /// </summary>
        public static DateTime? ToDateTime(this string value)
        {
            return ToDateTime(value, ValueType.GetDateTimePatterns());
        }
        /// <summary>
        /// Returns null only for null or the literal text null or {null}. Blank or unparseable text
        /// yields DateTime.MinValue, so callers must test for both.
        /// </summary>
        public static DateTime? ToDateTime(this string value, List<string> dateFormats)
        {

                if (value == null || value == "null" || value == "{null}")
                    return null;

                DateTime returnDateValue = DateTime.MinValue;

                if (!string.IsNullOrWhiteSpace(value))
                {
                    value = value.Trim();
                    CultureInfo ci = CultureInfo.CurrentCulture;

                    // A success here returns before the cache is read or written, so the cached
                    // format only matters for text the current culture cannot parse by itself.
                    if (DateTime.TryParse(value, ci, DateTimeStyles.None, out returnDateValue))
                        return DateTime.Parse(value, ci, DateTimeStyles.None);

                    // Once a format has been cached, it is the first exact format tried, and a
                    // value that does not fit it goes on to the list and the OLE number path.
                    if (
                           !string.IsNullOrWhiteSpace(_lastUseFormat) && DateTime.TryParseExact(value, _lastUseFormat, _lastCultureInfo, DateTimeStyles.AllowWhiteSpaces, out returnDateValue))
                        return returnDateValue;

                    // Each pattern is tried with the current culture and then with the invariant
                    // culture. The first match is cached together with the culture that matched
                    // it.
                    foreach (string format in dateFormats)
                    {
                        if (DateTime.TryParseExact(value, format, ci, DateTimeStyles.AllowWhiteSpaces, out returnDateValue))
                        {
                            _lastUseFormat = format;
                            _lastCultureInfo = ci;
                            return DateTime.ParseExact(value, format, ci, DateTimeStyles.AllowWhiteSpaces);
                        }
                        if (DateTime.TryParseExact(value, format, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out returnDateValue))
                        {
                            _lastUseFormat = format;
                            _lastCultureInfo = CultureInfo.InvariantCulture;
                            return DateTime.ParseExact(value, format, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces);
                        }
                    }

                    // Plain numbers that match no pattern are read as OLE Automation day counts,
                    // so 0.5 means half a day after the OLE base. FromOADate throws for values
                    // outside its range, and this overload does not catch that.
                    double dValue;
                    if (double.TryParse(value, out dValue))
                        return DateTime.FromOADate(dValue);
                }
                // Reached for text that matched nothing. It holds DateTime.MinValue because each
                // failed TryParse leaves its out value at default.
                return returnDateValue;
        }
        /// <summary>
        /// Lenient variant. Empty data gives DateTime.MinValue. A fixed invariant 24-hour pattern
        /// is tried first, then OLE numbers, then the list-based parser. Whenever those fail,
        /// errorValue is parsed in their place.
        /// </summary>
        public static DateTime? ToDateTime(this string data, string errorValue, List<string> dateFormats)
        {
            try
            {
                CultureInfo ci = CultureInfo.InvariantCulture;
                if (string.IsNullOrEmpty(data))
                    return DateTime.MinValue;
                double result;
                DateTime temp;
                if (DateTime.TryParseExact(data, "yyyy-MM-dd HH:mm:ss", ci, DateTimeStyles.None, out temp))
                    return temp;

                // Numbers parse with the current culture. An out-of-range value such as 1e9 makes
                // FromOADate throw, and the catch then parses errorValue instead.
                if (double.TryParse(data, out result))
                {
                    try
                    {
                        return DateTime.FromOADate(result);
                    }
                    catch
                    {
                        return errorValue.ToDateTime(dateFormats);
                    }
                }
                 var str = Convert.ToString(data);
                try
                {
                    DateTime? time = str.ToDateTime(dateFormats);
                    // A null result (from null or {null}) and MinValue (from blank or unparseable
                    // text) both count as failure. With a null errorValue, the fallback itself
                    // returns null.
                    if (time == null || time == DateTime.MinValue)
                        return errorValue.ToDateTime(dateFormats);

                    return time;
                }
                catch
                {
                    // A blank errorValue gives MinValue here. An exception thrown by the
                    // errorValue fallback reaches the outer catch, which also returns MinValue.
                    if (string.IsNullOrWhiteSpace(errorValue))
                        return DateTime.MinValue;
                    else
                        return errorValue.ToDateTime(dateFormats);
                }
            }
            catch
            {
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Names the source after the file name without its last extension: report.final.csv gives
        /// report.final, and a name with no dot is kept whole.
        /// </summary>
        public static DataSource GetDataSourceFromDelimitedFile(this string filePath)
        {
            DataSource dSource = new DelimitedFileDataSource();
            FileInfo fi = new FileInfo(filePath);
            int dotIndex = fi.Name.LastIndexOf('.');
            dSource.ObjectName = dotIndex >= 0 ? fi.Name.Substring(0, dotIndex) : fi.Name;
            return dSource;
        }

        public static DataSource GetDataSourceFromExcelFile(this string filePath, string workSheet)
        {
            // Built only from the sheet name, which becomes ObjectName, with all rows loaded and
            // the first row read as headings.
            DataSource dSource = new DataSource {AllRows = true, IsContainsHeading = true, StartRow = 1, ObjectName = workSheet, Name = "" };
            return dSource;
        }

        /// <summary>
        /// Case-insensitive substring test. A name containing ORACLE, ACCESS, EXCEL or SQLITE
        /// anywhere, such as myoracledriver, returns false. Every other name, including an empty
        /// one, returns true.
        /// </summary>
        public static bool IsDataBaseFieldRequired(this string driverName)
        {
            bool isReq = true;
            if (driverName.ToUpper().Contains("ORACLE"))
                isReq = false;
            if (driverName.ToUpper().Contains("ACCESS"))
                isReq = false;
            if (driverName.ToUpper().Contains("EXCEL"))
                isReq = false;
            if (driverName.ToUpper().Contains("SQLITE"))
                isReq = false;
            return isReq;
        }

        /// <summary>
        /// The parsed number is truncated toward zero before the inclusive check, so 5.9 passes for
        /// range 0..5 and -0.5 counts as 0. Non-numeric text returns false.
        /// </summary>
        public static bool isNumberInRange(this string val, int min, int max)
        {
            bool retValue = false;

            double dblValue;
            if (double.TryParse(val, out dblValue))
            {
                if (((int)dblValue >= min) && ((int)dblValue <= max))
                    retValue = true;
            }
            return retValue;
        }

        /// <summary>
        /// Replaces every occurrence of the exact placeholder, case included: ROUND([source column
        /// value]) with Price gives ROUND(Price).
        /// </summary>
        public static string GetMappedExpression(this string domainExpression, string oldExpression)
        {
            return domainExpression.Replace("[source column value]", oldExpression);
        }

        /// <summary>
        /// Picks the quick-filter view that can edit an expression from its operator token. Empty
        /// text and All mean no filter, and unrecognised operators map to COMPLEX.
        /// </summary>
        public static QuickFilterCurrentView expressionNumericQFCurrentView(this string exp, bool isColumnString)
        {
            QuickFilterCurrentView retValue = QuickFilterCurrentView.NOTSPECIFIED;
            if ((exp != "") && (exp != "All"))
            {
                // The operator is taken as the second token, so a one-token expression is not
                // specified. expressionTokens always returns four slots and throws on a single
                // token, so the words are counted before it is called.
                string[] tokens = exp.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Length > 1 ? exp.expressionTokens() : new string[0];
                if (tokens.Length > 1)
                {
                    // Operators are upper-cased first, so in and between also match. IS NULL and
                    // IS NOT NULL give SingleValue only for string columns; for other columns they
                    // fall through to COMPLEX. The two-word operators match only when the
                    // tokenizer returns them as one token.
                    string oParam = tokens[1].ToUpper();
                    if (oParam == "<=")
                        retValue = QuickFilterCurrentView.AtMax;
                    else if (oParam == ">=")
                        retValue = QuickFilterCurrentView.AtMin;
                    else if (oParam == "BETWEEN")
                        retValue = QuickFilterCurrentView.RangeBarNumericORDate;
                    else if (oParam == "NOT IN")
                        retValue = QuickFilterCurrentView.Exclude;
                    else if (oParam == "!=")
                        retValue = QuickFilterCurrentView.Exclude;
                    else if (oParam == "IN")
                        retValue = QuickFilterCurrentView.Include;
                    else if (oParam == "=")
                        retValue = QuickFilterCurrentView.SingleValue;
                    else if ((oParam == "IS NULL") & (isColumnString))
                        retValue = QuickFilterCurrentView.SingleValue;
                    else if ((oParam == "IS NOT NULL") & (isColumnString))
                        retValue = QuickFilterCurrentView.SingleValue;
                    else
                        retValue = QuickFilterCurrentView.COMPLEX;
                }
                else
                    retValue = QuickFilterCurrentView.NOTSPECIFIED;
            }
            return retValue;
        }

        /// <summary>
        /// Rewrites date text in the fixed invariant layout dd-MMM-yyyy HH:mm:ss. With an empty
        /// format, ValueType.ConvertToDateFormat detects the date. Otherwise the text must match
        /// the given format exactly. Text that does not parse is returned unchanged.
        /// </summary>
        public static string GetDisplayFormatForDateValue(this string columnName, string dateTimeFormat)
        {
            string values = columnName;

            DateTime dt;
            if (dateTimeFormat == "")
            {
                if (ValueType.ConvertToDateFormat(columnName, out dt))
                    values = dt.ToString("dd-MMM-yyyy HH:mm:ss", CultureInfo.InvariantCulture);
            }
            else
            {
                if (DateTime.TryParseExact(columnName, dateTimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                    values = dt.ToString("dd-MMM-yyyy HH:mm:ss", CultureInfo.InvariantCulture);
            }
            return values;
        }

        public static CalculationTypes GetCalciType(this string strCalciType)
        {
            // TYPE1 to TYPE6 match in any case. Anything else goes to Enum.Parse, which is
            // case-sensitive and throws for an unknown name.
            switch (strCalciType.ToUpper())
            {
                case "TYPE1":
                    return CalculationTypes.FactConfiguredColumn;
                case "TYPE2":
                    return CalculationTypes.ViewCalculatedColumn;
                case "TYPE3":
                    return CalculationTypes.ValueGroupColumn;
                case "TYPE4":
                    return CalculationTypes.CustomHiearachyColumn;
                case "TYPE5":
                    return CalculationTypes.TransposeColumn;
                case "TYPE6":
                    return CalculationTypes.UnboundGridColumn;

            }
            return (CalculationTypes)Enum.Parse(typeof(CalculationTypes), strCalciType);
        }

        public static string ConvertIfConstant(this string expression)
        {
            // Only letters, digits, whitespace and dots count as constant. Among those, text
            // classed as String is quoted, so North becomes 'North' when ValueType reports String.
            if (expression.IsConstant())
            {
                // constant value so need to put enclosed between singlequote
                DataType dt = ValueType.ValueTypeInfo(expression, false);
                if (dt == DataType.String)
                    return "'" + expression + "'";
            }
            return expression;
        }
        public static bool IsConstant(this string expression)
        {
            // The * also matches the empty string, so an empty expression counts as constant.
            return Regex.IsMatch(expression, "^[a-zA-Z0-9\\s.]*$");
        }
        /// <summary>
        /// Any comma makes the expression multivalue. dataType keeps the first part's type only
        /// while every later part has the same type; otherwise it becomes String and stays String.
        /// For example, 1,a gives String. Parts are not trimmed before classification.
        /// </summary>
        public static bool IsMultivalueExpression(this string expression, out DataType dataType)
        {
            bool isMultiValue = false;
            dataType = DataType.String;
            if (expression.Contains(","))
            {
                string[] exp = expression.Split(',');
                int forstats = 0;
                foreach (string exp1 in exp)
                {
                    DataType dt1 = ValueType.ValueTypeInfo(exp1);
                    if (forstats == 0)
                        dataType = dt1;
                    if (dt1 != dataType)
                        dataType = DataType.String;
                    forstats++;
                }
                isMultiValue = true;
            }
            return isMultiValue;
        }

        /// <summary>
        /// The type is re-detected from the text unless the caller passed Date or Time, and it is
        /// written back through dt. Strings get single quotes and dates get # delimiters. Whole
        /// numbers get .00 when formatNumeric is set, so 12 gives 12.00 and 12.5 stays 12.5.
        /// Without formatNumeric, numbers are single-quoted, so 12 gives '12'.
        /// </summary>
        public static object AddQuotes(this object value, bool formatNumeric, ref DataType dt)
        {
            if (dt != DataType.Date && dt != DataType.Time)
            {
                dt = ValueType.ValueTypeInfo(value.ToString(), false);
            }

            switch (dt)
            {
                case DataType.String:
                    value = "'" + value + "'";
                    break;
                case DataType.Date:
                case DataType.Time:
                    value = "#" + value + "#";
                    break;
                default:
                    double dVal = Convert.ToDouble(value);
                    // A NaN value becomes 0, and it is still quoted below when formatNumeric is
                    // false.
                    if (double.IsNaN(dVal))
                    {
                        value = 0;
                    }
                    else
                    {
                        long qValue;

                        // long.TryParse rejects text containing a decimal point, so only
                        // whole-number text can receive the .00 suffix.
                        if (long.TryParse(value.ToString(), out qValue))
                        {
                            if ((!value.ToString().Contains('.')) && formatNumeric)
                            {
                                value = qValue.ToString() + ".00";
                            }

                        }
                    }
                    if (!formatNumeric)
                    {
                        value = "'" + value + "'";
                    }

                    break;
            }
            return value;
        }

    }
}
