/*
 * Tree node for one database. It exposes four child nodes (properties, privileges, dependencies
 * and script), a description built from the parsed object name, DROP SQL, and dependency lookups
 * handed to a fresh dependency node. Three static menu handlers share one flow. Each takes the
 * first data trl of the clicked action and borrows a pooled DB2 connection. It then runs a single
 * FLUSH statement through ScriptEngine, rethrows the first command error, and shows a
 * confirmation. In finally blocks it releases the connection and disposes the busy indicator.
 */
using System;
using System.Text;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using System.Windows.Forms;
using Quest.Toad.Plugins;
using Quest.Toad.Util;
using Quest.Toad.Gui.Menus;
using Quest.Toad.ActionManagement;
using Quest.Toad.Grids;
using Quest.Toad.Progress;
using DevExpress.XtraTab;
using Quest.Toad.Gui.Tabs;
using Quest.Toad.Db.Oracle;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Processing;
using DevExpress.XtraBars;
using Quest.Toad.Common;
using Quest.Toad.Gui;
using Quest.Toad.Gui.Dialogs;
using Quest.Toad.Db.Dialogs;
using IBM.Data.DB2;
using Quest.Toad.DB2.DB.Procedures;
using Quest.Toad.Dov;
using Quest.Toad.Printing;
using DevExpress.XtraReports.UI;
using System.Drawing.Printing;
using Quest.Toad.Dialogs;
using Quest.Toad.Test;
using Quest.Toad.DB2.DB.Functions;
using static Quest.Toad.DB2.DB.DB2Captions;
using Quest.Toad.DB2.Grids.DbObjectExplorer;

namespace Quest.Toad.DB2.Trl
{
	public sealed class DatabaseTrl : DB2ObjectTrl, ITrlDrop, ITrlSource, ITrlDependencies
	{
		public DatabaseTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			this.ImageIndex = 206;
		}

		/// <summary>
		/// Children share this connection and sit under this node's location: a location L gives
		/// L/PROPERTIES, L/PRIVILEGES, L/DEPENDENCY and L/SCRIPT.
		/// </summary>
		protected internal override TrlCollection CreateTlrCollection()
		{
			return new TrlCollection(
				new DatabasePropertySqlTrl(this.Location + "/" + "PROPERTIES", this.Connection),
				new DatabaseAuthTrl(this.Location + "/" + "PRIVILEGES", this.Connection),
				new DatabaseDependencyTrl(this.Location + "/" + "DEPENDENCY", this.Connection),
				new DB2ScriptTrl(this.Location + "/" + "SCRIPT", this.Connection)
			);
		}

		public static void Init()
		{
		}

		/// <summary>
		/// Reparsed from Location on every read; the setter discards its value, so assignments
		/// never change the text.
		/// </summary>
		public override string Description
		{
			get
			{
				TrlParser parser = new TrlParser(this.Location);
				return String.Format(Quest.Toad.DB2.Common.GlobalString.Databases + " {0}", parser.DatabaseObject);
			}
			set { }
		}

		/// <summary>
		/// Query data is wrapped in an AccessObjectCache tied to this node.
		/// </summary>
		protected override object EncapsulateData(object data)
		{
			return new AccessObjectCache(this, data);
		}

		public override bool InSchema
		{
			get
			{
				return false;
			}
		}

		#region ITrlDrop Members

		/// <summary>
		/// Trims the object name, passes it through DoubleQuote and appends the configured
		/// statement terminator; the options argument is not used.
		/// </summary>
		public string GetDropSql(object optons)
		{
			TrlParser parser = new TrlParser(this.Location);
			return "DROP DATABASE " + DB2TrlParser.DoubleQuote(parser.DatabaseObject.Trim()) + DB2Settings.Instance.StatementTerminator;
		}

		#endregion

		#region ITrlDependencies Members

		/// <summary>
		/// Each call builds a new dependency node at Location/DEPENDENCY and delegates to it, so
		/// nothing is kept between calls.
		/// </summary>
		public TrlCollection GetDependUses()
		{
			DatabaseDependencyTrl depTrl = new DatabaseDependencyTrl(this.Location + "/" + "DEPENDENCY", this.Connection);
			return depTrl.GetDependUses();
		}

		public TrlCollection GetDependUsedBy()
		{
			DatabaseDependencyTrl depTrl = new DatabaseDependencyTrl(this.Location + "/" + "DEPENDENCY", this.Connection);
			return depTrl.GetDependUsedBy();
		}

		#endregion

		/// <summary>
		/// Returns without action when the click has no action entry or no data trls. Only the
		/// first trl is used, and the statement runs only for a connection of type DB2.
		/// </summary>
		public static void FlushPackageCache(Object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			UIActionEntry uiActionEntry = UIActionEntry.GetUIActionEntry(e.Item);

			if (uiActionEntry != null)
			{
				ActionEntry actionEntry = uiActionEntry.InvocationPoint.Action;

				ITrl[] trlImages = uiActionEntry.UIInvocationPoint.GetDataTrls();

				if (trlImages == null || trlImages.Length < 1)
					return;

				// The busy indicator is disposed in finally, even when the statement or the
				// confirmation throws.
				Busy busy = new Busy();
				try
				{
					ITrl trl = trlImages[0];

					if (trl.Connection.Type == "DB2" && (trl != null))
					{
						IConnection connection = trl.Connection;
						// A pooled connection is borrowed here and returned in finally; the cast
						// throws if the pool returns something other than a DB2Connection.
						DB2Connection conn = (DB2Connection)connection.Db(ConnectionType.Pooled);
						try
						{
							string sqlText = "FLUSH PACKAGE CACHE DYNAMIC" + connection.StatementTerminator;
							ScriptEngine scriptEngine = new ScriptEngine(connection, conn);
							CommandResult[] results = scriptEngine.ExecuteScript(sqlText);
							// The first result carrying an exception is rethrown, so the success
							// confirmation appears only when every result is error-free.
							foreach (CommandResult result in results)//for check output errors
							{
								if (result.Exception != null)
									throw result.Exception;
							}
							Quest.Toad.Gui.Confirmations.ConfirmationForm.Show(Quest.Toad.Gui.Confirmations.Confirmations.ActionComplete, Quest.Toad.Gui.Confirmations.ConfirmationButtons.OK, /*ApplicationTitle*/Global.ApplicationTitle, /*GetString*/Global.GetString("Package cache" + " successfully " + "flushed."));

						}
						finally
						{
							connection.Release(conn);
						}
					}
				}
				finally
				{
					busy.Dispose();
				}
			}
		}

		/// <summary>
		/// Same flow as FlushPackageCache, running FLUSH BUFFERPOOLS ALL instead.
		/// </summary>
		public static void FlushBufferpools(Object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			UIActionEntry uiActionEntry = UIActionEntry.GetUIActionEntry(e.Item);

			if (uiActionEntry != null)
			{
				ActionEntry actionEntry = uiActionEntry.InvocationPoint.Action;

				ITrl[] trlImages = uiActionEntry.UIInvocationPoint.GetDataTrls();

				if (trlImages == null || trlImages.Length < 1)
					return;

				Busy busy = new Busy();
				try
				{
					ITrl trl = trlImages[0];

					if (trl.Connection.Type == "DB2" && (trl != null))
					{
						IConnection connection = trl.Connection;
						DB2Connection conn = (DB2Connection)connection.Db(ConnectionType.Pooled);
						try
						{
							string sqlText = "FLUSH BUFFERPOOLS ALL" + connection.StatementTerminator;
							ScriptEngine scriptEngine = new ScriptEngine(connection, conn);
							CommandResult[] results = scriptEngine.ExecuteScript(sqlText);
							foreach (CommandResult result in results)//for check output errors
							{
								if (result.Exception != null)
									throw result.Exception;
							}
							Quest.Toad.Gui.Confirmations.ConfirmationForm.Show(Quest.Toad.Gui.Confirmations.Confirmations.ActionComplete, Quest.Toad.Gui.Confirmations.ConfirmationButtons.OK, /*ApplicationTitle*/Global.ApplicationTitle, /*GetString*/Global.GetString("Bufferpools" + " successfully " + "flushed."));

						}
						finally
						{
							connection.Release(conn);
						}
					}
				}
				finally
				{
					busy.Dispose();
				}
			}
		}

		/// <summary>
		/// Same flow as FlushPackageCache, running FLUSH OPTIMIZATION PROFILE CACHE ALL instead.
		/// </summary>
		public static void FlushOptimizationProfileCache(Object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			UIActionEntry uiActionEntry = UIActionEntry.GetUIActionEntry(e.Item);

			if (uiActionEntry != null)
			{
				ActionEntry actionEntry = uiActionEntry.InvocationPoint.Action;

				ITrl[] trlImages = uiActionEntry.UIInvocationPoint.GetDataTrls();

				if (trlImages == null || trlImages.Length < 1)
					return;

				Busy busy = new Busy();
				try
				{
					ITrl trl = trlImages[0];

					if (trl.Connection.Type == "DB2" && (trl != null))
					{
						IConnection connection = trl.Connection;
						DB2Connection conn = (DB2Connection)connection.Db(ConnectionType.Pooled);
						try
						{
							string sqlText = "FLUSH OPTIMIZATION PROFILE CACHE ALL" + connection.StatementTerminator;
							ScriptEngine scriptEngine = new ScriptEngine(connection, conn);
							CommandResult[] results = scriptEngine.ExecuteScript(sqlText);
							foreach (CommandResult result in results)//for check output errors
							{
								if (result.Exception != null)
									throw result.Exception;
							}
							Quest.Toad.Gui.Confirmations.ConfirmationForm.Show(Quest.Toad.Gui.Confirmations.Confirmations.ActionComplete, Quest.Toad.Gui.Confirmations.ConfirmationButtons.OK, /*ApplicationTitle*/Global.ApplicationTitle, /*GetString*/Global.GetString("Optimization profile cache" + " successfully " + "flushed."));

						}
						finally
						{
							connection.Release(conn);
						}
					}
				}
				finally
				{
					busy.Dispose();
				}
			}
		}
	}// end DatabaseTrl
}
