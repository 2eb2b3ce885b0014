// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    /// <summary>What is under a point of a grid view.</summary>
    public partial class GridHitInfo
    {
        public int RowHandle { get; set; } = DevExpress.XtraGrid.Views.Grid.GridView.InvalidRowHandle;
        public GridColumn Column { get; set; }
        public bool InRow { get { return RowHandle >= 0; } }
        public bool InRowCell { get { return InRow && Column != null; } }
    }
}
