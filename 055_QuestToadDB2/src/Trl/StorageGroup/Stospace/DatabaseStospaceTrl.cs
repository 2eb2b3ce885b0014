/*
 * Lists, for DB2ZOS, the storage group of one database as a grid row with an include column of
 * 'True'.
 */
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;

namespace Quest.Toad.DB2.Trl.StorageGroup.Stospace
{
    public sealed class DatabaseStospaceTrl : BaseStospaceTrl
    {
        protected internal override Sql GenerateSql()
        {
            return NewSql("Database Stospace", string.Format(@"
SELECT 'True' as include, name, statstime from SYSIBM.SYSSTOGROUP
where name in 
(SELECT distinct(stgroup) FROM SYSIBM.SYSDATABASE WHERE NAME = ?
)"), "DB2ZOS", "10.0");
        }

        /// <summary>
        /// The database name from the location binds to SYSDATABASE NAME = ?, and the outer query
        /// then returns that database's stgroup with its statistics time.
        /// </summary>
        public DatabaseStospaceTrl(string indextrl, Quest.Toad.Db.IConnection conn) : base(indextrl, conn)
        {
            Name = GlobalString.Stospace;
            Parameters = new object[] {Parser.DatabaseObject};
        }
    }
}
