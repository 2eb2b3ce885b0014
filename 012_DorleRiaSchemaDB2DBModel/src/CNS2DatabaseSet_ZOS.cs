/*
 * Models a DB2 for z/OS database as a node that holds its storage settings, copies them to another
 * node of the same type, and decides how it differs from a target state. Differences in type, data
 * sharing member or encoding call for recreation, while differences in bufferpools, storage group
 * or CCSID call for an alter. A setting can switch off both the encoding and CCSID checks.
 * Tablespaces live in the inherited CollectionPack under the ZOS_Tablespace key, which OnCreated
 * registers, so OnCreated must run before Tablespaces or CopyTo is used.
 */
using System;
using System.Collections.Generic;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.General.SysInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    public class CNS2DatabaseSet_ZOS : CNS2NodeWithParentLink
    {
        #region Enums
        /// <summary>
        /// Kind of database, with explicit values 0 to 3; the Type property is not marked
        /// PropertyCompare, but CompareProperties and NeedRecreateTo compare it directly, and any
        /// difference forces recreation.
        /// </summary>
        public enum TypeInd
        {
            Standart = 0,
            WORKFILE = 1,
            TEMP = 2,
            NONE = 3,
        }
        #endregion
        #region Fields
        private string m_sBufferpool;
        private string m_sIndexBufferpool;
        /// <summary>
        /// A new node counts as Standart until Type is set.
        /// </summary>
        private TypeInd m_indType = TypeInd.Standart;
        private string m_sDataSharingMember;
        private string m_sStorageGroup;
        private DB2EncodingInd m_indEncoding;
        private int m_nCCSID;
        /// <summary>
        /// Backs Implicit in spite of the string-style prefix; CanOmitCreate reads it through the
        /// property.
        /// </summary>
        private bool m_sImplicit;

        #endregion

        #region Propertyes

        [PropertyCompare]
        public bool Implicit
        {
            get { return m_sImplicit; }
            set
            {
                m_sImplicit = value;
            }
        }
        [PropertyCompare]
        public int CCSID
        {
            get
            {
                return m_nCCSID;
            }
            set
            {
                m_nCCSID = value;
            }
        }

        /// <summary>
        /// The getter returns the stored value passed through GetMapped with SQLObject.Bufferpool,
        /// while the setter stores the raw value, so CopyTo and CompareProperties, which use the
        /// field, work on unmapped values.
        /// </summary>
        [PropertyCompare]
        public string Bufferpool
        {
            get
            {
                return GetMapped(m_sBufferpool, SQLObject.Bufferpool);
            }
            set
            {
                m_sBufferpool = value;
            }
        }

        [PropertyCompare]
        public string IndexBufferpool
        {
            get
            {
                return GetMapped(m_sIndexBufferpool, SQLObject.Bufferpool);
            }
            set
            {
                m_sIndexBufferpool = value;
            }
        }

        public TypeInd Type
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

        [PropertyCompare]
        public string DataSharingMember
        {
            get
            {
                return m_sDataSharingMember;
            }
            set
            {
                m_sDataSharingMember = value;
            }
        }

        [PropertyCompare]
        public string StorageGroup
        {
            get
            {
                return GetMapped(m_sStorageGroup, SQLObject.StorageGroup);
            }
            set
            {
                m_sStorageGroup = value;
            }
        }

        [PropertyCompare]
        public DB2EncodingInd Encoding
        {
            get
            {
                return m_indEncoding;
            }
            set
            {
                m_indEncoding = value;
            }
        }

        /// <summary>
        /// Looks up the collection that OnCreated adds; before that the key has not been added by
        /// this class.
        /// </summary>
        public NodeCollection Tablespaces
        {
            get
            {
                return CollectionPack[SQLObject.ZOS_Tablespace];
            }
        }
        #endregion

        #region ICNSNode Members

        /// <summary>
        /// Skips the CREATE only when a pair is given, the root manager is not in Alter mode, the
        /// server major version is 9 or higher and the database is implicit; for example, version
        /// 10 in a non-Alter mode with Implicit true returns true. A null pair always falls through
        /// to the base rule.
        /// </summary>
        public override bool CanOmitCreate(CNSScriptMachine pScriptMachine = null,
            ICNSPair pCNSPair = null)
        {
            {
                CNS2DatabaseSet_ZOS db = this as CNS2DatabaseSet_ZOS;
                if (db != null && pCNSPair != null)
                {
                    if (pCNSPair.RootManager.ManageMode != ManageModeInd.Alter
                        && Connection.ServerVersion.Major >= 9
                        && db.Implicit)
                    {
                        return true;
                    }
                }
            }

            return base.CanOmitCreate(pScriptMachine, pCNSPair);
        }


        public override SQLObject ItemType
        {
            get
            {
                return SQLObject.Database;
            }
        }
        public override DBInd DBType
        {
            get
            {
                return DBInd.DB2ZOS;
            }
        }

        #endregion

        #region public Methods
        /// <summary>
        /// Runs the base copy first, so a target of the wrong type has already been partly written
        /// by the base class when the ArgumentException is thrown.
        /// </summary>
        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);

            CNS2DatabaseSet_ZOS tTarget = iNodeTarget as CNS2DatabaseSet_ZOS;
            if (tTarget == null)
                throw new ArgumentException("Wrong type.", "iNodeTarget");

            // Copies the raw fields, not the mapped property values, so the target applies its own
            // mapping when read.
            tTarget.m_sBufferpool = m_sBufferpool;
            tTarget.m_sIndexBufferpool = m_sIndexBufferpool;
            tTarget.m_indType = m_indType;
            tTarget.m_sDataSharingMember = m_sDataSharingMember;
            tTarget.m_sStorageGroup = m_sStorageGroup;
            tTarget.m_indEncoding = m_indEncoding;
            tTarget.m_nCCSID = m_nCCSID;
            tTarget.m_sImplicit = m_sImplicit;
            // Needs the target's tablespace collection to exist, that is, the target's OnCreated
            // has run.
            CopyCollectionTo(Tablespaces, tTarget, tTarget.Tablespaces);
        }

        #endregion

        #region protected Methods

        /// <summary>
        /// Sorts differences into two tiers: recreation-level ones return at once, otherwise the
        /// base result is merged and alter-level differences are added.
        /// </summary>
        protected override InnerCompareStatusInd CompareProperties(ICNSNode iNodeTarget, InnerCompareModifierInd indCompareModifier)
        {
            if (iNodeTarget == null)
                throw new ArgumentNullException("iNodeTarget");

            CNS2DatabaseSet_ZOS tTarget = iNodeTarget as CNS2DatabaseSet_ZOS;
            if (tTarget == null)
                throw new ArgumentException("Wrong type.", "iNodeTarget");

            // When this setting is true, encoding and CCSID differences are ignored in both tiers.
            bool bIgnoreEncodingAndCCSID = RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreChangeEncodingAndCCSIDWhenMigratingFromTablespaceToIndex);

            InnerCompareStatusInd indStatus = InnerCompareStatusInd.Equal;
            // An early return here skips the base comparison, so the result carries only
            // NonEqual_RecreationNeeds and none of the base flags.
            if (tTarget.m_indType != m_indType
                || tTarget.m_sDataSharingMember != m_sDataSharingMember
                || (tTarget.m_indEncoding != m_indEncoding && !bIgnoreEncodingAndCCSID))
            {
                return indStatus | InnerCompareStatusInd.NonEqual_RecreationNeeds;
            }

            indStatus |= base.CompareProperties(iNodeTarget, indCompareModifier);

            // For example, with equal type, member and encoding but a different bufferpool, the
            // result is the base flags plus NonEqual_AlterNeeds.
            if (tTarget.m_sBufferpool != m_sBufferpool
                || tTarget.m_sIndexBufferpool != m_sIndexBufferpool
                || tTarget.m_sStorageGroup != m_sStorageGroup
                || (tTarget.m_nCCSID != m_nCCSID && !bIgnoreEncodingAndCCSID))
                indStatus |= InnerCompareStatusInd.NonEqual_AlterNeeds;

            return indStatus;
        }

        #endregion

        #region public Methods

        /// <summary>
        /// Base rules win first; the cast throws InvalidCastException when newState is not a
        /// CNS2DatabaseSet_ZOS.
        /// </summary>
        public override bool NeedAlterTo(ICNSNode newState)
        {
            if (base.NeedAlterTo(newState))
            {
                return true;
            }
            return NeedAlterTo((CNS2DatabaseSet_ZOS)newState);
        }

        private bool NeedAlterTo(CNS2DatabaseSet_ZOS oNodeTarget)
        {
            bool bIgnoreEncodingAndCCSID = RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreChangeEncodingAndCCSIDWhenMigratingFromTablespaceToIndex);

            // Bufferpools and storage group go through the mapped getters here, unlike
            // CompareProperties, which compares raw fields; CCSID is compared on the raw field in
            // both.
            if (oNodeTarget.Bufferpool != this.Bufferpool
                || oNodeTarget.IndexBufferpool != this.IndexBufferpool
                || oNodeTarget.StorageGroup != this.StorageGroup
                || (oNodeTarget.m_nCCSID != this.m_nCCSID && !bIgnoreEncodingAndCCSID))
            {
                return true;
            }
            return false;
        }

        public override bool NeedRecreateTo(ICNSNode newState)
        {
            if (base.NeedRecreateTo(newState))
            {
                return true;
            }
            // Same cast rule as NeedAlterTo: a different node type throws InvalidCastException.
            return NeedRecreateTo((CNS2DatabaseSet_ZOS)newState);
        }

        private bool NeedRecreateTo(CNS2DatabaseSet_ZOS oNodeTarget)
        {
            bool bIgnoreEncodingAndCCSID = RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreChangeEncodingAndCCSIDWhenMigratingFromTablespaceToIndex);

            // Matches the recreation tier of CompareProperties, including the setting that ignores
            // encoding.
            if (oNodeTarget.m_indType != this.m_indType
               || oNodeTarget.m_sDataSharingMember != this.m_sDataSharingMember
               || (oNodeTarget.m_indEncoding != this.m_indEncoding && !bIgnoreEncodingAndCCSID))
            {
                return true;
            }
            return false;
        }

        #endregion

        #region public Methods

        public NodeCollection FindCollection(SQLObject indType)
        {
            // Returns whatever CollectionPack holds for the key, so any collection type, not just
            // tablespaces, can be requested.
            return CollectionPack[indType];
        }

        public override void OnCreated()
        {
            base.OnCreated();

            // Registers the empty tablespace collection after the base setup; Tablespaces, CopyTo
            // and FindCollection(SQLObject.ZOS_Tablespace) rely on it.
            CollectionPack.Add(SQLObject.ZOS_Tablespace, new NodeCollection());
        }
        #endregion

    }
}
