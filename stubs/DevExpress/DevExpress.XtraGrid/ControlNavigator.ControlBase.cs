// Stand-in for DevExpress XtraGrid (not served): a grid's record navigator is a control (as the designer treats it).
namespace DevExpress.XtraGrid
{
    public partial class ControlNavigator : System.Windows.Forms.Control
    {
    }
}
