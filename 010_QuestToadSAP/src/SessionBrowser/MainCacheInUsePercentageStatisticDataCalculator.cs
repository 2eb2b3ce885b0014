/*
 * Reports the percentage of main cache in use under Cache Statistics, read as a point-in-time
 * value.
 */
using System;

namespace Quest.Toad.SAP.SessionBrowser
{
    [Serializable]
    public class MainCacheInUsePercentageStatisticDataCalculator : StatisticDataCalculatorBase
    {

        public MainCacheInUsePercentageStatisticDataCalculator()
            : base("Main Cache In Use Percentage", "Percentage of main cache in use.")
        {

        }


        /// <summary>
        /// There is no leading space, so 62 shows as "62.00%".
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
        /// False makes UpdateDatasource request the value at DateTime.MaxValue instead of the
        /// sample time.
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
