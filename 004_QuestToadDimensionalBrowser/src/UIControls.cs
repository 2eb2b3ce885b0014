/*
 * Keeps lists of navigation bar groups, resizable grid controls and filter list controls together
 * in one object.
 */
using DevExpress.XtraNavBar;
using System.Collections.Generic;

namespace Quest.Toad.DimensionalBrowser
{
    internal class UIControls
    {
        /// <summary>
        /// Each list starts empty rather than null, so items can be added at once, though the
        /// public setters can still replace them.
        /// </summary>
        public UIControls()
        {
            NavBarGroups = new List<NavBarGroup>();
            GridControls = new List<ResizeableToadGridControl>();
            Filters = new List<DimFilterListControl>();
        }

        public List<NavBarGroup> NavBarGroups { get; set; }
        public List<ResizeableToadGridControl> GridControls { get; set; }
        public List<DimFilterListControl> Filters { get; set; }
    }
}
