/*
 * Fetches a routine's stored native statement text from the DB2 catalog as this item's background
 * data. The lookup uses the specific name and schema parsed from the item path. Query failures are
 * logged, and the result is then an empty string.
 */
using System;
using Quest.Toad.DB2.DB;
using Quest.Toad.Trl;
using Quest.FastData;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.Trl {
	/// <summary>
	/// Native statement of a routine.
	/// </summary>
	sealed class DB2NativeStatementTrl : BaseDB2ScriptTrl, ITrlHelpTopic {

		public DB2NativeStatementTrl(string trl, IConnection connection)
			: base(trl, connection) {
			Name = DB2Captions.NativeStatement;
		}

		protected override object BackgroundData {
			get {
				return GetNativeStatement();
			}
		}

		public override string BackgroundDescription {
			get {
				TrlParser p = new TrlParser(this);
				string str = DB2Captions.FetchingNativeStatementFor0;
				return String.Format(str, p.DatabaseObject);
			}
		}

		/// <summary>
		/// The two placeholders are filled in order: the parsed object name is matched against
		/// SPECIFICNAME and the schema against the right-trimmed ROUTINESCHEMA.
		/// </summary>
		private static Sql sqlDB2NativeStatement =
			new Sql(typeof(DB2NativeStatementTrl),
				"RoutineNativeStatement", "Routine Native Statement",
				 @"
SELECT sr.ROUTINENAME, sr.TEXT FROM SYSIBM.SYSROUTINES sr
WHERE SPECIFICNAME = ? AND sysibm.rtrim(ROUTINESCHEMA) = ?
FOR FETCH ONLY WITH UR
", "DB2", "9.7");

		private string GetNativeStatement() {
			Logger.WriteTrace("Generating Native statement for {0}...", this);
			string sScript = String.Empty;
			string sAccessObject = Parser.DatabaseObject;
			string sSchema = Parser.Schema;
			System.Data.IDbConnection dbIsoLow = this.Connection.DbWithoutTransaction();
			// The connection is rolled back before use and released in the finally block, whether
			// or not the fill succeeds.
			Connection.RollbackConnection(dbIsoLow);
			FastTable dt = new FastTable();
			object[] objects = { sAccessObject, sSchema };
			try {
				this.Connection.Adapter(dbIsoLow, sqlDB2NativeStatement.String(this.Connection, false),
										objects).Fill(dt);
			} catch (Exception e) {
				SupportBundle.DebugLogging.Error("NativeStatementTrl", e.Message + Environment.NewLine + "SQL query name: " + sqlDB2NativeStatement.Name);
				if (e.InnerException != null)
					SupportBundle.DebugLogging.Error("NativeStatementTrl", e.InnerException.ToString());
			} finally {
				Connection.Release(dbIsoLow);
			}
			// Only the first row's TEXT is used; an empty result returns an empty string.
			if (dt.Rows.Count > 0 && dt.Rows[0]["TEXT"] != null) {
				sScript += dt.Rows[0]["TEXT"].ToString();
			}
			return sScript;
		}

		#region ITrlHelpTopic Members

		public string HelpTopic { get { return "1010"; } }

		public string HelpFile { get { return "Toad.chm"; } }

		#endregion
	}
}
