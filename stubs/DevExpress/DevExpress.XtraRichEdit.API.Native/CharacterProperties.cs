// Stand-in for DevExpress XtraRichEdit (not served): the character formatting applied to a range.
using System.Drawing;

namespace DevExpress.XtraRichEdit.API.Native
{
    public partial class CharacterProperties
    {
        public CharacterProperties(DocumentRange range)
        {
            Range = range;
        }

        public DocumentRange Range { get; private set; }
        public string FontName { get; set; }
        public float? FontSize { get; set; }
        public Color? BackColor { get; set; }
    }
}
