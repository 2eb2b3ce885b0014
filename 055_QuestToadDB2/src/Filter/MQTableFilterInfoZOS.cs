/*
 * Describes a serializable filter over rows with CREATOR, ENABLE, MAINTENANCE, REFRESH_TIME and
 * ISOLATION columns, using v.Name as the name column. Each public property has attributes that
 * label it, set its order, put it under Additional Fields and bind it to a column, and enum
 * members map to SQL literals. The copy constructor, Clone and Equals all cover the same five
 * fields, so a new field has to be added to each of them. ModuleSettings handles serialization in
 * both directions.
 */
using System;
using System.Runtime.Serialization;
using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Settings;


namespace Quest.Toad.DB2.Filter
{
	[Serializable]
	public sealed class MQTableFilterInfoZOS : DB2SqlFilterInfo
	{
		/// <summary>
		/// There is only a getter, so callers edit the returned StringFilterInfo in place. The
		/// attribute gives both a plain and a LOWER form of the column, the same split that
		/// GetColumnName makes.
		/// </summary>
		[GlobalizedName("Creator")]
		[SqlFilterColumn("CREATOR", "LOWER(CREATOR)")]
		[PropertyOrder(1)]
		[GlobalizedCategory("Additional Fields")]
		public StringFilterInfo Creator
		{
			get { return creator; }
		}

		[GlobalizedName("Query optimization")]
		[SqlFilterColumn("ENABLE")]
		[PropertyOrder(5)]
		[GlobalizedCategory("Additional Fields")]
		public EnableEnum Enable
		{
			get { return enable; }
			set { enable = value; }
		}

		/// <summary>
		/// Under Flags the members are powers of two, so they can be combined; Any is zero, which
		/// means no flag is set.
		/// </summary>
		[Serializable, Flags]
		public enum EnableEnum
		{
			[GlobalizedName("Any")] Any = 0x00,
			[GlobalizedName("Disabled")] [SqlLiteral("'N'")] Disabled = 0x01,
			[GlobalizedName("Enabled")] [SqlLiteral("'Y'")] Enabled = 0x02,
		}

		[GlobalizedName("Maintenance")]
		[SqlFilterColumn("MAINTENANCE")]
		[PropertyOrder(2)]
		[GlobalizedCategory("Additional Fields")]
		public MaintenanceEnum Maintenance
		{
			get { return maintenance; }
			set { maintenance = value; }
		}

		[Serializable, Flags]
		public enum MaintenanceEnum
		{
			[GlobalizedName("Any")] Any = 0x00,
			[GlobalizedName("Maintained by system")] [SqlLiteral("'S'")] System = 0x01,
			[GlobalizedName("Maintained by user")] [SqlLiteral("'U'")] User = 0x02,
		}

		[GlobalizedName("Refresh Time")]
		[SqlFilterColumn("REFRESH_TIME")]
		[PropertyOrder(3)]
		[GlobalizedCategory("Additional Fields")]
		public DateTimeFilterInfo RefreshTime
		{
			get { return refreshTime; }
		}

		[GlobalizedName("Isolation")]
		[SqlFilterColumn("ISOLATION")]
		[PropertyOrder(4)]
		[GlobalizedCategory("Additional Fields")]
		public IsolationEnum Isolation
		{
			get { return isolation; }
			set { isolation = value; }
		}

		/// <summary>
		/// With Flags, CS | UR gives 0x02 | 0x08 = 0x0A, and each member has its own SQL literal.
		/// </summary>
		[Serializable, Flags]
		public enum IsolationEnum
		{
			[GlobalizedName("Any")] Any = 0x00,
			[GlobalizedName("Repeatable Read")] [SqlLiteral("'R '")] RR = 0x01,
			[GlobalizedName("Cursor Stability")] [SqlLiteral("'S'")] CS = 0x02,
			[GlobalizedName("Read Stability")] [SqlLiteral("'T'")] RS = 0x04,
			[GlobalizedName("Uncommitted Read")] [SqlLiteral("'U'")] UR = 0x08,
		}

		/// <summary>
		/// For example, when CaseSensitive is false this returns LOWER(v.Name), which lowers the
		/// name for case-insensitive matching.
		/// </summary>
		protected override string GetColumnName()
		{
			if (CaseSensitive)
				return "v.Name";
			else
				return "LOWER(v.Name)";
		}

		#region Data Members

		private readonly StringFilterInfo creator = new StringFilterInfo();
		/// <summary>
		/// Zero is the same as Any for each of the enum fields.
		/// </summary>
		private EnableEnum enable = 0;
		private MaintenanceEnum maintenance = 0;
		private readonly DateTimeFilterInfo refreshTime = new DateTimeFilterInfo();
		private IsolationEnum isolation = 0;
		#endregion

		#region Constructors

		public MQTableFilterInfoZOS()
		{
		}

		public MQTableFilterInfoZOS(MQTableFilterInfoZOS copy)
			: base(copy)
		{
			// Takes a Clone of each sub-filter instead of the reference, while the enum values
			// copy by value.
			this.creator = (StringFilterInfo)copy.creator.Clone();
			this.enable = copy.enable;
			this.maintenance = copy.maintenance;
			this.refreshTime = (DateTimeFilterInfo)copy.refreshTime.Clone();
			this.isolation = copy.isolation;
		}

		/// <summary>
		/// Field initializers have already run here, so creator and refreshTime exist before
		/// CustomDeserializer fills the object.
		/// </summary>
		public MQTableFilterInfoZOS(SerializationInfo sinfo, StreamingContext sc)
		{
			ModuleSettings.CustomDeserializer(this, sinfo, sc);
		}

		#endregion

		#region FilterInfo

		public override object Clone()
		{
			return new MQTableFilterInfoZOS(this);
		}

		/// <summary>
		/// Hashes only the base state. This stays consistent with Equals, which rejects any object
		/// whose base part is unequal.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			if (!base.Equals(obj))
				return false;

			MQTableFilterInfoZOS other = obj as MQTableFilterInfoZOS;

			if (other == null)
				return false;

			return creator.Equals(other.creator)
			       && enable.Equals(other.enable)
			       && maintenance.Equals(other.maintenance)
			       && refreshTime.Equals(other.refreshTime)
			       && isolation.Equals(other.isolation);
		}

		#endregion
		#region Custom Serialization

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ModuleSettings.CustomSerializer(this, info, context);
		}

		#endregion

	}
}
