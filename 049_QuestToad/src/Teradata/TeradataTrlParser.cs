using System;
using System.Globalization;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Teradata
{
    public sealed class TeradataTrlParser : TrlParser
    {
        private static string oneDoubleQuote = @"""";
        private static string twoDoubleQuotes = $"{oneDoubleQuote}{oneDoubleQuote}";

        public override string BaseTrl
        {
            get
            {
                string result = String.Format(CultureInfo.InvariantCulture, @"{0}://{1}@{2}", scheme ?? TrlSchemes.Teradata, Encode(user), Encode(host));
                
                return result;
            }
            set
            {
                // Throws UriFormatException when the value is not an absolute URI.
                Uri uri = new Uri(value);

                scheme = uri.Scheme;

                host = Decode(uri.Host);

                // UserInfo may carry "user:password"; only the part before the first colon becomes
                // the user.
                int most = uri.UserInfo.IndexOf(':');

                if (most >= 0)
                {
                    user = Decode(uri.UserInfo.Substring(0, most));
                }
                else
                {
                    user = Decode(uri.UserInfo);
                }
            }
        }

        private string host = null;

        public string Host
        {
            get { return host; }
            set { host = value; }
        }

        private string user = null;

        public string User
        {
            get { return user; }
            set { user = value; }
        }

        private string scheme = null;

        public string Scheme
        {
            get { return scheme; }
            set { scheme = value; }
        }

        public TeradataTrlParser(ITrl trl) : base(trl)
        {
        }

        public TeradataTrlParser(string trl) : base(trl)
        {
        }

        public TeradataTrlParser()
        { }

        /// <summary>
        /// Quotes the supplied value if it is not already quoted and doubles any embedded quotes.
        /// </summary>
        /// <param name="val">The value to qoute</param>
        /// <returns>Quoted value.</returns>
        public static string Quote(string val)
        {
            // Don't quote if already quoted.
            if (IsQuoted(val))
            {
                // A value already starting and ending with a quote is returned as is, even if its
                // inner quotes are not doubled.
                return val;
            }
            // Quote and double any instances of the quote character.
            return $@"{oneDoubleQuote}{val.Replace(oneDoubleQuote, twoDoubleQuotes)}{oneDoubleQuote}";
        }

        /// <summary>
        /// Unquotes quoted value.  This may remove the quote character if it is escaped.
        /// </summary>
        /// <param name="identifier">The value to unquote.</param>
        /// <returns>Unquoted value</returns>
        public static string Unquote(string identifier)
        {
            if (IsQuoted(identifier))
            {
                // Strips the outer quotes, then collapses doubled quotes; e.g. "a""b" becomes a"b.
                string unquotedString = identifier.Substring(1, identifier.Length - 2);
                return unquotedString.Replace(twoDoubleQuotes, oneDoubleQuote);
            }
            return identifier;
        }

        /// <summary>
        /// Checks if value is quoted.
        /// </summary>
        /// <param name="val">Value to check.</param>
        /// <returns>True if value is quoted.</returns>
        public static bool IsQuoted(string val)
        {
            // Length above 1 keeps a lone quote character from counting as quoted.
            return val.StartsWith(oneDoubleQuote) && val.EndsWith(oneDoubleQuote) && (val.Length > 1);
        }
    }
}
