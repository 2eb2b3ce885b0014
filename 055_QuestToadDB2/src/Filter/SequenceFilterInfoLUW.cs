/*
 * Holds the criteria for filtering DB2 LUW sequences: the inherited name filter, six sub-filters
 * (schema, definer, owner, create time, alter time and remarks) and two flag-style choices for
 * sequence type and origin. SqlFilterColumn on each property names the catalog column, with a
 * LOWER form for string columns. The copy constructor and Equals both cover all eight fields in
 * the same order, and serialization is passed to ModuleSettings.
 */
using System;
using System.Runtime.Serialization;
using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Settings;

namespace Quest.Toad.DB2.Filter {
	/// <summary>
	/// Summary for SequenceFilterInfo.
	/// </summary>
	[Serializable]
	public sealed class SequenceFilterInfoLUW : DB2SqlFilterInfo {
		/// <summary>
		/// Any is 0, System is 1 and User is 2, so with Flags both together give 3. Each member's
		/// SqlLiteral is the value matched in the ORIGIN column.
		/// </summary>
		[Serializable, Flags]
		public enum OriginEnum {
			[GlobalizedName("Any")]					Any = 0,
			[GlobalizedName("System generated")	, SqlLiteral("'S'")]System,
			[GlobalizedName("User generated ")	, SqlLiteral("'U'")]User,
		} // enum
		/// <summary>
		/// Regular maps to the literal 'S', the same literal OriginEnum uses for System. The two
		/// are unrelated because each is matched against a different column: SEQTYPE here, ORIGIN
		/// there.
		/// </summary>
		[Serializable, Flags]
		public enum SeqtypeEnum {
			[GlobalizedName("Any")]							Any = 0,
			[GlobalizedName("Identity")	, SqlLiteral("'I'")]Identity,
			[GlobalizedName("Regular")	, SqlLiteral("'S'")]Regular
		} // enum

		/// <remarks>The Splash system requires properties that govern the display of
		/// filter edit controls to have [GlobalizedName()], [SqlFilterColumn()]
		/// [GlobalizedCategory()], and [PropertyOrder] attributes.</remarks>
		[GlobalizedCategory(Constants.AdditionalFieldsCategoryName)]
		[GlobalizedName("Schema"), SqlFilterColumn("SEQSCHEMA", "LOWER(SEQSCHEMA)"), PropertyOrder(1)]
		public StringFilterInfo Seqschema => this.seqschema;

		[GlobalizedCategory(Constants.AdditionalFieldsCategoryName)]
		[GlobalizedName("Definer"), SqlFilterColumn("DEFINER", "LOWER(DEFINER)"), PropertyOrder(2)]
		public StringFilterInfo Definer => this.definer;

		[GlobalizedCategory(Constants.AdditionalFieldsCategoryName)]
		[GlobalizedName("Owner"), SqlFilterColumn("OWNER", "LOWER(OWNER)"), PropertyOrder(3)]
		public StringFilterInfo Owner => this.owner;

		/// <summary>
		/// Backing field for Seqtype. It defaults to Any (0) until the property is set.
		/// </summary>
		private SeqtypeEnum seqtype;

		[GlobalizedCategory(Constants.AdditionalFieldsCategoryName)]
		[GlobalizedName("Type"), SqlFilterColumn("SEQTYPE"), PropertyOrder(4)]
		public SeqtypeEnum Seqtype {
			get { return this.seqtype; }
			set { this.seqtype = value; }
		} // Seqtype
		
		/// <summary>
		/// PropertyOrder values 1 to 8 follow declaration order, so the editor lists the properties
		/// as they appear here.
		/// </summary>
		[GlobalizedCategory(Constants.AdditionalFieldsCategoryName)]
		[GlobalizedName("Create Time"), SqlFilterColumn("CREATE_TIME"), PropertyOrder(5)]
		public DateTimeFilterInfo CreateTime => this.createTime;
		
		[GlobalizedCategory(Constants.AdditionalFieldsCategoryName)]
		[GlobalizedName("Alter Time"), SqlFilterColumn("ALTER_TIME"), PropertyOrder(6)]
		public DateTimeFilterInfo AlterTime => this.alterTime;

		/// <summary>
		/// Backing field for Origin. It defaults to Any (0), like seqtype.
		/// </summary>
		private OriginEnum origin;
		[GlobalizedCategory(Constants.AdditionalFieldsCategoryName)]
		[GlobalizedName("Origin"), SqlFilterColumn("ORIGIN"), PropertyOrder(7)]
		public OriginEnum Origin {
			get { return this.origin; }
			set { this.origin = value; }
		} // Origin

		[GlobalizedCategory(Constants.AdditionalFieldsCategoryName)]
		[GlobalizedName("Remarks"), SqlFilterColumn("REMARKS", "LOWER(REMARKS)"), PropertyOrder(8)]
		public StringFilterInfo Remarks => this.remarks;

		/// <summary>
		/// Chooses the expression the inherited name filter tests. When CaseSensitive is false,
		/// seqname is wrapped in LOWER.
		/// </summary>
		protected override string GetColumnName() {
			return base.CaseSensitive ? "seqname " : "LOWER(seqname )";
		}

		#region Constructors and Serialization
		/// <summary>
		/// Initializers create each sub-filter before any constructor body runs. This is why the
		/// deserialization constructor can fill them without creating them.
		/// </summary>
		private readonly StringFilterInfo seqschema = new StringFilterInfo();
		private readonly StringFilterInfo definer = new StringFilterInfo();
		private readonly StringFilterInfo owner = new StringFilterInfo();
		private readonly DateTimeFilterInfo createTime = new DateTimeFilterInfo();
		private readonly DateTimeFilterInfo alterTime = new DateTimeFilterInfo();
		private readonly StringFilterInfo remarks = new StringFilterInfo();
		
		public SequenceFilterInfoLUW() {}
		/// <summary>
		/// Clones the six reference sub-filters and copies the two enum values directly, so the
		/// copy shares no mutable state with the source.
		/// </summary>
		public SequenceFilterInfoLUW(SequenceFilterInfoLUW copy) : base(copy) {
			this.seqschema = (StringFilterInfo)copy.seqschema.Clone();
			this.definer = (StringFilterInfo) copy.definer.Clone();
			this.owner = (StringFilterInfo) copy.owner.Clone();
			this.seqtype = copy.seqtype;
			this.createTime = (DateTimeFilterInfo)copy.createTime.Clone();
			this.alterTime = (DateTimeFilterInfo)copy.alterTime.Clone();
			this.origin = copy.origin;
			this.remarks = (StringFilterInfo)copy.remarks.Clone();
		}
		/// <summary>
		/// Passes this instance to ModuleSettings.CustomDeserializer instead of calling a base
		/// deserialization constructor.
		/// </summary>
		public SequenceFilterInfoLUW(SerializationInfo sinfo, StreamingContext sc) 
				=> ModuleSettings.CustomDeserializer(this, sinfo, sc);

		public override object Clone() => new SequenceFilterInfoLUW(this);

		/// <summary>
		/// Hashing only the base state is consistent because Equals first requires base.Equals to
		/// succeed.
		/// </summary>
		public override int GetHashCode() => base.GetHashCode();
		/// <summary>
		/// Returns false if the inherited criteria differ or the object is not a
		/// SequenceFilterInfoLUW. Otherwise it compares all eight fields.
		/// </summary>
		public override bool Equals(object obj) {
			if (!base.Equals(obj)) {
				return false;
			}

			var other = obj as SequenceFilterInfoLUW;
			return other != null && this.seqschema.Equals(other.seqschema) && this.definer.Equals(other.definer)
			  && this.owner.Equals(other.owner) && this.seqtype.Equals(other.seqtype) 
			  && this.createTime.Equals(other.createTime) && this.alterTime.Equals(other.alterTime)
			  && this.origin.Equals(other.origin) && this.remarks.Equals(other.remarks);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context) 
				=> ModuleSettings.CustomSerializer(this, info, context);

		#endregion Constructors and Serialization
	} // class
} // ns
