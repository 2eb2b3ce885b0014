// Stand-in for DevExpress XtraEditors (not served): the settings of a PopupContainerEdit.
namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemPopupContainerEdit : RepositoryItemButtonEdit
    {
        public PopupContainerControl PopupControl { get; set; }
        public bool ShowPopupCloseButton { get; set; }
        public bool PopupSizeable { get; set; }
    }
}
