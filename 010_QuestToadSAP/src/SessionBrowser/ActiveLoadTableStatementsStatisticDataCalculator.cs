/*
 * Registers the active Load Table statement count as a statistic filed under Transaction
 * Statistics, shown without a unit suffix and read at each update's own time.
 */
using System;

namespace Quest.Toad.SAP.SessionBrowser
{
    [Serializable]
    public class ActiveLoadTableStatementsStatisticDataCalculator : StatisticDataCalculatorBase
    {
        public ActiveLoadTableStatementsStatisticDataCalculator()
            : base("Active Load Table Statements", "Number of active \"Load Table\" Statements.")
        {

        }


        public override string Category
        {
            get { return "Transaction Statistics"; }
        }
    }
}
