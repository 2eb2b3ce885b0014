/*
 * Reports active IQ operations under Request Statistics, with no display suffix and the base
 * class's time-relative sampling.
 */
using System;

namespace Quest.Toad.SAP.SessionBrowser
{
    [Serializable]
    public class IQActiveOperationsStatisticDataCalculator : StatisticDataCalculatorBase
    {
        public IQActiveOperationsStatisticDataCalculator()
            : base("IQ Active Operations", "Number of active IQ operations.")
        {

        }

        public override string Category
        {
            get { return "Request Statistics"; }
        }
    }
}
