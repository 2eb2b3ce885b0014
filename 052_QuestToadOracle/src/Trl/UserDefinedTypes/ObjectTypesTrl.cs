/*
 * Lists the names of object and collection types owned by one schema, sorted by name. The owner is
 * passed in by the caller and is not parsed from the location string. The query text comes from
 * the shared statement that Init fills, and the results are wrapped in a DBObjectLiveCache bound
 * to this instance.
 */
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Cache;

namespace Quest.Toad.Oracle.Trl.UserDefinedTypes
{
    public sealed class ObjectTypesTrl : SqlTrl
    {
        private static readonly Sql sqlStatement = new Sql(typeof(ObjectTypesTrl), "ObjectTypesTrl", "Objects for nested type");
	    
        private static string queryTextDba =
            @"SELECT TYPE_NAME FROM DBA_TYPES WHERE OWNER = :f1 AND TYPECODE IN ('OBJECT', 'COLLECTION') ORDER BY TYPE_NAME";

        private static string queryTextUser =
                            @"SELECT TYPE_NAME FROM ALL_TYPES WHERE OWNER = :f1 AND TYPECODE IN ('OBJECT', 'COLLECTION') ORDER BY TYPE_NAME";

        public ObjectTypesTrl(string uri, IConnection conn, string owner) : base(uri, conn)
        {
            this.Sql = sqlStatement;
            // The single element binds to :f1, so the owner is the only filter on the type
            // listing.
            this.Parameters = new object[] { owner };
        }

        public static void Init()
        {
            sqlStatement.Add(ObjectTypesTrl.queryTextDba, "Oracle", "8.1", "DBA");
            sqlStatement.Add(ObjectTypesTrl.queryTextUser, "Oracle", "8.1", "NONDBA");
        }

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }
    }
}
