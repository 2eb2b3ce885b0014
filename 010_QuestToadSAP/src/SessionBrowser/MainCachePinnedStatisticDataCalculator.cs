/*
 * Reports the number of pinned main cache pages under Cache Statistics, read as a point-in-time
 * count.
 */
using System;

namespace Quest.Toad.SAP.SessionBrowser
{
    [Serializable]
    public class MainCachePinnedStatisticDataCalculator : StatisticDataCalculatorBase
    {

        public MainCachePinnedStatisticDataCalculator()
            : base("Main Cache Pinned", "Number of pinned main cache pages.")
        {

        }




        public override string Category
        {
            get { return "Cache Statistics"; }
        }


        /// <summary>
        /// Counts still pass through f2 formatting, so 40 shows as "40.00 p".
        /// </summary>
        protected override string DisSuffix
        {
            get { return " p"; }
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
