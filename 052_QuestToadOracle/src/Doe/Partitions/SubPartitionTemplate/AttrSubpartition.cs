/*
 * Holds the subpartition template settings shown in a property grid: the subpartition type, a name
 * generation mode, a quantity, and two lists of AttrSubpartitionRecord objects, one for the
 * records being built and one for the original records. The three value setters raise the base
 * class's update notification only when the value really changes, so repeated assignments of the
 * same value wake no listeners. PropertyFilter passes each descriptor's name to
 * calculatePropertyVisible to decide what the grid shows. FindSubPartitionWithError walks the
 * working list and reports the first invalid record with a message and help text for the caller to
 * show.
 */
using System;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Util;
using System.ComponentModel;
using System.Collections;
using Quest.Toad.Oracle.Doe.Partitions.Enums;

namespace Quest.Toad.Oracle.Doe.Partitions.SubPartitionTemplate
{
  public sealed class AttrSubpartition : GlobalizedObject
  {
    /// <summary>
    /// Stored as given, with no range check; a new object starts with 0.
    /// </summary>
    private int _quantity = 0;

    /// <summary>
    /// Defaults to Hash, so a new object validates records as hash ones, where names are required
    /// but values are not.
    /// </summary>
    private EnumSubPartitionType _subPartitionType = EnumSubPartitionType.Hash;

    /// <summary>
    /// Has no initializer, so it starts at the enum's zero value.
    /// </summary>
    private EnumPartitionNameGenerationMode _nameCreationMode;
    private ArrayList _subpartitionRecordList = null; // attributes to store new list of all subpartitions created
    private ArrayList _subpartitionRecordListOrig = null; // pointer to the original subpartition records (if exist)

    /// <summary>
    /// Both lists are created here and cannot be replaced, because their properties are get-only,
    /// so they are never null and callers fill or clear them in place.
    /// </summary>
    public AttrSubpartition()
    {
      _subpartitionRecordList = new ArrayList();
      _subpartitionRecordListOrig = new ArrayList();
    }

    [PropertyOrder(10)]
    [GlobalizedCategory("Options")]
    [GlobalizedName("Subpartition Type")]
    public EnumSubPartitionType SubPartitionsType
    {
      get { return _subPartitionType; }
      set
      {
        // Comparing first means a setter call with the current value raises no notification.
        if (_subPartitionType != value)
        {
          _subPartitionType = value;
          notifyAboutChanges();
        }
      }
    }

    [Browsable(false)]
    public EnumPartitionNameGenerationMode NameCreationMode
    {
      get { return _nameCreationMode; }
      set
      {
        if (_nameCreationMode != value)
        {
          _nameCreationMode = value;
          notifyAboutChanges();
        }
      }
    }

    [Browsable(false)]
    public int Quantity
    {
      set
      {
        if (_quantity != value)
        {
          _quantity = value;
          notifyAboutChanges();
        }
      }
      get { return _quantity; }
    }

    [Browsable(false)]
    public ArrayList SubpartitionRecordList
    {
      get { return _subpartitionRecordList; }
    }

    [Browsable(false)]
    public ArrayList SubpartitionRecordListOrig
    {
      get { return _subpartitionRecordListOrig; }
    }

    private void notifyAboutChanges()
    {
      // Sends null event arguments, so listeners learn only that something on this object changed.
      OnPropertiesUpdated(this, null);
    }

    private bool calculatePropertyVisible(string propertyName)
    {
      // Defaults to visible, so every property name not listed in the switch is shown.
      bool propertyVisible = true;
      switch (propertyName)
      {
       case "NameCreationModeVisible": 
        {
          // Only a descriptor named "NameCreationModeVisible" depends on state: it is shown for
          // Hash and hidden for List.
          propertyVisible = SubPartitionsType == EnumSubPartitionType.Hash;
          break;
        }
      }
      return propertyVisible;
    }
    /// <summary>
    /// This method controls showing or hiding the specified property
    /// </summary>
    /// <param name="oProp">Descriptor of the property which should be checked for visibility</param>
    /// <returns>true if the argument property should be shown, false otherwise</returns>
    protected override bool PropertyFilter(System.ComponentModel.PropertyDescriptor oProp)
    {
      return calculatePropertyVisible(oProp.Name);
    }

    /// <summary>
    /// if some subpartition record is not valid, it will return its index, otherwise -1
    /// </summary>
    public int FindSubPartitionWithError(out string errorMsg, out string errorHelp)
    {
      // Returning -1 means no record failed; for an empty list both out strings stay empty.
      int index = -1;
      errorMsg = string.Empty;
      errorHelp = string.Empty;

      bool errorDetected = false;
      // Checks run in order: missing name, name over 30 characters, then, only for List, missing
      // value. For example, records "P1" and "" under Hash give index 1 with the hash help text.
      foreach (AttrSubpartitionRecord r in _subpartitionRecordList)
      {
        if (string.IsNullOrEmpty(r.SubPartSuffixName))
        {
          errorMsg = Util.Global.GetString("Missing Subpartition Name");
          errorDetected = true;
          if (_subPartitionType == EnumSubPartitionType.Hash)
          {
            errorHelp = Util.Global.GetString("You must specify subpartition name for the current hash partition");
          }
          else
          {
            errorHelp = Util.Global.GetString("You must specify subpartition name for the current list partition");
          }
        }
        else if (r.SubPartSuffixName.Length > 30)
        {
          errorMsg = Util.Global.GetString("Subpartition Name Is Too Long");
          errorHelp = Util.Global.GetString("Subpartition name can not exceed 30 characters in length");
          errorDetected = true;
        }
        else if (_subPartitionType == EnumSubPartitionType.List)
        {
          if (string.IsNullOrEmpty(r.SubPartValue))
          {
            errorMsg = Util.Global.GetString("Missing Value");
            errorHelp = Util.Global.GetString("You must specify value for the current list partition");
            errorDetected = true;
          }
        }

        if (errorDetected)
        {
          // AttrSubpartitionRecord does not override Equals, so IndexOf matches by reference; if
          // one object is in the list twice, its first position is reported.
          index = _subpartitionRecordList.IndexOf(r);
          break;
        }
      }

      return index;
    }

  }
}
