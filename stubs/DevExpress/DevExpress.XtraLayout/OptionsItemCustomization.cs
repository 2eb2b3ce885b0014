// Stand-in for DevExpress (not served): only the members the parts call.
namespace DevExpress.XtraLayout
{
    public class OptionsItemCustomization
    {
        public ItemDragDropMode AllowDrag { get; set; }
        public ItemDragDropMode AllowDrop { get; set; }
    }
}
