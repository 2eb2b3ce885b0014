using System;
using System.Runtime.Serialization;
using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Settings;

namespace Quest.Toad.DB2.Filter {
	/// <summary>
	/// Filter for z/OS aliases (SYSIBM.SYSTABLES rows of type A): creator, location and the aliased table.
	/// </summary>
	[Serializable]
	public sealed class AliasFilterInfo : DB2SqlFilterInfo {
		/// <remarks>The Splash system requires properties that govern the display of
		/// filter edit controls to have [GlobalizedName()], [SqlFilterColumn()]
		/// [GlobalizedCategory()], and [PropertyOrder] attributes.</remarks>
		[GlobalizedName("Creator"), SqlFilterColumn("CREATOR", "LOWER(CREATOR)"), PropertyOrder(1)]
		[GlobalizedCategory(Constants.AdditionalFieldsCategoryName)]
		public StringFilterInfo Creator => creator;

		/// <summary>
		/// Object Name is shown fourth, after Object Owner, because PropertyOrder sets display
		/// order apart from declaration order.
		/// </summary>
		[GlobalizedName("Object Name"), SqlFilterColumn("TBNAME", "LOWER(TBNAME)"), PropertyOrder(4)]
		[GlobalizedCategory(Constants.AdditionalFieldsCategoryName)]
		public StringFilterInfo Tbname => tbname;

		[GlobalizedName("Object Owner"), SqlFilterColumn("TBCREATOR", "LOWER(TBCREATOR)"), PropertyOrder(3)]
		[GlobalizedCategory(Constants.AdditionalFieldsCategoryName)]
		public StringFilterInfo Tbcreator => tbcreator;

		/// <summary>
		/// Location is shown second, between Creator and Object Owner.
		/// </summary>
		[GlobalizedName("Location"), SqlFilterColumn("LOCATION", "LOWER(LOCATION)"), PropertyOrder(2)]
		[GlobalizedCategory(Constants.AdditionalFieldsCategoryName)]
		public StringFilterInfo Location => location;

		/// <summary>
		/// Case-insensitive matching wraps the name column in LOWER.
		/// </summary>
		protected override string GetColumnName() {
			return base.CaseSensitive ? "name" : "LOWER(name)";
		}

		#region Constructors and Serialization
		private readonly StringFilterInfo creator = new StringFilterInfo();
		private readonly StringFilterInfo tbname = new StringFilterInfo();
		private readonly StringFilterInfo tbcreator = new StringFilterInfo();
		private readonly StringFilterInfo location = new StringFilterInfo();

		public AliasFilterInfo() {}
		/// <summary>
		/// Each filter is cloned so edits to the copy leave the source unchanged.
		/// </summary>
		public AliasFilterInfo(AliasFilterInfo copy) : base(copy) {
			this.creator = (StringFilterInfo) copy.creator.Clone();
			this.tbname = (StringFilterInfo) copy.tbname.Clone();
			this.tbcreator = (StringFilterInfo) copy.tbcreator.Clone();
			this.location = (StringFilterInfo) copy.location.Clone();
		}
		public AliasFilterInfo(SerializationInfo sinfo, StreamingContext sc) 
				=> ModuleSettings.CustomDeserializer(this, sinfo, sc);

		public override object Clone() => new AliasFilterInfo(this);

		/// <summary>
		/// Hashing uses only the base state, which keeps equal filters hashing alike.
		/// </summary>
		public override int GetHashCode() => base.GetHashCode();
		public override bool Equals(object obj) {
			if (!base.Equals(obj)) {
				return false;
			}

			var other = obj as AliasFilterInfo;
			// All four filters must match; the type check makes a filter of another class
			// never equal to this one.
			return other != null && this.creator.Equals(other.creator) && this.tbname.Equals(other.tbname) &&
			  this.tbcreator.Equals(other.tbcreator) && this.location.Equals(other.location);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context) 
				=> ModuleSettings.CustomSerializer(this, info, context);

		#endregion Constructors and Serialization

	} // class
} // ns
