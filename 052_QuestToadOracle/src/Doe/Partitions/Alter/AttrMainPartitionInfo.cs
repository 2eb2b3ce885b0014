/*
 * Presents a table's fixed partitioning summary as a read-only property object: partition type and
 * columns, then subpartition type and columns. Every value is captured by the constructor and no
 * property has a setter, so nothing here raises updates. The PropertyFilter override asks
 * calculatePropertyVisible about each property by name. That hides the partition rows when
 * partitioning is false and the subpartition rows when subpartitioning is false.
 */
using System;
using System.ComponentModel;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle.Doe.Partitions.Enums;

namespace Quest.Toad.Oracle.Doe.Partitions.Alter
{

	/// <summary>
	/// Summary description for AttrMainPartitionInfo.
	/// </summary>
	public sealed class AttrMainPartitionInfo: GlobalizedObject 
  {

		private AttrPartitionParentObject _parentAttributes;

		/// <summary>
		/// Controls whether PartitionsType and PartitionColumnList are shown.
		/// </summary>
		private bool _partitioning;
    private EnumPartitionType _parentEnumPartitionsType;
    private string _partitionColumnList;

    /// <summary>
    /// Controls whether SubpartitionsType and SubpartitionColumnList are shown.
    /// </summary>
    private bool _subpartitioning;
    private EnumSubPartitionType _parentEnumSubPartitionsType;
    private string _subPartitionColumnList;



		public AttrMainPartitionInfo(AttrPartitionParentObject tableAttributes, bool partitioning, EnumPartitionType EnumPartitionType, string partitionColumnList, bool subpartitioning, EnumSubPartitionType EnumSubPartitionType, string subPartitionColumnList)
		{
			_parentAttributes = tableAttributes;
      _partitioning = partitioning;
      _parentEnumPartitionsType = EnumPartitionType;
      _partitionColumnList = partitionColumnList;
      _subpartitioning = subpartitioning;
      _parentEnumSubPartitionsType = EnumSubPartitionType;
      _subPartitionColumnList = subPartitionColumnList;
		}

		//--------------------------------------------------------
		[GlobalizedCategory("General"),
		GlobalizedName("Partition Type"),
		PropertyOrder(10),
		ReadOnly(true)]
		public EnumPartitionType PartitionsType
		{
			get
			{
				return _parentEnumPartitionsType;
			}
		}

		[GlobalizedCategory("General"),
		GlobalizedName("Partition columns"),
		PropertyOrder(20),
		ReadOnly(true)]
		public string PartitionColumnList
		{
			get
			{
				return _partitionColumnList;
			}
		}

		[GlobalizedCategory("General"),
		GlobalizedName("Subpartitions Type"),
		PropertyOrder(30),
		ReadOnly(true)]
		public EnumSubPartitionType SubpartitionsType
		{
			get
			{
				return _parentEnumSubPartitionsType;
			}
		}

		[GlobalizedCategory("General"),
		GlobalizedName("Subpartitions columns"),
		PropertyOrder(40),
		ReadOnly(true)]
		public string SubpartitionColumnList
		{
			get
			{
				return _subPartitionColumnList;
			}
		}


		#region private methods
		//---------

		private bool calculatePropertyVisible(string propertyName)
		{
			// Properties not named in the switch stay visible. Example: partitioning true with
			// subpartitioning false keeps PartitionsType and PartitionColumnList and drops both
			// subpartition rows.
			bool value = true;
			switch (propertyName)
			{
				case "PartitionsType":
					value = _partitioning;
					break;
				case "PartitionColumnList":
					value = _partitioning;
					break;
				case "SubpartitionsType":
					value = _subpartitioning;
					break;
				case "SubpartitionColumnList":
					value = _subpartitioning;
					break;
				default:
					break;
			}

			return value;
		}

		protected override bool PropertyFilter(PropertyDescriptor oProp) 
		{ 
			// Matches on the descriptor's Name, so the case strings must track the property names
			// exactly; a renamed property falls to the default and is always kept.
			return (calculatePropertyVisible(oProp.Name)); 
		} 


		#endregion
	}
}
