// Stand-in for DevExpress (not served): only the members the parts call.
namespace DevExpress.XtraGrid.Columns
{
    public partial class GridColumn
    {
        /// <summary>The image shown in the column's header (an index into the view's images).</summary>
        public int ImageIndex { get; set; } = -1;
    }
}
