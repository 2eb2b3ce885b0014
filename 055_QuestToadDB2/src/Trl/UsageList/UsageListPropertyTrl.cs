/*
 * Shows the properties of one usage list using a single-list version of the list query, filtered
 * by name and schema. Done reshapes the result: it hides the type, object schema and duration
 * columns and folds type and schema into the visible object name. The caption and code maps give
 * the same localized labels as the list view, except that WHENFULL is captioned as the action
 * taken when full.
 */
using System;
using System.Collections.Generic;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.Util;
using Quest.Toad.Trl;
using Quest.FastData;

namespace Quest.Toad.DB2.Trl.UsageList
{
    public sealed class UsageListPropertyTrl : DB2BasePropertyListTrl
    {
        public UsageListPropertyTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            // Order matters. The first two values feed MON_GET_USAGE_LIST_STATUS(?, ?, null) as
            // schema and name. The last two feed the WHERE clause, which compares name first, then
            // schema.
            Parameters = new object[] { Parser.Schema, Parser.DatabaseObject, Parser.DatabaseObject, Parser.Schema };
        }

        protected internal override Sql GenerateSql()
        {
            // Passing schema and name to the monitor function limits its status rows to this list.
            // The CASE then yields one state, as in the list query, or 'Released' when no status
            // row comes back.
            Sql result = NewSql("UsageList Properties",
@"
SELECT
    usl.USAGELISTNAME AS NAME, SYSIBM.RTRIM(usl.USAGELISTSCHEMA) AS SCHEMA,
    SYSIBM.RTRIM(OBJECTSCHEMA) AS OBJECTSCHEMA, OBJECTNAME, OBJECTTYPE,
    STATUS, MAXLISTSIZE, WHENFULL, AUTOSTART, ACTIVEDURATION, REMARKS,
    COALESCE(state.State, 'Released') AS State
FROM SYSCAT.USAGELISTS usl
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
  FROM TABLE(SYSPROC.MON_GET_USAGE_LIST_STATUS(?, ?, null))
  GROUP BY USAGELISTSCHEMA, USAGELISTNAME ) state
    ON state.USAGELISTSCHEMA = usl.USAGELISTSCHEMA
    AND state.USAGELISTNAME = usl.USAGELISTNAME
WHERE usl.USAGELISTNAME = ? AND usl.USAGELISTSCHEMA = ?
ORDER BY SCHEMA, NAME
FOR FETCH ONLY WITH UR", "DB2", "10");
            return result;
        }

        protected override void Done(object sender, EventArgs args)
        {
            TrlUtil.HideColumn(FastTable, "ACTIVEDURATION");
            TrlUtil.HideColumn(FastTable, "OBJECTTYPE");
            TrlUtil.HideColumn(FastTable, "OBJECTSCHEMA");
            base.Done(sender, args);
            // With exactly one row, OBJECTNAME becomes type, schema and name joined as "{0}
            // {1}.{2}"; for example, T, APP and ORDERS give "T APP.ORDERS". With zero rows,
            // nothing is changed.
            if (FastTable.Rows.Count == 1)
            {
                FastRow row = FastTable.Rows[0];
                row["OBJECTNAME"] = string.Format("{0} {1}.{2}", row["OBJECTTYPE"], row["OBJECTSCHEMA"], row["OBJECTNAME"]);
            }
            TrlUtil.SetColumnCaption(FastTable, "OBJECTSCHEMA", Global.GetString("Object"));
        }

        protected override IDictionary<string, string> GenerateColumnCaptions()
        {
            return new Dictionary<string, string>()
            {
                {"OBJECTSCHEMA", DB2Captions.ObjectSchema},
                {"OBJECTNAME", DB2Captions.ObjectName},
                {"OBJECTTYPE", DB2Captions.ObjectType},
                {"MAXLISTSIZE", Global.GetString("Max List Size")},
                {"WHENFULL", Global.GetString("Action When Full")},
                {"AUTOSTART", Global.GetString("Autostart")},
                {"REMARKS",DB2Captions.Remarks},
                {"STATE", DB2Captions.State}
            };
        }

        protected override IDictionary<string, IDictionary<string, string>> GenerateCellValues()
        {
            // The keys are the raw catalog codes, and each inner map turns one code into localized
            // text; for example, WHENFULL 'W' becomes "Wrap".
            return new Dictionary<string, IDictionary<string, string>>()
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
            };
        }
    }
}
