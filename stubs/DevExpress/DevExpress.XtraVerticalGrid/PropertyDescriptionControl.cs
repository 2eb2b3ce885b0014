// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace DevExpress.XtraVerticalGrid
{
    /// <summary>Shows the description of the property selected in a property grid (the WinForms grid shows it itself).</summary>
    public partial class PropertyDescriptionControl : Label
    {
        public PropertyGridControl PropertyGrid { get; set; }
    }
}
