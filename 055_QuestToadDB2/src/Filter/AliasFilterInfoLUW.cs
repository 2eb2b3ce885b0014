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
	public sealed class AliasFilterInfoLUW : DB2SqlFilterInfo {
		/// <remarks>The Splash system requires properties that govern the display of
		/// filter edit controls to have [GlobalizedName()], [SqlFilterColumn()]
		/// [GlobalizedCategory()], and [PropertyOrder] attributes.</remarks>
		[GlobalizedName("Schema"), SqlFilterColumn("TABSCHEMA", "LOWER(TABSCHEMA)"), PropertyOrder(1)]
		[GlobalizedCategory(Constants.AdditionalFieldsCategoryName)]
		public StringFilterInfo Tabschema => tabschema;

		/// <summary>
		/// Object Name is shown fourth, after Object Schema, because PropertyOrder sets display
		/// order apart from declaration order.
		/// </summary>
		[GlobalizedName("Object Name"), SqlFilterColumn("BASE_TABNAME", "LOWER(BASE_TABNAME)"), PropertyOrder(4)]
		[GlobalizedCategory(Constants.AdditionalFieldsCategoryName)]
		public StringFilterInfo BaseTabname => baseTabname;

		[GlobalizedName("Object Schema"), SqlFilterColumn("BASE_TABSCHEMA", "LOWER(BASE_TABSCHEMA)"), PropertyOrder(3)]
		[GlobalizedCategory(Constants.AdditionalFieldsCategoryName)]
		public StringFilterInfo BaseTabschema => baseTabschema;

		/// <summary>
		/// Definer is shown second, between Schema and Object Schema.
		/// </summary>
		[GlobalizedName("Definer"), SqlFilterColumn("DEFINER", "LOWER(DEFINER)"), PropertyOrder(2)]
		[GlobalizedCategory(Constants.AdditionalFieldsCategoryName)]
		public StringFilterInfo Definer => definer;

		/// <summary>
		/// Case-insensitive matching wraps the name column in LOWER.
		/// </summary>
		protected override string GetColumnName() {
			return base.CaseSensitive ? "tabname" : "LOWER(tabname)";
		}

		#region Constructors and Serialization
		private readonly StringFilterInfo tabschema = new StringFilterInfo();
		private readonly StringFilterInfo baseTabname = new StringFilterInfo();
		private readonly StringFilterInfo baseTabschema = new StringFilterInfo();
		private readonly StringFilterInfo definer = new StringFilterInfo();

		public AliasFilterInfoLUW() {}
		/// <summary>
		/// Each filter is cloned so edits to the copy leave the source unchanged.
		/// </summary>
		public AliasFilterInfoLUW(AliasFilterInfoLUW copy) : base(copy) {
			this.tabschema = (StringFilterInfo) copy.tabschema.Clone();
			this.baseTabname = (StringFilterInfo) copy.baseTabname.Clone();
			this.baseTabschema = (StringFilterInfo) copy.baseTabschema.Clone();
			this.definer = (StringFilterInfo) copy.definer.Clone();
		}
		public AliasFilterInfoLUW(SerializationInfo sinfo, StreamingContext sc) 
				=> ModuleSettings.CustomDeserializer(this, sinfo, sc);

		public override object Clone() => new AliasFilterInfoLUW(this);

		/// <summary>
		/// Hashing uses only the base state, which keeps equal filters hashing alike.
		/// </summary>
		public override int GetHashCode() => base.GetHashCode();
		public override bool Equals(object obj) {
			if (!base.Equals(obj)) {
				return false;
			}

			var other = obj as AliasFilterInfoLUW;
			// All four filters must match; the type check makes a filter of another class
			// never equal to this one.
			return other != null && this.tabschema.Equals(other.tabschema) && this.baseTabname.Equals(other.baseTabname) &&
			  this.baseTabschema.Equals(other.baseTabschema) && this.definer.Equals(other.definer);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context) 
				=> ModuleSettings.CustomSerializer(this, info, context);

		#endregion Constructors and Serialization

	} // class
} // ns
