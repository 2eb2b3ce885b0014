// Replacement for the SQL parser library QP5 (not served): only the members the parts call.
namespace Quest.QP5
{
    internal enum TokenKind { Word, Quoted, String, Number, Symbol, LineComment, BlockComment }

    internal class Token
    {
        public TokenKind Kind;
        public string Text;
        public int Start, End, Line;
        /// <summary>Upper-cased word, or the text of any other token.</summary>
        public string Upper { get { return Kind == TokenKind.Word ? Text.ToUpperInvariant() : Text; } }
        /// <summary>The name as the database stores it: ordinary identifiers upper-cased, delimited ones as written.</summary>
        public string DbValue
        {
            get
            {
                if (Kind == TokenKind.Quoted) return Text.Substring(1, Text.Length - 2).Replace("\"\"", "\"");
                if (Kind == TokenKind.String) return Text.Substring(1, Text.Length - 2).Replace("''", "'");
                return Upper;
            }
        }
        public bool Is(string word) { return (Kind == TokenKind.Word || Kind == TokenKind.Symbol) && Upper == word; }
        public override string ToString() { return Text; }
    }
}
