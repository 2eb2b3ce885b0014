using System;
using System.Runtime.Serialization;
using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Settings;

namespace Quest.Toad.DB2.Filter
{
	/// <summary>
	/// Filter for associative array types, with schema, source (the element type), length and remarks fields.
	/// </summary>
	[Serializable]
	public sealed class AssociativeArrayTypeFilterInfo : DB2SqlFilterInfo
	{
		private readonly StringFilterInfo typeschema = new StringFilterInfo();

		private readonly StringFilterInfo sourceschema = new StringFilterInfo();

		private readonly StringFilterInfo sourcename = new StringFilterInfo();

		/// <summary>
		/// Length is a number filter, so its column has no lower-cased variant.
		/// </summary>
		private readonly NumberFilterInfo length = new NumberFilterInfo();

		private readonly StringFilterInfo remarks = new StringFilterInfo();

		[PropertyOrder(1)]
		[GlobalizedName("Schema")]
		[GlobalizedCategory("Additional Fields")]
		[SqlFilterColumn("TYPESCHEMA", "LOWER(TYPESCHEMA)")]
		public StringFilterInfo Typeschema => typeschema;

		[PropertyOrder(2)]
		[SqlFilterColumn("SOURCESCHEMA", "LOWER(SOURCESCHEMA)")]
		[GlobalizedCategory("Additional Fields")]
		[GlobalizedName("Source Schema")]
		public StringFilterInfo Sourceschema => sourceschema;

		[PropertyOrder(3)]
		[GlobalizedName("Source Name")]
		[GlobalizedCategory("Additional Fields")]
		[SqlFilterColumn("SOURCENAME", "LOWER(SOURCENAME)")]
		public StringFilterInfo Sourcename => sourcename;

		[SqlFilterColumn("LENGTH")]
		[PropertyOrder(4)]
		[GlobalizedName("Length")]
		[GlobalizedCategory("Additional Fields")]
		public NumberFilterInfo Length => length;

		[PropertyOrder(5)]
		[GlobalizedCategory("Additional Fields")]
		[SqlFilterColumn("REMARKS", "LOWER(REMARKS)")]
		[GlobalizedName("Remarks")]
		public StringFilterInfo Remarks => remarks;

		/// <summary>
		/// TypeName must be a column name visible in the query; it is lowered when matching ignores
		/// case.
		/// </summary>
		protected override string GetColumnName()
		{
			if (base.CaseSensitive)
			{
				return "TypeName";
			}
			return "LOWER(TypeName)";
		}

		public AssociativeArrayTypeFilterInfo()
		{
		}

		/// <summary>
		/// Clones each sub-filter; a field added later needs a line here, in Equals, and a
		/// property.
		/// </summary>
		public AssociativeArrayTypeFilterInfo(AssociativeArrayTypeFilterInfo copy)
			: base((SqlFilterInfo)copy)
		{
			typeschema = (StringFilterInfo)((FilterInfo)copy.typeschema).Clone();
			sourceschema = (StringFilterInfo)((FilterInfo)copy.sourceschema).Clone();
			sourcename = (StringFilterInfo)((FilterInfo)copy.sourcename).Clone();
			length = (NumberFilterInfo)((FilterInfo)copy.length).Clone();
			remarks = (StringFilterInfo)((FilterInfo)copy.remarks).Clone();
		}

		public AssociativeArrayTypeFilterInfo(SerializationInfo sinfo, StreamingContext sc)
		{
			ModuleSettings.CustomDeserializer(this, sinfo, sc);
		}

		public override object Clone()
		{
			return new AssociativeArrayTypeFilterInfo(this);
		}

		/// <summary>
		/// Base-only hash keeps equal objects equal in hash, since Equals also checks base first.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Returns false at once when the shared name settings differ.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (!base.Equals(obj))
			{
				return false;
			}
			return obj is AssociativeArrayTypeFilterInfo rowTypeFilterInfo && typeschema.Equals(rowTypeFilterInfo.typeschema) && sourceschema.Equals(rowTypeFilterInfo.sourceschema) && sourcename.Equals(rowTypeFilterInfo.sourcename) && length.Equals(rowTypeFilterInfo.length) && remarks.Equals(rowTypeFilterInfo.remarks);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ModuleSettings.CustomSerializer(this, info, context);
		}
	}
}
