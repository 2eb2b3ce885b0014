/*
 * Holds criteria for filtering DB2 LUW views by schema, definer, status, creation time and
 * remarks. The attributes on each property give its display name, order, category and SQL column.
 * Status is a flags enum held by value, and the other criteria are nested filter objects. Copy,
 * clone and equality handle the base class first and then these five fields.
 */
using System;
using System.Runtime.Serialization;

using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Settings;

namespace Quest.Toad.DB2.Filter
{
	[Serializable]
	public sealed class ViewFilterInfoLUW : DB2SqlFilterInfo
	{
		private readonly StringFilterInfo schema = new StringFilterInfo();
		private readonly StringFilterInfo definer = new StringFilterInfo();
		/// <summary>
		/// Defaults to StatusEnum.Any, which is 0.
		/// </summary>
		private StatusEnum status;
		private readonly DateTimeFilterInfo createTime = new DateTimeFilterInfo();
		private readonly StringFilterInfo remarks = new StringFilterInfo();


		[GlobalizedNameAttribute("Schema")]
		[SqlFilterColumnAttribute("VIEWSCHEMA", "LOWER(VIEWSCHEMA)")]
		[PropertyOrderAttribute(1)]
		[GlobalizedCategoryAttribute("Additional Fields")]
		public StringFilterInfo Schema => schema;

        [GlobalizedNameAttribute("Definer")]
		[SqlFilterColumnAttribute("DEFINER", "LOWER(DEFINER)")]
		[PropertyOrderAttribute(2)]
		[GlobalizedCategoryAttribute("Additional Fields")]
		public StringFilterInfo Definer => definer;

        [GlobalizedNameAttribute("Status")]
		[SqlFilterColumnAttribute("STATUS")]
		[PropertyOrderAttribute(3)]
		[GlobalizedCategoryAttribute("Additional Fields")]
		public StatusEnum Status 
		{
			get { return status; }
			set { status = value; }
		}

        [GlobalizedNameAttribute("Create Time")]
		[SqlFilterColumnAttribute("CREATE_TIME")]
		[PropertyOrderAttribute(4)]
		[GlobalizedCategoryAttribute("Additional Fields")]
		public DateTimeFilterInfo CreateTime => createTime;

        [GlobalizedNameAttribute("Remarks")]
		[SqlFilterColumnAttribute("REMARKS", "LOWER(REMARKS)")]
		[PropertyOrderAttribute(5)]
		[GlobalizedCategoryAttribute("Additional Fields")]
		public StringFilterInfo Remarks => remarks;

        public ViewFilterInfoLUW()
		{
		}

		/// <summary>
		/// Calls base(copy) for the inherited criteria, clones each nested filter, and copies
		/// status as a value.
		/// </summary>
		public ViewFilterInfoLUW(ViewFilterInfoLUW copy) : base(copy)
		{
			schema = (StringFilterInfo) copy.schema.Clone();
			definer = (StringFilterInfo) copy.definer.Clone();
			status = copy.status;
			createTime = (DateTimeFilterInfo) copy.createTime.Clone();
			remarks = (StringFilterInfo) copy.remarks.Clone();
		}
		
		public ViewFilterInfoLUW(SerializationInfo sinfo, StreamingContext sc)
		{
			ModuleSettings.CustomDeserializer(this, sinfo, sc);
		}

		/// <summary>
		/// Matches on TabName, wrapped in LOWER when CaseSensitive is false.
		/// </summary>
		protected override string GetColumnName()
		{
			return CaseSensitive ? "TabName" : "LOWER(TabName)";
		}

		/// <summary>
		/// With [Flags] and power-of-two values, members combine bitwise; for example, CheckPending
		/// | InoperativeView is 5. Each single flag carries a one-letter SQL literal, and Any (0)
		/// means no flag is set.
		/// </summary>
		[Serializable]
		[Flags]
		public enum StatusEnum
		{
			[SqlLiteral("'C'")]
			[GlobalizedNameAttribute("Check pending")]
			CheckPending = 0x0001,

			[SqlLiteral("'N'")]
			[GlobalizedNameAttribute("Normal view")]
			NormalView = 0x0002,

			[SqlLiteral("'X'")]
			[GlobalizedNameAttribute("Inoperative view")]
			InoperativeView = 0x0004,

			[GlobalizedNameAttribute("Any")]
			Any = 0
		}

		public override object Clone()
		{
			return new ViewFilterInfoLUW(this);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Requires base.Equals to pass and the other object to be a ViewFilterInfoLUW, then
		/// compares the five fields; status is compared by its whole bit value.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (!base.Equals(obj)) return false;
			if (!(obj is ViewFilterInfoLUW copy)) return false;			

			return (schema.Equals(copy.schema)
				&& definer.Equals(copy.definer)
				&& status.Equals(copy.status)
				&& createTime.Equals(copy.createTime)
				&& remarks.Equals(copy.remarks)
				);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ModuleSettings.CustomSerializer(this, info, context);
		}
	}
}
