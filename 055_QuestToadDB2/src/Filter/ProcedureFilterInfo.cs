/*
 * Describes the criteria for filtering stored procedures by their catalog columns. Each public
 * property pairs a sub-filter or a flag enum with the SQL column it applies to through
 * SqlFilterColumn, and GetColumnName supplies the expression for the procedure name itself. String
 * columns list a raw form and a LOWER form, and the name column switches between them on
 * CaseSensitive. Cloning goes through the copy constructor, which deep-copies every sub-filter.
 * Equality compares the base state first and then every field. Serialization in both directions is
 * handed to the ModuleSettings custom helpers, which must stay matched.
 */
using System;
using System.Runtime.Serialization;
using Quest.Toad;
using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Settings;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Trl.Subroutine;

namespace Quest.Toad.DB2.Filter {
    /// <summary>
    /// Sealed, so Clone and Equals only ever deal with the exact type ProcedureFilterInfo and never
    /// with a subclass.
    /// </summary>
    [Serializable]
    public sealed class ProcedureFilterInfo : DB2SqlFilterInfo {
        #region Properties

        /// <summary>
        /// Each string column names two expressions, the raw one and a LOWER one, following the
        /// same pattern as the two branches of GetColumnName. Owner is qualified with the r alias,
        /// while most other columns here are bare.
        /// </summary>
        [GlobalizedName("Owner")]
        [SqlFilterColumn("r.OWNER", "LOWER(r.OWNER)")]
        [PropertyOrder(1)]
        [GlobalizedCategory("Additional Fields")]
        public StringFilterInfo Owner {
            get { return owner; }
        }

        [GlobalizedName("Created By")]
        [SqlFilterColumn("CREATEDBY", "LOWER(CREATEDBY)")]
        [PropertyOrder(2)]
        [GlobalizedCategory("Additional Fields")]
        public StringFilterInfo Createdby {
            get { return createdby; }
        }

        [GlobalizedName("Language")]
        [SqlFilterColumn("LANGUAGE", "LOWER(LANGUAGE)")]
        [PropertyOrder(5)]
        [GlobalizedCategory("Additional Fields")]
        public StringFilterInfo Language {
            get { return language; }
        }

        /// <summary>
        /// PropertyOrder numbers do not follow declaration order: Collection ID is 4, Language is
        /// 5, and External Name, declared last, is 3.
        /// </summary>
        [GlobalizedName("Collection ID")]
        [SqlFilterColumn("COLLID", "LOWER(COLLID)")]
        [PropertyOrder(4)]
        [GlobalizedCategory("Additional Fields")]
        public StringFilterInfo Collid {
            get { return collid; }
        }

        /// <summary>
        /// A Flags enum whose named values are separate bits, so choices can be combined; for
        /// example No | Yes gives 6. Any is zero, with no bit set, and carries no SqlLiteral.
        /// </summary>
        [Flags]
        [Serializable]
        public enum StayresidentEnum {
            [GlobalizedName("Any")]
            Any = 0,
            [GlobalizedName("Not applicable")]
            [SqlLiteral("' '")]
            NotApplicable = 1,
            [GlobalizedName("No")]
            [SqlLiteral("'N'")]
            No = 2,
            [GlobalizedName("Yes")]
            [SqlLiteral("'Y'")]
            Yes = 4
        }

        /// <summary>
        /// Has no initializer, so it starts at zero, which is Any. The other enum fields get that
        /// same start explicitly.
        /// </summary>
        private StayresidentEnum stayresident;

        [GlobalizedName("STAYRESIDENT option")]
        [SqlFilterColumn("STAYRESIDENT")]
        [PropertyOrder(7)]
        [GlobalizedCategory("Additional Fields")]
        public StayresidentEnum Stayresident {
            get { return stayresident; }
            set { stayresident = value; }
        }

        /// <summary>
        /// Numeric and date columns give SqlFilterColumn a single expression, with no LOWER form.
        /// </summary>
        [GlobalizedName("CPU service for invocation ")]
        [SqlFilterColumn("ASUTIME")]
        [PropertyOrder(6)]
        [GlobalizedCategory("Additional Fields")]
        public NumberFilterInfo Asutime {
            get { return asutime; }
        }

        /// <summary>
        /// The bit values differ from StayresidentEnum: here NotApplicable is 2, not 1, so values
        /// must not be carried between these enums by number.
        /// </summary>
        [Flags]
        [Serializable]
        public enum ProgramTypeEnum {
            [GlobalizedName("Any")]
            Any = 0,
            [GlobalizedName("Main")]
            [SqlLiteral("'M'")]
            Main = 1,
            [GlobalizedName("Not Applicable")]
            [SqlLiteral("' '")]
            NotApplicable = 2,
            [GlobalizedName("Subroutine")]
            [SqlLiteral("'S'")]
            Subroutine = 4
        }

        private ProgramTypeEnum programType = ProgramTypeEnum.Any;

        [GlobalizedName("Program Type")]
        [SqlFilterColumn("PROGRAM_TYPE")]
        [PropertyOrder(8)]
        [GlobalizedCategory("Additional Fields")]
        public ProgramTypeEnum ProgramType {
            get { return programType; }
            set { programType = value; }
        }

        [Flags]
        [Serializable]
        public enum ExternalSecurityEnum {
            [GlobalizedName("Any")]
            Any = 0,
            [GlobalizedName("Not Applicable")]
            [SqlLiteral("' '")]
            NotApplicable = 1,
            [GlobalizedName("DB2")]
            [SqlLiteral("'D'")]
            Db2 = 2,
            [GlobalizedName("User")]
            [SqlLiteral("'U'")]
            User = 4,
            [GlobalizedName("Definer")]
            [SqlLiteral("'C'")]
            Definer = 8
        }

        private ExternalSecurityEnum externalSecurity = ExternalSecurityEnum.Any;

        [GlobalizedName("External Security")]
        [SqlFilterColumn("EXTERNAL_SECURITY")]
        [PropertyOrder(9)]
        [GlobalizedCategory("Additional Fields")]
        public ExternalSecurityEnum ExternalSecurity {
            get { return externalSecurity; }
            set { externalSecurity = value; }
        }

        [Flags]
        [Serializable]
        public enum CommitOnReturnEnum {
            [GlobalizedName("Any")]
            Any = 0,
            [GlobalizedName("No")]
            [SqlLiteral("'N'")]
            No = 1,
            [GlobalizedName("Yes")]
            [SqlLiteral("'Y'")]
            Yes = 2
        }

        private CommitOnReturnEnum commitOnReturn = CommitOnReturnEnum.Any;

        [GlobalizedName("Commit On Return")]
        [SqlFilterColumn("COMMIT_ON_RETURN")]
        [PropertyOrder(10)]
        [GlobalizedCategory("Additional Fields")]
        public CommitOnReturnEnum CommitOnReturn {
            get { return commitOnReturn; }
            set { commitOnReturn = value; }
        }

        [GlobalizedName("Created Time")]
        [SqlFilterColumn("CREATEDTS")]
        [PropertyOrder(11)]
        [GlobalizedCategory("Additional Fields")]
        public DateTimeFilterInfo Createdts {
            get { return createdts; }
        }

        [GlobalizedName("Altered Time")]
        [SqlFilterColumn("ALTEREDTS")]
        [PropertyOrder(12)]
        [GlobalizedCategory("Additional Fields")]
        public DateTimeFilterInfo Alteredts {
            get { return alteredts; }
        }
        [GlobalizedName("External Name")]
        [SqlFilterColumn("EXTERNAL_NAME", "LOWER(EXTERNAL_NAME)")]
        [PropertyOrder(3)]
        [GlobalizedCategory("Additional Fields")]
        public StringFilterInfo ExternalName {
            get { return externalName; }
        }
        /// <summary>
        /// With CaseSensitive on, the procedure name is matched on r.Name as it stands; otherwise
        /// it is matched on LOWER(r.Name).
        /// </summary>
        protected override string GetColumnName() {
            return CaseSensitive ? "r.Name" : "LOWER(r.Name)";
        }

        /// <summary>
        /// These readonly sub-filters are created here, so every constructor, including the
        /// deserializing one, starts with non-null instances. The copy constructor replaces them
        /// with clones, which readonly allows inside a constructor.
        /// </summary>
        readonly StringFilterInfo owner = new StringFilterInfo();
        readonly StringFilterInfo createdby = new StringFilterInfo();
        readonly StringFilterInfo language = new StringFilterInfo();
        readonly StringFilterInfo collid = new StringFilterInfo();
        readonly NumberFilterInfo asutime = new NumberFilterInfo();
        readonly DateTimeFilterInfo createdts = new DateTimeFilterInfo();
        readonly DateTimeFilterInfo alteredts = new DateTimeFilterInfo();
        readonly StringFilterInfo externalName = new StringFilterInfo();



        #endregion

        #region Constructors

        public ProcedureFilterInfo() {
        }

        /// <summary>
        /// Makes a deep copy: each sub-filter is cloned, so edits to the new filter never reach the
        /// source, while the enum fields are value types and are copied directly. A new field needs
        /// a line here and a line in Equals.
        /// </summary>
        public ProcedureFilterInfo(ProcedureFilterInfo copy) : base(copy) {
            owner = (StringFilterInfo)copy.owner.Clone();
            createdby = (StringFilterInfo)copy.createdby.Clone();
            language = (StringFilterInfo)copy.language.Clone();
            collid = (StringFilterInfo)copy.collid.Clone();
            stayresident = copy.stayresident;
            asutime = (NumberFilterInfo)copy.asutime.Clone();
            programType = copy.programType;
            externalSecurity = copy.externalSecurity;
            commitOnReturn = copy.commitOnReturn;
            createdts = (DateTimeFilterInfo)copy.createdts.Clone();
            alteredts = (DateTimeFilterInfo)copy.alteredts.Clone();
            externalName = (StringFilterInfo)copy.externalName.Clone();

        }
            ///<summary>
            ///Deserializes the filter from the stored value
            ///</summary>
            ///<param name="sinfo">The Object's Serialization Info</param>
            ///<param name="sc">The Streaming Context</param>
        public ProcedureFilterInfo(SerializationInfo sinfo, StreamingContext sc) {
            // Runs after the field initializers, so the readonly sub-filters already exist when
            // the deserializer is called. It must read back what GetObjectData writes through
            // CustomSerializer.
            ModuleSettings.CustomDeserializer(this, sinfo, sc);
        }

        #endregion

        #region Methods

        public override object Clone() {
            return new ProcedureFilterInfo(this);
        }

        /// <summary>
        /// Delegates to the base hash; the fields of this class take no part in it.
        /// </summary>
        public override int GetHashCode() {
            return base.GetHashCode();
        }

        /// <summary>
        /// For a SubroutineTrl the name is its TrueName; for any other trl it is its FilterName.
        /// </summary>
        protected override string GetTrlName(ITrl trl) {
            SubroutineTrl subr = trl as SubroutineTrl;
            if (subr != null) {
                return subr.TrueName;
            }
            return trl.FilterName();
        }

        /// <summary>
        /// Inherited state is checked first, so any mismatch there ends the comparison. After that,
        /// obj must be a ProcedureFilterInfo and all twelve fields must match, with sub-filters
        /// compared by their own Equals and enums by value.
        /// </summary>
        public override bool Equals(object obj) {
            if (!base.Equals(obj))
                return false;

            ProcedureFilterInfo info = obj as ProcedureFilterInfo;
            if (info != null) {
                return
            owner.Equals(info.owner)
            && createdby.Equals(info.createdby)
            && language.Equals(info.language)
            && collid.Equals(info.collid)
            && stayresident.Equals(info.stayresident)
            && asutime.Equals(info.asutime)
            && programType.Equals(info.programType)
            && externalSecurity.Equals(info.externalSecurity)
            && commitOnReturn.Equals(info.commitOnReturn)
            && createdts.Equals(info.createdts)
            && alteredts.Equals(info.alteredts)
            && externalName.Equals(info.externalName);

            }
            // Reached when obj passed base.Equals but is not a ProcedureFilterInfo.
            return false;
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            ModuleSettings.CustomSerializer(this, info, context);
        }

        #endregion
    }
}
