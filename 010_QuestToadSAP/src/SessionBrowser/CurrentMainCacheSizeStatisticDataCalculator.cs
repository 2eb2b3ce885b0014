/*
 * Reports the current main cache size in megabytes under Cache Statistics, read as a point-in-time
 * value.
 */
using System;

namespace Quest.Toad.SAP.SessionBrowser
{
    [Serializable]
    public class CurrentMainCacheSizeStatisticDataCalculator : StatisticDataCalculatorBase
    {
        public CurrentMainCacheSizeStatisticDataCalculator()
            : base("Current Main Cache Size", "Current main cache size in megabytes.")
        {

        }


        /// <summary>
        /// Appended to the two-decimal text, so 512 shows as "512.00 MB".
        /// </summary>
        protected override string DisSuffix
        {
            get { return " MB"; }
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
