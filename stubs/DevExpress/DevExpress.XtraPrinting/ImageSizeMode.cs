// Stand-in for DevExpress XtraPrinting (not served): how a picture fills its element.
namespace DevExpress.XtraPrinting
{
    public enum ImageSizeMode
    {
        Normal, StretchImage, AutoSize, CenterImage, ZoomImage, Squeeze, Tile
    }
}
