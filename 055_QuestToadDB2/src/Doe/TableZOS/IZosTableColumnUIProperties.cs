/*
 * Declares one z/OS table column as a flat set of get/set members that uses the ZosTableEnums
 * types for subtype, partition order, default kind, default value and LOB unit. Several members
 * come in pairs of flag and value, such as NoMinimumValue and MinVal, Cache and CacheValue, or
 * Restart and RestartValue. The interface does not link these pairs or check any range, so any
 * such rule lies with the implementing class.
 */
using System;
using Quest.Toad.DB2.Doe.Base;

namespace Quest.Toad.DB2.Doe.TableZOS
{
    /// <summary>
    /// These are all the settable properties of an object, 
    /// and the values they may have in the gui
    /// </summary>
    interface IZosTableColumnUIProperties
        : Base.IHasComment
    {
        #region Properties

        string Name { get; set; }
        global::Quest.Toad.Trl.ITrl DatatypeTrl { get; set; }
        
        global::Quest.Toad.Trl.ITrl DistinctTypeSchema { get; set; }
        global::Quest.Toad.Trl.ITrl DistinctType { get; set; }
        
        TabColSubTypeEnum SubType { get; set; }
        
        bool NotNull { get; set; }
        string Label { get; set; }
        bool Hidden { get; set; }
        bool UseInParts { get; set; }
        PartColumnOrderEnum PartColOrder { get; set; }
        /// <summary>
        /// EnumDflt, GeneratedType, EnumDfltVal and DefaultValue each hold part of the column
        /// default, and the interface lets them be set separately.
        /// </summary>
        TabColDfltEnum EnumDflt { get; set; }
        string GeneratedType { get; set; }
        TabColDfltValEnum EnumDfltVal { get; set; }
        string DefaultValue { get; set; }
        bool DefaultAlways { get; set; }
        bool NoMinimumValue { get; set; }
        Int64 MinVal { get; set; }
        bool NoMaximumValue { get; set; }
        Int64 MaxVal { get; set; }
        /// <summary>
        /// StartWith is an IBM DB2Decimal, while the bounds are Int64 and IncrementBy is an int.
        /// </summary>
        IBM.Data.DB2Types.DB2Decimal StartWith { get; set; }
        int IncrementBy { get; set; }
        bool Cache { get; set; }
        int CacheValue { get; set; }
        bool Order { get; set; }
        bool Restart { get; set; }
        int RestartValue { get; set; }
        bool Cycle { get; set; }
        string ProcName { get; set; }
        string ProcParms { get; set; }
        int Length { get; set; }
        int Scale { get; set; }
        int Precision { get; set; }
        /// <summary>
        /// Length and InlineLength are plain ints; this member holds their unit, Bytes through
        /// Gigabytes.
        /// </summary>
        LOBSizeTypeEnum LOBUnitEnum { get; set; }
        int InlineLength { get; set; }
        #endregion
    }
}
