/*
 * Reports main cache hits per second under Cache Statistics, with no display suffix and
 * time-relative sampling.
 */
using System;

namespace Quest.Toad.SAP.SessionBrowser
{
    [Serializable]
    public class MainCacheHitsStatisticDataCalculator : StatisticDataCalculatorBase
    {

        public MainCacheHitsStatisticDataCalculator()
            : base("Main Cache Hits", "Number of main cache hits per second.")
        {

        }


        public override string Category
        {
            get { return "Cache Statistics"; }
        }
    }
}
