/*
 * Holds the settings for narrowing a list of MQ tables by a column set different from
 * MQTableFilterInfo's: TABSCHEMA, TYPE, three time stamps, CARD, three table space columns and
 * REMARKS. The string, number and date-time sub-filters are read-only and edited in place.
 * PropertyOrder values 1 to 7 fix the display position of seven properties, while the three time
 * filters carry none. The copy constructor and Equals both walk the same ten fields, and
 * serialization goes through ModuleSettings in both directions.
 */
using System;
using System.Runtime.Serialization;
using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Settings;

namespace Quest.Toad.DB2.Filter
{
	/// <summary>
	/// A SQL filter information class for MQ Tables.
	/// </summary>
	[Serializable]
	public sealed class MQTableFilterInfoLUW : DB2SqlFilterInfo
	{
		/// <summary>
		/// Schema filter information.
		/// </summary>
		[GlobalizedName("Schema")]
		[SqlFilterColumn("TABSCHEMA", "LOWER(TABSCHEMA)")]
		[GlobalizedCategory("Additional Fields")]
		[PropertyOrder(1)]
		public StringFilterInfo Tabschema
		{
			// Listed first through PropertyOrder(1); the column attribute also gives
			// LOWER(TABSCHEMA) for matching without regard to case.
			get { return tabschema; }
		}
		
		private readonly StringFilterInfo tabschema = new StringFilterInfo();

		/// <summary>
		/// Type filter information.
		/// </summary>
		[GlobalizedName("Type")]
		[SqlFilterColumn("TYPE")]
		[GlobalizedCategory("Additional Fields")]
		[PropertyOrder(6)]
		public TypeEnum Type
		{
			get { return type; }
			set { type = value; }
		}
		
		/// <summary>
		/// Flag members 1, 2 and 4 each carry a one-letter literal. For example, Table |
		/// HierarchyTable is 1 + 4 = 5 and holds both 'T' and 'H'; Any (0) holds none.
		/// </summary>
		[Flags, Serializable]
		public enum TypeEnum
		{
			[GlobalizedName("Any")]
			Any = 0,
			[GlobalizedName("Table")]
			[SqlLiteral("'T'")]
			Table = 1,
			[GlobalizedName("Typed table")]
			[SqlLiteral("'U'")]
			TypedTable = 2,
			[GlobalizedName("Hierarchy table")]
			[SqlLiteral("'H'")]
			HierarchyTable = 4
		}

		/// <summary>
		/// Starts at Any, the member with no SQL literal.
		/// </summary>
		private TypeEnum type = TypeEnum.Any;
		
		/// <summary>
		/// CreateTime filter information.
		/// </summary>
		[GlobalizedName("Create Time")]
		[SqlFilterColumn("CREATE_TIME")]
		[GlobalizedCategory("Additional Fields")]
		public DateTimeFilterInfo CreateTime
		{
			get { return createTime; }
		}
		
		/// <summary>
		/// A date-time sub-filter, a kind not found in MQTableFilterInfo; like the others, it is
		/// read-only and edited in place.
		/// </summary>
		private readonly DateTimeFilterInfo createTime = new DateTimeFilterInfo();
		
		/// <summary>
		/// RefreshTime filter information.
		/// </summary>
		[GlobalizedName("Refresh Time")]
		[SqlFilterColumn("REFRESH_TIME")]
		[GlobalizedCategory("Additional Fields")]
		public DateTimeFilterInfo RefreshTime
		{
			get { return refreshTime; }
		}
		
		private readonly DateTimeFilterInfo refreshTime = new DateTimeFilterInfo();		
		
		/// <summary>
		/// StatsTime filter information.
		/// </summary>
		[GlobalizedName("Stats Time")]
		[SqlFilterColumn("STATS_TIME")]
		[GlobalizedCategory("Additional Fields")]
		public DateTimeFilterInfo StatsTime
		{
			get { return statsTime; }
		}
		
		private readonly DateTimeFilterInfo statsTime = new DateTimeFilterInfo();

		/// <summary>
		/// Cardinality filter information.
		/// </summary>
		[GlobalizedName("Cardinality(number of rows)")]
		[SqlFilterColumn("CARD")]
		[GlobalizedCategory("Additional Fields")]
		[PropertyOrder(7)]
		public NumberFilterInfo Card
		{
			get { return card; }
		}
		
		/// <summary>
		/// CARD has no LOWER form because it is numeric; PropertyOrder 7 puts it last among the
		/// ordered properties.
		/// </summary>
		private readonly NumberFilterInfo card = new NumberFilterInfo();
		
		
		/// <summary>
		/// Tablespace filter information.
		/// </summary>
		[GlobalizedName("Tablespace")]
		[SqlFilterColumn("TBSPACE", "LOWER(TBSPACE)")]
		[GlobalizedCategory("Additional Fields")]
		[PropertyOrder(2)]
		public StringFilterInfo Tbspace
		{
			get { return tbspace; }
		}
		
		private readonly StringFilterInfo tbspace = new StringFilterInfo();

		/// <summary>
		/// Index tablespace filter information.
		/// </summary>
		[GlobalizedName("Index Tablespace")]
		[SqlFilterColumn("INDEX_TBSPACE", "LOWER(INDEX_TBSPACE)")]
		[GlobalizedCategory("Additional Fields")]
		[PropertyOrder(3)]
		public StringFilterInfo IndexTbspace
		{
			get { return indexTbspace; }
		}
		
		private readonly StringFilterInfo indexTbspace = new StringFilterInfo();

		/// <summary>
		/// Long tablespace filter information.
		/// </summary>
		[GlobalizedName("Long Tablespace")]
		[SqlFilterColumn("LONG_TBSPACE", "LOWER(LONG_TBSPACE)")]
		[GlobalizedCategory("Additional Fields")]
		[PropertyOrder(4)]
		public StringFilterInfo LongTbspace
		{
			get { return longTbspace; }
		}
		
		private readonly StringFilterInfo longTbspace = new StringFilterInfo();
				
		/// <summary>
		/// Remarks filter information.
		/// </summary>
		[GlobalizedName("Remarks")]
		[SqlFilterColumn("REMARKS", "LOWER(REMARKS)")]
		[GlobalizedCategory("Additional Fields")]
		[PropertyOrder(5)]
		public StringFilterInfo Remarks
		{
			get { return remarks; }
		}
		
		private readonly StringFilterInfo remarks = new StringFilterInfo();
		
		/// <summary>
		/// Gets string value of column name.
		/// </summary>
		/// <returns>String value of column name.</returns>
		protected override string GetColumnName()
		{
			// Same rule as in MQTableFilterInfo, but on the TabName column: raw when CaseSensitive
			// is set, and LOWER(TabName) otherwise.
			if (CaseSensitive)
			{
				return "TabName";
			}

			return "LOWER(TabName)";
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MQTableFilterInfoLUW"/> class.
		/// </summary>
		public MQTableFilterInfoLUW()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MQTableFilterInfoLUW"/> class.
		/// </summary>
		/// <param name="copy">Copy object.</param>
		public MQTableFilterInfoLUW(MQTableFilterInfoLUW copy)
			: base(copy)
		{
			// Each sub-filter, including the three DateTimeFilterInfo ones, is cloned so the copy
			// owns separate instances. type is an enum and is copied by value.
			tabschema = (StringFilterInfo)copy.tabschema.Clone();
			type = copy.type;
			createTime = (DateTimeFilterInfo)copy.createTime.Clone();
			refreshTime = (DateTimeFilterInfo)copy.refreshTime.Clone();
			statsTime = (DateTimeFilterInfo)copy.statsTime.Clone();
			card = (NumberFilterInfo)copy.card.Clone();
			tbspace = (StringFilterInfo)copy.tbspace.Clone();
			indexTbspace = (StringFilterInfo)copy.indexTbspace.Clone();
			longTbspace = (StringFilterInfo)copy.longTbspace.Clone();
			remarks = (StringFilterInfo)copy.remarks.Clone();
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MQTableFilterInfoLUW"/> class.
		/// </summary>
		/// <param name="sinfo">Serialization info.</param>
		/// <param name="sc">Streaming context.</param>
		public MQTableFilterInfoLUW(SerializationInfo sinfo, StreamingContext sc)
		{
			// Fills this instance through ModuleSettings.CustomDeserializer instead of a base
			// serialization constructor, on top of the initializer defaults.
			ModuleSettings.CustomDeserializer(this, sinfo, sc);
		}
		
		public override object Clone()
		{
			// Goes through the copy constructor, giving the clone its own copy of every
			// sub-filter.
			return new MQTableFilterInfoLUW(this);
		}
		
		public override int GetHashCode()
		{
			// Uses only the base hash. The extra checks in Equals only narrow equality, so equal
			// objects keep equal hashes as long as the base does.
			return base.GetHashCode();
		}
		
		public override bool Equals(object obj)
		{
			// Base state is checked before the cast, so a base mismatch returns false without
			// touching the fields below.
			if (!base.Equals(obj))
			{
				return false;
			}
			
			MQTableFilterInfoLUW rhs = obj as MQTableFilterInfoLUW;
			// Another type gives a null rhs and so false. Otherwise, every field of this class
			// takes part, in declaration order.
			return rhs != null
				&& tabschema.Equals(rhs.tabschema)
				&& type.Equals(rhs.type)
				&& createTime.Equals(rhs.createTime)
				&& refreshTime.Equals(rhs.refreshTime)
				&& statsTime.Equals(rhs.statsTime)
				&& card.Equals(rhs.card)
				&& tbspace.Equals(rhs.tbspace)
				&& indexTbspace.Equals(rhs.indexTbspace)
				&& longTbspace.Equals(rhs.longTbspace)
				&& remarks.Equals(rhs.remarks);
		}
		
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Counterpart of the deserialization constructor, writing through
			// ModuleSettings.CustomSerializer.
			ModuleSettings.CustomSerializer(this, info, context);
		}
	}
}
