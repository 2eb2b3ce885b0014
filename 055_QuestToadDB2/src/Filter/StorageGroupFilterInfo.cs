/*
 * Holds the criteria for filtering DB2 storage groups: the inherited name filter plus string
 * filters on the VCATNAME and CREATOR columns. It declares no copy constructor and no Clone or
 * Equals override of its own, so those calls resolve to DB2SqlFilterInfo.
 */
using System;
using System.Runtime.Serialization;
using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Settings;

namespace Quest.Toad.DB2.Filter {
	[Serializable]
	internal sealed class StorageGroupFilterInfo : DB2SqlFilterInfo {
		/// <summary>
		/// Readonly sub-filters created by initializers. Each exists before the deserialization
		/// constructor body runs.
		/// </summary>
		private readonly StringFilterInfo VCatName = new StringFilterInfo();
		private readonly StringFilterInfo StorageGroupCreator = new StringFilterInfo();

		/// <summary>
		/// When CaseSensitive is false, the name filter compares against LOWER(Name).
		/// </summary>
		protected override string GetColumnName() {
			return base.CaseSensitive ? "Name" : "LOWER(Name)";
		}

		#region Constructors and Serialization

		public StorageGroupFilterInfo() {}
		public StorageGroupFilterInfo(SerializationInfo sinfo, StreamingContext sc) 
				=> ModuleSettings.CustomDeserializer(this, sinfo, sc);

		/// <summary>
		/// This property is named after its column and returns the VCatName field.
		/// </summary>
		[GlobalizedCategory(Constants.AdditionalFieldsCategoryName)]
		[GlobalizedName("VCat Name")]
		[SqlFilterColumn("VCATNAME", "LOWER(VCATNAME)")]
		[PropertyOrder(1)]
		public StringFilterInfo VCATNAME => VCatName;

		[GlobalizedCategory(Constants.AdditionalFieldsCategoryName)]
		[GlobalizedName("Creator")]
		[SqlFilterColumn("CREATOR", "LOWER(CREATOR)")]
		[PropertyOrder(2)]
		public StringFilterInfo Creator => StorageGroupCreator;

		public override void GetObjectData(SerializationInfo info, StreamingContext context) 
				=> ModuleSettings.CustomSerializer(this, info, context);
		#endregion Constructors and Serialization
	} // class
} // ns
