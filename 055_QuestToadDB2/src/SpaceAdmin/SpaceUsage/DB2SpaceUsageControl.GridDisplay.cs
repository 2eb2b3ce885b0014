/*
 * Formats and edits the DB2 space usage grids for tablespaces, partitions (DPF), containers,
 * tables and indexes, converting raw page counts into the unit chosen in the space admin settings.
 * A single shared m_formatter does every conversion, and its PageSize is set just before each
 * conversion, so any code that converts must set the page size first. Unbound column handlers
 * supply values, header and footer draw handlers swap unit placeholders for the unit's short name,
 * and custom summaries total only Existing and New tables and indexes. SettingsChanged reapplies
 * the unit and refreshes every grid and chart; menu, tooltip and history handlers complete the
 * file.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Quest.Toad.Controls;
using Quest.Toad.Notification;
using Quest.Toad.Db;
using Quest.Toad.Settings;
using Quest.Toad.Util;
using Quest.Toad.Trl;
using Quest.Toad.DB2.SpaceAdmin.ViewGrowth;
using Quest.Toad.DB2.SpaceAdmin.Reorg;
using Quest.Toad.DB2.SpaceAdmin.Runstats;
using Quest.Toad.DB2.Settings;
using Quest.Toad.DB2.Settings.LUW;
using Quest.Toad.DB2.Trl.LUWDatabase;

using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Data;
using DevExpress.XtraGrid;


namespace Quest.Toad.DB2.SpaceAdmin.SpaceUsage
{
    public partial class DB2SpaceUsageControl: BaseUserControl, ISettingsEventSink, IDB2SpaceUsageControl
    {
        #region Event Handlers
        /// <summary>
        /// Replaces the free pages text for SMS tablespaces whose value is still zero, but only
        /// when the buffer pool monitor has been checked and found enabled. In that case the zero
        /// means the figure has not been loaded yet, not that the tablespace is full.
        /// </summary>
        private void gridviewTablespaces_CustomColumnDisplayText(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e)
        {
            if (e.Column.FieldName == colTSFreePages.FieldName)
            {
                // The row is found through the list source index, because the grid supplies that
                // index rather than a row handle.
                SpaceAdminTablespace ts = (SpaceAdminTablespace)gridviewTablespaces.GetRow(gridviewTablespaces.GetRowHandle(e.ListSourceRowIndex));

                if (ts != null && ts.SMS && m_buffmonchecked && m_buffmonenabled && System.Convert.ToInt64(e.Value) == 0)
                {
                    e.DisplayText = "<select row to load data>";
                } 
            }
        }
        private void toolTipController1_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
		{
			// Only the tablespaces grid gets this tooltip; any other control leaves e.Info alone.
			if (e.SelectedControl != gridTablespaces)
			{
				return;
			}

			ToolTipControlInfo info = null;
			var view = gridTablespaces.GetViewAt(e.ControlMousePosition) as GridView;

			if (view == null)
			{
				return;
			}

			// Only the row indicator area shows a tooltip; a hit anywhere else leaves info null,
			// so no tooltip appears.
			GridHitInfo gridHitInfo = view.CalcHitInfo(e.ControlMousePosition);
			if (gridHitInfo.HitTest == GridHitTest.RowIndicator)
			{
				// The row handle is used directly as an index into Tablespaces.
				SpaceAdminTablespace ts = Tablespaces[gridHitInfo.RowHandle];

				if (ts.Alert)
				{
					string text = Global.GetString("Turn on the BUFFERPOOL database manager monitor switch to display SMS information");
					info = new ToolTipControlInfo(ts, text);
				} 
			}

			// Assigning null hides any tooltip that was showing.
			e.Info = info;
		}
		private void gridviewTablespaces_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
		{
			// Reorg and runstats act on exactly one tablespace, so both menu items are disabled
			// for zero or several selected rows.
			mitmReorgTS.Enabled = (gridviewTablespaces.SelectedRowsCount == 1);
			mitmRunstatsTS.Enabled = (gridviewTablespaces.SelectedRowsCount == 1);
		}
        /// <summary>
        /// Fills the {unit} and {unit2} placeholders in column captions while the header is
        /// painted. Painting it here and setting Handled stops the grid from also drawing the raw
        /// caption. If m_formatter is null, nothing is replaced and the caption is painted as
        /// written.
        /// </summary>
        private void SpaceUnitCustomDrawColumnHeader(object sender, DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventArgs e)
        {
            if (e.Column == null) { return; }

            // In database mode the page columns keep page counts, so {unit} becomes "Pages" except
            // on the exact caption "Free {unit}", whose values are converted. {unit2} marks the
            // calculated columns, which always show the chosen unit.
            if (SpaceUsageDatabaseMode)
            {
                if (m_formatter != null)
                {
                    if (e.Column.Caption.Contains("{unit}"))
                    {
                        if (e.Column.Caption == "Free {unit}")
                        {
                            e.Info.Caption = e.Column.Caption.Replace("{unit}", m_formatter.UnitShort);
                        }
                        else
                        {
                            e.Info.Caption = e.Column.Caption.Replace("{unit}", "Pages");
                        }
                        e.Painter.DrawObject(e.Info);
                        e.Handled = true;
                    }
                    else if (e.Column.Caption.Contains("{unit2}"))
                    {
                        e.Info.Caption = e.Column.Caption.Replace("{unit2}", m_formatter.UnitShort);
                        e.Painter.DrawObject(e.Info);
                        e.Handled = true;
                    }
                }
            }
            else 
            {
                // Outside database mode every {unit} caption takes the chosen unit, e.g. "Used
                // {unit}" with unit short name MB is drawn as "Used MB".
                if (e.Column.Caption.Contains("{unit}") && m_formatter != null)
                {
                    e.Info.Caption = e.Column.Caption.Replace("{unit}", m_formatter.UnitShort);
                    e.Painter.DrawObject(e.Info);
                    e.Handled = true;
                }
            }           
        }

        /// <summary>
        /// Partition header version of the placeholder swap: every {unit} caption takes the
        /// formatter's short unit name, with no database mode split.
        /// </summary>
        private void SpaceUnitDPFCustomDrawColumnHeader(object sender, DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventArgs e)
        {
            if (e.Column == null) { return; }

            if (e.Column.Caption.Contains("{unit}") && m_formatter != null)
            {
                e.Info.Caption = e.Column.Caption.Replace("{unit}", m_formatter.UnitShort);
                e.Painter.DrawObject(e.Info);
                e.Handled = true;
            }
        }

		/// <summary>
		/// Supplies values for the tablespace unbound columns from the row object. The page size
		/// must be set on the shared formatter before any conversion, because tablespaces in one
		/// grid can have different page sizes.
		/// </summary>
		private void gridviewTablespaces_CustomUnboundColumnData(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs e)
		{
			GridView view = (GridView)sender;
			SpaceAdminTablespace ts = (SpaceAdminTablespace)e.Row;
			if (ts != null && e.IsGetData)
			{
				m_formatter.PageSize = ts.PageSize;
				// With m_spacecalcmode on, the three page columns show converted amounts; with it
				// off, they show the raw page counts.
				if (m_spacecalcmode)
				{

					if (e.Column == colTSUsedPages)
					{
						e.Value = m_formatter.ConvertPagesToUnit(ts.UsedPages);
					}
					else if (e.Column == colTSTotalPages)
					{
						e.Value = m_formatter.ConvertPagesToUnit(ts.TotalPages);
					}
                    else if (e.Column == colTSFreePages)
                    {
                        e.Value = m_formatter.ConvertPagesToUnit(ts.FreePages);
                    }
				
                }
				else
				{

					if (e.Column == colTSUsedPages)
					{
						e.Value = ts.UsedPages;
					}
					else if (e.Column == colTSTotalPages)
					{
						e.Value = ts.TotalPages;
					}
                    else if (e.Column == colTSFreePages)
                    {
                        e.Value = ts.FreePages;
                    }
				}

				// The calculated total and used columns are converted in every mode; this second
				// chain runs after the first, so its value is what the grid receives.
				if (e.Column == colTSCalcTotal)
				{
					e.Value = m_formatter.ConvertPagesToUnit(ts.TSCalcTotal);
				}
				else if (e.Column == colTSCalcUsed)
				{
					e.Value = m_formatter.ConvertPagesToUnit(ts.TSCalcUsed);
				}
                else if (e.Column == colTSFreePages)
                {
                    e.Value = m_formatter.ConvertPagesToUnit(ts.FreePages);
                }		
            }
		}

        /// <summary>
        /// Fills the partition grid's calculated columns. Page counts are converted from pages,
        /// while the file system sizes are converted from bytes, still passing the page size the
        /// formatter needs.
        /// </summary>
        private void gridviewDPF_CustomUnboundColumnData(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs e)
        {
            GridView view = (GridView)sender;
            SpaceAdminTablespaceDPF ts = (SpaceAdminTablespaceDPF)e.Row;
            if (ts != null && e.IsGetData)
            {
                m_formatter.PageSize = ts.PageSize;

                if (e.Column == colDPFCalcTotal)
                {

                    e.Value = m_formatter.ConvertPagesToUnit(ts.TotalPages);


                }
                else if (e.Column == colDPFCalcUsable)
                {

                    e.Value = m_formatter.ConvertPagesToUnit(ts.UsablePages);
                               
                }
                else if (e.Column == colDPFFSTotalSize)
                {

                    e.Value = m_formatter.ConvertBytesToUnit(ts.FSTotalSizeInternal, ts.PageSize);

                }
                else if (e.Column == colDPFFSUsedSize)
                {

                    e.Value = m_formatter.ConvertBytesToUnit(ts.FSUsedSizeInternal, ts.PageSize);

                }

            }
        }
        /// <summary>
        /// Reads and writes container sizes. Reads always return raw page counts. Writes take the
        /// editor's value in the display unit and turn it back into pages before storing it on the
        /// container.
        /// </summary>
        private void gridviewCntr_CustomUnboundColumnData(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs e)
        {
            GridView view = (GridView)sender;
            SpaceAdminContainer cntr = (SpaceAdminContainer)e.Row;
            if (cntr != null)
            {
                if (e.IsGetData)
                {
                    if (e.Column == colC2TotalPages)
                    {
                        e.Value = cntr.TotalPages;
                    }
                    else if (e.Column == colC2UsablePages)
                    {
                        e.Value = cntr.UsablePages;
                    }
                }
                // The write path runs inside BeginSort/EndSort so that the grid re-sorts once,
                // after the container value has changed.
                if (e.IsSetData)
                {
                    view.BeginSort();
                    {
                        // Containers belong to the selected tablespace (Tablespaces[TS_IDX]), so
                        // its page size is used for every container row.
                        m_formatter.PageSize = Tablespaces[TS_IDX].PageSize;
                        long currentPages = 0;
                        if (e.Column == colC2TotalPages)
                        {
                            currentPages = cntr.TotalPages;
                        }
                        else if (e.Column == colC2UsablePages)
                        {
                            currentPages = cntr.UsablePages;
                        }

                        long newPages = 0;
                        // The new value comes from the active editor rather than e.Value, because
                        // ShownEditor put the amount there in the display unit.
                        decimal newUnits = Convert.ToDecimal(((GridView)sender).ActiveEditor.EditValue);
                        if (m_formatter.Unit == SpaceAdminUnitEnum.Pages)
                        {
                            // In Pages mode the decimal is rounded by Convert.ToInt64, which
                            // rounds half to even: 250.5 gives 250 and 251.5 gives 252.
                            newPages = Convert.ToInt64(newUnits);
                        }
                        else
                        {
                            newPages = m_formatter.ConvertUnitToPages(newUnits, Tablespaces[TS_IDX].PageSize);
                        }

                        // Altered is set only when the page count really changes, so re-entering
                        // the same amount does not mark the container as modified.
                        if (!Object.Equals(newPages, currentPages))
                        {
                            if (e.Column == colC2TotalPages)
                            {
                                cntr.TotalPages = newPages;
                            }
                            else if (e.Column == colC2UsablePages)
                            {
                                cntr.UsablePages = newPages;
                            }
                            cntr.Altered = true;
                        }
                    }
                    view.EndSort();
                }
            }
        }

        /// <summary>
        /// When an editor opens on a container size cell, replaces the page count with the same
        /// amount in the display unit. The write path in gridviewCntr_CustomUnboundColumnData
        /// converts it back. In Pages mode the raw value already matches, so nothing is done.
        /// </summary>
        private void gridviewCntr_ShownEditor(object sender, EventArgs e)
        {
            if (m_formatter.Unit == SpaceAdminUnitEnum.Pages)
            {
                return;
            }

            GridView view = (GridView)sender;
            SpaceAdminContainer cntr = (SpaceAdminContainer)view.GetRow(view.FocusedRowHandle);
            if (cntr != null)
            {
                long currentPages = 0;
                // A focused column that is neither size column leaves currentPages at 0, so the
                // editor shows a converted zero.
                if (view.FocusedColumn == colC2TotalPages)
                {
                    currentPages = cntr.TotalPages;
                }
                else if (view.FocusedColumn == colC2UsablePages)
                {
                    currentPages = cntr.UsablePages;
                }
                view.ActiveEditor.EditValue = m_formatter.ConvertPagesToUnit(currentPages, Tablespaces[TS_IDX].PageSize);                
            }
        }

        /// <summary>
        /// Rewrites footer summary text as a whole number with thousands separators, followed by a
        /// word taken from the column caption and the unit's short name.
        /// </summary>
        private void Grid_CustomDrawFooterCell(object sender, DevExpress.XtraGrid.Views.Grid.FooterCellCustomDrawEventArgs e)
        {
            if (e.Info.Value == null)
            {
                return;
            }

            // A null summary value returns early, so the default footer text stays.
            decimal sum = Convert.ToDecimal(e.Info.Value);
            
            SpaceAdminUnitEnum units = m_formatter.Unit;
            decimal dispVal;

            // In database mode the summed column values are already in the display unit. Otherwise
            // the sum is in pages and is converted with the selected tablespace's page size.
            if (SpaceUsageDatabaseMode)
            {
                dispVal = sum;
            }
            else
            {
                dispVal = m_formatter.ConvertPagesToUnit(Convert.ToInt64(sum), Tablespaces[TS_IDX].PageSize);
            }

            // Both case groups produce the same text. A unit value not listed here leaves the
            // grid's default footer text.
            switch (m_formatter.Unit)
            {
                case SpaceAdminUnitEnum.Bytes:
                case SpaceAdminUnitEnum.Pages:
                    // Captions are checked in the order Total, Usable, Used. For a caption such as
                    // "Used {unit}" with unit MB and a value of 1234.6, the footer reads "1,235
                    // Used MB" under an English culture.
                    if (e.Info.Column.Caption.Contains("Total"))
                    {
                        e.Info.DisplayText = String.Format("{0:n0} Total {1}", dispVal, m_formatter.UnitShort);
                    }
                    else if (e.Info.Column.Caption.Contains("Usable"))
                    {
                        e.Info.DisplayText = String.Format("{0:n0} Usable {1}", dispVal, m_formatter.UnitShort);
                    }
                   else if (e.Info.Column.Caption.Contains("Used"))
                    {
                        e.Info.DisplayText = String.Format("{0:n0} Used {1}", dispVal, m_formatter.UnitShort);
                    }
                    else
                   {
                       e.Info.DisplayText = String.Format("{0:n0} {1}", dispVal, m_formatter.UnitShort);
                   }
                    break;
                case SpaceAdminUnitEnum.Kilobytes:
                case SpaceAdminUnitEnum.Megabytes:
                case SpaceAdminUnitEnum.Gigabytes:
                    if (e.Info.Column.Caption.Contains("Total"))
                    {
                        e.Info.DisplayText = String.Format("{0:n0} Total {1}", dispVal, m_formatter.UnitShort);
                    }
                    else if (e.Info.Column.Caption.Contains("Usable"))
                    {
                        e.Info.DisplayText = String.Format("{0:n0} Usable {1}", dispVal, m_formatter.UnitShort);
                    }
                    else if (e.Info.Column.Caption.Contains("Used"))
                    {
                        e.Info.DisplayText = String.Format("{0:n0} Used {1}", dispVal, m_formatter.UnitShort);
                    }
                    else
                    {
                        e.Info.DisplayText = String.Format("{0:n0} {1}", dispVal, m_formatter.UnitShort);
                    }
                
                break;
            }
            // Writes back the unit saved at the top, leaving the shared formatter's unit as it was
            // before this handler.
            m_formatter.Unit = units;            
        }

        /// <summary>
        /// Custom footer totals for the tables grid. The grid calls this with Start, then Calculate
        /// once per row, then Finalize for each summary item. The running sums live in fields, and
        /// Start zeroes both of them at the start of each item's pass.
        /// </summary>
        private void gridViewTables_CustomSummaryCalculate(object sender, DevExpress.Data.CustomSummaryEventArgs e)
        {
            string fieldname = ((GridSummaryItem)e.Item).FieldName;
            if (e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Start)
            {
                // When the calculation starts, initialize private field
                m_iTotalTablePagesSum = 0;
                m_iUsedTablePagesSum = 0;                
            }

            if (e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Calculate)
            {

                if (((GridSummaryItem)e.Item).FieldName == "TotalPages")
                {
                    // Each row is read from the view by its handle; only
                    // existing and new tables count, so rows in other states stay out of the
                    // footer.
                    SpaceAdminTable t = (SpaceAdminTable)((GridView)sender).GetRow(e.RowHandle);
                    if (t.Status == ObjectStatusEnum.Existing || t.Status == ObjectStatusEnum.New)
                    { 
                        // Each value is converted with Convert.ToInt32 before it is added.
                        m_iTotalTablePagesSum += Convert.ToInt32(e.FieldValue);
                    }
                }
                if (((GridSummaryItem)e.Item).FieldName == "UsedPages")
                {
                    SpaceAdminTable t = (SpaceAdminTable)((GridView)sender).GetRow(e.RowHandle);
                    if (t.Status == ObjectStatusEnum.Existing || t.Status == ObjectStatusEnum.New)
                    { 
                        m_iUsedTablePagesSum += Convert.ToInt32(e.FieldValue);
                    }
                }
            }
            if (e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Finalize)
            {
                
                // Finalize passes the field's running sum to the grid as that footer's total.
                if (((GridSummaryItem)e.Item).FieldName == "TotalPages")
                {
                    e.TotalValue = m_iTotalTablePagesSum;
                }

                if (((GridSummaryItem)e.Item).FieldName == "UsedPages")
                {
                    e.TotalValue = m_iUsedTablePagesSum;
                }
            }
        }

        /// <summary>
        /// Same Start, Calculate and Finalize sequence as the tables summary, but for index rows,
        /// counting only indexes whose status is Existing or New.
        /// </summary>
        private void gridViewIndexes_CustomSummaryCalculate(object sender, DevExpress.Data.CustomSummaryEventArgs e)
        {
            string fieldname = ((GridSummaryItem)e.Item).FieldName;
            if (e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Start)
            {
                // When the calculation starts, initialize private field
                m_iTotalIndexPagesSum = 0;
                m_iUsedIndexPagesSum = 0;
            }

            if (e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Calculate)
            {
                if (((GridSummaryItem)e.Item).FieldName == "TotalPages")
                {
                    SpaceAdminIndex ix = (SpaceAdminIndex)((GridView)sender).GetRow(e.RowHandle);
                    // Index rows in any other status are left out of the index footer totals.
                    if (ix.Status == ObjectStatusEnum.Existing || ix.Status == ObjectStatusEnum.New)
                    { 
                        m_iTotalIndexPagesSum += Convert.ToInt32(e.FieldValue);
                    }
                }
                if (((GridSummaryItem)e.Item).FieldName == "UsedPages")
                {
                    SpaceAdminIndex ix = (SpaceAdminIndex)((GridView)sender).GetRow(e.RowHandle);
                    if (ix.Status == ObjectStatusEnum.Existing || ix.Status == ObjectStatusEnum.New)
                    { 
                        m_iUsedIndexPagesSum += Convert.ToInt32(e.FieldValue);
                    }
                }
            }
            if (e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Finalize)
            {
                
                if (((GridSummaryItem)e.Item).FieldName == "TotalPages")
                {
                    e.TotalValue = m_iTotalIndexPagesSum;
                }

                if (((GridSummaryItem)e.Item).FieldName == "UsedPages")
                {
                    e.TotalValue = m_iUsedIndexPagesSum;
                }
            }
        }

        /// <summary>
        /// Called when the space admin settings change. Pushes the new unit into the shared
        /// formatter, then rebuilds the column layout, display formats, grid data and charts so
        /// that everything shows the new unit. If the settings object is null, nothing changes.
        /// </summary>
        public void SettingsChanged(object sender, EventArgs args)
        {
            SpaceAdminSettingsLUW settings = DB2Settings.Instance.LUWSettings.SpaceAdminSettings;
            if (settings != null)
            {
                m_formatter.Unit = settings.Unit;

                if (SpaceUsageDatabaseMode)
                {
                    //For the database mode, hide the calculated fields if we don't need them
                    colTSCalcTotal.Visible = (settings.Unit != SpaceAdminUnitEnum.Pages);
                    colTSCalcUsed.Visible = (settings.Unit != SpaceAdminUnitEnum.Pages);
                    colDPFCalcTotal.Visible = (settings.Unit != SpaceAdminUnitEnum.Pages);
                    colDPFCalcUsable.Visible = (settings.Unit != SpaceAdminUnitEnum.Pages);
                    
                    if (settings.Unit != SpaceAdminUnitEnum.Pages)
                    {
                        // Places the calculated columns right after their page columns, e.g. if
                        // Used pages sits at visible index 3, CalcTotal moves to 4 and CalcUsed to
                        // 5.
                        colTSCalcTotal.VisibleIndex = colTSUsedPages.VisibleIndex + 1;
                        colTSCalcUsed.VisibleIndex = colTSUsedPages.VisibleIndex + 2;
                        colDPFCalcTotal.VisibleIndex = colDPFTotalPages.VisibleIndex + 1;
                        colDPFCalcUsable.VisibleIndex = colDPFUsablePages.VisibleIndex + 1;
                        gridContainers.RefreshDataSource();
                        // The partition grid is refreshed only once its data has been processed,
                        // as m_bProcessedDPF records.
                        if (m_bProcessedDPF)
                        {
                            SetDPFColFormats();
                            gridControlDPF.RefreshDataSource();
                            SetupDPFSummary();
                        }
                    }
                }              

                // Display formats are reset for the tablespace page columns in both modes, because
                // their contents can switch between raw pages and converted values.
                SetColumnDisplayFormat(colTSTotalPages);
                SetColumnDisplayFormat(colTSUsedPages);
                SetColumnDisplayFormat(colTSFreePages);

                // Refreshing the data sources makes the grids ask the unbound column handlers
                // again, so the values are recomputed with the new unit.
                gridTables.RefreshDataSource();
                gridTablespaces.RefreshDataSource();                
                gridContainers.RefreshDataSource();
                gridIndexes.RefreshDataSource();

                // The charts are rebuilt last, after the formatter unit has been set.
                SetTSChart();
                SetContainerChart();
                SetTableChart();
                SetIndexChart();
            }

        }

        /// <summary>
        /// Reverting the settings changes nothing in this control.
        /// </summary>
        public void RevertSettings(object sender, EventArgs args)
        {
        }

        /// <summary>
        /// Shared by the tables and indexes "select all" menu items; the sender's name decides
        /// which grid is used, and any other sender is ignored.
        /// </summary>
        private void GridItemSelectAll(object sender, EventArgs e)
        {
            GridView gridView;
            if (((ToolStripMenuItem)sender).Name == mitmSelectallTB.Name)
            {
                // FocusedView is used so that whichever view has focus in that grid is selected; a
                // view that is not a GridView is skipped.
                gridView = gridTables.FocusedView as GridView;
            }
            else if (((ToolStripMenuItem)sender).Name == mitmSelectAllIX.Name)
            {
                gridView = gridIndexes.FocusedView as GridView;
            }
            else
            {
                return;
            }

            if (gridView != null)
            {
                gridView.SelectAll();
            }
        }
        /// <summary>
        /// Counterpart of GridItemSelectAll: clears the selection in the focused view of the grid
        /// that matches the menu item's name.
        /// </summary>
        private void GridItemUnselectAll(object sender, EventArgs e)
        {
            GridView gridView;
            if (((ToolStripMenuItem)sender).Name == mitmUnselectAllTB.Name)
            {
                gridView = gridTables.FocusedView as GridView;
            }
            else if (((ToolStripMenuItem)sender).Name == mitmUnselectAllIX.Name)
            {
                gridView = gridIndexes.FocusedView as GridView;
            }
            else
            {
                return;
            }

            if (gridView != null)
            {
                gridView.ClearSelection();
            }
        }
        /// <summary>
        /// Picks the pie chart label pattern: in percent mode {VP:p2} shows each point as a
        /// percentage with two decimals, otherwise {V:n3} shows the raw value with three decimals.
        /// </summary>
        private void SetValuePointOption(bool percentmode)
        {
            if (percentmode)
            {
                m_pieLabelTextPattern = "{VP:p2}";
            }
            else
            {
                m_pieLabelTextPattern = "{V:n3}";
            }
        }
        #endregion
      
	   #region Public Functions
        /// <summary>
        /// Sets the flag that turns off custom row indicator drawing for containers. Call
        /// ResumeCustomDrawRowIndicatorContainers afterwards to turn it back on.
        /// </summary>
        public void SuppressCustomDrawRowIndicatorContainers()
        {
            SuppressCustomDrawRowIndicator = true;
        }
        public void ResumeCustomDrawRowIndicatorContainers()
        {
            SuppressCustomDrawRowIndicator = false;
        }
		#endregion

	   #region View Space History Related

        /// <summary>
        /// Opens the space history form for the connected database. A single database TRL is built
        /// from the connection type TRL, the literal "LUWDATABASE/", the database name and "/INFO".
        /// If TypeTrl is null, the ?. yields null and the concatenation treats it as an empty
        /// string.
        /// </summary>
        private void btnViewSpaceHistory_Click(object sender, EventArgs e)
        {
            TrlCollection trls = new TrlCollection();

            string rootTrl = Connection.TypeTrl?.ToString() + "LUWDATABASE/" + Connection.ConnectOptions.Database + "/INFO";
            LUWDatabaseTrl rootDbTrl = new LUWDatabaseTrl(rootTrl, Connection);
            trls.Add(rootDbTrl);


            if (trls.Count > 0)
            {
                ViewSpaceHistoryForm.CreateForm(this, trls.ToArray());
            }

        }


        #endregion

        #region Dashboard Version        
        /// <summary>
        /// Sets up the compact dashboard layout by hiding the lower detail panel of the main
        /// splitter.
        /// </summary>
        internal void SetDashBoardVersion()
        {
            // Disable the detail splitter so that the container
            // is as small as possible
            this.splitMain.Panel2Collapsed = true;
            // A minimum size of zero stops the collapsed panel from keeping any space.
            this.splitMain.Panel2MinSize = 0;
        }
        #endregion
    }

}
