/*
 * Reports the bytes per second that would have been sent without compression, grouped under
 * Network Statistics with time-relative sampling.
 */
using System;

namespace Quest.Toad.SAP.SessionBrowser
{
    [Serializable]
    public class BytesSentUncompressedStatisticDataCalculator : StatisticDataCalculatorBase
    {

        public BytesSentUncompressedStatisticDataCalculator()
            : base("Bytes Sent Uncompressed", "Number of bytes per second that would have been sent during client/server communications if compression was disabled.")
        {

        }


        /// <summary>
        /// Appended to the f2 text, so 10 shows as "10.00 bps".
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
