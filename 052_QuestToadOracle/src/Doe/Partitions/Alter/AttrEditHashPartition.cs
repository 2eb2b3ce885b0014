/*
 * Exposes a partition record's name and tablespace as editable properties, with the owning
 * object's name available as a hidden read-only value. PartitionName and TableSpace read and write
 * straight through to the stored AttrPartitionRecord, so no copy of either value is kept here.
 * Each setter that actually changes a value calls notifyAboutChanges, which raises the base
 * class's update hook.
 */
using System;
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
	/// <summary>
	/// Summary description for AttrEditHashPartition.
	/// </summary>
	public sealed class AttrEditHashPartition : GlobalizedObject 
	{
		private AttrPartitionParentObject _parentAttributes;
		private AttrPartitionRecord _partitionRecord;

		public AttrEditHashPartition(AttrPartitionParentObject tableAttributes, AttrPartitionRecord partitionRecord)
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
				// Assigning the value already held is a no-op, so no update is raised for it.
				if (_partitionRecord.PartitionName != value) 
				{
					_partitionRecord.PartitionName = value;
					notifyAboutChanges();
				}
			}
		}
		//---------------------------------------------------------------------------
		[GlobalizedCategory("General"),
		GlobalizedName("Object Name"),
		PropertyOrder(20),
		ReadOnly(true),
		Browsable(false)]
		public string TableName
		{
			get
			{
				// Reached through the record's own ParentAttributes rather than the
				// tableAttributes passed to the constructor; Browsable(false) keeps it out of a
				// property grid.
				return _partitionRecord.ParentAttributes.ParentObjectName;
			}

		}
		//---------------------------------------------------------------------------
		[GlobalizedCategory("General"),
		GlobalizedName("Tablespace"),
		PropertyOrder(30)]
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
		////---------------------------------------------------------
		#region private methods	
		//---------
		private void notifyAboutChanges()
		{
			// Passes this object as sender and null as the event arguments.
			OnPropertiesUpdated(this,null);
		}
		#endregion
	}
}
