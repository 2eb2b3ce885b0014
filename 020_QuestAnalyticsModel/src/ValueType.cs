/*
 * Infers whether a text cell value is a date, a number, long text or a plain string. It draws on
 * the current culture, the invariant culture, a fixed list of extra date patterns and, in
 * ConvertToDateFormat, every installed culture. IsDate and GetDataType take a cell format string
 * and let a date-like format turn a number into a date. The ValueTypeInfo overloads ignore formats
 * and first reject values that contain a comma or end in a sign. Pattern lists are rebuilt from
 * the culture objects on every call, so results follow the thread's current culture at that
 * moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using System.Globalization;

namespace Quest.Analytics.Model
{
    public static class ValueType
    {
        /// <summary>
        /// Tries three checks in turn and returns at the first success: a free-form culture parse,
        /// an exact match against each pattern from GetDateTimePatterns, and reading the number as
        /// an OLE Automation date. A plain number skips the free-form parse unless the cell format
        /// passes ContainsChars("dmyhs"). So "45000" in a general cell is not parsed freely, while
        /// the same value in a date-formatted cell can reach FromOADate.
        /// </summary>
        public static bool IsDate(this string value, string cellformat)
        {
            DateTime datetime;
            CultureInfo info = CultureInfo.CurrentCulture;


            double doubleout;
            bool isDouble = double.TryParse(value, out doubleout);
            if (!isDouble || (isDouble && cellformat.ContainsChars("dmyhs")))
            {
                if (DateTime.TryParse(value.Trim(), info, DateTimeStyles.None, out datetime))
                {
                    return true;
                }
            }

            List<string> patterns = GetDateTimePatterns();
            // Each pattern is tried with the current culture and then with the invariant culture.
            // The culture supplies the month names and the meaning of the '/' and ':' separators
            // in the pattern.
            foreach (string pattern in patterns)
            {
                if (DateTime.TryParseExact(value.Trim(), pattern, info, DateTimeStyles.AllowWhiteSpaces, out datetime))
                {
                    return true;
                }
                if (DateTime.TryParseExact(value.Trim(), pattern, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out datetime))
                {
                    return true;
                }
            }

            if (isDouble && cellformat.ContainsChars("dmyhs"))
            {
                // FromOADate throws for numbers outside the range it can represent. Such values
                // are reported as not being dates instead of letting the exception escape.
                try
                {
                    DateTime test = DateTime.FromOADate(doubleout);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Checks run in a fixed order: empty gives Unknown, then dates, then numbers, then length.
        /// Because IsDate runs first, a number in a date-formatted cell becomes Date, not Numeric.
        /// </summary>
        public static DataType GetDataType(this string value, string cellformat)
        {
            DataType dataType = DataType.String;

            if (string.IsNullOrEmpty(value))
            {
                dataType = DataType.Unknown;
            }
            else if (value.IsDate(cellformat))
            {
                dataType = DataType.Date;
            }
            else
            {
                double parsedvalue;
                if (double.TryParse(value, out parsedvalue))
                {
                    // Numbers with a leading zero stay String so codes keep their zeros. "007" is
                    // String, while "0" (one character) and "0.5" (contains "0.") are Numeric.
                    if (value.Length > 1 && value[0] == '0' && !value.Contains("0."))
                    {
                        dataType = DataType.String;
                    }
                    else
                    {
                        dataType = DataType.Numeric;
                    }
                }
                else if (value.Length > 4000)
                {
                    dataType = DataType.Memo;
                }
                else
                {
                    dataType = DataType.String;
                }
            }

            return dataType;
        }

        /// <summary>
        /// Checks run in order. Null, any comma, or a trailing '+' or '-' give String at once, so
        /// "1,000" and "5-" are never Numeric. Next, a decimal parse of the trimmed text gives
        /// Numeric, and a match by ConvertToDateFormat gives Date. Anything left is Numeric if int
        /// or double parsing succeeds, and String otherwise.
        /// </summary>
        public static Quest.Analytics.Model.Enums.DataType ValueTypeInfo(string value)
        {
            if (value == null)//if it is the Row Source empty case
            {
                return DataType.String;
            }
            if (value.Contains(","))
            {
                return DataType.String;
            }

            if (value.Length > 0)
            {
                if (value[value.Length - 1] == '+' || value[value.Length - 1] == '-')
                {
                    return DataType.String;
                }
            }
            //In case, the value contains ","
            Quest.Analytics.Model.Enums.DataType dataType = Quest.Analytics.Model.Enums.DataType.Unknown;

            CultureInfo info = CultureInfo.CurrentCulture;

            DateTime datetime;

            decimal decimalout;

            // Numbers are tested before dates here, the reverse of GetDataType. So an all-digit
            // value becomes Numeric even where a date pattern could also read it.
            if (decimal.TryParse(value.Trim(), out decimalout))
            {
                return DataType.Numeric;
            }
            // This call scans every installed culture against the full pattern list, which makes
            // it the costly step for text that is not numeric.
            if (ConvertToDateFormat(value, out datetime))
            {
                dataType = DataType.Date;
            }

            if (dataType == Quest.Analytics.Model.Enums.DataType.Unknown)
            {

                int intout;

                if (int.TryParse(value, out intout))
                {
                    dataType = DataType.Numeric;
                }
                else
                {
                    double doubleout;
                    if (double.TryParse(value, out doubleout))
                    {
                        dataType = DataType.Numeric;
                    }
                    else
                    {
                        dataType = DataType.String;
                    }

                }

            }

            if (dataType == Quest.Analytics.Model.Enums.DataType.Unknown)
            {
                return Quest.Analytics.Model.Enums.DataType.String;
            }


            return dataType;
        }

        /// <summary>
        /// With parseDate true this is the single-argument overload. With false it repeats the same
        /// guards but detects dates only by exact matches against the current culture's own
        /// patterns. It skips the invariant culture, the extra fixed patterns and the scan over
        /// installed cultures, so text such as "05-Mar-2024" may come back String.
        /// </summary>
        public static Quest.Analytics.Model.Enums.DataType ValueTypeInfo(string value, bool parseDate)
        {
            if (parseDate)
            {
                return ValueTypeInfo(value);
            }
            else
            {
                if (value == null)//if it is the Row Source empty case
                {
                    return DataType.String;
                }
                if (value.Contains(","))
                {
                    return DataType.String;
                }

                if (value.Length > 0)
                {
                    if (value[value.Length - 1] == '+' || value[value.Length - 1] == '-')
                    {
                        return DataType.String;
                    }
                }
                //In case, the value contains ","
                DataType dataType = Quest.Analytics.Model.Enums.DataType.Unknown;

                CultureInfo info = CultureInfo.CurrentCulture;

                List<string> patterns = new List<string>();
                DateTime datetime;
                decimal decimalout;

                if (decimal.TryParse(value.Trim(), out decimalout))
                {
                    return DataType.Numeric;
                }

                string[] dateformats = System.Globalization.DateTimeFormatInfo.CurrentInfo.GetAllDateTimePatterns();
                foreach (string pattern in dateformats)
                {
                    patterns.Add(pattern);
                }

                bool isDT = false;

                foreach (string pattern in patterns)
                {
                    // The first matching pattern ends the search. Only whether a match exists
                    // matters here, since the parsed value is discarded.
                    if (DateTime.TryParseExact(value.Trim(), pattern, info, DateTimeStyles.AllowWhiteSpaces, out datetime))
                    {
                        isDT = true;
                        dataType = DataType.Date;
                        break;
                    }
                }


                if (!isDT)
                {

                    int intout;

                    if (int.TryParse(value, out intout))
                    {
                        dataType = DataType.Numeric;
                    }
                    else
                    {
                        double doubleout;
                        if (double.TryParse(value, out doubleout))
                        {
                            dataType = DataType.Numeric;
                        }
                        else
                        {
                            dataType = DataType.String;
                        }

                    }

                }

                if (dataType == Quest.Analytics.Model.Enums.DataType.Unknown)
                {
                    return Quest.Analytics.Model.Enums.DataType.String;
                }


                return dataType;
            }
        }

        /// <summary>
        /// Builds the list from the current culture's patterns, then the invariant culture's, then
        /// fixed patterns added only when not already present. The first two groups are appended
        /// without a duplicate check, so a pattern can appear twice. For IsDate this only repeats a
        /// test, but in ConvertToDateFormat the order decides which pattern reads an ambiguous
        /// value first.
        /// </summary>
        public static List<string> GetDateTimePatterns()
        {
            List<string> dateFormats = new List<string>();
            string[] dateformats = System.Globalization.DateTimeFormatInfo.CurrentInfo.GetAllDateTimePatterns();
            foreach (string pattern in dateformats)
            {
                dateFormats.Add(pattern);
            }

            string[] dateformat2 = System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat.GetAllDateTimePatterns();
            foreach (string pattern in dateformat2)
            {
                dateFormats.Add(pattern);
            }

            if (dateFormats.IndexOf("M/dd/yyyy hh:mm:ss tt") == -1)
            {
                dateFormats.Add("M/dd/yyyy hh:mm:ss tt");
            }

            if (dateFormats.IndexOf("MM/dd/yyyy HH:mm:ss") == -1)
            {
                dateFormats.Add("MM/dd/yyyy HH:mm:ss");
            }

            if (dateFormats.IndexOf("dd-MMM-yyyy HH:mm:ss") == -1)
            {
                dateFormats.Add("dd-MMM-yyyy HH:mm:ss");
            }

            if (dateFormats.IndexOf("dd-MMM-yyyy") == -1)
            {
                dateFormats.Add("dd-MMM-yyyy");
            }
            if (dateFormats.IndexOf("yyyy-MM-dd HH:mm:ss") == -1)
            {
                dateFormats.Add("yyyy-MM-dd HH:mm:ss");
            }
            if (dateFormats.IndexOf("dd-MMM-yyyy H:mm:ss") == -1)
            {
                dateFormats.Add("dd-MMM-yyyy H:mm:ss");
            }
            if (dateFormats.IndexOf("dd-MMM-yyyy H:mm:ss.f") == -1)
            {
                dateFormats.Add("dd-MMM-yyyy H:mm:ss.f");
            }
            if (dateFormats.IndexOf("d/M/yyyy") == -1)
            {
                dateFormats.Add("d/M/yyyy");
            }
            if (dateFormats.IndexOf("M/d/yyyy") == -1)
            {
                dateFormats.Add("M/d/yyyy");
            }
            if (dateFormats.IndexOf("MM/dd/yyyy") == -1)
            {
                dateFormats.Add("MM/dd/yyyy");
            }
            if (dateFormats.IndexOf("yyyy/MM/dd") == -1)
            {
                dateFormats.Add("yyyy/MM/dd");
            }
            if (dateFormats.IndexOf("yyyy-MM-dd H:mm:ss.fffffff") == -1)
            {
                dateFormats.Add("yyyy-MM-dd H:mm:ss.fffffff");
            }
            if (dateFormats.IndexOf("dd-MMM-yyyy") == -1)
            {
                dateFormats.Add("dd-MMM-yyyy");
            }
            if (dateFormats.IndexOf("dd-MM-yyyy HH:mm:ss") == -1)
            {
                dateFormats.Add("dd-MM-yyyy HH:mm:ss");
            }
            if (dateFormats.IndexOf("dd-MM-yyyy") == -1)
            {
                dateFormats.Add("dd-MM-yyyy");
            }
            if (dateFormats.IndexOf("dd-MM-yyyy HH:mm") == -1)
            {
                dateFormats.Add("dd-MM-yyyy HH:mm");
            }
            if (dateFormats.IndexOf("dd-MMM-yyyy HH:mm:ss") == -1)
            {
                dateFormats.Add("dd-MMM-yyyy HH:mm:ss");
            }
            if (dateFormats.IndexOf("M/d/yyyy HH:mm:ss tt") == -1)
            {
                dateFormats.Add("M/d/yyyy HH:mm:ss tt");
            }
            if (dateFormats.IndexOf("M/d/yyyy h:mm:ss tt") == -1)
            {
                dateFormats.Add("M/d/yyyy h:mm:ss tt");
            }
            if (dateFormats.IndexOf("M/d/yyyy h:mm:ss") == -1)
            {
                dateFormats.Add("M/d/yyyy h:mm:ss");
            }
            if (dateFormats.IndexOf("M/d/yyyy h:mm tt") == -1)
            {
                dateFormats.Add("M/d/yyyy h:mm tt");
            }
            if (dateFormats.IndexOf("M/d/yyyy h:mm") == -1)
            {
                dateFormats.Add("M/d/yyyy h:mm");
            }
            if (dateFormats.IndexOf("MM/dd/yyyy HH:mm:ss tt") == -1)
            {
                dateFormats.Add("MM/dd/yyyy HH:mm:ss tt");
            }
            if (dateFormats.IndexOf("MM/dd/yyyy") == -1)
            {
                dateFormats.Add("MM/dd/yyyy");
            }
            if (dateFormats.IndexOf("dd-MM-yyyy HH:mm:ss tt") == -1)
            {
                dateFormats.Add("dd-MM-yyyy HH:mm:ss tt");
            }
            if (dateFormats.IndexOf("dd-MMM-yyyy HH:mm:ss tt") == -1)
            {
                dateFormats.Add("dd-MMM-yyyy HH:mm:ss tt");
            }
            if (dateFormats.IndexOf("d/MM/yyyy h:mm:ss tt") == -1)
            {
                dateFormats.Add("d/MM/yyyy h:mm:ss tt");
            }
            if (dateFormats.IndexOf("d/MM/yyyy h:mm tt") == -1)
            {
                dateFormats.Add("d/MM/yyyy h:mm tt");
            }
            if (dateFormats.IndexOf("d/MM/yyyy h:mm") == -1)
            {
                dateFormats.Add("d/MM/yyyy h:mm");
            }
            if (dateFormats.IndexOf("d/MM/yyyy h:mm:ss") == -1)
            {
                dateFormats.Add("d/MM/yyyy h:mm:ss");
            }
            if (dateFormats.IndexOf("dddd, MMMM dd, yyyy") == -1)
            {
                dateFormats.Add("dddd, MMMM dd, yyyy");
            }

            return dateFormats;
        }

        /// <summary>
        /// Tries every pattern from GetDateTimePatterns against each installed culture and stops at
        /// the first culture and pattern that succeed. The date returned depends on that order, so
        /// "03/04/2024" can come out as 3 April or 4 March, depending on which day-month pattern
        /// matches first. With no match it returns false, and validDateTime is DateTime.MinValue,
        /// the value TryParseExact leaves on failure.
        /// </summary>
        public static bool ConvertToDateFormat(string dateTime, out DateTime validDateTime)
        {
            bool isConverted = false;
            DateTime convDT = DateTime.MinValue;

            List<String> dateFormats = GetDateTimePatterns();

            foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.InstalledWin32Cultures))
            {

                foreach (string dateFormat in dateFormats)
                {
                    // Parsing with each culture in turn lets month names written in that culture's
                    // language match the MMM and MMMM parts of a pattern.
                    if (DateTime.TryParseExact(dateTime.Trim(), dateFormat, culture, DateTimeStyles.AllowWhiteSpaces, out convDT))
                    {
                        isConverted = true;
                        break;
                    }
                }

                if (isConverted)
                {
                    break;
                }
            }


            validDateTime = convDT;
            return isConverted;
        }

        /// <summary>
        /// Builds a pattern list for one given culture. The list holds the culture's short and long
        /// time, month-day, year-month, short and long date and full date-time patterns, and its
        /// RFC 1123, sortable and universal sortable patterns. These are interleaved with fixed
        /// day-month-year patterns and an ISO 8601 round-trip pattern. The culture's own patterns
        /// are added without a duplicate check, while most fixed ones are added only when a check
        /// finds them absent, so the list can hold repeats.
        /// </summary>
        public static List<string> GetDateTimePatterns(CultureInfo specificCulture)
        {



            //standard Date and Time format
            List<string> dateFormats = new List<string>();
            dateFormats.Add(specificCulture.DateTimeFormat.ShortTimePattern);
            dateFormats.Add(specificCulture.DateTimeFormat.LongTimePattern);
            dateFormats.Add("HH:mm:ss");
            dateFormats.Add(specificCulture.DateTimeFormat.MonthDayPattern);
            dateFormats.Add(specificCulture.DateTimeFormat.YearMonthPattern);

            dateFormats.Add(specificCulture.DateTimeFormat.ShortDatePattern);
            if (dateFormats.IndexOf("dd-MM-yyyy") == -1)
            {
                dateFormats.Add("dd-MM-yyyy");
            }
            if (dateFormats.IndexOf("dd-MMM-yyyy") == -1)
            {
                dateFormats.Add("dd-MMM-yyyy");
            }
            dateFormats.Add(specificCulture.DateTimeFormat.LongDatePattern);

            dateFormats.Add("yyyy-MM-dd HH:mm:ss");


            if (dateFormats.IndexOf("dd-MMM-yyyy HH:mm:ss") == -1)
            {
                dateFormats.Add("dd-MMM-yyyy H:mm:ss");
            }
            if (dateFormats.IndexOf("MMM-dd-yyyy HH:mm:ss") == -1)
            {
                dateFormats.Add("MMM-dd-yyyy H:mm:ss");
            }
            if (dateFormats.IndexOf("dd-MMM-yyyy hh:mm:ss tt") == -1)
            {
                dateFormats.Add("dd-MMM-yyyy hh:mm:ss tt");
            }
            if (dateFormats.IndexOf("dd-MM-yyyy hh:mm:ss tt") == -1)
            {
                dateFormats.Add("dd-MM-yyyy hh:mm:ss tt");
            }

            if (dateFormats.IndexOf("M/d/yyyy HH:mm:ss tt") == -1)
            {
                dateFormats.Add("M/d/yyyy HH:mm:ss tt");
            }

            if (dateFormats.IndexOf("dd-MMM-yyyy H:mm:ss.f") == -1)
            {
                dateFormats.Add("dd-MMM-yyyy H:mm:ss.f");
            }
            dateFormats.Add(specificCulture.DateTimeFormat.FullDateTimePattern);

            if (dateFormats.IndexOf("yyyy'-'MM'-'dd'T'HH':'mm':'ss.fffffffK") == -1)
            {
                dateFormats.Add("yyyy'-'MM'-'dd'T'HH':'mm':'ss.fffffffK");
            }
            dateFormats.Add(specificCulture.DateTimeFormat.RFC1123Pattern);
            dateFormats.Add(specificCulture.DateTimeFormat.SortableDateTimePattern);
            dateFormats.Add(specificCulture.DateTimeFormat.UniversalSortableDateTimePattern);

            return dateFormats;
        }

    }

}
