/*
 * Data tab node for PostgreSQL. When a query ends with an exception, the message replaces the
 * table's content and the exception is cleared. Clone copies the location, connection, help file,
 * help topic and ReadRows.
 */
using System;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Postgres.Trl.Utils;

namespace Quest.Toad.Postgres.Trl.TdBaseTrls {
    public class PgDataTabShowTrl : DataTabShowTrl {
        public override object Clone() {
            return new PgDataTabShowTrl(this.Location, this.Connection, this.HelpFile, this.HelpTopic) { ReadRows = this.ReadRows };
        }

        public PgDataTabShowTrl(string trl, IConnection conn, string file, string topic)
                : base(trl, conn, file, topic) {
            this.QueryDone += new EventHandler(QueryDone_EventHandler);
        }

        private void QueryDone_EventHandler(object sender, EventArgs e) {
            if (this.Exception != null) {
                CommonUtils.ReplaceDataWithMessage(this.FastTable, this.Exception.Message);
                this.Exception = null;
                return;
            }
        }
    }
}
