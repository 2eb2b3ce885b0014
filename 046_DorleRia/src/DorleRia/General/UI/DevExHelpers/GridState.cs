/*
 * Switches a DevExpress grid or tree list between a normal look and a grayed, disabled look by
 * toggling Enabled and overwriting its appearance colors. Disable and Enable work as a pair.
 * Disable keeps no copy of the earlier colors, so Enable writes fixed system colors back instead
 * of restoring what the control had before.
 */
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid;

using System.Windows.Forms;
using System.Drawing;

namespace DorleRia.General.UI.DevExHelpers
{
    public class GridState
    {
        /// <summary>
        /// Needs the grid's MainView to be a GridView; with any other view type the cast throws
        /// InvalidCastException before anything changes.
        /// </summary>
        public static void Disable(GridControl grid)
        {
            GridView view = (GridView)grid.MainView;
            grid.Enabled = false;
            view.Appearance.Empty.BackColor = SystemColors.InactiveBorder;
            view.Appearance.Row.BackColor = SystemColors.InactiveBorder;
            view.Appearance.HideSelectionRow.BackColor = SystemColors.InactiveBorder;
            view.Appearance.HideSelectionRow.ForeColor = SystemColors.ControlDarkDark;
            view.Appearance.Row.ForeColor = SystemColors.ControlDarkDark;
            view.Appearance.HeaderPanel.ForeColor = SystemColors.ControlDark;
            view.Appearance.HeaderPanel.BackColor = SystemColors.Control;
        }


        /// <summary>
        /// Also takes the GridView cast. It undoes every color Disable set; HeaderPanel.BackColor
        /// is Control in both states.
        /// </summary>
        public static void Enable(GridControl grid)
        {
            GridView view = (GridView)grid.MainView;

            grid.Enabled = true;
            view.Appearance.Empty.BackColor = SystemColors.Window;
            view.Appearance.Row.BackColor = SystemColors.Window;
            view.Appearance.Row.ForeColor = SystemColors.WindowText;
            // Copying the selected-row colors into HideSelectionRow makes a selected row look the
            // same when the grid loses focus as when it has focus. This also replaces the gray
            // that Disable wrote there.
            view.Appearance.HideSelectionRow.BackColor = view.Appearance.SelectedRow.BackColor;
            view.Appearance.HideSelectionRow.ForeColor = view.Appearance.SelectedRow.ForeColor;
            view.Appearance.HeaderPanel.ForeColor = SystemColors.ControlText;
            view.Appearance.HeaderPanel.BackColor = SystemColors.Control;
            // BackColor2 is the second color of the focused row's gradient; Disable leaves it
            // alone.
            view.Appearance.FocusedRow.BackColor2 = SystemColors.Highlight;

        }

        #region tree list variants
        /// <summary>
        /// Same colors as the grid overload, written to the TreeList's own Appearance because a
        /// tree list has no separate main view.
        /// </summary>
        public static void Disable(DevExpress.XtraTreeList.TreeList grid)
        {
            grid.Enabled = false;
            grid.Appearance.Empty.BackColor = SystemColors.InactiveBorder;
            grid.Appearance.Row.BackColor = SystemColors.InactiveBorder;
            grid.Appearance.HideSelectionRow.BackColor = SystemColors.InactiveBorder;
            grid.Appearance.HideSelectionRow.ForeColor = SystemColors.ControlDarkDark;
            grid.Appearance.Row.ForeColor = SystemColors.ControlDarkDark;
            grid.Appearance.HeaderPanel.ForeColor = SystemColors.ControlDark;
            grid.Appearance.HeaderPanel.BackColor = SystemColors.Control;
        }


        public static void Enable(DevExpress.XtraTreeList.TreeList grid)
        {
            grid.Enabled = true;
            grid.Appearance.Empty.BackColor = SystemColors.Window;
            grid.Appearance.Row.BackColor = SystemColors.Window;
            grid.Appearance.Row.ForeColor = SystemColors.WindowText;
            grid.Appearance.HideSelectionRow.BackColor = grid.Appearance.SelectedRow.BackColor;
            grid.Appearance.HideSelectionRow.ForeColor = grid.Appearance.SelectedRow.ForeColor;
            grid.Appearance.HeaderPanel.ForeColor = SystemColors.ControlText;
            grid.Appearance.HeaderPanel.BackColor = SystemColors.Control;
            grid.Appearance.FocusedRow.BackColor2 = SystemColors.Highlight;
        }
        #endregion
    }
}
