/*
 * Turns index exception records into report rows and decides which rows carry a warning. The
 * converter copies the names and the tablespace and maps a DateTime.MinValue stats time to null.
 * It flags a row when statistics were not collected or are older than the configured day limit.
 * HasWarning exposes that flag, and the report generator filters on it.
 */
using Quest.Toad.DB2.SpaceAdmin.IdentifyExceptions;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Quest.Toad.DB2.BatchAnalysis
{
    public class StatisticsIndexReportItem
    {
        [DisplayName("Schema")]
        public string Schema { get; set; }
        [DisplayName("Name")]
        public string Name { get; set; }
        [DisplayName("Table Schema")]
        public string TableSchema { get; set; }
        [DisplayName("Table Name")]
        public string TableName { get; set; }
        [DisplayName("Tablespace")]
        public string TableSpace { get; set; }
        [DisplayName("Stats time")]
        public DateTime? StatsTime { get; set; }
        public bool StatsCollected { get; set; }
        [DisplayName("Stats time waring status")]
        public bool StatsTimeWarning { get; set; }
        /// <summary>
        /// Used for filtering, and it reflects StatsTimeWarning only.
        /// </summary>
        public bool HasWarning
        {
            get
            {
                return StatsTimeWarning;
            }
        }
    }

    public static class StatisticsIndexReportItemConverter
    {
        public static StatisticsIndexReportItem ToStatisticsIndexReportItem(this IndexExceptions ix)
        {
            StatisticsIndexReportItem item = new StatisticsIndexReportItem();

            item.Name = ix.IndexName;
            item.Schema= ix.IndexSchema;
            item.TableSchema = ix.TableSchema;
            item.TableName = ix.TableName;
            item.TableSpace = ix.Tablespace;
            // MinValue is the value the reader stores for a missing stats time, so it becomes null
            // here.
            item.StatsTime = ix.StatsTime == DateTime.MinValue ? (DateTime?)null : ix.StatsTime;
            item.StatsCollected = ix.StatsCollected;
            // Uncollected statistics always warn, while collected ones warn only by age.
            item.StatsTimeWarning = ix.StatsCollected == true ? GetStatsTimeElapsedWarning(item.StatsTime.Value) : true;

            return item;
        }

        /// <summary>
        /// Compares whole elapsed days, using local time, against DaysSinceRunstatsIndexWarn from
        /// settings. With a limit of 30, a stats time 31 days and 2 hours ago gives Days 31 and
        /// warns, while one 30 days and 23 hours ago gives 30 and does not.
        /// </summary>
        public static bool GetStatsTimeElapsedWarning(DateTime statsTime)
        {
            int maxElapsedDays = DB2Settings.Instance.LUWSettings.SpaceExceptionsSettings.DaysSinceRunstatsIndexWarn;
            TimeSpan elapsedDays = DateTime.Now.Subtract(statsTime);
            if (elapsedDays.Days > maxElapsedDays)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Converts eagerly into a new list and keeps the input order.
        /// </summary>
        public static List<StatisticsIndexReportItem> ToStatisticsIndexReportItems(this IEnumerable<IndexExceptions> ixs)
        {
            List<StatisticsIndexReportItem> l = new List<StatisticsIndexReportItem>();
            foreach (IndexExceptions ix in ixs)
            {
                l.Add(ix.ToStatisticsIndexReportItem());
            }
            return l;
        }
    }
}
