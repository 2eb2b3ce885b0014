/*
 * Shows DB2 z/OS thread information in five tabbed grids (active, inactive, indoubt, postponed,
 * system), fed by a ThreadDetailTrl. Setting Trl subscribes to its Updated event. When data is
 * ready, PopulateInfo checks that the connection supports the DB2 command. ResetDetail then clears
 * and rebuilds the tables for the tabs the trl asks to show, a ZOSThreadsParser given the five
 * ZOSThreads holders parses the data, and UpdateUI shows the tabs with the command and output
 * text. A one-second timer calls RefreshView once refreshInterval seconds have passed since
 * refreshTime, replacing Trl with a new ThreadDetailTrl. Static handlers find the control through
 * UIActionEntry to refresh, filter, cancel threads and enable menu items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTab;
using Quest.FastData;
using Quest.Toad.ActionManagement;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.DB2.Doe;
using Quest.Toad.DB2.Filter;
using Quest.Toad.DB2.Subsystem;
using Quest.Toad.DB2.Trl.Subsystem;
using Quest.Toad.Exceptions;
using Quest.Toad.Filter;
using Quest.Toad.Grid;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Dov
{
    public sealed class ThreadsViewControl : BaseObjectViewControl, IExtendedSimpleExtensible
    {
        #region Fields (5)

        /// <summary>
        /// Connection taken from the trl in PopulateInfo. CancelThread builds thread paths and the
        /// cancel form from it, so it stays null until data has been populated at least once.
        /// </summary>
        IConnection conn;
        /// <summary>
        /// Image index for the filter toolbar button. It is replaced by FilterInfo.FilterImageIndex
        /// whenever a trl is set or a filter is chosen, and CheckFiltered and FilterThreads copy it
        /// onto bar items.
        /// </summary>
        int imageIndex = 574;
        /// <summary>
        /// Seconds between automatic refreshes; a value of 0 or less keeps the timer from
        /// refreshing. It is read from edtRefreshInterval, and PopulateInfo sets it to 0 when the
        /// connection lacks command support.
        /// </summary>
        int refreshInterval = 30;
        /// <summary>
        /// Lock used by RefreshView with Monitor.TryEnter, so a refresh requested while another
        /// thread holds it is dropped rather than queued.
        /// </summary>
        readonly object refreshSync = new object();
        /// <summary>
        /// Backing field for Trl. Assign through the property so that the Updated subscription and
        /// the timer state stay in step with it.
        /// </summary>
        ThreadDetailTrl trl;

        /// <summary>
        /// One holder per tab, each bound to its grid in the constructor. They are cleared and
        /// refilled on every PopulateInfo and hold the ThreadDetail text that the detail memo
        /// shows.
        /// </summary>
        ZOSThreads activeThreads;
        ZOSThreads indoubtThreads;
        ZOSThreads inactiveThreads;
        ZOSThreads postponedThreads;
        ZOSThreads systemThreads;

        /// <summary>
        /// Time of the last PopulateInfo. refreshTimer_Tick refreshes once the current time reaches
        /// this value plus refreshInterval seconds, so the default DateTime.MinValue makes the
        /// first check due at once.
        /// </summary>
        DateTime refreshTime = new DateTime();

        /// <summary>
        /// Set after the three ActiveGrid popup items have been copied into the other grids' menus,
        /// so setting Trl again does not insert them a second time.
        /// </summary>
        bool gridContextMenusExtended = false;
        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Constructor
        /// </summary>
        public ThreadsViewControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Shows the starting interval in the spin editor; edtRefreshInterval_EditValueChanged
            // reads the editor back into refreshInterval.
            edtRefreshInterval.Text = refreshInterval.ToString();

            // Each grid's focus change goes to Grid_FocusedRowChanged with that grid's own holder,
            // so the detail memo follows the focused thread on whichever grid raised it.
            ActiveGrid.GridView.FocusedRowChanged += new FocusedRowChangedEventHandler(ActiveGrid_FocusedRowChanged);
            ActiveGrid.AllowCardView = false;

            InactiveGrid.GridView.FocusedRowChanged += new FocusedRowChangedEventHandler(InactiveGrid_FocusedRowChanged);
            InactiveGrid.AllowCardView = false;

            IndoubtGrid.GridView.FocusedRowChanged += new FocusedRowChangedEventHandler(IndoubtGrid_FocusedRowChanged);
            IndoubtGrid.AllowCardView = false;

            PostponedGrid.GridView.FocusedRowChanged += new FocusedRowChangedEventHandler(PostponedGrid_FocusedRowChanged);
            PostponedGrid.AllowCardView = false;

            SystemGrid.GridView.FocusedRowChanged += new FocusedRowChangedEventHandler(SystemGrid_FocusedRowChanged);
            SystemGrid.AllowCardView = false;

            // Pairs each thread type with its grid. These pairs must match the tab, grid and
            // holder pairs used in tabControl_SelectedPageChanged, UpdateUI and CancelThread.
            this.activeThreads = new ZOSThreads(ZOSThreads.Type.Active, this.ActiveGrid);
            this.indoubtThreads = new ZOSThreads(ZOSThreads.Type.Indoubt, this.IndoubtGrid);
            this.inactiveThreads = new ZOSThreads(ZOSThreads.Type.Inactive, this.InactiveGrid);
            this.postponedThreads = new ZOSThreads(ZOSThreads.Type.Postponed, this.PostponedGrid);
            this.systemThreads = new ZOSThreads(ZOSThreads.Type.System, this.SystemGrid);
        }

        #endregion Constructors

        #region Properties (3)
        /// <summary>
        /// Setting this moves the next automatic refresh, because refreshTimer_Tick measures the
        /// interval from it.
        /// </summary>
        public DateTime RefreshTime
        {
            get { return refreshTime; }
            set { refreshTime = value; }
        }

        /// <summary>
        /// Read-only; it changes only through the spin editor or when PopulateInfo finds the
        /// command unsupported.
        /// </summary>
        public int RefreshInterval
        {
            get { return refreshInterval; }
        }

        /// <summary>
        /// Assigning a trl is the main entry point. The old trl is unhooked, the new one is hooked,
        /// and the view is populated at once if data is already there. Assigning null stops the
        /// timer and detaches the control.
        /// </summary>
        public ThreadDetailTrl Trl
        {
            get { return trl; }
            set
            {
                // Assigning the same instance again does nothing, so the view is not repopulated;
                // RefreshView forces a reload by assigning a new object.
                if (trl != value)
                {
                    if (trl != null)
                        trl.Updated -= TrlUpdated;
                    FastTable data = null;
                    // The assignment sits inside the test; when value is null, data stays null and
                    // the timer is switched off below.
                    if ((trl = value) != null)
                    {
                        if (!gridContextMenusExtended)
                        {
                            //Extend the other grids' context menus with the ActiveGrid context menu items.
                            Grid.ToadGridControl[] grids = new Grid.ToadGridControl[4] { InactiveGrid, IndoubtGrid, PostponedGrid, SystemGrid };
                            // Takes the first three links of ActiveGrid's menu. Inserting each at
                            // index 0 in the order Report Designer, Table Browser, Copy leaves
                            // Copy, Table Browser, Report Designer at the top of every other
                            // grid's menu, the same order ActiveGrid has.
                            BarButtonItem btnCopyToClipboard = ActiveGrid.PopupMenu.ItemLinks[0].Item as BarButtonItem;
                            BarButtonItem btnOpenInTableBrowser = ActiveGrid.PopupMenu.ItemLinks[1].Item as BarButtonItem;
                            BarButtonItem btnOpenInReportDesigner = ActiveGrid.PopupMenu.ItemLinks[2].Item as BarButtonItem;

                            foreach (Grid.ToadGridControl gridCntrl in grids)
                            {
                                gridCntrl.PopupMenu.ItemLinks.Insert(0, btnOpenInReportDesigner);
                                gridCntrl.PopupMenu.ItemLinks.Insert(0, btnOpenInTableBrowser);
                                gridCntrl.PopupMenu.ItemLinks.Insert(0, btnCopyToClipboard);
                            }

                            gridContextMenusExtended = true;
                        }

                        trl.Updated += TrlUpdated;
                        // The filter is looked up by trl. Its image index shows whether a filter
                        // applies to this view.
                        FilterInfo filter = Global.Settings.FilterContext[trl];
                        imageIndex = FilterInfo.FilterImageIndex(filter);
                        // If Data is not a FastTable, nothing is populated and the timer stays off
                        // here; TrlUpdated fills the view when the trl raises Updated.
                        data = trl.Data as FastTable;
                    }
                    // Populate right away only when the trl already holds data and is not still
                    // processing; otherwise the Updated event triggers it.
                    if (trl != null && data != null && trl.Processing == false)
                        PopulateInfo(data);
                    // The timer runs only with a trl, data and a positive interval. This is the
                    // same rule TrlUpdated applies.
                    refreshTimer.Enabled = trl != null && data != null && refreshInterval > 0;
                }
            }

        }
        #endregion Properties

        #region Methods

        #region Protected Methods (1)

        /// <summary>
        /// Clearing Trl unsubscribes from Updated, so the trl no longer holds a reference back to
        /// the disposed control, and it also stops the timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
                Trl = null;
            }
            base.Dispose(disposing);
        }

        #endregion Protected Methods

        #region Private Methods (18)

        void TrlUpdated(object sender, EventArgs e)
        {
            // An update raised while the trl is still processing is skipped; only one seen after
            // Processing turns false repopulates the view. Note that the table is read from
            // FastTable here, not from Data as in the Trl setter.
            if (this.trl != null && this.trl.Processing)
                return;

            FastTable data = null;
            if (this.trl != null)
                data = this.trl.FastTable;

            PopulateInfo(data);
            refreshTimer.Enabled = this.trl != null && data != null && refreshInterval > 0;
        }

        /// <summary>
        /// Checks command support first. On DatabaseException it shows an information box, sets
        /// refreshInterval to 0 so timer ticks stop refreshing, and returns without touching tabs,
        /// grids or the label.
        /// </summary>
        void PopulateInfo(FastTable threadData)
        {
            try
            {
                ((DB2ToadConnection)(this.trl.Connection)).CheckIsDB2CommandSupported();
            }
            catch (DatabaseException)
            {
                string message = DB2ToadConnection.NoZOSComponentsMsg;
                ConfirmationForm.Show(Confirmations.None, ConfirmationButtons.OK, SystemIcons.Information, Global.ApplicationTitle, message);
                this.refreshInterval = 0;
                return;
            }
            // The label starts as the localized prefix; the fetch time is appended only when there
            // is data.
            string statusText = Global.GetString("Data fetched at: ");
            // Set before the data check, so even an empty populate restarts the interval count.
            refreshTime = System.DateTime.Now;

            // Batches the tab visibility changes. The selected index is saved first and restored
            // after ResetDetail hides and reshows pages, so the user stays on the same tab
            // position.
            tabControl.BeginUpdate();

            int tabIndex = tabControl.SelectedTabPageIndex;
            ResetDetail();

            if (this.trl != null && threadData != null)
            {

                // refreshTime comes from DateTime.Now, so ToLocalTime leaves it unchanged.
                statusText += refreshTime.ToLocalTime().ToString();

                // Cached for CancelThread, which builds thread paths and the cancel form from it.
                this.conn = this.trl.Connection;
                // Maps each thread type to its holder, so the parser can place each parsed thread
                // into the right grid.
                Dictionary<ZOSThreads.Type, ZOSThreads> threadTypes = new Dictionary<ZOSThreads.Type, ZOSThreads>();
                threadTypes.Add(ZOSThreads.Type.Active, activeThreads);
                threadTypes.Add(ZOSThreads.Type.Inactive, inactiveThreads);
                threadTypes.Add(ZOSThreads.Type.Indoubt, indoubtThreads);
                threadTypes.Add(ZOSThreads.Type.Postponed, postponedThreads);
                threadTypes.Add(ZOSThreads.Type.System, systemThreads);

                ZOSThreadsParser parser = new ZOSThreadsParser(trl, threadTypes);
                parser.ParseTrlData(threadData);

                UpdateUI(parser);
            }
            tabControl.SelectedTabPageIndex = tabIndex;
            tabControl.EndUpdate();

            this.lblRefreshTime.Text = statusText;
        }

        /// <summary>
        /// Called only after parsing. It fills the command and output memos, shows each holder the
        /// trl asks for, and then refreshes the detail memo for whichever tab is selected.
        /// </summary>
        void UpdateUI(ZOSThreadsParser parser)
        {
            this.memoCommand.Text = parser.Command;
            this.memoOutput.Text = parser.Output;

            #region Step. Show active/inactive/indoubt/postponed threads
            //Show active/inactive/indoubt/postponed/system threads
            if (this.trl.ShowActive == true)
                this.activeThreads.Show();
            if (this.trl.ShowInactive == true)
                this.inactiveThreads.Show();
            if (this.trl.ShowIndoubt == true)
                this.indoubtThreads.Show();
            if (this.trl.ShowPostponed == true)
                this.postponedThreads.Show();
            if (this.trl.ShowSystem == true)
                this.systemThreads.Show();
            #endregion

            #region Step. Update currently selected detail tab UI
            // The detail memo defaults to empty when the selected tab has no holder match or its
            // ThreadDetail is null or empty.
            string statusText = String.Empty;
            System.Collections.Hashtable threadDetail = null;
            if (tabControl.SelectedTabPage == this.tabActive)
                threadDetail = this.activeThreads.ThreadDetail;
            else if (tabControl.SelectedTabPage == this.tabInactive)
                threadDetail = this.inactiveThreads.ThreadDetail;
            else if (tabControl.SelectedTabPage == this.tabIndoubt)
                threadDetail = this.indoubtThreads.ThreadDetail;
            else if (tabControl.SelectedTabPage == this.tabPostponed)
                threadDetail = this.postponedThreads.ThreadDetail;
            else if (tabControl.SelectedTabPage == this.tabSystem)
                threadDetail = this.systemThreads.ThreadDetail;

            // Shows the entry keyed 1, the same key space as the grid's "Row ID" column used in
            // Grid_FocusedRowChanged. A missing key gives null from the Hashtable indexer.
            if (threadDetail != null && threadDetail.Count > 0)
                statusText = (String)threadDetail[1];

            memoThreadDetail.Text = statusText;
            #endregion
        }

        /// <summary>
        /// Clears all five holders and hides all pages. Then, for each Show flag on the trl, it
        /// rebuilds that holder's table and makes its page visible again. The inactive page is also
        /// disabled and re-enabled, and the command and output memos are emptied. PopulateInfo
        /// calls it before parsing.
        /// </summary>
        void ResetDetail()
        {
            activeThreads.Clear();
            this.tabActive.PageVisible = false;
            inactiveThreads.Clear();
            this.tabInactive.PageVisible = false;
            // Only the inactive tab is also disabled here. It is enabled again below when inactive
            // threads are shown.
            this.tabInactive.Enabled = false;
            indoubtThreads.Clear();
            this.tabIndoubt.PageVisible = false;
            postponedThreads.Clear();
            this.tabPostponed.PageVisible = false;
            systemThreads.Clear();
            this.tabSystem.PageVisible = false;

            if (this.trl != null)
            {
                if (this.trl.ShowActive == true)
                {
                    activeThreads.GetTable();
                    this.tabActive.PageVisible = true;
                }
                if (this.trl.ShowInactive == true)
                {
                    inactiveThreads.GetTable();
                    this.tabInactive.PageVisible = true;
                    this.tabInactive.Enabled = true;
                }
                if (this.trl.ShowIndoubt == true)
                {
                    indoubtThreads.GetTable();
                    this.tabIndoubt.PageVisible = true;
                }
                if (this.trl.ShowPostponed == true)
                {
                    postponedThreads.GetTable();
                    this.tabPostponed.PageVisible = true;
                }
                if (this.trl.ShowSystem == true)
                {
                    systemThreads.GetTable();
                    this.tabSystem.PageVisible = true;
                }
            }

            this.memoCommand.Text = String.Empty;
            this.memoOutput.Text = String.Empty;
        }

        #region Grid, tab control selection changes handling

        /// <summary>
        /// Update ThreadDetail information box when tab selection is changed.
        /// </summary>
        private void tabControl_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            // Maps the newly selected page to its grid and holder and reruns the row handler with
            // that grid's current focused row, so the memo matches the new tab. An unrecognised
            // page clears the memo.
            Grid.ToadGridControl currGrid = null;
            ZOSThreads currThreads = null;
            if (e.Page == this.tabActive)
            {
                currGrid = this.ActiveGrid;
                currThreads = activeThreads;
            }
            else if (e.Page == this.tabInactive)
            {
                currGrid = this.InactiveGrid;
                currThreads = inactiveThreads;
            }
            else if (e.Page == this.tabIndoubt)
            {
                currGrid = this.IndoubtGrid;
                currThreads = indoubtThreads;
            }
            else if (e.Page == this.tabPostponed)
            {
                currGrid = this.PostponedGrid;
                currThreads = postponedThreads;
            }
            else if (e.Page == this.tabSystem)
            {
                currGrid = this.SystemGrid;
                currThreads = systemThreads;
            }

            if (currGrid != null)
                Grid_FocusedRowChanged(currGrid, currThreads, currGrid.GridView.FocusedRowHandle);
            else
                memoThreadDetail.Text = String.Empty;
        }

        /// <summary>
        /// Update ThreadDetail information box when thread selection changes
        /// </summary>
        private void ActiveGrid_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            Grid_FocusedRowChanged(this.ActiveGrid, activeThreads, e.FocusedRowHandle);
        }

        /// <summary>
        /// Update ThreadDetail information box when thread selection changes
        /// </summary>
        private void InactiveGrid_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            Grid_FocusedRowChanged(this.InactiveGrid, inactiveThreads, e.FocusedRowHandle);
        }

        /// <summary>
        /// Update ThreadDetail information box when thread selection changes
        /// </summary>
        private void IndoubtGrid_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            Grid_FocusedRowChanged(this.IndoubtGrid, indoubtThreads, e.FocusedRowHandle);
        }

        /// <summary>
        /// Update ThreadDetail information box when thread selection changes
        /// </summary>
        private void PostponedGrid_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            Grid_FocusedRowChanged(this.PostponedGrid, postponedThreads, e.FocusedRowHandle);
        }

        /// <summary>
        /// Update ThreadDetail information box when thread selection changes
        /// </summary>
        private void SystemGrid_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            Grid_FocusedRowChanged(this.SystemGrid, systemThreads, e.FocusedRowHandle);
        }

        /// <summary>
        /// Shared handler for all five grids. Text is shown only when the grid has a data source,
        /// columns and rows, the holder has detail, and the handle is not negative. Negative
        /// DevExpress handles mark group rows or no row.
        /// </summary>
        private void Grid_FocusedRowChanged(Grid.ToadGridControl grid, ZOSThreads threads, int rowHandle)
        {
            Hashtable threadDetail = null;
            string newMemoStr = string.Empty;
            if (grid.DataSource != null && grid.CurrentView.Columns.Count > 0 && grid.CurrentView.RowCount > 0)
            {
                threadDetail = threads.ThreadDetail;
                if (threadDetail != null && rowHandle >= 0)
                {
                    FastRow row = grid.GridView.GetRow(rowHandle) as FastRow;
                    int scrapRecdID = -1;
                    // The row's "Row ID" is the key into ThreadDetail. For example, "3" shows
                    // threadDetail[3]; a non-numeric or negative value leaves the memo empty.
                    if (Int32.TryParse(row["Row ID"].ToString(), out scrapRecdID) && scrapRecdID >= 0)
                        newMemoStr = (string)threadDetail[scrapRecdID];
                }
            }
            memoThreadDetail.Text = newMemoStr;
        }
        #endregion

        #region Static methods (Action handlers and chech buttons)

        /// <summary>
        /// Action handler. UIActionEntry gives the control instance tied to the clicked item;
        /// clicks tied to any other kind of instance are ignored.
        /// </summary>
        public static void Refresh(object sender, ItemClickEventArgs e)
        {
            UIActionEntry actionEntry = UIActionEntry.GetUIActionEntry(e.Item);
            ThreadsViewControl threadsViewControl = actionEntry.Instance as ThreadsViewControl;
            if (threadsViewControl != null)
            {
                ThreadsViewControl.RefreshView(threadsViewControl);
            }
        }

        /// <summary>
        /// Invoke Filter dialog and pass overwrite value to view
        /// </summary>
        public static void FilterThreads(object sender, ItemClickEventArgs e)
        {
            UIActionEntry actionEntry = UIActionEntry.GetUIActionEntry(e.Item);
            ThreadsViewControl threadsViewControl = actionEntry.Instance as ThreadsViewControl;
            if (threadsViewControl != null && threadsViewControl.trl != null)
            {
                // The timer is stopped while the dialog is open, so no automatic refresh replaces
                // the trl during editing. Every branch below either turns it back on or refreshes.
                threadsViewControl.refreshTimer.Enabled = false;

                FilterInfo oldFilter = Global.Settings.FilterContext[threadsViewControl.trl];
                // With no stored filter, a fresh ThreadFilterInfo is used, so the dialog always
                // has a filter to edit.
                if (oldFilter == null)
                    oldFilter = new ThreadFilterInfo();
                // Gives the filter the trl's connection before the dialog shows it.
                if (oldFilter is ThreadFilterInfo)
                    ((ThreadFilterInfo)oldFilter).Connection = threadsViewControl.trl.Connection;
                FilterInfo newFilter = FilterEditor.ShowDialog(threadsViewControl.trl, oldFilter);
                threadsViewControl.imageIndex = FilterInfo.FilterImageIndex(newFilter);
                // The clicked button shows the new filter's image right away, without waiting for
                // CheckFiltered.
                e.Item.ImageIndex = threadsViewControl.imageIndex;

                // A changed or cleared filter is stored under the trl and the view is rebuilt, and
                // the Trl setter then decides the timer state. An equal filter only turns the
                // timer back on.
                if (oldFilter == null && newFilter == null)
                    threadsViewControl.refreshTimer.Enabled = threadsViewControl.refreshInterval > 0;
                else if (oldFilter == null || newFilter == null || !newFilter.Equals(oldFilter))
                {
                    Global.Settings.FilterContext[threadsViewControl.trl] = newFilter;
                    ThreadsViewControl.RefreshView(threadsViewControl);
                }
                else
                    threadsViewControl.refreshTimer.Enabled = threadsViewControl.refreshInterval > 0;
            }
        }

        /// <summary>
        /// Update callback that keeps the filter button's image in step with imageIndex.
        /// </summary>
        public static void CheckFiltered(BarItem item)
        {
            UIActionEntry actionEntry = UIActionEntry.GetUIActionEntry(item);
            ThreadsViewControl threadsViewControl = actionEntry.Instance as ThreadsViewControl;
            if (threadsViewControl != null)
            {
                item.ImageIndex = threadsViewControl.imageIndex;
            }
        }

        /// <summary>
        /// Works only on the active, inactive and system tabs; indoubt and postponed never yield
        /// threads. Each selected row with a usable Token or LUWID becomes a THREAD trl, and the
        /// whole list is handed to a DB2CancelThreadForm.
        /// </summary>
        public static void CancelThread(object sender, ItemClickEventArgs e)
        {
            UIActionEntry actionEntry = UIActionEntry.GetUIActionEntry(e.Item);
            ThreadsViewControl threadsViewControl = actionEntry.Instance as ThreadsViewControl;
            if (threadsViewControl != null)
            {
                Grid.ToadGridControl currGrid = null;
                #region Step. Construct threads collection to be cancelled.
                TrlCollection threadCollection = new TrlCollection();
                if (threadsViewControl.tabControl.SelectedTabPage == threadsViewControl.tabActive)
                    currGrid = threadsViewControl.ActiveGrid;
                else if (threadsViewControl.tabControl.SelectedTabPage == threadsViewControl.tabInactive)
                    currGrid = threadsViewControl.InactiveGrid;
                else if (threadsViewControl.tabControl.SelectedTabPage == threadsViewControl.tabSystem)
                    currGrid = threadsViewControl.SystemGrid;
                if (currGrid != null)
                {
                    FastTable headerTable = currGrid.DataSource as FastTable;

                    if (headerTable != null)
                    {
                        int tokenColIdx = headerTable.Columns.IndexOf("Token");// applies to Active threads only
                        int luwidColIdx = headerTable.Columns.IndexOf("LUWID");//  applies to Inactive threads only
                        // A grid needs at least one of the two columns; otherwise there is nothing
                        // to identify a thread by.
                        if (tokenColIdx >= 0 || luwidColIdx >= 0)
                        {
                            int[] selectedRows = currGrid.GridView.GetSelectedRows();
                            foreach (int row in selectedRows)
                            {
                                FastRow dataRow = currGrid.GridView.GetRow(row) as FastRow;
                                if (dataRow != null)
                                {
                                    string token = tokenColIdx < 0 ? String.Empty : dataRow[tokenColIdx].ToString();
                                    string luwid = luwidColIdx < 0 ? String.Empty : dataRow[luwidColIdx].ToString().Trim();
                                    // A token made only of zeros counts as missing. For example,
                                    // "0000" trims to empty, while "0042" passes and is used
                                    // untrimmed in the path. The LUWID is whitespace-trimmed.
                                    if (!String.IsNullOrEmpty(token.Trim(new Char[] { '0' })) || !String.IsNullOrEmpty(luwid))
                                    {
                                        // Both parts are encoded with TrlParser.Encode before
                                        // joining, so each value stays one path segment; an absent
                                        // part becomes an empty segment.
                                        string threadDetailStr = String.Format("QUEST_SCHEMA_PLACE_HOLDER/{0}/{1}", TrlParser.Encode(token), TrlParser.Encode(luwid));
                                        BaseTrl threadTrl = new BaseTrl(threadsViewControl.conn.TypeTrlPath + @"THREAD/" + threadDetailStr, threadsViewControl.conn);
                                        threadCollection.Add(threadTrl);
                                    }
                                }
                            }//foreach
                        }//if
                    }
                }
                #endregion
                #region Step. Show confirmation form if there is something to cancel.
                // The form opens non-modally and only when at least one row qualified.
                if (threadCollection.Count > 0)
                {
                    DB2CancelThreadForm cancelForm = new DB2CancelThreadForm();
                    cancelForm.Connection = threadsViewControl.conn;
                    cancelForm.TrlList = threadCollection;
                    cancelForm.Show();
                }
                #endregion
            }
        }//method

        /// <summary>
        /// Enables the cancel action when some selected row on the active, inactive or system tab
        /// has a usable token or LUWID. Because of the || short-circuit, LUWID is looked up only
        /// when there is no Token column. With a Token column, a row qualifies only on a token that
        /// is not all zeros.
        /// </summary>
        public static void CheckSelected(BarItem item)
        {
            Boolean rowSelected = false;
            UIActionEntry actionEntry = UIActionEntry.GetUIActionEntry(item);
            ThreadsViewControl threadsViewControl = actionEntry.Instance as ThreadsViewControl;
            if (threadsViewControl != null)
            {
                Grid.ToadGridControl currGrid = null;
                #region Step. Construct threads collection to be cancelled.
                TrlCollection threadCollection = new TrlCollection();
                if (threadsViewControl.tabControl.SelectedTabPage == threadsViewControl.tabActive)
                    currGrid = threadsViewControl.ActiveGrid;
                else if (threadsViewControl.tabControl.SelectedTabPage == threadsViewControl.tabInactive)
                    currGrid = threadsViewControl.InactiveGrid;
                else if (threadsViewControl.tabControl.SelectedTabPage == threadsViewControl.tabSystem)
                    currGrid = threadsViewControl.SystemGrid;
                if (currGrid != null && currGrid.GridView.SelectedRowsCount > 0)
                {
                    FastTable headerTable = currGrid.GridView.DataSource as FastTable;
                    int tokenColIdx = -1;
                    int luwidColIdx = -1;
                    if (headerTable != null)
                    {
                        if ((tokenColIdx = headerTable.Columns.IndexOf("Token")) >= 0 || (luwidColIdx = headerTable.Columns.IndexOf("LUWID")) >= 0)
                        {
                            int[] selectedRows = currGrid.GridView.GetSelectedRows();
                            foreach (int row in selectedRows)
                            {
                                FastRow dataRow = currGrid.GridView.GetRow(row) as FastRow;
                                if (dataRow != null)
                                {
                                    string token = tokenColIdx < 0 ? String.Empty : dataRow[tokenColIdx].ToString().Trim(new Char[] { '0' });
                                    string luwid = luwidColIdx < 0 ? String.Empty : dataRow[luwidColIdx].ToString().Trim();
                                    if (!String.IsNullOrEmpty(token) || !String.IsNullOrEmpty(luwid))
                                    {
                                        rowSelected = true;
                                        break;
                                    }
                                }
                            }//foreach
                        }//if
                    }
                }
                #endregion
            }
            // Writes Enabled only when it differs, so repeated checks don't reassign it.
            if (item.Enabled != rowSelected)
                item.Enabled = rowSelected;
        }

        #endregion

        /// <summary>
        /// Rebuilds the view from a fresh trl. Monitor is reentrant, so TryEnter skips only calls
        /// made from another thread while one is in progress; a nested call on the same thread
        /// still enters.
        /// </summary>
        static void RefreshView(ThreadsViewControl control)
        {
            if (!Monitor.TryEnter(control.refreshSync))
                return;
            try
            {
                if (control.Trl != null)
                {
                    ThreadDetailTrl tempTrl = control.Trl;
                    // Clearing Trl first unhooks the old trl's Updated event and stops the timer
                    // before the replacement is built.
                    control.Trl = null;
                    CachedTrl ctrl = tempTrl as CachedTrl;
                    // Clears the old trl's cached result when it is a CachedTrl.
                    if (ctrl != null) ctrl.InvalidateCache();
                    IConnection conn = tempTrl.Connection;
                    // The new trl uses the same path and connection. Assigning it runs the setter,
                    // which subscribes and populates if data is ready.
                    control.Trl = new ThreadDetailTrl(tempTrl.Parser.Trl, conn);
                }
            }
            finally
            {
                Monitor.Exit(control.refreshSync);
            }
        }

        #region Refresh interval/ timer

        /// <summary>
        /// Empty text keeps the current interval. Otherwise the text is parsed: "45" gives 45
        /// seconds, and a failed TryParse sets the out value to 0, which stops refreshing. Unlike
        /// the Trl setter, this turns the timer on without checking for data.
        /// </summary>
        private void edtRefreshInterval_EditValueChanged(object sender, System.EventArgs e)
        {
            int old = this.refreshInterval;
            if (!String.IsNullOrEmpty(edtRefreshInterval.Text))
                int.TryParse(edtRefreshInterval.Text, out old);
            this.refreshInterval = old;
            this.refreshTimer.Enabled = (this.trl != null && (this.refreshInterval > 0));
        }

        /// <summary>
        /// The designer sets the timer to 1000 ms, so this runs every second. Example: with
        /// refreshTime 10:00:00 and an interval of 30, the first tick at or after 10:00:30
        /// refreshes. Ticks while the connection is closed do nothing; a hidden control turns the
        /// timer off.
        /// </summary>
        private void refreshTimer_Tick(object sender, System.EventArgs e)
        {
            if (Quest.Toad.Util.Global.IsVisible(this))
            {
                if (this.trl != null && this.refreshInterval > 0 && this.trl.Connection.Connected)
                {
                    System.DateTime now = DateTime.Now;
                    System.DateTime dt = this.refreshTime.AddSeconds(this.refreshInterval);
                    if (System.DateTime.Compare(now, dt) >= 0)
                    {
                        RefreshView(this);
                    }
                }
            }
            else
            {
                this.refreshTimer.Enabled = false;
            }
        }

        /// <summary>
        /// Hiding stops the timer and showing restarts it, using the same trl and interval test as
        /// the spin editor.
        /// </summary>
        private void ThreadsViewControl_VisibleChanged(object sender, System.EventArgs e)
        {
            if (Quest.Toad.Util.Global.IsVisible(this))
            {
                this.refreshTimer.Enabled = (this.trl != null && this.refreshInterval > 0);
            }
            else
            {
                this.refreshTimer.Enabled = false;
            }
        }

        #endregion
        private void ThreadsViewControl_Load(object sender, System.EventArgs e)
        {
            // Keeps the split container from overlapping the refresh panel. For example, with the
            // panel at Y=0, height 30, and the container at Y=20, the container moves to Y=30.
            if (this.splitContainerControl.Location.Y < this.refreshPanel.Location.Y + this.refreshPanel.Size.Height)
                this.splitContainerControl.Location = new Point(this.splitContainerControl.Location.X, this.refreshPanel.Location.Y + this.refreshPanel.Size.Height);
        }

        #endregion
        #endregion
        #region IExtendedSimpleExtensible Members

        /// <summary>
        /// No toolbar or bar manager is offered; extensions attach to ActiveGrid's popup menu.
        /// </summary>
        public Bar Toolbar
        {
            get
            {
                return null;
            }
        }

        public PopupMenu PopupMenu
        {
            get
            {
                // ActiveGrid's first three items are also shared with the other grids' menus once
                // a trl has been set.
                return this.ActiveGrid.PopupMenu;
            }
        }

        public BarManager BarManager
        {
            get
            {
                return null;
            }
        }

        public string InvocationPoint
        {
            get
            {
                return "DB2.THREADS";
            }
        }

        public string ModuleName
        {
            get
            {
                return "DatabaseBrowser";
            }
        }

        public int GetSelCount()
        {
            // Always reports one selection, whatever the grids hold.
            return 1;

        }

        public ITrl[] GetDataTrls()
        {
            // The array has one element, which is null when no trl is set.
            return new ITrl[] { trl };
        }

        public System.Windows.Forms.Control MainControl
        {
            get { return this; }
        }

        /// <summary>
        /// Copies the trl's path with Extra cleared and creates a trl for it through TrlScheme on
        /// the same connection. It needs a trl to be set.
        /// </summary>
        public ITrl GetContextTrl()
        {
            TrlParser parser = new TrlParser(trl);
            parser.Extra = null;
            ITrl retVal = TrlScheme.CreateTrl(parser.Trl, trl.Connection);
            return retVal;
        }

        #endregion
        #region Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Laid out with Horizontal false, so the thread tabs sit above the detail, command and
        /// output tabs.
        /// </summary>
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl;
        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabPage tabActive;
        private DevExpress.XtraTab.XtraTabPage tabIndoubt;
        private DevExpress.XtraTab.XtraTabPage tabPostponed;
        private DevExpress.XtraTab.XtraTabPage tabInactive;
        /// <summary>
        /// Lower tab set: thread detail, the issued command and its raw output, all read-only
        /// memos.
        /// </summary>
        private DevExpress.XtraTab.XtraTabControl tabControlExtra;
        private DevExpress.XtraTab.XtraTabPage tabAdditional;
        private DevExpress.XtraEditors.MemoEdit memoThreadDetail;
        private Quest.Toad.Grid.ToadGridControl ActiveGrid;
        private Quest.Toad.Grid.ToadGridControl IndoubtGrid;
        private Quest.Toad.Grid.ToadGridControl PostponedGrid;
        private Quest.Toad.Grid.ToadGridControl InactiveGrid;
        private DevExpress.XtraTab.XtraTabPage tabCommand;
        private DevExpress.XtraEditors.MemoEdit memoCommand;
        private DevExpress.XtraTab.XtraTabPage tabOutput;
        private DevExpress.XtraEditors.MemoEdit memoOutput;
        private DevExpress.XtraEditors.PanelControl refreshPanel;
        private DevExpress.XtraEditors.LabelControl lblRefreshInterval;
        private DevExpress.XtraEditors.LabelControl lblRefreshTime;
        /// <summary>
        /// Ticks every second. The actual refresh period is refreshInterval, checked against
        /// refreshTime on each tick.
        /// </summary>
        private System.Windows.Forms.Timer refreshTimer;
        /// <summary>
        /// Edited value feeds refreshInterval through edtRefreshInterval_EditValueChanged.
        /// </summary>
        private Quest.Toad.Controls.ToadSpinEdit edtRefreshInterval;
        private DevExpress.XtraTab.XtraTabPage tabSystem;
        private Quest.Toad.Grid.ToadGridControl SystemGrid;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ThreadsViewControl));
            this.splitContainerControl = new DevExpress.XtraEditors.SplitContainerControl();
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabActive = new DevExpress.XtraTab.XtraTabPage();
            this.ActiveGrid = new Quest.Toad.Grid.ToadGridControl();
            this.tabInactive = new DevExpress.XtraTab.XtraTabPage();
            this.InactiveGrid = new Quest.Toad.Grid.ToadGridControl();
            this.tabIndoubt = new DevExpress.XtraTab.XtraTabPage();
            this.IndoubtGrid = new Quest.Toad.Grid.ToadGridControl();
            this.tabPostponed = new DevExpress.XtraTab.XtraTabPage();
            this.PostponedGrid = new Quest.Toad.Grid.ToadGridControl();
            this.tabSystem = new DevExpress.XtraTab.XtraTabPage();
            this.SystemGrid = new Quest.Toad.Grid.ToadGridControl();
            this.tabControlExtra = new DevExpress.XtraTab.XtraTabControl();
            this.tabAdditional = new DevExpress.XtraTab.XtraTabPage();
            this.memoThreadDetail = new DevExpress.XtraEditors.MemoEdit();
            this.tabCommand = new DevExpress.XtraTab.XtraTabPage();
            this.memoCommand = new DevExpress.XtraEditors.MemoEdit();
            this.tabOutput = new DevExpress.XtraTab.XtraTabPage();
            this.memoOutput = new DevExpress.XtraEditors.MemoEdit();
            this.refreshPanel = new DevExpress.XtraEditors.PanelControl();
            this.edtRefreshInterval = new Quest.Toad.Controls.ToadSpinEdit();
            this.lblRefreshInterval = new DevExpress.XtraEditors.LabelControl();
            this.lblRefreshTime = new DevExpress.XtraEditors.LabelControl();
            this.refreshTimer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).BeginInit();
            this.splitContainerControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabActive.SuspendLayout();
            this.tabInactive.SuspendLayout();
            this.tabIndoubt.SuspendLayout();
            this.tabPostponed.SuspendLayout();
            this.tabSystem.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlExtra)).BeginInit();
            this.tabControlExtra.SuspendLayout();
            this.tabAdditional.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoThreadDetail.Properties)).BeginInit();
            this.tabCommand.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoCommand.Properties)).BeginInit();
            this.tabOutput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoOutput.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.refreshPanel)).BeginInit();
            this.refreshPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtRefreshInterval.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerControl
            // 
            resources.ApplyResources(this.splitContainerControl, "splitContainerControl");
            this.splitContainerControl.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.None;
            this.helpTopicProvider.SetHelpFile(this.splitContainerControl, "");
            this.helpTopicProvider.SetHelpTopic(this.splitContainerControl, "");
            this.splitContainerControl.Horizontal = false;
            this.splitContainerControl.Name = "splitContainerControl";
            // 
            // splitContainerControl.Panel1
            // 
            this.splitContainerControl.Panel1.Controls.Add(this.tabControl);
            resources.ApplyResources(this.splitContainerControl.Panel1, "splitContainerControl.Panel1");
            // 
            // splitContainerControl.Panel2
            // 
            this.splitContainerControl.Panel2.Controls.Add(this.tabControlExtra);
            resources.ApplyResources(this.splitContainerControl.Panel2, "splitContainerControl.Panel2");
            this.splitContainerControl.SplitterPosition = 260;
            // 
            // tabControl
            // 
            resources.ApplyResources(this.tabControl, "tabControl");
            this.helpTopicProvider.SetHelpFile(this.tabControl, "");
            this.helpTopicProvider.SetHelpTopic(this.tabControl, "");
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.tabActive;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabActive,
            this.tabInactive,
            this.tabIndoubt,
            this.tabPostponed,
            this.tabSystem});
            this.tabControl.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.tabControl_SelectedPageChanged);
            // 
            // tabActive
            // 
            resources.ApplyResources(this.tabActive, "tabActive");
            this.tabActive.Controls.Add(this.ActiveGrid);
            this.helpTopicProvider.SetHelpFile(this.tabActive, "");
            this.helpTopicProvider.SetHelpTopic(this.tabActive, "");
            this.tabActive.Name = "tabActive";
            // 
            // ActiveGrid
            // 
            this.ActiveGrid.AllowCardView = false;
            this.ActiveGrid.AllowDeleteRow = false;
            this.ActiveGrid.AllowInsertRow = false;
            this.ActiveGrid.AllowOpenInReportDesigner = true;
            this.ActiveGrid.AutoBestFit = ((Quest.Toad.Grid.SettingOverride)(Quest.Toad.Grid.SettingOverride.Use));
            this.ActiveGrid.AutoPopulateColumns = false;
            resources.ApplyResources(this.ActiveGrid, "ActiveGrid");
            this.ActiveGrid.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.ActiveGrid.ColumnAutoWidth = false;
            this.ActiveGrid.ConfirmationRowDeletion = true;
            this.ActiveGrid.Connection = null;
            this.ActiveGrid.Editable = false;
            this.helpTopicProvider.SetHelpFile(this.ActiveGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.ActiveGrid, "");
            this.ActiveGrid.Name = "ActiveGrid";
            this.ActiveGrid.ShowNavigatorPanelEditButtons = true;
            this.ActiveGrid.UseEmbeddedNavigator = false;
            // 
            // tabInactive
            // 
            resources.ApplyResources(this.tabInactive, "tabInactive");
            this.tabInactive.Controls.Add(this.InactiveGrid);
            this.helpTopicProvider.SetHelpFile(this.tabInactive, "");
            this.helpTopicProvider.SetHelpTopic(this.tabInactive, "");
            this.tabInactive.Name = "tabInactive";
            // 
            // InactiveGrid
            // 
            this.InactiveGrid.AllowOpenInReportDesigner = true;
            this.InactiveGrid.AllowOpenInTableBrowser = true;
            this.InactiveGrid.AutoBestFit = ((Quest.Toad.Grid.SettingOverride)(Quest.Toad.Grid.SettingOverride.Use));
            this.InactiveGrid.AutoPopulateColumns = false;
            resources.ApplyResources(this.InactiveGrid, "InactiveGrid");
            this.InactiveGrid.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.InactiveGrid.ColumnAutoWidth = false;
            this.InactiveGrid.ConfirmationRowDeletion = true;
            this.InactiveGrid.Connection = null;
            this.InactiveGrid.Editable = false;
            this.helpTopicProvider.SetHelpFile(this.InactiveGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.InactiveGrid, "");
            this.InactiveGrid.Name = "InactiveGrid";
            this.InactiveGrid.ShowNavigatorPanelEditButtons = true;
            this.InactiveGrid.UseEmbeddedNavigator = false;
            // 
            // tabIndoubt
            // 
            resources.ApplyResources(this.tabIndoubt, "tabIndoubt");
            this.tabIndoubt.Controls.Add(this.IndoubtGrid);
            this.helpTopicProvider.SetHelpFile(this.tabIndoubt, "");
            this.helpTopicProvider.SetHelpTopic(this.tabIndoubt, "");
            this.tabIndoubt.Name = "tabIndoubt";
            // 
            // IndoubtGrid
            // 
            this.IndoubtGrid.AllowOpenInReportDesigner = true;
            this.IndoubtGrid.AllowOpenInTableBrowser = true;
            this.IndoubtGrid.AutoBestFit = ((Quest.Toad.Grid.SettingOverride)(Quest.Toad.Grid.SettingOverride.Use));
            this.IndoubtGrid.AutoPopulateColumns = false;
            resources.ApplyResources(this.IndoubtGrid, "IndoubtGrid");
            this.IndoubtGrid.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.IndoubtGrid.ColumnAutoWidth = false;
            this.IndoubtGrid.ConfirmationRowDeletion = true;
            this.IndoubtGrid.Connection = null;
            this.IndoubtGrid.Editable = false;
            this.helpTopicProvider.SetHelpFile(this.IndoubtGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.IndoubtGrid, "");
            this.IndoubtGrid.Name = "IndoubtGrid";
            this.IndoubtGrid.ShowNavigatorPanelEditButtons = true;
            this.IndoubtGrid.UseEmbeddedNavigator = false;
            // 
            // tabPostponed
            // 
            resources.ApplyResources(this.tabPostponed, "tabPostponed");
            this.tabPostponed.Controls.Add(this.PostponedGrid);
            this.helpTopicProvider.SetHelpFile(this.tabPostponed, "");
            this.helpTopicProvider.SetHelpTopic(this.tabPostponed, "");
            this.tabPostponed.Name = "tabPostponed";
            // 
            // PostponedGrid
            // 
            this.PostponedGrid.AllowOpenInReportDesigner = true;
            this.PostponedGrid.AllowOpenInTableBrowser = true;
            this.PostponedGrid.AutoBestFit = ((Quest.Toad.Grid.SettingOverride)(Quest.Toad.Grid.SettingOverride.Use));
            this.PostponedGrid.AutoPopulateColumns = false;
            resources.ApplyResources(this.PostponedGrid, "PostponedGrid");
            this.PostponedGrid.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.PostponedGrid.ColumnAutoWidth = false;
            this.PostponedGrid.ConfirmationRowDeletion = true;
            this.PostponedGrid.Connection = null;
            this.PostponedGrid.Editable = false;
            this.helpTopicProvider.SetHelpFile(this.PostponedGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.PostponedGrid, "");
            this.PostponedGrid.Name = "PostponedGrid";
            this.PostponedGrid.ShowNavigatorPanelEditButtons = true;
            this.PostponedGrid.UseEmbeddedNavigator = false;
            // 
            // tabSystem
            // 
            this.tabSystem.Controls.Add(this.SystemGrid);
            this.helpTopicProvider.SetHelpFile(this.tabSystem, "");
            this.helpTopicProvider.SetHelpTopic(this.tabSystem, "");
            this.tabSystem.Name = "tabSystem";
            resources.ApplyResources(this.tabSystem, "tabSystem");
            // 
            // SystemGrid
            // 
            this.SystemGrid.AllowCardView = false;
            this.SystemGrid.AllowDeleteRow = false;
            this.SystemGrid.AllowInsertRow = false;
            this.SystemGrid.AllowOpenInReportDesigner = true;
            this.SystemGrid.AutoBestFit = ((Quest.Toad.Grid.SettingOverride)(Quest.Toad.Grid.SettingOverride.Use));
            this.SystemGrid.AutoPopulateColumns = false;
            resources.ApplyResources(this.SystemGrid, "SystemGrid");
            this.SystemGrid.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.SystemGrid.ColumnAutoWidth = false;
            this.SystemGrid.ConfirmationRowDeletion = true;
            this.SystemGrid.Connection = null;
            this.SystemGrid.Editable = false;
            this.helpTopicProvider.SetHelpFile(this.SystemGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.SystemGrid, "");
            this.SystemGrid.Name = "SystemGrid";
            this.SystemGrid.ShowNavigatorPanelEditButtons = true;
            this.SystemGrid.UseEmbeddedNavigator = false;
            // 
            // tabControlExtra
            // 
            resources.ApplyResources(this.tabControlExtra, "tabControlExtra");
            this.helpTopicProvider.SetHelpFile(this.tabControlExtra, "");
            this.helpTopicProvider.SetHelpTopic(this.tabControlExtra, "");
            this.tabControlExtra.Name = "tabControlExtra";
            this.tabControlExtra.SelectedTabPage = this.tabAdditional;
            this.tabControlExtra.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabAdditional,
            this.tabCommand,
            this.tabOutput});
            // 
            // tabAdditional
            // 
            resources.ApplyResources(this.tabAdditional, "tabAdditional");
            this.tabAdditional.Controls.Add(this.memoThreadDetail);
            this.helpTopicProvider.SetHelpFile(this.tabAdditional, "");
            this.helpTopicProvider.SetHelpTopic(this.tabAdditional, "");
            this.tabAdditional.Name = "tabAdditional";
            // 
            // memoThreadDetail
            // 
            resources.ApplyResources(this.memoThreadDetail, "memoThreadDetail");
            this.helpTopicProvider.SetHelpFile(this.memoThreadDetail, "");
            this.helpTopicProvider.SetHelpTopic(this.memoThreadDetail, "");
            this.memoThreadDetail.Name = "memoThreadDetail";
            this.memoThreadDetail.Properties.ReadOnly = true;
            // 
            // tabCommand
            // 
            this.tabCommand.Controls.Add(this.memoCommand);
            this.helpTopicProvider.SetHelpFile(this.tabCommand, "");
            this.helpTopicProvider.SetHelpTopic(this.tabCommand, "");
            this.tabCommand.Name = "tabCommand";
            resources.ApplyResources(this.tabCommand, "tabCommand");
            // 
            // memoCommand
            // 
            resources.ApplyResources(this.memoCommand, "memoCommand");
            this.helpTopicProvider.SetHelpFile(this.memoCommand, "");
            this.helpTopicProvider.SetHelpTopic(this.memoCommand, "");
            this.memoCommand.Name = "memoCommand";
            this.memoCommand.Properties.ReadOnly = true;
            // 
            // tabOutput
            // 
            this.tabOutput.Controls.Add(this.memoOutput);
            this.helpTopicProvider.SetHelpFile(this.tabOutput, "");
            this.helpTopicProvider.SetHelpTopic(this.tabOutput, "");
            this.tabOutput.Name = "tabOutput";
            resources.ApplyResources(this.tabOutput, "tabOutput");
            // 
            // memoOutput
            // 
            resources.ApplyResources(this.memoOutput, "memoOutput");
            this.helpTopicProvider.SetHelpFile(this.memoOutput, "");
            this.helpTopicProvider.SetHelpTopic(this.memoOutput, "");
            this.memoOutput.Name = "memoOutput";
            this.memoOutput.Properties.ReadOnly = true;
            // 
            // refreshPanel
            // 
            this.refreshPanel.Controls.Add(this.edtRefreshInterval);
            this.refreshPanel.Controls.Add(this.lblRefreshInterval);
            this.refreshPanel.Controls.Add(this.lblRefreshTime);
            resources.ApplyResources(this.refreshPanel, "refreshPanel");
            this.helpTopicProvider.SetHelpFile(this.refreshPanel, "");
            this.helpTopicProvider.SetHelpTopic(this.refreshPanel, "");
            this.refreshPanel.Name = "refreshPanel";
            // 
            // edtRefreshInterval
            // 
            resources.ApplyResources(this.edtRefreshInterval, "edtRefreshInterval");
            this.helpTopicProvider.SetHelpFile(this.edtRefreshInterval, "");
            this.helpTopicProvider.SetHelpTopic(this.edtRefreshInterval, "");
            this.edtRefreshInterval.Name = "edtRefreshInterval";
            this.edtRefreshInterval.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edtRefreshInterval.Properties.IsFloatValue = false;
            this.edtRefreshInterval.Properties.Mask.EditMask = resources.GetString("edtRefreshInterval.Properties.Mask.EditMask");
            this.edtRefreshInterval.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("edtRefreshInterval.Properties.Mask.MaskType")));
            this.edtRefreshInterval.EditValueChanged += new System.EventHandler(this.edtRefreshInterval_EditValueChanged);
            // 
            // lblRefreshInterval
            // 
            resources.ApplyResources(this.lblRefreshInterval, "lblRefreshInterval");
            this.helpTopicProvider.SetHelpFile(this.lblRefreshInterval, "");
            this.helpTopicProvider.SetHelpTopic(this.lblRefreshInterval, "");
            this.lblRefreshInterval.Name = "lblRefreshInterval";
            // 
            // lblRefreshTime
            // 
            resources.ApplyResources(this.lblRefreshTime, "lblRefreshTime");
            this.helpTopicProvider.SetHelpFile(this.lblRefreshTime, "");
            this.helpTopicProvider.SetHelpTopic(this.lblRefreshTime, "");
            this.lblRefreshTime.Name = "lblRefreshTime";
            // 
            // refreshTimer
            // 
            this.refreshTimer.Interval = 1000;
            this.refreshTimer.Tick += new System.EventHandler(this.refreshTimer_Tick);
            // 
            // ThreadsViewControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.refreshPanel);
            this.Controls.Add(this.splitContainerControl);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "ThreadsViewControl";
            this.Load += new System.EventHandler(this.ThreadsViewControl_Load);
            this.VisibleChanged += new System.EventHandler(this.ThreadsViewControl_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).EndInit();
            this.splitContainerControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabActive.ResumeLayout(false);
            this.tabActive.PerformLayout();
            this.tabInactive.ResumeLayout(false);
            this.tabInactive.PerformLayout();
            this.tabIndoubt.ResumeLayout(false);
            this.tabIndoubt.PerformLayout();
            this.tabPostponed.ResumeLayout(false);
            this.tabPostponed.PerformLayout();
            this.tabSystem.ResumeLayout(false);
            this.tabSystem.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlExtra)).EndInit();
            this.tabControlExtra.ResumeLayout(false);
            this.tabAdditional.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.memoThreadDetail.Properties)).EndInit();
            this.tabCommand.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.memoCommand.Properties)).EndInit();
            this.tabOutput.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.memoOutput.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.refreshPanel)).EndInit();
            this.refreshPanel.ResumeLayout(false);
            this.refreshPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtRefreshInterval.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
