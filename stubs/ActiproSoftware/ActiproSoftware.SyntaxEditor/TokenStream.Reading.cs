// Stand-in for ActiproSoftware SyntaxEditor (not served): reads a document's words, numbers, symbols and white space as tokens.
using System;

namespace ActiproSoftware.SyntaxEditor
{
    public partial class TokenStream
    {
        private sealed class Token : IToken
        {
            public int StartOffset { get; set; }
            public int Length { get; set; }
            public bool IsWhitespace { get; set; }
            public bool IsDocumentEnd { get; set; }
        }

        public TokenStream(Document document)
        {
            Document = document;
        }

        public Document Document { get; private set; }

        /// <summary>The offset of the next token.</summary>
        public int Position { get; set; }

        /// <summary>
        /// Splits text by character class alone, unlike SyntaxEditor, whose tokens come from the
        /// lexer of the document's language, with that language's own token kinds.
        /// </summary>
        public IToken Read()
        {
            string text = Document == null ? string.Empty : (Document.Text ?? string.Empty);
            if (Position >= text.Length)
                return new Token { StartOffset = text.Length, IsDocumentEnd = true };
            int start = Position;
            char c = text[start];
            int end = start + 1;
            if (char.IsWhiteSpace(c))
                while (end < text.Length && char.IsWhiteSpace(text[end])) end++;
            else if (char.IsLetterOrDigit(c) || c == '_')
                while (end < text.Length && (char.IsLetterOrDigit(text[end]) || text[end] == '_')) end++;
            Position = end;
            return new Token { StartOffset = start, Length = end - start, IsWhitespace = char.IsWhiteSpace(c) };
        }
    }
}
