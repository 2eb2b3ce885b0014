// Stand-in for DevExpress (not served): only the members the parts call.
namespace DevExpress.XtraEditors
{
    /// <summary>The common part of the list boxes with images.</summary>
    public class BaseImageListBoxControl : BaseListBoxControl
    {
    }
}
