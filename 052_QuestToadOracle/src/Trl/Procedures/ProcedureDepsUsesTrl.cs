/*
 * Shows the objects a procedure refers to, as a dependency view whose rows become browser nodes.
 * BackgroundData fetches the rows through DepsUsesEngine for the PROCEDURE type. Show passes
 * CreateChildTrl to the DepsViewControl. CreateChildTrl builds a typed node from each row and, for
 * a synonym, asks GetSynonymObject for the base object.
 */
using System;
using System.Windows.Forms;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.FastData;
using Quest.Toad.Oracle.Trl.Tables;
using Quest.Toad.Oracle.Trl.Views;
using Quest.Toad.Oracle.Trl.Triggers;
using Quest.Toad.Oracle.Trl.Sequences;
using Quest.Toad.Oracle.Trl.Synonyms;
using Quest.Toad.Oracle.Common;
using Quest.Toad.Util;
using Quest.Toad.Oracle.Dov;

namespace Quest.Toad.Oracle.Trl.Procedures 
{

	public sealed class ProcedureDepsUsesTrl : BackgroundCachedTrl, ITrlShowExtended, ITrlHelpTopic {

		public ProcedureDepsUsesTrl (string trl, IConnection conn) : base(trl, conn) {
			Name = GlobalString.Uses;
			Description = Global.GetString("Procedure {0}", Name);
		}

		protected override object BackgroundData {
			get {
				return DepsUsesEngine.GetDepsUsesData(this, "PROCEDURE");
			}
		}

		/// <summary>
		/// Expects row[0] schema, row[1] object type, row[2] object name; unhandled types yield
		/// null.
		/// </summary>
		private static ITrl CreateChildTrl (ITrl parent, FastRow row) {
			string objectType = row[1].ToString();
			//if packages in deps then toad creates
			//new package From synonym (*.SYN_PKG1:PACKAGE:OASCONFIG)
			//we need add check for package body
			if (objectType == "PACKAGE BODY") objectType = "PACKAGE";
			TrlParser tParse = new TrlParser(parent);
			tParse.Type = objectType;
			tParse.Schema = (string)row[0];
			tParse.DatabaseObject = TrlParser.Encode((string)row[2]);

			// Only synonyms keep an Extra, holding the base owner and name; other types reset it
			// to null.
			if (objectType == "SYNONYM") tParse.Extra = GetSynonymObject(parent.Connection, tParse.Schema, tParse.DatabaseObject);
			else tParse.Extra = null;

			switch (objectType) {
				case "TABLE":
					return new TableTrl(tParse.Trl, parent.Connection, string.Empty);
				case "SYNONYM":
					return new SynonymTrl(tParse.Trl, parent.Connection);
				case "VIEW":
					return new ViewTrl(tParse.Trl, parent.Connection);
				case "TRIGGER":
					return new TriggerTrl(tParse.Trl, parent.Connection);
				case "PACKAGE":
					return new PackageTrl(tParse.Trl, parent.Connection);
				case "PROCEDURE":
					return new ProcedureTrl(tParse.Trl, parent.Connection);
				case "FUNCTION":
					return new FunctionTrl(tParse.Trl, parent.Connection);
				case "SEQUENCE":
					return new SequenceTrl(tParse.Trl, parent.Connection);
			}
			return null;
		}
		/// <summary>
		/// Returns {table_owner, table_name} from all_synonyms, or two empty strings when no row
		/// matches.
		/// </summary>
		private static string[] GetSynonymObject (IConnection conn, string schema, string dbObject) {
			string sqlGetBaseObject = @"SELECT s.table_owner, s.table_name FROM all_synonyms s WHERE s.owner = :f1 and s.SYNONYM_NAME = :f2";
			IFastDataAdapter adapter = conn.Adapter(sqlGetBaseObject, schema, dbObject);

			FastTable tbl = new FastTable();
			adapter.Fill(tbl);
			String[] tData = new String[] { string.Empty, string.Empty };
			if (tbl.Rows.Count > 0) {
				tData[0] = tbl.Rows[0][0].ToString();
				tData[1] = tbl.Rows[0][1].ToString();
			}

			return tData;
		}

		public Control Show (Control previous) {

			// Keeps the previous control if CheckControl returns it, and binds it to this node.
			DepsViewControl ctrl = DepsViewControl.CheckControl(this, previous, CreateChildTrl);
			if (ctrl == null) { ctrl = new DepsViewControl(); }
            ctrl.Trl = this;
			return ctrl;
		}

		Control ITrlShow.Show ( ) {
			return Show(null);
		}
		#region ITrlHelpTopic Members

		public string HelpTopic {
			get {
				return "Script.htm";
			}
		}

		public string HelpFile {
			get {
				return "TS90.chm";
			}
		}
		#endregion
	}
}
