// Stand-in for DevExpress Utils (not served): a menu item made with its picture.
using System;
using System.Drawing;

namespace DevExpress.Utils.Menu
{
    public partial class DXMenuItem
    {
        public DXMenuItem(string caption, EventHandler click, Image image) : this(caption, click)
        {
            Image = image;
        }

        public Image Image { get; set; }
    }
}
