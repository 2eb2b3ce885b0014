/*
 * Holds the figures for one column of a table, together with the list of ColDist entries that
 * belong to it. The full constructor starts that list empty. Clone gives an independent copy with
 * its own list of copied entries. CopyStatsFrom moves a chosen subset of figures from another
 * instance and leaves this one's identity in place.
 */
using System.Collections.Generic;

namespace Quest.Toad.DB2.Wizards.CatalogStatsWizard {
  public sealed class ColumnStats {
    /// <summary>
    /// Readonly, so only the full constructor can set it; the parameterless constructor leaves both
    /// this and the ColDist list null.
    /// </summary>
    private readonly Trl.Table.TableTrl tableTrl;

    private string columnName;
    private short colNo;
    private string dataType;
    private int length;
    private short scale;
    private string nulls;
    private long colCard;
    private int avgColLen;
    private string high2Key;
    private string low2Key;
    private long numNulls;
    private short subCount;
    private short subDelimLength;
    private int avgColLenChar;
    /// <summary>
    /// The ColumnDist setter can replace this list, so callers may swap in a list built elsewhere.
    /// </summary>
    private List<ColDist> columnDist;

    public ColumnStats(Trl.Table.TableTrl tableTrl, string columnName, short colNo, string dataType, 
                      int length, short scale, string nulls, long colCard, int avgColLen, 
                      string high2Key, string low2Key, long numNulls, short subCount, short subDelimLength, 
                      int avgColLenChar) {
      this.tableTrl = tableTrl;
      this.columnName = columnName;
      this.colNo = colNo;
      this.dataType = dataType;
      this.length = length;
      this.scale = scale;
      this.nulls = nulls;
      this.colCard = colCard;
      this.avgColLen = avgColLen;
      this.high2Key = high2Key;
      this.low2Key = low2Key;
      this.numNulls = numNulls;
      this.subCount = subCount;
      this.subDelimLength = subDelimLength;
      this.avgColLenChar = avgColLenChar;
      this.columnDist = new List<ColDist>();
    }

    public ColumnStats() {
    }

    public Trl.Table.TableTrl TableTrl { get { return tableTrl; } }

    public List<ColDist> ColumnDist {
      get { return columnDist; }
      set { columnDist = value; }
    }

    public short ColNo {
      get { return colNo; }
      set { colNo = value; }
    }

    public string ColumnName {
      get { return columnName; }
      set { columnName = value; }
    }

    public string DataType {
      get { return dataType; }
      set { dataType = value; }
    }

    public int Length {
      get { return length; }
      set { length = value; }
    }

    public short Scale {
      get { return scale; }
      set { scale = value; }
    }

    public string Nulls {
      get { return nulls; }
      set { nulls = value; }
    }

    public long ColCard {
      get { return colCard; }
      set { colCard = value; }
    }

    public int AvgColLen {
      get { return avgColLen; }
      set { avgColLen = value; }
    }

    public string High2Key {
      get { return high2Key; }
      set { high2Key = value; }
    }

    public string Low2Key {
      get { return low2Key; }
      set { low2Key = value; }
    }

    public long NumNulls {
      get { return numNulls; }
      set { numNulls = value; }
    }

    public short SubCount {
      get { return subCount; }
      set { subCount = value; }
    }

    public short SubDelimLength {
      get { return subDelimLength; }
      set { subDelimLength = value; }
    }

    public int AvgColLenChar {
      get { return avgColLenChar; }
      set { avgColLenChar = value; }
    }

    /// <summary>
    /// Copies every scalar figure and the table reference, then fills a fresh list with
    /// ColDist.Clone copies. Adding to or editing the clone's list therefore leaves this instance's
    /// list unchanged.
    /// </summary>
    public ColumnStats Clone() {
      ColumnStats c = new ColumnStats(tableTrl, columnName, colNo, dataType, 
        length, scale, nulls, colCard, avgColLen, high2Key, 
        low2Key, numNulls, subCount, subDelimLength, avgColLenChar);
      c.columnDist = new List<ColDist>();
      foreach(ColDist cd in ColumnDist) {
        ColDist cCD = cd.Clone();
        c.columnDist.Add(cCD);
      }
      return c;
    }

    /// <summary>
    /// Overwrites only ColCard, AvgColLen, High2Key, Low2Key and NumNulls. The name, number, type,
    /// length, scale, nulls flag, SubCount, SubDelimLength, AvgColLenChar and the ColDist list stay
    /// as they were. A null argument throws NullReferenceException.
    /// </summary>
    public void CopyStatsFrom(ColumnStats colStats) {
      ColCard = colStats.ColCard;
      AvgColLen = colStats.AvgColLen;
      High2Key = colStats.High2Key;
      Low2Key = colStats.Low2Key;
      NumNulls = colStats.NumNulls;
    }
  }
}
