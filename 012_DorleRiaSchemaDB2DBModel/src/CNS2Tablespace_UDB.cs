/*
 * Models a DB2 UDB tablespace and decides how a current state can be turned into a target state:
 * by an alter, by recreation, or not at all. NeedAlterTo, NeedRecreateTo and CompareProperties
 * each call the base class first. They then check the server version (9.7 or later), the storage
 * management kind, the type, the partition group, the initial and extent sizes, the prefetch and
 * auto-resize settings, and finally the containers through ContainersDiff. ContainersDiff walks
 * every partition number and sorts containers into this-only, target-only and non-equal lists per
 * partition, and GetDifferences turns those lists into a difference tree. The nested TSContainer
 * and TSSizeAttributes classes hold per-container data and auto-resize data; CopyTo and
 * ContainerAdd store clones of them rather than shared references.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using Quest.Toad.Util;
using DorleRia.General.SysInterfaces;
using DorleRia.General.Sys;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;

namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>
    /// Represents a UDB Tablespace.
    /// </summary>
    [DataContract]
    public class CNS2Tablespace_UDB : CNS2Tablespace, ICNSModelDifferences
    {
        /// <summary>
        /// Compared in bytes relative to PageSize, so equal extents written in different units
        /// match; any difference forces recreation in both NeedRecreateTo and CompareProperties.
        /// </summary>
        [DataMember]
        private SizeExt m_nExtentSize;
        /// <summary>
        /// Has no DataMember attribute, so data-contract serialization skips it, but CopyTo still
        /// copies it and the alter checks compare it.
        /// </summary>
        private bool m_bSwitchOnline;
        /// <summary>
        /// Has no DataMember attribute either; CopyTo writes the mapped value returned by the
        /// StorageGroup getter into the target, not this raw field.
        /// </summary>
        private string _storageGroup;
        [DataMember]
        private SizeExt m_nPrefetchSize = (SizeExt)(-1);
        [DataMember]
        private string m_sPartitionGroup = "IBMDEFAULTGROUP";
        [DataMember]
        private TSSizeAttributes m_oSizeAttributes = new TSSizeAttributes();
        [DataMember]
        private bool m_bFileSystemCaching = true;
        /// <summary>
        /// Keyed by database partition number and sorted ascending, so Keys[Count - 1] is the
        /// highest partition. It is readonly, so CopyTo clears and refills it instead of replacing
        /// it.
        /// </summary>
        [DataMember]
        private readonly SortedList<int, List<TSContainer>> m_slContainers = new SortedList<int, List<TSContainer>>();

        /// <summary>
        /// Runs the base checks first; the explicit cast below throws InvalidCastException if
        /// newState is a different node type.
        /// </summary>
        public override bool NeedAlterTo(ICNSNode newState)
        {
            if (base.NeedAlterTo(newState))
            {
                return true;
            }
            return NeedAlterTo((CNS2Tablespace_UDB)newState);
        }

        private bool NeedAlterTo(CNS2Tablespace_UDB oNodeTarget)
        {
            // Takes the server version from the target's connection, unlike NeedRecreateTo, which
            // uses this node's connection.
            ICNSVersion v = oNodeTarget.Connection.ServerVersion;
            // True for 9.7 and later; for example 9.5 gives false, 9.7 and 10.1 give true.
            bool isDb29 = v.Major > 9 || v.Major == 9 && v.Minor >= 7;
            if (oNodeTarget.ManagedBy != ManagedBy || oNodeTarget.StorageGroup != StorageGroup || oNodeTarget.DataTag != DataTag)
            {
                return true;
            }
            if (oNodeTarget.Type != Type)
            {
                return true;
            }

            // Prefetch is converted to bytes with this tablespace's PageSize on both sides before
            // comparing.
            if (!oNodeTarget.m_nPrefetchSize.GetInBytes(PageSize).Equals(m_nPrefetchSize.GetInBytes(PageSize)) ||
                oNodeTarget.m_bSwitchOnline != m_bSwitchOnline || oNodeTarget.FileSystemCaching != FileSystemCaching ||
                oNodeTarget.m_oSizeAttributes.Autoresizeable != m_oSizeAttributes.Autoresizeable)
            {
                return true;
            }
            // Increase and maximum sizes matter only when the target auto-resizes; the percent
            // flag is compared only when the target's IncreaseSize is above zero, so with
            // IncreaseSize -1 a differing percent flag is ignored.
            if (oNodeTarget.m_oSizeAttributes.Autoresizeable)
            {
                if (oNodeTarget.m_oSizeAttributes.IncreaseSize != m_oSizeAttributes.IncreaseSize
                    || oNodeTarget.m_oSizeAttributes.IncreaseSize > 0 && oNodeTarget.m_oSizeAttributes.IncreaseSizeInPercent != m_oSizeAttributes.IncreaseSizeInPercent)
                {
                    return true;
                }

                if (oNodeTarget.m_oSizeAttributes.MaxSize != m_oSizeAttributes.MaxSize)
                {
                    return true;
                }
            }
            if (isDb29 && ManagedBy == StorageManagementInd.DATABASE && oNodeTarget.ManagedBy == StorageManagementInd.AUTOMATIC_STORAGE)
            {
                return false;
            }

            // Containers are not compared when the target uses automatic storage; sizes and resize
            // algorithms are compared only when both sides are database-managed.
            if (oNodeTarget.ManagedBy != StorageManagementInd.AUTOMATIC_STORAGE)
            {
                SortedList<int, List<TSContainer>> 
                    slThisOnlyContainers,
                    slTargetOnlyContainers,
                    slNonEqualContainers;
                if (ContainersDiff(oNodeTarget.m_slContainers, ManagedBy == StorageManagementInd.DATABASE && oNodeTarget.ManagedBy == StorageManagementInd.DATABASE, PageSize,
                    out slThisOnlyContainers,
                    out slTargetOnlyContainers,
                    out slNonEqualContainers))
                {
                    return true;
                }
                // With the add-only option on, a target whose lowest-numbered partition holds more
                // containers than this one's needs an alter, even when ContainersDiff reported
                // nothing.
                if (RootManager.PLSettings.GetBoolean(PlOptionIdx.IBMDB2_ExclTbspcContainers_OnlyAdd)
                    && this.m_slContainers.Values[0].Count < oNodeTarget.m_slContainers.Values[0].Count)
                {
                    return true;
                }

            }

            return false;
        }

        /// <summary>
        /// Unlike NeedAlterTo, a wrong target type raises ArgumentException here before the base
        /// check runs.
        /// </summary>
        public override bool NeedRecreateTo(ICNSNode newState)
        {
            if (!(newState is CNS2Tablespace_UDB))
            {
                throw new ArgumentException();
            }
            if (base.NeedRecreateTo(newState))
            {
                return true;
            }
            return NeedRecreateTo((CNS2Tablespace_UDB)newState);
        }

        private bool NeedRecreateTo(CNS2Tablespace_UDB oTrg)
        {
            ICNSVersion v = this.Connection.ServerVersion;
            bool isDb29 = v.Major > 9 || v.Major == 9 && v.Minor >= 7;
            // A type change survives without recreation only for REGULAR to LARGE on version 9 or
            // later, from a database-managed source to a target that is database-managed or, on
            // 9.7+, automatic storage. For example, REGULAR to LARGE on 9.5 with a
            // database-managed source and an automatic-storage target returns true.
            if (Type != oTrg.Type)
            {
                if (Type != TypeInd.REGULAR || oTrg.Type != TypeInd.LARGE)
                {
                    return true;
                }
                if (v.Major < 9)
                {
                    return true;
                }
                if (ManagedBy != StorageManagementInd.DATABASE
                    || oTrg.ManagedBy != StorageManagementInd.DATABASE 
                        && (oTrg.ManagedBy != StorageManagementInd.AUTOMATIC_STORAGE || !isDb29))
                {
                    return true;
                }
            }
            // A management change is allowed only from database-managed to automatic storage on
            // 9.7+, and never when the target is a temporary tablespace.
            if (oTrg.ManagedBy != ManagedBy)
            {
                // CORE-3608 (v15.0 rel.mod.) May allow to convert System-Managed to
                // Automatic-Storage Managed(DB 9.7)
                if (!isDb29
                    || ManagedBy != StorageManagementInd.DATABASE
                    || oTrg.ManagedBy != StorageManagementInd.AUTOMATIC_STORAGE)
                {
                    return true;
                }
                if (oTrg.Type == TypeInd.SYSTEM_TEMPORARY 
                    || oTrg.Type == TypeInd.USER_TEMPORARY)
                {
                    return true;
                }
            }
            // Compares the mapped partition group names as plain strings, so a case or spelling
            // difference forces recreation.
            if (!PartitionGroup.Equals(oTrg.PartitionGroup))
            {
                return true;
            }
            if (oTrg.m_oSizeAttributes.InitialSize != m_oSizeAttributes.InitialSize)
            {
                return true;
            }

            if (oTrg.ManagedBy != ManagedBy)
            {
                if (oTrg.ManagedBy != StorageManagementInd.AUTOMATIC_STORAGE || ManagedBy != StorageManagementInd.DATABASE)
                {
                    return true;
                }
            }

            // Extent sizes are compared in bytes using this PageSize.
            if (!oTrg.m_nExtentSize.GetInBytes(PageSize).Equals(m_nExtentSize.GetInBytes(PageSize)))
            {
                return true;
            }
            // CORE-3608 (v15.0 rel.mod.) Should ignore container comparison if converting
            // Automatic-Storage Managed to shared pool managed first. 
            if (isDb29
                && ManagedBy == StorageManagementInd.DATABASE
                && oTrg.ManagedBy == StorageManagementInd.AUTOMATIC_STORAGE)
            {
                // For the database-managed to automatic storage conversion, a temporary target or
                // any Device container in any target partition forces recreation.
                if (oTrg.Type == TypeInd.USER_TEMPORARY 
                    || oTrg.Type == TypeInd.SYSTEM_TEMPORARY)
                {
                    return true;
                }
                foreach (List<TSContainer> lContainers in oTrg.m_slContainers.Values)
                {
                    foreach (TSContainer oContainer in lContainers)
                    {
                        if (oContainer.Type == TSContainer.TypeInd.Device)
                        {
                            return true;
                        }
                    }
                }
            }
            // When the target is not automatic storage, a container difference forces recreation
            // only if this tablespace is system-managed; for other sources it is left to the alter
            // path.
            if (oTrg.ManagedBy != StorageManagementInd.AUTOMATIC_STORAGE)
            {
                SortedList<int, List<TSContainer>>
                    slThisOnlyContainers,
                    slTargetOnlyContainers,
                    slNonEqualContainers;
                if (ContainersDiff(oTrg.m_slContainers, ManagedBy == StorageManagementInd.DATABASE && oTrg.ManagedBy == StorageManagementInd.DATABASE, PageSize,
                    out slThisOnlyContainers,
                    out slTargetOnlyContainers,
                    out slNonEqualContainers))
                {
                    if(ManagedBy == StorageManagementInd.SYSTEM)
                    {
                        return true;
                    }
                }

            }
            return false;
        }

        #region Properties

        [PropertyCompare]
        public string PartitionGroup
        {
            // Returns the name passed through GetMapped, so the mapped name is what comparisons
            // and CopyTo see.
            get { return GetMapped(m_sPartitionGroup, SQLObject.DB2_PARTITION_GROUP); }
            set { m_sPartitionGroup = value; }
        }

        [PropertyCompare]
        public override string BufferPool
        {
            get
            {
                // Reading the property on a node whose buffer pool is null stores this default in
                // the field, so the getter changes state.
                const string DEFAULT_BP = "IBMDEFAULTBP";
                if (m_sBufferpool == null)
                {
                    m_sBufferpool = DEFAULT_BP;
                }
                return GetMapped(m_sBufferpool, SQLObject.DB2_BUFFERPOOL);
            }
            set { m_sBufferpool = value; }
        }

        [PropertyCompareCompound]
        public SizeExt ExtentSize
        {
            set { m_nExtentSize = value; }
            get { return m_nExtentSize; }
        }

        [PropertyCompareCompound]
        public SizeExt PrefetchSize { get { return m_nPrefetchSize; } set { m_nPrefetchSize = value; } }

        /// <summary>
        /// Has no setter; callers change auto-resize settings by mutating the returned object.
        /// </summary>
        [PropertyCompareCompound]
        public TSSizeAttributes SizeAttributes { get { return m_oSizeAttributes; } }

        [PropertyCompare]
        public bool FileSystemCaching { get { return m_bFileSystemCaching; } set { m_bFileSystemCaching = value; } }

        /// <summary>
        /// Exposes the live sorted list, so edits through it affect later comparisons; ContainerAdd
        /// stores clones instead of the caller's object.
        /// </summary>
        public SortedList<int, List<TSContainer>> Containers { get { return m_slContainers; } }

        [PropertyCompare]
        public bool SwitchOnline { get { return m_bSwitchOnline; } set { m_bSwitchOnline = value; } }

        /// <summary>
        /// Return name of a storage group.
        /// If altered it returns altered value.
        /// Can be null.
        /// </summary>
        [PropertyCompare]
        public string StorageGroup { 
            get {
                return GetMapped(_storageGroup, SQLObject.DB2_STORAGE_GROUP);
            } 
            set => _storageGroup = value;
        }

        /// <summary>
        /// Represents data tag value for a tablespace. Used in conjunction with storage
        /// groups to manage tablespace. Values 0-32767.
        /// </summary>
        [PropertyCompare]
        public short DataTag { get; set; }

        public override DBInd DBType { get { return DBInd.DB2_UDB; } }

        #endregion

        #region [[ Constructors ]]

        /// <summary>
        /// All defaults come from the field initializers.
        /// </summary>
        public CNS2Tablespace_UDB()
        {
        }

        #endregion

        #region [[ Clone ]]

        /// <summary>
        /// The base part is copied even when the target is not a UDB tablespace; only the
        /// UDB-specific fields are skipped in that case.
        /// </summary>
        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);
            CNS2Tablespace_UDB udbTarget = iNodeTarget as CNS2Tablespace_UDB;
            if (udbTarget == null)
                return;

            udbTarget.m_bSwitchOnline = m_bSwitchOnline;
            udbTarget.m_sPartitionGroup = m_sPartitionGroup;

            udbTarget.m_nExtentSize = m_nExtentSize;
            udbTarget.m_nPrefetchSize = m_nPrefetchSize;
            if (m_oSizeAttributes == null)
                udbTarget.m_oSizeAttributes = null;
            else
                udbTarget.m_oSizeAttributes = (TSSizeAttributes)m_oSizeAttributes.Clone();

            udbTarget.m_bFileSystemCaching = m_bFileSystemCaching;

            // Clearing first stops containers already in the target from mixing with the copied
            // ones; each list is rebuilt through CollectionHelper.CloneList.
            udbTarget.m_slContainers.Clear();
            foreach (KeyValuePair<int, List<TSContainer>> kvp in m_slContainers)
            {
                udbTarget.m_slContainers.Add(kvp.Key, CollectionHelper.CloneList<TSContainer>(kvp.Value));
            }

            // Goes through the StorageGroup getter, so the target receives the mapped name.
            udbTarget.StorageGroup = StorageGroup;
            udbTarget.DataTag = DataTag;
        }

        #endregion

        #region [[ Compare ]]

        /// <summary>
        /// Builds a flag result by OR-ing status bits and returns early with
        /// NonEqual_RecreationNeeds as soon as recreation is certain, keeping any alter bits
        /// already set. Throws on a null target or a target of another type.
        /// </summary>
        protected override CNSNode.InnerCompareStatusInd CompareProperties(ICNSNode iNodeTarget, CNSNode.InnerCompareModifierInd indCompareModifier)
        {
            if (iNodeTarget == null)
            {
                throw new ArgumentNullException("iNodeTarget");
            }
            CNS2Tablespace_UDB udbTarget = iNodeTarget as CNS2Tablespace_UDB;
            if (udbTarget == null)
            {
                throw new ArgumentException("Wrong type.", "iNodeTarget");
            }
            CNSNode.InnerCompareStatusInd indResult = CNSNode.InnerCompareStatusInd.Equal;
            // Uses the target's connection version, like NeedAlterTo.
            ICNSVersion v = iNodeTarget.Connection.ServerVersion;
            bool isDb29 = v.Major > 9 || v.Major == 9 && v.Minor >= 7;
            // The only management change handled by alter is database-managed to automatic storage
            // on 9.7+ for a non-temporary target; it adds NonEqual_AlterNeeds and continues.
            if (udbTarget.ManagedBy != ManagedBy)
            {
                if (!isDb29
                    || ManagedBy != StorageManagementInd.DATABASE
                    || udbTarget.ManagedBy != StorageManagementInd.AUTOMATIC_STORAGE)
                {
                    return indResult | CNSNode.InnerCompareStatusInd.NonEqual_RecreationNeeds;
                }
                if (udbTarget.Type == TypeInd.SYSTEM_TEMPORARY || udbTarget.Type == TypeInd.USER_TEMPORARY)
                {
                    return indResult | CNSNode.InnerCompareStatusInd.NonEqual_RecreationNeeds;
                }
                indResult |= CNSNode.InnerCompareStatusInd.NonEqual_AlterNeeds;
            }

            // Partition groups are equal here if the mapper maps one to the other or they are
            // equal, which is looser than the string comparison in NeedRecreateTo.
            if (!RootManager.Mapper.AreMappedOrEqual(
                NodeId.Create(this.PartitionGroup, SQLObject.DB2_PARTITION_GROUP),
                NodeId.Create(udbTarget.PartitionGroup, SQLObject.DB2_PARTITION_GROUP),
                null
                ))
            {
                return indResult | CNSNode.InnerCompareStatusInd.NonEqual_RecreationNeeds;
            }
            if (udbTarget.m_oSizeAttributes.InitialSize != m_oSizeAttributes.InitialSize)
            {
                return indResult | CNSNode.InnerCompareStatusInd.NonEqual_RecreationNeeds;
            }
            if (udbTarget.ManagedBy != ManagedBy)
            {
                if (udbTarget.ManagedBy != StorageManagementInd.AUTOMATIC_STORAGE || ManagedBy != StorageManagementInd.DATABASE)
                {
                    return indResult | CNSNode.InnerCompareStatusInd.NonEqual_RecreationNeeds;
                }
            }
            // The base comparison is merged only after the recreation checks above, so those early
            // returns skip it.
            indResult |= base.CompareProperties(iNodeTarget, indCompareModifier);
            if (!udbTarget.m_nExtentSize.GetInBytes(PageSize).Equals(m_nExtentSize.GetInBytes(PageSize)))
            {
                return indResult | CNSNode.InnerCompareStatusInd.NonEqual_RecreationNeeds;
            }
            // Unlike NeedRecreateTo, a type change here only adds NonEqual_AlterNeeds.
            if (udbTarget.Type != Type)
            {
                indResult |= CNSNode.InnerCompareStatusInd.NonEqual_AlterNeeds;
            }
            if (!udbTarget.m_nPrefetchSize.GetInBytes(PageSize).Equals(m_nPrefetchSize.GetInBytes(PageSize))
                || udbTarget.m_bSwitchOnline != m_bSwitchOnline || udbTarget.FileSystemCaching != FileSystemCaching
                || udbTarget.m_oSizeAttributes.Autoresizeable != m_oSizeAttributes.Autoresizeable)
            {
                indResult |= CNSNode.InnerCompareStatusInd.NonEqual_AlterNeeds;
            }
            // Auto-resize details are checked only while no other difference has been found, that
            // is while the result is still Equal.
            if (indResult == CNSNode.InnerCompareStatusInd.Equal && udbTarget.m_oSizeAttributes.Autoresizeable)
            {
                if (udbTarget.m_oSizeAttributes.IncreaseSize != m_oSizeAttributes.IncreaseSize
                    || udbTarget.m_oSizeAttributes.IncreaseSize > 0 && udbTarget.m_oSizeAttributes.IncreaseSizeInPercent != m_oSizeAttributes.IncreaseSizeInPercent)
                {
                    indResult |= CNSNode.InnerCompareStatusInd.NonEqual_AlterNeeds;
                }
                if (udbTarget.m_oSizeAttributes.MaxSize != m_oSizeAttributes.MaxSize)
                {
                    indResult |= CNSNode.InnerCompareStatusInd.NonEqual_AlterNeeds;
                }
            }

            if (isDb29
                && ManagedBy == StorageManagementInd.DATABASE
                && udbTarget.ManagedBy == StorageManagementInd.AUTOMATIC_STORAGE)
            {
                if (udbTarget.Type == TypeInd.USER_TEMPORARY || udbTarget.Type == TypeInd.SYSTEM_TEMPORARY)
                {
                    return indResult | CNSNode.InnerCompareStatusInd.NonEqual_RecreationNeeds;
                }
                foreach (List<TSContainer> lContainers in udbTarget.m_slContainers.Values)
                {
                    foreach (TSContainer oContainer in lContainers)
                    {
                        if (oContainer.Type == TSContainer.TypeInd.Device)
                        {
                            return indResult | CNSNode.InnerCompareStatusInd.NonEqual_RecreationNeeds;
                        }
                    }
                }
            }
            // For the database-managed to automatic storage conversion on 9.7+, the result is
            // returned before any container comparison.
            if (isDb29
                && ManagedBy == StorageManagementInd.DATABASE
                && udbTarget.ManagedBy == StorageManagementInd.AUTOMATIC_STORAGE)
            {
                return indResult;
            }

            // Containers are compared only if the result is exactly Equal or exactly
            // NonEqual_AlterNeeds, so any other flag set by the base comparison skips this block.
            if ((indResult == CNSNode.InnerCompareStatusInd.Equal || indResult == CNSNode.InnerCompareStatusInd.NonEqual_AlterNeeds)
                && udbTarget.ManagedBy != StorageManagementInd.AUTOMATIC_STORAGE)
            {
                SortedList<int, List<TSContainer>>
                    slThisOnlyContainers,
                    slTargetOnlyContainers,
                    slNonEqualContainers;
                if (ContainersDiff(udbTarget.m_slContainers,
                    ManagedBy == StorageManagementInd.DATABASE && udbTarget.ManagedBy == StorageManagementInd.DATABASE,
                    PageSize,
                    out slThisOnlyContainers,
                    out slTargetOnlyContainers,
                    out slNonEqualContainers))
                {
                    indResult |= CNSNode.InnerCompareStatusInd.NonEqual_AlterNeeds;
                    // System-managed containers cannot be altered, so any container difference
                    // there also adds NonEqual_RecreationNeeds.
                    if (ManagedBy == StorageManagementInd.SYSTEM)
                    {
                        return indResult | CNSNode.InnerCompareStatusInd.NonEqual_RecreationNeeds;
                    }
                }
                // Returns with an alter when the add-only option is on and the target's
                // lowest-numbered partition holds more containers than this one's.
                if (RootManager.PLSettings.GetBoolean(PlOptionIdx.IBMDB2_ExclTbspcContainers_OnlyAdd)
                    && this.m_slContainers.Values[0].Count < udbTarget.m_slContainers.Values[0].Count)
                {
                    return indResult | CNSNode.InnerCompareStatusInd.NonEqual_AlterNeeds;
                }
            }
            return indResult;
        }

        /// <summary>
        /// Fills the three out lists with one entry for every partition number from 0 to the
        /// highest number on either side, and returns true if any partition has an entry in any
        /// list. Results depend on RootManager.ManageMode and the add-only option.
        /// </summary>
        public bool ContainersDiff(SortedList<int, List<TSContainer>> slTargetContainers, bool bDatabaseManaged,
            int nPageSize,
            out SortedList<int, List<TSContainer>> slContainersThisOnly,
            out SortedList<int, List<TSContainer>> slContainersTargetOnly,
            out SortedList<int, List<TSContainer>> slContainersNonEqual)
        {
            // The out lists are created before the early return, so callers always receive
            // non-null, possibly empty, lists.
            slContainersThisOnly = new SortedList<int, List<TSContainer>>();
            slContainersTargetOnly = new SortedList<int, List<TSContainer>>();
            slContainersNonEqual = new SortedList<int, List<TSContainer>>();

            int nMaxPartitionNum;
            if (Containers.Count == 0 && slTargetContainers.Count == 0)
                return false;

            // Takes the highest partition key on either side. For example, this keys {0, 2} and
            // target keys {1} give 2, so partitions 0, 1 and 2 each get an entry in every out
            // list, empty where nothing differs.
            if (Containers.Count == 0)
            {
                nMaxPartitionNum = slTargetContainers.Keys[slTargetContainers.Count - 1];
            }
            else if (slTargetContainers.Count == 0)
            {
                nMaxPartitionNum = Containers.Keys[Containers.Count -1];
            }
            else
            {
                nMaxPartitionNum = Containers.Keys[Containers.Count - 1] > slTargetContainers.Keys[slTargetContainers.Count - 1] ?
                    Containers.Keys[Containers.Count - 1] : slTargetContainers.Keys[slTargetContainers.Count - 1];
            } 
            
            bool bFlnd = false;
            string sMappedCntrName;
            Dictionary<string, TSContainer> dictThisContainers = new Dictionary<string, TSContainer>();
            for (int i = 0; i <= nMaxPartitionNum; ++i)
            {
                // fill in dictionary for a current partition or create dictionaries for particular partition numbers inside
                List<TSContainer> lThisOnly = new List<TSContainer>();
                List<TSContainer> lTargetOnly = new List<TSContainer>();
                List<TSContainer> lNonEqual = new List<TSContainer>();
                // One dictionary is reused and cleared for each partition, so names are matched
                // only within the same partition number.
                dictThisContainers.Clear();
                if (m_slContainers.ContainsKey(i))
                {
                    foreach (TSContainer oTSC in m_slContainers[i])
                    {
                        // This side's names are passed through GetMapped before lookup, while
                        // target names below are looked up as they stand.
                        sMappedCntrName = GetMapped(oTSC.Name, SQLObject.E_ANY);
                        if (!dictThisContainers.ContainsKey(sMappedCntrName))
                        {
                            dictThisContainers.Add(sMappedCntrName, oTSC);
                        }
                        else
                        {
                            // For a duplicate mapped name, only the first container is kept for
                            // matching and the later one is only logged.
                            Logger.LoggerInstance.Write(string.Format(@"CNS2Tablespace_UDB.ContainersDiff(...) Alert: An Item {0} already exists in dictThisContainers dictionary.", sMappedCntrName));
                        }
                    }
                }

                if (slTargetContainers.ContainsKey(i))
                {               
                    int nTmpCounter = 0;
                    foreach (TSContainer oTrg in slTargetContainers[i])
                    {
                        ++nTmpCounter;

                        // find container in the current container
                        if (dictThisContainers.ContainsKey(oTrg.Name))
                        {
                            TSContainer oThis = dictThisContainers[oTrg.Name];
                            // A same-named container whose File or Device type differs is listed
                            // in both the this-only and the target-only list.
                            if (oThis.Type != oTrg.Type)
                            {
                                lThisOnly.Add(oThis);
                                lTargetOnly.Add(oTrg);
                            }
                            else if (bDatabaseManaged)
                            {
                                 // Sizes and resize algorithms count only when both sides are
                                 // database-managed; a size differing only in units does not
                                 // count.
                                 if (!oThis.TotalSize.GetInBytes(nPageSize).Equals(oTrg.TotalSize.GetInBytes(nPageSize))
                                    || oThis.ResizeAlgo != oTrg.ResizeAlgo)
                                {
                                    lNonEqual.Add(oThis);
                                }
                            }
                            // Matched containers are removed, so what is left in the dictionary
                            // afterwards has no counterpart in the target.
                            dictThisContainers.Remove(oTrg.Name);
                        }
                        else if (RootManager.ManageMode == ManageModeInd.Manage || RootManager.ManageMode == ManageModeInd.ManageWC)
                        {
                            if (RootManager.ManageMode == ManageModeInd.Manage)
                            {
                                lTargetOnly.Add(oTrg);
                            }
                            else if ((bool)RootManager.PLSettings.GetOption(PlOptionIdx.IBMDB2_ExclTbspcContainers_OnlyAdd)
                                && (!m_slContainers.ContainsKey(i) || nTmpCounter > m_slContainers[i].Count))
                            {
                                lTargetOnly.Add(oTrg);
                            }

                        }
                    }
                }

                // Leftover containers of this side are reported only in Manage mode; in other
                // modes extra existing containers are not a difference.
                if (DorleRia.Schema.Common.PlInterfaces.ManageModeInd.Manage == RootManager.ManageMode)
                {
                    foreach (TSContainer oTSC in dictThisContainers.Values)
                    {
                        lThisOnly.Add(oTSC);
                    }
                }

                bFlnd = bFlnd || (lThisOnly.Count > 0 || lTargetOnly.Count > 0 || lNonEqual.Count > 0);
                slContainersThisOnly.Add(i, lThisOnly); 
                slContainersTargetOnly.Add(i, lTargetOnly);
                slContainersNonEqual.Add(i, lNonEqual);
            }
            return bFlnd;
        }

        /// <summary>
        /// Appends a message per problem: a LOB type, each database-managed container whose size is
        /// zero or less, and a database-managed tablespace with no containers.
        /// </summary>
        public override void CheckProperties(List<string> lMessages)
        {
            base.CheckProperties(lMessages);
            bool bAssert = AssertConfig.SwitchOn;
            if (Type == TypeInd.LOB)
            {
                lMessages.Add(string.Format("Tablespace {0}: wrong type: {1}", NameQuoted, Type));
            }
            if (ManagedBy == StorageManagementInd.DATABASE)
            {
                foreach (List<TSContainer> lContainers in m_slContainers.Values)
                {
                    foreach (TSContainer oContainer in lContainers)
                    {
                        if (oContainer.TotalSize.Value <= 0)
                        {
                            lMessages.Add(string.Format("Tablespace {0}: size of container \"{1}\" was not defined", NameQuoted, oContainer.Name));
                        } 
                    }
                }
            }
            if (ManagedBy == StorageManagementInd.DATABASE &&
                Containers.Count == 0)
            {
                lMessages.Add(string.Format("Tablespace {0}: managed by database but has no containers", NameQuoted));
            }
        }

        #endregion

        #region [[ Utils ]]
        /// <summary>
        /// Stores the container under partition 0.
        /// </summary>
        public void ContainerAdd(TSContainer oContainer)
        {
            ContainerAdd(oContainer, 0);
        }

        public void ContainerAdd(TSContainer oContainer, int nDBPartitionNum)
        {
            if (!Containers.ContainsKey(nDBPartitionNum))
            {
                Containers.Add(nDBPartitionNum, new List<TSContainer>());
            }
            // Stores a clone, so later changes to the caller's container object do not reach this
            // tablespace.
            Containers[nDBPartitionNum].Add((TSContainer)oContainer.Clone());
        }

        /// <summary>
        /// Clones the container once per listed partition; a number repeated in the array adds the
        /// container twice to that partition.
        /// </summary>
        public void ContainerAdd(TSContainer oContainer, int[] arDBPartitionNum)
        {
            foreach (int nDBPartitionNum in arDBPartitionNum)
            {
                ContainerAdd(oContainer, nDBPartitionNum);
            }
        }

        public void ContainersClear()
        {
            Containers.Clear();
        }

        /// <summary>
        /// Calculates and returns max StripeSet number.
        /// Returns 0 if there are no containers in tablespace.
        /// </summary>
        /// <returns></returns>
        public long GetMaxStripeSet()
        {
            // Looks only at partition 0.
            return GetMaxStripeSet(0);
        }

        /// <summary>
        /// Calculates and returns max StripeSet number.
        /// Returns 0 if there are no containers in tablespace.
        /// </summary>
        /// <returns></returns>
        public long GetMaxStripeSet(int nDbPartNum)
        {
            // Starts at -1, so a partition whose list is empty or whose containers all carry
            // NEW_STRIPE_SET_NUM yields -1, while a partition number with no entry yields 0.
            long nResult = -1;
            if (!m_slContainers.ContainsKey(nDbPartNum))
            {
                return 0L;
            }
            foreach (TSContainer oTSC in m_slContainers[nDbPartNum])
            {
                //Some containers does not have StripeSet property.
                if (oTSC.StripeSet != int.MaxValue && oTSC.StripeSet > nResult)
                {
                    nResult = oTSC.StripeSet;
                }
            }
            return nResult;
        }
        #endregion

        /// <summary>
        /// Appends "_TMP_" and five random characters and cuts the name so the whole result stays
        /// within 18 characters; with a ten-character suffix, an 18-character name keeps only its
        /// first 8 characters.
        /// </summary>
        public override string GenerateTempName()
        {
            string sResultTableSpaceName = Name;
            string sAddition = "_TMP_" + CNSTextHelper.GenerateRandomChars(5);
            if (sResultTableSpaceName.Length + sAddition.Length > 18)
                sResultTableSpaceName = sResultTableSpaceName.Substring(0, 18 - sAddition.Length);
            sResultTableSpaceName += sAddition;
            return sResultTableSpaceName;
        }

        #region [[ GetDifferences ]]

        /// <summary>
        /// Returns null for a non-UDB target before calling the base. Container sizes are compared
        /// with the target's PageSize here, unlike the compare methods, which use this one's.
        /// </summary>
        public override DifferenceTree GetDifferences(ICNSNode pTarget)
        {
            CNS2Tablespace_UDB udbTarget = pTarget as CNS2Tablespace_UDB;
            if (udbTarget == null)
            {
                return null;
            }
            DifferenceTree tree = base.GetDifferences(pTarget);

            SortedList<int, List<TSContainer>>
                slThisOnlyContainers,
                slTargetOnlyContainers,
                slNonEqualContainers;

            string sPartition = Global.GetString("Partition");
            string sContainer = Global.GetString("Container");
            string sContainers = Global.GetString("Containers");

            bool bContainersDiff = this.ContainersDiff(
                udbTarget.Containers,
                ManagedBy == StorageManagementInd.DATABASE && udbTarget.ManagedBy == StorageManagementInd.DATABASE,
                udbTarget.PageSize,
                out slThisOnlyContainers,
                out slTargetOnlyContainers,
                out slNonEqualContainers);
            if (bContainersDiff)
            {
                // The container section is added only when ContainersDiff reports a difference;
                // since every partition number gets an entry, a partition node is added even for
                // partitions with empty lists.
                DifferenceTreeNode node = tree.AddNode(sContainers, string.Empty, string.Empty, tree.RootNode);

                Dictionary<int, DifferenceTreeNode> dictPartitionNodes = new Dictionary<int, DifferenceTreeNode>();
                DifferenceTreeNode NPartition = null;
                // This-only containers are written into the first value column and target-only
                // ones below into the second, so the tree shows on which side each container
                // exists.
                foreach (KeyValuePair<int, List<TSContainer>> kvpPartContainers in slThisOnlyContainers)
                {
                    if (!dictPartitionNodes.ContainsKey(kvpPartContainers.Key))
                    {
                        NPartition = tree.AddNode(sPartition, kvpPartContainers.Key.ToString(), string.Empty, node);

                    }
                    else
                    {
                        NPartition = dictPartitionNodes[kvpPartContainers.Key];
                    }
                    foreach (TSContainer oTSC in kvpPartContainers.Value)
                    {
                        tree.AddNode(sContainer, oTSC.Name, string.Empty, NPartition);                            
                    }       
                }
                foreach (KeyValuePair<int, List<TSContainer>> kvpPartContainers in slTargetOnlyContainers)
                {
                    if (!dictPartitionNodes.ContainsKey(kvpPartContainers.Key))
                    {
                        NPartition = tree.AddNode(sPartition, string.Empty, kvpPartContainers.Key.ToString(), node);
                    }
                    else
                    {
                        NPartition = dictPartitionNodes[kvpPartContainers.Key];
                    }
                    foreach (TSContainer oTSC in kvpPartContainers.Value)
                    {
                        tree.AddNode(sContainer, string.Empty, oTSC.Name, NPartition);
                    }
                }
                foreach (KeyValuePair<int, List<TSContainer>> kvpPartContainers in slNonEqualContainers)
                {
                    if (!dictPartitionNodes.ContainsKey(kvpPartContainers.Key))
                    {
                        NPartition = tree.AddNode(sPartition, kvpPartContainers.Key.ToString(), kvpPartContainers.Key.ToString(), node);
                    }
                    else
                    {
                        NPartition = dictPartitionNodes[kvpPartContainers.Key];
                    }
                    foreach (TSContainer cIter in kvpPartContainers.Value)
                    {
                         // Finds the same-named container in the target's partition;
                         // SingleOrDefault throws if that partition holds two containers with this
                         // name.
                         TSContainer 
                            tc0 = udbTarget.Containers[kvpPartContainers.Key].Where(x => x.Name == cIter.Name).SingleOrDefault();
                            DifferenceTree cChildTree = BasicModelComparer.GetBasicDifferences(cIter, tc0, tree);
                            // A child node is added only when the basic comparer returns a
                            // difference tree, which is then merged under it.
                            if (cChildTree != null)
                            {
                                DifferenceTreeNode newChildNode = tree.AddNode(sContainer, cIter.Name, cIter.Name, NPartition);
                                tree.MergeTrees(cChildTree, newChildNode);
                            }                    
                    }
                }
            }              
            return tree;
        }

        #endregion


        #region [[ Internal data representations ]]
        /// <summary>
        /// Holds one container's name, size, File or Device type, stripe set and resize algorithm;
        /// equality in the comparisons above goes by name within a partition.
        /// </summary>
        [DataContract]
        [SimplyComparable]
        public class TSContainer : ICloneable, INamedObject
        {
            /// <summary>
            /// Marks a container with no stripe set assigned; GetMaxStripeSet ignores containers
            /// with this value.
            /// </summary>
            internal const int NEW_STRIPE_SET_NUM = Int32.MaxValue;


            [DataMember]
            private string m_sName;
            /// <summary>
            /// Defaults to zero; CheckProperties reports database-managed containers whose size is
            /// zero or less, and ScriptName leaves out sizes of zero or less.
            /// </summary>
            [DataMember]
            private SizeExt m_nTotalSize = (SizeExt)0;
            [DataMember]
            private TypeInd m_indType;
            [DataMember]
            private long m_nStripeSet = NEW_STRIPE_SET_NUM;
            [DataMember]
            private ChangeSizeInd m_indChangeSize;

            #region [[ Properties ]]

            [PropertyCompare]
            public string Name { get { return m_sName; } set { m_sName = value; } }

            [PropertyCompare]
            public SizeExt TotalSize { get { return m_nTotalSize; } set { m_nTotalSize = value; } }

            [PropertyCompare]
            public TypeInd Type { get { return m_indType; } set { m_indType = value; } }

            [PropertyCompare]
            public long StripeSet { get { return m_nStripeSet; } set { m_nStripeSet = value; } }

            [PropertyCompare]
            public ChangeSizeInd ResizeAlgo { get { return m_indChangeSize; } set { m_indChangeSize = value; } }


            #endregion

            public TSContainer()
            {                
            }

            public TSContainer(string sName, SizeExt nTotalSize, TypeInd indType, long nStripeSet, ChangeSizeInd indChangeSize) : this()
            {
                m_sName = sName;
                m_nTotalSize = nTotalSize;
                m_indType = indType;
                m_nStripeSet = nStripeSet;
                m_indChangeSize = indChangeSize;
            }

            /// <summary>
            /// ResizeAlgo keeps the enum default, Resize, when this overload is used.
            /// </summary>
            public TSContainer(string sName, SizeExt nTotalSize, TypeInd indType, long nStripeSet) : this()
            {
                m_sName = sName;
                m_nTotalSize = nTotalSize;
                m_indType = indType;
                m_nStripeSet = nStripeSet;
            }

            /// <summary>
            /// Converts the page count to SizeExt with an explicit cast and chains to the SizeExt
            /// overload.
            /// </summary>
            public TSContainer(string sName, long nTotalPages, TypeInd indType, long nStripeSet) 
                : this(sName, (SizeExt)nTotalPages, indType, nStripeSet)
            {
            }

            /// <summary>
            /// Uses NEW_STRIPE_SET_NUM as the stripe set, so the container counts as not yet in a
            /// stripe set.
            /// </summary>
            public TSContainer(string sName, SizeExt nTotalSize, TypeInd indType) 
                : this(sName, nTotalSize, indType, NEW_STRIPE_SET_NUM)
            {
            }

            public TSContainer(string sName, long nTotalPages, TypeInd indType) 
                : this(sName, (SizeExt)nTotalPages, indType)
            {
            }

            /// <summary>
            /// Copies all five fields into a new instance, including the resize algorithm.
            /// </summary>
            public object Clone()
            {
                return new TSContainer(m_sName, m_nTotalSize, m_indType, m_nStripeSet, m_indChangeSize); 
            }

            public void ScriptName(IScriptBuilder iSB, bool bPrintType, bool bPrintSize)
            {
                ScriptName(iSB, bPrintType, bPrintSize, m_sName);
            }


            /// <summary>
            /// Writes the optional type name, then the name in single quotes, then the size text
            /// when requested and above zero; for example a File container gives "File", a space,
            /// the quoted name, then a space and the size.
            /// </summary>
            public void ScriptName(IScriptBuilder iSB, bool bPrintType, bool bPrintSize, string name)
            {
                if (bPrintType)
                {
                    iSB.Append(m_indType.ToString());
                    iSB.Append(" ");
                }
                iSB.Append(CNSTextHelper.QuoteSingle(name));
                if (bPrintSize && m_nTotalSize.Value > 0)
                {
                    iSB.Append(" ");
                    iSB.Append(m_nTotalSize.ToString());
                }
            }

            public override string ToString()
            {
                return m_sName;
            }

            public enum TypeInd
            {
                File,
                Device,
            }

            public enum ChangeSizeInd
            {
                Resize,
                Reduce,
                Extend,
                CannotChange = 3,
            }
        };

        /// <summary>
        /// Holds the auto-resize settings and the initial size of a tablespace; the -1 defaults
        /// below are compared as they are by the tablespace checks.
        /// </summary>
        [DataContract]
        [SimplyComparable]
        public class TSSizeAttributes : ICloneable
        {
            // has to be boolean 
            // otherwise it will be cast to BooleanExt
            [DataMember]
            private bool m_bAutoresizeable;
            [DataMember]
            private long m_nInitialSize;
            [DataMember]
            private long m_nIncreaseSize = -1;
            [DataMember]
            private bool m_bIncreaseSizeInPercent;
            [DataMember]
            private long m_nMaxSize = -1;

            #region [[ Properties ]]
            [PropertyCompare]
            public bool Autoresizeable { get { return m_bAutoresizeable; } set { m_bAutoresizeable = value; } }

            [PropertyCompare]
            public long InitialSize { get { return m_nInitialSize; } set { m_nInitialSize = value; } }

            [PropertyCompare]
            public long IncreaseSize { get { return m_nIncreaseSize; } set { m_nIncreaseSize = value; } }

            [PropertyCompare]
            public bool IncreaseSizeInPercent { get { return m_bIncreaseSizeInPercent; } set { m_bIncreaseSizeInPercent = value; } }

            [PropertyCompare]
            public long MaxSize { get { return m_nMaxSize; } set { m_nMaxSize = value; } }
            #endregion

            #region [[ ICloneable Members ]]
            /// <summary>
            /// Copies every field into a fresh instance, so the tablespace that receives the clone
            /// shares no state with this one.
            /// </summary>
            public object Clone()
            {
                TSSizeAttributes oResult = new TSSizeAttributes();
                oResult.m_bAutoresizeable = m_bAutoresizeable;
                oResult.m_nInitialSize = m_nInitialSize;
                oResult.m_nIncreaseSize = m_nIncreaseSize;
                oResult.m_bIncreaseSizeInPercent = m_bIncreaseSizeInPercent;
                oResult.m_nMaxSize = m_nMaxSize;
                return oResult;
            }

            #endregion
        }

        #endregion
    }
}
