// Stand-in for DevExpress (not served): only the members the parts call.
using System.Collections.Generic;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public partial class GridControl
    {
        /// <summary>The views of the grid (its main view).</summary>
        public IList<BaseView> Views { get { return new List<BaseView> { MainView }; } }
    }
}
