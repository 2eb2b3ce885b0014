// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraGrid.Columns
{
    public partial class GridColumn
    {
        /// <summary>Groups the view by this column (after the columns grouped already).</summary>
        public void Group()
        {
            if (GroupIndex < 0)
                GroupIndex = int.MaxValue;
        }
    }
}
