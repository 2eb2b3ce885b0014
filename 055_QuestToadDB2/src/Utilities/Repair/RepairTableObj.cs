using Quest.Toad.DB2.Utilities.Base;

namespace Quest.Toad.DB2.Utilities.Repair
{
  /// <summary>
  /// this class hold all data for one table
  /// </summary>
  public sealed class RepairTableObj : DB2BaseUtilObject
  {

    public RepairTableObj()
    {
      Sample = 25;
    }
    
    public RepairTableObj(string schema, string name) : this()
    {
      Schema = schema;
      Name = name;
    }

    public int Sample { get; set; }

  }
}
