/*
 * Edits the settings for a new partition. PartitionName and TableSpace write through to the
 * AttrPartitionRecord given to the constructor, while the parallel clause choice and its degree
 * are held only in this object. Each setter raises an update only when the value differs from the
 * one held. PropertyFilter hides ParallelValue unless ParallelSpecify is SpecifyValue, and
 * ForceReadOnly returns false for every property.
 */
using System.ComponentModel;
using System.Design;
using System.Drawing.Design;
using System.Windows.Forms.Design;

using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle.Doe.Partitions.Editors;
using Quest.Toad.Oracle.Doe.Partitions.Enums;
using Quest.Toad.Oracle.Doe.Common.Editors;

namespace Quest.Toad.Oracle.Doe.Partitions.Alter
{
  public sealed class AttrNewHashPartition: GlobalizedObject 
  {
    private AttrPartitionParentObject _parentAttributes;
    private AttrPartitionRecord _partitionRecord;
    /// <summary>
    /// Starts at DontSpecify, so the ParallelValue row is hidden until SpecifyValue is picked.
    /// </summary>
    private EnumParallelSpecify _parallelSpecify = EnumParallelSpecify.DontSpecify;
    /// <summary>
    /// Defaults to 0 and keeps its last value when ParallelSpecify is switched away from
    /// SpecifyValue; only its visibility changes.
    /// </summary>
    private int _parallelValue;

    public AttrNewHashPartition(AttrPartitionParentObject tableAttributes, AttrPartitionRecord partitionRecord)
    {
      _parentAttributes = tableAttributes;
      _partitionRecord = partitionRecord;
    }

    //----------------------------------------------------------------
    //Partition name
    [GlobalizedCategory("General"),
    GlobalizedName("Partition Name"),
    PropertyOrder(10)]
    public string PartitionName
    {
      get
      {
        return _partitionRecord.PartitionName;
      }
      set
      {
        // String equality is used here, so assigning the same text again raises no update.
        if (_partitionRecord.PartitionName != value) 
        {
          _partitionRecord.PartitionName = value;
          notifyAboutChanges();
        }
      }
    }

    //---------------------------------------------------------------------------
    [GlobalizedCategory("General"),
    GlobalizedName("Tablespace"),
    PropertyOrder(20)]
    public string TableSpace
    {
      get
      {
        return _partitionRecord.TablespaceName;
      }
      set
      {
        if (_partitionRecord.TablespaceName != value) 
        {
          _partitionRecord.TablespaceName = value;
          notifyAboutChanges();
        }
      }
    }

    //-------------------------------------------------
    [GlobalizedCategory("General"),
    GlobalizedName("Parallel clause"),
    PropertyOrder(50)]
    public EnumParallelSpecify ParallelSpecify
    {
      get
      {
        return _parallelSpecify;
      }
      set
      {
        if (_parallelSpecify != value) 
        {
          _parallelSpecify = value;
          notifyAboutChanges();
        }
      }
    }

    [GlobalizedCategory("General"),
    GlobalizedName("Parallel value"),
    PropertyOrder(60)]      
    public int ParallelValue
    {
      get
      {
        return _parallelValue;
      }
      set
      {
        if (_parallelValue != value) 
        {
          _parallelValue = value;
          notifyAboutChanges();
        }
      }
    }

    private bool calculatePropertyVisible(string propertyName)
    {
      bool value = true;
      switch (propertyName)
      {
        case "ParallelValue":
          // Reads the property rather than the field. Example: ParallelSpecify at DontSpecify
          // gives false, so the ParallelValue row is dropped; switching to SpecifyValue brings it
          // back.
          value = ParallelSpecify == EnumParallelSpecify.SpecifyValue;
          break;
        default:
          break;
      }

      return value;
    }

    protected override bool PropertyFilter(PropertyDescriptor oProp) 
    { 
      // Every property other than ParallelValue falls to the default branch and stays visible.
      return (calculatePropertyVisible(oProp.Name)); 
    } 

    protected override bool ForceReadOnly(PropertyDescriptor oProp) 
    { 
      return false;
    } 

    ////---------------------------------------------------------
    #region private methods	

    //----------------------------------------------------------------
    private void notifyAboutChanges()
    {
      // Sends this object as sender with null arguments to the base class hook.
      OnPropertiesUpdated(this,null);
    }

    #endregion
  }
}
