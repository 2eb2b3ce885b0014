// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using ActiproSoftware.SyntaxEditor;
using Quest.Toad.Db;

namespace Quest.Toad.Editor
{
    public static partial class EditorLanguages
    {
        /// <summary>The editor language with a key (e.g. a database's SQL dialect).</summary>
        public static SyntaxLanguage LanguageForKey(string key) { return new SyntaxLanguage(key, false); }
        /// <summary>The editor language for a connection's SQL (or a file path's language).</summary>
        public static SyntaxLanguage LanguageForPath(IConnection connection, string path) { return new SyntaxLanguage(connection == null ? "SQL" : connection.Type, false); }
    }
}
