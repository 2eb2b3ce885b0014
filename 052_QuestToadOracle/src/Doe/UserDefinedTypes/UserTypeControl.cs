/*
 * Editor panel for the rows of a user-defined type. Each row is a TypeRecordAttributes in
 * MainTypeAttributes.TypesList and is either an attribute or a method. ActivateControl must run
 * after construction: it builds the MethodOrType combo, sets the grid columns, binds TypesList and
 * subscribes to focus and attribute-change events. The add and remove buttons change TypesList and
 * then refresh or re-focus the grid. Focus changes and important attribute changes load the
 * focused row into the property grid, and for methods into parametersControl. setPanelSizes shows
 * the parameters panel only for a focused method that is not a map function, splitting the right
 * side in two.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraLayout;
using Quest.Toad.Controls;
using Quest.Toad.GlobalizedProperties;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Toad.Oracle.Doe.UserDefinedTypes.Enums;

namespace Quest.Toad.Oracle.Doe.UserDefinedTypes
{
    /// <summary>
    /// User type control
    /// </summary>
    public sealed class UserTypeControl : BaseUserControl
    {
        /// <summary>
        /// Created in ActivateControl before initGrid, which attaches it to the MethodOrType
        /// column.
        /// </summary>
        private RepositoryItemComboBox _typeOrMethodEditor;//default = null
        /// <summary>
        /// TypesList count recorded at the end of the last refreshGrid; it decides whether the next
        /// refresh rebinds or only refreshes.
        /// </summary>
        private int _prevDataSourceSize = 0;//default = 0
        /// <summary>
        /// Assigned only by ActivateControl; ActivateControl, refreshGrid, addMethod and
        /// deleteMethod dereference it, so they need activation first.
        /// </summary>
        private MainTypeAttributes _mainTypeAttributes = null;//default = null
        /// <summary>
        /// Template view that holds the Name and MethodOrType columns; synchronizeGridView copies
        /// it onto the grid's main view after each rebind.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView _baseView = null;//default = null
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Panel panel1;
        private LivePropertyGrid lpg;
        private DevExpress.XtraEditors.SimpleButton buttonAddColumn;
        private DevExpress.XtraEditors.SimpleButton buttonRemoveColumn;
        private System.Windows.Forms.Panel panel3;
        private GlobalImageListManager globalImageListManager;
        private System.Windows.Forms.Label label;
        private Quest.Toad.Oracle.Doe.Table.Common.TGrid grid;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Panel panel4;
        private ParametersControl parametersControl;

        /// <summary>
        /// Default constructor
        /// </summary>
        public UserTypeControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Activation method
        /// </summary>
        public void ActivateControl(MainTypeAttributes mainTypeAttributes)
        {
            _mainTypeAttributes = mainTypeAttributes;

            //init editor for grid column
            _typeOrMethodEditor = new RepositoryItemComboBox();
            _typeOrMethodEditor.Name = "_typeOrMethodEditor";
            _typeOrMethodEditor.Items.Clear();
            // Combo items are the enum value names as strings, one per EnumMethodOrType value.
            foreach (object o in Enum.GetValues(typeof(EnumMethodOrType)))
            {
                EnumMethodOrType en = (EnumMethodOrType) o;
                _typeOrMethodEditor.Items.Add(en.ToString());
            }

            //init grid
            initGrid(this.grid);
            
            //fill grid
            this.grid.DataSource = null;
            // Bound after initGrid. The null assignment just before it makes this a fresh binding.
            this.grid.DataSource = _mainTypeAttributes.TypesList;

            //setting focused row changed event
            this.gridView.FocusedRowChanged += gridView_FocusedRowChanged;

            //adjusting width of panels
            setPanelSizes();

            // Keeps the side panels current when MainTypeAttributes raises an important change.
            _mainTypeAttributes.AttributesChangedImportant += _mainTypeAttributes_AttributesChangedImportant;

            //add method if this type is new
            if (_mainTypeAttributes.ActionType == Common.Enums.EnumActionType.Create)
            {
                // A new type starts with one row, named "ATTRIBUTE1" by addMethod when the new
                // row's name is empty.
                addMethod();
            }

            //refresh grid (for correct visualization)
            if (_mainTypeAttributes.ActionType == Common.Enums.EnumActionType.Alter)
            {
                // With _prevDataSourceSize still 0, refreshGrid rebinds and synchronizes the
                // columns.
                refreshGrid();
            }
        }

        //event hander - attributes changed important
        private void _mainTypeAttributes_AttributesChangedImportant(object source, EventArgs arg)
        {
            // Mirrors focusedRowChanged but does not call parametersControl.RefreshData.
            if (focusedType != null)
            {
                this.lpg.SelectedObject = focusedType.ActualProperties;
                if (focusedType.MethodOrType == EnumMethodOrType.Method)
                {
                    // Type rows leave CurrentMethod as it was; setPanelSizes then hides panel5.
                    this.parametersControl.CurrentMethod = focusedType.MethodProperties;
                }
            }

            //adjusting width of panels
            setPanelSizes();  

            return;
        }

        //event handler - grid focused row changed
        private void gridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            focusedRowChanged();
        }

        //focused row changed
        private void focusedRowChanged()
        {
            //show properties of selected row
            if (focusedType != null)
            {
                this.lpg.SelectedObject = focusedType.ActualProperties;
                if (focusedType.MethodOrType == EnumMethodOrType.Method)
                {
                    this.parametersControl.CurrentMethod = focusedType.MethodProperties;
                }
                // Runs for any focused row, whether it is a method or a type.
                this.parametersControl.RefreshData();
            }

            //adjusting width of panels
            setPanelSizes();   
        }

        /// <summary>
        /// Refresh grid
        /// </summary>
        private void refreshGrid()
        {
            // Rebinds and resynchronizes columns when the list or the previous list has fewer than
            // two rows; otherwise it only refreshes. For example, the first add on an empty list
            // (count 1) rebinds, and going from 2 to 3 rows only refreshes.
            if (_mainTypeAttributes.TypesList.Count < 2)
            {   //refresh all
                grid.DataSource = null;
                grid.DataSource = _mainTypeAttributes.TypesList;
                synchronizeGridView();
            }
            else
            {
                if (_prevDataSourceSize < 2)
                {   //refresh all
                    grid.DataSource = null;
                    grid.DataSource = _mainTypeAttributes.TypesList;
                    synchronizeGridView();
                }
                else
                {   //refresh data source
                    grid.GridControl.RefreshDataSource();
                }
            }
            // Recorded here so the next call can compare against this count.
            _prevDataSourceSize = _mainTypeAttributes.TypesList.Count;

            // The side panels are reloaded after every refresh, even if focus did not move.
            focusedRowChanged();
        }

        /// <summary>
        /// Grid inicialization
        /// </summary>
        /// <param name="gridIn">grid control</param>
        private void initGrid(Quest.Toad.Grid.ToadGridControl gridIn)
        {
            //init GridView for synchronizing 
            this._baseView = new DevExpress.XtraGrid.Views.Grid.GridView();
            // The columns go on _baseView, not the displayed view; they appear only after
            // synchronizeGridView.
            this._baseView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
                                                              new DevExpress.XtraGrid.Columns.GridColumn(),
                                                              new DevExpress.XtraGrid.Columns.GridColumn()});
            DevExpress.XtraGrid.Columns.GridColumn colName = null;
            colName = this._baseView.Columns[0];
            colName.FieldName = "Name";
            colName.Caption = Util.Global.GetString("Name");
            setColumnOptions(colName);
            colName.VisibleIndex = 0;
            colName.OptionsColumn.AllowEdit = true;
            colName.OptionsColumn.ReadOnly = false;

            DevExpress.XtraGrid.Columns.GridColumn colMethodType = null;
            colMethodType = this._baseView.Columns[1];
            colMethodType.FieldName = "MethodOrType";
            colMethodType.Caption = Util.Global.GetString("Type/Method");
            setColumnOptions(colMethodType);
            colMethodType.VisibleIndex = 1;
            colMethodType.ColumnEdit = this._typeOrMethodEditor;
            colMethodType.OptionsColumn.AllowEdit = true;
            colMethodType.OptionsColumn.ReadOnly = false;


            //init grid control
            gridIn.AllowGroup = Quest.Toad.Grid.SettingOverride.ForceOff;
            gridIn.AllowCardView = false;
            gridIn.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.ForceOff;

            // These options are set directly on the displayed view once, so later rebinds do not
            // reset them here.
            GridView gridView = (GridView)gridIn.GridControl.MainView;
            gridView.OptionsMenu.EnableColumnMenu = false;
            gridView.OptionsMenu.EnableFooterMenu = false;
            gridView.OptionsView.ShowFooter = false;
            gridView.OptionsMenu.EnableGroupPanelMenu = false;
            gridView.FocusRectStyle = DrawFocusRectStyle.None;
            gridView.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.True;
            gridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.True;
            gridView.OptionsCustomization.AllowFilter = false;
            gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridView.OptionsSelection.MultiSelect = false;
            gridView.OptionsNavigation.UseTabKey = true;
        }

        /// <summary>
        /// Set default options (properties) to column
        /// </summary>
        /// <param name="gc">column</param>
        private static void setColumnOptions(DevExpress.XtraGrid.Columns.GridColumn gc)
        {
            // Turns off resizing, grouping, merging, sorting and filtering for the given column.
            gc.OptionsColumn.AllowSize = false;
            gc.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            gc.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            gc.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            gc.OptionsFilter.AllowAutoFilter = false;
            gc.OptionsFilter.AllowFilter = false;
        }

        /// <summary>
        /// Synchronize gridView with _baseView
        /// (set column name, widths, etc.)
        /// </summary>
        private void synchronizeGridView()
        {
            GridView gridView = (GridView)grid.GridControl.MainView;
            // Called only from refreshGrid's rebind branches.
            gridView.SynchronizeData(_baseView);
        }

        //add button click
        private void buttonAddColumn_Click(object sender, EventArgs e)
        {
            addMethod();
        }

        //delete button click
        private void buttonRemoveColumn_Click(object sender, EventArgs e)
        {
            deleteMethod();
        }

        //add method
        private void addMethod()
        {
            // The new row gets the parent attributes and is appended at the end of TypesList.
            TypeRecordAttributes tm = new TypeRecordAttributes(_mainTypeAttributes);
            _mainTypeAttributes.TypesList.Add(tm);

            //set name by count
            if (String.IsNullOrEmpty(tm.Name))
            {
                // The count is taken after the add. With two rows, the new third row is named
                // "ATTRIBUTE3"; after a deletion the count can repeat an existing name.
                int cnt = _mainTypeAttributes.TypesList.Count;
                tm.Name = "ATTRIBUTE" + cnt;
            }

            //focus added method
            this.focusedRowIndex = _mainTypeAttributes.TypesList.Count - 1;

            //refresh grid
            refreshGrid();
        }

        //delete method
        private void deleteMethod()
        {
            if (_mainTypeAttributes.TypesList.Count > 0)
            {
                // Captured before removal so the focus can be restored near the same position.
                int index = this.focusedRowIndex;
                _mainTypeAttributes.TypesList.RemoveAt(this.focusedRowIndex);

                //refresh grid
                this.grid.GridControl.RefreshDataSource();

                // Focus is re-set only when more than one row remains, clamped to the last row.
                // Deleting index 3 of 4 leaves 3 rows, so focus goes to index 2.
                if (_mainTypeAttributes.TypesList.Count > 1)
                {
                    //focuse previous method
                    if (index >= _mainTypeAttributes.TypesList.Count) { index = _mainTypeAttributes.TypesList.Count - 1; }
                    this.focusedRowIndex = index;
                }
            }
            //clear pg
            if (_mainTypeAttributes.TypesList.Count < 1)
            {
                // With no rows left, the property grid shows an object with no properties and the
                // parameters control is cleared.
                this.lpg.SelectedObject = new emptyClass();
                this.parametersControl.CurrentMethod = null;
            }


        }

        /// <summary>
        /// Adjusting width of panels panel4 and panel5
        /// </summary>
        private void setPanelSizes()
        {
            if (focusedType != null)
            {
                // The parameters panel is shown only for a focused method whose
                // ProcedureOrFunction is not MapFunction.
                if (focusedType.MethodOrType == EnumMethodOrType.Method &&
                    focusedType.MethodProperties.ProcedureOrFunction != EnumProcedureOrFunction.MapFunction)
                {
                    //show panel5
                    this.panel5.Visible = true;
                    // Each half is width/2 - 1; a 430-pixel panel2 gives 214 pixels each.
                    this.panel4.Width = (panel2.Width / 2) - 1;
                    this.panel5.Width = (panel2.Width / 2) - 1;
                }
                else
                {
                    this.panel5.Visible = false;
                    // Without the parameters panel, the property grid panel takes the full width
                    // of panel2.
                    this.panel4.Width = panel2.Width;
                }
            }
            else
            {
                this.panel5.Visible = false;
                this.panel4.Width = panel2.Width;
            }

        }

        /// <summary>
        /// Grid view
        /// </summary>
        public DevExpress.XtraGrid.Views.Grid.GridView gridView
        {
            // Casts the grid's MainView; it assumes the main view is a GridView.
            get { return (GridView)grid.GridControl.MainView; }
        }

        //get or set focused row index
        private int focusedRowIndex
        {
            get
            {
                int res = -1;
                // A negative focused handle yields -1.
                if (this.gridView.FocusedRowHandle >= 0)
                {
                    res = this.gridView.GetDataSourceRowIndex(this.gridView.FocusedRowHandle);
                    // Falls back to the row handle when the view cannot map it to a data-source
                    // index.
                    if (res < 0) { res = this.gridView.FocusedRowHandle; }
                }

                return res;
            }

            set
            {
                // Indices outside 0..Count-1 are ignored, so -1 on an empty list changes nothing.
                if (value >= 0 && value < _mainTypeAttributes.TypesList.Count)
                {
                    this.gridView.FocusedRowHandle = this.gridView.GetRowHandle(value);
                }
            }
        }

        //get focused row
        private TypeRecordAttributes focusedType
        {
            get
            {
                TypeRecordAttributes et = null;
                if (this.gridView.FocusedRowHandle >= 0)
                {
                    // The cast requires every bound row to be a TypeRecordAttributes.
                    et = (TypeRecordAttributes)this.gridView.GetRow(this.gridView.FocusedRowHandle);
                }

                return et;
            }
        }

        //event handler - size changed
        private void UserTypeControl_SizeChanged(object sender, EventArgs e)
        {
            // Keeps the panel4/panel5 split proportional when the control is resized.
            setPanelSizes();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds designer-created components such as globalImageListManager.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: panel1 holds the grid, label and buttons; splitter1 separates it from
        /// panel2. panel2 holds panel4 (property grid) and panel5 → panel7 → parametersControl.
        /// Docking and sizes come from the resources. The button clicks and SizeChanged are wired
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserTypeControl));
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.parametersControl = new ParametersControl();
            this.panel4 = new System.Windows.Forms.Panel();
            this.lpg = new LivePropertyGrid();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.grid = new Quest.Toad.Oracle.Doe.Table.Common.TGrid();
            this.label = new System.Windows.Forms.Label();
            this.buttonRemoveColumn = new DevExpress.XtraEditors.SimpleButton();
            this.buttonAddColumn = new DevExpress.XtraEditors.SimpleButton();
            this.globalImageListManager = new GlobalImageListManager(this.components);
            this.panel2.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel5);
            this.panel2.Controls.Add(this.panel4);
            resources.ApplyResources(this.panel2, "panel2");
            this.helpTopicProvider.SetHelpFile(this.panel2, "");
            this.helpTopicProvider.SetHelpTopic(this.panel2, "");
            this.panel2.MinimumSize = new System.Drawing.Size(430, 270);
            this.panel2.Name = "panel2";
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.panel7);
            resources.ApplyResources(this.panel5, "panel5");
            this.helpTopicProvider.SetHelpFile(this.panel5, "");
            this.helpTopicProvider.SetHelpTopic(this.panel5, "");
            this.panel5.Name = "panel5";
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.parametersControl);
            resources.ApplyResources(this.panel7, "panel7");
            this.helpTopicProvider.SetHelpFile(this.panel7, "");
            this.helpTopicProvider.SetHelpTopic(this.panel7, "");
            this.panel7.Name = "panel7";
            // 
            // parametersControl
            // 
            this.parametersControl.CurrentMethod = null;
            resources.ApplyResources(this.parametersControl, "parametersControl");
            this.helpTopicProvider.SetHelpFile(this.parametersControl, "");
            this.helpTopicProvider.SetHelpTopic(this.parametersControl, "");
            this.parametersControl.Name = "parametersControl";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.lpg);
            resources.ApplyResources(this.panel4, "panel4");
            this.helpTopicProvider.SetHelpFile(this.panel4, "");
            this.helpTopicProvider.SetHelpTopic(this.panel4, "");
            this.panel4.Name = "panel4";
            // 
            // lpg
            // 
            resources.ApplyResources(this.lpg, "lpg");
            this.helpTopicProvider.SetHelpFile(this.lpg, "");
            this.helpTopicProvider.SetHelpTopic(this.lpg, "");
            this.lpg.Name = "lpg";
            this.lpg.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.lpg.ToolbarVisible = false;
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(this.splitter1, "splitter1");
            this.helpTopicProvider.SetHelpFile(this.splitter1, "");
            this.helpTopicProvider.SetHelpTopic(this.splitter1, "");
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel3);
            resources.ApplyResources(this.panel1, "panel1");
            this.helpTopicProvider.SetHelpFile(this.panel1, "");
            this.helpTopicProvider.SetHelpTopic(this.panel1, "");
            this.panel1.Name = "panel1";
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Controls.Add(this.grid);
            this.panel3.Controls.Add(this.label);
            this.panel3.Controls.Add(this.buttonRemoveColumn);
            this.panel3.Controls.Add(this.buttonAddColumn);
            this.helpTopicProvider.SetHelpFile(this.panel3, "");
            this.helpTopicProvider.SetHelpTopic(this.panel3, "");
            this.panel3.Name = "panel3";
            // 
            // grid
            // 
            this.grid.AllowCardView = true;
            this.grid.AllowFilter = Quest.Toad.Grid.SettingOverride.Default;
            this.grid.AllowFooter = Quest.Toad.Grid.SettingOverride.Default;
            this.grid.AllowGridView = true;
            this.grid.AllowGroup = Quest.Toad.Grid.SettingOverride.Default;
            this.grid.AllowOpenAsChart = false;
            this.grid.AllowOpenInPivotGrid = false;
            this.grid.AllowOpenInReportDesigner = false;
            this.grid.AllowOpenInTableBrowser = false;
            this.grid.AllowSaveToXSD = true;
            this.grid.AllowSort = Quest.Toad.Grid.SettingOverride.Default;
            resources.ApplyResources(this.grid, "grid");
            this.grid.AutoBestFit = Quest.Toad.Grid.SettingOverride.Default;
            this.grid.AutoPopulateColumns = true;
            this.grid.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.grid.ColumnAutoWidth = true;
            this.grid.Connection = null;
            this.grid.DataSource = null;
            this.grid.Editable = true;
            this.grid.ForceSingleClickEditing = false;
            this.helpTopicProvider.SetHelpFile(this.grid, "");
            this.helpTopicProvider.SetHelpTopic(this.grid, "");
            this.grid.Name = "grid";
            this.grid.ShowContextMenu = false;
            this.grid.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.ForceOff;
            this.grid.ShowNavigatorPanelEditButtons = false;
            this.grid.UseEmbeddedNavigator = false;
            // 
            // label
            // 
            resources.ApplyResources(this.label, "label");
            this.helpTopicProvider.SetHelpFile(this.label, "");
            this.helpTopicProvider.SetHelpTopic(this.label, "");
            this.label.Name = "label";
            // 
            // buttonRemoveColumn
            // 
            resources.ApplyResources(this.buttonRemoveColumn, "buttonRemoveColumn");
            this.helpTopicProvider.SetHelpFile(this.buttonRemoveColumn, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonRemoveColumn, "");
            this.buttonRemoveColumn.Name = "buttonRemoveColumn";
            this.buttonRemoveColumn.TabStop = false;
            this.buttonRemoveColumn.Click += new System.EventHandler(this.buttonRemoveColumn_Click);
            // 
            // buttonAddColumn
            // 
            resources.ApplyResources(this.buttonAddColumn, "buttonAddColumn");
            this.helpTopicProvider.SetHelpFile(this.buttonAddColumn, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonAddColumn, "");
            this.buttonAddColumn.Name = "buttonAddColumn";
            this.buttonAddColumn.TabStop = false;
            this.buttonAddColumn.Click += new System.EventHandler(this.buttonAddColumn_Click);
            // 
            // UserTypeControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panel2);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "UserTypeControl";
            this.SizeChanged += new System.EventHandler(this.UserTypeControl_SizeChanged);
            this.panel2.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
        }

        //empty object for clearing the property grid
        private sealed class emptyClass
        {
            /// <summary>
            /// Has no public properties, so the property grid shows nothing when it is selected.
            /// </summary>
            public emptyClass()
            {
            }
        }
    }
}
