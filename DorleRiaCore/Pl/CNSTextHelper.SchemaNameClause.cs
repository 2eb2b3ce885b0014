// Own code: the schema-compare engine core's text helpers; members are the ones the parts call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DorleRia.Schema.Common.Pl
{
    public static partial class CNSTextHelper
    {
        /// <summary>
        /// Groups the items by schema into predicates of at most maxPairs schema/name pairs each:
        /// "({0} = 'S' AND {1} IN ('A','B')) OR (...)". {0} and {1} are left for the caller's
        /// schema and name column names.
        /// </summary>
        public static IList<string> GenerateGroupedSchemaNameClause<T>(IEnumerable<T> items, Func<T, string> schema, Func<T, string> name, int maxPairs)
        {
            List<string> clauses = new List<string>();
            List<T> all = items.ToList();
            for (int start = 0; start < all.Count; start += maxPairs)
            {
                StringBuilder sb = new StringBuilder();
                foreach (var group in all.Skip(start).Take(maxPairs).GroupBy(schema))
                {
                    if (sb.Length > 0)
                        sb.Append(" OR ");
                    sb.Append("({0} = ").Append(QuoteSingle(group.Key ?? string.Empty).Replace("{", "{{").Replace("}", "}}"))
                      .Append(" AND {1} IN (")
                      .Append(string.Join(",", group.Select(i => QuoteSingle(name(i) ?? string.Empty).Replace("{", "{{").Replace("}", "}}"))))
                      .Append("))");
                }
                clauses.Add(sb.ToString());
            }
            return clauses;
        }
    }
}
