/*
 * Carries the TYPE and NAME of one row from the privilege catalog query; TYPE must match a
 * PrivilegeType member, or Enum.Parse throws.
 */
using System;
using Quest.FastData;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.Trl;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Privilege
{
	public sealed class PrivilegeData : TrlEntityData
	{
		public Action GrantableChangedToTrue { get; set; }

		public PrivilegeData() { }

		public PrivilegeData(FastRow row)
		{
			Type = (PrivilegeType)Enum.Parse(typeof(PrivilegeType), GetStringFromFastRow(row, "TYPE"));
			Name = GetStringFromFastRow(row, "NAME");	
		}

		public PrivilegeType Type { get; set; }
		public string Name { get; set; }
	}
}
