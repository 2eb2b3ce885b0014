/*
 * Defines a serializable filter whose properties each pair a filter value with a SQL column
 * through SqlFilterColumn, mostly package catalog columns such as COLLID, OWNER, VALID and
 * ISOLATION. Text columns hold StringFilterInfo objects and also name a LOWER(...) form, the two
 * time columns hold DateTimeFilterInfo objects, and coded columns hold values of the nested Flags
 * enums, whose members give their SQL literal through SqlLiteral. GetColumnName supplies the name
 * column, lower-cased unless CaseSensitive is set. The copy constructor and Equals handle every
 * field by hand, and serialization goes through ModuleSettings, so a new filter field needs
 * entries in Equals and the copy constructor as well as its property.
 */
using System;

using Quest.Toad.Settings;
using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using System.Runtime.Serialization;

namespace Quest.Toad.DB2.Filter
{
	/// <summary>
	/// Package_Filter
	/// </summary>
	[Serializable()]
	public sealed class PackageFilterInfo : DB2SqlFilterInfo
	{
		#region Filters
        /// <summary>
        /// String-valued columns give SqlFilterColumn two forms: the raw column and LOWER(column).
        /// The PropertyOrder numbers do not follow source order, so Owner (1) comes before Collid
        /// (2) and Version is 3 although it is declared much lower.
        /// </summary>
        [GlobalizedCategory("Additional Fields")]
        [GlobalizedName("Collection"), SqlFilterColumn("COLLID", "LOWER(COLLID)"), PropertyOrder(2)]
		public StringFilterInfo Collid { get { return collid; } }
        /// <summary>
        /// Get-only property over a readonly field: callers change the criteria inside this one
        /// StringFilterInfo instance but can never swap it for another or set it to null, which the
        /// copy constructor and Equals rely on when they call Clone and Equals on it.
        /// </summary>
        readonly StringFilterInfo collid = new StringFilterInfo();


        [GlobalizedCategory("Additional Fields")]
        [GlobalizedName("Owner"), SqlFilterColumn("OWNER", "LOWER(OWNER)"), PropertyOrder(1)]
		public StringFilterInfo Owner { get { return owner; } }
		readonly StringFilterInfo owner = new StringFilterInfo();


        [GlobalizedCategory("Additional Fields")]
        [GlobalizedName("Qualifier for the unqualified objects"), SqlFilterColumn("QUALIFIER", "LOWER(QUALIFIER)"), PropertyOrder(6)]
		public StringFilterInfo Qualifier { get { return qualifier; } }
		readonly StringFilterInfo qualifier = new StringFilterInfo();


        /// <summary>
        /// Coded columns give SqlFilterColumn only the raw column name, with no LOWER(...) form,
        /// since their values come from the enum's SqlLiteral strings rather than free text.
        /// </summary>
        [GlobalizedCategory("Additional Fields")]
        [GlobalizedName("Valid"), SqlFilterColumn("VALID"), PropertyOrder(4)]
		public ValidEnum Valid { 
			get { return valid; }
			set { valid = value; }
		}
		/// <summary>
		/// Each enum field starts at Any (0, no flag bits), so a new filter leaves this column
		/// unconstrained until a caller sets flags.
		/// </summary>
		ValidEnum valid = ValidEnum.Any;

        [GlobalizedCategory("Additional Fields")]
        [GlobalizedName("Operative (package can be allocated)"), SqlFilterColumn("OPERATIVE"), PropertyOrder(5)]
		public OperativeEnum Operative { 
			get { return operative; }
			set { operative = value; }
		}
		OperativeEnum operative = OperativeEnum.Any;


        [GlobalizedCategory("Additional Fields")]
        [GlobalizedName("Validate"), SqlFilterColumn("VALIDATE", "LOWER(VALIDATE)"), PropertyOrder(8)]
		public StringFilterInfo Validate { get { return validate; } }
		readonly StringFilterInfo validate = new StringFilterInfo();

        [GlobalizedCategory("Additional Fields")]
        [GlobalizedName("Isolation Level"), SqlFilterColumn("ISOLATION"), PropertyOrder(9)]
		public IsolationEnum Isolation { 
			get { return isolation; }
			set { isolation = value; }
		}
		IsolationEnum isolation = IsolationEnum.Any;

        [GlobalizedCategory("Additional Fields")]
        [GlobalizedName("Release"), SqlFilterColumn("RELEASE"), PropertyOrder(10)]
		public ReleaseEnum Release { 
			get { return release; }
			set { release = value; }
		}
		ReleaseEnum release = ReleaseEnum.Any;

        [GlobalizedCategory("Additional Fields")]
        [GlobalizedName("Explain"), SqlFilterColumn("EXPLAIN"), PropertyOrder(11)]
		public ExplainEnum Explain { 
			get { return explain; }
			set { explain = value; }
		}
		ExplainEnum explain = ExplainEnum.Any;

        [GlobalizedCategory("Additional Fields")]
        [GlobalizedName("Host language"), SqlFilterColumn("HOSTLANG"), PropertyOrder(18)]
		public HostlangEnum Hostlang { 
			get { return hostlang; }
			set { hostlang = value; }
		}
		HostlangEnum hostlang = HostlangEnum.Any;

        /// <summary>
        /// The display name mentions CURRENTDATA while the column is DEFERPREP; the property and
        /// enum follow the column name.
        /// </summary>
        [GlobalizedCategory("Additional Fields")]
        [GlobalizedName("CURRENTDATA option "), SqlFilterColumn("DEFERPREP"), PropertyOrder(12)]
		public DeferprepEnum Deferprep { 
			get { return deferprep; }
			set { deferprep = value; }
		}
		DeferprepEnum deferprep = DeferprepEnum.Any;

        [GlobalizedCategory("Additional Fields")]
        [GlobalizedName("Source of the package"), SqlFilterColumn("REMOTE"), PropertyOrder(19)]
		public RemoteEnum Remote { 
			get { return remote; }
			set { remote = value; }
		}
		RemoteEnum remote = RemoteEnum.Any;


        [GlobalizedCategory("Additional Fields")]
        [GlobalizedName("Version"), SqlFilterColumn("VERSION", "LOWER(VERSION)"),PropertyOrder(3)]
		public StringFilterInfo Version { get { return version; } }
		readonly StringFilterInfo version = new StringFilterInfo();

        [GlobalizedCategory("Additional Fields")]
        [GlobalizedName("DEGREE option"), SqlFilterColumn("DEGREE"), PropertyOrder(13)]
		public DegreeEnum Degree { 
			get { return degree; }
			set { degree = value; }
		}
		DegreeEnum degree = DegreeEnum.Any;


        [GlobalizedCategory("Additional Fields")]
        [GlobalizedName("Group Member"),SqlFilterColumn("GROUP_MEMBER", "LOWER(GROUP_MEMBER)"),PropertyOrder(17)]
		public StringFilterInfo GroupMember { get { return groupMember; } }
		readonly StringFilterInfo groupMember = new StringFilterInfo();


        [GlobalizedCategory("Additional Fields")]
        [GlobalizedName("DYNAMICRULES option "), SqlFilterColumn("DYNAMICRULES"), PropertyOrder(14)]
		public DynamicrulesEnum Dynamicrules { 
			get { return dynamicrules; }
			set { dynamicrules = value; }
		}
		DynamicrulesEnum dynamicrules = DynamicrulesEnum.Any;

        [GlobalizedCategory("Additional Fields")]
        [GlobalizedName("REOPT option"), SqlFilterColumn("REOPTVAR"), PropertyOrder(15)]
		public ReoptvarEnum Reoptvar { 
			get { return reoptvar; }
			set { reoptvar = value; }
		}
		ReoptvarEnum reoptvar = ReoptvarEnum.Any;

        [GlobalizedCategory("Additional Fields")]
        [GlobalizedName("KEEPDYNAMIC option"), SqlFilterColumn("KEEPDYNAMIC"), PropertyOrder(16)]
		public KeepdynamicEnum Keepdynamic { 
			get { return keepdynamic; }
			set { keepdynamic = value; }
		}
		KeepdynamicEnum keepdynamic = KeepdynamicEnum.Any;

        [GlobalizedCategory("Additional Fields")]
        [GlobalizedName("Type"), SqlFilterColumn("TYPE"), PropertyOrder(20)]
		public TypeEnum Type { 
			get { return type; }
			set { type = value; }
		}
		TypeEnum type = TypeEnum.Any;

        /// <summary>
        /// Unlike the other columns, Timestamp and BindTime are given in mixed case and with a
        /// single form, and they use DateTimeFilterInfo instead of StringFilterInfo.
        /// </summary>
        [GlobalizedCategory("Additional Fields")]
        [GlobalizedName("Timestamp"), SqlFilterColumn("Timestamp"),PropertyOrder(21)]
        public DateTimeFilterInfo TimeStamp { get { return timeStamp; } }
		readonly DateTimeFilterInfo timeStamp = new DateTimeFilterInfo();


        [GlobalizedCategory("Additional Fields")]
        [GlobalizedName("Bind Time"), SqlFilterColumn("BindTime"),PropertyOrder(22)]
        public DateTimeFilterInfo BindTime { get { return bindTime; } }
		readonly DateTimeFilterInfo bindTime = new DateTimeFilterInfo();
        #endregion

        /// <summary>
        /// Supplies the column for the object name itself, which has no property here; the result
        /// depends on the inherited CaseSensitive flag.
        /// </summary>
        protected override string GetColumnName()
        {
            // With CaseSensitive false the name is compared as LOWER(Name), matching the
            // lower-cased forms given for the string columns above.
            return (CaseSensitive ? ("Name") : ("LOWER(Name)"));
        }

        #region Enums
        /// <summary>
        /// Every enum here is marked Flags with Any = 0 and other members on separate powers of
        /// two, so several choices can be combined; for example Yes | No is 4 | 2 = 6 and selects
        /// packages whose VALID is 'Y' or 'N'.
        /// </summary>
        [Serializable(), Flags()]
		public enum ValidEnum
		{
			/// <summary>
			/// Any carries no SqlLiteral because it stands for no restriction rather than a column
			/// value.
			/// </summary>
			[GlobalizedName("Any")] Any = 0,
			/// <summary>
			/// The member names AlterChangedYes and AlterChangedNo do not match their display
			/// texts; what is matched is the SqlLiteral, 'A' here and 'H' below.
			/// </summary>
			[GlobalizedName("ALTER changed description, but do not invalidate the package"), SqlLiteral("'A'")] AlterChangedYes = 1,
            [GlobalizedName("No"), SqlLiteral("'N'")] No = 2,
			[GlobalizedName("Yes"), SqlLiteral("'Y'")] Yes = 4,
			[GlobalizedName("ALTER changed description and invalidate the package"), SqlLiteral("'H'")] AlterChangedNo = 8,
		}

		[Serializable(), Flags()]
		public enum OperativeEnum
		{
			[GlobalizedName("Any")] Any = 0,
            [GlobalizedName("Yes (package can be allocated)"), SqlLiteral("'Y'")] Yes = 1,
            [GlobalizedName("No (explicit BIND or REBIND is required)"), SqlLiteral("'N'")] No = 2,
		}

		[Serializable(), Flags()]
		public enum IsolationEnum
		{
			[GlobalizedName("Any")] Any = 0,
			/// <summary>
			/// NS maps to a single blank literal, so "Not specified" matches rows whose ISOLATION
			/// holds a space rather than rows where it is null.
			/// </summary>
			[GlobalizedName("Not specified"), SqlLiteral("' '")] NS = 1,
			[GlobalizedName("Repeatable Read"), SqlLiteral("'R'")] RR = 2,
			[GlobalizedName("Cursor Stability"), SqlLiteral("'S'")] CS = 4,
			[GlobalizedName("Read Stability"), SqlLiteral("'T'")] RS = 8,
            [GlobalizedName("Uncommitted Read"), SqlLiteral("'U'")] UR = 16,
		}		
		
		[Serializable(), Flags()]
		public enum ReleaseEnum
		{
			[GlobalizedName("Any")] Any = 0,
			[GlobalizedName("Not specified"), SqlLiteral("' '")] NS = 1,
			[GlobalizedName("COMMIT"), SqlLiteral("'C'")] Commit = 2,
			[GlobalizedName("DEALLOCATE"), SqlLiteral("'D'")] Deallocate = 4,
		}		
		
		[Serializable(), Flags()]
		public enum ExplainEnum
		{
			[GlobalizedName("Any")] Any = 0,
			[GlobalizedName("No"), SqlLiteral("'N'")] No = 1,
			[GlobalizedName("Yes"), SqlLiteral("'Y'")] Yes = 2,
		}

		[Serializable(), Flags()]
		public enum HostlangEnum
		{
			[GlobalizedName("Any")] Any = 0,
			/// <summary>
			/// Blank HOSTLANG is shown as one choice covering both remotely bound packages and
			/// triggers.
			/// </summary>
			[GlobalizedName("Remotely bound orTrigger"), SqlLiteral("' '")] RemotelyBound = 1,
			[GlobalizedName("C++"), SqlLiteral("'4'")] C_plus_plus = 2,
			[GlobalizedName("Assembler"), SqlLiteral("'B'")] Assembler = 4,
			[GlobalizedName("OS/VS COBOL"), SqlLiteral("'C'")] Cobol = 8,
			[GlobalizedName("C"), SqlLiteral("'D'")] C = 16,
			[GlobalizedName("Fortran"), SqlLiteral("'F'")] Fortran = 32,
			[GlobalizedName("PL/I "), SqlLiteral("'P'")] PL_I = 64,
			[GlobalizedName("VS COBOL II "), SqlLiteral("'2'")] VS_Cobol = 128,
			[GlobalizedName("IBM COBOL "), SqlLiteral("'3'")] IBM_Cobol = 256,
		}		
		
		[Serializable(), Flags()]
		public enum DeferprepEnum
		{
			[GlobalizedName("Any")] Any = 0,
			[GlobalizedName("Not required for ambiguous cursors"), SqlLiteral("'B'")] NotRequired = 1,
			[GlobalizedName("Required for ambiguous cursors"), SqlLiteral("'C'")] Required = 2,
			[GlobalizedName("Required for all cursors"), SqlLiteral("'A'")] RequeredForAll = 4,
            [GlobalizedName("CURRENTDATA option was not available "), SqlLiteral("''")] NotAvailable = 8,
		}		
		
		[Serializable(), Flags()]
		public enum RemoteEnum
		{
			[GlobalizedName("Any")] Any = 0,
			[GlobalizedName("Copied "), SqlLiteral("'K'")] Copied = 1,
			[GlobalizedName("Copied with the OPTIONS"), SqlLiteral("'L'")] Copied_With_OPTIONS = 2,
			[GlobalizedName("Created by BIND COPY"), SqlLiteral("'C'")] Created_BIND_COPY = 4,
			[GlobalizedName("Created by BIND COPY with OPTIONS "), SqlLiteral("'D'")] Created_BIND_COPY_OPTIONS = 8,
			[GlobalizedName("Locally bound"), SqlLiteral("'N'")] LocallyBound = 16,
			[GlobalizedName("Remotely bound"), SqlLiteral("'Y'")] RemotelyBound = 32,
		}		
		
		[Serializable(), Flags()]
		public enum DegreeEnum
		{
			[GlobalizedName("Any")] Any = 0,
			/// <summary>
			/// The DEGREE_1 literal is padded with trailing spaces to three characters, the same
			/// width as 'ANY'.
			/// </summary>
			[GlobalizedName("DEGREE(1)"), SqlLiteral("'1  '")] DEGREE_1 = 1,
			[GlobalizedName("DEGREE(ANY) "), SqlLiteral("'ANY'")] DEGREE_ANY = 2,
			// names the DB2 plug-in uses
			Default,
			None,
		}		
		
		[Serializable(), Flags()]
		public enum DynamicrulesEnum
		{
			[GlobalizedName("Any")] Any = 0,
			[GlobalizedName("Not specified"), SqlLiteral("' '")] NotSpecified = 1,
			[GlobalizedName("BIND"), SqlLiteral("'B'")] BIND = 2,
			[GlobalizedName("RUN"), SqlLiteral("'R'")] RUN = 4    ,
			[GlobalizedName("DEFINEBIND"), SqlLiteral("'D'")] DEFINEBIND = 8,
			[GlobalizedName("DEFINERUN"), SqlLiteral("'E'")] DEFINERUN = 16,
			[GlobalizedName("INVOKEBIND"), SqlLiteral("'H'")] INVOKEBIND = 32,
            [GlobalizedName("INVOKERUN"), SqlLiteral("'I'")] INVOKERUN = 64,
		}

		[Serializable(), Flags()]
		public enum ReoptvarEnum
		{
			[GlobalizedName("Any")] Any = 0,
            [GlobalizedName("REOPT(NONE)"), SqlLiteral("'N'")] NONE = 1,
            [GlobalizedName("REOPT(ALWAYS)"), SqlLiteral("'Y'")] ALWAYS = 2,
			[GlobalizedName("REOPT(ONCE)"), SqlLiteral("'1'")] ONCE = 4,
		}		
		
		[Serializable(), Flags()]
		public enum KeepdynamicEnum
		{
			[GlobalizedName("Any")] Any = 0,
			[GlobalizedName("KEEPDYNAMIC(NO)"), SqlLiteral("'N'")] No = 1,
			[GlobalizedName("KEEPDYNAMIC(YES)"), SqlLiteral("'Y'")] Yes = 2,
		}		
		
		[Serializable(), Flags()]
		public enum TypeEnum
		{
			[GlobalizedName("Any")] Any = 0,
			/// <summary>
			/// Package and Trigger both sit in the TYPE column; a plain package is the blank
			/// literal.
			/// </summary>
			[GlobalizedName("Package"), SqlLiteral("' '")] Package = 1,
			[GlobalizedName("Trigger"), SqlLiteral("'T'")] Trigger = 2,
			[GlobalizedName("Native SQL"), SqlLiteral("'N'")] NativeSQL = 4,
		}
		#endregion

        #region Cloning
        /// <summary>
        /// Creates a new object that is a copy of the current instance. Cloning
        /// the object does a deep copy of all member objects.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public override object Clone()
        {
            // Delegates to the copy constructor, so what Clone copies is exactly what that
            // constructor assigns.
            return new PackageFilterInfo(this);
        }

        /// <summary>
        /// Reuses the base hash only, so the package fields compared in Equals do not change it;
        /// objects that differ only in those fields share a hash code, which hashing allows.
        /// </summary>
        override public int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Determines whether the specified System.Object is equal to the current System.Object.
        /// </summary>
        /// <param name="obj">The System.Object to compare with the current System.Object.</param>
        /// <returns>
        /// true if the specified System.Object is equal to the current System.Object; otherwise, false.
        /// </returns>
        public override bool Equals(Object obj)
        {
            // The base comparison runs first, so base-class criteria must match before any package
            // field is looked at.
            if (!base.Equals(obj))
                return false;
            // The as-cast yields null for any object that is not a PackageFilterInfo, which then
            // counts as unequal.
            PackageFilterInfo o = obj as PackageFilterInfo;
            if (o == null)
                return false;
            // Compares every filter field: the StringFilterInfo and DateTimeFilterInfo fields
            // through their own Equals, the enum fields by flag value. The chain stops at the
            // first mismatch.
            return
                this.collid.Equals(o.collid) &&
                this.owner.Equals(o.owner) &&
                this.qualifier.Equals(o.qualifier) &&
                this.valid.Equals(o.valid) &&
                this.operative.Equals(o.operative) &&
                this.validate.Equals(o.validate) &&
                this.isolation.Equals(o.isolation) &&
                this.release.Equals(o.release) &&
                this.explain.Equals(o.explain) &&
                this.hostlang.Equals(o.hostlang) &&
                this.deferprep.Equals(o.deferprep) &&
                this.remote.Equals(o.remote) &&
                this.version.Equals(o.version) &&
                this.degree.Equals(o.degree) &&
                this.groupMember.Equals(o.groupMember) &&
                this.dynamicrules.Equals(o.dynamicrules) &&
                this.reoptvar.Equals(o.reoptvar) &&
                this.keepdynamic.Equals(o.keepdynamic) &&
                this.timeStamp.Equals(o.timeStamp) &&
                this.bindTime.Equals(o.bindTime) &&
                this.type.Equals(o.type);
        }

        /// <summary>
        /// Field initializers give every filter object a fresh instance and every enum Any, so a
        /// new filter starts with no package criteria.
        /// </summary>
        public PackageFilterInfo()
        {

        }

        /// <summary>
        /// Copy constructor.  Initializes a new instance of the PackageFilterInfo
        /// class to be a deep copy of the provided PackageFilterInfo.
        /// </summary>
        /// <param name="copy">The PackageFilterInfo that is to be copied.</param>
        public PackageFilterInfo(PackageFilterInfo copy)
            : base(copy)
        {

            // The reference-typed filters are cloned rather than shared; otherwise editing the
            // copy's criteria would also change the original. Each field first gets the instance
            // from its initializer, which these assignments then replace.
            this.collid = (StringFilterInfo)copy.collid.Clone();
            this.owner = (StringFilterInfo)copy.owner.Clone();
            this.qualifier = (StringFilterInfo)copy.qualifier.Clone();
            // Enum fields are value types, so plain assignment already gives the copy its own
            // value.
            this.valid = copy.valid;
            this.operative = copy.operative;
            this.validate = (StringFilterInfo)copy.validate.Clone();
            this.isolation = copy.isolation;
            this.release = copy.release;
            this.explain = copy.explain;
            this.hostlang = copy.hostlang;
            this.deferprep = copy.deferprep;
            this.remote = copy.remote;
            this.version = (StringFilterInfo)copy.version.Clone();
            this.degree = copy.degree;
            this.groupMember = (StringFilterInfo)copy.groupMember.Clone();
            this.dynamicrules = copy.dynamicrules;
            this.reoptvar = copy.reoptvar;
            this.keepdynamic = copy.keepdynamic;
            this.type = copy.type;
            // The two time filters are cloned like the string filters and cast back to
            // DateTimeFilterInfo.
            this.timeStamp = (DateTimeFilterInfo)copy.timeStamp.Clone();
            this.bindTime = (DateTimeFilterInfo)copy.bindTime.Clone();
        }

        /// <summary>
        /// State constructor.  Reconstitutes the filter from the info saved
        /// by the system.
        /// </summary>
        /// <param name="sinfo">Serialization information</param>
        /// <param name="sc">Streaming context</param>
        public PackageFilterInfo(SerializationInfo sinfo, StreamingContext sc)
        {
            // The base parameterless constructor and the field initializers have already run, so
            // every filter object exists and every enum is Any before
            // ModuleSettings.CustomDeserializer receives this instance together with the saved
            // info.
            ModuleSettings.CustomDeserializer(this, sinfo, sc);
        }


        /// <summary>
        /// Hands the whole instance to ModuleSettings.CustomSerializer; the state constructor above
        /// reads it back through ModuleSettings.CustomDeserializer, so the two calls must stay in
        /// step.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            ModuleSettings.CustomSerializer(this, info, context);
        }
        #endregion
    }
}
