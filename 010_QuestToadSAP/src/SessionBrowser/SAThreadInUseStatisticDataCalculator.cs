/*
 * Reports the threads currently used by the SQL Anywhere engine under Thread Statistics, read as a
 * point-in-time count.
 */
using System;

namespace Quest.Toad.SAP.SessionBrowser
{
    [Serializable]
    public class SAThreadInUseStatisticDataCalculator : StatisticDataCalculatorBase
    {
        public SAThreadInUseStatisticDataCalculator()
            : base("SA Thread In Use", "Number of thread currently used by SQLAnywhere engine.")
        {

        }


        public override string Category
        {
            get { return "Thread Statistics"; }
        }

        /// <summary>
        /// False makes UpdateDatasource request the count at DateTime.MaxValue instead of the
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
