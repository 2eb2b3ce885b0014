/*
 * Registers the DB2 and DB2ZOS SQL text used to create Toad's database or schema and its security
 * table, and to look up a user's groups, each entry keyed by a platform tag and a version string;
 * Init must run before these lists are read.
 */
namespace Quest.Toad.DB2
{
    using System.Resources;
    using Quest.Toad.Db;
    using System.Data.Odbc;

    using static Quest.Toad.Db.CommonSql;
    using Quest.Toad.Security;
    using Quest.Toad.Security.SecurityProviders;

    public sealed class DB2SecuritySql
    {
        public static void Init()
        {
            CreateToadDatabaseSql.Add("CREATE SCHEMA QuestSoftware", "DB2", "8.0");
            CreateToadDatabaseSql.Add("CREATE DATABASE QSTOAD", "DB2ZOS", "8.0");

            // The primary key spans all four columns, so the same user, object type and name can
            // be stored only once.
            SecurityProviders.CreateSecurityTableSql.Add("CREATE TABLE questsoftware.toadsecurity (\n" +
"  usertype CHAR(1) NOT NULL,\n" +
"  username VARCHAR(255) NOT NULL,\n" +
"  type VARCHAR(30) NOT NULL,\n" +
"  name VARCHAR(255) NOT NULL,\n" +
"  CONSTRAINT toadsecurity_pk PRIMARY KEY (usertype, username, type, name)\n" +
")", "DB2", "8.0");

            SecurityProviders.CreateSecurityTableSql.Add(SqlResources.CreateSecurityTableZOS, "DB2ZOS", "8.0");

            SecurityProviders.FetchSecurityTableGroupSql.Add(" SELECT GROUP FROM  TABLE (SYSPROC.AUTH_LIST_GROUPS_FOR_AUTHID (CAST (? as CHAR(128)))) AS TF ", "DB2", "9.0");

            // The placeholder takes the auth ID cast to CHAR(128); unlike the DB2 query above,
            // this one upper-cases it first.
            SecurityProviders.FetchSecurityTableGroupSql.Add(" SELECT GROUPID FROM  TABLE (QUEST.QCAUTH (UPPER(CAST (? as CHAR(128))))) AS TF ", "DB2ZOS", "8.1");
        }

    } /* DB2SecuritySql */
}
