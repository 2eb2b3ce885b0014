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
        private string caption;
        /// <summary>As a DataColumn's: the column name until a caption is set.</summary>
        public string Caption { get { return string.IsNullOrEmpty(caption) ? ColumnName : caption; } set { caption = value; } }
        public Type DataType { get; set; }

        public FastColumn Clone()
        {
            return new FastColumn(ColumnName, DataType) { Caption = caption };
        }

        public override string ToString() { return ColumnName; }
    }
}
