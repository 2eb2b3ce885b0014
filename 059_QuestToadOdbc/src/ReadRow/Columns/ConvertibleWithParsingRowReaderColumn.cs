/*
 * Adds a caller-supplied fallback to the conversion chain: when the base conversion gives up, the
 * raw value goes through alternativeFunc, and if that throws, the base fallback returns null.
 */
using Quest.FastData;
using System;

namespace Quest.Toad.Odbc.ReadRow.Columns
{
    internal sealed class ConvertibleWithParsingRowReaderColumn : ConvertibleRowReaderColumn
    {
        private readonly Func<object, object> _alternativeFunc;

        public ConvertibleWithParsingRowReaderColumn(IRowReaderColumn baseColumn, Type dataType, Func<object, object> alternativeFunc)
          : base(baseColumn, dataType)
        {
            _alternativeFunc = alternativeFunc;
        }

        #region ConvertibleRowReaderColumn's overrides

        protected override object GetAlternativeValue(object value)
        {
            try
            {
                // Any exception from the function, including one caused by a null raw value or a
                // null function, ends in the base result of null.
                return _alternativeFunc.Invoke(value);
            }
            catch
            {
                return base.GetAlternativeValue(value);
            }
        }

        #endregion
    }
}
