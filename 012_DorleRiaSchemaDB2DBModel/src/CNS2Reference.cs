/*
 * Models a schema reference: a node that points at another node by NodeId and records the
 * reference type and, for routine targets, a routine name and parameter count. It has no database
 * type of its own and reports its parent's instead. CopyTo carries all of these values, together
 * with the internal object index, to another reference node.
 */
using System;
using System.Collections.Generic;
using DorleRia.Schema.Common.PlInterfaces;
using System.Diagnostics;

namespace DorleRia.Schema.DB2.DBModel
{
    [DebuggerDisplay("ref: {ReferencedNodeID}")]
    public class CNS2Reference : CNS2Node, ICNSReference
    {
        #region I2CNSReference members
        public NodeId ReferencedNodeID
        {
            [DebuggerStepThrough]
            get
            {
                return m_iFullID;
            }

            set
            {
                m_iFullID = value;
            }
        }
        #endregion

        #region Own attributes
        
        private SchemaReferenceType m_ReferenceType;
        private NodeId m_iFullID;
        private string m_sRefRoutineTrueName;		//Either name, or a full description of a routine 
        private int m_nRefRoutineParmCount = 0;			//0 if refTo != Routine; N - if it has N parameters

        /// <summary>
        /// Starts at -1 and has no accessor in this class; CopyTo is its only reader here.
        /// </summary>
        private int m_nRefObjectIdx = -1;

        
        public SchemaReferenceType ReferenceType
        {
            get
            {
                return m_ReferenceType;
            }
            set
            {
                m_ReferenceType = value;
            }
        }

        public string RefRoutineTrueName
        {
            get
            {
                return m_sRefRoutineTrueName;
            }
            set
            {
                m_sRefRoutineTrueName = value;
            }
        }

        public int RefRoutineParmCount
        {
            get
            {
                return m_nRefRoutineParmCount;
            }
            set
            {
                m_nRefRoutineParmCount = value;
            }
        }


        #endregion

        #region ICNSNode implementation

        public override SQLObject ItemType
        {
            get { return SQLObject.Reference; }
        }

        public override DBInd DBType
        {
            get 
            {
                // A detached reference reports Unknown; otherwise the parent must be a CNS2Node,
                // or the cast throws InvalidCastException.
                if (Parent == null)
                    return DBInd.Unknown;
                return ((CNS2Node)Parent).DBType;
            }
        }

        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);

            CNS2Reference oRef = iNodeTarget as CNS2Reference;
            // A target that is not a reference keeps only the base copy, and no exception is
            // raised.
            if (oRef == null)
                return;
            oRef.m_ReferenceType = m_ReferenceType;
            // The target gets the same NodeId as the source, null included.
            if (m_iFullID == null)
                oRef.m_iFullID = null;
            else
                oRef.m_iFullID = m_iFullID;
            oRef.m_sRefRoutineTrueName = m_sRefRoutineTrueName;
            oRef.m_nRefRoutineParmCount = m_nRefRoutineParmCount;

            oRef.m_nRefObjectIdx = m_nRefObjectIdx;
        }
        #endregion
    }
}
