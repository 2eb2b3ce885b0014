/*
 * Tree node for one materialized view log, whose location ends in the master table name. GetTrls
 * builds four child nodes under this location for properties, data, users and the DDL script.
 * Source and RecreateSource both come from a new DDLScriptTrl. GetDropSql builds the DROP
 * statement from the parsed schema and object.
 */
using System.Text;

using Quest.FastData;

using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Gui;
using Quest.Toad.Dov;
using Quest.Toad.Oracle.Trl.DDLScript;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Trl.MaterializedViewLogs {
    /// <summary>
    /// Description of MaterializedViewLogTrl.
    /// </summary>
    public sealed class MaterializedViewLogTrl : ObjectTrl, ITrlDrop, ITrlSource {
        public MaterializedViewLogTrl(string uri, IConnection conn) : base(uri, conn) {
        }

        public override TrlCollection GetTrls() {
            // New child nodes are built on every call, each at this location plus a fixed suffix
            // such as "/PROPERTIES".
            return new TrlCollection(new ITrl[] {
				new MaterializedViewLogInfoTrl(this.Location + @"/PROPERTIES", this.Connection),
				TableDataViewControl.CreateTrl(this.Location + @"/DATA", this.Connection, @"Toad.chm", @"Database_Browser\Data.htm"),
				new MaterializedViewLogUsedTrl(this.Location + @"/USED", this.Connection),
                new DDLScriptTrl(this.Location + @"/SCRIPT", this.Connection),
			});
        }

        public override bool InSchema { get { return true; } }

        #region ITrlSource Members

        public string Source {
            get {
                // A fresh DDLScriptTrl is created on each read, so reading Source twice builds the
                // script twice.
                DDLScriptTrl ddlTrl = new DDLScriptTrl(this.Location + @"/SCRIPT", this.Connection);
                return ddlTrl.DDLScript;
            }
        }

        public string RecreateSource {
            // Recreating the log uses the same DDL as the source.
            get { return Source; }
        }
		#endregion

		#region ITrlDrop Members

		/// <summary>
		/// Example: schema SCOTT and object EMP give DROP MATERIALIZED VIEW LOG ON "SCOTT"."EMP".
		/// The double quotes keep the names exactly as stored. The options argument is not used.
		/// </summary>
		public string GetDropSql(object options) {
            TrlParser parser = new TrlParser(this);

            StringBuilder sb = new StringBuilder();
            sb.Append("DROP MATERIALIZED VIEW LOG ON \"");
            sb.Append(parser.Schema);
            sb.Append("\".\"");
            sb.Append(parser.DatabaseObject);
            sb.Append("\"");
            return sb.ToString();
        }

		public ITrl[] GetDropExtraTrls(object options) {
			// Dropping the log asks for no extra nodes to be dropped.
			return null;
		}
		#endregion

		public override int ImageIndex
		{
			get { return (int)DBTypeResources.MaterializedViewLog; }
		}
	}
}
