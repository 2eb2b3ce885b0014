// Stand-in for DevExpress (not served): only the members the parts call.
namespace DevExpress.XtraLayout
{
    public enum ItemDragDropMode { Default, Allow, AllowNone }
}
