/*
 * Describes a filter over DB2 plans as a set of criteria, each bound by attributes to a catalog
 * column, a display name, a category and an ordering number. String and number criteria are owned
 * StringFilterInfo and NumberFilterInfo objects exposed through getter-only properties. Choice
 * criteria are [Flags] enums stored in plain fields with get/set; Any (0) carries no SQL literal,
 * and most other members carry a quoted literal for their column. The copy constructor and Equals
 * both walk the same twenty-two fields, so a new criterion must be added to both. Serialization is
 * passed to ModuleSettings in both directions.
 */
using System;
using Quest.Toad.Filter;
using Quest.Toad.Settings;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Filter {
    /// <summary>
    /// Sealed, so Clone, which calls the copy constructor, always reproduces the exact runtime type
    /// of the instance it copies.
    /// </summary>
    [Serializable]
    public sealed class PlanFilterInfo : DB2SqlFilterInfo {
        /// <summary>
        /// The reference is set once per constructor and can only be reached through a getter-only
        /// property, so callers work on this one instance instead of swapping it out.
        /// </summary>
        readonly StringFilterInfo creator = new StringFilterInfo();
        readonly NumberFilterInfo plsize = new NumberFilterInfo();

        /// <summary>
        /// The second column argument is the LOWER form of the column, the same pair GetColumnName
        /// chooses between for NAME depending on CaseSensitive.
        /// </summary>
        [GlobalizedName("Creator")]
        [SqlFilterColumnAttribute("CREATOR", "LOWER(CREATOR)")]
        [PropertyOrder(2)]
        [GlobalizedCategory("Additional Fields")]
        public StringFilterInfo Creator => creator;

        readonly StringFilterInfo boundby = new StringFilterInfo();

        [GlobalizedName("Bound By")]
        [SqlFilterColumnAttribute("BOUNDBY", "LOWER(BOUNDBY)")]
        [PropertyOrder(3)]
        [GlobalizedCategory("Additional Fields")]
        public StringFilterInfo Boundby => boundby;

        /// <summary>
        /// Members are single bits, so several states can be combined at once: ValidButChanged |
        /// Yes is 0x1 | 0x8 = 0x9, while Any sets no bit at all.
        /// </summary>
        [Serializable]
        [Flags]
        public enum ValidEnum : int {
            /// <summary>
            /// Any has no SqlLiteral, and as 0 it is the value an unassigned enum field holds.
            /// </summary>
            [GlobalizedName("Any")]
            Any = 0,
            [GlobalizedName("Yes; Base table altered")]
            [SqlLiteral("'A'")]
            ValidButChanged = 0x1,
            [GlobalizedName("No; Base table altered")]
            [SqlLiteral("'H'")]
            InvalidChanged = 0x2,
            [GlobalizedName("No")]
            [SqlLiteral("'N'")]
            No = 0x4,
            [GlobalizedName("Yes")]
            [SqlLiteral("'Y'")]
            Yes = 0x8,
        }

        /// <summary>
        /// Starts at Any because enum fields default to zero.
        /// </summary>
        ValidEnum valid;

        [GlobalizedName("Valid")]
        [SqlFilterColumnAttribute("VALID")]
        [PropertyOrder(4)]
        [GlobalizedCategory("Additional Fields")]
        public ValidEnum Valid {
            get { return this.valid; }
            set { this.valid = value; }
        }

        /// <summary>
        /// Shared by Operative, Explan, Deferprep and Keepdynamic, so changing a literal here
        /// changes all four criteria.
        /// </summary>
        [Serializable]
        [Flags]
        public enum AnyNoYesEnum : int {
            [GlobalizedName("Any")]
            Any = 0,
            [GlobalizedName("No")]
            [SqlLiteral("'N'")]
            No = 0x1,
            [GlobalizedName("Yes")]
            [SqlLiteral("'Y'")]
            Yes = 0x2,
        }

        AnyNoYesEnum operative;

        [GlobalizedName("Operative")]
        [SqlFilterColumnAttribute("OPERATIVE")]
        [PropertyOrder(5)]
        [GlobalizedCategory("Additional Fields")]
        public AnyNoYesEnum Operative {
            get { return this.operative; }
            set { this.operative = value; }
        }

        /// <summary>
        /// Number criteria give a single column argument with no LOWER form. PropertyOrder values
        /// in this class cover 2 through 23 exactly once each, and this one is numbered 21 although
        /// it is declared early, so a new criterion needs an unused number.
        /// </summary>
        [GlobalizedName("Plan Size")]
        [SqlFilterColumn("PLSIZE")]
        [PropertyOrder(21)]
        [GlobalizedCategory("Additional Fields")]
        public NumberFilterInfo Plsize => plsize;

        readonly StringFilterInfo qualifier = new StringFilterInfo();

        [GlobalizedName("Qualifier")]
        [SqlFilterColumnAttribute("QUALIFIER", "LOWER(QUALIFIER)")]
        [PropertyOrder(6)]
        [GlobalizedCategory("Additional Fields")]
        public StringFilterInfo Qualifier => qualifier;

        [Serializable]
        [Flags]
        public enum ValidateEnum : int {
            [GlobalizedName("Any")]
            Any = 0,
            [GlobalizedName("BIND")]
            [SqlLiteral("'B'")]
            BindTime = 0x1,
            [GlobalizedName("RUN")]
            [SqlLiteral("'R'")]
            RunTime = 0x2,
            // names the DB2 plug-in uses
            No,
            /// <summary>
            /// No and Yes have no explicit value, so they continue after RunTime (2) as No = 3 and
            /// Yes = 4, and neither has a SqlLiteral or GlobalizedName.
            /// </summary>
            Yes,
        }

        ValidateEnum validate;

        [GlobalizedName("Validate Plan")]
        [SqlFilterColumnAttribute("VALIDATE")]
        [PropertyOrder(7)]
        [GlobalizedCategory("Additional Fields")]
        public ValidateEnum Validate {
            get { return this.validate; }
            set { this.validate = value; }
        }

        /// <summary>
        /// Read Stability maps to 'T' and Cursor Stability to 'S', so the literal, not the member
        /// name, gives the column value.
        /// </summary>
        [Serializable]
        [Flags]
        public enum IsolationEnum : int {
            [GlobalizedName("Any")]
            Any = 0,
            [GlobalizedName("Repeatable Read")]
            [SqlLiteral("'R'")]
            RR = 0x1,
            [GlobalizedName("Read Stability")]
            [SqlLiteral("'T'")]
            RS = 0x2,
            [GlobalizedName("Cursor Stability")]
            [SqlLiteral("'S'")]
            CS = 0x4,
            [GlobalizedName("Uncommitted Read")]
            [SqlLiteral("'U'")]
            UR = 0x8,
        }

        IsolationEnum isolation;

        [GlobalizedName("Isolation Level")]
        [SqlFilterColumnAttribute("ISOLATION")]
        [PropertyOrder(8)]
        [GlobalizedCategory("Additional Fields")]
        public IsolationEnum Isolation {
            get { return this.isolation; }
            set { this.isolation = value; }
        }

        [Serializable]
        [Flags]
        public enum AcquireEnum : int {
            [GlobalizedName("Any")]
            Any = 0,
            [GlobalizedName("ALLOCATE")]
            [SqlLiteral("'A'")]
            AtAllocation = 0x1,
            [GlobalizedName("USE")]
            [SqlLiteral("'U'")]
            AtFirstUse = 0x2,
        }

        AcquireEnum acquire;

        [GlobalizedName("Acquire Resources")]
        [SqlFilterColumnAttribute("ACQUIRE")]
        [PropertyOrder(9)]
        [GlobalizedCategory("Additional Fields")]
        public AcquireEnum Acquire {
            get { return this.acquire; }
            set { this.acquire = value; }
        }

        [Serializable]
        [Flags]
        public enum ReleaseEnum : int {
            [GlobalizedName("Any")]
            Any = 0,
            [GlobalizedName("COMMIT")]
            [SqlLiteral("'C'")]
            AtCommit = 0x1,
            [GlobalizedName("DEALLOCATE")]
            [SqlLiteral("'D'")]
            AtDeallocation = 0x2,
        }

        ReleaseEnum release;

        [GlobalizedName("Release Resources")]
        [SqlFilterColumnAttribute("RELEASE")]
        [PropertyOrder(10)]
        [GlobalizedCategory("Additional Fields")]
        public ReleaseEnum Release {
            get { return this.release; }
            set { this.release = value; }
        }

        /// <summary>
        /// Reuses AnyNoYesEnum, so Explain filters on the same 'N' and 'Y' literals as Operative.
        /// </summary>
        AnyNoYesEnum explan;

        [GlobalizedName("Explain")]
        [SqlFilterColumnAttribute("EXPLAN")]
        [PropertyOrder(11)]
        [GlobalizedCategory("Additional Fields")]
        public AnyNoYesEnum Explan {
            get { return this.explan; }
            set { this.explan = value; }
        }

        /// <summary>
        /// CurrentDataNo maps to 'B' and CurrentDataYes to 'C'; here 'N' marks the migrated-plan
        /// case, not a "No".
        /// </summary>
        [Serializable]
        [Flags]
        public enum CurrentDataEnum : int {
            [GlobalizedName("Any")]
            Any = 0,
            [GlobalizedName("No")]
            [SqlLiteral("'B'")]
            CurrentDataNo = 0x1,
            [GlobalizedName("Yes")]
            [SqlLiteral("'C'")]
            CurrentDataYes = 0x2,
            [GlobalizedName("Yes; Migrated Plan")]
            [SqlLiteral("'N'")]
            CurrentDataYesMigrated = 0x4,
        }

        CurrentDataEnum expredicate;

        [GlobalizedName("CURRENTDATA option")]
        [SqlFilterColumnAttribute("EXPREDICATE")]
        [PropertyOrder(12)]
        [GlobalizedCategory("Additional Fields")]
        public CurrentDataEnum Expredicate {
            get { return this.expredicate; }
            set { this.expredicate = value; }
        }

        AnyNoYesEnum deferprep;

        [GlobalizedName("DEFER(PREPARE) option")]
        [SqlFilterColumnAttribute("DEFERPREP")]
        [PropertyOrder(13)]
        [GlobalizedCategory("Additional Fields")]
        public AnyNoYesEnum Deferprep {
            get { return this.deferprep; }
            set { this.deferprep = value; }
        }

        /// <summary>
        /// These literals are three characters wide, and the blanks inside '1  ' and '   ' are part
        /// of the literal text.
        /// </summary>
        [Serializable]
        [Flags]
        public enum DegreeEnum : int {
            [GlobalizedName("Any")]
            Any = 0,
            [GlobalizedName("DEGREE(ANY)")]
            [SqlLiteral("'ANY'")]
            DegreeAny = 0x1,
            [GlobalizedName("DEGREE(1)")]
            [SqlLiteral("'1  '")]
            Degree1 = 0x2,
            [GlobalizedName("DEGREE(1); Migrated Plan")]
            [SqlLiteral("'   '")]
            Degree1Migrated = 0x4,
            // names the DB2 plug-in uses
            Default,
            /// <summary>
            /// Default and None follow Degree1Migrated (4) with the implicit values 5 and 6, and
            /// they have no literal or display name.
            /// </summary>
            None,
        }

        DegreeEnum degree;

        [GlobalizedName("DEGREE option")]
        [SqlFilterColumnAttribute("DEGREE")]
        [PropertyOrder(14)]
        [GlobalizedCategory("Additional Fields")]
        public DegreeEnum Degree {
            get { return this.degree; }
            set { this.degree = value; }
        }

        [Serializable]
        [Flags]
        public enum SQLRulesEnum : int {
            [GlobalizedName("Any")]
            Any = 0,
            [GlobalizedName("DB2")]
            [SqlLiteral("'D'")]
            SQLRulesDB2 = 0x1,
            [GlobalizedName("STD")]
            [SqlLiteral("'S'")]
            SQLRulesSTD = 0x2,
            /// <summary>
            /// A single blank literal, the same one used by DisconnectsMigrated and
            /// DynamicRulesRun.
            /// </summary>
            [GlobalizedName("Migrated Plan")]
            [SqlLiteral("' '")]
            SQLRulesMigrated = 0x4,
        }

        SQLRulesEnum sqlrules;

        [GlobalizedName("SQLRULES option")]
        [SqlFilterColumnAttribute("SQLRULES")]
        [PropertyOrder(19)]
        [GlobalizedCategory("Additional Fields")]
        public SQLRulesEnum Sqlrules {
            get { return this.sqlrules; }
            set { this.sqlrules = value; }
        }

        [Serializable]
        [Flags]
        public enum DisconnectEnum : int {
            [GlobalizedName("Any")]
            Any = 0,
            [GlobalizedName("EXPLICIT")]
            [SqlLiteral("'E'")]
            DisconnectExplicit = 0x1,
            [GlobalizedName("AUTOMATIC")]
            [SqlLiteral("'A'")]
            DisconnectAutomatic = 0x2,
            [GlobalizedName("CONDITIONAL")]
            [SqlLiteral("'C'")]
            DisconnectConditional = 0x4,
            [GlobalizedName("EXPLICIT; Migrated Plan")]
            [SqlLiteral("' '")]
            DisconnectsMigrated = 0x8,
        }

        DisconnectEnum disconnect;

        [GlobalizedName("DISCONNECT option")]
        [SqlFilterColumnAttribute("DISCONNECT")]
        [PropertyOrder(15)]
        [GlobalizedCategory("Additional Fields")]
        public DisconnectEnum Disconnect {
            get { return this.disconnect; }
            set { this.disconnect = value; }
        }

        /// <summary>
        /// Uses the same column and LOWER pair as the other string criteria, applied to
        /// GROUP_MEMBER.
        /// </summary>
        readonly StringFilterInfo groupMember = new StringFilterInfo();

        [GlobalizedName("Group Member")]
        [SqlFilterColumnAttribute("GROUP_MEMBER", "LOWER(GROUP_MEMBER)")]
        [PropertyOrder(20)]
        [GlobalizedCategory("Additional Fields")]
        public StringFilterInfo GroupMember => groupMember;

        [Serializable]
        [Flags]
        public enum DynamicRulesEnum : int {
            [GlobalizedName("Any")]
            Any = 0,
            [GlobalizedName("BIND")]
            [SqlLiteral("'B'")]
            DynamicRulesBind = 0x1,
            /// <summary>
            /// RUN maps to a single blank instead of a letter, while BIND maps to 'B'.
            /// </summary>
            [GlobalizedName("RUN")]
            [SqlLiteral("' '")]
            DynamicRulesRun = 0x2,
        }

        DynamicRulesEnum dynamicrules;

        [GlobalizedName("DYNAMICRULES option")]
        [SqlFilterColumnAttribute("DYNAMICRULES")]
        [PropertyOrder(16)]
        [GlobalizedCategory("Additional Fields")]
        public DynamicRulesEnum Dynamicrules {
            get { return this.dynamicrules; }
            set { this.dynamicrules = value; }
        }

        /// <summary>
        /// ReoptAlways maps to 'Y', and ReoptOnce maps to the quoted digit '1'.
        /// </summary>
        [Serializable]
        [Flags]
        public enum ReoptVarEnum : int {
            [GlobalizedName("Any")]
            Any = 0,
            [GlobalizedName("NONE")]
            [SqlLiteral("'N'")]
            ReoptNone = 0x1,
            [GlobalizedName("ALWAYS")]
            [SqlLiteral("'Y'")]
            ReoptAlways = 0x2,
            [GlobalizedName("ONCE")]
            [SqlLiteral("'1'")]
            ReoptOnce = 0x4,
        }

        ReoptVarEnum reoptvar;

        [GlobalizedName("REOPT option")]
        [SqlFilterColumnAttribute("REOPTVAR")]
        [PropertyOrder(18)]
        [GlobalizedCategory("Additional Fields")]
        public ReoptVarEnum Reoptvar {
            get { return this.reoptvar; }
            set { this.reoptvar = value; }
        }

        /// <summary>
        /// Like Plsize and Plentries, this is an owned NumberFilterInfo that the copy constructor
        /// clones and Equals compares by value.
        /// </summary>
        readonly NumberFilterInfo cachesize = new NumberFilterInfo();

        [GlobalizedName("Cache Size")]
        [SqlFilterColumn("CACHESIZE")]
        [PropertyOrder(22)]
        [GlobalizedCategory("Additional Fields")]
        public NumberFilterInfo Cachesize => cachesize;

        readonly NumberFilterInfo plentries = new NumberFilterInfo();

        [GlobalizedName("Package List Entries")]
        [SqlFilterColumn("PLENTRIES")]
        [PropertyOrder(23)]
        [GlobalizedCategory("Additional Fields")]
        public NumberFilterInfo Plentries => plentries;

        AnyNoYesEnum keepdynamic;

        [GlobalizedName("KEEPDYNAMIC option")]
        [SqlFilterColumnAttribute("KEEPDYNAMIC")]
        [PropertyOrder(17)]
        [GlobalizedCategory("Additional Fields")]
        public AnyNoYesEnum Keepdynamic {
            get { return this.keepdynamic; }
            set { this.keepdynamic = value; }
        }

        /// <summary>
        /// Picks the expression for the plan name column: with CaseSensitive true it returns NAME,
        /// and otherwise it returns LOWER(NAME), the same pattern as the second arguments on the
        /// string criteria.
        /// </summary>
        protected override string GetColumnName() {
            return CaseSensitive ? "NAME" : "LOWER(NAME)";
        }

        /// <summary>
        /// Field initializers provide empty filter objects and leave every enum criterion at Any.
        /// </summary>
        public PlanFilterInfo() {
        }

        /// <summary>
        /// Field initializers run before base(copy), so each readonly filter object is first
        /// created empty and then replaced below; readonly fields can be assigned inside a
        /// constructor.
        /// </summary>
        public PlanFilterInfo(PlanFilterInfo copy) : base(copy) {
            // Filter objects are cloned so that the copy and the source never share a mutable
            // criterion, while enum fields are value types and are assigned directly. The casts
            // are needed because Clone returns object.
            this.creator = (StringFilterInfo)copy.creator.Clone();
            this.validate = copy.validate;
            this.isolation = copy.isolation;
            this.valid = copy.valid;
            this.operative = copy.operative;
            this.plsize = (NumberFilterInfo)copy.plsize.Clone();
            this.acquire = copy.acquire;
            this.release = copy.release;
            this.explan = copy.explan;
            this.expredicate = copy.expredicate;
            this.boundby = (StringFilterInfo)copy.boundby.Clone();
            this.qualifier = (StringFilterInfo)copy.qualifier.Clone();
            this.cachesize = (NumberFilterInfo)copy.cachesize.Clone();
            this.plentries = (NumberFilterInfo)copy.plentries.Clone();
            this.deferprep = copy.deferprep;
            this.degree = copy.degree;
            this.sqlrules = copy.sqlrules;
            this.disconnect = copy.disconnect;
            this.groupMember = (StringFilterInfo)copy.groupMember.Clone();
            this.dynamicrules = copy.dynamicrules;
            this.reoptvar = copy.reoptvar;
            this.keepdynamic = copy.keepdynamic;
        }

        /// <summary>
        /// Uses the copy constructor, so the result gets its own cloned filter objects instead of
        /// shared references.
        /// </summary>
        public override object Clone() {
            return new PlanFilterInfo(this);
        }

        /// <summary>
        /// Hashes only the base state. Equals returns false whenever base.Equals does, so equal
        /// instances still agree on this value as long as the base keeps its own pair consistent.
        /// Instances that differ only in plan criteria simply share a hash.
        /// </summary>
        public override int GetHashCode() {
            return base.GetHashCode();
        }

        /// <summary>
        /// The base comparison runs first; an obj of another type then gives false, because the as
        /// cast yields null.
        /// </summary>
        public override bool Equals(object obj) {
            if (!base.Equals(obj))
                return false;

            PlanFilterInfo a = obj as PlanFilterInfo;
            // Filter objects are compared through their own Equals and enums by value, in the same
            // field order as the copy constructor, and && stops at the first difference.
            return
                a != null &&
                this.creator.Equals(a.creator) &&
                this.validate.Equals(a.validate) &&
                this.isolation.Equals(a.isolation) &&
                this.valid.Equals(a.valid) &&
                this.operative.Equals(a.operative) &&
                this.plsize.Equals(a.plsize) &&
                this.acquire.Equals(a.acquire) &&
                this.release.Equals(a.release) &&
                this.explan.Equals(a.explan) &&
                this.expredicate.Equals(a.expredicate) &&
                this.boundby.Equals(a.boundby) &&
                this.qualifier.Equals(a.qualifier) &&
                this.cachesize.Equals(a.cachesize) &&
                this.plentries.Equals(a.plentries) &&
                this.deferprep.Equals(a.deferprep) &&
                this.degree.Equals(a.degree) &&
                this.sqlrules.Equals(a.sqlrules) &&
                this.disconnect.Equals(a.disconnect) &&
                this.groupMember.Equals(a.groupMember) &&
                this.dynamicrules.Equals(a.dynamicrules) &&
                this.reoptvar.Equals(a.reoptvar) &&
                this.keepdynamic.Equals(a.keepdynamic);
        }

        /// <summary>
        /// Serializes this <see cref="PlanFilterInfo"/> instance using the specified <see cref="System.Runtime.Serialization.SerializationInfo"/>.
        /// </summary>
        /// <param name="info">The <see cref="System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The source (see <see cref="System.Runtime.Serialization.StreamingContext"/>) for this serialization.</param>
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
            // All writing of field data is left to ModuleSettings.CustomSerializer; this class
            // adds no entries of its own.
            ModuleSettings.CustomSerializer(this, info, context);
        }

        /// <summary>
        /// Has the signature that ISerializable deserialization looks for. With no explicit base
        /// call, the base parameterless constructor and the field initializers run first, so the
        /// filter objects exist and every enum is Any before CustomDeserializer runs.
        /// </summary>
        public PlanFilterInfo(System.Runtime.Serialization.SerializationInfo sinfo, System.Runtime.Serialization.StreamingContext sc) {
            ModuleSettings.CustomDeserializer(this, sinfo, sc);
        }
    }
}
