/*
 * Holds the criteria for filtering DB2 packages and exposes each one as a property tagged with the
 * SQL column it restricts, a display category and name, and a display position. Text and date
 * criteria are nested filter objects behind get-only properties, so callers edit them in place.
 * Coded columns use flag enums whose members carry the SQL literal for that code. The copy
 * constructor, Clone and Equals all walk the same twenty fields, so a new criterion must be added
 * to each of them. Serialization is handed to ModuleSettings in both directions.
 */
using System;
using System.Runtime.Serialization;
using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Settings;

namespace Quest.Toad.DB2.Filter
{
    /// <summary>
    /// Serializable on its own is not enough here: the class also supplies GetObjectData and a
    /// (SerializationInfo, StreamingContext) constructor, and both route through ModuleSettings.
    /// </summary>
    [Serializable]
    public sealed class CollectionPackageFilterInfo : DB2SqlFilterInfo
    {
        /// <summary>
        /// Readonly and created once, so Owner never returns null. The two SqlFilterColumn
        /// expressions give the raw column and its LOWER form, which matches the case-sensitive and
        /// case-insensitive pair that GetColumnName returns for Name.
        /// </summary>
        private readonly Quest.Toad.Filter.StringFilterInfo owner = new Quest.Toad.Filter.StringFilterInfo();
        [GlobalizedCategory("Additional Fields"), GlobalizedName("Owner"), SqlFilterColumn("OWNER", "LOWER(OWNER)"), PropertyOrder(1)]
        public Quest.Toad.Filter.StringFilterInfo Owner
        {
            get
            {
                return this.owner;
            }
        }

        private readonly Quest.Toad.Filter.StringFilterInfo qualifier = new Quest.Toad.Filter.StringFilterInfo();
        /// <summary>
        /// PropertyOrder, not the order of declaration, sets the display position. Qualifier is
        /// declared second but carries 6.
        /// </summary>
        [GlobalizedCategory("Additional Fields"), GlobalizedName("Qualifier for the unqualified objects"), SqlFilterColumn("QUALIFIER", "LOWER(QUALIFIER)"), PropertyOrder(6)]
        public Quest.Toad.Filter.StringFilterInfo Qualifier
        {
            get
            {
                return this.qualifier;
            }
        }

        /// <summary>
        /// Every enum criterion starts at Any, which is 0, so no flag bit is set until a caller
        /// assigns one.
        /// </summary>
        private ValidEnum valid = ValidEnum.Any;
        [GlobalizedCategory("Additional Fields"), GlobalizedName("Valid"), SqlFilterColumn("VALID"), PropertyOrder(4)]
        public ValidEnum Valid
        {
            get
            {
                return this.valid;
            }
            set
            {
                this.valid = value;
            }
        }

        /// <summary>
        /// Operative has only two coded values, Yes ('Y') and No ('N'), besides Any.
        /// </summary>
        private OperativeEnum operative = OperativeEnum.Any;
        [GlobalizedCategory("Additional Fields"), GlobalizedName("Operative (package can be allocated)"), SqlFilterColumn("OPERATIVE"), PropertyOrder(5)]
        public OperativeEnum Operative
        {
            get
            {
                return this.operative;
            }
            set
            {
                this.operative = value;
            }
        }

        private readonly Quest.Toad.Filter.StringFilterInfo validate = new Quest.Toad.Filter.StringFilterInfo();
        [GlobalizedCategory("Additional Fields"), GlobalizedName("Validate"), SqlFilterColumn("VALIDATE", "LOWER(VALIDATE)"), PropertyOrder(8)]
        public Quest.Toad.Filter.StringFilterInfo Validate
        {
            get
            {
                return this.validate;
            }
        }

        /// <summary>
        /// Like the other enum criteria, Isolation has a setter and is replaced whole, whereas the
        /// string and date criteria are mutated through their getters.
        /// </summary>
        private IsolationEnum isolation = IsolationEnum.Any;
        [GlobalizedCategory("Additional Fields"), GlobalizedName("Isolation Level"), SqlFilterColumn("ISOLATION"), PropertyOrder(9)]
        public IsolationEnum Isolation
        {
            get
            {
                return this.isolation;
            }
            set
            {
                this.isolation = value;
            }
        }

        private ReleaseEnum release = ReleaseEnum.Any;
        [GlobalizedCategory("Additional Fields"), GlobalizedName("Release"), SqlFilterColumn("RELEASE"), PropertyOrder(10)]
        public ReleaseEnum Release
        {
            get
            {
                return this.release;
            }
            set
            {
                this.release = value;
            }
        }

        private ExplainEnum explain = ExplainEnum.Any;
        [GlobalizedCategory("Additional Fields"), GlobalizedName("Explain"), SqlFilterColumn("EXPLAIN"), PropertyOrder(11)]
        public ExplainEnum Explain
        {
            get
            {
                return this.explain;
            }
            set
            {
                this.explain = value;
            }
        }

        private HostlangEnum hostlang = HostlangEnum.Any;
        [GlobalizedCategory("Additional Fields"), GlobalizedName("Host language"), SqlFilterColumn("HOSTLANG"), PropertyOrder(18)]
        public HostlangEnum Hostlang
        {
            get
            {
                return this.hostlang;
            }
            set
            {
                this.hostlang = value;
            }
        }

        private DeferprepEnum deferprep = DeferprepEnum.Any;
        /// <summary>
        /// Users see the label "CURRENTDATA option" while the column filtered is DEFERPREP. The
        /// property and enum keep the column's name.
        /// </summary>
        [GlobalizedCategory("Additional Fields"), GlobalizedName("CURRENTDATA option "), SqlFilterColumn("DEFERPREP"), PropertyOrder(12)]
        public DeferprepEnum Deferprep
        {
            get
            {
                return this.deferprep;
            }
            set
            {
                this.deferprep = value;
            }
        }

        private RemoteEnum remote = RemoteEnum.Any;
        [GlobalizedCategory("Additional Fields"), GlobalizedName("Source of the package"), SqlFilterColumn("REMOTE"), PropertyOrder(19)]
        public RemoteEnum Remote
        {
            get
            {
                return this.remote;
            }
            set
            {
                this.remote = value;
            }
        }

        private readonly Quest.Toad.Filter.StringFilterInfo version = new Quest.Toad.Filter.StringFilterInfo();
        /// <summary>
        /// Version carries PropertyOrder 3, so it is shown ahead of Valid (4) and Operative (5)
        /// although it is declared after them.
        /// </summary>
        [GlobalizedCategory("Additional Fields"), GlobalizedName("Version"), SqlFilterColumn("VERSION", "LOWER(VERSION)"), PropertyOrder(3)]
        public Quest.Toad.Filter.StringFilterInfo Version
        {
            get
            {
                return this.version;
            }
        }

        private DegreeEnum degree = DegreeEnum.Any;
        [GlobalizedCategory("Additional Fields"), GlobalizedName("DEGREE option"), SqlFilterColumn("DEGREE"), PropertyOrder(13)]
        public DegreeEnum Degree
        {
            get
            {
                return this.degree;
            }
            set
            {
                this.degree = value;
            }
        }

        private readonly Quest.Toad.Filter.StringFilterInfo groupMember = new Quest.Toad.Filter.StringFilterInfo();
        /// <summary>
        /// GROUP_MEMBER follows the same two-expression pattern as the other text criteria: the
        /// plain column and its LOWER form.
        /// </summary>
        [GlobalizedCategory("Additional Fields"), GlobalizedName("Group Member"), SqlFilterColumn("GROUP_MEMBER", "LOWER(GROUP_MEMBER)"), PropertyOrder(17)]
        public Quest.Toad.Filter.StringFilterInfo GroupMember
        {
            get
            {
                return this.groupMember;
            }
        }

        private DynamicrulesEnum dynamicrules = DynamicrulesEnum.Any;
        [GlobalizedCategory("Additional Fields"), GlobalizedName("DYNAMICRULES option "), SqlFilterColumn("DYNAMICRULES"), PropertyOrder(14)]
        public DynamicrulesEnum Dynamicrules
        {
            get
            {
                return this.dynamicrules;
            }
            set
            {
                this.dynamicrules = value;
            }
        }

        private ReoptvarEnum reoptvar = ReoptvarEnum.Any;
        [GlobalizedCategory("Additional Fields"), GlobalizedName("REOPT option"), SqlFilterColumn("REOPTVAR"), PropertyOrder(15)]
        public ReoptvarEnum Reoptvar
        {
            get
            {
                return this.reoptvar;
            }
            set
            {
                this.reoptvar = value;
            }
        }

        private KeepdynamicEnum keepdynamic = KeepdynamicEnum.Any;
        [GlobalizedCategory("Additional Fields"), GlobalizedName("KEEPDYNAMIC option"), SqlFilterColumn("KEEPDYNAMIC"), PropertyOrder(16)]
        public KeepdynamicEnum Keepdynamic
        {
            get
            {
                return this.keepdynamic;
            }
            set
            {
                this.keepdynamic = value;
            }
        }

        private TypeEnum type = TypeEnum.Any;
        [GlobalizedCategory("Additional Fields"), GlobalizedName("Type"), SqlFilterColumn("TYPE"), PropertyOrder(20)]
        public TypeEnum Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
            }
        }

        /// <summary>
        /// Date criteria give SqlFilterColumn a single expression with no LOWER variant, because
        /// case folding does not apply to timestamps.
        /// </summary>
        private readonly Quest.Toad.Filter.DateTimeFilterInfo timeStamp = new Quest.Toad.Filter.DateTimeFilterInfo();
        [GlobalizedCategory("Additional Fields"), GlobalizedName("Timestamp"), SqlFilterColumn("Timestamp"), PropertyOrder(21)]
        public Quest.Toad.Filter.DateTimeFilterInfo TimeStamp
        {
            get
            {
                return this.timeStamp;
            }
        }

        private readonly Quest.Toad.Filter.DateTimeFilterInfo bindTime = new Quest.Toad.Filter.DateTimeFilterInfo();
        [GlobalizedCategory("Additional Fields"), GlobalizedName("Bind Time"), SqlFilterColumn("BindTime"), PropertyOrder(22)]
        public Quest.Toad.Filter.DateTimeFilterInfo BindTime
        {
            get
            {
                return this.bindTime;
            }
        }

        /// <summary>
        /// The enums below share one pattern. Any is 0 and has no SqlLiteral, and each other member
        /// is a separate bit with its stored column code. Values can therefore be combined, for
        /// example No | Yes gives 2 | 4 = 6.
        /// </summary>
        [Serializable]
        [Flags]
        public enum ValidEnum
        {
            [GlobalizedName("Any")]
            Any = 0,
            /// <summary>
            /// Read the meaning from the GlobalizedName text rather than the member name. 'A' is
            /// shown as an ALTER that left the package valid, and 'H' as one that invalidated it.
            /// </summary>
            [SqlLiteral("'A'"), GlobalizedName("ALTER changed description, but do not invalidate the package")]
            AlterChangedYes = 1 << 0,
            [SqlLiteral("'N'"), GlobalizedName("No")]
            No = 1 << 1,
            [SqlLiteral("'Y'"), GlobalizedName("Yes")]
            Yes = 1 << 2,
            [SqlLiteral("'H'"), GlobalizedName("ALTER changed description and invalidate the package")]
            AlterChangedNo = 1 << 3,
        }

        [Serializable]
        [Flags]
        public enum OperativeEnum
        {
            [GlobalizedName("Any")]
            Any = 0,
            [SqlLiteral("'Y'"), GlobalizedName("Yes (package can be allocated)")]
            Yes = 1 << 0,
            [SqlLiteral("'N'"), GlobalizedName("No (explicit BIND or REBIND is required)")]
            No = 1 << 1,
        }

        [Serializable]
        [Flags]
        public enum IsolationEnum
        {
            [GlobalizedName("Any")]
            Any = 0,
            /// <summary>
            /// "Not specified" maps to a literal holding one space, not to an empty literal.
            /// Release, Hostlang, Dynamicrules and Type use the same single-space code.
            /// </summary>
            [SqlLiteral("' '"), GlobalizedName("Not specified")]
            NS = 1 << 0,
            [SqlLiteral("'R'"), GlobalizedName("Repeatable Read")]
            RR = 1 << 1,
            [SqlLiteral("'S'"), GlobalizedName("Cursor Stability")]
            CS = 1 << 2,
            [SqlLiteral("'T'"), GlobalizedName("Read Stability")]
            RS = 1 << 3,
            [SqlLiteral("'U'"), GlobalizedName("Uncommitted Read")]
            UR = 1 << 4,
        }

        [Serializable]
        [Flags]
        public enum ReleaseEnum
        {
            [GlobalizedName("Any")]
            Any = 0,
            [SqlLiteral("' '"), GlobalizedName("Not specified")]
            NS = 1 << 0,
            [SqlLiteral("'C'"), GlobalizedName("COMMIT")]
            Commit = 1 << 1,
            [SqlLiteral("'D'"), GlobalizedName("DEALLOCATE")]
            Deallocate = 1 << 2,
        }

        [Serializable]
        [Flags]
        public enum ExplainEnum
        {
            [GlobalizedName("Any")]
            Any = 0,
            [SqlLiteral("'N'"), GlobalizedName("No")]
            No = 1 << 0,
            [SqlLiteral("'Y'"), GlobalizedName("Yes")]
            Yes = 1 << 1,
        }

        [Serializable]
        [Flags]
        public enum HostlangEnum
        {
            [GlobalizedName("Any")]
            Any = 0,
            /// <summary>
            /// This RemotelyBound is code ' ' in HOSTLANG. It is separate from
            /// RemoteEnum.RemotelyBound, which is 'Y' in REMOTE.
            /// </summary>
            [SqlLiteral("' '"), GlobalizedName("Remotely bound orTrigger")]
            RemotelyBound = 1 << 0,
            [SqlLiteral("'4'"), GlobalizedName("C++")]
            C_plus_plus = 1 << 1,
            [SqlLiteral("'B'"), GlobalizedName("Assembler")]
            Assembler = 1 << 2,
            [SqlLiteral("'C'"), GlobalizedName("OS/VS COBOL")]
            Cobol = 1 << 3,
            [SqlLiteral("'D'"), GlobalizedName("C")]
            C = 1 << 4,
            [SqlLiteral("'F'"), GlobalizedName("Fortran")]
            Fortran = 1 << 5,
            [SqlLiteral("'P'"), GlobalizedName("PL/I ")]
            PL_I = 1 << 6,
            [SqlLiteral("'2'"), GlobalizedName("VS COBOL II ")]
            VS_Cobol = 1 << 7,
            [SqlLiteral("'3'"), GlobalizedName("IBM COBOL ")]
            IBM_Cobol = 1 << 8,
        }

        [Serializable]
        [Flags]
        public enum DeferprepEnum
        {
            [GlobalizedName("Any")]
            Any = 0,
            [SqlLiteral("'B'"), GlobalizedName("Not required for ambiguous cursors")]
            NotRequired = 1 << 0,
            [SqlLiteral("'C'"), GlobalizedName("Required for ambiguous cursors")]
            Required = 1 << 1,
            [SqlLiteral("'A'"), GlobalizedName("Required for all cursors")]
            RequeredForAll = 1 << 2,
            [SqlLiteral("''"), GlobalizedName("CURRENTDATA option was not available ")]
            NotAvailable = 1 << 3,
        }

        [Serializable]
        [Flags]
        public enum RemoteEnum
        {
            [GlobalizedName("Any")]
            Any = 0,
            /// <summary>
            /// REMOTE distinguishes six source codes. K and L are copies, and C and D come from
            /// BIND COPY, each with a variant that also copies options.
            /// </summary>
            [SqlLiteral("'K'"), GlobalizedName("Copied ")]
            Copied = 1 << 0,
            [SqlLiteral("'L'"), GlobalizedName("Copied with the OPTIONS")]
            Copied_With_OPTIONS = 1 << 1,
            [SqlLiteral("'C'"), GlobalizedName("Created by BIND COPY")]
            Created_BIND_COPY = 1 << 2,
            [SqlLiteral("'D'"), GlobalizedName("Created by BIND COPY with OPTIONS ")]
            Created_BIND_COPY_OPTIONS = 1 << 3,
            [SqlLiteral("'N'"), GlobalizedName("Locally bound")]
            LocallyBound = 1 << 4,
            [SqlLiteral("'Y'"), GlobalizedName("Remotely bound")]
            RemotelyBound = 1 << 5,
        }

        [Serializable]
        [Flags]
        public enum DegreeEnum
        {
            [GlobalizedName("Any")]
            Any = 0,
            /// <summary>
            /// The literal '1  ' is padded to three characters, the same width as 'ANY'.
            /// </summary>
            [SqlLiteral("'1  '"), GlobalizedName("DEGREE(1)")]
            DEGREE_1 = 1 << 0,
            [SqlLiteral("'ANY'"), GlobalizedName("DEGREE(ANY) ")]
            DEGREE_ANY = 1 << 1,
            // names the DB2 plug-in uses
            Default,
            /// <summary>
            /// Default and None are numbered implicitly from DEGREE_ANY = 2, so Default is 3 and
            /// None is 4. Neither carries SqlLiteral or GlobalizedName. Under [Flags], DEGREE_1 |
            /// DEGREE_ANY equals 3, so that combination prints as Default.
            /// </summary>
            None,
        }

        [Serializable]
        [Flags]
        public enum DynamicrulesEnum
        {
            [GlobalizedName("Any")]
            Any = 0,
            [SqlLiteral("' '"), GlobalizedName("Not specified")]
            NotSpecified = 1 << 0,
            [SqlLiteral("'B'"), GlobalizedName("BIND")]
            BIND = 1 << 1,
            [SqlLiteral("'R'"), GlobalizedName("RUN")]
            RUN= 1 << 2,
            [SqlLiteral("'D'"), GlobalizedName("DEFINEBIND")]
            DEFINEBIND = 1 << 3,
            [SqlLiteral("'E'"), GlobalizedName("DEFINERUN")]
            DEFINERUN = 1 << 4,
            [SqlLiteral("'H'"), GlobalizedName("INVOKEBIND")]
            INVOKEBIND = 1 << 5,
            [SqlLiteral("'I'"), GlobalizedName("INVOKERUN")]
            INVOKERUN = 1 << 6,
        }

        [Serializable]
        [Flags]
        public enum ReoptvarEnum
        {
            [GlobalizedName("Any")]
            Any = 0,
            [SqlLiteral("'N'"), GlobalizedName("REOPT(NONE)")]
            NONE = 1 << 0,
            [SqlLiteral("'Y'"), GlobalizedName("REOPT(ALWAYS)")]
            ALWAYS = 1 << 1,
            /// <summary>
            /// REOPT(ONCE) is stored as the digit '1', while NONE and ALWAYS use 'N' and 'Y'.
            /// </summary>
            [SqlLiteral("'1'"), GlobalizedName("REOPT(ONCE)")]
            ONCE = 1 << 2,
        }

        [Serializable]
        [Flags]
        public enum KeepdynamicEnum
        {
            [GlobalizedName("Any")]
            Any = 0,
            [SqlLiteral("'N'"), GlobalizedName("KEEPDYNAMIC(NO)")]
            No = 1 << 0,
            [SqlLiteral("'Y'"), GlobalizedName("KEEPDYNAMIC(YES)")]
            Yes = 1 << 1,
        }

        [Serializable]
        [Flags]
        public enum TypeEnum
        {
            [GlobalizedName("Any")]
            Any = 0,
            /// <summary>
            /// A package row has a blank TYPE (' '), and a trigger package has 'T'.
            /// </summary>
            [SqlLiteral("' '"), GlobalizedName("Package")]
            Package = 1 << 0,
            [SqlLiteral("'T'"), GlobalizedName("Trigger")]
            Trigger = 1 << 1,
        }


        /// <summary>
        /// Field initializers supply fresh sub-filters and set every enum to Any, so a new instance
        /// starts out with all criteria at their defaults.
        /// </summary>
        public CollectionPackageFilterInfo()
        { }

        /// <summary>
        /// The base copy runs first, then this class's fields are copied. copy must not be null,
        /// since its fields are read directly. Enum values copy by value, and the nested filters
        /// are cloned so that editing one filter's criteria leaves the other's untouched.
        /// </summary>
        public CollectionPackageFilterInfo(CollectionPackageFilterInfo copy)
            : base(copy)
        {
            // The readonly fields can be reassigned here because this is a constructor. Each clone
            // replaces the instance its field initializer created moments earlier.
            this.owner = (Quest.Toad.Filter.StringFilterInfo)copy.owner.Clone();
            this.qualifier = (Quest.Toad.Filter.StringFilterInfo)copy.qualifier.Clone();
            this.valid = copy.valid;
            this.operative = copy.operative;
            this.validate = (Quest.Toad.Filter.StringFilterInfo)copy.validate.Clone();
            this.isolation = copy.isolation;
            this.release = copy.release;
            this.explain = copy.explain;
            this.hostlang = copy.hostlang;
            this.deferprep = copy.deferprep;
            this.remote = copy.remote;
            this.version = (Quest.Toad.Filter.StringFilterInfo)copy.version.Clone();
            this.degree = copy.degree;
            this.groupMember = (Quest.Toad.Filter.StringFilterInfo)copy.groupMember.Clone();
            this.dynamicrules = copy.dynamicrules;
            this.reoptvar = copy.reoptvar;
            this.keepdynamic = copy.keepdynamic;
            this.type = copy.type;
            this.timeStamp = (Quest.Toad.Filter.DateTimeFilterInfo)copy.timeStamp.Clone();
            this.bindTime= (Quest.Toad.Filter.DateTimeFilterInfo)copy.bindTime.Clone();

        }

        /// <summary>
        /// This constructor calls the base's parameterless constructor implicitly, and field
        /// initializers run before its body. The deserializer therefore receives an object whose
        /// sub-filters already exist.
        /// </summary>
        public CollectionPackageFilterInfo(SerializationInfo sinfo, StreamingContext sc)
        {
            ModuleSettings.CustomDeserializer(this, sinfo, sc);
        }

        /// <summary>
        /// Goes through the copy constructor, so the nested string and date filters are cloned
        /// rather than shared.
        /// </summary>
        public override object Clone()
        {
            return new CollectionPackageFilterInfo(this);
        }

        /// <summary>
        /// Only the base hash is used, so filters that differ only in the criteria declared here
        /// collide. That is allowed, because Equals never accepts an object that base.Equals
        /// rejects.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // The base criteria are checked first, and any mismatch there ends the comparison.
            if (!base.Equals(obj))
                return false;
            // The as cast returns null for any other type, including other DB2SqlFilterInfo
            // subclasses, so those compare unequal.
            CollectionPackageFilterInfo o = obj as CollectionPackageFilterInfo;
            if (o == null)
                return false;
            // All twenty fields are compared, the same set the copy constructor copies, so a clone
            // compares equal to its source. Nested filters use their own Equals, and enums compare
            // by numeric value.
            return this.owner.Equals(o.owner) 
                && this.qualifier.Equals(o.qualifier)
                && this.valid.Equals(o.valid)
                && this.operative.Equals(o.operative)
                && this.validate.Equals(o.validate)
                && this.isolation.Equals(o.isolation)
                && this.release.Equals(o.release)
                && this.explain.Equals(o.explain)
                && this.hostlang.Equals(o.hostlang)
                && this.deferprep.Equals(o.deferprep)
                && this.remote.Equals(o.remote)
                && this.version.Equals(o.version)
                && this.degree.Equals(o.degree)
                && this.groupMember.Equals(o.groupMember)
                && this.dynamicrules.Equals(o.dynamicrules)
                && this.reoptvar.Equals(o.reoptvar)
                && this.keepdynamic.Equals(o.keepdynamic)
                && this.timeStamp.Equals(o.timeStamp)
                && this.bindTime.Equals(o.bindTime)
                && this.type.Equals(o.type);
                
        }

        /// <summary>
        /// Delegates to ModuleSettings.CustomSerializer, the counterpart of the CustomDeserializer
        /// call in the serialization constructor.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            ModuleSettings.CustomSerializer(this, info, context);
        }

        /// <summary>
        /// CaseSensitive is inherited. When it is false the Name column is wrapped in LOWER, the
        /// same folding the text criteria declare as their second SqlFilterColumn expression.
        /// </summary>
        protected override string GetColumnName()
        {
            if (CaseSensitive)
                return "Name";
            return "LOWER(Name)";
        }
    }
}
