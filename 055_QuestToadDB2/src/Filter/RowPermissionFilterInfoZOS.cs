/*
 * Row-permission filter with no fields of its own that matches the unqualified NAME column,
 * lowered for case-insensitive matching; cloning and equality are inherited.
 */
using System;
using System.Runtime.Serialization;
using Quest.Toad.Filter;
using Quest.Toad.Settings;

namespace Quest.Toad.DB2.Filter
{
	[Serializable]
	public sealed class RowPermissionFilterInfoZOS : DB2SqlFilterInfo
	{
		public RowPermissionFilterInfoZOS()
		{
		}

		public RowPermissionFilterInfoZOS(SerializationInfo sinfo, StreamingContext sc)
		{
			ModuleSettings.CustomDeserializer(this, sinfo, sc);
		}

		protected override string GetColumnName()
		{
			if (base.CaseSensitive)
			{
				return "NAME";
			}
			return "LOWER(NAME)";
		}
	}
}
