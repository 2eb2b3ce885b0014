/*
 * Models a DB2 access grant between a grantor and a grantee on a target object, as an abstract
 * node under a parent. Grantor and grantee are held as integer ids, and their names are resolved
 * through CNS2Node.GetUserName and GetUserId on each read and write. The nested MappingKey pairs
 * the grantor and grantee NodeIds so that grants can be used as dictionary keys and translated
 * through an ICNSMapper. The database type comes from the parent node, and CopyTo transfers the
 * grant settings after the base copy.
 */
using System;
using System.Collections.Generic;

using DorleRia.General.Sys;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    public abstract class CNS2Access : CNS2NodeWithParentLink
    {
        #region helper structure MappingKey, when used as key in map collection
        /// <summary>
        /// helper structure MappingKey, when used as key in map collection
        /// </summary> 
        internal struct MappingKey
        {
            /// <summary>
            /// Together with Grantee this forms the key, and both fields take part in equality and
            /// hashing.
            /// </summary>
            public NodeId Grantor;
            public NodeId Grantee;

            /// <summary>
            /// XOR of the two hashes makes a key and its swapped twin (A,B) and (B,A) hash alike,
            /// but Equals still tells them apart.
            /// </summary>
            public override int GetHashCode()
            {
                return Grantor.GetHashCode() ^ Grantee.GetHashCode();
            }
            public override bool Equals(Object obj)
            {
                // obj must be a boxed MappingKey, because the direct cast throws for any other
                // type or for null.
                MappingKey iButtress = (MappingKey)obj;
                if (iButtress.Grantor.Equals(Grantor) &&
                    iButtress.Grantee.Equals(Grantee))
                    return true;
                else
                    return false;
            }
            /// <summary>
            /// Builds a new key by passing each NodeId through iMapper.GetMappedOrEqual with null
            /// as the second argument. The key it is called on is left unchanged.
            /// </summary>
            public MappingKey Map(ICNSMapper iMapper, bool bDirection)
            {
                return new MappingKey
                {
                    Grantor = iMapper.GetMappedOrEqual(Grantor, null),
                    Grantee = iMapper.GetMappedOrEqual(Grantee, null),
                };
            }
            public override string ToString()
            {
                return String.Format("{0} -> {1}", Grantor, Grantee);
            }
        }
        #endregion

        /// <summary>
        /// Blank, USER, GROUP and ROLE take the implicit values 0 to 3, and NotDatabaseObject is
        /// pinned to 4.
        /// </summary>
        public enum GranteeTypeInd
        {
            Blank,
            USER,
            GROUP,
            ROLE,
            NotDatabaseObject = 4,
        }

        #region Class internals
        #region Variables
        private GranteeTypeInd m_indGranteeType = GranteeTypeInd.Blank;
        /// <summary>
        /// Only the numeric ids are stored. The Grantor and Grantee string properties turn names
        /// into these ids on set and back into names on get.
        /// </summary>
        private int m_nGrantorId = 0;
        private int m_nGranteeId = 0;
        private bool m_bGrantorIsRoot = false;
        private NodeId m_iTargetObject;
        #endregion
        #region Internal Functionality
        /// <summary>
        /// Uses the same NodeIds as GetGrantorID and GetGranteeID, so a group grantee yields a
        /// GROUP-typed key.
        /// </summary>
        internal MappingKey GenerateMappingKey()
        {
            MappingKey iReturn;
            iReturn.Grantor = GetGrantorID();
            iReturn.Grantee = GetGranteeID();
            return iReturn;
        }
        #endregion
        #endregion
        #region Properties
        public GranteeTypeInd GranteeType
        {
            get { return m_indGranteeType; }
            set { m_indGranteeType = value; }
        }
        public String Grantor
        {
            get { return CNS2Node.GetUserName(m_nGrantorId); }
            set { m_nGrantorId = CNS2Node.GetUserId(value); }
        }
        internal int GrantorId
        {
            get { return m_nGrantorId; }
            set { m_nGrantorId = value; }
        }
        public bool GrantorIsRoot
        {
            get { return m_bGrantorIsRoot; }
            set { m_bGrantorIsRoot = value; }
        }
        public String Grantee
        {
            get { return CNS2Node.GetUserName(m_nGranteeId); }
            set { m_nGranteeId = CNS2Node.GetUserId(value); }
        }
        internal int GranteeId
        {
            get { return m_nGranteeId; }
            set { m_nGranteeId = value; }
        }
        public virtual NodeId TargetObject
        {
            get { return m_iTargetObject; }
            set { m_iTargetObject = value; }
        }
        #endregion

        #region NodeId routines
        public NodeId GetGrantorID()
        {
            return NodeId.Create(Grantor, SQLObject.USER, null);
        }
        public NodeId GetGranteeID()
        {
            // Only GROUP selects SQLObject.GROUP. Blank, USER, ROLE and NotDatabaseObject all
            // create a USER NodeId.
            return NodeId.Create(Grantee, GranteeType == GranteeTypeInd.GROUP ? SQLObject.GROUP : SQLObject.USER, null);
        }
        /// <summary>
        /// The grantor name acts as the qualifier of the grant node.
        /// </summary>
        public override String Qualifier
        {
            get { return Grantor; }
        }
        #endregion

        public override DBInd DBType
        {
            get 
            {
                // With no parent the type is UNKNOWN. Otherwise the parent is cast to CNS2Node,
                // and the cast throws if it is some other node type.
                if (Parent == null)
                    return DBInd.UNKNOWN;
                return ((CNS2Node)Parent).DBType;  
            }
        }

        /// <summary>
        /// Example: ("A", "B", GROUP) gives "A -&gt; B(group)", and any other grantee type gives "A
        /// -&gt; B".
        /// </summary>
        public static String GenerateKey(String sGrantor, String sGrantee, GranteeTypeInd _GranteeType)
        {
            String sRole = String.Empty;
            if (_GranteeType == GranteeTypeInd.GROUP)
                sRole = "(group)";
            return String.Format("{0} -> {1}{2}", sGrantor, sGrantee, sRole);
        }

        public override void PermissionRevokeAll()
        {
            throw new NotSupportedException();
        }

        public override void CopyTo(ICNSNode iNodeTarget)
        {
            // Copies through the public properties, so the grantor and grantee ids pass through
            // the name lookup again. A target that is not a CNS2Access gets only the base copy.
            base.CopyTo(iNodeTarget);
            CNS2Access iNodeTargetCasted = iNodeTarget as CNS2Access;
            if (iNodeTargetCasted == null)
                return;
            iNodeTargetCasted.Grantor = this.Grantor;
            iNodeTargetCasted.Grantee = this.Grantee;
            iNodeTargetCasted.GranteeType = this.GranteeType;
            iNodeTargetCasted.TargetObject = this.TargetObject;
        }
    }
}
