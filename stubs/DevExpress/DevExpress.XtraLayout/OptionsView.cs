// Stand-in for DevExpress (not served): only the members the parts call.
namespace DevExpress.XtraLayout
{
    public class OptionsView
    {
        public bool AllowHotTrack { get; set; }
        public bool AllowItemSkinning { get; set; } = true;
        public bool DrawItemBorders { get; set; }
        public bool HighlightFocusedItem { get; set; }
    }
}
