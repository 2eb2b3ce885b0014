/*
 * Filters user-defined types by object name. The Name text property and GetColumnName both point
 * at OBJECT_NAME. Copying clones the single field. Equality checks the base state and then that
 * field.
 */
using System;
using System.Runtime.Serialization;

using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Filter;
using Quest.Toad.Settings;


namespace Quest.Toad.Oracle.Filter
{
	[Serializable]
	public sealed class UserDefinedTypesFilterInfo : SqlFilterInfo
	{
		#region Fields (1)

		/// <summary>
		/// Created here and readable only, so it is edited in place and must be cloned when
		/// copying.
		/// </summary>
		private Quest.Toad.Filter.StringFilterInfo name = new Quest.Toad.Filter.StringFilterInfo();

		#endregion Fields

		#region Properties (1)

		[GlobalizedName("Name")]
		[SqlFilterColumn(Column="OBJECT_NAME", ColumnCs="LOWER(OBJECT_NAME)")]
		public StringFilterInfo Name
		{
			get { return this.name; }
		}

		#endregion Properties

		#region Methods (5)

		// Public Methods (4) 

		public UserDefinedTypesFilterInfo()
		{}

		public UserDefinedTypesFilterInfo(UserDefinedTypesFilterInfo copy) : base(copy)
		{
			this.name = (Quest.Toad.Filter.StringFilterInfo) copy.name.Clone();
		}

		/// <summary>
		/// Deserialization Constructor.
		/// </summary>
		public UserDefinedTypesFilterInfo(SerializationInfo sinfo, StreamingContext sc)
		{
			ModuleSettings.CustomDeserializer(this, sinfo, sc);
		}

		public override object Clone()
		{
			return new UserDefinedTypesFilterInfo(this);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode ();
		}

		public override bool Equals(object obj)
		{
			// Base state must match first, then the Name filter. GetHashCode uses base state only,
			// which stays consistent with this order.
			if(!base.Equals(obj))
				return false;

			UserDefinedTypesFilterInfo equalOther = obj as UserDefinedTypesFilterInfo;
			if(equalOther == null)
				return false;

			return this.name.Equals(equalOther.name);
		}

		// Protected Methods (1) 

		protected override string GetColumnName()
		{
			// Returns the same column that the Name property maps, as raw text or wrapped in
			// LOWER() depending on CaseSensitive.
			if(CaseSensitive)
				return "OBJECT_NAME";
			return "LOWER(OBJECT_NAME)";
		}

		#endregion Methods
	}
}
