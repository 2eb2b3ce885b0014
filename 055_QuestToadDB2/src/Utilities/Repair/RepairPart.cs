using Quest.Toad.DB2.Utilities.Base;

namespace Quest.Toad.DB2.Utilities.Repair
{
  /// <summary>
  /// this class represents partition from partitioned tablespace or index
  /// </summary>
  public sealed class RepairPart : DB2BaseUtilObject
  {
    public int PartNumber { get; set; }

    public bool ForceRollup { get; set; }

    public RepairPart()
    {
    }
  }
}
