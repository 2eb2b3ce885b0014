/*
 * Shows the properties of one security label. The label is located by its name and its policy
 * name, both read from the node location.
 */
using System.Collections.Generic;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.LbacSystem
{
    public sealed class SecurityLabelPropertyTrl : DB2BasePropertyListTrl
    {
        public SecurityLabelPropertyTrl(string trl, IConnection conn) : base(trl, conn)
        {
            // A label name is unique only within its policy, so both values are bound. They are
            // bound in the order of the two placeholders: label name, then policy name.
            Parameters = new object[] {Parser.DatabaseObject, Parser.Extra[0]};
        }

        protected internal override Sql GenerateSql()
        {
            var sql = new Sql(GetType(),
                              GetType().FullName,
                              "Security Label Properties",
                              @"SELECT
    SECLABELNAME, SECPOLICYNAME, l.CREATE_TIME, l.REMARKS
FROM SYSCAT.SECURITYLABELS l
INNER JOIN SYSCAT.SECURITYPOLICIES p
  ON p.SECPOLICYID = l.SECPOLICYID
WHERE SECLABELNAME = ? AND SECPOLICYNAME = ?
FOR FETCH ONLY WITH UR", "DB2", "9.5");
            return sql;
        }

        protected override IDictionary<string, string> GenerateColumnCaptions()
        {
            // Only the two name columns get new captions; CREATE_TIME and REMARKS keep their own
            // headers.
            return new Dictionary<string, string>
                       {
                           {"SECLABELNAME", DB2Captions.Name},
                           {"SECPOLICYNAME", DB2Captions.SecurityPolicy}
                       };
        }
    }
}
