/*
 * Models an index for the UDB database type, holding its physical settings (free space, page
 * splitting, statistics collection, extension, XML options, tablespace and indexspace,
 * partitioning, null keys) as serializable fields. Schema comparison asks NeedAlterTo and
 * NeedRecreateTo whether turning this state into a target state needs an alter or a rebuild; each
 * first runs the base check and then this class's own rules, some gated by settings in
 * RootManager.PLSettings or by the server version. CopyTo moves all of these fields onto another
 * instance of the same class, and CheckProperties puts empty or unset values back to their
 * defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>
    /// Both NeedAlterTo and NeedRecreateTo cast the target to this class, so a target of another
    /// type fails on the cast.
    /// </summary>
    [DataContract]
    public class CNS2Index_UDB : CNS2Index
    {
        [DataMember]
        private int m_nFreeSpaceAllowed = 10;
        [DataMember]
        private int m_nFreeSpaceAllowedLevel2 = -1;
        [DataMember]
        private bool m_bSpecificationOnly;
        [DataMember]
        private int m_nOnlineReorgThreshold;
        [DataMember]
        private bool m_bAllowedReverseScans;
        [DataMember]
        private CollectInd m_indCollect;
        [DataMember]
        private PgSplitInd m_indPgSplit = PgSplitInd.SYMMETRIC;
        [DataMember]
        private CNS2FullName m_Extension = new CNS2FullName();
        [DataMember]
        private readonly TextStorage m_tsXMLPattern = new TextStorage();
        [DataMember]
        private string m_sExtensionArgs;
        [DataMember]
        private bool m_bXMLHashed;
        [DataMember]
        private CNS2Datatype m_XMLType;
        [DataMember]
        private string m_sTablespace;
        [DataMember]
        private bool m_bEnforcing;
        [DataMember]
        private bool m_bUserDefined;

        /// <summary>
        /// Unlike its neighbours, this field has no [DataMember] and CopyTo does not copy it, so
        /// serialization and copying leave it at zero.
        /// </summary>
        private int m_nCountIndexInTable;
        [DataMember]
        private bool m_bTypeModelIsRejectInvalidValues;
        [DataMember]
        private bool m_bIxPartitioned;
        [DataMember]
        private bool m_TablePartitioned;
        [DataMember]
        private IndexTypeInd_UDB m_IndexType = IndexTypeInd_UDB.Regular;
        [DataMember]
        private bool _nullKeys = true;
        /// <summary>
        /// Returns null when no tablespace name is set; otherwise builds a TABLESPACE node id from
        /// the name and passes it through GetMapped.
        /// </summary>
        public override NodeId TablespaceId
        {
            get
            {
                if (m_sTablespace == null)
                    return null;
                return GetMapped(NodeId.Create(m_sTablespace, SQLObject.TABLESPACE));
            }
        }

        public override bool NeedAlterTo(ICNSNode newState)
        {
            return base.NeedAlterTo(newState) || NeedAlterTo((CNS2Index_UDB)newState);
        }

        /// <summary>
        /// Checks run in order and the first difference returns true. Compression counts only while
        /// IGNORE_COMPRESSION is off. A type change between PRIMARY and UNIQUE, in either
        /// direction, is not a difference; any other type change is. Indexed columns are compared
        /// with SequenceEqual, so the same columns in another order also count.
        /// </summary>
        private bool NeedAlterTo(CNS2Index_UDB oTarget)
        {
            if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.IGNORE_COMPRESSION)
                && Compress != oTarget.Compress)
            {
                return true;
            }

            if (Type != oTarget.Type)
            {
                if ((Type != TypeInd.PRIMARY || oTarget.Type != TypeInd.UNIQUE)
                    && (Type != TypeInd.UNIQUE || oTarget.Type != TypeInd.PRIMARY))
                {
                    return true;
                }
            }
            if (!IndexedColumns.SequenceEqual(oTarget.IndexedColumns))
                return true;

            return false;
        }

        public override bool NeedRecreateTo(ICNSNode newState)
        {
            return base.NeedRecreateTo(newState) || NeedRecreateTo((CNS2Index_UDB)newState);
        }

        /// <summary>
        /// Checks run in order and return true on the first difference; false means the index can
        /// be kept. Some checks apply only on newer server versions or under particular settings,
        /// so equal models on an older server can still differ in fields that are never compared.
        /// </summary>
        private bool NeedRecreateTo(CNS2Index_UDB oTarget)
        {
            // PRIMARY to UNIQUE or UNIQUE to PRIMARY falls through; for example PRIMARY to REGULAR
            // would return true here.
            if (Type != oTarget.Type)
            {
                if ((Type != TypeInd.PRIMARY || oTarget.Type != TypeInd.UNIQUE)
                    && (Type != TypeInd.UNIQUE || oTarget.Type != TypeInd.PRIMARY))
                {
                    return true;
                }
            }

            if (!Table.Equals(oTarget.Table) || Clustering != oTarget.Clustering)
                return true;

            if (!IndexedColumns.SequenceEqual(oTarget.IndexedColumns))
                return true;

            if (!IncludedColumns.SequenceEqual(oTarget.IncludedColumns))
                return true;

            // Statistics collection is compared only while IGNORE_STATS is off.
            if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.IGNORE_STATS) && CollectStats != oTarget.CollectStats)
                return true;

            // FreeSpaceAllowed is compared through its getter, so a stored -1 and a stored 10
            // count as equal.
            if (SpecificationOnly != oTarget.SpecificationOnly ||
                TypeModelIsRejectInvalidValues != oTarget.TypeModelIsRejectInvalidValues ||
                FreeSpaceAllowed != oTarget.FreeSpaceAllowed ||
                OnlineReorgThreshold != oTarget.OnlineReorgThreshold ||
                AllowReverseScans != oTarget.AllowReverseScans ||
                !CommonPLHelper.ICNSComparableEquals(Extension, oTarget.Extension) ||
                ExtensionArgs != oTarget.ExtensionArgs)
                return true;

            // Second-level free space and page splitting are compared only when the target
            // connection's server version is 9.0 or later.
            if (oTarget.Connection.ServerVersion.CompareTo(CNSVersion.V9_0) >= 0)
            {
                if (FreeSpaceAllowedLevel2 != oTarget.FreeSpaceAllowedLevel2 ||
                    PageSplitting != oTarget.PageSplitting)
                {
                    return true;
                }
            }

            // Placement is not compared for a specification-only target.
            if (!oTarget.SpecificationOnly)
            {
                // Indexspace name introduced in DB2 V9.7. For the lower version, it leaves intact.
                if (oTarget.Connection.ServerVersion.CompareTo(CNSVersion.V9_7) >= 0)
                {
                    // From 9.7 on, a target without an indexspace name is never treated as moved.
                    if (oTarget.Indexspace != null && AreTablespacesDifferent(oTarget))
                        return true;
                }
                else
                {
                    if (AreTablespacesDifferent(oTarget)) return true;
                }
            }

            // Changing index partitioning always returns true.
            if (IxPartitioned != oTarget.IxPartitioned)
                return true;
            // NULL KEYS introduced in DB2 V10.5. For the lower version, it leaves intact.
            if (NullKeys != oTarget.NullKeys && RootManager.ServerForExecute.Connection.ServerVersion.CompareTo("10.5") >= 0)
                return true;

            return false;
        }

        /// <summary>
        /// Returns true only when TARGET_PARTITIONING is on, TRANSFORM_ALL_INDEXES_TABLESPACES is
        /// off, the target table is partitioned, and the mapper finds the two indexspace ids
        /// neither mapped nor equal; a null target returns false.
        /// </summary>
        private bool AreTablespacesDifferent(CNS2Index_UDB oTarget)
        {
            if (oTarget != null)
            {
                var rootManager = RootManager;

                if (rootManager.PLSettings.GetBoolean(PlOptionIdx.TARGET_PARTITIONING) && !rootManager.PLSettings.GetBoolean(PlOptionIdx.TRANSFORM_ALL_INDEXES_TABLESPACES) && oTarget.TablePartitioned && !rootManager.Mapper.AreMappedOrEqual(GetIndexspaceID(), oTarget.GetIndexspaceID(), null))
                {
                    return true;
                }
            }

            return false;
        }

        public bool SpecificationOnly { get { return m_bSpecificationOnly; } set { m_bSpecificationOnly = value; } }
        /// <summary>
        /// A stored -1 reads as 10, which is also the field's default.
        /// </summary>
        [PropertyCompare]
        public int FreeSpaceAllowed { get { return m_nFreeSpaceAllowed == -1 ? 10 : m_nFreeSpaceAllowed; } set { m_nFreeSpaceAllowed = value; } }
        /// <summary>
        /// -1 is the unset value; CheckProperties turns zero and negatives into -1.
        /// </summary>
        [PropertyCompare]
        public int FreeSpaceAllowedLevel2 { get { return m_nFreeSpaceAllowedLevel2; } set { m_nFreeSpaceAllowedLevel2 = value; } }
        [PropertyCompare]
        public int OnlineReorgThreshold { get { return m_nOnlineReorgThreshold; } set { m_nOnlineReorgThreshold = value; } }
        public bool AllowReverseScans { get { return m_bAllowedReverseScans; } set { m_bAllowedReverseScans = value; } }

        /// <summary>
        /// Basic, Detailed and DetailedUsingSamples take 1 to 3, so the explicit NONE = 4 matches
        /// the value it would get by position.
        /// </summary>
        public enum CollectInd
        {
            Undefined = 0, /* Not to be used */
            Basic,
            Detailed,
            DetailedUsingSamples,
            NONE = 4,
        }

        /// <summary>
        /// Undefined is turned into SYMMETRIC by CheckProperties; SYMMETRIC is also the field's
        /// default.
        /// </summary>
        public enum PgSplitInd
        {
            Undefined = 0,
            SYMMETRIC,
            HIGH,
            LOW,
            NONE = 4,
        }
        [PropertyCompare]
        public CollectInd CollectStats { get { return m_indCollect; } set { m_indCollect = value; } }
        [PropertyCompare]
        public PgSplitInd PageSplitting { get { return m_indPgSplit; } set { m_indPgSplit = value; } }

        /// <summary>
        /// Setting null keeps the existing object and calls SetNull on it, so the field stays
        /// non-null as long as it held an object before; a non-null value replaces the object.
        /// </summary>
        public CNS2FullName Extension { get { return m_Extension; } set { if (value == null) { if (m_Extension != null) { m_Extension.SetNull(); } } else { m_Extension = value; } } }

        public string ExtensionArgs { get { return m_sExtensionArgs; } set { m_sExtensionArgs = value; } }

        /// <summary>
        /// The pattern lives in a readonly TextStorage, so reads and writes go through its Text and
        /// the object itself is never swapped.
        /// </summary>
        public string XMLPattern { get { return m_tsXMLPattern.Text; } set { m_tsXMLPattern.Text = value; } }

        public bool XMLHashed { get { return m_bXMLHashed; } set { m_bXMLHashed = value; } }

        public CNS2Datatype XMLType { get { return m_XMLType; } set { m_XMLType = value; } }

        [PropertyCompare]
        public virtual string Tablespace
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_sTablespace; }
            set { m_sTablespace = value; }
        }

        /// <summary>
        /// Both id helpers return null when the name is null and otherwise build a TABLESPACE node
        /// id from the name without mapping; AreTablespacesDifferent leaves any mapping to
        /// Mapper.AreMappedOrEqual.
        /// </summary>
        internal virtual NodeId GetTablespaceID()
        {
            return Tablespace == null ? null : NodeId.Create(Tablespace, SQLObject.TABLESPACE);
        }

        internal virtual NodeId GetIndexspaceID()
        {
            return Indexspace == null ? null : NodeId.Create(Indexspace, SQLObject.TABLESPACE);
        }
        /// <summary>C2Unique_Model - True means only unique indexes can be created.</summary>
        public override bool Enforcing { get { return m_bEnforcing; } set { m_bEnforcing = value; } }
        /// <summary>C2UserDefined_Model - False if the index has been created by the database rather then the user.</summary>
        public bool UserDefined { get { return m_bUserDefined; } set { m_bUserDefined = value; } }
        /// <summary>C1NuminTable_Model - The number of indexes on the table containing the index being modelled.</summary>
        internal int CountIndexInTable { get { return m_nCountIndexInTable; } set { m_nCountIndexInTable = value; } }
        [DataMember]
        public string Indexspace { get; set; }
        public bool IxPartitioned { get { return m_bIxPartitioned; } set { m_bIxPartitioned = value; } }
        public bool TablePartitioned { get { return m_TablePartitioned; } set { m_TablePartitioned = value; } }
        public override DBInd DBType { get { return DBInd.DB2UDB; } }

        public bool TypeModelIsRejectInvalidValues { get { return m_bTypeModelIsRejectInvalidValues; } set { m_bTypeModelIsRejectInvalidValues = value; } }

        public enum IndexTypeInd_UDB
        {
            Block = 0,
            Clustered,
            DimensionBlock,
            Regular,
            XMLPath,
            XMLRegion,
            XMLColumnLogical,
            XMLColumnPhysical
        }

        /// <summary>
        /// Setting the type also sets the inherited clustering flag, true only for Clustered, which
        /// NeedRecreateTo compares through Clustering.
        /// </summary>
        public IndexTypeInd_UDB IndexType
        {
            get { return m_IndexType; }
            set
            {
                m_bClustering = (value == IndexTypeInd_UDB.Clustered);
                m_IndexType = value;
            }
        }
        [PropertyCompare]
        public bool NullKeys { get { return _nullKeys; } set { _nullKeys = value; } }

        /// <summary>
        /// base.CopyTo runs before the type check, and a target of another type then raises
        /// ArgumentException.
        /// </summary>
        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);
            var target = iNodeTarget as CNS2Index_UDB;
            if (target == null)
            {
                throw new ArgumentException(@"Wrong type.", nameof(iNodeTarget));
            }
            target.m_bSpecificationOnly = m_bSpecificationOnly;
            target.m_nFreeSpaceAllowed = m_nFreeSpaceAllowed;
            target.m_nFreeSpaceAllowedLevel2 = m_nFreeSpaceAllowedLevel2;
            target.m_nOnlineReorgThreshold = m_nOnlineReorgThreshold;
            target.m_bAllowedReverseScans = m_bAllowedReverseScans;
            target.m_indCollect = m_indCollect;
            target.m_indPgSplit = m_indPgSplit;
            // Extension is cloned and XMLType is cloned when non-null, so the target gets its own
            // objects rather than shared ones.
            target.m_Extension = m_Extension.Clone();
            target.m_sExtensionArgs = m_sExtensionArgs;
            target.m_bTypeModelIsRejectInvalidValues = m_bTypeModelIsRejectInvalidValues;
            target.m_IndexType = m_IndexType;
            // XMLPattern is copied as text through the property because the TextStorage field is
            // readonly.
            target.XMLPattern = XMLPattern;
            target.m_bXMLHashed = m_bXMLHashed;
            target.m_XMLType = m_XMLType == null ? null : m_XMLType.Clone();

            target.m_sTablespace = m_sTablespace;
            target.m_bEnforcing = m_bEnforcing;
            target.m_bUserDefined = m_bUserDefined;
            target.Compress = Compress;
            target.TablePartitioned = TablePartitioned;
            target.IxPartitioned = IxPartitioned;
            target.Indexspace = Indexspace;
            target._nullKeys = _nullKeys;
        }

        /// <summary>
        /// Puts defaults back after the base checks and adds no messages of its own.
        /// </summary>
        public override void CheckProperties(List<string> lMessages)
        {
            base.CheckProperties(lMessages);
            _ = AssertConfig.SwitchOn;
            // An empty tablespace name becomes null, so TablespaceId and GetTablespaceID treat it
            // as no tablespace.
            if (Tablespace == string.Empty)
            {
                Tablespace = null;
            }
            if (FreeSpaceAllowed == -1)
            {
                FreeSpaceAllowed = 10;
            }
            // Zero and negative values both become -1; for example 0 is stored as -1.
            if (FreeSpaceAllowedLevel2 <= 0)
            {
                FreeSpaceAllowedLevel2 = -1;
            }
            if (PageSplitting == PgSplitInd.Undefined)
            {
                PageSplitting = PgSplitInd.SYMMETRIC;
            }
            // The extension name is checked against the schema only when the index has a parent
            // schema.
            if (ParentSchema != null && m_Extension != null)
            {
                m_Extension.CheckSchema(this);
            }
        }
    }
}
