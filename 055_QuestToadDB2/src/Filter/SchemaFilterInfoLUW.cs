/*
 * Holds the criteria for filtering DB2 LUW schemas: the inherited name filter plus an owner string
 * filter. Cloning and equality both account for the owner sub-filter, and persistence is passed to
 * the shared ModuleSettings serializer.
 */
using System;
using System.Runtime.Serialization;
using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Settings;

namespace Quest.Toad.DB2.Filter {
	/// <summary>
	/// Summary description for SchemaFilterInfo.
	/// </summary>
	[Serializable]
	public sealed class SchemaFilterInfoLUW : DB2SqlFilterInfo {
		/// <remarks>The Splash system requires properties that govern the display of
		/// filter edit controls to have [GlobalizedName()], [SqlFilterColumn()]
		/// [GlobalizedCategory()], and [PropertyOrder] attributes.</remarks>
		[GlobalizedName("Owner"), SqlFilterColumn("OWNER", "LOWER(OWNER)")]
		[GlobalizedCategory(Constants.AdditionalFieldsCategoryName)]
		public StringFilterInfo Owner => this.owner;

		/// <summary>
		/// Picks the expression the inherited name filter compares against. When CaseSensitive is
		/// false, SchemaName is wrapped in LOWER so that matching ignores case.
		/// </summary>
		protected override string GetColumnName() {
			return base.CaseSensitive ? "SchemaName" : "LOWER(SchemaName)";
		}

		#region Constructors and Serialization
		private readonly StringFilterInfo owner = new StringFilterInfo();

		public SchemaFilterInfoLUW() {}
		public SchemaFilterInfoLUW(SchemaFilterInfoLUW copy) : base(copy) {
			// Clones the owner filter instead of sharing it, so later edits to the copy leave the
			// source filter unchanged.
			this.owner = (StringFilterInfo) copy.owner.Clone();
		}
		public SchemaFilterInfoLUW(SerializationInfo sinfo, StreamingContext sc) 
				=> ModuleSettings.CustomDeserializer(this, sinfo, sc);

		public override object Clone() => new SchemaFilterInfoLUW(this);

		public override int GetHashCode() => base.GetHashCode();
		public override bool Equals(object obj) {
			if (!base.Equals(obj)) {
				return false;
			}

			var other = obj as SchemaFilterInfoLUW;
			return other != null && this.owner.Equals(other.owner);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context) 
				=> ModuleSettings.CustomSerializer(this, info, context);

		#endregion Constructors and Serialization
	} // class
} // ns
