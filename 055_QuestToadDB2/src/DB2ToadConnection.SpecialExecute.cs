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
		public override string ParameterName(string fieldName)
		{
			// Only the first character is tested. On clients 8.2 and later a leading ':', '?' or
			// '@' is replaced by ParameterMarker, so ":ID" and "@ID" both become ParameterMarker +
			// "ID". An empty name falls through to the last branch and gets the marker prepended.
			if (fieldName.IndexOfAny(new char[3] { ':', '?', '@' }) == 0 && ClientIs82OrUp())
			{
				return ParameterMarker + fieldName.Substring(1).TrimStart();
			}
			// Clients at 8.1 take only the bare "?" marker. A name that starts with ':' or '@' is
			// refused on those clients rather than rewritten.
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

		public override IDataParameter CreateParameter(string datatype, string other)
		{
			DB2Parameter dB2Parameter = new DB2Parameter();
			((DbParameter)(object)dB2Parameter).IsNullable = true;
			AssignParameterType((IDataParameter)(object)dB2Parameter, datatype, other);
			return (IDataParameter)(object)dB2Parameter;
		}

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
			// The other string is "size,precision,scale" joined by the invariant list separator,
			// and is the format GetOtherInformation writes. For example "10,5,2" gives Size 10,
			// Precision 5 and Scale 2. Empty or unparsable parts are skipped and keep the current
			// value. Precision or scale above 255 (such as "300") fail byte.TryParse and are
			// ignored.
			string[] array = other.Split(new string[1] { CultureInfo.InvariantCulture.TextInfo.ListSeparator }, StringSplitOptions.None);
			if (array.Length != 0 && array[0].Length > 0)
			{
				int result = 0;
				if (int.TryParse(array[0], NumberStyles.Integer, (IFormatProvider)CultureInfo.InvariantCulture, out result))
				{
					((DbParameter)(object)dB2Parameter).Size = result;
				}
			}
			if (array.Length > 1 && array[1].Length > 0)
			{
				byte result2 = 0;
				if (byte.TryParse(array[1], NumberStyles.Integer, (IFormatProvider)CultureInfo.InvariantCulture, out result2))
				{
					((DbParameter)(object)dB2Parameter).Precision = result2;
				}
			}
			if (array.Length > 2 && array[2].Length > 0)
			{
				byte result3 = 0;
				if (byte.TryParse(array[2], NumberStyles.Integer, (IFormatProvider)CultureInfo.InvariantCulture, out result3))
				{
					((DbParameter)(object)dB2Parameter).Scale = result3;
				}
			}
		}

		public override string[] GetDataTypeNames()
		{
			List<string> list = new List<string>((IEnumerable<string>)Enum.GetNames(typeof(DB2Type)));
			int num;
			// The Invalid member is removed so it is never offered as a selectable type.
			if ((num = list.IndexOf(Enum.GetName(typeof(DB2Type), (object)DB2Type.Invalid))) >= 0)
			{
				list.RemoveAt(num);
			}
			return list.ToArray();
		}

		protected override string GetDataTypeNameExt(IDataParameter parameter)
		{
			DB2Parameter dB2Parameter = (DB2Parameter)(object)parameter;
			return dB2Parameter.DB2Type.ToString();
		}

		public override string GetOtherInformation(IDataParameter parameter)
		{
			DB2Parameter dB2Parameter = (DB2Parameter)(object)parameter;
			StringBuilder stringBuilder = new StringBuilder();
			// Writes size, precision and scale in the order AssignParameterType reads them, so the
			// string round-trips.
			stringBuilder.AppendFormat((IFormatProvider)CultureInfo.InvariantCulture, "{1}{0}{2}{0}{3}", new object[4] { CultureInfo.InvariantCulture.TextInfo.ListSeparator, ((DbParameter)(object)dB2Parameter).Size, ((DbParameter)(object)dB2Parameter).Precision, ((DbParameter)(object)dB2Parameter).Scale });
			return stringBuilder.ToString();
		}

		protected override IDbDataAdapter Adapter()
		{
			DB2DataAdapter dB2DataAdapter = new DB2DataAdapter();
			((DataAdapter)(object)dB2DataAdapter).ReturnProviderSpecificTypes = true;
			return (IDbDataAdapter)(object)dB2DataAdapter;
		}

		protected override object CommandBuilder(IDbDataAdapter adapter)
		{
			DB2Connection val = (DB2Connection)(object)((IDbDataAdapter)adapter).SelectCommand.Connection;
			DB2CommandBuilder dB2CommandBuilder = new DB2CommandBuilder(adapter as DB2DataAdapter);
			((DbCommandBuilder)(object)dB2CommandBuilder).QuoteSuffix = "\"";
			((DbCommandBuilder)(object)dB2CommandBuilder).QuotePrefix = "\"";
			try
			{
				if (((IDbDataAdapter)adapter).SelectCommand.Connection == null)
				{
					UpdateDataAdapter(adapter, dB2CommandBuilder, (DB2Connection)(object)Db());
				}
				// The commands are derived under the connection's sync object, so another thread
				// cannot run on the same connection while the catalog is read.
				lock (SyncObject((IDbConnection)(object)val))
				{
					// A closed or broken connection raises InvalidOperationException on purpose.
					// The catch below then rebuilds the commands on a fresh adapter connection.
					if (((DbConnection)(object)val).State == ConnectionState.Broken || ((DbConnection)(object)val).State == ConnectionState.Closed)
					{
						throw new InvalidOperationException();
					}
					dB2CommandBuilder.GetUpdateCommand();
					dB2CommandBuilder.GetDeleteCommand();
					dB2CommandBuilder.GetInsertCommand();
					// With autocommit on, the connection is committed after the commands are
					// derived, so the statements run to derive them are not left uncommitted.
					if (AutoCommitEnabled((IDbConnection)(object)val))
					{
						CommitConnection((IDbConnection)(object)val);
					}
				}
			}
			catch (InvalidOperationException)
			{
				UpdateDataAdapter(adapter, dB2CommandBuilder, val);
			}
			return dB2CommandBuilder;
		}

		private void UpdateDataAdapter(IDbDataAdapter adapter, DB2CommandBuilder result, DB2Connection conn)
		{
			// A new base adapter supplies its own connection. The select text and a clone of each
			// parameter are copied onto a command bound to that connection and its transaction.
			ToadDataAdapter toadDataAdapter = base.Adapter(string.Empty, new object[0]);
			DB2Connection val = (DB2Connection)(object)((IDbDataAdapter)toadDataAdapter.DbDataAdapter).SelectCommand.Connection;
			((IDbDataAdapter)toadDataAdapter.DbDataAdapter).SelectCommand = (IDbCommand)new DB2Command(adapter.SelectCommand.CommandText, val, (DB2Transaction)(object)base.Transaction((IDbConnection)(object)val));
			((IDbDataAdapter)toadDataAdapter.DbDataAdapter).SelectCommand.CommandTimeout = Global.Settings.CommandTimeout;
			foreach (IDataParameter parameter in adapter.SelectCommand.Parameters)
			{
				((IDbDataAdapter)toadDataAdapter.DbDataAdapter).SelectCommand.Parameters.Add((object)CloneParameter(parameter));
			}
			object obj = SyncObject((IDbConnection)(object)val);
			global::Quest.Toad.Processing.Lock.Acquire(obj);
			try
			{
				// The schema of the caller's connection is applied to the new connection, so
				// unqualified names resolve the same way there.
				string text = ConnectionSchema(conn);
				if (!string.IsNullOrEmpty(text))
				{
					ChangeSchema((IDbConnection)(object)val, text);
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
				((IDisposable)(object)result)?.Dispose();
				throw;
			}
			finally
			{
				// The adapter dispose and commit happen inside the lock. The lock is released in
				// an inner finally so it is freed even if the commit throws.
				try
				{
					toadDataAdapter.Dispose();
					if (AutoCommitEnabled((IDbConnection)(object)val))
					{
						CommitConnection((IDbConnection)(object)val);
					}
				}
				finally
				{
					global::Quest.Toad.Processing.Lock.Release(obj);
				}
			}
		}

		public override void PrepareCommandBuilder(object commandBuilder)
		{
			DB2CommandBuilder val = commandBuilder as DB2CommandBuilder;
			if (val != null && val.DataAdapter.SelectCommand != null)
			{
				// RefreshSchema runs under the same sync object used when the commands were
				// derived.
				lock (SyncObject((IDbConnection)val.DataAdapter.SelectCommand.Connection))
				{
					((DbCommandBuilder)(object)val).RefreshSchema();
				}
			}
		}

		public override void SpecialExecute(SpecialExecuteContext context)
		{
			base.SpecialExecute(context);
			ChunkTypes chunkType = ((IParsable)context.Chunk).ChunkType;
			ChunkTypes chunkSubtype = ((IParsable)context.Chunk).ChunkSubtype;
			IDbConnection dbConnection = context.DbConnection;
			string sql = context.Sql;
			// Special handling runs only once no earlier step has set Processing, and never for
			// chunk types 3, 4 and 5.
			if (context.Processing == SpecialExecuteContext.SpecialExecuteProcessing.Unspecified && chunkType != (ChunkTypes)4 && chunkType != (ChunkTypes)3 && chunkType != (ChunkTypes)5)
			{
				if (!context.UseCLP && (chunkType == (ChunkTypes)223 || ((IParsable)context.Chunk).Text.StartsWith("#CONNECT", StringComparison.InvariantCultureIgnoreCase)))
				{
					string text = ((IParsable)context.Chunk).Text;
					// The target database name is everything after the first space of the chunk
					// text.
					string text2 = text.Substring(text.IndexOf(" ")).Trim();
					ConnectMediator val = FindToadConnectionByDBName(text2);
					if (val != null)
					{
						Connection val2 = ConnectionFacade.GetConnection(val, true, null);
						// The current database connection is released only when the script moves
						// to a different connection.
						if (val2 != context.Connection)
						{
							context.Connection.Release(context.DbConnection);
						}
						context.NextConnection = val2;
						return;
					}
					string text3 = $"Connection Name: \"{text2}\" was not found in the Connection Manager";
					throw new DatabaseException(text3, (IConnection)(object)this);
				}
				if (chunkType == (ChunkTypes)890)
				{
					if (context.AllowProcessing)
					{
						CommitConnection(dbConnection);
						context.Result = (object)ScriptEngine.SuccessMessage();
						context.Processing = SpecialExecuteContext.SpecialExecuteProcessing.Completed;
						lock (connectionSyncpoints)
						{
							// The number after strSyncStatement is parsed. A missing, unparsable
							// or negative number leaves -1, which removes any stored value for
							// this connection. A value of 0 or more adds or replaces it.
							int result = -1;
							int.TryParse(context.Sql.Substring(strSyncStatement.Length).Trim(), out result);
							if (connectionSyncpoints.ContainsKey(dbConnection))
							{
								if (result < 0)
								{
									connectionSyncpoints.Remove(dbConnection);
								}
								else
								{
									connectionSyncpoints[dbConnection] = result;
								}
							}
							else if (result >= 0)
							{
								connectionSyncpoints.Add(dbConnection, result);
							}
						}
					}
				}
				else if (chunkType == (ChunkTypes)40)
				{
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
					if (context.AllowProcessing)
					{
						ExecuteSetStatement(dbConnection, ((IParsable)context.Chunk).Text);
						context.Result = (object)ScriptEngine.SuccessMessage();
						context.Processing = SpecialExecuteContext.SpecialExecuteProcessing.Completed;
					}
				}
				else if (Type == "DB2")
				{
					DB2CLPServer.Required value = DB2CLPServer.Required.None;
					if (listBPChunks.TryGetValue(chunkType, out value))
					{
						// From the editor, DB2 commands require DB2CommandSupportLicensed. The
						// message shown depends on which application is running.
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
							if (!DB2Checked[1])
							{
								CheckPackages();
							}
							bool flag = false;
							string text4 = chunkType.ToString();
							// Output of these chunk types is shown as a one-column table, one row
							// per line. Other output is kept as text or checked as utility output.
							if (chunkType == (ChunkTypes)715 || text4.StartsWith("Get") || text4.StartsWith("List") || text4.StartsWith("Autoconfigure"))
							{
								flag = true;
							}
							// When the statement has no USER clause, the connection's user and
							// decrypted password are inserted after the first space found from
							// position 17 on. If no space is found, the statement is left
							// unchanged.
							if (chunkType == (ChunkTypes)33 && !sql.Contains("USER"))
							{
								int num = sql.IndexOf(' ', 17);
								if (num > 0)
								{
									string text5 = "USER '" + base.ConnectOptions.UserName + "' USING '" + Encryption.Decrypt(base.ConnectOptions.Password) + "' ";
									sql = sql.Insert(num + 1, text5);
								}
							}
							CheckDSD(sql);
							string text6 = CommandExec.ExecCmd(GetConnectionCLPClient(dbConnection), sql, value, Database, Node, User, Password, CurrentSchema(dbConnection));
							if (!flag)
							{
								// BinarySearch needs listBPUtilChunks to stay sorted. The same
								// holds for listUtilChunks and listDSNChunks.
								if (listBPUtilChunks.BinarySearch(chunkType) >= 0)
								{
									InspectUtilityResult(context, this, text6);
								}
								else
								{
									context.Result = (object)text6;
								}
							}
							else
							{
								ResultToTable(context, text6);
							}
						}
						else
						{
							// Without AllowProcessing the chunk still counts as completed, with an
							// empty result.
							context.Result = (object)string.Empty;
						}
						context.Processing = SpecialExecuteContext.SpecialExecuteProcessing.Completed;
					}
				}
				else if (Type == "DB2ZOS")
				{
					if (listUtilChunks.BinarySearch(chunkType) >= 0)
					{
						ExecUtility(context);
					}
					else
					{
						if (context.AllowProcessing)
						{
							// Any stored template for this connection is dropped before the
							// statement runs.
							lock (connectionTemplates)
							{
								if (dbConnection != null && connectionTemplates.ContainsKey(dbConnection))
								{
									connectionTemplates.Remove(dbConnection);
								}
							}
						}
						// A statement starting with '-' and longer than one character is sent as a
						// DB2 command. It is refused in the analyst application and when the
						// needed components are missing.
						if (context.Sql.Length > 1 && context.Sql[0] == '-')
						{
							if (global::Quest.Toad.Map.MapValidation.IsAnalystsApp())
							{
								DB2ZOSDB2CmdException innerException = new DB2ZOSDB2CmdException(NoTDAMsg, this);
								throw new DatabaseException(DB2CmdFailedMsg, (IConnection)(object)this, (Exception)innerException);
							}
							if (!IsDB2CmdSupported())
							{
								DB2ZOSDB2CmdException innerException2 = new DB2ZOSDB2CmdException(NoZOSComponentsMsg, this);
								throw new DatabaseException(DB2CmdFailedMsg, (IConnection)(object)this, (Exception)innerException2);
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
			// Fallback: when nothing above produced a result and the CLP is in use from the
			// editor, the raw SQL is sent to the CLP.
			if (context.Result == null && context.UseCLP && context.ExecutedFromEditor)
			{
				CheckDSD(sql);
				string text7 = CommandExec.ExecCmd(GetConnectionCLPClient(dbConnection), sql, DB2CLPServer.Required.None, Database, Node, User, Password, CurrentSchema(dbConnection));
				context.Result = (object)text7;
				context.Processing = SpecialExecuteContext.SpecialExecuteProcessing.Completed;
			}
			// An optional pause after each z/OS statement, applied only for values from 1 to 10000
			// ms.
			if (Type == "DB2ZOS" && DB2SmokeTestRunnerCommandDelay.Value > 0 && DB2SmokeTestRunnerCommandDelay.Value <= 10000)
			{
				Thread.Sleep(DB2SmokeTestRunnerCommandDelay.Value);
			}
		}

		private void CheckDSD(string command)
		{
			// CLP execution is refused both when the active client is a Data Server Driver install
			// and when this connection was made through a connection string.
			if (DB2Utils.ActiveDB2Interface != null && DB2Utils.ActiveDB2Interface.InstallationType == DB2InstallationType.DataServerDriverPackage)
			{
				throw new InformationException(MessageBoxIcon.Hand, Global.GetString("Requested action is not supported by Data Server Driver.\r\n\r\n{0}", new object[1] { command }));
			}
			if (((DB2ConnectMediator)(object)base.ConnectOptions).DB2ConnectionType == DB2InstallationType.DataServerDriverPackage)
			{
				throw new InformationException(MessageBoxIcon.Hand, Global.GetString("Requested action is not supported by Connection string connection.\r\n\r\n{0}", new object[1] { command }));
			}
		}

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
		/// Depth-first search. A child's subtree is searched before the child's own Database is
		/// compared. The first case-insensitive match wins, and null is returned when nothing
		/// matches.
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

		private CommandExecClient GetConnectionCLPClient(IDbConnection dbConnection)
		{
			// One CLP client is cached per database connection and created on first use or when
			// the stored one is null.
			if (!connectionCLPClients.ContainsKey(dbConnection) || connectionCLPClients[dbConnection] == null)
			{
				connectionCLPClients[dbConnection] = CommandExec.GetDB2Client(string.Empty, Database, User);
			}
			return connectionCLPClients[dbConnection];
		}

		private void ExecuteSetStatement(IDbConnection dbConnection, string statement)
		{
			bool flag = false;
			// The SET is committed only when no transaction was open before it, so a caller's open
			// transaction is not ended here.
			if (!HasExistingTransaction(dbConnection))
			{
				flag = true;
			}
			IDbCommand command = base.CreateCommand(dbConnection, statement, new object[0]);
			try
			{
				base.EnsureTransaction(command);
				command.ExecuteNonQuery();
				if (flag)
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

		private static void ResultToTable(SpecialExecuteContext context, string strResult)
		{
			FastTable val = new FastTable();
			val.ExtendedProperties[(object)"Monospace"] = (object)true;
			FastColumn val2 = new FastColumn(Global.GetString("Command Output"), System.Type.GetType("System.String"));
			val2.ExtendedProperties[(object)"NoSort"] = (object)true;
			val.Columns.Add(val2);
			// Output is split on Environment.NewLine. A leftover '\r' from lone line breaks is
			// trimmed from each row.
			string[] array = strResult.Split(new string[1] { Environment.NewLine }, StringSplitOptions.None);
			char[] trimChars = new char[1] { '\r' };
			for (int i = 0; i < array.Length; i++)
			{
				val.AddRowAccepted(new object[1] { array[i].Trim(trimChars) });
			}
			context.Result = (object)val;
		}

		private static void InspectUtilityResult(SpecialExecuteContext context, DB2ToadConnection conn, string strResult)
		{
			ChunkTypes chunkType = ((IParsable)context.Chunk).ChunkType;
			context.Result = (object)strResult;
			bool flag = false;
			// Empty utility output is treated as a failure.
			if (string.IsNullOrEmpty(strResult))
			{
				throw new DB2LUWUtilityException(strResult, conn);
			}
			string[] array = strResult.Split('\n');
			int msgno = 0;
			int num = 0;
			string[] array2 = array;
			foreach (string line in array2)
			{
				// num holds the last nonzero message number seen. After 3221 any nonzero number
				// other than 3222 flags a problem, and after 3519 any other than 3520 does. For
				// chunk 597 the scan continues after a warning, so later lines can still throw.
				if (IsWarningOrError(chunkType, line, strResult, conn, out msgno) || (num == 3221 && msgno != 3222 && msgno != 0) || (num == 3519 && msgno != 3520 && msgno != 0))
				{
					flag = true;
					if (chunkType != (ChunkTypes)597)
					{
						break;
					}
				}
				if (msgno != 0)
				{
					num = msgno;
				}
			}
			switch (chunkType)
			{
			case (ChunkTypes)597:
			{
				foreach (string text in array)
				{
					string text2 = text.TrimStart();
					// Only the first matching partition line is reported.
					if (text2.Length >= 33 && text2.StartsWith("LOAD           ") && int.TryParse(text2.Substring(15, 3), out var _) && text2[24] == '-')
					{
						string msg3 = Global.GetString("Invalid load parition number: ") + text2;
						QueueException(conn, context.DbConnection, (Exception)new InformationException(SystemIcons.Warning, msg3));
						break;
					}
				}
				Dictionary<string, int> dictionary2 = SummaryCounts(array);
				// A missing or zero "Read" count queues a warning; the result itself is kept.
				if (!dictionary2.ContainsKey("Read") || dictionary2["Read"] <= 0)
				{
					string msg = Global.GetString("No records loaded");
					QueueException(conn, context.DbConnection, (Exception)new InformationException(SystemIcons.Warning, msg));
				}
				break;
			}
			case (ChunkTypes)576:
			{
				Dictionary<string, int> dictionary = SummaryCounts(array);
				if (!dictionary.ContainsKey("Read") || dictionary["Read"] <= 0)
				{
					string msg2 = Global.GetString("No records imported");
					QueueException(conn, context.DbConnection, (Exception)new InformationException(SystemIcons.Warning, msg2));
				}
				break;
			}
			}
			// For chunk 597 the output is shown as a table and warnings raise a short message.
			// Other utilities raise the whole output as the warning text.
			if (((IParsable)context.Chunk).ChunkType == (ChunkTypes)597)
			{
				ResultToTable(context, strResult);
				if (flag)
				{
					throw new InformationException(SystemIcons.Warning, Global.GetString("Execution successful - DB2 warnings enountered."));
				}
			}
			else if (flag)
			{
				throw new InformationException(SystemIcons.Warning, strResult);
			}
		}

		public static DB2CLPServer.Required GetCLPRequirement(ChunkTypes chunkType)
		{
			DB2CLPServer.Required value = DB2CLPServer.Required.None;
			listBPChunks.TryGetValue(chunkType, out value);
			return value;
		}

		public static string ResultTableToString(FastTable table, bool includeColName)
		{
			// One line per row, with values separated by ", " and optionally prefixed by "column:
			// ".
			string text = string.Empty;
			int count = table.Columns.Count;
			foreach (FastRow row in (BaseRowCollection<FastTable>)(object)table.Rows)
			{
				for (int j = 0; j < count; j++)
				{
					if (j > 0)
					{
						text += ", ";
					}
					if (includeColName)
					{
						text = text + table.Columns[j].ColumnName + ": ";
					}
					text += ((object)row[j]).ToString();
				}
				text += Environment.NewLine;
			}
			return text;
		}

		public static bool IsZOSUtility(ChunkTypes type)
		{
			return listUtilChunks.BinarySearch(type) >= 0;
		}

		public static bool IsWarningOrError(ChunkTypes chunkType, string line, string output, DB2ToadConnection conn, out int msgno)
		{
			msgno = 0;
			bool result = false;
			// Expects lines of the form "SQL1234W ...". Characters 3–6 are the message number and
			// character 7 the severity. Lines shorter than 8 characters, or whose number does not
			// parse, are neither warnings nor errors.
			string text = line.TrimStart();
			if (text.Length >= 8)
			{
				string text2 = text.Substring(3, 4);
				char c = text[7];
				bool flag = int.TryParse(text2, out msgno);
				if (flag)
				{
					if (text.StartsWith("DB2") && c == 'W')
					{
						result = true;
					}
					else if (text.StartsWith("SQL"))
					{
						if (c == 'W' && !LUWIgnoredUtilityWarning.Contains(msgno))
						{
							result = true;
						}
						else if (chunkType == (ChunkTypes)597 && LUWLoadUtilityErrors.Contains(msgno))
						{
							throw new DB2LUWUtilityException(output, conn);
						}
						// Severity C or E always throws with the whole output, whatever the
						// warning checks above decided.
						if (c == 'C' || c == 'E')
						{
							throw new DB2LUWUtilityException(output, conn);
						}
					}
				}
			}
			return result;
		}

		public static Dictionary<string, int> SummaryCounts(string[] strLines)
		{
			int num = strLines.Length;
			Dictionary<string, int> dictionary = new Dictionary<string, int>();
			// Lines are scanned from the end, and each "name = n" line takes the next label from
			// the back of this array. The last count line becomes "Committed", the one before it
			// "Deleted", and so on. With only two count lines, only "Deleted" and "Committed" are
			// filled, and "Read" is absent.
			string[] array = new string[6] { "Read", "Skipped", "Loaded", "Rejected", "Deleted", "Committed" };
			int num2 = array.Length;
			while (num2 > 0 && num > 0)
			{
				int num3 = -1;
				string text = strLines[--num];
				if ((num3 = text.IndexOf('=')) > 0)
				{
					string s = text.Substring(++num3).Trim();
					if (int.TryParse(s, out var result))
					{
						dictionary.Add(array[--num2], result);
					}
				}
			}
			return dictionary;
		}

		public int GetSyncpoint(IDbConnection dbConnection)
		{
			// -1 means no sync value is stored for the connection.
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

		public string GetUtilityID(IDbConnection dbConnection)
		{
			string result = null;
			// Utility IDs are kept only for DB2ZOS connections. Any other type returns null.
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

		public void SetRestart(IDbConnection dbConnection, int syncpoint, string utilityID, ScriptUtilRestartTypeEnum type)
		{
			// The sync value is always stored. The utility ID and restart type are stored only for
			// DB2ZOS with a nonzero restart type. Every other case rolls the connection back.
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
