// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Trl;

namespace Quest.Toad.Diagramming
{
    /// <summary>The database diagram window; which objects it can model.</summary>
    public static class DiagramForm
    {
        /// <summary>Tables and views can be put on a diagram.</summary>
        public static bool IsTypeSupported(ITrl trl, ref string error)
        {
            string type = trl == null || trl.Parser == null ? null : trl.Parser.Type;
            if (type == "TABLE" || type == "VIEW") return true;
            error = type;
            return false;
        }
    }
}
