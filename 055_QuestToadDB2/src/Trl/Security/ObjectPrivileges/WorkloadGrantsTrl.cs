/*
 * Shows who holds USAGE on one workload and who granted it. Init builds the single query, and the
 * constructor binds it to the workload name and grantee type. Done then sets the column captions,
 * rewrites the USAGE values through DBUtil.ReplaceGrant and passes on to the base. Init must run
 * before any instance is built, or the Sql stays null.
 */
using System;
using System.Collections.Generic;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Trl.Security.Authorizations;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.Security.ObjectPrivileges
{
    /// <summary>
    /// IBM DB2 Workload Grants
    /// </summary>
    public sealed class WorkloadGrantsTrl : BaseGrantsTrl, ITrlShowCopy
    {
        /// <summary>
        /// The two ? placeholders take WorkloadName and then GranteeType, which is the order of
        /// Parameters.
        /// </summary>
        private const string StrWorkloadGrants =
            "\r\nSELECT Grantee, Grantor, USAGEAUTH  as Usage \r\nFROM SYSCAT.WORKLOADAUTH \r\nWHERE (WorkloadName, GranteeType) = (?, ?)  \r\nORDER BY Grantee, Grantor \r\nFOR FETCH ONLY with UR" ;

        private static Sql _sqlWorkloadAuth;

        public static void Init()
        {
            _sqlWorkloadAuth = new Sql(typeof(WorkloadGrantsTrl), "EditWorkloadPrivileges", "Edit Workload Privileges", StrWorkloadGrants, "DB2", "9.5");
        }

        public WorkloadGrantsTrl(string trl, IConnection conn) : base(trl, conn)
        {
            Sql = _sqlWorkloadAuth;
            Name = GlobalString.Workloads;
            Parameters = new object[] {Parser.DatabaseObject, GranteeTypeChar()};
        }

        protected override void Done(object sender, EventArgs args)
        {
            SetColumnCaptions(new Dictionary<string, string>
            {{"GRANTEE", DB2Captions.Grantee}, {"GRANTOR", DB2Captions.Grantor}, {"USAGE", DB2Captions.Usage}});
        
            string[] grant = {"USAGE"};
            // Replaces the raw grant codes in the USAGE column before the base finishes handling
            // the result.
            DBUtil.ReplaceGrant(FastTable,grant);

            base.Done(sender, args);
        }

    }
}
