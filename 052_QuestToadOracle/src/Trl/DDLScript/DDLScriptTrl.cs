/*
 * Produces a DDL script for one database object using Oracle's DBMS_METADATA package, and returns
 * it as a one-row table with a single Text column. The constructor maps the URI's object type onto
 * the type names DBMS_METADATA expects, and chooses the schema and object name to send.
 * GenerateDdl runs for the background data or for DDLScript. It takes a background connection,
 * checks once per connection path that the package can be used, and fetches the object's DDL, then
 * dependent DDL for its type. Every part is added to the shared ddlScript field, which is then
 * reformatted by several text passes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Quest.FastData;
using Quest.QP5;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Formatting;
using Quest.Toad.Oracle.Doe.Utils;
using Quest.Toad.Oracle.Dov;
using Quest.Toad.Oracle.Trl.MaterializedViewLogs;
using Quest.Toad.Oracle.Trl.Tables;
using Quest.Toad.Parser;
using Quest.Toad.Processing;
using Quest.Toad.Trl;
using Quest.Toad.Util;

using Devart.Data.Oracle;

namespace Quest.Toad.Oracle.Trl.DDLScript
{
	public sealed class DDLScriptTrl : BackgroundCachedTrl, ITrlShowExtended
	{
		/// <summary>
		/// This dictionary is shared by all instances and guarded by locking on itself. It is keyed
		/// by connection path, and its value is null when generation is possible, otherwise the
		/// message saying why it is not.
		/// </summary>
		private static Dictionary<string, string> packageAvailable = new Dictionary<string, string>();

		public DDLScriptTrl(string trl, IConnection conn) : base(trl, conn)
		{
			Name = Global.GetString("Script");
			var parser = new TrlParser(trl);
			objectType = parser.Type;

			// For tables, the second extra URI segment holds the table type, and only the value
			// IOT changes behaviour later: it skips dependent DDL.
			if (objectType == "TABLE" && parser.Extra != null && parser.Extra.Length > 1)
			{
				tableType = parser.Extra[1];
			}

			if (objectType == "SEQUENCES")
			{
				objectType = "SEQUENCE";
			}
			objectName = parser.DatabaseObject;
			schemaName = parser.Schema;
			// A schema node is scripted as a USER whose name is the schema, with an empty owner.
			if (objectType == "SCHEMA")
			{
				objectType = "USER";
				schemaName = string.Empty;
				objectName = parser.Schema;
			}

			// Directories are passed with an empty owner.
			if (objectType == "DIRECTORY")
			{
				schemaName = string.Empty;
			}

			if (objectType == "DATABASELINK")
			{
				objectType = "DB_LINK";
				schemaName = parser.Schema;
				objectName = parser.DatabaseObject;
			}

			if (objectType == "MATERIALIZEDVIEW")
			{
				objectType = "MATERIALIZED_VIEW";
			}

			if (objectType == "MATERIALIZEDVIEWLOG")
			{
				// The name passed to DBMS_METADATA comes from column 2 of the first row of the
				// log's info query, so that query must return at least one row.
				var mviewLogTrl = new MaterializedViewLogInfoTrl(parser.BaseTrl + "/" + parser.Type + "/" + parser.Schema + "/" + parser.DatabaseObject, conn);
				objectName = mviewLogTrl.FastTable.Rows[0][2].ToString();
				objectType = "MATERIALIZED_VIEW_LOG";
			}

			if (objectType == "USERDEFINEDTYPE")
			{
				objectType = "TYPE";
				schemaName = parser.Schema;
				objectName = parser.DatabaseObject;
			}
		}

		protected override object BackgroundData
		{
			get { return GenerateDdl(); }
		}

		private FastTable GenerateDdl()
		{
			using (var busy = new Quest.Toad.Processing.Busy())
			{
				// Every GetDdl and GetGrantedDdl call below queries through this field, so it must
				// be set before any of them run.
				internalConnection = (IDbConnection)Connection.Db(ConnectionType.Background);
				try
				{
					if (DbmsPackageAvailable())
					{
						// Dependent DDL is fetched only after the object's own DDL succeeds; if
						// that fails, ddlScript holds the privilege message instead.
						var success = GetObjectDdl();
						if (success)
						{
							GetDependentDdl();
						}
					}
					// Whether or not the package check passed, a table is built from whatever
					// ddlScript holds at this point, including a cached reason message.
					return ConvertDdlToDataTable();
				}
				finally
				{
					// Rollback comes before release, so nothing done on this background connection
					// stays open when it returns to the pool.
					Connection.RollbackConnection(internalConnection);
					Connection.Release(internalConnection);
				}
			}
		}

		private bool GetObjectDdl()
		{
			var success = GetDdl(getDdlSql, objectType);
			if (!success)
			{
				// This flag makes ConvertDdlToDataTable return the message as it is, without
				// formatting.
				objectError = true;
				var sb = new StringBuilder();
				sb.Append("The requested database object information has not been retrieved.\n");
				sb.Append("Object information is retrieved by SYS.DBMS_METADATA.\n");
				sb.Append("Check to see that you have privileges for this package.");
				ddlScript = sb.ToString();
			}
			return success;
		}

		private void GetDependentDdl()
		{
			// Types not listed here get a note saying generation is not implemented; materialized
			// view logs, and tables of type IOT, add nothing further.
			switch (objectType)
			{
				case "TABLE":
					if (tableType != "IOT")
					{
						GetTableDependentDdl();
					}
					break;
				case "MATERIALIZED_VIEW_LOG":
					break;
				case "VIEW":
					GetTableDependentDdl();
					break;
				case "INDEX":
					GetIndexDependentDdl();
					break;
				case "SEQUENCE":
					GetSequenceDependentDdl();
					break;
				case "USER":
					GetUserGrantsDdl();
					break;
				case "DIRECTORY":
					GetDirectoryGrants();
					break;
				case "DB_LINK":
					GetDbLinkDependentDdl();
					break;
				default:
					ddlScript += "\n\n\nDDL Generation for " + objectType + " has not been implemented.\n";
					break;
			}
		}

		private void GetDirectoryGrants()
		{
			GetDdl(getDependentSql, "OBJECT_GRANT");
			GetDdl(getDependentSql, "SYSTEM_GRANT");
		}

		private void GetTableDependentDdl()
		{
			// Sections are added in this order after the object's own DDL: comments, indexes,
			// synonyms, constraints, foreign keys, then grants.
			GetDdl(getDependentSql, "COMMENT");
			GetDdl(getDependentSql, "INDEX");
			GetSynonys();
			GetDdl(getDependentSql, "CONSTRAINT");
			GetDdl(getDependentSql, "REF_CONSTRAINT");
			GetDdl(getDependentSql, "OBJECT_GRANT");
		}

		private static void GetIndexDependentDdl()
		{
		}

		private void GetSequenceDependentDdl()
		{
			GetSynonys();
			GetDdl(getDependentSql, "OBJECT_GRANT");
		}

		private void GetUserGrantsDdl()
		{
			GetGrantedDdl("TABLESPACE_QUOTA");
			GetGrantedDdl("ROLE_GRANT");
			GetGrantedDdl("DEFAULT_ROLE");
			GetGrantedDdl("SYSTEM_GRANT");
			GetGrantedDdl("OBJECT_GRANT");
		}

		private void GetSynonys()
		{
			// GetDdl reads objectName and schemaName, so each synonym briefly replaces them, and
			// the originals are restored after the loop.
			var originalObjectName = objectName;
			var ow = schemaName;
			var parser = new TrlParser(this);
			if (parser.Extra != null)
			{
				parser.Extra[0] = string.Empty;
			}
			var css = TableSynonymTrl.CreateTrl(parser.ToString(), Connection, "");
			var synonyms = ((BaseSqlTrl)css).FastTable;
			foreach (FastRow synonym in synonyms.Rows)
			{
				schemaName = synonym["OWNER"].ToString();
				// The synonym list may name its column SYNONYM_NAME or SYNONYM NAME. If neither
				// exists, the previous objectName is used for that row.
				if (synonym.Table.Columns.Contains("SYNONYM_NAME"))
				{
					objectName = synonym["SYNONYM_NAME"].ToString();
				}
				else if (synonym.Table.Columns.Contains("SYNONYM NAME"))
				{
					objectName = synonym["SYNONYM NAME"].ToString();
				}
				GetDdl(getDdlSql, "SYNONYM");
			}
			objectName = originalObjectName;
			schemaName = ow;
		}

		private static void GetDbLinkDependentDdl()
		{
		}

		private static string EscapeLiteral(string value)
		{
			// Doubling single quotes lets the owner sit inside the '{2}' literal; for example O'X
			// becomes O''X. Null stays null.
			return value == null ? null : value.Replace("'", "''");
		}

		private bool GetDdl(string sql, string type)
		{
			var success = true;
			try
			{
				try
				{
					var oraConnection = (Connection)Connection;
					// Placeholders: {0} is the metadata type, {1} is the object name already
					// quoted as a literal, and {2} is the escaped owner.
					using (var dataReader = oraConnection.Query(internalConnection, string.Format(sql, type, DoeUtils.QuoteLiteralname(objectName), EscapeLiteral(schemaName))))
					{
						var rowReader = oraConnection.CreateRowReader(dataReader, new FastReadOptions());
						// Only the Text column of the first row is read; a missing row or empty
						// text adds nothing, but the separator below is still added.
						var row = rowReader.ReadLightRow();
						var value = row != null ? row["Text"] as string : null;
						if (!string.IsNullOrEmpty(value))
						{
							ddlScript += value;
						}
						// The "\n \n" separator is added at most once at the end of each section;
						// ConvertDdlToDataTable later turns each one into a statement terminator.
						if (!ddlScript.EndsWith("\n \n"))
						{
							ddlScript += "\n \n";
						}
					}
				}
				catch (TargetInvocationException ex)
				{
					// The driver can report Oracle errors wrapped by reflection. Rethrowing the
					// inner error lets the outer handler treat them like any other Oracle error.
					if (ex.InnerException is OracleException)
					{
						throw ex.InnerException;
					}
					throw;
				}
			}
			catch (OracleException ex)
			{
				success = false;
				// Any Oracle error marks this call as failed and invalidates the cache, whether or
				// not its message is added to the script.
				InvalidateCache();
				// ignore no privileges and user not exist in grant filtering
				if ((ex.Code != 31604) && (ex.Code != 31608))
				{
					ddlScript += ex.Message + "\n\n";
				}
				// code 200 is reported when the command timed out
				if (ex.Code == 200)
				{
					// On a timeout, everything gathered so far is replaced by this message instead
					// of being added to.
					ddlScript = "The Oracle command executed did not respond and timed out. ";
				}
			}
			return success;
		}

		private void GetGrantedDdl(string type)
		{
			try
			{
				try
				{
					var oraConnection = (Connection)Connection;
					using (var dataReader = oraConnection.Query(internalConnection, string.Format(getGrantedSql, type, EscapeLiteral(objectName))))
					{
						// Unlike GetDdl, this reads Rows[0] directly, adds no separator after its
						// text, returns no success flag and does not invalidate the cache.
						var dataLoader = oraConnection.CreateTableLoader(dataReader, new FastReadOptions());
						dataLoader.LoadRow();
						var val = dataLoader.Table.Rows[0]["Text"] as string;
						if (!string.IsNullOrEmpty(val))
						{
							ddlScript += val;
						}
					}
				}
				catch (TargetInvocationException ex)
				{
					if (ex.InnerException is OracleException)
					{
						throw ex.InnerException;
					}
					throw;
				}
			}
			catch (OracleException ex)
			{
				//ignore no privileges and user not exist in grant filtering
				if ((ex.Code != 31604) && (ex.Code != 31608))
				{
					ddlScript += ex.Message + "\n\n";
				}
			}
		}

		private FastTable ConvertDdlToDataTable()
		{
			var dataTable = new FastTable();
			var dataColumn = new FastColumn("Text", Type.GetType("System.String"));
			dataTable.Columns.Add(dataColumn);

			// Example: "CREATE SEQUENCE ... \n \n" becomes "CREATE SEQUENCE ...;\n \n" before
			// formatting, so each section ends with a semicolon.
			if (!objectError)
			{
				ddlScript = ddlScript.Replace("\n \n", ";\n \n");
				dataTable.AddRowAccepted(Format());
			}
			else
			{
				dataTable.AddRowAccepted(ddlScript);
			}
			return dataTable;
		}

		private string Format()
		{
			// Views go through the general SQL formatter; all other types use the regex and parser
			// passes in DoMyOwnFormat.
			if (objectType == "VIEW" && ddlScript.Length > 0)
			{
				ddlScript = SqlFormatter.FormatText(((Connection)Connection).Parser, ddlScript);
				ddlScript = SqlFormatter.RemoveTagLines(ddlScript);
				return ddlScript;
			}
			return DoMyOwnFormat();
		}

		private string DoMyOwnFormat()
		{
			// Order matters. formatParens first turns every whitespace character into a space, so
			// the line breaks are put in only by the passes after it. The parser-based passes run
			// last, on the reshaped text.
			formatParens();
			formatComma();
			formatStorage();
			formatKeywords();
			RemoveRedendantDDL();
			if (objectType.Equals("USER", StringComparison.InvariantCultureIgnoreCase) == false)
			{
				AddObjectComments();
			}

			return ddlScript;
		}

		private void formatKeywords()
		{
			var sb = new StringBuilder(ddlScript.Length + 1000);
			int offset = 0;
			var match = findKeyWord.Match(ddlScript);
			do
			{
				if (match.Groups[0].Success)
				{
					sb.Append(ddlScript.Substring(offset, match.Index - offset));
					sb.Append("\n" + match.Groups[0].Value);
				}
				offset = match.Index + match.Length;
				match = match.NextMatch();
			} while (match.Success);

			if (offset != ddlScript.Length)
			{
				sb.Append(ddlScript.Substring(offset, ddlScript.Length - offset));
			}
			// The semicolons added in ConvertDdlToDataTable survive the whitespace collapse, and
			// this replacement restores a blank line after each statement.
			sb = sb.Replace(";", ";\n \n");
			if (sb.Length > 0)
			{
				ddlScript = sb.ToString();
			}
		}

		private void formatStorage()
		{
			// Each storage keyword is moved to a new line indented by eight spaces, and the text
			// between matches is copied unchanged.
			var sb = new StringBuilder(ddlScript.Length + 1000);
			int offset = 0;
			var match = findStorage.Match(ddlScript);
			do
			{
				if (match.Index != offset)
				{
					if (match.Groups[0].Success)
					{
						sb.Append(ddlScript.Substring(offset, match.Index - offset));
						sb.Append("\n        " + match.Groups[0].Value);
					}
				}
				offset = match.Index + match.Length;
				match = match.NextMatch();
			} while (match.Success);

			if (offset != ddlScript.Length)
			{
				sb.Append(ddlScript.Substring(offset, ddlScript.Length - offset));
			}
			if (sb.Length > 0)
			{
				ddlScript = sb.ToString();
			}
		}

		private void formatComma()
		{
			// Each ", " is followed by a newline and two tabs, which puts column and list items on
			// separate lines.
			var sb = new StringBuilder(ddlScript.Length + 1000);
			int offset = 0;
			var match = findComma.Match(ddlScript);
			do
			{
				if (match.Index != offset)
				{
					if (match.Groups[0].Success)
					{
						sb.Append(ddlScript.Substring(offset, match.Index - offset));
						sb.Append(match.Groups[0].Value + "\n\t\t");
					}
				}
				offset = match.Index + match.Length;
				match = match.NextMatch();
			} while (match.Success);

			if (offset != ddlScript.Length)
			{
				sb.Append(ddlScript.Substring(offset, ddlScript.Length - offset));
			}
			if (sb.Length > 0)
			{
				ddlScript = sb.ToString();
			}
		}

		private void formatParens()
		{
			// STORAGE( is spaced out first. Then every whitespace character, newlines included,
			// becomes a single space, and the text is trimmed.
			ddlScript = Regex.Replace(ddlScript, @"(STORAGE\()", "STORAGE (");
			ddlScript = Regex.Replace(ddlScript, @"[\s]", " ");
			ddlScript = ddlScript.Trim();
			var sb = new StringBuilder(ddlScript.Length + 1000);
			int offset = 0;
			// Each opening parenthesis followed by whitespace goes on its own line, and the text
			// after it is indented by three tabs.
			var match = findParens.Match(ddlScript);

			do
			{
				if (match.Index != offset)
				{
					if (match.Groups[0].Success)
					{
						sb.Append(ddlScript.Substring(offset, match.Index - offset));
						sb.Append("\n" + match.Groups[0].Value + "\n\t\t\t");
					}
				}
				offset = match.Index + match.Length;
				match = match.NextMatch();
			} while (match.Success);

			if (offset != ddlScript.Length)
			{
				sb.Append(ddlScript.Substring(offset, ddlScript.Length - offset));
			}
			if (sb.Length > 0)
			{
				ddlScript = sb.ToString();
			}
		}

		private void AddObjectComments()
		{
			// Lines left holding only tabs and spaces by the earlier passes are removed; for
			// example "\n\t\t   \n" becomes "\n".
			ddlScript = Regex.Replace(ddlScript, @"\n\t\t   \n", "\n");
			ddlScript = Regex.Replace(ddlScript, @"\n\t\t\t  \n", "\n");
			bool first = true;
			var sb = new StringBuilder(ddlScript.Length + 1000);
			// Only parser chunks containing a quoted "A"."B" name pair are kept. The first gets a
			// header naming the object type, later ones a header naming the chunk type, and chunks
			// without such a name are dropped.
			foreach (IParserChunk chunk in ((Connection)Connection).Parser.Chunks(ddlScript))
			{
				var match = findObjectNames.Match(chunk.Text);
				if (match.Groups[0].Success)
				{
					if (first)
					{
						sb.Append("--DDL Script for " + objectType + " " + match.Groups[0].Value + "\n");
						first = false;
					}
					else
					{
						sb.Append("\n\n--" + chunk.ChunkType + " for " + match.Groups[0].Value + "\n");
					}
					sb.Append(chunk.Text + ";\n \n");
				}
				chunk.Dispose();
			}
			if (sb.Length > 0)
			{
				ddlScript = sb.ToString();
			}
		}

		private void RemoveRedendantDDL()
		{
			// The first pass collects the constraint names found in constraint chunks. The second
			// pass drops any non-constraint chunk whose text contains one of those names after its
			// first character.
			var constraints = new ArrayList();
			foreach (IParserChunk chunk in ((Connection)Connection).Parser.Chunks(ddlScript))
			{
				if (chunk.ChunkType == ChunkTypes.Constraint)
				{
					var match = findConstraints.Match(chunk.Text);
					do
					{
						if (match.Groups[1].Success)
						{
							constraints.Add(match.Groups[2].Value);
						}
						match = match.NextMatch();
					} while (match.Success);
				}
				chunk.Dispose();
			}

			var sb = new StringBuilder();
			// Kept chunks are written back ending in ";\n \n", so the text keeps one terminator
			// per statement.
			foreach (IParserChunk chunk in ((Connection)Connection).Parser.Chunks(ddlScript))
			{
				bool append = false;
				if (chunk.ChunkType != ChunkTypes.Constraint)
				{
					foreach (string constraint in constraints)
					{
						if (chunk.Text.IndexOf(constraint, 0) > 0)
						{
							append = true;
							chunk.Dispose();
							break;
						}
					}
				}
				if (append == false)
				{
					sb.AppendFormat("{0};\n \n", chunk.Text);
				}
				chunk.Dispose();
			}

			if (sb.Length > 0)
			{
				ddlScript = sb.ToString();
			}
		}

		private bool DbmsPackageAvailable()
		{
			// Clearing ddlScript here starts each generation empty, so repeated reads of DDLScript
			// do not pile up text.
			ddlScript = string.Empty;
			lock (packageAvailable)
			{
				string reason;
				// A cached non-null reason becomes the script text, and the database is not
				// queried again for this connection path.
				if (packageAvailable.TryGetValue(Connection.TypeTrlPath, out reason))
				{
					if (reason != null)
						ddlScript = reason;
					return reason == null;
				}
			}
			try
			{
				// If no row has status VALID, the loop ends and control falls through to the
				// not-available result.
				const string checkSQL = @"select status from all_objects where owner = 'SYS' and object_name = 'DBMS_METADATA'";
				var reader = Connection.Query(checkSQL);
				try
				{
					while (reader.Read())
					{
						string value = reader.GetString(0);
						if (value == "VALID")
						{
							string result = null;

							var ocon = (OracleToadConnection)Connection;
							// On a direct connection, servers older than major version 10 are
							// recorded as unusable even when the package is valid.
							if (ocon.DirectConnection && ocon.Version.Major < 10)
							{
								result = "Script generation is not available in Direct Connection mode for this version of Oracle.";
							}

							lock (packageAvailable)
							{
								packageAvailable[Connection.TypeTrlPath] = result;
							}
							return result == null;
						}
					}
				}
				finally
				{
					reader.Close();
					reader.Dispose();
				}
			}
			catch
			{
				//Don't care
			}
			// Reached after any exception or when no VALID row is found. The message is cached for
			// this connection path and also becomes the script text.
			lock (packageAvailable)
			{
				packageAvailable[Connection.TypeTrlPath] = ddlScript = "Oracle package DBMS_METADATA is not available for script generation.";
			}
			return false;
		}
		private bool objectError;

		private IDbConnection internalConnection;

		private string ddlScript = string.Empty;
		/// <summary>
		/// Reading this runs the full generation synchronously and returns ddlScript, which the
		/// formatting passes have already rewritten into the same text placed in the table.
		/// </summary>
		public string DDLScript
		{
			get
			{
				GenerateDdl();
				return ddlScript;
			}
		}

		private string objectType = string.Empty;
		private string objectName = string.Empty;
		private string schemaName = string.Empty;
		private string tableType = string.Empty;

		/// <summary>
		/// CACHE is matched only with a space on each side, and every keyword must be followed by
		/// whitespace, so parts of longer words are not matched.
		/// </summary>
		private static Regex findKeyWord = new Regex(@"(SEQUENCE|COMMENT|GRANT|MINVALUE|MAXVALUE|INCREMENT|START|NOCACHE| CACHE |NOORDER|ORDER|NOCYCLE|CYCLE|CREATE|ALTER|CONSTRAINT|USING INDEX|PCTFREE|INITRANS|MAXTRANS|COMPUTE STATISTICS|STORAGE|TABLESPACE|FOREIGN KEY|REFERENCES|TEMPORARY)+(\s)");
		private static Regex findStorage = new Regex(@"(INITIAL|NEXT|MINEXTENTS|MAXEXTENTS|PCTINCREASE|FREELIST|FREELIST GROUPS|BUFFER_POOL|FLASH_CACHE|CELL_FLASH_CACHE)+(\s)");
		private static Regex findComma = new Regex(@"(, )");
		private static Regex findParens = new Regex(@"(\(\s)", RegexOptions.IgnoreCase);
		private static Regex findObjectNames = new Regex("\"\\w*\".\"\\w*\"");
		/// <summary>
		/// Group 2 captures a constraint name with no embedded doubled quotes, and only that group
		/// is collected. Group 1 also accepts names containing doubled quotes.
		/// </summary>
		private static string exp = "CONSTRAINT\\s+\"(([^\"]+)|([^\"]*\"\"[^\"]*)*)\"";
		private static Regex findConstraints = new Regex(exp, RegexOptions.IgnoreCase);

		/// <summary>
		/// {1} has no quotes in the SQL because QuoteLiteralname supplies the quoted literal. In
		/// the granted query, {1} sits inside quotes and is escaped with EscapeLiteral.
		/// </summary>
		private string getDdlSql = @"select DBMS_METADATA.GET_DDL('{0}',{1},'{2}') Text from dual";
		private string getDependentSql = @"select DBMS_METADATA.GET_DEPENDENT_DDL('{0}',{1},'{2}') Text from dual";
		private string getGrantedSql = @"select DBMS_METADATA.GET_GRANTED_DDL('{0}','{1}') Text from dual";

		public Control Show(Control previous)
		{
			BasicScriptControl control;
			// A previous script control is reused. Only a newly created one gets the action
			// extension attached, so it is not attached twice.
			control = previous as BasicScriptControl ?? new BasicScriptControl();
			control.ScriptTrl = this;
			if (control != previous)
				new Quest.Toad.ActionManagement.SimpleExtensible(control, Connection);
			return control;
		}

		Control ITrlShow.Show()
		{
			return Show(null);
		}

		#region IBackgroundTask members
		public override string Description
		{
			get { return Global.GetString("Retrieving DDL"); }
		}

		/// <summary>
		/// The DDL fetch cannot be cancelled, so Cancel does nothing.
		/// </summary>
		public override bool CanCancel
		{
			get { return false; }
		}

		public override int TotalSteps
		{
			get { return -1; }
		}

		public override bool Processing
		{
			get { return true; }
		}

		public override int FinishedSteps
		{
			get { return 0; }
		}

		public override void Cancel()
		{
			return;
		}
		#endregion IBackgroundTask members
	}
}
