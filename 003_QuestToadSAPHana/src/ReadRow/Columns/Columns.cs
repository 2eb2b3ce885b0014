/*
 * Column readers for decimal values from HANA result sets. One generic reader falls back to
 * parsing text, one reads through HanaDataReader's HanaDecimal and converts it, and one returns
 * the HanaDecimal value unconverted.
 */
using System;
using System.Data;
using System.Globalization;
using Sap.Data.Hana;
using Quest.FastData.RowRead;

namespace Quest.Toad.SAPHana.ReadRow.Columns {

	class DecimalHanaSpecificCommonRowReaderColumn<TReader>:RowReaderColumnNullSensetive<TReader> where TReader:IDataReader{

		public DecimalHanaSpecificCommonRowReaderColumn(int columnIndex, string columnName, TReader reader) : base(columnIndex, columnName, reader) {
		}

		/// <summary>
		/// Sealed so subclasses change only GetDecimal and keep the fallback: when the typed read
		/// throws FormatException, the raw value's ToString() is parsed with the invariant culture.
		/// </summary>
		public sealed override object GetValue() {
			try {
				return GetDecimal();
			} catch (FormatException) {
				TReader reader = Reader;
				return Decimal.Parse(reader.GetValue(ColumnIndex).ToString(),CultureInfo.InvariantCulture);
			}
		}

		protected virtual decimal GetDecimal() {
			TReader reader = Reader;
			return reader.GetDecimal(ColumnIndex);
		}
	}
	sealed class DecimalHanaSpecificRowReaderColumn : DecimalHanaSpecificCommonRowReaderColumn<HanaDataReader>{

		public DecimalHanaSpecificRowReaderColumn(int columnIndex, string columnName, HanaDataReader reader) : base(columnIndex, columnName, reader) {
		}

		protected override decimal GetDecimal() {
			// Reads through GetHanaDecimal and ToDecimal() instead of the generic GetDecimal.
			return Reader.GetHanaDecimal(ColumnIndex).ToDecimal();
		}
	}
	
	sealed class HanaDecimalRowReaderColumn : RowReaderColumnNullSensetive<HanaDataReader> {

		public HanaDecimalRowReaderColumn(int columnIndex, string columnName, HanaDataReader reader) : base(columnIndex, columnName, reader) {
		}

		public override object GetValue() {
			// Returns the HanaDecimal struct itself; the factory uses this for columns whose data
			// type is HanaDecimal.
			return Reader.GetHanaDecimal(ColumnIndex);
		}
	}
}
