/*
 * Reports the threads used by the IQ server under Thread Statistics; the caption text "IQ Thread
 * In User" is the key used for the chart color and the folder path.
 */
using System;

namespace Quest.Toad.SAP.SessionBrowser
{
    [Serializable]
    public class IQThreadInUseStatisticDataCalculator : StatisticDataCalculatorBase
    {
        public IQThreadInUseStatisticDataCalculator()
            : base("IQ Thread In User", "Number of thread used by IQ server.")
        {

        }

        public override string Category
        {
            get { return "Thread Statistics"; }
        }

    }
}
