/*
 * Reports the IQ process's total CPU percentage, covering system and user time, under CPU Usage as
 * a point-in-time value.
 */
using System;

namespace Quest.Toad.SAP.SessionBrowser
{
    [Serializable]
    public class ProcessCpuStatisticDataCalculator : StatisticDataCalculatorBase
    {
        public ProcessCpuStatisticDataCalculator()
            : base("Process CPU", "IQ process CPU total in percentage.The CPU total usage includes both system and user usage.")
        {

        }


        /// <summary>
        /// There is no leading space, so 37.5 shows as "37.50%".
        /// </summary>
        protected override string DisSuffix
        {
            get { return "%"; }
        }

        public override string Category
        {
            get { return "CPU Usage"; }
        }

        /// <summary>
        /// False makes UpdateDatasource request the value at DateTime.MaxValue instead of the
        /// sample time.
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
