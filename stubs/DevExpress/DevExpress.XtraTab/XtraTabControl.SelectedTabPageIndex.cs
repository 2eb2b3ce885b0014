// Stand-in for DevExpress XtraTab (not served): the selected page by index.
namespace DevExpress.XtraTab
{
    public partial class XtraTabControl
    {
        public int SelectedTabPageIndex
        {
            get { return SelectedIndex; }
            set { SelectedIndex = value; }
        }
    }
}
