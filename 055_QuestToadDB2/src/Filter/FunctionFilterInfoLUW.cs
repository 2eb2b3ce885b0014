/*
 * Holds a user's filter settings for functions read from a catalog query whose routine columns are
 * aliased r, adding eleven criteria to what DB2SqlFilterInfo already carries. Four criteria are
 * StringFilterInfo sub-filters that are created once and exposed read-only. The other seven are
 * flags enums that start at Any, which is 0 and so has no bits set. The class stores these values
 * and their attributes and holds no logic that reads the attributes itself. Copying and equality
 * each walk the same field set, so a new criterion must be added to both the copy constructor and
 * Equals.
 */
using Quest.Toad.DB2.Trl.Subroutine;
using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Settings;
using Quest.Toad.Trl;
using System;
using System.Runtime.Serialization;

namespace Quest.Toad.DB2.Filter
{
    /// <summary>
    /// Function filter infomation
    /// </summary>
    [Serializable]
    public sealed class FunctionFilterInfoLUW : DB2SqlFilterInfo
    {
        /// <summary>
        /// Readonly, so the property always hands out this one instance: callers change the schema
        /// criterion by editing the returned object, never by assigning a new one. The attribute
        /// pairs the raw column with its LOWER(...) form, the same two shapes GetColumnName chooses
        /// between with CaseSensitive.
        /// </summary>
        private readonly StringFilterInfo routineschema = new StringFilterInfo();
        /// <summary>
        /// Gets schema filter
        /// </summary>
        [GlobalizedName("Schema")]
        [SqlFilterColumn("r.ROUTINESCHEMA", "LOWER(r.ROUTINESCHEMA)")]
        [PropertyOrder(1)]
        [GlobalizedCategory("Additional Fields")]
        public StringFilterInfo Routineschema => routineschema;

        /// <summary>
        /// Same shape as the schema criterion, on r.SPECIFICNAME; the copy constructor clones it so
        /// a copy holds its own object instead of this one.
        /// </summary>
        private readonly StringFilterInfo specificname = new StringFilterInfo();
        /// <summary>
        /// Gets specificname filter
        /// </summary>
        [GlobalizedName("Specific Name")]
        [SqlFilterColumn("r.SPECIFICNAME", "LOWER(r.SPECIFICNAME)")]
        [PropertyOrder(2)]
        [GlobalizedCategory("Additional Fields")]
        public StringFilterInfo Specificname => specificname;

        /// <summary>
        /// Flags enum defaulting to Any (0). Every other OriginEnum member is a single distinct bit
        /// with its own SqlLiteral, so several origins can be held at once, e.g. SQLBodied |
        /// BuiltIn = 2 | 16 = 18.
        /// </summary>
        private OriginEnum origin = OriginEnum.Any;
        /// <summary>
        /// Gets or sets origin filter
        /// </summary>
        [GlobalizedName("Origin")]
        [SqlFilterColumn("r.ORIGIN")]
        [PropertyOrder(4)]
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

        /// <summary>
        /// The PropertyOrder values run from 1 to 11 across the criteria; this one is 3 although it
        /// is declared after Origin, which is 4.
        /// </summary>
        private FunctiontypeEnum functiontype = FunctiontypeEnum.Any;
        /// <summary>
        /// Gets or sets functiontype filter
        /// </summary>
        [GlobalizedName("Functiontype")]
        [SqlFilterColumn("r.FUNCTIONTYPE")]
        [PropertyOrder(3)]
        [GlobalizedCategory("Additional Fields")]
        public FunctiontypeEnum Functiontype
        {
            get
            {
                return functiontype;
            }
            set
            {
                functiontype = value;
            }
        }

        /// <summary>
        /// LanguageEnum has seven single-bit members, from C = 1 up to OLEDB = 64, so C | SQL |
        /// JAVA is 1 + 8 + 32 = 41. OR-ing in Any, which is 0, changes nothing.
        /// </summary>
        private LanguageEnum language = LanguageEnum.Any;
        /// <summary>
        /// Gets or sets language filter
        /// </summary>
        [GlobalizedName("Language")]
        [SqlFilterColumn("r.LANGUAGE")]
        [PropertyOrder(5)]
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
        /// CastFunction, AssignFunction, Fenced and Threadsafe share one shape: No = 1 with literal
        /// 'N' and Yes = 2 with literal 'Y'. No | Yes therefore gives 3, which holds both values at
        /// once.
        /// </summary>
        private CastFunctionEnum castFunction = CastFunctionEnum.Any;
        /// <summary>
        /// Gets or sets cast_function filter
        /// </summary>
        [GlobalizedName("Cast Function")]
        [SqlFilterColumn("r.CAST_FUNCTION")]
        [PropertyOrder(6)]
        [GlobalizedCategory("Additional Fields")]
        public CastFunctionEnum CastFunction
        {
            get
            {
                return castFunction;
            }
            set
            {
                castFunction = value;
            }
        }

        private AssignFunctionEnum assignFunction = AssignFunctionEnum.Any;
        /// <summary>
        /// Gets or sets assign_function filter
        /// </summary>
        [GlobalizedName("Assign Function")]
        [SqlFilterColumn("r.ASSIGN_FUNCTION")]
        [PropertyOrder(7)]
        [GlobalizedCategory("Additional Fields")]
        public AssignFunctionEnum AssignFunction
        {
            get
            {
                return assignFunction;
            }
            set
            {
                assignFunction = value;
            }
        }

        private FencedEnum fenced = FencedEnum.Any;
        /// <summary>
        /// Gets or sets fenced filter
        /// </summary>
        [GlobalizedName("Fenced")]
        [SqlFilterColumn("r.FENCED")]
        [PropertyOrder(8)]
        [GlobalizedCategory("Additional Fields")]
        public FencedEnum Fenced
        {
            get
            {
                return fenced;
            }
            set
            {
                fenced = value;
            }
        }

        private ThreadsafeEnum threadsafe = ThreadsafeEnum.Any;
        /// <summary>
        /// Gets or sets threadsafe filter
        /// </summary>
        [GlobalizedName("Thread Safe")]
        [SqlFilterColumn("r.THREADSAFE")]
        [PropertyOrder(9)]
        [GlobalizedCategory("Additional Fields")]
        public ThreadsafeEnum Threadsafe
        {
            get
            {
                return threadsafe;
            }
            set
            {
                threadsafe = value;
            }
        }

        /// <summary>
        /// Same read-only sub-filter pattern, paired with its LOWER(...) form, on the
        /// implementation column.
        /// </summary>
        private readonly StringFilterInfo implementation = new StringFilterInfo();
        /// <summary>
        /// Gets implementation filter
        /// </summary>
        [GlobalizedName("Implementation")]
        [SqlFilterColumn("r.Implementation", "LOWER(r.Implementation)")]
        [PropertyOrder(10)]
        [GlobalizedCategory("Additional Fields")]
        public StringFilterInfo Implementation => implementation;

        /// <summary>
        /// Last criterion, PropertyOrder 11, on r.REMARKS with the same raw and lowercased pair.
        /// </summary>
        private readonly StringFilterInfo remarks = new StringFilterInfo();
        /// <summary>
        /// Gets remarks filter
        /// </summary>
        [GlobalizedName("Remarks")]
        [SqlFilterColumn("r.REMARKS", "LOWER(r.REMARKS)")]
        [PropertyOrder(11)]
        [GlobalizedCategory("Additional Fields")]
        public StringFilterInfo Remarks => remarks;

        /// <summary>
        /// Overrides the base hook for the main name column. With CaseSensitive set, r.RoutineName
        /// is returned unchanged; otherwise it is wrapped in LOWER(...), which lowercases the
        /// stored name before any comparison built on it.
        /// </summary>
        protected override string GetColumnName()
        {
            return CaseSensitive ? "r.RoutineName" : "LOWER(r.RoutineName)";
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public FunctionFilterInfoLUW() { }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="copy"></param>
        public FunctionFilterInfoLUW(FunctionFilterInfoLUW copy) : base(copy)
        {
            // Each sub-filter is replaced by the result of the source's Clone(), cast back from
            // object, rather than by the source's reference. Assigning a readonly field is allowed
            // here only because this is a constructor. The value replaces the instance the field
            // initializer created just before this body ran.
            routineschema = (StringFilterInfo)copy.routineschema.Clone();

            specificname = (StringFilterInfo)copy.specificname.Clone();

            // The enum criteria are value types, so plain assignment gives this instance its own
            // value.
            origin = copy.origin;

            functiontype = copy.functiontype;

            language = copy.language;

            castFunction = copy.castFunction;

            assignFunction = copy.assignFunction;

            fenced = copy.fenced;

            threadsafe = copy.threadsafe;

            // Implementation and Remarks get the same clone treatment as the two sub-filters
            // above.
            implementation = (StringFilterInfo)copy.implementation.Clone();

            remarks = (StringFilterInfo)copy.remarks.Clone();
        }

        /// <summary>
        /// Object deserialization constructor
        /// </summary>
        /// <param name="sinfo"></param>
        /// <param name="sc"></param>
        public FunctionFilterInfoLUW(SerializationInfo sinfo, StreamingContext sc)
        {
            // No base(copy) call here, so the implicit parameterless base constructor and every
            // field initializer run first. As a result, the four sub-filter objects and the Any
            // defaults already exist when CustomDeserializer receives this instance to fill.
            ModuleSettings.CustomDeserializer(this, sinfo, sc);
        }

        /// <summary>
        /// Create copy
        /// </summary>
        /// <returns>Returns object copy</returns>
        public override object Clone()
        {
            // Clone relies entirely on the copy constructor, so a clone holds what base(copy)
            // copies plus exactly the fields listed in that constructor.
            return new FunctionFilterInfoLUW(this);
        }

        /// <summary>
        /// Get hash code for info
        /// </summary>
        /// <returns>Returns info hash code</returns>
        public override int GetHashCode()
        {
            // The hash ignores every criterion added in this class, which still keeps the hashing
            // contract. Equals returns true only when base.Equals does, so equal instances share
            // the base hash as long as the base hash agrees with base.Equals. Two filters that
            // differ only in Language, for example, hash alike and are told apart by Equals.
            return base.GetHashCode();
        }

        /// <summary>
        /// Chooses the name this filter uses for a given ITrl. A SubroutineTrl supplies its
        /// TrueName, and any other ITrl falls back to FilterName().
        /// </summary>
        protected override string GetTrlName(ITrl trl)
        {
            if (trl is SubroutineTrl subroutineTrl)
                return subroutineTrl.TrueName;
            return trl.FilterName();
        }

        /// <summary>
        /// Checks info for equlaity
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // The base comparison runs first and can reject before any type test is made here.
            if (!base.Equals(obj))
                return false;

            // Besides passing the base check, obj must be a FunctionFilterInfoLUW and all eleven
            // criteria must match; && stops at the first mismatch. Enum Equals compares underlying
            // values, so Yes | No on one side equals Yes | No (3) on the other regardless of how
            // it was built.
            return obj is FunctionFilterInfoLUW info && (routineschema.Equals(info.routineschema) && specificname.Equals(info.specificname) && origin.Equals(info.origin) && functiontype.Equals(info.functiontype) && language.Equals(info.language) && castFunction.Equals(info.castFunction) && assignFunction.Equals(info.assignFunction) && fenced.Equals(info.fenced) && threadsafe.Equals(info.threadsafe) && remarks.Equals(info.remarks) && implementation.Equals(info.implementation));
        }

        /// <summary>
        /// Custom objeect serializer
        /// </summary>
        /// <param name="info">Serialization data to fill.</param>
        /// <param name="context">Serialization stream context.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Mirrors the deserialization constructor: both pass the whole object to
            // ModuleSettings instead of writing fields here, so the two calls must stay paired.
            ModuleSettings.CustomSerializer(this, info, context);
        }

        /// <summary>
        /// Assign function
        /// </summary>
        [Flags]
        [Serializable]
        public enum AssignFunctionEnum
        {
            /// <summary>
            /// Any object
            /// </summary>
            [GlobalizedName("Any")]
            Any = 0,

            /// <summary>
            /// Not an assignment function
            /// </summary>
            [GlobalizedName("Not assignment function ")]
            [SqlLiteral("'N'")]
            No = 1 << 0,

            /// <summary>
            /// Implicit assignment function
            /// </summary>
            [GlobalizedName("Implicit assignment function")]
            [SqlLiteral("'Y'")]
            Yes = 1 << 1,
        }

        /// <summary>
        /// Cast_Function
        /// </summary>
        [Flags]
        [Serializable]
        public enum CastFunctionEnum
        {
            /// <summary>
            /// Any object
            /// </summary>
            [GlobalizedName("Any")]
            Any = 0,

            /// <summary>
            /// No
            /// </summary>
            [GlobalizedName("No")]
            [SqlLiteral("'N'")]
            No = 1 << 0,

            /// <summary>
            /// Yes
            /// </summary>
            [GlobalizedName("Yes")]
            [SqlLiteral("'Y'")]
            Yes = 1 << 1,
        }

        /// <summary>
        /// Fenced
        /// </summary>
        [Flags]
        [Serializable]
        public enum FencedEnum
        {
            /// <summary>
            /// Any object
            /// </summary>
            [GlobalizedName("Any")]
            Any = 0,

            /// <summary>
            /// Not fenced
            /// </summary>
            [GlobalizedName("Not fenced")]
            [SqlLiteral("'N'")]
            No = 1 << 0,

            /// <summary>
            /// Fenced
            /// </summary>
            [GlobalizedName("Fenced")]
            [SqlLiteral("'Y'")]
            Yes = 1 << 1,
        }

        /// <summary>
        /// Function type
        /// </summary>
        [Flags]
        [Serializable]
        public enum FunctiontypeEnum
        {
            /// <summary>
            /// Any object
            /// </summary>
            [GlobalizedName("Any")]
            Any = 0,

            /// <summary>
            /// Column function
            /// </summary>
            [GlobalizedName("Column")]
            [SqlLiteral("'C'")]
            ColumnFunction = 1 << 0,

            /// <summary>
            /// Scalar function
            /// </summary>
            [GlobalizedName("Scalar")]
            [SqlLiteral("'S'")]
            ScalarFunction = 1 << 1,

            /// <summary>
            /// Table function
            /// </summary>
            [GlobalizedName("Table")]
            [SqlLiteral("'T'")]
            TableFunction = 1 << 2,

            /// <summary>
            /// Row_Function
            /// </summary>
            [GlobalizedName("Row")]
            [SqlLiteral("'R'")]
            RowFunction = 1 << 3,
        }

        /// <summary>
        /// Language
        /// </summary>
        [Flags]
        [Serializable]
        public enum LanguageEnum
        {
            /// <summary>
            /// Any object
            /// </summary>
            [GlobalizedName("Any")]
            Any = 0,

            /// <summary>
            /// C
            /// </summary>
            [GlobalizedName("C")]
            [SqlLiteral("'C'")]
            C = 1 << 0,

            /// <summary>
            /// CLR
            /// </summary>
            [GlobalizedName("CLR")]
            [SqlLiteral("'CLR'")]
            CLR = 1 << 1,

            /// <summary>
            /// OLE
            /// </summary>
            [GlobalizedName("OLE")]
            [SqlLiteral("'OLE'")]
            OLE = 1 << 2,

            /// <summary>
            /// SQL
            /// </summary>
            [GlobalizedName("SQL")]
            [SqlLiteral("'SQL'")]
            SQL = 1 << 3,

            /// <summary>
            /// Cobol
            /// </summary>
            [GlobalizedName("COBOL")]
            [SqlLiteral("'COBOL'")]
            COBOL = 1 << 4,

            /// <summary>
            /// JAVA
            /// </summary>
            [GlobalizedName("JAVA")]
            [SqlLiteral("'JAVA'")]
            JAVA = 1 << 5,

            /// <summary>
            /// OLEDB
            /// </summary>
            [GlobalizedName("OLEDB")]
            [SqlLiteral("'OLEDB'")]
            OLEDB = 1 << 6,
        }

        /// <summary>
        /// Origin
        /// </summary>
        [Flags]
        [Serializable]
        public enum OriginEnum
        {
            /// <summary>
            /// Any object
            /// </summary>
            [GlobalizedName("Any")]
            Any = 0,

            /// <summary>
            /// User-defined, external 
            /// </summary>
            [GlobalizedName("User-defined, external")]
            [SqlLiteral("'E'")]
            UserDefinedExternal = 1 << 0,

            /// <summary>
            /// SQL-bodied
            /// </summary>
            [GlobalizedName("SQL-bodied")]
            [SqlLiteral("'Q'")]
            SQLBodied = 1 << 1,

            /// <summary>
            /// System-generated
            /// </summary>
            [GlobalizedName("System-generated")]
            [SqlLiteral("'S'")]
            SystemGenerated = 1 << 2,

            /// <summary>
            /// User-defined, based on a source 
            /// </summary>
            [GlobalizedName("User-defined, based on a source ")]
            [SqlLiteral("'U'")]
            UserDdefinedBasedSource = 1 << 3,

            /// <summary>
            /// Built-in
            /// </summary>
            [GlobalizedName("Built-in")]
            [SqlLiteral("'B'")]
            BuiltIn = 1 << 4,

            /// <summary>
            /// Template
            /// </summary>
            [GlobalizedName("Template")]
            [SqlLiteral("'M'")]
            Template = 1 << 5,

            /// <summary>
            /// Federated
            /// </summary>
            [GlobalizedName("Federated")]
            [SqlLiteral("'F'")]
            Federated = 1 << 6,

            /// <summary>
            /// System-generated transform
            /// </summary>
            [GlobalizedName("System-generated transform")]
            [SqlLiteral("'T'")]
            SystemGeneratedTransform = 1 << 7,
        }

        /// <summary>
        /// Threadsafe
        /// </summary>
        [Flags]
        [Serializable]
        public enum ThreadsafeEnum
        {
            /// <summary>
            /// Any object
            /// </summary>
            [GlobalizedName("Any")]
            Any = 0,

            /// <summary>
            /// No
            /// </summary>
            [GlobalizedName("No")]
            [SqlLiteral("'N'")]
            No = 1 << 0,

            /// <summary>
            /// Yes
            /// </summary>
            [GlobalizedName("Yes")]
            [SqlLiteral("'Y'")]
            Yes = 1 << 1,
        }
    }
}
