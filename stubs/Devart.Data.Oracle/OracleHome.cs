// Stand-in for Devart dotConnect for Oracle (not served): only the members the Oracle parts call.
using System;
using System.IO;

namespace Devart.Data.Oracle
{
    /// <summary>An Oracle client home: its name, folder, NLS_LANG and the folder of its tnsnames.ora.</summary>
    [Serializable]
    public class OracleHome
    {
        private readonly string a;
        private readonly string b;
        private readonly string c;
        // The TNS folder; callers read it by this name.
        private readonly string d;

        internal OracleHome(string name, string nlsLang, string path, string tnsPath)
        {
            a = name;
            b = nlsLang;
            c = path;
            d = tnsPath;
        }

        public string Name => a;

        public string NlsLang => b;

        public string Path => c;

        public bool Is64Bit => Environment.Is64BitProcess;

        internal string TnsPath => d;

        internal string TnsNamesFile => string.IsNullOrEmpty(d) ? null : System.IO.Path.Combine(d, "tnsnames.ora");

        public override string ToString() => a;

        public override bool Equals(object obj)
        {
            OracleHome other = obj as OracleHome;
            return other != null && string.Equals(other.a, a, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode() => (a ?? "").ToUpperInvariant().GetHashCode();
    }
}
