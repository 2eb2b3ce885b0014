/*
 * Shows the objects that refer to a procedure, as a dependency view whose rows are turned into
 * browser nodes. BackgroundData fetches the rows through DepsUsedByEngine for the PROCEDURE type.
 * Show hands CreateChildTrl to the DepsViewControl, which turns each row into a node. For a
 * synonym row, CreateChildTrl also looks up the base object through GetSynonymObject.
 */
using System;
using System.Windows.Forms;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.FastData;
using Quest.Toad.Oracle.Dov;
using Quest.Toad.Util;
using Quest.Toad.Oracle.Common;
using Quest.Toad.Oracle.Trl.Tables;
using Quest.Toad.Oracle.Trl.Views;
using Quest.Toad.Oracle.Trl.Triggers;
using Quest.Toad.Oracle.Trl.Sequences;
using Quest.Toad.Oracle.Trl.Synonyms;

namespace Quest.Toad.Oracle.Trl.Procedures {

	public sealed class ProcedureDepsUsedByTrl : BackgroundCachedTrl, ITrlShowExtended, ITrlHelpTopic {

		public ProcedureDepsUsedByTrl (string trl, IConnection conn) : base(trl, conn) {
			Name = GlobalString.UsedBy;
			Description = Global.GetString("Procedure {0}", Name);
		}

		protected override object BackgroundData {
			get {
				return DepsUsedByEngine.GetDepsUsedByData(this, "PROCEDURE");
			}
		}

		/// <summary>
		/// Expects row[0] schema, row[1] object type, row[2] object name. Types outside the eight
		/// handled cases return null.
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
			// The name is encoded before it goes into the location string.
			tParse.DatabaseObject = TrlParser.Encode((string)row[2]);

			// A synonym carries its base owner and name as Extra; every other type clears any
			// Extra taken over from the parent.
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
		/// Returns {owner, name} of the synonym's target, or two empty strings when all_synonyms
		/// has no matching row.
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

			// Reuses the previous control when CheckControl accepts it; otherwise a new view is
			// created. Either way it is bound to this node.
			DepsViewControl ctrl = DepsViewControl.CheckControl(this, previous, CreateChildTrl);
			if (ctrl == null) {
				ctrl = new DepsViewControl();
			}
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
