// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using DevExpress.Utils;

namespace DevExpress.XtraGrid
{
    public partial class GridControl
    {
        public ToolTipController ToolTipController { get; set; }

        /// <summary>Raised after the grid was given another data source.</summary>
        public event EventHandler DataSourceChanged;

        protected void OnDataSourceChanged() { DataSourceChanged?.Invoke(this, EventArgs.Empty); }
    }
}
