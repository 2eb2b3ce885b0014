// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraEditors
{
    public partial class ListBoxDrawItemEventArgs : EventArgs
    {
        public ListBoxDrawItemEventArgs(DrawItemEventArgs e, object item, Font font)
        {
            Graphics = e.Graphics;
            Bounds = e.Bounds;
            Index = e.Index;
            State = e.State;
            Item = item;
            Cache = new GraphicsCache(e.Graphics);
            Appearance = new AppearanceObject { Font = font, BackColor = e.BackColor, ForeColor = e.ForeColor };
        }

        public Graphics Graphics { get; }
        public Rectangle Bounds { get; }
        public int Index { get; }
        public DrawItemState State { get; }
        public object Item { get; }
        public GraphicsCache Cache { get; }
        public AppearanceObject Appearance { get; }
        public bool Handled { get; set; }
    }
}
