/*
 * Builds SQL scripts for function objects and opens each in a new editor document. AlterFunction
 * writes a drop statement, the function's stored source and a grants section; GrantStatement
 * produces that section by passing each permission row of the function to GetGrantScript, which
 * can call GetPermission to look up a column list. ExecuteFunction reads the function's parameters
 * from the connection, asks for input values through StatementParameters and the bind-variables
 * dialog in InternalStatementParameters, builds a select call and runs it at once. Statements are
 * kept apart by the connection's batch terminator.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Quest.Toad.ActionManagement;
using Quest.Toad.Db;
using Quest.Toad.Editor;
using Quest.Toad.SAP.Doe.ASE.Function;
using Quest.Toad.SAP.Trl.ASE.Function;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Actions
{
	public class FunctionAction
	{
		

		/// <summary>
		/// Only the first element of trls is scripted; an empty array or a null first element
		/// returns without opening an editor.
		/// </summary>
		public static void AlterFunction(object sender, ITrl[] trls)
		{
			if (trls.Length == 0)
				return;
			ITrl trl = trls[0];

			if (trl == null)
				return;

			// The cast expects the ASE FunctionTrl; any other ITrl type here throws
			// InvalidCastException.
			FunctionTrl functionTrl = (FunctionTrl)trl;

			StringBuilder alterScript = new StringBuilder();
			// Extra[0] is used as the owner; with owner dbo, name f1 and terminator go this gives
			// "drop function dbo.f1", a newline, then "go".
			alterScript.AppendFormat("drop function {0}.{1}\n{2}\n", functionTrl.Parser.Extra[0], functionTrl.Name, trl.Connection.BatchTerminator);
			alterScript.AppendLine(functionTrl.Source);

			// The terminator after the source makes the recreated function its own batch, so the
			// grants that follow run after it exists.
			alterScript.AppendLine(trl.Connection.BatchTerminator);

			alterScript.Append(GrantStatement(trl));

			EditorForm form = new EditorForm();

			form.ReceiveSql(alterScript.ToString());

			// A target database is preselected only when the action comes from the object palette
			// and its current type has a non-empty schema.
			if (sender != null && sender is Quest.Toad.DatabaseBrowser.ObjectPaletteControl)
			{
				Quest.Toad.DatabaseBrowser.ObjectPaletteControl pal = (Quest.Toad.DatabaseBrowser.ObjectPaletteControl)sender;
				string db = pal.CurrentTypeTrl.Parser.Schema;
				if (!string.IsNullOrEmpty(db))
				{
					form.SelectedDatabase = db;
				}
			}

			Global.MainForm.AddDocument(form);
		}

		/// <summary>
		/// The header line is written even when no grant rows exist, and it is all that is returned
		/// for an ITrl that is not an ASE FunctionTrl.
		/// </summary>
		public static string GrantStatement(ITrl trl)
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("/***** Grants *****/");

			if (trl is FunctionTrl)
			{
				ITrl trl1 = ((FunctionTrl)trl).FunctionPermissions;
				// The permissions trl is cast to SybaseShowTrlNoCache to reach its row table.
				FastData.FastTable fastTable = ((Trl.SybaseShowTrlNoCache)trl1).FastTable;
				foreach (FastData.FastRow fastRow in fastTable.Rows)
				{
                    // Every row is tried against EXECUTE with ID 224; rows with any other action
                    // give an empty string and add nothing.
                    sb.Append(GetGrantScript(trl, "EXECUTE", 224, fastRow));
				}
			}

			return sb.ToString();
		}

		/// <summary>
		/// Returns one grant statement for a row whose action matches, or an empty string. A failed
		/// parse leaves permissionType at 0, so text actions still match by name: "224" and
		/// "execute" both match here.
		/// </summary>
		private static string GetGrantScript(ITrl trl, string permissionName, int permissionID, FastData.FastRow row)
		{
			int permissionType;
			int.TryParse(row["action"].ToString(), out permissionType);
			StringBuilder sb = new StringBuilder();
            if (permissionID.Equals(permissionType) || permissionName.Equals(row["action"].ToString(), StringComparison.InvariantCultureIgnoreCase))
            {
				// Protect type 0 or "with grant" writes a grant with grant option; 1 or "grant"
				// writes a plain grant; any other value writes nothing.
				if (row["protecttype"].ToString().Equals("0") || row["protecttype"].ToString().Equals("with grant"))
				{
					// For a non-USER trl the object is the trl itself and the grantee comes from
					// the row's name column; for a USER trl the object comes from the row's owner
					// and object_name and the grantee from its grantee column.
					if (!trl.Parser.Type.Equals("USER"))
					{
						string Owner = trl.Parser.Extra[0];
						string Name = trl.Parser.DatabaseObject;
                        // Owner and name are quoted only when the scheme says they need it.
                        Owner = trl.Connection.Scheme.NeedsQuoteInSql(trl.Connection, Owner) ? trl.Connection.Scheme.Quote(trl.Connection, Owner, true) : Owner;
                        Name = trl.Connection.Scheme.NeedsQuoteInSql(trl.Connection, Name) ? trl.Connection.Scheme.Quote(trl.Connection, Name, true) : Name;

                        // Placeholder {4} puts the column list from GetPermission between the
                        // object and "to"; for EXECUTE that list is empty, giving "grant EXECUTE
                        // on dbo.f1  to u1 with grant option".
                        sb.AppendFormat("grant {0} on {1}.{2} {4} to {3} with grant option\n{5}\n", permissionName, Owner, Name,
                            row["name"].ToString(), GetPermission(trl, permissionName, row["name"].ToString()), trl.Connection.BatchTerminator);
					}
					else
					{
						string Owner = row["owner"].ToString();
						string Name = row["object_name"].ToString();
                        Owner = trl.Connection.Scheme.NeedsQuoteInSql(trl.Connection, Owner) ? trl.Connection.Scheme.Quote(trl.Connection, Owner, true) : Owner;
                        Name = trl.Connection.Scheme.NeedsQuoteInSql(trl.Connection, Name) ? trl.Connection.Scheme.Quote(trl.Connection, Name, true) : Name;
                        // A row with no column column, or with column "all" in any case, grants on
                        // the whole object; otherwise the column name is put in parentheses after
                        // the object.
                        if (!row.Table.Columns.Contains("column") || row["column"].ToString().Equals("all", StringComparison.InvariantCultureIgnoreCase))
                        {
                            sb.AppendFormat("grant {0} on {1}.{2} to {3} with grant option\n{4}\n", permissionName, Owner, Name,
                                row["grantee"].ToString(), trl.Connection.BatchTerminator);
                        }
                        else
                        {
                            sb.AppendFormat("grant {0} on {1}.{2}({4}) to {3} with grant option\n{5}\n", permissionName, Owner, Name,
                                row["grantee"].ToString(), row["column"], trl.Connection.BatchTerminator);
                        }
					}
				}
				else if (row["protecttype"].ToString().Equals("1") || row["protecttype"].ToString().Equals("grant"))
				{
					if (!trl.Parser.Type.Equals("USER"))
					{
						string Owner = trl.Parser.Extra[0];
						string Name = trl.Parser.DatabaseObject;
                        Owner = trl.Connection.Scheme.NeedsQuoteInSql(trl.Connection, Owner) ? trl.Connection.Scheme.Quote(trl.Connection, Owner, true) : Owner;
                        Name = trl.Connection.Scheme.NeedsQuoteInSql(trl.Connection, Name) ? trl.Connection.Scheme.Quote(trl.Connection, Name, true) : Name;

                        sb.AppendFormat("grant {0} on {1}.{2} {4} to {3} \n{5}\n", permissionName, Owner, Name,
                            row["name"].ToString(), GetPermission(trl, permissionName, row["name"].ToString()), trl.Connection.BatchTerminator);
					}
					else
					{
						string Owner = row["owner"].ToString();
						string Name = row["object_name"].ToString();
                        Owner = trl.Connection.Scheme.NeedsQuoteInSql(trl.Connection, Owner) ? trl.Connection.Scheme.Quote(trl.Connection, Owner, true) : Owner;
                        Name = trl.Connection.Scheme.NeedsQuoteInSql(trl.Connection, Name) ? trl.Connection.Scheme.Quote(trl.Connection, Name, true) : Name;
                        if (!row.Table.Columns.Contains("column") || (row.Table.Columns.Contains("column") && row["column"].ToString().Equals("all", StringComparison.InvariantCultureIgnoreCase)))
                        {
                            sb.AppendFormat("grant {0} on {1}.{2} to {3}\n{4}\n", permissionName, Owner, Name,
                                row["grantee"].ToString(), trl.Connection.BatchTerminator);
                        }
                        else
                        {
                            sb.AppendFormat("grant {0} on {1}.{2}({4}) to {3}\n{5}\n", permissionName, Owner, Name,
                                row["grantee"].ToString(), row["column"], trl.Connection.BatchTerminator);
                        }
					}
				}
			}

			return sb.ToString();
		}

		/// <summary>
		/// Returns a parenthesised column list for Select, Update and References (exact case) or
		/// Decrypt (any case), and an empty string for every other type. It queries permissions for
		/// the given user and keeps columns, other than "All", whose action equals type.
		/// </summary>
		public static string GetPermission(ITrl trl, string type, string user)
		{
			if (type == "Select" || type == "Update" || type == "References" || "Decrypt".Equals(type, StringComparison.InvariantCultureIgnoreCase))
			{
				string loc = trl.Location + "/PERMISSIONS";
				Quest.Toad.Trl.SqlTrl sqlTrl = new Quest.Toad.Trl.SqlTrl(loc, trl.Connection);
				sqlTrl.Name = "Permissions";
                sqlTrl.Sql = SQL.InitSql.PermissionInfoForUserSql;
                // The owner-qualified name is passed only when Extra has more than one element and
                // its first is non-empty; otherwise the bare name is used.
                if (trl.Parser.Extra != null && trl.Parser.Extra.Length > 1 && !string.IsNullOrEmpty(trl.Parser.Extra[0]))
                {
                    sqlTrl.Parameters = new object[] { string.Format("{0}.{1}", trl.Parser.Extra[0], trl.Name), user };
                }
                else
                {
                    sqlTrl.Parameters = new object[] { trl.Name, user };
                }

				// The cache is invalidated so that reading Data runs the query for these
				// parameters.
				sqlTrl.InvalidateCache();
				
				StringBuilder columns = new StringBuilder();
				FastData.FastTable dataTable = sqlTrl.Data as FastData.FastTable;
				if (dataTable.Rows.Count == 0)
				{
					return "";
				}
                foreach (FastData.FastRow dataRow in dataTable.Rows)
                {
                    if (!dataRow["column"].ToString().Equals("All") && dataRow["action"].ToString().Equals(type))
                    {
                        columns.Append(dataRow["column"].ToString());
                        columns.Append(",");
                    }
                }

				// Rows c1 and c2, both with action Select, give "c1,c2,"; the last comma is cut,
				// returning "(c1,c2 ) ".
				var cols = columns.ToString();
				StringBuilder privs = new StringBuilder();
				if (!string.IsNullOrEmpty(cols))
					return privs.Append("(" + cols.Substring(0, cols.Length - 1) + " ) ").ToString();
				else
					return "";
			}
			return "";
		}

        /// <summary>
        /// Builds and runs a select call for the one function selected; with no action entry, or
        /// with other than one data trl, nothing happens.
        /// </summary>
        public static void ExecuteFunction(object sender, ItemClickEventArgs e)
        {
            UIActionEntry currentUiActionEntry = UIActionEntry.GetUIActionEntry(e.Item);
            if (currentUiActionEntry == null) return;
            ITrl[] arrDataTrls = currentUiActionEntry.UIInvocationPoint.GetDataTrls();

            // a trl associated with the NavTree and Object palette must be an ITrl and within the Object palette there should be only one
            if (arrDataTrls != null && arrDataTrls.Length == 1)
            {
                ITrl trl = arrDataTrls[0];
                List<IDataParameter> procParams = null;
                // ASE and SA function trls are passed to different ObtainFunctionParameters
                // overloads on the Sybase connection.
                if (trl is Quest.Toad.SAP.Trl.ASE.Function.FunctionTrl)
                {
                    procParams = ((SybaseConnection)trl.Connection).ObtainFunctionParameters(((Quest.Toad.SAP.Trl.ASE.Function.FunctionTrl)trl));
                }
                else if (trl is Quest.Toad.SAP.Trl.SA.Function.FunctionTrl)
                {
                    procParams = ((SybaseConnection)trl.Connection).ObtainFunctionParameters((Quest.Toad.SAP.Trl.SA.Function.FunctionTrl)trl);
                }
                ITrlScheme scheme = trl.Connection.Scheme;

                // The script opens with a comment block naming the function and listing each
                // parameter's name, DbType and direction.
                StringBuilder functionScript = new StringBuilder();
                functionScript.Append("/*Executing function ");
                functionScript.AppendLine(trl.Name);

                if (procParams.Count > 0)
                {
                    foreach (IDataParameter procParam in procParams)
                    {
                        functionScript.Append(procParam.ParameterName);
                        functionScript.Append(" ");
                        functionScript.Append(procParam.DbType.ToString());
                        functionScript.Append(" ");
                        functionScript.AppendLine(procParam.Direction.ToString());
                    }
                }
                functionScript.AppendLine("*/");
                functionScript.AppendLine(" ");

                // Only for the Sybase provider is the script prefixed with a use of the function's
                // database and a terminator, and closed with a terminator.
                if (trl.Connection.Provider is SybaseProvider)
                {
                    functionScript.AppendFormat("use {0}\n{1}\n\n", trl.Parser.Schema, trl.Connection.BatchTerminator);
                }
                functionScript.Append("select ");

                // The function name is quoted when the scheme requires it; the owner from Extra[0]
                // is written as it stands.
                if (scheme.NeedsQuoteInSql(trl.Connection, trl.Name))
                {
                    functionScript.AppendFormat("{0}.{1}", trl.Parser.Extra[0], scheme.Quote(trl.Connection, trl.Name, true));
                }
                else
                {
                    functionScript.AppendFormat("{0}.{1}", trl.Parser.Extra[0], trl.Name);
                }
                object[] parameters = null;
                // StatementParameters shows the input dialog and throws when it is cancelled, so a
                // cancel ends the action before any editor opens.
                if (procParams.Count > 0)
                {
                    parameters = StatementParameters(trl.Connection, procParams);
                }
                if (parameters != null && parameters.Length > 0)
                {
                    CommaDelimitedStringCollection commaDelStrParams = new CommaDelimitedStringCollection();
                    // A null value is written as NULL; string types are unquoted and then quoted
                    // again, so a value typed with quotes is not quoted twice; other values are
                    // written with ToString.
                    foreach (IDataParameter p in parameters)
                    {
                        if (p.Value == null)
                        {
                            commaDelStrParams.Add("NULL");
                            continue;
                        }
                        if (Global.IsDbTypeStringType(p.DbType))
                        {
                            string unquotedParam = scheme.Unquote(trl.Connection, p.Value.ToString(), false);
                            commaDelStrParams.Add(scheme.Quote(trl.Connection, unquotedParam, false));
                        }
                        else
                        {
                            commaDelStrParams.Add(p.Value.ToString());
                        }
                    }
                    functionScript.Append(" ");
                    functionScript.Append("(" + commaDelStrParams.ToString() + ")");
                }
                else
                {
                    // A function with no input values is called with empty parentheses.
                    functionScript.Append("()");
                }

                if (trl.Connection.Provider is SybaseProvider)
                {
                    functionScript.AppendFormat("\n{0}\n", trl.Connection.BatchTerminator);
                }

                EditorForm form = new EditorForm();
                form.ReceiveSql(functionScript.ToString());
                // The connection is set before the document is added and run, so the script
                // executes against the function's own connection.
                form.Connection = trl.Connection;
                Global.MainForm.AddDocument(form);

                form.ExecuteSqlScript();
            }
        }

        /// <summary>
        /// Keeps only Input and InputOutput parameters, since the select call passes only the
        /// values the caller supplies.
        /// </summary>
        public static object[] StatementParameters(IConnection connection, List<IDataParameter> procParams)
        {
            IDataParameter[] sqlParams =
                (from param in procParams.Cast<IDataParameter>()
                 where param.Direction.Equals(ParameterDirection.Input) || param.Direction.Equals(ParameterDirection.InputOutput)
                 select param).ToArray<IDataParameter>();
            IDataParameter[] parameters = InternalStatementParameters(connection, sqlParams);
            return parameters;
        }

        private static IDataParameter[] InternalStatementParameters(IConnection connection, IDataParameter[] param)
        {
            // With no inputs an empty array is returned and no dialog is shown.
            if (param.Length == 0)
            {
                return (new List<IDataParameter>()).ToArray();
            }

            BindVariablesForm bindVariablesForm = new BindVariablesForm(connection);
            try
            {
                // The dialog lists the global bind variables filtered to these parameters, with
                // every value reset to DBNull.
                bindVariablesForm.ParameterControl.Variables = Global.BindVariables.Filtered(param);
                foreach (DataRow row in bindVariablesForm.ParameterControl.Variables.Rows)
                {
                    row["Value"] = DBNull.Value;
                }

                // On OK the edited values are accepted and written back to the global bind
                // variables before the parameters are returned; any other result throws an
                // InformationException, and the finally block disposes the dialog either way.
                if (bindVariablesForm.ShowDialog() == DialogResult.OK)
                {
                    bindVariablesForm.ParameterControl.Variables.AcceptChanges();
                    Global.BindVariables.Update(bindVariablesForm.ParameterControl.Variables);
                    return bindVariablesForm.ParameterControl.GetParameters();
                }
                throw new Exceptions.InformationException(Gui.Confirmations.Confirmations.Halt, SystemIcons.Warning, Global.GetString("Aborted execution."));
            }
            finally
            {
                bindVariablesForm.Dispose();
            }
        }
    }
}
