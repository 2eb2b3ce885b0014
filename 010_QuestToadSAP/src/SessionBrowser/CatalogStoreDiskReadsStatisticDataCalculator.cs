/*
 * Reports the kilobytes per second read from the catalog store, filed under Store I/O Statistics
 * and read at each update's own time.
 */
using System;

namespace Quest.Toad.SAP.SessionBrowser
{
    [Serializable]
    public class CatalogStoreDiskReadsStatisticDataCalculator : StatisticDataCalculatorBase
    {
        public CatalogStoreDiskReadsStatisticDataCalculator()
            : base("Catalog Store Disk Reads", "Number of kilobytes per second that have been read from the catalog store.")
        {

        }


        /// <summary>
        /// Appended after f2 formatting, so 64 shows as "64.00 KB".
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
