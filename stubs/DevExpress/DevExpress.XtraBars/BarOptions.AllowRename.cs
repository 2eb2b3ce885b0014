// Stand-in for DevExpress (not served): only the members the parts call.
namespace DevExpress.XtraBars
{
    public partial class BarOptions
    {
        public bool AllowRename { get; set; }
    }
}
