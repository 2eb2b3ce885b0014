// Replacement for the SQL parser library QP5 (not served): a statement's tokens as a parse document.
using System.Collections.Generic;
using System.Xml;

namespace Quest.QP5
{
    public partial class Piece : IParsable
    {
        private readonly List<Token> _tokens;

        internal Piece(List<Token> tokens) { _tokens = tokens; }

        /// <summary>&lt;PARSEINFO&gt; with one &lt;TOKEN cat=".." value=".."/&gt; per token (identifiers, keywords, literals, operators).</summary>
        public XmlDocument ParseInfo(ParseInfoFlag flags)
        {
            var doc = new XmlDocument();
            var root = doc.CreateElement("PARSEINFO");
            doc.AppendChild(root);
            foreach (var t in _tokens)
            {
                if ((t.Kind == TokenKind.LineComment || t.Kind == TokenKind.BlockComment) && (flags & ParseInfoFlag.KeepComments) == 0)
                    continue;
                var e = doc.CreateElement("TOKEN");
                e.SetAttribute("cat", Category(t));
                e.SetAttribute("value", t.DbValue);
                e.SetAttribute("_s", t.Start.ToString());
                e.SetAttribute("_e", t.End.ToString());
                root.AppendChild(e);
            }
            return doc;
        }

        internal static string Category(Token t)
        {
            switch (t.Kind)
            {
                case TokenKind.Quoted: return "identifier";
                case TokenKind.String: return "string";
                case TokenKind.Number: return "number";
                case TokenKind.Symbol: return "operator";
                case TokenKind.LineComment:
                case TokenKind.BlockComment: return "comment";
                default: return Keywords.IsReserved(t.Upper) ? "keyword" : "identifier";
            }
        }
    }

    internal static class Keywords
    {
        private static readonly HashSet<string> s_reserved = new HashSet<string>
        {
            "SELECT", "FROM", "WHERE", "AND", "OR", "NOT", "NULL", "IS", "IN", "BETWEEN", "LIKE", "AS", "ON", "CASE", "WHEN", "THEN",
            "ELSE", "END", "EXISTS", "GROUP", "BY", "ORDER", "HAVING", "UNION", "ALL", "DISTINCT", "JOIN", "INNER", "LEFT", "RIGHT",
            "OUTER", "FULL", "CROSS", "WITH", "CREATE", "TABLE", "VIEW", "INDEX", "ALTER", "DROP", "CHECK", "CONSTRAINT", "PRIMARY",
            "KEY", "FOREIGN", "REFERENCES", "UNIQUE", "DEFAULT", "CURRENT", "DATE", "TIME", "TIMESTAMP", "USER", "ESCAPE", "CAST",
        };

        public static bool IsReserved(string word) { return s_reserved.Contains(word); }
    }
}
