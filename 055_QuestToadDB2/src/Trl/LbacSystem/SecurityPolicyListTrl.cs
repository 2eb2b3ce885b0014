/*
 * Lists the security policies of the database for the explorer, reading SYSCAT.SECURITYPOLICIES
 * sorted by name. Init registers factories for this list and for single policy nodes. CreateTrl
 * turns each row into a policy node whose location ends in the encoded policy name.
 */
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.Loading;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.LbacSystem
{
    [DB2InitStep(InitPriority.WaitForMainConnection)]
    public sealed class SecurityPolicyListTrl : DB2BaseObjectListTrl, ITrlExtraColumnsAvailable
    {
        /// <summary>
        /// Policies are not schema objects, so a fixed literal fills the schema position of the
        /// location.
        /// </summary>
        public SecurityPolicyListTrl(IConnection conn)
            : this(TrlUtil.CombineLocation(conn.TypeTrlPath, "SECURITYPOLICY", "QUEST_SCHEMA_PLACE_HOLDER"), conn)
        {
        }

        private SecurityPolicyListTrl(string trl, IConnection conn)
            : base(GlobalString.SecurityPolicies, 737, "83", trl, conn)
        {
        }

        protected internal override Sql GenerateSql()
        {
            var sql = new Sql(typeof(SecurityPolicyListTrl),
                              "SecurityPolicyList",
                              "Security Policy List",
                              @"
SELECT
{{Count(Start)}}
    SECPOLICYNAME, RWSECLABELREL, NOTAUTHWRITESECLABEL, CREATE_TIME, GROUPAUTHS, ROLEAUTHS, REMARKS
{{Count(End)}}
FROM SYSCAT.SECURITYPOLICIES
{{Filter}}
{{Count(Start)}}
ORDER BY SECPOLICYNAME
{{Count(End)}}
FOR FETCH ONLY WITH UR"
                , "DB2", "9.5");
            return sql;
        }

        public static void Init()
        {
            // The list factory ignores its schema argument, because one list covers the whole
            // database.
            DB2ObjectTypeInfo.Register("SECURITYPOLICY",
                                       GlobalString.SecurityPolicy,
                                       GlobalString.SecurityPolicies,
                                       (conn, schema) => new SecurityPolicyListTrl(conn), (trl, conn) => new SecurityPolicyTrl(trl, conn));
        }

        protected override ITrl CreateTrl(FastData.FastRow row)
        {
            // The first column is SECPOLICYNAME; trailing blanks are trimmed before the name is
            // encoded into the location.
            var name = row[0].ToString().TrimEnd();
            var securityPolicy = new SecurityPolicyTrl(Location + "/" + TrlParser.Encode(name), Connection);
            return securityPolicy;
        }

        public override string ParentDescription
        {
            get { return GlobalString.Security; }
        }

        #region ITrlExtraColumnsAvailable Members

        System.Collections.Generic.List<TrlExtraColumn> ITrlExtraColumnsAvailable.ExtraColumnsAvailable
        {
            get
            {
                var columns = new System.Collections.Generic.List<TrlExtraColumn>();

                // Indexes 3 and 6 are the positions of CREATE_TIME and REMARKS in the list query,
                // counted from SECPOLICYNAME at 0.
                columns.Add(new SimpleExtraColumn(DB2Captions.CreationTime, "3", false));
                columns.Add(new SimpleExtraColumn(DB2Captions.Remarks, "6", false));

                return columns;
            }
        }

        #endregion
    }
}
