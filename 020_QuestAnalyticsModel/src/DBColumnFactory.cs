/*
 * Turns a fact column into the matching database column description, copying its identity, names,
 * data type, delta-refresh flag and conversion-error value. A transpose fact column produces a
 * DBTransposeColumn that also carries the transpose pair, the transpose type and the source column
 * Guids.
 */
using System;
using System.Collections.Generic;

namespace Quest.Analytics.Model
{
    /// <summary>
    /// Builds the DBColumn of a fact column; a transpose column gives a DBTransposeColumn.
    /// </summary>
    public static class DBColumnFactory
    {
        public static DBColumn FromFactColumn(FactColumn fc)
        {
            DBColumn col;
            TransposeFactColumn tfc = fc as TransposeFactColumn;
            if (tfc != null)
            {
                // SourceColumnsGuids is copied into a new list, so later changes to the fact
                // column's list do not reach the new column.
                col = new DBTransposeColumn()
                {
                    TransposePairGuid = tfc.TransposePairGuid,
                    TransposeType = tfc.TransposeType,
                    SourceColumnsGuids = new List<Guid>(tfc.SourceColumnsGuids)
                };
            }
            else
            {
                col = new DBColumn();
            }
            col.GUID = fc.GUID;
            col.IMDBColumnName = fc.IMDBColumnName;
            col.FriendlyColumnName = fc.FriendlyName;
            // With no source column name, the friendly name is used; for example "Total" with an
            // empty source name gives "Total" for both.
            col.SourceColumnName = string.IsNullOrEmpty(fc.SourceColumnName) ? fc.FriendlyName : fc.SourceColumnName;
            col.ColumnDataType = fc.DataType;
            col.UseForDeltaRefreshCompare = fc.UseForDeltaRefreshCompare;
            // With no Properties object, the conversion-error value is null.
            col.ValueOnTypeConversionError = fc.Properties == null ? null : fc.Properties.ErrorValue;
            return col;
        }
    }
}
