/*
 * Collects the choices for deallocating unused space and for allocating a new extent on a
 * partition, arranged as two chains of dependent properties. Each setter stores its value and,
 * only when it changed, raises the base update hook through notifyAboutChanges. PropertyFilter
 * asks calculatePropertyVisible about each property name, so a row's visibility is worked out from
 * the current toggles every time it is queried. ForceReadOnly returns false for every property.
 * The constructor keeps the parent attributes and partition record, but the option values come
 * only from the field initialisers, not from those objects.
 */
using System.ComponentModel;

using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle.Doe.Common.Enums;


namespace Quest.Toad.Oracle.Doe.Partitions.Alter
{
	/// <summary>
	/// Summary description for AttrPartitionAllocateOptions .
	/// </summary>
	public sealed class AttrPartitionAllocateOptions : GlobalizedObject
	{

		private AttrPartitionParentObject _parentAttributes;
    private AttrPartitionRecord _partitionRecord;

    /// <summary>
    /// Deallocation starts switched off with free-all preset, so the deallocate size and unit rows
    /// begin hidden.
    /// </summary>
    private bool _deallocateUnusedSpace = false; 
    private bool _freeAllUnusedSpace    = true; 
    private int  _deallocateSize = 0;
    /// <summary>
    /// No initialiser: both unit fields start at the enum's default value.
    /// </summary>
    private EnumStorageUnit _deallocateUnit; 
    /// <summary>
    /// Allocation likewise starts switched off with auto compute preset, which hides its size and
    /// unit rows.
    /// </summary>
    private bool _allocateNewExtent = false;  
    private bool _autoComputeSize = true;  
    private int  _allocateSize = 0;
    private EnumStorageUnit _allocateUnit; 

    public AttrPartitionAllocateOptions(AttrPartitionParentObject tableAttributes, AttrPartitionRecord partitionRecord)
		{
			_parentAttributes = tableAttributes;
      _partitionRecord = partitionRecord;
		}
		
		//--------------------------------------------------------------------------------
		//Deallocate Unused Space
		[GlobalizedCategory("General"),
		GlobalizedName("Deallocate Unused Space"),
		PropertyOrder(10)]
		public bool DeallocateUnusedSpace 
		{
			get 
			{ 
				return _deallocateUnusedSpace; 
			} 
			set
			{
				if (_deallocateUnusedSpace != value)
				{
					_deallocateUnusedSpace = value;
					this.notifyAboutChanges();
				}
			}
		}
    //--------------------------------------------------------------------------------
    //Free All Unused Space
    [GlobalizedCategory("General"),
    GlobalizedName("Free All Unused Space"),
    PropertyOrder(20)]
    public bool FreeAllUnusedSpace 
    {
      get 
      { 
        return _freeAllUnusedSpace; 
      } 
      set
      {
        if (_freeAllUnusedSpace != value)
        {
          _freeAllUnusedSpace = value;
          this.notifyAboutChanges();
        }
      }
    }

    //--------------------------------------------------------------------------------
    //Deallocate Size
    [GlobalizedCategory("General"),
    GlobalizedName("Deallocate Size"),
    PropertyOrder(30)]
    public int DeallocateSize 
    {
      get 
      { 
        return _deallocateSize; 
      } 
      set
      {
        if (_deallocateSize != value)
        {
          _deallocateSize = value;
          this.notifyAboutChanges();
        }
      }
    }

    //------------
    [GlobalizedCategory("General"),
    GlobalizedName("Unit"), 
    PropertyOrder(40)]
    public EnumStorageUnit DeallocateUnit 
    {
      get 
      { 
        return _deallocateUnit; 
      } 
      set
      {
        if (_deallocateUnit != value)
        {
          _deallocateUnit = value;
          this.notifyAboutChanges();
        }
      }
    }

    //Allocate new extent
    [GlobalizedCategory("General"),
    GlobalizedName("Allocate new extent"),
    PropertyOrder(50)]
    public bool AllocateNewExtent 
    {
      get 
      { 
        return _allocateNewExtent; 
      } 
      set
      {
        if (_allocateNewExtent != value)
        {
          _allocateNewExtent = value;
          this.notifyAboutChanges();
        }
      }
    }

    //Auto compute size
    [GlobalizedCategory("General"),
    GlobalizedName("Auto compute size"),
    PropertyOrder(60)]
    public bool AutoComputeSize 
    {
      get 
      { 
        return _autoComputeSize; 
      } 
      set
      {
        if (_autoComputeSize != value)
        {
          _autoComputeSize = value;
          this.notifyAboutChanges();
        }
      }
    }

    //Allocate size
    [GlobalizedCategory("General"),
    GlobalizedName("Size"),
    PropertyOrder(70)]
    public int AllocateSize 
    {
      get 
      { 
        return _allocateSize; 
      } 
      set
      {
        if (_allocateSize != value)
        {
          _allocateSize = value;
          this.notifyAboutChanges();
        }
      }
    }

    //Allocate unit
    [GlobalizedCategory("General"),
    GlobalizedName("Unit"), 
    PropertyOrder(80)]
    public EnumStorageUnit AllocateUnit 
    {
      get 
      { 
        return _allocateUnit; 
      } 
      set
      {
        if (_allocateUnit != value)
        {
          _allocateUnit = value;
          this.notifyAboutChanges();
        }
      }
    }

    private bool calculatePropertyVisible(string propertyName)
    {
      bool value = true;
      switch (propertyName)
      {
        // The two master toggles are always shown; each chain hangs below one of them.
        case "DeallocateUnusedSpace":
          value = true;
          break;
        case "FreeAllUnusedSpace":
          // Shown only after DeallocateUnusedSpace is switched on.
          value = DeallocateUnusedSpace;
          break;
        case "DeallocateSize":
          // Depends only on FreeAllUnusedSpace, not on DeallocateUnusedSpace. Example:
          // DeallocateUnusedSpace false with FreeAllUnusedSpace false hides the FreeAllUnusedSpace
          // row yet shows DeallocateSize and DeallocateUnit.
          value = !FreeAllUnusedSpace;
          break;
        case "DeallocateUnit":
          value = !FreeAllUnusedSpace;
          break;
        case "AllocateNewExtent":
          value = true;
          break;
        case "AutoComputeSize":
          // The allocation chain follows the same pattern: AutoComputeSize needs
          // AllocateNewExtent, while AllocateSize and AllocateUnit follow only the negation of
          // AutoComputeSize.
          value = AllocateNewExtent;
          break;
        case "AllocateSize":
          value = !AutoComputeSize;
          break;
        case "AllocateUnit":
          value = !AutoComputeSize;
          break;
        default:
          break;
      }

      return value;
    }
    //--------------------------------------
    protected override bool PropertyFilter(PropertyDescriptor oProp) 
    { 
      // The switch matches descriptor names as strings, so a property renamed without updating its
      // case falls to the default and always shows.
      return (calculatePropertyVisible(oProp.Name)); 
    } 

    //--------------------------------------
    protected override bool ForceReadOnly(PropertyDescriptor oProp) 
    { 
      return false;
    } 

    #region private methods

    //-------
    private void notifyAboutChanges()
    {
      // Every setter calls this only after its field is updated, so the hook fires with the new
      // value already in place.
      OnPropertiesUpdated(this,null);
    }

    //-------
    public string GetAlterSql()
    {
      string result ="";


      return result;
    }
    #endregion
  }


}
