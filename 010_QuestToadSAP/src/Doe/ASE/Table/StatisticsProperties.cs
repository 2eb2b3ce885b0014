/*
 * Collects the options for an update statistics or update index statistics run on one table, for
 * display in a property grid through GlobalizedObject. The table constructor sets the defaults.
 * The table-and-index constructor also fixes the index and locks it. The column, index and
 * partition lists are fetched from the table's connection on first read and then cached. Setting
 * Index resets Partition and reloads that index's partitions. The ForceReadOnly and PropertyFilter
 * overrides decide which properties are editable and which are listed, based on
 * UpdateIndexStatistics, Index, Columns and the server version.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.SAP.Trl.ASE.Table;
using Quest.Toad.SAP.Trl.ASE.Index;
using Quest.Toad.SAP.Trl.ASE.Partition;
using Quest.Toad.SAP.SQL;
using Name = Quest.Toad.GlobalizedProperties.GlobalizedNameAttribute;
using GC = Quest.Toad.GlobalizedProperties.GlobalizedCategoryAttribute;
using GD = Quest.Toad.GlobalizedProperties.GlobalizedDescriptionAttribute;

namespace Quest.Toad.SAP.Doe.ASE.Table
{
	#region StatisticsProperties
	public sealed class StatisticsProperties : GlobalizedObject
	{
		/// <summary>
		/// Taken from the table; every list query and every version check in PropertyFilter goes
		/// through this connection.
		/// </summary>
		private readonly IConnection _connection;
		private readonly TableTrl _tableTrl;
		// Use for Table
		private TrlCollection _columnTrls;
		private TrlCollection _indexes;
		private TrlCollection _tablePartitions;
		// Use for Index
		private ITrl _indexTrl;
		/// <summary>
		/// Partitions of the currently chosen index; the Index setter replaces it, and it is null
		/// while no index is chosen.
		/// </summary>
		private TrlCollection _indexPartitions;
		/// <summary>
		/// Set only by the table-and-index constructor, so only that form locks the Index property.
		/// </summary>
		private bool _indexReadOnly;

		/// <summary>
		/// The table constructor dereferences trl for its connection, so a null table fails here.
		/// HistogramStep starts at 20 and the numeric options start at 0; the Sampling description
		/// treats 0 as omitting that setting.
		/// </summary>
		public StatisticsProperties(TableTrl trl)
		{
			this._tableTrl = trl;
			this._connection = trl.Connection;
			this.UpdateIndexStatistics = false;
			this.Hashing = HashingEnum.NoHashing;
			this.HistogramStep = 20;
			this.MaxResourceGranularity = 0;
			this.Sampling = 0;
			this.Consumers = 0;
			this.HistogramTuningFactor = 0;
			this.AutomaticUpdateThreshold = 0;
		}

		/// <summary>
		/// Chaining runs the table defaults first. _indexTrl is then assigned directly, bypassing
		/// the Index setter, so _indexPartitions stays null and the Partitions getter loads it on
		/// demand.
		/// </summary>
		public StatisticsProperties(TableTrl tableTrl, IndexTrl indexTrl) : this(tableTrl)
		{
			this._indexTrl = indexTrl;
			this._indexReadOnly = true;
		}

		#region Public properties
		[Name("Table Name"), PropertyOrder(1), GC("General")]
		public string TableName 
		{
			get { return _tableTrl != null ? _tableTrl.Name : string.Empty; }
		}

		[Name("Use 'Update Index Statistics'"), PropertyChange(true), PropertyOrder(2), 
		 GC("General"), GD("Uses 'Update Index Statistics' and specifies that statistics for all columns in an index are to be updated.")]
		public bool UpdateIndexStatistics { get; set; }

		[Name("Columns"), GD("Columns the Statistics are to be updated."), GC("General"), 
		 TrlCollectionEditor(true, "TableColumns", TrlDisplayType.None), PropertyChange(true), PropertyOrder(3), 
		 Editor(typeof(TrlCollectionEditor), typeof(UITypeEditor))]
		public TrlCollection Columns { get; set; }

		[Name("Index"), GD("The name of the index to be updated. If an index name is not specified, the distribution statistics for all the indexes in the specified table are updated."), GC("General"), 
		 TrlCollectionEditor(true, "Indexes", TrlDisplayType.None, false), Editor(typeof(TrlEditor), typeof(UITypeEditor)), PropertyChange(true), PropertyOrder(4)]
		public ITrl Index
		{
			get { return _indexTrl; }
			set
			{
				// Partition is cleared only when a different index is chosen, because a partition
				// picked for the old index is not in the new list. Reassigning the same index
				// keeps Partition but still re-queries the partitions.
				if (_indexTrl != value)
					Partition = null;
				_indexTrl = value;
				if (_indexTrl != null)
				{
					_indexPartitions =
						(new PartitionListTrl(
							 _tableTrl.Parser.Schema, _connection, PartitionListTrl.ListIndexPartitions,
							 _tableTrl.Name, _tableTrl.TableData.Owner, _indexTrl.Name))
							.GetTrls();
				}
				else
				{
					// Clearing the index empties its partition list, so Partitions falls back to
					// the table's partitions.
					_indexPartitions = null;
					Partition = null;
				}
			}
		}

		[Name("Partition"), GD("Name of the partition to be updated. If an Index is specified a list of Partitions for the Index is displayed."), GC("General"), 
		 TrlCollectionEditor(true, "Partitions", TrlDisplayType.None, false), Editor(typeof(TrlEditor), typeof(UITypeEditor)), PropertyOrder(5)]
		public ITrl Partition { get; set; }

		[Name("Histogram Step"), GD("Specifies the number of histogram steps. The default value is 20, for columns where no statistics exist. If you need to change the default for the this, use sp_configure. If statistics for a column already exist in sysstatistics, the default value is the current number of steps."), GC("General"), 
		 PropertyOrder(7)]
		public int HistogramStep { get; set; }

		[Name("Consumers"), GD("Specifies the number of consumer processes to be used for a sort when column_list is provided and parallel query processing is enabled."), GC("General"), 
		 PropertyOrder(8)]
		public int Consumers { get; set; }

		[Name("Sampling"), GD("Specifies the percentage of the column to be randomly sampled in order to gather statistics. The value for N is any number between 1 and 100 (0 to omit this setting)"), GC("General"), 
		 PropertyOrder(9)]
		public int Sampling { get; set; }

		[Name("Hashing"), GD("Indicates the level of hash-based statistics update statistics gathers. One of:\r\nno_hashing – (the default) update [index] statistics uses the algorithm from SAP ASE versions earlier than 15.7, gathering sort-based statistics.\r\npartial_hashing – update [index] statistics uses the algorithm for columns with fewer than 65536 unique values. If update statistics encounters unique column counts that are greater than or equal to the 65536 threshold, it uses an extra scan with a sort.\r\nhashing – update statistics uses low-domain and high-domain hashing to create the histograms."), GC("General"), 
		 PropertyOrder(10)]
		public HashingEnum Hashing { get; set; }

		[Name("Max Resource Granularity"), GD("Limits the amount of tempdb buffer cache."), GC("General"), 
		 PropertyOrder(11)]
		public int MaxResourceGranularity { get; set; }

		[Name("Histogram Tuning Factor"), GD("Determines update [index] statistics’s distribution granularity."), GC("General"), 
		 PropertyOrder(12)]
		public int HistogramTuningFactor { get; set; }

		[Name("Automatic Update Threshold"), GD("Update Statistics only when datachange threshold is reached"), GC("General"), 
		 PropertyOrder(13)]
		public int AutomaticUpdateThreshold { get; set; }

		[Browsable(false)]
		public TrlCollection TableColumns
		{
			// The table's columns are read once; later reads return the same collection.
			get { return _columnTrls ?? (_columnTrls = _tableTrl.GetColumnTrls()); }
		}

		[Browsable(false)]
		public TrlCollection Indexes
		{
			get
			{
				// Indexes are listed by table name and owner and queried only on the first read.
				return _indexes ??
						(_indexes = 
							(new IndexListTrl(
								 _tableTrl.Parser.Schema, _connection, InitSql.ListIndexesForTable,
								 _tableTrl.Name, _tableTrl.TableData.Owner)).GetTrls());
			}
		}

		[Browsable(false)]
		public TrlCollection Partitions
		{
			get
			{
				// The list depends on whether Index is set. With an index, its partitions are
				// returned; without one, the table's. The two caches are kept separately, so
				// switching back to no index reuses the table list without a new query.
				TrlCollection col = null;
				if (_indexTrl != null)
				{
					if (_indexPartitions == null)
					{
						_indexPartitions =
							(new PartitionListTrl(
								 _tableTrl.Parser.Schema, _connection, PartitionListTrl.ListIndexPartitions, _tableTrl.Name,
								 _tableTrl.TableData.Owner, Index.Name)).GetTrls();
					}
					col = _indexPartitions;
				}
				else
				{
					if (_tablePartitions == null)
					{
						_tablePartitions =
							(new PartitionListTrl(
								 _tableTrl.Parser.Schema, _connection, PartitionListTrl.ListTablePartitions, _tableTrl.Name,
								 _tableTrl.TableData.Owner)).GetTrls();
					}
					col = _tablePartitions;
				}
		
				return col;
			}
		}

		[Browsable(false)]
		public TableTrl TableTrl
		{
			get { return _tableTrl; }
		}
		#endregion

		/// <summary>
		/// TableName is always read-only. Index is read-only only when this object was built for a
		/// specific index.
		/// </summary>
		protected override bool ForceReadOnly(PropertyDescriptor oProp)
		{
			switch (oProp.Name)
			{
				case "TableName":
					return true;
				case "Index":
					return _indexReadOnly;
			}

			return false;
		}

		/// <summary>
		/// Returning true keeps a property in the grid. With UpdateIndexStatistics off, no Index
		/// and two chosen columns, both Columns and Consumers are shown; choosing an index hides
		/// both.
		/// </summary>
		protected override bool PropertyFilter(PropertyDescriptor oProp)
		{
			switch (oProp.Name)
			{
				case "Columns":
					return !UpdateIndexStatistics && Index == null;
				case "Consumers":
					// Consumers also needs at least one chosen column.
					return !UpdateIndexStatistics && Index == null && Columns != null && Columns.Count > 0; 
				case "Hashing":
				case "MaxResourceGranularity":
				case "HistogramTuningFactor":
					// On a 15.7 server this is false, so these three options are hidden, while
					// Partition and AutomaticUpdateThreshold, which need 15.5, stay visible.
					return _connection.Version >= new DatabaseVersion("16.0");
				case "Partition":
				case "AutomaticUpdateThreshold":
					return _connection.Version >= new DatabaseVersion("15.5");
				default:
					return true;
			}
		}
	}
	#endregion
}
