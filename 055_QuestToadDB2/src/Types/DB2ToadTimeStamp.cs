using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlTypes;
using IBM.Data.DB2Types;
using System.Globalization;
using Quest.Toad.Notification;
namespace Quest.Toad.DB2.Types
{
    /// <summary>
    /// TimeStamp Wapper class that addresses DB2's imperfect nanosecond support in Metadata and datetime variables.
    /// </summary>
    [Serializable]
    public struct DB2ToadTimeStamp : IComparable, INullable,IConvertible, IFormattable
    {
        /// <summary>
        /// Holds timestamps with precision.
        /// </summary>
        private readonly DateTime? _dateTime;
        /// <summary>
        /// Holds timestamps' timezone offset. Can contain null values if there is no timezone information.
        /// </summary>
        private readonly TimeSpan? _offSet;

        // Default value for Fraction
        private const string fractionDefault = "0";
        /// <summary>
        /// Holds second fraction value in string form(FF12), will be useful if implement IDataReader.GetTimeStamp()
        /// </summary>
        private string m_fraction;

        /// <summary>
        /// Precision for ToadDB2Timestamp implicit or explicit conversion.
        /// </summary>
        private int m_precision;

        /// <summary>
        /// Used for DB2TimeStamp conercion
        /// </summary>
        public int Precision
        {
            get { return m_precision; }
            set { m_precision = value; }
        }


        /// <summary>
        /// Recent added string accessor for second fraction
        /// </summary>
        public string Fraction
        {
            get { return m_fraction ?? fractionDefault; }
            set { m_fraction = value; }
        }

        /// <summary>
        /// Gets the value of a second fraction in value type
        /// </summary>
        public decimal PicoSeconds
        {
            get
            {
                return ConvertToPicoseconds(Fraction);
            }
        }

        public string PicoSecondsString
        {
            get
            {
                // Use 10000000000000,STRING TYPE OF "PicoSeconds",BECAUSE "m_fraction" MAY LOSE "0"
                string padded = this.Fraction;
                for (int i = 0; i < 12 - this.Fraction.Length; i++)
                {
                    padded += "0";
                }
                return padded;
            }
        }

        /// <summary>
        /// Constructor that converts .net DASA.DateTime to nullable DB2ToadTimeStamp
        /// </summary>
        /// <param name="dt"></param>
        public DB2ToadTimeStamp(DateTime dt)
        {
            // Calculate second fraction/microseconds
            long microseconds = dt.Ticks % TimeSpan.TicksPerSecond;
            // Ticks carry 7 fractional digits (100 ns units), so multiplying by 100000 gives a
            // 12-digit picosecond count; e.g. 1234567 ticks becomes 123456700000.
            m_fraction = (microseconds * 100000L).ToString();
            // Left-pads with zeros so the fraction is always 12 digits; a fraction of 5 ticks
            // would otherwise read as a larger value when compared or formatted.
            if (m_fraction.Length < 12)
            {
                int count = 12 - m_fraction.Length;
                for (int i = 0; i < count; i++)
                {
                    m_fraction = "0" + m_fraction;
                }
            }
            this.m_precision = 12;
            _dateTime = dt;
            _offSet = null;
        }

        /// <summary>
        /// Converts a DB2TimeStamp into DB2ToadTimeStamp.
        /// </summary>
        /// <param name="DB2dt"></param>
        public DB2ToadTimeStamp(DB2TimeStamp DB2dt)
        {
            m_fraction = fractionDefault;
            // Scripter could return null value, '0000-01-01-00.00.00.000000000000'                 
            if (DB2dt.IsNull)
            {
                _dateTime = null;
            }
            else
            {
                // The string form of DB2TimeStamp is parsed by position, so hour 24 is handled and
                // the fraction digits are kept in m_fraction.
                _dateTime = ConvertDB2Midnight(DB2dt.ToString(), out m_fraction);
            }
            m_precision = DB2dt.Precision;
            _offSet = null;
        }

        /// <summary>
        /// Converts https://www.ibm.com/support/knowledgecenter/SSEPGG_10.5.0/com.ibm.db2.luw.apdv.dotnet.doc/doc/c0054868.html into DB2ToadTimeStamp.
        /// </summary>
        /// <param name="offset"></param>
        public DB2ToadTimeStamp(DB2TimeStampOffset offset)
        {
            m_fraction = fractionDefault;
            m_precision = offset.Precision;
            if (offset.IsNull)
            {
                _dateTime = null;
                _offSet = null;
                return;
            }
            _dateTime = ConvertDB2Midnight(offset.ToString(), out m_fraction);
            try
            {
                _offSet = offset.TimeZoneOffset;
            }
            catch (Exception _ex)
            {
                _offSet = null;
                NotificationManager.PreProcessException(_ex);
            }
        }

        // IBM Timestamp with the timezone offset is now in a secondfraction-offset(+09:00) parsed as DB2TimeStampOffset            
        /// <summary>
        /// Main overload constructor
        /// </summary>
        /// <param name="str">string value of datetime</param>
        public DB2ToadTimeStamp(string str)
        {
            m_fraction = fractionDefault;
            m_precision = 12;
            _dateTime = null;
            _offSet = null;

            try
            {
                if (string.IsNullOrEmpty(str))
                {
                    _dateTime = null;
                    _offSet = null;
                    return;
                }
                bool parsePerformedAndSuccessFul = false;
                // Used to split timezone and datetime, contains condition that aviod other case which contains "-" for example:"-0001-11-30-00.00.00.000000000000"
                string timestampText = str;
                char[] separator = new char[] { '/', '-', '.', ':', ' ' };
                string[] splitSTR = timestampText.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                // First attempt - Parse as DB2TimeStamp
                try
                {
                    DB2TimeStamp dtValue = DB2TimeStamp.Parse(str, 12);
                    m_precision = dtValue.Precision;
                    string dtValueWithDOW = dtValue.ToString();
                    // ---------------------------------------trim
                    string dtValueWithoutDOW;
                    // Assumes the string form ends with exactly 12 fraction digits after a
                    // separator; the date part is everything before that separator.
                    m_fraction = dtValueWithDOW.Substring(dtValueWithDOW.Length - 12, 12);
                    dtValueWithoutDOW = dtValueWithDOW.Substring(0, dtValueWithDOW.Length - 13);
                    // ----------------------------
                    dtValue = DB2TimeStamp.Parse(str);
                    DateTime dt = new DateTime(Convert.ToInt32(dtValue.Value.Year), Convert.ToInt32(dtValue.Value.Month), Convert.ToInt32(dtValue.Value.Day)
                        , Convert.ToInt32(dtValue.Value.Hour), Convert.ToInt32(dtValue.Value.Minute), Convert.ToInt32(dtValue.Value.Second), 0);
                    _dateTime = dt;
                    _offSet = null;
                    parsePerformedAndSuccessFul = true;
                }
                catch
                {
                    parsePerformedAndSuccessFul = false;
                }

                // Second attempt - Parse as DB2TimeStampOffset
                try
                {
                    if (parsePerformedAndSuccessFul == false)
                    {
                        DB2TimeStampOffset dtValue_with_offset = DB2TimeStampOffset.Parse(str, 12);
                        string dtValueWithDOW = dtValue_with_offset.ToString();
                        // In the offset form the last 6 characters hold the offset (such as
                        // +09:00), so the 12 fraction digits end 6 characters before the end.
                        m_fraction = dtValueWithDOW.Substring(dtValueWithDOW.Length - 18, 12);
                        m_precision = dtValue_with_offset.Precision;
                        _offSet = dtValue_with_offset.TimeZoneOffset;
                        // ---------------------------------------trim
                        string dtValueWithoutDOW;
                        dtValueWithoutDOW = dtValueWithDOW.Substring(0, dtValueWithDOW.Length - 19);

                        // ----------------------------
                        dtValue_with_offset = DB2TimeStampOffset.Parse(str);
                        DateTime dt = new DateTime(Convert.ToInt32(dtValue_with_offset.Value.Year), Convert.ToInt32(dtValue_with_offset.Value.Month), Convert.ToInt32(dtValue_with_offset.Value.Day)
                            , Convert.ToInt32(dtValue_with_offset.Value.Hour), Convert.ToInt32(dtValue_with_offset.Value.Minute), Convert.ToInt32(dtValue_with_offset.Value.Second), 0);
                        _dateTime = dt;
                        parsePerformedAndSuccessFul = true;
                    }
                }
                catch
                {
                    parsePerformedAndSuccessFul = false;
                }

                // Third attempt - Parse as C# DateTime
                if (parsePerformedAndSuccessFul == false)
                {
                    DateTime MysqlDateTime;

                    // DateTime.TryParse depends on the current culture, so the same string can
                    // parse on one machine and fail on another.
                    if (DateTime.TryParse(str, out MysqlDateTime))
                    {
                        parsePerformedAndSuccessFul = true;
                        _dateTime = MysqlDateTime;
                        m_precision = 12;
                    }
                    else
                    {
                        parsePerformedAndSuccessFul = false;
                    }

                    // More than six parts means a fraction is present after the seconds; the last
                    // part can still carry an offset, which TrimTimeZone strips.
                    if (splitSTR.Length > 6)
                    {

                        // 23.34.343.000099001055+08:00
                        if (ConvertToPicoseconds(splitSTR[splitSTR.Length - 1]) > 0)
                        {
                            string trimmedFraction = TrimTimeZone(splitSTR[splitSTR.Length - 1]);

                            m_fraction = trimmedFraction;
                        }
                    }
                }

                // Fourth attempt - Build the DateTime from the split parts
                if (parsePerformedAndSuccessFul == false)
                {
                    try
                    {
                        // Assumes the order year, month, day, hour, minute, second; any missing or
                        // non-numeric part throws, and the catch leaves the value unparsed.
                        DateTime dt = new DateTime(Convert.ToInt32(splitSTR[0]), Convert.ToInt32(splitSTR[1]), Convert.ToInt32(splitSTR[2])
                        , Convert.ToInt32(splitSTR[3]), Convert.ToInt32(splitSTR[4]), Convert.ToInt32(splitSTR[5]), 0);
                        _dateTime = dt;
                        parsePerformedAndSuccessFul = true;

                    }
                    catch
                    {
                        parsePerformedAndSuccessFul = false;
                    }
                }

                // Final Attempt to parse as DateTimeOffset
                // Not naive, converts datetimes w/o seconds and w/o offsets.
                if (parsePerformedAndSuccessFul == false)
                {
                    // Nine or more parts means there is room for a fraction and an offset; with
                    // fewer parts the offset is left null.
                    if (splitSTR.Length >= 9)
                    {
                        DateTimeOffset dts;
                        string[] formats = { "yyyy-MM-dd-HH.mm.ss.ffffff", "yyyy-MM-dd-HH.mm.ss.ffffffz", "yyyy-MM-dd-HH.mm.ss.ffffffzz", "yyyy-MM-dd-HH.mm.ss.ffffffzzz", "yyyy-MM-dd-HH.mm.ss.ffffff z", "yyyy-MM-dd-HH.mm.ss.ffffff zz", "yyyy-MM-dd-HH.mm.ss.ffffff zzz" };

                        if (DateTimeOffset.TryParse(str, out dts))
                        {
                            _offSet = dts.Offset;
                        }
                        else if (DateTimeOffset.TryParseExact(str, formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out dts))
                        {
                            _offSet = dts.Offset;
                        }
                        else
                        {
                            _offSet = null;

                        }
                    }
                    else
                    {
                        _offSet = null;
                    }
                }

            }
            catch
            {
                // A failure anywhere above falls back to positional parsing, which throws
                // ApplicationException if the string is not in the yyyy-MM-dd-HH.mm.ss layout.
                _dateTime = ConvertDB2Midnight(str, out m_fraction);
                _offSet = null;
            }
        }

        /// <summary>
        /// Scales the fraction digits to picoseconds based on their count; "5" becomes 500000000000
        /// and "000000000001" becomes 1. An unparsable fraction gives 0.
        /// </summary>
        static decimal ConvertToPicoseconds(string secondFraction)
        {
            secondFraction = TrimTimeZone(secondFraction);

            int result = secondFraction.Length - 12;

            decimal Time;
            Time = new decimal();
            decimal.TryParse(secondFraction, out Time);
            // A negative exponent scales up: with 6 digits the divisor is 10^-6, so "123456" gives
            // 123456000000.
            return Time / (decimal)Math.Pow(10, result);
        }
        /// <summary>
        /// Cuts the fraction at the first '+', or else at the first '-', so "000099001055+08:00"
        /// becomes "000099001055".
        /// </summary>
        private static string TrimTimeZone(string secondFraction)
        {
            if (secondFraction.Contains("+") || secondFraction.Contains("-"))
            {
                int cutAt = secondFraction.IndexOf("+") != -1 ? secondFraction.IndexOf("+") : secondFraction.IndexOf("-"); // TS-4737 -; TS-3117 +
                secondFraction = secondFraction.Substring(0, cutAt);
            }
            return secondFraction;
        }

        /// <summary>
        /// Goes through the DateTime constructor first for the fraction and precision, then sets
        /// the offset, which that constructor leaves null.
        /// </summary>
        public DB2ToadTimeStamp(DateTimeOffset dateTimeOffset)
            : this(dateTimeOffset.DateTime)
        {
            _offSet = dateTimeOffset.Offset;
        }

        /// <summary>
        /// Checks if DB2ToadTimestamp instance contains value
        /// </summary>
        public bool IsNull
        {
            get { return !_dateTime.HasValue; }
        }

        /// <summary>
        /// Gets underlying DateTime value, or <see cref="DateTime.MinValue" /> if the <see cref="IsNull" />
        /// </summary>
        /// <returns></returns>
        public DateTime DTValue
        {
            get
            {
                return _dateTime.GetValueOrDefault(DateTime.MinValue);
            }
        }


        public TimeSpan? Offset { get { return _offSet; } }

        private DateTimeOffset GetDateTimeOffset()
        {
            // A null offset is treated as UTC, so a timestamp with no zone compares equal to the
            // same wall time at +00:00.
            return new DateTimeOffset(DTValue.Ticks, Offset.GetValueOrDefault(TimeSpan.Zero));
        }

        #region IComparable Members

        /// <summary>
        /// Required by <see cref="IComparable" />
        /// </summary>
        /// <param name="obj">Value input</param>
        /// <returns>Comparison between its underlying DateTime object and another</returns>
        int IComparable.CompareTo(object obj)
        {
            if (obj is DB2ToadTimeStamp)
            {
                DB2ToadTimeStamp other = (DB2ToadTimeStamp)obj;
                if (IsNull || other.IsNull)
                    return (IsNull ? 0 : 1) - (other.IsNull ? 0 : 1);
                int compare = GetDateTimeOffset().CompareTo(other.GetDateTimeOffset());
                if (compare == 0)
                    compare = m_fraction.CompareTo(other.m_fraction);
                return compare;
            }
            else
                throw new InvalidCastException(
                   String.Format("Invalid type {0} in comparison", obj.GetType()));
        }

        #endregion
        public override bool Equals(object obj)
        {
            return obj is DB2ToadTimeStamp
                && ((IComparable)obj).CompareTo(this) == 0;
        }

        /// <summary>
        /// Hashes only the whole DateTime; values that differ in fraction or offset may share a
        /// hash, which is allowed for equal-or-not values.
        /// </summary>
        public override int GetHashCode()
        {
            return DTValue.GetHashCode();
        }

        /// <summary>
        /// Basic ToString method.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return ToIBMTimeStampString();
        }
        public string ToIBMTimeStampString()
        {
            // With an offset, the offset form is used so the zone is kept in the output.
            if (Offset != null)
                return ((DB2TimeStampOffset)this).ToString();
            else
                return ((DB2TimeStamp)this).ToString();
        }
        /// <summary>
        /// Overloads current format provider to accept a format string
        /// </summary>
        /// <param name="format"></param>
        /// <returns></returns>
        //TS-31194 - ToString called on the DB2ToadTimeStamp which needs to return a data time format not supported by the DB2Timestamp.
        /// Removed overide keyword to allow format string to be passed into the object where needed.
        public string ToString(string format)
        {
            return ToString(format, CultureInfo.CurrentCulture);
        }
        /// <summary>
        /// Overloads current format provider to format by user specifications
        /// </summary>
        /// <param name="format"></param>
        /// <returns></returns>
        //TS-31194 - ToString called on the DB2ToadTimeStamp which needs to return a data time format not supported by the DB2Timestamp.
        /// Removed overide keyword to allow format string to be passed into the object where needed.
        public string ToString(string format, IFormatProvider formatProvider)
        {
            StringBuilder strbuild = new StringBuilder(50);
            if (format == null)
            {
                return DTValue.ToString();
            }
            // Only formats containing "f" other than the standard single-letter "f" pattern are
            // checked.
            bool isFSpecified = format.Contains("f") && format != "f";
            string frac = string.Empty;
            if (isFSpecified)
            {
                int firstFindAt = format.IndexOf("f");
                int fCount = 0;

                //this is roundoff the microsecond and nanosecond
                for (int currPos = firstFindAt; currPos != -1; currPos++, currPos = format.IndexOf("f", currPos))
                {
                    fCount++;
                }
                string partToReplace = format.Substring(firstFindAt, fCount);
                if (Fraction.ToString().Length >= fCount)
                {
                    frac = Fraction.ToString().Substring(0, fCount);
                }
                else
                {
                    frac = Fraction.ToString();
                }
                if (frac.Length > partToReplace.Length)
                {

                    string newfrac = frac.Substring(0, partToReplace.Length);
                    int tocheck = 0;
                    int.TryParse(frac[partToReplace.Length].ToString(), out tocheck);



                    // Rounds half up on the digit that is dropped. A last digit of 9 becomes "10"
                    // with no carry, so the result gains one digit.
                    if (tocheck >= 5)
                    {
                        int tofix = 0;
                        int.TryParse(newfrac[newfrac.Length - 1].ToString(), out tofix);
                        tofix++;
                        newfrac = newfrac.Remove(newfrac.Length - 1);
                        newfrac += tofix.ToString();
                        

                    }

                    frac = newfrac;
                }

                // The fraction digits are put literally in place of the f's before DateTime
                // formatting; a digit that is also a format specifier would still be read as a
                // literal number.
                format = format.Replace(partToReplace, frac);
            }

            if (format == "O" || format == "o")
            {
                strbuild.AppendFormat(formatProvider, "{0:s}", DTValue);
                if (PicoSecondsString != null && PicoSecondsString.Length >= 7)
                {
                    // The round-trip format gets seven fraction digits after the point, matching
                    // DateTime's 100 ns resolution.
                    strbuild.Append("."+PicoSecondsString, 0, 8);
                }
                else if (PicoSecondsString != null)
                {
                    string zeros = "";
                    for(int i = 8 - PicoSecondsString.Length; i > 0;i--)
                    {
                        zeros += "0";
                    }
                    strbuild.Append("." + PicoSecondsString+zeros, 0, 8);
                }
                else
                {
                    strbuild.Append(".0000000");
                }


            }
            else
            {
                strbuild.AppendFormat(formatProvider, "{0:" + format + "}", DTValue);
            }
            if (this.Offset != null)
            {
                // The offset is appended after a space in the form +hh:mm.
                strbuild.Append(" " + new DateTimeOffset(DTValue, this.Offset.Value).ToString("zzz"));
            }
            return strbuild.ToString();


        }
        #region - Explicit Operators -

        /// <summary>
        /// Obtains the precise equivalent of the <seealso cref="DB2ToadTimeStamp" />
        /// converts it to a <seealso cref="DateTime" /> precisely accurate equivalent
        /// </summary>
        /// <param name="obj">Accepts a <see cref="DB2ToadTimeStamp" /> object to funnel through the explicit conversion.</param>
        /// <returns></returns>
        public static explicit operator DateTime(DB2ToadTimeStamp obj)
        {
            return obj.DTValue;
        }

        /// <summary>
        /// Obtains a <see cref="DB2ToadTimeStamp" />'s current and precise value, passes its values 
        /// to a 7 part, default constructor for getting an instance of a new <seealso cref="DB2TimeStamp">DB2 Timestamp</seealso>.
        /// </summary>
        /// <param name="obj">Accepts a <see cref="DB2ToadTimeStamp" /> object to funnel through the explicit conversion.</param>
        /// <returns></returns>
        public static explicit operator DB2TimeStamp(DB2ToadTimeStamp obj)
        {
            //Gets a DateTime Precision equivalent of the DB2ToadTimeStamps value.
            DateTime simpleDate = obj.DTValue;
            // uses the simpleDates Properties' values, breaks obj into parts and returns a precisely equivalent 
            // DB2TimeStamp instance.
            return new DB2TimeStamp(simpleDate.Year, simpleDate.Month, simpleDate.Day,
                simpleDate.Hour, simpleDate.Minute, simpleDate.Second, (long)obj.PicoSeconds, obj.Precision);
        }

        /// <summary>
        /// Obtains a <see cref="DB2ToadTimeStamp" />'s current, offset and precise value, passes its values 
        /// to a 8 part, default constructor for getting an instance of a new <seealso cref="DB2TimeStampOffset">DB2 timestamp, <br />with offset, <seealso cref="Offset" />, handling.</seealso>.
        /// </summary>
        /// <param name="obj">Accepts a <see cref="DB2ToadTimeStamp" /> object to funnel through the explicit conversion.</param>
        /// <returns></returns>
        public static explicit operator DB2TimeStampOffset(DB2ToadTimeStamp obj)
        {
            //Gets a DateTime Precision equivalent of the DB2ToadTimeStamps value.
            DateTime simpleDate = obj.DTValue;
            // A null offset becomes zero, so converting and converting back gives +00:00 and not
            // null.
            TimeSpan offset = obj.Offset.HasValue ? obj.Offset.Value : TimeSpan.Zero;
            // uses the simpleDates Properties' values and the TimeSpan offset, breaks obj into parts and returns a 
            // precisely equivalent DB2TimeStamp instance.
            return new DB2TimeStampOffset(simpleDate.Year, simpleDate.Month, simpleDate.Day,
                simpleDate.Hour, simpleDate.Minute, simpleDate.Second, (long)obj.PicoSeconds, obj.Precision, offset);
        }

        //Truncates trailing nano and secondfraction precision.
        //This way it can be contained as simple DateTime
        public static explicit operator DB2ToadTimeStamp(string str)
        {
            return new DB2ToadTimeStamp(str);
        }

        #endregion
        #region - IConvertible Members -

        TypeCode IConvertible.GetTypeCode()
        {
            return TypeCode.DateTime;
        }

        bool IConvertible.ToBoolean(IFormatProvider provider)
        {
            return Convert.ToBoolean(DTValue);
        }

        byte IConvertible.ToByte(IFormatProvider provider)
        {
            return Convert.ToByte(DTValue);
        }

        char IConvertible.ToChar(IFormatProvider provider)
        {
            return Convert.ToChar(DTValue);
        }

        DateTime IConvertible.ToDateTime(IFormatProvider provider)
        {
            return DTValue;
        }

        decimal IConvertible.ToDecimal(IFormatProvider provider)
        {
            return Convert.ToDecimal(DTValue);
        }

        double IConvertible.ToDouble(IFormatProvider provider)
        {
            return Convert.ToDouble(DTValue);
        }

        short IConvertible.ToInt16(IFormatProvider provider)
        {
            return Convert.ToInt16(DTValue);
        }

        int IConvertible.ToInt32(IFormatProvider provider)
        {
            return Convert.ToInt32(DTValue);
        }

        long IConvertible.ToInt64(IFormatProvider provider)
        {
            return Convert.ToInt64(DTValue);
        }

        sbyte IConvertible.ToSByte(IFormatProvider provider)
        {
            return Convert.ToSByte(DTValue);
        }

        float IConvertible.ToSingle(IFormatProvider provider)
        {
            return Convert.ToSingle(DTValue);
        }

        string IConvertible.ToString(IFormatProvider provider)
        {
            return Convert.ToString(DTValue);
        }

        object IConvertible.ToType(Type conversionType, IFormatProvider provider)
        {
            return ((IConvertible)DTValue).ToType(conversionType, provider);
        }

        ushort IConvertible.ToUInt16(IFormatProvider provider)
        {
            return ((IConvertible)DTValue).ToUInt16(provider);
        }

        uint IConvertible.ToUInt32(IFormatProvider provider)
        {
            return ((IConvertible)DTValue).ToUInt32(provider);
        }

        ulong IConvertible.ToUInt64(IFormatProvider provider)
        {
            return ((IConvertible)DTValue).ToUInt64(provider);
        }
        #endregion

        /// <summary>
        /// Reads fixed positions from the yyyy-MM-dd-HH.mm.ss[.fraction] layout. Hour 24:00:00 is
        /// turned into midnight of the next day.
        /// </summary>
        private static DateTime ConvertDB2Midnight(string oldval, out string fraction)
        {
            try
            {
                int year = Convert.ToInt32(oldval.Substring(0, 4));
                int month = Convert.ToInt32(oldval.Substring(5, 2));
                int day = Convert.ToInt32(oldval.Substring(8, 2));
                int hour = Convert.ToInt32(oldval.Substring(11, 2));
                int minute = Convert.ToInt32(oldval.Substring(14, 2));
                int second = Convert.ToInt32(oldval.Substring(17, 2));
                bool minusOneDay = false;
                if (hour == 24 && minute == 0 && second == 0)
                {
                    // TS-15648 - fix for sql errors on timestamp values  
                    minusOneDay = true;
                    hour = 0;
                }
                DateTime ret = new DateTime(year, month, day, hour, minute, second);
                // The fraction starts at index 20, after the separator that follows the seconds.
                if (oldval.Length > 19)
                {
                    fraction = TrimTimeZone(oldval.Substring(20));
                }
                else
                {
                    fraction = fractionDefault;
                }

                if (minusOneDay)
                {
                    // TS-15698 protection against DateTime.MaxValue & MinValue, yet again
                    if (year == 9999 && month == 12 && day == 31)
                    {
                        // e.g. 9999-12-31-24.00.00 => 9999-12-30-00.00.00
                        ret = ret.Subtract(TimeSpan.FromHours(24));
                    }
                    else
                    {
                        ret = ret.AddDays(1);
                    }
                }
                return ret;
            }
            catch (Exception ex)
            {
                // Any failure, including a string that is too short, comes out as an
                // ApplicationException that wraps the original.
                throw new ApplicationException(ex.Message, ex);
            }
        }
    }
}
