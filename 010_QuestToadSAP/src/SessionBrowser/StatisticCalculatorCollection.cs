/*
 * Gives a named type to a list of statistic calculators; it adds no behaviour to
 * List<IStatisticDataCalculator>.
 */
using System.Collections.Generic;

namespace Quest.Toad.SAP.SessionBrowser
{
    public class StatisticCalculatorCollection : List<IStatisticDataCalculator>
    {
        public StatisticCalculatorCollection()
        {

        }
    }
}
