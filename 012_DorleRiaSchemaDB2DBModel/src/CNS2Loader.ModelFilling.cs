/*
 * Fills the DB2 schema model and reports progress while it does so. It maps each object kind to
 * its depth in the model tree, extracts one database or a pair, and writes progress captions and
 * log entries for the read and assembly phases. For a pair, FillModel starts one task per side
 * through RunLoading. Each task builds a loader from LoaderFactory and calls Fill, and the caller
 * waits for the first side before the second, so the first side's failures are raised first.
 * Helpers also read tablespace containers for each partition through the admin API, and mark which
 * tables hold rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Resources;
using System.Threading;
using System.Threading.Tasks;

using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel.Loader;
using DorleRia.Schema.DB2.DBModel.Properties;

namespace DorleRia.Schema.DB2.DBModel
{
	public sealed partial class CNS2Loader : CNSLoader
	{
		/// <summary>
		/// Returns how deep an object kind sits in the model tree. A server role is 0, top-level
		/// objects are 1, objects owned by those are 2, and the UDT links of columns are 3. Kinds
		/// not listed here, and a security policy on a server type other than UDB or Z, end in the
		/// ApplicationException below.
		/// </summary>
		public static int GetLevel(SQLObject indType, DBInd indServerType)
		{
			switch (indType)
			{
				case SQLObject.ServerRole:
				{
					return 0;
				}

				case SQLObject.Schema:
				case SQLObject.user:
				case SQLObject.Sequence:
				case SQLObject.MQT:
				case SQLObject.Function:
				case SQLObject.Procedure:
				case SQLObject.Package:
				case SQLObject.Plan:
				case SQLObject.UDT:
				case SQLObject.Trigger:
				case SQLObject.Index:
				case SQLObject.Account:
				case SQLObject.Role:
				case SQLObject.StorageGroup:
				case SQLObject.BufferPool:
				case SQLObject.DatafilesGroup:
				case SQLObject.DatabaseDatafile:
				case SQLObject.TableSpace:
				case SQLObject.TableSpacePart:
				case SQLObject.Licence:
				case SQLObject.RemoteServer:
				case SQLObject.WrapperModule:
				case SQLObject.UserOption:
				case SQLObject.EventMonitor:
				case SQLObject.EventMonitorCnd:
				case SQLObject.EventMonitorFile:
				case SQLObject.UDF:
				case SQLObject.DBPartitionGRBufferPool:
				case SQLObject.DBPartitionGroup:
				{
					return 1;
				}

				// The depth of a security policy depends on the server type: it is 2 on UDB and 1
				// on Z.
				case SQLObject.SecurityPolicy:
				{
					if (indServerType == DBInd.UDB)
					{
						return 2;
					} else if (indServerType == DBInd.Z)
					{
						return 1;
					}
					// Any other server type leaves the switch and reaches the exception.
					break;
				}

				case SQLObject.Table:
				case SQLObject.Cluster:
				case SQLObject.Dimensions:
				case SQLObject.Constraint:
				case SQLObject.Index_Column:
				case SQLObject.Trigger_Column:
				case SQLObject.View:
				case SQLObject.Rule:
				case SQLObject.Column:
				case SQLObject.MQT_Column:
				case SQLObject.ViewColumn:
				case SQLObject.JavaObject:
				case SQLObject.Table_Partition:
				case SQLObject.RemoteServerOption:
				case SQLObject.WrapperModuleOption:
				case SQLObject.Alias:
				case SQLObject.nickname:
				case SQLObject.TableTypesAssigned:
				case SQLObject.PlanPkList:
				case SQLObject.EventMonitorCndFld:
				case SQLObject.DBPartitionGRBufferPoolPartition:
				case SQLObject.TableSpaceContainer:
				case SQLObject.Permission:
				case SQLObject.Mask:
				{
					return 2;
				}

				case SQLObject.Column_UDT:
				case SQLObject.MQT_Column_UDT:
				case SQLObject.ViewColumn_UDT:
				case SQLObject.Index_Column_UDT:
				{
					return 3;
				}
			}

			throw new ApplicationException(PLHelper.GetResString("Exc_UnknownObjectLevelForServ", indType, indServerType));
		}

		/// <summary>
		/// Limits extraction to the connection's current schema only, loading its nodes and child
		/// references. NoExtraction is set, and the "SchemaCompare" specific is applied before the
		/// pack goes to DirectExtract.
		/// </summary>
		private void CreateSchemaSnapshot(CNS2Database oDb, CNSPLProgress plProgress)
		{
			plProgress.Caption = string.Format(Resources.Loader_cap_Create_Snap, oDb.Name.TrimEnd());
			var lp = new LimitationsPack
			{
				ListId = new List<NodeId>(1) { NodeId.Create(oDb.Connection.Parameters.CurrentSchema, SQLObject.Schema, null) },
				QParams = new QueryParams() { LoadNodes = true, LoadChildrenRefs = true },
				NoExtraction = true
			};
			lp.QParams.SetSpecific("SchemaCompare");
			DirectExtract(oDb, plProgress, lp);
		}


		/// <summary>
		/// Maps a query kind to a progress step. Aliases, indexes and foreign keys share the Tables
		/// step, and unlisted kinds give Unknown.
		/// </summary>
		private static ProgressSteps SwitchDTInd(QueryInd indDT)
		{
			switch (indDT)
			{
				case QueryInd.Tables:
				{
					return ProgressSteps.Tables;
				}

				case QueryInd.Views:
				{
					return ProgressSteps.Views;
				}

				case QueryInd.Aliases:
				{
					return ProgressSteps.Tables;
				}

				case QueryInd.Indexes:
				{
					return ProgressSteps.Tables;
				}

				case QueryInd.FKeys:
				{
					return ProgressSteps.Tables;
				}

				case QueryInd.Triggers:
				{
					return ProgressSteps.Triggers;
				}
			}

			return ProgressSteps.Unknown;
		}

		private void ProgressCallBackRead(QueryInd indDT, CNSPLProgress plProgress)
		{
			// Reference queries share one generic caption and log the query kind after it. Other
			// kinds build their resource key from the enum name, for example "Loader__Read_" plus
			// "Views". Any exception thrown while reporting is swallowed, so progress output never
			// interrupts the read.
			try
			{
				if (IsReferenceQuery(indDT))
				{
					plProgress.Refresh(PLHelper.GetResString("Loader__Read_References"), (int)SwitchDTInd(indDT));
					RootManager.PLLogger.LogInfo(PLHelper.GetResString("Log__Read_References") + indDT);
				}
				else
				{
					plProgress.Refresh(PLHelper.GetResString("Loader__Read_" + indDT), (int)SwitchDTInd(indDT));
					RootManager.PLLogger.LogInfoRes("Log__Read_" + indDT);
				}
			} catch (Exception)
			{
			}
		}

		/// <summary>
		/// The assembly-phase counterpart of ProgressCallBackRead. It logs through the given logger
		/// instead of RootManager, and its errors are also swallowed.
		/// </summary>
		internal static void ProgressCallBackAsmb(QueryInd indDT, CNSPLProgress plProgress, ICNSPLLogger iLogger)
		{
			try
			{
				plProgress.Refresh(PLHelper.GetResString("Loader__Asmb_" + indDT), (int)SwitchDTInd(indDT));
				iLogger.LogInfoRes("Log__Asmb_" + indDT);
			} catch (Exception)
			{
			}
		}

		private static void FillModel(CNSPLProgress plProgress, LimitationParms dictLimitations, CNS2Database iNode1, CNS2Database iNode2)
		{
			// The first side reports under the First callback flag, so progress listeners can tell
			// the two databases apart.
			plProgress.CallbackFlag = DorleRia.General.SysInterfaces.CommandExecutingEventArgs.CallbackFlagInd.First;
			var taskFill1 = RunLoading(iNode1, plProgress, dictLimitations == null ? null : dictLimitations.DictionaryFirst);

			// A clone lets the second task carry the Second flag without changing the flag on the
			// first side's progress object.
			var cnsplProgress2 = (CNSPLProgress)plProgress.Clone();
			cnsplProgress2.CallbackFlag = DorleRia.General.SysInterfaces.CommandExecutingEventArgs.CallbackFlagInd.Second;
			var taskFill2 = RunLoading(iNode2, cnsplProgress2, dictLimitations == null ? null : dictLimitations.DictionarySecond);

			if (taskFill1 != null)
			{
				taskFill1.Wait();
				// Result is the task's AggregateException, or null on success. The ContinueWith in
				// RunLoading turns a failure into this result, so Wait does not throw for loader
				// errors.
				if (taskFill1.Result != null)
				{
					// The first side's error is rethrown before the second task is waited on.
					throw new AggregateException(taskFill1.Result.InnerExceptions);
				}
			}

			if (taskFill2 != null)
			{
				taskFill2.Wait();
				if (taskFill2.Result != null)
				{
					throw new AggregateException(taskFill2.Result.InnerExceptions);
				}
			}

			// The flag is reset only when both sides finish without error.
			plProgress.CallbackFlag = DorleRia.General.SysInterfaces.CommandExecutingEventArgs.CallbackFlagInd.None;
		}

		/// <summary>
		/// A missing node or missing limitations gives a completed task with a null result, so that
		/// side is skipped without any load.
		/// </summary>
		private static Task<AggregateException> RunLoading(CNS2Database node2Fill, CNSPLProgress progress, LimitationsPack limitationsDictionary)
		{
			if (limitationsDictionary == null || node2Fill == null)
			{
				return Task.FromResult<AggregateException>(null);
			}

			// The continuation runs however the fill ends and yields t.Exception, which is null
			// when the fill succeeded.
			var task = Task.Factory.StartNew(() => FillInAnotherThread(new FillingThreadParms
			{
				Node2Fill = node2Fill,
				Progress = progress,
				LimitationsDictionary = limitationsDictionary
			})).ContinueWith(t => t.Exception);

			return task;
		}

		private static void FillInAnotherThread(object oFillingThreadParms)
		{
			var fillingThreadParms = (FillingThreadParms)oFillingThreadParms;

			// A background thread does not keep the process alive if the application exits during
			// a long fill.
			Thread.CurrentThread.IsBackground = true;
			var loader = LoaderFactory.GetLoader(fillingThreadParms.Node2Fill, fillingThreadParms.Progress, fillingThreadParms.LimitationsDictionary);
			loader.Fill();
		}

		/// <summary>
		/// Overload that keeps callbacks enabled.
		/// </summary>
		public static void AssemblePairSchema(CNS2PairSchema oPairSchema, CNSPLProgress plProgress)
		{
			AssemblePairSchema(oPairSchema, plProgress, false);
		}
		public static void AssemblePairSchema(CNS2PairSchema oPairSchema, CNSPLProgress plProgress, bool bNoCallback)
		{
			oPairSchema.Fill(plProgress, bNoCallback);
		}

		public void Fill(CNS2Database oDatabase, CNSPLProgress plProgress, LimitationsPack packLimitations)
		{
			Connection = oDatabase.Connection;
			var iOldIndex = plProgress.Index;
			// Records the overall progress interval before any early return.
			s_nProgressOverall = plProgress.IndexInterval_Begin_End;
			// A database that does not exist still moves progress forward by one database's share,
			// with no extraction.
			if (Connection.Parameters.NotExists)
			{ 
 				plProgress.Index = (int)(iOldIndex + s_nProgressOverallPerOneDb);
				plProgress.Refresh();

				return;
			}
			plProgress.Caption = string.Format(Resources.Loader_cap_Reading_DB, oDatabase.NameQuoted);
			// For connection types other than Capture and Script, a fresh temporary file name is
			// set as Path before extraction.
			if (Connection.Parameters.ConnectionType != ConnectionTypeInd.Capture && Connection.Parameters.ConnectionType != ConnectionTypeInd.Script)
			{
				Connection.Parameters.Path = CommonPLHelper.GenerateTempFileName();
			}
			DirectExtract(oDatabase, plProgress, packLimitations);

			// The index is set from the saved value, not from where extraction left it, so each
			// database advances progress by exactly s_nProgressOverallPerOneDb.
			plProgress.Index = (int)(iOldIndex + s_nProgressOverallPerOneDb);
			plProgress.Refresh();
		}

		private void Fill(CNS2PairDatabase oPairDatabase, CNSPLProgress plProgress, LimitationParms dictLimitations)
		{
			var oDatabase1 = oPairDatabase.NodeFirst;
			var oDatabase2 = oPairDatabase.NodeSecond;

			// If either side is missing, nothing is loaded.
			if (oDatabase1 == null || oDatabase2 == null)
			{ 
				return;
			}

			// In the three listed manage modes the limitations are used as given. Otherwise, when
			// none were given or the first dictionary is empty, a default pack of server-level
			// query kinds with empty filters is built, chosen by the first database's type.
			if (oPairDatabase.RootManager.ManageMode != ManageModeInd.ReplConflictLdf && oPairDatabase.RootManager.ManageMode != ManageModeInd.QRDiffDbii && oPairDatabase.RootManager.ManageMode != ManageModeInd.QRDiffPkidi)
			{
				if (dictLimitations == null || dictLimitations.DictionaryFirst.Count == 0)
				{
					dictLimitations = new LimitationParms(new LimitationsPack());
					// Connects the first database before its DBType is checked.
					oDatabase1.Connection.Connect();

					if (oDatabase1.DBType == DBInd.UDB)
					{
						dictLimitations.Add(QueryInd.DBPartitionGroups, string.Empty);
						dictLimitations.Add(QueryInd.Bufferpools, string.Empty);
						dictLimitations.Add(QueryInd.BufferpoolsDbPartitions, string.Empty);
						dictLimitations.Add(QueryInd.Tablespaces, string.Empty);
						dictLimitations.Add(QueryInd.TablespaceParts, string.Empty);
						dictLimitations.Add(QueryInd.RServers, string.Empty);
						dictLimitations.Add(QueryInd.RServerOptions, string.Empty);
						dictLimitations.Add(QueryInd.Wrappers, string.Empty);
						dictLimitations.Add(QueryInd.WrapOptions, string.Empty);
						dictLimitations.Add(QueryInd.DBAuth, string.Empty);
						dictLimitations.Add(QueryInd.TBSpaceAuth, string.Empty);
						dictLimitations.Add(QueryInd.UserOptions, string.Empty);
						dictLimitations.Add(QueryInd.EventMonitors, string.Empty);
						dictLimitations.Add(QueryInd.Events, string.Empty);
						dictLimitations.Add(QueryInd.EventTables, string.Empty);
						dictLimitations.Add(QueryInd.EventTableColumns, string.Empty);
					} else if (oDatabase1.DBType == DBInd.Z)
					{
						dictLimitations.Add(QueryInd.StorageGroups, string.Empty);
						dictLimitations.Add(QueryInd.DatabaseSets, string.Empty);
						dictLimitations.Add(QueryInd.Tablespaces, string.Empty);
						dictLimitations.Add(QueryInd.TablespaceParts, string.Empty);
						dictLimitations.Add(QueryInd.ResAuth, string.Empty);
						dictLimitations.Add(QueryInd.UserAuth, string.Empty);
						dictLimitations.Add(QueryInd.SchemaAuth, string.Empty);
						dictLimitations.Add(QueryInd.Plans, string.Empty);
						dictLimitations.Add(QueryInd.PlansPkList, string.Empty);
						dictLimitations.Add(QueryInd.PlansDBRMs, string.Empty);
						dictLimitations.Add(QueryInd.PlansEnvironments, string.Empty);
						dictLimitations.Add(QueryInd.PlanAuth, string.Empty);
						dictLimitations.Add(QueryInd.Packages, string.Empty);
						dictLimitations.Add(QueryInd.PackagesEnvironments, string.Empty);
						dictLimitations.Add(QueryInd.PackageAuth, string.Empty);
					}
				}
			}
			FillModel(plProgress, dictLimitations, oDatabase1, oDatabase2);
		}

		/// <summary>
		/// A query kind counts as a reference query when its enum value is at or after
		/// c_nReferencesQueriesIndex.
		/// </summary>
		public static bool IsReferenceQuery(QueryInd indQuery)
		{
			return indQuery >= (QueryInd)c_nReferencesQueriesIndex;
		}

		/// <summary>
		/// Differs from UnQuoteNotUpper only in passing true to UnQuoteDouble.
		/// </summary>
		public static string UnQuote(string sNameQuoted)
		{
			return CNSTextHelper.UnQuoteDouble(sNameQuoted, true);
		}

		public static string UnQuoteNotUpper(string sNameQuoted)
		{
			return CNSTextHelper.UnQuoteDouble(sNameQuoted, false);
		}

		private static DataTable GetContainersUsingAPI(ICNSConnection iConnection, IEnumerable<int> ilistPartitions, string sWhereClause)
		{
			//http://www.ibm.com/support/knowledgecenter/SSEPGG_9.8.0/com.ibm.db2.luw.sql.rtn.doc/doc/r0052945.html
			if (iConnection == null)
			{
				throw new ArgumentNullException(nameof(iConnection));
			}
			if (ilistPartitions == null)
			{
				throw new ArgumentNullException(nameof(ilistPartitions));
			}

			string sQuery;
			// Servers older than 9.7 read from snapshot_container. Later versions use
			// MON_GET_CONTAINER, aliasing tbsp_name to tablespace_name so both queries return the
			// same columns. sWhereClause goes in after "WHERE 1=1", so it must begin with a
			// connective such as AND, or be empty.
			if ((CNSVersion)iConnection.ServerVersion < new CNSVersion(9, 7))
			{
				sQuery = "SELECT\r\n  tablespace_name,\r\n  container_name,\r\n  container_type,\r\n  total_pages,\r\n  usable_pages,\r\n  accessible,\r\n  stripe_set\r\n\r\nFROM TABLE(snapshot_container('', -1)) AS sc\r\nINNER JOIN syscat.tablespaces ts\r\n  ON ts.tbspace = sc.tablespace_name\r\nWHERE 1=1 {0}\r\nFOR FETCH ONLY WITH UR";
			} else
			{
				sQuery = "SELECT\r\n  sc.tbsp_name as tablespace_name,\r\n  container_name,\r\n  container_type,\r\n  total_pages,\r\n  usable_pages,\r\n  accessible,\r\n  stripe_set\r\n\r\nFROM TABLE(MON_GET_CONTAINER('', -1)) AS sc\r\nINNER JOIN syscat.tablespaces ts\r\n  ON ts.tbspace = sc.tbsp_name\r\nWHERE 1=1 {0}\r\nFOR FETCH ONLY WITH UR";
			}

			// The seven query columns come first, in query order, followed by PARTITION, which is
			// filled from the loop and not from the reader.
			DataTable dtRslt = new DataTable();

			dtRslt.Columns.Add("TABLESPACE_NAME", typeof(string));
			dtRslt.Columns.Add("CONTAINER_NAME", typeof(string));
			dtRslt.Columns.Add("CONTAINER_TYPE", typeof(int));
			dtRslt.Columns.Add("TOTAL_PAGES", typeof(long));
			dtRslt.Columns.Add("USABLE_PAGES", typeof(long));
			dtRslt.Columns.Add("ACCESSIBLE", typeof(int));
			dtRslt.Columns.Add("STRIPE_SET", typeof(long));

			dtRslt.Columns.Add("PARTITION", typeof(int));

			// The SQL connection is closed while the admin context is attached. It is reopened for
			// each partition after SetNode, closed again after that partition is read, and
			// reconnected in the finally block.
			iConnection.Disconnect();

			Quest.Data.DB2.Admin.AdminApi adminApi = new Quest.Data.DB2.Admin.AdminApi();
			Quest.Data.DB2.Admin.SqlCommunicationArea sqlca = new Quest.Data.DB2.Admin.SqlCommunicationArea();

			IntPtr objSqle_AdminProgramContext = IntPtr.Zero;

			// Any error from the attach is checked inside the try, so the finally still detaches
			// the context.
			adminApi.CreateAndAttachToApplicationContext(ref objSqle_AdminProgramContext, sqlca);

			try
			{
				adminApi.CheckSQLCAErrorMessage(sqlca);

				// One buffer sized to all eight columns is reused for every row.
				object[] arrRow = new object[dtRslt.Columns.Count];

				foreach (int oPartitionNumber in ilistPartitions)
				{
					// Switches the admin context to this partition before the connection is
					// reopened, so the query runs against that partition.
					adminApi.SetNode((ushort)oPartitionNumber, sqlca);
					adminApi.CheckSQLCAErrorMessage(sqlca);
					iConnection.Connect();

					var sText = string.Format(sQuery, sWhereClause);
					// A failing query for a partition is swallowed, and the loop moves on. That
					// partition then adds no rows, or only the rows read before the failure.
					try
					{
						IDataReader dr = ((CNS2Connection)iConnection).ExecuteReader(ref sText, null, 5000);
						while (dr.Read())
						{
							for (int i = 0; i < dr.FieldCount; i++)
							{
								arrRow[i] = dr[i];
							}
							// The last slot holds the partition number, which the reader does not
							// return.
							arrRow[arrRow.Length - 1] = oPartitionNumber;
							dtRslt.Rows.Add(arrRow);
						}
						dr.Close();
					} catch (Exception)
					{
					}

					iConnection.Disconnect();
				}

			} finally
			{
				// detach
				adminApi.DetachAndDestroyApplicationContext(objSqle_AdminProgramContext, sqlca);
				// This check runs after detach in the finally, so a detach error can replace an
				// exception already in flight.
				adminApi.CheckSQLCAErrorMessage(sqlca);
				iConnection.Connect();
			}
			return dtRslt;
		}

		private void CheckTablesForData(CNS2Connection connection, List<CNS2Table> tables, ICNSRootManager rm)
		{
			// An empty or null list returns before rm is checked.
			if (tables == null || tables.Count == 0)
			{
				return;
			}

			if (rm == null)
			{
				throw new ArgumentNullException(nameof(rm));
			}

			Dictionary<NodeId, CNS2Table> tablesDictionary = new Dictionary<NodeId, CNS2Table>(tables.Count);
			
			foreach (CNS2Table table in tables)
			{
				NodeId realFullId;
				// On UDB, a table whose status is not Normal, or that has row permission enabled,
				// is marked as having data without being queried.
				if (connection.DB2ServerType == DBInd.UDB)
				{
					CNS2Table_UDB udbTable = table as CNS2Table_UDB;
					if (udbTable != null && (udbTable.TableStatus != CNS2Table_UDB.TableStatusInd.Normal || udbTable.IsRowPermissionEnabled))
					{
						table.HasData = true;
						continue;
					}
				}

				realFullId = table.RealFullID;
				// Dictionary.Add throws if two tables share the same RealFullID.
				tablesDictionary.Add(realFullId, table);
			}

			IList<NodeId> tablesWithData;
			try
			{
				tablesWithData = connection.GetTablesWithData(new List<NodeId>(tablesDictionary.Keys));
			}
			catch (Exception)
			{
				// If the data check fails, every queried table is treated as having data.
				tablesWithData = new List<NodeId>(tablesDictionary.Keys);
			}

			foreach (NodeId tableWithData in tablesWithData)
			{
				if (tablesDictionary.ContainsKey(tableWithData))
				{
					tablesDictionary[tableWithData].HasData = true;
					// Each table confirmed to have data is removed, so the dictionary ends up
					// holding only tables without rows.
					tablesDictionary.Remove(tableWithData);
				}
			}

			// The remaining tables were not reported as having data, so they are marked empty.
			foreach (var table in tablesDictionary.Values)
			{
				table.HasData = false;
			}
		}
	}
}
