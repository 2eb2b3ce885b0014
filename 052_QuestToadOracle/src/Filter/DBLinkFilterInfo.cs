/*
 * Describes a filter over Oracle database links: the link name column plus owner, username, host
 * and creation-date sub-filters, each exposed as a read-only property tagged with its SQL column.
 * Copying, cloning and equality all cover the four sub-filters on top of the base filter. The
 * case-sensitivity flag decides whether the name column is compared raw or through LOWER.
 */
using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Settings;
using System;
using System.Runtime.Serialization;

namespace Quest.Toad.Oracle.Filter
{
	[Serializable]
	public sealed class DBLinkFilterInfo : SqlFilterInfo
	{
		public DBLinkFilterInfo()
		{
		}

		public DBLinkFilterInfo(DBLinkFilterInfo copy) :
			base(copy)
		{
			// Clones each sub-filter instead of copying its reference, so the copy holds its own
			// sub-filter objects.
			owner = (StringFilterInfo)copy.owner.Clone();
			username = (StringFilterInfo)copy.username.Clone();
			host = (StringFilterInfo)copy.host.Clone();
			created = (DateTimeFilterInfo)copy.created.Clone();
		}

		public DBLinkFilterInfo(SerializationInfo sinfo, StreamingContext sc)
		{
			// Field initializers have already run, so the sub-filters exist before the
			// deserializer fills this instance.
			ModuleSettings.CustomDeserializer(this, sinfo, sc);
		}

		public override object Clone()
		{
			return new DBLinkFilterInfo(this);
		}

		public override int GetHashCode()
		{
			// Hashes only the base part; any two filters equal under Equals also pass base.Equals,
			// so their hashes match.
			return base.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			if (base.Equals(obj) == false)
				return false;

			DBLinkFilterInfo other = obj as DBLinkFilterInfo;
			return other != null &&
				owner.Equals(other.owner) &&
				username.Equals(other.username) &&
				host.Equals(other.host) &&
				created.Equals(other.created);
		}

		[GlobalizedName("Owner")]
		[SqlFilterColumn("OWNER", "LOWER(OWNER)")]
		public StringFilterInfo Owner
		{
			get { return owner; }
		}

		[GlobalizedName("Username")]
		[SqlFilterColumn("USERNAME", "LOWER(USERNAME)")]
		public StringFilterInfo Username
		{
			get { return username; }
		}

		[GlobalizedName("Host")]
		[SqlFilterColumn("HOST", "LOWER(HOST)")]
		public StringFilterInfo Host
		{
			get { return host; }
		}

		[GlobalizedName("Created")]
		[SqlFilterColumn("CREATED")]
		public DateTimeFilterInfo Created
		{
			get { return created; }
		}

		protected override string GetColumnName()
		{
			// With case sensitivity off, the name column is wrapped in LOWER.
			return CaseSensitive ? "DB_LINK" : "LOWER(DB_LINK)";
		}

		private StringFilterInfo owner = new StringFilterInfo();
		private StringFilterInfo username = new StringFilterInfo();
		private StringFilterInfo host = new StringFilterInfo();
		private DateTimeFilterInfo created = new DateTimeFilterInfo();
	}
}
