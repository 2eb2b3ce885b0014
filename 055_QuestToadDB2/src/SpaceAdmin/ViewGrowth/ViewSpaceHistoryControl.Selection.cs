/*
 * Handles selection and context-menu behaviour for the space history view. Selecting tablespaces,
 * in the grid or in the list, refills the tables and indexes grids through SelectTablesIndexForTS
 * and then redraws all three charts once. Selecting tables or indexes redraws only that chart.
 * Tablespace menu items turn the selected rows into TRLs and run a named action on them. The
 * settings callbacks copy the configured unit into m_formatter, shared by all grids and charts,
 * and then refresh them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using Quest.Toad.Controls;
using Quest.Toad.DB2.Doe;
using Quest.Toad.DB2.Doe.Tablespace;
using Quest.Toad.DB2.Settings.LUW;
using Quest.Toad.DB2.Trl.Tablespace;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.Notification;
using Quest.Toad.Trl;
using Quest.Toad.ActionManagement;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Toad.Trl.Scripting;
using Quest.Toad.Utility;
using Quest.Common.ADONetShims;
using DevExpress.XtraPrinting;
using DevExpress.XtraCharts.Printing;
using Quest.Toad.Printing.XtraReports.DB2;

namespace Quest.Toad.DB2.SpaceAdmin.ViewGrowth {
	public partial class ViewSpaceHistoryControl : BaseUserControl , ISettingsEventSink {
		/// <summary>
		/// Records which tablespace command the last menu click chose; TSMenuItemClickEvent stores
		/// it in m_menuaction and its switch reads it back.
		/// </summary>
		private enum MenuAction
		{
			None, Reorg, Runstats, Alter, SpaceCalc, CaptureHistory
		}

		/// <summary>
		/// Builds one TablespaceTrl per selected tablespace row and maps the clicked item's name to
		/// an action name. It looks that action up and hands the TRLs to the form or utility for
		/// it. Nothing runs when no row is selected. A sender that is not a ToolStripMenuItem
		/// leaves actionname empty and m_menuaction at its previous value.
		/// </summary>
		private void TSMenuItemClickEvent(
		  object sender, EventArgs e)
		{
			GridView view = gridTablespaces.FocusedView as GridView;
			TrlCollection tsTrls = new TrlCollection();
			string actionname = String.Empty;
			bool hasSelectedRow = false;
			// hasSelectedRow is set for every selected row, including rows that are not
			// CaptureSpaceTsObject, so tsTrls can still be empty past the check below.
			foreach (int i in view.GetSelectedRows())
			{
				hasSelectedRow = true;
				CaptureSpaceTsObject tsRow = view.GetRow(i) as CaptureSpaceTsObject;
				if (tsRow != null)
				{
					string tblName = tsRow.Name;
					// The schema segment is a fixed placeholder, and the name goes through
					// TrlParser.Encode before being appended as the last path segment.
					tsTrls.Add(new TablespaceTrl(Connection.TypeTrlPath + "TABLESPACE/QUEST_SCHEMA_PLACE_HOLDER/" + TrlParser.Encode(tblName), Connection));
				}
			}
			if (hasSelectedRow)
			{
				if (sender is ToolStripMenuItem)
				{
					if (((ToolStripMenuItem)sender).Name == mitmAlterTS.Name)
					{
						m_menuaction = MenuAction.Alter;
						actionname = "DB2.AlterTablespaceLUW";
					}
					else if (((ToolStripMenuItem)sender).Name == mitmRunstatsTS.Name)
					{
						m_menuaction = MenuAction.Runstats;
						actionname = "DB2.RunstatsTablespaceLUW";
					}
					else if (((ToolStripMenuItem)sender).Name == mitmReorgTS.Name)
					{
						m_menuaction = MenuAction.Reorg;
						actionname = "DB2.ReorgTablespaceTableLUW";
					}
					else if (((ToolStripMenuItem)sender).Name == mitmSpaceCalcTS.Name)
					{
						m_menuaction = MenuAction.SpaceCalc;
						actionname = "DB2.SpaceCalculatorLUW";
					}
                    else if (((ToolStripMenuItem)sender).Name == mitmCaptureHistoryTS.Name)
                    {
                        m_menuaction = MenuAction.CaptureHistory;
                        actionname = "DB2.CaptureSpaceHistoryLUW";
                    }
                    else
					{
						// An unknown item leaves actionname empty; if a lookup still returns an
						// entry, the default case returns without running anything.
						m_menuaction = MenuAction.None;
					}
				}

				// A null lookup result skips the dispatch entirely.
				ActionEntry actionTS = ActionManager.GetActionByName(actionname);
				if (actionTS != null)
				{
					switch (m_menuaction)
					{
						case MenuAction.Alter:
							// With two or more TRLs the multi-object editor is used, and it gets
							// an extra list TRL built at the TABLESPACE level; one or zero TRLs go
							// to the single-object Alter.
							if (tsTrls.Count > 1)
							{
								TrlParser parser = new TrlParser(this.Connection.TypeTrl.Location + "TABLESPACE");
								ITrl tstrl = new TablespaceListSQLTrl(parser, this.Connection);
								TablespaceEditorMulti.AlterTS(actionTS, tsTrls.ToArray(), tstrl);
							}
							else
								DB2DoeFormWithControllerSupport.Alter(actionTS, tsTrls.ToArray());
							break;
						case MenuAction.Runstats:
							BaseUtilForm.Execute(actionTS, tsTrls.ToArray());
							break;
						case MenuAction.Reorg:
							BaseUtilForm.Execute(actionTS, tsTrls.ToArray());
							break;
						case MenuAction.SpaceCalc:

							DB2SpaceCalcForm.CreateForm(actionTS, tsTrls.ToArray());
							break;
						case MenuAction.CaptureHistory:
                            BaseUtilForm.Execute(actionTS, tsTrls.ToArray());
                            break;
						default:
							return;
					}
				}
			}
		}

		private void gridviewTablespaces_SelectionChanged(
		  object sender,
		  DevExpress.Data.SelectionChangedEventArgs e)
		{
			// Reorg and Runstats work on exactly one tablespace; the other menu items are not
			// enabled or disabled here.
			mitmReorgTS.Enabled = gridviewTablespaces.SelectedRowsCount == 1;
			mitmRunstatsTS.Enabled = gridviewTablespaces.SelectedRowsCount == 1;

			// Detached so the ClearSelection and SelectRow calls in SelectTablesIndexForTS do not
			// run the table and index chart handlers; they are reattached right after.
			gridviewTables.SelectionChanged -= gridviewTables_SelectionChanged;
			gridviewIndexes.SelectionChanged -= gridviewIndexes_SelectionChanged;
			SelectTablesIndexForTS();
			gridviewTables.SelectionChanged += gridviewTables_SelectionChanged;
			gridviewIndexes.SelectionChanged += gridviewIndexes_SelectionChanged;
			
			// The charts are redrawn once, after both grids have been repopulated.
			this.SetTsChart();
			this.SetTableChart();
			this.SetIndexChart();
		}

		private void tablespacesList1_SelectionChanged(
		  object sender,
		  EventArgs e)
		{
            // Returns the range control to a window near the end of the axis before the data
            // changes.
            this.ResetRangeSelection();

            mitmReorgTS.Enabled = gridviewTablespaces.SelectedRowsCount == 1;
			mitmRunstatsTS.Enabled = gridviewTablespaces.SelectedRowsCount == 1;

			gridviewTables.SelectionChanged -= gridviewTables_SelectionChanged;
			gridviewIndexes.SelectionChanged -= gridviewIndexes_SelectionChanged;
			// Shows the list's current selection as text in the popup editor.
			this.popupContainerEdit1.EditValue = this.tablespacesList1.GetSelectionString(null);
			SelectTablesIndexForTS();
			gridviewTables.SelectionChanged += gridviewTables_SelectionChanged;
			gridviewIndexes.SelectionChanged += gridviewIndexes_SelectionChanged;
			
			this.SetTsChart();
			this.SetTableChart();
			this.SetIndexChart();
		}

		/// <summary>
		/// Turns automatic scaling back on for the X axis of the range chart and then selects a
		/// window around its maximum. For example, a MaxValueInternal of 100 gives a range built
		/// from 104 and 88. A null diagram is skipped.
		/// </summary>
		private void ResetRangeSelection()
		{
			XYDiagram dg = (XYDiagram)this.ChartOfDataRangeControl.Diagram;
			if (dg != null)
			{
				dg.AxisX.VisualRange.Auto = true;
				this.rangeControlUsedData.SelectedRange = new DevExpress.XtraEditors.RangeControlRange(dg.AxisX.VisualRange.MaxValueInternal + 4, dg.AxisX.VisualRange.MaxValueInternal - 12);
			}
		}

		/// <summary>
		/// The table prediction checkbox is enabled for zero or one selected table and disabled for
		/// several.
		/// </summary>
		private void gridviewTables_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
		{
			int[] rows = gridviewTables.GetSelectedRows();
			if (rows.Length > 1)
			{
				this.chkTBShowPrediction.Enabled = false;
			}
			else
			{
				this.chkTBShowPrediction.Enabled = true;
			}
			SetTableChart();
		}

		/// <summary>
		/// Same rule for indexes: prediction is available only when at most one index is selected.
		/// </summary>
		private void gridviewIndexes_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
		{
			int[] rows = gridviewIndexes.GetSelectedRows();
			if (rows.Length > 1)
			{
				this.chkIXShowPrediction.Enabled = false;
			}
			else
			{
				this.chkIXShowPrediction.Enabled = true;
			}
			SetIndexChart();
		}

		/// <summary>
		/// Chooses the objects to show based on the type of the first input TRL, so m_inputtrls
		/// must not be empty. For TABLE it keeps input tables that match by schema and name, plus
		/// their indexes. For INDEX it keeps the input indexes and their tables. Any other type
		/// collects tables and indexes related to each tablespace selected in tablespacesList1.
		/// </summary>
		private void SelectTablesIndexForTS()
		{
			List<CaptureSpaceTableObject> tablesVisible = new List<CaptureSpaceTableObject>();
			List<CaptureSpaceIndexObject> indexesVisible = new List<CaptureSpaceIndexObject>();
			string selectedType = this.m_inputtrls[0].Parser.Type;
			switch (selectedType)
			{
				case "TABLE":
					List<CaptureSpaceTableObject> tablesTemp = m_tables.FindAll(t => m_inputtrls.Exists(trl =>
						{
							return trl.Parser.Schema == t.Schema && trl.Name == t.Name && trl.Parser.Type == "TABLE";
						}));
					tablesVisible.AddRange(tablesTemp);
					List<CaptureSpaceIndexObject> ixes = m_indexes.FindAll(i => tablesTemp.Exists(
						tt => tt.Schema == i.TableSchema && tt.Name == i.TableName));
					indexesVisible.AddRange(ixes);
					break;
				case "INDEX":
					List<CaptureSpaceIndexObject> indexesTemp = m_indexes.FindAll(i => m_inputtrls.Exists(trl =>
						{
							return trl.Parser.Schema == i.Schema && trl.Name == i.Name && trl.Parser.Type == "INDEX";
						}));
					indexesVisible.AddRange(indexesTemp);
					List<CaptureSpaceTableObject> tbls = m_tables.FindAll(t => indexesTemp.Exists(
						i => i.TableName == t.Name && i.TableSchema == t.Schema));
					tablesVisible.AddRange(tbls);
					break;
				default:
					foreach (CaptureSpaceTsObject _tsRow in this.tablespacesList1.SelectedItems.Values.ToList())
					{
						List<CaptureSpaceTableObject> tablesInTs = m_tables.FindAll(t =>
						t.IsRelatedTablespace(_tsRow.TablespaceName, _tsRow.TablespacePartition));
						tablesVisible.AddRange(tablesInTs);

						List<CaptureSpaceIndexObject> indexesInTs = m_indexes.FindAll(i =>
						i.IsRelatedTablespace(_tsRow.TablespaceName, _tsRow.TablespacePartition));
						indexesVisible.AddRange(indexesInTs);
					}
					break;
			}

			// Distinct drops objects gathered more than once, for example one related to several
			// selected tablespaces, using the objects' own equality.
			this.gridTables.DataSource = tablesVisible.Distinct().ToList();
			this.gridIndexes.DataSource = indexesVisible.Distinct().ToList();

			this.gridviewTables.ClearSelection();
			this.gridviewIndexes.ClearSelection();
			// Preselects at most the first 17 rows; 30 tables select rows 0 to 16, and 5 tables
			// select all 5.
			for (int i = 0; i < gridviewTables.RowCount && i < 17; i++)
			{
				gridviewTables.SelectRow(i);
			}
			for (int i = 0; i < gridviewIndexes.RowCount && i < 17; i++)
			{
				gridviewIndexes.SelectRow(i);
			}

			// With several tablespaces, item 1 is forced, its change handler is called directly to
			// apply it, and the date is set to tomorrow; a single tablespace goes back to item 0.
			if (tablespacesList1.SelectedItems.Count > 1)
			{
				this.cmbTSPredictionLimit.SelectedIndex = 1;
				this.cmbPredictionLimit_SelectedValueChanged(null, null);
				this.dateEditorTS.DateTime = DateTime.Now.AddDays(1);
			}
			else
			{
				this.cmbTSPredictionLimit.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// While several tablespaces are selected, switching to "Tablespace size" is cancelled;
		/// DrawItem grays item 0 under the same condition.
		/// </summary>
		private void cmbTSPredictionLimit_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
		{
			if (tablespacesList1.SelectedItems.Count > 1 && e.NewValue.ToString() == "Tablespace size")
			{
				e.Cancel = true;
			}
		}

		private void cmbTSPredictionLimit_DrawItem(object sender, DevExpress.XtraEditors.ListBoxDrawItemEventArgs e)
		{
			if (tablespacesList1.SelectedItems.Count > 1 && e.Index == 0)
			{
				e.Appearance.ForeColor = Color.Gray;
			}
		}

		/// <summary>
		/// Copies the configured unit into the shared formatter, updates the unit labels and
		/// refreshes all three grids so values are reformatted. It then redraws the charts. Nothing
		/// happens if the settings object is null.
		/// </summary>
		public void SettingsChanged(object sender, EventArgs args)
		{
			SpaceAdminSettingsLUW custom = DB2Settings.Instance.LUWSettings.SpaceAdminSettings;
			if (custom != null)
			{
				m_formatter.Unit = custom.Unit;
				UpdateUIbySettings();
				
				gridTablespaces.RefreshDataSource();
				gridTables.RefreshDataSource();
				gridIndexes.RefreshDataSource();
				this.SetTsChart();
				this.SetTableChart();
				this.SetIndexChart();
			}
		}
		/// <summary>
		/// Each size label shows the formatter's short unit name.
		/// </summary>
		private void UpdateUIbySettings()
		{
			this.lblTSMB.Text = m_formatter.UnitShort;
			this.lblTBMB.Text = m_formatter.UnitShort;
			this.lblIXMB.Text = m_formatter.UnitShort;
		}
		/// <summary>
		/// Does the same as SettingsChanged except that the unit labels are not updated.
		/// </summary>
		public void RevertSettings(object sender, EventArgs args)
		{
			SpaceAdminSettingsLUW custom = DB2Settings.Instance.LUWSettings.SpaceAdminSettings;
			if (custom != null)
			{
				m_formatter.Unit = custom.Unit;
				gridTablespaces.RefreshDataSource();
				gridTables.RefreshDataSource();
				gridIndexes.RefreshDataSource();
				this.SetTsChart();
				this.SetTableChart();
				this.SetIndexChart();
			}
		}

		/// <summary>
		/// Picks the tables or indexes grid by the menu item's name and selects every row of its
		/// focused view; any other item is ignored.
		/// </summary>
		private void GridItemSelectAll(
		  object sender,
		  EventArgs e)
		{
			GridView view;
			if (((ToolStripMenuItem)sender).Name == mitmSelectallTB.Name)
			{
				view = gridTables.FocusedView as GridView;
			}
			else if (((ToolStripMenuItem)sender).Name == mitmSelectAllIX.Name)
			{
				view = gridIndexes.FocusedView as GridView;
			}
			else
			{
				return;
			}
			if (view != null)
			{
				view.SelectAll();
			}
		}

		/// <summary>
		/// Mirror of GridItemSelectAll that clears the selection of the chosen grid's focused view
		/// instead.
		/// </summary>
		private void GridItemUnselectAll(
		  object sender,
		  EventArgs e)
		{
			GridView view;
			if (((ToolStripMenuItem)sender).Name == mitmUnselectAllTB.Name)
			{
				view = gridTables.FocusedView as GridView;
			}
			else if (((ToolStripMenuItem)sender).Name == mitmUnselectAllIX.Name)
			{
				view = gridIndexes.FocusedView as GridView;
			}
			else
			{
				return;
			}
			if (view != null)
			{
				view.ClearSelection();
			}
		}
	}
}
