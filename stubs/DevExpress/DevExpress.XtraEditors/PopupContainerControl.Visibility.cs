// Stand-in for DevExpress XtraEditors (not served): the panel shown in a PopupContainerEdit's drop-down.
namespace DevExpress.XtraEditors
{
    public partial class PopupContainerControl
    {
        /// <summary>The panel stays hidden where the designer placed it and shows once its edit hosts it in the drop-down.</summary>
        protected override void OnParentChanged(System.EventArgs e)
        {
            base.OnParentChanged(e);
            if (OwnerEdit != null && Parent != null) Visible = true;
        }
    }
}
