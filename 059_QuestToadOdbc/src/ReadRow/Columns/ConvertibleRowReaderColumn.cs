/*
 * Wraps a row reader column so that its values come out as DataType. GetValue returns the raw
 * value when it is already an instance of DataType and tries Convert.ChangeType when the value is
 * IConvertible. Otherwise it falls back to GetAlternativeValue, which returns null here and which
 * subclasses override.
 */
using Quest.FastData;
using Quest.FastData.RowRead.Columns;
using System;

namespace Quest.Toad.Odbc.ReadRow.Columns
{
    internal class ConvertibleRowReaderColumn : RowReaderColumnWrapper
    {
        public ConvertibleRowReaderColumn(IRowReaderColumn baseColumn, Type dataType)
          : base(baseColumn)
        {
            DataType = dataType;
        }

        public Type DataType { get; }

        #region RowReaderColumnWrapper overrides

        /// <summary>
        /// Example: a raw int 5 with DataType long is not a long, but int is IConvertible, so
        /// ChangeType yields 5L. A null raw value fails both checks and goes to the fallback, and
        /// conversion exceptions are swallowed before the fallback runs.
        /// </summary>
        public sealed override object GetValue()
        {
            var value = BaseColumn.GetValue();

            // Check if value's type is compatible with DataType
            if (DataType.IsInstanceOfType(value))
                return value;

            // Check whether value can be converted
            try
            {
                if (value is IConvertible)
                    return Convert.ChangeType(value, DataType);
            }
            catch
            { }

            return GetAlternativeValue(value);
        }
        #endregion

        protected virtual object GetAlternativeValue(object value)
        {
            return null;
        }
    }
}
