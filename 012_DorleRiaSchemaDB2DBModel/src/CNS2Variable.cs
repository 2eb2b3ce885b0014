/*
 * Models DB2 variables. A shared base holds the datatype, default expression and invalid flag. The
 * LUW and zOS subclasses each add a constant flag, and LUW also adds a published flag. After the
 * base check, each subclass decides in NeedRecreateTo whether a changed datatype, constant flag or
 * default (and for LUW, publishing) requires dropping and recreating the variable.
 * CompareProperties marks only datatype or default differences as needing recreation. CopyTo fills
 * a target of the same subclass and throws ArgumentException for any other type.
 */
using System.Runtime.Serialization;

using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    [DataContract]
    [KnownType(typeof(CNS2Datatype))]
    public abstract class CNS2Variable : CNS2NodeSubSchema, ICNSValidable
    {
        #region Data members
        [DataMember]
        protected CNS2Datatype m_DataType;

        [DataMember]
        protected string m_sDefault;
        #endregion

        /// <summary>
        /// Datatype of the variable
        /// </summary>
        public CNS2Datatype SourceDataType
        {
            // The datatype is created on first read with this variable as its owner, so
            // SourceDataType does not return null even while m_DataType is null. The field itself
            // can still be null, and CopyTo reads it directly.
            get { return m_DataType ?? (m_DataType = new CNS2Datatype(this)); }
            set { m_DataType = value; }
        }

        /// <summary>
        /// Get the SQL expression that specifies the default value.
        /// </summary>
        public string Default
        {
            get { return m_sDefault; }
            set { m_sDefault = value; }
        }

        public override SQLObject ItemType { get { return SQLObject.VARIABLE; } }


        #region ICNSValidable

        /// <summary>
        /// Serialized with the variable and carried over by CopyTo, but no comparison in this file
        /// reads it.
        /// </summary>
        [DataMember]
        public bool Invalid { get; set; }

        #endregion
    }

    #region Child Sub-classes
    [DataContract]
    [KnownType(typeof(CNS2Datatype))]
    public class CNS2Variable_LUW : CNS2Variable
    {
        /// <summary>
        /// Kept in a private serialized field and exposed through IsConstant.
        /// </summary>
        [DataMember]
        private bool m_isConstant;

        #region ICNSNode members

        public override bool NeedRecreateTo(ICNSNode newState)
        {
            if (base.NeedRecreateTo(newState))
                return true;
            return NeedRecreateTo((CNS2Variable_LUW)newState);
        }

        private bool NeedRecreateTo(CNS2Variable_LUW oNodeTarget)
        {
            // Datatypes are compared through the root mapper with mapping direction true. A
            // difference in any one of the four properties means recreation.
            if (!this.SourceDataType.IsEquals(oNodeTarget.SourceDataType, RootManager.Mapper, true) ||
                this.IsConstant != oNodeTarget.IsConstant ||
                this.Default != oNodeTarget.Default ||
                this.Published != oNodeTarget.Published)
                return true;
            return false;
        }

        public override DBInd DBType { get { return DBInd.UDB; } }

        protected override InnerCompareStatusInd CompareProperties(ICNSNode iNodeTarget, InnerCompareModifierInd indCompareModifier)
        {
            // The as-cast turns both null and a foreign node type into null, so both are rejected
            // with ArgumentException.
            CNS2Variable_LUW oNodeTarget = iNodeTarget as CNS2Variable_LUW;
            if (oNodeTarget == null)
                throw new System.ArgumentException("Wrong type.", "iNodeTarget");

            InnerCompareStatusInd result = base.CompareProperties(iNodeTarget, indCompareModifier);

            // Unlike NeedRecreateTo, this comparison ignores IsConstant and Published. Only a
            // datatype or default difference adds NonEqual_RecreationNeeds on top of the base
            // result.
            if (!this.SourceDataType.IsEquals(oNodeTarget.SourceDataType, RootManager.Mapper, true) ||
                this.Default != oNodeTarget.Default)
                result |= InnerCompareStatusInd.NonEqual_RecreationNeeds;

            return result;
        }

        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);
            CNS2Variable_LUW oNodeTarget = iNodeTarget as CNS2Variable_LUW;
            if (oNodeTarget == null)
                throw new System.ArgumentException("Wrong type.", "iNodeTarget");

            // The raw field is read rather than SourceDataType, so a source with no datatype
            // leaves the target's field null instead of creating one. Otherwise the target
            // receives the result of Clone() rather than the source's reference.
            if (m_DataType != null)
                oNodeTarget.m_DataType = m_DataType.Clone();
            else
                oNodeTarget.m_DataType = null;
            oNodeTarget.IsConstant = this.IsConstant;
            oNodeTarget.Default = this.Default;
            oNodeTarget.Published = this.Published;
            oNodeTarget.Invalid = this.Invalid;
        }

        public override bool SupportsAutomaticRevalidation { get { return true; } }

        #endregion

        public bool IsConstant { get { return m_isConstant; } set { m_isConstant = value; } }

        [DataMember]
        public bool Published { get; set; }
    }

    /// <summary>
    /// Specialized variables for ZOS
    /// </summary>
    [DataContract]
    [KnownType(typeof(CNS2Datatype))]
    public class CNS2Variable_ZOS : CNS2Variable
    {
        /// <summary>
        /// Same pattern as the LUW class, except zOS variables have no Published flag, so none is
        /// compared or copied.
        /// </summary>
        [DataMember]
        private bool m_isConstant;

        #region ICNSNode members

        public override bool NeedRecreateTo(ICNSNode newState)
        {
            if (base.NeedRecreateTo(newState))
                return true;
            return NeedRecreateTo((CNS2Variable_ZOS)newState);
        }

        private bool NeedRecreateTo(CNS2Variable_ZOS oNodeTarget)
        {
            // For zOS, recreation depends on datatype, constant flag and default only.
            if (!this.SourceDataType.IsEquals(oNodeTarget.SourceDataType, RootManager.Mapper, true) ||
                this.IsConstant != oNodeTarget.IsConstant ||
                this.Default != oNodeTarget.Default)
                return true;
            return false;
        }

        public override DBInd DBType { get { return DBInd.zOS; } }

        protected override InnerCompareStatusInd CompareProperties(ICNSNode iNodeTarget, InnerCompareModifierInd indCompareModifier)
        {
            CNS2Variable_ZOS oNodeTarget = iNodeTarget as CNS2Variable_ZOS;
            if (oNodeTarget == null)
                throw new System.ArgumentException("Wrong type.", "iNodeTarget");

            InnerCompareStatusInd result = base.CompareProperties(iNodeTarget, indCompareModifier);

            if (!this.SourceDataType.IsEquals(oNodeTarget.SourceDataType, RootManager.Mapper, true) ||
                this.Default != oNodeTarget.Default)
                result |= InnerCompareStatusInd.NonEqual_RecreationNeeds;

            return result;
        }

        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);
            CNS2Variable_ZOS oNodeTarget = iNodeTarget as CNS2Variable_ZOS;
            if (oNodeTarget == null)
                throw new System.ArgumentException("Wrong type.", "iNodeTarget");

            // Same null-preserving datatype copy as in the LUW variant.
            if (m_DataType != null)
                oNodeTarget.m_DataType = m_DataType.Clone();
            else
                oNodeTarget.m_DataType = null;
            oNodeTarget.IsConstant = this.IsConstant;
            oNodeTarget.Default = this.Default;
            oNodeTarget.Invalid = this.Invalid;
        }
        #endregion

        public bool IsConstant { get { return m_isConstant; } set { m_isConstant = value; } }
    }
    #endregion

}
