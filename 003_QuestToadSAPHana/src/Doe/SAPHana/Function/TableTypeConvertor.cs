/*
 * Turns a list of table type columns into display text of the form "TABLE (name type,...)", and
 * passes every other value to the base TypeConverter.
 */
using System.ComponentModel;
using System;
using System.Text;
using System.Globalization;
using System.Collections.Generic;


namespace Quest.Toad.SAPHana.Doe.SAPHana.Function {
    internal sealed class TableTypeConvertor : TypeConverter {
        /// <summary>
        /// destType is not checked for a list value. An empty list gives an empty string, with no
        /// "TABLE ()" text.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType) {
            if (value is List<TableTypeColumnProperties>) {
                List<TableTypeColumnProperties> columns = (List<TableTypeColumnProperties>)value;
                if (columns.Count <= 0) {
                    return string.Empty;
                }

                StringBuilder sb = new StringBuilder();
                sb.Append("TABLE ");
                sb.Append("(");

                for (int i = 0; i < columns.Count; i++) {
                    TableTypeColumnProperties col = columns[i];
                    // Only the name and type name are written, with no sizes. For example, A as
                    // INTEGER and B as VARCHAR give "TABLE (A INTEGER,B VARCHAR)", with a comma
                    // and no space between columns.
                    sb.Append(string.Format("{0} {1}", col.ParameterName, col.DataType.Name));
                    if (i + 1 < columns.Count) {
                        sb.Append(",");
                    }
                }
                sb.Append(")");

               return sb.ToString();
            }

            return base.ConvertTo(context, culture, value, destType);
        }


    }
}
