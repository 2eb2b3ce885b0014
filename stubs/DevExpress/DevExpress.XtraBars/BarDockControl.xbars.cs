// Stand-in for DevExpress XtraBars (not served): a dock control holds the tool strips of the bars docked on it.
using System;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public partial class BarDockControl
    {
        private bool holdsBars;

        private bool IsVertical { get { return Dock == DockStyle.Left || Dock == DockStyle.Right; } }

        /// <summary>Puts a bar's strip on this dock control, below (or beside) the bars already there.</summary>
        internal void AddBar(ToolStrip strip)
        {
            holdsBars = true;
            strip.Dock = Dock == DockStyle.Bottom ? DockStyle.Bottom : Dock == DockStyle.Left ? DockStyle.Left : Dock == DockStyle.Right ? DockStyle.Right : DockStyle.Top;
            if (IsVertical)
                strip.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
            Controls.Add(strip);
            // Docking runs from the back: the first bar stays outermost.
            strip.BringToFront();
        }

        /// <summary>Shown: its bars show their items' current state from the start.</summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (holdsBars && Manager != null)
                Manager.ShowBars();
        }

        /// <summary>Sizes the dock control to the bars shown on it (none shown: no room).</summary>
        internal void FitToBars()
        {
            if (!holdsBars)
                return;
            int size = 0;
            foreach (Control child in Controls)
            {
                var strip = child as BarToolStrip;
                if (strip == null || !strip.BarShown)
                    continue;
                size += IsVertical ? strip.PreferredSize.Width : strip.PreferredSize.Height;
            }
            if (IsVertical)
            {
                if (Width != size)
                    Width = size;
            }
            else if (Height != size)
            {
                Height = size;
            }
        }
    }
}
