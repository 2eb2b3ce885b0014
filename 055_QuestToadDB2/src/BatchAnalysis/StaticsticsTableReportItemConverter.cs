/*
 * Converts TableExceptions records into StatisticsTableReportItem rows, one per input and in input
 * order, and flags each row whose statistics are missing or older than the configured day count.
 * The list method maps each record through the single-record method, which calls
 * GetStatsTimeElapsedWarning only when statistics were collected.
 */
using Quest.Toad.DB2.SpaceAdmin.IdentifyExceptions;
using Quest.Toad.DB2.SpaceAdmin.IdentifyExceptions.ST;
using System;
using System.Collections.Generic;

namespace Quest.Toad.DB2.BatchAnalysis
{
    public static class StaticsticsTableReportItemConverter
    {
        public static StatisticsTableReportItem ToStatisticsTableReportItem(this TableExceptions tableException)
        {
            StatisticsTableReportItem item = new StatisticsTableReportItem();
            item.TableSchema = tableException.TableSchema;
            item.TableName = tableException.TableName;
            item.TableSpace = tableException.Tablespace;
            // DateTime.MinValue marks a table without statistics (StatisticsTableService.Read sets
            // it for a null STATS_TIME), so it becomes a null StatsTime here.
            item.StatsTime = tableException.StatsTime == DateTime.MinValue ? (DateTime?)null : tableException.StatsTime;
            item.StatsCollected = tableException.StatsCollected;
            // Rows without collected statistics always warn; the .Value read relies on StatsTime
            // being non-null whenever StatsCollected is true.
            item.StatsTimeWarning = item.StatsCollected ? GetStatsTimeElapsedWarning(item.StatsTime.Value) : true;
            return item;
        }

        public static bool GetStatsTimeElapsedWarning(DateTime statsTime)
        {
            var warnDays = (int)(DB2Settings.Instance.LUWSettings.SpaceExceptionsSettings.DaysSinceRunstatsTableWarn);
            var daysEllapsed = System.DateTime.Now.Subtract(statsTime);
            // Whole elapsed days are compared strictly. With a threshold of 30, an age of 30 days
            // 23 hours gives Days = 30 and no warning, while 31 days warns.
            if (daysEllapsed.Days > warnDays)
            {
                return true;
            }
            return false;
        }

        public static List<StatisticsTableReportItem> ToStatisticsTableReportItems(this IEnumerable<TableExceptions> tableExceptions)
        {
            List<StatisticsTableReportItem> items = new List<StatisticsTableReportItem>();
            foreach (var tableException in tableExceptions)
            {
                items.Add(tableException.ToStatisticsTableReportItem());
            }
            return items;
        }
    }
}
