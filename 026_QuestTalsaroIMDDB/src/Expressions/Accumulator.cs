/*
 * Holds the running state of one aggregate or lookup function and answers queries against it
 * through GetRelevantValue. The caller fills the public fields and sets Function before asking for
 * a value: AggValue for plain aggregates, valueDict keyed by Soundex code or lookup key,
 * valueDictNumeric with counts, and concatResult for VALUES. The class only reads these fields and
 * never computes them.
 */
using System;
using System.Collections.Generic;
using Quest.Analytics.Utils;
using Quest.Analytics.Model;
using System.Data;

namespace Quest.Talsaro.IMDDB.Expressions
{
    public class Accumulator
    {
        private string currentColumn = String.Empty;
        private string function = String.Empty;
        private string sourceColumn = String.Empty;
        public long Count;
        public List<Double> valueList;
        public String guid;
        public object AggValue;
        public string Function;

        public Dictionary<String, String> valueDict;
        public Dictionary<String, int> valueDictNumeric;

        public Dictionary<String, List<String>> valueListString;
        public String concatResult = string.Empty;
        public DataTable result;

        /// <summary>
        /// Starts with a zero count and empty value list and dictionaries; guid takes its value
        /// from Randomizer.GetRandomString(10).
        /// </summary>
        public Accumulator()
        {
            Count = 0;
            valueList = new List<double>();
            valueDict = new Dictionary<string, string>();
            valueDictNumeric = new Dictionary<string, int>();
            guid = Randomizer.GetRandomString(10);
        }

        /// <summary>
        /// Chooses what to return from the upper-cased Function name, so case does not matter, and
        /// args carries the current inputs for lookup functions. Plain aggregates return AggValue
        /// unchanged and VALUES returns concatResult. Any unrecognised name returns a fresh empty
        /// object rather than null.
        /// </summary>
        public Object GetRelevantValue(String[] args)
        {
            String function = this.Function.ToUpper();
            switch (function)
            {
                case "SUM":
                case "COUNT":
                case "AVG":
                case "MAX":
                case "MIN":
                case "MEDIAN":
                case "COUNTDISTINCT":
                case "STANDARDDEVIATION":
                case "MEAN":
                    return this.AggValue;
                case "PHONETICVALUEGROUP":
                    // Indexes valueDict directly, so a Soundex code that is not stored throws
                    // KeyNotFoundException.
                    return valueDict[AnalyticalFunctions.Soundex(args[0])];
                // An exact Soundex key hit wins. Otherwise the first stored value whose Difference
                // score against args[0] equals args[1] is returned. If no stored value has that
                // score, the input text itself comes back; for example, args {"Smyth", "4"} with
                // no stored key returns the first value scoring exactly 4, or "Smyth".
                case "PHONETICVALUEDIFFGROUP":
                    var diffValue = Convert.ToInt32(args[1]);
                    object keyValue = null;
                    if (valueDict.ContainsKey(AnalyticalFunctions.Soundex(args[0].ToString())))
                        return valueDict[AnalyticalFunctions.Soundex(args[0].ToString())];
                    foreach (KeyValuePair<String, String> item in valueDict)
                    {
                        int diff = AnalyticalFunctions.Difference(item.Value.ToString(), args[0].ToString());
                        if (diff == diffValue)
                        {
                            keyValue = item.Value;
                            break;
                        }
                    }
                    if (keyValue == null)
                        return args[0];
                    else
                        return keyValue;
                // Returns the stored count for args[0], or 0 when the key was never recorded.
                case "COUNTEXIST":
                    if (valueDictNumeric.ContainsKey(args[0]))
                        return valueDictNumeric[args[0]];
                    else
                        return 0;
                // Collapses the stored count into a 1/0 flag: a present key with count 3 gives 1,
                // while a count of 0 or a missing key gives 0.
                case "EXIST":
                    if (valueDictNumeric.ContainsKey(args[0]))
                    {
                        if (valueDictNumeric[args[0]] > 0)
                            return 1;
                        else return 0;
                    }
                    else
                        return 0;
                // A present key returns its stored text parsed as a decimal, or 0m when it does
                // not parse. A missing key returns the string "0" instead, so callers receive
                // different types for the two cases.
                case "BY":
                    if (valueDict.ContainsKey(args[0]))
                    {
                        decimal tmp;
                        decimal result;
                        if (decimal.TryParse(valueDict[args[0]], out tmp))
                            result = tmp;
                        else
                            result = 0;
                        return result;
                    }
                    return "0"; 
                case "VALUES":
                    return concatResult;
            }
            return new object();
        }
    }
}
