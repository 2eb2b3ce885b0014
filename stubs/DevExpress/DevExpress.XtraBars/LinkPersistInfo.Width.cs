// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraBars
{
    public partial class LinkPersistInfo
    {
        /// <summary>A link with its user-defined settings (caption, group start, width).</summary>
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, string caption, bool beginGroup, bool visible, bool mostRecentlyUsed, int width)
            : this(item, beginGroup) { Width = width; }
        public int Width { get; private set; }
    }
}
