/*
 * Represents one DB2 event monitor as a tree node. The node is created from a row of the event
 * monitor list, or from a bare TRL. The monitor's type decides which child nodes it builds, and
 * its active flag and comment can arrive pre-filled from that list row. It also supplies the DROP
 * statement and a clone of the node. Its static handlers back the Start, Stop and Flush menu
 * commands: they check that every selected node fits the command, then run SET EVENT MONITOR or
 * FLUSH EVENT MONITOR through a ScriptEngine on an opened DB2 connection. Init must run before
 * Comment or CreateEventTableTrl is used.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraBars;
using IBM.Data.DB2;
using Quest.FastData;
using Quest.Toad.ActionManagement;
using Quest.Toad.Db;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Exceptions;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Notification;
using Quest.Toad.Processing;
using Quest.Toad.Trl;
using Quest.Toad.UI;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Events
{
	/// <summary>
	/// TRL which gets information for Event Monitor Group of objects like EventPropertyTrl etc.
	/// </summary>
	public sealed class EventTrl : DB2ObjectTrl, ITrlDrop, ITrlComment, ITrlSource, ICloneable
	{
		/// <summary>
		/// Both Sql objects are created by Init. Until it runs they are null, and any code that
		/// reads them fails.
		/// </summary>
		private static Sql sqlEventComment;
		private static Sql sqlEventTable;
		private readonly string m_Status = string.Empty;
		/// <summary>
		/// Holds the decoded target type label from the list row, such as "Table". It stays empty
		/// when the two-argument constructor is used.
		/// </summary>
		private readonly string m_Type = string.Empty;
		/// <summary>
		/// Set by the list when the row status starts with "A". It drives CheckSelectedForStart and
		/// CheckSelectedForStop, not a live query.
		/// </summary>
		private bool m_Active = false;

		/// <summary>
		/// Constructor for the Event TRL with parameters
		/// </summary>
		/// <param name="trl">TRL</param>
		/// <param name="comment">Comment</param>
		/// <param name="status">Status</param>
		/// <param name="type">Type</param>
		/// <param name="conn">Connection</param>
		public EventTrl(string trl, string comment, string status, string type, IConnection conn)
			: this(trl, conn)
		{
			// Seeds the comment from the list row's REMARKS, so the Comment getter may answer
			// without a query.
			CachedComment = comment;
			m_Status = status;
			m_Type = type;
		}

		/// <summary>
		/// Constructor for the Event TRL
		/// </summary>
		/// <param name="trl">TRL</param>
		/// <param name="conn">Connection</param>
		public EventTrl(string trl, IConnection conn) : base(trl, conn)
		{
			ImageIndex = 234;
		}

		/// <summary>
		/// Set/Get active property value
		/// </summary>
		public bool Active
		{
			get { return m_Active; }
			set { m_Active = value; }
		}

		/// <summary>
		/// Event Monitor Status - ACTIVE or INACTIVE,
		/// </summary>
		public string EventMonitorStatus
		{
			get
			{
				string retVal = string.Empty;
				// Runs the property query again on each read, so the value reflects the database
				// at the moment of the call. Background processing is switched off before
				// FastTable is read. An empty string is returned when no row or no STATUS column
				// comes back.
				EventPropertyTrl eypt = new EventPropertyTrl(Location + "/PROPERTIES", Connection);
				eypt.BackgroundProcessing = false;
				FastTable ft = eypt.FastTable;
				if (ft.Rows.Count > 0 && ft.Columns.Contains("STATUS"))
				{
					retVal = ft.Rows[0]["STATUS"].ToString();
				}
				return retVal;
			}
		}
		/// <summary>
		/// Overriden, gets Event Monitor name
		/// </summary>
		public override string Description
		{
			get
			{
				TrlParser parser = new TrlParser(Location);
				// Derived from the TRL's object name each time; the setter discards any value.
				return Global.GetString("Event Monitor {0}", parser.DatabaseObject);
			}
			set { }
		}

		#region Trl Collection

		/// <summary>
		/// Creates Event Monitor TRL collection
		/// </summary>
		/// <returns></returns>
		protected internal override TrlCollection CreateTlrCollection()
		{
			var retVal = new TrlCollection(new ITrl[]
			                               	{
			                               		new EventPropertyTrl(Location + "/PROPERTIES", Connection),
			                               		new EventFilterTrl(Location + "/EVENTFILTER", Connection),
			                               	});
			// Target tables only exist for table-based targets. For example, m_Type "Table" or
			// "Unformatted event table" adds the EVENTTABLE child, while "File", "Pipe" or an
			// empty type does not.
			if (m_Type.StartsWith("T") || m_Type.StartsWith("U"))//Table or Unformatted event table
			{
				retVal.Add(CreateEventTableTrl(Location + "/EVENTTABLE", Connection, Description));
			}
			retVal.Add(DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection));
			return retVal;
		}

    public override bool InSchema
		{
			get
			{
				return false;
			}
		}
		#endregion
		/// <summary>
		/// Initializes <see cref="EventTrl"/>
		/// </summary>
		public static void Init()
		{
			sqlEventComment = new Sql(typeof(EventTrl), "GetEventMonitorComment", "Get Event Monitor Comment", "select remarks from syscat.eventmonitors where evmonname = ? for fetch only with UR", "DB2", "8.1");
			sqlEventTable = new Sql(typeof(EventTrl), "ShowEventMonitorTables", "Show Event Monitor Tables", "SELECT LOGICAL_GROUP, TABSCHEMA, TABNAME, PCTDEACTIVATE from SYSCAT.EVENTTABLES where EVMONNAME = ? for fetch only with UR", "DB2", "8.1");
		}

		/// <summary>
		/// Creates ShowTrl which shows Event Target Tables
		/// </summary>
		/// <param name="uri">Uri (TRL)</param>
		/// <param name="conn">Connection</param>
		/// <param name="description">ITrl description</param>
		/// <returns></returns>
		public static ITrl CreateEventTableTrl(string uri, IConnection conn, string description)
		{
			// Rows link through CreateEventTableLinkTrl, and EventTableQueryDone is attached to
			// QueryDone before the TRL is returned, so captions are renamed after each query.
			ShowListTrl retval = new ShowListTrl(uri, conn, CreateSimpleGridControl, CreateEventTableLinkTrl);
			retval.Sql = sqlEventTable;
			retval.Name = Global.GetString("Target tables");
			retval.Parameters = new object[] { retval.Parser.DatabaseObject };
			retval.Description = description;
			retval.HelpFile = "Toad.chm";
			retval.HelpTopic = "1003";
			((BaseSqlTrl)retval).QueryDone += EventTableQueryDone;

			return retval;
		}

		/// <summary>
		/// Modify captions in the Event Monitor Table query result
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public static void EventTableQueryDone(object sender, EventArgs e)
		{
			FastTable table = TrlUtil.GetDataTable(sender);
			// Nothing is renamed when the sender yields no table.
			if (table == null)
				return;
			FastUtil.RenameCaption(table, "LOGICAL_GROUP", Global.GetString("Logical data group"));
			FastUtil.RenameCaption(table, "TABSCHEMA", Global.GetString("Schema"));
			FastUtil.RenameCaption(table, "TABNAME", Global.GetString("Name"));
			FastUtil.RenameCaption(table, "PCTDEACTIVATE", Global.GetString("% Deactivate"));
		}

		/// <summary>
		/// Creates TRL for linking to db2 tables
		/// </summary>
		/// <param name="parent">Parent </param>
		/// <param name="row">Current row</param>
		/// <returns></returns>
		public static ITrl CreateEventTableLinkTrl(ITrl parent, FastRow row)
		{
			ITrl retVal = null;
			// Both columns are needed to address a table node. Without them the link is null.
			if (row.Table.Columns.Contains("TABSCHEMA") && row.Table.Columns.Contains("TABNAME"))
			{
				TrlScheme scheme = TrlScheme.SchemeHandler(TrlParser.GetScheme(parent.Location));
				retVal = ((DB2Scheme)scheme).ImplementTrl(parent.Connection, "TABLE", row["TABSCHEMA"].ToString().TrimEnd(), row["TABNAME"].ToString().TrimEnd(),
				                                          string.Empty, string.Empty, string.Empty, string.Empty);
			}
			return retVal;
		}

		/// <summary>
		/// Creates simple grid view control, overriden to disable open in report designer and table browser
		/// </summary>
		/// <param name="trl"></param>
		/// <param name="oldControl"></param>
		/// <returns></returns>
		public static Control CreateSimpleGridControl(ShowTrl trl, Control oldControl)
		{
			// The cast assumes SimpleGridViewControl.CreateControl returns that type.
			SimpleGridViewControl retval = (SimpleGridViewControl)SimpleGridViewControl.CreateControl(trl, oldControl);
			retval.Grid.AllowOpenInReportDesigner = false;
			retval.Grid.AllowOpenInTableBrowser = false;
			retval.Grid.ShowNavigatorPanel = Grid.SettingOverride.ForceFalse;
			return retval;
		}

		#region ITrlDrop Members
		/// <summary>
		/// Implementation of <see cref="ITrlDrop"/>
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		public string GetDropSql(object options)
		{
			// Options are ignored. The name from the TRL is passed through DoubleQuote and
			// followed by the configured statement terminator.
			return "DROP EVENT MONITOR " + DB2TrlParser.DoubleQuote(Parser.DatabaseObject) + DB2Settings.Instance.StatementTerminator;
		}
		#endregion

		#region ITrlComment Members
		/// <summary>
		/// Implementation of <see cref="ITrlComment"/>
		/// </summary>
		public string Comment
		{
			get
			{
				// The catalog is queried only when nothing is cached. A missing reader, no row or
				// a NULL remarks value all cache null.
				if (HasCachedComment == false)
				{
          IDataReader rdr = Connection.Query(sqlEventComment.String(Connection, false), new object[] {Parser.DatabaseObject});
					if (rdr == null)
					{
						CachedComment = null;
					}
					else
					{
						if (rdr.Read() == true && rdr.IsDBNull(0) == false)
						{
							CachedComment = rdr.GetString(0);
						}
						else
						{
							CachedComment = null;
						}
						rdr.Dispose();
					}
				}
				return CachedComment;
			}
		}
		#endregion

		/// <summary>
		/// Used only by Clone, so a copy keeps the active flag together with the cached comment,
		/// status and type.
		/// </summary>
		private EventTrl(string trl, IConnection conn, bool active, string comment, string status, string type)
			: this(trl, comment, status, type, conn)
		{
			m_Active = active;
			m_Status = status;
			m_Type = type;
		}

		/// <summary>
		/// Implementation of the ICloneable
		/// </summary>
		/// <returns></returns>
		public object Clone()
		{
			return new EventTrl(Location, Connection, m_Active, CachedComment, m_Status, m_Type);
		}

		/// <summary>
		/// Enables start command if it's applicable to all selected nodes
		/// </summary>
		/// <param name="item"></param>
		public static void CheckSelectedForStart(BarItem item)
		{
			var uie = UIActionEntry.GetUIActionEntry(item);
			var trls = uie.UIInvocationPoint.GetDataTrls();
			// An empty but non-null selection leaves the command enabled. Any non-EventTrl item or
			// an already active monitor disables it. For example, two inactive monitors enable
			// Start, but adding one active monitor disables it.
			var enabled = true;
			if (trls == null)
				enabled = false;
			else
				foreach (ITrl trl in trls)
					if (!(trl is EventTrl) || (trl is EventTrl && ((EventTrl)trl).Active))
					{
						enabled = false;
						break;
					}

			if (item.Enabled != enabled)
				item.Enabled = enabled;
		}

		/// <summary>
		/// Enables stop command if it's applicable to all selected nodes
		/// </summary>
		/// <param name="item"></param>
		public static void CheckSelectedForStop(BarItem item)
		{
			var uie = UIActionEntry.GetUIActionEntry(item);
			var trls = uie.UIInvocationPoint.GetDataTrls();
			// Mirror of CheckSelectedForStart: Stop is enabled only when every selected item is an
			// active EventTrl.
			var enabled = true;
			if (trls == null)
			{
				enabled = false;
			}
			else
				foreach (ITrl trl in trls)
					if (!(trl is EventTrl) || (trl is EventTrl && !((EventTrl)trl).Active))
					{
						enabled = false;
						break;
					}

			if (item.Enabled != enabled)
				item.Enabled = enabled;
		}

		/// <summary>
		/// Starts event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public static void Start(object sender, ItemClickEventArgs e)
		{
			// "1" and "0" are inserted verbatim as the STATE value in the SET EVENT MONITOR
			// statement.
			StartStop(sender, e, "1");
		}

		/// <summary>
		/// Stops event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public static void Stop(object sender, ItemClickEventArgs e)
		{
			StartStop(sender, e, "0");
		}

		private static void StartStop(object sender, ItemClickEventArgs e, string strState)
		{
			var uie = UIActionEntry.GetUIActionEntry(e.Item);
			if (uie != null)
			{
				//We need compiled code because of this.
				ActionEntry ae = uie.InvocationPoint.Action;
				var trls = uie.UIInvocationPoint.GetDataTrls();
				if (trls == null || trls.Length < 1)
					return;
				using (var busy = new Busy())
				{
					foreach (ITrl t in trls)
					{
						// Items on non-DB2 connections and items that are not EventTrl are skipped
						// without a message.
						if (t.Connection.Type == "DB2")
						{
							var trl = t as EventTrl;
							if (trl != null)
							{
								var conn = trl.Connection;
								// The opened connection is handed back in the finally block, even
								// when the statement fails.
								DB2Connection con = (DB2Connection)conn.Db(ConnectionType.Open);
								var eventMonitorName = trl.Parser.DatabaseObject;
								// This default text is replaced by a start or stop message before
								// the script runs. It is shown only if a DB2Exception is caught.
								var strText = Global.GetString("Unknown error.");
								var strHeader = string.Empty;
								var evt = new EventTrl(trl.Parser.Trl, conn);
								// The status is read before the change so it can be compared with
								// a fresh read afterwards.
								var currentStatus = evt.EventMonitorStatus;
								try
								{
									// For a monitor named M and a start request, this builds SET
									// EVENT MONITOR, the quoted M, STATE = 1 and the connection's
									// terminator.
									var sql = "SET EVENT MONITOR " + DB2TrlParser.DoubleQuote(eventMonitorName) + " STATE = " + strState + conn.StatementTerminator;
									if (strState == "1")
									{
										strHeader = Global.GetString("Starting Event Monitor {0}", eventMonitorName);
										strText = Global.GetString("Start fails for Event Monitor {0}", eventMonitorName);
									}
									else
									{
										strHeader = Global.GetString("Stopping Event Monitor {0}", eventMonitorName);
										strText = Global.GetString("Stop fails for Event Monitor {0}", eventMonitorName);
									}

									var distusr = new ScriptEngine(conn, con);
									distusr.ExecuteScript(sql, new object[0]);
									NotificationManager.DBObjectAlert(sender, trl, ObjectActivity.Changed, null);
									evt = new EventTrl(trl.Parser.Trl, conn);
									if (strState == "1")
									{
										// Success is judged only by a status change. For example,
										// "Inactive" before and "Active" after reports started,
										// while an unchanged status reports a failure even though
										// no exception was raised.
										if (currentStatus != evt.EventMonitorStatus)
											strHeader = Global.GetString("Event Monitor {0} successfully started", eventMonitorName);
										else
											strHeader = Global.GetString("Event Monitor {0} failed to start", eventMonitorName);
									}
									else
									{
										if (currentStatus != evt.EventMonitorStatus)
											strHeader = Global.GetString("Event Monitor {0} successfully stopped", eventMonitorName);
										else
											strHeader = Global.GetString("Event Monitor {0} failed to stop", eventMonitorName);
									}
									ConfirmationForm.Show(Confirmations.ObjectAdded, ConfirmationButtons.OK, Global.ApplicationTitle, strHeader);
								}
								catch (DB2Exception ex)
								{
									// Only DB2Exception is caught here. Other exceptions leave the
									// loop after the connection is released.
									Global.DisplayStatusMessage(strText);
									NotificationManager.Exception(sender, new DatabaseException(strText, conn, ex));
								}
								finally
								{
									conn.Release(con);
								}
								// Raised after the try block whether the change succeeded or
								// failed, so views refresh the node either way.
								NotificationManager.DBObjectAlert(sender, trl, ObjectActivity.Changed, null);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Flushes event monitor.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public static void Flush(object sender, ItemClickEventArgs e)
		{
			var uie = UIActionEntry.GetUIActionEntry(e.Item);
			if (uie != null)
			{
				//We need compiled code because of this.
				ActionEntry ae = uie.InvocationPoint.Action;
				var trls = uie.UIInvocationPoint.GetDataTrls();
				if (trls == null || trls.Length < 1)
					return;
				using (var busy = new Busy())
				{
					foreach (ITrl t in trls)
					{
						if (t.Connection.Type == "DB2")
						{
							var trl = t as EventTrl;
							if (trl != null)
							{
								var conn = trl.Connection;
								DB2Connection con = (DB2Connection)conn.Db(ConnectionType.Open);
								try
								{
									var sql = "FLUSH EVENT MONITOR " + DB2TrlParser.DoubleQuote(trl.Parser.DatabaseObject);
										sql += conn.StatementTerminator;

									var engine = new ScriptEngine(conn, con);
									// The first result that carries an exception is rethrown. The
									// confirmation is then skipped, and after the connection is
									// released the exception leaves Flush, so the remaining
									// selected monitors are not flushed.
									foreach (CommandResult res in engine.ExecuteScript(sql, new object[0]))
									{
										if (res.Exception != null)
											throw res.Exception;
									}
									ConfirmationForm.Show(Confirmations.ObjectAdded, ConfirmationButtons.OK, Global.ApplicationTitle, Global.GetString("Event Monitor {0} successfully flushed", trl.Parser.DatabaseObject));
								}
								finally
								{
									conn.Release(con);
								}
							}
						}
					}
				}
			}
		}
	}
}
