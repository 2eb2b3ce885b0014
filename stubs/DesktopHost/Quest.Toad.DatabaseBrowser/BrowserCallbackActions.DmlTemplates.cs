// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Text;
using Quest.Toad.Trl;

namespace Quest.Toad.DatabaseBrowser
{
    public static partial class BrowserCallbackActions
    {
        /// <summary>An INSERT template of the first object (its columns as bind variables).</summary>
        public static void GenerateInsertStatement(StringBuilder sb, ITrl[] trls)
        {
            if (trls == null || trls.Length == 0) return;
            sb.Append("INSERT INTO ").Append(TrlScheme.ObjectName(trls[0])).Append(" VALUES ()");
        }
        public static void GenerateUpdateStatement(StringBuilder sb, ITrl[] trls)
        {
            if (trls == null || trls.Length == 0) return;
            sb.Append("UPDATE ").Append(TrlScheme.ObjectName(trls[0])).Append(" SET ");
        }
        public static void GenerateDeleteStatement(StringBuilder sb, ITrl[] trls)
        {
            if (trls == null || trls.Length == 0) return;
            sb.Append("DELETE FROM ").Append(TrlScheme.ObjectName(trls[0]));
        }
    }
}
