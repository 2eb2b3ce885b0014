/*
 * Pulls the CPU figure out of a text value by taking the part after the first "(" and before the
 * first "%", then parsing it with the base class. For example, "Load (42%)" has "(" at 5, so the
 * start is 6; "%" is at 8, so the substring is "42".
 */
using System;

// Toad namespaces

namespace Quest.Toad.SAP.SessionBrowser.CurrentDataLogicCalculator
{
    public class CpuCurrentDataLogicCalculator : CurrentDataLogicCalculatorBase
    {
        protected override float ParseValueString(string valueString)
        {
            float result = 0.0F;

            // IndexOf returns -1 when there is no "(", which makes this 0, so "42%" is read from
            // its start.
            int idxSpringBracket = valueString.IndexOf("(") + 1;

            if (idxSpringBracket > -1)
            {
                int idxPercentageSign = valueString.IndexOf("%");
                // If "%" is missing or comes before the start, the result stays 0.
                if (idxPercentageSign - idxSpringBracket > 0)
                {
                    valueString = valueString.Substring(idxSpringBracket, idxPercentageSign - idxSpringBracket);

                    result = base.ParseValueString(valueString);
                }
            }

            return result;
        }
    }
}
