// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;

namespace DevExpress.XtraBars
{
    /// <summary>A command of a toolbar or menu.</summary>
    public partial class BarItem : Component
    {
        public string Name { get; set; }
        public string Caption { get; set; }
        public string Hint { get; set; }
        public int Id { get; set; }
        public int ImageIndex { get; set; } = -1;
        public bool Enabled { get; set; } = true;
        public object Tag { get; set; }
        public BarItemVisibility Visibility { get; set; }
        public BarManager Manager { get; set; }
        public BarManagerCategory Category { get; set; }
        public BarItemPaintStyle PaintStyle { get; set; }
        public event ItemClickEventHandler ItemClick;
        public void PerformClick() { ItemClick?.Invoke(this, new ItemClickEventArgs(this, null)); }
    }
}
