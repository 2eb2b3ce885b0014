/*
 * Two distinct-type filters for two catalog layouts. DistinctTypeFilterInfo matches on NAME with
 * SCHEMA, OWNER, CREATEDBY, SOURCETYPE, length and scale, plus flag enums for subtype and encoding
 * scheme. DistinctTypeFilterInfoLUW matches on TypeName with TYPESCHEMA, SOURCESCHEMA, SOURCENAME,
 * LENGTH and REMARKS. In both, extra criteria live in sub-filter objects that SqlFilterColumn
 * attributes tie to catalog columns, with a lowercased form for string columns. Both classes share
 * one pattern: the copy constructor clones every sub-filter, Equals adds these fields to the base
 * comparison, and serialization is handed to ModuleSettings.
 */
using System;
using System.Runtime.Serialization;
using Quest.Toad.DB2.Filter;

using Quest.Toad.Settings;

using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Filter
{
    [Serializable]
    public sealed class DistinctTypeFilterInfo : DB2SqlFilterInfo
    {
        private readonly StringFilterInfo schema = new StringFilterInfo();
        private readonly StringFilterInfo owner = new StringFilterInfo();
        private readonly StringFilterInfo createdby = new StringFilterInfo();
        private readonly StringFilterInfo sourcetype = new StringFilterInfo();
        /// <summary>
        /// Number filters take only one column form, since lowercasing does not apply to numbers.
        /// </summary>
        private readonly NumberFilterInfo length = new NumberFilterInfo();
        private readonly NumberFilterInfo scale = new NumberFilterInfo();

        /// <summary>
        /// Plain enum fields rather than sub-filter objects. They default to Any, value 0, the only
        /// member in each enum without an SqlLiteral.
        /// </summary>
        private SubtypeEnum subtype;
        private EncodingSchemeEnum encodingScheme;

        [GlobalizedCategory(@"Additional Fields")]
        [GlobalizedName("Schema")]
        [SqlFilterColumn("SCHEMA", "LOWER(SCHEMA)")]
        [PropertyOrder(1)]
        public StringFilterInfo Schema => schema;

        [GlobalizedCategory(@"Additional Fields")]
        [GlobalizedName("Owner")]
        [SqlFilterColumn("OWNER", "LOWER(OWNER)")]
        [PropertyOrder(2)]
        public StringFilterInfo Owner => owner;

        [GlobalizedCategory(@"Additional Fields")]
        [GlobalizedName("Created By")]
        [SqlFilterColumn("CREATEDBY", "LOWER(CREATEDBY)")]
        [PropertyOrder(3)]
        public StringFilterInfo Createdby => createdby;

        [GlobalizedCategory(@"Additional Fields")]
        [GlobalizedName("Source Type")]
        [SqlFilterColumn("SOURCETYPE", "LOWER(SOURCETYPE)")]
        [PropertyOrder(4)]
        public StringFilterInfo Sourcetype => sourcetype;

        [GlobalizedCategory(@"Additional Fields")]
        [GlobalizedName("Length")]
        [SqlFilterColumn("Length")]
        [PropertyOrder(5)]
        public NumberFilterInfo Length => length;

        [GlobalizedCategory(@"Additional Fields")]
        [GlobalizedName("Scale")]
        [SqlFilterColumn("Scale")]
        [PropertyOrder(6)]
        public NumberFilterInfo Scale => scale;

        /// <summary>
        /// Unlike the read-only sub-filter properties, this one is settable, because an enum value
        /// is replaced whole rather than edited in place.
        /// </summary>
        [GlobalizedCategory(@"Additional Fields")]
        [GlobalizedName("Subtype")]
        [SqlFilterColumn("SUBTYPE")]
        [PropertyOrder(7)]
        public SubtypeEnum Subtype { get => subtype; set => subtype = value; }

        /// <summary>
        /// This property has no PropertyOrder attribute, unlike the other fields of this class.
        /// </summary>
        [GlobalizedName("Encoding Scheme")]
        [GlobalizedCategory(@"Additional Fields")]
        [SqlFilterColumn("ENCODING_SCHEME")]
        public EncodingSchemeEnum EncodingScheme { get => encodingScheme; set => encodingScheme = value; }

        /// <summary>
        /// A case-sensitive match uses NAME as stored; otherwise LOWER(NAME) is used, so the
        /// comparison runs on lowered text.
        /// </summary>
        protected override string GetColumnName()
        {
            if (CaseSensitive)
            {
                return "NAME";
            }
            else
            {
                return "LOWER(NAME)";
            }
        }

        /// <summary>
        /// As a Flags enum, several subtypes can be chosen at once, and each bit carries its
        /// one-character literal. For example, ForBitData | ForMixedData is 0x0002 | 0x0004 =
        /// 0x0006, which covers the 'B' and 'M' literals.
        /// </summary>
        [Flags]
        [Serializable]
        public enum SubtypeEnum
        {
            /// <summary>
            /// Any is the empty flag set and carries no SqlLiteral.
            /// </summary>
            [GlobalizedName("Any")]
            Any = 0,
            [SqlLiteral("' '"), GlobalizedName("Not Character Type")]
            NotCharacterType = 0x0001,
            [SqlLiteral("'B'"), GlobalizedName("FOR BIT DATA")]
            ForBitData = 0x0002,
            [SqlLiteral("'M'"), GlobalizedName("FOR MIXED DATA")]
            ForMixedData = 0x0004,
            [SqlLiteral("'S'"), GlobalizedName("FOR SBCS DATA")]
            ForSBCSData = 0x0008
        }

        /// <summary>
        /// This enum follows the same bit layout as SubtypeEnum, one bit per encoding literal, with
        /// Any as 0.
        /// </summary>
        [Flags]
        [Serializable]
        public enum EncodingSchemeEnum
        {
            [GlobalizedName("Any")]
            Any = 0,
            /// <summary>
            /// NotApplicable maps to a blank literal, and its display name is also a single space.
            /// </summary>
            [SqlLiteral("' '"), GlobalizedName(" ")]
            NotApplicable = 0x0001,
            [SqlLiteral("'A'"), GlobalizedName("ASCII ")]
            ASCII = 0x0002,
            [SqlLiteral("'E'"), GlobalizedName("EBCDIC")]
            EBCDIC = 0x0004,
            [SqlLiteral("'U'"), GlobalizedName("UNICODE")]
            UNICODE = 0x0008
        }

        public DistinctTypeFilterInfo() { }
        /// <summary>
        /// Each sub-filter is cloned so the copy is independent, while the two enums are value
        /// types and are copied directly.
        /// </summary>
        public DistinctTypeFilterInfo(DistinctTypeFilterInfo copy)
            : base(copy)
        {
            schema = (StringFilterInfo)copy.schema.Clone();
            owner = (StringFilterInfo)copy.owner.Clone();
            createdby = (StringFilterInfo)copy.createdby.Clone();
            sourcetype = (StringFilterInfo)copy.sourcetype.Clone();
            length = (NumberFilterInfo)copy.length.Clone();
            scale = (NumberFilterInfo)copy.scale.Clone();
            subtype = copy.subtype;
            encodingScheme = copy.encodingScheme;
        }
        /// <summary>
        /// The implicit base() call reads the browser setting for CaseSensitive first;
        /// ModuleSettings then fills this instance from sinfo.
        /// </summary>
        public DistinctTypeFilterInfo(SerializationInfo sinfo, StreamingContext sc)
        {
            ModuleSettings.CustomDeserializer(this, sinfo, sc);
        }

        public override object Clone()
        {
            return new DistinctTypeFilterInfo(this);
        }

        /// <summary>
        /// The base hash is kept, so equal filters still hash alike even though Equals compares
        /// more fields.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        /// <summary>
        /// This compares the same eight fields that the copy constructor copies, after the base
        /// comparison has passed.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
                return false;
            if (!(obj is DistinctTypeFilterInfo oinst))
                return false;
            return schema.Equals(oinst.schema)
                && owner.Equals(oinst.owner)
                && createdby.Equals(oinst.createdby)
                && sourcetype.Equals(oinst.sourcetype)
                && length.Equals(oinst.length)
                && scale.Equals(oinst.scale)
                && subtype.Equals(oinst.subtype)
                && encodingScheme.Equals(oinst.encodingScheme);
        }
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            ModuleSettings.CustomSerializer(this, info, context);
        }
    }

    /// <summary>
    /// This second layout has no owner, created-by, scale, subtype or encoding criteria. Its name
    /// column is TypeName, and it adds SOURCESCHEMA, SOURCENAME and REMARKS.
    /// </summary>
    [Serializable]
    public sealed class DistinctTypeFilterInfoLUW : DB2SqlFilterInfo
    {
        private readonly StringFilterInfo typeschema = new StringFilterInfo();
        private readonly StringFilterInfo sourceschema = new StringFilterInfo();
        private readonly StringFilterInfo sourcename = new StringFilterInfo();
        private readonly NumberFilterInfo length = new NumberFilterInfo();
        private readonly StringFilterInfo remarks = new StringFilterInfo();

        [GlobalizedName("Schema")]
        [GlobalizedCategory(@"Additional Fields")]
        [SqlFilterColumn("TYPESCHEMA", "LOWER(TYPESCHEMA)")]
        [PropertyOrder(1)]
        public StringFilterInfo Typeschema => typeschema;

        [GlobalizedName("Source Schema")]
        [GlobalizedCategory(@"Additional Fields")]
        [SqlFilterColumn("SOURCESCHEMA", "LOWER(SOURCESCHEMA)")]
        [PropertyOrder(2)]
        public StringFilterInfo Sourceschema => sourceschema;

        [GlobalizedName("Source Name")]
        [GlobalizedCategory(@"Additional Fields")]
        [SqlFilterColumn("SOURCENAME", "LOWER(SOURCENAME)")]
        [PropertyOrder(3)]
        public StringFilterInfo Sourcename => sourcename;

        [GlobalizedName("Length")]
        [GlobalizedCategory(@"Additional Fields")]
        [SqlFilterColumn("LENGTH")]
        [PropertyOrder(4)]
        public NumberFilterInfo Length => length;

        [GlobalizedName("Remarks")]
        [GlobalizedCategory(@"Additional Fields")]
        [SqlFilterColumn("REMARKS", "LOWER(REMARKS)")]
        [PropertyOrder(5)]
        public StringFilterInfo Remarks => remarks;

        /// <summary>
        /// The name column here is TypeName, not NAME; it is lowercased when matching ignores case.
        /// </summary>
        protected override string GetColumnName()
        {
            if (CaseSensitive)
            {
                return "TypeName";
            }
            else
            {
                return "LOWER(TypeName)";
            }
        }

        public DistinctTypeFilterInfoLUW() { }
        /// <summary>
        /// All five sub-filters are cloned, in the same order that Equals compares them.
        /// </summary>
        public DistinctTypeFilterInfoLUW(DistinctTypeFilterInfoLUW copy)
            : base(copy)
        {
            typeschema = (StringFilterInfo)copy.typeschema.Clone();
            sourceschema = (StringFilterInfo)copy.sourceschema.Clone();
            sourcename = (StringFilterInfo)copy.sourcename.Clone();
            length = (NumberFilterInfo)copy.length.Clone();
            remarks = (StringFilterInfo)copy.remarks.Clone();
        }
        /// <summary>
        /// The parameterless base constructor runs first, then ModuleSettings fills the instance
        /// from sinfo.
        /// </summary>
        public DistinctTypeFilterInfoLUW(SerializationInfo sinfo, StreamingContext sc)
        {
            ModuleSettings.CustomDeserializer(this, sinfo, sc);
        }

        public override object Clone()
        {
            return new DistinctTypeFilterInfoLUW(this);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        /// <summary>
        /// The base check runs first, then the type test, then the five sub-filters.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
                return false;
            if (!(obj is DistinctTypeFilterInfoLUW oinst))
                return false;
            return typeschema.Equals(oinst.typeschema)
                && sourceschema.Equals(oinst.sourceschema)
                && sourcename.Equals(oinst.sourcename)
                && length.Equals(oinst.length)
                && remarks.Equals(oinst.remarks);
        }
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            ModuleSettings.CustomSerializer(this, info, context);
        }
    }
}
