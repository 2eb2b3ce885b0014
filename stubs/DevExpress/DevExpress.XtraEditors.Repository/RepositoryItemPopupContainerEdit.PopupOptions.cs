// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemPopupContainerEdit
    {
        public event System.ComponentModel.CancelEventHandler QueryPopUp;
        public event DevExpress.XtraEditors.Controls.CloseUpEventHandler CloseUp;
        public System.Drawing.Size PopupFormMinSize { get; set; }
        public bool CloseOnLostFocus { get; set; } = true;
        public bool CloseOnOuterMouseClick { get; set; } = true;
    }
}
