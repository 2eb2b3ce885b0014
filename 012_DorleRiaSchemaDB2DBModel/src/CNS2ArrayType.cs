/*
 * Models DB2 array types for UDB and z/OS as distinct-type nodes extended with a subtype, an index
 * datatype and a maximum length. The two classes are parallel copies. The only difference is that
 * the UDB recreate check also compares Published. A stored length of 0 means unset and reads as
 * int.MaxValue. The index datatype is created on first access and deep-cloned on copy.
 */
using System.Collections.Generic;

using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    public class CNS2ArrayType_UDB : CNS2DistinctType_UDB
    {
        public static readonly int DefaultARRAYLENGTH = int.MaxValue;
        /// <summary>
        /// 0 means no length was set. ARRAY_LENGTH then reports int.MaxValue.
        /// </summary>
        private int m_ARRAY_LENGTH;
        private ArraySubTypeInd _arraySubType;
        private CNS2Datatype _arrayIndexType;

        public override bool NeedRecreateTo(ICNSNode newState)
        {
            if (base.NeedRecreateTo(newState))
            {
                return true;
            }
            // Runs only when the base sees no reason to recreate. The cast throws if newState is
            // another node type.
            return NeedRecreateTo((CNS2ArrayType_UDB)newState);
        }

        private bool NeedRecreateTo(CNS2ArrayType_UDB oSecond)
        {
            // Any difference in subtype, index type, length or Published forces a recreate. Index
            // types are compared with CNS2DatatypeExt.Compare using the root manager's mapper.
            if (this.ArraySubType != oSecond.ArraySubType ||
                    !CNS2DatatypeExt.Compare(this.ArrayIndexType, oSecond.ArrayIndexType, this.RootManager.Mapper) ||
                    this.ARRAY_LENGTH != oSecond.ARRAY_LENGTH ||
                    this.Published != oSecond.Published)
            {
                return true;
            }
            return false;
        }

        public int ARRAY_LENGTH
        {
            get
            {
                // Example: stored 0 reads as 2147483647, and stored 10 reads as 10. So an unset
                // length and an explicit int.MaxValue compare equal in NeedRecreateTo.
                if (m_ARRAY_LENGTH != default(int))
                {
                    return m_ARRAY_LENGTH;
                }
                return int.MaxValue;
            }
            set { m_ARRAY_LENGTH = value; }
        }
        public ArraySubTypeInd ArraySubType
        {
            get { return _arraySubType; }
            set { _arraySubType = value; }
        }
        public CNS2Datatype ArrayIndexType
        {
            // The getter creates the datatype on demand, so the comparisons in NeedRecreateTo
            // never see null.
            get { return _arrayIndexType ?? (_arrayIndexType = new CNS2Datatype(this)); }
            set { _arrayIndexType = value; }
        }
        public override DBInd DBType { get { return DBInd.UDB; } }
        public override SQLObject ItemType
        {
            get
            {
                return SQLObject.ARRAY_TYPE;
            }
        }
        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);
            CNS2ArrayType_UDB oTarget = iNodeTarget as CNS2ArrayType_UDB;
            if (oTarget == null)
            {
                // Throws ArgumentException when the target is not a UDB array type, but only after
                // the base copy has already run.
                throw new System.ArgumentException("Wrong type.", "iNodeTarget");
            }

            // Copies the raw field, so an unset length stays 0 on the target rather than becoming
            // int.MaxValue.
            oTarget.m_ARRAY_LENGTH = this.m_ARRAY_LENGTH;
            oTarget._arraySubType = _arraySubType;
            if (_arrayIndexType != null)
            {
                // Cloned so the two nodes do not share one datatype. If the source never created
                // one, the target keeps its own.
                oTarget._arrayIndexType = _arrayIndexType.Clone();
            }
        }
    }

    public class CNS2ArrayType_ZOS : CNS2DistinctType_ZOS
    {
        public static readonly int DefaultARRAYLENGTH = int.MaxValue;
        private int m_ARRAY_LENGTH;
        private ArraySubTypeInd _arraySubType;
        private CNS2Datatype _arrayIndexType;

        public override bool NeedRecreateTo(ICNSNode newState)
        {
            if (base.NeedRecreateTo(newState))
            {
                return true;
            }
            return NeedRecreateTo((CNS2ArrayType_ZOS)newState);
        }

        private bool NeedRecreateTo(CNS2ArrayType_ZOS oSecond)
        {
            // Same as the UDB check except that Published is not compared.
            if (this.ArraySubType != oSecond.ArraySubType ||
                    !CNS2DatatypeExt.Compare(this.ArrayIndexType, oSecond.ArrayIndexType, this.RootManager.Mapper) ||
                    this.ARRAY_LENGTH != oSecond.ARRAY_LENGTH)
            {
                return true;
            }
            return false;
        }

        public int ARRAY_LENGTH
        {
            get
            {
                if (m_ARRAY_LENGTH != default(int))
                {
                    return m_ARRAY_LENGTH;
                }
                return int.MaxValue;
            }
            set { m_ARRAY_LENGTH = value; }
        }
        public ArraySubTypeInd ArraySubType
        {
            get { return _arraySubType; }
            set { _arraySubType = value; }
        }
        public CNS2Datatype ArrayIndexType
        {
            get { return _arrayIndexType ?? (_arrayIndexType = new CNS2Datatype(this)); }
            set { _arrayIndexType = value; }
        }
        public override DBInd DBType { get { return DBInd.ZOS; } }
        public override SQLObject ItemType
        {
            get
            {
                return SQLObject.ARRAY_TYPE;
            }
        }
        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);
            CNS2ArrayType_ZOS oTarget = iNodeTarget as CNS2ArrayType_ZOS;
            if (oTarget == null)
            {
                throw new System.ArgumentException("Wrong type.", "iNodeTarget");
            }

            // Same copy rules as the UDB variant: the raw length is copied and the index type is
            // cloned only when present.
            oTarget.m_ARRAY_LENGTH = this.m_ARRAY_LENGTH;
            oTarget._arraySubType = _arraySubType;
            if (_arrayIndexType != null)
            {
                oTarget._arrayIndexType = _arrayIndexType.Clone();
            }
        }
    }
}
