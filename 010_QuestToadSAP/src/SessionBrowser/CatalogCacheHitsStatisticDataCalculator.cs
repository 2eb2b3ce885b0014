/*
 * Reports catalog cache hits per second under Cache Statistics, with no display suffix and
 * time-relative sampling.
 */
using System;

namespace Quest.Toad.SAP.SessionBrowser
{
    [Serializable]
    public class CatalogCacheHitsStatisticDataCalculator : StatisticDataCalculatorBase
    {
        public CatalogCacheHitsStatisticDataCalculator()
            : base("Catalog Cache Hits", "Number of catalog cache hits per second.")
        {

        }


        public override string Category
        {
            get { return "Cache Statistics"; }
        }
    }
}
