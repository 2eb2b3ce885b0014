// Stand-in for DevExpress XtraBars (not served): how a static bar item is sized (fixed, to its text, or filling the bar).
namespace DevExpress.XtraBars
{
    public enum BarStaticItemSize { None, Content, Spring }
}
