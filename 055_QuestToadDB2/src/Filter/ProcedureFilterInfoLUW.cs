/*
 * Describes the criteria for filtering routines by their catalog columns. Schema, specific name,
 * implementation and remarks are string sub-filters, while language, fenced and thread-safe state
 * are flag enums. The routine name expression comes from GetColumnName, which switches to a LOWER
 * form when CaseSensitive is off. Copying deep-clones the sub-filters, equality compares base
 * state first, and serialization in both directions goes through the ModuleSettings helpers.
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
    [Serializable]
    public sealed class ProcedureFilterInfoLUW : DB2SqlFilterInfo {
        #region Properties

        /// <summary>
        /// Every column here is qualified with the r alias, including the enum columns.
        /// </summary>
        [GlobalizedName("Schema")]
        [SqlFilterColumn("r.ROUTINESCHEMA", "LOWER(r.ROUTINESCHEMA)")]
        [PropertyOrder(1)]
        [GlobalizedCategory("Additional Fields")]
        public StringFilterInfo Routineschema {
            get { return routineschema; }
        }

        [GlobalizedName("Specific Name")]
        [SqlFilterColumn("r.SPECIFICNAME", "LOWER(r.SPECIFICNAME)")]
        [PropertyOrder(2)]
        [GlobalizedCategory("Additional Fields")]
        public StringFilterInfo Specificname {
            get { return specificname; }
        }

        [Flags]
        [Serializable]
        public enum LanguageEnum {
            [GlobalizedName("Any")]
            Any = 0,
            [GlobalizedName("C")]
            [SqlLiteral("'C '")]
            C = 1,
            [GlobalizedName("OLE")]
            [SqlLiteral("'OLE '")]
            OLE = 2,
            [GlobalizedName("SQL")]
            [SqlLiteral("'SQL'")]
            SQL = 4,
            [GlobalizedName("COBOL")]
            [SqlLiteral("'COBOL'")]
            COBOL = 8,
            [GlobalizedName("JAVA")]
            [SqlLiteral("'JAVA'")]
            JAVA = 16,
            [GlobalizedName("OLEDB")]
            [SqlLiteral("'OLEDB'")]
            OLEDB = 32,
        }

        /// <summary>
        /// Starts at Any, the zero value, with no bits set.
        /// </summary>
        private LanguageEnum language = LanguageEnum.Any;

        [GlobalizedName("Language")]
        [SqlFilterColumn("r.LANGUAGE")]
        [PropertyOrder(5)]
        [GlobalizedCategory("Additional Fields")]
        public LanguageEnum Language {
            get { return language; }
            set { language = value; }
        }

        /// <summary>
        /// The displayed names differ from the member names: No is shown as Not fenced and Yes as
        /// Fenced, with the literals 'N' and 'Y'.
        /// </summary>
        [Flags]
        [Serializable]
        public enum FencedEnum {
            [GlobalizedName("Any")]
            Any = 0,
            [GlobalizedName("Not fenced")]
            [SqlLiteral("'N'")]
            No = 1,
            [GlobalizedName("Fenced")]
            [SqlLiteral("'Y'")]
            Yes = 2
        }

        private FencedEnum fenced = FencedEnum.Any;

        [GlobalizedName("Fenced")]
        [SqlFilterColumn("r.FENCED")]
        [PropertyOrder(8)]
        [GlobalizedCategory("Additional Fields")]
        public FencedEnum Fenced {
            get { return fenced; }
            set { fenced = value; }
        }

        [Flags]
        [Serializable]
        public enum ThreadsafeEnum {
            [GlobalizedName("Any")]
            Any = 0,
            [GlobalizedName("No")]
            [SqlLiteral("'N'")]
            No = 1,
            [GlobalizedName("Yes")]
            [SqlLiteral("'Y'")]
            Yes = 2
        }

        private ThreadsafeEnum threadsafe = ThreadsafeEnum.Any;

        [GlobalizedName("Thread Safe")]
        [SqlFilterColumn("r.THREADSAFE")]
        [PropertyOrder(9)]
        [GlobalizedCategory("Additional Fields")]
        public ThreadsafeEnum Threadsafe {
            get { return threadsafe; }
            set { threadsafe = value; }
        }

        [GlobalizedName("Implementation")]
        [SqlFilterColumn("r.Implementation", "LOWER(r.Implementation)")]
        [PropertyOrder(7)]
        [GlobalizedCategory("Additional Fields")]
        public StringFilterInfo Implementation {
            get { return implementation; }
        }

        [GlobalizedName("Remarks")]
        [SqlFilterColumn("r.REMARKS", "LOWER(r.REMARKS)")]
        [PropertyOrder(10)]
        [GlobalizedCategory("Additional Fields")]
        public StringFilterInfo Remarks {
            get { return remarks; }
        }
        /// <summary>
        /// Matches on r.RoutineName, lowered when CaseSensitive is off.
        /// </summary>
        protected override string GetColumnName() {
            return CaseSensitive ? "r.RoutineName" : "LOWER(r.RoutineName)";
        }

        /// <summary>
        /// These readonly sub-filters are created before any constructor body runs, including the
        /// deserializing one. Language, Fenced and Threadsafe are enum fields, declared beside
        /// their properties instead.
        /// </summary>
        readonly StringFilterInfo routineschema = new StringFilterInfo();
        readonly StringFilterInfo specificname = new StringFilterInfo();
        readonly StringFilterInfo remarks = new StringFilterInfo();
        readonly StringFilterInfo implementation = new StringFilterInfo();


        #endregion

        #region Constructors

        public ProcedureFilterInfoLUW() {
        }

        /// <summary>
        /// Clones the four string sub-filters and copies the three enums by value, so the copy
        /// shares no sub-filter instance with the source. A new field needs a line here and a line
        /// in Equals.
        /// </summary>
        public ProcedureFilterInfoLUW(ProcedureFilterInfoLUW copy) : base(copy) {
            routineschema = (StringFilterInfo)copy.routineschema.Clone();
            specificname = (StringFilterInfo)copy.specificname.Clone();
            language = copy.language;
            fenced = copy.fenced;
            threadsafe = copy.threadsafe;
            remarks = (StringFilterInfo)copy.remarks.Clone();
            implementation = (StringFilterInfo)copy.implementation.Clone();

        }
            ///<summary>
            ///Deserializes the filter from the stored value
            ///</summary>
            ///<param name="sinfo">The Object's Serialization Info</param>
            ///<param name="sc">The Streaming Context</param>
        public ProcedureFilterInfoLUW(SerializationInfo sinfo, StreamingContext sc) {
            // Must read back what GetObjectData writes with CustomSerializer.
            ModuleSettings.CustomDeserializer(this, sinfo, sc);
        }

        #endregion

        #region Methods

        public override object Clone() {
            return new ProcedureFilterInfoLUW(this);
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
        /// Inherited state is compared first. After that, obj must be a ProcedureFilterInfoLUW, and
        /// all seven fields of this class must match.
        /// </summary>
        public override bool Equals(object obj) {
            if (!base.Equals(obj))
                return false;

            ProcedureFilterInfoLUW info = obj as ProcedureFilterInfoLUW;
            if (info != null) {
                return
            routineschema.Equals(info.routineschema)
            && specificname.Equals(info.specificname)
            && language.Equals(info.language)
            && fenced.Equals(info.fenced)
            && threadsafe.Equals(info.threadsafe)
            && remarks.Equals(info.remarks)
            && implementation.Equals(info.implementation);

            }
            return false;
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            ModuleSettings.CustomSerializer(this, info, context);
        }

        #endregion
    }
}
