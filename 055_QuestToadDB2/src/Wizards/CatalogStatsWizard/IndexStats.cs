/*
 * Holds the figures for one index of a table, keyed by schema and name, along with the ordered
 * list of ColumnInfo for its columns. An instance is created either with names only or with every
 * figure. LoadIndexColumns then fills the column list by asking the table's connection for the
 * index's columns. Clone gives an independent copy including copied columns, CopyStatsFrom moves a
 * subset of figures from another instance, and Compare decides whether two instances cover the
 * same columns in the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Toad.DB2.Trl.Index;
using Quest.FastData;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Trl.Table;

namespace Quest.Toad.DB2.Wizards.CatalogStatsWizard {
  public sealed class IndexStats {
    /// <summary>
    /// Only the two named constructors set it. LoadIndexColumns reads its Connection, so an
    /// instance from the parameterless constructor cannot load columns.
    /// </summary>
    private readonly Trl.Table.TableTrl tableTrl;

    private string indexName;
    private string indexSchema;
    private long nLeaf;
    private short nLevels;
    private long firstKeyCard;
    private long first2KeyCard;
    private long first3KeyCard;
    private long first4KeyCard;
    private long fullKeyCard;
    private string pageFetchPairs;
    /// <summary>
    /// Initialised at declaration, so every instance, including one from the parameterless
    /// constructor, starts with an empty list.
    /// </summary>
    private List<ColumnInfo> columns = new List<ColumnInfo>();
    public IndexStats MapToIndex;

    /// <summary>
    /// Leaves every figure at zero or null and the column list empty; callers fill them through
    /// properties or LoadIndexColumns.
    /// </summary>
    public IndexStats(Trl.Table.TableTrl tableTrl, string indexName, string indexSchema) {
      this.tableTrl = tableTrl;
       this.indexName = indexName;
       this.indexSchema = indexSchema;
    }

    /// <summary>
    /// Figures that have explicit fields are stored directly. ClusterRatio and the other remaining
    /// figures are held only in their auto-properties.
    /// </summary>
    public IndexStats(Trl.Table.TableTrl tableTrl, string indexName, string indexSchema,
      long nLeaf, short nLevels, long firstKeyCard, long first2KeyCard, long first3KeyCard,
      long first4KeyCard, long fullKeyCard, short clusterRatio, double clusterFactor, long sequentialPages,
      int density, string pageFetchPairs, long numrids, long numridsDeleted, long numEmptyLeafs,
      double averageRandomFetchPages, double averageRandomPages, double averageSequenceGap,
      double averageSequenceFetchGap, double averageSequencePages, double averageSequenceFetchPages,
      short avgPartitionClusterRatio, double avgPartitionClusterFactor, string avgPartitionPageFetchPairs, 
      double dataPartitionClusterFactor, long indCard) {
        this.tableTrl = tableTrl;
        this.indexName = indexName;
        this.indexSchema = indexSchema;
        this.nLeaf = nLeaf;
        this.nLevels = nLevels;
        this.firstKeyCard = firstKeyCard;
        this.first2KeyCard = first2KeyCard;
        this.first3KeyCard = first3KeyCard;
        this.first4KeyCard = first4KeyCard;
        this.fullKeyCard = fullKeyCard;
        ClusterRatio = clusterRatio;
        ClusterFactor = clusterFactor;
        SequentialPages = sequentialPages;
        Density = density;
        this.pageFetchPairs = pageFetchPairs;
        Numrids = numrids;
        NumridsDeleted = numridsDeleted;
        NumEmptyLeafs = numEmptyLeafs;
        AverageRandomFetchPages = averageRandomFetchPages;
        AverageRandomPages = averageRandomPages;
        AverageSequenceGap = averageSequenceGap;
        AverageSequenceFetchGap = averageSequenceFetchGap;
        AverageSequencePages = averageSequencePages;
        AverageSequenceFetchPages = averageSequenceFetchPages;
        AvgPartitionClusterRatio = avgPartitionClusterRatio;
        AvgPartitionClusterFactor = avgPartitionClusterFactor;
        AvgPartitionPageFetchPairs = avgPartitionPageFetchPairs;
        DataPartitionClusterFactor = dataPartitionClusterFactor;
        IndCard = indCard;
    }


    public IndexStats() {
    }

    public Trl.Table.TableTrl TableTrl { get { return tableTrl; } }

    public string IndexName {
      get { return indexName; }
      set { indexName = value; }
    }

    public string IndexSchema {
      get { return indexSchema; }
      set { indexSchema = value; }
    }

    public long NLeaf {
      get { return nLeaf; }
      set { nLeaf = value; }
    }

    public short NLevels {
      get { return nLevels; }
      set { nLevels = value; }
    }

    public long FirstKeyCard {
      get { return firstKeyCard; }
      set { firstKeyCard = value; }
    }

    public long First2KeyCard {
      get { return first2KeyCard; }
      set { first2KeyCard = value; }
    }

    public long First3KeyCard {
      get { return first3KeyCard; }
      set { first3KeyCard = value; }
    }

    public long First4KeyCard {
      get { return first4KeyCard; }
      set { first4KeyCard = value; }
    }

    public long FullKeyCard {
      get { return fullKeyCard; }
      set { fullKeyCard = value; }
    }

    public short ClusterRatio { get; set; }

    public double ClusterFactor { get; set; }

    public long SequentialPages { get; set; }

    public int Density { get; set; }

    public string PageFetchPairs {
      get { return pageFetchPairs; }
      set { pageFetchPairs = value; }
    }

    public long Numrids { get; set; }

    public long NumridsDeleted { get; set; }

    public long NumEmptyLeafs { get; set; }

    public double AverageRandomFetchPages { get; set; }

    public double AverageRandomPages { get; set; }

    public double AverageSequenceGap { get; set; }

    public double AverageSequenceFetchGap { get; set; }

    public double AverageSequencePages { get; set; }

    public double AverageSequenceFetchPages { get; set; }

    public short AvgPartitionClusterRatio { get; set; }

    public double AvgPartitionClusterFactor { get; set; }

    public string AvgPartitionPageFetchPairs { get; set; }

    public double DataPartitionClusterFactor { get; set; }

    public long IndCard { get; set; }

    public List<ColumnInfo> Columns {
      get { return columns; }
      set { columns = value; }
    }

    /// <summary>
    /// Passes every figure to the full constructor, whose new instance already has an empty list
    /// from the field initializer. It then appends a ColumnInfo.Clone of each column in order.
    /// </summary>
    public IndexStats Clone() {
      IndexStats i = new IndexStats(TableTrl, IndexName, IndexSchema, 
      NLeaf, NLevels, FirstKeyCard, First2KeyCard, First3KeyCard,
      First4KeyCard, FullKeyCard, ClusterRatio, ClusterFactor, SequentialPages,
      Density, PageFetchPairs, Numrids, NumridsDeleted, NumEmptyLeafs,
      AverageRandomFetchPages, AverageRandomPages, AverageSequenceGap,
      AverageSequenceFetchGap, AverageSequencePages, AverageSequenceFetchPages,
      AvgPartitionClusterRatio, AvgPartitionClusterFactor, AvgPartitionPageFetchPairs,
      DataPartitionClusterFactor, IndCard);
      foreach(ColumnInfo ci in Columns) {
        ColumnInfo nCi = ci.Clone();
        i.columns.Add(nCi);
      }
      return i;
    }

    /// <summary>
    /// Copies only the eight field-backed figures from NLeaf through PageFetchPairs. ClusterRatio
    /// and the other auto-property figures, the names, the table and the column list stay
    /// unchanged.
    /// </summary>
    public void CopyStatsFrom(IndexStats indStats) {
      nLeaf = indStats.nLeaf;
      nLevels = indStats.nLevels;
      firstKeyCard = indStats.firstKeyCard;
      first2KeyCard = indStats.first2KeyCard;
      first3KeyCard = indStats.first3KeyCard;
      first4KeyCard = indStats.first4KeyCard;
      fullKeyCard = indStats.fullKeyCard;
      pageFetchPairs = indStats.pageFetchPairs;
    }

    public void LoadIndexColumns() {
      // With a Location of L, the path becomes L + "INDEX/" + encoded schema + "/" + encoded name
      // + "/COLUMNS", each name passed through TrlParser.Encode.
      string trl = tableTrl.Connection.TypeTrl.Location + "INDEX";
      trl = trl + "/" + TrlParser.Encode(indexSchema) + "/" + TrlParser.Encode(indexName) +
        "/COLUMNS";
      // The cast throws InvalidCastException if the created object is not a ShowListTrl.
      ShowListTrl sht = (ShowListTrl)IndexTrl.CreateIndexColumnsTrl(trl, tableTrl.Connection, "");
      FastTable ft = sht.FastTable;
      // Rows are appended without clearing the list first, so a second call adds the same columns
      // again.
      foreach(FastRow fr in ft.Rows) {
        // ColNo is filled from COLSEQ, which is the value Compare later matches on.
        // Convert.ToInt16 throws if that value is DBNull, non-numeric or outside the short range.
        ColumnInfo cI = new ColumnInfo(((object)fr["COLNAME"]).ToString(), Convert.ToInt16((object)fr["COLSEQ"]), ((object)fr["TYPENAME"]).ToString());
        Columns.Add(cI);
      }
    }

    public override string ToString() {
      return indexSchema + "." + indexName;
    }

    /// <summary>
    /// Returns true only when both lists have the same length and, at each position, ColNo, name
    /// and type are equal, with strings compared ordinally and case-sensitively; Length and Scale
    /// are ignored. Order matters: columns A,B against B,A give false, and two empty lists give
    /// true.
    /// </summary>
    public bool Compare(IndexStats indStat) {
      if(Columns.Count != indStat.Columns.Count) return false;
      for(int i=0; i<Columns.Count; i++) {
        if(Columns[i].ColNo != indStat.Columns[i].ColNo) return false;
        if(Columns[i].ColumnName != indStat.Columns[i].ColumnName) return false;
        if(Columns[i].DataType != indStat.Columns[i].DataType) return false;
      }
      return true;
    }
  }
}
