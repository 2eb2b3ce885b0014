/*
 * Holds the WHEN selection criteria of a DB2 for z/OS LOAD job: whether they are used, whether
 * records are located by a field name or by a position range, and the string to compare against.
 * UseCriteria is the main switch, and while it is No, ForceReadOnly locks every other criteria
 * property. CriteriaType chooses which locator PropertyFilter keeps: FieldName for Field, or
 * PositionFrom and PositionTo for Position. The two selection properties stay in for either type.
 */
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Data.OleDb;
using System.Xml.Serialization;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.DB2.Utilities.Common;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.Load.LoadZOS
{
    public sealed class LoadCriteriaProp : DB2BaseUtilObject
    {
        /// <summary>
        /// With criteria off and the Position locator set, FieldName is filtered out, and the
        /// position pair stays in but is locked until UseCriteria becomes Yes.
        /// </summary>
        public LoadCriteriaProp()
        {
            UseCriteria = YesNoEnum.No;
            CriteriaType = LoadCriteriaTypeEnum.Position;
            PositionFrom = 1;
        }
        /// <summary>
        /// Returns false for the locator that does not match CriteriaType and true for everything
        /// else, including SelectionType and SelectionValue. Example: with CriteriaType = Field,
        /// FieldName gives true, and PositionFrom and PositionTo give false. With Position it is
        /// the other way round.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProperty)
        {
            switch (oProperty.Name)
            {
                case "FieldName":
                    if (CriteriaType != LoadCriteriaTypeEnum.Field)
                    {
                        return false;
                    }
                    break;
                case "PositionFrom":
                    if (CriteriaType != LoadCriteriaTypeEnum.Position)
                    {
                        return false;
                    }
                    break;
                case "PositionTo":
                    if (CriteriaType != LoadCriteriaTypeEnum.Position)
                    {
                        return false;
                    }
                    break;
            }         
            return true;
        }
        /// <summary>
        /// Returns true for all six criteria properties while UseCriteria is No, and false
        /// otherwise. UseCriteria itself is never locked, so it remains the one way to unlock the
        /// rest.
        /// </summary>
        protected override bool ForceReadOnly(System.ComponentModel.PropertyDescriptor oProperty)
        {
            switch (oProperty.Name)
            {
                case "CriteriaType":
                    if (UseCriteria == YesNoEnum.No)
                    {
                        return true;
                    }
                    break;
                case "FieldName":
                    if (UseCriteria == YesNoEnum.No)
                    {
                        return true;
                    }
                    break;
                case "PositionFrom":
                    if (UseCriteria == YesNoEnum.No)
                    {
                        return true;
                    }
                    break;
                case "PositionTo":
                    if (UseCriteria == YesNoEnum.No)
                    {
                        return true;
                    }
                    break;
                case "SelectionType":
                    if (UseCriteria == YesNoEnum.No)
                    {
                        return true;
                    }
                    break;
                case "SelectionValue":
                    if (UseCriteria == YesNoEnum.No)
                    {
                        return true;
                    }
                    break;
            }         
            return false;
        }
        #region General

        [GlobalizedCategory("	 General")]
        [GlobalizedName("Use selection criteria")]
        [GlobalizedDescription("Keyword: WHEN")]
        [DefaultValue(YesNoEnum.No)]
        [PropertyChange(true)]
        [PropertyOrder(0)]
        public YesNoEnum UseCriteria { get; set; }
        /// <summary>
        /// Browsable(false) keeps it out of standard property browsing, so it cannot be switched
        /// there. Its value still decides, through PropertyFilter, which locator appears.
        /// </summary>
        [Browsable(false)]
        [GlobalizedCategory("	 General")]
        [GlobalizedName("Criteria type")]
        [GlobalizedDescription("Keyword: WHEN")]
        [DefaultValue(LoadCriteriaTypeEnum.Position)]
        [PropertyChange(true)]
        [PropertyOrder(1)]
        public LoadCriteriaTypeEnum CriteriaType { get; set; }
        [GlobalizedCategory("	 General")]
        [GlobalizedName("Field name")]
        [GlobalizedDescription("Keyword: WHEN")]
        [PropertyChange(true)]
        [PropertyOrder(2)]
        public string FieldName { get; set; }
        /// <summary>
        /// Start of the position range, shown only for the Position criteria type; the constructor
        /// sets it to 1.
        /// </summary>
        [GlobalizedCategory("	 General")]
        [GlobalizedName("Position from")]
        [GlobalizedDescription("Keyword: POSITION")]
        [DefaultValue(0)]
        [PropertyChange(true)]
        [PropertyOrder(3)]
        public int PositionFrom { get; set; }
        [GlobalizedCategory("	 General")]
        [GlobalizedName("Position to")]
        [GlobalizedDescription("Keyword: POSITION")]
        [DefaultValue(0)]
        [PropertyChange(true)]
        [PropertyOrder(4)]
        public int PositionTo { get; set; }
        /// <summary>
        /// Kept by PropertyFilter for both criteria types, and locked like the rest while
        /// UseCriteria is No.
        /// </summary>
        [GlobalizedCategory("	 General")]
        [GlobalizedName("Selection string type")]
        [GlobalizedDescription("Keyword:")]
        [DefaultValue(0)]
        [PropertyChange(true)]
        [PropertyOrder(5)]
        public LoadCriteriaStringTypeEnum SelectionType { get; set; }
        [GlobalizedCategory("	 General")]
        [GlobalizedName("Selection string")]
        [GlobalizedDescription("Keyword:")]
        [PropertyChange(true)]
        [PropertyOrder(6)]
        public string SelectionValue { get; set; }
        #endregion
    }
}
