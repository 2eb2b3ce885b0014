/*
 * Reports the percentage of pinned catalog cache under Cache Statistics, read as a point-in-time
 * value.
 */
using System;

namespace Quest.Toad.SAP.SessionBrowser
{
    [Serializable]
    public class CatalogCachePinnedPercentageStatisticDataCalculator : StatisticDataCalculatorBase
    {

        public CatalogCachePinnedPercentageStatisticDataCalculator()
            : base("Catalog Cache Pinned Percentage", "Percentage of pinned catalog cache.")
        {

        }


        /// <summary>
        /// The leading space gives "7.25 %" for 7.25.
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
        /// False makes the base class read the value at DateTime.MaxValue rather than at the sample
        /// time.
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
