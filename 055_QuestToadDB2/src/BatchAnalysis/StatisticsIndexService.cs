/*
 * Reads index statistics for one schema from the DB2 catalog. The static query lists each index
 * with trimmed names, its stats time and its tablespace. FindStats turns every row of the
 * inherited FastTable into an IndexExceptions record through the row overload of Read.
 */
using Quest.FastData;
using Quest.Toad.DB2.SpaceAdmin.IdentifyExceptions;
using Quest.Toad.DB2.Types;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using System;
using System.Collections.Generic;

namespace Quest.Toad.DB2.BatchAnalysis
{
    public class StatisticsIndexService : SqlTrl
    {
        /// <summary>
        /// The left join keeps indexes whose tablespace id has no match, leaving TBSPACE null. FOR
        /// FETCH ONLY WITH UR reads the rows read-only at uncommitted-read isolation.
        /// </summary>
        private static Sql _sql = new Sql(
                     typeof(StatisticsTableService),
                                               "StatisticsIndexInfo",
                                               "StatisticsIndexInfo",
                                               @"SELECT
          sysibm.rtrim(i.indname) as name,sysibm.rtrim(i.indschema) as schema, sysibm.rtrim(i.tabschema) as table_schema, sysibm.rtrim(i.tabname) as table_name, i.stats_time, ts.TBSPACE
        FROM SYSCAT.indexes i LEFT OUTER JOIN syscat.tablespaces ts on i.tbspaceid = ts.tbspaceid 
        WHERE indschema = ? 
        FOR FETCH ONLY WITH UR",
                    "DB2",
                    "10.0");
        public StatisticsIndexService(IConnection connection, string schema) : base(connection.TypeTrl.Location + "INDEX/STATSINFO", connection)
        {
            this.Sql = _sql;
            this.Parameters = new object[] { schema,schema };
        }

        public static IndexExceptions Read(IFastRow row)
        {
            IndexExceptions statInfo = new IndexExceptions();

            statInfo.IndexSchema = Convert.ToString(row["SCHEMA"]);
            statInfo.IndexName = Convert.ToString(row["NAME"]);
            statInfo.TableSchema = Convert.ToString(row["TABLE_SCHEMA"]);
            statInfo.TableName = Convert.ToString(row["TABLE_NAME"]);

            // A null stats time is stored as DateTime.MinValue, which the report converter turns
            // back into null. Non-null values are cast to DB2ToadTimeStamp.
            object statsTimeObject = row["STATS_TIME"];
            if (statsTimeObject is System.DBNull)
            {
                statInfo.StatsTime = DateTime.MinValue;    
            }
            else
            {
                DB2ToadTimeStamp ts = (DB2ToadTimeStamp)statsTimeObject;
                statInfo.StatsTime = ts.DTValue;
            }
            // A null tablespace from the outer join becomes an empty string, since DBNull.ToString
            // returns one.
            statInfo.Tablespace = row["TBSPACE"].ToString();

            return statInfo;
        }

        public static List<IndexExceptions> Read(FastTable table)
        {
            List<IndexExceptions> statInfos = new List<IndexExceptions>();
            foreach (FastRow row in table)
                statInfos.Add(Read(row));
            return statInfos;
        }
        /// <summary>
        /// Builds a new list on each call.
        /// </summary>
        public List<IndexExceptions> FindStats()
        {
            return Read(FastTable);
        }
    }
}
