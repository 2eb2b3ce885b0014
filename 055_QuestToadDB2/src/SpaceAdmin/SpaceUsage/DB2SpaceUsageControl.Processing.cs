/*
 * Loads DB2 tablespace space usage into this control and draws it as a 3D pie chart, either for a
 * whole database or for one selected tablespace. Process(FastTable, ...) handles a ready result
 * set, and Process(TrlCollection) resolves tables, indexes or tablespaces to tablespace names and
 * fetches each one. Both fill the shared Tablespaces list and then ask m_controller to load
 * containers. SetTSChart later reads the containers, tables and indexes attached to those entries
 * to compute free, used and reserved space. SpaceUsageDatabaseMode, derived from m_objtype and
 * m_spacecalcmode, chooses between the database layout and the single-tablespace layout and math.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraCharts;
using Quest.FastData;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.Gui;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Notification;
using Quest.Toad.Processing;
using Quest.Toad.Properties;
using Quest.Toad.Trl;
using Quest.Toad.Trl.Property;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.SpaceAdmin.SpaceUsage
{
    public partial class DB2SpaceUsageControl : BaseUserControl, ISettingsEventSink, IDB2SpaceUsageControl
    {
        /// <summary>
        /// Fills Tablespaces from a query result and sets up the tabs for either tablespace or
        /// database view; an empty or null result instead puts the control into a disabled, waiting
        /// state.
        /// </summary>
        public void Process(FastTable ft, ToadObjectType objtype)
        {
            // This must be stored before SpaceUsageDatabaseMode is read below, because that
            // property is computed from m_objtype.
            m_objtype = objtype;
            Tablespaces.Clear();

            if (ft != null && ft.Rows.Count > 0)
            {
                tabcontrolMain.Visible = true;
                tabcontrolMain.Enabled = true;

                if (CntrChart != null)
                    CntrChart.Visible = true;

                // Tablespaces was cleared above, so after this call the list holds only entries
                // built from this result set.
                CreateTSObject(ft, Tablespaces);

                // In single-tablespace mode the partition page is hidden and containers are loaded
                // per tablespace; the database-only layout below is skipped.
                if (!SpaceUsageDatabaseMode)
                {
                    pageDPF.PageVisible = false;
                    m_controller.LoadContainers(ContainerLoadType.Tablespace);
                    return;
                }

                // In database mode, tab changes go to the partition-aware handler instead of the
                // normal one.
                tabcontrolMain.SelectedPageChanged -= tabcontrolMain_SelectedPageChanged;
                tabcontrolMain.SelectedPageChanged += tabcontrolMain_SelectedPageChangedDPF;

                tabcontrolMain.SelectedTabPage = pageTablespace;

                this.pageOne.PageVisible = false;
                this.pageTables.PageVisible = false;
                this.pageIndexes.PageVisible = false;
                this.pageTablespace.PageVisible = true;
                this.pageDPF.PageVisible = true;

                // The tablespace grid panel is moved out of the top split panel onto its own tab
                // page and docked to fill it.
                this.splitTop.Panel1.Controls.Remove(this.panelTSGrid);
                this.pageTablespace.Controls.Add(this.panelTSGrid);
                this.panelTSGrid.Dock = DockStyle.Fill;
                this.panelTSGrid.Visible = true;

                gridTablespaces.DataSource = Tablespaces;
                gridviewTablespaces.OptionsView.ShowGroupPanel = true;
                gridviewTablespaces.OptionsView.ShowIndicator = false;

                // The percentage and calculated size columns are placed right after the used-pages
                // column only when a byte-based unit is chosen. The grid is then sorted by used
                // percentage, highest first.
                if (m_formatter.Unit != SpaceAdminUnitEnum.Pages)
                {
                    colUsedPagesPct.Visible = true;
                    colUsedPagesPct.VisibleIndex = colTSUsedPages.VisibleIndex + 1;
                    colTSCalcTotal.Visible = true;
                    colTSCalcTotal.VisibleIndex = colTSUsedPages.VisibleIndex + 2;
                    colTSCalcUsed.Visible = true;
                    colTSCalcUsed.VisibleIndex = colTSUsedPages.VisibleIndex + 3;
                    gridviewTablespaces.BeginSort();
                    colUsedPagesPct.SortOrder = DevExpress.Data.ColumnSortOrder.Descending;
                    gridviewTablespaces.EndSort();
                }
                mitmSpaceCalcTS.Visible = true;
                gridviewTablespaces.OptionsSelection.MultiSelect = true;
                // The chart starts from the first tablespace, and containers are loaded for the
                // whole database.
                TS_IDX = 0;
                m_controller.LoadContainers(ContainerLoadType.Database);
            }
            else
            {
                // With no rows, a placeholder title is added only if the chart has none, and any
                // old pie points are removed so stale figures are not shown.
                if (TSChart.Titles.Count == 0)
                {
                    ChartTitle chartTitle = new ChartTitle();
                    this.TSChart.Titles.Add(chartTitle);
                    this.TSChart.Titles[0].Text = "(Retrieving information...)";
                }
                if (TSChart.Series.Count > 0 && this.TSChart.Series[0].Points.Count > 0)
                    this.TSChart.Series[0].Points.Clear();

                gridContainers.DataSource = null;

                if (CntrChart != null)
                    CntrChart.Visible = false;

                // The first page is selected and the tabs are disabled until a non-empty result
                // arrives.
                tabcontrolMain.SelectedTabPage = pageOne;
                tabcontrolMain.Enabled = false;
                gridviewTablespaces.RefreshData();
            }
        }

        /// <summary>
        /// Builds group footers on the partition grid. They sum page counts and the calculated size
        /// columns for each group.
        /// </summary>
        private void SetupDPFSummary()
        {
            gridViewDPF.OptionsView.GroupFooterShowMode = DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode.VisibleAlways;
            // Clearing first keeps repeated calls from stacking duplicate summary items.
            gridViewDPF.GroupSummary.Clear();
            string unitFormat = null;
            // Gigabytes, megabytes and kilobytes are shown with three decimals. Any other unit
            // falls through to a whole-number Bytes format.
            if (m_formatter.Unit == SpaceAdminUnitEnum.Gigabytes)
            {
                unitFormat = "{0:n3} Total GB";
            }
            else if (m_formatter.Unit == SpaceAdminUnitEnum.Megabytes)
            {
                unitFormat = "{0:n3} Total MB";
            }
            else if (m_formatter.Unit == SpaceAdminUnitEnum.Kilobytes)
            {
                unitFormat = "{0:n3} Total KB";
            }
            else
            {
                unitFormat = "{0:n0} Total Bytes";
            }
            // The first two items sum raw page counts, so they always use the whole-number pages
            // format whatever the unit.
            DevExpress.XtraGrid.GridGroupSummaryItem item1 = new DevExpress.XtraGrid.GridGroupSummaryItem();
            item1.FieldName = "TotalPages";
            item1.SummaryType = DevExpress.Data.SummaryItemType.Sum;
            item1.DisplayFormat = "{0:n0} Total Pages";
            item1.ShowInGroupColumnFooter = this.colDPFTotalPages;
            this.gridViewDPF.GroupSummary.Add(item1);
            DevExpress.XtraGrid.GridGroupSummaryItem item2 = new DevExpress.XtraGrid.GridGroupSummaryItem();
            item2.FieldName = "UsablePages";
            item2.SummaryType = DevExpress.Data.SummaryItemType.Sum;
            item2.DisplayFormat = "{0:n0} Total Pages";
            item2.ShowInGroupColumnFooter = this.colDPFUsablePages;
            this.gridViewDPF.GroupSummary.Add(item2);

            DevExpress.XtraGrid.GridGroupSummaryItem item3 = new DevExpress.XtraGrid.GridGroupSummaryItem();
            // The last two items sum the calculated size columns using the unit format chosen
            // above.
            item3.FieldName = "colDPFCalcTotal";
            item3.SummaryType = DevExpress.Data.SummaryItemType.Sum;
            item3.DisplayFormat = unitFormat;
            item3.ShowInGroupColumnFooter = this.colDPFCalcTotal;
            this.gridViewDPF.GroupSummary.Add(item3);
            DevExpress.XtraGrid.GridGroupSummaryItem item4 = new DevExpress.XtraGrid.GridGroupSummaryItem();
            item4.FieldName = "colDPFCalcUsable";
            item4.SummaryType = DevExpress.Data.SummaryItemType.Sum;
            item4.DisplayFormat = unitFormat;
            item4.ShowInGroupColumnFooter = this.colDPFCalcUsable;
            this.gridViewDPF.GroupSummary.Add(item4);
            // The calculated columns are shown next to their page columns only for byte-based
            // units. In pages mode they would repeat the page counts.
            if (m_formatter.Unit != SpaceAdminUnitEnum.Pages)
            {
                colDPFCalcTotal.Visible = true;
                colDPFCalcTotal.VisibleIndex = colDPFTotalPages.VisibleIndex + 1;
                colDPFCalcUsable.Visible = true;
                colDPFCalcUsable.VisibleIndex = colDPFUsablePages.VisibleIndex + 1;
            }
        }

        /// <summary>
        /// Turns a collection of object references into tablespace entries for the space
        /// calculator. Tables and indexes are resolved to the tablespaces that hold them, and each
        /// distinct tablespace is then fetched.
        /// </summary>
        public void Process(TrlCollection trls)
        {
            // A null argument means refresh: the last collection passed in is reused and the list
            // is rebuilt from scratch.
            if (trls == null)
            {
                if (m_inputtrls != null)
                    trls = m_inputtrls;

                Tablespaces.Clear();
            }
            else
            {
                m_inputtrls = trls;
            }

            // The connection of the first element is kept for the whole control, so every element
            // is assumed to share it.
            this.m_conn = trls[0].Connection;
            List<string> tslist = new List<string>();
            using (new Busy())
            {
                int counter = 0;
                foreach (ITrl trl in trls)
                {
                    // tslist holds only the tablespace names for the current element.
                    tslist.Clear();

                    // A table is resolved by running m_tabletsSql with its schema and name, and an
                    // index by running m_indextsSql. Any other kind of element contributes its own
                    // object name as the tablespace name.
                    if (trl.GetType() == typeof(Quest.Toad.DB2.Trl.Table.TableTrl))
                    {
                        string tabletrlKey = Connection.TypeTrl.Location + "DB2SPACEUSAGE/TABLETS/" + TrlParser.Encode(trl.Parser.Schema) + "/" + TrlParser.Encode(trl.Parser.DatabaseObject);
                        var tableTrl = new SqlTrl(tabletrlKey, trl.Connection);
                        tableTrl.Parameters = new object[] { trl.Parser.Schema, trl.Parser.DatabaseObject };
                        tableTrl.Sql = m_tabletsSql;
                        tableTrl.Description = Global.GetString("Space Usage Table TS for (0).(1)", trl.Parser.Schema, trl.Parser.DatabaseObject);
                        // Invalidating the cache makes the query run again, so tablespace names
                        // are not taken from an earlier run.
                        tableTrl.InvalidateCache();
                        foreach (FastRow row in tableTrl.FastTable.Rows)
                        {
                            tslist.Add(row["NAME"].ToString());
                        }
                    }
                    else if (trl.GetType() == typeof(Quest.Toad.DB2.Trl.Index.IndexTrl))
                    {
                        // Index results carry the tablespace name in TBSPACE, while table results
                        // use NAME.
                        string indextrlKey = Connection.TypeTrl.Location + "DB2SPACEUSAGE/INDEXTS/" + TrlParser.Encode(trl.Parser.Schema) + "/" + TrlParser.Encode(trl.Parser.DatabaseObject);
                        var indexTrl = new SqlTrl(indextrlKey, trl.Connection);
                        indexTrl.Parameters = new object[] { trl.Parser.Schema, trl.Parser.DatabaseObject };
                        indexTrl.Sql = m_indextsSql;
                        indexTrl.Description = Global.GetString("Space Usage Index TS for (0).(1)", trl.Parser.Schema, trl.Parser.DatabaseObject);
                        foreach (FastRow row in indexTrl.FastTable.Rows)
                        {
                            tslist.Add(row["TBSPACE"].ToString());
                        }
                    }
                    else
                        tslist.Add(trl.Parser.DatabaseObject);

                    if (tslist.Count > 0)
                    {
                        // The space-usage query cache is created lazily and kept across calls, so
                        // a refresh reuses the same query objects.
                        if (m_spaceusageTrls == null)
                            m_spaceusageTrls = new Quest.Toad.Trl.TrlCollection();

                        foreach (string tsname in tslist)
                        {
                            // A tablespace shared by several tables or indexes is fetched and
                            // listed only once.
                            if (Tablespaces.Any(obj => obj.Name == tsname))
                                continue;
                            string spaceusagetrlKey = Connection.TypeTrl.Location + "DB2SPACEUSAGE/TSTRL/QUEST_SCHEMA_PLACE_HOLDER/" + TrlParser.Encode(tsname);
                            Quest.Toad.DB2.Trl.Tablespace.TablespaceSpaceUsageTrl spaceusageTrl;
                            // A cached query is reused but invalidated, so its next FastTable
                            // access fetches fresh figures. A new query gets the tablespace name
                            // as its only parameter.
                            if (m_spaceusageTrls.Contains(spaceusagetrlKey))
                            {
                                spaceusageTrl = (Quest.Toad.DB2.Trl.Tablespace.TablespaceSpaceUsageTrl)(m_spaceusageTrls[spaceusagetrlKey]);
                                spaceusageTrl.InvalidateCache();
                            }
                            else
                            {
                                spaceusageTrl = new Quest.Toad.DB2.Trl.Tablespace.TablespaceSpaceUsageTrl(spaceusagetrlKey, trl.Connection);
                                spaceusageTrl.Parameters = new object[]{tsname};
                                m_spaceusageTrls.Add(spaceusageTrl);
                            }

                            // Each fetched result is appended to Tablespaces, so the list grows in
                            // the order the names are first met.
                            CreateTSObject(spaceusageTrl.FastTable, Tablespaces);

                            // counter advances once per appended tablespace, and the bounds check
                            // stops an index past the end if a fetch added nothing. An SMS
                            // tablespace is flagged when the buffer-pool monitor was already found
                            // disabled. Otherwise, a false result from
                            // CheckBufferpoolMonitorSwitch flags it. Short-circuiting means the
                            // switch is not queried again once it is known to be off.
                            if (counter <= Tablespaces.Count - 1 && Tablespaces[counter].SMS)
                                if ((m_buffmonchecked && !m_buffmonenabled) || !CheckBufferpoolMonitorSwitch())
                                    Tablespaces[counter].Alert = true;

                            counter++;
                        }
                    }
                }
            }

            // On success the grid is refreshed and containers are loaded in space-calculator mode.
            // Focus changes in the tablespace grid no longer trigger SelectedTSChanged.
            if (Tablespaces.Count > 0)
            {
                gridTablespaces.RefreshDataSource();
                tabcontrolMain.Visible = true;
                this.gridviewTablespaces.FocusedRowChanged -= SelectedTSChanged;
                m_controller.LoadContainers(ContainerLoadType.SpaceCalculator);
            }
            else
            {
                // If no tablespace could be resolved, the user is warned and the display is left
                // as it was.
                string msg = Global.GetString("Unable to obtain Tablespace information");
                ConfirmationForm.Show(Confirmations.Ok, ConfirmationButtons.OK, SystemIcons.Warning
                , Global.ApplicationTitle, msg);
                return;

            }
        }

        /// <summary>
        /// Resets the charts and grids. processing chooses between a "retrieving" title and a
        /// failure title.
        /// </summary>
        public void ClearDisplay(bool processing)
        {
            if (TSChart != null)
            {
                TSChart.Series.Clear();
                // All titles are replaced by a single status title, which also drops the
                // tablespace-name subtitle that SetTSChart adds.
                if (TSChart.Titles[0] != null)
                {
                    TSChart.Titles.Clear();
                    ChartTitle ct = new ChartTitle();
                    if (processing)
                        ct.Text = "(Retrieving information...)";
                    else
                        ct.Text = "Unable to retrieve information";
                    TSChart.Titles.Add(ct);

                }
            }
            // The container chart and the container, table and index grids are emptied, with each
            // one checked for null first.
            if (CntrChart != null)
                CntrChart.Series.Clear();
            if (gridContainers != null)
                gridContainers.DataSource = null;

            if (gridTables != null)
                gridTables.DataSource = null;

            if (gridIndexes != null)
                gridIndexes.DataSource = null;
        }
        /// <summary>
        /// Builds the pie of free, used and reserved space. In tablespace mode it uses the
        /// tablespace at TS_IDX, adjusted for pending container, table and index changes. In
        /// database mode it totals every tablespace.
        /// </summary>
        public void SetTSChart()
        {
            using (new Busy())
            {
                // All totals start at zero. In database mode they are passed by reference and
                // CalculateDatabaseUsage adds onto them.
                long tsfree = 0, tsfreesms = 0, tscounter = 0, tstotal = 0, tsused = 0, tsusable = 0;
                bool modified = false;
                string freelbl = String.Format("Free {0}", m_formatter.UnitShort);
                string usedlbl = String.Format("Used {0}", m_formatter.UnitShort);
                string reservelbl = "Reserved";
                // The pie series is created once and then reused; only its points are rebuilt.
                if (TSChart.Series.Count == 0)
                    TSChart.Series.Add(new Series("TSSeries1", ViewType.Pie3D));
                TSChart.Series[0].Points.Clear();

                if (!SpaceUsageDatabaseMode)
                {
                    TSChart.Titles[0].Text = "Tablespace Allocation";
                    // The subtitle holding the tablespace name is added once. Its font is eight
                    // points smaller than the main title.
                    if (TSChart.Titles.Count < 2)
                    {

                        var tschart = new ChartTitle();
                        tschart.Text = Tablespaces[TS_IDX].Name;
                        this.TSChart.Titles.Add(tschart);
                        this.TSChart.Titles[1].Font = new Font(this.TSChart.Titles[0].Font.Name, this.TSChart.Titles[0].Font.Size - 8.0f);
                    }
                    // Without containers no totals are computed, so the pie shows zero for every
                    // slice.
                    if (Tablespaces[TS_IDX].Containers.Count > 0)
                    {
                        bool altered = false;
                        // Used space starts from the tablespace's figure and is reduced by what
                        // removed containers held.
                        tsused = Tablespaces[TS_IDX].UsedPages;
                        foreach (var container in Tablespaces[TS_IDX].Containers)
                        {
                            switch (container.Status)
                            {
                                case ObjectStatusEnum.Existing:
                                    tstotal += container.TotalPages;
                                    tsusable += container.UsablePages;
                                    altered = container.Altered;
                                    break;
                                case ObjectStatusEnum.New:
                                    tstotal += container.TotalPages;
                                    tsusable += container.UsablePages;
                                    altered = true;
                                    break;
                                // A removed container still counts toward the total but takes its
                                // used pages out of used. For example, used 400 with a removed
                                // container holding 50 gives 350. Its usable pages are left out.
                                case ObjectStatusEnum.Removed:
                                    tstotal += container.TotalPages;
                                    tsused -= container.UsedPages;
                                    altered = true;
                                    break;
                                default:
                                    break;
                            }
                        }
                        // A new or altered table takes its total pages away from free space and
                        // adds its used pages. A removed table does the reverse. The modified flag
                        // records that tables or indexes changed the figures.
                        long tbtotaldiff = 0L;
                        long tbuseddiff = 0L;
                        if (Tablespaces[TS_IDX].TablesLoaded)
                        {
                            foreach (SpaceAdminTable table in Tablespaces[TS_IDX].Tables)
                            {
                                switch (table.Status)
                                {
                                    case ObjectStatusEnum.New:
                                        if (table.TotalPages > 0L)
                                            tbtotaldiff -= table.TotalPages;
                                        if (table.UsedPages > 0L)
                                            tbuseddiff += table.UsedPages;
                                        altered = true;
                                        modified = true;
                                        break;
                                    // An altered existing table falls through to the New case and
                                    // is counted as added space.
                                    case ObjectStatusEnum.Existing:
                                        if (table.Altered)
                                        {
                                            modified = true;
                                            goto case ObjectStatusEnum.New;
                                        }
                                        break;
                                    case ObjectStatusEnum.Removed:
                                        if (table.TotalPages > 0L)
                                            tbtotaldiff += table.TotalPages;
                                        if (table.UsedPages > 0L)
                                            tbuseddiff -= table.UsedPages;
                                        altered = true;
                                        modified = true;
                                        break;
                                    default:
                                        break;
                                }

                            }
                        }
                        // Indexes are adjusted exactly like tables, using their own pair of
                        // differences.
                        long ixtotaldiff = 0L;
                        long ixuseddiff = 0L;
                        if (Tablespaces[TS_IDX].IndexesLoaded)
                        {
                            foreach (SpaceAdminIndex index in Tablespaces[TS_IDX].Indexes)
                            {
                                switch (index.Status)
                                {
                                    case ObjectStatusEnum.New:
                                        if (index.TotalPages > 0L)
                                            ixtotaldiff -= index.TotalPages;
                                        if (index.UsedPages > 0L)
                                            ixuseddiff += index.UsedPages;
                                        altered = true;
                                        modified = true;
                                        break;
                                    case ObjectStatusEnum.Existing:
                                        if (index.Altered)
                                        {
                                            modified = true;
                                            goto case ObjectStatusEnum.New;
                                        }
                                        // Unaltered existing indexes, like unaltered existing
                                        // tables, add nothing.
                                        break;
                                    case ObjectStatusEnum.Removed:
                                        if (index.TotalPages > 0L)
                                            ixtotaldiff += index.TotalPages;
                                        if (index.UsedPages > 0L)
                                            ixuseddiff -= index.UsedPages;
                                        altered = true;
                                        modified = true;
                                        break;
                                    default:
                                        break;
                                }

                            }
                        }
                        // Free is usable minus used, and reserved is total minus usable. The table
                        // and index differences are applied after that. Example: total 1000,
                        // usable 960, used 400, and a new table with 100 total and 80 used. That
                        // gives free 560 then 460, reserved 40, and used 480.
                        tsfree = tsusable - tsused;
                        tscounter = tstotal - tsusable;
                        tsused = tsused + tbuseddiff + ixuseddiff;
                        tsfree = tsfree + tbtotaldiff + ixtotaldiff;
                        // For SMS tablespaces the total is raised to the used figure so the pie
                        // never shows more used space than the whole.
                        if (Tablespaces[TS_IDX].SMS && tstotal < tsused)
                            tstotal = tsused;
                        // Negative free or reserved figures, which large pending additions can
                        // cause, are shown as zero.
                        if (tsfree < 0)
                            tsfree = 0;
                        if (tscounter < 0)
                            tscounter = 0;
                        // For SMS tablespaces, reserved is recomputed as whatever the total holds
                        // beyond used space.
                        if (Tablespaces[TS_IDX].SMS && tsused > 0)
                            tscounter = tstotal - tsused;
                        // In space-calculator mode the tablespace row shows the computed figures
                        // only while something was changed. Otherwise it is restored to its
                        // original used and total pages.
                        if (m_spacecalcmode)
                        {
                            if (modified)
                            {
                                Tablespaces[TS_IDX].UsedPages = tsused;
                                Tablespaces[TS_IDX].TotalPages = tstotal;
                            }
                            else
                            {
                                Tablespaces[TS_IDX].UsedPages = Tablespaces[TS_IDX].OriginalUsedPages;
                                Tablespaces[TS_IDX].TotalPages = Tablespaces[TS_IDX].OriginalTotalPages;
                            }
                            gridTablespaces.RefreshDataSource();
                            gridTablespaces.Refresh();
                        }
                        string tsname = Tablespaces[TS_IDX].Name;

                        if (!SpaceUsageDatabaseMode && !m_spacecalcmode)
                        {
                            string pagesize;
                            long pgsz = Tablespaces[TS_IDX].PageSize;
                            // The page size in bytes is rounded down to a label. For example, 4096
                            // gives 4K, 8192 gives 8K (it is below 16000), and 32768 gives 32K.
                            if (pgsz < 8000)
                                pagesize = "4K";
                            else if (pgsz < 16000)
                                pagesize = "8K";
                            else if (pgsz < 32000)
                                pagesize = "16K";
                            else
                                pagesize = "32K";

                            tsname += String.Format(" (Pagesize: {0})", pagesize);
                        }

                        // The subtitle is marked whenever any container, table or index change was
                        // counted.
                        if (altered) tsname += " (modified)";
                        TSChart.Titles[1].Text = tsname;

                    }
                    SetValuePointOption(false);
                }
                else
                {
                    // In database mode the slices are relabelled and filled from the totals across
                    // all tablespaces.
                    freelbl = "DMS Free Space";
                    usedlbl = "Used Space";
                    reservelbl = "Reserved";
                    CalculateDatabaseUsage(Tablespaces, ref tsfree, ref tsfreesms, ref tscounter, ref tstotal, ref tsused, ref tsusable);
                    TSChart.Titles[0].Text = "Database Allocation";
                    SetValuePointOption(true);
                }

                TSChart.Series[0].Label.TextPattern = m_pieLabelTextPattern;
                TSChart.Series[0].LegendTextPattern = m_pieLegendTextPattern;
                double tfree = Convert.ToDouble(tsfree);
                double tused = Convert.ToDouble(tsused);
                double tcount = Convert.ToDouble(tscounter);
                // Only tablespace mode converts pages to the display unit using the tablespace
                // page size. The double goes to the slice value and the rounded long to its tag.
                // Database-mode figures stay in pages.
                if (!SpaceUsageDatabaseMode)
                {
                    tfree = Convert.ToDouble(m_formatter.ConvertPagesToUnit(tsfree, Tablespaces[TS_IDX].PageSize));
                    tsfree = Convert.ToInt64(m_formatter.ConvertPagesToUnit(tsfree, Tablespaces[TS_IDX].PageSize));
                    tused = Convert.ToDouble(m_formatter.ConvertPagesToUnit(tsused, Tablespaces[TS_IDX].PageSize));
                    tsused = Convert.ToInt64(m_formatter.ConvertPagesToUnit(tsused, Tablespaces[TS_IDX].PageSize));
                    tcount = Convert.ToDouble(m_formatter.ConvertPagesToUnit(tscounter, Tablespaces[TS_IDX].PageSize));
                    tscounter = Convert.ToInt64(m_formatter.ConvertPagesToUnit(tscounter, Tablespaces[TS_IDX].PageSize));
                }

                // Slices are added in a fixed order: free, used, reserved, and in database mode
                // SMS free as the fourth. The tags are set by that index. Any chart error is
                // reported with the three values instead of being thrown.
                try
                {
                    TSChart.Series[0].Points.Add(new SeriesPoint(freelbl, new double[] { tfree }));
                    TSChart.Series[0].Points[0].Tag = tsfree.ToString();
                    TSChart.Series[0].Points.Add(new SeriesPoint(usedlbl, new double[] { tused }));
                    TSChart.Series[0].Points[1].Tag = tsused.ToString();
                    TSChart.Series[0].Points.Add(new SeriesPoint(reservelbl, new double[] { tcount }));
                    TSChart.Series[0].Points[2].Tag = tscounter.ToString();
                    if (SpaceUsageDatabaseMode)
                    {
                        TSChart.Series[0].Points.Add(new SeriesPoint("SMS Free Space", new double[] { tsfreesms }));
                        TSChart.Series[0].Points[3].Tag = tsfreesms.ToString();
                    }
                }
                catch (Exception ex)
                {
                    string msg = Global.GetString("Unable to draw chart.{0}{1}{0}(Series 1:  {2}, Series 2:  {3}, Series 3:  {4}){0}{5}", Environment.NewLine, ex.Message, tfree.ToString(), tused.ToString(), tcount.ToString(), ex.StackTrace);
                    ConfirmationForm.Show(Confirmations.Ok, ConfirmationButtons.OK, SystemIcons.Exclamation
                        , Global.ApplicationTitle, msg);

                }
                ((DevExpress.XtraCharts.Diagram3D)this.TSChart.Diagram).RuntimeRotation = true;
                ((DevExpress.XtraCharts.Diagram3D)this.TSChart.Diagram).RuntimeZooming = true;
                ((DevExpress.XtraCharts.Diagram3D)this.TSChart.Diagram).ZoomPercent = 150;
                // For non-SMS tablespaces the total is converted to the same unit as used. If used
                // is larger, the user is told how much to add. For example, used 1200 and total
                // 1000 gives 200 more needed.
                if (!SpaceUsageDatabaseMode)
                {
                    tstotal = Convert.ToInt64(m_formatter.ConvertPagesToUnit(tstotal, Tablespaces[TS_IDX].PageSize));
                    if (!Tablespaces[TS_IDX].SMS && tsused > tstotal)
                    {
                        long diff = tsused - tstotal;
                        string unit = m_formatter.Unit.ToString();
                        string msg = Global.GetString("The calculated number of {0} required for this tablespace = {1}.  This exceeds the current allocation of {2} {3}.  You must increase space by {4} {5} in order to accommodate the input number of rows.",
                            unit, tsused.ToString(), tstotal.ToString(), unit, diff.ToString(), unit);
                            ConfirmationForm.Show(Confirmations.Ok, ConfirmationButtons.OK, SystemIcons.Warning
                            , Global.ApplicationTitle, msg);
                    }
                    SetContainerChart();
                }
            }
        }

        /// <summary>
        /// Adds database-wide page totals onto the caller's variables, so callers must pass zeros
        /// for a fresh total. Container total and usable pages are summed for every tablespace.
        /// Non-SMS free pages come from each tablespace. SMS free space comes from the file systems
        /// the containers sit on.
        /// </summary>
        public static void CalculateDatabaseUsage(IList<SpaceAdminTablespace> tablespaces, ref long tsfree, ref long tsfreesms, ref long tsreserved, ref long tstotal, ref long tsused, ref long tsusable)
        {
            Dictionary<string, long> tslist = new Dictionary<string, long>();
            foreach (SpaceAdminTablespace ts in tablespaces)
            {
                if (ts.Containers.Count > 0)
                {
                    foreach (SpaceAdminContainer cont in ts.Containers)
                    {
                        tstotal += cont.TotalPages;
                        tsusable += cont.UsablePages;
                        if (ts.SMS)  //for SMS
                        {
                            // Each file system is counted once by its ID, using the first
                            // tablespace that reaches it. Its free figure is divided by that
                            // tablespace's page size with integer division.
                            if (!tslist.ContainsKey(cont.FileSystemID))
                                tslist.Add(cont.FileSystemID, cont.FileSystemFree / ts.PageSize);
                        }
                    }
                    // Free pages of a non-SMS tablespace count only when it has containers. Used
                    // and reserved below count for every tablespace.
                    if (!ts.SMS)
                        tsfree += ts.FreePages;
                }
                tsused += ts.UsedPages;
                // Reserved is total minus free minus used. The running sum, not each term, is
                // reset to zero when it goes negative. For example, a sum of 50 plus a term of
                // -130 becomes 0.
                tsreserved += (ts.TotalPages - ts.FreePages - ts.UsedPages);
                if (tsreserved < 0)
                    tsreserved = 0;
            }
            // SMS free space is the sum of the distinct file-system figures collected above.
            foreach (KeyValuePair<string, long> kvp in tslist)
                tsfreesms += kvp.Value;
        }

        public void ShowTablespaceInfo(bool show)
        {

        }

        /// <summary>
        /// Space-calculator mode always uses the single-tablespace layout, even when the object
        /// type is the database one.
        /// </summary>
        public bool SpaceUsageDatabaseMode
        {
            get
            {
                return !m_spacecalcmode && m_objtype == ToadObjectType.DB2_SPACE_USAGE_DB;
            }
        }
    }
}
