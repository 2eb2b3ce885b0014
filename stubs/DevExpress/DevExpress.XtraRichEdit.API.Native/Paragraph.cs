// Stand-in for DevExpress XtraRichEdit (not served): a paragraph of a rich text document.
namespace DevExpress.XtraRichEdit.API.Native
{
    public partial class Paragraph
    {
        public Paragraph(DocumentRange range)
        {
            Range = range;
        }

        public DocumentRange Range { get; private set; }
    }
}
