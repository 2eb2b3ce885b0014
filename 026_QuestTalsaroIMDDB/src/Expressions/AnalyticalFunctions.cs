/*
 * Supplies static helpers for expression evaluation: phonetic matching (Soundex codes and a 1–4
 * Difference score built on them), stripping of digits or non-digits, rounding, character, casing
 * and substring helpers, calendar truncation and week arithmetic, parsing dates against a format,
 * and numeric analysis through the alglib library. The class has no fields, so each method works
 * only on its arguments. The exceptions are TruncateDate, which reads the start-of-year month from
 * CatalogManager, and the week helpers, which use the current culture. A trend line runs from the
 * list overload of PolynomialFit to the single-array overload, which supplies X values 1..N, and
 * then to the three-argument overload. That overload either fits a polynomial or applies a moving
 * filter chosen through AlgFilter.
 */
using System;
using System.Linq;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using System.Text;
using System.Collections.Generic;
using System.Globalization;


namespace Quest.Talsaro.IMDDB.Expressions
{
    public static class AnalyticalFunctions
    {
        #region Soundex

        /// <summary>
        /// Builds a four-character code from the first character as given, followed by up to three
        /// digits: b f p v → 1, c g j k q s x z → 2, d t → 3, l → 4, m n → 5, r → 6. Every other
        /// character, including vowels, h, w, y and non-letters, yields no digit. Tracing "Robert":
        /// R, then o adds nothing, b → R1, e adds nothing, r → R16, t → R163, where the loop stops.
        /// Null or empty input returns "0000".
        /// </summary>
        public static string Soundex(string data)
        {
            StringBuilder result = new StringBuilder();
            if (data != null && data.Length > 0)
            {
                string previousCode = "", currentCode = "", currentLetter = "";
                // The first character is kept literally and is never turned into a digit; only the
                // final ToUpper changes its case.
                result.Append(data.Substring(0, 1));
                // Starting at index 0 lets the first letter's code seed previousCode, so a
                // following letter with the same code adds nothing: "Pfister" gives P236, not
                // P123.
                for (int i = 0; i < data.Length; i++)
                {
                    currentLetter = data.Substring(i, 1).ToLower();
                    currentCode = "";
                    if ("bfpv".IndexOf(currentLetter) > -1)
                        currentCode = "1";
                    else if ("cgjkqsxz".IndexOf(currentLetter) > -1)
                        currentCode = "2";
                    else if ("dt".IndexOf(currentLetter) > -1)
                        currentCode = "3";
                    else if (currentLetter == "l")
                        currentCode = "4";
                    else if ("mn".IndexOf(currentLetter) > -1)
                        currentCode = "5";
                    else if (currentLetter == "r")
                        currentCode = "6";

                    // A code is appended only when it differs from the previous character's code.
                    // An empty code appends nothing but still resets previousCode, so the same
                    // digit after a vowel is written again.
                    if (i != 0 && currentCode != previousCode) result.Append(currentCode);
                    // Stops as soon as the leading character and three digits are present.
                    if (result.Length == 4) break;
                    previousCode = currentCode;
                }
            }
            // Short codes are padded with zeros: "Lee" yields only L, which becomes L000.
            if (result.Length < 4)
                result.Append(new String('0', 4 - result.Length));
            return result.ToString().ToUpper();
        }

        #endregion 

        #region Difference

        /// <summary>
        /// Scores how alike two strings sound by comparing their Soundex codes, from 4 for
        /// identical codes down to a floor of 1, which is returned even when nothing matches.
        /// </summary>
        public static int Difference(string data1, string data2)
        {
            int res = 0;
            string prevCode = AnalyticalFunctions.Soundex(data1), currCode = AnalyticalFunctions.Soundex(data2);
            if (prevCode == currCode)
                res = 4;
            else
            {
                // These are pieces of the first code's digit part (positions 1–3): all three
                // digits, the last two, the first two, and each digit alone.
                string first3 = prevCode.Substring(1, 3),
                       first21 = prevCode.Substring(2, 2),
                       first20 = prevCode.Substring(1, 2),
                       first1 = prevCode.Substring(1, 1),
                       first2 = prevCode.Substring(2, 1),
                       first3c = prevCode.Substring(3, 1);

                // Matches are tried from longest to shortest, and the count of single digits is
                // used only when no listed run of the first code appears anywhere in the second
                // code. For "Robert" (R163) against "Rubin" (R150), no run matches and only the
                // digit 1 is found, giving 1; the shared R adds 1, for a score of 2.
                if (currCode.IndexOf(first3) > -1)
                    res = 3;
                else if (currCode.IndexOf(first21) > -1)
                    res = 2;
                else if (currCode.IndexOf(first20) > -1)
                    res = 2;
                else
                {
                    if (currCode.IndexOf(first1) > -1)
                        res += 1;
                    if (currCode.IndexOf(first2) > -1)
                        res += 1;
                    if (currCode.IndexOf(first3c) > -1)
                        res += 1;
                }
                // A shared first character adds one point; combined with the branches above, the
                // score stays within 1 to 4.
                if (prevCode.Substring(0, 1) == currCode.Substring(0, 1))
                    res += 1;
            }
            return ((res > 0) ? res : 1);
        }

        #endregion 

        #region Strip Numbers and Alphas

        /// <summary>
        /// Keeps every digit plus only the first '.' and the first '-', wherever they appear, and
        /// drops all other characters: "ab-12.3.4-x" gives "-12.34". A minus sign stays where it
        /// is, so "5-3" remains "5-3". Null or empty input returns an empty string.
        /// </summary>
        public static string StripAlpha(string Value)
        {
            StringBuilder ResultValue = new StringBuilder();
            if (Value != string.Empty && Value != null)
            {
                bool isDecimalPointTaken = false;
                bool isMinusSignTaken = false;
                string Values = Value;
                foreach (Char Char in (Values.ToCharArray()))
                {
                    if (Char.IsDigit(Char))
                        ResultValue.Append(Char);
                    else if (Char == '.' && !isDecimalPointTaken)
                    {
                        ResultValue.Append(Char);
                        isDecimalPointTaken = true;
                    }
                    else if ((Char == '-') && !isMinusSignTaken)
                    {
                        ResultValue.Append(Char);
                        isMinusSignTaken = true;
                    }
                }
                return ResultValue.ToString();
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Removes every digit and keeps all other characters in order; null or empty input returns
        /// an empty string.
        /// </summary>
        public static string StripNumbers(string Value)
        {
            StringBuilder ResultValue = new StringBuilder();
            if (Value != string.Empty && Value != null)
            {
                string Values = Value;
                foreach (Char Char in (Values.ToCharArray()))
                {
                    if (!(Char.IsDigit(Char)))
                        ResultValue.Append(Char);
                }
                return ResultValue.ToString();
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Removes only leading digits. count becomes 1 at the first non-digit, and from then on
        /// digits are kept, so "12ab3" gives "ab3" and an all-digit string gives an empty string.
        /// </summary>
        public static string StripLNumbers(string Value)
        {
            StringBuilder ResultValue = new StringBuilder();
            int count = 0;
            if (Value != string.Empty && Value != null)
            {
                string Values = Value;
                foreach (Char Char in (Values.ToCharArray()))
                {
                    if (Char.IsDigit(Char))
                    {
                        if (count == 1)
                            ResultValue.Append(Char);
                    }
                    else
                    {
                        count = 1;
                        ResultValue.Append(Char);
                    }

                }
                return ResultValue.ToString();
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Removes only trailing digits. It reverses the text, drops the now-leading digits as
        /// StripLNumbers does, and reverses the result back: "12ab3" gives "12ab".
        /// </summary>
        public static string StripRNumbers(string Value)
        {
            StringBuilder ResultValue = new StringBuilder();
            int count = 0;
            string strValue = new string(Value.Reverse().ToArray());
            if (Value != string.Empty || Value != null)
            {
                string Values = strValue;
                foreach (Char Char in (Values.ToCharArray()))
                {
                    if (Char.IsDigit(Char))
                    {
                        if (count == 1)
                            ResultValue.Append(Char);
                    }
                    else
                    {
                        count = 1;
                        ResultValue.Append(Char);
                    }

                }
                return new string((ResultValue.ToString().Reverse().ToArray()));
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Removes only leading non-digits; from the first digit on, every character is kept, so
        /// "ab12c" gives "12c" and a string with no digits gives an empty string.
        /// </summary>
        public static string StripLAlpha(string Value)
        {
            StringBuilder ResultValue = new StringBuilder();
            int count = 0;
            if (Value != string.Empty && Value != null)
            {
                string Values = Value;
                foreach (Char Char in (Values.ToCharArray()))
                {
                    if (!(Char.IsDigit(Char)))
                    {
                        if (count == 1)
                            ResultValue.Append(Char);
                    }
                    else
                    {
                        count = 1;
                        ResultValue.Append(Char);
                    }
                }
                return ResultValue.ToString();
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Removes only trailing non-digits through the same reverse, strip and reverse steps as
        /// StripRNumbers: "ab12c" gives "ab12".
        /// </summary>
        public static string StripRAlpha(string Value)
        {
            StringBuilder ResultValue = new StringBuilder();
            int count = 0;
            string strValue = new string(Value.Reverse().ToArray());
            if (Value != string.Empty || Value != null)
            {
                string Values = strValue;
                foreach (Char Char in (Values.ToCharArray()))
                {
                    if (!(Char.IsDigit(Char)))
                    {
                        if (count == 1)
                            ResultValue.Append(Char);
                    }
                    else
                    {
                        count = 1;
                        ResultValue.Append(Char);
                    }

                }
                return new string((ResultValue.ToString().Reverse().ToArray()));
            }
            else
                return string.Empty;
        }

        #endregion 


        #region Round

        /// <summary>
        /// Math.Round with a digit count uses banker's rounding by default, so a midpoint goes to
        /// the even neighbour: 2.345 to two digits gives 2.34 and 2.355 gives 2.36. A digit count
        /// outside 0–28 makes Math.Round throw.
        /// </summary>
        public static decimal Round(decimal number, int digits, ExpressionContext context)
        {
            return Math.Round(number,digits);
        }

        #endregion 

        /// <summary>
        /// Turns a character code into a one-character string, so 65 gives "A". Code 0 is replaced
        /// by a space, and the closing Trim removes it, so 0, 32 and any other whitespace code
        /// return an empty string.
        /// </summary>
        internal static object Char(int m)
        {
            string strResult;
            try
            {
                var c = (char)m;
                if (c == 0 || c == 32)
                {
                    c = (char)32;
                }
                strResult = new string(c, 1);
            }
            catch
            {
                strResult = string.Empty;
            }
            return strResult.Trim();
        }

        /// <summary>
        /// Lower-casing first is needed because ToTitleCase leaves words that are entirely upper
        /// case unchanged; with it, "hELLO WORLD" gives "Hello World". The fixed "en" culture makes
        /// the casing rules independent of the current culture.
        /// </summary>
        internal static object Initcap(string p)
        {
            return new CultureInfo("en").TextInfo.ToTitleCase(p.ToLower());
        }

        /// <summary>
        /// Expects the string, a zero-based start and an optional length, as in ("abcdef", 2, 3) →
        /// "cde" or ("abcdef", 2) → "cdef". Any other argument count, a value that cannot be
        /// converted to a number, or a start or length beyond the string returns an empty string
        /// instead of throwing.
        /// </summary>
        internal static object Substring(object[] p)
        {
            try
            {
                string str = p[0].ToString();
                int startpos = Convert.ToInt32(p[1]);
                if (p.Count() == 2)
                {
                    return str.Substring(startpos);
                }
                else if (p.Count() == 3)
                {
                    int length = Convert.ToInt32(p[2]);
                    return str.Substring(startpos, length);
                }
                return string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Truncates a parsable date to the start of the named component, matched
        /// case-insensitively, and returns a DateTime. Year and quarter boundaries treat
        /// CatalogManager.START_OF_YEAR, not January, as the first month of the year, and week goes
        /// back to a Sunday. A name other than the seven listed cases throws.
        /// </summary>
        internal static object TruncateDate(string date, string dateComponent)
        {
            var dtVal = DateTime.MinValue;
            var dtVal1 = DateTime.MinValue;
            // DateTime.TryParse reads the text using the current culture's conventions.
            if (DateTime.TryParse(date, out dtVal))
            {
                switch (dateComponent.ToLower())
                {
                    case "year":
                        var som = CatalogManager.CatalogManager.START_OF_YEAR;
                        // A month before the start month belongs to a year that began in the
                        // previous calendar year. With a start month of 4, a February date
                        // truncates to April 1 of the year before, while a May date truncates to
                        // April 1 of its own year.
                        var year1 = dtVal.Month - (som - 1) > 0 ? dtVal.Year : dtVal.Year - 1;
                        dtVal1 = new DateTime(year1, som, 1, 0, 0, 0);
                        break;
                    case "qtr":
                        var aprevmonth = DateTimeExtensions.GetVirtualMonth(dtVal.Month, CatalogManager.CatalogManager.START_OF_YEAR);
                        // The month from GetVirtualMonth is rounded down to the first month of its
                        // block of three by integer division: 5 → 4, 3 → 1, 12 → 10. GetRealMonth
                        // then maps that value back.
                        var realmonth = (((((aprevmonth - 1) / 3) * 3) + 1));
                        realmonth = DateTimeExtensions.GetRealMonth(realmonth, CatalogManager.CatalogManager.START_OF_YEAR);
                        // The year is taken from the quarter's start month; a start month later
                        // than the date's month lies in the previous calendar year.
                        var year2 = realmonth > dtVal.Month ? dtVal.Year - 1 : dtVal.Year;
                        dtVal1 = new DateTime(year2, realmonth, 1, 0, 0, 0);
                        break;
                    case "month":
                        dtVal1 = new DateTime(dtVal.Year, dtVal.Month, 1, 0, 0, 0);
                        break;
                    case "week":
                        // DayOfWeek counts Sunday as 0, so subtracting it lands on the Sunday on
                        // or before the date, and .Date drops the time.
                        var DayOfWeek = (int)dtVal.DayOfWeek;
                        dtVal1 = dtVal.AddDays(0 - (DayOfWeek)).Date;
                        break;
                    case "day":
                        dtVal1 = new DateTime(dtVal.Year, dtVal.Month, dtVal.Day, 0, 0, 0);
                        break;
                    case "hour":
                        dtVal1 = new DateTime(dtVal.Year, dtVal.Month, dtVal.Day, dtVal.Hour, 0, 0);
                        break;
                    case "minute":
                        dtVal1 = new DateTime(dtVal.Year, dtVal.Month, dtVal.Day, dtVal.Hour, dtVal.Minute, 0);
                        break;
                    default:
                        throw new Exception("Unknown date component");
                }
                return dtVal1;
            }
            else
            {
                // Text that TryParse rejects is handed to DisplayDateToDateTime. If that call
                // succeeds, the original string is returned rather than a DateTime; if it throws,
                // the error names the value's type as reported by ValueTypeInfo.
                try
                {
                    date.DisplayDateToDateTime();
                    return date;
                }
                catch
                {
                    var type = Quest.Analytics.Model.ValueType.ValueTypeInfo(date, false);
                    throw new Exception("Function operator TruncateDate not supported for type " + type + ".");
                }

            }
        }

        /// <summary>
        /// Week 1 is the week containing January 1, with weeks starting on Sunday, counted in the
        /// current culture's calendar.
        /// </summary>
        public static int GetWeekOfYear(DateTime date)
        {
            var ci = CultureInfo.CurrentCulture;
            var weekOfYear = ci.Calendar.GetWeekOfYear(date, CalendarWeekRule.FirstDay, DayOfWeek.Sunday);
            return weekOfYear;
        }
        /// <summary>
        /// Numbers the days from 1 for Sunday to 7 for Saturday by shifting the zero-based
        /// DayOfWeek up by one.
        /// </summary>
        public static int GetDayOfWeek(DateTime date)
        {
            var ci = CultureInfo.CurrentCulture;
            var WeekDay= ((int) ci.Calendar.GetDayOfWeek(date)+1) ;
            return WeekDay;
        }
        /// <summary>
        /// Returns 0 for Saturday and Sunday and 1 for every other day.
        /// </summary>
        public static int IsWeekDay(DateTime date)
        {
            var Weekday = date.DayOfWeek;
            if (Weekday == DayOfWeek.Saturday || Weekday == DayOfWeek.Sunday)
            {
                return 0;
            }
            return 1;
            
        }
        /// <summary>
        /// The result runs from 1 for days 1–7 up to 5 for days 29–31.
        /// </summary>
        public static int GetWeekOfMonth(DateTime date)
        {
            //Multiply by double to avoid truncation
            double day = date.Day;

            //Miranda specific: Any partial
            //week is counted as 1 for so 1/1/2000 day gives week 1, 8/1/2000 day gives week 2 
            int week = Convert.ToInt32(Math.Ceiling(day / 7));    

            return week;
        }

        /// <summary>
        /// Parses the value into a date that must match dateformat exactly. Surrounding whitespace
        /// is trimmed and the value is passed through CustomTrimBothEnds with a single quote. When
        /// TryParse accepts the value, it is rewritten in dateformat with the invariant culture and
        /// parsed back, so anything the format omits is lost: with "yyyy-MM-dd" the time of day
        /// becomes midnight. An invalid format makes ToString throw; that is caught and the
        /// unmodified value goes on to TryParseExact. Text TryParse rejects is still tried against
        /// the exact format, and failure there throws.
        /// </summary>
        public static DateTime StrToDate(string value, string dateformat)
        {
            var dtVal = DateTime.MinValue;
            value = value.Trim();
            value = value.CustomTrimBothEnds('\'');
            if (DateTime.TryParse(value, out dtVal))
            {
                try {
                    value = dtVal.ToString(dateformat, CultureInfo.InvariantCulture);
                }
                catch
                {
                    dtVal = DateTime.MinValue;
                }
            }
            if (DateTime.TryParseExact(value, dateformat, CultureInfo.InvariantCulture, DateTimeStyles.None, out dtVal))
            {
                return dtVal;
            }
            else
                throw new Exception("Can not convert to date");

        }

        /// <summary>
        /// Copies the list into an array, runs the array overload and copies the fitted values into
        /// a new list of the same length.
        /// </summary>
        public static List<double> PolynomialFit(List<double> datapoints, TrendLineDetails trendLineDetails)
        {
            var doublearray = new Double[datapoints.Count];
            for (var i = 0; i < datapoints.Count; i++)
            {
                doublearray[i] = datapoints[i];
            }
            doublearray = PolynomialFit(doublearray,trendLineDetails);
            List<double> res = new List<double>();
            foreach (var item in doublearray)
            {
                res.Add(item);
            }
            return res;
        }

        /**
		* Generates polynomial fit for 2d data points. Only Y points are input, assumes X as 1.2,3.....N
		* @summary Generates polynomial fit for 2d data points.
		* @param{double[]} datapoints Y's. Length of the array is the length of data to be predicted
		* @param{TrendLineDetails} trendLineDetails Contains Polynomial order, window, filter to be applied to dataset
        * @returns {double[]} Computation result
		*/
        public static double[] PolynomialFit(double[] datapoints, TrendLineDetails trendLineDetails)
        {
            // An empty input is returned as is, before any fitting is attempted.
            if (datapoints.Length == 0)
                return datapoints;
            var x = new double[datapoints.Length];
            for (var i = 0; i < x.Length; i++)
            {
                x[i] = i + 1;
            }
            return PolynomialFit(x, datapoints, trendLineDetails);

        }

        /**
		* Generates polynomial fit for the two datapoints.
		* @summary Generates polynomial fit or Moving & Weighted Average Filter for the dataset.
		* @param{double[]} datapointsx X's. From smallest to largest
		* @param{double[]} datapointsY Y's.
		* @param{TrendLineDetails} trendLineDetails Contains Polynomial order, window, filter to be applied to dataset
		* @returns{double[]} Computation result	
		*/
        public static double[] PolynomialFit(double[] datapointsx, double[] datapointsy, TrendLineDetails trendLineDetails)
        {
            // The result has one entry per X value; an option the switch below does not handle
            // leaves every entry at zero.
            var res = new double[datapointsx.Length];
            var xOrg = new double[datapointsx.Length];
            
            //Make a copy of original data
            datapointsx.CopyTo(xOrg, 0);

            int info;
            var option = trendLineDetails.Option;
            // alglib's polynomialfit takes a count of basis functions, which is one more than the
            // degree. Linear and Logarithmic therefore pass 2, a straight line, and Polymonial
            // passes the requested degree plus one: a degree of 3 passes 4.
            var degree = trendLineDetails.Degree;
            //Find Fit out
            if (option == TrendOption.Logarithmic || option == TrendOption.Linear)
            {
                degree = 2;
            }
            else
                degree++;

            // For Logarithmic, the X values are replaced by their natural logs, so the
            // straight-line fit becomes y = a + b·ln x. This needs positive X values, which the
            // 1..N values from the single-array overload are.
            for (var i = 0; i < xOrg.Length; i++)
            {
                if (option == TrendOption.Logarithmic)
                {
                    
                    xOrg[i] = Math.Log(xOrg[i]);
                }
            }
            
            if (datapointsx.Length != 0 || datapointsy.Length != 0) //Atleast some data is there
            {
                switch (option)
                {
                    case TrendOption.Linear:
                    case TrendOption.Logarithmic:
                    case TrendOption.Polymonial:
                        alglib.barycentricinterpolant barycentric;
                        alglib.polynomialfitreport poly;
                        alglib.polynomialfit(xOrg, datapointsy, degree, out info, out barycentric, out poly);
                        for (var i = 0; i < res.Length; i++)
                        {
                            // The fitted curve is evaluated back at each X (log-transformed for
                            // Logarithmic), giving one fitted Y per input point in the same order.
                            res[i] = alglib.barycentriccalc(barycentric, xOrg[i]);
                        }
                        break;
                    case TrendOption.Moving_Average:
                    case TrendOption.Weighted_Moving_Average:
                    case TrendOption.Linear_Regression:
                        // The three averaging options do not use X. They pass the Y values, the
                        // filter AlgFilter picks from MovingAvgType and the Window size to
                        // alglib.filterx, whose output replaces res.
                        alglib.filterx(datapointsy, AnalyticalFunctions.AlgFilter(trendLineDetails.MovingAvgType), trendLineDetails.Window, 0, -1, out res);
                        break;
                }
            }
            return res;
        }

        /// <summary>
        ///  Generates Cluster for the datapoints
        /// </summary>
        /// <param name="datapoints"></param>
        /// <param name="noOfClusters"></param>
        /// <param name="clusterCenters"></param>
        /// <param name="clusterIndices"></param>
        /// <returns></returns>
        public static bool Kmeans(Double[,] datapoints, int noOfClusters, ref Double[,] clusterCenters,ref int[] clusterIndices)
        {
            // Each row of datapoints is one point and each column one dimension. alglib clusters
            // with 3 restarts and writes the centres and each point's cluster index into the two
            // ref arrays. Only an info value of 1 returns true.
            var repeats = 3;//Number of times to be repeated
            var npoints = datapoints.GetLength(0);
            var ndims = datapoints.GetLength(1);
            var info = -1;
            alglib.kmeansgenerate(datapoints, npoints, ndims, noOfClusters, repeats, out info, out clusterCenters, out clusterIndices);
            if (info == 1)
                return true;
            return false;
        }

        /// <summary>
        /// Runs a one-sample sign test of the data against its own median from Median; the
        /// two-tailed and right-tailed p-values come back through the ref parameters.
        /// </summary>
        public static void ChiSqrTest_Sign(double[] datapoints, ref double bothtail, ref double righttail, double lefttail)
        {
            var M = Median(datapoints);
            alglib.onesamplesigntest(datapoints, datapoints.Length, M, out bothtail, out lefttail, out righttail);
        }

        /// <summary>
        /// Runs alglib's one-sample variance test against the sample variance from
        /// GetSampleMoments; the two-tailed and right-tailed p-values come back through the ref
        /// parameters.
        /// </summary>
        public static void ChiSqrTest_Variance(double[] datapoints, ref double bothtail, ref double righttail, double lefttail)
        {
            var Variance = GetSampleMoments(datapoints, SampleMoments.Variance);
            alglib.onesamplevariancetest(datapoints, datapoints.Length, Variance, out bothtail,out lefttail,out righttail);
        }

        public static double Median(double[] sample)
        {
            var Length = sample.Length;
            var Result = 0.00d;
            alglib.samplemedian(sample, Length, out Result);
            return Result;
        }

        public static double Percentile(double[] sample,double p)
        {
            var Length = sample.Length;
            var Result = 0.00d;
            // The percentile arrives on a 0–100 scale while alglib takes a fraction, so 90 becomes
            // 0.9.
            p= p/100.00d;
            alglib.samplepercentile(sample,Length,p, out Result);
            return Result;
        }

        public static double GetSampleMoments(double[] sample, SampleMoments samplemomentType)
        {
            var Mean = 0.00d;
            var Variance = 0.00d;
            var Skewness = 0.00d;
            var Kurtosis = 0.00d;
            // All four moments are computed in one call and only the requested one is returned;
            // any other enum value returns 0.
            alglib.samplemoments(sample, out Mean, out Variance, out Skewness, out Kurtosis);
            switch (samplemomentType)
            {
                case SampleMoments.Kurtosis:
                    return Kurtosis;
                case SampleMoments.Skewness:
                    return Skewness;
                case SampleMoments.Variance:
                    return Variance;
                default:
                    return 0.00d;
            }
        }

        /// <summary>
        /// Maps the filter setting to alglib's filter type; any value not listed falls back to a
        /// plain mean.
        /// </summary>
        public static alglib.filtertype AlgFilter(FilterType type)
        {
            switch (type)
            {
                case FilterType.Weighted_Mean:
                    return alglib.filtertype.wmean;
                case FilterType.Mean:
                    return alglib.filtertype.mean;
                case FilterType.Median:
                    return alglib.filtertype.median;
                default:
                    return alglib.filtertype.mean;
            }
        }

        /// <summary>
        /// Gives the display label for a trend option, the inverse of GetTrendOptionFromString.
        /// Polymonial is labelled "Polynomial", and an unlisted value gives an empty string.
        /// </summary>
        public static string GetStringFromTrendOption(TrendOption TO)
        {
            string Option = string.Empty;
            switch (TO)
            {
                case TrendOption.Linear:
                    Option = "Linear";
                    break;
                case TrendOption.Linear_Regression:
                    Option = "Linear Regression";
                    break;
                case TrendOption.Logarithmic:
                    Option = "Logarithmic";
                    break;
                case TrendOption.Moving_Average:
                    Option = "Moving Average";
                    break;
                case TrendOption.Polymonial:
                    Option = "Polynomial";
                    break;
                case TrendOption.Weighted_Moving_Average:
                    Option = "Weighted Moving Average";
                    break;
            }
            return Option;
        }

        /// <summary>
        /// Labels are matched exactly and case-sensitively; null or an unrecognised label gives
        /// Linear.
        /// </summary>
        public static TrendOption GetTrendOptionFromString(string Option)
        {
            var TO = TrendOption.Linear;
            if (Option != null)
            {
                switch (Option)
                {
                    case "Linear":
                        TO = TrendOption.Linear;
                        break;
                    case "Linear Regression":
                        TO = TrendOption.Linear_Regression;
                        break;
                    case "Logarithmic":
                        TO = TrendOption.Logarithmic;
                        break;
                    case "Moving Average":
                        TO = TrendOption.Moving_Average;
                        break;
                    case "Polynomial":
                        TO = TrendOption.Polymonial;
                        break;
                    case "Weighted Moving Average":
                        TO = TrendOption.Weighted_Moving_Average;
                        break;
                }
            }
            return TO;
        }
    }
}
