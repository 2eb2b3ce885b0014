/*
 * Represents one table partition. Its name is the third extra part of the location, and it has no
 * child nodes.
 */
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.FastData;

namespace Quest.Toad.Oracle.Trl.Tables.TableDetailInfoTrls
{
    public sealed class TablePartitionTrl : ObjectTrl
    {
        public TablePartitionTrl(string trl, IConnection conn) : base(trl, conn)
        {
            TrlParser p = new TrlParser(trl);
            // Example: schema SCOTT, object SALES and partition P1 give the description "Partition
            // SCOTT.SALES P1".
            Name = p.Extra[2];
            Description = Global.GetString("Partition {0}.{1} {2}", p.Schema, p.DatabaseObject, Name);
        }

        /// <summary>
        /// Returns null rather than an empty collection to signal no children.
        /// </summary>
        public override TrlCollection GetTrls()
        {
            return null;
        }
    }
}
