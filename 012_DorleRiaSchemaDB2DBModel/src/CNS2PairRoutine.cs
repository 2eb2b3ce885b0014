/*
 * Builds DB2 DDL text for a compared pair of routines (procedures, functions and methods) on
 * either UDB or z/OS servers: CREATE, ALTER, DROP, COMMENT ON and permission statements, plus the
 * test of whether a change can be made by ALTER or needs drop and recreate. Fill runs first,
 * comparing the two bodies into m_bBodiesEqual and building the parameter sub-pair that
 * RecreateNeedToAlter, zOSNativeSQLDropRequired and zOSNativeSQLReplaceRequired later read. Create
 * and alter paths call ScriptSpecification_UDB or ScriptSpecification_ZOS for header, parameters,
 * RETURNS and options, then add body, terminator, comments and permissions. All text goes into an
 * IScriptBuilder under BlockInd keys, and checkpoints let a header with no clauses be rolled back.
 * The autonomousChange field carries state from ScriptAlter_ZOS into the next
 * ScriptSpecification_ZOS call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using DorleRia.General.Sys;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.DB2.DBModel.Properties;

namespace DorleRia.Schema.DB2.DBModel
{
  /// <summary>
  /// Each pair holds two routine nodes, NodeFirst and NodeSecond; scripting methods fetch the
  /// source and target for the builder's Direction through GetSource and GetTarget, while the
  /// comparison methods read NodeFirst and NodeSecond directly. Casts to CNS2Routine_UDB or
  /// CNS2Routine_ZOS require both nodes to belong to the server kind of the method being called.
  /// </summary>
  public class CNS2PairRoutine : CNS2PairWithColumns<CNS2Routine, CNSPair>
  {
    /// <summary>
    /// Sub-pair of parameter pairs, created empty in OnCreated and filled by Fill; its compare
    /// status drives several recreate decisions, and GetItems exposes it as a child node.
    /// </summary>
    [PropertyCompare]
    public PairCollection Parameters => m_icnsopaircolParameters;

    /// <summary>
    /// Optional rewriting step for UDB create scripts: when set, ScriptCreate_UDB passes the last
    /// built script fragment through it and rebuilds the script with the result; when null the
    /// script is returned unchanged.
    /// </summary>
    public override Converter<string, string> ChangeBody
    {
      get { return m_change; }
      set { m_change = value; }
    }

    /// <summary>
    /// Block keys for the script builder: each clause is appended under the ToString name of one
    /// member, e.g. all RETURNS text goes under the key "Returns", so the builder can tell clauses
    /// apart by key.
    /// </summary>
    private enum BlockInd
    {
      SetSQLID,
      SetSchema,
      SetPath,
      UseDSNTPSMP,
      Header,
      NativeAction,
      Parms,
      VersionNumber,
      Returns,
      FunctionVersionNumber,
      Source,
      SourceParameterCount,
      SourceUniqueID,
      SourceServer,
      Specific,
      SourceSpecific,
      SourceWithReturnType,
      Template,
      Language,
      ParmCCSID,
      ParmStyle,
      ExternalName,
      Deterministic,
      DynamicSets,
      Fenced,
      OnNullInput,
      SqlDataAccess,
      ExternalAction,
      PackagePath,
      Scratchpad,
      FinalCall,
      Parallel,
      DbInfo,
      Cardinality,
      CollId,
      WlmEnvironment,
      AsuTime,
      StayResident,
      ProgramType,
      Security,
      AfterFailures,
      RunOptions,
      OnReturn,
      SpecialRegs,
      DbgMode,
      QualifiersProp,
      PackageOwner,
      WlmForDebug,
      DeferProp,
      CurrData,
      DegreeProp,
      DynamRules,
      AppEnc,
      ExplainProp,
      ImmedWriteProp,
      IsolationsProp,
      KeepDynamProp,
      OphintProp,
      SqlPathProp,
      RelAt,
      ReoptsProp,
      ValidateProp,
      RoundProp,
      DateProp,
      DecimalProp,
      UpdClause,
      TimeProp,
      ConcurrentAccessResProp,
      QueryAccelerationProp,
      GetAccelArchProp,
      ConcentrateStatementsProp,
      Threadsafe,
      Savepoint,
      Autonomous,
      LockRequest,
      TransformGroup,
      PLSQLBodyStart,
      Body,
      End,
      Comment,
      ResetSQLID,
      ResetSchema,
      Secured,
      AggregateWith,
    }

    /// <summary>
    /// True when Fill found both nodes and TextsCompare judged their bodies equal; false whenever
    /// either node is missing. RecreateNeedToAlter, ScriptAlter_ZOS and zOSNativeSQLReplaceRequired
    /// read this cached value, so Fill must run before them or they see false, which pushes their
    /// answers toward recreation.
    /// </summary>
    private bool m_bBodiesEqual;
    /// <summary>
    /// Set by CheckNativeTargetActiveStatus before it queries the catalog, so the version list is
    /// read at most once per pair even though ScriptSpecification_ZOS may run several times.
    /// </summary>
    private bool m_bNativeTargetActiveStatusChecked;
    /// <summary>
    /// Backing field of Parameters; null until OnCreated runs.
    /// </summary>
    private PairCollection m_icnsopaircolParameters;
    /// <summary>
    /// Backing field of ChangeBody; null means no rewriting.
    /// </summary>
    private Converter<string, string> m_change;

    /// <summary>
    /// Creates a UDB routine: the specification runs under SkipAll build mode, then the body,
    /// terminator, COMMENT ON and (outside preview) permissions follow, each begun after a
    /// checkpoint so they form separate fragments. Returns an empty string when there is no target,
    /// or for a method whose target has no body.
    /// </summary>
    protected override string ScriptCreate_UDB(IScriptBuilder iSB)
    {
      iSB.InitBuilder();
      CNS2Routine_UDB oRoutineSource = (CNS2Routine_UDB)GetSource(iSB.Direction);
      CNS2Routine_UDB oRoutineTarget = (CNS2Routine_UDB)GetTarget(iSB.Direction);
      if (oRoutineTarget == null)
        return string.Empty;

      // With UseScriptFromSrc set, the stored OriginalText plus a delimiter is the whole result;
      // no comment or permission statements are generated in this branch.
      if (RootManager.PLSettings.GetBoolean(PlOptionIdx.UseScriptFromSrc))
      {
        iSB.Append(oRoutineTarget.OriginalText);
        iSB.Append(BlockInd.End.ToString(), StatementDelimiter);

        return iSB.BuiltScript;
      }

      string sSchemaName = oRoutineTarget.FullID.SchemaName;

      // A method without a body yields an empty script instead of a bare specification.
      if (ItemType == SQLObject.Method && oRoutineTarget.Body == null)
        return string.Empty;

      iSB.Checkpoint();

      // The try/finally restores the previous build mode even if ScriptSpecification_UDB throws,
      // so later appends on this builder are not made in SkipAll mode.
      iSB.SetNewBuildMode(ScriptBuildMode.SkipAll);
      try
      {
        // bNativeAlter false gives a full CREATE; bCreateMethodOutsideType true makes a method
        // come out as a standalone CREATE METHOD ... FOR schema.type with two-space indentation
        // instead of the nested form.
        ScriptSpecification_UDB(iSB, false, true);
      }
      finally
      {
        iSB.RestoreOldBuildMode();
      }

      if (oRoutineTarget.Body != null)
      {
        // Leading CR and LF characters are stripped and a single NewLine put back, so for a body
        // stored as "\r\n\r\nBEGIN ..." the script shows the header, one line break and BEGIN.
        iSB.Append(BlockInd.Body.ToString(), Environment.NewLine + oRoutineTarget.Body.TrimStart('\r', '\n'));
        iSB.Append(BlockInd.End.ToString(), StatementDelimiter);
      }

      iSB.Checkpoint();

      // Outside preview and when a source exists, the UseSrcNames setting makes the comment use
      // the source routine's name and text; otherwise the target's are used. The schema name comes
      // from the target in both cases.
      bool bUseSourceForComments = iSB.GenerationMode != ScriptGenerationMode.Preview && oRoutineSource != null;
      CNS2Node oRoutineForComments;

      if (bUseSourceForComments && RootManager.PLSettings.GetBoolean(PlOptionIdx.UseSrcNames))
        oRoutineForComments = oRoutineSource;
      else
        oRoutineForComments = oRoutineTarget;

      // COMMENT ON is written only when the chosen routine has a non-empty comment; argument {3}
      // is the object keyword, {0} the quoted schema, {1} the name with its parameter list and {2}
      // the single-quoted comment, followed by the delimiter.
      if (!string.IsNullOrEmpty(oRoutineForComments.Comments))
        iSB.Append("remarks", string.Format("COMMENT ON {3} {0}.{1} IS {2}",
               Quote(sSchemaName),
               ((CNS2Routine_UDB)oRoutineForComments).GetTrueNameWithParms(sSchemaName),
               CNSTextHelper.QuoteSingle(oRoutineForComments.Comments),
               oRoutineForComments.ItemType.ToKeyword()
              ) + StatementDelimiter);

      // Permission statements are left out of previews.
      if (iSB.GenerationMode != ScriptGenerationMode.Preview)
      {
        ScriptPermissions(iSB, true, false);
      }

      // PLSQL: modify built script
      if (ChangeBody != null)
      {
        // it would be best to use the last item of .BuiltScriptList but it's not mutable (doesn't support setting '[x]')
        string[] arl_s = new string[iSB.BuiltScriptList.Count];
        int i = 0;
        foreach (string s in iSB.BuiltScriptList)
        {
          arl_s[i] = s;
          ++i;
        }
        // With three fragments the loop leaves i at 3, and stepping back gives 2, the last
        // fragment, which is the one ChangeBody rewrites.
        i = i - 1;
        arl_s[i] = ChangeBody.Invoke(arl_s[i]);
        // The builder is cleared and refilled fragment by fragment, with a checkpoint after each,
        // so the rebuilt script keeps the same fragment boundaries with only the last one changed.
        iSB.InitBuilder();
        foreach (string s in arl_s)
        {
          iSB.Append(s);
          iSB.Checkpoint();
        }
      }

      return iSB.BuiltScript;
    }

    /// <summary>
    /// Creates a z/OS routine. The specification and body are built in a separate temporary builder
    /// so that CREATE TABLE statements for table-like parameters, collected in TempTables while the
    /// specification runs, can be put before the routine and matching DROP TABLE statements after
    /// it. Comment and permission statements follow. There is no output when there is no target or
    /// when the specification produced nothing.
    /// </summary>
    protected override string ScriptCreate_ZOS(IScriptBuilder iSB)
    {
      iSB.InitBuilder();
      CNS2Routine_ZOS oRoutineTarget = (CNS2Routine_ZOS)GetTarget(iSB.Direction);
      CNS2Routine_ZOS oRoutineSource = (CNS2Routine_ZOS)GetSource(iSB.Direction);
      if (oRoutineTarget == null)
        return string.Empty;
      string sSchemaName = oRoutineTarget.FullID.SchemaName;

      iSB.Checkpoint();
      // The temporary builder takes the caller's direction, so GetSource and GetTarget inside the
      // specification resolve the same nodes, and the caller's generation mode.
      IScriptBuilder iSBTemp = new ScriptBuilder(iSB.Direction) { GenerationMode = iSB.GenerationMode };
      iSBTemp.SetNewBuildMode(ScriptBuildMode.SkipAll);

      // In preview the temporary builder gets its own CNSOffsetBlocks instance.
      if (iSBTemp.GenerationMode == ScriptGenerationMode.Preview)
      {
        iSBTemp.Blocks = new CNSOffsetBlocks();
      }

      try
      {
        // A full create (bCreateRequest) is requested when there is no source, in preview, when
        // the pair is both dropped and created, or when RecreateNeedToAlter reports that ALTER
        // cannot reach the target; for versioned native routines this chooses CREATE or ALTER ...
        // ADD VERSION over ALTER ... REPLACE VERSION in the header.
        bool bCreateRequest = oRoutineSource == null ||  iSBTemp.GenerationMode == ScriptGenerationMode.Preview || (WillDropped && WillCreated) || RecreateNeedToAlter(iSB.Direction);
          
        ScriptSpecification_ZOS(iSBTemp, bCreateRequest , false);
      }
      finally
      {
        iSBTemp.RestoreOldBuildMode();
      }

      // If the specification wrote nothing, no body, temp tables, comment or permissions are
      // produced either.
      if (string.IsNullOrEmpty(iSBTemp.BuiltScript))
      {
        return iSBTemp.BuiltScript;
      }

      // The body section runs for any target with a body, and also for an SQL procedure whose body
      // was not loaded, which gets a placeholder text instead.
      if (oRoutineTarget.Body != null
        || ((oRoutineTarget.ItemType == SQLObject.Procedure) && (oRoutineTarget.Language == CNS2Routine.LanguageInd.SQL)))
      {
        if (oRoutineTarget.Body != null)
        {

          // changeBodyZos marks an external, non-native procedure of unknown language handled
          // through the debugger-manager integration: ScriptSpecification_ZOS has already opened a
          // CALL SYSPROC.DSNTPSMP string literal, so the body goes inside that literal with each
          // single quote doubled, e.g. WHERE A = 'X' becomes WHERE A = ''X''.
          bool changeBodyZos=(bool)RootManager.PLSettings.GetOption(PlOptionIdx.DBGMNGRIntegration) && oRoutineTarget.Origin == CNS2Routine.OriginInd.UserDefinedExternal && oRoutineTarget.Language == CNS2Routine.LanguageInd.Unknown 
                                && oRoutineTarget.ItemType == SQLObject.Procedure && oRoutineTarget.Body != null && !oRoutineTarget.Native;

          // In preview, and for native routines, the body is appended as stored; otherwise it
          // passes through CNSTextHelper.TrimBlanks, after quote doubling when changeBodyZos
          // holds.
          if (iSB.GenerationMode == ScriptGenerationMode.Preview|| oRoutineTarget.Native)
          { 
            iSBTemp.Append(BlockInd.Body.ToString(), Environment.NewLine + oRoutineTarget.Body);
          }
          else
          {
            iSBTemp.Append(BlockInd.Body.ToString(), Environment.NewLine+CNSTextHelper.TrimBlanks(changeBodyZos? oRoutineTarget.Body.Replace("'","''"):oRoutineTarget.Body));
          }

          // Closes the body literal with a quote and supplies the remaining DSNTPSMP arguments:
          // five DBGMNGR option values from the settings, three empty strings, 'SYSPROC.DSNTPSMP'
          // and a final empty string, then the closing parenthesis.
          if (changeBodyZos)
            iSBTemp.Append($"', '{RootManager.PLSettings.GetOption(PlOptionIdx.DBGMNGRSptraceExtDest)}', '{RootManager.PLSettings.GetOption(PlOptionIdx.DBGMNGRSptraceExtFreq)}', '{RootManager.PLSettings.GetOption(PlOptionIdx.DBGMNGRSptraceExtNumErr)}', '{RootManager.PLSettings.GetOption(PlOptionIdx.DBGMNGRQlogQname)}', '{RootManager.PLSettings.GetOption(PlOptionIdx.DBGMNGRQlogQdest)}', '', '', '', 'SYSPROC.DSNTPSMP','')");
 
          iSBTemp.Append(BlockInd.End.ToString(), StatementDelimiter);
        }
        else
        {
          // With no body loaded the statement is terminated first and the Routine_NoBodyLoaded
          // resource text is placed after the delimiter, between blank lines, under the Body key.
          iSBTemp.Append(BlockInd.End.ToString(), StatementDelimiter);
          iSBTemp.Append(BlockInd.Body.ToString(), Environment.NewLine + Environment.NewLine + Resources.Routine_NoBodyLoaded + Environment.NewLine + Environment.NewLine);
        }
        
        iSBTemp.Checkpoint();
      }

      // TempTables was refilled by the ScriptSpecification_ZOS call above, one entry per named
      // table-like parameter, keyed by the generated table name and holding its column types.
      // Columns are named COL1, COL2 and so on; for types INTEGER and CHAR(5) sCols becomes ",
      // <COL1> INTEGER, <COL2> CHAR(5)" with quoted names, and Substring(2) drops the leading
      // comma and space.
      if (oRoutineTarget.TempTables.Count > 0)
      {
        foreach (var xTable in oRoutineTarget.TempTables)
        {
          string sCols = "";
          int nCounter = 0;
          foreach (var column in xTable.Value)
          {
            sCols += string.Format(", {0} {1}", Quote("COL" + ++nCounter), column);
          }
          // Each CREATE TABLE goes into the caller's builder under the table name's key before the
          // routine script is appended, so the TABLE LIKE references in the parameter list name
          // tables that already exist when the routine statement runs.
          iSB.AppendFormat(xTable.Key, "CREATE TABLE {0}.{1} ({2}){3}",  Quote(oRoutineTarget.FullID.SchemaName), Quote(xTable.Key), sCols.Substring(2), StatementDelimiter);
        }
      }

      // The temporary builder's contents (specification, body, terminator) follow the temp-table
      // statements.
      iSB.Append(iSBTemp);

      // Each temp table is dropped after the routine statement, so the tables exist only while
      // that statement is processed.
      if (oRoutineTarget.TempTables.Count > 0)
      {
        foreach (var xTable in oRoutineTarget.TempTables)
        {
          iSB.AppendFormat(xTable.Key, "DROP TABLE {0}.{1}{2}", Quote(oRoutineTarget.FullID.SchemaName), Quote(xTable.Key), StatementDelimiter);
        }
      }

      iSB.Checkpoint();

      // Comments
      bool bUseSourceForComments = iSB.GenerationMode != ScriptGenerationMode.Preview && oRoutineSource != null;
      CNS2Routine_ZOS oRoutineForComments;
      // Same choice as in the UDB create: the source routine with UseSrcNames outside preview when
      // a source exists, otherwise the target; unlike the UDB path a COMMENT ON is written even
      // when the comment is empty.
      if (bUseSourceForComments && RootManager.PLSettings.GetBoolean(PlOptionIdx.UseSrcNames))
        oRoutineForComments = oRoutineSource;
      else
        oRoutineForComments = oRoutineTarget;
      ScriptCommentZOS(iSB, sSchemaName, oRoutineForComments);

      if (iSB.GenerationMode != ScriptGenerationMode.Preview)
      {
        ScriptPermissions(iSB, true, false);
      }

      return iSB.BuiltScript;
    }

    /// <summary>
    /// Writes one COMMENT ON statement for a z/OS routine, using an empty comment text when the
    /// routine has none. Procedures are named by their specific name, and a non-active procedure
    /// with a version gets a VERSION clause. Other routines are named with their parameter list and
    /// get "SPECIFIC " before the keyword when HasTableLikeParms holds, e.g. COMMENT ON SPECIFIC
    /// FUNCTION.
    /// </summary>
    private void ScriptCommentZOS(IScriptBuilder iSB, string sSchemaName, CNS2Routine_ZOS oNodeTrue)
    {
      // A null comment becomes an empty string, so the statement carries an empty quoted remark.
      string sNiceComments = oNodeTrue.Comments ?? string.Empty;

      if (oNodeTrue.ItemType == SQLObject.Procedure)  // additional for procedures
      {
        if (!oNodeTrue.Active && !string.IsNullOrEmpty(oNodeTrue.Version))
          iSB.AppendFormat(BlockInd.Comment.ToString(), "COMMENT ON PROCEDURE {0}.{1} VERSION {2} IS {3}{4}",
                            Quote(sSchemaName),
                            Quote(oNodeTrue.SpecificName),
                            Quote(oNodeTrue.Version),
                            CNSTextHelper.QuoteSingle(sNiceComments),
                            StatementDelimiter);
        else
          iSB.AppendFormat(BlockInd.Comment.ToString(), "COMMENT ON PROCEDURE {0}.{1} IS {2}{3}",
                            Quote(sSchemaName),
                            Quote(oNodeTrue.SpecificName),
                            CNSTextHelper.QuoteSingle(sNiceComments),
                            StatementDelimiter);
      }
      else
        iSB.AppendFormat(BlockInd.Comment.ToString(), "COMMENT ON {4}{3} {0}.{1} IS {2}{5}",
                          Quote(sSchemaName),
                          oNodeTrue.GetTrueNameWithParms(sSchemaName),
                          CNSTextHelper.QuoteSingle(sNiceComments),
                          oNodeTrue.ItemType.ToKeyword(),
                          oNodeTrue.HasTableLikeParms() ? "SPECIFIC " : string.Empty,
                          StatementDelimiter);
    }

    /// <summary>
    /// Dispatches on the target's runtime type: a UDB target goes to ScriptAlter_UDB and anything
    /// else, including a missing target, to ScriptAlter_ZOS, which returns an empty string when
    /// either node is null.
    /// </summary>
    public override string ScriptAlter(IScriptBuilder iSB)
    {
      return GetTarget(iSB.Direction) as CNS2Routine_UDB != null ? ScriptAlter_UDB(iSB) : ScriptAlter_ZOS(iSB);
    }

    /// <summary>
    /// Alters a UDB routine. Either node missing gives an empty string; if
    /// NodeSecond.NeedRecreateTo(NodeFirst) holds, the whole change goes through
    /// ScriptAlterThroughRecreation; otherwise an ALTER specification with only changed clauses is
    /// built, followed by COMMENT ON when the remarks differ and by permission changes.
    /// </summary>
    private string ScriptAlter_UDB(IScriptBuilder iSB)
    {
      iSB.InitBuilder();
      if (NodeFirst == null || NodeSecond == null)
        return string.Empty;

      if (((CNSNode)NodeSecond).NeedRecreateTo(NodeFirst))
      {
        ScriptAlterThroughRecreation(iSB);
      }
      else
      {
        // bNativeAlter true: the specification emits ALTER with only the clauses that differ, and
        // rolls itself back to nothing when none does and no parameter type changed.
        ScriptSpecification_UDB(iSB, true);

        if (NonEqualRemarks())
        {
          CNS2Routine_UDB oRoutineTarget = (CNS2Routine_UDB)GetTarget(iSB.Direction);
          string sSchemaName = oRoutineTarget.FullID.SchemaName;
          // The remark is taken from the target and written even when it is empty, so a removed
          // comment becomes an empty one.
          iSB.Append("remarks", string.Format("COMMENT ON {3} {0}.{1} IS {2}",
                 Quote(sSchemaName),
                 oRoutineTarget.GetTrueNameWithParms(sSchemaName),
                 CNSTextHelper.QuoteSingle(oRoutineTarget.Comments ?? string.Empty),
                 oRoutineTarget.ItemType.ToKeyword()
                ) + StatementDelimiter);
        }

        ScriptPermissions(iSB, true, true);
      }
      return iSB.BuiltScript;
    }

    /// <summary>
    /// Alters a z/OS routine. Recreation is used when exactly one side is SQL-language, when bodies
    /// differ for routines that are neither native on both sides nor of unknown language on both
    /// sides, or when RecreateNeedToAlter says so. Otherwise it may first write an ALTER ... ALL
    /// VERSIONS statement for an AUTONOMOUS change, then the option ALTER from
    /// ScriptSpecification_ZOS, the body where needed, a terminator, COMMENT ON when remarks
    /// differ, and permissions.
    /// </summary>
    private string ScriptAlter_ZOS(IScriptBuilder iSB)
    {
      iSB.InitBuilder();
      if (NodeFirst == null || NodeSecond == null)
        return string.Empty;

      CNS2Routine_ZOS oRoutineSource = (CNS2Routine_ZOS)GetSource(iSB.Direction);
      CNS2Routine_ZOS oRoutineTarget = (CNS2Routine_ZOS)GetTarget(iSB.Direction);

      // XOR is true when exactly one side has LANGUAGE SQL, e.g. an SQL procedure against a C
      // procedure.
      if ((oRoutineSource.Language == CNS2Routine.LanguageInd.SQL) ^ (oRoutineTarget.Language == CNS2Routine.LanguageInd.SQL))
      {
        ScriptAlterThroughRecreation(iSB);
        return iSB.BuiltScript;
      }
      if ((!oRoutineSource.Native || !oRoutineTarget.Native) && (oRoutineSource.Language != CNS2Routine.LanguageInd.Unknown || oRoutineTarget.Language != CNS2Routine.LanguageInd.Unknown))
      {
        if (!m_bBodiesEqual)
        {
          ScriptAlterThroughRecreation(iSB);
          return iSB.BuiltScript;
        }
      }
      if (RecreateNeedToAlter(iSB.Direction))
      {
        ScriptAlterThroughRecreation(iSB);
        return iSB.BuiltScript;
      }

      // bSetNativeActionSecured is passed to ScriptSpecification_ZOS as bNativeAlter. It starts
      // true; for a native source it stays true only when parameters and bodies match
      // (zOSNativeSQLReplaceRequired false), and for an external procedure of unknown language it
      // is false. When false, the specification is built in create form (CREATE, or ALTER ...
      // REPLACE VERSION for versioned routines) with full parameters, and native bodies are added
      // below.
      bool bSetNativeActionSecured = true;
      // Passed as buildCommand, so an unknown-language external procedure under the
      // debugger-manager integration is sent to DSNTPSMP with 'REBUILD' rather than the create
      // path's default 'BUILD'.
      string sNativeAction = "REBUILD";
      if (oRoutineSource.Native)
        bSetNativeActionSecured = !zOSNativeSQLReplaceRequired(iSB.Direction);
      if (oRoutineSource.ItemType == SQLObject.Procedure && oRoutineSource.Origin == CNS2Routine.OriginInd.UserDefinedExternal && oRoutineSource.Language == CNS2Routine.LanguageInd.Unknown)
      {
        bSetNativeActionSecured = false;
      }
      // autonomousChange is set when AUTONOMOUS differs between the sides and the specification
      // will run in alter form; it tells ScriptSpecification_ZOS to keep the statement built below
      // and append a separator instead of clearing the builder.
      autonomousChange = !(oRoutineSource.Autonomous == oRoutineTarget.Autonomous) && bSetNativeActionSecured;

      if (autonomousChange && bSetNativeActionSecured)
      {
        string sTab = new string(' ', 2);
        string sSchema = oRoutineTarget.FullID.SchemaName;
        SQLObject ItemType = oRoutineTarget.ItemType;

        // The builder is cleared and a standalone ALTER <kind> schema.name statement begun;
        // AUTONOMOUS or COMMIT ON RETURN is then set for ALL VERSIONS, e.g. a non-autonomous
        // target with CommitOnReturn true gives ALL VERSIONS and COMMIT ON RETURN YES on their own
        // indented lines.
        iSB.InitBuilder();
        iSB.AppendFormat(BlockInd.Header.ToString(), "{0} {1} {2}.{3}", "ALTER",
          ItemType.ToKeyword(), Quote(sSchema),
          Quote(oRoutineTarget.TrueName));

        {
          iSB.AppendFormat(BlockInd.NativeAction.ToString(), "{0}{1}ALL VERSIONS", Environment.NewLine, sTab);

          if (!oRoutineTarget.Autonomous)
            iSB.AppendFormat(BlockInd.OnReturn.ToString(), "{0}{1}COMMIT ON RETURN {2}", Environment.NewLine, sTab, oRoutineTarget.CommitOnReturn ? "YES" : "NO");
          else
            iSB.AppendFormat(BlockInd.OnReturn.ToString(), "{0}{1}AUTONOMOUS", Environment.NewLine, sTab);
        }
      }

      // Starts after the AUTONOMOUS statement when one was written, otherwise on a cleared
      // builder; bCreateRequest is false here, and sNativeAction becomes the DSNTPSMP command.
      ScriptSpecification_ZOS(iSB, false, bSetNativeActionSecured, sNativeAction);

      // Native routines get their body only in create form (bSetNativeActionSecured false) and
      // only when the specification wrote something; other procedures, and functions that are not
      // recreated on body changes, get their body with names passed through ConvertNamesInText
      // using the inverse of SchemaDirection.
      if (oRoutineTarget.Body != null)
      {
        if (oRoutineTarget.Native)
        {
          if (!bSetNativeActionSecured && !string.IsNullOrEmpty(iSB.ToString()))
          {
            iSB.Append(BlockInd.Body.ToString(), Environment.NewLine + oRoutineTarget.Body);
          }
        }

        else if (oRoutineSource.ItemType == SQLObject.Procedure
                 || (oRoutineSource.ItemType == SQLObject.Function && !oRoutineTarget.RecreateOnDifferentSqlBody)
                )
        {
          // Same debugger-manager test as in ScriptCreate_ZOS but without the Native check, since
          // native targets were handled in the branch above.
          bool changeBodyZos=(bool)RootManager.PLSettings.GetOption(PlOptionIdx.DBGMNGRIntegration) && oRoutineTarget.Origin == CNS2Routine.OriginInd.UserDefinedExternal && oRoutineTarget.Language == CNS2Routine.LanguageInd.Unknown 
                             && oRoutineTarget.ItemType == SQLObject.Procedure && oRoutineTarget.Body != null;
          iSB.Append(BlockInd.Body.ToString(), Environment.NewLine + ConvertNamesInText(CNSTextHelper.TrimBlanks(changeBodyZos? oRoutineTarget.Body.Replace("'","''"): oRoutineTarget.Body), !iSB.SchemaDirection));
          if (changeBodyZos)
            iSB.Append($"', '{RootManager.PLSettings.GetOption(PlOptionIdx.DBGMNGRSptraceExtDest)}', '{RootManager.PLSettings.GetOption(PlOptionIdx.DBGMNGRSptraceExtFreq)}', '{RootManager.PLSettings.GetOption(PlOptionIdx.DBGMNGRSptraceExtNumErr)}', '{RootManager.PLSettings.GetOption(PlOptionIdx.DBGMNGRQlogQname)}', '{RootManager.PLSettings.GetOption(PlOptionIdx.DBGMNGRQlogQdest)}', '', '', '', 'SYSPROC.DSNTPSMP','')");

        }

        // The delimiter is added only when something was built and it does not already end with
        // StatementDelimiter, so a specification that terminated itself is not terminated twice.
        if (!string.IsNullOrEmpty(iSB.ToString()) && !iSB.ToString().EndsWith(StatementDelimiter))
          iSB.Append(BlockInd.End.ToString(), StatementDelimiter);
      }
      // The comment statement uses the source's parent schema name with the target's comment text.
      if (NonEqualRemarks())
      {
        ScriptCommentZOS(iSB, oRoutineSource.ParentSchema.Name, oRoutineTarget);
      }
      ScriptPermissions(iSB, true, true);

      return iSB.BuiltScript;
    }

    /// <summary>
    /// Drops the source routine of the builder's direction with one statement: DROP METHOD ... FOR
    /// the subject type for methods, whole-routine DROP or ALTER ... DROP VERSION for z/OS
    /// procedures and SQL scalar functions depending on version state, and DROP &lt;type&gt; for
    /// everything else. Routines inside a module are preceded by ALTER MODULE and, in the generic
    /// case, lose their schema qualifier; RESTRICT is added when the UseRestrict setting or the
    /// node's drop options ask for it.
    /// </summary>
    public override string ScriptDrop(IScriptBuilder iSB)
    {
      iSB.InitBuilder();
      CNS2Routine oRoutineSource = GetSource(iSB.Direction);
      // The null-conditional lets FullID be read before the null check; a missing source returns
      // an empty string before nodeSource is used.
      NodeId nodeSource = oRoutineSource?.FullID;
      if (oRoutineSource == null)
        return string.Empty;
      // A parent of type Module makes the drop part of an ALTER MODULE statement, e.g. ALTER
      // MODULE <module> followed on the next line by DROP FUNCTION name(parms).
      bool bInModule = nodeSource.Parent.Type == SQLObject.Module;

      if (bInModule)
        iSB.Append("ALTER MODULE " + Quote(nodeSource.Parent) + "\r\n");

      if (oRoutineSource.ItemType == SQLObject.Method)
      {
        CNS2Routine_UDB nodeCNS2Routine = (CNS2Routine_UDB)oRoutineSource;
        iSB.Append("DROP METHOD " + oRoutineSource.GetTrueNameWithParms(nodeSource.SchemaName) + " FOR " + Quote(nodeCNS2Routine.SubjectType));
      }
      else if (oRoutineSource.ItemType == SQLObject.Procedure && oRoutineSource.DBType == DBInd.ZOS)
      {
        CNS2Routine_ZOS nodeCNS2Routine = (CNS2Routine_ZOS)oRoutineSource;
        // An external procedure, or the active version of a native one, is removed with DROP
        // PROCEDURE, which takes every version; a message is added when more than one version
        // exists. A non-active native version is dropped alone with ALTER PROCEDURE ... DROP
        // VERSION.
        if (!nodeCNS2Routine.Native || nodeCNS2Routine.Active)
        {
          if (nodeCNS2Routine.VersionsCount > 1)
            iSB.AddMessage(nodeSource + " is an active Native SQL procedure. All versions of this procedure will be dropped.");
          iSB.Append("DROP PROCEDURE " + Quote(nodeSource) );
        }
        else
          iSB.Append("ALTER PROCEDURE " + Quote(nodeSource) + " DROP VERSION " + nodeSource.Version );
      }
      else if (oRoutineSource.ItemType == SQLObject.Function &&
                ((CNS2Routine)oRoutineSource).FunctionType == CNS2Routine.FunctionTypeInd.Scalar &&
                ((CNS2Routine)oRoutineSource).Origin == CNS2Routine.OriginInd.SQLBodied &&
                oRoutineSource.DBType == DBInd.ZOS)
      {
        CNS2Routine_ZOS nodeCNS2Routine = (CNS2Routine_ZOS)oRoutineSource;
        string sScript = Quote(nodeSource.SchemaName) + "." + oRoutineSource.GetTrueNameWithParms(nodeSource.SchemaName);
        // The whole function is dropped when the source is the active version, or when it is
        // inactive but has no version name and is the only version; otherwise only its version
        // goes, e.g. an inactive version V2 among three gives ALTER FUNCTION schema.name(parms)
        // DROP VERSION V2.
        if (nodeCNS2Routine.Active || (!nodeCNS2Routine.Active && string.IsNullOrEmpty(nodeCNS2Routine.Version) && (nodeCNS2Routine.VersionsCount == 1)))
        {
          if (nodeCNS2Routine.VersionsCount > 1)
            iSB.AddMessage(nodeSource + " is an active SQL scalar function. All versions of this function will be dropped.");
          iSB.Append("DROP FUNCTION " + sScript);
        }
        else
          iSB.Append("ALTER FUNCTION " + sScript +" DROP VERSION " + nodeSource.Version );
      }
      else
        iSB.Append("DROP " + nodeSource.Type.ToString().ToUpperInvariant() + " " + (bInModule ? "" : Quote(nodeSource.SchemaName) + ".") + oRoutineSource.GetTrueNameWithParms(nodeSource.SchemaName));

      // CU_04809 force Restrict
      NodeDropOptions oDropOptions = oRoutineSource.GetDropOptions();
      // RESTRICT goes between the object and the delimiter, e.g. DROP PROCEDURE ... RESTRICT;
      // either the global UseRestrict setting or the node's own drop options trigger it.
      if (RootManager.PLSettings.GetBoolean(PlOptionIdx.UseRestrict)
          || oDropOptions != null && oDropOptions.Restrict
      )
        iSB.Append(" RESTRICT");

      iSB.Append(StatementDelimiter );

      return iSB.BuiltScript;
    }

    /// <summary>
    /// Returns only the target's header, parameters and options (no body, comment or permissions)
    /// in create form: ScriptSpecification_UDB with bNativeAlter false, or ScriptSpecification_ZOS
    /// with bCreateRequest true and bNativeAlter false. Empty when there is no target.
    /// </summary>
    public string ScriptCreateSpecification(IScriptBuilder iSB)
    {
      iSB.InitBuilder();
      if (GetTarget(iSB.Direction) == null)
        return string.Empty;

      return GetTarget(iSB.Direction) is CNS2Routine_UDB ?
        ScriptSpecification_UDB(iSB, false):
        ScriptSpecification_ZOS(iSB, true, false).BuiltScript;
    }

    /// <summary>
    /// Shorthand with bCreateMethodOutsideType false, so a method is written in the nested form
    /// used inside a type definition, with six-space indentation.
    /// </summary>
    private string ScriptSpecification_UDB(IScriptBuilder iSB, bool bNativeAlter)
    {
      return ScriptSpecification_UDB(iSB, bNativeAlter, false);
    }

    /// <summary>
    /// Builds the UDB routine header and options into iSB: the parameter list first, then a
    /// checkpoint, header and parameters, SOURCE clauses, RETURNS, SPECIFIC and the option clauses
    /// chosen by whether the target is sourced, a template, PL/SQL or other. In alter form
    /// (bNativeAlter) many clauses appear only when source and target differ, and a statement with
    /// no clause after its header is rolled back. SQL-language procedures and functions in create
    /// form, and methods, are left without a terminator unless sourced or templates, so the caller
    /// can append the body.
    /// </summary>
    private string ScriptSpecification_UDB(IScriptBuilder iSB, bool bNativeAlter, bool bCreateMethodOutsideType)
    {
      iSB.InitBuilder();

      // The target server version gates clauses: 9.7 (isUDB97) enables PL/SQL forms, DEFAULT
      // values and AUTONOMOUS, 10.0 enables SECURED, 11 enables the aggregate-interface clauses,
      // and 8.1 suppresses EXTERNAL ACTION.
      CNSVersion verTrue = (CNSVersion)ActualTargetServerVersion(iSB);
      bool isUDB97 = verTrue >= CNSVersion.V9_7;
      CNS2Routine_UDB oRoutineSource = (CNS2Routine_UDB)GetSource(iSB.Direction);
      // Alter form compares against the source, so a missing source is treated as a logic error
      // and throws.
      if (bNativeAlter && oRoutineSource == null)
        throw new ApplicationException("Logic eror: cannot alter routines - source does not exist.");

      CNS2Routine_UDB oRoutineTarget = (CNS2Routine_UDB)GetTarget(iSB.Direction);
      if (oRoutineTarget == null)
        return string.Empty;

      if (oRoutineTarget.Language == CNS2Routine.LanguageInd.Unknown && oRoutineTarget.Language == CNS2Routine.LanguageInd.Blank)
        throw new ApplicationException(string.Format(Resources.Exc__Routine_TypeUndef, oRoutineTarget.Name));

      string sSchemaName = oRoutineTarget.FullID.SchemaName;
      SQLObject ItemType = oRoutineTarget.ItemType;

      bool SQLBodied = (oRoutineTarget.Language == CNS2Routine.LanguageInd.SQL);
      bool bIsMethod = oRoutineTarget.ItemType == SQLObject.Method;
      bool bMethodOutside = bIsMethod && bCreateMethodOutsideType;
      bool bMethodInside = bIsMethod && !bCreateMethodOutsideType;
      bool bIfChangedDataType = false;

      // Nested methods indent six spaces, everything else two; the parameter list is indented two
      // more, e.g. eight spaces for a nested method.
      int nIndentation = bMethodInside ? 6 : 2;
      string sTab = new string(' ', nIndentation);
      // FormatParameters runs before the header is written, and in alter form for sourced routines
      // may set bIfChangedDataType through the ref parameter, which later keeps the statement from
      // being rolled back.
      string sParms = FormatParameters(oRoutineTarget != null ? oRoutineTarget.Parameters : null,
                                       oRoutineSource != null ? oRoutineSource.Parameters : null,
                                       oRoutineTarget, oRoutineSource, bNativeAlter, verTrue,
                                       ref bIfChangedDataType,
                                       sSchemaName, ItemType, isUDB97, nIndentation);

      // This checkpoint marks the start of the statement; the Rollback at the end returns here
      // when an alter adds nothing after its header.
      iSB.Checkpoint();

      // Stays -1 for item types other than function, procedure and method; otherwise it records
      // the script length right after header and parameters, and equality with the final length
      // means no clause was added.
      int nDropEndIndex = -1;
      switch (ItemType)
      {
        case SQLObject.Function:
        case SQLObject.Procedure:
          // A routine whose pair parent is a module is written as ALTER MODULE <module> with
          // PUBLISH or ADD on the next line, depending on Published, followed by the keyword and
          // the quoted name.
          if (this.Parent.ItemType == SQLObject.Module)
          {
            iSB.AppendFormat(BlockInd.Header.ToString(), "ALTER MODULE {0}\r\n  {1} {2} {3}",
              oRoutineTarget.Parent.ScriptFullName(sSchemaName),
              oRoutineTarget.Published ? "PUBLISH" : "ADD",
              ItemType.ToKeyword(),
              Quote(oRoutineTarget.TrueName));
          }
          else
          {
            // ALTER in alter form, CREATE OR REPLACE when MeetsRequirementsForUsingCreateOrReplace
            // allows it, plain CREATE otherwise.
            string sSQLType;
            if (bNativeAlter)
              sSQLType = "ALTER";
            else if (MeetsRequirementsForUsingCreateOrReplace(iSB))
              sSQLType = "CREATE OR REPLACE";
            else
              sSQLType = "CREATE";

            iSB.AppendFormat(BlockInd.Header.ToString(), "{0} {1} {2}.{3}", sSQLType,
              ItemType.ToKeyword(), Quote(sSchemaName),
              Quote(oRoutineTarget.TrueName));
          }
          // A sourced procedure in create form gets no parameter list here; the SOURCE clause
          // written below follows the name instead.
          if (ItemType == SQLObject.Procedure && oRoutineTarget.Sourced)
          {
            if (bNativeAlter)
              iSB.Append(BlockInd.Parms.ToString(), sParms);
          }
          else
          {
            iSB.Append(BlockInd.Parms.ToString(), sParms);
          }
          nDropEndIndex = iSB.BuiltScript.Length;
          break;
        case SQLObject.Method:
          // IsTargetUserDefined decides whether the method name is written as stored or quoted.
          // The header reads ALTER METHOD, CREATE METHOD, or just METHOD when nested inside a
          // type.
          var dataTypeExists = this.IsTargetUserDefined(oRoutineSource == null ? null : oRoutineSource.TrueName, oRoutineTarget.TrueName);
          iSB.AppendFormat(BlockInd.Header.ToString(), "{0}METHOD {1}", bNativeAlter ? "ALTER " : bMethodOutside ? "CREATE " : string.Empty, dataTypeExists ? oRoutineTarget.TrueName : Quote(oRoutineTarget.TrueName));
          iSB.Append(BlockInd.Parms.ToString(), sParms);
          // method alter and create for not nativeAlter
          // method create for bMethodOutside
          if (bNativeAlter || bMethodOutside)
            iSB.AppendFormat(BlockInd.Header.ToString(), " FOR {0}.{1}", Quote(sSchemaName), oRoutineTarget.Parent.NameQuoted);
          nDropEndIndex = iSB.BuiltScript.Length;
          break;
      }

      // SOURCE clauses for a sourced procedure in create form: a null SourceParameterCount writes
      // nothing, 0 writes "()" right after the source name, and e.g. 3 writes NUMBER OF PARAMETERS
      // 3 on its own line; UNIQUE ID and FOR SERVER follow only when set.
      if (ItemType == SQLObject.Procedure && oRoutineTarget.Sourced && !bNativeAlter)
      {
        iSB.AppendFormat(BlockInd.Source.ToString(), "{0}SOURCE {1}", Environment.NewLine + sTab, Quote(oRoutineTarget.SourceRoutine));

        if (oRoutineTarget.SourceParameterCount != null)
        {
          if (oRoutineTarget.SourceParameterCount == 0)
          {
            iSB.AppendFormat(BlockInd.SourceParameterCount.ToString(), "()");
          }
          else
          {
            iSB.AppendFormat(BlockInd.SourceParameterCount.ToString(), Environment.NewLine + "{0}NUMBER OF PARAMETERS {1}", sTab, oRoutineTarget.SourceParameterCount.Value);
          }
        }
        if (!string.IsNullOrEmpty(oRoutineTarget.SourceUniqueID))
        {
          iSB.AppendFormat(BlockInd.SourceUniqueID.ToString(), Environment.NewLine + "{0}UNIQUE ID {1}", sTab, CNSTextHelper.QuoteSingle(oRoutineTarget.SourceUniqueID));
        }
        if (!string.IsNullOrEmpty(oRoutineTarget.SourceServer))
        {
          iSB.AppendFormat(BlockInd.SourceServer.ToString(), Environment.NewLine + "{0}FOR SERVER {1}", sTab, Quote(oRoutineTarget.SourceServer));
        }
      }

      // A wrapped procedure stops after the header and SOURCE parts, with a checkpoint and no
      // option clauses or terminator.
      if (oRoutineTarget.IsWrappedProcedure())
      {
        iSB.Checkpoint();
        return iSB.BuiltScript;
      }

      // RETURNS is written in create form for functions and nested methods; standalone methods and
      // alters skip it, and PL/SQL functions on 9.7 or later use RETURN instead.
      if (oRoutineTarget.ItemType != SQLObject.Procedure && !bNativeAlter && !bMethodOutside)
      {

        // Table and row functions list their result columns: each entry is the quoted name and a
        // tab (left out for a generated fake name) followed by the type and column definition, and
        // PrintList lays them out indented two past sTab after RETURNS TABLE or RETURNS ROW.
        if (oRoutineTarget.FunctionType == CNS2Routine.FunctionTypeInd.Table || oRoutineTarget.FunctionType == CNS2Routine.FunctionTypeInd.Row)
        {
          string[] colsDef = new string[oRoutineTarget.Columns.Count];
          int i = 0;
          foreach (CNS2Parameter_UDB column in oRoutineTarget.Columns)
          {
            colsDef[i] = string.Empty;
            string colQuoteName = column.Name;
            if (!CNS2Node.IsFakeName(colQuoteName))
              colsDef[i] += Quote(colQuoteName) + "\t";
            colsDef[i++] += column.Datatype.Definition(sSchemaName, GetQuotingType())
              + column.Definition();
          }
          string columnBody = CNSTextHelper.PrintList(colsDef, sTab.Length + 2);
          iSB.AppendFormat(BlockInd.Returns.ToString(), "{0}RETURNS {1} {2}", Environment.NewLine + sTab, oRoutineTarget.FunctionType.ToString().ToUpperInvariant(), columnBody);
        }
        else if (isUDB97 && oRoutineTarget.PLSQL)
          iSB.AppendFormat(BlockInd.Returns.ToString(), "{0}RETURN {1}", Environment.NewLine + sTab, oRoutineTarget.ReturnType.Datatype.Definition(sSchemaName, GetQuotingType()));
        else
        {
          // Other functions get RETURNS with the return type, then CAST FROM when a cast-from type
          // is known, then AS LOCATOR when either the return or the cast-from type is a locator.
          iSB.AppendFormat(BlockInd.Returns.ToString(), "{0}RETURNS {1}",
               Environment.NewLine + sTab, oRoutineTarget.ReturnType.Datatype.Definition(sSchemaName, GetQuotingType()));
          if (oRoutineTarget.ReturnTypeCastFrom.Datatype.TypeInd != DataTypeInd.Unknown)
            iSB.AppendFormat(BlockInd.Returns.ToString(), " CAST FROM {0}", oRoutineTarget.ReturnTypeCastFrom.Datatype.Definition(sSchemaName, GetQuotingType()));

          if (oRoutineTarget.ReturnType.AsLocator || oRoutineTarget.ReturnTypeCastFrom.AsLocator)
            iSB.Append(BlockInd.Returns.ToString(), " AS LOCATOR");
        }
      }

      // SPECIFIC is written only in create form, for routines that are neither methods nor PL/SQL
      // and whose specific name is not a generated fake.
      if (!bNativeAlter && !bIsMethod && !oRoutineTarget.PLSQL && !(CNS2Node.IsFakeName(oRoutineTarget.SpecificName)))
        iSB.AppendFormat(BlockInd.Specific.ToString(), Environment.NewLine + sTab + "SPECIFIC {0}", Quote(oRoutineTarget.SpecificName));

      // Routine Options
      if (oRoutineTarget.ItemType == SQLObject.Function && !oRoutineTarget.Sourced &&
          !oRoutineTarget.PLSQL && verTrue >= CNSVersion.V10_0)
      {
        // SECURED or NOT SECURED applies to non-sourced, non-PL/SQL functions on 10.0 or later; in
        // alter form it appears only when both sides are CNS2Function_UDB and their Secured flags
        // differ.
        CNS2Function_UDB oFunStart = oRoutineSource as CNS2Function_UDB;
        CNS2Function_UDB oFunEnd = oRoutineTarget as CNS2Function_UDB;
        if (!bNativeAlter || (oFunStart != null && oFunEnd != null && oFunStart.Secured != oFunEnd.Secured))
          iSB.AppendFormat(BlockInd.Secured.ToString(), Environment.NewLine + sTab + "{0}SECURED", oFunEnd.Secured ? "" : "NOT ");
      }

      // Option clauses follow one of four branches: sourced routines, templates, PL/SQL routines
      // on 9.7 or later, and all remaining routines.
      if (oRoutineTarget.Sourced)
      {
        if (oRoutineTarget.ItemType == SQLObject.Function)
        {
          // SOURCE SPECIFIC for sourced functions; in alter form only when the source routine name
          // changed.
          if (!bNativeAlter || oRoutineSource.SourceRoutine != oRoutineTarget.SourceRoutine)
            iSB.AppendFormat(BlockInd.SourceSpecific.ToString(), Environment.NewLine + sTab + "SOURCE SPECIFIC {0}", Quote(oRoutineTarget.SourceRoutine));
        }
        else if (oRoutineTarget.ItemType == SQLObject.Procedure && !bNativeAlter)
        {
          // WITH RETURN TO CLIENT writes ALL for ClientAll or on any 9.7+ server, otherwise
          // SourceReturnedResultSets, e.g. a value of 2 gives WITH RETURN TO CLIENT 2 on older
          // servers.
          if (oRoutineTarget.SourceWithReturn != CNS2Routine_UDB.WithReturnTypeInd.None)
            iSB.AppendFormat(BlockInd.SourceWithReturnType.ToString(), Environment.NewLine + sTab + "WITH RETURN TO CLIENT {0}",
                 oRoutineTarget.SourceWithReturn == CNS2Routine_UDB.WithReturnTypeInd.ClientAll || isUDB97 ? "ALL" : oRoutineTarget.SourceReturnedResultSets);
          // Data access is printed from the enum name with underscores turned into spaces, e.g.
          // READS_SQL_DATA becomes READS SQL DATA.
          if (oRoutineTarget.SqlDataAccess != CNS2Routine.DataAccessInd.Unknown)
            iSB.AppendFormat(BlockInd.SqlDataAccess.ToString(), Environment.NewLine + sTab + "{0}", oRoutineTarget.SqlDataAccess.ToString().Replace('_', ' '));

          if (oRoutineTarget.Deterministic != null)
            iSB.AppendFormat(BlockInd.Deterministic.ToString(), Environment.NewLine + sTab + "{0}DETERMINISTIC", oRoutineTarget.Deterministic == true ? string.Empty : "NOT ");

          if (oRoutineTarget.HasExternalAction != null)
            iSB.AppendFormat(BlockInd.ExternalAction.ToString(), Environment.NewLine + sTab + "{0}EXTERNAL ACTION", oRoutineTarget.HasExternalAction == true ? string.Empty : "NO ");
        }
      }
      else if (oRoutineTarget.Template)
      {
        // Templates carry AS TEMPLATE in create form, plus DETERMINISTIC and EXTERNAL ACTION
        // settings when known, the latter also in alter form when it changed.
        if (!bNativeAlter)
          iSB.AppendFormat(BlockInd.Template.ToString(), Environment.NewLine + sTab + "AS TEMPLATE");

        if (!bNativeAlter && !bMethodOutside && oRoutineTarget.Deterministic != null)
          iSB.AppendFormat(BlockInd.Deterministic.ToString(), Environment.NewLine + sTab + "{0}DETERMINISTIC", oRoutineTarget.Deterministic == true ? string.Empty : "NOT ");

        if ((!bNativeAlter || oRoutineSource.HasExternalAction != oRoutineTarget.HasExternalAction) &&
            !bMethodOutside && oRoutineTarget.HasExternalAction != null)
          iSB.AppendFormat(BlockInd.ExternalAction.ToString(), Environment.NewLine + sTab + "{0}EXTERNAL ACTION", oRoutineTarget.HasExternalAction == true ? string.Empty : "NO ");
      }
      else if (isUDB97 && oRoutineTarget.PLSQL)
      {
        // True when nothing was appended after header and parameters, as for a PL/SQL procedure,
        // which gets no RETURN clause.
        bool bNoReturnBlockPopulated = nDropEndIndex == iSB.BuiltScript.Length;

        // PL/SQL routines state data access only for a function that modifies data or a procedure
        // that only reads it.
        if (oRoutineTarget.ItemType == SQLObject.Function && oRoutineTarget.SqlDataAccess == CNS2Routine.DataAccessInd.MODIFIES_SQL_DATA ||
            oRoutineTarget.ItemType == SQLObject.Procedure && oRoutineTarget.SqlDataAccess == CNS2Routine.DataAccessInd.READS_SQL_DATA
           )
          iSB.AppendFormat(BlockInd.SqlDataAccess.ToString(), Environment.NewLine + sTab + "{0}", oRoutineTarget.SqlDataAccess.ToString().Replace('_', ' '));

        // IS on its own line opens the PL/SQL body that the caller appends.
        iSB.Append(BlockInd.PLSQLBodyStart.ToString(), Environment.NewLine + "IS");
        // Moving nDropEndIndex to the end of IS makes the final length test treat IS as part of
        // the header.
        if (bNoReturnBlockPopulated)
        {
          // CU_05235 prevent End block being added
          nDropEndIndex = iSB.BuiltScript.Length;
        }
      }
      else
      {
        // In the general branch each clause has its own guard; DYNAMIC RESULT SETS appears for
        // procedures in create form when the count is non-zero.
        if (oRoutineTarget.ItemType == SQLObject.Procedure && !bNativeAlter && oRoutineTarget.DynamicResSets != 0)
          iSB.AppendFormat(BlockInd.DynamicSets.ToString(), Environment.NewLine + sTab + "DYNAMIC RESULT SETS {0}", oRoutineTarget.DynamicResSets);

        // LANGUAGE prints the enum name, e.g. LANGUAGE C, in create form when the language is
        // known and not blank, and not for standalone methods.
        if (!bNativeAlter && !bMethodOutside && oRoutineTarget.Language != CNS2Routine.LanguageInd.Unknown && oRoutineTarget.Language != CNS2Routine.LanguageInd.Blank)
          iSB.AppendFormat(BlockInd.Language.ToString(), Environment.NewLine + sTab + "LANGUAGE {0}", oRoutineTarget.Language);

        // PARAMETER CCSID is written in create form only for plain (not sourced, template or
        // PL/SQL) non-OLEDB routines with an encoding, unless the IgnoreEncoding setting is on.
        if (!bNativeAlter && !oRoutineTarget.Sourced && !oRoutineTarget.Template && !oRoutineTarget.PLSQL
            && oRoutineTarget.Language != CNS2Routine.LanguageInd.OLEDB // OLEDB Routines do not support PARAMETER CCSID
            && (oRoutineTarget.ParameterCCSID != DB2EncodingInd.None) && (!RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreEncoding))
        )
          iSB.AppendFormat(BlockInd.ParmCCSID.ToString(), Environment.NewLine + sTab + "PARAMETER CCSID {0}", oRoutineTarget.ParameterCCSID);

        // PARAMETER STYLE is printed from the enum name except GENERAL_WITH_NULLS, which is
        // spelled with spaces; SQL-language routines skip it.
        if (!bNativeAlter && !SQLBodied && oRoutineTarget.ParameterStyle != CNS2Routine.ParameterStyleInd.Unknown
            && oRoutineTarget.Language != CNS2Routine.LanguageInd.OLEDB // OLEDB Routines do not support PARAMETER STYLE
        )
        {
          string sParmStyle = oRoutineTarget.ParameterStyle.ToString();
          if (oRoutineTarget.ParameterStyle == CNS2Routine.ParameterStyleInd.GENERAL_WITH_NULLS)
          {
            sParmStyle = "GENERAL WITH NULLS";
          }

          iSB.AppendFormat(BlockInd.ParmStyle.ToString(), Environment.NewLine + sTab + "PARAMETER STYLE {0}",
                           sParmStyle);
        }

        // EXTERNAL NAME applies to non-SQL routines and to methods of known language; in alter
        // form only when the names differ, and it is never written for an empty name.
        if (oRoutineTarget.Language != CNS2Routine.LanguageInd.Unknown)
        {
          if (!SQLBodied || (ItemType == SQLObject.Method))
          {
            if (!bNativeAlter || (oRoutineSource.ExternalName != oRoutineTarget.ExternalName &&
              (oRoutineTarget.Language != CNS2Routine.LanguageInd.Unknown || RootManager.PLSettings.GetBoolean(PlOptionIdx.DBGMNGRExtNameOnAlter))))
            {
              if (!string.IsNullOrEmpty(oRoutineTarget.ExternalName))
              {
                iSB.AppendFormat(BlockInd.ExternalName.ToString(), Environment.NewLine + sTab + "EXTERNAL NAME '{0}'", oRoutineTarget.ExternalName);
              }
            }
          }
        }
        // PROGRAM TYPE applies to external routines of known, non-OLEDB language: SUB is written
        // for any such language, MAIN only for C, COBOL and CLR, and in alter form only when it
        // changed.
        if (oRoutineTarget.Origin == CNS2Routine.OriginInd.UserDefinedExternal && oRoutineTarget.ProgramType != CNS2Routine.ProgramTypeInd.Unknown && oRoutineTarget.Language != CNS2Routine.LanguageInd.Unknown &&
            oRoutineTarget.Language != CNS2Routine.LanguageInd.OLEDB // OLEDB Routines do not support PROGRAM TYPE
        )
        {
          if ((oRoutineTarget.ProgramType == CNS2Routine.ProgramTypeInd.SUB) ||
                   (oRoutineTarget.ProgramType == CNS2Routine.ProgramTypeInd.MAIN && (oRoutineTarget.Language == CNS2Routine.LanguageInd.C
                                                                                      || oRoutineTarget.Language == CNS2Routine.LanguageInd.COBOL
                                                                                      || oRoutineTarget.Language == CNS2Routine.LanguageInd.CLR)))
          {
            if (!bNativeAlter || oRoutineSource.ProgramType != oRoutineTarget.ProgramType)
              if (oRoutineTarget.ProgramType != CNS2Routine.ProgramTypeInd.Unknown)
                iSB.AppendFormat(BlockInd.ProgramType.ToString(), Environment.NewLine + sTab + "PROGRAM TYPE {0}", oRoutineTarget.ProgramType);
          }
        }

        // DETERMINISTIC or NOT DETERMINISTIC in create form when the flag is set either way; a
        // null flag writes nothing.
        if (!bNativeAlter && !bMethodOutside && oRoutineTarget.Deterministic != null)
          iSB.AppendFormat(BlockInd.Deterministic.ToString(), Environment.NewLine + sTab + "{0}DETERMINISTIC", oRoutineTarget.Deterministic == true ? string.Empty : "NOT ");

        // FENCED and THREADSAFE apply to non-SQL, non-OLEDB routines other than the aggregate
        // interface. In create form FENCED or NOT FENCED is written unless the routine is both
        // fenced and thread-safe, and NOT THREADSAFE when it is not thread-safe: fenced and not
        // thread-safe gives FENCED then NOT THREADSAFE, fenced and thread-safe gives neither. In
        // alter form each is written only when it changed.
        if (!SQLBodied && oRoutineTarget.Language != CNS2Routine.LanguageInd.OLEDB // OLEDB Routines do not support FENCED
            && oRoutineTarget.FunctionType != CNS2Routine.FunctionTypeInd.UserDefinedAggregateInterface) // Distint UDA do not support 
        {
          if ((!bNativeAlter && (!oRoutineTarget.Fenced || !oRoutineTarget.Threadsafe)) ||
              (bNativeAlter && (oRoutineSource.Fenced != oRoutineTarget.Fenced)))
          {
            iSB.AppendFormat(BlockInd.Fenced.ToString(), Environment.NewLine + sTab + "{0}FENCED", oRoutineTarget.Fenced == true ? string.Empty : "NOT ");
          }
          if ((!bNativeAlter && !oRoutineTarget.Threadsafe) ||
              (bNativeAlter && (oRoutineSource.Threadsafe != oRoutineTarget.Threadsafe)))
          {
            iSB.AppendFormat(BlockInd.Threadsafe.ToString(), Environment.NewLine + sTab + "{0}THREADSAFE", oRoutineTarget.Threadsafe == true ? string.Empty : "NOT ");
          }
        }


        // For procedures in create form on 9.7+, AUTONOMOUS takes precedence over COMMIT ON RETURN
        // YES; a non-autonomous procedure without commit on return gets neither.
        if ((!bNativeAlter && ItemType == SQLObject.Procedure && isUDB97))
        {
          if (oRoutineTarget.Autonomous)
          {
            iSB.AppendFormat(BlockInd.Autonomous.ToString(), Environment.NewLine + "{0}AUTONOMOUS", sTab);
          }
          else if (oRoutineTarget.CommitOnReturn)
          {
            iSB.AppendFormat(BlockInd.OnReturn.ToString(), Environment.NewLine + "{0}COMMIT ON RETURN YES", sTab);
          }
        }

        // EXTERNAL ACTION is skipped for server version 8.1 only; otherwise it is written when
        // known, in alter form only when changed, and never for standalone methods.
        if (verTrue.Major != 8 || verTrue.Minor != 1) //Refrain from using this on version 8.1

        {
          if ((!bNativeAlter || oRoutineSource.HasExternalAction != oRoutineTarget.HasExternalAction) &&
              !bMethodOutside && oRoutineTarget.HasExternalAction != null)
            iSB.AppendFormat(BlockInd.ExternalAction.ToString(), Environment.NewLine + sTab + "{0}EXTERNAL ACTION", oRoutineTarget.HasExternalAction == true ? string.Empty : "NO ");
        }

        // Data access for the general branch, in create form, except for standalone methods and
        // OLEDB routines.
        if (!bNativeAlter && !bMethodOutside
            && oRoutineTarget.Language != CNS2Routine.LanguageInd.OLEDB) // OLEDB Routines do not support SqlDataAccess info
        {
          if (oRoutineTarget.SqlDataAccess != CNS2Routine.DataAccessInd.Unknown)
            iSB.AppendFormat(BlockInd.SqlDataAccess.ToString(), Environment.NewLine + sTab + "{0}", oRoutineTarget.SqlDataAccess.ToString().Replace('_', ' '));
        }

        // CALLED ON NULL INPUT for non-SQL routines and for all procedures when NullCall is set;
        // SQL functions skip it.
        if (!bNativeAlter && !bMethodOutside && oRoutineTarget.NullCall)
        {
          if (!SQLBodied || (ItemType == SQLObject.Procedure))
            iSB.AppendFormat(BlockInd.OnNullInput.ToString(), Environment.NewLine + sTab + "CALLED ON NULL INPUT");
        }



        // For user-defined aggregate interface functions on version 11 or later only NO SCRATCHPAD
        // is written, when Scratchpad is false; other non-SQL functions get SCRATCHPAD with the
        // length when it is above zero, e.g. SCRATCHPAD 100.
        if (!bNativeAlter && !SQLBodied && oRoutineTarget.ItemType != SQLObject.Procedure &&
          oRoutineTarget.Language != CNS2Routine.LanguageInd.OLEDB // OLEDB Routines do not support Scratchpad
        )
        {
          if (oRoutineTarget.FunctionType == CNS2Routine.FunctionTypeInd.UserDefinedAggregateInterface && verTrue.Major >= 11)
          {
            //Scratchpad is default for distinct UDA, so only its removal is stated
            if (oRoutineTarget.Scratchpad == false)
            {
              iSB.AppendFormat(BlockInd.Scratchpad.ToString(), Environment.NewLine + sTab + "NO SCRATCHPAD");
            }
          }
          else if (oRoutineTarget.ScratchpadLength > 0)
            iSB.AppendFormat(BlockInd.Scratchpad.ToString(), Environment.NewLine + sTab + "SCRATCHPAD {0}", oRoutineTarget.ScratchpadLength);
        }

        if (!bNativeAlter && !SQLBodied && oRoutineTarget.ItemType != SQLObject.Procedure // OLEDB Routines do not support FinalCall
                  && oRoutineTarget.Language != CNS2Routine.LanguageInd.OLEDB)
        {
          // Same pattern for FINAL CALL: the aggregate interface on 11+ writes only NO FINAL CALL,
          // other routines write FINAL CALL only when it is set, so the NO prefix has no effect in
          // that branch.
          if (oRoutineTarget.FunctionType == CNS2Routine.FunctionTypeInd.UserDefinedAggregateInterface && verTrue.Major >= 11)
          {
            if (oRoutineTarget.FinalCalls == false)
            {
              iSB.AppendFormat(BlockInd.FinalCall.ToString(), Environment.NewLine + sTab + "NO FINAL CALL");
            }
          }
          else if (oRoutineTarget.FinalCalls)
            iSB.AppendFormat(BlockInd.FinalCall.ToString(), Environment.NewLine + sTab + "{0}FINAL CALL", oRoutineTarget.FinalCalls ? string.Empty : "NO ");
        }

        if (!bNativeAlter && oRoutineTarget.ItemType == SQLObject.Function
                && oRoutineTarget.Language != CNS2Routine.LanguageInd.OLEDB // OLEDB Routines do not support ALLOW PARALLEL
                && !SQLBodied
            )
        {
          // ALLOW PARALLEL needs a known flag and either external origin or version 9+. The
          // aggregate interface on 11+ writes only ALLOW PARALLEL; otherwise "DIS" is prefixed
          // when false, giving DISALLOW PARALLEL, and a parallel table function adds EXECUTE ON
          // ALL RESULT TABLE DISTRIBUTED.
          if (oRoutineTarget.AllowParallel != null)
          {
            // CU_03595
            if (oRoutineTarget.Origin == CNS2Routine.OriginInd.UserDefinedExternal || verTrue.Major >= 9)
            {
              if (oRoutineTarget.FunctionType == CNS2Routine.FunctionTypeInd.UserDefinedAggregateInterface && verTrue.Major >= 11)
              {
                if (oRoutineTarget.AllowParallel == true)
                  iSB.AppendFormat(BlockInd.Parallel.ToString(), Environment.NewLine + sTab + "ALLOW PARALLEL");
              }
              else
              {
                iSB.AppendFormat(BlockInd.Parallel.ToString(), Environment.NewLine + sTab + "{0}ALLOW PARALLEL{1}", oRoutineTarget.AllowParallel == true ? string.Empty : "DIS", oRoutineTarget.AllowParallel == true && oRoutineTarget.FunctionType == CNS2Routine.FunctionTypeInd.Table ? " EXECUTE ON ALL RESULT TABLE DISTRIBUTED" : string.Empty);
              }
            }
          }
        }

        if (!bNativeAlter && !SQLBodied
            && oRoutineTarget.Language != CNS2Routine.LanguageInd.OLEDB)// OLEDB Routines do not support DBINFO
        {
          // DBINFO is written only when HasDbInfo is true, so the NO prefix has no effect here.
          if (oRoutineTarget.HasDbInfo == true)
            iSB.AppendFormat(BlockInd.DbInfo.ToString(), Environment.NewLine + sTab + "{0}DBINFO", oRoutineTarget.HasDbInfo ? string.Empty : "NO ");
        }

        // CARDINALITY appears in create form for any value of zero or more; negative values write
        // nothing.
        if (!bNativeAlter && oRoutineTarget.Cardinality >= 0)
        {
          iSB.AppendFormat(BlockInd.Cardinality.ToString(), Environment.NewLine + sTab + "CARDINALITY {0}", Convert.ToInt32(oRoutineTarget.Cardinality));
        }

        if (oRoutineTarget.ItemType == SQLObject.Function
            && oRoutineTarget.Language != CNS2Routine.LanguageInd.OLEDB // OLEDB Routines do not support INHERIT ISOLATION
            && !bNativeAlter)
        {
          // For functions in create form, SQL-bodied ones may add INHERIT ISOLATION LEVEL WITH
          // LOCK REQUEST, and TRANSFORM GROUP appears when a group name is set.
          if (SQLBodied && oRoutineTarget.InheritLockRequest)
            iSB.AppendFormat(BlockInd.LockRequest.ToString(), Environment.NewLine + sTab + "INHERIT ISOLATION LEVEL WITH LOCK REQUEST");
          if (!string.IsNullOrEmpty(oRoutineTarget.TransformGroup))
            iSB.AppendFormat(BlockInd.TransformGroup.ToString(), Environment.NewLine + sTab + "TRANSFORM GROUP {0}", oRoutineTarget.TransformGroup);
        }

        // INHERIT SPECIAL REGISTERS in create form, except for standalone methods.
        if (!bNativeAlter && !bMethodOutside && oRoutineTarget.InheritSpecialRegisters)
          iSB.AppendFormat(BlockInd.SpecialRegs.ToString(), Environment.NewLine + sTab + "INHERIT SPECIAL REGISTERS");

        // In create form a known savepoint setting writes NEW or OLD SAVEPOINT LEVEL; in alter
        // form only NEW SAVEPOINT LEVEL is written.
        if (oRoutineTarget.ItemType == SQLObject.Procedure)
        {
          if (!bNativeAlter)
          {
            if (oRoutineTarget.NewSavePoint != null)
              iSB.AppendFormat(BlockInd.Savepoint.ToString(), Environment.NewLine + sTab + "{0} SAVEPOINT LEVEL", oRoutineTarget.NewSavePoint == true ? "NEW" : "OLD");
          }
          else
          {
            if (oRoutineTarget.NewSavePoint != null)
            {
              if (oRoutineTarget.NewSavePoint == true)
              {
                iSB.AppendFormat(BlockInd.Savepoint.ToString(), Environment.NewLine + sTab + "NEW SAVEPOINT LEVEL");
              }
            }
          }
        }

        // A user-defined aggregate interface on version 11+ writes its AGGREGATE WITH state
        // variables (formatted by FormatParameters like the parameters), a USING line with IN
        // MODULE when a module is named, and INITIALIZE, ACCUMULATE, MERGE and FINALIZE lines.
        // Routine names without a dot get the target's schema prefixed, e.g. INIT in schema S
        // becomes S.INIT while X.INIT stays; SPECIFIC precedes PROCEDURE or FUNCTION when the
        // matching flag is set.
        if (!bNativeAlter && oRoutineTarget.FunctionType == CNS2Routine.FunctionTypeInd.UserDefinedAggregateInterface && verTrue.Major >= 11 && oRoutineTarget != null)
        {
          string aggregateStateVariables = FormatParameters(oRoutineTarget != null ? oRoutineTarget.StateVariables : null,
                                       oRoutineSource != null ? oRoutineSource.StateVariables : null,
                                       oRoutineTarget, oRoutineSource, bNativeAlter, verTrue,
                                       ref bIfChangedDataType,
                                       sSchemaName, ItemType, isUDB97, nIndentation);

          iSB.AppendFormat(BlockInd.AggregateWith.ToString(), Environment.NewLine + sTab + "AGGREGATE WITH {0}", aggregateStateVariables);
          iSB.AppendFormat(BlockInd.AggregateWith.ToString(), Environment.NewLine + sTab + "USING {0}", string.IsNullOrWhiteSpace(oRoutineTarget.ModuleName)? string.Empty: "IN MODULE " + oRoutineTarget.ModuleName);
          iSB.AppendFormat(BlockInd.AggregateWith.ToString(), Environment.NewLine + sTab + "INITIALIZE {0}PROCEDURE {1}", oRoutineTarget.IsInitializeProcNameSpecific? "SPECIFIC " : string.Empty, oRoutineTarget.InitializeProcName.Contains(".") ? oRoutineTarget.InitializeProcName : oRoutineTarget.FullID.SchemaName + "." + oRoutineTarget.InitializeProcName);
          iSB.AppendFormat(BlockInd.AggregateWith.ToString(), Environment.NewLine + sTab + "ACCUMULATE {0}PROCEDURE {1}", oRoutineTarget.IsAccumulateProcNameSpecific ? "SPECIFIC " : string.Empty, oRoutineTarget.AccumulateProcName.Contains(".") ? oRoutineTarget.AccumulateProcName : oRoutineTarget.FullID.SchemaName + "." + oRoutineTarget.AccumulateProcName); 
          iSB.AppendFormat(BlockInd.AggregateWith.ToString(), Environment.NewLine + sTab + "MERGE {0}PROCEDURE {1}", oRoutineTarget.IsMergeProcNameSpecific ? "SPECIFIC " : string.Empty, oRoutineTarget.MergeProcName.Contains(".") ? oRoutineTarget.MergeProcName : oRoutineTarget.FullID.SchemaName + "." + oRoutineTarget.MergeProcName);
          iSB.AppendFormat(BlockInd.AggregateWith.ToString(), Environment.NewLine + sTab + "FINALIZE {0}FUNCTION {1}", oRoutineTarget.IsFinalizeFuncNameSpecific ? "SPECIFIC " : string.Empty, oRoutineTarget.FinalizeFuncName.Contains(".") ? oRoutineTarget.FinalizeFuncName : oRoutineTarget.FullID.SchemaName + "." + oRoutineTarget.FinalizeFuncName);

        }
      }

      // An alter that added nothing after its header and changed no parameter type is rolled back
      // to the checkpoint above, so nothing is emitted; the AddCommitAction modifier replaces the
      // terminator with a comma and line break; otherwise the delimiter ends every statement
      // except methods and SQL-language procedures and functions in create form, unless these are
      // sourced or templates.
      if (!bIfChangedDataType && bNativeAlter && nDropEndIndex == iSB.BuiltScript.Length)
      {
        iSB.Rollback();
      }
      else if (iSB.IsModifierPresent(ScriptModifier.AddCommitAction))
      {
        iSB.Append(",\r\n");
      }
      else if ((!(ItemType == SQLObject.Method || ((ItemType == SQLObject.Procedure || ItemType == SQLObject.Function) &&
                                                  oRoutineTarget.Language == CNS2Routine.LanguageInd.SQL &&
                                                  !bNativeAlter)
                   ) && RootManager != null) ||
               oRoutineTarget.Sourced || oRoutineTarget.Template
              )
      {
        iSB.Append(BlockInd.End.ToString(), StatementDelimiter);
      }

      // A procedure whose parameter data types changed gets a second statement, ALTER PROCEDURE
      // with the same sParms text.
      if (ItemType == SQLObject.Procedure && bIfChangedDataType && !bNativeAlter)  // bIfChanged should never be true in the alter script. Using bNativeAlter as a check to remove future conversions only we know this could be an issue also
      {
        iSB.Append(BlockInd.Header.ToString(), Environment.NewLine + Environment.NewLine + "ALTER " + ItemType.ToKeyword() + " " + Quote(sSchemaName) + "." + Quote(oRoutineTarget.TrueName));
        iSB.Append(BlockInd.Parms.ToString(), sParms);
        iSB.Append(BlockInd.End.ToString(), StatementDelimiter);
      }

      return iSB.BuiltScript;
    }

    /// <summary>
    /// Builds the z/OS routine header and options and returns the builder. bCreateRequest selects
    /// between adding and replacing a version for versioned routines, bNativeAlter makes many
    /// clauses appear only when source and target differ, and buildCommand is the first DSNTPSMP
    /// argument. As side effects it rebuilds the target's TempTables, may set TableLike.Name on
    /// table-like parameters, may check the target's active status, and clears autonomousChange.
    /// </summary>
    private IScriptBuilder ScriptSpecification_ZOS(IScriptBuilder iSB, bool bCreateRequest, bool bNativeAlter, string buildCommand = "BUILD")
    {
      // When ScriptAlter_ZOS has just written an ALTER ... ALL VERSIONS statement,
      // autonomousChange keeps it and appends ";" and a line break as separator; otherwise the
      // builder is cleared. The flag is reset right after, so it affects one call only.
      if (!autonomousChange)
        iSB.InitBuilder();
      else
        iSB.Append(";" + Environment.NewLine);
      autonomousChange = false;

      CNS2Routine_ZOS oRoutineSource = (CNS2Routine_ZOS)GetSource(iSB.Direction);
      // Alter form without a source returns at once with no specification text.
      if (bNativeAlter && oRoutineSource == null)
        return iSB;

      CNS2Routine_ZOS oRoutineTarget = (CNS2Routine_ZOS)GetTarget(iSB.Direction);
      if (oRoutineTarget == null)
        return iSB;

      if (oRoutineTarget.Language == CNS2Routine.LanguageInd.Unknown && oRoutineTarget.Language == CNS2Routine.LanguageInd.Blank)
        throw new ApplicationException(PLHelper.GetResString("Exc__Routine_TypeUndef", oRoutineTarget.Name));

      // When migrating from UDB to z/OS a native target needs a version 9+ connection on
      // ServerSecond; without one nothing further is added. Otherwise the target's active status
      // is read once per pair.
      if (RootManager.ManageMode == ManageModeInd.MigrateUDB2zOS && oRoutineTarget.Native)
      {
        CNS2Connection sourceConnection = RootManager.ServerSecond.Connection as CNS2Connection;
        if (sourceConnection == null || sourceConnection.ServerVersion.Major < 9)
          return iSB;

        if (!m_bNativeTargetActiveStatusChecked)
          CheckNativeTargetActiveStatus(sourceConnection, oRoutineTarget);
      }

      //General information
      string sSchemaName = oRoutineTarget.FullID.SchemaName;
      SQLObject itemType = oRoutineTarget.ItemType;

      // bIsPLSQLBody marks an SQL scalar function with Inline "Y"; it later limits the
      // special-register and time-sensitivity clauses.
      bool bSQLBodied = (oRoutineTarget.Language == CNS2Routine.LanguageInd.SQL);
      bool bIsSQLFunction = itemType == SQLObject.Function & bSQLBodied;
      bool bIsPLSQLBody = bIsSQLFunction && oRoutineTarget.FunctionType == CNS2Routine.FunctionTypeInd.Scalar &&
                    oRoutineTarget.Inline == "Y";

      string sTab = new string(' ', 2);
      string sParms = string.Empty;
      string tempTableName = "";
      bool containsTableLikeParm = false;
      DB2EncodingInd encoding = DB2EncodingInd.None;
      // TempTables is cleared so it reflects only this call's parameters; ScriptCreate_ZOS reads
      // it afterwards.
      oRoutineTarget.TempTables.Clear();

      //Parameters
      List<string> parameters = new List<string>(oRoutineTarget.Parameters.Count);
      // A named table-like parameter starts a new temp table with a generated name and repoints
      // its TableLike to it; a table-like parameter with a generated fake name only adds its type
      // as another column to the most recent temp table and is left out of the list. For named T,
      // fake, fake the list has one TABLE LIKE entry and the temp table gets three column types.
      foreach (CNS2Parameter_ZOS oParameter in oRoutineTarget.Parameters)
      {
        // containsTableLikeParm later selects an ALTER SPECIFIC header for functions in alter
        // form.
        if (oParameter.IsTableLike || oParameter.TableLike.Name != null)
        {
          containsTableLikeParm = true;
        }
        StringBuilder parameter = new StringBuilder();
        bool targetUserDefined = false;
        // With a source, the parameter of the same name is looked up and IsTargetUserDefined
        // decides whether the name is written as stored or quoted.
        if (oRoutineSource != null)
        {
          var sourceParameter = oRoutineSource.Parameters.FirstOrDefault(p => p.RealFullID.Name == oParameter.RealFullID.Name);
          targetUserDefined = this.IsTargetUserDefined(sourceParameter, oParameter);
        }
        if (oParameter.IsTableLike)
        {
          if (!CNS2Node.IsFakeName(oParameter.Name))
          {
            tempTableName = CNS2PairTable.GenerateTempName(oParameter.Name);
            oRoutineTarget.TempTables.Add(tempTableName, new List<string>());
            oParameter.TableLike.Name = tempTableName;
          }
          oRoutineTarget.TempTables[tempTableName].Add(oParameter.Datatype.Definition(sSchemaName, GetQuotingType()));

          if (CNS2Node.IsFakeName(oParameter.Name))
            continue;
        }

        // In create form procedures get the parameter mode (the Type enum name) first, then the
        // name and a tab unless the name is a generated fake; alter form writes types only.
        if (!bNativeAlter)
        {
          if (itemType == SQLObject.Procedure) parameter.AppendFormat("{0} ", oParameter.Type);

          if (!CNS2Node.IsFakeName(oParameter.Name))
          {
            parameter.Append(targetUserDefined ? oParameter.Name : oParameter.NameQuoted);
            parameter.Append("\t");
          }
        }

        // A set TableLike name replaces the data type with TABLE LIKE <table> AS LOCATOR; for a
        // named table-like parameter this is the temp table generated above.
        if (!string.IsNullOrEmpty(oParameter.TableLike.Name))
          parameter.AppendFormat(" TABLE LIKE {0} AS LOCATOR", oParameter.TableLike.ScriptFullName(sSchemaName, GetQuotingType()));
        else
        {
          parameter.Append(oParameter.Datatype.Definition(sSchemaName, GetQuotingType()));
          if (!bNativeAlter)
          {
            // A CCSID is appended in create form to types other than bit, binary, varbinary and
            // BLOB when the parameter has an encoding and IgnoreEncoding is off; the last such
            // encoding is remembered so PARAMETER CCSID can be skipped when it matches.
            if (!(oParameter.Datatype.TypeInd == DataTypeInd.Bit || oParameter.Datatype.TypeInd == DataTypeInd.Binary || oParameter.Datatype.TypeInd == DataTypeInd.VarBinary || oParameter.Datatype.TypeInd == DataTypeInd.Blob) && (oParameter.Encoding != DB2EncodingInd.None) &&
                (!RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreEncoding)))
            {
              parameter.AppendFormat("{0}CCSID {1}", "\t", oParameter.Encoding);
              encoding = oParameter.Encoding;
            }

            if (oParameter.AsLocator)
              parameter.Append(" AS LOCATOR");
          }
        }
        parameters.Add(parameter.ToString());
      }
      // Parameters are laid out by PrintList with a four-space indent, the two-space tab plus two.
      sParms = CNSTextHelper.PrintList(parameters.ToArray(), sTab.Length + 2);

      //Header
      int checkpointIndex = iSB.Checkpoint();

      // usingDebugger matches the changeBodyZos test of the create path; it opens CALL
      // SYSPROC.DSNTPSMP('<buildCommand>', '<schema>.<name>', ' and leaves that third literal
      // open, so the header and options written below, and the body the caller appends, all fall
      // inside it.
      var usingDebugger = (bool)RootManager.PLSettings.GetOption(PlOptionIdx.DBGMNGRIntegration) && oRoutineTarget.Origin == CNS2Routine.OriginInd.UserDefinedExternal && !oRoutineTarget.Native && oRoutineTarget.Language == CNS2Routine.LanguageInd.Unknown 
            && oRoutineTarget.ItemType == SQLObject.Procedure && oRoutineTarget.Body != null;
      if (usingDebugger)
      {
          iSB.Append($"CALL SYSPROC.DSNTPSMP('{buildCommand}', '{Quote(sSchemaName)}.{oRoutineTarget.Name}', '");
      }

      // Both flags test the target: sourceIsSQLScalarFunction is any SQL scalar function, and
      // sourceIsSQLProcedure marks the routines treated as versioned below, a native procedure on
      // a version 9+ server or an SQL scalar function on version 10+.
      var sourceIsSQLScalarFunction = oRoutineTarget.ItemType == SQLObject.Function && oRoutineTarget.FunctionType == CNS2Routine.FunctionTypeInd.Scalar && oRoutineTarget.Language == CNS2Routine.LanguageInd.SQL;
      var sourceIsSQLProcedure = (oRoutineTarget.Connection.ServerVersion.Major >= 9 && oRoutineTarget.ItemType == SQLObject.Procedure && (oRoutineTarget.Native))
        || (oRoutineTarget.Connection.ServerVersion.Major >= 10 && sourceIsSQLScalarFunction);
      
      // The header has four forms: ALTER SPECIFIC for a non-procedure with table-like parameters
      // in alter form; CREATE or ALTER for unversioned routines and for an active version that is
      // being created, needs a drop, or is not recreated on body changes; ALTER ... ADD VERSION
      // for other create requests; and ALTER ... REPLACE VERSION or ALTER VERSION for the rest.
      if (!(oRoutineTarget.ItemType == SQLObject.Procedure) && parameters.Any() && containsTableLikeParm && bNativeAlter)
      {
        iSB.AppendFormat(null, "ALTER SPECIFIC {0} {1}.{2}", itemType.ToString().ToUpperInvariant(), Quote(sSchemaName), oRoutineTarget.NameQuoted);
      }
      else if (!sourceIsSQLProcedure || string.IsNullOrEmpty(oRoutineTarget.Version) || (oRoutineTarget.Active && (bCreateRequest || zOSNativeSQLDropRequired(iSB.Direction) || !oRoutineTarget.RecreateOnDifferentSqlBody)))
      {
        iSB.AppendFormat(BlockInd.Header.ToString(), "{0} {1} {2}.{3}", bNativeAlter ? "ALTER" : "CREATE",
          itemType.ToString().ToUpperInvariant(), Quote(sSchemaName),
          Quote(oRoutineTarget.TrueName));

        // Procedures in alter form omit the parameter list; everything else repeats it after the
        // name.
        if (!bNativeAlter || itemType != SQLObject.Procedure)
          iSB.Append(BlockInd.Parms.ToString(), sParms);
        // A versioned routine adds its version: REPLACE VERSION followed by the parameters for a
        // function altered without body recreation, plain VERSION otherwise; unversioned routines
        // get nothing.
        if (sourceIsSQLProcedure && !string.IsNullOrEmpty(oRoutineTarget.Version))
        {
          if ((itemType == SQLObject.Procedure) || (itemType == SQLObject.Function && bNativeAlter))
          {
            if (bNativeAlter && !oRoutineTarget.RecreateOnDifferentSqlBody && oRoutineTarget.ItemType == SQLObject.Function)
            {
              iSB.AppendFormat(BlockInd.VersionNumber.ToString(), "{0}{1}REPLACE {1}VERSION {2}", Environment.NewLine, sTab, Quote(oRoutineTarget.Version));
              iSB.Append(BlockInd.Parms.ToString(), sParms);
            }
            else
            {
              iSB.AppendFormat(BlockInd.VersionNumber.ToString(), "{0}VERSION {1}", Environment.NewLine + sTab, Quote(oRoutineTarget.Version));
            }
          }
        }

        // Table functions in alter form add RESTRICT when the execute server is version 10 or
        // later.
        if (bNativeAlter && oRoutineTarget.FunctionType == CNS2Routine.FunctionTypeInd.Table && RootManager.ServerForExecute.Connection.ServerVersion.Major >= 10)
          iSB.Append(" RESTRICT");

      }
      else if (bCreateRequest)
      {
        // ADD VERSION: procedures write it before the parameter list, while functions write the
        // parameter list, then ADD VERSION, then the parameter list again.
        iSB.AppendFormat(BlockInd.Header.ToString(), "ALTER {0} {1}.{2}", itemType.ToString().ToUpperInvariant(),
          Quote(sSchemaName), Quote(oRoutineTarget.TrueName));
        if (itemType == SQLObject.Procedure)
        {
          iSB.AppendFormat(BlockInd.NativeAction.ToString(), "{0}{1}ADD VERSION {2}", Environment.NewLine, sTab, Quote(oRoutineTarget.Version));
        }
        iSB.AppendFormat(BlockInd.Parms.ToString(), "{0}{1}{2}", Environment.NewLine, sTab, sParms);
        if (itemType == SQLObject.Function)
        {
          iSB.AppendFormat(BlockInd.FunctionVersionNumber.ToString(), "{0}{1}ADD VERSION {2}", Environment.NewLine, sTab, Quote(oRoutineTarget.Version));
          iSB.AppendFormat(BlockInd.FunctionVersionNumber.ToString(), "{0}{1}{2}", Environment.NewLine, sTab, sParms);
        }
      }
      else
      {
        iSB.AppendFormat(BlockInd.Header.ToString(), "ALTER {0} {1}.{2}", itemType.ToString().ToUpperInvariant(), Quote(sSchemaName),
          Quote(oRoutineTarget.TrueName));
        // REPLACE VERSION v in create form, ALTER VERSION v in alter form; a versioned routine
        // whose Secured flag changed uses ALL VERSIONS with no version name.
        var sourceNativeAction = bNativeAlter ? "ALTER" : "REPLACE";
        var sourceVersion = "VERSION " + Quote(oRoutineTarget.Version);
        if ((oRoutineSource.Secured != oRoutineTarget.Secured) && sourceIsSQLProcedure)
        {
          sourceNativeAction = "ALL VERSIONS";
          sourceVersion = "";
        }
        iSB.AppendFormat(BlockInd.NativeAction.ToString(), "{0}{1}{2} {3}", Environment.NewLine, sTab, sourceNativeAction, sourceVersion);
        if (!bNativeAlter)
        {
          iSB.AppendFormat(BlockInd.Parms.ToString(), "{0}{1}{2}", Environment.NewLine, sTab, sParms);
        }
      }
      // Records the length after the header; if nothing is added past it the whole statement is
      // rolled back at the end.
      int startNoReturnBlock = iSB.BuiltScript.Length;
      // RETURNS applies to functions, skipped in alter form when a different body forces
      // recreation.
      if (!(oRoutineTarget.ItemType == SQLObject.Procedure))
      {
        if (!bNativeAlter || !oRoutineTarget.RecreateOnDifferentSqlBody)
        {
          if (oRoutineTarget.FunctionType == CNS2Routine.FunctionTypeInd.Table)
          {
            // i starts at -1 and is pre-incremented, so the first column fills index 0. Each entry
            // has the quoted name (unless fake), the type, a CCSID for non-binary types with an
            // encoding, and AS LOCATOR when set.
            string[] colsDef = new string[oRoutineTarget.Columns.Count];
            int i = -1;
            foreach (CNS2Parameter_ZOS column in oRoutineTarget.Columns)
            {
              colsDef[++i] = string.Empty;
              string coln = column.Name;
              if (!CNS2Node.IsFakeName(coln))
                colsDef[i] += Quote(coln) + "\t";
              colsDef[i] += column.Datatype.Definition(sSchemaName, GetQuotingType());
              DataTypeInd columnDataType = column.Datatype.TypeInd;
              if (columnDataType != DataTypeInd.Bit && columnDataType != DataTypeInd.Binary && columnDataType != DataTypeInd.VarBinary && columnDataType != DataTypeInd.Blob && (column.Encoding != DB2EncodingInd.None) &&
                (!RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreEncoding)))
              {
                colsDef[i] += "\tCCSID " + column.Encoding;
              }
              if (column.AsLocator)
                colsDef[i] += "\tAS LOCATOR";

            }
            string columnBody = CNSTextHelper.PrintList(colsDef, sTab.Length + 2);
            iSB.AppendFormat(BlockInd.Returns.ToString(), "{0}RETURNS TABLE {1}", Environment.NewLine + sTab, columnBody);
          }
          else
          {
            // Scalar return: RETURNS type, the return type's CCSID, VERSION for an active
            // versioned routine in a create request, CAST FROM with its own CCSID, then AS LOCATOR
            // when either side is a locator.
            iSB.AppendFormat(BlockInd.Returns.ToString(), "{0}RETURNS {1}", Environment.NewLine + sTab, oRoutineTarget.ReturnType.Datatype.Definition(sSchemaName, GetQuotingType()));
            if (((CNS2Parameter_ZOS)oRoutineTarget.ReturnType).Encoding != DB2EncodingInd.None && (!RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreEncoding)))
            {
              iSB.AppendFormat(BlockInd.Returns.ToString(), " CCSID {0}", ((CNS2Parameter_ZOS)oRoutineTarget.ReturnType).Encoding);
            }
            if ((sourceIsSQLProcedure && oRoutineTarget.Active) && bCreateRequest && !string.IsNullOrEmpty(oRoutineTarget.Version))
            {
              iSB.AppendFormat(BlockInd.FunctionVersionNumber.ToString(), "{0}{1}VERSION {2}", Environment.NewLine, sTab, Quote(oRoutineTarget.Version));
            }

            if (oRoutineTarget.ReturnTypeCastFrom.Datatype.TypeInd != DataTypeInd.Unknown)
              iSB.AppendFormat(BlockInd.Returns.ToString(), " CAST FROM {0}", oRoutineTarget.ReturnTypeCastFrom.Datatype.Definition(sSchemaName, GetQuotingType()));

            if (((CNS2Parameter_ZOS)oRoutineTarget.ReturnTypeCastFrom).Encoding != DB2EncodingInd.None && (!RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreEncoding)))
            {
              iSB.AppendFormat(BlockInd.Returns.ToString(), " CCSID {0}", ((CNS2Parameter_ZOS)oRoutineTarget.ReturnTypeCastFrom).Encoding);
            }

            if (oRoutineTarget.ReturnType.AsLocator || oRoutineTarget.ReturnTypeCastFrom.AsLocator)
              iSB.Append(BlockInd.Returns.ToString(), " AS LOCATOR");
          }
        }
      }

      // SPECIFIC is written in create form for non-procedures only when the specific name differs
      // from the routine name and is not a generated one.
      if (!bNativeAlter && itemType != SQLObject.Procedure && oRoutineTarget.TrueName != oRoutineTarget.SpecificName &&
          !(CNS2Node.IsFakeName(oRoutineTarget.SpecificName)))
      {
        iSB.AppendFormat(BlockInd.Specific.ToString(), "{0}{1}SPECIFIC {2}", Environment.NewLine, sTab, Quote(oRoutineTarget.SpecificName));
      }

      // Routine Options
      if (oRoutineTarget.Sourced)
      {
        // SOURCE SPECIFIC for sourced routines replaces all the other option clauses; in alter
        // form it appears only when the source routine changed.
        if (!bNativeAlter || oRoutineSource.SourceRoutine != oRoutineTarget.SourceRoutine)
          iSB.AppendFormat(BlockInd.SourceSpecific.ToString(), "{0}{1}SOURCE SPECIFIC {2}", Environment.NewLine, sTab, Quote(oRoutineTarget.SourceRoutine));
      }
      else if (oRoutineTarget.SystemFunction == false)
      {
        // Non-system routines get LANGUAGE when known; in alter form only when the language
        // changed.
        if (!bNativeAlter || oRoutineSource.Language != oRoutineTarget.Language)
          if (oRoutineTarget.Language != CNS2Routine.LanguageInd.Unknown && oRoutineTarget.Language != CNS2Routine.LanguageInd.Blank)
            iSB.AppendFormat(BlockInd.Language.ToString(), "{0}{1}LANGUAGE {2}", Environment.NewLine, sTab, oRoutineTarget.Language);

        // For non-native routines in create form, PARAMETER CCSID is wanted when set, different
        // from the last parameter encoding and not ignored, and only for unversioned routines or
        // active ones being created or dropped; C routines add PARAMETER VARCHAR unless it is
        // unknown or NULTERM. Native routines want the CCSID when set, and in alter form changed.
        // Both parts join into one clause, e.g. PARAMETER CCSID <ccsid> VARCHAR STRUCTURE.
        bool bParmCCSID = false;
        bool addParmVarchar = false;
        #region PARM CCSID
        if (!oRoutineTarget.Native)
        {
          if (!bNativeAlter)
          {
            if (!sourceIsSQLProcedure || (oRoutineTarget.Active && (bCreateRequest || zOSNativeSQLDropRequired(iSB.Direction))))
            {
              if ((oRoutineTarget.ParameterCCSID != DB2EncodingInd.None) && (oRoutineTarget.ParameterCCSID != encoding) && (!RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreEncoding)))
              {
                bParmCCSID = true;
              }
            }
            if (oRoutineTarget.Language == CNS2Routine.LanguageInd.C && oRoutineTarget.ParameterVarchar != CNS2Routine_ZOS.ParameterVarcharInd.Unknown &&
                oRoutineTarget.ParameterVarchar != CNS2Routine_ZOS.ParameterVarcharInd.NULTERM)
            {
              addParmVarchar = true;
            }
          }
        }
        else
        {
          if (!bNativeAlter || oRoutineSource.ParameterCCSID != oRoutineTarget.ParameterCCSID)
          {
            if ((oRoutineTarget.ParameterCCSID != DB2EncodingInd.None) && (!RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreEncoding)))
            {
              bParmCCSID = true;
            }
          }
        }

        if (bParmCCSID && addParmVarchar)
        {
          iSB.AppendFormat(BlockInd.ParmCCSID.ToString(), "{0}{1}PARAMETER CCSID {2} VARCHAR {3}", Environment.NewLine, sTab, oRoutineTarget.ParameterCCSID, oRoutineTarget.ParameterVarchar);
        }
        else if (bParmCCSID)
        {
          iSB.AppendFormat(BlockInd.ParmCCSID.ToString(), "{0}{1}PARAMETER CCSID {2}", Environment.NewLine, sTab, oRoutineTarget.ParameterCCSID);
        }
        else if (addParmVarchar)
        {
          iSB.AppendFormat(BlockInd.ParmCCSID.ToString(), "{0}{1}PARAMETER VARCHAR {2}", Environment.NewLine, sTab, oRoutineTarget.ParameterVarchar);
        }
        #endregion

        // PARAMETER STYLE for non-SQL routines with a known style, underscores printed as spaces;
        // in alter form only when changed.
        if (!bNativeAlter || oRoutineSource.ParameterStyle != oRoutineTarget.ParameterStyle)
        {
          if (!bSQLBodied && oRoutineTarget.ParameterStyle != CNS2Routine.ParameterStyleInd.Unknown)
          {
            iSB.AppendFormat(BlockInd.ParmStyle.ToString(), "{0}{1}PARAMETER STYLE {2}", Environment.NewLine, sTab, oRoutineTarget.ParameterStyle.ToString().Replace('_', ' '));
          }
        }

        // For non-native routines EXTERNAL is considered in alter form, in Alter or MigrateUDB2zOS
        // manage mode, or with the DBGMNGRExtNameOnAlter setting. Procedures are considered even
        // without a name: EXTERNAL NAME 'x' is written for a name and bare EXTERNAL without one,
        // except that an unnamed procedure on a target server of version 8 or lower gets nothing.
        if (!oRoutineTarget.Native)
        {
          if (bNativeAlter || RootManager.ManageMode == ManageModeInd.Alter || RootManager.ManageMode == ManageModeInd.MigrateUDB2zOS ||
              RootManager.PLSettings.GetBoolean(PlOptionIdx.DBGMNGRExtNameOnAlter))
          {
            if (!string.IsNullOrEmpty(oRoutineTarget.ExternalName) || itemType == SQLObject.Procedure)//Compare will find this different even if neither DB2 sets it
            {
              if (!bNativeAlter || (bNativeAlter && oRoutineSource.ExternalName != oRoutineTarget.ExternalName))
              {
                CNSVersion verForExecute = (CNSVersion)ActualTargetServerVersion(iSB);
                bool nameIsEmpty = string.IsNullOrEmpty(oRoutineTarget.ExternalName);
                if (!nameIsEmpty || verForExecute.Major > 8 || itemType != SQLObject.Procedure)//CU_03059  only applies to a bug in 8.0 where the EXTERNAL statement is specified with an empty procedure
                {
                  if (oRoutineTarget.Language != CNS2Routine.LanguageInd.Unknown)
                    iSB.AppendFormat(BlockInd.ExternalName.ToString(), "{0}{1}EXTERNAL{2}{3}", Environment.NewLine, sTab, nameIsEmpty ? string.Empty : " NAME ", nameIsEmpty ? string.Empty : "'" + oRoutineTarget.ExternalName + "'");
                }
              }
            }
          }
        }

        // In create form only DETERMINISTIC is written, when true; NOT DETERMINISTIC appears only
        // in alter form when the flag changed to false.
        if ((!bNativeAlter || oRoutineSource.Deterministic != oRoutineTarget.Deterministic) &&
            (oRoutineTarget.Deterministic != null))
        {
          if (oRoutineTarget.Deterministic == true)
            iSB.AppendFormat(BlockInd.Deterministic.ToString(), "{0}{1}DETERMINISTIC", Environment.NewLine, sTab);
          else if (bNativeAlter)
            iSB.AppendFormat(BlockInd.Deterministic.ToString(), "{0}{1}NOT DETERMINISTIC", Environment.NewLine, sTab);
        }

        if (itemType == SQLObject.Procedure)  //Special to Procedure
        {
          // DYNAMIC RESULT SETS for procedures: create form when non-zero, alter form when the
          // count changed, including to zero.
          if ((!bNativeAlter && oRoutineTarget.DynamicResSets != 0) || (bNativeAlter && oRoutineSource.DynamicResSets != oRoutineTarget.DynamicResSets))
            iSB.AppendFormat(BlockInd.DynamicSets.ToString(), "{0}{1}DYNAMIC RESULT SETS {2}", Environment.NewLine, sTab, oRoutineTarget.DynamicResSets);
        }

        // FENCED only in create form, for non-native routines that are fenced.
        if (!bNativeAlter && !oRoutineTarget.Native && oRoutineTarget.Fenced)
          iSB.AppendFormat(BlockInd.Fenced.ToString(), "{0}{1}FENCED", Environment.NewLine, sTab);

        // CALLED ON NULL INPUT when set; otherwise non-SQL non-procedures get RETURNS NULL ON NULL
        // INPUT; in alter form only when it changed.
        if (!bNativeAlter || oRoutineSource.NullCall != oRoutineTarget.NullCall)
        {
          if (oRoutineTarget.NullCall)
            iSB.AppendFormat(BlockInd.OnNullInput.ToString(), "{0}{1}CALLED ON NULL INPUT", Environment.NewLine, sTab);
          else if (!bSQLBodied && itemType != SQLObject.Procedure)
            iSB.AppendFormat(BlockInd.OnNullInput.ToString(), "{0}{1}RETURNS NULL ON NULL INPUT", Environment.NewLine, sTab);
        }

        if (!bNativeAlter || oRoutineSource.SqlDataAccess != oRoutineTarget.SqlDataAccess)
        {
          if (oRoutineTarget.SqlDataAccess != CNS2Routine.DataAccessInd.Unknown)
            iSB.AppendFormat(BlockInd.SqlDataAccess.ToString(), "{0}{1}{2}", Environment.NewLine, sTab, oRoutineTarget.SqlDataAccess.ToString().Replace('_', ' '));
        }

        // For non-procedures in create form only NO EXTERNAL ACTION is written; in alter form the
        // changed value is written either way.
        if (itemType != SQLObject.Procedure)  //Special to Procedure
        {
          if (oRoutineTarget.HasExternalAction != null &&
             ((bNativeAlter && oRoutineSource.HasExternalAction != oRoutineTarget.HasExternalAction)
               || (!bNativeAlter && oRoutineTarget.HasExternalAction == false)))
            iSB.AppendFormat(BlockInd.ExternalAction.ToString(), "{0}{1}{2}EXTERNAL ACTION", Environment.NewLine, sTab, oRoutineTarget.HasExternalAction == true ? string.Empty : "NO ");
        }

        // PACKAGE PATH for non-native routines of known language: create form writes it when set;
        // alter form uses DifferentStrings, so null and empty count as equal, and writes NO
        // PACKAGE PATH when the path was removed.
        if (!oRoutineTarget.Native && oRoutineTarget.Language != CNS2Routine.LanguageInd.Unknown)
        {
          if (!bNativeAlter)
          {
            if (!string.IsNullOrEmpty(oRoutineTarget.PackagePath))
              iSB.AppendFormat(BlockInd.PackagePath.ToString(), "{0}{1}PACKAGE PATH {2}", Environment.NewLine, sTab, CNSTextHelper.QuoteSingle(oRoutineTarget.PackagePath));
          }
          else if (this.DifferentStrings(oRoutineSource.PackagePath, oRoutineTarget.PackagePath))
          {
            if (!string.IsNullOrEmpty(oRoutineTarget.PackagePath))
              iSB.AppendFormat(BlockInd.PackagePath.ToString(), "{0}{1}PACKAGE PATH {2}", Environment.NewLine, sTab, CNSTextHelper.QuoteSingle(oRoutineTarget.PackagePath));
            else
              iSB.AppendFormat(BlockInd.PackagePath.ToString(), "{0}{1}NO PACKAGE PATH", Environment.NewLine, sTab);
          }
        }

        // SCRATCHPAD for non-SQL functions: create form when the length is positive, e.g.
        // SCRATCHPAD 100; alter form on any change, with NO SCRATCHPAD when the new length is zero
        // or less.
        if ((!bNativeAlter && oRoutineTarget.ScratchpadLength > 0) || (bNativeAlter && oRoutineSource.ScratchpadLength != oRoutineTarget.ScratchpadLength))
        {
          if (!bSQLBodied && itemType != SQLObject.Procedure)
            iSB.AppendFormat(BlockInd.Scratchpad.ToString(), "{0}{1}{2}SCRATCHPAD{3}", Environment.NewLine, sTab, oRoutineTarget.ScratchpadLength > 0 ? string.Empty : "NO ", oRoutineTarget.ScratchpadLength > 0 ? " " + oRoutineTarget.ScratchpadLength.ToString() : string.Empty);
        }

        if (!bSQLBodied && itemType != SQLObject.Procedure)
        {
          // FINAL CALL for non-SQL functions: create form only when set, alter form when changed,
          // with NO when cleared.
          if ((!bNativeAlter && oRoutineTarget.FinalCalls) || (bNativeAlter && oRoutineSource.FinalCalls != oRoutineTarget.FinalCalls))
          {
            iSB.AppendFormat(BlockInd.FinalCall.ToString(), "{0}{1}{2}FINAL CALL", Environment.NewLine, sTab, oRoutineTarget.FinalCalls ? string.Empty : "NO ");
          }
        }

        if (!bSQLBodied && itemType != SQLObject.Procedure)
        {
          // ALLOW PARALLEL or DISALLOW PARALLEL for non-SQL functions when known; alter form only
          // when changed.
          if ((!bNativeAlter || oRoutineSource.AllowParallel != oRoutineTarget.AllowParallel) && oRoutineTarget.AllowParallel != null)
          {
            iSB.AppendFormat(BlockInd.Parallel.ToString(), "{0}{1}{2}ALLOW PARALLEL", Environment.NewLine, sTab, oRoutineTarget.AllowParallel == true ? string.Empty : "DIS");
          }
        }

        if (!bSQLBodied)
        {
          // DBINFO for non-SQL routines: create form when set, alter form when changed, with NO
          // DBINFO when cleared.
          if (!bNativeAlter && oRoutineTarget.HasDbInfo || (bNativeAlter && oRoutineSource.HasDbInfo != oRoutineTarget.HasDbInfo))
          {
            iSB.AppendFormat(BlockInd.DbInfo.ToString(), "{0}{1}{2}DBINFO", Environment.NewLine, sTab, oRoutineTarget.HasDbInfo == true ? string.Empty : "NO ");
          }
        }

        // CARDINALITY in create form for values of zero or more; in alter form whenever it
        // differs.
        if ((!bNativeAlter && oRoutineTarget.Cardinality >= 0) || (bNativeAlter && oRoutineSource.Cardinality != oRoutineTarget.Cardinality))
        {
          iSB.AppendFormat(BlockInd.Cardinality.ToString(), "{0}{1}CARDINALITY {2}", Environment.NewLine, sTab, Convert.ToInt32(oRoutineTarget.Cardinality));
        }

        // COLLID for routines that are neither SQL functions nor native; an empty collection ID
        // writes NO COLLID.
        if (!bIsSQLFunction && !oRoutineTarget.Native)  //FTR_04733 and PL/SQL
        {
          if ((!bNativeAlter || oRoutineSource.CollId != oRoutineTarget.CollId))
          {
            if (!string.IsNullOrEmpty(oRoutineTarget.CollId))
            {
              iSB.AppendFormat(BlockInd.CollId.ToString(), "{0}{1}COLLID {2}", Environment.NewLine, sTab, oRoutineTarget.CollId);
            }
            else
            {
              iSB.AppendFormat(BlockInd.CollId.ToString(), "{0}{1}NO COLLID", Environment.NewLine, sTab);
            }
          }
        }

        if (!oRoutineTarget.Native)
        {
          // WLM ENVIRONMENT for non-native routines: an empty name prints as '' and a nested one
          // is wrapped, e.g. name WLM1 nested gives WLM ENVIRONMENT (WLM1, *); SQL scalar
          // functions insert FOR DEBUG MODE. Alter form writes it when the name or nesting
          // changed.
          if ((!bNativeAlter && !string.IsNullOrEmpty(oRoutineTarget.WLMEnvironment)) ||
              (bNativeAlter && (oRoutineSource.WLMEnvironment != oRoutineTarget.WLMEnvironment || oRoutineSource.WLMEnvNested != oRoutineTarget.WLMEnvNested)))
          {
            string sWLMEnv = (string.IsNullOrEmpty(oRoutineTarget.WLMEnvironment)) ? "''" : oRoutineTarget.WLMEnvironment;
            iSB.AppendFormat(BlockInd.WlmEnvironment.ToString(), "{0}{1}WLM ENVIRONMENT {2}{3}{4}{5}", Environment.NewLine, sTab,
              sourceIsSQLScalarFunction ? "FOR DEBUG MODE " : string.Empty,
              oRoutineTarget.WLMEnvNested ? "(" : string.Empty, sWLMEnv,
              oRoutineTarget.WLMEnvNested ? ", *)" : string.Empty);
          }
        }

        // ASUTIME LIMIT n for positive values; alter form writes ASUTIME NO LIMIT when it changed
        // to zero or less.
        if (!bIsSQLFunction || sourceIsSQLScalarFunction)
        {
          if ((!bNativeAlter || oRoutineSource.AsuTime != oRoutineTarget.AsuTime))
          {
            if (oRoutineTarget.AsuTime > 0)
            {
              iSB.AppendFormat(BlockInd.AsuTime.ToString(), "{0}{1}ASUTIME LIMIT {2}", Environment.NewLine, sTab, oRoutineTarget.AsuTime);
            }
            else if (bNativeAlter)
            {
              iSB.AppendFormat(BlockInd.AsuTime.ToString(), "{0}{1}ASUTIME NO LIMIT", Environment.NewLine, sTab);
            }
          }
        }

        if (!bIsSQLFunction && !oRoutineTarget.Native)
        {
          // STAY RESIDENT YES in create form when set; alter form writes YES or NO when changed.
          if ((!bNativeAlter && oRoutineTarget.StayingResident) || (bNativeAlter && oRoutineSource.StayingResident != oRoutineTarget.StayingResident))
            iSB.AppendFormat(BlockInd.StayResident.ToString(), "{0}{1}STAY RESIDENT {2}", Environment.NewLine, sTab, oRoutineTarget.StayingResident ? "YES" : "NO");
        }

        if (!oRoutineTarget.Native)
        {
          // PROGRAM TYPE for non-native routines when known, printed from the enum name.
          if (!bNativeAlter || oRoutineSource.ProgramType != oRoutineTarget.ProgramType)
          {
            if (oRoutineTarget.ProgramType != CNS2Routine.ProgramTypeInd.Unknown)
              iSB.AppendFormat(BlockInd.ProgramType.ToString(), "{0}{1}PROGRAM TYPE {2}", Environment.NewLine, sTab, oRoutineTarget.ProgramType);
          }
        }

        // Security may not be valid for native SQL procedures
        if (oRoutineTarget.Native == false && !sourceIsSQLScalarFunction)
        {
          // SECURITY applies to non-native routines other than SQL scalar functions, when known.
          if (!bNativeAlter || oRoutineSource.Security != oRoutineTarget.Security)
          {
            if (oRoutineTarget.Security != CNS2Routine_ZOS.SecurityInd.Unknown)
              iSB.AppendFormat(BlockInd.Security.ToString(), "{0}{1}SECURITY {2}", Environment.NewLine, sTab, oRoutineTarget.Security);
          }
        }

        if (!oRoutineTarget.Native)
        {
          if (itemType == SQLObject.Procedure || (itemType == SQLObject.Function && !bSQLBodied))
          {
            if ((!bNativeAlter || oRoutineSource.MaxFailures != oRoutineTarget.MaxFailures))
            {
              // MaxFailures -1 writes STOP AFTER SYSTEM DEFAULT FAILURES in alter form only, 0
              // writes CONTINUE AFTER FAILURE, and any other value n writes STOP AFTER n FAILURES,
              // e.g. 3 gives STOP AFTER 3 FAILURES. This covers non-native procedures and non-SQL
              // functions.
              switch (oRoutineTarget.MaxFailures)
              {
                case -1:
                  if (bNativeAlter)
                    iSB.AppendFormat(BlockInd.AfterFailures.ToString(), "{0}{1}STOP AFTER SYSTEM DEFAULT FAILURES", Environment.NewLine, sTab);
                  break;
                case 0:
                  iSB.AppendFormat(BlockInd.AfterFailures.ToString(), "{0}{1}CONTINUE AFTER FAILURE", Environment.NewLine, sTab);
                  break;
                default:
                  iSB.AppendFormat(BlockInd.AfterFailures.ToString(), "{0}{1}STOP AFTER {2} FAILURES", Environment.NewLine, sTab, oRoutineTarget.MaxFailures);
                  break;
              }
            }
          }
        }
        // RUN OPTIONS are single-quoted; in alter form a removed value is written as RUN OPTIONS
        // ''.
        if (!oRoutineTarget.Native)
        {
          if (!bNativeAlter)
          {
            if (!string.IsNullOrEmpty(oRoutineTarget.RunOptions))
              iSB.AppendFormat(BlockInd.RunOptions.ToString(), "{0}{1}RUN OPTIONS {2}", Environment.NewLine, sTab, CNSTextHelper.QuoteSingle(oRoutineTarget.RunOptions));
          }
          else if (oRoutineSource.RunOptions != oRoutineTarget.RunOptions)
          {
            if (!string.IsNullOrEmpty(oRoutineTarget.RunOptions))
              iSB.AppendFormat(BlockInd.RunOptions.ToString(), "{0}{1}RUN OPTIONS {2}", Environment.NewLine, sTab, CNSTextHelper.QuoteSingle(oRoutineTarget.RunOptions));
            else
              iSB.AppendFormat(BlockInd.RunOptions.ToString(), "{0}{1}RUN OPTIONS ''", Environment.NewLine, sTab);
          }
        }

        if (itemType == SQLObject.Procedure)  //Special to Procedure
        {
          // A non-autonomous procedure writes COMMIT ON RETURN when set (create) or changed
          // (alter); an autonomous one writes AUTONOMOUS in create form only.
          if (!oRoutineTarget.Autonomous && (!bNativeAlter && oRoutineTarget.CommitOnReturn || (bNativeAlter && oRoutineSource.CommitOnReturn != oRoutineTarget.CommitOnReturn)))
            iSB.AppendFormat(BlockInd.OnReturn.ToString(), "{0}{1}COMMIT ON RETURN {2}", Environment.NewLine, sTab, oRoutineTarget.CommitOnReturn ? "YES" : "NO");
          else if (!bNativeAlter && oRoutineTarget.Autonomous)
            iSB.AppendFormat(BlockInd.OnReturn.ToString(), "{0}{1}AUTONOMOUS", Environment.NewLine, sTab);
        }

        // Special registers are handled for routines other than SQL functions, for native routines
        // and for non-inline SQL scalar functions; create form writes DEFAULT SPECIAL REGISTERS
        // for routines that do not inherit, and SQL scalar functions always write their setting.
        if (!bIsSQLFunction || oRoutineTarget.Native || (sourceIsSQLScalarFunction && !bIsPLSQLBody))
        {
          if ((!bNativeAlter && (!oRoutineTarget.InheritSpecialRegisters || sourceIsSQLScalarFunction)) || (bNativeAlter && oRoutineSource.InheritSpecialRegisters != oRoutineTarget.InheritSpecialRegisters))
          {
            if (oRoutineTarget.InheritSpecialRegisters)
              iSB.AppendFormat(BlockInd.SpecialRegs.ToString(), "{0}{1}INHERIT SPECIAL REGISTERS", Environment.NewLine, sTab);
            else
              iSB.AppendFormat(BlockInd.SpecialRegs.ToString(), "{0}{1}DEFAULT SPECIAL REGISTERS", Environment.NewLine, sTab);
          }
        }

        // DEBUG MODE applies to native routines, Java routines and non-inline scalar functions of
        // SQL or unknown origin; an enum value other than ALLOW, DISABLE and DISALLOW writes
        // nothing.
        if (oRoutineTarget.Native || oRoutineTarget.Language == CNS2Routine.LanguageInd.JAVA ||
            (oRoutineTarget.FunctionType == CNS2Routine.FunctionTypeInd.Scalar && oRoutineTarget.Inline != "Y" &&
             (oRoutineTarget.Origin == CNS2Routine.OriginInd.SQLBodied || oRoutineTarget.Origin == CNS2Routine.OriginInd.Unknown)))
        {
          if (!bNativeAlter || (bNativeAlter && oRoutineSource.DebugMode != oRoutineTarget.DebugMode))
          {
            switch (oRoutineTarget.DebugMode)
            {
              case CNS2Routine_ZOS.DebugModeInd.ALLOW:
                iSB.AppendFormat(BlockInd.DbgMode.ToString(), "{0}{1}ALLOW DEBUG MODE", Environment.NewLine, sTab);
                break;
              case CNS2Routine_ZOS.DebugModeInd.DISABLE:
                iSB.AppendFormat(BlockInd.DbgMode.ToString(), "{0}{1}DISABLE DEBUG MODE", Environment.NewLine, sTab);
                break;
              case CNS2Routine_ZOS.DebugModeInd.DISALLOW:
                iSB.AppendFormat(BlockInd.DbgMode.ToString(), "{0}{1}DISALLOW DEBUG MODE", Environment.NewLine, sTab);
                break;
            }
          }
        }

        CNSVersion verTrue = (CNSVersion)ActualTargetServerVersion(iSB);

        // Native procedures on version 9+ get WLM ENVIRONMENT FOR DEBUG MODE when a name is set,
        // nested as "(name, *)", and DEFER or NODEFER PREPARE.
        if (verTrue.Major >= 9 && oRoutineTarget.Native && oRoutineTarget.ItemType == SQLObject.Procedure)
        {
          if (!bNativeAlter || oRoutineSource.WLMEnvironment != oRoutineTarget.WLMEnvironment)
          {
            if (!string.IsNullOrEmpty(oRoutineTarget.WLMEnvironment))
              iSB.AppendFormat(BlockInd.WlmForDebug.ToString(), "{0}{1}WLM ENVIRONMENT FOR DEBUG MODE {2}{3}{4}", Environment.NewLine, sTab, oRoutineTarget.WLMEnvNested ? "(" : string.Empty, oRoutineTarget.WLMEnvironment, oRoutineTarget.WLMEnvNested ? ", *)" : string.Empty);
          }
          if (!bNativeAlter || oRoutineSource.DeferPrepare != oRoutineTarget.DeferPrepare)
          {
            switch (oRoutineTarget.DeferPrepare)
            {
              case DB2ZOSEnvironment.DeferPrepareInd.DEFER:
                iSB.AppendFormat(BlockInd.DeferProp.ToString(), "{0}{1}DEFER PREPARE", Environment.NewLine, sTab);
                break;
              case DB2ZOSEnvironment.DeferPrepareInd.NODEFER:
                iSB.AppendFormat(BlockInd.DeferProp.ToString(), "{0}{1}NODEFER PREPARE", Environment.NewLine, sTab);
                break;
            }
          }
        }

        bool bIsScalarFn = oRoutineTarget.ItemType == SQLObject.Function && oRoutineTarget.FunctionType == CNS2Routine.FunctionTypeInd.Scalar;

        // Bind options for native procedures and scalar functions on version 9+. Create form
        // writes only some values of each option, while alter form also writes the counterparts
        // create leaves out, such as CURRENT DATA NO, DEGREE 1, DYNAMICRULES RUN, ISOLATION LEVEL
        // CS or VALIDATE RUN, when the value changed.
        if (verTrue.Major >= 9)
        {
          if ((oRoutineTarget.Native && oRoutineTarget.ItemType == SQLObject.Procedure) || bIsScalarFn)
          {
            // QUALIFIER and PACKAGE OWNER are quoted names written when set; alter form also needs
            // a change.
            if ((!bNativeAlter || oRoutineSource.Qualifiers != oRoutineTarget.Qualifiers) && oRoutineTarget.Qualifiers != null)
            {
              iSB.AppendFormat(BlockInd.QualifiersProp.ToString(), "{0}{1}QUALIFIER {2}", Environment.NewLine, sTab, Quote(oRoutineTarget.Qualifiers));
            }
            if ((!bNativeAlter || oRoutineSource.PackageOwner != oRoutineTarget.PackageOwner) && oRoutineTarget.PackageOwner != null)
            {
              iSB.AppendFormat(BlockInd.PackageOwner.ToString(), "{0}{1}PACKAGE OWNER {2}", Environment.NewLine, sTab, Quote(oRoutineTarget.PackageOwner));
            }
            if (!bNativeAlter || oRoutineSource.CurrentData != oRoutineTarget.CurrentData)
            {
              if (oRoutineTarget.CurrentData)
                iSB.AppendFormat(BlockInd.CurrData.ToString(), "{0}{1}CURRENT DATA YES", Environment.NewLine, sTab);
              else if (bNativeAlter)
                iSB.AppendFormat(BlockInd.CurrData.ToString(), "{0}{1}CURRENT DATA NO", Environment.NewLine, sTab);
            }
            if (!bNativeAlter || oRoutineSource.Degrees != oRoutineTarget.Degrees)
            {
              switch (oRoutineTarget.Degrees)
              {
                case CNS2Routine_ZOS.Degree.ANY:
                  iSB.AppendFormat(BlockInd.DegreeProp.ToString(), "{0}{1}DEGREE ANY", Environment.NewLine, sTab);
                  break;
                case CNS2Routine_ZOS.Degree.ONE:
                  if (bNativeAlter)
                    iSB.AppendFormat(BlockInd.DegreeProp.ToString(), "{0}{1}DEGREE 1", Environment.NewLine, sTab);
                  break;
              }
            }

            if (!bNativeAlter || oRoutineSource.DynamicRules != oRoutineTarget.DynamicRules)
            {
              switch (oRoutineTarget.DynamicRules)
              {
                case DynamicRulesInd.BIND:
                  iSB.AppendFormat(BlockInd.DynamRules.ToString(), "{0}{1}DYNAMICRULES BIND", Environment.NewLine, sTab);
                  break;
                case DynamicRulesInd.DEFINEBIND:
                  iSB.AppendFormat(BlockInd.DynamRules.ToString(), "{0}{1}DYNAMICRULES DEFINEBIND", Environment.NewLine, sTab);
                  break;
                case DynamicRulesInd.DEFINERUN:
                  iSB.AppendFormat(BlockInd.DynamRules.ToString(), "{0}{1}DYNAMICRULES DEFINERUN", Environment.NewLine, sTab);
                  break;
                case DynamicRulesInd.INVOKEBIND:
                  iSB.AppendFormat(BlockInd.DynamRules.ToString(), "{0}{1}DYNAMICRULES INVOKEBIND", Environment.NewLine, sTab);
                  break;
                case DynamicRulesInd.INVOKERUN:
                  iSB.AppendFormat(BlockInd.DynamRules.ToString(), "{0}{1}DYNAMICRULES INVOKERUN", Environment.NewLine, sTab);
                  break;
                case DynamicRulesInd.RUN:
                  if (bNativeAlter)
                    iSB.AppendFormat(BlockInd.DynamRules.ToString(), "{0}{1}DYNAMICRULES RUN", Environment.NewLine, sTab);
                  break;
              }
            }
            if (!bNativeAlter || oRoutineSource.AppEncode != oRoutineTarget.AppEncode)
            {
              if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreEncoding))
              {
                switch (oRoutineTarget.AppEncode)
                {
                  case CNS2Routine_ZOS.ApplicationEncoding.ASCII:
                    iSB.AppendFormat(BlockInd.AppEnc.ToString(), "{0}{1}APPLICATION ENCODING SCHEME ASCII", Environment.NewLine, sTab);
                    break;
                  case CNS2Routine_ZOS.ApplicationEncoding.EBCDIC:
                    iSB.AppendFormat(BlockInd.AppEnc.ToString(), "{0}{1}APPLICATION ENCODING SCHEME EBCDIC", Environment.NewLine, sTab);
                    break;
                  case CNS2Routine_ZOS.ApplicationEncoding.UNICODE:
                    iSB.AppendFormat(BlockInd.AppEnc.ToString(), "{0}{1}APPLICATION ENCODING SCHEME UNICODE", Environment.NewLine, sTab);
                    break;
                }
              }
            }
            if (!bNativeAlter || oRoutineSource.Explain != oRoutineTarget.Explain)
            {
              if (oRoutineTarget.Explain)
              {
                iSB.AppendFormat(BlockInd.ExplainProp.ToString(), "{0}{1}WITH EXPLAIN", Environment.NewLine, sTab);
              }
              else if (bNativeAlter)
              {
                iSB.AppendFormat(BlockInd.ExplainProp.ToString(), "{0}{1}WITHOUT EXPLAIN", Environment.NewLine, sTab);
              }
            }
            if (!bNativeAlter || oRoutineSource.ImmediateWrite != oRoutineTarget.ImmediateWrite)
            {
              switch (oRoutineTarget.ImmediateWrite)
              {
                case ImmedWriteInd.NO:
                  if (bNativeAlter)
                    iSB.AppendFormat(BlockInd.ImmedWriteProp.ToString(), "{0}{1}WITHOUT IMMEDIATE WRITE", Environment.NewLine, sTab);
                  break;
                case ImmedWriteInd.YES:
                  iSB.AppendFormat(BlockInd.ImmedWriteProp.ToString(), "{0}{1}WITH IMMEDIATE WRITE", Environment.NewLine, sTab);
                  break;
              }
            }
            if (!bNativeAlter || oRoutineSource.Isolation != oRoutineTarget.Isolation)
            {
              switch (oRoutineTarget.Isolation)
              {
                case IsolationInd.CS:
                  if (bNativeAlter)
                    iSB.AppendFormat(BlockInd.IsolationsProp.ToString(), "{0}{1}ISOLATION LEVEL CS", Environment.NewLine, sTab);
                  break;
                case IsolationInd.RR:
                  iSB.AppendFormat(BlockInd.IsolationsProp.ToString(), "{0}{1}ISOLATION LEVEL RR", Environment.NewLine, sTab);
                  break;
                case IsolationInd.RS:
                  iSB.AppendFormat(BlockInd.IsolationsProp.ToString(), "{0}{1}ISOLATION LEVEL RS", Environment.NewLine, sTab);
                  break;
                case IsolationInd.UR:
                  iSB.AppendFormat(BlockInd.IsolationsProp.ToString(), "{0}{1}ISOLATION LEVEL UR", Environment.NewLine, sTab);
                  break;
              }
            }
            if (!bNativeAlter || oRoutineSource.KeepDynamic != oRoutineTarget.KeepDynamic)
            {
              if (oRoutineTarget.KeepDynamic)
              {
                iSB.AppendFormat(BlockInd.KeepDynamProp.ToString(), "{0}{1}WITH KEEP DYNAMIC", Environment.NewLine, sTab);
              }
              else if (bNativeAlter)
              {
                iSB.AppendFormat(BlockInd.KeepDynamProp.ToString(), "{0}{1}WITHOUT KEEP DYNAMIC", Environment.NewLine, sTab);
              }
            }
            // OPTHINT '' for an empty hint; any other hint is single-quoted as stored.
            if ((!bNativeAlter || oRoutineSource.OptHint != oRoutineTarget.OptHint) && oRoutineTarget.OptHint != null)
            {
              if (string.Compare(oRoutineTarget.OptHint, string.Empty) == 0)
              {
                iSB.AppendFormat(BlockInd.OphintProp.ToString(), "{0}{1}OPTHINT ''", Environment.NewLine, sTab);
              }
              else
              {
                iSB.AppendFormat(BlockInd.OphintProp.ToString(), "{0}{1}OPTHINT '{2}'", Environment.NewLine, sTab, oRoutineTarget.OptHint);
              }
            }
            // SQL PATH writes a non-empty path as stored; in alter form an empty path becomes SQL
            // PATH DEFAULT.
            if ((!bNativeAlter || oRoutineSource.SqlPath != oRoutineTarget.SqlPath) && oRoutineTarget.SqlPath != null)
            {
              if (!string.IsNullOrEmpty(oRoutineTarget.SqlPath))
              {
                iSB.AppendFormat(BlockInd.SqlPathProp.ToString(), "{0}{1}SQL PATH {2}", Environment.NewLine, sTab, oRoutineTarget.SqlPath);
              }
              else if (bNativeAlter)
              {
                iSB.AppendFormat(BlockInd.SqlPathProp.ToString(), "{0}{1}SQL PATH DEFAULT", Environment.NewLine, sTab);
              }
            }
            if (!bNativeAlter || oRoutineSource.ReleaseAt != oRoutineTarget.ReleaseAt)
            {
              switch (oRoutineTarget.ReleaseAt)
              {
                case DB2ZOSEnvironment.ReleaseInd.COMMIT:
                  if (bNativeAlter)
                    iSB.AppendFormat(BlockInd.RelAt.ToString(), "{0}{1}RELEASE AT COMMIT", Environment.NewLine, sTab);
                  break;
                case DB2ZOSEnvironment.ReleaseInd.DEALLOCATE:
                  iSB.AppendFormat(BlockInd.RelAt.ToString(), "{0}{1}RELEASE AT DEALLOCATE", Environment.NewLine, sTab);
                  break;
              }
            }
            if (!bNativeAlter || oRoutineSource.Reopt != oRoutineTarget.Reopt)
            {
              switch (oRoutineTarget.Reopt)
              {
                case ReoptVarInd.ALWAYS:
                  iSB.AppendFormat(BlockInd.ReoptsProp.ToString(), "{0}{1}REOPT ALWAYS", Environment.NewLine, sTab);
                  break;
                case ReoptVarInd.NONE:
                  iSB.AppendFormat(BlockInd.ReoptsProp.ToString(), "{0}{1}REOPT NONE", Environment.NewLine, sTab);
                  break;
                case ReoptVarInd.ONCE:
                  iSB.AppendFormat(BlockInd.ReoptsProp.ToString(), "{0}{1}REOPT ONCE", Environment.NewLine, sTab);
                  break;
              }
            }
            if (!bNativeAlter || oRoutineSource.ValidateOnBind != oRoutineTarget.ValidateOnBind)
            {
              if (oRoutineTarget.ValidateOnBind)
                iSB.AppendFormat(BlockInd.ValidateProp.ToString(), "{0}{1}VALIDATE BIND", Environment.NewLine, sTab);
              else if (bNativeAlter)
                iSB.AppendFormat(BlockInd.ValidateProp.ToString(), "{0}{1}VALIDATE RUN", Environment.NewLine, sTab);
            }
            // Rounding modes map to DEC_ROUND_ names, e.g. HALF_EVEN gives ROUNDING
            // DEC_ROUND_HALF_EVEN.
            if (!bNativeAlter || oRoutineSource.Roundings != oRoutineTarget.Roundings)
            {
              switch (oRoutineTarget.Roundings)
              {
                case Rounding.CEILING:
                  iSB.AppendFormat(BlockInd.RoundProp.ToString(), "{0}{1}ROUNDING DEC_ROUND_CEILING", Environment.NewLine, sTab);
                  break;
                case Rounding.DOWN:
                  iSB.AppendFormat(BlockInd.RoundProp.ToString(), "{0}{1}ROUNDING DEC_ROUND_DOWN", Environment.NewLine, sTab);
                  break;
                case Rounding.FLOOR:
                  iSB.AppendFormat(BlockInd.RoundProp.ToString(), "{0}{1}ROUNDING DEC_ROUND_FLOOR", Environment.NewLine, sTab);
                  break;
                case Rounding.HALF_DOWN:
                  iSB.AppendFormat(BlockInd.RoundProp.ToString(), "{0}{1}ROUNDING DEC_ROUND_HALF_DOWN", Environment.NewLine, sTab);
                  break;
                case Rounding.HALF_EVEN:
                  iSB.AppendFormat(BlockInd.RoundProp.ToString(), "{0}{1}ROUNDING DEC_ROUND_HALF_EVEN", Environment.NewLine, sTab);
                  break;
                case Rounding.HALF_UP:
                  iSB.AppendFormat(BlockInd.RoundProp.ToString(), "{0}{1}ROUNDING DEC_ROUND_HALF_UP", Environment.NewLine, sTab);
                  break;
                case Rounding.UP:
                  iSB.AppendFormat(BlockInd.RoundProp.ToString(), "{0}{1}ROUNDING DEC_ROUND_UP", Environment.NewLine, sTab);
                  break;
              }
            }
            if (!bNativeAlter || oRoutineSource.DateFormat != oRoutineTarget.DateFormat)
            {
              switch (oRoutineTarget.DateFormat)
              {
                case CNS2Routine_ZOS.DateTimeFormat.EUR:
                  iSB.AppendFormat(BlockInd.DateProp.ToString(), "{0}{1}DATE FORMAT EUR", Environment.NewLine, sTab);
                  break;
                case CNS2Routine_ZOS.DateTimeFormat.ISO:
                  iSB.AppendFormat(BlockInd.DateProp.ToString(), "{0}{1}DATE FORMAT ISO", Environment.NewLine, sTab);
                  break;
                case CNS2Routine_ZOS.DateTimeFormat.JIS:
                  iSB.AppendFormat(BlockInd.DateProp.ToString(), "{0}{1}DATE FORMAT JIS", Environment.NewLine, sTab);
                  break;
                case CNS2Routine_ZOS.DateTimeFormat.LOCAL:
                  iSB.AppendFormat(BlockInd.DateProp.ToString(), "{0}{1}DATE FORMAT LOCAL", Environment.NewLine, sTab);
                  break;
                case CNS2Routine_ZOS.DateTimeFormat.USA:
                  iSB.AppendFormat(BlockInd.DateProp.ToString(), "{0}{1}DATE FORMAT USA", Environment.NewLine, sTab);
                  break;
              }
            }
            // DECIMAL(x) needs a value on the target; alter form writes it when the source had
            // none or a different one.
            if (!string.IsNullOrEmpty(oRoutineTarget.Decimals))
            {
              if (!bNativeAlter || (string.IsNullOrEmpty(oRoutineSource.Decimals) || oRoutineSource.Decimals != oRoutineTarget.Decimals))
              {
                iSB.AppendFormat(BlockInd.DecimalProp.ToString(), "{0}{1}DECIMAL({2})", Environment.NewLine, sTab, oRoutineTarget.Decimals);
              }
            }
            if (!bNativeAlter || oRoutineSource.UpdateClauses != oRoutineTarget.UpdateClauses)
            {
              switch (oRoutineTarget.UpdateClauses)
              {
                case CNS2Routine_ZOS.UpdateClause.OPTIONAL:
                  iSB.AppendFormat(BlockInd.UpdClause.ToString(), "{0}{1}FOR UPDATE CLAUSE OPTIONAL", Environment.NewLine, sTab);
                  break;
                case CNS2Routine_ZOS.UpdateClause.REQUIRED:
                  if (bNativeAlter)
                    iSB.AppendFormat(BlockInd.UpdClause.ToString(), "{0}{1}FOR UPDATE CLAUSE REQUIRED", Environment.NewLine, sTab);
                  break;
              }
            }
            if (!bNativeAlter || oRoutineSource.TimeFormat != oRoutineTarget.TimeFormat)
            {
              switch (oRoutineTarget.TimeFormat)
              {
                case CNS2Routine_ZOS.DateTimeFormat.EUR:
                  iSB.AppendFormat(BlockInd.TimeProp.ToString(), "{0}{1}TIME FORMAT EUR", Environment.NewLine, sTab);
                  break;
                case CNS2Routine_ZOS.DateTimeFormat.ISO:
                  iSB.AppendFormat(BlockInd.TimeProp.ToString(), "{0}{1}TIME FORMAT ISO", Environment.NewLine, sTab);
                  break;
                case CNS2Routine_ZOS.DateTimeFormat.JIS:
                  iSB.AppendFormat(BlockInd.TimeProp.ToString(), "{0}{1}TIME FORMAT JIS", Environment.NewLine, sTab);
                  break;
                case CNS2Routine_ZOS.DateTimeFormat.LOCAL:
                  iSB.AppendFormat(BlockInd.TimeProp.ToString(), "{0}{1}TIME FORMAT LOCAL", Environment.NewLine, sTab);
                  break;
                case CNS2Routine_ZOS.DateTimeFormat.USA:
                  iSB.AppendFormat(BlockInd.TimeProp.ToString(), "{0}{1}TIME FORMAT USA", Environment.NewLine, sTab);
                  break;
              }
            }
            // CONCURRENT ACCESS RESOLUTION, GET_ACCEL_ARCHIVE and QUERY ACCELERATION print the
            // matching keyword; enum values not listed write nothing.
            if (!bNativeAlter || oRoutineSource.ConcurrentAccessResolution != oRoutineTarget.ConcurrentAccessResolution)
            {
              var carName = "CONCURRENT ACCESS RESOLUTION";
              switch (oRoutineTarget.ConcurrentAccessResolution)
              {
                case ConcurrentAccessResolutionInd.USE_CURRENTLY_COMMITED:
                  iSB.AppendFormat(BlockInd.ConcurrentAccessResProp.ToString(), "{0}{1}{2} USE CURRENTLY COMMITTED", Environment.NewLine, sTab, carName);
                  break;
                case ConcurrentAccessResolutionInd.WAIT_FOR_OUTCOME:
                  iSB.AppendFormat(BlockInd.ConcurrentAccessResProp.ToString(), "{0}{1}{2} WAIT FOR OUTCOME", Environment.NewLine, sTab, carName);
                  break;
              }
            }
            if (!bNativeAlter || oRoutineSource.GetAccelArchive != oRoutineTarget.GetAccelArchive)
            {
              var gaaName = "GET_ACCEL_ARCHIVE";
              switch (oRoutineTarget.GetAccelArchive)
              {
                case GetAccelArchiveInd.No:
                  iSB.AppendFormat(BlockInd.GetAccelArchProp.ToString(), "{0}{1}{2} NO", Environment.NewLine, sTab, gaaName);
                  break;
                case GetAccelArchiveInd.Yes:
                  iSB.AppendFormat(BlockInd.GetAccelArchProp.ToString(), "{0}{1}{2} YES", Environment.NewLine, sTab, gaaName);
                  break;
              }
            }
            if (!bNativeAlter || oRoutineSource.QueryAcceleration != oRoutineTarget.QueryAcceleration)
            {
              var qaName = "QUERY ACCELERATION";
              switch (oRoutineTarget.QueryAcceleration)
              {
                case QueryAccelerationInd.None:
                  iSB.AppendFormat(BlockInd.QueryAccelerationProp.ToString(), "{0}{1}{2} NONE", Environment.NewLine, sTab, qaName);
                  break;
                case QueryAccelerationInd.Enable:
                  iSB.AppendFormat(BlockInd.QueryAccelerationProp.ToString(), "{0}{1}{2} ENABLE", Environment.NewLine, sTab, qaName);
                  break;
                case QueryAccelerationInd.EnableWithFailback:
                  iSB.AppendFormat(BlockInd.QueryAccelerationProp.ToString(), "{0}{1}{2} ENABLE WITH FAILBACK", Environment.NewLine, sTab, qaName);
                  break;
                case QueryAccelerationInd.Eligible:
                  iSB.AppendFormat(BlockInd.QueryAccelerationProp.ToString(), "{0}{1}{2} ELIGIBLE", Environment.NewLine, sTab, qaName);
                  break;
                case QueryAccelerationInd.All:
                  iSB.AppendFormat(BlockInd.QueryAccelerationProp.ToString(), "{0}{1}{2} ALL", Environment.NewLine, sTab, qaName);
                  break;
              }
            }
          }
        }

        // On version 11+, native procedures and scalar functions may get BUSINESS_TIME,
        // SYSTEM_TIME and ARCHIVE SENSITIVE YES or NO, for functions only when not external, not
        // inline and having a body; APPLCOMPAT appears when known, in alter form only when
        // changed. These lines are appended with no block key.
        if (verTrue.Major >= 11)
        {
          if ((oRoutineTarget.Native && oRoutineTarget.ItemType == SQLObject.Procedure) || (oRoutineTarget.ItemType == SQLObject.Function && oRoutineTarget.FunctionType == CNS2Routine.FunctionTypeInd.Scalar))
          {
            Func<bool, string> getYesNo = b => b ? "YES" : "NO";

            if ((oRoutineTarget.ItemType == SQLObject.Function && oRoutineTarget.Origin != CNS2Routine.OriginInd.UserDefinedExternal && !bIsPLSQLBody && !string.IsNullOrEmpty(oRoutineTarget.Body)) || oRoutineTarget.ItemType != SQLObject.Function)
            {
              if (!bNativeAlter || (bNativeAlter && oRoutineSource.BusinessTimeSensitive != oRoutineTarget.BusinessTimeSensitive))
              {
                iSB.AppendFormat(null, $"{Environment.NewLine}{sTab}BUSINESS_TIME SENSITIVE {getYesNo(oRoutineTarget.BusinessTimeSensitive)}");
              }
              if (!bNativeAlter || (bNativeAlter && oRoutineSource.SystemTimeSensitive != oRoutineTarget.SystemTimeSensitive))
              {
                iSB.AppendFormat(null, $"{Environment.NewLine}{sTab}SYSTEM_TIME SENSITIVE {getYesNo(oRoutineTarget.SystemTimeSensitive)}");
              }
              if (!bNativeAlter || (bNativeAlter && oRoutineSource.ArchiveSensitive != oRoutineTarget.ArchiveSensitive))
              {
                iSB.AppendFormat(null, $"{Environment.NewLine}{sTab}ARCHIVE SENSITIVE {getYesNo(oRoutineTarget.ArchiveSensitive)}");
              }
            }

            if ((!bNativeAlter && oRoutineTarget.ApplCompat != CNS2Routine_ZOS.CompatibilityLevel.Unknown)
              || (bNativeAlter && oRoutineSource.ApplCompat != oRoutineTarget.ApplCompat && oRoutineTarget.ApplCompat != CNS2Routine_ZOS.CompatibilityLevel.Unknown))
            {
              iSB.AppendFormat(null, $"{Environment.NewLine}{sTab}APPLCOMPAT {oRoutineTarget.ApplCompat.ToString()}");
            }
          }
        }

        // Version 12+ scalar functions write CONCENTRATE STATEMENTS OFF or WITH LITERALS; other
        // values write nothing.
        if (verTrue.Major >= 12 && bIsScalarFn)
        {
          if ((!bNativeAlter || oRoutineSource.ConcentrateStatements != oRoutineTarget.ConcentrateStatements
                  ))
          {
            var carName = "CONCENTRATE STATEMENTS";
            switch (oRoutineTarget.ConcentrateStatements)
            {
              case ConcentrateStatementsInd.Off:
                iSB.AppendFormat(BlockInd.ConcentrateStatementsProp.ToString(), "{0}{1}{2} OFF", Environment.NewLine, sTab, carName);
                break;
              case ConcentrateStatementsInd.WithLiterals:
                iSB.AppendFormat(BlockInd.ConcentrateStatementsProp.ToString(), "{0}{1}{2} WITH LITERALS", Environment.NewLine, sTab, carName);
                break;
            }
          }
        }

        // SECURED or NOT SECURED for non-sourced z/OS functions when the execute server is version
        // 10 or later; alter form only when it changed.
        if ((oRoutineTarget is CNS2Function_ZOS) && !oRoutineTarget.Sourced && RootManager.ServerForExecute.Connection.ServerVersion.Major >= 10)
        {
          if (!bNativeAlter || (oRoutineSource.Secured != oRoutineTarget.Secured))
          {
            iSB.AppendFormat(BlockInd.Secured.ToString(), "{0}{1}{2}SECURED", Environment.NewLine, sTab, oRoutineTarget.Secured ? "" : "NOT ");

          }
        }
      }

      // Termination is skipped only for an alter of a native routine whose source and target
      // versions differ. Otherwise a statement with nothing after its header is rolled back to the
      // checkpoint taken before it, which also removes any DSNTPSMP prefix; AddCommitAction adds a
      // comma and line break; and the delimiter is added for routines without a body that are not
      // SQL or are being altered, and for sourced or system routines. The remaining cases are left
      // open for the caller's body.
      if (!bNativeAlter || !oRoutineTarget.Native || oRoutineTarget.Version == oRoutineSource.Version)
      {
        if (startNoReturnBlock == iSB.BuiltScript.Length)
        {
          iSB.Checkpoint();
          iSB.Rollback(checkpointIndex);
        }
        else if (iSB.IsModifierPresent(ScriptModifier.AddCommitAction))
        {
          iSB.Append(",\r\n");
        }
        else if ((string.IsNullOrEmpty(oRoutineTarget.Body) && (oRoutineTarget.Language != CNS2Routine.LanguageInd.SQL || bNativeAlter)) || (oRoutineTarget.Sourced || oRoutineTarget.SystemFunction))
        {
          iSB.Append(StatementDelimiter);
        }
      }
      return iSB;
    }

    /// <summary>
    /// Set by ScriptAlter_ZOS before it calls ScriptSpecification_ZOS. ScriptSpecification_ZOS
    /// clears it once read, so it does not carry over to later calls on this pair.
    /// </summary>
    private bool autonomousChange = false;

    /// <summary>
    /// Reads the version list of a NATIVE SQL procedure and marks whether the target version is the active one
    /// </summary>
    private void CheckNativeTargetActiveStatus(CNS2Connection targetConnection, CNS2Routine_ZOS oRoutineTarget)
    {
      // Set before the lookup, so it is not repeated even when the lookup throws.
      m_bNativeTargetActiveStatusChecked = true;
      var native_SQLversions = targetConnection.GetListVersions(SQLObject.Procedure, oRoutineTarget.FullID);
      // No version rows means the target is treated as active; otherwise it is active when its
      // version equals that of the first row returned, e.g. rows V3 and V2 with a target version
      // V2 give false.
      if (native_SQLversions.Count <= 0)
      {
        oRoutineTarget.Active = true;
      }
      else
      {
        var versionTarget = native_SQLversions[0];
        oRoutineTarget.Active = versionTarget.Version == oRoutineTarget.Version;
      }
    }

    /// <summary>
    /// Formats the UDB parameter list (or aggregate state variables) in one of three modes. Alter
    /// form for routines sourced on both sides with a 9.5+ target writes only parameters whose data
    /// type changed, as ALTER PARAMETER ... SET DATA TYPE, and sets bIfChangedDataType; create form
    /// writes mode, name and type with anchors, defaults and definitions; other alters write types
    /// only. Parameters are matched to the source by sequence number.
    /// </summary>
    private string FormatParameters(NodeCollection oRoutineTargetParameters, NodeCollection oRoutineSourceParameters, CNS2Routine_UDB oRoutineTarget, CNS2Routine_UDB oRoutineSource, bool bNativeAlter, CNSVersion versionTrue, ref bool bIfChangedDataType, string sSchemaName, SQLObject sqlRoutineType, bool IsV97, int nIndentation)
    {
      string result = string.Empty;
      string[] parameters = new string[oRoutineTargetParameters.Count];
      int i = -1;
      foreach (CNS2Parameter oParameter in oRoutineTargetParameters)
      {
        i++;
        CNS2Parameter oParameterInitial = null;
        if (oRoutineSource != null && oRoutineSourceParameters.Count > 0)
        {

          // SingleOrDefault gives null when the source has no parameter with this SeqNo and throws
          // when two share it.
          oParameterInitial = oRoutineSourceParameters.Cast<CNS2Parameter>().SingleOrDefault(c => c.SeqNo == oParameter.SeqNo);
        }


        StringBuilder sbParameter = new StringBuilder();
        // in 9.5 migration, parameters to procedures and UDF's do changes across
        QuotingTypeInd quotingType = (QuotingTypeInd)RootManager.PLSettings.GetOption(PlOptionIdx.QuotingType);
        if (bNativeAlter && oRoutineSource != null && oRoutineTarget.Sourced && oRoutineSource.Sourced && versionTrue >= CNSVersion.V9_5)
        {
          // Only parameters whose data type differs get an entry; the others stay null in the
          // array and are skipped later.
          if (oParameterInitial != null && !AreDatatypesEqual(oParameterInitial.Datatype, oParameter.Datatype))
          {
            bIfChangedDataType = true;
            sbParameter.AppendFormat("\tALTER PARAMETER {0}\r", Quote(oParameter.Name));
            sbParameter.AppendFormat("\t\tSET DATA TYPE {0}", oParameter.Datatype.Definition(sSchemaName, this.GetQuotingType()) + oParameter.Definition());
            parameters[i] = sbParameter.ToString();
          }
        }
        else if (!bNativeAlter)
        {
          // The mode keyword comes first for non-PL/SQL procedures and for 9.7 scalar functions in
          // C, or of unknown language with a known parameter mode.
          if (!oRoutineTarget.PLSQL && ((sqlRoutineType == SQLObject.Procedure) || (
            IsV97 && sqlRoutineType == SQLObject.Function && oRoutineTarget.FunctionType == CNS2Routine.FunctionTypeInd.Scalar && ((oRoutineTarget.Language == CNS2Routine.LanguageInd.Unknown && oParameter.Type != CNS2Parameter.ParmTypeInd.Unknown) || oRoutineTarget.Language == CNS2Routine.LanguageInd.C))))
          {
            sbParameter.AppendFormat("{0} ", oParameter.Type);
          }
          if (!CNS2Node.IsFakeName(oParameter.Name))
            sbParameter.Append(Quote(oParameter.Name));


          // PL/SQL puts the mode after the name and spells INOUT as IN OUT, e.g. the name, then IN
          // OUT, then the type.
          if (oRoutineTarget.PLSQL)
            sbParameter.AppendFormat(" {0}",
                                     oParameter.Type == CNS2Parameter.ParmTypeInd.INOUT ? "IN OUT" : oParameter.Type.ToString());

          // A tab separates name and type when there are several parameters, a single space when
          // there is one.
          sbParameter.Append(oRoutineTargetParameters.Count > 1 ? "\t" : " ");
        }
        else if (oRoutineSource != null)
        {
          // Non-sourced alter writes type and definition only; result is recomputed on every pass
          // and again after the loop.
          sbParameter.Append(oParameter.Datatype.Definition(sSchemaName, GetQuotingType() ) + oParameter.Definition());
          parameters[i] = sbParameter.ToString();
          result = CNSTextHelper.PrintList(parameters, nIndentation + 2);
        }

        if (!bNativeAlter)
        {
          // An anchored parameter writes ANCHOR DATA TYPE TO <object>, with ROW OF before the
          // object for row anchors, instead of its own type.
          if (oParameter is CNS2Parameter_UDB && ((CNS2Parameter_UDB)oParameter).AnchoredType != CNS2Parameter_UDB.ParmAnchoredInd.Unknown)
          {
            sbParameter.Append(" ANCHOR DATA TYPE TO ");
            if (((CNS2Parameter_UDB)oParameter).AnchoredType == CNS2Parameter_UDB.ParmAnchoredInd.ROW)
            {
              sbParameter.Append("ROW OF ");
            }
            sbParameter.Append(((CNS2Parameter_UDB)oParameter).AnchoredTo.ScriptFullName(quotingType));
          }
          else
          {
            sbParameter.Append(oParameter.Datatype.Definition(sSchemaName, this.GetQuotingType()));
          }
          // DEFAULT values are written only for 9.7 targets.
          if (!string.IsNullOrEmpty(oParameter.DataDefault) && IsV97)
          {
            sbParameter.Append(" DEFAULT " + oParameter.DataDefault);
          }
          sbParameter.Append(oParameter.Definition());
          parameters[i] = sbParameter.ToString();
        }
      }

      // Changed types are joined one per line with a tab indent, skipping unchanged (null)
      // entries; with parameters 1 and 3 changed the result has two ALTER PARAMETER lines.
      if (bIfChangedDataType)
      {
        foreach (var i_equiv in parameters)
        {
          if (!string.IsNullOrEmpty(i_equiv))
          {
            result += Environment.NewLine + "\t" + i_equiv;
          }
        }
      }
      else if (oRoutineTargetParameters.Count > 0 || !oRoutineTarget.PLSQL)
      {
        // Otherwise PrintList lays out all entries; a PL/SQL routine without parameters keeps the
        // empty string.
        result = CNSTextHelper.PrintList(parameters, nIndentation + 2);
      }

      return result;
    }

    /// <summary>
    /// Returns whether the pair cannot be synchronized by ALTER alone. Same and NoData statuses
    /// return false, and a pair with one side missing returns true. For a changed pair it checks,
    /// in order, the SQL-language mix, result columns, sourced state, names, return type and
    /// parameters, then server-specific rules; a pair type other than both z/OS or both UDB ends in
    /// true.
    /// </summary>
    public override bool RecreateNeedToAlter(bool bDirection)
    {
      CompareStatus status = GetCompareStatus();
      switch (status) 
      {
        case CompareStatus.Same:
        case CompareStatus.NoData:
          return false;
        case CompareStatus.SourceExists:
        case CompareStatus.TargetExists:
          return true;
        case CompareStatus.Changed:

          // Trace messages are written only in the Alter manage mode.
          bool debugLoggingEnabled = RootManager.ManageMode == ManageModeInd.Alter;

          // Becomes true when only parameter types of sourced routines on 9.5+ servers differ,
          // which ALTER PARAMETER can handle; the UDB branch then ignores the parameter
          // difference.
          bool returnValue = false;

          CNS2Routine oRoutineSource = NodeFirst;
          CNS2Routine oRoutineTarget = NodeSecond;
          // SQLBodied
          if ((oRoutineSource.Language == CNS2Routine.LanguageInd.SQL) ^ (oRoutineTarget.Language == CNS2Routine.LanguageInd.SQL))
          {
            if (debugLoggingEnabled)
            {
              RootManager.PLLogger.LogTrace(string.Format("Routine {0}. Recreation needed to alter: {1}.", this.GetFriendlyName(), "one of routines is SQL, and one is not"));
            }
            return true;
          }
          // parameters
          if (Columns.GetCompareStatus() != CompareStatus.Same)
          {
            if (debugLoggingEnabled)
            {
              RootManager.PLLogger.LogTrace(string.Format("Routine {0}. Recreation needed to alter: {1}.", this.GetFriendlyName(), "columns collections are different"));
            }
            return true;
          }
          // sourced flag
          if (oRoutineSource.Sourced != oRoutineTarget.Sourced || oRoutineSource.SourceRoutine != oRoutineTarget.SourceRoutine)
          {
            if (debugLoggingEnabled)
            {
              RootManager.PLLogger.LogTrace(string.Format("Routine {0}. Recreation needed to alter: {1}.", this.GetFriendlyName(), "one of routines is source-based, or source functions are different"));
            }
            return true;
          }
          // need recreate
          if (DifferentSpecificName())
          {
            if (debugLoggingEnabled)
            {
              RootManager.PLLogger.LogTrace(string.Format("Routine {0}. Recreation needed to alter: {1}.", this.GetFriendlyName(), "specific names are different"));
            }
            return true;
          }
          // datatype 
          if (!AreDatatypesEqual(oRoutineSource.ReturnType.Datatype, oRoutineTarget.ReturnType.Datatype))
          {
            if (debugLoggingEnabled)
            {
              RootManager.PLLogger.LogTrace(string.Format("Routine {0}. Recreation needed to alter: {1}.", this.GetFriendlyName(), "routines return data types are different"));
            }
            return true;
          }
          // parameters
          if (Parameters.GetCompareStatus() != CompareStatus.Same)
          {
            // Both sides sourced on 9.5+ with equal parameter counts: different names in order
            // means a parameter was added or dropped, so recreate; the same names mean only types
            // changed, and processing continues with returnValue set. Any other parameter
            // difference forces recreation.
            if (oRoutineSource.Sourced && oRoutineTarget.Sourced && (CNSVersion)oRoutineSource.Connection.ServerVersion >= CNSVersion.V9_5 && (CNSVersion)oRoutineTarget.Connection.ServerVersion >= CNSVersion.V9_5 && oRoutineSource.Parameters.Count == oRoutineTarget.Parameters.Count)
            {
              if (!oRoutineSource.Parameters.Select(id => ((INamedObject)id).Name).SequenceEqual(oRoutineTarget.Parameters.Select(id => ((INamedObject)id).Name)))
              {
                // add or drop
                if (debugLoggingEnabled)
                {
                  RootManager.PLLogger.LogTrace(string.Format("Routine {0}. Recreation needed to alter: {1}.", this.GetFriendlyName(), "parameters collections are different"));
                }
                return true;
              }
              // can alter parameter
              if (debugLoggingEnabled)
              {
                RootManager.PLLogger.LogTrace(string.Format("Routine {0}. Recreation not needed to alter, cause server higher than 9.0: {1}.", this.GetFriendlyName(), "parameters collections are different"));
              }
              returnValue = true;
            }
            else
            {
              if (debugLoggingEnabled)
              {
                RootManager.PLLogger.LogTrace(string.Format("Routine {0}. Recreation needed to alter: {1}.", this.GetFriendlyName(), "parameters collections are different"));
              }
              return true;
            }
          }
          // type sensitive changes
          switch (PairServType)
          {
            case CNSPair.PairServerTypeInd.BothZOS:
              CNS2Routine_ZOS oNodeFirst = (CNS2Routine_ZOS)NodeFirst;
              CNS2Routine_ZOS oNodeSecond = (CNS2Routine_ZOS)NodeSecond;

              // ^ binds tighter than &&, so this is true when the first routine's language is
              // unknown and exactly one side is native.
              if (oNodeFirst.Language == CNS2Routine.LanguageInd.Unknown && oNodeFirst.Native ^ oNodeSecond.Native)
              {
                if (debugLoggingEnabled)
                {
                  RootManager.PLLogger.LogTrace(string.Format("Routine {0}. Recreation needed to alter: {1}.", this.GetFriendlyName(), "mix of external and native SQL procedures"));
                }
                return true;
              }

              // native SQL routines
              if (oNodeFirst.Native)
              {
                // Native routines stop here: recreation exactly when zOSNativeSQLDropRequired
                // holds; none of the following checks apply to them.
                if (zOSNativeSQLDropRequired(bDirection))
                {
                  return true;
                }

                return false;
              }
              else
              {
                if (Parameters.GetCompareStatus() != CompareStatus.Same)
                {
                  if (debugLoggingEnabled)
                  {
                    RootManager.PLLogger.LogTrace(string.Format("Routine {0}. Recreation needed to alter: {1}.", this.GetFriendlyName(), "diferent parameters"));
                  }
                  return true;
                }

                // Return shape differences force recreation: result columns, locator flag,
                // return-type encoding (unless ignored) and cast-from type.
                if (Columns.GetCompareStatus() != CompareStatus.Same 
                  || oNodeFirst.ReturnType.AsLocator != oNodeSecond.ReturnType.AsLocator
                  || ((oNodeFirst.ReturnType as CNS2Parameter_ZOS).Encoding != (oNodeSecond.ReturnType as CNS2Parameter_ZOS).Encoding && !this.RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreEncoding))
                  || !this.AreDatatypesEqual( oNodeFirst.ReturnTypeCastFrom.Datatype, oNodeSecond.ReturnTypeCastFrom.Datatype)
                  )
                {
                  if (debugLoggingEnabled)
                  {
                    RootManager.PLLogger.LogTrace(string.Format("Routine {0}. Recreation needed to alter: {1}.", this.GetFriendlyName(), "return types parameters are different"));
                  }
                  return true;
                }
                // That's not altered through statement
                if (oNodeFirst.Fenced != oNodeSecond.Fenced)
                {
                  if (debugLoggingEnabled)
                  {
                    RootManager.PLLogger.LogTrace(string.Format("Routine {0}. Recreation needed to alter: {1}.", this.GetFriendlyName(), "FENCED properties are different"));
                  }
                  return true;
                }
                // DifferentParameterCCSIDs falls back to parameter encodings when PARAMETER CCSID
                // is unset; a difference counts only when IgnoreEncoding is off.
                if (DifferentParameterCCSIDs( oNodeFirst, oNodeSecond))
                {
                  if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreEncoding))
                  {
                    if (debugLoggingEnabled)
                    {
                      RootManager.PLLogger.LogTrace(string.Format("Routine {0}. Recreation needed to alter: {1}.", this.GetFriendlyName(), "PARAMETER CCSID values are different"));
                    }
                    return true;
                  }
                }
                if (DifferentParameterVarchar(oNodeFirst, oNodeSecond))
                {
                  if (debugLoggingEnabled)
                  {
                    RootManager.PLLogger.LogTrace(string.Format("Routine {0}. Recreation needed to alter: {1}.", this.GetFriendlyName(), "PARAMETER VARCHAR values are different"));
                  }
                  return true;
                }
                // Moving away from DISABLE DEBUG MODE forces recreation, with bDirection picking
                // which side must hold DISABLE, e.g. with bDirection true a first routine with
                // DISABLE and a second with ALLOW returns true.
                if (bDirection && oNodeFirst.DebugMode == CNS2Routine_ZOS.DebugModeInd.DISABLE && oNodeSecond.DebugMode != CNS2Routine_ZOS.DebugModeInd.DISABLE
                  || !bDirection && oNodeSecond.DebugMode == CNS2Routine_ZOS.DebugModeInd.DISABLE && oNodeFirst.DebugMode != CNS2Routine_ZOS.DebugModeInd.DISABLE)
                {
                  if (debugLoggingEnabled)
                  {
                    RootManager.PLLogger.LogTrace(string.Format("Routine {0}. Recreation needed to alter: {1}.", this.GetFriendlyName(), "Going from DISABLE to ALLOW/DISALLOW DEBUG MODE"));
                  }
                  return true;
                }
                //If BODY differs, we will need to recreate
                if (!m_bBodiesEqual)
                {
                  // A body difference forces recreation only when the second routine is flagged
                  // RecreateOnDifferentSqlBody and is not an external procedure.
                  if (oNodeSecond.Origin != CNS2Routine.OriginInd.UserDefinedExternal || oNodeSecond.ItemType != SQLObject.Procedure)
                  {
                    if (oNodeSecond.RecreateOnDifferentSqlBody)
                    {
                      if (debugLoggingEnabled)
                      {
                        RootManager.PLLogger.LogTrace(string.Format("Routine {0}. Recreation needed to alter: {1}.", this.GetFriendlyName(), "routines bodies are different"));
                      }
                      return true;
                    }
                  }
                }

                return false;
              }
            case CNSPair.PairServerTypeInd.BothUDB:
              CNS2Routine_UDB oRoutineUDBSource = (CNS2Routine_UDB)NodeFirst;
              CNS2Routine_UDB oRoutineUDBTarget = (CNS2Routine_UDB)NodeSecond;

              // Any PL/SQL routine is recreated, as is a pair where only one side is PL/SQL.
              if (oRoutineUDBSource.PLSQL != oRoutineUDBTarget.PLSQL)
              {
                if (debugLoggingEnabled)
                {
                  RootManager.PLLogger.LogTrace(string.Format("Routine {0}. Recreation needed to alter: {1}.", this.GetFriendlyName(), "one of routines is PL/SQL"));
                }
                return true;
              }
              if (oRoutineUDBSource.PLSQL)
              {
                if (debugLoggingEnabled)
                {
                  RootManager.PLLogger.LogTrace(string.Format("Routine {0}. Recreation needed to alter: {1}.", this.GetFriendlyName(), "alter not supported for PL/SQL routines"));
                }
                return true;
              }
              if (oRoutineUDBSource.Sourced != oRoutineUDBTarget.Sourced || oRoutineUDBSource.SourceRoutine != oRoutineUDBTarget.SourceRoutine)
              {
                if (debugLoggingEnabled)
                {
                  RootManager.PLLogger.LogTrace(string.Format("Routine {0}. Recreation needed to alter: {1}.", this.GetFriendlyName(), "one of routines is source-based, or source procedures are different"));
                }
                return true;
              }
              // A parameter difference not cleared by the 9.5+ sourced check, or a column
              // difference, forces recreation.
              if (Parameters.GetCompareStatus() != CompareStatus.Same && !returnValue)
              {
                return true;
              }
              if (Columns.GetCompareStatus() != CompareStatus.Same)
              {
                return true;
              }
              // EXTERNAL ACTION differences force recreation for non-procedures and for sourced
              // procedures.
              if (oRoutineUDBSource.ItemType != SQLObject.Procedure || oRoutineUDBSource.Sourced)
                if (oRoutineUDBSource.HasExternalAction != oRoutineUDBTarget.HasExternalAction)
                {
                  return true;
                }

              // All listed properties must match for ALTER to be possible; any mismatch falls to
              // the final return true of this case.
              if (oRoutineUDBSource.Language == oRoutineUDBTarget.Language &&
                  oRoutineUDBSource.DynamicResSets == oRoutineUDBTarget.DynamicResSets &&
                  oRoutineUDBSource.FunctionType == oRoutineUDBTarget.FunctionType &&
                  oRoutineUDBSource.Deterministic == oRoutineUDBTarget.Deterministic &&
                  oRoutineUDBSource.SqlDataAccess == oRoutineUDBTarget.SqlDataAccess &&
                  oRoutineUDBSource.NullCall == oRoutineUDBTarget.NullCall &&
                  oRoutineUDBSource.InheritSpecialRegisters == oRoutineUDBTarget.InheritSpecialRegisters &&
                  oRoutineUDBSource.ScratchpadLength == oRoutineUDBTarget.ScratchpadLength &&
                  oRoutineUDBSource.FinalCalls == oRoutineUDBTarget.FinalCalls &&
                  oRoutineUDBSource.AllowParallel == oRoutineUDBTarget.AllowParallel &&
                  oRoutineUDBSource.HasDbInfo == oRoutineUDBTarget.HasDbInfo &&
                  oRoutineUDBSource.SubjectType == oRoutineUDBTarget.SubjectType &&
                  oRoutineUDBSource.Cardinality == oRoutineUDBTarget.Cardinality &&
                  oRoutineUDBSource.ReturnType.AsLocator == oRoutineUDBTarget.ReturnType.AsLocator &&
                  AreDatatypesEqual(oRoutineUDBSource.ReturnTypeCastFrom.Datatype, oRoutineUDBTarget.ReturnTypeCastFrom.Datatype) &&
                  oRoutineUDBSource.PLSQL == oRoutineUDBTarget.PLSQL &&
                  oRoutineUDBSource.Template == oRoutineUDBTarget.Template
                  )
              {
                // PROCEDURE only
                bool? sourceSavePoint = oRoutineUDBSource.NewSavePoint;
                bool? targetSavePoint = oRoutineUDBTarget.NewSavePoint;
                // Source true and target false sets bSourceSavePointChanged, so with bDirection
                // true the check below is skipped and true is returned; source false and target
                // true with bDirection false returns true at once.
                bool bSourceSavePointChanged = sourceSavePoint != targetSavePoint && sourceSavePoint != null &&
                                               (sourceSavePoint == true || !targetSavePoint.Value);

                if (!(bSourceSavePointChanged && bDirection))
                {
                  if (sourceSavePoint != targetSavePoint && targetSavePoint != null && !bDirection &&
                      !(targetSavePoint == false && sourceSavePoint == true))
                  {
                    return true;
                  }

                  // Further properties that must match; then a parameter-style change for
                  // known-language routines, or a body change when both languages are unknown,
                  // still forces recreation, and otherwise ALTER suffices.
                  if (oRoutineUDBSource.InheritLockRequest == oRoutineUDBTarget.InheritLockRequest &&
                      oRoutineUDBSource.TransformGroup == oRoutineUDBTarget.TransformGroup &&
                      oRoutineUDBSource.ProgramType == oRoutineUDBTarget.ProgramType &&
                      oRoutineUDBSource.CommitOnReturn == oRoutineUDBTarget.CommitOnReturn &&
                      oRoutineUDBSource.Autonomous == oRoutineUDBTarget.Autonomous &&
                      oRoutineUDBSource.SourceParameterCount == oRoutineUDBTarget.SourceParameterCount &&
                      oRoutineUDBSource.SourceUniqueID == oRoutineUDBTarget.SourceUniqueID &&
                      oRoutineUDBSource.SourceServer == oRoutineUDBTarget.SourceServer &&
                      oRoutineUDBSource.SourceWithReturn == oRoutineUDBTarget.SourceWithReturn &&
                      oRoutineUDBSource.SourceReturnedResultSets == oRoutineUDBTarget.SourceReturnedResultSets)
                  {
                    // ALTER FUNCTION
                    if (oRoutineUDBSource.Language != CNS2Routine.LanguageInd.Unknown && oRoutineUDBSource.ParameterStyle != oRoutineUDBTarget.ParameterStyle)
                    {
                      return true;
                    }
                    if (oRoutineUDBSource.Language == CNS2Routine.LanguageInd.Unknown && oRoutineUDBTarget.Language == CNS2Routine.LanguageInd.Unknown && !m_bBodiesEqual)
                    {

                      return true;
                    }
                    return false;
                  }
                }
              }

              return true;
            // Mixed server types leave the switch and reach the final return true.
            default:
              break;
          }
          break;
        default:
          break;
      }

      return true;
    }

    /// <summary>
    /// Get child node list
    /// </summary>
    /// <returns></returns>
    public override ICNSItemsList GetItems()
    {
      // Adds the parameter sub-pair to the base class's child list.
      ICNSItemsList lst = (ICNSItemsList)base.GetItems();

      lst.Add(Parameters);
      return lst;
    }

    /// <summary>
    /// See if both nodes exist and the specific names on both do not correspond to the constraints naming convention.
    /// </summary>
    /// <returns></returns>
    private bool DifferentSpecificName()
    {
      // Methods return false. For other routines a name difference counts unless, outside Alter
      // mode, both names look system generated; specific and external name differences count
      // unless both values look system generated.
      CNS2Routine oRoutineSource = NodeFirst;
      CNS2Routine oRoutineTarget = NodeSecond;
      if (oRoutineSource.ItemType != SQLObject.Method)
      {
        if (oRoutineSource.Name != oRoutineTarget.Name)
          if (RootManager.ManageMode == ManageModeInd.Alter || !CNS2Constraint.IsSystemConstraintName(oRoutineSource.Name) || !CNS2Constraint.IsSystemConstraintName(oRoutineTarget.Name))
            return true;

        if (oRoutineSource.SpecificName != oRoutineTarget.SpecificName)
          if (!CNS2Constraint.IsSystemConstraintName(oRoutineSource.SpecificName) || !CNS2Constraint.IsSystemConstraintName(oRoutineTarget.SpecificName))
            return true;

        if (oRoutineSource.ExternalName != oRoutineTarget.ExternalName)
          if (!CNS2Constraint.IsSystemConstraintName(oRoutineSource.ExternalName) || !CNS2Constraint.IsSystemConstraintName(oRoutineTarget.ExternalName))
            return true;
      }

      return false;
    }

    /// <summary>
    /// An unset PARAMETER CCSID is replaced by the first applicable parameter encoding before
    /// comparing, e.g. None with parameters BLOB and VARCHAR in CCSID X compares as X.
    /// </summary>
    private bool DifferentParameterCCSIDs(CNS2Routine_ZOS oFirst, CNS2Routine_ZOS oSecond)
    {
      DB2EncodingInd firstCCSID = oFirst.ParameterCCSID;
      DB2EncodingInd secondCCSID = oSecond.ParameterCCSID;
      if (firstCCSID == DB2EncodingInd.None)
      {
        firstCCSID = GetEncodingFromParameters(oFirst);
      }
      if (secondCCSID == DB2EncodingInd.None)
      {
        secondCCSID = GetEncodingFromParameters(oSecond);
      }

      return firstCCSID != secondCCSID;
    }

    private DB2EncodingInd GetEncodingFromParameters(CNS2Routine_ZOS routine)
    {
      DB2EncodingInd result = DB2EncodingInd.None;
      foreach (CNS2Parameter_ZOS parameter in routine.Parameters)
      {
        // Table-like, binary and BLOB parameters are skipped; the first other parameter with an
        // encoding decides, and None is returned when there is none.
        if (!parameter.IsTableLike && parameter.Datatype.TypeInd != DataTypeInd.Binary && 
          parameter.Datatype.TypeInd != DataTypeInd.Blob &&
          parameter.Encoding != DB2EncodingInd.None)
        {
          result = parameter.Encoding;
          break;
        }
      }

      return result;
    }

    /// <summary>
    /// Only STRUCTURE against Unknown or NULTERM counts as different; Unknown against NULTERM is
    /// equal.
    /// </summary>
    private bool DifferentParameterVarchar(CNS2Routine_ZOS oFirst, CNS2Routine_ZOS oSecond)
    {
      if ((oFirst.ParameterVarchar == CNS2Routine_ZOS.ParameterVarcharInd.Unknown || oFirst.ParameterVarchar == CNS2Routine_ZOS.ParameterVarcharInd.NULTERM))
      {
        if (oSecond.ParameterVarchar == CNS2Routine_ZOS.ParameterVarcharInd.STRUCTURE)
        {
          return true;
        }
      }
      if ((oSecond.ParameterVarchar == CNS2Routine_ZOS.ParameterVarcharInd.Unknown || oSecond.ParameterVarchar == CNS2Routine_ZOS.ParameterVarcharInd.NULTERM))
      {
        if (oFirst.ParameterVarchar == CNS2Routine_ZOS.ParameterVarcharInd.STRUCTURE)
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// null and empty strings count as equal; otherwise ordinary string inequality decides.
    /// </summary>
    private bool DifferentStrings(string firstString, string secondString)
    {
      if (string.IsNullOrEmpty(firstString) && string.IsNullOrEmpty(secondString))
      {
        return false;
      }

      return (firstString != secondString);
    }

    /// <summary>
    /// After the base fill, compares the bodies of NodeFirst and NodeSecond with TextsCompare into
    /// m_bBodiesEqual, false when either node is missing, then fills the parameter sub-pair from
    /// both parameter collections, passing null for a missing side.
    /// </summary>
    public override void Fill()
    {
      base.Fill();

      CNS2Routine nodeTargetBodyProcedure = NodeFirst;
      CNS2Routine nodeSourceBodyProcedure = NodeSecond;

      string sourceBody = null;
      string targetBody = null;

      if (nodeTargetBodyProcedure != null)
      {
        sourceBody = nodeTargetBodyProcedure.Body;
      }

      if (nodeSourceBodyProcedure != null)
      {
        targetBody = nodeSourceBodyProcedure.Body;
      }

      if (nodeTargetBodyProcedure != null && nodeSourceBodyProcedure != null)
      {
        m_bBodiesEqual = this.TextsCompare( sourceBody, targetBody);
      }
      else
      {
        m_bBodiesEqual = false;
      }


      // fill parameters subpair
      FillPairColl(typeof(CNS2PairParameter), Parameters, (nodeTargetBodyProcedure == null) ? null : nodeTargetBodyProcedure.Parameters,
                   (nodeSourceBodyProcedure == null) ? null : nodeSourceBodyProcedure.Parameters, null);
    }

    protected override void AddSyncMessages(bool bDirection, List<ICNSSyncMessage> lMessages)
    {
      // Adds the base messages, then Object_Invalid and RefToOtherSchema checks, then
      // server-specific ones.
      base.AddSyncMessages(bDirection, lMessages);
      this.AddSyncMsg(bDirection, DB2SyncMsgId.Object_Invalid, ref lMessages);
      this.AddSyncMsg(bDirection, DB2SyncMsgId.RefToOtherSchema, ref lMessages);

      switch (PairServType)
      {
        case CNSPair.PairServerTypeInd.BothZOS:
          CNS2Routine_ZOS otarget = GetTarget(bDirection) as CNS2Routine_ZOS;
          // Any exception in these checks is caught and discarded, and messages added before it
          // stay in the list.
          try
          {
            // An SQL procedure whose body was not loaded but needs recreation gets
            // Procedure_SQLBodyNotFound with owner and name; a native target during UDB to z/OS
            // migration without a version 9+ ServerSecond connection gets NativeSQLRestriction.
            if (otarget != null && otarget.ItemType == SQLObject.Procedure && otarget.Language == CNS2Routine.LanguageInd.SQL && otarget.Body == null
              && RecreateNeedToAlter(bDirection)
              )
            {
              // SQLBODY_NOT_FOUND
              lMessages.Add(new CNS2SyncMessage(DB2SyncMsgId.Procedure_SQLBodyNotFound,
                                                   new[]{
                                                              otarget.FullID.Owner , 
                                                              otarget.Name,
                             }
                        )
              );
            }
            if (RootManager.ManageMode == ManageModeInd.MigrateUDB2zOS && otarget.Native)
            {
              CNS2Connection source_conn = RootManager.ServerSecond.Connection as CNS2Connection;

              if (source_conn == null || source_conn.ServerVersion.Major < 9)
              {
                lMessages.Add(new CNS2SyncMessage(DB2SyncMsgId.NativeSQLRestriction,
                                                     new[] { GetSourceSchema(bDirection).Name.TrimEnd() + "." + otarget.Name }
                            )
                             );
              }
            }
          }
          catch (Exception)
          {
          }
          break;
        case CNSPair.PairServerTypeInd.BothUDB:
          {
            CNS2Routine_UDB udbTarget = GetTarget(bDirection) as CNS2Routine_UDB;
            try
            {
              // During migration, sourced targets need a 9.5+ connection and PL/SQL targets a 9.7+
              // one; otherwise a restriction message names schema and routine. Exceptions here are
              // also discarded.
              if (RootManager.ManageMode == ManageModeInd.MigrateUDB2zOS && udbTarget.Sourced)
              {
                CNS2Connection source_conn = RootManager.ServerSecond.Connection as CNS2Connection;

                if (source_conn == null || (CNSVersion)source_conn.ServerVersion < CNSVersion.V9_5)
                {
                  lMessages.Add(new CNS2SyncMessage(DB2SyncMsgId.SourcedProcedureRestriction,
                                                       new[] { GetSourceSchema(bDirection).Name.TrimEnd() + "." + udbTarget.Name }
                              )
                               );
                }
              }
              if (RootManager.ManageMode == ManageModeInd.MigrateUDB2zOS && udbTarget.PLSQL)
              {
                CNS2Connection source_conn = RootManager.ServerSecond.Connection as CNS2Connection;

                if (source_conn == null || (CNSVersion)source_conn.ServerVersion < CNSVersion.V9_7)
                {
                  lMessages.Add(new CNS2SyncMessage(DB2SyncMsgId.PLSQLRestriction,
                                                       new[] {  udbTarget.ItemType.ToString(),GetSourceSchema(bDirection).Name.TrimEnd() + "." + udbTarget.Name }
                              )
                               );
                }
              }
            }
            catch (Exception)
            {
            }
            break;
          }
      }
    }

    public override void OnCreated()
    {
      base.OnCreated();

      // The parameter sub-pair is created here, so Parameters is null before OnCreated.
      m_icnsopaircolParameters = new PairCollection(SQLObject.Parameter);
    }

    /// <summary>
    /// Get name that will be used in bcomp as node icon.
    /// </summary>
    /// <param name="bNoExtensions"></param>
    /// <returns></returns>
    public override string GetFriendlyName(bool bNoExtensions)
    {
      // Names come from NodeFirst, or NodeSecond when the first is missing; z/OS procedures keep
      // the base friendly name, others get CreateRoutineFriendlyName with the version for z/OS
      // routines.
      CNS2Routine oRoutine = NodeFirst ?? NodeSecond;
      if (oRoutine.DBType == DBInd.ZOS)
        if (oRoutine.ItemType == SQLObject.Procedure)
          return base.GetFriendlyName(bNoExtensions);

      return CreateRoutineFriendlyName(oRoutine.TrueName, oRoutine is CNS2Routine_ZOS ? ((CNS2Routine_ZOS)oRoutine).Version : string.Empty, NodeFirst ?? NodeSecond, true);
    }

    /// <summary>
    /// Builds a display name: a null name throws; without overrides it is the bare name; a version
    /// gives name(version), e.g. P(V2); otherwise zero parameters use the Routine_Friendly_0Param
    /// resource format and others list each parameter datatype's text, e.g. F(a,b) for two
    /// parameters.
    /// </summary>
    public static string CreateRoutineFriendlyName(string sTrueName, string sVersion, CNS2Routine nParmsCount, bool bHasOverrides)
    {
      if (sTrueName == null)
        throw new ArgumentNullException("sTrueName");
      if (!bHasOverrides)
        return sTrueName;

      // Z/OS
      if (!string.IsNullOrEmpty(sVersion))
        return sTrueName + "(" + sVersion + ")";

      // LUW
      int cntParms = nParmsCount.Parameters.Count;
      if (cntParms == 0)
        return string.Format(Resources.Routine_Friendly_0Param, sTrueName);
      List<string> parmsTypes = new List<string>(nParmsCount.Parameters.Count);
      foreach (CNS2Parameter node in nParmsCount.Parameters)
      {
        parmsTypes.Add(node.Datatype.ToString());
      }
      return sTrueName + "(" + parmsTypes.Join(",") + ")";
    }

    /// <summary>
    /// Returns if a NATIVE SQL procedure PairServType must do a DROP and CREATE to be synchronised
    /// </summary>
    /// <returns></returns>
    private bool zOSNativeSQLDropRequired(bool bDirection)
    {
      // Only pairs on two z/OS servers are tested. A drop is needed for a move out of DISABLE
      // DEBUG MODE, a body difference, or a parameter difference other than a pure change; changed
      // parameters are then compared by position.
      if (PairServType != CNSPair.PairServerTypeInd.BothZOS)
        return false;
      CNS2Routine_ZOS rSource = (CNS2Routine_ZOS)NodeFirst;
      CNS2Routine_ZOS rTarget = (CNS2Routine_ZOS)NodeSecond;

      if (bDirection && rSource.DebugMode == CNS2Routine_ZOS.DebugModeInd.DISABLE && rTarget.DebugMode != CNS2Routine_ZOS.DebugModeInd.DISABLE
        || !bDirection && rTarget.DebugMode == CNS2Routine_ZOS.DebugModeInd.DISABLE && rSource.DebugMode != CNS2Routine_ZOS.DebugModeInd.DISABLE)
      {
        return true;
      }

      string sourceBody = string.Empty;
      string targetBody = string.Empty;

      if (rSource != null)
      {
        sourceBody = rSource.Body;
      }

      if (rTarget != null)
      {
        targetBody = rTarget.Body;
      }

      if (!TextsCompare(sourceBody, targetBody))
        return true;

      // Same parameters mean no drop; a status other than Changed, such as one side only, means
      // drop.
      if (Parameters.GetCompareStatus() == CompareStatus.Same)
        return false;

      if (Parameters.GetCompareStatus() != CompareStatus.Changed)
        return true;

      if (rSource.Parameters.Count != rTarget.Parameters.Count)
        return true;


      // Parameters are paired by position; type, subtype or encoding (unless ignored) differences
      // require a drop.
      IEnumerable<Tuple<ICNSNode, ICNSNode>> parameterZipper = rSource.Parameters.Zip(rTarget.Parameters, (f, s) => Tuple.Create(f, s));
      foreach (Tuple<ICNSNode, ICNSNode> nodes in parameterZipper)
      {
        CNS2Parameter_ZOS param1 = (CNS2Parameter_ZOS)nodes.Item1;
        CNS2Parameter_ZOS param2 = (CNS2Parameter_ZOS)nodes.Item2;

        if (param1.Datatype.TypeInd != param2.Datatype.TypeInd
            || param1.Datatype.Subtype != param2.Datatype.Subtype
            || ((param1.Encoding != param2.Encoding) && (!this.RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreEncoding)))
            )
          return true;

        // For character, graphic, CLOB, XML and user-defined types the Custom part must also
        // match; other types pass once type, subtype and encoding agree.
        bool isVarCharOrCharOrGraphicOrVargraphicWithDif_encoding = (param1.Datatype.TypeInd == DataTypeInd.VarChar ||
                                                            param1.Datatype.TypeInd == DataTypeInd.Char ||
                                                            param1.Datatype.TypeInd == DataTypeInd.Graphic ||
                                                            param1.Datatype.TypeInd == DataTypeInd.VarGraphic ||
                                                            param1.Datatype.TypeInd == DataTypeInd.Clob ||
                                                            param1.Datatype.TypeInd == DataTypeInd.XML
                                                            );
        if (isVarCharOrCharOrGraphicOrVargraphicWithDif_encoding)
        {
          if (param1.Datatype.Custom.Equals(param2.Datatype.Custom))
            continue;
          return true;
        }
        if (param1.Datatype.TypeInd == DataTypeInd.UserDefined) //UDTs
        {
          if (param1.Datatype.Custom.Equals(param2.Datatype.Custom))
            continue;
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Returns if a NATIVE SQL procedure PairServType must do a CREATE OR REPLACE to resync
    /// </summary>
    /// <returns></returns>
    private bool zOSNativeSQLReplaceRequired(bool bDirection)
    {
      // Returns true when parameters differ or the cached body comparison from Fill found
      // different bodies.
      if (Parameters.GetCompareStatus() != CompareStatus.Same)
        return true;

      if (!m_bBodiesEqual)
        return true;

      return false;
    }
  }
}
