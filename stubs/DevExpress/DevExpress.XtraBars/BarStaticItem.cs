// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;

namespace DevExpress.XtraBars
{
    public partial class BarStaticItem : BarItem
    {
        public BarStaticItemSize AutoSize { get; set; }
        public int Width { get; set; }
        public DevExpress.XtraEditors.Controls.BorderStyles Border { get; set; }
        public System.Drawing.StringAlignment TextAlignment { get; set; }
    }
}
