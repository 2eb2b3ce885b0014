/*
 * A mutable row for one subpartition in a template: its name, tablespace and list value, each
 * starting as an empty string, plus the parent attributes reference passed to the constructor.
 */
using System.Windows.Forms;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Util;
using Quest.Toad.Oracle.Doe.Partitions.Enums;

namespace Quest.Toad.Oracle.Doe.Partitions.SubPartitionTemplate
{
  public sealed class AttrSubpartitionRecord
  {
    private AttrPartitionParentObject _parentAttrs;
    private string _subPartSuffixName = "";
    private string _tableSpace = "";
    private string _subPartValue = "";

    /// <summary>
    /// Constructor of a subpartition record
    /// </summary>
    /// <param name="parentAttrs">Parent object attributes</param>
    public AttrSubpartitionRecord(AttrPartitionParentObject parentAttrs)
    {
      _parentAttrs = parentAttrs;
    }

    /// <summary>
    /// Setters store any value, null included, and raise no notification;
    /// AttrSubpartition.FindSubPartitionWithError treats null and empty alike.
    /// </summary>
    public string SubPartSuffixName
    {
      set
      {
        _subPartSuffixName = value;
      }
      get { return _subPartSuffixName; }
    }

    public string TablespaceName
    {
      set
      {
        _tableSpace = value;
      }
      get { return _tableSpace; }
    }

    public string SubPartValue
    {
      set
      {
        _subPartValue = value;
      }
      get { return _subPartValue; }
    }

    private void notifyAboutChanges()
    {
      
    }

    /// <summary>
    /// Gives a new record with the same three strings and the same parent reference, so later
    /// assignments on the copy leave this record unchanged.
    /// </summary>
    public AttrSubpartitionRecord Copy()
    {
      AttrSubpartitionRecord attr = new AttrSubpartitionRecord(_parentAttrs);

      attr._subPartSuffixName = _subPartSuffixName;
      attr._tableSpace = _tableSpace;
      attr._subPartValue = _subPartValue;

      return attr;
    }
  }
}
