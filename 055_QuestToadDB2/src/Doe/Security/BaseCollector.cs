/*
 * Builds the shared grid setup that the privilege, role, authority and access collectors use to
 * show and edit permissions. A subclass first sets the grants TRL, parent control,
 * column-permission flag and editable-column list, then calls GetPermissionsGridViewControl. The
 * first call creates the grid from the TRL and wires its events, and later calls reuse it. Four
 * image combo editors send their edits to the subclass's GrantEditValueChanged, while cell
 * painting swaps grant text for icons. Every icon lookup goes through IconsDictionary, and a name
 * missing from it gets index -1.
 */
namespace Quest.Toad.DB2.Doe.Security
{
    using Quest.FastData;
    using Quest.Toad.DB2.DB;
    using Quest.Toad.DB2.Trl;
    using Quest.Toad.Dov;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Object that collect common functionality for  <see cref="PrivilegeCollector" />, <see cref="RoleCollector" />, <see cref="AuthorityCollector" /> and <see cref="SlAccessCollector"/>
    /// </summary>
    abstract class BaseCollector
    {
        #region Fields
        /// <summary>
        /// Each editor lists its allowed grant or access values with icons. All four share one
        /// EditValueChanged handler, so the subclass implementation must use the sender to tell
        /// which editor changed.
        /// </summary>
        protected readonly RepositoryItemImageComboBox
            repositoryItemComboBox = new RepositoryItemImageComboBox(),
            repositoryControlComboBox = new RepositoryItemImageComboBox(),
            securityLabelRepositoryItemComboBox = new RepositoryItemImageComboBox(),
            repositoryColumnsComboBox = new RepositoryItemImageComboBox();

        /// <summary>
        /// Name of grant for selected rows
        /// </summary>
        protected static readonly string GrantSelected = Quest.Toad.Util.Global.GetString("Grant for selected rows");

        /// <summary>
        /// Name of grant with grant for selected rows
        /// </summary>
        protected static readonly string GrantWgSelected = Quest.Toad.Util.Global.GetString("Grant with grant for selected rows");

        /// <summary>
        /// Name of revoke for selected rows
        /// </summary>
        protected static readonly string RevokeSelected = Quest.Toad.Util.Global.GetString("Revoke for selected rows");

        /// <summary>
        /// Control that display permissions for selected Object/User
        /// </summary>
        protected BaseGridViewControl _permissionsGridViewControl;

        /// <summary>
        /// TRL for grants
        /// </summary>
        protected ITrlShowCopy _grantsTrl;

        /// <summary>
        /// Has to column permission grid be shown
        /// </summary>
        protected bool _showColumnPermissions;

        /// <summary>
        /// Parent control where permissions grid is docked
        /// </summary>
        protected Control _parentControl;

        /// <summary>
        /// List of columns that can have edited permission
        /// </summary>
        protected abstract System.Collections.Generic.IList<string> EditableColumns { get; }

        /// <summary>
        /// Dictionary of icons
        /// </summary>
        protected static readonly Dictionary<string, int> IconsDictionary = new Dictionary<string, int>
                                                                            {
                                                                                {DbConstant.GrantYes, 384},
                                                                                {DbConstant.GrantNo, 385},
                                                                                {DbConstant.GrantYesGrantable, 364},
                                                                                {DbConstant.AccessBothReadWrite, -1},
                                                                                {DbConstant.AccessWrite, -1},
                                                                                {DbConstant.AccessRead, -1},
                                                                            };

        /// <summary>
        /// Column permissions
        /// </summary>
        protected Dictionary<string, FastTable> _columnPermissions;
        #endregion

        #region Constructors
        protected BaseCollector()
        {
            // Image indices in the items point into this shared image list, so the list must be
            // set for the icons to resolve.
            repositoryItemComboBox.SmallImages = Quest.Toad.Util.Global.ImageList;
            repositoryItemComboBox.Items.AddRange(GetItems(new string[] { DbConstant.GrantYes, DbConstant.GrantNo, DbConstant.GrantYesGrantable }));
            // HideTextEditor hides the text box, so a value can only be picked from the list and
            // never typed in.
            repositoryItemComboBox.TextEditStyle = TextEditStyles.HideTextEditor;
            repositoryItemComboBox.EditValueChanged += GrantEditValueChanged;

            repositoryControlComboBox.SmallImages = Quest.Toad.Util.Global.ImageList;
            // Only yes and no are offered here, with no grantable option.
            repositoryControlComboBox.Items.AddRange(GetItems(new string[] { DbConstant.GrantYes, DbConstant.GrantNo }));
            repositoryControlComboBox.TextEditStyle = TextEditStyles.HideTextEditor;
            repositoryControlComboBox.EditValueChanged += GrantEditValueChanged;

            securityLabelRepositoryItemComboBox.SmallImages = Quest.Toad.Util.Global.ImageList;
            // Security label access offers read, write or both, plus GrantNo for no access. The
            // three access values map to -1 in IconsDictionary, so their items have no image.
            securityLabelRepositoryItemComboBox.Items.AddRange(GetItems(new string[] { DbConstant.AccessRead, DbConstant.AccessWrite, DbConstant.AccessBothReadWrite, DbConstant.GrantNo }));
            securityLabelRepositoryItemComboBox.TextEditStyle = TextEditStyles.HideTextEditor;
            securityLabelRepositoryItemComboBox.EditValueChanged += GrantEditValueChanged;

            repositoryColumnsComboBox.SmallImages = Quest.Toad.Util.Global.ImageList;
            // Offers the same three choices as repositoryItemComboBox, in a separate editor
            // instance.
            repositoryColumnsComboBox.Items.AddRange(GetItems(new string[] { DbConstant.GrantYes, DbConstant.GrantNo, DbConstant.GrantYesGrantable }));
            repositoryColumnsComboBox.TextEditStyle = TextEditStyles.HideTextEditor;
            repositoryColumnsComboBox.EditValueChanged += GrantEditValueChanged;
        }
        #endregion

        #region Private methods
        private void permissionsGridView_EndSorting(object sender, EventArgs e)
        {
            // Sorting moves rows without firing a focus change, so this call makes the subclass
            // refresh the column permissions for the row now focused. Passing null for both
            // arguments means every FocusedRowChanged implementation must accept a null sender and
            // null args.
            permissionsGridView_FocusedRowChanged(null, null);
        }
        #endregion

        #region Protected methods
        protected static ImageComboBoxItem[] GetItems(IEnumerable<string> names)
        {
            // A name not found in IconsDictionary gets -1, so it shows as text with no image. For
            // example, GrantYes gets its mapped index and AccessRead gets -1.
            return names.Select(name => new ImageComboBoxItem(name, IconsDictionary.ContainsKey(name) ? IconsDictionary[name] : -1)).ToArray();
        }

        /// <summary>
        /// _grantsTrl and, on the first call, _parentControl must be set before this runs.
        /// </summary>
        protected void GetPermissionsGridViewControl()
        {
            if (_permissionsGridViewControl == null)
            {
                // Show with null creates a new control. Only this branch adds the event handlers,
                // so they are attached once however often this method runs.
                _permissionsGridViewControl = (BaseGridViewControl)_grantsTrl.Show(null, true);
                _permissionsGridViewControl.Parent = _parentControl;
                _permissionsGridViewControl.Visible = true;
                _permissionsGridViewControl.Size = _parentControl.Size;
                _permissionsGridViewControl.Grid.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.False;
                _permissionsGridViewControl.Grid.AllowOpenInReportDesigner = false;
                _permissionsGridViewControl.Grid.AllowOpenInTableBrowser = false;
                _permissionsGridViewControl.Grid.AllowCardView = false;
                _permissionsGridViewControl.Grid.ShowNotNullIndicator = false;
                // Grouped rows stay expanded when data loads and when the grid is sorted.
                _permissionsGridViewControl.Grid.GridView.OptionsBehavior.AutoExpandAllGroups = true;
                _permissionsGridViewControl.Grid.GridView.OptionsView.ColumnAutoWidth = false;
                _permissionsGridViewControl.Grid.GridView.OptionsBehavior.KeepGroupExpandedOnSorting = true;
                _permissionsGridViewControl.Grid.GridView.CustomDrawCell += GridView_CustomDrawCell;
                _permissionsGridViewControl.Grid.GridView.PopupMenuShowing += Collector_PopupMenuShowing;
                // The size is set before docking, and the halving below is applied after it.
                _permissionsGridViewControl.Dock = DockStyle.Fill;

                if (_showColumnPermissions)
                {
                    // _columnPermissions is created only when column permissions are shown;
                    // otherwise it stays null.
                    _columnPermissions = new Dictionary<string, FastTable>();
                    // Gives the grid half the parent's height. For example, a 400x300 parent gives
                    // a 400x150 grid, leaving room for the column permission grid.
                    _permissionsGridViewControl.Size = new Size(_parentControl.Size.Width, _parentControl.Size.Height / 2);
                    _permissionsGridViewControl.Grid.GridView.FocusedRowChanged += (permissionsGridView_FocusedRowChanged);
                    _permissionsGridViewControl.Grid.GridView.EndSorting += (permissionsGridView_EndSorting);
                    // Loads the column permissions for the first focused row right away, again
                    // with null arguments.
                    permissionsGridView_FocusedRowChanged(null, null);
                }
            }
            else
            {
                // Passing the existing control makes the TRL refill it instead of building another
                // one.
                _grantsTrl.Show(_permissionsGridViewControl, true);
            }
        }

        /// <summary>
        /// Paints an icon in place of the cell text for grant values in editable columns. Other
        /// cells keep the grid's default drawing.
        /// </summary>
        protected void GridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // Only columns named in the subclass's EditableColumns get icon painting.
            if (!EditableColumns.Contains(e.Column.FieldName))
            {
                return;
            }

            Rectangle r = e.Bounds;
            // The icon is centred vertically. For example, with a cell height of 20 and an icon
            // height of 16, y is r.Y plus 2.
            int x = r.X + 2; // 2 pixel - we have the free space on the left
            int iconSize = Quest.Toad.Util.Global.ImageList.ImageSize.Height;
            int y = r.Y + (r.Height - iconSize) / 2;
            String s = e.CellValue.ToString();

            // Values not found in IconsDictionary, and access values mapped to -1, get no icon and
            // are drawn as text.
            int imageIndex = IconsDictionary.ContainsKey(s) ? IconsDictionary[s] : -1;

            // Only an index above zero is drawn, so an index of 0 or -1 also falls back to text.
            if (imageIndex > 0)
            {
                e.Graphics.DrawImageUnscaled(Quest.Toad.Util.Global.ImageList.Images[imageIndex], x, y);
                // Setting Handled stops the grid from drawing the cell text over the icon.
                e.Handled = true;
            }
        }

        /// <summary>
        /// This method have to handle EditValueChanged event and create non-standard SQL for grant or revoke rights
        /// </summary>
        protected abstract void GrantEditValueChanged(object sender, EventArgs e);

        /// <summary>
        /// This method have to handle focus changing inside <see cref="GridView"/>
        /// </summary>
        protected abstract void permissionsGridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e);

        /// <summary>
        /// This method have to handle event before context menu show
        /// </summary>
        protected abstract void Collector_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e);
        #endregion
    }
}
