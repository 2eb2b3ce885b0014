/*
 * Reports the threads available in the IQ server under Thread Statistics, with no suffix and
 * time-relative sampling.
 */
using System;

namespace Quest.Toad.SAP.SessionBrowser
{
    [Serializable]
    public class IQThreadAvailableStatisticDataCalculator : StatisticDataCalculatorBase
    {
        public IQThreadAvailableStatisticDataCalculator()
            : base("IQ Thread Available", "Number of thread available in the IQ server.")
        {

        }


        public override string Category
        {
            get { return "Thread Statistics"; }
        }
    }
}
