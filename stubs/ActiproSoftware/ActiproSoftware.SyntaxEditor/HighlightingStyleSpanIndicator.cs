// Stand-in for ActiproSoftware SyntaxEditor (not served): a mark that draws its span in a highlighting style.
namespace ActiproSoftware.SyntaxEditor
{
    public partial class HighlightingStyleSpanIndicator : SpanIndicator
    {
        public HighlightingStyleSpanIndicator(string name, HighlightingStyle highlightingStyle) : base(name)
        {
            HighlightingStyle = highlightingStyle;
        }

        public HighlightingStyle HighlightingStyle { get; private set; }
    }
}
