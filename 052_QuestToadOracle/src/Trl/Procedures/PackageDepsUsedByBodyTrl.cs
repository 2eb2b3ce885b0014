using System;
using System.Windows.Forms;

using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Oracle.Dov;
using Quest.Toad.Oracle.Trl.Sequences;
using Quest.Toad.Oracle.Trl.Synonyms;
using Quest.Toad.Oracle.Trl.Tables;
using Quest.Toad.Oracle.Trl.Triggers;
using Quest.Toad.Oracle.Trl.Views;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Trl.Procedures
{
	/// <summary>
	/// Trl to show a package's dependencies - entities it's used by
	/// </summary>
	public sealed class PackageDepsUsedByBodyTrl : BackgroundCachedTrl
																							, ITrlShowExtended
																							, ITrlHelpTopic
	{
		/// <summary>
		/// Constructor for Trl to show a package's dependencies - entities it's used by
		/// </summary>
		/// <param name="trl">path for the trl object</param>
		/// <param name="conn">connection for the trl object</param>
		public PackageDepsUsedByBodyTrl(string trl, IConnection conn) : base(trl, conn)
		{
			Name = Global.GetString("Body");
			Description = Global.GetString("Package {0}", this.Name);
		}

		/// <summary>
		/// Data to cache, take from DepsUsedByEngine
		/// </summary>
		protected override object BackgroundData
		{
			get
			{
				// Only dependencies of the PACKAGE BODY object type are included.
				return DepsUsedByEngine.GetDepsUsedByData(this, "PACKAGE BODY");
			}
		}

		/// <summary>
		/// create the dependency's trl, everything except packages
		/// </summary>
		/// <param name="parent">trl object for this TRL</param>
		/// <param name="row">row data with type, schema, name or synonym for dependency used by</param>
		/// <returns>trl object</returns>
    private static ITrl CreateChildTrl(ITrl parent, FastRow row)
		{
			#region parameters
			// Row layout is [0] schema, [1] type, [2] name. A body dependency is shown as its
			// package, since the package trl covers both spec and body.
			string type = row[1].ToString();
			if (type == "PACKAGE BODY")
				type = "PACKAGE";
			
			TrlParser parser = new TrlParser(parent);
			parser.Type = type;
			parser.Schema = (string)row[0];
			parser.DatabaseObject = TrlParser.Encode((string)row[2]);

			// For a synonym, the target owner and name are stored in Extra. Both are empty strings
			// when the synonym is not found.
			if (type == "SYNONYM")
				parser.Extra = PackageDepsUsedByBodyTrl.GetSynonymObject(parent.Connection, parser.Schema, parser.DatabaseObject);
			else
				parser.Extra = null;
			#endregion
	
			#region trl selection
			// Types not listed here get no child trl.
			switch (type)
			{
				case "TABLE":           return new TableTrl(parser.Trl, parent.Connection, string.Empty);
				case "SYNONYM":         return new SynonymTrl(parser.Trl, parent.Connection);
				case "VIEW":            return new ViewTrl(parser.Trl, parent.Connection);
				case "TRIGGER":         return new TriggerTrl(parser.Trl, parent.Connection);
				case "PACKAGE":         return new PackageTrl(parser.Trl, parent.Connection);
				case "PROCEDURE":       return new ProcedureTrl(parser.Trl, parent.Connection);
				case "FUNCTION":        return new FunctionTrl(parser.Trl, parent.Connection);
        case "SEQUENCE":        return new SequenceTrl(parser.Trl, parent.Connection);
			}
			#endregion
			return null;
		}

		/// <summary>
		/// Get Synonym's definition schema and dbobject
		/// </summary>
		/// <param name="conn">connection for this thread</param>
		/// <param name="schema">procedure's schema</param>
		/// <param name="dbObject">procedure's object</param>
		private static string[] GetSynonymObject(IConnection conn, string schema, string dbObject)
		{
			string sql = "SELECT s.table_owner, s.table_name FROM all_synonyms s WHERE s.owner = :f1 and s.SYNONYM_NAME = :f2";
			IFastDataAdapter adapter = conn.Adapter(sql, new object[] { schema, dbObject });
			FastTable ft = new FastTable();
			adapter.Fill(ft);
			string[] extra = new string[2] {string.Empty, string.Empty};
			if (ft.Rows.Count > 0)
			{
				extra[0] = (ft.Rows[0][0]).ToString();
				extra[1] = (ft.Rows[0][1]).ToString();
			}
			return extra;
		}
		#region ITrlShowExtended Members

		/// <summary>
		/// Show dependencies of type PACKAGE BODY
		/// </summary>
		/// <param name="previous">previous control showed</param>
		/// <returns>DepsViewControl</returns>
		public Control Show(Control previous)
		{
		  // Reuses the previous control when CheckControl accepts it, otherwise creates a new one.
		  DepsViewControl dov = DepsViewControl.CheckControl(this, previous, new CreateTrlCallback(CreateChildTrl));
			if (dov == null)
				dov = new DepsViewControl();

			dov.Trl = this;
			return dov;
		}

		#endregion

		#region ITrlShow Members

		Control ITrlShow.Show()
		{
			return Show(null);
		}

		#endregion

		#region ITrlHelpTopic Members

		public string HelpTopic
		{
			get { return "Script.htm"; }
		}

		public string HelpFile
		{
			get { return "TS90.chm"; }
		}

		#endregion
	}
}
