// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>A way of showing a grid control's data.</summary>
    public partial class BaseView : Component
    {
        public GridControl GridControl { get; set; }
        public string Name { get; set; }
        public virtual void RefreshData() { if (GridControl != null) GridControl.RefreshDataSource(); }
    }
}
