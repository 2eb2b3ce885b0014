// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraBars
{
    public partial class BarShortcut
    {
        public BarShortcut(System.Windows.Forms.Keys modifier, System.Windows.Forms.Keys key) { Key = modifier | key; }
    }
}
