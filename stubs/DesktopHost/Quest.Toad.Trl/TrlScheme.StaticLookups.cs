// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Db;

namespace Quest.Toad.Trl
{
    public partial class TrlScheme
    {
        /// <summary>The object name of a node without quotes.</summary>
        public static string ObjectNameUnquoted(ITrl trl) { return trl.Connection.Scheme.GetObjectNameUnquoted(trl); }

        /// <summary>The node of a location, on the open connection whose TRL the location starts with (null: none open).</summary>
        public static ITrl CreateTrl(string trl)
        {
            if (trl == null) return null;
            foreach (Connection conn in Quest.Toad.ConnectionManager.ConnectionFacade.OpenConnections)
            {
                string b = conn.TrlBase;
                if (!string.IsNullOrEmpty(b) && trl.StartsWith(b, System.StringComparison.OrdinalIgnoreCase)) return conn.Scheme.ImplementTrl(trl, conn);
            }
            return null;
        }
    }
}
