// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;

namespace DevExpress.XtraBars
{
    public partial class Bar
    {
        /// <summary>Raised when the bar is docked elsewhere (the stand-in's bars stay where they are put).</summary>
        public event EventHandler DockChanged;
    }
}
