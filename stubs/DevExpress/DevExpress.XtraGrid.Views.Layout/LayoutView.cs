// Stand-in for DevExpress (not served): only the members the parts call.
namespace DevExpress.XtraGrid.Views.Layout
{
    /// <summary>A grid view showing each record as a card of fields.</summary>
    public class LayoutView : DevExpress.XtraGrid.Views.Base.BaseView
    {
    }
}
