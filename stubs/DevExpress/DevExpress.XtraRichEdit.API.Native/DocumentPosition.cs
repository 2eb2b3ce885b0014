// Stand-in for DevExpress XtraRichEdit (not served): a position in a rich text document.
namespace DevExpress.XtraRichEdit.API.Native
{
    public partial class DocumentPosition
    {
        private readonly int m_position;

        public DocumentPosition(int position)
        {
            m_position = position;
        }

        public int ToInt()
        {
            return m_position;
        }
    }
}
