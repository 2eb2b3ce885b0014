/*
 * Fills four tabs of a monitoring document (connected users, table page usage, table locks and
 * deadlocks) from queries on the document's connection. ExecuteMonitoring runs the four update
 * methods in a fixed order; each one runs its query, hides or renames columns in the returned
 * FastTable and binds it to that tab's grid. When a query raises SAException, three tabs get an
 * error mask and a flag that stops all further queries for them. The page usage tab instead swaps
 * its grid for a red label and tries again on every pass. The statistics slider handlers disable
 * monitoring while the slider is open.
 */
using System;
using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraTab;

using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Gui;
using Quest.Toad.SAP.Controls;
using Quest.Toad.SAP.Doe.Base.Controls;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Util;

using iAnywhere.Data.SQLAnywhere;

namespace Quest.Toad.SAP.SessionBrowser
{
    public partial class IQSessionBrowserDocument : SybaseMonitoringDocument
	{
		public IQSessionBrowserDocument()
		{
			InitializeComponent();

			Caption = Global.GetString("IQ Session Browser");
			MonitoringEnabled = true;

			// Starts on the Connected Users tab, the first page added to the tab control.
			this.xtraTabControl1.SelectedTabPageIndex = 0;
		}

		/// <summary>
		/// Each flag is set only in its update method's catch block and nothing here clears it, so
		/// a failed tab stays masked and unqueried for the life of this document.
		/// </summary>
		private bool deadLockErrorOccur = false;
		private bool tableLockErrorOccur = false;
		private bool connectedUserErrorOccur = false;

		#region private event handlers
		private void _sliderChangeStatistics_Opened(object sender, System.EventArgs e)
		{
			this.DisableMonitoring();
		}

		private void _sliderChangeStatistics_Closed(object sender, System.EventArgs e)
		{
			// Monitoring is resumed before the statistics are saved.
			this.EnableMonitoring();

			StatisticDataCalculatorManager.Instance.Save();
		}
		#endregion

		#region private methods
		/// <summary>
		/// The mask is not stored here; it only receives the tab as its parent control and the
		/// message to show.
		/// </summary>
		private void HandleException(System.Windows.Forms.Control parentControl, string errorMessage)
		{
			IQSessionBrowserErrorMaskControl maskControl = new IQSessionBrowserErrorMaskControl(parentControl);
			maskControl.CustomErrorMessage = errorMessage;
		}

		private void UpdateConnectedUsers()
		{
			try
			{
				// Checked before anything else, so once this tab has failed no further query
				// reaches the database.
				if (connectedUserErrorOccur) { return; }
				if (Global.InDesignMode) { return; }

				if (this.Connection == null) return;

				// The query takes Connection.LastSchema as its only parameter; the check above
				// skips this tab while no connection is assigned.
				FastTable connectedUsers = this.ExecuteQueryOnConnection(GlobalSql.SqlListConnectedUsers, new object[] { Connection.LastSchema }, null);
				// Captions are set before binding, so the grid shows the friendly names as soon as
				// it gets the table.
				RenameConnectedUsersColumn(connectedUsers);
				this.sqlFetchGridControl_connectedUsers.DataSource = connectedUsers;
			}
			catch (iAnywhere.Data.SQLAnywhere.SAException ex)
			{
				string errMessage = ex.Message;
				// A message without "terminated" (any case) is reported as a permission problem
				// for the connected user name. A message such as "Connection was terminated"
				// becomes "Error[Connection was terminated]".
				if (errMessage.IndexOf("terminated", StringComparison.CurrentCultureIgnoreCase) < 0)
				{
					errMessage = String.Format("No getting enough permission for [{0}] monitoring.", this.Connection.ConnectOptions.UserName);
				}
				else
				{
					errMessage = String.Format("Error[{0}]", errMessage);
				}

				this.HandleException(this.xtraTabPage_connectedUsers, errMessage);
				// Set after the mask is shown, so any later monitoring pass returns early and
				// never adds a second mask.
				connectedUserErrorOccur = true;
			}
		}

		/// <summary>
		/// Has no error flag, so a failure here is retried on every monitoring pass.
		/// </summary>
		private void UpdateTablePageUsage()
		{
			try
			{
				if (Global.InDesignMode) { return; }
				
				IConnection conn = null;
				if (conn == null) conn = this.Connection;
				if (conn == null) return;

				FastTable tablePageUsage = this.ExecuteQueryOnConnection(GlobalSql.SqlTablePageUsage);
				RenameTablePageUsageColumn(tablePageUsage);
				this.sqlFetchGridControl_tablePageUsage.DataSource = tablePageUsage;

				// A success after an earlier failure re-enables the grid and hides the label,
				// restoring the normal view.
				if (!this.sqlFetchGridControl_tablePageUsage.Enabled)
				{
					this.sqlFetchGridControl_tablePageUsage.Enabled = true;
				}

				if (labelTablePageUsageError.Visible)
				{
					labelTablePageUsageError.Visible = false;
				}
			}
			catch (iAnywhere.Data.SQLAnywhere.SAException)
			{
				// The exception text is discarded; the label's fixed message is shown instead, and
				// the grid keeps whatever data it last had, disabled.
				if (this.sqlFetchGridControl_tablePageUsage.Enabled)
				{
					this.sqlFetchGridControl_tablePageUsage.Enabled = false;
				}

				if (!labelTablePageUsageError.Visible)
				{
					labelTablePageUsageError.Visible = true;
				}
			}
		}

		private void UpdateTableLocks()
		{
			try
			{
				if (tableLockErrorOccur) { return; }
				if (Global.InDesignMode) { return; }

				IConnection conn = null;
				if (conn == null) conn = this.Connection;
				if (conn == null) return;

				// Runs without parameters, unlike the connected users query.
				FastTable tableLocks = this.ExecuteQueryOnConnection(GlobalSql.SqlListTableLocks);
				RenameTableLocksColumn(tableLocks);
				this.sqlFetchGridControl_tableLocks.DataSource = tableLocks;
			}
			catch (iAnywhere.Data.SQLAnywhere.SAException ex)
			{
				string errMessage = ex.Message;
				// Same classification as in UpdateConnectedUsers, but the mask is placed on the
				// Table Locks tab.
				if (errMessage.IndexOf("terminated", StringComparison.CurrentCultureIgnoreCase) < 0)
				{
					errMessage = String.Format("No getting enough permission for [{0}] monitoring.", this.Connection.ConnectOptions.UserName);
				}
				else
				{
					errMessage = String.Format("Error[{0}]", errMessage);
				}

				this.HandleException(this.xtraTabPage_tableLocks, errMessage);
				tableLockErrorOccur = true;
			}
		}

		private void UpdateDeadlocks()
		{
			try
			{
				if (deadLockErrorOccur) { return; }
				if (Global.InDesignMode) { return; }
				
				IConnection conn = null;
				if (conn == null) conn = this.Connection;
				if (conn == null) return;

				FastTable deadLocks = this.ExecuteQueryOnConnection(GlobalSql.SqlListDeadLocks);
				RenameDeadLocksColumn(deadLocks);
				this.sqlFetchGridControl_deadLocks.DataSource = deadLocks;
			}
			catch (iAnywhere.Data.SQLAnywhere.SAException ex)
			{
				string errMessage = ex.Message;
				// Same classification again, with the mask placed on the Deadlocks tab.
				if (errMessage.IndexOf("terminated", StringComparison.CurrentCultureIgnoreCase) < 0)
				{
					errMessage = String.Format("No getting enough permission for [{0}] monitoring.", this.Connection.ConnectOptions.UserName);
				}
				else
				{
					errMessage = String.Format("Error[{0}]", errMessage);
				}

				this.HandleException(this.xtraTabPage_deadLocks, errMessage);
				deadLockErrorOccur = true;
			}
		}

		/// <summary>
		/// Maps raw result column names to captions; for example, creator is shown as Owner.
		/// </summary>
		private void RenameTableLocksColumn(FastTable ft)
		{
			FastUtil.RenameCaption(ft, "conn_name", "Connection Name");
			FastUtil.RenameCaption(ft, "conn_id", "Connection ID");
			FastUtil.RenameCaption(ft, "user_id", "User");
			FastUtil.RenameCaption(ft, "table_type", "Table Type");
			FastUtil.RenameCaption(ft, "table_name", "Table");
			FastUtil.RenameCaption(ft, "creator", "Owner");
			FastUtil.RenameCaption(ft, "index_id", "Index ID");
			FastUtil.RenameCaption(ft, "lock_class", "Lock Class");
			FastUtil.RenameCaption(ft, "lock_duration", "Lock Duration");
			FastUtil.RenameCaption(ft, "lock_type", "Lock Type");
			FastUtil.RenameCaption(ft, "row_identifier", "Row ID");
		}

		private void RenameDeadLocksColumn(FastTable ft)
		{
			FastUtil.RenameCaption(ft, "snapshotId", "Snapshot ID");
			FastUtil.RenameCaption(ft, "snapshotAt", "Snapshot At");
			FastUtil.RenameCaption(ft, "waiter", "Waiter");
			FastUtil.RenameCaption(ft, "who", "Who");
			FastUtil.RenameCaption(ft, "what", "What");
			FastUtil.RenameCaption(ft, "object_id", "Object ID");
			FastUtil.RenameCaption(ft, "record_id", "Record ID");
			FastUtil.RenameCaption(ft, "owner", "Owner");
			FastUtil.RenameCaption(ft, "is_victim", "IS Victim");
			FastUtil.RenameCaption(ft, "rollback_operation_count", "Rollback Operation Count");
			FastUtil.RenameCaption(ft, "table_name", "Table Name");
			FastUtil.RenameCaption(ft, "user_name", "User Name");
		}

		private void RenameTablePageUsageColumn(FastTable ft)
		{
			// These identifier columns stay in the table but are hidden from the grid.
			FastUtil.HideColumn(ft, "table_id");
			FastUtil.HideColumn(ft, "creator");
			FastUtil.HideColumn(ft, "object_id");
			FastUtil.RenameCaption(ft, "table_name", "Name");
			FastUtil.RenameCaption(ft, "user_name", "Owner");
			FastUtil.RenameCaption(ft, "table_type", "Type");
			FastUtil.RenameCaption(ft, "TablePages", "#T Pgs");
			FastUtil.RenameCaption(ft, "PctUsedT", "%T Used");
			FastUtil.RenameCaption(ft, "IndexPages", "#I Pgs");
			FastUtil.RenameCaption(ft, "PctUsedI", "%I Used");
			FastUtil.RenameCaption(ft, "PctOfFile", "%File");
		}

		private void RenameConnectedUsersColumn(FastTable ft)
		{
			// The dbid and database columns are hidden, and the remaining columns get readable
			// captions.
			FastUtil.HideColumn(ft, "dbid");
			FastUtil.HideColumn(ft, "database");
			FastUtil.RenameCaption(ft, "connection_id", "Connection ID");
			FastUtil.RenameCaption(ft, "user", "User");
			FastUtil.RenameCaption(ft, "connection_name", "Connection Name");
			FastUtil.RenameCaption(ft, "commit_link", "Commit Link");
			FastUtil.RenameCaption(ft, "last_request_type", "Last Request Type");
			FastUtil.RenameCaption(ft, "last_request_time", "Last Request Time");
		}

		#endregion
		/// <summary>
		/// Each update catches only SAException. Any other exception escapes from here and skips
		/// the updates that come after it in this pass.
		/// </summary>
		public override void ExecuteMonitoring()
		{
			this.UpdateConnectedUsers();
			this.UpdateTablePageUsage();
			this.UpdateTableLocks();
			this.UpdateDeadlocks();
		}
    }
}
