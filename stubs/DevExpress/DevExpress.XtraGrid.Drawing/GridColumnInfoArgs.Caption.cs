// Stand-in for DevExpress (not served): only the members the parts call.
namespace DevExpress.XtraGrid.Drawing
{
    public partial class GridColumnInfoArgs
    {
        public string Caption { get; set; }
    }
}
