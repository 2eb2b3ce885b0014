// Stand-in for DevExpress XtraEditors (not served): the panel shown in a PopupContainerEdit's drop-down.
namespace DevExpress.XtraEditors
{
    public partial class PopupContainerControl : PanelControl
    {
        public PopupContainerEdit OwnerEdit { get; internal set; }
    }
}
