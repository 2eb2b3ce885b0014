// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraTab
{
    public partial class XtraTabControl
    {
        public DevExpress.Utils.DefaultBoolean ShowTabHeader { get; set; }
    }
}
