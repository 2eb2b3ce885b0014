/*
 * Reports the percentage of main cache dirtied under Cache Statistics; unlike the in-use
 * percentage, it keeps the default time-relative sampling.
 */
using System;

namespace Quest.Toad.SAP.SessionBrowser
{
    [Serializable]
    public class MainCacheDirtiedPercentageStatisticDataCalculator : StatisticDataCalculatorBase
    {

        public MainCacheDirtiedPercentageStatisticDataCalculator()
            : base("Main Cache Dirtied Percentage", "Percentage of main cache dirtied.")
        {

        }


        /// <summary>
        /// There is no leading space, so 3.5 shows as "3.50%".
        /// </summary>
        protected override string DisSuffix
        {
            get { return "%"; }
        }

        public override string Category
        {
            get { return "Cache Statistics"; }
        }
    }
}
