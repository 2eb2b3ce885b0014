// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.Utils.Drawing
{
    public partial class ObjectInfoArgs
    {
        public ObjectState State { get; set; }
    }
}
