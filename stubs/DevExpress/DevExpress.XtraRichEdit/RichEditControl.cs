// Stand-in for DevExpress XtraRichEdit (not served): a rich text editor (a WinForms RichTextBox).
using System.Windows.Forms;

namespace DevExpress.XtraRichEdit
{
    public partial class RichEditControl : RichTextBox
    {
    }
}
