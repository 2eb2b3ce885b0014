/*
 * Lists the audit policies of a DB2 9.5 connection from SYSCAT.AUDITPOLICIES. Each row becomes an
 * AuditPolicyTrl whose location is the list's location plus the trimmed, encoded policy name. The
 * location carries the fixed schema segment QUEST_SCHEMA_PLACE_HOLDER, and the registered list
 * factory ignores its schema argument. The extra columns refer to positions in the query's SELECT
 * list.
 */
using System;
using System.Collections.Generic;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Trl.Tablespace;
using Quest.Toad.Loading;
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;

namespace Quest.Toad.DB2.Trl.Security {
    [DB2InitStep(InitPriority.First)]
    public sealed class AuditPolicyListTrl : DB2BaseObjectListTrl, ITrlExtraColumnsAvailable {
        public AuditPolicyListTrl(IConnection conn)
            : this(TrlUtil.CombineLocation(conn.TypeTrlPath, "AUDITPOLICY", "QUEST_SCHEMA_PLACE_HOLDER"), conn) {
        }

        /// <summary>
        /// 740 is also the image index that AuditPolicyTrl sets.
        /// </summary>
        private AuditPolicyListTrl(string trl, IConnection conn)
            : base(Quest.Toad.DB2.Common.GlobalString.AuditPolicies, 740, "80", trl, conn) {
        }

        protected internal override Sql GenerateSql() {
            // Column order matters: AUDITPOLICYNAME 0, AUDITPOLICYID 1, CREATE_TIME 2, ALTER_TIME
            // 3, REMARKS 4. CreateTrl and the extra columns rely on these positions.
            return new Sql(GetType(), "ShowAuditPolicies", "Show Audit Policies",
                          @"SELECT
    {{Count(Start)}} AUDITPOLICYNAME, AUDITPOLICYID, CREATE_TIME, ALTER_TIME, REMARKS,
    AUDITSTATUS, CONTEXTSTATUS, VALIDATESTATUS, CHECKINGSTATUS, SECMAINTSTATUS, OBJMAINTSTATUS, SYSADMINSTATUS, EXECUTESTATUS, EXECUTEWITHDATA, ERRORTYPE {{Count(End)}}
FROM SYSCAT.AUDITPOLICIES
{{Filter}}
{{Count(Start)}}ORDER BY AUDITPOLICYNAME {{Count(End)}}
FOR FETCH ONLY WITH UR", "DB2", "9.5");
        }

        internal static void Init() {
            DB2ObjectTypeInfo.Register("AUDITPOLICY", Quest.Toad.DB2.Common.GlobalString.AuditPolicy, Quest.Toad.DB2.Common.GlobalString.AuditPolicies,
                delegate(IConnection conn, string schema) {
                    return new AuditPolicyListTrl(conn);
                }, delegate(string trl, IConnection conn) {
                    return new AuditPolicyTrl(trl, conn);
                });
        }

        protected override ITrl CreateTrl(FastData.FastRow row) {
            // TrimEnd drops trailing blanks, so 'POL1   ' becomes 'POL1' before it is encoded with
            // TrlParser.Encode and appended after '/'.
            string intName = row[0].ToString().TrimEnd();
            AuditPolicyTrl ret = new AuditPolicyTrl(Location + "/" + TrlParser.Encode(intName), Connection);
            return ret;
        }

        public override string ParentDescription {
            get {
                return Quest.Toad.DB2.Common.GlobalString.Security;
            }
        }

        List<TrlExtraColumn> ITrlExtraColumnsAvailable.ExtraColumnsAvailable {
            get {
                List<TrlExtraColumn> extraColumns = new List<TrlExtraColumn>();
                // The indexes 2, 3 and 4 point at CREATE_TIME, ALTER_TIME and REMARKS;
                // AUDITPOLICYID at 1 is not offered.
                extraColumns.Add(new SimpleExtraColumn(DB2Captions.CreationTime, "2", false));
                extraColumns.Add(new SimpleExtraColumn(DB2Captions.AlterTime, "3", false));
                extraColumns.Add(new SimpleExtraColumn(DB2Captions.Remarks, "4", false));
                return extraColumns;

            }
        }
    }
}
