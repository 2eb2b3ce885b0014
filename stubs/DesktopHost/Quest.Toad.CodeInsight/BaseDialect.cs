// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;

namespace Quest.Toad.CodeInsight
{
    /// <summary>Helpers the language dialects share: the tokens of a script and case-insensitive lists.</summary>
    public static class BaseDialect
    {
        /// <summary>A token of a script: its text, kind and offset.</summary>
        public class Token
        {
            public Token(string value, string type, int offset) { Value = value; Type = type; Offset = offset; }

            public string Value { get; private set; }
            public string Type { get; private set; }
            public int Offset { get; private set; }
        }

        /// <summary>Adds the value unless the list already holds it in any letter case.</summary>
        public static void AddUnlessCaseInsensitiveContains(List<string> list, string value)
        {
            if (list == null || value == null) return;
            foreach (string s in list) if (string.Equals(s, value, StringComparison.OrdinalIgnoreCase)) return;
            list.Add(value);
        }
    }
}
