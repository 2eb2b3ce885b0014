/*
 * Returns, for DB2ZOS, the storage group named in the location as a grid row with include set to
 * 'True' and its statistics time.
 */
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;

namespace Quest.Toad.DB2.Trl.StorageGroup.Stospace
{
    public sealed class StorageGroupStospaceTrl : BaseStospaceTrl
    {
        protected internal override Sql GenerateSql()
        {
            return NewSql("StorageGroup Stospace", string.Format(@"
SELECT 'True' as include, name, statstime from SYSIBM.SYSSTOGROUP
where name = ? "), "DB2ZOS", "10.0");
        }

        public StorageGroupStospaceTrl(string indextrl, Quest.Toad.Db.IConnection conn) : base(indextrl, conn)
        {
            Name = GlobalString.Stospace;
            // The object name binds to the single name = ? marker.
            Parameters = new object[] { Parser.DatabaseObject };
        }
    }
}
