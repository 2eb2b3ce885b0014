using System;

// Toad namespaces

namespace Quest.Toad.SAP.SessionBrowser.CurrentDataLogicCalculator
{
    public class MaximumMemoryAllocatedCurrentDataLogicCalculator : CurrentDataLogicCalculatorBase
    {
        /// <summary>
        /// The first ':' and the next 'm' are skipped, which leaves ";Cat:512m:256m;Thr:...". The
        /// text between the next ':' and 'm' is "512", the catalog cache maximum. Convert.ToSingle
        /// parses it with the current culture.
        /// </summary>
        protected override float ParseValueString(string valueString)
        {
            //Alloca:512m;Cat:512m:256m;Thr:...
            //where 512 is the amount of private memory allocated to threads, 512m is the maximum amount and 256m is the used amount of memory of the catalog cache

            if (string.IsNullOrEmpty(valueString)) return 0.0F;

            int idx = valueString.IndexOf(':');
            valueString = valueString.Substring(idx + 1);

            idx = valueString.IndexOf('m');
            valueString = valueString.Substring(idx + 1);

            idx = valueString.IndexOf(':');
            int idxm = valueString.IndexOf('m');

            string tmp = valueString.Substring(idx + 1, idxm - idx - 1);
            Single intValue = Convert.ToSingle(tmp);

            return intValue;
        }
    }
}
