/*
 * Describes the editable state of one column. It groups name and comment, type details (ITrl data
 * type, precision, scale, length, LOB unit, distinct type), nullability and default, and
 * generated-value settings such as start, increment, bounds, cycle, cache and restart.
 */
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Doe.Base
{
    internal interface IBaseColumnProperties
    {
        string Name { get; set; }
        string Comment { get; set; }
        ITrl DatatypeTrl { get; set; }
        /// <summary>
        /// Get-only here, unlike in IBaseColumnProperties_ZOS, so callers of this interface cannot
        /// assign the display text.
        /// </summary>
        string DataTypeDisplay { get; }
        bool IsForBitData { get; set; }
        int Precision { get; set; }
        int Scale { get; set; }
        /// <summary>
        /// Length is long here but int in IBaseColumnProperties_ZOS, so copying a value from this
        /// interface to that one narrows it.
        /// </summary>
        long Length { get; set; }
        SelectTypeControl.LOBUnits LobUnit { get; set; }
        ITrl DistinctTypeSchema { get; set; }
        ITrl DistinctTypeName { get; set; }
        bool IsNotNulls { get; set; }
        Table.ColumnDataEnum ColumnDataEnum { get; set; }
        string DefaultValue { get; set; }
        Table.ColumnSystemDefaultEnum SystemDefault { get; set; }
        bool IsGenerateByDefault { get; set; }
        long StartWith { get; set; }
        int Increment { get; set; }
        bool NoMinValue { get; set; }
        long MinValue { get; set; }
        bool NoMaxValue { get; set; }
        long MaxValue { get; set; }
        bool IsCycle { get; set; }
        bool IsOrder { get; set; }
        int Cache { get; set; }
        bool IsRestart { get; set; }
        /// <summary>
        /// RestartWith is the one nullable number here, so check HasValue before reading Value,
        /// which throws InvalidOperationException when empty.
        /// </summary>
        long? RestartWith { get; set; }
    }
}
