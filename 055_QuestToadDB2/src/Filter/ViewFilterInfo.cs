/*
 * Holds criteria for filtering views by schema, definer, column count, label and encoding scheme.
 * Each criterion is a nested filter object that attributes tie to a SQL column and display name.
 * Copying and equality handle the base class first and then these five fields. Serialization is
 * delegated to ModuleSettings.
 */
using System;
using System.Runtime.Serialization;

using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Settings;

namespace Quest.Toad.DB2.Filter
{
	[Serializable]
	public sealed class ViewFilterInfo : DB2SqlFilterInfo
	{
		private readonly StringFilterInfo creator = new StringFilterInfo();
		private readonly NumberFilterInfo columnCount = new NumberFilterInfo();
		private readonly StringFilterInfo label = new StringFilterInfo();
		private readonly StringFilterInfo createdBy = new StringFilterInfo();
		private readonly StringFilterInfo encodingScheme = new StringFilterInfo();

		/// <summary>
		/// String columns list two expressions, the stored column and its LOWER form; the numeric
		/// COLCOUNT column lists only one.
		/// </summary>
		[GlobalizedNameAttribute("Schema")]
		[SqlFilterColumnAttribute("V.CREATOR", "LOWER(V.CREATOR)")]
		[GlobalizedCategoryAttribute("Additional Fields")]
		[PropertyOrderAttribute(1)]
		public StringFilterInfo Creator => creator;

        [GlobalizedNameAttribute("Definer")]
		[SqlFilterColumnAttribute("T.CREATEDBY", "LOWER(T.CREATEDBY)")]
		[GlobalizedCategoryAttribute("Additional Fields")]
		[PropertyOrderAttribute(2)]
		public StringFilterInfo CreatedBy => createdBy;

        [GlobalizedNameAttribute("Column Count")]
		[SqlFilterColumnAttribute("COLCOUNT")]
		[GlobalizedCategoryAttribute("Additional Fields")]
		[PropertyOrderAttribute(3)]
		public NumberFilterInfo ColumnCount => columnCount;

        /// <summary>
        /// Label has no category attribute, unlike the other four properties.
        /// </summary>
        [GlobalizedNameAttribute("Label")]
		[SqlFilterColumnAttribute("LABEL", "LOWER(LABEL)")]
		[PropertyOrderAttribute(4)]
		public StringFilterInfo Label => label;

        [GlobalizedNameAttribute("Encoding Scheme")]
		[SqlFilterColumnAttribute("ENCODING_SCHEME", "LOWER(ENCODING_SCHEME)")]
		[GlobalizedCategoryAttribute("Additional Fields")]
		[PropertyOrderAttribute(5)]
		public StringFilterInfo EncodingScheme => encodingScheme;

		public ViewFilterInfo()
		{
		}

		/// <summary>
		/// The inherited part is copied by base(copy) first; each nested filter is then replaced by
		/// a clone of the source's.
		/// </summary>
		public ViewFilterInfo(ViewFilterInfo copy) : base(copy)
		{
			creator = (StringFilterInfo) copy.creator.Clone();
			columnCount = (NumberFilterInfo) copy.columnCount.Clone();
			label = (StringFilterInfo) copy.label.Clone();
			createdBy = (StringFilterInfo) copy.createdBy.Clone();
			encodingScheme = (StringFilterInfo) copy.encodingScheme.Clone();
		}
		
		public ViewFilterInfo(SerializationInfo sinfo, StreamingContext sc)
		{
			ModuleSettings.CustomDeserializer(this, sinfo, sc);
		}

		/// <summary>
		/// CaseSensitive true yields v.Name, and false yields LOWER(v.Name).
		/// </summary>
		protected override string GetColumnName()
		{
			return CaseSensitive ? "v.Name" : "LOWER(v.Name)";
		}

		public override object Clone()
		{
			return new ViewFilterInfo(this);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// base.Equals must pass before the type test and the field comparison, so both the shared
		/// criteria and all five fields must match.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (!base.Equals(obj)) return false;
			if (!(obj is ViewFilterInfo copy)) return false;			

			return (creator.Equals(copy.creator)
				&& columnCount.Equals(copy.columnCount)
				&& label.Equals(copy.label)
				&& createdBy.Equals(copy.createdBy)
				&& encodingScheme.Equals(copy.encodingScheme)
				);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ModuleSettings.CustomSerializer(this, info, context);
		}
	}
}
