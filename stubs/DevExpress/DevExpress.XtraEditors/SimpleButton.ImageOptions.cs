// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraEditors
{
    public partial class SimpleButton
    {
        public SimpleButtonImageOptions ImageOptions { get; } = new SimpleButtonImageOptions();
    }
}
