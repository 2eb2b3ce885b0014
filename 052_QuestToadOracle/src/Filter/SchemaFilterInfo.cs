/*
 * Describes the user-account filter for an Oracle schema list. Each property is tied to an account
 * column through SqlFilterColumn, and each flag enum member carries SQL text through SqlLiteral.
 * Simple choices are held as enum fields, while date and text conditions are nested
 * DateTimeFilterInfo and StringFilterInfo objects with no setter, so callers edit them in place.
 * The copy constructor, Clone and Equals all walk the same set of fields, so a field added here
 * must be added to all three. PropertyFilter consults the current connection to show only one of
 * the two "Users and Objects" variants.
 */
using System;
using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Util;
using System.Runtime.Serialization;
using System.ComponentModel;
using Quest.Toad.Settings;


namespace Quest.Toad.Oracle.Filter
{
    [Serializable,
    ]
    public sealed class SchemaFilterInfo : SqlFilterInfo
    {
        /// <summary>
        /// Each named status is a separate bit, so several can be chosen at once: Expired | Open is
        /// 1 + 4 = 5, while Any (0) sets no bit.
        /// </summary>
        [Flags,
         Serializable,]
        public enum AccountStatusEnum : int
        {

            [GlobalizedName("Any"),]
            Any = 0,

            [GlobalizedName("Expired"), SqlLiteral("'EXPIRED'"),]
            Expired = 1 << 0,

            [GlobalizedName("Expired & Locked"), SqlLiteral("'EXPIRED & LOCKED'"),]
            ExpiredLocked = 1 << 1,

            [GlobalizedName("Open"), SqlLiteral("'OPEN'"),]
            Open = 1 << 2
        }

        /// <summary>
        /// Variant for connections that can read the DBA views: each SqlLiteral subquery reads
        /// dba_objects and is correlated with the outer row through the alias a.
        /// </summary>
        [Flags, Serializable,]
        public enum UserObjectsDBAEnum : int
        {
            [GlobalizedName("Any"),]
            Any = 0,

            /// <summary>
            /// ROWNUM = 1 stops the subquery at the first matching object, so it yields at most one
            /// owner row per user.
            /// </summary>
            [GlobalizedName("Users that own objects"),
             SqlLiteral(@"(SELECT owner FROM dba_objects WHERE owner = a.username AND ROWNUM = 1)"),]
            OwnsObjects = 1,

			[GlobalizedName("Users that own objects excluding Synonyms"),
			 SqlLiteral(@"(SELECT owner FROM dba_objects WHERE owner = a.username AND object_type != 'SYNONYM' AND ROWNUM = 1)"),]
			OwnsObjectExcludingSynonyms = 2,
		 
			/// <summary>
			/// Besides synonyms, tables and indexes marked TEMPORARY = 'Y' are also skipped, so a
			/// user owning only such objects does not match.
			/// </summary>
			[GlobalizedName("Users that own objects excluding Synonyms and Temporary Tables"),
			 SqlLiteral(@"(SELECT owner FROM dba_objects WHERE (owner = a.username) AND (object_type <> 'SYNONYM') AND NOT ((object_type = 'TABLE') AND (TEMPORARY = 'Y')) AND NOT ((object_type = 'INDEX') AND (TEMPORARY = 'Y')) AND ROWNUM = 1)"),]
			OwnsObjectExcludingSynonymsAndTempTables = 3,

        }

        /// <summary>
        /// Same choices as UserObjectsDBAEnum, but the subqueries read all_objects instead of
        /// dba_objects.
        /// </summary>
        [Flags, Serializable,]
        public enum UserObjectsNonDBAEnum : int
        {
            [GlobalizedName("Any"),]
            Any = 0,

            [GlobalizedName("Users that own objects"),
             SqlLiteral(@"(SELECT owner FROM all_objects WHERE owner = a.username AND ROWNUM = 1)"),]
            OwnsObjects = 1,

			[GlobalizedName("Users that own objects excluding Synonyms"),
			 SqlLiteral(@"(SELECT owner FROM all_objects WHERE owner = a.username AND object_type != 'SYNONYM' AND ROWNUM = 1)"),]
			OwnsObjectExcludingSynonyms = 2,


			[GlobalizedName("Users that own objects excluding Synonyms and Temporary Tables"),
			 SqlLiteral(@"(SELECT owner FROM all_objects WHERE (owner = a.username) AND (object_type <> 'SYNONYM') AND NOT ((object_type = 'TABLE') AND (TEMPORARY = 'Y')) AND NOT ((object_type = 'INDEX') AND (TEMPORARY = 'Y')) AND ROWNUM = 1)"),]
			OwnsObjectExcludingSynonymsAndTempTables = 3
        }

        /// <summary>
        /// Zero is Any, so a new filter places no restriction on account status.
        /// </summary>
        private AccountStatusEnum accountStatus = 0;
        [GlobalizedName("Account Status"), SqlFilterColumn("ACCOUNT_STATUS"),]
        public AccountStatusEnum AccountStatus
        {
            get { return accountStatus; }
            set { accountStatus = value; }
        }

        private UserObjectsDBAEnum userObjectsDBA = 0;

        /// <summary>
        /// Shares its display name with UserObjectsNonDBA, and PropertyFilter shows only one of
        /// them; this one is bound to the alias-qualified A.USERNAME column, matching the
        /// a.username used in its subqueries.
        /// </summary>
        [GlobalizedName("Users and Objects"), SqlFilterColumn("A.USERNAME")]
        public UserObjectsDBAEnum UserObjectsDBA
        {
            get { return userObjectsDBA; }
            set { userObjectsDBA = value; }
        }

        private UserObjectsNonDBAEnum userObjectsNonDBA = 0;

        [GlobalizedName("Users and Objects"), SqlFilterColumn("USERNAME")]
        public UserObjectsNonDBAEnum UserObjectsNonDBA
        {
            get { return userObjectsNonDBA; }
            set { userObjectsNonDBA = value; }
        }

        /// <summary>
        /// Nested sub-filters are built by the field initializers, so they are not null on a new
        /// instance, and the properties only expose them.
        /// </summary>
        private DateTimeFilterInfo lockDate = new DateTimeFilterInfo();

        [GlobalizedName("Lock Date"), SqlFilterColumn("LOCK_DATE"),]
        public DateTimeFilterInfo LockDate
        {
            get { return lockDate; }
        }


        private DateTimeFilterInfo expiryDate = new DateTimeFilterInfo();

        [GlobalizedName("Expiry Date"), SqlFilterColumn("EXPIRY_DATE"),]
        public DateTimeFilterInfo ExpiryDate
        {
            get { return expiryDate; }
        }

        private StringFilterInfo defaultTablespace = new StringFilterInfo();

        /// <summary>
        /// The second column form is the lower-cased column, parallel to how GetColumnName switches
        /// to LOWER(username).
        /// </summary>
        [GlobalizedName("Default Tablespace"), SqlFilterColumn("DEFAULT_TABLESPACE", "LOWER(DEFAULT_TABLESPACE)"),]
        public StringFilterInfo DefaultTablespace
        {
            get { return defaultTablespace; }
        }


        private StringFilterInfo temporaryTablespace = new StringFilterInfo();

        [GlobalizedName("Temporary Tablespace"),
         SqlFilterColumn("TEMPORARY_TABLESPACE", "LOWER(TEMPORARY_TABLESPACE)"),]
        public StringFilterInfo TemporaryTablespace
        {
            get { return temporaryTablespace; }
        }

        private DateTimeFilterInfo created = new DateTimeFilterInfo();

        [GlobalizedName("Created"), SqlFilterColumn("CREATED"),]
        public DateTimeFilterInfo Created
        {
            get { return created; }
        }


        

        private StringFilterInfo profile = new StringFilterInfo();

        [GlobalizedName("Profile"), SqlFilterColumn("PROFILE", "LOWER(PROFILE)"),]
        public StringFilterInfo Profile
        {
            get { return profile; }
        }

        private StringFilterInfo initialRsrcConsumerGroup = new StringFilterInfo();

        [GlobalizedName("Initial Resource Consumer Group"),
         SqlFilterColumn("INITIAL_RSRC_CONSUMER_GROUP", "LOWER(INITIAL_RSRC_CONSUMER_GROUP)"),]
        public StringFilterInfo InitialRsrcConsumerGroup
        {
            get { return initialRsrcConsumerGroup; }
        }


        private StringFilterInfo externalName = new StringFilterInfo();

        [GlobalizedName("External Name"), SqlFilterColumn("EXTERNAL_NAME", "LOWER(EXTERNAL_NAME)"),]
        public StringFilterInfo ExternalName
        {
            get { return externalName; }
        }


        #region SqlFilterInfo Members

        /// <summary>
        /// Name column used by the base filter: when CaseSensitive is false the column is wrapped
        /// in LOWER, so 'Scott' and 'SCOTT' both read as 'scott'.
        /// </summary>
        protected override string GetColumnName()
        {
            if (CaseSensitive) return "username";
            else return "LOWER(username)";
        }

        #endregion

        #region Constructors

        public SchemaFilterInfo()
        {
        }

        /// <summary>
        /// Enum fields are copied by value; each nested sub-filter is replaced with its own Clone
        /// result, so the copy does not hold the source's instances.
        /// </summary>
        public SchemaFilterInfo(SchemaFilterInfo copy)
            : base(copy)
        {
            accountStatus = copy.accountStatus;
            userObjectsDBA = copy.userObjectsDBA;
            userObjectsNonDBA = copy.userObjectsNonDBA;
            lockDate = (DateTimeFilterInfo)copy.lockDate.Clone();
            expiryDate = (DateTimeFilterInfo)copy.expiryDate.Clone();
            defaultTablespace = (StringFilterInfo)copy.defaultTablespace.Clone();
            temporaryTablespace = (StringFilterInfo)copy.temporaryTablespace.Clone();
            created = (DateTimeFilterInfo)copy.created.Clone();

            profile = (StringFilterInfo)copy.profile.Clone();
            initialRsrcConsumerGroup = (StringFilterInfo)copy.initialRsrcConsumerGroup.Clone();
            externalName = (StringFilterInfo)copy.externalName.Clone();
        }

        /// <summary>
        /// With no explicit base call, the base parameterless constructor and the field
        /// initializers run first, and CustomDeserializer then fills the fields from sinfo.
        /// </summary>
        public SchemaFilterInfo(SerializationInfo sinfo, StreamingContext sc)
        {
            ModuleSettings.CustomDeserializer(this, sinfo, sc);
        }

        #endregion

        #region Public Methods

        public override object Clone()
        {
            return new SchemaFilterInfo(this);
        }

        /// <summary>
        /// Uses only the base hash. Equals requires base equality first, so objects that differ
        /// only in the fields declared here still hash alike, which keeps the two consistent.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // The base comparison runs first; the as cast then rejects any object that is not a
            // SchemaFilterInfo, and each enum and sub-filter declared here is compared in turn.
            if (!base.Equals(obj)) return false;

            var that = obj as SchemaFilterInfo;
            return (that != null) &&
                   accountStatus.Equals(that.accountStatus) &&
                   userObjectsDBA.Equals(that.userObjectsDBA) &&
                   userObjectsNonDBA.Equals(that.userObjectsNonDBA) &&
                   lockDate.Equals(that.lockDate) &&
                   expiryDate.Equals(that.expiryDate) &&
                   defaultTablespace.Equals(that.defaultTablespace) &&
                   temporaryTablespace.Equals(that.temporaryTablespace) &&
                   created.Equals(that.created) &&
                   profile.Equals(that.profile) &&
                   initialRsrcConsumerGroup.Equals(that.initialRsrcConsumerGroup) &&
                   externalName.Equals(that.externalName);
        }

        /// <summary>
        /// Reads HasDbaViewAccess from the current connection. With access, UserObjectsDBA passes
        /// and UserObjectsNonDBA is hidden; without it, the reverse. Every other property name goes
        /// straight to the base filter.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            OracleToadConnection connection = Global.CurrentConnection as OracleToadConnection;
            switch (oProp.Name)
            {
                case "UserObjectsDBA":
                    if (!connection.HasDbaViewAccess)
                    {
                        return false;
                    }
                    break;

                case "UserObjectsNonDBA":
                    if (connection.HasDbaViewAccess)
                    {
                        return false;
                    }
                    break;
            }
            return base.PropertyFilter(oProp);
        }

        #endregion
    }
}
