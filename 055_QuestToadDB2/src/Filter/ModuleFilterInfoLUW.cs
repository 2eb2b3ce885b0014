/*
 * Defines a serializable DB2 module filter that extends the base SQL filter with schema, owner,
 * remarks and create-time sub-filters, each bound to a SQL column through attributes. The module
 * name column is chosen by case sensitivity. Copying clones every sub-filter. Equality compares
 * the base state and then each sub-filter. Serialization in both directions is handed to
 * ModuleSettings.
 */
using System;
using System.Runtime.Serialization;
using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Settings;

namespace Quest.Toad.DB2.Filter
{
	#region ModuleFilterInfo

	[Serializable]
	public sealed class ModuleFilterInfoLUW : DB2SqlFilterInfo
	{
		#region Definition

		/// <summary>
		/// Text columns give both the raw column and its LOWER form; CreateTime gives only one,
		/// since dates have no case.
		/// </summary>
		[GlobalizedCategory("Additional Fields"), GlobalizedName("Schema"), SqlFilterColumn("MODULESCHEMA", "LOWER(MODULESCHEMA)"), PropertyOrder(1)]
		public StringFilterInfo Moduleschema
		{
			get { return moduleschema; }
		}
		private readonly StringFilterInfo moduleschema = new StringFilterInfo();

		[GlobalizedCategory("Additional Fields"), GlobalizedName("Create Time"), SqlFilterColumn("CREATE_TIME")]
		public DateTimeFilterInfo CreateTime
		{
			get { return createTime; }
		}
		private readonly DateTimeFilterInfo createTime = new DateTimeFilterInfo();

		[GlobalizedCategory("Additional Fields"), GlobalizedName("Owner"), SqlFilterColumn("OWNER", "LOWER(OWNER)"), PropertyOrder(2)]
		public StringFilterInfo Owner
		{
			get { return owner; }
		}
		private readonly StringFilterInfo owner = new StringFilterInfo();

		[GlobalizedCategory("Additional Fields"), GlobalizedName("Remarks"), SqlFilterColumn("REMARKS", "LOWER(REMARKS)"), PropertyOrder(5)]
		public StringFilterInfo Remarks
		{
			get { return remarks; }
		}
		private readonly StringFilterInfo remarks = new StringFilterInfo();


		protected override String GetColumnName()
		{
			// With CaseSensitive false this yields "LOWER(ModuleName)".
			return CaseSensitive ? "ModuleName" : "LOWER(ModuleName)";
		}
		#endregion

		#region Constructor
		public ModuleFilterInfoLUW()
			: base()
		{
		}

		public ModuleFilterInfoLUW(ModuleFilterInfoLUW copy)
			: base(copy)
		{
			// Cloning replaces the fresh instances from the field initializers, so later edits to
			// the copy never reach the source's sub-filters.
			moduleschema = (StringFilterInfo)copy.moduleschema.Clone();
			createTime = (DateTimeFilterInfo)copy.createTime.Clone();
			owner = (StringFilterInfo) copy.owner.Clone();
			remarks = (StringFilterInfo)copy.remarks.Clone();
		}

		public ModuleFilterInfoLUW(SerializationInfo sinfo, StreamingContext sc)
		{
			// ModuleSettings fills this instance's state and is the counterpart of GetObjectData.
			ModuleSettings.CustomDeserializer(this, sinfo, sc);
		}

		public override object Clone()
		{
			return new ModuleFilterInfoLUW(this);
		}

		public override int GetHashCode()
		{
			// Equal objects must already pass base.Equals, so hashing only base state stays
			// consistent.
			return base.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			if (!base.Equals(obj)) return false;

			var o = obj as ModuleFilterInfoLUW;
			return o != null
				&& moduleschema.Equals(o.moduleschema)
				&& createTime.Equals(o.createTime)
				&& owner.Equals(o.owner)
				&& remarks.Equals(o.remarks);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ModuleSettings.CustomSerializer(this, info, context);
		}
		#endregion
	}

	#endregion
}
