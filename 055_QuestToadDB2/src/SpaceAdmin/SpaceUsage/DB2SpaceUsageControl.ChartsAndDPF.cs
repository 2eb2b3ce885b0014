/*
 * Lays out the space usage control for its two modes, builds its DevExpress charts on demand,
 * turns tablespace query rows into tablespace objects, and loads per-partition container data on a
 * worker thread. CreateTS_DPFObjects starts a thread that runs StartDPFThread, which calls
 * LoadDPFObjects. That method checks the bufferpool monitor switch, builds a
 * DatabaseSpaceUsageDPFTrl and subscribes DPFTrlUpdated, which moves onto the UI thread, fills
 * TablespacesDPF, groups the DPF grid and sets m_bProcessedDPF. StartDPFThread then posts
 * DPFThreadDone to join the worker and clear m_tThread. ContainerLoadComplete rebinds grids and
 * charts for each load type, and its Database case clears m_bProcessedDPF so the DPF data can be
 * loaded again.
 */
using Quest.Toad.Trl;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Util;
using Quest.Toad.Processing;

namespace Quest.Toad.DB2.SpaceAdmin.SpaceUsage
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.Utils;
    using DevExpress.XtraBars;
    using DevExpress.XtraCharts;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.ViewInfo;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using Quest.Toad.Config;
    using Quest.Toad.Controls;
    using Quest.Toad.DB2Wrapper;
    using Quest.Toad.Db;
    using Quest.Toad.DB2.Trl.LUWDatabase;
    using Quest.Toad.Error;
    using Quest.Toad.Notification;
    using Quest.Toad.Plugin;
    using Quest.FastData;

    /// <summary>
    /// Control shows the space usage for a database given a connection object. 
    /// </summary>
    public partial class DB2SpaceUsageControl : BaseUserControl, ISettingsEventSink, IDB2SpaceUsageControl
    {
        #region "public vars/methods"
        
        /// <summary>
        /// Sets the mode from Space Calculator or just Normal mode
        /// </summary>
        public void SetSpaceCalcMode(bool scmode)
        {
            // Kept for ContainerLoadComplete, whose SpaceCalculator case binds the whole
            // Tablespaces list to the tablespace grid only when this flag is true.
            this.m_spacecalcmode = scmode;

            // The table, index and container button panels are visible only in space calculator
            // mode.
            this.panelTbButtons.Visible = scmode;

            this.panelIxButtons.Visible = scmode;
            this.panelCntrButtons.Visible = scmode;

            // The help file is the same in both modes, and each branch below picks its own topic.
            this.helpTopicProvider.SetHelpFile(this, "TS90.chm");

            // In normal mode the tablespace grid is hidden and only Panel1 of splitTop is shown.
            // The tablespace chart moves from pageOne into Panel1, and the container grid moves
            // onto pageOne beside the container chart.
            if (!scmode)
            {
                this.panelTSGrid.Visible = false;
                this.splitTop.PanelVisibility = SplitPanelVisibility.Panel1;
                // The splitter is docked right here and docked left again after the grid is
                // re-added. WinForms lays out docked controls by their order in the Controls
                // collection, so these steps are kept in this order.
                this.splitterPageOne.Dock = DockStyle.Right;
                this.panelCntrChart.Dock = DockStyle.None;
                this.splitTop.Panel1.Controls.Remove(this.panelCntrGrid);
                this.pageOne.Controls.Remove(this.panelTSChart);
                this.splitTop.Panel1.Controls.Add(this.panelTSChart);
                this.panelTSChart.Dock = DockStyle.Fill;
                this.pageOne.Controls.Add(this.panelCntrGrid);
                this.pageOne.Text = "Containers";
                this.panelCntrGrid.Dock = DockStyle.Left;
                this.splitterPageOne.Dock = DockStyle.Left;
                this.panelCntrChart.Dock = DockStyle.Fill;
                // Reads this.Parent.Width, so the control must already be parented when this
                // method is called, or a NullReferenceException is thrown.
                this.splitTop.SplitterPosition = this.Parent.Width / 2;
                this.panelCntrGrid.Width = this.pageOne.Width / 2;

                // In normal mode every grid becomes read-only and hides its row indicator.
                // Calculator mode leaves the grids' editing settings as they are.
                this.gridviewCntr.OptionsBehavior.Editable = false;
                this.gridviewCntr.OptionsView.ShowIndicator = false;

                this.gridviewTables.OptionsBehavior.Editable = false;
                this.gridviewTables.OptionsView.ShowIndicator = false;

                this.gridviewTablesShort.OptionsBehavior.Editable = false;
                this.gridviewTablesShort.OptionsView.ShowIndicator = false;

                this.gridviewIndexes.OptionsBehavior.Editable = false;
                this.gridviewIndexes.OptionsView.ShowIndicator = false;

                this.gridviewIndexesShort.OptionsBehavior.Editable = false;
                this.gridviewIndexesShort.OptionsView.ShowIndicator = false;

                this.helpTopicProvider.SetHelpTopic(this, "128");
            }
            else
            {
                // In calculator mode both halves of splitTop are used: the tablespace grid goes in
                // Panel1 and the tablespace chart in Panel2.
                this.splitterPageOne.Dock = DockStyle.Right;
                this.panelCntrChart.Dock = DockStyle.None;
                this.splitTop.Panel1.Controls.Remove(this.panelCntrGrid);
                this.pageOne.Controls.Remove(this.panelTSChart);
                this.splitTop.Panel1.Controls.Add(this.panelTSGrid);
                this.splitTop.Panel2.Controls.Add(this.panelTSChart);
                this.panelTSChart.Dock = DockStyle.Fill;
                this.panelTSGrid.Dock = DockStyle.Fill;
                this.pageOne.Controls.Add(this.panelCntrGrid);
                this.pageOne.Text = "Containers";
                this.panelCntrGrid.Dock = DockStyle.Left;
                this.splitterPageOne.Dock = DockStyle.Left;
                this.panelCntrChart.Dock = DockStyle.Fill;
                this.splitTop.SplitterPosition = (this.Parent.Width / 2);
                // The container grid takes the current width of Panel1, not half of pageOne as in
                // normal mode.
                this.panelCntrGrid.Width = (this.splitTop.Panel1.Width);
                this.helpTopicProvider.SetHelpTopic(this, "89");
            }
        }

        /// <summary>
        /// Gets the tablespaces the control is supposed to work on
        /// </summary>
        public IList<SpaceAdminTablespace> Tablespaces
        {
            get
            {
                // Created on first access, so callers never get null. Callers such as
                // CreateTSObject fill this list in place.
                if (m_tablespaces == null)
                {
                    m_tablespaces = new List<SpaceAdminTablespace>();
                }
                return m_tablespaces;
            }
        }
        
        /// <summary>
        /// Gets the tablespaces for DPF. This is just a list.
        /// Each item is a tablespace/dbpartitionnum pair
        /// </summary>
        public List<SpaceAdminTablespaceDPF> TablespacesDPF
        {
            get
            {
                
                // Created on first access as well. DPFTrlUpdated clears and refills this list and
                // then binds it to the DPF grid.
                if (m_tablespacesDpf == null)
                {
                    m_tablespacesDpf = new List<SpaceAdminTablespaceDPF>();
                }
                return m_tablespacesDpf;
            }
        }
        

        /// <summary>
        /// Sets or gets the connection object the control is supposed to work on
        /// </summary>
        public IConnection Connection
        {
            get
            {
                // Plain field access with no validation. A null connection would fail later where
                // m_conn is dereferenced, and LoadDPFObjects casts it to DB2ToadConnection.
                return this.m_conn;
            }
            set
            {
                this.m_conn = value;
            }
        }
        #endregion

        #region "private/protected stuff"
        /// <summary>
        /// Adjusts the grid settings for all grids that are
        /// declared as instance fields (even protected or private)
        /// in the object.
        /// </summary>
        /// <remarks>
        /// <para>The implementation uses reflection which will have a nonzero
        /// performance hit. Therefore, it would be advisable
        /// to use it only when constructing views.</para>
        /// </remarks>
        /// <param name="gridHolder">The object whose instance fields
        /// contain (directly) all the grids whose settings need to be adapted.</param>
        private static void AdjustAllGrids(object gridHolder)
        {
            // Looks through every public and non-public instance field of the holder's runtime
            // type, using reflection.
            var gridType = typeof(DevExpress.XtraGrid.Views.Grid.GridView);
            foreach (var field in gridHolder.GetType().GetFields(
                System.Reflection.BindingFlags.Public |
                System.Reflection.BindingFlags.NonPublic |
                System.Reflection.BindingFlags.Instance))
            {
                // IsAssignableFrom also matches fields declared as a base type of GridView, such
                // as object. The as-cast below therefore drops values that are not grid views.
                if (field.FieldType.IsAssignableFrom(gridType))
                {
                    var gridView = field.GetValue(gridHolder) as
                                   DevExpress.XtraGrid.Views.Grid.GridView;
                    // Fields that are still unset, or that hold some other kind of object, are
                    // skipped.
                    if (gridView != null)
                    {
                        AdjustGridSettings(gridView);
                    }
                }
            }
        }

        /// <summary>
        /// Adjusts the grid to make alternate nonfocused rows more visible
        /// and to disable the column settings menu. We should also call 
        /// grid.RefreshDataSource() on each Grid for this to take effect
        /// that is this shoud be done at program startup
        /// </summary>
        /// <param name="view">View to adjust.</param>
        /// <exception cref="ArgumentNullException">Thrown if view is null.</exception>
        private static void AdjustGridSettings(
            DevExpress.XtraGrid.Views.Grid.GridView view)
        {
            if (view == null)
            {
                throw new ArgumentNullException("view");
            }

            // Even rows get a diagonal gradient from ControlLight to ControlLightLight.
            // UseBackColor must be true, or the colours are not applied.
            view.Appearance.EvenRow.BackColor = SystemColors.ControlLight;
            view.Appearance.EvenRow.BackColor2 = SystemColors.ControlLightLight;
            view.Appearance.EvenRow.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            view.Appearance.EvenRow.Options.UseBackColor = true;
            // Users cannot open the column menu on any adjusted view.
            view.OptionsMenu.EnableColumnMenu = false;
        }
        
        /// <summary>
        /// Checks to see if bufferpool monitor switch is enabled
        /// </summary>
        /// <returns>False if the switch was found to be off, otherwise true</returns>
        private bool CheckBufferpoolMonitorSwitch()
        {
            // The result is true when the switch was already checked or its value is not "0". It
            // is false only on the first call that finds the switch off.
            bool returnvalue = true;
            string val = string.Empty;
            
            // The switch is checked once per control. The flag is set before the query, so a
            // failed query is not tried again.
            if (!(m_buffmonchecked))
            {
                m_buffmonchecked = true;
                try
                {
                    // On versions before 9 the DFT_MON_BUFPOOL configuration parameter is read
                    // through DBParametersCollection, using the decrypted password. On later
                    // versions the switch state is read from snap_get_switches.
                    if (m_conn.Version.Major < 9)
                    {
                        var dversion = m_conn.Version;

                        var cp = new DBParametersCollection(m_conn.ConnectOptions.Database, m_conn.ConnectOptions.UserName, 
                            Quest.Toad.Util.Encryption.Decrypt(m_conn.ConnectOptions.Password), new int[] { dversion.Major, dversion.Minor, dversion.Build }, 
                            new string[] { "DFT_MON_BUFPOOL" }, true, -1, -1);
                        
                        var cp1 = cp["DFT_MON_BUFPOOL"];
                        val = cp1.CurrentValue;
                    }
                    else
                    {
                        // The connection taken here is released in the finally block, whether or
                        // not the query succeeds.
                        IDbConnection dbconn = m_conn.DbWithoutTransaction();
                        try
                        {
                            m_conn.RollbackConnection(dbconn);
                            using (var cmd = dbconn.CreateCommand())
                            {
                                cmd.CommandText = "select buffpool_sw_state from table(snap_get_switches(-1)) as bpswitch for fetch only with ur";
                                using (var reader = cmd.ExecuteReader())
                                {
                                    // Only the first row is read. An empty result leaves val as an
                                    // empty string, which is not "0", so the switch counts as on.
                                    if (reader.Read())
                                    {
                                        val = reader.GetValue(0).ToString();
                                    }
                                }
                            }
                        }
                        catch {
                        }
                        finally
                        {
                            m_conn.Release(dbconn);
                        }

                    }
                }
                catch
                {
                    // Errors that reach this outer handler, such as those on the pre-9 path, count
                    // as the switch being off, so the warning is shown. Errors inside the inner
                    // query block are swallowed and leave val empty.
                    val = "0";
                }
                // Only an exact "0" triggers the warning. The DontShowAgain option lets the user
                // suppress the dialog.
                if (val == "0")
                {
                    string msg = Global.GetString("To display accurate SMS tablespace and file system information, turn on the BUFFERPOOL database manager monitor switch");
                    ConfirmationForm.Show(Confirmations.Confirmation|Confirmations.DontShowAgain, 
                                          ConfirmationButtons.OKOnly, Global.ApplicationTitle, msg, Global.GetString("Don't show this message again"));
                    // This flag is cleared here and not read anywhere in this file.
                    m_buffmonenabled = false;
                    returnvalue = false;
                }
            }
            return returnvalue;
        }
        
            
        /// <summary>
        /// Creates the tablespace chart
        /// </summary>
        private void CreateTSChart()
        {
            // Each Create*Chart method builds its chart only while the field is null, so calling
            // it again has no effect. Every chart registers m_palette under m_palettename before
            // selecting it.
            if (TSChart == null)
            {
                TSChart = new ChartControl();
                TSChart.HardwareAcceleration = true;
                TSChart.BackColor = System.Drawing.SystemColors.Control;
                TSChart.PaletteRepository.Add(m_palettename, m_palette);
                TSChart.Name = "TSChart";
                this.TSChart.PaletteName = m_palettename;
                // Hit testing is off for the tablespace, table and index charts and on only for
                // the container chart.
                this.TSChart.RuntimeHitTesting = false;
                ChartTitle tstitle = new ChartTitle();
                tstitle.Text = "Space Usage";
                this.TSChart.Titles.AddRange(new ChartTitle[] { tstitle });
                // The tablespace, table and index charts all share the
                // chartTSSpace_ObjectHotTracked handler.
                this.TSChart.ObjectHotTracked += new HotTrackEventHandler(this.chartTSSpace_ObjectHotTracked);
                panelTSChart.Controls.Add(TSChart);
                TSChart.Dock = DockStyle.Fill;
            }
        }

        /// <summary>
        /// Creates the container chart
        /// </summary>
        private void CreateContainerChart()
        {
            if (CntrChart == null)
            {
                CntrChart = new ChartControl();
                CntrChart.BackColor = System.Drawing.SystemColors.Control;
                CntrChart.HardwareAcceleration = true;
                CntrChart.PaletteRepository.Add(m_palettename, m_palette);
                CntrChart.Name = "CntrChart";
                this.CntrChart.PaletteName = m_palettename;
                // The container chart has hit testing on, does not refresh its data on repaint,
                // and has its super tips cleared on both tooltip controllers.
                this.CntrChart.RuntimeHitTesting = true;
                this.CntrChart.RefreshDataOnRepaint = false;
                this.toolTipController1.SetSuperTip(this.CntrChart, null);
                this.toolTip.SetSuperTip(this.CntrChart, null);

                ChartTitle cntrtitle = new ChartTitle();
                cntrtitle.Text = "Container Allocation";

                // This second title is added with no text and sits at index 1 of Titles.
                ChartTitle sign = new ChartTitle();

                this.CntrChart.Titles.AddRange(new ChartTitle[] { cntrtitle, sign });

                this.panelCntrChart.Controls.Add(CntrChart);
                CntrChart.Dock = DockStyle.Fill;
            }
        }
        
        /// <summary>
        /// Creates the Table chart
        /// </summary>
        private void CreateTableChart()
        {
            if (TBChart == null)
            {
                TBChart = new ChartControl();
                TBChart.HardwareAcceleration = true;
                TBChart.BackColor = System.Drawing.SystemColors.Control;
                TBChart.PaletteRepository.Add(m_palettename, m_palette);
                TBChart.Name = "TBChart";
                this.TBChart.PaletteName = m_palettename;
                this.TBChart.RuntimeHitTesting = false;
                ChartTitle tstitle = new ChartTitle();
                tstitle.Text = "Table Allocation";
                this.TBChart.Titles.AddRange(new ChartTitle[] { tstitle });
                // The table chart reuses the tablespace chart's hot-track handler.
                this.TBChart.ObjectHotTracked += new HotTrackEventHandler(this.chartTSSpace_ObjectHotTracked);
                panelTBChart.Controls.Add(TBChart);
                TBChart.Dock = DockStyle.Fill;
            }
        }

        /// <summary>
        /// Creates the Index chart
        /// </summary>
        private void CreateIndexChart()
        {
            if (IXChart == null)
            {
                IXChart = new ChartControl();
                IXChart.HardwareAcceleration = true;
                IXChart.BackColor = System.Drawing.SystemColors.Control;
                IXChart.PaletteRepository.Add(m_palettename, m_palette);
                IXChart.Name = "IXChart";
                this.IXChart.PaletteName = m_palettename;
                this.IXChart.RuntimeHitTesting = false;
                ChartTitle ixtitle = new ChartTitle();
                ixtitle.Text = "Index Allocation";
                this.IXChart.Titles.AddRange(new ChartTitle[] { ixtitle });
                // The index chart also reuses the tablespace chart's hot-track handler.
                this.IXChart.ObjectHotTracked += new HotTrackEventHandler(this.chartTSSpace_ObjectHotTracked);
                panelIXChart.Controls.Add(IXChart);
                IXChart.Dock = DockStyle.Fill;
            }
        }

        /// <summary>
        /// Creates the tablespace objects from the rows of a FastData table
        /// and adds them to the given list
        /// </summary>
        /// <param name="ft">FastData table with one or more rows per tablespace</param>
        /// <param name="tablespacesToFill">List that receives the tablespaces</param>
        public static void CreateTSObject(FastTable ft, IList<SpaceAdminTablespace> tablespacesToFill)
        {
            // A null table adds nothing to the list.
            if (ft != null)
            {
                // Rows are grouped by consecutive TSNAME values, so rows of one tablespace must be
                // adjacent. For example, rows A, A, B give two tablespaces, with A's pages summed
                // over two rows. A name that reappears after another name creates a second object.
                string prev = string.Empty;
                SpaceAdminTablespace ts = null;
                foreach (FastRow row in ft.Rows)
                {
                    string name = row["TSNAME"].ToString();
                    if (prev != name)
                    {
                        ts = new SpaceAdminTablespace();
                        ts.Name = name;
                        // Convert throws if TSID is DBNull or falls outside the Int16 range.
                        ts.ID = Convert.ToInt16(row["TSID"]);
                        ts.ExtentSize = Convert.ToInt64(row["EXTENT_SIZE"]);
                        ts.Status = ObjectStatusEnum.Existing;
                        ts.Schema = row["TSNAME"].ToString();
                        // The object is new, so this += leaves PageSize equal to the first row's
                        // PAGE_SIZE.
                        ts.PageSize += Convert.ToInt64(row["PAGE_SIZE"]);
                        ts.TSType = row["TYPE"].ToString();
                        tablespacesToFill.Add(ts);
                    }
                    // ts is still null only when the first rows have an empty TSNAME, which
                    // matches the initial prev value. Such rows are skipped until a named row
                    // appears.
                    if (ts != null)
                    {
                        // Page counts are summed over every row of the tablespace. The Original*
                        // fields accumulate the same sums as the working totals.
                        ts.TotalPages += Convert.ToInt64(row["TOTAL_PAGES"]);
                        ts.UsedPages += Convert.ToInt64(row["USED_PAGES"]);
                        ts.OriginalTotalPages += Convert.ToInt64(row["TOTAL_PAGES"]);
                        ts.OriginalUsedPages += Convert.ToInt64(row["USED_PAGES"]);
                        // For SMS tablespaces the free count comes from the running totals, not
                        // from the FREE_PAGES column, so it is set rather than added. For example,
                        // rows with total/used 100/40 and then 50/10 give free = 150 - 50 = 100.
                        if (ts.SMS)
                        {   // virtual free pages
                            ts.FreePages = (ts.TotalPages - ts.UsedPages);
                        }
                        else
                        {
                            ts.FreePages += Convert.ToInt64(row["FREE_PAGES"]);
                        }
                    }
                    prev = name;
                }
            }
        }

        /// <summary>
        /// Use TRL to gather data for all tablespaces
        /// </summary>
        private void CreateTS_DPFObjects()
        {
            // Once the data has been processed it is not loaded again until
            // ContainerLoadComplete's Database case clears the flag.
            if (this.m_bProcessedDPF)
            {
                return;
            }

            // At most one worker runs at a time. DPFThreadDone clears the field so a later call
            // can start a new worker.
            if (this.m_tThread == null)
            {
                this.m_tThread = Quest.Toad.Plugin.Plugin.CreateThread(StartDPFThread);

                // m_tThread is assigned before Start, so StartDPFThread sees it as non-null when
                // it checks the field.
                this.m_tThread.Start();
            }

        }
        
        /// <summary>
        /// Load the DPF objects
        /// </summary>
        private void LoadDPFObjects()
        {
            if (this.m_bProcessedDPF)
            {
                return;
            }

            // Reset here and recomputed by DPFTrlUpdated from the partition values in the rows.
            this.m_bIsPartitioned = false;

            // The busy scope covers the whole load. Errors are shown in a dialog rather than
            // rethrown to the thread.
            using (new Busy())
            {
                try
                {
                    CheckBufferpoolMonitorSwitch();
                    // The TRL location joins the connection's TRL location, a fixed DPF path and
                    // the encoded database name.
                    var strlocation = this.Connection.TypeTrl.Location + "DB2SPACEUSAGEDPF/TSDPFTRL/" + TrlParser.Encode(this.Connection.ConnectOptions.Database);

                    // The direct cast throws InvalidCastException for other connection types. The
                    // catch below reports that as a fetch error.
                    bool tmpIsPureScale = ((DB2ToadConnection)this.Connection).IsPureScale();
                    this.m_spaceusageDPFTrl = new DatabaseSpaceUsageDPFTrl(strlocation, this.Connection, tmpIsPureScale);

                    // The handler is subscribed before DoUpdated so that rows already present are
                    // processed. If the table is empty here, the grid is filled only when the TRL
                    // raises Updated later.
                    this.m_spaceusageDPFTrl.Updated += this.DPFTrlUpdated;

                    if (m_spaceusageDPFTrl.FastTable.Count > 0)
                    {
                        this.m_spaceusageDPFTrl.DoUpdated();
                    }

                }
                catch (Exception ex)
                {
                    ConfirmationForm.Show(Confirmations.None, 
                                          ConfirmationButtons.OKOnly, 
                                          SystemIcons.Information, 
                                          "Space usage", //this is here for the Assistant that pops up during snaps, when there are no tablecontainer data available
                                          "Error fetching data from SYSIBMADM.SNAPCONTAINER",
                                          null, 
                                          ex.Message,
                                          "",
                                          "");
                }
            }
        }

        /// <summary>
        /// Event which is fired after the DPF TRL is updated
        /// </summary>
        /// <param name="sender">The TRL that was updated</param>
        /// <param name="args">Event arguments</param>
        private void DPFTrlUpdated(object sender, EventArgs args)
        {
            // Updated can be raised on the worker thread that runs LoadDPFObjects. The call is
            // re-posted to the UI thread with BeginInvoke and returns, so the rest of the method
            // always runs on the UI thread.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(this.DPFTrlUpdated), sender, args);
                return;
            }
            
            this.m_bIsPartitioned = false;
            var updatable = (ITrlUpdate)this.m_spaceusageDPFTrl;
            // While the TRL is still processing, the method returns without touching the list, the
            // grid or the processed flag.
            if (updatable.Processing)
            {
                return;
            }

            // -2 marks that no row has been seen yet. prevPartition is set only from the first
            // row, so any row whose partition differs from the first row's marks the data as
            // partitioned. For example, partitions 0, 0, 1 set the flag on the third row.
            long prevPartition = -2;

            try
            {
                // The list is cleared before refilling, so repeated updates do not add duplicate
                // rows.
                TablespacesDPF.Clear();

                foreach (FastRow row in this.m_spaceusageDPFTrl.FastTable.Rows)
                {
                    var tsdpf = new SpaceAdminTablespaceDPF();

                    // Numeric columns are converted only when they are not DBNull, so null values
                    // leave the property at its default. String columns use ToString, which turns
                    // DBNull into an empty string.
                    if ((!(row["PARTITION"] is DBNull)))
                    {
                        tsdpf.Partition = Convert.ToInt64(row["PARTITION"]);
                    }

                    tsdpf.Tablespace = row["TABLESPACE"].ToString();

                    tsdpf.TSContainer = row["CONTAINER"].ToString();

                    tsdpf.ContainerType = row["CONTAINER_TYPE"].ToString();

                    if ((!(row["TOTAL_PAGES"] is DBNull)))
                    {
                        tsdpf.TotalPages = Convert.ToInt64(row["TOTAL_PAGES"]);
                    }

                    if ((!(row["USABLE_PAGES"] is DBNull)))
                    { 
                        tsdpf.UsablePages = Convert.ToInt64(row["USABLE_PAGES"]);
                    }

                    if ((!(row["TBSP_ID"] is DBNull)))
                    { 
                        tsdpf.TbspId = Convert.ToInt64(row["TBSP_ID"]);
                    }

                    if ((!(row["ACCESSIBLE"] is DBNull)))
                    { 
                        tsdpf.Accessible = Convert.ToInt64(row["ACCESSIBLE"]);
                    }

                    if ((!(row["CONTAINER_ID"] is DBNull)))
                    { 
                        tsdpf.ContainerId = Convert.ToInt64(row["CONTAINER_ID"]);
                    }

                    tsdpf.FSId = row["FS_ID"].ToString();

                    if ((!(row["FS_TOTAL_SIZE"] is DBNull)))
                    { 
                        tsdpf.FSTotalSizeInternal = Convert.ToInt64(row["FS_TOTAL_SIZE"]);
                    }

                    if ((!(row["FS_USED_SIZE"] is DBNull)))
                    { 
                        tsdpf.FSUsedSizeInternal = Convert.ToInt64(row["FS_USED_SIZE"]);
                    }

                    if ((!(row["PAGESIZE"] is DBNull)))
                    { 
                        tsdpf.PageSize = Convert.ToInt64(row["PAGESIZE"]);
                    }

                    // The snapshot timestamp is always left empty here.
                    tsdpf.SnapshotTs = "";

                    this.TablespacesDPF.Add(tsdpf);

                    if (prevPartition == -2)
                    {   // first time we see a record
                        prevPartition = tsdpf.Partition;
                    }
                    else if (prevPartition != tsdpf.Partition)
                    {   //everytime we see a change in the partition
                        this.m_bIsPartitioned = true;
                    }
                }

            }
            catch (Exception ex)
            {
                // An exception stops the loop partway through. Rows added before it stay in the
                // list and are still bound to the grid below.
                ConfirmationForm.Show(Confirmations.None, 
                                      ConfirmationButtons.OKOnly, 
                                      SystemIcons.Information, 
                                      "Space usage", //this is here for the Assistant that pops up during snaps, when there are no data available
                                      "Error formatting data from SYSIBMADM.SNAPCONTAINER",
                                      null,
                                      ex.Message,
                                      "",
                                      "");
            }
            
            // The flag is set even after an error, so no reload is tried until
            // ContainerLoadComplete's Database case resets it.
            this.m_bProcessedDPF = true;
            this.gridControlDPF.DataSource = TablespacesDPF;
            this.gridViewDPF.OptionsView.ShowGroupPanel = true;
            this.gridViewDPF.OptionsView.ShowGroupedColumns = true;
            this.gridViewDPF.OptionsView.ShowIndicator = false;
            
            // When the unit is not pages, the calculated total and usable columns are shown right
            // after their page-count columns.
            if (this.m_formatter.Unit != SpaceAdminUnitEnum.Pages)
            {
                colDPFCalcTotal.Visible = true;
                colDPFCalcTotal.VisibleIndex = colDPFTotalPages.VisibleIndex + 1;
                colDPFCalcUsable.Visible = true;
                colDPFCalcUsable.VisibleIndex = colDPFUsablePages.VisibleIndex + 1;
            }
            // When the data is partitioned, the grid groups by partition at index 0 and by
            // tablespace at index 1. Otherwise the partition column is hidden and tablespace is
            // the only grouping at index 0.
            int groupIndex = 0;
            if (this.m_bIsPartitioned)
            {
                this.colDPFPartition.Visible = true;
                this.colDPFPartition.GroupIndex = groupIndex;
                this.colDPFPartition.Group();
                groupIndex++;
            }
            else
            {
                this.colDPFPartition.Visible = false;
            }
                
            this.colDPFTablespace.GroupIndex = groupIndex;
            this.colDPFTablespace.Group();

            SetupDPFSummary();
        }
        
        /// <summary>
        /// Start DPF thread
        /// </summary>
        private void StartDPFThread()
        {
            // Runs on the worker thread created in CreateTS_DPFObjects.
            this.LoadDPFObjects();
            // The worker is still alive here because it is running this code, so the done callback
            // is posted whenever the main form exists. If the main form is not created, m_tThread
            // stays set and CreateTS_DPFObjects starts no further thread.
            if (this.m_tThread != null && this.m_tThread.IsAlive && Global.MainForm.Created)
            {
                Global.BeginInvoke(new EventHandler(this.DPFThreadDone), new object[] { this, new EventArgs() });
            }
        }

        /// <summary>
        /// DPF container thread done processing the TRL
        /// </summary>
        /// <param name="sender">The control</param>
        /// <param name="e">Event arguments</param>
        private void DPFThreadDone(object sender, EventArgs e)
        {
            if (this.m_tThread != null)
            {
                // Join waits on the UI thread until the worker has returned from StartDPFThread.
                // Clearing the field lets a later call start a new worker.
                this.m_tThread.Join();
                this.m_tThread = null;
            }
        }
        
        /// <summary>
        /// Sets the display format of the calculated DPF columns
        /// </summary>
        private void SetDPFColFormats()
        {
            // KBytes values are shown as whole numbers and every other unit with three decimals,
            // including Pages. In an English culture, 1536.5 shows as "1,536.500" with three
            // decimals and "1,537" as a whole number.
            var format = "{0:n3}";
            if (m_formatter.Unit == SpaceAdminUnitEnum.KBytes)
            {
                format = "{0:n0}";
            }
            this.colDPFCalcTotal.DisplayFormat.FormatString = format;
            this.colDPFCalcUsable.DisplayFormat.FormatString = format;
        }

        /// <summary>
        /// Sets the format of the column that contains page/MB information
        /// for a Container Grid or Tablespace view
        /// </summary>
        /// <param name="column">The column to format</param>
        private void SetColumnDisplayFormat(GridColumn column)
        {
            // Unlike SetDPFColFormats, both KBytes and Pages use whole numbers here. The footer
            // summary gets the same format as the cells.
            var format = "{0:n3}";
            var m_unit = m_formatter.Unit;
            if (m_unit == SpaceAdminUnitEnum.KBytes || m_unit == SpaceAdminUnitEnum.Pages)
            {
                format = "{0:n0}";
            }
            column.DisplayFormat.FormatType = FormatType.Numeric;
            column.DisplayFormat.FormatString = format;
            column.SummaryItem.DisplayFormat = format;
        }

        /// <summary>
        /// Fired when the container load is done
        /// </summary>
        /// <param name="tsIndex">Index of the tablespace in Tablespaces</param>
        /// <param name="type">The kind of load that completed</param>
        public void ContainerLoadComplete(int tsIndex, ContainerLoadType type)
        {
            // Assumes TSChart has already been created. The first title is blanked, or an empty
            // title is added so that Titles[0] exists.
            if (this.TSChart.Titles.Count > 0)
            {
                this.TSChart.Titles[0].Text = "";
            }
            else
            {
                var tstitle = new ChartTitle();
                tstitle.Text = "";
                this.TSChart.Titles.Add(tstitle);
            }
            switch (type)
            {
                // tsIndex indexes Tablespaces, so a value out of range throws. The container grid
                // is bound to that tablespace's containers, and the formatter takes its page size.
                case ContainerLoadType.Tablespace://when user clicks on tablespace, only that tstablspaces containers are displayed/refreshed
                   
                    this.Grid.DataSource = Tablespaces[tsIndex].Containers;
                    this.colTSFreePages.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Sum;
                    this.colTSFreePages.SummaryItem.DisplayFormat = "{0:n4} Free MB";
                    this.Process(Tablespaces[tsIndex].Name);
                    this.m_formatter.PageSize = Tablespaces[tsIndex].PageSize;

                    this.gridviewTablespaces.RefreshData();
                    break;

                case ContainerLoadType.Database:
                    
                    // Reloads the tablespace grid and chart, then sets footer sums for total, used
                    // and free pages and for total and used MB.
                    this.gridTablespaces.RefreshDataSource();
                    this.SetTSChart();

                    this.gridviewTablespaces.OptionsView.ShowFooter = true;
                    this.colTSTotalPages.DisplayFormat.Format = null;
                    this.colTSTotalPages.SummaryItem.SetSummary(DevExpress.Data.SummaryItemType.Sum,"{0:n0} Total Pages");
                    this.colTSCalcTotal.SummaryItem.SetSummary(DevExpress.Data.SummaryItemType.Sum, "{0:n4} Total MB");
                    this.colTSUsedPages.DisplayFormat.Format = null;
                    this.colTSUsedPages.SummaryItem.SetSummary(DevExpress.Data.SummaryItemType.Sum, "{0:n0} Used Pages");
                    this.colTSCalcUsed.SummaryItem.SetSummary(DevExpress.Data.SummaryItemType.Sum, "{0:n4} Used MB");
                    this.colTSFreePages.SummaryItem.DisplayFormat = null;
                    this.colTSFreePages.SummaryItem.SetSummary(DevExpress.Data.SummaryItemType.Sum, "{0:n0} Free MB");

                    // Clearing the flag lets the next CreateTS_DPFObjects call load the DPF data
                    // again.
                    this.m_bProcessedDPF = false;

                    this.gridviewTablespaces.RefreshData();
                    break;

                case ContainerLoadType.TSRowChanged://when user selects another tablespace in the Tablespace grid. The Container grid should refresh
                    // Uses the tablespace in the focused grid row, not tsIndex.
                    SpaceAdminTablespace ts = (SpaceAdminTablespace)this.gridviewTablespaces.GetRow(this.gridviewTablespaces.FocusedRowHandle);
                    this.gridContainers.DataSource = ts.Containers;
                    SetContainerChart();
                    this.m_formatter.PageSize = ts.PageSize;
                    this.SetTSChart();//added based on selection
                    // Tables are reloaded only while the Tables or Indexes tab is selected. The
                    // Indexes tab loads tables first and then indexes.
                    if (this.tabcontrolMain.SelectedTabPage.Name == this.pageTables.Name
                        || this.tabcontrolMain.SelectedTabPage.Name == this.pageIndexes.Name)
                    {
                        this.LoadTables();
                        this.SetTableChart();

                        if (this.tabcontrolMain.SelectedTabPage.Name == this.pageIndexes.Name)
                        {
                            this.LoadIndexes();
                            this.SetIndexChart();
                        }
                    }
                    break;

                case ContainerLoadType.Refresh://this type is called by the edit context menu
                    this.gridContainers.RefreshDataSource();
                    SetTSChart();
                    break;

                case ContainerLoadType.SpaceCalculator:// Space calculator mode, SHOW something for all containers selected

                    // An empty container list only triggers a warning, and the rest of this case
                    // still runs.
                    if (Tablespaces[tsIndex].Containers.Count == 0)
                    {
                        string showmsg = Global.GetString("Unable to load container information");
                        ConfirmationForm.Show(Confirmations.None, ConfirmationButtons.OKOnly, SystemIcons.Warning, Global.ApplicationTitle, showmsg);
                    }
                    // Makes sure a first title exists, shows the no-information text in it, and
                    // clears the points of the first series.
                    if (this.TSChart.Titles.Count == 0)
                    {
                        ChartTitle charttitle = new ChartTitle();
                        this.TSChart.Titles.Add(charttitle);
                    }
                    this.TSChart.Titles[0].Text = "(no information available)";
                    if (this.TSChart.Series.Count > 0
                        && this.TSChart.Series[0].Points.Count > 0)
                    {
                        this.TSChart.Series[0].Points.Clear();
                    }
                    // The container grid is unbound and rebound to the selected tablespace while
                    // the tab control is disabled and switched to pageOne.
                    this.gridContainers.DataSource = null;

                    if (this.CntrChart != null)
                    {
                        this.CntrChart.Visible = true;
                    }

                    this.tabcontrolMain.SelectedTabPage = this.pageOne;
                    this.tabcontrolMain.Enabled = false;

                    // Only in space calculator mode is the full Tablespaces list bound to the
                    // tablespace grid.
                    if (this.m_spacecalcmode)
                    { // set all the Tablespaces into the drop down
                        this.gridTablespaces.DataSource = Tablespaces;
                    }

                    this.gridContainers.DataSource = Tablespaces[tsIndex].Containers;
                    SetTSChart(); //added based on selection

                    this.tabcontrolMain.Enabled = true;
                    // From here on, changing the focused tablespace row calls SelectedTSChanged.
                    this.gridviewTablespaces.FocusedRowChanged += new FocusedRowChangedEventHandler(SelectedTSChanged);
                    //Check that count of tablespaces in the list is greater than both tablespace selected for space calculator 
                    if ((((List<ITrl>)this.m_inputtrls)[0].Parser.Type == "TABLESPACE") && (((List<ITrl>)this.m_inputtrls).Count > Tablespaces.Count))
                    {
                        string showmsg = Global.GetString("Unable to obtain information for some of the Tablespaces selected");
                        ConfirmationForm.Show(Confirmations.None, ConfirmationButtons.OKOnly, SystemIcons.Warning, Global.ApplicationTitle, showmsg);
                    }
                    break;
            }
            // The container grid is redrawn after every load type.
            this.gridContainers.Refresh();
        }
        #endregion
    }
}
