// Stand-in for DevExpress.Data (not served): evaluates a criteria expression over one object's
// properties, handing on to the System.Data expression engine.
using System;
using System.ComponentModel;
using System.Data;
using System.Text.RegularExpressions;

namespace DevExpress.Data.Filtering.Helpers
{
    public partial class ExpressionEvaluator
    {
        private readonly PropertyDescriptorCollection properties;
        private readonly CriteriaOperator criteria;
        private readonly bool caseSensitive;

        public ExpressionEvaluator(PropertyDescriptorCollection properties, CriteriaOperator criteria)
            : this(properties, criteria, false)
        {
        }

        public ExpressionEvaluator(PropertyDescriptorCollection properties, CriteriaOperator criteria, bool caseSensitive)
        {
            this.properties = properties;
            this.criteria = criteria;
            this.caseSensitive = caseSensitive;
        }

        /// <summary>
        /// The value of the expression for the object: its properties become the columns of a
        /// one-row table, and the expression a computed column of it.
        /// </summary>
        public object Evaluate(object theObject)
        {
            if (criteria == null)
                return null;
            var table = new DataTable { CaseSensitive = caseSensitive };
            var values = new object[properties == null ? 0 : properties.Count];
            for (int i = 0; i < values.Length; i++)
            {
                PropertyDescriptor p = properties[i];
                Type type = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                table.Columns.Add(p.Name, type == typeof(object) ? typeof(string) : type);
                object v = theObject == null ? null : p.GetValue(theObject);
                values[i] = v ?? DBNull.Value;
            }
            table.Columns.Add("__result", typeof(object), ToDataExpression(criteria.Text));
            table.Rows.Add(values);
            object result = table.Rows[0]["__result"];
            return result is DBNull ? null : result;
        }

        /// <summary>Criteria-language operators written the way DataColumn.Expression takes them.</summary>
        private static string ToDataExpression(string text)
        {
            var parts = Regex.Split(text, "('(?:[^']|'')*'|\\[[^\\]]*\\])");
            for (int i = 0; i < parts.Length; i += 2)
            {
                string s = parts[i];
                s = s.Replace("==", "=").Replace("!=", "<>").Replace("&&", " AND ").Replace("||", " OR ");
                s = Regex.Replace(s, "!(?!=)", " NOT ");
                s = Regex.Replace(s, "\\bIif\\s*\\(", "IIF(", RegexOptions.IgnoreCase);
                s = Regex.Replace(s, "\\b(True|False)\\b", m => m.Value.ToLowerInvariant(), RegexOptions.IgnoreCase);
                parts[i] = s;
            }
            return string.Concat(parts);
        }
    }
}
