// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public partial class GridControl
    {
        /// <summary>The tree of detail levels (the main view at its root).</summary>
        public GridLevelNode LevelTree { get; } = new GridLevelNode();
        /// <summary>The view with the focus (the main view here).</summary>
        public BaseView FocusedView { get { return MainView; } set { } }
        /// <summary>Creates the views' columns now rather than when first shown.</summary>
        public void ForceInitialize() { CreateControl(); }
    }
}
