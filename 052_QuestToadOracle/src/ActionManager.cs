/*
 * Holds the Oracle-specific UI action handlers. Init fills two SQL templates: one compiles a
 * stored object and one reads its error rows. CompileProcedure then handles each selected Oracle
 * item in turn. It cancels the connection's running work, runs ALTER ... COMPILE (or the
 * debug-mode variant), and keeps any Oracle driver error. It then queries the error view and
 * reports through a notification or a confirmation. The idle delegates enable menu items based on
 * object status or DBA rights. Init must run before compiling, because the Sql objects only get
 * their text there.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using Quest.Toad.ActionManagement;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.FastData;
using Quest.Toad.Util;
using Quest.Toad.Processing;
using Quest.Toad.Notification;
using Quest.Toad.Gui.Confirmations;
using DevExpress.XtraBars;

namespace Quest.Toad.Oracle
{
	/// <summary>
    /// Action manager
	/// </summary>
	public sealed class ActionManager
	{
		/// <summary>
		/// Private constructor; every member is static, so no instances are created.
		/// </summary>
		private ActionManager()
		{
            // do nothing
		}

		public static readonly Sql compileProcedureSql = new Sql(typeof(ActionManager), "Compile Procedure", "Compile script for this procedure");
		public static readonly Sql checkCompileSql = new Sql(typeof(ActionManager), "Check Procedure Compile Errors", "Check compile errors for this procedure");

		/// <summary>
		/// {0} receives the object type from TrlParser and {1} the object name.
		/// </summary>
		private static string compileProcedure = @"ALTER {0} {1} COMPILE";
		/// <summary>
		/// {0} is filled with DBA or ALL in Init; :f1 binds the owner, :f2 the name and :f3 a type
		/// pattern.
		/// </summary>
		private static string getErrors = "select line, position, text from SYS.{0}_ERRORS " +
							" where owner = :f1 and name = :f2 " +
							" and type like :f3 order by sequence";
		
		public static void Init()
		{
			compileProcedureSql.Add(compileProcedure, "Oracle", "8.1");
			// The two registrations, tagged DBA and NONDBA, yield queries on SYS.DBA_ERRORS and
			// SYS.ALL_ERRORS respectively.
			checkCompileSql.Add(String.Format(ActionManager.getErrors, "DBA"), "Oracle", "8.1", "DBA");
			checkCompileSql.Add(String.Format(ActionManager.getErrors, "ALL"), "Oracle", "8.1", "NONDBA");
		}

		public static void CompileProcedure(object sender, ITrl[] trls)
		{
			ActionManager.CompileProcedure(sender, trls, false);
		}

		public static void CompileProcedureDebug(object sender, ITrl[] trls)
		{
			ActionManager.CompileProcedure(sender, trls, true);
		}

		/// <summary>
		/// When debug is true, the text comes from CommonSql.PostCompileDebugMode instead of
		/// compileProcedureSql; the format arguments are the same.
		/// </summary>
		public static void CompileProcedure(object sender, ITrl[] trls, bool debug)
		{
			using (Busy busy = new Busy())
			{
				foreach (ITrl trl in trls)
				{
					// Items on non-Oracle connections are skipped without any message.
					if (trl.Connection.Type == "Oracle")
					{
						((Connection)trl.Connection).Cancel();

						StringBuilder sbCompile = new StringBuilder();
						
						string errMessage = string.Empty;

						TrlParser trlParser = new TrlParser(trl);

						if (debug)
							sbCompile.AppendFormat(CommonSql.PostCompileDebugMode.String(trl.Connection, false), trlParser.Type, TrlScheme.ObjectName(trl));
						else
							sbCompile.AppendFormat(ActionManager.compileProcedureSql.String(trl.Connection, false), trlParser.Type, TrlScheme.ObjectName(trl));

						try
						{
							// Unwraps a TargetInvocationException whose inner exception is an
							// OracleException so the outer catch handles it. Any other exception
							// escapes the loop and ends the whole batch.
							try
							{
								((Connection)trl.Connection).ExecuteWithoutTransaction(ConnectionType.Foreground, sbCompile.ToString());
							}
                            catch (System.Reflection.TargetInvocationException ex)
                            {
                                if (ex.InnerException is Devart.Data.Oracle.OracleException)
                                {
                                    throw (Devart.Data.Oracle.OracleException)ex.InnerException;
                                }
                                throw;
                            }
						}
						catch (Devart.Data.Oracle.OracleException oex)
						{
							// The driver message is only shown if the error view returns no rows.
							errMessage = oex.Message;
						}

						StringBuilder sbCheck = new StringBuilder();

						sbCheck.Append(string.Format(ActionManager.checkCompileSql.String(trl.Connection, false), trlParser.Schema, trlParser.DatabaseObject));
						
						FastTable errors = new FastTable();
						// The type gets "%" for the LIKE bind, so "PACKAGE" becomes "PACKAGE%" and
						// matches both PACKAGE and PACKAGE BODY error rows.
						IFastDataAdapter adapter = trl.Connection.Adapter(ConnectionType.Foreground, sbCheck.ToString(), trlParser.Schema, trlParser.DatabaseObject, trlParser.Type + "%");
						adapter.Fill(errors);

						StringBuilder sbMessage = new StringBuilder();

						if (errors.Rows.Count > 0)
						{
							// The "Error when compiling" header is repeated before each error
							// row's text, and all rows go into one exception notification.
							foreach (FastRow row in errors.Rows)
							{
								sbMessage.AppendLine(Global.GetString("Error when compiling {0}.{1}", trlParser.Schema, trlParser.DatabaseObject));
								sbMessage.AppendLine(row["TEXT"].ToString());
								sbMessage.AppendLine();
							}
							
							NotificationManager.Exception(sender, new Quest.Toad.Exceptions.DatabaseException(sbMessage.ToString(), trl.Connection));
						}
						else
						{
							if (string.IsNullOrEmpty(errMessage))
							{
								sbMessage.AppendLine(Global.GetString("{0}.{1} compiled successfully.", trlParser.Schema, trlParser.DatabaseObject));
								ConfirmationForm.Show(Confirmations.CompileOk, ConfirmationButtons.OK, Global.ApplicationTitle, sbMessage.ToString());
							}
							else
							{
								sbMessage.AppendLine(Global.GetString("Error when compiling {0}.{1}", trlParser.Schema, trlParser.DatabaseObject));
								sbMessage.AppendLine(errMessage);
								sbMessage.AppendLine();
								
								NotificationManager.Exception(sender, new Quest.Toad.Exceptions.DatabaseException(sbMessage.ToString(), trl.Connection));
							}
						}

						// Sent after every compile attempt, whether it succeeded or failed.
						NotificationManager.DBObjectAlert(sender, trl, ObjectActivity.Compile, null);
					}
				}
			}
		}

		public static void NotImplemented()
		{
			ConfirmationForm.Show(SystemIcons.Exclamation, Global.GetString("This feature has not been implemented at this time."));
		}

		/// <summary>
		/// Item stays enabled only while each selected item whose Extra has two or more entries has
		/// "VALID" at Extra[1]. The first other value disables it and stops the loop. Items with
		/// shorter Extra set it enabled. With no entry or no trls, Enabled is left unchanged.
		/// </summary>
		public static void IdleDelegate(BarItem item)
		{
			UIActionEntry uiActionEntry = UIActionEntry.GetUIActionEntry(item);
			if (uiActionEntry != null)
			{
				ITrl[] trls = uiActionEntry.UIInvocationPoint.GetDataTrls();

				if (trls != null)
				{
					foreach (ITrl trl in trls)
					{
						TrlParser trlParser = new TrlParser(trl);

						if (trlParser.Extra != null && trlParser.Extra.Length >= 2)
						{
							item.Enabled = (trlParser.Extra[1].Equals("VALID"));

							if (!item.Enabled)
								return;
						}
						else
							item.Enabled = true;
					}
				}
			}
        }

        /// <summary>
        /// Enables the item only for an OracleToadConnection whose IsDba is true; any other
        /// connection type disables it.
        /// </summary>
        public static void UserIdleDelegate(BarItem item)
        {
            UIActionEntry uiActionEntry = UIActionEntry.GetUIActionEntry(item);
            if (uiActionEntry != null)
            {
                IActionConnection connection = uiActionEntry.UIInvocationPoint.GetConnection();
                OracleToadConnection c = (connection.Connection as OracleToadConnection);
                if (c != null)
                {
                    item.Enabled = c.IsDba;
                }
                else {
                    item.Enabled = false;
                }

            }
        }
    }
}
