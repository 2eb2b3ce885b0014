/*
 * Shows the properties of one mask as a single-row query, keyed by mask name and schema. The z/OS
 * and LUW forms are both from version 10. The LUW form renames its columns to SCHEMA, NAME and
 * TBCORRELATION, so one set of captions works for both. The caption and cell-value maps set labels
 * and spell out STATUS and VALID codes.
 */
using Quest.Toad.DB2.DB;
using Quest.Toad.Db;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Mask
{
    public sealed class MaskPropertyTrl : DB2BasePropertyListTrl
    {
        public MaskPropertyTrl(string trl, IConnection conn) : base(trl, conn) { }

        /// <summary>
        /// In both forms the name comes before the schema, so the two parameters bind in that
        /// order.
        /// </summary>
        protected internal override Sql GenerateSql()
        {
            Sql sql = NewSql("Mask Properties",
@"SELECT
    SCHEMA, NAME, OWNER, OWNERTYPE, TBSCHEMA, TBNAME, TBCORRELATION, COLNAME,
    --ENFORCED, IMPLICIT, --not used for masks
    ENABLE, STATUS, CREATEDTS, ALTEREDTS, REMARKS

FROM SYSIBM.SYSCONTROLS
WHERE CONTROL_TYPE = 'M' AND NAME = ? AND SCHEMA = ?

FOR FETCH ONLY WITH UR", "DB2ZOS", "10");
            // VALID, CREATE_TIME and ALTER_TIME keep their LUW names, which is why VALID gets its
            // own caption and value map.
            sql.Add(@"SELECT
    sc.CONTROLSCHEMA as SCHEMA, sc.CONTROLNAME as NAME, sc.OWNER, sc.OWNERTYPE, sc.TABSCHEMA, sc.TABNAME,
    sc.TABCORRELATION as TBCORRELATION, sc.COLNAME,
    --ENFORCED, IMPLICIT, --not used for masks
    sc.ENABLE, sc.VALID, sc.CREATE_TIME, sc.ALTER_TIME, c.REMARKS
FROM SYSIBM.SYSCONTROLS sc
LEFT OUTER JOIN SYSIBM.SYSCOMMENTS c ON c.OBJECTID = sc.CONTROLID and c.OBJECTTYPE = 'y'
WHERE sc.CONTROLTYPE = 'C' AND sc.CONTROLNAME = ? AND sc.CONTROLSCHEMA = ?
FOR FETCH ONLY WITH UR", "DB2", "10");
            return sql;
        }

        protected override System.Collections.Generic.IDictionary<string, string> GenerateColumnCaptions()
        {
            return new System.Collections.Generic.Dictionary<string, string>
            {
                { "TBCORRELATION", Global.GetString("Correlation name") },
                { "VALID", DB2Captions.Valid },
            };
        }

        /// <summary>
        /// STATUS exists only in the z/OS result and VALID only in the LUW result; each map applies
        /// to whichever column is present.
        /// </summary>
        protected override System.Collections.Generic.IDictionary<string, System.Collections.Generic.IDictionary<string, string>> GenerateCellValues()
        {
            return new System.Collections.Generic.Dictionary<string, System.Collections.Generic.IDictionary<string, string>>
            {
                { "STATUS", new System.Collections.Generic.Dictionary<string, string> { { "", Global.GetString("Complete") }, { "R", Global.GetString("Error") } } },
                { "VALID", TrlUtil.DictionaryYesNo },
            };
        }
    }
}
