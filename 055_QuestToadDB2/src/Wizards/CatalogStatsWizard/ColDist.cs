/*
 * Holds one distribution entry for a column: a type code, a sequence number, a value and two
 * counts, tied to the ColumnStats that owns it. ColumnStats keeps these entries in its ColumnDist
 * list and copies them through Clone. The static DecodeType/EncodeType pair converts between the
 * stored one-letter type code and its display word.
 */
using System;

namespace Quest.Toad.DB2.Wizards.CatalogStatsWizard {
  public sealed class ColDist {
    /// <summary>
    /// Readonly, so only the full constructor sets it; the parameterless constructor leaves it
    /// null.
    /// </summary>
    private readonly ColumnStats colStat;

    private string columnName;
    private string type;
    private short seqNo;
    private string colValue;
    private long valCount;
    private long distCount;

    public ColDist(ColumnStats colStat, string columnName, string type, short seqNo,
      string colValue, long valCount, long distCount) {
      this.colStat = colStat;
      this.columnName = columnName;
      this.type = type;
      this.seqNo = seqNo;
      this.colValue = colValue;
      this.valCount = valCount;
      this.distCount = distCount;
    }

    public ColDist() {
      
    }
    
    public ColumnStats ColStat { get {return colStat; } }

    public string ColumnName {
      get { return columnName; }
      set { columnName = value; }
    }

    public string Type {
      get { return type; }
      set { type = value; }
    }

    public short SeqNo {
      get { return seqNo; }
      set { seqNo = value; }
    }

    public string ColValue {
      get { return colValue; }
      set { colValue = value; }
    }

    public long ValCount {
      get { return valCount; }
      set { valCount = value; }
    }

    public long DistCount {
      get { return distCount; }
      set { distCount = value; }
    }

    /// <summary>
    /// The copy refers to the same ColumnStats object as this entry, not to a copy of it.
    /// </summary>
    public ColDist Clone() {
      return new ColDist(colStat, columnName, type, seqNo, colValue, valCount, distCount);
    }

    /// <summary>
    /// Matching is exact and case-sensitive: "F" gives "Frequency" and "Q" gives "Quantile".
    /// Anything else, including "f" or null, gives an empty string, and EncodeType maps the words
    /// back the same way.
    /// </summary>
    public static string DecodeType(string type) {
      if(type == "F") return "Frequency";
      if(type == "Q") return "Quantile";
      return "";
    }

    public static string EncodeType(string type) {
      if(type == "Frequency") return "F";
      if(type == "Quantile") return "Q";
      return "";
    }
  }
}
