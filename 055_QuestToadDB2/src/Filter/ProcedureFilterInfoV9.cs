/*
 * Describes a filter over DB2 stored procedures. Beyond the name match handled by the base class,
 * it holds string, number and date-time sub-filters, plus flag enums for catalog columns such as
 * origin, active state and debug mode. Each public property carries a SqlFilterColumn attribute
 * naming the column it constrains. The enum members carry SqlLiteral attributes giving a quoted
 * code for that column. The copy constructor deep-clones every sub-filter and Clone relies on it,
 * Equals checks every field after the base check, and serialization in both directions goes
 * through ModuleSettings.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Quest.Toad.DB2.Trl.Subroutine;
using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Settings;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Filter
{
	[Serializable]
	public sealed class ProcedureFilterInfoV9 : DB2SqlFilterInfo
	{
		/// <summary>
		/// Each enum here is a Flags set with Any as 0, meaning no bit is chosen, and its other
		/// members are powers of two, so they can be combined; for example ExternalProcedure |
		/// NativeSqlProcedure is 3.
		/// </summary>
		[Serializable]
		[Flags]
		public enum OriginEnum
		{
			[GlobalizedName("Any")]
			Any = 0x0,
			[SqlLiteral("'E'")]
			[GlobalizedName("External")]
			ExternalProcedure = 0x1,
			[SqlLiteral("'N'")]
			[GlobalizedName("Native SQL")]
			NativeSqlProcedure = 0x2
		}

		/// <summary>
		/// ActiveNA maps to a single blank literal, kept separate from 'Y' and 'N' so rows with a
		/// blank code can be selected on their own.
		/// </summary>
		[Serializable]
		[Flags]
		public enum ActiveEnum
		{
			[GlobalizedName("Any")]
			Any = 0x0,
			[GlobalizedName("Active")]
			[SqlLiteral("'Y'")]
			Active = 0x1,
			[SqlLiteral("'N'")]
			[GlobalizedName("Inactive")]
			Inactive = 0x2,
			[SqlLiteral("' '")]
			[GlobalizedName("Not applicable")]
			ActiveNA = 0x4
		}

		/// <summary>
		/// Debug states use bits 1, 2, 4 and 8, so selecting every state gives 15, which is still
		/// distinct from Any at 0.
		/// </summary>
		[Serializable]
		[Flags]
		public enum DebugEnum
		{
			[GlobalizedName("Any")]
			Any = 0x0,
			[GlobalizedName("Enabled")]
			[SqlLiteral("'1'")]
			Enabled = 0x1,
			[GlobalizedName("Disabled")]
			[SqlLiteral("'0'")]
			Disabled = 0x2,
			[GlobalizedName("Permanently disabled")]
			[SqlLiteral("'N'")]
			Never = 0x4,
			[GlobalizedName("Not applicable")]
			[SqlLiteral("' '")]
			DebugNA = 0x8
		}

		[Serializable]
		[Flags]
		public enum StayresidentEnum
		{
			[GlobalizedName("Any")]
			Any = 0x0,
			[SqlLiteral("' '")]
			[GlobalizedName("Not applicable")]
			NotApplicable = 0x1,
			[GlobalizedName("No")]
			[SqlLiteral("'N'")]
			No = 0x2,
			[GlobalizedName("Yes")]
			[SqlLiteral("'Y'")]
			Yes = 0x4
		}

		[Serializable]
		[Flags]
		public enum ProgramTypeEnum
		{
			[GlobalizedName("Any")]
			Any = 0x0,
			[GlobalizedName("Main")]
			[SqlLiteral("'M'")]
			Main = 0x1,
			[SqlLiteral("' '")]
			[GlobalizedName("Not Applicable")]
			NotApplicable = 0x2,
			[SqlLiteral("'S'")]
			[GlobalizedName("Subroutine")]
			Subroutine = 0x4
		}

		[Serializable]
		[Flags]
		public enum ExternalSecurityEnum
		{
			[GlobalizedName("Any")]
			Any = 0x0,
			[GlobalizedName("Not Applicable")]
			[SqlLiteral("' '")]
			NotApplicable = 0x1,
			[SqlLiteral("'D'")]
			[GlobalizedName("DB2")]
			Db2 = 0x2,
			[GlobalizedName("User")]
			[SqlLiteral("'U'")]
			User = 0x4,
			[SqlLiteral("'C'")]
			[GlobalizedName("Definer")]
			Definer = 0x8
		}

		[Serializable]
		[Flags]
		public enum CommitOnReturnEnum
		{
			[GlobalizedName("Any")]
			Any = 0x0,
			[GlobalizedName("No")]
			[SqlLiteral("'N'")]
			No = 0x1,
			[SqlLiteral("'Y'")]
			[GlobalizedName("Yes")]
			Yes = 0x2
		}

		/// <summary>
		/// Sub-filters are readonly and created up front, so each getter hands back the same
		/// instance for callers to edit in place; only a constructor can swap the instance.
		/// </summary>
		private readonly StringFilterInfo owner = new StringFilterInfo();

		private readonly StringFilterInfo createdby = new StringFilterInfo();

		/// <summary>
		/// Enum filters are plain value fields with a getter and setter each; their default value
		/// is 0, which is Any.
		/// </summary>
		private OriginEnum origin;

		private ActiveEnum active;

		private readonly StringFilterInfo language = new StringFilterInfo();

		private readonly StringFilterInfo version = new StringFilterInfo();

		private readonly StringFilterInfo collid = new StringFilterInfo();

		private DebugEnum debugMode;

		private StayresidentEnum stayresident;

		private readonly NumberFilterInfo asutime = new NumberFilterInfo();

		private ProgramTypeEnum programType;

		private ExternalSecurityEnum externalSecurity;

		private CommitOnReturnEnum commitOnReturn;

		private readonly DateTimeFilterInfo createdts = new DateTimeFilterInfo();

		private readonly DateTimeFilterInfo alteredts = new DateTimeFilterInfo();

		private readonly StringFilterInfo externalName = new StringFilterInfo();

		/// <summary>
		/// A two-argument SqlFilterColumn pairs the raw column with its LOWER form, the same case
		/// split GetColumnName applies to the name; Owner and Version are qualified with the alias
		/// r.
		/// </summary>
		[GlobalizedCategory("Additional Fields")]
		[GlobalizedName("Owner")]
		[PropertyOrder(1)]
		[SqlFilterColumn("r.OWNER", "LOWER(r.OWNER)")]
		public StringFilterInfo Owner => owner;

		[GlobalizedCategory("Additional Fields")]
		[PropertyOrder(2)]
		[GlobalizedName("Created By")]
		[SqlFilterColumn("CREATEDBY", "LOWER(CREATEDBY)")]
		public StringFilterInfo Createdby => createdby;

		/// <summary>
		/// Enum-backed properties give only one column form, since their values are the fixed
		/// SqlLiteral codes on the enum members and there is no lowercase variant to choose.
		/// </summary>
		[SqlFilterColumn("ORIGIN")]
		[PropertyOrder(3)]
		[GlobalizedName("Origin")]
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

		[GlobalizedName("Active")]
		[PropertyOrder(4)]
		[GlobalizedCategory("Additional Fields")]
		[SqlFilterColumn("ACTIVE")]
		public ActiveEnum Active
		{
			get
			{
				return active;
			}
			set
			{
				active = value;
			}
		}

		[PropertyOrder(5)]
		[GlobalizedName("Language")]
		[GlobalizedCategory("Additional Fields")]
		[SqlFilterColumn("LANGUAGE", "LOWER(LANGUAGE)")]
		public StringFilterInfo Language => language;

		[PropertyOrder(6)]
		[GlobalizedName("Version")]
		[GlobalizedCategory("Additional Fields")]
		[SqlFilterColumn("r.VERSION", "LOWER(r.VERSION)")]
		public StringFilterInfo Version => version;

		[GlobalizedName("External Name")]
		[PropertyOrder(6)]
		[GlobalizedCategory("Additional Fields")]
		[SqlFilterColumn("EXTERNAL_NAME", "LOWER(EXTERNAL_NAME)")]
		public StringFilterInfo ExternalName => externalName;

		[PropertyOrder(7)]
		[GlobalizedCategory("Additional Fields")]
		[GlobalizedName("Collection ID")]
		[SqlFilterColumn("COLLID", "LOWER(COLLID)")]
		public StringFilterInfo Collid => collid;

		[GlobalizedName("Debug Mode")]
		[GlobalizedCategory("Additional Fields")]
		[SqlFilterColumn("DEBUG_MODE")]
		[PropertyOrder(8)]
		public DebugEnum DebugMode
		{
			get
			{
				return debugMode;
			}
			set
			{
				debugMode = value;
			}
		}

		/// <summary>
		/// ASUTIME is numeric, so it uses a NumberFilterInfo and has no LOWER form.
		/// </summary>
		[SqlFilterColumn("ASUTIME")]
		[GlobalizedName("CPU service for invocation ")]
		[GlobalizedCategory("Additional Fields")]
		[PropertyOrder(9)]
		public NumberFilterInfo Asutime => asutime;

		[PropertyOrder(10)]
		[SqlFilterColumn("STAYRESIDENT")]
		[GlobalizedName("STAYRESIDENT option")]
		[GlobalizedCategory("Additional Fields")]
		public StayresidentEnum Stayresident
		{
			get
			{
				return stayresident;
			}
			set
			{
				stayresident = value;
			}
		}

		[GlobalizedCategory("Additional Fields")]
		[PropertyOrder(11)]
		[SqlFilterColumn("PROGRAM_TYPE")]
		[GlobalizedName("Program Type")]
		public ProgramTypeEnum ProgramType
		{
			get
			{
				return programType;
			}
			set
			{
				programType = value;
			}
		}

		[PropertyOrder(12)]
		[GlobalizedName("External Security")]
		[GlobalizedCategory("Additional Fields")]
		[SqlFilterColumn("EXTERNAL_SECURITY")]
		public ExternalSecurityEnum ExternalSecurity
		{
			get
			{
				return externalSecurity;
			}
			set
			{
				externalSecurity = value;
			}
		}

		[SqlFilterColumn("COMMIT_ON_RETURN")]
		[GlobalizedCategory("Additional Fields")]
		[PropertyOrder(13)]
		[GlobalizedName("Commit On Return")]
		public CommitOnReturnEnum CommitOnReturn
		{
			get
			{
				return commitOnReturn;
			}
			set
			{
				commitOnReturn = value;
			}
		}

		/// <summary>
		/// Creation and alteration timestamps are filtered through DateTimeFilterInfo sub-filters.
		/// </summary>
		[GlobalizedCategory("Additional Fields")]
		[PropertyOrder(14)]
		[SqlFilterColumn("CREATEDTS")]
		[GlobalizedName("Created Time")]
		public DateTimeFilterInfo Createdts => createdts;

		[PropertyOrder(15)]
		[GlobalizedCategory("Additional Fields")]
		[SqlFilterColumn("ALTEREDTS")]
		[GlobalizedName("Altered Time")]
		public DateTimeFilterInfo Alteredts => alteredts;

		/// <summary>
		/// Supplies the expression the base name filter matches against: r.Name unchanged when
		/// CaseSensitive is set, otherwise LOWER(r.Name) for case-insensitive matching.
		/// </summary>
		protected override string GetColumnName()
		{
			if (base.CaseSensitive)
			{
				return "r.Name";
			}
			return "LOWER(r.Name)";
		}

		public ProcedureFilterInfoV9()
		{
		}

		/// <summary>
		/// Deep copy: each sub-filter is cloned so that edits on the copy never reach the source,
		/// while the enum fields copy by value. The field initializers still run first, and their
		/// fresh objects are then replaced by the clones.
		/// </summary>
		public ProcedureFilterInfoV9(ProcedureFilterInfoV9 copy)
			: base((SqlFilterInfo)copy)
		{
			owner = (StringFilterInfo)((FilterInfo)copy.owner).Clone();
			createdby = (StringFilterInfo)((FilterInfo)copy.createdby).Clone();
			origin = copy.origin;
			active = copy.active;
			language = (StringFilterInfo)((FilterInfo)copy.language).Clone();
			version = (StringFilterInfo)((FilterInfo)copy.version).Clone();
			collid = (StringFilterInfo)((FilterInfo)copy.collid).Clone();
			debugMode = copy.debugMode;
			stayresident = copy.stayresident;
			asutime = (NumberFilterInfo)((FilterInfo)copy.asutime).Clone();
			programType = copy.programType;
			externalSecurity = copy.externalSecurity;
			commitOnReturn = copy.commitOnReturn;
			createdts = (DateTimeFilterInfo)((FilterInfo)copy.createdts).Clone();
			alteredts = (DateTimeFilterInfo)((FilterInfo)copy.alteredts).Clone();
			externalName = (StringFilterInfo)((FilterInfo)copy.externalName).Clone();
		}

		/// <summary>
		/// Field initializers run before this body, so every sub-filter already exists when
		/// ModuleSettings.CustomDeserializer is called on this instance.
		/// </summary>
		public ProcedureFilterInfoV9(SerializationInfo sinfo, StreamingContext sc)
		{
			ModuleSettings.CustomDeserializer(this, sinfo, sc);
		}

		public override object Clone()
		{
			return new ProcedureFilterInfoV9(this);
		}

		/// <summary>
		/// Only base state feeds the hash, so filters that differ only in the fields declared here
		/// may share a hash code and Equals tells them apart.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// A SubroutineTrl reports its TrueName; any other TRL falls back to its FilterName().
		/// </summary>
		protected override string GetTrlName(ITrl trl)
		{
			if (trl is SubroutineTrl subroutineTrl)
			{
				return subroutineTrl.TrueName;
			}
			return trl.FilterName();
		}

		/// <summary>
		/// Base fields are compared first. After that, the object must be a ProcedureFilterInfoV9
		/// and every sub-filter and enum must match, so a single differing field makes the two
		/// unequal.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (!base.Equals(obj))
			{
				return false;
			}
			return obj is ProcedureFilterInfoV9 other && owner.Equals(other.owner) && createdby.Equals(other.createdby) && origin.Equals(other.origin) && active.Equals(other.active) && language.Equals(other.language) && version.Equals(other.version) && collid.Equals(other.collid) && debugMode.Equals(other.debugMode) && stayresident.Equals(other.stayresident) && asutime.Equals(other.asutime) && programType.Equals(other.programType) && externalSecurity.Equals(other.externalSecurity) && commitOnReturn.Equals(other.commitOnReturn) && createdts.Equals(other.createdts) && alteredts.Equals(other.alteredts) && externalName.Equals(other.externalName);
		}

		/// <summary>
		/// Serialization mirrors the deserializing constructor, and both are routed through
		/// ModuleSettings.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ModuleSettings.CustomSerializer(this, info, context);
		}
	}
}
