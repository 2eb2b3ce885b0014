/*
 * Yields a FastTable's rows one at a time as a lazy sequence, so LINQ can run over them.
 */
using System.Collections.Generic;
using Quest.FastData;
namespace Quest.Talsaro.IMDDB.Expressions
{
    public static class FastDataExtensions
    {
        public static IEnumerable<FastRow> GetRowsAsEnumerable(this FastTable ft)
        {
            for (int rowCount = 0; rowCount < ft.Rows.Count; rowCount++)
            {
                yield return ft.Rows[rowCount];
            }
        }
    }
}
