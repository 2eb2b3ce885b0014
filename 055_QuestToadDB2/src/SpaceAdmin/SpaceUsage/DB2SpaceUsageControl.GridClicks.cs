/*
 * Handles the DPF context menu and the clicks, selection changes, cell edits and row-indicator
 * drawing of the tablespace, container, table and index grids of the space usage control. TS_IDX
 * is the state they all share. SelectedTSChanged sets it, and almost every other handler reads or
 * edits the tablespace at that position. Edits change the in-memory objects: new objects are added
 * to or dropped from the tablespace's lists, and existing ones are marked Removed or Altered.
 * After each edit, the handler refreshes the affected grid, updates its summaries and redraws the
 * charts. Database loads go through m_controller, and some are wrapped in
 * SuppressCustomDrawRowIndicator so both indicator handlers stand aside while they run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Toad.ActionManagement;
using Quest.Toad.Controls;
using Quest.Toad.Doe;
using Quest.Toad.DB2.Doe.Tablespace;
using Quest.Toad.DB2.Trl.Tablespace;
using Quest.Toad.Db;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Notification;
using Quest.Toad.Profiles;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.SpaceAdmin.SpaceUsage
{
    public partial class DB2SpaceUsageControl : BaseUserControl,
                                                IDB2SpaceUsageControl,
                                                ISettingsEventSink
    {
        /// <summary>
        /// Builds one tablespace TRL for each selected row of the focused DPF view and maps the
        /// clicked menu item to a MenuAction and an action name. It then looks up the action and
        /// sends the TRLs to the matching form. With no selected rows the handler does nothing.
        /// </summary>
        private void DPFMenuItemClickEvent(object sender, EventArgs e)
        {
            GridView gv = gridControlDPF.FocusedView as GridView;
            TrlCollection trls = new TrlCollection();
            string actionname = string.Empty;
            bool selrows = false;
            // GetSelectedRows returns row handles. Rows that are not SpaceAdminTablespaceDPF
            // objects add no TRL but still count as a selection, so trls can be shorter than the
            // selection.
            foreach (int i in gv.GetSelectedRows())
            {
                selrows = true;
                SpaceAdminTablespaceDPF ts = gv.GetRow(i) as SpaceAdminTablespaceDPF;
                if (ts != null)
                {
                    string tsname = ts.Tablespace;
                    // The path has a placeholder schema segment, and the tablespace name is passed
                    // through TrlParser.Encode before it is appended.
                    trls.Add(new TablespaceTrl(Connection.TypeTrlPath + "TABLESPACE/QUEST_SCHEMA_PLACE_HOLDER/" + TrlParser.Encode(tsname), Connection));
                }
            }
            if (selrows)
            {
                // If sender is not a ToolStripMenuItem, m_menuaction keeps whatever value it had
                // before and actionname stays empty.
                if (sender is ToolStripMenuItem)
                {
                    // Menu items are matched by their Name, not by object reference.
                    if (((ToolStripMenuItem)sender).Name == mitmDPFAlter.Name)
                    {
                        m_menuaction = MenuAction.Alter;
                        actionname = "DB2.AlterTablespaceLUW";
                    }
                    else if (((ToolStripMenuItem)sender).Name == mitmDPFUtilitiesRunstats.Name)
                    {
                        m_menuaction = MenuAction.Runstats;
                        actionname = "DB2.RunstatsTablespaceLUW";
                    }
                    else if (((ToolStripMenuItem)sender).Name == mitmDPFUtilitiesReorg.Name)
                    {
                        m_menuaction = MenuAction.Reorg;
                        actionname = "DB2.ReorgTablespaceTableLUW";
                    }
                    else if (((ToolStripMenuItem)sender).Name == mitmDPFCalcSpace.Name)
                    {
                        m_menuaction = MenuAction.SpaceCalc;
                        actionname = "DB2.SpaceCalculatorLUW";
                    }
                    else
                    {
                        // An unmatched item leaves actionname empty, and the switch below has no
                        // case for None, so no form is opened.
                        m_menuaction = MenuAction.None;
                    }
                }


                var act = ActionManager.GetActionByName(actionname);

                // When no action is found by that name, the handler returns without any message.
                if (act == null) return;

                switch (m_menuaction)
                {
                    case MenuAction.Alter:
                        // Several TRLs go to the multi-object editor, together with a TRL for the
                        // TABLESPACE list of this connection type. One TRL goes to the
                        // single-object alter form.
                        if (trls.Count > 1)
                        {
                            TrlParser trlParser = new TrlParser(Connection.TypeTrl.Location + "TABLESPACE");
                            ITrl tsMultiTrl = new TablespaceListSQLTrl(trlParser, Connection);
                            TablespaceEditorMulti.AlterTS(act, trls.ToArray(), tsMultiTrl);
                        }
                        else
                        {
                            BaseDoeForm.Alter(act, trls.ToArray());
                        }
                        break;
                    // Runstats and Reorg share BaseUtilForm.Execute and differ only in the action
                    // that was looked up.
                    case MenuAction.Runstats:
                        BaseUtilForm.Execute(act, trls.ToArray());
                        break;
                    case MenuAction.Reorg:
                        BaseUtilForm.Execute(act, trls.ToArray());
                        break;
                    case MenuAction.SpaceCalc:
                        DB2SpaceCalcForm.CreateForm(act, trls.ToArray());
                        break;

                }
            }
        }

        #region TS Grid

        /// <summary>
        /// Skipped in database mode. Otherwise TS_IDX is set by matching the focused tablespace's
        /// Name against Tablespaces rather than by using the row handle, so grid sorting does not
        /// affect it. For example, focusing the row whose object is third in Tablespaces gives
        /// TS_IDX 2. The containers for that tablespace are then loaded.
        /// </summary>
        private void SelectedTSChanged(object sender, FocusedRowChangedEventArgs e)
        {
            if (SpaceUsageDatabaseMode)
                return;
            SpaceAdminTablespace ts = (SpaceAdminTablespace)gridviewTablespaces.GetRow(gridviewTablespaces.FocusedRowHandle);
            // FindIndex returns the first name match and -1 when nothing matches.
            TS_IDX = Tablespaces.ToList().FindIndex(tablespace => tablespace.Name == ts.Name);
            LoadContainers(ContainerLoadType.TSRowChanged);
        }

        #endregion TS Grid

        #region Container Stuff Below

        /// <summary>
        /// Passes the load reason to the controller, which does the actual container loading.
        /// </summary>
        private void LoadContainers(ContainerLoadType containerLoadType)
        {
            m_controller.LoadContainers(containerLoadType);
        }

        #endregion Container Stuff Below

        #region Tables Stuff Below

        /// <summary>
        /// Loads the current tablespace's tables only once, guarded by its TablesLoaded flag, and
        /// always rebinds the tables grid. While loading, the row indicator drawing is suppressed.
        /// The finally block clears the suppression even if the controller throws.
        /// </summary>
        private void LoadTables()
        {
            if (Tablespaces.Count > 0 && !Tablespaces[TS_IDX].TablesLoaded)
            {
                // The tables panel is resized to half its parent's width only when a load happens,
                // not on every call.
                panelGridTables.Width = panelGridTables.Parent.Width/2;
                try
                {
                    SuppressCustomDrawRowIndicator = true;
                    m_controller.LoadTables(Tablespaces[TS_IDX]);
                }
                finally
                {
                    SuppressCustomDrawRowIndicator = false;
                }
            }
            // Rebinding on every call makes the grid show the current tablespace's tables, even
            // when they were loaded earlier.
            gridTables.DataSource = Tablespaces[TS_IDX].Tables;
        }

        /// <summary>
        /// A selection change only redraws the table chart; no values are recalculated.
        /// </summary>
        private void SelectedTableChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            SetTableChart();
        }
        /// <summary>
        /// Recalculates the space of the focused table after a cell edit. Only tables that came
        /// from the database are marked Altered; new ones keep the New status and its indicator
        /// icon. Both charts are redrawn because the tablespace chart also reflects table usage.
        /// </summary>
        private void TableValueChanged(object sender, CellValueChangedEventArgs e)
        {
            GridView view = (GridView)sender;
            SpaceAdminTable table = view.GetRow(view.FocusedRowHandle) as SpaceAdminTable;
            if (table != null)
            {
                CalculateSpaceUsageTable(table);
                if (table.DatabaseObject)
                    table.Altered = true;
                gridTables.RefreshDataSource();
                SetTSChart();
                SetTableChart();
            }
        }

        #endregion Tables Stuff Below

        #region Index Stuff Below

        /// <summary>
        /// A selection change only redraws the index chart.
        /// </summary>
        private void SelectedIndexChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            SetIndexChart();
        }
        /// <summary>
        /// Same flow as TableValueChanged, applied to the focused index: recalculate, mark Altered
        /// if it came from the database, refresh, and redraw the tablespace and index charts.
        /// </summary>
        private void IndexValueChanged(object sender, CellValueChangedEventArgs e)
        {
            GridView view = (GridView)sender;
            SpaceAdminIndex index = view.GetRow(view.FocusedRowHandle) as SpaceAdminIndex;
            if (index != null)
            {
                CalculateSpaceUsageIndex(index);
                if (index.DatabaseObject)
                    index.Altered = true;
                gridIndexes.RefreshDataSource();
                SetTSChart();
                SetIndexChart();
            }
        }
        #endregion Index Stuff Below


        #region Grid Custom Draw

        /// <summary>
        /// Draws an alert image over the row indicator of tablespaces whose Alert flag is set.
        /// Other rows fall back to the grid's own drawing. Negative handles, such as group rows,
        /// are skipped.
        /// </summary>
        private void CustomDrawRowIndicatorTablespace(object sender, RowIndicatorCustomDrawEventArgs e)
        {
            if (SuppressCustomDrawRowIndicator)
                return;

            GridView view = (GridView)sender;
            if (e.Info.IsRowIndicator && e.RowHandle >= 0)
            {
                Rectangle r = e.Bounds;
                // The handle is converted to a data-source index so that Tablespaces[rowid] is the
                // row's own object even when the grid is sorted or filtered.
                int rowid = view.GetDataSourceRowIndex(e.RowHandle);
                // Clearing ImageIndex stops the painter from drawing its built-in indicator glyph.
                e.Info.ImageIndex = -1;
                if (rowid >= 0)
                {
                    if (Tablespaces[rowid].Alert)
                    {
                        // The default indicator background is painted first and the image drawn on
                        // top. Handled = true then keeps the grid from painting over it.
                        e.Painter.DrawObject(e.Info);
                        
                        r.Inflate(-1, -1);
                        // Example: bounds 20 wide at x = 0 become 18 wide at x = 1 after
                        // Inflate(-1, -1). A 16-wide image gives imageX = 1 + (18 - 16) / 2 = 2.
                        int imageX = r.X + (r.Width - imageStatus.ImageSize.Width) / 2;
                        int imageY = r.Y + (r.Height - imageStatus.ImageSize.Height) / 2;
                        e.Graphics.DrawImage(imageStatus.Images[3], imageX, imageY);
                        e.Handled = true;
                    }
                    else
                    {
                        e.Info.ImageIndex = -1;
                        e.Handled = false;
                    }
                }
        }
        }

        /// <summary>
        /// While true, both row-indicator handlers return at once and leave drawing to the grid. It
        /// is set around the controller calls in LoadTables and ReloadTable.
        /// </summary>
        private bool SuppressCustomDrawRowIndicator
        {
            get;
            set;
        }
        /// <summary>
        /// Chooses a status image for any SpaceAdminObject row: New uses image 1, Removed uses
        /// image 0, and Existing with Altered set uses image 2. Unaltered Existing rows and any
        /// other status fall to the default case, which hands drawing back to the grid. Rows that
        /// are not SpaceAdminObjects return with the event untouched.
        /// </summary>
        private void OnCustomDrawRowIndicator(object sender, RowIndicatorCustomDrawEventArgs e)
        {
            if (SuppressCustomDrawRowIndicator)
                return;

            GridView view = (GridView)sender;
            
            if (!(e.Info.IsRowIndicator && e.RowHandle >= 0))
                return;

            SpaceAdminObject rowObject = view.GetRow(e.RowHandle) as SpaceAdminObject;
            if (rowObject == null)
                return;

            Rectangle r = e.Bounds;
            e.Info.ImageIndex = -1;
            // Handled is set early and reset to false in the default case, so only rows with a
            // chosen image suppress the grid's drawing.
            e.Handled = true;

            Image img;
            switch (rowObject.Status)
            {
                case ObjectStatusEnum.New:
                    img = imageStatus.Images[1];
                    break;
                case ObjectStatusEnum.Removed:
                    img = imageStatus.Images[0];
                    break;
                case ObjectStatusEnum.Existing:
                    if (rowObject.Altered)
                        img = imageStatus.Images[2];
                    else
                        goto default;
                    break;
                default:
                    e.Info.ImageIndex = -1;
                    e.Handled = false;
                    return;
            }
            e.Handled = true;
            e.Painter.DrawObject(e.Info);

            r.Inflate(-1, -1);
            // Unlike the tablespace handler, centering here uses the chosen image's own size
            // rather than the image list's ImageSize.
            int imageX = r.X + (r.Width - img.Width) / 2;
            int imageY = r.Y + (r.Height - img.Height) / 2;
            e.Graphics.DrawImage(img, imageX, imageY);
        }
        #endregion Grid Custom Draw

        #region Containers Grid Clicks

        /// <summary>
        /// Creates a container for the current tablespace, marked New and not from the database. It
        /// is added only if the edit form returns true, so a cancel discards it. Its ID is the list
        /// count after adding, so a fourth container gets ID 4. Focus then moves to the new row,
        /// and the tablespace totals and charts are refreshed.
        /// </summary>
        private void addContainerButton_Click(object sender, EventArgs e)
        {
            
            SpaceAdminContainer newContainer = new SpaceAdminContainer(Tablespaces[TS_IDX]);
            newContainer.Status = ObjectStatusEnum.New;
            newContainer.DatabaseObject = false;
            if (EditContainerForm.Execute(newContainer, m_formatter.Unit))
            {
                Tablespaces[TS_IDX].Containers.Add(newContainer);
                newContainer.ID = Tablespaces[TS_IDX].Containers.Count;
                newContainer.RecalculateUsablePages();
                GridView view = (GridView)gridContainers.FocusedView;
                // A null handle means the row was not found, and focus is left where it was.
                int? handle = view.GetRowHandleByRowObject(newContainer);
                if (handle != null)
                    view.FocusedRowHandle = (int)handle;
                RefreshTsAndContainerControls();
            }
        }

        /// <summary>
        /// Does nothing when no container has focus. After a confirmed edit, usable pages are
        /// recalculated before the grids and charts are refreshed.
        /// </summary>
        private void editContainerButton_Click(object sender, EventArgs e)
        {
            GridView view = (GridView)gridContainers.FocusedView;
            SpaceAdminContainer container = view.GetFocusedObject<SpaceAdminContainer>();
            if (container == null)
                return;

            if (EditContainerForm.Execute(container, m_formatter.Unit))
            {
                container.RecalculateUsablePages();
                gridContainers.RefreshDataSource();
                RefreshTsAndContainerControls();
            }
        }

        /// <summary>
        /// Toggles the removal state of each selected container. A New container is taken out of
        /// the list, an Existing one is marked Removed, and any other status, such as Removed, goes
        /// back to Existing. Clicking remove twice on an existing container therefore undoes the
        /// removal. The row objects are collected with ToList before the loop, so removing from the
        /// list does not shift which rows are visited.
        /// </summary>
        private void removeContainerButton_Click(object sender, EventArgs e)
        {
            GridView gridView = gridContainers.FocusedView as GridView;
            int[] rows = gridView.GetSelectedRows();
            foreach (var obj in rows.Select(r => gridviewCntr.GetRow(r)).ToList())
            {
                SpaceAdminContainer rem = obj as SpaceAdminContainer;
                if (rem != null)
                {
                    
                    switch (rem.Status)
                    {
                        case ObjectStatusEnum.New:
                            Tablespaces[TS_IDX].Containers.Remove(rem);
                            break;
                        case ObjectStatusEnum.Existing:
                            rem.Status = ObjectStatusEnum.Removed;
                            break;
                        default:
                            rem.Status = ObjectStatusEnum.Existing;
                            break;
                    }
                }
            }
            RefreshTsAndContainerControls();
        }

        /// <summary>
        /// Shared refresh after any container change. It recalculates the current tablespace's
        /// container and total used space, refreshes the data and painting of both grids, and
        /// redraws the container and tablespace charts.
        /// </summary>
        private void RefreshTsAndContainerControls()
        {
            Tablespaces[TS_IDX].RecalculateContainersUsedSpace();
            Tablespaces[TS_IDX].RecalculateTotalUsedSpace();
            gridContainers.RefreshDataSource();
            gridTablespaces.RefreshDataSource();
            gridContainers.Refresh();
            gridTablespaces.Refresh();
            SetContainerChart();
            SetTSChart();
        }

        /// <summary>
        /// Sets each selected non-New container back to Existing and reloads the ones that came
        /// from the database through the controller. The container data and chart are refreshed
        /// only if at least one reload happened. The grid repaint and tablespace chart are redrawn
        /// every time.
        /// </summary>
        private void resetContainerButton_Click(object sender, EventArgs e)
        {
            GridView gridView = gridContainers.FocusedView as GridView;
            int[] rows = gridView.GetSelectedRows();
            bool reloaded = false;
            foreach (var i in rows)
            {
                SpaceAdminContainer cont = gridView.GetRow(i) as SpaceAdminContainer;
                if (cont != null)
                {
                    switch (cont.Status)
                    {
                        case ObjectStatusEnum.New:
                            break;
                        default:
                            cont.Status = ObjectStatusEnum.Existing;
                            break;
                    }
                    if (cont.DatabaseObject)
                    {
                        m_controller.ReloadContainer(cont);
                        reloaded = true;
                    }
                }
            }
            if (reloaded)
            {
                gridContainers.RefreshDataSource();
                SetContainerChart();
            }
            gridContainers.Refresh();
            SetTSChart();
        }

        /// <summary>
        /// Reloads every container through the controller, but only when the user answers Yes; any
        /// other answer does nothing.
        /// </summary>
        private void reloadContainersButton_Click(object sender, EventArgs e)
        {
            string msg = Global.GetString("Reload all container information?");
            DialogResult confirmation = ConfirmationForm.Show(ConfirmationButtons.YesNo,
                                            SystemIcons.Question, Global.ApplicationTitle, msg, null);
            if (confirmation == DialogResult.Yes)
            {
                m_controller.ReloadContainers();
            }
        }
        #endregion Container Grid Clicks

        #region Table Grid Clicks

        /// <summary>
        /// Creates a New, non-database table and adds it to the current tablespace only if the edit
        /// form is confirmed. Both the short and full views update their total summaries because
        /// either one may be the grid's main view.
        /// </summary>
        private void addTableButton_Click(object sender, EventArgs e)
        {
            
            SpaceAdminTable newTable = new SpaceAdminTable();
            newTable.Status = ObjectStatusEnum.New;
            newTable.DatabaseObject = false;
            if (EditTableForm.Execute(newTable))
            {
                Tablespaces[TS_IDX].Tables.Add(newTable);
                CalculateSpaceUsageTable(newTable);
                GridView view = (GridView)gridTables.FocusedView;
                int? handle = view.GetRowHandleByRowObject(newTable);
                if (handle != null)
                    view.FocusedRowHandle = (int)handle;
                gridviewTablesShort.UpdateTotalSummary();
                gridviewTables.UpdateTotalSummary();
                SetTSChart();
                SetTableChart();
            }
        }

        /// <summary>
        /// After a confirmed edit, every index in every tablespace whose table schema and name
        /// match this table gets Rids set to the table's Cardinality, is marked Altered and is
        /// recalculated. This happens before the table itself is recalculated. GetAllIndexes may
        /// first load the indexes of tablespaces that were not loaded yet.
        /// </summary>
        private void editTableButton_Click(object sender, EventArgs e)
        {
            GridView view = (GridView)gridTables.FocusedView;
            SpaceAdminTable table = view.GetFocusedObject<SpaceAdminTable>();
            if (table == null)
                return;

            if (EditTableForm.Execute(table))
            {
                foreach (SpaceAdminIndex index in GetAllIndexes())
                {
                    if (index.TableSchema == table.Schema && index.TableName == table.Name)
                    {
                        index.Rids = table.Cardinality;
                        index.Altered = true;
                        CalculateSpaceUsageIndex(index);
                    }
                }
                CalculateSpaceUsageTable(table);
                gridTables.RefreshDataSource();
                gridviewTablesShort.UpdateTotalSummary();
                gridviewTables.UpdateTotalSummary();
                SetTSChart();
                SetTableChart();
            }
        }

        /// <summary>
        /// Same three-way toggle as container removal: New tables leave the list, Existing ones
        /// become Removed, and others return to Existing. The loop works on row objects collected
        /// before it starts.
        /// </summary>
        private void btnTableRemove_Click(object sender, EventArgs e)
        {
            GridView gridView = gridTables.FocusedView as GridView;
            int[] rows = gridView.GetSelectedRows();
            foreach (var obj in rows.Select(r => gridView.GetRow(r)).ToList())
            {
                SpaceAdminTable rem = obj as SpaceAdminTable;
                if (rem != null)
                {
                    switch (rem.Status)
                    {
                        case ObjectStatusEnum.New:
                            Tablespaces[TS_IDX].Tables.Remove(rem);
                            // The view is refreshed straight after each removal from the list.
                            // The selected row objects are read before the loop, so the refresh
                            // does not change which rows are visited.
                            gridView.RefreshData();
                            break;
                        case ObjectStatusEnum.Existing:
                            rem.Status = ObjectStatusEnum.Removed;
                            break;
                        default:
                            rem.Status = ObjectStatusEnum.Existing;
                            break;
                    }
                }
            }
            gridTables.Refresh();
            gridviewTablesShort.UpdateTotalSummary();
            gridviewTables.UpdateTotalSummary();
            SetTSChart();
        }

        /// <summary>
        /// Tag works as a flag: 1 means the short view is showing. A click swaps the grid's
        /// MainView between the short and full views and updates the button's image and tooltip.
        /// Equals(1) matches only a boxed int 1; any other value takes the else branch and shows
        /// the short view.
        /// </summary>
        private void btnTableInfo_Click(object sender, EventArgs e)
        {
            if (tableInfoButton.Tag.Equals(1))
            {
                tableInfoButton.Tag = 0;
                tableInfoButton.Image = Global.ImageList.Images[538];
                gridTables.MainView = gridviewTables;
                tableInfoButton.ToolTip = Global.GetString("Hide extra columns");
            }
            else
            {
                tableInfoButton.Tag = 1;
                tableInfoButton.Image = Global.ImageList.Images[537];
                gridTables.MainView = gridviewTablesShort;
                tableInfoButton.ToolTip = Global.GetString("Show extra columns");
            }
        }

        /// <summary>
        /// Sets each selected non-New table back to Existing and clears its Altered flag. Tables
        /// from the database are reloaded one by one. If any reload happened, the whole
        /// tablespace's table usage is recalculated by the controller before the data and chart are
        /// refreshed.
        /// </summary>
        private void btnTableReset_Click(object sender, EventArgs e)
        {
            GridView gridView = gridTables.FocusedView as GridView;
            int[] rows = gridView.GetSelectedRows();
            bool reloaded = false;
            foreach (var i in rows)
            {
                SpaceAdminTable table = gridView.GetRow(i) as SpaceAdminTable;
                if (table != null)
                {
                    switch (table.Status)
                    {
                        case ObjectStatusEnum.New:
                            break;
                        default:
                            table.Status = ObjectStatusEnum.Existing;
                            table.Altered = false;
                            break;
                    }
                    if (table.DatabaseObject)
                    {
                        ReloadTable(table);
                        reloaded = true;
                    }
                }
            }
            if (reloaded)
            {
                m_controller.CalculateSpaceUsageTable(Tablespaces[TS_IDX]);
                gridTables.RefreshDataSource();
                SetTableChart();
            }
            gridTables.Refresh();
            gridviewTablesShort.UpdateTotalSummary();
            gridviewTables.UpdateTotalSummary();
            SetTSChart();
        }

        /// <summary>
        /// Rejects null and reloads one table through the controller with row-indicator drawing
        /// suppressed. The finally block clears the flag even if the reload throws.
        /// </summary>
        private void ReloadTable(SpaceAdminTable table)
        {
            if (table == null)
                throw new ArgumentNullException("table");

            try
            {
                SuppressCustomDrawRowIndicator = true;
                m_controller.ReloadTable(table);
            }
            finally
            {
                SuppressCustomDrawRowIndicator = false;
            }
        }

        /// <summary>
        /// After a Yes answer, clears the current tablespace's tables and its TablesLoaded flag, so
        /// that LoadTables fetches them again and rebinds the grid.
        /// </summary>
        private void btnTableReload_Click(object sender, EventArgs e)
        {
            string msg = Global.GetString("Reload all table information?");
            DialogResult confirmation = ConfirmationForm.Show(ConfirmationButtons.YesNo,
                                            SystemIcons.Question, Global.ApplicationTitle, msg, null);
            if (confirmation == DialogResult.Yes)
            {
                Tablespaces[TS_IDX].Tables.Clear();
                Tablespaces[TS_IDX].TablesLoaded = false;
                LoadTables();
                gridTables.RefreshDataSource();
                gridviewTablesShort.UpdateTotalSummary();
                gridviewTables.UpdateTotalSummary();
                SetTableChart();
                SetTSChart();
            }
        }

        #endregion Table Grid Clicks

        #region IndexGrid Clicks

        /// <summary>
        /// EditIndexForm gets the tables of every tablespace, loading any that are missing, so a
        /// new index can refer to a table in another tablespace. The index is added to the current
        /// tablespace only on confirmation. The tablespace chart is redrawn even after a cancel.
        /// </summary>
        private void btnIndexAdd_Click(object sender, EventArgs e)
        {
            
            SpaceAdminIndex newIndex = new SpaceAdminIndex();
            newIndex.Status = ObjectStatusEnum.New;
            newIndex.DatabaseObject = false;
            List<SpaceAdminTable> allTables = GetAllTables();
            if (EditIndexForm.Execute(newIndex, allTables))
            {
                Tablespaces[TS_IDX].Indexes.Add(newIndex);
                CalculateSpaceUsageIndex(newIndex);
                GridView view = (GridView)gridIndexes.FocusedView;
                int? handle = view.GetRowHandleByRowObject(newIndex);
                if (handle != null)
                    view.FocusedRowHandle = (int)handle;
                gridviewIndexesShort.UpdateTotalSummary();
                gridviewIndexes.UpdateTotalSummary();
                SetIndexChart();
            }
            SetTSChart();
        }

        /// <summary>
        /// Does nothing without a focused index. A confirmed edit recalculates the index, while
        /// summaries and the tablespace chart are refreshed whatever the form returned.
        /// </summary>
        private void editIndexButton_Click(object sender, EventArgs e)
        {
            GridView view = (GridView)gridIndexes.FocusedView;
            SpaceAdminIndex index = view.GetFocusedObject<SpaceAdminIndex>();
            if (index == null)
                return;

            List<SpaceAdminTable> allTables = GetAllTables();
            if (EditIndexForm.Execute(index, allTables))
            {
                CalculateSpaceUsageIndex(index);
                gridIndexes.RefreshDataSource();
                SetIndexChart();
            }
            gridviewIndexesShort.UpdateTotalSummary();
            gridviewIndexes.UpdateTotalSummary();
            SetTSChart();
        }

        /// <summary>
        /// Collects the tables of all tablespaces in list order. Any tablespace not yet loaded is
        /// loaded through the controller first, without suppressing the row indicators.
        /// </summary>
        private List<SpaceAdminTable> GetAllTables()
        {
            List<SpaceAdminTable> result = new List<SpaceAdminTable>();
            foreach (SpaceAdminTablespace ts in Tablespaces)
            {
                if (!ts.TablesLoaded)
                    m_controller.LoadTables(ts);

                result.AddRange(ts.Tables);
            }
            return result;
        }

        /// <summary>
        /// Collects the indexes of all tablespaces, loading unloaded ones through the controller
        /// first, in the same way as GetAllTables.
        /// </summary>
        private List<SpaceAdminIndex> GetAllIndexes()
        {
            List<SpaceAdminIndex> result = new List<SpaceAdminIndex>();
            foreach (SpaceAdminTablespace ts in Tablespaces)
            {
                if (!ts.IndexesLoaded)
                    m_controller.LoadIndexes(ts);

                result.AddRange(ts.Indexes);
            }
            return result;
        }

        /// <summary>
        /// Only two cases here: a New index leaves the list and the view is refreshed, and any
        /// other status becomes Removed. Unlike tables and containers, a second click does not
        /// restore an index to Existing.
        /// </summary>
        private void btnIndexRemove_Click(object sender, EventArgs e)
        {
            GridView gridView = (GridView)gridIndexes.FocusedView;
            int[] rows = gridView.GetSelectedRows();
            foreach (var obj in rows.Select(r => gridView.GetRow(r)).ToList())
            {
                SpaceAdminIndex rem = obj as SpaceAdminIndex;
                if (rem != null)
                {
                    switch (rem.Status)
                    {
                        case ObjectStatusEnum.New:
                            Tablespaces[TS_IDX].Indexes.Remove(rem);
                            gridView.RefreshData();
                            break;
                        default:
                            rem.Status = ObjectStatusEnum.Removed;
                            break;
                    }
                }
            }
            gridviewIndexesShort.UpdateTotalSummary();
            gridviewIndexes.UpdateTotalSummary();
            gridIndexes.Refresh();
            SetTSChart();
        }

        private void btnIndexInfo_Click(object sender, EventArgs e)
        {
            if (btnIndexInfo.Tag.Equals(1))
            {
                btnIndexInfo.Tag = 0;
                btnIndexInfo.Image = Global.ImageList.Images[538];
                gridIndexes.MainView = gridviewIndexes;
                btnIndexInfo.ToolTip = Global.GetString("Hide extra columns");
            }
            else
            {
                btnIndexInfo.Tag = 1;
                btnIndexInfo.Image = Global.ImageList.Images[537];
                gridIndexes.MainView = gridviewIndexesShort;
                btnIndexInfo.ToolTip = Global.GetString("Show extra columns");
            }
        }

        /// <summary>
        /// Status and Altered are left unchanged. Only selected indexes from the database are
        /// reloaded, and then the whole tablespace's index usage is recalculated if any reload
        /// happened.
        /// </summary>
        private void btnIndexReset_Click(object sender, EventArgs e)
        {
            GridView gridView = gridIndexes.FocusedView as GridView;
            int[] rows = gridView.GetSelectedRows();
            bool reloaded = false;
            foreach (var i in rows)
            {
                SpaceAdminIndex index = gridView.GetRow(i) as SpaceAdminIndex;
                if (index != null)
                {
                    if (index.DatabaseObject)
                    {
                        ReloadIndex(index);
                        reloaded = true;
                    }
                }
            }
            if (reloaded)
            {
                m_controller.CalculateSpaceUsageIndex(Tablespaces[TS_IDX]);
                gridIndexes.RefreshDataSource();
                SetIndexChart();
            }
            gridviewIndexesShort.UpdateTotalSummary();
            gridviewIndexes.UpdateTotalSummary();
            gridIndexes.Refresh();
            SetTSChart();
        }

        /// <summary>
        /// After a Yes answer, clears all indexes of the current tablespace and its IndexesLoaded
        /// flag so that LoadIndexes fetches them again. Unlike the table reload, no chart is
        /// redrawn here.
        /// </summary>
        private void btnIndexReload_Click(object sender, EventArgs e)
        {
            string msg = Global.GetString("Reload all index information?");
            DialogResult confirmation = ConfirmationForm.Show(ConfirmationButtons.YesNo,
                                            SystemIcons.Question, Global.ApplicationTitle, msg, null);
            if (confirmation == DialogResult.Yes)
            {
                Tablespaces[TS_IDX].ClearAllIndexes();
                Tablespaces[TS_IDX].IndexesLoaded = false;
                LoadIndexes();
                gridIndexes.RefreshDataSource();
                gridviewIndexesShort.UpdateTotalSummary();
                gridviewIndexes.UpdateTotalSummary();
            }
        }

        #endregion IndexGrid Clicks

        #region Update Event Handlers/Event Handling
        /// <summary>
        /// Redraws the container chart. When the Tables tab page is showing, it also loads or
        /// rebinds the tables of the current tablespace.
        /// </summary>
        private void SelectedContainerChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            SetContainerChart();

            if (tabcontrolMain.SelectedTabPage.Name == pageTables.Name)
                LoadTables();
        }
        /// <summary>
        /// Recalculates usable pages for the focused container after a cell edit and marks database
        /// containers Altered. It then runs the shared tablespace and container refresh.
        /// </summary>
        private void ContainerValueChanged(object sender, CellValueChangedEventArgs e)
        {
            GridView view = (GridView)sender;
            SpaceAdminContainer cont = view.GetRow(view.FocusedRowHandle) as SpaceAdminContainer;
            if (cont != null)
            {
                cont.RecalculateUsablePages();
                if (cont.DatabaseObject)
                    cont.Altered = true;
                RefreshTsAndContainerControls();
            }
        }
        #endregion

    }
}
