/*
 * Reports the current catalog cache size in megabytes under Cache Statistics, read as a
 * point-in-time value.
 */
using System;

namespace Quest.Toad.SAP.SessionBrowser
{
    [Serializable]
    public class CurrentCatalogCacheSizeStatisticDataCalculator : StatisticDataCalculatorBase
    {
        public CurrentCatalogCacheSizeStatisticDataCalculator()
            : base("Current Catalog Cache Size", "Current cache size in megabytes.")
        {

        }


        /// <summary>
        /// Appended to the two-decimal text, so 256 shows as "256.00 MB".
        /// </summary>
        protected override string DisSuffix
        {
            get { return " MB"; }
        }


        public override string Category
        {
            get { return "Cache Statistics"; }
        }

        /// <summary>
        /// False makes UpdateDatasource request the value at DateTime.MaxValue instead of the
        /// sample time.
        /// </summary>
        protected override bool IsTimeRelative
        {
            get
            {
                return false;
            }
        }
    }
}
