/*
 * Turns lists of compared object pairs into DB2 utility scripts by taking connections from the
 * first pair, building a DB2UtilityParams and handing it to a UtilGenerator, whose text is
 * returned. Building the parameters also builds an ObjectsContainer. The container wraps the pairs
 * in tablespace, table, column and index state objects and then runs ObjectsSort, which can query
 * the catalog through the execute server to decide, per tablespace, whether it or its tables are
 * processed and whether load replace applies. Export writes its file names or unload data sets
 * back onto the pairs, and the import and load wrappers read them from there, so an export run
 * supplies what a later import or load passes on. The private Switch converters map comparison and
 * model enums onto the generator's enums, mostly by member name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;

using IBM.Data.DB2;
using DorleRia.General.Sys;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using Quest.Toad.DB2Utility;

using DBType = DorleRia.Schema.Common.PlInterfaces.DBInd;
using NodeId = DorleRia.Schema.Common.PlInterfaces.NodeId;




namespace DorleRia.Schema.DB2.DBModel.Base
{
    /// <summary>
    /// Static wrapper with no fields of its own; the only state it leaves behind is what it writes
    /// onto the pairs passed in. Every list-taking public method returns an empty string for an
    /// empty list before touching any connection or setting, and the single-pair overloads wrap
    /// their pair in a one-element list.
    /// </summary>
    public static class ToadDB2UtilityWrapper
    {
        #region Converters

        /// <summary>
        /// Maps a comparison status to an object state. Created and dropped swap with the direction
        /// flag: with bDirection false, WillCreated yields Dropped and WillDropped yields Created,
        /// because the pair is then read from the other side. Equal gives NotAltered, and any
        /// status not listed falls back to Changed.
        /// </summary>
        private static ObjStateInd SwitchState(CompareStatus indCompStatus, bool bDirection)
        {
            switch (indCompStatus)
            {
                case CompareStatus.Equal:
                    return ObjStateInd.NotAltered;
                case CompareStatus.WillAltered:
                    return ObjStateInd.Changed;
                case CompareStatus.WillCreated:
                    return bDirection ? ObjStateInd.Created : ObjStateInd.Dropped;
                case CompareStatus.WillDropped:
                    return bDirection ? ObjStateInd.Dropped : ObjStateInd.Created;
                default:
                    return ObjStateInd.Changed;
            }
        }

        /// <summary>
        /// Converts by member name, so each SQLObject member passed here needs a member of the same
        /// name in ObjectTypeInd; Enum.Parse throws ArgumentException when it finds none.
        /// </summary>
        private static ObjectTypeInd SwitchSQLType(SQLObject indType)
        {
            return (ObjectTypeInd)Enum.Parse(typeof(ObjectTypeInd), indType.ToString());
        }

        private static DB2DataTypeInd SwitchDatatype(DataTypeInd indType)
        {
            // BLOB and CLOB have different member names in the two enums and are mapped by hand.
            // Every other type goes through Enum.Parse by name, which throws ArgumentException if
            // DB2DataTypeInd has no member of that name.
            switch (indType)
            {
                case DataTypeInd.BinaryLargeObject:
                    return DB2DataTypeInd.BLOB;
                case DataTypeInd.CharacterLargeObject:
                    return DB2DataTypeInd.CLOB;
                default:
                    return (DB2DataTypeInd)Enum.Parse(typeof(DB2DataTypeInd), indType.ToString());
            }
        }

        /// <summary>
        /// Name-based conversion again, so both encoding enums must share member names for every
        /// value that reaches this method.
        /// </summary>
        private static DB2EncodingTypeInd SwitchEncoding(DB2EncodingInd indType)
        {
            return (DB2EncodingTypeInd)Enum.Parse(typeof(DB2EncodingTypeInd), indType.ToString());
        }

        /// <summary>
        /// Subtype members are matched by name; a subtype name missing from DB2SubtypeInd makes
        /// Enum.Parse throw.
        /// </summary>
        private static DB2SubtypeInd SwitchDatatypeSubtype(CNS2Datatype.SubtypeInd indType)
        {
            return (DB2SubtypeInd)Enum.Parse(typeof(DB2SubtypeInd), indType.ToString());
        }

        /// <summary>
        /// The table's flags take priority over the declared tablespace type. Partitioned without
        /// segmented gives PartitionedTablespace, and segmented gives SegmentedTablespace even when
        /// partitioned is also set, so partitioned true plus segmented true yields Segmented. Only
        /// when oTable is null or neither flag applies does indType decide.
        /// </summary>
        private static TablespaceTypeInd SwitchTablespaceType(CNS2Tablespace.TypeInd indType, CNS2Table_ZOS oTable)
        {
            if (oTable != null && oTable.TablespacePartitioned && oTable.TablespaceSegmented == false)
            {
                return TablespaceTypeInd.PartitionedTablespace;
            }
            else if (oTable != null && oTable.TablespaceSegmented)
            {
                return TablespaceTypeInd.SegmentedTablespace;
            }
            // LARGE and LOB map directly; every other declared type, including none, becomes
            // NonPartitionedTablespace.
            switch (indType)
            {
                case CNS2Tablespace.TypeInd.LARGE:
                    return TablespaceTypeInd.LargeTablespace;
                case CNS2Tablespace.TypeInd.LOB:
                    return TablespaceTypeInd.LOBTablespace;
                default:
                    return TablespaceTypeInd.NonPartitionedTablespace;
            }
        }


        /// <summary>
        /// Same decision made from a tablespace node: any partition wins, then a non-zero segment
        /// size, then the declared type. A tablespace with two partitions and segment size 4 is
        /// Partitioned; one with no partitions and segment size 4 is Segmented.
        /// </summary>
        private static TablespaceTypeInd SwitchTablespaceType(CNS2Tablespace_ZOS oTablespace)
        {
            if (oTablespace.Partitions.Count > 0)
            {
                return TablespaceTypeInd.PartitionedTablespace;
            }
            else if (oTablespace.SegmentSize != 0)
            {
                return TablespaceTypeInd.SegmentedTablespace;
            }

            switch (oTablespace.Type)
            {
                case CNS2Tablespace.TypeInd.LARGE:
                    return TablespaceTypeInd.LargeTablespace;
                case CNS2Tablespace.TypeInd.LOB:
                    return TablespaceTypeInd.LOBTablespace;
                default:
                    return TablespaceTypeInd.NonPartitionedTablespace;
            }
        }

        #endregion

        #region Wrappers over utility methods

        /// <summary>
        /// Only the first pair chooses the connection; the whole list is then passed on to build
        /// the parameters. Unlike the other wrappers here, Rebind takes the execute-server
        /// connection without falling back to the target connection when it is null. The reverse
        /// mode is fixed to Backup.
        /// </summary>
        public static string Rebind(IList<ICNSPair> iPairList, bool bDirection, ServerModeInd indMode)
        {
            if (iPairList.Count == 0)
            {
                return string.Empty;
            }

            var iPair = iPairList[0];
            var Conn = GetConnectionSrc(iPair, bDirection);
            return ExecUtil(Conn, iPairList, bDirection, UtilityInd.Rebind, indMode, ReverseToBackup.Backup);
        }

        public static string Rebind(ICNSPair iPair, bool bDirection, ServerModeInd indMode)
        {
            // Wraps the pair in a one-element list, so the list overload's empty check never
            // triggers from here.
            var iPair_List = new List<ICNSPair>(1) { iPair };
            return Rebind(iPair_List, bDirection, indMode);
        }

        /// <summary>
        /// Generates runstats statements on the execute-server connection, falling back to the root
        /// pair's target connection for the direction when that is null. The reverse mode is fixed
        /// to Backup.
        /// </summary>
        public static string Runstats(IList<ICNSPair> iPairList, bool bDirection, ServerModeInd indMode)
        {
            if (iPairList.Count == 0)
            {
                return string.Empty;
            }

            var iPair = iPairList[0];

            var Conn = GetConnectionSrc(iPair, bDirection);
            if (Conn == null)
            {
                Conn = GetConnectionTrg(iPair, bDirection);
            }
            return ExecUtil(Conn, iPairList, bDirection, UtilityInd.RunStats, indMode, ReverseToBackup.Backup);
        }

        public static string Runstats(ICNSPair iPair, bool bDirection, ServerModeInd indMode)
        {
            var iPair_List = new List<ICNSPair>(1) { iPair };
            return Runstats(iPair_List, bDirection, indMode);
        }

        /// <summary>
        /// Same connection choice as Runstats, with the Copy utility. ObjectsSort treats Copy like
        /// Load for Both and Update manage modes when it picks the tablespace name for its catalog
        /// count outside Backup mode.
        /// </summary>
        public static string Copy(IList<ICNSPair> iPairList, bool bDirection, ServerModeInd indMode)
        {
            if (iPairList.Count == 0)
            {
                return string.Empty;
            }

            var iPair = iPairList[0];

            var Conn = GetConnectionSrc(iPair, bDirection);

            if (Conn == null)
            {
                Conn = GetConnectionTrg(iPair, bDirection);
            }

            return ExecUtil(Conn, iPairList, bDirection, UtilityInd.Copy, indMode, ReverseToBackup.Backup);
        }
        /// <summary>
        /// Reorg of tables, with the same execute-then-target connection choice and Backup reverse
        /// mode as the other wrappers.
        /// </summary>
        public static string ReorgTb(IList<ICNSPair> iPairList, bool bDirection, ServerModeInd indMode)
        {
            if (iPairList.Count == 0)
            {
                return string.Empty;
            }

            var iPair = iPairList[0];

            var Conn = GetConnectionSrc(iPair, bDirection);
            if (Conn == null)
            {
                Conn = GetConnectionTrg(iPair, bDirection);
            }
            return ExecUtil(Conn, iPairList, bDirection, UtilityInd.ReorgTb, indMode, ReverseToBackup.Backup);
        }

        /// <summary>
        /// Rebuild with the same connection fallback. Only the first pair's root manager is
        /// consulted, so all pairs are expected to share it.
        /// </summary>
        public static string Rebuild(IList<ICNSPair> iPairList, bool bDirection, ServerModeInd indMode)
        {
            if (iPairList.Count == 0)
            {
                return string.Empty;
            }

            var iPair = iPairList[0];

            var Conn = GetConnectionSrc(iPair, bDirection);

            if (Conn == null)
            {
                Conn = GetConnectionTrg(iPair, bDirection);
            }

            return ExecUtil(Conn, iPairList, bDirection, UtilityInd.Rebuild, indMode, ReverseToBackup.Backup);
        }

        public static string Rebuild(ICNSPair iPair, bool bDirection, ServerModeInd indMode)
        {
            var iPair_List = new List<ICNSPair>(1) { iPair };
            return Rebuild(iPair_List, bDirection, indMode);
        }

        /// <summary>
        /// CheckData with the same connection fallback. For DB type Z, ObjectsContainer makes each
        /// tablespace state it newly creates processed and its table unprocessed when the utility
        /// is CheckData.
        /// </summary>
        public static string CheckData(IList<ICNSPair> iPairList, bool bDirection, ServerModeInd indMode)
        {
            if (iPairList.Count == 0)
            {
                return string.Empty;
            }

            var iPair = iPairList[0];

            var Conn = GetConnectionSrc(iPair, bDirection);

            if (Conn == null)
            {
                Conn = GetConnectionTrg(iPair, bDirection);
            }

            return ExecUtil(Conn, iPairList, bDirection, UtilityInd.CheckData, indMode, ReverseToBackup.Backup);
        }

        public static string CheckData(ICNSPair iPair, bool bDirection, ServerModeInd indMode)
        {
            var iPair_List = new List<ICNSPair>(1) { iPair };
            return CheckData(iPair_List, bDirection, indMode);
        }


        /// <summary>
        /// Builds an import or load script from ConnFrom to ConnTo, optionally preceded by DELETE
        /// statements. Two parameter objects are built: the first only supplies template settings
        /// to the UseDefault decision, and the second, carrying the chosen utility, is the one
        /// executed. Each construction builds its own ObjectsContainer, so the catalog counting in
        /// ObjectsSort can run twice per call.
        /// </summary>
        public static string UniversalImportLoad(bool bRecoveryGenerating, IList<ICNSPair> iPairList, bool bDirection, ServerModeInd indMode, eImportExport eSetting,
            bool isTargPart, ReverseToBackup reverseToBackup)
        {
            if (iPairList.Count == 0)
            {
                return string.Empty;
            }

            var iPair = iPairList[0];

            var ConnFrom = GetConnectionSrc(iPair, bDirection);
            // ConnTo always comes from the root pair's target node for bDirection, regardless of
            // eSetting.
            var ConnTo = GetConnectionTrg(iPair, bDirection);

            if (ConnFrom == null)
            {
                ConnFrom = GetConnectionSrc(iPair, !bDirection);
            }

            // Import is the starting choice. It is also what remains for eSetting Load, Export and
            // Default, which the switch below leaves alone.
            UtilityInd utilAction = UtilityInd.Import;

            // The first pair must be a CNSPair for the delimiter lookup cast; this object exists
            // to carry UtilTemplSettings into the switch.
            DB2UtilityParams parameters = new DB2UtilityParams(
                                                 utilAction
                                                 , ConnFrom
                                                 , ConnTo
                                                 , iPairList[0].RootManager.DBType
                                                 , iPairList
                                                 , bDirection
                                                 , ((CNSPair)iPairList[0]).RootManager.PLSettings.GetOption(PlOptionIdx.MainPanel_StatementDelimiter).ToString()
                                                 , indMode
                                                 , reverseToBackup
                                                 , bRecoveryGenerating);

            // DB type Z reads the ZOS data-movement template, every other type the UDB one.
            if (iPairList[0].RootManager.DBType == DBType.Z)
            {
                parameters.UtilTemplSettings = (UtilTemplateSettings)iPair.RootManager.PLSettings.GetOption(
                                                                    PlOptionIdx.Subpanel_ZOS_DataMovementTemplate);
            }
            else
            {
                parameters.UtilTemplSettings = (UtilTemplateSettings)iPair.RootManager.PLSettings.GetOption(
                                                                     PlOptionIdx.Subpanel_UDB_DataMovementTemplate);
            }


            switch (eSetting)
            {
                case eImportExport.AlwaysUseImport:
                    utilAction = UtilityInd.Import;
                    break;
                case eImportExport.AlwaysUseLoad:
                    utilAction = UtilityInd.Load;
                    break;
                case eImportExport.UseDefault:
                    // With UseDefault, DB type Z always gets Load. Other types get Load only when
                    // the data-movement template has UseLoadUtil set, and otherwise keep Import.
                    if (parameters.UtilTemplSettings.UseLoadUtil || iPairList[0].RootManager.DBType == DBType.Z)
                    {
                        utilAction = UtilityInd.Load;
                    }
                    break;
                default:
                    break;
            }
            // This object carries the final utility and is the one handed to the generator.
            DB2UtilityParams parametersForExport = new DB2UtilityParams(
                                                 utilAction
                                                 , ConnFrom
                                                 , ConnTo
                                                 , iPair.RootManager.DBType
                                                 , iPairList
                                                 , bDirection
                                                 , ((CNSPair)iPair).RootManager.PLSettings.GetOption(PlOptionIdx.MainPanel_StatementDelimiter).ToString()
                                                 , indMode
                                                 , reverseToBackup
                                                 , bRecoveryGenerating
                                                 );
            // The replace-rows flag is read from the same UDB option for every DB type.
            parametersForExport.UseLoadReplace = (bool)((CNSPair)iPair).RootManager.PLSettings.GetOption(
                PlOptionIdx.Subpanel_UDB_DataReplaceRows);

            // Collects the DELETE text that ends up in front of the generated script.
            string unloadDsn = string.Empty;
            // isTargPart is stored only on the executed parameters; the first object keeps the
            // default false.
            parametersForExport.TargetDBIsPartitioned = isTargPart;
            parametersForExport.Quotation = (QuotingTypeInd)iPair.RootManager.PLSettings.GetOption(PlOptionIdx.MainPanel_QuotingType);
            if (iPairList[0].RootManager.DBType == DBType.Z)
            {
                parametersForExport.UtilTemplSettings = (UtilTemplateSettings)iPair.RootManager.PLSettings.GetOption(
                                                                    PlOptionIdx.Subpanel_ZOS_DataMovementTemplate);
            }
            else
            {
                parametersForExport.UtilTemplSettings = (UtilTemplateSettings)iPair.RootManager.PLSettings.GetOption(
                                                                     PlOptionIdx.Subpanel_UDB_DataMovementTemplate);
            }
            // Copies values stored on the pairs by an earlier export into the parameters. A pair
            // of type X supplies its export file names and any other type its unload data set
            // list. When several pairs carry values, the last one assigned wins.
            foreach (ICNSPair pairi in iPairList)
            {

                if (pairi is IDB2UtilityAdditionalParams)
                {
                    IDB2UtilityAdditionalParams iMutParams = (IDB2UtilityAdditionalParams)pairi;
                    if (pairi.RootManager.DBType == DBType.X)
                    {
                        parametersForExport.ExportFileName = iMutParams.ExportName;
                    }
                    else
                    {
                        parametersForExport.UnloadDSN = iMutParams.UnloadDSN;
                    }
                }
            }
            //Work with replacement

            foreach (CNS2PairTable pairt in iPairList)
            {
                // The foreach above casts every element to CNS2PairTable, so the list must hold
                // only table pairs here. A DELETE is produced only when replace-rows is on, the
                // mode is not NoSqlCreated and the pair is a UDB table pair. For a source node
                // with data, a non-empty schema APP and table name ORDERS, the text gained is a
                // line break followed by DELETE FROM "APP"."ORDERS";.
                if (pairt.RootManager.PLSettings.GetBoolean(PlOptionIdx.Subpanel_UDB_DataReplaceRows) &&
   reverseToBackup != ReverseToBackup.NoSqlCreated && pairt is CNS2PairTable_UDB)
                {
                    if (pairt.GetSource(bDirection) != null)
                    {

                        if (pairt.GetSource(bDirection).HasData &&
                            !string.IsNullOrEmpty(pairt.GetSource(bDirection).ParentSchema.Name) &&
                            !string.IsNullOrEmpty(pairt.GetSource(bDirection).Name))
                        {

                            unloadDsn = unloadDsn + Environment.NewLine + string.Format("DELETE FROM \"{0}\".\"{1}\"{2}",
                                pairt.GetSource(bDirection).ParentSchema.Name, pairt.GetSource(bDirection).Name, ";");

                        }
                    }
                    else
                    {

                        // Without a source node, only Mixed manage mode produces a DELETE. The
                        // schema comes from the mapped-or-equal ID of the opposite-direction
                        // source, and the table name comes from the target node.
                        if (pairt.RootManager.ManageMode == ManageModeInd.Mixed && !string.IsNullOrEmpty(pairt.RootManager.Mapper.GetMappedOrEqual(pairt.GetSource(!bDirection).FullID, null).Name) && !string.IsNullOrEmpty(pairt.GetTarget(bDirection).Name))
                        {
                            unloadDsn = unloadDsn + Environment.NewLine + string.Format("DELETE FROM \"{0}\".\"{1}\"{2}",
    pairt.RootManager.Mapper.GetMappedOrEqual(pairt.GetSource(!bDirection).FullID, null).Owner, pairt.GetTarget(bDirection).Name, ";");

                        }
                    }
                }

                // Once any DELETE text exists, three line breaks are appended after every later
                // pair as well, keeping a gap between the DELETE block and the script that
                // follows.
                if (!string.IsNullOrEmpty(unloadDsn))
                {
                    unloadDsn += Environment.NewLine + Environment.NewLine + Environment.NewLine;
                }
            }

            // The DELETE block precedes the generated statements, so in script order the rows are
            // removed before the load or import runs.
            string retval = unloadDsn + ExecUtil(ConnFrom, utilAction, parametersForExport);
            return retval;
        }



        /// <summary>
        /// Generates the export script and then stores the resulting file names or unload data sets
        /// back on the pairs, where a later import or load picks them up. Any exception, including
        /// those raised while building the parameters or counting catalog tables, is rethrown as
        /// the utility exception with the original as inner exception.
        /// </summary>
        public static string ExportTableData(IList<ICNSPair> iPairList, bool bDirection, ServerModeInd indMode, bool isTargetDBPart, ReverseToBackup reverseToBackup)
        {
            try
            {
                if (0 == iPairList.Count)
                {
                    return string.Empty;
                }

                var iPair = iPairList[0];

                // A pair without a root manager yields an empty script instead of failing on the
                // settings lookups below.
                if (null == iPair.RootManager)
                {
                    return string.Empty;
                }

                DB2Connection Conn = null;
                UtilityInd utilityInd;

                // Only the two listed modes pick a connection; UseSourceStateOnly leaves Conn null
                // for the rest of the method. Standard has the same value as UseTargetStateOnly
                // and lands in that case.
                switch (indMode)
                {
                    case ServerModeInd.UseSourceAndTargetState:
                        Conn = GetConnectionTrg(iPair, bDirection);
                        break;
                    case ServerModeInd.UseTargetStateOnly:
                        
                        // For DB type Z in Both manage mode, the target connection is taken with
                        // the direction inverted, for example bDirection true reads
                        // GetTarget(false).
                        if (iPair.RootManager.DBType == DBType.Z && iPair.RootManager.ManageMode == ManageModeInd.Both)
                        {
                            Conn = GetConnectionTrg(iPair, !bDirection);
                        }
                        else
                        {
                            Conn = GetConnectionTrg(iPair, bDirection);
                        }


                        break;
                }

                // Type X uses the Export utility; every other type uses Reorg.
                utilityInd = (iPair.RootManager.DBType == DBType.X ? UtilityInd.Export : UtilityInd.Reorg);

                // The export connection is both the primary connection and, through
                // CreateParameters, compared against the root pair's target connection as the
                // secondary one.
                DB2UtilityParams parameters = CreateParameters(Conn, iPairList, utilityInd, bDirection, indMode, reverseToBackup);
                parameters.TargetDBIsPartitioned = isTargetDBPart;
                string retval = ExecUtil(Conn, utilityInd, parameters);
                
                // After generation, whatever ExportFileName or UnloadDSN the parameters hold is
                // written to every pair that accepts additional parameters. The first pair's DB
                // type decides which property is written for all of them, and each pair receives
                // the same collection object.
                foreach (ICNSPair pairi in iPairList)
                {
                    if (pairi is IDB2UtilityAdditionalParams)
                    {
                        IDB2UtilityAdditionalParams iMutParams = (IDB2UtilityAdditionalParams)pairi;
                        if (iPair.RootManager.DBType == DBType.X)
                        {
                            iMutParams.ExportName = parameters.ExportFileName;
                        }
                        else
                        {
                            iMutParams.UnloadDSN = parameters.UnloadDSN;
                        }
                    }
                }
                return retval;
            }
            catch (Exception e)
            {
                throw new TOADDB2UtilityException(e.Message, e);
            }
        }

        public static string ExportTableData(ICNSPair iPair, bool bDirection, ServerModeInd indMode, ReverseToBackup reverseToBackup)
        {
            var iPair_List = new List<ICNSPair>(1) { iPair };
            return ExportTableData(iPair_List, bDirection, indMode, false, reverseToBackup);
        }

        /// <summary>
        /// Always uses the Load utility on the execute-server connection. With AlwaysUseLoad set,
        /// the template settings attached to the parameters are switched to the load utility
        /// without temporary tables before the per-pair file names are copied in.
        /// </summary>
        public static string ImportTableData(IList<ICNSPair> iPairList, bool bDirection, ServerModeInd indMode, bool AlwaysUseLoad)
        {
            try
            {
                if (0 == iPairList.Count)
                {
                    return string.Empty;
                }


                var iPair = iPairList[0];

                var ConnFrom = GetConnectionSrc(iPair, bDirection);

                if (ConnFrom == null)
                {
                    ConnFrom = GetConnectionSrc(iPair, !bDirection);
                }

                var utilityInd = UtilityInd.Load;

                var parameters = CreateParameters(ConnFrom, iPairList, utilityInd, bDirection, indMode, ReverseToBackup.Backup);
                // The flags are changed after CreateParameters has already built the
                // ObjectsContainer, so ObjectsSort ran without seeing them.
                if(AlwaysUseLoad==true)
                {
                    parameters.UtilTemplSettings.UseLoadUtil = true;
                    parameters.UtilTemplSettings.UseTempTables = false;
                }
                // Reads back what ExportTableData stored: each pair's own DB type chooses between
                // export file names and unload data sets, and the last pair carrying a value wins.
                foreach (ICNSPair pairi in iPairList)
                {
                    if (pairi is IDB2UtilityAdditionalParams)
                    {
                        IDB2UtilityAdditionalParams iMutParams = (IDB2UtilityAdditionalParams)pairi;
                        if (pairi.RootManager.DBType == DBType.X)
                        {
                            parameters.ExportFileName = iMutParams.ExportName;
                        }
                        else
                        {
                            parameters.UnloadDSN = iMutParams.UnloadDSN;
                        }
                    }
                }
                return ExecUtil(ConnFrom, utilityInd, parameters);
            }
            catch (Exception e)
            {
                throw new TOADDB2UtilityException(e.Message, e);
            }
        }

        /// <summary>
        /// Same steps as the overload above with the flag false: Load utility, template settings
        /// left as configured, file names taken from the pairs.
        /// </summary>
        public static string ImportTableData(IList<ICNSPair> iPairList, bool bDirection, ServerModeInd indMode)
        {
            try
            {
                if (0 == iPairList.Count)
                {
                    return string.Empty;
                }


                var iPair = iPairList[0];

                var ConnFrom = GetConnectionSrc(iPair, bDirection);

                if (ConnFrom == null)
                {
                    ConnFrom = GetConnectionSrc(iPair, !bDirection);
                }

                var utilityInd = UtilityInd.Load;
                
                var parameters = CreateParameters(ConnFrom, iPairList, utilityInd, bDirection, indMode, ReverseToBackup.Backup);
                foreach (ICNSPair pairi in iPairList)
                {
                    if (pairi is IDB2UtilityAdditionalParams)
                    {
                        IDB2UtilityAdditionalParams iMutParams = (IDB2UtilityAdditionalParams)pairi;
                        if (pairi.RootManager.DBType == DBType.X)
                        {
                            parameters.ExportFileName = iMutParams.ExportName;
                        }
                        else
                        {
                            parameters.UnloadDSN = iMutParams.UnloadDSN;
                        }
                    }
                }
                return ExecUtil(ConnFrom, utilityInd, parameters);
            }
            catch (Exception e)
            {
                throw new TOADDB2UtilityException(e.Message, e);
            }
        }

        /// <summary>
        /// With UseItSimple true, type X gets Import and every other type Load; with it false,
        /// Import is used for every type. The rest follows ImportTableData: execute-server
        /// connection, Backup reverse mode and file names taken from the pairs.
        /// </summary>
        public static string LoadTableData(IList<ICNSPair> iPairList, bool bDirection, ServerModeInd indMode, bool UseItSimple)
        {
            try
            {
                if (0 == iPairList.Count)
                {
                    return string.Empty;
                }


                var iPair = iPairList[0];

                var ConnFrom = GetConnectionSrc(iPair, bDirection);

                if (ConnFrom == null)
                {
                    ConnFrom = GetConnectionSrc(iPair, !bDirection);
                }
                UtilityInd utilityInd;
                if (UseItSimple == true)
                {
                    utilityInd = iPairList[0].RootManager.DBType == DBType.X ? UtilityInd.Import : UtilityInd.Load;
                }
                else
                {
                    utilityInd = UtilityInd.Import;
                }

                var parameters = CreateParameters(ConnFrom, iPairList, utilityInd, bDirection, indMode, ReverseToBackup.Backup);
                foreach (ICNSPair pairi in iPairList)
                {
                    if (pairi is IDB2UtilityAdditionalParams)
                    {
                        IDB2UtilityAdditionalParams iMutParams = (IDB2UtilityAdditionalParams)pairi;
                        if (pairi.RootManager.DBType == DBType.X)
                        {
                            parameters.ExportFileName = iMutParams.ExportName;
                        }
                        else
                        {
                            parameters.UnloadDSN = iMutParams.UnloadDSN;
                        }
                    }
                }
                return ExecUtil(ConnFrom, utilityInd, parameters);
            }
            catch (Exception e)
            {
                throw new TOADDB2UtilityException(e.Message, e);
            }
        }

        public static string ImportTableData(ICNSPair iPair, bool bDirection, ServerModeInd indMode)
        {
            // Single-pair form of the three-argument ImportTableData.
            var iPair_List = new List<ICNSPair>(1) { iPair };
            return ImportTableData(iPair_List, bDirection, indMode);
        }

        public static string ImportTableData(ICNSPair iPair, bool bDirection, ServerModeInd indMode, bool alwaysUseLoad)
        {
            // Single-pair form that forwards alwaysUseLoad unchanged.
            var iPair_List = new List<ICNSPair>(1) { iPair };
            return ImportTableData(iPair_List, bDirection, indMode, alwaysUseLoad);
        }

        public static string LoadTableData(ICNSPair iPair, bool bDirection, ServerModeInd indMode, bool useItSimple)
        {
            // Single-pair form of LoadTableData.
            var iPair_List = new List<ICNSPair>(1) { iPair };
            return LoadTableData(iPair_List, bDirection, indMode, useItSimple);
        }

        #endregion

        #region Executing utility

        /// <summary>
        /// Returns the execute server's provider connection cast to DB2Connection; the same
        /// connection comes back for either direction. A null connection stays null through the
        /// cast, which the wrappers test for, while a connection of another provider type makes the
        /// cast throw InvalidCastException.
        /// </summary>
        private static DB2Connection GetConnectionSrc(IHasRootManager iHasRoot, bool bDirection)
        {
            return (DB2Connection)iHasRoot.RootManager.ServerForExecute.Connection.Connection;
        }

        /// <summary>
        /// Reads the connection of the root pair's target node for the given direction, so flipping
        /// bDirection switches which side's connection is returned.
        /// </summary>
        private static DB2Connection GetConnectionTrg(IHasRootManager iHasRoot, bool bDirection)
        {
            return (DB2Connection)iHasRoot.RootManager.GetRootPair().GetTarget(bDirection).Connection.Connection;
        }

        /// <summary>
        /// One-pair convenience form with the reverse mode fixed to Backup.
        /// </summary>
        private static string ExecUtil(DB2Connection oConn, ICNSPair iPair, bool bDirection, UtilityInd indAction, ServerModeInd indMode)
        {
            var tempList = new List<ICNSPair>(1) { iPair };
            return ExecUtil(oConn, tempList, bDirection, indAction, indMode, ReverseToBackup.Backup);
        }

        /// <summary>
        /// Builds parameters through CreateParameters, which runs ObjectsSort, and then generates
        /// the statements with them.
        /// </summary>
        private static string ExecUtil(DB2Connection oConn, IList<ICNSPair> iPair, bool bDirection, UtilityInd indAction, ServerModeInd indMode, ReverseToBackup reverseToBackup)
        {
            DB2UtilityParams parameters = CreateParameters(oConn, iPair, indAction, bDirection, indMode, reverseToBackup);
            return ExecUtil(oConn, indAction, parameters);
        }

        /// <summary>
        /// Runs the generator on the given connection. A missing datasets repository is not fatal:
        /// its message is returned as a SQL comment line, so a message M becomes "--M" followed by
        /// two line breaks and the caller's script still assembles. Any other exception propagates.
        /// </summary>
        private static string ExecUtil(DB2Connection oConn, UtilityInd indAction, IDB2UtilityParams parameters)
        {
            var oUtilGen = new UtilGenerator(oConn);
            try
            {
                var retval = oUtilGen.UtilGenStmt(parameters);
                
                return retval;
            }
            catch (DatasetsRepositoryNotInstalled exception)
            {
                return "--" + exception.Message + Environment.NewLine + Environment.NewLine;
            }
        }

        /// <summary>
        /// Builds the parameter object used by most wrappers. oConn is the primary connection, and
        /// the root pair's target connection for the direction is the secondary one. Delimiter and
        /// quoting come from the first pair's settings, and RecoveryGenerating is always false.
        /// Returns null for an empty list. Only TypeLoadException is wrapped here; everything else
        /// reaches the callers' own handlers.
        /// </summary>
        private static DB2UtilityParams CreateParameters(IDbConnection oConn, IList<ICNSPair> iPairList, UtilityInd indAction, bool bDirection, ServerModeInd indMode, ReverseToBackup reverseToBackup)
        {
            try
            {
                if (0 == iPairList.Count)
                {
                    return null;
                }

                var iPair = iPairList[0];

                IDbConnection Conn = GetConnectionTrg(iPair, bDirection);

                // The first pair must be a CNSPair for the settings cast. The constructor call
                // already builds the ObjectsContainer, before the template settings below are
                // attached.
                DB2UtilityParams parameters = new DB2UtilityParams(indAction, oConn, Conn, iPair.RootManager.DBType, iPairList, bDirection,
                    ((CNSPair)iPair).RootManager.PLSettings.GetOption(PlOptionIdx.MainPanel_StatementDelimiter).ToString(), indMode, reverseToBackup, false);

                // Only DB type Z reads the runstats update-all-indexes option. Other types keep
                // AlwaysCollectIndexStatistics at its initial value true.
                if (iPair.RootManager.DBType == DBType.Z)
                {
                    parameters.UtilTemplSettings = (UtilTemplateSettings)iPair.RootManager.PLSettings.GetOption(
                                            PlOptionIdx.Subpanel_ZOS_DataMovementTemplate);
                    parameters.AlwaysCollectIndexStatistics = (bool)iPair.RootManager.PLSettings.GetOption(
                                    PlOptionIdx.Subpanel_ZOS_RunstatsTemplate_update_all_indexes);
                }
                else
                {
                    parameters.UtilTemplSettings = (UtilTemplateSettings)iPair.RootManager.PLSettings.GetOption(
                                                PlOptionIdx.Subpanel_UDB_DataMovementTemplate);
                }
                
                parameters.Quotation = (QuotingTypeInd)iPair.RootManager.PLSettings.GetOption(PlOptionIdx.MainPanel_QuotingType);

                return parameters;
            }
            catch (TypeLoadException ex)
            {
                throw new TOADDB2UtilityException(ex.Message, ex);
            }
        }

        #endregion

        #region Nested classes
        /// <summary>
        /// UseSourceAndTargetState is 0, UseTargetStateOnly 1 and UseSourceStateOnly 2, and
        /// Standard shares the value 1, so a switch case for UseTargetStateOnly also catches
        /// Standard. The state classes below switch only on the first two values; with
        /// UseSourceStateOnly their State keeps its default and Old stays unset.
        /// </summary>
        [Serializable]
        public enum ServerModeInd
        {
            UseSourceAndTargetState,
            UseTargetStateOnly,
            UseSourceStateOnly = 2,
            /// <summary>Plain scripting: only the target's state counts (as in sync mode).</summary>
            Standard = UseTargetStateOnly,
        }

        /// <summary>
        /// UniversalImportLoad acts on the first three members only; Load, Export and Default (3, 4
        /// and 5) leave its Import choice in place.
        /// </summary>
        public enum eImportExport
        {
            AlwaysUseLoad,
            AlwaysUseImport,
            UseDefault,
            Load = 3,
            Export = 4,
            Default = 5,
        }

        /// <summary>
        /// Carries everything the generator reads for one utility run. The connections, utility,
        /// objects, DB flag and delimiter are fixed at construction. Template settings, file names,
        /// unload sets, partitioning, quoting, index statistics and load replace are set afterwards
        /// by the wrappers. Because the constructor builds the ObjectsContainer, creating an
        /// instance can run catalog queries.
        /// </summary>
        private class DB2UtilityParams : IDB2UtilityParams
        {
            #region IDB2UtilityParams Members

            /// <summary>
            /// Primary connection the statements are generated for: the execute-server connection
            /// in most wrappers, or the target connection in ExportTableData.
            /// </summary>
            private readonly IDbConnection m_idbConnection;
            /// <summary>
            /// Secondary connection: the root pair's target connection in CreateParameters, ConnTo
            /// in UniversalImportLoad.
            /// </summary>
            private readonly IDbConnection m_idbConnection_sec;
            private readonly UtilityInd m_indUtility;
            private readonly IObjectsContainer m_iObjects;
            private readonly bool m_bZos;
            private UtilTemplateSettings m_TemplateSettings;
            private readonly string m_sStatementDelimiter;
            /// <summary>
            /// Table-to-file name map; null until a wrapper assigns it.
            /// </summary>
            private IDictionary<string, string> m_sExportFileName;
            /// <summary>
            /// Unload data set list; null until a wrapper assigns it.
            /// </summary>
            private ArrayList m_sUnloadDS;
            private bool m_bTargetDBIsPartitioned;
            private bool m_bUseLoadReplace;
            private QuotingTypeInd m_bQuotation;
            private readonly bool m_bRecoveryGenerating;
           
            /// <summary>
            /// Starts true and is overwritten only for DB type Z in CreateParameters.
            /// </summary>
            private bool _AlwaysCollectIndexStatistics = true;
            /// <summary>
            /// An empty or null delimiter becomes ";". The ObjectsContainer is built last and runs
            /// ObjectsSort on the same pairs, direction, mode, utility and reverse setting.
            /// </summary>
            public DB2UtilityParams(UtilityInd indUtility, IDbConnection iConnection, IDbConnection iConnectionSec, DBType indDB, IEnumerable<ICNSPair> iObjects, bool bDirection, string sStatementDelimiter, ServerModeInd indMode, ReverseToBackup reverseToBackup, bool bRecoveryGenerating)
            {
                m_reverse = reverseToBackup;
                m_indUtility = indUtility;
                m_idbConnection = iConnection;
                m_idbConnection_sec = iConnectionSec;
                m_bRecoveryGenerating = bRecoveryGenerating;

                // ZOS is true only for DB type Z; every other type reports false.
                m_bZos = (DBType.Z == indDB);

                m_sStatementDelimiter = sStatementDelimiter;
                if (string.IsNullOrEmpty(m_sStatementDelimiter))
                {
                    m_sStatementDelimiter = ";";
                }

                m_iObjects = new ObjectsContainer(iObjects, bDirection, indMode, m_indUtility, reverseToBackup);
            }

            public bool RecoveryGenerating
            {
                get
                {
                    return m_bRecoveryGenerating;
                }
            }

            private readonly ReverseToBackup m_reverse;
            public ReverseToBackup Reverse
            {
                get
                {
                    return m_reverse;
                }
            }

            public IDbConnection Connection
            {
                get
                {
                    return m_idbConnection;
                }
            }
            public IDbConnection ConnectionSecond
            {
                get
                {
                    return m_idbConnection_sec;
                }
            }
            public UtilityInd Utility
            {
                get
                {
                    return m_indUtility;
                }
            }
            public IObjectsContainer Objects
            {
                get
                {
                    return m_iObjects;
                }
            }

            public bool ZOS
            {
                get
                {
                    return m_bZos;
                }
            }

            public UtilTemplateSettings UtilTemplSettings
            {
                get
                {
                    return m_TemplateSettings;
                }
                set
                {
                    m_TemplateSettings = value;
                }
            }

            /// <summary>
            /// Returns the delimiter followed by two line breaks. For example, "@" gives "@" plus
            /// two newlines, while the stored delimiter itself keeps no line break.
            /// </summary>
            public string StatementDelimiter
            {
                get
                {
                    return m_sStatementDelimiter + Environment.NewLine + Environment.NewLine;
                }
            }

            public ArrayList UnloadDSN
            {
                get
                {
                    return m_sUnloadDS;
                }
                set
                {
                    m_sUnloadDS = value;
                }
            }

            public IDictionary<string, string> ExportFileName
            {
                get
                {
                    return m_sExportFileName;
                }
                set
                {
                    m_sExportFileName = value;
                }
            }

            public bool TargetDBIsPartitioned
            {
                get
                {
                    return m_bTargetDBIsPartitioned;
                }
                set
                {
                    m_bTargetDBIsPartitioned = value;
                }
            }
            public bool AlwaysCollectIndexStatistics
            {
                get
                {
                    return _AlwaysCollectIndexStatistics;
                }
                set
                {
                    _AlwaysCollectIndexStatistics = value;
                }
            }
            public QuotingTypeInd Quotation
            {
                get
                {
                    return m_bQuotation;
                }
                set
                {
                    m_bQuotation = value;
                }
            }
            public bool UseLoadReplace
            {
                get { return m_bUseLoadReplace; }
                set { m_bUseLoadReplace = value; }
            }
            #endregion
        }

        /// <summary>
        /// Snapshot of a column's data type in the generator's enums. Subtype and UDT name are
        /// fixed after construction, while type, base type, precision and scale can be changed.
        /// Clone is a shallow MemberwiseClone, so a clone shares the same UDT name object.
        /// </summary>
        private class Datatype : IDatatype
        {
            private DB2DataTypeInd m_indType;
            private DB2DataTypeInd m_indBaseType;
            private int m_nPrecision;
            private int m_nScale;
            private readonly DB2SubtypeInd m_indSubtype;
            private readonly INameWSchema m_iUDTName;

            #region IDatatype Members

            public INameWSchema UDTName
            {
                get
                {
                    return m_iUDTName;
                }
            }

            public DB2DataTypeInd TypeInd
            {
                get
                {
                    return m_indType;
                }
                set
                {
                    m_indType = value;
                }
            }

            public DB2DataTypeInd BaseTypeInd
            {
                get
                {
                    return m_indBaseType;
                }
                set
                {
                    m_indBaseType = value;
                }
            }

            public int Precision
            {
                get
                {
                    return m_nPrecision;
                }
                set
                {
                    m_nPrecision = value;
                }
            }

            public int Scale
            {
                get
                {
                    return m_nScale;
                }
                set
                {
                    m_nScale = value;
                }
            }

            public DB2SubtypeInd Subtype
            {
                get
                {
                    return m_indSubtype;
                }
            }

            #endregion

            #region ICloneable Members

            public object Clone()
            {
                return MemberwiseClone();
            }

            #endregion

            #region Constructor

            /// <summary>
            /// A null type throws ArgumentNullException. Type and base type go through
            /// SwitchDatatype and the subtype through SwitchDatatypeSubtype, so an unmatched name
            /// throws there.
            /// </summary>
            public Datatype(CNS2Datatype oType, string sCurrentSchema)
            {
                if (null == oType)
                {
                    throw new ArgumentNullException();
                }

                m_indType = SwitchDatatype(oType.TypeInd);
                m_indBaseType = SwitchDatatype(oType.BaseTypeInd);
                m_nPrecision = oType.Precision;
                m_nScale = oType.Scale;
                m_indSubtype = SwitchDatatypeSubtype(oType.Subtype);

                // UDTName is set only for custom types. A custom type without an owner takes
                // sCurrentSchema, so owner null, current schema S and name T give schema S and
                // name T. Built-in types leave UDTName null.
                if (oType.Custom != null)
                {
                    m_iUDTName = new NameWSchema(oType.Custom.Owner ?? sCurrentSchema, oType.Custom.Name);
                }
            }

            #endregion
        }

        /// <summary>
        /// Base for the parameter classes. The name field is internal so that constructors in this
        /// file, such as TablespaceParms, can overwrite it after the base constructor ran.
        /// </summary>
        private abstract class NamedObject : INamedObject
        {
            #region INamedObject Members

            internal string m_sName;
            public string Name
            {
                get
                {
                    return m_sName;
                }
                set
                {
                    m_sName = value;
                }
            }

            #endregion

            #region Constructor

            protected NamedObject(string sName)
            {
                m_sName = sName;
            }

            #endregion
        }

        /// <summary>
        /// Schema-qualified name; both parts are fixed at construction, and Clone copies them
        /// shallowly.
        /// </summary>
        private class NameWSchema : NamedObject, INameWSchema
        {
            #region INameWSchema Members

            private readonly string m_sSchema;
            public string Schema
            {
                get
                {
                    return m_sSchema;
                }
            }

            #endregion

            #region ICloneable Members

            public object Clone()
            {
                return MemberwiseClone();
            }

            #endregion

            #region Constructor

            public NameWSchema(string sSchema, string sName)
                : base(sName)
            {
                m_sSchema = sSchema;
            }

            #endregion
        }

        /// <summary>
        /// Turns the pair list into tablespace states that own table states, which in turn own
        /// column and index states. It also keeps a flat list of all collected table states and a
        /// list of indexes whose tablespace had no tables. A table usually sits under its
        /// tablespace and in the flat list as the same object. After collecting, the constructor
        /// runs ObjectsSort to set each tablespace's processing and load-replace flags.
        /// </summary>
        private class ObjectsContainer : IObjectsContainer
        {
            #region IObjectsContainer Members

            private readonly IList<ITableState> m_ilistTableStates;

            private readonly IList<ITablespaceState> m_ilistTablespaceStates;

            private readonly IList<IIndexState> m_ilistIndexes;
            #region IDB2UtilityParams Members

            /// <summary>
            /// For each collected tablespace, builds a catalog query counting the tables in that
            /// tablespace and reads the count from the execute server. It compares the count with
            /// the number of tables in the script and in the state, then decides through ToBeP
            /// whether the tablespace or its tables are processed and whether load replace is used.
            /// Names and databases are embedded as literals with single quotes doubled, so O'X
            /// becomes O''X.
            /// </summary>
            private void ObjectsSort(ICNSPair __iPair, ReverseToBackup reverseToBackup, UtilityInd UtilMode)
            {
                var __pair = __iPair;
                string oldscript = string.Empty;

                foreach (var iTS in GetSpaceList())
                {
                    // Stays -1 until a row is read.
                    int count = -1;
                    string TrueTBname = string.Empty;
                    string querystring = string.Empty;


                    if (reverseToBackup == ReverseToBackup.Backup)
                    {
                        // In Backup mode, type X counts by tablespace in syscat.tables. Other
                        // types filter sysibm.systables by database and tablespace name; Mixed
                        // takes the database from Old, the rest from New, and UnQuoteDouble strips
                        // double quotes.
                        if (__iPair.RootManager.DBType == DBType.X)
                            querystring = "select count(*) from syscat.tables where TBSPACE = '";
                        else
                            if (__pair.RootManager.ManageMode == ManageModeInd.Mixed)
                            querystring = "select count(*) from sysibm.systables where dbname = '" + CNSTextHelper.UnQuoteDouble(iTS.Old.Database.Replace("'", "''"), false) + "' and tsname = '";
                        else
                            querystring = "select count(*) from sysibm.systables where dbname = '" + CNSTextHelper.UnQuoteDouble(iTS.New.Database.Replace("'", "''"), false) + "' and tsname = '";

                        // Mixed and Both use the New tablespace name for Reorg and Load and the
                        // Old name for other utilities. Other modes prefer TrueTB, then the second
                        // node's name, then the first node's. TYPE 'T' limits the count to tables,
                        // and WITH UR reads uncommitted data, so the query does not wait on locks.
                        if (__pair.RootManager.ManageMode == ManageModeInd.Mixed ||
                            __pair.RootManager.ManageMode == ManageModeInd.Both)
                        {
                            if (reverseToBackup == ReverseToBackup.Backup && (UtilMode == UtilityInd.Reorg || UtilMode == UtilityInd.Load))
                                TrueTBname = ((TablespaceState)iTS).New.Name.Replace("'", "''");
                            else
                                TrueTBname = ((TablespaceState)iTS).Old.Name.Replace("'", "''");

                            querystring += TrueTBname + "'  AND TYPE = 'T' FOR READ ONLY WITH UR;";
                        }
                        else if (!string.IsNullOrEmpty(((TablespaceState)iTS).TrueTB))
                        {
                            TrueTBname = ((TablespaceState)iTS).TrueTB.Replace("'", "''");
                            querystring += TrueTBname + "'  AND TYPE = 'T' FOR READ ONLY WITH UR;";
                        }
                        else if (!string.IsNullOrEmpty(((TablespaceState)iTS).TspName_S))
                            querystring += ((TablespaceState)iTS).TspName_S.Replace("'", "''") + "'  AND TYPE = 'T' FOR READ ONLY WITH UR;";
                        else querystring += ((TablespaceState)iTS).TspName_F.Replace("'", "''") + "'  AND TYPE = 'T' FOR READ ONLY WITH UR;";

                    }
                    else
                    {
                        // Outside Backup mode the database comes from New for Both with Load.
                        // Otherwise it comes from Old, falling back to New when Old's database is
                        // null.
                        if (__iPair.RootManager.DBType == DBType.X)
                            querystring = "select count(*) from syscat.tables where TBSPACE = '";
                        else if (__pair.RootManager.ManageMode == ManageModeInd.Both && UtilMode == UtilityInd.Load)
                            querystring = "select count(*) from sysibm.systables where dbname = '" + CNSTextHelper.UnQuoteDouble(iTS.New.Database.Replace("'", "''"), false) + "' and tsname = '";
                        else
                            querystring = "select count(*) from sysibm.systables where dbname = '" + CNSTextHelper.UnQuoteDouble((iTS.Old.Database ?? iTS.New.Database).Replace("'", "''"), false) + "' and tsname = '";

                        // Mixed, Both and Update with Reorg use the Old tablespace name. Both and
                        // Update name New only for Load and Copy. Mixed with Load in NoSqlCreated
                        // uses Old. Mixed with other utilities and the remaining modes use the
                        // first node's name, else the second's.
                        if ((__pair.RootManager.ManageMode == ManageModeInd.Mixed ||
                            __pair.RootManager.ManageMode == ManageModeInd.Both ||
                            __pair.RootManager.ManageMode == ManageModeInd.Update) && UtilMode == UtilityInd.Reorg)
                        {
                            if (UtilMode == UtilityInd.Reorg)
                            {
                                if (reverseToBackup == ReverseToBackup.Backup)
                                    querystring += iTS.New.Name.Replace("'", "''") + "'  AND TYPE = 'T' FOR READ ONLY WITH UR;";
                                else
                                    querystring += iTS.Old.Name.Replace("'", "''") + "'  AND TYPE = 'T' FOR READ ONLY WITH UR;";
                            }
                        }
                        else if (__pair.RootManager.ManageMode == ManageModeInd.Both ||
                                    __pair.RootManager.ManageMode == ManageModeInd.Update)
                        {
                            if (UtilMode == UtilityInd.Load || UtilMode == UtilityInd.Copy)
                                querystring += iTS.New.Name.Replace("'", "''") + "'  AND TYPE = 'T' FOR READ ONLY WITH UR;";
                        }
                        else if (__pair.RootManager.ManageMode == ManageModeInd.Mixed && UtilMode == UtilityInd.Load && reverseToBackup == ReverseToBackup.NoSqlCreated)
                            querystring += iTS.Old.Name.Replace("'", "''") + "'  AND TYPE = 'T' FOR READ ONLY WITH UR;";
                        else if (!string.IsNullOrEmpty(((TablespaceState)iTS).TspName_F))
                            querystring += ((TablespaceState)iTS).TspName_F.Replace("'", "''") + "'  AND TYPE = 'T' FOR READ ONLY WITH UR;";
                        else if (!string.IsNullOrEmpty(((TablespaceState)iTS).TspName_S))
                            querystring += ((TablespaceState)iTS).TspName_S.Replace("'", "''") + "'  AND TYPE = 'T' FOR READ ONLY WITH UR;";
                    }

                    // In Update mode a tablespace already marked processed skips the catalog
                    // query. It gets load replace, and ToBeP(true) keeps it processed while
                    // leaving its tables unprocessed.
                    if (__pair.RootManager.ManageMode == ManageModeInd.Update && iTS.ToBeProcessed)
                    {
                        iTS.UseLoadReplace = true;
                        ToBeP(iTS, iTS.ToBeProcessed);
                    }
                    else
                    {
                        // Without an execute connection the whole foreach stops here, so this and
                        // every later tablespace keep the flags set during construction.
                        if ((__iPair.RootManager.ServerForExecute.Connection.Connection)==null)
                        { break; }
                       
                        // Runs the count on the execute server; a count(*) query returns one row,
                        // so the while body runs once per tablespace.
                        var QueryForDatabase = (((__iPair.RootManager.ServerForExecute.Connection.Connection == null) ?
                                __iPair.RootManager.ServerFirst.Connection : __iPair.RootManager.ServerForExecute.Connection))
                                .ExecuteReader(ref querystring);

                        while (QueryForDatabase.Read())
                        {
                            // The unboxing cast requires the provider to return the count as
                            // Int32.
                            count = (Int32)QueryForDatabase[0];

                            // First check: the catalog holds exactly as many tables as the script
                            // counted for this tablespace, and that total is not zero. Non-Backup
                            // with a utility other than Load, or Backup with Load, makes ToBeP
                            // mark the tablespace processed. Evaluation then continues into the
                            // count checks below, which can change the flags again.
                            if (count == ((TablespaceState)iTS).InScriptTotalTables && ((TablespaceState)iTS).InScriptTotalTables != 0)
                            {
                                if (((reverseToBackup != ReverseToBackup.Backup) && (UtilMode != UtilityInd.Load)) ||
                                     ((reverseToBackup == ReverseToBackup.Backup) && (UtilMode == UtilityInd.Load)))
                                {
                                    ToBeP(iTS, true);
                                    if (reverseToBackup == ReverseToBackup.NoSqlCreated && UtilMode == UtilityInd.Load)
                                    {
                                        if (__iPair.RootManager.ManageMode == ManageModeInd.Both
                                            && __iPair.RootManager.PLSettings.GetBoolean(PlOptionIdx.Subpanel_UDB_LoadRestoreSqlGenerator_UseLoadWithClauseFalse)
                                            && !__iPair.RootManager.PLSettings.GetBoolean(PlOptionIdx.Subpanel_UDB_DataReplaceRows))

                                        {
                                            iTS.UseLoadReplace = false;
                                            continue;
                                        }
                                        else
                                        {
                                            iTS.UseLoadReplace = true;
                                            continue;
                                        }
                                    }
                                }
                            }

                            // Second case: the tablespace has tables in the catalog. Here the
                            // state holds as many tables as the catalog; outside Update mode, load
                            // replace follows replace-rows in Backup mode. For example,
                            // non-Update, type X, two state tables and a catalog count of 2 ends
                            // with ToBeP(false): tablespace unprocessed, both tables processed.
                            if (count > 0)
                            {
                                if (iTS.Tables.Count == count)
                                {
                                    if (__iPair.RootManager.ManageMode != ManageModeInd.Update)
                                    {
                                        if (((__iPair.RootManager.PLSettings.GetBoolean(PlOptionIdx.Subpanel_UDB_DataReplaceRows)) && (reverseToBackup == ReverseToBackup.Backup)))
                                        {
                                            iTS.UseLoadReplace = true;
                                        }
                                        else
                                        { iTS.UseLoadReplace = false; }

                                        // DB type Z with Reorg or Load processes the tablespace
                                        // itself instead. The continue moves to the next reader
                                        // row, and since count(*) gives one row, that ends the row
                                        // loop; only the replace-rows override below still runs.
                                        if (__iPair.RootManager.DBType == DBType.Z && (UtilMode == UtilityInd.Reorg || UtilMode == UtilityInd.Load))
                                        {
                                            ToBeP(iTS, true);
                                            continue;
                                        }

                                        ToBeP(iTS, false);
                                        continue;
                                    }
                                    else
                                    {
                                        // In Update mode only renamed tablespaces, whose Old and
                                        // New names differ, are adjusted. When New carries the
                                        // mapped TrueTB name, replace copies the processed flag
                                        // and the tablespace becomes processed. A renamed
                                        // tablespace with a single catalog table gets replace and
                                        // processing. Otherwise replace copies the processed flag.
                                        if (((TablespaceState)iTS).New != null && ((TablespaceState)iTS).Old != null)
                                        {
                                            if (((TablespaceState)iTS).New.Name != ((TablespaceState)iTS).Old.Name)
                                            {
                                                if (((TablespaceState)iTS).New.Name == ((TablespaceState)iTS).TrueTB)
                                                {

                                                    if (iTS.Tables.Count != count)
                                                    {
                                                        iTS.UseLoadReplace = false;
                                                    }
                                                    else
                                                    {
                                                        iTS.UseLoadReplace = iTS.ToBeProcessed;
                                                        ToBeP(iTS, true);
                                                    }
                                                }
                                                else  if (count == 1)
                                                {
                                                    iTS.UseLoadReplace = true;
                                                    ToBeP(iTS, true);
                                                }
                                                else
                                                {
                                                    iTS.UseLoadReplace = iTS.ToBeProcessed;
                                                }
                                            }
                                            else if (iTS.Tables.Count != count)
                                            {
                                                iTS.UseLoadReplace = iTS.ToBeProcessed;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Catalog and state counts differ outside Update mode: replace
                                    // again follows replace-rows in Backup mode, and ToBeP(false)
                                    // leaves the tablespace unprocessed and its tables processed.
                                    if (__iPair.RootManager.ManageMode != ManageModeInd.Update)
                                    {
                                        if ((!(__iPair.RootManager.PLSettings.GetBoolean(PlOptionIdx.Subpanel_UDB_DataReplaceRows) && reverseToBackup == ReverseToBackup.Backup)))
                                        {
                                            iTS.UseLoadReplace = false;
                                        }
                                        else
                                        {
                                            iTS.UseLoadReplace = true;
                                        }

                                        ToBeP(iTS, false);
                                    }
                                    else
                                    {
                                        // Update mode with differing counts uses the same rename
                                        // checks. A renamed tablespace whose New name is TrueTB
                                        // has replace cleared. With exactly one catalog table,
                                        // replace is set and the tablespace processed. Otherwise
                                        // replace copies the processed flag.
                                        if (((TablespaceState)iTS).New != null && ((TablespaceState)iTS).Old != null)
                                        {
                                            if (((TablespaceState)iTS).New.Name != ((TablespaceState)iTS).Old.Name)
                                            {
                                                if (((TablespaceState)iTS).New.Name == ((TablespaceState)iTS).TrueTB)
                                                {
                                                    if (iTS.Tables.Count != count)
                                                    {
                                                        iTS.UseLoadReplace = false;
                                                    }
                                                    else
                                                    {
                                                        iTS.UseLoadReplace = iTS.ToBeProcessed;
                                                    }
                                                }
                                                else if (count == 1)
                                                {
                                                    iTS.UseLoadReplace = true;
                                                    ToBeP(iTS, true);
                                                }
                                                else
                                                {
                                                    iTS.UseLoadReplace = iTS.ToBeProcessed;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Third case: the catalog count is 0. Outside Update mode, replace
                                // is on for Backup with replace-rows or for Both in NoSqlCreated
                                // mode. In every branch here the tablespace ends processed and its
                                // tables unprocessed.
                                if (__iPair.RootManager.ManageMode != ManageModeInd.Update)
                                {
                                    if ((__iPair.RootManager.PLSettings.GetBoolean(PlOptionIdx.Subpanel_UDB_DataReplaceRows) && reverseToBackup == ReverseToBackup.Backup) || (__iPair.RootManager.ManageMode == ManageModeInd.Both && reverseToBackup == ReverseToBackup.NoSqlCreated))
                                    {
                                        iTS.UseLoadReplace = true;
                                    }
                                    else
                                    { iTS.UseLoadReplace = false; }

                                    if (__iPair.RootManager.DBType == DBType.Z && (UtilMode == UtilityInd.Reorg || UtilMode == UtilityInd.Load))
                                    {
                                        ToBeP(iTS, true);
                                        continue;
                                    }

                                    ToBeP(iTS, true);
                                }
                                else
                                {
                                    // For a renamed tablespace in Update mode, a count of 0 always
                                    // gives load replace, since each branch reachable with count 0
                                    // sets it true. Processing flags are left as they were.
                                    if (((TablespaceState)iTS).New != null && ((TablespaceState)iTS).Old != null)
                                    {
                                        if (((TablespaceState)iTS).New.Name != ((TablespaceState)iTS).Old.Name)
                                        {
                                            if (((TablespaceState)iTS).New.Name == ((TablespaceState)iTS).TrueTB)
                                            {
                                                if (iTS.Tables.Count != count && count != 0)
                                                {
                                                    iTS.UseLoadReplace = false;
                                                }
                                                else if (count == 0)
                                                {
                                                    iTS.UseLoadReplace = true;
                                                }
                                                else
                                                {
                                                    iTS.UseLoadReplace = iTS.ToBeProcessed;
                                                }
                                            }
                                            else if (count == 1)
                                            {
                                                iTS.UseLoadReplace = true;
                                            }
                                            else if (count == 0)
                                            {
                                                iTS.UseLoadReplace = true;
                                            }
                                            else
                                            {
                                                iTS.UseLoadReplace = iTS.ToBeProcessed;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Final override: with replace-rows on in Backup mode, every queried
                        // tablespace uses load replace, whatever the branches above decided.
                        if (__iPair.RootManager.PLSettings.GetBoolean(PlOptionIdx.Subpanel_UDB_DataReplaceRows) &&
                            reverseToBackup == ReverseToBackup.Backup)
                        {
                            iTS.UseLoadReplace = true;
                        }
                    }
                }


                //Deleting rows
                foreach (var iTS in GetSpaceList())
                {
                    // Second pass collects DELETE text into oldscript for tables flagged Exist.
                    // When the execute server's name equals the "[No connection]" marker, only
                    // tablespaces without load replace contribute; otherwise every tablespace
                    // does.
                    if (((DorleRia.General.SysInterfaces.INamedObject)__pair.RootManager.ServerForExecute).Name == "[No connection]")
                    {
                        if (!iTS.UseLoadReplace)
                        {
                            foreach (TableState _lalala in iTS.Tables)
                            {
                                if (_lalala.Exist)
                                {
                                    oldscript += "\r\n" + string.Format("DELETE FROM \"{0}\".\"{1}\"{2}", _lalala.tSchema, _lalala.tFirstNode, ";");
                                }
                            }
                        }

                        continue; //no connection with db
                    }

                    foreach (TableState _lalala in iTS.Tables)
                    {
                        if (_lalala.Exist)
                        {
                            oldscript += "\r\n" + string.Format("DELETE FROM \"{0}\".\"{1}\"{2}", _lalala.tSchema, _lalala.tFirstNode, ";");
                        }
                    }
                }

            }

            /// <summary>
            /// Sets the tablespace's processed flag to __t and leaves every table of it at the
            /// opposite value. If the flag differs, TablespaceState.Reverse flips it and resets all
            /// tables; if it already matches, only tables still equal to it are reset. For example,
            /// tablespace true, __t true and tables [true, false] end as tables [false, false].
            /// Because TableState.Reverse negates the tablespace flag instead of toggling, repeated
            /// calls give the same result.
            /// </summary>
            private void ToBeP(ITablespaceState __iTS, bool __t)
            {
                if (__iTS.ToBeProcessed != __t)
                {
                    ((TablespaceState)__iTS).Reverse();
                }
                else
                {
                    for (int _i = 0; _i < __iTS.Tables.Count; _i++)
                    {
                        if (__iTS.Tables[_i].ToBeProcessed == __iTS.ToBeProcessed)
                        {
                            ((TableState)__iTS.Tables[_i]).Reverse();
                        }
                    }
                }
            }
            /// <summary>
            /// Walks the pairs once, in order. Tablespace pairs become processed tablespace states.
            /// Table and index pairs are placed under an already collected tablespace state when
            /// one matches, or added together with a new one. The first pair seen is kept for
            /// ObjectsSort; with an empty sequence no state is created, and ObjectsSort has nothing
            /// to loop over.
            /// </summary>
            public ObjectsContainer(IEnumerable<ICNSPair> Objects, bool bDirection, ServerModeInd indMode, UtilityInd UtilMode, ReverseToBackup reverseToBackup)
            {
                if (null == m_ilistTableStates)
                {
                    m_ilistTableStates = new List<ITableState>();
                }

                if (null == m_ilistTablespaceStates)
                {
                    m_ilistTablespaceStates = new List<ITablespaceState>();
                }

                if (null == m_ilistIndexes)
                {
                    m_ilistIndexes = new List<IIndexState>();
                }

                ICNSPair __pair_first = null;
                foreach (ICNSPair oObj in Objects)
                {
                    if (null == __pair_first)
                    {
                        __pair_first = oObj;
                    }

                    switch (oObj.ItemType)
                    {
                        case SQLObject.Tablespace:
                            // A tablespace pair is added as a new processed state with no owner
                            // pair, without comparing it against states already in the list.
                            m_ilistTablespaceStates.Add(new TablespaceState(oObj, null, bDirection, true, indMode));
                            break;
                        case SQLObject.Table:
                            // GetTablespaceStateForTable may return a state already in the list,
                            // matched by IsParentFor, or a new one.
                            ITablespaceState oTablespace = GetTablespaceStateForTable(oObj, bDirection, indMode, UtilMode);

                            // The Point serves as two counters: Y is the running index and X the
                            // index of the last state that IsEqual matches, or -1 if none. IsEqual
                            // also copies InScriptTotalTables from the looked-up state onto the
                            // matched one.
                            Point position = new Point(-1, -1);
                            foreach (TablespaceState _ts in m_ilistTablespaceStates)
                            {

                                position.Y++;
                                if (_ts.IsEqual((oTablespace)))
                                {
                                    position.X = position.Y;

                                }
                            }
                            if (position.X > -1)
                            {
                                ITableState oTable = null;
                                // A table placed under an existing tablespace starts with the
                                // opposite processed flag, so a processed tablespace has
                                // unprocessed tables.
                                oTable = new TableState(oObj, bDirection, m_ilistTablespaceStates[position.X], !m_ilistTablespaceStates[position.X].ToBeProcessed, indMode, reverseToBackup);

                                // A table already present with the same New name and schema is not
                                // added again; the break then leaves the switch case.
                                bool eqT = false;
                                if (m_ilistTablespaceStates[position.X].Tables.Count > 0)
                                {
                                    foreach (TableState _t in m_ilistTablespaceStates[position.X].Tables)
                                    {
                                        if ((_t.New.Name == oTable.New.Name) && ((_t.New.SchemaName == oTable.New.SchemaName)))
                                        { eqT = true; break; }
                                    }
                                    if (eqT)
                                        break;
                                }


                                if (!eqT)
                                {
                                    m_ilistTableStates.Add(oTable);
                                    m_ilistTablespaceStates[position.X].Tables.Add(oTable);
                                    //there is no TRUE return, since several tables may reference to same tablespace
                                }

                            }
                            else
                            {
                                ITableState oTable = null;
                                // For a tablespace not yet collected, the table's flag is the
                                // inverse of the tablespace's. A LOB tablespace shares its flag
                                // with the table instead, and since a LOB tablespace on DB type Z
                                // is forced unprocessed, its table is unprocessed too.
                                if (!oTablespace.LOB)
                                {
                                    oTable = new TableState(oObj, bDirection, oTablespace, !oTablespace.ToBeProcessed, indMode, reverseToBackup);
                                }
                                else
                                {
                                    oTable = new TableState(oObj, bDirection, oTablespace, oTablespace.ToBeProcessed, indMode, reverseToBackup);
                                }

                                // For Backup in Both mode with DB type Z and a source node, the
                                // table's Old parameters take the source table's object id.
                                if (reverseToBackup == ReverseToBackup.Backup && oObj.RootManager.ManageMode == ManageModeInd.Both && null != oObj.GetSource(bDirection)
                                     && oObj.RootManager.DBType == DBType.Z)
                                {
                                    var zos_ = (CNS2Table_ZOS)oObj.GetSource(bDirection);
                                    ((TableState)oTable).MakeOBID(zos_.ObjId);
                                }
                                // CheckData on DB type Z processes the tablespace and not the
                                // table. Reverse flips an unprocessed tablespace and resets its
                                // tables, and a still-processed table is reset to the negation of
                                // its tablespace's flag, which is false.
                                if (UtilMode == UtilityInd.CheckData && oObj.RootManager.DBType == DBType.Z)
                                {
                                    if (!oTablespace.ToBeProcessed)
                                    {
                                        ((TablespaceState)oTablespace).Reverse();
                                    }

                                    if (oTable.ToBeProcessed)
                                    {
                                        ((TableState)oTable).Reverse();
                                    }
                                }

                                // The new tablespace state is added at the end of the list,
                                // together with its first table.
                                oTablespace.Tables.Add(oTable);
                                m_ilistTableStates.Add(oTable);
                                m_ilistTablespaceStates.Add(oTablespace);
                            }

                            break;
                        case SQLObject.Index:

                            // The index's target node is taken for the direction; without one, the
                            // index is skipped.
                            CNS2Index oIndex = (CNS2Index)oObj.GetTarget(bDirection);

                            // An index without a target node is skipped.
                            if (null == oIndex)
                            {
                                break;
                            }

                            // The pair of the table owning the index is found by the index's table
                            // id, and its tablespace state is chosen the same way as for table
                            // pairs.
                            ICNSPair oTablePair = ((CNSPair)oObj).FindPair(oIndex.GetTableId());
                            ITablespaceState ITbSpace = GetTablespaceStateForTable(oTablePair, bDirection, indMode, UtilMode);
                            Point position_ = new Point(-1, -1);
                            foreach (TablespaceState _ts in m_ilistTablespaceStates)
                            {
                                position_.Y++;
                                if (_ts.IsEqual((ITbSpace)))
                                {
                                    position_.X = position_.Y;
                                }
                            }

                            if (position_.X > -1)
                            {
                                // A TableState is built from the index pair itself. It is used for
                                // name matching and as the parent handed to IndexState.
                                ITableState tTable = new TableState(oObj, bDirection, m_ilistTablespaceStates[position_.X], !m_ilistTablespaceStates[position_.X].ToBeProcessed, indMode, reverseToBackup);
                                if (m_ilistTablespaceStates[position_.X].Tables.Count > 0)
                                {
                                    foreach (ITableState _t in m_ilistTablespaceStates[position_.X].Tables)
                                    {
                                        // Tables are matched by New name only, not schema; if no
                                        // table matches, the index is not recorded anywhere.
                                        if (_t.New.Name == tTable.New.Name)
                                        {
                                            // The index is attached to the first table whose name
                                            // matched.
                                            _t.Indexes.Add(new IndexState(oObj, tTable, bDirection, true, indMode));
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    // When the tablespace has no tables yet, the table built from
                                    // the index pair is added, and the index goes onto the first
                                    // table state in the container's list.
                                    m_ilistTableStates.Add(tTable);
                                    m_ilistTablespaceStates[position_.X].Tables.Add(tTable);
                                    m_ilistTableStates[0].Indexes.Add(new IndexState(oObj, tTable, bDirection, true, indMode));
                                }

                            }
                            else
                            {
                                // For a tablespace not yet collected that already has tables, the
                                // state is added and a table state is found or built by
                                // GetTableStateForIndex; the IndexOf lookup returns ITbSpace
                                // itself, just added. A state built from a null pair has a null
                                // Tables list, hence the null test.
                                if (ITbSpace.Tables != null && ITbSpace.Tables.Count > 0)
                                {
                                    m_ilistTablespaceStates.Add(ITbSpace);
                                    {
                                        ITableState tTable1 = GetTableStateForIndex(oObj, m_ilistTablespaceStates[m_ilistTablespaceStates.IndexOf(ITbSpace)], bDirection, indMode, reverseToBackup);
                                        tTable1.Indexes.Add(new IndexState(oObj, tTable1, bDirection, true, indMode));
                                        ITbSpace.Tables.Add(tTable1);
                                        m_ilistTableStates.Add(tTable1);
                                    }
                                }
                                else
                                {
                                    // Otherwise the index goes into the standalone index list with
                                    // its table state, and its tablespace state is not added.
                                    m_ilistIndexes.Add(new IndexState(oObj, GetTableStateForIndex(oObj, ITbSpace, bDirection, indMode, reverseToBackup), bDirection, true, indMode));
                                }
                            }
                            break;
                    }
                }
                // Runs after every pair is collected, because ObjectsSort compares catalog counts
                // with the full table lists of each tablespace.
                ObjectsSort(__pair_first, reverseToBackup, UtilMode);
            }

            /// <summary>
            /// Returns the collected table state that IsParentFor matches. Otherwise it builds a
            /// new processed state that is not added to any list here. That state comes from the
            /// owning table's pair when found, or from the index pair when only the index node
            /// exists, with the schema corrected to the table owner when they differ. Failing both,
            /// it comes from a null pair, giving no Old or New.
            /// </summary>
            private TableState GetTableStateForIndex(ICNSPair iPairIndex, ITablespaceState iTablespaceState, bool bDirection, ServerModeInd indMode, ReverseToBackup reverseToBackup)
            {
                TableState oTable;

                foreach (TableState _t in m_ilistTableStates)
                {
                    if (_t.IsParentFor(iPairIndex, bDirection))
                    {
                        return _t;
                    }
                }

                ICNSPair tablePair = null;
                CNS2Index index = null;

                if (iPairIndex.GetTarget(bDirection) != null)
                {
                    index = (CNS2Index)iPairIndex.GetTarget(bDirection);
                    tablePair = ((CNSPair)iPairIndex).FindPair(index.GetTableId());
                }

                if ((index != null) && (tablePair != null))
                {
                    oTable = new TableState(tablePair, bDirection, iTablespaceState, true, indMode, reverseToBackup);
                }
                else if (index != null)
                {
                    oTable = new TableState(iPairIndex, bDirection, iTablespaceState, true, indMode, reverseToBackup);
                    if (oTable.tSchema != index.Table.Owner)
                        oTable.MakeSchemaRight(index);
                }
                else
                {
                    oTable = new TableState(null, bDirection, iTablespaceState, true, indMode, reverseToBackup);
                }

                return oTable;
            }

            /// <summary>
            /// Finds or builds the tablespace state that a table pair belongs to. An existing state
            /// is reused when IsParentFor matches. Otherwise the tablespace pair is looked up
            /// through the table's tablespace ids, mapped in Mixed or Both mode for Reorg and Load,
            /// and the number of target tables using it is recorded for ObjectsSort.
            /// </summary>
            private ITablespaceState GetTablespaceStateForTable(ICNSPair iPairTable, bool bDirection, ServerModeInd indMode, UtilityInd utilityInd)
            {
                ITablespaceState oTbspace;

                // A null pair gives an empty state with no Old, New or Tables.
                if (null == iPairTable)
                {
                    oTbspace = new TablespaceState(null, null, bDirection, false, indMode);
                    return oTbspace;
                }

                // oTablespace holds the pair's first node, or the second when there is no first,
                // and oTable the second node, or the direction's source; both are table nodes and
                // are cast to CNS2Table below.
                ICNSNode oTablespace = (iPairTable.NodeFirst != null ? iPairTable.NodeFirst : iPairTable.NodeSecond);
                ICNSNode oTable = null;

                //Save table, for which tablespaces will generated
                oTable = iPairTable.NodeSecond;
                if (oTable == null)
                    oTable = iPairTable.GetSource(bDirection);

                foreach (TablespaceState _ts in m_ilistTablespaceStates)
                {
                    if (_ts.IsParentFor(iPairTable, bDirection))
                    {
                        return _ts;
                    }
                }
                if ((iPairTable.NodeFirst != null) || (iPairTable.NodeSecond != null))
                {
                    CNS2Table t1 = (CNS2Table)oTablespace;
                    CNS2Table t2 = (CNS2Table)oTable;

                    ICNSPair Pair1 = null;
                    ICNSPair Pair2 = null;


                    // t1m starts from the tablespace id of t2 and t2m from that of t1. In Mixed or
                    // Both with Reorg or Load, both ids are passed through the mapper's
                    // GetMappedOrEqual.
                    NodeId t1m = ((t2 == null) ? null : t2.TablespaceId);
                    NodeId t2m = t1.TablespaceId;

                    if (iPairTable.RootManager.ManageMode == ManageModeInd.Mixed ||
                       iPairTable.RootManager.ManageMode == ManageModeInd.Both)
                        if (utilityInd == UtilityInd.Reorg || utilityInd == UtilityInd.Load)
                        {
                            t1m = iPairTable.RootManager.Mapper.GetMappedOrEqual(t1m, null);
                            t2m = iPairTable.RootManager.Mapper.GetMappedOrEqual(t2m, null);
                        }

                    // ccheck1 counts the Table nodes in ReferencedBy of Pair1's target node for
                    // the direction. A tablespace referenced by two tables and one index gives 2,
                    // which becomes the script table total compared with the catalog count.
                    if (t1.TablespaceId != null)
                        Pair1 = ((CNSPair)iPairTable).FindPair(t1m);
                    int ccheck1 = 0;
                    if (Pair1 != null)
                    {
                        if (Pair1.GetTarget(bDirection) != null)
                        {
                            foreach (ICNSNode _pair in ((CNSNode)Pair1.GetTarget(bDirection)).ReferencedBy)
                            {
                                if (_pair.ItemType == SQLObject.Table)
                                    ccheck1++;
                            }
                        }
                    }

                    if (t2 != null && t2.TablespaceId != null)
                        Pair2 = ((CNSPair)iPairTable).FindPair(t2m);
                    int ccheck2 = 0;
                    if (Pair2 != null)
                    {
                        if (Pair2.GetTarget(bDirection) != null)
                        {
                            foreach (ICNSNode _pair in ((CNSNode)Pair2.GetTarget(bDirection)).ReferencedBy)
                            {
                                if (_pair.ItemType == SQLObject.Table)
                                    ccheck2++;
                            }
                        }

                    }

                    // For DB type Z, a pair whose NewTSNameUsedInScriptCreate is non-empty drops
                    // Pair1, so the state is built from the table pair below. The cast requires a
                    // CNS2PairTable_ZOS.
                    if (iPairTable.RootManager.DBType == DBType.Z && ((CNS2PairTable_ZOS)iPairTable).NewTSNameUsedInScriptCreate != String.Empty)
                        Pair1 = null;

                    if (null != Pair1)
                    {
                        // With a tablespace pair found, the state is built from it with the table
                        // pair as owner, starts processed, and takes ccheck1 as its script table
                        // total. In None mode, Old is replaced from Pair2's source. In Both with
                        // Reorg or Load, MakeFakeOld(t2) renames New, which has an effect only for
                        // DB type Z.
                        oTbspace = new TablespaceState(Pair1, iPairTable, bDirection, true, indMode);
                        ((TablespaceState)oTbspace).InScriptTotalTables = ccheck1;

                        if ((iPairTable.RootManager.ManageMode == ManageModeInd.None)
                             && (Pair2) != null)
                        {
                            ((TablespaceState)oTbspace).MakeFakeOld(Pair2, bDirection);
                        }

                        if ((iPairTable.RootManager.ManageMode == ManageModeInd.Both)
                            && (utilityInd == UtilityInd.Reorg || utilityInd == UtilityInd.Load)
                            && (null != t2))
                        {
                            ((TablespaceState)oTbspace).MakeFakeOld(t2, bDirection);
                        }
                    }
                    else
                    {
                        // Without a tablespace pair, the state is built from the table pair itself
                        // and starts unprocessed. In None or Both mode with Reorg or Load,
                        // MakeFakeOld gives New the tablespace name and real database of t2, or of
                        // t1, for DB type Z, and the script total becomes ccheck2.
                        oTbspace = new TablespaceState(iPairTable, iPairTable, bDirection, false, indMode);

                        if (((iPairTable.RootManager.ManageMode == ManageModeInd.None)
                             && (utilityInd == UtilityInd.Reorg || utilityInd == UtilityInd.Load))
                             || ((iPairTable.RootManager.ManageMode == ManageModeInd.Both)
                                 && (utilityInd == UtilityInd.Load || utilityInd == UtilityInd.Reorg)))
                        {
                            ((TablespaceState)oTbspace).MakeFakeOld((t2 != null ? t2 : t1), bDirection);
                            ((TablespaceState)oTbspace).InScriptTotalTables =ccheck2;
                        }

                    }
                }

                else
                {
                    // A pair with neither node gets an empty state.
                    oTbspace = new TablespaceState(null, null, bDirection, false, indMode);
                }

                return oTbspace;
            }


            /// <summary>
            /// Sum of all three lists, so a table filed under a tablespace counts once in the table
            /// list and its tablespace once in the space list.
            /// </summary>
            public int Count
            {
                get
                {
                    return GetTableList().Count + GetSpaceList().Count + GetIndexList().Count;
                }
            }

            /// <summary>
            /// Only ObjectTypeInd.Table yields a real list; every other type gets the shared empty
            /// NullList.
            /// </summary>
            public IList GetList(ObjectTypeInd indType)
            {
                switch (indType)
                {
                    case ObjectTypeInd.Table:
                        return GetTableList() as IList; // downcast to IList <a la covariance>.
                    default:
                        return NullList<object>.Instance;
                }
            }

            public IList<ITableState> GetTableList()
            {
                return m_ilistTableStates ?? NullList<ITableState>.Instance;
            }

            public IList<IIndexState> GetIndexList()
            {
                return m_ilistIndexes ?? NullList<IIndexState>.Instance;
            }

            public IList<ITablespaceState> GetSpaceList()
            {
                return m_ilistTablespaceStates ?? NullList<ITablespaceState>.Instance;
            }

            #endregion
            #endregion
        }

        /// <summary>
        /// Names one tablespace and its database for one side of a state. TablespaceDB and Database
        /// return the same field, and RealTablespaceDB is set only from a DB type Z table node.
        /// TablespaceType and CCSIDs are filled only for DB type Z nodes; other types keep the enum
        /// default and null.
        /// </summary>
        private class TablespaceParms : NamedObject, ITablespaceParms
        {
            #region ITablespaceParms Members

            private string m_Database;
            private string m_RealDatabase;
            public string TablespaceDB
            {
                get
                {
                    return m_Database;
                }
            }

            public string RealTablespaceDB
            {
                get
                {
                    return m_RealDatabase;
                }
            }

            public TablespaceTypeInd TablespaceType
            {
                get
                {
                    return m_Type;
                }
            }

            public ObjectTypeInd Type
            {
                get
                {
                    return ObjectTypeInd.Tablespace;
                }
            }

            public string Database
            {
                get
                {
                    return m_Database;
                }
            }

            TablespaceTypeInd ITablespaceParms.TablespaceType
            {
                get
                {
                    return m_Type;
                }
            }

            public ISpaceDefCCSIDs CCSIDs
            {
                get
                {
                    return m_CCSID;
                }
            }
            #endregion

            #region ICloneable Members

            public object Clone()
            {
                return MemberwiseClone();
            }

            #endregion

            #region Constructor

            /// <summary>
            /// Fills the fields from the node first, then lets mapping override them. A mapped
            /// database set replaces the database for DB type Z. A mapped tablespace replaces the
            /// name and, for DB type Z, the database with the mapped ID's parent name, or null
            /// without a parent. For example, TSA in DBA mapped to DBB.TSB ends as TSB in DBB.
            /// </summary>
            public TablespaceParms(ICNSNode iNode, NodeId iMappedTablespace, NodeId iMappedDatabaseSet, bool bToBeProcessed, DBType indDBType)
                : base(((null == iNode) ? null : iNode.Name))
            {
                m_ToBeProcessed = bToBeProcessed;

                if (null != iNode)
                {
                    // Only tablespace and table nodes are accepted; a null node is allowed and
                    // leaves everything unset apart from the mapping overrides.
                    if (iNode.ItemType != SQLObject.Tablespace &&
                        iNode.ItemType != SQLObject.Table)
                    {
                        throw new ArgumentException("Wrong object type");
                    }

                    if (indDBType == DBType.Z)
                    {
                        switch (iNode.ItemType)
                        {
                            case SQLObject.Tablespace:
                                CNS2Tablespace_ZOS oTablespace = (CNS2Tablespace_ZOS)iNode;

                                // In Mixed mode a tablespace node takes both its database and its
                                // name from the mapped-or-equal ID's owner and name.
                                if (iNode.RootManager.ManageMode == ManageModeInd.Mixed)
                                {
                                    var ID = iNode.RootManager.Mapper.GetMappedOrEqual(
                                        iNode.FullID, null);
                                    m_Database = ID.Owner;
                                    m_sName = ID.Name;
                                }
                                else
                                {
                                    m_Database = oTablespace.Database;
                                }

                                m_Type = SwitchTablespaceType(oTablespace);
                                m_CCSID = oTablespace.CCSIDsFull;
                                break;
                            case SQLObject.Table:
                                // A table node describes the tablespace it lives in: the name
                                // comes from the table's Tablespace property, the database from
                                // its TablespaceDB, and the type from its partitioned and
                                // segmented flags.
                                CNS2Table_ZOS oTable = (CNS2Table_ZOS)iNode;
                                m_Database = oTable.TablespaceDB;
                                m_RealDatabase = oTable.RealTablespaceDB.Name;                               
                                m_Type = SwitchTablespaceType(oTable.TablespaceType, oTable);
                                m_CCSID = oTable.SpaceCCSIDs;
                                m_sName = oTable.Tablespace;
                                break;
                        }
                    }

                }

                if ((null != iMappedDatabaseSet) && (indDBType == DBType.Z))
                {
                    m_Database = iMappedDatabaseSet.Name;
                }

                if (null != iMappedTablespace)
                {
                    Name = iMappedTablespace.Name;

                    if (indDBType == DBType.Z)
                    {
                        m_Database = (iMappedTablespace.Parent != null) ? iMappedTablespace.Parent.Name : null;
                    }
                }
            }
            /// <summary>
            /// Used by TablespaceState.MakeFakeOld to move New to a table's real database.
            /// </summary>
            public void RenameDataBase(string dbname)
            {
                m_Database = dbname;
            }

            private readonly ISpaceDefCCSIDs m_CCSID;

            private readonly TablespaceTypeInd m_Type;

            #endregion

            #region IProcessibleObject Members

            private readonly bool m_ToBeProcessed;
            public bool ToBeProcessed
            {
                get
                {
                    return m_ToBeProcessed;
                }
            }

            #endregion
        }


        /// <summary>
        /// Column snapshot for the generator: data type, nullability, default text, identity and
        /// generated-always flags, and the default kind. Every field is fixed at construction.
        /// </summary>
        private class ColumnParms : NamedObject, IColumnParms
        {
            #region IColumnParms Members

            private readonly IDatatype m_iDatatype;

            private readonly bool m_bNotNullable;

            private readonly string m_sDataDefault;

            private readonly bool m_bIdentity;

            private readonly bool m_bGeneratedAlways;

            private readonly CNS2Column_ZOS.DefaultInd m_eDefault;

            public IDatatype Datatype
            {
                get
                {
                    return m_iDatatype;
                }
            }

            public bool NotNullable
            {
                get
                {
                    return m_bNotNullable;
                }
            }


            public string DataDefault
            {
                get
                {
                    return m_sDataDefault;
                }
            }

            public bool Identity
            {
                get
                {
                    return m_bIdentity;
                }
            }

            public bool GeneratedAlways
            {
                get
                {
                    return m_bGeneratedAlways;
                }
            }

            public Enum Default
            {
                get
                {
                    return m_eDefault;
                }
            }
            #endregion

            #region IColumnParms Members

            public ObjectTypeInd Type
            {
                get
                {
                    return ObjectTypeInd.Column;
                }
            }

            #endregion

            #region ICloneable Members

            public object Clone()
            {
                return MemberwiseClone();
            }

            #endregion

            #region Constructor

            /// <summary>
            /// Throws for a null node or a non-column node. The data type gets the column's parent
            /// schema name as the fallback owner of a user-defined type.
            /// </summary>
            public ColumnParms(ICNSNode iColumn)
                : base(((null == iColumn) ? null : iColumn.Name))
            {
                if (null == iColumn)
                {
                    throw new ArgumentNullException();
                }
                if (iColumn.ItemType != SQLObject.Column)
                {
                    throw new ArgumentException("Wrong object type");
                }

                var oColumn = (CNS2Column)iColumn; 

                m_iDatatype = new Datatype(oColumn.Datatype, iColumn.ParentSchema.Name);
                m_bNotNullable = oColumn.NotNullable;
                m_sDataDefault = oColumn.DataDefault;

                // For DB type X, a column with IsInSeq set counts as an identity column generated
                // always; otherwise both flags stay false and Default keeps the enum default.
                // Other types copy identity, generated-always and the default kind from the node,
                // casting it to CNS2Column_ZOS.
                if (oColumn.RootManager.DBType == DBType.X)
                {
                    m_bIdentity = false;
                    if (((CNS2Column_UDB)oColumn).IsInSeq == true)
                    {
                        m_bIdentity = true;
                        m_bGeneratedAlways = true;
                    }
                }
                else
                {
                    m_bIdentity = oColumn.Identity;
                    m_bGeneratedAlways = oColumn.GeneratedAlways;
                    m_eDefault = ((CNS2Column_ZOS)iColumn).Default;
                }
            }

            #endregion
        }

        /// <summary>
        /// Index snapshot whose schema comes from its parent schema node. Index space and its
        /// database are set only for CNS2Index_ZOS nodes. The table parameters are the object
        /// passed in, shared with the owning TableState.
        /// </summary>
        private class IndexParms : NamedObject, IIndexParms
        {
            #region IIndexParms Members

            private readonly ITableParms m_Table;
            public ITableParms Table
            {
                get
                {
                    return m_Table;
                }
            }

            private string m_Schema;
            public string Schema
            {
                get
                {
                    return m_Schema;
                }
                set
                {
                    m_Schema = value;
                }
            }

            private string m_Indexspace;
            public string IndexSpace
            {
                get
                {
                    return m_Indexspace;
                }
                set
                {
                    m_Indexspace = value;
                }
            }

            private string m_IndexspaceDB;
            public string IndexSpaceDB
            {
                get
                {
                    return m_IndexspaceDB;
                }
                set
                {
                    m_IndexspaceDB = value;
                }
            }

            public ObjectTypeInd Type
            {
                get
                {
                    return ObjectTypeInd.Index;
                }
            }

            #endregion

            #region ICloneable Members

            public object Clone()
            {
                return MemberwiseClone();
            }

            #endregion
            
            #region IProcessibleObject Members

            private readonly bool m_ToBeProcessed = true;
            public bool ToBeProcessed
            {
                get
                {
                    return m_ToBeProcessed;
                }
            }

            #endregion

            #region Constructor

            /// <summary>
            /// Throws for a null or non-index node; bToBeProcessed replaces the initial true of the
            /// flag.
            /// </summary>
            public IndexParms(ICNSNode iIndex, ITableParms iTable, bool bToBeProcessed)
                : base((null == iIndex) ? null : iIndex.Name)
            {
                if (null == iIndex)
                {
                    throw new ArgumentNullException();
                }
                if (iIndex.ItemType != SQLObject.Index)
                {
                    throw new ArgumentException("Wrong object type");
                }
                m_ToBeProcessed = bToBeProcessed;

                m_Schema = iIndex.ParentSchema.Name;

                if (iIndex is CNS2Index_ZOS)
                {
                    CNS2Index_ZOS oIndex = (CNS2Index_ZOS)iIndex;
                    m_Indexspace = oIndex.Indexspace;
                    m_IndexspaceDB = oIndex.IndexspaceDB;
                }

                m_Table = iTable;
            }
            #endregion
        }

        /// <summary>
        /// Table snapshot. Schema and object id can be changed after construction through
        /// SetRightSchema, the Schema setter and NewObid; tablespace data is read through the
        /// shared tablespace parameters.
        /// </summary>
        private class TableParms : NamedObject, ITableParms
        {
            #region ITableParms Members

            private string m_sSchemaName;
            private short m_nObjId;
            private readonly string m_sTablespaceLong;

            private readonly DB2EncodingTypeInd m_indEncoding; 

            private readonly string m_Statistics_Profile; 

            private readonly ITablespaceParms m_Tablespace;

            /// <summary>
            /// SetRightSchema and the Schema setter both write the same field that SchemaName
            /// returns.
            /// </summary>
            public void SetRightSchema(string schema)
            {
                m_sSchemaName = schema;
            }

            public void NewObid(short obid)
            {
                m_nObjId = obid;
            }

            public string SchemaName
            {
                get
                {
                    return m_sSchemaName;
                }
            }

            public string Schema
            {
                get
                {
                    return m_sSchemaName;
                }
                set
                {
                    m_sSchemaName = value;
                }
            }

            public short ObjId
            {
                get
                {
                    return m_nObjId;
                }
            }

            /// <summary>
            /// Without tablespace parameters, name and database read as empty strings, the type as
            /// None and the CCSIDs as null.
            /// </summary>
            public string TablespaceName
            {
                get
                {
                    if (null == m_Tablespace)
                    {
                        return string.Empty;
                    }
                    else
                    {
                        return m_Tablespace.Name;
                    }
                }
            }

            public string TablespaceLong
            {
                get
                {
                    return m_sTablespaceLong;
                }
            }

            public string TablespaceDB
            {
                get
                {
                    if (null == m_Tablespace)
                    {
                        return string.Empty;
                    }
                    else
                    {
                        return m_Tablespace.Database;
                    }
                }
            }

            public DB2EncodingTypeInd Encoding
            {
                get
                {
                    return m_indEncoding;
                }
            }

            public ITablespaceParms Tablespace
            {
                get
                {
                    return m_Tablespace;
                }
            }

            public TablespaceTypeInd TablespaceType
            {
                get
                {
                    if (null == m_Tablespace)
                        return TablespaceTypeInd.None;
                    else
                        return m_Tablespace.TablespaceType;
                }
            }

            public ISpaceDefCCSIDs SpaceCCSIDs
            {
                get
                {
                    if (null == m_Tablespace)
                        return null;
                    else
                        return m_Tablespace.CCSIDs;
                }
            }

            public string Statistics_Profile
            {
                get
                {
                    return m_Statistics_Profile;
                }
            }

            #endregion

            #region ITableParms Members

            public ObjectTypeInd Type
            {
                get
                {
                    return ObjectTypeInd.Table;
                }
            }

            #endregion

            #region ICloneable Members

            public object Clone()
            {
                return MemberwiseClone();
            }

            #endregion

            #region IProcessibleObject Members

            private readonly bool m_ToBeProcessed;
            public bool ToBeProcessed
            {
                get
                {
                    return m_ToBeProcessed;
                }
            }

            #endregion

            #region Constructor

            /// <summary>
            /// The base name is the table's name for a table node, the owning table's name for an
            /// index node, and null otherwise. For a table node, the schema is the owner of its
            /// full ID, mapped in Mixed mode. For an index node, it is the name of the nearest
            /// Schema parent, or null.
            /// </summary>
            public TableParms(ICNSNode iTable, ITablespaceParms iTablespace, bool bToBeProcessed)
                : base(((null != iTable) ? ((iTable.ItemType == SQLObject.Table) ? iTable.Name : ((iTable.ItemType == SQLObject.Index) ? ((CNS2Index)iTable).Table.Name : null)) : null))
            {
                var CNS = iTable.RootManager;
                if (null == iTable)
                {
                    throw new ArgumentNullException();
                }
                if (iTable.ItemType != SQLObject.Table && iTable.ItemType != SQLObject.Index)
                {
                    throw new ArgumentException("Wrong object type");
                }
                m_ToBeProcessed = bToBeProcessed;
                m_Tablespace = iTablespace;

                switch (iTable.ItemType)
                {
                    case SQLObject.Table:
                        NodeId id = iTable.FullID;
                        if (CNS.ManageMode == ManageModeInd.Mixed)
                        {
                            id = CNS.Mapper.GetMappedOrEqual(id, null);
                        }
                        m_sSchemaName = id.Owner;

                        CNS2Table oTable = (CNS2Table)iTable;
                        m_indEncoding = SwitchEncoding(oTable.Encoding);

                        // DB type X table nodes add the long tablespace name and statistics
                        // profile; DB type Z nodes add the object id.
                        if (iTable.DBType == DBType.X)
                        {
                            var UDB_table = (CNS2Table_UDB)iTable;
                            m_sTablespaceLong = UDB_table.TablespaceLong;
                            m_Statistics_Profile = UDB_table.Statistics_Profile;
                        }
                        else if (iTable.DBType == DBType.Z)
                        {
                            var ZOS_table = (CNS2Table_ZOS)iTable;
                            m_nObjId = ZOS_table.ObjId;
                        }
                        break;
                    case SQLObject.Index:
                        ICNSNode oSchema = ((CNS2Node)iTable).GetParent(SQLObject.Schema);
                        m_sSchemaName = ((null == oSchema) ? null : oSchema.Name);
                        break;
                }
            }
            #endregion
        }

        /// <summary>
        /// One index within a table state, with Old and New parameters, the compare state and the
        /// dataset templates of its database.
        /// </summary>
        private class IndexState : IIndexState
        {
            #region IIndexState Members

            private readonly ITableState m_Table;
            public ITableState Table
            {
                get
                {
                    return m_Table;
                }
            }

            private readonly IList<ICNSNode> m_templatesTarget;

            /// <summary>
            /// Looks up a dataset template by name, ignoring case, first in the source list and
            /// then in the target list, and returns its option dictionary. A source template
            /// shadows a target template of the same name; null means neither list has it.
            /// </summary>
            public IDictionary<string, string> GetMemberTemplateMember(string templateName)
            {
                if ((m_templatesSource != null) && (m_templatesSource.Count > 0))
                {
                    foreach (CNS2DatasetsTemplates temp in m_templatesSource)
                    {
                        if (string.Compare(temp.DatasetTemplateName, templateName, true)==0)
                            return temp.GetDictionaryOptions();
                    }
                }
                if ((m_templatesTarget != null) && (m_templatesTarget.Count > 0))
                {
                    foreach (CNS2DatasetsTemplates temp in m_templatesTarget)
                    {
                        if (string.Compare(temp.DatasetTemplateName, templateName, true) == 0)
                            return temp.GetDictionaryOptions();
                    }
                }
                return null;
            }

            private readonly IList<ICNSNode> m_templatesSource;

            private readonly IIndexParms m_Old;
            public IIndexParms Old
            {
                get
                {
                    return m_Old;
                }
            }

            private readonly IIndexParms m_New;
            public IIndexParms New
            {
                get
                {
                    return m_New;
                }
            }

            private readonly ObjStateInd m_State;
            public ObjStateInd State
            {
                get
                {
                    return m_State;
                }
            }
            #endregion

            #region ITypedObject Members

            public ObjectTypeInd Type
            {
                get
                {
                    return ObjectTypeInd.Index;
                }
            }

            #endregion

            #region IProcessibleObject Members

            private readonly bool m_ToBeProcessed;
            public bool ToBeProcessed
            {
                get
                {
                    return m_ToBeProcessed;
                }
            }

            #endregion

            #region Constructor

            /// <summary>
            /// New comes from the direction's target node and points at the parent table's New.
            /// With source and target state, the state comes from the compare status and Old from
            /// the source node under the parent's Old. With target state only, the state is
            /// NotAltered and Old mirrors the target under the parent's New. The final line sets
            /// New's schema from the target node's full ID.
            /// </summary>
            public IndexState(ICNSPair iPairIndex, ITableState iParentTable, bool bDirection, bool bToBeProcessed, ServerModeInd indMode)
            {
                if (null == iPairIndex || null == iParentTable)
                {
                    throw new ArgumentNullException();
                }
                if (iPairIndex.ItemType != SQLObject.Index)
                {
                    throw new ArgumentException("Wrong type");
                }
                if (null == iPairIndex.RootManager)
                {
                    throw new ArgumentNullException();
                }

                m_ToBeProcessed = bToBeProcessed;

                m_Table = iParentTable;

                var oOldIndex = iPairIndex.GetSource(bDirection);
                var oNewIndex = iPairIndex.GetTarget(bDirection);

                if (null != oNewIndex)
                {
                    m_New = new IndexParms(oNewIndex, iParentTable.New, bToBeProcessed);
                }

                switch (indMode)
                {
                    case ServerModeInd.UseSourceAndTargetState:
                        m_State = SwitchState(iPairIndex.GetCompareStatus(), bDirection);
                        if (null != oOldIndex)
                        {
                            m_Old = new IndexParms(oOldIndex, iParentTable.Old, bToBeProcessed);
                        }
                        break;
                    case ServerModeInd.UseTargetStateOnly:
                        m_State = ObjStateInd.NotAltered;
                        if (null != oNewIndex)
                        {
                            m_Old = new IndexParms(oNewIndex, iParentTable.New, bToBeProcessed);
                        }
                        break;
                }

                // For DB type Z index pairs, dataset templates are gathered from the nodes two
                // levels up: first-node side as source, second-node side as target. Both lists
                // stay null when there are none.
                if ((iPairIndex as CNS2PairIndex != null) && (iPairIndex.RootManager.DBType == DBType.Z))
                {
                    if ((iPairIndex.Parent != null) && (iPairIndex.Parent.NodeFirst != null))
                    {
                        foreach (ICNSNode templ_temp in ((CNS2Database)((iPairIndex.Parent.Parent.NodeFirst))).DatasetsTemplates)
                        {
                            if (m_templatesSource == null)
                            { m_templatesSource = new List<ICNSNode>(); }
                            m_templatesSource.Add(templ_temp); ;
                        }
                    }
                    if ((iPairIndex.Parent != null) && (iPairIndex.Parent.NodeSecond != null))
                    {
                        foreach (ICNSNode templ_temp in ((CNS2Database)((iPairIndex.Parent.Parent.NodeSecond))).DatasetsTemplates)
                        {
                            if (m_templatesTarget == null)
                            { m_templatesTarget = new List<ICNSNode>(); }
                            m_templatesTarget.Add(templ_temp); ;
                        }
                    }
                }

                ((IndexParms)m_New).Schema = iPairIndex.GetTarget(bDirection).FullID.SchemaName;
            }

            #endregion

        }

        /// <summary>
        /// One table within a tablespace state. It holds Old and New parameters, the compare state,
        /// ordered columns, indexes, the node names and schema used for DELETE text, and a
        /// processed flag tied to its tablespace.
        /// </summary>
        private class TableState : ITableState
        {
            #region ITableState Members

            private readonly IList<IColumnState> m_Columns;

            private readonly ITableParms m_Old;
            public ITableParms Old
            {
                get
                {
                    return m_Old;
                }
            }

            private readonly ITableParms m_New;
            public ITableParms New
            {
                get
                {
                    return m_New;
                }
            }

            private readonly ObjStateInd m_State;
            public ObjStateInd State
            {
                get
                {
                    return m_State;
                }
            }

            private readonly ITablespaceState m_Tablespace;
            public ITablespaceState Tablespace
            {
                get
                {
                    return m_Tablespace;
                }
            }

            private readonly IList<IIndexState> m_Indexes;
            public IList<IColumnState> Columns
            {
                get
                {
                    return m_Columns;
                }
            }

            public IList<IIndexState> Indexes
            {
                get
                {
                    return m_Indexes;
                }
            }
            #endregion

            #region ITypedObject Members

            public ObjectTypeInd Type
            {
                get
                {
                    return ObjectTypeInd.Table;
                }
            }


            #endregion

            #region IProcessibleObject Members

            /// <summary>
            /// Mutable only through Reverse, which derives it from the tablespace.
            /// </summary>
            private bool m_ToBeProcessed;

            public string tFirstNode { get { return t_FirstNode; } }

            public string tSecondNode { get { return t_SecondNode; } }

            public string tSchema
            {
                get
                {
                    return t_Schema;
                }
            }

            /// <summary>
            /// Read by the DELETE pass in ObjectsSort; false until set from outside.
            /// </summary>
            private bool is_Exist = false;

            private readonly bool b_NeedToRecreate = false;

            public bool Exist { get { return is_Exist; } set { is_Exist = value; } }
            /// <summary>
            /// Sets the table to the opposite of its tablespace's current flag and returns it
            /// instead of toggling, so calling it twice gives the same result. ToBeP and
            /// TablespaceState.Reverse depend on that.
            /// </summary>
            public bool Reverse()
            {
                m_ToBeProcessed = !this.Tablespace.ToBeProcessed;
                return m_ToBeProcessed;
            }

            public bool ToBeProcessed
            {
                get
                {
                    return m_ToBeProcessed;
                }
            }

            /// <summary>
            /// Moves the schema used for DELETE text and both parameter sides to the owner of the
            /// index's table; used when a table state is built from an index pair whose schema
            /// differs.
            /// </summary>
            public void MakeSchemaRight(CNS2Index ind)
            {
                t_Schema = ind.Table.Owner;
                if (Old != null)
                    ((TableParms)Old).SetRightSchema(ind.Table.Owner);
                if (New != null)
                    ((TableParms)New).SetRightSchema(ind.Table.Owner);
            }

            /// <summary>
            /// Requires Old to be non-null TableParms; ObjectsContainer calls it for DB type Z in
            /// Both mode during Backup.
            /// </summary>
            public void MakeOBID(short obid)
            {
                ((TableParms)Old).NewObid(obid);
            }


            public bool NeedToRecreate
            {
                get
                {
                    return b_NeedToRecreate;
                }
            }

            /// <summary>
            /// Tells whether this table state is the parent of the given index pair. On the target
            /// side, the index node's parent name is compared with New.Name, and its schema, or the
            /// pair's target schema when available, with New.Schema. On the source side, the source
            /// node's owner is compared with both Old.Name and Old.Schema. Both sides must match.
            /// </summary>
            public bool IsParentFor(ICNSPair iPairIndex, bool bDirection)
            {
                var oParentTablespaceTarget = iPairIndex.GetTarget(bDirection);
                var oParentTablespaceSource = iPairIndex.GetSource(bDirection);

                string SourceTableName = null;
                string TargetTableName = null;

                string SourceSchMii = null;
                string TargetSchMii = null;

                if (null != oParentTablespaceTarget)
                {
                    TargetTableName = oParentTablespaceTarget.FullID.Parent.Name;
                    TargetSchMii = oParentTablespaceTarget.FullID.SchemaName;
                }

                if (null != oParentTablespaceSource)
                {
                    SourceTableName = oParentTablespaceSource.FullID.Owner;
                    SourceSchMii = oParentTablespaceSource.FullID.Owner;
                }

                var toM = iPairIndex.GetTargetSchema(bDirection);
                if (toM != null)
                {
                    TargetSchMii = toM.Name;
                }

                // A side matches when both values are null or the names are equal; with Old null
                // and no source node, the source half is true, so only New decides.
                bool first_part = ((Old == null) && (SourceTableName == null) || ((Old != null) && (Old.Name == SourceTableName))) &&
                        ((New == null) && (TargetTableName == null) || ((New != null) && (New.Name == TargetTableName)));

                if (first_part)
                {
                    if (((Old == null) && (SourceSchMii == null) || ((Old != null) && (Old.Schema == SourceSchMii))) &&
                            ((New == null) && (TargetSchMii == null) || ((New != null) && (New.Schema == TargetSchMii))))
                        return true;
                }
                return false;
            }
            #endregion

            private readonly string t_FirstNode = "";
            private readonly string t_SecondNode = "";
            private string t_Schema = "";

            #region Constructor

            public TableState(ICNSPair iPair, bool bDirection, ITablespaceState iTSState, bool bToBeProcessed, ServerModeInd indMode, ReverseToBackup reverseToBackup)
            {
                // Only table and index pairs are accepted, and a missing tablespace state throws.
                // A null pair is allowed.
                if (null != iPair && iPair.ItemType != SQLObject.Table && iPair.ItemType != SQLObject.Index)
                {
                    throw new ArgumentException("Wrong type");
                }
                if (null == iTSState || null != iPair && null == iPair.RootManager)
                {
                    throw new ArgumentNullException();
                }
                m_Indexes = new List<IIndexState>();
                m_Columns = new List<IColumnState>();

                m_ToBeProcessed = bToBeProcessed;

                m_Tablespace = iTSState;

                // A null pair gives a bare state with empty column and index lists and no Old or
                // New; GetTableStateForIndex relies on this.
                if (null == iPair)
                {
                    return;
                }

                // NeedToRecreate is asked of the pair only in Both mode; other modes keep false.
                if (iPair.RootManager.ManageMode == ManageModeInd.Both)
                {
                    b_NeedToRecreate = iPair.RecreateNeedToAlter(bDirection);
                }

                // The first node is preferred, so New describes the first side when both nodes
                // exist.
                ICNSNode iObject = (iPair.NodeFirst != null ? iPair.NodeFirst : iPair.NodeSecond);

                if (null != iObject)
                {
                    m_New = new TableParms(iObject, iTSState.New, bToBeProcessed);
                }

                if (iPair.NodeFirst != null)
                {
                    t_FirstNode = iPair.NodeFirst.Name;
                }
                if (iPair.NodeSecond != null)
                {
                    t_SecondNode = iPair.NodeSecond.Name;
                }               

                // The schema for DELETE text comes from the parent pair's first node, or its
                // second when there is no first.
                t_Schema = (iPair.Parent.NodeFirst ?? iPair.Parent.NodeSecond).Name;               

                switch (indMode)
                {
                    case ServerModeInd.UseSourceAndTargetState:
                        // Old comes from the second node under the tablespace's Old, with its
                        // schema forced to iObject's real owner when the two differ.
                        m_State = SwitchState(iPair.GetCompareStatus(), bDirection);
                        if (iPair.NodeSecond != null)
                        {
                            m_Old = new TableParms(iPair.NodeSecond, iTSState.Old, bToBeProcessed);
                            if ((null != iObject) && ((TableParms)m_Old).Schema != iObject.RealFullID.Owner)
                            {
                                ((TableParms)m_Old).SetRightSchema(iObject.RealFullID.Owner);
                            }
                        }

                        // A pair that is only being created, with no second node and a first node
                        // whose parent schema name differs from its real owner, still gets an Old
                        // side. That side is built from the first node, with the real owner as
                        // schema.
                        if (iPair.NodeSecond == null && iPair.NodeFirst != null &&
                            iPair.WillCreated == true &&
                               iPair.WillAltered == false &&
                               iPair.WillDropped == false &&
                               iPair.WillOmitCreated == false &&
                               iPair.WillOmitDropped == false &&
                               iPair.WillRebind == false &&
                               iPair.NodeFirst.ParentSchema != null &&
                               iPair.NodeFirst.RealFullID != null &&
                                    (iPair.NodeFirst.ParentSchema.Name != iPair.NodeFirst.RealFullID.Owner))
                        {
                            if (iPair.NodeSecond == null)
                            {
                                m_Old = new TableParms(iPair.NodeFirst, iTSState.Old, bToBeProcessed);
                            }
                            else
                            {
                                m_Old = new TableParms(iPair.NodeSecond, iTSState.Old, bToBeProcessed);
                            }

                            ((TableParms)m_Old).SetRightSchema(iObject.RealFullID.Owner);
                        }
                        break;
                    case ServerModeInd.UseTargetStateOnly:
                        // With target state only, Old mirrors iObject under the tablespace's New;
                        // in NoSqlCreated mode its schema becomes the real owner.
                        m_State = ObjStateInd.NotAltered;
                        if (null != iObject)
                        {
                            m_Old = new TableParms(iObject, iTSState.New, bToBeProcessed);
                            if (reverseToBackup == ReverseToBackup.NoSqlCreated)
                                ((TableParms)m_Old).SetRightSchema(iObject.RealFullID.Owner);
                        }
                        break;
                }

                ((TableParms)m_New).Schema = iObject.FullID.SchemaName;

                CNS2PairTable pTable = iPair as CNS2PairTable;
                if (pTable != null)
                {
                    // Columns are kept when they have a second node, every column is kept when the
                    // table has no pending change, and a table being created with no second node
                    // keeps those without one. Generated-always columns are then dropped unless
                    // they are identity, and the rest are sorted by SeqNo. In an unchanged table
                    // with SeqNo 3, 1 and 2, where 2 is generated always without identity, the
                    // order is 1, 3.
                    var sortedman = pTable.Columns.Where(n => (n != null) && ((n.NodeSecond != null) || (((n.NodeSecond == null) && (!(pTable.WillAltered) && !(pTable.WillCreated) && !(pTable.WillDropped) && !(pTable.WillOmitCreated) && !(pTable.WillOmitDropped)) || ((n.NodeSecond == null) && pTable.NodeSecond == null && pTable.WillCreated))))).Where(n => (!((CNS2Column)(n.NodeSecond ?? n.NodeFirst)).GeneratedAlways) || ((CNS2Column)(n.NodeSecond ?? n.NodeFirst)).Identity)
                        .OrderBy(n => ((CNS2Column)(n.NodeSecond ?? n.NodeFirst)).SeqNo).ToList().AsReadOnly();
                    foreach (ICNSPair _pair in sortedman)
                    {
                        m_Columns.Add(new ColumnState(_pair, bDirection, indMode, reverseToBackup));
                    }
                }
            }

            #endregion
        }

        /// <summary>
        /// One tablespace: Old and New parameters, the compare state, the tables placed under it,
        /// dataset templates, partition data, and the processing and load-replace flags that
        /// ObjectsSort sets. Built from a null pair, every field keeps its default, including a
        /// null Tables list.
        /// </summary>
        private class TablespaceState : ITablespaceState
        {
            #region ITablespaceState Members

            private ITablespaceParms m_Old;
            public ITablespaceParms Old
            {
                get
                {
                    return m_Old;
                }
            }

            private readonly ITablespaceParms m_New;

            public IList<ICNSNode> TemplatesSource
            {
                get { return m_templatesSource; }

            }
            public IList<ICNSNode> TemplatesTarget
            {
                get { return m_templatesTarget; }
            }

            /// <summary>
            /// Set only for tablespace pairs with partition-number changes; the count only when the
            /// first node is a CNS2Tablespace_ZOS.
            /// </summary>
            public int PartitionCount { get; private set; }
            public IList<int> PartitionCounter { get; private set; }

            private readonly IList<ICNSNode> m_templatesTarget;

            /// <summary>
            /// Same lookup as IndexState: case-insensitive by name, source templates before target
            /// ones, null when not found.
            /// </summary>
            public IDictionary<string, string> GetMemberTemplateMember(string templateName)
            {
                if ((m_templatesSource != null) && (m_templatesSource.Count>0))
                {
                    foreach (CNS2DatasetsTemplates temp in m_templatesSource)
                    {
                        if (string.Compare(temp.DatasetTemplateName, templateName, true) == 0)
                            return temp.GetDictionaryOptions();
                    }
                }
                if ((m_templatesTarget != null) && (m_templatesTarget.Count > 0))
                    foreach (CNS2DatasetsTemplates temp in m_templatesTarget)
                    {
                        if (string.Compare(temp.DatasetTemplateName, templateName, true) == 0)
                            return temp.GetDictionaryOptions();
                    }
                return null;
            }

            private readonly IList<ICNSNode> m_templatesSource;

            public ITablespaceParms New
            {
                get
                {
                    return m_New;
                }
            }

            private readonly ObjStateInd m_State;
            public ObjStateInd State
            {
                get
                {
                    return m_State;
                }
            }

            private readonly IList<ITableState> m_Tables;
            public IList<ITableState> Tables
            {
                get
                {
                    return m_Tables;
                }
            }
            #endregion

            #region ITypedObject Members
            /// <summary>
            /// Toggles this tablespace and then resets each table to the opposite of the new value.
            /// Starting from true, the tablespace becomes false and all its tables true.
            /// </summary>
            public bool Reverse()
            {
                m_ToBeProcessed = !m_ToBeProcessed;
                for (int i = 0; i < m_Tables.Count; i++)
                {
                    ((TableState)m_Tables[i]).Reverse();
                }
                return m_ToBeProcessed;
            }

            /// <summary>
            /// Number of target tables using this tablespace, set from the ReferencedBy counts in
            /// GetTablespaceStateForTable and copied by IsEqual; ObjectsSort compares it with the
            /// catalog count.
            /// </summary>
            public int InScriptTotalTables
            {
                get { return __total_in_script_tables; }
                set { __total_in_script_tables = value; }
            }
            public string TspName_F { get { return TBspName_Fnode; } }
            public string TspName_S { get { return TBspName_Snode; } }
            /// <summary>
            /// Mapped tablespace name from GetMappedTablespaceID; empty when no mapping applied.
            /// </summary>
            public string TrueTB { get { return __truename; } }

            private readonly string __truename = string.Empty;
            private readonly string TBspName_Fnode = string.Empty;
            private readonly string TBspName_Snode = string.Empty;
            /// <summary>
            /// Replaces Old with parameters from the pair's source node for the direction, without
            /// mapping, keeping this state's processed flag.
            /// </summary>
            public void MakeFakeOld(ICNSPair iPair, bool Direct)
            {
                var _Left = iPair.GetSource(Direct);
                m_Old = new TablespaceParms(_Left, null, null, this.m_ToBeProcessed, iPair.RootManager.DBType);
            }

            /// <summary>
            /// Changes New rather than Old, and only for DB type Z: New takes the table's
            /// tablespace name and real database.
            /// </summary>
            public void MakeFakeOld(CNS2Table iPair, bool Direct)
            {
                if (iPair.RootManager.DBType == DBType.Z)
                {
                    ((TablespaceParms)m_New).Name = iPair.Tablespace;
                    ((TablespaceParms)this.m_New).RenameDataBase(((CNS2Table_ZOS)iPair).RealTablespaceDB.Name);
                }
            }

            public bool LOB
            {
                get
                {
                    return m_LOBtbs;
                }
            }

            public DB2EncodingTypeInd Encoding
            {
                get { return encode; }
            }

            public ObjectTypeInd Type
            {
                get
                {
                    return ObjectTypeInd.Tablespace;
                }
            }
            #endregion

            #region IProcessibleObject Members

            private bool m_ToBeProcessed;
            private bool m_UseLoadReplace;
            private readonly bool m_LOBtbs;
            public bool ToBeProcessed
            {
                get
                {
                    return m_ToBeProcessed;
                }
            }

            public bool UseLoadReplace
            {
                get { return m_UseLoadReplace; }
                set { m_UseLoadReplace = value; }
            }
            #endregion

            private int __total_in_script_tables = 0;
            private readonly DB2EncodingTypeInd encode = DB2EncodingTypeInd.None;

            /// <summary>
            /// Two states are equal when both have Old and the Old names and databases compare
            /// equal with string.Compare, which is case-sensitive. On a match, this state takes the
            /// other's script table total, so the lookup in ObjectsContainer also carries that
            /// count over.
            /// </summary>
            public bool IsEqual(ITablespaceState iTbSpace)
            {
                var iTBM = (TablespaceState)iTbSpace;
                if ((null != iTBM.Old) && (null != Old) &&
                     string.Compare(iTBM.Old.Name, Old.Name) == 0 &&
                      string.Compare(iTBM.Old.Database, Old.Database) == 0)
                {
                    __total_in_script_tables = iTBM.__total_in_script_tables;
                    return true;
                }
                return false;
            }

            /// <summary>
            /// The target name is replaced by the mapped tablespace name when GetMappedTablespaceID
            /// finds one. For DB type X only names are compared. For DB type Z the databases must
            /// match too; on the target side the mapped database is used when available. Other DB
            /// types never match.
            /// </summary>
            public bool IsParentFor(ICNSPair iPairTable, bool bDirection)
            {
                var oTargetTablespaceNode = iPairTable.GetTarget(bDirection);
                var oSourceTablespaceNode = iPairTable.GetSource(bDirection);

                string SourceName = null;
                string TargetName = null;

                if (null != oTargetTablespaceNode)
                {
                    TargetName = oTargetTablespaceNode.Name;
                    NodeId _q = GetMappedTablespaceID(oTargetTablespaceNode,
                        oTargetTablespaceNode, bDirection);
                    if (_q != null)
                    {
                        TargetName = _q.Name;
                    }
                }
                if (null != oSourceTablespaceNode)
                {
                    SourceName = oSourceTablespaceNode.Name;
                }

                bool result =
                                    ((Old == null) && (SourceName == null) ||
                                    ((Old != null) && (Old.Name == SourceName))) &&
                                    ((New == null) && (TargetName == null) ||
                                    ((New != null) && (New.Name == TargetName)));

                switch (iPairTable.RootManager.DBType)
                {
                    case DBType.X:
                        {
                            return result;
                        }
                    case DBType.Z:
                        {
                            string SourceDataBase = null;
                            string TargetDataBase = null;

                            if (null != oTargetTablespaceNode)
                            {
                                TargetDataBase = ((CNS2Table_ZOS)oTargetTablespaceNode).TablespaceDB;
                                //Mapped dbname, if exist
                                NodeId _q = GetMappedDataBaseID(iPairTable, bDirection);
                                if (_q != null)
                                {
                                    TargetDataBase = _q.Name;
                                }
                            }
                            if (null != oSourceTablespaceNode)
                                SourceDataBase = ((CNS2Table_ZOS)oSourceTablespaceNode).TablespaceDB;

                            //check if database exists in both servers
                            if ((result) &&
                                 ((Old == null) && (SourceDataBase == null) ||
                                 ((Old != null) && (Old.Database == SourceDataBase))) &&
                                 ((New == null) && (TargetDataBase == null) ||
                                 ((New != null) && (New.Database == TargetDataBase))))
                                return true;
                            break;
                        }
                }

                return false;

            }

            /// <summary>
            /// Non-null only for DB type Z table pairs with a target node; it asks the pair for its
            /// true database ID.
            /// </summary>
            public static NodeId GetMappedDataBaseID(ICNSPair iPairTable, bool bDirection)
            {
                NodeId ret1 = null;
                var oTargetTablespaceNode = iPairTable.GetTarget(bDirection);
                if (iPairTable.RootManager.DBType == DBType.Z)
                {
                    if (iPairTable is CNS2PairTable_ZOS && oTargetTablespaceNode != null)
                    {
                        ret1 = ((CNS2PairTable_ZOS)iPairTable).GetDatabaseIDTrue(
                                                (CNS2Table_ZOS)oTargetTablespaceNode,
                                                (CNS2Table_ZOS)oTargetTablespaceNode,
                                                bDirection, false);
                    }
                }


                return ret1;
            }

            /// <summary>
            /// The tablespace ID comes from a tablespace node's own full ID or from a table node's
            /// TablespaceId. In Update, Mixed and Both it is passed through the mapper; for DB type
            /// Z the result's database and tablespace parts are then mapped separately and
            /// recombined. Any other manage mode returns null.
            /// </summary>
            public static NodeId GetMappedTablespaceID(ICNSNode iTargetNode,
                ICNSNode iOwnerNode, bool bDirection)
            {
                ICNSNode iwanted_node;
                ICNSNode iwanted_node1 = null;

                NodeId tablespaceID = null;

                if (iTargetNode.ItemType == SQLObject.Tablespace)
                {
                    iwanted_node = iTargetNode;
                    iwanted_node1 = iOwnerNode;
                    tablespaceID = iwanted_node.FullID;
                }
                if (iTargetNode.ItemType == SQLObject.Table)
                {
                    iwanted_node1 = iTargetNode;
                    tablespaceID = ((CNS2Table)iwanted_node1).TablespaceId;
                }

                NodeId _check = null;

                ICNSRootManager CNS = iTargetNode.RootManager;

                switch (CNS.ManageMode)
                {
                    case (ManageModeInd.Update):
                    case (ManageModeInd.Mixed):
                    case (ManageModeInd.Both):
                        {
                            ICNSMapper mapper = CNS.Mapper;
                            _check = mapper.GetMappedOrEqual(tablespaceID, null);
                            if (CNS.DBType == DBType.Z)
                            {
                                NodeId dataBase = NodeId.Create(_check.Parent.Name,
                                    SQLObject.Database, null);
                                NodeId oldTspace = NodeId.Create(_check.Current.Name,
                                    SQLObject.Tablespace, null);
                                _check = NodeId.Create(NodeId.Create(CNS.Mapper.GetMappedOrEqual(
        dataBase, null).Name, SQLObject.Database, null), NodeId.Create(
        CNS.Mapper.GetMappedOrEqual(
        oldTspace, null).Name, SQLObject.Tablespace, null));
                            }
                        } break;
                }

                return _check;
            }

            #region Constructor

            /// <summary>
            /// Builds the state from a tablespace pair, or from a table pair standing in for its
            /// tablespace; iOwnerPair is the table pair that owns a tablespace pair, used for
            /// templates and mapping.
            /// </summary>
            public TablespaceState(ICNSPair iPair, ICNSPair iOwnerPair, bool bDirection, bool bToBeProcessed, ServerModeInd indMode)
            {
                if (null != iPair)
                {
                    if (iPair.ItemType != SQLObject.Tablespace &&
                        iPair.ItemType != SQLObject.Table)
                    {
                        throw new ArgumentException("Wrong type");
                    }

                }
                // Returns before m_Tables is created, so such a state has null Tables, Old and
                // New.
                if (null == iPair)
                {
                    return;
                }

                if (iPair.NodeFirst != null) TBspName_Fnode = iPair.NodeFirst.Name;
                if (iPair.NodeSecond != null) TBspName_Snode = iPair.NodeSecond.Name;

                m_Tables = new List<ITableState>();

                // Partition data is taken only from tablespace pairs that carry partition-number
                // changes.
                if (iPair.ItemType == SQLObject.Tablespace && ((CNS2PairTablespace)iPair).AlterPartitionNumber != null)
                {
                    if (iPair.NodeFirst is CNS2Tablespace_ZOS)
                    {
                        this.PartitionCount = ((CNS2Tablespace_ZOS)iPair.NodeFirst).Partitions.Count;
                    }
                    this.PartitionCounter = ((CNS2PairTablespace)iPair).AlterPartitionNumber;
                }

                // For DB type Z tablespace pairs, dataset templates come from the parent database
                // nodes, first side as source and second side as target.
                if ((iPair as CNS2PairTablespace != null) && (iPair.RootManager.DBType == DBType.Z))
                {
                    if ((iPair.Parent != null) && (iPair.Parent.NodeFirst != null))
                    {
                        foreach (ICNSNode templ_temp in ((CNS2Database)((iPair.Parent.NodeFirst))).DatasetsTemplates)
                        {
                            if (m_templatesSource == null)
                            { m_templatesSource = new List<ICNSNode>(); }
                            m_templatesSource.Add(templ_temp);
                        }
                    }
                    if ((iPair.Parent != null) && (iPair.Parent.NodeSecond != null))
                    {
                        foreach (ICNSNode templ_temp in ((CNS2Database)((iPair.Parent.NodeSecond))).DatasetsTemplates)
                        {
                            if (m_templatesTarget == null)
                            { m_templatesTarget = new List<ICNSNode>(); }
                            m_templatesTarget.Add(templ_temp);
                        }
                    }
                }

                // For DB type Z table pairs, each side takes the table node's own templates and
                // falls back to the database node two levels up when that list is null or empty.
                if (iPair as CNS2PairTable_ZOS != null)
                {
                    if (iPair.NodeFirst != null)
                    {
                        m_templatesSource = ((CNS2Table_ZOS)iPair.NodeFirst).DatasetsTemplates;
                        if ((m_templatesSource == null) || (m_templatesSource.Count == 0))
                        {
                            if ((iPair.Parent != null) && (iPair.Parent.Parent != null) && (iPair.Parent.Parent.NodeFirst != null))
                            {
                                foreach (ICNSNode templ_temp in ((CNS2Database)((iPair.Parent.Parent.NodeFirst))).DatasetsTemplates)
                                {
                                    if (m_templatesSource == null)
                                    { m_templatesSource = new List<ICNSNode>(); }

                                    m_templatesSource.Add(templ_temp);
                                }
                            }

                        }
                    }

                    if (iPair.NodeSecond != null)
                    {
                        m_templatesTarget = ((CNS2Table_ZOS)iPair.NodeSecond).DatasetsTemplates;
                        if (((m_templatesTarget == null) || (m_templatesTarget.Count == 0)) && ((iPair.Parent != null) && (iPair.Parent.Parent != null) && (iPair.Parent.Parent.NodeSecond != null)))
                        {
                            foreach (ICNSNode templ_temp in ((CNS2Database)((iPair.Parent.Parent.NodeSecond))).DatasetsTemplates)
                            {
                                if (m_templatesTarget == null)
                                { m_templatesTarget = new List<ICNSNode>(); }
                                m_templatesTarget.Add(templ_temp);
                            }
                        }
                    }                   
                }
                else if (iOwnerPair is CNS2PairTable_ZOS && (iPair.ItemType == SQLObject.Tablespace))
                {
                    // For a tablespace pair owned by a DB type Z table pair, the owner's templates
                    // are used; the target list is taken only while the source list is still null.
                    if (iOwnerPair.NodeFirst != null && m_templatesSource == null)
                    {
                        m_templatesSource = ((CNS2Table_ZOS)iOwnerPair.NodeFirst).DatasetsTemplates;
                    }
                    if (iOwnerPair.NodeSecond != null && m_templatesSource == null)
                    {
                        m_templatesTarget = ((CNS2Table_ZOS)iOwnerPair.NodeSecond).DatasetsTemplates;
                    }
                }



                m_ToBeProcessed = bToBeProcessed;

                ICNSNode iSpace = (iPair.NodeFirst != null ? iPair.NodeFirst : iPair.NodeSecond);
                if (null != iSpace)
                {
                    if (iSpace.ItemType == SQLObject.Tablespace)
                    {
                        // A LOB tablespace on a server whose first DB type is Z is forced
                        // unprocessed and marked LOB, overriding bToBeProcessed.
                        if (((CNS2Tablespace)iSpace).Type == CNS2Tablespace.TypeInd.LOB &&
                            iPair.RootManager.ServerFirst.DBType == DBType.Z)
                        {
                            m_ToBeProcessed = false;
                            this.m_LOBtbs = true;
                        }

                        // Encoding values outside the four listed keep the initial None.
                        switch (((CNS2Tablespace)iSpace).Encoding)
                        {
                            case (DB2EncodingInd.ASCII):
                                this.encode = DB2EncodingTypeInd.ASCII;
                                break;
                            case (DB2EncodingInd.EBCDIC):
                                this.encode = DB2EncodingTypeInd.EBCDIC;
                                break;
                            case (DB2EncodingInd.UNICODE):
                                this.encode = DB2EncodingTypeInd.UNICODE;
                                break;
                            case (DB2EncodingInd.None):
                                this.encode = DB2EncodingTypeInd.None;
                                break;
                        }
                    }
                }

                // When the pair stands in with a table node, the encoding comes from the table.
                if (iSpace.ItemType == SQLObject.Table)
                {
                    switch (((CNS2Table)iSpace).Encoding)
                    {
                        case (DB2EncodingInd.ASCII):
                            this.encode = DB2EncodingTypeInd.ASCII;
                            break;
                        case (DB2EncodingInd.EBCDIC):
                            this.encode = DB2EncodingTypeInd.EBCDIC;
                            break;
                        case (DB2EncodingInd.UNICODE):
                            this.encode = DB2EncodingTypeInd.UNICODE;
                            break;
                        case (DB2EncodingInd.None):
                            this.encode = DB2EncodingTypeInd.None;
                            break;
                    }
                }


                ICNSPair oOwnerPair = iOwnerPair;

                ICNSNode oUnusedSource = iPair.GetSource(bDirection);
                ICNSNode oUnusedSourceOwner = null;
                if (null != oOwnerPair)
                {
                    oUnusedSourceOwner = oOwnerPair.GetTarget(bDirection);
                }
                // mmm is the mapped database ID and mmmm the mapped tablespace ID of the space
                // node; either may be null.
                var mmm = GetMappedDataBaseID(iPair, bDirection);
                var mmmm = GetMappedTablespaceID(iSpace, oUnusedSourceOwner, bDirection);

                // TrueTB records the mapped tablespace name in every manage mode, but in Update
                // mode mmmm is then cleared, so the Old and New parameters keep their own names.
                if ((mmmm != null) && (iPair.RootManager.ManageMode != ManageModeInd.Update))
                {
                    __truename = mmmm.Name;
                }
                else
                {
                    if (mmmm != null)
                    {
                        __truename = mmmm.Name;
                    }
                    mmmm = null;
                }

                switch (indMode)
                {
                    case ServerModeInd.UseSourceAndTargetState:
                        // With source and target state, Old comes from the direction's source
                        // node, or from iSpace when there is no source, and New always from
                        // iSpace, both with mapping applied. A DB type Z table pair with
                        // NewTSNameUsedInScriptCreate set overrides New's name with that name.
                        m_State = SwitchState(iPair.GetCompareStatus(), bDirection);
                        if (null == oUnusedSource && null != iSpace)
                        {
                            m_Old = new TablespaceParms(iSpace, mmmm, mmm, bToBeProcessed, iPair.RootManager.DBType);
                        }
                        else
                            if (null != oUnusedSource)
                            {
                                m_Old = new TablespaceParms(oUnusedSource, mmmm, mmm, bToBeProcessed, iPair.RootManager.DBType);
                            }


                        if (null != iSpace)
                        {
                            m_New = new TablespaceParms(iSpace, mmmm, mmm, bToBeProcessed, iPair.RootManager.DBType);
                            if (iPair.RootManager.DBType == DBType.Z
                                && iPair is CNS2PairTable_ZOS
                                && ((CNS2PairTable_ZOS)iPair).NewTSNameUsedInScriptCreate != String.Empty)
                            {
                                ((TablespaceParms)m_New).Name = ((CNS2PairTable_ZOS)iPair).NewTSNameUsedInScriptCreate;
                            }
                        }

                        break;
                    case ServerModeInd.UseTargetStateOnly:
                        // With target state only, New is mapped and Old is the same node unmapped,
                        // so in mapped modes Old keeps the original name and database while New
                        // carries the mapped ones.
                        m_State = ObjStateInd.NotAltered;
                        if (null != iSpace)
                        {
                            m_New = new TablespaceParms(iSpace, mmmm, mmm, bToBeProcessed, iPair.RootManager.DBType);
                            m_Old = new TablespaceParms(iSpace, null, null, bToBeProcessed, iPair.RootManager.DBType);
                            if (iPair.RootManager.DBType == DBType.Z
                                && iPair is CNS2PairTable_ZOS
                                && ((CNS2PairTable_ZOS)iPair).NewTSNameUsedInScriptCreate != string.Empty)
                            {
                                ((TablespaceParms)m_New).Name = ((CNS2PairTable_ZOS)iPair).NewTSNameUsedInScriptCreate;
                            }
                        }
                        break;
                }
            }

            #endregion
        }

        /// <summary>
        /// One column of a table state, with Old and New parameters, the compare state and whether
        /// the column is hidden.
        /// </summary>
        private class ColumnState : IColumnState
        {
            #region IColumnState Members

            private readonly IColumnParms m_Old;
            public IColumnParms Old
            {
                get
                {
                    return m_Old;
                }
            }

            private readonly IColumnParms m_New;
            public IColumnParms New
            {
                get
                {
                    return m_New;
                }
            }

            private readonly ObjStateInd m_State;
            public ObjStateInd State
            {
                get
                {
                    return m_State;
                }
            }

            #endregion

            #region ITypedObject Members

            public ObjectTypeInd Type
            {
                get
                {
                    return ObjectTypeInd.Column;
                }

            }

            #endregion

            public bool IsHidden { get; private set; }

            #region Constructor

            public ColumnState(ICNSPair iPair, bool bDirection, ServerModeInd indMode, ReverseToBackup reverseToBackup)
            {
                if (null == iPair)
                {
                    throw new ArgumentNullException();
                }
                if (iPair.ItemType != SQLObject.Column)
                {
                    throw new ArgumentException("Wrong type");
                }
                if (null == iPair.RootManager)
                {
                    throw new ArgumentNullException();
                }


                // Hidden is read only for DB type X with a first-server connection: for a server
                // version string equal to 9.7.0 on XML columns, or one comparing at or above
                // 10.0.0 by string CompareTo. Every other case is not hidden.
                if (iPair.RootManager.DBType == DBType.X && iPair.RootManager.ServerFirst != null && iPair.RootManager.ServerFirst.Connection != null)
                {
                    if (
                        (
                        (iPair.RootManager.ServerFirst.Connection.ServerVersion.CompareTo("9.7.0") == 0) &&
                        (((CNS2PairColumn)iPair).NodeFirst ?? ((CNS2PairColumn)iPair).NodeSecond).Datatype.TypeInd == DataTypeInd.Xml
                        )
                        || (iPair.RootManager.ServerFirst.Connection.ServerVersion.CompareTo("10.0.0") >= 0)
                       )
                    {
                        IsHidden = (((CNS2PairColumn)iPair).NodeFirst ?? ((CNS2PairColumn)iPair).NodeSecond).Hidden;
                    }
                    else
                        IsHidden = false;
                }
                else
                    IsHidden = false;

                switch (indMode)
                {
                    case ServerModeInd.UseSourceAndTargetState:
                        // spec_case means the parent table has no first node; such columns are
                        // NotAltered, and New is built from the second node.
                        bool spec_case = (iPair.Parent.NodeFirst == null);

                        if (spec_case)
                        {
                            m_State = ObjStateInd.NotAltered;
                        }
                        else
                        {
                            m_State = SwitchState(iPair.GetCompareStatus(), bDirection);
                        }

                        if (null != iPair.NodeSecond)
                        {
                            m_Old = new ColumnParms(iPair.NodeSecond);
                        }
                        if ((null != iPair.NodeFirst) || (spec_case))
                        {
                            m_New = new ColumnParms(iPair.NodeFirst ?? iPair.NodeSecond);
                        }

                        // When the parent table has no pending change, or is being created and
                        // neither the column nor the table has a second node, New is replaced by
                        // Old and the state forced to NotAltered. In the created case, both end up
                        // null.
                        if (!(
                          iPair.Parent.WillAltered || iPair.Parent.WillCreated ||
                          iPair.Parent.WillDropped || iPair.Parent.WillOmitCreated ||
                          iPair.Parent.WillOmitDropped) ||
                          ((iPair.NodeSecond == null) && (iPair.Parent.NodeSecond == null) && (iPair.Parent.WillCreated)))
                        {
                            m_New = m_Old;

                            m_State = ObjStateInd.NotAltered;
                        }

                        break;
                    case ServerModeInd.UseTargetStateOnly:

                        // Manage modes other than None and Both give NotAltered with Old and New
                        // as the same target-node parameters. Only when the target node is missing
                        // does the Mixed fallback take both sides from the source node.
                        if ((iPair.RootManager.ManageMode != ManageModeInd.None) &&
                            (iPair.RootManager.ManageMode != ManageModeInd.Both))
                        {
                            m_State = ObjStateInd.NotAltered;
                            if (null != iPair.GetTarget(bDirection))
                            {
                                m_New = new ColumnParms(iPair.GetTarget(bDirection));
                            }

                            m_Old = m_New;

                            if ((m_Old == null) && (m_New == null) && (m_New == null)
                                && (iPair.RootManager.ManageMode == ManageModeInd.Mixed))
                            {

                                if (null != iPair.GetSource(bDirection))
                                {
                                    m_Old = new ColumnParms(iPair.GetSource(bDirection));
                                }
                                if (null != iPair.GetTarget(bDirection))
                                {
                                    m_New = new ColumnParms(iPair.GetTarget(bDirection));
                                }
                                if (m_Old != null)
                                {
                                    m_New = m_Old;
                                }
                            }
                        }
                        else if (reverseToBackup == ReverseToBackup.NoSqlCreated)
                        {
                            // In NoSqlCreated mode, a column being created in Both mode mirrors
                            // its first node on both sides as NotAltered. Otherwise the state
                            // comes from the compare status, with Old from the source and New from
                            // the target.
                            if ((iPair.GetCompareStatus() == CompareStatus.WillCreated) &&
                            (iPair.RootManager.ManageMode == ManageModeInd.Both))
                            {
                                m_State = ObjStateInd.NotAltered;
                                if (null != iPair.NodeFirst)
                                {
                                    m_New = new ColumnParms(iPair.NodeFirst);
                                }

                                m_Old = m_New;
                            }
                            else
                            {
                                m_State = SwitchState(iPair.GetCompareStatus(), bDirection);
                                if (null != iPair.GetSource(bDirection))
                                {
                                    m_Old = new ColumnParms(iPair.GetSource(bDirection));
                                }
                                if (null != iPair.GetTarget(bDirection))
                                {
                                    m_New = new ColumnParms(iPair.GetTarget(bDirection));
                                }
                            }
                        }
                        else
                        {
                            // Remaining None and Both cases use the compare status, with Old from
                            // the direction's source node and New from its target node.
                            m_State = SwitchState(iPair.GetCompareStatus(), bDirection);

                            if (null != iPair.GetSource(bDirection))
                            {
                                m_Old = new ColumnParms(iPair.GetSource(bDirection));
                            }

                            if (null != iPair.GetTarget(bDirection))
                            {
                                m_New = new ColumnParms(iPair.GetTarget(bDirection));
                            }
                        }

                        break;
                }
            }

            #endregion

        }

        #endregion
    }
}
