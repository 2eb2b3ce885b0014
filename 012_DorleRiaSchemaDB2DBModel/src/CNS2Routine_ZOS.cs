/*
 * Models the bind and runtime options of a DB2 for z/OS routine on top of CNS2Routine, and decides
 * how two states of the same routine differ. NeedAlterTo and NeedRecreateTo each ask the base
 * class first and only then compare z/OS-specific state. For alter that state is option values;
 * for recreate it is nativeness, return-type shape, parameter shapes, CCSIDs, PARAMETER VARCHAR
 * and DEBUG MODE. The effective parameter encoding is ParameterCCSID or, when that is None, the
 * encoding of the first scalar parameter that has one. CheckProperties resets options that do not
 * apply to a routine kind, and CopyTo transfers the option fields to another instance of this
 * type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml.Serialization;

using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
	/// <summary>
	/// Serialized through the data contract, so only fields marked DataMember travel. KnownType
	/// lets CNS2Parameter_ZOS instances appear where base parameter types are declared.
	/// </summary>
	[DataContract]
	[KnownType(typeof(CNS2Parameter_ZOS))]
	public abstract class CNS2Routine_ZOS : CNS2Routine
	{
		[DataMember]
		private string m_sCollId;
		[DataMember]
		private string m_sWLMEnvironment;
		[DataMember]
		private bool m_bWLMEnvNested;
		[DataMember]
		private int m_nAsuTime;
		[DataMember]
		private bool m_bStayingResident;
		[DataMember]
		private SecurityInd m_indSecurity;
		[DataMember]
		private string m_sRunOptions;
		/// <summary>
		/// -1 marks an unset failure limit. CheckProperties writes the same -1 back for SQL
		/// functions, and NeedAlterTo treats any change of this value as alterable.
		/// </summary>
		[DataMember]
		private short m_nMaxFailures = -1;
		[DataMember]
		private bool m_bNative;
		/// <summary>
		/// Starts true. Neither NeedAlterTo nor NeedRecreateTo reads it, so toggling Active alone
		/// never asks for an alter or recreate at this level.
		/// </summary>
		[DataMember]
		private bool m_bActive = true;
		[DataMember]
		private bool m_bAutonomous;
		/// <summary>
		/// NULL means no DEBUG MODE was given. NeedRecreateTo and zOSNativeSQLDropRequired react
		/// only when this side is DISABLE and the other side is not.
		/// </summary>
		[DataMember]
		private DebugModeInd m_eDebugMode = DebugModeInd.NULL;
		[DataMember]
		private DynamicRulesInd m_eDynamicRules;
		[DataMember]
		private IsolationInd m_eIsolation;
		[DataMember]
		private DB2ZOSEnvironment.ReleaseInd m_eReleaseAt;
		[DataMember]
		private UpdateClause m_eUpdateClause;
		[DataMember]
		private bool m_bKeepDynamic;
		[DataMember]
		private ImmedWriteInd m_eImmediateWrite;
		[DataMember]
		private bool m_bExplain;
		[DataMember]
		private DB2ZOSEnvironment.DeferPrepareInd m_eDeferPrepare;
		[DataMember]
		private bool m_bCurrentData;
		[DataMember]
		private bool m_bValidateOnBind;
		[DataMember]
		private string m_sDecimal;
		[DataMember]
		private string m_sDynamicResult;
		[DataMember]
		private string m_sPackageOwner;
		[DataMember]
		private string m_sPackagePath;
		[DataMember]
		private string m_sQualifier;
		[DataMember]
		private string m_sOptHint;
		[DataMember]
		private string m_sWlmDebug;
		[DataMember]
		private string m_sSqlPath;
		[DataMember]
		private string m_sVersion;
		/// <summary>
		/// Undefined, with its alias Unknown, is grouped with NULTERM when NeedRecreateTo checks
		/// for a switch to or from STRUCTURE.
		/// </summary>
		[DataMember]
		private ParameterVarcharInd m_indParameterVarchar = ParameterVarcharInd.Undefined;
		[DataMember]
		private ConcurrentAccessResolutionInd m_concurrentAccessRes;
		[DataMember]
		private QueryAccelerationInd m_queryAcceleration;
		[DataMember]
		private GetAccelArchiveInd m_getAccelArchive;
		[DataMember]
		private ConcentrateStatementsInd m_concentrateStatements;

		/// <summary>
		/// These enums default to a NULL member, so an option that was never set stays distinct
		/// from every real choice such as ISO or USA.
		/// </summary>
		[DataMember]
		private DateTimeFormat m_eDateFormat = DateTimeFormat.NULL;
		[DataMember]
		private DateTimeFormat m_eTimeFormat = DateTimeFormat.NULL;
		[DataMember]
		private ReoptVarInd m_eReopt = ReoptVarInd.NULL;
		[DataMember]
		private Rounding m_eRounding = Rounding.NULL;
		[DataMember]
		private ApplicationEncoding m_eAppEncoding = ApplicationEncoding.NULL;
		[DataMember]
		private SpecRegisters m_eSpecRegisters = SpecRegisters.NULL;
		[DataMember]
		private Degree m_eDegree = Degree.NULL;
		[DataMember]
		private WithWithOutYesNo m_eCommit = WithWithOutYesNo.NULL;
		[DataMember]
		private string m_sInline = string.Empty;
		/// <summary>
		/// Not a DataMember, so it is outside the data contract, and CopyTo does not transfer it.
		/// It is exposed internally through TempTables as a map from a string key to a list of
		/// strings.
		/// </summary>
		[NonSerialized]
		private readonly Dictionary<string, List<string>> m_TempTables = new Dictionary<string, List<string>>();
		/// <summary>
		/// Defaults to 1. It is serialized, but this class neither compares nor copies it.
		/// </summary>
		[DataMember]
		private int _versionsCount = 1;
		[DataMember]
		private bool m_bBusinessTimeSensitive = true;
		[DataMember]
		private bool m_bSystemTimeSensitive = true;
		[DataMember]
		private bool m_bArchiveSensitive = true;
		[DataMember]
		private CompatibilityLevel m_bApplCompat = CompatibilityLevel.Default;

		/// <summary>
		/// Unknown is an alias of None, so both names hold the value 0 and cannot be told apart
		/// once stored.
		/// </summary>
		public enum SecurityInd
		{
			None,
			DB2,
			USER,
			DEFINER,
			Unknown = None,
		}

		public enum UpdateClause
		{
			REQUIRED,
			OPTIONAL,
			NULL,
		}

		public enum ApplicationEncoding
		{
			ASCII,
			EBCDIC,
			UNICODE,
			NULL,
			USA = 4,
		}

		public enum DateTimeFormat
		{
			ISO,
			USA,
			LOCAL,
			EUR,
			JIS,
			NULL,
		}

		public enum DebugModeInd
		{
			ALLOW,
			DISABLE,
			DISALLOW,
			NULL,
		}

		public enum SpecRegisters
		{
			INHERIT,
			DEFAULT,
			NULL
		}

		public enum Degree
		{
			ANY,
			ONE,
			NULL,
		}

		public enum WithWithOutYesNo
		{
			WITHOUT,
			WITH,
			YES,
			NO,
			NULL
		}

		public enum ParameterVarcharInd
		{
			Undefined,
			NULTERM,
			STRUCTURE,
			Unknown = Undefined,
		}

		/// <summary>
		/// Unknown aliases Default, so an unrecognized level and the default level are the same
		/// value.
		/// </summary>
		public enum CompatibilityLevel
		{
			Default,
			V10R1,
			V11R1,
			Unknown = Default,
		}

		// PROPERTIES
		[PropertyCompare]
		public bool Secured { get; set; }

		[PropertyCompare]
		public UpdateClause UpdateClauses
		{
			get { return m_eUpdateClause; }
			set { m_eUpdateClause = value; }
		}

	/// <summary>
	/// Returns true as soon as the base class reports an alter. Otherwise it hands newState, cast
	/// to CNS2Routine_ZOS, to the private overload for the z/OS-specific comparison.
	/// </summary>
	public override bool NeedAlterTo(ICNSNode newState)
	{
		if (base.NeedAlterTo(newState))
			return true;
		return NeedAlterTo(newState as CNS2Routine_ZOS);
	}

		private bool NeedAlterTo(CNS2Routine_ZOS oSecond)
		{
			// A single differing option is enough. Strings compare by value, so Version cannot
			// differ just because one side is "" and the other null, since its setter stores "" as
			// null. The other string setters store values as given, so "" versus null counts as a
			// difference for them. CollId is compared through its mapping getter.
			if (CollId != oSecond.CollId ||
				WLMEnvironment != oSecond.WLMEnvironment ||
				WLMEnvNested != oSecond.WLMEnvNested ||
				AsuTime != oSecond.AsuTime ||
				StayingResident != oSecond.StayingResident ||
				CommitOnReturn != oSecond.CommitOnReturn ||
				Security != oSecond.Security ||
				RunOptions != oSecond.RunOptions ||
				MaxFailures != oSecond.MaxFailures ||
				PackagePath != oSecond.PackagePath ||
				Decimals != oSecond.Decimals ||
				DynamicResult != oSecond.DynamicResult ||
				PackageOwner != oSecond.PackageOwner ||
				Qualifiers != oSecond.Qualifiers ||
				OptHint != oSecond.OptHint ||
				WlmDebug != oSecond.WlmDebug ||
				SqlPath != oSecond.SqlPath ||
				UpdateClauses != oSecond.UpdateClauses ||
				DateFormat != oSecond.DateFormat ||
				TimeFormat != oSecond.TimeFormat ||
				DebugMode != oSecond.DebugMode ||
				Reopt != oSecond.Reopt ||
				DynamicRules != oSecond.DynamicRules ||
				ValidateOnBind != oSecond.ValidateOnBind ||
				Roundings != oSecond.Roundings ||
				Isolation != oSecond.Isolation ||
				AppEncode != oSecond.AppEncode ||
				ReleaseAt != oSecond.ReleaseAt ||
				SpecialRegisters != oSecond.SpecialRegisters ||
				Degrees != oSecond.Degrees ||
				KeepDynamic != oSecond.KeepDynamic ||
				ImmediateWrite != oSecond.ImmediateWrite ||
				Explain != oSecond.Explain ||
				Commit != oSecond.Commit ||
				DeferPrepare != oSecond.DeferPrepare ||
				CurrentData != oSecond.CurrentData ||
				Version != oSecond.Version ||
				Secured != oSecond.Secured ||
				BusinessTimeSensitive != oSecond.BusinessTimeSensitive ||
				SystemTimeSensitive != oSecond.SystemTimeSensitive ||
				ArchiveSensitive != oSecond.ArchiveSensitive ||
				ApplCompat != oSecond.ApplCompat ||
				Autonomous != oSecond.Autonomous ||
				ConcurrentAccessResolution != oSecond. ConcurrentAccessResolution ||
				ConcentrateStatements != oSecond.ConcentrateStatements)
			{
				return true;
			}
			// Parameter CCSIDs count here unless the CompareTypesOnly setting is on;
			// NeedRecreateTo runs the same check under the same setting.
			if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.CompareTypesOnly) && DifferentParameterCCSIDs(oSecond))
				return true;
			// External action is compared only for scalar and table functions, matching
			// CheckProperties, which clears HasExternalAction for the other non-package kinds.
			if (FunctionType == FunctionTypeInd.Scalar || FunctionType == FunctionTypeInd.Table)
			{
				if (HasExternalAction != oSecond.HasExternalAction)
				{
					return true;
				}
			}
			return false;
		}

	/// <summary>
	/// Same pattern as NeedAlterTo: a base-class recreate wins, otherwise the z/OS-specific
	/// overload decides.
	/// </summary>
	public override bool NeedRecreateTo(ICNSNode newState)
	{
		if (base.NeedRecreateTo(newState))
			return true;
		return NeedRecreateTo(newState as CNS2Routine_ZOS);
	}

		/// <summary>
		/// The checks run in order and the first hit returns true. They cover a nativeness flip for
		/// SQL routines, then native parameter shape or non-native return-type shape, then FENCED
		/// and parameter CCSID. Last come a PARAMETER VARCHAR switch involving STRUCTURE and DEBUG
		/// MODE leaving DISABLE.
		/// </summary>
		private bool NeedRecreateTo(CNS2Routine_ZOS oSecond)
		{
			if (Language == LanguageInd.SQL)
			{
				// XOR is true only when exactly one side is native, for example true here and
				// false on the other side.
				if (Native ^ oSecond.Native)
					return true;
			}

			// The branch follows this side's Native flag only; the other side's flag matters
			// solely through the SQL-language check above.
			if (Native)
			{
				if (zOSNativeSQLDropRequired(oSecond))
					return true;
			}
			else
			{
				// A non-native routine must keep its return type's locator flag and its cast-from
				// data type. Encodings count only when CompareTypesOnly is off, and because &&
				// binds tighter than ||, each encoding test is paired with its own setting check.
				if (ReturnType.AsLocator != oSecond.ReturnType.AsLocator ||
				    ReturnType.Encoding != oSecond.ReturnType.Encoding && !RootManager.PLSettings.GetBoolean(PlOptionIdx.CompareTypesOnly) ||
				    !ReturnTypeCastFrom.Datatype.IsEquals(oSecond.ReturnTypeCastFrom.Datatype, RootManager.Mapper) ||
				    ReturnTypeCastFrom.Encoding != oSecond.ReturnTypeCastFrom.Encoding && !RootManager.PLSettings.GetBoolean(PlOptionIdx.CompareTypesOnly))
				{
					return true;
				}
			}

			if (Fenced != oSecond.Fenced)
				return true;

			if (DifferentParameterCCSIDs(oSecond) && !RootManager.PLSettings.GetBoolean(PlOptionIdx.CompareTypesOnly))
				return true;

			// Together with the next block this makes the rule symmetric: recreate when exactly
			// one side is STRUCTURE and the other is Undefined or NULTERM. For example, NULTERM to
			// STRUCTURE returns true, while STRUCTURE to STRUCTURE or Undefined to NULTERM does
			// not.
			if (ParameterVarchar == ParameterVarcharInd.Undefined || ParameterVarchar == ParameterVarcharInd.NULTERM)
			{
				if (oSecond.ParameterVarchar == ParameterVarcharInd.STRUCTURE)
				{
					return true;
				}
			}

			if (oSecond.ParameterVarchar == ParameterVarcharInd.Undefined || oSecond.ParameterVarchar == ParameterVarcharInd.NULTERM)
			{
				if (ParameterVarchar == ParameterVarcharInd.STRUCTURE)
				{
					return true;
				}
			}

			// Leaving DISABLE forces a recreate for every routine reaching this point, native or
			// not.
			if (DebugMode == DebugModeInd.DISABLE && oSecond.DebugMode != DebugModeInd.DISABLE)
				return true;
			return false;
		}

	public override IEnumerable<ICNSNode> References
	{
		get
		{
			// A package exposes only those base references whose item type is
			// OraApexComponentReference; every other routine passes the base list through
			// unchanged.
			if (ItemType == SQLObject.DB2PopularPackage)
			{
				return base.References.Where(n => n.ItemType == SQLObject.OraApexComponentReference);
			}
			return base.References;
		}
	}

		/// <summary>
		/// Decides whether a native SQL routine must be dropped and recreated. Any one of these is
		/// enough: no other state, leaving DEBUG MODE DISABLE, a different parameter count, or a
		/// positional parameter pair whose type or size detail differs.
		/// </summary>
		private bool zOSNativeSQLDropRequired(CNS2Routine_ZOS oSecond)
		{
			// A null other state counts as requiring a drop.
			if (oSecond == null)
				return true;

			// we cant alter that until [PK31241] Enhance DB2 NATIVE SQL functions and procedures to support DEBUG MODE fixed in transformation
			if (DebugMode == DebugModeInd.DISABLE && oSecond.DebugMode != DebugModeInd.DISABLE)
				return true;

			// If the count of parameters is not the same
			if (Parameters.Count != oSecond.Parameters.Count)
				return true;

			// Compares parameters.
			var parms = Parameters.Zip(oSecond.Parameters, (f, s) => new { FirstParm = f, SecondParm = s });
			// Zip pairs parameters by position, so reordering parameters of different types is a
			// difference. The count check above ensures that no parameter is left unpaired.
			foreach (var p in parms)
			{
				// Both casts assume every parameter in either list is a CNS2Parameter_ZOS.
				var parm = (CNS2Parameter_ZOS)p.FirstParm;
				var oParm = (CNS2Parameter_ZOS)p.SecondParm;
				// If it is not the same type
				if (!parm.Datatype.Compare(oParm.Datatype, ParentDatabase.Mapper))
				{
					return true;
				}
				// Family with precision and scale
				if (parm.Datatype.TypeInd == DataTypeInd.Decimal || parm.Datatype.TypeInd == DataTypeInd.Numeric || parm.Datatype.TypeInd == DataTypeInd.TimeStamp || parm.Datatype.TypeInd == DataTypeInd.DayTimeInterval || parm.Datatype.TypeInd == DataTypeInd.YearMonthInterval)
				{
					// For decimal, numeric, timestamp and interval types the Custom detail must
					// match exactly. An equal pair skips straight to the next pair.
					if (parm.Datatype.Custom.Equals(oParm.Datatype.Custom))
						continue;
					return true;
				}
				// if CHAR or a GRAPHIC family - need actual parm length
				if (parm.Datatype.TypeInd == DataTypeInd.GraphicRange)
				{
					// Only graphic-range types get this extra Custom check; any other type that
					// passed the Datatype comparison is accepted as is.
					if (!parm.Datatype.Custom.Equals(oParm.Datatype.Custom))
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Compares the effective parameter encodings of both routines. Example: this side has
		/// ParameterCCSID None and its first scalar parameter uses encoding A, while the other side
		/// declares encoding B, so the result is true. If neither side has any encoding, both
		/// resolve to None and the result is false.
		/// </summary>
		private bool DifferentParameterCCSIDs(CNS2Routine_ZOS oSecond)
		{
			// get app encoding
			DB2EncodingInd appEncoding = ParameterCCSID;
			DB2EncodingInd oSecondAppEncoding = oSecond.ParameterCCSID;
			if (appEncoding == DB2EncodingInd.None)
				appEncoding = GetEncodingFromParameters(this);
			if (oSecondAppEncoding == DB2EncodingInd.None)
				oSecondAppEncoding = GetEncodingFromParameters(oSecond);
			return appEncoding != oSecondAppEncoding;
		}

		/// <summary>
		/// Returns None when no parameter qualifies, including when the routine has no parameters.
		/// </summary>
		private DB2EncodingInd GetEncodingFromParameters(CNS2Routine_ZOS routine)
		{
			var retVal = DB2EncodingInd.None;
			foreach (CNS2Parameter_ZOS p in routine.Parameters)
			{
				// Table-like, DB2UDT and ROWTYPE parameters are skipped. The first remaining
				// parameter with a non-None encoding wins, so later parameters with another
				// encoding are never considered.
				if (!p.IsTableLike && p.Datatype.TypeInd != DataTypeInd.DB2UDT && p.Datatype.TypeInd != DataTypeInd.ROWTYPE && p.Encoding != DB2EncodingInd.None)
				{
					retVal = p.Encoding;
					break;
				}
			}
			return retVal;
		}


		[PropertyCompare]
		public DateTimeFormat DateFormat
		{
			get { return m_eDateFormat; }
			set { m_eDateFormat = value; }
		}

		[PropertyCompare]
		public DateTimeFormat TimeFormat
		{
			get { return m_eTimeFormat; }
			set { m_eTimeFormat = value; }
		}

		[PropertyCompare]
		public DebugModeInd DebugMode
		{
			get { return m_eDebugMode; }
			set { m_eDebugMode = value; }
		}

		[PropertyCompare]
		public ReoptVarInd Reopt
		{
			get { return m_eReopt; }
			set { m_eReopt = value; }
		}

		[PropertyCompare]
		public DynamicRulesInd DynamicRules
		{
			get { return m_eDynamicRules; }
			set { m_eDynamicRules = value; }
		}

		[PropertyCompare]
		public bool ValidateOnBind
		{
			get { return m_bValidateOnBind; }
			set { m_bValidateOnBind = value; }
		}

		[PropertyCompare]
		public Rounding Roundings
		{
			get { return m_eRounding; }
			set { m_eRounding = value; }
		}

		[PropertyCompare]
		public IsolationInd Isolation
		{
			get { return m_eIsolation; }
			set { m_eIsolation = value; }
		}

		[PropertyCompare]
		public ApplicationEncoding AppEncode
		{
			get { return m_eAppEncoding; }
			set { m_eAppEncoding = value; }
		}

		[PropertyCompare]
		public DB2ZOSEnvironment.ReleaseInd ReleaseAt
		{
			get { return m_eReleaseAt; }
			set { m_eReleaseAt = value; }
		}

		[PropertyCompare]
		public SpecRegisters SpecialRegisters
		{
			get { return m_eSpecRegisters; }
			set { m_eSpecRegisters = value; }
		}

		[PropertyCompare]
		public Degree Degrees
		{
			get { return m_eDegree; }
			set { m_eDegree = value; }
		}

		[PropertyCompare]
		public bool KeepDynamic
		{
			get { return m_bKeepDynamic; }
			set { m_bKeepDynamic = value; }
		}

		[PropertyCompare]
		public ImmedWriteInd ImmediateWrite
		{
			get { return m_eImmediateWrite; }
			set { m_eImmediateWrite = value; }
		}

		[PropertyCompare]
		public bool Explain
		{
			get { return m_bExplain; }
			set { m_bExplain = value; }
		}

		[PropertyCompare]
		public WithWithOutYesNo Commit
		{
			get { return m_eCommit; }
			set { m_eCommit = value; }
		}

		[PropertyCompare]
		public DB2ZOSEnvironment.DeferPrepareInd DeferPrepare
		{
			get { return m_eDeferPrepare; }
			set { m_eDeferPrepare = value; }
		}

		[PropertyCompare]
		public bool CurrentData
		{
			get { return m_bCurrentData; }
			set { m_bCurrentData = value; }
		}

		[PropertyCompare]
		public ConcurrentAccessResolutionInd ConcurrentAccessResolution
		{
			get { return m_concurrentAccessRes;  }
			set { m_concurrentAccessRes = value; }
		}

		[PropertyCompare]
		public QueryAccelerationInd QueryAcceleration
		{
			get { return m_queryAcceleration; }
			set { m_queryAcceleration = value; }
		}

		[PropertyCompare]
		public GetAccelArchiveInd GetAccelArchive
		{
			get { return  m_getAccelArchive;  }
			set { m_getAccelArchive = value; }
		}

		[PropertyCompare]
		public ConcentrateStatementsInd ConcentrateStatements
		{
			get { return  m_concentrateStatements;  }
			set { m_concentrateStatements = value; }
		}

		[PropertyCompare]
		public string Version
		{
			get { return m_sVersion; }
			// Storing "" as null makes a blank version and a missing version compare equal in
			// NeedAlterTo.
			set { m_sVersion = value == "" ? null : value; }
		}

		[PropertyCompare]
		public string Decimals
		{
			get { return m_sDecimal; }
			set { m_sDecimal = value; }
		}

		[PropertyCompare]
		public string DynamicResult
		{
			get { return m_sDynamicResult; }
			set { m_sDynamicResult = value; }
		}

		[PropertyCompare]
		public string PackageOwner
		{
			get { return m_sPackageOwner; }
			set { m_sPackageOwner = value; }
		}

		[PropertyCompare]
		public string PackagePath
		{
			get { return m_sPackagePath; }
			set { m_sPackagePath = value; }
		}

		[PropertyCompare]
		public string Qualifiers
		{
			get { return m_sQualifier; }
			set { m_sQualifier = value; }
		}

		[PropertyCompare]
		public string OptHint
		{
			get { return m_sOptHint; }
			set { m_sOptHint = value; }
		}

		/// <summary>
		/// This property has no PropertyCompare attribute, yet NeedAlterTo compares it explicitly.
		/// </summary>
		public string WlmDebug
		{
			get { return m_sWlmDebug; }
			set { m_sWlmDebug = value; }
		}

		[PropertyCompare]
		public string SqlPath
		{
			get { return m_sSqlPath; }
			set { m_sSqlPath = value; }
		}

		public string Inline
		{
			get { return m_sInline; }
			set { m_sInline = value; }
		}

		/// <summary>
		/// Selects the native branch of NeedRecreateTo. For SQL-language routines, a change of this
		/// flag alone forces recreation.
		/// </summary>
		public bool Native
		{
			get { return m_bNative; }
			set { m_bNative = value; }
		}

		public bool Active
		{
			get { return m_bActive; }
			set { m_bActive = value; }
		}

		[PropertyCompare]
		public bool BusinessTimeSensitive
		{
			get { return m_bBusinessTimeSensitive; }
			set { m_bBusinessTimeSensitive = value; }
		}

		[PropertyCompare]
		public bool SystemTimeSensitive
		{
			get { return m_bSystemTimeSensitive; }
			set { m_bSystemTimeSensitive = value; }
		}

		[PropertyCompare]
		public bool ArchiveSensitive
		{
			get { return m_bArchiveSensitive; }
			set { m_bArchiveSensitive = value; }
		}
		
		[PropertyCompare]
		public CompatibilityLevel ApplCompat
		{
			get { return m_bApplCompat; }
			set { m_bApplCompat = value; }
		}
		
		[PropertyCompare]
		public bool Autonomous
		{
			get { return m_bAutonomous; }
			set { m_bAutonomous = value;}
		}

		// extra
		[PropertyCompare]
		public string CollId
		{
			get {
             // When the stored collection id equals the name of the enclosing Package node, the
             // getter returns the name GetMapped gives for that node, so the id follows that
             // package's mapping. Any other stored value is returned as is, and the setter always
             // stores the raw value.
             NodeId curId = RealFullID.GetParent(SQLObject.Package);
            if (m_sCollId == curId.Name)
                return GetMapped(curId).Name;
            else
				return m_sCollId; }
			set { m_sCollId = value; }
		}

		[PropertyCompare]
		public string WLMEnvironment
		{
			get { return m_sWLMEnvironment; }
			set { m_sWLMEnvironment = value; }
		}

		[PropertyCompare]
		public bool WLMEnvNested
		{
			get { return m_bWLMEnvNested; }
			set { m_bWLMEnvNested = value; }
		}

		[PropertyCompare]
		public int AsuTime
		{
			get { return m_nAsuTime; }
			set { m_nAsuTime = value; }
		}

		[PropertyCompare]
		public bool StayingResident
		{
			get { return m_bStayingResident; }
			set { m_bStayingResident = value; }
		}

		[PropertyCompare]
		public SecurityInd Security
		{
			get { return m_indSecurity; }
			set { m_indSecurity = value; }
		}

		[PropertyCompare]
		public string RunOptions
		{
			get { return m_sRunOptions; }
			set { m_sRunOptions = value; }
		}

		[PropertyCompare]
		public ParameterVarcharInd ParameterVarchar
		{
			get { return m_indParameterVarchar; }
			set { m_indParameterVarchar = value; }
		}

		[PropertyCompare]
		public short MaxFailures
		{
			get { return m_nMaxFailures; }
			set { m_nMaxFailures = value; }
		}

		////// not saved
		internal Dictionary<string, List<string>> TempTables
		{
			get { return m_TempTables; }
		}

		public override DBInd DBType
		{
			get { return DBInd.DB2ZOS; }
		}

		public int VersionsCount { get { return _versionsCount; } set { _versionsCount = value; } }

		/// <summary>
		/// Copies the base state first, then stops silently if the target is not a CNS2Routine_ZOS.
		/// Each option to be transferred is listed by name, so a newly added field is not copied
		/// until a line is added for it here.
		/// </summary>
		public override void CopyTo(ICNSNode iNodeTarget)
		{
			base.CopyTo(iNodeTarget);

			var target = iNodeTarget as CNS2Routine_ZOS;
			if (target == null)
				return;

			// Fields are written directly and setters are bypassed, so CollId is copied raw rather
			// than through its mapping getter. The list also covers inherited fields such as
			// m_bCommitOnReturn, m_indProgramType and m_nCardinality.
			target.m_sCollId = m_sCollId;
			target.m_sWLMEnvironment = m_sWLMEnvironment;
			target.m_bWLMEnvNested = m_bWLMEnvNested;
			target.m_nAsuTime = m_nAsuTime;
			target.m_bStayingResident = m_bStayingResident;
			target.m_bCommitOnReturn = m_bCommitOnReturn;
			target.m_indProgramType = m_indProgramType;
			target.m_indSecurity = m_indSecurity;
			target.m_sRunOptions = m_sRunOptions;
			target.m_nCardinality = m_nCardinality;
			target.m_indParameterVarchar = m_indParameterVarchar;
			target.m_nMaxFailures = m_nMaxFailures;
			target.m_eDebugMode = m_eDebugMode;
			target.m_sPackagePath = m_sPackagePath;
			target.m_sDecimal = m_sDecimal;
			target.m_sDynamicResult = m_sDynamicResult;
			target.m_sPackageOwner = m_sPackageOwner;
			target.m_sQualifier = m_sQualifier;
			target.m_sOptHint = m_sOptHint;
			target.m_sWlmDebug = m_sWlmDebug;
			target.m_sSqlPath = m_sSqlPath;
			target.m_eUpdateClause = m_eUpdateClause;
			target.m_eDateFormat = m_eDateFormat;
			target.m_eTimeFormat = m_eTimeFormat;
			target.m_eReopt = m_eReopt;
			target.m_eDynamicRules = m_eDynamicRules;
			target.m_bValidateOnBind = m_bValidateOnBind;
			target.m_eRounding = m_eRounding;
			target.m_eIsolation = m_eIsolation;
			target.m_eAppEncoding = m_eAppEncoding;
			target.m_eReleaseAt = m_eReleaseAt;
			target.m_eSpecRegisters = m_eSpecRegisters;
			target.m_eDegree = m_eDegree;
			target.m_bKeepDynamic = m_bKeepDynamic;
			target.m_eImmediateWrite = m_eImmediateWrite;
			target.m_bExplain = m_bExplain;
			target.m_eCommit = m_eCommit;
			target.m_eDeferPrepare = m_eDeferPrepare;
			target.m_bCurrentData = m_bCurrentData;
			target.m_bNative = m_bNative;
			target.m_bActive = m_bActive;
			target.m_sVersion = m_sVersion;
			// Secured, the three time-sensitivity flags and ApplCompat go through their
			// properties, whose setters store the value unchanged.
			target.Secured = Secured;
			target.BusinessTimeSensitive = BusinessTimeSensitive;
			target.SystemTimeSensitive = SystemTimeSensitive;
			target.ArchiveSensitive = ArchiveSensitive;
			target.ApplCompat = ApplCompat;
			target.m_bAutonomous = m_bAutonomous;
			target.m_concurrentAccessRes = m_concurrentAccessRes;
			target.m_concentrateStatements = m_concentrateStatements;
		}

	/// <summary>
	/// Runs base validation and then both reports problems into lMessages and changes this
	/// routine's properties in place.
	/// </summary>
	public override void CheckProperties(List<string> lMessages)
	{
		base.CheckProperties(lMessages);

		// An SQL function takes none of the external-routine options, so they are reset to their
		// unset values: null strings, false flags, 0 counts, None indicators and MaxFailures -1.
		// Once both states have been checked, two SQL functions no longer differ on these options
		// in NeedAlterTo.
		if (Language == LanguageInd.SQL && ItemType == SQLObject.DB2PopularFunction)
		{
			CollId = null;
			WLMEnvironment = null;
			WLMEnvNested = false;
			AsuTime = 0;
			StayingResident = false;
			CommitOnReturn = false;
			ProgramType = ProgramTypeInd.None;
			Security = SecurityInd.None;
			DynamicResSets = 0;
			RunOptions = null;
			// Table functions keep their cardinality; every other SQL function has it reset to 0.
			if (FunctionType != FunctionTypeInd.Table)
				Cardinality = 0;
			MaxFailures = -1;
		}
		// Only reported, not corrected: a sourced function whose source name is null or empty gets
		// a message.
		if (ItemType == SQLObject.DB2PopularFunction && Sourced)
		{
			if (String.IsNullOrEmpty(SourceRoutine.Name))
				lMessages.Add("Function type is sourced but source name is undefined.");
		}
		// Packages get ParamsCount -1 and return early, so the HasExternalAction reset below never
		// applies to them.
		if (ItemType == SQLObject.DB2PopularPackage)
		{
			ParamsCount = -1;
			return;
		}

		if ((FunctionType != FunctionTypeInd.Scalar && FunctionType != FunctionTypeInd.Table))
		{
			HasExternalAction = false;
		}
	}

	/// <summary>
	/// True if any parameter is table-like or has a non-null TableLike name. An empty parameter
	/// list gives false.
	/// </summary>
	public bool HasTableLikeParms()
	{
		foreach (CNS2Parameter_ZOS arg in Parameters)
		{
			if (arg.IsTableLike || arg.TableLike.Name != null)
			{
				return true;
			}
		}
		return false;
	}

	public override string GetTrueNameWithParms(string sSchemaName)
	{
		// A package always uses TrueName, with no parameter list.
		if (ItemType == SQLObject.DB2PopularPackage)
			return TrueName;

		// Routines with table-like parameters also skip the base naming with parameters. They
		// return Name, or TrueName when IsFakeName flags Name.
		if (HasTableLikeParms())
		{
			if (IsFakeName(Name))
				return TrueName;
			else
				return Name;
		}
		return base.GetTrueNameWithParms(sSchemaName);
	}
	}
}
