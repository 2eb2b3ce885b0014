/*
 * Narrows the inherited tablespace list to rows whose DATATYPE is U. It builds one child TRL per
 * matching row and skips rows for which CreateTrl returns null.
 */
using Quest.Toad.Trl;
using Quest.Toad.Db;
using FastData = Quest.FastData;

namespace Quest.Toad.DB2.Trl.Tablespace {
    using Quest.FastData;

    public sealed class TablespaceTemporaryTablesListTrl : TablespaceListTrl {

        public TablespaceTemporaryTablesListTrl(string trl, IConnection conn) : base(trl, conn) {
        }

        public override TrlCollection GetTrls() {
            Quest.FastData.FastTable coll = this.FastTable;
            // While the list is still processing, an empty collection is returned instead of
            // partial results.
            if (Processing) {
                return new TrlCollection();
            }
            TrlCollection trls = new TrlCollection();
            foreach (Quest.FastData.FastRow row in coll.Rows) {
                if (row["DATATYPE"].ToString() != "U") {
                    continue;
                }
                ITrl trl = CreateTrl(row);
                if (trl != null) {
                    trls.Add(trl);
                }
            }
            return trls;
        }
    }
}
