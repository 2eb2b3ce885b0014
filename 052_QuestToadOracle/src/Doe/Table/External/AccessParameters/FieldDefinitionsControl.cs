/*
 * A user control for the field definitions of an external table: a grid lists one row per table
 * column, up and down buttons reorder the rows, and two property grids show the common record
 * format and the focused field's attributes. ActivateControl takes a TableAttributes, copies each
 * column's ExternalFieldAttr into a list, sorts it by Order, binds it to the grid and listens for
 * AttributesChanged. That one list is shared by the grid, the reorder buttons and SaveOrder, which
 * writes the new order back into the items. Every rebind of the grid is followed by initGrid,
 * which sets the captions, visibility and options again.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Devart.Data.Oracle;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Grid;
using Quest.Toad.Util;
using Quest.Toad.Oracle.Doe.Table.Columns;
using Quest.Toad.Oracle.Doe.Table.Common;
using Quest.Toad.Oracle.Doe.Table.Enums;

namespace Quest.Toad.Oracle.Doe.Table.External.AccessParameters {
	///<summary>
	///<para>Description of FieldDefinitionsControl.</para>
	///</summary>
	public sealed class FieldDefinitionsControl : BaseUserControl {
		/// <summary>
		/// Editor for the data type column; ActivateControl refills it with the display text of
		/// every TableEnumExternalFieldDatatype value.
		/// </summary>
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryEDataType;
		/// <summary>
		/// All row and column work in this control goes through this cast of the grid's main view.
		/// </summary>
		private DevExpress.XtraGrid.Views.Grid.GridView mainGridView {
			get { return (DevExpress.XtraGrid.Views.Grid.GridView)this.gridFields.GridControl.MainView; }
		}
		/// <summary>
		/// The rows bound to the grid, stays null until ActivateControl runs; reordering swaps
		/// items in this same list, so the grid and SaveOrder see the same order.
		/// </summary>
		private System.Collections.ArrayList _arrDataSource;
		/// <summary>
		/// Set by the first FirstOnceRefreshGrid call, so later calls do nothing.
		/// </summary>
		private bool _firstExecuted;
		private TableAttributes _tableAttributes;
		public FieldDefinitionsControl() {
			InitializeComponent();
			this.repositoryEDataType = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.repositoryEDataType.Name = "repositoryEDataType";
			// Hooked here because the grid exists only after InitializeComponent; it keeps the
			// label and the field property grid in step with the focused row.
			this.mainGridView.FocusedRowChanged += new FocusedRowChangedEventHandler(mainGridView_FocusedRowChanged);
		}

		public void ActivateControl(TableAttributes tableAttributes) {
			// Unhooking from the previous attributes first means that calling this again, even
			// with the same object, leaves exactly one handler attached.
			if(_tableAttributes != null) {
				_tableAttributes.AttributesChanged -= new AttributesChangedEventHandler(_tableAttributes_AttributesChanged);
			}
			this._tableAttributes = tableAttributes;
			this._arrDataSource = new ArrayList();
			foreach(AttrColumn ac in this._tableAttributes.TableColumnsList) {
				this._arrDataSource.Add(ac.ExternalFieldAttr);
			}
			// Sorted before binding so that the rows first show in Order sequence.
			SortArray(this._arrDataSource);
			this.gridFields.DataSource = this._arrDataSource;
			this._tableAttributes.AttributesChanged += new AttributesChangedEventHandler(_tableAttributes_AttributesChanged);
			// Cleared first so that a repeated activation does not add every data type twice.
			this.repositoryEDataType.Items.Clear();
			foreach(object o in Enum.GetValues(typeof(TableEnumExternalFieldDatatype))) {
				TableEnumExternalFieldDatatype e = (TableEnumExternalFieldDatatype)o;
				this.repositoryEDataType.Items.Add(ExternalFieldDataType.ToString(e));
			}
			this.initGrid();
			this.recordFormatLpg.SelectedObject = this._tableAttributes.TableAttrExternal.CommonFieldDefinitions;
			// panel2 holds the grid and the field attribute grid, so they are usable only while
			// SpecifyFieldList is on.
			this.panel2.Enabled = this._tableAttributes.TableAttrExternal.CommonFieldDefinitions.SpecifyFieldList;
			// Shows the focused row's attributes; with no columns nothing is shown.
			this.fieldAttrsLpg.SelectedObject = this.focusedRecord != null ? this.focusedRecord.AttrField : null;
			this.repositoryEDataType.CloseUp += new CloseUpEventHandler(repositoryEDataType_CloseUp);
		}

		/// <summary>
		/// Sends a newline as keystrokes to the focused control when the data type list closes.
		/// </summary>
		private void repositoryEDataType_CloseUp(object sender, CloseUpEventArgs e) {
			System.Windows.Forms.SendKeys.Send(System.Environment.NewLine);
		}

		
		private System.ComponentModel.IContainer components;

		///<summary>
		///Clean up any resources being used.
		///</summary>
		protected override void Dispose(bool disposing) {
			if(disposing) {
				// Unhooking stops the TableAttributes from calling into this control after it is
				// disposed.
				if(this._tableAttributes != null) {
					this._tableAttributes.AttributesChanged -= new AttributesChangedEventHandler(_tableAttributes_AttributesChanged);
				}
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FieldDefinitionsControl));
			this.panel1 = new System.Windows.Forms.Panel();
			this.label2 = new System.Windows.Forms.Label();
			this.recordFormatLpg = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
			this.panel2 = new System.Windows.Forms.Panel();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.panel4 = new System.Windows.Forms.Panel();
			this.labelFieldName = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.fieldAttrsLpg = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
			this.panel3 = new System.Windows.Forms.Panel();
			this.simpleButtonDown = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonUp = new DevExpress.XtraEditors.SimpleButton();
			this.label1 = new System.Windows.Forms.Label();
			this.gridFields = new Quest.Toad.Grid.ToadGridControl();
			this.splitter = new System.Windows.Forms.Splitter();
			this.globalImageListManager = new Quest.Toad.Controls.GlobalImageListManager(this.components);
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel4.SuspendLayout();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			//
			// panel1
			//
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.recordFormatLpg);
			resources.ApplyResources(this.panel1, "panel1");
			this.helpTopicProvider.SetHelpFile(this.panel1, resources.GetString("panel1.HelpFile"));
			this.helpTopicProvider.SetHelpTopic(this.panel1, resources.GetString("panel1.HelpTopic"));
			this.panel1.Name = "panel1";
			//
			// label2
			//
			resources.ApplyResources(this.label2, "label2");
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.helpTopicProvider.SetHelpFile(this.label2, resources.GetString("label2.HelpFile"));
			this.helpTopicProvider.SetHelpTopic(this.label2, resources.GetString("label2.HelpTopic"));
			this.label2.Name = "label2";
			//
			// recordFormatLpg
			//
			resources.ApplyResources(this.recordFormatLpg, "recordFormatLpg");
			this.helpTopicProvider.SetHelpFile(this.recordFormatLpg, resources.GetString("recordFormatLpg.HelpFile"));
			this.helpTopicProvider.SetHelpTopic(this.recordFormatLpg, resources.GetString("recordFormatLpg.HelpTopic"));
			this.recordFormatLpg.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.recordFormatLpg.Name = "recordFormatLpg";
			this.recordFormatLpg.PropertySort = System.Windows.Forms.PropertySort.NoSort;
			this.recordFormatLpg.ToolbarVisible = false;
			//
			// panel2
			//
			this.panel2.Controls.Add(this.splitter2);
			this.panel2.Controls.Add(this.panel4);
			this.panel2.Controls.Add(this.panel3);
			resources.ApplyResources(this.panel2, "panel2");
			this.helpTopicProvider.SetHelpFile(this.panel2, resources.GetString("panel2.HelpFile"));
			this.helpTopicProvider.SetHelpTopic(this.panel2, resources.GetString("panel2.HelpTopic"));
			this.panel2.Name = "panel2";
			//
			// splitter2
			//
			this.splitter2.BackColor = System.Drawing.SystemColors.ControlDark;
			this.helpTopicProvider.SetHelpFile(this.splitter2, resources.GetString("splitter2.HelpFile"));
			this.helpTopicProvider.SetHelpTopic(this.splitter2, resources.GetString("splitter2.HelpTopic"));
			resources.ApplyResources(this.splitter2, "splitter2");
			this.splitter2.Name = "splitter2";
			this.splitter2.TabStop = false;
			//
			// panel4
			//
			this.panel4.Controls.Add(this.labelFieldName);
			this.panel4.Controls.Add(this.label3);
			this.panel4.Controls.Add(this.fieldAttrsLpg);
			resources.ApplyResources(this.panel4, "panel4");
			this.helpTopicProvider.SetHelpFile(this.panel4, resources.GetString("panel4.HelpFile"));
			this.helpTopicProvider.SetHelpTopic(this.panel4, resources.GetString("panel4.HelpTopic"));
			this.panel4.Name = "panel4";
			//
			// labelFieldName
			//
			resources.ApplyResources(this.labelFieldName, "labelFieldName");
			this.labelFieldName.BackColor = System.Drawing.Color.Transparent;
			this.helpTopicProvider.SetHelpFile(this.labelFieldName, resources.GetString("labelFieldName.HelpFile"));
			this.helpTopicProvider.SetHelpTopic(this.labelFieldName, resources.GetString("labelFieldName.HelpTopic"));
			this.labelFieldName.Name = "labelFieldName";
			//
			// label3
			//
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.helpTopicProvider.SetHelpFile(this.label3, resources.GetString("label3.HelpFile"));
			this.helpTopicProvider.SetHelpTopic(this.label3, resources.GetString("label3.HelpTopic"));
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			//
			// fieldAttrsLpg
			//
			resources.ApplyResources(this.fieldAttrsLpg, "fieldAttrsLpg");
			this.helpTopicProvider.SetHelpFile(this.fieldAttrsLpg, resources.GetString("fieldAttrsLpg.HelpFile"));
			this.helpTopicProvider.SetHelpTopic(this.fieldAttrsLpg, resources.GetString("fieldAttrsLpg.HelpTopic"));
			this.fieldAttrsLpg.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.fieldAttrsLpg.Name = "fieldAttrsLpg";
			this.fieldAttrsLpg.PropertySort = System.Windows.Forms.PropertySort.NoSort;
			this.fieldAttrsLpg.ToolbarVisible = false;
			//
			// panel3
			//
			this.panel3.Controls.Add(this.simpleButtonDown);
			this.panel3.Controls.Add(this.simpleButtonUp);
			this.panel3.Controls.Add(this.label1);
			this.panel3.Controls.Add(this.gridFields);
			resources.ApplyResources(this.panel3, "panel3");
			this.helpTopicProvider.SetHelpFile(this.panel3, resources.GetString("panel3.HelpFile"));
			this.helpTopicProvider.SetHelpTopic(this.panel3, resources.GetString("panel3.HelpTopic"));
			this.panel3.Name = "panel3";
			//
			// simpleButtonDown
			//
			resources.ApplyResources(this.simpleButtonDown, "simpleButtonDown");
			this.globalImageListManager.SetGlobalImageList(this.simpleButtonDown, (System.Collections.Specialized.StringCollection)resources.GetObject("simpleButtonDown.GlobalImageList"));
			this.helpTopicProvider.SetHelpFile(this.simpleButtonDown, resources.GetString("simpleButtonDown.HelpFile"));
			this.helpTopicProvider.SetHelpTopic(this.simpleButtonDown, resources.GetString("simpleButtonDown.HelpTopic"));
			this.simpleButtonDown.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.simpleButtonDown.ImageIndex = 26;
			this.simpleButtonDown.Name = "simpleButtonDown";
			this.simpleButtonDown.TabStop = false;
			this.simpleButtonDown.Click += new System.EventHandler(this.simpleButtonDown_Click);
			//
			// simpleButtonUp
			//
			resources.ApplyResources(this.simpleButtonUp, "simpleButtonUp");
			this.globalImageListManager.SetGlobalImageList(this.simpleButtonUp, (System.Collections.Specialized.StringCollection)resources.GetObject("simpleButtonUp.GlobalImageList"));
			this.helpTopicProvider.SetHelpFile(this.simpleButtonUp, resources.GetString("simpleButtonUp.HelpFile"));
			this.helpTopicProvider.SetHelpTopic(this.simpleButtonUp, resources.GetString("simpleButtonUp.HelpTopic"));
			this.simpleButtonUp.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.simpleButtonUp.ImageIndex = 25;
			this.simpleButtonUp.Name = "simpleButtonUp";
			this.simpleButtonUp.TabStop = false;
			this.simpleButtonUp.Click += new System.EventHandler(this.simpleButtonUp_Click);
			//
			// label1
			//
			resources.ApplyResources(this.label1, "label1");
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.helpTopicProvider.SetHelpFile(this.label1, resources.GetString("label1.HelpFile"));
			this.helpTopicProvider.SetHelpTopic(this.label1, resources.GetString("label1.HelpTopic"));
			this.label1.Name = "label1";
			//
			// gridFields
			//
			this.gridFields.AllowCardView = true;
			this.gridFields.AllowFilter = Quest.Toad.Grid.SettingOverride.False;
			this.gridFields.AllowFooter = Quest.Toad.Grid.SettingOverride.False;
			this.gridFields.AllowGridView = true;
			this.gridFields.AllowGroup = Quest.Toad.Grid.SettingOverride.False;
			this.gridFields.AllowOpenInReportDesigner = true;
			this.gridFields.AllowOpenInTableBrowser = true;
			this.gridFields.AllowSaveToXSD = true;
			this.gridFields.AllowSort = Quest.Toad.Grid.SettingOverride.False;
			resources.ApplyResources(this.gridFields, "gridFields");
			this.gridFields.AutoBestFit = Quest.Toad.Grid.SettingOverride.True;
			this.gridFields.AutoPopulateColumns = true;
			this.gridFields.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
			this.gridFields.ColumnAutoWidth = true;
			this.gridFields.Connection = null;
			this.gridFields.DataSource = null;
			this.gridFields.Editable = true;
			this.gridFields.ForceReadAll = false;
			this.helpTopicProvider.SetHelpFile(this.gridFields, resources.GetString("gridFields.HelpFile"));
			this.helpTopicProvider.SetHelpTopic(this.gridFields, resources.GetString("gridFields.HelpTopic"));
			this.gridFields.Name = "gridFields";
			this.gridFields.ShowContextMenu = true;
			this.gridFields.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.False;
			this.gridFields.ShowNavigatorPanelEditButtons = false;
			this.gridFields.UseEmbeddedNavigator = false;
			//
			// splitter
			//
			this.splitter.BackColor = System.Drawing.SystemColors.ControlDark;
			resources.ApplyResources(this.splitter, "splitter");
			this.helpTopicProvider.SetHelpFile(this.splitter, resources.GetString("splitter.HelpFile"));
			this.helpTopicProvider.SetHelpTopic(this.splitter, resources.GetString("splitter.HelpTopic"));
			this.splitter.Name = "splitter";
			this.splitter.TabStop = false;
			//
			// FieldDefinitionsControl
			//
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.splitter);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.helpTopicProvider.SetHelpFile(this, resources.GetString("$this.HelpFile"));
			this.helpTopicProvider.SetHelpTopic(this, resources.GetString("$this.HelpTopic"));
			this.Name = "FieldDefinitionsControl";
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Only the first call rebinds the grid; the flag is never reset.
		/// </summary>
		public void FirstOnceRefreshGrid() {
			if(!this._firstExecuted) {
				this._firstExecuted = true;
				this.refreshGrid();
			}
		}

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Splitter splitter;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Label label1;
		private Quest.Toad.Grid.ToadGridControl gridFields;
		private System.Windows.Forms.Label label2;
		private Quest.Toad.GlobalizedProperties.LivePropertyGrid recordFormatLpg;
		private Quest.Toad.GlobalizedProperties.LivePropertyGrid fieldAttrsLpg;
		private System.Windows.Forms.Label labelFieldName;
		private System.Windows.Forms.Label label3;
		private DevExpress.XtraEditors.SimpleButton simpleButtonDown;
		private DevExpress.XtraEditors.SimpleButton simpleButtonUp;
		private Quest.Toad.Controls.GlobalImageListManager globalImageListManager;
		/// <summary>
		/// Copies each item's ArrayListRecordID, the Field No column, into Order, the key SortArray
		/// sorts by on the next ActivateControl.
		/// </summary>
		public void SaveOrder() {
			foreach(AttrFieldForGrid af in this._arrDataSource) {
				af.Order = af.ArrayListRecordID;
			}
		}
		/// <summary>
		/// Shows only Field No, Column Name and Data Type, puts the data type editor on Data Type
		/// and hides every other column.
		/// </summary>
		private void initGrid() {
			GridColumn gc1 = null;
			GridColumn gc2 = null;
			GridColumn gc3 = null;
			foreach(GridColumn gc in this.mainGridView.Columns) {
				if(gc.FieldName == "ArrayListRecordID") {
					gc1 = gc;
					gc.Caption = Global.GetString("Field No");
					setColumnOptions(gc);
					gc.Width = 60;
					gc.VisibleIndex = 0;
				}
				else if(gc.FieldName == "ColumnName") {
					gc2 = gc;
					gc.Caption = Global.GetString("Column Name");
					setColumnOptions(gc);
					gc.VisibleIndex = 1;
				}
				else if(gc.FieldName == "ExternalFieldDatatypeString") {
					gc3 = gc;
					gc.Caption = Global.GetString("Data Type");
					setColumnOptions(gc);
					gc.ColumnEdit = this.repositoryEDataType;
					gc.VisibleIndex = 1;
				}
				else {
					gc.VisibleIndex = -1;
				}
			}
			if(gc1 != null) gc1.Width = 60;
			// Splits the two columns' combined width evenly with integer division, e.g. 150 + 91 =
			// 241 gives 120 each.
			if(gc2 != null && gc3 != null) {
				int wt = gc2.Width + gc3.Width;
				gc2.Width = wt / 2;
				gc3.Width = wt / 2;
			}
			if(gc1 != null) gc1.Width = 60;

			// Turns off the column, footer and group panel menus and hides the group panel and
			// footer.
			this.mainGridView.OptionsMenu.EnableColumnMenu = false;
			this.mainGridView.OptionsMenu.EnableFooterMenu = false;
			this.mainGridView.OptionsMenu.EnableGroupPanelMenu = false;
			this.mainGridView.OptionsView.ShowGroupPanel = false;
			this.mainGridView.OptionsView.ShowFooter = false;


		}
		/// <summary>
		/// Every column gets a fixed width with no grouping, merging, sorting or filtering; only
		/// the data type column can be edited.
		/// </summary>
		private static void setColumnOptions(DevExpress.XtraGrid.Columns.GridColumn gc) {
			gc.OptionsColumn.AllowSize = false;
			gc.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			gc.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			gc.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			gc.OptionsFilter.AllowAutoFilter = false;
			gc.OptionsFilter.AllowFilter = false;
			if(gc.FieldName == "ExternalFieldDatatypeString") {
				gc.OptionsColumn.ReadOnly = false;
				gc.OptionsColumn.AllowEdit = true;
			}
			else {
				gc.OptionsColumn.ReadOnly = true;
				gc.OptionsColumn.AllowEdit = false;
			}
		}
		/// <summary>
		/// Rebinds the list by setting the data source to null and then back, and keeps the focused
		/// column, and the focused row when there are several rows.
		/// </summary>
		private void refreshGrid() {
			if(this._arrDataSource != null) {
				if(this._arrDataSource.Count < 1) {
					this.gridFields.DataSource = null;
					this.gridFields.DataSource = this._arrDataSource;
				}
				else if(this._arrDataSource.Count == 1) {
					GridColumn gc = this.mainGridView.FocusedColumn;
					this.gridFields.DataSource = null;
					this.gridFields.DataSource = this._arrDataSource;
					if(gc != null) {
						this.mainGridView.FocusedColumn = gc;
					}
				}
				else {
					// The row index is clamped to the list, e.g. a focused row 4 in a list that
					// now holds 3 items becomes row 2.
					int index = this.focusedRowIndex;
					GridColumn gc = this.mainGridView.FocusedColumn;
					this.gridFields.DataSource = null;
					this.gridFields.DataSource = this._arrDataSource;
					if(index >= 0) {
						if(index >= this._arrDataSource.Count) index = this._arrDataSource.Count - 1;
						this.focusedRowIndex = index;
					}
					else {
						// With no focused row the first row gets the focus.
						this.focusedRowIndex = 0;
					}
					if(gc != null) {
						this.mainGridView.FocusedColumn = gc;
					}
				}
				this.initGrid();
			}
		}

		///<summary>
		///Sort the parameter(s).
		/// </summary>
		/// <remarks>
		/// This method is static.
		/// </remarks>
		public static void SortArray(System.Collections.ArrayList arr) {
			ArrayList tmp = new ArrayList();
			//Asssign a huge value for empty/zero order value, so it will be append at the end.
			foreach(AttrFieldForGrid af in arr) {
				if(af.Order < 1) af.Order = 10000;
			}
			// Each pass finds the smallest Order still left, moves that item to tmp and removes
			// it, until the list is empty.
			while(arr.Count > 0) {
				AttrFieldForGrid af = (AttrFieldForGrid)arr[0];
				int minOrder = af.Order;
				int minOrderIndex = 0;
				for(int i = 0; i < arr.Count; i++) {
					AttrFieldForGrid af2 = (AttrFieldForGrid)arr[i];
					if(af2.Order < minOrder) {
						af = (AttrFieldForGrid)arr[i];
						minOrder = af2.Order;
						minOrderIndex = i;
					}
				}
				tmp.Add(af);
				arr.RemoveAt(minOrderIndex); //Remove this item from original ArrayList.
			}
			// Refills the caller's own list and sets each item's ParentArrayList to it.
			foreach(AttrFieldForGrid af in tmp) {
				af.ParentArrayList = arr;
				arr.Add(af);
			}
			tmp.Clear();
			tmp = null;
		}
		/// <summary>
		/// Maps the focused row handle to its index in the list, or -1 when no data row has the
		/// focus; the setter ignores indexes outside the list.
		/// </summary>
		private int focusedRowIndex {
			get {
				int rowIndex = -1;
				if(this.mainGridView.FocusedRowHandle >= 0) {
					rowIndex = this.mainGridView.GetDataSourceRowIndex(this.mainGridView.FocusedRowHandle);
					if(rowIndex < 0) {
						rowIndex = this.mainGridView.FocusedRowHandle;
					}
				}
				return rowIndex;
			}
			set {
				if(value >= 0 && value < this._arrDataSource.Count) {
					this.mainGridView.FocusedRowHandle = this.mainGridView.GetRowHandle(value);
				}
			}
		}
		/// <summary>
		/// The focused row's item, or null when no data row has the focus.
		/// </summary>
		private AttrFieldForGrid focusedRecord {
			get {
				AttrFieldForGrid rec = null;
				if(this.mainGridView.FocusedRowHandle >= 0) {
					rec = (AttrFieldForGrid)this.mainGridView.GetRow(this.mainGridView.FocusedRowHandle);
				}
				return rec;
			}
		}
		/// <summary>
		/// Swaps the focused item with its neighbour, -1 for up and 1 for down, then rebinds the
		/// grid and moves the focus with the item, e.g. row 2 moved up swaps with row 1 and row 1
		/// gets the focus. Moving the first row up or the last row down does nothing.
		/// </summary>
		private void upDownRecord(int progress) {
			if(this.focusedRowIndex >= 0 && this._arrDataSource.Count > 1) {
				int rowIndex = this.focusedRowIndex;
				if(rowIndex > 0 && progress == -1) {
					object temp = this._arrDataSource[rowIndex];
					object temp2 = this._arrDataSource[rowIndex - 1];
					this._arrDataSource[rowIndex] = temp2;
					this._arrDataSource[rowIndex - 1] = temp;
					this.gridFields.DataSource = null;
					this.gridFields.DataSource = this._arrDataSource;
					this.initGrid();
					this.focusedRowIndex = rowIndex - 1;
				}
				if(rowIndex < this._arrDataSource.Count - 1 && progress == 1) {
					object temp = this._arrDataSource[rowIndex];
					object temp2 = this._arrDataSource[rowIndex + 1];
					this._arrDataSource[rowIndex] = temp2;
					this._arrDataSource[rowIndex + 1] = temp;
					this.gridFields.DataSource = null;
					this.gridFields.DataSource = this._arrDataSource;
					this.initGrid();
					this.focusedRowIndex = rowIndex + 1;
				}
			}
		}
		private void simpleButtonUp_Click(object sender, EventArgs e) {
			upDownRecord(-1);
		}

		private void simpleButtonDown_Click(object sender, EventArgs e) {
			upDownRecord(1);
		}

		/// <summary>
		/// Runs on each AttributesChanged and follows SpecifyFieldList: when it is on, the grid is
		/// rebound and the field property grid reloaded; when it is off, the grid is unbound.
		/// </summary>
		private void _tableAttributes_AttributesChanged(object source, EventArgs arg) {
			this.panel2.Enabled = this._tableAttributes.TableAttrExternal.CommonFieldDefinitions.SpecifyFieldList;
			if(this._tableAttributes.TableAttrExternal.CommonFieldDefinitions.SpecifyFieldList) {
				this.refreshGrid();
				// With an empty field list no row is focused and nothing is shown.
				this.fieldAttrsLpg.SelectedObject = this.focusedRecord != null ? this.focusedRecord.AttrField : null;
				this.fieldAttrsLpg.Refresh();
			}
			else {
				// Only the grid is unbound; the list is kept, so refreshGrid can bind it again
				// when SpecifyFieldList is turned back on.
				this.gridFields.DataSource = null;
			}
		}

		/// <summary>
		/// Labels the field property grid with the focused column name and a colon, and clears the
		/// label when no row has the focus.
		/// </summary>
		private void mainGridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e) {
			if(this.focusedRecord != null) {
				this.labelFieldName.Text = this.focusedRecord.ColumnName + ":";
			}
			else
				this.labelFieldName.Text = "";
			this.fieldAttrsLpg.SelectedObject = this.focusedRecord != null ? this.focusedRecord.AttrField : null;
		}
	}
}
