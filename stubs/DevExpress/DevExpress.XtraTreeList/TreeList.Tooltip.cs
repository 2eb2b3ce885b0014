// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraTreeList
{
    public partial class TreeList
    {
        /// <summary>The tree's hint controller (a default one when none is set).</summary>
        public DevExpress.Utils.ToolTipController GetToolTipController()
        {
            return ToolTipController ?? (ToolTipController = new DevExpress.Utils.ToolTipController());
        }
    }
}
