/*
 * Lists the storage groups used by a tablespace's partitions by querying the SYSIBM catalog, with
 * the database and tablespace names bound as parameters.
 */
using Quest.Toad.DB2.Common;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.Trl.StorageGroup.Stospace
{
    public sealed class TablespaceStospaceTrl : BaseStospaceTrl
    {
        protected internal override Sql GenerateSql() => NewSql("Tablespace Stospace", string.Format(@"
SELECT 'True' as include, name, statstime from SYSIBM.SYSSTOGROUP
where name in 
(SELECT distinct(storname) FROM SYSIBM.SYSTABLEPART WHERE 
(DBNAME = ? AND TSNAME = ?
)
)"), "DB2ZOS", "10.0");

        public TablespaceStospaceTrl(string indextrl, IConnection conn) : base(indextrl, conn)
        {
            Name = GlobalString.Stospace;
            // Order matters: the first value binds to the DBNAME placeholder and the second to
            // TSNAME.
            Parameters = new object[] {Parser.Schema, Parser.DatabaseObject};
        }
    }
}
