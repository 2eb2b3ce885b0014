namespace DorleRia.Schema.DB2.DBModel
{
    using DorleRia.Schema.Common.PlInterfaces;
    using DorleRia.Schema.Common.Pl;
    using System;
    using System.Runtime.Serialization;
    using System.Linq;

    [DataContract]
    public abstract class CNS2Tablespace : CNS2NodeWithParentLink
    {
        #region Data Members...
        /// <summary>
        /// These defaults apply to nodes built in code. Deserialised nodes take the values stored
        /// with their data members.
        /// </summary>
        [DataMember]
        int m_nPageSize = 4096;
        [DataMember]
        double m_nOverhead = 12.67;
        [DataMember]
        TypeInd m_indType; 
        [DataMember]
        SubTypeInd m_subType; 
        [DataMember]
        double m_nTransferrate;
        [DataMember]
        StorageManagementInd m_indManagedBy;
        [DataMember]
        bool m_bDroppedTblRecoveryOn;
        [DataMember]
        internal string m_sBufferpool;
        [DataMember]
        DB2EncodingInd m_indEncoding;
        [DataMember]
        int m_nCCSID;
        #endregion

        #region Busines logic...
        #region Binary Algorithms...
        #region NeedAlterTo
        /// <summary>
        /// Determines whether ALTER is needed to 
        /// make the replicated node 
        /// the same as the target node.
        /// </summary>
        /// <param name="newState"> Target node. Must be of type CNS2Tablespace or null
        /// </param>
        /// <returns> True if some specified properties differ - alter to make the same needed; false if the objects have same properties. </returns>
        public override bool NeedAlterTo(ICNSNode newState)
        {
            // call the base function for node not specific item
            if (base.NeedAlterTo(newState))
            {
                return true;
            }

            // if the name is the same then compare the other properties
            return NeedAlterTo((CNS2Tablespace)newState);
        }

        /// <summary>
        /// Determines whether ALTER is needed to 
        /// make the replicated node 
        /// the same as the target node.
        /// </summary>
        /// <param name="oNodeTarget"> Target node. Must be of type CNS2Tablespace or null</param>
        /// <returns> True if some specified properties differ - alter to make the same needed; false if the objects have same properties.</returns>
        private bool NeedAlterTo(CNS2Tablespace oNodeTarget)
        {
            // according to the logic of CNSScriptMachine.ProcessAlter, See I don't need IsObjectCreated checking
            if (BufferPool != oNodeTarget.BufferPool)
            {
                return true;
            }
            
            if (oNodeTarget.m_nOverhead != m_nOverhead
                || oNodeTarget.m_nTransferrate != m_nTransferrate
                || oNodeTarget.m_bDroppedTblRecoveryOn != m_bDroppedTblRecoveryOn
                || (oNodeTarget.m_nCCSID != m_nCCSID && !RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreCCSID)))
            {
               return true;
            }

            return false;
        }

        #endregion // NeedAlterTo

        #region NeedRecreateTo
        /// <summary>
        /// Determines whether recreation is needed to 
        /// make the replicated node 
        /// the same as the target node.
        /// </summary>
        /// <param name="newState"> Target node. Must be of type CNS2Tablespace or null</param>
        /// <returns> True if some specified properties differ - recreation to make the same needed; false if the objects have same properties.</returns>
        public override bool NeedRecreateTo(ICNSNode newState)
        {
            // first of all we go thru ancestor's algorithm
            if (base.NeedRecreateTo(newState))
            {
                return true;
            }

            // This is reached only when the base found no recreation. It uses the same tablespace
            // cast as NeedAlterTo.
            return NeedRecreateTo((CNS2Tablespace)newState);
        }

        /// <summary>
        /// Determines whether recreation is needed to 
        /// make the replicated node 
        /// the same as the target node.
        /// </summary>
        /// <param name="oNodeTarget"> Target node. Must be of type CNS2Tablespace or null</param>
        /// <returns> True if some specified properties differ - recreation to make the same needed; false if the objects have same properties.</returns>
        private bool NeedRecreateTo(CNS2Tablespace oNodeTarget)
        {
            //check common conditions for all descendants
            if (oNodeTarget.m_indEncoding != m_indEncoding && !RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreCCSID))
            {
                return true;
            }

            // newState.m_nPageSize != m_nPageSize is because of DB2 PageSize restriction. We do not need to compare mapped spaces
            // Actually, it's the only essential condition for tablespace recreation
            if (BufferPool != oNodeTarget.BufferPool && oNodeTarget.m_nPageSize != m_nPageSize)
            {
                return true;
            }

            return false;
        }


        #endregion // NeedRecreateTo

        /// <summary>
        /// By default no reorganisation is needed. Subclasses override this when a change needs a
        /// REORG.
        /// </summary>
        public virtual bool NeedReorgTo(CNS2Tablespace target)
        {
            return false;
        }

        #endregion // Binary Algorithms

        #region Properties
        [PropertyCompare]
        public virtual int CCSID { get { return m_nCCSID; } set { m_nCCSID = value; } }
        [PropertyCompare]
        public DB2EncodingInd Encoding { get { return m_indEncoding; } set { m_indEncoding = value; } }
        [PropertyCompare]
        public int PageSize { get { return m_nPageSize; } set { m_nPageSize = value; } }
        [PropertyCompare]
        public double Overhead { get { return m_nOverhead; } set { m_nOverhead = value; } }
        [PropertyCompare]
        public double Transferrate { get { return m_nTransferrate; } set { m_nTransferrate = value; } }
        [PropertyCompare]
        public StorageManagementInd ManagedBy { get { return m_indManagedBy; } set { m_indManagedBy = value; } }
        [PropertyCompare]
        public bool DroppedTblRecoveryOn { get { return m_bDroppedTblRecoveryOn; } set { m_bDroppedTblRecoveryOn = value; } }
        [PropertyCompare]
        public TypeInd Type { get { return m_indType; }  set { m_indType = value; } }
        [PropertyCompare]
        public SubTypeInd SubType { get { return m_subType; } set { m_subType = value; } }
        #endregion
        #endregion // Business logic

        #region Common Methods
        #region Constructors/Destructors

        protected CNS2Tablespace()
            : base()
        {
        }
        #endregion

        #region CanOmitCreate

        /// <summary>
        /// On non-mainframe databases CREATE is never omitted. On mainframe databases it is omitted
        /// only for implicit tablespaces, otherwise the base decides.
        /// </summary>
        public override bool CanOmitCreate(CNSScriptMachine pScriptMachine = null, ICNSPair pCNSPair = null)
        {
            if (DBType != DBInd.DB2_390)
            {
                return false;
            }

            // Only the z/OS subclass reports DB2_390, so this cast assumes every DB2_390
            // tablespace is a CNS2Tablespace_ZOS. Any other subclass with that type would throw
            // InvalidCastException here.
            var ts = (CNS2Tablespace_ZOS)this;
            if (ts.Implicit)
            {
                foreach (var t in ts.ReferencedBy.OfType<CNS2Table>())
                {
                    // pScriptMachine defaults to null, but it is dereferenced whenever an implicit
                    // tablespace has referencing tables. Callers must pass it on that path.
                    var p = pScriptMachine.PairByNode(t);
                    if (p != null && p.WillCreated)
                    {
                        // Creating any referencing table also brings the implicit tablespace into
                        // existence, so its own CREATE is skipped. One table that will be created
                        // is enough.
                        return true;
                    }
                }
            }

            return base.CanOmitCreate(pScriptMachine, pCNSPair);
        }

        #endregion // CanOmitCreate

        #endregion // Common Methods

        #region Interfaces...
        #region ICNSNode...
        public override SQLObject ItemType
        {
            get { return SQLObject.TableSpace; }
        }
        #endregion // ICNSNode
        #region ICNSNode2...

        public override DBInd DBType
        {
            // Subclasses report their concrete database type. The mainframe branch of
            // CanOmitCreate depends on that.
            get { return DBInd.Common; }
        }

        public virtual bool Implicit { get; set; }
        #endregion // ICNSNode2

        #endregion // Interfaces

        #region Abstract methods
        #region Properties

        [PropertyCompare]
        public abstract string BufferPool { get; set; }

        #endregion

        /// <summary>
        /// Subclasses supply a temporary name, used when the tablespace has to be rebuilt under
        /// another name.
        /// </summary>
        public abstract string GenerateTempName();
        #endregion // Abstract methods

        #region ICloneable implementation...
        #region Copy
        /// <summary>
        /// Copies this to iNodeTarget.
        /// </summary>
        /// <param name="iNodeTarget"> Target node. Must be of type CNS2Tablespace or null.</param>
        public override void CopyTo(ICNSNode iNodeTarget)
        {
            // The base members are copied first. A target that is not a tablespace receives only
            // those.
            base.CopyTo(iNodeTarget);

            if ((iNodeTarget as CNS2Tablespace) != null)
            {
                CNS2Tablespace newTS = (CNS2Tablespace)iNodeTarget;

                newTS.m_indType = this.m_indType;
                // This goes through the property setter, unlike the other assignments, which write
                // the fields directly.
                newTS.SubType = this.m_subType;
                newTS.m_sBufferpool = this.m_sBufferpool;
                newTS.m_nPageSize = this.m_nPageSize;
                newTS.m_nOverhead = this.m_nOverhead;
                newTS.m_nTransferrate = this.m_nTransferrate;
                newTS.m_indManagedBy = this.m_indManagedBy;
                newTS.m_nCCSID = this.m_nCCSID;
                newTS.m_indEncoding = this.m_indEncoding;
                newTS.m_bDroppedTblRecoveryOn = this.m_bDroppedTblRecoveryOn;
            }
        }

      
        #endregion
        #endregion

        #region ON..OFF..
        #region CompareProperties

        /// <summary>
		/// First, NeedAlterTo/NeedRecreateToTo are called to be sure about alter/recreation needed.
		/// </summary>
		protected override CNSNode.InnerCompareStatusInd CompareProperties(ICNSNode iNodeTarget, CNSNode.InnerCompareModifierInd indCompareModifier)
        {
            // Null and wrong-type targets fail fast here, before any flag is computed.
            if (iNodeTarget == null)
            {
                throw new System.ArgumentNullException("iNodeTarget");
            }

            CNS2Tablespace oNode = iNodeTarget as CNS2Tablespace;
            if (oNode == null)
            {
                throw new System.ArgumentException("Wrong type.", "iNodeTarget");
            }

            CNSNode.InnerCompareStatusInd status = CNSNode.InnerCompareStatusInd.Equal;
            // An encoding difference returns at once with only the recreation flag. The remaining
            // property checks and base.CompareProperties are skipped because the object will be
            // rebuilt anyway.
            if (oNode.m_indEncoding != m_indEncoding && !RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreCCSID))
            {
                return status | CNSNode.InnerCompareStatusInd.NonEqual_RecreationNeeds;
            }

            // The comparison goes through the mapper, so a pool mapped to a differently named pool
            // counts as equal and needs no alter.
            if (!RootManager.Mapper.AreMappedOrEqual(NodeId.Create(BufferPool, SQLObject.BufferPool, null), NodeId.Create(oNode.BufferPool, SQLObject.BufferPool, null), null))
            {
                status |= CNSNode.InnerCompareStatusInd.NonEqual_AlterNeeds;
                // The buffer pool change is always an alter. Recreation is added on top only when
                // the page sizes differ, so both flags can be set together.
                if (oNode.m_nPageSize != m_nPageSize)
                {
                    status |= CNSNode.InnerCompareStatusInd.NonEqual_RecreationNeeds;
                }
            }
            // The doubles are compared exactly, so any difference in overhead or transfer rate,
            // however small, triggers an alter. PageSize, ManagedBy, Type and SubType are not part
            // of this check.
            if (oNode.m_nOverhead != m_nOverhead
                    || oNode.m_nTransferrate != m_nTransferrate
                    || oNode.m_bDroppedTblRecoveryOn != m_bDroppedTblRecoveryOn
                    || (oNode.m_nCCSID != m_nCCSID && !RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreCCSID)))
            {
                status |= CNSNode.InnerCompareStatusInd.NonEqual_AlterNeeds;
            }

            // The base status is ORed in last, so flags from the ancestor can only add to the ones
            // set here, never clear them.
            status |= base.CompareProperties(iNodeTarget, indCompareModifier);

            return status;
        }

        #endregion

        #endregion // ON..OFF..

        #region Nested types
        public enum StorageManagementInd
        {
            AUTOMATIC_STORAGE = 0,
            SYSTEM = 1,
            DATABASE = 2,
        }

        [Serializable]
        public enum SubTypeInd
        {
            Undefined = 0,
            Segmented = 1,
            Partitioned = 2,
            IMPLICIT_SEG = 3,
            ALL_PART = 4,
        }

        [Serializable]
        public enum TypeInd
        {
            Undefined = 0,
            REGULAR = 1,
            LARGE = 2,
            LOB = 3,
            SYSTEM_TEMPORARY = 4,
            USER_TEMPORARY = 5,
            GROWTH = 6,
            RANGE = 7,
            IMPLICITFORXML = 8,
            UNIVERSAL = 9,
        }
        #endregion // Nested types
    }
}
