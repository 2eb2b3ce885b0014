// Stand-in for the AntiXSS library's Microsoft.Security.Application.Encoder (not served): the two
// LDAP encoders the parts call, escaping as RFC 4515 (filters) and RFC 4514 (distinguished names) say.
using System.Text;

namespace Microsoft.Security.Application
{
    public static class Encoder
    {
        /// <summary>
        /// Escapes * ( ) \ NUL and non-ASCII bytes as \XX, for a value inside an LDAP search filter.
        /// </summary>
        public static string LdapFilterEncode(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return input;
            }

            var sb = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(input))
            {
                if (b == '*' || b == '(' || b == ')' || b == '\\' || b == 0 || b > 0x7f)
                {
                    sb.Append('\\').Append(b.ToString("x2"));
                }
                else
                {
                    sb.Append((char)b);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Escapes , + " \ &lt; &gt; ; = and a leading # or leading/trailing space with a backslash,
        /// for a distinguished name.
        /// </summary>
        public static string LdapDistinguishedNameEncode(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return input;
            }

            var sb = new StringBuilder();
            for (int i = 0; i < input.Length; i++)
            {
                char c = input[i];
                bool special = ",+\"\\<>;=".IndexOf(c) >= 0
                    || (i == 0 && (c == '#' || c == ' '))
                    || (i == input.Length - 1 && c == ' ');
                if (special)
                {
                    sb.Append('\\');
                }
                sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
