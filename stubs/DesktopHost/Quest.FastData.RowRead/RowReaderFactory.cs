// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.FastData.RowRead
{
    /// <summary>
    /// Row readers over an ADO.NET data reader: each column reads the raw value (DBNull as null);
    /// a factory may wrap the columns (GetRowReaderColumn) or the reader (CreateReader).
    /// </summary>
    public partial class RowReaderFactory<T> : IRowReaderFactory where T : class, IDataReader
    {
        /// <summary>The reader over a reader of the factory's own kind (CreateReader(IDataReader, ...) calls it; the
        /// two cannot both be virtual CreateReader members, as they have one signature when T is IDataReader).</summary>
        protected IRowReader CreateTypedReader(T reader, IRowReadOptions options, IRowReaderColumnDefinition[] columns)
        {
            var cols = new IRowReaderColumn[columns == null ? reader.FieldCount : columns.Length];
            for (int i = 0; i < cols.Length; i++)
                cols[i] = columns == null ? new RawColumn(reader, i) : GetRowReaderColumn(reader, i, columns[i]);
            return new DataReaderRowReader(reader, cols);
        }

        IRowReader IRowReaderFactory.CreateReader(object reader, IRowReadOptions options, IRowReaderColumnDefinition[] columns)
        {
            return CreateReader((IDataReader)reader, options, columns);
        }

        protected virtual IRowReaderColumn GetRowReaderColumn(T reader, int columnIndex, IRowReaderColumnDefinition column)
        {
            return new RawColumn(reader, columnIndex);
        }

        private sealed class RawColumn : IRowReaderColumn
        {
            private readonly IDataReader _reader;
            private readonly int _index;
            public RawColumn(IDataReader reader, int index) { _reader = reader; _index = index; }
            public object GetValue() { return _reader.IsDBNull(_index) ? null : _reader.GetValue(_index); }
            public int ColumnIndex { get { return _index; } }
            public string ColumnName { get { return _reader.GetName(_index); } }
        }

        private sealed class DataReaderRowReader : IRowReader
        {
            private readonly IDataReader _reader;
            private readonly IRowReaderColumn[] _columns;
            public DataReaderRowReader(IDataReader reader, IRowReaderColumn[] columns) { _reader = reader; _columns = columns; }

            public object[] ReadRow() { return ReadRowExceptionHandled(null); }

            public object[] ReadRowExceptionHandled(Func<Exception, IRowReaderColumn, bool> exceptionHandler)
            {
                if (!_reader.Read()) return null;
                var values = new object[_columns.Length];
                for (int i = 0; i < values.Length; i++)
                {
                    try { values[i] = _columns[i].GetValue(); }
                    catch (Exception ex)
                    {
                        if (exceptionHandler == null || !exceptionHandler(ex, _columns[i])) throw;
                    }
                }
                return values;
            }

            public void Dispose() { _reader.Dispose(); }
        }
    }
}
