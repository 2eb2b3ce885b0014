// Stand-in for the desktop host's FastData column (not in the parts): only the members the parts call.
using System;

namespace Quest.FastData
{
    public partial class FastColumn
    {
        public FastColumn(string columnName) : this(columnName, typeof(object)) { }

        public FastColumn(string columnName, Type dataType)
        {
            ColumnName = columnName;
            DataType = dataType ?? typeof(object);
        }

        public string ColumnName { get; set; }
        public string Caption { get; set; }
        public Type DataType { get; set; }

        public FastColumn Clone()
        {
            return new FastColumn(ColumnName, DataType) { Caption = Caption };
        }

        public override string ToString() { return ColumnName; }
    }
}
