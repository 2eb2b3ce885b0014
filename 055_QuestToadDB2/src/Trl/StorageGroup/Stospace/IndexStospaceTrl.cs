/*
 * Lists, for DB2ZOS, every storage group used by any partition of one index, each with an include
 * column of 'True'.
 */
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Trl.Tableset.Index;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.StorageGroup.Stospace
{
    public sealed class IndexStospaceTrl : BaseStospaceTrl
    {
        protected internal override Sql GenerateSql()
        {
            return NewSql("Index Stospace", string.Format(@"
SELECT 'True' as include, name, statstime from SYSIBM.SYSSTOGROUP
where name in 
(SELECT distinct(storname) FROM SYSIBM.SYSINDEXPART WHERE 
(IXCREATOR = ? AND IXNAME = ?
)
)"), "DB2ZOS", "10.0");
        }

        public IndexStospaceTrl(string indextrl, Quest.Toad.Db.IConnection conn) : base(indextrl, conn)
        {
            Name = GlobalString.Stospace;
            // Order matters: Schema binds to IXCREATOR and DatabaseObject binds to IXNAME,
            // matching the two ? markers in sequence.
            Parameters = new object[] {Parser.Schema, Parser.DatabaseObject};
        }
    }
}
