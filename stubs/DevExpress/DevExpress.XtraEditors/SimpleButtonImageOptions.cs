// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraEditors
{
    public class SimpleButtonImageOptions
    {
        public ImageLocation Location { get; set; }
        public System.Drawing.Image Image { get; set; }
    }
}
