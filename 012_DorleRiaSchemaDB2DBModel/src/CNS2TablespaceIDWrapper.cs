/*
 * Wraps a tablespace NodeId together with its data type, implicit flag, table-existence flag and
 * partition count. Owner, Name, Type, ParentID, Current, GetParent, ToString, GetHashCode and
 * CompareTo delegate to the wrapped NodeId. Setting Name replaces that NodeId with the result of
 * GetRenamed. SetDataType maps a one-character code onto CNS2Tablespace.TypeInd.
 */
using System;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    #region CNS2TablespaceIDWrapper

    [Serializable]
    public class CNS2TablespaceIDWrapper : ICNSFullIDTypeComparable
    {
        #region Data

        private CNS2Tablespace.TypeInd m_dataType;
        private bool m_bImplicit;
        private NodeId iID;
        private bool m_bTableExist;
        private int m_CountPartitions;

        #endregion

        #region Implementation of ICNSFullIDTypeComparable

        public NodeId FullID
        {
            get { return iID; }
            set { iID = value; }
        }

        public CNS2Tablespace.TypeInd DataType
        {
            get { return m_dataType; }
            set { m_dataType = value; }
        }

        public bool Implicit
        {
            get { return m_bImplicit; }
            set { m_bImplicit = value; }
        }
        public bool TableExist
        {
            get { return m_bTableExist; }
            set { m_bTableExist = value; }
        }

        public int CountPartitions
        {
            get { return m_CountPartitions; }
            set { m_CountPartitions = value; }
        }


        /// <summary>
        /// Ignores both arguments and returns true, so any type comparison through this interface
        /// matches.
        /// </summary>
        public bool CompareType(DBInd indDBType, NodeId iFullID)
        {
            return true;
        }

        public void SetDataType(char ch)
        {
            // Codes are matched case-sensitively: 'L' gives LARGE, while 'l' or any unlisted
            // character gives Undefined.
            switch (ch)
            {
                case 'A':
                    m_dataType = CNS2Tablespace.TypeInd.REGULAR;
                    break;
                case 'L':
                    m_dataType = CNS2Tablespace.TypeInd.LARGE;
                    break;
                case 'O':
                    m_dataType = CNS2Tablespace.TypeInd.LOB;
                    break;
                case 'T':
                    m_dataType = CNS2Tablespace.TypeInd.SYSTEM_TEMPORARY;
                    break;
                case 'U':
                    m_dataType = CNS2Tablespace.TypeInd.USER_TEMPORARY;
                    break;
                default:
                    m_dataType = CNS2Tablespace.TypeInd.Undefined;
                    break;
            }
        }

        #endregion

        #region Implementation of ICNSFullID

        public NodeId ParentID
        {
            get { return iID.Parent; }
        }

        public NodeId GetParent(SQLObject indType)
        {
            return iID.GetParent(indType);
        }

        #endregion

        #region Implementation of ICNSSchemaQualifiedName

        public string Owner
        {
            get { return iID.Owner; }
        }

        public string Name
        {
            get { return iID.Name; }
            // The NodeId itself is not changed; iID is replaced by the copy from GetRenamed, so
            // FullID afterwards returns the renamed id.
            set { iID = iID.GetRenamed(value); }
        }

        public SQLObject Type
        {
            get { return iID.Type; }
        }

        #endregion

        #region Implementation of ICNSInheritable

        public NodeId Current
        {
            get { return iID.Current; }
        }

        #endregion

        #region Overrides of Object

        public override string ToString()
        {
            return iID.ToString();
        }

        public override bool Equals(object obj)
        {
            // Static object.Equals compares the wrapped NodeId with obj itself rather than with
            // obj's FullID, so the result rests on NodeId's own Equals.
            return Equals(FullID, obj);
        }

        public override int GetHashCode()
        {
            // Uses the wrapped id's hash, in line with Equals, which also goes through the NodeId.
            return FullID.GetHashCode();
        }

        #endregion

        #region Implementation of IComparable

        public int CompareTo(object obj)
        {
            // obj is passed to NodeId.CompareTo unchanged, without unwrapping another wrapper.
            return iID.CompareTo(obj);
        }

        #endregion
    }

    #endregion
}
