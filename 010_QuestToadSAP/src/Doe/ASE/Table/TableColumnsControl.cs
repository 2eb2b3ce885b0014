/*
 * Edits the column list of a table in a DevExpress grid, with a property grid beside it that shows
 * the focused column. Assigning Trl fills the data-type dropdown first. It then either loads the
 * table's existing columns (alter or create-like mode) or adds one default column. In alter mode
 * it also keeps cloned snapshots in OriginalColumns. The grid is bound directly to the columnList
 * instance, so every add, remove or move changes that list and then calls RefreshGrid. Each of
 * these changes raises ColumnChanged. IsAlter, IsCreateLike and OptionsTabProperties should be set
 * before Trl, because the Trl setter reads all three.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Microsoft.Win32;
using NJFLib.Controls;
using Quest.Common.Util.Extensions;
using Quest.Toad;
using Quest.Toad.Controls;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Grid;
using Quest.Toad.SAP.Settings;
using Quest.Toad.SAP.Trl.ASE.Column;
using Quest.Toad.SAP.Trl.ASE.Database;
using Quest.Toad.SAP.Trl.ASE.Datatype;
using Quest.Toad.SAP.Trl.ASE.EncryptionKey;
using Quest.Toad.SAP.Trl.ASE.Table;
using Quest.Toad.SAP.Trl.ASE.UDDT;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.ASE.Table
{
	/// <summary>
	/// Control for column management
	/// </summary>
	public sealed class TableColumnsControl : BaseUserControl
	{
		/// <summary>
		/// In alter mode, loaded columns are marked Existing, which blocks their Identity edits.
		/// Double-clicking the key cell also stops toggling the primary key.
		/// </summary>
		private bool isAlter;
		private bool isCreateLike;
		private ITrl trl;
		private OptionProperties optionsTabProperties;
		/// <summary>
		/// The same list instance is the grid's DataSource, so code edits it in place and then
		/// refreshes the grid rather than replacing it.
		/// </summary>
		private readonly List<ColumnProperties> columnList;
		/// <summary>
		/// Holds the column definitions built in the constructor. The main view picks them up
		/// through SynchronizeData after each rebinding.
		/// </summary>
		private readonly GridView baseView;
		private readonly GridView gridView;
		private readonly GridColumn gridColumnPrimaryKey;
		private readonly GridColumn gridColumnColumnName;
		private readonly GridColumn gridColumnColumnType;
		private readonly GridColumn gridColumnNotNull;
		private readonly GridColumn gridColumnIdentity;
		private readonly GridColumn gridColumnCompressed;
		private readonly RepositoryItemComboBox repositoryComboBoxColumnDataType;
		/// <summary>
		/// Set only when a listed type's name equals the configured default type name; otherwise it
		/// keeps its previous value or null. The instance is shared by every new column and by the
		/// dropdown.
		/// </summary>
		private DataTypeTrl defaultDataTypeTrl;
		/// <summary>
		/// Used for new columns, and again whenever a column's type is changed to one that has a
		/// precision.
		/// </summary>
		private const int DEFAULT_PRECISION = 18;
		private const int DEFAULT_SCALE = 0;
		private IContainer components;
		private Panel panelGrid;
		private Panel panelButtonsBottom;
		private SimpleButton simpleButtonDown;
		private SimpleButton simpleButtonUp;
		private ToadGridControl toadGridControlTableColumns;
		private SimpleButton buttonAddColumn;
		private SimpleButton buttonRemoveColumn;
		private SimpleButton buttonSetPrKey;
		private GlobalImageListManager globalImageListManager;
		private Panel panelColumnsGrid;
		private Panel panelColumnProperties;
		private CollapsibleSplitter collapsibleSplitter1;
		private LivePropertyGrid livePropertyGridColumnProperties;
		/// <summary>
		/// Filled only in alter mode, with clones. Later edits to the live columns therefore leave
		/// these snapshots unchanged.
		/// </summary>
		private readonly List<ColumnProperties> _originalColumnList = new List<ColumnProperties>();


		/// <summary>
		/// Initializes a new instance of the <see cref="TableColumnsControl"/> class.
		/// </summary>
		public TableColumnsControl()
		{
			// Creates the components container, which must exist before the repository items below
			// are added to it for disposal.
			InitializeComponent();

			repositoryComboBoxColumnDataType = new RepositoryItemComboBox();
			components.Add(repositoryComboBoxColumnDataType);
			repositoryComboBoxColumnDataType.Name = "repositoryComboBoxColumnDataType";
			repositoryComboBoxColumnDataType.ImmediatePopup = true;
			// The user can only pick a listed type, so typed text can never become the DataType
			// value.
			repositoryComboBoxColumnDataType.TextEditStyle = TextEditStyles.DisableTextEditor;

			// CurrentGridView is not available in designer mode. Let's grab it from the GridView
			gridView = (GridView) toadGridControlTableColumns.GridControl.MainView;
			// A separate view used only to define columns; it is copied onto the main view and
			// disposed with components.
			baseView = new GridView();
			gridView.SynchronizeData(baseView);
			components.Add(baseView);
			// Define columns in designed visible order
			baseView.Columns.AddRange(new[]
			                          {
				                          new GridColumn(),
                                          new GridColumn(),
                                          new GridColumn(),
                                          new GridColumn(),
										  new GridColumn(),
										  new GridColumn()
			                          });
			// Columns are read back by position, so the indexes follow the order in the array
			// above.
			gridColumnPrimaryKey = baseView.Columns[0];
			gridColumnPrimaryKey.FieldName = @"PrimaryKey";
			// No caption or text is shown; gridView_CustomDrawCell draws an image for key columns
			// instead.
			gridColumnPrimaryKey.Caption = "";
			SetColumnOptions(gridColumnPrimaryKey);
			gridColumnPrimaryKey.VisibleIndex = 0;
			gridColumnPrimaryKey.OptionsColumn.AllowSize = false;
			// Not editable in place; the key is toggled only by double-click, the Set primary key
			// button or PrimaryKeyToggle.
			gridColumnPrimaryKey.OptionsColumn.AllowEdit = false;
			gridColumnPrimaryKey.OptionsColumn.FixedWidth = true;
			gridColumnPrimaryKey.Width = 20;

			gridColumnColumnName = baseView.Columns[1];
			gridColumnColumnName.FieldName = @"ColumnName";
			gridColumnColumnName.Caption = Global.GetString("Column Name");
			SetColumnOptions(gridColumnColumnName);
			RepositoryItemTextEdit repositoryItemTextEdit = new RepositoryItemTextEdit();
			components.Add(repositoryItemTextEdit);
			gridColumnColumnName.ColumnEdit = repositoryItemTextEdit;
			gridColumnColumnName.VisibleIndex = 1;

			gridColumnColumnType = baseView.Columns[2];
			gridColumnColumnType.FieldName = @"DataType";
			gridColumnColumnType.Caption = Global.GetString("Type");
			SetColumnOptions(gridColumnColumnType);
			gridColumnColumnType.ColumnEdit = repositoryComboBoxColumnDataType;

			((RepositoryItemComboBox) gridColumnColumnType.ColumnEdit).Closed += TableColumnsControl_Close;
			gridColumnColumnType.VisibleIndex = 2;

			gridColumnNotNull = baseView.Columns[3];
			gridColumnNotNull.FieldName = @"NotNull";
			gridColumnNotNull.Caption = Global.GetString("Not Null");
			gridColumnNotNull.ColumnEdit = new RepositoryItemCheckEdit();
			components.Add(gridColumnNotNull.ColumnEdit);
			// NotNull, Identity and Compressed each have their own value-changed handler, which
			// updates the bound ColumnProperties itself.
			gridColumnNotNull.ColumnEdit.EditValueChanged += ColumnEdit_EditValueChanged;
			SetColumnOptions(gridColumnNotNull);
			gridColumnNotNull.OptionsColumn.FixedWidth = true;
			gridColumnNotNull.Width = 60;
			gridColumnNotNull.VisibleIndex = 3;

			gridColumnIdentity = baseView.Columns[4];
			gridColumnIdentity.FieldName = @"Identity";
			gridColumnIdentity.Caption = Global.GetString("Identity");
			gridColumnIdentity.ColumnEdit = new RepositoryItemCheckEdit();
			components.Add(gridColumnIdentity.ColumnEdit);
			gridColumnIdentity.ColumnEdit.EditValueChanged += ColumnEdit_EditValueChanged2;
			// The changing event lets existing columns refuse an Identity change before it is
			// applied.
			gridColumnIdentity.ColumnEdit.EditValueChanging += ColumnEdit_EditValueChanging2;
			SetColumnOptions(gridColumnIdentity);
			gridColumnIdentity.OptionsColumn.FixedWidth = true;
			gridColumnIdentity.Width = 60;
			gridColumnIdentity.VisibleIndex = 4;

			gridColumnCompressed = baseView.Columns[5];
			gridColumnCompressed.FieldName = @"Compressed";
			gridColumnCompressed.Caption = Global.GetString("Compressed");
			gridColumnCompressed.ColumnEdit = new RepositoryItemCheckEdit();
			components.Add(gridColumnCompressed.ColumnEdit);
			gridColumnCompressed.ColumnEdit.EditValueChanged += ColumnCompressed_EditValueChanged;
			SetColumnOptions(gridColumnCompressed);
			gridColumnCompressed.OptionsColumn.FixedWidth = true;
			gridColumnCompressed.Width = 60;
			gridColumnCompressed.VisibleIndex = 5;

			columnList = new List<ColumnProperties>();
			// Binds the list before InitGridView, which configures the view that the binding
			// produced.
			toadGridControlTableColumns.DataSource = columnList;
			InitGridView(toadGridControlTableColumns);
			// Synchronized again after InitGridView so the main view ends up with baseView's six
			// columns.
			gridView.SynchronizeData(baseView);

			gridView.FocusedRowChanged += gridView_FocusedRowChanged;
			gridView.CustomDrawCell += gridView_CustomDrawCell;
			gridView.CellValueChanged += gridView_CellValueChanged;
			gridView.MouseDown += gridView_MouseDown;
			// The handler sets the relation count to -1 for every row.
			gridView.MasterRowGetRelationCount += gridView_MasterRowGetRelationCount;
			gridView.ShowingEditor += gridView_ShowingEditor;
		}

		/// <summary>
		/// Gets or sets the TRL to which this <see cref="TableColumnsControl"/> is bound.
		/// </summary>
		/// <value>The TRL to which this <see cref="TableColumnsControl"/> is bound.</value>
		public ITrl Trl
		{
			get
			{
				return trl;
			}

			set
			{
				// A null assignment is ignored, leaving the previous TRL and columns in place.
				if (value != null)
				{
					trl = value;
					// Must run first: AddExistingColumns matches types against the dropdown items,
					// and AddColumn uses the default type found here.
					ReloadDataTypeEditor(trl);

					if (isCreateLike || isAlter)
					{
						// Both alter and create-like load the table's columns; only alter marks
						// them Existing and snapshots them.
						AddExistingColumns();

						if (isAlter)
						{
							// Cleared so that the snapshot holds only clones of the columns
							// present after this load.
							_originalColumnList.Clear();
							foreach (ColumnProperties property in columnList)
							{
								_originalColumnList.Add((ColumnProperties)property.Clone());
							}


						}
					}
					else
					{
						// A new table starts with one column named Column_1, of the default type.
						AddColumn();
					}

					livePropertyGridColumnProperties.ToolbarVisible = false;
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="TableColumnsControl"/> is alter.
		/// </summary>
		/// <value><c>true</c> if alter; otherwise, <c>false</c>.</value>
		public bool IsAlter
		{
			get
			{
				return isAlter;
			}

			set
			{
				isAlter = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is create like.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is create like; otherwise, <c>false</c>.
		/// </value>
		public bool IsCreateLike
		{
			get
			{
				return isCreateLike;
			}
			set
			{
				isCreateLike = value;
			}
		}


		/// <summary>
		/// Gets or sets the options properties.
		/// </summary>
		/// <value>The options properties.</value>
		public OptionProperties OptionsTabProperties
		{
			get
			{
				return optionsTabProperties;
			}

			set
			{
				// Detaches from the previous options object so its updates no longer toggle this
				// grid's Compressed column.
				if (optionsTabProperties != null)
				{
					optionsTabProperties.PropertiesUpdated -= optionsTabProperties_PropertiesUpdated;
				}

				value.PropertiesUpdated += optionsTabProperties_PropertiesUpdated;

				optionsTabProperties = value;

				// The Compressed column is visible only while table compression is not None. Both
				// the main view's column and the baseView column are set, because they are
				// separate objects.
				gridView.Columns["Compressed"].Visible = gridColumnCompressed.Visible = optionsTabProperties.TableCompression != TableCompressionEnum.None ? true : false;
			}
		}

		/// <summary>
		/// Gets a list containing the columns inside this <see cref="TableColumnsControl"/>.
		/// </summary>
		/// <value>The columns collection as a list.</value>
		public List<ColumnProperties> Columns
		{
			get
			{
				// Returns the live bound list. A caller that changes it must call RefreshGrid for
				// the grid to show the change.
				return columnList;
			}
		}

		/// <summary>
		/// Gets a list containing the columns inside this <see cref="TableColumnsControl"/> and their
		/// original names.
		/// </summary>
		/// <value>The columns collection as a list.</value>
		public List<ColumnProperties> OriginalColumns
		{
			get
			{
				return _originalColumnList;
			}
		}


		#region Events

		/// <summary>
		/// Key for this event in the control's Events list, which stores handlers instead of a
		/// delegate field.
		/// </summary>
		private static readonly object columnChangedEvent = new object();

		/// <summary>
		/// Called when a <see cref="ColumnProperties"/> is changed in the <see cref="TableColumnsControl"/>.
		/// </summary>
		public event EventHandler<ColumnChangedEventArgs> ColumnChanged
		{
			add { Events.AddHandler(columnChangedEvent, value); }
			remove { Events.RemoveHandler(columnChangedEvent, value); }
		}

		private void DoColumnChanged(ColumnProperties columnProperties, ColumnChangeEnum columnChangeEnum)
		{
			// Null when no handler is attached, in which case nothing is raised.
			EventHandler<ColumnChangedEventArgs> handler = (EventHandler<ColumnChangedEventArgs>)Events[columnChangedEvent];
			if (handler != null)
			{
				handler(this, new ColumnChangedEventArgs(columnProperties, columnChangeEnum));
			}
		}

		#endregion

		// CurrentGridView is not available in designer mode. Let's overrider it here
		private GridView CurrentGridView
		{
			get
			{
				// Read from the grid on each access rather than cached.
				return (GridView)toadGridControlTableColumns.GridControl.MainView;
			}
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

		private void ReloadDataTypeEditor(ITrl tableTrl)
		{
			// Compared with == below, so the match is exact and case-sensitive.
			string defaultColumndDatatype = SybaseSettings.Instance.DefaultColumnDataType;

			// Cleared so that reloading after a new TRL assignment does not duplicate the items.
			repositoryComboBoxColumnDataType.Items.Clear();

			var schema = tableTrl.Parser.Schema;
			var connectoin = tableTrl.Connection;
			DataTypeListTrl dataTypeListTrl = new DataTypeListTrl(schema, connectoin);
			foreach (DataTypeTrl trl in dataTypeListTrl.GetTrls())
			{
				if ((trl.Name) == defaultColumndDatatype)
				{
					defaultDataTypeTrl = trl;
					if (defaultDataTypeTrl.VariableLength)
					{
						// Uses the configured length when it is positive, otherwise 20. A setting
						// of 0 gives 20. The shared type object itself is changed.
						defaultDataTypeTrl.Length = SybaseSettings.Instance.DefaultColumnLength > 0 ? SybaseSettings.Instance.DefaultColumnLength : 20;
					}
				}

				// Every type is listed, including the default.
				repositoryComboBoxColumnDataType.Items.Add(trl);
			}
		}

		/// <summary>
		/// Reapplies the grid options. RefreshGrid calls it again after rebinding, because a fresh
		/// binding resets the view.
		/// </summary>
		private static void InitGridView(object toadGridControl)
		{
			ToadGridControl toadGrid = (ToadGridControl)toadGridControl;
			GridView gridView = (GridView)toadGrid.GridControl.MainView;
			toadGrid.AllowGroup = SettingOverride.Enable;
			toadGrid.AllowCardView = false;
			toadGrid.ShowNavigatorPanel = SettingOverride.Enable;
			toadGrid.AllowSort = SettingOverride.Enable;
			gridView.OptionsMenu.EnableColumnMenu = false;
			gridView.OptionsMenu.EnableFooterMenu = false;
			gridView.OptionsMenu.EnableGroupPanelMenu = false;
			gridView.OptionsBehavior.AutoSelectAllInEditor = true;
			gridView.FocusRectStyle = DrawFocusRectStyle.None;
			gridView.OptionsView.ShowHorizontalLines = DefaultBoolean.True;
			gridView.OptionsView.ShowVerticalLines = DefaultBoolean.True;
			gridView.OptionsView.ShowFooter = false;
			gridView.OptionsCustomization.AllowFilter = false;
			gridView.OptionsSelection.MultiSelect = false;
			gridView.OptionsNavigation.UseTabKey = true;
			gridView.OptionsCustomization.AllowColumnMoving = false;
			gridView.OptionsCustomization.AllowColumnResizing = true;
		}

		/// <summary>
		/// Refreshes the columns grid view.
		/// </summary>
		public void RefreshGrid()
		{
			// workaround for crappy xtra grid behaviour
			// this ensures the new column is edited in the cell editor.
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
			ColumnProperties columnProperties = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;
			if (columnProperties != null)
			{
				// Flips between 0 and 1; any value other than 0 becomes 0.
				columnProperties.PrimaryKey = columnProperties.PrimaryKey == 0 ? 1 : 0;
				if (columnProperties.PrimaryKey == 1)
				{
					// A key column is forced to NotNull. Removing the key leaves NotNull as it is,
					// and gridView_ShowingEditor locks NotNull while the key is set.
					columnProperties.NotNull = true;
				}
				RefreshGrid();
			}
		}

		private string NewColumnName()
		{
			// Finds the smallest n for which "Column_n" is unused, rescanning the whole list after
			// each hit. With Column_1 and Column_3 present, 1 is taken, 2 is free, so the result
			// is "Column_2". Names are compared exactly.
			int columnId = 1;

			bool found = true;
			while (found)
			{
				found = false;
				foreach (ColumnProperties column in columnList)
				{
					if (column.ColumnName == string.Format("Column_{0}", columnId))
					{
						columnId++;
						found = true;
						break;
					}
				}
			}

			return string.Format("Column_{0}", columnId);
		}


		/// <summary>
		/// Adds a new column.
		/// </summary>
		/// <returns>
		/// The <see cref="ColumnProperties">column</see> that has been added.
		/// </returns>
		public ColumnProperties AddColumn()
		{
			// Built from the table TRL, unlike loaded columns, which are built from their column
			// TRLs.
			ColumnProperties columnProperties = new ColumnProperties(trl);

			columnProperties.ColumnName = NewColumnName();
			columnProperties.DataType = defaultDataTypeTrl;
			if (((DataTypeTrl)columnProperties.DataType).VariableLength)
			{
				// default lengths for variable-length types
				columnProperties.Length = ((DataTypeTrl)columnProperties.DataType).Length;
			}

			// Precision and scale are set whatever the type, so they are ready if the user
			// switches to a numeric type.
			columnProperties.Precision = DEFAULT_PRECISION;
			columnProperties.Scale = DEFAULT_SCALE;

			// ParentForm is null until the control is hosted; the user-defined type check is then
			// skipped.
			if (ParentForm != null)
			{
				string owner = (ParentForm as TableEditForm).TableOwner;

				{
					UserDefinedDatatypeListTrl udDatatypeListTrl = new UserDefinedDatatypeListTrl(this.Trl.Parser.Schema, this.Trl.Connection);
					// If the default type's name matches a user-defined type, the column is
					// flagged as one, with that type's base type stored.
					ITrl targetUdDatatypeTrl = udDatatypeListTrl.GetTrls().Find(param => param.Name == columnProperties.DataType.Name);
					if (targetUdDatatypeTrl != null)
					{
						columnProperties.IsUserDefindedtype = true;
						columnProperties.UserDefindedDatatype = (targetUdDatatypeTrl as UserDefinedDatatypeTrl).BaseType;
					}
				}
			}

			columnProperties.OptionsTabProperties = OptionsTabProperties;
			// New columns start compressed, with the default LOB compression level.
			columnProperties.Compressed = true;
			columnProperties.LobCompLvl = LOBCompressionColumnEnum.Default;
			columnList.Add(columnProperties);



			livePropertyGridColumnProperties.SelectedObject = columnProperties;
			// The grid is refreshed before the focus moves, so the new last row exists when it is
			// focused. Its name cell then opens with the text selected.
			RefreshGrid();
			CurrentGridView.FocusedRowHandle = columnList.Count - 1;
			SelectColumnNameText();
			// Raised after the grid is updated, so handlers see the new row in place.
			DoColumnChanged(columnProperties, ColumnChangeEnum.Added);

			return columnProperties;
		}

		private void SelectColumnNameText()
		{
			// Focuses the name cell of the focused row and opens its editor. SelectAll runs only
			// if an editor actually opened.
			CurrentGridView.FocusedColumn = CurrentGridView.Columns[gridColumnColumnName.FieldName];
			CurrentGridView.ShowEditor();
			if (CurrentGridView.ActiveEditor != null)
			{
				CurrentGridView.ActiveEditor.SelectAll();
			}
		}

		/// <summary>
		/// Searches for a column based on the column name.
		/// </summary>
		/// <param name="columnName">Name of the column we're looking for.</param>
		/// <returns>Null if no such column checked.</returns>
		public ColumnProperties GetColumn(string columnName)
		{
			ColumnProperties propertiesResultset = null;

			//search for the desired column
			foreach (ColumnProperties property in columnList)
			{
				// Exact, case-sensitive match. The first match is returned, and null if none
				// matches.
				if (property.ColumnName.Equals(columnName))
				{
					propertiesResultset = property;
					break;
				}
			}

			return propertiesResultset;
		}

		private void AddExistingColumns()
		{
			// If the TRL is not a TableTrl, nothing is loaded and no event is raised.
			TableTrl tableTrl = Trl as TableTrl;
			DatabaseListTrl databaseTrl = new DatabaseListTrl(trl.Connection);

			if (tableTrl != null)
			{
				ColumnProperties focusProperties = null;

				TrlCollection columnTrls = tableTrl.GetColumnTrls();


				for (int i = 0; i < columnTrls.Count; i++)
				{
					ColumnTrl columnTrl = (ColumnTrl)columnTrls[i];
					ColumnProperties columnProperties = new ColumnProperties(columnTrl);
					// Only in alter mode are loaded columns marked Existing; create-like copies
					// become new columns.
					columnProperties.Existing = IsAlter;

					// A null result means the type isn't in the dropdown; length, precision and
					// scale are then left unset below.
					DataTypeTrl dataTypeTrl = FindDataType(columnTrl.Datatype);


					// ColumnName may be edited later, while OriginalColumnName keeps the name as
					// loaded.
					columnProperties.OriginalColumnName = columnTrl.Name;
					columnProperties.ColumnName = columnTrl.Name;
					columnProperties.DataType = dataTypeTrl;
					columnProperties.NotNull = !columnTrl.AllowNulls;
					columnProperties.Identity = columnTrl.Identity;
					columnProperties.EncryptColumn = columnTrl.IsEncryptedOrCompressed;
					columnProperties.IsUserDefindedtype = columnTrl.IsUserDefindedtype;
					columnProperties.UserDefindedDatatype = columnTrl.UserDefindedDatatype;

					if (columnTrl.IsEncryptedOrCompressed)
					{
						// With no encryption database named, the current schema's database is
						// used. The key is then built directly from the column's key name and
						// EKUser.
						if (string.IsNullOrEmpty(columnTrl.EncryptDB))
						{
							columnProperties.EncryptionDatabase = databaseTrl.GetTrls().Find(db => (db.Name) == this.Trl.Parser.Schema);

							if (columnTrl.EncryptionKey != null)
							{
								columnProperties.EncryptionKey = new EncryptionKeyTrl(this.Trl.Parser.Schema, columnTrl.EncryptionKey.ToString(), columnTrl.EKUser.ToString(), null, this.Trl.Connection);
							}
						}
						else
						{
							columnProperties.EncryptionDatabase = databaseTrl.GetTrls().Find(db => (db.Name) == columnTrl.EncryptDB);

							EncryptionKeyListTrl eKeyTrl = new EncryptionKeyListTrl(columnTrl.EncryptDB, trl.Connection);
							// Otherwise the key is looked up in the named database, matching both
							// the name and Parser.Extra[0] against EKUser. It is null if nothing
							// matches.
							columnProperties.EncryptionKey = eKeyTrl.GetTrls().Find(key => key.Name == columnTrl.EncryptionKey && key.Parser.Extra[0] == columnTrl.EKUser);
						}
					}

					// A null or DBNull default leaves DefaultValue unset; any other value is cast
					// to string.
					if (columnTrl.DefaultValue != null && columnTrl.DefaultValue != DBNull.Value)
					{
						columnProperties.DefaultValue = (string)columnTrl.DefaultValue;
					}

					if (dataTypeTrl != null && dataTypeTrl.VariableLength)
					{
						columnProperties.Length = columnTrl.Length;
					}

					if (dataTypeTrl != null)
					{
						if (columnTrl.Precision.HasValue)
						{
							columnProperties.Precision = columnTrl.Precision.Value;
						}
					}

					if (dataTypeTrl != null)
					{
						if (columnTrl.Scale.HasValue)
						{
							columnProperties.Scale = columnTrl.Scale.Value;
						}
					}

					// The column's bool key flag is stored as the 0/1 int that the grid cell and
					// PrimaryKeyToggle use.
					columnProperties.PrimaryKey = columnTrl.PrimaryKey ? 1 : 0;
					columnProperties.Compressed = columnTrl.Compressed;
					columnProperties.LobCompLvl = columnTrl.LobCompressionLevel;
					columnProperties.OptionsTabProperties = OptionsTabProperties;
					columnList.Add(columnProperties);
					// The first loaded column becomes the one shown and focused.
					if (focusProperties == null)
					{
						focusProperties = columnProperties;
					}
				}

				livePropertyGridColumnProperties.SelectedObject = focusProperties;
				RefreshGrid();
				CurrentGridView.FocusedRowHandle = 0;
				// One Added event covers the whole load, carrying the first column.
				DoColumnChanged(focusProperties, ColumnChangeEnum.Added);
			}
		}

		private DataTypeTrl FindDataType(string typeName)
		{
			string name = typeName;
			// Drops any parenthesized part, so "varchar(30)" becomes "varchar". A '(' at position
			// 0 leaves the name whole.
			if (typeName.IndexOf('(') > 0)
			{
				name = typeName.Substring(0, typeName.IndexOf('('));
			}

			foreach (DataTypeTrl dataTypeTrl in repositoryComboBoxColumnDataType.Items)
			{
				// The name comparison ignores case. The method returns null when no dropdown item
				// matches.
				if (dataTypeTrl != null && dataTypeTrl.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase))
				{
					return dataTypeTrl;
				}
			}

			return null;
		}


		/// <summary>
		/// Deletes the specified column.
		/// </summary>
		/// <param name="columnName">Name of the column we're going to delete.</param>
		public void RemoveColumn(string columnName)
		{
			// Selects every row so that GetSelectedRows yields the handles to scan. Each row whose
			// name matches exactly is then removed.
			CurrentGridView.SelectAll();
			int[] handles = CurrentGridView.GetSelectedRows();

			for (int i = 0; i < handles.Length; i++)
			{
				ColumnProperties columnProperties = CurrentGridView.GetRow(handles[i]) as ColumnProperties;
				if (columnProperties != null && columnProperties.ColumnName.Equals(columnName))
				{
					RemoveColumn(columnProperties);
				}
			}
		}

		private void RemoveColumn(ColumnProperties columnProperties)
		{
			if (columnProperties != null)
			{
				// The event fires after the row leaves the list but before Dispose, so handlers
				// still get a usable object.
				columnList.Remove(columnProperties);
				DoColumnChanged(columnProperties, ColumnChangeEnum.Removed);
				columnProperties.Dispose();
				RefreshGrid();
			}
		}

		private void RemoveColumn()
		{
			ColumnProperties columnProperties = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;
			if (columnProperties != null)
			{
				RemoveColumn(columnProperties);
			}
		}

		private void MoveColumnUp()
		{
			ColumnProperties columnProperties = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;
			if (columnProperties != null)
			{
				int index = columnList.IndexOf(columnProperties);
				if (index > 0)
				{
					index--;
					// Reverse over two items swaps neighbours. With [A,B,C] and B focused, index
					// becomes 0, the list becomes [B,A,C], and row 0 is focused.
					columnList.Reverse(index, 2);
					DoColumnChanged(columnProperties, ColumnChangeEnum.Moved);
					RefreshGrid();
					CurrentGridView.FocusedRowHandle = index;
				}
			}
		}

		private void MoveColumnDown()
		{
			ColumnProperties columnProperties = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;
			if (columnProperties != null)
			{
				int index = columnList.IndexOf(columnProperties);
				if (index < columnList.Count - 1)
				{
					// With [A,B,C] and B at index 1, Reverse(1,2) gives [A,C,B], and focus moves
					// to row 2. The last row cannot move down.
					columnList.Reverse(index, 2);
					DoColumnChanged(columnProperties, ColumnChangeEnum.Moved);
					RefreshGrid();
					CurrentGridView.FocusedRowHandle = index + 1;
				}
			}
		}

		private void ShowCurrentRow()
		{
			ColumnProperties columnProperties = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;
			if (columnProperties != null)
			{
				livePropertyGridColumnProperties.SelectedObject = columnProperties;
			}
		}

		private void TableColumnsControl_Close(object sender, ClosedEventArgs e)
		{
			// Captured first, because refreshing can move the focus. It is restored at the end
			// whether or not the type changed.
			int handle = gridView.FocusedRowHandle;
			if (handle >= 0)
			{
				ColumnProperties col = (ColumnProperties)gridView.GetRow(handle);

				if (col != null)
				{
					ComboBoxEdit ctrl = sender as ComboBoxEdit;

					// Work is done only when the picked item differs from the column's current
					// type object.
					if ((ctrl != null) && (ctrl.SelectedItem != col.DataType))
					{
						// Detached so that refreshing does not re-point the property grid
						// mid-update; it is reattached once the column is settled.
						gridView.FocusedRowChanged -= gridView_FocusedRowChanged;
						// Writes the picked type into col.DataType, so the checks below read the
						// new type.
						gridView.PostEditor();

						if (((DataTypeTrl)col.DataType).VariableLength)
						{
							col.Length = ((DataTypeTrl)col.DataType).Length;
						}

						if (((DataTypeTrl)col.DataType).Precision.HasValue)
						{
							col.Precision = DEFAULT_PRECISION;
						}

						if (((DataTypeTrl)col.DataType).Scale.HasValue)
						{
							col.Scale = DEFAULT_SCALE;
						}

						// A type that cannot be an identity clears the flag.
						if (!((DataTypeTrl)col.DataType).CanSetIdentity)
						{
							col.Identity = false;
						}

						if (ParentForm != null)
						{
							string owner = (ParentForm as TableEditForm).TableOwner;

							{
								UserDefinedDatatypeListTrl udDatatypeListTrl = new UserDefinedDatatypeListTrl(this.Trl.Parser.Schema, this.Trl.Connection);
								ITrl targetUdDatatypeTrl = udDatatypeListTrl.GetTrls().Find(param => param.Name == col.DataType.Name);
								if (targetUdDatatypeTrl != null)
								{
									col.IsUserDefindedtype = true;
									col.UserDefindedDatatype = (targetUdDatatypeTrl as UserDefinedDatatypeTrl).BaseType;
								}
								else
								{
									// Choosing a built-in type clears any earlier user-defined
									// flags.
									col.IsUserDefindedtype = false;
									col.UserDefindedDatatype = string.Empty;
								}
							}
						}
						RefreshGrid();

						livePropertyGridColumnProperties.SelectedObject = col;

						gridView.FocusedRowChanged += gridView_FocusedRowChanged;
					}
				}
			}

			gridView.FocusedRowHandle = handle;
		}

		private void ColumnEdit_EditValueChanged(object sender, EventArgs e)
		{
			ColumnProperties columnProperties = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;
			if (columnProperties != null)
			{
				// Flips the stored flag instead of reading the editor's value, then redraws the
				// property grid.
				columnProperties.NotNull = !columnProperties.NotNull;
				livePropertyGridColumnProperties.Refresh();
			}
		}

		private void ColumnEdit_EditValueChanged2(object sender, EventArgs e)
		{
			ColumnProperties columnProperties = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;
			int handle = CurrentGridView.FocusedRowHandle;

			if (columnProperties != null)
			{
				// Turning Identity on also forces NotNull. The grid is refreshed so the NotNull
				// checkbox shows it, and the focused row is then restored.
				columnProperties.Identity = !columnProperties.Identity;

				if (columnProperties.Identity && !columnProperties.NotNull)
				{
					columnProperties.NotNull = true;

					toadGridControlTableColumns.Refresh();
					toadGridControlTableColumns.GridControl.MainView.RefreshData();
				}

				livePropertyGridColumnProperties.Refresh();
				CurrentGridView.FocusedRowHandle = handle;
			}
		}

		private void ColumnCompressed_EditValueChanged(object sender, EventArgs e)
		{
			ColumnProperties columnProperties = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;

			if (columnProperties != null)
			{
				// Null means compression does not apply and stays null; true and false are
				// flipped.
				columnProperties.Compressed = columnProperties.Compressed == null ? null : !columnProperties.Compressed;

				livePropertyGridColumnProperties.Refresh();
			}
		}

		private void ColumnEdit_EditValueChanging2(object sender, ChangingEventArgs e)
		{
			ColumnProperties columnProperties = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;
			int handle = CurrentGridView.FocusedRowHandle;

			if (columnProperties.Existing)
			{
				// A column loaded in alter mode keeps its Identity setting.
				e.Cancel = true;
			}
		}

		private void gridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
		{
			if (e.Column.FieldName == gridColumnPrimaryKey.FieldName)
			{
				// A key cell (value 1) gets its background filled and the image drawn. Handled
				// stops the default drawing.
				if (e.CellValue != null && (int)e.CellValue == 1)
				{
					Rectangle r = new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height);
					e.Graphics.FillRectangle(e.Cache.GetSolidBrush(e.Appearance.BackColor), r);
					e.Graphics.DrawRectangle(e.Cache.GetPen(e.Appearance.BackColor), r);
					e.Graphics.DrawImage(GlobalImageListManager.ImageList.Images[57], r);
					e.Handled = true;
				}
				// Clearing the text for every key cell means the 0/1 number is never shown.
				e.DisplayText = string.Empty;
			}
		}

		private void gridView_CellValueChanged(object sender, CellValueChangedEventArgs e)
		{
			// Refreshes the property grid, then reports the focused row as Modified.
			livePropertyGridColumnProperties.Refresh();

			ColumnProperties columnProperties = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;
			if (columnProperties != null)
			{
				DoColumnChanged(columnProperties, ColumnChangeEnum.Modified);
			}
		}

		private void gridView_ShowingEditor(object sender, CancelEventArgs e)
		{
			ColumnProperties columnProperties = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;

			if (columnProperties != null)
			{
				// Rows with these two names cannot be edited in any cell.
				if ((columnProperties.ColumnName == "SYB_IDENTITY_COL") || (columnProperties.ColumnName == "CIS_IDENTITY_COL"))
				{
					e.Cancel = true;
					return;
				}

				// Identity can be edited only for the listed integer and numeric types, or for a
				// user-defined type whose base type is one of them. "varchar" is blocked; a
				// user-defined type based on "int" is allowed.
				if (gridView.FocusedColumn.FieldName.Equals("Identity", StringComparison.InvariantCultureIgnoreCase))
				{
					var dataTypeColumnValue = (DataTypeTrl)gridView.GetRowCellValue(gridView.FocusedRowHandle, "DataType");
					if (dataTypeColumnValue != null && !dataTypeColumnValue.Name.In(new string[] { "bigint", "int", "smallint", "tinyint", "ubigint", "uint", "usmallint", "numeric" }, StringComparison.InvariantCultureIgnoreCase) &&
						(!columnProperties.IsUserDefindedtype || (!string.IsNullOrEmpty(columnProperties.UserDefindedDatatype) && !columnProperties.UserDefindedDatatype.In(new string[] { "bigint", "int", "smallint", "tinyint", "ubigint", "uint", "usmallint", "numeric" }, StringComparison.InvariantCultureIgnoreCase))))
					{
						e.Cancel = true;
						return;
					}
				}
				else if (gridView.FocusedColumn.FieldName == gridColumnNotNull.FieldName)
				{
					// NotNull is locked while the column is a key; PrimaryKeyToggle has already
					// set it.
					e.Cancel = columnProperties.PrimaryKey == 1;
				}
				else if (gridView.FocusedColumn.FieldName == gridColumnCompressed.FieldName)
				{
					// The Compressed cell is locked when compression does not apply.
					e.Cancel = columnProperties.Compressed == null;
				}
			}
		}

		private void gridView_MouseDown(object sender, MouseEventArgs e)
		{
			// The double-click toggle is disabled in alter mode; the Set primary key button has no
			// such check.
			if (e.Button == MouseButtons.Left && e.Clicks == 2 && !IsAlter)
			{
				Point pt = new Point(e.X, e.Y);
				GridHitInfo hi = CurrentGridView.CalcHitInfo(pt);
				if (hi.RowHandle >= 0 && hi.Column != null && hi.Column.FieldName == gridColumnPrimaryKey.FieldName)
				{
					PrimaryKeyToggle();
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

		private void livePropertyGridColumnProperties_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			// Keeps the same rules as the grid after a property grid edit, then refreshes the grid
			// and restores the focused row.
			int handle = CurrentGridView.FocusedRowHandle;

			ColumnProperties columnProperties = CurrentGridView.GetRow(CurrentGridView.FocusedRowHandle) as ColumnProperties;

			if (columnProperties != null)
			{
				// A type that cannot be an identity clears the flag, and an identity column is
				// always made NotNull.
				if (columnProperties.DataType != null && !((DataTypeTrl)columnProperties.DataType).CanSetIdentity)
				{
					columnProperties.Identity = false;
				}

				if (columnProperties.Identity)
				{
					columnProperties.NotNull = true;
				}
			}

			toadGridControlTableColumns.GridControl.RefreshDataSource();
			CurrentGridView.FocusedRowHandle = handle;
		}

		#region Options properties

		private void optionsTabProperties_PropertiesUpdated(object sender, EventArgs e)
		{
			// Same visibility rule as the OptionsTabProperties setter, reapplied whenever the
			// options change.
			gridView.Columns["Compressed"].Visible = gridColumnCompressed.Visible = optionsTabProperties.TableCompression != TableCompressionEnum.None ? true : false;
		}

		#endregion

		#region ProcessCmdKey Hotkeys

		/// <summary>
		/// Called when [command key].
		/// </summary>
		/// <param name="msg">The MSG.</param>
		/// <param name="keyData">The key data.</param>
		/// <returns></returns>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == (Keys.Up | Keys.Alt))
			{
				// The open cell editor is closed first, so a pending edit is settled before rows
				// swap.
				gridView.CloseEditor();
				MoveColumnUp();
				return true;
			}
			if (keyData == (Keys.Down | Keys.Alt))
			{
				// Alt+Down on the last row appends a new column instead of moving.
				if (gridView.FocusedRowHandle == gridView.RowCount - 1)
				{
					AddColumn();
				}
				else
				{
					gridView.CloseEditor();
					MoveColumnDown();
				}
				return true;
			}
			if (keyData == Keys.Delete)
			{
				// Delete removes a row only when the key goes to the grid itself. Delete typed
				// inside a cell editor still reaches that editor.
				Control targetControl = Control.FromHandle(msg.HWnd);
				if (targetControl is GridControl)
				{
					RemoveColumn();
					return true;
				}
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		#endregion

		#region Designer

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="TableColumnsControl"/> and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">If true, it is called from a user code and it will release both managed and unmanaged resources. 
		/// If false, it is it will release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			// components also owns the repository items and baseView added in the constructor, so
			// they are disposed here.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout: the grid and its button row sit in panelColumnsGrid, and the property
		/// grid sits in panelColumnProperties, which collapsibleSplitter1 can hide.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(TableColumnsControl));
			panelGrid = new Panel();
			toadGridControlTableColumns = new ToadGridControl();
			simpleButtonDown = new SimpleButton();
			simpleButtonUp = new SimpleButton();
			panelButtonsBottom = new Panel();
			buttonAddColumn = new SimpleButton();
			buttonRemoveColumn = new SimpleButton();
			buttonSetPrKey = new SimpleButton();
			globalImageListManager = new GlobalImageListManager(components);
			panelColumnsGrid = new Panel();
			panelColumnProperties = new Panel();
			livePropertyGridColumnProperties = new LivePropertyGrid();
			collapsibleSplitter1 = new CollapsibleSplitter();
			panelGrid.SuspendLayout();
			panelButtonsBottom.SuspendLayout();
			panelColumnsGrid.SuspendLayout();
			panelColumnProperties.SuspendLayout();
			SuspendLayout();
			// 
			// panelGrid
			// 
			panelGrid.Controls.Add(toadGridControlTableColumns);
			resources.ApplyResources(panelGrid, "panelGrid");
			helpTopicProvider.SetHelpFile(panelGrid, "");
			helpTopicProvider.SetHelpTopic(panelGrid, "");
			panelGrid.Name = "panelGrid";
			toolTip.SetSuperTip(panelGrid, null);
			// 
			// toadGridControlTableColumns
			// 
			toadGridControlTableColumns.AllowCardView = false;
			toadGridControlTableColumns.AllowCompare = false;
			toadGridControlTableColumns.AllowDeleteRow = false;
			toadGridControlTableColumns.AllowFilter = SettingOverride.Enable;
			toadGridControlTableColumns.AllowFooter = SettingOverride.Enable;
			toadGridControlTableColumns.AllowGridView = true;
			toadGridControlTableColumns.AllowGroup = SettingOverride.Enable;
			toadGridControlTableColumns.AllowInsertRow = true;
			toadGridControlTableColumns.AllowOpenAsChart = false;
			toadGridControlTableColumns.AllowOpenInPivotGrid = false;
			toadGridControlTableColumns.AllowOpenInReportDesigner = false;
			toadGridControlTableColumns.AllowOpenInTableBrowser = false;
			toadGridControlTableColumns.AllowPreview = false;
			toadGridControlTableColumns.AllowSaveToXSD = true;
			toadGridControlTableColumns.AllowSort = SettingOverride.Disable;
			toadGridControlTableColumns.AutoBestFit = SettingOverride.Disable;
			toadGridControlTableColumns.AutoPopulateColumns = true;
			toadGridControlTableColumns.AutoValidate = AutoValidate.EnableAllowFocusChange;
			toadGridControlTableColumns.ColumnAutoWidth = true;
			toadGridControlTableColumns.ColumnHints = false;
			toadGridControlTableColumns.CommitButtonBatchPanel = SettingOverride.Enable;
			toadGridControlTableColumns.Connection = null;
			toadGridControlTableColumns.DataSource = null;
			toadGridControlTableColumns.DisposeOldSource = false;
			resources.ApplyResources(toadGridControlTableColumns, "toadGridControlTableColumns");
			toadGridControlTableColumns.Editable = true;
			toadGridControlTableColumns.ForceReadAll = false;
			toadGridControlTableColumns.ForceSingleClickEditing = false;
			helpTopicProvider.SetHelpFile(toadGridControlTableColumns, "");
			helpTopicProvider.SetHelpTopic(toadGridControlTableColumns, "");
			toadGridControlTableColumns.Name = "toadGridControlTableColumns";
			toadGridControlTableColumns.ShowBatchPanel = SettingOverride.Enable;
			toadGridControlTableColumns.ShowContextMenu = false;
			toadGridControlTableColumns.ShowLineNumbers = false;
			toadGridControlTableColumns.ShowNavigatorPanel = SettingOverride.Enable;
			toadGridControlTableColumns.ShowNavigatorPanelEditButtons = false;
			toadGridControlTableColumns.ShowNotNullIndicator = false;
			toadGridControlTableColumns.ShowPreview = false;
			toadGridControlTableColumns.ShowRowState = false;
			toolTip.SetSuperTip(toadGridControlTableColumns, null);
			toadGridControlTableColumns.UseEmbeddedNavigator = false;
			// 
			// simpleButtonDown
			// 
			resources.ApplyResources(simpleButtonDown, "simpleButtonDown");
			globalImageListManager.SetGlobalImages(simpleButtonDown, new string[] { "ImageList" });
			helpTopicProvider.SetHelpFile(simpleButtonDown, "");
			helpTopicProvider.SetHelpTopic(simpleButtonDown, "");
			simpleButtonDown.ImageLocation = ImageLocation.MiddleCenter;
			simpleButtonDown.ImageIndex = 26;
			simpleButtonDown.Name = "simpleButtonDown";
			simpleButtonDown.ToolTip = "Moves column Down (Alt+Down)";
			simpleButtonDown.ToolTipTitle = "Move down";
			simpleButtonDown.Click += simpleButtonDown_Click;
			// 
			// simpleButtonUp
			// 
			resources.ApplyResources(simpleButtonUp, "simpleButtonUp");
			globalImageListManager.SetGlobalImages(simpleButtonUp, new string[] { "ImageList" });
			helpTopicProvider.SetHelpFile(simpleButtonUp, "");
			helpTopicProvider.SetHelpTopic(simpleButtonUp, "");
			simpleButtonUp.ImageLocation = ImageLocation.MiddleCenter;
			simpleButtonUp.ImageIndex = 25;
			simpleButtonUp.Name = "simpleButtonUp";
			simpleButtonUp.ToolTip = "Moves column Up (Alt+Up)";
			simpleButtonUp.ToolTipTitle = "Move up";
			simpleButtonUp.Click += simpleButtonUp_Click;
			// 
			// panelButtonsBottom
			// 
			panelButtonsBottom.Controls.Add(buttonAddColumn);
			panelButtonsBottom.Controls.Add(buttonRemoveColumn);
			panelButtonsBottom.Controls.Add(buttonSetPrKey);
			panelButtonsBottom.Controls.Add(simpleButtonUp);
			panelButtonsBottom.Controls.Add(simpleButtonDown);
			resources.ApplyResources(panelButtonsBottom, "panelButtonsBottom");
			helpTopicProvider.SetHelpFile(panelButtonsBottom, "");
			helpTopicProvider.SetHelpTopic(panelButtonsBottom, "");
			panelButtonsBottom.Name = "panelButtonsBottom";
			toolTip.SetSuperTip(panelButtonsBottom, null);
			// 
			// buttonAddColumn
			// 
			resources.ApplyResources(buttonAddColumn, "buttonAddColumn");
			helpTopicProvider.SetHelpFile(buttonAddColumn, "");
			helpTopicProvider.SetHelpTopic(buttonAddColumn, "");
			buttonAddColumn.Name = "buttonAddColumn";
			buttonAddColumn.TabStop = false;
			buttonAddColumn.ToolTip = "Adds new column at the bottom of the column list. (Alt+A)";
			buttonAddColumn.ToolTipTitle = "Add column";
			buttonAddColumn.Click += buttonAddColumn_Click;
			// 
			// buttonRemoveColumn
			// 
			resources.ApplyResources(buttonRemoveColumn, "buttonRemoveColumn");
			helpTopicProvider.SetHelpFile(buttonRemoveColumn, "");
			helpTopicProvider.SetHelpTopic(buttonRemoveColumn, "");
			buttonRemoveColumn.Name = "buttonRemoveColumn";
			buttonRemoveColumn.TabStop = false;
			buttonRemoveColumn.ToolTip = "Removes column from the grid. (Alt+R or Del)";
			buttonRemoveColumn.ToolTipTitle = "Remove column";
			buttonRemoveColumn.Click += buttonRemoveColumn_Click;
			// 
			// buttonSetPrKey
			// 
			resources.ApplyResources(buttonSetPrKey, "buttonSetPrKey");
			helpTopicProvider.SetHelpFile(buttonSetPrKey, "");
			helpTopicProvider.SetHelpTopic(buttonSetPrKey, "");
			buttonSetPrKey.Name = "buttonSetPrKey";
			buttonSetPrKey.TabStop = false;
			buttonSetPrKey.ToolTip = "Set primary key to selected column. (Alt+S)";
			buttonSetPrKey.ToolTipTitle = "Set primary key";
			buttonSetPrKey.Click += buttonSetPrKey_Click;
			// 
			// panelColumnsGrid
			// 
			panelColumnsGrid.Controls.Add(panelGrid);
			panelColumnsGrid.Controls.Add(panelButtonsBottom);
			resources.ApplyResources(panelColumnsGrid, "panelColumnsGrid");
			helpTopicProvider.SetHelpFile(panelColumnsGrid, "");
			helpTopicProvider.SetHelpTopic(panelColumnsGrid, "");
			panelColumnsGrid.Name = "panelColumnsGrid";
			toolTip.SetSuperTip(panelColumnsGrid, null);
			// 
			// panelColumnProperties
			// 
			panelColumnProperties.Controls.Add(livePropertyGridColumnProperties);
			resources.ApplyResources(panelColumnProperties, "panelColumnProperties");
			helpTopicProvider.SetHelpFile(panelColumnProperties, "");
			helpTopicProvider.SetHelpTopic(panelColumnProperties, "");
			panelColumnProperties.Name = "panelColumnProperties";
			toolTip.SetSuperTip(panelColumnProperties, null);
			// 
			// livePropertyGridColumnProperties
			// 
			resources.ApplyResources(livePropertyGridColumnProperties, "livePropertyGridColumnProperties");
			helpTopicProvider.SetHelpFile(livePropertyGridColumnProperties, "");
			helpTopicProvider.SetHelpTopic(livePropertyGridColumnProperties, "");
			livePropertyGridColumnProperties.Name = "livePropertyGridColumnProperties";
			livePropertyGridColumnProperties.PropertySort = PropertySort.Categorized;
			toolTip.SetSuperTip(livePropertyGridColumnProperties, null);
			livePropertyGridColumnProperties.ToolbarVisible = false;
			livePropertyGridColumnProperties.PropertyValueChanged += livePropertyGridColumnProperties_PropertyValueChanged;
			// 
			// collapsibleSplitter1
			// 
			collapsibleSplitter1.AnimationDelay = 20;
			collapsibleSplitter1.AnimationStep = 20;
			collapsibleSplitter1.BorderStyle3D = Border3DStyle.Flat;
			collapsibleSplitter1.ControlToHide = panelColumnProperties;
			resources.ApplyResources(collapsibleSplitter1, "collapsibleSplitter1");
			collapsibleSplitter1.ExpandParentForm = false;
			helpTopicProvider.SetHelpFile(collapsibleSplitter1, "");
			helpTopicProvider.SetHelpTopic(collapsibleSplitter1, "");
			collapsibleSplitter1.HotColor = Color.Lavender;
			collapsibleSplitter1.Name = "collapsibleSplitter1";
			toolTip.SetSuperTip(collapsibleSplitter1, null);
			collapsibleSplitter1.TabStop = false;
			collapsibleSplitter1.UseAnimations = false;
			collapsibleSplitter1.VisualStyle = VisualStyles.XP;
			// 
			// TableColumnsControl
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(panelColumnsGrid);
			Controls.Add(collapsibleSplitter1);
			Controls.Add(panelColumnProperties);
			helpTopicProvider.SetHelpFile(this, "");
			helpTopicProvider.SetHelpTopic(this, "");
			Name = "TableColumnsControl";
			toolTip.SetSuperTip(this, null);
			panelGrid.ResumeLayout(false);
			panelButtonsBottom.ResumeLayout(false);
			panelColumnsGrid.ResumeLayout(false);
			panelColumnProperties.ResumeLayout(false);
			ResumeLayout(false);
		}
		#endregion
	}
}
