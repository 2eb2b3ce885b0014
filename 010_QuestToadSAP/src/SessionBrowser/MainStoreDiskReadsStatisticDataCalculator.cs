/*
 * Reports the kilobytes per second read from the main store, filed under Store I/O Statistics and
 * read at each update's own time.
 */
using System;

namespace Quest.Toad.SAP.SessionBrowser
{
    [Serializable]
    public class MainStoreDiskReadsStatisticDataCalculator : StatisticDataCalculatorBase
    {
        public MainStoreDiskReadsStatisticDataCalculator()
            : base("Main Store Disk Reads", "Number of kilobytes per second that have been read from the main store.")
        {

        }


        /// <summary>
        /// Appended after f2 formatting, so 100 shows as "100.00 KB".
        /// </summary>
        protected override string DisSuffix
        {
            get { return " KB"; }
        }

        public override string Category
        {
            get { return "Store I/O Statistics"; }
        }
    }
}
