// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Trl;

namespace Quest.Toad.CodeInsight
{
    public partial class LanguageDialect
    {
        /// <summary>The value a generated call gives a parameter or column by default: NULL.</summary>
        public static string GetColumnDefaultValue(ITrl columnTrl, object context) { return "NULL"; }
    }
}
