/*
 * Shows a nickname's columns in a grid, with a group box underneath that holds a view for the
 * focused column. Setting Trl subscribes to that Trl's Updated event, binds its FastTable to the
 * grid and builds the lower panel. After that, each focus change builds an options Trl for the
 * focused row and has ObjectPaletteControl.DisplayDov render it into the group box. When no row is
 * focused, a "No column selected" message is shown there instead. The action-extensibility members
 * expose the grid's menus and turn the selected rows into options Trls.
 */
namespace Quest.Toad.DB2.Dov
{
    /// <summary>
    /// Summary description for NicknameColumnsViewControl.
    /// </summary>
    public sealed class NicknameColumnsViewControl : BaseObjectViewControl, Quest.Toad.ActionManagement.IExtendedSimpleExtensible, Quest.Toad.ActionManagement.ISimpleExtensible
    {
        private Quest.Toad.Grid.ToadGridControl grid;
        private System.Windows.Forms.Splitter splitter1;
        private DevExpress.XtraEditors.GroupControl groupBox;

        /// <summary>
        /// Source of the grid's rows; set only through the Trl setter, which keeps the Updated
        /// subscription matched to the current value.
        /// </summary>
        Quest.Toad.DB2.Trl.Nickname.NicknameColumnTrl m_Trl = null;

        /// <summary>
        /// Control currently shown inside groupBox; it is handed back to DisplayDov so it can be
        /// reused, and UpdateBottomTabs disposes it once a different control replaces it.
        /// </summary>
        System.Windows.Forms.Control subControl = null;

        #region Constructors
        public NicknameColumnsViewControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();			
            // Each change of focused row rebuilds the lower panel.
            grid.GridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(grid_FocusedRowChanged);
            // Turns off the card view that InitializeComponent enabled.
            grid.AllowCardView = false;
        }
        #endregion

        #region Events
        private void TrlUpdated(object sender, System.EventArgs e)
        {
            // Rebinds the grid on every update from the Trl; the lower panel is not rebuilt here.
            Grid.DataSource = m_Trl.FastTable;
        }


        /// <summary>
        /// Creates a new options Trl for one row: m_Trl maps the row's FastRow to a column
        /// location, and the result is paired with m_Trl's connection, so m_Trl must already be
        /// set.
        /// </summary>
        private Quest.Toad.DB2.Trl.Nickname.NicknameColumnOptionsTrl GetNicknameOptionsTrl(int rowHandle)
        {
            Quest.FastData.FastRow fastRow = Quest.Toad.Grid.ToadGridControl.GetFastRow(this.grid.GridView, rowHandle);
            return new Quest.Toad.DB2.Trl.Nickname.NicknameColumnOptionsTrl(m_Trl.ColumnLocation(fastRow), ((Quest.Toad.Trl.BaseTrl)m_Trl).Connection);
        }

        private void UpdateBottomTabs()
        {
            int rowHandle = this.grid.GridView.FocusedRowHandle;

            System.Windows.Forms.Control oldSubControl = subControl;

            // A negative handle means no data row is focused, for example when the grid is empty.
            if (rowHandle >= 0)
            {
                Quest.Toad.DB2.Trl.Nickname.NicknameColumnOptionsTrl columnOptionsTrl = GetNicknameOptionsTrl(rowHandle);

                // DisplayDov gets the current sub-control and returns the one to show, which may
                // be the same instance.
                this.subControl = Quest.Toad.DatabaseBrowser.ObjectPaletteControl.DisplayDov(this.groupBox, columnOptionsTrl, this.subControl);
            }
            else
            {
                this.subControl = new Toad.Exceptions.ExceptionControl(Toad.Util.Global.GetString("No column selected"));
                this.subControl.Dock = System.Windows.Forms.DockStyle.Fill;
                this.subControl.Parent = groupBox;
                // Clears the title left by the previous column view.
                this.groupBox.Text = null;
            }

            // Reference comparison: the old control is disposed only when a different control took
            // its place, so a reused control stays alive.
            if ((object)oldSubControl != (object)this.subControl && oldSubControl != null)
            {
                oldSubControl.Dispose();
            }
        }

        private void grid_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            UpdateBottomTabs();
        }

        #endregion

        #region Designer Code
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
            this.grid.AllowFilter = Quest.Toad.Grid.SettingOverride.True;
            this.grid.AllowFooter = Quest.Toad.Grid.SettingOverride.True;
            this.grid.AllowGridView = true;
            this.grid.AllowGroup = Quest.Toad.Grid.SettingOverride.False;
            this.grid.AllowOpenInReportDesigner = true;
            this.grid.AllowOpenInTableBrowser = true;
            this.grid.AllowSaveToXSD = true;
            this.grid.AllowSort = Quest.Toad.Grid.SettingOverride.True;
            this.grid.AutoBestFit = Quest.Toad.Grid.SettingOverride.True;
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
            this.grid.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.False;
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

        #region Properties
        public Quest.Toad.Grid.ToadGridControl Grid
        {
            get { return grid; }
        }

        public Quest.Toad.DB2.Trl.Nickname.NicknameColumnTrl Trl
        {
            set
            {
                // Detaches from the previous Trl first, so its later updates no longer rebind this
                // grid.
                if (m_Trl != null)
                {
                    m_Trl.Updated -= new System.EventHandler(TrlUpdated);
                }

                m_Trl = value;

                if (m_Trl != null)
                {
                    m_Trl.Updated += new System.EventHandler(TrlUpdated);
                    Grid.DataSource = m_Trl.FastTable;
                    // Builds the lower panel straight away, so it matches the new data without
                    // waiting for a focus change.
                    UpdateBottomTabs();
                }
            }
        }
        #endregion

        #region ISimpleExtensible Members

        public DevExpress.XtraBars.Bar Toolbar
        {
            get { return null; }
        }

        public DevExpress.XtraBars.PopupMenu PopupMenu
        {
            get { return grid.PopupMenu; }
        }

        public DevExpress.XtraBars.BarManager BarManager
        {
            get { return grid.BarManager; }
        }

        public string InvocationPoint
        {
            get { return "DB2.STRUCTUREDTYPE.METHOD"; }
        }

        public string ModuleName
        {
            get { return "DatabaseBrowser"; }
        }

        #endregion

        #region IExtendedSimpleExtensible Members
        public int GetSelCount()
        {
            // Selection is counted only for a plain GridView; any other view type gives 0.
            if (grid.GridView is DevExpress.XtraGrid.Views.Grid.GridView)
            {
                DevExpress.XtraGrid.Views.Grid.GridView view = (DevExpress.XtraGrid.Views.Grid.GridView)grid.GridView;
                int[] selRows = view.GetSelectedRows();

                if (selRows != null)
                    return selRows.Length;
            }

            return 0;
        }

        /// <summary>
        /// Returns one options Trl per selected row, in the order GetSelectedRows reports them, or
        /// null when the view is not a GridView.
        /// </summary>
        public Quest.Toad.Trl.ITrl[] GetDataTrls()
        {
            if (grid.GridView is DevExpress.XtraGrid.Views.Grid.GridView)
            {
                DevExpress.XtraGrid.Views.Grid.GridView view = (DevExpress.XtraGrid.Views.Grid.GridView)grid.GridView;
                int[] selRows = view.GetSelectedRows();

                if (selRows == null)
                    return null;

                System.Collections.ArrayList trlList = new System.Collections.ArrayList();

                foreach (int focusedRow in selRows)
                {
                    Quest.Toad.Trl.ITrl trl = GetNicknameOptionsTrl(focusedRow);

                    if (trl != null)
                        trlList.Add(trl);
                }

                // ToArray with the element type produces a typed ITrl array rather than object[].
                return (Quest.Toad.Trl.ITrl[])trlList.ToArray(typeof(Toad.Trl.ITrl));
            }

            return null;
        }
        #endregion

        #region IExtendedSimpleExtensible Members


        public System.Windows.Forms.Control MainControl
        {
            get { return grid.GridControl; }
        }

        #endregion
    }
}
