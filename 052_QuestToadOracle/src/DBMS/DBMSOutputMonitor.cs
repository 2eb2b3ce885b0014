/*
 * Polls Oracle DBMS_OUTPUT buffers on a timer and forwards each retrieved line to the notification
 * output. A single lazily created monitor tracks one Oracle connection, guarded by the
 * connectionChanging lock, and on each tick reads from that connection's main session and then
 * every other open session. Connection events from NotificationManager swap or clear the tracked
 * connection; with the Locking setting on, the current one is kept and the newcomer waits in
 * lastConnection until RefreshLocked. When the global output setting is on, dbms_output.enable
 * runs on each open session with the configured buffer size; otherwise dbms_output.disable runs.
 * DBMSOutputSettings holds the interval, buffer, timer and locking values.
 */
using Quest.Toad.ScriptResults;
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Timers;

using Devart.Data.Oracle;

using Quest.Toad.Processing;
using Quest.Toad.Gui.Dialogs;
using Quest.Toad.Notification;
using Quest.Toad.Settings;
using Quest.Toad.Util;
using Quest.Toad.Db;
using Quest.Toad.Oracle.Proxy;

namespace Quest.Toad.Oracle.DBMS
{
	/// <summary>
	/// Monitors and delivers messages from an Oracle database.
	/// </summary>
	public sealed class DBMSOutputMonitor : Quest.Toad.Notification.IConnectionEventSink, Quest.Toad.Notification.IADOConnectionEventSink, IDisposable
	{
		/// <summary>
		/// Created on the first read of Instance or the first call to Init, whichever comes first.
		/// </summary>
		private static DBMSOutputMonitor instance;

		/// <summary>
		/// Gets the MonitorOutput ALL singleton.
		/// </summary>
		internal static DBMSOutputMonitor Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new DBMSOutputMonitor();
				}
				return instance;
			}
		}

		/// <summary>
		/// Load the settings
		/// </summary>
		public static void Init()
		{
			if (instance == null)
			{
				instance = new DBMSOutputMonitor();
			}
		}

		/// <summary>
		/// Gets the connection associated with this monitor.
		/// </summary>
		public IConnection Connection
		{
			get
			{
				lock (connectionChanging)
				{
					return connection;
				}
			}
		}

		#region Members

		#region Constants

		private string CAPTION = Global.GetString("DBMS Output");
		private string BUFFER = Global.GetString("Buffer");

		private string BUFFER_EMPTY_OR_NULL = Global.GetString("Value cannot be empty or null.");
		private string VALUE_NAN_FMT0 = Global.GetString("Value {0} is not a valid number.");
		private string VALUE_OUT_OF_RANGE_FMT0 = Global.GetString("Value {0} is out of range.  Please enter a number from 2000 to 1000000.");

		/// <summary>
		/// Batch size for one get_lines call: it is both the array length of :lines and the
		/// requested :numlines, and a batch that comes back full means more lines may be waiting.
		/// </summary>
		private static decimal LINE_MAX = 100m;

        #endregion

        #region Fields

        private System.Timers.Timer timer;
		private Quest.Toad.Db.Connection connection;
		private Quest.Toad.Db.Connection lastConnection;
		/// <summary>
		/// Guards connection and lastConnection; UpdateConnection also passes it to Lock.Acquire,
		/// and Dispose sets it to null.
		/// </summary>
		private object connectionChanging = new object();
		private DBMSOutputSettings settings = DBMSOutputSettings.Instance;
		private bool verbose;

		#endregion

		#endregion

		#region Constructors

		public DBMSOutputMonitor()
		{
			// Verbose mode reports the line count of every get_lines call as an extra output
			// message.
			verbose = Quest.Toad.Util.Global.CommandLineArguments["dbmsverbose"] == "1";

			NotificationManager.AddSubscriber(this);

			// Interval is in seconds, so the default 5.0 gives 5000 ms; the timer is only switched
			// on later by RefreshTimer.
			timer = new System.Timers.Timer(settings.Interval * 1000.0);
			timer.Elapsed += new System.Timers.ElapsedEventHandler(timer_Elapsed);

			// Adopts the current global connection only if it is Oracle; otherwise nothing is
			// tracked until a connection event arrives.
			if (Quest.Toad.Util.Global.CurrentConnection != null && Quest.Toad.Util.Global.CurrentConnection.Type == "Oracle")
			{
				connection = Global.CurrentConnection;
			}
			ScriptOutputControl.OutputConnectionChanged += new EventHandler(OutputControl_OutputConnectionChanged);

			UpdateEnabled();
		}

		#endregion

		#region Event Handlers

		private void OutputControl_OutputConnectionChanged(object sender, EventArgs e)
		{
			UpdateEnabled();
		}

		private void timer_Elapsed(object sender, ElapsedEventArgs e)
		{
			PollAllConnections();
		}

		#endregion

		#region Methods

		/// <summary>
		/// The timer is stopped so ticks cannot overlap a slow poll. The finally block restarts it
		/// only if TimerActive is still set, which poll errors clear, and raises RefreshAction even
		/// when no connection is tracked.
		/// </summary>
		private void PollAllConnections()
		{
			timer.Stop();
			try
			{
				IConnection conn;

				lock (connectionChanging)
				{
					if (connection == null)
					{
						return;
					}
					conn = connection;
				}

				PollConnection((Connection)conn);
			}
			finally
			{
				if (settings.TimerActive)
				{
					timer.Start();
				}

				if (RefreshAction != null)
				{
					RefreshAction(this, null);
				}
			}
		}

		private void PollConnection(Connection connection)
		{
			// Each session gets at most 1000 ms to acquire its lock; with a 5000 ms interval and
			// 10 sessions the wait is 500 ms, and with zero sessions the double division gives
			// infinity, so the cap of 1000 applies.
			IDbConnection[] conns = connection.GetOpenConnections();
			// calculate the wait time less than the interval
			int WaitTimeout = (int)Math.Min(1000, timer.Interval / conns.Length);

			// The main session is polled first, and the loop skips it by reference so its lines
			// are not read twice.
			IOraConnection mainConn = (IOraConnection)connection.Db();

			PollDbConnection(mainConn, WaitTimeout);

			foreach (IOraConnection oraConn in conns.Cast<IOraConnection>())
			{
				//Don't duplicate messages
				if (!ReferenceEquals(mainConn, oraConn))
				{
					PollDbConnection(oraConn, WaitTimeout);
				}
			}

		}

		/// <summary>
		/// Reads all pending output of one session. A session that is busy beyond waitMilliseconds
		/// or is not open is skipped without error, and its lines stay on the server until a later
		/// poll.
		/// </summary>
		internal void PollDbConnection(IOraConnection conn, int waitMilliseconds)
		{
			if (conn == null || connection == null)
			{
				return;
			}

			bool lockAcquired = Lock.Acquire(conn, waitMilliseconds);
			if (!lockAcquired)
			{
				return;
			}

			try
			{
				try
				{
					if (!conn.State.HasFlag(System.Data.ConnectionState.Open))
					{
						return;
					}

					using (IOraDbCommand cmd = (IOraDbCommand)conn.CreateCommand())
					{
						string SID = conn.Name;

						cmd.ParameterCheck = false;
						// The session name trails the block as an SQL comment and is not part of
						// the call.
						cmd.CommandText = "begin dbms_output.get_lines(lines => :lines, numlines => :numlines); end;  -- " + SID;

						// Element size of the lines array: 255 when the tracked connection's major
						// version is 9 or lower, Int32.MaxValue above that.
						int line_max = 255;
						if (connection.Version.Major > 9)
						{
							line_max = 2147483647;
						}

						//line varchar2; array_length
						IOraDataParameter lines = OraFactory.CreateParameter(conn.IsProxy);
						lines.ParameterName = connection.ParameterName(":lines");
						lines.OracleDbType = OracleDbType.VarChar;
						lines.Size = line_max;
						lines.Direction = System.Data.ParameterDirection.Output;
						lines.IsNullable = true;
						lines.Precision = 0;
						lines.Scale = 0;
						lines.SourceColumn = null;
						lines.SourceVersion = System.Data.DataRowVersion.Current;
						lines.Value = string.Empty;
						// An array length of 100 turns :lines into an array bind with 100 slots.
						lines.ArrayLength = decimal.ToInt32(LINE_MAX);

						//numlines number;
						IOraDataParameter numlines = OraFactory.CreateParameter(conn.IsProxy);
						numlines.ParameterName = connection.ParameterName(":numlines");
						numlines.OracleDbType = OracleDbType.Number;
						numlines.Size = 0;
						// Input is the number of lines wanted (100); on return it holds how many
						// were actually fetched.
						numlines.Direction = System.Data.ParameterDirection.InputOutput;
						numlines.IsNullable = false;
						numlines.Precision = 0;
						numlines.Scale = 0;
						numlines.SourceColumn = null;
						numlines.SourceVersion = System.Data.DataRowVersion.Current;
						numlines.Value = LINE_MAX;

						cmd.Parameters.Add(lines);
						cmd.Parameters.Add(numlines);

						bool fullArray;
						do
						{
							// A call is repeated while the previous batch came back full.
							cmd.ExecuteNonQuery();  // invoke dbms_output.get_lines procedure

							if (numlines.Value == null)
							{
								break;
							}

							int linesRead = decimal.ToInt32((decimal)numlines.Value);
							if (verbose)
							{
								SendMessage(string.Format("SID:{0}, Lines:{1}", SID, linesRead), conn);
							}

							if (linesRead == 0)
							{
								break;
							}
							// With 250 pending lines, the batches return 100, 100 and 50, and the
							// loop stops after 50. With exactly 100 pending, the second call
							// returns 0 and the loop breaks.
							fullArray = (linesRead == decimal.ToInt32(LINE_MAX));

							if (linesRead > 0)
							{
								object linesValue = lines.Value;
								var lineArray = linesValue as string[];
								if (lineArray != null)
								{
									foreach (string line in lineArray)
									{
										SendMessage(line, conn);
										// Only the first linesRead entries are sent, because the
										// bound array has 100 slots and a short batch fills fewer.
										if (--linesRead == 0)
										{
											break;
										}
									}
								}
							}
						} while (fullArray);
					}
				}
				catch (TargetInvocationException iex)
				{
					// Rethrows the inner OracleException so the outer handlers report its message
					// rather than the wrapper's.
					OracleException innerEx = iex.InnerException as OracleException;
					if (innerEx != null)
					{
						throw innerEx;
					}
					throw;
				}
			}
			catch (InvalidOperationException ex)
			{
				// Clearing TimerActive stops polling after this tick, because PollAllConnections
				// restarts the timer only while the flag is set.
				settings.TimerActive = false;
				NotificationManager.SendOutput(
					this,
					SystemIcons.Error.ToBitmap(),
					new OutputEventArgs.OutputCategory(CAPTION, connection, conn),
					ex.Message, null, null, null);
			}
			catch (Exception e)
			{
				settings.TimerActive = false;
				NotificationManager.SendOutput(
					this,
					SystemIcons.Error.ToBitmap(),
					new OutputEventArgs.OutputCategory(CAPTION, connection, conn),
					e.Message, null, null, null);
				// Non-Oracle exceptions also reach NotificationManager.Exception; Oracle errors
				// appear only as output messages.
				HandleException(e);
			}
			finally
			{
				// This also runs on the early return for a closed session, so the lock is always
				// released.
				Lock.Release(conn);
			}
		}

		/// <summary>
		/// The category carries the tracked connection and the specific session, so output can be
		/// told apart per session.
		/// </summary>
		private void SendMessage(string message, IDbConnection dbConnection)
		{
			NotificationManager.SendOutput(
				this,
				null,
				new OutputEventArgs.OutputCategory(CAPTION, connection, dbConnection),
				message, null, null, null);
		}

		/// <summary>
		/// Sets TimerActive but does not touch the timer itself; RefreshTimer applies the flag.
		/// </summary>
		private void UpdateEnabled()
		{
			if (Global.Settings.OutputShowConnection)
			{
				Enable();
				settings.TimerActive = true;
			}
			else
			{
				Disable();
				settings.TimerActive = false;
			}
		}

		/// <summary>
		/// Takes a snapshot of the open sessions under the lock, then issues the enable calls
		/// outside it.
		/// </summary>
		private void Enable()
		{
		    IDbConnection[] conns = null;
			lock (connectionChanging)
			{
				if (connection == null)
				{
					return;
				}
				conns = connection.GetOpenConnections();
			}

			foreach (IDbConnection conn in conns)
			{
				if (conn != null)
				{
					EnableDbConnection(conn);
				}
			}
		}

		/// <summary>
		/// Uses a zero wait, so a session that is busy at that moment stays unenabled until the
		/// next Enable call. The buffer size comes from settings, 20000 by default.
		/// </summary>
		internal void EnableDbConnection(IDbConnection conn)
		{
			bool lockAcquired = Lock.Acquire(conn, 0);
			if (!lockAcquired)
			{
				return;
			}
			try
			{
				var oraConn = conn.ToOraConnection(false);
				IOraDataParameter buffer = OraFactory.CreateParameter(oraConn.IsProxy);
				buffer.ParameterName = connection.ParameterName(":buffer_size");
				buffer.Direction = System.Data.ParameterDirection.Input;
				buffer.OracleDbType = OracleDbType.Number;
				buffer.Value = settings.Buffer;

				connection.Execute(conn, "begin dbms_output.enable(buffer_size => :buffer_size); end;  -- " + oraConn.Name, buffer);
			}
			finally
			{
				Lock.Release(conn);
			}
		}

		/// <summary>
		/// Mirrors Enable: busy sessions are skipped, and the Oracle conversion is used only for
		/// the name in the SQL comment.
		/// </summary>
		private void Disable()
		{
			IDbConnection[] conns = null;
			lock (connectionChanging)
			{
				if (connection == null)
				{
					return;
				}
				conns = connection.GetOpenConnections();
			}
			foreach (IDbConnection conn in conns)
			{
				if (conn != null)
				{
					bool lockAcquired = Lock.Acquire(conn, 0);
					if (lockAcquired)
					{
						try
						{
							IOraConnection oraConn = conn.ToOraConnection(false);
							using (System.Data.IDbCommand cmd = conn.CreateCommand())
							{
								cmd.CommandText = "begin dbms_output.disable; end;   -- " + oraConn.Name;
								cmd.ExecuteNonQuery();
							}
						}
						finally
						{
							Quest.Toad.Processing.Lock.Release(conn);
						}
					}
				}
			}
		}

		/// <summary>
		/// The new size takes effect on the server only when output is shown, by re-running enable
		/// on every open session.
		/// </summary>
		private void UpdateBuffer(int value)
		{
			settings.Buffer = value;
			if (Global.Settings.OutputShowConnection)
			{
				Enable();
			}
		}

		/// <summary>
		/// A null ErrorText means the input is valid. For example, "" gives the empty message,
		/// "abc" the not-a-number message, and "1999" the range message; 2000 and 1000000 are both
		/// accepted.
		/// </summary>
		private void BufferInputValidateHandler(object sender, LineInputValidateArgs e)
		{
			e.ErrorText = null;
			if (string.IsNullOrEmpty(e.Text))
			{
				e.ErrorText = BUFFER_EMPTY_OR_NULL;
				return;
			}

			int value;
			if (!Int32.TryParse(e.Text, out value))
			{
				e.ErrorText = string.Format(VALUE_NAN_FMT0, e.Text);
				return;
			}
			if (value < 2000 || value > 1000000)
			{
				e.ErrorText = string.Format(VALUE_OUT_OF_RANGE_FMT0, e.Text);
			}
		}

		/// <summary>
		/// Only non-Oracle exceptions are escalated; Oracle errors were already shown as output.
		/// </summary>
		private void HandleException(Exception e)
		{
			OracleException ex = e as OracleException;
			if (ex == null)
			{
				NotificationManager.Exception(connection, e);
			}
		}

		#endregion

		#region Refresh API

		/// <summary>
		/// Invoked when one of the configurable attributes of this monitor has been refreshed.
		/// </summary>
		public event EventHandler RefreshAction;

		/// <summary>
		/// Refresh the connection state.
		/// </summary>
		/// <param name="newConnection">The connection to monitor.</param>
		public void UpdateConnection(IConnection newConnection)
		{
			// If an Oracle connection is tracked and the new one differs or is null, the tracked
			// one is dropped unless Locking is on. In that case it is kept, and the new one (even
			// null) goes to lastConnection. For example, with Locking on, tracked A and new B, A
			// stays and B waits for RefreshLocked.
			if (connection != null && connection.Provider.Type == "Oracle")
			{
				if (newConnection == null || connection.UniqueID != newConnection.UniqueID)
				{
					if (!settings.Locking) //not locked, release the connection
					{
						Quest.Toad.Processing.Lock.Acquire(connectionChanging);
						connection = null;
						Quest.Toad.Processing.Lock.Release(connectionChanging);
					}
					else	//locked, save it
					{
						lastConnection = (Quest.Toad.Db.Connection)newConnection;
					}
				}
			}
			// Adopts the new connection only when nothing is tracked, so with Locking on the
			// stashed one is not taken here.
			if (connection == null && newConnection != null && newConnection.Provider.Type == "Oracle")
			{
				lock (connectionChanging)
				{
					connection = (Quest.Toad.Db.Connection)newConnection;
				}
			}

			if (Global.Settings.OutputShowConnection)
			{
				Enable();
			}

			// RefreshTimer switches the timer off when the update left no connection tracked.
			RefreshTimer(this);
		}

		/// <summary>
		/// Refresh the enabled state.
		/// </summary>
		/// <param name="sender">Object that requested the refresh.</param>
		public void RefreshEnabledFlag(object sender)
		{
			// RefreshAction fires twice here, once inside RefreshTimer and once below.
			UpdateEnabled();
			RefreshTimer(sender);

			if (RefreshAction != null)
			{
				RefreshAction(sender, null);
			}
		}

		/// <summary>
		/// Refresh the timer enabled state.
		/// </summary>
		/// <param name="sender">Object that requested the refresh.</param>
		public void RefreshTimer(object sender)
		{
			// Keeps the timer in step with the interval setting; for example, 10 seconds becomes
			// 10000 ms.
			if (timer.Interval != (settings.Interval * 1000.0))
			{
				timer.Interval = (settings.Interval * 1000.0);
			}
			if (connection == null)
			{
				timer.Enabled = false;
			}
			else if (timer.Enabled != settings.TimerActive)
			{
				timer.Enabled = settings.TimerActive;
			}
			if (RefreshAction != null)
			{
				RefreshAction(sender, null);
			}
		}

		/// <summary>
		/// Refresh the connection after a lock flag changing.
		/// </summary>
		/// <param name="sender">Object that requested the refresh.</param>
		public void RefreshLocked(object sender)
		{
			// After unlocking, the connection stashed by UpdateConnection becomes the tracked one.
			// If nothing was stashed, the current one stays.
			if (!settings.Locking)
			{
				lock (connectionChanging)
				{
					if (lastConnection != null)
					{
						connection = lastConnection;
						lastConnection = null;

						RefreshTimer(sender);
					}
				}
			}
			if (RefreshAction != null)
			{
				RefreshAction(sender, null);
			}
		}

		/// <summary>
		/// Show a configuration dialog to set attributes on this monitor.
		/// </summary>
		/// <param name="sender">Object requesting that the monitor be configured.</param>
		public void ChangeBuffer(object sender)
		{
			// An empty or unparsable result leaves the buffer unchanged; RefreshAction is raised
			// either way.
			string message = Quest.Toad.Gui.Dialogs.LineInputForm.Show(CAPTION, BUFFER, settings.Buffer.ToString(), null, BufferInputValidateHandler);
			if (!string.IsNullOrEmpty(message))
			{
				int value = 0;
				if (Int32.TryParse(message, out value))
				{
					UpdateBuffer(value);
				}
			}
			if (RefreshAction != null)
			{
				RefreshAction(sender, null);
			}
		}

		#endregion

		#region Notification API
#pragma warning disable 67 //unused members
		public void ConnectionCreatedHandler(object sender, ConnectionEventArgs e)
		{
			UpdateConnection(e.Connection);
		}

		public void ConnectionChangedHandler(object sender, ConnectionEventArgs e)
		{
			UpdateConnection(e.Connection);
		}

		/// <summary>
		/// Drains the remaining output once before the connection closes, with the timer paused and
		/// connectionChanging held for the whole poll.
		/// </summary>
		public void ConnectionClosingHandler(object sender, ConnectionClosingEventArgs e)
		{
			if (ReferenceEquals(connection, e.Connection))
			{
				lock (connectionChanging)
				{
					if (Global.Settings.OutputShowConnection && timer.Enabled)
					{
						timer.Stop();
						try
						{
							PollConnection(connection);
						}
						finally
						{
							timer.Start();
						}
					}
				}
			}
		}

		/// <summary>
		/// With Locking on, UpdateConnection(null) keeps the tracked connection and only clears
		/// lastConnection.
		/// </summary>
		public void ConnectionClosedHandler(object sender, ConnectionEventArgs e)
		{
			if (ReferenceEquals(connection, e.Connection))
			{
				UpdateConnection(null);
			}
		}

		public void ReleaseConnectionLocksHandler(object sender, ConnectionEventArgs e)
		{
			if (ReferenceEquals(connection, e.Connection))
			{
				UpdateConnection(null);
			}
		}
#pragma warning restore 67
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Unsubscribes and closes the timer; the fields are nulled, so this instance cannot be
        /// used afterwards.
        /// </summary>
        public void Dispose()
        {
            NotificationManager.RemoveSubscriber(this);
            timer.Close();
            timer = null;
            connection = null;
            settings = null;
            connectionChanging = null;
            RefreshAction = null;

            GC.SuppressFinalize(this);
        }

        #endregion

        #region Notification API

#pragma warning disable 67 //unused members

        public void ADOConnectionClosedNotification(object sender, ADOConnectionEventArgs args)
        {
        }

        /// <summary>
        /// Polls a closing session of the tracked connection once with no lock wait, so a busy
        /// session loses its last read.
        /// </summary>
        public void ADOConnectionClosingNotification(object sender, ADOConnectionEventArgs args)
        {
            if (connection == null)
            {
                return;
            }
            if (ReferenceEquals(args.Connection, connection))
            {
                PollDbConnection(args.ADOConnection.ToOraConnection(true), 0);
            }
        }

        /// <summary>
        /// A new session of the tracked connection is enabled at once when output is shown. If
        /// nothing is tracked and the session converts to Oracle, its connection is adopted. The
        /// timer state is left unchanged because RefreshTimer is not called.
        /// </summary>
        public void ADOConnectionCreatedNotification(object sender, ADOConnectionEventArgs args)
        {
            lock (connectionChanging)
            {
                if (connection != null)
                {
                    if (ReferenceEquals(args.Connection, connection))
                    {
                        if (Quest.Toad.Util.Global.Settings.OutputShowConnection)
                        {
                            EnableDbConnection(args.ADOConnection);
                        }
                    }
                }
                else
                {
                    IOraConnection oraConnection = args.ADOConnection.ToOraConnection(true);
                    if (oraConnection != null)
                    {
                        connection = (Quest.Toad.Db.Connection)args.Connection;
                        if (Quest.Toad.Util.Global.Settings.OutputShowConnection)
                        {
                            EnableDbConnection(args.ADOConnection);
                        }
                        if (RefreshAction != null)
                        {
                            RefreshAction(sender, null);
                        }
                    }
                }
            }
        }

        public void ADOCommandCancelledNotification(object sender, ADOConnectionEventArgs args)
        {
        }

#pragma warning restore 67
        #endregion
	}

	/// <summary>
	/// Stores the current configuration state for the Database Output Manager.
	/// </summary>
    [Serializable]
    public sealed class DBMSOutputSettings : ModuleSettings
	{
		/// <summary>
		/// Identifier for this settings module.
		/// </summary>
		public const string SettingId = "DBMSOutput";

		private bool sendToOutputWindow = true;

		private bool timerActive;
		private double interval = 5.0;
		private int buffer = 20000;
		private bool locking;

        public DBMSOutputSettings()
        {
            
        }

        /// <summary>
        /// Deserialization constructor that delegates to ModuleSettings.
        /// </summary>
        public DBMSOutputSettings(System.Runtime.Serialization.SerializationInfo sinfo,System.Runtime.Serialization.StreamingContext sc) : base(sinfo, sc)
        {
            
        }

        /// <summary>
		/// Gets the DataBase Output settings instance.
		/// </summary>
		public static DBMSOutputSettings Instance
		{
			get 
			{ 
				// The shared instance comes from ModuleSettings.GetInstance, keyed by this type.
				return (DBMSOutputSettings)GetInstance(typeof(DBMSOutputSettings)); 
			}
		}

		/// <summary>
		/// Sends results to the output window
		/// </summary>
		[System.ComponentModel.DefaultValue(true)]
		public bool SendToOutputWindow
		{
			get { return sendToOutputWindow; }
			set { sendToOutputWindow = value; }
		}

		/// <summary>
		/// Controls the polling timer.
		/// </summary>
		[System.ComponentModel.DefaultValue(false)]
		public bool TimerActive
		{
			get { return timerActive; }
			set { timerActive = value; }
		}

		/// <summary>
		/// Gets or sets the polling interval.
		/// </summary>
		[System.ComponentModel.DefaultValue(5.0)]
		public double Interval
		{
			get { return interval; }
			set
			{
				// Only values strictly between 1 and 61 are stored; 60.5 is accepted, while 1.0,
				// 61.0 or 0.5 are silently ignored and keep the previous interval.
				if (value > 1.0 && value < 61.0)
				{
					interval = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the buffer size.
		/// </summary>
		[System.ComponentModel.DefaultValue(20000)]
		public int Buffer
		{
			get { return buffer; }
			set { buffer = value; }
		}

		/// <summary>
		/// Gets or sets the locking condition.
		/// </summary>
		[System.ComponentModel.DefaultValue(false)]
		public bool Locking
		{
			get { return locking; }
			set { locking = value; }
		}
	}
}
