/*
 * Grid node that shows per-index usage data for one usage list through the
 * MON_GET_INDEX_USAGE_LIST table function. The schema and name parsed from the trl fill its first
 * two arguments, and the third is passed as null. Once the grid loads, the columns that name the
 * usage list and the index are hidden.
 */
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Trl;
using Quest.Toad.Util;
using System;

namespace Quest.Toad.DB2.Trl.UsageList
{
    public sealed class UsageListIndexInfoTrl : DB2BaseGridViewTrl
    {
        protected internal override Sql GenerateSql()
        {
            //LUW Only
            return NewSql("Usage List Index Information", @"SELECT UDF.* FROM SYSIBM.SYSDUMMY1 AS FOR_NON_UNICODE_DATABASES, TABLE(SYSPROC.MON_GET_INDEX_USAGE_LIST(?, ?, null)) AS UDF
FOR FETCH ONLY WITH UR", "DB2", "10");
        }
        protected override void Done(object sender, EventArgs args)
        {
            // The base Done runs first, so the columns already exist when they are hidden.
            base.Done(sender, args);
            TrlUtil.HideColumn(FastTable, "USAGELISTSCHEMA");
            TrlUtil.HideColumn(FastTable, "USAGELISTNAME");
            TrlUtil.HideColumn(FastTable, "INDSCHEMA");
            TrlUtil.HideColumn(FastTable, "INDNAME");
        }
        public UsageListIndexInfoTrl(string trl, IConnection conn): base(trl, conn)
        {
            Name = Global.GetString("Index Information");            
            // Bind the parameters.
            Parameters = new object[] { Parser.Schema, Parser.DatabaseObject};
        }
    }
}
