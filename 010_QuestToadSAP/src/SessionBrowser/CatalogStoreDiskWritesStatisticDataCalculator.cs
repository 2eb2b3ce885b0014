/*
 * Reports the kilobytes per second written to the catalog store, filed under Store I/O Statistics
 * and read at each update's own time.
 */
using System;

namespace Quest.Toad.SAP.SessionBrowser
{
    [Serializable]
    public class CatalogStoreDiskWritesStatisticDataCalculator : StatisticDataCalculatorBase
    {

        public CatalogStoreDiskWritesStatisticDataCalculator()
            : base("Catalog Store Disk Writes", "Number of kilobytes per second that have been written to the catalog store.")
        {

        }


        /// <summary>
        /// Appended after f2 formatting, so 32.5 shows as "32.50 KB".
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
