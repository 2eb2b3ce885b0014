/*
 * Adapts a generic connection layer to DB2. It turns field names into parameter markers, maps
 * parameters to DB2Parameter types and back through a "size,precision,scale" string, and builds
 * DB2 data adapters and command builders under per-connection locks. SpecialExecute is the script
 * entry point: after the base handling it routes CONNECT, commit, rollback, SET and syncpoint
 * chunks to in-process handlers, sends listed LUW commands through a cached per-connection
 * command-line client, and passes z/OS utility, DB2 and DSN commands to their own executors. LUW
 * utility output is then scanned line by line for message numbers and summary counts, and warnings
 * are raised or queued from the result. Syncpoint, utility ID and restart state live in
 * dictionaries keyed by IDbConnection and locked on the dictionary itself; SpecialExecute,
 * GetSyncpoint, GetUtilityID and SetRestart share them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Runtime;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using IBM.Data.DB2;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using Quest.FastData;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;
using Quest.Toad.DB2.Classic.BrowserModelProvider;
using Quest.Toad.DB2.Editor;
using Quest.Toad.DB2.ProviderCommon;
using Quest.Toad.DB2Wrapper;
using static Quest.Toad.DB2Wrapper.CommandExec;
using static Quest.Toad.DB2Wrapper.DB2CLPServer;
using Quest.Toad.Editor;
using Quest.Toad.Editor.Highlight;
using Quest.Toad.Exceptions;
using Quest.Toad.Grouping;
using Quest.Toad.Map;
using Quest.Toad.Modeler;
using Quest.Toad.Plugin;
using Quest.Toad.Processing;
using Quest.Toad.Util;
using Quest.QP5;

namespace Quest.Toad.DB2
{
	public sealed partial class DB2ToadConnection : Connection, IDB2ToadConnection
	{
		/// <summary>
		/// Normalizes a field name into a parameter marker according to the client version. On an
		/// 8.2-or-later client a leading ':', '?' or '@' is replaced, so ":ID" or "@ ID" becomes
		/// ParameterMarker + "ID". On an 8.1 client a bare "?" stays unnamed, and a name starting
		/// with ':' or '@' is rejected. A name with no such prefix, including "", gets
		/// ParameterMarker prepended. Any other prefixed name, such as "?x" on 8.1, is returned
		/// unchanged.
		/// </summary>
		public override string ParameterName(string fieldName)
		{
			if (fieldName.IndexOfAny(new char[3] { ':', '?', '@' }) == 0 && ClientIs82OrUp())
			{
				return ParameterMarker + fieldName.Substring(1).TrimStart();
			}
			if (fieldName == "?" && ClientIs81())
			{
				return "?";
			}
			if (fieldName.IndexOfAny(new char[2] { ':', '@' }) == 0 && ClientIs81())
			{
				throw new Exception(Global.GetString("Only unnamed parameters may be used with this DB2 Client version."));
			}
			if (fieldName.IndexOfAny(new char[3] { ':', '?', '@' }) != 0)
			{
				return ParameterMarker + fieldName;
			}
			return fieldName;
		}

		/// <summary>
		/// Parameters start out nullable and are typed through AssignParameterType, so a null
		/// datatype and a null other keep the DbType.String default.
		/// </summary>
		public override IDataParameter CreateParameter(string datatype, string other)
		{
			DB2Parameter dB2Parameter = new DB2Parameter();
			((DbParameter)(object)dB2Parameter).IsNullable = true;
			AssignParameterType((IDataParameter)(object)dB2Parameter, datatype, other);
			return (IDataParameter)(object)dB2Parameter;
		}

		/// <summary>
		/// DbType is reset to String first. A datatype that matches a DB2Type name, compared
		/// case-insensitively, then sets the provider type; an unknown name is ignored.
		/// </summary>
		public override void AssignParameterType(IDataParameter par, string datatype, string other)
		{
			DB2Parameter dB2Parameter = (DB2Parameter)(object)par;
			((DbParameter)(object)dB2Parameter).DbType = System.Data.DbType.String;
			if (datatype != null)
			{
				try
				{
					dB2Parameter.DB2Type = (DB2Type)Enum.Parse(typeof(DB2Type), datatype, ignoreCase: true);
				}
				catch (ArgumentException)
				{
				}
			}
			if (other == null)
			{
				return;
			}
			// The other string has the form produced by GetOtherInformation and is split on the
			// invariant list separator ",". For example, "20,10,2" gives Size 20, Precision 10 and
			// Scale 2. An empty or unparsable part leaves that property unchanged, so "20,,2"
			// skips precision.
			string[] parameterParts = other.Split(new string[1] { CultureInfo.InvariantCulture.TextInfo.ListSeparator }, StringSplitOptions.None);
			if (parameterParts.Length != 0 && parameterParts[0].Length > 0)
			{
				int sizeValue = 0;
				if (int.TryParse(parameterParts[0], NumberStyles.Integer, (IFormatProvider)CultureInfo.InvariantCulture, out sizeValue))
				{
					((DbParameter)(object)dB2Parameter).Size = sizeValue;
				}
			}
			if (parameterParts.Length > 1 && parameterParts[1].Length > 0)
			{
				byte precisionValue = 0;
				// Precision and scale are parsed as byte, so a negative value or one above 255 is
				// ignored.
				if (byte.TryParse(parameterParts[1], NumberStyles.Integer, (IFormatProvider)CultureInfo.InvariantCulture, out precisionValue))
				{
					((DbParameter)(object)dB2Parameter).Precision = precisionValue;
				}
			}
			if (parameterParts.Length > 2 && parameterParts[2].Length > 0)
			{
				byte scaleValue = 0;
				if (byte.TryParse(parameterParts[2], NumberStyles.Integer, (IFormatProvider)CultureInfo.InvariantCulture, out scaleValue))
				{
					((DbParameter)(object)dB2Parameter).Scale = scaleValue;
				}
			}
		}

		/// <summary>
		/// Returns every DB2Type enum name except Invalid; these are names that AssignParameterType
		/// can parse.
		/// </summary>
		public override string[] GetDataTypeNames()
		{
			List<string> typeNames = new List<string>((IEnumerable<string>)Enum.GetNames(typeof(DB2Type)));
			int invalidIndex;
			if ((invalidIndex = typeNames.IndexOf(Enum.GetName(typeof(DB2Type), (object)DB2Type.Invalid))) >= 0)
			{
				typeNames.RemoveAt(invalidIndex);
			}
			return typeNames.ToArray();
		}

		protected override string GetDataTypeNameExt(IDataParameter parameter)
		{
			DB2Parameter dB2Parameter = (DB2Parameter)(object)parameter;
			return dB2Parameter.DB2Type.ToString();
		}

		/// <summary>
		/// Writes Size, Precision and Scale joined by the invariant list separator, e.g. "20,10,2".
		/// This is the exact form AssignParameterType parses back.
		/// </summary>
		public override string GetOtherInformation(IDataParameter parameter)
		{
			DB2Parameter dB2Parameter = (DB2Parameter)(object)parameter;
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.AppendFormat((IFormatProvider)CultureInfo.InvariantCulture, "{1}{0}{2}{0}{3}", new object[4] { CultureInfo.InvariantCulture.TextInfo.ListSeparator, ((DbParameter)(object)dB2Parameter).Size, ((DbParameter)(object)dB2Parameter).Precision, ((DbParameter)(object)dB2Parameter).Scale });
			return stringBuilder.ToString();
		}

		/// <summary>
		/// The adapter returns provider-specific DB2 types instead of converting column values to
		/// plain .NET types.
		/// </summary>
		protected override IDbDataAdapter Adapter()
		{
			DB2DataAdapter dB2DataAdapter = new DB2DataAdapter();
			((DataAdapter)(object)dB2DataAdapter).ReturnProviderSpecificTypes = true;
			return (IDbDataAdapter)(object)dB2DataAdapter;
		}

		/// <summary>
		/// Generates the update, delete and insert commands for the adapter's select.
		/// UpdateDataAdapter generates them again on a fresh adapter and connection in three cases:
		/// there is no select connection, that connection is Broken or Closed, or generation throws
		/// InvalidOperationException. Whenever a builder is returned, it is the one created here.
		/// </summary>
		protected override object CommandBuilder(IDbDataAdapter adapter)
		{
			DB2Connection selectConnection = (DB2Connection)(object)((IDbDataAdapter)adapter).SelectCommand.Connection;
			DB2CommandBuilder dB2CommandBuilder = new DB2CommandBuilder(adapter as DB2DataAdapter);
			((DbCommandBuilder)(object)dB2CommandBuilder).QuoteSuffix = "\"";
			((DbCommandBuilder)(object)dB2CommandBuilder).QuotePrefix = "\"";
			try
			{
				if (((IDbDataAdapter)adapter).SelectCommand.Connection == null)
				{
					UpdateDataAdapter(adapter, dB2CommandBuilder, (DB2Connection)(object)Db());
					return dB2CommandBuilder;
				}
				// Generation runs over the select connection, so it holds that connection's sync
				// object. The explicit throw for a Broken or Closed state lands in the catch below
				// and triggers the rebuild.
				lock (SyncObject((IDbConnection)(object)selectConnection))
				{
					if (((DbConnection)(object)selectConnection).State == ConnectionState.Broken || ((DbConnection)(object)selectConnection).State == ConnectionState.Closed)
					{
						throw new InvalidOperationException();
					}
					dB2CommandBuilder.GetUpdateCommand();
					dB2CommandBuilder.GetDeleteCommand();
					dB2CommandBuilder.GetInsertCommand();
					// When auto-commit is enabled, the connection is committed after the three
					// commands are generated.
					if (AutoCommitEnabled((IDbConnection)(object)selectConnection))
					{
						CommitConnection((IDbConnection)(object)selectConnection);
					}
				}
			}
			catch (InvalidOperationException)
			{
				UpdateDataAdapter(adapter, dB2CommandBuilder, selectConnection);
			}
			return dB2CommandBuilder;
		}

		/// <summary>
		/// Rebuilds the select on the connection of a new base adapter, keeping the same text. It
		/// uses that connection's transaction, the configured timeout and cloned parameters, then
		/// generates the three commands there. On any failure the caller's builder is disposed and
		/// the exception is rethrown.
		/// </summary>
		private void UpdateDataAdapter(IDbDataAdapter adapter, DB2CommandBuilder callerBuilder, DB2Connection conn)
		{
			ToadDataAdapter toadDataAdapter = base.Adapter(string.Empty, new object[0]);
			DB2Connection adapterConnection = (DB2Connection)(object)((IDbDataAdapter)toadDataAdapter.DbDataAdapter).SelectCommand.Connection;
			((IDbDataAdapter)toadDataAdapter.DbDataAdapter).SelectCommand = (IDbCommand)new DB2Command(adapter.SelectCommand.CommandText, adapterConnection, (DB2Transaction)(object)base.Transaction((IDbConnection)(object)adapterConnection));
			((IDbDataAdapter)toadDataAdapter.DbDataAdapter).SelectCommand.CommandTimeout = Global.Settings.CommandTimeout;
			foreach (IDataParameter parameter in adapter.SelectCommand.Parameters)
			{
				((IDbDataAdapter)toadDataAdapter.DbDataAdapter).SelectCommand.Parameters.Add((object)CloneParameter(parameter));
			}
			// The lock is held across the schema change, command generation, adapter disposal and
			// commit. The nested finally releases it even if Dispose or the commit throws.
			object syncLock = SyncObject((IDbConnection)(object)adapterConnection);
			global::Quest.Toad.Processing.Lock.Acquire(syncLock);
			try
			{
				// When ConnectionSchema reports a schema for the caller's connection, the fresh
				// connection is moved to it before generation.
				string callerSchema = ConnectionSchema(conn);
				if (!string.IsNullOrEmpty(callerSchema))
				{
					ChangeSchema((IDbConnection)(object)adapterConnection, callerSchema);
				}
				DB2CommandBuilder dB2CommandBuilder = new DB2CommandBuilder(toadDataAdapter.DbDataAdapter as DB2DataAdapter);
				((DbCommandBuilder)(object)dB2CommandBuilder).QuoteSuffix = "\"";
				((DbCommandBuilder)(object)dB2CommandBuilder).QuotePrefix = "\"";
				try
				{
					dB2CommandBuilder.GetUpdateCommand();
					dB2CommandBuilder.GetDeleteCommand();
					dB2CommandBuilder.GetInsertCommand();
				}
				finally
				{
					((IDisposable)(object)dB2CommandBuilder)?.Dispose();
				}
			}
			catch
			{
				((IDisposable)(object)callerBuilder)?.Dispose();
				throw;
			}
			finally
			{
				try
				{
					toadDataAdapter.Dispose();
					if (AutoCommitEnabled((IDbConnection)(object)adapterConnection))
					{
						CommitConnection((IDbConnection)(object)adapterConnection);
					}
				}
				finally
				{
					global::Quest.Toad.Processing.Lock.Release(syncLock);
				}
			}
		}

		/// <summary>
		/// Refreshes the builder's schema while holding the select connection's sync object. Any
		/// other builder type, or a builder with no select command, does nothing.
		/// </summary>
		public override void PrepareCommandBuilder(object commandBuilder)
		{
			DB2CommandBuilder db2Builder = commandBuilder as DB2CommandBuilder;
			if (db2Builder != null && db2Builder.DataAdapter.SelectCommand != null)
			{
				lock (SyncObject((IDbConnection)db2Builder.DataAdapter.SelectCommand.Connection))
				{
					((DbCommandBuilder)(object)db2Builder).RefreshSchema();
				}
			}
		}

		/// <summary>
		/// Runs the base handling first, then acts only when Processing is still Unspecified and
		/// the chunk type is not 3, 4 or 5. Each branch that runs sets Result and marks Processing
		/// Completed. Chunks left with a null Result can still be run by the CLP fallback at the
		/// end.
		/// </summary>
		public override void SpecialExecute(SpecialExecuteContext context)
		{
			base.SpecialExecute(context);
			ChunkTypes chunkType = ((IParsable)context.Chunk).ChunkType;
			ChunkTypes chunkSubtype = ((IParsable)context.Chunk).ChunkSubtype;
			IDbConnection dbConnection = context.DbConnection;
			string sql = context.Sql;
			if (context.Processing == SpecialExecuteContext.SpecialExecuteProcessing.Unspecified && chunkType != (ChunkTypes)4 && chunkType != (ChunkTypes)3 && chunkType != (ChunkTypes)5)
			{
				// Outside CLP mode, a type-223 chunk or text starting with "#CONNECT" switches
				// connections. Everything after the first space is taken as a database name and
				// looked up in the DB2 connection hierarchy. The current connection is released
				// only when a different one is found. The early return skips the CLP fallback and
				// the z/OS delay.
				if (!context.UseCLP && (chunkType == (ChunkTypes)223 || ((IParsable)context.Chunk).Text.StartsWith("#CONNECT", StringComparison.InvariantCultureIgnoreCase)))
				{
					string chunkText = ((IParsable)context.Chunk).Text;
					string targetDbName = chunkText.Substring(chunkText.IndexOf(" ")).Trim();
					ConnectMediator connectMediator = FindToadConnectionByDBName(targetDbName);
					if (connectMediator != null)
					{
						Connection nextConnection = ConnectionFacade.GetConnection(connectMediator, true, null);
						if (nextConnection != context.Connection)
						{
							context.Connection.Release(context.DbConnection);
						}
						context.NextConnection = nextConnection;
						return;
					}
					string notFoundMsg = $"Connection Name: \"{targetDbName}\" was not found in the Connection Manager";
					throw new DatabaseException(notFoundMsg, (IConnection)(object)this);
				}
				// Chunk 890 commits, then reads an integer after strSyncStatement as the
				// connection's syncpoint. A value of 0 or more is added or replaces the old entry.
				// A negative or unparsable value (both end up as -1) removes any entry, so
				// GetSyncpoint returns -1 again.
				if (chunkType == (ChunkTypes)890)
				{
					if (context.AllowProcessing)
					{
						CommitConnection(dbConnection);
						context.Result = (object)ScriptEngine.SuccessMessage();
						context.Processing = SpecialExecuteContext.SpecialExecuteProcessing.Completed;
						lock (connectionSyncpoints)
						{
							int syncpointValue = -1;
							if (!int.TryParse(context.Sql.Substring(strSyncStatement.Length).Trim(), out syncpointValue))
							{
								syncpointValue = -1;
							}
							if (connectionSyncpoints.ContainsKey(dbConnection))
							{
								if (syncpointValue < 0)
								{
									connectionSyncpoints.Remove(dbConnection);
								}
								else
								{
									connectionSyncpoints[dbConnection] = syncpointValue;
								}
							}
							else if (syncpointValue >= 0)
							{
								connectionSyncpoints.Add(dbConnection, syncpointValue);
							}
						}
					}
				}
				else if (chunkType == (ChunkTypes)40)
				{
					// Chunk 40 commits the connection and chunk 138 below rolls it back. When
					// AllowProcessing is false, neither does anything and Result stays null.
					if (context.AllowProcessing)
					{
						CommitConnection(dbConnection);
						context.Result = (object)ScriptEngine.SuccessMessage();
						context.Processing = SpecialExecuteContext.SpecialExecuteProcessing.Completed;
					}
				}
				else if (chunkType == (ChunkTypes)138)
				{
					if (context.AllowProcessing)
					{
						RollbackConnection(dbConnection);
						context.Result = (object)ScriptEngine.SuccessMessage();
						context.Processing = SpecialExecuteContext.SpecialExecuteProcessing.Completed;
					}
				}
				else if (chunkType == (ChunkTypes)141 && chunkSubtype != (ChunkTypes)1002)
				{
					// Chunk 141 is run as a plain command, except subtype 1002, which is left to
					// the branches below.
					if (context.AllowProcessing)
					{
						ExecuteSetStatement(dbConnection, ((IParsable)context.Chunk).Text);
						context.Result = (object)ScriptEngine.SuccessMessage();
						context.Processing = SpecialExecuteContext.SpecialExecuteProcessing.Completed;
					}
				}
				else if (Type == "DB2")
				{
					// On LUW, only chunk types listed in listBPChunks are handled here. The map
					// also supplies the CLP requirement passed to ExecCmd, and GetCLPRequirement
					// reads the same map.
					DB2CLPServer.Required clpRequirement = DB2CLPServer.Required.None;
					if (listBPChunks.TryGetValue(chunkType, out clpRequirement))
					{
						// A chunk run from the editor without DB2 command licensing is refused.
						// Which of two messages is shown depends on MapValidation.IsAnalystsApp.
						if (context.ExecutedFromEditor && !DB2CommandSupportLicensed)
						{
							if (global::Quest.Toad.Map.MapValidation.IsAnalystsApp())
							{
								throw new InformationException(MessageBoxIcon.Hand, Global.GetString("Toad Data Point does not support DB2 commands execution."));
							}
							throw new InformationException(MessageBoxIcon.Hand, Global.GetString("The freeware version of Toad does not support DB2 commands execution."));
						}
						if (context.AllowProcessing)
						{
							// CheckPackages runs only while the flag DB2Checked[1] is unset.
							if (!DB2Checked[1])
							{
								CheckPackages();
							}
							// Chunk 715, and any chunk whose enum name starts with "Get", "List"
							// or "Autoconfigure", shows its output as a one-column table rather
							// than text.
							bool showAsTable = false;
							string chunkTypeName = chunkType.ToString();
							if (chunkType == (ChunkTypes)715 || chunkTypeName.StartsWith("Get") || chunkTypeName.StartsWith("List") || chunkTypeName.StartsWith("Autoconfigure"))
							{
								showAsTable = true;
							}
							if (chunkType == (ChunkTypes)33 && !sql.Contains("USER"))
							{
								int userInsertPos = sql.IndexOf(' ', 17);
								if (userInsertPos > 0)
								{
									string userClause = "USER '" + base.ConnectOptions.UserName + "' USING '" + Encryption.Decrypt(base.ConnectOptions.Password) + "' ";
									sql = sql.Insert(userInsertPos + 1, userClause);
								}
							}
							// CheckDSD throws before the command-line call on a driver-package
							// installation or connection.
							CheckDSD(sql);
							string cmdOutput = CommandExec.ExecCmd(GetConnectionCLPClient(dbConnection), sql, clpRequirement, Database, Node, User, Password, CurrentSchema(dbConnection));
							if (!showAsTable)
							{
								// Utility chunks are checked for warnings and errors.
								// listBPUtilChunks must stay sorted, because BinarySearch assumes
								// that order.
								if (listBPUtilChunks.BinarySearch(chunkType) >= 0)
								{
									InspectUtilityResult(context, this, cmdOutput);
								}
								else
								{
									context.Result = (object)cmdOutput;
								}
							}
							else
							{
								ResultToTable(context, cmdOutput);
							}
						}
						else
						{
							// When processing is not allowed, the chunk still completes, with an
							// empty string as its result.
							context.Result = (object)string.Empty;
						}
						context.Processing = SpecialExecuteContext.SpecialExecuteProcessing.Completed;
					}
				}
				else if (Type == "DB2ZOS")
				{
					// listUtilChunks and listDSNChunks are searched with BinarySearch, so both
					// must stay sorted in ChunkTypes order.
					if (listUtilChunks.BinarySearch(chunkType) >= 0)
					{
						ExecUtility(context);
					}
					else
					{
						if (context.AllowProcessing)
						{
							// Any cached template for this connection is dropped before a
							// non-utility z/OS statement runs.
							lock (connectionTemplates)
							{
								if (dbConnection != null && connectionTemplates.ContainsKey(dbConnection))
								{
									connectionTemplates.Remove(dbConnection);
								}
							}
						}
						// SQL that starts with '-' and is at least two characters long is treated
						// as a DB2 command. Both the analysts-app check and IsDB2CmdSupported must
						// pass before ExecDB2Cmd runs; otherwise a DatabaseException wraps the
						// specific reason.
						if (context.Sql.Length > 1 && context.Sql[0] == '-')
						{
							if (global::Quest.Toad.Map.MapValidation.IsAnalystsApp())
							{
								DB2ZOSDB2CmdException noTdaException = new DB2ZOSDB2CmdException(NoTDAMsg, this);
								throw new DatabaseException(DB2CmdFailedMsg, (IConnection)(object)this, (Exception)noTdaException);
							}
							if (!IsDB2CmdSupported())
							{
								DB2ZOSDB2CmdException noComponentsException = new DB2ZOSDB2CmdException(NoZOSComponentsMsg, this);
								throw new DatabaseException(DB2CmdFailedMsg, (IConnection)(object)this, (Exception)noComponentsException);
							}
							ExecDB2Cmd(context);
						}
						else if (listDSNChunks.BinarySearch(chunkType) >= 0)
						{
							ExecDSNCmd_AdminCommandDSN(context);
						}
					}
				}
			}
			// Any chunk still without a result, when run from the editor in CLP mode, goes through
			// the command-line client with no special requirement and returns raw text. This check
			// depends only on Result, not on the Processing state set earlier.
			if (context.Result == null && context.UseCLP && context.ExecutedFromEditor)
			{
				CheckDSD(sql);
				string clpOutput = CommandExec.ExecCmd(GetConnectionCLPClient(dbConnection), sql, DB2CLPServer.Required.None, Database, Node, User, Password, CurrentSchema(dbConnection));
				context.Result = (object)clpOutput;
				context.Processing = SpecialExecuteContext.SpecialExecuteProcessing.Completed;
			}
			// On z/OS, a configured delay of 1 to 10000 ms is applied after every call that
			// reaches this point. A value of 0, or one above 10000, means no delay.
			if (Type == "DB2ZOS" && DB2SmokeTestRunnerCommandDelay.Value > 0 && DB2SmokeTestRunnerCommandDelay.Value <= 10000)
			{
				Thread.Sleep(DB2SmokeTestRunnerCommandDelay.Value);
			}
		}

		/// <summary>
		/// Rejects the command when either the active client interface or this connection's own
		/// type is a Data Server Driver package. The message includes the command text.
		/// </summary>
		private void CheckDSD(string command)
		{
			if (DB2Utils.ActiveDB2Interface != null && DB2Utils.ActiveDB2Interface.InstallationType == DB2InstallationType.DataServerDriverPackage)
			{
				throw new InformationException(MessageBoxIcon.Hand, Global.GetString("Requested action is not supported by Data Server Driver.\r\n\r\n{0}", new object[1] { command }));
			}
			if (((DB2ConnectMediator)(object)base.ConnectOptions).DB2ConnectionType == DB2InstallationType.DataServerDriverPackage)
			{
				throw new InformationException(MessageBoxIcon.Hand, Global.GetString("Requested action is not supported by Connection string connection.\r\n\r\n{0}", new object[1] { command }));
			}
		}

		/// <summary>
		/// Searches only under the first top-level hierarchy node named "DB2". Returns null when
		/// there is no such node or no connection matches.
		/// </summary>
		public static ConnectMediator FindToadConnectionByDBName(string dbName)
		{
			Node root = Global.ConnHierarchy.Root;
			Node node = null;
			for (int i = 0; i < root.ChildCount; i++)
			{
				if (root.Child(i).Name == "DB2")
				{
					node = root.Child(i);
					break;
				}
			}
			if (node == null)
			{
				return null;
			}
			return FindToadConnectionByDBName(node, dbName);
		}

		/// <summary>
		/// Searches depth-first: each child's subtree is searched before that child's own Database
		/// is compared. The comparison is case-insensitive, blank names never match, and the first
		/// match wins. For example, if group G comes first and holds a SAMPLE connection, and a
		/// later sibling is also SAMPLE, the one inside G is returned.
		/// </summary>
		private static ConnectMediator FindToadConnectionByDBName(Node rootNode, string dbName)
		{
			ConnectMediator result = null;
			for (int i = 0; i < rootNode.ChildCount; i++)
			{
				if (rootNode.Child(i).ChildCount > 0)
				{
					result = FindToadConnectionByDBName(rootNode.Child(i), dbName);
					if (result != null)
					{
						break;
					}
				}
				if (!string.IsNullOrWhiteSpace(rootNode.Child(i).ConnectOptions.Database) && rootNode.Child(i).ConnectOptions.Database.Equals(dbName, StringComparison.InvariantCultureIgnoreCase))
				{
					result = rootNode.Child(i).ConnectOptions;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Creates a command-line client for a connection on first use, or when the cached entry is
		/// null, and reuses it afterwards. Every client is created for this object's Database and
		/// User.
		/// </summary>
		private CommandExecClient GetConnectionCLPClient(IDbConnection dbConnection)
		{
			if (!connectionCLPClients.ContainsKey(dbConnection) || connectionCLPClients[dbConnection] == null)
			{
				connectionCLPClients[dbConnection] = CommandExec.GetDB2Client(string.Empty, Database, User);
			}
			return connectionCLPClients[dbConnection];
		}

		/// <summary>
		/// If no transaction was open beforehand, the SET statement is committed right after it
		/// runs. Otherwise it is left inside the existing transaction.
		/// </summary>
		private void ExecuteSetStatement(IDbConnection dbConnection, string statement)
		{
			bool commitAfter = false;
			if (!HasExistingTransaction(dbConnection))
			{
				commitAfter = true;
			}
			IDbCommand command = base.CreateCommand(dbConnection, statement, new object[0]);
			try
			{
				base.EnsureTransaction(command);
				command.ExecuteNonQuery();
				if (commitAfter)
				{
					base.CommitConnection(dbConnection);
				}
			}
			finally
			{
				((DB2ParameterCollection)command.Parameters).Dispose();
				command.Dispose();
			}
		}

		/// <summary>
		/// Builds a monospaced, unsortable table with a single column and one row per output line.
		/// The text is split on Environment.NewLine and stray '\r' is trimmed from both ends of
		/// each line. For example, "a\r\nb\r\n" gives rows "a", "b" and a final empty row.
		/// </summary>
		private static void ResultToTable(SpecialExecuteContext context, string strResult)
		{
			FastTable outputTable = new FastTable();
			outputTable.ExtendedProperties[(object)"Monospace"] = (object)true;
			FastColumn outputColumn = new FastColumn(Global.GetString("Command Output"), System.Type.GetType("System.String"));
			outputColumn.ExtendedProperties[(object)"NoSort"] = (object)true;
			outputTable.Columns.Add(outputColumn);
			string[] outputLines = strResult.Split(new string[1] { Environment.NewLine }, StringSplitOptions.None);
			char[] trimChars = new char[1] { '\r' };
			for (int i = 0; i < outputLines.Length; i++)
			{
				outputTable.AddRowAccepted(new object[1] { outputLines[i].Trim(trimChars) });
			}
			context.Result = (object)outputTable;
		}

		/// <summary>
		/// Stores the raw output as Result first, then throws DB2LUWUtilityException if the output
		/// is empty. IsWarningOrError itself throws on error lines. Warnings found during the scan
		/// end in an InformationException after the per-chunk checks below.
		/// </summary>
		private static void InspectUtilityResult(SpecialExecuteContext context, DB2ToadConnection conn, string strResult)
		{
			ChunkTypes chunkType = ((IParsable)context.Chunk).ChunkType;
			context.Result = (object)strResult;
			bool hasWarning = false;
			if (string.IsNullOrEmpty(strResult))
			{
				throw new DB2LUWUtilityException(strResult, conn);
			}
			string[] outputLines = strResult.Split('\n');
			int msgno = 0;
			int lastMsgno = 0;
			string[] linesToScan = outputLines;
			foreach (string line in linesToScan)
			{
				// lastMsgno holds the last nonzero message number seen. After 3221 any nonzero number
				// other than 3222 flags a problem, and after 3519 any other than 3520 does. For
				// chunk 597 the scan continues after a warning, so later lines can still throw.
				if (IsWarningOrError(chunkType, line, strResult, conn, out msgno) || (lastMsgno == 3221 && msgno != 3222 && msgno != 0) || (lastMsgno == 3519 && msgno != 3520 && msgno != 0))
				{
					hasWarning = true;
					// For every chunk except 597, the first warning ends the scan.
					if (chunkType != (ChunkTypes)597)
					{
						break;
					}
				}
				if (msgno != 0)
				{
					lastMsgno = msgno;
				}
			}
			switch (chunkType)
			{
			// For chunk 597, the first line starting with "LOAD" plus eleven spaces, with digits
			// at positions 15-17 and '-' at 24, queues a partition warning. A missing or
			// non-positive "Read" count queues a second warning.
			case (ChunkTypes)597:
			{
				foreach (string outputLine in outputLines)
				{
					string trimmedLine = outputLine.TrimStart();
					if (trimmedLine.Length >= 33 && trimmedLine.StartsWith("LOAD           ") && int.TryParse(trimmedLine.Substring(15, 3), out var _) && trimmedLine[24] == '-')
					{
						string partitionMsg = Global.GetString("Invalid load parition number: ") + trimmedLine;
						QueueException(conn, context.DbConnection, (Exception)new InformationException(SystemIcons.Warning, partitionMsg));
						break;
					}
				}
				Dictionary<string, int> loadCounts = SummaryCounts(outputLines);
				if (!loadCounts.ContainsKey("Read") || loadCounts["Read"] <= 0)
				{
					string loadMsg = Global.GetString("No records loaded");
					QueueException(conn, context.DbConnection, (Exception)new InformationException(SystemIcons.Warning, loadMsg));
				}
				break;
			}
			// Chunk 576 queues "No records imported" under the same Read-count rule.
			case (ChunkTypes)576:
			{
				Dictionary<string, int> importCounts = SummaryCounts(outputLines);
				if (!importCounts.ContainsKey("Read") || importCounts["Read"] <= 0)
				{
					string importMsg = Global.GetString("No records imported");
					QueueException(conn, context.DbConnection, (Exception)new InformationException(SystemIcons.Warning, importMsg));
				}
				break;
			}
			}
			// Chunk 597 output always becomes a table, and any warnings then raise a short fixed
			// message. For other chunks, warnings raise the full output as the message.
			if (((IParsable)context.Chunk).ChunkType == (ChunkTypes)597)
			{
				ResultToTable(context, strResult);
				if (hasWarning)
				{
					throw new InformationException(SystemIcons.Warning, Global.GetString("Execution successful - DB2 warnings enountered."));
				}
			}
			else if (hasWarning)
			{
				throw new InformationException(SystemIcons.Warning, strResult);
			}
		}

		/// <summary>
		/// Returns None for any chunk type not listed in listBPChunks.
		/// </summary>
		public static DB2CLPServer.Required GetCLPRequirement(ChunkTypes chunkType)
		{
			DB2CLPServer.Required value = DB2CLPServer.Required.None;
			listBPChunks.TryGetValue(chunkType, out value);
			return value;
		}

		/// <summary>
		/// Produces one line per row, with values joined by ", " and optionally prefixed by "Name:
		/// ". For example, columns A and B with the row (1, x) give "A: 1, B: x" followed by a
		/// newline.
		/// </summary>
		public static string ResultTableToString(FastTable table, bool includeColName)
		{
			string resultText = string.Empty;
			int count = table.Columns.Count;
			foreach (FastRow row in (BaseRowCollection<FastTable>)(object)table.Rows)
			{
				for (int j = 0; j < count; j++)
				{
					if (j > 0)
					{
						resultText += ", ";
					}
					if (includeColName)
					{
						resultText = resultText + table.Columns[j].ColumnName + ": ";
					}
					resultText += ((object)row[j]).ToString();
				}
				resultText += Environment.NewLine;
			}
			return resultText;
		}

		public static bool IsZOSUtility(ChunkTypes type)
		{
			return listUtilChunks.BinarySearch(type) >= 0;
		}

		/// <summary>
		/// Reads message lines of the form "SQL3107W": characters 3-6 give msgno and character 7
		/// gives the severity. msgno is 0 when the trimmed line is shorter than eight characters or
		/// the digits fail to parse. A DB2-prefixed 'W' line returns true, as does an SQL 'W' line
		/// whose number is not in LUWIgnoredUtilityWarning. SQL lines with severity 'C' or 'E'
		/// throw with the whole output. For chunk 597, so does any other SQL line whose number is
		/// in LUWLoadUtilityErrors.
		/// </summary>
		public static bool IsWarningOrError(ChunkTypes chunkType, string line, string output, DB2ToadConnection conn, out int msgno)
		{
			msgno = 0;
			bool result = false;
			string trimmedLine = line.TrimStart();
			if (trimmedLine.Length >= 8)
			{
				string msgNumberText = trimmedLine.Substring(3, 4);
				char severityCode = trimmedLine[7];
				if (int.TryParse(msgNumberText, out msgno))
				{
					if (trimmedLine.StartsWith("DB2") && severityCode == 'W')
					{
						result = true;
					}
					else if (trimmedLine.StartsWith("SQL"))
					{
						if (severityCode == 'W' && !LUWIgnoredUtilityWarning.Contains(msgno))
						{
							result = true;
						}
						else if (chunkType == (ChunkTypes)597 && LUWLoadUtilityErrors.Contains(msgno))
						{
							throw new DB2LUWUtilityException(output, conn);
						}
						if (severityCode == 'C' || severityCode == 'E')
						{
							throw new DB2LUWUtilityException(output, conn);
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Walks the lines from the end and labels each line that has '=' after its first character
		/// followed by an integer. Labels are assigned backward: the last such line becomes
		/// "Committed", the one before it "Deleted", and so on up to "Read", stopping after six.
		/// With only four such lines, "Read" and "Skipped" are absent, and callers treat that as no
		/// records.
		/// </summary>
		public static Dictionary<string, int> SummaryCounts(string[] strLines)
		{
			int lineIndex = strLines.Length;
			Dictionary<string, int> dictionary = new Dictionary<string, int>();
			string[] labels = new string[6] { "Read", "Skipped", "Loaded", "Rejected", "Deleted", "Committed" };
			int labelIndex = labels.Length;
			while (labelIndex > 0 && lineIndex > 0)
			{
				int equalsPos = -1;
				string countLine = strLines[--lineIndex];
				if ((equalsPos = countLine.IndexOf('=')) > 0)
				{
					string countText = countLine.Substring(++equalsPos).Trim();
					if (int.TryParse(countText, out var countValue))
					{
						dictionary.Add(labels[--labelIndex], countValue);
					}
				}
			}
			return dictionary;
		}

		/// <summary>
		/// Returns -1 when no syncpoint is recorded for the connection.
		/// </summary>
		public int GetSyncpoint(IDbConnection dbConnection)
		{
			int result = -1;
			lock (connectionSyncpoints)
			{
				if (connectionSyncpoints.ContainsKey(dbConnection))
				{
					result = connectionSyncpoints[dbConnection];
				}
			}
			return result;
		}

		/// <summary>
		/// Returns null on non-z/OS connections, or when no utility ID is recorded for the
		/// connection.
		/// </summary>
		public string GetUtilityID(IDbConnection dbConnection)
		{
			string result = null;
			if (Type == "DB2ZOS")
			{
				lock (connectionUtilityIDs)
				{
					if (connectionUtilityIDs.ContainsKey(dbConnection))
					{
						result = connectionUtilityIDs[dbConnection];
					}
				}
			}
			return result;
		}

		/// <summary>
		/// The syncpoint is always stored, even a negative one. On z/OS with a restart type other
		/// than the enum's zero value, the utility ID and restart type are recorded as well. In
		/// every other case the connection is rolled back instead.
		/// </summary>
		public void SetRestart(IDbConnection dbConnection, int syncpoint, string utilityID, ScriptUtilRestartTypeEnum type)
		{
			lock (connectionSyncpoints)
			{
				if (connectionSyncpoints.ContainsKey(dbConnection))
				{
					connectionSyncpoints[dbConnection] = syncpoint;
				}
				else
				{
					connectionSyncpoints.Add(dbConnection, syncpoint);
				}
			}
			if (Type == "DB2ZOS" && type != 0)
			{
				lock (connectionUtilityIDs)
				{
					if (connectionUtilityIDs.ContainsKey(dbConnection))
					{
						connectionUtilityIDs[dbConnection] = utilityID;
					}
					else
					{
						connectionUtilityIDs.Add(dbConnection, utilityID);
					}
				}
				lock (connectionUtilityRestart)
				{
					if (connectionUtilityRestart.ContainsKey(dbConnection))
					{
						connectionUtilityRestart[dbConnection] = type;
					}
					else
					{
						connectionUtilityRestart.Add(dbConnection, type);
					}
				}
			}
			else
			{
				RollbackConnection(dbConnection);
			}
		}
	}
}
