/*
 * Validates a DB2 for z/OS function or procedure definition, turns it into a DDL script, and runs
 * a build-utility path for external SQL procedures. GetScript records every rule violation as a
 * ScriptError tied to the page and control holding the bad value, and only when there are none
 * does it generate the script and the create or alter notification. Execute passes any other
 * routine, or one with no build function chosen, to the base class; otherwise it sets m_procName,
 * calls GetScript, splices a build CALL into the script over m_callLength characters at
 * m_callOffset, and runs it with thirteen bound parameters. Synchronous and background runs both
 * end in HandleResult, which reads the build return code and sends object notifications.
 * ExecutionScriptEngine, ExecutionScriptInfo and ExecutionResults carry a run's state from Execute
 * to the background completion handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils;
using System.ComponentModel;
using System.Text;
using DevExpress.XtraEditors;
using Quest.Toad.Doe;
using Quest.Toad.Util;
using Quest.Toad.Db;
using Quest.Toad.Processing;
using Quest.Toad.Notification;
using Quest.Toad.DB2.DBDescription;
using Quest.Toad.DB2;
using Quest.Toad.DB2.Trl;
using Quest.Toad.Exceptions;
using Quest.Toad.Trl;
using Quest.Toad.TreeList;
using Quest.Toad.Parser;
using Quest.Toad.Editor;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Controls;
using Quest.Toad.Db.Setup;
using Quest.Toad.DB2.Trl.Subroutine;
using Quest.Toad.DB2.Trl.Package;
using DorleRia.Schema.DB2.DBModel;
using DorleRia.Schema.Common.PlInterfaces.Scripter;


namespace Quest.Toad.DB2.Doe.SubroutineZOS {
    /// <summary>
    /// SubroutineZOSEditorForm - create or alter a DB2 for ZOS subroutine (function or procedure)
    /// </summary>
    public sealed partial class SubroutineZOSEditorForm : DB2DoeFormWithControllerSupport {
        #region subroutines
        /// <summary>
        /// Get the create or alter script.
        /// </summary>
        public override ScriptInfo GetScript() {
            // Runs on every call, whether or not validation below succeeds.
            EnableScriptButtons(true);
            ScriptInfo script = new ScriptInfo();
            BuildInfo buildInfo = null;

            //
            // check for required elements 
            //
            if (properties.SubroutineType == DB2.Trl.Subroutine.SubroutineTrl.Type.Function) {
                // Only functions gather return information here; the distinct-type return checks
                // further down read properties.RetInfo, which procedures leave alone.
                GetReturnInfo();
            }
            // Copies the editor text into the properties first, so both the body checks and
            // GenerateScript work from what is on screen now.
            properties.SQLBodyText = bodyEditorControl.Editor.Text;

            // must have a valid subroutine name
            if (IsNullOrWhiteSpace(edtSubroutineName.Text)) {
                // Problems are collected rather than thrown, so one call can report several of
                // them; each ScriptError names the page and control (and, for grid errors, the
                // property) tied to the bad value.
                script.Errors.Add(new ScriptError(Global.GetString("Missing name"), Global.GetString("Subroutine name is required"), doePageControl1, edtSubroutineName));
            }

            // Native SQL procedure rules depend on whether the version being edited is the active
            // one: a non-active version needs its own version name and must keep the active
            // version's parameter count.
            if (properties.SpecificType == SpecificTypeEnum.NativeSQLProcedure) {
                if (!isActiveVersion) {
                    if (String.IsNullOrEmpty(properties.Version)) {
                        script.Errors.Add(new ScriptError(Global.GetString("Missing procedure version"), Global.GetString("Native SQL procedure version must be supplied"), doePageControl1, ParameterPropertyGrid, "Version"));
                    }
                    // For example, if the active version takes 3 parameters and the user has
                    // defined 4, activeParamCount (3) differs from the count (4) and the error is
                    // added.
                    if (activeParamCount != properties.ParamProperties.Count) {
                        script.Errors.Add(new ScriptError(Global.GetString("Invalid parameter count"), Global.GetString("The number of parameters entered does not match the number of parameters in the active procedure version"), ParmPageControl, parmList, parmList.FocusedNode));
                    }
                } else if ((IsAlter && otherVersionsExist)) {
                    if (activeParamCount != properties.ParamProperties.Count) {
                        script.Errors.Add(new ScriptError(Global.GetString("Invalid parameter count"), Global.GetString("Changing the number of parameters in an active procedure with inactive versions is not supported"), ParmPageControl, parmList, parmList.FocusedNode));
                    }
                    // A stored debug mode of DISALLOW may only stay at Disable; any other chosen
                    // value is rejected while other versions exist.
                    if (properties.RoutineObject.DebugMode == DorleRia.Schema.DB2.DBModel.CNS2Routine_ZOS.DebugModeInd.DISALLOW && properties.DebugMode != DebugModeEnum.Disable) {
                        script.Errors.Add(new ScriptError(Global.GetString("Invalid debug mode value"), Global.GetString("Changing the debug mode from 'DISALLOW' in an active procedure with inactive versions is not supported"), doePageControl1, ParameterPropertyGrid, "DebugMode"));
                    }
                }
                // The comparison with int.MaxValue flags values above 2147483647.
                if (properties.ASUTimeLimit > int.MaxValue) {
                    script.Errors.Add(new ScriptError(Global.GetString("Invalid 'ASU Time Limit' value"), Global.GetString("'ASU Time Limit' must be between 1 and 2147483647"), doePageControl1, ParameterPropertyGrid, "ASUTimeLimit"));
                }
                // An autonomous procedure must declare zero dynamic result sets; for example,
                // Autonomous with 2 result sets is an error.
                if (properties.Autonomous && properties.DynamicResultSets != 0) {
                    script.Errors.Add(new ScriptError(Global.GetString("Invalid 'Dynamic result set' value"), Global.GetString("'Dynamic result sets' must be 0 when is Autonomous used"), doePageControl1, ParameterPropertyGrid, "DynamicResultSets"));
                }
            }
            // some types require a body
            if ((properties.SpecificType == SpecificTypeEnum.SQLScalarFunction && (bodyEditorControl.Editor.Text.Length == 0 || bodyEditorControl.Editor.Text == SQLFunctionBodyTemplate)) ||
                ((properties.SpecificType == SpecificTypeEnum.ExternalSQLProcedure || properties.SpecificType == SpecificTypeEnum.NativeSQLProcedure) && (bodyEditorControl.Editor.Text.Length == 0 || bodyEditorControl.Editor.Text == SQLProcedureBodyTemplate))) {
                // Reached when a SQL scalar function, or an external or native SQL procedure, has
                // a body that is empty or still equal to the unedited template text.
                script.Errors.Add(new ScriptError(Global.GetString("Missing SQL body"), Global.GetString("SQL body text must be supplied"), BodyPageControl, bodyEditorControl));
            }
            // some types require a table
            if ((properties.SpecificType == SpecificTypeEnum.ExternalTableFunction || properties.SpecificType == SpecificTypeEnum.SQLTableFunction)) {
                // Table functions must return at least one column; with an empty list the
                // per-column and duplicate checks are skipped.
                if (properties.TableColProperties.Count == 0) {
                    script.Errors.Add(new ScriptError(Global.GetString("Missing table definition"), Global.GetString("At least one returned table column must be specified"), ColumnPageControl, columnSplitContainer.Panel1));
                } else {
                    foreach (ColumnProperties colProps in properties.TableColProperties) {
                        // check column name and data type specifications
                        if (colProps.Name == string.Empty) {
                            // Only an exactly empty name is flagged here; an empty name also keeps
                            // the column out of the duplicate check below.
                            script.Errors.Add(new ScriptError(Global.GetString("Missing column name"), Global.GetString("Returned table columns must be named"), ColumnPageControl, columnList, colProps.Tag));
                        }
                        // A column typed as a distinct type needs both its schema and its type
                        // chosen.
                        if (colProps.DatatypeTrl.Name == "Distinct Type") {
                            if (colProps.DistinctTypeSchema == null || colProps.DistinctType == null) {
                                script.Errors.Add(new ScriptError(Global.GetString("Incomplete distinct type specification"), Global.GetString("Returned column distinct type specification is incomplete"), ColumnPageControl, columnList, colProps.Tag));
                            }
                        }
                    }
                    // Pairwise duplicate scan: each column is compared with every later one, and
                    // names left as originally loaded are used unchanged while edited names go
                    // through TrlUtil.RealObjectName first.
                    string column1;
                    string column2;
                    for (int i = 0; i < properties.TableColProperties.Count; i++) {
                        column1 = properties.TableColProperties[i].Name;
                        if (!string.IsNullOrEmpty(column1)) {
                            // name must to be included the closing quote char
                            column1 = (column1 == properties.TableColProperties[i].OriginalName ? column1 : TrlUtil.RealObjectName(column1));
                            for (int j = i + 1; j < properties.TableColProperties.Count; j++) {
                                column2 = properties.TableColProperties[j].Name;
                                if (!string.IsNullOrEmpty(column2)) {
                                    // name must to be included the closing quote char
                                    column2 = (column2 == properties.TableColProperties[j].OriginalName ? column2 : TrlUtil.RealObjectName(column2));
                                    // Plain string equality, so the match is ordinal and
                                    // case-sensitive on the normalized names.
                                    if (column1 == column2) {
                                        // The error points at the later column of the pair; after
                                        // the break each earlier column reports at most one
                                        // duplicate, so names A, A, A produce two errors (0 with
                                        // 1, then 1 with 2).
                                        script.Errors.Add(new ScriptError(Global.GetString("Duplicate column name detected"), Global.GetString("Returned table column names must be unique"), ColumnPageControl, columnList, properties.TableColProperties[j].Tag));
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // some types have external libraries
            if ((properties.SpecificType == SpecificTypeEnum.ExternalScalarFunction || properties.SpecificType == SpecificTypeEnum.ExternalTableFunction || properties.SpecificType == SpecificTypeEnum.ExternalProcedure || properties.SpecificType == SpecificTypeEnum.ExternalSQLProcedure)) {
                // Routines that run external code share these checks; the Stop After count only
                // matters when the user chose to specify one.
                if (properties.StopAfter == StopAfterEnum.Specified) {
                    // Accepts 1 through 32767; 0 or a negative count is as invalid as 32768.
                    if (properties.StopAfterCount <= 0 || properties.StopAfterCount > 32767) {
                        script.Errors.Add(new ScriptError(Global.GetString("Invalid 'Stop After' count"), Global.GetString("'Stop After' failure count must be between 1 and 32767"), doePageControl1, ParameterPropertyGrid, "StopAfterCount"));
                    }
                }
                if (properties.ASUTimeLimit > int.MaxValue) {
                    script.Errors.Add(new ScriptError(Global.GetString("Invalid 'ASU Time Limit' value"), Global.GetString("'ASU Time Limit' must be between 1 and 2147483647"), doePageControl1, ParameterPropertyGrid, "ASUTimeLimit"));
                }
                // Only a null external name fails this test.
                if (properties.ExternalName == null) {
                    script.Errors.Add(new ScriptError(Global.GetString("Missing 'External Name'"), Global.GetString("External name is required"), doePageControl1, ParameterPropertyGrid, "ExternalName"));
                }
                // Procedures are checked for build options; functions fall to the else branch for
                // scratchpad, cardinality and return checks.
                if (properties.SubroutineType == DB2.Trl.Subroutine.SubroutineTrl.Type.Procedure) {
                    // Kept in the local so the create path after validation can decide whether to
                    // rewrite the script for a build; it stays null for every other routine type.
                    buildInfo = properties.BuildInfo;
                    // Build options are checked only for an external SQL procedure whose build
                    // function for the current mode (create or alter) is something other than
                    // None.
                    if (properties.SpecificType == SpecificTypeEnum.ExternalSQLProcedure && buildInfo != null && ((IsAlter && buildInfo.AlterFunction != BuildInfo.BuildFunction.None) || (IsCreate && buildInfo.CreateFunction != BuildInfo.BuildFunction.None))) {
                        // The is test fails both for a null BuildName and for one that is not a
                        // subroutine object.
                        if (!(buildInfo.BuildName is DB2.Trl.Subroutine.SubroutineTrl)) {
                            script.Errors.Add(new ScriptError(Global.GetString("Build procedure name missing"), Global.GetString("Build procedure name must be specified"), BuildPageControl, buildPropertyGrid, "BuildName"));
                        }
                        // Length limits: 1024 characters for bind options and 255 for each of
                        // precompile, compile, prelink and link options.
                        if (buildInfo.BindOptions.Length > 1024) {
                            script.Errors.Add(new ScriptError(Global.GetString("Invalid bind options length"), Global.GetString("Bind options must be no longer than 1024 characters"), BuildPageControl, buildPropertyGrid, "BindOptions"));
                        }
                        if (buildInfo.PrecompilerOptions.Length > 255) {
                            script.Errors.Add(new ScriptError(Global.GetString("Invalid precompile options length"), Global.GetString("Precompile options must be no longer than 255 characters"), BuildPageControl, buildPropertyGrid, "PrecompileOptions"));
                        }
                        if (buildInfo.CompilerOptions.Length > 255) {
                            script.Errors.Add(new ScriptError(Global.GetString("Invalid compile options length"), Global.GetString("Compile options must be no longer than 255 characters"), BuildPageControl, buildPropertyGrid, "CompileOptions"));
                        }
                        if (buildInfo.PrelinkOptions.Length > 255) {
                            script.Errors.Add(new ScriptError(Global.GetString("Invalid prelink options length"), Global.GetString("Prelink options must be no longer than 255 characters"), BuildPageControl, buildPropertyGrid, "PrelinkOptions"));
                        }
                        if (buildInfo.LinkOptions.Length > 255) {
                            script.Errors.Add(new ScriptError(Global.GetString("Invalid link options length"), Global.GetString("Link options must be no longer than 255 characters"), BuildPageControl, buildPropertyGrid, "LinkOptions"));
                        }
                    }
                } else {
                    // The scratchpad length is only validated when a scratchpad is requested; it
                    // must lie between 1 and 32767.
                    if (properties.Scratchpad) {
                        if (properties.ScratchpadLength < 1 || properties.ScratchpadLength > 32767) {
                            script.Errors.Add(new ScriptError(Global.GetString("Invalid 'Scratchpad Length' value"), Global.GetString("'Scratchpad Length' value must be between 1 and 32767"), doePageControl1, ParameterPropertyGrid, "ScratchpadLength"));
                        }
                    }
                    if (properties.SpecificType == SpecificTypeEnum.ExternalTableFunction) {
                        // Cardinality allows -1 as well as 0 through 2147483647, so -2 is the
                        // largest rejected negative value.
                        if (properties.Cardinality < -1 || properties.Cardinality > 2147483647) {
                            script.Errors.Add(new ScriptError(Global.GetString("Invalid 'Cardinality' value"), Global.GetString("'Cardinality' must be -1 or between 0 and 2147483647"), doePageControl1, ParameterPropertyGrid, "Cardinality"));
                        }
                    }
                    // is return distinct type?
                    else if ((properties.RetInfo != null && properties.RetInfo.ReturnTypeTrl.Name == "Distinct Type" && properties.RetInfo.RetDistinctTypeTrl == null)) {
                        // For an external scalar function, a return type of Distinct Type with no
                        // distinct type chosen is incomplete.
                        script.Errors.Add(new ScriptError(Global.GetString("Incomplete return type specification"), Global.GetString("Return distinct type name specification is not complete"), ReturnsPageControl, trlCbDatatypeName));
                    }
                }
            }
            // some types have a source scalar function
            else if ((properties.SpecificType == SpecificTypeEnum.SourcedFunction)) {
                // A sourced function must name the schema and specific name of the function it is
                // based on.
                if (properties.SourceSchema == null) {
                    script.Errors.Add(new ScriptError(Global.GetString("Missing source function schema"), Global.GetString("Source function schema is required"), doePageControl1, ParameterPropertyGrid, "SourceSchema"));
                }
                if (properties.SourceSpecific == null) {
                    script.Errors.Add(new ScriptError(Global.GetString("Missing source function name"), Global.GetString("Source function name is required"), doePageControl1, ParameterPropertyGrid, "SourceSpecific"));
                }
                // The parameter count must stay equal to the count the properties recorded at the
                // start, which the message ties to the source function.
                if (properties.InititalParameterCount != properties.ParamProperties.Count) {
                    script.Errors.Add(new ScriptError(Global.GetString("Invalid parameter count"), Global.GetString("The number of parameters entered does not match the number of parameters in the source function"), ParmPageControl, parmList, parmList.FocusedNode));
                }
            }
            // some types have a return data type
            else if ((properties.SpecificType == SpecificTypeEnum.SQLScalarFunction) && (properties.RetInfo != null && properties.RetInfo.ReturnTypeTrl.Name == "Distinct Type" && properties.RetInfo.RetDistinctTypeTrl == null)) {
                // Same incomplete distinct return type rule as for external scalar functions,
                // applied to SQL scalar functions.
                script.Errors.Add(new ScriptError(Global.GetString("Incomplete return type specification"), Global.GetString("Return distinct type name specification is not complete"), ReturnsPageControl, trlCbDatatypeName));
            }
            // Parameter checks run only while the parameter page is enabled.
            if (ParmPageControl.Enabled) {
                // Working copy of the routine-level CCSID; the loop may adopt a parameter's CCSID
                // into it without changing properties.ParameterCCSID.
                CCSIDEnum parameterCCSID = properties.ParameterCCSID;
                SubroutineParamTypeTrl paramType;
                string parameter1;
                string parameter2;

                // check each parameter
                foreach (ParameterProperties paramProps in properties.ParamProperties) {
                    // check ccsid values
                    SubroutineParamTypeTrl typeTrl = paramProps.DatatypeTrl as SubroutineParamTypeTrl;
                    // Only parameter types that carry a CCSID attribute take part in the
                    // consistency check; others are skipped.
                    if (typeTrl != null && typeTrl.SupportsAttribute(SubroutineParamTypeTrl.attribCCSID)) {
                        // Nothing is checked while both the routine-level value and this parameter
                        // are Default.
                        if (paramProps.ParamCCSID != CCSIDEnum.Default || parameterCCSID != CCSIDEnum.Default) {
                            if (parameterCCSID == CCSIDEnum.Default) {
                                // The first parameter with an explicit CCSID sets the expected
                                // value when the routine level is Default; after that, any
                                // CCSID-capable parameter that differs, including one left at
                                // Default, is flagged.
                                parameterCCSID = paramProps.ParamCCSID;
                            }
                            else if (paramProps.ParamCCSID != parameterCCSID) {
                                script.Errors.Add(new ScriptError(Global.GetString("Inconsistent CCSIDs"), Global.GetString("All parameter CCSID values must be consistent"), ParmPageControl, parmList, paramProps.Tag));
                            }
                        }
                    }
                    // Casts the same DatatypeTrl directly, so the type-name checks below apply to
                    // every parameter.
                    paramType = (SubroutineParamTypeTrl)paramProps.DatatypeTrl;
                    if (paramType.Name == "Distinct Type") {
                        if (paramProps.DistinctTypeSchema == null || paramProps.DistinctType == null) {
                            script.Errors.Add(new ScriptError(Global.GetString("Incomplete distinct type specification"), Global.GetString("Parameter distinct type specification is incomplete"), ParmPageControl, parmList, paramProps.Tag));
                            // continue skips the remaining type checks for this parameter once it
                            // is known to be incomplete.
                            continue;
                        }
                    }
                    if (paramType.Name == "Array Type") {
                        if (paramProps.ArrayTypeSchema == null || paramProps.ArrayType == null) {
                            script.Errors.Add(new ScriptError(Global.GetString("Incomplete array type specification"), Global.GetString("Parameter array type specification is incomplete"), ParmPageControl, parmList, paramProps.Tag));
                            // Same rule for array types: schema and type must both be chosen
                            // before the parameter's other checks run.
                            continue;
                        }
                    }
                    // check TABLE LIKE
                    if (paramType.Name == "TABLE LIKE") {
                        // TABLE LIKE needs a creator plus either a table name or a view name; one
                        // of the two names is enough.
                        if (paramProps.TableLikeCreator == null || (paramProps.TableLikeTableName == null && paramProps.TableLikeViewName == null)) {
                            script.Errors.Add(new ScriptError(Global.GetString("Incomplete TABLE LIKE specification"), Global.GetString("Parameter 'TABLE LIKE' specification is incomplete"), ParmPageControl, parmList, paramProps.Tag));
                        }
                    }
                }
                // compare parameter names...can't have any duplicates
                for (int i = 0; i < properties.ParamProperties.Count; i++) {
                    // Same pairwise scan as for table columns: empty names are skipped, edited
                    // names are normalized, and each earlier parameter reports at most one
                    // duplicate.
                    parameter1 = properties.ParamProperties[i].Name;
                    if (!string.IsNullOrEmpty(parameter1)) {
                        // name must to be included the closing quote char
                        parameter1 = (parameter1 == properties.ParamProperties[i].OriginalName ? parameter1 : TrlUtil.RealObjectName(parameter1));
                        for (int j = i + 1; j < properties.ParamProperties.Count; j++) {
                            parameter2 = properties.ParamProperties[j].Name;
                            if (!string.IsNullOrEmpty(parameter2)) {
                                // name must to be included the closing quote char
                                parameter2 = (parameter2 == properties.ParamProperties[j].OriginalName ? parameter2 : TrlUtil.RealObjectName(parameter2));
                                if (parameter1 == parameter2) {
                                    script.Errors.Add(new ScriptError(Global.GetString("Duplicate parameter name detected"), Global.GetString("Parameter names must be unique"), ParmPageControl, parmList, properties.ParamProperties[j].Tag));
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // check returns value ccsid
            if (ReturnsPageControl.ShowPage && properties.ParameterCCSID != CCSIDEnum.Default && properties.RetInfo != null && properties.RetInfo.RetCCSID != CCSIDEnum.Default) {
                // Only reached when the Returns page is shown and both CCSIDs are explicit; the
                // return CCSID is compared with properties.ParameterCCSID, not with a CCSID
                // adopted from a parameter above.
                if (properties.RetInfo.RetCCSID != properties.ParameterCCSID) {
                    script.Errors.Add(new ScriptError(Global.GetString("Inconsistent CCSIDs"), Global.GetString("Return value CCSID values must be consistent with parameter CCSID"), ReturnsPageControl, cbxRetCCSID));
                }
            }

            // With any error the script is returned with its error list and no notification, so
            // the caller never receives generated DDL for an invalid definition.
            if (script.Errors.Count == 0) {
                if (properties.SpecificType == SpecificTypeEnum.ExternalSQLProcedure) {
                    // Set before GenerateScript so that generation of an external SQL procedure
                    // includes the drop.
                    Controller.SetOption(ScripterOptionInd.CNSScriptDrop, true);
                }
                NotificationInfo notificationInfo;
                // The generated DDL text; on the create path it may be rewritten for a build
                // before being attached to the notification.
                string toadScript = GenerateScript();
                // The parser is typed from the connection and filled in below to describe the
                // object being created, giving the Trl that the create notification carries.
                TrlParser trlParser = new TrlParser(Connection.TypeTrl);

                // create or alter?
                if (IsCreate) {
                    // formulate the TRL parser for the subroutine object
                    if (properties.SubroutineType == SubroutineTrl.Type.Function) {
                        trlParser.Type = "FUNCTION";
                    }
                    else {
                        trlParser.Type = "PROCEDURE";
                    }
                    // The schema chosen in the schema list is passed through NameToModel and
                    // TrlUtil.RealObjectName before use.
                    trlParser.Schema = TrlUtil.RealObjectName(NameToModel(schemaListControl.SchemaName));
                    // An empty specific name leaves DatabaseObject empty as well.
                    if (properties.SpecificName != string.Empty) {
                        trlParser.DatabaseObject = TrlUtil.RealObjectName(properties.SpecificName);
                    }
                    else {
                        // specific name is not specified...sp is added as default
                        trlParser.DatabaseObject = string.Empty;
                    }
                    // Extra holds the routine name followed by its short parameter list, the
                    // version or an empty string when none is set, and a null third entry.
                    trlParser.Extra = new string[] { (TrlUtil.RealObjectName(properties.Name) + properties.ShortParameters), (string.IsNullOrEmpty(properties.Version) ? string.Empty : properties.Version), null };
                    // New objects are reported as Create with a new SubroutineTrl built from the
                    // parser.
                    notificationInfo = new NotificationInfo(ObjectActivity.Create, new SubroutineTrl(trlParser.Trl, Connection));

                    // build procedure first is requested
                    if (BuildPageControl.ShowPage && buildInfo != null && (buildInfo.CreateFunction != BuildInfo.BuildFunction.None)) {
                        // TQ script manipulation...remove specific name
                        toadScript = RewriteScriptForBuild(toadScript, null);
                    }

                    // An external SQL procedure's create notification also carries a package list
                    // object for the connection's package type.
                    if (properties.SubroutineType == DB2.Trl.Subroutine.SubroutineTrl.Type.Procedure && properties.SpecificType == SpecificTypeEnum.ExternalSQLProcedure) {
                        notificationInfo.ExtraTrls.Add(new PackageListTrl(Connection.TypeTrl + "PACKAGE", Connection));
                    }
                }
                else {
                    // For alter, the whole generated script length is recorded; Execute later
                    // removes that many characters from m_callOffset, and a positive value also
                    // lets Execute's guard pass when no CREATE or ALTER PROCEDURE text is found.
                    m_callLength = toadScript.Length;
                    // Alter notifications refer to the form's existing object rather than a newly
                    // built one.
                    notificationInfo = new NotificationInfo(ObjectActivity.Alter, this.Trl);
                }
                // The DDL travels inside the notification, which is the only thing added to the
                // result on success.
                notificationInfo.Append(toadScript);
                script.NotificationInfo.Add(notificationInfo);
            }
            return script;
        }

        /// <summary>
        /// Create new function or procedure and notify document model.
        /// </summary>
        public override bool Execute() {
            // Read before the routing test because the build path needs the create and alter
            // functions and all option strings.
            BuildInfo buildInfo = properties.BuildInfo;
            // Only a create or alter of an external SQL procedure with a build function chosen goes
            // through the build utility; any other type, a missing BuildInfo, or a
            // build function of None falls back to the plain base execution.
            if (properties.SpecificType != SpecificTypeEnum.ExternalSQLProcedure || buildInfo == null || ((IsAlter && buildInfo.AlterFunction == BuildInfo.BuildFunction.None) || (IsCreate && buildInfo.CreateFunction == BuildInfo.BuildFunction.None))) {
                return base.Execute();
            }
            // these are required for the FOR CREATE|ALTER IN clause
            m_procName = string.Empty;
            // The procedure name is fixed before GetScript runs; it feeds the second build
            // parameter and the error messages below. Alter quotes schema and name, create uses
            // the schema list's create form with the name as entered.
            if (IsAlter) {
                m_procName = DB2TrlParser.DoubleQuote(properties.Schema) + "." + DB2TrlParser.DoubleQuote(properties.Name);
            }
            else {
                m_procName = schemaListControl.GetSchemaForCreateStatement() + "." + properties.Name;
            }
            // A busy scope wraps validation, script assembly and the start or whole of execution.
            using (new Quest.Toad.Processing.Busy()) {
                ScriptInfo script = this.GetScript();
                // Validation errors stop the run here with false; no parameters are built and
                // nothing is executed.
                if (script == null || !this.CheckErrors(script))
                    return false;

                // The script text as produced from the ScriptInfo; when it is empty nothing runs
                // and success is reported directly.
                string toadScript = script.ToString();
                // any DDL to execute
                if (!string.IsNullOrEmpty(toadScript)) {
                    // ensure SQL Procedure alter or create script is provided for the IN AUTHID clause
                    if (!ContainsCreateOrAlter(toadScript) && m_callLength <= 0) {
                        // Thrown when the script holds no CREATE or ALTER PROCEDURE statement and
                        // no call length was recorded, as on a create where m_callLength is still
                        // zero.
                        throw new BaseException(Global.GetString("SQL Procedure build script error.") + Environment.NewLine + Global.GetString("Unable to locate required 'CREATE or ALTER PROCEDURE' statement for {0}.", m_procName));
                    }

                    // now assemble the native SQL precedure build script
                    ArrayList procParameters = new ArrayList();
                    // Thirteen parameters in fixed order: index 2 is a Clob for the create
                    // statement and every other one starts as an empty VarChar. Index 9 is never
                    // assigned and stays empty, and index 12 becomes the output return code.
                    for (int i = 0; i < 13; i++) {
                        if (i == 2) {
                            procParameters.Add(Connection.CreateParameter("Clob"));
                        }
                        else {
                            procParameters.Add(Connection.CreateParameter("VarChar"));
                            ((IDataParameter)procParameters[i]).Value = string.Empty;
                        }
                    }
                    // first must be action
                    if (IsAlter) {
                        ((IDataParameter)procParameters[0]).Value = GetAlterAction(buildInfo);
                    }
                    else {
                        ((IDataParameter)procParameters[0]).Value = buildInfo.CreateFunction.ToString();
                    }
                    // second is full procedure name
                    ((IDataParameter)procParameters[1]).Value = m_procName;
                    // third is create stmt
                    ((IDataParameter)procParameters[2]).Value = m_createStmt;
                    // fourth is bind parms
                    ((IDataParameter)procParameters[3]).Value = buildInfo.BindOptions;
                    // fifth is compile parms
                    ((IDataParameter)procParameters[4]).Value = buildInfo.CompilerOptions;
                    // sixth is prep parms
                    ((IDataParameter)procParameters[5]).Value = buildInfo.PrecompilerOptions;
                    // seventh is prelink parms
                    ((IDataParameter)procParameters[6]).Value = buildInfo.PrelinkOptions;
                    // eighth is linkparms
                    ((IDataParameter)procParameters[7]).Value = buildInfo.LinkOptions;
                    // ninth is alterStmt
                    ((IDataParameter)procParameters[8]).Value = this.m_alterStmt;
                    // eleventh is owner
                    if (buildInfo.BuildOwner != null) {
                        ((IDataParameter)procParameters[10]).Value = buildInfo.BuildOwner.Parser.DatabaseObject;
                    }
                    // twelfth is build procedure 
                    ((IDataParameter)procParameters[11]).Value = BuildProcedure();
                    // thirteenth is build return code
                    ((IDataParameter)procParameters[12]).Direction = ParameterDirection.Output;

                    // attempt to replace the return codes and proc returned parm
                    // CALL SYSPROC.DSNTPSMP ('CREATE', 'PRODUCTION."ADDSCR"', 'CREATE PROCEDURE PRODUCTION."ADDSCR" ( IN CASE CHAR(4) FOR BIT DATA, OUT RETURN CHAR(1), INOUT SCR VARCHAR(70)) LANGUAGE C', '', '', '', '', '', now(), user(), build procedure, ?, formerr);
                    toadScript = toadScript.Remove(m_callOffset, m_callLength);
                    // Remove then Insert at the same offset replaces that span with the build
                    // CALL, the statement terminator and a blank line; for an alter with offset 0,
                    // the entire script is replaced by the call.
                    toadScript = toadScript.Insert(m_callOffset, CallProcedureBuilderFull.Replace(ProcedureVariable, BuildProcedure()) + Connection.StatementTerminator + Environment.NewLine + Environment.NewLine);

                    // next phrase is simple execute script and add the 'build' of the proc
                    ScriptEngine scriptEngine = CreateScriptEngine();
                    // The engine and script are stored on the form so HandleResult and the
                    // background completion handler can reach them after this method returns.
                    this.ExecutionScriptEngine = scriptEngine;
                    this.ExecutionScriptInfo = script;
                    try {
                        // work around for bug in zOS code.  no needed after 1.3.1
                        if (scriptEngine.DbConnection != null)
                            scriptEngine.Connection.CommitConnection(scriptEngine.DbConnection);

                        // The UI stays disabled until the run ends: EnableUI is called below for a
                        // synchronous run and in BackgroundCompileFinished for a background one.
                        DisableUI();

                        // Background path: handlers are attached, the script starts, and false is
                        // returned at once; results, notifications and closing the form happen
                        // later in BackgroundCompileFinished.
                        if (AllowBackgroundExecute) {
                            scriptEngine.CommandExecuted += new ScriptEngineEventHandler(BackgroundCommandExecuted);
                            scriptEngine.ExecutionFinished += new ScriptEngineDoneHandler(BackgroundCompileFinished);
                            scriptEngine.BackgroundExecuteScript(toadScript, procParameters.ToArray());
                            StartProgressBar();
                            return false;
                        }
                        // Synchronous path: HandleResult throws on an exception or a bad build
                        // return code, so cleanup and EnableUI only run after a successful result
                        // check.
                        ExecutionResults = scriptEngine.ExecuteScript(toadScript, procParameters.ToArray());
                        HandleResult();
                        ClearExecution();
                        EnableUI();
                    }
                    catch {
                        // Any failure is reported to ScriptFailed and then rethrown unchanged to
                        // the caller.
                        ScriptFailed(scriptEngine);
                        throw;
                    }
                }
            }
            // Reached after a successful synchronous run or when the script was empty; the
            // background path returned earlier.
            NotifySuccess();
            return true;
        }

        /// <summary>
        /// Event handler run when the background script finishes; on success it sets DialogResult
        /// to OK and closes the form, on failure it reports the exception and leaves the form open.
        /// UI re-enabling and clearing of execution state happen in both cases, and the close is
        /// deferred until after that cleanup.
        /// </summary>
        private void BackgroundCompileFinished(object sender, ScriptEngineDoneArgs e) {
            bool closeOnFinish = false;
            try {
                StopProgressBar();
                HandleResult();
                NotifySuccess();
                this.DialogResult = DialogResult.OK;
                closeOnFinish = true;
            }
            catch (Exception ex) {
                ScriptFailed(ExecutionScriptEngine);
                NotificationManager.Exception(this, ex);
            }
            finally {
                EnableUI();
                ClearExecution();
                if (closeOnFinish)
                    Close();
            }
        }

        /// <summary>
        /// Scans ExecutionResults for the build CALL's output return code and, when it is 4 or
        /// less, sends a database object alert for each notification; a command exception, an
        /// unparsable code or a code above 4 throws instead. rc starts at 999, so when no matching
        /// command returns a string code neither the success notifications nor the failure
        /// exception happen. A cancelled run throws a user-cancellation exception after the checks.
        /// </summary>
        private void HandleResult() {
            // successfully built?
            int rc = 999;
            if (ExecutionResults != null) {
                foreach (CommandResult cmdResult in ExecutionResults) {
                    // any exceptions?
                    if (cmdResult.Exception != null) {
                        // The first command carrying an exception ends the scan; later results are
                        // not examined.
                        throw cmdResult.Exception;
                    }
                    // check for build procedure successful
                    if (cmdResult.Command.StartsWith(CallProcedureBuilder.Replace(ProcedureVariable, BuildProcedure()))) {
                        // The build command is recognised by its text starting with the call
                        // prefix with the build procedure name filled in; only its first output
                        // parameter is read.
                        if (cmdResult.OutputParameters != null) {
                            try {
                                if (cmdResult.OutputParameters.Length >= 1) {
                                    if (cmdResult.OutputParameters[0].Value is string) {
                                        // A string such as "4" parses to 4 and counts as success;
                                        // "8" gives 8 and fails below; text that int.Parse rejects
                                        // raises the BaseException.
                                        rc = int.Parse(cmdResult.OutputParameters[0].Value as string);
                                    }
                                }
                            }
                            catch {
                                throw new BaseException(Global.GetString("Unable to determine {0} utility result for SQL Procedure {1}.", BuildProcedure(), this.m_procName));
                            }
                            // check return code from utilities
                            if (rc > 4) {
                                string message = Global.GetString("{0} utility failure for SQL Procedure {1}, rc={2}.", BuildProcedure(), m_procName, rc) + Environment.NewLine;
                                // The build result may come back as a string or as a table; the
                                // detail text is built from whichever it is.
                                string dataString = cmdResult.Result as string;
                                FastData.FastTable dataFT = cmdResult.Result as FastData.FastTable;
                                if (dataString != null) {
                                    // A string reporting successful execution adds nothing useful
                                    // and is left out of the message.
                                    if (!dataString.Contains("Execution successful")) {
                                        message += dataString;
                                        message += Environment.NewLine;
                                    }
                                }
                                else if (dataFT != null && dataFT.Count > 0) {
                                    // Each table row becomes one line of "column: value" pairs
                                    // joined by commas.
                                    int columns = dataFT.Columns.Count;
                                    foreach (FastData.FastRow row in dataFT.Rows) {
                                        for (int i = 0; i < columns; i++) {
                                            if (i > 0)
                                                message += ", ";
                                            message += dataFT.Columns[i].ColumnName + ": " + row[i];
                                        }
                                        message += Environment.NewLine;
                                    }
                                }

                                // The failed function named in the message follows the mode: the
                                // create function for a create, otherwise the alter function.
                                string function;
                                if (IsCreate) {
                                    function = properties.BuildInfo.CreateFunction.ToString();
                                }
                                else {
                                    function = properties.BuildInfo.AlterFunction.ToString();
                                }
                                // The summary goes in the InformationException and the utility
                                // detail in the wrapped BaseException.
                                throw new InformationException(MessageBoxIcon.Hand, Global.GetString("SQL Procedure {0} fails for {1}.", function, this.m_procName), new BaseException(message));
                            }
                        }
                    }
                }
            }

            // successfull
            if (rc <= 4) {
                // notifications
                ScriptSuccessfull(ExecutionScriptEngine);
                // Each notification is sent as a database object alert; when a non-remove
                // notification has a create statement and its object can recreate its source, that
                // recreated source is sent instead.
                foreach (NotificationInfo info in ExecutionScriptInfo.NotificationInfo) {
                    string createStmt = info.CreateStatement;
                    if (info.Activity != ObjectActivity.Remove && createStmt != null) {
                        if (info.Trl is ITrlSource) {
                            createStmt = ((ITrlSource)info.Trl).RecreateSource;
                        }
                    }
                    NotificationManager.DBObjectAlert(this, info.Trl, info.Activity, createStmt, info.AlterStatement, info.Data);
                }
            }
            // cancelled by user
            if (ExecutionScriptEngine.IsCancelled)
                throw new InformationException(Global.GetString("User cancellation"));
        }

        /// <summary>
        /// native sql procedures must have a procedure build call statment (alter)
        /// </summary>
        private bool ContainsCreateOrAlter(string strAlterScript) {
            // Splits the script into statements with the connection's parser and reports whether
            // any statement, after leading white space is trimmed, starts with ALTER PROCEDURE or
            // CREATE PROCEDURE. The test is case-sensitive, so lower-case DDL does not match; each
            // chunk is disposed, including the matching one before the loop stops.
            bool strContainsAlter = false;
            foreach (IParserChunk chunk in ((DB2ToadConnection)Connection).Parser.Chunks(strAlterScript)) {
                // An empty char array makes TrimStart remove leading white space.
                string temp = chunk.Text.TrimStart(new char[0]);
                if (temp.StartsWith("ALTER PROCEDURE") || temp.StartsWith("CREATE PROCEDURE")) {
                    strContainsAlter = true;
                    chunk.Dispose();
                    break;
                }
                chunk.Dispose();
            }
            return strContainsAlter;
        }

        #endregion subroutines
    }
}
