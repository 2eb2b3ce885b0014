// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.Utils
{
    public partial class AppearanceObject
    {
        public System.Drawing.Font GetFont() { return Font ?? DefaultFont; }
        public System.Drawing.Drawing2D.LinearGradientMode GradientMode { get; set; }
    }
}
