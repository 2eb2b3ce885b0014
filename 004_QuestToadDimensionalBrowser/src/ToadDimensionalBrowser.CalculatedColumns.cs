/*
 * Manages the form's calculated columns: row-level expressions, quick calculations, and
 * value-group (rollup) columns. Toolbar handlers read the column focused in the tree, gather the
 * current calculated and unbound columns, and open an expression editor, a quick-calculation
 * dialog or a value-group manager. On OK a new column goes into the dataset's configured fact
 * columns, the shared _calcCols list and the tree under _calcNode. Edits and deletes also
 * unregister the old column from the workbook's IMDDB, rewrite or drop matching columns in every
 * grid inside xtraScrollableControl1, and then call InitializeEngine with isNewDataset true to
 * rebuild.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using Quest.Toad.Gui;
using Quest.Toad.Gui.Module;
using Quest.Toad.Processing;
using Quest.Toad.TreeList;
using Quest.Toad.Util;
using Quest.Toad.Util.Iterators;
using Res = Quest.Analytics.StringResources.Res;
namespace Quest.Toad.DimensionalBrowser
{
	public partial class ToadDimensionalBrowser : ActionDocument, IDimensionViewerForm, IDocumentForm, IConnectionControl
	{
		/// <summary>
		/// Re-syncs _calcCols with the engine's current dataset, then re-binds each value-group
		/// column to its source column in the workbook's IMDDB.
		/// </summary>
		private void UpdateCalcColumns()
		{
			MirandaList<FactColumn> calcCols = new MirandaList<FactColumn>();
			_engine.ValidateExpressions();
			// A calculated column is kept when some dataset fact column has the same ColumnName. A
			// column named "Count of rows" is kept whenever the dataset has at least one fact
			// column. With no fact columns, the list comes out empty.
			calcCols.AddRange(_calcCols.Where((FactColumn c1) => _engine.CurrentDataSet.FactColumns.Any((FactColumn c2) => c2.Properties.ColumnName == c1.Properties.ColumnName || c1.Name == "Count of rows")));
			// The field is replaced by a new list rather than filtered in place, so any earlier
			// reference to the old list keeps the old contents.
			_calcCols = calcCols;
			IEnumerable<ValueGroupFactColumn> calculatedGroups = _calcCols.OfType<ValueGroupFactColumn>();
			// Value groups are left out here, so a group's source is looked for only among
			// available columns and non-group calculated columns; Union also drops duplicates.
			List<FactColumn> cols = _engine.AvailableCols.AsEnumerable().Union(_calcCols.Where((FactColumn c) => !(c is ValueGroupFactColumn))).ToList();
			foreach (ValueGroupFactColumn valCol in calculatedGroups)
			{
				// The group stores its source's friendly name in Properties.ColumnName, and the
				// first match wins. If nothing matches, the group is not re-created and its
				// SourceColumnGuid is left unchanged.
				FactColumn sourceCol = cols.FirstOrDefault((FactColumn col) => valCol.Properties.ColumnName == col.FriendlyName);
				if (sourceCol != null)
				{
					_engine.Workbook.IMDDB.CreateGroupFactColumn(valCol, sourceCol);
					valCol.SourceColumnGuid = sourceCol.GUID;
				}
			}
		}

		/// <summary>
		/// Returns plain calculated columns for the editors' column lists. It skips value groups,
		/// "Count of rows", and date columns that carry a DateViewOption other than None.
		/// </summary>
		internal List<FactColumn> GetGlobalCalcCols()
		{
			List<FactColumn> list = new List<FactColumn>();
			foreach (FactColumn col in _calcCols)
			{
				if (col.ColumnType == ColumnType.CalculationColumn && col.CalcType != CalculationTypes.ValueGroup && !col.FriendlyName.Equals("Count of rows") && (col.DataType != DataType.Date || col.DateViewOption == DateOptionView.None))
				{
					list.Add(col);
				}
			}
			return list;
		}

		/// <summary>
		/// Collects columns with CalcType Unbound from every grid on the scrollable panel. A column
		/// shown in two grids appears twice.
		/// </summary>
		internal List<FactColumn> GetUnboundedCalcCols()
		{
			List<FactColumn> list = new List<FactColumn>();
			foreach (ResizeableToadGridControl ctrl in from c in xtraScrollableControl1.Controls.IterIsolate().OfType<ResizeableToadGridControl>()
				select c)
			{
				foreach (FactColumn col in ctrl.DisplayColumns)
				{
					if (col.CalcType == CalculationTypes.Unbound)
					{
						list.Add(col);
					}
				}
			}
			return list;
		}

		private void LaunchQuickCalcDialog(FactColumn sourceFC, string dataset, List<FactColumn> calcColumnList, List<FactColumn> otherCalcColList)
		{
			using (QuickCalculations qDialog = new QuickCalculations(sourceFC.FriendlyName))
			{
				qDialog.CurrentWorkBook = _engine.Workbook;
				List<FactColumn> targetColList = new List<FactColumn>();
				// Offers as targets the numeric columns of the dataset, excluding the source
				// itself (compared by DisplayName) and columns whose parent fact is "Shared".
				foreach (FactColumn col in _engine.Workbook.DataSheet.GetDataSetFactByName(dataset).FactColumns)
				{
					if (col.DataType == DataType.Number && col.DisplayName != sourceFC.DisplayName && col.ParentFactName != "Shared")
					{
						targetColList.Add(col);
					}
				}
				qDialog.targetColumns = targetColList;
				qDialog.sourceFactColumn = sourceFC;
				qDialog.dataset = _engine.Workbook.DataSheet.GetDataSetFactByName(dataset);
				qDialog.CalculatedCols = calcColumnList;
				qDialog.OtherCalculatedCols = otherCalcColList;
				qDialog.ShowDialog(Global.MainForm);
				if (qDialog.DialogResult == System.Windows.Forms.DialogResult.OK)
				{
					FactColumn newFactCol = new FactColumn();
					// The dialog produces either a new expression column built here or a
					// ready-made custom filter column. The custom column is used only when it is
					// non-null.
					if (qDialog.m_ActionType != QuickCalculations.ActionType.CreateCustomFilterColumn)
					{
						// Name and FriendlyName both take the calculation name the user entered.
						newFactCol.Name = (newFactCol.FriendlyName = qDialog.QuikCalcData.CalculationName);
						newFactCol.FriendlyName = newFactCol.FriendlyName;
						newFactCol.Properties.SourceExpression = (newFactCol.Expression = qDialog.QuikCalcData.Expression);
						newFactCol.ParentFactName = _engine.CurrentDataSet.Name;
						newFactCol.ColumnType = ColumnType.CalculationColumn;
						newFactCol.DataType = DataType.Number;
						AddNewCalculatedColumnFromQuickDialog(newFactCol);
					}
					else if (qDialog.CustomCol != null)
					{
						qDialog.CustomCol.FriendlyName = qDialog.CustomCol.FriendlyName;
						qDialog.CustomCol.hasValidExpression = true;
						qDialog.CustomCol.IsValid = true;
						AddNewCalculatedColumnFromQuickDialog(qDialog.CustomCol);
					}
				}
			}
		}

		/// <summary>
		/// Marks the column as a row-level calculation whose result is not yet computed. It then
		/// registers the column with the dataset named by its ParentFactName, _calcCols and the
		/// tree. No engine re-initialization happens here; only the tree is repainted.
		/// </summary>
		private void AddNewCalculatedColumnFromQuickDialog(FactColumn column)
		{
			column.IsCalcualtionUpdated = false;
			column.IsCalculatedColumn = true;
			column.CalcType = CalculationTypes.Rowlevel;
			// The internal name is derived from the friendly name through the catalog, so it meets
			// the catalog's naming rules.
			column.InternalName = _engine.Workbook.IMDDB.CatalogGetValidName(column.FriendlyName);
			_engine.Workbook.DataSheet.GetDataSetFactByName(column.ParentFactName).FactColumnsViewConfigured.Add(column);
			_calcCols.Add(column);
			CreateNode(column, null, _calcNode);
			toadTreeList1.Invalidate();
		}

		/// <summary>
		/// Opens the dataset expression editor pre-filled with defaultExpr. On OK it dispatches on
		/// the editor's EditType, because the same dialog can add, edit or delete a column.
		/// </summary>
		public void LaunchExpressionEditor(string ds, string defaultExpr, List<FactColumn> calcColumnList, List<FactColumn> otherCalcColumnList)
		{
			ExpressionEditor expEditor = new ExpressionEditor(_engine.Workbook.DataSheet.GetDataSetFactByName(ds), _engine.Workbook, calcColumnList, otherCalcColumnList)
			{
				ExpContext = ExpressionContext.DataSet,
				expmode = ExpressionMode.Basic,
				Expression = defaultExpr,
				Text = "Dataset calculations",
				IsInvokedFromRibbonBar = false
			};
			// The editor raises calculation_Done with a column that the handler resets to
			// row-level and not yet updated.
			expEditor.calculation_Done += expEditor_calculation_Done;
			expEditor.EnableNameTextBox();
			expEditor.ShowDialog(Global.MainForm);
			if (expEditor.DialogResult == System.Windows.Forms.DialogResult.OK)
			{
				expEditor.CalculatedColumn.FriendlyName = expEditor.CalculatedColumn.FriendlyName;
				expEditor.CalculatedColumn.hasValidExpression = true;
				expEditor.CalculatedColumn.IsValid = true;
				switch (expEditor.EditType)
				{
				case EditType.Add:
					AddNewColumn(expEditor.CalculatedColumn);
					break;
				case EditType.Edit:
					EditCalcColumn(expEditor.OldFactColumn, expEditor.CalculatedColumn);
					break;
				case EditType.Delete:
					DeleteColumn(expEditor.CalculatedColumn);
					break;
				}
			}
		}

		/// <summary>
		/// Replaces oldFc by newFc in the current dataset and in every grid, matching grid columns
		/// by Name.
		/// </summary>
		private void EditCalcColumn(FactColumn oldFc, FactColumn newFc)
		{
			_engine.Workbook.DataSheet.GetDataSetFactByName(_engine.CurrentDataSet.Name).FactColumnsViewConfigured.Remove(oldFc);
			_engine.Workbook.IMDDB.UnregisterFactColumn(oldFc);
			foreach (ResizeableToadGridControl ctrl in from c in xtraScrollableControl1.Controls.IterIsolate().OfType<ResizeableToadGridControl>()
				select c)
			{
				for (int i = 0; i < ctrl.DisplayColumns.Count; i++)
				{
					FactColumn factCol = ctrl.DisplayColumns[i];
					// The double negation means the names are equal.
					if (!(factCol.Name != oldFc.Name))
					{
						// Plain columns, and those with the "other group" option, get a straight
						// copy. Each grid slot gets its own clone, so grids do not share one
						// instance.
						if (factCol.DateViewOption == DateOptionView.None || factCol.DateViewOption == DateOptionView.PlaceAllUngroupedValuesInOtherGroup)
						{
							ctrl.DisplayColumns[i] = (FactColumn)newFc.Clone();
							continue;
						}
						// Date-view variants keep their view option, and the option's enum name is
						// appended to the friendly name. For example, a new column "Margin" shown
						// with HourOfDay becomes "Margin HourOfDay".
						FactColumn col = (FactColumn)newFc.Clone();
						col.DateViewOption = factCol.DateViewOption;
						col.FriendlyName = col.FriendlyName + " " + Enum.GetName(typeof(DateOptionView), factCol.DateViewOption);
						ctrl.DisplayColumns[i] = col;
					}
				}
			}
			// Rebuilds the engine and the views from the updated column sets.
			InitializeEngine(_engine, isNewDataset: true);
		}

		/// <summary>
		/// Unlike the quick-dialog path, this adds to the current dataset and sets no internal name
		/// or calc type. It relies on the editor having prepared the column.
		/// </summary>
		private void AddNewColumn(FactColumn column)
		{
			_engine.Workbook.DataSheet.GetDataSetFactByName(_engine.CurrentDataSet.Name).FactColumnsViewConfigured.Add(column);
			_calcCols.Add(column);
			CreateNode(column, null, _calcNode);
			toadTreeList1.Invalidate();
		}

		/// <summary>
		/// Reopens the expression editor on an existing column. A null column does nothing.
		/// EditType starts as Edit, but the switch below still handles Add and Delete because the
		/// editor can change it.
		/// </summary>
		private void EditExpressionEditor(FactColumn fc, List<FactColumn> calcColumnList, List<FactColumn> otherCalcColumnList)
		{
			if (fc == null)
			{
				return;
			}
			DataSetFact dsf = _engine.Workbook.DataSheet.GetDataSetFactByName(_engine.CurrentDataSet.Name);
			// The dataset's own instance, found by GUID, is handed to the editor as factColumn.
			// The focused node's column is passed to the constructor.
			FactColumn globalFC = _engine.Workbook.DataSheet.GetDataSetFactByName(_engine.CurrentDataSet.Name).FactColumns.FindByGUID(fc);
			ExpressionEditor expEditor = new ExpressionEditor(dsf, _engine.Workbook, calcColumnList, otherCalcColumnList, fc)
			{
				ExpContext = ExpressionContext.DataSet,
				expmode = ExpressionMode.Basic,
				Expression = fc.Expression,
				EditType = EditType.Edit,
				factColumn = globalFC,
				Text = "Dataset calculations",
				IsInvokedFromRibbonBar = false
			};
			expEditor.calculation_Done += expEditor_calculation_Done;
			expEditor.EnableNameTextBox();
			expEditor.ShowDialog(Global.MainForm);
			if (expEditor.DialogResult == DialogResult.OK)
			{
				expEditor.CalculatedColumn.FriendlyName = expEditor.CalculatedColumn.FriendlyName;
				expEditor.CalculatedColumn.hasValidExpression = true;
				expEditor.CalculatedColumn.IsValid = true;
				switch (expEditor.EditType)
				{
				case EditType.Add:
					AddNewColumn(expEditor.CalculatedColumn);
					break;
				case EditType.Edit:
					EditCalcColumn(expEditor.OldFactColumn, expEditor.CalculatedColumn);
					break;
				case EditType.Delete:
					DeleteColumn(expEditor.CalculatedColumn);
					break;
				}
			}
		}

		/// <summary>
		/// Returns true when at least one column of the dataset has an expression that references
		/// fc.
		/// </summary>
		private bool DetectDependencies(DataSetFact dsf, FactColumn fc)
		{
			return dsf.FactColumns.GetFactColumnsWithExpressionsThatReferenceThisColumn(fc).Count > 0;
		}

		/// <summary>
		/// Asks for confirmation first, and refuses to delete a column other expressions reference.
		/// Otherwise it removes the column from the configured list, the IMDDB, _calcCols and all
		/// grids, and then rebuilds the engine.
		/// </summary>
		private void DeleteColumn(FactColumn fc)
		{
			if (fc != null)
			{
				DialogResult result = MessageBox.Show(this, string.Format(Res.DimensionTreeUC_info_Delete_field, fc.FriendlyName), Res.AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (result == DialogResult.Yes)
				{
					DataSetFact dsf = _engine.Workbook.DataSheet.GetDataSetFactByName(_engine.CurrentDataSet.Name);
					if (DetectDependencies(dsf, fc))
					{
						MessageBox.Show(this, Res.DimensionTreeUC_info_Delete_referenced_field, Res.AppName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return;
					}
					// The column is looked up by GUID. When it is not found, column is null, the
					// grid loop below compares names against null, and the engine is still
					// re-initialized.
					FactColumn column = dsf.FactColumns.FindByGUID(fc.GUID);
					if (column != null)
					{
						dsf.FactColumnsViewConfigured.Remove(column);
						_engine.Workbook.IMDDB.UnregisterFactColumn(column);
						FactColumn realCol = null;
						// The _calcCols entry is matched by Name, not by reference; realCol stays
						// null when no name matches.
						foreach (FactColumn c in _calcCols)
						{
							if (!(c.Name != column.Name))
							{
								realCol = c;
								break;
							}
						}
						_calcCols.Remove(realCol);
					}
					foreach (ResizeableToadGridControl ctrl in from c in xtraScrollableControl1.Controls.IterIsolate().OfType<ResizeableToadGridControl>()
						select c)
					{
						for (int i = 0; i < ctrl.DisplayColumns.Count; i++)
						{
							FactColumn factCol = ctrl.DisplayColumns[i];
							if (factCol.Name == column?.Name)
							{
								ctrl.DisplayColumns.RemoveAt(i);
								// Steps back so the element that shifted into slot i is checked
								// next. For example, with [A, B, B], deleting B at index 1 moves
								// the second B to index 1, and it is examined again.
								i--;
							}
						}
					}
					InitializeEngine(_engine, isNewDataset: true);
				}
			}
		}

		/// <summary>
		/// Resets a column the editor reports as calculated to row-level and pending recalculation.
		/// </summary>
		private void expEditor_calculation_Done(FactColumn fc)
		{
			fc.CalcType = CalculationTypes.Rowlevel;
			fc.IsCalcualtionUpdated = false;
		}

		/// <summary>
		/// With no focused column, opens an empty expression on the active dataset. For Text, Date
		/// and DateTime columns it opens the editor with the column reference pre-filled. For
		/// Number columns it opens the quick-calculation dialog. Other data types do nothing.
		/// </summary>
		private void calcFieldButton_ItemClick(object sender, ItemClickEventArgs e)
		{
			FactColumn fc = toadTreeList1.FocusedNode.GetFactColumn();
			List<FactColumn> calcColumnList = GetGlobalCalcCols();
			List<FactColumn> otherCalcColumnList = GetUnboundedCalcCols();
			if (fc == null)
			{
				LaunchExpressionEditor(_engine.Workbook.ActiveDataSetFact.Name, String.Empty, calcColumnList, otherCalcColumnList);
				return;
			}
			FactColumn selected = fc;
			switch (selected.DataType)
			{
			case DataType.Text:
			case DataType.Date:
			case DataType.DateTime:
				// The column is referenced in square brackets; for example, a focused "Region"
				// gives the starting expression "[Region]".
				LaunchExpressionEditor(_engine.CurrentDataSet.Name, "[" + selected.FriendlyName + "]", calcColumnList, otherCalcColumnList);
				break;
			case DataType.Number:
				LaunchQuickCalcDialog(selected, _engine.CurrentDataSet.Name, calcColumnList, otherCalcColumnList);
				break;
			}
		}

		private void editCalcButton_ItemClick(object sender, ItemClickEventArgs e)
		{
			FactColumn fc = toadTreeList1.FocusedNode.GetFactColumn();
			List<FactColumn> calcColumnList = GetGlobalCalcCols();
			List<FactColumn> otherCalcColumnList = GetUnboundedCalcCols();
			EditExpressionEditor(fc, calcColumnList, otherCalcColumnList);
		}

		private void deleteCalcButton_ItemClick(object sender, ItemClickEventArgs e)
		{
			FactColumn fc = toadTreeList1.FocusedNode.GetFactColumn();
			DeleteColumn(fc);
		}

		/// <summary>
		/// True when the current dataset can resolve the column to a root source column.
		/// </summary>
		public bool FindRootFactColumn(FactColumn factColumn)
		{
			return _engine.CurrentDataSet.getRootFactColumn(factColumn) != null;
		}

		/// <summary>
		/// When called off the UI thread, re-enters itself on the UI thread through Invoke, which
		/// blocks until the dialog work finishes, and returns that result. Returns null when there
		/// is no column, the source is gone, the source has no values, the dialog is cancelled, or
		/// the data type is not handled.
		/// </summary>
		public FactColumn CreateGroupItem(FactColumn factcolumn)
		{
			if (InvokeRequired)
			{
				FactColumn returnColumnGrp = null;
				Invoke((MethodInvoker)delegate
				{
					returnColumnGrp = CreateGroupItem(factcolumn);
				});
				return returnColumnGrp;
			}
			FactColumn newFC = null;
			using (new Busy())
			{
				if (factcolumn != null)
				{
					DataSetFact dsf = _engine.CurrentDataSet;
					// The rollup is always built on the root source column, not on a derived view
					// of it.
					FactColumn srcColumn = dsf.getRootFactColumn(factcolumn);
					if (srcColumn == null)
					{
						MessageBox.Show(this, "Source Column has been deleted from application.", Res.AppName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return null;
					}
					if (srcColumn.DataType == DataType.Text)
					{
						ValueGroupManagerString frm = new ValueGroupManagerString(srcColumn)
						{
							DimTree = this,
							GroupFactColumn = dsf.FactColumns.FindGroupValueColumn(srcColumn.GUID),
							IMDDB = CurrentWorkBook.IMDDB,
							CurrentWorkBook = CurrentWorkBook
						};
						MirandaList<FactColumn> cols = new MirandaList<FactColumn> { srcColumn };
						// Fetches the source's filter values to check whether any non-empty value
						// exists before the dialog opens.
						DataTable checkValue = frm.IMDDB.GetData(cols, ResultType.FilterValues);
						if (checkValue.Rows.Count > 0)
						{
							bool noValuePresent = true;
							for (int i = 0; i < checkValue.Rows.Count; i++)
							{
								// Convert.ToString turns DBNull into an empty string, so null
								// cells count as having no value.
								if (Convert.ToString(checkValue.Rows[i][0]) != string.Empty)
								{
									noValuePresent = false;
									break;
								}
							}
							if (noValuePresent)
							{
								MessageBox.Show(this, "Unable to create a rollup as column [" + srcColumn.FriendlyName + "] does not contain any values.", Res.AppName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								return null;
							}
							if (frm.ShowDialog(Global.MainForm) != System.Windows.Forms.DialogResult.OK)
							{
								return null;
							}
							newFC = frm.GroupFactColumn;
							if (newFC != null)
							{
								newFC.IsCalcualtionUpdated = true;
								// A group saved with no groups is treated as removal: the existing
								// configured column is dropped and unregistered. If it was never
								// configured, null is returned.
								if (frm.GroupFactColumn.ColumnStringGroupsList.Count == 0)
								{
									FactColumn temp2 = dsf.FactColumnsViewConfigured.FindByGUID(newFC);
									if (temp2 != null)
									{
										dsf.FactColumnsViewConfigured.Remove(temp2);
										CurrentWorkBook.IMDDB.UnregisterFactColumn(newFC);
										Refresh();
									}
									else
									{
										newFC = null;
									}
								}
								else if (dsf.FactColumns.FindByGUID(newFC) == null)
								{
									dsf.FactColumnsViewConfigured.Add(newFC);
									Refresh();
								}
							}
							else
							{
								// When the manager returns no group for a non-group column, the
								// source's existing value-group column is looked up and removed.
								if (factcolumn.CalcType != CalculationTypes.ValueGroup)
								{
									newFC = dsf.FactColumns.FindGroupValueColumn(srcColumn.GUID);
								}
								if (newFC != null)
								{
									dsf.FactColumnsViewConfigured.Remove(dsf.FactColumnsViewConfigured.FindByGUID(newFC));
									CurrentWorkBook.IMDDB.UnregisterFactColumn(newFC);
									Refresh();
								}
							}
						}
						else
						{
							MessageBox.Show(this, "Unable to create a rollup as column [" + srcColumn.FriendlyName + "] does not contain any values.", Res.AppName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						}
					}
					else if (srcColumn.DataType == DataType.Number || (srcColumn.DataType == DataType.Date && factcolumn.DateViewOption == DateOptionView.None) || (srcColumn.DataType == DataType.DateTime && factcolumn.DateViewOption == DateOptionView.HourOfDay))
					{
						List<string> values = CurrentWorkBook.IMDDB.getDistinctStringValues(srcColumn);
						// Requires at least one non-empty distinct value; an all-empty column
						// shows the "no values" message instead.
						if (values.Any((string s) => s.Length > 0))
						{
							using (ValueGroupManagerNumeric numpopup = new ValueGroupManagerNumeric(srcColumn, CurrentWorkBook.IMDDB)
							{
								DataSetFact = dsf,
								DimensionTreeUC1 = this
							})
							{
								ValueGroupFactColumn existinvalueGroup = dsf.FindValueGroupColumnBySourceColumnGuid(srcColumn.GUID);
								// The "place ungrouped values in Other" box starts from the
								// existing group's setting, or unchecked when there is none.
								numpopup.chkPlaceAllUngroupVals.Checked = existinvalueGroup?.IsPlacedOtherGroup ?? false;
								if (numpopup.ShowDialog(Global.MainForm) == System.Windows.Forms.DialogResult.OK)
								{
									newFC = numpopup.GroupFactColumn;
								}
							}
						}
						else
						{
							MessageBox.Show(this, $"Unable to create a rollup as column [{srcColumn.FriendlyName}] does not contain any values.", Res.AppName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						}
					}
				}
			}
			return newFC;
		}

		/// <summary>
		/// Searches available columns plus calculated columns for expressions that reference
		/// fcToCheck. A null column has no references.
		/// </summary>
		public bool HasReferences(FactColumn fcToCheck)
		{
			MirandaList<FactColumn> fcList = new MirandaList<FactColumn>();
			fcList.AddRange(_engine.AvailableCols);
			fcList.AddRange(_calcCols);
			if (fcToCheck == null)
			{
				return false;
			}
			return fcList.GetFactColumnsWithExpressionsThatReferenceThisColumn(fcToCheck).Count > 0;
		}

		public bool CheckForNameDuplication(string groupName)
		{
			// A name counts as taken when it equals either the display name or the internal name
			// of a column in the current dataset.
			FactColumn ds = _engine.CurrentDataSet.FactColumns.FindByNameORInternalName(groupName, groupName);
			return ds != null;
		}

		private void rollupButton_ItemClick(object sender, ItemClickEventArgs e)
		{
			FactColumn fc = GetFocusedFactColumn();
			// A non-null result is tracked in _calcCols, and the engine is rebuilt so the rollup
			// appears.
			FactColumn newFC = CreateGroupItem(fc);
			if (newFC != null)
			{
				_calcCols.Add(newFC);
				InitializeEngine(_engine, isNewDataset: true);
			}
		}

		private void Refresh_Click(object sender, ItemClickEventArgs e)
		{
			DoRefresh();
		}
	}
}
