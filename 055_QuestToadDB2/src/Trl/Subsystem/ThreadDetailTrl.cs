/*
 * Shows the subsystem's threads by running a DB2 command through the connection's command SQL, in
 * the background. The constructor reads the saved ThreadFilterInfo for this node, or defaults, and
 * builds the command text. With a version 8 connection it takes a prepared DISPLAY THREAD
 * statement, with INACTIVE added for the inactive type. Otherwise it assembles a -DISPLAY THREAD
 * command with scope, type, location or LUWID, detail, RRSURID and a V9+ limit, and sets the Show*
 * flags the view reads. Done reports a DSN9016I reply as an error. The filter methods return a
 * fresh node that rereads the saved filter.
 */
using System;
using System.Windows.Forms;

using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.FastData;
using Quest.Toad.Filter;
using Quest.Toad.Parser;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Subsystem
{
	/// <summary>
	/// Tree node that shows the threads of the subsystem.
	/// </summary>
	public sealed class ThreadDetailTrl : 
		DB2BaseSqlTrl, ITrlFilter, ITrlShowExtended, ITrlHelpTopic
	{
		/// <summary>
		/// These flags are set only in the constructor's non-version-8 branch, according to the
		/// filter type; otherwise they all stay false.
		/// </summary>
		readonly bool showActive;
		readonly bool showInactive;
		readonly bool showIndoubt;
		readonly bool showPostponed;
		readonly bool showSystem;
		/// <summary>
		/// Stays empty when the connection does not support DB2 commands or has no command SQL.
		/// </summary>
		string command;
		private static readonly string[] s_prefix = new string[] { "DISPLAY THREAD" };
		readonly bool _isdb2LuwConnection;

		public ThreadDetailTrl(string trl, IConnection conn) : base(trl, conn)
		{
			command = string.Empty;
			// Version 8 connections take the prepared statement path below; every other major
			// version builds the command text by hand.
			_isdb2LuwConnection = conn.Version.Major == 8;
			if (((DB2ToadConnection)Connection).IsDB2CmdSupported())
			{
				Sql = (((DB2ToadConnection)conn).DB2CmdSql);
				if (Sql != null)
				{
					// The filter saved for this node is used when present; otherwise a default
					// filter is created.
					Quest.Toad.DB2.Filter.ThreadFilterInfo info = Global.Settings.FilterContext[this] as Quest.Toad.DB2.Filter.ThreadFilterInfo;
					if (info == null)
						info = new Quest.Toad.DB2.Filter.ThreadFilterInfo();
					info.Connection = this.Connection;

					if (_isdb2LuwConnection)
					{
						// The resulting text is stored in command only; Parameters are not set on
						// this path.
						command = (info.Type == Quest.Toad.DB2.Filter.ThreadFilterInfo.TypeEnum.Inactive)
									  ? ((DB2ToadConnection)Connection).DB2CmdSql.SqlText(s_prefix[0] + " INACTIVE")
									  : ((DB2ToadConnection)Connection).DB2CmdSql.SqlText(s_prefix[0]);

					}
					else
					{
						command = "-DISPLAY THREAD";
						// append connection name
						if (!string.IsNullOrEmpty(info.ConnectionName.GetSql()))
						{
							command += " " + info.ConnectionName.GetSql();
						}

						// p defaults to LOCAL
						command += " SCOPE(" + info.Scope.ToString().ToUpperInvariant() + ")";

						// p defaults to ACTIVE
						command += " TYPE(";
						// ActivePlus maps to TYPE(*), e.g. "-DISPLAY THREAD SCOPE(...) TYPE(*)";
						// every other type uses its upper-cased enum name inside the parentheses.
						if (info.Type == Quest.Toad.DB2.Filter.ThreadFilterInfo.TypeEnum.ActivePlus)
						{
							command += "*)";
						}
						else
						{
							command += info.Type.ToString().ToUpperInvariant() + ")";

						}

						// location limits are mutually exclusive with the luwid limits, so
						// if location is specified, we will ignore luwid.
						if (!string.IsNullOrEmpty(info.Location.GetSql()))
						{
							// The filter's SQL fragment is appended directly after the keyword
							// with no space.
							command += " LOCATION" + info.Location.GetSql();
						}
						else if (!string.IsNullOrEmpty(info.LUWid.GetSql()))
						{
							command += " LUWID" + info.LUWid.GetSql();
						}

						if (info.Detail == Quest.Toad.DB2.Common.YesNoEnum.Yes)
						{
							command += " DETAIL";
						}

						// specifics don't belong with DETAIL
						if (!string.IsNullOrEmpty(info.RRSURid.GetSql()))
						{
							command += " RRSURID" + info.RRSURid.GetSql();
						}

						// V9+ only
						if (conn.Version.Major >= 9)
						{
							// LIMIT is emitted only from version 9 and only when a limit type
							// other than None is chosen.
							if (info.LimitType != Quest.Toad.DB2.Filter.ThreadFilterInfo.LimitEnum.None)
							{
								if (info.LimitType == Quest.Toad.DB2.Filter.ThreadFilterInfo.LimitEnum.All)
								{
									command += " LIMIT(*)";
								}
								else if (info.LimitType == Quest.Toad.DB2.Filter.ThreadFilterInfo.LimitEnum.Specified
										 &&
										 !String.IsNullOrEmpty(info.LimitCount.Value.ToString()) &&
										 !String.IsNullOrEmpty(info.LimitCount.Value.ToString().Trim(new[] { '0' })))
								{
									command += " LIMIT(" + info.LimitCount.Value + ")";
								}
							}
						}

						// determine internal display based on Type filter
						switch (info.Type)
						{
							case Quest.Toad.DB2.Filter.ThreadFilterInfo.TypeEnum.Proc:
							case Quest.Toad.DB2.Filter.ThreadFilterInfo.TypeEnum.Active:
								showActive = true;
								break;
							case Quest.Toad.DB2.Filter.ThreadFilterInfo.TypeEnum.ActivePlus:
								showActive = true;
								showIndoubt = true;
								showPostponed = true;

								// System is only allowed from version 9 on
								if (conn.Version.Major >= 9)
								{
									showSystem = true;
								}
								break;
							case Quest.Toad.DB2.Filter.ThreadFilterInfo.TypeEnum.Inactive:
								showInactive = true;
								break;
							case Quest.Toad.DB2.Filter.ThreadFilterInfo.TypeEnum.Indoubt:
								showIndoubt = true;
								break;
							case Quest.Toad.DB2.Filter.ThreadFilterInfo.TypeEnum.Postponed:
								showPostponed = true;
								break;
							case Quest.Toad.DB2.Filter.ThreadFilterInfo.TypeEnum.System:
								// System is only allowed from version 9 on
								if (conn.Version.Major >= 9)
								{
									showSystem = true;
								}
								break;
						}
						// The finished command is the single parameter bound to the command SQL.
						this.Parameters = new object[] { command };
					}
				}
			}
			Name = DB2.Common.GlobalString.Threads;
			Description = DB2.Common.GlobalString.Threads;

			BackgroundProcessing = true;
		}

		protected override void Done(object sender, EventArgs args)
		{
			// check for unrecognized command error message if Row[0] contains "DSN9016I"
			// if we need to support caret or double caret command prefixing on multiple lines as well as single we should add that 
			// cross-check processing here.
			if ((FastTable.Rows.Count > 0)
				&& (FastTable.Rows[0][2].ToString().ToUpperInvariant().Contains("DSN9016I")))
			{
				// either multi-line display thread, or a multi-line command is not possible...
				// Display error based on such:  display 'bad command'.
				// multi-line error, so notify user
				string failmsg = "Attempted -DISPLAY THREAD failed.  Command output:" + Environment.NewLine + Environment.NewLine;

				foreach (FastRow fr in FastTable.Rows)
				{
					failmsg += fr[2].ToString() + Environment.NewLine;
				}
				Quest.Toad.Notification.NotificationManager.Exception(this, new Quest.Toad.Exceptions.DatabaseException(failmsg, Connection));
			}
			// Called whether or not an error was reported, so the base completion always runs.
			base.Done(sender, args);
		}

		#region Control

		public bool ShowActive
		{
			get { return showActive; }
		}

		public bool ShowInactive
		{
			get { return showInactive; }
		}

		public bool ShowIndoubt
		{
			get { return showIndoubt; }
		}

		public bool ShowPostponed
		{
			get { return showPostponed; }
		}

		public bool ShowSystem
		{
			get { return showSystem; }
		}

		public string Command
		{
			get { return command; }
		}

		public override Control Show(Control previous)
		{
			// The cache is invalidated on every show, so each display fetches threads again.
			InvalidateCache();
			var view = previous as Quest.Toad.DB2.Dov.ThreadsViewControl;
			if (view == null)
			{
				view = new Quest.Toad.DB2.Dov.ThreadsViewControl();
				// The extensible action wrapper is attached only to a newly created view; a reused
				// view keeps the one it already has.
				new Quest.Toad.ActionManagement.SimpleExtensible(view, Connection);
			}
			if (view != null)
				view.Trl = this;

			return view;
		}

		public Control Show()
		{
			return Show(null);
		}

		#endregion

		#region ITrlFilter Members

		public Type FilterInfoType
		{
			get { return typeof(Quest.Toad.DB2.Filter.ThreadFilterInfo); }
		}

		/// <summary>
		/// The passed filter is ignored; the new node reads the saved filter for its location in
		/// its constructor.
		/// </summary>
		public TrlCollection GetFilteredTrls(FilterInfo info)
		{
			TrlCollection tc = new TrlCollection();
			tc.Add(new ThreadDetailTrl(Location, Connection));
			return tc;
		}

		/// <summary>
		/// Offset and count are ignored; the result always holds one new node.
		/// </summary>
		public TrlCollection GetFilteredTrls(FilterInfo info, int offset, int maxCount)
		{
			TrlCollection tc = new TrlCollection();
			tc.Add(new ThreadDetailTrl(Location, Connection));
			return tc;
		}

		/// <summary>
		/// Reports one item, or none once this node is disposed.
		/// </summary>
		public int GetFilteredTrlCount(FilterInfo info)
		{
			return Disposed ? 0 : 1;
		}

		#endregion		

		#region IHelpTopic Members

		public string HelpTopic
		{
			get
			{
				// Only DB2ZOS connections get a help page; other types return null.
				switch (Connection.Type)
				{
					// see Trl.DB2ZOSDatabaseTrl
					case "DB2ZOS":
						return "Threads_zOS\\zOS_Threads.htm";
				}
				return null;
			}
		}

		public string HelpFile
		{
			get { return "TS90.chm"; }
		}

		#endregion
	}
}
