// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView
    {
        /// <summary>Lets the view's PopupMenuShowing handlers change a menu about to open.</summary>
        internal void RaisePopupMenuShowing(PopupMenuShowingEventArgs e) { PopupMenuShowing?.Invoke(this, e); }
    }
}
