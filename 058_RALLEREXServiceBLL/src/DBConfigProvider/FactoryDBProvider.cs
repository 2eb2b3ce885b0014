/*
 * Maps a database type name, lower-cased first, to a DBProviderBLL subclass, so "MySQL" and
 * "mysql" both give MySqlDataSource. An unmatched name returns null, and a null dbType throws from
 * ToLower.
 */
using System;

namespace RALLEREXService.BLL.DBConfigProvider
{
    public class FactoryDBProvider
    {
        public static DBProviderBLL CreateDBProvider(string dbType)
        {
            DBProviderBLL provider = null;
            switch (dbType.ToLower())
            {
                case  "mysql":
                     provider  =new MySqlDataSource();
                     break;
                 case  "sqlserver":
                    provider = new SqlServerDataSource();
                    break;
                case "oracle":
                    provider = new OracleDataSource();
                    break;
                case "db2":
                    provider = new DB2DataSource();
                    break;
                case "odbc":
                    provider = new ODBCDataSource();
                    break;
            }
            return provider;
        }
    }
}
