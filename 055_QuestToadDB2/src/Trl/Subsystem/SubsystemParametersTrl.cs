/*
 * Loads the z/OS subsystem parameters by calling the SYSPROC.ADMIN_INFO_SYSPARM stored procedure
 * and copies the rows into this node's table for a grid view. ExecuteQuery takes a
 * non-transactional connection, rolls it back first, adds output parameters for the return code
 * and message, and builds the six columns when the first row arrives. A non-zero return code shows
 * the message in an error dialog; otherwise the columns get captions. The connection is released
 * and the table changes are accepted even when the call throws a DB2Exception, which is reported
 * to the notification manager.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Dov;
using Quest.FastData;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Util;

using IBM.Data.DB2;
using Quest.Toad.Notification;

namespace Quest.Toad.DB2.Trl.Subsystem
{
	/// <summary>
	/// Tree node that shows the system parameters of the subsystem.
	/// </summary>
	public sealed class SubsystemParametersTrl : 
		DB2BaseSqlTrl, ITrlHelpTopic
	{
		/// <summary>
		/// The two '?' markers are the return code and message output parameters added in
		/// ExecuteQuery, in that order.
		/// </summary>
		private static readonly string adminCommand = "CALL SYSPROC.ADMIN_INFO_SYSPARM(NULL, ?, ?)";
		/// <summary>
		/// Kept separately because ExecuteQuery needs the connection's transaction and release
		/// methods.
		/// </summary>
		private readonly IConnection m_conn;

		public SubsystemParametersTrl(string trl, IConnection conn) : base(trl, conn)
		{
			m_conn = conn;
			Name = DB2.DB.DB2Captions.SystemParameters;
		}
		#region Control

		/// <summary>
		/// Reuses the previous grid control when possible; otherwise a new one is created and bound
		/// to this node.
		/// </summary>
		protected override Control GetControl(Control previous)
		{
			Quest.Toad.Dov.BaseGridViewControl control;
			if(previous is Quest.Toad.Dov.BaseGridViewControl)
				control = (BaseGridViewControl) previous;
			else
				control = new BaseGridViewControl();

			control.Trl = this;
			return control;
		}

		#endregion

		#region Data

		protected override void ExecuteQuery()
		{
			IDbConnection conn = m_conn.DbWithoutTransaction();
			// Rolls the borrowed connection back before issuing the call.
			m_conn.RollbackConnection(conn);
			try
			{

				// read the system parameters through the administration stored procedure
				using (IDbCommand icom = conn.CreateCommand())
				{
					((DB2ToadConnection)m_conn).ForceAttachTransaction(icom);
					icom.CommandText = adminCommand;

					// retcode for administration call
					DB2Parameter param3 = new DB2Parameter("@RETCODE", DB2Type.Integer);
					param3.Direction = ParameterDirection.Output;
					icom.Parameters.Add(param3);
					// message for administration call
					DB2Parameter param4 = new DB2Parameter("@MESSAGE", DB2Type.VarChar);
					param4.Direction = ParameterDirection.Output;
					icom.Parameters.Add(param4);

					using (IDataReader dr = icom.ExecuteReader())
					{
						int retCode = 0;
						string message = string.Empty;
						// Output values are read right after ExecuteReader; a null leaves the
						// defaults, so the return code counts as 0 and the message as empty.
						if (param3.Value != null)
						{
							retCode = (int)param3.Value;
						}
						if (param4.Value != null)
						{
							message = param4.Value.ToString().TrimEnd();
						}

						while (dr.Read())
						{
							// Reads result columns 1 to 4, 6 and 7 by position; columns 0 and 5
							// are not used. Every value is right-trimmed of trailing blanks.
							string macro = dr.GetString(1).TrimEnd();
							string parameterName = dr.GetString(2).TrimEnd();
							string installPanel = dr.GetString(3).TrimEnd();
							string installField = dr.GetString(4).TrimEnd();
							string theValue = dr.GetString(6).TrimEnd();
							string info = dr.GetString(7).TrimEnd();

							// Install field comes before install panel here, matching the column
							// list below.
							object[] o = new object[] { macro, parameterName, installField, installPanel, theValue, info };
							// Columns are created only once, when the first row arrives, so an
							// empty result leaves the table with no columns.
							if (FastTable.Columns.Count == 0)
							{
								FastTable.Columns.AddRange(new FastColumn[] {
														  new FastColumn("MACRO", typeof(string)),
														  new FastColumn("PARAMETER", typeof(string)),
														  new FastColumn("INSTALL_FIELD", typeof(string)),
														  new FastColumn("INSTALL_PANEL", typeof(string)),
														  new FastColumn("VALUE", typeof(string)),
														  new FastColumn("ADDITIONAL_INFO", typeof(string))
													  });
							}
							FastTable.AddRowAccepted(o);
						}
						// On failure the rows already added stay in the table but get no captions;
						// the message comes from the output parameter.
						if (retCode != 0)
						{
							ConfirmationForm.Show(Quest.Toad.Gui.Confirmations.Confirmations.OK, ConfirmationButtons.OK, SystemIcons.Error, Global.ApplicationTitle, message);
						}
						else
						{
							SetColumnCaptions(FastTable);
						}
					}
				}
			}
			catch (DB2Exception ex)
			{
				Quest.Toad.Notification.NotificationManager.Exception(this, ex);
			}
			finally
			{
				// Runs on success and on failure alike, so the connection always returns to the
				// pool and the rows are committed as unchanged.
				m_conn.Release(conn);
				FastTable.AcceptChanges();
			}

		}

		protected override void SetColumnCaptions(FastTable table)
		{
			// A null table is ignored instead of throwing.
			if (table == null)
				return;

			TrlUtil.SetColumnCaption(table, "MACRO", Global.GetString("Macro"));
			TrlUtil.SetColumnCaption(table, "PARAMETER", Global.GetString("Parameter Name"));
			TrlUtil.SetColumnCaption(table, "INSTALL_PANEL", Global.GetString("Install Panel"));
			TrlUtil.SetColumnCaption(table, "INSTALL_FIELD", Global.GetString("Install Field"));
			TrlUtil.SetColumnCaption(table, "VALUE", Global.GetString("Value"));
			TrlUtil.SetColumnCaption(table, "ADDITIONAL_INFO", Global.GetString("Additional Info"));
		}

		protected override void Done(object sender, EventArgs args)
		{
			base.Done(sender, args);
		}

		#endregion

		#region Metadata

		public override string Description
		{
			get { return Quest.Toad.DB2.DB.DB2Captions.SystemParameters; }
			set
			{
				// Do not allow Toad to change the description.
			}
		}

		#endregion

		#region IHelpTopic Members

		public string HelpTopic
		{
			get { return "94"; }
		}

		public string HelpFile
		{
			get { return "TS90.chm"; }
		}

		#endregion

	}
}
