/*
 * Groups the non-null values of one column by the code AnalyticalFunctions.Soundex returns, and
 * keeps the shortest value seen for each code in valueDict. A value with a new code is folded into
 * an existing group when AnalyticalFunctions.Difference between that group's value and the new
 * value equals the given diff. Exactly two arguments are required: the column and the diff.
 */
using Quest.Analytics.Utils;


using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Quest.Talsaro.IMDDB.Expressions
{
    public class PhoneticDiffGroup : AggregateFunction
    {
        public override Accumulator Evaluate(params object[] args)
        {
            if (args.Count() != 2)
            {
                throw new System.Exception("Arguement missing");
            }
            string sourceCol = args[0].ToString();
            int diff = System.Convert.ToInt32(args[1]);
            Accumulator accumlator = new Accumulator();
            accumlator.Function = "PhoneticValueDiffGroup";
            sourceCol = sourceCol.Replace("[", "").Replace("]", "");
            IEnumerable<object> DataSourceColumnValues = null;
            if (useFastTable)
            {
                DataSourceColumnValues = FastTable.GetRowsAsEnumerable().Where(s => !s.IsNull(sourceCol)).Select(s => (object)s[sourceCol]);
            }
            else
            {
                DataSourceColumnValues = AllData.AsEnumerable().Where(s => !s.IsNull(sourceCol)).Select(s => s[sourceCol]);
            }
            // The foreach casts every non-null cell to string, so the column must hold string
            // values.
            foreach (string val in DataSourceColumnValues)
            {
                string soundex = AnalyticalFunctions.Soundex(val);
                if (accumlator.valueDict.ContainsKey(soundex))
                {
                    if (val.Length < accumlator.valueDict[soundex].Length)
                    {
                        accumlator.valueDict[soundex] = val;
                    }
                }
                else
                {
                    string key = soundex;
                    bool isReplo = false;
                    // Only the first existing group whose value scores exactly diff is used. If
                    // the new value is shorter, that group is removed and re-added under the new
                    // value's code, so its key changes. Otherwise the group is left as is and the
                    // new value is dropped.
                    foreach (var it in accumlator.valueDict)
                    {
                        var retVal = AnalyticalFunctions.Difference(it.Value.ToString(), val);
                        if (retVal == diff)
                        {
                            key = it.Key;
                            if (val.Length < accumlator.valueDict[key].Length)
                            {
                                accumlator.valueDict.Remove(key);
                                accumlator.valueDict.Add(soundex, val);
                            }
                            isReplo = true;
                            break;
                        }
                    }
                    // With no matching group, the value starts a new group under its own code.
                    if (!isReplo)
                    {
                        accumlator.valueDict.Add(key, val);
                    }
                }
            }
            return accumlator;
        }
    }
}
