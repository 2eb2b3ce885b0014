/*
 * Shows the methods of a structured type in a grid, with the object view for the focused method in
 * a group box below a splitter. Assigning Trl subscribes to its Updated event, binds its FastTable
 * to the grid and fills the bottom pane. Each later update rebinds the grid. Every change of
 * focused row rebuilds the bottom pane. The selection queries turn grid rows into SubroutineTrl
 * objects, built from the method Trl's location lookup and its connection.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Quest.Toad.ActionManagement;
using Quest.Toad.Config;
using Quest.Toad.Data;
using Quest.Toad.Db;
using Quest.Toad.Dependency;
using Quest.Toad.Docs;
using Quest.Toad.Docs.Drag;
using Quest.Toad.Doslib;
using Quest.Toad.FileSystem;
using Quest.Toad.Compare;
using Quest.Toad.Navigator;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.DatabaseBrowser.Constraints;
using Quest.Toad.DatabaseBrowser.DependenciesViewer;
using Quest.Toad.DatabaseBrowser.SpaceManager;
using Quest.Toad.Menus;
using Quest.Toad.Scripting;
using Quest.Toad.Scheduling;
using Quest.Toad.DatabaseBrowser.ViewSequences;
using Quest.Toad.Grid;
using Quest.Toad.Extensibility;
using Quest.Toad.Extensibility.Output;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Views.Base;
using System.Text;
using Quest.Toad.Trl.BaseClasses;
using Quest.FastData;
using Quest.Toad.DB2.Navigator;
using Quest.Toad.DB2.Trl.Subroutine;
using Quest.Toad.Menus.DB2;
using Quest.Toad.DB2;
using Quest.Toad.DB2.Dlgs;
using Quest.Toad.DB2.Trl.StructuredType;

namespace Quest.Toad.DB2.Dov
{
    /// <summary>Defines an object view control for methods.</summary>
    [ToolboxItem(false)]
    public sealed class MethodViewControl : BaseObjectViewControl, IExtendedSimpleExtensible
    {
        #region fields
        private ToadGridControl grid;
        private Splitter splitter1;
        private GroupControl groupBox;

        /// <summary>
        /// Set only through the Trl property, which keeps the Updated subscription tied to
        /// whichever Trl is current.
        /// </summary>
        private StructuredTypeMethodTrl m_Trl;
        /// <summary>
        /// The control currently shown in groupBox; UpdateBottomTabs swaps it and disposes the one
        /// it replaces.
        /// </summary>
        private Control subControl;
        #endregion

        public MethodViewControl()
        {
            InitializeComponent();
            // Wired after InitializeComponent so that each focus change in the grid refreshes the
            // bottom pane.
            this.grid.GridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(grid_FocusedRowChanged);
            // Overrides the designer's AllowCardView = true, so card view ends up disabled.
            this.grid.AllowCardView = false;
        }
        #region private methods

        /// <summary>Updates this view's grid with the new Trl.</summary>
        private void TrlUpdated(object sender, EventArgs e)
        {
            // Rebinding on Updated keeps the grid showing the Trl's current table after a reload.
            this.Grid.DataSource = m_Trl.FastTable;
        }

        /// <summary>Returns a SubroutineTrl for the specified row.</summary>        
        private SubroutineTrl GetSubroutineTrl(int rowHandle)
        {
            // Maps a grid row handle to its data row, which SubroutineLocation then resolves into
            // the method's subroutine location.
            FastRow row = ToadGridControl.GetFastRow(grid.GridView, rowHandle);

            // Each call builds a new SubroutineTrl that shares the method Trl's connection.
            return new SubroutineTrl(m_Trl.SubroutineLocation(this.m_Trl, row), this.m_Trl.Connection);
        }

        /// <summary>Updates this view's bottom view with the appropriate object view for the current entry in the grid.</summary>
        private void UpdateBottomTabs()
        {
            int rowHandle = grid.GridView.FocusedRowHandle;
            Control oldSubControl = subControl;

            // A negative handle means no data row has focus, for example when the grid is empty.
            if (rowHandle >= 0)
            {
                SubroutineTrl trl = GetSubroutineTrl(rowHandle);
                // The current subControl is passed in, so DisplayDov may hand back the same
                // control; the comparison below depends on that.
                subControl = Quest.Toad.DatabaseBrowser.ObjectPaletteControl.DisplayDov(
                groupBox, trl, subControl);
            }
            else
            {
                // With no focused method, a message control fills the group box instead of an
                // object view.
                subControl = new Quest.Toad.Exceptions.ExceptionControl(Global.GetString("No method selected"));
                subControl.Dock = DockStyle.Fill;
                subControl.Parent = groupBox;

                // Clears any caption left by the previously displayed object view.
                groupBox.Text = null;
            }

            // Disposes the old control only when it was actually replaced, so a reused control
            // stays alive; the null check covers the first call.
            if (subControl != oldSubControl && oldSubControl != null)
                oldSubControl.Dispose();
        }
        #endregion

        #region private event handlers

        private void grid_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            UpdateBottomTabs();
        }
        #endregion

        #region Component Designer generated code
        /// <summary>Required method for Designer support - do not modify
        /// the contents of this method with the code editor.</summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MethodViewControl));
            this.grid = new Quest.Toad.Grid.ToadGridControl();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.groupBox = new DevExpress.XtraEditors.GroupControl();
            this.SuspendLayout();
            // 
            // grid
            // 
            this.grid.AllowCardView = true;
            this.grid.AllowFilter = Quest.Toad.Grid.SettingOverride.Enable;
            this.grid.AllowFooter = Quest.Toad.Grid.SettingOverride.Enable;
            this.grid.AllowGridView = true;
            this.grid.AllowGroup = Quest.Toad.Grid.SettingOverride.Disable;
            this.grid.AllowOpenInReportDesigner = true;
            this.grid.AllowOpenInTableBrowser = true;
            this.grid.AllowSaveToXSD = true;
            this.grid.AllowSort = Quest.Toad.Grid.SettingOverride.Enable;
            this.grid.AutoBestFit = Quest.Toad.Grid.SettingOverride.Enable;
            this.grid.AutoPopulateColumns = true;
            this.grid.ColumnAutoWidth = true;
            this.grid.Connection = null;
            this.grid.DataSource = null;
            resources.ApplyResources(this.grid, "grid");
            this.grid.Editable = false;
            this.grid.ForceReadAll = false;
            this.helpTopicProvider.SetHelpFile(this.grid, "");
            this.helpTopicProvider.SetHelpTopic(this.grid, "");
            this.grid.Name = "grid";
            this.grid.ShowContextMenu = true;
            this.grid.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.Disable;
            this.grid.ShowNavigatorPanelEditButtons = true;
            this.grid.UseEmbeddedNavigator = false;
            // 
            // splitter1
            // 
            resources.ApplyResources(this.splitter1, "splitter1");
            this.helpTopicProvider.SetHelpFile(this.splitter1, "");
            this.helpTopicProvider.SetHelpTopic(this.splitter1, "");
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            // 
            // groupBox
            // 
            resources.ApplyResources(this.groupBox, "groupBox");
            this.helpTopicProvider.SetHelpFile(this.groupBox, "");
            this.helpTopicProvider.SetHelpTopic(this.groupBox, "");
            this.groupBox.Name = "groupBox";
            this.groupBox.TabStop = false;
            // 
            // MethodViewControl
            // 
            this.Controls.Add(this.groupBox);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.grid);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "MethodViewControl";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }
        #endregion

        #region public properties

        /// <summary>Gets the grid control used by this object view.</summary>
        public ToadGridControl Grid
        {
            get { return this.grid; }
        }

        /// <summary>Sets the ITrl assigned to this view.</summary>
        public StructuredTypeMethodTrl Trl
        {
            set
            {
                // Unhooks the old Trl first so its later updates cannot rebind the grid to stale
                // data.
                if (m_Trl != null)
                    m_Trl.Updated -= new EventHandler(this.TrlUpdated);

                m_Trl = value;

                if (m_Trl != null)
                {
                    m_Trl.Updated += new EventHandler(this.TrlUpdated);

                    this.Grid.DataSource = m_Trl.FastTable;

                    // Update the bottom tabs after reference grid was setup
                    UpdateBottomTabs();
                }
            }
        }

        /// <summary>Gets a reference to the toolbar.</summary>
        public Bar Toolbar
        {
            // This view has no toolbar of its own.
            get { return null; }
        }

        /// <summary>Gets a reference to the Popup menu.</summary>
        public PopupMenu PopupMenu
        {
            get { return grid.PopupMenu; }
        }

        /// <summary>Gets a reference to the BarManager.</summary>
        public BarManager BarManager
        {
            get { return grid.BarManager; }
        }

        /// <summary>Gets the invocation point</summary>
        /// <returns>The invocation point</returns>
        public string InvocationPoint
        {
            // A fixed string, the same for every instance of this view.
            get { return "DB2.STRUCTUREDTYPE.METHOD"; }
        }

        /// <summary>Gets the module name</summary>
        /// <returns>The module name</returns>
        public string ModuleName
        {
            get { return "DatabaseBrowser"; }
        }
        #endregion

        #region public methods

        /// <summary>Returns the number of items selected within that object view.</summary>
        public int GetSelCount()
        {
            // Only a GridView exposes GetSelectedRows; any other view type reports zero. With
            // three rows selected, this returns 3.
            if (grid.GridView is GridView)
            {
                GridView gridView = (GridView)grid.GridView;
                int[] selRows = gridView.GetSelectedRows();

                if (selRows != null)
                    return selRows.Length;

                return 0;
            }

            return 0;
        }

        /// <summary>Returns a list of selected subroutine trls.</summary>
        public ITrl[] GetDataTrls()
        {
            if (grid.GridView is GridView)
            {
                GridView gridView = (GridView)grid.GridView;
                int[] selRows = gridView.GetSelectedRows();

                // Returns null here when there is no selection array, as distinct from an empty
                // array.
                if (selRows == null)
                    return null;

                ArrayList selectedTrls = new ArrayList();

                foreach (int selRow in selRows)
                {
                    // A selected row handle yields a freshly built SubroutineTrl, so repeated
                    // calls never return the same objects.
                    ITrl trl = GetSubroutineTrl(selRow);

                    if (trl != null)
                        selectedTrls.Add(trl);
                }

                // Converts the ArrayList into a typed ITrl array, in the order the rows were
                // selected.
                return (ITrl[])selectedTrls.ToArray(typeof(ITrl));
            }

            // Callers get null rather than an empty array when the active view is not a GridView.
            return null;
        }

        /// <summary>Gets the grid control used by this object view.</summary>
        public Control MainControl
        {
            // Exposes the inner GridControl rather than the ToadGridControl wrapper returned by
            // Grid.
            get { return grid.GridControl; }
        }
        #endregion
    }
}
