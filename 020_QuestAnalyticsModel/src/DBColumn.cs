using Quest.Analytics.Model.Enums;
using System;

namespace Quest.Analytics.Model
{
    /// <summary>
    /// One column of a DBRow: the store name its value is kept under, the names it has in the
    /// source and in the dataset, and how a source value is converted.
    /// </summary>
    public class DBColumn
    {
        public Guid GUID { get; set; }
        public string IMDBColumnName { get; set; }
        public string FriendlyColumnName { get; set; }
        public string SourceColumnName { get; set; }
        public DataType ColumnDataType { get; set; }
        public string ValueOnTypeConversionError { get; set; }
        public bool UseForDeltaRefreshCompare { get; set; }

        /// <summary>
        /// True when both columns have the same names, type and error value.
        /// </summary>
        public virtual bool Equal(DBColumn other)
        {
            return other != null
                && IMDBColumnName == other.IMDBColumnName
                && FriendlyColumnName == other.FriendlyColumnName
                && SourceColumnName == other.SourceColumnName
                && ColumnDataType == other.ColumnDataType
                && ValueOnTypeConversionError == other.ValueOnTypeConversionError;
        }

        public virtual DBColumn CloneCopy()
        {
            return (DBColumn)MemberwiseClone();
        }
    }
}
