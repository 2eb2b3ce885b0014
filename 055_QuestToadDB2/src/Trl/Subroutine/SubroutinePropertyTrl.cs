/*
 * Loads the catalog properties of one DB2 routine (function, procedure or method) and reshapes the
 * single fetched result for a property view. Init registers one query text per connection type and
 * version in a shared Sql object. The constructor or CreateSubroutinePropertiesTrl attaches that
 * object, with parameter values built by SetParameters from the parsed address. After the fetch,
 * Done relabels the columns, turns stored codes into readable text through the paired db/glbl
 * arrays, and hides columns that do not fit the routine's origin, type and language; LUW and
 * DB2ZOS connections run these steps in different orders. Init must run before any instance is
 * built, because both entry points read the shared Sql object.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Quest.Toad.Db;
using Quest.Toad.Exceptions;
using Quest.Toad.Util;
using Quest.Toad.Trl;
using Quest.Toad.Dov;
using Quest.FastData;

using Global = Quest.Toad.DB2.Common.GlobalString;
using Captions = Quest.Toad.DB2.DB.DB2Captions;
using Quest.Toad.DB2.DB;

namespace Quest.Toad.DB2.Trl.Subroutine
{
	/// <summary>
	/// Property source for a single routine: it holds the shared query set and the code-to-text
	/// tables, post-processes the fetched table in Done before the base class continues, and shows
	/// the result through a property view.
	/// </summary>
	public sealed class SubroutinePropertyTrl : DB2BaseSqlTrl, ITrlShowExtended, ITrlShow, ITrlHelpTopic 
	{
		// Must match number of columns returned in V9; otherwise some columns in V8 query are prone to get cut off.
		private static string strSubroutineProperty =
			@"select RoutineSchema, RoutineName, 
				RoutineType, Definer,
				SpecificName, 
				RoutineID, 
				Return_TypeSchema, Return_TypeName, 
				Subject_TypeSchema, Subject_TypeName, 
				Origin, FunctionType, 
				Parm_Count, Language, 
				SourceSchema, SourceSpecific, 
				Deterministic, External_Action, 
				NullCall, Cast_Function, Assign_Function, 
				ScratchPad, ScratchPad_Length, 
				FinalCall, Parallel, Parameter_Style, Fenced, 
				SQL_Data_Access, Commit_On_Return, DbInfo, ProgramType, 
				Result_Sets, Spec_Reg, Federated, ThreadSafe, 
				Valid, MethodImplemented, MethodEffect, 
				Type_Preserving, With_Func_Access,  
				Class, Jar_Id, JarSchema, Jar_Signature, 
				Create_Time, Alter_Time, Func_Path, 
				Qualifier, IOS_per_Invoc, Insts_per_Invoc, 
				IOS_Per_ArgByte, Insts_Per_ArgByte, Percent_ArgBytes,Initial_IOS, 
				Initial_Insts, 
				Cardinality, Selectivity, Result_Cols, Implementation,
				Text_Body_Offset,  NewSavePointLevel, Debug_Mode, CheckOut_UserId, Precompile_Options, 
				Compile_Options, Remarks 
			from Syscat.Routines 
			where ROUTINESCHEMA = ? and SpecificName = ? 
			FOR FETCH ONLY WITH UR ";

		/// <summary>
		/// Hidden for every LUW routine whose ORIGIN does not start with F. Four of these names
		/// come from the remote-option subqueries, which only the 9.5 and later texts return.
		/// </summary>
		private static readonly string[] federatedOnlyColumns = new string[] {"FEDERATED", "REMOTESCHEMA", "REMOTEPROCEDURE", "REMOTEPACKAGE", 
																				 "REMOTESERVER"};

		/// <summary>
		/// Hidden when ORIGIN starts with F. In that case deleteUnusedColumns skips all the finer
		/// per-origin, per-type and per-language rules.
		/// </summary>
		private static readonly string[] notFederatedColumns = new string[] {"RETURN_TYPESCHEMA", "RETURN_TYPENAME", 
																			   "SUBJECT_TYPESCHEMA", "SUBJECT_TYPENAME", 
																			   "SOURCESCHEMA", "SOURCESPECIFIC", 
																			   "LANGUAGE", "IMPLEMENTATION",
																			   "NULLCALL", "SPEC_REG", 
																			   "PARAMETER_STYLE", "DBINFO", "FINALCALL", "PARALLEL", "FENCED",  
																			   "THREADSAFE", "SCRATCHPAD", "SCRATCHPAD_LENGTH", 
																			   "VALID", "INHERITLOCKREQUEST",
																			   "METHODIMPLEMENTED", "METHODEFFECT", "TYPE_PRESERVING", "WITH_FUNC_ACCESS",
																			   "CLASS", "JAR_ID", "JAR_SIGNATURE", "JARSCHEMA", 
																			   "TEXT_BODY_OFFSET", "DIALECT",
																			   "FUNCTIONTYPE", "CAST_FUNCTION", "ASSIGN_FUNCTION", "FINALCALL", "SCRATCHPAD", "SCRATCHPAD_LENGTH",
																			   "NEWSAVEPOINTLEVEL", "PROGRAMTYPE", "INHERITLOCKREQUEST", "AUTONOMOUS", "COMMIT_ON_RETURN", 
																			   "CARDINALITY", "RESULT_COLS", "SELECTIVITY", 
																			   "DEBUG_MODE", "PRECOMPILE_OPTIONS", "COMPILE_OPTIONS"};

		/// <summary>
		/// Hidden for LUW routines whose ROUTINETYPE does not start with F.
		/// </summary>
		private static readonly string[] LUWFunctionOnlyColumns = new string[] {"FUNCTIONTYPE", "CAST_FUNCTION", "ASSIGN_FUNCTION", "SELECTIVITY"};

		/// <summary>
		/// Hidden for LUW procedures. Functions and methods hide AUTONOMOUS and COMMIT_ON_RETURN
		/// instead.
		/// </summary>
		private static readonly string[] LUWInvalidProcedureColumns = new string[] {"RETURN_TYPESCHEMA", "RETURN_TYPENAME", "FINALCALL", 
																					   "SCRATCHPAD", "SCRATCHPAD_LENGTH",
																					   "INHERITLOCKREQUEST"}; 

		/// <summary>
		/// Hidden when ROUTINETYPE does not start with M.
		/// </summary>
		private static readonly string[] LUWMethodOnlyColumns = new string[] {"SUBJECT_TYPESCHEMA", "SUBJECT_TYPENAME", 
																				 "METHODIMPLEMENTED", "METHODEFFECT", "TYPE_PRESERVING"};
	
		/// <summary>
		/// LUW columns whose Y/N codes become Global.Yes and Global.No through dbYesNo and
		/// glblYesNo.
		/// </summary>
		private static readonly string[] yesNoReplacementsLUW = new string[] {"DETERMINISTIC", "NULLCALL", "CAST_FUNCTION", "ASSIGN_FUNCTION", 
																				 "SCRATCHPAD", "FINALCALL", "PARALLEL", "FENCED", "DBINFO", 
																				 "COMMIT_ON_RETURN", "AUTONOMOUS", "INHERITLOCKREQUEST", "NEWSAVEPOINTLEVEL",
																				 "FEDERATED", "THREADSAFE", "METHODIMPLEMENTED", "TYPE_PRESERVING", "WITH_FUNC_ACCESS"}; 
		/// <summary>
		/// DB2ZOS counterpart. The names follow the z/OS catalog spelling (NULL_CALL, FINAL_CALL),
		/// which differs from LUW, and the list adds STAYRESIDENT and ACTIVE.
		/// </summary>
		private static readonly string[] yesNoReplacementsZOS = new string[] {"DETERMINISTIC", "NULL_CALL", "CAST_FUNCTION", "SCRATCHPAD", "FINAL_CALL", "DBINFO",
																				 "STAYRESIDENT", "COMMIT_ON_RETURN", "ACTIVE"};

		/// <summary>
		/// Each db array is paired by position with the glbl array passed beside it, so here Y maps
		/// to Global.Yes and N to Global.No. Every pair must keep the same length and order.
		/// </summary>
		private static readonly string[] dbYesNo = new string[] {"Y", "N"};
		private static readonly string[] glblYesNo = new string[] {Global.Yes, Global.No};

		/// <summary>
		/// Shared by both platforms: F, M and P become Function, Method and Procedure. Each text
		/// starts with the same letter as its code, which the LUW StartsWith tests in
		/// deleteUnusedColumns depend on.
		/// </summary>
		private static readonly string[] dbRoutineType = new string[] {"F", "M", "P"};
		private static readonly string[] glblRoutineType = new string[] {"Function", "Method", "Procedure"};

		/// <summary>
		/// Eight LUW ORIGIN codes with their texts. F yields Federated, which still starts with F,
		/// so the federated test in deleteUnusedColumns still matches after replacement.
		/// </summary>
		private static readonly string[] dbOriginLUW = new string[] {"E", "M", "Q", "U", "S", "T", "F", "A"};
		private static readonly string[] glblOriginLUW = new string[] 
			{Util.Global.GetString("User-defined, external"),
			 Util.Global.GetString("Template"),
			 Util.Global.GetString("SQL-bodied"),
			 Util.Global.GetString("User-defined"),
			 Util.Global.GetString("System-generated"),
			 Util.Global.GetString("System-generated transform"),
			 Util.Global.GetString("Federated"),
			 Util.Global.GetString("User-defined aggregate interface function")
			};

		/// <summary>
		/// The last code is the empty string, paired with Global.Procedure, so the blank
		/// FUNCTIONTYPE of a procedure also gets a text. R, S and T keep their first letters in the
		/// texts, which the StartsWith tests on function type depend on.
		/// </summary>
		private static readonly string[] dbFunctionTypeLUW = new string[] {"R", "S", "T", "C", ""};
		private static readonly string[] glblFunctionTypeLUW = new string[] 
			{Util.Global.GetString("Row function"),
			 Util.Global.GetString("Scalar function or method"),
			 Util.Global.GetString("Table function"), 
			 Util.Global.GetString("Column or aggregate function"),
			 Global.Procedure
			};

		/// <summary>
		/// Paired with glblYesNo, so E shows as Yes and N as No.
		/// </summary>
		private static readonly string[] dbExternalActionLUW = new string[] {"E", "N"};
		
		/// <summary>
		/// Used on both platforms. The texts are SQL clause keywords and are not passed through
		/// GetString.
		/// </summary>
		private static readonly string[] dbDataAccess = new string[] {"C", "M", "N", "R"};
		private static readonly string[] glblDataAccess = new string[] {"CONTAINS SQL", "MODIFIES SQL DATA", "NO SQL", "READS SQL DATA"};

		/// <summary>
		/// Used for PROGRAMTYPE on LUW and PROGRAM_TYPE on DB2ZOS.
		/// </summary>
		private static readonly string[] dbProgramType = new string[] {"M", "S"};
		private static readonly string[] glblProgramType = new string[] {"Main", "Subroutine"};

		private static readonly string[] dbSpecialRegsLUW = new string[] {"I"};
		private static readonly string[] glblSpecialRegsLUW = new string[] {Global.Yes};

		/// <summary>
		/// Y and N map to Yes and No, and X maps to Inoperative.
		/// </summary>
		private static readonly string[] dbValidLUW = new string[] {"Y", "N", "X"};
		private static readonly string[] glblValidLUW = new string[] 
			{Global.Yes, 
			 Global.No,
			 Util.Global.GetString("Inoperative")
			};

		/// <summary>
		/// The two-letter METHODEFFECT codes map to mutator, observer and constructor texts, in
		/// that order.
		/// </summary>
		private static readonly string[] dbMethodEffectLUW = new string[] {"MU", "OB", "CN"};
		private static readonly string[] glblMethodEffectLUW = new string[] 
			{Util.Global.GetString("Mutator method"),
			 Util.Global.GetString("Observer method"),
			 Util.Global.GetString("Constructor method")
			};

		/// <summary>
		/// LUW DEBUG_MODE: 0 shows as Off and 1 as On.
		/// </summary>
		private static readonly string[] dbDebugModeLUW = new string[] {"0", "1"};
		private static readonly string[] glblDebugModeLUW = new string[] {Global.Off, Global.On};

		/// <summary>
		/// Codes for PARAMETER_VARCHARFORM. The 8.1 DB2ZOS text returns the constant '0', and the
		/// later texts return the catalog value cast through char. The value may be overwritten
		/// with DATATYPEID from the X row before this mapping runs. Two codes share NULTERM, and
		/// two share STRUCTURE.
		/// </summary>
		private static readonly string[] dbVarcharFormZOS = new string[] {"0", "460", "461", "448", "449"};
		private static readonly string[] glblVarcharFormZOS = new string[] {"Default", "NULTERM", "NULTERM", "STRUCTURE", "STRUCTURE"};

		/// <summary>
		/// DB2ZOS origins. Unlike LUW, U reads Sourced here. On DB2ZOS, deleteUnusedColumns runs
		/// before replacement, so it compares against these raw codes.
		/// </summary>
		private static readonly string[] dbOriginZOS = new string[] {"E", "N", "Q", "U", "S"};
		private static readonly string[] glblOriginZOS = new string[] 
			{Util.Global.GetString("User-defined, external"),
			 Util.Global.GetString("Native SQL"),
			 Util.Global.GetString("SQL-bodied"),
			 Util.Global.GetString("Sourced"),
			 Util.Global.GetString("System-generated")
			};

		/// <summary>
		/// DB2ZOS FUNCTION_TYPE: C, S and T become aggregate, scalar and table texts.
		/// </summary>
		private static readonly string[] dbFunctionTypeZOS = new string[] {"C", "S", "T"};
		private static readonly string[] glblFunctionTypeZOS = new string[] 
			{Util.Global.GetString("Aggregate"),
			 Util.Global.GetString("Scalar"),
			 Util.Global.GetString("Table")
			};

		private static readonly string[] dbExternalActionZOS = new string[] {"E", "N"};

		/// <summary>
		/// DB2ZOS PARALLEL: D maps to Disallow and A maps to Allow.
		/// </summary>
		private static readonly string[] dbParallelZOS = new string[] {"D", "A"};
		private static readonly string[] glblParallelZOS = new string[] 
			{Util.Global.GetString("Disallow"), 
			 Util.Global.GetString("Allow")
			};

		/// <summary>
		/// The letter codes of PARAMETER_STYLE map to the clause keywords, which are shown without
		/// translation.
		/// </summary>
		private static readonly string[] dbParameterStyleZOS = new string[] {"D", "G", "N", "J"};
		private static readonly string[] glblParameterStyleZOS = new string[] 
			{"DB2SQL",
			 "GENERAL",
			 "GENERAL WITH NULLS",
			 "JAVA"
			};

		/// <summary>
		/// Paired with glblYesNo: Y shows as Yes and an empty FENCED value shows as No.
		/// </summary>
		private static readonly string[] dbFencedZOS = new string[] {"Y", ""};

		/// <summary>
		/// EXTERNAL_SECURITY codes D, U and C map to DB2, USER and DEFINER.
		/// </summary>
		private static readonly string[] dbSecurityZOS = new string[] {"D", "U", "C"};
		private static readonly string[] glblSecurityZOS = new string[] {"DB2", "USER", "DEFINER"};

		/// <summary>
		/// IBMREQD: N and Y map to No and Yes, and the later letters map to release-dependent
		/// texts.
		/// </summary>
		private static readonly string[] dbIBMReqdZOS = new string[] {"N", "Y", "H", "I", "J", "K", "L", "M"};
		private static readonly string[] glblIBMReqdZOS = new string[]
			{Global.No, 
			 Global.Yes, 
			 Util.Global.GetString("H (DB2 Version 4 dependent)"),
			 Util.Global.GetString("I (DB2 Version 6 dependent)"),
			 Util.Global.GetString("J (DB2 Version 6 dependent)"),
			 Util.Global.GetString("K (DB2 Version 7 dependent)"),
			 Util.Global.GetString("L (DB2 Version 8 dependent)"),
			 Util.Global.GetString("M (DB2 Version 9 dependent)")
			};

		private static readonly string[] dbSpecialRegsZOS = new string[] {"I", "D"};
		private static readonly string[] glblSpecialRegsZOS = new string[] 
			{Util.Global.GetString("Inherit special registers"), 
			 Util.Global.GetString("Use default special registers")
			};

		/// <summary>
		/// DB2ZOS DEBUG_MODE: 0, 1 and N map to Disallow, Allow and Disable.
		/// </summary>
		private static readonly string[] dbDebugModeZOS = new string[] {"0", "1", "N"};
		private static readonly string[] glblDebugModeZOS = new string[] {Global.Disallow, Global.Allow, Global.Disable};

		/// <summary>
		/// An empty OWNERTYPE maps to the authorization ID caption, and L maps to Role.
		/// </summary>
		private static readonly string[] dbOwnerTypeZOS = new string[] {"", "L"};
		private static readonly string[] glblOwnerTypeZOS = new string[] {Captions.AuthorizationID, Global.Role};
		
		private static readonly string[] dbRelCreatedZOS = new string[] {"", "M"};
		private static readonly string[] glblRelCreatedZOS = new string[] {Util.Global.GetString("Prior to DB2 Version 9"), Util.Global.GetString("M (DB2 Version 9 dependent)")};

		/// <summary>
		/// INLINE: an empty code means not an SQL function. Y and N use localized Yes and No
		/// strings here rather than Global.Yes and Global.No.
		/// </summary>
		private static readonly string[] dbInlineFunctionZOS = new string[] {"", "Y", "N"};
		private static readonly string[] glblInlineFunctionZOS = new string[] 
			{Util.Global.GetString("Not an SQL function"),
			Util.Global.GetString("Yes"), 
			Util.Global.GetString("No")
			};

		/// <summary>
		/// Static help topic, written by each constructor call and read by HelpTopic. It is null
		/// for LUW methods.
		/// </summary>
		private static string m_HelpTopicID = null;

		/// <summary>
		/// Shared query set. Init builds it, and both the constructor and
		/// CreateSubroutinePropertiesTrl assign it.
		/// </summary>
		private static Sql sqlSubroutineProperty;

		/// <summary>
		/// Registered for LUW 9.1. The column list matches the base text, plus InheritLockRequest,
		/// with NewSavePointLevel moved next to it.
		/// </summary>
		private static string strSubroutinePropertyV9 =
			@"select RoutineSchema, RoutineName, 
				RoutineType, Definer,
				SpecificName, 
				RoutineID, 
				Return_TypeSchema, Return_TypeName, 
				Subject_TypeSchema, Subject_TypeName, 
				Origin, FunctionType, 
				Parm_Count, Language, 
				SourceSchema, SourceSpecific, 
				Deterministic, External_Action, 
				NullCall, Cast_Function, Assign_Function, 
				ScratchPad, ScratchPad_Length, 
				FinalCall, Parallel, Parameter_Style, Fenced, 
				SQL_Data_Access, Commit_On_Return, DbInfo, ProgramType, 
				Result_Sets, Spec_Reg, InheritLockRequest, NewSavePointLevel, Federated, ThreadSafe, 
				Valid, MethodImplemented, MethodEffect, 
				Type_Preserving, With_Func_Access,  
				Class, Jar_Id, JarSchema, Jar_Signature, 
				Create_Time, Alter_Time, Func_Path, 
				Qualifier, IOS_per_Invoc, Insts_per_Invoc, 
				IOS_Per_ArgByte, Insts_Per_ArgByte, Percent_ArgBytes,Initial_IOS, 
				Initial_Insts, 
				Cardinality, Selectivity, Result_Cols, Implementation,
				Text_Body_Offset, Debug_Mode, CheckOut_UserId, Precompile_Options, 
				Compile_Options, Remarks 
			from Syscat.Routines 
			where ROUTINESCHEMA = ? and SpecificName = ? 
			FOR FETCH ONLY WITH UR ";

		/// <summary>
		/// Registered for LUW 9.5. It adds RemoteSchema, RemoteProcedure, RemotePackage and
		/// RemoteServer, each a scalar subquery on sysibm.sysroutineoptions keyed by RoutineID and
		/// an option name. Each is filled only when Origin is F and is null otherwise. The rt alias
		/// on Syscat.Routines lets the subqueries correlate. As scalar subqueries, each must yield
		/// at most one row per option.
		/// </summary>
		private static string strSubroutinePropertyV95 =
			@"select RoutineSchema, RoutineName, 
				RoutineType, Definer,
				SpecificName, 
				RoutineID, 
				Return_TypeSchema, Return_TypeName, 
				Subject_TypeSchema, Subject_TypeName, 
				Origin, FunctionType, 
				Parm_Count, Language, 
				SourceSchema, SourceSpecific,
         Case Origin
          When 'F' Then
            (Select Cast(Setting as Varchar(128)) from sysibm.sysroutineoptions o
              Where o.RoutineID = rt.RoutineID and Option = 'REMOTE_SCHEMA')
          Else
            null
        End as RemoteSchema, 
        Case Origin
          When 'F' Then
            (Select Cast(Setting as Varchar(128)) from sysibm.sysroutineoptions o
              Where o.RoutineID = rt.RoutineID and Option = 'REMOTE_PROCEDURE')
          Else
            null
        End as RemoteProcedure,  
        Case Origin
          When 'F' Then
            (Select Cast(Setting as Varchar(128)) from sysibm.sysroutineoptions o
              Where o.RoutineID = rt.RoutineID and Option = 'REMOTE_PACKAGE')
          Else
            null
        End as RemotePackage,
        Case Origin
          When 'F' Then
            (Select Cast(Setting as Varchar(128)) from sysibm.sysroutineoptions o
              Where o.RoutineID = rt.RoutineID and Option = 'SERVER')
          Else
            null
        End as RemoteServer,
				Deterministic, External_Action, 
				NullCall, Cast_Function, Assign_Function, 
				ScratchPad, ScratchPad_Length, 
				FinalCall, Parallel, Parameter_Style, Fenced, 
				SQL_Data_Access, Commit_On_Return, DbInfo, ProgramType, 
				Result_Sets, Spec_Reg, InheritLockRequest, NewSavePointLevel, Federated, ThreadSafe, 
				Valid, MethodImplemented, MethodEffect, 
				Type_Preserving, With_Func_Access,  
				Class, Jar_Id, JarSchema, Jar_Signature, 
				Create_Time, Alter_Time, Func_Path, 
				Qualifier, IOS_per_Invoc, Insts_per_Invoc, 
				IOS_Per_ArgByte, Insts_Per_ArgByte, Percent_ArgBytes,Initial_IOS, 
				Initial_Insts, 
				Cardinality, Selectivity, Result_Cols, Implementation,
				Text_Body_Offset, Debug_Mode, CheckOut_UserId, Precompile_Options, 
				Compile_Options, Remarks 
			from Syscat.Routines rt
			where ROUTINESCHEMA = ? and SpecificName = ? 
			FOR FETCH ONLY WITH UR ";

		/// <summary>
		/// Registered for LUW 9.7. Same as the 9.5 text plus Dialect after Language and Autonomous
		/// before Commit_On_Return.
		/// </summary>
		private static string strSubroutinePropertyV97 =
			@"select RoutineSchema, RoutineName, 
				RoutineType, Definer,
				SpecificName, 
				RoutineID, 
				Return_TypeSchema, Return_TypeName, 
				Subject_TypeSchema, Subject_TypeName, 
				Origin, FunctionType, 
				Parm_Count, Language, Dialect, 
				SourceSchema, SourceSpecific, 
        Case Origin
          When 'F' Then
            (Select Cast(Setting as Varchar(128)) from sysibm.sysroutineoptions o
              Where o.RoutineID = rt.RoutineID and Option = 'REMOTE_SCHEMA')
          Else
            null
        End as RemoteSchema, 
        Case Origin
          When 'F' Then
            (Select Cast(Setting as Varchar(128)) from sysibm.sysroutineoptions o
              Where o.RoutineID = rt.RoutineID and Option = 'REMOTE_PROCEDURE')
          Else
            null
        End as RemoteProcedure,  
        Case Origin
          When 'F' Then
            (Select Cast(Setting as Varchar(128)) from sysibm.sysroutineoptions o
              Where o.RoutineID = rt.RoutineID and Option = 'REMOTE_PACKAGE')
          Else
            null
        End as RemotePackage,
        Case Origin
          When 'F' Then
            (Select Cast(Setting as Varchar(128)) from sysibm.sysroutineoptions o
              Where o.RoutineID = rt.RoutineID and Option = 'SERVER')
          Else
            null
        End as RemoteServer,
				Deterministic, External_Action, 
				NullCall, Cast_Function, Assign_Function, 
				ScratchPad, ScratchPad_Length, 
				FinalCall, Parallel, Parameter_Style, Fenced, 
				SQL_Data_Access, Autonomous, Commit_On_Return, DbInfo, ProgramType, 
				Result_Sets, Spec_Reg, InheritLockRequest, NewSavePointLevel, Federated, ThreadSafe, 
				Valid, MethodImplemented, MethodEffect, 
				Type_Preserving, With_Func_Access,  
				Class, Jar_Id, JarSchema, Jar_Signature, 
				Create_Time, Alter_Time, Func_Path, 
				Qualifier, IOS_per_Invoc, Insts_per_Invoc, 
				IOS_Per_ArgByte, Insts_Per_ArgByte, Percent_ArgBytes,Initial_IOS, 
				Initial_Insts, 
				Cardinality, Selectivity, Result_Cols, Implementation, 
				Text_Body_Offset, Debug_Mode, CheckOut_UserId, Precompile_Options, 
				Compile_Options, Remarks 
			from Syscat.Routines rt
			where ROUTINESCHEMA = ? and SpecificName = ? 
			FOR FETCH ONLY WITH UR ";

		/// <summary>
		/// Registered for LUW 10.0. Same as the 9.7 text plus the SECURE flag at the end.
		/// </summary>
		private static string strSubroutinePropertyV10 =
			@"select RoutineSchema, RoutineName, 
				RoutineType, Definer,
				SpecificName, 
				RoutineID, 
				Return_TypeSchema, Return_TypeName, 
				Subject_TypeSchema, Subject_TypeName, 
				Origin, FunctionType, 
				Parm_Count, Language, Dialect, 
				SourceSchema, SourceSpecific, 
        Case Origin
          When 'F' Then
            (Select Cast(Setting as Varchar(128)) from sysibm.sysroutineoptions o
              Where o.RoutineID = rt.RoutineID and Option = 'REMOTE_SCHEMA')
          Else
            null
        End as RemoteSchema, 
        Case Origin
          When 'F' Then
            (Select Cast(Setting as Varchar(128)) from sysibm.sysroutineoptions o
              Where o.RoutineID = rt.RoutineID and Option = 'REMOTE_PROCEDURE')
          Else
            null
        End as RemoteProcedure,  
        Case Origin
          When 'F' Then
            (Select Cast(Setting as Varchar(128)) from sysibm.sysroutineoptions o
              Where o.RoutineID = rt.RoutineID and Option = 'REMOTE_PACKAGE')
          Else
            null
        End as RemotePackage,
        Case Origin
          When 'F' Then
            (Select Cast(Setting as Varchar(128)) from sysibm.sysroutineoptions o
              Where o.RoutineID = rt.RoutineID and Option = 'SERVER')
          Else
            null
        End as RemoteServer,
				Deterministic, External_Action, 
				NullCall, Cast_Function, Assign_Function, 
				ScratchPad, ScratchPad_Length, 
				FinalCall, Parallel, Parameter_Style, Fenced, 
				SQL_Data_Access, Autonomous, Commit_On_Return, DbInfo, ProgramType, 
				Result_Sets, Spec_Reg, InheritLockRequest, NewSavePointLevel, Federated, ThreadSafe, 
				Valid, MethodImplemented, MethodEffect, 
				Type_Preserving, With_Func_Access,  
				Class, Jar_Id, JarSchema, Jar_Signature, 
				Create_Time, Alter_Time, Func_Path, 
				Qualifier, IOS_per_Invoc, Insts_per_Invoc, 
				IOS_Per_ArgByte, Insts_Per_ArgByte, Percent_ArgBytes,Initial_IOS, 
				Initial_Insts, 
				Cardinality, Selectivity, Result_Cols, Implementation, 
				Text_Body_Offset, Debug_Mode, CheckOut_UserId, Precompile_Options, 
				Compile_Options, Remarks,
                SECURE
			from Syscat.Routines rt
			where ROUTINESCHEMA = ? and SpecificName = ? 
			FOR FETCH ONLY WITH UR ";

		/// <summary>
		/// Registered for DB2ZOS 8.1. It left-joins the ordinal-0 SysParms rows with RowType C, R
		/// or X (or no match), so one routine can yield several rows, which replaceRowValue folds
		/// back into one. For JAVA routines, External_Name is built from the jar schema plus '.',
		/// the jar id plus ':', the external name plus '.', the class, and then the signature,
		/// dropping each empty part with its separator. For example, S, J, E and C give S.J:E.C
		/// followed by the signature.
		/// </summary>
		private static string strSubroutineProperty_ZOS = 
			@"select SYSIBM.RTRIM(r.Schema) as Schema, SYSIBM.RTRIM(r.Name) as Name, SYSIBM.RTRIM(r.Owner) as Owner, r.RoutineType, SYSIBM.RTRIM(r.CreatedBy) as CreatedBy,
        SYSIBM.RTRIM(r.SpecificName) as SpecificName, r.RoutineID, 
        cast(r.Return_Type as varchar(384)) as Return_Type, 
        r.Origin, r.Function_Type, r.Parm_Count, SYSIBM.RTRIM(r.Language) as Language,
        SYSIBM.RTRIM(r.Collid) as Collid, SYSIBM.RTRIM(r.SourceSchema) as SourceSchema, SYSIBM.RTRIM(r.SourceSpecific) as SourceSpecific, r.Deterministic,
        r.External_Action, r.Null_Call, r.Cast_Function,
        r.ScratchPad, r.ScratchPad_Length, r.Final_Call, r.Parallel,
        r.Parameter_Style, r.Fenced, r.SQL_Data_Access, r.DbInfo,
        r.StayResident, r.ASUTime, SYSIBM.RTRIM(r.WLM_Environment) as WLM_Environment,
        r.WLM_Env_For_Nested, r.Program_Type, r.External_Security,
        r.Commit_On_Return, r.Result_Sets, r.LobColumns,
        r.CreatedTS, r.AlteredTS, r.IBMReqd, 
        r.IOS_Per_Invoc, r.Insts_Per_Invoc,
        r.Initial_IOS, r.Initial_Insts, r.Cardinality, r.Result_Cols, 
        case SYSIBM.RTRIM(r.Language)
          when 'JAVA' then
            case r.JarSchema
              when '' then ''
              else Sysibm.rtrim(r.JarSchema) concat '.'
            end
            concat
            case r.Jar_ID
              when '' then ''
              else Sysibm.rtrim(r.Jar_ID) concat ':'
            end
            concat
            case r.External_name
              when '' then ''
              else Sysibm.rtrim(r.External_Name) concat '.'
            end
            concat
            case r.Class
              when '' then ''
              else Sysibm.rtrim(r.Class)
            end
            concat r.Java_Signature
          else
            r.External_Name 
        end as External_Name,   
        r.RunOpts, r.Special_Regs, r.Num_Dep_MQTS, 
        r.Max_Failure, r.Parameter_CCSID, cast('0' as Varchar(32)) as Parameter_VarcharForm, r.Remarks,
		    p.RowType, SYSIBM.RTRIM(p.TypeSchema) as TypeSchema, SYSIBM.RTRIM(p.TypeName) as TypeName, p.DataTypeID, 
        p.SourceTypeID, p.Length, p.Scale,
        p.SubType, p.Locator, p.Table, p.Encoding_Scheme, p.CCSID 
      from Sysibm.SysRoutines r
      left outer join Sysibm.SysParms p
        on r.Schema = p.Schema and r.Name = p.Name 
 		    and r.SpecificName = p.SpecificName
		    and p.Ordinal = 0 and 
        (p.RowType is null or p.RowType in ('C', 'R', 'X'))
 			where r.SCHEMA = ? and r.SpecificName = ? 
			FOR FETCH ONLY WITH UR ";

		/// <summary>
		/// Registered for DB2ZOS 9.0. It adds OwnerType, Version, Contoken rendered as an X'...'
		/// hex literal string, Active, Debug_Mode, Relcreated and PackagePath. It reads the real
		/// Parameter_VarcharForm through char and filters on a third ? for Version.
		/// </summary>
		private static string strSubroutineProperty_ZOSV9 =
			@"select SYSIBM.RTRIM(r.Schema) as Schema, SYSIBM.RTRIM(r.Name) as Name,
        SYSIBM.RTRIM(r.Owner) as Owner, r.OwnerType,
        r.RoutineType, SYSIBM.RTRIM(r.CreatedBy) as CreatedBy,
        SYSIBM.RTRIM(r.SpecificName) as SpecificName, r.RoutineID, 
        cast(r.Return_Type as varchar(384)) as Return_Type, 
        r.Origin, r.Function_Type, r.Parm_Count, SYSIBM.RTRIM(r.Language) as Language,
        SYSIBM.RTRIM(r.Version) as Version, 'X''' || HEX(r.Contoken) || '''' AS Contoken, r.Active, 
        r.Debug_Mode, r.Relcreated, SYSIBM.RTRIM(r.PackagePath) as PackagePath,
        SYSIBM.RTRIM(r.Collid) as Collid, SYSIBM.RTRIM(r.SourceSchema) as SourceSchema, SYSIBM.RTRIM(r.SourceSpecific) as SourceSpecific, r.Deterministic,
        r.External_Action, r.Null_Call, r.Cast_Function,
        r.ScratchPad, r.ScratchPad_Length, r.Final_Call, r.Parallel,
        r.Parameter_Style, r.Fenced, r.SQL_Data_Access, r.DbInfo,
        r.StayResident, r.ASUTime, SYSIBM.RTRIM(r.WLM_Environment) as WLM_Environment,
        r.WLM_Env_For_Nested, r.Program_Type, r.External_Security,
        r.Commit_On_Return, r.Result_Sets, r.LobColumns,
        r.CreatedTS, r.AlteredTS, r.IBMReqd, 
        r.IOS_Per_Invoc, r.Insts_Per_Invoc,
        r.Initial_IOS, r.Initial_Insts, r.Cardinality, r.Result_Cols, 
        case SYSIBM.RTRIM(r.Language)
          when 'JAVA' then
            case r.JarSchema
              when '' then ''
              else Sysibm.rtrim(r.JarSchema) concat '.'
            end
            concat
            case r.Jar_ID
              when '' then ''
              else Sysibm.rtrim(r.Jar_ID) concat ':'
            end
            concat
            case r.External_name
              when '' then ''
              else Sysibm.rtrim(r.External_Name) concat '.'
            end
            concat
            case r.Class
              when '' then ''
              else Sysibm.rtrim(r.Class)
            end
            concat r.Java_Signature
          else
            r.External_Name 
        end as External_Name,   
        r.RunOpts, r.Special_Regs, r.Num_Dep_MQTS, 
        r.Max_Failure, r.Parameter_CCSID, cast(char(Parameter_VarcharForm) as Varchar(32)) as Parameter_VarcharForm, r.Remarks,
		    p.RowType, SYSIBM.RTRIM(p.TypeSchema) as TypeSchema, SYSIBM.RTRIM(p.TypeName) as TypeName, p.DataTypeID, 
        p.SourceTypeID, p.Length, p.Scale,
        p.SubType, p.Locator, p.Table, p.Encoding_Scheme, p.CCSID 
      from Sysibm.SysRoutines r
      left outer join Sysibm.SysParms p
        on r.Schema = p.Schema and r.Name = p.Name 
 		    and r.SpecificName = p.SpecificName
		    and p.Ordinal = 0 and 
        (p.RowType is null or p.RowType in ('C', 'R', 'X'))
 			where r.SCHEMA = ? and r.SpecificName = ? and r.Version = ?
			FOR FETCH ONLY WITH UR ";

		/// <summary>
		/// Registered for DB2ZOS 10.0. Same as the 9.0 text plus Inline after Function_Type and
		/// SECURE after External_Security.
		/// </summary>
		private static string strSubroutineProperty_ZOSV10 =
			@"select SYSIBM.RTRIM(r.Schema) as Schema, SYSIBM.RTRIM(r.Name) as Name,
        SYSIBM.RTRIM(r.Owner) as Owner, r.OwnerType,
        r.RoutineType, SYSIBM.RTRIM(r.CreatedBy) as CreatedBy,
        SYSIBM.RTRIM(r.SpecificName) as SpecificName, r.RoutineID, 
        cast(r.Return_Type as varchar(384)) as Return_Type, 
        r.Origin, r.Function_Type, r.Inline, r.Parm_Count, SYSIBM.RTRIM(r.Language) as Language,
        SYSIBM.RTRIM(r.Version) as Version, 'X''' || HEX(r.Contoken) || '''' AS Contoken, r.Active, 
        r.Debug_Mode, r.Relcreated, SYSIBM.RTRIM(r.PackagePath) as PackagePath,
        SYSIBM.RTRIM(r.Collid) as Collid, SYSIBM.RTRIM(r.SourceSchema) as SourceSchema, SYSIBM.RTRIM(r.SourceSpecific) as SourceSpecific, r.Deterministic,
        r.External_Action, r.Null_Call, r.Cast_Function,
        r.ScratchPad, r.ScratchPad_Length, r.Final_Call, r.Parallel,
        r.Parameter_Style, r.Fenced, r.SQL_Data_Access, r.DbInfo,
        r.StayResident, r.ASUTime, SYSIBM.RTRIM(r.WLM_Environment) as WLM_Environment,
        r.WLM_Env_For_Nested, r.Program_Type, r.External_Security, r.SECURE,
        r.Commit_On_Return, r.Result_Sets, r.LobColumns,
        r.CreatedTS, r.AlteredTS, r.IBMReqd, 
        r.IOS_Per_Invoc, r.Insts_Per_Invoc,
        r.Initial_IOS, r.Initial_Insts, r.Cardinality, r.Result_Cols, 
        case SYSIBM.RTRIM(r.Language)
          when 'JAVA' then
            case r.JarSchema
              when '' then ''
              else Sysibm.rtrim(r.JarSchema) concat '.'
            end
            concat
            case r.Jar_ID
              when '' then ''
              else Sysibm.rtrim(r.Jar_ID) concat ':'
            end
            concat
            case r.External_name
              when '' then ''
              else Sysibm.rtrim(r.External_Name) concat '.'
            end
            concat
            case r.Class
              when '' then ''
              else Sysibm.rtrim(r.Class)
            end
            concat r.Java_Signature
          else
            r.External_Name 
        end as External_Name,   
        r.RunOpts, r.Special_Regs, r.Num_Dep_MQTS, 
        r.Max_Failure, r.Parameter_CCSID, cast(char(Parameter_VarcharForm) as Varchar(32)) as Parameter_VarcharForm, r.Remarks,
		    p.RowType, SYSIBM.RTRIM(p.TypeSchema) as TypeSchema, SYSIBM.RTRIM(p.TypeName) as TypeName, p.DataTypeID, 
        p.SourceTypeID, p.Length, p.Scale,
        p.SubType, p.Locator, p.Table, p.Encoding_Scheme, p.CCSID
      from Sysibm.SysRoutines r
      left outer join Sysibm.SysParms p
        on r.Schema = p.Schema and r.Name = p.Name 
 		    and r.SpecificName = p.SpecificName
		    and p.Ordinal = 0 and 
        (p.RowType is null or p.RowType in ('C', 'R', 'X'))
 			where r.SCHEMA = ? and r.SpecificName = ? and r.Version = ?
			FOR FETCH ONLY WITH UR ";

		/// <summary>
		/// Builds the shared Sql object and pairs each query text with a connection type and a
		/// version string. It must run before the constructor or CreateSubroutinePropertiesTrl,
		/// which would otherwise assign a null query set. Calling it again replaces the shared
		/// object for instances created afterwards.
		/// </summary>
		static public void Init()
		{
			// The LUW 8.1 text seeds the object; each later Add contributes one more type/version
			// pair.
			sqlSubroutineProperty = new Sql(typeof(SubroutinePropertyTrl), "ShowSubroutineProperties", "Show Subroutine Properties", strSubroutineProperty,
				"DB2", "8.1");
			sqlSubroutineProperty.Add(strSubroutinePropertyV9, "DB2", "9.1");
			sqlSubroutineProperty.Add(strSubroutinePropertyV95, "DB2", "9.5");
			sqlSubroutineProperty.Add(strSubroutinePropertyV97, "DB2", "9.7");
			sqlSubroutineProperty.Add(strSubroutinePropertyV10, "DB2", "10.0");
			// DB2ZOS texts are keyed by the connection type DB2ZOS. The 9.0 and 10.0 texts have
			// three ? markers, matching the three-value array that SetParameters builds for DB2ZOS
			// at major version 9 and above.
			sqlSubroutineProperty.Add(strSubroutineProperty_ZOS, "DB2ZOS", "8.1");
			sqlSubroutineProperty.Add(strSubroutineProperty_ZOSV9, "DB2ZOS", "9.0");
			sqlSubroutineProperty.Add(strSubroutineProperty_ZOSV10, "DB2ZOS", "10.0");
		}

		/// <summary>
		/// Parses the address, attaches the shared query and its parameters, then picks a help
		/// topic from the parsed routine type. An unknown type, or METHOD on a non-DB2 connection,
		/// throws BaseException after the base constructor has already run.
		/// </summary>
		public SubroutinePropertyTrl(string trl, IConnection conn) : base(trl, conn)
		{
			TrlParser parser = new TrlParser(trl);
			// Reads the static object set by Init, so Init must have run first.
			base.Sql = sqlSubroutineProperty;

			this.Name = Util.Global.GetString("Properties");
			// The parameter count must match the ? markers of the text used for this connection;
			// SetParameters derives it from the connection type and major version.
			this.Parameters = SetParameters(parser, this.Connection);

			// FUNCTION and PROCEDURE share the same topic. METHOD clears the topic on DB2, and any
			// other type throws.
			switch(parser.Type)
			{
			case "FUNCTION":
				m_HelpTopicID = "1003";
				break;
			case "PROCEDURE":
				m_HelpTopicID = "1003";
				break;
			case "METHOD":
				// Methods are accepted only on LUW connections (type DB2).
				if (this.Connection.Type == "DB2")
				{
					m_HelpTopicID = null;
				}
				else
					throw new BaseException("Wrong call to SubroutinePropertyTrl. Unsupported DB2 type.");
				break;
			default:
				throw new BaseException("Wrong call to SubroutinePropertyTrl. Unsupported subroutine type.");
			}
		}

    /// <summary>
    /// Builds a generic ShowListTrl over the same shared query and parameters, shown through
    /// ObjectInfoViewControl.CreateControl instead of a property view. The result is not a
    /// SubroutinePropertyTrl, so none of this class's Done processing (captions, code replacement,
    /// column hiding) applies to it. No routine-type check is made here, so any parsed type is
    /// accepted.
    /// </summary>
    public static ITrl CreateSubroutinePropertiesTrl(string uri, IConnection conn, 
      string description)
    { 
      ShowListTrl trl = new ShowListTrl(uri, conn, Dov.ObjectInfoViewControl.CreateControl, null); 
		  TrlParser parser = new TrlParser(uri);
		  trl.Sql = sqlSubroutineProperty;
		  trl.Name = Global.Properties;
		  // Uses the same rule as the constructor, so the marker count matches the text chosen for
		  // conn.
		  trl.Parameters = SetParameters(parser, conn);
			return trl;
    }

    /// <summary>
    /// Returns the values for the ? markers: schema and DatabaseObject (the specific name) for LUW
    /// and for DB2ZOS before major version 9, plus a version string for DB2ZOS 9 and later. For
    /// example, DB2ZOS version 10 with Extra {"V1"} gives {schema, object, "V1"}. If Extra is null,
    /// empty, or starts with a null or empty entry, the third value is string.Empty.
    /// </summary>
    private static object[] SetParameters(TrlParser parser, IConnection conn)
    {
      // Every type other than DB2ZOS, including DB2, takes this two-value branch, whatever its
      // version.
      if (conn.Type != "DB2ZOS" || conn.Version.Major < 9)
      {
        return new object[] {parser.Schema, parser.DatabaseObject};
      }
      else
      {
        string ourVersion = string.Empty;
        // Each guard is checked before the next one reads Extra, so a null array or a zero-length
        // array never reaches the index.
        if(parser.Extra != null && parser.Extra.Length > 0 && !string.IsNullOrEmpty(parser.Extra[0])) 
        {
          ourVersion = parser.Extra[0];
        }
        return new object[] {parser.Schema, parser.DatabaseObject, ourVersion};
      }
    }

    /// <summary>
    /// CheckControl receives the previous control (possibly null) and returns the property view to
    /// use. Setting Trl binds that view to this object.
    /// </summary>
    public override Control Show(Control previous)
		{
			BasePropertyViewControl view = BasePropertyViewControl.CheckControl(this, previous);
			view.Trl = this;
			return view;
		}

		/// <summary>
		/// Explicit ITrlShow entry; it passes null as the previous control.
		/// </summary>
		Control ITrlShow.Show()
		{
			return this.Show(null);
		}

		/// <summary>
		/// Returns the static topic, which is null for LUW methods.
		/// </summary>
		public string HelpTopic
		{
			get { return m_HelpTopicID; }
		}

		/// <summary>
		/// Constant help file name, used for every routine type.
		/// </summary>
		public string HelpFile
		{
			get { return @"Toad.chm"; }
		}

		/// <summary>
		/// Runs after the fetch. Captions are set first, while the column names are still the raw
		/// catalog names. Value replacement and column hiding follow in a platform-specific order.
		/// Then the table accepts the changes, and the base Done continues. Any other connection
		/// type gets captions only, since SetCustomColumnCaptions also handles only DB2 and DB2ZOS.
		/// </summary>
		protected override void Done(object sender, EventArgs args)
		{
			FastTable table = this.FastTable;
      SetCustomColumnCaptions(this.FastTable);

			// On DB2, values are replaced before columns are hidden, so deleteUnusedColumns sees
			// display text. Its LUW tests therefore accept both the raw code and the text (U or
			// User-defined), or test only a first letter that code and text share (P and
			// Procedure).
			if (this.Connection.Type == "DB2")
			{
				replaceRowValue(table);
				deleteUnusedColumns(table);
			}
			else if (this.Connection.Type == "DB2ZOS")
			{
				// On DB2ZOS the order is reversed. deleteUnusedColumns compares raw codes such as
				// F, Q and E, which replaceRowValue would turn into text, and it decides from row
				// 0 before replaceRowValue removes the R and X rows.
				deleteUnusedColumns(table);
				replaceRowValue(table);
			}

			// Called after every edit above, so the replacements and row removals are included in
			// what the table accepts before the base class proceeds.
			table.AcceptChanges();

			base.Done(sender, args);
		}

		/// <summary>
		/// Hides each named column through FastUtil.HideColumn. On DB2ZOS, replaceRowValue later
		/// still reads ROWTYPE, DATATYPEID and CCSID after they were passed here, so it relies on
		/// hidden columns keeping their data.
		/// </summary>
		private void deleteColumn(FastTable table, string [] columnNames)
		{
			foreach (string columnName in columnNames)
				FastUtil.HideColumn(table, columnName);
		}

		/// <summary>
		/// Decides from the first row which columns apply and hides the rest. An empty table
		/// returns unchanged. For example, an LUW SQL procedure (origin Q, type P, language SQL)
		/// hides the federated-only, sourced, external-only, method-only, Java/CLR, function-only,
		/// table-function and procedure-invalid sets, while DETERMINISTIC, VALID, TEXT_BODY_OFFSET
		/// and DIALECT stay.
		/// </summary>
		private void deleteUnusedColumns(FastTable table)
		{
			if (table.Rows.Count < 1)
				return;

			FastRow row = table.Rows[0];
		
			if (this.Connection.Type == "DB2")
			{	// LUW
				// A prefix test on F matches both the raw code and the replaced text Federated, so
				// no TrimEnd is needed here.
				if (row["ORIGIN"].ToString().StartsWith(@"F")) // Federated
					this.deleteColumn(table, notFederatedColumns);
				else
				{
					this.deleteColumn(table, federatedOnlyColumns);

					// ROUTINETYPE and FUNCTIONTYPE already hold display text here, so the later
					// tests use StartsWith on their first letter. LANGUAGE has no mapping and
					// keeps its trimmed catalog value.
					string origin = row["ORIGIN"].ToString().TrimEnd();
					string routineType = row["ROUTINETYPE"].ToString().TrimEnd();
					string language = row["LANGUAGE"].ToString().TrimEnd();
					string functionType = row["FUNCTIONTYPE"].ToString().TrimEnd();

					// The source columns apply only to origin U, which replacement turns into
					// User-defined, so both spellings are accepted.
					if (origin != "U" && origin != "User-defined")
						this.deleteColumn(table, new string[] {"SOURCESCHEMA", "SOURCESPECIFIC"});
	
					// These four columns apply to external (E) and SQL-bodied (Q) routines; all
					// other origins hide them.
					if (origin != "E" && origin != "User-defined, external" && 
						origin != "SQL-bodied" && origin != "Q")
						this.deleteColumn(table, new string[] {"DETERMINISTIC", "EXTERNAL_ACTION", 
																 "NULLCALL", "SPEC_REG"});

					// External-routine settings are kept only for origin E, in either spelling.
					if (origin != "E" && origin != "User-defined, external")
						this.deleteColumn(table, new string[] {"PARAMETER_STYLE", "DBINFO", "FINALCALL", "PARALLEL", "FENCED",  
																	"THREADSAFE", "SCRATCHPAD", "SCRATCHPAD_LENGTH"});

					// VALID and INHERITLOCKREQUEST are kept only for SQL-bodied routines.
					// Procedures lose INHERITLOCKREQUEST again through LUWInvalidProcedureColumns.
					if (origin != "Q" && origin != "SQL-bodied")
						this.deleteColumn(table, new string[] {"VALID", "INHERITLOCKREQUEST"});

					if (!routineType.StartsWith(@"M")) // is not a method
						this.deleteColumn(table, LUWMethodOnlyColumns);

					// CLASS applies to JAVA, OLE and CLR; JAR_ID and JAR_SIGNATURE to JAVA and
					// CLR; and JARSCHEMA to JAVA only.
					if (language != "JAVA" && language != "OLE" && language != "CLR")
						this.deleteColumn(table, new string[] {"CLASS"});

					if (language != "JAVA" && language != "CLR")
						this.deleteColumn(table, new string[] {"JAR_ID", "JAR_SIGNATURE"});

					if (language != "JAVA")
						this.deleteColumn(table, new string[] {"JARSCHEMA"});

					// The SQL body offset and dialect are kept only for routines with LANGUAGE
					// SQL.
					if (language != "SQL")
						this.deleteColumn(table, new string[] {"TEXT_BODY_OFFSET", "DIALECT"});

					// Non-functions hide the function-only set. A non-SQL function keeps
					// SELECTIVITY only when it is external and scalar; for example, origin E with
					// function type Scalar keeps it, while a sourced scalar function hides it. SQL
					// functions always keep SELECTIVITY.
					if (!routineType.StartsWith(@"F")) // is not a function
						this.deleteColumn(table, LUWFunctionOnlyColumns);
					else if (language != "SQL")
					{ // not an SQL function
						if ((origin != "E" && origin != "User-defined, external") || !functionType.StartsWith(@"S"))
							this.deleteColumn(table, new string[] {"SELECTIVITY"});
					}

					// CARDINALITY and RESULT_COLS stay only for table functions, where the type
					// starts with F and the function type starts with T.
					if (!(routineType.StartsWith(@"F") && functionType.StartsWith(@"T"))) // not a table function
						this.deleteColumn(table, new string[] {"CARDINALITY", "RESULT_COLS"});

					// Procedures hide the return, final-call, scratch-pad and lock-request
					// columns. Functions and methods hide AUTONOMOUS and COMMIT_ON_RETURN instead.
					if (routineType.StartsWith(@"P")) //procedure
						this.deleteColumn(table, LUWInvalidProcedureColumns);
					else
						this.deleteColumn(table, new string[] {"AUTONOMOUS", "COMMIT_ON_RETURN"});
				}
			} // LUW
			else if (this.Connection.Type == "DB2ZOS")
			{	// ZOS
				// Column positions are looked up once. A missing ORIGIN or ROUTINETYPE stops the
				// method with nothing hidden, and a missing LANGUAGE counts as empty.
				int originCol = table.Columns.IndexOf("ORIGIN");
				int routineTypeCol = table.Columns.IndexOf("ROUTINETYPE");
				int functionTypeCol = table.Columns.IndexOf("FUNCTION_TYPE");
				int languageCol = table.Columns.IndexOf("LANGUAGE");

				if (originCol < 0 || routineTypeCol < 0)
					return;

				string origin = row[originCol].ToString().TrimEnd();
				string routineType = row[routineTypeCol].ToString().TrimEnd();
				string functionType = row[functionTypeCol].ToString().TrimEnd();
				string language = languageCol < 0 ? String.Empty : row[languageCol].ToString().TrimEnd();

				// These columns come from the SysParms join, along with WLM_ENV_FOR_NESTED, which
				// replaceRowValue folds into WLM_ENVIRONMENT. They are hidden for every routine
				// but still read afterwards.
				this.deleteColumn(table, new string[] {
													"TYPESCHEMA", "TYPENAME", "LENGTH", "SCALE", "SUBTYPE", "LOCATOR", "TABLE",
													"ENCODING_SCHEME", "DATATYPEID", "SOURCETYPEID", "ROWTYPE", "WLM_ENV_FOR_NESTED", "CCSID"});

				// Non-functions hide the function-only columns. Functions hide COMMIT_ON_RETURN
				// and RESULT_SETS, and also NUM_DEP_MQTS unless the function type is T.
				if (routineType != "F") // not a function
					this.deleteColumn(table, new string[] { "FUNCTION_TYPE", "RETURN_TYPE", "EXTERNAL_ACTION", "RESULT_COLS", "NUM_DEP_MQTS"});
				else
				{
					this.deleteColumn(table, new string[] { "COMMIT_ON_RETURN", "RESULT_SETS" });	// 'Function'

					if (functionType != "T")	// not a table function
						this.deleteColumn(table, new string[] { "NUM_DEP_MQTS" });
				}

				// INLINE stays only for an SQL-bodied scalar function: type F, origin Q and
				// function type S.
				if (routineType != "F" || origin != "Q" || functionType != "S")
					this.deleteColumn(table, new string[] { "INLINE" });				// 'SQL-bodied scalar function'

				// Functions that are neither external nor SQL-bodied, such as sourced (U) or
				// system-generated (S) ones, hide these four.
				if (routineType == "F" && origin != "E" && origin != "Q")
					this.deleteColumn(table, new string[] { "LANGUAGE", "DETERMINISTIC", "EXTERNAL_ACTION", "SPECIAL_REGS" });	// 'SQL-bodied function'

				// Example, an external C scalar function (F, E, S, C): PARAMETER_STYLE,
				// PACKAGEPATH and PARAMETER_VARCHARFORM stay; the sourced columns and INLINE go;
				// the external columns stay; CONTOKEN, ACTIVE and VERSION go; and DEBUG_MODE goes
				// because the routine is not a procedure.
				if (origin != "E" || language == "SQL")
					this.deleteColumn(table, new string[] { "PARAMETER_STYLE", "PACKAGEPATH" });	// 'User-defined, external' && Language != 'SQL'	

				if (origin != "E" || language != "C")
					this.deleteColumn(table, new string[] { "PARAMETER_VARCHARFORM" });

				if (routineType != "F" || origin != "U")
					this.deleteColumn(table, new string[] { "SOURCESCHEMA", "SOURCESPECIFIC" });	// 'Sourced'

				// Cast, scratch-pad, final-call and parallel settings stay only for external
				// functions.
				if (routineType != "F" || origin != "E")
					this.deleteColumn(table, new string[] { "CAST_FUNCTION", "SCRATCHPAD", "SCRATCHPAD_LENGTH", "FINAL_CALL", "PARALLEL" });	// 'External'

				// For functions, the run-time columns apply only to external ones. Procedures keep
				// them whatever their origin.
				if (routineType == "F" && origin != "E")
					this.deleteColumn(table, new string[] { "NULL_CALL", "ASUTIME", "WLM_ENVIRONMENT", "EXTERNAL_NAME", "RUNOPTS" });	// 'All function types'

				// Non-external routines hide the external execution settings. LOBCOLUMNS stays
				// only for external and SQL-bodied routines.
				if (origin != "E")
				{
					this.deleteColumn(table, new string[] { "DBINFO", "STAYRESIDENT", "PROGRAM_TYPE", "EXTERNAL_SECURITY" });	// 'External'

					if (origin != "Q")
						this.deleteColumn(table, new string[] { "LOBCOLUMNS" });	// !(External || SQL)
				}

				// FENCED is hidden for SQL-bodied (Q) and native SQL (N) routines.
				if (origin == "Q" || origin == "N")
					this.deleteColumn(table, new string[] { "FENCED" });	// "NULL OR SQL"

				// Native SQL routines have no external name or run options. All other origins hide
				// CONTOKEN and ACTIVE instead.
				if (origin == "N")
					this.deleteColumn(table, new string[] { "EXTERNAL_NAME", "RUNOPTS" });
				else
				{
					this.deleteColumn(table, new string[] { "CONTOKEN", "ACTIVE" });
				}

				// VERSION stays for native SQL routines, and for SQL-bodied ones when the
				// connection version is at least Constants.Versions.V10.
				if (origin != "N" &&
					!(origin == "Q" && Connection.Version >= Constants.Versions.V10))
				{
					this.deleteColumn(table, new string[] { "VERSION" });
				}

				// DEBUG_MODE stays only for procedures that are native SQL or written in JAVA.
				if (routineType != "P" || (origin != "N" && language != "JAVA"))
					this.deleteColumn(table, new string[] { "DEBUG_MODE" });	// 'Procedure' && Lang != 'JAVA'

				// A blank SQL_DATA_ACCESS in the first row hides the column. If the column is
				// absent, it is skipped.
				int sdaCol = table.Columns.IndexOf("SQL_DATA_ACCESS");
				if (sdaCol >= 0 && row[sdaCol].ToString().TrimEnd() == "")
					this.deleteColumn(table, new string[] { "SQL_DATA_ACCESS" });

			} // ZOS
		}

    /// <summary>
    /// Sets a readable caption for each known column name; names not listed keep the caption they
    /// had. The labels are upper case because DB2 reports unquoted select items and aliases in
    /// upper case, so a name written RoutineSchema in a query arrives as ROUTINESCHEMA.
    /// </summary>
    private void SetCustomColumnCaptions(FastTable table)
    {
      // LUW names from the Syscat.Routines texts. The labels include the remote and SECURE
      // columns, which only the later texts return; a label with no matching column is never
      // reached.
      if (this.Connection.Type == "DB2") // LUW
      {
        foreach(FastColumn col in table.Columns)
        {
          switch (col.ColumnName)
          {
            case "ROUTINESCHEMA":
              col.Caption = Captions.Schema;
              break;
            case "ROUTINENAME":
              col.Caption = Captions.Name;
              break;
            case "ROUTINETYPE":
              col.Caption = Captions.Type;
              break;
            case "DEFINER":
              col.Caption = Captions.Definer;
              break;
            case "SPECIFICNAME":
              col.Caption = Util.Global.GetString("Specific name");
              break;
            case "ROUTINEID":
              col.Caption = Util.Global.GetString("Routine ID");
              break;
            case "RETURN_TYPESCHEMA":
              col.Caption = Util.Global.GetString("Return type schema");
              break;
            case "RETURN_TYPENAME":
              col.Caption = Util.Global.GetString("Return type name");
              break;
            case "ORIGIN":
              col.Caption = Captions.Origin;
              break;
            case "FUNCTIONTYPE":
              col.Caption = Captions.FunctionType;
              break;
            case "PARM_COUNT":
              col.Caption = Util.Global.GetString("Number of parameters");
              break;
            case "LANGUAGE":
              col.Caption = Util.Global.GetString("Implementation language");
              break;
            case "DIALECT":
              col.Caption = Util.Global.GetString("Dialect");
              break;
            case "SOURCESCHEMA":
              col.Caption = Util.Global.GetString("Source function schema");
              break;
            case "SOURCESPECIFIC":
              col.Caption = Util.Global.GetString("Source function name");
              break;
            case "DETERMINISTIC":
              col.Caption = Util.Global.GetString("Deterministic");
              break;
            case "EXTERNAL_ACTION":
              col.Caption = Util.Global.GetString("External action");
              break;
            case "NULLCALL":
              col.Caption = Util.Global.GetString("Called on NULL input");
              break;
            case "CAST_FUNCTION":
              col.Caption = Captions.CastFunction;
              break;
            case "ASSIGN_FUNCTION":
              col.Caption = Util.Global.GetString("Assignment function");
              break;
            case "SCRATCHPAD":
              col.Caption = Util.Global.GetString("Scratch pad");
              break;
            case "SCRATCHPAD_LENGTH":
              col.Caption = Util.Global.GetString("Scratch pad length");
              break;
            case "FINALCALL":
              col.Caption = Util.Global.GetString("Final call");
              break;
            case "PARALLEL":
              col.Caption = Util.Global.GetString("Parallel execution allowed");
              break;
            case "PARAMETER_STYLE":
              col.Caption = Util.Global.GetString("Parameter style");
              break;
            case "FENCED":
              col.Caption = Captions.Fenced;
              break;
            case "SQL_DATA_ACCESS":
              col.Caption = Captions.SQLDataAccess;
              break;
            case "DBINFO":
              col.Caption = Util.Global.GetString("DBINFO passed");
              break;
            case "PROGRAMTYPE":
              col.Caption = Captions.ProgramType;
              break;
            case "COMMIT_ON_RETURN":
              col.Caption = Captions.CommitOnReturn;
              break;
            case "RESULT_SETS":
              col.Caption = Util.Global.GetString("Estimated maximum returned result sets");
              break;
            case "SPEC_REG":
              col.Caption = Util.Global.GetString("Inherit special registers");
              break;
            case "FEDERATED":
              col.Caption = Util.Global.GetString("Routine can access federated objects");
              break;
            case "THREADSAFE":
              col.Caption = Util.Global.GetString("Thread safe");
              break;
            case "VALID":
              col.Caption = Captions.Valid;
              break;
            case "METHODIMPLEMENTED":
              col.Caption = Util.Global.GetString("Method body is implemented");
              break;
            case "METHODEFFECT":
              col.Caption = Util.Global.GetString("Method effect");
              break;
            case "TYPE_PRESERVING":
              col.Caption = Util.Global.GetString("Return type is 'type-preserving'");
              break;
            case "WITH_FUNC_ACCESS":
              col.Caption = Util.Global.GetString("Invoked using functional notation");
              break;
            case "SUBJECT_TYPESCHEMA":
              col.Caption = Util.Global.GetString("Subject type schema");
              break;
            case "SUBJECT_TYPENAME":
              col.Caption = Util.Global.GetString("Subject type name");
              break;
            case "CLASS":
              col.Caption = Util.Global.GetString("Implementation class");
              break;
            case "JAR_ID":
              col.Caption = Util.Global.GetString("Implementation Jar file");
              break;
            case "JARSCHEMA":
              col.Caption = Util.Global.GetString("Jar file schema");
              break;
            case "JAR_SIGNATURE":
              col.Caption = Util.Global.GetString("Java method/CLR routine identifier");
              break;
            case "CREATE_TIME":
              col.Caption = Captions.Created;
              break;
            case "ALTER_TIME":
              col.Caption = Util.Global.GetString("Last alter time");
              break;
            case "FUNC_PATH":
              col.Caption = Util.Global.GetString("SQL path");
              break;
            case "QUALIFIER":
              col.Caption = Util.Global.GetString("Default schema");
              break;
            case "IOS_PER_INVOC":
              col.Caption = Util.Global.GetString("Estimated I/Os per invocation");
              break;
            case "INSTS_PER_INVOC":
              col.Caption = Util.Global.GetString("Estimated instructions per invocation");
              break;
            case "IOS_PER_ARGBYTE":
              col.Caption = Util.Global.GetString("Estimated I/Os per input argument byte");
              break;
            case "INSTS_PER_ARGBYTE":
              col.Caption = Util.Global.GetString("Estimated instructions per argument byte");
              break;
            case "PERCENT_ARGBYTES":
              col.Caption = Util.Global.GetString("Estimated % of argument bytes read");
              break;
            case "INITIAL_IOS":
              col.Caption = Util.Global.GetString("Estimated I/Os on first time invokation");
              break;
            case "INITIAL_INSTS":
              col.Caption = Util.Global.GetString("Estimated instructions on first time invokation");
              break;
            case "CARDINALITY":
              col.Caption = Util.Global.GetString("Cardinality");
              break;
            case "SELECTIVITY":
              col.Caption = Util.Global.GetString("Selectivity");
              break;
            case "RESULT_COLS":
              col.Caption = Util.Global.GetString("Result table column count");
              break;
            case "IMPLEMENTATION":
              col.Caption = Util.Global.GetString("Implementation");
              break;
            case "TEXT_BODY_OFFSET":
              col.Caption = Util.Global.GetString("Offset to SQL procedure body");
              break;
            case "NEWSAVEPOINTLEVEL":
              col.Caption = Util.Global.GetString("Initiates new savepoint level on invoke");
              break;
            case "AUTONOMOUS":
              col.Caption = Util.Global.GetString("Autonomous execution");
              break;
            case "INHERITLOCKREQUEST":
              col.Caption = Util.Global.GetString("Inherit isolation level with lock request");
              break;
            case "DEBUG_MODE":
              col.Caption = Captions.DebugMode;
              break;
            case "CHECKOUT_USERID":
              col.Caption = Util.Global.GetString("Checkout User ID");
              break;
            case "PRECOMPILE_OPTIONS":
              col.Caption = Captions.PrecompileOptions;
              break;
            case "COMPILE_OPTIONS":
              col.Caption = Captions.CompileOptions;
              break;
            case "REMARKS":
              col.Caption = Captions.Comment;
              break;
            case "REMOTESCHEMA":
              col.Caption = Util.Global.GetString("Remote schema");
              break;
            case "REMOTEPROCEDURE":
              col.Caption = Util.Global.GetString("Remote procedure");
              break;
            case "REMOTEPACKAGE":
              col.Caption = Util.Global.GetString("Remote package");
              break;
            case "REMOTESERVER":
              // REMOTESERVER is the alias for the SERVER option subquery.
              col.Caption = Util.Global.GetString("Server");
              break;
            // SECURE comes only from the LUW 10.0 text.
            case "SECURE":
              col.Caption = Captions.Secured;
              break;
            default:
              break;
          }
        }
      }
      else if (this.Connection.Type == "DB2ZOS") // ZOS
      {
        // DB2ZOS names from the SysRoutines texts. Several differ from LUW, such as SCHEMA, NAME,
        // NULL_CALL, FUNCTION_TYPE and CREATEDTS.
        foreach(FastColumn col in table.Columns)
        {
          switch (col.ColumnName)
          {
            case "SCHEMA":
              col.Caption = Captions.Schema;
              break;
            case "NAME":
              col.Caption = Captions.Name;
              break;
            case "OWNER":
              col.Caption = Captions.Owner;
              break;
            case "ROUTINETYPE":
              col.Caption = Captions.Type;
              break;
            case "CREATEDBY":
              col.Caption = Captions.CreatedBy;
              break;
            case "SPECIFICNAME":
              col.Caption = Captions.SpecificName;
              break;
            case "ROUTINEID":
              col.Caption = Captions.RoutineID;
              break;
            case "RETURN_TYPE":
              col.Caption = Captions.ReturnType;
              break;
            case "ORIGIN":
              col.Caption = Captions.Origin;
              break;
            case "FUNCTION_TYPE":
              col.Caption = Captions.FunctionType;
              break;
            case "PARM_COUNT":
              col.Caption = Captions.ParameterCount;
              break;
            case "LANGUAGE":
              col.Caption = Captions.Language;
              break;
            case "COLLID":
              col.Caption = Captions.Collection;
              break;
            case "SOURCESCHEMA":
              col.Caption = Captions.SourceFunctionSchema;
              break;
            case "SOURCESPECIFIC":
              col.Caption = Captions.SourceFunctionSpecificName;
              break;
            case "DETERMINISTIC":
              col.Caption = Captions.Deterministic;
              break;
            case "EXTERNAL_ACTION":
              col.Caption = Captions.ExternalAction;
              break;
            case "NULL_CALL":
              col.Caption = Captions.CalledOnNullInput;
              break;
            case "CAST_FUNCTION":
              col.Caption = Captions.CastFunction;
              break;
            case "SCRATCHPAD":
              col.Caption = Captions.ScratchPad;
              break;
            case "SCRATCHPAD_LENGTH":
              col.Caption = Captions.ScratchPadLength;
              break;
            case "FINAL_CALL":
              col.Caption = Captions.FinalCall;
              break;
            case "PARALLEL":
              col.Caption = Captions.ParallelExecution;
              break;
            case "PARAMETER_STYLE":
              col.Caption = Captions.ParameterStyle;
              break;
            case "FENCED":
              // FENCED goes through FastUtil.RenameCaption with the table and column name, instead
              // of setting col.Caption directly like the other cases.
              FastUtil.RenameCaption(table, @"FENCED", Captions.Fenced);
              break;
            case "SQL_DATA_ACCESS":
              col.Caption = Captions.SQLDataAccess;
              break;
            case "DBINFO":
              col.Caption = Captions.PassDBINFO;
              break;
            case "STAYRESIDENT":
              col.Caption = Captions.StayResident;
              break;
            case "ASUTIME":
              col.Caption = Captions.AllowedCPUServiceUnits;
              break;
            case "WLM_ENVIRONMENT":
              col.Caption = Captions.WLMEnvironment;
              break;
            case "PROGRAM_TYPE":
              col.Caption = Captions.ProgramType;
              break;
            case "EXTERNAL_SECURITY":
              col.Caption = Captions.ExternalSecurityAuthorizationID;
              break;
            case "COMMIT_ON_RETURN":
              col.Caption = Captions.CommitOnReturn;
              break;
            case "RESULT_SETS":
              col.Caption = Captions.MaximumNumberOfResultSetsReturned;
              break;
            case "LOBCOLUMNS":
              col.Caption = Captions.NumberOfLOBColumnsInParameterList;
              break;
            case "CREATEDTS":
              col.Caption = Captions.Created;
              break;
            case "ALTEREDTS":
              col.Caption = Captions.Altered;
              break;
            case "IBMREQD":
              col.Caption = Captions.IBMRequired;
              break;
            case "IOS_PER_INVOC":
              col.Caption = Captions.EstimatedIOSPerInvocation;
              break;
            case "INSTS_PER_INVOC":
              col.Caption = Captions.EstimatedInstructionsPerInvocation;
              break;
            case "INITIAL_IOS":
              col.Caption = Captions.EstimatedIOSPerFirstLastInvocation;
              break;
            case "INITIAL_INSTS":
              col.Caption = Captions.EstimatedInstructionsPerFirstLastInvocation;
              break;
            case "CARDINALITY":
              col.Caption = Captions.Cardinality;
              break;
            case "RESULT_COLS":
              col.Caption = Captions.NumberOfResultTableColumns;
              break;
            case "EXTERNAL_NAME":
              col.Caption = Captions.ExternalName;
              break;
            case "RUNOPTS":
              col.Caption = Captions.LanguageEnvironmentRunTimeOptions;
              break;
            case "SPECIAL_REGS":
              col.Caption = Captions.SpecialRegisters;
              break;
            case "NUM_DEP_MQTS":
              col.Caption = Captions.NumberOfDependentMaterializedQueryTables;
              break;
            case "MAX_FAILURE":
              col.Caption = Captions.MaximumAllowableFailures;
              break;
            case "PARAMETER_CCSID":
              col.Caption = Captions.ParameterCCSID;
              break;
            case "PARAMETER_VARCHARFORM":
              col.Caption = Captions.ParameterVarcharFormat;
              break;
            case "REMARKS":
              col.Caption = Captions.Comment;
              break;
            case "DEBUG_MODE":
              col.Caption = Captions.DebugMode;
              break;
            // VERSION, CONTOKEN, ACTIVE, OWNERTYPE, RELCREATED and PACKAGEPATH come only from the
            // 9.0 and 10.0 DB2ZOS texts.
            case "VERSION":
              col.Caption = Captions.Version;
              break;
            case "CONTOKEN":
              col.Caption = Captions.ConsistencyToken;
              break;
            case "ACTIVE":
              col.Caption = Global.Active;
              break;
            case "OWNERTYPE":
              col.Caption = Captions.OwnerType;
              break;
            case "RELCREATED":
              col.Caption = Captions.DB2RelaseWhenCreated;
              break;
            case "PACKAGEPATH":
              col.Caption = Captions.PackagePath;
              break;
            // SECURE and INLINE come only from the DB2ZOS 10.0 text.
            case "SECURE":
              col.Caption = Captions.Secured;
              break;
            case "INLINE":
              col.Caption = Captions.InlineFunction;
              break;
            default:
              break;
          }
        }
      }
    }


		/// <summary>
		/// Turns stored codes into display text through DBUtil.ReplaceRowValue and the paired
		/// code/text arrays. On LUW every row is mapped the same way. On DB2ZOS it first folds the
		/// extra SysParms rows (R for the cast source, X for parameter form and CCSID) into the
		/// remaining rows, then maps codes, formats the WLM environment and appends the cast text.
		/// </summary>
		private void replaceRowValue(FastTable table)
		{
			if (this.Connection.Type == "DB2")
			{ // LUW
				foreach(FastRow row in table.Rows)
				{
					// The same Y/N pair serves every listed column; the per-column mappings
					// follow.
					foreach(string column in yesNoReplacementsLUW)
						DBUtil.ReplaceRowValue(row, column, dbYesNo, glblYesNo);

					DBUtil.ReplaceRowValue(row, @"ROUTINETYPE", dbRoutineType, glblRoutineType);
					DBUtil.ReplaceRowValue(row, @"ORIGIN", dbOriginLUW, glblOriginLUW);
					// The empty code maps to Global.Procedure, so a procedure's blank function
					// type becomes readable.
					DBUtil.ReplaceRowValue(row, @"FUNCTIONTYPE", dbFunctionTypeLUW, glblFunctionTypeLUW);
					// EXTERNAL_ACTION reuses glblYesNo with its own codes, so E shows as Yes.
					DBUtil.ReplaceRowValue(row, @"EXTERNAL_ACTION", dbExternalActionLUW, glblYesNo);
					DBUtil.ReplaceRowValue(row, @"SQL_DATA_ACCESS", dbDataAccess, glblDataAccess);
					DBUtil.ReplaceRowValue(row, @"PROGRAMTYPE", dbProgramType, glblProgramType);
					DBUtil.ReplaceRowValue(row, @"SPEC_REG", dbSpecialRegsLUW, glblSpecialRegsLUW);
					DBUtil.ReplaceRowValue(row, @"VALID", dbValidLUW, glblValidLUW);
					DBUtil.ReplaceRowValue(row, @"METHODEFFECT", dbMethodEffectLUW, glblMethodEffectLUW);
					DBUtil.ReplaceRowValue(row, @"DEBUG_MODE", dbDebugModeLUW, glblDebugModeLUW);
					DBUtil.ReplaceRowValue(row, @"SECURE", dbYesNo, glblYesNo);
				}
			} // LUW
			else if (this.Connection.Type == @"DB2ZOS")
			{ // ZOS
				// Positions of the columns used below. WLM_ENVIRONMENT and WLM_ENV_FOR_NESTED are
				// checked before use.
				int returnTypeCol = table.Columns.IndexOf("RETURN_TYPE");
				int rowTypeCol = table.Columns.IndexOf("ROWTYPE");
				int wlmEnvironmentCol = table.Columns.IndexOf("WLM_ENVIRONMENT");
				int wlmEnvForNestedCol = table.Columns.IndexOf("WLM_ENV_FOR_NESTED");
				// Collects the CAST FROM suffix, which is appended to the first row's RETURN_TYPE
				// at the end; it stays empty when there is no R row.
				string cast = "";

				if (returnTypeCol >= 0)
				{
					// Index of the last row whose ROWTYPE is R, or -1 if there is none.
					int castRow = -1;

					for (int rowIdx = 0; rowIdx < table.Rows.Count; rowIdx++)
					{
						FastRow row = table.Rows[rowIdx];
						// A RETURN_TYPE of -2 becomes TABLE. A non-numeric value, or one that is
						// not a string, throws inside this block and is left unchanged.
						try
						{
							if (int.Parse((string)row[returnTypeCol]) == -2)
								row[returnTypeCol] = "TABLE";
						}
						catch{}

						if (rowTypeCol >=0 && row[rowTypeCol].ToString().TrimEnd() == "R")
							castRow = rowIdx;
					}

					// GenDB2ZOSReturnType runs after the -2 rewrite and over every row, including
					// the R row, so the cast source is read from its output.
					DBUtil.GenDB2ZOSReturnType(table, returnTypeCol);

					// Example: if the R row's RETURN_TYPE reads INTEGER, cast becomes " CAST FROM
					// INTEGER" and the R row is removed, leaving the other rows.
					if (castRow >= 0)
					{
						cast = " CAST FROM " + table.Rows[castRow][returnTypeCol].ToString().TrimEnd();
						table.Rows.RemoveAt(castRow);
					}
				}

				// Folds the X row into parameter settings: a DATATYPEID other than 0 becomes the
				// PARAMETER_VARCHARFORM code, and a CCSID other than 0 becomes PARAMETER_CCSID.
				int xRow = -1;
				string dataTypeID = string.Empty;
				string ccsid = string.Empty;

				for (int rowIdx = 0; rowIdx < table.Rows.Count; rowIdx++)
				{
					FastRow row = table.Rows[rowIdx];
					if (row[rowTypeCol].ToString().TrimEnd() == @"X")
					{	
						xRow = rowIdx;

						if (row["DATATYPEID"].ToString() != @"0")
							dataTypeID = row["DATATYPEID"].ToString();

						string temp = row["CCSID"].ToString();
						ccsid = temp;

						// A CCSID of 0 counts as not set, so nothing is copied. A null or empty
						// value also leaves ccsid empty.
						if (!string.IsNullOrEmpty(temp) && ccsid == @"0")
							ccsid = string.Empty;

						// The X row is removed only when another row remains, so a table whose
						// only row is X keeps it for display.
						if (table.Rows.Count > 1)
							table.Rows.RemoveAt(xRow);
					}
				}

				foreach(FastRow row in table.Rows)
				{
					// Written before the code mappings, so a DATATYPEID copied into
					// PARAMETER_VARCHARFORM is translated by dbVarcharFormZOS like a catalog
					// value.
					if (!string.IsNullOrEmpty(ccsid))
						row["PARAMETER_CCSID"] = ccsid;

					if (!string.IsNullOrEmpty(dataTypeID))
						row["PARAMETER_VARCHARFORM"] = dataTypeID;

					// Uses the z/OS column names; the LUW list would not match them.
					foreach(string column in yesNoReplacementsZOS)
						DBUtil.ReplaceRowValue(row, column, dbYesNo, glblYesNo);

					DBUtil.ReplaceRowValue(row, @"PARAMETER_VARCHARFORM", dbVarcharFormZOS, glblVarcharFormZOS);
					DBUtil.ReplaceRowValue(row, @"ROUTINETYPE", dbRoutineType, glblRoutineType);
					DBUtil.ReplaceRowValue(row, @"ORIGIN", dbOriginZOS, glblOriginZOS);
					DBUtil.ReplaceRowValue(row, @"FUNCTION_TYPE", dbFunctionTypeZOS, glblFunctionTypeZOS);
					// INLINE is present only in the 10.0 text.
					DBUtil.ReplaceRowValue(row, @"INLINE", dbInlineFunctionZOS, glblInlineFunctionZOS);
					DBUtil.ReplaceRowValue(row, @"EXTERNAL_ACTION", dbExternalActionZOS, glblYesNo);
					DBUtil.ReplaceRowValue(row, @"SECURE", dbYesNo, glblYesNo);
					DBUtil.ReplaceRowValue(row, @"PARALLEL", dbParallelZOS, glblParallelZOS);
					DBUtil.ReplaceRowValue(row, @"PARAMETER_STYLE", dbParameterStyleZOS, glblParameterStyleZOS); 
					DBUtil.ReplaceRowValue(row, @"FENCED", dbFencedZOS, glblYesNo);
					DBUtil.ReplaceRowValue(row, @"SQL_DATA_ACCESS", dbDataAccess, glblDataAccess);
					DBUtil.ReplaceRowValue(row, @"PROGRAM_TYPE", dbProgramType, glblProgramType);
					DBUtil.ReplaceRowValue(row, @"EXTERNAL_SECURITY", dbSecurityZOS, glblSecurityZOS);
					DBUtil.ReplaceRowValue(row, @"IBMREQD", dbIBMReqdZOS, glblIBMReqdZOS);
					DBUtil.ReplaceRowValue(row, @"SPECIAL_REGS", dbSpecialRegsZOS, glblSpecialRegsZOS);
					DBUtil.ReplaceRowValue(row, @"DEBUG_MODE", dbDebugModeZOS, glblDebugModeZOS);
					DBUtil.ReplaceRowValue(row, @"OWNERTYPE", dbOwnerTypeZOS, glblOwnerTypeZOS);
					DBUtil.ReplaceRowValue(row, @"RELCREATED", dbRelCreatedZOS, glblRelCreatedZOS);

					// With a WLM environment set and WLM_ENV_FOR_NESTED equal to Y, the
					// environment is shown as (NAME,*); for example, ENV1 becomes (ENV1,*).
					// Otherwise it stays as fetched.
					if (wlmEnvironmentCol >= 0 && wlmEnvForNestedCol >= 0
						&& row[wlmEnvironmentCol].ToString().TrimEnd() != "" 
						&& row[wlmEnvForNestedCol].ToString() == "Y")
					{
						row[wlmEnvironmentCol] = "(" + row[wlmEnvironmentCol].ToString().TrimEnd() + ",*)";
					}
				}

				// The cast suffix goes onto the first remaining row only, after
				// GenDB2ZOSReturnType has formatted it. The += joins the cell's text with the
				// suffix, and with an empty cast the value reads the same.
				if (table.Rows.Count > 0 && returnTypeCol >= 0)
				{
					FastRow row = table.Rows[0];
					row[returnTypeCol] += cast;
				}
			} // ZOS
		}
	}
}
