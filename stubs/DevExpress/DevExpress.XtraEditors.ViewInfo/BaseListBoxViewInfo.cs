// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraEditors.ViewInfo
{
    public class BaseListBoxViewInfo
    {
        public BaseListBoxViewInfo(System.Windows.Forms.ListBox listBox) { ListBox = listBox; }
        public System.Windows.Forms.ListBox ListBox { get; private set; }
        public int GetItemIndex(System.Drawing.Point p) { return ListBox.IndexFromPoint(p); }

        /// <summary>The item under a point of the list, or null.</summary>
        public ItemInfo GetItemInfoByPoint(System.Drawing.Point p)
        {
            int index = ListBox.IndexFromPoint(p);
            return index < 0 ? null : new ItemInfo(index, ListBox.Items[index], ListBox.GetItemRectangle(index));
        }

        public class ItemInfo
        {
            public ItemInfo(int index, object item, System.Drawing.Rectangle bounds) { Index = index; Item = item; Bounds = bounds; }
            public int Index { get; private set; }
            public object Item { get; private set; }
            public System.Drawing.Rectangle Bounds { get; private set; }
        }
    }
}
