// Stand-in for DevExpress (not served): only the members the parts call.
namespace DevExpress.XtraLayout
{
    public partial class LayoutControlGroup
    {
        public bool AllowCustomizeChildren { get; set; } = true;
        public bool AllowHide { get; set; } = true;
        public bool ExpandOnDoubleClick { get; set; }
        public bool ShowTabPageCloseButton { get; set; }
        public OptionsItemCustomization OptionsCustomization { get; } = new OptionsItemCustomization();
        public DevExpress.XtraLayout.Utils.Padding Spacing { get; set; }
    }
}
