/*
 * Holds the subpartition settings of one partition record: the subpartition type, the name
 * generation mode, a quantity, and a list of subpartition records. The Quantity setter grows or
 * shrinks that list to match. AddRecord and the DeleteRecord overloads instead set the quantity
 * from the list count. Changes to type, mode, quantity, added records and count-changing deletes
 * raise the base class's update event through notifyAboutChanges. PropertyFilter hides grid
 * properties according to the current type and naming mode. Copy builds an independent list of
 * record copies tied to the same partition record.
 */
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle.Doe.Partitions.Alter;
using Quest.Toad.Oracle.Doe.Partitions.Enums;
using System.Collections;
using System.ComponentModel;

using Global = Quest.Toad.Util.Global;
namespace Quest.Toad.Oracle.Doe.Partitions
{
	public sealed class AttrPartitionSubPart : GlobalizedObject
{
    /// <summary>
    /// Owning partition record. It is handed to every record created by ChangeRecordsQuantity,
    /// shared with copies, and supplies ParentAttributes.
    /// </summary>
    private AttrPartitionRecord _partitionRecord;

    private EnumSubPartitionType _partitionsType = EnumSubPartitionType.Hash;
    /// <summary>
    /// The methods here reset this to the list count after each change; ClearAll zeroes it without
    /// raising a change notice.
    /// </summary>
    private int _quantity = 0;
    private EnumPartitionNameGenerationMode _nameGenerationMode = EnumPartitionNameGenerationMode.SystemNamed;

    private ArrayList _subPartitionsList;

    public AttrPartitionSubPart(AttrPartitionRecord partitionRecord)
    {
        _partitionRecord = partitionRecord;
        _subPartitionsList = new System.Collections.ArrayList();
    }

    #region Properties

    [Browsable(false)]
    public AttrPartitionParentObject ParentAttributes
    {
        get { return _partitionRecord.ParentAttributes; }
    }

    [PropertyOrder(10)]
    [GlobalizedCategory("Options")]
    [GlobalizedName("Subpartition Type")]
    public EnumSubPartitionType SubPartitionsType
    {
        get { return _partitionsType; }
        set
        {
            if (_partitionsType != value)
            {
                _partitionsType = value;
                notifyAboutChanges();
            }
        }
    }

    [PropertyOrder(20)]
    [GlobalizedCategory("Options")]
    [GlobalizedName("Hash Partition Type")]
    public EnumPartitionNameGenerationMode NameGenerationMode
    {
        get { return _nameGenerationMode; }
        set
        {
            if (_nameGenerationMode != value)
            {
                _nameGenerationMode = value;
                notifyAboutChanges();
            }
        }
    }

    [PropertyOrder(30)]
    [GlobalizedCategory("Options")]
    [GlobalizedName("Quantity")]
    public int Quantity
    {
        get { return _quantity; }
        set
        {
            if (_quantity != value)
            {
                // The list is resized and _quantity updated before the notice, so listeners
                // already see the new records.
                ChangeRecordsQuantity(value);
                notifyAboutChanges();
            }
        }
    }

    [Browsable(false)]
    public ArrayList SubPartitionsList
    {
        get { return _subPartitionsList; }
    }

    [Browsable(false)]
    public AttrPartitionSubPartRecord this[int recordIndex]
    {
        get
        {
            // An index outside 0..Count-1 gives null rather than an exception; for a three-record
            // list, index 3 or -1 returns null.
            if (recordIndex < 0 || recordIndex > _subPartitionsList.Count - 1)
                return null;
            return (AttrPartitionSubPartRecord)_subPartitionsList[recordIndex];
        }
    }
    #endregion Properties


    #region Logic

    public void AddRecord(AttrPartitionSubPartRecord record)
    {
        _subPartitionsList.Add(record);
        // Quantity is taken from the list count rather than incremented, so it resynchronizes even
        // if the two had drifted.
        _quantity = _subPartitionsList.Count;
        notifyAboutChanges();
    }

    public void DeleteRecord(int recordIndex)
    {
        // RemoveAt throws ArgumentOutOfRangeException for an index outside the list.
        _subPartitionsList.RemoveAt(recordIndex);
        if (_quantity != _subPartitionsList.Count)
        {
            _quantity = _subPartitionsList.Count;
            notifyAboutChanges();
        }
    }

    public void DeleteRecord(AttrPartitionSubPartRecord record)
    {
        // Removing a record that is not in the list changes nothing, so the count check below
        // raises no notice.
        _subPartitionsList.Remove(record);
        if (_quantity != _subPartitionsList.Count)
        {
            _quantity = _subPartitionsList.Count;
            notifyAboutChanges();
        }
    }

    /// <summary>
    /// Clears the list and resets the quantity to match the empty list.
    /// </summary>
    public void ClearAll()
    {
        _subPartitionsList.Clear();
        _quantity = 0;
    }

    public AttrPartitionSubPart Copy()
    {
        // The copy shares the partition record but gets its own list. Record Copy carries only
        // name, tablespace and value list, so alter links are not copied.
        AttrPartitionSubPart retVal = new AttrPartitionSubPart(_partitionRecord);
        retVal._quantity = _quantity;
        retVal._partitionsType = _partitionsType;
        retVal._nameGenerationMode = _nameGenerationMode;
        retVal._subPartitionsList = new System.Collections.ArrayList();
        if (_subPartitionsList != null)
        {
            for (int i = 0; i < _subPartitionsList.Count; i++)
            {
                // Entries that are not AttrPartitionSubPartRecord are skipped, so the copy's list
                // may be shorter than its _quantity.
                AttrPartitionSubPartRecord pr = _subPartitionsList[i] as AttrPartitionSubPartRecord;
                if (pr != null)
                {
                    retVal._subPartitionsList.Add(pr.Copy());
                }
            }
        }
        return retVal;
    }

    public bool IsSubpartitionsWithBadNameExists()
    {
        foreach (AttrPartitionSubPartRecord record in _subPartitionsList)
        {
            // Returns true at the first name longer than 30 characters. A null name would throw
            // here.
            if (record.SubpartitionName.Length > 30)
            {
                return true;
            }
        }
        return false;
    }

    #endregion Logic

    #region Private




    private void notifyAboutChanges()
    {
        // Raises the base update event with this object as sender and null arguments.
        this.OnPropertiesUpdated(this, null);
    }

    private bool calculatePropertyVisible(string propertyName)
    {
        // Names not listed below stay visible. For example, Quantity shows only for a Hash type
        // with SystemNamed mode and is hidden once names are user-chosen.
        bool retVal = true;
        switch (propertyName)
        {
            case "HashPartitionTypeEdit":
                retVal = (SubPartitionsType == EnumSubPartitionType.Hash);
                break;
            case "Quantity":
                retVal = SubPartitionsType == EnumSubPartitionType.Hash && NameGenerationMode == EnumPartitionNameGenerationMode.SystemNamed;
                break;
            case "NameGenerationMode":
                retVal = SubPartitionsType == EnumSubPartitionType.Hash;
                break;
        }
        return retVal;
    }

    private void ChangeRecordsQuantity(int newQuantity)
    {
        // Growing from 3 to 5 appends two new blank records and leaves existing names intact.
        if (_quantity < newQuantity)
        {
            int newNuance = newQuantity - _quantity;
            for (int i = 0; i < newNuance; i++)
            {
                AttrPartitionSubPartRecord record = new AttrPartitionSubPartRecord(_partitionRecord);
                _subPartitionsList.Add(record);
            }
        }
        else
        {
            // Shrinking from 5 to 3 removes the first two records. A target above the list count,
            // or below zero, makes RemoveRange throw.
            int savedRecordsQuantity = _quantity - newQuantity;
            _subPartitionsList.RemoveRange(0, savedRecordsQuantity);
            foreach (AttrPartitionSubPartRecord record in _subPartitionsList)
            {
                // The names of the kept records are blanked after any shrink, or when the value is
                // unchanged.
                record.SubpartitionName = string.Empty;
            }
        }
        _quantity = newQuantity;
    }

    #endregion


    #region Overrides

    /// <summary>
    /// A property is hidden whenever calculatePropertyVisible returns false for its descriptor's
    /// name.
    /// </summary>
    protected override bool PropertyFilter(PropertyDescriptor oProp)
    {
        return this.calculatePropertyVisible(oProp.Name);
    }
		#endregion overrides
	}
}
