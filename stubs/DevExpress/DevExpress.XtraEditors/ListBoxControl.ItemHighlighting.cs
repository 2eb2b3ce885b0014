// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraEditors
{
    public partial class ListBoxControl
    {
        public HighlightStyle HighlightedItemStyle { get; set; }
        public bool HotTrackItems { get; set; }
        public DevExpress.Utils.DefaultBoolean ShowToolTipForTrimmedText { get; set; }
        public DevExpress.XtraEditors.ViewInfo.BaseListBoxViewInfo GetViewInfo() { return new DevExpress.XtraEditors.ViewInfo.BaseListBoxViewInfo(this); }
    }
}
