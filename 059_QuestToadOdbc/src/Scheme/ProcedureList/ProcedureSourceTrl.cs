/*
 * Builds the Script tab for a stored procedure. It is a ShowTrl that runs the common
 * procedure-source query with parameters chosen by driver type. When the query finishes, it
 * rewrites the first result row into a full CREATE statement. The rewrite happens in the QueryDone
 * handler and branches on the driver type string; for PostgreSQL it fetches the server's
 * definition by object id instead. Source returns that PostgreSQL text directly when it is
 * available, and otherwise returns whatever the script control reads from this trl.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Runtime.CompilerServices;
using System.Text;
using Quest.FastData;
using Quest.Toad;
using Quest.Toad.Db;
using Quest.Toad.Formatting;
using Quest.Toad.NativeOdbc;
using Quest.Toad.Odbc.Dov;
using Quest.Toad.Odbc.Scheme.ColumnList;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.ProcedureList
{
	public sealed class ProcedureSourceTrl : ShowTrl, ITrlSource
	{
		readonly ProcedureTrl _procedureTrl;
		/// <summary>
		/// Single positional placeholder, bound to the procedure OID in GetPostgresProcedureSource;
		/// pg_get_functiondef returns the function's full definition text.
		/// </summary>
		string postgresGetSourceSql = "select pg_get_functiondef(?)";

		public ProcedureSourceTrl(ProcedureTrl procedureTrl)
			: base(procedureTrl.Location + "/SCRIPT", procedureTrl.Connection)
		{
			_procedureTrl = procedureTrl;
			TrlParser parser = new TrlParser(procedureTrl.Location);
			Name = Global.GetString("Script");
			Description = Global.GetString("Procedure {0}", Name);
			Sql = CommonSQLEvents.GetProcedureSource;
			// The values' order must match the placeholders of the shared source query for each
			// driver.
			Parameters = getSqlProcedureParameters(procedureTrl.Connection, parser);
			// The handler is attached here, before any execution, so every loaded row is turned
			// into script text.
			QueryDone += CreateScriptTrlQueryDone;
			ShowCallback += BaseScriptControl.CreateControl;
			HelpFile = "TS90.chm";
			HelpTopic = "Script.htm";
		}

		/// <summary>
		/// Passes through the owning procedure's OID, which is -1 when none was known.
		/// </summary>
		internal int OID { get { return _procedureTrl.OID; } }

		protected override void ExecuteQuery()
		{
			base.ExecuteQuery();
		}

		/// <summary>
		/// Matches driver names case-insensitively as substrings. Netezza binds only the object
		/// name; Teradata, PostgreSQL, Redshift, DB2/400 SQL and Vertica bind schema then object;
		/// any other driver gets null.
		/// </summary>
		private object[] getSqlProcedureParameters(IConnection conn, TrlParser parser)
		{
			if (((OdbcToadConnection)conn).OdbcDBType.IndexOf("Netezza", StringComparison.InvariantCultureIgnoreCase) >= 0)
			{
				return (new[] { parser.DatabaseObject });
			}
			if (((OdbcToadConnection)conn).OdbcDBType.IndexOf("Teradata", StringComparison.InvariantCultureIgnoreCase) >= 0 ||
				((OdbcToadConnection)conn).IsPostgreSql ||
				((OdbcToadConnection)conn).IsRedShift ||
				((OdbcToadConnection)conn).OdbcDBType.IndexOf("DB2/400 SQL", StringComparison.InvariantCultureIgnoreCase) >= 0 ||
				((OdbcToadConnection)conn).OdbcDBType.IndexOf("Vertica", StringComparison.InvariantCultureIgnoreCase) >= 0)
			{
				return (new[] { parser.Schema, parser.DatabaseObject });
			}

			return (null);
		}

		void CreateScriptTrlQueryDone(object sender, EventArgs e)
		{
			BaseSqlTrl trl = sender as BaseSqlTrl;
			// Nothing is rewritten when the query returned no rows; every branch below uses only
			// row 0.
			if (trl != null && trl.FastTable.Rows.Count > 0)
			{
				StringBuilder sb = new StringBuilder();

				// Netezza rebuilds the header from ARGUMENTS, RESULT and EXECUTEDASOWNER around
				// the PROCEDURESOURCE body, giving CREATE OR REPLACE PROCEDURE name args RETURNS
				// type EXECUTE AS OWNER|CALLER LANGUAGE NZPLSQL AS BEGIN_PROC body END_PROC;.
				if (((OdbcToadConnection)Connection).OdbcDBType.IndexOf("Netezza", StringComparison.InvariantCultureIgnoreCase) >= 0)
				{
					sb.Append("CREATE OR REPLACE PROCEDURE ");
					sb.Append(Parser.DatabaseObject);
					sb.Append(" " + trl.FastTable.Rows[0]["ARGUMENTS"]);
					sb.Append(" RETURNS " + trl.FastTable.Rows[0]["RESULT"]);
					if (Convert.ToBoolean(trl.FastTable.Rows[0]["EXECUTEDASOWNER"]))
					{
						sb.Append(" EXECUTE AS OWNER ");
					}
					else
					{
						sb.Append(" EXECUTE AS CALLER ");
					}
					sb.Append(" LANGUAGE NZPLSQL AS ");
					sb.Append("BEGIN_PROC ");
					sb.Append(trl.FastTable.Rows[0]["PROCEDURESOURCE"]);
					sb.Append(" END_PROC;");
					trl.FastTable.Rows[0]["PROCEDURESOURCE"] = SqlFormatter.FormatText(((OdbcToadConnection)Connection).Parser, sb.ToString());
					// Each branch renames the column it rewrote to Text, so the script sits under
					// one column name whatever the driver.
					trl.FastTable.Columns["PROCEDURESOURCE"].ColumnName = "Text";
				}
				else if (((OdbcToadConnection)Connection).OdbcDBType.IndexOf("teradata", StringComparison.InvariantCultureIgnoreCase) >= 0)
				{
					FastTable ft = null;
					// For Teradata the first cell holds a statement that is run on a shared
					// connection; the rows it returns are text fragments, concatenated in order.
					string showSql = trl.FastTable.Rows[0][0].ToString();
					NativeOdbcConnection conn = (NativeOdbcConnection)Connection.Db(ConnectionType.Shared);
					ft = conn.ExecuteSQL(showSql);
					Connection.RollbackConnection(conn);
					Connection.Release(conn);
					if (ft != null)
					{
						foreach (FastRow fr in ft.Rows)
						{
							sb.Append(fr[0]);
						}
					}
					trl.FastTable.Rows[0][0] = SqlFormatter.FormatText(((OdbcToadConnection)Connection).Parser, sb.ToString());
					trl.FastTable.Columns[0].ColumnName = "Text";
				}
				else if (((OdbcToadConnection)Connection).OdbcDBType.IndexOf("DB2/400 SQL", StringComparison.InvariantCultureIgnoreCase) >= 0)
				{
					TrlParser parser = new TrlParser(_procedureTrl.Location);
					NativeOdbcConnection conn = (NativeOdbcConnection)Connection.Db(ConnectionType.Shared);
					// DB2/400 takes parameters from the ODBC procedure-columns catalog. Result
					// sets, determinism, language, data access and savepoint level come from the
					// first query row.
					FastTable ft = conn.GetProcedureColumns(parser.Schema, parser.DatabaseObject);
					Connection.RollbackConnection(conn);
					Connection.Release(conn);
					sb.Append("CREATE PROCEDURE ");
					sb.Append(Parser.DatabaseObject);
					sb.Append(" (");
				
					// Parameters
					foreach (FastRow fRow in ft.Rows)
					{
						// Mode keywords come from COLUMN_TYPE_NAME; any other value adds no
						// keyword, but the column is still written.
						switch (fRow["COLUMN_TYPE_NAME"].ToString().ToUpper())
						{
							case ("INPUT"):
								sb.Append("IN ");
								break;
							case ("OUTPUT"):
								sb.Append("OUT ");
								break;
							case ("INPUT/OUTPUT"):
								sb.Append("INOUT ");
								break;
						}
						sb.Append(fRow["COLUMN_NAME"]);
						sb.Append(" ");
						sb.Append(ColumnTrl.ContructDatatype(fRow));
						sb.Append(", ");
					}
					// Removes the trailing comma and space. With no parameters the list stays
					// empty, which gives CREATE PROCEDURE name ().
					if (ft.Rows.Count > 0) sb.Remove(sb.Length - 2, 2); //remove last comma
					sb.Append(") ");
					sb.Append(Environment.NewLine);
					// Result sets
					int resultsets = Convert.ToInt32(trl.FastTable.Rows[0]["RESULT_SETS"]);
					// The clause is written only for a positive count; for example, 2 gives RESULT
					// SETS 2.
					if (resultsets > 0)
					{
						sb.Append("RESULT SETS ");
						sb.Append(resultsets);
						sb.Append(Environment.NewLine);
					}
					// Deterministic
					if (trl.FastTable.Rows[0]["IS_DETERMINISTIC"].Equals("NO"))
					{
						// Only the value NO produces NOT DETERMINISTIC; any other value leaves
						// DETERMINISTIC.
						sb.Append("NOT ");
					}
					sb.Append("DETERMINISTIC ");
					sb.Append(Environment.NewLine);
					sb.Append("LANGUAGE ");
					sb.Append(trl.FastTable.Rows[0]["ROUTINE_BODY"]);
					sb.Append(Environment.NewLine);
					sb.Append(trl.FastTable.Rows[0]["SQL_DATA_ACCESS"]);
					sb.Append(" SQL DATA");
					sb.Append(Environment.NewLine);
					// Likewise, only NO selects OLD SAVEPOINT LEVEL.
					if (trl.FastTable.Rows[0]["NEW_SAVEPOINT_LEVEL"].Equals("NO"))
					{
						sb.Append("OLD SAVEPOINT LEVEL");
					}
					else
					{
						sb.Append("NEW SAVEPOINT LEVEL");
					}
					sb.Append(Environment.NewLine);
					// Unlike the Netezza and Teradata branches, this text is not passed through
					// the SQL formatter.
					sb.Append(trl.FastTable.Rows[0]["ROUTINE_DEFINITION"]);
					//Text
					trl.FastTable.Rows[0][0] = sb.ToString();
					trl.FastTable.Columns[0].ColumnName = "Text";
				}
				else if (((OdbcToadConnection)Connection).OdbcDBType.IndexOf("Vertica", StringComparison.InvariantCultureIgnoreCase) >= 0)
				{
					// Vertica wraps function_definition as the body of CREATE OR REPLACE FUNCTION
					// schema.name (argument types) RETURN type AS BEGIN ... END;.
					sb.Append("CREATE OR REPLACE FUNCTION ");
					sb.Append(Parser.Schema);
					sb.Append(".");
					sb.Append(Parser.DatabaseObject);
					sb.Append(" (" + trl.FastTable.Rows[0]["function_argument_type"] + ")");
					sb.Append(Environment.NewLine);
					sb.Append(" RETURN " + trl.FastTable.Rows[0]["function_return_type"]);
					sb.Append(Environment.NewLine);
					sb.Append("AS");
					sb.Append(Environment.NewLine);
					sb.Append("BEGIN");
					sb.Append(Environment.NewLine);
					sb.Append(trl.FastTable.Rows[0]["function_definition"] + ";");
					sb.Append(Environment.NewLine);
					sb.Append("END;");
					trl.FastTable.Rows[0]["function_definition"] = sb.ToString();
					trl.FastTable.Columns["function_definition"].ColumnName = "Text";
				}
				else if (Connection.Type == "PostgreSQL" && _procedureTrl.OID >= 0)
				{
					// A PostgreSQL procedure with a known OID takes the server's definition; an
					// empty result leaves the queried row unchanged.
					var source = GetPostgresProcedureSource(_procedureTrl.OID);
					if (!string.IsNullOrEmpty(source))
					{
						trl.FastTable.Rows[0][0] = SqlFormatter.FormatText(((OdbcToadConnection)Connection).Parser, source);
						trl.FastTable.Columns[0].ColumnName = "Text";
					}
				}
				// Marks the edited cells as unchanged, so the rewritten row is not treated as a
				// pending edit.
				trl.FastTable.AcceptChanges();
			}
		}

		public string Source
		{
			get
			{
				// Same PostgreSQL shortcut as the query handler, so callers get the definition
				// without running the tab's query.
				if (Connection.Type == "PostgreSQL" && _procedureTrl.OID >= 0)
				{
					var source = GetPostgresProcedureSource(_procedureTrl.OID);
					if (!string.IsNullOrEmpty(source)) return source;
				}
				return BaseScriptControl.GetTextFromTrl(this);
			}
		}

		internal string GetPostgresProcedureSource(int oid)
		{
			try
			{
				// The OID fills the single placeholder; the first cell of the first returned table
				// is the definition.
				ToadDataAdapter dataAdapter = (ToadDataAdapter)Connection.Adapter(postgresGetSourceSql, oid);
				var tables = dataAdapter.Fill();
				FastTable procParams = tables[0];
				var source = procParams.Rows[0][0].ToString();
				return source;
			}
			catch
			{
				// Any failure, including an empty result, yields an empty string, which both
				// callers treat as no source.
				return string.Empty;
			}
		}

		public string RecreateSource
		{
			// Recreate text is not offered here; ProcedureTrl builds its own through Source.
			get { throw new NotSupportedException(); }
		}
	}
}
