// Own code: makes marked spans of a rich text box act as links.
using System.Windows.Forms;

namespace DorleRia.Schema.General.UI
{
    public class RTBLinkController
    {
        public RTBLinkController(RichTextBox richTextBox)
        {
            RichTextBox = richTextBox;
        }

        public RichTextBox RichTextBox { get; private set; }

        public class Link
        {
            public int Index { get; set; }
        }
    }
}
