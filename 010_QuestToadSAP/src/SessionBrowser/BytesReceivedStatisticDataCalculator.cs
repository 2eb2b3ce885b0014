/*
 * Reports bytes received per second under the Network Statistics category, read at each update's
 * own time as the base class does by default.
 */
using System;

namespace Quest.Toad.SAP.SessionBrowser
{
    [Serializable]
    public class BytesReceivedStatisticDataCalculator : StatisticDataCalculatorBase
    {

        public BytesReceivedStatisticDataCalculator()
            : base("Bytes Received", "Number of bytes per second received during client/server communications.")
        {

        }


        /// <summary>
        /// Added after two-decimal formatting, so 2048 shows as "2048.00 bps".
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
