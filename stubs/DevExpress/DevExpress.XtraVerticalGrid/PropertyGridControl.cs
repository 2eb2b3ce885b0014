// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace DevExpress.XtraVerticalGrid
{
    /// <summary>A property grid (the WinForms one).</summary>
    public partial class PropertyGridControl : PropertyGrid, System.ComponentModel.ISupportInitialize
    {
        public string HelpFile { get; set; }
        public string HelpTopic { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }
}
