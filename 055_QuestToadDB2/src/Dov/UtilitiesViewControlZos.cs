/*
 * Shows DB2 z/OS utility status as a grid plus the raw command output. A Trl of type
 * UtilityDetailTrlZos supplies a FastTable of TEXTLIN rows. PopulateUtilityInfoZos joins those
 * rows into one text and parses it with two regexes into a ten-column table for utilitiesGrid, and
 * memoOutput gets the full text. The Trl setter subscribes TrlUpdated, so data that arrives later
 * is filled in through that handler. RefreshView swaps in a fresh Trl built from the same Trl
 * string and connection. The one-second refreshTimer triggers RefreshView once _refreshInterval
 * seconds have passed since _refreshTime, but only while auto refresh is checked and the control
 * is visible.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using Quest.Toad.ActionManagement;
using Quest.Toad.Db;
using Quest.Toad.DB2.Trl.Subsystem;
using Quest.Toad.Grid;
using Quest.Toad.Processing;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Dov
{
    #region UtilitiesViewControlZos
    /// <summary>
    /// This is the view control for the Utilities view 
    /// It is used in the DatabaseBrowser
    /// </summary>
    [ToolboxItem(false)]
    public sealed partial class UtilitiesViewControlZos : BaseObjectViewControl, IExtendedSimpleExtensible
    {
        #region Private Fields

        /// <summary>
        /// Set only by ResetDetail, and handed to the terminate form in TerminateUtility.
        /// </summary>
        private DB2ToadConnection _connection = null;
        /// <summary>
        /// Holds the current Trl only when it is a UtilityDetailTrlZos; the Trl setter stores null
        /// for any other type.
        /// </summary>
        private BackgroundCachedTrl _trl = null;
        /// <summary>
        /// Stamped by PopulateInfo; RefreshTimerTick adds _refreshInterval seconds to it to decide
        /// when the next refresh is due.
        /// </summary>
        private DateTime _refreshTime;
        /// <summary>
        /// Auto-refresh interval in seconds; every check that enables the timer requires it to be
        /// above zero.
        /// </summary>
        private int _refreshInterval = 30;
        /// <summary>
        /// Guards RefreshView through Monitor.TryEnter, so a refresh requested while another thread
        /// holds it is skipped rather than queued.
        /// </summary>
        private readonly Object _refreshSync = new Object();
        #endregion Private Fields

        #region Constructors

        /// <summary>
        /// Default Constructor </summary>
        public UtilitiesViewControlZos()
        {
            // Must run first, because the lines below use controls it creates and the event
            // handlers it wires.
            InitializeComponent();

            // EditValueChanged is already wired at this point, so the editor text and
            // _refreshInterval start out consistent at 30.
            edtRefreshInterval.Text = _refreshInterval.ToString();
            this.utilitiesGrid.AllowCardView = false;
            Font sizeFont = memoOutput.Font;
            // Keeps the designer's size and style but switches to a monospace family, so the
            // column-aligned command output lines up in the memo.
            memoOutput.Font = new Font(FontFamily.GenericMonospace, sizeFont.Size, sizeFont.Style);

            // Ties the check box to both the timer and the interval editor; see
            // CheckEditRefreshIntervalCheckStateChanged.
            checkEditRefreshInterval.CheckStateChanged += CheckEditRefreshIntervalCheckStateChanged;
            checkEditRefreshInterval.Checked = false;
            // Auto refresh starts off, and the interval editor stays disabled until the user opts
            // in.
            this.edtRefreshInterval.Enabled = checkEditRefreshInterval.Checked;
        }
        
        #endregion Constructors

        #region Public Properties

        /// <summary>
        /// Gets or sets the Trl </summary>
        public ITrl Trl
        {
            get
            {
                return _trl;
            }
            set
            {
                // Reference comparison, so assigning the same Trl again does nothing and Updated
                // is never subscribed twice.
                if (_trl != value)
                {
                    if (_trl != null)
                    {
                        // Unhooks the old Trl first, so its later updates cannot repopulate this
                        // view.
                        _trl.Updated -= TrlUpdated;
                    }

                    DB2ToadConnection connection = null;

                    if (value != null)
                    {
                        connection = value.Connection as DB2ToadConnection;
                    }

                    FastData.FastTable result = null;

                    // Any Trl that is not a UtilityDetailTrlZos leaves _trl null, and the view
                    // then shows nothing.
                    if ((_trl = value as UtilityDetailTrlZos) != null)
                    {
                        _trl.Updated += TrlUpdated;
                        result = _trl.Data as FastData.FastTable;
                    }

                    // Populates now only if the data is ready. Otherwise TrlUpdated fills the view
                    // once the Trl raises Updated after it finishes processing.
                    if (_trl != null && result != null && !_trl.Processing)
                    {
                        ResetDetail(connection);
                        PopulateInfo(result);
                    }

                    // Assigning null, as Dispose and RefreshView do, therefore always stops the
                    // timer.
                    refreshTimer.Enabled = _trl != null && result != null && _refreshInterval > 0 && checkEditRefreshInterval.Checked;
                }
            }
        }

        /// <summary>
        /// Gets or sets the Refresh time </summary>
        public DateTime RefreshTime
        {
            get
            {
                return _refreshTime;
            }
            set
            {
                // Moving this value shifts when the next automatic refresh fires.
                _refreshTime = value;
            }
        }

        /// <summary>
        /// Gets the Refresh Interval </summary>
        public int RefreshInterval
        {
            get
            {
                return _refreshInterval;
            }
        }
        #endregion Public Properties

        #region Event Handling

        /// <summary>
        /// Handles the Refresh Button Event </summary>
        public static void Refresh(object sender, ItemClickEventArgs e)
        {
            // UIActionEntry maps the clicked bar item back to the view instance it acts on.
            UIActionEntry entry = UIActionEntry.GetUIActionEntry(e.Item);

            if (entry.Instance is UtilitiesViewControlZos)
            {
                UtilitiesViewControlZos control = (UtilitiesViewControlZos)entry.Instance;

                RefreshView(control);
            }
        }

        /// <summary>
        /// Enables the item only if at least one selected grid row has a non-empty UTILID. If the
        /// item does not belong to this control type, it is disabled.
        /// </summary>
        public static void CheckSelected(BarItem item)
        {
            bool blnRet = false;

            UIActionEntry entry = UIActionEntry.GetUIActionEntry(item);

            if (entry.Instance is UtilitiesViewControlZos)
            {
                UtilitiesViewControlZos control = (UtilitiesViewControlZos)entry.Instance;

                int[] selectedrow = control.utilitiesGrid.GridView.GetSelectedRows();

                foreach (int i in selectedrow)
                {
                    FastData.FastRow fr = control.utilitiesGrid.GridView.GetRow(i) as FastData.FastRow;

                    if (fr != null && !string.IsNullOrEmpty(fr["UTILID"].ToString()))
                    {
                        blnRet = true;
                        break;
                    }
                }
            }

            // A null item is tolerated; the computed state is simply discarded.
            if (item != null)
            {
                item.Enabled = blnRet;
            }
        }

        /// <summary>
        /// Handles the Terminate Utility Button Event </summary>
        public static void TerminateUtility(object sender, ItemClickEventArgs e)
        {
            UIActionEntry entry = UIActionEntry.GetUIActionEntry(e.Item);

            if (entry.Instance is UtilitiesViewControlZos)
            {
                UtilitiesViewControlZos control = (UtilitiesViewControlZos)entry.Instance;

                // Only rows with a UTILID are collected, so selected blank rows are silently
                // dropped.
                List<Quest.FastData.FastRow> list = new List<Quest.FastData.FastRow>();
                int[] selectedrow = control.utilitiesGrid.GridView.GetSelectedRows();

                foreach (int i in selectedrow)
                {
                    FastData.FastRow fr = control.utilitiesGrid.GridView.GetRow(i) as FastData.FastRow;
                    if (fr != null && !string.IsNullOrEmpty(fr["UTILID"].ToString()))
                    {
                        list.Add(fr);
                    }
                }

                // With no usable selection, nothing opens.
                if (list.Count > 0)
                {
                    // The form gets the connection recorded by ResetDetail, the selected rows, and
                    // a collection wrapping the current Trl.
                    Doe.UtilityControlFormZos form = new Doe.UtilityControlFormZos
                    {
                        Connection=control._connection,
                        SelectedList = list,
                        TrlList= new TrlCollection(new ITrl[] { control.Trl })
                    };

                    // Shown modeless and owned by the main form, so the view stays usable while
                    // the form is open.
                    form.Show(Quest.Toad.Util.Global.MainForm);

                }
            }
        }

        #endregion Event Handling

        #region Private Methods

        /// <summary>
        /// Populates the utility information </summary>
        private void PopulateInfo(FastData.FastTable utilityData)
        {
            using (new Busy())
            {
                // Stamped before parsing, so the next auto refresh is measured from this point.
                _refreshTime = DateTime.Now;

                string refreshText = Global.GetString("Data fetched at: ") + (_refreshTime.ToLocalTime()).ToString();

                if (_trl is UtilityDetailTrlZos)
                {
                    PopulateUtilityInfoZos(utilityData);
                }

                lblRefreshTime.Text = refreshText;
            }

            // Turns the timer back on once data is shown, if the user has enabled auto refresh.
            refreshTimer.Enabled = _refreshInterval > 0 && checkEditRefreshInterval.Checked;
        }

        /// <summary>
        /// Populates the Utility information for Zos </summary>
        private void PopulateUtilityInfoZos(FastData.FastTable ft)
        {
            //USERID = ... MEMBER = ... UTILID = ...
            //PROCESSING UTILITY STATEMENT ...
            //UTILITY = ... PHASE = ... COUNT = ...
            //NUMBER OF OBJECTS IN LIST = ...  LAST OBJECT STARTED = ...
            //STATUS = ...

            FastData.FastTable result = GetUtilityTable();

            // Splits the text into blocks. A block is a line starting with a word character
            // followed by one or more lines that start with a space, beginning at the text start
            // or after a line break. For example, a header line plus four indented lines makes one
            // block.
            Regex r = new Regex(@"(^|(\n|\r))(\w[^\r\n]+)([\r\n]+\ [^\r\n]+)+", RegexOptions.Compiled);

            // Pulls ten named fields from a block in this fixed label order. Values end at '/' or
            // a line break, and PHASE keeps only word characters. A block missing any label, such
            // as STATUS, yields no row.
            Regex m1 = new Regex(@"USERID\s*=\s*(?<USERID>[^/\r\n]+)(\n|\z|\s)*MEMBER\s*=(?<MEMBER>[^/\r\n]+)(\n|\z|\s)*UTILID\s*=(?<UTILID>[^/\r\n]+)(\n|\z|\s)*PROCESSING UTILITY STATEMENT\s*(?<PROCESSINGUTILITYSTATEMENT>[^/\r\n]+)(\n|\z|\s)*UTILITY\s*=(?<UTILITY>[^/\r\n]+)(\n|\z|\s)*PHASE\s*=\s*(?<PHASE>\w+)(\n|\z|\s)*COUNT\s*=(?<COUNT>[^/\r\n]+)(\n|\z|\s)*NUMBER OF OBJECTS IN LIST\s*=(?<NUMOFOBJ>[^/\r\n]+)(\n|\z|\s)*LAST OBJECT STARTED\s*=(?<LASTOBJST>[^/\r\n]+)(\n|\z|\s)*STATUS\s*=(?<STATUS>[^/\r\n]+)", RegexOptions.Compiled);

            StringBuilder sb = new StringBuilder();
            foreach (FastData.FastRow row in ft.Rows)
            {
                // AppendLine puts each TEXTLIN value on its own line, and both regexes depend on
                // those line breaks.
                sb.AppendLine(row["TEXTLIN"].ToString());
            }
            string comment = sb.ToString();

            MatchCollection ms = r.Matches(comment);
            foreach (Match matchline in ms)
            {
                if (matchline.Success)
                {
                    string matched = matchline.Value;
                    MatchCollection m1s = m1.Matches(matched);
                    foreach (Match m in m1s)
                    {
                        if (m.Success)
                        {
                            // Values are positional and must follow the column order in
                            // GetUtilityTable. NUMOFOBJ fills NUMBEROFOBJECTS, and LASTOBJST fills
                            // LASTOBJECTSTARTED.
                            result.AddRowAccepted(new object[] {
                                        m.Groups["USERID"].Value.Trim(),
                                        m.Groups["MEMBER"].Value.Trim(),
                                        m.Groups["UTILID"].Value.Trim(),
                                        m.Groups["PROCESSINGUTILITYSTATEMENT"].Value.Trim(),
                                        m.Groups["UTILITY"].Value.Trim(),
                                        m.Groups["PHASE"].Value.Trim(),
                                        m.Groups["COUNT"].Value.Trim(),
                                        m.Groups["NUMOFOBJ"].Value.Trim(),
                                        m.Groups["LASTOBJST"].Value.Trim(),
                                        m.Groups["STATUS"].Value.Trim()
                                    });
                        }
                    }
                }

            }

            // Each populate replaces the grid source with a new table.
            utilitiesGrid.DataSource = result;

            // The memo shows the whole joined text even when no block parsed, so output the
            // regexes miss is still visible.
            memoOutput.Text = comment;
        }

        /// <summary>
        /// Builds the empty result table with ten object-typed columns and localized captions.
        /// CheckSelected and TerminateUtility read the UTILID column by this internal name.
        /// </summary>
        private FastData.FastTable GetUtilityTable()
        {
            //UserId	MEMBER	UTILID	PROCESSING UTILITY STATEMENT	UTILITY	PHASE	COUNT	NUMBER OF OBJECTS IN LIST	LAST OBJECT STARTED	STATUS

            FastData.FastTable ft = new FastData.FastTable();

            FastData.FastColumn[] columns = new FastData.FastColumn[] {
                new FastData.FastColumn("USERID", typeof(object)),
                new FastData.FastColumn("MEMBER", typeof(object)),
                new FastData.FastColumn("UTILID", typeof(object)),
                new FastData.FastColumn("PROCESSINGUTILITYSTATEMENT", typeof(object)),
                new FastData.FastColumn("UTILITY", typeof(object)),
                new FastData.FastColumn("PHASE", typeof(object)),
                new FastData.FastColumn("COUNT", typeof(object)),
                new FastData.FastColumn("NUMBEROFOBJECTS", typeof(object)),
                new FastData.FastColumn("LASTOBJECTSTARTED", typeof(object)),
                new FastData.FastColumn("STATUS", typeof(object)),
            };

            ft.Columns.AddRange(columns);

            FastData.FastUtil.RenameCaption(ft, "USERID", Global.GetString("USERID"));
            FastData.FastUtil.RenameCaption(ft, "MEMBER", Global.GetString("MEMBER"));
            FastData.FastUtil.RenameCaption(ft, "UTILID", Global.GetString("UTILID"));
            FastData.FastUtil.RenameCaption(ft, "PROCESSINGUTILITYSTATEMENT", Global.GetString("PROCESSING UTILITY STATEMENT"));
            FastData.FastUtil.RenameCaption(ft, "UTILITY", Global.GetString("UTILITY"));
            FastData.FastUtil.RenameCaption(ft, "PHASE", Global.GetString("PHASE"));
            FastData.FastUtil.RenameCaption(ft, "COUNT", Global.GetString("COUNT"));
            FastData.FastUtil.RenameCaption(ft, "NUMBEROFOBJECTS", Global.GetString("NUMBER OF OBJECTS IN LIST"));
            FastData.FastUtil.RenameCaption(ft, "LASTOBJECTSTARTED", Global.GetString("LAST OBJECT STARTED"));
            FastData.FastUtil.RenameCaption(ft, "STATUS", Global.GetString("STATUS"));

            return ft;
        }

        /// <summary>
        /// Resets the detail </summary>
        private void ResetDetail(DB2ToadConnection newConnection)
        {
            // Called before every populate, so stale rows never mix with new ones.
            utilitiesGrid.DataSource = null;
            memoOutput.Text = string.Empty;
            _connection = newConnection;
        }

        /// <summary>
        /// Refreshes the View </summary>
        private static void RefreshView(UtilitiesViewControlZos control)
        {
            // Returns at once without refreshing if another thread is inside RefreshView.
            if (!Monitor.TryEnter(control._refreshSync))
            {
                return;
            }

            try
            {
                if (control.Trl != null)
                {
                    ITrl trl = control.Trl;
                    // Clearing Trl first unhooks Updated from the old Trl and stops the timer
                    // before its cache is invalidated.
                    control.Trl = null;

                    CachedTrl t = trl as CachedTrl;
                    if (t != null)
                    {
                        // Only CachedTrl instances have a cache to clear; other Trl types skip
                        // this step.
                        t.InvalidateCache();
                    }

                    IConnection ct = trl.Connection;
                    
                    if (trl is UtilityDetailTrlZos)
                    {
                        // The new Trl is built from the old one's Trl string and connection.
                        // Assigning it goes through the setter, which populates at once or waits
                        // for Updated.
                        control.Trl = new UtilityDetailTrlZos(trl.Parser.Trl, ct);
                    }
                }
            }
            finally
            {
                // Releases the lock even if building the new Trl throws.
                Monitor.Exit(control._refreshSync);
            }
        }

        /// <summary>
        /// This event gets raised when the Trl gets updated
        /// </summary>
        private void TrlUpdated(object sender, EventArgs e)
        {
            // Ignores updates raised mid-processing; a later Updated event populates the view.
            if (_trl != null && _trl.Processing)
            {
                return;
            }

            DB2ToadConnection connection = null;

            if (_trl != null && _trl is UtilityDetailTrlZos)
            {
                connection = _trl.Connection as DB2ToadConnection;
                ResetDetail(connection);

                // A null Data result leaves the view cleared and stops the timer.
                FastData.FastTable result = _trl.Data as FastData.FastTable;
                if (result != null)
                {
                    PopulateInfo(result);
                }
                else
                {
                    refreshTimer.Enabled = false;
                }

                return;
            }

            // Without a Trl, the view is cleared and auto refresh stops.
            ResetDetail(connection);
            refreshTimer.Enabled = false;
        }
        #endregion Private Methods

        #region Controls Event Handling

        /// <summary>
        /// Checkbox -> Allow automatic refresh.
        /// </summary>
        private void CheckEditRefreshIntervalCheckStateChanged(object sender, EventArgs e)
        {
            // The same check state drives both the timer and the editor. _trl and the interval are
            // checked later, on each tick.
            refreshTimer.Enabled = edtRefreshInterval.Enabled = ((CheckEdit)sender).Checked;
        }

        /// <summary>
        /// Refresh time interval.
        /// </summary>
        private void EdtRefreshIntervalEditValueChanged(object sender, EventArgs e)
        {
            // Starting from the current value means empty text keeps the previous interval.
            int newInterval = _refreshInterval;

            if (!string.IsNullOrEmpty(edtRefreshInterval.Text))
            {
                // TryParse sets newInterval to 0 on failure, so text such as "abc" gives 0 and
                // disables auto refresh.
                int.TryParse(edtRefreshInterval.Text, out newInterval);
            }

            _refreshInterval = newInterval;

            refreshTimer.Enabled = _trl != null && !_trl.Processing && _refreshInterval > 0 && checkEditRefreshInterval.Checked;
        }

        /// <summary>
        /// Refresh Timer work on.
        /// </summary>
        private void RefreshTimerTick(object sender, EventArgs e)
        {
            // The designer sets a 1000 ms tick. If data was fetched at time t with an interval of
            // 30, ticks before t+30 do nothing, and the first tick at or after t+30 refreshes.
            if (Global.IsVisible(this))
            {
                if (_trl != null && !_trl.Processing && _refreshInterval > 0)
                {
                    DateTime current = DateTime.Now;
                    DateTime next = _refreshTime.AddSeconds(_refreshInterval);
                    if (DateTime.Compare(current, next) >= 0)
                    {
                        RefreshView(this);
                    }
                }
            }
            else
            {
                // A hidden control stops its own timer, and UtilitiesViewControlVisibleChanged
                // restarts it when the control is shown again.
                refreshTimer.Enabled = false;
            }
        }

        /// <summary>
        /// Refresh timer during Visable state changed.
        /// </summary>
        private void UtilitiesViewControlVisibleChanged(object sender, EventArgs e)
        {
            if (Global.IsVisible(this))
            {
                // Uses the same conditions as the interval handler, so showing the control never
                // starts refreshing without the user's opt-in.
                refreshTimer.Enabled = _trl != null && !_trl.Processing && _refreshInterval > 0 && checkEditRefreshInterval.Checked;
            }
            else
            {
                refreshTimer.Enabled = false;
            }
        }

        /// <summary>
        /// set the refresh panel visable.
        /// </summary>
        /// <param name="visible">bool</param>
        public void SetRefreshPanelVisible(bool visible)
        {
            // Only hides or shows the panel; the timer state is unaffected.
            this.refreshPanel.Visible = visible;
        }

        #endregion Controls Event Handling

        #region Dispose

        /// <summary>
        /// Releases the unmanaged resources and disposes of the managed resources used </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // Clearing Trl unhooks the Updated handler from the Trl and stops the timer. This
                // happens only when disposing managed resources.
                Trl = null;
            }
            base.Dispose(disposing);
        }

        #endregion

        #region IExtendedSimpleExtensible Members

        public Bar Toolbar
        {
            get { return null; }
        }

        public DevExpress.XtraBars.PopupMenu PopupMenu
        {
            get
            {
                // Exposes the grid's own context menu.
                return this.utilitiesGrid.PopupMenu;
            }
        }

        public DevExpress.XtraBars.BarManager BarManager
        {
            get { return null; }
        }

        public string InvocationPoint
        {
            get { return "DB2.UTILITIES"; }
        }

        public string ModuleName
        {
            get { return "DatabaseBrowser"; }
        }

        public ITrl[] GetDataTrls()
        {
            // The array may hold null when no utility Trl is set.
            return new ITrl[] { _trl };
        }

        public System.Windows.Forms.Control MainControl
        {
            get { return this; }
        }

        public int GetSelCount()
        {
            // Always reports one selected object, whatever the grid selection is.
            return 1;
        }

        public ITrl GetContextTrl()
        {
            // Reads _trl.Connection below, so it must only be called while a Trl is set. The
            // returned Trl is the current one with its Extra part cleared.
            TrlParser p = new TrlParser(_trl);
            p.Extra = null;
            ITrl t = TrlScheme.CreateTrl(p.Trl, _trl.Connection);
            return t;
        }

        #endregion IExtendedSimpleExtensible Members
    }
    #endregion UtilitiesViewControlZos
}
