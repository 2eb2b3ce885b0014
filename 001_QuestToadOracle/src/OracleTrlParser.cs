using System;

using Quest.Toad.Trl;

namespace Quest.Toad.Oracle
{
    public sealed class OracleTrlParser : TrlParser
    {
        private string hostName;
        private string user;

        public OracleTrlParser(ITrl trl)
            : base(trl)
        {
        }

        public OracleTrlParser(string trl)
            : base(trl)
        {
        }

        public OracleTrlParser()
        {
        }

        public override string BaseTrl
        {
            get
            {
                // Only a null user omits the user part. An empty user, which the setter stores
                // when no '@' is present, still writes the '@'.
                if (this.user != null) return "oracle://" + TrlParser.Encode(this.user) + "@" + TrlParser.Encode(this.hostName);
                else return "oracle://" + TrlParser.Encode(this.hostName);
            }
            set
            {
                if (!String.IsNullOrEmpty(value))
                {
                    string validatedTrl = value;
                    int hostIndex = value.IndexOf("://");
                    validatedTrl = validatedTrl.Substring(hostIndex + 3);
                    hostIndex = validatedTrl.IndexOf("@");
                    if (hostIndex >= 0)
                    {
                        this.user = TrlParser.Decode(validatedTrl.Substring(0, hostIndex));
                        this.hostName = TrlParser.Decode(validatedTrl.Substring(hostIndex + 1));
                    }
                    else
                    {
                        this.user = string.Empty;
                        this.hostName = TrlParser.Decode(validatedTrl);
                    }
                }
                else
                {
                    this.user = string.Empty;
                    this.hostName = string.Empty;
                }
            }
        }

        public string HostName
        {
            get
            {
                return this.hostName;
            }
            set
            {
                this.hostName = value;
            }
        }

        public string User
        {
            get
            {
                return this.user;
            }
            set
            {
                this.user = value;
            }
        }

        public static string Quote(string val)
        {
            if (!String.IsNullOrEmpty(val))
            {
                // A value counts as already quoted if its first character is a double quote.
                // Unlike DoubleQuote, embedded quotes are not escaped, and null or empty is
                // returned as is.
                if (val.StartsWith("\""))
                {
                    return val;
                }

                return String.Format("\"{0}\"", val);
            }

            return val;
        }

        public static string DoubleQuote(string val)
        {
            if (val == null)
            {
                return val;
            }

            // Embedded quotes are doubled before wrapping. Example: a"b becomes "a""b".
            return String.Format("\"{0}\"", val.Replace("\"", "\"\""));
        }

        public static string Unquote(string val)
        {
            if (!String.IsNullOrEmpty(val))
            {
                // Strips one pair of quotes only when the value starts and ends with a double
                // quote and has at least two characters, so a lone " is returned unchanged.
                if (val.StartsWith("\"") && val.EndsWith("\"") && val.Length >= 2)
                {
                    return val.Substring(1, val.Length - 2);
                }
            }

            return val;
        }
    }
}
