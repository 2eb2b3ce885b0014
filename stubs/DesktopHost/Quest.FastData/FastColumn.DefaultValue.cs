// Stand-in for the desktop host's FastData column (not in the parts): the members the analytics parts call.
using System;
using System.Data;

namespace Quest.FastData
{
    public partial class FastColumn
    {
        /// <summary>A column with the name, type and default value of a DataTable column.</summary>
        public FastColumn(DataColumn column) : this(column.ColumnName, column.DataType)
        {
            Caption = column.Caption;
            DefaultValue = column.DefaultValue;
        }

        /// <summary>The value a new row holds in this column.</summary>
        public object DefaultValue { get; set; }
    }
}
