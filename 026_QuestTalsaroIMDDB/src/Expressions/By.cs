// By (AggregationColumnName, ByColumnName, Function)

using System;
using System.Data;
using Quest.FastData;
using System.Linq;

namespace Quest.Talsaro.IMDDB.Expressions
{
    /// <summary>
    /// Groups the rows by one column and reduces another column within each group using COUNT, SUM,
    /// MAX, MIN or AVG. The result holds one entry per distinct group key.
    /// </summary>
    public class By : AggregateFunction
    {
        /// <summary>
        /// Expects args[0] as the aggregation column, args[1] as the grouping column and args[2] as
        /// the function name. Fewer than three arguments, or a null among them, throws before the
        /// try block is reached. Result keys are group keys and values are aggregate results, both
        /// as strings.
        /// </summary>
        public override Accumulator Evaluate(params object[] args)
        {
            Accumulator wAccumulator = new Accumulator();
            wAccumulator.Function = "By";
            string aggCol = args[0].ToString();
            string byCol = args[1].ToString();
            string function = args[2].ToString();

            try
            {
                  // The useFastTable flag picks which data source feeds the same five
                  // aggregations. Both branches fill valueDict in the same shape.
                  if (useFastTable)
                {
                    // Upper-casing makes the function name case-insensitive, so "avg" and "Avg"
                    // both match. Any other name reaches default and leaves valueDict empty.
                    string func = function.ToUpper();
                    switch(func)
                    {
                        case "COUNT":
                         // The group key is each cell's string form, so cells that print alike
                         // share one group. COUNT counts every row in the group, including rows
                         // whose aggregation cell is empty, and never reads aggCol; a group "A" of
                         // three rows gives "3".
                         var countData = FastTable.GetRowsAsEnumerable().GroupBy(v => v[byCol].ToString())
                         .Select(gp => new g<string, int> (gp.Key.ToString(), gp.Count()) );
 
                                var cptemp = countData.ToList();
                                foreach (var cp in cptemp)
                                {
                                    // Add cannot meet a duplicate key because GroupBy yields each
                                    // string key exactly once.
                                    wAccumulator.valueDict.Add(cp.keyCol.ToString(), cp.aggValue.ToString());
                                }
                            break;
                        case "SUM":
                            // Sum skips the nulls produced by ValueOrNull, so a group whose
                            // aggregation cells are all empty sums to 0. For example, a group with
                            // 2, empty and 4 gives 6.
                            var sumData = FastTable.GetRowsAsEnumerable().GroupBy(v => v[byCol].ToString())
                            .Select(gp => new g<string, decimal> (gp.Key.ToString(), gp.Sum(v => ValueOrNull(v[aggCol])) ?? 0m) );

                                var temp = sumData.ToList();
                                foreach (var y in temp)
                                {
                                    wAccumulator.valueDict.Add(y.keyCol.ToString(), y.aggValue.ToString());
                                }
                            break;
                        case "MAX":
                            // Max returns null when every cell in the group is empty, and the ??
                            // operator turns that into 0. The group 2, empty, 4 gives 4.
                            var maxData = FastTable.GetRowsAsEnumerable().GroupBy(v => v[byCol].ToString())
                            .Select(gp => new g<string, decimal> (gp.Key.ToString(), gp.Max(v => ValueOrNull(v[aggCol])) ?? 0m) );

                                var temp2 = maxData.ToList();
                                foreach (var y in temp2)
                                {
                                    wAccumulator.valueDict.Add(y.keyCol.ToString(), y.aggValue.ToString());
                                }
                            break;
                        case "MIN":
                           // Like MAX, an all-empty group yields 0 rather than null. The group 2,
                           // empty, 4 gives 2.
                           var minData = FastTable.GetRowsAsEnumerable().GroupBy(v => v[byCol].ToString())
                            .Select(gp => new g<string, decimal> (gp.Key.ToString(), gp.Min(v => ValueOrNull(v[aggCol])) ?? 0m) );

                                var temp3 = minData.ToList();
                                foreach (var y in temp3)
                                {
                                    wAccumulator.valueDict.Add(y.keyCol.ToString(), y.aggValue.ToString());
                                }
                            break;
                        case "AVG":
                            // Average divides only by the count of non-empty cells, so the group
                            // 2, empty, 4 gives 6 / 2 = 3, not 2. An all-empty group yields 0.
                            var avgData = FastTable.GetRowsAsEnumerable().GroupBy(v => v[byCol].ToString())
                            .Select(gp => new g<string, decimal> (gp.Key.ToString(), gp.Average(v => ValueOrNull(v[aggCol])) ?? 0m) );

                                var temp4 = avgData.ToList();
                                foreach (var y in temp4)
                                {
                                    wAccumulator.valueDict.Add(y.keyCol.ToString(), y.aggValue.ToString());
                                }
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // Repeats the fast-table aggregations over the rows of AllData. Because this
                    // switch has no default case, an unknown function name also leaves valueDict
                    // empty.
                    switch (function.ToUpper())
                    {
                        case "COUNT":
                            // Same grouping rule as the fast-table COUNT, where rows are keyed by
                            // the string form of the byCol cell.
                            var countData = AllData.AsEnumerable().GroupBy(v =>v[byCol].ToString())
                            .Select(gp => new g<string, int> (gp.Key.ToString(), gp.Count()) );
 
                                var templist2 = countData.ToList();
                                foreach (var y in templist2)
                                {
                                    wAccumulator.valueDict.Add(y.keyCol.ToString(), y.aggValue.ToString());
                                }
                            break;

                        case "SUM":
                            var sumData = AllData.AsEnumerable().GroupBy(v => v[byCol].ToString())
                             .Select(gp => new g<string, decimal>(gp.Key.ToString(), gp.Sum(v => ValueOrNull(v[aggCol])) ?? 0m));

                            var templist = sumData.ToList();
                            foreach (var temp in templist)
                            {
                                wAccumulator.valueDict.Add(temp.keyCol.ToString(), temp.aggValue.ToString());
                            }
                            break;
                        case "MAX":
                              var maxData = AllData.AsEnumerable().GroupBy(v => v[byCol].ToString())
                             .Select(gp => new g<string, decimal>(gp.Key.ToString(), gp.Max(v => ValueOrNull(v[aggCol])) ?? 0m));

                            var templist5 = maxData.ToList();
                            foreach (var temp in templist5)
                            {
                                wAccumulator.valueDict.Add(temp.keyCol.ToString(), temp.aggValue.ToString());
                            }
                            break;
                        case "MIN":
                               var minData = AllData.AsEnumerable().GroupBy(v => v[byCol].ToString())
                             .Select(gp => new g<string, decimal>(gp.Key.ToString(), gp.Min(v => ValueOrNull(v[aggCol])) ?? 0m));

                            var templist6 = minData.ToList();
                            foreach (var temp in templist6)
                            {
                                wAccumulator.valueDict.Add(temp.keyCol.ToString(), temp.aggValue.ToString());
                            }
                            break;
                        case "AVG":
                            var avgData = AllData.AsEnumerable().GroupBy(v => v[byCol].ToString())
                             .Select(gp => new g<string, decimal>(gp.Key.ToString(), gp.Average(v => ValueOrNull(v[aggCol])) ?? 0m));

                            var templist8 = avgData.ToList();
                            foreach (var temp in templist8)
                            {
                                wAccumulator.valueDict.Add(temp.keyCol.ToString(), temp.aggValue.ToString());
                            }
                            break;
                    }
                }
            }
            catch(Exception exc)
            {
                throw exc;
            }
            // Returned even when no function name matched, in which case its dictionary has no
            // entries.
            return wAccumulator;
        }

        /// <summary>
        /// An empty (DBNull) cell gives null, which the aggregates skip; other values are
        /// converted to decimal.
        /// </summary>
        private static decimal? ValueOrNull(object value)
        {
            // Text that is not numeric in the aggregation column makes Convert.ToDecimal throw.
            // That aborts the whole evaluation, and no partially filled accumulator is returned.
            return value is DBNull ? (decimal?)null : Convert.ToDecimal(value);
        }
    }

}
