/*
 * Formats DateTime values as display, database and compact key strings, and maps calendar months
 * onto a year that starts in a chosen month. The nullable overloads return the text "{null}" when
 * there is no value. GetVirtualMonth renumbers months so the start month becomes 1, most quarter
 * and year helpers build on it, and GetRealMonth reverses it.
 */
using System;

namespace Quest.Analytics.Utils
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// MMM is the month abbreviation of the current culture, and HH is a 24-hour clock.
        /// </summary>
        public static string toDisplayString(this DateTime s, bool includeTime)
        {
            if (includeTime)
                return s.ToString("dd-MMM-yyyy HH:mm:ss");
            else
                return s.ToString("dd-MMM-yyyy");
        }

        public static string toDisplayString(this DateTime? dateTime, bool includeTime)
        {
            if (dateTime.HasValue)
            {
                DateTime dt = dateTime.Value;
                if (includeTime)
                    return dt.ToString("dd-MMM-yyyy HH:mm:ss");
                else
                    return dt.ToString("dd-MMM-yyyy");
            }
            return "{null}";
        }

    


        public static string toIMDDBFormat(this DateTime? dateTime)
        {
            if (dateTime.HasValue)
            {
                return dateTime.Value.ToString("yyyy-MM-dd HH:mm:ss");
            }
            return "{null}";
        }



           public static string GetDisplayTime(this DateTime? time)
        {
            if (time.HasValue)
                return time.Value.ToString("HH:mm:ss");
            return "{null}";

        }



           public static string GetDisplayTime(this DateTime time)
           {
               return time.ToString("HH:mm:ss");

           }
        
        public static string toSmartKeyString(this DateTime s)
        {
            return s.ToString("yyyyMMddHHmmss");
        }

        public static string toSmartKeyString(this DateTime? s)
        {
            if(s.HasValue)
            return s.Value.ToString("yyyyMMddHHmmss");
            return "{null}";
        }

        public static string toTimeSmartKeyString(this DateTime s)
        {
            return s.ToString("HHmmss");
        }

        public static string toSmartDateKeyString(this DateTime s)
        {
            return s.ToString("yyyyMMdd");
        }

        public static string toSmartTimeKeyString(this DateTime s)
        {
            return s.ToString("HHmmss");
        }

        /// <summary>
        /// For a TimeSpan, hh is the hours component (0 to 23) and whole days are left out, so 1
        /// day 2 hours gives 020000.
        /// </summary>
        public static string toSmartTimeKeyString(this TimeSpan s)
        {
            return s.ToString("hhmmss");
        }

    

        /// <summary>
        /// Zero-padded, so day 5 gives "05"; GetYear pads to four digits and the other parts to
        /// two.
        /// </summary>
        public static string GetDay(this DateTime dt)
        {
            return dt.Day.ToString().PadLeft(2,'0');
        }

        public static string GetYear(this DateTime dt)
        {
            return dt.Year.ToString().PadLeft(4, '0');
        }

        public static string GetMonth(this DateTime dt)
        {
            return dt.Month.ToString().PadLeft(2, '0');
        }

        public static string GetHour(this DateTime dt)
        {
            return dt.Hour.ToString().PadLeft(2, '0');
        }

        public static string GetMinute(this DateTime dt)
        {
            return dt.Minute.ToString().PadLeft(2, '0');
        }
       
        public static string GetSecond(this DateTime dt)
        {
            return dt.Second.ToString().PadLeft(2, '0');
        }
      

        public static string GetQuarter(this DateTime dt,int startofYear)
        {
            return GetQuarter(dt.Month,startofYear);
        }

        /// <summary>
        /// Computes (virtual month - 1) / 3 with no wrap: with a January start, May gives Q1 and
        /// February gives Q0.
        /// </summary>
        public static string GetLastQuarter(this DateTime dt,int startofYear)
        {
            return "Q" + ((GetVirtualMonth(dt.Month,startofYear) - 1) / 3).ToString();
        }

        /// <summary>
        /// With startofYear 4, April gives 1, March gives 12 and January gives 10.
        /// </summary>
        public static int GetVirtualMonth(this int month, int startofYear)
        {
            if (startofYear == 1) return month;
            int mm = (month) - (startofYear - 1);
            if (mm > 0) return mm;
            return 12 - Math.Abs(mm);
        }
        /// <summary>
        /// With startOfYear 4, virtual 1 gives 4 and virtual 10 gives 13 - 12 = 1.
        /// </summary>
        public static int GetRealMonth(this int month, int startOfYear)
        {
            if (startOfYear == 1) return month;
            int mm = (month) + (startOfYear - 1);
            if (mm <= 12) return mm;
            return mm - 12;
        }

        /// <summary>
        /// The virtual month is below the real month exactly for months from startofYear onward,
        /// and those get year + 1: with start 4, month 5 has virtual 2, so year + 1; month 2 has
        /// virtual 11, so the year stays.
        /// </summary>
        public static int GetYear(this int year, int month, int startofYear)
        {
            if (startofYear == 1) return year;

            int virtualMonth = GetVirtualMonth(month, startofYear);
            if (virtualMonth - month < 0) return year + 1;
            return year;
        }


       /// <summary>
       /// Repeats the GetVirtualMonth shift inline, then takes a 1-based quarter: start 4 and month
       /// 6 give virtual 3 and Q1; month 1 gives virtual 10 and Q4.
       /// </summary>
       public static string GetQuarter(this int month,int startmonth = 1)
        {
            int vmonth;
            if (startmonth == 1)
            {
                vmonth = month;
            }
            else
            {
                int m = (month) - (startmonth - 1);
                if (m <= 0)
                {
                    vmonth = 12 - Math.Abs(m);
                }
                else
                {
                    vmonth = m;
                }
            }
                return "Q" + (((vmonth - 1) / 3) + 1).ToString();
                
            
        }

        /// <summary>
        /// Wraps the first quarter to 4: with a January start, February gives 4 and May gives 1.
        /// </summary>
        public static int GetLastQuarterInNum(this DateTime dt, int startOfYear)
        {
            int q = (GetVirtualMonth(dt.Month, startOfYear ) - 1) / 3;
            if (q == 0) q = 4;
            return q;
        }
        public static int GetQuarterInNum(this DateTime dt,int startOfYear)
        {
            return ((GetVirtualMonth(dt.Month,startOfYear) - 1) / 3) + 1;
        }

        /// <summary>
        /// ffff adds ten-thousandths of a second.
        /// </summary>
        public static string GetTimeStamp(this DateTime dt)
        {
            return dt.ToString("yyyyMMddHHmmssffff");
        }

        /// <summary>
        /// Same value as GetLastQuarter without the Q, so 0 in the first quarter.
        /// </summary>
        public static int GetLastQuarterNum(this DateTime dt,int startOfYear)
        {
            return ((GetVirtualMonth(dt.Month,startOfYear) - 1) / 3);
        }
    }
}
