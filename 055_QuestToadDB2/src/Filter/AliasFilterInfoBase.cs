using System;
using System.Runtime.Serialization;
using Quest.Toad.Filter;
using Quest.Toad.Settings;

namespace Quest.Toad.DB2.Filter {
	/// <summary>
	/// Common part of the z/OS and LUW alias filters: four name filters (the alias's schema, one
	/// more field of the alias, the aliased object's schema and name), copied, compared and
	/// serialized together. Each platform's filter shows them under its catalog's columns.
	/// </summary>
	[Serializable]
	public abstract class AliasFilterInfoBase : DB2SqlFilterInfo {
		protected readonly StringFilterInfo schema = new StringFilterInfo();
		protected readonly StringFilterInfo aliasField = new StringFilterInfo();
		protected readonly StringFilterInfo baseSchema = new StringFilterInfo();
		protected readonly StringFilterInfo baseName = new StringFilterInfo();

		protected AliasFilterInfoBase() {}
		/// <summary>
		/// Each filter is cloned so edits to the copy leave the source unchanged.
		/// </summary>
		protected AliasFilterInfoBase(AliasFilterInfoBase copy) : base(copy) {
			this.schema = (StringFilterInfo) copy.schema.Clone();
			this.aliasField = (StringFilterInfo) copy.aliasField.Clone();
			this.baseSchema = (StringFilterInfo) copy.baseSchema.Clone();
			this.baseName = (StringFilterInfo) copy.baseName.Clone();
		}

		/// <summary>
		/// Hashing uses only the base state, which keeps equal filters hashing alike.
		/// </summary>
		public override int GetHashCode() => base.GetHashCode();
		public override bool Equals(object obj) {
			if (!base.Equals(obj)) {
				return false;
			}

			var other = obj as AliasFilterInfoBase;
			// All four filters must match; the type check makes a filter of another class
			// never equal to this one.
			return other != null && other.GetType() == GetType() && this.schema.Equals(other.schema) && this.aliasField.Equals(other.aliasField) &&
			  this.baseSchema.Equals(other.baseSchema) && this.baseName.Equals(other.baseName);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context) 
				=> ModuleSettings.CustomSerializer(this, info, context);
	}
}
