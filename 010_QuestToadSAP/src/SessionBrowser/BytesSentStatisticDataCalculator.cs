/*
 * Reports bytes sent per second under Network Statistics, using the base class's time-relative
 * sampling.
 */
using System;

namespace Quest.Toad.SAP.SessionBrowser
{
    [Serializable]
    public class BytesSentStatisticDataCalculator : StatisticDataCalculatorBase
    {
        public BytesSentStatisticDataCalculator()
            : base("Bytes Sent", "Number of bytes per second sent during client/server communications.")
        {

        }


        /// <summary>
        /// Gives text such as "300.00 bps" for a reading of 300.
        /// </summary>
        protected override string DisSuffix
        {
            get { return " bps"; }
        }

        public override string Category
        {
            get { return "NetWork Statistics"; }
        }
    }
}
