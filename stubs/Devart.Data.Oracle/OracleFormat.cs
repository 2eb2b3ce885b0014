// Stand-in for Devart dotConnect for Oracle (not served): only the members the Oracle parts call.
using System;
using System.Globalization;
using System.Text;

namespace Devart.Data.Oracle
{
    /// <summary>Oracle datetime format models (YYYY, MM, DD, HH24, HH, MI, SS, FF, AM, TZH:TZM) in .NET form.</summary>
    internal static class OracleFormat
    {
        public static string ToNetFormat(string oracleFormat)
        {
            if (string.IsNullOrEmpty(oracleFormat))
                return "yyyy-MM-dd HH:mm:ss";
            string f = oracleFormat.ToUpperInvariant();
            StringBuilder sb = new StringBuilder();
            int i = 0;
            while (i < f.Length)
            {
                if (Take(f, ref i, "YYYY")) sb.Append("yyyy");
                else if (Take(f, ref i, "RRRR")) sb.Append("yyyy");
                else if (Take(f, ref i, "YY")) sb.Append("yy");
                else if (Take(f, ref i, "MONTH")) sb.Append("MMMM");
                else if (Take(f, ref i, "MON")) sb.Append("MMM");
                else if (Take(f, ref i, "MM")) sb.Append("MM");
                else if (Take(f, ref i, "DD")) sb.Append("dd");
                else if (Take(f, ref i, "HH24")) sb.Append("HH");
                else if (Take(f, ref i, "HH12")) sb.Append("hh");
                else if (Take(f, ref i, "HH")) sb.Append("hh");
                else if (Take(f, ref i, "MI")) sb.Append("mm");
                else if (Take(f, ref i, "SS")) sb.Append("ss");
                else if (Take(f, ref i, "FF")) { while (i < f.Length && char.IsDigit(f[i])) i++; sb.Append("FFFFFFF"); }
                else if (Take(f, ref i, "AM") || Take(f, ref i, "PM")) sb.Append("tt");
                else if (Take(f, ref i, "TZH:TZM")) sb.Append("zzz");
                else if (char.IsLetter(f[i])) { sb.Append('\\').Append(f[i]); i++; }
                else { sb.Append(f[i]); i++; }
            }
            return sb.ToString();
        }

        private static bool Take(string f, ref int i, string token)
        {
            if (string.CompareOrdinal(f, i, token, 0, token.Length) == 0)
            {
                i += token.Length;
                return true;
            }
            return false;
        }

        public static DateTimeOffset ParseDateTime(string s, string oracleFormat)
        {
            string format = ToNetFormat(oracleFormat);
            DateTimeOffset result;
            if (DateTimeOffset.TryParseExact(s.Trim(), format, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces | DateTimeStyles.AssumeLocal, out result))
                return result;
            // If the exact parse fails, the stub falls back to a loose current-culture parse.
            // Oracle raises an error as soon as the input does not match the format.
            if (DateTimeOffset.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.AssumeLocal, out result))
                return result;
            throw new OracleException(1830, "ORA-01830: date format picture ends before converting entire input string");
        }
    }
}
