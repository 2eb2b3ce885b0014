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
	public sealed class AliasFilterInfo : AliasFilterInfoBase {
		/// <remarks>The Splash system requires properties that govern the display of
		/// filter edit controls to have [GlobalizedName()], [SqlFilterColumn()]
		/// [GlobalizedCategory()], and [PropertyOrder] attributes.</remarks>
		[GlobalizedName("Creator"), SqlFilterColumn("CREATOR", "LOWER(CREATOR)"), PropertyOrder(1)]
		[GlobalizedCategory(Constants.AdditionalFieldsCategoryName)]
		public StringFilterInfo Creator => schema;

		/// <summary>
		/// Object Name is shown fourth, after Object Owner, because PropertyOrder sets display
		/// order apart from declaration order.
		/// </summary>
		[GlobalizedName("Object Name"), SqlFilterColumn("TBNAME", "LOWER(TBNAME)"), PropertyOrder(4)]
		[GlobalizedCategory(Constants.AdditionalFieldsCategoryName)]
		public StringFilterInfo Tbname => baseName;

		[GlobalizedName("Object Owner"), SqlFilterColumn("TBCREATOR", "LOWER(TBCREATOR)"), PropertyOrder(3)]
		[GlobalizedCategory(Constants.AdditionalFieldsCategoryName)]
		public StringFilterInfo Tbcreator => baseSchema;

		/// <summary>
		/// Location is shown second, between Creator and Object Owner.
		/// </summary>
		[GlobalizedName("Location"), SqlFilterColumn("LOCATION", "LOWER(LOCATION)"), PropertyOrder(2)]
		[GlobalizedCategory(Constants.AdditionalFieldsCategoryName)]
		public StringFilterInfo Location => aliasField;

		/// <summary>
		/// Case-insensitive matching wraps the name column in LOWER.
		/// </summary>
		protected override string GetColumnName() {
			return base.CaseSensitive ? "name" : "LOWER(name)";
		}

		#region Constructors and Serialization
		public AliasFilterInfo() {}
		public AliasFilterInfo(AliasFilterInfo copy) : base(copy) {}
		public AliasFilterInfo(SerializationInfo sinfo, StreamingContext sc) 
				=> ModuleSettings.CustomDeserializer(this, sinfo, sc);

		public override object Clone() => new AliasFilterInfo(this);

		#endregion Constructors and Serialization

	} // class
} // ns
