// Stand-in for DevExpress XtraBars (not served): the title bar element of a bar.
namespace DevExpress.XtraBars.Objects
{
    public partial class TitleBarEl
    {
    }
}
