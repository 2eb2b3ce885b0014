using System;
using System.Data.Odbc;
using System.Text;

namespace Quest.Toad.NativeOdbc
{
	/// <summary>
	/// A class to return information about a native ODBC driver.
	/// </summary>
	public sealed class OdbcDriverInformation
	{
		/// <summary>
		/// Create a new instance
		/// </summary>
		/// <param name="connectionHandle">The connection handle for a driver</param>
		public OdbcDriverInformation(OdbcHandle connectionHandle)
		{
			// No driver query happens here. Each property calls the driver the first time it is
			// read and caches the result for the life of this instance.
			_connectionHandle = connectionHandle;
		}

		/// <summary>
		/// The maximum number of environments that can be active at any one time for this driver.
		/// </summary>
		public UInt16 ActiveEnvironments
		{
			get
			{
				// Locking on this serialises the first fetch, so concurrent readers issue one
				// driver call per property. Code elsewhere that locks the same instance will
				// contend with every property read.
				lock (this)
				{
					// null means "not yet fetched". Once a value is stored it is never refreshed,
					// so a cached value stays as it was even if the connection's state changes
					// later.
					if (activeEnvironments == null)
					{
						activeEnvironments = OdbcDriverManager.GetUInt16Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_ACTIVE_ENVIRONMENTS);
					}

					// The cast only unwraps the nullable. The field is non-null here because it
					// was filled just above.
					return (UInt16)activeEnvironments;
				}
			}
		}

		/// <summary>
		/// The asynchronous mode of the driver for this connection.
		/// </summary>
		public OdbcAPI.ASYNC_MODE AsyncMode
		{
			get
			{
				lock (this)
				{
					if (asyncMode == null)
					{
						asyncMode = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_ASYNC_MODE);
					}

					// The field is uint? while the enum is cast through uint. The explicit unwrap
					// to uint comes first, because a nullable cannot be converted straight to an
					// enum.
					return (OdbcAPI.ASYNC_MODE)(uint)asyncMode;
				}
			}
		}

		/// <summary>
		/// Reports whether the driver supports return of row count or row counts in a batch process.
		/// </summary>
		public OdbcAPI.BATCH_ROW_COUNT BatchRowCount
		{
			get
			{
				lock (this)
				{
					if (batchRowCount == null)
					{
						batchRowCount = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_BATCH_ROW_COUNT);
					}

					return (OdbcAPI.BATCH_ROW_COUNT)(UInt32)batchRowCount;
				}
			}
		}

		/// <summary>
		/// Reports the drivers support for batch processing.
		/// </summary>
		public OdbcAPI.BATCH_SUPPORT BatchSupport
		{
			get
			{
				lock (this)
				{
					if (batchSupport == null)
					{
						batchSupport = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_BATCH_SUPPORT);
					}

					return (OdbcAPI.BATCH_SUPPORT)(UInt32)batchSupport;
				}
			}
		}
		
		/// <summary>
		/// The name of the data source.
		/// </summary>
		public string DataSourceName
		{
			get
			{
				lock (this)
				{
					if (dataSourceName == null)
					{
						// String properties use null as the "not fetched" marker. If GetStringData
						// returns null, the driver is queried again on every read.
						dataSourceName = OdbcDriverManager.GetStringData(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_DATA_SOURCE_NAME);
					}

					return dataSourceName;
				}
			}
		}
		
		/// <summary>
		/// Name of the driver.
		/// </summary>
		public string DriverName
		{
			get
			{
				lock (this)
				{
					if (driverName == null)
					{
						driverName = OdbcDriverManager.GetStringData(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_DRIVER_NAME);
					}

					return driverName;
				}
			}
		}
		
		/// <summary>
		/// The version of ODBC that this driver supports.
		/// </summary>
		public string DriverSupportedODBCVersion
		{
			get
			{
				lock (this)
				{
					if (driverSupportedODBCVersion == null)
					{
						driverSupportedODBCVersion = OdbcDriverManager.GetStringData(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_DRIVER_ODBC_VER);
					}

					return driverSupportedODBCVersion;
				}
			}
		}

		/// <summary>
		/// Version of driver.
		/// </summary>
		public string DriverVersion
		{
			get
			{
				lock (this)
				{
					if (driverVersion == null)
					{
						driverVersion = OdbcDriverManager.GetStringData(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_DRIVER_VER);
					}

					return driverVersion;
				}
			}
		}
		
		/// <summary>
		/// Attributes of dynamic cursors.
		/// </summary>
		public OdbcAPI.DYNAMIC_CURSOR_ATTRIBUTES CursorAttributes
		{
			get
			{
				lock (this)
				{
					if (cursorAttributes == null)
					{
						cursorAttributes = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_DYNAMIC_CURSOR_ATTRIBUTES1);
					}

					return (OdbcAPI.DYNAMIC_CURSOR_ATTRIBUTES)(UInt32)cursorAttributes;
				}
			}
		}

		/// <summary>
		/// Attributes of dynamic cursors.
		/// </summary>
		public OdbcAPI.DYNAMIC_CURSOR_ATTRIBUTES2 CursorAttributes2
		{
			get
			{
				lock (this)
				{
					if (cursorAttributes2 == null)
					{
						cursorAttributes2 = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_DYNAMIC_CURSOR_ATTRIBUTES2);
					}

					return (OdbcAPI.DYNAMIC_CURSOR_ATTRIBUTES2)(UInt32)cursorAttributes2;
				}
			}
		}
		
		/// <summary>
		/// Attributes of forward only cursors.
		/// </summary>
		public OdbcAPI.DYNAMIC_CURSOR_ATTRIBUTES ForwardOnlyCursorAttributes
		{
			get
			{
				lock (this)
				{
					if (forwardOnlyCursorAttributes == null)
					{
						forwardOnlyCursorAttributes = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_FORWARD_ONLY_CURSOR_ATTRIBUTES1);
					}

					return (OdbcAPI.DYNAMIC_CURSOR_ATTRIBUTES)(UInt32)forwardOnlyCursorAttributes;
				}
			}
		}
		
		/// <summary>
		/// Attributes of forward only cursors.
		/// </summary>
		public OdbcAPI.DYNAMIC_CURSOR_ATTRIBUTES2 ForwardOnlyCursorAttributes2
		{
			get
			{
				lock (this)
				{
					if (forwardOnlyCursorAttributes2 == null)
					{
						forwardOnlyCursorAttributes2 = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_FORWARD_ONLY_CURSOR_ATTRIBUTES2);
					}

					return (OdbcAPI.DYNAMIC_CURSOR_ATTRIBUTES2)(UInt32)forwardOnlyCursorAttributes2;
				}
			}
		}

		/// <summary>
		/// How file based DSNs are used by the driver.
		/// </summary>
		public OdbcAPI.FILE_USAGE FileUsage
		{
			get
			{
				lock (this)
				{
					if (fileUsage == null)
					{
						// The value is read as UInt16 but stored in a uint? field. The cast back
						// to UInt16 on return cannot lose data because the stored value came from
						// a 16-bit read.
						fileUsage = OdbcDriverManager.GetUInt16Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_FILE_USAGE);
					}

					return (OdbcAPI.FILE_USAGE)(UInt16)fileUsage;
				}
			}
		}

		/// <summary>
		/// Extensions supported by SQLGetData.
		/// </summary>
		public OdbcAPI.GETDATA_EXTENSIONS GetDataExtensions
		{
			get
			{
				lock (this)
				{
					if (getDataExtensions == null)
					{
						getDataExtensions = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_GETDATA_EXTENSIONS);
					}

					return (OdbcAPI.GETDATA_EXTENSIONS)(UInt32)getDataExtensions;
				}
			}
		}

		/// <summary>
		/// Supported schema views in the information schema.
		/// </summary>
		public OdbcAPI.INFO_SCHEMA_VIEWS InfoSchemaViews
		{
			get
			{
				lock (this)
				{
					if (infoSchemaViews == null)
					{
						infoSchemaViews = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_INFO_SCHEMA_VIEWS);
					}

					return (OdbcAPI.INFO_SCHEMA_VIEWS)(UInt32)infoSchemaViews;
				}
			}
		}
		
		/// <summary>
		/// Attributes of keyset cursors.
		/// </summary>
		public OdbcAPI.DYNAMIC_CURSOR_ATTRIBUTES KeysetCursorAttributes
		{
			get
			{
				lock (this)
				{
					if (keysetCursorAttributes == null)
					{
						keysetCursorAttributes = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_KEYSET_CURSOR_ATTRIBUTES1);
					}

					return (OdbcAPI.DYNAMIC_CURSOR_ATTRIBUTES)(UInt32)keysetCursorAttributes;
				}
			}
		}

		/// <summary>
		/// Attributes of keyset cursors.
		/// </summary>
		public OdbcAPI.DYNAMIC_CURSOR_ATTRIBUTES2 KeysetCursorAttributes2
		{
			get
			{
				lock (this)
				{
					if (keysetCursorAttributes2 == null)
					{
						keysetCursorAttributes2 = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_KEYSET_CURSOR_ATTRIBUTES2);
					}

					return (OdbcAPI.DYNAMIC_CURSOR_ATTRIBUTES2)(UInt32)keysetCursorAttributes2;
				}
			}
		}

		/// <summary>
		/// The maximum number of functions that can be concurrently executed.
		/// </summary>
		public UInt32 MaxAsyncConcurrentStatements
		{
			get
			{
				lock (this)
				{
					if (maxAsyncConcurrentStatements == null)
					{
						maxAsyncConcurrentStatements = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_MAX_ASYNC_CONCURRENT_STATEMENTS);
					}

					return (UInt32)maxAsyncConcurrentStatements;
				}
			}
		}

		/// <summary>
		/// The maximum number of active statements that the data source can support for each connection.
		/// </summary>
		public UInt16 MaxConcurrentActivities
		{
			get
			{
				lock (this)
				{
					if (maxConcurrentAcivities == null)
					{
						// The field name keeps its spelling. It caches SQL_ACTIVE_STATEMENTS even
						// though the property is named MaxConcurrentActivities.
						maxConcurrentAcivities = OdbcDriverManager.GetUInt16Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_ACTIVE_STATEMENTS);
					}

					return (UInt16)maxConcurrentAcivities;
				}
			}
		}

		/// <summary>
		/// The maximum number of active connections that the driver can support for an environment.
		/// </summary>
		public UInt16 MaxDriverConnections
		{
			get
			{
				lock (this)
				{
					if (maxDriverConnections == null)
					{
						maxDriverConnections = OdbcDriverManager.GetUInt16Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_MAX_DRIVER_CONNECTIONS);
					}

					return (UInt16)maxDriverConnections;
				}
			}
		}

		/// <summary>
		/// Level of conformance to the ODBC interface specification that the driver meets.
		/// </summary>
		public OdbcAPI.INTERFACE_CONFORMANCE InterfaceConformance
		{
			get
			{
				lock (this)
				{
					if (interfaceConformance == null)
					{
						interfaceConformance = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_ODBC_INTERFACE_CONFORMANCE);
					}

					return (OdbcAPI.INTERFACE_CONFORMANCE)(UInt32)interfaceConformance;
				}
			}
		}

		/// <summary>
		/// Version of ODBC that the driver supports.
		/// </summary>
		public string ODBCVersion
		{
			get
			{
				lock (this)
				{
					if (odbcVersion == null)
					{
						odbcVersion = OdbcDriverManager.GetStringData(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_ODBC_VER);
					}

					return odbcVersion;
				}
			}
		}
		
		/// <summary>
		/// Whether row counts are available for an execution with a parameter array.
		/// </summary>
		public OdbcAPI.PARAM_ARRAY_ROW_COUNTS ParameterArrayRowCount
		{
			get
			{
				lock (this)
				{
					if (parameterArrayRowCount == null)
					{
						// A 32-bit read fills a uint? field, and the enum is cast through UInt32
						// to match.
						parameterArrayRowCount = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_PARAM_ARRAY_ROW_COUNTS);
					}

					return (OdbcAPI.PARAM_ARRAY_ROW_COUNTS)(UInt32)parameterArrayRowCount;
				}
			}
		}

		/// <summary>
		/// How the driver supports a column-wise or row-wise binding for parameter arrays.
		/// </summary>
		public OdbcAPI.PARAM_ARRAY_SELECTS ParameterArraySelect
		{
			get
			{
				lock (this)
				{
					if (parameterArraySelect == null)
					{
						parameterArraySelect = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_PARAM_ARRAY_SELECTS);
					}

					return (OdbcAPI.PARAM_ARRAY_SELECTS)(UInt32)parameterArraySelect;
				}
			}
		}
		
		/// <summary>
		/// Whether updates are supported.
		/// </summary>
		public string RowUpdates
		{
			get
			{
				lock (this)
				{
					if (rowUpdates == null)
					{
						rowUpdates = OdbcDriverManager.GetStringData(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_ROW_UPDATES);
					}

					return rowUpdates;
				}
			}
		}
		
		/// <summary>
		/// The escape character if wildcards can be used that reslt from calls to methods such as SQLTables, SQLColumns and SQLStatistics
		/// </summary>
		public string SearchPatternEscape
		{
			get
			{
				lock (this)
				{
					if (searchPatternEscape == null)
					{
						searchPatternEscape = OdbcDriverManager.GetStringData(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_SEARCH_PATTERN_ESCAPE);
					}

					return searchPatternEscape;
				}
			}
		}
		
		/// <summary>
		/// The server name for the driver.
		/// </summary>
		public string ServerName
		{
			get
			{
				lock (this)
				{
					if (serverName == null)
					{
						serverName = OdbcDriverManager.GetStringData(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_SERVER_NAME);
					}

					return serverName;
				}
			}
		}
				
		/// <summary>
		/// Attributes of static cursors.
		/// </summary>
		public OdbcAPI.DYNAMIC_CURSOR_ATTRIBUTES StaticCursorAttributes
		{
			get
			{
				lock (this)
				{
					if (staticCursorAttributes == null)
					{
						staticCursorAttributes = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_STATIC_CURSOR_ATTRIBUTES1);
					}

					return (OdbcAPI.DYNAMIC_CURSOR_ATTRIBUTES)(UInt32)staticCursorAttributes;
				}
			}
		}

		/// <summary>
		/// Attributes of static cursors.
		/// </summary>
		public OdbcAPI.DYNAMIC_CURSOR_ATTRIBUTES2 StaticCursorAttributes2
		{
			get
			{
				lock (this)
				{
					if (staticCursorAttributes2 == null)
					{
						staticCursorAttributes2 = OdbcDriverManager.GetUInt32Data(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_STATIC_CURSOR_ATTRIBUTES2);
					}

					return (OdbcAPI.DYNAMIC_CURSOR_ATTRIBUTES2)(UInt32)staticCursorAttributes2;
				}
			}
		}
		
		/// <summary>
		/// Returns a string containing the value of every property.
		/// </summary>
		public override string ToString()
		{
			// Every property getter runs here, so on a fresh instance this method makes one driver
			// call per property. Any exception thrown by a getter escapes from ToString.
			StringBuilder builder = new StringBuilder();
						
			builder.Append("Active environments: ");
			builder.AppendLine(ActiveEnvironments.ToString());

			builder.Append("Async Mode: ");
			builder.AppendLine(AsyncMode.ToString());

			builder.Append("Batch row count: ");
			builder.AppendLine(BatchRowCount.ToString());

			builder.Append("Batch support: ");
			builder.AppendLine(BatchSupport.ToString());

			builder.Append("Cursor attributes: ");
			builder.AppendLine(CursorAttributes.ToString());

			builder.Append("Cursor attributes 2: ");
			builder.AppendLine(CursorAttributes2.ToString());

			builder.Append("Data source name: ");
			builder.AppendLine(DataSourceName);

			builder.Append("Driver name: ");
			builder.AppendLine(DriverName);

			builder.Append("Driver supported ODBC version: ");
			builder.AppendLine(DriverSupportedODBCVersion);

			builder.Append("Driver version: ");
			builder.AppendLine(DriverVersion);

			builder.Append("File usage: ");
			builder.AppendLine(FileUsage.ToString());

			builder.Append("Forward only cursor attributes: ");
			builder.AppendLine(ForwardOnlyCursorAttributes.ToString());

			builder.Append("Forward only cursor attributes 2: ");
			builder.AppendLine(ForwardOnlyCursorAttributes2.ToString());
			
			// The label says "Data Extentions" but prints GetDataExtensions. Anything parsing this
			// text must match the label exactly as written.
			builder.Append("Data Extentions: ");
			builder.AppendLine(GetDataExtensions.ToString());

			builder.Append("Info Schema Views: ");
			builder.AppendLine(InfoSchemaViews.ToString());

			builder.Append("Interface Conformance: ");
			builder.AppendLine(InterfaceConformance.ToString());

			builder.Append("Keyset cursor attributes: ");
			builder.AppendLine(KeysetCursorAttributes.ToString());

			builder.Append("Keyset cursor attributes 2: ");
			builder.AppendLine(KeysetCursorAttributes2.ToString());

			builder.Append("Max Async concurrent statements: ");
			builder.AppendLine(MaxAsyncConcurrentStatements.ToString());

			builder.Append("Max concurrent activities: ");
			builder.AppendLine(MaxConcurrentActivities.ToString());

			builder.Append("Max driver connections: ");
			builder.AppendLine(MaxDriverConnections.ToString());

			builder.Append("ODBC version: ");
			builder.AppendLine(ODBCVersion);

			builder.Append("Parameter array row count: ");
			builder.AppendLine(ParameterArrayRowCount.ToString());

			builder.Append("Parameter array select: ");
			builder.AppendLine(ParameterArraySelect.ToString());

			builder.Append("Row updates: ");
			builder.AppendLine(RowUpdates);

			builder.Append("Search pattern escape: ");
			builder.AppendLine(SearchPatternEscape);

			builder.Append("Server name: ");
			builder.AppendLine(ServerName);

			builder.Append("Static cursor attributes: ");
			builder.AppendLine(StaticCursorAttributes.ToString());

			builder.Append("Static cursor attributes 2: ");
			builder.AppendLine(StaticCursorAttributes2.ToString());
			
			return builder.ToString();

		}


		/// <summary>
		/// A null field means the value has not been fetched yet. Each field's width matches the
		/// Get*Data call that fills it, except fileUsage.
		/// </summary>
		private ushort? activeEnvironments;
		private uint? asyncMode;
		private uint? batchRowCount;
		private uint? batchSupport;
		private string dataSourceName;
		private string driverName;
		private string driverSupportedODBCVersion;
		private string driverVersion;
		private uint? cursorAttributes;
		private uint? cursorAttributes2;
		private uint? forwardOnlyCursorAttributes;
		private uint? forwardOnlyCursorAttributes2;
		private uint? fileUsage;
		private uint? getDataExtensions;
		private uint? infoSchemaViews;
		private uint? keysetCursorAttributes;
		private uint? keysetCursorAttributes2;
		private uint? maxAsyncConcurrentStatements;
		private ushort? maxConcurrentAcivities;
		private ushort? maxDriverConnections;
		private uint? interfaceConformance;
		private string odbcVersion;
		private uint? parameterArrayRowCount;
		private uint? parameterArraySelect;
		private string rowUpdates;
		private string searchPatternEscape;
		private string serverName;
		private uint? staticCursorAttributes;
		private uint? staticCursorAttributes2;


		/// <summary>
		/// This is the only handle the getters use. The instance is valid only while this
		/// connection handle is allocated.
		/// </summary>
		private readonly OdbcHandle _connectionHandle;
	}
}
