/*
 * Implements the column, partition and related page logic of the z/OS table editor as a partial of
 * TableEditorZOS, working on the shared column list in _tableProps.Columns that the columns grid
 * and column property grid display. Add, move and remove operations change that list, then refresh
 * the grid and restore focus and selection. Property grid changes and page switches check
 * partitioning, temporal and hash settings and may revert a change or redirect the user to another
 * page. Tablespace lookups run catalog queries through Trl objects on the current connection.
 * After a successful execute that involves LOB columns, PostProcessScript may offer to create
 * auxiliary tables.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DorleRia.Schema.DB2.DBModel;
using Quest.FastData;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.DB2;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.Trl.AuxTable;
using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.DB2.Wizards.AuxTableCreate;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Doe.TableZOS
{
	public sealed partial class TableEditorZOS
	{
		/// <summary>
		/// Checks each partition limit value against the datatype of its column. Only numeric types
		/// are parsed; other types pass unchecked. Returns false on the first bad value and puts
		/// the message in errorMessage.
		/// </summary>
		private bool LimitValuesValidated(out string errorMessage)
		{
			errorMessage = string.Empty;

			foreach (DataRow rowcol in this.partitionControl.Columns.Rows)
			{
				// Names on both sides go through NameToModel, so the partition row is matched to
				// its column in the same normalized form; rows with no matching column are
				// skipped.
				ZosTableColumnProperties prop = this._tableProps.Columns.FirstOrDefault(cp => NameToModel(cp.Name) == NameToModel(rowcol["Column"].ToString()));

				if (prop != null)
				{
					string LimitValue = string.Empty;

					switch (prop.DatatypeTrl.Name)
					{
						case "DECIMAL":
						case "INTEGER":
						case "SMALLINT":
						case "REAL":
						case "BIGINT":
						case "DOUBLE":
						case "DECFLOAT":
							try
							{
								LimitValue = rowcol["Value"].ToString();
								// MINVALUE, MAXVALUE (in any letter case) and blank values are not
								// parsed, so only literal limits can fail; for example "12a" makes
								// Decimal.Parse throw and produces the error message below.
								if ((string.Compare(LimitValue.Trim(), "MINVALUE", true) != 0) && (string.Compare(LimitValue.Trim(), "MAXVALUE", true) != 0) && (string.IsNullOrWhiteSpace(LimitValue) == false))
									Decimal.Parse(LimitValue);
							}
							catch
							{
								string _PartNum = rowcol["Partition"].ToString();
								string _Colname = rowcol["Column"].ToString();
								errorMessage = string.Format(Global.GetString("Limit value '{0}' for column {1} of part {2} is invalid", LimitValue, _Colname, _PartNum));

								return false;
							}
							break;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Returns true only when at least two columns normalize to the same name as the given one;
		/// a single match is not enough. The loop stops as soon as the second match is found.
		/// </summary>
		private bool ColumnNameExists(string name)
		{
			bool exists = false;
			short matches = 0;
			foreach (ZosTableColumnProperties col in _tableProps.Columns)
			{
				if (NameToModel(col.Name) == NameToModel(name))
				{
					matches++;
				}

				if (matches == 2)
				{
					exists = true;
					break;
				}
			}
			return exists;
		}



		/// <summary>
		/// When base.Execute succeeds and LOB columns are involved, post-processing runs here only
		/// if execution stayed in the foreground; otherwise BackgroundExecutionFinished runs it
		/// once the background script ends.
		/// </summary>
		public override bool Execute()
		{
			bool results = base.Execute();
			if (results && this.lobColumns)
			{
				if (this.AllowBackgroundExecute == false)
				{
					//Continue processing in foreground if BackgroundExecute was finished already
					this.PostProcessScript();
				}
			}
			return results;
		}

		/// <summary>
		/// Runs the same post-processing as Execute, but only when the background run left the
		/// dialog result at OK.
		/// </summary>
		protected override void BackgroundExecutionFinished(object sender, ScriptEngineDoneArgs e)
		{
			base.BackgroundExecutionFinished(sender, e);
			if (this.DialogResult == DialogResult.OK)
			{
				//Continue processing in foreground after background execution
				this.PostProcessScript();
			}
		}

		/// <summary>
		/// Execute steps after normal script execution is finished
		/// </summary>
		private void PostProcessScript()
		{
			//Find out if table has aux lobCols without aux object defined
			FastTable ft = new FastTable();
			// A failed query is swallowed and leaves the table empty, which skips all of the
			// post-processing below.
			try
			{
				this.Connection.Adapter(@"SELECT CURRENT RULES FROM SYSIBM.SYSDUMMY1").Fill(ft);
			}
			catch { }
			// The remaining steps run only when CURRENT RULES is returned and its trimmed value is
			// something other than STD.
			if (ft.Rows.Count >= 1 && ft.Rows[0][0].ToString().TrimEnd() != "STD")
			{
				string schemaName = TrlUtil.RealObjectName(this.schemaListControl.GetSchemaForCreateStatement());
				string tableName = TrlUtil.RealObjectName(tbName.Text);
				string tableSpace = this._tableProps.Tablespace;

				// When the editor holds no tablespace name, it is read from the TSNAME column of
				// the first row of the table's properties; if that lookup yields nothing, no check
				// is made.
				if (string.IsNullOrEmpty(tableSpace))
				{
					//If current table is undefined in cache, result is null
					ShowTrl trl = TableTrl.TablePropertiesTrl(this.Connection.TypeTrl.Location + @"TABLE/" + TrlParser.Encode(schemaName) + @"/" + TrlParser.Encode(tableName) + @"/PROPERTIES", this.Connection, null) as ShowTrl;
					if (trl != null)
					{
						trl.BackgroundProcessing = false;

						ft = trl.FastTable;
						// assume we only need the tablespace of the
						// first row, we could use the "TABLES" subtrl
						// if we wanted specific databases and
						// tablespaces
						if (ft != null)
						{
							if (ft.Rows.Count > 0)
							{
								int i = ft.Columns.IndexOf("TSNAME");
								if (i >= 0)
								{
									tableSpace = ft.Rows[0][i].ToString().TrimEnd();
								}
							}
						}
					}
				}

				// Lists the LOB columns the catalog reports for this schema, table and tablespace;
				// each returned row counts as a column that still lacks an auxiliary table.
				if (!string.IsNullOrEmpty(tableSpace))
				{
					string trlString = this.Connection.TypeTrl.Location + @"TABLE/" + TrlParser.Encode(schemaName) + @"/" + TrlParser.Encode(tableName) + @"/AUXLOBCOLUMNS";
					AuxTableColListTrl trl = new AuxTableColListTrl(trlString, this.Connection);
					trl.BackgroundProcessing = false;
					trl.Parameters = new object[] { schemaName, tableName, tableSpace };
					trl.Description = Global.GetString("Aux Table Eligible Lob Columns {0}.{1}",
													   schemaName, tableName);

					ft = trl.FastTable;
					if (ft != null)
					{
						if (ft.Rows.Count > 0)
						{
							string message = Global.GetString("Table {0}.{1} contains LOB columns without assigned auxiliary tables. ", schemaName, tableName);
							message += Global.GetString("This table is incomplete and will be unable to contain data until auxiliary tables are defined for all LOB column and partition combinations. ");
							message += Global.GetString("Do you wish to define auxiliary tables for these columns now?");
							// Only Yes opens the wizard; No and Cancel both end post-processing
							// without further action.
							DialogResult response = ConfirmationForm.Show(Confirmations.AddIndexAuxTables, ConfirmationButtons.YesNoCancel, Global.ApplicationTitle, message); 
							if (response == DialogResult.Yes)
							{
								TableTrl baseTrl = new TableTrl(this.Connection.TypeTrl.Location + @"TABLE/" + TrlParser.Encode(schemaName) + @"/" + TrlParser.Encode(tableName), this.Connection);
								AuxTableCreateWizard wizard = new AuxTableCreateWizard();
								int i = CompositeImageManager.CompositeImageIndex(CoreImages.Table, CoreImages.LobColumn, CoreImages.DB2Tablespace);
								Bitmap bmp = new Bitmap(Global.ImageList.Images[i]);
								wizard.Icon = Icon.FromHandle(bmp.GetHicon());
								wizard.AuxWizardUseDefaultIcon = false;
								wizard.Connection = this.Connection;
								wizard.DefaultSchema = schemaName;
								wizard.BaseTable = baseTrl;
								wizard.InContext = true;

								// The wizard is opened in context for this table, with the
								// composite table, LOB column and tablespace image as its icon,
								// and is shown modeless so this method returns at once.
								wizard.Show();
							}
						}
					}
				}
			}
		}

		private void AddColumn()
		{
			// The new column takes the schema used for the create statement and the editor's alter
			// mode, and gets a reference to the table properties.
			ZosTableColumnProperties prop = new ZosTableColumnProperties(TrlUtil.RealObjectName(this.schemaListControl.GetSchemaForCreateStatement()), this.IsAlter, true, this._tableProps);
			RegisterObject(prop);
			// Closes any open cell editor before the underlying list grows.
			this.gridviewColumns.CloseEditor();

			this._tableProps.Columns.Add(prop);
			prop.CommonUpdated += ColumnPropertiesUpdated;

			// The grid is bound to the column list on the first add; after that a refresh is
			// enough.
			if (this.gridviewColumns.DataSource == null)
			{
				this.gridColumns.DataSource = this._tableProps.Columns;
			}

			this.gridColumns.RefreshDataSource();

			// Focuses the new last row in its first grid column and opens the editor so the user
			// can type the name at once.
			this.gridviewColumns.FocusedRowHandle = this.gridviewColumns.RowCount - 1;
			this.gridviewColumns.FocusedColumn = this.gridviewColumns.Columns[0];
			this.gridviewColumns.ShowEditor();
			this.columnPropertyGrid.SelectedObject = prop;
			// The datatype combo is filled lazily, on the first add that finds it empty.
			if (this.repositoryComboBoxDataType.Items.Count == 0)
			{
				ReloadDataTypesEditor();
			}
		}

		/// <summary>
		/// Move the selected column up one
		/// </summary>
		private void MoveColumnUp()
		{
			int[] selectedRows = this.gridviewColumns.GetSelectedRows();
			ArrayList selectedRowsList = new ArrayList();

			if (selectedRows == null)
				return;

			for (int j = 0; j < selectedRows.Length; j++)
			{
				selectedRowsList.Add((int)selectedRows.GetValue(j));
			}

			// Rows are handled in ascending order so each selected column swaps with the one above
			// before the next is moved; for example, selected rows 2 and 3 become 1 and 2, keeping
			// the block together.
			selectedRowsList.Sort();

			foreach (int i in selectedRowsList)
			{
				ZosTableColumnProperties selected = (ZosTableColumnProperties)this.gridviewColumns.GetRow(i);
				int index = this._tableProps.Columns.IndexOf(selected);
				// This return also skips the refresh and reselection below.
				if (index == 0)
				{
					//Cannot make a selected item move up if it is first in the list, so return
					return;
				}
				ZosTableColumnProperties prev = this._tableProps.Columns[index - 1];
				this._tableProps.Columns[index - 1] = selected;
				this._tableProps.Columns[index] = prev;
			}

			this.gridviewColumns.FocusedRowHandle = this.gridviewColumns.FocusedRowHandle - 1;
			this.gridColumns.RefreshDataSource();
			this.gridviewColumns.ClearSelection();
			foreach (int i in selectedRowsList)
			{
				// Selection follows the moved columns to the handles one above their old ones.
				this.gridviewColumns.SelectRow(i - 1);
			}
		}

		/// <summary>
		/// Move the selected column down one
		/// </summary>
		private void MoveColumnDown()
		{
			int[] selectedRows = this.gridviewColumns.GetSelectedRows();
			ArrayList selectedRowsList = new ArrayList();

			if (selectedRows == null)
				return;

			for (int j = 0; j < selectedRows.Length; j++)
			{
				selectedRowsList.Add((int)selectedRows.GetValue(j));
			}

			selectedRowsList.Sort();
			// Descending order moves the lowest selected column first; for example, with six
			// columns and rows 4 and 5 selected, 5 swaps with 6, then 4 with 5.
			selectedRowsList.Reverse();

			foreach (int i in selectedRowsList)
			{
				ZosTableColumnProperties selected = (ZosTableColumnProperties)this.gridviewColumns.GetRow(i);
				int index = this._tableProps.Columns.IndexOf(selected);
				if (index == (this._tableProps.Columns.Count - 1))
				{
					//Cannot make a selected item move down if it is last in the list, so return
					return;
				}
				ZosTableColumnProperties next = this._tableProps.Columns[index + 1];
				this._tableProps.Columns[index + 1] = selected;
				this._tableProps.Columns[index] = next;
			}

			// Focus and selection move one row down to follow the moved columns.
			this.gridviewColumns.FocusedRowHandle = this.gridviewColumns.FocusedRowHandle + 1;
			this.gridColumns.RefreshDataSource();
			this.gridviewColumns.ClearSelection();
			foreach (int i in selectedRowsList)
			{
				this.gridviewColumns.SelectRow(i + 1);
			}
		}

		private void RemoveColumn()
		{
			try
			{
				bool usedInParts = false;
				int[] selectedRows = this.gridviewColumns.GetSelectedRows();

				// With no selected rows, the focused row is removed instead.
				if (selectedRows == null)
					selectedRows = new int[] { this.gridviewColumns.FocusedRowHandle };

				//quick save of selected columns to remove so the row selection doesn't change
				ZosTableColumnProperties[] columnstoremove = new ZosTableColumnProperties[selectedRows.Length];

				int j = 0;
				foreach (int i in selectedRows)
				{
					// Column objects are captured before any removal, because row handles shift as
					// items leave the list.
					columnstoremove.SetValue(this.gridviewColumns.GetRow(i), j);
					j++;
				}

				// Any removed column with UseInParts set triggers the partition refresh.
				foreach (ZosTableColumnProperties selected in columnstoremove)
				{
					usedInParts |= selected.UseInParts;
					this._tableProps.Columns.Remove(selected);
				}

				// m_upRowIndex is set to one more than the count of columns that remain and are
				// marked IsExisting.
				int curNewIndex = 0;
				foreach (ZosTableColumnProperties prot in this._tableProps.Columns)
				{
					if (prot.IsExisting)
						curNewIndex++;
				}

				m_upRowIndex = curNewIndex + 1;

				this.gridColumns.RefreshDataSource();
				this.gridviewColumns.SelectRow(this.gridviewColumns.RowCount - 1);

				// After removal, focus goes to the row above the first removed one, or to row 0;
				// for example, removing rows 3 and 4 leaves row 2 focused and shown in the
				// property grid.
				int idx = 0;
				if (selectedRows[0] > 0)
				{
					idx = selectedRows[0] - 1;
				}

				if (this._tableProps.Columns.Count > idx)
				{
					this.columnPropertyGrid.SelectedObject = this._tableProps.Columns[idx];
				}
				this.gridviewColumns.ClearSelection();
				this.gridviewColumns.SelectRow(idx);
				this.gridviewColumns.FocusedRowHandle = idx;

				if (usedInParts)
					UpdatePartitionsColumns();
			}
			catch
			{
				// Any exception is swallowed, and the method ends without finishing the grid
				// update.
				return;
			}
		}

		#region Event Handlers

		private void addColumnButton_Click(object sender, EventArgs e)
		{
			AddColumn();
		}
		private void ColumnPropertiesUpdated(object sender, EventArgs e)
		{
			this.gridColumns.RefreshDataSource();
		}

		private void moveUp_Click(object sender, EventArgs e)
		{
			MoveColumnUp();
		}

		private void moveDown_Click(object sender, EventArgs e)
		{
			MoveColumnDown();
		}

		private void removeColumnButton_Click(object sender, EventArgs e)
		{
			RemoveColumn();
		}

		/// <summary>
		/// Reacts to table-level property edits; after the switch, the partitions page is visible
		/// when exactly one of IsPartitioned and IsPartitionedBySize is true, so true and true
		/// hides it.
		/// </summary>
		private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			GridItem item = e.ChangedItem;
			switch (item.Label)
			{
				case DatabaseLabel:
				case TSGridLabel:
					// Only a partitioned table that is not partitioned by size and already has
					// partition rows asks for confirmation before its tablespace changes.
					if (this._tableProps.Tablespace != this.OldTS && this._tableProps.IsPartitioned && !this._tableProps.IsPartitionedBySize && this.partitionControl.DataTable.Rows.Count > 0)
					{
						string msg = Global.GetString("Changing the selected tablespace will cause your partition definitions to be erased!  Do you want to continue?");
						DialogResult res = ConfirmationForm.Show(ConfirmationButtons.YesNo, SystemIcons.Exclamation, Global.ApplicationTitle, msg);
						if (res != DialogResult.Yes)
						{
							// Declining restores the previous database and tablespace from
							// OldDatabase and OldTS.
							this._tableProps.TrlDatabase = new BaseTrl(this.Connection + "/DATABASE/" + this.OldDatabase, this.Connection);
							this._tableProps.TrlTablespace = new BaseTrl(this.Connection + "/TABLESPACE/" + this.OldTS, this.Connection);
							return;
						}
						else
						{
							// Accepting erases the partition definitions and records the new
							// selection as the old one for the next comparison.
							this.partitionControl.DataTable.DataSet.Clear();
							if (this._tableProps.TrlTablespace != null)
							{
								this.OldTS = this._tableProps.TrlTablespace.ToString();
								this.OldDatabase = this._tableProps.TrlDatabase.ToString();
							}
						}
					}
					break;
				case PartitionGridLabel:
					bool tsIsPartitioned = this.TablespaceIsPartitioned();
					// Asks only when a tablespace is chosen, the table is now partitioned and that
					// tablespace is not; No puts back e.OldValue.
					if (!string.IsNullOrEmpty(this._tableProps.Tablespace) && this._tableProps.IsPartitioned && !tsIsPartitioned)
					{
						string resetPropertyMessage = Global.GetString("If the table is changed to be partitioned, you will need to select a partitioned tablespace.  Do you want to continue?");
						DialogResult res = ConfirmationForm.Show(ConfirmationButtons.YesNo, SystemIcons.Exclamation, Global.ApplicationTitle, resetPropertyMessage);
						if (res == DialogResult.No)
						{
							this._tableProps.IsPartitioned = (bool)e.OldValue;
							this._tableProps.OnPropertiesUpdated(item, null);
						}
						else
						{
							// since the tablespace is not partitioned, we need to select the Partition
							// grid item, and force the spin to the partition button.
							GridItem partitionItem = this.FindGridItem(this.propertyGrid, TSGridLabel);
							if (partitionItem != null)
							{
								this.propertyGrid.SelectedGridItem = partitionItem;
								// Accepting moves the property grid to the tablespace item and
								// clears the tablespace, so a partitioned one must be picked.
								this._tableProps.TrlTablespace = null;
							}

						}
					}
					break;
				case PartitionBySizeLabel:
					// Asks only when a tablespace is already chosen; No restores the old flag, Yes
					// moves focus to the tablespace item.
					if (!string.IsNullOrEmpty(this._tableProps.Tablespace))
					{
						string resetPropertyMessage = Global.GetString("You may need to select a different tablespace after changing this value.  Do you want to continue?");
						DialogResult res = ConfirmationForm.Show(ConfirmationButtons.YesNo, SystemIcons.Exclamation, Global.ApplicationTitle, resetPropertyMessage);
						if (res == DialogResult.No)
						{
							this._tableProps.IsPartitionedBySize = (bool)e.OldValue;
							this._tableProps.OnPropertiesUpdated(item, null);
						}
						else
						{
							// since if the table is partitioned by size
							// the size option is propbably not correct
							// any more, select it
							GridItem partitionItem = this.FindGridItem(this.propertyGrid, TSGridLabel);
							if (partitionItem != null)
							{
								this.propertyGrid.SelectedGridItem = partitionItem;
							}
						}
					}
					break;
				case "Temporal":
					this.pagePeriods.ShowPage = this._tableProps.IsTemporal;
					break;
				case "Hash organized":
					// One flag drives both the hash page and the hash space column of the
					// partition control.
					this.pageHashDataOrg.ShowPage = this.partitionControl.HashSpaceColVisible = (bool)this._tableProps.IsHashOrganized;
					break;
				default:
					break;
			}

			if (!this._tableProps.IsPartitionedBySize)
				this.pagePartitions.ShowPage = this._tableProps.IsPartitioned;
			else
				this.pagePartitions.ShowPage = !this._tableProps.IsPartitioned;
		}

		/// <summary>
		/// Climbs from the selected item to the root, then searches only two levels, categories and
		/// their direct children, for an item with the given label; it returns null when none
		/// matches and needs a selected item to start from.
		/// </summary>
		private GridItem FindGridItem(Quest.Toad.GlobalizedProperties.LivePropertyGrid grid, string label)
		{
			GridItem parent = grid.SelectedGridItem;
			while (parent.Parent != null)
			{
				parent = parent.Parent;
			}
			//get a collection of the parent general.  This collection is categories
			ArrayList categories = new ArrayList();
			foreach (GridItem c in parent.GridItems)
			{
				categories.Add(c);
			}

			foreach (Object item in categories)
			{
				GridItem parentitem = (GridItem)item;
				// search through the categories until we find the Database/Tablespace item
				foreach (GridItem child in parentitem.GridItems)
				{
					if (child.Label == label)
					{
						return child;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Guards page switches: each check that fails shows a message and sends the user to the
		/// page or property that must be filled first.
		/// </summary>
		private void TableEditorZOS_ActivePageChanged(object sender, EventArgs e)
		{
			bool foundOne = false;
			if (this.ActivePage == this.pagePartitions)
			{
				if (!this.TablespaceIsPartitioned())
				{
					string resetPropertyMessage = Global.GetString("Please select a partitioned tablespace before defining partition values.");
					ConfirmationForm.Show(Confirmations.No, ConfirmationButtons.OK, SystemIcons.Information, Global.ApplicationTitle, resetPropertyMessage);
					this.ActivePage = this.pageGeneral;

					this.propertyGrid.SelectedProperty = "TrlTablespace";
				}
				else if (this._tableProps.Columns.Count == 0)
				{
					string resetPropertyMessage = Global.GetString("Please add at least one column before defining partition information.");
					ConfirmationForm.Show(Confirmations.No, ConfirmationButtons.OK, SystemIcons.Information, Global.ApplicationTitle, resetPropertyMessage);
					this.ActivePage = this.pageColumns;
				}
				else
				{
					// The partitions page opens only when at least one column is marked
					// UseInParts.
					for (short i = 0; i < this._tableProps.Columns.Count; i++)
					{
						ZosTableColumnProperties prop = this._tableProps.Columns[i];
						if (prop.UseInParts)
						{
							foundOne = true;
							break;
						}
					}

					if (!foundOne)
					{
						string resetPropertyMessage = Global.GetString("At least one column must be specified to be used in partitions.");
						ConfirmationForm.Show(Confirmations.No, ConfirmationButtons.OK, SystemIcons.Information, Global.ApplicationTitle, resetPropertyMessage);
						this.ActivePage = this.pageColumns;
						this.columnPropertyGrid.Focus();
						this.columnPropertyGrid.SelectedProperty = "UseInParts";
					}
					else
					{
						UpdatePartitionsButtonsState();
					}
				}
			}
			else if (this.ActivePage.Name == this.pagePeriods.Name)
			{
				// A DATE column or any datatype display containing TIMESTAMP counts; at least two
				// such columns are needed for periods.
				bool good = _tableProps.Columns.Count(colprop => colprop.DataTypeDisplay == "DATE" || colprop.DataTypeDisplay.Contains("TIMESTAMP")) >= 2;

				if (!good)
				{
					string resetPropertyMessage = Global.GetString("You must specify at least two columns with DATE or TIMESTAMP datatype before defining periods.");
					ConfirmationForm.Show(Confirmations.No, ConfirmationButtons.OK, SystemIcons.Information, Global.ApplicationTitle, resetPropertyMessage);
					this.ActivePage = this.pageColumns;
				}
				else
				{
					this.propertyGridPeriod.Refresh();
				}
			}
			else if (this.ActivePage.Name == this.pageHashDataOrg.Name)
			{
				// The hash page rebuilds its available and key column lists before binding them to
				// the two list boxes.
				this.UpdateListboxAvailableCols();
				this.CheckHashKeyColsExistence();
				this.listBoxControlAvailableCols.DataSource = this._availableColsForHashKey;
				this.listBoxControlColsInHash.DataSource = this._hashKeyCols;
			}
			else if ((this.ActivePage == this.pageColumns) && this.gridviewColumns.RowCount > 0)
			{
				// Returning to a non-empty columns page raises an update for every column and then
				// replays the focused-row handler to resync the property grid.
				foreach (ZosTableColumnProperties prop in this._tableProps.Columns)
				{
					prop.OnPropertiesUpdated(prop, null);
				}

				gridviewColumns_FocusedRowChanged(null, null);
			}
		}

		/// <summary>
		/// Builds a COLUMN, VALUE and ORDER row for each column marked UseInParts, in column list
		/// order, with an empty value; with no such columns the partition data is cleared.
		/// </summary>
		private void UpdatePartitionsColumns()
		{
			DataTable dt = new DataTable();
			dt.Columns.Add("COLUMN");
			dt.Columns.Add("VALUE");
			dt.Columns.Add("ORDER");

			for (short k = 0; k < this._tableProps.Columns.Count; k++)
			{
				ZosTableColumnProperties prop = this._tableProps.Columns[k];
				if (prop.UseInParts)
				{
					string colName = prop.Name;
					string value = "";
					string order = prop.PartColOrder.ToString();
					dt.Rows.Add(new object[] { colName, value, order });
				}
			}

			if (dt.Rows.Count == 0)
			{
				this.partitionControl.DataTable.DataSet.Clear();
				return;
			}

			// Select with no filter returns every row in insertion order, so nothing is reordered
			// here.
			DataRow[] sortedRows = dt.Select();
			this.partitionControl.LoadData(sortedRows, this._tableProps.TSParts);
		}

		/// <summary>
		/// An implicit tablespace counts as partitioned. Otherwise the partition count is queried
		/// into TSParts, and the result is false when the tablespace is null or TSParts is 0.
		/// </summary>
		private bool TablespaceIsPartitioned()
		{
			if (this.TablespaceIsImplicit())
				return true;

			//No need look it up if it has not been initialized from the dialog.
			if (!string.IsNullOrEmpty(this._tableProps.Tablespace))
			{
				// Need to know if the tablespace is segmented or partitioned
				ITrl connTrl = this.Connection.TypeTrl;
				string trlString = connTrl.Location + "TABLES/TSPARTS";
				trlString += "/" + TrlParser.Encode(this._tableProps.Database);
				trlString += "/" + TrlParser.Encode(this._tableProps.Tablespace);
				TrlParser parser = new TrlParser(trlString);
				// The partition query object is created once and then reused by updating its two
				// parameters and invalidating its cache, so a changed tablespace is read anew.
				if (this.TSPartTrl == null)
				{
					this.TSPartTrl = new TSNumPartsZOS(trlString, parser, this.Connection);
					this.TSPartTrl.Parameters = new object[] { this._tableProps.Database, this._tableProps.Tablespace };
				}
				else
				{
					((object[])this.TSPartTrl.Parameters)[0] = this._tableProps.Database;
					((object[])this.TSPartTrl.Parameters)[1] = this._tableProps.Tablespace;
					this.TSPartTrl.InvalidateCache();
				}

				FastTable ft = this.TSPartTrl.FastTable;
				if (ft != null && ft.Rows.Count > 0)
				{
					FastRow fr = ft.Rows[0];
					// The first row's PARTITIONS value becomes TSParts; for example "4" gives 4
					// and a true result. No rows sets TSParts to 0.
					this._tableProps.TSParts = System.Convert.ToInt16(fr["PARTITIONS"].ToString());
				}
				else
				{
					this._tableProps.TSParts = 0;
				}
			}

			if (this._tableProps.Tablespace == null || this._tableProps.TSParts == 0)
				return false;
			else
				return true;
		}

		/// <summary>
		/// check if the focused table has an implicit tablespace attribute yes or no
		/// </summary>
		public bool TablespaceIsImplicit()
		{
			// The query runs only when the original node has a tablespace or the editor has both
			// database and tablespace; if neither holds, "Y" stays and the method returns true.
			string implicitQueryResult = "Y";   //returning Y by default, but if there is no tablespace information is available we will set it to N
			CNS2Table_ZOS origNode = Controller.GetOriginalNode<CNS2Table_ZOS>();
			if ((origNode != null && !string.IsNullOrEmpty(origNode.Tablespace)) || // if table exists
				(!(string.IsNullOrEmpty(this._tableProps.Database)) && // table has not been created
				!(string.IsNullOrEmpty(this._tableProps.Tablespace))))
			{
				string database;
				string tableSpace;
				// The editor's database and tablespace are used first; the original node's values
				// are used only when the editor lacks one of them.
				if (!(string.IsNullOrEmpty(this._tableProps.Database)) &&
					!(string.IsNullOrEmpty(this._tableProps.Tablespace)))
				{
					database = this._tableProps.Database;
					tableSpace = this._tableProps.Tablespace;
				}
				else
				{
					database = origNode.TablespaceDB;
					tableSpace = origNode.Tablespace;
				}

				ITrl connTrl = this.Connection.TypeTrl;
				string trlString = connTrl.Location + "TABLES/TSIMPLICIT";
				trlString += "/" + TrlParser.Encode(database);
				trlString += "/" + TrlParser.Encode(tableSpace);
				TrlParser parser = new TrlParser(trlString);
				// A new query object is created on every call, so the result is never served from
				// an earlier lookup.
				this.TSImplicitTrl = new TSImplicitZOS(trlString, parser, this.Connection);
				this.TSImplicitTrl.Parameters = new object[] { database, tableSpace };
				FastTable ft = this.TSImplicitTrl.FastTable;
				if (ft != null && ft.Rows.Count > 0)
				{
					// The first row holds the implicit flag.
					var fr = ft.Rows[0];
					implicitQueryResult = fr["IMPLICIT"].ToString().ToUpperInvariant();
				}
				else
				{
					// An empty result counts as not implicit.
					implicitQueryResult = "N";
				}
			}

			if (implicitQueryResult == "Y")
			{
				return true;
			}

			return false;
		}

		#endregion



	}
}
