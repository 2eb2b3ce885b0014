/*
 * Lists the usage lists in a database, optionally limited to one schema, and builds a UsageListTrl
 * node for each row. Init registers the USAGELIST type with one factory for this list and one for
 * its item nodes. CreateTrl gives each new node its index-or-table flag and its status icon from
 * the row. Done then relabels the columns and replaces catalog codes with localized text before
 * base processing finishes.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.Loading;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.FastData;

namespace Quest.Toad.DB2.Trl.UsageList
{
    [DB2InitStep(InitPriority.FileLowest)]
    public sealed class UsageListListTrl : DB2BaseSubSchemaObjectListTrl, ITrlExtraColumnsAvailable
    {
        public UsageListListTrl(IConnection conn, string schemaName = null)
            : this(CombineLocation(conn.TypeTrlPath, "USAGELIST", schemaName), conn)
        {
            // This check runs after the delegated constructor has already combined schemaName into
            // the location.
            CheckStringIsNotTrl(schemaName);
        }

        private UsageListListTrl(string trl, IConnection conn)
            : base(Common.GlobalString.UsageLists, 
            770, "165", 
            trl, conn)
        {
        }

        protected internal override Sql GenerateSql()
        {
            Sql result = new Sql(this.GetType(), this.GetType().FullName, "UsageList List",
@"
SELECT
{{Count(Start)}}
    usl.USAGELISTNAME AS NAME, SYSIBM.RTRIM(usl.USAGELISTSCHEMA) AS SCHEMA,
    SYSIBM.RTRIM(OBJECTSCHEMA) AS OBJECTSCHEMA, OBJECTNAME, OBJECTTYPE,
    STATUS, MAXLISTSIZE, WHENFULL, AUTOSTART, ACTIVEDURATION, REMARKS,
    COALESCE(state.State, 'Released') AS State
{{Count(End)}}
FROM SYSCAT.USAGELISTS usl
{{Count(Start)}}
LEFT OUTER JOIN (
  SELECT USAGELISTSCHEMA, USAGELISTNAME,
     CASE WHEN COUNT(NULLIF(STATE,'A')) = 0
     THEN 'Active'
     ELSE
        CASE WHEN COUNT(NULLIF(STATE,'I')) = 0
        THEN 'Inactive'
        ELSE 
          CASE WHEN COUNT(NULLIF(STATE,'P')) = 0
          THEN 'Activation Pending'
          ELSE 
            CASE WHEN COUNT(NULLIF(STATE,'F')) = 0
            THEN 'Failed to activate'
            ELSE '?' END
          END
        END
      END AS State
  FROM TABLE(SYSPROC.MON_GET_USAGE_LIST_STATUS(null, null, null))
  GROUP BY USAGELISTSCHEMA, USAGELISTNAME ) state
    ON state.USAGELISTSCHEMA = usl.USAGELISTSCHEMA
    AND state.USAGELISTNAME = usl.USAGELISTNAME
{{Count(End)}}
WHERE 1=1 {{Schema(Start)}} and usl.USAGELISTSCHEMA = ? {{Schema(End)}}
{{Filter}}
{{Count(Start)}}
ORDER BY SCHEMA, NAME
{{Count(End)}}
FOR FETCH ONLY WITH UR", "DB2", "10");
            return result;
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            // The cast throws InvalidCastException if the base creates any other node type.
            var result = (UsageListTrl)base.CreateTrl(row);
            string type = row["OBJECTTYPE"].ToString().TrimEnd();
            // Besides the raw code 'I', the localized "Index" text also counts; this is the same
            // text that Done maps 'I' to in OBJECTTYPE.
            result.ForIndex = type == "I" || type == Global.GetString("Index");
            // STATE holds the label computed by the query's CASE, and SetState turns that label
            // into an icon.
            result.SetState(row["STATE"].ToString());
            return result;
        }

        public static void Init()
        {
            // The first factory builds this list from a connection and a schema; the second builds
            // an item node from its location.
            DB2ObjectTypeInfo.Register("USAGELIST", Common.GlobalString.UsageList, Common.GlobalString.UsageLists,
                (conn, schema) => new UsageListListTrl(conn, schema),
                (trl, conn) => new UsageListTrl(trl, conn)
                );
        }

        protected override void Done(object sender, EventArgs args)
        {
            // Captions and code mappings are applied before base.Done runs.
            TrlUtil.ProcessDefaultColumns(this);
            TrlUtil.HideColumn(FastTable, "ACTIVEDURATION");
            TrlUtil.SetColumnCaptions(FastTable, new Dictionary<string, string>()
            {
                { "OBJECTSCHEMA",DB2Captions.ObjectSchema},
                { "OBJECTNAME",DB2Captions.ObjectName},
                { "OBJECTTYPE",DB2Captions.ObjectType},
                { "MAXLISTSIZE",Global.GetString("Max List Size")},
                { "WHENFULL",Global.GetString("When Full")},
                { "AUTOSTART",Global.GetString("Autostart")}
            });
            // The keys are the single-letter codes stored in the catalog; for example, OBJECTTYPE
            // 'T' is shown as the localized "Table".
            TrlUtil.SetCellValues(FastTable, new Dictionary<string, IDictionary<string, string>>()
            {
                { "OBJECTTYPE", new Dictionary<string, string>(){
                    {"I",Global.GetString("Index")},
                    {"T",Global.GetString("Table")},
                    } },
                { "STATUS", new Dictionary<string, string>(){
                    {"I",Global.GetString("Invalid")},
                    {"V",Global.GetString("Valid")}
                    } },
                { "WHENFULL", new Dictionary<string, string>(){
                    {"D",Global.GetString("Deactivate collection")},
                    {"W",Global.GetString("Wrap")}
                    } },
                { "AUTOSTART", new Dictionary<string, string>(){
                    {"N",Global.GetString("Manual start")},
                    {"Y",Global.GetString("Autostart")}
                    } },
            });
            base.Done(sender, args);
        }

        public override string ParentDescription
        {
            get
            {
                return Common.GlobalString.AdditionalObjects;
            }
        }

        List<TrlExtraColumn> ITrlExtraColumnsAvailable.ExtraColumnsAvailable
        {
            get
            {
                // The string keys match zero-based positions in the SELECT list, from 2
                // (OBJECTSCHEMA) through 11 (State). Position 9, ACTIVEDURATION, is left out,
                // matching the column that Done hides.
                var result = new List<TrlExtraColumn>();
                result.Add(new SimpleExtraColumn(DB2Captions.ObjectSchema, "2", false));
                result.Add(new SimpleExtraColumn(DB2Captions.ObjectName, "3", false));
                result.Add(new SimpleExtraColumn(DB2Captions.ObjectType, "4", false));
                result.Add(new SimpleExtraColumn(DB2Captions.Status, "5", false));
                result.Add(new SimpleExtraColumn(Global.GetString("Max List Size"), "6", false));
                result.Add(new SimpleExtraColumn(Global.GetString("When Full"), "7", false));
                result.Add(new SimpleExtraColumn(Global.GetString("Autostart"), "8", false));
                result.Add(new SimpleExtraColumn(DB2Captions.Remarks, "10", false));
                result.Add(new SimpleExtraColumn(DB2Captions.State, "11", false));
                return result;
            }
        }

    }
}
