// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
namespace DevExpress.XtraGrid.Views.Base
{
    public class FilterControlEventArgs : EventArgs
    {
        public FilterControlEventArgs(DevExpress.XtraGrid.FilterEditor.FilterBuilder filterBuilder)
        {
            FilterBuilder = filterBuilder;
        }

        public DevExpress.XtraGrid.FilterEditor.FilterBuilder FilterBuilder { get; private set; }
        public DevExpress.XtraEditors.FilterControl FilterControl { get { return FilterBuilder.FilterControl; } }
        public bool ShowFilterEditor { get; set; } = true;
    }
}
