/*
 * Reports the kilobytes per second written to the main store, filed under Store I/O Statistics and
 * read at each update's own time.
 */
using System;

namespace Quest.Toad.SAP.SessionBrowser
{
    [Serializable]
    public class MainStoreDiskWritesStatisticDataCalculator : StatisticDataCalculatorBase
    {

        public MainStoreDiskWritesStatisticDataCalculator()
            : base("Main Store Disk Writes", "Number of kilobytes per second that have been written to the main store.")
        {

        }


        /// <summary>
        /// Appended after f2 formatting, so 48 shows as "48.00 KB".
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
