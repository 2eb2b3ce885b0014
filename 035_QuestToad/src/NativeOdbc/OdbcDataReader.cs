/*
 * Exposes the rows of an executed ODBC statement through the ADO.NET DbDataReader contract,
 * reading values from column buffers that the driver fills in blocks. Read walks a 1-based
 * position through the current block. When the block is used up, it calls SQLFetch for the next
 * one, after first registering an unmanaged buffer where the driver writes how many rows it
 * delivered. Typed getters and GetValue pass the current row number to the column descriptors,
 * which decode the bound buffers. Close releases the cursor, the buffer, the column descriptors
 * and the statement handle once, and an exhausted or failed fetch calls it automatically.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Runtime.InteropServices;
using Quest.Toad.NativeOdbc.OdbcTypes;
using Quest.Toad.Util;
namespace Quest.Toad.NativeOdbc
{
    public sealed class OdbcDataReader : DbDataReader
    {
        /// <summary>
        /// Statement whose cursor this reader owns. Free disposes it, and Read locks on it so that
        /// two callers cannot interleave fetches on the same handle.
        /// </summary>
        private readonly OdbcHandle _statementHandle;
        private bool _isClosed;
        private readonly ColumnDescriptorCollection _columnData;
        private readonly bool _returnExtraResultSetInfo;
        /// <summary>
        /// 1-based position of the current row inside the fetched block. The value 0 means nothing
        /// has been fetched yet, which forces the first Read to call SQLFetch.
        /// </summary>
        private ushort _currentRecord;
        private IntPtr _rowSizeBuffer;
        /// <summary>
        /// Stays -1, meaning unknown, until SetRecordsAffected is called.
        /// </summary>
        private int _recordsAffected = -1;
        /// <summary>
        /// Rows per SQLFetch block as passed to the constructor. FetchRows lowers it to the actual
        /// count when a short block arrives, and the lowered value is kept from then on.
        /// </summary>
        private int _rowSize = 1;
        /// <summary>
        /// When set, IsSuccess also accepts NO_DATA, as long as the driver reported at least one
        /// row in that call.
        /// </summary>
        internal bool IsXactly = false;

        internal OdbcDataReader(OdbcHandle stmtHandle, ColumnDescriptorCollection columnData, bool returnExtraResultSetInfo, int rowSize)
        {
            _statementHandle = stmtHandle;
            _columnData = columnData;
            _returnExtraResultSetInfo = returnExtraResultSetInfo;
            _rowSize = rowSize;
            // The driver writes the fetched-row count here as a pointer-sized value, so the
            // buffer is IntPtr.Size bytes; Free releases it.
            _rowSizeBuffer = Marshal.AllocCoTaskMem(IntPtr.Size); //room for the driver's pointer-sized count
        }

        /// <summary>
        /// Returns at once when already closed. This makes repeated calls, including the automatic
        /// ones from Read and FetchRows, never free memory or dispose handles twice.
        /// </summary>
        public override void Close()
        {
            if (_isClosed == true) return;
            //close the command executing
            if (!_statementHandle.IsClosed)
            {
                Debug.WriteLine("DataReader closing statement - " + _statementHandle.Handle);
                OdbcAPI.SQLCloseCursor(_statementHandle);
            }     
            Free();
        }

        /// <summary>
        /// Releases everything the reader owns and marks it closed. After this the row-count buffer
        /// is gone, so RowsFetched must not be read again.
        /// </summary>
        private void Free()
        {
            Marshal.FreeCoTaskMem(_rowSizeBuffer);
            _columnData.Dispose();
            _columnData.Columns.Clear();
            _statementHandle.Dispose();
            _isClosed = true;
        }

        /// <summary>
        /// Builds one schema row per column descriptor, in the order Columns.Values yields them.
        /// The numeric indexes r[0] to r[17] below follow the order of the Columns.Add calls, so
        /// adding or moving a schema column means renumbering every index after it.
        /// </summary>
        public override DataTable GetSchemaTable()
        {
            Debug.WriteLine("GetSchemaTable");
            DataTable tbl = new DataTable("SchemaTable");
            tbl.Columns.Add("ColumnName", typeof (string));
            tbl.Columns.Add("ColumnOrdinal", typeof (int));
            tbl.Columns.Add("ColumnSize", typeof(int));
            tbl.Columns.Add("NumericPrecision", typeof (int));
            tbl.Columns.Add("NumericScale", typeof (int));
            tbl.Columns.Add("DataType", typeof (Type));
            tbl.Columns.Add("ProviderType", typeof(string));
            tbl.Columns.Add("IsLong", typeof(bool));
            tbl.Columns.Add("AllowDbNull", typeof (bool));
            tbl.Columns.Add("IsReadOnly", typeof (bool));
            tbl.Columns.Add("IsRowVersion", typeof (bool));
            tbl.Columns.Add("IsUnique", typeof (bool));
            tbl.Columns.Add("IsKey", typeof (bool));
            tbl.Columns.Add("IsAutoIncrement", typeof (bool));
            tbl.Columns.Add("BaseSchemaName", typeof (string));
            tbl.Columns.Add("BaseCatalogName", typeof (string));
            tbl.Columns.Add("BaseTableName", typeof (string));
            tbl.Columns.Add("BaseColumnName", typeof (string));
            foreach(UnManagedColumnDescriptor c in _columnData.Columns.Values)
            {
                DataRow r = tbl.NewRow();
                r[0] = c.ColumnName;
                r[1] = c.ColumnIndex;
                r[2] = c.ColumnSize;
                r[3] = c.Precision;
                r[4] = c.Scale;
                r[5] = c.NativeDataType;
                r[6] = "ToadODBC";
                // Only the three long SQL types count as long data; every other type reports
                // IsLong as false.
                if (c.SqlDataType.Equals(OdbcAPI.SQL_DATA_TYPES.SQL_LONGVARBINARY)
                    || c.SqlDataType.Equals(OdbcAPI.SQL_DATA_TYPES.SQL_LONGVARCHAR)
                    || c.SqlDataType.Equals(OdbcAPI.SQL_DATA_TYPES.SQL_WLONGVARCHAR))
                    r[7] = true;
                else
                    r[7] = false;
                
                r[8] = c.Nullable;
                r[9] = c.IsReadOnly;
                r[10] = c.RowVersion;
                
                // IsUnique is true when the column is part of a key or autoincrements. Both
                // IsUnique and IsKey read false unless the reader was created to return extra
                // result-set information, while IsAutoIncrement is always filled.
                if(_returnExtraResultSetInfo == true)
                    r[11] = (c.IsPartOfKey || c.IsAutoincrement);
                else
                    r[11] = false;

                if (_returnExtraResultSetInfo == true)
                    r[12] = c.IsPartOfKey;
                else
                    r[12] = false;

                r[13] = c.IsAutoincrement;
                r[14] = c.SchemaName;
                r[15] = c.CatalogName;
                r[16] = c.BaseTableName;
                r[17] = c.BaseColumnName;
                tbl.Rows.Add(r);
                // Marks the new row as Unchanged, so the returned table carries no pending
                // additions.
                r.AcceptChanges();
            }
            Debug.WriteLine("--- Schema Table --- ");
            Debug.WriteDataTable(tbl);
            return tbl;
        }

        /// <summary>
        /// Only the first result set is exposed, so a caller looping on NextResult stops after one
        /// pass.
        /// </summary>
        public override bool NextResult()
        {
            return false;
        }

        public override bool Read()
        {
            // When the statement is already closed, Read closes the reader and reports no row
            // instead of trying to fetch.
            lock (_statementHandle)
            {
                if (_statementHandle.IsClosed != true) return FetchRows();

                Close();
                return false;
            }
        }

        /// <summary>
        /// Serves rows from the current block before fetching a new one. Example with _rowSize 3:
        /// the first call fetches and sets _currentRecord to 1, and the next two calls only advance
        /// it to 2 and 3. The fourth call fetches the next block. If that block holds 2 rows,
        /// _rowSize and the descriptors are cut to 2, so one more call advances to 2, and the call
        /// after that fetches, gets NO_DATA and closes the reader.
        /// </summary>
        private bool FetchRows()
        {
            if (_currentRecord != 0 && _currentRecord < _rowSize)
            {
                _currentRecord++;
                return true;
            }
            OdbcAPI.RETURNCODE iReturn;
            try
            {
                // get 'n' rows and traverse through each one
                _currentRecord = 1;
                // Registers the row-count buffer again before every fetch, so the driver writes
                // this block's count into it.
                TrySetRowsFetched(_statementHandle);
                Debug.WriteLine("Fetching more records. Current Record[" + _currentRecord + "], Row Size[" + _rowSize + "]");
                iReturn = OdbcAPI.SQLFetch(_statementHandle);
                OdbcDiagnostic.PrintDiagnosticInformation(_statementHandle, iReturn);
                // Last batch could return <_rowSize rows
                if (RowsFetched < _rowSize)
                {
                    // The column descriptors must learn the smaller count too, so that they decode
                    // only the rows actually delivered.
                    _columnData.ModifyNumberOfRowsFetched(RowsFetched);
                    _rowSize = RowsFetched;
                }
            }
            catch (NativeOdbcException e)
            {
                // Closing before the rethrow frees the cursor, the buffer and the handle, so a
                // failed fetch leaves nothing for the caller to release.
                Close();
                throw new Quest.Toad.Exceptions.DatabaseException(Global.GetString("ODBC Database Error"), null, e);
            }
            // IsSuccess may read RowsFetched, so it must run before Close frees the buffer that
            // holds the count.
            if (IsSuccess(iReturn)) return true;
            Close();
            return false;
        }

        /// <summary>
        /// Points SQL_ATTR_ROWS_FETCHED_PTR at _rowSizeBuffer. On a closed or invalid handle the
        /// attribute is not set, and INVALID_HANDLE is passed to the diagnostics instead. Any
        /// exception is only logged, so the fetch that follows still goes ahead.
        /// </summary>
        private void TrySetRowsFetched(OdbcHandle stmtHandle)
        {
            try
            {
                OdbcAPI.RETURNCODE iReturn = OdbcAPI.RETURNCODE.INVALID_HANDLE;
                if (stmtHandle.IsClosed == false && stmtHandle.IsInvalid == false)
                    iReturn = OdbcAPI.SQLSetStmtAttrW(stmtHandle, OdbcAPI.STMT_ATTR.SQL_ATTR_ROWS_FETCHED_PTR, _rowSizeBuffer, 0);
                OdbcDiagnostic.PrintDiagnosticInformation(stmtHandle, iReturn);
            }
            catch (Exception e)
            {
                Debug.WriteLine("Could not set rowsize - " + e.Message);
            }
        }

        /// <summary>
        /// Reads the pointer-sized row count that the driver wrote in the last fetch; it never
        /// exceeds the 16-bit block size.
        /// </summary>
        private ushort RowsFetched
        {
            get
            {
                return (ushort)Marshal.ReadIntPtr(_rowSizeBuffer).ToInt64();
            }
        }

        /// <summary>
        /// Gets a value indicating the depth of nesting for the current row.  This method() is not
        /// supported currently and always returns 0.
        /// </summary>
		public override int Depth => 0;
	    /// <summary>
        /// Is the state for the data reader open or closed.
        /// </summary>
        public override bool IsClosed => _isClosed;

	    /// <summary>
        /// Records affected by the query, if known
        /// </summary>
        public override int RecordsAffected => _recordsAffected;

	    internal void SetRecordsAffected(int numberOfRecords)
        {
            _recordsAffected = numberOfRecords;
        }

        /// <summary>
        /// With no columns described, the name is the empty string. Otherwise i is passed straight
        /// to the Columns indexer.
        /// </summary>
        public override string GetName(int i)
        {
            return _columnData.Columns.Count > 0 ? 
                ((UnManagedColumnDescriptor)_columnData.Columns[i]).ColumnName : 
                "";
        }

        /// <summary>
        /// Reports the descriptor's DatabaseType, while GetNativeDataTypeName below reports the
        /// name of the .NET type the column decodes to.
        /// </summary>
        public override string GetDataTypeName(int i)
        {
            return _columnData.Columns.Count > 0 ? 
                ((UnManagedColumnDescriptor) _columnData.Columns[i]).DatabaseType : 
                "";
        }

        public string GetNativeDataTypeName(int i)
        {
            return _columnData.Columns.Count > 0 ?
                ((UnManagedColumnDescriptor)_columnData.Columns[i]).NativeDataType.ToString() :
                "";
        }

        /// <summary>
        /// Returns null rather than a type when no columns are described.
        /// </summary>
        public override Type GetFieldType(int i)
        {
            return _columnData.Columns.Count > 0 
                            ? ((UnManagedColumnDescriptor)_columnData.Columns[i]).NativeDataType 
                            : null;
        }

        /// <summary>
        /// Chooses the decoder by the full name of the column's .NET type. Any type not listed,
        /// including string, is read with GetBufferDataAsString. The row that is read is
        /// _currentRecord, so the values follow the position set by the last Read.
        /// </summary>
        public override object GetValue(int i)
        {
            var col = (UnManagedColumnDescriptor) _columnData.Columns[i];
            switch (col.NativeDataType.FullName)
            {
                case "System.Int32": return col.GetBufferDataAsInt32(_currentRecord);
                case "System.Int16": return col.GetBufferDataAsInt16(_currentRecord);
                case "System.Double": return col.GetBufferDataAsDouble(_currentRecord);
                case "System.Single": return col.GetBufferDataAsFloat(_currentRecord);
                case "System.Decimal": return col.GetBufferDataAsDecimal(_currentRecord);
                case "Quest.Toad.NativeOdbc.OdbcTypes.OdbcDate": return col.GetBufferDataAsOdbcDate(_currentRecord);
                case "Quest.Toad.NativeOdbc.OdbcTypes.OdbcTime": return col.GetBufferDataAsOdbcTime(_currentRecord);
                case "System.DateTime": return col.GetBufferDataAsDateTime(_currentRecord);
                case "System.Boolean": return col.GetBufferDataAsBool(_currentRecord);
                case "System.Int64": return col.GetBufferDataAsInt64(_currentRecord);
                case "System.Byte": return col.GetBufferDataAsByte(_currentRecord);
                case "System.Byte[]": return col.GetBufferDataAsBytes(_currentRecord);
                // default below
            }
            return col.GetBufferDataAsString(_currentRecord);
        }

        /// <summary>
        /// Uses the same type-to-decoder mapping as GetValue and collects every column before
        /// copying. The values array must be at least FieldCount long, because List.CopyTo throws
        /// when the destination is too small. The method returns the column count, not
        /// values.Length.
        /// </summary>
        public override int GetValues(object[] values)
        {
            List<object> l = new List<object>();
            foreach (UnManagedColumnDescriptor c in _columnData.Columns.Values)
            {
                if (c.NativeDataType.Equals(typeof(Int32)))
                    l.Add(c.GetBufferDataAsInt32(_currentRecord));
                else if (c.NativeDataType.Equals(typeof(Int16)))
                    l.Add(c.GetBufferDataAsInt16(_currentRecord));
                else if (c.NativeDataType.Equals(typeof(Double)))
                    l.Add(c.GetBufferDataAsDouble(_currentRecord));
                else if (c.NativeDataType.Equals(typeof(Single)))
                    l.Add(c.GetBufferDataAsFloat(_currentRecord));
                else if (c.NativeDataType.Equals(typeof(Decimal)))
                    l.Add(c.GetBufferDataAsDecimal(_currentRecord));
                else if (c.NativeDataType.Equals(typeof(OdbcDate)))
                    l.Add(c.GetBufferDataAsOdbcDate(_currentRecord));
                else if (c.NativeDataType.Equals(typeof(OdbcTime)))
                    l.Add(c.GetBufferDataAsOdbcTime(_currentRecord));
                else if (c.NativeDataType.Equals(typeof(DateTime)))
                    l.Add(c.GetBufferDataAsDateTime(_currentRecord));
                else if (c.NativeDataType.Equals(typeof(Boolean)))
                    l.Add(c.GetBufferDataAsBool(_currentRecord));
                else if (c.NativeDataType.Equals(typeof(Int64)))
                    l.Add(c.GetBufferDataAsInt64(_currentRecord));
                else if (c.NativeDataType.Equals(typeof(byte)))
                    l.Add(c.GetBufferDataAsByte(_currentRecord));
                else if (c.NativeDataType.Equals(typeof(byte[])))
                    l.Add(c.GetBufferDataAsBytes(_currentRecord));
                else
                    l.Add(c.GetBufferDataAsString(_currentRecord));
            }
            l.CopyTo(values, 0);
            return _columnData.Columns.Count;
        }

        /// <summary>
        /// Returns the zero-based position of the first column whose name matches exactly, compared
        /// ordinally and case-sensitively, counted in Columns.Values enumeration order. Returns -1
        /// when no column matches.
        /// </summary>
        public override int GetOrdinal(string name)
        {
            int cnt = 0;
            foreach (UnManagedColumnDescriptor c in _columnData.Columns.Values)
            {
                if (c.ColumnName.Equals(name))
                    return cnt;
                cnt++;
            }
            return -1;
        }

        /// <summary>
        /// The typed getters turn a database NULL into the type's default: false for GetBoolean, 0
        /// for the numeric getters and DateTime.MinValue for GetDateTime. Call IsDBNull first to
        /// tell a real zero or false from a NULL.
        /// </summary>
        public override bool GetBoolean(int i)
        {
            return ((UnManagedColumnDescriptor)_columnData.Columns[i]).GetBufferDataAsBool(_currentRecord).GetValueOrDefault(false);
        }

        public override byte GetByte(int i)
        {
            return ((UnManagedColumnDescriptor)_columnData.Columns[i]).GetBufferDataAsByte(_currentRecord).GetValueOrDefault();
        }

        public override long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
        {
            throw new NotImplementedException();
        }

        public override char GetChar(int i)
        {
            throw new NotImplementedException();
        }

        public override long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
        {
            throw new NotImplementedException();
        }

        public override System.Guid GetGuid(int i)
        {
            throw new NotImplementedException();
        }

        public override Int16 GetInt16(int i)
        {
            return ((UnManagedColumnDescriptor)_columnData.Columns[i]).GetBufferDataAsInt16(_currentRecord).GetValueOrDefault(0);
        }

        public override Int32 GetInt32(int i)
        {
            return ((UnManagedColumnDescriptor)_columnData.Columns[i]).GetBufferDataAsInt32(_currentRecord).GetValueOrDefault(0);
        }

        public override Int64 GetInt64(int i)
        {
            return ((UnManagedColumnDescriptor)_columnData.Columns[i]).GetBufferDataAsInt64(_currentRecord).GetValueOrDefault(0);
        }

        public override float GetFloat(int i)
        {
            return ((UnManagedColumnDescriptor)_columnData.Columns[i]).GetBufferDataAsFloat(_currentRecord).GetValueOrDefault(0);
        }

        public override double GetDouble(int i)
        {
            return ((UnManagedColumnDescriptor)_columnData.Columns[i]).GetBufferDataAsDouble(_currentRecord).GetValueOrDefault(0);
        }

        /// <summary>
        /// Unlike the other typed getters, the string is returned exactly as the descriptor
        /// produces it, with no default substituted.
        /// </summary>
        public override string GetString(int i)
        {
            return ((UnManagedColumnDescriptor)_columnData.Columns[i]).GetBufferDataAsString(_currentRecord);
        }

        public override decimal GetDecimal(int i)
        {
            return ((UnManagedColumnDescriptor)_columnData.Columns[i]).GetBufferDataAsDecimal(_currentRecord).GetValueOrDefault(0);
        }

        public override DateTime GetDateTime(int i)
        {
            return ((UnManagedColumnDescriptor)_columnData.Columns[i]).GetBufferDataAsDateTime(_currentRecord).GetValueOrDefault();
        }

        /// <summary>
        /// Checks for NULL at the same current row that the getters read.
        /// </summary>
        public override bool IsDBNull(int i)
        {
            return ((UnManagedColumnDescriptor)_columnData.Columns[i]).IsDBNull(_currentRecord);
        }

        public override int FieldCount => _columnData.Columns.Count;

	    public override IEnumerator GetEnumerator()
        {
            return _columnData.Columns.GetEnumerator();
        }

        public override bool HasRows => _columnData.Columns.Count > 0;

	    public override object this[int i] => throw new NotImplementedException();

	    public override object this[string name] => throw new NotImplementedException();

		/// <summary>
		/// Accepts SUCCESS and SUCCESS_WITH_INFO. When IsXactly is set, NO_DATA also counts if
		/// RowsFetched is at least 1, so the rows delivered in that call are still served.
		/// </summary>
		private bool IsSuccess(OdbcAPI.RETURNCODE iReturn)
        {
            return (iReturn == OdbcAPI.RETURNCODE.SUCCESS ||
                   iReturn == OdbcAPI.RETURNCODE.SUCCESS_WITH_INFO ||
                   (IsXactly && iReturn == OdbcAPI.RETURNCODE.NO_DATA && RowsFetched >= 1)); // Some drivers don't support last batch, but no more rows
        }
    }
}
