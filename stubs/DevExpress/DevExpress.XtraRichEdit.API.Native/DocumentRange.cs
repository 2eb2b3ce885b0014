// Stand-in for DevExpress XtraRichEdit (not served): a span of a rich text document.
namespace DevExpress.XtraRichEdit.API.Native
{
    public partial class DocumentRange
    {
        public DocumentRange(int start, int length)
        {
            Start = new DocumentPosition(start);
            Length = length;
        }

        public DocumentPosition Start { get; private set; }
        public int Length { get; private set; }
        public DocumentPosition End { get { return new DocumentPosition(Start.ToInt() + Length); } }
    }
}
