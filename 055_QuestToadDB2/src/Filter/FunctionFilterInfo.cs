/*
 * Holds the criteria for filtering function rows, adding schema, owner, creator, specific name,
 * origin, function type, parameter count, language and create and alter time criteria to the
 * matching on r.Name that GetColumnName sets up. The four string criteria, the count and the two
 * times are nested filter objects owned by this one, and the three enum criteria are flag sets
 * whose members carry SQL literals. The copy constructor, which Clone uses, clones every nested
 * filter, Equals compares every added field after base state, and binary serialization is handed
 * to ModuleSettings. GetTrlName picks a subroutine's TrueName over the generic FilterName.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Quest.Toad.DB2.Trl.Subroutine;
using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Settings;
using Quest.Toad.Trl;
using ITrl = Quest.Toad.Trl.ITrl;

namespace Quest.Toad.DB2.Filter
{
    [Serializable]
    public sealed class FunctionFilterInfo : DB2SqlFilterInfo
    {
        /// <summary>
        /// Each string criterion gives two column forms, the plain one and a LOWER(...) one,
        /// matching the two branches of GetColumnName.
        /// </summary>
        [GlobalizedName("Schema")]
        [SqlFilterColumn("SCHEMA", "LOWER(SCHEMA)")]
        [GlobalizedCategory("Additional Fields")]
        public StringFilterInfo Schema
        {
            get
            {
                return schema;
            }
        }

        [GlobalizedName("Owner")]
        [SqlFilterColumn("OWNER", "LOWER(OWNER)")]
        [GlobalizedCategory("Additional Fields")]
        public StringFilterInfo Owner
        {
            get
            {
                return owner;
            }
        }

        [GlobalizedName("Created By")]
        [SqlFilterColumn("CREATEDBY", "LOWER(CREATEDBY)")]
        [GlobalizedCategory("Additional Fields")]
        public StringFilterInfo CreatedBy
        {
            get
            {
                return createdBy;
            }
        }

        [GlobalizedName("Specific Name")]
        [SqlFilterColumn("SPECIFICNAME", "LOWER(SPECIFICNAME)")]
        [GlobalizedCategory("Additional Fields")]
        public StringFilterInfo SpecificName
        {
            get
            {
                return specificName;
            }
        }

        /// <summary>
        /// A flags value; leaving it at Any (0) selects no origin bit.
        /// </summary>
        [GlobalizedName("Origin")]
        [SqlFilterColumn("ORIGIN")]
        [GlobalizedCategory("Additional Fields")]
        public OriginEnum Origin
        {
            get
            {
                return origin;
            }
            set
            {
                origin = value;
            }
        }

        [GlobalizedName("Function Type")]
        [SqlFilterColumn("FUNCTION_TYPE")]
        [GlobalizedCategory("Additional Fields")]
        public FunctionTypeEnum FunctionType
        {
            get
            {
                return functionType;
            }
            set
            {
                functionType = value;
            }
        }

        /// <summary>
        /// Read-only like the other nested filters: callers change the NumberFilterInfo's contents,
        /// not the reference.
        /// </summary>
        [GlobalizedName("Parmeters Count")]
        [SqlFilterColumn("PARM_COUNT")]
        [GlobalizedCategory("Additional Fields")]
        public NumberFilterInfo ParmetersCount
        {
            get
            {
                return parmetersCount;
            }
        }

        [GlobalizedName("Language")]
        [SqlFilterColumn("LANGUAGE")]
        [GlobalizedCategory("Additional Fields")]
        public LanguageEnum Language
        {
            get
            {
                return language;
            }
            set
            {
                language = value;
            }
        }

        /// <summary>
        /// Both time criteria are DateTimeFilterInfo objects tied to the CREATEDTS and ALTEREDTS
        /// columns.
        /// </summary>
        [GlobalizedName("Created Time")]
        [SqlFilterColumn("CREATEDTS")]
        [GlobalizedCategory("Additional Fields")]
        public DateTimeFilterInfo CreatedTime
        {
            get
            {
                return createdTime;
            }
        }

        [GlobalizedName("Altered Time")]
        [SqlFilterColumn("ALTEREDTS")]
        [GlobalizedCategory("Additional Fields")]
        public DateTimeFilterInfo AlteredTime
        {
            get
            {
                return alteredTime;
            }
        }

        /// <summary>
        /// Returns r.Name unchanged when CaseSensitive is true, otherwise LOWER(r.Name) for
        /// case-insensitive comparison.
        /// </summary>
        protected override string GetColumnName()
        {
            if (CaseSensitive)
            {
                return "r.Name";
            }

            return "LOWER(r.Name)";
        }

        /// <summary>
        /// These initializers run in every constructor, so the serialization constructor hands
        /// ModuleSettings objects that already exist; being readonly, they can be replaced only in
        /// a constructor, as the copy constructor does.
        /// </summary>
        private readonly StringFilterInfo schema = new StringFilterInfo();
        private readonly StringFilterInfo owner = new StringFilterInfo();
        private readonly StringFilterInfo createdBy = new StringFilterInfo();
        private readonly StringFilterInfo specificName = new StringFilterInfo();
        private readonly NumberFilterInfo parmetersCount = new NumberFilterInfo();
        private readonly DateTimeFilterInfo createdTime = new DateTimeFilterInfo();
        private readonly DateTimeFilterInfo alteredTime = new DateTimeFilterInfo();
        private OriginEnum origin;
        private FunctionTypeEnum functionType;
        private LanguageEnum language;

        public FunctionFilterInfo()
        {
        }

        /// <summary>
        /// Every nested filter is cloned so the copy and the source never share mutable criteria;
        /// the three enum fields are value types and are assigned directly.
        /// </summary>
        public FunctionFilterInfo(FunctionFilterInfo copy)
            : base(copy)
        {
            schema = (StringFilterInfo)((FilterInfo)copy.schema).Clone();
            owner = (StringFilterInfo)((FilterInfo)copy.owner).Clone();
            createdBy = (StringFilterInfo)((FilterInfo)copy.createdBy).Clone();
            specificName = (StringFilterInfo)((FilterInfo)copy.specificName).Clone();
            origin = copy.origin;
            functionType = copy.functionType;
            parmetersCount = (NumberFilterInfo)((FilterInfo)copy.parmetersCount).Clone();
            language = copy.language;
            createdTime = (DateTimeFilterInfo)((FilterInfo)copy.createdTime).Clone();
            alteredTime = (DateTimeFilterInfo)((FilterInfo)copy.alteredTime).Clone();
        }

        /// <summary>
        /// Skips the base serialization constructor and leaves all state, inherited fields
        /// included, to ModuleSettings.CustomDeserializer.
        /// </summary>
        public FunctionFilterInfo(SerializationInfo sinfo, StreamingContext sc)
        {
            ModuleSettings.CustomDeserializer(this, sinfo, sc);
        }

        public override object Clone()
        {
            return new FunctionFilterInfo(this);
        }

        /// <summary>
        /// Built from the base hash alone, so none of the ten fields added here affect it.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// For a SubroutineTrl the name compared is TrueName; any other ITrl falls back to its
        /// FilterName().
        /// </summary>
        protected override string GetTrlName(ITrl trl)
        {
            SubroutineTrl srtrl = trl as SubroutineTrl;

            if (srtrl != null)
            {
                return srtrl.TrueName;
            }

            return trl.FilterName();
        }

        /// <summary>
        /// Stops at the first mismatch: base state first, then a failed as-cast, then each field in
        /// declaration order.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
            {
                return false;
            }

            FunctionFilterInfo t = obj as FunctionFilterInfo;

            return t != null
                   && schema.Equals(t.schema)
                   && owner.Equals(t.owner)
                   && createdBy.Equals(t.createdBy)
                   && specificName.Equals(t.specificName)
                   && origin.Equals(t.origin)
                   && functionType.Equals(t.functionType)
                   && parmetersCount.Equals(t.parmetersCount)
                   && language.Equals(t.language)
                   && createdTime.Equals(t.createdTime)
                   && alteredTime.Equals(t.alteredTime)
                ;
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            ModuleSettings.CustomSerializer(this, info, context);
        }

        /// <summary>
        /// Members are separate bits, so choosing SQL and sourced functions gives SqlFunction |
        /// UserDefinedFunction = 2 | 8 = 10, which maps back to the literals 'Q' and 'U'.
        /// </summary>
        [Serializable, Flags]
        public enum OriginEnum
        {
            [GlobalizedName("Any")]
            Any = 0,
            [GlobalizedName("External user-defined")]
            [SqlLiteral("'E'")]
            ExternalUserDefinedFuntion = 1,
            [GlobalizedName("SQL")]
            [SqlLiteral("'Q'")]
            SqlFunction = 2,
            [GlobalizedName("System-generated")]
            [SqlLiteral("'S'")]
            SystemGeneratedFunction = 4,
            [GlobalizedName("Sourced or built-in")]
            [SqlLiteral("'U'")]
            UserDefinedFunction = 8,
        }

        /// <summary>
        /// Scalar, table and aggregate map to 'S', 'T' and 'C'; Any (0) has no literal and sets no
        /// bit.
        /// </summary>
        [Serializable, Flags]
        public enum FunctionTypeEnum
        {
            [GlobalizedName("Any")]
            Any = 0,
            [GlobalizedName("Scalar function")]
            [SqlLiteral("'S'")]
            ScalarFunction = 1,
            [GlobalizedName("Table function")]
            [SqlLiteral("'T'")]
            TableFunction = 2,
            [GlobalizedName("Aggregate function")]
            [SqlLiteral("'C'")]
            AggregateFunction = 4,
        }

        /// <summary>
        /// Eight language bits from 1 to 128, so any mix of them fits in a value from 1 to 255,
        /// with Any (0) meaning no language is chosen.
        /// </summary>
        [Serializable, Flags]
        public enum LanguageEnum
        {
            [GlobalizedName("Any")]
            Any = 0,
            [GlobalizedName("ASSEMBLE")]
            [SqlLiteral("'ASSEMBLE'")]
            Assemble = 1,
            [GlobalizedName("C       ")]
            [SqlLiteral("'C '")]
            C = 2,
            [GlobalizedName("PLI     ")]
            [SqlLiteral("'PLI '")]
            PLI = 4,
            [GlobalizedName("REXX    ")]
            [SqlLiteral("'REXX '")]
            Rexx = 8,
            [GlobalizedName("SQL     ")]
            [SqlLiteral("'SQL '")]
            Sql = 16,
            [GlobalizedName("COBOL")]
            [SqlLiteral("'COBOL'")]
            Cobol = 32,
            [GlobalizedName("COMPJAVA")]
            [SqlLiteral("'COMPJAVA'")]
            CompJava = 64,
            [GlobalizedName("JAVA")]
            [SqlLiteral("'JAVA'")]
            Java = 128,
        }
    }
}
