/*
 * Represents one audit policy outside any schema. On DB2 it has property, dependency and script
 * history children; on any other connection type it has only script history.
 */
using System;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Security {
	public sealed class AuditPolicyTrl : DB2ObjectTrl, ITrlDrop, ITrlSource {
		public AuditPolicyTrl(string trl, IConnection conn) : base(trl, conn) {
			ImageIndex = 740;
		}

		protected override object EncapsulateData(object data) {
			return new AccessObjectCache(this, data);
		}

		protected internal override TrlCollection CreateTlrCollection() {
			if (Connection.Type == "DB2") {	// Not applicable for DB2ZOS
				return new TrlCollection(new ITrl[] {                 
					new AuditPolicyPropertyTrl(Location + "/PROPERTIES", Connection),
					new AuditPolicyDependencyTrl(Location + "/DEPENDENCY", Connection),
					DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection)
				});
			} else {
				return new TrlCollection(new ITrl[] {                 
					DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection)
				});
			}
		}

		public override bool InSchema {
			get {
				// Always false; this matches the fixed schema segment in AuditPolicyListTrl's
				// location.
				return false;
			}
		}

		public string GetDropSql(object options) {
			// The name is trimmed and passed through DB2TrlParser.DoubleQuote, then the configured
			// statement terminator is appended.
			return "DROP AUDIT POLICY " + DB2TrlParser.DoubleQuote(Parser.DatabaseObject.Trim()) + DB2Settings.Instance.StatementTerminator;
		}
	}
}
