// Stand-in for DevExpress (not served): only the members the parts call.
namespace DevExpress.XtraEditors
{
    /// <summary>A button with a drop-down menu or control.</summary>
    public class DropDownButton : SimpleButton
    {
        public object DropDownControl { get; set; }
    }
}
