/*
 * Produces an object's DDL script as background data. The item's path carries a trailing /SCRIPT
 * segment, which is removed so that the script adapter receives the object's own path.
 */
using System;
using System.Collections.Generic;
using Quest.Toad.DB2.DB;
using Quest.Toad.Trl;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DB2.ScriptGeneration;

namespace Quest.Toad.DB2.Trl {
	/// <summary>
	/// Object DDL Script.
	/// </summary>
	internal sealed class DB2ScriptTrl : BaseDB2ScriptTrl, ITrlHelpTopic {
		/// <summary>
		/// Appends the suffix, so callers pass the object path without it.
		/// </summary>
		public static ITrl GetScriptHistoryTrl(string trlWithoutScript, IConnection connection) {
			return new DB2ScriptTrl(trlWithoutScript + SCRIPT_POSTFIX, connection);
		}

		public DB2ScriptTrl(string trl, IConnection connection)
			: base(trl, connection) {
			Name = DB2Captions.Script;
		}

		const string SCRIPT_POSTFIX = "/SCRIPT";

		protected override object BackgroundData {
			get {
				return GetObjectScript();
			}
		}

		public override string BackgroundDescription {
			get {
				TrlParser p = new TrlParser(this);
				string str = DB2Captions.FetchingScriptFor0;
				return String.Format(str, p.DatabaseObject);
			}
		}

		private string GetObjectScript() {
			Logger.WriteTrace("Generating script for {0}...", this);
			// Remove our special "/SCRIPT" ending...because we always
			// want to script the object itself.
			string objLocation = Location.EndsWith(SCRIPT_POSTFIX) ? Location.Remove(Location.Length - SCRIPT_POSTFIX.Length, SCRIPT_POSTFIX.Length) : Location;
			// For example, "X/T1/SCRIPT" is parsed as "X/T1"; a path without the suffix is used as
			// it is.
			TrlParser p = new TrlParser(objLocation);
			string ret;
			ret = DDLScriptAdapter.GetDDLScript(Connection, p, Connection.Type, this.ShowDependencies);

			Logger.WriteTrace("Generated script for {0}:\r\n{1}", this, ( ret ?? string.Empty ).TrimEnd());
			// A null script from the adapter becomes an empty string, both in the trace and in the
			// result.
			return ret ?? string.Empty;
		}

		#region ITrlHelpTopic Members

		public string HelpTopic { get { return "1010"; } }

		public string HelpFile { get { return "Toad.chm"; } }

		#endregion
	}
}
