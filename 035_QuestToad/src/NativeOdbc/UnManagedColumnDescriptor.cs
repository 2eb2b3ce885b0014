/*
 * Describes one result-set column of an ODBC statement and owns the unmanaged memory its values
 * are read from. The constructor queries column attributes through SQLColAttributeW and then
 * decides whether the column can be bound. A bound column gets a row-array data buffer plus one
 * length indicator per row. A long or forced column gets a single 1024-byte chunk buffer that is
 * read through SQLGetData. After BindColumn and a fetch, the typed GetBufferDataAs methods read
 * values by a 1-based row offset, guarded by IsDBNull and CanPullData, while primary-key lookups
 * are cached in a dictionary shared with the caller and Dispose frees both buffers.
 */
namespace Quest.Toad.NativeOdbc
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using System.Runtime.InteropServices;
	using System.Text;
	using Quest.FastData;

	using Quest.Toad.NativeOdbc.OdbcTypes;

	/// <summary>
	///     Mapping of ODBC Column metadata and data buffers.
	/// </summary>
	internal sealed class UnManagedColumnDescriptor : IDisposable
	{
		// Column attributes.
		private readonly bool								_autoincrement;
		private readonly string								_baseColumnName;
		private readonly string								_baseTableName;
		private readonly bool								_canBind;
		private readonly string								_catalogName;

		private readonly short								_columnIndex;
		private readonly string								_columnName;
		/// <summary>
		/// For bound columns the constructor replaces the driver's reported size with the per-row
		/// byte stride of the data buffer; for unbound columns it keeps the reported size.
		/// </summary>
		private readonly int								_columnSize;
		private readonly NativeOdbcConnection				_conn;
		/// <summary>
		/// Unmanaged value memory: rowSize slots of _columnSize bytes when bound, or one
		/// blobChunkSize chunk when not; freed by Dispose.
		/// </summary>
		private nint								_dataBuffer;
		/// <summary>
		/// Unmanaged length/indicator memory, one 8-byte slot per row in a 64-bit process and
		/// 4-byte otherwise; unbound columns get a single slot. The driver writes byte counts or
		/// SQL_NULL_DATA here.
		/// </summary>
		private nint								_dataBufferLength;
		private readonly short								_decimalDigits;
		/// <summary>
		/// Primary-key tables keyed by base table name; the dictionary comes from the caller, so
		/// entries added by IsPartOfKey are visible to every descriptor sharing it.
		/// </summary>
		private readonly Dictionary<string, FastTable>		_keys;
		private readonly short								_nullable;
		private readonly int								_precision;
		private readonly int								_scale;
		private readonly string								_schemaName;
		private readonly OdbcAPI.SQL_DATA_TYPES				_sqlDataType;
		private readonly OdbcHandle							_statementHandle;
		private readonly bool								_unicodeEnabled;

		/// <summary>
		/// Total bytes allocated for the bound data buffer: the row count times the per-row stride.
		/// </summary>
		private readonly int								_actualColumnSizeTimesRows;

		private readonly bool								_rowVersion;
		private readonly bool								_isReadOnly;

		/// <summary>
		/// Number of rows in the rowset; drives buffer sizing in the constructor and, later, the
		/// choice between single-slot and offset reads and whether SQLSetPos is called.
		/// </summary>
		private ushort										_rowSize;
		/// <summary>
		/// Size of each SQLGetData chunk for unbound columns and the size of the unbound data
		/// buffer.
		/// </summary>
		private const int blobChunkSize = 1024;

		/// <summary>
		/// Captures the driver-reported metadata, queries the remaining attributes and allocates
		/// the buffers. sqlInfo may be null, in which case schema and catalog come only from the
		/// driver and the base table name stays empty. forceGetData sends a column down the unbound
		/// path even if its type and size would allow binding.
		/// </summary>
		public UnManagedColumnDescriptor(NativeOdbcConnection conn, OdbcHandle statementHandle, Dictionary<string,FastTable> keys, short columnIndex, string columnName,
			OdbcAPI.SQL_DATA_TYPES sqlDataType, int columnSize,  short decimalDigits, short nullable, OdbcSqlInfo sqlInfo, bool forceGetData, ushort rowSize)
		{
			this._conn = conn;
			this._keys = keys;
			this._columnIndex = columnIndex;

			this._columnName = columnName;

			this._sqlDataType = sqlDataType;
			this._columnSize = columnSize;
			this._decimalDigits = decimalDigits;
			this._nullable = nullable;
			this._statementHandle = statementHandle;
			this._rowSize = rowSize;
			
			// Marks wide character types so that sizing multiplies by four and the string and
			// decimal readers decode with Encoding.Unicode.
			if (this._sqlDataType.Equals(OdbcAPI.SQL_DATA_TYPES.SQL_WVARCHAR)
				|| this._sqlDataType.Equals(OdbcAPI.SQL_DATA_TYPES.SQL_WCHAR)
				|| this._sqlDataType.Equals(OdbcAPI.SQL_DATA_TYPES.SQL_WLONGVARCHAR))
			{
				this._unicodeEnabled = true;
			}

			int colAttr;

			// Autoincrement
			colAttr = GetExtraColumnDataAsInteger(statementHandle, columnIndex, OdbcAPI.SQL_COLUMN_ATTRIBUTES.SQL_COLUMN_AUTO_INCREMENT);
			// A failed attribute query returns -1, which Convert.ToBoolean reads as true.
			this._autoincrement = Convert.ToBoolean(colAttr);

			// Precision
			colAttr = GetExtraColumnDataAsInteger(statementHandle, columnIndex, OdbcAPI.SQL_COLUMN_ATTRIBUTES.SQL_DESC_PRECISION);
			this._precision = colAttr;

			// Scale
			colAttr = GetExtraColumnDataAsInteger(statementHandle, columnIndex, OdbcAPI.SQL_COLUMN_ATTRIBUTES.SQL_DESC_SCALE);
			this._scale = colAttr;

			// Schema name
			string stringAttr = GetExtraColumnDataAsString(statementHandle, columnIndex, OdbcAPI.SQL_COLUMN_ATTRIBUTES.SQL_COLUMN_OWNER_NAME);
			this._schemaName = stringAttr;
			// Driver-reported names take precedence; sqlInfo fills in only when the driver returns
			// an empty name.
			if (string.IsNullOrEmpty(this._schemaName) && sqlInfo != null)
			{
				this._schemaName = sqlInfo.BaseSchemaName;
			}

			// Table name
			this._baseTableName = string.Empty;
			if (sqlInfo != null)
			{
				this._baseTableName = sqlInfo.BaseTableName;
			}

			// Catalog name
			stringAttr = GetExtraColumnDataAsString(statementHandle, columnIndex, OdbcAPI.SQL_COLUMN_ATTRIBUTES.SQL_COLUMN_QUALIFIER_NAME);
			this._catalogName = stringAttr;
			if (string.IsNullOrEmpty(this._catalogName) && sqlInfo != null)
			{
				this._catalogName = sqlInfo.BaseCatalogName;
			}

			// Base column name
			stringAttr = GetExtraColumnDataAsString(statementHandle, columnIndex, OdbcAPI.SQL_COLUMN_ATTRIBUTES.SQL_DESC_BASE_COLUMN_NAME);
			this._baseColumnName = stringAttr;
			// Without a base column name from the driver, the result column name is used.
			if (string.IsNullOrEmpty(this._baseColumnName))
			{
				this._baseColumnName = columnName;
			}

			// Rowversion flag
			this._rowVersion = false;


			// Read only flag
			colAttr = GetExtraColumnDataAsInteger(statementHandle, columnIndex, OdbcAPI.SQL_COLUMN_ATTRIBUTES.SQL_COLUMN_UPDATABLE);
			// The updatable attribute is inverted: 0 makes the column read-only, while any
			// non-zero value, including the -1 failure result, makes it writable.
			_isReadOnly = !Convert.ToBoolean(colAttr);

			// When the connection flag tested here is set, SQL_WVARCHAR columns are bound whatever
			// their size or forceGetData.
			bool isXactlyText = (this._sqlDataType == OdbcAPI.SQL_DATA_TYPES.SQL_WVARCHAR) && conn.IsXactly;

			// Binding needs a reported size of at most 32767, a type outside the long, binary, LOB
			// and UDT types listed, and no forceGetData; otherwise values are pulled in chunks
			// with SQLGetData.
			if ((columnSize <= 32767 &&
				 !this._sqlDataType.Equals(OdbcAPI.SQL_DATA_TYPES.SQL_BINARY) &&
				 !this._sqlDataType.Equals(OdbcAPI.SQL_DATA_TYPES.SQL_BLOB) &&
				 !this._sqlDataType.Equals(OdbcAPI.SQL_DATA_TYPES.SQL_CLOB) &&
				 !this._sqlDataType.Equals(OdbcAPI.SQL_DATA_TYPES.SQL_LONGVARCHAR) &&
				 !this._sqlDataType.Equals(OdbcAPI.SQL_DATA_TYPES.SQL_WLONGVARCHAR) &&
				 !this._sqlDataType.Equals(OdbcAPI.SQL_DATA_TYPES.SQL_LONGVARBINARY) &&
				 !this._sqlDataType.Equals(OdbcAPI.SQL_DATA_TYPES.SQL_SS_UDT) &&
				 !forceGetData) || isXactlyText)
			{
				if (this._unicodeEnabled)
				{
					// Wide characters are sized at four bytes each before the slack added in the
					// final else.
					this._columnSize *= 4;
				}

				// Fixed-width types get the exact size of their C representation, which matches
				// the stride the typed getters use, for example 4 bytes per row in
				// GetBufferDataAsInt32.
				if (this._sqlDataType.Equals(OdbcAPI.SQL_DATA_TYPES.SQL_SMALLINT))
				{
					this._columnSize = 2;
				}
				else if (this._sqlDataType.Equals(OdbcAPI.SQL_DATA_TYPES.SQL_TINYINT))
				{
					this._columnSize = 1;
				}
				else if (this._sqlDataType.Equals(OdbcAPI.SQL_DATA_TYPES.SQL_INTEGER))
				{
					this._columnSize = 4;
				}
				else if (this._sqlDataType.Equals(OdbcAPI.SQL_DATA_TYPES.SQL_DOUBLE))
				{
					this._columnSize = 8;
				}
				else if (this._sqlDataType.Equals(OdbcAPI.SQL_DATA_TYPES.SQL_FLOAT))
				{
					this._columnSize = 4;
				}
				else if (this._sqlDataType.Equals(OdbcAPI.SQL_DATA_TYPES.SQL_BIGINT))
				{
					this._columnSize = 8;
				}
				else if (this._sqlDataType.Equals(OdbcAPI.SQL_DATA_TYPES.SQL_TYPE_DATE) ||
					this._sqlDataType.Equals(OdbcAPI.SQL_DATA_TYPES.SQL_DATETIME))
				{
					this._columnSize = Marshal.SizeOf(typeof(OdbcAPI.DATE_STRUCT));
				}
				else if (this._sqlDataType.Equals(OdbcAPI.SQL_DATA_TYPES.SQL_TYPE_TIME) ||
					this._sqlDataType.Equals(OdbcAPI.SQL_DATA_TYPES.SQL_TIME))
				{
					this._columnSize = Marshal.SizeOf(typeof(OdbcAPI.TIME_STRUCT));
				}
				else if (this._sqlDataType.Equals(OdbcAPI.SQL_DATA_TYPES.SQL_TYPE_TIMESTAMP) ||
					this._sqlDataType.Equals(OdbcAPI.SQL_DATA_TYPES.SQL_TIMESTAMP))
				{
					this._columnSize = Marshal.SizeOf(typeof(OdbcAPI.TIMESTAMP_STRUCT));
				}
				else
				{
					// Other types get four bytes of slack on top of their size. For example, an
					// SQL_WVARCHAR of size 50 becomes 50 * 4 + 4 = 204 bytes per row.
					this._columnSize += 4;
				}

				// With 100 rows and the 204-byte stride above, the data buffer is 20400 bytes.
				this._actualColumnSizeTimesRows = this._rowSize*this._columnSize;
				this._dataBuffer = Marshal.AllocHGlobal(this._actualColumnSizeTimesRows);

				// Indicator width follows the process bitness because ODBC length values are
				// pointer-sized; with 100 rows that is 800 bytes in a 64-bit process.
				if (Environment.Is64BitProcess)
				{
					this._dataBufferLength = Marshal.AllocHGlobal(sizeof(long)*(int) this._rowSize);
				}
				else
				{
					this._dataBufferLength = Marshal.AllocHGlobal(sizeof(int)*(int) this._rowSize);
				}
				this._canBind = true;
			}
			else
			{
				// Unbound columns hold one chunk and one indicator, zeroed so BlobDataBufferLength
				// reads 0 before any SQLGetData call.
				this._dataBuffer = Marshal.AllocHGlobal(blobChunkSize);
				if (Environment.Is64BitProcess)
				{
					this._dataBufferLength = Marshal.AllocHGlobal(sizeof(long));
					Marshal.WriteInt64(this._dataBufferLength, 0);
				}
				else
				{
					this._dataBufferLength = Marshal.AllocHGlobal(sizeof(int));
					Marshal.WriteInt32(this._dataBufferLength, 0);
				}
				this._canBind = false;
			}
		}

		/// <summary>
		/// Changes only the row count used by later reads (single-slot versus offset reads and the
		/// SQLSetPos step); the buffers keep the size allocated in the constructor.
		/// </summary>
		internal void AlterRowSize(ushort rowCount)
		{
			this._rowSize = rowCount;
		}

		/// <summary>
		/// Returns the numeric value of a column attribute, or -1 when the handle is closed or
		/// invalid or the call returns neither SUCCESS nor SUCCESS_WITH_INFO.
		/// </summary>
		private static int GetExtraColumnDataAsInteger(OdbcHandle statementHandle, short columnIndex, OdbcAPI.SQL_COLUMN_ATTRIBUTES colAttr)
		{
			int colAttributeValue = -1;
			short dummyLengthValue;
			OdbcAPI.RETURNCODE retcode = OdbcAPI.RETURNCODE.INVALID_HANDLE;
			if (!statementHandle.IsClosed && !statementHandle.IsInvalid)
			{
				retcode = OdbcAPI.SQLColAttributeW(statementHandle,
					columnIndex,
					(short)colAttr,
					null,
					-3,
					out dummyLengthValue,
					out colAttributeValue);
			}
			if (retcode.Equals(OdbcAPI.RETURNCODE.SUCCESS) || retcode.Equals(OdbcAPI.RETURNCODE.SUCCESS_WITH_INFO))
			{
				return colAttributeValue;
			}
			return -1;
		}

		/// <summary>
		/// Returns a string column attribute through a StringBuilder of capacity 1000, or an empty
		/// string when the handle is unusable or the call fails; the constructor treats empty as
		/// missing and falls back.
		/// </summary>
		private static string GetExtraColumnDataAsString(OdbcHandle statementHandle,
			short columnIndex,
			OdbcAPI.SQL_COLUMN_ATTRIBUTES colAttr)
		{
			int numRows;
			short retStringLength;
			StringBuilder sb = new StringBuilder(1000);
			OdbcAPI.RETURNCODE retcode = OdbcAPI.RETURNCODE.INVALID_HANDLE;
			if (!statementHandle.IsClosed && !statementHandle.IsInvalid)
			{
				retcode = OdbcAPI.SQLColAttributeW(statementHandle,
					columnIndex,
					(short)colAttr,
					sb,
					(short)sb.Capacity,
					out retStringLength,
					out numRows);
			}
			if (retcode.Equals(OdbcAPI.RETURNCODE.SUCCESS) || retcode.Equals(OdbcAPI.RETURNCODE.SUCCESS_WITH_INFO))
			{
				return sb.ToString();
			}
			return "";
		}

		/// <summary>
		/// True when the column name appears, ignoring case, among the primary-key rows of its base
		/// table. Columns without a base table, and the two connection kinds checked below, report
		/// false without any lookup.
		/// </summary>
		public bool IsPartOfKey
		{
			get
			{
				if (string.IsNullOrEmpty(this._baseTableName))
				{
					return false;
				}
				if (this._conn.IsClouderaImpala)
				{
					//This driver is performing a full data dump when calling GetPrimaryKeys.
					return false;
				}
				if (this._conn.IsVertica)
				{
					//This driver is performing calls that might have LastSQLPosition be null. 
					return false;
				}
				// Schema is preferred as the owner, then catalog; an empty owner is passed as
				// null.
				string owner = !string.IsNullOrEmpty(this._schemaName) ? this._schemaName : this._catalogName;
				if (string.IsNullOrEmpty(owner))
				{
					owner = null;
				}
				FastTable primaryKeys = null;

				// if no primary key have been determined
				if (!this._keys.ContainsKey(this._baseTableName))
				{
					try
					{
						NativeOdbcConnection cn = (NativeOdbcConnection) _conn.Clone();
						cn.Open();
					    try
					    {
					        Debug.WriteLine($"Fetching primary keys for: [Owner: {owner}, TableName:{_baseTableName}]");
					        primaryKeys = cn.GetPrimaryKeys(owner, this._baseTableName);
					    }
					    finally
					    {
					        cn.Close();
					    }
					}
					catch (Exception ex)
					{
						Debug.WriteLine("Failed primary key check: ");
						Debug.WriteLine(ex.Message);
					}

				}
				else
				{
					primaryKeys = this._keys[this._baseTableName];
				}
				// Only a non-null result is cached, so a failed lookup is retried the next time
				// any column of that table asks.
				if (primaryKeys != null)
				{
					if (!this._keys.ContainsKey(this._baseTableName))
					{
						this._keys.Add(this._baseTableName, primaryKeys);
					}

					foreach (FastRow key in primaryKeys.Rows)
					{
						// Rows with a null COLUMN_NAME are skipped; the comparison uses
						// InvariantCultureIgnoreCase.
						if ((key["COLUMN_NAME"]) != null &&
							(key["COLUMN_NAME"]).ToString().Equals(this._columnName, StringComparison.InvariantCultureIgnoreCase))
						{
							return true;
						}
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Frees both buffers; FreePtr zeroes the fields, so a second Dispose does nothing and
		/// CanPullData then returns false.
		/// </summary>
		public void Dispose()
		{
			FreePtr(ref _dataBuffer);
			FreePtr(ref _dataBufferLength);
		}

		private static void FreePtr(ref nint ptr)
		{
			if (ptr != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(ptr);
				ptr = IntPtr.Zero;
			}
		}

		public bool CanBind
		{
			get { return this._canBind; }
		}

		public bool IsAutoincrement
		{
			get { return this._autoincrement; }
		}

		public bool RowVersion
		{
			get { return this._rowVersion; }
		}

		public bool IsReadOnly
		{
			get { return this._isReadOnly; }
		}

		public string SchemaName
		{
			get
			{
				return this._schemaName;
			}
		}

		public string BaseTableName
		{
			get
			{
				return this._baseTableName;
			}
		}

		public string CatalogName
		{
			get
			{
				return this._catalogName;
			}
		}

		public int Scale
		{
			get
			{
				return this._scale;
			}
		}

		public int Precision
		{
			get
			{
				return this._precision;
			}
		}

		public short ColumnIndex
		{
			get { return this._columnIndex; }
		}

		public string BaseColumnName
		{
			get { return this._baseColumnName; }
		}

		public string ColumnName
		{
			get { return this._columnName; }
		}

		public OdbcAPI.SQL_DATA_TYPES SqlDataType
		{
			get { return this._sqlDataType; }
		}

		/// <summary>
		/// When the connection flag tested here is set, long character columns are fetched as
		/// SQL_C_BINARY; all other cases use the driver manager's mapping. BindColumn and every
		/// SQLGetData call take their C type from here.
		/// </summary>
		public OdbcAPI.SQL_C_DATA_TYPES CDataType
		{
			get
			{
				if (_conn.IsCIS)
				{
					switch (this._sqlDataType)
					{
						case OdbcAPI.SQL_DATA_TYPES.SQL_WLONGVARCHAR:
						case OdbcAPI.SQL_DATA_TYPES.SQL_LONGVARCHAR:
							return OdbcAPI.SQL_C_DATA_TYPES.SQL_C_BINARY;
					}
				}
				return OdbcDriverManager.ConvertSqlToCDatatype(this._sqlDataType);
			}
		}

		public Type NativeDataType
		{
			get { return OdbcDriverManager.ConvertSqlToNativeDatatype(this._sqlDataType); }
		}

		/// <summary>
		/// Matches the column's SQL type code against the DATA_TYPE column of the connection's
		/// supported-types table and returns that row's TYPE_NAME. It falls back to the .NET type
		/// name when the table is missing, lacks those columns or has no match. The table is
		/// requested on every access.
		/// </summary>
		public string DatabaseType
		{
			get
			{
				string databaseTypeResult = null;

				FastTable supportedDataTypes = _conn.GetSupportedDataTypes();
				if (supportedDataTypes != null && supportedDataTypes.Rows.Count > 0 &&
					supportedDataTypes.Columns.Contains("TYPE_NAME") &&
					supportedDataTypes.Columns.Contains("DATA_TYPE"))
				{
					// Matching compares text: the enum's short value printed as a string against
					// each row's DATA_TYPE printed as a string, so a code of 5 matches a row whose
					// DATA_TYPE prints as "5".
					FastRow row = supportedDataTypes.Rows.Where(w => (w["DATA_TYPE"]).ToString() == ((short) this._sqlDataType).ToString()).FirstOrDefault();
					if (row != null)
					{
						databaseTypeResult = (row["TYPE_NAME"]).ToString();
					}
				}

				if (string.IsNullOrEmpty(databaseTypeResult))
				{
					return this.NativeDataType.ToString();
				}

				return databaseTypeResult;
			}
		}

		public int ColumnSize
		{
			get { return this._columnSize; }
		}

		public short DecimalDigits
		{
			get { return this._decimalDigits; }
		}

		public short Nullable
		{
			get { return this._nullable; }
		}

		/// <summary>
		/// Reads the length indicator for a 1-based row offset. Unbound columns return 0 here, so
		/// IsDBNull is false for them and NULL detection happens after SQLGetData instead.
		/// </summary>
		public int DataBufferLength(ushort rowOffset)
		{
			if (this._canBind)
			{
				if (Environment.Is64BitProcess)
				{
					// A one-row rowset has a single slot, which is read regardless of rowOffset.
					if (this._rowSize == 1)
					{
						return (int) Marshal.ReadInt64(this._dataBufferLength);
					}
					// The slot index is rowOffset - 1; row 3 in a 64-bit process reads 8 bytes at
					// offset 16.
					return (int) Marshal.ReadInt64(this._dataBufferLength, (int) (rowOffset - 1)*8);
				}
				if (this._rowSize == 1)
				{
					return Marshal.ReadInt32(this._dataBufferLength);
				}
				return Marshal.ReadInt32(this._dataBufferLength, (int) (rowOffset - 1)*4);
			}
			else
				return 0;
		}

		/// <summary>
		/// Reads the first indicator slot. For unbound columns it holds what SQLGetData reported
		/// for the latest chunk: the remaining byte count, SQL_NO_TOTAL or SQL_NULL_DATA. Returns 0
		/// once the buffer has been freed.
		/// </summary>
		public int BlobDataBufferLength
		{
			get
			{
				if (this._dataBufferLength != IntPtr.Zero)
				{
					if (Environment.Is64BitProcess)
					{
						return (int) Marshal.ReadInt64(this._dataBufferLength);
					}
					return Marshal.ReadInt32(this._dataBufferLength);
				}

				return 0;
			}
		}

		/// <summary>
		/// Binds the data and indicator buffers so each fetch fills them; unbound columns are
		/// skipped and are read through the SQLGetData paths. PrintDiagnosticInformation inspects
		/// the return code and can throw NativeOdbcException, as the catch blocks below expect.
		/// </summary>
		public void BindColumn(OdbcHandle statementHandle)
		{
			if (this._canBind)
			{
				OdbcAPI.RETURNCODE retcode = OdbcAPI.SQLBindCol(statementHandle,
																this._columnIndex,
																this.CDataType,
																this._dataBuffer,
																this._columnSize,
																this._dataBufferLength);
				OdbcDiagnostic.PrintDiagnosticInformation(statementHandle, retcode);
			}
		}

		/// <summary>
		/// Bytes are read one per row, at offset rowOffset - 1.
		/// </summary>
		public Byte? GetBufferDataAsByte(ushort rowOffset)
		{
			if (CanPullData(typeof (byte), 1) && !IsDBNull(rowOffset))
			{
				return  Marshal.ReadByte(this._dataBuffer, rowOffset - 1);
			}
			return null;
		}

		/// <summary>
		/// Returns raw column bytes. Bound columns copy from the row's slot in the fetched array,
		/// and unbound columns stream the value with repeated SQLGetData calls. Returns null for
		/// SQL NULL, a type mismatch with NativeDataType, a zero-length bound value or failed
		/// cursor positioning.
		/// </summary>
		public byte[] GetBufferDataAsBytes(ushort rowOffset)
		{
			int bufferLength = this.DataBufferLength(rowOffset);

			if (Debug.EnabledLogging)
			{
				Debug.WriteLine($"Enter GetBufferDataAsBytes( {rowOffset} ) .");
				Debug.WriteLine($"ColumnIndex  {this.ColumnIndex}  ");
				Debug.WriteLine($"ColumnName  {this.ColumnName ?? "null"}  ");
				Debug.WriteLine($"_autoincrement  {_autoincrement.ToString()}  ");
				Debug.WriteLine($"_schemaName  {_schemaName ?? "null"}  ");
				Debug.WriteLine($"_baseTableName  {_baseTableName ?? "null"}  ");
				Debug.WriteLine($"_catalogName  {_catalogName ?? "null"}  ");
				Debug.WriteLine($"_scale  {_scale}  ");
				Debug.WriteLine($"_precision  {_precision}  ");

				Debug.WriteLine($"bufferLength  {bufferLength} ");
				Debug.WriteLine($"_conn.IsComposite  {_conn.IsCIS.ToString()} ");
				Debug.WriteLine($"_conn.DriverInformation.DriverName  {_conn.DriverInformation.DriverName ?? "null"} ");
				Debug.WriteLine($"CDataType  {this.CDataType.ToString()} ");
				Debug.WriteLine($"NativeDataType.FullName  {this.NativeDataType.FullName ?? "null"} ");
				Debug.WriteLine($"_sqlDataType  {this._sqlDataType.ToString()} ");
			}
			// The indicator length is the byte count copied, starting at the row's slot (rowOffset
			// - 1) * _columnSize.
			if (CanPullData(typeof (byte[]), bufferLength) && this._canBind && !IsDBNull(rowOffset))
			{
				byte[] byteArray = new byte[bufferLength];

				for (int i = 0; i < bufferLength; i++)
				{
					byteArray[i] = Marshal.ReadByte(this._dataBuffer, (rowOffset - 1)*_columnSize + i);
				}
				if (Debug.EnabledLogging)
				{
					Debug.WriteLine($"byteArray.Length  {byteArray.Length}  .");
					Debug.WriteLine($"_columnSize  {this._columnSize} ");
				}
				// An empty value falls through to the final return null.
				if (byteArray.Length != 0)
				{
					return byteArray;
				}
			}
			else if (CanPullData(typeof (byte[]), bufferLength) && !this._canBind && !IsDBNull(rowOffset))
			{
				// With a multi-row rowset, SQLSetPos first positions on the requested row because
				// SQLGetData reads from the current row; a diagnostic exception ends the read with
				// null.
				if (this._rowSize > 1)
				{
					OdbcAPI.RETURNCODE retcode = OdbcAPI.SQLSetPos(this._statementHandle, rowOffset, 0, 0);
					try
					{
						OdbcDiagnostic.PrintDiagnosticInformation(this._statementHandle, retcode);
					}
					catch (NativeOdbcException ex)
					{
						Debug.WriteLine("Error setting cursor position.");
						Debug.WriteLine(ex.Message);
						return null;
					}
				}
				// Connections flagged by neither test here reuse the column's 1024-byte buffer;
				// the others use a separate 5 KiB buffer in the else branch.
				if (!_conn.IsOptim && !_conn.IsInformatica)
				{
					Debug.WriteLine("it is NOT IsOptim || Informatica");

					OdbcAPI.RETURNCODE retcode = OdbcAPI.SQLGetData(this._statementHandle,
						this._columnIndex,
						this.CDataType,
						this._dataBuffer,
						blobChunkSize,
						this._dataBufferLength);
					OdbcDiagnostic.PrintDiagnosticInformation(this._statementHandle, retcode);

					int bufferUsed = 0;
					if (Debug.EnabledLogging)
					{
						Debug.WriteLine($"BlobDataBufferLength  {BlobDataBufferLength}  .");
						Debug.WriteLine($"blobChunkSize  {blobChunkSize}  ");
					}

					// SQL_NULL_DATA in the indicator after the first call means the value is NULL.
					if (BlobDataBufferLength == -1)
					{
						return null;
					}

					// The array is sized from the total length reported by the first call, and grows
					// as chunks arrive when that total is unknown. Each
					// pass copies at most the bytes still reported and advances by a full chunk.
					// For 2500 bytes, the passes copy 1024, 1024 and then 452 bytes, at offsets 0,
					// 1024 and 2048.
					byte[] byteArray = new byte[Math.Max(BlobDataBufferLength, 0)];
					while (retcode.Equals(OdbcAPI.RETURNCODE.SUCCESS) || retcode.Equals(OdbcAPI.RETURNCODE.SUCCESS_WITH_INFO))
					{
						int copySize = blobChunkSize;
						Debug.WriteLine($"copySize  {copySize}  ");
						// SQL_NO_TOTAL, reported when the driver cannot tell the total, is kept
						// out of the limit, so a full chunk is copied for it.
						if (BlobDataBufferLength != (int) OdbcAPI.SQL_NO_TOTAL && BlobDataBufferLength < blobChunkSize)
						{
							copySize = BlobDataBufferLength;
						}
						if (Debug.EnabledLogging)
						{
							Debug.WriteLine($"BlobDataBufferLength  {BlobDataBufferLength}  ");
							Debug.WriteLine($"blobChunkSize  {blobChunkSize}  ");
							Debug.WriteLine($"copySize  {copySize}  ");
							Debug.WriteLine($"offset  {bufferUsed}  ");
						}
						if (byteArray.Length < bufferUsed + copySize)
						{
							Array.Resize(ref byteArray, bufferUsed + copySize);
						}
						Marshal.Copy(this._dataBuffer, byteArray, bufferUsed, copySize);

						bufferUsed += blobChunkSize;

						retcode = OdbcAPI.SQLGetData(this._statementHandle,
							this._columnIndex,
							this.CDataType,
							this._dataBuffer,
							blobChunkSize,
							this._dataBufferLength);

						// For the two connection flags tested here, a reported length of 0 ends
						// the loop; otherwise the loop ends when SQLGetData stops returning
						// success, such as SQL_NO_DATA after the last chunk.
						if ((_conn.IsNetezza || _conn.IsCIS) && this.BlobDataBufferLength == 0)
							// Netezza ODBC drivers do not have SQL_NO_TOTAL defined.
							break;
					}
					return byteArray;
				}
				else
				{
					Debug.WriteLine("it is IBM IsOptim or Informatica");

					// This branch allocates a 5120-byte native buffer for the call and frees it in
					// finally, leaving the column's own buffer untouched.
					const int bigBlobChunkSize = 5 * 1024;
					Debug.WriteLine($"bigBlobChunkSize  {bigBlobChunkSize}  .");

					IntPtr bigChunkBuffer = Marshal.AllocHGlobal(bigBlobChunkSize);
					try
					{
						OdbcAPI.RETURNCODE retcode = OdbcAPI.SQLGetData(this._statementHandle,
							this._columnIndex,
							this.CDataType,
							bigChunkBuffer,
							bigBlobChunkSize,
							this._dataBufferLength);
						OdbcDiagnostic.PrintDiagnosticInformation(this._statementHandle, retcode);

						if (this.BlobDataBufferLength == -1)
						{
							return null;
						}

						// Chunks are kept separately and sized by the bytes actually copied, so
						// bufferUsed is the exact total. For 12000 bytes the copies are 5120, 5120
						// and 1760, totalling 12000.
						List<byte[]> byteArrayList = new List<byte[]>();
						int bufferUsed = 0;
						while (retcode.Equals(OdbcAPI.RETURNCODE.SUCCESS) ||
							retcode.Equals(OdbcAPI.RETURNCODE.SUCCESS_WITH_INFO))
						{
							int copySize = bigBlobChunkSize;
							if (BlobDataBufferLength != (int) OdbcAPI.SQL_NO_TOTAL &&
								BlobDataBufferLength < bigBlobChunkSize)
							{
								copySize = BlobDataBufferLength;
							}
							if (Debug.EnabledLogging)
							{
								Debug.WriteLine($"BlobDataBufferLength  {BlobDataBufferLength}  ");
								Debug.WriteLine($"blobChunkSize  {bigBlobChunkSize}  ");
								Debug.WriteLine($"copySize  {copySize}  ");
							}
							byte[] byteArray = new byte[copySize];
							Marshal.Copy(bigChunkBuffer, byteArray, 0, copySize);

							byteArrayList.Add(byteArray);

							bufferUsed += copySize;

							retcode = OdbcAPI.SQLGetData(this._statementHandle,
								this._columnIndex,
								this.CDataType,
								bigChunkBuffer,
								bigBlobChunkSize,
								this._dataBufferLength);
						}
						// Concatenates the chunks in order into one array of the total length.
						var returnByteArray = new byte[bufferUsed];
						int placeholder = 0;
						foreach (byte[] array in byteArrayList)
						{
							Array.Copy(array, 0, returnByteArray, placeholder, array.Length);
							placeholder += array.Length;
						}
						return returnByteArray;
					}
					finally
					{
						Marshal.FreeHGlobal(bigChunkBuffer);
						bigChunkBuffer = IntPtr.Zero;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Four bytes per row at (rowOffset - 1) * 4, matching the stride the constructor sets for
		/// SQL_INTEGER.
		/// </summary>
		public int? GetBufferDataAsInt32(ushort rowOffset)
		{
			if (CanPullData(typeof (int), 4) && !IsDBNull(rowOffset))
			{
				return  Marshal.ReadInt32(this._dataBuffer, (rowOffset - 1)*4);
			}
			return null;
		}

		public short? GetBufferDataAsInt16(ushort rowOffset)
		{
			if (CanPullData(typeof (short), 2) && !IsDBNull(rowOffset))
			{
				return Marshal.ReadInt16(this._dataBuffer, (rowOffset - 1)*2);
			}
			return null;
		}

		public long? GetBufferDataAsInt64(ushort rowOffset)
		{
			if (CanPullData(typeof (long), 8) && !IsDBNull(rowOffset))
			{
				return  Marshal.ReadInt64(this._dataBuffer, (rowOffset - 1)*8);
			}
			return null;
		}

		/// <summary>
		/// Reads one byte per row; BitConverter.ToBoolean yields true for any non-zero byte.
		/// </summary>
		public bool? GetBufferDataAsBool(ushort rowOffset)
		{
			if (CanPullData(typeof (bool), 1) && !IsDBNull(rowOffset))
			{
				var dataFromBufferAsByteArray = new byte[1];
				dataFromBufferAsByteArray[0] = Marshal.ReadByte(this._dataBuffer, rowOffset - 1);
				return BitConverter.ToBoolean(dataFromBufferAsByteArray, 0);
			}
			return null;
		}

		/// <summary>
		/// Copies the row's 8 bytes and reinterprets them in the process's byte order.
		/// </summary>
		public double? GetBufferDataAsDouble(ushort rowOffset)
		{
			if (CanPullData(typeof (double), 8) && !IsDBNull(rowOffset))
			{
				var dataFromBufferAsByteArray = new byte[8];
				for (int i = 0; i < 8; i++)
				{
					dataFromBufferAsByteArray[i] = Marshal.ReadByte(this._dataBuffer, (rowOffset - 1)*8 + i);
				}
				if (dataFromBufferAsByteArray.Length != 0)
				{
					return BitConverter.ToDouble(dataFromBufferAsByteArray, 0);
				}
			}
			return null;
		}

		public float? GetBufferDataAsFloat(ushort rowOffset)
		{
			if (CanPullData(typeof (float), 4) && !IsDBNull(rowOffset))
			{
				var dataFromBufferAsByteArray = new byte[4];
				for (int i = 0; i < 4; i++)
				{
					dataFromBufferAsByteArray[i] = Marshal.ReadByte(this._dataBuffer, (rowOffset - 1)*4 + i);
				}
				if (dataFromBufferAsByteArray.Length != 0)
				{
					return BitConverter.ToSingle(dataFromBufferAsByteArray, 0);
				}
			}
			return null;
		}

		/// <summary>
		/// Copies the row's slot and reads it as TIMESTAMP_STRUCT whenever NativeDataType is
		/// DateTime, using _columnSize as both stride and copy length.
		/// </summary>
		public DateTime? GetBufferDataAsDateTime(ushort rowOffset)
		{
			if (CanPullData(typeof (DateTime), this._columnSize) && !IsDBNull(rowOffset))
			{
				var dataFromBufferAsByteArray = new byte[this._columnSize];
				for (int i = 0; i < this._columnSize; i++)
				{
					dataFromBufferAsByteArray[i] = Marshal.ReadByte(this._dataBuffer,
						(rowOffset - 1)*this._columnSize + i);
				}

				if (dataFromBufferAsByteArray.Length != 0)
				{
					GCHandle handle = GCHandle.Alloc(dataFromBufferAsByteArray, GCHandleType.Pinned);
					try
					{
						OdbcAPI.TIMESTAMP_STRUCT time =
							(OdbcAPI.TIMESTAMP_STRUCT) Marshal.PtrToStructure(handle.AddrOfPinnedObject(),
								typeof (OdbcAPI.TIMESTAMP_STRUCT));
						int daysToAdd = 0;
						int hours = time.hour;
						// Hours past 23 roll into days: hour 25 becomes 1 added day plus hour 1.
						if (time.hour > 23)
						{
							daysToAdd += (ushort) (time.hour/24);
							hours = (ushort) (time.hour%24);
						}
						DateTime finalValue = new DateTime(time.year, time.month, time.day, hours, time.minute,
							time.second, 0);
						finalValue = finalValue.AddDays(daysToAdd);

						// The fraction is in nanoseconds and a tick is 100 ns, so 1,500,000 ns
						// adds 15,000 ticks, which is 1.5 ms; integer division drops digits below
						// one tick.
						long nsSinceRangeStart = time.fraction/100U; //convert ns to ticks;
						finalValue = finalValue.AddTicks(nsSinceRangeStart);

						return finalValue;
					}
					finally
					{
						handle.Free();
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Reads the row's slot as DATE_STRUCT, using _columnSize as the stride and copy length.
		/// </summary>
		public OdbcDate? GetBufferDataAsOdbcDate(ushort rowOffset)
		{
			if (CanPullData(typeof (OdbcDate), this._columnSize) && !IsDBNull(rowOffset))
			{
				var dataFromBufferAsByteArray = new byte[this._columnSize];
				for (int i = 0; i < this._columnSize; i++)
				{
					dataFromBufferAsByteArray[i] = Marshal.ReadByte(this._dataBuffer,
						(rowOffset - 1)*this._columnSize + i);
				}

				if (dataFromBufferAsByteArray.Length != 0)
				{
					GCHandle handle = GCHandle.Alloc(dataFromBufferAsByteArray, GCHandleType.Pinned);
					try
					{
						var date = (OdbcAPI.DATE_STRUCT) Marshal.PtrToStructure(handle.AddrOfPinnedObject(),
							typeof (OdbcAPI.DATE_STRUCT));
						return new OdbcDate(date.year, date.month, date.day);
					}
					finally
					{
						handle.Free();
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Same approach as the date reader, using TIME_STRUCT and keeping only hour, minute and
		/// second.
		/// </summary>
		public OdbcTime? GetBufferDataAsOdbcTime(ushort rowOffset)
		{
			if (CanPullData(typeof (OdbcTime), this._columnSize) && !IsDBNull(rowOffset))
			{
				var dataFromBufferAsByteArray = new byte[this._columnSize];
				for (int i = 0; i < this._columnSize; i++)
				{
					dataFromBufferAsByteArray[i] = Marshal.ReadByte(this._dataBuffer,
						(rowOffset - 1)*this._columnSize + i);
				}

				if (dataFromBufferAsByteArray.Length != 0)
				{
					GCHandle handle = GCHandle.Alloc(dataFromBufferAsByteArray, GCHandleType.Pinned);
					try
					{
						var time = (OdbcAPI.TIME_STRUCT) Marshal.PtrToStructure(handle.AddrOfPinnedObject(),
							typeof (OdbcAPI.TIME_STRUCT));
						return new OdbcTime(time.hour, time.minute, time.second);
					}
					finally
					{
						handle.Free();
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Parses the bound value as text. The row's bytes, capped at _columnSize, are decoded as
		/// UTF-16 for wide columns and with Encoding.Default otherwise; unbound columns return
		/// null.
		/// </summary>
		public decimal? GetBufferDataAsDecimal(ushort rowOffset)
		{
			int bufferLength = this.DataBufferLength(rowOffset);
			if (this._columnSize < bufferLength)
			{
				bufferLength = this._columnSize;
			}
			if (CanPullData(typeof (decimal), bufferLength) && this._canBind && !IsDBNull(rowOffset))
			{
				var byteArray = new byte[bufferLength];
				for (int i = 0; i < bufferLength; i++)
				{
					byteArray[i] = Marshal.ReadByte(this._dataBuffer, (rowOffset - 1)*this._columnSize + i);
				}
				string dataFromBufferAsString = this._unicodeEnabled
					? Encoding.Unicode.GetString(byteArray)
					: Encoding.Default.GetString(byteArray);
				decimal decimalValue;
				NumberFormatInfo decimalSeparatorFormatInfo =
					(NumberFormatInfo) CultureInfo.CurrentCulture.NumberFormat.Clone();

				// Tries NumberStyles.Any with '.' as the currency decimal separator and then ','.
				// Both attempts use a copy of the current culture's format, so the culture itself
				// is unchanged.
				decimalSeparatorFormatInfo.CurrencyDecimalSeparator = ".";
				if (decimal.TryParse(dataFromBufferAsString, NumberStyles.Any, decimalSeparatorFormatInfo,
					out decimalValue))
				{
					return decimalValue;
				}

				decimalSeparatorFormatInfo.CurrencyDecimalSeparator = ",";
				if (decimal.TryParse(dataFromBufferAsString, NumberStyles.Any, decimalSeparatorFormatInfo,
					out decimalValue))
				{
					return decimalValue;
				}

				// The last attempt uses current-culture defaults; a parse failure yields null
				// instead of an exception.
				try
				{
					decimalValue = decimal.Parse(dataFromBufferAsString);
				}
				catch
				{
					return null;
				}
				return decimalValue;
			}
			return null;
		}

		/// <summary>
		/// Returns the column as text. Bound columns decode the row's slot, and unbound columns
		/// stream and decode chunks. SQL NULL, a type mismatch or failed positioning return null.
		/// </summary>
		public string GetBufferDataAsString(ushort rowOffset)
		{
			int bufferLength = this.DataBufferLength(rowOffset);

			if (Debug.EnabledLogging)
			{
				Debug.WriteLine($"Enter GetBufferDataAsString( {rowOffset} ) .");

				Debug.WriteLine($"ColumnIndex  {this.ColumnIndex}  ");
				Debug.WriteLine($"ColumnName  {this.ColumnName ?? "null"}  ");
				Debug.WriteLine($"_autoincrement  {this._autoincrement.ToString()}  ");
				Debug.WriteLine($"_schemaName  {this._schemaName ?? "null"}  ");
				Debug.WriteLine($"_baseTableName  {this._baseTableName ?? "null"}  ");
				Debug.WriteLine($"_catalogName  {this._catalogName ?? "null"}  ");
				Debug.WriteLine($"_scale  {this._scale}  ");
				Debug.WriteLine($"_precision  {this._precision}  ");
				Debug.WriteLine($"bufferLength  {bufferLength} ");
				Debug.WriteLine($"_conn.IsComposite  {this._conn.IsCIS.ToString()} ");
				Debug.WriteLine($"_conn.DriverInformation.DriverName  {this._conn.DriverInformation.DriverName ?? "null"} ");
				Debug.WriteLine($"NativeDataType.FullName  {this.NativeDataType.FullName ?? "null"} ");
				Debug.WriteLine($"CDataType  {this.CDataType.ToString()} ");
				Debug.WriteLine($"_sqlDataType  {this._sqlDataType.ToString()} ");
			}
			// The indicator can report more bytes than the slot holds when a value is truncated,
			// so the read is capped at the stride, for example 204 bytes.
			if (this._columnSize < bufferLength)
			{
				bufferLength = this._columnSize;
			}

			if (CanPullData(typeof (string), bufferLength) && this._canBind && !IsDBNull(rowOffset))
			{
				var byteArray = new byte[bufferLength];
				for (int i = 0; i < bufferLength; i++)
				{
					byteArray[i] = Marshal.ReadByte(this._dataBuffer, (rowOffset - 1)*this._columnSize + i);
				}
				// When the connection flag tested here is set, every 0xFF byte is removed before
				// decoding.
				if (this._conn.IsAS400)
				{
					byteArray = byteArray.Where(w => w != 0xFF).ToArray();
				}

				string dataString = this._unicodeEnabled
					? Encoding.Unicode.GetString(byteArray)
					: Encoding.Default.GetString(byteArray);
				// Text ends at the first NUL, which drops the terminator and anything after it in
				// the slot.
				if (dataString.IndexOf('\0') >= 0)
				{
					dataString = dataString.Substring(0, dataString.IndexOf('\0'));
				}
				return dataString;
			}

			// For unbound string columns, positioning and the NULL check match the byte path, but
			// each chunk is decoded to text on its own and appended.
			if (CanPullData(typeof (string), bufferLength) && !this._canBind && !IsDBNull(rowOffset))
			{
				if (this._rowSize > 1)
				{
					OdbcAPI.RETURNCODE retcode = OdbcAPI.SQLSetPos(this._statementHandle, rowOffset, 0, 0);
					try
					{
						OdbcDiagnostic.PrintDiagnosticInformation(this._statementHandle, retcode);
					}
					catch (NativeOdbcException ex)
					{
						Debug.WriteLine("Error setting cursor position.");
						Debug.WriteLine(ex.Message);
						return null;
					}
				}
				OdbcAPI.RETURNCODE result = OdbcAPI.SQLGetData(this._statementHandle,
					this._columnIndex,
					this.CDataType,
					this._dataBuffer,
					blobChunkSize,
					this._dataBufferLength);
				OdbcDiagnostic.PrintDiagnosticInformation(this._statementHandle, result);

				if (this.BlobDataBufferLength == -1)
				{
					return null;
				}

				bool dataChunkIsEmpty = false;
				var dataStringBuilder = new StringBuilder();
				while (result.Equals(OdbcAPI.RETURNCODE.SUCCESS) || result.Equals(OdbcAPI.RETURNCODE.SUCCESS_WITH_INFO))
				{
					int byteArrayLength = blobChunkSize;
					if (BlobDataBufferLength != (int) OdbcAPI.SQL_NO_TOTAL &&
						BlobDataBufferLength < blobChunkSize)
					{
						byteArrayLength = BlobDataBufferLength;
					}
					if (Debug.EnabledLogging)
					{
						Debug.WriteLine($"BlobDataBufferLength  {BlobDataBufferLength}  ");
						Debug.WriteLine($"blobChunkSize  {blobChunkSize}  ");
						Debug.WriteLine($"copySize  {byteArrayLength}  ");
					}

					var byteArray = new byte[byteArrayLength];
					Marshal.Copy(this._dataBuffer, byteArray, 0, byteArrayLength);

					// The next chunk is requested before the current bytes are decoded, so the
					// break test below sees the length reported for that next call.
					result = OdbcAPI.SQLGetData(this._statementHandle,
						this._columnIndex,
						this.CDataType,
						this._dataBuffer,
						blobChunkSize,
						this._dataBufferLength);

					if (this._conn.IsAS400)
					{
						byteArray = byteArray.Where(w => w != 0xFF).ToArray();
					}

					string dataChunk = this._unicodeEnabled
						? Encoding.Unicode.GetString(byteArray)
						: Encoding.Default.GetString(byteArray);
					if (dataChunk.IndexOf('\0') >= 0)
					{
						dataChunk = dataChunk.Substring(0, dataChunk.IndexOf('\0'));
					}

					// For one connection flag an empty decoded chunk ends the loop, and for the
					// two flags tested below a reported length of 0 does too; otherwise the loop
					// runs until SQLGetData stops returning success.
					dataChunkIsEmpty = string.IsNullOrEmpty(dataChunk);
					if (dataChunkIsEmpty)
						Debug.WriteLine($"dataChunk  empty");
					else
						Debug.WriteLine($"dataChunk  {dataChunk ?? "null"}  ");

					dataStringBuilder.Append(dataChunk);

					if ((_conn.IsCIS && dataChunkIsEmpty) || ((_conn.IsNetezza || _conn.IsCIS) && this.BlobDataBufferLength == 0))
						// Netezza ODBC drivers do not have SQL_NO_TOTAL defined.
						break;
				}
				return dataStringBuilder.ToString();
			}
			return null;
		}

		/// <summary>
		/// A row is NULL when its indicator holds SQL_NULL_DATA; unbound columns read 0 here, so
		/// this check never reports them NULL.
		/// </summary>
		public bool IsDBNull(ushort rowOffset)
		{

			return this.DataBufferLength(rowOffset) == (int) OdbcAPI.SQL_NULL_DATA;
		}

		/// <summary>
		/// Guard shared by the typed readers. It requires an allocated buffer and a requested type
		/// equal to NativeDataType, and for bound columns a non-negative length, so a negative
		/// indicator such as SQL_NULL_DATA stops the read.
		/// </summary>
		private bool CanPullData(Type type, int bufferLength)
		{
			if (this._dataBuffer == IntPtr.Zero
				||
				!(this.NativeDataType.Equals(type))
				||
				(this._canBind && bufferLength < 0))
			{
				return false;
			}
			return true;
		}
	}
}
