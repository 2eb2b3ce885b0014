// Stand-in for ActiproSoftware SyntaxEditor (not served): one line of a document, by offset.
namespace ActiproSoftware.SyntaxEditor
{
    public partial class DocumentLine
    {
        public DocumentLine(int startOffset, int length)
        {
            StartOffset = startOffset;
            Length = length;
        }

        public int StartOffset { get; private set; }
        public int Length { get; private set; }
        public int EndOffset { get { return StartOffset + Length; } }
    }
}
