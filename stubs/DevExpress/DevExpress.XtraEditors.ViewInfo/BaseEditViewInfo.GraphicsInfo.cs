// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraEditors.ViewInfo
{
    public partial class BaseEditViewInfo
    {
        /// <summary>The surface the editor draws and measures on.</summary>
        public DevExpress.Utils.Drawing.GraphicsInfo GInfo { get; } = new DevExpress.Utils.Drawing.GraphicsInfo();
    }
}
