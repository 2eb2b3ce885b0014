// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
namespace DevExpress.XtraVerticalGrid
{
    public partial class VGridControl
    {
        private object dataSource;
        /// <summary>The object whose values the rows show; DataSourceChanged tells when it is replaced.</summary>
        public object DataSource
        {
            get { return dataSource; }
            set { if (dataSource == value) return; dataSource = value; if (DataSourceChanged != null) DataSourceChanged(this, EventArgs.Empty); }
        }
        public event EventHandler DataSourceChanged;
        public void BeginUpdate() { SuspendLayout(); }
        public void EndUpdate() { ResumeLayout(); RefreshRows(); }
    }
}
