// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemPictureEdit
    {
        public bool ShowMenu { get; set; } = true;
        public double ZoomPercent { get; set; } = 100;
        public CameraMenuItemVisibility ShowCameraMenuItem { get; set; }
    }
}
