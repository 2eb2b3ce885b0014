/*
 * Shows the table usage data that MON_GET_TABLE_USAGE_LIST returns for one usage list. The schema
 * and name come from the node's location and are passed as the function's first two arguments, and
 * the columns that repeat that identity are hidden.
 */
using System;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.UsageList
{
    public sealed class UsageListTableInfoTrl : DB2BaseGridViewTrl
    {
        protected internal override Sql GenerateSql()
        {
            // All columns come from the function. SYSIBM.SYSDUMMY1 has a single row, so joining it
            // leaves the function's row count unchanged.
            return NewSql("Usage List Table Information", @"SELECT UDF.* FROM SYSIBM.SYSDUMMY1 AS FOR_NON_UNICODE_DATABASES, TABLE(SYSPROC.MON_GET_TABLE_USAGE_LIST(?, ?, null)) AS UDF
FOR FETCH ONLY WITH UR", "DB2", "10");
        }

        protected override void Done(object sender, EventArgs args)
        {
            base.Done(sender, args);
            TrlUtil.HideColumn(FastTable, "USAGELISTSCHEMA");
            TrlUtil.HideColumn(FastTable, "USAGELISTNAME");
            TrlUtil.HideColumn(FastTable, "TABSCHEMA");
            TrlUtil.HideColumn(FastTable, "TABNAME");
        }

        public UsageListTableInfoTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            // Replaces the node's display name with a localized label.
            Name = Global.GetString("Table Information");
            Parameters = new object[] { Parser.Schema, Parser.DatabaseObject };
        }
    }
}
