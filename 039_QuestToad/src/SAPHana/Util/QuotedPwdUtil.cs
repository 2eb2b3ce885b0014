/*
 * Wraps a password in double quotes when it contains any character from a fixed punctuation set,
 * including ';' and '=', unless it already starts and ends with a quote.
 */
using System.Text.RegularExpressions;

namespace Quest.Toad.SAPHana.Util
{
    public class QuotedPwdUtil
    {
        public static string QuotePasswd(string passwd)
        {
            //  wrap the password in quotes, if it contains special characters
            string regEx = @"[()!$%:;=&#}{><\[\]\\\u201C\u2019]+";
            Regex charCheck = new Regex(regEx);
            var containsSpace = charCheck.IsMatch(passwd);

            var quoteRegex = new Regex("^\".*\"$");
            var quoted = quoteRegex.IsMatch(passwd);

            // For example p;1 becomes "p;1", while an already-quoted "p;1" and a plain abc123 come
            // back unchanged.
            if (containsSpace && !quoted)
            {
                return '"' + passwd + '"';
            }

            return passwd;
        }
    }
}
