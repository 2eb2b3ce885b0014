// Stand-in for DevExpress (not served): only the members the parts call - the colours of a skin element (system colours by default).
using System.Drawing;

namespace DevExpress.Skins
{
    public class SkinColor
    {
        public Color ForeColor { get; set; } = SystemColors.ControlText;
        public Color BackColor { get; set; } = SystemColors.Control;
    }
}
