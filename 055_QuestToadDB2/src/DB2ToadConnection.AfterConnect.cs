/*
 * Completes DB2 connection setup and supplies DB2-specific behaviour to the shared connection
 * base. It chooses an ODBC driver and builds an ODBC string, recognises lost connections, builds
 * insert, update and delete commands from a DB2CommandBuilder, and binds typed values to
 * DB2Parameter objects. After connect, BuildStartupSqlStatements turns connect options into SET
 * statements, which ExecuteStartupSqlStatements then runs under the connection's sync lock between
 * two commits. DoAfterConnect also reads server location, partition and path, and checks licensing
 * and minimum server versions, closing the connection and throwing when a check fails. Comparisons
 * of Type against "DB2" and "DB2ZOS" select LUW or z/OS behaviour throughout.
 */
using IBM.Data.DB2;
using IBM.Data.DB2Types;
using Microsoft.Win32;
using Quest.QP5;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;
using Quest.Toad.Debugger;
using Quest.Toad.DB2.ProviderCommon;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.Trl.Subroutine;
using Quest.Toad.DB2.Types;
using Quest.Toad.Exceptions;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Map;
using Quest.Toad.Notification;
using Quest.Toad.Parser;
using Quest.Toad.SupportBundle;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlTypes;
using System.Drawing;
using System.Globalization;
using System.Threading;

namespace Quest.Toad.DB2
{
	public sealed partial class DB2ToadConnection : Connection, IDB2ToadConnection, IConnection
	{
		/// <summary>
		/// Picks a driver in a fixed order of preference. First comes the driver named in the
		/// mediator's extra parameters, then the DB2Settings default with the 64-bit suffix, then
		/// that default without it. Next is the built-in default name, with the 64-bit form tried
		/// first in a 64-bit process. Last is the first available driver whose name contains the
		/// default text. is64BitDriver reports whether a suffixed name matched, while the ODBC
		/// string is always built from the bare name. Throws InformationException when nothing
		/// matches.
		/// </summary>
		public override string GetODBCStringForTeamServer(List<string> availableOdbcDrivers, ConnectMediator teamServerConMed, string schema, IncludePasswordEnum includePassword, out bool is64BitDriver)
		{
			is64BitDriver = false;
			string defaultDriver = "IBM DB2 ODBC DRIVER";
			// Under DevStudio the default name is extended with the registry's installed-copy
			// value, so a value of X gives "IBM DB2 ODBC DRIVER - X"; any registry failure leaves
			// the plain name.
			if (MapValidation.ApplicationPlatformType == ApplicationPlatformType.DevStudio)
			{
				try
				{
					RegistryKey registryKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\IBM\\DB2\\InstalledCopies");
					if (registryKey != null)
					{
						// GetValue(null) reads the key's default (unnamed) value.
						object value = registryKey.GetValue(null);
						if (value != null)
						{
							defaultDriver = value.ToString();
							defaultDriver = $"{"IBM DB2 ODBC DRIVER"} - {defaultDriver}";
						}
					}
				}
				catch
				{
				}
			}
			string driver = string.Empty;
			DebugLogging.Debug("DB2", "Check for selected driver: {0}");
			// The named driver wins only if it is really available. With the 64-bit suffix key
			// present, the name plus SuffixFor64Bit must be in the list; otherwise the bare name
			// must be. Either way the bare name is kept as driver.
			if (teamServerConMed.ExtraParameters.ContainsKey(DB2ODBCDriverName) && (teamServerConMed.ExtraParameters.ContainsKey(DB2ODBCDriver64BitSuffix) ? availableOdbcDrivers.Contains(teamServerConMed.ExtraParameters[DB2ODBCDriverName] + SuffixFor64Bit) : availableOdbcDrivers.Contains(teamServerConMed.ExtraParameters[DB2ODBCDriverName])))
			{
				is64BitDriver = teamServerConMed.ExtraParameters.ContainsKey(DB2ODBCDriver64BitSuffix);
				driver = teamServerConMed.ExtraParameters[DB2ODBCDriverName];
				DebugLogging.Debug("DB2", "Using selected driver: {0} is64Bit = {1}", driver, is64BitDriver);
			}
			else if (!string.IsNullOrEmpty(DB2Settings.Instance.DefaultOdbcDriver) && availableOdbcDrivers.Contains(DB2Settings.Instance.DefaultOdbcDriver + SuffixFor64Bit))
			{
				// The suffixed default is tried before the bare default, so a list offering both
				// yields the 64-bit driver.
				is64BitDriver = true;
				driver = DB2Settings.Instance.DefaultOdbcDriver;
				DebugLogging.Debug("DB2", "Using selected driver: {0} is64Bit = {1}", driver, is64BitDriver);
			}
			else if (!string.IsNullOrEmpty(DB2Settings.Instance.DefaultOdbcDriver) && availableOdbcDrivers.Contains(DB2Settings.Instance.DefaultOdbcDriver))
			{
				driver = DB2Settings.Instance.DefaultOdbcDriver;
				DebugLogging.Debug("DB2", "Using selected driver: {0} is64Bit = {1}", driver, is64BitDriver);
			}
			if (string.IsNullOrEmpty(driver))
			{
				// A 64-bit process tries the suffixed default name first and then the bare name; a
				// 32-bit process checks the bare name.
				if (Environment.Is64BitProcess)
				{
					DebugLogging.Debug("DB2", "Checking 64 bit drivers");
					DebugLogging.Debug("DB2", "Checking driver: {0}", defaultDriver + SuffixFor64Bit);
					if (availableOdbcDrivers.Contains(defaultDriver + SuffixFor64Bit))
					{
						is64BitDriver = true;
						driver = defaultDriver;
					}
					else
					{
						DebugLogging.Debug("DB2", "Checking 32 bit drivers");
						DebugLogging.Debug("DB2", "Checking driver: {0}", defaultDriver);
						if (availableOdbcDrivers.Contains(defaultDriver))
						{
							driver = defaultDriver;
						}
					}
					if (!string.IsNullOrEmpty(driver))
					{
						DebugLogging.Debug("DB2", "Using driver: {0} is64Bit = {1}", driver, is64BitDriver);
					}
				}
				else
				{
					DebugLogging.Debug("DB2", "Checking 32 bit drivers");
					DebugLogging.Debug("DB2", "Checking driver: {0}", defaultDriver);
					if (availableOdbcDrivers.Contains(defaultDriver))
					{
						driver = defaultDriver;
					}
					else if (Environment.Is64BitProcess)
					{
						DebugLogging.Debug("DB2", "Checking 64 bit drivers");
						DebugLogging.Debug("DB2", "Checking driver: {0}", defaultDriver + SuffixFor64Bit);
						if (availableOdbcDrivers.Contains(defaultDriver + SuffixFor64Bit))
						{
							is64BitDriver = true;
							driver = defaultDriver;
						}
					}
					if (!string.IsNullOrEmpty(driver))
					{
						DebugLogging.Debug("DB2", "Using driver: {0} is64Bit = {1}", driver, is64BitDriver);
					}
				}
			}
			// Last resort: any driver whose name contains the default text. A found name ending in
			// SuffixFor64Bit has the suffix cut off and is reported as 64-bit; for example, "IBM
			// DB2 ODBC DRIVER - C1" plus the suffix becomes "IBM DB2 ODBC DRIVER - C1" with
			// is64BitDriver true.
			if (string.IsNullOrEmpty(driver))
			{
				driver = SelectTeamServerODBCDriver(availableOdbcDrivers);
				if (string.IsNullOrEmpty(driver))
				{
					throw new InformationException("There is no matching ODBC driver for DB2. Please request the Administrator of the Toad Intelligence Central Server to install the latest DB2 ODBC driver on the server.");
				}
				if (driver.EndsWith(SuffixFor64Bit))
				{
					is64BitDriver = true;
					driver = driver.Substring(0, driver.Length - SuffixFor64Bit.Length);
				}
			}
			// Only the bare driver name reaches BuildODBCString; the 64-bit choice is returned
			// solely through is64BitDriver.
			return BuildODBCString(driver, schema, includePassword, forTeamServer: true);
		}

		/// <summary>
		/// Returns the first driver in list order whose name contains "IBM DB2 ODBC DRIVER", using
		/// a case-sensitive, culture-aware IndexOf. An empty list or no match gives an empty
		/// string.
		/// </summary>
		private string SelectTeamServerODBCDriver(List<string> availableOdbcDrivers)
		{
			string result = string.Empty;
			int index = 0;
			foreach (string availableOdbcDriver in availableOdbcDrivers)
			{
				index = availableOdbcDriver.IndexOf("IBM DB2 ODBC DRIVER");
				if (index >= 0)
				{
					result = availableOdbcDriver;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Adds DB2-specific detection to the base check. Only the first error of a DB2Exception is
		/// inspected, and it counts as a lost connection only when its native error and SQLSTATE
		/// match one of the two listed pairs together. Other exceptions, and a DB2Exception with no
		/// errors, give false unless the base check already returned true.
		/// </summary>
		protected override bool CheckConnectionLost(IDbConnection conn, Exception exc)
		{
			if (base.CheckConnectionLost(conn, exc))
			{
				return true;
			}
			if (exc is DB2Exception dB2Exception && dB2Exception.Errors.Count > 0)
			{
				DB2Error dB2Error = dB2Exception.Errors[0];
				if ((dB2Error.NativeError == -30081 && dB2Error.SQLState == "08001") || (dB2Error.NativeError == -902 && dB2Error.SQLState == "58005"))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// If the builder fails to produce a command, its schema is refreshed and the call retried
		/// once; a second failure propagates to the caller.
		/// </summary>
		protected override IDbCommand GetFullInsertCommand(object commandBuilder)
		{
			DB2CommandBuilder dB2CommandBuilder = (DB2CommandBuilder)commandBuilder;
			try
			{
				return dB2CommandBuilder.GetInsertCommand();
			}
			catch
			{
				dB2CommandBuilder.RefreshSchema();
				return dB2CommandBuilder.GetInsertCommand();
			}
		}

		/// <summary>
		/// Uses the same refresh-and-retry pattern as GetFullInsertCommand. The z/OS text
		/// adjustment is applied on the first attempt only, and a command from the retry is
		/// returned as the builder made it.
		/// </summary>
		public override IDbCommand GetDeleteCommand(DataTable changes, object commandBuilder)
		{
			DB2CommandBuilder dB2CommandBuilder = (DB2CommandBuilder)commandBuilder;
			try
			{
				DB2Command dB2Command = dB2CommandBuilder.GetDeleteCommand();
				if (Type == "DB2ZOS")
				{
					DB2ToadConnectionUtils.FixZosAdapterCommandText(dB2Command);
				}
				return dB2Command;
			}
			catch
			{
				dB2CommandBuilder.RefreshSchema();
				return dB2CommandBuilder.GetDeleteCommand();
			}
		}

		/// <summary>
		/// Replaces the builder's generated WHERE clause with one from
		/// DB2QueryBuilder.GetIndexWhereClause, based on the table and schema names stored in the
		/// DataTable's ExtendedProperties. Any exception inside falls to the catch, which refreshes
		/// the schema and returns the builder's unmodified update command. This includes a
		/// generated text with no " WHERE ", where Remove gets a negative start.
		/// </summary>
		public override IDbCommand GetUpdateCommand(DataTable changes, object commandBuilder)
		{
			DB2CommandBuilder dB2CommandBuilder = (DB2CommandBuilder)commandBuilder;
			try
			{
				// A missing TableName skips the custom WHERE clause. A missing SchemaName leaves
				// the table name as stored and passes an empty schema to GetIndexWhereClause.
				string schemaName = (changes.ExtendedProperties.Contains("SchemaName") ? changes.ExtendedProperties["SchemaName"].ToString() : string.Empty);
				string tableName = (changes.ExtendedProperties.Contains("TableName") ? changes.ExtendedProperties["TableName"].ToString() : string.Empty);
				string unquotedSchema = schemaName.Replace("\"", string.Empty);
				if (tableName.Length != 0 && unquotedSchema.Length != 0)
				{
					// Strips the schema, quotes and dots to leave the bare table name. For
					// example, "\"S1\".\"T1\"" with schema S1 becomes "T1". Only a leading schema
					// qualifier is removed, so schema text inside the table name is kept.
					tableName = tableName.Replace("\"", string.Empty);
					if (tableName.StartsWith(unquotedSchema + ".", StringComparison.Ordinal))
					{
						tableName = tableName.Substring(unquotedSchema.Length + 1);
					}
					tableName = tableName.Replace(".", string.Empty);
				}
				string whereClause = string.Empty;
				if (tableName != string.Empty)
				{
					whereClause = DB2QueryBuilder.GetIndexWhereClause(tableName, unquotedSchema, this);
				}
				DB2Command dB2Command = dB2CommandBuilder.GetUpdateCommand();
				if (whereClause.Length != 0)
				{
					// The cut starts at the first " WHERE " and removes the keyword too. For
					// example, "UPDATE T SET A=? WHERE K=?" is cut to "UPDATE T SET A=?" before
					// whereClause is appended.
					int whereIndex = dB2Command.CommandText.IndexOf(" WHERE ");
					string commandPrefix = dB2Command.CommandText.Remove(whereIndex, dB2Command.CommandText.Length - whereIndex);
					dB2Command.CommandText = commandPrefix + whereClause;
				}
				// The z/OS adjustment runs after the WHERE replacement, so it works on the final
				// text.
				if (Type == "DB2ZOS")
				{
					DB2ToadConnectionUtils.FixZosAdapterCommandText(dB2Command);
				}
				return dB2Command;
			}
			catch
			{
				dB2CommandBuilder.RefreshSchema();
				return dB2CommandBuilder.GetUpdateCommand();
			}
		}

		/// <summary>
		/// Sets DB2Type and Value from the exact runtime type of val, so subclasses of listed types
		/// fall to the base implementation. DB2ToadDate, DB2ToadTime, DB2ToadDecimal and
		/// DB2ToadDecimalFloat are converted to DateTime, TimeSpan or their Value before binding.
		/// </summary>
		protected override void AssignParameterValueExt(IDataParameter param, object val)
		{
			INullable nullable = val as INullable;
			// A null reference, DBNull and any INullable reporting IsNull all count as null.
			bool isNull = val == null || val is DBNull || (nullable != null && nullable.IsNull);
			DB2Parameter dB2Parameter = (DB2Parameter)param;
			// A null-mapping parameter does not carry the column value. It gets 1 when val is null
			// and DBNull when it is not, and the method returns before any typing.
			if (dB2Parameter.SourceColumnNullMapping)
			{
				if (!isNull)
				{
					dB2Parameter.Value = DBNull.Value;
				}
				else
				{
					dB2Parameter.Value = 1;
				}
				return;
			}
			if (isNull)
			{
				dB2Parameter.Value = DBNull.Value;
				return;
			}
			Type type = val.GetType();
			int result = 0;
			// A decimal whose text parses as an int is bound as Integer, keeping the decimal
			// object as Value. For example, 42m gives "42" and becomes DB2Type.Integer, while
			// 42.5m, 42.0m and 3000000000m do not parse and go to the base path.
			if (int.TryParse(val.ToString(), out result) && type == typeof(decimal))
			{
				type = typeof(DB2Int32);
			}
			if (type == typeof(DB2Binary))
			{
				dB2Parameter.DB2Type = DB2Type.Binary;
				dB2Parameter.Value = val;
			}
			else if (type == typeof(DB2Blob))
			{
				dB2Parameter.DB2Type = DB2Type.Blob;
				dB2Parameter.Value = val;
			}
			else if (type == typeof(DB2Clob))
			{
				dB2Parameter.DB2Type = DB2Type.Clob;
				dB2Parameter.Value = val;
			}
			else if (type == typeof(DB2Date))
			{
				dB2Parameter.DB2Type = DB2Type.Date;
				dB2Parameter.Value = val;
			}
			else if (type == typeof(DB2ToadDate))
			{
				dB2Parameter.DB2Type = DB2Type.Date;
				dB2Parameter.Value = (DateTime)(DB2ToadDate)val;
			}
			else if (type == typeof(DB2Decimal))
			{
				dB2Parameter.DB2Type = DB2Type.Decimal;
				dB2Parameter.Value = val;
			}
			else if (type == typeof(DB2ToadDecimal))
			{
				dB2Parameter.DB2Type = DB2Type.Decimal;
				dB2Parameter.Value = ((DB2ToadDecimal)val).Value;
			}
			else if (type == typeof(DB2ToadDecimalFloat))
			{
				dB2Parameter.DB2Type = DB2Type.DecimalFloat;
				dB2Parameter.Value = ((DB2ToadDecimalFloat)val).Value;
			}
			else if (type == typeof(DB2DecimalFloat))
			{
				dB2Parameter.DB2Type = DB2Type.DecimalFloat;
				dB2Parameter.Value = val;
			}
			else if (type == typeof(DB2Double))
			{
				dB2Parameter.DB2Type = DB2Type.Double;
				dB2Parameter.Value = val;
			}
			else if (type == typeof(DB2Int16))
			{
				dB2Parameter.DB2Type = DB2Type.SmallInt;
				dB2Parameter.Value = val;
			}
			else if (type == typeof(DB2Int32))
			{
				dB2Parameter.DB2Type = DB2Type.Integer;
				dB2Parameter.Value = val;
			}
			else if (type == typeof(DB2Int64))
			{
				dB2Parameter.DB2Type = DB2Type.BigInt;
				dB2Parameter.Value = val;
			}
			else if (type == typeof(DB2Real))
			{
				dB2Parameter.DB2Type = DB2Type.Real;
				dB2Parameter.Value = val;
			}
			else if (type == typeof(DB2Real370))
			{
				dB2Parameter.DB2Type = DB2Type.Real370;
				dB2Parameter.Value = val;
			}
			else if (type == typeof(DB2String))
			{
				dB2Parameter.DB2Type = DB2Type.VarChar;
				dB2Parameter.Value = val;
			}
			else if (type == typeof(DB2Time))
			{
				dB2Parameter.DB2Type = DB2Type.Time;
				dB2Parameter.Value = val;
			}
			else if (type == typeof(DB2ToadTime))
			{
				dB2Parameter.DB2Type = DB2Type.Time;
				dB2Parameter.Value = (TimeSpan)(DB2ToadTime)val;
			}
			else if (type == typeof(DB2TimeStamp))
			{
				dB2Parameter.DB2Type = DB2Type.Timestamp;
				dB2Parameter.Value = val;
			}
			else if (type == typeof(DB2ToadTimeStamp))
			{
				// The timestamp is rebuilt from DTValue's date and whole-second fields, with
				// PicoSeconds as the fraction and Precision kept; DTValue's own sub-second part is
				// not used. With an Offset the TimestampOffset type is used, otherwise a plain
				// Timestamp.
				DB2ToadTimeStamp dB2ToadTimeStamp = (DB2ToadTimeStamp)val;
				DateTime dTValue = dB2ToadTimeStamp.DTValue;
				if (dB2ToadTimeStamp.Offset.HasValue)
				{
					dB2Parameter.DB2Type = DB2Type.TimestampOffset;
					dB2Parameter.Value = new DB2TimeStampOffset(dTValue.Year, dTValue.Month, dTValue.Day, dTValue.Hour, dTValue.Minute, dTValue.Second, Convert.ToInt64(dB2ToadTimeStamp.PicoSeconds), dB2ToadTimeStamp.Precision, dB2ToadTimeStamp.Offset.Value);
				}
				else
				{
					dB2Parameter.DB2Type = DB2Type.Timestamp;
					dB2Parameter.Value = new DB2TimeStamp(dTValue.Year, dTValue.Month, dTValue.Day, dTValue.Hour, dTValue.Minute, dTValue.Second, Convert.ToInt64(dB2ToadTimeStamp.PicoSeconds), dB2ToadTimeStamp.Precision);
				}
			}
			else if (type == typeof(DB2RowId))
			{
				dB2Parameter.DB2Type = DB2Type.RowId;
				dB2Parameter.Value = val;
			}
			else if (type == typeof(DB2XsrObjectId))
			{
				dB2Parameter.DB2Type = DB2Type.XmlReference;
				dB2Parameter.Value = val;
			}
			else
			{
				// Unlisted types, including decimals that did not parse as int, go to the base
				// class.
				base.AssignParameterValueExt(param, val);
			}
		}

		/// <summary>
		/// Builds the startup statements and runs them under the connection's sync lock, then reads
		/// location and partition. After that it sets icon indexes, checks licence and minimum
		/// version, and reads the current path last.
		/// </summary>
		protected override void DoAfterConnect()
		{
			string defaultSchema = ((DB2ConnectMediator)(object)base.ConnectOptions).DefaultSchema;
			// A default schema of "*" means no schema statement is generated.
			BuildStartupSqlStatements((defaultSchema == "*") ? null : defaultSchema);
			// Only for version 8 z/OS servers is a non-null user name upper-cased in the connect
			// options.
			if (base.Version.Major == 8 && this.IsZos() && base.ConnectOptions.UserName != null)
			{
				base.ConnectOptions.UserName = base.ConnectOptions.UserName.ToUpperInvariant();
			}
			IDbConnection dbConnection = Db();
			object syncObject = SyncObject(dbConnection);
			lock (syncObject)
			{
				// Startup statements and reads run only if the connection is open; otherwise
				// m_location and m_partition are not set here.
				if (dbConnection.State == ConnectionState.Open)
				{
					ExecuteStartupSqlStatements(dbConnection);
					m_location = CurrentServer(dbConnection);
					if (Type != "DB2ZOS")
					{
						// Partition is read only off z/OS; text that isn't an integer leaves
						// m_partition at 0 through TryParse.
						int.TryParse(CurrentPartition(dbConnection), out m_partition);
					}
				}
			}
			// Type values other than these two leave the icon indexes unchanged.
			switch (Type)
			{
			case "DB2":
				base.ImageIndex = 353;
				base.ImageOverlayIndex = 530;
				break;
			case "DB2ZOS":
				base.ImageIndex = 354;
				base.ImageOverlayIndex = 933;
				break;
			}
			CheckIfConnectionisLicensed();
			// LUW below 8.1.5 and z/OS with a major version below 8 are rejected; for example, LUW
			// 8.1.4 fails while z/OS 8.0 passes. As in the licence check, notification is cleared
			// before Close and a DatabaseException is thrown.
			if ((Type == "DB2" && base.Version < new DatabaseVersion(8, 1, 5)) || (Type == "DB2ZOS" && base.Version.Major < 8))
			{
				base.ConnectOptions.Notification = false;
				Close();
				if (type == "DB2")
				{
					throw new DatabaseException(string.Format(Global.GetString("{0} only supports DB2 for LUW Versions 8.1.5 or later."), Global.ApplicationTitle));
				}
				throw new DatabaseException(string.Format(Global.GetString("{0} only supports DB2 for z/OS Versions 8.1 or later."), Global.ApplicationTitle));
			}
			m_DefaultSchema = DefaultSchema;
			DefaultSQLID = DefaultSchema;
			try
			{
				// The path is read last, and the connection taken at the start is released whether
				// or not CurrentPath throws.
				DefaultPath = CurrentPath(dbConnection);
			}
			finally
			{
				Release(dbConnection);
			}
		}

		/// <summary>
		/// With one name part the caller's default schema is used. With two or more, the first part
		/// is the schema and ObjectName takes the last, so {"S","T"} gives S and T, and {"T"} gives
		/// the default and T.
		/// </summary>
		private string SchemaName(string[] objectName, string defaultSchema)
		{
			if (objectName.Length < 2)
			{
				return defaultSchema;
			}
			return objectName[0];
		}

		/// <summary>
		/// An empty array throws IndexOutOfRangeException.
		/// </summary>
		private string ObjectName(string[] objectName)
		{
			return objectName[objectName.Length - 1];
		}

		/// <summary>
		/// Looks the object up through an OBJECTTYPE TRL whose cache is invalidated first, so the
		/// type is queried fresh. Text matching a ToadObjectType member, ignoring case, returns
		/// that member's own name; empty or unknown text gives an empty string.
		/// </summary>
		public override string GetDbObjectType(string[] names, string defaultSchema)
		{
			string schema = SchemaName(names, defaultSchema);
			string name = ObjectName(names);
			TrlParser trlParser = new TrlParser(SchemaTrl.Parser.BaseTrl);
			trlParser.Type = "OBJECTTYPE";
			ObjectTypeTrl objectTypeTrl = new ObjectTypeTrl(trlParser.Trl, this, schema, name);
			objectTypeTrl.InvalidateCache();
			string type = objectTypeTrl.Type;
			if (!string.IsNullOrEmpty(type))
			{
				try
				{
					return Enum.Parse(typeof(ToadObjectType), type, ignoreCase: true).ToString();
				}
				catch
				{
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Falls back to the base mapping whenever the constants lookup throws. A null trlType also
		/// takes the fallback, because ToUpper throws inside the try.
		/// </summary>
		public override ToadObjectType GetToadObjectType(string trlType)
		{
			try
			{
				return Constants.Types.GetToadDataType(trlType.ToUpper());
			}
			catch
			{
			}
			return base.GetToadObjectType(trlType);
		}

		/// <summary>
		/// CALL and RUN statements are treated as returning a result set; other chunk kinds use the
		/// base rule.
		/// </summary>
		public override QueryResultType ReturnsResultSet(IParserChunk chunk)
		{
			ChunkTypes chunkType = chunk.ChunkType;
			if (chunkType == ChunkTypes.CallStatement || chunkType == ChunkTypes.RunStatement)
			{
				return QueryResultType.Result;
			}
			return base.ReturnsResultSet(chunk);
		}

		/// <summary>
		/// Ignores schema and the flag and is never schema-specific: it joins prefix, underscore
		/// and short description, so prefix P and description D give "P_D".
		/// </summary>
		public override string GetPublishingName(string schema, bool isRALLEREXSupportNoSchema, out bool schemaSpecific)
		{
			schemaSpecific = false;
			return GetPublishingPrefix() + "_" + base.ConnectOptions.DescriptionShort;
		}

		/// <summary>
		/// After a cancel under auto-commit, the transaction is rolled back. If another thread
		/// holds the connection's sync object, the rollback goes straight to command.Transaction
		/// without the lock. Otherwise RollbackTransaction runs while the lock is held, and the
		/// lock is released in finally.
		/// </summary>
		protected override void OnAfterCommandCancel(IDbCommand command)
		{
			base.OnAfterCommandCancel(command);
			if (base.AutoCommit)
			{
				object syncObject = SyncObject(command.Connection);
				if (!Monitor.TryEnter(syncObject))
				{
					command.Transaction.Rollback();
				}
				else
				{
					try
					{
						RollbackTransaction(command.Connection, command.Transaction, false);
					}
					finally
					{
						Monitor.Exit(syncObject);
					}
				}
			}
		}

		/// <summary>
		/// An unlicensed DB2ZOS or DB2 type clears notification, closes the connection and throws
		/// DatabaseException; other Type values pass.
		/// </summary>
		private void CheckIfConnectionisLicensed()
		{
			if (Type == "DB2ZOS" && !MapValidation.DB2ZOSLicensed())
			{
				base.ConnectOptions.Notification = false;
				Close();
				throw new DatabaseException("DB2 ZOS connections are not currently licensed.");
			}
			if (Type == "DB2" && !MapValidation.DB2Licensed())
			{
				base.ConnectOptions.Notification = false;
				Close();
				throw new DatabaseException("DB2 LUW connections are not currently licensed.");
			}
		}

		/// <summary>
		/// Starts type from the provider, then reads the server type reported by the DB2Connection.
		/// A value of "DB2" switches type to "DB2ZOS", the listed platforms close the connection
		/// and throw InformationException, and any other value keeps the provider type. The
		/// connection is released in finally on every path, including the early return.
		/// </summary>
		private void SetServerType()
		{
			type = base.Provider.Type;
			DB2Connection dB2Connection = (DB2Connection)Db(ConnectionType.Connection);
			try
			{
				m_serverType = dB2Connection.ServerType;
				switch (m_serverType)
				{
				default:
					return;
				case "DB2":
					type = "DB2ZOS";
					break;
				case "QAS":
				case "AS":
				case "QSQLDS/VM":
				case "SQLDS/VM":
				case "QSQLDS/VSE":
				case "SQLDS/VSE":
				case "IDS/UNIX32":
				case "IDS/UNIX64":
				case "IDS/NT32":
				case "IDS/NT64":
				case "QLU62SPM":
				case "LU62SPM":
				{
					base.ConnectOptions.Notification = false;
					Close();
					string @string = Global.GetString("Connection to [{0}] platform is not supported.");
					throw new InformationException(Confirmations.Info, SystemIcons.Error, string.Format(@string, ServerType));
				}
				}
			}
			finally
			{
				Release(dB2Connection);
			}
		}

		/// <summary>
		/// Built on first access and cached in _capabilities. The flag depending on Connected and
		/// Type is fixed at that moment, so a first read before connecting stores false for it.
		/// </summary>
		public override ConnectionCapabilities Capabilities
		{
			get
			{
				if (_capabilities == null)
				{
					return _capabilities = new ConnectionCapabilities(true, false, true, true, true, false, false, base.Connected && Type == "DB2ZOS", true, false, false, true, DefaultReadOnly(), false, false, false, CommandBehavior.SchemaOnly, CommandBehavior.SchemaOnly, false, false);
				}
				return _capabilities;
			}
		}

		/// <summary>
		/// Caches the client version in a static field on first use; later calls from any
		/// connection reuse it.
		/// </summary>
		private static void ReadClientVersion()
		{
			if (clientVersion == null)
			{
				clientVersion = DB2Utils.GetClientVersion();
			}
		}

		/// <summary>
		/// True only for 8.1 with build below 7, e.g. 8.1.6; 8.1.7 counts in ClientIs82OrUp
		/// instead.
		/// </summary>
		private static bool ClientIs81()
		{
			ReadClientVersion();
			if (clientVersion.Major == 8 && clientVersion.Minor == 1)
			{
				return clientVersion.Build < 7;
			}
			return false;
		}

		/// <summary>
		/// True for 8.1 build 7 or later, any 8.x with minor 2 or more, and any major above 8. This
		/// and ClientIs81 never both return true, and 8.0 satisfies neither.
		/// </summary>
		private static bool ClientIs82OrUp()
		{
			ReadClientVersion();
			if (clientVersion.Major == 8 && clientVersion.Minor == 1 && clientVersion.Build >= 7)
			{
				return true;
			}
			if (clientVersion.Major == 8 && clientVersion.Minor >= 2)
			{
				return true;
			}
			return clientVersion.Major > 8;
		}

		/// <summary>
		/// Looks up the id recorded for this provider connection while locking the shared
		/// dictionary, and formats it with invariant culture; an unrecorded connection gives null.
		/// </summary>
		public override string ConnectionIdentifier(IDbConnection dbConnection)
		{
			lock (connectionID)
			{
				if (connectionID.ContainsKey(dbConnection))
				{
					return connectionID[dbConnection].ToString(CultureInfo.InvariantCulture);
				}
				return null;
			}
		}

		/// <summary>
		/// Only subroutine TRLs are supported here and in GetRunBlock; any other TRL throws
		/// NotSupportedException.
		/// </summary>
		public override RunParameterInfo[] GetRunParameters(ITrl trl)
		{
			if (trl is SubroutineTrl subroutineTrl)
			{
				return SubroutineTrl.GetRunParametersInfo(subroutineTrl);
			}
			throw new NotSupportedException("Not supported for " + trl);
		}

		public override string GetRunBlock(ITrl procedure, IDataParameter[] parameters)
		{
			if (procedure is SubroutineTrl subroutineTrl)
			{
				return SubroutineTrl.GetRunBlock(subroutineTrl, parameters);
			}
			throw new NotSupportedException("Not supported for " + procedure);
		}

		/// <summary>
		/// Copies the listed properties into a new DB2Parameter; for IndexedRows parameters the
		/// value is dropped, so the clone carries null.
		/// </summary>
		public override IDataParameter CloneParameter(IDataParameter parameter)
		{
			DB2Parameter dB2Parameter = (DB2Parameter)parameter;
			return new DB2Parameter(dB2Parameter.ParameterName, dB2Parameter.DB2Type, dB2Parameter.Size, dB2Parameter.Direction, dB2Parameter.IsNullable, dB2Parameter.Precision, dB2Parameter.Scale, dB2Parameter.SourceColumn, dB2Parameter.SourceVersion, (dB2Parameter.DB2Type == DB2Type.IndexedRows) ? null : dB2Parameter.Value);
		}

		/// <summary>
		/// Rebuilds the statement list from the connect options in a fixed order: session user (LUW
		/// only), schema, path, degree, then lock timeout (LUW only). Each statement is stored for
		/// ExecuteStartupSqlStatements and also passed to AddStartupSql. Session user, path, degree
		/// and lock timeout values are inserted as given.
		/// </summary>
		private void BuildStartupSqlStatements(string defaultSchema)
		{
			startupSqlStatements = new StringCollection();
			if (Type != "DB2ZOS")
			{
				m_sessionUser = ((DB2ConnectMediator)(object)base.ConnectOptions).SessionUser;
				if (!string.IsNullOrEmpty(m_sessionUser))
				{
					string statement = $"SET SESSION_USER = {m_sessionUser}";
					startupSqlStatements.Add(statement);
					AddStartupSql(statement);
				}
			}
			if (!string.IsNullOrEmpty(defaultSchema))
			{
				if (Type == "DB2ZOS")
				{
					// On z/OS the schema is set through CURRENT SQLID, upper-cased with single
					// quotes doubled, so o'brien gives SET CURRENT SQLID = 'O''BRIEN'. CURRENT
					// SCHEMA is then reset to DEFAULT.
					string statement = $"SET CURRENT SQLID = '{defaultSchema.ToUpper().Replace("'", "''")}'";
					startupSqlStatements.Add(statement);
					AddStartupSql(statement);
					statement = "SET CURRENT SCHEMA DEFAULT";
					startupSqlStatements.Add(statement);
					AddStartupSql(statement);
				}
				else
				{
					// On LUW the schema goes through TrlUtil.RealObjectName and
					// DB2TrlParser.DoubleQuote instead of the z/OS upper-casing.
					string statement = string.Format($"SET CURRENT SCHEMA {DB2TrlParser.DoubleQuote(TrlUtil.RealObjectName(defaultSchema))}");
					startupSqlStatements.Add(statement);
					AddStartupSql(statement);
				}
			}
			m_defaultPath = ((DB2ConnectMediator)(object)base.ConnectOptions).DefaultPath;
			if (!string.IsNullOrEmpty(m_defaultPath))
			{
				string statement = $"SET PATH = {m_defaultPath}";
				startupSqlStatements.Add(statement);
				AddStartupSql(statement);
			}
			m_degree = ((DB2ConnectMediator)(object)base.ConnectOptions).Degree;
			if (!string.IsNullOrEmpty(m_degree))
			{
				string statement = $"SET CURRENT DEGREE = {m_degree}";
				startupSqlStatements.Add(statement);
				AddStartupSql(statement);
			}
			// The isolation level is stored but produces no statement here.
			m_isolationLevel = ((DB2ConnectMediator)(object)base.ConnectOptions).IsolationLevel;
			if (Type != "DB2ZOS")
			{
				m_lockTimeout = ((DB2ConnectMediator)(object)base.ConnectOptions).LockTimeout;
				if (!string.IsNullOrEmpty(m_lockTimeout))
				{
					string statement = $"SET LOCK TIMEOUT {m_lockTimeout}";
					startupSqlStatements.Add(statement);
					AddStartupSql(statement);
				}
			}
		}

		/// <summary>
		/// Commits before and after the statements, which run one at a time on a single command
		/// while holding the list's SyncRoot. A failing statement is reported through
		/// NotificationManager and the loop continues with the next one. The command and its
		/// parameters are disposed in finally.
		/// </summary>
		private void ExecuteStartupSqlStatements(IDbConnection connection)
		{
			IDbCommand dbCommand = connection.CreateCommand();
			try
			{
				CommitConnection(connection);
				lock (startupSqlStatements.SyncRoot)
				{
					foreach (string startupSqlStatement in startupSqlStatements)
					{
						try
						{
							dbCommand.CommandText = startupSqlStatement;
							EnsureTransaction(dbCommand);
							// Each statement is traced before it executes, so a failing statement
							// still appears in the trace.
							ConnectionTrace.AddEntry(this, dbCommand.Connection, Global.GetString("Executed on {0} {1}: {2}", base.Provider.ConnectionIDName, ConnectionIdentifier(dbCommand.Connection), ""), dbCommand.CommandText);
							dbCommand.ExecuteNonQuery();
						}
						catch (Exception exc)
						{
							DatabaseException ex = new DatabaseException(Global.GetString("Error executing startup script"), this, exc);
							NotificationManager.Exception(this, ex);
						}
					}
				}
			}
			finally
			{
				((DB2ParameterCollection)dbCommand.Parameters).Dispose();
				dbCommand.Dispose();
			}
			CommitConnection(connection);
		}
	}
}
