/*
 * A Windows Forms user control for editing a list of table column definitions. It shows them in a
 * DevExpress grid, with a property grid beside it for the focused column. The grid is bound
 * directly to columnList, so the add, remove, move and primary-key actions change that list, raise
 * ColumnChanged and then call RefreshGrid to redraw. Setting Trl loads the data-type choices
 * first. It then either loads the table's existing columns (in alter or create-like mode) or adds
 * one default column. IsAlter, IsCreateLike and TableType therefore need to be set before Trl. In
 * alter mode a cloned snapshot of the loaded columns is kept and exposed as OriginalColumns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using NJFLib.Controls;
using Quest.Common.Util.Extensions;
using Quest.Toad.Controls;
using Quest.Toad.Util;
using Quest.Toad.SAPHana.Trl.SAPHana;
using Quest.Toad.Db;
using Quest.Toad.SAPHana.Trl.SAPHana.Table;
using Quest.Toad.SAPHana.Trl.SAPHana.Column;
using Quest.Toad.SAPHana.Trl.SAPHana.Datatype;
using Quest.Toad.Grid;
using Quest.Toad.Trl;

namespace Quest.Toad.SAPHana.Doe.SAPHana.DataType
{
	[ToolboxItem(false)]
	public sealed class ColumnsControl : BaseUserControl
   {
      /// <summary>
		/// Event triggered when a column has a property value change
		/// </summary>
		public event EventHandler<ColumnChangedEventArgs> ColumnChanged
		{
         // Handlers live in the control's Events list under the columnChangedEvent key;
         // DoColumnChanged reads them back from the same key.
         add { Events.AddHandler(columnChangedEvent, value); }
			remove { Events.RemoveHandler(columnChangedEvent, value); }
		}

		private static readonly object columnChangedEvent = new object();

		/// <summary>
		/// Both mode flags are read only inside the Trl setter, so changing them after Trl is
		/// assigned has no effect on which columns were loaded.
		/// </summary>
		private bool isAlter;
		private bool isCreateLike;
      private ITrl trl = null;

		/// <summary>
		/// The same list instance is the grid's data source and is returned by Columns, so callers
		/// that edit it change what the grid shows once it is refreshed.
		/// </summary>
		private readonly List<ColumnProperties> columnList;

      /// <summary>
      /// baseView only holds the column definitions; SynchronizeData copies its settings onto
      /// gridView, the view that is actually displayed.
      /// </summary>
      private readonly GridView baseView;
      private readonly GridView gridView;
      private readonly GridColumn gridColumnPrimaryKey;
      private readonly GridColumn gridColumnColumnName;
      private readonly GridColumn gridColumnColumnType;
      private readonly GridColumn gridColumnIdentity;

      /// <summary>
      /// Filled by ReloadDataTypeEditor; FindDataType searches these items, so they must be loaded
      /// before existing columns are mapped.
      /// </summary>
      private readonly RepositoryItemComboBox repositoryComboBoxColumnDataType;
      /// <summary>
      /// Set only when the loaded type list contains VARCHAR; AddColumn copies it into every new
      /// column.
      /// </summary>
      private DataTypeTrl defaultDataTypeTrl;
      private const int DEFAULT_PRECISION = 18;
      private const int DEFAULT_SCALE = 0;
      /// <summary>
      /// Passed to each ColumnProperties created here; the TableType setter also pushes it onto
      /// columns that already exist.
      /// </summary>
      private Table_Type m_type;

      private System.ComponentModel.IContainer components;
      private System.Windows.Forms.Panel panelGrid;
      private System.Windows.Forms.Panel panelButtonsBottom;
      private DevExpress.XtraEditors.SimpleButton simpleButtonDown;
      private DevExpress.XtraEditors.SimpleButton simpleButtonUp;
      private Quest.Toad.Grid.ToadGridControl toadGridControlTableColumns;
      private DevExpress.XtraEditors.SimpleButton buttonAddColumn;
      private DevExpress.XtraEditors.SimpleButton buttonRemoveColumn;
      private DevExpress.XtraEditors.SimpleButton buttonSetPrKey;
      private Quest.Toad.Controls.GlobalImageListManager globalImageListManager;
      private System.Windows.Forms.Panel panelColumnsGrid;
      private System.Windows.Forms.Panel panelColumnProperties;
      private NJFLib.Controls.CollapsibleSplitter collapsibleSplitter1;
      private Quest.Toad.GlobalizedProperties.LivePropertyGrid livePropertyGridColumnProperties;

      public ColumnsControl()
      {
         InitializeComponent();

         repositoryComboBoxColumnDataType = new RepositoryItemComboBox { Name = "repositoryComboBoxColumnDataType" };

         gridView = (GridView)toadGridControlTableColumns.GridControl.MainView;
         baseView = new GridView();
         gridView.SynchronizeData(baseView);

         // The columns are fetched back by index below, so the order of this array fixes which
         // GridColumn becomes which field.
         baseView.Columns.AddRange(new GridColumn[] {
												 new GridColumn(),
												 new GridColumn(),
												 new GridColumn(),
												 new GridColumn(),
												 new GridColumn()
                                                 });

         // The primary-key cell is neither editable nor resizable. Its 0/1 value is drawn as an
         // image by gridView_CustomDrawCell and changed only through PrimaryKeyToggle.
         gridColumnPrimaryKey = baseView.Columns[0];
         gridColumnPrimaryKey.FieldName = "PrimaryKey";
         gridColumnPrimaryKey.Caption = "";
         SetColumnOptions(gridColumnPrimaryKey);
         gridColumnPrimaryKey.VisibleIndex = 0;
         gridColumnPrimaryKey.OptionsColumn.AllowSize = false;
         gridColumnPrimaryKey.OptionsColumn.AllowEdit = false;
         gridColumnPrimaryKey.OptionsColumn.FixedWidth = true;
         gridColumnPrimaryKey.Width = 20;

         gridColumnColumnName = baseView.Columns[1];
         gridColumnColumnName.FieldName = "ColumnName";
         gridColumnColumnName.Caption = Global.GetString("Column Name");
         SetColumnOptions(gridColumnColumnName);

         RepositoryItem repositoryColumnName = new RepositoryItemTextEdit();
         gridColumnColumnName.ColumnEdit = repositoryColumnName;

         gridColumnColumnName.VisibleIndex = 1;

         gridColumnColumnType = baseView.Columns[2];
         gridColumnColumnType.FieldName = "DataType";
         gridColumnColumnType.Caption = Global.GetString("Type");
         SetColumnOptions(gridColumnColumnType);
         gridColumnColumnType.ColumnEdit = repositoryComboBoxColumnDataType;
         ((RepositoryItemComboBox)gridColumnColumnType.ColumnEdit).Closed += TableColumnsControl_Close;
         gridColumnColumnType.VisibleIndex = 2;

         // Identity is hidden by default; gridView_ShowingEditor further limits its editor to
         // integer-like types.
         gridColumnIdentity = baseView.Columns[4];
         gridColumnIdentity.FieldName = "Identity";
         gridColumnIdentity.Caption = Global.GetString("Identity");
         gridColumnIdentity.ColumnEdit = new RepositoryItemCheckEdit();
         gridColumnIdentity.ColumnEdit.EditValueChanged += ColumnEdit_EditValueChanged2;
         SetColumnOptions(gridColumnIdentity);
         gridColumnIdentity.OptionsColumn.FixedWidth = true;
         gridColumnIdentity.Width = 60;
         gridColumnIdentity.VisibleIndex = 4;
         gridColumnIdentity.Visible = false;

			// Bind the columns to the data and show
			columnList = new List<ColumnProperties>();
			// The list is bound before InitGridView, and the column settings are synchronized
			// again afterwards, so the bound view picks up the field names set above.
			toadGridControlTableColumns.DataSource = columnList;
			InitGridView(toadGridControlTableColumns);

         gridView.SynchronizeData(baseView);

         gridView.FocusedRowChanged += gridView_FocusedRowChanged;
         gridView.CustomDrawCell += gridView_CustomDrawCell;
         gridView.CellValueChanged += gridView_CellValueChanged;
         gridView.MouseDown += gridView_MouseDown;
         gridView.MasterRowGetRelationCount += gridView_MasterRowGetRelationCount;
         gridView.ShowingEditor += gridView_ShowingEditor;
		}

      #region "Interface Data Methods"

      /// <summary>
      /// A null value is ignored. The type list is reloaded before any columns are created, because
      /// AddExistingColumns maps types through the combo items and AddColumn uses
      /// defaultDataTypeTrl.
      /// </summary>
      public ITrl Trl
      {
         get { return trl; }
         set
         {
            if (value != null)
            {
               trl = value;
               ReloadDataTypeEditor(trl);
               if (isCreateLike || isAlter)
               {
                  AddExistingColumns();
                  if (isAlter)
                  {
                     // Keeps a Clone of each loaded column rather than the same instances, so that
                     // edits made in the grid go to columnList only.
                     _originalColumnList.Clear();
                     foreach (ColumnProperties column in columnList)
                     {
                        _originalColumnList.Add((ColumnProperties)column.Clone());
                     }
                  }
               }
               else
               {
                  AddColumn();
               }
               livePropertyGridColumnProperties.ToolbarVisible = false;
            }
         }
      }

      public bool IsAlter
      {
         get { return isAlter; }
         set { isAlter = value; }
      }

      /// <summary>
      /// Updates every column already in the list; columns added later get the value from m_type.
      /// </summary>
      public Table_Type TableType
      {
         get { return m_type; }
         set
         {
            m_type = value;
            foreach (ColumnProperties cp in Columns)
            {
               cp.TableType = m_type;
            }
         }
      }

      public bool IsCreateLike
      {
         get { return isCreateLike; }
         set { isCreateLike = value; }
      }

      public List<ColumnProperties> Columns
		{
			get { return columnList; }
		}

		private readonly List<ColumnProperties> _originalColumnList = new List<ColumnProperties>();

		public List<ColumnProperties> OriginalColumns
		{
			get { return _originalColumnList; }
		}

#endregion

		/// <summary>
		/// Does nothing when no handler is attached.
		/// </summary>
		private void DoColumnChanged(ColumnProperties columnProperties, ColumnChangeEnum columnChangeEnum)
		{
			EventHandler<ColumnChangedEventArgs> handler = (EventHandler<ColumnChangedEventArgs>)Events[columnChangedEvent];
			if (handler != null) handler(this, new ColumnChangedEventArgs(columnProperties, columnChangeEnum));
		}


      /// <summary>
      /// Reads MainView on each access, whereas gridView was captured once in the constructor.
      /// </summary>
      private GridView CurrentGridView
      {
         get { return (GridView)toadGridControlTableColumns.GridControl.MainView; }
      }

      private static void SetColumnOptions(GridColumn gridColumn)
      {
         gridColumn.OptionsColumn.AllowSize = true;
         gridColumn.OptionsColumn.AllowGroup = DefaultBoolean.False;
         gridColumn.OptionsColumn.AllowMerge = DefaultBoolean.False;
         gridColumn.OptionsFilter.AllowAutoFilter = false;
         gridColumn.OptionsFilter.AllowFilter = false;
         gridColumn.OptionsColumn.AllowSort = DefaultBoolean.True;
      }

      /// <summary>
      /// Clears and refills the combo items from the schema's type list. The VARCHAR entry is kept
      /// as the default and, if it is variable length, given a length of 20. That length is set on
      /// the same object that sits in the combo. If the list has no VARCHAR, defaultDataTypeTrl
      /// keeps its previous value.
      /// </summary>
      private void ReloadDataTypeEditor(ITrl tableTrl)
      {
         const string DEFAULT_DATATYPE = "VARCHAR";
         repositoryComboBoxColumnDataType.Items.Clear();
         DataTypeListTrl dataTypeListTrl = new DataTypeListTrl(tableTrl.Parser.Schema, tableTrl.Connection);
         foreach (DataTypeTrl dataTypeTrl in dataTypeListTrl.GetTrls())
         {
            if (dataTypeTrl.Name == DEFAULT_DATATYPE)
            {
               defaultDataTypeTrl = dataTypeTrl;
               if (defaultDataTypeTrl.VariableLength)
               {
                  defaultDataTypeTrl.Length = 20;
               }
            }
            repositoryComboBoxColumnDataType.Items.Add(dataTypeTrl);
         }
      }

      /// <summary>
      /// Takes an object and casts it to ToadGridControl, then applies grid-level switches and view
      /// options that are not per column.
      /// </summary>
      private static void InitGridView(object toadGridControl)
      {
         ToadGridControl tgc = (ToadGridControl)toadGridControl;
         GridView gridView = (GridView)tgc.GridControl.MainView;

         tgc.AllowGroup = SettingOverride.Enable;
         tgc.AllowCardView = false;
         tgc.ShowNavigatorPanel = SettingOverride.Enable;
         tgc.AllowSort = SettingOverride.Enable;

         gridView.OptionsMenu.EnableColumnMenu = false;
         gridView.OptionsMenu.EnableFooterMenu = false;
         gridView.OptionsMenu.EnableGroupPanelMenu = false;

         gridView.OptionsBehavior.AutoSelectAllInEditor = true;
         gridView.FocusRectStyle = DrawFocusRectStyle.None;
         gridView.OptionsView.ShowHorizontalLines = DefaultBoolean.True;
         gridView.OptionsView.ShowVerticalLines = DefaultBoolean.True;
         gridView.OptionsView.ShowFooter = false;
         gridView.OptionsCustomization.AllowFilter = false;
         gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
         gridView.OptionsSelection.MultiSelect = false;
         gridView.OptionsNavigation.UseTabKey = true;
         gridView.OptionsCustomization.AllowColumnMoving = false;
         gridView.OptionsCustomization.AllowColumnResizing = true;
      }

      /// <summary>
      /// When the list holds exactly one item, the data source is rebound and the view options and
      /// column sync are reapplied. With any other count the grid only re-reads the existing
      /// source.
      /// </summary>
      public void RefreshGrid()
      {
         if (columnList.Count == 1)
         {
            toadGridControlTableColumns.DataSource = null;
            toadGridControlTableColumns.DataSource = columnList;
            InitGridView(toadGridControlTableColumns);
            gridView.SynchronizeData(baseView);
         }
         else
         {
            toadGridControlTableColumns.GridControl.RefreshDataSource();
         }
      }

      private void PrimaryKeyToggle()
      {
         // Acts on the focused row only. A value of 0 becomes 1, and any other value becomes 0.
         ColumnProperties cp = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;
         if (cp != null)
         {
            cp.PrimaryKey = cp.PrimaryKey == 0 ? 1 : 0;
            RefreshGrid();
         }
      }

      /// <summary>
      /// Finds the lowest free COLUMN_n name with an exact, case-sensitive match, rescanning the
      /// whole list after each hit. For example, with COLUMN_1 and COLUMN_2 present, 1 and then 2
      /// match and 3 is returned.
      /// </summary>
      private string NewColumnName()
      {
         int colNum = 1;
         bool notUnique = true;
         while (notUnique)
         {
            notUnique = false;
            foreach (ColumnProperties oldCP in columnList)
            {
               if (oldCP.ColumnName == String.Format("COLUMN_{0}", colNum))
               {
                  colNum++;
                  notUnique = true;
                  break;
               }
            }
         }
         return String.Format("COLUMN_{0}", colNum);
      }

      public ColumnProperties AddColumn()
      {
         // The new column takes the default type, and that type's length when it is variable
         // length and has one.
         ColumnProperties cp = new ColumnProperties(trl,m_type);
         cp.ColumnName = NewColumnName();
         cp.DataType = defaultDataTypeTrl;
         if (((DataTypeTrl)cp.DataType).VariableLength)
         {
            if (((DataTypeTrl)cp.DataType).Length.HasValue)
            {
               cp.Length = ((DataTypeTrl)cp.DataType).Length.Value;
            }
         }

         // defaultDataTypeTrl is only ever the VARCHAR entry, so this branch runs and every new
         // column starts at precision 18, scale 0.
         if (defaultDataTypeTrl.Name.ToUpper() != "DECIMAL")
         {
            cp.Precision = DEFAULT_PRECISION;
            cp.Scale = DEFAULT_SCALE;
         }

         columnList.Add(cp);
         livePropertyGridColumnProperties.SelectedObject = cp;
         RefreshGrid();
         // Focuses the last list position, which is where the new column was appended, and the
         // property grid already shows it.
         CurrentGridView.FocusedRowHandle = columnList.Count - 1;
         DoColumnChanged(cp, ColumnChangeEnum.Added);

         return cp;
      }

		/// <summary>
		/// Returns the first column whose name matches exactly (case-sensitive), or null if none
		/// does.
		/// </summary>
		public ColumnProperties GetColumn(string columnName)
		{
			ColumnProperties columnProperties = null;
			foreach (ColumnProperties column in columnList)
			{
				if (column.ColumnName.Equals(columnName))
				{
					columnProperties = column;
					break;
				}
			}
			return columnProperties;
		}

		private void AddExistingColumns()
		{
         // Only a TableTrl supplies existing columns; for any other Trl, nothing is added.
         TableTrl tbl = this.Trl as TableTrl;

         if (tbl != null)
			{
				ColumnProperties firstColumnProperties = null;
				TrlCollection columnTrls = tbl.GetColumnTrls();

				for (int i = 0; i < columnTrls.Count; i++)
				{
					var column = (ColumnTrl)columnTrls[i];
					var columnProperties = new ColumnProperties(column, m_type);

               columnProperties.Existing = true;
               // FindDataType may return null; the column then keeps that null type, and its
               // length, precision and scale are not copied.
               DataTypeTrl dataType = FindDataType(column.Datatype);
               columnProperties.OriginalColumnName = column.Name;
               columnProperties.ColumnName = column.Name;
               columnProperties.DataType = dataType;

               if (dataType != null && dataType.VariableLength)
               {
                  columnProperties.Length = column.Length;
               }

               if (dataType != null)
               {
                  if (column.Precision.HasValue)
                  {
                     columnProperties.Precision = column.Precision.Value;
                  }
               }

               if (dataType != null)
               {
                  if (column.Scale.HasValue)
                  {
                     columnProperties.Scale = column.Scale.Value;
                  }
               }

               // The database's boolean flag is stored as the 1/0 value that the grid's
               // primary-key cell and PrimaryKeyToggle use.
               columnProperties.PrimaryKey = column.PrimaryKey ? 1 : 0;
               columnList.Add(columnProperties);
               if (firstColumnProperties == null)
                  firstColumnProperties = columnProperties;
				}

				livePropertyGridColumnProperties.SelectedObject = firstColumnProperties;
				RefreshGrid();
				CurrentGridView.FocusedRowHandle = 0;

				// ColumnChanged is raised once, for the first column only. With an empty table,
				// firstColumnProperties is still null when it is raised.
				DoColumnChanged(firstColumnProperties, ColumnChangeEnum.Added);
			}
		}

      /// <summary>
      /// Strips any parameter list before matching, for example "DECIMAL(18,2)" becomes "DECIMAL".
      /// The test is &gt; 0, so a name that starts with '(' is left whole. Matching ignores case
      /// and returns null if no combo item matches.
      /// </summary>
      private DataTypeTrl FindDataType(string typeName)
      {
         string type = typeName;
         if (typeName.IndexOf('(') > 0)
         {
            type = typeName.Substring(0, typeName.IndexOf('('));
         }
         foreach (DataTypeTrl trl in repositoryComboBoxColumnDataType.Items)
         {
            if ((trl != null) && trl.Name.Equals(type, StringComparison.InvariantCultureIgnoreCase))
            {
               return trl;
            }
         }
         return null;
      }

		public void RemoveColumn(string columnName)
		{
         // A copy of the column list is taken, and each column in it is checked against the
         // name.
			ColumnProperties[] rows = columnList.ToArray();
			// Iterating the array lets the private overload take items out of columnList without
			// disturbing this loop, and every column with that name is removed.
			for (int i = 0; i < rows.Length; i++)
			{
				ColumnProperties columnProperties = rows[i];
				if (columnProperties != null)
				{
					if (columnProperties.ColumnName.Equals(columnName))
					{
						RemoveColumn(columnProperties);
					}
				}
			}
		}

		/// <summary>
		/// Listeners are told of the removal while the object is still undisposed; disposal
		/// follows, and then the grid is refreshed.
		/// </summary>
		private void RemoveColumn(ColumnProperties columnProperties)
		{
			if (columnProperties != null)
			{
				columnList.Remove(columnProperties);
				DoColumnChanged(columnProperties, ColumnChangeEnum.Removed);
				columnProperties.Dispose();
				RefreshGrid();
			}
		}

		private void RemoveColumn()
		{
         ColumnProperties cp = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;
			if (cp != null)
			{
				RemoveColumn(cp);
			}
		}

		/// <summary>
		/// Swaps the focused column with the one above it. For example, at index 3, --index gives 2
		/// and Reverse(2, 2) swaps items 2 and 3, and focus moves to row 2. The top row does not
		/// move.
		/// </summary>
		private void MoveColumnUp()
		{
         ColumnProperties cp = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;
         if (cp != null)
			{
				int index = columnList.IndexOf(cp);
				if (index > 0)
				{
					columnList.Reverse(--index, 2);
					DoColumnChanged(cp, ColumnChangeEnum.Moved);
					RefreshGrid();
					CurrentGridView.FocusedRowHandle = index;

				}
			}
		}

		/// <summary>
		/// Swaps the focused column with the one below it. For example, at index 3, Reverse(3, 2)
		/// swaps items 3 and 4 and focus goes to 4. The last row does not move.
		/// </summary>
		private void MoveColumnDown()
		{
         ColumnProperties cp = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;
         if (cp != null)
			{
				int index = columnList.IndexOf(cp);
				if (index < columnList.Count - 1)
				{
					columnList.Reverse(index, 2);
					DoColumnChanged(cp, ColumnChangeEnum.Moved);
					RefreshGrid();
					CurrentGridView.FocusedRowHandle = index + 1;
				}
			}
		}

		/// <summary>
		/// Shows the focused row in the property grid; when no data row is focused, the previous
		/// selection stays.
		/// </summary>
		private void ShowCurrentRow()
		{
         ColumnProperties cp = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;
         if (cp != null)
			{
				livePropertyGridColumnProperties.SelectedObject = cp;
			}
		}

		/// <summary>
		/// FocusedRowChanged is detached while PostEditor commits the chosen type, and the row
		/// handle is captured first. It is reattached at the end.
		/// </summary>
		private void TableColumnsControl_Close(object sender, ClosedEventArgs e)
		{
			gridView.FocusedRowChanged -= gridView_FocusedRowChanged;

			ColumnProperties columnProperties = null;
			int rowHandle = gridView.FocusedRowHandle;
			gridView.PostEditor();
			// A negative handle means no data row is focused, so no reset is done and only the
			// focus is restored.
			if (rowHandle >= 0)
			{
				columnProperties = (ColumnProperties)(gridView.GetRow(rowHandle));
			}
			if (columnProperties != null)
			{
				if (((DataTypeTrl)columnProperties.DataType).VariableLength)
				{
					if (((DataTypeTrl)columnProperties.DataType).Length.HasValue)
					{
						columnProperties.Length = ((DataTypeTrl)columnProperties.DataType).Length.Value;
					}
				}

				// Precision and scale are reset to 18 and 0 whenever the new type defines them,
				// whatever values the type itself carries.
				if (((DataTypeTrl)columnProperties.DataType).Precision.HasValue)
				{
               columnProperties.Precision = DEFAULT_PRECISION;
				}

				if (((DataTypeTrl)columnProperties.DataType).Scale.HasValue)
				{
					columnProperties.Scale = DEFAULT_SCALE;
				}
				livePropertyGridColumnProperties.SelectedObject = columnProperties;
			}
			gridView.FocusedRowHandle = rowHandle;
			gridView.FocusedRowChanged += gridView_FocusedRowChanged;
		}

		private void ColumnEdit_EditValueChanged(object sender, EventArgs e)
		{
         ColumnProperties cp = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;
         if (cp != null)
			{
				livePropertyGridColumnProperties.Refresh();
			}
		}

		/// <summary>
		/// The focused handle is saved before the property grid refresh and put back afterwards.
		/// </summary>
		private void ColumnEdit_EditValueChanged2(object sender, EventArgs e)
		{
         ColumnProperties cp = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;
         int focusedHandle = CurrentGridView.FocusedRowHandle; //a handle isnt necesssarily an index 
         if (cp != null)
			{
				livePropertyGridColumnProperties.Refresh();
            CurrentGridView.FocusedRowHandle = focusedHandle;
			}
		}

		private void ColumnEdit_EditValueChanging2(object sender, ChangingEventArgs e) 
		{
         ColumnProperties cp = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties; 
         int focusedHandle = CurrentGridView.FocusedRowHandle; //a handle isnt necesssarily an index 
			if (cp.Existing) 
			{ 
				e.Cancel = true; 
			} 
		}

		/// <summary>
		/// A value of 1 draws a 16×16 image from the shared image list at the cell's top-left
		/// corner. The text is blanked in every case, so the number itself never shows.
		/// </summary>
		void gridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
		{
			if (e.Column.FieldName == gridColumnPrimaryKey.FieldName)
			{
				if (e.CellValue != null && ((int)e.CellValue) == 1)
				{
					var r = new Rectangle(e.Bounds.X, e.Bounds.Y, 16, 16);
					e.Graphics.DrawImage(GlobalImageListManager.ImageList.Images[57], r);
				}
				e.DisplayText = string.Empty;
			}
		}

		/// <summary>
		/// Any cell edit is mirrored in the property grid, which displays the same ColumnProperties
		/// object.
		/// </summary>
		void gridView_CellValueChanged(object sender, CellValueChangedEventArgs e)
		{
			livePropertyGridColumnProperties.Refresh();
		}

		/// <summary>
		/// The Identity editor opens only for the listed integer types and NUMERIC, compared
		/// without regard to case. When the row has no type, it is not blocked.
		/// </summary>
		private void gridView_ShowingEditor(object sender, CancelEventArgs e)
		{
			if (gridView.FocusedColumn.FieldName.Equals("Identity", StringComparison.InvariantCultureIgnoreCase))
			{
				var columnProperties = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;

				var dataType = (DataTypeTrl)gridView.GetRowCellValue(gridView.FocusedRowHandle, "DataType");
				if (dataType != null)
				{
					if (!dataType.Name.In(new string[] { "BIGINT", "INTEGER", "SMALLINT", "TINYINT", "UBIGINT", "UINT", "USMALLINT", "NUMERIC" }, StringComparison.InvariantCultureIgnoreCase))
					{
						e.Cancel = true;
					}
				}
			}
		}

      /// <summary>
      /// Only a left double-click on the primary-key cell of a data row toggles the key, and never
      /// in alter mode.
      /// </summary>
      private void gridView_MouseDown(object sender, MouseEventArgs e)
      {
         if (e.Button == MouseButtons.Left && e.Clicks == 2)
         {
            //Not allowed to toggle PK for Table Alter
            if (IsAlter)
               return;

            GridHitInfo hitInfo = CurrentGridView.CalcHitInfo(new Point(e.X, e.Y));
            if (hitInfo.RowHandle >= 0)
            {
               if (hitInfo.Column != null && hitInfo.Column.FieldName == gridColumnPrimaryKey.FieldName)
               {
                  PrimaryKeyToggle();
               }
            }
         }
      }

      private void gridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
      {
         ShowCurrentRow();
      }

      private static void gridView_MasterRowGetRelationCount(object sender, MasterRowGetRelationCountEventArgs e)
      {
         e.RelationCount = -1;
      }

      #region "Button Event Methods"

      /// <summary>
      /// The button handlers pass straight through to the same methods used by the grid's mouse and
      /// keyboard paths.
      /// </summary>
      private void buttonSetPrKey_Click(object sender, EventArgs e)
      {
         PrimaryKeyToggle();
      }

      private void buttonAddColumn_Click(object sender, EventArgs e)
      {
         AddColumn();
      }

      private void buttonRemoveColumn_Click(object sender, EventArgs e)
      {
         RemoveColumn();
      }

      private void simpleButtonUp_Click(object sender, EventArgs e)
      {
         MoveColumnUp();
      }

      private void simpleButtonDown_Click(object sender, EventArgs e)
      {
         MoveColumnDown();
      }

      #endregion




		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
     protected override void Dispose(bool disposing)
      {
         // Disposes the designer's component container, which owns globalImageListManager, before
         // the base control is disposed.
         if (disposing && components != null)
         {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColumnsControl));
			this.panelGrid = new System.Windows.Forms.Panel();
			this.toadGridControlTableColumns = new Quest.Toad.Grid.ToadGridControl();
			this.simpleButtonDown = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonUp = new DevExpress.XtraEditors.SimpleButton();
			this.panelButtonsBottom = new System.Windows.Forms.Panel();
			this.buttonAddColumn = new DevExpress.XtraEditors.SimpleButton();
			this.buttonRemoveColumn = new DevExpress.XtraEditors.SimpleButton();
			this.buttonSetPrKey = new DevExpress.XtraEditors.SimpleButton();
			this.globalImageListManager = new Quest.Toad.Controls.GlobalImageListManager(this.components);
			this.panelColumnsGrid = new System.Windows.Forms.Panel();
			this.panelColumnProperties = new System.Windows.Forms.Panel();
			this.livePropertyGridColumnProperties = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
			this.collapsibleSplitter1 = new NJFLib.Controls.CollapsibleSplitter();
			this.panelGrid.SuspendLayout();
			this.panelButtonsBottom.SuspendLayout();
			this.panelColumnsGrid.SuspendLayout();
			this.panelColumnProperties.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelGrid
			// 
			this.panelGrid.Controls.Add(this.toadGridControlTableColumns);
			resources.ApplyResources(this.panelGrid, "panelGrid");
			this.helpTopicProvider.SetHelpFile(this.panelGrid, "");
			this.helpTopicProvider.SetHelpTopic(this.panelGrid, "");
			this.panelGrid.Name = "panelGrid";
			this.toolTip.SetSuperTip(this.panelGrid, null);
			// 
			// toadGridControlTableColumns
			// 
			this.toadGridControlTableColumns.AllowCardView = false;
			this.toadGridControlTableColumns.AllowCompare = false;
			this.toadGridControlTableColumns.AllowDeleteRow = true;
			this.toadGridControlTableColumns.AllowFilter = Quest.Toad.Grid.SettingOverride.Enable;
			this.toadGridControlTableColumns.AllowFooter = Quest.Toad.Grid.SettingOverride.Enable;
			this.toadGridControlTableColumns.AllowGridView = true;
			this.toadGridControlTableColumns.AllowGroup = Quest.Toad.Grid.SettingOverride.Enable;
			this.toadGridControlTableColumns.AllowInsertRow = true;
			this.toadGridControlTableColumns.AllowOpenAsChart = false;
			this.toadGridControlTableColumns.AllowOpenInPivotGrid = false;
			this.toadGridControlTableColumns.AllowOpenInReportDesigner = false;
			this.toadGridControlTableColumns.AllowOpenInTableBrowser = false;
			this.toadGridControlTableColumns.AllowPreview = false;
			this.toadGridControlTableColumns.AllowSaveToXSD = true;
			this.toadGridControlTableColumns.AllowSort = Quest.Toad.Grid.SettingOverride.Inherit;
			this.toadGridControlTableColumns.AutoBestFit = Quest.Toad.Grid.SettingOverride.Inherit;
			this.toadGridControlTableColumns.AutoPopulateColumns = true;
			this.toadGridControlTableColumns.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
			this.toadGridControlTableColumns.ColumnAutoWidth = true;
			this.toadGridControlTableColumns.ColumnHints = false;
			this.toadGridControlTableColumns.CommitButtonBatchPanel = Quest.Toad.Grid.SettingOverride.Enable;
			this.toadGridControlTableColumns.Connection = null;
			this.toadGridControlTableColumns.DataSource = null;
			this.toadGridControlTableColumns.DisposeOldSource = false;
			resources.ApplyResources(this.toadGridControlTableColumns, "toadGridControlTableColumns");
			this.toadGridControlTableColumns.Editable = true;
			this.toadGridControlTableColumns.ForceReadAll = false;
			this.toadGridControlTableColumns.ForceSingleClickEditing = false;
			this.helpTopicProvider.SetHelpFile(this.toadGridControlTableColumns, "");
			this.helpTopicProvider.SetHelpTopic(this.toadGridControlTableColumns, "");
			this.toadGridControlTableColumns.Name = "toadGridControlTableColumns";
			this.toadGridControlTableColumns.ShowBatchPanel = Quest.Toad.Grid.SettingOverride.Enable;
			this.toadGridControlTableColumns.ShowContextMenu = false;
			this.toadGridControlTableColumns.ShowLineNumbers = false;
			this.toadGridControlTableColumns.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.Enable;
			this.toadGridControlTableColumns.ShowNavigatorPanelEditButtons = false;
			this.toadGridControlTableColumns.ShowNotNullIndicator = false;
			this.toadGridControlTableColumns.ShowPreview = false;
			this.toadGridControlTableColumns.ShowRowState = false;
			this.toolTip.SetSuperTip(this.toadGridControlTableColumns, null);
			this.toadGridControlTableColumns.UseEmbeddedNavigator = false;
			// 
			// simpleButtonDown
			// 
			resources.ApplyResources(this.simpleButtonDown, "simpleButtonDown");
			this.globalImageListManager.SetGlobalImages(this.simpleButtonDown, new string[] {
            "ImageList"});
			this.helpTopicProvider.SetHelpFile(this.simpleButtonDown, "");
			this.helpTopicProvider.SetHelpTopic(this.simpleButtonDown, "");
			this.simpleButtonDown.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.simpleButtonDown.ImageIndex = 26;
			this.simpleButtonDown.Name = "simpleButtonDown";
			this.simpleButtonDown.Click += new System.EventHandler(this.simpleButtonDown_Click);
			// 
			// simpleButtonUp
			// 
			resources.ApplyResources(this.simpleButtonUp, "simpleButtonUp");
			this.globalImageListManager.SetGlobalImages(this.simpleButtonUp, new string[] {
            "ImageList"});
			this.helpTopicProvider.SetHelpFile(this.simpleButtonUp, "");
			this.helpTopicProvider.SetHelpTopic(this.simpleButtonUp, "");
			this.simpleButtonUp.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.simpleButtonUp.ImageIndex = 25;
			this.simpleButtonUp.Name = "simpleButtonUp";
			this.simpleButtonUp.Click += new System.EventHandler(this.simpleButtonUp_Click);
			// 
			// panelButtonsBottom
			// 
			this.panelButtonsBottom.Controls.Add(this.simpleButtonDown);
			this.panelButtonsBottom.Controls.Add(this.buttonAddColumn);
			this.panelButtonsBottom.Controls.Add(this.simpleButtonUp);
			this.panelButtonsBottom.Controls.Add(this.buttonRemoveColumn);
			this.panelButtonsBottom.Controls.Add(this.buttonSetPrKey);
			resources.ApplyResources(this.panelButtonsBottom, "panelButtonsBottom");
			this.helpTopicProvider.SetHelpFile(this.panelButtonsBottom, "");
			this.helpTopicProvider.SetHelpTopic(this.panelButtonsBottom, "");
			this.panelButtonsBottom.Name = "panelButtonsBottom";
			this.toolTip.SetSuperTip(this.panelButtonsBottom, null);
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
			// buttonRemoveColumn
			// 
			resources.ApplyResources(this.buttonRemoveColumn, "buttonRemoveColumn");
			this.helpTopicProvider.SetHelpFile(this.buttonRemoveColumn, "");
			this.helpTopicProvider.SetHelpTopic(this.buttonRemoveColumn, "");
			this.buttonRemoveColumn.Name = "buttonRemoveColumn";
			this.buttonRemoveColumn.TabStop = false;
			this.buttonRemoveColumn.Click += new System.EventHandler(this.buttonRemoveColumn_Click);
			// 
			// buttonSetPrKey
			// 
			resources.ApplyResources(this.buttonSetPrKey, "buttonSetPrKey");
			this.helpTopicProvider.SetHelpFile(this.buttonSetPrKey, "");
			this.helpTopicProvider.SetHelpTopic(this.buttonSetPrKey, "");
			this.buttonSetPrKey.Name = "buttonSetPrKey";
			this.buttonSetPrKey.TabStop = false;
			this.buttonSetPrKey.Click += new System.EventHandler(this.buttonSetPrKey_Click);
			// 
			// panelColumnsGrid
			// 
			this.panelColumnsGrid.Controls.Add(this.panelGrid);
			this.panelColumnsGrid.Controls.Add(this.panelButtonsBottom);
			resources.ApplyResources(this.panelColumnsGrid, "panelColumnsGrid");
			this.helpTopicProvider.SetHelpFile(this.panelColumnsGrid, "");
			this.helpTopicProvider.SetHelpTopic(this.panelColumnsGrid, "");
			this.panelColumnsGrid.Name = "panelColumnsGrid";
			this.toolTip.SetSuperTip(this.panelColumnsGrid, null);
			// 
			// panelColumnProperties
			// 
			this.panelColumnProperties.Controls.Add(this.livePropertyGridColumnProperties);
			resources.ApplyResources(this.panelColumnProperties, "panelColumnProperties");
			this.helpTopicProvider.SetHelpFile(this.panelColumnProperties, "");
			this.helpTopicProvider.SetHelpTopic(this.panelColumnProperties, "");
			this.panelColumnProperties.Name = "panelColumnProperties";
			this.toolTip.SetSuperTip(this.panelColumnProperties, null);
			// 
			// livePropertyGridColumnProperties
			// 
			resources.ApplyResources(this.livePropertyGridColumnProperties, "livePropertyGridColumnProperties");
			this.helpTopicProvider.SetHelpFile(this.livePropertyGridColumnProperties, "");
			this.helpTopicProvider.SetHelpTopic(this.livePropertyGridColumnProperties, "");
			this.livePropertyGridColumnProperties.Name = "livePropertyGridColumnProperties";
			this.livePropertyGridColumnProperties.PropertySort = System.Windows.Forms.PropertySort.Categorized;
			this.toolTip.SetSuperTip(this.livePropertyGridColumnProperties, null);
			this.livePropertyGridColumnProperties.ToolbarVisible = false;
			// 
			// collapsibleSplitter1
			// 
			this.collapsibleSplitter1.AnimationDelay = 20;
			this.collapsibleSplitter1.AnimationStep = 20;
			this.collapsibleSplitter1.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
			this.collapsibleSplitter1.ControlToHide = this.panelColumnProperties;
			resources.ApplyResources(this.collapsibleSplitter1, "collapsibleSplitter1");
			this.collapsibleSplitter1.ExpandParentForm = false;
			this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter1, "");
			this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter1, "");
			this.collapsibleSplitter1.HotColor = System.Drawing.Color.Lavender;
			this.collapsibleSplitter1.Name = "collapsibleSplitter1";
			this.toolTip.SetSuperTip(this.collapsibleSplitter1, null);
			this.collapsibleSplitter1.TabStop = false;
			this.collapsibleSplitter1.UseAnimations = false;
			this.collapsibleSplitter1.VisualStyle = NJFLib.Controls.VisualStyles.XP;
			// 
			// ColumnsControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panelColumnsGrid);
			this.Controls.Add(this.collapsibleSplitter1);
			this.Controls.Add(this.panelColumnProperties);
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "TableColumnsControl";
			this.toolTip.SetSuperTip(this, null);
			this.panelGrid.ResumeLayout(false);
			this.panelButtonsBottom.ResumeLayout(false);
			this.panelColumnsGrid.ResumeLayout(false);
			this.panelColumnProperties.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
