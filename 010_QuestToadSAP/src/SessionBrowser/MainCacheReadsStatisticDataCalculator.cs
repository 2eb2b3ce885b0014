/*
 * Reports main cache reads per second under Cache Statistics; the caption "Main cache Reads" is
 * the key for its color and folder entry.
 */
using System;

namespace Quest.Toad.SAP.SessionBrowser
{
    [Serializable]
    public class MainCacheReadsStatisticDataCalculator : StatisticDataCalculatorBase
    {
        public MainCacheReadsStatisticDataCalculator()
            : base("Main cache Reads", "Number of main cache reads per second.")
        {

        }



        public override string Category
        {
            get { return "Cache Statistics"; }
        }

    }
}
