// Stand-in for DevExpress XtraPrinting (not served): where text sits in a report element.
namespace DevExpress.XtraPrinting
{
    public enum TextAlignment
    {
        TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight,
        TopJustify, MiddleJustify, BottomJustify
    }
}
