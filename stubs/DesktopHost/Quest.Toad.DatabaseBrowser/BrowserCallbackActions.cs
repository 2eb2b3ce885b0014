// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Linq;
using System.Text;
using Quest.Toad.Trl;
namespace Quest.Toad.DatabaseBrowser
{
    public static partial class BrowserCallbackActions
    {
        /// <summary>Writes a SELECT of all the columns of the first object (a table or view TRL).</summary>
        public static void GenerateSelectStatement(StringBuilder sb, ITrl[] trls)
        {
            if (trls == null || trls.Length == 0) return;
            sb.Append("SELECT * FROM ");
            sb.Append(TrlScheme.ObjectName(trls[0]));
        }
    }
}
