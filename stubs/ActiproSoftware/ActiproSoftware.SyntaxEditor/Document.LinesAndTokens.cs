// Stand-in for ActiproSoftware SyntaxEditor (not served): a document's mark layers, lines and tokens.
using System.Collections.Generic;

namespace ActiproSoftware.SyntaxEditor
{
    public partial class Document
    {
        private readonly SpanIndicatorLayerCollection m_layers = new SpanIndicatorLayerCollection();
        private readonly Dictionary<int, DocumentLine> m_lineStates = new Dictionary<int, DocumentLine>();

        public SpanIndicatorLayerCollection SpanIndicatorLayers { get { return m_layers; } }

        /// <summary>The lines of the text (a line keeps its colours and tag while the text is unchanged).</summary>
        public DocumentLineCollection Lines
        {
            get
            {
                DocumentLineCollection lines = new DocumentLineCollection();
                string text = Text ?? string.Empty;
                int start = 0, index = 0;
                while (true)
                {
                    int end = text.IndexOf('\n', start);
                    int len = (end < 0 ? text.Length : end) - start;
                    DocumentLine line;
                    if (!m_lineStates.TryGetValue(index, out line) || line.StartOffset != start || line.Length != len)
                        m_lineStates[index] = line = new DocumentLine(start, len) { Text = text.Substring(start, len).TrimEnd('\r') };
                    lines.Add(line);
                    if (end < 0) break;
                    start = end + 1;
                    index++;
                }
                return lines;
            }
        }

        public string GetTokenText(IToken token)
        {
            return (Text ?? string.Empty).Substring(token.StartOffset, token.Length);
        }
    }
}
