// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Drawing;

namespace DevExpress.Utils
{
    public partial class AppearanceObject
    {
        /// <summary>The size of the text in the appearance's font, wrapped at the given width.</summary>
        public SizeF CalcTextSize(Graphics g, string text, int width)
        {
            return g.MeasureString(text ?? string.Empty, Font, width);
        }
    }
}
