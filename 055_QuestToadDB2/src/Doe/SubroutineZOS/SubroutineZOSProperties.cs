/*
 * Holds the editable settings of one routine, a function or a procedure, and fills them from a
 * routine model object read from the database catalog. The constructor that takes a routine calls
 * InitProperties, which first classifies the routine into a SpecificTypeEnum, then resets every
 * value with SetDefaults and copies only the catalog values that apply to that type. It then calls
 * DisableProperties to rebuild two flag arrays, visible and enabled, indexed by PropertyParamEnum,
 * and loads the parameters, the result columns and the return type. PropertyFilter and
 * ForceReadOnly look up each property name in PropertyDictionary and answer from those arrays.
 * CheckPropertyValues later adjusts dependent values and flags, and the SpecificType setter
 * carries values across a type change before rebuilding the flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.Xml.Serialization;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.PlInterfaces.Scripter;
using DorleRia.Schema.DB2.DBModel;
using DorleRia.Schema.DB2.Scripter;
using Quest.FastData;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Doe.PackageZOS;
using Quest.Toad.DB2.GlobalizedProperties;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.Trl.ArrayType;
using Quest.Toad.DB2.Trl.DistinctType;
using Quest.Toad.DB2.Trl.Schema;
using Quest.Toad.DB2.Trl.Security;
using Quest.Toad.DB2.Trl.Subroutine;
using Quest.Toad.Db;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
	/// <summary>
	/// Sealed property bag derived from FilteredObject. The attributes on each public property
	/// describe its grid name, category and keyword, while the two overrides near the end decide at
	/// run time, per property, whether it passes the filter and whether it is forced read-only.
	/// </summary>
	public sealed class SubroutineZOSProperties : FilteredObject
	{
		/// <summary>
		/// Builds an instance with no owner and no connection, so the Name, Schema and SpecificType
		/// setters skip their refresh and CheckSourced returns at once. The visible and enabled
		/// arrays stay null until DisableProperties creates them, so call DisableProperties before
		/// anything reads the flags. OptHint starts as a single space, not an empty string.
		/// </summary>
		public SubroutineZOSProperties()
		{
			this.IsValid = true;
			this.ParamProperties = new List<ParameterProperties>();
			this.TableColProperties = new List<ColumnProperties>();
			this.SQLBodyText = string.Empty;
			this.SpecificName = string.Empty;
			this.Comment = string.Empty;
			this.CollID = string.Empty;
			this.OptHint = " ";
			this.WLMForDebug = string.Empty;
			this.WLMEnvironment = string.Empty;
			this.RunOptions = string.Empty;
			this.PackagePath = string.Empty;
		}

		#region Constructors / Initialization

		/// <summary>
		/// Sets the same starting values as the parameterless constructor, then records the alter
		/// mode and the editor form. The connection is read from the owner here, so owner must not
		/// be null. IsAlter has only a private setter, so the mode chosen here holds for the
		/// object's lifetime.
		/// </summary>
		public SubroutineZOSProperties(SubroutineZOSEditorForm owner, bool isAlter)
		{
			this.IsAlter = isAlter;
			this.IsValid = true;
			this.ParamProperties = new List<ParameterProperties>();
			this.TableColProperties = new List<ColumnProperties>();
			this.SQLBodyText = string.Empty;
			this.SpecificName = string.Empty;
			this.Comment = string.Empty;
			this.CollID = string.Empty;
			this.OptHint = " ";
			this.WLMForDebug = string.Empty;
			this.WLMEnvironment = string.Empty;
			this.RunOptions = string.Empty;
			this.PackagePath = string.Empty;

			this.owner = owner;
			this.connection = owner.Connection;
		}
		
		/// <summary>
		/// Chains to the owner constructor first, so IsAlter, owner and connection are already set
		/// when InitProperties runs; it needs them to decide whether to keep the routine object,
		/// whether to read the routine's version, and to build schema and type lookups.
		/// </summary>
		public SubroutineZOSProperties(SubroutineZOSEditorForm owner, CNS2Routine_ZOS routine, bool isAlter) 
			: this(owner, isAlter)
		{
			this.InitProperties(routine);
		}
		
		/// <summary>
		/// Rebuilds both flag arrays from scratch for the current specific type. It first resolves
		/// an unknown type, then clears every flag, turns on the rows in the type's list through
		/// EnableStuff, and finally forces some values that the type requires while locking their
		/// rows. Because it clears everything first, it can run again after any type change without
		/// leaving flags from the previous type behind.
		/// </summary>
		public void DisableProperties()
		{
			// Picks a type when none is known yet: a function becomes an external scalar function,
			// and a procedure becomes a native SQL procedure when the connection's major version
			// is 9 or more, otherwise an external procedure. For example, a new procedure on a
			// major version 10 connection resolves to NativeSQLProcedure.
			if (this.specificType == SpecificTypeEnum.UnknownSubroutine)
			{
				if (this.subroutineType == SubroutineTrl.Type.Function)
				{
					this.specificType = SpecificTypeEnum.ExternalScalarFunction;
				}
				else
				{
					if (this.connection != null && this.connection.Version.Major >= 9)
					{
						this.specificType = SpecificTypeEnum.NativeSQLProcedure;
					}
					else
					{
						this.specificType = SpecificTypeEnum.ExternalProcedure;
					}
				}
			}

			// The arrays are allocated once, sized to MaxParam so that every PropertyParamEnum
			// member below it has a slot, and later calls reuse them.
			if (this.bParamVisible == null)
			{
				this.bParamVisible = new bool[(int) PropertyParamEnum.MaxParam];
			}
			if (this.bParamEnabled == null)
			{
				this.bParamEnabled = new bool[(int) PropertyParamEnum.MaxParam];
			}
			// Init all to hidden / disabled
			for (int i = 0; i < (int) PropertyParamEnum.MaxParam; ++i)
			{
				this.bParamVisible[i] = false;
				this.bParamEnabled[i] = false;
			}

			// Each case enables the rows listed for the type and then pins values the type
			// requires. A pinned row keeps its visible flag but loses its enabled flag, so the
			// user sees the forced value and cannot change it.
			switch (this.specificType)
			{
				case SpecificTypeEnum.ExternalScalarFunction:
					this.EnableStuff(ExternalScalarFuncParams);
					this.Fenced = true;
					this.StaticDispatch = true;
					this.bParamEnabled[(int) PropertyParamEnum.FencedParam] = false;
					this.bParamEnabled[(int) PropertyParamEnum.StaticDispatchParam] = false;
					// Runs after EnableStuff, so it overrides the list: the PackagePath row is
					// marked visible and enabled only when there is a connection with major
					// version 9 or more, and hidden otherwise.
					this.bParamVisible[(int) PropertyParamEnum.PackagePathParam] = this.bParamEnabled[(int) PropertyParamEnum.PackagePathParam] 
						= this.connection != null && this.connection.Version.Major >= 9;
					break;

				case SpecificTypeEnum.ExternalTableFunction:
					// External table functions pin Fenced, parameter style SQL, no parallel and
					// static dispatch. allowParallel is written through the field, which sets the
					// same value the AllowParallel setter would.
					this.EnableStuff(ExternalTableFuncParams);
					this.Fenced = true;
					this.FuncParamStyle = FuncParamStyleEnum.SQL;
					this.allowParallel = false;
					this.StaticDispatch = true;
					this.bParamEnabled[(int) PropertyParamEnum.FencedParam] = false;
					this.bParamEnabled[(int) PropertyParamEnum.FuncParamStyleParam] = false;
					this.bParamEnabled[(int) PropertyParamEnum.AllowParallelParam] = false;
					this.bParamEnabled[(int) PropertyParamEnum.StaticDispatchParam] = false;
					this.bParamVisible[(int) PropertyParamEnum.PackagePathParam] = this.bParamEnabled[(int) PropertyParamEnum.PackagePathParam]
						= this.connection != null && this.connection.Version.Major >= 9;
					break;

				case SpecificTypeEnum.SQLScalarFunction:
					this.EnableStuff(SqlScalarFuncParams);
					// Version is not in SqlScalarFuncParams; it is added only for major version 10
					// or more, and it stays editable only when creating, not when altering. This
					// branch reads the Connection property without a null test, so a connection is
					// required here.
					if (this.Connection.Version.Major >= 10)
					{
						this.EnableStuff(new PropertyParamEnum[] { PropertyParamEnum.VersionParam });
						this.bParamEnabled[(int) PropertyParamEnum.VersionParam] = !this.IsAlter;
					}
					// For major version 11 or more, four extra rows are switched on one at a time;
					// EnableStuff only adds flags, so these single-item calls extend the list
					// enabled above.
					if (this.Connection.Version.Major >= 11)
					{
						this.EnableStuff(new PropertyParamEnum[] { PropertyParamEnum.BusinessTimeSensitiveParam });
						this.EnableStuff(new PropertyParamEnum[] { PropertyParamEnum.SystemTimeSensitiveParam });
						this.EnableStuff(new PropertyParamEnum[] { PropertyParamEnum.ArchiveSensitiveParam });
						this.EnableStuff(new PropertyParamEnum[] { PropertyParamEnum.ApplCompatParam });
					}
					this.StaticDispatch = true;
					this.CalledOnNullInput = true;
					// SQL language, static dispatch and called on null input remain visible with
					// the values forced just above but cannot be edited.
					this.bParamEnabled[(int) PropertyParamEnum.SQLLangParam] = false;
					this.bParamEnabled[(int) PropertyParamEnum.StaticDispatchParam] = false;
					this.bParamEnabled[(int) PropertyParamEnum.CalledOnNullInputParam] = false;
					break;

				case SpecificTypeEnum.SQLTableFunction:
					this.EnableStuff(SqlTableFuncParams);
					this.StaticDispatch = true;
					this.CalledOnNullInput = true;
					// SQL table functions also pin InheritSpecialRegisters to true and lock its
					// row, unlike SQL scalar functions where it stays editable.
					this.InheritSpecialRegisters = true;
					this.bParamEnabled[(int) PropertyParamEnum.SQLLangParam] = false;
					this.bParamEnabled[(int) PropertyParamEnum.StaticDispatchParam] = false;
					this.bParamEnabled[(int) PropertyParamEnum.CalledOnNullInputParam] = false;
					this.bParamEnabled[(int) PropertyParamEnum.InheritSpecialRegistersParam] = false;
					break;

				case SpecificTypeEnum.SourcedFunction:
					this.EnableStuff(SourcedFuncParams);
					// The source function row can be edited only once a source schema is set; the
					// SourceSchema setter re-enables it when the schema location changes.
					this.bParamEnabled[(int) PropertyParamEnum.SourceSpecificParam] = this.sourceSchema != null;
					break;

				case SpecificTypeEnum.ExternalProcedure:
					this.EnableStuff(ExtProcedureParams);
					this.Fenced = true;
					this.CalledOnNullInput = true;
					this.bParamEnabled[(int) PropertyParamEnum.FencedParam] = false;
					this.bParamEnabled[(int) PropertyParamEnum.CalledOnNullInputParam] = false;
					// As for external functions, the PackagePath row depends on a version 9 or
					// later connection. DebugMode gets the same gate here, and CheckPropertyValues
					// later narrows it further to Java procedures.
					this.bParamVisible[(int) PropertyParamEnum.PackagePathParam] = this.bParamEnabled[(int) PropertyParamEnum.PackagePathParam]
						= this.connection != null && this.connection.Version.Major >= 9;
					this.bParamVisible[(int) PropertyParamEnum.DebugModeParam] = this.bParamEnabled[(int) PropertyParamEnum.DebugModeParam]
						= this.connection != null && this.connection.Version.Major >= 9;
					break;

				case SpecificTypeEnum.ExternalSQLProcedure:
					this.EnableStuff(ExtSQLProcedureParams);
					this.Fenced = true;
					this.CalledOnNullInput = true;
					// External SQL procedures pin DBInfo to false and lock it together with SQL
					// language, fenced and called on null input.
					this.DBInfo = false;
					this.bParamEnabled[(int) PropertyParamEnum.SQLLangParam] = false;
					this.bParamEnabled[(int) PropertyParamEnum.FencedParam] = false;
					this.bParamEnabled[(int) PropertyParamEnum.CalledOnNullInputParam] = false;
					this.bParamEnabled[(int) PropertyParamEnum.DBInfoParam] = false;
					break;

				case SpecificTypeEnum.NativeSQLProcedure:
					this.EnableStuff(NativeSQLParams);
					this.CalledOnNullInput = true;
					// For major version 11 or more the native SQL procedure gains the
					// time-sensitivity, compatibility and autonomous rows.
					if (this.Connection.Version.Major >= 11)
					{
						this.EnableStuff(new PropertyParamEnum[] { PropertyParamEnum.BusinessTimeSensitiveParam });
						this.EnableStuff(new PropertyParamEnum[] { PropertyParamEnum.SystemTimeSensitiveParam });
						this.EnableStuff(new PropertyParamEnum[] { PropertyParamEnum.ArchiveSensitiveParam });
						this.EnableStuff(new PropertyParamEnum[] { PropertyParamEnum.ApplCompatParam });
						this.EnableStuff(new PropertyParamEnum[] { PropertyParamEnum.Autonomous });
					}
					// VersionParam is already in NativeSQLParams, so it is visible on every
					// server; only its enabled flag depends on alter mode, making the version
					// read-only when altering.
					this.bParamEnabled[(int) PropertyParamEnum.VersionParam] = !this.IsAlter;
					this.bParamEnabled[(int) PropertyParamEnum.SQLLangParam] = false;
					this.bParamEnabled[(int) PropertyParamEnum.CalledOnNullInputParam] = false;
					// DecimalScale starts hidden and locked for native procedures;
					// CheckPropertyValues shows it again once DecimalPrecision is no longer
					// Default.
					this.bParamVisible[(int) PropertyParamEnum.DecimalScaleParam] = this.bParamEnabled[(int) PropertyParamEnum.DecimalScaleParam] = false;
					break;

				case SpecificTypeEnum.InlinedSQLScalarFunction:
					this.EnableStuff(SqlInlinedScalarFuncParams);
					this.StaticDispatch = true;
					this.CalledOnNullInput = true;
					// For inlined SQL scalar functions these three rows are left editable. Version
					// and ApplCompat are not in SqlInlinedScalarFuncParams, so they stay hidden,
					// and clearing their enabled flags keeps them locked as well.
					this.bParamEnabled[(int) PropertyParamEnum.SQLLangParam] = true;
					this.bParamEnabled[(int) PropertyParamEnum.StaticDispatchParam] = true;
					this.bParamEnabled[(int) PropertyParamEnum.CalledOnNullInputParam] = true;
					this.bParamEnabled[(int) PropertyParamEnum.VersionParam] = false;
					this.bParamEnabled[(int) PropertyParamEnum.ApplCompatParam] = false;
					break;

				default:
					// Any type not handled above leaves every row with both flags clear.
					for (int i = 0; i < (int) PropertyParamEnum.MaxParam; ++i)
					{
						this.bParamVisible[i] = false;
						this.bParamEnabled[i] = false;
					}
					break;
			}
			// Runs after the switch for every type, so in alter mode the parameter CCSID row is
			// locked even when the type's list enabled it. When creating, it sets the enabled
			// flag, but the row stays hidden unless the type's list made it visible.
			this.bParamEnabled[(int) PropertyParamEnum.ParamCCSIDParam] = !this.IsAlter;
		}
		
		/// <summary>
		/// Resets every property value to its default for a new routine. InitProperties calls this
		/// after InitSpecificType and before copying catalog values, so anything the catalog does
		/// not supply keeps the value set here. Several defaults depend on subroutineType and
		/// specificType, so both must be set before this runs.
		/// </summary>
		public void SetDefaults()
		{
			this.allowParallel = false;
			this.ApplicationEncoding = CCSIDEnum.Default;
			this.CommitOnReturn = false;
			this.Autonomous = false;
			this.CurrentData = YesNoEnum.No;
			this.DateFormat = DateTimeFormatEnum.Default;
			this.DBInfo = false;
			this.DebugMode = DebugModeEnum.Default;
			this.DecimalPrecision = DecimalPrecisionEnum.Default;
			this.DecimalScale = DecimalScaleEnum.None;
			this.DeferPrepare = DeferPrepareEnum.Default;
			this.Degree = DegreeEnum.One;
			this.Deterministic = false;
			this.DynamicRules = DynamicRulesEnum.Run;
			this.Explain = YesNoEnum.No;
			// External action defaults to on for functions and off for procedures.
			this.ExternalAction = (this.subroutineType == SubroutineTrl.Type.Function);
			this.Fenced = true;
			this.FinalCall = false;
			this.ForUpdate = YesNoEnum.Yes;
			this.ImmediateWrite = YesNoEnum.No;
			this.InheritSpecialRegisters = true;
			this.Isolation = IsolationEnum.CS;
			this.KeepDynamic = YesNoEnum.No;
			this.ParameterCCSID = CCSIDEnum.Default;
			this.ParameterVarchar = VarcharEnum.NULTERM;
			this.Release = ReleaseEnum.Commit;
			this.Reopt = ReoptEnumV8.None;
			this.Rounding = RoundingEnum.Default;
			this.Scratchpad = false;
			this.StaticDispatch = true;
			this.StayResident = false;
			this.TimeFormat = DateTimeFormatEnum.Default;
			this.Validate = ValidateEnum.Run;

			// Procedures, SQL scalar functions and inlined SQL scalar functions default to being
			// called on null input; every other function type, for example external, table or
			// sourced functions, defaults to false.
			if (this.subroutineType == SubroutineTrl.Type.Procedure || this.specificType == SpecificTypeEnum.SQLScalarFunction || specificType == SpecificTypeEnum.InlinedSQLScalarFunction)
			{
				this.CalledOnNullInput = true;
			}
			else
			{
				this.CalledOnNullInput = false;
			}
			this.ProgramType = ProgramTypeEnum.Default;
			// Procedures default to modifying SQL data, functions to reading it.
			if (this.subroutineType == SubroutineTrl.Type.Procedure)
			{
				this.DataAccessExt = DataAccessExtEnum.ModifiesSQLData;
			}
			else
			{
				this.DataAccessExt = DataAccessExtEnum.ReadsSQLData;
			}
			this.Security = SecurityTypeEnum.DB2;

			this.FuncLangES = FuncLangESEnum.Assemble;
			this.FuncLangET = FuncLangETEnum.Assemble;
			this.ProcLangExt = ProcLangExtEnum.Assemble;
			this.SQLLang = SQLLangEnum.SQL;
			this.FuncParamStyle = FuncParamStyleEnum.SQL;
			this.ProcParamStyle = ProcParamStyleEnum.SQL;
			this.FuncDataAccessET = FuncDataAccessETEnum.ReadsSQLData;
			this.FuncDataAccessSQL = FuncDataAccessSqlEnum.ReadsSQLData;
			this.ProcDataAccessSQL = ProcDataAccessSQLEnum.ModifiesSQLData;
			this.StopAfter = StopAfterEnum.Default;
			// The count starts at 1 while StopAfter is Default, but CheckPropertyValues sets it to
			// 0 whenever the StopAfter row is visible and the choice is Default or Continue.
			this.StopAfterCount = 1;
			this.WLMForNested = false;
			this.Cardinality = -1;

			this.BusinessTimeSensitive = true;
			this.SystemTimeSensitive = true;
			this.ArchiveSensitive = true;
		}

		/// <summary>
		/// Reconciles dependent values and row flags after a value changes, for the current type.
		/// Unlike DisableProperties it does not clear the flags first; it adjusts them relative to
		/// their current state, so it expects DisableProperties to have run and the arrays to
		/// exist. The version checks at the end read the Connection property, so a connection is
		/// required.
		/// </summary>
		public void CheckPropertyValues()
		{
			switch (this.specificType)
			{
				// These rows are re-enabled first so that switching the language away from Java
				// restores them. The Java branch then turns them off again.
				case SpecificTypeEnum.ExternalScalarFunction:
					this.bParamEnabled[(int) PropertyParamEnum.DBInfoParam] = true;
					this.bParamEnabled[(int) PropertyParamEnum.FinalCallParam] = true;
					this.bParamEnabled[(int) PropertyParamEnum.ProgramTypeParam] = true;
					this.bParamEnabled[(int) PropertyParamEnum.RunOptionsParam] = true;
					this.bParamEnabled[(int) PropertyParamEnum.ScratchpadParam] = true;
					// A Java external scalar function forces Java parameter style, clears DBInfo,
					// final call, run options and scratchpad, sets the scratchpad length to 0 and
					// locks all of those rows.
					if (this.FuncLangES == FuncLangESEnum.Java)
					{
						this.FuncParamStyle = FuncParamStyleEnum.Java;
						// Only an explicit main routine is turned into a subroutine; a Default
						// program type stays Default.
						if (this.ProgramType == ProgramTypeEnum.Mainroutine)
						{
							this.ProgramType = ProgramTypeEnum.Subroutine;
						}
						this.bParamEnabled[(int) PropertyParamEnum.ProgramTypeParam] = false;
						this.DBInfo = false;
						this.bParamEnabled[(int) PropertyParamEnum.DBInfoParam] = false;
						this.FinalCall = false;
						this.bParamEnabled[(int) PropertyParamEnum.FinalCallParam] = false;
						this.RunOptions = string.Empty;
						this.bParamEnabled[(int) PropertyParamEnum.RunOptionsParam] = false;
						this.Scratchpad = false;
						this.ScratchpadLength = 0;
						this.bParamEnabled[(int) PropertyParamEnum.ScratchpadParam] = false;
						this.bParamEnabled[(int) PropertyParamEnum.ScratchpadLengthParam] = false;
					}
					else
					{
						this.FuncParamStyle = FuncParamStyleEnum.SQL;
					}
					// The parameter varchar row is visible and editable only for C; for every
					// other language it is hidden.
					this.bParamVisible[(int) PropertyParamEnum.ParamVarcharParam] = this.bParamEnabled[(int) PropertyParamEnum.ParamVarcharParam]
						= this.FuncLangES == FuncLangESEnum.C;
					break;

				// External table functions only adjust the parameter varchar row, again visible
				// only for C.
				case SpecificTypeEnum.ExternalTableFunction:
					this.bParamVisible[(int) PropertyParamEnum.ParamVarcharParam] = this.bParamEnabled[(int) PropertyParamEnum.ParamVarcharParam]
						= this.FuncLangET == FuncLangETEnum.C;
					break;

				case SpecificTypeEnum.SQLScalarFunction:
					this.CalledOnNullInput = true;
					break;

				// Unlocks the rows that the Java or Rexx branches below may lock, so a language
				// change away from them restores editing.
				case SpecificTypeEnum.ExternalProcedure:
					this.bParamEnabled[(int) PropertyParamEnum.DBInfoParam] = true;
					this.bParamEnabled[(int) PropertyParamEnum.ProgramTypeParam] = true;
					this.bParamEnabled[(int) PropertyParamEnum.RunOptionsParam] = true;
					this.bParamEnabled[(int) PropertyParamEnum.ProcParamStyleParam] = true;
					// A Java parameter style left over after the language changed away from Java
					// is replaced: Rexx gets General, any other language gets SQL. For example,
					// Cobol with Java style becomes SQL style.
					if (this.ProcParamStyle == ProcParamStyleEnum.Java)
					{
						if (this.ProcLangExt == ProcLangExtEnum.Rexx)
						{
							this.ProcParamStyle = ProcParamStyleEnum.General;
						}
						else
						{
							this.ProcParamStyle = ProcParamStyleEnum.SQL;
						}
					}
					// DBInfo is allowed only with SQL parameter style; any other style clears it
					// and locks the row.
					if (this.ProcParamStyle != ProcParamStyleEnum.SQL)
					{
						this.DBInfo = false;
						this.bParamEnabled[(int) PropertyParamEnum.DBInfoParam] = false;
					}
					// DebugMode is visible only for Java procedures, overriding the version gate
					// set in DisableProperties: a non-Java procedure hides it on any version, and
					// a Java procedure shows it even below version 9.
					this.bParamVisible[(int) PropertyParamEnum.DebugModeParam] = this.bParamEnabled[(int) PropertyParamEnum.DebugModeParam]
						= this.ProcLangExt == ProcLangExtEnum.Java;
					// Java procedures force Java parameter style, a subroutine program type unless
					// it is Default, no DBInfo and no run options, locking each of those rows.
					if (this.ProcLangExt == ProcLangExtEnum.Java)
					{
						this.ProcParamStyle = ProcParamStyleEnum.Java;
						this.bParamEnabled[(int) PropertyParamEnum.ProcParamStyleParam] = false;
						if (this.ProgramType != ProgramTypeEnum.Default)
						{
							this.ProgramType = ProgramTypeEnum.Subroutine;
						}
						this.bParamEnabled[(int) PropertyParamEnum.ProgramTypeParam] = false;
						this.DBInfo = false;
						this.bParamEnabled[(int) PropertyParamEnum.DBInfoParam] = false;
						this.RunOptions = string.Empty;
						this.bParamEnabled[(int) PropertyParamEnum.RunOptionsParam] = false;
					}
					else if (this.ProcLangExt == ProcLangExtEnum.Rexx)
					{
						// Rexx procedures force a main routine program type unless it is Default.
						// An SQL parameter style becomes General, and DBInfo is cleared and
						// locked, matching the rule above that DBInfo needs SQL style.
						if (this.ProgramType != ProgramTypeEnum.Default)
						{
							this.ProgramType = ProgramTypeEnum.Mainroutine;
						}
						this.bParamEnabled[(int) PropertyParamEnum.ProgramTypeParam] = false;
						if (this.ProcParamStyle == ProcParamStyleEnum.SQL)
						{
							this.ProcParamStyle = ProcParamStyleEnum.General;
							this.DBInfo = false;
							this.bParamEnabled[(int) PropertyParamEnum.DBInfoParam] = false;
						}
					}
					// As for functions, the parameter varchar row is visible only for C.
					this.bParamVisible[(int) PropertyParamEnum.ParamVarcharParam] = this.bParamEnabled[(int) PropertyParamEnum.ParamVarcharParam]
						= this.ProcLangExt == ProcLangExtEnum.C;
					break;

				case SpecificTypeEnum.NativeSQLProcedure:
					// Reopt Always forces KeepDynamic No and DeferPrepare Yes and locks both; any
					// other Reopt value makes both editable again.
					if (this.Reopt == ReoptEnumV8.Always)
					{
						this.KeepDynamic = YesNoEnum.No;
						this.bParamEnabled[(int) PropertyParamEnum.KeepDynamicParam] = false;
						this.DeferPrepare = DeferPrepareEnum.Yes;
						this.bParamEnabled[(int) PropertyParamEnum.DeferPrepareParam] = false;
					}
					else
					{
						this.bParamEnabled[(int) PropertyParamEnum.KeepDynamicParam] = true;
						this.bParamEnabled[(int) PropertyParamEnum.DeferPrepareParam] = true;
					}
					// DecimalScale is visible and editable only when a decimal precision other
					// than Default is chosen.
					this.bParamEnabled[(int) PropertyParamEnum.DecimalScaleParam] = this.bParamVisible[(int) PropertyParamEnum.DecimalScaleParam]
						= this.DecimalPrecision != DecimalPrecisionEnum.Default;
					// CommitOnReturn is visible and editable only while Autonomous is off.
					this.bParamEnabled[(int) PropertyParamEnum.CommitOnReturnParam] = this.bParamVisible[(int) PropertyParamEnum.CommitOnReturnParam]
						= !this.Autonomous;
					this.CalledOnNullInput = true;
					break;
			}

			// Applies to any type whose WLM environment row is visible. An empty environment
			// clears WLMForNested and hides its row; a non-empty one shows it. ExtProcedureParams
			// and ExtSQLProcedureParams list WLMForNested but not WLMEnvironment, so for those
			// types this block is skipped and the flags set by DisableProperties stand.
			if (this.bParamVisible[(int) PropertyParamEnum.WLMEnvironmentParam])
			{
				if (this.WLMEnvironment == string.Empty)
				{
					this.WLMForNested = false;
					this.bParamVisible[(int) PropertyParamEnum.WLMForNestedParam] = false;
					this.bParamEnabled[(int) PropertyParamEnum.WLMForNestedParam] = false;
				}
				else
				{
					this.bParamVisible[(int) PropertyParamEnum.WLMForNestedParam] = true;
					this.bParamEnabled[(int) PropertyParamEnum.WLMForNestedParam] = true;
				}
			}

			// Gated on the scratchpad row being enabled, so for a Java external scalar function,
			// locked above, the length is left at the 0 set there. With the scratchpad on, a
			// length of 0 becomes 100; with it off, the length is reset to 0 and its row hidden.
			if (this.bParamEnabled[(int) PropertyParamEnum.ScratchpadParam])
			{
				if (this.Scratchpad)
				{
					this.bParamVisible[(int) PropertyParamEnum.ScratchpadLengthParam] = true;
					this.bParamEnabled[(int) PropertyParamEnum.ScratchpadLengthParam] = true;
					if (this.ScratchpadLength == 0)
					{
						this.ScratchpadLength = 100;
					}
				}
				else
				{
					this.bParamVisible[(int) PropertyParamEnum.ScratchpadLengthParam] = false;
					this.bParamEnabled[(int) PropertyParamEnum.ScratchpadLengthParam] = false;
					this.ScratchpadLength = 0;
				}
			}

			if (this.bParamVisible[(int) PropertyParamEnum.StopAfterParam])
			{
				// Continue and Default both reset the count to 0 and hide its row; any other
				// StopAfter value shows the count row.
				if (this.StopAfter == StopAfterEnum.Continue || this.StopAfter == StopAfterEnum.Default)
				{
					this.StopAfterCount = 0;
					this.bParamVisible[(int) PropertyParamEnum.StopAfterCountParam] = false;
					this.bParamEnabled[(int) PropertyParamEnum.StopAfterCountParam] = false;
				}
				else
				{
					this.bParamVisible[(int) PropertyParamEnum.StopAfterCountParam] = true;
					this.bParamEnabled[(int) PropertyParamEnum.StopAfterCountParam] = true;
				}
			}

			// A null or blank external name becomes null for Java external scalar functions and
			// Java external procedures, and a single space for every other case. The field is
			// written directly, bypassing the trimming in the ExternalName setter.
			if (this.externalName == null || this.externalName.TrimEnd() == string.Empty)
			{
				if ((this.specificType == SpecificTypeEnum.ExternalScalarFunction && this.FuncLangES == FuncLangESEnum.Java) ||
					(this.specificType == SpecificTypeEnum.ExternalProcedure && this.ProcLangExt == ProcLangExtEnum.Java))
				{
					this.externalName = null;
				}
				else
				{
					this.externalName = " ";
				}
			}

			// These version checks come last, so they override whatever the type lists set:
			// Secured is hidden below major version 10 and ConcentrateStatements below 12.
			if (this.Connection.Version.Major < 10)
			{
				this.bParamVisible[(int) PropertyParamEnum.SecuredParam] = false;
			}
			if (this.Connection.Version.Major < 12)
			{
				this.bParamVisible[(int) PropertyParamEnum.ConcentrateStatementsParam] = false;
			}
		}

		/// <summary>
		/// Expresses a byte count in the largest of bytes, kilobytes, megabytes or gigabytes that
		/// divides it exactly, stepping by 1024 while the remainder is zero. For example, 2097152
		/// gives 2048 kilobytes and then 2 megabytes; 1536 stays 1536 bytes because it is not a
		/// multiple of 1024. Values below 1024, including 0 and negatives, stay in bytes unchanged.
		/// </summary>
		public static void XlateLength(int precision, out int oLength, out SizeTypeEnum oSizeType)
		{
			int length = precision;
			SizeTypeEnum sizeType = SizeTypeEnum.Bytes;

			if (length >= 1024 && length % 1024 == 0)
			{
				length /= 1024;
				sizeType = SizeTypeEnum.Kilobytes;
				if (length % 1024 == 0)
				{
					length /= 1024;
					sizeType = SizeTypeEnum.Megabytes;
					if (length % 1024 == 0)
					{
						length /= 1024;
						sizeType = SizeTypeEnum.Gigabytes;
					}
				}
			}

			oLength = length;
			oSizeType = sizeType;
		}

		#endregion

		#region Object Properties

		/// <summary>
		/// Not browsable and not serialized. It can be null when the parameterless constructor was
		/// used, but InitProperties reads Owner.LoadingTemplate for SQL functions and native
		/// procedures when not altering.
		/// </summary>
		[Browsable(false)]
		[XmlIgnore]
		public SubroutineZOSEditorForm Owner
		{
			get { return this.owner; }
			set { this.owner = value; }
		}


		/// <summary>
		/// Also excluded from the grid and from XML. Many members read it without a null test, for
		/// example SchemaList, ObjParms and the version checks, so it must be set before they run.
		/// </summary>
		[Browsable(false)]
		[XmlIgnore]
		public IConnection Connection
		{
			get { return this.connection; }
			set { this.connection = value; }
		}

		
		/// <summary>
		/// Fixed at construction. It decides whether Version and parameter CCSID are editable,
		/// whether Rounding offers Default, and whether EnumWoDefaultValueConverter drops the first
		/// enum value.
		/// </summary>
		[Browsable(false)]
		[XmlIgnore]
		public bool IsAlter
		{
			get;
			private set;
		}

		
		[Browsable(false)]
		[XmlIgnore]
		public bool IsValid
		{
			get;
			set;
		}

		
		/// <summary>
		/// Set by InitParameters to the number of catalog parameter entries, counting table column
		/// entries separately, so it can be larger than ParamProperties.Count after those entries
		/// are grouped under their table parameter.
		/// </summary>
		[Browsable(false)]
		[XmlIgnore]
		public int InititalParameterCount
		{
			get;
			private set;
		}


		/// <summary>
		/// Created on first use and kept for later calls, with the statement terminator taken from
		/// the settings and schema names added to object names. The SourceSpecific setter switches
		/// full display names on for one lookup and off again afterwards.
		/// </summary>
		[Browsable(false)]
		[XmlIgnore]
		public DB2Scripter.Factory Factory
		{
			get
			{
				if (this.factory == null)
				{
					this.factory = new DB2Scripter.Factory();
					this.factory.PLSettings.SetOption(ScripterOptionInd.Terminator,DB2Settings.Instance.StatementTerminator);
					this.factory.PLSettings.SetOption(ScripterOptionInd.AddSchemaInName,true);
				}

				return this.factory;
			}
		}
		
		
		[Browsable(false)]
		[XmlIgnore]
		public NodeId ObjParms
		{
			get
			{
				// Builds the node id used for lookups: a procedure or function id named by
				// SpecificName, or by a generated name when that is blank, under the routine's
				// schema, or under the connection's default schema when the schema is blank. The
				// version field is attached to the routine part.
				SQLObject itemType = (this.subroutineType == SubroutineTrl.Type.Procedure ? SQLObject.Procedure : SQLObject.Function);
				string specificName = (string.IsNullOrWhiteSpace(this.SpecificName) ? CNS2Node.GenerateFakeName() : this.SpecificName);
				string schema = (string.IsNullOrWhiteSpace(this.schema) ? this.connection.DefaultSchema : this.schema);
				return NodeId.Create(schema, SQLObject.Schema, null) + NodeId.Create(specificName, itemType, this.version);
			}
		}
		
		
		/// <summary>
		/// Set only when the object was built from a routine in alter mode; otherwise it stays
		/// null.
		/// </summary>
		[Browsable(false)]
		[XmlIgnore]
		public CNS2Routine_ZOS RoutineObject
		{
			get { return this.routineObject; }
		}


		[Browsable(false)]
		public string Name
		{
			// The setter raises OnPropertiesUpdated only when a connection exists. InitProperties
			// writes the field directly, so loading a routine does not raise it.
			get { return this.name; }
			set
			{
				this.name = value;
				
				if (this.connection != null)
				{
					// Refresh the properties visual order
					this.OnPropertiesUpdated(this, null);
				}
			}
		}

		
		[Browsable(false)]
		public string Schema
		{
			// Follows the same pattern as Name: the setter raises OnPropertiesUpdated only when a
			// connection is present, and InitProperties writes the field directly.
			get { return this.schema; }
			set
			{
				this.schema = value;
				
				if (this.connection != null)
				{
					// Refresh the properties visual order
					this.OnPropertiesUpdated(this, null);
				}
			}
		}

		
		[Browsable(false)]
		public SubroutineTrl.Type SubroutineType
		{
			// Plain setter with no refresh. SetDefaults, DisableProperties and ObjParms read this
			// value, so set it before calling them.
			get { return this.subroutineType; }
			set { this.subroutineType = value; }
		}


		[Browsable(false)]
		public SpecificTypeEnum SpecificType
		{
			// The setter does nothing when the type is unchanged. With a connection it first
			// carries language and data access values across through TypeChanged, then rebuilds
			// the flags, then raises the refresh; TypeChanged must come first because
			// DisableProperties forces some values that would otherwise be overwritten. Without a
			// connection only the field changes and the flags keep the old type's state.
			get { return this.specificType; }
			set
			{
				if (this.specificType != value)
				{
					SpecificTypeEnum oldSpecType = this.specificType;
					this.specificType = value;
					
					if (this.connection != null)
					{
						// Update any property values that need to 
						// be changed between type changes
						this.TypeChanged(oldSpecType, value);
						
						// Refresh the properties visual order
						this.DisableProperties();
						this.OnPropertiesUpdated(this, null);
					}
				}
			}
		}
		
		
		/// <summary>
		/// One entry per top-level parameter; the column entries of a table parameter hang under
		/// that parameter's TableColumns, not in this list.
		/// </summary>
		[Browsable(false)]
		public List<ParameterProperties> ParamProperties { get; set; }
		
		
		/// <summary>
		/// Result columns of a table function, appended by InitColumns.
		/// </summary>
		[Browsable(false)]
		public List<ColumnProperties> TableColProperties { get; set; }

		
		/// <summary>
		/// Null until InitReturnInfo runs; Returns yields an empty string while it is null.
		/// </summary>
		[Browsable(false)]
		public ReturnInfo RetInfo { get; set; }

		
		[Browsable(false)]
		public string SQLBodyText { get; set; }

		
		[Browsable(false)]
		public BuildInfo BuildInfo { get; set; }

		
		/// <summary>
		/// Joins each parameter's short form from AsString(true) with commas inside parentheses; an
		/// empty list gives "()".
		/// </summary>
		[Browsable(false)]
		[XmlIgnore]
		public string ShortParameters
		{
			get
			{
				bool first = true;
				string shortParm = "(";

				foreach (ParameterProperties param in this.ParamProperties)
				{
					if (first == false)
					{
						shortParm += ",";
					}
					
					shortParm += param.AsString(true);
					first = false;
				}

				shortParm += ")";
				return shortParm;
			}
		}

		#endregion

		#region General Properties

		[GlobalizedName("Specific name")]
		[GlobalizedCategory("\tGeneral")]
		[PropertyOrder(1)]
		[GlobalizedDescription("Keyword: SPECIFIC")]
		public string SpecificName
		{
			get;
			set;
		}

		
		[GlobalizedName("Version")]
		[GlobalizedCategory("\tGeneral")]
		[PropertyOrder(2)]
		[GlobalizedDescription("Keyword: VERSION")]
		public string Version
		{
			get { return this.version; }
			set { this.version = value; }
		}

		
		[GlobalizedName("Parameters")]
		[GlobalizedCategory("\tGeneral")]
		[PropertyOrder(3)]
		[XmlIgnore]
		public string Parameters
		{
			// Rebuilt from ParamProperties on every read and stored in the parameters field, so a
			// value passed to the setter is replaced at the next read. PropertyFilter returns
			// false for this property whatever the flags say.
			get
			{
				bool first = true;

				this.parameters = "(";
				foreach (ParameterProperties param in this.ParamProperties)
				{
					if (first == false)
					{
						this.parameters += ",";
					}
					
					this.parameters += param.ToString();
					first = false;
				}
				this.parameters += ")";
				return this.parameters;
			}
			set { this.parameters = value; }
		}

		
		[GlobalizedName("Returns")]
		[GlobalizedCategory("\tGeneral")]
		[PropertyOrder(4)]
		[XmlIgnore]
		public string Returns
		{
			// Procedures return an empty string and external table functions return TABLE. Other
			// functions return the cached returns string, filled from RetInfo.ToString() on the
			// first read while it is empty, so a later change to RetInfo does not show until that
			// cache is cleared.
			get
			{
				if (this.subroutineType == SubroutineTrl.Type.Procedure)
				{
					return string.Empty;
				}
				else
				{
					if (this.specificType == SpecificTypeEnum.ExternalTableFunction)
						return ("TABLE");
					else if (this.RetInfo == null)
						return string.Empty;

					if (this.returns == null || this.returns == string.Empty)
					{
						this.returns = this.RetInfo.ToString();
					}

					return this.returns;
				}
			}

			set
			{
				// Do not allow a return value for procedures
				if (this.subroutineType != SubroutineTrl.Type.Procedure && 
					this.specificType != SpecificTypeEnum.ExternalTableFunction &&
					this.RetInfo != null)
				{
					this.returns = value;
				}
			}
		}

		
		/// <summary>
		/// FuncParamStyle and ProcParamStyle share one grid name; which one appears depends on the
		/// type's list, since the external function lists contain FuncParamStyleParam and
		/// ExtProcedureParams contains ProcParamStyleParam.
		/// </summary>
		[GlobalizedName("Parameter style")]
		[GlobalizedCategory("\tGeneral")]
		[PropertyChange(true)]
		[PropertyOrder(5)]
		[GlobalizedDescription("Keyword: PARAMETER STYLE")]
		public FuncParamStyleEnum FuncParamStyle { get; set; }

		
		
		[GlobalizedName("Parameter style")]
		[GlobalizedCategory("\tGeneral")]
		[PropertyChange(true)]
		[PropertyOrder(6)]
		[GlobalizedDescription("Keyword: PARAMETER STYLE")]
		public ProcParamStyleEnum ProcParamStyle { get; set; }

		
		
		/// <summary>
		/// Uses EnumWoDefaultValueConverter, so in alter mode the first value of CCSIDEnum is not
		/// offered.
		/// </summary>
		[GlobalizedName("Parameter CCSID")]
		[GlobalizedCategory("\tGeneral")]
		[PropertyOrder(7)]
		[GlobalizedDescription("Keyword: PARAMETER CCSID")]
		[TypeConverter(typeof(EnumWoDefaultValueConverter))]
		public CCSIDEnum ParameterCCSID { get; set; }


		[GlobalizedName("Parameter Varchar")]
		[GlobalizedCategory("\tGeneral")]
		[PropertyOrder(8)]
		[GlobalizedDescription("Keyword: PARAMETER VARCHAR")]
		public VarcharEnum ParameterVarchar { get; set; }

		
		[Required]
		[Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
		[GlobalizedName("External name")]
		[GlobalizedCategory("\tGeneral")]
		[PropertyOrder(9)]
		[GlobalizedDescription("Keyword: EXTERNAL")]
		public string ExternalName
		{
			// The getter returns the raw field, which CheckPropertyValues may set to null or a
			// single space.
			get
			{
				return (this.externalName);
			}
			set
			{
				// The setter trims both ends, so the value must not be null.
				this.externalName = value.Trim();
			}
		}


		/// <summary>
		/// Four language properties share the grid name and order 10; each type list enables
		/// exactly one of them: FuncLangES for external scalar functions, FuncLangET for external
		/// table functions, ProcLangExt for external procedures and SQLLang for the SQL types.
		/// </summary>
		[GlobalizedName("Language")]
		[GlobalizedCategory("\tGeneral")]
		[PropertyChange(true)]
		[PropertyOrder(10)]
		[GlobalizedDescription("Keyword: LANGUAGE")]
		public FuncLangESEnum FuncLangES { get; set; }

		
		[GlobalizedName("Language")]
		[GlobalizedCategory("\tGeneral")]
		[PropertyOrder(10)]
		[GlobalizedDescription("Keyword: LANGUAGE")]
		public FuncLangETEnum FuncLangET { get; set; }

		
		[GlobalizedName("Language")]
		[GlobalizedCategory("\tGeneral")]
		[PropertyChange(true)]
		[PropertyOrder(10)]
		[GlobalizedDescription("Keyword: LANGUAGE")]
		public ProcLangExtEnum ProcLangExt { get; set; }


		[GlobalizedName("Language")]
		[GlobalizedCategory("\tGeneral")]
		[PropertyOrder(10)]
		[GlobalizedDescription("Keyword: LANGUAGE")]
		public SQLLangEnum SQLLang { get; set; }

		#region Begin SourceSchema

		[Browsable(false)]
		[XmlIgnore]
		public ITrl SchemaList
		{
			// Source list for the schema pickers named in the TrlEditor attributes of SourceSchema
			// and Qualifier; it reads the connection without a null test.
			get { return this.connection.SchemaTrl; }
		}

		
		[Browsable(false)]
		[XmlIgnore]
		public ITrl UserList
		{
			// Builds a new user list object on every read for the PackageOwner picker.
			get { return new UserListTrl(this.connection); }
		}

		
		
		[TrlEditor("SchemaList", TrlDisplayType.Standard)]
		[Editor(typeof(TrlEditor), typeof(UITypeEditor))]
		[GlobalizedName("Source schema")]
		[GlobalizedCategory("\tGeneral")]
		[PropertyOrder(11)]
		[GlobalizedDescription("Keyword: SOURCE")]
		[XmlIgnore]
		public ITrl SourceSchema
		{
			// Returns the stored source schema lookup object; CheckSourced or InitProperties
			// normally creates it.
			get 
			{
				return (this.sourceSchema);
			}
			set
			{
				// Only change the set the value when the location changes
				if (this.sourceSchema.Location != value.Location)
				{
					this.sourceSchema = value;

					// Clear the Source specific name
					this.sourceSpecific = null;

					// If the source function row was locked, it is unlocked and the grid refresh
					// is raised, but only when a connection exists.
					if (this.bParamEnabled[(int) PropertyParamEnum.SourceSpecificParam] == false)
					{
						this.bParamEnabled[(int) PropertyParamEnum.SourceSpecificParam] = true;
						
						if (this.connection != null)
						{
							// Refresh the properties visual order
							this.OnPropertiesUpdated(this, null);
						}
					}
				}
			}
		}
		
		
		[Browsable(false)]
		public string SourceSchemaLocation
		{
			get
			{
				// String form of the source schema for serialization; null when no schema is set.
				if (this.sourceSchema == null)
					return (null);

				return (this.sourceSchema.Location);
			}
		}
		#endregion

		#region Begin SourceSpecificList

		[Browsable(false)]
		[XmlIgnore]
		public ITrl SourceSpecificList
		{
			get
			{
				// Returns null when there is no connection or no source schema. Otherwise it
				// builds the function list path from the connection's type path, the
				// SOURCEFUNCTION segment and the encoded schema name.
				if (this.connection == null || this.sourceSchema == null)
					return (null);

				string path = this.connection.TypeTrlPath + "SOURCEFUNCTION/" + TrlParser.Encode(this.sourceSchema.Parser.DatabaseObject);
				return (new SubroutineSourceFunctionListTrl(path, this.connection));
			}
		}

		
		
		[TrlEditor("SourceSpecificList", TrlDisplayType.Standard)]
		[Required(typeof(TrlEditor))]
		[Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
		[GlobalizedName("Source function")]
		[GlobalizedCategory("\tGeneral")]
		[PropertyOrder(12)]
		[GlobalizedDescription("Keyword: SOURCE")]
		[XmlIgnore]
		public ITrl SourceSpecific
		{
			get 
			{
				return (this.sourceSpecific);
			}
			set
			{
				// A change counts only when the new value is not null and either nothing was set
				// before or the location differs. The value is stored in every case, including
				// null, but the parameters and return type reload only on a change.
				bool changed = false;
				if (value != null)
				{
					if (this.sourceSpecific == null ||
						(this.sourceSpecific.Location != value.Location))
					{
						changed = true;
					}
				}
				
				this.sourceSpecific = value;

				if (changed == true)
				{
					// Drops the argument list from the displayed name, for example
					// F1(INTEGER,CHAR) becomes F1. A parenthesis at position 0 is not treated as a
					// list start.
					string name = this.sourceSpecific.Name;
					int parmOffset = name.IndexOf('(');
					if (parmOffset > 0)
					{
						name = name.Substring(0, parmOffset);
					}

					string version = string.Empty;
					// Takes a connection without a transaction and rolls it back at once, so the
					// catalog read below runs outside any earlier transaction.
					IDbConnection scriptCon = this.connection.DbWithoutTransaction();
					this.connection.RollbackConnection(scriptCon);
					
					// need to get version of the specific function.
					// Can only do this if its a TRL version, not a GUID version
					if (this.sourceSpecific.Parser.Type == "SOURCEFUNCTION")
					{
						// Reads the active function of that schema and name from the routines
						// catalog table, uncommitted and read-only, with the schema and name
						// passed as parameters.
						string query = @"SELECT VERSION, SYSIBM.RTRIM(schema) as schema, SYSIBM.RTRIM(name) as name
FROM SYSIBM.SYSROUTINES WHERE routinetype = 'F' and SCHEMA = ? and name = ? and ACTIVE = 'Y' FOR READ ONLY WITH UR";

						string schema = this.sourceSpecific.Parser.Schema;
						string[] args = new string[] { schema, name };
						FastTable cols = new FastTable();
						
						try
						{
							this.Connection.Adapter(scriptCon, query, args).Fill(cols);
							
							// The first row wins. An empty result makes the indexer throw, and the
							// catch leaves the version empty, so the lookup continues without a
							// version.
							version = cols.Rows[0]["VERSION"].ToString().TrimEnd();
						}
						catch
						{
							// simply cant fetch the version.
						}
					}

					// Combines the source schema, the selected function and the routine type from
					// ObjParms with the version found above into the id of the routine to load.
					NodeId objId = NodeId.Create(this.sourceSchema.Parser.DatabaseObject, SQLObject.Schema, 
												this.sourceSpecific.Parser.DatabaseObject, this.ObjParms.Type,
												version);

					CNS2Routine_ZOS routine = null;
					DB2Scripter.Factory scriptWorks = this.Factory;

					// The connection is taken again if it is missing or no longer open, and rolled
					// back for the same reason as before.
					if (scriptCon == null || scriptCon.State != ConnectionState.Open)
					{
						scriptCon = this.connection.DbWithoutTransaction();
						// must close any open transactions
						this.connection.RollbackConnection(scriptCon);
					}

					// Any failure while loading or applying the source routine is swallowed,
					// leaving the current parameters as they were at the point of failure; the
					// finally block still releases the connection.
					try
					{
						// always display schema names in UDT types
						scriptWorks.PLSettings.SetOption(ScripterOptionInd.DisplayFullNames, true);
						scriptWorks.SetConnection(scriptCon, false);
						// The node returned by the factory is cast to the routine type, so a node
						// of another type throws here and is caught below.
						routine = (CNS2Routine_ZOS) scriptWorks.GetNode(objId, false);

						if (routine != null)
						{
							SubroutineZOSEditorForm edit = this.owner;
							if (edit != null)
							{
								// With an editor, the parameters are cleared through it; without
								// one, only ParamProperties is emptied.
								edit.ClearParameters();
							}
							else
							{
								this.ParamProperties.Clear();
							}
							// Replaces the parameters and return type with those of the source
							// function. InitParameters also resets InititalParameterCount and
							// tells the editor about extended alter.
							this.InitParameters(routine);
							this.InitReturnInfo(routine);
							if (edit != null)
							{
								// parameters are mentioned by grid index, so no work in here required to 
								// consider columns. work is internal to methods.
								edit.ReloadParameters();
								edit.ReloadReturnInfo();
							}
						}
					}
					catch
					{
					}
					finally
					{
						// do not leave an open connection
						this.connection.Release(scriptCon);
						// DisplayFullNames is turned off again because the factory is cached and
						// used for later scripting.
						scriptWorks.PLSettings.SetOption(ScripterOptionInd.DisplayFullNames, false);
					}
				}
			}
		}
		
		
		[Browsable(false)]
		public string SourceSpecificLocation
		{
			get
			{
				if (this.sourceSpecific == null)
					return (null);

				return (this.sourceSpecific.Location);
			}
		}
		#endregion

		[GlobalizedName("Comment")]
		[GlobalizedCategory("\tGeneral")]
		[PropertyOrder(13)]
		[GlobalizedDescription("Routine comment text.")]
		public string Comment { get; set; }

		#endregion

		#region Execution Info Properties

		[GlobalizedName("Allow parallel")]
		[GlobalizedCategory("Execution Info")]
		[PropertyChange(true)]
		[GlobalizedDescription("Keyword: ALLOW/DISALLOW PARALLEL")]
		public bool AllowParallel
		{
			// Backed by a field that DisableProperties and SetDefaults write directly; the setter
			// only stores a new value when it differs and has no side effect.
			get { return (this.allowParallel); }
			set
			{
				if (this.allowParallel != value)
				{
					this.allowParallel = value;
				}
			}
		}

		
		[GlobalizedName("ASU time limit")]
		[GlobalizedCategory("Execution Info")]
		[GlobalizedDescription("Keyword: ASUTIME")]
		public int ASUTimeLimit { get; set; }

		
		[GlobalizedName("Called on null input")]
		[GlobalizedCategory("Execution Info")]
		[GlobalizedDescription("Keyword: CALLED ON NULL INPUT")]
		public bool CalledOnNullInput { get; set; }

		
		[GlobalizedName("Cardinality")]
		[GlobalizedCategory("Execution Info")]
		[GlobalizedDescription("Keyword: CARDINALITY")]
		public double Cardinality { get; set; }

		
		[GlobalizedName("Collection ID")]
		[GlobalizedCategory("Execution Info")]
		[GlobalizedDescription("Keyword: COLLID")]
		public string CollID { get; set; }

		
		[GlobalizedName("Commit on return")]
		[GlobalizedCategory("Execution Info")]
		[GlobalizedDescription("Keyword: COMMIT ON RETURN")]
		public bool CommitOnReturn { get; set; }

		
		/// <summary>
		/// Drives the CommitOnReturn row for native procedures: while this is on,
		/// CheckPropertyValues hides and locks CommitOnReturn.
		/// </summary>
		[GlobalizedName("Autonomous")]
		[GlobalizedCategory("Execution Info")]
		[PropertyChange(true)]
		[GlobalizedDescription("Keyword: AUTONOMOUS")]
		public bool Autonomous { get; set; }

		
		[GlobalizedName("Data access classification")]
		[GlobalizedCategory("Execution Info")]
		[PropertyChange(true)]
		[GlobalizedDescription("Keyword: READS/MODIFIES/CONTAINS/NO SQL")]
		public DataAccessExtEnum DataAccessExt { get; set; }

		
		[GlobalizedName("Data access classification")]
		[GlobalizedCategory("Execution Info")]
		[GlobalizedDescription("Keyword: READS/CONTAINS/NO SQL")]
		public FuncDataAccessETEnum FuncDataAccessET { get; set; }

		
		/// <summary>
		/// Uses FuncDataAccessSQLConverter, which offers all values only for SQL scalar functions
		/// on major version 10 or later.
		/// </summary>
		[GlobalizedName("Data access classification")]
		[GlobalizedCategory("Execution Info")]
		[GlobalizedDescription("Keyword: READS/CONTAINS SQL")]
		[TypeConverter(typeof(FuncDataAccessSQLConverter))]
		public FuncDataAccessSqlEnum FuncDataAccessSQL { get; set; }


		[GlobalizedName("Data access classification")]
		[GlobalizedCategory("Execution Info")]
		[GlobalizedDescription("Keyword: MODIFIES/READS/CONTAINS SQL")]
		public ProcDataAccessSQLEnum ProcDataAccessSQL { get; set; }

		
		[GlobalizedName("DBInfo")]
		[GlobalizedCategory("Execution Info")]
		[GlobalizedDescription("Keyword: (NO) DBINFO")]
		public bool DBInfo { get; set; }

		
		/// <summary>
		/// In alter mode the first value of DebugModeEnum is not offered, through
		/// EnumWoDefaultValueConverter.
		/// </summary>
		[GlobalizedName("Debug mode")]
		[GlobalizedCategory("Execution Info")]
		[GlobalizedDescription("Keyword: DEBUG MODE")]
		[TypeConverter(typeof(EnumWoDefaultValueConverter))]
		public DebugModeEnum DebugMode { get; set; }

		
		[GlobalizedName("Deterministic")]
		[GlobalizedCategory("Execution Info")]
		[PropertyChange(true)]
		[GlobalizedDescription("Keyword: (NOT) DETERMINISTIC")]
		public bool Deterministic { get; set; }

		
		[GlobalizedName("Dynamic result sets")]
		[GlobalizedCategory("Execution Info")]
		[GlobalizedDescription("Keyword: DYNAMIC RESULT SETS")]
		public short DynamicResultSets { get; set; }


		[GlobalizedName("External action")]
		[GlobalizedCategory("Execution Info")]
		[PropertyChange(true)]
		[GlobalizedDescription("Keyword: (NO) EXTERNAL ACTION")]
		public bool ExternalAction { get; set; }

		
		[GlobalizedName("Fenced")]
		[GlobalizedCategory("Execution Info")]
		[GlobalizedDescription("Keyword: FENCED")]
		public bool Fenced { get; set; }

		
		[GlobalizedName("Final call")]
		[GlobalizedCategory("Execution Info")]
		[PropertyChange(true)]
		[GlobalizedDescription("Keyword: (NO) FINAL CALL")]
		public bool FinalCall { get; set; }

		
		[GlobalizedName("Inherit special registers")]
		[GlobalizedCategory("Execution Info")]
		[GlobalizedDescription("Keyword: INHERIT SPECIAL REGISTERS")]
		public bool InheritSpecialRegisters { get; set; }

		
		[PropertyEditorType(typeof(PackagePathPropertyControl))]
		[Editor(typeof(ModalPropertyEditor), typeof(UITypeEditor))]
		[GlobalizedName("Package path")]
		[GlobalizedCategory("Execution Info")]
		[GlobalizedDescription("Keyword: PACKAGE PATH")]
		public string PackagePath { get; set; }


		[GlobalizedName("Program type")]
		[GlobalizedCategory("Execution Info")]
		[GlobalizedDescription("Keyword: PROGRAM TYPE")]
		public ProgramTypeEnum ProgramType { get; set; }

		
		[GlobalizedName("Run options")]
		[GlobalizedCategory("Execution Info")]
		[GlobalizedDescription("Keyword: RUN OPTIONS")]
		public string RunOptions { get; set; }


		[GlobalizedName("Scratchpad")]
		[GlobalizedCategory("Execution Info")]
		[PropertyChange(true)]
		[GlobalizedDescription("Keyword: (NO) SCRATCHPAD")]
		public bool Scratchpad { get; set; }
		
		
		/// <summary>
		/// Kept in step with Scratchpad by CheckPropertyValues: 0 while the scratchpad is off, at
		/// least 100 once it is switched on with no length. InitProperties turns Scratchpad on when
		/// the catalog length is positive.
		/// </summary>
		[GlobalizedName("Scratchpad length")]
		[GlobalizedCategory("Execution Info")]
		[GlobalizedDescription("Keyword: SCRATCHPAD")]
		public int ScratchpadLength { get; set; }

		
		[GlobalizedName("Secured")]
		[GlobalizedCategory("Execution Info")]
		[GlobalizedDescription("Keyword: SECURED")]
		public bool Secured { get; set; }
		
		
		[GlobalizedName("Security")]
		[GlobalizedCategory("Execution Info")]
		[GlobalizedDescription("Keyword: SECURITY")]
		public SecurityTypeEnum Security
		{
			get;
			set;
		}

		
		[GlobalizedName("Static dispatch")]
		[GlobalizedCategory("Execution Info")]
		[GlobalizedDescription("Keyword: STATIC DISPATCH")]
		public bool StaticDispatch { get; set; }
		
		
		[GlobalizedName("Stay resident")]
		[GlobalizedCategory("Execution Info")]
		[GlobalizedDescription("Keyword: STAY RESIDENT")]
		public bool StayResident { get; set; }

		
		[GlobalizedName("Stop after failures")]
		[GlobalizedCategory("Execution Info")]
		[PropertyChange(true)]
		[GlobalizedDescription("Keyword: STOP/CONTINUE AFTER")]
		public StopAfterEnum StopAfter { get; set; }


		/// <summary>
		/// Shown only when StopAfter is neither Continue nor Default, and reset to 0 in those two
		/// cases.
		/// </summary>
		[GlobalizedName("Stop failure count")]
		[GlobalizedCategory("Execution Info")]
		[GlobalizedDescription("Keyword: STOP AFTER")]
		public int StopAfterCount { get; set; }


		/// <summary>
		/// An empty value hides WLMForNested and clears it, for types whose WLM environment row is
		/// visible.
		/// </summary>
		[GlobalizedName("WLM environment")]
		[GlobalizedCategory("Execution Info")]
		[PropertyChange(true)]
		[GlobalizedDescription("Keyword: WLM ENVIRONMENT")]
		public string WLMEnvironment { get; set; }

		
		/// <summary>
		/// For native procedures this is filled from the routine's WLM environment column by
		/// InitWLMDebugEnvironment.
		/// </summary>
		[GlobalizedName("WLM environment for debug mode")]
		[GlobalizedCategory("Execution Info")]
		[PropertyChange(true)]
		[GlobalizedDescription("Keyword: WLM ENVIRONMENT FOR DEBUG MODE")]
		public string WLMForDebug { get; set; }


		[GlobalizedName("WLM for nested")]
		[GlobalizedCategory("Execution Info")]
		[GlobalizedDescription("Keyword: WLM ENVIRONMENT")]
		public bool WLMForNested { get; set; }
		
		
		[GlobalizedName("Business time sensitive")]
		[GlobalizedCategory("Execution Info")]
		[GlobalizedDescription("Keyword: BUSINESS_TIME SENSITIVE")]
		public bool BusinessTimeSensitive { get; set; }

		
		[GlobalizedName("System time sensitive")]
		[GlobalizedCategory("Execution Info")]
		[GlobalizedDescription("Keyword: SYSTEM_TIME SENSITIVE")]
		public bool SystemTimeSensitive { get; set; }

		
		[GlobalizedName("Archive sensitive")]
		[GlobalizedCategory("Execution Info")]
		[GlobalizedDescription("Keyword: ARCHIVE SENSITIVE")]
		public bool ArchiveSensitive { get; set; }
		

		#endregion

		#region Package Info

		[GlobalizedName("Compatibility level")]
		[GlobalizedCategory("Package Info")]
		[GlobalizedDescription("Keyword: APPLCOMPAT")]
		public CompatibilityLevelEnum ApplCompat { get; set; }
		

		[GlobalizedName("Application encoding")]
		[GlobalizedCategory("Package Info")]
		[GlobalizedDescription("Keyword: APPLICATION ENCODING SCHEME")]
		[TypeConverter(typeof(EnumWoDefaultValueConverter))]
		public CCSIDEnum ApplicationEncoding { get; set; }

		
		[GlobalizedName("Current data")]
		[GlobalizedCategory("Package Info")]
		[GlobalizedDescription("Keyword: CURRENT DATA")]
		public YesNoEnum CurrentData { get; set; }


		[GlobalizedName("Defer prepare")]
		[GlobalizedCategory("Package Info")]
		[GlobalizedDescription("Keyword: DEFER, NODEFER")]
		[TypeConverter(typeof(EnumWoDefaultValueConverter))]
		public DeferPrepareEnum DeferPrepare { get; set; }

		
		[GlobalizedName("Degree")]
		[GlobalizedCategory("Package Info")]
		[GlobalizedDescription("Keyword: DEGREE")]
		public DegreeEnum Degree { get; set; }

		
		[GlobalizedName("Dynamic rules")]
		[GlobalizedCategory("Package Info")]
		[GlobalizedDescription("Keyword: DYNAMICRULES")]
		public DynamicRulesEnum DynamicRules { get; set; }
		
		
		[GlobalizedName("Explain")]
		[GlobalizedCategory("Package Info")]
		[GlobalizedDescription("Keyword: WITH/WITHOUT EXPLAIN")]
		public YesNoEnum Explain { get; set; }
		
		
		[GlobalizedName("Immediate write")]
		[GlobalizedCategory("Package Info")]
		[GlobalizedDescription("Keyword: WITH/WITHOUT IMMEDIATE WRITE")]
		public YesNoEnum ImmediateWrite { get; set; }

		
		[GlobalizedName("Isolation level")]
		[GlobalizedCategory("Package Info")]
		[GlobalizedDescription("Keyword: ISOLATION LEVEL")]
		public IsolationEnum Isolation { get; set; }

		
		[GlobalizedName("Keep dynamic")]
		[GlobalizedCategory("Package Info")]
		[GlobalizedDescription("Keyword: WITH/WITHOUT KEEP DYNAMIC")]
		public YesNoEnum KeepDynamic { get; set; }

		
		[GlobalizedName("Optimization hint")]
		[GlobalizedCategory("Package Info")]
		[GlobalizedDescription("Keyword: OPTHINT")]
		public string OptHint { get; set; }


		[TrlEditor("UserList", TrlDisplayType.Standard, false, true)]
		[Editor(typeof(TrlEditor), typeof(UITypeEditor))]
		[GlobalizedName("Package owner")]
		[GlobalizedCategory("Package Info")]
		[GlobalizedDescription("Owner of Native SQL procedure package.")]
		[XmlIgnore]
		public ITrl PackageOwner
		{
			// Returns the stored owner lookup object, which is excluded from XML;
			// PackageOwnerLocation carries the serialized form.
			get
			{
				return (this.packageOwner);
			}
			set
			{
				// Only change the set the value when the location changes
				if (this.packageOwner == null || value == null ||
					(this.packageOwner.Location != value.Location))
				{
					this.packageOwner = value;

					if (this.packageOwner == null)
					{
						this.PackageOwnerLocation = null;
					}
					else
					{
						this.PackageOwnerLocation = this.packageOwner.Location;
					}
				}
			}
		}


		/// <summary>
		/// Serializable string form of the package owner. Setting it directly does not rebuild the
		/// owner lookup object.
		/// </summary>
		[Browsable(false)]
		public string PackageOwnerLocation { get; set; }
		
		
		[TrlEditor("SchemaList", TrlDisplayType.Standard, false, true)]
		[Editor(typeof(TrlEditor), typeof(UITypeEditor))]
		[GlobalizedName("Qualifier")]
		[GlobalizedCategory("Package Info")]
		[GlobalizedDescription("Keyword: QUALIFIER")]
		[XmlIgnore]
		public ITrl Qualifier
		{
			get
			{
				// Returns the stored qualifier lookup object; like PackageOwner it is excluded
				// from XML and mirrored by QualifierLocation.
				return (this.qualifier);
			}
			set
			{
				// Only change the set the value when the location changes
				if (this.qualifier == null || value == null ||
					(this.qualifier.Location != value.Location))
				{
					this.qualifier = value;

					if (this.qualifier == null)
					{
						this.QualifierLocation = null;
					}
					else
					{
						this.QualifierLocation = this.qualifier.Location;
					}
				}
			}
		}


		[Browsable(false)]
		public string QualifierLocation { get; set; }
		
		
		[GlobalizedName("Release at")]
		[GlobalizedCategory("Package Info")]
		[GlobalizedDescription("Keyword: RELEASE")]
		public ReleaseEnum Release { get; set; }
		

		[GlobalizedName("Reoptimize")]
		[GlobalizedCategory("Package Info")]
		[GlobalizedDescription("Keyword: REOPT")]
		public ReoptEnumV8 Reopt { get; set; }

		
		/// <summary>
		/// Named by the EnumFilter attribute on Rounding. It returns false only for Default in
		/// alter mode, so that value is left out when altering and every other value is kept.
		/// </summary>
		public bool FilterRounding(RoundingEnum roundingValue)
		{
			return (roundingValue == RoundingEnum.Default && this.IsAlter) ? false : true;
		}

		
		[TypeConverter(typeof(EnumFilteredConverter))]
		[EnumFilter("FilterRounding")]
		[GlobalizedName("Rounding")]
		[GlobalizedCategory("Package Info")]
		[GlobalizedDescription("Keyword: ROUNDING")]
		public RoundingEnum Rounding { get; set; }
		

		[PropertyEditorType(typeof(SQLPathPropertyControl))]
		[Editor(typeof(ModalPropertyEditor), typeof(UITypeEditor))]
		[GlobalizedName("SQL Path")]
		[GlobalizedCategory("Package Info")]
		[GlobalizedDescription("Keyword: SQL PATH")]
		public string SQLPath
		{
			// Backed by sqlPath, which InitProperties writes directly from the catalog for SQL
			// scalar functions and native procedures.
			get { return this.sqlPath; }
			set { this.sqlPath = value; }
		}

		
		[GlobalizedName("Validate")]
		[GlobalizedCategory("Package Info")]
		[GlobalizedDescription("Keyword: VALIDATE")]
		public ValidateEnum Validate { get; set; }


		[GlobalizedName("Concurrent Access Resolution")]
		[GlobalizedCategory("Package Info")]
		[GlobalizedDescription("Keyword: CONCURRENT ACCESS RESOLUTION")]
		public ConcurrentAccessResolutionEnum ConcurrentAccessResolution { get; set; }


		[GlobalizedName("Query acceleration")]
		[GlobalizedCategory("Package Info")]
		[GlobalizedDescription("Keyword: QUERY ACCELERATION")]
		public QueryAccelerationEnum QueryAcceleration { get; set; }


		[GlobalizedName("Get archived data on the accelerator")]
		[GlobalizedCategory("Package Info")]
		[GlobalizedDescription("Keyword: GET_ACCEL_ARCHIVE")]
		public GetAccelArchiveEnum GetAccelArchive { get; set; }


		[GlobalizedName("Concentrate Statements")]
		[GlobalizedCategory("Package Info")]
		[GlobalizedDescription("Keyword: CONCENTRATE STATEMENTS")]
		public ConcentrateStatementsEnum ConcentrateStatements { get; set; }


		#endregion

		#region Precompile Info

		[GlobalizedName("Date format")]
		[GlobalizedCategory("Precompile Info")]
		[GlobalizedDescription("Keyword: DATE FORMAT")]
		[TypeConverter(typeof(EnumWoDefaultValueConverter))]
		public DateTimeFormatEnum DateFormat { get; set; }


		[GlobalizedName("Decimal precision")]
		[GlobalizedCategory("Precompile Info")]
		[PropertyChange(true)]
		[GlobalizedDescription("Keyword: DECIMAL")]
		public DecimalPrecisionEnum DecimalPrecision { get; set; }


		[GlobalizedName("Decimal scale")]
		[GlobalizedCategory("Precompile Info")]
		[GlobalizedDescription("Keyword: DECIMAL")]
		public DecimalScaleEnum DecimalScale { get; set; }


		[GlobalizedName("FOR UPDATE clause required")]
		[GlobalizedCategory("Precompile Info")]
		[GlobalizedDescription("Keyword: FOR UPDATE CLAUSE")]
		public YesNoEnum ForUpdate { get; set; }


		[GlobalizedName("Time format")]
		[GlobalizedCategory("Precompile Info")]
		[GlobalizedDescription("Keyword: TIME FORMAT")]
		[TypeConverter(typeof(EnumWoDefaultValueConverter))]
		public DateTimeFormatEnum TimeFormat { get; set; }

		#endregion

		#region Private variables

		/// <summary>
		/// Editor form that owns this object; null when built with the parameterless constructor,
		/// and read by InitParameters and the SourceSpecific setter only when present.
		/// </summary>
		private SubroutineZOSEditorForm owner;

		private IConnection connection;

		/// <summary>
		/// Cached scripting factory created by the Factory getter.
		/// </summary>
		private DB2Scripter.Factory factory;

		private CNS2Routine_ZOS routineObject;

		private SubroutineTrl.Type subroutineType;

		private SpecificTypeEnum specificType;

		/// <summary>
		/// Cache rebuilt by every read of Parameters.
		/// </summary>
		private string parameters;

		/// <summary>
		/// Cached return text; filled from RetInfo only while empty.
		/// </summary>
		private string returns;

		private bool allowParallel;

		/// <summary>
		/// Raw external name; CheckPropertyValues may set it to null or a single space, bypassing
		/// the trim in the setter.
		/// </summary>
		private string externalName;

		private ITrl packageOwner;

		private ITrl qualifier;

		private ITrl sourceSchema;

		/// <summary>
		/// Selected source function; CheckSourced gives non-sourced types an object whose path ends
		/// in None when it is null.
		/// </summary>
		private ITrl sourceSpecific;

		/// <summary>
		/// Visible flags, one per PropertyParamEnum member below MaxParam, read by PropertyFilter.
		/// </summary>
		private bool[] bParamVisible;

		/// <summary>
		/// Enabled flags with the same indexing, read by ForceReadOnly.
		/// </summary>
		private bool[] bParamEnabled;

		private string name = string.Empty;
		
		private string schema = string.Empty;

		private string version = string.Empty;

		private string sqlPath = string.Empty;

		#endregion

		#region Private Methods / Properties

		protected override bool PropertyFilter(PropertyDescriptor property)
		{
			// Parameters and Returns always get false here, the same answer given to a mapped
			// property whose visible flag is clear.
			if (property.Name == "Parameters" || property.Name == "Returns")
			{
				return false;
			}
			
			// A property not listed in PropertyDictionary always passes; a listed one passes only
			// when its visible flag is set. The flag arrays must exist before this runs.
			return !PropertyDictionary.ContainsKey(property.Name) || this.bParamVisible[(int) PropertyDictionary[property.Name]];
		}

		
		protected override bool ForceReadOnly(PropertyDescriptor property)
		{
			if (property.Name == "Parameters" || property.Name == "Returns")
			{
				return false;
			}

			// Forces read-only only for listed properties whose enabled flag is clear; unlisted
			// properties and Parameters and Returns are never forced.
			return PropertyDictionary.ContainsKey(property.Name) && this.bParamEnabled[(int) PropertyDictionary[property.Name]] == false;
		}


		/// <summary>
		/// Carries values between the parallel enums of the old and new types by member name, using
		/// Enum.Parse on the current value's name. If the target enum has no member with that name,
		/// the exception is swallowed and the target keeps its value. The two blocks are separate
		/// so a failed language copy does not skip the data access copy.
		/// </summary>
		private void TypeChanged(SpecificTypeEnum oldType, SpecificTypeEnum newType)
		{
			try
			{
				if (oldType == SpecificTypeEnum.ExternalScalarFunction && newType == SpecificTypeEnum.ExternalTableFunction)
				{
					this.FuncLangET = (FuncLangETEnum) Enum.Parse(typeof(FuncLangETEnum), this.FuncLangES.ToString());
				}
				else if (oldType == SpecificTypeEnum.ExternalTableFunction && newType == SpecificTypeEnum.ExternalScalarFunction)
				{
					this.FuncLangES = (FuncLangESEnum) Enum.Parse(typeof(FuncLangESEnum), this.FuncLangET.ToString());
				}
			}
			catch
			{
			}

			try
			{
				// Between external scalar and external table functions the general and table data
				// access values are swapped; between an external procedure and either SQL
				// procedure type the general and procedure data access values are swapped.
				if (oldType == SpecificTypeEnum.ExternalScalarFunction && newType == SpecificTypeEnum.ExternalTableFunction)
				{
					this.FuncDataAccessET = (FuncDataAccessETEnum) Enum.Parse(typeof(FuncDataAccessETEnum), this.DataAccessExt.ToString());
				}
				else if (oldType == SpecificTypeEnum.ExternalTableFunction && newType == SpecificTypeEnum.ExternalScalarFunction)
				{
					this.DataAccessExt = (DataAccessExtEnum) Enum.Parse(typeof(DataAccessExtEnum), this.FuncDataAccessET.ToString());
				}
				else if (oldType == SpecificTypeEnum.ExternalProcedure &&
					(newType == SpecificTypeEnum.ExternalSQLProcedure || newType == SpecificTypeEnum.NativeSQLProcedure))
				{
					this.ProcDataAccessSQL = (ProcDataAccessSQLEnum) Enum.Parse(typeof(ProcDataAccessSQLEnum), this.DataAccessExt.ToString());
				}
				else if ((oldType == SpecificTypeEnum.ExternalSQLProcedure || oldType == SpecificTypeEnum.NativeSQLProcedure) &&
					newType == SpecificTypeEnum.ExternalProcedure)
				{
					this.DataAccessExt = (DataAccessExtEnum) Enum.Parse(typeof(DataAccessExtEnum), this.ProcDataAccessSQL.ToString());
				}
			}
			catch
			{
			}

			// Ensures the source lookup objects exist for the new type.
			this.CheckSourced();
		}


		/// <summary>
		/// Does nothing without a connection. It guarantees a source schema object, using the
		/// connection's default schema when none exists, so the SourceSchema setter always has a
		/// current location to compare.
		/// </summary>
		private void CheckSourced()
		{
			if (this.connection == null)
			{
				return;
			}

			if (this.sourceSchema == null || !(this.sourceSchema is SchemaTrl))
			{
				string path = this.connection.SchemaTrl.Location + "/" + TrlParser.Encode(this.connection.DefaultSchema);
				this.sourceSchema = new SchemaTrl(path, this.connection);
			}

			// A sourced function may keep only a real routine selection, so any other object is
			// dropped. For other types a missing selection is filled with an object whose path
			// ends in None.
			if (this.specificType == SpecificTypeEnum.SourcedFunction)
			{
				if (this.sourceSpecific != null && !(this.sourceSpecific is SubroutineTrl))
				{
					this.sourceSpecific = null;
				}
			}
			else if (this.sourceSpecific == null)
			{
				string path = this.connection.TypeTrlPath + TrlParser.Encode("FUNCTION") + "/" + TrlParser.Encode(this.connection.DefaultSchema) + "/None";
				this.sourceSpecific = new BaseTrl(path, this.connection);
			}
		}


		/// <summary>
		/// Loads a routine in this order: identity, routine kind, type, defaults, the type's
		/// catalog values, flags, parameters and, for table functions, columns. It always returns
		/// true; errors surface as exceptions.
		/// </summary>
		private bool InitProperties(CNS2Routine_ZOS subrtnObject)
		{
			this.schema = subrtnObject.RealFullID.SchemaName;
			string trueName = subrtnObject.TrueName;
			// Cuts the argument list from the true name, for example F1(INTEGER) becomes F1; a
			// parenthesis at position 0 is kept.
			int parmOffset = trueName.IndexOf('(');
			if (parmOffset > 0)
			{
				trueName = trueName.Substring(0, parmOffset);
			}
			this.name = DB2BaseDoeForm.NameToUI(trueName);
			this.SpecificName = DB2BaseDoeForm.NameToUI(subrtnObject.SpecificName);

			if (subrtnObject.ItemType == SQLObject.Procedure)
			{
				this.subroutineType = SubroutineTrl.Type.Procedure;
			}
			else
			{
				this.subroutineType = SubroutineTrl.Type.Function;
			}

			if (this.IsAlter)
			{
				// The routine object is kept only when altering, so RoutineObject stays null when
				// creating from an existing routine.
				this.routineObject = subrtnObject;
			}

			// The type must be known before SetDefaults, which chooses CalledOnNullInput and other
			// defaults from it.
			this.InitSpecificType(subrtnObject);
			this.SetDefaults();

			if (subrtnObject.Comments != null)
			{
				this.Comment = subrtnObject.Comments;
			}

			switch (this.specificType)
			{
				case SpecificTypeEnum.ExternalScalarFunction:
				case SpecificTypeEnum.ExternalTableFunction:
					// External scalar and table functions share one copy of their catalog values;
					// only the parameter varchar and return handling depend on which one it is.
					this.externalName = subrtnObject.ExternalName.TrimEnd();
					this.InitParameterCCSID(subrtnObject);
					this.allowParallel = subrtnObject.AllowParallel.Value;
					this.ASUTimeLimit = subrtnObject.AsuTime;
					this.CalledOnNullInput = subrtnObject.NullCall;
					this.Cardinality = subrtnObject.Cardinality;
					this.CollID = subrtnObject.CollId.TrimEnd();
					this.DBInfo = subrtnObject.HasDbInfo;
					this.Deterministic = subrtnObject.Deterministic.Value;
					this.ExternalAction = subrtnObject.HasExternalAction.Value;
					this.Fenced = subrtnObject.Fenced;
					this.FinalCall = subrtnObject.FinalCalls;
					this.InheritSpecialRegisters = subrtnObject.InheritSpecialRegisters;
					this.InitProgramType(subrtnObject);
					this.PackagePath = subrtnObject.PackagePath;
					this.RunOptions = subrtnObject.RunOptions.TrimEnd();
					this.ScratchpadLength = subrtnObject.ScratchpadLength;
					// The catalog has no separate scratchpad switch here; a positive length turns
					// it on.
					if (this.ScratchpadLength > 0)
					{
						this.Scratchpad = true;
					}
					this.InitSecurity(subrtnObject);
					this.StayResident = subrtnObject.StayingResident;
					this.InitParamStyle(subrtnObject);
					this.InitLanguage(subrtnObject);
					// InitLanguage must run before this test, which reads parameter varchar only
					// for C routines and otherwise leaves the NULTERM default.
					if ((this.specificType == SpecificTypeEnum.ExternalTableFunction && this.FuncLangET == FuncLangETEnum.C) ||
						(this.specificType == SpecificTypeEnum.ExternalScalarFunction && this.FuncLangES == FuncLangESEnum.C))
					{
						this.InitParameterVarchar(subrtnObject);
					}
					this.InitDataAccess(subrtnObject);
					this.InitStopAfter(subrtnObject);
					this.InitWLMEnvironment(subrtnObject);
					this.InitReturnInfo(subrtnObject);
					this.Secured = subrtnObject.Secured;
					break;

				case SpecificTypeEnum.SQLScalarFunction:
				case SpecificTypeEnum.SQLTableFunction:
				case SpecificTypeEnum.InlinedSQLScalarFunction:
					this.InitParameterCCSID(subrtnObject);
					this.CalledOnNullInput = subrtnObject.NullCall;
					this.Deterministic = subrtnObject.Deterministic.Value;
					this.ExternalAction = subrtnObject.HasExternalAction.Value;
					this.InitLanguage(subrtnObject);
					this.InitDataAccess(subrtnObject);
					this.InitReturnInfo(subrtnObject);
					this.SQLBodyText = subrtnObject.Body;
					// The version is read only when altering or loading a template, so a new
					// routine based on an existing one starts without a version; a null result
					// becomes an empty string. When not altering, Owner must not be null.
					if (this.IsAlter || this.Owner.LoadingTemplate)
					{
						this.version = DB2BaseDoeForm.NameToUI(subrtnObject.Version) ?? string.Empty;
					}
					if (this.specificType == SpecificTypeEnum.SQLTableFunction)
					{
						this.Cardinality = subrtnObject.Cardinality;
					}
					this.Secured = subrtnObject.Secured;
					this.BusinessTimeSensitive = subrtnObject.BusinessTimeSensitive;
					this.SystemTimeSensitive = subrtnObject.SystemTimeSensitive;
					this.ArchiveSensitive = subrtnObject.ArchiveSensitive;
					this.ApplCompat = this.InitApplCompat(subrtnObject.ApplCompat);

					// The package options below are read only for SQL scalar functions; SQL table
					// and inlined functions keep their defaults.
					if (this.specificType == SpecificTypeEnum.SQLScalarFunction)
					{
						this.InitDebugMode(subrtnObject);
						this.ASUTimeLimit = subrtnObject.AsuTime;
						this.InheritSpecialRegisters = subrtnObject.InheritSpecialRegisters;

						// A catalog value outside the three handled cases keeps the SetDefaults
						// value None.
						switch (subrtnObject.Reopt)
						{
							case ReoptVarInd.ALWAYS:
								this.Reopt = ReoptEnumV8.Always;
								break;
							case ReoptVarInd.ONCE:
								this.Reopt = ReoptEnumV8.Once;
								break;
							case ReoptVarInd.NONE:
								this.Reopt = ReoptEnumV8.None;
								break;
						}

						this.CurrentData = subrtnObject.CurrentData ? YesNoEnum.Yes : YesNoEnum.No;
						this.OptHint = subrtnObject.OptHint;

						// A value not handled here leaves ConcurrentAccessResolution at whatever
						// it held, since SetDefaults does not set it.
						switch (subrtnObject.ConcurrentAccessResolution)
						{
							case ConcurrentAccessResolutionInd.USE_CURRENTLY_COMMITED:
								this.ConcurrentAccessResolution = ConcurrentAccessResolutionEnum.UseCurrentlyCommitted;
								break;
							case ConcurrentAccessResolutionInd.WAIT_FOR_OUTCOME:
								this.ConcurrentAccessResolution = ConcurrentAccessResolutionEnum.WaitForOutcome;
								break;
							case ConcurrentAccessResolutionInd.Undefined:
								this.ConcurrentAccessResolution = ConcurrentAccessResolutionEnum.Blank;
								break;
						}

						// Both Undefined and Off map to Default, so a routine with statement
						// concentration off reads the same as one with no setting.
						switch (subrtnObject.ConcentrateStatements)
						{
							case ConcentrateStatementsInd.Undefined:
							case ConcentrateStatementsInd.Off:
								this.ConcentrateStatements = ConcentrateStatementsEnum.Default;
								break;
							case ConcentrateStatementsInd.WithLiterals:
								this.ConcentrateStatements = ConcentrateStatementsEnum.WithLiterals;
								break;
						}

						this.InitDynamicRules(subrtnObject);
						this.InitApplicationEncoding(subrtnObject);
						this.Explain = subrtnObject.Explain ? YesNoEnum.Yes : YesNoEnum.No;
						this.InitImmedWrite(subrtnObject);
						this.Validate = subrtnObject.ValidateOnBind ? ValidateEnum.Bind : ValidateEnum.Run;
						if (!string.IsNullOrEmpty(subrtnObject.Qualifiers))
						{
							this.qualifier = new SchemaTrl(this.Connection.SchemaTrl.Location + "/" + TrlParser.Encode(subrtnObject.Qualifiers), this.Connection);
						}
						if (!string.IsNullOrEmpty(subrtnObject.PackageOwner))
						{
							this.packageOwner = new UserTrl(this.Connection.TypeTrlPath + "USER/QUEST_SCHEMA_PLACE_HOLDER/" + TrlParser.Encode(subrtnObject.PackageOwner), this.Connection);
						}
						this.InitDecimal(subrtnObject);
						// Only ONE maps to One; every other catalog value maps to Any.
						this.Degree = subrtnObject.Degrees == CNS2Routine_ZOS.Degree.ONE ? DegreeEnum.One : DegreeEnum.Any;
						this.DateFormat = this.InitDTFormat(subrtnObject.DateFormat);
						this.TimeFormat = this.InitDTFormat(subrtnObject.TimeFormat);
						this.InitIsolation(subrtnObject);
						// Only OPTIONAL maps to No; every other value means the FOR UPDATE clause
						// is required.
						this.ForUpdate = subrtnObject.UpdateClauses == CNS2Routine_ZOS.UpdateClause.OPTIONAL ? YesNoEnum.No : YesNoEnum.Yes;
						this.sqlPath = subrtnObject.SqlPath;
						this.InitRounding(subrtnObject);
					}
					break;

				// Builds the source schema from the source routine's schema, then looks up that
				// function's properties to read the specific NAME from the first row; with no row
				// the specific name stays null. The selection is then built from schema, name and
				// specific name.
				case SpecificTypeEnum.SourcedFunction:
				{
					string schemaPath = this.connection.SchemaTrl.Location + "/";
					this.InitParameterCCSID(subrtnObject);
					schemaPath += TrlParser.Encode(subrtnObject.SourceRoutine.SchemaName);
					this.sourceSchema = new SchemaTrl(schemaPath, this.connection);

					string functionPath = this.connection.TypeTrlPath + "FUNCTION/" + TrlParser.Encode(this.sourceSchema.Name) + "/" + TrlParser.Encode(subrtnObject.SourceRoutine.Name.TrimEnd());
					SubroutinePropertyTrl propertyTrl = new SubroutinePropertyTrl(functionPath, this.connection);
					string specific = null;
					if (propertyTrl.FastTable != null && propertyTrl.FastTable.Rows.Count > 0)
					{
						FastRow row = propertyTrl.FastTable.Rows[0];
						specific = row["NAME"].ToString();
					}
					this.sourceSpecific = SubroutineTrl.CreateTrl(this.connection, "FUNCTION", this.sourceSchema.Name, subrtnObject.SourceRoutine.Name, specific, null, null, null, null, null);
					this.InitReturnInfo(subrtnObject);
					break;
				}

				case SpecificTypeEnum.ExternalProcedure:
				case SpecificTypeEnum.ExternalSQLProcedure:
					this.InitParameterCCSID(subrtnObject);
					this.ASUTimeLimit = subrtnObject.AsuTime;
					this.CalledOnNullInput = subrtnObject.NullCall;
					this.CollID = subrtnObject.CollId.TrimEnd();
					this.CommitOnReturn = subrtnObject.CommitOnReturn;
					this.DBInfo = subrtnObject.HasDbInfo;
					this.Deterministic = subrtnObject.Deterministic.Value;
					this.DynamicResultSets = subrtnObject.DynamicResSets;
					this.Fenced = subrtnObject.Fenced;
					this.InheritSpecialRegisters = subrtnObject.InheritSpecialRegisters;
					this.InitProgramType(subrtnObject);
					this.RunOptions = subrtnObject.RunOptions.TrimEnd();
					this.InitSecurity(subrtnObject);
					this.StayResident = subrtnObject.StayingResident;
					this.InitLanguage(subrtnObject);
					// External procedures take their external name, package path, parameter style
					// and, for C, parameter varchar; external SQL procedures take their SQL body
					// instead.
					if (this.specificType == SpecificTypeEnum.ExternalProcedure)
					{
						this.externalName = subrtnObject.ExternalName.TrimEnd();
						this.PackagePath = subrtnObject.PackagePath;
						this.InitParamStyle(subrtnObject);
						if (this.ProcLangExt == ProcLangExtEnum.C)
						{
							this.InitParameterVarchar(subrtnObject);
						}
					}
					else
					{
						this.SQLBodyText = subrtnObject.Body;
					}
					// Debug mode is read only for Java procedures; other languages keep Default.
					if (this.ProcLangExt == ProcLangExtEnum.Java)
					{
						this.InitDebugMode(subrtnObject);
					}
					this.InitDataAccess(subrtnObject);
					this.InitStopAfter(subrtnObject);
					this.InitWLMEnvironment(subrtnObject);
					break;

				// Native SQL procedures read their version only when altering or loading a
				// template, like SQL functions.
				case SpecificTypeEnum.NativeSQLProcedure:
					if (this.IsAlter || this.Owner.LoadingTemplate)
					{
						this.version = DB2BaseDoeForm.NameToUI(subrtnObject.Version);
					}
					this.Deterministic = subrtnObject.Deterministic.Value;
					this.InitDataAccess(subrtnObject);
					this.CalledOnNullInput = subrtnObject.NullCall;
					this.DynamicResultSets = subrtnObject.DynamicResSets;
					this.InitDebugMode(subrtnObject);
					this.InitParameterCCSID(subrtnObject);
					if (!string.IsNullOrEmpty(subrtnObject.Qualifiers))
					{
						this.qualifier = new SchemaTrl(this.Connection.SchemaTrl.Location + "/" + TrlParser.Encode(subrtnObject.Qualifiers), this.Connection);
					}
					if (!string.IsNullOrEmpty(subrtnObject.PackageOwner))
					{
						this.packageOwner = new UserTrl(this.Connection.TypeTrlPath + "USER/QUEST_SCHEMA_PLACE_HOLDER/" + TrlParser.Encode(subrtnObject.PackageOwner), this.Connection);
					}
					this.ASUTimeLimit = subrtnObject.AsuTime;
					this.CommitOnReturn = subrtnObject.CommitOnReturn;
					this.Autonomous = subrtnObject.Autonomous;
					this.Fenced = subrtnObject.Fenced;
					this.InheritSpecialRegisters = subrtnObject.InheritSpecialRegisters;
					// For native procedures the catalog WLM environment value becomes the WLM
					// environment for debug mode, not WLMEnvironment.
					this.InitWLMDebugEnvironment(subrtnObject);
					this.InitDeferPrepare(subrtnObject);
					this.CurrentData = subrtnObject.CurrentData ? YesNoEnum.Yes : YesNoEnum.No;
					this.Degree = subrtnObject.Degrees == CNS2Routine_ZOS.Degree.ONE ? DegreeEnum.One : DegreeEnum.Any;
					this.InitDynamicRules(subrtnObject);
					this.InitApplicationEncoding(subrtnObject);
					this.Explain = subrtnObject.Explain ? YesNoEnum.Yes : YesNoEnum.No;
					this.InitImmedWrite(subrtnObject);
					this.InitIsolation(subrtnObject);
					this.KeepDynamic = subrtnObject.KeepDynamic ? YesNoEnum.Yes : YesNoEnum.No;
					this.OptHint = subrtnObject.OptHint;
					this.sqlPath = subrtnObject.SqlPath;
					this.InitRelease(subrtnObject);
					this.InitReopt(subrtnObject);
					this.Validate = subrtnObject.ValidateOnBind ? ValidateEnum.Bind : ValidateEnum.Run;
					this.InitRounding(subrtnObject);
					this.DateFormat = this.InitDTFormat(subrtnObject.DateFormat);
					this.TimeFormat = this.InitDTFormat(subrtnObject.TimeFormat);
					this.ForUpdate = subrtnObject.UpdateClauses == CNS2Routine_ZOS.UpdateClause.OPTIONAL ? YesNoEnum.No : YesNoEnum.Yes;
					this.InitDecimal(subrtnObject);
					this.SQLBodyText = subrtnObject.Body;
					this.BusinessTimeSensitive = subrtnObject.BusinessTimeSensitive;
					this.SystemTimeSensitive = subrtnObject.SystemTimeSensitive;
					this.ArchiveSensitive = subrtnObject.ArchiveSensitive;
					this.ApplCompat = this.InitApplCompat(subrtnObject.ApplCompat);
					break;

				// A type not handled above gets both arrays allocated if needed and every flag
				// cleared.
				default:
					if (this.bParamVisible == null)
					{
						this.bParamVisible = new bool[(int) PropertyParamEnum.MaxParam];
					}
					if (this.bParamEnabled == null)
					{
						this.bParamEnabled = new bool[(int) PropertyParamEnum.MaxParam];
					}
					for (int i = 0; i < (int) PropertyParamEnum.MaxParam; ++i)
					{
						this.bParamVisible[i] = false;
						this.bParamEnabled[i] = false;
					}
					break;
			}

			// Flags are built after the catalog values are copied, so values a type pins override
			// the catalog. For example, an external scalar function whose catalog row says not
			// fenced ends up with Fenced true.
			this.DisableProperties();
			this.InitParameters(subrtnObject);
			if (this.specificType == SpecificTypeEnum.ExternalTableFunction || this.specificType == SpecificTypeEnum.SQLTableFunction)
			{
				// Only table functions have result columns to load.
				this.InitColumns(subrtnObject);
			}
			return true;
		}


		/// <summary>
		/// Chooses the specific type from the routine kind and catalog attributes. Functions:
		/// sourced first; SQL or unknown language gives an SQL table function, an inlined scalar
		/// function when Inline is Y, or else an SQL scalar function; other languages give an
		/// external table or scalar function. Procedures: non-SQL language gives an external
		/// procedure; SQL with a major version 9 or later connection and a non-blank version gives
		/// a native procedure; otherwise an external SQL procedure. For example, an SQL procedure
		/// with a version on major 11 becomes native, on major 8 external SQL.
		/// </summary>
		private void InitSpecificType(CNS2Routine_ZOS subrtnObject)
		{
			this.specificType = SpecificTypeEnum.UnknownSubroutine;

			if (this.subroutineType == SubroutineTrl.Type.Function)
			{
				if (subrtnObject.Sourced)
				{
					this.specificType = SpecificTypeEnum.SourcedFunction;
					return;
				}

				if (subrtnObject.Language == CNS2Routine.LanguageInd.SQL || subrtnObject.Language == CNS2Routine.LanguageInd.Unknown)
				{
					if (subrtnObject.FunctionType == CNS2Routine.FunctionTypeInd.Table)
					{
						this.specificType = SpecificTypeEnum.SQLTableFunction;
						return;
					}
					if (subrtnObject.Inline == "Y")
					{
						this.specificType = SpecificTypeEnum.InlinedSQLScalarFunction;
						return;
					}
					this.specificType = SpecificTypeEnum.SQLScalarFunction;
					return;
				}

				if (subrtnObject.FunctionType == CNS2Routine.FunctionTypeInd.Table)
				{
					this.specificType = SpecificTypeEnum.ExternalTableFunction;
					return;
				}
				this.specificType = SpecificTypeEnum.ExternalScalarFunction;
				return;
			}

			if (this.subroutineType == SubroutineTrl.Type.Procedure)
			{
				if (subrtnObject.Language != CNS2Routine.LanguageInd.SQL)
				{
					this.specificType = SpecificTypeEnum.ExternalProcedure;
					return;
				}
				if (this.connection.Version.Major >= 9 && !string.IsNullOrWhiteSpace(subrtnObject.Version))
				{
					this.specificType = SpecificTypeEnum.NativeSQLProcedure;
					return;
				}
				this.specificType = SpecificTypeEnum.ExternalSQLProcedure;
			}
		}


		/// <summary>
		/// Maps the catalog parameter style onto both style properties. GENERAL and GENERAL WITH
		/// NULLS exist only for procedures, so they leave FuncParamStyle at its default SQL; any
		/// unknown style sets both to SQL.
		/// </summary>
		private void InitParamStyle(CNS2Routine_ZOS subrtnObject)
		{
			switch (subrtnObject.ParameterStyle)
			{
				case CNS2Routine.ParameterStyleInd.JAVA:
					this.FuncParamStyle = FuncParamStyleEnum.Java;
					this.ProcParamStyle = ProcParamStyleEnum.Java;
					break;
				case CNS2Routine.ParameterStyleInd.SQL:
					this.FuncParamStyle = FuncParamStyleEnum.SQL;
					this.ProcParamStyle = ProcParamStyleEnum.SQL;
					break;
				case CNS2Routine.ParameterStyleInd.GENERAL:
					this.ProcParamStyle = ProcParamStyleEnum.General;
					break;
				case CNS2Routine.ParameterStyleInd.GENERAL_WITH_NULLS:
					this.ProcParamStyle = ProcParamStyleEnum.GeneralWNulls;
					break;
				default:
					this.FuncParamStyle = FuncParamStyleEnum.SQL;
					this.ProcParamStyle = ProcParamStyleEnum.SQL;
					break;
			}
		}


		/// <summary>
		/// Unknown encodings map to Default.
		/// </summary>
		private void InitParameterCCSID(CNS2Routine_ZOS subrtnObject)
		{
			switch (subrtnObject.ParameterCCSID)
			{
				case DB2EncodingInd.ASCII:
					this.ParameterCCSID = CCSIDEnum.ASCII;
					break;
				case DB2EncodingInd.EBCDIC:
					this.ParameterCCSID = CCSIDEnum.EBCDIC;
					break;
				case DB2EncodingInd.Unicode:
					this.ParameterCCSID = CCSIDEnum.Unicode;
					break;
				default:
					this.ParameterCCSID = CCSIDEnum.Default;
					break;
			}
		}


		/// <summary>
		/// Only STRUCTURE is kept; every other value becomes NULTERM.
		/// </summary>
		private void InitParameterVarchar(CNS2Routine_ZOS subrtnObject)
		{
			if (subrtnObject.ParameterVarchar == CNS2Routine_ZOS.ParameterVarcharInd.STRUCTURE)
			{
				this.ParameterVarchar = VarcharEnum.STRUCTURE;
				return;
			}
			this.ParameterVarchar = VarcharEnum.NULTERM;
		}


		/// <summary>
		/// Sets the language in every parallel property at once so TypeChanged finds consistent
		/// values if the type changes later. Java leaves FuncLangET alone and Rexx sets only
		/// ProcLangExt; an unhandled language keeps the SetDefaults values.
		/// </summary>
		private void InitLanguage(CNS2Routine_ZOS subrtnObject)
		{
			this.SQLLang = SQLLangEnum.SQL;

			switch (subrtnObject.Language)
			{
				case CNS2Routine.LanguageInd.ASSEMBLE:
					this.FuncLangES = FuncLangESEnum.Assemble;
					this.FuncLangET = FuncLangETEnum.Assemble;
					this.ProcLangExt = ProcLangExtEnum.Assemble;
					break;
				case CNS2Routine.LanguageInd.C:
					this.FuncLangES = FuncLangESEnum.C;
					this.FuncLangET = FuncLangETEnum.C;
					this.ProcLangExt = ProcLangExtEnum.C;
					break;
				case CNS2Routine.LanguageInd.COBOL:
					this.FuncLangES = FuncLangESEnum.Cobol;
					this.FuncLangET = FuncLangETEnum.Cobol;
					this.ProcLangExt = ProcLangExtEnum.Cobol;
					break;
				case CNS2Routine.LanguageInd.PLI:
					this.FuncLangES = FuncLangESEnum.PLI;
					this.FuncLangET = FuncLangETEnum.PLI;
					this.ProcLangExt = ProcLangExtEnum.PLI;
					break;
				case CNS2Routine.LanguageInd.JAVA:
					this.FuncLangES = FuncLangESEnum.Java;
					this.ProcLangExt = ProcLangExtEnum.Java;
					break;
				case CNS2Routine.LanguageInd.REXX:
					this.ProcLangExt = ProcLangExtEnum.Rexx;
					break;
				case CNS2Routine.LanguageInd.SQL:
					this.SQLLang = SQLLangEnum.SQL;
					break;
			}
		}


		/// <summary>
		/// Fills every data access property that has a matching value. MODIFIES leaves the external
		/// table function value untouched, and NO SQL leaves the SQL function and procedure values
		/// untouched, so those keep their defaults.
		/// </summary>
		private void InitDataAccess(CNS2Routine_ZOS subrtnObject)
		{
			switch (subrtnObject.SqlDataAccess)
			{
				case CNS2Routine.DataAccessInd.CONTAINS_SQL:
					this.DataAccessExt = DataAccessExtEnum.ContainsSQL;
					this.FuncDataAccessET = FuncDataAccessETEnum.ContainsSQL;
					this.FuncDataAccessSQL = FuncDataAccessSqlEnum.ContainsSQL;
					this.ProcDataAccessSQL = ProcDataAccessSQLEnum.ContainsSQL;
					break;
				case CNS2Routine.DataAccessInd.MODIFIES_SQL_DATA:
					this.DataAccessExt = DataAccessExtEnum.ModifiesSQLData;
					this.FuncDataAccessSQL = FuncDataAccessSqlEnum.ModifiesSQLData;
					this.ProcDataAccessSQL = ProcDataAccessSQLEnum.ModifiesSQLData;
					break;
				case CNS2Routine.DataAccessInd.NO_SQL:
					this.DataAccessExt = DataAccessExtEnum.NoSQL;
					this.FuncDataAccessET = FuncDataAccessETEnum.NoSQL;
					break;
				case CNS2Routine.DataAccessInd.READS_SQL_DATA:
					this.DataAccessExt = DataAccessExtEnum.ReadsSQLData;
					this.FuncDataAccessET = FuncDataAccessETEnum.ReadsSQLData;
					this.FuncDataAccessSQL = FuncDataAccessSqlEnum.ReadsSQLData;
					this.ProcDataAccessSQL = ProcDataAccessSQLEnum.ReadsSQLData;
					break;
			}
		}


		/// <summary>
		/// Unknown debug modes map to Default.
		/// </summary>
		private void InitDebugMode(CNS2Routine_ZOS subrtnObject)
		{
			switch (subrtnObject.DebugMode)
			{
				case CNS2Routine_ZOS.DebugModeInd.ALLOW:
					this.DebugMode = DebugModeEnum.Allow;
					break;
				case CNS2Routine_ZOS.DebugModeInd.DISABLE:
					this.DebugMode = DebugModeEnum.Disable;
					break;
				case CNS2Routine_ZOS.DebugModeInd.DISALLOW:
					this.DebugMode = DebugModeEnum.Disallow;
					break;
				default:
					this.DebugMode = DebugModeEnum.Default;
					break;
			}
		}


		/// <summary>
		/// Anything other than MAIN or SUB maps to Default.
		/// </summary>
		private void InitProgramType(CNS2Routine_ZOS subrtnObject)
		{
			switch (subrtnObject.ProgramType)
			{
				case CNS2Routine.ProgramTypeInd.MAIN:
					this.ProgramType = ProgramTypeEnum.Mainroutine;
					break;
				case CNS2Routine.ProgramTypeInd.SUB:
					this.ProgramType = ProgramTypeEnum.Subroutine;
					break;
				default:
					this.ProgramType = ProgramTypeEnum.Default;
					break;
			}
		}


		/// <summary>
		/// An unhandled security value keeps the SetDefaults value DB2.
		/// </summary>
		private void InitSecurity(CNS2Routine_ZOS subrtnObject)
		{
			switch (subrtnObject.Security)
			{
				case CNS2Routine_ZOS.SecurityInd.DB2:
					this.Security = SecurityTypeEnum.DB2;
					break;
				case CNS2Routine_ZOS.SecurityInd.USER:
					this.Security = SecurityTypeEnum.User;
					break;
				case CNS2Routine_ZOS.SecurityInd.DEFINER:
					this.Security = SecurityTypeEnum.Definer;
					break;
			}
		}


		/// <summary>
		/// Maps the catalog failure limit: -1 gives Default, 0 gives Continue, and any other value
		/// gives Specified with that count. For example, 3 gives Specified with a count of 3.
		/// </summary>
		private void InitStopAfter(CNS2Routine_ZOS subrtnObject)
		{
			short maxFailures = subrtnObject.MaxFailures;
			if (maxFailures == -1)
			{
				this.StopAfter = StopAfterEnum.Default;
				return;
			}
			if (maxFailures == 0)
			{
				this.StopAfter = StopAfterEnum.Continue;
				return;
			}
			this.StopAfter = StopAfterEnum.Specified;
			this.StopAfterCount = subrtnObject.MaxFailures;
		}


		/// <summary>
		/// With an empty catalog environment both WLM values keep their defaults; the nested flag
		/// is copied only when an environment is present.
		/// </summary>
		private void InitWLMEnvironment(CNS2Routine_ZOS subrtnObject)
		{
			if (!string.IsNullOrEmpty(subrtnObject.WLMEnvironment))
			{
				this.WLMEnvironment = subrtnObject.WLMEnvironment;
				this.WLMForNested = subrtnObject.WLMEnvNested;
			}
		}


		/// <summary>
		/// Starts at Default and changes only for DEFER or NODEFER.
		/// </summary>
		private void InitDeferPrepare(CNS2Routine_ZOS subrtnObject)
		{
			this.DeferPrepare = DeferPrepareEnum.Default;
			switch (subrtnObject.DeferPrepare)
			{
				case DB2ZOSEnvironment.DeferPrepareInd.DEFER:
					this.DeferPrepare = DeferPrepareEnum.Yes;
					break;
				case DB2ZOSEnvironment.DeferPrepareInd.NODEFER:
					this.DeferPrepare = DeferPrepareEnum.No;
					break;
			}
		}


		/// <summary>
		/// Starts at Run; any value not handled below also ends as Run.
		/// </summary>
		private void InitDynamicRules(CNS2Routine_ZOS subrtnObject)
		{
			this.DynamicRules = DynamicRulesEnum.Run;
			switch (subrtnObject.DynamicRules)
			{
				case DynamicRulesInd.BIND:
					this.DynamicRules = DynamicRulesEnum.Bind;
					break;
				case DynamicRulesInd.DEFINEBIND:
					this.DynamicRules = DynamicRulesEnum.DefineBind;
					break;
				case DynamicRulesInd.DEFINERUN:
					this.DynamicRules = DynamicRulesEnum.DefineRun;
					break;
				case DynamicRulesInd.INVOKEBIND:
					this.DynamicRules = DynamicRulesEnum.InvokeBind;
					break;
				case DynamicRulesInd.INVOKERUN:
					this.DynamicRules = DynamicRulesEnum.InvokeRun;
					break;
			}
		}


		/// <summary>
		/// Starts at Default and changes only for the three handled encodings.
		/// </summary>
		private void InitApplicationEncoding(CNS2Routine_ZOS subrtnObject)
		{
			this.ApplicationEncoding = CCSIDEnum.Default;
			switch (subrtnObject.AppEncode)
			{
				case CNS2Routine_ZOS.ApplicationEncoding.ASCII:
					this.ApplicationEncoding = CCSIDEnum.ASCII;
					break;
				case CNS2Routine_ZOS.ApplicationEncoding.EBCDIC:
					this.ApplicationEncoding = CCSIDEnum.EBCDIC;
					break;
				case CNS2Routine_ZOS.ApplicationEncoding.UNICODE:
					this.ApplicationEncoding = CCSIDEnum.Unicode;
					break;
			}
		}


		/// <summary>
		/// YES and PH1 both map to Yes; everything else maps to No.
		/// </summary>
		private void InitImmedWrite(CNS2Routine_ZOS subrtnObject)
		{
			ImmedWriteInd immedWrite = subrtnObject.ImmediateWrite;
			if (immedWrite == ImmedWriteInd.YES || immedWrite == ImmedWriteInd.PH1)
			{
				this.ImmediateWrite = YesNoEnum.Yes;
				return;
			}
			this.ImmediateWrite = YesNoEnum.No;
		}


		/// <summary>
		/// Unknown isolation levels fall back to CS, the same as the default.
		/// </summary>
		private void InitIsolation(CNS2Routine_ZOS subrtnObject)
		{
			switch (subrtnObject.Isolation)
			{
				case IsolationInd.CS:
					this.Isolation = IsolationEnum.CS;
					break;
				case IsolationInd.RS:
					this.Isolation = IsolationEnum.RS;
					break;
				case IsolationInd.RR:
					this.Isolation = IsolationEnum.RR;
					break;
				case IsolationInd.UR:
					this.Isolation = IsolationEnum.UR;
					break;
				default:
					this.Isolation = IsolationEnum.CS;
					break;
			}
		}


		/// <summary>
		/// Only DEALLOCATE maps to Deallocate; every other value maps to Commit.
		/// </summary>
		private void InitRelease(CNS2Routine_ZOS subrtnObject)
		{
			if (subrtnObject.ReleaseAt == DB2ZOSEnvironment.ReleaseInd.DEALLOCATE)
			{
				this.Release = ReleaseEnum.Deallocate;
				return;
			}
			this.Release = ReleaseEnum.Commit;
		}


		/// <summary>
		/// Starts at None and changes only for ALWAYS or ONCE.
		/// </summary>
		private void InitReopt(CNS2Routine_ZOS subrtnObject)
		{
			this.Reopt = ReoptEnumV8.None;
			switch (subrtnObject.Reopt)
			{
				case ReoptVarInd.ALWAYS:
					this.Reopt = ReoptEnumV8.Always;
					break;
				case ReoptVarInd.ONCE:
					this.Reopt = ReoptEnumV8.Once;
					break;
			}
		}


		/// <summary>
		/// Starts at Default and maps each handled catalog rounding mode to its own value.
		/// </summary>
		private void InitRounding(CNS2Routine_ZOS subrtnObject)
		{
			this.Rounding = RoundingEnum.Default;
			switch (subrtnObject.Roundings)
			{
				case DorleRia.Schema.DB2.DBModel.Rounding.CEILING:
					this.Rounding = RoundingEnum.Ceiling;
					break;
				case DorleRia.Schema.DB2.DBModel.Rounding.DOWN:
					this.Rounding = RoundingEnum.Down;
					break;
				case DorleRia.Schema.DB2.DBModel.Rounding.FLOOR:
					this.Rounding = RoundingEnum.Floor;
					break;
				case DorleRia.Schema.DB2.DBModel.Rounding.HALF_DOWN:
					this.Rounding = RoundingEnum.HalfDown;
					break;
				case DorleRia.Schema.DB2.DBModel.Rounding.HALF_EVEN:
					this.Rounding = RoundingEnum.HalfEven;
					break;
				case DorleRia.Schema.DB2.DBModel.Rounding.HALF_UP:
					this.Rounding = RoundingEnum.HalfUp;
					break;
				case DorleRia.Schema.DB2.DBModel.Rounding.UP:
					this.Rounding = RoundingEnum.Up;
					break;
			}
		}


		/// <summary>
		/// Pure mapping used for both the date and the time format; unknown formats return Default.
		/// </summary>
		private DateTimeFormatEnum InitDTFormat(CNS2Routine_ZOS.DateTimeFormat dtFormat)
		{
			switch (dtFormat)
			{
				case CNS2Routine_ZOS.DateTimeFormat.EUR:
					return DateTimeFormatEnum.EUR;
				case CNS2Routine_ZOS.DateTimeFormat.ISO:
					return DateTimeFormatEnum.ISO;
				case CNS2Routine_ZOS.DateTimeFormat.JIS:
					return DateTimeFormatEnum.JIS;
				case CNS2Routine_ZOS.DateTimeFormat.LOCAL:
					return DateTimeFormatEnum.Local;
				case CNS2Routine_ZOS.DateTimeFormat.USA:
					return DateTimeFormatEnum.USA;
				default:
					return DateTimeFormatEnum.Default;
			}
		}


		/// <summary>
		/// Only two compatibility levels are recognized; any other level returns Default.
		/// </summary>
		private CompatibilityLevelEnum InitApplCompat(CNS2Routine_ZOS.CompatibilityLevel subrtnObject)
		{
			switch (subrtnObject)
			{
				case CNS2Routine_ZOS.CompatibilityLevel.V10R1:
					return CompatibilityLevelEnum.V10R1;
				case CNS2Routine_ZOS.CompatibilityLevel.V11R1:
					return CompatibilityLevelEnum.V11R1;
				default:
					return CompatibilityLevelEnum.Default;
			}
		}


		/// <summary>
		/// Parses the catalog decimal setting. Spaces and parentheses are trimmed from both ends,
		/// the text is split at the first comma, precision is accepted only as 15 or 31, and a
		/// scale from 1 to 9 is used only when the precision was accepted. For example, (31, 4)
		/// gives Precision31 and the member at position 4 in DecimalScaleEnum's value order; (15)
		/// gives Precison15 with scale None; (20,3) keeps both defaults.
		/// </summary>
		private void InitDecimal(CNS2Routine_ZOS subrtnObject)
		{
			this.DecimalPrecision = DecimalPrecisionEnum.Default;
			this.DecimalScale = DecimalScaleEnum.None;

			string precision = subrtnObject.Decimals;
			if (string.IsNullOrEmpty(precision))
			{
				return;
			}

			precision = precision.TrimStart(' ', '(');
			precision = precision.TrimEnd(' ', ')');
			int commaOffset = precision.IndexOf(',');
			string scale = string.Empty;
			// A comma at position 0 is not treated as a separator, so the whole text is parsed as
			// precision and fails.
			if (commaOffset > 0)
			{
				scale = precision.Substring(commaOffset + 1).TrimStart();
				precision = precision.Substring(0, commaOffset).TrimEnd();
			}

			int value;
			if (int.TryParse(precision, out value))
			{
				if (value == 15)
				{
					this.DecimalPrecision = DecimalPrecisionEnum.Precison15;
				}
				else if (value == 31)
				{
					this.DecimalPrecision = DecimalPrecisionEnum.Precision31;
				}
			}

			if (this.DecimalPrecision != DecimalPrecisionEnum.Default && !string.IsNullOrEmpty(scale) &&
				int.TryParse(scale, out value) && value > 0 && value <= 9)
			{
				this.DecimalScale = (DecimalScaleEnum) Enum.GetValues(typeof(DecimalScaleEnum)).GetValue(value);
			}
		}


		/// <summary>
		/// An empty catalog value keeps the default empty string.
		/// </summary>
		private void InitWLMDebugEnvironment(CNS2Routine_ZOS subrtnObject)
		{
			if (!string.IsNullOrEmpty(subrtnObject.WLMEnvironment))
			{
				this.WLMForDebug = subrtnObject.WLMEnvironment;
			}
		}


		/// <summary>
		/// Sets both flags for each listed row and touches no other row, so calls add up; the
		/// arrays must already exist.
		/// </summary>
		private void EnableStuff(PropertyParamEnum[] stuff)
		{
			for (int i = 0; i < stuff.Length; ++i)
			{
				this.bParamVisible[(int) stuff[i]] = true;
				this.bParamEnabled[(int) stuff[i]] = true;
			}
		}


		/// <summary>
		/// Replaces RetInfo with a new object describing the routine's return type. A user-defined
		/// type is looked up by owner and name, a built-in type by its translated name. Precise
		/// types then get a length with unit, a precision for DECFLOAT, or a plain length, plus a
		/// scale when scaled. A length still 0 falls back to the type's default length. For a type
		/// that supports units, a precision of 1048576 becomes a length of 1 in megabytes.
		/// </summary>
		private void InitReturnInfo(CNS2Routine_ZOS subrtnObject)
		{
			string dtSchema = string.Empty;
			string dtName;
			this.RetInfo = new ReturnInfo(this, this.connection);

			if (subrtnObject.ReturnType.Datatype.TypeInd == DataTypeInd.UserDefined)
			{
				dtSchema = subrtnObject.ReturnType.Datatype.Custom.Owner.TrimEnd();
				dtName = subrtnObject.ReturnType.Datatype.Custom.Name.TrimEnd();
			}
			else
			{
				dtName = this.XlateCNSDataType(subrtnObject.ReturnType.Datatype.TypeInd);
			}

			int length;
			SizeTypeEnum sizeType;
			SubroutineParamTypeTrl typeTrl;
			SchemaTrl schemaTrl;
			ITrl distinctTrl;
			this.FindDatatypeTrls(dtSchema, dtName, out typeTrl, out schemaTrl, out distinctTrl);
			this.RetInfo.ReturnTypeTrl = typeTrl;
			// Distinct type details are set only for user-defined types, the only case where
			// FindDatatypeTrls returns a schema.
			if (schemaTrl != null)
			{
				this.RetInfo.RetDistinctSchemaTrl = schemaTrl;
				this.RetInfo.RetDistinctTypeTrl = distinctTrl;
			}

			if (CNS2Datatype.IsPreciseType(subrtnObject.ReturnType.Datatype.TypeInd))
			{
				if (typeTrl.SupportsAttribute(SubroutineParamTypeTrl.attribUnit))
				{
					XlateLength(subrtnObject.ReturnType.Datatype.Precision, out length, out sizeType);
					this.RetInfo.RetLength = length;
					this.RetInfo.RetSizeType = sizeType;
				}
				else if (dtName.StartsWith("DECFLOAT"))
				{
					this.RetInfo.RetPrecision = subrtnObject.ReturnType.Datatype.Precision;
				}
				else
				{
					this.RetInfo.RetLength = subrtnObject.ReturnType.Datatype.Precision;
				}

				if (CNS2Datatype.IsScaledType(subrtnObject.ReturnType.Datatype.TypeInd))
				{
					this.RetInfo.RetScale = subrtnObject.ReturnType.Datatype.Scale;
				}
			}

			this.RetInfo.RetSubType = this.XlateCNSSubType(subrtnObject.ReturnType.Datatype.Subtype);
			// The return type is cast to the z/OS parameter class to read its encoding, so it must
			// be one.
			this.RetInfo.RetCCSID = this.XlateCNSCCSID(((CNS2Parameter_ZOS) subrtnObject.ReturnType).Encoding);
			this.RetInfo.RetAsLocator = subrtnObject.ReturnType.AsLocator;
			if (this.RetInfo.RetLength == 0 && this.RetInfo.ReturnTypeTrl.DTLength > 0)
			{
				this.RetInfo.RetLength = this.RetInfo.ReturnTypeTrl.DTLength;
			}

			// The cast-from type is handled only when present and known. It is looked up with an
			// empty schema, so it always resolves as a built-in type and its distinct schema and
			// type stay null.
			if (subrtnObject.ReturnTypeCastFrom != null && subrtnObject.ReturnTypeCastFrom.Datatype.TypeInd != DataTypeInd.Unknown)
			{
				this.RetInfo.CastFrom = true;
				dtSchema = string.Empty;
				dtName = this.XlateCNSDataType(subrtnObject.ReturnTypeCastFrom.Datatype.TypeInd);
				this.FindDatatypeTrls(dtSchema, dtName, out typeTrl, out schemaTrl, out distinctTrl);
				this.RetInfo.CastTypeTrl = typeTrl;
				this.RetInfo.CastDistinctSchemaTrl = schemaTrl;
				this.RetInfo.CastDistinctTypeTrl = (DistinctTypeTrl) distinctTrl;

				if (CNS2Datatype.IsPreciseType(subrtnObject.ReturnTypeCastFrom.Datatype.TypeInd))
				{
					if (this.RetInfo.CastTypeTrl.SupportsAttribute(SubroutineParamTypeTrl.attribUnit))
					{
						XlateLength(subrtnObject.ReturnTypeCastFrom.Datatype.Precision, out length, out sizeType);
						this.RetInfo.CastLength = length;
						this.RetInfo.CastSizeType = sizeType;
					}
					else if (dtName.StartsWith("DECFLOAT"))
					{
						this.RetInfo.CastPrecision = subrtnObject.ReturnTypeCastFrom.Datatype.Precision;
					}
					else
					{
						this.RetInfo.CastLength = subrtnObject.ReturnTypeCastFrom.Datatype.Precision;
					}

					if (CNS2Datatype.IsScaledType(subrtnObject.ReturnTypeCastFrom.Datatype.TypeInd))
					{
						this.RetInfo.CastScale = subrtnObject.ReturnTypeCastFrom.Datatype.Scale;
					}
				}

				this.RetInfo.CastSubType = this.XlateCNSSubType(subrtnObject.ReturnTypeCastFrom.Datatype.Subtype);
				this.RetInfo.CastCCSID = this.XlateCNSCCSID(((CNS2Parameter_ZOS) subrtnObject.ReturnTypeCastFrom).Encoding);
				if (this.RetInfo.CastLength == 0 && this.RetInfo.CastTypeTrl.DTLength > 0)
				{
					this.RetInfo.CastLength = this.RetInfo.CastTypeTrl.DTLength;
				}
			}
		}


		/// <summary>
		/// Turns the flat catalog parameter list into ParamProperties. An entry with table column
		/// number 0 is an ordinary parameter; number 1 starts a new table parameter and higher
		/// numbers add columns to the last one. For example, entries (A,0), (T,1), (T,2), (T,3),
		/// (B,0) give parameters A, T with three columns, and B. Types are resolved on the column
		/// entry, not on the table parameter.
		/// </summary>
		private void InitParameters(CNS2Routine_ZOS subrtnObject)
		{
			ParameterProperties parentParam = null;
			ParameterProperties columnParam = null;
			ParameterProperties currentParam;
			string dtSchema;
			string dtName;
			int length;
			SizeTypeEnum sizeType;

			SubroutineZOSEditorForm edit = this.owner;
			if (edit != null)
			{
				// Extended alter is switched on first and switched off below if a table parameter
				// is found in alter mode.
				edit.SetExtendedAlter(true);
			}

			this.InititalParameterCount = subrtnObject.Parameters.Count;

			foreach (CNS2Parameter_ZOS param in subrtnObject.Parameters)
			{
				if (param.TableColNumber == 0)
				{
					columnParam = null;
				}
				else
				{
					columnParam = new ParameterProperties(this, this.connection);
					columnParam.TableColNo = param.TableColNumber;
					columnParam.TableColumn = true;
				}

				SubroutineParamTypeTrl typeTrl;
				SchemaTrl schemaTrl;
				ITrl distinctTrl;

				// A new parent is created for every ordinary entry and for the first column of a
				// table; only later columns reuse the current parent.
				if (parentParam == null || param.TableColNumber <= 1)
				{
					parentParam = new ParameterProperties(this, this.connection);

					// Direction is read only for procedure types, with unknown values treated as
					// input; every function parameter is input.
					if (this.SpecificType == SpecificTypeEnum.ExternalProcedure ||
						this.SpecificType == SpecificTypeEnum.ExternalSQLProcedure ||
						this.SpecificType == SpecificTypeEnum.NativeSQLProcedure)
					{
						if (param.Type == CNS2Parameter.ParmTypeInd.IN)
						{
							parentParam.Direction = ParmDirEnum.Input;
						}
						else if (param.Type == CNS2Parameter.ParmTypeInd.OUT)
						{
							parentParam.Direction = ParmDirEnum.Output;
						}
						else if (param.Type == CNS2Parameter.ParmTypeInd.INOUT)
						{
							parentParam.Direction = ParmDirEnum.InOut;
						}
						else
						{
							parentParam.Direction = ParmDirEnum.Input;
						}
					}
					else
					{
						parentParam.Direction = ParmDirEnum.Input;
					}

					if (param.Name != null)
					{
						parentParam.Name = DB2BaseDoeForm.NameToUI(param.Name);
						parentParam.OriginalName = parentParam.Name;
					}

					// The first column entry makes the parent a TABLE LIKE parameter passed as a
					// locator. In alter mode with an editor, specific name and parameter CCSID are
					// locked and extended alter is switched off.
					if (param.TableColNumber == 1)
					{
						string path = this.connection.TypeTrlPath + "PARAMETERTYPES/QUEST_SCHEMA_PLACE_HOLDER";
						StringDictionary supports = new StringDictionary();
						supports.Add(SubroutineParamTypeTrl.attribAslocator, null);
						parentParam.DatatypeTrl = new SubroutineParamTypeTrl(supports, path + "/" + TrlParser.Encode("TABLE LIKE"), this.connection);
						((SubroutineParamTypeTrl) parentParam.DatatypeTrl).DTName = "TABLE LIKE";
						parentParam.AsLocator = true;
						if (this.IsAlter && edit != null)
						{
							this.bParamEnabled[(int) PropertyParamEnum.SpecificNameParam] = false;
							this.bParamEnabled[(int) PropertyParamEnum.ParamCCSIDParam] = false;
							edit.SetExtendedAlter(false);
						}
					}

					this.ParamProperties.Add(parentParam);
				}

				if (columnParam == null)
				{
					currentParam = parentParam;
				}
				else
				{
					currentParam = columnParam;
					// A column entry takes its parent's direction and has no name of its own.
					columnParam.Direction = parentParam.Direction;
					columnParam.Name = string.Empty;
					if (parentParam.TableColumns == null)
					{
						parentParam.TableColumns = new List<ParameterProperties>();
					}
					parentParam.TableColumns.Add(columnParam);
				}

				if (param.Datatype.TypeInd == DataTypeInd.UserDefined)
				{
					dtSchema = param.Datatype.Custom.Owner.TrimEnd();
					dtName = param.Datatype.Custom.Name.TrimEnd();
				}
				else
				{
					dtSchema = string.Empty;
					dtName = this.XlateCNSDataType(param.Datatype.TypeInd);
				}

				this.FindDatatypeTrls(dtSchema, dtName, out typeTrl, out schemaTrl, out distinctTrl);
				currentParam.DatatypeTrl = typeTrl;
				if (schemaTrl != null)
				{
					currentParam.DistinctTypeSchema = schemaTrl;
					currentParam.DistinctType = distinctTrl;
				}

				currentParam.SubType = this.XlateCNSSubType(param.Datatype.Subtype);

				if (CNS2Datatype.IsPreciseType(param.Datatype.TypeInd))
				{
					if (typeTrl.SupportsAttribute(SubroutineParamTypeTrl.attribUnit))
					{
						XlateLength(param.Datatype.Precision, out length, out sizeType);
						currentParam.Length = length;
						currentParam.SizeType = sizeType;
					}
					else if (dtName.StartsWith("DECFLOAT"))
					{
						currentParam.Precision = param.Datatype.Precision;
					}
					else
					{
						currentParam.Length = param.Datatype.Precision;
					}

					if (CNS2Datatype.IsScaledType(param.Datatype.TypeInd))
					{
						currentParam.Scale = param.Datatype.Scale;
					}
				}

				// On major version 10 or later a timestamp with or without time zone takes its
				// precision from the catalog scale, overwriting any precision set above.
				if (this.Connection.Version.Major >= 10)
				{
					if (param.Datatype.TypeInd == DataTypeInd.Timestamp || param.Datatype.TypeInd == DataTypeInd.TIMESTAMP_TZ)
					{
						currentParam.Precision = param.Datatype.Scale;
					}
				}

				// Encoding and locator use are copied to the parameter or column entry that
				// received the type.
				currentParam.ParamCCSID = this.XlateCNSCCSID(param.Encoding);
				currentParam.AsLocator = param.AsLocator;
			}
		}


		/// <summary>
		/// Adds one ColumnProperties per result column of a table function, using the same type
		/// resolution as parameters. Entries are appended without clearing TableColProperties
		/// first.
		/// </summary>
		private void InitColumns(CNS2Routine_ZOS subrtnObject)
		{
			ColumnProperties column;
			string dtSchema;
			string dtName;
			int length;
			SizeTypeEnum sizeType;

			foreach (CNS2Parameter_ZOS col in subrtnObject.Columns)
			{
				column = new ColumnProperties(this, this.connection);
				if (column.Name != null)
				{
					column.Name = DB2BaseDoeForm.NameToUI(col.Name.TrimEnd());
					column.OriginalName = column.Name;
				}

				if (col.Datatype.TypeInd == DataTypeInd.UserDefined)
				{
					dtSchema = col.Datatype.Custom.Owner.TrimEnd();
					dtName = col.Datatype.Custom.Name.TrimEnd();
				}
				else
				{
					dtSchema = string.Empty;
					dtName = this.XlateCNSDataType(col.Datatype.TypeInd);
				}

				SubroutineParamTypeTrl typeTrl;
				SchemaTrl schemaTrl;
				ITrl distinctTrl;
				this.FindDatatypeTrls(dtSchema, dtName, out typeTrl, out schemaTrl, out distinctTrl);
				column.DatatypeTrl = typeTrl;
				if (schemaTrl != null)
				{
					column.DistinctTypeSchema = schemaTrl;
					column.DistinctType = distinctTrl;
				}

				column.SubType = this.XlateCNSSubType(col.Datatype.Subtype);

				if (CNS2Datatype.IsPreciseType(col.Datatype.TypeInd))
				{
					if (typeTrl.SupportsAttribute(SubroutineParamTypeTrl.attribUnit))
					{
						XlateLength(col.Datatype.Precision, out length, out sizeType);
						column.Length = length;
						column.SizeType = sizeType;
					}
					else if (dtName.StartsWith("DECFLOAT"))
					{
						column.Precision = col.Datatype.Precision;
					}
					else
					{
						column.Length = col.Datatype.Precision;
					}

					if (CNS2Datatype.IsScaledType(col.Datatype.TypeInd))
					{
						column.Scale = col.Datatype.Scale;
					}
				}

				column.ParamCCSID = this.XlateCNSCCSID(col.Encoding);
				column.AsLocator = col.AsLocator;
				this.TableColProperties.Add(column);
			}
		}


		/// <summary>
		/// Gives the built-in type name that FindDatatypeTrls compares with each list entry's
		/// DTName. Double and Float both give DOUBLE. Any other value throws ApplicationException,
		/// which leaves InitProperties unfinished but is swallowed inside the SourceSpecific
		/// setter.
		/// </summary>
		private string XlateCNSDataType(DataTypeInd dt)
		{
			switch (dt)
			{
				case DataTypeInd.BigInt:
					return "BIGINT";
				case DataTypeInd.Binary:
					return "BINARY";
				case DataTypeInd.Blob:
					return "BLOB";
				case DataTypeInd.Char:
					return "CHAR";
				case DataTypeInd.Clob:
					return "CLOB";
				case DataTypeInd.Date:
					return "DATE";
				case DataTypeInd.DbClob:
					return "DBCLOB";
				case DataTypeInd.Decimal:
					return "DECIMAL";
				case DataTypeInd.DecFloat:
					return "DECFLOAT";
				case DataTypeInd.Double:
				case DataTypeInd.Float:
					return "DOUBLE";
				case DataTypeInd.Graphic:
					return "GRAPHIC";
				case DataTypeInd.Integer:
					return "INTEGER";
				case DataTypeInd.LONG_VARCHAR:
					return "LONGVAR";
				case DataTypeInd.LONG_VARGRAPHIC:
					return "LONGVARG";
				case DataTypeInd.Real:
					return "REAL";
				case DataTypeInd.RowId:
					return "ROWID";
				case DataTypeInd.SmallInt:
					return "SMALLINT";
				case DataTypeInd.Time:
					return "TIME";
				case DataTypeInd.Timestamp:
					return "TIMESTMP";
				case DataTypeInd.TIMESTAMP_TZ:
					return "TIMESTAMP WITH TIME ZONE";
				case DataTypeInd.VarBinary:
					return "VARBIN";
				case DataTypeInd.Varchar:
					return "VARCHAR";
				case DataTypeInd.VarGraphic:
					return "VARG";
				case DataTypeInd.Unknown:
					return "UNKNOWN";
				default:
					throw new ApplicationException("Cannot determine type by dtname: " + dt.ToString());
			}
		}


		/// <summary>
		/// Unknown subtypes map to None.
		/// </summary>
		private SubTypeEnum XlateCNSSubType(CNS2Datatype.SubtypeInd subtype)
		{
			switch (subtype)
			{
				case CNS2Datatype.SubtypeInd.FOR_BIT_DATA:
					return SubTypeEnum.Bit;
				case CNS2Datatype.SubtypeInd.FOR_MIXED_DATA:
					return SubTypeEnum.Mixed;
				case CNS2Datatype.SubtypeInd.SBCS:
					return SubTypeEnum.SBCS;
				default:
					return SubTypeEnum.None;
			}
		}


		/// <summary>
		/// Same encoding mapping as InitParameterCCSID, but returned for use on parameters, columns
		/// and return types.
		/// </summary>
		private CCSIDEnum XlateCNSCCSID(DB2EncodingInd encoding)
		{
			switch (encoding)
			{
				case DB2EncodingInd.ASCII:
					return CCSIDEnum.ASCII;
				case DB2EncodingInd.EBCDIC:
					return CCSIDEnum.EBCDIC;
				case DB2EncodingInd.Unicode:
					return CCSIDEnum.Unicode;
				default:
					return CCSIDEnum.Default;
			}
		}


		/// <summary>
		/// Resolves a type name to lookup objects. An empty schema means a built-in type: the first
		/// entry of the parameter type list with a matching DTName is used, TABLE LIKE excluded,
		/// and if none matches a new entry with no supported attributes is built from the name. For
		/// a user-defined type a schema object is always returned; distinct types are searched
		/// first, then array types, and the type outputs stay null when neither list has the name.
		/// </summary>
		private void FindDatatypeTrls(string dtSchema, string dtName, out SubroutineParamTypeTrl dataTypeTrl, out SchemaTrl datatypeSchemaTrl, out ITrl datatypeTypeTrl)
		{
			if (dtSchema == string.Empty)
			{
				SubroutineParamTypeTrl builtInTrl = null;
				SubroutineParamTypeListTrl listTrl = new SubroutineParamTypeListTrl(this.connection.TypeTrlPath + "PARAMETERTYPES/QUEST_SCHEMA_PLACE_HOLDER", this.connection);
				listTrl.IncludeTableLike = false;

				foreach (ITrl trl in listTrl.GetTrls())
				{
					if (((SubroutineParamTypeTrl) trl).DTName == dtName)
					{
						builtInTrl = (SubroutineParamTypeTrl) trl;
						break;
					}
				}

				if (builtInTrl == null)
				{
					builtInTrl = new SubroutineParamTypeTrl(new StringDictionary(), this.connection.TypeTrlPath + "PARAMETERTYPES/QUEST_SCHEMA_PLACE_HOLDER/" + TrlParser.Encode(dtName), this.connection);
				}

				dataTypeTrl = builtInTrl;
				datatypeSchemaTrl = null;
				datatypeTypeTrl = null;
				return;
			}

			SubroutineParamTypeTrl typeTrl = null;
			ITrl foundTrl = null;
			datatypeSchemaTrl = new SchemaTrl(this.connection.SchemaTrl.Location + "/" + dtSchema.TrimEnd(), this.connection);

			DistinctTypeListTrl distinctList = new DistinctTypeListTrl(this.connection, dtSchema);
			foreach (ITrl trl in distinctList.GetTrls())
			{
				if (trl.Name == dtName)
				{
					typeTrl = new SubroutineParamTypeTrl(new StringDictionary(), this.connection.TypeTrlPath + "PARAMETERTYPES/" + dtSchema + "/" + TrlParser.Encode("Distinct Type"), this.connection);
					foundTrl = new DistinctTypeTrl(this.connection.TypeTrlPath + "DISTINCTTYPE/" + TrlParser.Encode(dtSchema.TrimEnd()) + "/" + TrlParser.Encode(dtName.TrimEnd()), this.connection);

					DistinctTypePropertyTrl propertyTrl = new DistinctTypePropertyTrl(foundTrl.Location + "/PROPERTIES", this.connection);
					FastTable table = propertyTrl.FastTable;
					int colIndex;
					// If the distinct type's source type name ends in LOB, such as BLOB, the
					// parameter type gains locator support. The length test keeps Substring from
					// running on names shorter than three characters.
					if (table != null && table.Rows.Count >= 1 && (colIndex = table.Columns.IndexOf("SOURCETYPEID")) >= 0)
					{
						string builtInType = DBUtil.GetDB2ZOSBuiltInDT((int) table.Rows[0][colIndex], 0);
						if (builtInType.Length >= 3 && builtInType.Substring(builtInType.Length - 3) == "LOB")
						{
							typeTrl.Supports.Add(SubroutineParamTypeTrl.attribAslocator, null);
						}
					}
					break;
				}
			}

			if (typeTrl == null)
			{
				ArrayTypeListTrl arrayList = new ArrayTypeListTrl(this.connection, dtSchema);
				foreach (ITrl trl in arrayList.GetTrls())
				{
					if (trl.Name == dtName)
					{
						typeTrl = new SubroutineParamTypeTrl(new StringDictionary(), this.connection.TypeTrlPath + "PARAMETERTYPES/" + dtSchema + "/" + TrlParser.Encode("Array Type"), this.connection);
						foundTrl = new ArrayTypeTrl(this.connection.TypeTrlPath + "ARRAYTYPE/" + TrlParser.Encode(dtSchema.TrimEnd()) + "/" + TrlParser.Encode(dtName.TrimEnd()), this.connection);
					}
				}
			}

			dataTypeTrl = typeTrl;
			datatypeTypeTrl = foundTrl;
		}


		/// <summary>
		/// Shows a warning that names the lookup's type and display name, then invalidates the
		/// cached routine lists for the type and for its schema. ShowSchema is turned on only while
		/// the message is built, so the name includes its schema, and is then restored.
		/// </summary>
		private void WarnInvalid(ITrl trl)
		{
			bool showSchema = false;
			ObjectTrl objectTrl = trl as ObjectTrl;
			if (objectTrl != null)
			{
				showSchema = objectTrl.ShowSchema;
				objectTrl.ShowSchema = true;
			}

			string message = string.Format(Global.GetString("Unable to locate {0} {1}."), trl.Parser.Type, trl.DisplayName()) + Environment.NewLine;
			ConfirmationForm.Show(Confirmations.None, ConfirmationButtons.OK, System.Windows.Forms.DialogResult.OK, SystemIcons.Warning, Global.ApplicationTitle, message, null, null);

			SubroutineListTrl listTrl = new SubroutineListTrl(this.Connection.TypeTrl.Location + trl.Parser.Type, this.Connection);
			listTrl.InvalidateCache();
			listTrl = new SubroutineListTrl(this.Connection.TypeTrl.Location + trl.Parser.Type + "/" + TrlParser.Encode(trl.Parser.Schema), this.Connection);
			listTrl.InvalidateCache();

			if (objectTrl != null)
			{
				objectTrl.ShowSchema = showSchema;
			}
		}


		/// <summary>
		/// Maps each public property name to its flag index. The keys must match the property names
		/// exactly, or PropertyFilter and ForceReadOnly treat the property as unlisted, always
		/// passing and never forced read-only.
		/// </summary>
		private static readonly Dictionary<string, PropertyParamEnum> PropertyDictionary = new Dictionary<string, PropertyParamEnum>
			{
				{"AllowParallel", 					PropertyParamEnum.AllowParallelParam},
				{"ApplicationEncoding", 			PropertyParamEnum.ApplicationEncodingParam},
				{"ASUTimeLimit", 					PropertyParamEnum.AsuTimeLimitParam},
				{"CalledOnNullInput", 				PropertyParamEnum.CalledOnNullInputParam},
				{"Cardinality", 					PropertyParamEnum.CardinalityParam},
				{"CollID", 							PropertyParamEnum.CollIDParam},
				{"Comment", 						PropertyParamEnum.CommentParam},
				{"CommitOnReturn", 					PropertyParamEnum.CommitOnReturnParam},
				{"CurrentData", 					PropertyParamEnum.CurrentDataParam},
				{"DataAccessExt", 					PropertyParamEnum.DataAccessExtParam},
				{"DateFormat", 						PropertyParamEnum.DateFormatParam},
				{"DBInfo", 							PropertyParamEnum.DBInfoParam},
				{"DebugMode", 						PropertyParamEnum.DebugModeParam},
				{"DecimalPrecision", 				PropertyParamEnum.DecimalPrecisionParam},
				{"DecimalScale", 					PropertyParamEnum.DecimalScaleParam},
				{"DeferPrepare", 					PropertyParamEnum.DeferPrepareParam},
				{"Deterministic", 					PropertyParamEnum.DeterministicParam},
				{"Degree", 							PropertyParamEnum.DegreeParam},
				{"DynamicResultSets", 				PropertyParamEnum.DynamicResultSetsParam},
				{"DynamicRules", 					PropertyParamEnum.DynamicRulesParam},
				{"Encoding", 						PropertyParamEnum.EncodingParam},
				{"Explain", 						PropertyParamEnum.ExplainParam},
				{"ExternalAction", 					PropertyParamEnum.ExternalActionParam},
				{"ExternalName", 					PropertyParamEnum.ExternalNameParam},
				{"Fenced", 							PropertyParamEnum.FencedParam},
				{"FinalCall", 						PropertyParamEnum.FinalCallParam},
				{"ForUpdate", 						PropertyParamEnum.ForUpdateParam},
				{"FuncDataAccessET", 				PropertyParamEnum.FuncDataAccessETParam},
				{"FuncDataAccessSQL", 				PropertyParamEnum.FuncDataAccessSQLParam},
				{"FuncLangES", 						PropertyParamEnum.FuncLangESParam},
				{"FuncLangET", 						PropertyParamEnum.FuncLangETParam},
				{"FuncParamStyle", 					PropertyParamEnum.FuncParamStyleParam},
				{"ImmediateWrite", 					PropertyParamEnum.ImmedWriteParam},
				{"InheritSpecialRegisters", 		PropertyParamEnum.InheritSpecialRegistersParam},
				{"Isolation", 						PropertyParamEnum.IsolationParam},
				{"KeepDynamic", 					PropertyParamEnum.KeepDynamicParam},
				{"OptHint", 						PropertyParamEnum.OptHintParam},
				{"PackageOwner", 					PropertyParamEnum.PackageOwnerParam},
				{"PackagePath", 					PropertyParamEnum.PackagePathParam},
				{"ParameterCCSID", 					PropertyParamEnum.ParamCCSIDParam},
				{"ParameterVarchar", 				PropertyParamEnum.ParamVarcharParam},
				{"Parameters", 						PropertyParamEnum.ParametersParam},
				{"ProcDataAccessSQL",				PropertyParamEnum.ProcDataAccessSQLParam},
				{"ProcLangExt", 					PropertyParamEnum.ProcLangExtParam},
				{"ProcParamStyle", 					PropertyParamEnum.ProcParamStyleParam},
				{"ProgramType", 					PropertyParamEnum.ProgramTypeParam},
				{"Qualifier", 						PropertyParamEnum.QualifierParam},
				{"Release", 						PropertyParamEnum.RelCommitParam},
				{"Reopt", 							PropertyParamEnum.ReoptParam},
				{"Returns", 						PropertyParamEnum.ReturnsParam},
				{"Rounding", 						PropertyParamEnum.RoundingParam},
				{"RunOptions", 						PropertyParamEnum.RunOptionsParam},
				{"Scratchpad", 						PropertyParamEnum.ScratchpadParam},
				{"ScratchpadLength", 				PropertyParamEnum.ScratchpadLengthParam},
				{"Secured", 						PropertyParamEnum.SecuredParam},
				{"Security", 						PropertyParamEnum.SecurityParam},
				{"SourceSchema", 					PropertyParamEnum.SourceSchemaParam},
				{"SourceSpecific", 					PropertyParamEnum.SourceSpecificParam},
				{"SpecificName", 					PropertyParamEnum.SpecificNameParam},
				{"SQLLang", 						PropertyParamEnum.SQLLangParam},
				{"SQLPath",                         PropertyParamEnum.SQLPathParam},
				{"StaticDispatch", 					PropertyParamEnum.StaticDispatchParam},
				{"StayResident", 					PropertyParamEnum.StayResidentParam},
				{"StopAfter", 						PropertyParamEnum.StopAfterParam},
				{"StopAfterCount", 					PropertyParamEnum.StopAfterCountParam},
				{"TimeFormat", 						PropertyParamEnum.TimeFormatParam},
				{"Validate",						PropertyParamEnum.ValidateParam},
				{"Version", 						PropertyParamEnum.VersionParam},
				{"WLMEnvironment", 					PropertyParamEnum.WLMEnvironmentParam},
				{"WLMForNested", 					PropertyParamEnum.WLMForNestedParam},
				{"WLMForDebug", 					PropertyParamEnum.WLMForDebugParam},
				{"BusinessTimeSensitive", 			PropertyParamEnum.BusinessTimeSensitiveParam},
				{"SystemTimeSensitive", 			PropertyParamEnum.SystemTimeSensitiveParam},
				{"ArchiveSensitive",  		        PropertyParamEnum.ArchiveSensitiveParam},
				{"ApplCompat", 				        PropertyParamEnum.ApplCompatParam},
				{"Autonomous",              		PropertyParamEnum.Autonomous},
				{"ConcurrentAccessResolution", 		PropertyParamEnum.ConcurrentAccessResolutionParam},
				{"GetAccelArchive", 				PropertyParamEnum.GetAccelArchiveParam},
				{"QueryAcceleration", 				PropertyParamEnum.QueryAccelerationParam},
				{"ConcentrateStatements", 			PropertyParamEnum.ConcentrateStatementsParam}
			};

		#region Converter

		
		/// <summary>
		/// Limits the data access choices: SQL scalar functions on major version 10 or later get
		/// every enum value, while every other case gets only ContainsSQL and ReadsSQLData.
		/// context.Instance must be an instance of this class.
		/// </summary>
		private class FuncDataAccessSQLConverter : GlobalizedPropertyDescriptor.GlobalizedEnumConverter
		{
			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				SubroutineZOSProperties props = (SubroutineZOSProperties)context.Instance;
				// Check if DB2 version doesn't support "MODIFIES" data access
				if (props.Connection.Version.Major >= 10 && props.SpecificType == SpecificTypeEnum.SQLScalarFunction)
				{
					return base.GetStandardValues(context);
				}

				// Only Return the ContainsSQL and ReadsSQLData values
				FuncDataAccessSqlEnum[] vals = new FuncDataAccessSqlEnum[] { FuncDataAccessSqlEnum.ContainsSQL, FuncDataAccessSqlEnum.ReadsSQLData };
				return new StandardValuesCollection(vals);
			}

		}

		/// <summary>
		/// In alter mode drops the first value, in Enum.GetValues order, of whichever enum the
		/// property uses; when creating, all values are offered. It serves the CCSID, debug mode,
		/// defer prepare and date and time format properties.
		/// </summary>
		private class EnumWoDefaultValueConverter : GlobalizedPropertyDescriptor.GlobalizedEnumConverter
		{
			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				SubroutineZOSProperties props = (SubroutineZOSProperties) context.Instance;
				if (!props.IsAlter)
				{
					return base.GetStandardValues(context);
				}

				ArrayList vals = new ArrayList(Enum.GetValues(context.PropertyDescriptor.PropertyType));
				vals.RemoveAt(0);

				return new StandardValuesCollection(vals);
			}
		}

		#endregion

		/// <summary>
		/// Members are indexes into both flag arrays, and MaxParam gives their count. A new member
		/// needs a PropertyDictionary entry to be filtered and must sit before MaxParam.
		/// </summary>
		private enum PropertyParamEnum
		{
			AllowParallelParam,
			ApplicationEncodingParam,
			AsuTimeLimitParam,
			CalledOnNullInputParam,
			CardinalityParam,
			CollIDParam,
			CommentParam,
			CommitOnReturnParam,
			CurrentDataParam,
			DataAccessExtParam,
			DateFormatParam,
			DBInfoParam,
			DebugModeParam,
			DecimalPrecisionParam,
			DecimalScaleParam,
			DeferPrepareParam,
			DeterministicParam,
			DegreeParam,
			DynamicResultSetsParam,
			DynamicRulesParam,
			EncodingParam,
			ExplainParam,
			ExternalActionParam,
			ExternalNameParam,
			FencedParam,
			FinalCallParam,
			ForUpdateParam,
			FuncDataAccessETParam,
			FuncDataAccessSQLParam,
			FuncLangESParam,
			FuncLangETParam,
			FuncParamStyleParam,
			ImmedWriteParam,
			InheritSpecialRegistersParam,
			IsolationParam,
			KeepDynamicParam,
			OptHintParam,
			PackageOwnerParam,
			PackagePathParam,
			ParamCCSIDParam,
			ParamVarcharParam,
			ParametersParam,
			ProcDataAccessSQLParam,
			ProcLangExtParam,
			ProcParamStyleParam,
			ProgramTypeParam,
			QualifierParam,
			RelCommitParam,
			ReoptParam,
			ReturnsParam,
			RoundingParam,
			RunOptionsParam,
			ScratchpadParam,
			ScratchpadLengthParam,
			SecuredParam,
			SecurityParam,
			SourceSchemaParam,
			SourceSpecificParam,
			SpecificNameParam,
			SQLLangParam,
			SQLPathParam,
			StaticDispatchParam,
			StayResidentParam,
			StopAfterParam,
			StopAfterCountParam,
			TimeFormatParam,
			ValidateParam,
			VersionParam,
			WLMEnvironmentParam,
			WLMForDebugParam,
			WLMForNestedParam,
			BusinessTimeSensitiveParam,
			SystemTimeSensitiveParam,
			ArchiveSensitiveParam,
			ApplCompatParam,
			Autonomous,
			ConcurrentAccessResolutionParam,
			GetAccelArchiveParam,
			QueryAccelerationParam,
			ConcentrateStatementsParam,
			MaxParam
		}; // Should always be last item and keep sorted
		
		#endregion

		/// <summary>
		/// Arrays that contain the indexes to enable/diable parameters
		/// </summary>
		
		private static readonly PropertyParamEnum[] ExternalScalarFuncParams =
			{
				PropertyParamEnum.AllowParallelParam,
				PropertyParamEnum.AsuTimeLimitParam,
				PropertyParamEnum.CalledOnNullInputParam,
				PropertyParamEnum.CollIDParam,
				PropertyParamEnum.CommentParam,
				PropertyParamEnum.DataAccessExtParam,
				PropertyParamEnum.DBInfoParam,
				PropertyParamEnum.DeterministicParam,
				PropertyParamEnum.ExternalActionParam,
				PropertyParamEnum.ExternalNameParam,
				PropertyParamEnum.FencedParam,
				PropertyParamEnum.FinalCallParam,
				PropertyParamEnum.FuncLangESParam,
				PropertyParamEnum.FuncParamStyleParam,
				PropertyParamEnum.InheritSpecialRegistersParam,
				PropertyParamEnum.PackagePathParam,
				PropertyParamEnum.ParamCCSIDParam,
				PropertyParamEnum.ParamVarcharParam,
				PropertyParamEnum.ProgramTypeParam,
				PropertyParamEnum.RunOptionsParam,
				PropertyParamEnum.ScratchpadParam,
				PropertyParamEnum.ScratchpadLengthParam,
				PropertyParamEnum.SecurityParam,				
				PropertyParamEnum.SpecificNameParam,
				PropertyParamEnum.StaticDispatchParam,
				PropertyParamEnum.StayResidentParam,
				PropertyParamEnum.StopAfterCountParam,
				PropertyParamEnum.StopAfterParam,
				PropertyParamEnum.WLMEnvironmentParam,
				PropertyParamEnum.SecuredParam
			};

		/// <summary>
		/// Differs from the scalar list by cardinality and by the table-specific data access and
		/// language rows, and has no general data access row.
		/// </summary>
		private static readonly PropertyParamEnum[] ExternalTableFuncParams =
			{
				PropertyParamEnum.AllowParallelParam,
				PropertyParamEnum.AsuTimeLimitParam,
				PropertyParamEnum.CalledOnNullInputParam,
				PropertyParamEnum.CardinalityParam,
				PropertyParamEnum.CollIDParam,
				PropertyParamEnum.CommentParam,
				PropertyParamEnum.DBInfoParam,
				PropertyParamEnum.DeterministicParam,
				PropertyParamEnum.ExternalActionParam,
				PropertyParamEnum.ExternalNameParam,
				PropertyParamEnum.FencedParam,
				PropertyParamEnum.FinalCallParam,
				PropertyParamEnum.FuncDataAccessETParam,
				PropertyParamEnum.FuncLangETParam,
				PropertyParamEnum.FuncParamStyleParam,
				PropertyParamEnum.InheritSpecialRegistersParam,
				PropertyParamEnum.PackagePathParam,
				PropertyParamEnum.ParamCCSIDParam,
				PropertyParamEnum.ParamVarcharParam,
				PropertyParamEnum.ProgramTypeParam,
				PropertyParamEnum.RunOptionsParam,
				PropertyParamEnum.ScratchpadParam,
				PropertyParamEnum.ScratchpadLengthParam,
				PropertyParamEnum.SecurityParam,
				PropertyParamEnum.SpecificNameParam,
				PropertyParamEnum.StaticDispatchParam,
				PropertyParamEnum.StayResidentParam,
				PropertyParamEnum.StopAfterCountParam,
				PropertyParamEnum.StopAfterParam,
				PropertyParamEnum.WLMEnvironmentParam,
				PropertyParamEnum.SecuredParam
			};

		/// <summary>
		/// Base rows for SQL scalar functions, including the package and precompile rows; Version
		/// and the time sensitivity rows are added by DisableProperties according to the server
		/// version.
		/// </summary>
		private static readonly PropertyParamEnum[] SqlScalarFuncParams =
			{
				PropertyParamEnum.CalledOnNullInputParam,
				PropertyParamEnum.CommentParam,
				PropertyParamEnum.DeterministicParam,
				PropertyParamEnum.ExternalActionParam,
				PropertyParamEnum.FuncDataAccessSQLParam,
				PropertyParamEnum.SQLLangParam,
				PropertyParamEnum.ParamCCSIDParam,
				PropertyParamEnum.SpecificNameParam,
				PropertyParamEnum.StaticDispatchParam,
				PropertyParamEnum.SecuredParam,
				PropertyParamEnum.DebugModeParam,
				PropertyParamEnum.AsuTimeLimitParam,
				PropertyParamEnum.InheritSpecialRegistersParam,
				PropertyParamEnum.CurrentDataParam,
				PropertyParamEnum.DegreeParam,
				PropertyParamEnum.DynamicRulesParam,
				PropertyParamEnum.ApplicationEncodingParam,
				PropertyParamEnum.ExplainParam,
				PropertyParamEnum.ImmedWriteParam,
				PropertyParamEnum.IsolationParam,
				PropertyParamEnum.OptHintParam,
				PropertyParamEnum.SQLPathParam,
				PropertyParamEnum.ReoptParam,
				PropertyParamEnum.ValidateParam,
				PropertyParamEnum.RoundingParam,
				PropertyParamEnum.DateFormatParam,
				PropertyParamEnum.DecimalPrecisionParam,
				PropertyParamEnum.DecimalScaleParam,
				PropertyParamEnum.ForUpdateParam,
				PropertyParamEnum.TimeFormatParam,
				PropertyParamEnum.ConcurrentAccessResolutionParam,
				PropertyParamEnum.GetAccelArchiveParam,
				PropertyParamEnum.QueryAccelerationParam,
				PropertyParamEnum.ConcentrateStatementsParam,
				PropertyParamEnum.QualifierParam,
				PropertyParamEnum.PackageOwnerParam
			};

		/// <summary>
		/// A reduced list for inlined SQL scalar functions with no package or precompile rows.
		/// </summary>
		private static readonly PropertyParamEnum[] SqlInlinedScalarFuncParams =
			{
				PropertyParamEnum.CalledOnNullInputParam,
				PropertyParamEnum.CommentParam,
				PropertyParamEnum.DeterministicParam,
				PropertyParamEnum.ExternalActionParam,
				PropertyParamEnum.FuncDataAccessSQLParam,
				PropertyParamEnum.SQLLangParam,
				PropertyParamEnum.ParamCCSIDParam,
				PropertyParamEnum.SpecificNameParam,
				PropertyParamEnum.StaticDispatchParam,
				PropertyParamEnum.SecuredParam
			};
			
		/// <summary>
		/// SQL table functions add cardinality and inherit special registers to the basic SQL
		/// function rows.
		/// </summary>
		private static readonly PropertyParamEnum[] SqlTableFuncParams =
			{
				PropertyParamEnum.SQLLangParam,
				PropertyParamEnum.SpecificNameParam,
				PropertyParamEnum.DeterministicParam,
				PropertyParamEnum.ExternalActionParam,
				PropertyParamEnum.FuncDataAccessSQLParam,
				PropertyParamEnum.CalledOnNullInputParam,
				PropertyParamEnum.InheritSpecialRegistersParam,
				PropertyParamEnum.StaticDispatchParam,
				PropertyParamEnum.CardinalityParam,
				PropertyParamEnum.ParamCCSIDParam,
				PropertyParamEnum.SecuredParam
			};
		
		/// <summary>
		/// Sourced functions need only identity, comment, parameter CCSID and the two source rows.
		/// </summary>
		private static readonly PropertyParamEnum[] SourcedFuncParams =
			{
				PropertyParamEnum.CommentParam,
				PropertyParamEnum.ParamCCSIDParam,
				PropertyParamEnum.SpecificNameParam,
				PropertyParamEnum.SourceSchemaParam,
				PropertyParamEnum.SourceSpecificParam
			};
			
		/// <summary>
		/// Lists WLM for nested and WLM for debug but not WLM environment, so the WLM check in
		/// CheckPropertyValues is skipped for external procedures.
		/// </summary>
		private static readonly PropertyParamEnum[] ExtProcedureParams =
			{
				PropertyParamEnum.AsuTimeLimitParam,
				PropertyParamEnum.CalledOnNullInputParam,
				PropertyParamEnum.CollIDParam,
				PropertyParamEnum.CommentParam,
				PropertyParamEnum.CommitOnReturnParam,
				PropertyParamEnum.DataAccessExtParam,
				PropertyParamEnum.DBInfoParam,
				PropertyParamEnum.DebugModeParam,
				PropertyParamEnum.DeterministicParam,				
				PropertyParamEnum.DynamicResultSetsParam,
				PropertyParamEnum.ExternalNameParam,
				PropertyParamEnum.FencedParam,
				PropertyParamEnum.InheritSpecialRegistersParam,
				PropertyParamEnum.ProcLangExtParam,
				PropertyParamEnum.ProcParamStyleParam,
				PropertyParamEnum.PackagePathParam,
				PropertyParamEnum.ParamCCSIDParam,
				PropertyParamEnum.ParamVarcharParam,
				PropertyParamEnum.ProgramTypeParam,
				PropertyParamEnum.RunOptionsParam,
				PropertyParamEnum.SecurityParam,
				PropertyParamEnum.StayResidentParam,
				PropertyParamEnum.StopAfterCountParam,
				PropertyParamEnum.StopAfterParam,
				PropertyParamEnum.WLMForDebugParam,
				PropertyParamEnum.WLMForNestedParam
			};
		
		/// <summary>
		/// Like the external procedure list but with procedure data access and SQL language instead
		/// of the external language, style and varchar rows.
		/// </summary>
		private static readonly PropertyParamEnum[] ExtSQLProcedureParams =
			{
				PropertyParamEnum.AsuTimeLimitParam,
				PropertyParamEnum.CalledOnNullInputParam,
				PropertyParamEnum.CollIDParam,
				PropertyParamEnum.CommentParam,
				PropertyParamEnum.CommitOnReturnParam,
				PropertyParamEnum.DBInfoParam,
				PropertyParamEnum.DeterministicParam,
				PropertyParamEnum.DynamicResultSetsParam,
				PropertyParamEnum.ExternalNameParam,
				PropertyParamEnum.FencedParam,
				PropertyParamEnum.InheritSpecialRegistersParam,
				PropertyParamEnum.ProcDataAccessSQLParam,
				PropertyParamEnum.ParamCCSIDParam,
				PropertyParamEnum.ProgramTypeParam,
				PropertyParamEnum.RunOptionsParam,
				PropertyParamEnum.SecurityParam,
				PropertyParamEnum.SQLLangParam,
				PropertyParamEnum.StayResidentParam,
				PropertyParamEnum.StopAfterCountParam,
				PropertyParamEnum.StopAfterParam,
				PropertyParamEnum.WLMForDebugParam,
				PropertyParamEnum.WLMForNestedParam
			};
		
		/// <summary>
		/// Native SQL procedures carry the full package and precompile set, including Version,
		/// package owner and qualifier.
		/// </summary>
		private static readonly PropertyParamEnum[] NativeSQLParams =
			{
				PropertyParamEnum.ApplicationEncodingParam,
				PropertyParamEnum.AsuTimeLimitParam,
				PropertyParamEnum.CalledOnNullInputParam,
				PropertyParamEnum.CommentParam,
				PropertyParamEnum.CommitOnReturnParam,
				PropertyParamEnum.CurrentDataParam,
				PropertyParamEnum.DateFormatParam,
				PropertyParamEnum.DebugModeParam,
				PropertyParamEnum.DecimalPrecisionParam,
				PropertyParamEnum.DecimalScaleParam,
				PropertyParamEnum.DeferPrepareParam,
				PropertyParamEnum.DegreeParam,
				PropertyParamEnum.DeterministicParam,
				PropertyParamEnum.DynamicRulesParam,
				PropertyParamEnum.DynamicResultSetsParam,
				PropertyParamEnum.EncodingParam,
				PropertyParamEnum.ExplainParam,
				PropertyParamEnum.ForUpdateParam,
				PropertyParamEnum.ImmedWriteParam,
				PropertyParamEnum.InheritSpecialRegistersParam,
				PropertyParamEnum.IsolationParam,
				PropertyParamEnum.KeepDynamicParam,
				PropertyParamEnum.OptHintParam,
				PropertyParamEnum.PackageOwnerParam,
				PropertyParamEnum.ParamCCSIDParam,
				PropertyParamEnum.ProcDataAccessSQLParam,
				PropertyParamEnum.QualifierParam,
				PropertyParamEnum.RelCommitParam,
				PropertyParamEnum.ReoptParam,
				PropertyParamEnum.RoundingParam,
				PropertyParamEnum.SQLLangParam,
				PropertyParamEnum.SQLPathParam,
				PropertyParamEnum.TimeFormatParam,
				PropertyParamEnum.ValidateParam,
				PropertyParamEnum.VersionParam,
				PropertyParamEnum.WLMForDebugParam
			};
	}
}
