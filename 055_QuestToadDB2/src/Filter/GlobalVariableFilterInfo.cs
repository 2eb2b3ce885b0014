using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Settings;
using System;
using System.Runtime.Serialization;

namespace Quest.Toad.DB2.Filter
{
    /// <summary>
    /// Global variable filter infomation
    /// </summary>
    [Serializable]
    public sealed class GlobalVariableFilterInfo : DB2SqlFilterInfo
    {
        /// <summary>
        /// The global variable filters use unqualified column names, unlike the "r." prefix in the
        /// function filter, so the query they feed must expose these columns without an alias.
        /// </summary>
        private readonly StringFilterInfo schema = new StringFilterInfo();
        /// <summary>
        /// Gets schema filter
        /// </summary>
        [GlobalizedName("Schema")]
        [SqlFilterColumn("SCHEMA", "LOWER(SCHEMA)")]
        [PropertyOrder(1)]
        [GlobalizedCategory("Additional Fields")]
        public StringFilterInfo Schema => schema;

        private readonly StringFilterInfo owner = new StringFilterInfo();
        /// <summary>
        /// Gets owner filter
        /// </summary>
        [GlobalizedName("Owner")]
        [SqlFilterColumn("OWNER", "LOWER(OWNER)")]
        [PropertyOrder(2)]
        [GlobalizedCategory("Additional Fields")]
        public StringFilterInfo Owner => owner;

        /// <summary>
        /// Creation time is a date filter with a single column, so it has no LOWER form.
        /// </summary>
        private readonly DateTimeFilterInfo createTime = new DateTimeFilterInfo();
        /// <summary>
        /// Gets CreateTime filter
        /// </summary>
        [GlobalizedName("Creation time")]
        [SqlFilterColumn("CREATE_TIME")]
        [PropertyOrder(3)]
        [GlobalizedCategory("Additional Fields")]
        public DateTimeFilterInfo CreateTime => createTime;

        /// <summary>
        /// Valid, Published and ReadOnly default to Any (zero, no bit set). Their other members are
        /// single bits that can be combined.
        /// </summary>
        private ValidEnum valid = ValidEnum.Any;
        /// <summary>
        /// Gets or sets Valid filter
        /// </summary>
        [GlobalizedName("Valid")]
        [SqlFilterColumn("VALID")]
        [PropertyOrder(4)]
        [GlobalizedCategory("Additional Fields")]
        public ValidEnum Valid
        {
            get
            {
                return valid;
            }
            set
            {
                valid = value;
            }
        }

        /// <summary>
        /// PublishedEnum has a third bit, NA (4), which matches a one-space literal. Selecting all
        /// three gives 7.
        /// </summary>
        private PublishedEnum published = PublishedEnum.Any;
        /// <summary>
        /// Gets or sets Published filter
        /// </summary>
        [GlobalizedName("Published")]
        [SqlFilterColumn("PUBLISHED")]
        [PropertyOrder(5)]
        [GlobalizedCategory("Additional Fields")]
        public PublishedEnum Published
        {
            get
            {
                return published;
            }
            set
            {
                published = value;
            }
        }

        private ReadOnlyEnum readOnly = ReadOnlyEnum.Any;
        /// <summary>
        /// Gets or sets ReadOnly filter
        /// </summary>
        [GlobalizedName("Read Only")]
        [SqlFilterColumn("READONLY")]
        [PropertyOrder(6)]
        [GlobalizedCategory("Additional Fields")]
        public ReadOnlyEnum ReadOnly
        {
            get
            {
                return readOnly;
            }
            set
            {
                readOnly = value;
            }
        }

        private readonly StringFilterInfo remarks = new StringFilterInfo();
        /// <summary>
        /// Gets remarks filter
        /// </summary>
        [GlobalizedName("Remarks")]
        [SqlFilterColumn("REMARKS", "LOWER(REMARKS)")]
        [PropertyOrder(7)]
        [GlobalizedCategory("Additional Fields")]
        public StringFilterInfo Remarks => remarks;

        /// <summary>
        /// When the filter is not case-sensitive, the name is compared through LOWER(NAME).
        /// </summary>
        protected override string GetColumnName()
        {
            return CaseSensitive ? "NAME" : "LOWER(NAME)";
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public GlobalVariableFilterInfo() { }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="copy"></param>
        public GlobalVariableFilterInfo(GlobalVariableFilterInfo copy) : base(copy)
        {
            // Sub-filter objects, including the date filter, are cloned so that the copy owns
            // independent instances. The enum fields are copied by value.
            schema = (StringFilterInfo)copy.schema.Clone();
            owner = (StringFilterInfo)copy.owner.Clone();
            createTime = (DateTimeFilterInfo)copy.createTime.Clone();
            valid = copy.valid;
            published = copy.published;
            readOnly = copy.readOnly;
            remarks = (StringFilterInfo)copy.remarks.Clone();
        }

        /// <summary>
        /// Object deserialization constructor
        /// </summary>
        /// <param name="sinfo"></param>
        /// <param name="sc"></param>
        public GlobalVariableFilterInfo(SerializationInfo sinfo, StreamingContext sc)
        {
            // Field values come from ModuleSettings.CustomDeserializer, the counterpart of
            // CustomSerializer in GetObjectData.
            ModuleSettings.CustomDeserializer(this, sinfo, sc);
        }

        /// <summary>
        /// Create copy
        /// </summary>
        /// <returns>Returns object copy</returns>
        public override object Clone()
        {
            // Clone returns a deep copy through the copy constructor.
            return new GlobalVariableFilterInfo(this);
        }

        /// <summary>
        /// Get hash code for info
        /// </summary>
        /// <returns>Returns info hash code</returns>
        public override int GetHashCode()
        {
            // Only the base hash is used. Equal instances must first pass base.Equals, so their
            // hashes match.
            return base.GetHashCode();
        }

        /// <summary>
        /// Checks info for equlaity
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Inherited settings are compared first, before the type test and the field checks.
            if (!base.Equals(obj))
                return false;

            // Enum fields are compared with ==, and sub-filters with their own Equals. Every field
            // here must also appear in the copy constructor.
            return obj is GlobalVariableFilterInfo info && (schema.Equals(info.schema) && owner.Equals(info.owner) && createTime.Equals(info.createTime) && valid == info.valid && published == info.published && readOnly == info.readOnly && remarks.Equals(info.remarks));
        }

        /// <summary>
        /// Custom objeect serializer
        /// </summary>
        /// <param name="info">Serialization data to fill.</param>
        /// <param name="context">Serialization stream context.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Writing is delegated so that it mirrors what the deserialization constructor reads.
            ModuleSettings.CustomSerializer(this, info, context);
        }

        /// <summary>
        /// Published
        /// </summary>
        [Flags]
        [Serializable]
        public enum PublishedEnum
        {
            /// <summary>
            /// Any object
            /// </summary>
            [GlobalizedName("Any")]
            Any = 0,

            /// <summary>
            /// Not Published
            /// </summary>
            [GlobalizedName("Not Published")]
            [SqlLiteral("'N'")]
            No = 1 << 0,

            /// <summary>
            /// Published
            /// </summary>
            [GlobalizedName("Published")]
            [SqlLiteral("'Y'")]
            Yes = 1 << 1,

            /// <summary>
            /// Not Applicable
            /// </summary>
            [GlobalizedName("Not Applicable")]
            [SqlLiteral("' '")]
            NA = 1 << 2,
        }

        /// <summary>
        /// ReadOnly
        /// </summary>
        [Flags]
        [Serializable]
        public enum ReadOnlyEnum
        {
            /// <summary>
            /// Any object
            /// </summary>
            [GlobalizedName("Any")]
            Any = 0,

            /// <summary>
            /// Not Read Only
            /// </summary>
            [GlobalizedName("Not Read Only")]
            [SqlLiteral("'N'")]
            No = 1 << 0,

            /// <summary>
            /// Read Only
            /// </summary>
            [GlobalizedName("Read Only")]
            [SqlLiteral("'C'")]
            Yes = 1 << 1,
        }

        /// <summary>
        /// Valid
        /// </summary>
        [Flags]
        [Serializable]
        public enum ValidEnum
        {
            /// <summary>
            /// Any object
            /// </summary>
            [GlobalizedName("Any")]
            Any = 0,

            /// <summary>
            /// Not Valid
            /// </summary>
            [GlobalizedName("Not Valid")]
            [SqlLiteral("'N'")]
            No = 1 << 0,

            /// <summary>
            /// Valid
            /// </summary>
            [GlobalizedName("Valid")]
            [SqlLiteral("'Y'")]
            Yes = 1 << 1,
        }
    }
}
