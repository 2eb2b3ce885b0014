// Stand-in for DevExpress XtraRichEdit (not served): the editor's document and its RTF text.
using DevExpress.XtraRichEdit.API.Native;

namespace DevExpress.XtraRichEdit
{
    public partial class RichEditControl
    {
        private Document m_document;

        public Document Document { get { return m_document ?? (m_document = new Document(this)); } }

        public string RtfText { get { return Rtf; } set { Rtf = value; } }
    }
}
