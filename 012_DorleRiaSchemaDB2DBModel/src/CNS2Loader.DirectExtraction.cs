/*
 * Loads DB2 catalog metadata into the object model by running a list of typed queries against a
 * live connection, and can record each result stream to a file or snapshot for later replay.
 * DirectExtract chooses between replaying a snapshot and querying the server. DirectExtractFromDB
 * connects, writes a header, registers SQL fragments, feeds each query's rows through a recording
 * reader into DirectExtractQuery, then picks tables to check for data and loads restart identity
 * values. Failures of some queries are reported and skipped instead of aborting the load.
 * DoProcFederated parses limitation strings to see whether a limited routine list names a
 * federated procedure.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Collections;
using System.Data;
using IBM.Data.DB2;
using DorleRia.General.Sys;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;
using System;
using Quest.Toad.DB2;
using Quest.Toad.DB2Utility;
using Quest.Toad.Plugin;
using Quest.Toad.Util;

namespace DorleRia.Schema.DB2.DBModel
{
    public sealed partial class CNS2Loader : CNSLoader
    {
        /// <summary>
        /// The output path comes from the connection parameters. Order matters: connect, read the
        /// server version, open the writer, set query parameters, run the queries, then check table
        /// data and identities.
        /// </summary>
        public void DirectExtractFromDB(CNS2Database oDb, CNSPLProgress plProgress, LimitationsPack packLimitations)
        {
            string fileName = oDb.Connection.Parameters.Path;
            // This flag only governs the plain-file path. Snapshot writing is decided separately
            // below.
            bool writingAllowed = !string.IsNullOrEmpty(fileName) ;

            BinaryWriter bwToFile = null;

            // Connection is assigned before the try so the finally block can still inspect and
            // roll it back if Connect throws.
            Connection = oDb.Connection;
            try
            {
                plProgress.Index = 0;
                ProgressCallBackRead(QueryInd.DBParameters, plProgress);

                Connection.Connect();

                // The version can only be read after Connect, from the open ADO.NET connection. It
                // feeds both the file header and qParams.DbVersion.
                Connection.ServerVersion =
                    new CNSVersion(((System.Data.Common.DbConnection)Connection.Connection).ServerVersion);
                var serverType = ((DB2Connection) Connection.Connection).ServerType;

                // A writable snapshot gets one stream per loading goal plus callback flag, so each
                // goal and phase is stored apart. A read-only snapshot gets no writer and bwToFile
                // stays null.
                if (RootManager.Snapshot != null)
                {
                    if (!RootManager.Snapshot.ForRead)
                    {
                        string path = "/" + packLimitations.LoadingGoal + plProgress.CallbackFlag;
                        bwToFile = new BinaryWriter(RootManager.Snapshot[path]);
                    }
                }
                else if (writingAllowed)
                {
                    // The header is written as connection parameters, format version, server
                    // version, then server type. A reader of this file must consume them in that
                    // order.
                    var of = File.Create(fileName);
                    bwToFile = new BinaryWriter(of, Encoding.UTF8);
                    CNSRootManager.Prj_SaveConnection(bwToFile, Connection.Parameters, true);

                    bwToFile.Write(PLHelper.Version);
                    bwToFile.Write(Connection.ServerVersion.Value);
                    bwToFile.Write(serverType);
                }
                RootManager.PLLogger.LogInfo(Properties.Resources.Log__Server_VersionType,
                    Connection.ServerVersion.Value, serverType);

                var qParams = packLimitations.QParams;

                // System.Version throws if the server version string is not in dotted numeric
                // form.
                qParams.DbVersion = new System.Version(Connection.ServerVersion.Value);
                qParams.IsLuw = ((CNS2Connection)Connection).DB2ServerType == DBInd.LUW;

	            qParams.PermissionsUnderUsers = RootManager.PLSettings.GetBoolean(PlOptionIdx.PermissionsUnderUsers);

                // Short-circuit evaluation means the plugin connection is only asked about the
                // accelerator table on z/OS. On LUW the value is always empty.
                qParams.SysAccTables = !qParams.IsLuw && ((Quest.Toad.DB2.IDB2ToadConnection)Quest.Toad.Plugin.Plugin.CurrentConnection).ZOSSysAccelTabExists() ? "Exists" : string.Empty;

                if (qParams.IsLuw)
                {
                    // The fragment is a delegate, so it reads m_oSecPolDict when invoked, not when
                    // registered. The dictionary is replaced when the SecurityPoliciesDictionary
                    // query runs.
                    packLimitations.QParams.SetSpecific(
                        "SECLABEL_TO_CHAR",
                        () =>
                        {
                            var values = m_oSecPolDict.SecurityPolicies.Values;
                            // With no policies a placeholder branch is returned so the CASE still
                            // has a branch. Example: policy 3 named P'A gives "WHEN 3 THEN
                            // SECLABEL_TO_CHAR('P''A', sl.seclabel)", with the quote doubled.
                            if (values.Count == 0)
                                return "WHEN 0 THEN ''";
                            return string.Join("\r\n",
                                values
                                    .Select(pe =>
                                        "WHEN " + pe.Id.ToString() +
                                        " THEN SECLABEL_TO_CHAR('" + pe.Name.Replace("'", "''") + "', sl.seclabel)")
                                    .ToArray());
                        });
                }
                else
                {
                    packLimitations.QParams.SetSpecific(
                        "WHERE_DATASETSTEMPLATES",
                        () =>
                        {
                            UtilTemplateSettings ts =
                                (UtilTemplateSettings) RootManager.PLSettings.GetOption(PlOptionIdx.DatasetsTemplates);
                            // Without the templates option the fragment is empty.
                            if (ts == null)
                                return "";
                            string[] lits = new[]
                            {
                                ts.LOAD_SORTIN_Template,
                                ts.LOAD_SORTOUT_Template,
                                ts.LOAD_Error_Template,
                                ts.LOAD_Map_Template,
                                ts.LOAD_Discard_Template,

                                ts.UNLOAD_Template,

                                ts.CkData_ERROR_Template,
                                ts.CkData_SORTIN_Template,
                                ts.CkData_SORTOUT_Template,

                                ts.ReorgCopyLclPrimaryTemplate,

                                ts.WorkTemplate
                            };

                            // The eleven template names are each wrapped in single quotes and
                            // joined into the IN list.
                            return
                                @"SELECT * FROM QUEST.QCTEMPLATE_REPO200 where name in ("
                                +
                                string.Join(", ", lits.Select(s => "'" + s + "'").ToArray())
                                +
                                ") FOR READ ONLY WITH UR";
                        });
                }

                var queries = QueryBuilder.GetQueries(packLimitations.ListId, packLimitations.QParams, packLimitations.AllowedQueries);
                // The query count is written only when a writable snapshot exists and a file path
                // is set.
                if (RootManager.Snapshot != null && writingAllowed && !RootManager.Snapshot.ForRead)
                    bwToFile.Write(queries.Count);
                plProgress.Init(queries.Count);

                bool warningIssued = false;
                for (int j = 0; j < queries.Count; j++)
                {
                    TypedQuery polyQuery = queries[j];
                    plProgress.DoStep();
                    ProgressCallBackRead(polyQuery.Name, plProgress);

					RootManager.PLLogger.LogInfo("Part {0} of {1}...", j+1, queries.Count);

                    string query = polyQuery.Text;
                    // An empty query is skipped after the progress step, so nothing is read or
                    // recorded for it.
                    if (query.Length == 0) 
                        continue;

                    // The state that certain queries fill is reset first: a fresh security policy
                    // dictionary, and on z/OS a fresh routine dictionary.
                    switch (polyQuery.Name)
                    {
                        case QueryInd.SecurityPoliciesDictionary:
                            m_oSecPolDict = new SecurityPolicyLabelsDictionary();
                            break;
                        case QueryInd.Routines:
                            if (!qParams.IsLuw)
                            {
                                _dictRoutinesProcessed = new Dictionary<string, CNS2Routine>();
                            }
                            break;
                    }
                    try
                    {
                        IDbCommand command;
                        IDataReader reader =
                            ((CNS2Connection) Connection).ExecuteReader(ref query, null, 300, out command);
                        using (command)
                        using (reader)
                        {
                            // The wrapper receives bwToFile, which may be null when nothing is
                            // being recorded.
                            CNS2DataReader custReader = new CNS2DataReader(polyQuery.Name.ToString(), reader, bwToFile);
                            // With NoExtraction the rows are only read through, so the model is
                            // not populated.
                            if (packLimitations.NoExtraction)
                            {
                                while (custReader.Read()){}
                            }
                            else
                                DirectExtractQuery(custReader, polyQuery.Name, oDb, plProgress);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Every failure is first handed to the notification manager asynchronously
                        // through Global.BeginInvoke. Only then is it decided whether to skip or
                        // rethrow.
                        Global.BeginInvoke((Action<Exception>)(delegate (Exception e) { Quest.Toad.Notification.NotificationManager.PreProcessException(e); }), ex);
                        // A failing templates query is skipped without recording an error.
                        if (polyQuery.Name == QueryInd.DatasetsTemplates)
                            continue;
                        // Privilege failures on the database queries are shown, recorded as a
                        // migration error, and the loop moves on.
                        if (InsufficientPriviledgesToLoad(polyQuery, ex))
                        {
                            Quest.Toad.Notification.NotificationManager.Exception(this, ex);
                            RootManager.InsertError(ManageModeInd.MigrationDB, ex.Message);
                            continue;
                        }
                        else if (!polyQuery.Name.IsAuth())
                        {
                            // Any other failure on a non-authorization query aborts the
                            // extraction. The finally block still rolls back and closes the
                            // writer.
                            throw;
                        }
                        else if (!warningIssued)
                        {
                            // Failed authorization queries add only one error entry in total.
                            // Later ones are only notified.
                            RootManager.InsertError(ManageModeInd.MigrationDB, "Permissions are absent in the script due to errors.\r\nSee exception log for details.");
                            warningIssued = true;
                        }
                    }
                }

                // While a snapshot is reloading, the method stops after the queries, skipping the
                // data checks and identity loading.
                if (RootManager.Snapshot != null && RootManager.Snapshot.Reloading)
                    return;

                var tables = new List<CNS2Table>();
                foreach (CNS2Schema oSchema in oDb.CollectionPack[SQLObject.Schema])
                {
                    foreach (CNS2Table oTable in oSchema.CollectionPack[SQLObject.Table])
                    {
                        // A table is a candidate if row generation is enabled in migration or
                        // create-file mode or in the Before phase. It is also a candidate in the
                        // SwitchOn phase if it is selected for data migration. Auxiliary and
                        // phantom tables are never added.
                        if (((RootManager.ManageMode == ManageModeInd.MigrationDB ||
                              RootManager.ManageMode == ManageModeInd.CreateFile ||
                              plProgress.CallbackFlag == CommandExecutingEventArgs.CallbackFlagInd.Before) &&
                             RootManager.PLSettings.GetBoolean(PlOptionIdx.GenerateTableRows))
                            ||
                            (plProgress.CallbackFlag == CommandExecutingEventArgs.CallbackFlagInd.SwitchOn && RootManager.IsItemSelectedForMigration(oTable, StateOfObjects.Data))
                            )
                            if (oTable.Type != CNS2Table.TypeInd.Auxilary && !oTable.Phantom)
                                tables.Add(oTable);
                    }
                }

                // With DML generation on, no data check is made, and the identity step below
                // considers every candidate table.
                var dmlGen = RootManager.PLSettings.GetBoolean(PlOptionIdx.DmlGeneration);
                if (!dmlGen)
                {
                    // Without an underlying connection every candidate is assumed to hold data.
                    if (Connection.Connection == null)
                    {
                        foreach (var t in tables)
                            t.HasData = true;
                    }
                    else
                    {
                        CheckTablesForData((CNS2Connection) Connection, tables, RootManager);
                    }
                }

                if (RootManager.Snapshot != null && !RootManager.Snapshot.ForRead)
                {
                    // Records the full IDs of candidate tables that hold data under a "/Data" key.
                    new BinaryWriter(RootManager.Snapshot["/Data" + packLimitations.LoadingGoal + plProgress.CallbackFlag], Encoding.UTF8)
                        .Write(tables.Where(t => t.HasData).Select(t => t.RealFullID).ToList());
                }

                if (Connection.Connection != null)
                {
                    // Identity columns are taken from tables that have data, or from all
                    // candidates under DML generation. z/OS tables must be complete and UDB tables
                    // must be in normal status.
                    var idCols = tables.Where(t => dmlGen || t.HasData).Where(t => !(t is CNS2Table_ZOS) || ((CNS2Table_ZOS)t).IsComplete()).Where(t => !(t is CNS2Table_UDB) || ((CNS2Table_UDB)t).TableStatus == CNS2Table_UDB.TableStatusInd.Normal).SelectMany(t => t.Columns).Cast<CNS2Column>().Where(c => c.Identity).ToList();
                    foreach (CNS2Column col in idCols)
                    {
                        // The second argument is true when the increment does not start with '-'.
                        // The callback stores the loaded value plus the increment: 100 with
                        // increment "5" gives 105, and with "-1" gives 99.
                        var col1 = col;
                        ((CNS2Connection)Connection).LoadRestartIdentity(col, col.IdSequence.Increment[0] != '-', val => col1.StartIdentity = val + long.Parse(col1.IdSequence.Increment));
                    }
                    if (RootManager.Snapshot != null && !RootManager.Snapshot.ForRead)
                    {
                        // Only nonzero start values are stored, as table ID, column name and
                        // value.
                        new BinaryWriter(
                            RootManager.Snapshot["/StartIdentity" + packLimitations.LoadingGoal + plProgress.CallbackFlag], Encoding.UTF8)
                            .Write(idCols.Where(c => c.StartIdentity != 0)
                                .Select(c => new Tuple<NodeId, string, long>(c.Parent.RealFullID, c.Name, c.StartIdentity)).ToList());
                    }
                }
            }
            finally
            {
                // The rollback ends any unit of work left by the catalog reads, but only on a
                // connection that is still open.
                if (Connection.Connection != null && Connection.Connection.State == ConnectionState.Open)
                {
                    using (IDbCommand oCommand1 = Connection.Connection.CreateCommand())
                    {
                        oCommand1.CommandText = "Rollback";
                        oCommand1.ExecuteNonQuery();
                    }
                }
                // When the snapshot is read-only, bwToFile was never created.
                if (RootManager.Snapshot == null || !RootManager.Snapshot.ForRead)
                {
                    if (bwToFile != null)
                    {
                        bwToFile.Close();
                        bwToFile.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only for a DB2Exception whose first error has native code -1092 or -443.
        /// The failing query must also be one of the four database-level queries. Every other
        /// exception yields false.
        /// </summary>
        private bool InsufficientPriviledgesToLoad(TypedQuery failingQuery, Exception ex)
        {
            var db2Exception = ex as DB2Exception;
            if (db2Exception == null || db2Exception.Errors.Count <= 0) return false;

            if (db2Exception.Errors[0].NativeError == -1092 || db2Exception.Errors[0].NativeError == -443)
                return failingQuery.Name == QueryInd.Databases || failingQuery.Name == QueryInd.DatabasesPaths || failingQuery.Name == QueryInd.DatabasesTS || failingQuery.Name == QueryInd.DatabasesTSContainers;
            return false;
        }

        /// <summary>
        /// Fake connection parameters mean the metadata is replayed from a snapshot instead of the
        /// server.
        /// </summary>
        private void DirectExtract(CNS2Database oDb, CNSPLProgress plProgress, LimitationsPack packLimitations)
        {
            if (oDb.Connection.Parameters.IsFake)
                DirectExtractFromSnap(oDb, plProgress, packLimitations.LoadingGoal);
            else
                DirectExtractFromDB(oDb, plProgress, packLimitations);
        }

        /// <summary>
        /// Example: "ROUTINESCHEMA = 'AB''C' AND ..." gives the text up to " AND ", which is
        /// "AB''C'". The trailing quote is trimmed and doubled quotes are undone, giving schema
        /// AB'C. "SPECIFICNAME IN ('P1', 'P2')" then yields P1 and P2 as names to look up.
        /// </summary>
        private bool DoProcFederated(CNS2Database oDb, IList<string> limitations)
        {
            bool procFederated = false;
            // A null or empty limitation list returns false.
            if (limitations != null && limitations.Count > 0)
            {
                int ind;
                CNS2Schema oSchema = null;
                string SchemaName = string.Empty;
                var startStr = @"ROUTINESCHEMA = '";
                foreach (var limitation in limitations)
                {
                    if ((ind = limitation.ToUpperInvariant().IndexOf(startStr)) >= 0)
                    {
                        SchemaName = limitation.Substring(ind + startStr.Length);
                        if ((ind = SchemaName.ToUpperInvariant().IndexOf(" AND ")) >= 0)
                        {
                            // The first limitation naming a schema wins; the later ones are not
                            // examined.
                            SchemaName = SchemaName.Substring(0, ind).TrimEnd('\'').Replace(@"''", "'");
                            oSchema = oDb.GetSchema(SchemaName);
                            break;
                        }
                    }
                }
                if (oSchema != null)
                {
                    startStr = @"SPECIFICNAME IN (";
                    foreach (var limitation in limitations)
                    {
                        if ((ind = limitation.ToUpperInvariant().IndexOf(startStr)) >= 0)
                        {
                            string ss = limitation.Substring(ind + startStr.Length);
                            if ((ind = ss.IndexOf(")")) >= 0)
                            {
                                ss = ss.Substring(0, ind);
                                foreach (var i in ss.Split(','))
                                {
                                    var item = i.Trim().Replace(@"''", "'");
                                    // Items of two characters or fewer, or not quoted at both
                                    // ends, are ignored.
                                    if (item.Length > 2 && item[0] == '\'' && item[item.Length - 1] == '\'')
                                    {
                                        item = item.Substring(1, item.Length - 2);
                                        var val = (CNS2Routine_UDB)oSchema.Procedures[item];
                                        // A federated match ends only the inner split loop. Later
                                        // limitations are still scanned, but the result stays
                                        // true.
                                        if (val != null && val.Origin == CNS2Routine.OriginInd.Federated)
                                        {
                                            procFederated = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return procFederated;
        }
    }
}
