/*
 * Draws the charts and handles the menus for the space-usage views of the tablespace at
 * Tablespaces[TS_IDX]. It charts the container, table and index grids and estimates table and
 * index page counts from catalog statistics. It reloads one index's statistics through a cached
 * SqlTrl, reacts to tab changes and turns context-menu clicks into named actions. The methods
 * share m_formatter, which converts pages into the current display unit, and the m_menuaction
 * field, which the menu handlers set before they dispatch. Each Set*Chart method calls its
 * Create*Chart method first, and the tab handler loads tables before indexes before it draws the
 * index chart.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using IBM.Data.DB2;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Controls;
using Quest.Toad.Notification;
using Quest.Toad.Util;
using Quest.Toad.Processing;
using Quest.Toad.Trl;
using Quest.Toad.ActionManagement;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Theming;

using DevExpress.XtraCharts;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using Quest.Toad.DB2.Doe.Tablespace;
using Quest.Toad.DB2.Doe;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.DB2.Trl.Tablespace;
using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.DB2.Trl.Index;
using Quest.Toad.DB2.SpaceAdmin.ViewGrowth;

namespace Quest.Toad.DB2.SpaceAdmin.SpaceUsage
{
    // This class holds the control and all of its child controls. It is controlled by the DB2SpaceUsageController class and can
    // be loaded into a DetailWindowForm or some other container.
    public partial class DB2SpaceUsageControl : BaseUserControl, ISettingsEventSink, IDB2SpaceUsageControl
    {
        /// <summary>
        /// Rebuilds the container chart so that each grid row becomes its own overlapped range-bar
        /// series. The layout stays suspended until every series is added, which keeps the chart
        /// from redrawing once per container.
        /// </summary>
        void SetContainerChart()
        {
            CreateContainerChart();
            CntrChart.SuspendLayout();

            // These are selected row handles. The array is replaced below in one case, and the bar
            // width later depends on its final length.
            int[] rows = this.gridviewCntr.GetSelectedRows();   
            CntrChart.Series.Clear();

            // When exactly one row is selected, every grid row is charted, so a single click shows
            // all containers. With two or more selected rows, only those rows are charted. With
            // none, the series list stays empty.
            if (rows.Length == 1)
            {
                rows = new int[this.gridviewCntr.RowCount];

                for (int i = 0; i < rows.Length; i++)
                {
                    rows[i] = i;
                }
            }

            short labelCount = 0;
            // Read once before the loop, because it decides both the point arguments and the axis
            // title.
            bool isMultiPartitioned = Tablespaces[TS_IDX].MultiPartitioned;

            foreach (int rowhandle in rows)
            {
                SpaceAdminContainer container = this.gridviewCntr.GetRow(rowhandle) as SpaceAdminContainer;

                if (container != null)
                {
                    // Title slot 1 is created on demand; the code after the loop writes Titles[1],
                    // so it must exist beforehand. With no container rows that later write is skipped.
                    if (CntrChart.Titles.Count < 2)
                        CntrChart.Titles.Add(new ChartTitle());
                    // The subtitle font takes its face name from the tablespace chart's main
                    // title, at size 10.
                    CntrChart.Titles[1].Font = new Font(TSChart.Titles[0].Font.Name, 10);

                    // The X argument is the container ID, with the partition appended for
                    // multi-partitioned tablespaces. For example, ID 3 on partition 1 gives
                    // "3(1)".
                    string sArgument = container.ID.ToString();
                    if (isMultiPartitioned)
                    {
                        sArgument += "(" + container.Partition.ToString() + ")";
                    }
                    object oValue = m_formatter.ConvertPagesToUnit(container.TotalPages, Tablespaces[TS_IDX].PageSize);
                    // A range point that runs from 0 up to the container's total size in the
                    // display unit, so each bar starts at the axis.
                    SeriesPoint point = new SeriesPoint(sArgument, 0, oValue);

                    // Each container gets a separate series, so the bars overlap at their own
                    // arguments instead of sharing one series.
                    Series series = new Series();

                    OverlappedRangeBarSeriesView view = new OverlappedRangeBarSeriesView();
                    series.View = view;

                    // The bar width grows by 0.1 for each charted row and is capped at 0.5. For
                    // example, 3 rows give 0.3 and 8 rows give 0.8, which is cut to 0.5.
                    double dBarWidth = Convert.ToDouble(rows.Length) * 0.1;
                    if (dBarWidth > 0.5)
                        dBarWidth = 0.5;
                    ((OverlappedRangeBarSeriesView)series.View).BarWidth = dBarWidth;

                    series.Points.Add(point);
                    // The container is kept on the point so that code holding the point can reach
                    // the row object it came from.
                    point.Tag = container;
                    series.ShowInLegend = false;
                    series.LabelsVisibility = DevExpress.Utils.DefaultBoolean.True;
                    CntrChart.Series.Add(series);

                    labelCount++;
                }

                // The axis titles are rewritten on every pass and then hidden. The text still
                // follows the partition flag and the current unit.
                XYDiagram diagram = this.CntrChart.Diagram as XYDiagram;
                diagram.AxisX.Title.Text = "Container ID";
                if (isMultiPartitioned)
                {
                    diagram.AxisX.Title.Text += " (Partition)";
                }
                diagram.AxisX.Title.Visibility = DevExpress.Utils.DefaultBoolean.False;
                diagram.AxisY.Title.Text = string.Format("Total {0}", m_formatter.Unit);
                diagram.AxisY.Title.Visibility = DevExpress.Utils.DefaultBoolean.False;
            }

           // Subtitle slot 1 only exists if at least one container row was added, so this check
           // guards the write when nothing was charted.
           if (CntrChart.Titles.Count > 1)
               CntrChart.Titles[1].Text = "";
           // Pairs with the SuspendLayout call made after the chart was created.
           CntrChart.ResumeLayout();

        }

        /// <summary>
        /// Rebuilds the table pie chart as a single Free/Used pair for the pages summed over all
        /// selected table rows, using the pages that CalculateSpaceUsageTable put on each table.
        /// </summary>
        void SetTableChart()
        {
            CreateTableChart();

            // Reads the focused view, so the selection comes from whichever grid view currently
            // has focus.
            GridView view = this.gridTables.FocusedView as GridView;
            int[] rows = view.GetSelectedRows();

            // The pie series is created once and reused. Only its points are cleared on each
            // redraw.
            if (TBChart.Series.Count == 0)
                TBChart.Series.Add("TableSeries1", ViewType.Pie3D);
            TBChart.Series[0].Points.Clear();

            long usedPages = 0;
            long totalPages = 0;
            string title = string.Empty;

            foreach (int rowhandle in rows)
            {
                object row = view.GetRow(rowhandle);

                // Rows that are not SpaceAdminTable are skipped. They add nothing to the sums or
                // the title.
                if (row != null && row is SpaceAdminTable)
                {
                    // The names are joined with no separator. The result is shown only when
                    // exactly one row is selected, so it then reads as schema.name.
                    title = title + ((SpaceAdminTable)row).Schema + "." + ((SpaceAdminTable)row).Name;
                    totalPages += ((SpaceAdminTable)row).TotalPages;
                    usedPages += ((SpaceAdminTable)row).UsedPages;
                }
            }

            // Adds the subtitle slot when only the main title exists. Later code writes Titles[1]
            // unconditionally.
            if (TBChart.Titles.Count == 1)
            {
                ChartTitle title2 = new ChartTitle();
                TBChart.Titles.Add(title2);
            }

            // The subtitle uses the main title's font face at a size 8 points smaller.
            TBChart.Titles[1].Font = new Font(TBChart.Titles[0].Font.Name, TBChart.Titles[0].Font.Size - 8);

            if (rows.Length > 0)
            {
                // The summed page counts are converted to the display unit with the tablespace
                // page size before they are charted.
                double dTotal = Convert.ToDouble(m_formatter.ConvertPagesToUnit(totalPages, Tablespaces[TS_IDX].PageSize));
                double dUsed = Convert.ToDouble(m_formatter.ConvertPagesToUnit(usedPages, Tablespaces[TS_IDX].PageSize));

                // The false argument applies the pie point-value option before the label and
                // legend patterns are set.
                SetValuePointOption(false);
                TBChart.Series[0].Label.TextPattern = m_pieLabelTextPattern;
                TBChart.Series[0].LegendTextPattern = m_pieLegendTextPattern;

                // Free space is the difference of the converted totals. For example, 100 total
                // pages and 60 used pages give 40 free pages before the unit conversion.
                double dFree = dTotal - dUsed;



                // If adding the points throws, a message shows both values and the stack trace.
                // The title and diagram settings below still run.
                try
                {
                    TBChart.Series[0].Points.Add(new DevExpress.XtraCharts.SeriesPoint(string.Format("Free {0}", m_formatter.UnitShort), dFree));
                    TBChart.Series[0].Points.Add(new DevExpress.XtraCharts.SeriesPoint(string.Format("Used {0}", m_formatter.UnitShort), dUsed));
                }
                catch (Exception ex)
                {
                    string message = Quest.Toad.Util.Global.GetString("Unable to draw chart.{0}{1}{0}(Series 1:  {2}, Series 2:  {3}{0}{4})", Environment.NewLine, ex.Message, dFree.ToString(), dUsed.ToString(), ex.StackTrace);
                    ConfirmationForm.Show(Confirmations.PopupMessages_FeatureDisabled, ConfirmationButtons.OK, SystemIcons.Exclamation, Quest.Toad.Util.Global.ApplicationTitle, message);
                }

                // The subtitle is named only for a single selection. A multi-row selection leaves
                // it blank.
                if (rows.Length == 1)
                {
                    TBChart.Titles[1].Text = title;
                }
                else
                {
                    TBChart.Titles[1].Text = string.Empty;
                }
            }
            else
                TBChart.Titles[1].Text = Quest.Toad.Util.Global.GetString("(no tables selected)");

            ((Diagram3D)TBChart.Diagram).RuntimeRotation = true;
            ((Diagram3D)TBChart.Diagram).RuntimeZooming = true;
            ((Diagram3D)TBChart.Diagram).ZoomPercent = 125;

            // Refreshes the table grid after the chart has been redrawn.
            gridTables.RefreshDataSource();
        }

        /// <summary>
        /// Works like SetTableChart, but reads the index grid and SpaceAdminIndex rows and uses the
        /// pages from CalculateSpaceUsageIndex.
        /// </summary>
        void SetIndexChart()
        {
            CreateIndexChart();

            GridView view = this.gridIndexes.FocusedView as GridView;
            int[] rows = view.GetSelectedRows();

            if (IXChart.Series.Count == 0)
                IXChart.Series.Add("IndexSeries1", ViewType.Pie3D);
            IXChart.Series[0].Points.Clear();

            long usedPages = 0;
            long totalPages = 0;
            string title = string.Empty;

            foreach (int rowhandle in rows)
            {
                object row = view.GetRow(rowhandle);

                if (row != null && row is SpaceAdminIndex)
                {
                    title = title + ((SpaceAdminIndex)row).Schema + "." + ((SpaceAdminIndex)row).Name;
                    totalPages += ((SpaceAdminIndex)row).TotalPages;
                    usedPages += ((SpaceAdminIndex)row).UsedPages;
                }
            }

            if (IXChart.Titles.Count == 1)
            {
                ChartTitle title2 = new ChartTitle();
                IXChart.Titles.Add(title2);
            }

            // Here the subtitle keeps its own font face and is set to size 10.
            IXChart.Titles[1].Font = new Font(IXChart.Titles[1].Font.Name, 10);

            if (rows.Length > 0)
            {
                double dTotal = Convert.ToDouble(m_formatter.ConvertPagesToUnit(totalPages, Tablespaces[TS_IDX].PageSize));
                double dUsed = Convert.ToDouble(m_formatter.ConvertPagesToUnit(usedPages, Tablespaces[TS_IDX].PageSize));

                SetValuePointOption(false);
                IXChart.Series[0].Label.TextPattern = m_pieLabelTextPattern;
                IXChart.Series[0].LegendTextPattern = m_pieLegendTextPattern;

                // Free space is the total minus the used space in the display unit. A failure
                // while adding points is reported in the same way as in the table chart.
                double dFree = dTotal - dUsed;
                try
                {
                    IXChart.Series[0].Points.Add(new DevExpress.XtraCharts.SeriesPoint(string.Format("Free {0}", m_formatter.UnitShort), dFree));
                    IXChart.Series[0].Points.Add(new DevExpress.XtraCharts.SeriesPoint(string.Format("Used {0}", m_formatter.UnitShort), dUsed));
                }
                catch (Exception ex)
                {
                    string message = Quest.Toad.Util.Global.GetString("Unable to draw chart.{0}{1}{0}(Series 1:  {2}, Series 2:  {3}{0}{4})", Environment.NewLine, ex.Message, dFree.ToString(), dUsed.ToString(), ex.StackTrace);
                    ConfirmationForm.Show(Confirmations.PopupMessages_FeatureDisabled, ConfirmationButtons.OK, SystemIcons.Exclamation, Quest.Toad.Util.Global.ApplicationTitle, message);
                }

                if (rows.Length == 1)
                {
                    IXChart.Titles[1].Text = title;
                }
                else
                {
                    IXChart.Titles[1].Text = string.Empty;
                }
            }
            else
                IXChart.Titles[1].Text = Quest.Toad.Util.Global.GetString("(no indexes selected)");

            ((Diagram3D)IXChart.Diagram).RuntimeRotation = true;
            ((Diagram3D)IXChart.Diagram).RuntimeZooming = true;
            ((Diagram3D)IXChart.Diagram).ZoomPercent = 125;

            // Refreshes the index grid after the chart has been redrawn.
            gridIndexes.RefreshDataSource();
        }
        #region UserEvents
		#region Calculate Space Usage for Table and Index
        /// <summary>
        /// Estimates a table's used and total pages from its average row size, PCTFREE and
        /// cardinality. The result is written onto the table object for the chart and the grid.
        /// </summary>
        void CalculateSpaceUsageTable(SpaceAdminTable table)
        {
            // A non-positive average row size leaves UsedPages and TotalPages unchanged and also
            // avoids dividing by zero below.
            if (table.AverageRowSize <= 0) return;

            // Rows per page use integer arithmetic: the page size, minus 76 bytes, minus the
            // PCTFREE share, divided by the row size. For example, a 4096-byte page with PCTFREE
            // 10 and 100-byte rows gives (4096-76-409)/100 = 36.
            long lAvgRowsPerPage = (Tablespaces[TS_IDX].PageSize - 76 - table.PercentFree * Tablespaces[TS_IDX].PageSize / 100) / table.AverageRowSize;
            // Rows larger than the usable space would give 0, so the value is floored at 1 to keep
            // the next division valid.
            if (lAvgRowsPerPage < 1)
            {
                lAvgRowsPerPage = 1;
            }

            double d;
            // Pages = cardinality / rows per page × 1.001, then +0.9999 and rounded by
            // Convert.ToInt64. For example, 1000 rows at 36 per page gives 27.805, then 28.805,
            // which rounds to 29. A cardinality below 1 gives 0.9999, which rounds to 1.
            if (table.Cardinality < 1)
                d = 0.0;
            else
                d = table.Cardinality / (double)lAvgRowsPerPage * 1.001;
            d = d + 0.9999;
            table.UsedPages = Convert.ToInt64(d);

            // Overhead is added on top of the data pages: one page for SMS, or one whole extent
            // otherwise.
            if (Tablespaces[TS_IDX].SMS)
            {
                table.UsedPages += 1;
            }
            else
            {
                table.UsedPages += Tablespaces[TS_IDX].ExtentSize;
            }


            table.TotalPages = table.UsedPages;

            // For DMS, the total is rounded up to a whole number of extents. For example, 29+32 =
            // 61 used pages with extent 32 gives ((60/32)+1)*32 = 64. For SMS, the total is one
            // page more than used.
            if (!Tablespaces[TS_IDX].SMS)
            {
                table.TotalPages = (((table.TotalPages - 1) / Tablespaces[TS_IDX].ExtentSize) + 1) * Tablespaces[TS_IDX].ExtentSize;
            }
            else
            {
                table.TotalPages = table.UsedPages + 1;
            }
        }
        #endregion

        /// <summary>
        /// Loads the indexes of the current tablespace through the controller when they are not yet
        /// marked as loaded, then binds them to the index grid.
        /// </summary>
        void LoadIndexes()
        {
            if (Tablespaces.Count > 0 && !Tablespaces[TS_IDX].IndexesLoaded)
            {
                // The index grid panel is set to half the page width before the load.
                panelGridIndexes.Width = pageIndexes.Width / 2;

                // The Busy scope covers the whole load. SuppressCustomDrawRowIndicator is reset in
                // finally, so it is cleared even when the load throws.
                using (new Busy())
                {
                    try
                    {
                        SuppressCustomDrawRowIndicator = true;
                        m_controller.LoadIndexes(Tablespaces[TS_IDX]);
                    }
                    catch (DB2Exception dbEx)
                    {
                        // DB2 errors are reported and the method goes on to bind whatever list the
                        // tablespace holds. Other exception types are not caught here.
                        NotificationManager.Exception(this, dbEx);
                    }
                    finally
                    {
                        SuppressCustomDrawRowIndicator = false;
                    }
                }
            }

            gridIndexes.DataSource = Tablespaces[TS_IDX].Indexes;
        }

        /// <summary>
        /// Re-reads one index's catalog statistics. The SqlTrl built on the first call is kept on
        /// the index and reused.
        /// </summary>
        void ReloadIndex(SpaceAdminIndex index)
        {
            // A null index is ignored.
            if (index != null)
            {
                using (new Busy())
                {
                    try
                    {
                        SuppressCustomDrawRowIndicator = true;
                        //SPACEUSAGE/INDEX/ + enc(index.Schema) + '/ + enc(index.Name)

                        if (index.Trl == null)
                        {
                            // The TRL name is the connection type location followed by
                            // SPACEUSAGE/INDEX/, then the encoded schema and name. The query is
                            // m_reloadindexSql, with schema and name as its two parameters.
                            ITrl typeTrl = m_conn.TypeTrl;
                            String sTrlName = typeTrl.Location + "SPACEUSAGE/INDEX/" +
                                              TrlParser.Encode(index.Schema) + "/" +
                                              TrlParser.Encode(index.Name);

                            index.Trl = new SqlTrl(sTrlName, m_conn);
                            ((SqlTrl)index.Trl).Sql = m_reloadindexSql;
                            ((SqlTrl)index.Trl).Parameters = new object[] { index.Schema, index.Name };
                        }
                        else
                        {
                            ((SqlTrl)index.Trl).InvalidateCache();
                        }

                        // Only the first returned row is used. When no row comes back, the index
                        // keeps its previous values.
                        if (((SqlTrl)index.Trl).FastTable.Rows.Count > 0)
                        {
                            FastRow row0 = ((SqlTrl)index.Trl).FastTable.Rows[0];

                            // The status is set to existing and the altered flag is cleared, then
                            // the statistics columns are copied onto the index.
                            index.Status = ObjectStatusEnum.Existing;
                            index.Altered = false;

                            index.TableSchema = row0["TABSCHEMA"].ToString();
                            index.TableName = row0["TABNAME"].ToString();
                            index.FullKeyCard = Convert.ToInt64(row0["FULLKEYCARD"]);
                            index.Rids = Convert.ToInt64(row0["NUMRIDS"]);
                            index.PercentFree = Convert.ToInt16(row0["PCTFREE"]);
                            index.NLeaf = Convert.ToInt64(row0["NLEAF"]);
                        }

                    }
                    catch (DB2Exception dbEx)
                    {
                        NotificationManager.Exception(this, dbEx);
                    }
                    finally
                    {
                        SuppressCustomDrawRowIndicator = false;
                    }
                }
            }
        }

        /// <summary>
        /// Estimates index pages from key cardinality, RID count and average key size. UsedPages is
        /// floored at 1, and TotalPages is then raised to at least 3 for SMS or rounded up to whole
        /// extents otherwise.
        /// </summary>
        void CalculateSpaceUsageIndex(SpaceAdminIndex index)
        {
            // Integer arithmetic: each distinct key costs its average size plus 9 bytes, each
            // extra RID costs 4 bytes, and the sum is divided by the page size. For example, 1000
            // keys of size 11 and 1500 RIDs on 4096-byte pages give (20000+2000)/4096 = 5.
            index.UsedPages = (index.FullKeyCard * (index.AvgRowSize + 9) + (index.Rids - index.FullKeyCard) * 4) / Tablespaces[TS_IDX].PageSize;

            if (index.UsedPages < 1) index.UsedPages = 1;

            index.TotalPages = index.UsedPages;

            // With the 5-page example, SMS keeps 5 because it is already at least 3, while DMS
            // with extent 32 rounds it up to 32.
            if (Tablespaces[TS_IDX].SMS)
            {
                if (index.TotalPages < 3) index.TotalPages = 3;
            }
            else
            {
                index.TotalPages = (((index.TotalPages - 1) / Tablespaces[TS_IDX].ExtentSize) + 1) * Tablespaces[TS_IDX].ExtentSize;
            }

            if (index.UsedPages > index.TotalPages)
            {
                index.UsedPages = index.TotalPages;
            }
        }

        /// <summary>
        /// tabcontrolMain_SelectedPageChanged
        /// </summary>
        void tabcontrolMain_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            // The tab pages are compared by name. The tables page loads tables, then draws their
            // chart. The indexes page loads tables, then indexes, then draws the index chart.
            if (tabcontrolMain.SelectedTabPage.Name == pageTables.Name)
            {
                LoadTables();
                SetTableChart();
            }
            else if(tabcontrolMain.SelectedTabPage.Name == pageIndexes.Name)
            {
                LoadTables();
                LoadIndexes();
                SetIndexChart();
            }
        }

        /// <summary>
        /// A separate handler for the DPF page. It checks for a null selected page first and builds
        /// the DPF objects only when that page is shown.
        /// </summary>
        void tabcontrolMain_SelectedPageChangedDPF(object sender, TabPageChangedEventArgs e)
        {
            if (tabcontrolMain.SelectedTabPage != null)
            {
                if (tabcontrolMain.SelectedTabPage.Name == pageDPF.Name)
                {
                    CreateTS_DPFObjects();
                }
            }
        }

        /// <summary>
        /// Shows a hint made from the point's argument and its Tag text while a series point is
        /// hovered, and hides the hint for anything else.
        /// </summary>
        void chartTSSpace_ObjectHotTracked(object sender, HotTrackEventArgs e)
        {
            SeriesPoint point = e.AdditionalObject as SeriesPoint;
            if (point != null)
            {
                string hint = point.Tag.ToString();

                toolTipController1.ShowHint(point.Argument + ": " + hint);
            }
            else
            {
                toolTipController1.HideHint();
            }
        }
        #endregion

        /// <summary>
        /// Collects a TableTrl for each selected table row, maps the clicked menu item to an action
        /// name and kind, and then hands the TRLs to the matching form.
        /// </summary>
        void TableMenuItemClickEvent(object sender, EventArgs e)
        {
            GridView gridView = (GridView)gridTables.FocusedView;

            int[] rowHandles = gridView.GetSelectedRows();

            TrlCollection trlCollection = new TrlCollection();

            string sActionName = string.Empty;
            bool isSelected = false;

            // isSelected becomes true for any selected handle, even when the row under it is not a
            // table.
            foreach (int rowHandle in rowHandles)
            {
                isSelected = true;
                SpaceAdminTable table = gridView.GetRow(rowHandle) as SpaceAdminTable;
                if (table != null)
                {
                    string schema = table.Schema;
                    string name = table.Name;
                    // The TRL path is the connection's type path plus TABLE/, then the encoded
                    // schema and name.
                    trlCollection.Add(new TableTrl(Connection.TypeTrlPath + "TABLE/" + TrlParser.Encode(schema) + "/" + TrlParser.Encode(name), Connection));
                }
            }

            if (isSelected)
            {
                // The sender is matched by menu item name. An unmatched item sets MenuAction.None,
                // so the switch below does nothing.
                if (sender is ToolStripMenuItem)
                {
                    if (((ToolStripMenuItem)sender).Name == mitmAlter.Name)
                    {
                        m_menuaction = MenuAction.Alter;
                        sActionName = "DB2.AlterTableLUW";
                    }
                    else if (((ToolStripMenuItem)sender).Name == mitmRunstats.Name)
                    {
                        m_menuaction = MenuAction.Runstats;
                        sActionName = "DB2.RunstatsTableLUW";
                    }
                    else if (((ToolStripMenuItem)sender).Name == mitmReorg.Name)
                    {
                        m_menuaction = MenuAction.Reorg;
                        sActionName = "DB2.ReorgTable82LUW";
                    }
                    else
                    {
                        m_menuaction = MenuAction.None;
                    }
                }

                // The action is looked up by name. When the lookup returns null, nothing runs.
                ActionEntry action = ActionManager.GetActionByName(sActionName);

                if (action != null)
                {
                    switch (m_menuaction)
                    {
                        case MenuAction.Alter:
                            // Alter opens the object editor form. Runstats and Reorg both pass the
                            // TRLs to the utility form.
                            DB2DoeFormWithControllerSupport.Alter(action, trlCollection.ToArray());
                            break;
                        case MenuAction.Runstats:
                            BaseUtilForm.Execute(action, trlCollection.ToArray());
                            break;
                        case MenuAction.Reorg:
                            BaseUtilForm.Execute(action, trlCollection.ToArray());
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same flow as TableMenuItemClickEvent, but builds IndexTrl paths under INDEX/
        /// from the selected index rows.
        /// </summary>
        void IndexMenuItemClickEvent(object sender, EventArgs e)
        {
            GridView gridView = (GridView)gridIndexes.FocusedView;

            int[] rowHandles = gridView.GetSelectedRows();

            TrlCollection trlCollection = new TrlCollection();

            string sActionName = string.Empty;
            bool isSelected = false;

            foreach (int rowHandle in rowHandles)
            {
                isSelected = true;
                SpaceAdminIndex index = gridView.GetRow(rowHandle) as SpaceAdminIndex;
                if (index != null)
                {
                    string schema = index.Schema;
                    string name = index.Name;
                    trlCollection.Add(new IndexTrl(Connection.TypeTrlPath + "INDEX/" + TrlParser.Encode(schema) + "/" + TrlParser.Encode(name), Connection));
                }
            }

            if (isSelected)
            {
                if (sender is ToolStripMenuItem)
                {
                    // Each index menu item is paired with its own action name, and the switch
                    // below dispatches in the same way as the table menu.
                    if (((ToolStripMenuItem)sender).Name == mitmAlterIndex.Name)
                    {
                        m_menuaction = MenuAction.Alter;
                        sActionName = "DB2.AlterIndexLUW";
                    }
                    else if (((ToolStripMenuItem)sender).Name == mitmRunstatsIndex.Name)
                    {
                        m_menuaction = MenuAction.Runstats;
                        sActionName = "DB2.RunstatsTableLUW";
                    }
                    else if (((ToolStripMenuItem)sender).Name == mitmReorgIndex.Name)
                    {
                        m_menuaction = MenuAction.Reorg;
                        sActionName = "DB2.ReorgIndexLUW";
                    }
                    else
                    {
                        m_menuaction = MenuAction.None;
                    }
                }

                ActionEntry action = ActionManager.GetActionByName(sActionName);

                if (action != null)
                {
                    switch (m_menuaction)
                    {
                        case MenuAction.Alter:
                            DB2DoeFormWithControllerSupport.Alter(action, trlCollection.ToArray());
                            break;
                        case MenuAction.Runstats:
                            BaseUtilForm.Execute(action, trlCollection.ToArray());
                            break;
                        case MenuAction.Reorg:
                            BaseUtilForm.Execute(action, trlCollection.ToArray());
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Handles the tablespace menu. It builds TablespaceTrl entries for the selected rows and
        /// adds space-calculator and space-history actions to alter, runstats and reorg.
        /// </summary>
        void TSMenuItemClickEvent(object sender, EventArgs e)
        {
            GridView gridView = gridTablespaces.FocusedView as GridView;

            int[] rowHandles = gridView.GetSelectedRows();

            TrlCollection trlCollection = new TrlCollection();

            string sActionName = string.Empty;
            bool isSelected = false;

            foreach (int rowHandle in rowHandles)
            {
                isSelected = true;
                SpaceAdminTablespace ts = gridView.GetRow(rowHandle) as SpaceAdminTablespace;
                if (ts != null)
                {
                    string name = ts.Name;

                    // The tablespace path has a fixed QUEST_SCHEMA_PLACE_HOLDER segment in the
                    // schema position, followed by the encoded tablespace name.
                    trlCollection.Add(new TablespaceTrl(Connection.TypeTrlPath + "TABLESPACE/QUEST_SCHEMA_PLACE_HOLDER/" + TrlParser.Encode(name), Connection));
                }
            }

            if (isSelected)
            {
                if (sender is ToolStripMenuItem)
                {
                    if (((ToolStripMenuItem)sender).Name == mitmAlterTS.Name)
                    {
                        m_menuaction = MenuAction.Alter;
                        sActionName = "DB2.AlterTablespaceLUW";
                    }
                    else if (((ToolStripMenuItem)sender).Name == mitmRunstatsTS.Name)
                    {
                        m_menuaction = MenuAction.Runstats;
                        sActionName = "DB2.RunstatsTablespaceLUW";
                    }
                    else if (((ToolStripMenuItem)sender).Name == mitmReorgTS.Name)
                    {
                        m_menuaction = MenuAction.Reorg;
                        sActionName = "DB2.ReorgTablespaceTableLUW";
                    }
                    else if (((ToolStripMenuItem)sender).Name == mitmSpaceCalcTS.Name)
                    {
                        m_menuaction = MenuAction.SpaceCalc;
                        sActionName = "DB2.SpaceCalculatorLUW";
                    }
                    else if (((ToolStripMenuItem)sender).Name == mitmViewSpaceHistoryTS.Name)
                    {
                        m_menuaction = MenuAction.ViewSpaceHist;
                        sActionName = "DB2.ViewSpaceHistoryLUW";
                    }
                    else
                    {
                        m_menuaction = MenuAction.None;
                    }
                }

                ActionEntry action = ActionManager.GetActionByName(sActionName);

                if (action != null)
                {
                    switch (m_menuaction)
                    {
                        case MenuAction.Alter:

                            // When more than one tablespace is selected, they are altered together
                            // through TablespaceEditorMulti. That editor gets a list TRL built
                            // from the type location plus TABLESPACE. A single selection uses the
                            // regular editor form.
                            if (trlCollection.Count > 1)
                            {
                                TrlParser parser = new TrlParser(Connection.TypeTrl.Location + "TABLESPACE");
                                ITrl tsListTrl = new TablespaceListSQLTrl(parser, Connection);
                                TablespaceEditorMulti.AlterTS(action, trlCollection.ToArray(), tsListTrl);
                            }
                            else
                            {
                                DB2DoeFormWithControllerSupport.Alter(action, trlCollection.ToArray());
                            }
                            break;
                        case MenuAction.Runstats:
                            BaseUtilForm.Execute(action, trlCollection.ToArray());
                            break;
                        case MenuAction.Reorg:
                            BaseUtilForm.Execute(action, trlCollection.ToArray());
                            break;
                        case MenuAction.SpaceCalc:
                            // The space calculator and space history forms receive the whole array
                            // of selected tablespace TRLs.
                            DB2SpaceCalcForm.CreateForm(action, trlCollection.ToArray());
                            break;
                        case MenuAction.ViewSpaceHist:
                            ViewSpaceHistoryForm.CreateForm(action, trlCollection.ToArray());
                            break;
                        default:
                            break;
                    }
                }
            }
        }
    }
}
