/*
 * Holds the criteria for filtering DB2 sequences: the inherited name filter, six sub-filters
 * (schema, owner, creator, create time, alter time and remarks) and a sequence-type choice. Each
 * property's SqlFilterColumn attribute names its column, and string properties also give a LOWER
 * form for matching that ignores case. The copy constructor and Equals both cover every one of
 * these fields, so a field added to one must be added to the other. Serialization is passed to
 * ModuleSettings through this instance.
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
	public sealed class SequenceFilterInfo : DB2SqlFilterInfo {

		/// <summary>
		/// Because of Flags, values can combine. Any is 0, IdentityColumn is 1 and UserDefined is
		/// 2, so selecting both gives 3. Each non-Any member carries the SQL literal it stands for
		/// in the SEQTYPE column.
		/// </summary>
		[Serializable, Flags]
		public enum SeqtypeEnum {
			[GlobalizedName("Any")]										Any = 0,
			[GlobalizedName("Identity column ")		, SqlLiteral("'I'")]IdentityColumn,
			[GlobalizedName("User-defined sequence"), SqlLiteral("'S'")]UserDefined
		} // enum

		private SeqtypeEnum seqtype;
		
		/// <remarks>The Splash system requires properties that govern the display of
		/// filter edit controls to have [GlobalizedName()], [SqlFilterColumn()]
		/// [GlobalizedCategory()], and [PropertyOrder] attributes.</remarks>
		[GlobalizedName("Schema"), SqlFilterColumn("SCHEMA", "LOWER(SCHEMA)"), PropertyOrder(1)]
		[GlobalizedCategory(Constants.AdditionalFieldsCategoryName)]
		public StringFilterInfo Schema => this.schema;
		
		[GlobalizedName("Owner"), SqlFilterColumn("OWNER", "LOWER(OWNER)"), PropertyOrder(2)]
		[GlobalizedCategory(Constants.AdditionalFieldsCategoryName)]
		public StringFilterInfo Owner => this.owner;

		/// <summary>
		/// PropertyOrder 4 places this after Created By (3) in the editor, although it is declared
		/// before it.
		/// </summary>
		[GlobalizedName("Sequence Type"), SqlFilterColumn("SEQTYPE"), PropertyOrder(4)]
		[GlobalizedCategory(Constants.AdditionalFieldsCategoryName)]
		public SeqtypeEnum Seqtype {
			get { return this.seqtype; }
			set { this.seqtype = value; }
		} // Seqtype

		[GlobalizedName("Created By"), SqlFilterColumn("CREATEDBY", "LOWER(CREATEDBY)"), PropertyOrder(3)]
		[GlobalizedCategory(Constants.AdditionalFieldsCategoryName)]
		public StringFilterInfo Createdby => this.createdby;

		/// <summary>
		/// Date filters give a single column expression, with no LOWER form like the string filters
		/// have.
		/// </summary>
		[GlobalizedName("Create Time"), SqlFilterColumn("CREATEDTS"), PropertyOrder(5)]
		[GlobalizedCategory(Constants.AdditionalFieldsCategoryName)]
		public DateTimeFilterInfo Createdts => this.createdts;

		[GlobalizedName("Alter Time"), SqlFilterColumn("ALTEREDTS"), PropertyOrder(6)]
		[GlobalizedCategory(Constants.AdditionalFieldsCategoryName)]
		public DateTimeFilterInfo Alteredts => this.alteredts;

		[GlobalizedName("Remarks"), SqlFilterColumn("REMARKS", "LOWER(REMARKS)"), PropertyOrder(7)]
		[GlobalizedCategory(Constants.AdditionalFieldsCategoryName)]
		public StringFilterInfo Remarks => this.remarks;

		/// <summary>
		/// Chooses the expression the inherited name filter compares against. When CaseSensitive is
		/// false, the column is wrapped in LOWER.
		/// </summary>
		protected override string GetColumnName() {
			if (base.CaseSensitive)
				return "name ";
			else
				return "LOWER(name )";
		}

		#region Constructors and Serialization
		/// <summary>
		/// Field initializers run before any constructor body, so every sub-filter already exists
		/// when the copy constructor replaces it or the deserializer fills it.
		/// </summary>
		private readonly StringFilterInfo schema = new StringFilterInfo();
		private readonly StringFilterInfo owner = new StringFilterInfo();

		private readonly StringFilterInfo createdby = new StringFilterInfo();
		private readonly DateTimeFilterInfo createdts = new DateTimeFilterInfo();
		private readonly DateTimeFilterInfo alteredts = new DateTimeFilterInfo();
		private readonly StringFilterInfo remarks = new StringFilterInfo();


		public SequenceFilterInfo() {}
		/// <summary>
		/// Each sub-filter is cloned rather than shared. The enum is a value type and is copied
		/// directly.
		/// </summary>
		public SequenceFilterInfo(SequenceFilterInfo copy) : base(copy) {
			this.schema = (StringFilterInfo)copy.schema.Clone();
			this.owner = (StringFilterInfo) copy.owner.Clone();
			this.seqtype = copy.seqtype;
			this.createdby = (StringFilterInfo)copy.createdby.Clone();
			this.createdts = (DateTimeFilterInfo)copy.createdts.Clone();
			this.alteredts = (DateTimeFilterInfo)copy.alteredts.Clone();
			this.remarks = (StringFilterInfo)copy.remarks.Clone();
		}
		/// <summary>
		/// Passes this instance and the SerializationInfo to ModuleSettings.CustomDeserializer
		/// instead of chaining to a base deserialization constructor.
		/// </summary>
		public SequenceFilterInfo(SerializationInfo sinfo, StreamingContext sc) 
				=> ModuleSettings.CustomDeserializer(this, sinfo, sc);

		public override object Clone() => new SequenceFilterInfo(this);

		/// <summary>
		/// Equal instances must first pass base.Equals, so hashing only the base state still gives
		/// equal objects equal hashes, as long as the base pair agrees.
		/// </summary>
		public override int GetHashCode() => base.GetHashCode();
		/// <summary>
		/// Checks the inherited criteria first. It then returns false for anything that is not a
		/// SequenceFilterInfo, and otherwise compares all seven fields.
		/// </summary>
		public override bool Equals(object obj) {
			if (!base.Equals(obj)) {
				return false;
			}

			var other = obj as SequenceFilterInfo;
			return other != null && this.schema.Equals(other.schema) && this.owner.Equals(other.owner) &&
			  this.seqtype.Equals(other.seqtype) && this.createdby.Equals(other.createdby) &&
			  this.createdts.Equals(other.createdts) && this.alteredts.Equals(other.alteredts) &&
			  this.remarks.Equals(other.remarks);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context) 
				=> ModuleSettings.CustomSerializer(this, info, context);

		#endregion Constructors and Serialization

	} // class
} // ns
