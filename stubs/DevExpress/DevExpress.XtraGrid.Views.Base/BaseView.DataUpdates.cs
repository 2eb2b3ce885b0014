// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraGrid.Views.Base
{
    public partial class BaseView
    {
        private int updates;

        public void BeginUpdate() { updates++; }
        public void EndUpdate() { if (updates > 0) updates--; }
        public void BeginDataUpdate() { updates++; }
        public void EndDataUpdate() { if (updates > 0) updates--; }

        /// <summary>Shows the data source's current values again.</summary>
        public virtual void SynchronizeData() { }

        /// <summary>Takes over the settings of another view of the same data.</summary>
        public virtual void SynchronizeData(BaseView view) { }

        /// <summary>Makes the columns from the data source's fields.</summary>
        public virtual void PopulateColumns() { }
    }
}
