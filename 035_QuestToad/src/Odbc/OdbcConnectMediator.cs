/*
 * Carries the settings for one ODBC connection profile. These cover whether it connects through a
 * named data source or a driver, the user details, and query and metadata behaviour such as block
 * cursor size, default column type and isolation level. The connection manager compares, copies
 * and serialises these through the CanConnectInternal, IsEqualInternal, CopyInternal,
 * GenerateXmlDocument and InitFromXmlDocument overrides. Driver-specific extras live in a
 * BaseOptions object built by CreateBaseOptions, which must run before ExtraOptions is used.
 * Copying and loading from XML both call it and then fill the new object.
 */
using System;
using System.Xml;
using Quest.Toad.Util;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Odbc.DriverOptions;
using System.Data.Odbc;
using System.Data;
using Quest.Toad.NativeOdbc;

namespace Quest.Toad.Odbc
{
	public class OdbcConnectMediator : ConnectMediator
	{
		private const string ODBC_VARCHAR = "VARCHAR";

		/// <summary>
		/// True means connect through DataSourceName and false through Driver; this choice drives
		/// the descriptions, CanConnectInternal and the Driver lookup.
		/// </summary>
		private bool _usesDSN = true;
		private string dataSourceName;
		private string _driverName;
		private bool sqlDatabase;
		private bool _stripComments;
		private bool _extraResultSetInfo = true;
		/// <summary>
		/// Stored as ushort, so it ranges from 0 to 65535, and ushort.Parse on load enforces that
		/// range.
		/// </summary>
		private ushort _defBlockCursorSize = 1000;
		/// <summary>
		/// Set from VarcharTypeName in the constructor, so a subclass overriding that property
		/// changes this default.
		/// </summary>
		private string _defColumnDataType;
		/// <summary>
		/// Reported instead of _defColumnDataType when the sub-provider type is "Impala"; the
		/// setter overwrites both fields together.
		/// </summary>
		private string defaultColumnTypeImpala = "STRING";
		private int _defColumnLength = 20;
		private bool _includeSystemTables;
		private uint _isolationLevel;
		private bool _isMultithreadingEnabled;
		/// <summary>
		/// Null until CreateBaseOptions runs; GetExtraConnectionParameters treats null as having no
		/// extras.
		/// </summary>
		private BaseOptions _extraOptions = null;

		public OdbcConnectMediator()
			: base()
		{
			_defColumnDataType = this.VarcharTypeName;

			WindowsAuthentication = false;
		}

		public BaseOptions ExtraOptions
		{
			get
			{
				return _extraOptions;
			}
		}

		/// <summary>
		/// Returns the driver-specific key=value; fragment, or an empty string before
		/// CreateBaseOptions has run.
		/// </summary>
		public string GetExtraConnectionParameters()
		{
			if ( _extraOptions != null )
				return _extraOptions.GetConnectionString();
            
			return String.Empty;
		}

        #region Property ProviderType

        override public string ProviderType 
        {
            get
            {
                return "Odbc";
            }
        }

        #endregion
        public override bool Allow64BitODBCDriver()
        {
            return false;
        }

        #region Property DescriptionShort

        /// <summary>
        /// Example: in DSN mode, with DataSourceName "Sales" and user "u1", this gives "Sales
        /// (u1)". Driver mode shows the driver name instead, and an empty user adds nothing.
        /// </summary>
        override public string DescriptionShort
		{
			get
			{
				string s;
				if( _usesDSN == true)
					s = DataSourceName;
				else
					s = Driver;

				string user = TrueUserName;
				if( !String.IsNullOrEmpty(user) )
					s += " (" + user + ")";

				return s;
			}
		}

		#endregion

		#region Property DescriptionLong

		/// <summary>
		/// Same as DescriptionShort, but a non-empty Database is appended after a comma, e.g.
		/// "Sales (u1), db1".
		/// </summary>
		override public string DescriptionLong
		{
			get
			{
				string s;
				if( _usesDSN == true)
					s = DataSourceName;
				else
					s = Driver;

				string user = TrueUserName;
				if (user != null && user.Length > 0) 
					s += " (" + user + ")";

				if (!String.IsNullOrEmpty(Database))
					s += ", " + Database;
				
				return s;
			}
		}

		#endregion

		#region Property UsesPassword

		override public bool UsesPassword
		{
			get
			{
				return true;
			}
		}

		#endregion

		#region Property TrueUserName

		override public string TrueUserName
		{
			get
			{
				return this.UserName;
			}
		}

		#endregion

		public string DataSourceName
		{
			get
			{
				return dataSourceName;
			}
			set
			{
				dataSourceName = value;
			}
		}

		/// <summary>
		/// For AccessConnectMediator and ExcelConnectMediator instances, it first sets Driver to
		/// the best installed driver matching a name and file extension. OptionFactory then chooses
		/// the option object from Driver. When no real database is set and the DSN exists, the
		/// database is taken from the DSN's DBQ entry.
		/// </summary>
		internal void CreateBaseOptions()
		{
			if (this is Quest.Toad.Access.AccessConnectMediator)
			{
				this.Driver = OdbcDriverManager.GetBestDriverInstalled("Access Driver", ".mdb");
			}
			if (this is Quest.Toad.Excel.ExcelConnectMediator)
			{
				this.Driver = OdbcDriverManager.GetBestDriverInstalled("Excel Driver", ".xls");
			}

			_extraOptions = OptionFactory.CreateInstance(this.Driver, this);

			if( (Database == null || Database.Length == 0 || Database.Equals(ConnectMediator.DatabaseDefault) ) && OdbcUtils.CheckForDSN(dataSourceName) == true)
				Database = OdbcUtils.CheckForDBQ(dataSourceName);
		}

		public bool UsesDataSourceName
		{
			get
			{
				return _usesDSN;
			}
			set
			{
				_usesDSN = value;
			}
		}

		/// <summary>
		/// In DSN mode, each read scans the user DSN table and stores the driver of a matching row
		/// into _driverName; with no match, the previous value is returned. In DSN mode a matching
		/// row replaces a set value on the next read.
		/// </summary>
		public string Driver
		{
			get
			{
				if (_usesDSN)
				{
					DataTable dsnDt = OdbcDriverManager.GetUserDSNs();
					foreach (DataRow row in dsnDt.Rows)
					{
						if (row["DatasourceName"].Equals(dataSourceName))
						{
							_driverName = row["DriverName"].ToString();
						}
					}
				}
				return _driverName;
			}
			set
			{
				_driverName = value;
			}
		}

		public bool SqlDatabase
		{
			get
			{
				return sqlDatabase;
			}
			set
			{
				sqlDatabase = value;
			}
		}

		public bool StripComments
		{
			get
			{
				return _stripComments;
			}
			set
			{
				_stripComments = value;
			}
		}

		public bool ReturnExtraResultSetInfo
		{
			get
			{
				return _extraResultSetInfo;
			}
			set
			{
				_extraResultSetInfo = value;
			}
		}

		/// <summary>
		/// True only when the sub-provider's Type is exactly "Impala", compared case-sensitively.
		/// </summary>
		private bool IsItImpala()
		{
			if (this.SubProvider != null &&
				!string.IsNullOrEmpty(this.SubProvider.Type) && 
				this.SubProvider.Type.Equals("Impala") == true)
			{
				return true;
			}

			return false;
		}

		public string DefaultColumnDataType
		{
			get
			{
				if (IsItImpala() == true)
				{
					return defaultColumnTypeImpala;
				}
				else
				{
					return this._defColumnDataType;
				}
			}
			// Writes both defaults, so after a set the getter returns the same value whichever
			// branch it takes.
			set
			{
				defaultColumnTypeImpala = value;
				this._defColumnDataType = value;
			}
		}

		/// <summary>
		/// Plain value: it is not compared in IsEqualWithoutDriver, copied in CopyInternal or
		/// written to the XML.
		/// </summary>
		public string Schema { get; set; }

		public int DefaultColumnLength
		{
			get
			{
				return _defColumnLength;
			}
			set
			{
				_defColumnLength = value;
			}
		}

		public bool IncludeSystemTables
		{
			get
			{
				return _includeSystemTables;
			}
			set
			{
				_includeSystemTables = value;
			}
		}

		public ushort DefaultBlockCursorSize
		{
			get
			{
				return _defBlockCursorSize;
			}
			set
			{
				_defBlockCursorSize = value;
			}
		}

		public uint IsolationLevel
		{
			get
			{
				return _isolationLevel;
			}
			set
			{
				_isolationLevel = value;
			}
		}

		public bool IsMultithreadingEnabled
		{
			get
			{
				return _isMultithreadingEnabled;
			}
			set
			{
				_isMultithreadingEnabled = value;
			}
		}

		public virtual string VarcharTypeName
		{
			get
			{
				return OdbcConnectMediator.ODBC_VARCHAR;
			}
		}

		#region Method CanConnectInternal

		/// <summary>
		/// Passes when the field for the chosen mode is non-empty; no other field is checked.
		/// </summary>
		override protected bool CanConnectInternal
		{
			get
			{
				if( _usesDSN == true )
					return !String.IsNullOrEmpty( DataSourceName );
				else
					return !String.IsNullOrEmpty( Driver);
			}
		}

		#endregion

		#region Method IsEqualInternal

		/// <summary>
		/// A null driver on either side counts as a match, so a profile whose driver is still
		/// unknown equals one that has it, provided all other compared settings agree. The cast
		/// throws for a mediator of another type.
		/// </summary>
		override protected bool IsEqualInternal (ConnectMediator mediator)
		{
			OdbcConnectMediator m = (OdbcConnectMediator)mediator;
			bool driver = (m.Driver == null ||  this.Driver == null || m.Driver == this.Driver);
			bool equal = this.IsEqualWithoutDriver(mediator) && driver;
			return equal;
		}

		/// <summary>
		/// Only the listed settings take part; password, Database, Schema and the extra options are
		/// not compared.
		/// </summary>
		private bool IsEqualWithoutDriver (ConnectMediator mediator)
		{
			OdbcConnectMediator m = (OdbcConnectMediator)mediator;
			
			bool datasourcename = m.DataSourceName == this.DataSourceName;
			bool usesDataSourceName = m.UsesDataSourceName == this.UsesDataSourceName;

			bool username = m.UserName == this.UserName;
			bool sqlDb = m.SqlDatabase == this.SqlDatabase;
			bool strip = m.StripComments == this.StripComments;
			bool resultsInfo = m.ReturnExtraResultSetInfo == this.ReturnExtraResultSetInfo;
			bool blockCursorSize = m.DefaultBlockCursorSize == this.DefaultBlockCursorSize;
			bool columnDataType = m.DefaultColumnDataType == this.DefaultColumnDataType;
			bool columnLength = m.DefaultColumnLength == this.DefaultColumnLength;
			bool incSysTables = m.IncludeSystemTables == this.IncludeSystemTables;
			bool isoLevel = m.IsolationLevel == this.IsolationLevel;
			bool multiThread =m.IsMultithreadingEnabled == this.IsMultithreadingEnabled;

			bool equal = datasourcename && usesDataSourceName && username &&
				sqlDb && strip && resultsInfo && blockCursorSize && columnDataType &&
				columnLength && incSysTables && isoLevel && multiThread;

			return equal;
		}

		#endregion

		#region Method CopyInternal

		/// <summary>
		/// Order matters here. Data source, driver and mode are copied before CreateBaseOptions so
		/// it picks the option type for the source's driver, and that new object must exist before
		/// CopyFrom fills it. Reading sourceMed.Driver may run its DSN lookup.
		/// </summary>
		override protected void CopyInternal (ConnectMediator source)
		{
			OdbcConnectMediator sourceMed = (OdbcConnectMediator)source;
			this.dataSourceName = sourceMed.dataSourceName;
			this._driverName = sourceMed.Driver;
			this._usesDSN = sourceMed.UsesDataSourceName;
			this.sqlDatabase = sourceMed.sqlDatabase;
			
			this.CreateBaseOptions();

			this._extraOptions.CopyFrom(sourceMed.ExtraOptions);

			this._stripComments = sourceMed.StripComments;
			this._extraResultSetInfo = sourceMed.ReturnExtraResultSetInfo;
			this._defBlockCursorSize = sourceMed.DefaultBlockCursorSize;
			this._defColumnDataType = sourceMed.DefaultColumnDataType;
			this._defColumnLength = sourceMed.DefaultColumnLength;
			this._includeSystemTables = sourceMed.IncludeSystemTables;
			this._isolationLevel = sourceMed.IsolationLevel;
			this._isMultithreadingEnabled = sourceMed.IsMultithreadingEnabled;
		}

		#endregion

		#region Method GenerateXmlDocument

		/// <summary>
		/// Every element goes on the root, and the extra options add their own elements last.
		/// SqlDatabase is written only when true, so its absence reads back as false.
		/// </summary>
		override protected XmlDocument GenerateXmlDocument ()
		{
			XmlDocument xmlDoc = base.GenerateXmlDocument();
			XmlUtil.SetElement(xmlDoc.DocumentElement, "DataSourceName", dataSourceName);
			XmlUtil.SetElement(xmlDoc.DocumentElement, "DriverName", _driverName);
			XmlUtil.SetElement(xmlDoc.DocumentElement, "UsesDataSourceName", _usesDSN.ToString());
			XmlUtil.SetElement(xmlDoc.DocumentElement, "StripComments", _stripComments.ToString());
			XmlUtil.SetElement(xmlDoc.DocumentElement, "ExtraResultSetInfo", _extraResultSetInfo.ToString());
			XmlUtil.SetElement(xmlDoc.DocumentElement, "DefaultBlockCursorSize", _defBlockCursorSize.ToString());
			XmlUtil.SetElement(xmlDoc.DocumentElement, "DefaultColumnDataType", _defColumnDataType);
			XmlUtil.SetElement(xmlDoc.DocumentElement, "DefaultColumnLength", _defColumnLength.ToString());
			XmlUtil.SetElement(xmlDoc.DocumentElement, "IncludeSystemTables", _includeSystemTables.ToString());
			XmlUtil.SetElement(xmlDoc.DocumentElement, "IsolationLevel", _isolationLevel.ToString());
			XmlUtil.SetElement(xmlDoc.DocumentElement, "IsMultithreadingEnabled", _isMultithreadingEnabled.ToString());
			
			if( sqlDatabase )
				XmlUtil.SetElement(xmlDoc.DocumentElement, "SqlDatabase", "true");
			
			if( _extraOptions != null )
				xmlDoc = _extraOptions.SaveToXML(xmlDoc); 

			return xmlDoc;
		}

		#endregion

		#region Method InitFromXmlDocument

		/// <summary>
		/// Mode, names and the comment and result flags are read before CreateBaseOptions, so the
		/// option type matches the loaded driver; the extras read their values afterwards. A
		/// missing element keeps the current value, while malformed text makes bool.Parse,
		/// ushort.Parse, int.Parse or uint.Parse throw.
		/// </summary>
		override protected void InitFromXmlDocument(XmlDocument doc)
		{
			base.InitFromXmlDocument(doc);

			string s = null;
			bool found = XmlUtil.TryGetElement(doc, "//DataSourceName", ref s);
			if( found )
				this.DataSourceName = s;
			if( found = XmlUtil.TryGetElement(doc, "//DriverName", ref s) )
				_driverName = s;
			if( found = XmlUtil.TryGetElement(doc, "//UsesDataSourceName", ref s) )
				_usesDSN = bool.Parse(s);
			if( found = XmlUtil.TryGetElement(doc, "//StripComments", ref s) )
				_stripComments = bool.Parse(s);
			if( found = XmlUtil.TryGetElement(doc, "//ExtraResultSetInfo", ref s) )
				_extraResultSetInfo = bool.Parse(s);

			this.CreateBaseOptions(); // Trigger creation of _extraOptions

			_extraOptions.InitFromXml(doc);

			if( found = XmlUtil.TryGetElement(doc, "//SqlDatabase", ref s) )
			{
				// Only the exact text "true" turns the flag on; any other value leaves it as it
				// was.
				if(s == "true")
					sqlDatabase = true;
			}

			if( found = XmlUtil.TryGetElement(doc, "//DefaultBlockCursorSize", ref s) )
				_defBlockCursorSize = ushort.Parse(s);
			if( found = XmlUtil.TryGetElement(doc, "//DefaultColumnDataType", ref s) )
				_defColumnDataType = s;
			if( found = XmlUtil.TryGetElement(doc, "//DefaultColumnLength", ref s) )
				_defColumnLength = int.Parse(s);
			if( found = XmlUtil.TryGetElement(doc, "//IncludeSystemTables", ref s) )
				_includeSystemTables = bool.Parse(s);
			if( found = XmlUtil.TryGetElement(doc, "//IsolationLevel", ref s) )
				_isolationLevel = uint.Parse(s);
			if( found = XmlUtil.TryGetElement(doc, "//IsMultithreadingEnabled", ref s) )
				_isMultithreadingEnabled = bool.Parse(s);
		}

		#endregion

		/// <summary>
		/// Returns the stored name without the DSN lookup that the Driver getter performs.
		/// </summary>
		public override string GetDriverName()
		{
			return _driverName;
		}
    }
}
