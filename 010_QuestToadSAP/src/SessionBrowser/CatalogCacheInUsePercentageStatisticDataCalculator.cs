/*
 * Reports the percentage of catalog cache in use under Cache Statistics, read as a point-in-time
 * value.
 */
using System;

namespace Quest.Toad.SAP.SessionBrowser
{
    [Serializable]
    public class CatalogCacheInUsePercentageStatisticDataCalculator : StatisticDataCalculatorBase
    {

        public CatalogCacheInUsePercentageStatisticDataCalculator()
            : base("Catalog Cache In Use Percentage", "Percentage of catalog cache in use.")
        {

        }


        /// <summary>
        /// There is no leading space here, so 40 shows as "40.00%".
        /// </summary>
        protected override string DisSuffix
        {
            get { return "%"; }
        }


        public override string Category
        {
            get { return "Cache Statistics"; }
        }

        /// <summary>
        /// False sends DateTime.MaxValue to the logic calculator in place of the update time.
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
