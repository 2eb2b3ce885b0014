/*
 * Reports the number of active INC transactions under Transaction Statistics, shown without a
 * unit.
 */
using System;

namespace Quest.Toad.SAP.SessionBrowser
{
    [Serializable]
    public class INCTransactionCountStatisticDataCalculator : StatisticDataCalculatorBase
    {

        public INCTransactionCountStatisticDataCalculator()
            : base("INC Transaction Count", "Number of active INC transactions.")
        {

        }

        public override string Category
        {
            get { return "Transaction Statistics"; }
        }

        /// <summary>
        /// False makes UpdateDatasource read the count at DateTime.MaxValue instead of the sample
        /// time.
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
