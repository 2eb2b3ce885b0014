// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    /// <summary>The area a bar manager docks toolbars in.</summary>
    public partial class BarDockControl : Control
    {
        public bool CausesValidation2 { get; set; }
    }
}
