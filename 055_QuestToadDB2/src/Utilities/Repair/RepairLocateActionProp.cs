/*
 * Holds one locate action for the repair utility. It stores the action type, string values for
 * offset, data, length and pages, an IsNew flag and a Tag object for the caller. Its filter shows
 * every property, and none is forced read-only.
 */
using Quest.Toad.DB2.Utilities.Base;
using System;
using System.ComponentModel;

namespace Quest.Toad.DB2.Utilities.Repair
{
  public sealed class RepairLocateActionProp : DB2BaseUtilObject
  {
    private bool m_isNew;
    private object tag;

    public RepairLocateActionProp()
    {
    }

    public object Tag
    {
      get { return tag; }
      set { tag = value; }
    }

    public bool IsNew
    {
      get { return m_isNew; }
      set { m_isNew = value; }
    }

    public RepairLocateActionTypeEnum Type { get; set; }

    public string Offset { get; set; }

    public string Data { get; set; }

    public string Length { get; set; }

    public string Pages { get; set; }

    public string MapPages { get; set; }

    public string DataPages { get; set; }

    protected override bool PropertyFilter(PropertyDescriptor property)
    {
      return true;
    }

    // Same in all cases.
    protected override bool ForceReadOnly(PropertyDescriptor property)
    {
      return false;
    }

  }
}
