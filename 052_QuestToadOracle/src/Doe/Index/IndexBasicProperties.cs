/*
 * Holds the settings of one index for a globalized property grid: the table or cluster it belongs
 * to, the owning schema, tablespace, type, uniqueness, partitioning, and a group of alter-only
 * options. The connection given to the constructor feeds the list properties, whose names match
 * the first string argument of the TrlEditor attributes, as do IndexTableSchema and ClusterSchema.
 * PropertyFilter shows or hides properties based on IndexType, Altering and the
 * DeallocateUnusedSpace, AllocateNewExtent and ShrinkSpace flags. ForceReadOnly locks the identity
 * properties once Altering is true. Equality compares the fields one by one, and Clone copies
 * every field through a private copy constructor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

using Quest.Toad;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;
using Quest.Toad.Db;

using Quest.Toad.Oracle.Trl.Tablespace;
using Quest.Toad.Oracle.Trl.Clusters;

using Quest.Toad.Oracle.Doe.Common.Enums;
using Quest.Toad.Oracle.Doe.Utils;

namespace Quest.Toad.Oracle.Doe.Index
{
	[TypeConverter(typeof(GlobalizedTypeConverter))]
	public sealed class  IndexBasicProperties:GlobalizedObject, ICloneable
	{
		#region PRIVATE VARIABLES
		
		  /// <summary>
		  /// Read by the four list properties on every access; if it is null, reading any of them
		  /// throws a NullReferenceException.
		  /// </summary>
		  private IConnection connection;
		  /// <summary>
		  /// When true, ForceReadOnly locks the identity properties and PropertyFilter shows the
		  /// Alter Options group; the copy constructor carries it over to clones.
		  /// </summary>
		  private bool altering = false;
		  private ITrl table,tableSchema, cluster, clusterSchema, tablespace;
		  IndexTypeEnum indexType;
		  private IndexPartitionEnum indexPartition;
		  IndexUniquenessEnum indexUniqueness;
		  
		 /// <summary>
		 /// keepUnusedSpace starts as the DoeUtils.AllValueString marker, not a number; its unit is
		 /// held apart in keepUnusedSpaceUnits.
		 /// </summary>
		 bool deallocateUnusedSpace=false;           private string keepUnusedSpace=DoeUtils.AllValueString;
		 EnumStorageUnit keepUnusedSpaceUnits =  EnumStorageUnit.Bytes;
		 /// <summary>
		 /// sizeOfNewExtent starts as the DoeUtils.ComputeValueString marker, and its unit is held
		 /// apart in sizeOfNewExtentUnits.
		 /// </summary>
		 bool allocateNewExtent=false;               private string sizeOfNewExtent=DoeUtils.ComputeValueString;
		EnumStorageUnit sizeOfNewExtentUnits = EnumStorageUnit.Bytes;
		bool markUnusable=false;
		
		bool rebuild=false;
		
		bool coalesce=false;
		
		/// <summary>
		/// Gates the visibility of compactOnly and cascade in PropertyFilter.
		/// </summary>
		bool shrinkSpace=false;
		
		bool compactOnly=false;
		bool cascade=false;
		#endregion PRIVATEVARIABLES
		
		#region CONSTRUCTORS


		/// <summary>
		/// Only the connection is set; enums keep their zero value, bools are false and the two
		/// size strings keep their DoeUtils markers.
		/// </summary>
		public IndexBasicProperties(IConnection connection) {
			this.connection = connection;
		}
		
		/// <summary>
		/// clone constructor
		/// </summary>
		private IndexBasicProperties(IndexBasicProperties indexProperties) {
			
			// Reference fields are copied as references, so a clone shares the same connection and
			// ITrl objects as its source.
			connection=indexProperties.connection;  
		  	tableSchema=indexProperties.tableSchema;
		  	clusterSchema=indexProperties.clusterSchema;
		  	tablespace=indexProperties.tablespace;
			table=indexProperties.table;      
		  	cluster=indexProperties.cluster;
		  	indexType=indexProperties.indexType;
		  	indexUniqueness=indexProperties.indexUniqueness;
		  	indexPartition=indexProperties.indexPartition;
		  	altering=indexProperties.altering;
		  	
		  	deallocateUnusedSpace=indexProperties.deallocateUnusedSpace;
		  	keepUnusedSpace=indexProperties.keepUnusedSpace;
		  	keepUnusedSpaceUnits= indexProperties.keepUnusedSpaceUnits;
			allocateNewExtent=indexProperties.allocateNewExtent;
			sizeOfNewExtent=indexProperties.sizeOfNewExtent;
			sizeOfNewExtentUnits =  indexProperties.sizeOfNewExtentUnits;
			markUnusable=indexProperties.markUnusable;
			
			rebuild =indexProperties.rebuild;
			coalesce=indexProperties.coalesce;		
			shrinkSpace=indexProperties.shrinkSpace;
			
			compactOnly=indexProperties.compactOnly;	
			cascade=indexProperties.cascade;		
		}

		#endregion CONSTRUCTORS

		#region PROPERTIES

		/// <summary>
		/// Hidden from the grid; set it before the grid is shown so ForceReadOnly and
		/// PropertyFilter reflect alter mode.
		/// </summary>
		[Browsable(false)]
		public bool Altering
		{
			get { return altering; }
			set { altering = value; }
		}

		/// <summary>
		/// PropertyFilter reads this value to choose between the table properties and the cluster
		/// properties.
		/// </summary>
		[GlobalizedName("On"),  GlobalizedCategory(" Index")]
		[PropertyChange(true), PropertyOrder(1)]
		public IndexTypeEnum IndexType
		{
			get { return indexType; }
			set { indexType = value; }
		}

		[TrlEditor("SchemaList", TrlDisplayType.Default),Required(typeof(TrlEditor))]
		[Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
		[GlobalizedName("Table Schema"), GlobalizedCategory(" Index")]
		[PropertyOrder(2),GlobalizedDescriptionAttribute("The schema that will own the trigger.")]
		public ITrl IndexTableSchema
		{
			get { return tableSchema; }
			set { tableSchema = value; }
		}

		/// <summary>
		/// Shares PropertyOrder 2 with IndexTableSchema; PropertyFilter shows this one only when
		/// IndexType is Cluster and that one only when it is Table, so the two never appear
		/// together.
		/// </summary>
		[TrlEditor("SchemasWithClustersList", TrlDisplayType.Default), Required(typeof(TrlEditor))]
		[Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
		[GlobalizedName("Cluster Schema"), GlobalizedCategory(" Index")]
		[PropertyOrder(2), GlobalizedDescriptionAttribute("The schema that will own the trigger.")]
		public ITrl ClusterSchema
		{
			get { return clusterSchema; }
			set { clusterSchema = value; }
		}

		/// <summary>
		/// The first editor argument names the IndexTableSchema property above, so the table choice
		/// goes with the chosen schema.
		/// </summary>
		[TrlEditor("IndexTableSchema", TrlDisplayType.Default, "TABLE", null), Required(typeof(TrlEditor))]
		[Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
		[GlobalizedName("Table"), GlobalizedCategory(" Index")]
		[PropertyChange(true), PropertyOrder(3), GlobalizedDescription("The table the index is associated with.")]
		public ITrl IndexTable
		{
			get { return table; }
			set { table = value; }
		}

		/// <summary>
		/// The first editor argument names the ClusterSchema property, and clusters are shown by
		/// full name.
		/// </summary>
		[TrlEditor("ClusterSchema", TrlDisplayType.FullName, "CLUSTERS", null), Required(typeof(TrlEditor))]
		[Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
		[GlobalizedName("Cluster"), GlobalizedCategory(" Index")]
		[PropertyChange(true), PropertyOrder(3), GlobalizedDescription("The cluster the index is associated with.")]
		public ITrl IndexCluster
		{
			get { return cluster; }
			set { cluster = value; }
		}

		[GlobalizedName("Type"), GlobalizedCategory(" Index")]
		[PropertyChange(true), PropertyOrder(4)]
		public IndexUniquenessEnum IndexUniqueness
		{
			get { return indexUniqueness; }
			set { indexUniqueness = value; }
		}

		/// <summary>
		/// The tablespace associated with the object
		/// </summary>
		[TrlEditor("TablespaceList", TrlDisplayType.Default)]
		[Editor(typeof(TrlEditor), typeof(UITypeEditor))]
		[GlobalizedName("Tablespace"), GlobalizedCategory(" Index")]
		[PropertyOrder(5), GlobalizedDescription("The tablespace where this index is stored.")]
		public ITrl Tablespace
		{
			get { return tablespace; }
			set { tablespace = value; }
		}

		[GlobalizedName("Partitioned"), GlobalizedCategory(" Index")]
		[PropertyChange(true), PropertyOrder(6)]
		public IndexPartitionEnum IndexPartition
		{
			get { return indexPartition; }
			set { indexPartition = value; }
		}

		[Browsable(false)]
		public ITrl SchemaList
		{
			get { return connection.SchemaTrl ; }
		}

		[Browsable(false)]
		public ITrl TablespaceList
		{
			// Builds a new list object on each read, at the schema location with "/TABLESPACES"
			// appended; TablespaceList is named by the Tablespace editor.
			get { return new TablespaceListTrl(connection.SchemaTrl.Location + "/TABLESPACES", connection); }
		}

		[Browsable(false)]
		public ITrl ClusterList
		{
			// Same pattern as TablespaceList but with "/CLUSTERS"; no editor attribute in this
			// class names this property.
			get { return new ClusterListTrl(connection.SchemaTrl.Location + "/CLUSTERS", connection);}
		}

		[Browsable(false)]
		public ITrl SchemasWithClustersList
		{
			// Unlike the other lists, the path starts from TrlParser.BaseTrl rather than
			// SchemaTrl.Location, with "/SCHEMASWITHCLUSTERS" appended; the ClusterSchema editor
			// names this property.
			get { TrlParser dp = new TrlParser(connection.SchemaTrl);
				return new SchemasWithClustersListTrl(dp.BaseTrl + "/SCHEMASWITHCLUSTERS", connection); }
		}
		
		#region Alter Index properties....		
		
		/// <summary>
		/// Shown only while altering; when true it also shows KeepUnusedSpace and
		/// KeepUnusedSpaceUnits.
		/// </summary>
		[GlobalizedName("Deallocate Unused Space"),  GlobalizedCategory("Alter Options")]
		[PropertyChange(true), PropertyOrder (1)]
		public bool DeallocateUnusedSpace
		{
			get{return deallocateUnusedSpace;}
			set{deallocateUnusedSpace=value;}
		}
		
		/// <summary>
		/// Visible only when both altering and deallocateUnusedSpace are true.
		/// </summary>
		[Editor(typeof(IndexPropertiesAllFieldEditor), typeof(UITypeEditor))]		
		[GlobalizedName("Keep Unused Space"),  GlobalizedCategory("Alter Options")]
		[PropertyOrder(2),GlobalizedDescriptionAttribute("Select Default to free all unused space")]
		public string KeepUnusedSpace
		{
			get{return keepUnusedSpace;}
			set{keepUnusedSpace=value;}
		}		
		
		[GlobalizedName("Keep Unused Space Units"), GlobalizedCategory("Alter Options")]
		[PropertyOrder(3)]
		public EnumStorageUnit KeepUnusedSpaceUnits
		{
			get{return keepUnusedSpaceUnits;}
			set{keepUnusedSpaceUnits=value;}
		}
		
		/// <summary>
		/// Shown only while altering; when true it also shows SizeOfNewExtent and
		/// SizeOfNewExtentUnits.
		/// </summary>
		[GlobalizedName("Allocate New Extent"), GlobalizedCategory("Alter Options")]
		[PropertyChange(true),PropertyOrder(4)]
		public bool AllocateNewExtent
		{
			get{return allocateNewExtent;}
			set{allocateNewExtent=value;}
		}
		
		
		/// <summary>
		/// Visible only when both altering and allocateNewExtent are true.
		/// </summary>
		[Editor(typeof(IndexPropertiesComputeFieldEditor), typeof(UITypeEditor))]		
		[GlobalizedName("Size Of New Extent"),  GlobalizedCategory("Alter Options")]
		[PropertyOrder(5),GlobalizedDescriptionAttribute("Select Compute to compute size")]
		public string SizeOfNewExtent
		{
			get{return sizeOfNewExtent;}
			set{sizeOfNewExtent=value;}
		}		
		
		[GlobalizedName("Size Of New Extent Units"), GlobalizedCategory("Alter Options")]
		[PropertyOrder(6)]
		public EnumStorageUnit SizeOfNewExtentUnits
		{
			get{return sizeOfNewExtentUnits;}
			set{sizeOfNewExtentUnits=value;}
		}
		
		[GlobalizedName("Mark Unusable"), GlobalizedCategory("Alter Options")]
		[PropertyOrder(7)]
		public bool MarkUnusable
		{
			get{return markUnusable;}
			set{markUnusable=value;}
		}
		
		[GlobalizedName("Rebuild"), GlobalizedCategory("Alter Options")]
		[PropertyOrder(8)]
		public bool Rebuild
		{
			get{return rebuild;}
			set{rebuild=value;}
		}
		
		[GlobalizedName("Coalesce"), GlobalizedCategory("Alter Options")]
		[PropertyOrder(9)]
		public bool Coalesce
		{
			get{return coalesce;}
			set{coalesce=value;}
		}
		
		/// <summary>
		/// Shown only while altering; when true it also shows CompactOnly and Cascade.
		/// </summary>
		[GlobalizedName("Shrink Space"), GlobalizedCategory("Alter Options")]
		[PropertyChange(true), PropertyOrder(10)]
		public bool ShrinkSpace
		{
			get{return shrinkSpace;}
			set{shrinkSpace=value;}
		}
		
		[GlobalizedName("Compact Only"), GlobalizedCategory("Alter Options")]
		[PropertyOrder(11)]
		public bool CompactOnly
		{
			get{return compactOnly;}
			set{compactOnly=value;}
		}
		
		[GlobalizedName("Cascade"), GlobalizedCategory("Alter Options")]
		[PropertyOrder(12)]
		public bool Cascade
		{
			get{return cascade;}
			set{cascade=value;}
		}

		
		#endregion Alter Index properties..
		#endregion PROPERTIES

		/// <summary>
		/// Only the five identity properties can be forced read-only, and only while altering. For
		/// example, with altering true, IndexTable is locked but Tablespace and all Alter Options
		/// stay editable.
		/// </summary>
		protected override bool ForceReadOnly(PropertyDescriptor oProp) {
			switch (oProp.Name) {
			    case ("IndexTableSchema"):
			    case ("IndexTable"):
			    case ("IndexType"):
			    case ("IndexUniqueness"):
			    case ("IndexPartition"): return altering;
			}
			return false;
		}

		/// <summary>
		/// PropertyFilter routine manages the visibility of most properties in the
		/// properites window.
		/// </summary>
		protected override bool PropertyFilter(PropertyDescriptor oProp) {
			// A true result shows the property. For example, with IndexType Table and altering
			// false, the table, schema, partition and uniqueness properties show, both cluster
			// properties hide, and every Alter Options property hides. With altering true and
			// shrinkSpace false, ShrinkSpace shows but CompactOnly and Cascade stay hidden.
			// Tablespace and IndexType match no case and always show.
			switch (oProp.Name) {
				case ("IndexCluster"):
				case ("ClusterSchema"): return indexType == IndexTypeEnum.Cluster;
				case ("IndexTable"):
				case ("IndexTableSchema"):
				case ("IndexPartition"):
				case ("IndexUniqueness"): return indexType == IndexTypeEnum.Table;
				case ("DeallocateUnusedSpace"): 
				case ("AllocateNewExtent"):
				case ("MarkUnusable"):
				case ("Rebuild"): 
				case ("Coalesce"): 
				case ("ShrinkSpace"): return altering;
				case ("KeepUnusedSpace"):
				case ("KeepUnusedSpaceUnits"): return altering && deallocateUnusedSpace;
				case ("SizeOfNewExtent"):
				case ("SizeOfNewExtentUnits"): return altering && allocateNewExtent;
				case ("CompactOnly"): 
				case ("Cascade"): return altering && shrinkSpace;
			}
			return true;
		}

		#region OPERATORS
		 
		 /// <summary>
		 /// Compares Lhs to Rhs and returns true if they are exactly the same...
		 /// </summary>
		public static bool operator ==(IndexBasicProperties  lhs, IndexBasicProperties rhs)
		{
			//Perform a reference compare, if they are the same object then return true...
			if ((object)lhs == (object)rhs) return true;
			//if either object is Nothing, the objects are not the same so return a false...
			if (((object)lhs == null || (object)rhs == null)) return false;
			//compare the variables that we want.
			try {
				// tableSchema is compared by Location. The other references are compared by
				// identity. Two null tableSchema values are equal; one null and one set are not.
				// Altering is not part of the comparison.
				return (lhs.connection == rhs.connection) && ((lhs.tableSchema == rhs.tableSchema) || (lhs.tableSchema != null && rhs.tableSchema != null && lhs.tableSchema.Location == rhs.tableSchema.Location))
																	&& (lhs.indexPartition == rhs.indexPartition)
																	&& (lhs.clusterSchema == rhs.clusterSchema)
																	&& (lhs.tablespace == rhs.tablespace) 
																	&& (lhs.table == rhs.table)
																	&& (lhs.cluster == rhs.cluster) 
																	&& (lhs.indexType == rhs.indexType) 
																	&& (lhs.indexUniqueness == rhs.indexUniqueness)
															
																	&& (lhs.deallocateUnusedSpace == rhs.deallocateUnusedSpace)
																	&& (lhs.keepUnusedSpace == rhs.keepUnusedSpace)
																	&& (lhs.keepUnusedSpaceUnits == rhs.keepUnusedSpaceUnits)
																	&& (lhs.allocateNewExtent == rhs.allocateNewExtent)
																	&& (lhs.sizeOfNewExtent == rhs.sizeOfNewExtent)
																	&& (lhs.sizeOfNewExtentUnits == rhs.sizeOfNewExtentUnits)
																	&& (lhs.markUnusable == rhs.markUnusable)

																	&& (lhs.rebuild == rhs.rebuild)
																	
																	&& (lhs.coalesce == rhs.coalesce)
																	
																	&& (lhs.shrinkSpace == rhs.shrinkSpace)
																	
																	&& (lhs.compactOnly == rhs.compactOnly)
																	&& (lhs.cascade == rhs.cascade);
				} catch  {
					// Any exception raised while comparing, such as from a Location getter, makes
					// the objects count as unequal.
					return false;
				}
		}
		  	
		/// <summary>
		/// returns the logical inverse of the equals ==
		/// </summary>
		public static bool operator !=(IndexBasicProperties lhs, IndexBasicProperties rhs)
		{
			// Because == returns true for two nulls, != returns false for them.
			return !(lhs == rhs);
		}
		
		/// <summary>
		/// overridden:
		/// used the opetator Equals function
		/// </summary>
		public override bool Equals(object indexBasicProperties)
		{
			// A null argument or one of another type gives false; otherwise the field comparison
			// in == decides.
			IndexBasicProperties temp = indexBasicProperties as IndexBasicProperties;
			if (temp == null) return false;
			return temp == this;
		}
		
		/// <summary>
		/// overridden: just returns the base class function
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		#endregion OPERATORS

		#region IMPLEMENTING TO CLONE

		public object Clone()
		{
			// Returns object as ICloneable requires, so callers cast the result back to
			// IndexBasicProperties.
			return new IndexBasicProperties(this);
		}
		
		#endregion IMPLEMENTING TO CLONE
	}
}
