/*
 * Filters schemas by name alone: GetColumnName returns SchemaName, or LOWER(SchemaName) when not
 * case sensitive. With no fields of its own, the copy constructor just defers to the base, and
 * equality and hashing are inherited unchanged.
 */
using System;
using System.Runtime.Serialization;
using Quest.Toad.Filter;
using Quest.Toad.Settings;

namespace Quest.Toad.DB2.Filter
{
	[Serializable]
	public sealed class SchemaFilterInfo : DB2SqlFilterInfo
	{
		protected override string GetColumnName()
		{
			if (base.CaseSensitive)
			{
				return "SchemaName";
			}
			return "LOWER(SchemaName)";
		}

		public SchemaFilterInfo()
		{
		}

		public SchemaFilterInfo(SchemaFilterInfo copy)
			: base((SqlFilterInfo)copy)
		{
		}

		public SchemaFilterInfo(SerializationInfo sinfo, StreamingContext sc)
		{
			ModuleSettings.CustomDeserializer(this, sinfo, sc);
		}

		public override object Clone()
		{
			return new SchemaFilterInfo(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ModuleSettings.CustomSerializer(this, info, context);
		}
	}
}
