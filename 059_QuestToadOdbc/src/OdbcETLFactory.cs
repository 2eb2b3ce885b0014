/*
 * Builds OdbcETLProvider instances for the ETL layer. The overload that takes a subtype passes it
 * on, and the provider uses it to pick its Impala query template.
 */
using Quest.Toad.ETL;
using Quest.FastETL;

namespace Quest.Toad.Odbc
{
   public class OdbcETLFactory:IETLFactory
    {
        #region IETLFactory Members

        public ToadETLProvider CreateProvider(string type, IETLDatabaseAccess databaseAccess)
        {
            return new OdbcETLProvider(type, databaseAccess);
        }

        public ToadETLProvider CreateProvider(string type, string subtype, IETLDatabaseAccess databaseAccess)
        {
            return new OdbcETLProvider(type, subtype, databaseAccess); 
        }

        #endregion
    }
}
