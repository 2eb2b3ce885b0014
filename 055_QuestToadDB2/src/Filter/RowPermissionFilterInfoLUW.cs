/*
 * Row-permission filter that adds no fields: it matches names against sc.CONTROLNAME, wrapped in
 * LOWER when not case sensitive, and inherits cloning and equality from the base.
 */
using System;
using System.Runtime.Serialization;
using Quest.Toad.Filter;
using Quest.Toad.Settings;

namespace Quest.Toad.DB2.Filter
{
	[Serializable]
	public sealed class RowPermissionFilterInfoLUW : DB2SqlFilterInfo
	{
		public RowPermissionFilterInfoLUW()
		{
		}

		public RowPermissionFilterInfoLUW(SerializationInfo sinfo, StreamingContext sc)
		{
			ModuleSettings.CustomDeserializer(this, sinfo, sc);
		}

		protected override string GetColumnName()
		{
			if (base.CaseSensitive)
			{
				return "sc.CONTROLNAME";
			}
			return "LOWER(sc.CONTROLNAME)";
		}
	}
}
