/*
 * Supplies report rows as a list, plus a ProductName caption made of the entry assembly's name and
 * version separated by a space.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Quest.Toad.DB2.BatchAnalysis
{
    public class StatisticsIndexReportSource : List<StatisticsIndexReportItem>
    {
        public string ProductName
        {
            get
            {
                return string.Format("{0} {1}", Assembly.GetEntryAssembly().GetName().Name, Assembly.GetEntryAssembly().GetName().Version.ToString());
            }
        }
    }
}
