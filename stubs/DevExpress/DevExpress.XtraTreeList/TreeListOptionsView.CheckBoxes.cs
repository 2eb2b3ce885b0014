// Stand-in for DevExpress (not served): members the DorleRia compare UI (046) calls.

namespace DevExpress.XtraTreeList
{
    public partial class TreeListOptionsView
    {
        private bool showCheckBoxes;

        /// <summary>Shows a check box before every node.</summary>
        public bool ShowCheckBoxes { get { return showCheckBoxes; } set { showCheckBoxes = value; if (Owner != null) Owner.CheckBoxes = value; } }
    }
}
