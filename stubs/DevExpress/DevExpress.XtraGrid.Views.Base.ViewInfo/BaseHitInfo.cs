// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Drawing;

namespace DevExpress.XtraGrid.Views.Base.ViewInfo
{
    /// <summary>What lies under a point of a grid view.</summary>
    public partial class BaseHitInfo
    {
        public Point HitPoint { get; set; }
    }
}
