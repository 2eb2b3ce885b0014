// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraEditors.ViewInfo
{
    public class BaseListBoxViewInfo
    {
        public BaseListBoxViewInfo(System.Windows.Forms.ListBox listBox) { ListBox = listBox; }
        public System.Windows.Forms.ListBox ListBox { get; private set; }
        public int GetItemIndex(System.Drawing.Point p) { return ListBox.IndexFromPoint(p); }
    }
}
