/*
 * Lists the materialized views of one schema as a browser node. The list runs the shared
 * ListMaterializedListViews query, and CreateTrl turns each result row into a MaterializedViewTrl
 * child located under this node.
 */
using System;

using Quest.Toad.Db;
using Quest.Toad.Postgres.Trl.BaseTrls;
using Quest.Toad.Postgres.Trl.Utils;
using Quest.Toad.Trl;
using Quest.Toad.Util;

using Quest.FastData;

namespace Quest.Toad.Postgres.Trl.MaterializedViews
{
    public class MaterializedViewListTrl : PgBaseListTrl
    {
        public MaterializedViewListTrl(string location, IConnection conn) : base(location, conn)
        {
            Sql = CommonSql.ListMaterializedListViews;
            Description = Global.GetString("Materialized Views {0}", Parser.Schema);
            Name = Global.GetString("Materialized Views");
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            // A result set without an object_name column produces no child for that row.
            if (!row.Table.Columns.Contains("object_name"))
                return null;

            // The name is right-trimmed and encoded before being appended as a path segment. For
            // example, "mv_sales  " becomes Location + "/mv_sales".
            MaterializedViewTrl trl = new MaterializedViewTrl(Location + "/" + TrlParser.Encode(row["object_name"].ToString().TrimEnd()), Connection);
            return trl;
        }

        public override string Name
        {
            get
            {
                // The getter returns this literal even though the constructor assigns a localized
                // Name.
                return "Materialized Views";
            }
        }

        public override int ImageIndex
        {
            get
            {
                return 277;
            }
        }
    }
}
