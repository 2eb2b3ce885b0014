// Stand-in for DevExpress XtraVerticalGrid (not served): how a property grid behaves.
namespace DevExpress.XtraVerticalGrid
{
    public partial class VGridOptionsBehavior
    {
        public bool ResizeRowHeaders { get; set; } = true;
        public bool ResizeHeaderPanel { get; set; } = true;
        public bool Editable { get; set; } = true;
    }
}
