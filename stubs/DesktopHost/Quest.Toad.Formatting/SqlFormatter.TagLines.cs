// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Quest.Toad.Formatting
{
    public static partial class SqlFormatter
    {
        /// <summary>The script without the tag lines ("-- ..." comment lines a generator adds).</summary>
        public static string RemoveTagLines(string script)
        {
            if (script == null) return null;
            var lines = script.Replace("\r\n", "\n").Split('\n').Where(l => !l.TrimStart().StartsWith("--"));
            return string.Join(Environment.NewLine, lines);
        }
    }
}
