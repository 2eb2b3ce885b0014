// Stand-in for DevExpress XtraEditors (not served): how a picture fills its editor.
namespace DevExpress.XtraEditors.Controls
{
    public enum PictureSizeMode { Clip, Stretch, Zoom, Squeeze, StretchHorizontal, StretchVertical }
}
