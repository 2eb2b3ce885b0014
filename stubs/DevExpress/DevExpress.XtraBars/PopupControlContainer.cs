// Stand-in for DevExpress (not served): only the members the parts call.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    /// <summary>A panel shown as a drop-down under a bar button (hidden until shown).</summary>
    public partial class PopupControlContainer : Panel
    {
        public PopupControlContainer() { Visible = false; }
        public PopupControlContainer(IContainer container) : this() { }

        public BarManager Manager { get; set; }
        public bool ShowCloseButton { get; set; }
        public bool ShowSizeGrip { get; set; }
        public new DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }

        public void ShowPopup(Point location) { Location = location; Visible = true; BringToFront(); }
        public void HidePopup() { Visible = false; }
    }
}
