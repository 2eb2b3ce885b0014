/*
 * Represents one compared pair of DB2 tables, one node from each side, and produces the DDL and
 * utility scripts that bring one side in line with the other. Script generation flows through an
 * IScriptBuilder whose Direction decides which node is the source and which is the target. Helpers
 * switch the builder to MastAfter mode or set modifiers on it, and they restore both in finally
 * blocks. Fill caches whether the two bodies match, and RecreateNeedToAlter combines that cache
 * with option settings and server versions to choose between altering and recreating. Data copy,
 * RUNSTATS, REORG and CHECK DATA scripts are delegated to the DB2 utility wrapper, while
 * server-specific create, alter and drop steps come from derived classes through the abstract
 * members.
 */
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel.Base;
using DorleRia.Schema.DB2.DBModel.Properties;
using Quest.Toad.DB2Utility;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>
    /// Abstract base for table pairs. Derived classes supply the server-specific abstract members:
    /// creation, alter, drop, refresh, tablespace comparison, rebind and check-data decisions.
    /// </summary>
    public abstract class CNS2PairTable : CNS2PairWithConstraints<CNS2Table, CNS2PairSchema>, IDB2UtilityAdditionalParams, IScriptRunStats, IScriptData, IScriptReorg, ICheckData
    {
        /// <summary>
        /// Set by Fill. It is true only when both nodes exist and TextsCompare finds their Body
        /// texts equal. RecreateNeedToAlter reads it for pairs that are not a base/query mix, so
        /// Fill must run first; otherwise the default false forces recreation.
        /// </summary>
        bool m_bBodiesEqual;
        /// <summary>
        /// Backing field for DisableDataPreservation. AfterSourceObjectRecreation copies it from
        /// the temporary pair so the setting survives recreation.
        /// </summary>
        bool m_bDisableDataPreservation;
        /// <summary>
        /// Cached temporary table name. AfterSourceObjectRecreation copies it from the temporary
        /// pair, so a name chosen before recreation stays available afterwards.
        /// </summary>
        protected internal string m_sTempTableNameCache;

        /// <summary>
        /// True only when both servers are of the same family (both UDB or both z/OS) and the
        /// DataMigrationWithoutUtilities option is off; mixed pairs always get false.
        /// ScriptImportFromTarget and ScriptExportFromTarget use it to choose between the utility
        /// wrapper and TempData.
        /// </summary>
        protected bool UseUtilites
        {
            get
            {
                if (PairServType == PairServerTypeInd.BothUDB && !RootManager.PLSettings.GetBoolean(PlOptionIdx.DataMigrationWithoutUtilities))
                    return true;
                if (PairServType == PairServerTypeInd.BothZOS && !RootManager.PLSettings.GetBoolean(PlOptionIdx.DataMigrationWithoutUtilities))
                    return true;
                return false;
            }
        }

        #region Scripts for Export/Import/Load/Reorg/CheckData
        public string ScriptCheckData()
        {
            // For z/OS pairs the table is taken from the first node, or from the second when the
            // first is absent. If that table lives in an implicit tablespace, a SQL comment line
            // is returned instead of a CHECK DATA script. Every other case goes to the wrapper
            // with this pair alone, using the target state only.
            if (this is CNS2PairTable_ZOS)
            {
                // The 'as' cast yields null for a node that is not a z/OS table, and the null
                // check then lets execution fall through to the wrapper call.
                var t = (NodeFirst == null ? NodeSecond : NodeFirst) as CNS2Table_ZOS;
                if (t!= null && t.TablespaceImplicit)
                    return
                        $"\r\n-- CHECKDATA for table {t.ParentSchema.NameQuoted}.{t.NameQuoted} stored in an implicit tablespace can not be generated\r\n\r\n";
            }
            return ToadDB2UtilityWrapper.CheckData(new List<ICNSPair> { this }, true, ToadDB2UtilityWrapper.ServerModeInd.UseTargetStateOnly);
        }

        public bool NeedCheckData
        {
            // The && short-circuits, so the derived CheckData is never consulted when the first
            // node is absent, and the result is then false.
            get { return NodeFirst != null && CheckData(); }
        }

        /// <summary>
        /// Plain flags with no logic of their own. This class only stores them through the
        /// properties below.
        /// </summary>
        private bool m_bNeedsDataBackUp;
        private bool m_bIndentyColumns;

        public bool NeedsDataBackUp
        {
            get { return m_bNeedsDataBackUp; }
            set { m_bNeedsDataBackUp = value; }
        }

        public bool IndentyColumns
        {
            get { return m_bIndentyColumns; }
            set { m_bIndentyColumns = value; }
        }
        
        #endregion

        #region handling of export and import

        /// <summary>
        /// Export names and unload data set list are stored as given. This class neither fills nor
        /// reads them beyond these accessors.
        /// </summary>
        private IDictionary<string, string> m_sExportName;
        private ArrayList m_unloadDsnList;

        public IDictionary<string, string> ExportName
        {
            get { return m_sExportName; }
            set { m_sExportName = value; }
        }

        public ArrayList UnloadDSN
        {
            get { return m_unloadDsnList; }
            set { m_unloadDsnList = value; }
        }

        #endregion

        #region protected
        /// <summary>
        /// Created lazily by the getter below, so reading ExtractionData never dereferences null.
        /// The returned text is whatever has been appended to this builder, possibly by derived
        /// code.
        /// </summary>
        protected IScriptBuilder m_ExtractionData;

        public string ExtractionData
        {
            get
            {
                // First read creates an empty builder. Later reads return the accumulated script
                // from the same instance.
                if (m_ExtractionData == null)
                {
                    m_ExtractionData = new ScriptBuilder();
                }
                return m_ExtractionData.BuiltScript;
            }
        }
        #endregion

        #region protected
        /// <summary>
        /// Lazily created by AlterIdentityColumnScript. ScriptAfterData reads it with a
        /// null-conditional instead, which does not create the builder and falls back to an empty
        /// string.
        /// </summary>
        protected IScriptBuilder m_AlterIdentityColumn;

        public string AlterIdentityColumnScript
        {
            get
            {
                if (m_AlterIdentityColumn == null)
                {
                    m_AlterIdentityColumn = new ScriptBuilder();
                }                
                return m_AlterIdentityColumn.BuiltScript;
            }
        }
        #endregion
        internal abstract void SettingUpUtiliyDirection(bool Direction);

        protected bool CanOmitDrop(IScriptBuilder iSB)
        {
            // In code-view compare mode the drop is never omitted.
            if (RootManager.ManageMode == ManageModeInd.QuestCodeViewCompareMode)
            {
                return false;
            }

            // The source-side table for this direction. Without one, the method returns false.
            var iTable = GetSource(iSB.Direction);

            if (iTable != null)
            {
                // Looks through the table's references for a tablespace pair that will itself be
                // recreated in this direction.
                foreach (ICNSNode node in iTable.References)
                {
                    ICNSPair iPair = FindPair(node.FullID);

                    if (iPair != null && iPair.ItemType == SQLObject.eTablespace && iPair.RecreateNeedToAlter(iSB.Direction))
                    {
                        // The tablespace must be the table's own one. A table with no tablespace
                        // id accepts any recreated tablespace pair it references.
                        if (iTable.TablespaceId == null || iTable.TablespaceId.Equals(iPair.GetSource(iSB.Direction).FullID))
                        {                            
                            var table_UDB = iTable as CNS2Table_UDB;

                            if (table_UDB != null)
                            {
                                // A partitioned UDB table still needs its own drop, so false is
                                // returned. Any other match, including z/OS tables, returns true.
                                if (table_UDB.Partitioning.IsExists)
                                    return false;
                            }
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Block keys for table scripts. Members are passed through ToString() as the block name in
        /// iSB.Append and AppendFormat (for example ColumnsRemarks, Refresh, Optimization,
        /// Maintenance), and IsTabOptionIgnored maps some of them to option flags.
        /// </summary>
        protected internal enum BlockInd
        {
            _beginTableCreation,
            SetSQLID,
            SetSchema,
            SetPath,
            Header, RowType, Under, Hierarchy,
            _beforeColumnsDefinition,
            _afterColumnsDefinition,
            _beforeKeysDefinition,
            _afterKeysDefinition,
            ColDefinitionEnd,

            TableColumnList,
            Staging, As, MqtBody, DataInitiallyDeferred, Refresh, Optimization, Maintenance, DistributedByReplication,
            
            Patitioning, PatitioningKey,
            PreserveOnCommit, PreserveOnRollback,
            
            Restrict,
            
            Tablespace, Cycled, TablespaceIndex, TablespaceLong,
            
            SecPolicy,
            
            Auxilary,
            
            EditProc, ValidProc,
            
            Audit,
            
            ObjId,
            
            DataCaptureCreate,
            
            OrganizeByInsertTime, 
            RowCompression,
            ValueCompression,

            KeySequence_Header,
            KeySequence_Columns_EndDef,
            KeySequence_Overflow,
            KeySequence_PCTFree,

            DimensionsBegin,
            DimensionsEnd,

            VolatileCreate,
            LoggedCreate,
            Bufferpool,
            MemberCluster,
            TrackMod,
            Cardinality,
            AppendProcessing,
            Encoding,

            Logging, Options,
            TabOptEnd,

            SetIntegrity,

            AlterBegin,
            DataCapture,
            PCTFree,
            LockSize,            
            AppendMode,
            Volatile,
            AlterEnd,
            Comments,
            Label,
            ColumnsRemarks,
            ColumnsLabels,
            ResetSQLID,
            ResetSchema,

            CloneTable,
            ExternalTable,

            _endTableCreation, 
        }

        ICNSOffsetBlock_States GetFullIDsStates(DorleRia.Schema.Common.PlInterfaces.NodeId iID1, DorleRia.Schema.Common.PlInterfaces.NodeId iID2)
        {
            // Compares two node ids through the mapper. Both present gives szEqual when they are
            // mapped or equal, and szDifferent otherwise. Exactly one present gives
            // szAbsentInTarget, whichever side it is. Both null gives szEqual.
            if (iID1 != null)
            {
                if (iID2 != null)
                {
                    if (!RootManager.Mapper.AreMappedOrEqual(iID1, iID2, null))
                    {
                        return ICNSOffsetBlock_States.szDifferent;
                    }
                    else
                    {
                        return ICNSOffsetBlock_States.szEqual;
                    }
                }
                else
                {
                    return ICNSOffsetBlock_States.szAbsentInTarget;
                }
            }
            else
            {
                if (iID2 != null) return ICNSOffsetBlock_States.szAbsentInTarget;
                else
                    return ICNSOffsetBlock_States.szEqual;
            }
        }

        #region Columns - internal methods for auxilary usage

        /// <summary>
        /// Builds one COMMENT ON statement that carries all column comments. Nothing is appended
        /// when no eligible column has a comment.
        /// </summary>
        protected void ScriptCreateColumnsComments(IScriptBuilder iSB, bool bAlterThroughRecreate, string sTableNameQu,
            ArrayList list_Columns)
        {
            //I/O variables
            CNS2Table sourceTable;
            CNS2Table targetTable = GetTarget(iSB.Direction);

            //local variables
            bool filter_PopulateSourceTableWithColumnsFromTarget;
            // When recreating to alter with CreateCommentsForColumns on, comments come from the
            // source table being recreated, filtered to columns that still exist in the target.
            // Otherwise they come from the target table unfiltered.
            if (bAlterThroughRecreate && RootManager.PLSettings.GetBoolean(
                    DorleRia.Schema.Common.PlInterfaces.PlOptionIdx.CreateCommentsForColumns))
            //   COMMENTS version for alter column
            {
                filter_PopulateSourceTableWithColumnsFromTarget = true;
                sourceTable = GetSource(iSB.Direction); //table that is beeing recreated
            }
            else
            {
                filter_PopulateSourceTableWithColumnsFromTarget = false;
                sourceTable = GetTarget(iSB.Direction);
            }

            // The zero here is only the StringBuilder's initial capacity; it grows as needed.
            var baseLength = 0;
            System.Text.StringBuilder sbComments = new System.Text.StringBuilder(baseLength);

            foreach (CNS2Column fromColumn in sourceTable.Columns)
            {
                if (filter_PopulateSourceTableWithColumnsFromTarget)
                {
                    // A null lookup by name means the target has no such column, so its source
                    // comment would refer to a column that is gone.
                    if (targetTable.Columns[fromColumn.Name] == null)
                        continue;    // column doesn't exist in target table
                }

                if (string.IsNullOrEmpty(fromColumn.Comments)) continue;

                // Single quotes are doubled for SQL. A comment O'Brien becomes 'O''Brien'. Each
                // entry ends with a comma, which is trimmed once after the loop.
                sbComments.AppendFormat("\r\n\t{0} IS '{1}',",
                    Quote(fromColumn.Name), fromColumn.Comments.Replace("'", "''"));
            }

            if (sbComments.Length > 0)
            {
                // The schema always comes from the target table's FullID, even when the comments
                // came from the source table. Example: entries for ID and NAME give COMMENT ON
                // schema.table ( ID IS 'Key', NAME IS 'x' ) followed by the statement delimiter.
                iSB.Append(BlockInd.ColumnsRemarks.ToString(),
                    string.Format("COMMENT ON {0}.{1} ( {2} )",
                        Quote(targetTable.FullID.SchemaName),
                        sTableNameQu,
                        sbComments.ToString().TrimEnd(',')) + StatementDelimiter);
            }
        }

        #endregion //Columns - internal methods for auxilary usage

        #region Drop
        public override string ScriptDrop(DorleRia.Schema.Common.PlInterfaces.IScriptBuilder iSB)
        {
            // A plain drop passes no temporary table name to the derived drop logic.
            return ScriptDropTable(iSB, null);
        }
        #endregion

        #region Alter
        public override string ScriptAlter(DorleRia.Schema.Common.PlInterfaces.IScriptBuilder iSB)
        {
            // The return value of ScriptAlterTable is ignored. The result is whatever the builder
            // has accumulated, including text that was there before this call.
            ScriptAlterTable(iSB);
            return iSB.BuiltScript;
        }
        #endregion Alter

        protected abstract string ScriptDropTable(IScriptBuilder iSB, string sTempTableNameQuoted);

        protected abstract string ScriptRefreshTable(IScriptBuilder iSB);

        protected abstract string ScriptAlterTable(IScriptBuilder iSB);

        internal abstract bool AreTablespacesDifferent(bool bDirection);

        #region FieldsAndValues
        protected void GetFieldsAndValues(DorleRia.Schema.Common.PlInterfaces.IScriptBuilder iSB, out string sFields, out string sValues)
        {
            // Produces matching comma-separated field and value lists from the column pairs for
            // this direction. Both outputs are null when no column contributes.
            System.Text.StringBuilder sbldrFields = new System.Text.StringBuilder();
            System.Text.StringBuilder sbldrValues = new System.Text.StringBuilder();
            List<string> availableFields = new List<string>();
            List<string> emptyNotNullFields = new List<string>();

            foreach (CNS2PairColumn iPair in Columns)
            {
                CNS2Column iSrcCol = iPair.GetSource(iSB.Direction);
                CNS2Column iDstCol = iPair.GetTarget(iSB.Direction);

                // Recorded before the skip below, so target-only NOT NULL columns without a
                // default are tracked too and can be reported as unpopulated.
                if (iDstCol != null && iDstCol.NotNullable && iDstCol.DataDefault == null)
                    emptyNotNullFields.Add(iDstCol.Name);
                if (iSrcCol == null || iDstCol == null)
                    continue;
                if (iSrcCol != null && iDstCol != null)
                {
                    // When only one side is a ROW type, the columns are not treated as matching
                    // and the pair is skipped.
                    if ((iSrcCol.Datatype.TypeInd == DataTypeInd.dtROW) != (iDstCol.Datatype.TypeInd == DataTypeInd.dtROW))
                    {
                        continue; //typed tables are not full column match
                    }
                }

                #region Script column definition
                string sField;
                string sValue;

                // Each column pair formats its own field and value text. Empty strings mean that
                // side contributes nothing.
                iPair.GetFieldsAndValues(iSB, out sField, out sValue, null, null, null, false);

                // A column counts as populated only when both its field and value texts are
                // non-empty.
                if (sField != string.Empty && sValue != string.Empty)
                    availableFields.Add(iSrcCol.Name);

                if (sField != string.Empty)
                {
                    // Trailing commas from the column text are trimmed and ", " is appended as the
                    // separator. Fields ID and NAME build "ID, NAME, ".
                    sbldrFields.Append(DorleRia.Schema.Common.Pl.CNSTextHelper.TrimEndCommas(sField) + ", ");
                }

                if (sValue != string.Empty)
                {
                    sbldrValues.Append(DorleRia.Schema.Common.Pl.CNSTextHelper.TrimEndCommas(sValue) + ", ");
                }
                #endregion Script column definition
            }

            CNS2Table sourceTable = GetSource(iSB.Direction);

            // The warning applies only in code-view compare mode, when the source table generates
            // DML and empty data for missing columns is not enabled.
            if (RootManager.ManageMode == ManageModeInd.QuestCodeViewCompareMode &&
                sourceTable.ShouldGenerateDml &&
                !RootManager.PLSettings.GetBoolean(DorleRia.Schema.Common.PlInterfaces.PlOptionIdx.CreateEmptyDataForMissingColumnsInInsert))
            {
                CNS2Table targetTable = GetTarget(iSB.Direction);
                foreach (var currentField in emptyNotNullFields)
                {
                    if (!availableFields.Contains(currentField))
                    {
                        // An empty name is reported when there is no target table.
                        string targetName = "";
                        if (targetTable != null)
                            targetName = targetTable.Name;

                        iSB.AddMessage(string.Format(Properties.Resources.PrintSQL_CantInsertEmptyDataToNotNull,
                            targetName,
                            currentField));
                    }
                }
            }

            //remove last commas
            if (sbldrFields.Length > 0)
            {
                // Drops the final two-character separator. "ID, NAME, " has length 10, so
                // Remove(8, 2) leaves "ID, NAME".
                sFields = sbldrFields.Remove(sbldrFields.Length - ", ".Length, ", ".Length).ToString();
            }
            else
            {
                sFields = null;
            }
            if (sbldrValues.Length > 0)
            {
                sValues = sbldrValues.Remove(sbldrValues.Length - ", ".Length, ", ".Length).ToString();
            }
            else
            {
                sValues = null;
            }
        }
        #endregion

        #region anpr
        internal static string GenerateTempName(string sName)
        {
            // Example: ORDERS gives TMP_ORDERS_ followed by five generated characters, so repeated
            // calls for one name normally produce different names.
            return string.Format("TMP_{0}_{1}", sName, CNSTextHelper.GenerateRandomChars(5));
        }

        private bool IsTabOptionIgnored(BlockInd tableOption)
        {
            // Maps a table-option block to the option flag that governs it. LockSize is decided by
            // IgnoreLockSize, Comments and ColumnsRemarks share one option, and any block not
            // listed returns false.
            switch (tableOption)
            {
                case BlockInd.Logging:
                    return RootManager.PLSettings.GetBoolean(PlOptionIdx.CompareTableLogging);
                case BlockInd.LockSize:
                    return IgnoreLockSize();
                case BlockInd.DataCapture:
                    return RootManager.PLSettings.GetBoolean(PlOptionIdx.CompareDataCapture);
                case BlockInd.PCTFree:
                case BlockInd.AppendMode:
                case BlockInd.Volatile:
                case BlockInd.RowCompression:
                case BlockInd.ValueCompression:
                    return RootManager.PLSettings.GetBoolean(PlOptionIdx.CreateComplexTableChanges);
                case BlockInd.Tablespace:
                case BlockInd.TablespaceIndex:
                case BlockInd.TablespaceLong:
                    // Tablespace blocks count as ignored when CreateChangedTableSpace is on, or
                    // when tablespaces are not managed at all.
                    return RootManager.PLSettings.GetBoolean(PlOptionIdx.CreateChangedTableSpace) || !RootManager.PLSettings.GetBoolean(PlOptionIdx.ManageTablespaces);
                case BlockInd.Restrict:
                    return RootManager.PLSettings.GetBoolean(PlOptionIdx.CompareRestrictOnDrop);
                case BlockInd.Comments:
                    return RootManager.PLSettings.GetBoolean(PlOptionIdx.CreateCommentsForColumns);
                case BlockInd.ColumnsRemarks:
                    return RootManager.PLSettings.GetBoolean(PlOptionIdx.CreateCommentsForColumns);
                default:
                    return false;
            }
        }
        #endregion

        internal bool IgnoreLockSize()
        {
            // Applies only when both nodes are UDB tables; any other pair returns false before the
            // settings are consulted.
            if (!(NodeFirst is CNS2Table_UDB) || !(NodeSecond is CNS2Table_UDB))
                return false;

            if (RootManager.ServerFirst == null || RootManager.ServerSecond == null)
                return false;

            // The IgnoreLockSizeOption setting forces true regardless of versions.
            if (RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreLockSizeOption))
                return true;

            int nFirstVersion = RootManager.ServerFirst.Connection.ServerVersion.Major;
            int nSecondVersion = RootManager.ServerSecond.Connection.ServerVersion.Major;
            // Servers of the same major version never ignore lock size.
            if (nFirstVersion == nSecondVersion)
                return false;

            // Ignored when one side uses BLOCKINSERT and the other server's major version is below
            // 9. Example: first table BLOCKINSERT on 10, second server 8, gives true. First server
            // 9 and second server 10 with no BLOCKINSERT gives false.
            if (((CNS2Table_UDB) NodeFirst).LockSize == CNS2Table_UDB.LockSizeInd.BLOCKINSERT && nSecondVersion < 9)
                return true;
            if (((CNS2Table_UDB) NodeSecond).LockSize == CNS2Table_UDB.LockSizeInd.BLOCKINSERT && nFirstVersion < 9)
                return true;
            return false;
        }

        protected void ScriptMqtParms(IScriptBuilder iSB, bool bAlter)
        {
            // Appends the trailing clauses of a query-type table. In alter mode with no source
            // table nothing is written, and clauses are added only where source and target differ.
            CNS2Table sourceTable = GetSource(iSB.Direction);
            if (bAlter && sourceTable == null)
            {
                return;
            }

            CNS2Table targetTable = GetTarget(iSB.Direction);
            if (targetTable != null && targetTable.Type == CNS2Table.TypeInd.Query)
            {
                // WITH NO DATA tables get copy clauses instead of REFRESH, optimization and
                // maintenance clauses.
                if (targetTable.WithNoData)
                {
                    iSB.Append("\r\n  WITH NO DATA");
                    // z/OS tables with CopyUsingTypeDefaults get USING TYPE DEFAULT. Otherwise
                    // INCLUDING or EXCLUDING COLUMN DEFAULTS is written only when the nullable
                    // flag has a value: true gives "IN", false gives "EX", and null writes
                    // nothing.
                    if (targetTable.DBType == DorleRia.Schema.Common.PlInterfaces.DBInd.zOSDB2
                        && ((CNS2Table_ZOS)targetTable).CopyUsingTypeDefaults)
                        iSB.Append("\r\n  USING TYPE DEFAULT");
                    else
                    {
                        if (targetTable.CopyIncludingDefaults != null)
                            iSB.AppendFormat(null, "\r\n  {0}CLUDING COLUMN DEFAULTS",
                                (bool)(targetTable.CopyIncludingDefaults == true) ? "IN" : "EX");
                    }
                    // Same IN/EX pattern for identity attributes, also skipped when the value is
                    // null.
                    if (targetTable.CopyIncludingIdentity != null)
                        iSB.AppendFormat(null, "\r\n  {0}CLUDING IDENTITY COLUMN ATTRIBUTES",
                            (bool)(targetTable.CopyIncludingIdentity == true) ? "IN" : "EX");
                }
                else
                {
                    // REFRESH is written only on create, never when altering.
                    if (!bAlter)
                    {
                        iSB.AppendFormat(BlockInd.Refresh.ToString(), "\r\n  REFRESH {0}", targetTable.RefreshImmediate ? "IMMEDIATE" : "DEFERRED");
                    }
                    // On create the optimization clause is always written. On alter it is written
                    // only when the flag differs between source and target.
                    if (!bAlter || sourceTable.Optimized != targetTable.Optimized)
                    {
                        iSB.AppendFormat(BlockInd.Optimization.ToString(), "\r\n  {0}ABLE QUERY OPTIMIZATION", targetTable.Optimized ? "EN" : "DIS");
                    }
                    // On create a NO_TYPE maintenance is omitted. On alter the clause is
                    // considered for any value but written only when it differs.
                    if (bAlter || targetTable.Maintenance != CNS2Table.MaintenanceInd.NO_TYPE)
                    {
                        if (!bAlter || sourceTable.Maintenance != targetTable.Maintenance)
                        {
                            // REPLICATION is written only for an IBMDB2 target whose actual server
                            // version is strictly above 10.5.4. A target at exactly 10.5.4 gets no
                            // clause, 11.1 gets MAINTAINED BY REPLICATION, and every other
                            // maintenance type is written unconditionally.
                            if (targetTable.Maintenance != CNS2Table.MaintenanceInd.REPLICATION || ((targetTable.DBType == DorleRia.Schema.Common.PlInterfaces.DBInd.IBMDB2 && ActualTargetServerVersion(iSB).CompareTo(new DorleRia.Schema.Common.Pl.CNSVersion(10, 5, 4)) > 0)))
                            {
                                iSB.AppendFormat(BlockInd.Maintenance.ToString(), "\r\n  MAINTAINED BY {0}", targetTable.Maintenance);
                            }
                        }
                    }
                }
            }
        }

        public override string ScriptRefresh(DorleRia.Schema.Common.PlInterfaces.IScriptBuilder iSB)
        {
            return ScriptRefreshTable(iSB);
        }

        protected static void ScriptCreateRequeredIndexProcess(IScriptBuilder iSB , string sTempTableName, bool bCreateTempIndex, string sIndexName, ICNSPair iPairIndex)
        {
            // Saves any existing CreateRequiredIndexesModifier value and then clears it, so the
            // finally block can restore the caller's state after the nested index scripting.
            bool bPrevCreateDefModifier = iSB.IsModifierPresent(ScriptModifier.CreateRequiredIndexesModifier);
            object oPrevModifierState = bPrevCreateDefModifier ? iSB.GetModifier(ScriptModifier.CreateRequiredIndexesModifier) : null;
            iSB.ClearModifier(ScriptModifier.CreateRequiredIndexesModifier);

            // Index statements are scripted in MastAfter mode; RestoreOldBuildMode in finally
            // undoes this even when scripting throws.
            iSB.SetNewBuildMode(ScriptBuildMode.MastAfter);
            try
            {
                if (sTempTableName != null)
                    iSB.SetModifier(ScriptModifier.TempTableName, sTempTableName);                
                // In temp-index mode, creation is tagged with a freshly generated temporary index
                // name and nothing is dropped.
                if (bCreateTempIndex)
                {
                    iSB.SetModifier(ScriptModifier.CreateRequiredIndexesModifier, GenerateTempName(sIndexName));
                }
                else
                {
                    // The recreated-dependants modifier may be absent, in which case this is null
                    // and no index is excluded by it.
                    List<NodeId> lstRecreatedDependants = iSB.GetModifier(ScriptModifier.RecreatedDependants) as List<NodeId>;
                    ICNSNode index = iPairIndex.GetTarget(iSB.Direction);
                    // The existing index is dropped first only when it exists on the source side,
                    // when either its references or the index itself need no recreation, when a
                    // temporary table name is given, and when the index is not already listed as a
                    // recreated dependant.
                    if (iPairIndex.GetSource(iSB.Direction) != null
                        && (!((CNSPair)iPairIndex).RecreateReferencesNeedToAlter(iSB.Direction) || !iPairIndex.RecreateNeedToAlter(iSB.Direction))
                        && sTempTableName != null && (lstRecreatedDependants == null || !lstRecreatedDependants.Contains(index.FullID)))
                    {
                        iPairIndex.ScriptDrop(iSB);
                    }
                }

                iPairIndex.ScriptCreate(iSB);
            }
            finally
            {
                // TempTableName is cleared rather than restored, so a value a caller had set
                // before this call does not survive it. The index modifier is put back to its
                // saved state.
                iSB.ClearModifier(ScriptModifier.TempTableName);
                if (bPrevCreateDefModifier)
                    iSB.SetModifier(ScriptModifier.CreateRequiredIndexesModifier, oPrevModifierState);
                else
                    iSB.ClearModifier(ScriptModifier.CreateRequiredIndexesModifier);

                iSB.RestoreOldBuildMode();
            }
        }
        /// <summary>Scripts create indexes used in the table definitions</summary>
        protected void ScriptCreateRequiredIndexes(IScriptBuilder iSB, string sTempTableName, bool bCreateTempIndex)
        {
            // Works only under a database parent, since index pairs are looked up there; without
            // one nothing is scripted.
            List<NodeId> lstProcessedIndexes = new List<NodeId>();

            var db = (CNS2PairDatabase)GetParent(SQLObject.eDatabase);
            if (db != null)
            {
                foreach(ICNSPair cnsPair in Constraints)
                {
                    CNS2Constraint constraint = (CNS2Constraint)cnsPair.GetTarget(iSB.Direction);
                                      
                    // Only target-side primary keys and unique constraints are considered, because
                    // they carry a backing index id.
                    if (constraint != null && (constraint.ItemType == SQLObject.ePrimaryKey || constraint.ItemType  == SQLObject.eUniqueConstraint))
                    {

                        NodeId indexId = constraint.GetIndexID();

                        // In interactive compare mode the index id is translated through the
                        // mapper before the lookup.
                        if (RootManager.ManageMode == ManageModeInd.InteractiveCompareMode)
                            indexId = RootManager.Mapper.GetMappedOrEqual(indexId, null);

                        // Constraints whose index id is null, or null after mapping, are skipped.
                        if(indexId == null || lstProcessedIndexes.Contains(indexId))
                            continue;

                        ICNSPair iPairIndex = db.FindPair(indexId);

                        if (iPairIndex != null)
                        {
                            ScriptCreateRequeredIndexProcess(iSB, sTempTableName, bCreateTempIndex, indexId.Name, iPairIndex);                            
                        }
                    }
                }
            }
        }
        #region AlterTableMethods
        protected void ScriptAlterTableDropConstraints(IScriptBuilder iSB)
        {
            // Drops are scripted in MastAfter mode, restored in finally. Only constraints that
            // differ, exist on the source side and need recreation are dropped; in Rename mode
            // foreign keys are left alone.
            iSB.SetNewBuildMode(ScriptBuildMode.MastAfter);
            try
            {
                foreach (ICNSPair iPair in Constraints)
                {
                    if (iPair.GetCompareStatus() != CompareStatus.szEqual)
                    {
                        ICNSNode iObjSource = iPair.GetSource(iSB.Direction);

                        if (iObjSource != null)
                        {
                            if (iSB.GenerationMode != ScriptGenerationMode.Rename || iObjSource.ItemType != SQLObject.eForeignKey)
                            {

                                // Constraints listed in the AlterTableCreateDependantsModifier are
                                // skipped here, because ScriptAlterTableCreateConstraints
                                // recreates them.
                                if (iSB.GenerationMode == ScriptGenerationMode.Rename && iSB.IsModifierPresent(ScriptModifier.AlterTableCreateDependantsModifier))
                                {
                                    IList<NodeId> lstForeignKeys = (IList<NodeId>)iSB.GetModifier(ScriptModifier.AlterTableCreateDependantsModifier);
                                    if (lstForeignKeys.Contains(iObjSource.FullID))
                                        continue; //will be created because referenced column will be recreated by adding primary key
                                }
                                if (iPair.RecreateNeedToAlter(iSB.Direction))
                                {
                                    iPair.ScriptDrop(iSB);
                                    // Each drop is followed by a builder checkpoint before the
                                    // next constraint.
                                    iSB.Checkpoint();
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                iSB.RestoreOldBuildMode();
            }
        }
        /// <summary>Scripts Alter Table blocks via autoadding</summary>
        protected void ScriptAlterTableCreateConstraints(IScriptBuilder iSB)
        {
            // Discards the key flag and appends the separately built constraint script to iSB.
            // That append happens after the inner call has already restored the build mode.
            bool bDummy;
            IScriptBuilder iDummy;
            ScriptAlterTableCreateConstraints(iSB, out bDummy, out iDummy);
            iSB.Append(iDummy);
        }

        protected void ScriptAlterTableCreateConstraints(IScriptBuilder iSB, out bool bPUKeyCreated, out IScriptBuilder iSBConstraintsCreate)
        {
            // Creation text goes into a builder copied from iSB's properties, so the caller
            // decides where it is placed.
            iSB.SetNewBuildMode(ScriptBuildMode.MastAfter);
            try
            {
                // Starts true and is overwritten after every ScriptCreate with whether that
                // constraint is a primary key or unique constraint. It therefore reflects only the
                // last created constraint, and stays true when nothing is created.
                bPUKeyCreated = true;
                iSBConstraintsCreate = iSB.CopyProperties();

                foreach (ICNSPair iPair in Constraints)
                {
                    // In Rename mode foreign keys are neither created nor altered here.
                    if (iSBConstraintsCreate.GenerationMode != ScriptGenerationMode.Rename || iPair.ItemType != SQLObject.eForeignKey)
                    {
                        var bContinue = false;
                        var objSource = iPair.GetSource(iSB.Direction);
                        // Dependants listed in the modifier are forced through creation even when
                        // they compare equal.
                        if ((objSource != null) && iSB.GenerationMode == ScriptGenerationMode.Rename && iSB.IsModifierPresent(ScriptModifier.AlterTableCreateDependantsModifier))
                        {
                            IList<NodeId> lstForeignKeys = (IList<NodeId>)iSB.GetModifier(ScriptModifier.AlterTableCreateDependantsModifier);
                            if (lstForeignKeys.Contains(objSource.FullID))
                                bContinue = true; //will be created because referenced column will be recreated by adding primary key
                        }
                        if (bContinue || iPair.GetCompareStatus() != CompareStatus.szEqual)
                        {
                            // Constraints needing recreation are created again; other differing
                            // ones are altered in place. Both go into the copy builder, not iSB.
                            if (bContinue || iPair.RecreateNeedToAlter(iSB.Direction))
                            {
                                iPair.ScriptCreate(iSBConstraintsCreate);
                                bPUKeyCreated = (iPair.ItemType == SQLObject.ePrimaryKey || iPair.ItemType == SQLObject.eUniqueConstraint);
                            }
                            else
                                iPair.ScriptAlter(iSBConstraintsCreate);
                        }
                    }
                }
            }
            finally
            {
                iSB.RestoreOldBuildMode();
            }
        }
        #endregion

        public abstract bool NeedsRebind(bool bDirection);

        public override bool NeedsToGatherReferences(bool Direction)
        {
            // Returns true as soon as any column pair needs recreation because of its
            // dependencies.
            foreach (CNS2PairColumn currentPairColumn in Columns)
            {
                if (currentPairColumn.RecreateBasedOnDependenciesNeedToAlter(Direction))
                {
                    return true;
                }
            }
            return false;
        }

        public override bool SpecificRecreationNeedsToAlter(bool Direction)
        {
            // True only when some column pair needs dependency-based recreation and the source
            // table is referenced by a Query or Staging table on the source side. The referencing
            // tables are scanned again for each such column.
            CNS2Table sourceTable = GetSource(Direction);

            foreach (CNS2PairColumn currentPairColumn in Columns)
            {
                if (currentPairColumn.RecreateBasedOnDependenciesNeedToAlter(Direction))
                {
                    foreach (ICNSNode referancedBy in sourceTable.ReferencedBy)
                    {
                        if (referancedBy.ItemType == SQLObject.eTable)
                        {
                            ICNSPair pairView = FindPair(referancedBy.FullID);

                            if (pairView != null)
                            {
                                // The referencing object is looked up as a pair, and its source
                                // node for this direction is checked.
                                var sourceView = (CNS2Table)pairView.GetSource(Direction);

                                if (sourceView != null)
                                {
                                    if ((sourceView.Type == CNS2Table.TypeInd.Query ||
                                        sourceView.Type == CNS2Table.TypeInd.Staging))
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        public abstract bool ReorgNeeded { get; set; }

        abstract protected bool CheckData();


        internal abstract string ScriptCreateTable(IScriptBuilder iSB);

        #region Overrides of CNSPair

        public override bool RecreateNeedToAlter(bool bDirection)
        {
            // The RecreateAll option forces recreation for every table pair.
            if (RootManager.PLSettings.GetBoolean(PlOptionIdx.RecreateAll))
                return true;

            var cs = GetCompareStatus();
            // The compare reports Different for every table on both sides that differs; one that needs no recreation is examined as szBoth.
            if (cs == CompareStatus.Different && !NodeSecond.NeedRecreateTo(NodeFirst)) cs = CompareStatus.szBoth;
            // szEqual never recreates. szNotEqual and one-sided statuses always recreate, and any
            // unlisted status also recreates through the default branch.
            switch (cs)
            {
                case CompareStatus.szEqual:
                    return false;
                case CompareStatus.szNotEqual:
                case CompareStatus.szOnlyFirst:
                case CompareStatus.szOnlySecond:
                    return true;
                case CompareStatus.szBoth:
                    #region CompareStatus.szBoth
                    bool baseAndQuery = BaseAndQuery();

                    CNS2Table sourceTable = this.NodeFirst;
                    CNS2Table targetTable = this.NodeSecond;

                    // Old targets cannot rename columns in place. A UDB target below 9.7 or a z/OS
                    // target below 9.0 with any renamed column is recreated; for example, a UDB
                    // 9.5 target with one rename returns true.
                    if ((PairServType == PairServerTypeInd.BothUDB && NodeSecond.Connection.ServerVersion.CompareTo(DorleRia.Schema.Common.Pl.CNSVersion.V9_7) < 0) ||
                        (PairServType == PairServerTypeInd.BothZOS && NodeSecond.Connection.ServerVersion.CompareTo(DorleRia.Schema.Common.Pl.CNSVersion.V9_0) < 0))
                    {
                        if (targetTable.RenamedColumns != null && targetTable.RenamedColumns.Count > 0)
                            return true;
                    }

                    bool result;
                    // A type change recreates unless the pair is a base/query mix. Such a mix
                    // skips the type, body and refresh checks and only goes on to the encoding
                    // check.
                    if (sourceTable.Type != targetTable.Type && !baseAndQuery)
                        result = true;
                    else
                    {
                        if (!baseAndQuery)
                        {
                            // For other pairs, differing bodies (cached by Fill) or differing
                            // refresh modes force recreation.
                            if (!m_bBodiesEqual)
                                return true;
                            if (sourceTable.RefreshImmediate != targetTable.RefreshImmediate)
                                return true;
                        }
                        // An encoding difference recreates unless the AlterEncodingInSync option
                        // is on.
                        if (sourceTable.Encoding != targetTable.Encoding && !RootManager.PLSettings.GetBoolean(DorleRia.Schema.Common.PlInterfaces.PlOptionIdx.AlterEncodingInSync))
                            return true;
                        
                        result = false;
                    }
                    #endregion
                    return result;
                default:
                    return true;
            }
        }

        protected bool BaseAndQuery()
        {
            // True only when both nodes exist and one is a Base table while the other is a Query
            // table, in either order. Base versus Staging, for example, gives false.
            CNS2Table oNodeSource = NodeFirst;
            if (oNodeSource == null)
                return false;
            CNS2Table oNodeTarget = NodeSecond;
            if (oNodeTarget == null)
                return false;

            if (oNodeSource.Type != oNodeTarget.Type)
            {
                if (oNodeSource.Type == CNS2Table.TypeInd.Query)
                {
                    if (oNodeTarget.Type == CNS2Table.TypeInd.Base)
                        return true;
                }
                else
                {
                    if (oNodeSource.Type == CNS2Table.TypeInd.Base && oNodeTarget.Type == CNS2Table.TypeInd.Query)
                        return true;
                }
            }
            return false;
        }

        #endregion Overrides of CNSPair
        public override SQLObject ItemType
        {
            // Always reports eTable, whatever the actual node types are; GetFriendlyName looks at
            // the nodes' own item types.
            get { return SQLObject.eTable; }
        }

        /// <summary>
        /// Flag carried across source recreation by AfterSourceObjectRecreation.
        /// </summary>
        public bool DisableDataPreservation
        {
            get { return m_bDisableDataPreservation; }
            set { m_bDisableDataPreservation = value; }
        }

        #region CNS2Same
        public override ICNSItemsList GetItems()
        {
            // Extends the base item list with references in both directions. Permissions are added
            // only when the CompareTablePermissions option is off.
            var lstItems = base.GetItems();
            if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.CompareTablePermissions))
                lstItems.Add(Permissions);
            lstItems.Add(ReferencesTo);
            lstItems.Add(ReferencedBy);            
            return lstItems;
        }

        public override void Fill()
        {
            // The base fill runs first, so the nodes are available before the body comparison.
            base.Fill();

            var ns1 = NodeFirst;
            var ns2 = NodeSecond;
            if (ns1 != null && ns2 != null)
            {
                // Caches body equality for RecreateNeedToAlter. A missing node on either side
                // stores false.
                m_bBodiesEqual = TextsCompare(ns1.Body, ns2.Body);
            }
            else
                m_bBodiesEqual = false;
        }
        #endregion

        #region CNSSync.cs implementation
        protected override void AddSyncMessages(bool bDirection, List<ICNSSyncMessage> lMessages)
        {
            // Message order is base messages first, then the two DB2-specific checks, then each
            // column pair's messages, then each constraint pair's messages.
            base.AddSyncMessages(bDirection, lMessages);

            AddSyncMsg(bDirection, DB2SyncMsgId.RefToOtherSchema, ref lMessages);
            AddSyncMsg(bDirection, DB2SyncMsgId.Object_Invalid, ref lMessages);

            foreach (ICNSPair iPair in Columns)
            {
                lMessages.AddRange(iPair.GetSyncMessages(bDirection));
            }
            foreach (ICNSPair iPair in Constraints)
            {
                lMessages.AddRange(iPair.GetSyncMessages(bDirection));
            }
        }
        #endregion

        #region GetFriendlyName
        public override string GetFriendlyName(bool bNoExtensions)
        {
            // The base name is requested without extensions and returned unchanged when
            // bNoExtensions is set.
            var name = base.GetFriendlyName(true);

            if (bNoExtensions) return name;
            SQLObject offsetSource = SQLObject.eUnknown;
            SQLObject offsetTarget = SQLObject.eUnknown;
            string type1 = null;
            if (NodeFirst != null)
            {
                offsetSource = NodeFirst.ItemType;
                type1 = PLHelper.Switcher.GetTypeName(NodeFirst.ItemType);
            }
            string type2 = null;
            if (NodeSecond != null)
            {
                offsetTarget = NodeSecond.ItemType;
                type2 = PLHelper.Switcher.GetTypeName(NodeSecond.ItemType);
            }

            // No type label is added when one side is a table and the other is a table or absent.
            if ((offsetSource == SQLObject.eTable && (offsetTarget == SQLObject.eTable || offsetTarget == SQLObject.eUnknown)) ||
                (offsetTarget == SQLObject.eTable && (offsetSource == SQLObject.eTable || offsetSource == SQLObject.eUnknown)))
            {
                return name;
            }

            // Exactly one side is known, so a single label is shown, as in "name ( TYPE )".
            if (type1 != null ^ type2 != null)
            {
                name += string.Format(" ( {0} )", type1 ?? type2);
            }
            else if (type1 != null)
            {
                // Both sides are known: differing types give "name ( A <> B )" and equal types
                // give "name ( A )".
                if (type1 != type2)
                {
                    name += string.Format(" ( {0} <> {1} )", type1, type2);
                }
                else
                {
                    name += string.Format(" ( {0} )", type1);
                }
            }
            return name;
        }
        #endregion

        protected override void AfterSourceObjectRecreation(CNSPair oTmpPair)
        {
            // Runs after the temporary pair replaced the source. The cast throws if the temporary
            // pair is not a table pair.
            base.AfterSourceObjectRecreation(oTmpPair);
            var pair = (CNS2PairTable)oTmpPair;
            m_sTempTableNameCache = pair.m_sTempTableNameCache;
            m_bDisableDataPreservation = pair.m_bDisableDataPreservation;
        }

        internal bool UserDefinedTypeWillBeRecreated(bool m_bDirection)
        {
            // Returns true as soon as a target-side column whose type is user-defined has a type
            // pair that needs recreation in the direction given by m_bDirection.
            for (var i = 0; i < Columns.Count; i++)
            {
                var column = (CNS2PairColumn)Columns[i];
                var targetCol = column.GetTarget(m_bDirection);
                if (targetCol != null && targetCol.HasUDT)
                {
                    NodeId id = targetCol.GetUDTId();
                    ICNSPair pair = FindPair(id);
                    if (pair != null)
                    {
                        if (pair.RecreateNeedToAlter(m_bDirection))
                            return true;
                    }
                }
            }
            return false;
        }

        #region Runstats

        public string ScriptRunStats()
        {
            // Delegates to the wrapper with this pair alone, using the target state only.
            return ToadDB2UtilityWrapper.Runstats(
                new List<ICNSPair> { this },
                true,
                ToadDB2UtilityWrapper.ServerModeInd.UseTargetStateOnly);
        }

        public virtual bool RunStatsNeeded
        {
            // RUNSTATS is needed exactly when the table will be created; derived classes may
            // override this.
            get { return WillCreated; }
        }

        #endregion

        #region Implemented interface IScriptData

        public string ScriptImportFromSource()
        {
            // Import from the source always goes through the utility wrapper, regardless of
            // UseUtilites.
            return UtilImport();
        }

        public string ScriptImportFromTarget()
        {
            // When utilities cannot be used, the import falls back to TempData, passing the second
            // node and the first node, or the second again when the first is absent.
            if (UseUtilites)
                return UtilImport();

            return TempData.Instance.Import(NodeSecond, NodeFirst ?? NodeSecond);
        }

        public string UtilImport()
        {
            bool bDataFormat = false;
            List<ICNSPair> pairs = new List<ICNSPair>();
            pairs.Add(this);

            bool bIdAttribute = true;
            ToadDB2UtilityWrapper.ServerModeInd enumScriptFromMode = ToadDB2UtilityWrapper.ServerModeInd.UseTargetStateOnly;
            // Non-UDB pairs always use Load. UDB pairs use Load when AlwaysUseLoad or LoadOrImport
            // is set, and Default otherwise.
            ToadDB2UtilityWrapper.eImportExport eLoad = !(this is CNS2PairTable_UDB) || ((CNS2PairTable_UDB)this).AlwaysUseLoad || ((CNS2PairTable_UDB)this).LoadOrImport
                ? ToadDB2UtilityWrapper.eImportExport.Load
                : ToadDB2UtilityWrapper.eImportExport.Default;

            return ToadDB2UtilityWrapper.UniversalImportLoad(
                bDataFormat,
                pairs,
                bIdAttribute,
                enumScriptFromMode,
                eLoad,
                true, ReverseToBackup.No);
        }

        public string ScriptExportFromSource()
        {
            // Export from the source uses the single-pair overload and does not reverse to backup.
            return ToadDB2UtilityWrapper.ExportTableData(
                this,
                true,
                ToadDB2UtilityWrapper.ServerModeInd.UseTargetStateOnly,
                ReverseToBackup.No);
        }

        public string ScriptExportFromTarget()
        {
            // With utilities, the list overload is used with ReverseToBackup.Yes. Otherwise
            // TempData exports the second node's data.
            if (UseUtilites)
                return ToadDB2UtilityWrapper.ExportTableData(
                    new List<ICNSPair>() { this },
                    true,
                    ToadDB2UtilityWrapper.ServerModeInd.UseTargetStateOnly,
                    false, ReverseToBackup.Yes);

            return TempData.Instance.Export(NodeSecond);
        }
        #endregion

        /// <summary>
        /// Plain flag behind UseDoubleRecreation; this class does not read it.
        /// </summary>
        private bool _useDoubleRecreation;

        public bool UseDoubleRecreation
        {
            get { return (_useDoubleRecreation); }
            set { _useDoubleRecreation = value; }
        }

        /// <summary>
        /// Appended after the identity script by ScriptAfterData. String concatenation treats a
        /// null here as empty.
        /// </summary>
        protected string ActivateMaskPermission { get; set; }
        /// <summary>
        /// Set by SetRestartIdentity and never reset in this class. It makes generated-always
        /// columns count in NeedScriptAfterData.
        /// </summary>
        bool _dataExpected;

        public string ScriptAfterData()
        {
            // Only the identity builder's existing text is used here; unlike
            // AlterIdentityColumnScript, this does not create it.
            return (m_AlterIdentityColumn?.BuiltScript ?? string.Empty) + ActivateMaskPermission;
        }

        public bool NeedScriptAfterData
        {
            get
            {
                // A node needs the after-data script when it has a generated-always column and
                // data is expected, or when column masks or row permissions are enabled. Either
                // node qualifying is enough.
                bool isScriptRestart = NodeFirst != null &&
                     ((NodeFirst.HasGeneratedAlwaysColumn &&
                      _dataExpected) || NodeFirst.IsMaskEnabled || NodeFirst.IsRowPermissionEnabled);

                bool isScriptRestartAlso =
                    NodeSecond != null
                    &&
                     ((NodeSecond.HasGeneratedAlwaysColumn &&
                      _dataExpected) || NodeSecond.IsMaskEnabled || NodeSecond.IsRowPermissionEnabled);
                return isScriptRestart || isScriptRestartAlso;
            }
        }

        public void SetRestartIdentity(bool forMigrate)
        {
            // Marks data as expected before forwarding the request to every column pair.
            _dataExpected = true;
            foreach (CNS2PairColumn columnPair in Columns)
            {
                columnPair.SetRestartIdentity(forMigrate);
            }
        }


        public bool CanScriptData
        {
            get
            {
                // The type comes from the first node, or from the second when the first is absent.
                // Query, Staging and GlobalTemporary tables carry no scriptable data.
                var t = (NodeFirst ?? NodeSecond).Type;
                return t != CNS2Table.TypeInd.Query && t !=CNS2Table.TypeInd.Staging && t!=CNS2Table.TypeInd.GlobalTemporary;
            }
        }

        #region Reorg
        /// <summary>
        /// One detected rename, holding the source column name and the target column name.
        /// </summary>
        internal class RenamedColsPairs
        {
            public string sourceColName;
            public string targetColName;
        }

        internal static List<RenamedColsPairs> GetRenamedColumns(CNS2NodeWithColumns pSource, CNS2NodeWithColumns pTarget, PairCollection<string> pPairColumns, bool pDirection)
        {
            // Detects renames by position. Column counts must match, otherwise the result is
            // empty.
            List<RenamedColsPairs> oList = new List<RenamedColsPairs>();

            if (pSource == null || pTarget == null)
                return oList;

            if (pSource.Columns.Count != pTarget.Columns.Count)
                return oList;

            for (int i = 0; i < pSource.Columns.Count; i++)
            {
                CNS2Column sCol = pSource.Columns[i] as CNS2Column;
                CNS2Column tCol = pTarget.Columns[i] as CNS2Column;
                bool bDataTypesSame = IsTypePrecScaleSame(sCol, tCol);
                // Columns with the same name at the same position are not renames.
                if (sCol.Name == tCol.Name)
                    continue;

                // One-sided column pairs that mention either name are checked. A type mismatch
                // there stops the scan, and the entries collected so far are returned.
                foreach (ICNSPair oPair in pPairColumns)
                {
                    ICNSNode oSourceCol = oPair.GetSource(pDirection);
                    ICNSNode oTargetCol = oPair.GetTarget(pDirection);
                    // Pairs present on both sides are ignored here.
                    if (oSourceCol != null && oTargetCol != null)
                        continue;
                    if (oSourceCol != null)
                    {
                        if (oSourceCol.Name == sCol.Name || oSourceCol.Name == tCol.Name)
                        {
                            // This continue only moves to the next pair; it does not skip the
                            // current position.
                            if (bDataTypesSame)
                                continue;
                            else
                                return oList;
                        }
                    }
                    else if (oTargetCol != null)
                    {
                        if (oTargetCol.Name == sCol.Name || oTargetCol.Name == tCol.Name)
                        {
                            if (!bDataTypesSame)
                                return oList;
                        }
                    }
                }

                // A position is recorded as a rename only when the type, precision and scale
                // match. Example: source ID INT, NAME VARCHAR(10) and target ID INT, FULLNAME
                // VARCHAR(10) give one entry, NAME to FULLNAME.
                if (bDataTypesSame)
                {
                    RenamedColsPairs oCurrent = new RenamedColsPairs();
                    oCurrent.sourceColName = sCol.Name;
                    oCurrent.targetColName = tCol.Name;
                    oList.Add(oCurrent);
                }
            }

            return oList;
        }

        private static bool IsTypePrecScaleSame(CNS2Column pColSource, CNS2Column pColTarget)
        {
            // Columns match when their type indicator, precision and scale are all equal.
            return pColSource.Datatype.TypeInd == pColTarget.Datatype.TypeInd &&
                pColSource.Datatype.Precision == pColTarget.Datatype.Precision &&
                pColSource.Datatype.Scale == pColTarget.Datatype.Scale;
        }

        public string ScriptReorg()
        {
            string sScript = string.Empty;
            // Exceptions are not rethrown. The caller gets SQL comment text in place of a script.
            try
            {
                sScript = ToadDB2UtilityWrapper.ReorgTb(
                    new List<ICNSPair> { this },
                    true,
                    ToadDB2UtilityWrapper.ServerModeInd.UseTargetStateOnly);
            }
            catch (Exception ex)
            {
                Trace.TraceError("Exception occured while scripting REORG for tablespace");
                Trace.TraceError("{0}\r\nStackstack:\r\n{1}", ex.Message, ex.StackTrace);

                // This exact message, compared with string.Compare, gets a one-line comment. Any
                // other exception gets its message and stack trace.
                if (string.Compare(ex.Message,
                    "Template repository is not installed on server. Please install QUEST.QCTEMPLATE_REPO200.") == 0)
                {
                    return
                        "--Template repository is not installed on server. Please install QUEST.QCTEMPLATE_REPO200.";
                }

                return
                    $"--Exception occured while scripting REORG for tablespace.\r\n--{ex.Message}\r\n--Stackstack:\r\n{ex.StackTrace}";
            }
            return sScript;
        }
        #endregion

        /// <summary>
        /// Nested pair for system versioning on a table. It scripts ALTER TABLE on the parent table
        /// named in the node's FullID.Parent.
        /// </summary>
        public class PairVersioning : CNS2Pair<CNS2Table.CNS2Versioning, CNS2PairTable>
        {
            public override string ScriptCreate(IScriptBuilder iSB)
            {
                // Creation uses the first node, or the second when the first is absent, and names
                // the history table from its HistoryTable owner and name.
                var tmpV = NodeFirst ?? NodeSecond;
                iSB.Append("ALTER TABLE " + Quote(tmpV.FullID.Parent.Owner) + "." + Quote(tmpV.FullID.Parent.Name) +
                    " ADD VERSIONING USE HISTORY TABLE " + Quote(tmpV.HistoryTable.Owner) + "." +
                    Quote(tmpV.HistoryTable.Name) + StatementDelimiter);
                return iSB.BuiltScript;
            }

            public override string ScriptDrop(IScriptBuilder iSB)
            {
                // The drop is built from the second node only.
                var tmpV = NodeSecond; 
                iSB.Append("ALTER TABLE " + Quote(tmpV.FullID.Parent.Owner) + "." + Quote(tmpV.FullID.Parent.Name) +
                    " DROP VERSIONING" + StatementDelimiter);
                return iSB.BuiltScript;
            }
        }

        /// <summary>
        /// Set through Add when a versioning pair is added, instead of being stored among the child
        /// pairs.
        /// </summary>
        public PairVersioning Versioning { get; set; }

        public override void Add(ICNSPair pair)
        {
            // A versioning pair goes into the Versioning property and is parented to this table.
            // Every other pair goes through the base Add.
            if (pair is PairVersioning)
            {
                Versioning = (PairVersioning)pair;
                ((CNSPair)pair).Parent = this;
            }
            else
                base.Add(pair);
        }

        public struct IsQuotedColumn
        {
            public string NameColumn;
            public bool IsQuoted;
        }

    }
}
