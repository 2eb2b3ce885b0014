// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraGrid.Views.Base
{
    public partial class CustomColumnDataEventArgs
    {
        /// <summary>The data-source object of the row.</summary>
        public object Row { get; set; }
    }
}
