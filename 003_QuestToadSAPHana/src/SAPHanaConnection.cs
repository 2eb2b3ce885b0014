/*
 * Adapts the generic connection base class to SAP HANA. It creates HanaConnection objects, gives
 * each a sequence number and records whether its connect string had an empty password, then turns
 * HANA login failures into the application's exceptions and password-change prompts. It also
 * supplies the parser configuration, the mapping from type names to HanaDbType and DbType, command
 * builders for grid edits, explain plans held in one HANAExplain instance, ODBC connect strings,
 * bulk import and grid editors for date and time columns. OpenConnection, ConnectionIdentifier and
 * CloseConnection read and clear the two per-connection dictionaries that CreateConnection fills,
 * so a connection must be created here before it is opened.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Quest.FastData;
using Quest.QP5;
using Quest.Toad.ConnectionManager;
using Quest.Toad.DatabaseMap.ViewModel;
using Quest.Toad.Db;
using Quest.Toad.Exceptions;
using Quest.Toad.Grid;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Gui.Dialogs;
using Quest.Toad.Map;
using Quest.Toad.Notification;
using Quest.Toad.Parser;
using Quest.Toad.Processing;
using Quest.Toad.SAP;
using Quest.Toad.SAPHana.DatabaseMap;
using Quest.Toad.SAPHana.ExplainPlan;
using Sap.Data.Hana;
using Quest.Toad.SAPHana.ReadRow;
using Quest.Toad.SAPHana.Trl;
using Quest.Toad.SAPHana.Trl.SAPHana.Scheme;
using Quest.Toad.SAPHana.Util;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAPHana
{
	/// <summary>
	/// One instance serves many physical HanaConnection objects. Each dictionary keyed by
	/// IDbConnection is locked on itself wherever it is read or written.
	/// </summary>
	public sealed class SAPHanaConnection : Connection
	{
	    /// <summary>
	    /// Result of GetHANAExceptionType for a failed open; OpenConnection picks its message and
	    /// dialog from it.
	    /// </summary>
	    enum HANAExceptionType
	    {
	        PasswordExpired = 0,
			ChangePasswordForced = 1,
			ErrorParsingProtocol = 2,
			Unknown = 3
	    }

	    /// <summary>
	    /// Static, so it is shared by every instance. It holds keys of info messages already sent
	    /// to the output, so repeated driver messages are shown once. conn_InfoMessage clears it
	    /// when an event carries fewer errors than the list holds.
	    /// </summary>
	    private static readonly List<String> _errorList = new List<string>();
		private static readonly Image ErrorImage = Global.GetImageListImage(330);
		private static readonly Image WarningImage = Global.GetImageListImage(199);
		private static readonly Image InfoImage = Global.GetImageListImage(331);
		/// <summary>
		/// Holds the most recent plan. GenerateExplainPlan refills it, and ExplainPlan,
		/// ExplainPlanDataSet, TotalCost and SaveExplainPlan read whatever it last produced.
		/// Dispose releases it.
		/// </summary>
		private readonly HANAExplain _explain = new HANAExplain();
		/// <summary>
		/// Maps each connection built by CreateConnection to a number taken from _idSeed, for
		/// example 1 for the first connection and 2 for the second. ConnectionIdentifier reads it.
		/// </summary>
		private readonly Dictionary<IDbConnection, int> _connectionID = new Dictionary<IDbConnection, int>();
		private string _extraConnectionInfo = string.Empty;
		private string _extraColumnInfo = string.Empty;
		/// <summary>
		/// Set per connection in CreateConnection, read by OpenConnection after a failed open, and
		/// removed in CloseConnection.
		/// </summary>
		private readonly Dictionary<IDbConnection, bool> _hasConnectionEmptyPassword=new Dictionary<IDbConnection, bool>();
		/// <summary>
		/// Last id handed out. It is only incremented under the _connectionID lock, so ids are
		/// unique within one instance.
		/// </summary>
		int _idSeed;
		/// <summary>
		/// Cache for DefaultSchema. Once it is filled it is not recomputed, even if the connect
		/// options change later.
		/// </summary>
		String _defaultSchema;
		internal XmlDocument Doc;
		internal XmlDocument DocHeterogeneous;
		/// <summary>
		/// Filled by DoAfterConnect when the user name had to be fetched from the server.
		/// TypeTrlPath prefers it over the base path.
		/// </summary>
		private String _tempTypeTrlPath;
		/// <summary>
		/// Default ODBC driver name, built from the application name with a "Dev - " prefix
		/// removed. Both ODBC string methods start from it before settings or unit testing replace
		/// it.
		/// </summary>
		private readonly string DRIVER_NAME = $"SAP HANA ({MapValidation.ApplicationFullName.Replace("Dev - ", string.Empty)})";

		public SAPHanaConnection(Provider connectionProvider, ConnectMediator mediator)
			: base(connectionProvider, mediator, HanaRowReaderFactory.Value)
		{
			// Runs during construction, so a missing or too-old client throws InformationException
			// before the object can be used.
			CheckRegistryDrivers();
		}

		public override TrlScheme Scheme
		{
			get { return new SAPHanaScheme(); }
		}

		public override String DefaultSchema
		{
			get
			{
				// Resolution order is the cached value, then ConnectOptions.Database, then a
				// schema whose name equals the user name ignoring case, and finally the user name
				// as typed. For example, user "dev" with an existing schema "DEV" yields "DEV",
				// keeping the schema's own casing.
				if (string.IsNullOrEmpty(_defaultSchema))
				{
					if (!string.IsNullOrEmpty(ConnectOptions.Database))
					{
						_defaultSchema = ConnectOptions.Database;
					}
					else
					{
						// SchemaTrl returns a new SchemaListTrl on each access, so this lists the
						// schemas again from scratch.
						ITrl schemaDefault = SchemaTrl.GetTrls().FirstOrDefault(x => x.Name.ToUpper() == ConnectOptions.UserName.ToUpper());
						_defaultSchema = schemaDefault != null ? schemaDefault.Name : ConnectOptions.UserName;
					}
				}

				return _defaultSchema;
			}
		}

		public override IParser Parser
		{
			get
			{
				// A new shell is built on every access. Shell.Init and the system messages are set
				// first, then a shell for the SAP IQ language with the listed extensions.
				Shell.Init(0);
				ParserShell.SetQp5SystemMessage();
				Shell thesh = new Shell(Language.SAP_IQ);
				thesh.SetLanguageExtensions(LanguageExtensions.SystemHelpFunctions | LanguageExtensions.IQ |
				                            LanguageExtensions.InboundQ |
				                            LanguageExtensions.ExportQ |
				                            LanguageExtensions.SQLAnywhere | LanguageExtensions.ToadExtensions);
				thesh.SetParseInfoVersion(ParseInfoVersion.Version2010SP02);
				// A line made of an optional "toad" word, optional blanks, a colon and any text
				// ends a batch, for example ":" or "toad: go".
				thesh.UserBatchRegexp = "^([ \t]*[tT][oO][aA][dD])?[ \t]*:.*$"; // TOAD batch termination
				// Named parameters in SQL text are written with a colon, as in :id.
				thesh.ParameterPrefix = ":";
				// The same configured shell is wrapped either in UnchunkedParserShell or in
				// ParserShell.
				if (UseUnChunkParser)
				{
					return new UnchunkedParserShell(thesh);
				}
				return new ParserShell(thesh);
			}
		}

	    public override string GetSimpleStringDatatype(int size)
	    {
            // -1 means no length: 40 gives "VARCHAR(40)" and -1 gives "VARCHAR". Any other value,
            // including 0, is written as given.
            if(size != -1)
            {
                return $"VARCHAR({size})";
            }
	        return "VARCHAR";
	    }

	    public override string GetDateTimeDatatype()
	    {
	        return "TIMESTAMP";
	    }

	    public override string GetTimeDatatype()
	    {
	        return "TIME";
	    }

	    public override string GetIntegerDatatype()
	    {
	        return "INT";
	    }

        public override string GetBigIntegerDatatype()
        {
            return "BIGINT";
        }

	    protected override void Dispose(bool inDispose)
		{
			// The explain helper is disposed whatever the value of inDispose, and before the base
			// class cleans up.
			_explain.Dispose();
			base.Dispose(inDispose);
		}

	    #region Bindings

	    /// <summary>
	    /// Both binding methods return the same positional marker whatever the field name or index,
	    /// so parameters bind by position and not by name.
	    /// </summary>
	    public override String BindingString(String fieldName)
		{
			return ParameterMarker;
		}

		public override String UnnamedBinding(Int32 index)
		{
			return ParameterMarker;
		}
        #endregion Bindings

		#region Connection

		/// <summary>
		/// Maps driver errors to the application's exceptions. Native error 431 is checked before
		/// classification. A password prompt ends in IgnoredException carrying the original
		/// message. Anything not handled is rethrown unchanged.
		/// </summary>
		protected override void OpenConnection(IDbConnection connection)
        {
            try
            {
                base.OpenConnection(connection);
            }
            catch(HanaException ex)
            {
                // Native error 431 is rejected with a fixed message that wraps the original
                // exception.
                if(ex.NativeError == 431)
                {
                    throw new DatabaseException("SAP HANA does not allow connecting to a database using a password that is about to expire soon.", this, ex);
                }
                var type = GetHANAExceptionType(ex);
                if(type == HANAExceptionType.PasswordExpired)
                {
                    // Even if the user changes the password in this dialog, this open still fails
                    // with IgnoredException, so the caller has to connect again.
                    ShowChangePasswordDialog(Global.GetString("Password Expired"), Global.GetString("Your password has expired, would you like to change it now?"));
                    throw new IgnoredException(ex.Message);
                }
                if(type == HANAExceptionType.ChangePasswordForced)
                {
                    ShowChangePasswordDialog(Global.GetString("Alter Password Required"), Global.GetString("User is forced to change password, would you like to change it now?"));
                    throw new IgnoredException(ex.Message);
                }
                if(type == HANAExceptionType.ErrorParsingProtocol)
                {
                    // The message for a protocol parsing error depends on whether Windows
                    // authentication was chosen.
                    if(this.ConnectOptions.WindowsAuthentication)
                    {
                        throw new InformationException("Unable to connect using native authentication.");
                    }
                    throw new InformationException("Error while parsing protocol.");
                }
                // Applies only to a connection that is still closed and uses user and password
                // login. The indexer requires that CreateConnection registered this connection;
                // otherwise it throws KeyNotFoundException instead of the driver error.
                if(connection.State == ConnectionState.Closed)
                {
                    if(!this.ConnectOptions.WindowsAuthentication)
                    {
                        bool hasConnectionEmptyPassword;
                        lock(_hasConnectionEmptyPassword)
                        {
                            hasConnectionEmptyPassword = _hasConnectionEmptyPassword[connection];
                        }
                        if(hasConnectionEmptyPassword)
                        {
                            throw new InformationException("User or password is incorrect.");
                        }
                    }
                }
                // A bare throw keeps the driver exception and its stack trace.
                throw;
            }
		}

		protected override void CloseConnection(IDbConnection connection, Quest.Toad.Db.EnumDbConnectionCloseBehaviour enumDbConnectionCloseBehaviour = EnumDbConnectionCloseBehaviour.Default)
		{
			// Only the empty-password flag is removed. The _connectionID entry stays, so
			// ConnectionIdentifier still answers for a closed connection.
			lock (_hasConnectionEmptyPassword)
			{
				_hasConnectionEmptyPassword.Remove(connection);
			}
			base.CloseConnection(connection, enumDbConnectionCloseBehaviour);
		}
        /// <summary>
        /// The terminator is fixed at ";" and the setter ignores assignments; BatchTerminator below
        /// behaves the same way.
        /// </summary>
        public override string StatementTerminator
		{
			get { return ";"; }
			set { }
		}

		public override Boolean BatchSupported
		{
			get { return false; }
		}

		public override String BatchTerminator
		{
			get { return ";"; }
			set { }
		}

		/// <summary>
		/// Returns the number assigned in CreateConnection as an invariant string, for example "3",
		/// or null for a connection this instance did not create.
		/// </summary>
		public override String ConnectionIdentifier(IDbConnection dbConnection)
		{
			lock (_connectionID)
			{
				if(_connectionID.ContainsKey(dbConnection))
				{
					var id = _connectionID[dbConnection];
					return id.ToString(CultureInfo.InvariantCulture);
				}

				return null;
			}
		}

		/// <summary>
		/// A new, unconfigured adapter is returned on each call.
		/// </summary>
		protected override IDbDataAdapter Adapter()
		{
			return new HanaDataAdapter();
		}

		/// <summary>
		/// The names come straight from HanaDbType. GetDataTypeNameExt returns names in the same
		/// form, so a parameter's type matches an entry in this list.
		/// </summary>
		public override String[] GetDataTypeNames()
		{
			return Enum.GetNames(typeof (HanaDbType));
		}

		protected override String GetDataTypeNameExt(IDataParameter parameter)
		{
			HanaParameter parm = (HanaParameter)parameter;
			return parm.HanaDbType.ToString();
		}

		/// <summary>
		/// Joins size, precision and scale with the invariant list separator, a comma: size 10,
		/// precision 5 and scale 2 give "10,5,2".
		/// </summary>
		public override String GetOtherInformation(IDataParameter parameter)
		{
			HanaParameter parm = (HanaParameter)parameter;
			StringBuilder res = new StringBuilder();
			res.AppendFormat(CultureInfo.InvariantCulture, "{1}{0}{2}{0}{3}", CultureInfo.InvariantCulture.TextInfo.ListSeparator, parm.Size, parm.Precision, parm.Scale);
			return res.ToString();
		}

		protected override DatabaseVersion DatabaseVersion()
		{
			// Borrows the main connection and releases it in finally, even when reading
			// ServerVersion throws.
			HanaConnection connection = (HanaConnection)Db(ConnectionType.Main);
			try
            {
                return new DatabaseVersion(connection.ServerVersion);
            }
            finally
            {
                Release(connection);
            }
		}

		protected override void DoAfterConnect()
		{
			// Only when no user name was given, for example with Windows authentication, the
			// server is asked for CURRENT_USER. The name is stored and the type translation path
			// is recomputed from the updated options. If no row comes back, nothing changes.
			if(string.IsNullOrEmpty(ConnectOptions.UserName))
			{
				using(ProxyDataReader reader = Query("SELECT CURRENT_USER FROM DUMMY"))
				{
					if(reader.Read())
					{
						ConnectOptions.UserName = reader.GetString(0);
						_tempTypeTrlPath = Provider.Trl(ConnectOptions);
					}
					reader.Close();
				}
			}
		}

		protected override IDbConnection CreateConnection()
		{
			// Builds the driver connection and subscribes to its info messages. It then registers
			// the connection in both dictionaries, before any caller can open it.
			HanaConnection conn = null;
			try
			{
				conn = new HanaConnection(ConnectString);
				conn.InfoMessage += conn_InfoMessage;

				lock(_connectionID)
				{
					// Pre-increment, so the first connection gets 1 and no connection gets 0.
					_connectionID[conn] = ++_idSeed;
				}
				lock(_hasConnectionEmptyPassword)
				{
					_hasConnectionEmptyPassword[conn] = HasConnectionStringEmptyPass(ConnectString);
				}	
			}
			catch (TypeInitializationException)
			{
				var input = Global.GetString("SAP HANA Driver Error");
				var input1 = Global.GetString("Please download and install Microsoft Visual C++ 2010 Redistributable Package. ");
				var input2 = Global.GetString("https://support.microsoft.com/en-us/help/2977003/the-latest-supported-visual-c-downloads");
				ConfirmationForm.Show(ConfirmationButtons.OK,SystemIcons.Error,input,input1,null,null,input2,input2);
				throw new IgnoredException(input);
			}
			return conn;
	    }

		public override string TypeTrlPath
		{
			get
			{
				// A whitespace-only path counts as unset.
				if(!string.IsNullOrWhiteSpace(_tempTypeTrlPath))
				{
					return _tempTypeTrlPath;
				}
				return base.TypeTrlPath;
			}
		}

		public override ITrl TypeTrl
		{
			get { return new TypeListTrl(TypeTrlPath, this); }
		}
		public override ITrl SchemaTrl
		{
			get { return new SchemaListTrl(this); }
		}

		/// <summary>
		/// Works only in AutoCommit mode, under the sync object of the select's connection. The
		/// first parsed chunk decides the outcome: a whole SELECT with no UpdateCommand builds and
		/// returns a builder. A whole SELECT whose adapter already has an UpdateCommand moves on to
		/// the next chunk. Any other chunk type throws. Text with no chunks returns null.
		/// </summary>
		protected override Object CommandBuilder(IDbDataAdapter adapter)
		{
			if(!AutoCommit)
			{
				throw new DatabaseException("Grid changes disabled when not in AutoCommit mode.", this);
			}
			lock(SyncObject(adapter.SelectCommand.Connection))
			{
				foreach(IParserChunk chunk in Parser.Chunks(adapter.SelectCommand.CommandText))
				{
					if(chunk.ChunkType.Equals(ChunkTypes.DML_WHOLE_SELECT))
					{
						if(adapter.UpdateCommand == null)
						{
							// A second adapter is built for the same text and parameters, and its
							// select runs on its own edit connection. That connection is switched
							// to the select connection's database when the two differ.
							IDbConnection newConn = adapter.SelectCommand.Connection;
							IDataParameterCollection paramColl = adapter.SelectCommand.Parameters;
							ToadDataAdapter adapt = Adapter(adapter.SelectCommand.CommandText, paramColl);
							IDbConnection editConn = adapt.DbDataAdapter.SelectCommand.Connection;
							if(adapter is HanaDataAdapter)
							{
								if(!editConn.Database.Equals(newConn.Database))
								{
									editConn.ChangeDatabase(newConn.Database);
								}
							}
							// The edit adapter gets a fresh select command on the edit connection,
							// filled with the same parameter objects as the original command.
							adapt.DbDataAdapter.SelectCommand = new HanaCommand(
								adapter.SelectCommand.CommandText, 
								(HanaConnection)editConn);

							foreach(IDataParameter selectParameter in adapter.SelectCommand.Parameters)
							{
								adapt.DbDataAdapter.SelectCommand.Parameters.Add(selectParameter);
							}
							// Under the edit connection's lock, a throwaway builder calls
							// GetUpdateCommand so the driver derives the update from the select.
							// Any exception, for example for a select without key information,
							// escapes before a builder is returned.
							Object lockObj = SyncObject(editConn);
							Lock.Acquire(lockObj);
							try
							{
								if(adapter is HanaDataAdapter)
								{
									using(HanaCommandBuilder builder = new HanaCommandBuilder((HanaDataAdapter)adapt.DbDataAdapter))
									{
										// Under standard command-builder rules, SetAllValues false
										// writes only changed columns, and OverwriteChanges
										// matches rows by key only, so the last writer wins.
										builder.SetAllValues = false;
										builder.ConflictOption = ConflictOption.OverwriteChanges;
										builder.GetUpdateCommand();
									}
								}
							}
							finally
							{
								Lock.Release(lockObj);
							}

							// The returned builder is bound to the caller's adapter with the same
							// options. GetFullInsertCommand, GetUpdateCommand and GetDeleteCommand
							// all expect this object and cast it back.
							HanaCommandBuilder ret = new HanaCommandBuilder((HanaDataAdapter)adapter)
								{ SetAllValues = false, ConflictOption = ConflictOption.OverwriteChanges};
							return ret;
						}
					}
					else
					{
						throw new DatabaseException(Global.GetString("SQL returned data that cannot be updated."), this);
					}
				}
				return null;
			}
		}

		protected override IDbCommand GetFullInsertCommand(object commandBuilder)
		{
			HanaCommandBuilder builder = (HanaCommandBuilder)commandBuilder;
			return builder.GetInsertCommand();
		}

		public override IDbCommand GetUpdateCommand(DataTable table, object commandBuilder)
		{
			HanaCommandBuilder builder = (HanaCommandBuilder)commandBuilder;
			try
			{
				// Using reflection to call the private method GetUpdateCommand(DataRow dataRow, Boolean useColumnsForParameterNames)
				MethodInfo GetUpdateCommandDataRow = typeof(HanaCommandBuilder).GetMethod("GetUpdateCommand", BindingFlags.Instance | BindingFlags.NonPublic);
				// With an empty table the per-row overload is skipped. Exceptions from the lookup
				// or the call are swallowed, so the public GetUpdateCommand is the fallback in
				// every failing case.
				if(GetUpdateCommandDataRow != null && table.Rows.Count > 0)
				{
					return (IDbCommand)GetUpdateCommandDataRow.Invoke(builder, new object[] { table.Rows[0], false });
				}
			}
			catch(Exception) {}
			return builder.GetUpdateCommand();
		}

		public override IDbCommand GetDeleteCommand(DataTable table, object commandBuilder)
		{
			HanaCommandBuilder builder = (HanaCommandBuilder)commandBuilder;
			return builder.GetDeleteCommand();
		}

		/// <summary>
		/// Lower-cases the name and sets both DbType and HanaDbType. For example "NVARCHAR" gives
		/// String and NVarChar, and both "alphanum" and "char" give VarChar. Unknown names fall
		/// back to String and VarChar. A null name throws, which is why AssignParameterType checks
		/// for null first.
		/// </summary>
		public void SetParametersType(IDataParameter param, String typeString)
		{
			HanaParameter sqlParam = (HanaParameter)param;
			switch(typeString.ToLower())
			{
				case "bigint":
					sqlParam.DbType = System.Data.DbType.Int64;
					sqlParam.HanaDbType = HanaDbType.BigInt;
					break;
				case "binary":
					sqlParam.DbType = System.Data.DbType.Binary;
					sqlParam.HanaDbType = HanaDbType.VarBinary;
					break;
				case "bit":
					sqlParam.DbType = System.Data.DbType.Boolean;
					sqlParam.HanaDbType = HanaDbType.Integer;
					break;
				case "alphanum":
				case "char":
					sqlParam.DbType = System.Data.DbType.String;
					sqlParam.HanaDbType = HanaDbType.VarChar;
					break;
				case "date":
					sqlParam.DbType = System.Data.DbType.Date;
					sqlParam.HanaDbType = HanaDbType.Date;
					break;
				case "datetime":
					sqlParam.DbType = System.Data.DbType.DateTime;
					sqlParam.HanaDbType = HanaDbType.TimeStamp;
					break;
				case "decimal":
					sqlParam.DbType = System.Data.DbType.Decimal;
					sqlParam.HanaDbType = HanaDbType.Decimal;
					break;
				case "double":
					sqlParam.DbType = System.Data.DbType.Double;
					sqlParam.HanaDbType = HanaDbType.Double;
					break;
				case "integer":
				case "int":
					sqlParam.DbType = System.Data.DbType.Int32;
					sqlParam.HanaDbType = HanaDbType.Integer;
					break;
				case "smalldecimal":
					sqlParam.DbType = System.Data.DbType.Decimal;
					sqlParam.HanaDbType = HanaDbType.Decimal;
					break;
				case "nvarchar":
					sqlParam.DbType = System.Data.DbType.String;
					sqlParam.HanaDbType = HanaDbType.NVarChar;
					break;
				case "real":
					sqlParam.DbType = System.Data.DbType.Single;
					sqlParam.HanaDbType = HanaDbType.Real;
					break;
				case "smallint":
					sqlParam.DbType = System.Data.DbType.Int16;
					sqlParam.HanaDbType = HanaDbType.SmallInt;
					break;
				case "text":
					sqlParam.DbType = System.Data.DbType.String;
					sqlParam.HanaDbType = HanaDbType.Text;
					break;
				case "time":
					sqlParam.DbType = System.Data.DbType.Time;
					sqlParam.HanaDbType = HanaDbType.Time;
					break;
				case "timestamp":
					sqlParam.DbType = System.Data.DbType.Time;
					sqlParam.HanaDbType = HanaDbType.TimeStamp;
					break;
				case "seconddate":
					sqlParam.DbType = System.Data.DbType.DateTime;
					sqlParam.HanaDbType = HanaDbType.SecondDate;
					break;
				case "tinyint":
					sqlParam.DbType = System.Data.DbType.Byte;
					sqlParam.HanaDbType = HanaDbType.TinyInt;
					break;
				case "varbinary":
					sqlParam.DbType = System.Data.DbType.Binary;
					sqlParam.HanaDbType = HanaDbType.VarBinary;
					break;
				case "varchar":
					sqlParam.DbType = System.Data.DbType.String;
					sqlParam.HanaDbType = HanaDbType.VarChar;
					break;
				case "clob":
				case "nclob":
					sqlParam.DbType = System.Data.DbType.String;
					sqlParam.HanaDbType = HanaDbType.Clob;
					break;
				case "blob":
					sqlParam.DbType = System.Data.DbType.String;
					sqlParam.HanaDbType = HanaDbType.Blob;
					break;
				default:
					sqlParam.DbType = System.Data.DbType.String;
					sqlParam.HanaDbType = HanaDbType.VarChar;
					break;
			}
		}

		public override IDataParameter CreateParameter(String datatype, String other)
		{
			HanaParameter newVal = new HanaParameter();
			AssignParameterType(newVal, datatype, other);
			return newVal;
		}

		public override String ParameterName(String fieldName)
		{
			return ParameterMarker;
		}

		public override IDataParameter CloneParameter(IDataParameter parameter)
		{
			HanaParameter inParameter = (HanaParameter) parameter;
			return new HanaParameter(
				inParameter.ParameterName,
	            inParameter.HanaDbType,
				inParameter.Size,
				inParameter.Direction,
				inParameter.IsNullable,
				inParameter.Precision,
				inParameter.Scale,
				inParameter.SourceColumn,
				inParameter.SourceVersion,
				inParameter.Value);
		}

		/// <summary>
		/// A null datatype leaves the parameter untouched. After SetParametersType, DbType is
		/// derived again from HanaDbType and replaces the earlier choice: "real" ends as Double and
		/// "bit" as Int32. Other types parse the HanaDbType name as a DbType name, ignoring case.
		/// </summary>
		public override void AssignParameterType(IDataParameter param, String datatype, String other)
		{
			if(datatype == null)
				return;
			HanaParameter input = (HanaParameter) param;
			input.DbType = System.Data.DbType.String;
			try
			{
				SetParametersType(input, datatype);
				switch(input.HanaDbType)
				{
					case HanaDbType.SecondDate:
					case HanaDbType.TimeStamp:
						input.DbType = System.Data.DbType.DateTime;
						break;
					case HanaDbType.Date:
						input.DbType = System.Data.DbType.Date;
						break;
					case HanaDbType.Text:
					case HanaDbType.ShortText:
					case HanaDbType.NVarChar:
					case HanaDbType.VarChar:
						//Explicitly mapped the following because they do not directly map to System.Data.DbType.String
						input.DbType = System.Data.DbType.String;
						break;
					case HanaDbType.Decimal:
						input.DbType = System.Data.DbType.Decimal;
						break;
					case HanaDbType.Real:
						input.DbType = System.Data.DbType.Double;
						break;
					case HanaDbType.SmallInt:
						input.DbType = System.Data.DbType.Int16;
						break;
					case HanaDbType.Integer:
						input.DbType = System.Data.DbType.Int32;
						break;
					case HanaDbType.BigInt:
						input.DbType = System.Data.DbType.Int64;
						break;
					default:
						// When no DbType has that name, Enum.Parse throws ArgumentException, which
						// is caught. DbType then keeps the value from SetParametersType, so
						// "tinyint" stays Byte and "varbinary" stays Binary.
						input.DbType = (DbType)Enum.Parse(typeof(DbType), input.HanaDbType.ToString(), true);
						break;
				}
			}
			catch(ArgumentException)
			{ }
		}

		/// <summary>
		/// Stores the driver type name in upper case, schema column 14 as HanaType and schema
		/// column 2 as ColumnSize in the column's extended properties.
		/// GetRepositoryItem(FastColumn) later reads HanaType back as a HanaDbType number.
		/// </summary>
		protected override FastColumn CreateTableColumn(IDataReader reader, DataRow schemaRow, int columnIndex, FastReadOptions options)
		{
			string dbType = reader.GetDataTypeName(columnIndex).ToUpper();
			FastColumn fastColumn = base.CreateTableColumn(reader, schemaRow, columnIndex, options);
			fastColumn.ExtendedProperties["NativeDataType"] = dbType;
			fastColumn.ExtendedProperties["HanaType"] = schemaRow[14].ToString();
			fastColumn.ExtendedProperties["ColumnSize"] = schemaRow[2].ToString();
			return fastColumn;
		}

		protected override void AssignParameterValueExt(IDataParameter param, object val)
		{
			HanaParameter dbParam = param as HanaParameter;
			// Parameters flagged with SourceColumnNullMapping become an Int32 flag. The value is 1
			// when val is null, DBNull or an INullable that is null, and DBNull otherwise. All
			// other parameters go to the base implementation.
			if(dbParam != null && dbParam.SourceColumnNullMapping)
			{
				INullable nullable = val as INullable;
				bool isNull = (val == null || val is DBNull || (nullable != null && nullable.IsNull));

				param.DbType = System.Data.DbType.Int32;
				if (!isNull)
				{
					param.Value = DBNull.Value;
				}
				else
				{
					param.Value = 1;
				}

				return;
			}

			base.AssignParameterValueExt(param, val);
		}

		public override string ExplainPlanColDefs
		{
			get
			{
				return HANAExplain.ExplainPlanColDefs;
			}
		}

		public override string ExplainPlanMetaData
		{
			get
			{
				return HANAExplain.ExplainPlanMetaData;
			}
		}

		/// <summary>
		/// Each call runs explain again and overwrites the previous plan held in _explain, then
		/// returns the new plan XML.
		/// </summary>
		public override String GenerateExplainPlan(string aSql, string currentSchema, object[] parameters)
		{
			_explain.Explain(this, aSql, currentSchema, parameters);
			return _explain.ExplainXML;
		}

		public override void SaveExplainPlan(string fileName)
		{
			// create an xml file that toad can read back in
			XmlDocument doc = new XmlDocument();
			// The Save root first gets the current global connection's option XML as inner XML,
			// which may come from a connection other than this one. That assignment runs before
			// any child is appended, because setting InnerXml afterwards would replace the Sql,
			// Provider, MetaData, ColDefs and XPLAN nodes.
			XmlElement nodeSave = doc.CreateElement("Save");
			doc.AppendChild(nodeSave);

			if(Global.CurrentConnection != null && doc.DocumentElement != null)
			{
				doc.DocumentElement.InnerXml = Global.CurrentConnection.ConnectOptions.Xml;
			}

			// SQL
			XmlElement nodeSQL = doc.CreateElement("Sql");
			nodeSave.AppendChild(nodeSQL);
			XmlCDataSection cdata = doc.CreateCDataSection(_explain.Sql);
			nodeSQL.AppendChild(cdata);

			// Provider
			XmlElement nodeProvider = doc.CreateElement("Provider");
			nodeSave.AppendChild(nodeProvider);
			cdata = doc.CreateCDataSection(Type);
			nodeProvider.AppendChild(cdata);

			// MetaData
			XmlElement nodeMetaData = doc.CreateElement("MetaData");
			nodeSave.AppendChild(nodeMetaData);
			cdata = doc.CreateCDataSection(ExplainPlanMetaData);
			nodeMetaData.AppendChild(cdata);

			// ColDefs
			XmlElement nodeColDefs = doc.CreateElement("ColDefs");
			nodeSave.AppendChild(nodeColDefs);
			cdata = doc.CreateCDataSection(ExplainPlanColDefs);
			nodeColDefs.AppendChild(cdata);

			// Explain plan
			XmlElement nodeExplainPlan = doc.CreateElement("XPLAN");
			// The plan XML is parsed into its own document and inserted as markup under XPLAN.
			// Malformed plan text throws XmlException here, before anything is saved.
			XmlDocument fixer = new XmlDocument();
			fixer.InnerXml = _explain.ExplainXML;

			nodeExplainPlan.InnerXml = fixer.OuterXml;
			nodeSave.AppendChild(nodeExplainPlan);

			// save the file
			doc.Save(fileName);
		}

		public override void LoadExplainPlan(string plan)
		{
		}

		public override String ExplainPlan
		{
			get { return _explain.ExplainXML; }
		}

		public override DataTable ExplainPlanDataSet
		{
			get { return _explain.RawDataTable; }
		}

		public override double TotalCost
		{
			get
			{
				return _explain.TotalCost;
			}
		}

		private void conn_InfoMessage(object sender, HanaInfoMessageEventArgs e)
		{
			// Each event gets an output category bound to the connection that raised it. Every
			// message is formatted as "state: native - text" and is sent once per event.
			OutputCategory cat = new OutputCategory(Global.GetString("SAP Hana Messages"), this, (IDbConnection)sender);

			List<String> messages = new List<string>();
			for (int i = 0; i < e.Errors.Count; i++)
			{
				HanaError error = e.Errors[i];
				String message = $"{error.SqlState}: {error.NativeError} - {error.Message}";
				if(!messages.Contains(message))
				{
					messages.Add(message);
					// When an event carries fewer errors than the static list holds, the list is
					// cleared first: one error against three stored keys clears them all, so that
					// message shows again.
					if(e.Errors.Count < _errorList.Count)
					{
						_errorList.Clear();
					}
					// The key includes the error's position i, so the same text at different
					// positions in an event counts as a separate message.
					string errMessage = i + error.SqlState + error.NativeError.ToString() + error.Message + error.Source;
					if(!_errorList.Contains(errMessage))
					{
						if(!_errorList.Contains(errMessage))
						{
							_errorList.Add(errMessage);
						}
						Image img = ErrorImage;
						NotificationManager.SendOutput(this, img, cat, message);
					}
				}
			}
		}

		private void conn_TraceEnter(HanaConnection connection, object source, string method, object[] parameters)
		{
			// Trace output is written only when the connection output setting is on;
			// conn_TraceExit below has the same guard.
			if (!Global.Settings.OutputShowConnection)
				return;
			OutputCategory cat = new OutputCategory("SAP Hana Trace", this, connection);
			source = source == null ? "{null}" : source.ToString();
			NotificationManager.SendOutput(this, InfoImage, cat, $"Trace Enter - [Source:{source}] [Method:{method}] [Parameters:{parameters}]");
		}

		private void conn_TraceExit(HanaConnection connection, object source, string method, object returnValue)
		{
			if (!Global.Settings.OutputShowConnection)
				return;
			OutputCategory cat = new OutputCategory("SAP Hana Trace", this, connection);
			source = source == null ? "{null}" : source.ToString();
			NotificationManager.SendOutput(this, InfoImage, cat, $"Trace Exit - [Source:{source}] [Method:{method}] [ReturnValue:{returnValue}]");
		}

		public override bool CanChangePassword
		{
			get { return true; }
		}

		/// <summary>
		/// Prompts with the decrypted current password already filled in. A null result means the
		/// user cancelled, and the method returns false.
		/// </summary>
		public override bool ChangePassword()
		{
			bool passwordWasChanged = false;
			string newPassword = PasswordInputForm.ShowPassword(Global.ApplicationTitle, Global.GetString("Please enter a new password."), Encryption.Decrypt(ConnectOptions.Password));
			if(newPassword != null)
			{
				try
				{
					// Changes the password through the current connect string, then stores the new
					// password in the options and rebuilds ConnectString so later connections use
					// it. The options must be a SAPHanaConnectMediator or the cast throws. Driver
					// errors are wrapped in DatabaseException with an empty message.
					HanaConnection.ChangePassword(ConnectString, QuotedPwdUtil.QuotePasswd(newPassword));
					((SAPHanaConnectMediator) ConnectOptions).Password = newPassword;
					ConnectString = Provider.ConnectString(ConnectOptions);
					passwordWasChanged = true;
				}
				catch(HanaException ex)
				{
					throw new DatabaseException(string.Empty, this, ex);
				}
			}

			return passwordWasChanged;
		}

		public override DBMap GetDatabaseMapInstance()
		{
			return new HANADBMap();
		}


        /// <summary>
        /// Bitness starts from the process. A default driver in the settings replaces both the name
        /// and the bitness. In unit tests only the name is replaced, and the bitness chosen so far
        /// is kept.
        /// </summary>
        public override string GetODBCString(String schema, IncludePasswordEnum includePassword, out bool isDriver64Bit)
	    {
	        var odbcDriverName = DRIVER_NAME;
            isDriver64Bit = Environment.Is64BitProcess;
	        if (!string.IsNullOrEmpty(SybaseProviderSettings.Instance.DefaultOdbcDriver))
	        {
	            isDriver64Bit = SybaseProviderSettings.Instance.IsDefaultODBC64Bit;
				odbcDriverName = SybaseProviderSettings.Instance.DefaultOdbcDriver;
	        }

	        if (Global.UnitTesting)
            {
                odbcDriverName = $"SAP HANA ({MapValidation.ApplicationShortName + " " + MapValidation.ApplicationShortVersion})";
            }

            return BuildODBCString(odbcDriverName, schema, includePassword, false);
	    }

        /// <summary>
        /// Driver choice order is the team server's own driver, then the settings default, then
        /// DRIVER_NAME (or the unit-test name). Each candidate is used only if availableOdbcDrivers
        /// contains it. If none is found, a warning InformationException is thrown.
        /// </summary>
        public override string GetODBCStringForTeamServer(List<string> availableOdbcDrivers, ConnectMediator teamServerConMed, String schema, IncludePasswordEnum includePassword, out bool is64BitDriver)
	    {
	        is64BitDriver = false;
	        var odbcDriverName = DRIVER_NAME;
	        var defaultDriverFound = false;
	        var driverFound = false;
	        
	        if (Global.UnitTesting)
	        {
	            odbcDriverName = $"SAP HANA ({MapValidation.ApplicationShortName + " " + MapValidation.ApplicationShortVersion})";
	        }

	        if (teamServerConMed.ExtraParameters.ContainsKey(SybaseODBCDriverName))
	        {
	            // When the 64-bit suffix key is present, the name and suffix values are joined for
	            // the lookup, and the key's presence alone marks the driver as 64-bit.
	            if (teamServerConMed.ExtraParameters.ContainsKey(SybaseODBCDriver64BitSuffix) ?
	                availableOdbcDrivers.Contains(teamServerConMed.ExtraParameters[SybaseODBCDriverName] + teamServerConMed.ExtraParameters[SybaseODBCDriver64BitSuffix]) :
	                availableOdbcDrivers.Contains(teamServerConMed.ExtraParameters[SybaseODBCDriverName]))
	            {
	                is64BitDriver = teamServerConMed.ExtraParameters.ContainsKey(SybaseODBCDriver64BitSuffix);
	                odbcDriverName = teamServerConMed.ExtraParameters[SybaseODBCDriverName];
	                defaultDriverFound = true;
	                driverFound = true;
	            }
	        }

	        if (!defaultDriverFound && !string.IsNullOrEmpty(SybaseProviderSettings.Instance.DefaultOdbcDriver)) 	        {
		        if (SybaseProviderSettings.Instance.IsDefaultODBC64Bit ?
		            availableOdbcDrivers.Contains(SybaseProviderSettings.Instance.DefaultOdbcDriver + Connection.SuffixFor64Bit) :
			        availableOdbcDrivers.Contains(SybaseProviderSettings.Instance.DefaultOdbcDriver))
		        {
			        is64BitDriver = SybaseProviderSettings.Instance.IsDefaultODBC64Bit;
					odbcDriverName = SybaseProviderSettings.Instance.DefaultOdbcDriver;
			        defaultDriverFound = true;
		        driverFound = true;
	        }
	        }

			if (!defaultDriverFound)
	        {
	            // A 64-bit process tries the suffixed name first and a 32-bit process tries the
	            // plain name first. For example, a 64-bit process whose list holds only the plain
	            // name ends with is64BitDriver false.
	            if (Environment.Is64BitProcess)
	            {
	                if (availableOdbcDrivers.Contains(odbcDriverName + Connection.SuffixFor64Bit))
	                {
	                    is64BitDriver = true;
	                    driverFound = true;
        }
                    else if (availableOdbcDrivers.Contains(odbcDriverName))
                    {
                        is64BitDriver = false;
                        driverFound = true;
                    }
	            }
	            else
	            {
                    if (availableOdbcDrivers.Contains(odbcDriverName))
                    {
                        is64BitDriver = false;
                        driverFound = true;
                    }
                    else if (availableOdbcDrivers.Contains(odbcDriverName + Connection.SuffixFor64Bit))
	                {
	                    is64BitDriver = true;
                            driverFound = true;
	                }
	            }
	        }

            if (!driverFound)
            {
	            string warningMessage = Global.GetString("SAP Hana ODBC driver is missing in the Toad Intelligence Central server. Please have an administrator install it.");
                throw new InformationException(SystemIcons.Warning, warningMessage);
	        }

	        return BuildODBCString(odbcDriverName, schema, includePassword, true);
	    }

        /// <summary>
        /// Produces text such as "odbc:DRIVER={d};SERVERNODE=h:p;DATABASENAME=t;". The "odbc:"
        /// prefix appears only for the team server. UID and PWD are written only outside the team
        /// server and only without Windows authentication.
        /// </summary>
        private string BuildODBCString(string driver, String schema, IncludePasswordEnum includePassword, bool forTeamServer)
	    {
	        StringBuilder sb = new StringBuilder();

	        if (forTeamServer)
	        {
	            sb.Append("odbc:");
	        }
	        
            // Doubled braces in the interpolated string give literal braces, so the driver name is
            // written as DRIVER={name};.
            sb.Append($"DRIVER={{{driver}}};");
	            
            if(!forTeamServer && !ConnectOptions.WindowsAuthentication)
                {
                    sb.Append($"UID={ConnectOptions.UserName};");

                    // IncludePassword writes the decrypted password. MaskPassword writes the
                    // literal placeholder PWD={0};. Any other choice writes no PWD.
                    if (includePassword == IncludePasswordEnum.IncludePassword)
                    {
	                    sb.Append($"PWD={Encryption.Decrypt(ConnectOptions.Password)};");
	                }
	                else if (includePassword == IncludePasswordEnum.MaskPassword)
	                {
                    sb.Append("PWD={0};");
	            }
	            }

	        var conOpt = ConnectOptions as SAPHanaConnectMediator;
	        // When the options are not a SAPHanaConnectMediator, both parts are empty and the
	        // result is "SERVERNODE=:;".
	        sb.Append($"SERVERNODE={conOpt?.Server}:{conOpt?.PortNum};");

	        if (conOpt != null && !string.IsNullOrEmpty(conOpt.TenantDatabase))
	        {
	            sb.AppendFormat("DATABASENAME={0};", conOpt.TenantDatabase);
	        }

	        if (!forTeamServer && ConnectOptions.WindowsAuthentication)
	        {
	            // This last part is written without a trailing semicolon.
	            sb.Append("nativeAuthentication=yes");
	        }

            return sb.ToString();
	    }

	    public override bool IsODBCDriverInstalled()
	    {
	        return true;
	    }


        /// <summary>
        /// When no loaded assembly has the HANA driver's name, the 32-bit registry view is checked
        /// for the ODBC driver key. A missing key throws with a help topic. When a Driver value
        /// names an existing file, its product version is checked against the minimum.
        /// </summary>
        private void CheckRegistryDrivers()
        {
            OutputCategory outputCat = new OutputCategory(Global.GetString("SAP Hana Messages"));
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            if(!assemblies.Any(a => a.GetName().Name.Equals("Sap.Data.Hana.v4.5", StringComparison.InvariantCultureIgnoreCase)))
            {
                NotificationManager.SendOutput(this, outputCat,Global.GetString("Internal driver not loaded by provider.  Toad will need to use external 1.00.90 client install."));
                string registryPath = @"SOFTWARE\ODBC\ODBCINST.INI\HDBODBC32";
                var hanaODBCRegistryKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry32).
                                          OpenSubKey(registryPath);
                if(hanaODBCRegistryKey == null)
                {
                    throw new InformationException(Confirmations.Help, SystemIcons.Warning, Global.GetString("SAP HANA client version at least 1.00.90 is required for connecting to HANA databases with Toad. Please, install the client and restart Toad."), "Connection_Manager\\Create_SAP_HANA_Connections.htm");
                }
                try
                {
                    if(hanaODBCRegistryKey?.OpenSubKey("Driver") == null)
                    {
                        if(File.Exists(hanaODBCRegistryKey.GetValue("Driver").ToString()))
                        {
                            FileVersionInfo hanaClientFvi = FileVersionInfo.GetVersionInfo(hanaODBCRegistryKey.GetValue("Driver").ToString());
                            Version minVersion = new Version("1.0.90");
                            // Only major, minor and build are compared, numerically. Product
                            // version 1.0.85 is below 1.0.90 and throws, while 2.4.0 passes.
                            Version hanaClientVersion = new Version(hanaClientFvi.ProductMajorPart + "." + hanaClientFvi.ProductMinorPart + "." + hanaClientFvi.ProductBuildPart);
                            if(hanaClientVersion < minVersion)
                            {
                                throw new InformationException(Confirmations.Help, SystemIcons.Warning, Global.GetString("SAP HANA client version at least 1.00.90 is required for connecting to HANA databases with Toad. Please, install the client and restart Toad."), "Connection_Manager\\Create_SAP_HANA_Connections.htm");
                            }
                        }
                    }
                }
                finally
                {
                    // The registry key is closed in finally, including when the version check
                    // throws.
                    hanaODBCRegistryKey.Close();
                }
            }
            else
            {
                NotificationManager.SendOutput(this, outputCat,Global.GetString("Internal driver successfully loaded by Toad."));
            }
        }


        /// <summary>
        /// Lower-cases the string first. "pwd=;" or "password=;" anywhere counts as empty.
        /// Otherwise a key found after position 0 is empty only if the string ends right after it.
        /// No key at all also counts as empty. For example, "server=h;pwd=" gives true,
        /// "server=h;pwd=x" gives false and "server=h" gives true.
        /// </summary>
        private bool HasConnectionStringEmptyPass(string connectionString)
        {
            int passIndex;
            var lowerConStr = connectionString.ToLowerInvariant();
            if(lowerConStr.Contains("pwd=;"))
            {
                return true;
            }
            if(lowerConStr.Contains("password=;"))
            {
                return true;
            }
            if((passIndex = lowerConStr.IndexOf("pwd=")) > 0)
            {
                return (passIndex + 4 == lowerConStr.Length);
            }
            if((passIndex = lowerConStr.IndexOf("password=")) > 0)
            {
                return (passIndex + 9 == lowerConStr.Length);
            }
            return true;
        }

        private HANAExceptionType GetHANAExceptionType(HanaException exception)
        {
            // Errors are checked in order and the first match of 414 or 1033 wins: errors [10,
            // 414] give ChangePasswordForced. Only when neither matches is the message prefix
            // tested, ignoring case.
            foreach(HanaError error in exception.Errors)
            {
                if(error.NativeError == 414)
                {
                    return HANAExceptionType.ChangePasswordForced;
                }
                if(error.NativeError == 1033)
                {
                    return HANAExceptionType.ErrorParsingProtocol;
                }
            }
            if(exception.Message.StartsWith("The password has expired", StringComparison.InvariantCultureIgnoreCase))
            {
                return HANAExceptionType.PasswordExpired;
            }
            return HANAExceptionType.Unknown;
        }

        private void ShowChangePasswordDialog(string caption, string text)
        {
            // On Yes, ChangePassword runs, and the confirmation appears only if it returned true.
            // A DatabaseException from it escapes OpenConnection's catch block instead of
            // IgnoredException.
            DialogResult diaResult = ConfirmationForm.Show(ConfirmationButtons.YesNo, SystemIcons.Error, caption, text);
            if(diaResult.Equals(DialogResult.Yes))
            {
                if(ChangePassword())
                {
                    ConfirmationForm.Show(ConfirmationButtons.OK, SystemIcons.Information, Global.GetString("Password Changed"), Global.GetString("Your password has been changed."));
                }
            }
        }

		protected override bool ImportDataAllowedInternal
		{
			get
			{
				// Depends on the mediator's bulk import flag; the cast throws when the options are
				// of another mediator type.
				return ((SAPHanaConnectMediator)ConnectOptions).EnableBulkImport;
			}
		}

		protected override void ImportDataInternal(IDbConnection dbConnection, string tableName, FastTable fastTable, int[] columnMapping, ref long imported)
		{
			// Joins the connection's current transaction when there is one, so the rows commit or
			// roll back with it.
			HanaTransaction currentTrans = GetExistingTransaction(dbConnection) as HanaTransaction;
			using(HanaBulkCopy bulkCopy = new HanaBulkCopy((HanaConnection)dbConnection, HanaBulkCopyOptions.Default, currentTrans))
			{
				if(columnMapping != null)
				{
					for(int columnCount = 0; columnCount < columnMapping.Length; columnCount++)
					{
						// Entry c of the array is the source column for destination column c: [2,
						// 0] maps source 2 to destination 0 and source 0 to destination 1. A null
						// array adds no mappings.
						bulkCopy.ColumnMappings.Add(columnMapping[columnCount], columnCount);
					}
				}
				bulkCopy.DestinationTableName = tableName;
				bulkCopy.BulkCopyTimeout = Global.Settings.CommandTimeout;
				bulkCopy.WriteToServer(fastTable.GetDataTable(new SystemDatatypeConversion()));
				// The count is added only after WriteToServer returns, so a failed write leaves
				// imported unchanged.
				imported += fastTable.Rows.Count;
				bulkCopy.Close();
			}
		}

		public override bool SupportsBlockSizeOptimization => true;

		#region IImportExportConnectionSource
		public override bool IsUnsupportedExportType(string type)
		{
			// The extra TIMESTAMP rule applies only when Type is "ASE". BINARY, VARBINARY and
			// IMAGE prefixes are refused ignoring case, so "varbinary(16)" returns true.
			if(Type == "ASE" && type.StartsWith("TIMESTAMP", StringComparison.InvariantCultureIgnoreCase))
			{
				return true;
			}

			return (
				   type.StartsWith("BINARY", StringComparison.InvariantCultureIgnoreCase) ||
				   type.StartsWith("VARBINARY", StringComparison.InvariantCultureIgnoreCase) ||
				   type.StartsWith("IMAGE", StringComparison.InvariantCultureIgnoreCase));
		}

		/// <summary>
		/// Of the runtime types, only SqlBinary is refused.
		/// </summary>
		public override bool IsUnsupportedExportType(Type type)
		{
			return (
				   type == typeof(SqlBinary));
		}

		#endregion IImportExportConnectionSource

		/// <summary>
		/// Uses the same rules as IsUnsupportedExportType, applied to import.
		/// </summary>
		public override bool IsUnsupportedImportType(string type)
		{
			if(Type == "ASE" && type.StartsWith("TIMESTAMP", StringComparison.InvariantCultureIgnoreCase))
			{
				return true;
			}

			return (
				   type.StartsWith("BINARY", StringComparison.InvariantCultureIgnoreCase) ||
				   type.StartsWith("VARBINARY", StringComparison.InvariantCultureIgnoreCase) ||
				   type.StartsWith("IMAGE", StringComparison.InvariantCultureIgnoreCase));
		}

		public override bool IsUnsupportedImportType(Type type)
		{
			return (
				   type == typeof(SqlBinary));
		}

		public override bool ValueToSQLLiteral(object value, out bool isString, out string valueAsString, bool useCurrentLocale = false)
		{
			isString = false;
			var inull = value as INullable;

			// Null, DBNull and INullable values that are null give a null string and a return of
			// true.
			if(value == null || (inull != null && inull.IsNull) || value is DBNull)
			{
				valueAsString = null;
			}
			else if(value is string)
			{
				var sval = (string)value;
				valueAsString = sval;
				isString = true;
			}
			else if (value is char)
			{
				var sval = (char)value;
				valueAsString = sval.ToString();
				isString = true;
			}
			else if(value is SqlDateTime)
			{
				var sval = (SqlDateTime)value;
				// The "u" format gives year-month-day and hour:minute:second followed by Z, which
				// is trimmed. Fractional seconds are lost and no time-zone conversion takes place;
				// the DateTime branch below does the same.
				valueAsString = sval.Value.ToString("u").TrimEnd('z', 'Z');
				isString = true;
			}
			else if(value is TimeSpan)
			{
				var tval = (TimeSpan)value;
				// TimeSpan uses its default format, for example "01:02:03", and is marked as a
				// string.
				valueAsString = tval.ToString();
				isString = true;
			}
			else if(value is DateTime)
			{
				var sval = (DateTime)value;
				valueAsString = sval.ToString("u").TrimEnd('z', 'Z');
				isString = true;
			}
			else if (value is bool)
			{
				var bval = (bool)value;
				// Booleans become "1" or "0" and are not marked as strings, so they are written
				// unquoted.
				valueAsString = bval ? "1" : "0";
			}
			else if(value is SqlBinary)
			{
				// Binary values give null but still return true.
				valueAsString = null;
				// not possible to import
			}
			else
			{
				// Every other type is handled by the base class, which also sets the return value.
				return base.ValueToSQLLiteral(value, out isString, out valueAsString, useCurrentLocale);
			}

			return true;

		}

		public override string ImportConvertColumnName(string originalName)
		{
			// The base conversion runs first and is then upper-cased invariantly: "orderId"
			// becomes "ORDERID".
			return base.ImportConvertColumnName(originalName).ToUpperInvariant();
		}

		public override RepositoryItem GetRepositoryItem(DataRow row, IDataParameter parameter, PersistentRepository repository)
		{
			HanaParameter hanaparam = (HanaParameter)parameter;
			RepositoryItem toReturn = null;
			// Rows holding multiple parameters skip the HANA-specific editors. A null result falls
			// back to the base class.
			if(!IsMultiParam(row))
			{
				toReturn = GetRepositoryItemForHanaType(hanaparam.HanaDbType);
			}

			return toReturn ?? base.GetRepositoryItem(row, parameter, repository);
		}

		public override RepositoryItem GetRepositoryItem(FastColumn type, PersistentRepository repository)
		{
			try
			{
				// Reads the HanaType stored by CreateTableColumn. A missing or non-numeric value
				// throws and falls back to the base editor in the catch block.
				HanaDbType hType = (HanaDbType)Convert.ToInt32(type.ExtendedProperties["HanaType"]);
				var toReturn = GetRepositoryItemForHanaType(hType);
				return toReturn ?? base.GetRepositoryItem(type, repository);
			}
			catch
			{
				return base.GetRepositoryItem(type, repository);
			}
		}

		private RepositoryItem GetRepositoryItemForHanaType(HanaDbType type)
		{
			// TimeStamp gets a date editor with calendar time editing and the grid date-time
			// format. SecondDate and Date use the grid settings helpers. Time gets a time editor
			// whose parsed value becomes a TimeSpan. Every other type returns null.
			switch(type)
			{
				case HanaDbType.TimeStamp:
				{
					RepositoryItemDateEdit ritemDate = new RepositoryItemDateEdit();
					string dateTimeFormat = GridSettings.Instance.DateTimeFormat;
					ritemDate.CalendarTimeEditing = DefaultBoolean.True;
					ritemDate.DisplayFormat.FormatString = dateTimeFormat;
					ritemDate.EditFormat.FormatString = dateTimeFormat;
					return ritemDate;
				}
				case HanaDbType.SecondDate:
				{
					RepositoryItemDateEdit secondDateEdit = new RepositoryItemDateEdit();
					GridSettings.Instance.SetDateTimeRepository(secondDateEdit);
					return secondDateEdit;
				}
				case HanaDbType.Date:
				{
					RepositoryItemDateEdit subItem = new RepositoryItemDateEdit();
					GridSettings.Instance.SetDateRepository(subItem);
					return subItem;
				}
				case HanaDbType.Time:
				{
					RepositoryItemTimeEdit timeEdit = new RepositoryItemTimeEdit();
					string fmt = GridSettings.Instance.TimeFormat;
					timeEdit.DisplayFormat.FormatType = FormatType.DateTime;
					timeEdit.DisplayFormat.FormatString = fmt;
					timeEdit.EditFormat.FormatString = fmt;
					timeEdit.ParseEditValue += timeEdit_ParseEditValue;
					return timeEdit;
				}
			}

			return null;
		}

		private void timeEdit_ParseEditValue(object sender, ConvertEditValueEventArgs e)
		{
			// Keeps only hours, minutes and seconds: an edit value of 13:45:30.250 becomes
			// TimeSpan 13:45:30, and the date and milliseconds are dropped. Values that are not
			// DateTime pass through unchanged.
			if(e.Value is DateTime)
			{
				int hours = ((DateTime)e.Value).Hour;
				int minutes = ((DateTime)e.Value).Minute;
				int seconds = ((DateTime)e.Value).Second;
				TimeSpan newTime = new TimeSpan(hours, minutes, seconds);
				e.Value = newTime;
				e.Handled = true;
			}
		}
		#endregion Connection
	}
}
