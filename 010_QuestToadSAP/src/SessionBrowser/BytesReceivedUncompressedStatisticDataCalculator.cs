/*
 * Reports the bytes per second that would have been received without compression, grouped under
 * Network Statistics and read at each update's own time.
 */
using System;

namespace Quest.Toad.SAP.SessionBrowser
{
    [Serializable]
    public class BytesReceivedUncompressedStatisticDataCalculator : StatisticDataCalculatorBase
    {

        public BytesReceivedUncompressedStatisticDataCalculator()
            : base("Bytes Received Uncompressed", "Number of bytes per second that would have been received during client/server communications if compression was disabled.")
        {

        }


        /// <summary>
        /// Added to every formatted value, so a reading of 512.25 shows as "512.25 bps".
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
