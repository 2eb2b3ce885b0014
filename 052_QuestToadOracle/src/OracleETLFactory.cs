/*
 * Creates Oracle ETL providers: both overloads build an OracleETLProvider from type and database
 * access, and subtype is not passed on.
 */
using Quest.Toad.ETL;
using Quest.FastETL;

namespace Quest.Toad.Oracle
{
    public class OracleETLFactory : IETLFactory
    {
        public ToadETLProvider CreateProvider(string type, IETLDatabaseAccess databaseAccess)
        {
            return new OracleETLProvider(type, databaseAccess);
        }
        public ToadETLProvider CreateProvider(string type, string subtype, IETLDatabaseAccess databaseAccess)
        {
            return new OracleETLProvider(type, databaseAccess);
        }
    }
}
