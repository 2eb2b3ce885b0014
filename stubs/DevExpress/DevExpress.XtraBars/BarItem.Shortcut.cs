// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;

namespace DevExpress.XtraBars
{
    public partial class BarItem
    {
        public BarShortcut ItemShortcut { get; set; }
    }
}
