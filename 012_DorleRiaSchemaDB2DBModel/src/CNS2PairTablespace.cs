/*
 * Generates DB2 tablespace scripts for one compared pair of tablespace nodes, covering both LUW
 * (UDB) and z/OS servers. GetTarget(direction) is the state being scripted toward and
 * GetSource(direction) the current one. Create scripts are built clause by clause into the
 * caller's IScriptBuilder, most clauses tagged with a BlockInd key, followed by any stripe-set
 * ALTERs, the comment and permissions. ScriptAlter picks per server type between recreation (drop,
 * COMMIT, create) and an in-place ALTER path. The LUW ALTER path runs ordered passes over
 * container differences that share flags deciding when to end a statement, add a COMMIT or roll
 * back a bare header.
 */
using System;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;

using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.DB2.DBModel.Properties;
using Quest.Toad.DB2Utility;
using DorleRia.Schema.DB2.DBModel.Base;

namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>
    /// Represents the pair of the DB2 tablespaces
    /// </summary>
    public class CNS2PairTablespace : CNS2TopPair<CNS2Tablespace, CNSPair>, IDB2UtilityAdditionalParams, IScriptReorg, IScriptRunStats
    {
        #region Additional

        /// <summary>
        /// Partition numbers collected by ScriptAlter_ZOS for every ALTER PARTITION clause it
        /// writes; the list is created on first use and entries accumulate across calls, since
        /// nothing in this class clears it.
        /// </summary>
        public IList<int> AlterPartitionNumber { get; set; }

        /// <summary>
        /// Builds a REORG script for this single pair through the utility wrapper's ReorgTb. It
        /// never throws: any failure is traced and returned as SQL comment text starting with "--",
        /// so the result can still be placed in a script.
        /// </summary>
        public string ScriptReorg()
        {
            string result = string.Empty;
            try {
                // The pair is passed as the only element of a one-item list; the true flag and
                // UseTargetStateOnly are handed to ReorgTb as they are.
                result = ToadDB2UtilityWrapper.ReorgTb(
                    new List<Common.PlInterfaces.ICNSPair>() { this },
                    true,
                    ToadDB2UtilityWrapper.ServerModeInd.UseTargetStateOnly);
            }
            catch (Exception ex) {
                Trace.TraceError("Exception occured while scripting REORG for tablespace");
                Trace.TraceError("{0}\r\nStackstack:\r\n{1}",
                    ex.Message,
                    ex.StackTrace);
                // An exact match on the template-repository message returns just that one comment
                // line instead of the full message and stack trace.
                if (string.Compare(ex.Message,
                    "Template repository is not installed on server. Please install QUEST.QCTEMPLATE_REPO200.") == 0)
                    return "--Template repository is not installed on server. Please install QUEST.QCTEMPLATE_REPO200.";
                // Any other exception becomes a commented block with the message followed by the
                // stack trace.
                return string.Format("--Exception occured while scripting REORG for tablespace.\r\n--{0}\r\n--Stackstack:\r\n{1}",
                    ex.Message,
                    ex.StackTrace);
            }
            return result;
        }

        /// <summary>
        /// Explicit override set through ReorgNeeded; when true it forces the getter to report true
        /// regardless of the node comparison.
        /// </summary>
        private bool _reorgNeed;
        /// <summary>
        /// Reports whether a REORG is needed. Setting false does not force false: it only clears
        /// the override, after which the answer comes from the node comparison.
        /// </summary>
        public bool ReorgNeeded
        {
            get
            {
                if (_reorgNeed)
                    return true;
                // A pair that will not be altered needs no REORG unless the override was set.
                if (!WillAltered)
                    return false;
                // The decision is delegated to the second node, compared against the first.
                return NodeSecond.NeedReorgTo(NodeFirst);
            }
            set
            {
                _reorgNeed = value;
            }
        }

        /// <summary>
        /// Backing field for ExportName; this class only stores the dictionary and never reads it.
        /// </summary>
        private IDictionary<string, string> m_sExportName;

        public IDictionary<string, string> ExportName
        {
            get { return m_sExportName; }
            set { m_sExportName = value; }
        }

        /// <summary>
        /// Backing field for UnloadDSN; stored as an untyped ArrayList and not read anywhere in
        /// this class.
        /// </summary>
        private ArrayList m_unloadDsnList;

        public ArrayList UnloadDSN
        {
            get
            {
                return m_unloadDsnList;
            }
            set
            {
                m_unloadDsnList = value;
            }
        }

        #endregion

        #region ScriptSupport

        /// <summary>
        /// Builds CREATE TABLESPACE for a LUW target. Containers that belong to a stripe set above
        /// zero are held back from the USING lists and emitted afterwards as ALTER TABLESPACE ...
        /// BEGIN NEW STRIPE SET statements, one per stripe set and partition. Returns an empty
        /// string when there is no target in the builder's direction.
        /// </summary>
        protected override string ScriptCreate_UDB(IScriptBuilder iSB)
        {
            iSB.InitBuilder();
            bool bCreateNewStripeSet = false;
            // Deferred stripe-set containers keyed first by stripe set, then by partition id; both
            // levels are sorted lists, so later emission runs in ascending stripe-set order and,
            // within one, ascending partition order.
            SortedList<long, SortedList<int, List<CNS2Tablespace_UDB.TSContainer>>> newStripeSets = null;
            CNS2Tablespace_UDB nsTarget = (CNS2Tablespace_UDB)GetTarget(iSB.Direction);
            if (nsTarget == null)
                return string.Empty;
            // The server version comes from the source side of the schema direction; when that
            // side has no node, the opposite direction is used so a version is still available.
            ICNSVersion iVersion;
            // This is a workaround until the on-demand scripting will be improved
            if (GetSource(iSB.SchemaDirection) != null)
                iVersion = GetSourceServerVersion(iSB.SchemaDirection);
            else    // Create this object differently because it does not exist in this comparison
                iVersion = GetSourceServerVersion(!iSB.SchemaDirection);


            // The NewName modifier overrides the target's own name; either way the name is passed
            // through Quote before use, and the same quoted name is reused by the stripe-set
            // ALTERs.
            string tbQuoted;
            if (iSB.IsModifierPresent(Common.PlInterfaces.ScriptModifier.NewName))
                tbQuoted = Quote(iSB.GetModifier(Common.PlInterfaces.ScriptModifier.NewName).ToString());
            else
            {
                NodeId id = nsTarget.FullID;
                tbQuoted = Quote(id.Name);
            }
            // REGULAR gives no type word; any other type is its enum name with underscores turned
            // to spaces plus a trailing space, so USER_TEMPORARY yields "CREATE USER TEMPORARY
            // TABLESPACE".
            iSB.AppendFormat(
                    BlockInd.Header.ToString(),
                    "CREATE {0}TABLESPACE {1}\r\n",
                    nsTarget.Type == CNS2Tablespace.TypeInd.REGULAR ? string.Empty : nsTarget.Type.ToString().Replace('_', ' ') + " ",
                    tbQuoted);

            if (!string.IsNullOrEmpty(nsTarget.PartitionGroup))
            {
                iSB.AppendFormat(
                        BlockInd.DBPG.ToString(),
                        "  IN DATABASE PARTITION GROUP {0}\r\n",
                       Quote(nsTarget.PartitionGroup)
                       );
            }

            // The page size defaults to the tablespace's own, but outside HostPlan mode a
            // bufferpool found in the parent database replaces it, so a tablespace recorded at
            // 4096 bound to an 8192 bufferpool is scripted with 8192.
            int pageSize = nsTarget.PageSize;
            if (RootManager.ManageMode != Common.PlInterfaces.ManageModeInd.HostPlan
                && !string.IsNullOrEmpty(nsTarget.BufferPool))
            {
                CNS2Bufferpool_UDB bp = (CNS2Bufferpool_UDB)nsTarget.ParentDatabase.FindNode(
                    NodeId.Create(nsTarget.BufferPool, Common.PlInterfaces.SQLObject.BufferPool));
                if (bp != null)
                    pageSize = bp.PageSize;
            }
            iSB.AppendFormat(
                    BlockInd.PageSize.ToString(),
                    "  PAGESIZE {0}\r\n",
                    pageSize.IntToKbMbGb());


            // Like the type, the storage-management enum name has underscores replaced, so
            // AUTOMATIC_STORAGE prints as "AUTOMATIC STORAGE".
            iSB.AppendFormat(
                        BlockInd.ManagedBy.ToString(),
                        "  MANAGED BY {0}\r\n",
                        nsTarget.ManagedBy.ToString().Replace('_', ' '));


            // Container text is tagged with the Container block key only in HostWithProperties
            // mode with the not-compilable-statements option on; otherwise null is passed as the
            // block key.
            string temporaryName = string.Empty;
            string temporaryContainerText = null;
            if (RootManager.ManageMode == ManageModeInd.HostWithProperties
                && RootManager.PLSettings.GetBoolean(PlOptionIdx.GenerateNotCompilableSQLStatements))
                temporaryContainerText = BlockInd.Container.ToString();
            // Explicit USING lists are written only for system- or database-managed storage;
            // automatic storage instead takes the USING STOGROUP branch further down.
            if (nsTarget.ManagedBy != CNS2Tablespace.StorageManagementInd.AUTOMATIC_STORAGE)
            {
                // Under the NewBuildMode modifier a suffix of "__TEMPORARY_" plus five random
                // characters is appended to every container path written below, stripe-set paths
                // included, so the paths differ from the existing ones.
                if (iSB.IsModifierPresent(ScriptModifier.NewBuildMode))
                    temporaryName = "__TEMPORARY_" + CNSTextHelper.GenerateRandomChars(5);
                // Containers is a sorted list keyed by partition id, walked by index so
                // partitionNum is the position and partitionId the real partition number; block
                // keys use the position, the ON DBPARTITIONNUM text uses the id.
                for (int partitionNum = 0; partitionNum < nsTarget.Containers.Count; partitionNum++)
                {
                    int partitionId = nsTarget.Containers.Keys[partitionNum];
                    iSB.Append(temporaryContainerText, "  USING ( ");
                    for (int containerNum = 0; containerNum < nsTarget.Containers[partitionId].Count; containerNum++)
                    {
                        CNS2Tablespace_UDB.TSContainer tsContainer = nsTarget.Containers[partitionId][containerNum];
                        // A stripe set above zero defers the container into newStripeSets and
                        // keeps it out of this USING list; stripe set zero or less is written
                        // inline.
                        if (tsContainer.StripeSet > 0)
                        {
                            long stripeId = tsContainer.StripeSet;
                            bCreateNewStripeSet = true;
                            if (newStripeSets == null)
                                newStripeSets = new SortedList<long, SortedList<int, List<CNS2Tablespace_UDB.TSContainer>>>();
                            if (!newStripeSets.ContainsKey(stripeId))
                                newStripeSets.Add(stripeId, new SortedList<int, List<CNS2Tablespace_UDB.TSContainer>>());
                            if (!newStripeSets[stripeId].ContainsKey(partitionId))
                                newStripeSets[stripeId].Add(partitionId, new List<CNS2Tablespace_UDB.TSContainer>());

                            newStripeSets[stripeId][partitionId].Add(tsContainer);
                        }
                        else
                        {
                            // The separator depends on the container's index in the partition, not
                            // on how many containers were already written inline.
                            if (containerNum > 0)
                                iSB.Append(temporaryContainerText, ",\r\n          ");
                            if (nsTarget.ManagedBy == CNS2Tablespace.StorageManagementInd.DATABASE)
                                iSB.Append(temporaryContainerText, tsContainer.Type + " ");
                            NodeId id = NodeId.Create(tsContainer.Name, Common.PlInterfaces.SQLObject.FILECONTAINER);
                            id = nsTarget.GetMapped(id);
                            // Single quotes in the mapped path are doubled for the SQL literal, so
                            // a path a'b is written as 'a''b'; the name is first passed through
                            // GetMapped.
                            iSB.Append(temporaryContainerText, "'" + id.Name.Replace("'", "''") + (temporaryName.Length > 0 ? temporaryName : string.Empty) + "'");
                            // Database-managed containers also carry a type prefix and a size,
                            // each size tagged with ContainerSize plus the partition position,
                            // e.g. key "ContainerSize1" for the second partition.
                            if (nsTarget.ManagedBy == CNS2Tablespace.StorageManagementInd.DATABASE)
                                iSB.Append(BlockInd.ContainerSize.ToString() + partitionNum, " " + 
                                    tsContainer.TotalSize.ToString());
                        }
                    }
                    iSB.Append(temporaryContainerText, " )\r\n");
                    // The partition clause appears when there is more than one partition or the
                    // only partition's id is not zero; a single partition 0 is written without it.
                    if (nsTarget.Containers.Count > 1 || nsTarget.Containers.Keys[0] > 0)
                    {
                        iSB.AppendFormat(
                            BlockInd.ContainerPartition.ToString() + partitionNum,
                            "    ON DBPARTITIONNUM ({0})\r\n",
                            partitionId);
                        // Outside HostPlan mode, and only when the parent database has a live
                        // connection, a partition missing from that database's partition numbers
                        // adds a warning message but does not stop the script.
                        if (RootManager.ManageMode != ManageModeInd.HostPlan)
                        {
                            CNS2Database parentDB = (CNS2Database)GetParent(Common.PlInterfaces.SQLObject.Database).GetTarget(iSB.Direction);
                            if (parentDB.Connection.Connection != null &&
                                !parentDB.PartitionsNumbers.Contains((short)partitionId))
                                iSB.AddMessage(string.Format("Database {0} doesn't contain partition {1}", parentDB, partitionId));
                        }
                    }
                }
            } else if (nsTarget.Connection.ServerVersion.CompareTo(CNSVersion.V10_0) >= 0 && 
                               !String.IsNullOrEmpty(nsTarget.StorageGroup))
            {
                // Reached only for automatic storage on servers from V10_0 on with a storage group
                // set; the group name is quoted.
                iSB.AppendFormat(BlockInd.UsingStorageGroup.ToString(),
                    "  USING STOGROUP {0}\r\n",
                    Quote(nsTarget.StorageGroup));
            }

            // An extent size value of zero leaves the clause out.
            if (nsTarget.ExtentSize.Value != 0)
                iSB.AppendFormat(
                        BlockInd.ExtentSize.ToString(),
                        "  EXTENTSIZE {0}\r\n",
                        nsTarget.ExtentSize.ToString());


            // Prefetch size of zero or more is written literally; -1 means AUTOMATIC but only when
            // the source server's major version is above 8; any other negative value writes
            // nothing.
            if (nsTarget.PrefetchSize.Value >=0)
                iSB.AppendFormat(
                        BlockInd.PrefetchSize.ToString(),
                        "  PREFETCHSIZE {0}\r\n",
                        nsTarget.PrefetchSize.ToString());
            else if (nsTarget.PrefetchSize.Value == -1 && iVersion.Major > 8)
                iSB.Append(
                        BlockInd.PrefetchSize.ToString(),
                        "  PREFETCHSIZE AUTOMATIC\r\n");

            // The builder's direction is passed as an extra format argument that the format string
            // does not reference.
            if (!String.IsNullOrEmpty(nsTarget.BufferPool))
                iSB.AppendFormat(
                        BlockInd.BufferPool.ToString(),
                        "  BUFFERPOOL {0}\r\n",
                        Quote(nsTarget.BufferPool), iSB.Direction);


            // ToString follows the current culture, so a decimal comma is replaced by a point: 7,5
            // becomes 7.5; zero or negative values omit the clause.
            if (nsTarget.Overhead > 0)
                iSB.AppendFormat(
                        BlockInd.Overhead.ToString(),
                        "  OVERHEAD {0}\r\n",
                        nsTarget.Overhead.ToString().Replace(',', '.'));


            if (nsTarget.Transferrate > 0)
                iSB.AppendFormat(
                        BlockInd.Transferrate.ToString(),
                        "  TRANSFERRATE {0}\r\n",
                        nsTarget.Transferrate.ToString().Replace(',', '.'));

            // Size attributes are scripted only when present and the storage is not
            // system-managed; 8.2.2 is the version from which AUTORESIZE is written at all.
            if (nsTarget.SizeAttributes != null && nsTarget.ManagedBy != CNS2Tablespace.StorageManagementInd.SYSTEM)
            {
                CNSVersion v8_2_2 = new CNSVersion(8, 2, 2);
                CNSVersion version = (CNSVersion)iVersion;
                if (nsTarget.SizeAttributes.Autoresizeable)
                {
                    // AUTORESIZE YES is written for database-managed storage, or for any
                    // non-temporary type; temporary types under automatic storage get no
                    // AUTORESIZE clause.
                    if (version >= v8_2_2)
                    {
                        if (nsTarget.ManagedBy == CNS2Tablespace.StorageManagementInd.DATABASE || 
                            (nsTarget.Type != CNS2Tablespace.TypeInd.USER_TEMPORARY
                            && nsTarget.Type != CNS2Tablespace.TypeInd.SYSTEM_TEMPORARY))
                            iSB.Append(
                                BlockInd.AutoResize.ToString(),
                                "  AUTORESIZE YES\r\n");
                    }

                    // Each of INITIALSIZE, INCREASESIZE and MAXSIZE is written only when its value
                    // is above zero; sizes go through IntToKbMbGb, while a percentage increase is
                    // written as a bare number with PERCENT.
                    if (nsTarget.SizeAttributes.InitialSize > 0)
                        iSB.AppendFormat(
                                BlockInd.InitialSize.ToString(),
                                "  INITIALSIZE {0}\r\n",
                                nsTarget.SizeAttributes.InitialSize.IntToKbMbGb());

                    if (nsTarget.SizeAttributes.IncreaseSize > 0)
                    {
                        if (nsTarget.SizeAttributes.IncreaseSizeInPercent)
                            iSB.AppendFormat(
                                    BlockInd.IncreaseSize.ToString(),
                                    "  INCREASESIZE {0} PERCENT\r\n",
                                    nsTarget.SizeAttributes.IncreaseSize);
                        else
                            iSB.AppendFormat(
                                    BlockInd.IncreaseSize.ToString(),
                                    "  INCREASESIZE {0}\r\n",
                                    nsTarget.SizeAttributes.IncreaseSize.IntToKbMbGb());
                    }
                    if (nsTarget.SizeAttributes.MaxSize > 0)
                        iSB.AppendFormat(
                                BlockInd.MaxSize.ToString(),
                                "  MAXSIZE {0}\r\n",
                                nsTarget.SizeAttributes.MaxSize.IntToKbMbGb());
                }
                else if (version >= v8_2_2)
                {
                    // When autoresize is off, AUTORESIZE NO is written under the same version and
                    // type conditions as the YES case.
                    if (nsTarget.ManagedBy == CNS2Tablespace.StorageManagementInd.DATABASE ||
                            (nsTarget.Type != CNS2Tablespace.TypeInd.USER_TEMPORARY
                            && nsTarget.Type != CNS2Tablespace.TypeInd.SYSTEM_TEMPORARY))
                    iSB.Append(
                            BlockInd.AutoResize.ToString(),
                            "  AUTORESIZE NO\r\n");
                }
            }

            // Only the disabled state is written; caching on relies on the statement's default.
            if (!nsTarget.FileSystemCaching)
                iSB.AppendFormat(
                        BlockInd.FSCache.ToString(),
                        "  NO FILE SYSTEM CACHING\r\n");
            // DATA TAG needs V10_0 or later and a non-temporary type; a DataTag of -2 omits the
            // clause.
            if (nsTarget.Connection.ServerVersion.CompareTo(CNSVersion.V10_0) >= 0 &&
                nsTarget.Type != CNS2Tablespace.TypeInd.SYSTEM_TEMPORARY &&
                nsTarget.Type != CNS2Tablespace.TypeInd.USER_TEMPORARY &&
                nsTarget.DataTag != -2)
            {
                string tagValue;
                // -1 maps to INHERIT, 0 to NONE, and any other value is written as the number
                // itself, so 3 gives "DATA TAG 3".
                switch (nsTarget.DataTag)
                {
                    case -1:
                        tagValue = "INHERIT";
                        break;
                    case 0:
                        tagValue = "NONE";
                        break;
                    default:
                        tagValue = nsTarget.DataTag.ToString(); break;
                }
                iSB.AppendFormat(BlockInd.DataTag.ToString(), "  DATA TAG {0}\r\n", tagValue);
            }

            // Dropped-table recovery is scripted for REGULAR tablespaces only.
            if (nsTarget.Type == CNS2Tablespace.TypeInd.REGULAR)
                iSB.AppendFormat(
                        BlockInd.DTRecovery.ToString(),
                        "  DROPPED TABLE RECOVERY {0}\r\n",
                        nsTarget.DroppedTblRecoveryOn ? "ON" : "OFF");

            // The CREATE statement is closed here so that the stripe-set ALTERs below become
            // separate statements.
            iSB.Append(StatementDelimiter);

            // Each deferred stripe set becomes its own group of ALTER TABLESPACE statements; from
            // the second non-empty stripe set onward a COMMIT with a warning message is inserted
            // before the group.
            if (bCreateNewStripeSet && newStripeSets != null)
            {
                int tsNum = 0;
                foreach (SortedList<int, List<CNS2Tablespace_UDB.TSContainer>> partitions in
                         newStripeSets.Values)
                {
                    if (partitions.Count > 0)
                    {
                        if (tsNum > 0)
                        {
                            iSB.Append("COMMIT");
                            iSB.AddMessage(Resources.PrintSQL_ContainsCommitForTablespacesLUW2);
                            iSB.Append(StatementDelimiter);
                        }
                        tsNum++;
                    }
                    // Within one stripe set each partition with containers gets its own statement
                    // ending with the delimiter.
                    foreach (int partitionNumber in partitions.Keys)
                    {
                        List<CNS2Tablespace_UDB.TSContainer> stripeSet = partitions[partitionNumber];
                        if (stripeSet.Count > 0)
                        {
                            // The quoted name chosen for the CREATE is reused, so the NewName
                            // modifier applies here too.
                            iSB.Append(string.Format("ALTER TABLESPACE {0}", tbQuoted));
                            iSB.Append(
                                    BlockInd.NewStripeSet.ToString() + partitionNumber,
                                    "\r\n  BEGIN NEW STRIPE SET (");

                            for (int idx = 0; idx < stripeSet.Count; idx++)
                            {
                                if (idx > 0) iSB.Append("\r\n       ");
                                CNS2Tablespace_UDB.TSContainer c = stripeSet[idx];
                                if (nsTarget.ManagedBy == CNS2Tablespace.StorageManagementInd.DATABASE)
                                    iSB.Append(c.Type + " ");
                                NodeId id = NodeId.Create(c.Name, Common.PlInterfaces.SQLObject.FILECONTAINER);
                                id = nsTarget.GetMapped(id);
                                // Block keys combine the partition number and container index with
                                // "#", so partition 2, container 1 gives "SSContainer2#1"; the
                                // same temporary suffix is appended to the path.
                                iSB.Append(
                                        BlockInd.SSContainer.ToString() + partitionNumber + "#" + idx,
                                        "'" + id.Name.Replace("'", "''") + (temporaryName.Length > 0 ? temporaryName : string.Empty) + "'");
                                if (nsTarget.ManagedBy == CNS2Tablespace.StorageManagementInd.DATABASE)
                                    iSB.Append(
                                            BlockInd.SSContainerSize.ToString() + partitionNumber + "#" + idx,
                                            " " + c.TotalSize.ToString());
                                if (idx < stripeSet.Count - 1)
                                    iSB.Append(",");
                            }
                            iSB.Append(" )");
                            // Here the partition clause is added when the partition number is
                            // above zero or the stripe set holds more than one container.
                            if (partitionNumber > 0 || stripeSet.Count > 1)
                            {
                                iSB.AppendFormat(
                                        BlockInd.SSContainerPartition.ToString() + partitionNumber,
                                        "\r\n    ON DBPARTITIONNUM ({0})",
                                        partitionNumber);
                            }
                            iSB.Append(StatementDelimiter);
                        }
                    }
                }
            }
            // The comment text is appended after all statements, and permissions follow unless
            // only compare statements are being generated.
            iSB.Append(BlockInd.Comment.ToString(), PrintComment(iSB));
            if (iSB.GenerationMode != ScriptGenerationMode.CompareStatementsOnly)
                ScriptPermissions(iSB, true, false);

            return iSB.BuiltScript;
        }

        /// <summary>
        /// Builds CREATE TABLESPACE for a z/OS target in a fixed clause order, followed when needed
        /// by a separate ALTER ... CCSID statement, the comment and permissions. Returns an empty
        /// string when there is no target in the builder's direction.
        /// </summary>
        protected override string ScriptCreate_ZOS(IScriptBuilder iSB)
        {
            iSB.InitBuilder();
            CNS2Tablespace_ZOS nsTarget = (CNS2Tablespace_ZOS)GetTarget(iSB.Direction);
            if (nsTarget == null)
                return string.Empty;
            // As in the LUW builder, the version comes from the source side of the schema
            // direction, falling back to the other direction when that side has no node.
            ICNSVersion iVersion;
            // This is a workaround until the on-demand scripting will be improved
            if (GetSource(iSB.SchemaDirection) != null)
                iVersion = GetSourceServerVersion(iSB.SchemaDirection);
            else    // Create this object differently because it does not exist in this comparison
                iVersion = GetSourceServerVersion(!iSB.SchemaDirection);

            // dbQuoted stays null when NewName is present; the database name is then resolved
            // after the header from the DBName modifier or the target's Database.
            string tbQuoted, dbQuoted = null;
            if (iSB.IsModifierPresent(Common.PlInterfaces.ScriptModifier.NewName))
                tbQuoted = Quote(iSB.GetModifier(Common.PlInterfaces.ScriptModifier.NewName).ToString());
            else
            {
                NodeId dbId = nsTarget.GetDatabaseID();
                NodeId id = nsTarget.FullID;
                dbQuoted = Quote(dbId.Name);
                tbQuoted = Quote(id.Name);
            }
            // No type word is written for REGULAR, GROWTH, LOB, IMPLICITFORXML, and LARGE with a
            // DSSIZE above zero; other types, including LARGE without DSSIZE, use the enum name
            // followed by a space.
            string typeString = (nsTarget.Type == CNS2Tablespace.TypeInd.REGULAR
                || (nsTarget.Type == CNS2Tablespace.TypeInd.LARGE && nsTarget.DSSize > 0)
                || nsTarget.Type == CNS2Tablespace.TypeInd.GROWTH
                || nsTarget.Type == CNS2Tablespace.TypeInd.LOB
                || nsTarget.Type == CNS2Tablespace.TypeInd.IMPLICITFORXML) ? string.Empty : nsTarget.Type.ToString() + " ";
            // The first four types are written without a type word; every other type uses
            // typeString, which is itself empty for LARGE with DSSIZE set, so that case also
            // prints a plain CREATE TABLESPACE.
            switch (nsTarget.Type)
            {
                case CNS2Tablespace.TypeInd.REGULAR:
                case CNS2Tablespace.TypeInd.LOB:
                case CNS2Tablespace.TypeInd.IMPLICITFORXML:
                case CNS2Tablespace.TypeInd.GROWTH:
                    iSB.AppendFormat(BlockInd.Header.ToString(),
                        "CREATE TABLESPACE {0}",
                        tbQuoted); break;
                default:
                    iSB.AppendFormat(BlockInd.Header.ToString(),
                        "CREATE {0}TABLESPACE {1}",
                        typeString,
                        tbQuoted);
                    break;
            }

            // The DBName modifier has priority; otherwise the name from GetDatabaseID is kept, and
            // the target's Database is used only when that left nothing, which happens under
            // NewName.
            if (iSB.IsModifierPresent(Common.PlInterfaces.ScriptModifier.DBName))
                dbQuoted = Quote(iSB.GetModifier(Common.PlInterfaces.ScriptModifier.DBName).ToString());
            else
            {
                if (string.IsNullOrEmpty(dbQuoted))
                    dbQuoted = Quote(nsTarget.Database);
            }
            iSB.AppendFormat(
                    BlockInd.DBName.ToString(),
                    "\r\n  IN {0}",
                    dbQuoted);

            // For LOB tablespaces the zero-partition options, MEMBER CLUSTER and the encoding
            // CCSID are all suppressed.
            bool skipPartitions = nsTarget.Type == CNS2Tablespace.TypeInd.LOB;
            // With no explicit partitions, outside RANGE and IMPLICITFORXML, the common attributes
            // come from the zero partition and each of tracked, compressed, free page and PCTFREE
            // is hidden for LOB or when flagged hidden.
            if (nsTarget.Partitions.Count == 0 &&
                nsTarget.Type != CNS2Tablespace.TypeInd.RANGE &&
                nsTarget.Type != CNS2Tablespace.TypeInd.IMPLICITFORXML)
            {
                string elementText = nsTarget.ZeroPartition.PrintCommon(
                    2, GetQuotingType(), skipPartitions || nsTarget.HiddenProperty(PropertyToHideInd.Tablespace_ZeroPartition_Tracked),
                    skipPartitions || nsTarget.HiddenProperty(PropertyToHideInd.Tablespace_ZeroPartition_Compressed),
                    skipPartitions || nsTarget.HiddenProperty(PropertyToHideInd.Tablespace_ZeroPartition_FreePage),
                    skipPartitions || nsTarget.HiddenProperty(PropertyToHideInd.Tablespace_ZeroPartition_PCTFree),
                    RootManager.Mapper, !iSB.SchemaDirection, nsTarget);
                if (elementText != string.Empty)
                    iSB.Append("\r\n" + elementText);

                iSB.AppendFormat(
                        BlockInd.Define.ToString(),
                        "\r\n  DEFINE {0}",
                        nsTarget.Defined ? "YES" : "NO");

                // From major version 9 the clause is LOGGED or NOT LOGGED; before 9 only LOB
                // tablespaces get LOG YES or NO.
                if (iVersion.Major >= 9)
                    iSB.AppendFormat(
                            BlockInd.Logged.ToString(),
                            "\r\n  {0}",
                            nsTarget.Logged ? "LOGGED" : "NOT LOGGED");
                else if (nsTarget.Type == CNS2Tablespace.TypeInd.LOB)
                    iSB.AppendFormat(
                            BlockInd.Log.ToString(),
                            "\r\n  LOG {0}",
                            nsTarget.Logged ? "YES" : "NO");
            }
            else
            {
                // From major version 9 with a MAXPARTITIONS value, no NUMPARTS list is written
                // here; MAXPARTITIONS and NUMPARTS are added later in the statement instead.
                if(iVersion.Major >= 9 && nsTarget.MaxPartions > 0)
                {
                    iSB.AppendFormat(
                        BlockInd.Define.ToString(),
                        "\r\n  DEFINE {0}",
                        nsTarget.Defined ? "YES" : "NO");
                    if (iVersion.Major >= 9)
                        iSB.AppendFormat(
                            BlockInd.Logged.ToString(),
                            "\r\n  {0}",
                            nsTarget.Logged ? "LOGGED" : "NOT LOGGED");
                }
                else
                {
                    // Otherwise each partition is listed inside NUMPARTS n( ... ) with its own
                    // attributes at indent 6, separated by commas.
                    if (nsTarget.Partitions.Count > 0)
                    {
                        iSB.Append(
                            BlockInd.NumParts.ToString(),
                            string.Format("\r\n  NUMPARTS {0}(", nsTarget.Partitions.Count));
                        for (int idx = 0; idx < nsTarget.Partitions.Count; idx++)
                        {
                            CNS2Tablespace_ZOS.TSPartition p = nsTarget.Partitions[idx];
                            // A partition numbered zero is rejected with an exception rather than
                            // scripted.
                            if (p.PartitionNum == 0)
                                throw new ApplicationException(PLHelper.GetResString("Exc__Tabspace_ZeroPartNum"));

                            iSB.Append(
                                    BlockInd.Partition.ToString(),
                                    string.Format("\r\n    PARTITION {0}", p.PartitionNum));

                            iSB.Append(p.PrintCommon(
                                    6, GetQuotingType(), skipPartitions, skipPartitions,
                                    skipPartitions, skipPartitions, RootManager.Mapper, !iSB.SchemaDirection, nsTarget));

                            if (idx < nsTarget.Partitions.Count - 1)
                                iSB.Append(",");
                        }
                        iSB.Append(" )");
                    }
                    iSB.AppendFormat(
                            BlockInd.Define.ToString(),
                            "\r\n  DEFINE {0}",
                            nsTarget.Defined ? "YES" : "NO");
                    if (iVersion.Major >= 9)
                        iSB.AppendFormat(
                                BlockInd.Logged.ToString(),
                                "\r\n  {0}",
                                nsTarget.Logged ? "LOGGED" : "NOT LOGGED");
                }
            }

            if (!skipPartitions)
            {
                if (nsTarget.MemberCluster)
                    iSB.Append(
                            BlockInd.MemberCluster.ToString(),
                            "\r\n  MEMBER CLUSTER");
            }

            if (nsTarget.DSSize > 0)
                iSB.AppendFormat(
                        BlockInd.DSSize.ToString(),
                        "\r\n  DSSIZE {0} G",
                        nsTarget.DSSize);

            // SEGSIZE is written when positive, or on major version 10 and later whenever
            // partitions exist, in which case the stored value is printed as it is.
            if (nsTarget.SegmentSize > 0 || (iVersion.Major >= 10 && nsTarget.Partitions.Count > 0))
                iSB.AppendFormat(
                        BlockInd.SegSize.ToString(),
                        "\r\n  SEGSIZE {0}",
                        nsTarget.SegmentSize);

            if (!string.IsNullOrEmpty(nsTarget.BufferPool))
                iSB.AppendFormat(
                        BlockInd.BufferPoolZOS.ToString(),
                        "\r\n  BUFFERPOOL {0}",
                        Quote(nsTarget.BufferPool));

            // The encoding is written as CCSID unless the type is LOB, the encoding is NONE, or
            // the skip-CCSID option is on.
            if (!skipPartitions && nsTarget.Encoding != DB2EncodingInd.NONE
                && !RootManager.PLSettings.GetBoolean(PlOptionIdx.SkipCCSIDOption))
                iSB.AppendFormat(
                        BlockInd.Encoding.ToString(),
                        "\r\n  CCSID {0}",
                        nsTarget.Encoding);

            // CLOSE is written unconditionally; LOCKMAX only when not an empty string, and
            // LOCKSIZE only when not DEFAULT.
            iSB.AppendFormat(
                        BlockInd.Close.ToString(),
                        "\r\n  CLOSE {0}",
                        nsTarget.CloseRule ? "YES" : "NO");

            if (nsTarget.LockMax != string.Empty)
                iSB.AppendFormat(
                        BlockInd.LockMax.ToString(),
                        "\r\n  LOCKMAX {0}",
                        nsTarget.LockMax);

            if (nsTarget.LockSize != CNS2Tablespace_ZOS.LockSizeInd.DEFAULT)
                iSB.AppendFormat(
                        BlockInd.LockSize.ToString(),
                        "\r\n  LOCKSIZE {0}",
                        nsTarget.LockSize.ToString());

            // MAXROWS is omitted for LOB tablespaces only.
            if(nsTarget.Type != CNS2Tablespace.TypeInd.LOB)
            iSB.AppendFormat(
                    BlockInd.MaxRows.ToString(),
                    "\r\n  MAXROWS {0}",
                    nsTarget.MaxRows);

            // MAXPARTITIONS needs major version 9, a positive value and at most one partition; on
            // version 10 and later a NUMPARTS above 1 is added alongside it.
            if (iVersion.Major >= 9 && nsTarget.MaxPartions > 0 && nsTarget.Partitions.Count <= 1)
            {
                iSB.AppendFormat(
                        BlockInd.MaxPartitions.ToString(),
                        "\r\n  MAXPARTITIONS {0}",
                        nsTarget.MaxPartions);
                if (iVersion.Major >= 10 && nsTarget.NumParts > 1)
                {
                    iSB.AppendFormat(
                        BlockInd.NumParts.ToString(),
                        "\r\n  NUMPARTS {0}",
                        nsTarget.NumParts);
                }
            }

            // Servers with a major version above 11 always get INSERT ALGORITHM, and RANGE
            // tablespaces there also get PAGENUM.
            if(iVersion.Major > 11)
            {
                iSB.AppendFormat(
                    BlockInd.InsertAlgorithm.ToString(),
                    "\r\n  INSERT ALGORITHM {0}",
                        nsTarget.InsertAlgorithm);
                if(nsTarget.Type == CNS2Tablespace.TypeInd.RANGE)
                    iSB.AppendFormat(
                    BlockInd.PageNum.ToString(),
                    "\r\n  PAGENUM {0}",
                    nsTarget.PageNum);
            }

            iSB.Append(StatementDelimiter);

            // A follow-up ALTER sets the tablespace CCSID when it differs from the database's
            // single-byte CCSID, the encoding is not UNICODE and the skip option is off.
            if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.SkipCCSIDOption) && nsTarget.Encoding != DB2EncodingInd.UNICODE &&
                (nsTarget.DB_SBCS_CCSID != nsTarget.CCSID))
            {
                // With a database single-byte CCSID of zero, the ALTER is skipped when the
                // tablespace CCSID is a key of SuitableEncodingConverions; a nonzero database
                // value always continues.
                if (nsTarget.DB_SBCS_CCSID != 0 || !CNS2PairDatabaseSet.SuitableEncodingConverions.ContainsKey(nsTarget.CCSID))
                {
                    // Only positive CCSIDs on types other than LOB and IMPLICITFORXML are altered;
                    // the statement is addressed as database.tablespace using the quoted names
                    // resolved above.
                    if (nsTarget.CCSID > 0 && nsTarget.Type != CNS2Tablespace.TypeInd.LOB && nsTarget.Type != CNS2Tablespace.TypeInd.IMPLICITFORXML)
                    {
                        iSB.AppendFormat(BlockInd.AlterCCSID.ToString(), "\r\nALTER TABLESPACE {0}.{1}\r\n  CCSID {2}",
                            dbQuoted, tbQuoted, nsTarget.CCSID);
                        iSB.Append(StatementDelimiter);
                    }
                }
            }

            iSB.Append(
                    BlockInd.Comment.ToString(),
                    PrintComment(iSB));

            if (iSB.GenerationMode != ScriptGenerationMode.CompareStatementsOnly)
                ScriptPermissions(iSB, true, false);

            return iSB.BuiltScript;
        }

        /// <summary>
        /// LUW sources delegate to the base drop. Otherwise the source is treated as z/OS and a
        /// DROP TABLESPACE database.name is built, or an empty string when there is no source.
        /// </summary>
        public override string ScriptDrop(IScriptBuilder iSB)
        {
            var source = GetSource(iSB.Direction);
            if (source is CNS2Tablespace_UDB)
                return base.ScriptDrop(iSB);

            iSB.InitBuilder();
            CNS2Tablespace_ZOS tsSource = (CNS2Tablespace_ZOS)source;
            if (tsSource == null) return string.Empty;

            string name;
            // NewName replaces only the tablespace name; the database part always comes from the
            // source.
            if (iSB.IsModifierPresent(Common.PlInterfaces.ScriptModifier.NewName))
                name = iSB.GetModifier(Common.PlInterfaces.ScriptModifier.NewName).ToString();
            else
                name = tsSource.Name;
            iSB.Append(string.Format("DROP TABLESPACE {0}.{1}", Quote(tsSource.Database), Quote(name)));
            iSB.Append(StatementDelimiter);
            return iSB.BuiltScript;
        }

        /// <summary>
        /// Replaces an in-place z/OS ALTER with DROP, COMMIT and CREATE in one builder, only when
        /// the compare status is Ok; any other status yields an empty string.
        /// </summary>
        private string ScriptAlterThroughRecreation_ZOS(IScriptBuilder iSB)
        {
            string sCreateScript;
            if (GetCompareStatus() == CompareStatus.Ok)
                {
                    iSB.InitBuilder();
                    // Security scripting is suppressed and the build mode switched for the
                    // duration; the finally block undoes both so the caller's builder is restored
                    // even if scripting throws.
                    iSB.SetModifier(Common.PlInterfaces.ScriptModifier.NoSecurityScript);
                    iSB.SetNewBuildMode(ScriptBuildMode.IncludeIntoExternalTransaction);

                    try
                    {
                        // Drop must precede create because both use the same tablespace name; the
                        // COMMIT between them carries a warning message, with checkpoints on
                        // either side.
                        ScriptDrop(iSB);
                        iSB.Checkpoint();
                        iSB.Append("");
                        iSB.Append("COMMIT");
                        iSB.AddMessage(Resources.PrintSQL_ContainsCommitForTablespacesZOS);
                        iSB.Append(StatementDelimiter);
                        iSB.Checkpoint();
                        ScriptCreate(iSB);


                        // The builder's full text, drop through create, is the result.
                        sCreateScript = iSB.BuiltScript;
                    }
                    finally
                    {
                        iSB.RestoreOldBuildMode();
                        iSB.ClearModifier(Common.PlInterfaces.ScriptModifier.NoSecurityScript);
                    }
                }
                else
                    return string.Empty;
            return sCreateScript;
        }

        /// <summary>
        /// Dispatches on database type. LUW uses RecreateNeedToAlter to choose recreation; z/OS
        /// asks the second node NeedRecreateTo against the first. Any other database type, or a
        /// missing target, gives an empty string.
        /// </summary>
        public override string ScriptAlter(IScriptBuilder iSB)
        {
            iSB.InitBuilder();
            if (GetTarget(iSB.Direction) == null)
                return string.Empty;

            switch (RootManager.DBType)
            {
                case Common.PlInterfaces.DBInd.UDB:
                    if (RecreateNeedToAlter(iSB.Direction))
                    {
                        return ScriptAlterThroughRecreation(iSB);
                    }
                    else
                    {
                        return ScriptAlter_UDB(iSB);
                    }
                case Common.PlInterfaces.DBInd.ZOS:
                    if (NodeSecond.NeedRecreateTo(NodeFirst))
                    {
                        return ScriptAlterThroughRecreation_ZOS(iSB);
                    }
                    else
                    {
                        return ScriptAlter_ZOS(iSB);
                    }
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Decides whether the target container is larger than the source by converting both sizes
        /// to pages. The divisor is the source tablespace page size in kilobytes for both sides.
        /// Example with 4096-byte pages (divisor 4): a source of 10 M is 10*1024/4 = 2560 pages and
        /// an unmarked target of 40000 is taken as pages, so the result is true. A Percent marker
        /// leaves that side at zero, and a null container leaves both at zero, giving false.
        /// </summary>
        private bool LogicCalculateTSContainerSize(bool dir, CNS2Tablespace_UDB.TSContainer Target, CNS2Tablespace_UDB.TSContainer Source)
        {
            CNS2Tablespace_UDB nsSource = (CNS2Tablespace_UDB)GetSource(dir);

            long sourcePageSize = 0;
            long targetPageSize = 0;

            if (Source != null && Target != null)
            {
                if (Source.TotalSize.SizeMarker != SizeMarkerInd.None)
                {
                    switch (Source.TotalSize.SizeMarker)
                    {
                        // K, M and G values are first scaled to kilobytes (×1, ×1024, ×1024×1024)
                        // and then divided by the page size in kilobytes.
                        case SizeMarkerInd.K: sourcePageSize = ((Source.TotalSize.Value * 1) / (nsSource.PageSize / 1024)); break;
                        case SizeMarkerInd.M: sourcePageSize = ((Source.TotalSize.Value * 1024) / (nsSource.PageSize / 1024)); break;
                        case SizeMarkerInd.G: sourcePageSize = ((Source.TotalSize.Value * 1024 * 1024) / (nsSource.PageSize / 1024)); break;
                        case SizeMarkerInd.Percent: break;
                    }
                }
                else
                    sourcePageSize = Source.TotalSize.Value;

                if (Target.TotalSize.SizeMarker != SizeMarkerInd.None)
                {
                    switch (Target.TotalSize.SizeMarker)
                    {
                        case SizeMarkerInd.K: targetPageSize = ((Target.TotalSize.Value * 1) / (nsSource.PageSize / 1024)); break;
                        case SizeMarkerInd.M: targetPageSize = ((Target.TotalSize.Value * 1024) / (nsSource.PageSize / 1024)); break;
                        case SizeMarkerInd.G: targetPageSize = ((Target.TotalSize.Value * 1024 * 1024) / (nsSource.PageSize / 1024)); break;
                        case SizeMarkerInd.Percent: break;
                    }
                }
                else
                    targetPageSize = Target.TotalSize.Value;

            }

            // True only when the target page count is strictly greater; equal or smaller sizes
            // give false.
            if (sourcePageSize < targetPageSize && sourcePageSize != targetPageSize)
                return true;

            return false;

        }

        /// <summary>
        /// Builds the in-place LUW ALTER. Option changes come first in one statement, then
        /// container passes in a fixed order: grow by RESIZE, EXTEND, ADD, new stripe sets, shrink
        /// by RESIZE, REDUCE, DROP. bAlterWithoutReorg records that the current statement has
        /// clauses; isResizing, isDBManagedExtend and isDBManagedAdded record growing work pending,
        /// which shrinking passes must close with a COMMIT before starting a new statement. CONVERT
        /// TO LARGE, comment and permissions follow.
        /// </summary>
        private string ScriptAlter_UDB(IScriptBuilder iSB)
        {
            iSB.InitBuilder();
            if (NodeFirst == null || NodeSecond == null)
                return string.Empty;

            CNS2Tablespace_UDB nsSource = (CNS2Tablespace_UDB)GetSource(iSB.Direction);
            CNS2Tablespace_UDB nsTarget = (CNS2Tablespace_UDB)GetTarget(iSB.Direction);
            // Unlike the create builders, the version here is read for the builder's direction
            // without a fallback.
            ICNSVersion iVersion = GetSourceServerVersion(iSB.Direction);

            bool bWasCommitted = false;
            bool bAlterWithoutReorg = false;
            // The checkpoint lets the bare ALTER header be rolled back when no clause ends up
            // following it.
            iSB.Checkpoint();
            iSB.Append(string.Format("ALTER TABLESPACE {0}", nsSource.NameQuoted));
            // Moving from database-managed to automatic storage is a clause of the same ALTER
            // statement.
            if (nsSource.ManagedBy == CNS2Tablespace.StorageManagementInd.DATABASE && nsTarget.ManagedBy == CNS2Tablespace.StorageManagementInd.AUTOMATIC_STORAGE)
            {
                iSB.AppendFormat(null, "\r\n  MANAGED BY AUTOMATIC STORAGE");
                bAlterWithoutReorg = true;
            }

            // Storage-group and data-tag changes are scripted only on servers from V10_0 on; a
            // storage group is switched only to a non-empty name.
            if (nsTarget.Connection.ServerVersion.CompareTo(CNSVersion.V10_0) >= 0)
            {
                if(nsSource.StorageGroup != nsTarget.StorageGroup && !string.IsNullOrEmpty(nsTarget.StorageGroup))
                {
                    iSB.AppendFormat(null, "\r\n USING STOGROUP {0}", nsTarget.StorageGroup);
                    bAlterWithoutReorg = true;
                }
                // Data tag changes skip temporary tablespaces and use the same -1 INHERIT, 0 NONE
                // mapping as the CREATE.
                if (nsSource.DataTag != nsTarget.DataTag && nsTarget.Type != CNS2Tablespace.TypeInd.SYSTEM_TEMPORARY &&
                    nsTarget.Type != CNS2Tablespace.TypeInd.USER_TEMPORARY)
                {
                    string tagValue;
                    switch (nsTarget.DataTag)
                    {
                        case -1:
                            tagValue = "INHERIT";
                            break;
                        case 0:
                            tagValue = "NONE";
                            break;
                        default:
                            tagValue = nsTarget.DataTag.ToString(); break;
                    }
                    iSB.AppendFormat(BlockInd.DataTag.ToString(), "\r\n  DATA TAG {0}", tagValue);
                    bAlterWithoutReorg = true;
                }
            }

            // When the new value is -1, AUTOMATIC is written only above major version 8, yet the
            // change still counts as a clause, keeping the header.
            if (!nsTarget.PrefetchSize.Equals(nsSource.PrefetchSize))
            {
                if (nsTarget.PrefetchSize.Value == -1)
                {
                    if (iVersion.Major > 8)
                        iSB.Append(
                            null,
                            "\r\n  PREFETCHSIZE AUTOMATIC");
                }
                else
                    iSB.AppendFormat(
                            null, "\r\n  PREFETCHSIZE {0}", nsTarget.PrefetchSize.ToString());
                bAlterWithoutReorg = true;
            }

            // SWITCH ONLINE is written only for turning it on; turning it off writes nothing.
            if (nsTarget.SwitchOnline && !nsSource.SwitchOnline)
            {
                iSB.Append("\r\n  SWITCH ONLINE");
                bAlterWithoutReorg = true;
            }

            if (nsTarget.BufferPool != nsSource.BufferPool)
            {
                iSB.Append(
                        string.Format("\r\n  BUFFERPOOL {0}", Quote(nsTarget.BufferPool)));
                bAlterWithoutReorg = true;
            }

            if (nsSource.Overhead != nsTarget.Overhead)
            {
                iSB.Append(
                        string.Format("\r\n  OVERHEAD {0}", nsTarget.Overhead.ToString().Replace(',', '.')));
                bAlterWithoutReorg = true;
            }

            if (nsSource.Transferrate != nsTarget.Transferrate)
            {
                iSB.Append(
                        string.Format("\r\n  TRANSFERRATE {0}", nsTarget.Transferrate.ToString().Replace(',', '.')));
                bAlterWithoutReorg = true;
            }

            // Converting to automatic storage with autoresize off writes AUTORESIZE NO even if the
            // source already had it off; otherwise AUTORESIZE is written only when the flag
            // changed.
            if(nsSource.ManagedBy == CNS2Tablespace.StorageManagementInd.DATABASE 
                && nsTarget.ManagedBy == CNS2Tablespace.StorageManagementInd.AUTOMATIC_STORAGE && !nsTarget.SizeAttributes.Autoresizeable )
            {
                bAlterWithoutReorg = true;
                iSB.AppendFormat(null, "\r\n  AUTORESIZE NO");
            }
            else if (nsSource.SizeAttributes.Autoresizeable != nsTarget.SizeAttributes.Autoresizeable)
            {
                bAlterWithoutReorg = true;
                iSB.AppendFormat(null, "\r\n  AUTORESIZE {0}", nsTarget.SizeAttributes.Autoresizeable ? "YES" : "NO");
            }
            // Increase and maximum sizes are compared only when the target autoresizes; a changed
            // increase of zero sets the flag without writing text.
            if (nsTarget.SizeAttributes.Autoresizeable)
            {

                // A change of unit between percent and size also counts, but only while the target
                // increase is above zero.
                if (nsSource.SizeAttributes.IncreaseSize != nsTarget.SizeAttributes.IncreaseSize ||
                    (nsTarget.SizeAttributes.IncreaseSize > 0 && nsSource.SizeAttributes.IncreaseSizeInPercent != nsTarget.SizeAttributes.IncreaseSizeInPercent))
                {
                    bAlterWithoutReorg = true;
                    if (nsTarget.SizeAttributes.IncreaseSize > 0)
                    {
                        if (nsTarget.SizeAttributes.IncreaseSizeInPercent)
                        {
                            iSB.AppendFormat(
                                    null,
                                    "\r\n  INCREASESIZE {0} PERCENT",
                                    nsTarget.SizeAttributes.IncreaseSize);
                        }
                        else
                        {
                            iSB.AppendFormat(
                                    null,
                                    "\r\n  INCREASESIZE {0}",
                                    nsTarget.SizeAttributes.IncreaseSize.IntToKbMbGb());
                        }
                    }
                }

                // A positive target maximum is written as a size; zero or less becomes MAXSIZE
                // NONE.
                if (nsSource.SizeAttributes.MaxSize != nsTarget.SizeAttributes.MaxSize)
                {
                    bAlterWithoutReorg = true;
                    if (nsTarget.SizeAttributes.MaxSize > 0)
                        iSB.AppendFormat(
                                null,
                                "\r\n  MAXSIZE {0}",
                                nsTarget.SizeAttributes.MaxSize.IntToKbMbGb());
                    else
                        iSB.AppendFormat(
                               null,
                               "\r\n  MAXSIZE NONE");

                }
            }

            if (nsSource.FileSystemCaching != nsTarget.FileSystemCaching)
            {
                iSB.AppendFormat(
                        null,
                        "\r\n  {0}FILE SYSTEM CACHING",
                        nsTarget.FileSystemCaching ? string.Empty : "NO ");
                bAlterWithoutReorg = true;
            }

            if (nsSource.DroppedTblRecoveryOn != nsTarget.DroppedTblRecoveryOn)
            {
                iSB.Append(string.Format(
                        "\r\n  DROPPED TABLE RECOVERY {0}",
                        nsTarget.DroppedTblRecoveryOn ? "ON" : "OFF"));
                bAlterWithoutReorg = true;
            }

            // Container work is skipped when either side uses automatic storage; ContainersDiff
            // splits the target containers into added, dropped and resized lists per partition,
            // told whether both sides are database-managed and given the source page size.
            if (nsSource.ManagedBy != CNS2Tablespace.StorageManagementInd.AUTOMATIC_STORAGE &&
                nsTarget.ManagedBy != CNS2Tablespace.StorageManagementInd.AUTOMATIC_STORAGE)
            {
                SortedList<int, List<CNS2Tablespace_UDB.TSContainer>> dropContainers, addContainers, resizeContainers;

                nsTarget.ContainersDiff(
                    nsSource.Containers,
                    nsSource.ManagedBy == CNS2Tablespace.StorageManagementInd.DATABASE &&
                    nsTarget.ManagedBy == CNS2Tablespace.StorageManagementInd.DATABASE,
                    nsSource.PageSize,
                    out addContainers, out dropContainers, out resizeContainers);

                #region ResizeDBManagedContainers

                // Set by the grow pass and read by later passes to know a COMMIT boundary is
                // needed before shrinking.
                bool isResizing = false;

                // Grow pass: among resized containers marked CannotChange, only those whose target
                // is larger than the paired source are written inside one RESIZE list per
                // partition.
                if (nsSource.ManagedBy == CNS2Tablespace.StorageManagementInd.DATABASE)
                {
                    foreach (int partNum in resizeContainers.Keys)
                    {
                        List<CNS2Tablespace_UDB.TSContainer> contList = resizeContainers[partNum];
                        if (contList.Count > 0)
                        {
                            List<int> resizeIndexes = new List<int>();

                            for (int idx = 0; idx < contList.Count; idx++)
                            {
                                if (contList[idx].ResizeAlgo == CNS2Tablespace_UDB.TSContainer.ChangeSizeInd.CannotChange)
                                {
                                    resizeIndexes.Add(idx);
                                }
                            }

                            if (resizeIndexes.Count > 0)
                            {
                                int resizedContainersCount = 0;
                                for (int idx = 0; idx < resizeIndexes.Count; idx++)
                                {
                                    bool containerIsNew = false;
                                    CNS2Tablespace_UDB.TSContainer targetContainer = contList[resizeIndexes[idx]];
                                    // The source container is the one ContainersDiff paired with
                                    // the target container, found by the target's mapped name.
                                    string sourceName = nsTarget.GetMapped(targetContainer.Name, Common.PlInterfaces.SQLObject.E_ANY);
                                    CNS2Tablespace_UDB.TSContainer sourceContainer = nsSource.Containers[partNum].Find(c => c.Name == sourceName);
                                    if (sourceContainer != null)
                                    {
                                        // Containers whose sizes use different markers are
                                        // compared in pages through LogicCalculateTSContainerSize;
                                        // same markers compare the raw values directly, so 20 M
                                        // against 10 M grows.
                                        if (targetContainer.TotalSize.SizeMarker != sourceContainer.TotalSize.SizeMarker)
                                        {
                                            if (LogicCalculateTSContainerSize(iSB.Direction, targetContainer, sourceContainer) == true)
                                            {
                                                isResizing = containerIsNew = true;
                                            }
                                        }
                                        else if (targetContainer.TotalSize.Value > sourceContainer.TotalSize.Value)
                                        {
                                            isResizing = containerIsNew = true;
                                        }
                                    }
                                    // The first grown container opens RESIZE (, later ones add a
                                    // comma; the path is mapped before ScriptName writes it with
                                    // its size.
                                    if (containerIsNew)
                                    {
                                        if (resizedContainersCount == 0)
                                            iSB.Append("\r\n  RESIZE (");
                                        else
                                            iSB.Append(",\r\n          ");
                                        NodeId contId = NodeId.Create(targetContainer.Name, Common.PlInterfaces.SQLObject.FILECONTAINER);
                                        contId = nsTarget.GetMapped(contId);
                                        targetContainer.ScriptName(iSB, nsSource.ManagedBy == CNS2Tablespace.StorageManagementInd.DATABASE, true, contId.Name);
                                        resizedContainersCount++;
                                    }
                                }
                                // The partition clause is written for every RESIZE list here, even
                                // for partition 0.
                                if (resizedContainersCount > 0)
                                {
                                    iSB.Append(")");
                                    iSB.AppendFormat(
                                        null,
                                        "\r\n    ON DBPARTITIONNUM ({0})",
                                        partNum);
                                    bAlterWithoutReorg = true;
                                }
                            }
                        }
                    }
                }

                #endregion

                #region ExtendDBManagedContainers
                // Extend pass: containers ContainersDiff marked Extend are listed in one EXTEND
                // clause per partition in the same statement.
                bool isDBManagedExtend = false;
                if (nsSource.ManagedBy == CNS2Tablespace.StorageManagementInd.DATABASE)
                {
                    foreach (int partNum in resizeContainers.Keys)
                    {
                        List<CNS2Tablespace_UDB.TSContainer> contList = resizeContainers[partNum];
                        if (contList.Count > 0)
                        {
                            List<int> resizeIndexes = new List<int>();

                            for (int idx = 0; idx < contList.Count; idx++)
                            {
                                if (contList[idx].ResizeAlgo == CNS2Tablespace_UDB.TSContainer.ChangeSizeInd.Extend)
                                {
                                    resizeIndexes.Add(idx);
                                }
                            }

                            if (resizeIndexes.Count > 0)
                            {
                                iSB.Append("\r\n  EXTEND (");
                                for (int idx = 0; idx < resizeIndexes.Count; idx++)
                                {
                                    CNS2Tablespace_UDB.TSContainer ro = contList[resizeIndexes[idx]];
                                    if (idx > 0) iSB.Append("\r\n        ");
                                    NodeId contId = NodeId.Create(ro.Name, Common.PlInterfaces.SQLObject.FILECONTAINER);
                                    contId = nsTarget.GetMapped(contId);
                                    ro.ScriptName(iSB, nsSource.ManagedBy == CNS2Tablespace.StorageManagementInd.DATABASE, true, contId.Name);
                                    if (idx < resizeIndexes.Count - 1)
                                        iSB.Append(",");
                                }
                                iSB.Append(")");
                                iSB.AppendFormat(
                                    null,
                                    "\r\n    ON DBPARTITIONNUM ({0})",
                                    partNum);
                                isDBManagedExtend = bAlterWithoutReorg = true;
                            }
                        }
                    }
                }

                #endregion
                
                #region AddDBManagedContainers

                // Add pass. In HostPlan mode with database-managed storage, added containers are
                // grouped by stripe set: sets up to the source's current maximum are added in
                // place, higher ones are deferred to new stripe sets; otherwise every added
                // container goes into one ADD list.
                bool isDBManagedAdded = false;
                bool newContAdded = false;
                bool addByStripeSets = nsSource.ManagedBy == CNS2Tablespace.StorageManagementInd.DATABASE &&
                    RootManager.ManageMode == ManageModeInd.HostPlan;
                SortedList<long, SortedList<long, List<CNS2Tablespace_UDB.TSContainer>>> newStripeSets = null;
                foreach (int partNum in addContainers.Keys)
                {
                    List<CNS2Tablespace_UDB.TSContainer> contList = addContainers[partNum];
                    if (contList.Count > 0)
                    {
                        if (addByStripeSets)
                        {
                            // Example with the source's maximum stripe set 2 in this partition:
                            // set 1 writes ADD TO STRIPE SET 1, set 2 writes a plain ADD, and set
                            // 3 is deferred.
                            long maxStripeSet = nsSource.GetMaxStripeSet(partNum);
                            SortedList<long, List<CNS2Tablespace_UDB.TSContainer>> stripeSetsInPartition =
                                new SortedList<long, List<CNS2Tablespace_UDB.TSContainer>>();
                            foreach (CNS2Tablespace_UDB.TSContainer cont in contList)
                            {
                                List<CNS2Tablespace_UDB.TSContainer> stripeSetList;
                                if (stripeSetsInPartition.ContainsKey(cont.StripeSet))
                                    stripeSetList = stripeSetsInPartition[cont.StripeSet];
                                else
                                {
                                    stripeSetList = new List<CNS2Tablespace_UDB.TSContainer>();
                                    stripeSetsInPartition.Add(cont.StripeSet, stripeSetList);
                                }
                                stripeSetList.Add(cont);
                            }
                            foreach (long stripeSet in stripeSetsInPartition.Keys)
                            {
                                if (stripeSetsInPartition[stripeSet].Count > 0)
                                {
                                    #region ExistingStripeSetContainers
                                    if (stripeSet <= maxStripeSet)
                                    {
                                        if (stripeSet < maxStripeSet)
                                            iSB.AppendFormat(null, "\r\n  ADD TO STRIPE SET {0} ", stripeSet);
                                        else
                                            iSB.Append("\r\n  ADD ");
                                    }
                                    else
                                    {
                                        // Deferred containers are keyed by stripe set, then
                                        // partition, and the loop moves on without writing text.
                                        if (newStripeSets == null)
                                        {
                                            newStripeSets = new SortedList<long, SortedList<long, List<CNS2Tablespace_UDB.TSContainer>>>();
                                        }
                                        if (!newStripeSets.ContainsKey(stripeSet))
                                            newStripeSets.Add(stripeSet, new SortedList<long, List<CNS2Tablespace_UDB.TSContainer>>());
                                        newStripeSets[stripeSet].Add(partNum, stripeSetsInPartition[stripeSet]);
                                        continue;
                                    }
                                    // Each in-place stripe set opens its own parenthesised list;
                                    // nothing in this branch closes it before the next stripe set
                                    // starts, the partition's closing " )" being written once
                                    // after the loop.
                                    iSB.Append("(");
                                    for (int idx = 0; idx < stripeSetsInPartition[stripeSet].Count; idx++)
                                    {
                                        CNS2Tablespace_UDB.TSContainer ro = stripeSetsInPartition[stripeSet][idx];
                                        if (idx > 0) iSB.Append("\r\n       ");
                                        NodeId contId = NodeId.Create(ro.Name, Common.PlInterfaces.SQLObject.FILECONTAINER);
                                        contId = nsTarget.GetMapped(contId);
                                        ro.ScriptName(iSB, nsSource.ManagedBy == CNS2Tablespace.StorageManagementInd.DATABASE, true, contId.Name);
                                        newContAdded = isDBManagedAdded = bAlterWithoutReorg = true;
                                        if (idx < stripeSetsInPartition[stripeSet].Count - 1)
                                            iSB.Append(",");
                                    }
                                    #endregion
                                }
                            }
                        }
                        else
                        {
                            #region AllContainers(NotRestrict)

                            iSB.Append("\r\n  ADD (");
                            for (int idx = 0; idx < contList.Count; idx++)
                            {
                                if (idx > 0) iSB.Append("\r\n       ");
                                newContAdded = isDBManagedAdded = bAlterWithoutReorg = true;
                                CNS2Tablespace_UDB.TSContainer ro = contList[idx];
                                NodeId contId = NodeId.Create(ro.Name, Common.PlInterfaces.SQLObject.FILECONTAINER);
                                contId = nsTarget.GetMapped(contId);
                                ro.ScriptName(iSB, nsSource.ManagedBy == CNS2Tablespace.StorageManagementInd.DATABASE, true, contId.Name);

                                if (idx < contList.Count - 1)
                                    iSB.Append(",");
                            }

                            #endregion
                        }

                        // newContAdded, reset for each partition, decides whether a closing
                        // parenthesis and partition clause are written; the clause appears when
                        // the partition is above zero or containers are added in more than one
                        // partition.
                        if (newContAdded)
                        {
                            iSB.Append(" )");
                            if (partNum > 0 || addContainers.Count > 1)
                            {
                                iSB.AppendFormat(
                                    null,
                                    "\r\n    ON DBPARTITIONNUM ({0})",
                                    partNum);
                            }
                        }
                        newContAdded = false;
                    }
                }

                // Each new stripe set starts a fresh statement: the pending ALTER is closed, with
                // a COMMIT when growth or an earlier stripe set is pending, or rolled back when it
                // held no clause.
                if (newStripeSets != null && newStripeSets.Count > 0)
                {
                    foreach (long stripeSet in newStripeSets.Keys)
                    {
                        if (bAlterWithoutReorg)
                        {
                            iSB.Append(StatementDelimiter);
                            if (bWasCommitted || isDBManagedAdded || isResizing || isDBManagedExtend)
                            {
                                iSB.Append("COMMIT");
                                iSB.AddMessage(Properties.Resources.PrintSQL_ContainsCommitForTablespacesLUW2);
                                iSB.Append(StatementDelimiter);
                            }
                        }
                        else
                        {
                            iSB.Rollback();
                        }
                        // All flags restart for the new stripe set; bWasCommitted then marks that
                        // a BEGIN NEW STRIPE SET statement is pending so the next stripe set
                        // commits first.
                        bWasCommitted = isDBManagedAdded = bAlterWithoutReorg = isDBManagedExtend = isResizing = false;
                        foreach (int partNum in newStripeSets[stripeSet].Keys)
                        {
                            List<CNS2Tablespace_UDB.TSContainer> contList = newStripeSets[stripeSet][partNum];
                            if (contList.Count > 0)
                            {
                                // Each partition of the stripe set gets its own ALTER ... BEGIN
                                // NEW STRIPE SET, with the partition clause under the same rule as
                                // the add pass.
                                iSB.Append(string.Format("ALTER TABLESPACE {0}", nsSource.NameQuoted));
                                iSB.Append("\r\n  BEGIN NEW STRIPE SET (");
                                for (int idx = 0; idx < contList.Count; idx++)
                                {
                                    if (idx > 0) iSB.Append("\r\n       ");
                                    bAlterWithoutReorg = bWasCommitted = true;
                                    CNS2Tablespace_UDB.TSContainer ro = contList[idx];
                                    NodeId contId = NodeId.Create(ro.Name, Common.PlInterfaces.SQLObject.FILECONTAINER);
                                    contId = nsTarget.GetMapped(contId);
                                    ro.ScriptName(iSB, nsSource.ManagedBy == CNS2Tablespace.StorageManagementInd.DATABASE, true, contId.Name);
                                    if (idx < contList.Count - 1)
                                        iSB.Append(",");
                                }
                                iSB.Append(" )");
                                if (partNum > 0 || addContainers.Count > 1)
                                {
                                    iSB.AppendFormat(
                                        null,
                                        "\r\n    ON DBPARTITIONNUM ({0})",
                                        partNum);
                                }
                                bAlterWithoutReorg = bWasCommitted = true;
                            }
                        }
                    }
                    // Marking the stripe-set work as added forces the shrink, reduce and drop
                    // passes to COMMIT before starting their own statement.
                    if (bWasCommitted) isDBManagedAdded = true;
                }

                #endregion

                #region ShrinkDBManagedContainers

                // Shrink pass: the same CannotChange containers are revisited, and those for which
                // LogicCalculateTSContainerSize returns false (differing markers) or whose raw
                // value is smaller (same marker) are written in a RESIZE list.
                if (nsSource.ManagedBy == CNS2Tablespace.StorageManagementInd.DATABASE)
                {
                    foreach (int partNum in resizeContainers.Keys)
                    {
                        List<CNS2Tablespace_UDB.TSContainer> contList = resizeContainers[partNum];
                        if (contList.Count > 0)
                        {
                            List<int> resizeIndexes = new List<int>();

                            for (int idx = 0; idx < contList.Count; idx++)
                            {
                                if (contList[idx].ResizeAlgo == CNS2Tablespace_UDB.TSContainer.ChangeSizeInd.CannotChange)
                                {
                                    resizeIndexes.Add(idx);
                                }
                            }

                            if (resizeIndexes.Count > 0)
                            {
                                int resizedContainersCount = 0;
                                for (int idx = 0; idx < resizeIndexes.Count; idx++)
                                {
                                    bool newResizedCont = false;
                                    CNS2Tablespace_UDB.TSContainer targetContainer = contList[resizeIndexes[idx]];
                                    // This is the same pairing by name as in the grow pass, for
                                    // the shrink direction of the same CannotChange containers.
                                    string sourceName = nsTarget.GetMapped(targetContainer.Name, Common.PlInterfaces.SQLObject.E_ANY);
                                    CNS2Tablespace_UDB.TSContainer sourceContainer = nsSource.Containers[partNum].Find(c => c.Name == sourceName);
                                    if (sourceContainer != null)
                                    {
                                        if (targetContainer.TotalSize.SizeMarker != sourceContainer.TotalSize.SizeMarker)
                                        {
                                            if (LogicCalculateTSContainerSize(iSB.Direction, targetContainer, sourceContainer) == false)
                                            {
                                                newResizedCont = true;
                                            }
                                        }
                                        else if (targetContainer.TotalSize.Value < sourceContainer.TotalSize.Value)
                                        {
                                            newResizedCont = true;
                                        }
                                    }
                                    if (newResizedCont)
                                    {
                                        // If growth is pending, the current statement ends with a
                                        // COMMIT, or is rolled back when it has no clause, and a
                                        // new ALTER header starts, so shrinking never shares a
                                        // statement with growth.
                                        if (isResizing || isDBManagedExtend || isDBManagedAdded)
                                        {
                                            //end current statament and strart next
                                            if (bAlterWithoutReorg)
                                            {
                                                iSB.Append(StatementDelimiter);
                                                iSB.Append("COMMIT");
                                                iSB.Append(StatementDelimiter);
                                                iSB.AddMessage(Properties.Resources.PrintSQL_ContainsCommitForTablespacesLUW2);
                                            }
                                            else
                                            {
                                                iSB.Rollback();
                                            }
                                            iSB.Append(string.Format("ALTER TABLESPACE {0}", nsSource.NameQuoted));
                                            isDBManagedAdded = isDBManagedExtend = isResizing = false;
                                        }

                                        if (resizedContainersCount == 0)
                                            iSB.Append("\r\n  RESIZE (");
                                        else
                                            iSB.Append(",\r\n        ");
                                        NodeId contId = NodeId.Create(targetContainer.Name, Common.PlInterfaces.SQLObject.FILECONTAINER);
                                        contId = nsTarget.GetMapped(contId);
                                        targetContainer.ScriptName(iSB, nsSource.ManagedBy == CNS2Tablespace.StorageManagementInd.DATABASE, true, contId.Name);
                                        resizedContainersCount++;
                                    }
                                }
                                if (resizedContainersCount > 0)
                                {
                                    iSB.Append(")");
                                    iSB.AppendFormat(
                                        null,
                                        "\r\n    ON DBPARTITIONNUM ({0})",
                                        partNum);
                                    bAlterWithoutReorg = true;
                                }
                            }
                        }
                    }
                }

                #endregion

                #region ReduceDBManagedContainers

                // Reduce pass: containers marked Reduce are listed in one REDUCE clause per
                // partition, after the same COMMIT boundary check as the shrink pass.
                if (nsSource.ManagedBy == CNS2Tablespace.StorageManagementInd.DATABASE)
                {
                    foreach (int partNum in resizeContainers.Keys)
                    {
                        List<CNS2Tablespace_UDB.TSContainer> contList = resizeContainers[partNum];
                        if (contList.Count > 0)
                        {
                            List<int> resizeIndexes = new List<int>();

                            for (int idx = 0; idx < contList.Count; idx++)
                            {
                                if (contList[idx].ResizeAlgo == CNS2Tablespace_UDB.TSContainer.ChangeSizeInd.Reduce)
                                {
                                    resizeIndexes.Add(idx);
                                }
                            }

                            if (resizeIndexes.Count > 0)
                            {
                                if (isResizing || isDBManagedExtend || isDBManagedAdded)
                                {
                                    //end current statament and strart next
                                    if (bAlterWithoutReorg)
                                    {
                                        iSB.Append(StatementDelimiter);
                                        iSB.Append("COMMIT");
                                        iSB.Append(StatementDelimiter);
                                        iSB.AddMessage(Properties.Resources.PrintSQL_ContainsCommitForTablespacesLUW2);
                                    }
                                    else
                                    {
                                        iSB.Rollback();
                                    }
                                    iSB.Append(string.Format("ALTER TABLESPACE {0}", nsSource.NameQuoted));
                                    isDBManagedAdded = isDBManagedExtend = isResizing = false;
                                }
                                iSB.Append("\r\n  REDUCE (");
                                for (int idx = 0; idx < resizeIndexes.Count; idx++)
                                {
                                    CNS2Tablespace_UDB.TSContainer ro = contList[resizeIndexes[idx]];
                                    if (idx > 0) iSB.Append("\r\n        ");
                                    NodeId contId = NodeId.Create(ro.Name, Common.PlInterfaces.SQLObject.FILECONTAINER);
                                    contId = nsTarget.GetMapped(contId);
                                    ro.ScriptName(iSB, nsSource.ManagedBy == CNS2Tablespace.StorageManagementInd.DATABASE, true, contId.Name);
                                    if (idx < resizeIndexes.Count - 1)
                                        iSB.Append(",");
                                }
                                iSB.Append(")");
                                iSB.AppendFormat(
                                    null,
                                    "\r\n    ON DBPARTITIONNUM ({0})",
                                    partNum);
                                bAlterWithoutReorg = true;
                            }
                        }
                    }
                }
                #endregion

                #region DropDBManagedContainers

                // Drop pass: containers removed on the target side are listed in one DROP clause
                // per partition; ScriptName receives false here, so the container is written for
                // the drop clause rather than with the true flag the other passes use.
                if (nsSource.ManagedBy == CNS2Tablespace.StorageManagementInd.DATABASE)
                {
                    foreach (int partNum in dropContainers.Keys)
                    {
                        List<CNS2Tablespace_UDB.TSContainer> contList = dropContainers[partNum];
                        if (contList.Count > 0)
                        {
                            // As before, pending growth forces a delimiter and COMMIT, or a
                            // rollback, and a new header before dropping.
                            if (isResizing || isDBManagedExtend || isDBManagedAdded)
                            {
                                //end current statament and strart next
                                if (bAlterWithoutReorg)
                                {
                                    iSB.Append(StatementDelimiter);
                                    iSB.Append("COMMIT");
                                    iSB.Append(StatementDelimiter);
                                    iSB.AddMessage(Properties.Resources.PrintSQL_ContainsCommitForTablespacesLUW2);
                                }
                                else
                                {
                                    iSB.Rollback();
                                }
                                iSB.Append(string.Format("ALTER TABLESPACE {0}", nsSource.NameQuoted));
                                isDBManagedAdded = isDBManagedExtend = isResizing = false;
                            }
                            iSB.Append("\r\n  DROP (");
                            for (int idx = 0; idx < contList.Count; idx++)
                            {
                                CNS2Tablespace_UDB.TSContainer ro = contList[idx];
                                if (idx > 0) iSB.Append("\r\n        ");
                                NodeId contId = NodeId.Create(ro.Name, Common.PlInterfaces.SQLObject.FILECONTAINER);
                                contId = nsTarget.GetMapped(contId);
                                ro.ScriptName(iSB, nsSource.ManagedBy == CNS2Tablespace.StorageManagementInd.DATABASE, false, contId.Name);
                                if (idx < contList.Count - 1)
                                    iSB.Append(",");
                            }
                            iSB.Append(")");
                            iSB.AppendFormat(
                                null,
                                "\r\n    ON DBPARTITIONNUM ({0})",
                                partNum);
                            bAlterWithoutReorg = true;
                        }
                    }
                }

                #endregion
            }

            // The last open statement is closed when it has any clause; otherwise the rollback
            // removes its bare header.
            if (bAlterWithoutReorg)
                iSB.Append(StatementDelimiter);
            else
                iSB.Rollback();

            iSB.Checkpoint();

            bAlterWithoutReorg = false;
            // Only a database-managed REGULAR to LARGE change is scripted as CONVERT TO LARGE;
            // RecreateNeedToAlter keeps that case on this path instead of recreation.
            if (nsTarget.Type == CNS2Tablespace.TypeInd.LARGE && nsSource.Type == CNS2Tablespace.TypeInd.REGULAR &&
                nsSource.ManagedBy == CNS2Tablespace.StorageManagementInd.DATABASE)
            {
                iSB.Append(string.Format("ALTER TABLESPACE {0}", nsSource.NameQuoted));
                iSB.Append("\r\n  CONVERT TO LARGE");
                iSB.Append(StatementDelimiter);
            }

            // Remarks and permissions are scripted after the ALTER statements, permissions called
            // with true and true here.
            if (NonEqualRemarks())
                iSB.Append(PrintComment(iSB));

            ScriptPermissions(iSB, true, true);

            return iSB.BuiltScript;
        }

        /// <summary>
        /// Builds the in-place z/OS ALTER. SEGSIZE, MEMBER CLUSTER and DSSIZE each become a
        /// statement of their own; all other option and partition changes are collected into a
        /// second builder and emitted as one statement only when something changed, wrapped in
        /// COMMIT and STOP/START DATABASE commands when a change requires it.
        /// </summary>
        private string ScriptAlter_ZOS(IScriptBuilder iSB)
        {

            iSB.InitBuilder();
            if (NodeFirst == null || NodeSecond == null)
                return string.Empty;

            CNS2Tablespace_ZOS nsSource = (CNS2Tablespace_ZOS)GetSource(iSB.Direction);
            CNS2Tablespace_ZOS nsTarget = (CNS2Tablespace_ZOS)GetTarget(iSB.Direction);
            string head = "ALTER TABLESPACE " + nsSource.ScriptFullName();

            // Writes one complete ALTER statement for a single clause: header, clause text,
            // delimiter.
            Action<string> checkPartAndAdd = (string text) =>
                {
                    iSB.Append(head);
                    iSB.Append(text);
                    iSB.Append(StatementDelimiter);
                };
            // A segmented REGULAR tablespace holding exactly one table that becomes segmented
            // GROWTH is flagged so SEGSIZE and DSSIZE changes are not scripted here.
            bool trickyGrowthToSegmented = nsTarget.Type == CNS2Tablespace.TypeInd.GROWTH &&
                nsSource.Type == CNS2Tablespace.TypeInd.REGULAR &&
                nsTarget.SubType ==  CNS2Tablespace.SubTypeInd.Segmented &&
                nsSource.SubType == CNS2Tablespace.SubTypeInd.Segmented &&
                nsSource.TablesCount == 1;
            if (!trickyGrowthToSegmented && nsTarget.SegmentSize != nsSource.SegmentSize)
                checkPartAndAdd($"\r\n  SEGSIZE {nsTarget.SegmentSize}");
            if (nsTarget.MemberCluster != nsSource.MemberCluster)
                checkPartAndAdd($"\r\n  MEMBER CLUSTER {(nsTarget.MemberCluster? "YES" : "NO")}");
            if(!trickyGrowthToSegmented && nsTarget.DSSize != nsSource.DSSize)
                checkPartAndAdd(
                    string.Format("\r\n  DSSIZE {0} G",
                    nsTarget.DSSize));

            // The mark records the builder position before the combined statement so it can be
            // rolled back to when nothing is emitted.
            int mark = iSB.Checkpoint();
            bool buildType1 = false;
            bool buildType3 = false;
            // buildType1 means the combined statement has a clause; buildType3 means a change
            // needs the database stopped around it, set here by BUFFERPOOL and MAXROWS and
            // possibly by PrintAlter through ref.
            var builder = new ScriptBuilder(iSB.Direction);
            builder.Append(head);

            if (nsTarget.BufferPool != nsSource.BufferPool)
            {
                builder.Append(string.Format("\r\n  BUFFERPOOL {0}", Quote(nsTarget.BufferPool)));
                buildType1 = buildType3 = true;
            }

            // A CCSID change is scripted only when the target value is nonzero and the skip-CCSID
            // option is off.
            if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.SkipCCSIDOption) &&
                nsSource.CCSID != nsTarget.CCSID && nsTarget.CCSID != 0)
            {
                builder.Append(string.Format("\r\n  CCSID {0}", nsTarget.CCSID));
                buildType1 = true;
            }

            if (nsSource.CloseRule != nsTarget.CloseRule)
            {
                builder.Append(string.Format("\r\n  CLOSE {0}", nsTarget.CloseRule ? "YES" : "NO"));
                buildType1 = true;
            }

            // LOCKMAX is altered only toward a non-empty target value.
            if (nsTarget.LockMax != string.Empty && nsSource.LockMax != nsTarget.LockMax)
            {
                builder.Append(string.Format("\r\n  LOCKMAX {0}", nsTarget.LockMax));
                buildType1 = true;
            }

            if (nsSource.LockSize != nsTarget.LockSize)
            {
                builder.Append(string.Format("\r\n  LOCKSIZE {0}", nsTarget.LockSize));
                buildType1 = true;
            }

            if (nsSource.Logged != nsTarget.Logged)
            {
                builder.Append(string.Format("\r\n  LOG {0}", nsTarget.Logged ? "YES" : "NO"));
                buildType1 = true;
            }

            if (nsSource.MaxRows != nsTarget.MaxRows)
            {
                builder.Append(string.Format("\r\n  MAXROWS {0}", nsTarget.MaxRows));
                buildType1 = buildType3 = true;
            }

            // MAXPARTITIONS changes need the source-side server at major version 9 or later.
            if (GetSourceServerVersion(iSB.SchemaDirection).Major >= 9 && nsSource.MaxPartions != nsTarget.MaxPartions)
            {
                builder.Append(string.Format("\r\n  MAXPARTITIONS {0}", nsTarget.MaxPartions));
                buildType1 = true;
            }

            // The zero partition's differences are printed at indent 2 as plain clauses; a missing
            // source zero partition yields no text.
            string alterZeroPart = (nsSource.ZeroPartition == null) ? "" : nsSource.ZeroPartition.PrintAlter(nsTarget.ZeroPartition, 2, GetQuotingType(),
                RootManager.Mapper, !iSB.SchemaDirection, ref buildType3, nsSource);
            if (!string.IsNullOrEmpty(alterZeroPart))
            {
                builder.Append("\r\n"+alterZeroPart);
                buildType1 = true;
            }
            // Partitions are paired by index, so both sides must have the same count; a mismatch
            // throws instead of scripting.
            if(nsSource.Partitions.Count != nsTarget.Partitions.Count)
                throw new ApplicationException("Logic error - cannot alter tablespace dimensions count.");
            // Each changed partition becomes an ALTER PARTITION n clause at indent 4 and its
            // number is recorded in AlterPartitionNumber.
            for (int idx = 0; idx < nsSource.Partitions.Count; idx++)
            {
                var sourcePart = nsSource.Partitions[idx];
                var targetPart = nsTarget.Partitions[idx];
                alterZeroPart = sourcePart.PrintAlter(targetPart, 4, GetQuotingType(),
                RootManager.Mapper, !iSB.SchemaDirection, ref buildType3, nsSource);
                if (!string.IsNullOrEmpty(alterZeroPart))
                {
                    builder.Append(string.Format("\r\n  ALTER PARTITION {0}\r\n", targetPart.PartitionNum));
                    builder.Append(alterZeroPart);
                    buildType1 = true;
                    if (AlterPartitionNumber == null)
                    {
                        AlterPartitionNumber = new List<int>();
                    }
                    AlterPartitionNumber.Add((int)targetPart.PartitionNum);
                }
            }
            // The delimiter is added to the side builder even when it holds only the header; the
            // buildType1 check decides whether any of it is used.
            builder.Append(StatementDelimiter);

            // With no clause the main builder goes back to the mark and the side builder is
            // discarded.
            if (!buildType1)
            {
                iSB.Checkpoint();

                iSB.Rollback(mark);
            }
            else
            {
                // With buildType3 the statement is wrapped as COMMIT, STOP DATABASE, the ALTER,
                // COMMIT, START DATABASE; otherwise the ALTER is appended alone.
                if (buildType3)
                {
                    // The target's FullID Owner is used as the database name and its Name as the
                    // space name in both commands.
                    NodeId dbId = nsTarget.FullID;
                    iSB.Append("COMMIT" + StatementDelimiter);
                    iSB.AddMessage(Resources.PrintSQL_ContainsCommitForTablespacesZOS);
                    iSB.AppendFormat(
                        "STOPDB",
                        "-STOP DATABASE({0}) SPACENAM({1}){2}",
                        dbId.Owner,
                        dbId.Name,
                        StatementDelimiter);

                    iSB.Append(builder);
                    iSB.Append("COMMIT" + StatementDelimiter);
                    iSB.AppendFormat(
                        "STARTDB",
                        "-START DATABASE({0}) SPACENAM({1}){2}",
                        dbId.Owner,
                        dbId.Name,
                        StatementDelimiter);
                }
                else
                    iSB.Append(builder);
            }


            if (NonEqualRemarks())
                iSB.Append(PrintComment(iSB));

            ScriptPermissions(iSB, true, true);

            return iSB.BuiltScript;
        }

        /// <summary>
        /// Extends the base recreation decision. LUW pairs with status Ok recreate on any type
        /// change except REGULAR to LARGE from version 9 with a database-managed source and a
        /// target that is database-managed or, from 9.7, automatic storage. z/OS pairs with status
        /// Ok also recreate when the target zero partition lost its physical attributes.
        /// </summary>
        public override bool RecreateNeedToAlter(bool bDirection)
        {
            bool bBasicRecreateNeed = base.RecreateNeedToAlter(bDirection);

            if (PairServType == CNSPair.PairServerTypeInd.BothUDB)
            {
                if (GetCompareStatus() == Common.PlInterfaces.CompareStatus.Ok)
                {
                    if (bBasicRecreateNeed)
                        return true;
                    CNS2Tablespace_UDB sou = (CNS2Tablespace_UDB)GetSource(bDirection);
                    CNS2Tablespace_UDB tar = (CNS2Tablespace_UDB)GetTarget(bDirection);
                    if(sou.Type != tar.Type)
                    {
                        var version = GetSourceServerVersion(bDirection);
                        // LARGE is accepted under automatic storage only from 9.7: version 9.5
                        // gives false, 9.7 and 10.1 give true.
                        bool isLargeAvailable = version.Major > 9 || (version.Major == 9 && version.Minor >= 7);
                        // Example: a REGULAR database-managed source becoming LARGE automatic
                        // storage on 9.5 returns true and is recreated; the same change on 9.7
                        // returns false and goes through CONVERT TO LARGE.
                        if(sou.Type == CNS2Tablespace.TypeInd.REGULAR && tar.Type == CNS2Tablespace.TypeInd.LARGE && version.Major >= 9
                            && sou.ManagedBy == CNS2Tablespace.StorageManagementInd.DATABASE)
                        {
                            if (tar.ManagedBy == CNS2Tablespace.StorageManagementInd.DATABASE ||
                                (tar.ManagedBy == CNS2Tablespace.StorageManagementInd.AUTOMATIC_STORAGE && isLargeAvailable))
                                return false;
                        }
                        return true;
                    }
                    return false;
                }
            }
            else if (PairServType == CNSPair.PairServerTypeInd.BothZOS)
            {
                if (GetCompareStatus() == Common.PlInterfaces.CompareStatus.Ok)
                {
                    if (bBasicRecreateNeed)
                        return true;
                    CNS2Tablespace_ZOS sou = (CNS2Tablespace_ZOS)GetSource(bDirection);
                    CNS2Tablespace_ZOS tar = (CNS2Tablespace_ZOS)GetTarget(bDirection);
                    // Physical attributes present on the source zero partition but absent on the
                    // target force recreation.
                    if (tar.ZeroPartition.PhysAttrs == null && sou.ZeroPartition.PhysAttrs != null)
                        return true;
                    return false;
                }
            }
            // Pairs of mixed server type, or whose status is not Ok, use the base decision
            // unchanged.
            return bBasicRecreateNeed;
        }


        #endregion

        #region Interfaces impl


        /// <summary>
        /// RUNSTATS is reported only for a pair that will be created, and then always unless the
        /// node, first one preferred, is a z/OS tablespace marked Implicit.
        /// </summary>
        public bool RunStatsNeeded
        {
            get
            {
                if (WillCreated)
                {
                    var tablespaceNode = NodeFirst ?? NodeSecond;
                    var zosobj = tablespaceNode as CNS2Tablespace_ZOS;
                    if (zosobj == null || !zosobj.Implicit)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Returns an empty string; no RUNSTATS text is produced here.
        /// </summary>
        public string ScriptRunStats()
        {
            return string.Empty;
        }
        #endregion

        #region Default

		/// <summary>
		/// See ICNSPair.
		/// </summary>
		public override ICNSItemsList GetItems()
		{
			// Child items are the base list plus permissions, left out when the skip-security
			// option is on, and both reference lists.
			ICNSItemsList l = base.GetItems();
			if(!RootManager.PLSettings.GetBoolean(PlOptionIdx.SkipSecurity))
			    l.Add(Permissions);
			l.Add(ReferencesTo);
			l.Add(ReferencedBy);

			return l;
		}

		/// <summary>
		/// See ICNSPair.
		/// </summary>
		public override SQLObject ItemType
		{
			get
			{
				return SQLObject.Tablespace;
			}
		}

        /// <summary>
        /// Adds sync messages for the tablespace pair, if any.
        /// </summary>
        /// <param name="bDirection">The comparison direction: true for right to left, and false for left to right.</param>
        /// <param name="lMessages">A list of sync messages to add to.</param>
        protected override void AddSyncMessages(bool bDirection, List<ICNSSyncMessage> lMessages)
        {
            // Base messages are added first. The LUW checks run only for UDB outside HostPlan and
            // HostWithNoProperties modes; the z/OS check runs for z/OS regardless of mode.
            base.AddSyncMessages(bDirection, lMessages);
            try
            {
                // Exceptions raised while gathering these messages are discarded by the empty
                // catch, keeping any messages already added.
                if (RootManager.ManageMode != ManageModeInd.HostPlan && RootManager.ManageMode != ManageModeInd.HostWithNoProperties
                    && RootManager.DBType == Common.PlInterfaces.DBInd.UDB)
                {
                    CNS2Tablespace target = GetTarget(bDirection);
                    if (CompareStatus == Common.PlInterfaces.CompareStatus.Match)
                    {
                        // A single path-not-compared message is added when the pair matches and
                        // any current mapping maps a tablespace container whose source is a file
                        // container; the search stops at the first hit.
                        ICNSMapperItem foundPathInMapper = null;
                        foreach (ICNSMapperItem mapItem in RootManager.Mapper.GetCurrentMapping())
                        {
                            if (mapItem.MappingItemType == MappingItemTypeInd.TABLESPACE_CONTAINER
                                && mapItem.SourceID != null 
                                && mapItem.SourceID.Type == Common.PlInterfaces.SQLObject.FILECONTAINER)
                            {
                                foundPathInMapper = mapItem;
                                break;
                            }
                        }
                        if (foundPathInMapper != null)
                        {
                            lMessages.Add(new CNS2SyncMessage(DB2SyncMsgId.TablespacePathAreNotCompared));
                        }
                    }

                    
                    //check possibility of script tablesppace alters ("bad" bufferpools)
                    CNS2Bufferpool_UDB tsBP = (CNS2Bufferpool_UDB)((CNS2Database)target.GetParent(Common.PlInterfaces.SQLObject.Database)).FindNode(
                        RootManager.Mapper.GetMappedOrEqual(NodeId.Create(target.BufferPool, Common.PlInterfaces.SQLObject.BufferPool), null));

                    // The bufferpool is looked up by its mapped name in the target's parent
                    // database; a page size differing from the tablespace's adds a message
                    // carrying both sizes.
                    if (tsBP != null && target.PageSize != tsBP.PageSize)
                    {
                        lMessages.Add(new CNS2SyncMessage(DB2SyncMsgId.PageSizeOfTableSpaceWillBeChange, target.Name,
                            target.PageSize.IntToKbMbGb(), tsBP.PageSize.IntToKbMbGb()));
                    }

                    /*
                     * Partitions issues
                     */

                    CNS2Database sourceDb = (CNS2Database)GetParent(Common.PlInterfaces.SQLObject.Database).GetSource(bDirection);
                    CNS2Database targetDb = (CNS2Database)GetParent(Common.PlInterfaces.SQLObject.Database).GetTarget(bDirection);
                    // When the source database is connected, each target partition number it lacks
                    // adds one message.
                    if (sourceDb != null && sourceDb.Connection.Connection != null)
                    {
                        foreach (Int16 partNumber in targetDb.PartitionsNumbers)
                        {
                            if (!sourceDb.PartitionsNumbers.Contains(partNumber))
                                lMessages.Add(new CNS2SyncMessage(DB2SyncMsgId.DatabasePartNumNotContain, 
                                    sourceDb.ToString(), partNumber.ToString()));
                        }
                    }
                }

                if (RootManager.DBType == Common.PlInterfaces.DBInd.ZOS)
                {//CCSID SBCS_CCSID HOST
                    CNS2Tablespace_ZOS sourceTS = (CNS2Tablespace_ZOS)GetSource(bDirection);
                    CNS2Tablespace_ZOS targetTS = (CNS2Tablespace_ZOS)GetTarget(bDirection);
                    // An implicit z/OS source whose CCSID differs from the target and that needs
                    // its reference recreated gets a message, unless the skip-CCSID option is on.
                    if (sourceTS != null && targetTS != null && sourceTS.Implicit && sourceTS.CCSID != targetTS.CCSID
                        && !RootManager.PLSettings.GetBoolean(PlOptionIdx.SkipCCSIDOption)
                        && sourceTS.NeedRecreateReference())
                    {
                        lMessages.Add(new CNS2SyncMessage(DB2SyncMsgId.ImplicitTsCannotBeRecreated, sourceTS.FullID.ToString()));
                    }
                }
            }
			catch
			{}
        }
      #endregion

        /// <summary>
        /// Block keys for the script builder: each member's name, produced by ToString, tags a
        /// clause so it can be found later, and several keys are suffixed with a partition position
        /// or number and, for stripe-set containers, "#" and an index.
        /// </summary>
        private enum BlockInd : int
        {
            SetSQLID = 0,
            SetSchema = 1,
            Header = 2,
            DBName = 3,
            NumParts = 4,
            Partition = 5,
            Define = 6,
            Logged = 7,
            Log = 8,
            MemberCluster = 9,
            DSSize = 10,
            SegSize = 11,
            BufferPoolZOS = 12,
            Encoding = 13,
            Close = 14,
            LockMax = 15,
            LockSize = 16,
            MaxRows = 17,
            MaxPartitions = 18,
            DBPG = 19,
            PageSize = 20,
            ManagedBy = 21,
            Container = 22,
            ContainerSize = 23,
            ContainerPartition = 24,
            ExtentSize = 25,
            PrefetchSize = 26,
            BufferPool = 27,
            Overhead = 28,
            Transferrate = 29,
            AutoResize = 30,
            InitialSize = 31,
            IncreaseSize = 32,
            MaxSize = 33,
            FSCache = 34,
            DTRecovery = 35,
            NewStripeSet = 36,
            SSContainer = 37,
            SSContainerSize = 38,
            SSContainerPartition = 39,
            Comment = 40,
            ResetSQLID = 41,
            ResetSchema = 42,
            UsingStorageGroup = 43,
            DataTag = 44,
            AlterCCSID = 45,
            PageNum = 46,
            InsertAlgorithm = 47,
        }
    }
}
