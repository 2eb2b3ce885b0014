/*
 * Describes one column by name, number and data type, with optional length and scale; IndexStats
 * fills a list of these and compares them position by position.
 */
namespace Quest.Toad.DB2.Wizards.CatalogStatsWizard {
  public sealed class ColumnInfo {
    private string columnName;
    private short colNo;
    private string dataType;


    public ColumnInfo(string columnName, short colNo, string dataType) {
      this.columnName = columnName;
      this.colNo = colNo;
      this.dataType = dataType;
    }

    public ColumnInfo() {
    }

    public short ColNo {
      get { return colNo; }
      set { colNo = value; }
    }

    public string ColumnName {
      get { return columnName; }
      set { columnName = value;}
    }

    public string DataType {
      get { return dataType; }
      set { dataType = value; }
    }

    /// <summary>
    /// Neither constructor sets it, so it stays zero until assigned, as does Scale.
    /// </summary>
    public int Length { get; set; }

    public short Scale { get; set; }

    public ColumnInfo Clone() {
      return new ColumnInfo(columnName, colNo, dataType);
    }
  }
}
