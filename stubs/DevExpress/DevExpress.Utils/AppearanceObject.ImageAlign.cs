// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Drawing;

namespace DevExpress.Utils
{
    public partial class AppearanceObject
    {
        public ContentAlignment ImageAlign { get; set; }
    }
}
