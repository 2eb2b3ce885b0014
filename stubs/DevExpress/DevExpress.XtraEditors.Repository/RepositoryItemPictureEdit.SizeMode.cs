// Stand-in for DevExpress (not served): members the DorleRia compare UI (046) calls.

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemPictureEdit
    {
        public bool AllowFocused { get; set; } = true;
        public double ZoomAccelerationFactor { get; set; } = 1d;
        public DevExpress.XtraEditors.Controls.PictureSizeMode SizeMode { get; set; }
    }
}
