// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public partial class PanelControl
    {
        /// <summary>
        /// An auto-sized panel in GrowOnly mode keeps at least its own size, as in .NET (Mono's Panel gives it a preferred
        /// size of 0, so a docked auto-sized panel, such as a wizard's button row, collapses).
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            Size size = base.GetPreferredSize(proposedSize);
            if (AutoSizeMode == AutoSizeMode.GrowOnly)
                size = new Size(Math.Max(size.Width, Width), Math.Max(size.Height, Height));
            return size;
        }
    }
}
