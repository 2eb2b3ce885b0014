/*
 * Reports INC incoming connections under the "Connection Statistic" category, which becomes its
 * own folder below IQ Statistics.
 */
using System;

namespace Quest.Toad.SAP.SessionBrowser
{
    [Serializable]
    public class INCIncomingConnectionsStatisticStatisticDataCalculator : StatisticDataCalculatorBase
    {
        public INCIncomingConnectionsStatisticStatisticDataCalculator()
            : base("INC Incoming Connections", "Number of INC incoming connections.")
        {

        }


        public override string Category
        {
            get { return "Connection Statistic"; }
        }

        /// <summary>
        /// False reads the count at DateTime.MaxValue rather than at the sample time.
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
