// Replacement for the SQL parser library QP5 (not served): only the members the parts call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Quest.QP5
{
    /// <summary>
    /// Splits a DB2 script at its terminator and builds, for each statement, the parse tree the
    /// loaders query (PARSEINFO/CHUNK with TABLE, COLUMN_SPEC, TYPE, CONSTRAINT, INDEX, VIEW, ...).
    /// </summary>
    internal partial class DdlParser
    {
        private readonly string _script;
        private readonly string _terminator;

        public DdlParser(string script, string terminator)
        {
            _script = script;
            _terminator = string.IsNullOrEmpty(terminator) ? ";" : terminator;
        }

        public List<Chunk> Parse()
        {
            var chunks = new List<Chunk>();
            var all = Lexer.Tokenize(_script);
            var stmt = new List<Token>();
            int depth = 0;
            foreach (var t in all)
            {
                if (t.Kind == TokenKind.LineComment || t.Kind == TokenKind.BlockComment) { if (stmt.Count > 0) stmt.Add(t); continue; }
                if (t.Is("(")) depth++;
                if (t.Is(")")) depth--;
                if (depth <= 0 && t.Kind == TokenKind.Symbol && t.Text == _terminator)
                {
                    if (stmt.Count > 0) chunks.Add(MakeChunk(stmt));
                    stmt = new List<Token>(); depth = 0;
                    continue;
                }
                stmt.Add(t);
            }
            if (stmt.Count > 0) chunks.Add(MakeChunk(stmt));
            return chunks;
        }

        private Chunk MakeChunk(List<Token> tokens)
        {
            while (tokens.Count > 0 && (tokens[tokens.Count - 1].Kind == TokenKind.LineComment || tokens[tokens.Count - 1].Kind == TokenKind.BlockComment))
                tokens.RemoveAt(tokens.Count - 1);
            int start = tokens[0].Start, end = tokens[tokens.Count - 1].End;
            string text = _script.Substring(start, end - start);
            // Offsets inside the tree are relative to the statement text.
            var withComments = tokens.Select(t => new Token { Kind = t.Kind, Text = t.Text, Start = t.Start - start, End = t.End - start, Line = t.Line }).ToList();
            var rel = withComments.Where(t => t.Kind != TokenKind.LineComment && t.Kind != TokenKind.BlockComment).ToList();
            var messages = new List<Message>();
            ChunkTypes type;
            XElement tree;
            try
            {
                tree = new StatementBuilder(rel, text).Build(out type);
            }
            catch (Exception ex)
            {
                messages.Add(new Message(Severity.Error, "Line " + tokens[0].Line + ": " + ex.Message));
                type = ChunkTypes.Unknown;
                tree = new XElement("PARSEINFO", new XElement("CHUNK"));
            }
            // Comments inside the statement are kept in the tree as COMMENT items.
            var chunkElement = tree.Element("CHUNK");
            if (chunkElement != null)
                foreach (var c in withComments.Where(t => t.Kind == TokenKind.LineComment || t.Kind == TokenKind.BlockComment))
                    chunkElement.Add(new XElement("COMMENT", new XAttribute("value", c.Text), new XAttribute("_s", c.Start), new XAttribute("_e", c.End)));
            return new Chunk(text, start, tokens[0].Line, type, tree, messages) { Tokens = withComments };
        }
    }
}
