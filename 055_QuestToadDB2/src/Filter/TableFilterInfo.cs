/*
 * Describes a set of table filter criteria for a DB2 catalog, pairing each table attribute with
 * either a reusable string, number or date sub-filter or a flags enum whose members carry SQL
 * literals. Attributes on each public property give a display name, a category and the catalog
 * column to filter on, and string columns also name a LOWER(...) form of that column. The copy
 * constructor deep-clones every sub-filter and is what Clone uses, so a clone can be edited
 * without touching its source. Equals checks the base state first and then every criterion, while
 * serialization in both directions is handed to ModuleSettings.
 */
namespace Quest.Toad.DB2.Filter
{
    using System;
    using System.Runtime.Serialization;

    using Quest.Toad;
    using Quest.Toad.Filter;
    using Quest.Toad.GlobalizedProperties;
    using Quest.Toad.Settings;

    /// <summary>
    /// Сlass TableFilterInfo.
    /// </summary>
    [Serializable]
    public sealed class TableFilterInfo : DB2SqlFilterInfo
    {
        /// <summary>
        /// Sub-filters are created by their initializers and exposed only through getter-only
        /// properties, so callers change criteria in place on these objects rather than replacing
        /// them; only the constructors reassign the fields.
        /// </summary>
        private readonly StringFilterInfo creator = new StringFilterInfo();

        private readonly StringFilterInfo database = new StringFilterInfo();

        private readonly StringFilterInfo tablespace = new StringFilterInfo();

        /// <summary>
        /// Enum criteria have no initializer, so a new instance starts at 0, the member labelled
        /// Any in each enum.
        /// </summary>
        private ClustertypeEnum clusterType;

        private readonly StringFilterInfo remarks = new StringFilterInfo();

        /// <summary>
        /// Number sub-filter bound to KEYCOLUMNS through the Keycolumns property.
        /// </summary>
        private readonly NumberFilterInfo keycolumns = new NumberFilterInfo();

        /// <summary>
        /// StatusEnum members are separate bits, so several states can be held together; for
        /// example RegenerateError (0x02) | Incomplete (0x08) gives 0x0A, whose members carry the
        /// literals 'R' and 'I'.
        /// </summary>
        private StatusEnum status;

        private readonly StringFilterInfo label = new StringFilterInfo();

        private CheckFlagEnum checkflag;

        private AuditingEnum auditing;

        private readonly StringFilterInfo createdby = new StringFilterInfo();

        private DatacaptureEnum datacapture;

        private readonly NumberFilterInfo checks = new NumberFilterInfo();

        private readonly NumberFilterInfo cardf = new NumberFilterInfo();

        /// <summary>
        /// EncodingSchemeEnum uses bits 0x01 to 0x10, so ASCII | UNICODE is 0x0A and holds both
        /// schemes at once.
        /// </summary>
        private EncodingSchemeEnum encodingScheme;

        /// <summary>
        /// Date-time sub-filters for CREATEDTS and ALTEREDTS; like the other sub-filters they are
        /// cloned, not shared, when an instance is copied.
        /// </summary>
        private readonly DateTimeFilterInfo createdTS = new DateTimeFilterInfo();

        private readonly DateTimeFilterInfo alteredTS = new DateTimeFilterInfo();

        /// <summary>
        /// Initializes a new instance of the <see cref="TableFilterInfo" /> class.
        /// </summary>
        public TableFilterInfo()
        {
            // Copies the filter's CaseSensitive value into the database sub-filter once, at
            // construction; a later change to this.CaseSensitive is not carried over by this line,
            // and neither the copy nor the deserialization constructor runs it.
            this.database.CaseSensitive = this.CaseSensitive;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableFilterInfo" /> class.
        /// </summary>
        /// <param name="copy">The copy.</param>
        public TableFilterInfo(TableFilterInfo copy)
            : base(copy)
        {
            // Field initializers have already run before this body, so each readonly field first
            // holds a fresh sub-filter that is then replaced by a clone of the source's. Setting
            // readonly fields is allowed here because this is a constructor, and cloning keeps the
            // two instances from sharing mutable sub-filters.
            this.creator = (StringFilterInfo)copy.creator.Clone();
            this.database = (StringFilterInfo)copy.database.Clone();
            this.tablespace = (StringFilterInfo)copy.tablespace.Clone();
            // Enum criteria are value types, so a plain assignment copies them.
            this.clusterType = copy.clusterType;
            this.remarks = (StringFilterInfo)copy.remarks.Clone();
            this.keycolumns = (NumberFilterInfo)copy.keycolumns.Clone();
            this.status = copy.status;
            this.label = (StringFilterInfo)copy.label.Clone();
            this.checkflag = copy.checkflag;
            this.auditing = copy.auditing;
            this.createdby = (StringFilterInfo)copy.createdby.Clone();
            this.datacapture = copy.datacapture;
            this.checks = (NumberFilterInfo)copy.checks.Clone();
            this.cardf = (NumberFilterInfo)copy.cardf.Clone();
            this.encodingScheme = copy.encodingScheme;
            this.createdTS = (DateTimeFilterInfo)copy.createdTS.Clone();
            this.alteredTS = (DateTimeFilterInfo)copy.alteredTS.Clone();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableFilterInfo" /> class.
        /// </summary>
        /// <param name="sinfo">The sinfo.</param>
        /// <param name="sc">The sc.</param>
        public TableFilterInfo(SerializationInfo sinfo, StreamingContext sc)
        {
            // Field initializers run before this call, so the deserializer receives an instance
            // whose sub-filter fields are already non-null objects; the base class gets no
            // serialization constructor call from here.
            ModuleSettings.CustomDeserializer(this, sinfo, sc);
        }

        /// <summary>
        /// Clone.
        /// </summary>
        /// <returns>object.</returns>
        public override object Clone()
        {
            // Goes through the copy constructor, so the result owns its own clones of every
            // sub-filter and equals the source until either one is changed.
            return new TableFilterInfo(this);
        }

        /// <summary>
        /// Return the hash code.
        /// </summary>
        /// <returns>Int32.</returns>
        public override int GetHashCode()
        {
            // Only the base state feeds the hash, so two filters that differ just in, say, creator
            // hash the same; that stays consistent with Equals, which also requires base equality.
            return base.GetHashCode();
        }

        /// <summary>
        /// Return whether the objects are equal.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>Boolean.</returns>
        public override bool Equals(object obj)
        {
            // A mismatch in the inherited state ends the comparison before any table-specific
            // criterion is looked at.
            if (!base.Equals(obj))
            {
                return false;
            }

            // The as-cast yields null for an object of another type, and the filter != null check
            // below then makes the result false.
            var filter = obj as TableFilterInfo;
            // Sub-filters are compared through their own Equals and enums by value, stopping at
            // the first difference; for example two filters alike except for auditing set to
            // AuditChange and AuditAll compare unequal. Each criterion field takes part here.
            return filter != null
                   && this.creator.Equals(filter.creator)
                   && this.database.Equals(filter.database)
                   && this.tablespace.Equals(filter.tablespace)
                   && this.clusterType.Equals(filter.clusterType)
                   && this.remarks.Equals(filter.remarks)
                   && this.keycolumns.Equals(filter.keycolumns)
                   && this.status.Equals(filter.status)
                   && this.label.Equals(filter.label)
                   && this.checkflag.Equals(filter.checkflag)
                   && this.auditing.Equals(filter.auditing)
                   && this.createdby.Equals(filter.createdby)
                   && this.datacapture.Equals(filter.datacapture)
                   && this.checks.Equals(filter.checks)
                   && this.cardf.Equals(filter.cardf)
                   && this.createdTS.Equals(filter.createdTS)
                   && this.alteredTS.Equals(filter.alteredTS)
                   && this.encodingScheme.Equals(filter.encodingScheme);
        }

        /// <summary>
        /// Object GetObjectData
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Serialization is handed to ModuleSettings.CustomSerializer and pairs with the
            // deserialization constructor, which calls ModuleSettings.CustomDeserializer.
            ModuleSettings.CustomSerializer(this, info, context);
        }

        #region Enums

        /// <summary>
        /// Auditing Enumeration
        /// </summary>
        [Serializable, Flags]
        public enum AuditingEnum
        {
            /// <summary>
            /// Any
            /// </summary>
            [GlobalizedName("Any")]
            Any = 0,

            /// <summary>Audit none</summary>
            [GlobalizedName("AUDIT NONE"), SqlLiteral("' '")]
            AuditNone = 0x01,

            /// <summary>
            /// Audit change
            /// </summary>
            [GlobalizedName("AUDIT CHANGE"), SqlLiteral("'C'")]
            AuditChange = 0x02,

            /// <summary>
            /// Audit all
            /// </summary>
            [GlobalizedName("AUDIT ALL"), SqlLiteral("'A'")]
            AuditAll = 0x04
        }

        /// <summary>
        /// Check Flag Enumeration
        /// </summary>
        [Serializable, Flags]
        public enum CheckFlagEnum
        {
            /// <summary>
            /// Any state
            /// </summary>
            [GlobalizedName("Any")]
            Any = 0,

            /// <summary>
            /// Pending state
            /// </summary>
            [GlobalizedName("Check Pending Status (inconsistent data)"), SqlLiteral("'C'")]
            PendingState = 0x01,

            /// <summary>
            /// Normal state
            /// </summary>
            [GlobalizedName("Consistent data"), SqlLiteral("' '")]
            Normal = 0x02
        }

        /// <summary>
        /// Restrict on drop Enumeration
        /// </summary>
        [Serializable, Flags]
        public enum ClustertypeEnum
        {
            /// <summary>
            /// Any state
            /// </summary>
            [GlobalizedName("Any")]
            Any = 0,

            /// <summary>
            /// State Nor restrict on drop
            /// </summary>
            [GlobalizedName("Restrict on Drop does NOT apply "), SqlLiteral("' '")]
            No = 0x01,

            /// <summary>
            /// State restrict on drop
            /// </summary>
            [GlobalizedName("Restrict on Drop applies"), SqlLiteral("'Y'")]
            Yes = 0x02
        }

        /// <summary>
        /// Status Enumeration
        /// </summary>
        [Serializable, Flags]
        public enum StatusEnum
        {
            /// <summary>
            /// Any state
            /// </summary>
            [GlobalizedName("Any")]
            Any = 0,

            /// <summary>
            /// State no primary index or catalog table
            /// </summary>
            [GlobalizedName("No primary index or catalog table"), SqlLiteral("' '")]
            NoOPrimaryIndexCatalogTable = 0x01,

            /// <summary>
            /// State regenerate error
            /// </summary>
            [GlobalizedName("Regenerate error"), SqlLiteral("'R'")]
            RegenerateError = 0x02,

            /// <summary>
            /// State complete with primary index
            /// </summary>
            [GlobalizedName("Complete with Primary index"), SqlLiteral("'X'")]
            CompletePrimaryIndex = 0x04,

            /// <summary>
            /// State incomplete
            /// </summary>
            [GlobalizedName("Incomplete"), SqlLiteral("'I'")]
            Incomplete = 0x08
        }

        /// <summary>
        /// Data capture Enumeration
        /// </summary>
        [Serializable, Flags]
        public enum DatacaptureEnum
        {
            /// <summary>
            /// Any state
            /// </summary>
            [GlobalizedName("Any")]
            Any = 0,

            /// <summary>
            /// State no
            /// </summary>
            [GlobalizedName("No"), SqlLiteral("' '")]
            No = 0x01,

            /// <summary>
            /// State yes
            /// </summary>
            [GlobalizedName("Yes"), SqlLiteral("'Y'")]
            Yes = 0x02
        }

        /// <summary>
        /// Encoding Scheme Enumeration
        /// </summary>
        [Serializable, Flags]
        public enum EncodingSchemeEnum
        {
            /// <summary>
            /// Any state
            /// </summary>
            [GlobalizedName("Any")]
            Any = 0,

            /// <summary>
            /// State remote aliases
            /// </summary>
            [GlobalizedName("Remote aliases "), SqlLiteral("' '")]
            RemoteAliases = 0x01,

            /// <summary>
            /// State ASCII
            /// </summary>
            [GlobalizedName("ASCII"), SqlLiteral("'A'")]
            ASCII = 0x02,

            /// <summary>
            /// State EBCDIC
            /// </summary>
            [GlobalizedName("EBCDIC"), SqlLiteral("'E'")]
            EBCDIC = 0x04,

            /// <summary>
            /// State UNICODE
            /// </summary>
            [GlobalizedName("UNICODE"), SqlLiteral("'U'")]
            UNICODE = 0x08,

            /// <summary>
            /// State Multiple CCSID
            /// </summary>
            [GlobalizedName("Multiple CCSID"), SqlLiteral("'M'")]
            MultipleCCSID = 0x10
        }

        #endregion

        #region Fields

        /// <summary>
        /// Creator
        /// </summary>
        [GlobalizedName("Creator"), SqlFilterColumn("CREATOR", "LOWER(CREATOR)"), GlobalizedCategory("Additional Fields")]
        public StringFilterInfo Creator
        {
            get
            {
                // Returns the live sub-filter, so edits made through this reference change this
                // filter's criteria directly.
                return this.creator;
            }
        }

        /// <summary>
        /// Database
        /// </summary>
        [GlobalizedName("Database"), SqlFilterColumn("DBNAME", "LOWER(DBNAME)"), GlobalizedCategory("Additional Fields")]
        public StringFilterInfo Database
        {
            get
            {
                return this.database;
            }
        }

        /// <summary>
        /// Tablespace
        /// </summary>
        [GlobalizedName("Tablespace"), SqlFilterColumn("TSNAME", "LOWER(TSNAME)"), GlobalizedCategory("Additional Fields")]
        public StringFilterInfo Tablespace
        {
            get
            {
                return this.tablespace;
            }
        }

        /// <summary>
        /// Clustertype
        /// </summary>
        [GlobalizedName("Clustertype"), SqlFilterColumn("CLUSTERTYPE"), GlobalizedCategory("Additional Fields")]
        public ClustertypeEnum ClusterType
        {
            // The attribute names only CLUSTERTYPE, with no lower-case form, since this criterion
            // is an enum whose members carry fixed literals such as 'Y'.
            get
            {
                return this.clusterType;
            }

            // Members are single bits, so No | Yes (0x03) holds both literals ' ' and 'Y'; 0 is
            // the member labelled Any.
            set
            {
                this.clusterType = value;
            }
        }

        /// <summary>
        /// Remarks
        /// </summary>
        [GlobalizedName("Remarks"), SqlFilterColumn("REMARKS", "LOWER(REMARKS)"), GlobalizedCategory("Additional Fields")]
        public StringFilterInfo Remarks
        {
            get
            {
                return this.remarks;
            }
        }

        /// <summary>
        /// Keycolumns
        /// </summary>
        [GlobalizedName("Number of columns in the table's primary key"), SqlFilterColumn("KEYCOLUMNS"), GlobalizedCategory("Additional Fields")]
        public NumberFilterInfo Keycolumns
        {
            get
            {
                // Numeric criterion on KEYCOLUMNS; it is edited through the returned object, as
                // this property has no setter.
                return this.keycolumns;
            }
        }

        /// <summary>
        /// The status of the table
        /// </summary>
        [GlobalizedName("Status"), SqlFilterColumn("STATUS"), GlobalizedCategory("Additional Fields")]
        public StatusEnum Status
        {
            get
            {
                return this.status;
            }

            set
            {
                // Stores the value as given, including combined flags such as 0x0A.
                this.status = value;
            }
        }

        /// <summary>
        /// Label
        /// </summary>
        [GlobalizedName("Label"), SqlFilterColumn("LABEL", "LOWER(LABEL)"), GlobalizedCategory("Additional Fields")]
        public StringFilterInfo Label
        {
            get
            {
                return this.label;
            }
        }

        /// <summary>
        /// Checkflag
        /// </summary>
        [GlobalizedName("Check flag"), SqlFilterColumn("CHECKFLAG"), GlobalizedCategory("Additional Fields")]
        public CheckFlagEnum Checkflag
        {
            get
            {
                return this.checkflag;
            }

            set
            {
                // CheckFlagEnum uses 0x01 for the 'C' literal and 0x02 for ' ', so 0x03 holds
                // both.
                this.checkflag = value;
            }
        }

        /// <summary>
        /// Auditing
        /// </summary>
        [GlobalizedName("Auditing"), SqlFilterColumn("AUDITING"), GlobalizedCategory("Additional Fields")]
        public AuditingEnum Auditing
        {
            get
            {
                return this.auditing;
            }

            set
            {
                // AuditingEnum bits map to ' ', 'C' and 'A'; AuditChange | AuditAll is 0x06.
                this.auditing = value;
            }
        }

        /// <summary>
        /// Createdby
        /// </summary>
        [GlobalizedName("Created By"), SqlFilterColumn("CREATEDBY", "LOWER(CREATEDBY)"), GlobalizedCategory("Additional Fields")]
        public StringFilterInfo Createdby
        {
            get
            {
                // String criterion on CREATEDBY; like the other string columns, its attribute also
                // names LOWER(CREATEDBY).
                return this.createdby;
            }
        }

        /// <summary>
        /// Datacapture
        /// </summary>
        [GlobalizedName("Data Capture"), SqlFilterColumn("DATACAPTURE"), GlobalizedCategory("Additional Fields")]
        public DatacaptureEnum Datacapture
        {
            get
            {
                return this.datacapture;
            }

            set
            {
                // DatacaptureEnum has the same shape as ClustertypeEnum: 0x01 for ' ' and 0x02 for
                // 'Y'.
                this.datacapture = value;
            }
        }

        /// <summary>
        /// Checks
        /// </summary>
        [GlobalizedName("Number of check constraints"), SqlFilterColumn("CHECKS"), GlobalizedCategory("Additional Fields")]
        public NumberFilterInfo Checks
        {
            get
            {
                // Numeric criterion on CHECKS, returned as the live object.
                return this.checks;
            }
        }

        /// <summary>
        /// Cardf
        /// </summary>
        [GlobalizedName("Number of rows"), SqlFilterColumn("CARDF"), GlobalizedCategory("Additional Fields")]
        public NumberFilterInfo Cardf
        {
            get
            {
                // Numeric criterion on CARDF, returned as the live object.
                return this.cardf;
            }
        }

        /// <summary>
        /// Encoding scheme
        /// </summary>
        [GlobalizedName("Encoding Scheme"), SqlFilterColumn("ENCODING_SCHEME"), GlobalizedCategory("Additional Fields")]
        public EncodingSchemeEnum EncodingScheme
        {
            get
            {
                return this.encodingScheme;
            }

            set
            {
                // Accepts any combination of the five encoding bits, from 0x00 up to 0x1F.
                this.encodingScheme = value;
            }
        }

        /// <summary>
        /// Created TS
        /// </summary>
        [GlobalizedCategory("Additional Fields"), GlobalizedName("Created"), SqlFilterColumn("CREATEDTS")]
        public DateTimeFilterInfo CreatedTS
        {
            get
            {
                // Date-time criterion on CREATEDTS, returned as the live object.
                return this.createdTS;
            }
        }

        /// <summary>
        /// Altered TS
        /// </summary>
        [GlobalizedCategory("Additional Fields"), GlobalizedName("Altered"), SqlFilterColumn("ALTEREDTS")]
        public DateTimeFilterInfo AlteredTS
        {
            get
            {
                // Date-time criterion on ALTEREDTS, returned as the live object.
                return this.alteredTS;
            }
        }

        #endregion

        /// <inheritdoc />
        protected override string GetColumnName()
        {
            // Chooses the expression for the table-name column from CaseSensitive: true yields
            // "Name", false yields "LOWER(Name)". This matches the LOWER(...) forms that the
            // string-column attributes name.
            return this.CaseSensitive ? "Name" : "LOWER(Name)";
        }
    }
}
