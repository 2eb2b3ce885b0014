/*
 * Lists the security labels of the database for the explorer, one node per label together with its
 * policy. The list query joins SYSCAT.SECURITYLABELS to SYSCAT.SECURITYPOLICIES so each label row
 * carries its policy name. CreateTrl then puts that name into the child location, where the label
 * node and its property page read it back.
 */
using System.Collections.Generic;
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.Loading;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.LbacSystem
{
    [DB2InitStep(InitPriority.WaitForMainConnection)]
    public sealed class SecurityLabelListTrl : DB2BaseObjectListTrl, ITrlExtraColumnsAvailable
    {
        /// <summary>
        /// Labels belong to a policy rather than a schema, so the location puts a fixed literal
        /// where other lists carry a schema name.
        /// </summary>
        public SecurityLabelListTrl(IConnection conn)
            : this(TrlUtil.CombineLocation(conn.TypeTrlPath, "SECURITYLABEL", "QUEST_SCHEMA_PLACE_HOLDER"), conn)
        {
        }

        private SecurityLabelListTrl(string trl, IConnection conn)
            : base(GlobalString.SecurityLabels, 738, "83", trl, conn)
        {
        }

        /// <summary>
        /// Rows are sorted by policy and then by label, so labels of one policy appear together.
        /// </summary>
        protected internal override Sql GenerateSql()
        {
            var sql = new Sql(typeof(SecurityLabelListTrl),
                              "SecurityLabelList",
                              "Security Label List",
                              @"
SELECT
{{Count(Start)}}
    SECLABELNAME, SECPOLICYNAME, l.CREATE_TIME, l.REMARKS
{{Count(End)}}
FROM SYSCAT.SECURITYLABELS l
INNER JOIN SYSCAT.SECURITYPOLICIES p
  ON p.SECPOLICYID = l.SECPOLICYID
{{Filter}}
{{Count(Start)}}
ORDER BY SECPOLICYNAME, SECLABELNAME
{{Count(End)}}
FOR FETCH ONLY WITH UR"
                , "DB2", "9.5");
            return sql;
        }

        public static void Init()
        {
            // The list factory ignores its schema argument, because the list spans the whole
            // database.
            DB2ObjectTypeInfo.Register("SECURITYLABEL",
                                       GlobalString.SecurityLabel,
                                       GlobalString.SecurityLabels,
                                       (conn, schema) => new SecurityLabelListTrl(conn), (trl, conn) => new SecurityLabelTrl(trl, conn));
        }

        protected override ITrl CreateTrl(FastData.FastRow row)
        {
            // The order of the segments matters: label name first, then policy name, because
            // SecurityLabelTrl reads the policy from the first extra segment. For example, label
            // L1 in policy P1 becomes Location/L1/P1, with trailing blanks trimmed and each part
            // encoded.
            var securityLabel = new SecurityLabelTrl(Location + "/" + TrlParser.Encode(row[0].ToString().TrimEnd()) + "/" + TrlParser.Encode(row[1].ToString().TrimEnd()), Connection);
            return securityLabel;
        }

        public override string ParentDescription
        {
            get { return GlobalString.Security; }
        }

        #region ITrlExtraColumnsAvailable Members

        List<TrlExtraColumn> ITrlExtraColumnsAvailable.ExtraColumnsAvailable
        {
            get
            {
                var columns = new List<TrlExtraColumn>();

                // Indexes 1 to 3 are the positions of SECPOLICYNAME, CREATE_TIME and REMARKS in
                // the list query.
                columns.Add(new SimpleExtraColumn(DB2Captions.SecurityPolicy, "1", true));
                columns.Add(new SimpleExtraColumn(DB2Captions.CreationTime, "2", false));
                columns.Add(new SimpleExtraColumn(DB2Captions.Remarks, "3", false));

                return columns;
            }
        }

        #endregion
    }
}
