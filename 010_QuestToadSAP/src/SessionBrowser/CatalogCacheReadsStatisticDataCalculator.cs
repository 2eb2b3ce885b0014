/*
 * Reports catalog cache reads per second under Cache Statistics, with no display suffix and
 * time-relative sampling.
 */
using System;

namespace Quest.Toad.SAP.SessionBrowser
{
    [Serializable]
    public class CatalogCacheReadsStatisticDataCalculator : StatisticDataCalculatorBase
    {
        public CatalogCacheReadsStatisticDataCalculator()
            : base("Catalog Cache Reads", "Number of catalog cache reads per second.")
        {

        }


        public override string Category
        {
            get { return "Cache Statistics"; }
        }
    }
}
