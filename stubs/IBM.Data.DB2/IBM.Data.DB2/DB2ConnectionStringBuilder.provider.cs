// Stand-in for the DB2 .NET client IBM.Data.DB2 (not served): the connect-string keys the DB2 provider sets.
using System.Globalization;

namespace IBM.Data.DB2
{
    public partial class DB2ConnectionStringBuilder
    {
        /// <summary>Seconds to wait for a connection ("Connect Timeout").</summary>
        public int Connect_Timeout
        {
            get { object v; int n; return TryGetValue("Connect Timeout", out v) && int.TryParse(v as string, NumberStyles.Integer, CultureInfo.InvariantCulture, out n) ? n : 0; }
            set { this["Connect Timeout"] = value.ToString(CultureInfo.InvariantCulture); }
        }

        /// <summary>The isolation level of the connection ("IsolationLevel", e.g. ReadCommitted).</summary>
        public string IsolationLevel
        {
            get { object v; return TryGetValue("IsolationLevel", out v) ? v as string : null; }
            set { this["IsolationLevel"] = value; }
        }
    }
}
