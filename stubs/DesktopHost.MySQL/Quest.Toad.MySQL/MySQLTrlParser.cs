// Stand-in for the desktop application host framework (not in the repository): its MySQL provider, which the hub client derives from; sessions hand on to MySql.Data.
using System;
using Quest.Toad.Trl;

namespace Quest.Toad.MySQL
{
    /// <summary>The TRL of a MySQL connection: scheme://host[:port], then the browser path.</summary>
    public class MySQLTrlParser : TrlParser
    {
        private string scheme = "mysql";

        public MySQLTrlParser() { }
        public MySQLTrlParser(string trl) : base(trl) { ReadBase(); }
        public MySQLTrlParser(ITrl trl) : base(trl) { ReadBase(); }

        public string Host { get; set; }
        /// <summary>The port, or -1 for none.</summary>
        public int Port { get; set; } = -1;
        public new string Scheme { get { return scheme; } set { scheme = value; } }

        public override string BaseTrl
        {
            get { return scheme + "://" + (Host ?? string.Empty) + (Port >= 0 ? ":" + Port : string.Empty); }
            set { base.BaseTrl = value; ReadBase(); }
        }

        private void ReadBase()
        {
            string b = base.BaseTrl;
            if (b == null) return;
            int i = b.IndexOf("://", StringComparison.Ordinal);
            if (i >= 0) { scheme = b.Substring(0, i); b = b.Substring(i + 3); }
            int colon = b.LastIndexOf(':');
            int port;
            if (colon >= 0 && int.TryParse(b.Substring(colon + 1), out port)) { Host = b.Substring(0, colon); Port = port; }
            else { Host = b; Port = -1; }
        }
    }
}
