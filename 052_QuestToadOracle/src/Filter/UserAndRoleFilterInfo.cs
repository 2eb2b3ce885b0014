/*
 * Filters users and roles by name through GetColumnName and by a TYPE text condition. It follows
 * the same copy, clone and equality pattern as the other SqlFilterInfo subclasses here, with one
 * field of its own.
 */
using System;
using System.Runtime.Serialization;

using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Filter;
using Quest.Toad.Settings;

namespace Quest.Toad.Oracle.Filter
{
	[Serializable]
	public sealed class UserAndRoleFilterInfo : SqlFilterInfo
	{
		#region Fields (1)

		private Quest.Toad.Filter.StringFilterInfo type = new Quest.Toad.Filter.StringFilterInfo();

		#endregion Fields

		#region Properties (1)

		/// <summary>
		/// Uses named attribute arguments. ColumnCs holds the LOWER(TYPE) form.
		/// </summary>
		[GlobalizedName("Type")]
		[SqlFilterColumn(Column="TYPE", ColumnCs="LOWER(TYPE)")]
		public StringFilterInfo Type
		{
			get { return this.type; }
		}

		#endregion Properties

		#region Methods (5)

		// Public Methods (4) 

		public UserAndRoleFilterInfo()
		{}

		public UserAndRoleFilterInfo(UserAndRoleFilterInfo copy) : base(copy)
		{
			// Cloned so that the copy and the source do not share the mutable type filter.
			this.type = (Quest.Toad.Filter.StringFilterInfo) copy.type.Clone();
		}

		/// <summary>
		/// Deserialization Constructor.
		/// </summary>
		public UserAndRoleFilterInfo(SerializationInfo sinfo, StreamingContext sc)
		{
			ModuleSettings.CustomDeserializer(this, sinfo, sc);
		}

		public override object Clone()
		{
			return new UserAndRoleFilterInfo(this);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode ();
		}

		public override bool Equals(object obj)
		{
			if(!base.Equals(obj))
				return false;

			UserAndRoleFilterInfo equalOther = obj as UserAndRoleFilterInfo;
			if(equalOther == null)
				return false;

			// Reached only when base state matches and obj is the same filter kind.
			return this.type.Equals(equalOther.type);
		}

		// Protected Methods (1) 

		protected override string GetColumnName()
		{
			// Unqualified NAME, unlike the b.-prefixed trigger columns. LOWER() is applied when
			// the filter is not case-sensitive.
			if(CaseSensitive)
				return "NAME";
			return "LOWER(NAME)";
		}

		#endregion Methods
	}
}
