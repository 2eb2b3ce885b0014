/*
 * Describes one period of a table for a property grid, and supplies the grid's drop-down lists
 * through the nested converter. PropertyFilter decides which properties appear, based on the
 * period's name, the connection's version and whether the table is being altered. The lists offer
 * period names the table does not use yet, columns that suit the kind of period, and schemas and
 * tables read through list queries on the connection. The constructors chain so that Connection
 * and the alter flag are set first, then TableProps, and only then can an existing period be
 * copied in.
 */
using DorleRia.Schema.DB2.DBModel;
using Quest.Toad.DB2.Trl;
using Quest.Toad.GlobalizedProperties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Quest.Toad.DB2.Doe.ZOSTable;
using Quest.Toad.Db;
using Quest.Toad.DB2.Trl.Table;

namespace Quest.Toad.DB2.Doe.TableZOS
{
	internal class TablePeriodProperties : BaseObjectProperties
	{
		#region Private constants

		private const string General = " General";
		private const string Versioning = " Versioning";

		#endregion //Private constants

		#region Private fields

		/// <summary>
		/// Only PropertyFilter reads this: it shows the history table properties when a SYSTEM_TIME
		/// period is being altered.
		/// </summary>
		private bool _isAlter;
		private string _beginColumn;
		private string _endColumn;
		private string _historyTableSchema;

		#endregion //Private fields

		#region Public properties

		[Browsable(false)]
		public TablePropertiesZOS TableProps { get; private set; }

		[Browsable(false)]
		public bool IsSystemPeriod => Name == "SYSTEM_TIME";

		[GlobalizedName("Name")]
		[GlobalizedCategory(General)]
		[PropertyOrder(0)]
		[PropertyChange(true)]
		[TypeConverter(typeof(StringListConverter))]
		public string Name { get; set; }

		[GlobalizedName("Begin Column")]
		[GlobalizedCategory(General)]
		[PropertyOrder(10)]
		[TypeConverter(typeof(StringListConverter))]
		public string BeginColumn
		{
			get
			{
				// Returns an empty string rather than null while no column has been set.
				if (_beginColumn == null)
					return string.Empty;
				else
					return _beginColumn;
			}
			set
			{
				// Single throws if the name matches no column or several columns, and the field
				// then keeps its old value.
				_beginColumn = ColumnNamed(value);
			}
		}

		[GlobalizedName("End Column")]
		[GlobalizedCategory(General)]
		[PropertyOrder(20)]
		[TypeConverter(typeof(StringListConverter))]
		public string EndColumn
		{
			get
			{
				if (_endColumn == null)
					return string.Empty;
				else
					return _endColumn;
			}
			set
			{
				_endColumn = ColumnNamed(value);
			}
		}

		[GlobalizedName("Inclusive")]
		[GlobalizedCategory(General)]
		[PropertyOrder(21)]
		public bool Inclusive { get; set; }

		[GlobalizedName("History Table Schema")]
		[GlobalizedCategory(Versioning)]
		[PropertyOrder(30)]
		[TypeConverter(typeof(StringListConverter))]
		public string HistoryTableSchema
		{
			get { return _historyTableSchema; }
			set
			{
				// Only a real change clears HistoryTableName, because a table picked from the old
				// schema's list need not exist in the new one; assigning the same schema keeps the
				// name.
				if (value != _historyTableSchema)
				{
					_historyTableSchema = value;
					HistoryTableName = string.Empty;
				}
			}
		}

		[GlobalizedName("History Table Name")]
		[GlobalizedCategory(Versioning)]
		[PropertyOrder(40)]
		[TypeConverter(typeof(StringListConverter))]
		public string HistoryTableName { get; set; }

		#endregion //Public properties

		#region Protected methods

		/// <summary>
		/// History schema and name need a SYSTEM_TIME period in alter mode, Inclusive depends on
		/// InclusiveShown, and every other property returns true.
		/// </summary>
		protected override bool PropertyFilter(PropertyDescriptor oProp)
		{
			if (oProp.Name == "HistoryTableSchema"
				|| oProp.Name == "HistoryTableName")
			{
				return IsSystemPeriod ? _isAlter : false;
			}
			else if (oProp.Name == "Inclusive")
			{
				return InclusiveShown;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Whether the grid offers Inclusive.
		/// </summary>
		protected virtual bool InclusiveShown
		{
			// For example, a connection at exactly V11 gives false even for BUSINESS_TIME.
			get { return Connection.Version > Constants.Versions.V11 ? Name == "BUSINESS_TIME" : false; }
		}

		/// <summary>
		/// The name of the table's column of that name.
		/// </summary>
		protected virtual string ColumnNamed(string name)
		{
			return TableProps.Columns.Single(c => c.Name == name).Name;
		}

		/// <summary>
		/// The names of the table's periods.
		/// </summary>
		protected virtual IEnumerable<string> PeriodNames
		{
			// The Name list leaves out these names, so a name the table already has is not offered
			// again.
			get { return TableProps.Periods.Select(period => period.Name); }
		}

		/// <summary>
		/// The names of the table's columns a period of this kind can begin or end with.
		/// </summary>
		protected virtual IEnumerable<string> PeriodColumns(string generatedType)
		{
			// A SYSTEM_TIME column must be not-null, have a type display containing TIMESTAMP,
			// have precision 12, and have the given generated type. Any other period takes a
			// not-null DATE, or a type display of exactly "TIMESTAMP" with precision 6, and its
			// generated type must be empty or "None". For example, a non-generated not-null
			// TIMESTAMP column with precision 6 suits BUSINESS_TIME but not SYSTEM_TIME.
			return TableProps.Columns.Where(colProps => colProps.IsNotNulls && (IsSystemPeriod
				? (colProps.DataTypeDisplay.Contains("TIMESTAMP") && colProps.Precision == 12 && colProps.GeneratedType == generatedType)
				: ((colProps.DataTypeDisplay == "DATE" || (colProps.DataTypeDisplay == "TIMESTAMP" && colProps.Precision == 6)) && (string.IsNullOrEmpty(colProps.GeneratedType) || colProps.GeneratedType == "None")))).Select(colProp => colProp.Name);
		}

		#endregion //Protected methods
		
		#region Constructor

		/// <summary>
		/// Construct from an existing period
		/// </summary>
		public TablePeriodProperties(CNS2Table.Period period, TablePropertiesZOS tableProps, bool isAlter) : this(tableProps, isAlter)
		{
			// This runs after the chained constructors have set TableProps, which the column
			// setters need through ColumnNamed.
			SetPeriod(period);
		}

		public TablePeriodProperties(TablePropertiesZOS tableProps, bool isAlter) : this(tableProps.Connection, isAlter)
		{
			TableProps = tableProps;
		}

		/// <summary>
		/// A period of another kind of table, whose columns and periods the overrides list.
		/// </summary>
		protected TablePeriodProperties(IConnection connection, bool isAlter)
		{
			Connection = connection;
			_isAlter = isAlter;
		}

		/// <summary>
		/// Takes an existing period's name, columns and Inclusive.
		/// </summary>
		protected void SetPeriod(CNS2Table.Period period)
		{
			Name = period.Name;
			// The setters resolve these converted names against the table's columns, and they
			// throw if a name has no single match.
			BeginColumn = DB2BaseDoeForm.NameToUI(period.BeginColName.Name);
			EndColumn = DB2BaseDoeForm.NameToUI(period.EndColName.Name);
			// A null Inclusive reads as false.
			Inclusive = period.Inclusive ?? false;
		}

		#endregion //Constructor

		#region StringListConverter

		private class StringListConverter : StringConverter
		{
			/// <summary>
			/// Exclusive, supported standard values limit each property using this converter to the
			/// list that GetStandardValues returns.
			/// </summary>
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true;
			}

			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}

			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				var periodProps = (TablePeriodProperties)context.Instance;
				switch (context.PropertyDescriptor.Name)
				{
					case "Name":
						// These are the suitable names minus the table's current period names, so
						// a period that is already listed in TableProps does not get its own name
						// offered.
						var coll = CNS2Table.Period.SuitablePeriodNames.Except(periodProps.PeriodNames.ToList()).ToList();
						return new StandardValuesCollection(coll);
					case "BeginColumn":
						// This generated type only filters columns for SYSTEM_TIME, because the
						// other branch of PeriodColumns ignores it.
						return GetPeriodColumns("AS ROW BEGIN", periodProps);
					case "EndColumn":
						return GetPeriodColumns("AS ROW END", periodProps);
					case "HistoryTableSchema":
						return GetSchemaNames(periodProps);
					case "HistoryTableName":
						return GetTableNames(periodProps);
				}
				// Any other property gets no list.
				return null;
			}

			private StandardValuesCollection GetTableNames(TablePeriodProperties periodProps)
			{
				var conn = periodProps.Connection;
				var schemaName = periodProps.HistoryTableSchema;
				// With no schema chosen, no query runs and the list is empty.
				if (!string.IsNullOrEmpty(schemaName))
				{
					var tableListTrl = new TableListTrl($"{conn.TypeTrl.Location}TABLE/{schemaName}", conn);
					// The first field of each returned row gives a table name.
					if (tableListTrl.FastTable.Rows.Count > 0)
						return new StandardValuesCollection(Enumerable.Range(0, tableListTrl.FastTable.Rows.Count).Select(i => tableListTrl.FastTable.Rows[i][0]).ToList());
				}
				return new StandardValuesCollection(null);
			}

			private StandardValuesCollection GetSchemaNames(TablePeriodProperties periodProps)
			{
				var conn = periodProps.Connection;
				var schemaListTrl = new SchemaListTrl($"{conn.TypeTrl.Location}QUEST_SCHEMA_PLACE_HOLDER", conn);
				if (schemaListTrl.FastTable.Rows.Count > 0)
					return new StandardValuesCollection(Enumerable.Range(0, schemaListTrl.FastTable.Rows.Count).Select(i => schemaListTrl.FastTable.Rows[i][0]).ToList());
				return new StandardValuesCollection(null);
			}

			private StandardValuesCollection GetPeriodColumns(string generatedType, TablePeriodProperties periodProps)
			{
				return new StandardValuesCollection(periodProps.PeriodColumns(generatedType).ToList());
			}
		}
		#endregion //StringListConverter
	}
}
