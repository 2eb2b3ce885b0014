// Stand-in for DevExpress (not served): only the members the parts call.
namespace DevExpress.XtraGrid.Views.Base
{
    public partial class ColumnViewOptionsFilter
    {
        public bool AllowFilterEditor { get; set; } = true;
    }
}
