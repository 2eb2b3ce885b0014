// Stand-in for ActiproSoftware SyntaxEditor (not served): the mark layers of a document, by key.
using System.Collections.ObjectModel;

namespace ActiproSoftware.SyntaxEditor
{
    public partial class SpanIndicatorLayerCollection : Collection<SpanIndicatorLayer>
    {
        public SpanIndicatorLayer this[string key]
        {
            get
            {
                foreach (SpanIndicatorLayer layer in this)
                    if (layer.Key == key)
                        return layer;
                return null;
            }
        }
    }
}
