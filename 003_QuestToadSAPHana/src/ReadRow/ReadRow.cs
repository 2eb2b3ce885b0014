/*
 * Row reader factories that supply HANA-aware column readers based on the column data type and
 * leave every other type to the base RowReaderFactory. HanaRowReaderFactory handles HanaDataReader
 * sources and falls back to the generic CommonHanaRowReaderFactory<IDataReader> when Convert
 * returns null for the given reader.
 */
using System;
using Sap.Data.Hana;
using System.Data;
using Quest.FastData;
using Quest.FastData.RowRead;

namespace Quest.Toad.SAPHana.ReadRow {
	class CommonHanaRowReaderFactory<TReader> : RowReaderFactory<TReader> where TReader : class, IDataReader
	{

		protected CommonHanaRowReaderFactory() {
			// nothing here
		}

		protected override IRowReaderColumn GetRowReaderColumn(TReader reader, int columnIndex, IRowReaderColumnDefinition column) {
			var dataType = column.DataType;
			if (dataType == typeof(Decimal)) {
				return new Columns.DecimalHanaSpecificCommonRowReaderColumn<TReader>(columnIndex, column.ColumnName, reader);
			}
			return base.GetRowReaderColumn(reader, columnIndex, column);
		}
		/// <summary>
		/// 'new' hides the base Value, so each factory class exposes its own shared instance.
		/// </summary>
		public new static IRowReaderFactory Value = new CommonHanaRowReaderFactory<TReader>();
	}
	sealed class HanaRowReaderFactory : CommonHanaRowReaderFactory<HanaDataReader> {

		private HanaRowReaderFactory() {
			// nothing here
		}
		public override IRowReader CreateReader(IDataReader reader, IRowReadOptions options, IRowReaderColumnDefinition[] columns) {
			var commonReader = Convert(reader);
			if (commonReader == null) {
				// A reader that Convert does not turn into a HanaDataReader still gets the
				// text-parsing Decimal column from the generic factory.
				return CommonHanaRowReaderFactory<IDataReader>.Value.CreateReader(reader, options, columns);
			}
			return base.CreateReader(commonReader, options, columns);
		}
		protected override IRowReaderColumn GetRowReaderColumn(HanaDataReader reader, int columnIndex, IRowReaderColumnDefinition column) {
			var dataType = column.DataType;
			if (dataType == typeof(Decimal)) {
				return new Columns.DecimalHanaSpecificRowReaderColumn(columnIndex, column.ColumnName, reader);
			}
			// HanaDecimal columns keep the provider type instead of becoming System.Decimal.
			if(dataType == typeof(HanaDecimal)) {
				return new Columns.HanaDecimalRowReaderColumn(columnIndex, column.ColumnName, reader);
			}
			return base.GetRowReaderColumn(reader, columnIndex, column);
		}
		
		public new static IRowReaderFactory Value = new HanaRowReaderFactory();
	}
}
