/*
 * Lists row-level masks, filtered by schema when one is given. The query set covers DB2 for z/OS
 * and DB2 for LUW, both from version 10, and they read different SYSCONTROLS columns. After the
 * data loads, Done sets captions and spells out code values. CreateTrl turns each row into a
 * MaskTrl, marking whether it is enabled and whether it is a system object. Init registers the
 * list and item factories for the "MASK" type.
 */
using System;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.Db;
using Quest.Toad.Loading;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Mask
{
    [DB2InitStep(InitPriority.High)]
    public sealed class MaskListTrl : DB2BaseSubSchemaObjectListTrl, ITrlExtraColumnsAvailable
    {
        /// <summary>
        /// Builds the location from the connection's type path, "MASK" and the optional schema. It
        /// then calls CheckStringIsNotTrl on the schema name.
        /// </summary>
        public MaskListTrl(IConnection conn, string schemaName = null) : this(DB2BaseSubSchemaObjectListTrl.CombineLocation(conn.TypeTrlPath, "MASK", schemaName), conn) { CheckStringIsNotTrl(schemaName); }
        /// <summary>
        /// The value 754 passed here is the same image index that MaskTrl sets for itself.
        /// </summary>
        private MaskListTrl(string trl, IConnection conn) : base(GlobalString.Masks, 754, "164", trl, conn) { }

        /// <summary>
        /// The z/OS form reads the NAME, SCHEMA and STATUS columns. The LUW form uses CONTROLNAME,
        /// CONTROLSCHEMA and VALID, and takes REMARKS from SYSCOMMENTS.
        /// </summary>
        protected internal override Sql GenerateSql()
        {
            Sql sql = new Sql(GetType(), GetType().FullName, "Mask List",
@"
SELECT
{{Count(Start)}}
    NAME, SCHEMA, sysibm.rtrim(OWNER) as OWNER, OWNERTYPE, TBSCHEMA, TBNAME, TBCORRELATION, COLNAME,
    --ENFORCED, IMPLICIT, --not used for masks
    ENABLE, STATUS, CREATEDTS, ALTEREDTS, REMARKS
{{Count(End)}}
FROM SYSIBM.SYSCONTROLS
WHERE CONTROL_TYPE = 'M' {{Schema(Start)}} AND SCHEMA = ? {{Schema(End)}}
{{Filter}}
{{Count(Start)}}
ORDER BY SCHEMA, NAME
{{Count(End)}}
FOR FETCH ONLY WITH UR", "DB2ZOS", "10");
            // The LEFT OUTER JOIN keeps masks that have no comment; REMARKS is then null for them.
            sql.Add(@"
SELECT
{{Count(Start)}}
    sc.CONTROLNAME, sc.CONTROLSCHEMA, sysibm.rtrim(sc.OWNER) as OWNER, sc.OWNERTYPE, sc.TABSCHEMA, sc.TABNAME, sc.TABCORRELATION, sc.COLNAME,
    --ENFORCED, IMPLICIT, --not used for masks
    sc.ENABLE, sc.VALID, sc.CREATE_TIME, sc.ALTER_TIME, c.REMARKS
{{Count(End)}}
FROM SYSIBM.SYSCONTROLS sc
LEFT OUTER JOIN SYSIBM.SYSCOMMENTS c ON c.OBJECTID = sc.CONTROLID and c.OBJECTTYPE = 'y'
WHERE sc.CONTROLTYPE = 'C' {{Schema(Start)}} AND sc.CONTROLSCHEMA = ? {{Schema(End)}}
{{Filter}}
{{Count(Start)}}
ORDER BY sc.CONTROLSCHEMA, sc.CONTROLNAME
{{Count(End)}}
FOR FETCH ONLY WITH UR", "DB2", "10");
            return sql;
        }

        /// <summary>
        /// Registers a list factory keyed by connection and schema, and an item factory keyed by
        /// location.
        /// </summary>
        public static void Init()
        {
            DB2ObjectTypeInfo.Register("MASK", GlobalString.Mask, GlobalString.Masks,
                delegate (IConnection conn, string schema) { return new MaskListTrl(conn, schema); },
                delegate (string trl, IConnection conn) { return new MaskTrl(trl, conn); });
        }

        /// <summary>
        /// ProcessDefaultColumns runs before the captions and cell mappings. STATUS turns empty
        /// into Complete and R into Error; VALID is shown as Yes or No.
        /// </summary>
        protected override void Done(object sender, EventArgs args)
        {
            TrlUtil.ProcessDefaultColumns(this);

            TrlUtil.SetColumnCaptions(FastTable, new System.Collections.Generic.Dictionary<string, string>
            {
                { "TBCORRELATION", Global.GetString("Correlation name") },
            });
            TrlUtil.SetCellValues(FastTable, new System.Collections.Generic.Dictionary<string, System.Collections.Generic.IDictionary<string, string>>
            {
                { "STATUS", new System.Collections.Generic.Dictionary<string, string> { { "", Global.GetString("Complete") }, { "R", Global.GetString("Error") } } },
                { "VALID", TrlUtil.DictionaryYesNo },
            });
            base.Done(sender, args);
        }

        /// <summary>
        /// Each number is the zero-based position of a column in the list query. NAME is 0 and
        /// SCHEMA is 1, so OWNER is "2" and REMARKS is "12".
        /// </summary>
        System.Collections.Generic.List<TrlExtraColumn> ITrlExtraColumnsAvailable.ExtraColumnsAvailable
        {
            get
            {
                var extraCols = new System.Collections.Generic.List<TrlExtraColumn>();
                extraCols.Add(new SimpleExtraColumn(DB2Captions.Owner, "2"));
                extraCols.Add(new SimpleExtraColumn(DB2Captions.OwnerType, "3"));
                extraCols.Add(new SimpleExtraColumn(DB2Captions.TableSchema, "4"));
                extraCols.Add(new SimpleExtraColumn(DB2Captions.TableName, "5"));
                extraCols.Add(new SimpleExtraColumn(Global.GetString("Correlation"), "6"));
                extraCols.Add(new SimpleExtraColumn(DB2Captions.ColumnName, "7"));
                extraCols.Add(new SimpleExtraColumn(DB2Captions.Enabled, "8"));
                // Position 9 holds STATUS in the z/OS query and VALID in the LUW query, so its
                // caption follows the connection type.
                if (Connection.Type == "DB2ZOS")
                    extraCols.Add(new SimpleExtraColumn(DB2Captions.Status, "9"));
                else
                    extraCols.Add(new SimpleExtraColumn(DB2Captions.Valid, "9"));
                extraCols.Add(new SimpleExtraColumn(DB2Captions.CreationTime, "10"));
                extraCols.Add(new SimpleExtraColumn(DB2Captions.AlterTime, "11"));
                extraCols.Add(new SimpleExtraColumn(DB2Captions.Remarks, "12"));
                return extraCols;
            }
        }
        protected override ITrl CreateTrl(FastData.FastRow row)
        {
            var mask = (MaskTrl)base.CreateTrl(row);

            // Done may already have replaced the Y code with the localized Yes; any other ENABLE
            // value, including an empty one, leaves Enable false and gets the disabled image.
            string enable = row["ENABLE"].ToString().ToUpper();

            // An ENABLE value of "y" also matches, because the value is upper-cased first.
            if (enable == "Y" || enable == GlobalString.Yes.ToUpper())
            {
                mask.Enable = true;
            }
            else
            {
                mask.ImageIndex = 971;
            }

            //make the mask as the system
            if (Schema.SchemaTrl.SystemSchemas.Contains(row["OWNER"].ToString()))
            {
                mask.SystemObject = true;
            }

            return mask;
        }

        /// <summary>
        /// Picks the z/OS or LUW filter type; any other connection type falls back to the base
        /// type.
        /// </summary>
        public override Type FilterInfoType
        {
            get
            {
                if (Connection.Type == "DB2ZOS")
                    return typeof(Filter.MaskFilterInfoZOS);
                if (Connection.Type == "DB2")
                    return typeof(Filter.MaskFilterInfoLUW);
                return base.FilterInfoType;
            }
        }

        /// <summary>
        /// The query text places {{Filter}} after its WHERE conditions, which is why the connector
        /// is AND.
        /// </summary>
        protected override string FilterString
        {
            get { return "AND"; }
        }
    }
}
