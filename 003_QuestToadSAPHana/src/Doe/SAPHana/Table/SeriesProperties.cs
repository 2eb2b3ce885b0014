/*
 * Holds a table's series settings as an editable property set, either blank for a new table or
 * loaded from an existing table's stored series data. Each field keeps what was last entered,
 * while the toggles IsSeries, IsEquidistant, DefineMinValue, DefineMaxValue and PeriodForSeries
 * decide which dependent properties PropertyFilter accepts and which values GetTableSeries copies
 * into the resulting TableSeries. Column choices are column references built from plain names, and
 * CurrentColumns, which the column pickers name as their source, reads the Columns list, so
 * Columns must be set before the pickers are used.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.SAPHana.Trl.SAPHana.Table;
using Quest.Toad.Trl;

namespace Quest.Toad.SAPHana.Doe.SAPHana.Table
{
	public sealed class SeriesProperties : GlobalizedObject
	{
		private readonly IConnection connection;

		/// <summary>
		/// Set through Columns; CurrentColumns calls Select on it without a null check, so reading
		/// CurrentColumns before it is assigned throws.
		/// </summary>
		private List<ColumnProperties> columns;


		/// <summary>
		/// When false, PropertyFilter rejects every property except IsSeries; GetTableSeries does
		/// not read this field.
		/// </summary>
		private bool isSeries;

		private TrlCollection seriesKey;

		private bool isEquidistant;

		/// <summary>
		/// IncrementBy, MinValue and MaxValue are kept as free text and passed to TableSeries
		/// without parsing.
		/// </summary>
		private string incrementBy;

		private bool missingElementsAllowed;

		private bool defineMinValue;

		private string minValue;

		private bool defineMaxValue;

		private string maxValue;


		/// <summary>
		/// Instants uses InstantColumn; Intervals uses PeriodStartColumn and PeriodEndColumn.
		/// </summary>
		private ValidityPeriodSeriesEnum periodForSeries;

		private ITrl instantColumn;

		private ITrl periodStartColumn;

		private ITrl periodEndColumn;

		public SeriesProperties( IConnection connection )
		{
			this.connection = connection;
		}

		/// <summary>
		/// Takes the table's connection and fills every field from its stored series data, so the
		/// property set starts with the table's current settings.
		/// </summary>
		public SeriesProperties( TableTrl trl )
		{
			this.connection = trl.Connection;
			LoadTrl( trl );
		}

		[GlobalizedName( "Series Table" )]
		[GlobalizedCategory( "Global" )]
		[PropertyOrder( 1 )]
		[GlobalizedDescription( "Specifies whether the column table is series." )]
		[PropertyChange( true )]
		public bool IsSeries
		{
			get { return isSeries; }
			set { isSeries = value; }
		}

		#region Series Properties

		/// <summary>
		/// Gets or sets the series key.
		/// </summary>
		[TrlCollectionEditor( true, "CurrentColumns", TrlDisplayType.Name )]
		[Editor( typeof( TrlCollectionEditor ), typeof( UITypeEditor ) )]
		[GlobalizedName( "Series Key" )]
		[GlobalizedCategory( "Series" )]
		[PropertyChange( true )]
		[PropertyOrder( 1 )]
		[GlobalizedDescription( "One or more columns that uniquely identify a particular series within the table." )]
		public TrlCollection SeriesKey
		{
			get { return seriesKey; }
			set { seriesKey = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether this table is equidistant.
		/// </summary>
		[GlobalizedName( "Equidistant" )]
		[GlobalizedCategory( "Series" )]
		[PropertyOrder( 2 )]
		[GlobalizedDescription( "Specifies whether the table is equidistant." )]
		[PropertyChange( true )]
		public bool IsEquidistant
		{
			get { return isEquidistant; }
			set { isEquidistant = value; }
		}

		/// <summary>
		/// Gets or sets the distance between adjacent elements.
		/// </summary>
		[GlobalizedName( "Increment By" )]
		[GlobalizedCategory( "Series" )]
		[PropertyOrder( 3 )]
		[GlobalizedDescription( "Defines the distance between adjacent elements." )]
		[PropertyChange( false )]
		public string IncrementBy
		{
			get { return incrementBy; }
			set { incrementBy = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether missing elements are allowed.
		/// </summary>
		[GlobalizedName( "Missing Elements Allowed" )]
		[GlobalizedCategory( "Series" )]
		[PropertyOrder( 4 )]
		[GlobalizedDescription( "Indicates whether missing elements are allowed." )]
		[PropertyChange( false )]
		public bool MissingElementsAllowed
		{
			get { return missingElementsAllowed; }
			set { missingElementsAllowed = value; }
		}


		/// <summary>
		/// Gets or sets a value indicating whether to define a min value.
		/// </summary>
		[GlobalizedName( "Define Min Value" )]
		[GlobalizedCategory( "Series" )]
		[PropertyOrder( 5 )]
		[GlobalizedDescription( "Indicates whether min value is defined." )]
		[PropertyChange( true )]
		public bool DefineMinValue
		{
			get { return defineMinValue; }
			set { defineMinValue = value; }
		}

		[GlobalizedName( "Min Value" )]
		[GlobalizedCategory( "Series" )]
		[PropertyOrder( 6 )]
		[GlobalizedDescription( "Defines the min value." )]
		[PropertyChange( false )]
		public string MinValue
		{
			get { return minValue; }
			set { minValue = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether to define a max value.
		/// </summary>
		[GlobalizedName( "Define Max Value" )]
		[GlobalizedCategory( "Series" )]
		[PropertyOrder( 7 )]
		[GlobalizedDescription( "Indicates whether max value is defined." )]
		[PropertyChange( true )]
		public bool DefineMaxValue
		{
			get { return defineMaxValue; }
			set { defineMaxValue = value; }
		}

		[GlobalizedName( "Max Value" )]
		[GlobalizedCategory( "Series" )]
		[PropertyOrder( 8 )]
		[GlobalizedDescription( "Defines the max value." )]
		[PropertyChange( false )]
		public string MaxValue
		{
			get { return maxValue; }
			set { maxValue = value; }
		}

		/// <summary>
		/// Gets or sets whether the series table represents instants or intervals.
		/// </summary>
		[GlobalizedName( "Period for Series" )]
		[GlobalizedCategory( "Series" )]
		[PropertyOrder( 8 )]
		[GlobalizedDescription( "Specifies whether the series table represents instants or intervals." )]
		[PropertyChange( true )]
		public ValidityPeriodSeriesEnum PeriodForSeries
		{
			get { return periodForSeries; }
			set { periodForSeries = value; }
		}

		[TrlEditor( "CurrentColumns", TrlDisplayType.Name )]
		[Editor( typeof( TrlEditor ), typeof( UITypeEditor ) )]
		[GlobalizedName( "Instant Column" )]
		[GlobalizedCategory( "Series" )]
		[PropertyChange( false )]
		[PropertyOrder( 10 )]
		[GlobalizedDescription( "Single period column representing the period of time that the row applies to." )]
		public ITrl InstantColumn
		{
			get { return instantColumn; }
			set { instantColumn = value; }
		}

		/// <summary>
		/// ExcludedStartColumns is named here as a string and holds the current end column's name;
		/// the end-column picker below names ExcludedEndColumns, which holds the start column.
		/// </summary>
		[TrlEditor( "CurrentColumns", TrlDisplayType.Name, false, false, "ExcludedStartColumns" )]
		[Editor( typeof( TrlEditor ), typeof( UITypeEditor ) )]
		[GlobalizedName( "Period Start Column" )]
		[GlobalizedCategory( "Series" )]
		[PropertyChange( false )]
		[PropertyOrder( 11 )]
		[GlobalizedDescription( "Defines column representing start of the interval for validity period." )]
		public ITrl PeriodStartColumn
		{
			get { return periodStartColumn; }
			set { periodStartColumn = value; }
		}

		[TrlEditor( "CurrentColumns", TrlDisplayType.Name, false, false, "ExcludedEndColumns" )]
		[Editor( typeof( TrlEditor ), typeof( UITypeEditor ) )]
		[GlobalizedName( "Period End Column" )]
		[GlobalizedCategory( "Series" )]
		[PropertyChange( false )]
		[PropertyOrder( 12 )]
		[GlobalizedDescription( "Defines column representing end of the interval for validity period." )]
		public ITrl PeriodEndColumn
		{
			get { return periodEndColumn; }
			set { periodEndColumn = value; }
		}

		[Browsable( false )]
		public TrlCollection CurrentColumns
		{
			// Rebuilt on every read from the names in Columns, skipping empty names, so it follows
			// the current column list.
			get { return GenerateColumnsFromNames( columns.Select( x => x.ColumnName ) ); }
		}

		[Browsable( false )]
		public List<string> ExcludedStartColumns
		{
			// When the other period column is unset, the list holds the literal text (none)
			// instead of a name.
			get { return GetExcludeList( periodEndColumn ); }
		}

		[Browsable( false )]
		public List<string> ExcludedEndColumns
		{
			get { return GetExcludeList( periodStartColumn ); }
		}

		#endregion

		[Browsable( false )]
		public List<ColumnProperties> Columns
		{
			get { return columns; }
			set { columns = value; }
		}

		/// <summary>
		/// Values whose toggle is off become null or false instead of the held text, so entries
		/// left in filtered-out fields never reach the result; for example, with IsEquidistant
		/// false and IncrementBy 10, IncrementBy comes out null and IsMissingAllowed false.
		/// </summary>
		public TableSeries GetTableSeries()
		{
			var series = new TableSeries();

			// A null or empty key collection becomes null rather than an empty list.
			if( seriesKey != null && seriesKey.Count > 0 )
			{
				series.KeyColumns = seriesKey.Select( x => x.Name ).ToList();
			}
			else
			{
				series.KeyColumns = null;
			}
			series.IsEquidistant = isEquidistant;
			series.IsInstant = periodForSeries == ValidityPeriodSeriesEnum.Instants;

			if( isEquidistant )
			{
				series.IncrementBy = incrementBy;
				series.IsMissingAllowed = missingElementsAllowed;
			}
			else
			{
				series.IncrementBy = null;
				series.IsMissingAllowed = false;
			}
			// Only the columns matching PeriodForSeries are copied and the others are nulled; an
			// unset column picker gives a null name.
			if( periodForSeries == ValidityPeriodSeriesEnum.Instants )
			{
				series.PeriodInstantColumn = instantColumn != null ? instantColumn.Name : null;
				series.PeriodStartColumn = null;
				series.PeriodEndColumn = null;
			}
			else
			{
				series.PeriodInstantColumn = null;
				series.PeriodStartColumn = periodStartColumn != null ? periodStartColumn.Name : null;
				series.PeriodEndColumn = periodEndColumn != null ? periodEndColumn.Name : null;
			}
			if( defineMinValue )
			{
				series.MinValue = minValue;
			}
			else
			{
				series.MinValue = null;
			}
			if( defineMaxValue )
			{
				series.MaxValue = maxValue;
			}
			else
			{
				series.MaxValue = null;
			}

			return series;
		}

		/// <summary>
		/// Appends TEMP/ and the encoded name to the connection's type location to form the
		/// reference; a null or empty name gives null.
		/// </summary>
		private ITrl GenerateColumnFromName( string columnName )
		{
			if( !string.IsNullOrEmpty( columnName ) )
			{
				return new BaseSqlTrl( connection.TypeTrl.Location + "TEMP/" + TrlParser.Encode( columnName ) );
			}
			else
			{
				return null;
			}
		}

		private TrlCollection GenerateColumnsFromNames( IEnumerable<string> columnNames )
		{
			var trlCollection = new TrlCollection();

			// Null or empty names are skipped, so the result can be shorter than the input; the
			// input sequence itself must not be null.
			foreach( string s in columnNames )
			{
				if( !string.IsNullOrEmpty( s ) )
				{
					trlCollection.Add( GenerateColumnFromName( s ) );
				}
			}

			return trlCollection;
		}

		/// <summary>
		/// The define flags come from whether the stored min and max values are non-empty, so an
		/// empty bound still comes out null from GetTableSeries after loading. IsInstant true maps
		/// to Instants and false to Intervals.
		/// </summary>
		private void LoadTrl( TableTrl trl )
		{
			this.isSeries = trl.TableData.IsSeriesTable;
			this.seriesKey = GenerateColumnsFromNames( trl.TableData.Series.KeyColumns );
			this.isEquidistant = trl.TableData.Series.IsEquidistant;
			this.incrementBy = trl.TableData.Series.IncrementBy;
			this.missingElementsAllowed = trl.TableData.Series.IsMissingAllowed;
			this.defineMinValue = !string.IsNullOrEmpty( trl.TableData.Series.MinValue );
			this.minValue = trl.TableData.Series.MinValue;
			this.defineMaxValue = !string.IsNullOrEmpty( trl.TableData.Series.MaxValue );
			this.maxValue = trl.TableData.Series.MaxValue;
			this.periodForSeries = trl.TableData.Series.IsInstant ? ValidityPeriodSeriesEnum.Instants : ValidityPeriodSeriesEnum.Intervals;
			this.instantColumn = GenerateColumnFromName( trl.TableData.Series.PeriodInstantColumn );
			this.periodStartColumn = GenerateColumnFromName( trl.TableData.Series.PeriodStartColumn );
			this.periodEndColumn = GenerateColumnFromName( trl.TableData.Series.PeriodEndColumn );
		}

		private List<string> GetExcludeList( ITrl trl )
		{
			List<string> strings = new List<string>();
			if( trl != null )
			{
				strings.Add( trl.Name );
			}
			else
			{
				strings.Add( "(none)" );
			}
			return strings;
		}

		/// <summary>
		/// Returns false for every property except IsSeries while IsSeries is off. While it is on,
		/// IncrementBy and MissingElementsAllowed follow IsEquidistant, MinValue and MaxValue
		/// follow their define flags, InstantColumn needs Instants, the start and end columns need
		/// Intervals, and every other property returns true.
		/// </summary>
		protected override bool PropertyFilter( PropertyDescriptor oProp )
		{
			if( oProp.Name == "IsSeries" || this.isSeries )
			{
				switch( oProp.Name )
				{
					case "IncrementBy":
					case "MissingElementsAllowed":
						{
							return this.isEquidistant;
						}
					case "MinValue":
						{
							return this.defineMinValue;
						}
					case "MaxValue":
						{
							return this.defineMaxValue;
						}
					case "InstantColumn":
						{
							return this.periodForSeries == ValidityPeriodSeriesEnum.Instants;
						}
					case "PeriodStartColumn":
					case "PeriodEndColumn":
						{
							return this.periodForSeries == ValidityPeriodSeriesEnum.Intervals;
						}
				}
				return true;
			}
			else
			{
				return false;
			}
		}

		protected override bool ForceReadOnly( PropertyDescriptor oProp )
		{
			return base.ForceReadOnly( oProp );
		}
	}
}
