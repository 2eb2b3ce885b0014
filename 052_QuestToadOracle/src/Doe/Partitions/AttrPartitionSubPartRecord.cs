/*
 * Describes one subpartition: its name, tablespace and value list, plus optional links to pending
 * alter actions (add, exchange, merge/split/drop). The IsAdded, IsExchanged, IsSplitted and
 * IsDropped flags and MergedTo are derived from which of those links are set. ToString turns them
 * into a label of the name followed by one bracketed, localized status. MergedTo also looks at
 * sibling records through the owning partition record, so a record can report a merge set up on
 * another record.
 */
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle.Doe.Partitions.Alter;
using Quest.Toad.Oracle.Doe.Partitions.Enums;
using System.ComponentModel;

using Global = Quest.Toad.Util.Global;
namespace Quest.Toad.Oracle.Doe.Partitions
{
	public sealed class AttrPartitionSubPartRecord
{
    /// <summary>
    /// Only read and written through OriginalRecord; nothing else here uses it, and Copy does not
    /// carry it.
    /// </summary>
    private AttrPartitionSubPartRecord _originalRecord;
    private AttrPartitionRecord _partitionRecord;
    /// <summary>
    /// Null means no such pending action; the status flags and ToString test these for null.
    /// </summary>
    private AttrSubPartitionAdd _attrSubPartitionAdd;
    private AttrSubPartitionExchange _attrExchange;
    private AttrSubPartitionMergeSplitDrop _attrMergeSplitDrop;


    private string _subpartitionName = "";
    private string _tablespaceName = "";
    private string _valueList = "";

    /// <summary>
    /// Localized labels are looked up once per record at construction and used only by ToString.
    /// </summary>
    private string _addedStr = Global.GetString("Added");
    private string _droppedStr = Global.GetString("Dropped");
    private string _splittedStr = Global.GetString("Splitted");
    private string _mergedStr = Global.GetString("Merged to");
    private string _exchangedStr = Global.GetString("Exchanged");


    public AttrPartitionSubPartRecord(AttrPartitionRecord partitionRecord)
    {
        _partitionRecord = partitionRecord;
    }

    #region Properties

    [Browsable(false)]
    public AttrPartitionParentObject ParentAttributes
    {
        get { return _partitionRecord.ParentAttributes; }
    }

    public AttrPartitionSubPartRecord OriginalRecord
    {
        get { return _originalRecord; }
        set { _originalRecord = value; }
    }

    [Browsable(false)]
    public AttrSubPartitionExchange AttrExchange
    {
        get { return _attrExchange; }
        set { _attrExchange = value; }
    }

    [Browsable(false)]
    public AttrSubPartitionMergeSplitDrop AttrMergeSplitDrop
    {
        get { return _attrMergeSplitDrop; }
        set { _attrMergeSplitDrop = value; }
    }

    [Browsable(false)]
    public AttrSubPartitionAdd AttrSubPartitionAdd
    {
        get { return _attrSubPartitionAdd; }
        set { _attrSubPartitionAdd = value; }
    }

    [Browsable(false)]
    public AttrPartitionRecord PartitionRecord
    {
        get { return _partitionRecord; }
    }

    /// <summary>
    /// MergedTo compares this name, trimmed, against merge partners, and the owning subpart checks
    /// its length.
    /// </summary>
    public string SubpartitionName
    {
        get { return _subpartitionName; }
        set
        {
            if (_subpartitionName != value)
            {
                _subpartitionName = value;
                notifyAboutChanges();
            }
        }
    }

    public string TablespaceName
    {
        get { return _tablespaceName; }
        set
        {
            if (_tablespaceName != value)
            {
                _tablespaceName = value;
                notifyAboutChanges();
            }
        }
    }

    public string ValueList
    {
        get { return _valueList; }
        set
        {
            if (_valueList != value)
            {
                _valueList = value;
                notifyAboutChanges();
            }
        }
    }

    [Browsable(false)]
    public string MergedTo
    {
        get
        {
            string retVal = "";
            // A record holding the merge action reports its new name directly. For example, record
            // A merging with B into C gives "C".
            if (AttrMergeSplitDrop != null && AttrMergeSplitDrop.MergeSplitDrop == EnumMergeSplitDrop.Merge)
            {
                retVal = AttrMergeSplitDrop.NewMergeSubpartitionName;
            }
            else
            {
                // Otherwise it scans siblings for a merge whose partner has this record's trimmed
                // name, so B above also reports "C". The first match wins, and
                // PartitionRecord.PartitionSubPart must not be null on this path.
                foreach (AttrPartitionSubPartRecord record in PartitionRecord.PartitionSubPart.SubPartitionsList)
                {
                    // A merge action whose MergeWith is null would throw here.
                    if (record.AttrMergeSplitDrop != null && record.AttrMergeSplitDrop.MergeSplitDrop == EnumMergeSplitDrop.Merge &&
                        record.AttrMergeSplitDrop.MergeWith.SubpartitionName.Trim() == this.SubpartitionName.Trim())
                    {
                        retVal = record.AttrMergeSplitDrop.NewMergeSubpartitionName;
                        break;
                    }
                }
            }
            return retVal;
        }
    }

    [Browsable(false)]
    public bool IsAdded
    {
        get
        {
            // Any attached add action counts, whatever its contents.
            if (AttrSubPartitionAdd != null)
                return true;
            return false;
        }
    }

    [Browsable(false)]
    public bool IsExchanged
    {
        get
        {
            if (AttrExchange != null)
                return true;
            return false;
        }
    }

    [Browsable(false)]
    public bool IsSplitted
    {
        get
        {
            if (AttrMergeSplitDrop != null && AttrMergeSplitDrop.MergeSplitDrop == EnumMergeSplitDrop.Split)
                return true;
            return false;
        }
    }

    [Browsable(false)]
    public bool IsDropped
    {
        get
        {
            if (AttrMergeSplitDrop != null && AttrMergeSplitDrop.MergeSplitDrop == EnumMergeSplitDrop.Drop)
                return true;
            return false;
        }
    }
    #endregion Properties


    public AttrPartitionSubPartRecord Copy()
    {
        // Only the three strings are copied. The alter links stay null, so the copy reports no
        // status and ToString shows just its name.
        AttrPartitionSubPartRecord retVal = new AttrPartitionSubPartRecord(_partitionRecord);
        retVal._subpartitionName = _subpartitionName;
        retVal._tablespaceName = _tablespaceName;
        retVal._valueList = _valueList;
        return retVal;
    }
    private void notifyAboutChanges()
    {
    }

    #region Overrides

    public override string ToString()
    {
        // Status priority is Added, Dropped, Merged, Split, Exchanged. A record both added and
        // merged shows only the added label, for example "SP1 (Added)".
        if (IsAdded)
        {
            return _subpartitionName + bracketEdged(_addedStr);
        }
        else if (IsDropped)
        {
            return _subpartitionName + bracketEdged(_droppedStr);
        }
        else if (!string.IsNullOrEmpty(MergedTo))
        {
            return _subpartitionName + bracketEdged(_mergedStr + " " + MergedTo);
        }
        else if (IsSplitted)
        {
            return _subpartitionName + bracketEdged(_splittedStr);
        }
        else if (IsExchanged)
        {
            return _subpartitionName + bracketEdged(_exchangedStr);
        }
        else
        {
            return _subpartitionName;
        }
    }

    /// <summary>
    /// For example, "Dropped" becomes " (Dropped)", with a leading space so it follows the name.
    /// </summary>
    private string bracketEdged(string str)
    {
        return " (" + str + ")";
    }
		#endregion Overrides

	}
}
