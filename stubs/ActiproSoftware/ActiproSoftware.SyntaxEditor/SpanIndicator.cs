// Stand-in for ActiproSoftware SyntaxEditor (not served): a mark laid over a span of a document.
namespace ActiproSoftware.SyntaxEditor
{
    public abstract partial class SpanIndicator
    {
        protected SpanIndicator(string name) { Name = name; }
        public string Name { get; private set; }
    }
}
