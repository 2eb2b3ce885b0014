/*
 * Reports IQ operations waiting for the resource governor under Request Statistics, with no suffix
 * and time-relative sampling.
 */
using System;

namespace Quest.Toad.SAP.SessionBrowser
{
    [Serializable]
    public class IQWaitingOperationsStatisticDataCalculator : StatisticDataCalculatorBase
    {
        public IQWaitingOperationsStatisticDataCalculator()
            : base("IQ Waiting Operations", "Number of IQ operations waiting for the resource governor.")
        {

        }


        public override string Category
        {
            get { return "Request Statistics"; }
        }
    }
}
