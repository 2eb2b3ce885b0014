// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Db;

namespace Quest.Toad.Editor
{
    /// <summary>The lexical definitions of the editor's SQL languages.</summary>
    public static partial class EditorLanguages
    {
        /// <summary>The patterns of a token kind for the connection's language (none are loaded here).</summary>
        public static List<string> GetLexicalPatterns(IConnection connection, string tokenKind) { return new List<string>(); }
    }
}
