// Replacement for the SQL parser library QP5 (not served): only the members the parts call.
using System.Collections.Generic;

namespace Quest.QP5
{
    /// <summary>Splits SQL text into tokens (identifiers, delimited identifiers, strings, numbers, symbols, comments).</summary>
    internal static class Lexer
    {
        public static List<Token> Tokenize(string s)
        {
            var list = new List<Token>();
            int i = 0, line = 1;
            while (i < s.Length)
            {
                char c = s[i];
                if (c == '\n') { line++; i++; continue; }
                if (char.IsWhiteSpace(c)) { i++; continue; }
                var t = new Token { Start = i, Line = line };
                if (c == '-' && i + 1 < s.Length && s[i + 1] == '-')
                {
                    while (i < s.Length && s[i] != '\n') i++;
                    t.Kind = TokenKind.LineComment;
                }
                else if (c == '/' && i + 1 < s.Length && s[i + 1] == '*')
                {
                    int e = s.IndexOf("*/", i + 2);
                    i = e < 0 ? s.Length : e + 2;
                    t.Kind = TokenKind.BlockComment;
                }
                else if (c == '\'' || c == '"')
                {
                    i++;
                    while (i < s.Length)
                    {
                        if (s[i] == c) { if (i + 1 < s.Length && s[i + 1] == c) { i += 2; continue; } i++; break; }
                        if (s[i] == '\n') line++;
                        i++;
                    }
                    t.Kind = c == '"' ? TokenKind.Quoted : TokenKind.String;
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < s.Length && char.IsDigit(s[i + 1])))
                {
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '.')) i++;
                    t.Kind = TokenKind.Number;
                }
                else if (char.IsLetter(c) || c == '_' || c == '$' || c == '#' || c == '@' && false)
                {
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '$' || s[i] == '#')) i++;
                    t.Kind = TokenKind.Word;
                }
                else
                {
                    i++;
                    if (i < s.Length && ((c == '<' && (s[i] == '>' || s[i] == '=')) || (c == '>' && s[i] == '=') || (c == '!' && s[i] == '=') || (c == '|' && s[i] == '|'))) i++;
                    t.Kind = TokenKind.Symbol;
                }
                t.End = i;
                t.Text = s.Substring(t.Start, i - t.Start);
                list.Add(t);
            }
            return list;
        }
    }
}
