using DorleRia.Schema.DB2.DBModel;
using System.Collections.Generic;
using System.Linq;

namespace Quest.Toad.DB2.Doe.Table
{
	/// <summary>
	/// A period of an LUW table (SYSTEM_TIME or BUSINESS_TIME): its name, begin and end columns and,
	/// for a system period, the history table. The z/OS period properties, over the LUW table's columns.
	/// </summary>
	internal class TablePeriodProperties : TableZOS.TablePeriodProperties
	{
		private readonly LuwTableProperties _tableProps;

		/// <summary>
		/// Construct from an existing period
		/// </summary>
		public TablePeriodProperties(CNS2Table.Period period, LuwTableProperties tableProps, bool isAlter) : this(tableProps, isAlter)
		{
			SetPeriod(period);
		}

		public TablePeriodProperties(LuwTableProperties tableProps, bool isAlter) : base(tableProps.Connection, isAlter)
		{
			_tableProps = tableProps;
		}

		// INCLUSIVE is a z/OS clause; LUW periods do not offer it.
		protected override bool InclusiveShown
		{
			get { return false; }
		}

		protected override string ColumnNamed(string name)
		{
			return _tableProps.TableColumns.Single(c => c.Name == name).Name;
		}

		protected override IEnumerable<string> PeriodNames
		{
			get { return _tableProps.Periods.Select(period => period.Name); }
		}

		protected override IEnumerable<string> PeriodColumns(string generatedType)
		{
			return _tableProps.TableColumns.Where(colProps => colProps.IsNotNulls && (IsSystemPeriod
				? (colProps.DataType == "TIMESTAMP" && colProps.Precision == 12 && colProps.RowChangeTimestamp == generatedType)
				: ((colProps.DataType == "DATE" || (colProps.DataType == "TIMESTAMP" && colProps.Precision == 6)) && (string.IsNullOrEmpty(colProps.RowChangeTimestamp) || colProps.RowChangeTimestamp == "None")))).Select(colProp => colProp.Name);
		}
	}
}
