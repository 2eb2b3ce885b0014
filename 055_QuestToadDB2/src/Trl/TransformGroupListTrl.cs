/*
 * Lists the distinct transform group names in SYSCAT.TRANSFORMS, sorted by name, as child nodes.
 * Init builds the static query that each instance points to, and CreateTrl maps each result row to
 * a child TRL under this node.
 */
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Trl;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Cache;

namespace Quest.Toad.DB2.Trl
{
    public sealed class TransformGroupListTrl : SqlTrl
    {
        private const string TGQuery =
                "SELECT DISTINCT GROUPNAME as NAME " +
                "FROM SYSCAT.TRANSFORMS ORDER BY NAME FOR FETCH ONLY WITH UR";

        public TransformGroupListTrl(string trl, Quest.Toad.Db.IConnection conn) : base(trl, conn)
		{
			Description = GlobalString.TransformGroups;
            Sql = sqlTransformGroup;
        }

        public override string Name
        {
            get { return GlobalString.TransformGroups; }
        }

        static private Sql sqlTransformGroup;

        public static void Init()
        {
            sqlTransformGroup = new Sql(typeof(TransformGroupListTrl), "ListTransformGroups", "List Transform Groups", TGQuery, "DB2", "8.1");
        }

        /// <summary>
        /// Trailing blanks are trimmed and the name is passed through TrlParser.Encode before it is
        /// appended to Location as one path segment.
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            return new BaseTrl(Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()), Connection);
        }
    }
}
