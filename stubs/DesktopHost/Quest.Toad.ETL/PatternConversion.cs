// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Text.RegularExpressions;

namespace Quest.Toad.ETL
{
    public static partial class PatternConversion
    {
        /// <summary>A literal text as a regular expression matching it.</summary>
        public static string LiteralToRegex(string literal) { return literal == null ? null : Regex.Escape(literal); }
    }
}
