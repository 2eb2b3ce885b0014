/*
 * Describes one ODBC statement parameter and binds it to a statement handle. BindParameter copies
 * the boxed value into unmanaged memory laid out by DbType, picks matching C and SQL types, and
 * calls SQLBindParameter; Decimal values also get precision and scale written into the application
 * parameter descriptor. The driver reads the buffers when the statement runs, so they stay
 * allocated after binding until UnBindParameter frees them. OdbcParameterCollection calls both for
 * each parameter in order.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Runtime.InteropServices;
using Quest.Toad.NativeOdbc.OdbcTypes;

namespace Quest.Toad.NativeOdbc
{
	public sealed class OdbcParameter : DbParameter
	{
		private DbType _dbType;		
		private ParameterDirection _direction;		
		private bool _isNullable;		
		private string _parameterName;		
		private int _size;		
		private string _sourceColumn;		
		private bool sourceColumnNullMapping;		
		private DataRowVersion _sourceVersion;		
		private object _value;
		private OdbcAPI.OdbcType _odbcType;
		private int _precision;
		private int _scale;
		/// <summary>
		/// Unmanaged buffers for the value and its length or indicator; BindParameter allocates
		/// them and UnBindParameter frees and zeroes them.
		/// </summary>
		private IntPtr valuePtr;
		private IntPtr strLenPtr;

		/// <summary>
		/// Copied from the collection's IsVertica flag by Bind just before each BindParameter call.
		/// </summary>
		internal bool IsVertica { get; set; }
		
		
		/// <summary>
		/// DbType is not set here and keeps its default until the DbType property is assigned;
		/// BindParameter chooses buffers from DbType, not from the OdbcType stored here.
		/// </summary>
		public OdbcParameter(string  name, OdbcAPI.OdbcType type, int size, ParameterDirection direction, bool nullable, int precision, int scale, string column, DataRowVersion version, object value)
		{
			_parameterName = name;
			_odbcType = type;
			_size = size;
			_direction = direction;
			_isNullable = nullable;
			_precision = precision;
			_scale = scale;
			_sourceColumn = column;
			_sourceVersion = version;
			_value = value;
			IsVertica = false;
		}

		public OdbcParameter()
		{
			_sourceVersion = DataRowVersion.Default;	
		}

		/// <summary>
		/// A direction of 0, which the default constructor leaves because it matches no
		/// ParameterDirection member, falls through to SQL_PARAM_INPUT.
		/// </summary>
		private OdbcAPI.PARAMETER_TYPES  ConvertParameterType(ParameterDirection direction)
		{
			if (direction.Equals(ParameterDirection.Input))
			{
				return OdbcAPI.PARAMETER_TYPES.SQL_PARAM_INPUT;
			}

			if (direction.Equals(ParameterDirection.ReturnValue))
			{
				return OdbcAPI.PARAMETER_TYPES.SQL_RETURN_VALUE ;
			}

			if (direction.Equals(ParameterDirection.Output))
			{
				return OdbcAPI.PARAMETER_TYPES.SQL_PARAM_OUTPUT;
			}

			if (direction.Equals(ParameterDirection.InputOutput))
			{
				return OdbcAPI.PARAMETER_TYPES.SQL_PARAM_INPUT_OUTPUT;
			}

			return OdbcAPI.PARAMETER_TYPES.SQL_PARAM_INPUT;
		}
				
		/// <summary>
		/// Each call allocates a new strLenPtr buffer, so every call should be paired with
		/// UnBindParameter once the statement has run.
		/// </summary>
		internal void BindParameter(OdbcHandle stmtHandle, OdbcParameter param, short paramNumber)
		{
			int parameterMaxsize = 0;
			short decimalDigits = 0;
			int bufferLength = 0;
			OdbcAPI.SQL_C_DATA_TYPES dataTypeC = OdbcAPI.SQL_C_DATA_TYPES.SQL_TYPE_NULL;
			OdbcAPI.SQL_DATA_TYPES dataTypeSQL = OdbcAPI.SQL_DATA_TYPES.SQL_UNKNOWN_TYPE;

			OdbcAPI.PARAMETER_TYPES DataDirection = ConvertParameterType(Direction);
			// Ends up as the length or indicator value: SQL_NTS for strings, 0 for fixed-size
			// numbers, the structure size for decimals, SQL_NULL_DATA for null.
			int InputOutputType = -3; //SQL_NTS, null-terminated string


			// The indicator is pointer-sized in ODBC, so its width depends on the process; the
			// write before SQLBindParameter repeats the same test.
			if (Environment.Is64BitProcess)
			{
				//Let's just allocate the more we need for future increments (allocate 8 instead of 4) 
				strLenPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Int64)));
			}
			else
			{
				strLenPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(int)));
			}

			// Null and DBNull.Value both count as empty; the switch below still runs for empty
			// values so the C and SQL types are set.
			bool isEmpty = _value == null || _value == DBNull.Value;
            
			if (isEmpty)
			{
				parameterMaxsize = 0;
				valuePtr = IntPtr.Zero;

				//Indicate null data in the pointer because the pointer SHOULD BE NULL
				InputOutputType = OdbcAPI.LengthIndicator.SQL_NULL_DATA;
			}
            
			switch (_dbType)
			{
				case DbType.Int32:
					if (!isEmpty)
					{
						valuePtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Int32)));
						InputOutputType = 0;
						// The buffer is allocated for every direction but filled only for input;
						// the Int64, Int16, Byte, Boolean, Double and Single branches repeat this
						// pattern.
						if (DataDirection.Equals(OdbcAPI.PARAMETER_TYPES.SQL_PARAM_INPUT))
						{
							// Convert.ToInt32 accepts boxed numbers or numeric strings, so a value
							// of "42" writes 42, while a value beyond Int32 range throws
							// OverflowException before any driver call.
							Marshal.WriteInt32(valuePtr, Convert.ToInt32(_value));
						}
					}

					dataTypeC = OdbcAPI.SQL_C_DATA_TYPES.SQL_C_LONG;
					dataTypeSQL = OdbcAPI.SQL_DATA_TYPES.SQL_INTEGER;
					break;
				case DbType.Int64:
					if (!isEmpty)
					{
						valuePtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Int64)));
						InputOutputType = 0;
						if (DataDirection.Equals(OdbcAPI.PARAMETER_TYPES.SQL_PARAM_INPUT))
						{
							Marshal.WriteInt64(valuePtr, Convert.ToInt64(_value));
						}
					}
					dataTypeC = OdbcAPI.SQL_C_DATA_TYPES.SQL_C_SBIGINT;
					dataTypeSQL = OdbcAPI.SQL_DATA_TYPES.SQL_BIGINT;
					break;
				case DbType.Int16:
					if (!isEmpty)
					{
						valuePtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Int16)));
						InputOutputType = 0;
						if (DataDirection.Equals(OdbcAPI.PARAMETER_TYPES.SQL_PARAM_INPUT))
						{
							Marshal.WriteInt16(valuePtr, Convert.ToInt16(_value));
						}
					}
					dataTypeC = OdbcAPI.SQL_C_DATA_TYPES.SQL_C_SSHORT;
					dataTypeSQL = OdbcAPI.SQL_DATA_TYPES.SQL_SMALLINT;
					break;
					
				// Convert.ToByte and Convert.ToBoolean accept any convertible boxed value.
				case DbType.Byte:
					if (!isEmpty)
					{
						valuePtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Byte)));
						InputOutputType = 0;
						if (DataDirection.Equals(OdbcAPI.PARAMETER_TYPES.SQL_PARAM_INPUT))
						{
							Marshal.WriteByte(valuePtr, Convert.ToByte(_value));
						}
					}
					dataTypeC = OdbcAPI.SQL_C_DATA_TYPES.SQL_C_UTINYINT;
					dataTypeSQL = OdbcAPI.SQL_DATA_TYPES.SQL_TINYINT;
					break;
				case DbType.Boolean:
					if (!isEmpty)
					{
						valuePtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Byte)));
						InputOutputType = 0;
						if (DataDirection.Equals(OdbcAPI.PARAMETER_TYPES.SQL_PARAM_INPUT))
						{
							// Booleans go out as one byte, 1 for true and 0 for false, matching
							// SQL_C_BIT.
							Marshal.WriteByte(valuePtr, (Convert.ToBoolean(_value) == true)? (Byte)1:(Byte)0);
						}
					}
					dataTypeC = OdbcAPI.SQL_C_DATA_TYPES.SQL_C_BIT;
					dataTypeSQL = OdbcAPI.SQL_DATA_TYPES.SQL_BIT;
					break;

				case DbType.Double:
					if (!isEmpty)
					{
						valuePtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Double)));
						InputOutputType = 0;
						if (DataDirection.Equals(OdbcAPI.PARAMETER_TYPES.SQL_PARAM_INPUT))
						{
							Marshal.StructureToPtr(Convert.ToDouble(_value), valuePtr, false);
						}
					}
					dataTypeC = OdbcAPI.SQL_C_DATA_TYPES.SQL_C_DOUBLE;
					dataTypeSQL = OdbcAPI.SQL_DATA_TYPES.SQL_DOUBLE;
					break;
				case DbType.Decimal:
					if (!isEmpty)
					{
						var numsize = Marshal.SizeOf(typeof(OdbcAPI.NUMERIC_STRUCT));
						valuePtr = Marshal.AllocHGlobal(numsize);
						// Unlike the other numeric branches, the indicator holds the byte size of
						// NUMERIC_STRUCT.
						InputOutputType = numsize;
						if (DataDirection.Equals(OdbcAPI.PARAMETER_TYPES.SQL_PARAM_INPUT))
						{
							decimal dec = Convert.ToDecimal(_value); 
							var numString = OdbcUtils.SetNumericStruct(dec);
							// The precision and scale produced by SetNumericStruct become the
							// column size and decimal digits for SQLBindParameter and the
							// descriptor fields below.
							parameterMaxsize = numString.precision;
							decimalDigits = numString.scale;
							Marshal.StructureToPtr(numString, valuePtr, false);
						}
					}
					else
					{
						// An empty decimal still sends column size 1, with no buffer and the null
						// indicator.
						parameterMaxsize = 1;
					}
					dataTypeC = OdbcAPI.SQL_C_DATA_TYPES.SQL_C_NUMERIC;
					dataTypeSQL = OdbcAPI.SQL_DATA_TYPES.SQL_NUMERIC;
					break;
				case DbType.Single:
					if (!isEmpty)
					{
						valuePtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(float)));
						InputOutputType = 0;
						if (DataDirection.Equals(OdbcAPI.PARAMETER_TYPES.SQL_PARAM_INPUT))
						{
							Marshal.StructureToPtr(Convert.ToSingle(_value), valuePtr, false);
						}
					}
					dataTypeC = OdbcAPI.SQL_C_DATA_TYPES.SQL_C_FLOAT;
					dataTypeSQL = OdbcAPI.SQL_DATA_TYPES.SQL_REAL;
					break;
				case DbType.DateTime:
				   if (!isEmpty)
				    {
                        // The value is cast directly, so a boxed value that is not a DateTime
                        // throws InvalidCastException.
                        if (DataDirection.Equals(OdbcAPI.PARAMETER_TYPES.SQL_PARAM_INPUT))
                        {
                            valuePtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(OdbcAPI.TIMESTAMP_STRUCT)));
                            InputOutputType = 0;
                            var timestamp = OdbcUtils.SetTimestampStruct((DateTime)_value);
                            Marshal.StructureToPtr(timestamp, valuePtr, false);
                            parameterMaxsize = 19; 
                        }

                        if (DataDirection.Equals(OdbcAPI.PARAMETER_TYPES.SQL_PARAM_OUTPUT))
                        {
                            bufferLength = Size;
                        }
				    }
                    dataTypeC = OdbcAPI.SQL_C_DATA_TYPES.SQL_C_TYPE_TIMESTAMP;
                    dataTypeSQL = OdbcAPI.SQL_DATA_TYPES.SQL_TYPE_TIMESTAMP;
				    break;
				// OdbcDate and OdbcTime become ODBC escape literals sent as character data; month,
				// day, hour, minute and second are padded to two digits, so month 3 appears as 03,
				// while the year is written as is.
				case DbType.Object: //Special case for Odbc.OdbcTypes
					if (_value is OdbcDate)
					{
						OdbcDate date = (OdbcDate)_value;
						string tsvalue = String.Format("{{d '{0}-{1}-{2}'}}", date.Year, date.Month.ToString("00"),date.Day.ToString("00"));
						// StringToHGlobalAnsi writes a null-terminated ANSI copy, which fits the
						// SQL_NTS indicator this branch keeps.
						valuePtr = Marshal.StringToHGlobalAnsi(tsvalue);
						if (DataDirection.Equals(OdbcAPI.PARAMETER_TYPES.SQL_PARAM_INPUT))
						{
							parameterMaxsize = tsvalue.Length;
						}
						dataTypeSQL = OdbcAPI.SQL_DATA_TYPES.SQL_TYPE_DATE;
					}

					if (_value is OdbcTime)
					{
						OdbcTime time = (OdbcTime)_value;
						string tsvalue = String.Format("{{t '{0}:{1}:{2}'}}", time.Hour.ToString("00"), time.Minute.ToString("00"), time.Second.ToString("00"));
						valuePtr = Marshal.StringToHGlobalAnsi(tsvalue);
						if (DataDirection.Equals(OdbcAPI.PARAMETER_TYPES.SQL_PARAM_INPUT))
						{
							parameterMaxsize = tsvalue.Length;
						}
						dataTypeSQL = OdbcAPI.SQL_DATA_TYPES.SQL_TYPE_TIME;
					}
					if (DataDirection.Equals(OdbcAPI.PARAMETER_TYPES.SQL_PARAM_OUTPUT))
					{
						bufferLength = Size;
					}
					dataTypeC = OdbcAPI.SQL_C_DATA_TYPES.SQL_C_CHAR;
					break;
				default:
					if (!isEmpty)
					{
						// Every other DbType, String and AnsiString included, is sent as a
						// null-terminated ANSI string bound as SQL_CHAR, with its character count
						// as column size.
						var newvalue = String.Empty;
						if (_dbType.Equals(DbType.Date))
						{
							// Date and Time use fixed invariant formats, so the text the driver
							// receives does not depend on locale.
							newvalue = ((DateTime)_value).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
						}
						else if (_dbType.Equals(DbType.Time))
						{
							newvalue = ((DateTime)_value).ToString("HH:mm:ss", CultureInfo.InvariantCulture);
						}
						else
						{
							// ToString uses the current culture, unlike the Date and Time formats
							// above; a Currency value of 1.5 becomes "1,5" under a culture with a
							// comma separator.
							newvalue = _value.ToString();
						}

						

						valuePtr = Marshal.StringToHGlobalAnsi(newvalue);
						if (DataDirection.Equals(OdbcAPI.PARAMETER_TYPES.SQL_PARAM_INPUT))
						{
							parameterMaxsize = newvalue.Length;
						}
						if (DataDirection.Equals(OdbcAPI.PARAMETER_TYPES.SQL_PARAM_OUTPUT))
						{
							bufferLength = Size;
						}
					}
					else
					{
						// An empty value is bound with column size 1, a null buffer and the
						// SQL_NULL_DATA indicator.
						parameterMaxsize = 1;
					}
					dataTypeC = OdbcAPI.SQL_C_DATA_TYPES.SQL_C_CHAR;
					dataTypeSQL = OdbcAPI.SQL_DATA_TYPES.SQL_CHAR;
					break;
			}

			// Only parameters whose direction maps to SQL_PARAM_INPUT get their indicator written
			// and reach SQLBindParameter.
			if (DataDirection.Equals(OdbcAPI.PARAMETER_TYPES.SQL_PARAM_INPUT))
			{
				if (Environment.Is64BitProcess)
				{
					Marshal.WriteInt64(strLenPtr,InputOutputType);
				}
				else
				{
					Marshal.WriteInt32(strLenPtr, InputOutputType);
				}

				OdbcAPI.RETURNCODE ret = OdbcAPI.SQLBindParameter(stmtHandle,
					paramNumber,
					(short)DataDirection,
					(short)dataTypeC,
					(short)dataTypeSQL,
					parameterMaxsize, decimalDigits,
					valuePtr, bufferLength, strLenPtr);

				OdbcDiagnostic.PrintDiagnosticInformation(stmtHandle, ret);

				// For decimals the application parameter descriptor is adjusted directly: type
				// first, then precision and scale, then the data pointer.
				if (_dbType.Equals(DbType.Decimal))
				{
					IntPtr arapp = IntPtr.Zero;
					ret = OdbcAPI.SQLGetStmtAttr(stmtHandle, OdbcAPI.STATEMENT_ATTRIBUTES.SQL_ATTR_APP_PARAM_DESC, out arapp, 0, IntPtr.Zero);
					OdbcDiagnostic.PrintDiagnosticInformation(stmtHandle, ret);

					//SQL_C_NUMERIC
					ret = OdbcAPI.SQLSetDescField(arapp, paramNumber, OdbcAPI.SQL_COLUMN_ATTRIBUTES.SQL_DESC_TYPE,new IntPtr(2), 0);
					OdbcDiagnostic.PrintDiagnosticInformation(stmtHandle, ret);

					ret = OdbcAPI.SQLSetDescField(arapp, paramNumber, OdbcAPI.SQL_COLUMN_ATTRIBUTES.SQL_DESC_PRECISION,new IntPtr(parameterMaxsize), 0);
					OdbcDiagnostic.PrintDiagnosticInformation(stmtHandle, ret);
					ret = OdbcAPI.SQLSetDescField(arapp, paramNumber, OdbcAPI.SQL_COLUMN_ATTRIBUTES.SQL_DESC_SCALE,new IntPtr((int)decimalDigits), 0);
					OdbcDiagnostic.PrintDiagnosticInformation(stmtHandle, ret);

					// The data pointer goes last because ODBC unbinds it when type, precision or
					// scale change after it is set; setting it also has the driver check the
					// record's consistency.
					ret = OdbcAPI.SQLSetDescField(arapp, paramNumber, OdbcAPI.SQL_COLUMN_ATTRIBUTES.SQL_DESC_DATA_PTR, valuePtr, 0);
					OdbcDiagnostic.PrintDiagnosticInformation(stmtHandle, ret);
				}
			}
		}

		/// <summary>
		/// FreePtr zeroes each field, so a second call does nothing, and a parameter that was never
		/// bound leaves both fields at zero.
		/// </summary>
		internal void UnBindParameter()
		{
			FreePtr(ref valuePtr);
			FreePtr(ref strLenPtr);
		}

		private static void FreePtr(ref IntPtr ptr)
		{
			if (ptr != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(ptr);
				ptr = IntPtr.Zero;
			}
		}

		/// <summary>
		/// Resetting to String sends the value through the default character branch of
		/// BindParameter.
		/// </summary>
		override public void ResetDbType()
		{
			_dbType = DbType.String;
		}
		
		public OdbcAPI.OdbcType OdbcType
		{
			get
			{
				return _odbcType;
			}
			set
			{
				_odbcType = value;
			}
		}

		public int Precision
		{
			set
			{
				_precision = value;
			}
			get
			{
				return _precision;
			}
		}

		public int Scale
		{
			set
			{
				_scale = value;
			}
			get
			{
				return _scale;
			}
		}

		override public DbType DbType
		{
			get
			{
				return _dbType;
			}
			set
			{
				_dbType = value;
			}
		}

		override public ParameterDirection  Direction
		{
			get
			{
				return _direction; 
			}
			set
			{
				_direction = value;
			}
		}

		override public bool IsNullable
		{
			get
			{
				return _isNullable;
			}
			set
			{
				_isNullable = value;
			}
		}

		override public string ParameterName
		{
			get
			{
				return _parameterName;
			}
			set
			{
				_parameterName = value;
			}
		}

		/// <summary>
		/// BindParameter uses this as buffer length for output parameters in the DateTime, Object
		/// and default branches.
		/// </summary>
		override public int Size
		{
			get
			{
				return _size;
			}
			set
			{
				_size = value;
			}
		}

		override public string SourceColumn
		{
			get
			{
				return _sourceColumn;
			}
			set
			{
				_sourceColumn = value;
			}
		}

		override public bool SourceColumnNullMapping
		{
			get
			{
				return sourceColumnNullMapping;
			}
			set
			{
				sourceColumnNullMapping = value;
			}
		}

		override public DataRowVersion SourceVersion
		{
			get
			{
				return _sourceVersion;
			}
			set
			{
				_sourceVersion = value;
			}
		}

		override public object  Value
		{
			get
			{
				return _value;
			}
			set
			{
				_value = value;
			}
		}
		
	}
}
