/*
 * Reports the maximum memory allocated by the IQ server in megabytes under Memory Usage, read as a
 * point-in-time value.
 */
using System;

namespace Quest.Toad.SAP.SessionBrowser
{
    [Serializable]
    public class MaximumMemoryAllocatedStatisticDataCalculator : StatisticDataCalculatorBase
    {

        public MaximumMemoryAllocatedStatisticDataCalculator()
            : base("Maximum Memory Allocated", "Maximum memory allocated by IQ server in megabytes.")
        {

        }


        /// <summary>
        /// The suffix is lower-case, so 1024 shows as "1024.00 mb".
        /// </summary>
        protected override string DisSuffix
        {
            get { return " mb"; }
        }

        public override string Category
        {
            get { return "Memory Usage"; }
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
