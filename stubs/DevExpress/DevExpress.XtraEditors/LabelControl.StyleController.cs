// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraEditors
{
    public partial class LabelControl
    {
        public IStyleController StyleController { get; set; }
    }
}
