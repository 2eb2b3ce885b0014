/*
 * Represents the user's criteria for listing Oracle materialized views and materialized view logs
 * as serializable filter objects built on SqlFilterInfo. Each criterion is a property whose
 * SqlFilterColumn attribute names the column it tests. Its value is either a flags enum, where
 * each set bit carries a SQL literal and 0 means Any, or a nested string or date filter object.
 * Clone runs the copy constructor, which copies enums by value and clones nested filters so the
 * copy owns its own instances. Equals extends base equality field by field, while hashing stays
 * with the base.
 */
using System;
using System.Runtime.Serialization;
using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Settings;
using Quest.Toad.Utility;

namespace Quest.Toad.Oracle.Filter
{
	/// <summary>
	/// Filter for materialized views: GetColumnName supplies MVIEW_NAME as this filter's column,
	/// and the properties add tests on refresh, layout and build attributes.
	/// </summary>
	[Serializable]
	public sealed class MaterializedViewFilterInfo : SqlFilterInfo
	{
		public MaterializedViewFilterInfo()
		{
		}
		/// <summary>
		/// Deep copy: the enum fields are copied by value and the two nested filter objects are
		/// cloned, so editing the copy's date or tablespace criteria leaves the source untouched.
		/// </summary>
		public MaterializedViewFilterInfo(MaterializedViewFilterInfo copy) : base(copy)
		{
			_updatable = copy._updatable;
			_refreshType = copy._refreshType;
			_refreshMode = copy._refreshMode;
			_withPkeyOrRowId = copy._withPkeyOrRowId;
			_rewriteEnable = copy._rewriteEnable;
			_tablespace = (StringFilterInfo)copy._tablespace.Clone();
			_partitioned = copy._partitioned;
			_lastRefresh = (DateTimeFilterInfo)copy._lastRefresh.Clone();
			_buildMode = copy._buildMode;
		}


		#region Serialization

		/// <summary>
		/// Field initializers run before this body, so the nested filters already exist when
		/// CustomDeserializer fills this instance from the stream; no base deserialization
		/// constructor is chained.
		/// </summary>
		public MaterializedViewFilterInfo(SerializationInfo sinfo, StreamingContext sc)
		{
			ModuleSettings.CustomDeserializer(this, sinfo, sc);
		}

		override public object Clone()
		{
			return new MaterializedViewFilterInfo(this);
		}
		#endregion

		/// <summary>
		/// Created eagerly and exposed through a getter only, so callers edit the nested date
		/// criteria in place and the reference is set from construction on.
		/// </summary>
		private DateTimeFilterInfo _lastRefresh = new DateTimeFilterInfo();

		private StringFilterInfo _tablespace = new StringFilterInfo();

		[GlobalizedNameAttribute("Refresh Date")]
		[SqlFilterColumn( "M.LAST_REFRESH_DATE" )]
		[GlobalizedCategoryAttribute("Refresh")]
		public DateTimeFilterInfo LastRefreshDate
		{
			get { return _lastRefresh; }
		}

		private UpdatableEnum _updatable;

		[GlobalizedNameAttribute("Updatable")]
		[SqlFilterColumn("M.UPDATABLE")]
		[GlobalizedCategoryAttribute("Layout")]
		public UpdatableEnum Updatable
		{
			get { return _updatable; }
			set { _updatable = value; }
		}

		private RefreshTypeEnum _refreshType;

		[GlobalizedNameAttribute("Refresh Type")]
		[SqlFilterColumn("M.REFRESH_METHOD")]
		[GlobalizedCategoryAttribute("Refresh")]
		public RefreshTypeEnum RefreshType
		{
			get { return _refreshType; }
			set { _refreshType = value; }
		}

		private RefreshModeEnum _refreshMode;

		[GlobalizedNameAttribute("Refresh Mode")]
		[SqlFilterColumn("M.REFRESH_MODE")]
		[GlobalizedCategoryAttribute("Refresh")]
		public RefreshModeEnum RefreshMode
		{
			get { return _refreshMode; }
			set { _refreshMode = value; }
		}

		private WithClause _withPkeyOrRowId;

		/// <summary>
		/// Maps to REFRESH_METHOD under the RM alias, not the M alias used by RefreshType, so the
		/// two properties test columns of different row sources in the query.
		/// </summary>
		[GlobalizedNameAttribute("With Clause")]
		[SqlFilterColumn("RM.REFRESH_METHOD")]
		[GlobalizedCategoryAttribute("Refresh")]
		public WithClause With
		{
			get { return _withPkeyOrRowId; }
			set { _withPkeyOrRowId = value; }
		}

		private RewriteEnableEnum _rewriteEnable;

		[GlobalizedNameAttribute("Rewrite Enable")]
		[SqlFilterColumn("M.REWRITE_ENABLED")]
		[GlobalizedCategoryAttribute("Layout")]
		public RewriteEnableEnum RewriteEnable
		{
			get { return _rewriteEnable; }
			set { _rewriteEnable = value; }
		}

		private PartitionedEnum _partitioned;

		private BuildModeEnum _buildMode;

		[GlobalizedNameAttribute("Build Mode")]
		[SqlFilterColumn("M.BUILD_MODE")]
		[GlobalizedCategoryAttribute("Layout")]
		public BuildModeEnum BuildMode
		{
			get { return _buildMode; }
			set { _buildMode = value; }
		}

		/// <summary>
		/// With CaseSensitive off the column is lowered; for example, a view named SALES_MV is
		/// compared as sales_mv.
		/// </summary>
		protected override string GetColumnName()
		{
			return CaseSensitive ? "MVIEW_NAME" : "LOWER(MVIEW_NAME)";
		}

		/// <summary>
		/// Each nonzero member is its own bit, so choices combine: No | Yes = 3. Any is 0, sets no
		/// bit and has no SQL literal.
		/// </summary>
		[Serializable, Flags]
		public enum UpdatableEnum
		{
			[GlobalizedNameAttribute("Any")]									Any = 0,
			[GlobalizedNameAttribute("No"), SqlLiteralAttribute("'N'")]			No = 1,
			[GlobalizedNameAttribute("Yes"), SqlLiteralAttribute("'Y'")]		Yes = 2,
		}

		/// <summary>
		/// Bits 1, 2, 4 and 8 let several refresh types be picked at once; for example, Complete |
		/// Fast = 5, each set bit standing for its SqlLiteral text.
		/// </summary>
		[Serializable, Flags]
		public enum RefreshTypeEnum
		{
			[GlobalizedNameAttribute("Any")]										Any = 0,
			[GlobalizedNameAttribute("Complete"), SqlLiteralAttribute("'COMPLETE'")] Complete = 1,
			[GlobalizedNameAttribute("Force"), SqlLiteralAttribute("'FORCE'")]		Force = 2,
			[GlobalizedNameAttribute("Fast"), SqlLiteralAttribute("'FAST'")]		Fast = 4,
			[GlobalizedNameAttribute("Never"), SqlLiteralAttribute("'NEVER'")]		Never = 8,
		}

		[Serializable, Flags]
		public enum RefreshModeEnum
		{
			[GlobalizedNameAttribute("Any")]										Any = 0,
			[GlobalizedNameAttribute("Demand"), SqlLiteralAttribute("'DEMAND'")]   Demand = 1,
			[GlobalizedNameAttribute("Commit"), SqlLiteralAttribute("'COMMIT'")]     Commit = 2,
			[GlobalizedNameAttribute("Never"), SqlLiteralAttribute("'NEVER'")]      Never = 4,
		}

		[Serializable, Flags]
		public enum WithClause
		{
			[GlobalizedNameAttribute("Any")]												Any = 0,
			/// <summary>
			/// The SQL literal, not the member name, carries the meaning here: No stands for
			/// 'PRIMARY KEY' and Yes for 'ROWID', as the display labels show.
			/// </summary>
			[GlobalizedNameAttribute("Primary Key"), SqlLiteralAttribute("'PRIMARY KEY'")]		No = 1,
			[GlobalizedNameAttribute("Rowid"), SqlLiteralAttribute("'ROWID'")]		Yes = 2,
		}

		[Serializable, Flags]
		public enum RewriteEnableEnum
		{
			[GlobalizedNameAttribute("Any")]									Any = 0,
			[GlobalizedNameAttribute("No"), SqlLiteralAttribute("'N'")]			No = 1,
			[GlobalizedNameAttribute("Yes"), SqlLiteralAttribute("'Y'")]		Yes = 2,
		}


		[Serializable, Flags]
		public enum PartitionedEnum
		{
			[GlobalizedNameAttribute("Any")]									Any = 0,
			[GlobalizedNameAttribute("No"), SqlLiteralAttribute("'NO'")]		No = 1,
			[GlobalizedNameAttribute("Yes"), SqlLiteralAttribute("'YES'")]		Yes = 2,
		}

		[Serializable, Flags]
		public enum CanUseLogEnum
		{
			[GlobalizedNameAttribute("Any")]									Any = 0,
			[GlobalizedNameAttribute("No"), SqlLiteralAttribute("'NO'")]		No = 1,
			[GlobalizedNameAttribute("Yes"), SqlLiteralAttribute("'YES'")]		Yes = 2,
		}

		/// <summary>
		/// Prebuilt takes bit 4, so all three build modes together give 7.
		/// </summary>
		[Serializable, Flags]
		public enum BuildModeEnum
		{
			[GlobalizedNameAttribute("Any")]    										Any = 0,
			[GlobalizedNameAttribute("Immediate"), SqlLiteralAttribute("'IMMEDIATE'")]     			Immediate = 1,
			[GlobalizedNameAttribute("Deferred"), SqlLiteralAttribute("'DEFERRED'")]      		Deferred = 2,
			[GlobalizedNameAttribute("Prebuilt"), SqlLiteralAttribute("'PREBUILT'")]		Prebuilt = 4,
		}

		/// <summary>
		/// Hashing uses only base state. Equals only narrows base equality, so objects that are
		/// equal here still hash alike, provided the base keeps its own Equals and GetHashCode
		/// aligned.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			// Base equality is checked first; if it passes, the as-cast below still yields null
			// for any other type, such as the log filter, making the result false.
			if(!base.Equals(obj))
				return false;

			var o = obj as MaterializedViewFilterInfo;

			// Nested filters are compared through their own Equals, and the enums are compared by
			// value.
			return o != null
				   && _updatable.Equals(o._updatable)
				   && _refreshType.Equals(o._refreshType)
				   && _refreshMode.Equals(o._refreshMode)
				   && _withPkeyOrRowId.Equals(o._withPkeyOrRowId)
				   && _rewriteEnable.Equals(o._rewriteEnable)
				   && _tablespace.Equals(o._tablespace)
				   && _partitioned.Equals(o._partitioned)
				   && _lastRefresh.Equals(o._lastRefresh)
				   && _buildMode.Equals(o._buildMode)
				;
		}
	}

	/// <summary>
	/// Filter for materialized view logs, keyed on the MASTER column. Declared without an access
	/// modifier, so it is internal to its assembly.
	/// </summary>
	[Serializable]
	sealed class MaterializedViewLogFilterInfo : SqlFilterInfo
	{
		public MaterializedViewLogFilterInfo()
		{
		}
		/// <summary>
		/// Clones the nested name filter so the copy does not share it with the source.
		/// </summary>
		public MaterializedViewLogFilterInfo(MaterializedViewLogFilterInfo copy) : base(copy)
		{
			name = (StringFilterInfo)copy.name.Clone();
		}

		#region Serialization

		/// <summary>
		/// As in the view filter, the field initializer has already created the name filter when
		/// the custom deserializer runs.
		/// </summary>
		public MaterializedViewLogFilterInfo(SerializationInfo sinfo, StreamingContext sc)
		{
			ModuleSettings.CustomDeserializer(this, sinfo, sc);
		}

		override public object Clone()
		{
			return new MaterializedViewLogFilterInfo(this);
		}
		#endregion

		StringFilterInfo name = new StringFilterInfo();

		/// <summary>
		/// Two column forms are given, plain MASTER and LOWER(MASTER), the same pair that
		/// GetColumnName chooses between by CaseSensitive.
		/// </summary>
		[GlobalizedNameAttribute("Name")]
		[SqlFilterColumn("MASTER", "LOWER(MASTER)")]
		public StringFilterInfo Name
		{
			get { return name; }
		}

		protected override string GetColumnName()
		{
			return CaseSensitive ? "MASTER" : "LOWER(MASTER)";
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			if(!base.Equals(obj))
				return false;

			var o = obj as MaterializedViewLogFilterInfo;
			// Equal only when the base state and the nested name filter both match.
			return o != null && name.Equals(o.name);
		}
	}
}
