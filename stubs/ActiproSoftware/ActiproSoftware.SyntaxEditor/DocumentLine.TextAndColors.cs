// Stand-in for ActiproSoftware SyntaxEditor (not served): the text and colours of a document line.
using System.Drawing;

namespace ActiproSoftware.SyntaxEditor
{
    public partial class DocumentLine
    {
        public string Text { get; set; }
        public Color BackColor { get; set; }
        public Color BorderTopColor { get; set; }
        public Color BorderBottomColor { get; set; }
        public object Tag { get; set; }
    }
}
