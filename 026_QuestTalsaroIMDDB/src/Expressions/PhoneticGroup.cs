/*
 * Groups one column's string values by the code AnalyticalFunctions.Soundex returns. Each code
 * becomes a key in valueDict, and its value is the shortest string seen with that code.
 */
using Quest.Analytics.Utils;


using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Quest.Talsaro.IMDDB.Expressions
{
    public class PhoneticGroup : AggregateFunction
    {
        public override Accumulator Evaluate(params object[] args)
        {
            string sourceCol = args[0].ToString();
            Accumulator accumlator = new Accumulator();
            accumlator.Function = "PhoneticValueGroup";
            sourceCol = sourceCol.Replace("[", "").Replace("]", "");
            IEnumerable<object> DataSourceColumnValues = null;
            if (useFastTable)
            {
                DataSourceColumnValues = FastTable.GetRowsAsEnumerable().Select(s => (object)s[sourceCol]);
            }
            else
            {
                DataSourceColumnValues = AllData.AsEnumerable().Select(s => s[sourceCol]);
            }
            // Only string values are grouped; a DBNull or non-string cell is skipped.
            foreach (object cell in DataSourceColumnValues)
            {
                string val = cell as string;
                if (val == null)
                {
                    continue;
                }
                string soundex = AnalyticalFunctions.Soundex(val);
                if (accumlator.valueDict.ContainsKey(soundex))
                {
                    // The strict less-than keeps the earlier value when two values share a code
                    // and have the same length.
                    if (val.Length < accumlator.valueDict[soundex].Length)
                    {
                        accumlator.valueDict[soundex] = val;
                    }
                }
                else
                {
                    accumlator.valueDict.Add(soundex, val);
                }
            }
            return accumlator;
        }
    }
}
