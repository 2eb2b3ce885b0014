// Stand-in for the desktop application host framework (not in the repository): its MySQL parser, as far as the MySQL
// debugger (018) reads it: a stored routine's CREATE statement as a parse tree of BEGIN...END blocks, DECLARE, IF/ELSEIF/ELSE,
// loops, CASE and plain statements.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Quest.QP5;
using Quest.Toad.Parser;

namespace Quest.Toad.MySQL
{
    /// <summary>
    /// The parser of MySQL sessions. A script splits at the ";" between statements; a CREATE PROCEDURE or CREATE FUNCTION
    /// runs to the end of its body and parses into PARSEINFO/CHUNK/CREATE/PROCEDURE_BODY (FUNCTION_BODY), whose last child
    /// is the body: a BLOCK (BEGIN, statements with their ";", END), or one statement. Statements: DECLARE (the keyword, then
    /// VAR_DECL, for a handler or condition too, or CURSOR_DECL), SET (the keyword, then ASSIGN_LIST/ASSIGN/LHS/QNAME and EXPR), IF (EXPR, ELSIF, ELSE),
    /// CASE_STMT (CASE_STMT_WHEN, CASE_STMT_ELSE), LOOP (LOOP, WHILE, REPEAT), LABEL, CALL (QNAME), SELECT (EXPR with
    /// INTO_LIST) and STATEMENT for any other. A routine called in an expression is a QNAME with its "(" as a TOKEN; the
    /// tables after FROM/JOIN of a query, INTO of an INSERT and UPDATE are TABLE_REF_LIST/TABLE_REF/QNAME. Every TOKEN has
    /// value (a quoted name unquoted), offset and size in the script, and line (0 based, as the chunk's Line).
    /// </summary>
    public class MySQLParser : IParser
    {
        public IEnumerable<IParserChunk> Chunks(string script)
        {
            List<Tok> toks = Tokenize(script);
            int p = 0;
            while (p < toks.Count)
            {
                if (toks[p].Text == ";") { p++; continue; }
                var builder = new TreeBuilder(toks, p);
                bool routine = IsCreateRoutine(toks, p);
                string error = null;
                try { builder.Chunk(routine); }
                catch (FormatException ex) { error = ex.Message; builder.Position = toks.Count; }
                int end = builder.Position;
                Tok last = toks[end - 1];
                yield return new Chunk(script.Substring(toks[p].Offset, last.Offset + last.Size - toks[p].Offset), toks[p].Line,
                    routine ? ChunkTypes.CREATE_STATEMENT : ChunkTypes.Command, error == null ? builder.Doc : Empty(), error);
                p = end < toks.Count && toks[end].Text == ";" ? end + 1 : end;
            }
        }

        private static XmlDocument Empty()
        {
            var doc = new XmlDocument();
            doc.AppendChild(doc.CreateElement("PARSEINFO")).AppendChild(doc.CreateElement("CHUNK"));
            return doc;
        }

        private static bool IsCreateRoutine(List<Tok> toks, int p)
        {
            if (!toks[p].IsWord("CREATE")) return false;
            for (int i = p + 1; i < toks.Count && toks[i].Text != "(" && toks[i].Text != ";"; i++)
                if (toks[i].IsWord("PROCEDURE") || toks[i].IsWord("FUNCTION")) return true;
            return false;
        }

        private sealed class Tok
        {
            public string Text, Value;
            public int Offset, Size, Line;
            public bool Word, Quoted;
            /// <summary>An unquoted word (keyword or name) of that spelling.</summary>
            public bool IsWord(string word) { return Word && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase); }
            /// <summary>A name: a word not starting with a digit, or a backquoted name.</summary>
            public bool IsName { get { return Quoted || (Word && !char.IsDigit(Text[0])); } }
        }

        /// <summary>Words, `names`, 'strings' and "strings", numbers and symbols; comments (--, #, /* */) and spaces are skipped.</summary>
        private static List<Tok> Tokenize(string s)
        {
            var list = new List<Tok>();
            int i = 0, line = 0;
            while (i < s.Length)
            {
                char c = s[i];
                int start = i;
                if (char.IsWhiteSpace(c)) i++;
                else if (c == '#' || (c == '-' && i + 2 < s.Length && s[i + 1] == '-' && char.IsWhiteSpace(s[i + 2])))
                    while (i < s.Length && s[i] != '\n') i++;
                else if (c == '/' && i + 1 < s.Length && s[i + 1] == '*')
                {
                    int e = s.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = e < 0 ? s.Length : e + 2;
                }
                else
                {
                    var t = new Tok { Offset = i, Line = line };
                    if (c == '\'' || c == '"' || c == '`')
                    {
                        for (i++; i < s.Length; i++)
                        {
                            if (s[i] == '\\' && c != '`') i++;
                            else if (s[i] == c && i + 1 < s.Length && s[i + 1] == c) i++;
                            else if (s[i] == c) break;
                        }
                        i = Math.Min(i + 1, s.Length);
                        t.Quoted = c == '`';
                    }
                    else if (char.IsLetterOrDigit(c) || c == '_' || c == '$' || c == '@')
                    {
                        for (i++; i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '$' || s[i] == '@'); i++) { }
                        t.Word = true;
                    }
                    else
                        i += i + 1 < s.Length && new[] { ":=", "<=", ">=", "<>", "!=" }.Contains(s.Substring(i, 2)) ? 2 : 1;
                    t.Size = i - start;
                    t.Text = s.Substring(start, t.Size);
                    t.Value = t.Quoted ? t.Text.Substring(1, Math.Max(0, t.Size - 2)).Replace("``", "`") : t.Text;
                    list.Add(t);
                }
                for (int j = start; j < i; j++)
                    if (s[j] == '\n') line++;
            }
            return list;
        }

        /// <summary>Builds the parse tree of one chunk from its tokens; a text it can't read raises FormatException.</summary>
        private sealed class TreeBuilder
        {
            // words after which "(" opens no routine call
            private static readonly string[] NotCalls = { "IN", "VALUES", "VALUE", "AND", "OR", "NOT", "EXISTS", "ON", "USING", "AS",
                "FROM", "WHERE", "SELECT", "WHEN", "THEN", "ELSE", "RETURN", "JOIN", "ALL", "ANY", "SOME", "UNION", "SET", "INTO" };
            // words after a table name that are no alias
            private static readonly string[] NotAliases = { "WHERE", "JOIN", "ON", "USING", "LEFT", "RIGHT", "INNER", "CROSS", "NATURAL",
                "GROUP", "ORDER", "LIMIT", "HAVING", "SET", "VALUES", "SELECT", "FOR", "UNION", "INTO" };

            private readonly List<Tok> toks;
            public readonly XmlDocument Doc = new XmlDocument();
            public int Position;

            public TreeBuilder(List<Tok> toks, int position) { this.toks = toks; Position = position; }

            private Tok Cur { get { return Position < toks.Count ? toks[Position] : null; } }
            private Tok Peek(int n) { return Position + n < toks.Count ? toks[Position + n] : null; }
            private bool At(string word) { return Cur != null && (Cur.IsWord(word) || (!Cur.Word && Cur.Text == word)); }
            private bool AtAny(string[] words) { return words.Any(At); }

            private XmlElement El(XmlElement parent, string name)
            {
                XmlElement e = Doc.CreateElement(name);
                parent.AppendChild(e);
                return e;
            }

            /// <summary>Adds the current token to parent as a TOKEN and moves past it.</summary>
            private void Take(XmlElement parent)
            {
                Tok t = Cur;
                if (t == null) throw new FormatException("unexpected end of the text");
                XmlElement e = El(parent, "TOKEN");
                e.SetAttribute("value", t.Value);
                e.SetAttribute("offset", t.Offset.ToString());
                e.SetAttribute("size", t.Size.ToString());
                e.SetAttribute("line", t.Line.ToString());
                Position++;
            }

            private void Expect(XmlElement parent, string word)
            {
                if (!At(word)) throw new FormatException(word + " expected at " + (Cur == null ? "the end" : "line " + (Cur.Line + 1) + ": " + Cur.Text));
                Take(parent);
            }

            public void Chunk(bool routine)
            {
                XmlElement chunk = El((XmlElement)Doc.AppendChild(Doc.CreateElement("PARSEINFO")), "CHUNK");
                if (!routine)
                {
                    while (Cur != null && !At(";")) Take(chunk);
                    return;
                }
                XmlElement create = El(chunk, "CREATE");
                while (!At("PROCEDURE") && !At("FUNCTION")) Take(create);
                XmlElement body = El(create, Cur.Text.ToUpperInvariant() + "_BODY");
                bool function = At("FUNCTION");
                Take(body);
                QName(body);
                Parenthesized(body);
                if (function)
                {
                    Expect(body, "RETURNS");
                    Take(body);
                    if (At("(")) Parenthesized(body);
                    while (AtAny(new[] { "UNSIGNED", "SIGNED", "ZEROFILL", "BINARY", "CHARSET", "CHARACTER", "COLLATE" }))
                    {
                        if (At("CHARACTER")) Take(body);
                        if (!At("UNSIGNED") && !At("SIGNED") && !At("ZEROFILL") && !At("BINARY")) Take(body);
                        Take(body);
                    }
                }
                // the characteristics, and the COMMENT's text
                while (AtAny(new[] { "COMMENT", "LANGUAGE", "NOT", "DETERMINISTIC", "CONTAINS", "NO", "READS", "MODIFIES", "SQL", "DATA", "SECURITY", "DEFINER", "INVOKER" })
                    || (Cur != null && (Cur.Text[0] == '\'' || Cur.Text[0] == '"')))
                    Take(body);
                Statement(body);
                if (Cur != null && !At(";")) throw new FormatException("end of the routine expected at line " + (Cur.Line + 1) + ": " + Cur.Text);
            }

            /// <summary>"(", the tokens up to its ")" (nested pairs inside), and ")".</summary>
            private void Parenthesized(XmlElement parent)
            {
                Expect(parent, "(");
                for (int depth = 0; depth > 0 || !At(")"); Take(parent))
                    depth += At("(") ? 1 : At(")") ? -1 : 0;
                Take(parent);
            }

            /// <summary>Statements, each followed by its ";", up to one of the words that end the list.</summary>
            private void Statements(XmlElement parent, params string[] ends)
            {
                while (!AtAny(ends))
                {
                    if (Cur == null) throw new FormatException(string.Join(" or ", ends) + " expected at the end");
                    Statement(parent);
                    Expect(parent, ";");
                }
            }

            private void Statement(XmlElement parent)
            {
                bool labelled = Cur != null && Cur.IsName && Peek(1) != null && Peek(1).Text == ":";
                if (labelled)
                {
                    XmlElement label = El(parent, "LABEL");
                    Take(label);
                    Take(label);
                }
                if (At("BEGIN"))
                {
                    XmlElement block = El(parent, "BLOCK");
                    Take(block);
                    if (At("NOT")) { Take(block); Expect(block, "ATOMIC"); }
                    Statements(block, "END");
                    Take(block);
                    EndLabel(block, labelled);
                }
                else if (At("DECLARE"))
                {
                    Take(parent);
                    bool cursor = Peek(1) != null && Peek(1).IsWord("CURSOR");
                    XmlElement decl = El(parent, cursor ? "CURSOR_DECL" : "VAR_DECL");
                    if (AtAny(new[] { "CONTINUE", "EXIT", "UNDO" }))
                    {
                        // a handler declares no variable: its kind, HANDLER FOR, its conditions, then the statement it runs
                        Take(decl);
                        Expect(decl, "HANDLER");
                        Expect(decl, "FOR");
                        while (true)
                        {
                            if (At("SQLSTATE")) { Take(decl); if (At("VALUE")) Take(decl); }
                            else if (At("NOT")) Take(decl);
                            Take(decl);
                            if (!At(",")) break;
                            Take(decl);
                        }
                        Statement(decl);
                    }
                    else if (Peek(1) != null && Peek(1).IsWord("CONDITION"))
                    {
                        // a condition's name is no variable
                        Take(decl);
                        Tail(decl, false);
                    }
                    else if (cursor)
                    {
                        QName(decl);
                        Tail(decl, false);
                    }
                    else
                    {
                        QName(decl);
                        while (At(",")) { Take(decl); QName(decl); }
                        // a variable's type (its length, precision, CHARACTER SET, COLLATE...) is no name and no call; its DEFAULT value is an EXPR
                        while (Cur != null && !At(";") && !At("DEFAULT")) Take(decl);
                        if (At("DEFAULT")) { Take(decl); Tail(El(decl, "EXPR"), false); }
                        else Tail(decl, false);
                    }
                }
                else if (At("SET"))
                {
                    Take(parent);
                    XmlElement list = El(parent, "ASSIGN_LIST");
                    while (true)
                    {
                        XmlElement assign = El(list, "ASSIGN");
                        QName(El(assign, "LHS"));
                        if (At("=") || At(":=")) Take(assign);
                        Tail(El(assign, "EXPR"), false, ",");
                        if (!At(",")) break;
                        Take(list);
                    }
                }
                else if (At("IF"))
                {
                    XmlElement stmt = El(parent, "IF");
                    Branch(stmt, "THEN", "ELSEIF", "ELSE", "END");
                    while (At("ELSEIF")) Branch(El(stmt, "ELSIF"), "THEN", "ELSEIF", "ELSE", "END");
                    if (At("ELSE")) { XmlElement other = El(stmt, "ELSE"); Take(other); Statements(other, "END"); }
                    Take(stmt);
                    Expect(stmt, "IF");
                }
                else if (At("CASE"))
                {
                    XmlElement stmt = El(parent, "CASE_STMT");
                    Take(stmt);
                    if (!At("WHEN")) Tail(El(stmt, "EXPR"), false, "WHEN");
                    while (At("WHEN")) Branch(El(stmt, "CASE_STMT_WHEN"), "THEN", "WHEN", "ELSE", "END");
                    if (At("ELSE")) { XmlElement other = El(stmt, "CASE_STMT_ELSE"); Take(other); Statements(other, "END"); }
                    Expect(stmt, "END");
                    Expect(stmt, "CASE");
                }
                else if (At("LOOP") || At("WHILE") || At("REPEAT"))
                {
                    XmlElement stmt = El(parent, "LOOP");
                    string kind = Cur.Text.ToUpperInvariant();
                    if (kind == "WHILE") Branch(stmt, "DO", "END");
                    else
                    {
                        Take(stmt);
                        Statements(stmt, kind == "LOOP" ? "END" : "UNTIL");
                        if (kind == "REPEAT") { Take(stmt); Tail(El(stmt, "EXPR"), false, "END"); }
                    }
                    Expect(stmt, "END");
                    Expect(stmt, kind);
                    EndLabel(stmt, labelled);
                }
                else if (At("CALL"))
                {
                    XmlElement stmt = El(parent, "CALL");
                    Take(stmt);
                    XmlElement name = QName(stmt);
                    if (At("(")) Arguments(name);
                    Tail(stmt, false);
                }
                else if (At("SELECT"))
                {
                    XmlElement stmt = El(parent, "SELECT");
                    Take(stmt);
                    Tail(El(stmt, "EXPR"), true);
                }
                else
                {
                    XmlElement stmt = El(parent, "STATEMENT");
                    if (Cur == null || At(";")) throw new FormatException("a statement expected at " + (Cur == null ? "the end" : "line " + (Cur.Line + 1)));
                    Tail(stmt, false);
                }
            }

            /// <summary>The keyword, its condition (an EXPR up to the word given), that word, and the statements up to the branch's end.</summary>
            private void Branch(XmlElement branch, string then, params string[] ends)
            {
                Take(branch);
                Tail(El(branch, "EXPR"), false, then);
                Expect(branch, then);
                Statements(branch, ends);
            }

            private void EndLabel(XmlElement stmt, bool labelled)
            {
                if (labelled && Cur != null && Cur.IsName) Take(stmt);
            }

            /// <summary>A name (schema.name), as QNAME/IDENTIFIER/TOKEN with the "." between as TOKEN; value is its last part.</summary>
            private XmlElement QName(XmlElement parent)
            {
                XmlElement name = El(parent, "QNAME");
                while (true)
                {
                    if (Cur == null || !Cur.IsName) throw new FormatException("a name expected at " + (Cur == null ? "the end" : "line " + (Cur.Line + 1) + ": " + Cur.Text));
                    name.SetAttribute("value", Cur.Value);
                    Take(El(name, "IDENTIFIER"));
                    if (!At(".") || Peek(1) == null || !Peek(1).IsName) return name;
                    Take(name);
                }
            }

            /// <summary>A call's "(", its arguments as an EXPR, and ")", inside the routine's QNAME.</summary>
            private void Arguments(XmlElement name)
            {
                Take(name);
                Tail(El(name, "EXPR"), false, ")");
                Expect(name, ")");
            }

            /// <summary>
            /// The rest of a statement or expression up to ";" or one of the words given, outside parentheses and CASE...END:
            /// routine calls become QNAMEs, the tables of a query, INSERT or UPDATE TABLE_REF_LISTs, and a SELECT statement's
            /// INTO its INTO_LIST.
            /// </summary>
            private void Tail(XmlElement parent, bool selectStatement, params string[] ends)
            {
                bool query = selectStatement, insert = At("INSERT") || At("REPLACE"), first = true;
                int cases = 0;
                while (Cur != null && !At(";") && !At(")") && !(cases == 0 && AtAny(ends)))
                {
                    if (At("CASE")) cases++;
                    else if (At("END") && cases > 0) cases--;
                    if (At("SELECT") || At("DELETE")) query = true;
                    bool tables = (first && At("UPDATE")) || (query && (At("FROM") || At("JOIN"))) || (insert && At("INTO"));
                    first = false;
                    if (tables) { Take(parent); TableRefs(parent); }
                    else if (selectStatement && At("INTO")) IntoList(parent);
                    else if (At("(")) { Take(parent); Tail(parent, false, ")"); Expect(parent, ")"); }
                    else if (Cur.IsName && !(Cur.Word && NotCalls.Any(Cur.IsWord)) && Peek(1) != null
                        && (Peek(1).Text == "(" || (Peek(1).Text == "." && Peek(2) != null && Peek(2).IsName && Peek(3) != null && Peek(3).Text == "(")))
                        Arguments(QName(parent));
                    else Take(parent);
                }
                if (At(")") && !ends.Contains(")")) throw new FormatException("unexpected ) at line " + (Cur.Line + 1));
            }

            private void TableRefs(XmlElement parent)
            {
                XmlElement list = El(parent, "TABLE_REF_LIST");
                while (Cur != null && Cur.IsName)
                {
                    QName(El(list, "TABLE_REF"));
                    if (At("AS")) { Take(list); Take(list); }
                    else if (Cur != null && Cur.IsName && !(Cur.Word && NotAliases.Any(Cur.IsWord))) Take(list);
                    if (!At(",")) return;
                    Take(list);
                }
            }

            private void IntoList(XmlElement parent)
            {
                XmlElement list = El(parent, "INTO_LIST");
                Take(list);
                QName(list);
                while (At(",")) { Take(list); QName(list); }
            }
        }

        private sealed class Chunk : IParserChunk
        {
            private readonly XmlDocument tree;
            private readonly string error;

            public Chunk(string text, int line, ChunkTypes type, XmlDocument tree, string error)
            {
                Text = text;
                Line = line;
                ChunkType = type;
                this.tree = tree;
                this.error = error;
            }

            public string Text { get; private set; }
            public int Line { get; private set; }
            public ChunkTypes ChunkType { get; private set; }
            public bool CanBeParsed { get { return error == null; } }
            public int MessageCount { get { return error == null ? 0 : 1; } }
            public bool HasErrorMessages { get { return error != null; } }
            public IEnumerable<IParserMessage> Messages { get { return error == null ? new IParserMessage[0] : new IParserMessage[] { new Message(error) }; } }
            public IEnumerable<IParsable> Pieces { get { return new IParsable[0]; } }
            public XmlDocument ParseInfo(ParseInfoFlag flags) { return tree; }
            public XmlDocument ParseInfo() { return tree; }
            public void Dispose() { }
        }

        private sealed class Message : IParserMessage
        {
            public Message(string text) { Text = text; }
            public string Text { get; private set; }
        }
    }
}
