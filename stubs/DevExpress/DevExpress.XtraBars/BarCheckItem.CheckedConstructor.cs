// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraBars
{
    public partial class BarCheckItem
    {
        public BarCheckItem(BarManager manager, bool check) { Manager = manager; Checked = check; }
    }
}
