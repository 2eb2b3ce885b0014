/*
 * Loads DB2 catalog statistics for one table into memory: table-level counters, per-column
 * statistics with their distribution rows, and per-index statistics. Each Load method builds its
 * version-tagged query once into a static Sql shared by all instances, binds the table's schema
 * and name from tableTrl.Parser, reads the result through a SqlTrl, and copies the columns into
 * fields or new child objects. The distribution rows are fetched with a separate query per column
 * through ExecuteQuery. Clone and the Compare methods then let two loaded snapshots be copied and
 * checked for a matching column layout, and IndexMap pairs an index from one side with its
 * counterpart.
 */
using System;
using System.Collections.Generic;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Wizards.CatalogStatsWizard
{
	/// <summary>
	/// Pairs an index's statistics from the table with the matching index from another loaded set;
	/// either side may be null.
	/// </summary>
	public class IndexMap
	{
		public IndexStats tableIndex;
		public IndexStats loadedIndex;

		public IndexMap(IndexStats tableIndex, IndexStats loadedIndex)
		{
			this.tableIndex  = tableIndex;
			this.loadedIndex = loadedIndex;
		}

		/// <summary>
		/// A null side prints as empty text, since a null string in concatenation becomes "", so a
		/// pair with no loaded index gives "X -&gt; ".
		/// </summary>
		public override string ToString()
		{
			return tableIndex?.ToString() + " -> " + loadedIndex?.ToString();
		}
	}

	public sealed class TableStats
	{
		#region Fields
		private readonly TableTrl tableTrl;
		private long  card;
		private long  fPages;
		private long  nPages;
		private long  overflow;
		private long  activeBlocks;
		private bool  clustered;
		private short avgCompressedRowSize;
		private float avgCompressionRatio;
		private float pctRowsCompressed;
		private short pctPagesSaved;
		/// <summary>
		/// Both lists are only appended to by the Load methods and never cleared, so calling
		/// LoadColumnStats or LoadIndexStats twice on one instance adds a second set of entries.
		/// </summary>
		private List<ColumnStats> columnsStats;
		private List<IndexStats>  indexStats;
		private readonly IConnection connection;
		
		// Sql
		private static Sql sqlTableStats  = null;
		/// <summary>
		/// These static Sql objects are shared by every TableStats instance; each is built on the
		/// first call to its Load method and reused afterwards.
		/// </summary>
		private static Sql sqlColumnStats = null;
		private static Sql sqlIndexStats  = null;
		#endregion

		#region Constructor
		public TableStats(TableTrl trl, IConnection connection)
		{
			tableTrl          = trl;
			this.connection   = connection;
			columnsStats      = new List<ColumnStats>();
			indexStats        = new List<IndexStats>();
		}

		/// <summary>
		/// This constructor leaves tableTrl, connection and both lists null, so the Load methods,
		/// Clone and the Compare methods need an instance made with the other constructor.
		/// </summary>
		public TableStats()
		{
		}
		#endregion
		
		#region Properties
		public TableTrl TableTrl
		{
			get { return tableTrl; }
		}

		public IConnection Connection
		{
			get { return connection; }
		}

		public long Card
		{
			get { return card; }
			set { card = value; }
		}

		public long FPages
		{
			get { return fPages; }
			set { fPages = value; }
		}

		public long NPages
		{
			get { return nPages; }
			set { nPages = value; }
		}

		public long Overflow
		{
			get { return overflow; }
			set { overflow = value; }
		}

		public bool Clustered
		{
			get { return clustered; }
			set { clustered = value; }
		}

		public long ActiveBlocks
		{
			get { return activeBlocks; }
			set { activeBlocks = value; }
		}

		public short AvgCompressedRowSize
		{
			get { return avgCompressedRowSize; }
			set { avgCompressedRowSize = value; }
		}

		public float AvgCompressionRatio
		{
			get { return avgCompressionRatio; }
			set { avgCompressionRatio = value; }
		}

		public float PctRowsCompressed
		{
			get { return pctRowsCompressed; }
			set { pctRowsCompressed = value; }
		}

		public short PctPagesSaved
		{
			get { return pctPagesSaved; }
			set { pctPagesSaved = value; }
		}

		public List<IndexStats> IndexStats
		{
			get { return indexStats; }
			set { indexStats = value; }
		}

		public List<ColumnStats> ColumnsStats
		{
			get { return columnsStats; }
			set { columnsStats = value; }
		}
		#endregion

		#region Methods
		/// <summary>
		/// Fills the table-level fields from Syscat.Tables for this table. The fields change only
		/// when the query returns exactly one row; with zero or several rows they keep their
		/// earlier values.
		/// </summary>
		public void LoadTableStats()
		{
			string tableLocation = tableTrl.Location + "/STATISTICS/UPDATE";
			SqlTrl sqlTrl = new SqlTrl(tableLocation, Connection);

			if (sqlTableStats == null)
			{
				sqlTableStats = new Sql(typeof(SqlTrl),
				                        "TableStatistics",
				                        "Table Statistics",
					@"
select CARD, FPAGES, NPAGES, OVERFLOW, CLUSTERED, ACTIVE_BLOCKS 
  from Syscat.Tables 
 where TabSchema = ? and TabName = ? for fetch only with ur", "DB2", "8.1");
				// Registers a second variant tagged DB2 9.0 that also selects the four compression
				// columns, which are read below only for V9 and later connections.
				sqlTableStats.Add(
					@"
select CARD, FPAGES, NPAGES, OVERFLOW, CLUSTERED, ACTIVE_BLOCKS, AVGCOMPRESSEDROWSIZE,
       AVGROWCOMPRESSIONRATIO, PCTROWSCOMPRESSED, PCTPAGESSAVED  
  from Syscat.Tables 
 where TabSchema = ? and TabName = ? for fetch only with ur", "DB2", "9.0");
			}
			sqlTrl.Sql = sqlTableStats;
			sqlTrl.Parameters = new object[] { tableTrl.Parser.Schema, tableTrl.Parser.DatabaseObject };

			// InvalidateCache is called before FastTable is read, on every load.
			sqlTrl.InvalidateCache();
			FastTable result = sqlTrl.FastTable;
			if (result.Rows.Count == 1)
			{
				FastRow row = result.Rows[0];
				card	    = Convert.ToInt64(row["CARD"]);
				fPages	    = Convert.ToInt64(row["FPAGES"]);
				nPages	    = Convert.ToInt64(row["NPAGES"]);
				overflow	= Convert.ToInt64(row["OVERFLOW"]);
				activeBlocks= Convert.ToInt64(row["ACTIVE_BLOCKS"]);
				// True only when CLUSTERED is non-null and its text is exactly "Y"; a null or any
				// other value, such as "N", gives false.
				clustered   = row["CLUSTERED"] != DBNull.Value && row["CLUSTERED"].ToString().Equals("Y");
				if (connection.Version >= Constants.Versions.V9)
				{
					avgCompressedRowSize= Convert.ToInt16(row["AVGCOMPRESSEDROWSIZE"]);
					avgCompressionRatio = Convert.ToSingle(row["AVGROWCOMPRESSIONRATIO"]);
					pctRowsCompressed   = Convert.ToSingle(row["PCTROWSCOMPRESSED"]);
					pctPagesSaved       = Convert.ToInt16(row["PCTPAGESSAVED"]);
				}
			}
		}

		/// <summary>
		/// Builds one ColumnStats per row of Syscat.Columns, in COLNO order, and for each one runs
		/// a second query against Sysstat.ColDist to attach its distribution rows.
		/// </summary>
		public void LoadColumnStats()
		{
			// Placeholders are filled by string.Format with values passed through EscapeLiteral,
			// because this query goes through ExecuteQuery as plain text rather than with bound
			// parameters.
			string sqlColDist =
				@"
select COLNAME, TYPE, SEQNO, COLVALUE, VALCOUNT, DISTCOUNT 
  from Sysstat.ColDist 
 where TabSchema = '{0}' and TabName = '{1}' and ColName = '{2}' 
for fetch only with ur";
			string location   = tableTrl.Location + "/COLUMNS/STATISTICS/UPDATE";
			SqlTrl sqlTrl     = new SqlTrl(location, Connection);

			if (sqlColumnStats == null)
			{
				sqlColumnStats = new Sql(typeof(SqlTrl),
					"ColumnStatistics",
					"Column Statistics",
					@"
select COLNAME, COLNO, TYPENAME, LENGTH, SCALE, NULLS, 
       COLCARD, AVGCOLLEN, HIGH2KEY, LOW2KEY, NUMNULLS, SUB_COUNT, SUB_DELIM_LENGTH 
  from Syscat.Columns 
 where TabSchema = ? and TabName = ? 
 order by COLNO 
for fetch only with ur", 
					"DB2",
					"8.1");
				sqlColumnStats.Add(
					@"
select COLNAME, COLNO, TYPENAME, LENGTH, SCALE, NULLS, 
       COLCARD, AVGCOLLEN, HIGH2KEY, LOW2KEY, NUMNULLS, SUB_COUNT, SUB_DELIM_LENGTH,
       SUB_COUNT, SUB_DELIM_LENGTH 
  from Syscat.Columns 
 where TabSchema = ? and TabName = ? 
 order by COLNO 
for fetch only with ur",
					"DB2",
					"9.0");
				sqlColumnStats.Add(
					@"
select COLNAME, COLNO, TYPENAME, LENGTH, SCALE, NULLS, 
       COLCARD, AVGCOLLEN, HIGH2KEY, LOW2KEY, NUMNULLS, SUB_COUNT, SUB_DELIM_LENGTH,
       SUB_COUNT, SUB_DELIM_LENGTH, AVGCOLLENCHAR 
  from Syscat.Columns 
 where TabSchema = ? and TabName = ? 
 order by COLNO 
for fetch only with ur",
					"DB2",
					"9.5");
			}
			sqlTrl.Sql = sqlColumnStats;
			sqlTrl.Parameters = new object[] { tableTrl.Parser.Schema, tableTrl.Parser.DatabaseObject };
			sqlTrl.InvalidateCache();
			FastTable result = sqlTrl.FastTable;
			foreach (FastRow row in result.Rows)
			{
				// The direct casts unbox, so each value must already have exactly the cast's type;
				// a DBNull or a differently typed value throws InvalidCastException. The last
				// three arguments start at 0 and are set below only for the connection versions
				// that select those columns.
				ColumnStats colStat = new ColumnStats(tableTrl,
				  /* colName    */ row["COLNAME"].ToString(),
				  /* colNo      */ (short)  row["COLNO"],
				  /* typeName   */ row["TYPENAME"].ToString(),
				  /* length     */ (int)    row["LENGTH"],
				  /* scale      */ (short)  row["SCALE"],
				  /* nulls      */ row["NULLS"].ToString(),
				  /* colCard    */ (long)   row["COLCARD"],
				  /* avgColLen  */ (int)    row["AVGCOLLEN"],
				  /* highKey    */ row["HIGH2KEY"].ToString(),
				  /* lowKey     */ row["LOW2KEY"].ToString(),
				  /* numNulls   */ (long)   row["NUMNULLS"], 0, 0, 0);
				if (connection.Version >= Constants.Versions.V9)
				{
					colStat.SubCount = Convert.ToInt16(row["SUB_COUNT"]);
					colStat.SubDelimLength = Convert.ToInt16(row["SUB_DELIM_LENGTH"]);
				}
				// Connections at V95 or later also read AVGCOLLENCHAR, which only the 9.5 variant
				// selects.
				if (connection.Version >= Constants.Versions.V95)
				{
					colStat.SubCount = Convert.ToInt16(row["SUB_COUNT"]);
					colStat.SubDelimLength = Convert.ToInt16(row["SUB_DELIM_LENGTH"]);
					colStat.AvgColLenChar  = Convert.ToInt32(row["AVGCOLLENCHAR"]);
				}
				// Example: a column named A'B becomes 'A''B' in the query text, so the quote stays
				// inside the literal.
				string sql = string.Format(sqlColDist, EscapeLiteral(tableTrl.Parser.Schema), EscapeLiteral(tableTrl.Parser.DatabaseObject), EscapeLiteral(colStat.ColumnName));
				FastTable resultDist = ExecuteQuery(sql);
				foreach (FastRow rowdist in resultDist.Rows)
				{
					// The raw TYPE code is passed through ColDist.DecodeType and the returned text
					// is stored in the ColDist.
					string value = ColDist.DecodeType(rowdist["TYPE"].ToString());
					ColDist colDist = new ColDist(colStat,
					  /* colName   */ rowdist["COLNAME"].ToString(),
					  /* type      */ value,
					  /* seqNo     */ (short)  rowdist["SEQNO"],
					  /* colValue  */ rowdist["COLVALUE"].ToString(),
					  /* valCount  */ (long)   rowdist["VALCOUNT"],
					  /* distCount */ (rowdist["DISTCOUNT"] is DBNull) ? 0 : (long) rowdist["DISTCOUNT"]);
					colStat.ColumnDist.Add(colDist);
				}
				columnsStats.Add(colStat);
			}
		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal; null stays
		/// null, which string.Format then writes as empty text.
		/// </summary>
		private static string EscapeLiteral(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// Builds one IndexStats per row of SYSSTAT.INDEXES for this table and loads each index's
		/// columns before adding it to the list.
		/// </summary>
		public void LoadIndexStats()
		{
			string location = tableTrl.Location + "/INDEXESSTATISTICS/UPDATE";
			SqlTrl sqlTrl   = new SqlTrl(location, Connection);

			if (sqlIndexStats == null)
			{
				sqlIndexStats = new Sql(typeof(SqlTrl),
				                        "TableIndexStatistics",
				                        "Table Index Statistics",
					@"
select INDSCHEMA, INDNAME, NLEAF, NLEVELS, 
       FIRSTKEYCARD, FIRST2KEYCARD, FIRST3KEYCARD, FIRST4KEYCARD,
       FULLKEYCARD, CLUSTERRATIO, CLUSTERFACTOR, SEQUENTIAL_PAGES, DENSITY,
       PAGE_FETCH_PAIRS, NUMRIDS, NUMRIDS_DELETED, NUM_EMPTY_LEAFS,
       AVERAGE_RANDOM_FETCH_PAGES, AVERAGE_RANDOM_PAGES, AVERAGE_SEQUENCE_GAP,
       AVERAGE_SEQUENCE_FETCH_GAP, AVERAGE_SEQUENCE_PAGES, AVERAGE_SEQUENCE_FETCH_PAGES
  from SYSSTAT.INDEXES 
 where TabSchema = ? and TabName = ? 
for fetch only with ur",
				                        "DB2",
				                        "8.1");
				sqlIndexStats.Add(
					@"
select INDSCHEMA, INDNAME, NLEAF, NLEVELS, 
       FIRSTKEYCARD, FIRST2KEYCARD, FIRST3KEYCARD, FIRST4KEYCARD,
       FULLKEYCARD, CLUSTERRATIO, CLUSTERFACTOR, SEQUENTIAL_PAGES, DENSITY,
       PAGE_FETCH_PAIRS, NUMRIDS, NUMRIDS_DELETED, NUM_EMPTY_LEAFS,
       AVERAGE_RANDOM_FETCH_PAGES, AVERAGE_RANDOM_PAGES, AVERAGE_SEQUENCE_GAP,
       AVERAGE_SEQUENCE_FETCH_GAP, AVERAGE_SEQUENCE_PAGES, AVERAGE_SEQUENCE_FETCH_PAGES,
       AVGPARTITION_CLUSTERRATIO, AVGPARTITION_CLUSTERFACTOR, AVGPARTITION_PAGE_FETCH_PAIRS,
       DATAPARTITION_CLUSTERFACTOR, INDCARD
  from SYSSTAT.INDEXES 
 where TabSchema = ? and TabName = ? 
for fetch only with ur",
					"DB2",
					"9.0");
			}
			sqlTrl.Sql = sqlIndexStats;
			sqlTrl.Parameters = new object[] { tableTrl.Parser.Schema, tableTrl.Parser.DatabaseObject };
			sqlTrl.InvalidateCache();
			FastTable result = sqlTrl.FastTable;

			foreach (FastRow row in result.Rows)
			{
				IndexStats indexStat = new IndexStats(tableTrl, row["INDNAME"].ToString(), row["INDSCHEMA"].ToString());
				indexStat.NLeaf                   = Convert.ToInt64(row["NLEAF"]);
				indexStat.NLevels                 = Convert.ToInt16(row["NLEVELS"]);
				indexStat.FirstKeyCard            = Convert.ToInt64(row["FIRSTKEYCARD"]);
				indexStat.First2KeyCard           = Convert.ToInt64(row["FIRST2KEYCARD"]);
				indexStat.First3KeyCard           = Convert.ToInt64(row["FIRST3KEYCARD"]);
				indexStat.First4KeyCard           = Convert.ToInt64(row["FIRST4KEYCARD"]);
				indexStat.FullKeyCard             = Convert.ToInt64(row["FULLKEYCARD"]);
				indexStat.ClusterRatio            = Convert.ToInt16(row["CLUSTERRATIO"]);
				indexStat.ClusterFactor           = Convert.ToSingle(row["CLUSTERFACTOR"]);
				indexStat.SequentialPages         = Convert.ToInt64(row["SEQUENTIAL_PAGES"]);
				indexStat.Density                 = Convert.ToInt32(row["DENSITY"]);
				indexStat.PageFetchPairs          = row["PAGE_FETCH_PAIRS"].ToString();
				indexStat.Numrids                 = Convert.ToInt64(row["NUMRIDS"]);
				indexStat.NumridsDeleted          = Convert.ToInt64(row["NUMRIDS_DELETED"]);
				indexStat.NumEmptyLeafs           = Convert.ToInt64(row["NUM_EMPTY_LEAFS"]);
				indexStat.AverageRandomFetchPages = Convert.ToDouble(row["AVERAGE_RANDOM_FETCH_PAGES"]);
				indexStat.AverageRandomPages      = Convert.ToSingle(row["AVERAGE_RANDOM_PAGES"]);
				indexStat.AverageSequenceGap      = Convert.ToSingle(row["AVERAGE_SEQUENCE_GAP"]);
				indexStat.AverageSequenceFetchGap = Convert.ToSingle(row["AVERAGE_SEQUENCE_FETCH_GAP"]);
				indexStat.AverageSequencePages    = Convert.ToSingle(row["AVERAGE_SEQUENCE_PAGES"]);
				indexStat.AverageSequenceFetchPages= Convert.ToSingle(row["AVERAGE_SEQUENCE_FETCH_PAGES"]);
				// The partition and INDCARD columns are selected only by the 9.0 variant, so they
				// are read only on V9 and later connections; earlier connections leave those
				// properties unset.
				if (connection.Version >= Constants.Versions.V9)
				{
					indexStat.AvgPartitionClusterRatio    = Convert.ToInt16(row["AVGPARTITION_CLUSTERRATIO"]);
					indexStat.AvgPartitionClusterFactor   = Convert.ToSingle(row["AVGPARTITION_CLUSTERFACTOR"]);
					indexStat.AvgPartitionPageFetchPairs  = row["AVGPARTITION_PAGE_FETCH_PAIRS"].ToString();
					indexStat.DataPartitionClusterFactor  = Convert.ToSingle(row["DATAPARTITION_CLUSTERFACTOR"]);
					indexStat.IndCard                     = Convert.ToInt64(row["INDCARD"]);
				}
				// Each index loads its own columns here, once per row, before it is added to the
				// list.
				indexStat.LoadIndexColumns();
				IndexStats.Add(indexStat);
			}
		}

		/// <summary>
		/// Runs one statement on a connection taken from Connection.Db, rolls back and throws the
		/// statement's exception if it failed, otherwise commits and returns the result cast to
		/// FastTable. The finally block releases the connection on both paths.
		/// </summary>
		public FastTable ExecuteQuery(string sqlStatement)
		{
			System.Data.IDbConnection cn = Connection.Db(ConnectionType.MultiThreaded);
			try
			{
				ScriptEngine scriptEng = new ScriptEngine(Connection, cn);
				CommandResult result = scriptEng.ExecuteStatement(sqlStatement);
				if (result.Exception != null)
				{
					Connection.RollbackConnection(cn);
					throw result.Exception;
				}
				Connection.CommitConnection(cn);
				// The cast throws InvalidCastException if the statement produced a result that is
				// not a FastTable.
				FastTable table = (FastTable)result.Result;
				return table;
			}
			finally
			{
				Connection.Release(cn);
			}
		}

		/// <summary>
		/// Copies every scalar statistic and gives the copy new lists holding clones of each
		/// ColumnStats and IndexStats, so editing the copy's children leaves this instance's
		/// children unchanged. tableTrl and connection are shared by reference.
		/// </summary>
		public TableStats Clone()
		{
			TableStats copy = new TableStats(tableTrl, connection);
			copy.card              = this.card;
			copy.fPages            = this.fPages;
			copy.nPages            = this.nPages;
			copy.overflow          = this.overflow;
			copy.activeBlocks      = activeBlocks;
			copy.clustered         = clustered;
			copy.avgCompressedRowSize = avgCompressedRowSize;
			copy.avgCompressionRatio  = avgCompressionRatio;
			copy.pctRowsCompressed    = pctRowsCompressed;
			copy.pctPagesSaved        = pctPagesSaved;
			copy.columnsStats         = new List<ColumnStats>();
			foreach (ColumnStats colStat in this.columnsStats)
			{
				ColumnStats colClone = colStat.Clone();
				copy.columnsStats.Add(colClone);
			}
			copy.indexStats        = new List<IndexStats>();
			foreach (IndexStats indexStat in this.indexStats)
			{
				IndexStats indexClone = indexStat.Clone();
				copy.indexStats.Add(indexClone);
			}
			return copy;
		}

		/// <summary>
		/// True only when both sides have the same number of columns and each position matches on
		/// ColNo, ColumnName and DataType. Example: columns (A, B) against (B, A) give false at
		/// position 0.
		/// </summary>
		public bool CompareColumns(TableStats tableStats)
		{
			if (ColumnsStats.Count != tableStats.ColumnsStats.Count) return false;
			for (int i=0; i < ColumnsStats.Count; i++)
			{
				if (ColumnsStats[i].ColNo != tableStats.ColumnsStats[i].ColNo
					|| ColumnsStats[i].ColumnName != tableStats.ColumnsStats[i].ColumnName
					|| ColumnsStats[i].DataType != tableStats.ColumnsStats[i].DataType)
					return false;
			}
			return true;
		}
		
		/// <summary>
		/// Checks only the first n positions by the same three properties. It returns false if
		/// either side has fewer than n columns; with n of 0 or less the loop does not run and the
		/// result is true.
		/// </summary>
		public bool CompareFirstNColumns(TableStats tableStats, int n)
		{
			if (ColumnsStats.Count < n || tableStats.ColumnsStats.Count < n) return false;
			for (int i=0; i < n; i++)
			{
				if (ColumnsStats[i].ColNo != tableStats.ColumnsStats[i].ColNo
				    || ColumnsStats[i].ColumnName != tableStats.ColumnsStats[i].ColumnName
				    || ColumnsStats[i].DataType != tableStats.ColumnsStats[i].DataType)
					return false;
			}
			return true;
		}
		#endregion
	}
}
