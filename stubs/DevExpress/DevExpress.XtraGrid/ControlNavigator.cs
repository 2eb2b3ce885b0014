// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;

namespace DevExpress.XtraGrid
{
    /// <summary>The settings of a grid's record navigator.</summary>
    public partial class ControlNavigator
    {
        public string Name { get; set; }
        public bool Visible { get; set; }
    }
}
