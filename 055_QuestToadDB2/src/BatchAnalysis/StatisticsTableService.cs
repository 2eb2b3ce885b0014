/*
 * Reads table statistics for one schema from the DB2 catalog. The constructor binds the shared
 * query and the schema parameter on the SqlTrl base. FindStats maps each row of the base class's
 * FastTable through Read into TableExceptions objects, which the report converter consumes.
 */
using Quest.Toad.DB2.Types;
using Quest.Toad.DB2.SpaceAdmin.IdentifyExceptions;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using System;
using System.Collections.Generic;
using Quest.FastData;

namespace Quest.Toad.DB2.BatchAnalysis
{
    public class StatisticsTableService : SqlTrl
    {
        /// <summary>
        /// The left outer join keeps tables whose tablespace id has no match, with PAGESIZE null
        /// for them. WITH UR reads uncommitted data.
        /// </summary>
        private static Sql _sql = new Sql(typeof(StatisticsTableService), "StatisticsTableInfo", "StatisticsTableInfo",
            @"SELECT
          sysibm.rtrim(tb.tabname) as TABLE_NAME, sysibm.rtrim(tb.tabschema) as TABLE_SCHEMA, sysibm.rtrim(tb.tbspace) as tbspace, tb.stats_time, ts.pagesize as pagesize 
        FROM syscat.tables tb LEFT OUTER JOIN syscat.tablespaces ts on tb.tbspaceid = ts.tbspaceid 
        WHERE tabschema = ? 
        FOR FETCH ONLY WITH UR",
            "DB2", "10.0");

        public StatisticsTableService(IConnection connection, string schema) : base($"{connection.TypeTrl.Location}TABLE/STATSINFO", connection)
        {
            Sql = _sql;
            // The query has one placeholder, so the schema is passed once.
            Parameters = new object[] { schema };
        }

        public static TableExceptions Read(IFastRow row)
        {
            TableExceptions item = new TableExceptions
            {
                TableSchema = Convert.ToString(row["TABLE_SCHEMA"]),
                TableName = Convert.ToString(row["TABLE_NAME"])
            };

            // A DBNull page size converts to an empty string, fails TryParse, and leaves
            // TSPageSize unset.
            if (long.TryParse(row["PAGESIZE"].ToString(), out long pageSize))
            {
                item.TSPageSize = pageSize;
            }

            var statsTime = row["STATS_TIME"];

            // A null STATS_TIME becomes DateTime.MinValue, which the converter turns into a null
            // time. Any other value is cast to DB2ToadTimeStamp.
            if (statsTime is System.DBNull)
            {
                item.StatsTime = DateTime.MinValue;
            }
            else
            {
                var toadTime = (DB2ToadTimeStamp)statsTime;
                item.StatsTime = toadTime.DTValue;
            }

            item.Tablespace = row["TBSPACE"].ToString();
            return item;
        }

        public static List<TableExceptions> Read(FastTable table)
        {
            List<TableExceptions> items = new List<TableExceptions>();

            foreach (FastRow row in table)
            {
                items.Add(Read(row));
            }

            return items;
        }

        public List<TableExceptions> FindStats()
        {
            var items = Read(FastTable);
            return items;
        }
    }
}
