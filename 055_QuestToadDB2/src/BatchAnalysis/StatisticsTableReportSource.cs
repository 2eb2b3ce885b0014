/*
 * A list of report items that also exposes ProductName, formed from the entry assembly's name and
 * version with a space between them.
 */
using System;
using System.Reflection;

namespace Quest.Toad.DB2.BatchAnalysis
{
    public class StatisticsTableReportSource : System.Collections.Generic.List<StatisticsTableReportItem>
    {
        public string ProductName
        {
            get
            {
                return $"{Assembly.GetEntryAssembly().GetName().Name} {Assembly.GetEntryAssembly().GetName().Version.ToString()}";
            }
        }
    }
}
