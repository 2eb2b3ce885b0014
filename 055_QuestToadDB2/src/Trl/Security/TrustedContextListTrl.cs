/*
 * Lists the trusted contexts defined on a DB2 connection, following the same pattern as the role
 * list. It has two catalog queries tagged DB2 and DB2ZOS, a CreateTrl that turns rows into
 * TrustedContextTrl children, and an Init that registers the TRUSTEDCONTEXT type. The extra-column
 * list is chosen by platform, because the two queries return different column sets.
 */
using System.Collections.Generic;
using Quest.FastData;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.Security
{
    [DB2InitStep(Loading.InitPriority.DB2CorePriority)]
    public sealed class TrustedContextListTrl : DB2BaseObjectListTrl, ITrlExtraColumnsAvailable
    {
        public TrustedContextListTrl(IConnection conn)
            : this(TrlUtil.CombineLocation(conn.TypeTrlPath, "TRUSTEDCONTEXT", "QUEST_SCHEMA_PLACE_HOLDER"), conn)
        {
        }

        /// <summary>
        /// Unlike the role list, IncludeSystemObjects is not set here, so it stays false and
        /// SYS-prefixed contexts are skipped by default; 739 is the image index TrustedContextTrl
        /// also uses.
        /// </summary>
        TrustedContextListTrl(string trl, IConnection conn)
            : base(GlobalString.TrustedContexts, 739, "84", trl, conn)
        {
        }

        protected internal override Sql GenerateSql()
        {
            Sql baseSql = new Sql(typeof(TrustedContextListTrl), "ShowTrustedContexts", "Show TrustedContexts", @"SELECT
    {{Count(Start)}} CONTEXTNAME, SYSTEMAUTHID, DEFAULTCONTEXTROLE, CREATE_TIME, ALTER_TIME, ENABLED, AUDITPOLICYNAME, REMARKS {{Count(End)}}
FROM SYSCAT.CONTEXTS
{{Filter}}
{{Count(Start)}}ORDER BY CONTEXTNAME {{Count(End)}}
FOR FETCH ONLY WITH UR", "DB2", "9.5");
            // The z/OS columns come back as NAME, DEFINER, CREATEDTS, ALTEREDTS, ENABLED, REMARKS,
            // which are positions 0 to 5 as used by the extra columns below.
            baseSql.Add(@"
SELECT 
{{Count(Start)}} 
    NAME, DEFINER, CREATEDTS, ALTEREDTS, ENABLED, REMARKS
{{Count(End)}}
FROM SYSIBM.SYSCONTEXT
{{Count(Start)}}ORDER BY NAME {{Count(End)}}
FOR FETCH ONLY WITH UR", "DB2ZOS", "9.1");
            return baseSql;
        }

        #region Additional Scopes
        
        public bool IncludeSystemObjects { get; set; }

        #endregion

        internal static void Init()
        {
            DB2ObjectTypeInfo.Register(
                "TRUSTEDCONTEXT",
                GlobalString.TrustedContext,
                GlobalString.TrustedContexts,
                (conn, schema) => new TrustedContextListTrl(conn),
                ((trl, conn) => new TrustedContextTrl(trl, conn))
            );
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            string name = row[0].ToString().TrimEnd();

            TrustedContextTrl item = null;

            // Example: with the default false flag, a context named SYSCTX1 yields null, while one
            // named APPCTX yields a child at Location plus "/" plus the encoded name.
            if (name.StartsWith("SYS"))
            {
                if (IncludeSystemObjects)
                {
                    item = new TrustedContextTrl(Location + "/" + TrlParser.Encode(name), Connection)
                           {
                               SystemObject = true
                           };
                }
            }
            else
            {
                item = new TrustedContextTrl(Location + "/" + TrlParser.Encode(name), Connection);
            }

            return item;
        }

        public override string ParentDescription => GlobalString.Security;

        List<TrlExtraColumn> ITrlExtraColumnsAvailable.ExtraColumnsAvailable
        {
            get
            {
                var cols = new List<TrlExtraColumn>();
                // Each string is the column's position in the matching query. On LUW, CREATE_TIME
                // is 3, ALTER_TIME 4, ENABLED 5 and REMARKS 7, skipping AUDITPOLICYNAME at 6.
                if (Connection.IsLuw())
                {
                    cols.Add(new SimpleExtraColumn(DB2Captions.CreationTime, "3", false));
                    cols.Add(new SimpleExtraColumn(DB2Captions.AlterTime, "4", false));
                    cols.Add(new SimpleExtraColumn(DB2Captions.Enabled, "5", false));
                    cols.Add(new SimpleExtraColumn(DB2Captions.Remarks, "7", false));
                }
                else
                {
                    cols.Add(new SimpleExtraColumn(DB2Captions.Definer, "1", false));
                    cols.Add(new SimpleExtraColumn(DB2Captions.CreationTime, "2", false));
                    cols.Add(new SimpleExtraColumn(DB2Captions.AlterTime, "3", false));
                    cols.Add(new SimpleExtraColumn(DB2Captions.Enabled, "4", false));
                    cols.Add(new SimpleExtraColumn(DB2Captions.Remarks, "5", false));
                }
                return cols;
            }
        }
    }
}
