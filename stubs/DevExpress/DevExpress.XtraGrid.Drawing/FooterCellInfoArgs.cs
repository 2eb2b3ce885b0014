// Stand-in for DevExpress (not served): only the members the parts call.
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Columns;
namespace DevExpress.XtraGrid.Drawing
{
    /// <summary>What a footer cell shows.</summary>
    public class FooterCellInfoArgs : ObjectInfoArgs
    {
        public GridColumn Column { get; set; }
        public string DisplayText { get; set; }
        public object Value { get; set; }
    }
}
