/*
 * Models a DB2 z/OS index on top of CNS2Index and decides how a change between two states of it
 * must be applied. It stores z/OS settings such as padding, buffer pool, piece size, index type
 * and XML pattern and type, plus a ZeroPartition that defines all partitions and a list of
 * explicit partitions. NeedRecreateTo, NeedAlterTo and NeedReorgTo each ask the base class first
 * and then run the z/OS-specific comparison. CopyTo gives the target its own clones of the
 * partition objects. TablespaceId rebuilds the cached indexspace id under the current database
 * before mapping it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorleRia.Schema.Common;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.General.SysInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
	/// <summary>
	/// Represents index for DB2 z/OS.
	/// </summary>
	public class CNS2Index_ZOS : CNS2Index
	{
		#region Types

		/// <summary>
		/// Enforcing is derived from this value: PrimaryIndex, UniqueConstraintIndex and
		/// ParentKeyIndex count as enforcing, and every other member does not.
		/// </summary>
		public enum UniqueRuleInd
		{
			DuplicatesAllowed,
			Unique,
			PrimaryIndex,
			UniqueConstraintIndex,
			UniqueWhereNotNull,
			ParentKeyIndex,
			GeneratedColumnIndex,
			XMLColumnIndex,
		}

		/// <summary>
		/// Type of an index.
		/// </summary>
		public enum IndexTypeInd
		{
			Default,
			Partitioned,
			DataPartitionedSecondary,
			/// <summary>
			/// The explicit 3 continues the implicit sequence (Default 0, Partitioned 1,
			/// DataPartitionedSecondary 2), so all five members have distinct values 0 to 4.
			/// </summary>
			DataPartitioned = 3,
			CLUSTER = 4,
		}

		/// <summary>
		/// Type of padding.
		/// </summary>
		public enum PaddedInd
		{
			Blank,
			PADDED,
			NOT_PADDED,
			/// <summary>
			/// Blank, PADDED and NOT_PADDED are 0 to 2, so the explicit 3 keeps DEFAULT distinct.
			/// </summary>
			DEFAULT = 3,
		}

		#endregion

		#region Private and protected properties and functions

        /// <summary>
        /// Kept as NodeIds rather than strings; the IndexspaceDB and Indexspace setters wrap the
        /// incoming names, and TablespaceId combines the two.
        /// </summary>
        private NodeId m_sIndexspaceDB;
        private NodeId m_sIndexspace;
        private PaddedInd m_indPadded;
        private string m_sBufferPool;
        private bool m_bCloseRule;
        private bool m_bDefer;
        private int m_nPieceSize;
        private bool m_bCanCopy;
        private bool m_bRegenerate;
        private UniqueRuleInd m_indUniqueRule;
        private IndexTypeInd m_indIndexType;
        private OrderInd m_eOrder;
        private CNS2Datatype m_XMLType;
        private bool m_bTableControlledPartitioning;
        private bool m_bOnAuxilaryTable;

        /// <summary>
        /// Not readonly because CopyTo replaces the target's instance with a clone.
        /// </summary>
        private IdxPartition m_oZeroPartition = new IdxPartition();
        private readonly List<IdxPartition> m_lPartitions = new List<IdxPartition>();
        /// <summary>
        /// An index counts as defined unless a loader clears this flag.
        /// </summary>
        private bool m_bDefined = true;
        private readonly TextStorage m_tsXMLPattern = new TextStorage();
        
        private bool m_rebuildneeded;

        public override NodeId TablespaceId
        {
            get 
            {
                // When a database is set and the cached indexspace sits under a different parent,
                // the field itself is replaced by an id with the same Current part under
                // m_sIndexspaceDB, so later reads see the new parent.
                if (m_sIndexspaceDB != null && m_sIndexspace != null && m_sIndexspaceDB != m_sIndexspace.Parent)
                    m_sIndexspace = NodeId.Create(m_sIndexspaceDB, m_sIndexspace.Current);

                return GetMapped(m_sIndexspace, null);
            }
        }

        /// <summary>
        /// A target that is not a CNS2Index_ZOS makes the cast throw InvalidCastException once the
        /// base check has returned false.
        /// </summary>
        public override bool NeedAlterTo(ICNSNode newState)
        {
            if (base.NeedAlterTo(newState))
                return true;
            return NeedAlterTo((CNS2Index_ZOS) newState);
        }

        private bool NeedAlterTo(CNS2Index_ZOS oTarget)
        {
            // The ZeroPartition is compared only when at least one side has no explicit
            // partitions; when both sides have them, the positional loop at the end covers them
            // instead.
            if (this.Partitions.Count == 0 || oTarget.Partitions.Count == 0)
            {
                if (!this.ZeroPartition.IsEquals(oTarget.ZeroPartition))
                    return true;
            }

            // A difference in any plain setting can be applied by ALTER; the XML type goes through
            // the mapper so mapped names compare equal.
            if (
                IndexType != oTarget.IndexType || 
                Padded != oTarget.Padded || 
                Defined != oTarget.Defined || 
                BufferPool != oTarget.BufferPool || 
                CloseRule != oTarget.CloseRule || 
                Defer != oTarget.Defer || 
                PieceSize != oTarget.PieceSize || 
                CanCopy != oTarget.CanCopy || 
                Regenerate != oTarget.Regenerate || 
                Order != oTarget.Order ||
                !CNS2DatatypeExt.Compare(this.XMLTypeZOS, oTarget.XMLTypeZOS, this.RootManager.Mapper) ||
                this.XMLPatternZOS != (oTarget).XMLPatternZOS)
            {
                return true;
            }

            // Compress is compared only when both connections report major version 9 or higher and
            // the INH_COMPRESS option is off.
            if (Connection.ServerVersion.Major >= 9 && oTarget.Connection.ServerVersion.Major >= 9 &&
                !RootManager.PLSettings.GetBoolean(PlOptionIdx.INH_COMPRESS) && this.Compress != oTarget.Compress)
                return true;

            // On version 10 and later, included columns must match in count and position: [A,B]
            // against [B,A] has the same count but differs at index 0, so an alter is needed.
            if (Connection.ServerVersion.Major >= 10 && oTarget.Connection.ServerVersion.Major >= 10)
            {
                if ((this.IncludedColumns.Count != oTarget.IncludedColumns.Count) ||
                    this.IncludedColumns.Where((t, i) => !Equals(t, oTarget.IncludedColumns[i])).Any())
                {
                    return true;
                }
            }

            // The count test runs first, so the short-circuit ensures oTarget.Partitions[i] exists
            // in the positional comparison.
            if (this.Partitions.Count != oTarget.Partitions.Count || this.Partitions
                .Where((t, i) => !t.IsEquals(oTarget.Partitions[i]))
                .Any())
            {
                return true;
            }

            return false;
        }

        public override bool NeedRecreateTo(ICNSNode newState)
        {  
            // Rejects a target of any other type before the base class sees it.
            if (!(newState is CNS2Index_ZOS))
                throw new ArgumentException();

            if (base.NeedRecreateTo(newState))
                return true;
                    
            return NeedRecreateTo((CNS2Index_ZOS) newState);
        }


        private bool NeedRecreateTo(CNS2Index_ZOS oIndexTarget)
        {   
            if (IndexType != oIndexTarget.IndexType)
                return true;

            if (this.XMLPatternZOS != (oIndexTarget).XMLPatternZOS ||
                !CNS2DatatypeExt.Compare(this.XMLTypeZOS, oIndexTarget.XMLTypeZOS, this.RootManager.Mapper))
            {
                return true;
            }

            // A type change forces a recreate unless it only swaps PRIMARY and UNIQUE: PRIMARY to
            // UNIQUE falls through, while PRIMARY to any other type returns true.
            if (Type != oIndexTarget.Type)
                if (Type != TypeInd.PRIMARY || oIndexTarget.Type != TypeInd.UNIQUE)
                    if (Type != TypeInd.UNIQUE || oIndexTarget.Type != TypeInd.PRIMARY)
                        return true;

            if (!Table.Equals(oIndexTarget.Table))
                return true;

            // The current key columns must be a prefix of the target's. For this [A,B] against
            // target [A,B,C], Take(2) gives [A,B] and passes; against [A,C] it fails. A shorter
            // target yields a shorter sequence and also fails.
            if (!IndexedColumns.SequenceEqual(oIndexTarget.IndexedColumns.Take(IndexedColumns.Count)))
            {
                return true;
            }

            // Key columns may be appended in place only when the target index type is Default and
            // none of its columns is a key expression.
            if (IndexedColumns.Count < oIndexTarget.IndexedColumns.Count)
            {
                // can't be alter, because index with RID is partitoned index
                if (oIndexTarget.IndexType != IndexTypeInd.Default || oIndexTarget.IndexedColumns.Any(c => c.IsKeyExpression))
                    return true;
            }

            // Included columns may only be added; any drop means recreate.
            if (this.IncludedColumns.Count > oIndexTarget.IncludedColumns.Count)
            {
                return true;
            }

            // Each current included column must exist by name somewhere in the target; this check
            // ignores order, which the alter check handles on version 10 and later.
            foreach (IndexedColumn incThis in this.IncludedColumns)
            {
                bool bFound = false;
                foreach (IndexedColumn incTarget in oIndexTarget.IncludedColumns)
                {
                    if (incThis.Name == incTarget.Name)
                        bFound = true;
                }

                if (!bFound)
                {
                    return true;
                }
            }

            if (Defined != oIndexTarget.Defined)
                return true;

            if (Defer != oIndexTarget.Defer)
                return true;

            // Only this side's server version is checked here before NullKeys is compared.
            if (Connection.ServerVersion.Major >= 11 && this.NullKeys != oIndexTarget.NullKeys)
                return true;

            // Partition counts must match exactly; after that, each pair only triggers a recreate
            // when RecreateNeedToAlter finds that one side has physical attributes and the other
            // does not.
            if (this.Partitions.Count != oIndexTarget.Partitions.Count)
            {
                return true;
            }

            for (int i = 0; i < this.Partitions.Count; i++)
            {
                if (this.Partitions[i].RecreateNeedToAlter(oIndexTarget.Partitions[i]))
                    return true;
            }
            

            return false;
        }

        /// <summary>
        /// The base check runs before the cast, so a target of the wrong type only fails the cast
        /// when the base check returns false.
        /// </summary>
        public override bool NeedReorgTo(CNS2Index target)
        {
            if (base.NeedReorgTo(target))
                return true;

            var t = (CNS2Index_ZOS) target;

            if (this.Padded != t.Padded)
                return true;

            // Any key column name in the target that is missing here forces a reorg: for this
            // {A,B} and target {A,B,C}, Except leaves C.
            if (t.IndexedColumns.Select(c => c.Name).Except(this.IndexedColumns.Select(c => c.Name)).Any())
                return true;

            // Clustering and physical-attribute differences count only while the INH_REORG option
            // is on.
            if (RootManager.PLSettings.GetBoolean(PlOptionIdx.INH_REORG))
            {
                if (Clustering != t.Clustering)
                    return true;

                if (this.ZeroPartition != null && t.ZeroPartition != null
                    && (DB2ZOSPhysAttrsNeedReorg.NeedReorgTo(this.ZeroPartition.PhysAttrs, t.ZeroPartition.PhysAttrs) ))
                {
                    return true;
                }

                // Per-partition attributes are compared only when both sides have the same number
                // of partitions; otherwise this step adds nothing.
                if (this.Partitions.Count == t.Partitions.Count)
                {
                    for (int i = 0; i < this.Partitions.Count; i++)
                    {
                        if (DB2ZOSPhysAttrsNeedReorg.NeedReorgTo(this.Partitions[i].PhysAttrs, t.Partitions[i].PhysAttrs))
                            return true;
                    }
                }
            }

            return false;
        }

        #endregion

        #region Public and internal properties and functions

        /// <summary>
        /// Return or set XML pattern for XML index column
        /// </summary>
        [PropertyCompare]
        public string XMLPatternZOS
        {
            // Null text reads as "", so null and empty patterns compare equal in the alter and
            // recreate checks.
            get { return this.m_tsXMLPattern.Text ?? ""; }
            set { this.m_tsXMLPattern.Text = value; }
        }

        /// <summary>
        /// Return or set XML type for XML index column
        /// </summary>
        [PropertyCompare]
        public CNS2Datatype XMLTypeZOS
        {
            get { return this.m_XMLType; }
            set { this.m_XMLType = value; }
        }

        /// <summary>
        /// Order for index column
        /// </summary>
        public OrderInd Order
        {
            get { return m_eOrder; }
            set { m_eOrder = value; }
        }

        /// <summary>
        /// Indicates whether the index is automatically generated by the system
        /// </summary>
        public bool Regenerate
        {
            get { return m_bRegenerate; }
            set { m_bRegenerate = value; }
        }

        /// <summary>
        /// Returns or sets name of INDEXESPACE
        /// </summary>
        [PropertyCompare]
        public string IndexspaceDB
        {
            // The getter returns the mapped database name; the setter wraps a name as a Database
            // NodeId, and null clears it.
            get { return m_sIndexspaceDB != null ? GetMapped(m_sIndexspaceDB, null).Name : null; }
            set { m_sIndexspaceDB = value != null ? NodeId.Create(value, SQLObject.Database, null) : null; }
        }

        /// <summary>
        /// Returns or sets name of INDEXESPACE
        /// </summary>
        [PropertyCompare]
        public string Indexspace
        {
            get
            {
                // Reads through TablespaceId so the returned name reflects any re-parenting under
                // the current database.
                NodeId oObjId = TablespaceId;
                return oObjId != null ? oObjId.Name : null;
            }
            set { m_sIndexspace = value != null ? NodeId.Create(value, SQLObject.Tablespace, null) : null; }
        }

        /// <summary>
        /// Returns IdxPartition for definition for index for all partitions.
        /// </summary>
        [PropertyCompareCompound]
        public IdxPartition ZeroPartition { get { return m_oZeroPartition; } }

        /// <summary>
        /// The list instance is fixed, and callers change its contents; the alter, recreate and
        /// reorg checks pair entries by position.
        /// </summary>
        public List<IdxPartition> Partitions { get { return m_lPartitions; } }

        /// <summary>
        /// Type of padding for descriptor.
        /// </summary>
        [PropertyCompare]
        public PaddedInd Padded
        {
            get { return m_indPadded; }
            set { m_indPadded = value; }
        }

        /// <summary>
        /// Indicates whether the index is defined in the system catalog.
        /// </summary>
        [PropertyCompare]
        public bool Defined
        {
            get { return m_bDefined; }
            set { m_bDefined = value; }
        }

        /// <summary>
        /// Name of default buffer pool for the data set that contains an index space
        /// </summary>
        [PropertyCompare]
        public string BufferPool
        {
            // The raw name is stored, and each read maps it as a Bufferpool name.
            get { return GetMapped(m_sBufferPool, SQLObject.Bufferpool, null); }
            set { m_sBufferPool = value; }
        }

        /// <summary>
        /// Indicates whether the index supports close rule.
        /// </summary>
        [PropertyCompare]
        public bool CloseRule
        {
            get { return m_bCloseRule; }
            set { m_bCloseRule = value; }
        }

        /// <summary>
        /// Indicates whether the index collection supports deferred (or delayed) index processing
        /// </summary>
        [PropertyCompare]
        public bool Defer
        {
            get { return m_bDefer; }
            set { m_bDefer = value; }
        }

        /// <summary>
        /// Megabytes for last piece.
        /// </summary>
        [PropertyCompare]
        public int PieceSize
        {
            get { return m_nPieceSize; }
            set { m_nPieceSize = value; }
        }
      
        [PropertyCompare]
        public bool CanCopy
        {
            get { return m_bCanCopy; }
            set { m_bCanCopy = value; }
        }

        [PropertyCompare]
        public UniqueRuleInd UniqueRule
        {
            get { return m_indUniqueRule; }
            set { m_indUniqueRule = value; }
        }

        [PropertyCompare]
        public override bool Enforcing
        {
            // Derived from UniqueRule; the setter always throws, so the value can change only
            // through UniqueRule.
            get { return m_indUniqueRule == UniqueRuleInd.PrimaryIndex ||
                    m_indUniqueRule == UniqueRuleInd.UniqueConstraintIndex ||
                    m_indUniqueRule == UniqueRuleInd.ParentKeyIndex; }
            set { throw new NotSupportedException("Property CNS2Index_ZOS.Enforcing cannot be set. Use UniqueRule."); }
        }

        [PropertyCompare]
        public IndexTypeInd RealIndexType { get; internal set; }

        [PropertyCompare]
        public IndexTypeInd IndexType
        {
            get { return m_indIndexType; }
            set { m_indIndexType = value; }
        }

        [PropertyCompare]
        public bool OnAuxilaryTable
        {
            get { return m_bOnAuxilaryTable; }
            set { m_bOnAuxilaryTable = value; }
        }

        [PropertyCompare] 
        public bool XmlTableIndex { get; set; }

        [PropertyCompare] 
        public bool IsImplicitHashIndex { get; set; }

        [PropertyCompare]
        public bool RebuildNeeded
        {
            get { return m_rebuildneeded; }
            set { m_rebuildneeded = value; }
        }

        /// <summary>
        /// Null keys are allowed by default; NeedRecreateTo compares this on version 11 and later.
        /// </summary>
        private bool _nullKeys = true;
        [PropertyCompare]
        public bool NullKeys
        {
            get { return _nullKeys; }
            set { _nullKeys = value; }
        }

        public override DBInd DBType
        {
            get { return DBInd.ZOS; }
        }

        /// <summary>
        /// base.CopyTo runs before the type check, so a wrong target is already partly written when
        /// the ArgumentException is thrown.
        /// </summary>
        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);

            CNS2Index_ZOS oTarget = iNodeTarget as CNS2Index_ZOS;
            if (oTarget == null)
                throw new ArgumentException("Wrong type.", "iNodeTarget");

            // Cloning the zero partition and each list entry means later edits to the target's
            // partitions do not reach this object.
            oTarget.m_oZeroPartition = (IdxPartition) m_oZeroPartition.Clone();
            oTarget.m_lPartitions.Clear();
            foreach (IdxPartition oPartition in m_lPartitions)
                oTarget.m_lPartitions.Add((IdxPartition) oPartition.Clone());

            oTarget.m_indPadded = m_indPadded;
            oTarget.m_bDefined = m_bDefined;
            oTarget.m_sBufferPool = m_sBufferPool;
            oTarget.m_bCloseRule = m_bCloseRule;
            oTarget.m_bDefer = m_bDefer;
            oTarget.m_nPieceSize = m_nPieceSize;
            oTarget.m_bCanCopy = m_bCanCopy;
            oTarget.m_indUniqueRule = m_indUniqueRule;
            oTarget.m_indIndexType = m_indIndexType;
            oTarget.m_bOnAuxilaryTable = m_bOnAuxilaryTable;
            // Compress is set through the property, unlike the fields around it.
            oTarget.Compress = Compress;
            oTarget.m_bRegenerate = m_bRegenerate;
            oTarget.m_eOrder = m_eOrder;
            oTarget.XMLPatternZOS = m_tsXMLPattern.Text;
            oTarget.XMLTypeZOS = m_XMLType;
            oTarget.m_sIndexspaceDB = m_sIndexspaceDB;
            oTarget.m_sIndexspace = m_sIndexspace;
            oTarget.m_bTableControlledPartitioning = m_bTableControlledPartitioning;
            oTarget.RealIndexType = RealIndexType;
            oTarget.XmlTableIndex = XmlTableIndex;
            oTarget.IsImplicitHashIndex = IsImplicitHashIndex;
            oTarget.NullKeys = NullKeys;
        }

        /// <summary>
        /// Adds no checks of its own; all messages come from the base class.
        /// </summary>
        public override void CheckProperties(List<string> lMessages)
        {
            base.CheckProperties(lMessages);
        }
        
        #endregion

        #region Public functions
        
        /// <summary>
        /// ExpandableObjectConverter lets property grids expand an instance into its members, and
        /// ICNSComparable supplies the IsEquals used by the index comparisons.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        [SimplyComparable]
        public class IdxPartition : ICloneable, ICNSComparable
        {
            /// <summary>
            /// Partition number or 1 for not partitioned table
            /// </summary>
            private Int16 m_nPartitionNum;

            private DB2ZOSPhysAttrs m_oPhysAttrs;

            /// <summary>
            /// Max value of partitioning column
            /// </summary>
            private string m_sLimitKey;

            public Int16 PartitionNum
            {
                get { return m_nPartitionNum; }
                set { m_nPartitionNum = value; }
            }

            #region TEMP STORAGE PROPERTIES

            [PropertyCompareCompound]
            public DB2ZOSPhysAttrs PhysAttrs
            {
                get { return m_oPhysAttrs; }
                set { m_oPhysAttrs = value; }
            }

            #endregion

            public string LimitKey
            {
                get { return m_sLimitKey; }
                set { m_sLimitKey = value; }
            }

            /// <summary>
            /// Returns an empty string when there are no physical attributes; otherwise it prints
            /// them with fixed options.
            /// </summary>
            public string PrintCommon(int nIndentation, QuotingTypeInd indQuoting, ICNSMapper mapper)
            {
                if (PhysAttrs == null)
                    return string.Empty;

                return PhysAttrs.Print(nIndentation, indQuoting, false, false, mapper, true, null, true, null, null);
            }

            /// <summary>
            /// A null target throws, while missing attributes on either side produce an empty
            /// string.
            /// </summary>
            public string PrintAlter(IdxPartition oTarget, int nIndentation, QuotingTypeInd indQuoting,
                                     ICNSMapper iMapper, bool bMapDirection)
            {
                if (oTarget == null)
                    throw new ArgumentNullException("oTarget");

                if (PhysAttrs == null || oTarget.PhysAttrs == null)
                    return string.Empty;

                return PhysAttrs.PrintAlter(oTarget.PhysAttrs, nIndentation, indQuoting, iMapper, bMapDirection, null);
            }

            #region ICloneable Members

            public object Clone()
            {
                IdxPartition oClone = new IdxPartition();

                oClone.m_nPartitionNum = m_nPartitionNum;
                // PhysAttrs is cloned through its own Clone, so the copy does not share the
                // attribute object.
                oClone.m_oPhysAttrs = m_oPhysAttrs == null ? null : m_oPhysAttrs.Clone();
                oClone.m_sLimitKey = m_sLimitKey;

                return oClone;
            }

            #endregion
            
            /// <summary>
            /// Returns true only when exactly one side has physical attributes (XOR). Null against
            /// non-null gives true; two non-null sets give false, whatever their values.
            /// </summary>
            public bool RecreateNeedToAlter(object oTarget)
            {
                IdxPartition target = oTarget as IdxPartition;
                if (target == null)
                    throw new ArgumentException("Wrong type.", "oTarget");

                if (target.m_oPhysAttrs == null ^ m_oPhysAttrs == null)
                    return true;

                return false;
            }

            #region ICNSComparable Members

            /// <summary>
            /// Equal means the same partition number, the same presence of attributes, limit keys
            /// equal under CNSTextHelper.StringsEqual, and equal attributes when present. The
            /// plSettings argument is not used.
            /// </summary>
            public bool IsEquals(object oTarget, ICNSPLSettings plSettings = null)
            {
                IdxPartition target = oTarget as IdxPartition;
                if (target == null)
                    throw new ArgumentException("Wrong type.", "oTarget");

                // Here == binds tighter than ^, and ^ tighter than ||, so the XOR compares the two
                // null tests.
                if (target.m_nPartitionNum != m_nPartitionNum ||
                    target.m_oPhysAttrs == null ^ m_oPhysAttrs == null ||
                    !CNSTextHelper.StringsEqual(target.m_sLimitKey, m_sLimitKey) ||
                    ((target.m_oPhysAttrs != null) &&
                     (!target.m_oPhysAttrs.IsEquals(m_oPhysAttrs))))
                {
                    return false;
                }

                return true;
            }

            #endregion
        }

        #endregion
    }
}
