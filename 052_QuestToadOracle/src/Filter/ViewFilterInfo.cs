/*
 * Filters views using only base-class settings, with object_name as the column. It adds no fields,
 * so base equality and hashing apply unchanged.
 */
using System;
using System.Runtime.Serialization;
using Quest.Toad.Filter;
using Quest.Toad.Settings;

namespace Quest.Toad.Oracle.Filter
{
[Serializable]
	public sealed class ViewFilterInfo : SqlFilterInfo
	{
		public ViewFilterInfo()
		{}
		public ViewFilterInfo(ViewFilterInfo copy) : base(copy)
		{ }

		/// <summary>
		/// Deserialization Constructor.
		/// </summary>
		public ViewFilterInfo(SerializationInfo sinfo, StreamingContext sc)
		{
			ModuleSettings.CustomDeserializer(this, sinfo, sc);
		}
		public override object Clone()
		{
			return new ViewFilterInfo(this);
		}

		protected override string GetColumnName()
		{
			// Lower-case column text here, unlike the sibling filters. LOWER() is applied when the
			// filter is not case-sensitive.
			if(CaseSensitive)
				return "object_name";
			return "LOWER(object_name)";
		}
	}
}
