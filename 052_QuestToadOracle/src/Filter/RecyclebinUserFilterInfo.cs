/*
 * Represents criteria for listing Oracle recycle bin entries as a serializable SqlFilterInfo.
 * Choice criteria such as operation, object type and the undrop and purge flags are flags enums
 * whose set bits carry SQL literals, with 0 meaning Any. Text and size criteria are nested
 * StringFilterInfo and NumberFilterInfo objects, created eagerly and exposed through getters only.
 * Clone runs the copy constructor, which copies enums by value and clones each nested filter.
 * Equals extends base equality across every criterion, while hashing stays with the base.
 */
using System;
using System.Data;
using System.Drawing;
using System.Runtime.Serialization;
using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Settings;

namespace Quest.Toad.Oracle.Filter
{
	/// <summary>
	/// GetColumnName points this filter's own name test at the original_name column, lowered when
	/// CaseSensitive is off.
	/// </summary>
	[Serializable]
	public sealed class RecyclebinUserFilterInfo : SqlFilterInfo
	{
		public RecyclebinUserFilterInfo()
		{
		}
		/// <summary>
		/// The four enum fields are copied by value, and each of the five nested filters is cloned
		/// so the copy owns them.
		/// </summary>
		public RecyclebinUserFilterInfo(RecyclebinUserFilterInfo copy) : base(copy)
		{
			operation = copy.operation;
			type = copy.type;
			tsName = (StringFilterInfo)copy.tsName.Clone();
			createtime = (StringFilterInfo)copy.createtime.Clone();
			droptime = (StringFilterInfo)copy.droptime.Clone();
			partitionName = (StringFilterInfo)copy.partitionName.Clone();
			canUndrop = copy.canUndrop;
			canPurge = copy.canPurge;
			space = (NumberFilterInfo)copy.space.Clone();
		}

		#region Serialization

		/// <summary>
		/// Field initializers run first, so all five nested filters exist before CustomDeserializer
		/// fills this instance; no base deserialization constructor is chained.
		/// </summary>
		public RecyclebinUserFilterInfo(SerializationInfo sinfo, StreamingContext sc)
		{
			ModuleSettings.CustomDeserializer(this, sinfo, sc);
		}

		override public object Clone()
		{
			return new RecyclebinUserFilterInfo(this);
		}
		#endregion

		[GlobalizedNameAttribute("Operation")]
		[SqlFilterColumn("OPERATION")]
		public OperationEnum Operation
		{
			get { return operation; }
			set { operation = value; }
		}
		OperationEnum operation;

		[GlobalizedNameAttribute("Type")]
		[SqlFilterColumn("TYPE")]
		public TypeEnum Type
		{
			get { return type; }
			set { type = value; }
		}
		TypeEnum type;

		/// <summary>
		/// String columns list a plain and a LOWER form, matching the case-sensitive or
		/// case-insensitive choice that GetColumnName makes from CaseSensitive.
		/// </summary>
		[GlobalizedNameAttribute("Tablespace Name")]
		[SqlFilterColumn("TS_NAME", "LOWER(TS_NAME)")]
		public StringFilterInfo TsName
		{
			get { return tsName; }
		}
		StringFilterInfo tsName = new StringFilterInfo();

		/// <summary>
		/// Creation time is matched as text through a string filter with a lowered form, not
		/// through a date filter; Droptime below works the same way.
		/// </summary>
		[GlobalizedNameAttribute("Createtime")]
		[SqlFilterColumn("CREATETIME", "LOWER(CREATETIME)")]
		public StringFilterInfo Createtime
		{
			get { return createtime; }
		}
		StringFilterInfo createtime = new StringFilterInfo();

		[GlobalizedNameAttribute("Droptime")]
		[SqlFilterColumn("DROPTIME", "LOWER(DROPTIME)")]
		public StringFilterInfo Droptime
		{
			get { return droptime; }
		}
		StringFilterInfo droptime = new StringFilterInfo();

		[GlobalizedNameAttribute("Partition Name")]
		[SqlFilterColumn("PARTITION_NAME", "LOWER(PARTITION_NAME)")]
		public StringFilterInfo PartitionName
		{
			get { return partitionName; }
		}
		StringFilterInfo partitionName = new StringFilterInfo();

		[GlobalizedNameAttribute("Can Undrop")]
		[SqlFilterColumn("CAN_UNDROP")]
		public CanUndropEnum CanUndrop
		{
			get { return canUndrop; }
			set { canUndrop = value; }
		}
		CanUndropEnum canUndrop;

		[GlobalizedNameAttribute("Can Purge")]
		[SqlFilterColumn("CAN_PURGE")]
		public CanPurgeEnum CanPurge
		{
			get { return canPurge; }
			set { canPurge = value; }
		}
		CanPurgeEnum canPurge;

		/// <summary>
		/// Numeric column, so only one column form is given, and the comparison is left to
		/// NumberFilterInfo.
		/// </summary>
		[GlobalizedNameAttribute("Space")]
		[SqlFilterColumn("SPACE")]
		public NumberFilterInfo Space
		{
			get { return space; }
		}
		NumberFilterInfo space = new NumberFilterInfo();

		/// <summary>
		/// In case-insensitive mode the column is wrapped in LOWER; for example, an original name
		/// BIG_T is compared as big_t.
		/// </summary>
		protected override string GetColumnName()
		{
			return CaseSensitive ? "original_name" : "LOWER(original_name)";
		}

		/// <summary>
		/// Drop = 1 and Truncate = 2 can be combined as 3 to pick both; Any is 0 and carries no
		/// literal.
		/// </summary>
		[Serializable, Flags]
		public enum OperationEnum
		{
			[GlobalizedNameAttribute("Any")]			Any = 0,
			[GlobalizedNameAttribute("Drop"), SqlLiteralAttribute("'DROP'")]	    	Drop = 1,
			[GlobalizedNameAttribute("Truncate"), SqlLiteralAttribute("'TRUNCATE'")] 		Truncate = 2,
		}

		/// <summary>
		/// Members are successive powers of two from 1 to 131072, eighteen bits in all, so any mix
		/// fits in an int; for example, Table | Trigger = 1025. The partition literals keep their
		/// mixed-case text.
		/// </summary>
		[Serializable, Flags]
		public enum TypeEnum
		{
			[GlobalizedNameAttribute("Any")]					 Any = 0,
			[GlobalizedNameAttribute("Table"), SqlLiteralAttribute("'TABLE'")]            		Table = 1,
			[GlobalizedNameAttribute("Normal Index"), SqlLiteralAttribute("'NORMAL INDEX'")]           NormalIndex = 2,
			[GlobalizedNameAttribute("Bitmap Index"), SqlLiteralAttribute("'BITMAP INDEX'")]        	BitmapIndex = 4,
			[GlobalizedNameAttribute("Nested Table"), SqlLiteralAttribute("'NESTED TABLE'")]         	NestedTable = 8,
			[GlobalizedNameAttribute("LOB"), SqlLiteralAttribute("'LOB'")]           			LOB = 16,
			[GlobalizedNameAttribute("LOB Index"), SqlLiteralAttribute("'LOB INDEX'")]           	LOBIndex = 32,
			[GlobalizedNameAttribute("Domain Index"), SqlLiteralAttribute("'DOMAIN INDEX'")]        	DomainIndex = 64,
			[GlobalizedNameAttribute("IOT Top Index"), SqlLiteralAttribute("'IOT TOP INDEX'")]        	IOTTopIndex = 128,
			[GlobalizedNameAttribute("IOT Overflow Segment"), SqlLiteralAttribute("'IOT OVERFLOW SEGMENT'")]	IOTOverflowSegment = 256,
			[GlobalizedNameAttribute("IOT Mapping Table"), SqlLiteralAttribute("'IOT MAPPING TABLE'")]   	IOTMappingTable = 512,
			[GlobalizedNameAttribute("Trigger"), SqlLiteralAttribute("'TRIGGER'")]   				Trigger = 1024,
			[GlobalizedNameAttribute("Constraint"), SqlLiteralAttribute("'CONSTRAINT'")]   			Constraint = 2048,
			[GlobalizedNameAttribute("Table Partition"), SqlLiteralAttribute("'Table Partition'")]     	TablePartition = 4096,
			[GlobalizedNameAttribute("Table Composite Partition"), SqlLiteralAttribute("'Table Composite Partition'")]   TableCompositePartition = 8192,
			[GlobalizedNameAttribute("Index Partition"), SqlLiteralAttribute("'Index Partition'")]			IndexPartition = 16384,
			[GlobalizedNameAttribute("Index Composite Partition"), SqlLiteralAttribute("'Index Composite Partition'")]IndexCompositePartition = 32768,
			[GlobalizedNameAttribute("LOB Partition"), SqlLiteralAttribute("'LOB Partition'")]          LOBPartition = 65536,
			[GlobalizedNameAttribute("LOB Composite Partition"), SqlLiteralAttribute("'LOB Composite Partition'")]LOBCompositePartition = 131072,
		}

		/// <summary>
		/// Yes and No are separate bits, so Yes | No = 3 selects both, while Any is 0 with no
		/// literal.
		/// </summary>
		[Serializable, Flags]
		public enum CanUndropEnum
		{
			[GlobalizedNameAttribute("Any")]									Any = 0,
			[GlobalizedNameAttribute("No"), SqlLiteralAttribute("'NO'")]		No = 1,
			[GlobalizedNameAttribute("Yes"), SqlLiteralAttribute("'YES'")]		Yes = 2,
		}

		[Serializable, Flags]
		public enum CanPurgeEnum
		{
			[GlobalizedNameAttribute("Any")]									Any = 0,
			[GlobalizedNameAttribute("No"), SqlLiteralAttribute("'NO'")]		No = 1,
			[GlobalizedNameAttribute("Yes"), SqlLiteralAttribute("'YES'")]		Yes = 2,
		}

		/// <summary>
		/// Hashing relies on base state only. Equals never widens base equality, so equal objects
		/// keep equal hashes as long as the base pair stays consistent.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			// The base check runs first; if it passes, the cast below returns null for any other
			// filter type, which gives false.
			if(!base.Equals(obj))
				return false;

			var o = obj as RecyclebinUserFilterInfo;
			// All nine criteria must match; nested filters use their own Equals and enums compare
			// by value.
			return o != null
				   && operation.Equals(o.operation)
				   && type.Equals(o.type)
				   && tsName.Equals(o.tsName)
				   && createtime.Equals(o.createtime)
				   && droptime.Equals(o.droptime)
				   && partitionName.Equals(o.partitionName)
				   && canUndrop.Equals(o.canUndrop)
				   && canPurge.Equals(o.canPurge)
				   && space.Equals(o.space);
		}
	}
}
