/*
 * Filters users by the GRANTEE column alone and adds no criteria to DB2SqlFilterInfo. Copying
 * passes to the base class, and serialization passes to ModuleSettings.
 */
using System;

using Quest.Toad.Db;

using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Settings;
using System.Runtime.Serialization;

namespace Quest.Toad.DB2.Filter
{	
	[Serializable]
	public sealed class UserFilterInfo : DB2SqlFilterInfo
	{
		/// <summary>
		/// Lowercased unless CaseSensitive is set, as the other name filters do.
		/// </summary>
		protected override string GetColumnName()
		{
			return CaseSensitive ? "GRANTEE" : "LOWER(GRANTEE)";
		}

		#region Constructors
		public UserFilterInfo()
		{
		}

		public UserFilterInfo(UserFilterInfo copy) : base(copy)
		{
		}

		public UserFilterInfo(SerializationInfo sinfo, StreamingContext sc)
		{
			ModuleSettings.CustomDeserializer(this, sinfo, sc);
		}

		/// <summary>
		/// Returns a deep copy of this filter, carrying over its settings.
		/// </summary>
		public override object Clone()
		{
			return new UserFilterInfo(this);
		}
		#endregion Constructors
		
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ModuleSettings.CustomSerializer(this, info, context);
		}
	}
}
