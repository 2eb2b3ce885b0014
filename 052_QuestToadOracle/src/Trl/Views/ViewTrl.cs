/*
 * Represents one view as a tree node. It builds the view's child nodes, supplies script text, and
 * produces drop and compile statements. Init fills the Sql objects that the script and compile
 * paths read. CreateViewScriptTrl returns a script node whose QueryDone handler turns the fetched
 * view text into a full CREATE OR REPLACE statement. CompileView runs ALTER VIEW on each selected
 * view, then queries the error view and reports the outcome.
 */
using System;

using Quest.Toad.Dov;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Oracle.Dov;
using Quest.Toad.Oracle.Trl.Views;
using Quest.Toad.Oracle.Common;
using Quest.Toad.Oracle.Trl.DDLScript;
using Quest.FastData;

namespace Quest.Toad.Oracle.Trl.Views
{
	public sealed class ViewTrl : ObjectTrl, ITrlColumnList, ITrlSource, ITrlDrop
	{
		public ViewTrl(string location, IConnection conn)
			: base(location, conn)
		{
			this.Description = Global.GetString("View {0}.{1}", this.Parser.Schema, this.Parser.DatabaseObject);
			// Views in a schema listed in SchemaTrl.systemSchemas are flagged as system objects.
			if (Users.SchemaTrl.systemSchemas.Contains(this.Parser.Schema))
			{
				this.SystemObject = true;
			}
		}

		private static readonly Sql ListViewCreateScript = new Sql(typeof(ViewTrl), "ListViewCreateScript", "Show create script for this view");

		/// <summary>
		/// The join to the objects view, limited to object_type 'VIEW', ties the text to an
		/// existing view object. {0} and {1} are the views and objects dictionary views that Init
		/// supplies.
		/// </summary>
		private static string GetViewCreateScript =
@"SELECT v.text
 ""Text""  FROM {0} v, {1} o
 WHERE v.owner = o.owner
   AND o.object_type = 'VIEW'
   AND v.view_name = o.object_name
   AND o.owner = :f1
   AND v.view_name = :f2
";

		#region public static void Init()

		public static void Init()
		{
			ListViewCreateScript.Add(string.Format(GetViewCreateScript, "SYS.dba_views", "SYS.dba_objects"), "Oracle", "8.1", "DBA");
			ListViewCreateScript.Add(string.Format(GetViewCreateScript, "SYS.all_views", "SYS.all_objects"), "Oracle", "8.1", "NONDBA");
			// The compile and error queries are registered without a privilege argument, and the
			// error query reads ALL_ERRORS at either level.
			CompileViewSql.Add(RunViewCompile, "Oracle", "8.1");
			CheckCompileSql.Add(GetErrors, "Oracle", "8.1");
		}
		#endregion

		protected override object EncapsulateData(object data)
		{
			return new Cache.ViewCache(this, data);
		}

		#region myCreateViewScriptTrl

		public static ITrl CreateViewScriptTrl(string uri, Connection conn, string description)
		{
			ShowTrl viewTrl = new ShowTrl(uri, conn, new Toad.Trl.ShowTrlCallback(BasicScriptControl.CreateControl));
			TrlParser p = new TrlParser(uri);
			viewTrl.Sql = ListViewCreateScript;
			viewTrl.Name = Global.GetString("Script");
			viewTrl.Description = description;
			viewTrl.HelpFile = "TS90.chm";
			viewTrl.HelpTopic = @"Views\Create_Script.htm";
			viewTrl.Parameters = new object[] { p.Schema, p.DatabaseObject };
			// The raw view text becomes a full statement only after the query finishes, in
			// CreateViewScriptTrlQueryDone.
			viewTrl.QueryDone += new EventHandler(CreateViewScriptTrlQueryDone);
			return viewTrl;
		}

		static void CreateViewScriptTrlQueryDone(object sender, EventArgs e)
		{
			BaseSqlTrl viewTrl = sender as BaseSqlTrl;
			if (viewTrl != null)
			{
				ShowListTrl columnList = (ShowListTrl)ColumnViewControl.CreateTrl(viewTrl.Location + "/COLUMNS", viewTrl.Connection, viewTrl.Description);
				TrlParser iParser = new TrlParser(viewTrl.Location);
				System.Text.StringBuilder columns = new System.Text.StringBuilder();
				TrlCollection c = columnList.GetTrls();
				foreach (ITrl t in c)
				{
					columns.Append(t.Name);
					columns.Append(", ");
				}
				// Removes the trailing ", ": names A and B give "A, B, " and then "A, B". With no
				// columns the list stays empty and the statement gets "()".
				if (c.Count > 0)
				{
					columns.Remove(columns.Length - 2, 2);
				}

				// Expects the script query to have returned at least one row with a Text column.
				string viewText = viewTrl.FastTable.Rows[0]["Text"].ToString();
				// For view EMP_V with columns ID and NAME, the result is "CREATE OR REPLACE VIEW
				// EMP_V", then "(ID, NAME)", "AS" and the stored text; the schema is not written.
				string newText = string.Format(
@"CREATE OR REPLACE VIEW {0}
({1})
AS
{2}", iParser.DatabaseObject, columns.ToString(), viewText);
				viewTrl.FastTable.Rows[0]["Text"] = newText;
				viewTrl.FastTable.AcceptChanges();
			}
		}

		#endregion
		#region ITrlImages Members

		public override int ImageIndex
		{
			get { return 115; }
		}

		#endregion

		/// <summary>
		/// In the analysts app the view gets five children: columns, data, synonyms, grants and
		/// script. Otherwise dependencies, used-by and errors are added, for eight in all. Each
		/// child's location is this location plus a fixed suffix.
		/// </summary>
		public override TrlCollection GetTrls()
		{
			if (Map.MapValidation.IsAnalystsApp())
			{
				return new TrlCollection(new ITrl[]{
					ColumnViewControl.CreateTrl(this.Location + "/COLUMNS", this.Connection, this.Description),
					TableDataViewControl.CreateTrl(this.Location + "/DATA", this.Connection, "Toad.chm", @"Database_Browser\Data.htm"),
					Tables.TableSynonymTrl.CreateTrl(this.Location + "/SYNONYMS", this.Connection, this.Description),
					new Privileges.GrantsListTrl(this.Location + "/GRANTS", this.Connection),
					new DDLScriptTrl(this.Location + "/SCRIPT", this.Connection)
					  });
			}
			else
			{
				return new TrlCollection(new ITrl[]{
			ColumnViewControl.CreateTrl(this.Location + "/COLUMNS", this.Connection, this.Description),
			TableDataViewControl.CreateTrl(this.Location + "/DATA", this.Connection, "Toad.chm", @"Database_Browser\Data.htm"),
			Tables.TableSynonymTrl.CreateTrl(this.Location + "/SYNONYMS", this.Connection, this.Description),
			new ViewDependancyTrl(this.Location + "/VIEWDEPENDANCIES", this.Connection),
			new ViewUsedByTrl(this.Location + "/VIEWUSEDBY", this.Connection),
			new Privileges.GrantsListTrl(this.Location + "/GRANTS", this.Connection),
			new ViewErrorsTrl(this.Location + "/VIEWERRORS", this.Connection),
			new DDLScriptTrl(this.Location + "/SCRIPT", this.Connection)
				  });

			}
		}

		public TrlCollection GetColumnTrls()
		{
			ShowListTrl trl = (ShowListTrl)ColumnViewControl.CreateTrl(this.Location + "/COLUMNS", this.Connection, this.Description);
			return trl.GetTrls();
		}

		#region ITrlSource Members

		/// <summary>
		/// Builds a new DDL script node on each read; RecreateSource returns the same text.
		/// </summary>
		public string Source
		{
			get
			{
				DDLScriptTrl scriptTrl = new DDLScriptTrl(this.Location + "/SCRIPT", this.Connection);
				return scriptTrl.DDLScript;
			}
		}
		public string RecreateSource
		{
			get { return this.Source; }
		}
		#endregion

		#region ITrlDrop Members

		/// <summary>
		/// Schema HR and object EMP_V give DROP VIEW "HR"."EMP_V". The double quotes make Oracle
		/// match the names exactly as stored, and options is not read.
		/// </summary>
		public string GetDropSql(object options)
		{
			TrlParser parser = new TrlParser(this);
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append(@"DROP VIEW """);
			sb.Append(parser.Schema);
			sb.Append(@""".""");
			sb.Append(parser.DatabaseObject);
			sb.Append(@"""");
			return sb.ToString();
		}

		public ITrl[] GetDropExtraTrls(object options)
		{
			return null;
		}
		#endregion

		public static readonly Sql CompileViewSql = new Sql(typeof(Quest.Toad.Oracle.Trl.Views.ViewTrl), "Compile View", "Compile script for this view");

		public static readonly Sql CheckCompileSql = new Sql(typeof(Quest.Toad.Oracle.Trl.Views.ViewTrl), "Check Compile Errors", "Check Compile Errors for this view");


		/// <summary>
		/// {0} is filled with TrlScheme.ObjectName of the view in CompileView.
		/// </summary>
		private static string RunViewCompile = "ALTER VIEW {0} COMPILE";

		private static string GetErrors =
 @"select line, position, text 
 from SYS.ALL_ERRORS 
  where owner = :f1
  and name = :f2
 order by sequence
";


		/// <summary>
		/// Nodes that are not ViewTrl, or whose connection type is not "Oracle", are skipped. For
		/// each view, Cancel is called on the connection, ALTER VIEW runs through
		/// ExecuteWithoutTransaction, and an Oracle error is kept as text instead of being thrown.
		/// Any other exception leaves the loop, and the finally block still disposes the busy
		/// indicator.
		/// </summary>
		public static void CompileView(object sender, Quest.Toad.Trl.ITrl[] trls)
		{
			Processing.Busy busy = new Quest.Toad.Processing.Busy();
			try
			{
				foreach (ITrl t in trls)
				{
					if (t is ViewTrl && t.Connection.Type == "Oracle")
					{
						((Connection)t.Connection).Cancel();
						System.Text.StringBuilder sql = new System.Text.StringBuilder();
						string error = string.Empty;
						sql.AppendFormat(CompileViewSql.String(t.Connection, false), TrlScheme.ObjectName(t));
						try
						{
							try
							{
								((Connection)t.Connection).ExecuteWithoutTransaction(ConnectionType.Normal, sql.ToString());
							}
							catch (System.Reflection.TargetInvocationException exc)
							{
								// An Oracle error wrapped in TargetInvocationException is rethrown
								// unwrapped so the catch below records its message; any other
								// inner exception rethrows the wrapper.
								Devart.Data.Oracle.OracleException nexc = exc.InnerException as Devart.Data.Oracle.OracleException;
								if (nexc != null)
									throw nexc;
								else
									throw;
							}
						}
						catch (Devart.Data.Oracle.OracleException e)
						{
							error = e.Message;
						}

						System.Text.StringBuilder sbSql = new System.Text.StringBuilder();
						Quest.Toad.Trl.TrlParser tParser = new TrlParser(t);
						// The error query has no format placeholders, so Format leaves it
						// unchanged; schema and name are bound through the adapter instead.
						sbSql.Append(string.Format(CheckCompileSql.String(t.Connection, false), tParser.Schema, tParser.DatabaseObject));
						FastData.FastTable errResult = new FastTable();
						FastData.IFastDataAdapter errAdapter = t.Connection.Adapter(ConnectionType.Normal, sbSql.ToString(), tParser.Schema, tParser.DatabaseObject);
						errAdapter.Fill(errResult);
						System.Text.StringBuilder fbuffer = new System.Text.StringBuilder();
						// Rows in the error view take precedence: each one adds a header line and
						// its text, and all of them go out in one notification. Without rows, an
						// execution error is reported the same way; if there is none, a success
						// confirmation is shown.
						if (errResult.Rows.Count > 0)
						{
							foreach (Quest.FastData.FastRow r in errResult.Rows)
							{
								fbuffer.AppendLine(Global.GetString("Error when compiling {0}.{1}", tParser.Schema, tParser.DatabaseObject));
								fbuffer.AppendLine(r["TEXT"].ToString());
								fbuffer.AppendLine();
							}
							Notification.NotificationManager.Exception(sender, new Exceptions.DatabaseException(fbuffer.ToString(), t.Connection));
						}
						else
						{
							if (string.IsNullOrEmpty(error))
							{
								fbuffer.AppendLine(Global.GetString("{0}.{1} compiled successfully.", tParser.Schema, tParser.DatabaseObject));
								Toad.Gui.Confirmations.ConfirmationForm.Show(Toad.Gui.Confirmations.Confirmations.PlsqlObjectCompiled, Toad.Gui.Confirmations.ConfirmationButtons.OKOnly, Global.ApplicationTitle, fbuffer.ToString());
							}
							else
							{
								fbuffer.AppendLine(Global.GetString("Error when compiling {0}.{1}", tParser.Schema, tParser.DatabaseObject));
								fbuffer.AppendLine(error); fbuffer.AppendLine();
								Notification.NotificationManager.Exception(sender, new Exceptions.DatabaseException(fbuffer.ToString(), t.Connection));
							}


						}
						// The compile alert is sent for every processed view, whatever the
						// outcome.
						Notification.NotificationManager.DBObjectAlert(sender, t, Notification.ObjectActivity.Compile, null);
					}
				}
			}
			finally
			{
				busy.Dispose();
			}
		}
	}
}
