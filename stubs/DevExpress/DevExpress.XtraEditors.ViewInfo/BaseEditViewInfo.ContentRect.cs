// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Drawing;

namespace DevExpress.XtraEditors.ViewInfo
{
    public partial class BaseEditViewInfo
    {
        /// <summary>Area the editor draws its content in.</summary>
        public Rectangle ContentRect { get; set; }
    }
}
