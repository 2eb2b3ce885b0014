/*
 * Represents one virtual column. It keeps its VirtualColumnData for readers of ColumnData and sets
 * a "Virtual Column <name>" description.
 */
using Quest.Toad.SAPHana.Trl.Base;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.SAPHana.Trl.SAPHana.VirtualColumn
{
    // ReSharper disable once UnusedMember.Global
    public sealed class VirtualColumnTrl : BaseTrl
    {
        private VirtualColumnData _columnData;
        public VirtualColumnTrl(string schema, string tableName, string columnName, object columnData, IConnection conn)
            : base(
                TrlStrings.CreateNewStringTrl(typeof(VirtualColumnTrl), schema, tableName, null,
                    columnName, null, columnData, conn), conn)
        {
            Description = string.Format("Virtual Column {0}", columnName);

            // Null data leaves ColumnData null, and data of any other type makes the cast throw.
            if (columnData != null)
            {
                _columnData = (VirtualColumnData)columnData;
            }
        }


        public VirtualColumnData ColumnData
        {
            get { return _columnData; }
        }
    }
}
