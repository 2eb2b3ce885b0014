/*
 * Lists the object privileges a user has granted to others, reading straight from the SYS
 * dictionary tables. For that reason Init registers only a DBA query variant. The schema taken
 * from the trl binds to :f1, which is compared with the grantor's name.
 */
using System.Text;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Controls;
using Quest.Toad.Map;
using Quest.Toad.Util;



namespace Quest.Toad.Oracle.Trl.Users
{
    public sealed class UserObjectGrantsMadeListTrl : SqlTrl
    {
        private static readonly Sql listUserGrantsMade = new Sql(typeof(UserObjectGrantsMadeListTrl),
                                "listUserGrantsMade",
                                "Get system privileges including those granted to user");
        /// <summary>
        /// Grantable is true when option$ is odd. Column-level grants are excluded by the col# is
        /// null condition, and only the object type codes in the IN list are kept. DECODE turns
        /// each type code into a name.
        /// </summary>
        private static string userGrantsMadeSql = @"select tpm.name ""Privilege"", u.name ""Owner"", o.name ""ObjectName"", ue.name ""Grantee"", decode(mod(oa.option$,2), 1, 'true', 'false') ""Grantable"", decode(o.TYPE#, 0, 'NEXT OBJECT', 1, 'INDEX', 2, 'TABLE', 3, 'CLUSTER', 4, 'VIEW', 5, 'SYNONYM', 6, 'SEQUENCE', 7, 'PROCEDURE', 8, 'FUNCTION', 9, 'PACKAGE', 11, 'PACKAGE BODY', 12, 'TRIGGER', 13, 'TYPE', 14, 'TYPE BODY', 19, 'TABLE PARTITION', 20, 'INDEX PARTITION', 21, 'LOB', 22, 'LIBRARY', 23, 'DIRECTORY', 24, 'QUEUE', 28, 'JAVA SOURCE', 29, 'JAVA CLASS', 30, 'JAVA RESOURCE', 32, 'INDEXTYPE', 33, 'OPERATOR', 34, 'TABLE SUBPARTITION', 35, 'INDEX SUBPARTITION', 40, 'LOB PARTITION', 41, 'LOB SUBPARTITION', 42, 'MATERIALIZED VIEW', 43, 'DIMENSION', 44, 'CONTEXT', 46, 'RULE SET', 47, 'RESOURCE PLAN', 48, 'CONSUMER GROUP', 51, 'SUBSCRIPTION', 52, 'LOCATION', 55, 'XML SCHEMA', 56, 'JAVA DATA', 57, 'SECURITY PROFILE', 59, 'RULE', 62, 'EVALUATION CONTEXT', 'UNDEFINED') ""ObjectType"" from sys.objauth$ oa, sys.obj$ o, sys.user$ u, sys.user$ ur, sys.user$ ue, table_privilege_map tpm where oa.obj# = o.obj# and oa.grantor# = ur.user# and oa.grantee# = ue.user# and oa.col# is null and oa.privilege# = tpm.privilege and u.user# = o.owner# and o.TYPE# in (2, 4, 6, 9, 7, 8, 42, 23, 22, 13, 33, 32) and ur.name = :f1";


        public UserObjectGrantsMadeListTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            TrlParser match = new TrlParser(trl);
            Sql = listUserGrantsMade;
            Parameters = new object[] { match.Schema };
            Name = Global.GetString("User Grants Made");
            // Name is a fixed caption; Description adds the schema to it.
            Description = Global.GetString("User Grants Made {0}", match.Schema);
        }

        public static void Init()
        {
            // No NONDBA variant is added here.
            listUserGrantsMade.Add(userGrantsMadeSql, "Oracle", "8.1", "DBA");
        }
    }
}
