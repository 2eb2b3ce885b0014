/*
 * Fetches a trigger's stored source lines in line order and joins them into one script string. The
 * constructor binds the schema and trigger name, hooks a query-done handler that prefixes the
 * first line with CREATE OR REPLACE, and shows the result through BasicScriptControl. Source then
 * concatenates the rows and caches the text.
 */
using System;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.Oracle.Filter;
using Quest.Toad.Trl;
using System.Windows.Forms;
using Quest.Toad.Oracle.Dov;

namespace Quest.Toad.Oracle.Trl.Triggers
{
	/// <summary>
	/// Summary description for TriggerSourceTrl.
	/// </summary>
	public sealed class TriggerSourceTrl : ShowTrl, ITrlSource
	{
		private string source;

		/// <summary>
		/// Init replaces {0} with DBA or ALL, which selects SYS.DBA_SOURCE or SYS.ALL_SOURCE.
		/// </summary>
		private static string triggerScript = @"SELECT   text ""Text"" FROM SYS.{0}_SOURCE WHERE OWNER = :f1 AND NAME = :f2 AND TYPE = 'TRIGGER' ORDER BY LINE";
		
		private static readonly Sql listTriggerCode = new Sql(
				typeof(TriggerSourceTrl),
				"listTriggerCode",
				"Show trigger code");

		public static void Init()
		{
			listTriggerCode.Add(string.Format(triggerScript, "DBA"), "Oracle", "8.1", "DBA");
			listTriggerCode.Add(string.Format(triggerScript, "ALL"), "Oracle", "8.1", "NONDBA");
		}

		public TriggerSourceTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			TrlParser tp = new TrlParser(trl);
			Name = Quest.Toad.Util.Global.GetString("Script");
			Description = Quest.Toad.Util.Global.GetString("Trigger {0}", Name);
			Sql = listTriggerCode;
			this.Parameters = new object[] { tp.Schema, tp.DatabaseObject };
			QueryDone += new EventHandler(CreateScriptTrlQueryDone);
			ShowCallback += BasicScriptControl.CreateControl;
			this.HelpFile = "TS90.chm";
			this.HelpTopic = "Script.htm";
		}

		private void CreateScriptTrlQueryDone(object sender, EventArgs e)
		{
			BaseSqlTrl trl = sender as BaseSqlTrl;
			if (trl != null)
			{
				FastTable table = trl.FastTable;
				// An empty result is left alone; otherwise the first line changes, e.g. 'TRIGGER x
				// ...' becomes 'CREATE OR REPLACE TRIGGER x ...'.
				if (table.Columns.Count > 0 && table.Rows.Count > 0)
				{
					// Clears the cached source, so Source rebuilds it from all rows afterwards.
					this.source = null;
					trl.FastTable.Rows[0]["Text"] = string.Format("CREATE OR REPLACE {0}", trl.FastTable.Rows[0]["Text"]);
					trl.FastTable.AcceptChanges();
				}
			}
		}

		protected override void Done(object sender, EventArgs args)
		{
			base.Done(sender, args);
		}

		public string Source
		{
			get
			{
				// Rows are appended with no separator, so any line breaks must already be in the
				// stored text. An empty result stores an empty string, which is rebuilt on every
				// read.
				if (string.IsNullOrEmpty(source))
				{
					FastTable table = FastTable;
					System.Text.StringBuilder sb = new System.Text.StringBuilder();
					foreach (FastRow row in table)
					{
						sb.Append(row[0].ToString());
					}
					source = sb.ToString();
				}
				return source;
			}
		}

		public string RecreateSource
		{
			get
			{
				return Source;
			}
		}
	}
}
