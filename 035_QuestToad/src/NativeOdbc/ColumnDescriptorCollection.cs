/*
 * Collects the column descriptors built for one ODBC statement and keeps them in insertion order.
 * Every descriptor built by Add receives the same _keyCollection dictionary, so they all share it.
 * ModifyNumberOfRowsFetched and Dispose each walk every stored descriptor in the order it was
 * added.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Quest.FastData;

namespace Quest.Toad.NativeOdbc {
    internal sealed class ColumnDescriptorCollection : IDisposable {
        readonly Dictionary<string, FastTable> _keyCollection = new Dictionary<string, FastTable>();
        readonly OrderedDictionary _columns = new OrderedDictionary();

        public UnManagedColumnDescriptor Add(NativeOdbcConnection connection, OdbcHandle statementHandle, short columnIndex, string columnName, OdbcAPI.SQL_DATA_TYPES sqlDataType, int columnSize, short decimalDigits, short nullable
            , OdbcSqlInfo sqlInfo, bool forceSqlGetData, ushort rowSize) {
            UnManagedColumnDescriptor column = new UnManagedColumnDescriptor(connection, statementHandle, _keyCollection, columnIndex, columnName, sqlDataType, columnSize, decimalDigits, nullable, sqlInfo, forceSqlGetData, rowSize);
            // The key is the index text followed by the name, so column 3 named "ID" is stored as
            // "3ID". OrderedDictionary.Add throws if that key is already present.
            _columns.Add(columnIndex.ToString() + columnName, column);
            return column;
        }

        public void Dispose() {
            foreach(UnManagedColumnDescriptor column in _columns.Values) {
                column.Dispose();
            }
        }

        public void ModifyNumberOfRowsFetched(ushort rowCount) {
            foreach (UnManagedColumnDescriptor column in _columns.Values)
                column.AlterRowSize(rowCount);
        }

        public OrderedDictionary Columns {
            get { return _columns; }
        }
    }
}
