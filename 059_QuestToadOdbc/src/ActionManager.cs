/*
 * Provides the ODBC handlers behind toolbar and menu items. One idle callback enables, disables
 * and relabels object actions according to the connected database type. Two click handlers turn a
 * selected procedure or function into an SQL call script. Both click handlers follow the same
 * path: read the parameter list, prompt for input values through StatementParameters, quote string
 * values with the connection's scheme, assemble the text in a StringBuilder and open it in a new
 * editor document. The prompt is a modal dialog run on the UI thread, and cancelling it aborts the
 * whole action by throwing.
 */
using System;
using Quest.Toad.ActionManagement;
using System.Configuration;
using Quest.Toad.Editor;
using DevExpress.XtraBars;
using Quest.Toad.Util;
using System.Data;
using Quest.Toad.Controls;
using Quest.Toad.Odbc.Scheme.ProcedureList;
using Quest.Toad.Odbc.Scheme.FunctionList;
using Quest.Toad.Odbc.Scheme;
using Quest.Toad.NativeOdbc;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using System.Text;
using Quest.Toad.Exceptions;
using Quest.Toad.Gui.Confirmations;
using System.Drawing;

namespace Quest.Toad.Odbc
{
	public static class ActionManager
	{
		/// <summary>
		/// Refreshes one bar item while the UI is idle. Items without an action entry, or whose
		/// connection is not an OdbcToadConnection, are left untouched.
		/// </summary>
		public static void ReadOnlyIdleDelegate(BarItem item)
		{
			UIActionEntry entry = UIActionEntry.GetUIActionEntry(item);
			if (entry != null)
			{
				var connection = entry.UIInvocationPoint.GetConnection();
				var odbcConn = connection.Connection as OdbcToadConnection;
				if (odbcConn != null)
				{
					// View actions are turned off for text and Excel sources. Every other item
					// except the synonym-link action is turned off only for text sources.
					if (item.Name.Equals("createview", StringComparison.CurrentCultureIgnoreCase) ||
						item.Name.Equals("alterview", StringComparison.CurrentCultureIgnoreCase) ||
						item.Name.Equals("dropview", StringComparison.CurrentCultureIgnoreCase))
					{
						item.Enabled = !(odbcConn.OdbcDBType.Equals("text", StringComparison.CurrentCultureIgnoreCase) || odbcConn.OdbcDBType.Equals("excel", StringComparison.CurrentCultureIgnoreCase));
					}
					else if (item.Name.Equals("createsynonymlinks", StringComparison.InvariantCultureIgnoreCase))
					{
						item.Enabled = odbcConn.EnableSynonyms;
					}
					else
					{
						item.Enabled = !odbcConn.OdbcDBType.Equals("text", StringComparison.CurrentCultureIgnoreCase);
					}

					// This runs after the general rule above, so for the three procedure items it
					// overwrites that decision. Create depends on SupportProcedureSource, while
					// alter and drop need the first selected object to be a ProcedureTrl. Example:
					// on a text source with a procedure selected, alterprocedure is first disabled
					// and then ends up enabled.
					if (item.Name.Equals("createprocedure", StringComparison.CurrentCultureIgnoreCase))
					{
						item.Enabled = odbcConn.SupportProcedureSource;
					}
					else if (item.Name.Equals("alterprocedure", StringComparison.CurrentCultureIgnoreCase))
					{
						var input = entry.UIInvocationPoint.GetDataTrls();
						if (input != null && input.Length >= 1 && input[0] is ProcedureTrl)
						{
							item.Enabled = true;
						}
						else
						{
							item.Enabled = false;
						}
					}
					else if (item.Name.Equals("dropprocedure", StringComparison.CurrentCultureIgnoreCase))
					{
						var input = entry.UIInvocationPoint.GetDataTrls();
						if (input != null && input.Length >= 1 && input[0] is ProcedureTrl)
						{
							item.Enabled = true;
						}
						else
						{
							item.Enabled = false;
						}
					}

					// When the type string contains Vertica anywhere, the procedure actions are
					// relabelled as function actions. Their icon is a composite built from the
					// action slot plus the Function slot.
					if (odbcConn.OdbcDBType.IndexOf("Vertica", StringComparison.InvariantCultureIgnoreCase) >= 0)
					{
						if (item.Name.Equals("createprocedure", StringComparison.CurrentCultureIgnoreCase))
						{
							item.Caption = "Create Function";
							item.ImageIndex = CompositeImageManager.CompositeImageIndex(new int[] {
								(int)CompositeImageList.ImageSlot.Create,
								(int)CompositeImageList.ImageSlot.Function });
						}
						else if (item.Name.Equals("alterprocedure", StringComparison.CurrentCultureIgnoreCase))
						{
							item.Caption = "Alter Function...";
							item.ImageIndex = CompositeImageManager.CompositeImageIndex(new int[] {
								(int)CompositeImageList.ImageSlot.Alter,
								(int)CompositeImageList.ImageSlot.Function });
						}
						else if (item.Name.Equals("dropprocedure", StringComparison.CurrentCultureIgnoreCase))
						{
							item.Caption = "Drop Function";
							item.ImageIndex = CompositeImageManager.CompositeImageIndex(new int[] {
								(int)CompositeImageList.ImageSlot.Drop,
								(int)CompositeImageList.ImageSlot.Function });
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds a call script for exactly one selected procedure; any other selection count or
		/// object type does nothing.
		/// </summary>
		public static void ExecuteProcedure(object sender, ItemClickEventArgs e)
		{
			UIActionEntry entry = UIActionEntry.GetUIActionEntry(e.Item);
			if (entry == null)
			{
				return;
			}

			ITrl[] input = entry.UIInvocationPoint.GetDataTrls();
			if (input != null && input.Length == 1)
			{
				ProcedureTrl proc = input[0] as ProcedureTrl;
				if (proc != null)
				{
					OdbcParameterCollection parameters;

					IConnection connection = ActionsRenderer.ResolveConnection(e);

					// PostgreSQL connections take the parameter list from the procedure object
					// itself. All others ask the ODBC connection for it by schema and procedure
					// name.
					if (connection.Type == "PostgreSQL")
					{
						parameters = proc.ListOfBindVariablePostgres();
					}
					else
					{
						parameters = ((OdbcToadConnection)proc.Connection).ObtainParameters(proc.Parser.Schema, proc.Name);
					}
					ITrlScheme scheme = connection.Scheme;
					// The script opens with a comment block listing each parameter as name, ODBC
					// type and direction, one per line.
					StringBuilder sb = new StringBuilder();
				  sb.Append("/*Executing procedure ");
					sb.AppendLine(proc.Name);

					if (parameters.Count > 0)
					{
						foreach (OdbcParameter param in parameters)
						{
							sb.Append(param.ParameterName);
							sb.Append(" ");
							sb.Append(param.OdbcType.ToString());
							sb.Append(" ");
							sb.AppendLine(param.Direction.ToString());
						}
					}
					sb.AppendLine("*/");

					sb.AppendLine(" ");

					// For iSeries connections a SET PATH to the procedure owner is emitted before
					// the call.
					if (IsiSeries((OdbcToadConnection)proc.Connection))
					{
						sb.AppendLine("SET PATH " + proc.Owner.ToString() + ";");
					}

					// Vertica calls use SELECT name (args). Other types use the ODBC escape form
					// {CALL name (args)}, whose closing brace is added further down to match.
					if(((OdbcToadConnection)proc.Connection).OdbcDBType.IndexOf("Vertica", StringComparison.InvariantCultureIgnoreCase) >= 0)
					{
						sb.Append("SELECT ");
					}
					else {
						sb.Append("{CALL ");
					}

					if (scheme.NeedsQuoteInSql(connection, proc.Name))
					{
						sb.Append(scheme.Quote(connection, proc.Name, true));
					}
					else
					{
						sb.Append(proc.Name);
					}

					// Only Input and InputOutput parameters reach the prompt. If the user cancels,
					// StatementParameters throws and no editor is opened.
					object[] procParameters = null;
					if (parameters.Count > 0)
					{
						procParameters = StatementParameters(connection, parameters);
					}

					sb.Append(" ");
					sb.Append("(");
					if (procParameters != null && procParameters.Length > 0)
					{
						var strpPar = new System.Configuration.CommaDelimitedStringCollection();
						// String-typed values are first unquoted and then quoted once through the
						// scheme; other values are written as their ToString text. Example: values
						// x (string) and 5 (integer) become the scheme-quoted x followed by 5,
						// joined with commas inside the parentheses.
						foreach (System.Data.IDataParameter param in procParameters)
						{
							if (Global.IsDbTypeStringType(param.DbType))
							{
								string tmpval = scheme.Unquote(connection, param.Value.ToString(), false);
								strpPar.Add(scheme.Quote(connection, tmpval, false));
							}
							else
							{
								strpPar.Add(param.Value.ToString());
							}
						}
						sb.Append(strpPar.ToString());
					}
					if (((OdbcToadConnection)proc.Connection).OdbcDBType.IndexOf("Vertica", StringComparison.InvariantCultureIgnoreCase) >= 0)
					{
						sb.Append(")");
					}
					else {
						sb.Append(")}");
					}

					// The script always opens in a new editor bound to the resolved connection. It
					// runs at once, except on iSeries, where it is only shown.
					EditorForm doc = new EditorForm();
					doc.ReceiveSql(sb.ToString());
					doc.Connection = connection;
					Global.MainForm.AddDocument(doc);
					if (IsiSeries((OdbcToadConnection)proc.Connection) == false)
					{
						doc.ExecuteSqlStatement();
					}
				}
			}
		}

		/// <summary>
		/// True when the type is exactly "AS" (case-sensitive), or contains DB2/400 SQL or DB2_400
		/// SQL in any case.
		/// </summary>
		private static bool IsiSeries(OdbcToadConnection con)
		{
			return (con.OdbcDBType.Equals("AS") || con.OdbcDBType.IndexOf("DB2/400 SQL", StringComparison.InvariantCultureIgnoreCase) >= 0 || con.OdbcDBType.IndexOf("DB2_400 SQL", StringComparison.InvariantCultureIgnoreCase) >= 0);
		}

		/// <summary>
		/// Builds a SELECT script for one selected function and opens it in an editor without
		/// running it.
		/// </summary>
		public static void ExecuteFunction(object sender, ItemClickEventArgs e)
		{
			UIActionEntry entry = UIActionEntry.GetUIActionEntry(e.Item);
			if (entry == null)
			{
				return;
			}

			ITrl[] input = entry.UIInvocationPoint.GetDataTrls();
			if (input != null && input.Length == 1)
			{
				FunctionTrl func = input[0] as FunctionTrl;
				if (func != null)
				{
					// Parameters always come from ObtainParameters here; there is no PostgreSQL
					// branch.
					OdbcParameterCollection funcParams = ((OdbcToadConnection)func.Connection).ObtainParameters(func.Parser.Schema, func.Name);
					IConnection connection = ActionsRenderer.ResolveConnection(e);
					ITrlScheme scheme = connection.Scheme;
					StringBuilder sb = new StringBuilder();
					sb.Append("/*Executing function ");
					sb.AppendLine(func.Name);

					if (funcParams.Count > 0)
					{
						foreach (OdbcParameter param in funcParams)
						{
							sb.Append(param.ParameterName);
							sb.Append(" ");
							sb.Append(param.OdbcType.ToString());
							sb.Append(" ");
							sb.AppendLine(param.Direction.ToString());
						}
					}
					sb.AppendLine("*/");

					sb.AppendLine(" ");
					// The script is written in one fixed form whatever the connection type: a SET
					// PATH to the owner, then SELECT name (args) FROM QSYS2.QSQPTABL.
					sb.AppendLine("SET PATH " + func.Owner.ToString() + ";");

					sb.Append("SELECT ");

					if (scheme.NeedsQuoteInSql(connection, func.Name))
					{
						sb.Append(scheme.Quote(connection, func.Name, true));
					}
					else
					{
						sb.Append(func.Name);
					}

					object[] procParameters = null;
					if (funcParams.Count > 0)
					{
						procParameters = StatementParameters(connection, funcParams);
					}

					sb.Append(" ");
					sb.Append("(");
					if (procParameters != null && procParameters.Length > 0)
					{
						var strpPar = new System.Configuration.CommaDelimitedStringCollection();
						foreach (System.Data.IDataParameter param in procParameters)
						{
							if (Global.IsDbTypeStringType(param.DbType))
							{
								string tmpval = scheme.Unquote(connection, param.Value.ToString(), false);
								strpPar.Add(scheme.Quote(connection, tmpval, false));
							}
							else
							{
								strpPar.Add(param.Value.ToString());
							}
						}
						sb.Append(strpPar.ToString());
					}
					sb.Append(")");

					sb.Append(" FROM QSYS2.QSQPTABL");
					sb.AppendLine(" ");
					sb.AppendLine(";");

					EditorForm doc = new EditorForm();
					doc.ReceiveSql(sb.ToString());
					doc.Connection = connection;
					Global.MainForm.AddDocument(doc);
				}
			}
		}


		/// <summary>
		/// Returns null for a null or empty collection. Otherwise it keeps the Input and
		/// InputOutput parameters in their original order, prompts for their values and returns the
		/// dialog's parameters as an object array.
		/// </summary>
		public static object[] StatementParameters(IConnection connection, OdbcParameterCollection procParams)
		{
			if ((procParams != null) && (procParams.Count > 0))
			{
				var filteredParams = new System.Collections.Generic.List<System.Data.IDataParameter>();
				foreach (OdbcParameter procParam in procParams)
				{
					if (!procParam.Direction.Equals(ParameterDirection.Input)
						&& !procParam.Direction.Equals(ParameterDirection.InputOutput))
					{
						continue;
					}
					filteredParams.Add(procParam);
				}

				System.Data.IDataParameter[] param = filteredParams.ToArray();
				System.Data.IDataParameter[] ret;
				// The prompt is a WinForms dialog, so when called off the UI thread it is run
				// through Global.Invoke instead of directly.
				if (Global.InvokeRequired)
				{
					ret = (IDataParameter[])Global.Invoke(new InternalStatementParametersHandler(InternalStatementParameters), connection, param);
				}
				else
				{
					ret = InternalStatementParameters(connection, param);
				}

				object[] x = ret;
				return x;
			}
			return null;
		}

		private delegate System.Data.IDataParameter[] InternalStatementParametersHandler(Connection connection, System.Data.IDataParameter[] param);

		/// <summary>
		/// Shows the bind-variable dialog seeded from Global.BindVariables filtered by these
		/// parameters. On OK it stores the edited values back into Global.BindVariables and returns
		/// them. Any other result throws an abort InformationException.
		/// </summary>
		private static System.Data.IDataParameter[] InternalStatementParameters(IConnection connection, System.Data.IDataParameter[] param)
		{
			using (BindVariablesForm bf = new BindVariablesForm(connection))
			{
				bf.ParameterControl.Variables = Global.BindVariables.Filtered(param);
				if (bf.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					Global.BindVariables.Update(bf.ParameterControl.Variables);
					return bf.ParameterControl.GetParameters();
				}
				throw new InformationException(Confirmations.Abort, SystemIcons.Warning, Global.GetString("Aborted execution."));
			}
		}
	}
}
