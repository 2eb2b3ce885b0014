// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Drawing;

namespace DevExpress.XtraEditors.ViewInfo
{
    public partial class BaseEditViewInfo
    {
        public Image ErrorIcon { get; set; }
        public string ErrorIconText { get; set; }
        public bool ShowErrorIcon { get; set; }
        public bool FillBackground { get; set; }
        /// <summary>Works the drawing out again after a change.</summary>
        public void CalcViewInfo(Graphics graphics) { }
    }
}
