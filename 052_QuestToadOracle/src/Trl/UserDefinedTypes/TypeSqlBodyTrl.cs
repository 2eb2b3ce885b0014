/*
 * Reads the source of an object type's body as one row per source line. The rows are ordered by
 * LINE, so joining them in order rebuilds the text. The owner and type name come from the location
 * string and bind to the query that Init registers, and the results are wrapped in a
 * DBObjectLiveCache.
 */
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Cache;

namespace Quest.Toad.Oracle.Trl.UserDefinedTypes
{
    public sealed class TypeSqlBodyTrl :SqlTrl
    {
        private static readonly Sql sqlStatement = new Sql(typeof(TypeSqlBodyTrl), "TypeSqlBodyTrl", "pl/sql block for method");
	    
        private static string queryTextDba =
            @"SELECT TEXT FROM DBA_SOURCE WHERE OWNER = :f1 AND NAME = :f2 AND TYPE = 'TYPE BODY' ORDER BY LINE";
        
        private static string queryTextUser =
                @"SELECT TEXT FROM ALL_SOURCE WHERE OWNER = :f1 AND NAME = :f2 AND TYPE = 'TYPE BODY' ORDER BY LINE";

        public TypeSqlBodyTrl(string uri, IConnection conn) : base(uri, conn)
        {
            this.Sql = sqlStatement;
            TrlParser tp = new TrlParser(uri);
            // Schema binds to :f1 (OWNER) and DatabaseObject binds to :f2 (NAME).
            this.Parameters = new object[] { tp.Schema, tp.DatabaseObject };
        }

        public static void Init()
        {
            sqlStatement.Add(TypeSqlBodyTrl.queryTextDba, "Oracle", "8.1", "DBA");
            sqlStatement.Add(TypeSqlBodyTrl.queryTextUser, "Oracle", "8.1", "NONDBA");
        }

        protected override  object  EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }
    }
}
