// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Quest.Toad.Db;
using System.Text;

namespace Quest.Toad.Trl
{
    /// <summary>
    /// Splits a TRL "scheme://user@host/TYPE/SCHEMA/OBJECT/EXTRA0/EXTRA1..." into its parts and puts it back
    /// together. Every part after the base is encoded (Encode) so a name may hold '/'.
    /// </summary>
    public partial class TrlParser : ITrlParser
    {
        private string _baseTrl;

        public TrlParser() { }
        public TrlParser(ITrl trl) : this(trl == null ? null : trl.Location) { }
        public TrlParser(string trl) { Parse(trl); }

        public virtual string BaseTrl
        {
            get { return _baseTrl; }
            set { _baseTrl = value; }
        }

        public string Type { get; set; }
        public string Schema { get; set; }
        public string DatabaseObject { get; set; }
        public string[] Extra { get; set; }
        public string Scheme { get { string b = BaseTrl ?? string.Empty; int i = b.IndexOf("://", StringComparison.Ordinal); return i < 0 ? b : b.Substring(0, i); } }

        public virtual string Trl
        {
            get
            {
                var sb = new StringBuilder(BaseTrl ?? string.Empty);
                var parts = new List<string> { Type, Schema, DatabaseObject };
                if (Extra != null) parts.AddRange(Extra);
                int last = parts.Count - 1;
                while (last >= 0 && parts[last] == null) last--;
                for (int i = 0; i <= last; i++)
                    sb.Append('/').Append(Encode(parts[i] ?? string.Empty));
                return sb.ToString();
            }
        }

        protected void Parse(string trl)
        {
            Type = Schema = DatabaseObject = null;
            Extra = null;
            if (trl == null) { BaseTrl = null; return; }
            int start = trl.IndexOf("://", StringComparison.Ordinal);
            start = start < 0 ? 0 : start + 3;
            int slash = trl.IndexOf('/', start);
            if (slash < 0) { BaseTrl = trl; return; }
            BaseTrl = trl.Substring(0, slash);
            string[] parts = trl.Substring(slash + 1).Split('/').Select(Decode).ToArray();
            if (parts.Length > 0) Type = parts[0].Length == 0 ? null : parts[0];
            if (parts.Length > 1) Schema = parts[1];
            if (parts.Length > 2) DatabaseObject = parts[2];
            if (parts.Length > 3) Extra = parts.Skip(3).ToArray();
        }

        public override string ToString() { return Trl; }

        /// <summary>The URI scheme of a node's TRL ("odbc", "postgres"...).</summary>
        public static string GetScheme(ITrl trl) { return new TrlParser(trl).Scheme; }

        /// <summary>The node of this TRL on the connection.</summary>
        public ITrl CreateTrl(IConnection connection) { return connection.Scheme.ImplementTrl(Trl, connection); }

        /// <summary>Encodes a value's text (null gives "").</summary>
        public static string Encode(object value) { return Encode(value == null ? null : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture)); }

        public static string Encode(string value)
        {
            if (string.IsNullOrEmpty(value)) return value ?? string.Empty;
            var sb = new StringBuilder();
            foreach (char c in value)
            {
                if (c == '%' || c == '/' || c == '@' || c == ':' || c < ' ') sb.Append('%').Append(((int)c).ToString("X2"));
                else sb.Append(c);
            }
            return sb.ToString();
        }

        public static string Decode(string value)
        {
            if (string.IsNullOrEmpty(value) || value.IndexOf('%') < 0) return value ?? string.Empty;
            var sb = new StringBuilder();
            for (int i = 0; i < value.Length; i++)
            {
                if (value[i] == '%' && i + 2 < value.Length)
                {
                    int code;
                    if (int.TryParse(value.Substring(i + 1, 2), System.Globalization.NumberStyles.HexNumber, null, out code))
                    {
                        sb.Append((char)code);
                        i += 2;
                        continue;
                    }
                }
                sb.Append(value[i]);
            }
            return sb.ToString();
        }
    }
}
