/*
 * Reports the percentage of catalog cache dirtied under Cache Statistics as a point-in-time value
 * rather than a time-relative one.
 */
using System;

namespace Quest.Toad.SAP.SessionBrowser
{
    [Serializable]
    public class CatalogCacheDirtiedPercentageStatisticDataCalculator : StatisticDataCalculatorBase
    {
        public CatalogCacheDirtiedPercentageStatisticDataCalculator()
            : base("Catalog Cache Dirtied Percentage", "Percentage of catalog cache dirtied.")
        {

        }


        /// <summary>
        /// The leading space gives "12.50 %" for 12.5.
        /// </summary>
        protected override string DisSuffix
        {
            get { return " %"; }
        }

        public override string Category
        {
            get { return "Cache Statistics"; }
        }

        /// <summary>
        /// False makes UpdateDatasource ask the logic calculator for the value at DateTime.MaxValue
        /// instead of at the sample time.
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
