/*
 * Reports the number of pinned catalog cache pages under Cache Statistics, read as a point-in-time
 * count.
 */
using System;

namespace Quest.Toad.SAP.SessionBrowser
{
    [Serializable]
    public class CatalogCachePinnedStatisticDataCalculator : StatisticDataCalculatorBase
    {

        public CatalogCachePinnedStatisticDataCalculator()
            : base("Catalog Cache Pinned", "Number of pinned catalog cache pages.")
        {

        }


        /// <summary>
        /// Page counts still pass through two-decimal formatting, so 18 shows as "18.00 p".
        /// </summary>
        protected override string DisSuffix
        {
            get { return " p"; }
        }

        public override string Category
        {
            get { return "Cache Statistics"; }
        }

        /// <summary>
        /// False sends DateTime.MaxValue to the logic calculator instead of the update time.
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
