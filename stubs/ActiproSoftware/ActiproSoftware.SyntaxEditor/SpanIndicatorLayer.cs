// Stand-in for ActiproSoftware SyntaxEditor (not served): a named layer of marks over spans of a document.
using System.Collections.Generic;

namespace ActiproSoftware.SyntaxEditor
{
    public partial class SpanIndicatorLayer
    {
        /// <summary>
        /// Spans are only listed here; unlike SyntaxEditor, nothing draws them over the text.
        /// </summary>
        private readonly List<KeyValuePair<SpanIndicator, int[]>> m_items = new List<KeyValuePair<SpanIndicator, int[]>>();

        public SpanIndicatorLayer(string key, int displayPriority)
        {
            Key = key;
            DisplayPriority = displayPriority;
        }

        public string Key { get; private set; }
        public int DisplayPriority { get; private set; }
        public int Count { get { return m_items.Count; } }

        public void Add(SpanIndicator indicator, int offset, int length)
        {
            m_items.Add(new KeyValuePair<SpanIndicator, int[]>(indicator, new[] { offset, length }));
        }

        public void Clear()
        {
            m_items.Clear();
        }
    }
}
