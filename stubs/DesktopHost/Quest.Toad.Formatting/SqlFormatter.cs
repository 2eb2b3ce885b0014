// Stand-in for the desktop application host framework (not in the repository): the host's SQL formatter.
using System;
using System.Linq;
using Quest.Toad.Parser;

namespace Quest.Toad.Formatting
{
    /// <summary>Lays SQL text out the same way every time: CRLF line ends, no trailing blanks, no blank lines at either end.</summary>
    public static partial class SqlFormatter
    {
        public static string FormatText(IParser parser, string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            var lines = text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n').Select(l => l.TrimEnd()).ToList();
            while (lines.Count > 0 && lines[0].Length == 0) lines.RemoveAt(0);
            while (lines.Count > 0 && lines[lines.Count - 1].Length == 0) lines.RemoveAt(lines.Count - 1);
            return string.Join("\r\n", lines);
        }
    }
}
