/*
 * Represents one partition of a table or index in the partition editor. It holds the partition's
 * name, upper bound and physical storage, with the tablespace living inside the storage. It also
 * holds its subpartitions and helpers for the allocate, exchange and merge/split/drop operations.
 * A record counts as added until SaveOrigCopy stores a snapshot of it. Its marker properties work
 * out merge and split state by scanning the parent's partition list, and ToString appends a
 * localized status label for display.
 */
using System;
using System.ComponentModel;
using Quest.Toad.Oracle.Doe.Common.Attributes.Physical;
using Quest.Toad.Oracle.Doe.Partitions.Alter;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Doe.Partitions
{
	public sealed class AttrPartitionRecord
	{
		#region Private vars
		private AttrPartitionParentObject _parentAttrs;
		private AttrPartitionSubPart _attrSubPart;
		private AttrPhysical _attrPhysical;
		private AttrPartitionAllocateOptions _alterPartitionAllocateOptions;
		private AttrPartitionExchange _attrPartitionExchange;
		private AttrPartitionMergeSplitDrop _attrPartitionMergeSplit;
		private AttrPartitionRecord _attrPartitionRecordOrig;
		private AttrNewHashPartition _newHashPartition;
		
		/// <summary>
		/// The localized labels are fetched when each record is constructed and are used only by
		/// ToString.
		/// </summary>
		private string _addedStr = Global.GetString("Added");
		private string _droppedStr = Global.GetString("Dropped");
		private string _splittedStr = Global.GetString("Splitted");
		private string _mergedStr = Global.GetString("Merged to");

		private string _partitionName = "";
		
		private string _upperBound = "";
		#endregion Private vars

		public AttrPartitionRecord(AttrPartitionParentObject parentAttrs)
		{
			_parentAttrs = parentAttrs;
			_attrSubPart = new AttrPartitionSubPart(this);
			// The physical attributes are built from the parent's Trl, object type and action
			// type, so the parent must be fully constructed first.
			_attrPhysical = new AttrPhysical(EnumPhysicalAttributeType.Partition, ParentAttributes.Trl, ParentAttributes.ParentObjectType, ParentAttributes.ActionType);
			_alterPartitionAllocateOptions = new AttrPartitionAllocateOptions(this._parentAttrs, this);
			_attrPartitionExchange = new AttrPartitionExchange(this._parentAttrs, this);
			// The name field starts as "", so this branch always runs and asks the parent for a
			// free generated name. Loaders and Copy then overwrite it.
			if  (string.IsNullOrEmpty(this.PartitionName))
			{
				this.PartitionName = this._parentAttrs.GetNewPartitionName();
			}
		}

		#region Public


		//Columns
		public string PartitionName
		{
			get
			{
				return _partitionName;
			}
			set
			{
				// The change hook runs only on an actual change. Its body is currently empty.
				if (_partitionName != value)
				{
					_partitionName = value;
					notifyAboutChanges();
				}

			}
		}
		/// <summary>
		/// The tablespace is not stored on the record; reads and writes go straight to the physical
		/// attributes.
		/// </summary>
		public string TablespaceName
		{
			get
			{
				return this._attrPhysical.Tablespace;
			}
			set
			{
				this._attrPhysical.Tablespace = value;
			}
		}

		public AttrNewHashPartition NewHashPartition
		{
			get
			{
				return this._newHashPartition;
			}
			set
			{
				this._newHashPartition = value;
			}
		}
		public string UpperBound
		{
			get
			{
				return _upperBound;
			}
			set
			{
				if (_upperBound != value)
				{
					_upperBound = value;
					notifyAboutChanges();
				}
			}
		}

#region NotBrowsable

		public AttrPhysical StoragePhysical
		{
			get
			{
				return _attrPhysical;
			}
		}

		public AttrPartitionParentObject ParentAttributes
		{
			get
			{
				return _parentAttrs;
			}
		}

		public AttrPartitionSubPart PartitionSubPart
		{
			get
			{
				return _attrSubPart;
			}
		}

		[Browsable(false)]
		public AttrPartitionAllocateOptions AlterAllocateOptions
		{
			get
			{
				return _alterPartitionAllocateOptions;
			}
		}

		[Browsable(false)]
		public AttrPartitionExchange AttrPartitionExchange
		{
			get
			{
				return _attrPartitionExchange;
			}
		}

		[Browsable(false)]
		public AttrPartitionMergeSplitDrop AttrMergeSplit
		{
			get
			{
				return _attrPartitionMergeSplit;
			}
			set
			{
				_attrPartitionMergeSplit = value;
			}
		}

		public AttrPartitionRecord OriginalPartRecord
		{
			get
			{
				return this._attrPartitionRecordOrig;
			}
		}
#endregion NotBrowsable

		#region GUI markers
		[Browsable(false)]
		public string MergedTo
		{
			get 
			{
				string mergedTo = "";
				// Searches every partition's merge settings for one that names this partition as
				// either source and returns that merge's result name. It returns "" when there is
				// none.
				foreach (AttrPartitionRecord rec in this._parentAttrs.AttrPartition.PartitionsList)
				{
					if (rec.AttrMergeSplit != null && rec.AttrMergeSplit.MergeIndicator)
					{
						if (rec.AttrMergeSplit.MergePartition1.Trim() == this.PartitionName.Trim() || rec.AttrMergeSplit.MergePartition2.Trim() == this.PartitionName.Trim())
						{
							mergedTo = rec.AttrMergeSplit.ResultMergePartitionName;
							break;
						}
					}
				}
				return mergedTo;
			}
		}

		[Browsable(false)]
		public bool IsDropped
		{
			get 
			{
				bool isDropped = false;
				if (this.AttrMergeSplit != null)
				{
					if (this.AttrMergeSplit.DropIndicator == true)
					{
						isDropped = true;
					}
				}
				return isDropped;
			}
		}

		[Browsable(false)]
		public bool IsSplitted
		{
			get 
			{
				bool isSplitted = false;
				if (this.AttrMergeSplit != null)
				{
					if (this.AttrMergeSplit.SplitIndicator == true)
					{
						isSplitted = true;
					}
				}
				return isSplitted;
			}
		}

		[Browsable(false)]
		public bool IsChildBySplit
		{
			get 
			{
				bool isChild = false;
				// True when any split in the parent's list names this partition as one of its two
				// targets.
				foreach (AttrPartitionRecord rec in this._parentAttrs.AttrPartition.PartitionsList)
				{
					if (rec.AttrMergeSplit != null && rec.AttrMergeSplit.SplitIndicator == true)
					{
						if (rec.AttrMergeSplit.SplitTo1.Trim() == this.PartitionName.Trim() || rec.AttrMergeSplit.SplitTo2.Trim() == this.PartitionName.Trim())
						{
							isChild = true;
							break;
						}
					}
				}
				return isChild;
			}
		}

		[Browsable(false)]
		public bool IsExchanged
		{
			get 
			{
				// A partition counts as exchanged when its exchange settings name a non-blank
				// table.
				return (this.AttrPartitionExchange != null && !string.IsNullOrEmpty(this.AttrPartitionExchange.WithTable.Trim()));
			}
		}

		[Browsable(false)]
		public bool IsAdded
		{
			get 
			{
				// A missing snapshot means the partition was not loaded from the database.
				if (this.OriginalPartRecord == null) 
				{
					return true;
				}
				else 
				{
					return false;
				}
			}
		}
		#endregion GUI markers
		/// <summary>
		/// The constructor generates a fresh name and new allocate and exchange helpers, then the
		/// name, bound, subpartitions and physical attributes are copied over. Merge/split,
		/// exchange, new-hash settings and the snapshot are not carried over, so a copy reports
		/// IsAdded as true.
		/// </summary>
		public AttrPartitionRecord Copy()
		{
			AttrPartitionRecord record = new AttrPartitionRecord(this._parentAttrs);
			record._partitionName = _partitionName;
			record._upperBound = _upperBound;
			record._attrSubPart = this._attrSubPart.Copy();
			record._attrPhysical = _attrPhysical.Copy();
			record._parentAttrs = _parentAttrs;
			return record;
		}

		public void SaveOrigCopy()
		{
			// Only the fields that Copy carries are preserved in this snapshot.
			this._attrPartitionRecordOrig = this.Copy();
		}

		/// <summary>
		/// Returns true with localized messages when the subpartition set reports a badly named
		/// entry. Otherwise both outputs stay empty.
		/// </summary>
		public bool FindSubpartitionWithError(out string error, out string errorDescr)
		{
			error = string.Empty;
			errorDescr = string.Empty;

			bool retVal = false;

			if (this._attrSubPart.IsSubpartitionsWithBadNameExists())
			{
				error = Global.GetString("Subpartition Name Is Too Long");
				errorDescr = Global.GetString("Subpartition name can not exceed 30 characters in length");
				retVal = true;
			}

			return retVal;
		}

		#endregion Public
		#region Private
		private void notifyAboutChanges()
		{
		}
		#endregion Private

		#region GUI stuff

		/// <summary>
		/// Labels are checked in a fixed order: added, dropped, merged, split. For example, P1
		/// merged into P9 shows "P1 (Merged to P9)", while a new partition marked for drop still
		/// shows "(Added)".
		/// </summary>
		public override string ToString()
		{
			if (this.IsAdded)
			{
				return _partitionName + this.bracketEdged(this._addedStr);
			}
			else if (this.IsDropped)
			{
				return _partitionName + this.bracketEdged(this._droppedStr);
			}
			else if (!string.IsNullOrEmpty(this.MergedTo))
			{
				return _partitionName + this.bracketEdged(this._mergedStr + " " + this.MergedTo);
			}
			else if (this.IsSplitted)
			{
				return _partitionName + this.bracketEdged(this._splittedStr);
			}
			else
			{
				return _partitionName;
			}
		}

		/// <summary>
		/// Wraps a label as " (Added)", including the leading space.
		/// </summary>
		private string bracketEdged(string str)
		{
			return " (" + str + ")";
		}

		#endregion GUI stuff

	}

}
