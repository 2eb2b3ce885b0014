/*
 * Holds one table column's name, its list of group numbers and its frequency settings for the
 * repair utility; Groups stays null until a caller assigns it.
 */
using Quest.Toad.DB2.Utilities.Base;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quest.Toad.DB2.Utilities.Repair
{
  public sealed class RepairTableColumnObj : DB2BaseUtilObject
  {
    public RepairTableColumnObj()
    { }

    public RepairTableColumnObj(string _name)
      : this()
    {
      Name = _name;
    }
    public List<int> Groups { get; set; }

    public int FrequencyNumber { get; set; }

    public RepairFrequencyEnum FrequencyValue { get; set; }
  }
}
