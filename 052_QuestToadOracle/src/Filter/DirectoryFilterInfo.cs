/*
 * Describes a filter over Oracle directory objects: the directory name column plus one sub-filter
 * on the directory path, exposed as a read-only property tagged with its SQL column. Copying,
 * cloning and equality all include the path sub-filter on top of the base filter state.
 */
using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Settings;
using System;
using System.Runtime.Serialization;

namespace Quest.Toad.Oracle.Filter
{
	[Serializable]
	public sealed class DirectoryFilterInfo : SqlFilterInfo
	{
		public DirectoryFilterInfo()
		{
		}

		public DirectoryFilterInfo(DirectoryFilterInfo copy) :
			base(copy)
		{
			// Clones the path sub-filter instead of copying its reference.
			directoryPath = (StringFilterInfo)copy.directoryPath.Clone();
		}

		public DirectoryFilterInfo(SerializationInfo sinfo, StreamingContext sc)
		{
			ModuleSettings.CustomDeserializer(this, sinfo, sc);
		}

		public override object Clone()
		{
			return new DirectoryFilterInfo(this);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			if (base.Equals(obj) == false)
				return false;

			DirectoryFilterInfo other = obj as DirectoryFilterInfo;
			return other != null && directoryPath.Equals(other.directoryPath);
		}

		[GlobalizedName("Directory Path")]
		[SqlFilterColumn("DIRECTORY_PATH", "LOWER(DIRECTORY_PATH)")]
		public StringFilterInfo DirectoryPath
		{
			get { return directoryPath; }
		}

		protected override string GetColumnName()
		{
			// With case sensitivity off, the name column is wrapped in LOWER.
			return CaseSensitive ? "DIRECTORY_NAME" : "LOWER(DIRECTORY_NAME)";
		}

		private StringFilterInfo directoryPath = new StringFilterInfo();
	}
}
