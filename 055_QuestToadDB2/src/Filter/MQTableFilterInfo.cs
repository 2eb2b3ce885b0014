/*
 * Holds the settings a user picks to narrow a list of MQ tables by catalog columns, and lets those
 * settings be copied, compared and serialized. Each public property carries attributes that give
 * its display name, its category and its catalog column. String columns also name a LOWER(...)
 * form of the column for matching without regard to case. Properties with a fixed set of choices
 * are flag enums, and each member carries a quoted SQL literal. String and number properties hand
 * out sub-filter objects that callers edit in place. The copy constructor and Equals both cover
 * the same fifteen fields, so a new field must be added to both.
 */
using System;
using System.Runtime.Serialization;
using System.Text;
using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Settings;

namespace Quest.Toad.DB2.Filter
{
	/// <summary>
	/// A SQL filter information class for MQ Tables.
	/// </summary>
	[Serializable]
	public sealed class MQTableFilterInfo : DB2SqlFilterInfo
	{
		/// <summary>
		/// Cluster type filter information.
		/// </summary>
		[GlobalizedName("Clustertype")]
		[SqlFilterColumn("CLUSTERTYPE")]
		[GlobalizedCategory("Additional Fields")]
		public ClustertypeEnum ClusterType
		{
			get { return clusterType; }
			set { clusterType = value; }
		}
		
		/// <summary>
		/// Members are powers of two, so several choices can be combined in one value. Any is zero,
		/// meaning no bit is set, and it carries no literal. Each other member carries the quoted
		/// SQL literal that stands for it.
		/// </summary>
		[Flags, Serializable]
		public enum ClustertypeEnum
		{
			[GlobalizedName("Any")]
			Any = 0,
			[GlobalizedName("Restrict on Drop does NOT apply ")]
			[SqlLiteral("' '")]
			No = 1,
			[GlobalizedName("Restrict on Drop applies")]
			[SqlLiteral("'Y'")]
			Yes = 2
		}
		
		/// <summary>
		/// Starts at Any, the member with no SQL literal.
		/// </summary>
		private ClustertypeEnum clusterType = ClustertypeEnum.Any;

		
		/// <summary>
		/// Creator filter information.
		/// </summary>
		[GlobalizedName("Creator")]
		[SqlFilterColumn("CREATOR", "LOWER(CREATOR)")]
		[GlobalizedCategory("Additional Fields")]
		public StringFilterInfo Creator
		{
			get { return creator; }
		}
		
		/// <summary>
		/// Read-only with no property setter, so callers change the contents through Creator rather
		/// than replacing the object; only the copy constructor puts a different instance here.
		/// </summary>
		private readonly StringFilterInfo creator = new StringFilterInfo();

		
		/// <summary>
		/// Database filter information.
		/// </summary>
		[GlobalizedName("Database")]
		[SqlFilterColumn("DBNAME", "LOWER(DBNAME)")]
		[GlobalizedCategory("Additional Fields")]
		public StringFilterInfo Database
		{
			get { return database; }
		}
		
		private readonly StringFilterInfo database = new StringFilterInfo();

		
		/// <summary>
		/// Tablespace filter information.
		/// </summary>
		[GlobalizedName("Tablespace")]
		[SqlFilterColumn("TSNAME", "LOWER(TSNAME)")]
		[GlobalizedCategory("Additional Fields")]
		public StringFilterInfo Tablespace
		{
			get { return tablespace; }
		}
		
		private readonly StringFilterInfo tablespace = new StringFilterInfo();
		
		
		/// <summary>
		/// Remarks filter information.
		/// </summary>
		[GlobalizedName("Remarks")]
		[SqlFilterColumn("REMARKS", "LOWER(REMARKS)")]
		[GlobalizedCategory("Additional Fields")]
		public StringFilterInfo Remarks
		{
			get { return remarks; }
		}
		
		private readonly StringFilterInfo remarks = new StringFilterInfo();
		
		
		/// <summary>
		/// Keycolumns filter information.
		/// </summary>
		[GlobalizedName("Number of columns in the table's primary key")]
		[SqlFilterColumn("KEYCOLUMNS")]
		[GlobalizedCategory("Additional Fields")]
		public NumberFilterInfo Keycolumns
		{
			get { return keycolumns; }
		}
		
		/// <summary>
		/// Number sub-filter for the KEYCOLUMNS count; it has no LOWER form, since case does not
		/// apply to numbers.
		/// </summary>
		private readonly NumberFilterInfo keycolumns = new NumberFilterInfo();

		
		/// <summary>
		/// Status filter information.
		/// </summary>
		[GlobalizedName("Status")]
		[SqlFilterColumn("STATUS")]
		[GlobalizedCategory("Additional Fields")]
		public StatusEnum Status
		{
			get { return status; }
			set { status = value; }
		}
		
		/// <summary>
		/// Flags combine by bit. For example, RegenerateError | Incomplete is 2 + 8 = 10, a value
		/// that holds both the 'R' and 'I' literals, while Any (0) holds none.
		/// </summary>
		[Flags, Serializable]
		public enum StatusEnum
		{
			[GlobalizedName("Any")]
			Any = 0,
			[GlobalizedName("No primary index or catalog table")]
			[SqlLiteral("' '")]
			NoOPrimaryIndexCatalogTable = 1,
			[GlobalizedName("Regenerate error")]
			[SqlLiteral("'R'")]
			RegenerateError = 2,
			[GlobalizedName("Complete with Primary index")]
			[SqlLiteral("'X'")]
			CompletePrimaryIndex = 4,
			[GlobalizedName("Incomplete")]
			[SqlLiteral("'I'")]
			Incomplete = 8
		}
		
		private StatusEnum status = StatusEnum.Any;
		
		
		/// <summary>
		/// Label filter information.
		/// </summary>
		[GlobalizedName("Label")]
		[SqlFilterColumn("LABEL", "LOWER(LABEL)")]
		[GlobalizedCategory("Additional Fields")]
		public StringFilterInfo Label
		{
			get { return label; }
		}
		
		private readonly StringFilterInfo label = new StringFilterInfo();

		
		/// <summary>
		/// Checkflag filter information.
		/// </summary>
		[GlobalizedName("Check flag")]
		[SqlFilterColumn("CHECKFLAG")]
		[GlobalizedCategory("Additional Fields")]
		public CheckFlagEnum Checkflag
		{
			get { return checkflag; }
			set { checkflag = value; }
		}
		
		/// <summary>
		/// Only two choices, 1 and 2; setting both bits (3) covers both the 'C' and ' ' literals.
		/// </summary>
		[Flags, Serializable]
		public enum CheckFlagEnum
		{
			[GlobalizedName("Any")]
			Any = 0,
			[GlobalizedName("Check Pending Status (inconsistent data)")]
			[SqlLiteral("'C'")]
			PendingState = 1,
			[GlobalizedName("Consistent data")]
			[SqlLiteral("' '")]
			Normal = 2
		}

		private CheckFlagEnum checkflag = CheckFlagEnum.Any;
		
		
		/// <summary>
		/// Auditing filter information.
		/// </summary>
		[GlobalizedName("Auditing")]
		[SqlFilterColumn("AUDITING")]
		[GlobalizedCategory("Additional Fields")]
		public AuditingEnum Auditing
		{
			get { return auditing; }
			set { auditing = value; }
		}
		
		/// <summary>
		/// Three members at 1, 2 and 4, so any mix of the three audit literals fits in a value from
		/// 0 to 7.
		/// </summary>
		[Flags, Serializable]
		public enum AuditingEnum
		{
			[GlobalizedName("Any")]
			Any = 0,
			[GlobalizedName("AUDIT NONE")]
			[SqlLiteral("' '")]
			AuditNone = 1,
			[GlobalizedName("AUDIT CHANGE")]
			[SqlLiteral("'C'")]
			AuditChange = 2,
			[GlobalizedName("AUDIT ALL")]
			[SqlLiteral("'A'")]
			AuditAll = 4
		}

		private AuditingEnum auditing = AuditingEnum.Any;
		
		
		/// <summary>
		/// Createdby filter information.
		/// </summary>
		[GlobalizedName("Created By")]
		[SqlFilterColumn("CREATEDBY", "LOWER(CREATEDBY)")]
		[GlobalizedCategory("Additional Fields")]
		public StringFilterInfo Createdby
		{
			get { return createdby; }
		}
		
		private readonly StringFilterInfo createdby = new StringFilterInfo();

		
		/// <summary>
		/// Datacapture filter information.
		/// </summary>
		[GlobalizedName("Data Capture")]
		[SqlFilterColumn("DATACAPTURE")]
		[GlobalizedCategory("Additional Fields")]
		public DatacaptureEnum Datacapture
		{
			get { return datacapture; }
			set { datacapture = value; }
		}
		
		/// <summary>
		/// The trailing comma after Yes is allowed by C# and adds no member.
		/// </summary>
		[Flags, Serializable]
		public enum DatacaptureEnum
		{
			[GlobalizedName("Any")]
			Any = 0,
			[GlobalizedName("No")]
			[SqlLiteral("' '")]
			No = 1,
			[GlobalizedName("Yes")]
			[SqlLiteral("'Y'")]
			Yes = 2,
		}

		private DatacaptureEnum datacapture = DatacaptureEnum.Any;

		
		/// <summary>
		/// Checks filter information.
		/// </summary>
		[GlobalizedName("Number of check constraints")]
		[SqlFilterColumn("CHECKS")]
		[GlobalizedCategory("Additional Fields")]
		public NumberFilterInfo Checks
		{
			get { return checks; }
		}
		
		private readonly NumberFilterInfo checks = new NumberFilterInfo();

		
		/// <summary>
		/// Number of records in table filter information.
		/// </summary>
		[GlobalizedName("Number of rows")]
		[SqlFilterColumn("CARDF")]
		[GlobalizedCategory("Additional Fields")]
		public NumberFilterInfo Cardf
		{
			get { return cardf; }
		}
		
		private readonly NumberFilterInfo cardf = new NumberFilterInfo();
		
		/// <summary>
		/// Encoding scheme filter information.
		/// </summary>
		[GlobalizedName("Encoding Scheme")]
		[SqlFilterColumn("ENCODING_SCHEME")]
		[GlobalizedCategory("Additional Fields")]
		public EncodingSchemeEnum EncodingScheme
		{
			get { return encodingScheme; }
			set { encodingScheme = value; }
		}

		/// <summary>
		/// Five members carry literals, at 1, 2, 4, 8 and 16, so every combination fits in the
		/// range 0 to 31.
		/// </summary>
		[Flags, Serializable]
		public enum EncodingSchemeEnum
		{
			[GlobalizedName("Any")]
			Any = 0,
			[GlobalizedName("Remote aliases ")]
			[SqlLiteral("' '")]
			RemoteAliases = 1,
			[GlobalizedName("ASCII")]
			[SqlLiteral("'A'")]
			ASCII = 2,
			[GlobalizedName("EBCDIC")]
			[SqlLiteral("'E'")]
			EBCDIC = 4,
			[GlobalizedName("UNICODE")]
			[SqlLiteral("'U'")]
			UNICODE = 8,
			[GlobalizedName("Multiple CCSID")]
			[SqlLiteral("'M'")]
			MultipleCCSID = 16
		}

		private EncodingSchemeEnum encodingScheme = EncodingSchemeEnum.Any;
		
		/// <summary>
		/// Gets string value of column name.
		/// </summary>
		/// <returns>String value of column name.</returns>
		protected override string GetColumnName()
		{
			// Picks the expression for the table name column. It returns raw Name when matching is
			// case sensitive, and LOWER(Name) otherwise, which parallels the LOWER(...) forms
			// given to the string columns above.
			if (CaseSensitive)
			{
				return "Name";
			}

			return "LOWER(Name)";
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MQTableFilterInfo"/> class.
		/// </summary>
		public MQTableFilterInfo()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MQTableFilterInfo"/> class.
		/// </summary>
		/// <param name="copy">Copy object.</param>
		public MQTableFilterInfo(MQTableFilterInfo copy)
			: base(copy)
		{
			// Field initializers have already built fresh sub-filters before this body runs. Each
			// one is replaced by a clone of the source's sub-filter, so editing the copy never
			// changes the original.
			creator = (StringFilterInfo)copy.creator.Clone();
			database = (StringFilterInfo)copy.database.Clone();
			tablespace = (StringFilterInfo)copy.tablespace.Clone();
			// Enum fields are values, so plain assignment gives an independent copy.
			clusterType = copy.clusterType;
			remarks = (StringFilterInfo)copy.remarks.Clone();
			keycolumns = (NumberFilterInfo)copy.keycolumns.Clone();
			status = copy.status;
			label = (StringFilterInfo)copy.label.Clone();
			checkflag = copy.checkflag;
			auditing = copy.auditing;
			createdby = (StringFilterInfo)copy.createdby.Clone();
			datacapture = copy.datacapture;
			checks = (NumberFilterInfo)copy.checks.Clone();
			cardf = (NumberFilterInfo)copy.cardf.Clone();
			encodingScheme = copy.encodingScheme;
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MQTableFilterInfo"/> class.
		/// </summary>
		/// <param name="sinfo">Serialization info.</param>
		/// <param name="sc">Streaming context.</param>
		public MQTableFilterInfo(SerializationInfo sinfo, StreamingContext sc)
		{
			// Does not chain to a base serialization constructor.
			// ModuleSettings.CustomDeserializer fills this instance from sinfo, starting from the
			// defaults that the field initializers have already set.
			ModuleSettings.CustomDeserializer(this, sinfo, sc);
		}
		
		/// <summary>
		/// Routes through the copy constructor, so the clone gets its own sub-filter objects.
		/// </summary>
		public override object Clone()
		{
			return new MQTableFilterInfo(this);
		}
		
		public override int GetHashCode()
		{
			// Uses only the base hash. Equals adds conditions on top of base.Equals, so objects
			// that are equal here still share a hash, as long as the base keeps its own contract.
			return base.GetHashCode();
		}
		
		public override bool Equals(object obj)
		{
			// Base state is compared first, so a mismatch there returns before any field of this
			// class is read.
			if (!base.Equals(obj))
			{
				return false;
			}
			
			// The as cast yields null for any other type, which makes the result false.
			// Sub-filters are compared with their own Equals, and enums are compared by value.
			MQTableFilterInfo rhs = obj as MQTableFilterInfo;
			return rhs != null
				&& creator.Equals(rhs.creator)
				&& database.Equals(rhs.database)
				&& tablespace.Equals(rhs.tablespace)
				&& clusterType.Equals(rhs.clusterType)
				&& remarks.Equals(rhs.remarks)
				&& keycolumns.Equals(rhs.keycolumns)
				&& status.Equals(rhs.status)
				&& label.Equals(rhs.label)
				&& checkflag.Equals(rhs.checkflag)
				&& auditing.Equals(rhs.auditing)
				&& createdby.Equals(rhs.createdby)
				&& datacapture.Equals(rhs.datacapture)
				&& checks.Equals(rhs.checks)
				&& cardf.Equals(rhs.cardf)
				&& encodingScheme.Equals(rhs.encodingScheme);
		}
		
		/// <summary>
		/// Writes through ModuleSettings.CustomSerializer, the counterpart of the deserialization
		/// constructor.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ModuleSettings.CustomSerializer(this, info, context);
		}
	}
}
