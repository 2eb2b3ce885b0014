using System;
using System.Runtime.Serialization;
using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Settings;

namespace Quest.Toad.DB2.Filter {
	/// <summary>
	/// Filter for LUW aliases of tables, modules and sequences: schema, definer and the aliased object.
	/// </summary>
	[Serializable]
	public sealed class AliasFilterInfoLUW : AliasFilterInfoBase {
		/// <remarks>The Splash system requires properties that govern the display of
		/// filter edit controls to have [GlobalizedName()], [SqlFilterColumn()]
		/// [GlobalizedCategory()], and [PropertyOrder] attributes.</remarks>
		[GlobalizedName("Schema"), SqlFilterColumn("TABSCHEMA", "LOWER(TABSCHEMA)"), PropertyOrder(1)]
		[GlobalizedCategory(Constants.AdditionalFieldsCategoryName)]
		public StringFilterInfo Tabschema => schema;

		/// <summary>
		/// Object Name is shown fourth, after Object Schema, because PropertyOrder sets display
		/// order apart from declaration order.
		/// </summary>
		[GlobalizedName("Object Name"), SqlFilterColumn("BASE_TABNAME", "LOWER(BASE_TABNAME)"), PropertyOrder(4)]
		[GlobalizedCategory(Constants.AdditionalFieldsCategoryName)]
		public StringFilterInfo BaseTabname => baseName;

		[GlobalizedName("Object Schema"), SqlFilterColumn("BASE_TABSCHEMA", "LOWER(BASE_TABSCHEMA)"), PropertyOrder(3)]
		[GlobalizedCategory(Constants.AdditionalFieldsCategoryName)]
		public StringFilterInfo BaseTabschema => baseSchema;

		/// <summary>
		/// Definer is shown second, between Schema and Object Schema.
		/// </summary>
		[GlobalizedName("Definer"), SqlFilterColumn("DEFINER", "LOWER(DEFINER)"), PropertyOrder(2)]
		[GlobalizedCategory(Constants.AdditionalFieldsCategoryName)]
		public StringFilterInfo Definer => aliasField;

		/// <summary>
		/// Case-insensitive matching wraps the name column in LOWER.
		/// </summary>
		protected override string GetColumnName() {
			return base.CaseSensitive ? "tabname" : "LOWER(tabname)";
		}

		#region Constructors and Serialization
		public AliasFilterInfoLUW() {}
		public AliasFilterInfoLUW(AliasFilterInfoLUW copy) : base(copy) {}
		public AliasFilterInfoLUW(SerializationInfo sinfo, StreamingContext sc) 
				=> ModuleSettings.CustomDeserializer(this, sinfo, sc);

		public override object Clone() => new AliasFilterInfoLUW(this);

		#endregion Constructors and Serialization

	} // class
} // ns
