using System;

using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Oracle.Dov;
using Quest.Toad.Oracle.Trl.Tables;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Trl.Procedures
{
	/// <summary>
	/// TRL to show the code for a package body
	/// </summary>
	public sealed class PackageBodySourceTrl : ShowTrl, ITrlSource
	{
		private static readonly Sql listPackageBodyCode = new Sql(typeof(PackageBodySourceTrl), "listPackageBodyCode", "Show package body code");
		/// <summary>
		/// Unlike the function query, TYPE is fixed, so only two binds are needed: schema and name.
		/// </summary>
		private static string packageBodyCode = @"SELECT   text ""Text"" FROM {0} WHERE OWNER = :f1 AND NAME = :f2 AND TYPE = 'PACKAGE BODY' ORDER BY LINE";
		
		/// <summary>
		/// Initialize the SQL for this TRL
		/// </summary>
		public static void Init()
		{
			listPackageBodyCode.Add(string.Format(packageBodyCode, "SYS.DBA_SOURCE"), "Oracle", "8.1", "DBA");
			listPackageBodyCode.Add(string.Format(packageBodyCode, "SYS.ALL_SOURCE"), "Oracle", "8.1", "NONDBA");
		}

		/// <summary>
		/// Constructor for trl for showing the code for a package body
		/// </summary>
		/// <param name="trl">path for the trl object</param>
		/// <param name="conn">connection for the trl object</param>
		public PackageBodySourceTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			TrlParser parser = new TrlParser(trl);
			Name = Global.GetString("Body");
			Description = Global.GetString("Package Body {0}", Name);
			Sql = listPackageBodyCode;
			Parameters = new object[] { parser.Schema, parser.DatabaseObject };
			QueryDone += CreateScriptTrlQueryDone;
			ShowCallback += BasicScriptControl.CreateControl;
		  	HelpFile = "TS90.chm";
		  	HelpTopic = "Script.htm";
		}

		/// <summary>
		/// Handler for QueryDone event
		/// </summary>
		private void CreateScriptTrlQueryDone(object sender, EventArgs e)
		{
			var sqlTrl = sender as BaseSqlTrl;
			if (sqlTrl != null)
			{
				// A package can have a spec but no body. An empty result is therefore possible and
				// is handled below.
				if (sqlTrl.FastTable.Rows.Count > 0)
				{
					string text = string.Format("CREATE OR REPLACE {0}", (sqlTrl.FastTable.Rows[0]["Text"]).ToString());
					sqlTrl.FastTable.Rows[0]["Text"] = text;
					sqlTrl.FastTable.AcceptChanges();
				}
				else
				{
          // The source code might not exist if the package only has a spec
					FastRow row = sqlTrl.FastTable.AddRowEmpty();
					// The placeholder row is added without AcceptChanges, unlike the branch above.
					row[sqlTrl.FastTable.Columns.IndexOf("Text")] = Global.GetString("No package body");
				}
			}
		}

		/// <summary>
		/// Overridden, so the DOV has access to the created table.
		/// </summary>
		/// <param name="sender">event's sender </param>
		/// <param name="args">event's args </param>
		protected override void Done(object sender, EventArgs args)
		{
			base.Done(sender, args);
		}

		/// <summary>
		/// Source Code
		/// </summary>
		public string Source
		{
			get { return BasicScriptControl.GetTextFromTrl(this); }
		}

		public string RecreateSource
		{
			get { return Source; }
		}
	}
}
