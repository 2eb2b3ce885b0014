/*
 * Builds CSV fields and URL query strings, and tests for a substring while tolerating null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RALLEREX.Web.Common
{
    public static class StringUtils
    {
        private static char[] CSVReservedChars = new char[] { '"', ',', '\r', '\n' };

        /// <summary>
        /// Quotes a field only when it holds a quote, comma or line break, doubling any inner
        /// quotes: a"b,c becomes "a""b,c".
        /// </summary>
        public static string EscapeCsv(this string input)
        {
            if(string.IsNullOrEmpty(input))
            {
                return string.Empty;
            }

            if (input.IndexOfAny(CSVReservedChars) > -1)
            {
                input = input.Replace("\"", "\"\"");
                input = "\"" + input + "\"";
            }

            return input;
        }

        /// <summary>
        /// List entries are joined unchanged with no encoding; an empty list yields an empty string
        /// rather than "?".
        /// </summary>
        public static string getURLParamStr(List<string> parameters)
        {
            return parameters.Count > 0 ? "?" + string.Join("&", parameters) : string.Empty;
        }

        /// <summary>
        /// Only values are URL-encoded and keys are appended as given. The Length &gt; 1 test puts
        /// "&amp;" before every pair except the first, so {a:1, b:"x y"} gives "?a=1&amp;b=x+y".
        /// </summary>
        public static string GetURLParamStr(Dictionary<string, object> parameters)
        {
            if (parameters.Count > 0)
            {
                var finalParam = new StringBuilder();
                finalParam.Append("?");
                foreach (var p in parameters)
                {
                    if (finalParam.Length > 1)
                        finalParam.Append("&");
                    finalParam.Append(p.Key + "=" + System.Web.HttpUtility.UrlEncode(p.Value.ToString()));
                }
                return finalParam.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns false when either string is null or empty, so an empty toCheck never matches,
        /// unlike IndexOf, which finds it at 0.
        /// </summary>
        public static bool Contains(string source, string toCheck, StringComparison comp)
        {
            if(string.IsNullOrEmpty(source) || string.IsNullOrEmpty(toCheck))
            {
                return false;
            }

            return source.IndexOf(toCheck, comp)  >= 0;
        }
    }
}
