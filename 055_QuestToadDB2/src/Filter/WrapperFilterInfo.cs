/*
 * Holds criteria for filtering wrappers by wrap type, version, library and remarks. Attributes
 * link each property to a SQL column and display name, and none of the properties sets a display
 * order. Copying, cloning and equality handle the base class first, and serialization goes through
 * ModuleSettings.
 */
using System;
using System.Runtime.Serialization;

using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Settings;

namespace Quest.Toad.DB2.Filter
{
	[Serializable]
	public sealed class WrapperFilterInfo : DB2SqlFilterInfo
	{
		private WraptypeEnum wraptype;
		private readonly NumberFilterInfo wrapversion = new NumberFilterInfo();
		private readonly StringFilterInfo library = new StringFilterInfo();
		private readonly StringFilterInfo remarks = new StringFilterInfo();

		/// <summary>
		/// The column is compared as stored, since the type literals are upper-case.
		/// </summary>
		[GlobalizedNameAttribute("Wraptype")]
		[SqlFilterColumnAttribute("WRAPTYPE")]
		[GlobalizedCategoryAttribute("Additional Fields")]
		public WraptypeEnum Wraptype 
		{
			get { return wraptype; }
			set { wraptype = value; }
		}

        [GlobalizedNameAttribute("Wrapversion")]
		[SqlFilterColumnAttribute("WRAPVERSION")]
		[GlobalizedCategoryAttribute("Additional Fields")]
		public NumberFilterInfo Wrapversion => wrapversion;

        /// <summary>
        /// Library and Remarks list the stored column and a LOWER form; Wrapversion and Wraptype
        /// list only the column.
        /// </summary>
        [GlobalizedNameAttribute("Library")]
		[SqlFilterColumnAttribute("LIBRARY", "LOWER(LIBRARY)")]
		[GlobalizedCategoryAttribute("Additional Fields")]
		public StringFilterInfo Library => library;

        [GlobalizedNameAttribute("Remarks")]
		[SqlFilterColumnAttribute("REMARKS", "LOWER(REMARKS)")]
		[GlobalizedCategoryAttribute("Additional Fields")]
		public StringFilterInfo Remarks => remarks;

        public WrapperFilterInfo()
		{
		}

		/// <summary>
		/// After base(copy), Wraptype is copied by value and the other three fields are cloned.
		/// </summary>
		public WrapperFilterInfo(WrapperFilterInfo copy) : base(copy)
		{
			wraptype = copy.wraptype;
			wrapversion = (NumberFilterInfo) copy.wrapversion.Clone();
			library = (StringFilterInfo) copy.library.Clone();
			remarks = (StringFilterInfo) copy.remarks.Clone();
		}
		
		public WrapperFilterInfo(SerializationInfo sinfo, StreamingContext sc)
		{
			ModuleSettings.CustomDeserializer(this, sinfo, sc);
		}

		/// <summary>
		/// Returns the wrapname expression as written, or inside LOWER when CaseSensitive is false.
		/// </summary>
		protected override string GetColumnName()
		{
			return CaseSensitive ? "wrapname " : "LOWER(wrapname )";
		}

		/// <summary>
		/// The flag values 1 and 2 combine to 3 to cover both kinds; Any (0) has no SQL literal and
		/// is the field's default.
		/// </summary>
		[Serializable]
		[Flags]
		public enum WraptypeEnum
		{
			[SqlLiteral("'N'")]
			[GlobalizedNameAttribute("Non-relational")]
			NonRelational = 0x0001,

			[SqlLiteral("'R'")]
			[GlobalizedNameAttribute("Relational")]
			Relational = 0x0002,

			[GlobalizedNameAttribute("Any")]
			Any = 0
		}

		public override object Clone()
		{
			return new WrapperFilterInfo(this);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Compares base state first, then checks the type, then requires all four fields to be
		/// equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (!base.Equals(obj)) return false;
			if (!(obj is WrapperFilterInfo copy)) return false;			

			return (wraptype.Equals(copy.wraptype) 
				&& wrapversion.Equals(copy.wrapversion)
				&& library.Equals(copy.library)
				&& remarks.Equals(copy.remarks)
				);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ModuleSettings.CustomSerializer(this, info, context);
		}
	}
}
