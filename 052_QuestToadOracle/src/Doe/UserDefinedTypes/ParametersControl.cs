/*
 * Edits the parameter list of one method of a user-defined type. A grid lists each
 * ParameterProperties by name and mode, and a property grid beside it shows all properties of the
 * focused row. Setting CurrentMethod binds the grid to the method's ParametersList and copies the
 * column layout from a hidden template view. On the first non-null method it also subscribes to
 * the type's main attribute changes, which call RefreshData. The add and remove buttons change
 * ParametersList directly and then refresh or re-focus the grid, and editing is switched off when
 * the method is an order function.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Xml .Linq;

using Devart.Data.Oracle;

using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraLayout;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;

using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Grid;
using Quest.Toad.Util;

using Quest.Toad.Oracle.Doe.Table.Common;
using Quest.Toad.Oracle.Doe.UserDefinedTypes;
using Quest.Toad.Oracle.Doe.UserDefinedTypes.Enums;


namespace Quest.Toad.Oracle.Doe.UserDefinedTypes
  {
  /// <summary>
  /// Summary description for ParametersControl.
  /// </summary>
  public sealed class ParametersControl : BaseUserControl
     {
     #region members

     /// <summary>
     /// Taken from the first non-null CurrentMethod and kept after that; its
     /// AttributesChangedImportant event drives RefreshData.
     /// </summary>
     private MainTypeAttributes _mainTypeAttributes;		// _currRecord.MainTypeAttrRecord
     /// <summary>
     /// Null until CurrentMethod is first given a value; addRecord, removeRecord and the
     /// focusedRecordIndex setter use it without a null check.
     /// </summary>
     private MethodProperties _currMethod;			// the MethodProperties of this user control
     
     /// <summary>
     /// Combo box holding ParameterProperties.InStr, OutStr and InOutStr, used as the editor of the
     /// Mode column.
     /// </summary>
     private RepositoryItemComboBox _paramModeEditor;
     /// <summary>
     /// Template view that is never displayed; SynchronizeData copies its two columns into the live
     /// view after each bind or refresh.
     /// </summary>
     private GridView _baseView;
     /// <summary>
     /// Parameter count recorded at the last bind or refreshGrid call.
     /// </summary>
     private int _previousSize;
     #endregion members

     #region constructor
     /// <summary>
     /// The mode editor is built before initGrid runs, because initGrid attaches it to the Mode
     /// column.
     /// </summary>
     public ParametersControl()
        {
        //
        // Required for Windows Form Designer support
        //
        InitializeComponent();

        // editor for the parameter mode
        _paramModeEditor = new RepositoryItemComboBox();
        _paramModeEditor.Name = "_paramModeEditor";
        _paramModeEditor.Items.Clear();
        _paramModeEditor.Items.Add(ParameterProperties.InStr);
        _paramModeEditor.Items.Add(ParameterProperties.OutStr);
        _paramModeEditor.Items.Add(ParameterProperties.InOutStr);


        //  initialize the grid with a formatting view
        initGrid(grid);                     
        // monitor change in selected grid row ( point to a record, e.g. parameter )
        gridView.FocusedRowChanged += new FocusedRowChangedEventHandler(gridView_FocusedRowChanged);

        } // constructor

     /// <summary>
     /// When no data row is focused, focusedRecord is null, which clears the property grid.
     /// </summary>
     private void gridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
        // let the lpg object point to the selected grid row
        lpg.SelectedObject = focusedRecord;
        } // gridView_FocusedRowChanged
     #endregion constructor

     #region props

     /// <summary>
     /// A null value disables the whole control but keeps the previous method and its binding.
     /// </summary>
     public MethodProperties CurrentMethod
        { // get & set methods
        get	{ return _currMethod; }
        set	{
             if (value != null)
                {   // there is the data for which this user control will show stuff 
                _currMethod = value;
                _previousSize = _currMethod.ParametersList.Count;

                // set data source for grid
                grid.DataSource = null;
                // DataSource is cleared on the line before so the grid binds afresh to this list.
                grid.DataSource = _currMethod.ParametersList;

                // synchro the grids
                gridView.SynchronizeData(_baseView);

                // points to the focused record 
                lpg.SelectedObject = focusedRecord;

                //
                // monitor changes in the main type attributes
                //
                if ( _mainTypeAttributes == null)
                   {  // this class is used to store ( any ) attribute related to the main part of the type body
                   // Runs only for the first non-null method, so the handler is added once; later
                   // methods keep using this same attributes object.
                   _mainTypeAttributes = _currMethod.TypeRecordAttributes.MainTypeAttributes;
                   _mainTypeAttributes.AttributesChangedImportant += new TypeAttrChangedEventHandler(_mainTypeAttributes_AttributesChangedImportant);
                   }
                     
                // show or not the buttons to edit the grid
                if ( _currMethod.ProcedureOrFunction == EnumProcedureOrFunction.OrderFunction)
                   this.Enabled = false;
                else
                   this.Enabled = true;
                }
             else
                this.Enabled = false;
          }
        } // CurrentMethod

     #endregion props

     #region event handlers
     /// <summary>
     /// Reloads the rows and re-evaluates whether panel1 is enabled.
     /// </summary>
     private void _mainTypeAttributes_AttributesChangedImportant(object source, EventArgs arg)
        {
        RefreshData();
        } // _mainTypeAttributes_AttributesChangedImportant

     /// <summary>
     /// Public so the owner can force a reload. Unlike the CurrentMethod setter it toggles only
     /// panel1, not the whole control, and leaves panel1 unchanged when no method is set.
     /// </summary>
     public void RefreshData()
        {
        // to synchronize with changes in the data source we use refreshdatasource
        refreshGrid();

        // buttons ok panel?
        if ( _currMethod != null)
           {
           if ( _currMethod.ProcedureOrFunction == EnumProcedureOrFunction.OrderFunction)
              panel1.Enabled = false;
           else
              panel1.Enabled = true;
           }

        } // RefreshData

     #endregion event handlers


     #region helper methods

     /// <summary>
     /// A negative FocusedRowHandle means no data row has focus, so null is returned.
     /// </summary>
     private ParameterProperties focusedRecord
        {
        get {
            ParameterProperties returnVal = null;
            if (gridView.FocusedRowHandle >= 0)
               {
               returnVal = (ParameterProperties) gridView.GetRow(gridView.FocusedRowHandle);
               }
            return returnVal;
            }
        }   

     /// <summary>
     /// The getter maps the focused row handle to its position in ParametersList and falls back to
     /// the handle itself when that mapping is negative; -1 means no focus. The setter ignores
     /// values outside 0 to Count-1, so 5 on a three-item list does nothing.
     /// </summary>
     private int focusedRecordIndex
        {
        get {
            int returnVal = -1;
            if (gridView.FocusedRowHandle >= 0)
               {
               returnVal = gridView.GetDataSourceRowIndex(gridView.FocusedRowHandle);
               if (returnVal < 0) returnVal = gridView.FocusedRowHandle;
               }
            return returnVal;
            }
        set {
            if (value >= 0 && value < _currMethod.ParametersList.Count)
               gridView.FocusedRowHandle = gridView.GetRowHandle(value);
            }
        } // focusedRecordIndex

     /// <summary>
     /// The view actually displayed by the inner grid control, as opposed to the template in
     /// _baseView.
     /// </summary>
     private GridView gridView
        {
        get { return (GridView) grid.GridControl.MainView; }
        }   

     /// <summary>
     /// Defines the Name and ParameterModeString columns on the template view. It then turns off
     /// grouping, card view, the navigator, menus, filtering and multi-select on the live grid.
     /// </summary>
     private void initGrid(ToadGridControl gridIn)
        {
        _baseView = new GridView();
        _baseView.Columns.AddRange(new GridColumn[] { new GridColumn(), new GridColumn() });
        GridColumn tmp;

        // Name
        tmp = _baseView.Columns[0];
        tmp.FieldName = "Name";
        tmp.Caption   = Global.GetString("Name");
        setColumnOptions(tmp);
        tmp.VisibleIndex = 0;
        tmp.OptionsColumn.AllowEdit = true;
        tmp.OptionsColumn.ReadOnly = false;
        
        // Mode
        tmp = _baseView.Columns[1];
        tmp.FieldName = "ParameterModeString";
        tmp.Caption   = Global.GetString("Mode");
        setColumnOptions(tmp);
        tmp.VisibleIndex = 1;
        // Mode cells are edited with the combo of mode strings.
        tmp.ColumnEdit = _paramModeEditor;
        tmp.OptionsColumn.AllowEdit = true;
        tmp.OptionsColumn.ReadOnly = false;

        // grid properties to be set in any case
        gridIn.AllowGroup = SettingOverride.Off;
        gridIn.AllowCardView = false;
        gridIn.ShowNavigatorPanel = SettingOverride.Off;

        // actual 
        GridView gv = gridView;
        gv.OptionsMenu.EnableColumnMenu = false;
        gv.OptionsMenu.EnableFooterMenu = false;
        gv.OptionsView.ShowFooter = false;
        gv.OptionsMenu.EnableGroupPanelMenu = false;
        gv.FocusRectStyle = DrawFocusRectStyle.CellFocus;
        gv.OptionsView.ShowHorizontalLines = DefaultBoolean.True;
        gv.OptionsView.ShowVerticalLines = DefaultBoolean.True;
        gv.OptionsCustomization.AllowFilter = false;
        gv.OptionsSelection.EnableAppearanceFocusedCell = false;
        gv.OptionsSelection.MultiSelect = false;
        gv.OptionsNavigation.UseTabKey = true;
        } // initGrid

     /// <summary>
     /// Locks size, grouping, merging, sorting and filtering on a column, so rows stay in list
     /// order.
     /// </summary>
     private static void setColumnOptions(GridColumn gc)
        {
        gc.OptionsColumn.AllowSize = false;
        gc.OptionsColumn.AllowGroup = DefaultBoolean.False;
        gc.OptionsColumn.AllowMerge = DefaultBoolean.False;
        gc.OptionsColumn.AllowSort = DefaultBoolean.False;
        gc.OptionsFilter.AllowAutoFilter = false;
        gc.OptionsFilter.AllowFilter = false;
        } // setColumnOptions

     /// <summary>
     /// With more than one parameter the data source is refreshed in place; with zero or one it is
     /// detached and reattached. A null method or list unbinds the grid and returns before
     /// SynchronizeData.
     /// </summary>
     private void refreshGrid()
        {
          {
          if ( _currMethod == null || _currMethod.ParametersList == null)
             { // discard  
             grid.DataSource = null;
             return;
             }

          int size = _currMethod.ParametersList.Count;
          if ( size > 1)
             grid.GridControl.RefreshDataSource();
          else
                {	// ==>> must detach data source, because otherwise cannot delete the last record 
                grid.DataSource = null;
                grid.DataSource = _currMethod.ParametersList;
                }

          _previousSize = size;
          }
        // synchro the grids
        gridView.SynchronizeData(_baseView);
        } // refreshGrid


     #endregion helper methods

     #region buttons

     private void buttonAddColumn_Click(object sender, EventArgs e)			// [addColumn]
        {
        addRecord();
        } // buttonAddColumn_Click

     private void buttonRemoveColumn_Click(object sender, EventArgs e)		// [removeColumn]
        {
        removeRecord();
        } // buttonRemoveColumn_Click

     /// <summary>
     /// Appends a new parameter and, if its constructor left the name empty, names it after the new
     /// count, so the third becomes PARAMETER3. It then focuses that row and refreshes.
     /// </summary>
     private void addRecord()
        {
        ParameterProperties record = new ParameterProperties(_currMethod);
        _currMethod.ParametersList.Add(record);
        
        if ( string.IsNullOrEmpty(record.Name))
           record.Name = "PARAMETER" + _currMethod.ParametersList.Count.ToString();
        
        focusedRecordIndex = _currMethod.ParametersList.Count-1;
        refreshGrid();
        } // addRecord
     
     /// <summary>
     /// Needs a focused row. With no focus the index is -1, and nothing is removed.
     /// </summary>
     private void removeRecord()
        {
        if ( _currMethod.ParametersList.Count > 0 && focusedRecordIndex >= 0)
           {
           // The index is read before removal so focus can return to the same position.
           int index = focusedRecordIndex;
           _currMethod.ParametersList.RemoveAt(focusedRecordIndex);
           // Refreshes in place instead of calling refreshGrid, so there is no detach, no
           // SynchronizeData and no _previousSize update here.
           grid.GridControl.RefreshDataSource();
           
           // Focus is reset only when more than one parameter remains; with one or none left, the
           // grid keeps its own focus.
           if ( _currMethod.ParametersList.Count > 1)
              {
              // Removing the last of four rows leaves three, so index 3 is clamped to 2.
              if ( index >= _currMethod.ParametersList.Count)
                 index = _currMethod.ParametersList.Count - 1;
              focusedRecordIndex = index;
              } 
           }
        } // removeRecord
    
     #endregion buttons

     #region generated code
     private System.ComponentModel.IContainer components;
     /// <summary>
     /// Holds the grid, label and buttons; RefreshData enables or disables it as a whole.
     /// </summary>
     private System.Windows.Forms.Panel panel1;
     /// <summary>
     /// Parameter grid whose main view is configured by initGrid and bound by CurrentMethod.
     /// </summary>
     private Quest.Toad.Oracle.Doe.Table.Common.TGrid grid;
     private System.Windows.Forms.Label label1;
     private DevExpress.XtraEditors.SimpleButton buttonRemoveColumn;
     private DevExpress.XtraEditors.SimpleButton buttonAddColumn;
     /// <summary>
     /// Property grid in panel2 that shows the focused parameter.
     /// </summary>
     private Quest.Toad.GlobalizedProperties.LivePropertyGrid lpg;
     private System.Windows.Forms.Splitter splitter1;
     private System.Windows.Forms.Panel panel2;

     /// <summary> 
     /// Clean up any resources being used.
     /// </summary>
     protected override void Dispose( bool disposing )
        {
        // Container components are released only when disposing is true; the base class handles
        // the rest.
        if( disposing )
           {
           if(components != null)
              components.Dispose();
           }
        base.Dispose( disposing );
        }

     #region Component Designer generated code
     /// <summary> 
     /// Required method for Designer support - do not modify 
     /// the contents of this method with the code editor.
     /// </summary>
     private void InitializeComponent()
        {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParametersControl));
        this.lpg = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
        this.panel1 = new System.Windows.Forms.Panel();
        this.buttonRemoveColumn = new DevExpress.XtraEditors.SimpleButton();
        this.buttonAddColumn = new DevExpress.XtraEditors.SimpleButton();
        this.label1 = new System.Windows.Forms.Label();
        this.grid = new Quest.Toad.Oracle.Doe.Table.Common.TGrid();
        this.splitter1 = new System.Windows.Forms.Splitter();
        this.panel2 = new System.Windows.Forms.Panel();
        this.panel1.SuspendLayout();
        this.panel2.SuspendLayout();
        this.SuspendLayout();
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
        // panel1
        // 
        this.panel1.Controls.Add(this.buttonRemoveColumn);
        this.panel1.Controls.Add(this.buttonAddColumn);
        this.panel1.Controls.Add(this.label1);
        this.panel1.Controls.Add(this.grid);
        resources.ApplyResources(this.panel1, "panel1");
        this.helpTopicProvider.SetHelpFile(this.panel1, "");
        this.helpTopicProvider.SetHelpTopic(this.panel1, "");
        this.panel1.Name = "panel1";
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
        // label1
        // 
        resources.ApplyResources(this.label1, "label1");
        this.helpTopicProvider.SetHelpFile(this.label1, "");
        this.helpTopicProvider.SetHelpTopic(this.label1, "");
        this.label1.Name = "label1";
        // 
        // grid
        // 
        this.grid.AllowCardView = true;
        this.grid.AllowFilter = Quest.Toad.Grid.SettingOverride.On;
        this.grid.AllowFooter = Quest.Toad.Grid.SettingOverride.On;
        this.grid.AllowGridView = true;
        this.grid.AllowGroup = Quest.Toad.Grid.SettingOverride.On;
        this.grid.AllowOpenAsChart = false;
        this.grid.AllowOpenInPivotGrid = false;
        this.grid.AllowOpenInReportDesigner = false;
        this.grid.AllowOpenInTableBrowser = false;
        this.grid.AllowSaveToXSD = true;
        this.grid.AllowSort = Quest.Toad.Grid.SettingOverride.On;
        resources.ApplyResources(this.grid, "grid");
        this.grid.AutoBestFit = Quest.Toad.Grid.SettingOverride.On;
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
        this.grid.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.Off;
        this.grid.ShowNavigatorPanelEditButtons = false;
        this.grid.UseEmbeddedNavigator = false;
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
        // panel2
        // 
        this.panel2.Controls.Add(this.lpg);
        resources.ApplyResources(this.panel2, "panel2");
        this.helpTopicProvider.SetHelpFile(this.panel2, "");
        this.helpTopicProvider.SetHelpTopic(this.panel2, "");
        this.panel2.Name = "panel2";
        // 
        // ParametersControl
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.panel2);
        this.Controls.Add(this.splitter1);
        this.Controls.Add(this.panel1);
        this.helpTopicProvider.SetHelpFile(this, "");
        this.helpTopicProvider.SetHelpTopic(this, "");
        this.Name = "ParametersControl";
        this.panel1.ResumeLayout(false);
        this.panel1.PerformLayout();
        this.panel2.ResumeLayout(false);
        this.ResumeLayout(false);

        }
     #endregion Component Designer generated code
     #endregion generated code

     } // ParametersControl
  } // namespace 
