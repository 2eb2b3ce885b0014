/*
 * Reports the number of available network communication buffers under Network Statistics, shown
 * without a unit.
 */
using System;

namespace Quest.Toad.SAP.SessionBrowser
{
    [Serializable]
    public class FreeCommunicationBuffersStatisticDataCalculator : StatisticDataCalculatorBase
    {
        public FreeCommunicationBuffersStatisticDataCalculator()
            : base("Free Communication Buffers", "Number of available network communication buffers.")
        {

        }


        public override string Category
        {
            get { return "NetWork Statistics"; }
        }

        /// <summary>
        /// A buffer count is a point-in-time reading, so DateTime.MaxValue is passed to the logic
        /// calculator instead of the update time.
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
