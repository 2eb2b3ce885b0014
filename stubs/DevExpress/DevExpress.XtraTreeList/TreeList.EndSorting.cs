// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;

namespace DevExpress.XtraTreeList
{
    public partial class TreeList
    {
        /// <summary>Raised when the nodes were sorted again (EndSort).</summary>
        public event EventHandler EndSorting;
    }
}
