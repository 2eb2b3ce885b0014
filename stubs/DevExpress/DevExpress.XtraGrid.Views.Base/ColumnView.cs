// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>A view showing rows in columns (the grid view).</summary>
    public partial class ColumnView : BaseView { }
}
