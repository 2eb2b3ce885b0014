/*
 * Holds the criteria for filtering DB2 synonyms: the inherited name filter plus string filters on
 * creator, target object name, target owner and created-by columns. Each filter supplies a plain
 * and a LOWER column expression through SqlFilterColumn. The copy constructor clones all four
 * sub-filters and Equals compares all four, after the base checks in both cases. Serialization is
 * passed to ModuleSettings through this instance.
 */
using System;
using System.Runtime.Serialization;
using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Settings;

namespace Quest.Toad.DB2.Filter {
	/// <summary>
	/// Summary description for SynonymFilterInfo.
	/// </summary>
	[Serializable]
	public sealed class SynonymFilterInfo : DB2SqlFilterInfo {
		/// <remarks>The Splash system requires properties that govern the display of
		/// filter edit controls to have [GlobalizedName()], [SqlFilterColumn()]
		/// [GlobalizedCategory()], and [PropertyOrder] attributes.</remarks>
		[GlobalizedName("Creator"), SqlFilterColumn("CREATOR", "LOWER(CREATOR)"), PropertyOrder(1)]
		[GlobalizedCategory(Constants.AdditionalFieldsCategoryName)]
		public StringFilterInfo Creator => creator;

		/// <summary>
		/// PropertyOrder 4 puts Object Name last in the editor, after Object Owner (3), although it
		/// is declared before it.
		/// </summary>
		[GlobalizedName("Object Name"), SqlFilterColumn("TBNAME", "LOWER(TBNAME)"), PropertyOrder(4)]
		[GlobalizedCategory(Constants.AdditionalFieldsCategoryName)]
		public StringFilterInfo Tbname => tbname;

		[GlobalizedName("Object Owner"), SqlFilterColumn("TBCREATOR", "LOWER(TBCREATOR)"), PropertyOrder(3)]
		[GlobalizedCategory(Constants.AdditionalFieldsCategoryName)]
		public StringFilterInfo Tbcreator => tbcreator;

		/// <summary>
		/// Order 2 places Created By directly after Creator, ahead of the object fields declared
		/// above it.
		/// </summary>
		[GlobalizedName("Created By"), SqlFilterColumn("CREATEDBY", "LOWER(CREATEDBY)"), PropertyOrder(2)]
		[GlobalizedCategory(Constants.AdditionalFieldsCategoryName)]
		public StringFilterInfo Createdby => createdby;

		/// <summary>
		/// When CaseSensitive is false, the name filter tests LOWER(name) instead of name.
		/// </summary>
		protected override string GetColumnName() {
			return base.CaseSensitive ? "name" : "LOWER(name)";
		}

		#region Constructors and Serialization
		/// <summary>
		/// The initializers run before any constructor body, so the sub-filters exist before
		/// deserialization fills them or the copy constructor replaces them.
		/// </summary>
		private readonly StringFilterInfo creator = new StringFilterInfo();
		private readonly StringFilterInfo tbname = new StringFilterInfo();
		private readonly StringFilterInfo tbcreator = new StringFilterInfo();
		private readonly StringFilterInfo createdby = new StringFilterInfo();

		public SynonymFilterInfo() {}
		/// <summary>
		/// Each sub-filter is cloned, so changing the copy's criteria cannot alter the source
		/// filter.
		/// </summary>
		public SynonymFilterInfo(SynonymFilterInfo copy) : base(copy) {
			this.creator = (StringFilterInfo) copy.creator.Clone();
			this.tbname = (StringFilterInfo) copy.tbname.Clone();
			this.tbcreator = (StringFilterInfo) copy.tbcreator.Clone();
			this.createdby = (StringFilterInfo) copy.createdby.Clone();
		}
		/// <summary>
		/// Passes this instance to ModuleSettings.CustomDeserializer instead of chaining to a base
		/// deserialization constructor.
		/// </summary>
		public SynonymFilterInfo(SerializationInfo sinfo, StreamingContext sc) 
				=> ModuleSettings.CustomDeserializer(this, sinfo, sc);

		public override object Clone() => new SynonymFilterInfo(this);

		/// <summary>
		/// Equal instances must already satisfy base.Equals, so hashing only the base state keeps
		/// equal objects with equal hashes.
		/// </summary>
		public override int GetHashCode() => base.GetHashCode();
		/// <summary>
		/// Returns false when the inherited criteria differ or the object is not a
		/// SynonymFilterInfo. Otherwise all four sub-filters must be equal.
		/// </summary>
		public override bool Equals(object obj) {
			if (!base.Equals(obj)) {
				return false;
			}

			var other = obj as SynonymFilterInfo;
			return other != null && this.creator.Equals(other.creator) && this.tbname.Equals(other.tbname) &&
			  this.tbcreator.Equals(other.tbcreator) && this.createdby.Equals(other.createdby);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context) 
				=> ModuleSettings.CustomSerializer(this, info, context);

		#endregion Constructors and Serialization

	} // class
} // ns
