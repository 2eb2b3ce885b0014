/*
 * Shows objects reported in a pending state: a PendingObjectsTrlZos Trl supplies a FastTable of
 * text lines, and TrlUpdated or the Trl setter passes it to PopulateInfo. PopulateInfo parses the
 * lines into grid rows and shows the raw text in the memo. A one-second timer compares
 * _refreshTime plus _refreshInterval with the clock and calls RefreshView, which replaces the Trl
 * with a fresh one so the same path runs again. The codes table, filled once in the constructor
 * from a resource, lets the tooltip handler describe each comma-separated code in the STATUS
 * column.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTab;
using IBM.Data.DB2;
using Quest.Toad.ActionManagement;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.DB2.Trl.Subsystem;
using Quest.Toad.Grid;
using Quest.Toad.Services;
using Quest.Toad.Properties;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.FastData;
using Quest.Toad.Processing;
using Quest.Toad.Browser;

namespace Quest.Toad.DB2.Dov {
	/// <summary>
	/// Shows the objects in a pending or restricted state on a z/OS subsystem.
	/// </summary>
	public sealed class PendingObjectsViewControlZos : BaseObjectViewControl, IExtendedSimpleExtensible, ISimpleExtensible, IContextSimpleExtensible {
		// Members
		private readonly object _refreshSync = new object();

		/// <summary>
		/// The connection associated with the current focused detail view data.
		/// </summary>
		private DB2ToadConnection _connection;

		/// <summary>
		/// Set when data is shown. RefreshTimerTick refreshes once the clock reaches this value
		/// plus _refreshInterval seconds.
		/// </summary>
		private DateTime _refreshTime;
		/// <summary>
		/// Seconds between automatic refreshes. A value of zero or less stops any automatic
		/// refresh.
		/// </summary>
		private int _refreshInterval = 30;
		/// <summary>
		/// Maps each code to its description. Filled once by the constructor and read by the
		/// tooltip handler.
		/// </summary>
		private readonly Hashtable codes = new Hashtable();

		/// <summary>
		/// The Trl associated with this control.
		/// </summary>
		private BackgroundCachedTrl _trl;

		private SplitContainerControl splitContainerControl;
		private XtraTabControl tabControlExtra;
		private XtraTabPage tabOutput;
		private MemoEdit memoOutput;
		private System.ComponentModel.IContainer components;
		private ToadGridControl utilitiesGrid;
		private PanelControl refreshPanel;
		private LabelControl lblRefreshTime;
		/// <summary>
		/// Ticks every 1000 ms, set in InitializeComponent. Each tick only checks whether the
		/// interval has passed, so refreshes happen to the nearest second.
		/// </summary>
		private System.Windows.Forms.Timer refreshTimer;
		private ToadSpinEdit edtRefreshInterval;
		private CheckEdit checkEditRefreshInterval;
		#region Construction and Destruction

		/// <summary>
		/// Create a new instance.
		/// </summary>
		public PendingObjectsViewControlZos() {
			InitializeComponent();
            // The invariant culture keeps the default interval as plain digits, so the spin edit
            // can parse it back.
            edtRefreshInterval.Text = _refreshInterval.ToString(CultureInfo.InvariantCulture);
			utilitiesGrid.AllowCardView = false;

			// use a monospaced font in the output memo
			Font regularFont = memoOutput.Font;
			// A monospaced font keeps the column layout of the raw output text aligned in the
			// memo.
			memoOutput.Font = new Font(FontFamily.GenericMonospace, regularFont.Size, regularFont.Style);

			checkEditRefreshInterval.CheckStateChanged += CheckEditRefreshIntervalCheckStateChanged;
			// Automatic refresh starts off. The spin edit is enabled only while the box is
			// checked.
			checkEditRefreshInterval.Checked = false;
			edtRefreshInterval.Enabled = checkEditRefreshInterval.Checked;
			var tooltipController = utilitiesGrid.GridControl.GetToolTipController();
		    if (tooltipController == null)
		        utilitiesGrid.GridControl.ToolTipController = new ToadToolTipController();

            // The tooltip handler is attached only to a controller the grid already had.
            if (tooltipController != null)
                tooltipController.GetActiveObjectInfo += ttc_GetActiveObjectInfo;
			var data = GetPendingCodes();
			// Each match is a code, one or more tabs, then a name ended by a carriage return, line
			// feed or '$'. Neither part may contain '/'. For example, "AB\tSome text\r\n" gives
			// code "AB" and name "Some text".
			var regex = new Regex(@"(?<code>[^/\r\n\t]+)\t+(?<name>[^/\r\n]+)[\r\n$]",
				RegexOptions.IgnoreCase
				| RegexOptions.Compiled
				| RegexOptions.Singleline
				);
			var matches = regex.Matches(data);
			foreach (Match match in matches) {
				if (! match.Success) {
					continue;
				}
				var code = match.Groups["code"].Value;
				var name = match.Groups["name"].Value;
				// The first occurrence of a code wins, and later duplicates are ignored.
				if (! codes.ContainsKey(code)) {
					codes.Add(code, name);
				}
			}
		    
		}

		
		/// <summary>
		/// Only handles the STATUS cell under the mouse. It walks the comma-separated codes left to
		/// right, adding each one's measured width, to find the code under the pointer. For
		/// example, with text "A,B": if "A," is 12 px wide, a pointer up to 12 px right of the
		/// cell's left edge picks A. Past that, left advances by 12 and "B," is measured next.
		/// </summary>
		private void ttc_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e) {
			if (e.SelectedControl != utilitiesGrid.GridControl) return;
			var view = utilitiesGrid.GridControl.FocusedView as GridView;
			if (view == null) return;

			var hi = view.CalcHitInfo(e.ControlMousePosition);
			if (!hi.InRowCell) {
			    return;
			}
		    if (hi.Column.FieldName != "STATUS") {
		        return;
		    }
		    var text = view.GetRowCellDisplayText(hi.RowHandle, hi.Column);
            var cell = GetCellInfo(view, hi.RowHandle, hi.Column);
			if (cell.ViewInfo == null) {
			    return;
			}
		    // The Graphics object is used only for measuring text. The finally block releases it
		    // even if measuring throws.
		    var graphics = cell.ViewInfo.GInfo.AddGraphics(null);
			try {
				var left = cell.Bounds.Left;
				var texts = text.Split(',');
				foreach (var p in texts) {
					var tooltipText = p;
					// A code missing from the table is shown as itself.
					if (codes.ContainsKey(p)) {
						tooltipText = codes[p].ToString();
					}
					// Measuring with a trailing comma makes each width include its separator, so
					// left stays on the start of the next code.
					var textSize = cell.Appearance.CalcTextSize(graphics, p + ",", view.GridControl.Width);
					if (e.ControlMousePosition.X > left && e.ControlMousePosition.X <= left + textSize.Width) {
						// The id combines the row handle and the segment's left edge, so each code
						// in each row gets its own tooltip id.
						e.Info = new ToolTipControlInfo(string.Format("{0}_{1}", hi.RowHandle, left), p + ": " + tooltipText.Trim());
						break;
					}
					left += (int)textSize.Width;
				}
			} finally {
				cell.ViewInfo.GInfo.ReleaseGraphics();
			}
		}

		private GridCellInfo GetCellInfo(GridView view, int rowHandle, GridColumn column) {
			var info = (GridViewInfo)view.GetViewInfo();
			return info.GetGridCellInfo(rowHandle, column);
		}

		/// <summary>
		/// Empty text keeps the previous interval. Non-empty text that does not parse makes
		/// TryParse return 0, which turns the timer off.
		/// </summary>
		private void EdtRefreshIntervalEditValueChanged(object sender, EventArgs e) {
			var refreshInterval = _refreshInterval;
			if (!string.IsNullOrEmpty(edtRefreshInterval.Text)) {
				int.TryParse(edtRefreshInterval.Text, out refreshInterval);
			}
            _refreshInterval = refreshInterval;
            // The timer runs only when a Trl exists, it is not processing, the interval is
            // positive and automatic refresh is checked.
            refreshTimer.Enabled = _trl != null && !_trl.Processing && _refreshInterval > 0 && checkEditRefreshInterval.Checked;
		}

		private string GetPendingCodes() {
            return (string)Resources.PendingCodes;
		}

		private void RefreshTimerTick(object sender, EventArgs e) {
			// A hidden control stops its own timer. PendingObjectsViewControlVisibleChanged turns
			// it back on when the control is shown again.
			if (Global.IsVisible(this)) {
				if (_trl != null && !_trl.Processing && _refreshInterval > 0) {
					var now = DateTime.Now;
					var delayedTime = _refreshTime.AddSeconds(_refreshInterval);
                    // Example: data shown at 10:00:00 with a 30-second interval. Ticks before
                    // 10:00:30 do nothing, and the first tick at or after it refreshes.
                    if (DateTime.Compare(now, delayedTime) >= 0) {
                        RefreshView(this);
                    }
				}
            } else {
                refreshTimer.Enabled = false;
            }
		}

		/// <summary>
		/// Called when the control visibility is changed, enables or disables the refresh timer.
		/// </summary>
		private void PendingObjectsViewControlVisibleChanged(object sender, EventArgs e) {
		    // This event may also fire when the containing tab is closed.  We only want to refresh 
		    // if the tab is being reopened.          
		    if (Global.IsVisible(this)) {
                // The user may not have actually refreshed data, so we want to 
                // stop the refreshTimer in the case where user closes this tab 
                // before refresh data.
                refreshTimer.Enabled = _trl != null && !_trl.Processing && _refreshInterval > 0 && checkEditRefreshInterval.Checked;
		    } else {
                // Hidden or closed controls never poll.
                refreshTimer.Enabled = false;
		    }
		}
		
        /// <summary>
        /// Responds to the Updated event of the Trl.
        /// 
        /// Populate the view with new data and determine whether to adjust the refresh timer.
        /// </summary>
        private void TrlUpdated(object sender, EventArgs e) {
            // Updates that arrive while the Trl is still processing are ignored. Only a Trl that
            // has finished processing is shown.
            if (_trl != null && _trl.Processing) {
                return;
            }

            DB2ToadConnection newConnection = null;

            // The setter stores only PendingObjectsTrlZos instances or null, so the else branch
            // runs when _trl is null.
            if (_trl != null && _trl is PendingObjectsTrlZos)
            {
                newConnection = _trl.Connection as DB2ToadConnection;
                ResetDetail(newConnection);

                if (_trl.Data is FastTable pendingData)
                {
                    PopulateInfo(pendingData);
                }
                else
                {
                    // The reason we have data is null is because a user with limited 
                    // permission access the PendingObjectView.  At this point, disable the refreshTimer 
                    // and leave everything blank.

                    refreshTimer.Enabled = false;                    
                }
            }
            else
            {
                // With no Trl, the grid, memo and connection are cleared and polling stops.
                ResetDetail(newConnection);
                refreshTimer.Enabled = false;
            }
        }


        private void PopulateInfo(FastTable pendingData ) {

            using (new Busy()) {
				// Stamped before parsing. It is the starting point for the next automatic refresh.
				_refreshTime = DateTime.Now;

                // ToLocalTime does not shift the time, because DateTime.Now is already local.
                var refreshTimeText = Global.GetString("Data fetched at: ") + _refreshTime.ToLocalTime();
                if (_trl is PendingObjectsTrlZos) {
                    PopulatePendingInfoZos(pendingData);
                }

                lblRefreshTime.Text = refreshTimeText;
            }
            // Polling resumes after data is shown, if automatic refresh is on.
            refreshTimer.Enabled = _refreshInterval > 0 && checkEditRefreshInterval.Checked;
		}

		/// <summary>
		/// Joins the TEXTLIN values into one text and splits it into per-database blocks, each
		/// ending at a "DISPLAY OF DATABASE name ENDED" banner. The header of each block gives the
		/// database, status and length. A ruler line of dashes then marks fixed column positions,
		/// and each following line is cut at those positions into a grid row.
		/// </summary>
		private void PopulatePendingInfoZos(FastTable ft) {
			var pendingTable = GetPendingTable();
			// The lookbehind starts a block at the start of the text or just after the previous
			// ENDED banner. The lazy match stops at the next banner, so text after the last banner
			// is not parsed. Singleline lets '.' cross line breaks.
			var regex = new Regex(@"(?<=(\A|\*+\s+DISPLAY OF DATABASE\s+\w+\s+ENDED\s+\*+)).+?(?=\*+\s+DISPLAY OF DATABASE\s+\w+\s+ENDED\s+\*+)",
				RegexOptions.IgnoreCase
				| RegexOptions.Compiled
				| RegexOptions.Singleline
				);
			var allData = new StringBuilder();
			foreach (FastRow row in ft.Rows) {
				allData.AppendLine(row["TEXTLIN"].ToString());
			}
			var data = allData.ToString();
			// Takes the first "DATABASE = name" with its "STATUS = word", then the nearest
			// following "LENGTH = digits".
			var databaseStatusRegex = new Regex(@"DATABASE\s+=\s+(?<DATABASE>\w+)\s+?STATUS\s+=\s+(?<STATUS>\w+).+?LENGTH\s+=\s+(?<LENGTH>\d+)",
				RegexOptions.IgnoreCase
				| RegexOptions.Multiline
				| RegexOptions.Compiled
				| RegexOptions.Singleline
				);
			var matches = regex.Matches(@data);
			foreach (Match match in matches) {
				if (! match.Success) {
					continue;
				}
				var group = match.Value;
				var databaseStatusMatch = databaseStatusRegex.Match(group);
				if (! databaseStatusMatch.Success) {
					continue;
				}
				var database = databaseStatusMatch.Groups["DATABASE"].Value;
				var status = databaseStatusMatch.Groups["STATUS"].Value;
				var dataLength = databaseStatusMatch.Groups["LENGTH"].Value;

				// A ruler is a whole line made only of dashes and whitespace. The first such line
				// in a block is used.
				var rulerRegex = new Regex(@"(?<=^)[-\s]+(?=$)",
					RegexOptions.Multiline
					| RegexOptions.Compiled
					);
				var rulerMatch = rulerRegex.Match(group);
				if (! rulerMatch.Success) {
					continue;
				}
				var delims = rulerMatch.Value;
				// Each run of '-', '|' or '~' is one column, and its Index and Length give
				// character positions in the data lines. For example, the ruler "---- --" gives
				// columns at 0 (length 4) and at 5 (length 2).
				var matchesd = Regex.Matches(delims, @"[-|~]+", RegexOptions.IgnoreCase);

				var pos = group.IndexOf(delims, StringComparison.Ordinal);
				// Adding 1 skips the character that ends the ruler match, so the rows start on the
				// next line.
				var pieceData = group.Substring(pos + delims.Length + 1).TrimEnd();
				// Splitting on "\n" alone can leave '\r' at the end of a line. GetSubstring trims
				// it away.
				var pieceLines = pieceData.Split(new[] {"\n"}, StringSplitOptions.None);

				// The row needs eight ruler columns, so blocks with fewer are skipped.
				if (matchesd.Count < 8) {
					continue;
				}
				foreach (var pieceLine in pieceLines) {
					// The values follow GetPendingTable's column order: the three header values,
					// then NAME, TYPE, PART, STATUS, PHYERRLO, PHYERRHI, CATALOG and PIECE from
					// the ruler columns.
					var tableData = new object[] {
						database,
						status,
						dataLength,
						GetSubstring(pieceLine, matchesd[0].Index, matchesd[0].Length),
						GetSubstring(pieceLine, matchesd[1].Index, matchesd[1].Length),
						GetSubstring(pieceLine, matchesd[2].Index, matchesd[2].Length),
						GetSubstring(pieceLine, matchesd[3].Index, matchesd[3].Length),
						GetSubstring(pieceLine, matchesd[4].Index, matchesd[4].Length),
						GetSubstring(pieceLine, matchesd[5].Index, matchesd[5].Length),
						GetSubstring(pieceLine, matchesd[6].Index, matchesd[6].Length),
						GetSubstring(pieceLine, matchesd[7].Index, matchesd[7].Length)
					};
					// Index 4 is TYPE. Lines with no type, such as blank lines, add no row.
					if (string.IsNullOrEmpty(tableData[4].ToString())) {
					    continue;
					}
				    pendingTable.AddRowAccepted(tableData);
				}
			}
			// The new table replaces the grid's data entirely, and the memo gets the full joined
			// text.
			utilitiesGrid.DataSource = pendingTable;
		    memoOutput.Text = data;
		}


		/// <summary>
		/// Returns a trimmed slice, clipped at the end of the line. For input "ab": index 5 gives
		/// empty, index 1 with length 4 gives "b", and index 2 gives empty.
		/// </summary>
		private string GetSubstring(string input, int index, int pos) {
			if (index > input.Length) {
			    return string.Empty;
			}
		    if (index + pos > input.Length) {
		        return input.Substring(index).Trim();
		    }
		    return input.Substring(index, pos).Trim();
		}
		/// <summary>
		/// Builds the empty schema that PopulatePendingInfoZos fills. Captions go through
		/// Global.GetString.
		/// </summary>
		private FastTable GetPendingTable() {
			FastTable utilitiesTable = new FastTable();

			FastColumn[] utilitiesCols = {
											new FastColumn("DATABASE", typeof(string)),
											new FastColumn("DBSTATUS", typeof(string)),
											new FastColumn("LENGTH", typeof(string)),
											new FastColumn("NAME", typeof(string)),
											new FastColumn("TYPE", typeof(string)),
											new FastColumn("PART", typeof(string)),
											new FastColumn("STATUS", typeof(string)),
											new FastColumn("PHYERRLO", typeof(string)),
											new FastColumn("PHYERRHI", typeof(string)),
											new FastColumn("CATALOG", typeof(string)),
											new FastColumn("PIECE", typeof(string))
										 };
			utilitiesTable.Columns.AddRange(utilitiesCols);
			FastUtil.RenameCaption(utilitiesTable, "DATABASE", Global.GetString("DATABASE"));
			FastUtil.RenameCaption(utilitiesTable, "DBSTATUS", Global.GetString("DB STATUS"));
			FastUtil.RenameCaption(utilitiesTable, "LENGTH", Global.GetString("LENGTH"));
			FastUtil.RenameCaption(utilitiesTable, "TYPE", Global.GetString("TYPE"));
			FastUtil.RenameCaption(utilitiesTable, "PART", Global.GetString("PART"));
			FastUtil.RenameCaption(utilitiesTable, "STATUS", Global.GetString("OBJECT STATUS"));
			FastUtil.RenameCaption(utilitiesTable, "PHYERRLO", Global.GetString("PHYERRLO"));
			FastUtil.RenameCaption(utilitiesTable, "PHYERRHI", Global.GetString("PHYERRHI"));
			FastUtil.RenameCaption(utilitiesTable, "CATALOG", Global.GetString("CATALOG"));
			FastUtil.RenameCaption(utilitiesTable, "PIECE", Global.GetString("PIECE"));
			return utilitiesTable;
		}

		/// <summary>
		/// Resets the information shown in the data grids and text box.
		/// </summary>
		private void ResetDetail(DB2ToadConnection newConnection) {
		    utilitiesGrid.DataSource = null;
            memoOutput.Text = string.Empty;
            _connection = newConnection;
        }

		private void CheckEditRefreshIntervalCheckStateChanged(object sender, EventArgs e) {
			// The checkbox drives the spin edit and the timer directly. RefreshTimerTick checks
			// the Trl and interval on each tick.
			refreshTimer.Enabled = edtRefreshInterval.Enabled = ((CheckEdit)sender).Checked;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Access the Trl associated with this control.
		/// </summary>
		public ITrl Trl {
			get { return _trl; }
			set {
				// Assigning the current Trl again does nothing.
				if (_trl != value) {
					if (_trl != null) {
						// Unsubscribing stops the old Trl's updates from reaching this control.
						_trl.Updated -= TrlUpdated;
					}
					DB2ToadConnection newConnection = null;
					if (value != null) {
						newConnection = value.Connection as DB2ToadConnection;
					}

					FastTable data = null;
				    FastTable pendingData = null;
					// A Trl of any other type is stored as null, which clears the view.
					_trl = value as PendingObjectsTrlZos;
					if (_trl != null) {
						_trl.Updated += TrlUpdated;
						data = _trl.Data as FastTable;
					    pendingData = _trl.Data as FastTable;
					}
					// Data that is already finished is shown at once. Otherwise TrlUpdated shows
					// it when the Trl reports.
					if (_trl != null && data != null && !_trl.Processing) {
						ResetDetail(newConnection);
					    PopulateInfo(pendingData);
					}
					// The reason we have data is null is because a user with limited permission access the PendingObjectView.  At this point,
					// disable the refreshTimer and leave everything blank
					refreshTimer.Enabled = _trl != null && data != null && _refreshInterval > 0 && checkEditRefreshInterval.Checked;
				}
			}
		}

		/// <summary>
		/// Access to the refreshTime, the time the shown data was fetched.
		/// </summary>
		public DateTime RefreshTime {
			get { return _refreshTime; }
			set { _refreshTime = value; }
		}
		/// <summary>
		/// Access to the refreshInterval.
		/// </summary>
		public int RefreshInterval {
			// Read-only. It changes only through the spin edit.
			get { return _refreshInterval; }
		}
		#endregion

		#region Actions
        /// <summary>
        /// Refreshes the pending objects view.
        /// </summary>
        public static void Refresh(object sender, ItemClickEventArgs e) {
			// Finds this control from the clicked item's action entry and ignores any other
			// instance type.
			UIActionEntry uiEntry = UIActionEntry.GetUIActionEntry(e.Item);
			PendingObjectsViewControlZos view = uiEntry.Instance as PendingObjectsViewControlZos;
			if (view != null) {
				RefreshView(view);
			}
		}

		/// <summary>
		/// Refreshes the detail controls.
		/// </summary>
		private static void RefreshView(PendingObjectsViewControlZos control) {
			// If a refresh is already in progress, we should not refresh.
			if (!Monitor.TryEnter(control._refreshSync)) {
				// TryEnter does not wait, so a refresh running on another thread makes this call
				// skip. Monitor locks are re-entrant, so a nested call on the same thread still
				// enters.
				return;
			}
		    try {
                if (control.Trl != null) {
                    var cachedTrl = control.Trl;
                    // Clearing Trl first unsubscribes the old Trl and stops the timer.
                    control.Trl = null;

                    // Invalidates the cached data for the view.
                    if (cachedTrl is CachedTrl trl) {
                        // The old Trl's cache is invalidated before a new Trl is built from the
                        // same parser Trl and connection.
                        trl.InvalidateCache();
                    }
                    var connection = cachedTrl.Connection;
                    if (cachedTrl is PendingObjectsTrlZos) {
                        // Assigning through the setter subscribes the new Trl and shows its data,
                        // either at once or on its Updated event.
                        control.Trl = new PendingObjectsTrlZos(cachedTrl.Parser.Trl, connection);
                    }
                }
            }
            finally {
                Monitor.Exit(control._refreshSync);
            }
		}
		/// <summary>
		/// Not supported.
		/// </summary>
		public Bar Toolbar {
			get { return null; }
		}

		/// <summary>
		/// Returns the grid's popup menu.
		/// </summary>
		public PopupMenu PopupMenu {
			get { return utilitiesGrid.PopupMenu; }
		}

		/// <summary>
		/// Not supported.
		/// </summary>
		public BarManager BarManager {
			get { return null; }
		}

		/// <summary>
		/// Returns the invocation point.
		/// </summary>
		public string InvocationPoint {
			get { return "DB2.PENDINGOBJECTS"; }
		}

		/// <summary>
		/// Returns module name.
		/// </summary>
		public string ModuleName {
			get { return "DatabaseBrowser"; }
		}

		public int GetSelCount() {
			// Always reports one selection.
			return 1;
		}

		public ITrl[] GetDataTrls() {
			// The array holds the current Trl, which may be null.
			return new[] { _trl };
		}

		public Control MainControl {
			get { return this; }
		}

		public ITrl GetContextTrl() {
			// Copies the current Trl through a parser with Extra cleared, then creates a Trl for
			// the same connection. It needs a non-null _trl.
			var parser = new TrlParser(_trl) {
				Extra = null
			};
            var contextTrl = TrlScheme.CreateTrl(parser.Trl, _trl.Connection);
			return contextTrl;
		}

		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				components?.Dispose();
				// Clearing Trl unsubscribes from its Updated event, so the Trl no longer holds a
				// reference to this disposed control.
				this.Trl = null;
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PendingObjectsViewControlZos));
            this.splitContainerControl = new DevExpress.XtraEditors.SplitContainerControl();
            this.utilitiesGrid = new Quest.Toad.Grid.ToadGridControl();
            this.refreshPanel = new DevExpress.XtraEditors.PanelControl();
            this.checkEditRefreshInterval = new DevExpress.XtraEditors.CheckEdit();
            this.edtRefreshInterval = new Quest.Toad.Controls.ToadSpinEdit();
            this.lblRefreshTime = new DevExpress.XtraEditors.LabelControl();
            this.tabControlExtra = new DevExpress.XtraTab.XtraTabControl();
            this.tabOutput = new DevExpress.XtraTab.XtraTabPage();
            this.memoOutput = new DevExpress.XtraEditors.MemoEdit();
            this.refreshTimer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).BeginInit();
            this.splitContainerControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.refreshPanel)).BeginInit();
            this.refreshPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditRefreshInterval.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtRefreshInterval.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlExtra)).BeginInit();
            this.tabControlExtra.SuspendLayout();
            this.tabOutput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoOutput.Properties)).BeginInit();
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
            this.splitContainerControl.Panel1.Controls.Add(this.utilitiesGrid);
            this.splitContainerControl.Panel1.Controls.Add(this.refreshPanel);
            resources.ApplyResources(this.splitContainerControl.Panel1, "splitContainerControl.Panel1");
            // 
            // splitContainerControl.Panel2
            // 
            this.splitContainerControl.Panel2.Controls.Add(this.tabControlExtra);
            resources.ApplyResources(this.splitContainerControl.Panel2, "splitContainerControl.Panel2");
            this.splitContainerControl.SplitterPosition = 320;
            // 
            // utilitiesGrid
            // 
            this.utilitiesGrid.AllowCardView = false;
            this.utilitiesGrid.AllowDeleteRow = false;
            this.utilitiesGrid.AllowInsertRow = false;
            this.utilitiesGrid.AllowOpenInReportDesigner = true;
            this.utilitiesGrid.AllowSendToLocalStorage = true;
            this.utilitiesGrid.AllowSendToVisualization = true;
            this.utilitiesGrid.AllowTransformAndCleanse = true;
            resources.ApplyResources(this.utilitiesGrid, "utilitiesGrid");
            this.utilitiesGrid.AutoBestFit = Quest.Toad.Grid.SettingOverride.Override;
            this.utilitiesGrid.AutoPopulateColumns = true;
            this.utilitiesGrid.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.utilitiesGrid.ColumnAutoWidth = false;
            this.utilitiesGrid.ConfirmationRowDeletion = true;
            this.utilitiesGrid.Connection = null;
            this.utilitiesGrid.Editable = false;
            this.helpTopicProvider.SetHelpFile(this.utilitiesGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.utilitiesGrid, "");
            this.utilitiesGrid.Name = "utilitiesGrid";
            this.utilitiesGrid.ShowContextMenu = false;
            this.utilitiesGrid.ShowNavigatorPanelEditButtons = true;
            this.utilitiesGrid.UseEmbeddedNavigator = false;
            // 
            // refreshPanel
            // 
            resources.ApplyResources(this.refreshPanel, "refreshPanel");
            this.refreshPanel.Controls.Add(this.checkEditRefreshInterval);
            this.refreshPanel.Controls.Add(this.edtRefreshInterval);
            this.refreshPanel.Controls.Add(this.lblRefreshTime);
            this.helpTopicProvider.SetHelpFile(this.refreshPanel, "");
            this.helpTopicProvider.SetHelpTopic(this.refreshPanel, "");
            this.refreshPanel.Name = "refreshPanel";
            // 
            // checkEditRefreshInterval
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEditRefreshInterval, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEditRefreshInterval, "");
            resources.ApplyResources(this.checkEditRefreshInterval, "checkEditRefreshInterval");
            this.checkEditRefreshInterval.Name = "checkEditRefreshInterval";
            this.checkEditRefreshInterval.Properties.Caption = resources.GetString("checkEditRefreshInterval.Properties.Caption");
            // 
            // edtRefreshInterval
            // 
            resources.ApplyResources(this.edtRefreshInterval, "edtRefreshInterval");
            this.helpTopicProvider.SetHelpFile(this.edtRefreshInterval, "");
            this.helpTopicProvider.SetHelpTopic(this.edtRefreshInterval, "");
            this.edtRefreshInterval.Name = "edtRefreshInterval";
            this.edtRefreshInterval.Properties.Appearance.Options.UseTextOptions = true;
            this.edtRefreshInterval.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.edtRefreshInterval.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edtRefreshInterval.Properties.IsFloatValue = false;
            this.edtRefreshInterval.Properties.Mask.EditMask = resources.GetString("edtRefreshInterval.Properties.Mask.EditMask");
            this.edtRefreshInterval.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("edtRefreshInterval.Properties.Mask.MaskType")));
            this.edtRefreshInterval.EditValueChanged += new System.EventHandler(this.EdtRefreshIntervalEditValueChanged);
            // 
            // lblRefreshTime
            // 
            resources.ApplyResources(this.lblRefreshTime, "lblRefreshTime");
            this.helpTopicProvider.SetHelpFile(this.lblRefreshTime, "");
            this.helpTopicProvider.SetHelpTopic(this.lblRefreshTime, "");
            this.lblRefreshTime.Name = "lblRefreshTime";
            // 
            // tabControlExtra
            // 
            resources.ApplyResources(this.tabControlExtra, "tabControlExtra");
            this.helpTopicProvider.SetHelpFile(this.tabControlExtra, "");
            this.helpTopicProvider.SetHelpTopic(this.tabControlExtra, "");
            this.tabControlExtra.Name = "tabControlExtra";
            this.tabControlExtra.SelectedTabPage = this.tabOutput;
            this.tabControlExtra.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabOutput});
            // 
            // tabOutput
            // 
            this.tabOutput.Controls.Add(this.memoOutput);
            this.helpTopicProvider.SetHelpFile(this.tabOutput, "");
            this.helpTopicProvider.SetHelpTopic(this.tabOutput, "");
            resources.ApplyResources(this.tabOutput, "tabOutput");
            this.tabOutput.Name = "tabOutput";
            // 
            // memoOutput
            // 
            resources.ApplyResources(this.memoOutput, "memoOutput");
            this.helpTopicProvider.SetHelpFile(this.memoOutput, "");
            this.helpTopicProvider.SetHelpTopic(this.memoOutput, "");
            this.memoOutput.Name = "memoOutput";
            this.memoOutput.Properties.ReadOnly = true;
            // 
            // refreshTimer
            // 
            this.refreshTimer.Interval = 1000;
            this.refreshTimer.Tick += new System.EventHandler(this.RefreshTimerTick);
            // 
            // PendingObjectsViewControlZos
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.Controls.Add(this.splitContainerControl);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "PendingObjectsViewControlZos";
            resources.ApplyResources(this, "$this");
            this.VisibleChanged += new System.EventHandler(this.PendingObjectsViewControlVisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).EndInit();
            this.splitContainerControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.refreshPanel)).EndInit();
            this.refreshPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkEditRefreshInterval.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtRefreshInterval.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlExtra)).EndInit();
            this.tabControlExtra.ResumeLayout(false);
            this.tabOutput.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.memoOutput.Properties)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion
	}
}
