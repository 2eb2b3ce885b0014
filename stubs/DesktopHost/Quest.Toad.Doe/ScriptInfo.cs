// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Linq;

namespace Quest.Toad.Doe
{
    /// <summary>The script an editor generates: its statements (one NotificationInfo each) and the input errors found.</summary>
    public partial class ScriptInfo
    {
        public List<NotificationInfo> NotificationInfo { get; } = new List<NotificationInfo>();
        public ScriptErrorCollection Errors { get; } = new ScriptErrorCollection();

        /// <summary>The statements, each ended by a ';' line.</summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            foreach (var ni in NotificationInfo)
            {
                string sql = ni.Sql.Trim();
                if (sql.Length == 0) continue;
                sb.Append(sql);
                if (!sql.EndsWith(";")) sb.Append(';');
                sb.Append('\n');
            }
            return sb.ToString();
        }
    }
}
