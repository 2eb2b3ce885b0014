/*
 * Carries the series settings of one table. KeyColumns is filled by splitting a comma-joined list
 * and is empty, not null, when there are no key columns.
 */
using System.Collections.Generic;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Table
{
    public class TableSeries
    {
        public List<string> KeyColumns { get; set; }
        public int PeriodTypeID { get; set; }
        public string PeriodTypeName { get; set; }
        public bool IsEquidistant { get; set; }
        public bool IsInstant { get; set; }
        public string IncrementBy { get; set; }
        public bool IsMissingAllowed { get; set; }
        public string PeriodStartColumn { get; set; }
        public string PeriodEndColumn { get; set; }
        public string PeriodInstantColumn { get; set; }
        public string MinValue { get; set; }
        public string MaxValue { get; set; }
    }
}
