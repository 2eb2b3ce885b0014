/*
 * Models one database table as a serializable node that can be compared with another state of the
 * same table, copied, and loaded from parsed DDL. The table's physical options are kept as fields
 * or as bits in the inherited m_bits word: tablespaces, lock size, compression, security and audit
 * policies, and a long group of external-table settings. Its structural features sit in three
 * places: the dimension lists, the nested KeySeqOrganization, and the nested TabPartitioning.
 * NeedAlterTo, NeedRecreateTo and NeedRecreateByRef each run the base check first and then cast
 * the other state to this type. The first condition that matches decides the result, and many
 * conditions can be relaxed through RootManager.PLSettings options. Column rename and drop keep
 * the dimensions and key sequence in step with the columns. GetDifferences adds a per-dimension
 * subtree to the base difference tree.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel.Properties;
using Quest.QP5;

namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>
    /// Table node whose serialized form carries the fields marked DataMember below. Fields without
    /// that attribute are not written by the DataContract serializer and come back with their
    /// default value after a round trip.
    /// </summary>
    [DataContract]
    [KnownType(typeof(CNS2Column_UDB))]
    [KnownType(typeof(CNS2Table_UDB.KeySeqOrganization))]
    public class CNS2Table_UDB : CNS2Table, ICNSValidable, IHierarchic, IModelDifferences
    {
        /// <summary>
        /// Compared with != in both NeedAlterTo and NeedRecreateTo, so a change here reports both
        /// an alter need and a recreate need. CopyTo copies the reference.
        /// </summary>
        [DataMember]
        private NodeId m_StagingBaseTable;

        /// <summary>
        /// Stored as a NodeId, but the TablespaceIndex property returns the name after GetMapped,
        /// not the stored name. CopyTo copies this raw id, so the mapping is applied again on the
        /// target.
        /// </summary>
        [DataMember]
        private NodeId m_sTablespaceIndex;
        [DataMember]
        private NodeId m_sTablespaceLong;

        /// <summary>
        /// Backing field for LockSize. NeedAlterTo compares it, and IgnoreLockSize can excuse a
        /// difference.
        /// </summary>
        [DataMember]
        private LockSizeInd m_indLockSize;
        [DataMember]
        private KeySeqOrganization m_oKeySequenceOrganization;

        /// <summary>
        /// Backing field for TableStatus. Only the value Inoperative makes IsComplete return false.
        /// </summary>
        [DataMember]
        private TableStatusInd m_indTableStatus;
        [DataMember]
        private string m_SecPolicy;
        [DataMember]
        private string m_AuditPolicy;
        /// <summary>
        /// Has no DataMember, so it is lost on serialization. CopyTo transfers it only when it is
        /// not empty or whitespace.
        /// </summary>
        private string m_Statistics_Profile;
        /// <summary>
        /// CopyTo does not copy this column object. It rebinds the target to the target's own
        /// column with the same name.
        /// </summary>
        [DataMember]
        private CNS2Column_UDB _oidColumn;
        /// <summary>
        /// Changing this through RowCompressionMode also sets or clears the RowCompression bit in
        /// m_bits.
        /// </summary>
        [DataMember]
        private RowCompressionModeInd _rowCompressionMode;
        

        /// <summary>
        /// Fields from here down to m_extTableLogPath hold external-table options. Each one is read
        /// and written through a plain property of the same name. This class's CopyTo and its
        /// NeedAlterTo and NeedRecreateTo do not use them.
        /// </summary>
        [DataMember] 
        private char m_extTableFieldDelimiter;
        [DataMember] 
        private string m_extTableFileName;
        [DataMember] 
        private ExtTableBoolStyleInd m_extTableBoolStyle;
        [DataMember] 
        private bool m_extTableIsCompress;
        [DataMember] 
        private bool m_extTableIsCRInString;
        [DataMember] 
        private bool m_extTableIsControlCharacters;
        [DataMember] 
        private char m_extTableDateDelimiter;
        [DataMember] 
        private ExtTableDateStyleInd m_extTableDateStyle;
        [DataMember] 
        private char m_extTableDecimalDelimiter;
        [DataMember] 
        private ExtTableEncodingInd m_extTableEncoding;
        [DataMember] 
        private char m_extTableEscapeChar;
        [DataMember] 
        private bool m_extTableIsFillRecord;
        [DataMember] 
        private ExtTableIgnoreZeroInd m_extTableIgnoreZero;
        [DataMember] 
        private bool m_extTableIsIncludeHeader;
        [DataMember] 
        private bool m_extTableIsIncludeZeroSeconds;
        [DataMember] 
        private bool m_extTableIsTimeRoundNanos;
        [DataMember] 
        private bool m_extTableIsTruncString;
        [DataMember] 
        private long m_extTableMaxErrors;
        [DataMember] 
        private long m_extTableMaxRows;
        [DataMember] 
        private string m_extTableNullValue;
        [DataMember] 
        private ExtTableQuotedValueInd m_extTableQuotedValue;
        [DataMember] 
        private char m_extTableRecordDelimiter;
        /// <summary>
        /// Nullable, unlike the other numeric options, so "no record length" can be told apart from
        /// a length of 0.
        /// </summary>
        [DataMember] 
        private long? m_extTableRecordLength;
        [DataMember] 
        private ExtTableRemoteSourceInd m_extTableRemoteSource;
        [DataMember] 
        private bool m_extTableRequireQuotes;
        [DataMember] 
        private long m_extTableSkipRows;
        [DataMember] 
        private long m_extTableSocketBufSize;
        [DataMember] 
        private char m_extTableTimeDelimiter;
        [DataMember] 
        private ExtTableTimeStyleInd m_extTableTimeStyle;
        [DataMember] 
        private short m_extTableY2Base;
        [DataMember]
        private ExtTableFormatInd m_extTableFormat;
        [DataMember] 
        private string m_extTableLogPath;
        
        /// <summary>
        /// These export and message-file settings are auto-properties with no DataMember. They are
        /// neither serialized nor copied by CopyTo.
        /// </summary>
        public string ExportFileNamePreserve { get; set; }
        public string MessageFilePreserve { get; set; }

        public string ExportFileNameMigrate { get; set; }
        public string MessageFileMigrate { get; set; }

        /// <summary>
        /// Column name lists that go with the Preserve and Migrate file settings above. Nothing in
        /// this class reads or fills them.
        /// </summary>
        public IList<string> ColumnsInExportForPreserve { get; set; }
        public IList<string> ColumnsInExportForMigrate { get; set; }
        
        /// <summary>
        /// Every column is cast to CNS2Column_UDB, so a column of any other type makes Cast throw
        /// InvalidCastException. The column scan runs before the base check and short-circuits it.
        /// </summary>
        public override bool HasGeneratedAlwaysColumn
        {
            get
            {
                // A column counts if it has a generation expression or a GenerateType other than
                // None.
                return Columns.Cast<CNS2Column_UDB>().Any(c => c.GenerationExpression != null || c.GenerateType != CNS2Column.GenerateTypeInd.None) ||
                       base.HasGeneratedAlwaysColumn;
            }
        }

        /// <summary>
        /// Sets the inherited m_needReferences flag for every new instance, including the copies
        /// that CopyTo fills.
        /// </summary>
        public CNS2Table_UDB() 
        {
            m_needReferences = true;
        }

        /// <summary>
        ///  Сравнение объектов по менее важным признакам(не требующим пересоздания таблицы).
        /// </summary>
        public override bool NeedAlterTo(ICNSNode newState)
        {
            // The base comparison runs first. The cast that follows throws InvalidCastException if
            // newState is not a CNS2Table_UDB.
            if (base.NeedAlterTo(newState))
                return true;

            return NeedAlterTo((CNS2Table_UDB)newState);
        }

        /// <summary>
        /// Returns true at the first attribute that differs and that the checks below treat as
        /// alterable. It returns false only when every check passes. Several options in
        /// RootManager.PLSettings turn individual checks off.
        /// </summary>
        private bool NeedAlterTo(CNS2Table_UDB oTarget)
        {

            // When TS_AlterRLCL is on, this whole block is skipped. PCTFree, Append_ON, the
            // compression settings and the two policies are then not compared here. The
            // RowCompression flag is compared only when DB2_DifferenceRowCompression is also off,
            // but RowCompressionMode is always compared inside this block.
            if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.TS_AlterRLCL) )
            {
                if (PCTFree != oTarget.PCTFree ||
                    Append_ON != oTarget.Append_ON ||
                    (!RootManager.PLSettings.GetBoolean(PlOptionIdx.DB2_DifferenceRowCompression) &&
                    !(RowCompression == oTarget.RowCompression)) ||
                    RowCompressionMode != oTarget.RowCompressionMode ||
                    ValueCompression != oTarget.ValueCompression ||
                    IsNotEqual(SecPolicy, oTarget.SecPolicy) ||
                    IsNotEqual(AuditPolicy, oTarget.AuditPolicy)
                    )
                    return true;
            }

            // KeySeqOrganization.IsEquals compares the printed ORGANIZE BY clauses. Any change in
            // column order, range or overflow setting therefore counts.
            if (!KeySequenceOrganization.IsEquals(oTarget.KeySequenceOrganization))
                return true;

            // A lock size difference is excused when IgnoreLockSize says the two server versions
            // cannot represent it the same way.
            if (LockSize != oTarget.LockSize && !IgnoreLockSize(oTarget))
                return true;

            // NotLoggedInitially, WithEmptyTable and ActivateNoLogging count as differences only
            // while FM_DisableDifferenceDataLoggingAttribu is off.
            if(NotLoggedInitially != oTarget.NotLoggedInitially 
                || WithEmptyTable != oTarget.WithEmptyTable 
                || ActivateNoLogging != oTarget.ActivateNoLogging)
            {
                if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.FM_DisableDifferenceDataLoggingAttribu))  
                    return true; 
            }


            bool bDifferenceDynamicTableSpace = RootManager.PLSettings.GetBoolean(PlOptionIdx.PK_DifferenceDynamicTableSpace);
            // Passing the settings lets TabPartition.IsEquals accept renamed partitions or changed
            // partition tablespaces when the matching options are on.
            if (!Partitioning.IsEquals(oTarget.Partitioning, RootManager.PLSettings))
                return true;
            // PartitioningDifferent also compares the PartitionColumns list and reports a
            // difference when this table has fewer partitions than the target.
            if (PartitioningDifferent(oTarget))
                return true;

            // Replication distribution is an alter-level difference only under the
            // DB2_EnableExpertModeDB2VersionommonFunci10 option. NeedRecreateTo compares it
            // unconditionally.
            if (DistributedByReplication != oTarget.DistributedByReplication && RootManager.PLSettings.GetBoolean(PlOptionIdx.DB2_EnableExpertModeDB2VersionommonFunci10))
                return true;

            if (StagingBaseTable != oTarget.StagingBaseTable) 
                return true;

            return false;
        }
       
        /// <summary>
        /// Сравнение объектов только по тем признакам,на основании которых нельзя выполнить alter, и только можно полностью пересоздать таблицу
        /// </summary>
        public override bool NeedRecreateTo(ICNSNode newState)
        {
            if (base.NeedRecreateTo(newState))
                return true;

            return NeedRecreateTo((CNS2Table_UDB)newState);
        }

        /// <summary>
        /// Returns true at the first attribute that cannot be changed by ALTER. If none is found it
        /// falls through to NeedRecreateByRef. The order matters only for speed, because any true
        /// result ends the check.
        /// </summary>
        private bool NeedRecreateTo(CNS2Table_UDB oTarget)
        {
            // For global temporary tables, a change in the ON COMMIT or ON ROLLBACK preserve
            // flags, or in Logged, forces recreation.
            if (Type == TypeInd.GlobalTemporary)
            {
                if (PreserveOnCommit != oTarget.PreserveOnCommit ||
                    PreserveOnRollback != oTarget.PreserveOnRollback ||
                    Logged != oTarget.Logged)
                {
                    return true;
                }
            }

            // NotLoggedInitially is checked here as well as in NeedAlterTo, under the same
            // FM_DisableDifferenceDataLoggingAttribu option.
            if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.FM_DisableDifferenceDataLoggingAttribu) &&
                NotLoggedInitially != oTarget.NotLoggedInitially         
                )
            {
                return true;
            }

            if (!KeySequenceOrganization.IsEquals(oTarget.KeySequenceOrganization))
                return true;
       
            // Both column lists are cast to CNS2Column_UDB, so a column of another type throws
            // InvalidCastException here.
            IEnumerable<CNS2Column_UDB> oldColumns = Columns.Cast<CNS2Column_UDB>();
            IEnumerable<CNS2Column_UDB> newColumns = oTarget.Columns.Cast<CNS2Column_UDB>();
            // The target's rename map is keyed by the old column name and holds the new name. It
            // is used to match columns across the rename.
            var renameDict = oTarget.RenamedColumns;
            // Each old column is keyed by its name after renaming, and each new column by its own
            // name. A matched pair therefore means the same column. For example, with
            // renameDict["A"] = "B", the old column A gets key B and pairs with the new column B.
            // A pair with a null side stands for an added column or a dropped column.
            var pairs = PairCollector.CollectPairs(oldColumns, newColumns,
                node =>  renameDict != null && renameDict.ContainsKey(node.RealFullID.Name) ? renameDict[node.RealFullID.Name] : node.Name,
                node => node.Name,
                (c1, c2) => new { OriginalState = c1, NewState = c2 });

            // bXMLColumnExists marks a kept XMLTYPE column. bHasCommonColumns records whether any
            // column survives. The counters feed the XML rules checked after the loop.
            bool bXMLColumnExists = false;
            bool bHasCommonColumns = false;
            // кол-во удаляемых колонок в таблице суперструктуре    
            short removedSuperTableColumnsCount = 0;
            short removedXmlColumnsNCount = 0;
            short xmlOldColumnsCount = 0;
            
            foreach (var pair in pairs)
            {
                CNS2Column_UDB oldColumn = pair.OriginalState;
                CNS2Column_UDB newColumn = pair.NewState;

                // Every old XML column is counted, whether it is kept or dropped.
                if (oldColumn != null && oldColumn.Datatype.TypeInd == DataTypeInd.XML)
                    xmlOldColumnsCount++;

                // пары, которые соответствуют колонкам, которые нельзя удалить без пересоздания
                if (newColumn == null)
                {
                    // newColumn is null, so this old column is dropped. Every dropped column is
                    // counted. On servers below major version 9, any drop forces recreation. From
                    // version 9 on, a drop is accepted unless one of the checks below applies.
                    removedSuperTableColumnsCount++;
                    // для таблиц в версии 9 и выше:
                    if (Connection.ServerVersion.Major >= 9)
                    {
                        if (oldColumn != null && oldColumn.Datatype.TypeInd == DataTypeInd.XMLTYPE)
                            return true; // XMLTYPE осознанно не поддерживается

                        if (KeySequenceOrganization.IsExists)
                            return true; // нельзя удалить колонку, необходимую для Key Sequence

                        // A dropped XML column is counted for the partial-drop rule after the
                        // loop. Below version 9.7, dropping one forces recreation at once.
                        if (oldColumn != null && oldColumn.Datatype.TypeInd == DataTypeInd.XML)
                        {
                            removedXmlColumnsNCount++;

                            if ((CNSVersion)Connection.ServerVersion < CNSVersion.V9_7)
                                return true;
                        }

                        if (DataCapture != DataCaptureInd.None)
                            return true; // нельзя удалить колонку, влияющую на захват данных

                        if (ParentDatabase.PartitionsNumbers.Count > 0 && PartitionColumns.ContainsValue(oldColumn.Name))
                            return true; // нельзя удалить колонку, необходимую для разбиения по интервалам!

                        // The drop is acceptable, so the remaining per-pair checks, which need
                        // both sides, are skipped.
                        continue;
                    }
                    else
                        return true;
                }

                // пары, которые соответствуют новым колонкам

                if (oldColumn == null )
                {
                    // oldColumn is null, so this column is new. It cannot be added by ALTER if the
                    // target uses key sequence organization or is a typed table, if it is an
                    // identity column, or if it is NOT NULL without a default, because then
                    // existing rows would have no value for it.
                    if (oTarget.KeySequenceOrganization.IsExists)
                        return true;

                    if (oTarget.Type == TypeInd.Typed)
                        return true;

                    if (newColumn.NotNullable && newColumn.DataDefault == null)
                        return true;

                    if (newColumn.Identity)
                    {
                        return true;
                    }

                    continue;
                }

                // For a scoped REF column, any change of scope table forces recreation. If the new
                // scope is null, Equals returns false and the method returns true.
                if(oldColumn.Datatype.TypeInd == DataTypeInd.REF && oldColumn.ScopeTable != null)
                {
                     
                    if (!oldColumn.ScopeTable.Equals(newColumn.ScopeTable))
                        return true;
                }

                if (oldColumn.Datatype.TypeInd == DataTypeInd.XMLTYPE)
                    bXMLColumnExists = true;

                // At least one column exists in both states. If none does, recreation is forced
                // after the loop.
                bHasCommonColumns = true;
            }

            // Below 9.7, dropping any column from a table that has XML columns forces recreation.
            // From 9.7 on, only a partial drop of XML columns does. For example, with 2 XML
            // columns, dropping 1 gives 1 < 2 and returns true, while dropping both gives 2 < 2,
            // which is false.
            if (Connection.ServerVersion.CompareTo(CNSVersion.V9_7) < 0)
            {
                if (removedSuperTableColumnsCount > 0 && xmlOldColumnsCount > 0)
                    return true;
            }
            else
            { 
                if (removedXmlColumnsNCount > 0 &&
                    removedXmlColumnsNCount < xmlOldColumnsCount
                    )
                    return true;
            }

            if (!bHasCommonColumns)
                return true;

            // A kept XMLTYPE column makes any change of security policy a recreate, including a
            // change to or from null.
            if (bXMLColumnExists && SecPolicy != oTarget.SecPolicy)
                return true;

             
            // With key sequence organization, PCTFree and Append changes need recreation unless
            // TS_AlterRLCL is on. NeedAlterTo compares the same two values only when that option
            // is off.
            if (KeySequenceOrganization.IsExists)
                {
                    if (PCTFree != oTarget.PCTFree && !RootManager.PLSettings.GetBoolean(PlOptionIdx.TS_AlterRLCL))
                        return true;
                    if (Append_ON != oTarget.Append_ON && !RootManager.PLSettings.GetBoolean(PlOptionIdx.TS_AlterRLCL))
                        return true;
                }

            if (DistributedByReplication != oTarget.DistributedByReplication)
                return true;
            // Partition column changes force recreation only for query tables here. For other
            // tables, PartitioningDifferent is used by NeedAlterTo.
            if (Type == TypeInd.Query && this.PartitioningDifferent(oTarget))
                return true;
            

            // IsEquals without settings treats renames and tablespace moves as differences. This
            // block then decides which differences the options can excuse.
            if (!Partitioning.IsEquals(oTarget.Partitioning))
            {
                // A target with fewer partitions, or an unpartitioned table that gains partitions,
                // cannot be handled by ALTER.
                if (Partitioning.Partitions.Count > oTarget.Partitioning.Partitions.Count)
                    return true;
                if (Partitioning.Partitions.Count == 0 && oTarget.Partitioning.Partitions.Count > 0)
                    return true;
                if (Partitioning.Columns.Count != oTarget.Partitioning.Columns.Count)
                    return true;
                // Partition columns are read by key 1..N, so the keys must be the partition key
                // sequence numbers from 1. The old column's name goes through the rename map
                // before it is compared.
                for (int i = 1; i <= Partitioning.Columns.Count; i++)
                {
                    TabPartitioning.TabPartColumn column0 = Partitioning.Columns[i];
                    TabPartitioning.TabPartColumn column1 = oTarget.Partitioning.Columns[i];

                    if (column0.NullsFirst != column1.NullsFirst)
                        return true;

                    string column0Name = renameDict != null && renameDict.ContainsKey(column0.Name)
                        ? renameDict[column0.Name]
                        : column0.Name;

                    if (column0Name != column1.Name)
                        return true;

                }
                // Source partitions are taken by position i, and i is also used as a key lookup in
                // the target. Only positions whose number exists as a target key are compared. The
                // count check above guarantees that the target's Values[i] exists.
                for (int i = 0; i < Partitioning.Partitions.Count; i++)
                {
                    TabPartitioning.TabPartition part0 = Partitioning.Partitions.Values[i];
                    TabPartitioning.TabPartition part1 = oTarget.Partitioning.Partitions.Values[i];

                    if (oTarget.Partitioning.Partitions.Keys.Contains(i))
                    {
                        if (part0.Name != part1.Name ||
                            part0.LowValue != part1.LowValue ||
                            part0.LowInclusive != part1.LowInclusive ||
                            part0.HighValue != part1.HighValue ||
                            part0.HighInclusive != part1.HighInclusive)
                        {
                            // A changed name or bound is tolerated only when
                            // DB2_DifferenceRenamePartitions is on.
                            if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.DB2_DifferenceRenamePartitions))
                                return true;
                        }

                        // These are mapped tablespace ids. A move is tolerated only when
                        // PK_DifferenceDynamicTableSpace is on.
                        if (part0.ITablespace != part1.ITablespace ||
                            part0.IndexTablespace != part1.IndexTablespace ||
                            part0.TablespaceLob != part1.TablespaceLob)
                        {
                            if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.PK_DifferenceDynamicTableSpace))
                                return true;
                        }
                    }
                }
            }

            // Dimensions are compared by position and then by column order inside each dimension.
            // A reordering therefore counts as a difference just like a changed column.
            if (Dimensions.Count != oTarget.Dimensions.Count)
                return true;
            for (int i = 0; i < Dimensions.Count; i++)
            {
                List<string> column0 = Dimensions.Values[i];
                List<string> column1 = oTarget.Dimensions.Values[i];
                if (column0.Count != column1.Count)
                    return true;
                for (int j = 0; j < column0.Count; j++)
                {
                    if (column0[j] != column1[j])
                        return true;
                }
            }

            // Optimized and Maintenance are compared only when BaseAndQuery(oTarget) returns
            // false.
            if (!BaseAndQuery(oTarget))
            {

                if (Optimized != oTarget.Optimized || Maintenance != oTarget.Maintenance)
                    return true;
            }

            // A change to Cycled matters only under the expert option, and the pair of major
            // versions 8 and 9 is exempt in either direction. For example, source 8 with target 9
            // gives no recreate, while source 9 with target 10 returns true.
            int nMajorVersion = Connection.ServerVersion.Major;
            int nTargetMajorVersion = oTarget.Connection.ServerVersion.Major;
            if (Cycled !=  oTarget.Cycled && 
                RootManager.PLSettings.GetBoolean(PlOptionIdx.DB2_EnableExpertModeDB2VersionommonFunci10))
            {
                if (nMajorVersion != 8 || nTargetMajorVersion != 9)
                {
                    if (nMajorVersion != 9 || nTargetMajorVersion != 8)
                    {
                        return true;
                    }
                }
            }

             // Table, index and long tablespace changes force recreation unless
             // PK_DifferenceDynamicTableSpace is on.
             if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.PK_DifferenceDynamicTableSpace) &&
                 Tablespace != oTarget.Tablespace)
            {
                return true;
            }

            if (StagingBaseTable != oTarget.StagingBaseTable) 
                return true;

            // Clustered status is compared only when the target server's major version is 10.
            if (nTargetMajorVersion == 10 && ClusteredStatus != oTarget.ClusteredStatus)
                return true;

            if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.PK_DifferenceDynamicTableSpace))
            {
                if (TablespaceIndex != oTarget.TablespaceIndex || TablespaceLong != oTarget.TablespaceLong)
                {
                    return true;                
                }
            }

            // The organization is compared only when the executing server is at 10.5 or later and
            // Alter_enable_row_organized is off.
            if (TableOrg != oTarget.TableOrg && RootManager.ServerForExecute.Connection.ServerVersion.CompareTo("10.5") >= 0 && !RootManager.PLSettings.GetBoolean(PlOptionIdx.Alter_enable_row_organized))
                return true;

            // Unlike the XMLTYPE rule above, this check ignores a policy that is added or removed
            // and acts only when both sides name a policy.
            if(SecPolicy!=null && oTarget.SecPolicy != null &&  SecPolicy != oTarget.SecPolicy)
            {
                return true;
            }

            // The row-permission check runs last, so it decides only when every structural check
            // above has passed.
            return NeedRecreateByRef(oTarget);
        }

        public override bool NeedRecreateByRef(ICNSNode newState)
        {
            if (base.NeedRecreateByRef(newState))
                return true;

            return NeedRecreateByRef((CNS2Table_UDB)newState);
        }

        /// <summary>
        /// Returns true when this table has row permission enabled and a column named in the
        /// permission's expression is missing from newState or has a different type name there.
        /// </summary>
        private bool NeedRecreateByRef(CNS2Table_UDB newState)
        {
            var needRecreateDueToRowPermission = false;
            if (IsRowPermissionEnabled)
            {
                // The permission is looked up in this table's ReferencedBy, which also contains
                // the Versioning node. Only the first RowPermission item is used, and only when it
                // is a CNS2RowPermission_UDB.
                var rowPermissionDefinedInNewState = ReferencedBy.Where(x => x.ItemType == SQLObject.RowPermission).FirstOrDefault();
                if (rowPermissionDefinedInNewState != null) {
                    if (rowPermissionDefinedInNewState is CNS2RowPermission_UDB ) {
                        var rowPerm = rowPermissionDefinedInNewState as CNS2RowPermission_UDB;
                        var expIds = rowPerm.GetExpressionIdentifiers(); 

                        var idsToBeCheckedToBeTypeSafe = new List<string>();
                        // Collects the columns of this table whose names appear among the
                        // expression identifiers.
                        foreach (var column in Columns.Cast<CNS2Column>())
                        {
                            if (expIds.Contains(column.Name)) {                                
                                idsToBeCheckedToBeTypeSafe.Add(column.Name);
                            }
                        }

                        // A collected column is cleared when newState has a column with the same
                        // name and CNS2DatatypeExt.GetName gives equal results for both. Whatever
                        // remains in the list forces recreation.
                        foreach (var column in newState.Columns.Cast<CNS2Column>())
                        {
                            if (idsToBeCheckedToBeTypeSafe.Contains(column.Name))
                            {
                                var exColumn = Columns[column.Name] as CNS2Column;
                                if (CNS2DatatypeExt.GetName(exColumn.Datatype) == CNS2DatatypeExt.GetName(column.Datatype))
                                {
                                    idsToBeCheckedToBeTypeSafe.Remove(column.Name);
                                }
                            }
                        }
                        needRecreateDueToRowPermission = idsToBeCheckedToBeTypeSafe.Count > 0;
                    }
                }            
            }

            return needRecreateDueToRowPermission;
        }

      
        /// <summary>
        /// Appends the Versioning node, when there is one, to the base list of referencing nodes.
        /// Callers such as NeedRecreateByRef then see it too.
        /// </summary>
        public override IEnumerable<ICNSNode> ReferencedBy
        {
            get
            {
                var result = base.ReferencedBy;
                if (Versioning != null)
                    result = result.Concat(new[] { (ICNSNode)Versioning });
                return result;
            }
        }
        

        public override bool NeedDropTablespace(CNS2Tablespace tspace)
        {
            bool res = base.NeedDropTablespace(tspace);
            return res;
        }

        /// <summary>
        /// Decides whether a LockSize difference should be ignored, based on the major versions of
        /// ServerFirst and ServerSecond, not this table's connection. The expert option ignores
        /// every difference. Equal major versions ignore none. Otherwise BLOCKINSERT on one side is
        /// ignored when the other server is below 9. For example, first 9, second 8 and this table
        /// BLOCKINSERT returns true.
        /// </summary>
        internal bool IgnoreLockSize(CNS2Table_UDB oTarget)
        {
            if (RootManager.PLSettings.GetBoolean(PlOptionIdx.CNS_Enable_DB2ExpertMode))
            {
                return true;
            }

            int majorVersionOfFirstServer = RootManager.ServerFirst.Connection.ServerVersion.Major;
            int majorVersionOfSecondServer = RootManager.ServerSecond.Connection.ServerVersion.Major;

            if ( majorVersionOfFirstServer == majorVersionOfSecondServer)
                return false;

            if (LockSize == LockSizeInd.BLOCKINSERT && majorVersionOfSecondServer < 9)
                return true;
 
            if (oTarget.LockSize == LockSizeInd.BLOCKINSERT &&  majorVersionOfFirstServer < 9)
                return true;

            return false;
        }

        /// <summary>
        /// This flag and the boolean properties that follow each occupy one bit of the inherited
        /// m_bits word. CopyTo copies the whole word, so they all travel together.
        /// </summary>
        [PropertyCompare]
        public bool Append_ON
        {
            get { return (m_bits & BitIdx.Append) == BitIdx.Append; }
            set
            {
                if (value)
                    m_bits |= BitIdx.Append;
                else
                    m_bits &= ~BitIdx.Append;
            }
        }

        [PropertyCompare]
        public bool ValueCompression
        {
            get { return (m_bits & BitIdx.ValueCompression) == BitIdx.ValueCompression; }
            set
            {
                if (value)
                    m_bits |= BitIdx.ValueCompression;
                else
                    m_bits &= ~BitIdx.ValueCompression;
            }
        }

        /// <summary>
        /// The RowCompressionMode setter also writes this bit, so setting a mode afterwards can
        /// override a value set here.
        /// </summary>
        [PropertyCompare]
        public bool RowCompression
        {
            get { return (m_bits & BitIdx.RowCompression) == BitIdx.RowCompression; }
            set
            {
                if (value)
                    m_bits |= BitIdx.RowCompression;
                else
                    m_bits &= ~BitIdx.RowCompression;
            }
        }

        /// <summary>
        /// NeedRecreateTo and NeedAlterTo compare this flag only while
        /// FM_DisableDifferenceDataLoggingAttribu is off.
        /// </summary>
        [PropertyCompare]
        public bool NotLoggedInitially
        {
            get { return (m_bits & BitIdx.NotLoggedInitially) == BitIdx.NotLoggedInitially; }
            set
            {
                if (value)
                    m_bits |= BitIdx.NotLoggedInitially;
                else
                    m_bits &= ~BitIdx.NotLoggedInitially;
            }
        }

        /// <summary>
        /// NeedAlterTo compares this flag together with NotLoggedInitially and ActivateNoLogging,
        /// under the same option.
        /// </summary>
        public bool WithEmptyTable
        {
            get { return (m_bits & BitIdx.WithEmptyTable) == BitIdx.WithEmptyTable; }
            set
            {
                if (value)
                    m_bits |= BitIdx.WithEmptyTable;
                else
                    m_bits &= ~BitIdx.WithEmptyTable;
            }
        }
        
        public bool ActivateNoLogging
        {
            get { return (m_bits & BitIdx.ActivateNoLogging) == BitIdx.ActivateNoLogging; }
            set
            {
                if (value)
                    m_bits |= BitIdx.ActivateNoLogging;
                else
                    m_bits &= ~BitIdx.ActivateNoLogging;
            }
        }
       
        /// <summary>
        /// Compared in NeedRecreateTo only under the expert option, and ignored there between major
        /// versions 8 and 9.
        /// </summary>
        public bool Cycled
        {
            get { return (m_bits & BitIdx.Cycled) == BitIdx.Cycled; }
            set
            {
                if (value)
                    m_bits |= BitIdx.Cycled;
                else
                    m_bits &= ~BitIdx.Cycled;
            }
        }

        /// <summary>
        /// Compared unconditionally in NeedRecreateTo, but in NeedAlterTo only under the expert
        /// option.
        /// </summary>
        public bool DistributedByReplication
        {
            get { return (m_bits & BitIdx.DistributedByReplication) == BitIdx.DistributedByReplication; }
            set
            {
                if (value)
                    m_bits |= BitIdx.DistributedByReplication;
                else
                    m_bits &= ~BitIdx.DistributedByReplication;
            }
        }

        public bool Invalid
        {
            get { return (m_bits & BitIdx.Invalid) == BitIdx.Invalid; }
            set
            {
                if (value)
                    m_bits |= BitIdx.Invalid;
                else
                    m_bits &= ~BitIdx.Invalid;
            }
        }

        /// <summary>
        /// Set by LoadFromDDL from an ON_COMMIT action. It is compared only for global temporary
        /// tables.
        /// </summary>
        public bool PreserveOnCommit
        {
            get { return (m_bits & BitIdx.OnCommit) == BitIdx.OnCommit; }
            set
            {
                if (value)
                    m_bits |= BitIdx.OnCommit;
                else
                    m_bits &= ~BitIdx.OnCommit;
            }
        }

        public bool PreserveOnRollback
        {
            get { return (m_bits & BitIdx.OnRollback) == BitIdx.OnRollback; }
            set
            {
                if (value)
                    m_bits |= BitIdx.OnRollback;
                else
                    m_bits &= ~BitIdx.OnRollback;
            }
        }

        /// <summary>
        /// The getter maps the stored id through GetMapped with RealFullID, so it may return a
        /// different name from the one that was set. The setter wraps the name in a tablespace
        /// NodeId with no parent, and null clears it.
        /// </summary>
        [PropertyCompare]
        public string TablespaceIndex
        {
            get { return m_sTablespaceIndex == null ? null : GetMapped(m_sTablespaceIndex, RealFullID).Name; }
            set { m_sTablespaceIndex = value == null ? null : NodeId.Create(value, SQLObject.Tablespace, null); }
        }
        [PropertyCompare]
        public string TablespaceLong
        {
            get { return m_sTablespaceLong == null ? null : GetMapped(m_sTablespaceLong, RealFullID).Name; }
            set { m_sTablespaceLong = value == null ? null : NodeId.Create(value, SQLObject.Tablespace, null); }
        }

        /// <summary>
        /// Builds a fresh id from the mapped name and treats an empty name as none.
        /// GetTablespaceLongID below checks only for null, so an empty long tablespace name still
        /// yields an id.
        /// </summary>
        internal virtual NodeId GetTablespaceIndexID()
        {
            return (!string.IsNullOrEmpty(this.TablespaceIndex)) ? NodeId.Create(this.TablespaceIndex, SQLObject.Tablespace, null) : null;
        }

        internal virtual NodeId GetTablespaceLongID()
        {
            return (this.TablespaceLong != null) ? NodeId.Create(this.TablespaceLong, SQLObject.Tablespace, null) : null;
        }

        /// <summary>
        /// True for every status except Inoperative. CheckPending and HasRowVersionDependency still
        /// count as complete.
        /// </summary>
        public bool IsComplete() {
            return this.TableStatus != TableStatusInd.Inoperative;
        
        }

        public TableStatusInd TableStatus
        {
            get { return this.m_indTableStatus; }
            set
            {
                this.m_indTableStatus = value;

            }
        }

        public enum TableStatusInd : int
        {
            /// <summary>
            ///  Все правильно
            /// </summary>
            Normal = 0,

            /// <summary>
            /// Правило целостности таблицы проверяется
            /// </summary>
            CheckPending,

            /// <summary>
            ///  Таблица не функционирует
            /// </summary>
            Inoperative,
            /// <summary>
            /// The explicit 3 is the same value the member would get implicitly after Inoperative
            /// (2).
            /// </summary>
            HasRowVersionDependency = 3,
        };

        [PropertyCompare]
        public LockSizeInd LockSize
        {
            get { return m_indLockSize; }
            set
            {
                m_indLockSize = value;
            }
        }

        /// <summary>
        /// A stored value of -1 means unset, and the getter reports it as 0. An unset table and a
        /// table with PCTFREE 0 therefore compare as equal. CopyTo copies the raw field, so -1 is
        /// preserved.
        /// </summary>
        [PropertyCompare]
        public int PCTFree
        {
            get
            {
                if (m_nPCTFree != -1)
                {
                    return this.m_nPCTFree;
                }
                return 0;
            }
            set
            {
                m_nPCTFree = value;
            }
        }
        
        /// <summary>
        /// The setter acts only when the mode actually changes. A mode other than None sets the
        /// RowCompression bit, and None clears it. For example, after RowCompression = true,
        /// setting Adaptive and then None leaves RowCompression false.
        /// </summary>
        [PropertyCompare]
        public RowCompressionModeInd RowCompressionMode
        {
            get { return _rowCompressionMode; }
            set
            {
                if (value != _rowCompressionMode)
                {
                    _rowCompressionMode = value;
                    if (value != RowCompressionModeInd.None)
                    {
                        m_bits |= BitIdx.RowCompression;
                    }
                    else
                    {
                        m_bits &= ~BitIdx.RowCompression;
                    }
                }
            }
        }

        /// <summary>
        /// The setter accepts null. PartitioningDifferent handles a null list on either side.
        /// </summary>
        public SortedList<int, string> PartitionColumns
        {
            get { return this.m_slPartitionColumns; }
            set { this.m_slPartitionColumns = value;}
        }

        /// <summary>
        /// Keys are assigned downward by AddDimension, so the sorted list holds the newest
        /// dimension first. Public dimension numbers count from the end of the list.
        /// </summary>
        public SortedList<int, List<string>> Dimensions
        {
            get
            {
                return this.m_slDimensions;
            }
        }
        
        #region  табличые атрибуты

        [DataMember]
        public TableClusteredInd ClusteredStatus { get; set; }
         
        /// <summary>
        /// The first read creates an empty organization bound to this table. A table without key
        /// sequence therefore still returns an object, and its IsExists is false.
        /// </summary>
        public KeySeqOrganization KeySequenceOrganization
        {
            get { return m_oKeySequenceOrganization ?? (m_oKeySequenceOrganization = new KeySeqOrganization(this)); }
        }
   
        public NodeId StagingBaseTable
        {
            get { return m_StagingBaseTable; }
            set { m_StagingBaseTable = value; }
        }

        /// <summary>
        /// The setter dereferences the value, so it expects a non-null column. An empty name is
        /// replaced with the placeholder "&lt;oid_column&gt;".
        /// </summary>
        public CNS2Column_UDB OidColumn
        {
            get { return _oidColumn; }
            set
            {
                _oidColumn = value;
                if (string.IsNullOrEmpty(_oidColumn.Name))
                {
                    _oidColumn.Name = "<oid_column>";
                }
            }
        }

        /// <summary>
        /// Assigning null keeps the current object and calls SetNull on it. The field therefore
        /// keeps its instance, and the getter keeps returning that object.
        /// </summary>
        public CNS2FullName RowType
        {
            get { return m_RowType; }
            set
            {
                if (value == null)
                {
                    if (m_RowType != null)
                        m_RowType.SetNull();
                    return;
                }
                m_RowType = value;
            }
        }

        /// <summary>
        /// Handles null the same way as RowType.
        /// </summary>
        public CNS2FullName Super
        {
            get { return m_Super; }
            set
            {
                if (value == null)
                {
                    if (m_Super != null)
                        m_Super.SetNull();
                    return;
                }
                m_Super = value;
            }
        }

        /// <summary>
        /// Handles null the same way as RowType.
        /// </summary>
        public CNS2FullName Hierarchy
        {
            get { return m_Hierarchy; }
            set
            {
                if (value == null)
                {
                    if (m_Hierarchy != null)
                        m_Hierarchy.SetNull();
                    return;
                }
                m_Hierarchy = value;
            }
        }
        
       /// <summary>
       /// Normally non-null, because the field is initialised and CopyTo sets null only when the
       /// source is null. The comparison code dereferences it without checks.
       /// </summary>
       [PropertyCompareCompound]
        public TabPartitioning Partitioning
        {
            get { return m_Partitioning; }
            set { m_Partitioning = value; }
        }

        /// <summary>
        /// Compared in NeedAlterTo only when TS_AlterRLCL is off. NeedRecreateTo also compares it,
        /// in one rule with a kept XMLTYPE column and in one where both sides name a policy.
        /// </summary>
        [PropertyCompare]
        public string SecPolicy
        {
            get { return m_SecPolicy; }
            set { m_SecPolicy = value; }
        }
       
        [PropertyCompare]
        public string AuditPolicy
        {
            get { return m_AuditPolicy; }
            set { m_AuditPolicy = value; }
        }
        public string Statistics_Profile
        {
            get { return m_Statistics_Profile; }
            set { m_Statistics_Profile = value; }
        }

        #endregion

        #region свойства, связанные с внешней таблицей

        /// <summary>
        /// External-table properties below are plain passthroughs with no validation.
        /// </summary>
        public char ExtTableFieldDelimiter{
            get{return m_extTableFieldDelimiter;}
            set{m_extTableFieldDelimiter = value;}
        }
        public string ExtTableFileName{
            get{return m_extTableFileName;}
            set{m_extTableFileName = value;}
        }
        public ExtTableBoolStyleInd ExtTableBoolStyle{
            get{return m_extTableBoolStyle;}
            set{m_extTableBoolStyle = value;}
        }
        public bool ExtTableIsCompress{
            get{return m_extTableIsCompress;}
            set{m_extTableIsCompress = value;}
        }
        public bool ExtTableIsCRInString{
            get{return m_extTableIsCRInString;}
            set{m_extTableIsCRInString = value;}
        }
        public bool ExtTableIsControlCharacters{
            get{return m_extTableIsControlCharacters;}
            set{m_extTableIsControlCharacters = value;}
        }
        public char ExtTableDateDelimiter{
            get{return m_extTableDateDelimiter;}
            set{m_extTableDateDelimiter = value;}
        }
        public ExtTableDateStyleInd ExtTableDateStyle{
            get{return m_extTableDateStyle;}
            set{m_extTableDateStyle = value;}
        }
        public char ExtTableDecimalDelimiter{
            get{return m_extTableDecimalDelimiter;}
            set{m_extTableDecimalDelimiter = value;}
        }
        public ExtTableEncodingInd ExtTableEncoding{
            get{return m_extTableEncoding;}
            set{m_extTableEncoding = value;}
        }
        public char ExtTableEscapeChar{
            get{return m_extTableEscapeChar;}
            set{m_extTableEscapeChar = value;}
        }
        public bool ExtTableIsFillRecord{
            get{return m_extTableIsFillRecord;}
            set{m_extTableIsFillRecord = value;}
        }
        public ExtTableIgnoreZeroInd ExtTableIgnoreZero{
            get{return m_extTableIgnoreZero;}
            set{m_extTableIgnoreZero = value;}
        }
        public bool ExtTableIsIncludeHeader{
            get{return m_extTableIsIncludeHeader;}
            set{m_extTableIsIncludeHeader = value;}
        }
        public bool ExtTableIsIncludeZeroSeconds{
            get {return m_extTableIsIncludeZeroSeconds;}
            set{m_extTableIsIncludeZeroSeconds = value;}
        }
        public bool ExtTableIsTimeRoundNanos{
            get {return m_extTableIsTimeRoundNanos;}
            set{m_extTableIsTimeRoundNanos = value;}
        }
        public bool ExtTableIsTruncString{
            get {return m_extTableIsTruncString;}
            set{m_extTableIsTruncString = value;}
        }
        public long ExtTableMaxErrors{
            get {return m_extTableMaxErrors;}
            set{m_extTableMaxErrors = value;}
        }
        public long ExtTableMaxRows{
            get {return m_extTableMaxRows;}
            set{m_extTableMaxRows = value;}
        }
        public string ExtTableNullValue{
            get{return m_extTableNullValue;}
            set{m_extTableNullValue = value;}
        }
        public ExtTableQuotedValueInd ExtTableQuotedValue{
            get {return m_extTableQuotedValue;}
            set{m_extTableQuotedValue = value;}
        }
        public char ExtTableRecordDelimiter{
            get {return m_extTableRecordDelimiter;}
            set{m_extTableRecordDelimiter = value;}
        }
        public long? ExtTableRecordLength{
            get {return m_extTableRecordLength;}
            set{m_extTableRecordLength = value;}
        }
        public ExtTableRemoteSourceInd ExtTableRemoteSource{
            get {return m_extTableRemoteSource;}
            set{m_extTableRemoteSource = value;}
        }
        public bool ExtTableRequireQuotes{
            get{return m_extTableRequireQuotes;}
            set{m_extTableRequireQuotes = value;}
        }
        public long ExtTableSkipRows{
            get{return m_extTableSkipRows;}
            set{m_extTableSkipRows = value;}
        }
        public long ExtTableSocketBufSize{
            get{return m_extTableSocketBufSize;}
            set{m_extTableSocketBufSize = value;}
        }
        public char ExtTableTimeDelimiter{
            get{return m_extTableTimeDelimiter;}
            set{m_extTableTimeDelimiter = value;}
        }
        public ExtTableTimeStyleInd ExtTableTimeStyle{
            get {return m_extTableTimeStyle;}
            set{m_extTableTimeStyle = value;}
        }
        public short ExtTableY2Base{
            get{return m_extTableY2Base;}
            set{m_extTableY2Base = value;}
        }
        public ExtTableFormatInd ExtTableFormat{
            get {return m_extTableFormat;}
            set{m_extTableFormat = value;}
        }
        public string ExtTableLogPath{
            get{return m_extTableLogPath;}
            set{m_extTableLogPath = value;}
        }
                
        public enum ExtTableBoolStyleInd : int{
            Default = 0,
            Y_N = 1,
            T_F = 2
        };
        public enum ExtTableDateStyleInd : int{
            YMD = 0,
            DMY = 1,
            MDY = 2,
            MONDY = 3,
            DMONY = 4,
            Y2MD = 5,
            DMY2 = 6,
            MDY2 = 7,
            MONDY2 = 8,
            DMONY2 = 9    
        }
        public enum ExtTableEncodingInd : int{
            INTERNAL = 0,
            UTF8 = 1,
            LATIN9 = 2,
            DBCS_GRAPHIC = 3
        }
        /// <summary>
        /// These values are implicit, from 0 (TEXT) to 7 (DB2Z_RRF), in the order listed.
        /// </summary>
        public enum ExtTableFormatInd : int{
            //    TEXT | INTERNAL | FIXED | BINARY | GENERIC | NZ_REPL | DB2Z_BRF | DB2Z_RRF ]
            TEXT,
            INTERNAL,
            FIXED,
            BINARY,
            GENERIC,
            NZ_REPL,
            DB2Z_BRF,
            DB2Z_RRF
        }
        
        public enum ExtTableIgnoreZeroInd : int{
            OFF = 0,
            ON = 1,
            KEEP = 2,
        }

        public enum ExtTableQuotedValueInd : int{
            NO = 0,
            SINGLE = 1,
            DOUBLE = 2,
        }
        public enum ExtTableRemoteSourceInd : int{
            LOCAL = 0,
            ODBC = 1,
            JDBC = 2,
            OLEDB = 3,
            NZ_REPLSRV = 4
        }
        public enum ExtTableTimeStyleInd : int{
            TIME_STYLE_24 = 0,
            TIME_STYLE_12 = 1
        }
        #endregion
        
#region DB2 tables
//------------------------------- табличые атрибуты----------------------------------

        [DataMember]
        [PropertyCompare]
        public TableOrgInd TableOrg { get; set; }

        /// <summary>
        /// -1 marks PCTFREE as not set. See the PCTFree getter, which reports it as 0.
        /// </summary>
        [DataMember]
        private int m_nPCTFree = -1;
        /// <summary>
        /// IgnoreLockSize treats BLOCKINSERT specially across servers below major version 9.
        /// </summary>
        public enum LockSizeInd : int
        {
            ROW = 0,
            TABLE,
            BLOCKINSERT,
        };
        
        /// <summary>
        /// Time and None are aliases of InsertTime and Normal and share their numbers.
        /// Enum.ToString for 1 or 0 can therefore give either name.
        /// </summary>
        public enum TableClusteredInd : int
        {
            Normal=0,
            InsertTime=1,
            Dimension=2,
            Time = InsertTime,
            None = Normal,
        }

        public enum RowCompressionModeInd : int
        {
            None=0,
            Adaptive = 1,
            Static = 2
        }

        /// <summary>
        /// TabPartition.Print writes the member name through ToString after the EVERY constant and
        /// omits it for None, so the names double as SQL keywords.
        /// </summary>
        public enum DurationInd : int
        {
            None = 0,
            YEAR = 1,
            YEARS = 2,
            MONTH = 3,
            MONTHS = 4,
            DAY = 5,
            DAYS = 6,
            HOUR = 7,
            HOURS = 8,
            MINUTE = 9,
            MINUTES = 10,
            SECOND = 11,
            SECONDS = 12,
            MICROSECOND = 13,
            MICROSECONDS = 14
        }


        /// <summary>
        /// Reports DBInd.LIB as the database type for this table model.
        /// </summary>
        public override DorleRia.Schema.Common.PlInterfaces.DBInd DBType
        {
            get
            {
                return DBInd.LIB;
            }
        }

        /// <summary>
        /// The numbers are Default 0, Column 1, Row 2 and None 3.
        /// </summary>
        public enum TableOrgInd : int
        {
            Default = 0,
            Column,
            Row,
            None = 3,
        };

        /// <summary>
        /// These names start non-null, and the setters never replace them with null. CopyTo clones
        /// them, and CheckProperties still guards against null.
        /// </summary>
        [DataMember]
        private CNS2FullName m_RowType = new CNS2FullName();

        [DataMember]
        private CNS2FullName m_Hierarchy = new CNS2FullName();

        [DataMember]
        private CNS2FullName m_Super = new CNS2FullName();

        /// <summary>
        /// Maps sequence number to column name. PartitioningDifferent compares it by position, and
        /// NeedRecreateTo looks up dropped columns in its values.
        /// </summary>
        [DataMember]
        private SortedList<int, string> m_slPartitionColumns = new SortedList<int, string>();

        /// <summary>
        /// Keys are assigned downward by AddDimension. Each value is the ordered column list of one
        /// dimension.
        /// </summary>
        [DataMember]
        private SortedList<int, List<string>> m_slDimensions = new SortedList<int, List<string>>();

        /// <summary>
        /// The partitioning needs SetParent before its tablespace getters run. OnCreated does this
        /// for new tables, and CopyTo does it for copies.
        /// </summary>
        [DataMember] private TabPartitioning m_Partitioning = new TabPartitioning();

        /// <summary>
        /// Expects the first child of rootItem to be a CREATE or ALTER statement, whose own first
        /// child holds the table details. Items and attributes not handled below are ignored. For
        /// CREATE, columns are created in ParentDatabase and load themselves. For ALTER, only
        /// PCTFREE is read.
        /// </summary>
        public override void LoadFromDDL(PiItem rootItem, ICollection<NodeId> nodesIdsInDDL)
        {
            rootItem = rootItem.Children().First();
            
            if (rootItem.Name == "CREATE"){
                rootItem = rootItem.Children().First();
                
                // Only the attribute named temporary is recognised here, and it marks the table as
                // global temporary.
                foreach (PiItem nestedItem in rootItem.SelectItems("@*"))
                {
                    switch (nestedItem.Name)
                    {
                        case "temporary":
                            Type = TypeInd.GlobalTemporary;
                            break;
                    }
                }
                
                // Columns get SeqNo 0, 1, 2… in the order their COLUMN_SPEC items appear in the
                // DDL.
                int seqNo = 0; 
                foreach (PiItem nestedItem in rootItem.Children().ToList()){
                    switch (nestedItem.Name)
                    {
                        case "QNAME":
                            break;
                        case "COLUMN_SPEC":
                            {
                                // The column id hangs under this table's RealFullID. The name from
                                // QNAME goes through CNSTextHelper.NameToModel before the node is
                                // created.
                                NodeId fullId = NodeId.Create(RealFullID, CNSTextHelper.NameToModel(nestedItem.SelectSingleItem("QNAME").GetAttributeValue("value")
                                  , false), SQLObject.Column);                
                                ICNSNode column = ParentDatabase.CreateAddNode(fullId);
                                ((IOrdered)column).SeqNo = seqNo++;
                                column.LoadFromDDL(nestedItem, nodesIdsInDDL);
                            }
                            break;
                        // A CREATE … AS statement makes a query table whose body is the SQL text
                        // of the first child.
                        case "CREATE_AS":
                            Type = TypeInd.Query;
                            PiItem nestedItem2 = nestedItem.Children().First();
                            Body = nestedItem2.SqlText;
                            break;
                        // The flag is set first. The mode then follows the first child's name, and
                        // any name other than ADAPTIVE or STATIC leaves the mode unchanged.
                        case "COMPRESSION":
                            RowCompression = true;
                            switch (nestedItem.Children().First().Name)
                            {
                                case "ADAPTIVE":
                                    RowCompressionMode = RowCompressionModeInd.Adaptive;
                                break;
                                    case "STATIC":
                                    RowCompressionMode = RowCompressionModeInd.Static; // комперссия - static
                                break;
                            }
                        break;
                        // Actions other than delete_rows and preserve_rows leave PreserveOnCommit
                        // as it was.
                        case "ON_COMMIT":
                            switch (nestedItem.GetAttributeValue("action"))
                            {
                                case "delete_rows":
                                    PreserveOnCommit = false;
                                break;
                                case "preserve_rows":
                                PreserveOnCommit = true;
                                break;
                            }
                        break;

                        // The tablespace name is the value attribute of the first child.
                        case "TABLESPACE":
                            Tablespace = nestedItem.Children().First().GetAttributeValue("value");
                        break;
                    }
                }
            }else if (rootItem.Name == "ALTER"){

                rootItem = rootItem.Children().First();
                
                foreach (PiItem nestedItem in rootItem.Children().ToList())
                {
                    switch (nestedItem.Name)
                    {
                        case "QNAME":
                            break;
                        case "PCTFREE":
                            // Convert.ToInt32 turns a null attribute into 0 and throws
                            // FormatException for non-numeric text.
                            PCTFree = Convert.ToInt32(nestedItem.GetAttributeValue("value"));
                            break;

                    }
                }

            }
            
        }
        
        /// <summary>
        /// base.CopyTo runs first. A target of another type receives only the base part. Nested
        /// objects are cloned, so later edits on either table do not reach the other.
        /// </summary>
        public override void CopyTo(ICNSNode iNodeTarget)
		{
			base.CopyTo(iNodeTarget);
			CNS2Table_UDB oTarget = iNodeTarget as CNS2Table_UDB;
			if (null == oTarget) return;
            oTarget.m_sTablespaceIndex = this.m_sTablespaceIndex;
            oTarget.m_sTablespaceLong = this.m_sTablespaceLong;
			oTarget.m_bits = m_bits;
			oTarget.m_nPCTFree = m_nPCTFree;
			oTarget.m_indLockSize = m_indLockSize;
			oTarget.TableOrg = TableOrg;
			// Looks up the target's own column with the same name, which relies on the columns
			// already being present on the target after base.CopyTo.
			if (_oidColumn != null)
			{
				oTarget._oidColumn = (CNS2Column_UDB)oTarget.Columns[_oidColumn.Name];
			}
			oTarget.m_RowType = m_RowType.Clone();
			oTarget.m_Hierarchy = m_Hierarchy.Clone();
			oTarget.m_Super = m_Super.Clone();
			// A new sorted list with the same entries. The string values are shared, which is
			// harmless because strings are immutable.
			oTarget.m_slPartitionColumns 
                = new SortedList<int, string>(m_slPartitionColumns);
			// Each dimension list is copied into a new List under the same key. The loop direction
			// does not affect the sorted result.
			oTarget.m_slDimensions = new SortedList<int, List<string>>();
			for (int i = Dimensions.Count - 1; i >= 0; i--)
			{
				oTarget.Dimensions.Add(Dimensions.Keys[i], new List<string>(Dimensions.Values[i]));
			}
			// The target's organization is created lazily by the getter if needed. CopyTo then
			// replaces its column list.
			KeySequenceOrganization.CopyTo(oTarget.KeySequenceOrganization);
			oTarget.m_indTableStatus = m_indTableStatus;
            // The clone is re-parented to the target, so its partition tablespaces map through the
            // target's ids.
            if (m_Partitioning != null)
            {
                oTarget.m_Partitioning = m_Partitioning.Clone();
                oTarget.m_Partitioning.SetParent(oTarget);
            }
            else
            {
                oTarget.m_Partitioning = null;
            }
	        
			
            oTarget.m_SecPolicy = m_SecPolicy;
            oTarget.m_AuditPolicy = m_AuditPolicy;
            oTarget.m_StagingBaseTable = this.m_StagingBaseTable;
            oTarget.ActivateNoLogging = ActivateNoLogging;
            oTarget.ClusteredStatus = ClusteredStatus;
            // Assigned after m_bits has been copied. When the target's previous mode differs, the
            // setter rewrites the RowCompression bit from this mode.
            oTarget.RowCompressionMode = RowCompressionMode;
			// Builds a fresh Versioning child under the target. Its full id is the target's
			// RealFullID plus a Versioning id named after the table. The source's versioning
			// settings are then copied into it.
			if (Versioning != null)
			{
				var oNewVersioning =
					new CNS2Versioning { Parent = oTarget };
				oNewVersioning.SetFullID(oTarget.RealFullID + NodeId.Create(oTarget.RealFullID.Name, SQLObject.Versioning));
				oTarget.Versioning = oNewVersioning;
				Versioning.CopyTo(oNewVersioning);
			}
			else
			{
				oTarget.Versioning = null;    
			}
            
            if (!string.IsNullOrWhiteSpace(this.Statistics_Profile))
            {
                oTarget.Statistics_Profile = this.Statistics_Profile;
            }
		}

        /// <summary>
        /// After the base drop, the column is removed from every dimension list that contains it.
        /// Dimensions left empty stay in place. Key sequence removal is guarded because RemoveCol
        /// throws for an unknown name.
        /// </summary>
        public override void DropColumn(NodeId sColName, bool bFixConstraints)
        {
            base.DropColumn(sColName, bFixConstraints);
            for (int i = m_slDimensions.Count - 1; i >= 0; i--)
            {
                List<string> lDimension = m_slDimensions.Values[i];
                for (int j = 0; j < lDimension.Count; j++)
                {
                    if (lDimension[j] == sColName.Name)
                    {
                        lDimension.RemoveAt(j);
                    }
                }
            }

            if (KeySequenceOrganization.Columns.ContainsKey(sColName.Name))
            {
                KeySequenceOrganization.RemoveCol(sColName.Name);
            }
        }

       /// <summary>
       /// Scans every dimension for the exact name. Gives the same result as
       /// DimensionsContainsColumn.
       /// </summary>
       internal bool ColumnPresentInDimension(string sColName)
        {
           for (int i = m_slDimensions.Count - 1; i >= 0; i--)
           {
               List<string> lDimension = m_slDimensions.Values[i];
               for (int j = 0; j < lDimension.Count; j++)
               {
                   if (lDimension[j] == sColName)
                   {
                       return true;
                   }
               }
           }
           return false;
        }

        /// <summary>
        /// Renaming to the same name returns at once. Otherwise every dimension entry is renamed in
        /// place, and a key sequence entry is re-added under the new name with the same range
        /// before the old key is removed. Add throws ArgumentException if the new name is already a
        /// key sequence column.
        /// </summary>
        public override void RenameColumn(string sOldName, string sNewName, bool bFixConstraints)
        {
            if (sOldName == sNewName) return;
            base.RenameColumn(sOldName, sNewName, bFixConstraints);
            for (int i = m_slDimensions.Count - 1; i >= 0; i--)
            {
                List<string> lDimension = m_slDimensions.Values[i];
                for (int j = 0; j < lDimension.Count; j++)
                {
                    if (lDimension[j] == sOldName)
                    {
                        lDimension[j] = sNewName;
                    }
                }
            }
            var key = sOldName;
            if (KeySequenceOrganization.Columns.ContainsKey(key))
            {
                var newKey = sNewName;
                KeySequenceOrganization.Columns.Add(newKey, KeySequenceOrganization.Columns[key]);
                KeySequenceOrganization.RemoveCol(sOldName);
            }
        }

        /// <summary>
        /// Two null lists count as equal, and one null list counts as a difference. Otherwise keys
        /// and names are compared by position. Finally, this table having fewer partitions than
        /// oTable counts as a difference. For example, {1:"A"} against {1:"A"} with 2 and 3
        /// partitions returns true.
        /// </summary>
        public bool PartitioningDifferent(CNS2Table_UDB oTable)
        {
            if (m_slPartitionColumns == null && oTable.m_slPartitionColumns == null)
                return false;
            if (m_slPartitionColumns == null || oTable.m_slPartitionColumns == null)
                return true;

            if (m_slPartitionColumns.Count != oTable.m_slPartitionColumns.Count)
                return true;
            for (int i = 0; i < m_slPartitionColumns.Count; i++)
            {
                if (m_slPartitionColumns.Keys[i] != oTable.m_slPartitionColumns.Keys[i] ||
                    m_slPartitionColumns.Values[i] != oTable.m_slPartitionColumns.Values[i])
                    return true;
            }

            if (m_Partitioning.Partitions.Count < oTable.Partitioning.Partitions.Count) return true;
            return false;
        }

        public override string ScriptAttach(string partition, bool lowInclusive, string starting, bool highInclusive, string ending, string sourceSchema, string sourceTable)
        {
            var sb = new StringBuilder();
            
            sb.Append(base.ScriptAttach(partition, lowInclusive, starting, highInclusive, ending, sourceSchema, sourceTable));

            // Follows the base attach script with a SET INTEGRITY statement for this table, ended
            // by StatementDelimiter. This statement is always appended.
            sb.AppendFormat("SET INTEGRITY FOR {0}{1}  GENERATE IDENTITY IMMEDIATE CHECKED{2}", ScriptFullName(), Environment.NewLine, StatementDelimiter);
            return sb.ToString();
        }

    
        internal bool DimensionsContainsColumn(string iColName)
        {
            foreach (var rows in m_slDimensions.Values)
            {
                foreach (var row in rows)
                {
                    if (row == iColName) 
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A new dimension's key is one less than the smallest existing key, and the first one gets
        /// 0. Three calls give keys 0, -1 and -2, stored as -2, -1, 0, so counting from the end
        /// gives the order in which they were added.
        /// </summary>
        public void AddDimension(string[] arColNames)
        {
            int i = 0;
            if (m_slDimensions.Count > 0)
            {
                i = m_slDimensions.Keys[0] - 1;
            }
            m_slDimensions.Add(i, new List<string>(arColNames));
        }

        public void ChangeDimension(int nDimIdx, string[] arColNames)
        {
            // Dimension numbers count from the end of the sorted list, so nDimIdx 0 is the first
            // dimension added. An index outside 0..Count-1 makes the Keys indexer throw.
            m_slDimensions[m_slDimensions.Keys[m_slDimensions.Count - 1 - nDimIdx]] = new List<string>(arColNames);
        }

        public void SwapDimensionsOrder(int nDimIdx1, int nDimIdx2)
        {
            // Unlike ChangeDimension and DropDimension, these indexes are positions in sorted key
            // order, counted from the start of the list. The two lists swap keys.
            int iFirstKey = m_slDimensions.Keys[nDimIdx1];
            List<string> lFirstDim = m_slDimensions[iFirstKey];
            int iSecondKey = m_slDimensions.Keys[nDimIdx2];
            List<string> lSecondDim = m_slDimensions[iSecondKey];

            m_slDimensions.Remove(iFirstKey);
            m_slDimensions.Remove(iSecondKey);

            m_slDimensions.Add(iFirstKey, lSecondDim);
            m_slDimensions.Add(iSecondKey, lFirstDim);
        }

        public void DropDimension(int nDimIdx)
        {
            // Uses the same reversed numbering as ChangeDimension. The keys of the remaining
            // dimensions are not renumbered.
            if (m_slDimensions.Count <= nDimIdx) throw new ArgumentException("Wrong dimension index.", "nDimIdx");
            m_slDimensions.RemoveAt(m_slDimensions.Count - 1 - nDimIdx);
        }

        /// <summary>
        /// Runs CheckSchema on each name and validates the OID column. Only the base call and the
        /// OID column receive the message list.
        /// </summary>
        public override void CheckProperties(List<string> lMessages)
        {
            base.CheckProperties(lMessages);
            if (m_RowType != null) m_RowType.CheckSchema(this);
            if (m_Hierarchy != null) m_Hierarchy.CheckSchema(this);
            if (m_Super != null) m_Super.CheckSchema(this);
            if (_oidColumn != null) _oidColumn.CheckProperties(lMessages);
        }

        public override void OnCreated()
        {
            base.OnCreated();
            // Binds the partitioning to this table so that its tablespace getters can map ids.
            m_Partitioning.SetParent(this);
        }

        public override DifferenceTree GetDifferences(ICNSNode pTarget)
        {
            if (this == null)
            {
                return null;
            }
            // A target of any other type, including null, gives no difference tree.
            if (!(pTarget is CNS2Table_UDB))
            {
                return null;
            }
            CNS2Table_UDB oSource = this;
            CNS2Table_UDB oTarget = pTarget as CNS2Table_UDB;
            if (oTarget == null)
            {
                return null;
            }
            // Starts from the base differences, or from an empty tree when the base returns null.
            DifferenceTree oDiffTree = base.GetDifferences(pTarget) ?? new DifferenceTree { };
            DifferenceTree oDimensionsTree = new DifferenceTree { };
            // The root row's label comes from a localised string resource. Its two sides show each
            // table's dimension count.
            string src = Quest.Toad.Util.Global.GetString("Dimensions");
            string left = oSource.Dimensions.Count.ToString();
            string right = oTarget.Dimensions.Count.ToString();
            DifferenceTreeNode mRootNode =
                    oDimensionsTree.AddRootNode(src, left, right, null, null);

            // One row is added for every dimension number up to the larger count. A side that
            // lacks that dimension shows an empty description.
            int dimCount = oSource.Dimensions.Count >= oTarget.Dimensions.Count
                               ? oSource.Dimensions.Count
                               : oTarget.Dimensions.Count;
            for (int i = 1; i <= dimCount; i++)
            {
                string name = string.Format("Dimension {0}", i);
                left = GetDimensionDesc(oSource, i);
                right = GetDimensionDesc(oTarget, i);

                oDimensionsTree.AddNode(name, left, right, mRootNode);
            }
            
            oDiffTree.MergeTrees(oDimensionsTree);

            // Null is returned instead of an empty tree when nothing differs.
            return oDiffTree.HasChanges ? oDiffTree : null;
        }

        private string GetDimensionDesc(CNS2Table_UDB tableUDB, int dimNumber)
        {
            string result = string.Empty;
            // The lookup is by position, with numbers 1 to N in the same reversed order as
            // ChangeDimension. A number beyond the table's count shows as an empty string here.
            if (dimNumber >= 1 && dimNumber <= tableUDB.Dimensions.Count)
            {
                // Concatenates the dimension's column names, each followed by a comma.
                foreach (string s in tableUDB.Dimensions.Values[tableUDB.Dimensions.Count - dimNumber])
                {
                    result += s + ",";
                }
                // Drops the trailing comma, so ["A","B"] gives "A,B,", which becomes "A,B".
                result = result.Remove(result.Length - 1);
            }
            return result;
        }

        /// <summary>
        /// Key sequence organization of the parent table, serialized as a reference. It maps each
        /// column name to a value range and records whether rows may overflow the ranges. It is
        /// printed as an ORGANIZE BY … KEY SEQUENCE clause.
        /// </summary>
        [DataContract(IsReference = true)]
        [KnownType(typeof(CNS2Table_UDB.KeySeqOrganization.ColParms))]
        public class KeySeqOrganization : ICNSComparable
        {
            /// <summary>
            /// The inclusive STARTING FROM and ENDING AT bounds printed for one column.
            /// </summary>
            [DataContract]
            public struct ColParms
            {
                [DataMember]
                public int StartingFrom;
                [DataMember]
                public int EndingAt;

                public ColParms(int nStartingFrom, int nEndingAt)
                {
                    StartingFrom = nStartingFrom;
                    EndingAt = nEndingAt;
                }
            }

            [DataMember] private bool m_bOverflowAllowed;
            /// <summary>
            /// SortedList orders the keys by the default string comparer. Print and IsEquals
            /// therefore see the columns in name order, not in the order they were added.
            /// </summary>
            [DataMember] private SortedList<string, ColParms> m_slColumns = new SortedList<string, ColParms>();
            /// <summary>
            /// Used only to read the executing server's version when printing.
            /// </summary>
            [DataMember] private readonly CNS2Table_UDB _parent;
            
            public KeySeqOrganization(CNS2Table_UDB parent)
            {
                this._parent = parent;
            }

            public SortedList<string, ColParms> Columns
            {
                get { return m_slColumns; }
            }

            public bool OverflowAllowed
            {
                get { return m_bOverflowAllowed; }
                set { m_bOverflowAllowed = value; }
            }

            /// <summary>
            /// Adding a name that is already present makes SortedList throw ArgumentException.
            /// </summary>
            public void AddCol(string iColName, int nStartingFrom, int nEndingAt)
            {
                m_slColumns.Add(iColName, new ColParms(nStartingFrom, nEndingAt));
            }

            /// <summary>
            /// An unknown name throws ArgumentException with a resource message. Callers that may
            /// pass a missing name check ContainsKey first.
            /// </summary>
            public void RemoveCol(string iColName)
            {
                if (m_slColumns.ContainsKey(iColName))
                {
                    m_slColumns.Remove(iColName);
                }
                else throw new ArgumentException(string.Format(Resources.Exc__KeySeqOrg_CannotRemoveCol, iColName), "iColName");
            }

            public bool IsExists
            {
                get
                {
                    if (m_slColumns != null && m_slColumns.Count > 0) 
                        return true; 
                    return false;
                }
            }

            public string Print(int nIndentation, QuotingTypeInd indQuoting)
            {
                return Print(nIndentation, null, indQuoting);
            }

            /// <summary>
            /// Returns empty text when there are no columns. Otherwise the text has a header line,
            /// one "name STARTING FROM a ENDING AT b" line per column with commas between them, a
            /// closing parenthesis line, and ALLOW OVERFLOW or DISALLOW OVERFLOW. Each piece is
            /// also passed to iSB under a block name when a builder is given.
            /// </summary>
            public string Print(int nIndentation, IScriptBuilder iSB, QuotingTypeInd indQuoting)
            {
                if (!IsExists)
                {
                    return string.Empty;
                }
                StringBuilder sb = new StringBuilder();

                string sIndentation = new string(' ', nIndentation);

                // Servers at 10.5 or later get "ORGANIZE BY ROW USING KEY SEQUENCE". Older servers
                // get "ORGANIZE BY KEY SEQUENCE".
                var libertyServerVersion = _parent.RootManager.ServerForExecute.Connection.ServerVersion.CompareTo("10.5") >= 0;

                StringBuilder keySequenceDataDefinitionStatement = new StringBuilder(sIndentation + "ORGANIZE BY ");

                if (libertyServerVersion)
                    keySequenceDataDefinitionStatement.Append("ROW USING ");

                keySequenceDataDefinitionStatement.Append("KEY SEQUENCE (\r\n");

                sb.Append(keySequenceDataDefinitionStatement.ToString());
                if (iSB != null)
                {
                    iSB.Append(CNS2PairTable.BlockInd.KeySequence_Header.ToString(), keySequenceDataDefinitionStatement.ToString());
                }
                for (int i = 0; i < m_slColumns.Count; i++)
                {
                    ColParms oParms = m_slColumns.Values[i];
                    keySequenceDataDefinitionStatement = new StringBuilder();
                    keySequenceDataDefinitionStatement.AppendFormat("{0}  {1} STARTING FROM {2} ENDING AT {3}",
                                     sIndentation, CNS2Node.QuoteName(m_slColumns.Keys[i], indQuoting), oParms.StartingFrom, oParms.EndingAt);
                    if (i < m_slColumns.Count - 1)
                    {
                        keySequenceDataDefinitionStatement.Append(",");
                    }
                    keySequenceDataDefinitionStatement.Append("\r\n");
                    sb.Append(keySequenceDataDefinitionStatement.ToString());
                    if (iSB != null)
                    {
                        // Column blocks are named by position, for example KeySequence_Col_0 for
                        // the first column in name order.
                        iSB.Append("KeySequence_Col_" + i.ToString(), keySequenceDataDefinitionStatement.ToString());
                    }
                }
                keySequenceDataDefinitionStatement = new StringBuilder(sIndentation + "  )\r\n");
                sb.Append(keySequenceDataDefinitionStatement.ToString());
                if (iSB != null)
                {
                    iSB.Append(CNS2PairTable.BlockInd.KeySequence_Columns_EndDef.ToString(), keySequenceDataDefinitionStatement.ToString());
                }

                keySequenceDataDefinitionStatement = new StringBuilder(sIndentation + (m_bOverflowAllowed ? "ALLOW OVERFLOW" : "DISALLOW OVERFLOW"));
                sb.Append(keySequenceDataDefinitionStatement.ToString());
                if (iSB != null)
                {
                    iSB.Append(CNS2PairTable.BlockInd.KeySequence_Overflow.ToString(), keySequenceDataDefinitionStatement.ToString());
                }

                return sb.ToString();
            }

            /// <summary>
            /// Replaces the target's column list with a new one and copies the overflow flag. The
            /// target keeps its own parent.
            /// </summary>
            public void CopyTo(KeySeqOrganization oKeySeqOrg)
            {
                oKeySeqOrg.m_bOverflowAllowed = m_bOverflowAllowed;
                oKeySeqOrg.m_slColumns = new SortedList<string, ColParms>();
                foreach (KeyValuePair<string, ColParms> sii in m_slColumns)
                {
                    oKeySeqOrg.AddCol(sii.Key, sii.Value.StartingFrom, sii.Value.EndingAt);
                }
            }

            /// <summary>
            /// Equality means identical printed text with forced quoting. Column names, ranges and
            /// the overflow clause all count. A target of another type makes the cast throw
            /// InvalidCastException.
            /// </summary>
            public bool IsEquals(object oTarget, ICNSPLSettings plSettings = null)
            {
                KeySeqOrganization oTable = (KeySeqOrganization)oTarget;
                if (oTable.Print(0, QuotingTypeInd.Force)
                    != Print(0, QuotingTypeInd.Force))
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Range partitioning of the parent table. It holds partition key columns keyed by sequence
        /// number, partitions keyed by partition number, a list of key column names, and the names
        /// of cycled regular and LOB tablespaces.
        /// </summary>
        [DataContract]
        public class TabPartitioning : ICloneable, ICNSComparable
        {
            /// <summary>
            /// Not a DataMember, so it is null after deserialization or cloning until SetParent is
            /// called. The tablespace getters of each TabPartition read it.
            /// </summary>
            private CNS2Table_UDB m_oTable;
            #region static members//для избежания создания лишних пустых объектов

            /// <summary>
            /// The field initialisers point at these shared empty collections, and Initialized
            /// tests for that. The constructor's Init call replaces them at once, so every instance
            /// built with new gets its own collections.
            /// </summary>
            static readonly SortedList<int, TabPartColumn> s_slColumns = new SortedList<int, TabPartColumn>();
            static readonly SortedList<int, TabPartition> s_slPartitions = new SortedList<int, TabPartition>();
            static readonly List<string> s_listColNames = new List<string>();

            #endregion

            internal void SetParent(CNS2Table_UDB oTable)
            {
                m_oTable = oTable;
            }

            public TabPartitioning()
            {
                Init();
            }

            /// <summary>
            /// Cycled tablespace names, filled by AddCycledTablespace. A regular tablespace listed
            /// here is left out of the partition IN and INDEX IN clauses.
            /// </summary>
            [DataMember] private List<string> m_TablespaceList;
            [DataMember] private List<string> m_TablespaceLobList;

            /// <summary>
            /// One partition key column with its NULLS FIRST or NULLS LAST setting. Both values are
            /// fixed at construction.
            /// </summary>
            [DataContract]
            public class TabPartColumn : ICloneable, ICNSPrintable, ICNSComparable
            {
                [DataMember] 
                private readonly string m_iName;
                [DataMember] private readonly bool m_bNullsFirst;

                internal TabPartColumn(string iName, bool bNullsFirst)
                {
                    this.m_iName = iName;
                    this.m_bNullsFirst = bNullsFirst;
                }

                public string Name
                {
                    get { return this.m_iName; }
                }

                public bool NullsFirst
                {
                    get { return this.m_bNullsFirst; }
                }

                object ICloneable.Clone()
                {
                    return this.Clone();
                }

                public TabPartColumn Clone()
                {
                    TabPartColumn coln = new TabPartColumn(this.m_iName, this.m_bNullsFirst);
                    return coln;
                }

                /// <summary>
                /// Prints the quoted name followed by NULLS FIRST or NULLS LAST. For example, with
                /// bNullsFirst false, NAME becomes "NAME NULLS LAST".
                /// </summary>
                public string Print(QuotingTypeInd indQuoting)
                {
                    StringBuilder sb = new StringBuilder();

                    sb.Append(CNS2Node.QuoteName(m_iName, indQuoting));
                    sb.Append(this.m_bNullsFirst ? " NULLS FIRST" : " NULLS LAST");

                    return sb.ToString();
                }

                /// <summary>
                /// Names are compared with ordinal, case-sensitive Equals. A target of another type
                /// throws ArgumentException.
                /// </summary>
                public virtual bool IsEquals(object oTarget, ICNSPLSettings plSettings = null)
                {
                    TabPartColumn oPartColumn = oTarget as TabPartColumn;
                    if (oPartColumn == null)
                    {
                        throw new ArgumentException("Wrong type.", "oTarget");
                    }
                    if (!this.m_iName.Equals(oPartColumn.m_iName)
                        || m_bNullsFirst != oPartColumn.m_bNullsFirst)
                    {
                        return false;
                    }
                    return true;
                }
            }

            /// <summary>
            /// One range partition with fixed bounds and optional data, LOB and index tablespaces.
            /// The EVERY constant and duration have no DataMember, so they are not serialized, and
            /// EveryClauseIsUsedInPartitioning is false after a round trip.
            /// </summary>
            [DataContract]
            [SimplyComparable]
            public class TabPartition : ICloneable, ICNSComparable
            {
                /// <summary>
                /// Not serialized, and null after Clone until SetPartitioning is called. The
                /// tablespace getters reach the table through it.
                /// </summary>
                private CNS2Table_UDB.TabPartitioning m_oPartitioning;

                [DataMember] private readonly string m_sName;
                [DataMember] private readonly string m_sLowValue;
                [DataMember] private readonly string m_sHighValue;
                [DataMember] private readonly bool m_bLowInclusive;
                [DataMember] private readonly bool m_bHighInclusive;
                [DataMember] private readonly NodeId m_iSpace;
                [DataMember] private readonly NodeId m_iLobSpace;
                [DataMember] private readonly NodeId _indexTableSpace;

                private readonly string m_sEveryConstantValue;
                private readonly DurationInd m_indEveryDuration;

                internal void SetPartitioning(CNS2Table_UDB.TabPartitioning oPartitioning)
                {
                    m_oPartitioning = oPartitioning;
                }

                /// <summary>
                /// Null data or LOB tablespace names leave the ids null. The index tablespace is
                /// also skipped for an empty string, whereas an empty data or LOB name still
                /// creates an id.
                /// </summary>
                internal TabPartition(TabPartitioning oPartitioning, string sName,
                                            string sLowValue, bool bLowInclusive,
                                            string sHighValue, bool bHighInclusive,
                                            string sSpace
                                            , string sLobSpace, string indexTableSpace, string sEveryConstantValue, DurationInd indEveryDuration)
                {
                    this.m_oPartitioning = oPartitioning;

                    this.m_sName = sName;
                    this.m_sLowValue = sLowValue;
                    this.m_sHighValue = sHighValue;
                    this.m_bLowInclusive = bLowInclusive;
                    this.m_bHighInclusive = bHighInclusive;

                    this.m_sEveryConstantValue = sEveryConstantValue;
                    this.m_indEveryDuration = indEveryDuration;

                    if (sSpace != null)
                    {
                        this.m_iSpace = NodeId.Create(sSpace, SQLObject.Tablespace);
                    }

                    if (sLobSpace != null)
                    {
                        this.m_iLobSpace = NodeId.Create(sLobSpace, SQLObject.Tablespace);
                    }

                    if (!string.IsNullOrEmpty(indexTableSpace))
                    {
                        _indexTableSpace = NodeId.Create(indexTableSpace, SQLObject.Tablespace);
                    }
                }

                /// <summary>
                /// A missing tablespace stays null. Otherwise the id is mapped through the owning
                /// table, which requires both the partitioning and its table to be set.
                /// </summary>
                public NodeId ITablespace
                {
                    get
                    {
                        if (m_iSpace == null) return m_iSpace;
                        CNS2Table_UDB oTable = this.m_oPartitioning.m_oTable;
                        return oTable.GetMapped(m_iSpace, oTable.RealFullID);
                    }
                }

                [PropertyCompare]
                public string Name
                {
                    get { return m_sName; }
                }

                public string LowValue
                {
                    get { return m_sLowValue; }
                }

                public string HighValue
                {
                    get { return m_sHighValue; }
                }

                public bool LowInclusive
                {
                    get { return m_bLowInclusive; }
                }

                public bool HighInclusive
                {
                    get { return m_bHighInclusive; }
                }

                [PropertyCompare]
                public string Tablespace
                {
                    // The mapped name, so a mapping can change what is compared and shown.
                    get { return m_iSpace == null ? null : ITablespace.Name; }
                }

                /// <summary>
                /// Mapped through the owning table in the same way as ITablespace.
                /// </summary>
                public NodeId TablespaceLob
                {
                    get
                    {
                        if (m_iLobSpace == null) return m_iLobSpace;
                        CNS2Table_UDB oTable = this.m_oPartitioning.m_oTable;
                        return oTable.GetMapped(m_iLobSpace, oTable.RealFullID);
                    }
                }

                public NodeId IndexTablespace
                {
                    get
                    {
                        if (_indexTableSpace == null) return _indexTableSpace;
                        CNS2Table_UDB oTable = m_oPartitioning.m_oTable;
                        return oTable.GetMapped(_indexTableSpace, oTable.RealFullID);
                    }
                }

                public string EveryConstantValue
                {
                    get { return m_sEveryConstantValue; }
                }
                public DurationInd EveryDuration
                {
                    get { return m_indEveryDuration; }
                }

                public bool EveryClauseIsUsedInPartitioning
                {
                    // A partition created through the short AddPartition overload has string.Empty
                    // here. Any other value, except null, is treated as an EVERY clause.
                    get { return !string.IsNullOrEmpty(m_sEveryConstantValue); }
                }

                object ICloneable.Clone()
                {
                    return this.Clone();
                }

                /// <summary>
                /// The clone has no partitioning link. TabPartitioning.Clone sets it afterwards
                /// with SetPartitioning.
                /// </summary>
                public TabPartition Clone()
                {
                    TabPartition part = new TabPartition(null,
                        m_sName, m_sLowValue, m_bLowInclusive, m_sHighValue, m_bHighInclusive,
                        m_iSpace == null ? null : m_iSpace.Name,
                        m_iLobSpace == null ? null : m_iLobSpace.Name,
                        _indexTableSpace == null ? null : _indexTableSpace.Name,
                        m_sEveryConstantValue, m_indEveryDuration
                        );
                    return part;
                }

                /// <summary>
                /// Writes "PARTITION name STARTING low INCLUSIVE|EXCLUSIVE  ENDING high …". A bound
                /// that contains a comma is wrapped in parentheses, so "1,2" becomes "(1,2)". With
                /// an EVERY clause, the PARTITION name and all tablespace clauses are left out.
                /// </summary>
                public string Print(QuotingTypeInd indQuoting, IScriptBuilder iSB, ICNSPLSettings plSettings)
                {
                    StringBuilder sb = new StringBuilder();

                    // Tablespace clauses are printed only when the
                    // DB2_EnableExpertModeDB2VersionommonFunci10 option is on.
                    var bAddTablespaceName = plSettings.GetBoolean(PlOptionIdx.DB2_EnableExpertModeDB2VersionommonFunci10);

                    if (!EveryClauseIsUsedInPartitioning)
                        sb.AppendFormat("PARTITION {0}", m_sName);

                    sb.AppendFormat(" STARTING {0} {1}",
                        (m_sLowValue.IndexOf(',') >= 0 ? "(" + m_sLowValue + ")" : m_sLowValue),
                        m_bLowInclusive ? "INCLUSIVE" : "EXCLUSIVE");

                    sb.AppendFormat("  ENDING {0} {1}",
                        (m_sHighValue.IndexOf(',') >= 0 ? "(" + m_sHighValue + ")" : m_sHighValue),
                        m_bHighInclusive ? "INCLUSIVE" : "EXCLUSIVE");

                    if (this.EveryClauseIsUsedInPartitioning)
                    {
                        sb.AppendFormat(" EVERY ( {0}{1} )", m_sEveryConstantValue, (this.m_indEveryDuration != DurationInd.None ? " " + m_indEveryDuration.ToString() : string.Empty) );
                    }
                    else
                    {
                        // The non-short-circuit & still evaluates the option, but the inner &&
                        // stops before the cycled lookup when there is no tablespace. A cycled
                        // regular tablespace is not named here.
                        if ((   m_iSpace != null 
                            && !m_oPartitioning.ContainsCycledTablespace(m_iSpace.Name, CNS2Tablespace.TypeInd.REGULAR)) &
                            bAddTablespaceName)
                        {
                            sb.Append( " IN ");
                            sb.Append(CNS2Node.QuoteName(GetTrueSpaceName(m_iSpace, iSB), indQuoting));
                        }

                        // The index tablespace follows the same rules and also checks that the
                        // partitioning is set.
                        if ((_indexTableSpace != null 
                            && this.m_oPartitioning != null 
                            && !this.m_oPartitioning.ContainsCycledTablespace(_indexTableSpace.Name, CNS2Tablespace.TypeInd.REGULAR)) &
                            bAddTablespaceName)
                        {
                            sb.Append(" INDEX IN ");
                            sb.Append(CNS2Node.QuoteName(GetTrueSpaceName(_indexTableSpace, iSB), indQuoting));
                        }

                        // The mapped TablespaceLob decides whether LONG IN is printed, while the
                        // name comes from the raw id through GetTrueSpaceName. Cycled LOB
                        // tablespaces are not filtered here.
                        if (TablespaceLob != null & bAddTablespaceName)
                        {
                            sb.Append(" LONG IN ");
                            sb.Append(CNS2Node.QuoteName(GetTrueSpaceName(m_iLobSpace, iSB), indQuoting));
                        }
                    }


                    return sb.ToString();
                }

                /// <summary>
                /// Maps the id through the owning table when one is bound, then through the
                /// builder's global mapping when FM_MappingConstFromName is present. It expects a
                /// non-null script builder. Without the modifier, an empty NullDictionary makes the
                /// second step do nothing.
                /// </summary>
                private string GetTrueSpaceName(NodeId iSpace, IScriptBuilder iSB)
                {
                    NodeId iSpaceResult;
                    bool bMappingConstantApplied = iSB.IsModifierPresent(ScriptModifier.FM_MappingConstFromName);
                    IDictionary<NodeId, NodeId> dGlobalMappings =
                        bMappingConstantApplied
                            ? (IDictionary<NodeId, NodeId>) iSB.GetModifier(ScriptModifier.DB2_MappingConstantName)
                            : null;

                    if (dGlobalMappings == null)
                        dGlobalMappings = NullDictionary<NodeId, NodeId>.Instance;

                    if (m_oPartitioning != null && m_oPartitioning.m_oTable != null)
                        iSpaceResult = m_oPartitioning.m_oTable.GetMapped(iSpace, m_oPartitioning.m_oTable.RealFullID);
                    else
                        iSpaceResult = iSpace;

                    if (dGlobalMappings.ContainsKey(iSpaceResult))
                        iSpaceResult = dGlobalMappings[iSpaceResult];

                    return iSpaceResult.Name;
                }

                /// <summary>
                /// Without settings, any change in name, bounds or tablespaces means unequal. With
                /// settings, DB2_DifferenceRenamePartitions excuses name and bound changes, and
                /// PK_DifferenceDynamicTableSpace excuses tablespace changes. The EVERY fields are
                /// not compared.
                /// </summary>
                public bool IsEquals(object oTarget, ICNSPLSettings plSettings = null)
                {
                    TabPartition oPartition = oTarget as TabPartition;
                    if (oPartition == null)
                    {
                        throw new ArgumentException("Wrong type.", "oTarget");
                    }
                    bool bDynamicTableSpaceChangingMode = false;
                    bool bRenamingMode = false;
                    if(plSettings != null)
                    {
                        bDynamicTableSpaceChangingMode = plSettings.GetBoolean(PlOptionIdx.PK_DifferenceDynamicTableSpace);
                        bRenamingMode = plSettings.GetBoolean(PlOptionIdx.DB2_DifferenceRenamePartitions);
                    }

                    if (this.m_sName != oPartition.m_sName
                        || this.m_sLowValue != oPartition.m_sLowValue
                        || this.m_bLowInclusive != oPartition.m_bLowInclusive
                        || this.m_sHighValue != oPartition.m_sHighValue
                        || this.m_bHighInclusive != oPartition.m_bHighInclusive)
                    {
                        if (!bRenamingMode) return false;
                    }

                    // The data tablespace is compared by mapped name, and the LOB and index
                    // tablespaces by mapped NodeId.
                    if (   this.Tablespace != oPartition.Tablespace
                        || this.TablespaceLob != oPartition.TablespaceLob
                        || this.IndexTablespace != oPartition.IndexTablespace)
                    {
                        if (!bDynamicTableSpaceChangingMode)
                            return false;
                    }

                    return true;
                }
            }

            private bool Initialized
            {
                // False only while the collections are still the shared statics.
                get { return !(m_slColumns == s_slColumns); }
            }

            /// <summary>
            /// Gives this instance its own collections. When already initialised it does nothing,
            /// so repeated calls keep existing content.
            /// </summary>
            private void Init()
            {
                if (Initialized) return;

                m_slColumns = new SortedList<int, TabPartColumn>();
                m_slPartitions = new SortedList<int, TabPartition>();
                m_listColNames = new List<string>();

                m_TablespaceList = new List<string>();
                m_TablespaceLobList = new List<string>();
            }

            [DataMember]
            private SortedList<int, TabPartColumn> m_slColumns = s_slColumns;
            [DataMember]
            private SortedList<int, TabPartition> m_slPartitions = s_slPartitions;
            [DataMember]
            private List<string> m_listColNames = s_listColNames;

            /// <summary>
            /// Empties columns, partitions and names but keeps the cycled tablespace lists.
            /// </summary>
            public void Clear()
            {
                if (!Initialized) return;

                m_slColumns.Clear();
                m_slPartitions.Clear();
                m_listColNames.Clear();
            }

            /// <summary>
            /// Answers from the name list, not from the column map.
            /// </summary>
            public bool ContainsColumn(string iName)
            {
                return m_listColNames.Contains(iName);
            }

            /// <summary>
            /// A null name throws ArgumentNullException. A sequence number or name already used
            /// throws ApplicationException. The name list gets the name only once.
            /// </summary>
            public void AddColumn(int nPartkeyColseq, string sName, bool bNullsFirst)
            {
                Init();

                if (sName == null) throw new ArgumentNullException();
                if (m_slColumns.ContainsKey(nPartkeyColseq))
                {
                    throw new ApplicationException(Resources.Exc_TablePartColSeqNumAlreadyDefined);
                }
                for (int i = 0; i < m_slColumns.Values.Count; i++)
                {
                    if (m_slColumns.Values[i].Name.Equals(sName))
                    {
                        throw new ApplicationException(string.Format(Resources.Exc_TablePartColAlreadyDefined,
                                                                      sName));
                    }
                }
                m_slColumns.Add(nPartkeyColseq, new TabPartColumn(sName, bNullsFirst));
                if (!m_listColNames.Contains(sName))
                {
                    m_listColNames.Add(sName);
                }
            }

            /// <summary>
            /// The name must be in the name list, or ApplicationException is thrown. The keys of
            /// the remaining columns are not renumbered.
            /// </summary>
            public void RemoveColumn(string sName)
            {
                if (sName == null) throw new ArgumentNullException("sName");
                if (m_listColNames.Contains(sName))
                {
                    m_listColNames.Remove(sName);
                    for (int i = 0; i < m_slColumns.Values.Count; i++)
                    {
                        if (m_slColumns.Values[i].Name.Equals(sName))
                        {
                            m_slColumns.RemoveAt(i);
                            return;
                        }
                    }
                }
                throw new ApplicationException(string.Format(Resources.Exc_TablePartColNotExist,
                                                              sName));
            }

            /// <summary>
            /// Creates a partition without an EVERY clause by passing string.Empty and
            /// DurationInd.None.
            /// </summary>
            public void AddPartition(int nPartNum, string sName, string sLowValue, bool bLowInclusive,
                                     string sHighValue, bool bHighInclusive, string sSpace, string sLobSpace
									, string indexTableSpace               )
            {
                AddPartition(nPartNum, sName, sLowValue, bLowInclusive, sHighValue, bHighInclusive, sSpace, sLobSpace, indexTableSpace, string.Empty, DurationInd.None);
            }

            /// <summary>
            /// A partition number that is already used throws ApplicationException. The new
            /// partition is bound to this partitioning.
            /// </summary>
            public void AddPartition(int nPartNum, string sName, string sLowValue, bool bLowInclusive,
                                     string sHighValue, bool bHighInclusive, string sSpace, string sLobSpace, string indexTableSpace, string sEveryConstantValue, DurationInd indEveryDuration)
            {
                Init();

                if (m_slPartitions.ContainsKey(nPartNum))
                {
                    throw new ApplicationException(string.Format(Resources.Exc_TablePartitionAlreadyExists, nPartNum));
                }

                TabPartition part = new TabPartition(this, sName, sLowValue, bLowInclusive, sHighValue, bHighInclusive, sSpace, sLobSpace, indexTableSpace, sEveryConstantValue, indEveryDuration);
                m_slPartitions.Add(nPartNum, part);
            }

            public void RemovePartition(int nPartNum)
            {
                // An unknown partition number throws ArgumentException.
                if (!m_slPartitions.ContainsKey(nPartNum))
                {
                    throw new ArgumentException(
                        string.Format(Resources.Exc_TablePartitionNotExists, nPartNum));
                }
                m_slPartitions.Remove(nPartNum);
            }

            /// <summary>
            /// Returns empty text unless both columns and partitions exist. Otherwise it prints a
            /// new line, "PARTITION BY RANGE", the column list, and then each partition in key
            /// order, indented two and four spaces beyond nIndentation.
            /// </summary>
            public string Print(int nIndentation, QuotingTypeInd indQuoting,
                                IScriptBuilder iSB, ICNSPLSettings plSettings)
            {
                if (!IsExists) return string.Empty;

                StringBuilder sb = new StringBuilder();
                string sIndentation = new string(' ', nIndentation);
                // This is the same list object as m_slColumns, not a copy, so the replacements
                // below change this partitioning's own columns.
                SortedList<int, TabPartColumn> slColumnsModifiable = m_slColumns;

                // if renamed columns, use schema instead
                ArrayList columnArray = new ArrayList();
                // Column keys are read as 1..N. For each rename whose new name equals a column's
                // name, the entry is replaced with a new column of that name, and its zero-based
                // position is recorded for PrintPrintableList.
                if (slColumnsModifiable.Count > 0 && m_oTable.RenamedColumns != null
                    && m_oTable.RenamedColumns.Count > 0)
                {
                    for (int i = 1; i <= slColumnsModifiable.Count; i++)
                    {
                        foreach (var renamePair in m_oTable.RenamedColumns)
                        {
                            if (slColumnsModifiable[i].Name == renamePair.Value)
                            {
                                TabPartColumn newItem =
                                    new TabPartColumn(renamePair.Value, slColumnsModifiable[i].NullsFirst);
                                slColumnsModifiable[i] = newItem;
                                columnArray.Add(new RenamedColumns() { index = i - 1 });
                            }
                        }
                    }
                }


                sb.AppendLine();
                sb.Append(sIndentation);
                sb.Append("PARTITION BY RANGE");
                sb.Append(
                    CNSTextHelper.PrintPrintableList(columnArray, slColumnsModifiable.Values, nIndentation + 2, indQuoting)
                );

                var partitionPiccies = new string[m_slPartitions.Count];
                for (int i = 0; i < m_slPartitions.Count; i++)
                {
                    partitionPiccies[i] = m_slPartitions.Values[i].Print(indQuoting, iSB, plSettings);
                }
                sb.Append(CNSTextHelper.PrintList(partitionPiccies, nIndentation + 4));

                return sb.ToString();
            }

            public SortedList<int, TabPartColumn> Columns
            {
                get { return m_slColumns; }
            }

            public SortedList<int, TabPartition> Partitions
            {
                get { return m_slPartitions; }
            }

            /// <summary>
            /// Both at least one key column and at least one partition are needed. Print and
            /// CycledTablespacesExists rely on this.
            /// </summary>
            public bool IsExists
            {
                get { return m_slColumns.Count != 0 && m_slPartitions.Count != 0; }
            }

            #region Work with cycled tablespaces
            /// <summary>
            /// LOB tablespaces go to the LOB list and every other type to the regular list.
            /// Duplicates are kept.
            /// </summary>
            public void AddCycledTablespace(string sName, CNS2Tablespace.TypeInd iTablespaceType)
            {
                if (iTablespaceType == CNS2Tablespace.TypeInd.LOB)
                {
                    this.m_TablespaceLobList.Add(sName);
                    return;
                }
                this.m_TablespaceList.Add(sName);
            }

            public bool ContainsCycledTablespace(string sName, CNS2Tablespace.TypeInd iTablespaceType)
            {
                if (iTablespaceType == CNS2Tablespace.TypeInd.LOB)
                    return this.m_TablespaceLobList.Contains(sName);
                return this.m_TablespaceList.Contains(sName);
            }

            /// <summary>
            /// Also requires IsExists, so cycled names on an unpartitioned table report false.
            /// </summary>
            public bool CycledTablespacesExists(CNS2Tablespace.TypeInd iTablespaceType) 
            {
                if (iTablespaceType == CNS2Tablespace.TypeInd.LOB)
                    return this.IsExists && this.m_TablespaceLobList != null && this.m_TablespaceLobList.Count > 0;
                return this.IsExists && this.m_TablespaceList != null && this.m_TablespaceList.Count > 0;
            }

            /// <summary>
            /// Joins the names with ", ", so ["TS1","TS2"] gives "TS1, TS2", and an empty list
            /// gives "".
            /// </summary>
            public string GetCycledTablespaces(CNS2Tablespace.TypeInd iTablespaceType)
            {
                List<string> oList;
                if (iTablespaceType == CNS2Tablespace.TypeInd.LOB)
                    oList = this.m_TablespaceLobList;
                else
                    oList = this.m_TablespaceList;

                string resultString = "";
                for (int i = 0; i < oList.Count; i++)
                {
                    resultString += oList[i] + (i < oList.Count - 1 ? ", " : "");
                }

                return resultString;
            }
            #endregion

            #region ICloneable Members

            object ICloneable.Clone()
            {
                return Clone();
            }

            /// <summary>
            /// The constructor already initialises the clone, so the extra Init returns early.
            /// Columns and partitions are cloned deeply and the partitions are rebound to the
            /// clone. The clone has no table, so the caller must call SetParent.
            /// </summary>
            public TabPartitioning Clone()
            {
                TabPartitioning oClone = new TabPartitioning();
                if (Initialized)
                {
                    oClone.Init();
                    foreach (int iKey in m_slColumns.Keys)
                    {
                        oClone.m_slColumns.Add(iKey, this.m_slColumns[iKey].Clone());
                    }
                    foreach (int iKey in m_slPartitions.Keys)
                    {
                        TabPartition oPartition = m_slPartitions[iKey].Clone();
                        oPartition.SetPartitioning(oClone);
                        oClone.m_slPartitions.Add(iKey, oPartition);
                    }
                    foreach (string sName in m_listColNames)
                    {
                        oClone.m_listColNames.Add(sName);
                    }
                    oClone.m_TablespaceList.AddRange(m_TablespaceList);
                    oClone.m_TablespaceLobList.AddRange(m_TablespaceLobList);
                }
                return oClone;
            }

            #endregion

            /// <summary>
            /// Counts are compared first. Then columns are looked up by keys 1..N and partitions by
            /// keys 0..N-1, so this relies on that numbering: any other key makes the indexer throw
            /// KeyNotFoundException. A target of another type throws ArgumentException.
            /// </summary>
            public bool IsEquals(object oTarget, ICNSPLSettings plSettings = null)
            {
                TabPartitioning oPartition = oTarget as TabPartitioning;
                if (oPartition == null)
                {
                    throw new ArgumentException("Wrong type.", "oTarget");
                }
                if (this.m_slColumns.Count != oPartition.m_slColumns.Count)
                {
                    return false;
                }
                if (this.m_slPartitions.Count != oPartition.m_slPartitions.Count)
                {
                    return false;
                }

                for (int i = 1; i <= this.m_slColumns.Count; i++)
                {
                    if (!this.m_slColumns[i].ICNSComparableEquals(oPartition.m_slColumns[i]))
                    {
                        return false;
                    }
                }
                for (int i = 0; i < this.m_slPartitions.Count; i++)
                {
                    // The settings are passed down, so partition renames and tablespace moves are
                    // judged by TabPartition.IsEquals.
                    if (!this.m_slPartitions[i].ICNSComparableEquals(oPartition.m_slPartitions[i], plSettings))
                    {
                        return false;
                    }
                }

                return true;
            }
        }

#endregion

    }
}
