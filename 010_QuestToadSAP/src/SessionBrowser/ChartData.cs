/*
 * Serializable combo item pairing a display name and chart section with the layout XML loaded when
 * it is selected.
 */
using System;

namespace Quest.Toad.SAP.SessionBrowser
{
    [Serializable]
    public sealed class ChartData
    {
        public enum ChartDataType
        {
            Session, SQL, Waits, Locks
        }
        public string Name { get; set; }
        public ChartDataType Section { get; set; }

        public string ChartXml { get; set; }

        /// <summary>
        /// The combo box lists items by this Name, and ChartWithCombo.Title formats it in.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
