// Stand-in for DevExpress (not served): only the members the parts call.
namespace DevExpress.XtraBars
{
    public partial class LinkPersistInfo
    {
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, BarItemPaintStyle paintStyle) : this(item) { PaintStyle = paintStyle; }

        /// <summary>
        /// Drops caption, visible, width and userDefine, which DevExpress keeps.
        /// </summary>
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, string caption, bool beginGroup, bool visible, bool mostRecentlyUsed, int width, object keyTip, BarItemPaintStyle paintStyle)
            : this(item, beginGroup) { PaintStyle = paintStyle; }

        public BarItemPaintStyle PaintStyle { get; private set; }
    }
}
