// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Data;

namespace Quest.FastData
{
    public partial class FastColumn
    {
        private bool _allowDBNull = true;

        public bool AllowDBNull
        {
            get { return _allowDBNull; }
            set { _allowDBNull = value; }
        }

        /// <summary>A DataColumn of this column's name, type, caption and nullability.</summary>
        public DataColumn GetDataColumn()
        {
            DataColumn column = new DataColumn(ColumnName, DataType);
            if (!string.IsNullOrEmpty(Caption))
                column.Caption = Caption;
            column.AllowDBNull = AllowDBNull;
            return column;
        }
    }
}
