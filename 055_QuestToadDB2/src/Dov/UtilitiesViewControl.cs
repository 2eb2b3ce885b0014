/*
 * Shows the DB2 utilities running on a database in a grid, with the selected utility's progress
 * below it. A V9 or V8 utility-detail TRL is assigned through Trl. When its data is ready, either
 * at once or on its Updated event, ResetDetail clears the view and PopulateInfo fills it. The V9
 * path groups result rows into per-utility phase tables, while the V8 path parses text command
 * output. Both paths key progress by a hidden Row ID in utilityProgress, which the focus handler
 * reads. A one-second timer calls RefreshView once refreshInterval seconds have passed since
 * refreshTime; static handlers serve the refresh and impact-setting toolbar actions.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraGrid;

using Quest.Toad.ActionManagement;
using Quest.Toad.Controls;
using Quest.Toad.DB2;
using Quest.Toad.DB2.Doe;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Trl;
using LUWDatabase = Quest.Toad.DB2.Trl.LUWDatabase;
using Quest.Toad.DB2Wrapper;
using Quest.Toad.Db;
using Quest.Toad.Grid;
using Quest.Toad.Processing;
using Quest.Toad.Trl;
using Quest.Toad.Util;

using Quest.FastData;

namespace Quest.Toad.DB2.Dov
{
	/// <summary>
	/// The toolbar actions are static methods that recover the control instance from the clicked
	/// item through UIActionEntry; the three extensibility interfaces expose this control, its TRL
	/// and the grid's popup menu to that action framework.
	/// </summary>
	public sealed class UtilitiesViewControl : BaseObjectViewControl, IExtendedSimpleExtensible, ISimpleExtensible, IContextSimpleExtensible
	{
		/// <summary>
		/// Shown in the priority column when a utility reports no priority; CheckSelected and
		/// SetUtilImpact compare rows against this exact localized text to skip such utilities.
		/// </summary>
		private static readonly string notSupported = Global.GetString("Not supported");
		/// <summary>
		/// Shown as the start time of a progress phase whose start time is null.
		/// </summary>
		private static readonly string notStarted = Global.GetString("Not started");
		private DB2ToadConnection conn = null;
		private int majorVersion = 0;
		/// <summary>
		/// Seconds between automatic refreshes; zero or less keeps the timer off.
		/// </summary>
		private int refreshInterval = 30;
		/// <summary>
		/// Holds a V9 or V8 utility-detail TRL or null; the Trl setter turns any other type into
		/// null.
		/// </summary>
		private Quest.Toad.Trl.BackgroundCachedTrl trl = null;
		/// <summary>
		/// Stamped at each populate; the timer refreshes once the current time reaches this value
		/// plus refreshInterval seconds.
		/// </summary>
		private DateTime refreshTime;
		/// <summary>
		/// Taken with TryEnter in RefreshView, so a refresh requested while one holds the lock is
		/// skipped rather than queued.
		/// </summary>
		private readonly object refreshSync = new object();
		/// <summary>
		/// Maps each utility's hidden Row ID to its progress: a FastTable of phases on the V9 path,
		/// or a block of text on the V8 path.
		/// </summary>
		private readonly System.Collections.Hashtable utilityProgress = new System.Collections.Hashtable();
		/// <summary>
		/// Label prefix; the configured value is appended when a connection is known.
		/// </summary>
		private static string utilImpactLim = "UTIL_IMPACT_LIM: ";
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.SplitContainerControl splitContainerControl;
		private DevExpress.XtraTab.XtraTabControl tabControlExtra;
		private DevExpress.XtraTab.XtraTabPage tabProgress;
		private DevExpress.XtraEditors.MemoEdit memoUtilityProgress;
		private DevExpress.XtraTab.XtraTabPage tabCommand;
		private DevExpress.XtraEditors.MemoEdit memoCommand;
		private DevExpress.XtraTab.XtraTabPage tabOutput;
		private DevExpress.XtraEditors.MemoEdit memoOutput;
		private Quest.Toad.Grid.ToadGridControl progressGrid;
		private Quest.Toad.Grid.ToadGridControl utilitiesGrid;
		private DevExpress.XtraEditors.PanelControl refreshPanel;
		private DevExpress.XtraEditors.LabelControl lblRefreshTime;
		private DevExpress.XtraEditors.LabelControl lblRefreshInterval;
		private System.Windows.Forms.Timer refreshTimer;
		private DevExpress.XtraEditors.LabelControl lblImpactLim;
		private ToadSpinEdit edtRefreshInterval;
		
		public UtilitiesViewControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			edtRefreshInterval.Text = this.refreshInterval.ToString();
			// Each focus change swaps the lower pane to the focused utility's progress.
			utilitiesGrid.GridView.FocusedRowChanged +=
			    new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.utilitiesGrid_FocusedRowChanged);
			
			utilitiesGrid.AllowCardView = false;
			
			// Command text and output are column-aligned text, so both memos switch to a monospace
			// font of the same size and style.
			System.Drawing.Font font = memoCommand.Font;
			memoCommand.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, font.Size, font.Style);
			font = memoOutput.Font;
			memoOutput.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, font.Size, font.Style);
		}

		/// <summary>
		/// Assigning rewires the Updated subscription and fills the view at once when data is
		/// already available.
		/// </summary>
		public ITrl Trl {
			get {
				return this.trl;
			}
			set {
				// Reassigning the same instance does nothing, which avoids a second subscription
				// to Updated.
				if (!Object.ReferenceEquals(this.trl, value)) {
					if (this.trl != null) {
						this.trl.Updated -= this.TrlUpdated;
					}

					DB2ToadConnection newConnection = null;
					if (value != null) {
						newConnection = value.Connection as DB2ToadConnection;
					}

					FastTable utilityData = null;
					// Only the two utility TRL types are kept; any other value leaves trl null, so
					// the view stays as it was and the timer turns off.
					this.trl = (value as LUWDatabase.UtilityDetailTrlV9) ?? (BackgroundCachedTrl)(value as LUWDatabase.UtilityDetailTrlV8);
					if (this.trl != null) {
						this.trl.Updated += this.TrlUpdated;
						
						// Access Data via FastTable
						utilityData = this.trl.Data as FastTable;
					}

					// If the TRL is still processing or has no table yet, filling waits for its
					// Updated event.
					if (this.trl != null && utilityData != null && !this.trl.Processing) {
						this.ResetDetail(newConnection);
						this.PopulateInfo(utilityData);
					}

					// For example, an interval of 0, or a TRL with no data yet, leaves automatic
					// refresh off.
					this.refreshTimer.Enabled = (this.trl != null && (utilityData != null) && this.refreshInterval > 0);
				}
			}
		}

		/// <summary>
		/// Ignores updates while the TRL is processing; otherwise it clears the view and refills it
		/// from the new data.
		/// </summary>
		private void TrlUpdated(object sender, EventArgs e)
		{
			DB2ToadConnection newConnection = null;

			if (this.trl != null && this.trl.Processing) return;

			if (this.trl != null && (this.trl is LUWDatabase.UtilityDetailTrlV9 || this.trl is LUWDatabase.UtilityDetailTrlV8))
			{
				// The connection is passed so ResetDetail reloads the impact limit only when the
				// connection differs from the one stored.
				newConnection = this.trl.Connection as DB2ToadConnection;
				this.ResetDetail(newConnection);

				FastTable utilityData = this.trl.Data as FastTable;
				if (utilityData != null) {
					// Access Data via FastTables
					this.PopulateInfo(utilityData);
					return;
				}

				// Without a data table the view stays cleared and automatic refresh stops.
				this.refreshTimer.Enabled = false;
				return;
			}

			// Reached only when trl is null, so the view is cleared with no connection and the
			// label shows only the prefix.
			this.ResetDetail(newConnection);
			this.refreshTimer.Enabled = false;
		}
		
		/// <summary>
		/// Fills the view under a busy indicator, stamps refreshTime and the label, then re-arms
		/// the timer.
		/// </summary>
		private void PopulateInfo(FastTable utilityData)
		{
			using (new Busy())
			{
				this.refreshTime = DateTime.Now;
				string refreshInfo = Global.GetString("Data fetched at: ") + refreshTime.ToLocalTime().ToString();
				
				// Any TRL that is not V9 is treated as V8, which the Trl setter guarantees.
				if (this.trl is LUWDatabase.UtilityDetailTrlV9)
				{
					this.PopulateUtilityInfoV9(utilityData);
				}
				else
				{
					this.PopulateUtilityInfoV8(utilityData);
				}
				
				this.lblRefreshTime.Text = refreshInfo;
			} // End Using Busy()

			// Re-armed after the busy block; a non-positive interval leaves the timer off.
			this.refreshTimer.Enabled = this.refreshInterval > 0;
		}

		/// <summary>
		/// Each source row carries the utility columns plus at most one progress phase; consecutive
		/// rows with the same UTILITY_ID and DBPARTITIONNUM belong to one utility. One utility row
		/// is emitted per group, and the group's phases are collected into that utility's own
		/// progress table.
		/// </summary>
		private void PopulateUtilityInfoV9(FastTable ft)
		{
			int pos = 0;

			// FastTable schema has different fields between versions of DB2
			// Utility and Progress table schema
			FastRow row;
			FastTable utilityDataTable = GetUtilityTable();

			// Populate Utility table from FastTable for v9.x 
			while (pos < ft.Rows.Count)
			{
				// Grouped rows are removed from ft below, so pos counts utilities and the IDs run
				// 1, 2, 3…, matching the utilityProgress[1] lookup at the end.
				int utility_rowid = pos + 1;

				row = ft.Rows[pos];

				string dbPartitionNum = string.Empty;
				// A null partition shows as blank; SetUtilImpact later treats blank as partition
				// "0".
				if (!row[ "DBPARTITIONNUM" ].Equals( DBNull.Value )) {
					dbPartitionNum = row[ "DBPARTITIONNUM" ].ToString();
				}

				string utilityPriorty;
				// A null priority marks the utility as not supporting priority, which disables the
				// impact action for that row.
				if (row[ "UTILITY_PRIORITY" ].Equals( DBNull.Value )) {
					utilityPriorty = notSupported;
				}
				else {
					utilityPriorty = row[ "UTILITY_PRIORITY" ].ToString();
				}
				
				string utilityDescription = string.Empty;
				if (!row[ "UTILITY_DESCRIPTION" ].Equals( DBNull.Value )) {
					utilityDescription = row[ "UTILITY_DESCRIPTION" ].ToString();
				}

				utilityDataTable.AddRowAccepted(
				    row[ "UTILITY_DBNAME" ],
				    row[ "UTILITY_TYPE" ],
				    row[ "UTILITY_ID" ],
				    dbPartitionNum,
				    utilityPriorty,
				    utilityDescription,
				    row[ "UTILITY_START_TIME" ],
				    row[ "UTILITY_STATE" ],
				    row[ "UTILITY_INVOKER_TYPE" ],
				    row[ "PROGRESS_LIST_ATTR" ],
				    row[ "PROGRESS_LIST_CUR_SEQ_NUM" ],
				    utility_rowid );
				
				// Populate Progress Detail table from FastTable for each utility 
				FastTable progressDataTable = GetProgressTable();

				// Note: If Utility Id has no Progress Detail, then PROGRESS_UTILITY_STATE is NULL in the FastTable
				if (!row[ "PROGRESS_UTILITY_STATE" ].Equals( DBNull.Value )) {
					// Populate datatable for first progress
					AddProgressDetailV9( row, progressDataTable );

					// Populate data for the rest of the progress list depending on key
					int pos2 = pos + 1;
					// Rows that follow with the same ID and partition are further phases. Example:
					// rows (7,0,phase 1), (7,0,phase 2), (8,0,phase 1) give utility 7 with two
					// phases at Row ID 1 and utility 8 at Row ID 2. Each consumed row is deleted
					// from ft, which is the TRL's own data table.
					while (
					    pos2 < ft.Rows.Count &&
					    object.Equals( ft.Rows[ pos2 ][ "UTILITY_ID" ], row[ "UTILITY_ID" ] ) &&
					    object.Equals( ft.Rows[ pos2 ][ "DBPARTITIONNUM" ], row[ "DBPARTITIONNUM" ] ) )
					{
						// pos2 never advances, because RemoveAt shifts the next candidate row into
						// pos2.
						FastRow prevrow = ft.Rows[ pos2 ];
						AddProgressDetailV9( prevrow, progressDataTable );

						// Remove this row
						ft.Rows.RemoveAt( pos2 );
					}
				}

				// Add (Utility Row ID, Progress Datatable) to hash table
				this.utilityProgress.Add( utility_rowid, progressDataTable );

				// Every utility gets an entry, possibly an empty table, so the focus handler
				// always finds a phase table for a V9 row.
				pos++;
			}

			// Row ID 1's phases are shown until focus changes; with no utilities an empty phase
			// table keeps the grid's columns.
			this.utilitiesGrid.DataSource = utilityDataTable;
			if (utilityDataTable.Rows.Count > 0)
				this.progressGrid.DataSource = this.utilityProgress[1];
			else
				this.progressGrid.DataSource = GetProgressTable();

		}

		/// <summary>
		/// Appends one phase row; a null sequence number shows blank and a null start time shows
		/// notStarted.
		/// </summary>
		private void AddProgressDetailV9(FastRow row, FastTable progressTable)
		{
			string progress_seq_num = string.Empty;
			if (!row[ "PROGRESS_SEQ_NUM" ].Equals( DBNull.Value )) {
				progress_seq_num = row[ "PROGRESS_SEQ_NUM" ].ToString();
			}

			string progress_start_time = string.Empty;
			if (row[ "PROGRESS_START_TIME" ].Equals( DBNull.Value )) {
				progress_start_time = notStarted;
			}
			else {
				progress_start_time = row[ "PROGRESS_START_TIME" ].ToString();
			}

			progressTable.AddRowAccepted(
			    progress_seq_num,
			    row[ "PROGRESS_UTILITY_STATE" ],
			    row[ "PROGRESS_DESCRIPTION" ],
			    progress_start_time,
			    row[ "PROGRESS_WORK_METRIC" ],
			    row[ "PROGRESS_TOTAL_UNITS" ],
			    row[ "PROGRESS_COMPLETED_UNITS" ] );
		}
		
		/// <summary>
		/// The data is command output, one text line per row. Lines of the form key = value set the
		/// current utility's fields, and an ID line starts a new utility after flushing the
		/// previous one. Lines before the first ID only reach the Output tab.
		/// </summary>
		private void PopulateUtilityInfoV8(FastTable ft)
		{
			FastTable utilityDataTable = GetUtilityTable();
			// Text output carries no progress-list columns, so they are hidden.
			FastUtil.HideColumn( utilityDataTable, "PROGRESS_LIST_ATTR" );
			FastUtil.HideColumn( utilityDataTable, "PROGRESS_LIST_CUR_SEQ_NUM" );

			string currProgressInfo = string.Empty;
			string utilityOutput = string.Empty;
			// The partition defaults to "0" when the output names none.
			string partitionNum = "0";
			string utilityID = string.Empty;
			string utilityType = string.Empty;
			string dbName = string.Empty;
			string utilityPriorty = notSupported;
			string description = string.Empty;
			string state = string.Empty;
			string invokerType = string.Empty;
			string startTime = string.Empty;
			
			int rowID = 1;
			bool isDescription = false;
			bool isMonitorInfo = false;

			foreach (FastRow currRow in ft.Rows) {
				
				// Every raw line, blank ones included, goes to the Output tab in its original
				// order.
				string outputLine = currRow[ "Command Output" ]?.ToString() + Environment.NewLine;
				utilityOutput += outputLine;

				string outputText = currRow[ "Command Output" ].ToString().Trim();
				if (string.IsNullOrEmpty( outputText )) {
					continue;
				}
				// The line is split at its first '='. The key is trimmed and upper-cased, so
				// "Database Name   = SAMPLE" gives key "DATABASE NAME" and value "SAMPLE". A pos
				// of 0 or -1 means the line is not a key line.
				int pos = outputText.IndexOf( "=" );
				string key = string.Empty;
				string val = string.Empty;
				if (pos > 0) {
					key = outputText.Substring( 0, pos ).TrimEnd().ToUpperInvariant();
					val = outputText.Substring( pos + 1 ).TrimStart();
				}

				// A new ID flushes the fields gathered so far under the current rowID, then resets
				// every field to its default before storing the new ID.
				if (pos > 0 && key.Equals( "ID", StringComparison.InvariantCulture )) {
					if (!string.IsNullOrEmpty( utilityID )) {
						utilityDataTable.AddRowAccepted(
						    dbName,
						    utilityType,
						    utilityID,
						    partitionNum,
						    utilityPriorty,
						    description,
						    startTime,
						    state,
						    invokerType,
						    string.Empty,
						    string.Empty,
						    rowID );

						// V8 progress is stored as raw text, so the focus handler shows it in the
						// memo instead of the grid.
						utilityProgress.Add( rowID, currProgressInfo );
						rowID++;
					}

					currProgressInfo = string.Empty;
					partitionNum = "0";
					utilityType = string.Empty;
					dbName = string.Empty;
					utilityPriorty = notSupported;
					description = string.Empty;
					startTime = string.Empty;
					state = string.Empty;
					invokerType = string.Empty;
					isDescription = false;
					isMonitorInfo = false;

					utilityID = val;
				}
				else if (!string.IsNullOrEmpty( utilityID )) {

					// After a PROGRESS MONITORING heading, every line up to the next ID, including
					// key = value lines, belongs to the progress text.
					if (isMonitorInfo) {
						currProgressInfo += outputLine;
					}
					else if (isDescription && outputLine.StartsWith( "    " )) {
						// A description continues on lines indented by four spaces, joined with
						// newlines.
						if (!string.IsNullOrEmpty( description )) {
							description += Environment.NewLine;
						}
						description += outputText;
					}
					else {
						// Any other key line ends a description; keys not listed below are
						// ignored.
						if (pos > 0) {
							isDescription = false;

							switch (key) {

								case "DATABASE NAME":
									dbName = val;
									break;

								case "DESCRIPTION":
									description = val;
									isDescription = true;
									break;

								case "INVOCATION TYPE":
									invokerType = val;
									break;

								case "PARTITION NUMBER":
									partitionNum = val;
									break;

								case "PRIORITY":
									utilityPriorty = val;
									break;

								case "START TIME":
									startTime = val;
									break;

								case "STATE":
									state = val;
									break;

								case "TYPE":
									utilityType = val;
									break;
							}
						}
						else if (outputText.StartsWith( "PROGRESS MONITORING", StringComparison.InvariantCultureIgnoreCase )) {
							// The progress text begins with the heading line itself.
							currProgressInfo = outputLine;
							isMonitorInfo = true;
						}
					}
				}
			}

			// Fencepost case
			if (!string.IsNullOrEmpty( utilityID )) {

				// The last utility has no later ID line, so it is stored here under the rowID that
				// is current after the final increment.
				utilityDataTable.AddRowAccepted(
				    dbName,
				    utilityType,
				    utilityID,
				    partitionNum,
				    utilityPriorty,
				    description,
				    startTime,
				    state,
				    invokerType,
				    string.Empty,
				    string.Empty,
				    rowID );

				utilityProgress.Add( rowID, currProgressInfo );
			}

			this.utilitiesGrid.DataSource = utilityDataTable;

			if (utilityDataTable.Rows.Count > 0) {
				// The memo first shows Row ID 1's progress text.
				this.memoUtilityProgress.Text = (string)utilityProgress[ 1 ];
			}
			this.memoOutput.Text = utilityOutput;
		}

		/// <summary>
		/// Builds the empty utility table used by both paths. Its column order matches the
		/// positional arguments to AddRowAccepted, and the hidden Row ID is the key into
		/// utilityProgress.
		/// </summary>
		private FastTable GetUtilityTable () {

			// db utilities FastTable
			FastTable ret = new FastTable();

			FastColumn[] utilityColumns = {
				new FastColumn("UTILITY_DBNAME", typeof(object)),
				new FastColumn("UTILITY_TYPE", typeof(object)),
				new FastColumn("UTILITY_ID", typeof(object)),
				new FastColumn("DBPARTITIONNUM", typeof(object)),
				new FastColumn("UTILITY_PRIORITY", typeof(object)),
				new FastColumn("UTILITY_DESCRIPTION", typeof(object)),
				new FastColumn("UTILITY_START_TIME", typeof(object)),
				new FastColumn("UTILITY_STATE", typeof(object)),
				new FastColumn("UTILITY_INVOKER_TYPE", typeof(object)),
				new FastColumn("PROGRESS_LIST_ATTR", typeof(object)),
				new FastColumn("PROGRESS_LIST_CUR_SEQ_NUM", typeof(object)),
				new FastColumn("Row ID", typeof(System.Int32)),
			};

			ret.Columns.AddRange(utilityColumns);

			// update captions
			FastUtil.RenameCaption(ret, "UTILITY_DBNAME", DB2Captions.DatabaseName);
			FastUtil.RenameCaption(ret, "UTILITY_TYPE", DB2Captions.Type);
			FastUtil.RenameCaption(ret, "UTILITY_ID", DB2Captions.ID);
			FastUtil.RenameCaption(ret, "DBPARTITIONNUM", DB2Captions.Partition);
			FastUtil.RenameCaption(ret, "UTILITY_PRIORITY", DB2Captions.Priority);
			FastUtil.RenameCaption(ret, "UTILITY_DESCRIPTION", DB2Captions.Description);
			FastUtil.RenameCaption(ret, "UTILITY_START_TIME", DB2Captions.StartTime);
			FastUtil.RenameCaption(ret, "UTILITY_STATE", DB2Captions.State);
			FastUtil.RenameCaption(ret, "UTILITY_INVOKER_TYPE", DB2Captions.InvocationType);
			FastUtil.RenameCaption(ret, "PROGRESS_LIST_ATTR", DB2Captions.ProgressType);
			FastUtil.RenameCaption(ret, "PROGRESS_LIST_CUR_SEQ_NUM", DB2Captions.CurrentPhase);

			// Row ID is only an internal key, so it is never shown.
			FastUtil.HideColumn(ret, "Row ID");

			return ret;
		}

		/// <summary>
		/// Builds an empty phase table whose column order matches the arguments in
		/// AddProgressDetailV9.
		/// </summary>
		private FastTable GetProgressTable () {

			// progress information FastTable
			FastTable ret = new FastTable();
			
			FastColumn[] progressColumns = {
				new FastColumn("PROGRESS_SEQ_NUM", typeof(object)),
				new FastColumn("PROGRESS_UTILITY_STATE", typeof(object)),
				new FastColumn("PROGRESS_DESCRIPTION", typeof(object)),
				new FastColumn("PROGRESS_START_TIME", typeof(object)),
				new FastColumn("PROGRESS_WORK_METRIC", typeof(object)),
				new FastColumn("PROGRESS_TOTAL_UNITS", typeof(object)),
				new FastColumn("PROGRESS_COMPLETED_UNITS", typeof(object))
			};
			
			ret.Columns.AddRange(progressColumns);

			// update captions
			FastUtil.RenameCaption(ret, "PROGRESS_SEQ_NUM", DB2Captions.Phase);
			FastUtil.RenameCaption(ret, "PROGRESS_UTILITY_STATE", DB2Captions.State);
			FastUtil.RenameCaption(ret, "PROGRESS_DESCRIPTION", DB2Captions.Description);
			FastUtil.RenameCaption(ret, "PROGRESS_START_TIME", DB2Captions.StartTime);
			FastUtil.RenameCaption(ret, "PROGRESS_WORK_METRIC", DB2Captions.Units);
			FastUtil.RenameCaption(ret, "PROGRESS_TOTAL_UNITS", DB2Captions.TotalUnits);
			FastUtil.RenameCaption(ret, "PROGRESS_COMPLETED_UNITS", DB2Captions.CompletedUnits);

			return ret;

		}

		/// <summary>
		/// Clears the grids, memos and progress map, updates the impact label, stores the
		/// connection, and switches the layout by TRL type. V9 shows only the progress grid; V8
		/// shows the command and output tabs and a text memo.
		/// </summary>
		private void ResetDetail(DB2ToadConnection newConnection)
		{
			this.utilityProgress.Clear();
			this.utilitiesGrid.DataSource = null;
			this.progressGrid.DataSource = null;
			this.memoCommand.Text = string.Empty;
			this.memoOutput.Text = string.Empty;
			this.memoUtilityProgress.Text = string.Empty;

			// The limit is queried only when the connection changes, so a refresh on the same
			// connection keeps the label text without querying again.
			if (newConnection == null) {
				this.lblImpactLim.Text = utilImpactLim;
			}
			else if (!ReferenceEquals(newConnection, this.conn)) {
				this.lblImpactLim.Text = utilImpactLim + this.getUtilImpactLim( newConnection );
			}

			this.conn = newConnection;
			this.majorVersion = 0;
			
			if (this.trl != null)
			{
				if (this.trl is LUWDatabase.UtilityDetailTrlV9)
				{
					this.majorVersion = this.conn.Version.Major;
					this.tabCommand.PageVisible = false;
					this.tabOutput.PageVisible = false;
					this.memoUtilityProgress.Visible = false;
					this.progressGrid.Visible = true;
				}
				else if (this.trl is LUWDatabase.UtilityDetailTrlV8)
				{
					this.majorVersion = this.conn.Version.Major;
					this.tabCommand.PageVisible = true;
					this.tabOutput.PageVisible = true;
					// V8 shows the command whose output is being parsed.
					this.memoCommand.Text = ((LUWDatabase.UtilityDetailTrlV8)this.trl).Command;

					// Presentation by Text box
					this.memoUtilityProgress.Visible = true;
					this.progressGrid.Visible = false;
				}
			}
		}
		
		/// <summary>
		/// Looks up the focused row's hidden Row ID in utilityProgress. A FastTable from the V9
		/// path becomes the progress grid's source, and a string from the V8 path goes to the memo.
		/// The memo is cleared otherwise.
		/// </summary>
		private void utilitiesGrid_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			string currText = string.Empty;
			// Guards against an empty or unbound grid and against negative row handles before
			// reading the row.
			if (this.utilitiesGrid.DataSource != null && 
			    this.utilitiesGrid.CurrentView.Columns.Count > 0 && 
			    this.utilitiesGrid.CurrentView.RowCount > 0 && e.FocusedRowHandle >= 0)
			{
				var row = this.utilitiesGrid.GridView.GetRow(e.FocusedRowHandle) as Quest.FastData.FastRow;
				int rowid = (int)row[ "Row ID" ];
				if (rowid >= 0) {
					object progress = this.utilityProgress[ rowid ];
					if (progress is FastTable) {
						this.progressGrid.DataSource = progress;
					}
					else {
						currText = (string)progress;
					}
				}
			}
			this.memoUtilityProgress.Text = currText;
		}

		/// <summary>
		/// Reads the current UTIL_IMPACT_LIM setting for the connection's database, passing the
		/// server's major, minor and build numbers. Any failure yields an empty string, so the
		/// label then shows only the prefix.
		/// </summary>
		private string getUtilImpactLim (DB2ToadConnection newConnection)
		{
			string ret = string.Empty;
			
			if (newConnection != null)
			{
				try
				{
					DatabaseVersion version = newConnection.Version;

					DBParametersCollection configuration = new DBParametersCollection(newConnection.Database,
					                                                                  newConnection.User,
					                                                                  newConnection.Password,
					                                                                  new int[] { version.Major, version.Minor, version.Build },
					                                                                  new string[] { "UTIL_IMPACT_LIM" },
					                                                                  true, -1, -1);
					
					ConfigParameter preferences = configuration[ "UTIL_IMPACT_LIM" ];

					ret = preferences.CurrentValue;
				}
				catch { }
			}

			return ret;
		}
		
		/// <summary>
		/// Setting it moves the anchor the timer measures from, so the next automatic refresh comes
		/// RefreshInterval seconds after this value.
		/// </summary>
		public DateTime RefreshTime {
			set {
				this.refreshTime = value;
			}
			get {
				return refreshTime;
			}
		}

		public int RefreshInterval {
			get {
				return this.refreshInterval;
			}
		}

		/// <summary>
		/// The Refresh toolbar action: finds the control behind the clicked item and rebuilds its
		/// TRL.
		/// </summary>
		public static void Refresh(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			UIActionEntry action = UIActionEntry.GetUIActionEntry(e.Item);
			UtilitiesViewControl control = action.Instance as UtilitiesViewControl;
			if (control != null)
			{
				UtilitiesViewControl.RefreshView(control);
			}
		}

		/// <summary>
		/// Enables the item only if at least one selected row has a real priority; rows showing
		/// notSupported don't count.
		/// </summary>
		public static void CheckSelected(DevExpress.XtraBars.BarItem item)
		{
			bool enabled = false;

			UIActionEntry action = UIActionEntry.GetUIActionEntry(item);
			UtilitiesViewControl control = action.Instance as UtilitiesViewControl;
			if (control != null)
			{
				foreach (int row in control.utilitiesGrid.GridView.GetSelectedRows()) {
					var currRow = control.utilitiesGrid.GridView.GetRow(row) as FastRow;
					if (!currRow["UTILITY_PRIORITY"].ToString().Equals(UtilitiesViewControl.notSupported)) {
						enabled = true;
						break;
					}
				}
			}
			
			// Assigns only on change.
			if (item.Enabled != enabled)
			{
				item.Enabled = enabled;
			}
		}

		/// <summary>
		/// Builds one TRL per selected utility that supports priority, encoding its ID, type,
		/// priority and partition into the path; a blank partition becomes "0". It then opens a
		/// non-modal dialog on the control's connection, and nothing opens if no row qualifies.
		/// </summary>
		public static void SetUtilImpact(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			UIActionEntry action = UIActionEntry.GetUIActionEntry(e.Item);
			UtilitiesViewControl control = action.Instance as UtilitiesViewControl;
			if (control != null)
			{
				TrlCollection trls = new TrlCollection();
				foreach(int row in control.utilitiesGrid.GridView.GetSelectedRows()) {
					var currRow = control.utilitiesGrid.GridView.GetRow(row) as FastRow;
					if (!currRow["UTILITY_PRIORITY"].ToString().Equals(UtilitiesViewControl.notSupported)) {
						string p = currRow["DBPARTITIONNUM"].ToString();
						if (string.IsNullOrEmpty( p )) {
							p = "0";
						}
						trls.Add(new BaseTrl(control.conn.TypeTrlPath +
							"UTILITY/QUEST_SCHEMA_PLACE_HOLDER" +
							"/" + TrlParser.Encode(currRow[ "UTILITY_ID" ].ToString()) +
							"/" + TrlParser.Encode(currRow[ "UTILITY_TYPE" ].ToString()) +
							"/" + TrlParser.Encode(currRow[ "UTILITY_PRIORITY" ].ToString()) +
							"/" + TrlParser.Encode(p),
						    control.conn));
					}
				}
				// Reached with at least one qualifying row.
				if( !(trls.Count <= 0))

				{
					Quest.Toad.DB2.Doe.UtilityControlForm dialog = new UtilityControlForm();
					dialog.Connection = control.conn;
					dialog.TrlList = trls;
					
					dialog.Show();
				}
			}
		}

		/// <summary>
		/// Detaches the current TRL, invalidates its cache when it is cached, and assigns a new TRL
		/// of the same version on the same path and connection. The view then refills at once or on
		/// the new TRL's Updated event.
		/// </summary>
		private static void RefreshView(UtilitiesViewControl control)
		{
			// Make sure this control is not already refreshing
			if (!Monitor.TryEnter(control.refreshSync))
				return;
			try
			{
				if (control.Trl != null)
				{
					ITrl currTrl = control.Trl;
					// Detaching stops the old TRL's Updated events from reaching this control and
					// turns the timer off until new data arrives.
					control.Trl = null;
					
					CachedTrl trl = currTrl as CachedTrl;
					
					if (trl != null)
					{
						// first, invalidate the cache!
						trl.InvalidateCache();
					}
					
					// then repopulate it
					IConnection conn = currTrl.Connection;
					
					// The rebuilt TRL keeps the old one's version, so the same populate path and
					// layout apply.
					if (currTrl is LUWDatabase.UtilityDetailTrlV9)
					{
						control.Trl = new LUWDatabase.UtilityDetailTrlV9(currTrl.Parser.Trl, conn);
					}
					else if (currTrl is LUWDatabase.UtilityDetailTrlV8)
					{
						control.Trl = new LUWDatabase.UtilityDetailTrlV8(currTrl.Parser.Trl, conn);
					}
				}
			}
			finally
			{
				Monitor.Exit(control.refreshSync);
			}
		}

		#region IExtendedSimpleExtensible Members
		
		/// <summary>
		/// No toolbar or bar manager of its own; extensions attach through the grid's popup menu.
		/// </summary>
		public DevExpress.XtraBars.Bar Toolbar {
			get { return null; }
		}

		public DevExpress.XtraBars.PopupMenu PopupMenu {
			get { return this.utilitiesGrid.PopupMenu; }
		}

		public DevExpress.XtraBars.BarManager BarManager {
			get { return null; }
		}
		
		#endregion
		
		#region ISimpleExtensible Members

		public string InvocationPoint
		{
			get
			{
				return "DB2.UTILITIES";
			}
		}

		public string ModuleName
		{
			get
			{
				return "DatabaseBrowser";
			}
		}

		/// <summary>
		/// Always reports one item, matching the single TRL returned below.
		/// </summary>
		public int GetSelCount()
		{
			return 1;
		}

		public ITrl[] GetDataTrls()
		{
			return new ITrl[] { this.trl };
		}

		#endregion

		#region IContextSimpleExtensible Members

		public System.Windows.Forms.Control MainControl
		{
			get
			{
				return this;
			}
		}

		/// <summary>
		/// Copies the current TRL's path with its Extra part removed and creates a fresh TRL on the
		/// same connection.
		/// </summary>
		public ITrl GetContextTrl()
		{
			TrlParser parser = new TrlParser(this.trl);
			parser.Extra = null;
			ITrl ret = TrlScheme.CreateTrl(parser.Trl, this.trl.Connection);
			return ret;
		}

		#endregion

		/// <summary>
		/// Empty text keeps the old interval. Unparsable text makes TryParse store 0, which turns
		/// automatic refresh off.
		/// </summary>
		private void edtRefreshInterval_EditValueChanged(object sender, System.EventArgs e)
		{
			int refreshInterval = this.refreshInterval;
			if (!string.IsNullOrEmpty(this.edtRefreshInterval.Text))
			{
				int.TryParse(this.edtRefreshInterval.Text, out refreshInterval);
			}
			this.refreshInterval = refreshInterval;
			this.refreshTimer.Enabled = (this.trl != null && !this.trl.Processing && this.refreshInterval > 0);
		}

		/// <summary>
		/// Ticks every second. Example: data fetched at second 100 with interval 30 is refreshed at
		/// the first tick at or after second 130. A hidden control stops the timer, and
		/// VisibleChanged restarts it.
		/// </summary>
		private void refreshTimer_Tick(object sender, System.EventArgs e)
		{
			if (Global.IsVisible((Control)this))
			{
				if (this.trl != null && !this.trl.Processing && this.refreshInterval > 0)
				{
					DateTime curTime = DateTime.Now;
					DateTime nextRefresh = this.refreshTime.AddSeconds(((double)this.refreshInterval));
					
					if (DateTime.Compare(curTime, nextRefresh) >= 0)
					{
						UtilitiesViewControl.RefreshView(this);
					}
				}
			}
			else
			{
				this.refreshTimer.Enabled = false;
			}
		}
		
		/// <summary>
		/// Pauses automatic refresh while hidden and resumes it when shown, if there is an idle TRL
		/// and a positive interval.
		/// </summary>
		private void UtilitiesViewControl_VisibleChanged(object sender, System.EventArgs e)
		{
			if (Global.IsVisible((Control)this))
			{
				this.refreshTimer.Enabled = (this.trl != null && !this.trl.Processing && this.refreshInterval > 0);
			}
			else
			{
				this.refreshTimer.Enabled = false;
			}
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
				// Clearing Trl unsubscribes from the TRL's Updated event and stops the timer.
				this.Trl = null;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out the utilities grid and refresh panel above a tabbed progress, command and
		/// output area; resources supply positions and text, and the timer ticks every 1000 ms.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Quest.Toad.DB2.Dov.UtilitiesViewControl));
			this.splitContainerControl = new DevExpress.XtraEditors.SplitContainerControl();
			this.utilitiesGrid = new Quest.Toad.Grid.ToadGridControl();
			this.refreshPanel = new DevExpress.XtraEditors.PanelControl();
			this.edtRefreshInterval = new Quest.Toad.Controls.ToadSpinEdit();
			this.lblImpactLim = new DevExpress.XtraEditors.LabelControl();
			this.lblRefreshInterval = new DevExpress.XtraEditors.LabelControl();
			this.lblRefreshTime = new DevExpress.XtraEditors.LabelControl();
			this.tabControlExtra = new DevExpress.XtraTab.XtraTabControl();
			this.tabProgress = new DevExpress.XtraTab.XtraTabPage();
			this.progressGrid = new Quest.Toad.Grid.ToadGridControl();
			this.memoUtilityProgress = new DevExpress.XtraEditors.MemoEdit();
			this.tabCommand = new DevExpress.XtraTab.XtraTabPage();
			this.memoCommand = new DevExpress.XtraEditors.MemoEdit();
			this.tabOutput = new DevExpress.XtraTab.XtraTabPage();
			this.memoOutput = new DevExpress.XtraEditors.MemoEdit();
			this.refreshTimer = new System.Windows.Forms.Timer(this.components);

			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).BeginInit();
			this.splitContainerControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.refreshPanel)).BeginInit();
			this.refreshPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtRefreshInterval.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tabControlExtra)).BeginInit();
			this.tabControlExtra.SuspendLayout();
			this.tabProgress.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.memoUtilityProgress.Properties)).BeginInit();
			this.tabCommand.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.memoCommand.Properties)).BeginInit();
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
			this.splitContainerControl.Panel1.Controls.Add(this.utilitiesGrid);
			this.splitContainerControl.Panel1.Controls.Add(this.refreshPanel);
			resources.ApplyResources(this.splitContainerControl.Panel1, "splitContainerControl.Panel1");
			this.splitContainerControl.Panel2.Controls.Add(this.tabControlExtra);
			resources.ApplyResources(this.splitContainerControl.Panel2, "splitContainerControl.Panel2");
			this.splitContainerControl.SplitterPosition = 320;

			// 
			// utilitiesGrid
			// 
			this.utilitiesGrid.AllowCardView = false;
			this.utilitiesGrid.AllowCompare = false;
			this.utilitiesGrid.AllowDeleteRow = false;
			this.utilitiesGrid.AllowFilter = Quest.Toad.Grid.SettingOverride.Disable;
			this.utilitiesGrid.AllowFooter = Quest.Toad.Grid.SettingOverride.Disable;
			this.utilitiesGrid.AllowGridView = true;
			this.utilitiesGrid.AllowGroup = Quest.Toad.Grid.SettingOverride.Disable;
			this.utilitiesGrid.AllowInsertRow = false;
			this.utilitiesGrid.AllowOpenAsChart = false;
			this.utilitiesGrid.AllowOpenInPivotGrid = false;
			this.utilitiesGrid.AllowOpenInReportDesigner = true;
			this.utilitiesGrid.AllowOpenInTableBrowser = false;
			this.utilitiesGrid.AllowPreview = false;
			this.utilitiesGrid.AllowSaveToXSD = false;
			this.utilitiesGrid.AllowSort = Quest.Toad.Grid.SettingOverride.Disable;
			resources.ApplyResources(this.utilitiesGrid, "utilitiesGrid");
			this.utilitiesGrid.AutoBestFit = Quest.Toad.Grid.SettingOverride.Enable;
			this.utilitiesGrid.AutoPopulateColumns = false;
			this.utilitiesGrid.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
			this.utilitiesGrid.ColumnAutoWidth = false;
			this.utilitiesGrid.ColumnHints = false;
			this.utilitiesGrid.CommitButtonBatchPanel = Quest.Toad.Grid.SettingOverride.Enable;
			this.utilitiesGrid.Connection = null;
			this.utilitiesGrid.DataSource = null;
			this.utilitiesGrid.DisposeOldSource = false;
			this.utilitiesGrid.Editable = false;
			this.utilitiesGrid.ForceReadAll = false;
			this.utilitiesGrid.ForceSingleClickEditing = false;
			this.helpTopicProvider.SetHelpFile(this.utilitiesGrid, "");
			this.helpTopicProvider.SetHelpTopic(this.utilitiesGrid, "");
			this.utilitiesGrid.Name = "utilitiesGrid";
			this.utilitiesGrid.ShowBatchPanel = Quest.Toad.Grid.SettingOverride.Enable;
			this.utilitiesGrid.ShowContextMenu = true;
			this.utilitiesGrid.ShowLineNumbers = false;
			this.utilitiesGrid.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.Enable;
			this.utilitiesGrid.ShowNavigatorPanelEditButtons = true;
			this.utilitiesGrid.ShowNotNullIndicator = false;
			this.utilitiesGrid.ShowPreview = false;
			this.utilitiesGrid.ShowRowState = false;
			this.utilitiesGrid.UseEmbeddedNavigator = false;

			// 
			// refreshPanel
			// 
			resources.ApplyResources(this.refreshPanel, "refreshPanel");
			this.refreshPanel.Controls.Add(this.edtRefreshInterval);
			this.refreshPanel.Controls.Add(this.lblImpactLim);
			this.refreshPanel.Controls.Add(this.lblRefreshInterval);
			this.refreshPanel.Controls.Add(this.lblRefreshTime);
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
			// lblImpactLim
			// 
			resources.ApplyResources(this.lblImpactLim, "lblImpactLim");
			this.helpTopicProvider.SetHelpFile(this.lblImpactLim, "");
			this.helpTopicProvider.SetHelpTopic(this.lblImpactLim, "");
			this.lblImpactLim.Name = "lblImpactLim";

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
			// tabControlExtra
			// 
			resources.ApplyResources(this.tabControlExtra, "tabControlExtra");
			this.helpTopicProvider.SetHelpFile(this.tabControlExtra, "");
			this.helpTopicProvider.SetHelpTopic(this.tabControlExtra, "");
			this.tabControlExtra.Name = "tabControlExtra";
			this.tabControlExtra.SelectedTabPage = this.tabProgress;
			this.tabControlExtra.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
				this.tabProgress,
				this.tabCommand,
				this.tabOutput});

			// 
			// tabProgress
			// 
			resources.ApplyResources(this.tabProgress, "tabProgress");
			this.tabProgress.Controls.Add(this.progressGrid);
			this.tabProgress.Controls.Add(this.memoUtilityProgress);
			this.helpTopicProvider.SetHelpFile(this.tabProgress, "");
			this.helpTopicProvider.SetHelpTopic(this.tabProgress, "");
			this.tabProgress.Name = "tabProgress";

			// 
			// progressGrid
			// 
			this.progressGrid.AllowCardView = false;
			this.progressGrid.AllowCompare = false;
			this.progressGrid.AllowDeleteRow = false;
			this.progressGrid.AllowFilter = Quest.Toad.Grid.SettingOverride.Disable;
			this.progressGrid.AllowFooter = Quest.Toad.Grid.SettingOverride.Disable;
			this.progressGrid.AllowGridView = true;
			this.progressGrid.AllowGroup = Quest.Toad.Grid.SettingOverride.Enable;
			this.progressGrid.AllowInsertRow = false;
			this.progressGrid.AllowOpenAsChart = false;
			this.progressGrid.AllowOpenInPivotGrid = false;
			this.progressGrid.AllowOpenInReportDesigner = true;
			this.progressGrid.AllowOpenInTableBrowser = false;
			this.progressGrid.AllowPreview = false;
			this.progressGrid.AllowSaveToXSD = false;
			this.progressGrid.AllowSort = Quest.Toad.Grid.SettingOverride.Disable;
			resources.ApplyResources(this.progressGrid, "progressGrid");
			this.progressGrid.AutoBestFit = Quest.Toad.Grid.SettingOverride.Enable;
			this.progressGrid.AutoPopulateColumns = false;
			this.progressGrid.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
			this.progressGrid.ColumnAutoWidth = false;
			this.progressGrid.ColumnHints = false;
			this.progressGrid.CommitButtonBatchPanel = Quest.Toad.Grid.SettingOverride.Enable;
			this.progressGrid.Connection = null;
			this.progressGrid.DataSource = null;
			this.progressGrid.DisposeOldSource = false;
			this.progressGrid.Editable = false;
			this.progressGrid.ForceReadAll = false;
			this.progressGrid.ForceSingleClickEditing = false;
			this.helpTopicProvider.SetHelpFile(this.progressGrid, "");
			this.helpTopicProvider.SetHelpTopic(this.progressGrid, "");
			this.progressGrid.Name = "progressGrid";
			this.progressGrid.ShowBatchPanel = Quest.Toad.Grid.SettingOverride.Enable;
			this.progressGrid.ShowContextMenu = true;
			this.progressGrid.ShowLineNumbers = false;
			this.progressGrid.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.Enable;
			this.progressGrid.ShowNavigatorPanelEditButtons = true;
			this.progressGrid.ShowNotNullIndicator = false;
			this.progressGrid.ShowPreview = false;
			this.progressGrid.ShowRowState = false;
			this.progressGrid.UseEmbeddedNavigator = false;

			// 
			// memoUtilityProgress
			// 
			resources.ApplyResources(this.memoUtilityProgress, "memoUtilityProgress");
			this.helpTopicProvider.SetHelpFile(this.memoUtilityProgress, "");
			this.helpTopicProvider.SetHelpTopic(this.memoUtilityProgress, "");
			this.memoUtilityProgress.Name = "memoUtilityProgress";
			this.memoUtilityProgress.Properties.ReadOnly = true;
			
			// 
			// tabCommand
			// 
			this.tabCommand.Controls.Add(this.memoCommand);
			this.helpTopicProvider.SetHelpFile(this.tabCommand, "");
			this.helpTopicProvider.SetHelpTopic(this.tabCommand, "");
			resources.ApplyResources(this.tabCommand, "tabCommand");
			this.tabCommand.Name = "tabCommand";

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
			this.refreshTimer.Tick += new System.EventHandler(this.refreshTimer_Tick);

			// 
			// UtilitiesViewControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
			this.Controls.Add(this.splitContainerControl);
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "UtilitiesViewControl";
			resources.ApplyResources(this, "$this");
			this.VisibleChanged += new System.EventHandler(this.UtilitiesViewControl_VisibleChanged);

			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).EndInit();
			this.splitContainerControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.refreshPanel)).EndInit();
			this.refreshPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.edtRefreshInterval.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tabControlExtra)).EndInit();
			this.tabControlExtra.ResumeLayout(false);
			this.tabProgress.ResumeLayout(false);
			this.tabProgress.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.memoUtilityProgress.Properties)).EndInit();
			this.tabCommand.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.memoCommand.Properties)).EndInit();
			this.tabOutput.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.memoOutput.Properties)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
