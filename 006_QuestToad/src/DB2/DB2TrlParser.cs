using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Text;

using Quest.Toad.Exceptions;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2
{
    public sealed class DB2TrlParser : TrlParser
    {
        public DB2TrlParser(ITrl trl) : base(trl) { }

        public DB2TrlParser(string trl) : base(trl) { }

        public DB2TrlParser() { }

        public static string DoubleQuote(string val)
        {
            // Null or empty input comes back unchanged, as does any input when the environment
            // switch is set; otherwise inner quotes are doubled, so a"b becomes "a""b".
            return ToadUseNoQuotes || string.IsNullOrEmpty(val) ? val : string.Format("\"{0}\"", val.Replace("\"", "\"\""));
        }

        public static string SingleQuote(string val)
        {
            // Null passes through, but an empty string yields ''; both apostrophes and backslashes
            // are doubled.
            return val == null ? val : string.Format("'{0}'", val.Replace("'", "''").Replace("\\", "\\\\"));
        }


        static readonly bool ToadUseNoQuotes = Environment.GetEnvironmentVariable("ToadUseNoQuotes") == "True";

        static readonly Regex parserBase = new Regex(@"^(.*)\:\/\/([^\:\@\/]*)(?:\:([^\:\@\/]*))?\@([^\:\@\/]*)(?:\/.*)?$");

        string m_user;
        string m_database;


        /// <summary>
        /// Gets the Toad style TRL that uniquely identifies the database this object manages
        /// </summary>
        public override string BaseTrl
        {
            get
            {
                var connectstr = new StringBuilder();
                connectstr.AppendFormat(CultureInfo.InvariantCulture, @"{0}://{1}@{2}", "db2", Encode(m_user), Encode(m_database));

                return (connectstr.ToString());
            }

            set
            {
                Match match = parserBase.Match(value);
                if (match.Success)
                {
                    // Groups 1 and 3 are matched but not stored, so the scheme and any value after
                    // a colon are dropped.
                    m_user = Decode(match.Groups[2].Value);
                    m_database = Decode(match.Groups[4].Value);
                }
                else
                {
                    throw new BaseException(string.Format("Invalid DB2 TRL format {0}", value));
                }
            }
        }


        public string User
        {
            get { return m_user; }

            set { m_user = value; }
        }


        public string Database
        {
            get { return m_database; }

            set { m_database = value; }
        }

    }


}
