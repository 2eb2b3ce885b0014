// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraGrid
{
    public partial class GridControl
    {
        public ToolTipController ToolTipController { get; set; }

        /// <summary>Raised after the grid was given another data source.</summary>
        public event EventHandler DataSourceChanged;

        protected void OnDataSourceChanged() { DataSourceChanged?.Invoke(this, EventArgs.Empty); }

        /// <summary>The handle of the new-item row.</summary>
        public const int NewItemRowHandle = -2147483647;

        /// <summary>Raised for keys pressed in the grid.</summary>
        public event KeyEventHandler ProcessGridKey;

        protected override void OnKeyDown(KeyEventArgs e) { ProcessGridKey?.Invoke(this, e); if (!e.Handled) base.OnKeyDown(e); }
    }
}
