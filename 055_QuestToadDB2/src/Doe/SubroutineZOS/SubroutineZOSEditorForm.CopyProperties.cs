/*
 * Copies the routine editor's form state from `properties` into a z/OS routine model object
 * (`CNS2Routine_ZOS`), converting form enums and selections into model values through the Xlate
 * helpers. A first switch derives a language string and a data-access string from the specific
 * type, and the later branches use them. One of four exclusive branches then sets type-specific
 * options: SQL functions, sourced functions, native SQL procedures, or every other type. An extra
 * block then adds package bind options for SQL scalar functions. Finally, parameters,
 * table-function columns and the return type are rebuilt, each only when its editor page is
 * enabled, so disabled pages leave the model's existing values as they are.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.Trl.Subroutine;
using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.Trl;
using Quest.ToadCommunication;

namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
    public sealed partial class SubroutineZOSEditorForm : DB2DoeFormWithControllerSupport
    {
        /// <summary>
        /// Mutates the passed model in place and returns nothing. Several Xlate helpers also
        /// receive the model's current value of the same field as a second argument, so the result
        /// can depend on what the object held before this call.
        /// </summary>
        private void CopyProperties(CNS2Routine_ZOS subrtnObject)
        {
            // The schema currently selected in the form, resolved through RealObjectName. Its only
            // later use is to decide whether a TABLE LIKE parameter needs an explicit schema.
            string tableSchema = TrlUtil.RealObjectName(schemaListControl.SchemaName);

            subrtnObject.SpecificName = NameToModel(properties.SpecificName);

            // Declared once and reused in turn for each parameter's, each column's, the return
            // value's and the cast-from type descriptor.
            SubroutineParamTypeTrl pType;
            // Both strings stay empty for a type no case below handles (for example
            // SourcedFunction), so the later "C" check fails and ParameterVarchar becomes Unknown.
            string tProgramType = String.Empty;
            string tDataAccess = string.Empty;

            // Each routine kind keeps its language and data access in different form properties.
            // For example, ExternalTableFunction reads FuncLangET and FuncDataAccessET, while
            // ExternalScalarFunction and ExternalProcedure share DataAccessExt. Version is copied
            // only for SQL functions and native SQL procedures.
            switch (properties.SpecificType)
            {
                case SpecificTypeEnum.ExternalScalarFunction:
                    tProgramType = properties.FuncLangES.ToString();
                    tDataAccess = properties.DataAccessExt.ToString();
                    break;
                case SpecificTypeEnum.ExternalTableFunction:
                    tProgramType = properties.FuncLangET.ToString();
                    tDataAccess = properties.FuncDataAccessET.ToString();
                    break;
                case SpecificTypeEnum.SQLScalarFunction:
                case SpecificTypeEnum.SQLTableFunction:
                case SpecificTypeEnum.InlinedSQLScalarFunction:
                    // SQL-bodied routines have no language choice in the form, so the language
                    // string is fixed to "SQL" here and in the two procedure cases.
                    tProgramType = "SQL";
                    tDataAccess = properties.FuncDataAccessSQL.ToString();
                    subrtnObject.Version = NameToModel(properties.Version);
                    break;
                case SpecificTypeEnum.ExternalProcedure:
                    tProgramType = properties.ProcLangExt.ToString();
                    tDataAccess = properties.DataAccessExt.ToString();
                    break;
                case SpecificTypeEnum.ExternalSQLProcedure:
                    tProgramType = "SQL";
                    tDataAccess = properties.ProcDataAccessSQL.ToString();
                    break;
                case SpecificTypeEnum.NativeSQLProcedure:
                    tProgramType = "SQL";
                    tDataAccess = properties.ProcDataAccessSQL.ToString();
                    // Native is set only here; no other case in this method assigns it.
                    subrtnObject.Native = true;
                    subrtnObject.Version = NameToModel(properties.Version);
                    break;
            }

            // On create, an empty comment leaves the model untouched. When editing a routine that
            // already has comments, the form value is written even if it is empty, so clearing the
            // text clears the stored comment.
            if (properties.Comment != string.Empty || (!IsCreate && subrtnObject.Comments != null))
            {
                subrtnObject.Comments = properties.Comment;
            }

            // Parameter CCSID is copied for every routine type, before any type-specific branch.
            subrtnObject.ParameterCCSID = XlateCCSID(properties.ParameterCCSID);

            // Compares the enum's ToString text exactly with "C". Every other language, including
            // an empty string, resets ParameterVarchar to Unknown.
            if (tProgramType == "C")
            {
                subrtnObject.ParameterVarchar = XlateParamVarchar(properties.ParameterVarchar);
            }
            else
            {
                subrtnObject.ParameterVarchar = CNS2Routine_ZOS.ParameterVarcharInd.Unknown;
            }

            // SQL function branch covering scalar, table and inlined scalar functions. SQL scalar
            // functions get further bind options in the separate block after the branches.
            if (properties.SpecificType == SpecificTypeEnum.SQLScalarFunction ||
                properties.SpecificType == SpecificTypeEnum.SQLTableFunction ||
                properties.SpecificType == SpecificTypeEnum.InlinedSQLScalarFunction)
            {
                subrtnObject.Deterministic = properties.Deterministic;
                subrtnObject.HasExternalAction = properties.ExternalAction;
                subrtnObject.SqlDataAccess = XlateDataAccess(tDataAccess);
                subrtnObject.NullCall = properties.CalledOnNullInput;
                subrtnObject.Body = properties.SQLBodyText;

                // Cardinality is copied here only for SQL table functions; the final else branch
                // copies it for external routines.
                if (properties.SpecificType == SpecificTypeEnum.SQLTableFunction)
                {
                    subrtnObject.Cardinality = properties.Cardinality;
                }

                subrtnObject.Secured = properties.Secured;
                subrtnObject.BusinessTimeSensitive = properties.BusinessTimeSensitive;
                subrtnObject.SystemTimeSensitive = properties.SystemTimeSensitive;
                subrtnObject.ArchiveSensitive = properties.ArchiveSensitive;
                subrtnObject.ApplCompat = XlateApplCompat(properties.ApplCompat);

                // Debug mode, ASU time and inherited special registers apply to plain SQL scalar
                // functions only, not to table or inlined ones.
                if (properties.SpecificType == SpecificTypeEnum.SQLScalarFunction)
                {
                    subrtnObject.DebugMode = XlateDebugMode(properties.DebugMode, subrtnObject.DebugMode);
                    subrtnObject.AsuTime = properties.ASUTimeLimit;
                    subrtnObject.InheritSpecialRegisters = properties.InheritSpecialRegisters;
                }

                if (properties.SpecificType == SpecificTypeEnum.InlinedSQLScalarFunction)
                {
                    // Inline is stored as the string "Y". For the other SQL function kinds this
                    // method leaves Inline unchanged.
                    subrtnObject.Inline = "Y";
                }
            }
            else if (properties.SpecificType == SpecificTypeEnum.SourcedFunction)
            {
                subrtnObject.Sourced = true;

                // The parser splits the selected source function's Location. Its DatabaseObject
                // becomes the object part of the node id, and the schema comes from the separately
                // chosen SourceSchema.
                TrlParser parser = new TrlParser(properties.SourceSpecific.Location);

                subrtnObject.SourceRoutine = NodeId.Create(properties.SourceSchema.Name,
                    SQLObject.Schema,
                    parser.DatabaseObject,
                    SQLObject.Function,
                    null);
            }
            else if (properties.SpecificType == SpecificTypeEnum.NativeSQLProcedure)
            {
                subrtnObject.AppEncode = XlateApplicationEncoding(properties.ApplicationEncoding,
                        subrtnObject.AppEncode);
                subrtnObject.AsuTime = properties.ASUTimeLimit;
                subrtnObject.CommitOnReturn = properties.CommitOnReturn;
                subrtnObject.Autonomous = properties.Autonomous;
                // Yes/No form values become booleans by comparing with Yes, so only Yes yields
                // true.
                subrtnObject.CurrentData = properties.CurrentData == YesNoEnum.Yes;
                subrtnObject.DebugMode = XlateDebugMode(properties.DebugMode, subrtnObject.DebugMode);
                subrtnObject.Decimals = XlateDecimal(properties.DecimalPrecision, properties.DecimalScale);
                subrtnObject.DeferPrepare = XlateDeferPrepare(properties.DeferPrepare, subrtnObject.DeferPrepare);
                subrtnObject.Degrees = XlateDegree(properties.Degree);
                subrtnObject.Deterministic = properties.Deterministic;
                subrtnObject.DynamicResSets = properties.DynamicResultSets;

                subrtnObject.DynamicRules = XlateDynamicRules(properties.DynamicRules);

                subrtnObject.Explain = properties.Explain == YesNoEnum.Yes;
                subrtnObject.ImmediateWrite = XlateImmedWrite(properties.ImmediateWrite);
                subrtnObject.InheritSpecialRegisters = properties.InheritSpecialRegisters;
                subrtnObject.Isolation = XlateIsolation(properties.Isolation);
                subrtnObject.KeepDynamic = properties.KeepDynamic == YesNoEnum.Yes;
                subrtnObject.NullCall = properties.CalledOnNullInput;
                subrtnObject.OptHint = properties.OptHint;
                // A null selection stores null; otherwise the selected object's Name is stored.
                // PackageOwner on the next line follows the same rule.
                subrtnObject.Qualifiers = properties.Qualifier == null ? null : properties.Qualifier.Name;
                subrtnObject.PackageOwner = properties.PackageOwner == null ? null : properties.PackageOwner.Name;
                subrtnObject.ReleaseAt = XlateRelease(properties.Release);
                subrtnObject.Reopt = XlateReopt(properties.Reopt);
                subrtnObject.Roundings = XlateRounding(properties.Rounding, subrtnObject.Roundings);
                subrtnObject.SqlPath = properties.SQLPath;
                // True only when Validate is Bind; every other value gives false.
                subrtnObject.ValidateOnBind = properties.Validate == PackageZOS.ValidateEnum.Bind;
                subrtnObject.DateFormat = XlateDTFormat(properties.DateFormat, subrtnObject.DateFormat);
                subrtnObject.TimeFormat = XlateDTFormat(properties.TimeFormat, subrtnObject.TimeFormat);
                // Only No maps to OPTIONAL; Yes and any other value map to REQUIRED.
                subrtnObject.UpdateClauses = properties.ForUpdate == YesNoEnum.No ? CNS2Routine_ZOS.UpdateClause.OPTIONAL : CNS2Routine_ZOS.UpdateClause.REQUIRED;
                // For native procedures the WLM environment comes from the debug WLM setting. The
                // external branch below reads WLMEnvironment instead.
                subrtnObject.WLMEnvironment = properties.WLMForDebug;
                subrtnObject.Body = properties.SQLBodyText;
                subrtnObject.SqlDataAccess = XlateDataAccess(tDataAccess);
                subrtnObject.BusinessTimeSensitive = properties.BusinessTimeSensitive;
                subrtnObject.SystemTimeSensitive = properties.SystemTimeSensitive;
                subrtnObject.ArchiveSensitive = properties.ArchiveSensitive;
                subrtnObject.ApplCompat = XlateApplCompat(properties.ApplCompat);
            }
            else
            {
                subrtnObject.AllowParallel = properties.AllowParallel;
                subrtnObject.AsuTime = properties.ASUTimeLimit;
                if (properties.SpecificType == SpecificTypeEnum.ExternalSQLProcedure)
                {
                    // Among the types reaching this branch, only external SQL procedures carry a
                    // SQL body.
                    subrtnObject.Body = properties.SQLBodyText;
                }
                subrtnObject.Cardinality = properties.Cardinality;
                subrtnObject.CollId = properties.CollID;
                subrtnObject.CommitOnReturn = properties.CommitOnReturn;

                // Debug mode is written here only for external procedures whose language is Java.
                if (properties.SpecificType == SpecificTypeEnum.ExternalProcedure &&
                    properties.ProcLangExt == ProcLangExtEnum.Java)
                {
                    subrtnObject.DebugMode = XlateDebugMode(properties.DebugMode, subrtnObject.DebugMode);
                }

                subrtnObject.Deterministic = properties.Deterministic;
                subrtnObject.DynamicResSets = properties.DynamicResultSets;
                // A null name, or one made only of trailing whitespace, is skipped so the model
                // keeps its previous external name. Otherwise the untrimmed text is stored.
                if (properties.ExternalName != null && properties.ExternalName.TrimEnd() != string.Empty)
                {
                    subrtnObject.ExternalName = properties.ExternalName;
                }
                // Program type is written for external functions and for every procedure
                // subroutine type, which includes external SQL procedures.
                if (properties.SpecificType == SpecificTypeEnum.ExternalScalarFunction ||
                    properties.SpecificType == SpecificTypeEnum.ExternalTableFunction ||
                    properties.SubroutineType == SubroutineTrl.Type.Procedure)
                {
                    subrtnObject.ProgramType = XlateProgramType(properties.ProgramType);
                }
                subrtnObject.Fenced = properties.Fenced;
                subrtnObject.FinalCalls = properties.FinalCall;
                subrtnObject.HasDbInfo = properties.DBInfo;
                subrtnObject.HasExternalAction = properties.ExternalAction;
                subrtnObject.InheritSpecialRegisters = properties.InheritSpecialRegisters;
                // Language is translated from the string chosen by the first switch, not from a
                // property read here.
                subrtnObject.Language = XlateLanguage(tProgramType);
                subrtnObject.NullCall = properties.CalledOnNullInput;
                if (properties.SpecificType == SpecificTypeEnum.ExternalScalarFunction ||
                   properties.SpecificType == SpecificTypeEnum.ExternalTableFunction ||
                   properties.SpecificType == SpecificTypeEnum.ExternalProcedure)
                {
                    subrtnObject.PackagePath = properties.PackagePath;
                }

                // ParameterStyle
                if (properties.SubroutineType == SubroutineTrl.Type.Function)
                {
                    subrtnObject.ParameterStyle = XlateParamStyle(properties.FuncParamStyle.ToString());
                }
                else
                {
                    subrtnObject.ParameterStyle = XlateParamStyle(properties.ProcParamStyle.ToString());
                }

                subrtnObject.RunOptions = properties.RunOptions;
                subrtnObject.ScratchpadLength = properties.ScratchpadLength;
                subrtnObject.Security = this.XlateSecurity(properties.Security);

                // MaxFailures encodes StopAfter: Continue gives 0, Default gives -1, and Specified
                // gives the count as a short (a count of 3 stores 3). A value outside these cases
                // leaves MaxFailures as it was.
                switch (properties.StopAfter)
                {
                    case StopAfterEnum.Continue:
                        subrtnObject.MaxFailures = 0;
                        break;
                    case StopAfterEnum.Default:
                        subrtnObject.MaxFailures = -1;
                        break;
                    case StopAfterEnum.Specified:
                        subrtnObject.MaxFailures = (short)properties.StopAfterCount;
                        break;
                }
                subrtnObject.SqlDataAccess = XlateDataAccess(tDataAccess);
                subrtnObject.StayingResident = properties.StayResident;
                subrtnObject.WLMEnvironment = properties.WLMEnvironment;
                subrtnObject.WLMEnvNested = properties.WLMForNested;
                // Secured is set here only for external functions; SQL functions set it in their
                // own branch.
                if (properties.SpecificType == SpecificTypeEnum.ExternalScalarFunction ||
                    properties.SpecificType == SpecificTypeEnum.ExternalTableFunction)
                {
                    subrtnObject.Secured = properties.Secured;
                }
            }

            // Second pass for SQL scalar functions after the SQL function branch, adding package
            // bind options that branch does not set. Native SQL procedures get the corresponding
            // options in their own branch.
            if (properties.SpecificType == SpecificTypeEnum.SQLScalarFunction)
            {
                subrtnObject.CurrentData = properties.CurrentData == YesNoEnum.Yes;
                subrtnObject.Degrees = XlateDegree(properties.Degree);

                subrtnObject.DynamicRules = XlateDynamicRules(properties.DynamicRules);

                subrtnObject.AppEncode = XlateApplicationEncoding(properties.ApplicationEncoding,
                    subrtnObject.AppEncode);
                subrtnObject.Explain = properties.Explain == YesNoEnum.Yes;
                subrtnObject.ImmediateWrite = XlateImmedWrite(properties.ImmediateWrite);
                subrtnObject.Isolation = XlateIsolation(properties.Isolation);
                subrtnObject.OptHint = properties.OptHint;
                subrtnObject.Reopt = XlateReopt(properties.Reopt);
                subrtnObject.Roundings = XlateRounding(properties.Rounding, subrtnObject.Roundings);
                subrtnObject.ValidateOnBind = properties.Validate == PackageZOS.ValidateEnum.Bind;
                subrtnObject.DateFormat = XlateDTFormat(properties.DateFormat, subrtnObject.DateFormat);
                subrtnObject.TimeFormat = XlateDTFormat(properties.TimeFormat, subrtnObject.TimeFormat);
                subrtnObject.Decimals = XlateDecimal(properties.DecimalPrecision, properties.DecimalScale);
                subrtnObject.UpdateClauses = properties.ForUpdate == YesNoEnum.No
                    ? CNS2Routine_ZOS.UpdateClause.OPTIONAL
                    : CNS2Routine_ZOS.UpdateClause.REQUIRED;

                // This switch and the three after it map form enums one-to-one onto model
                // indicators. Blank or Default becomes Undefined, and an unlisted value leaves the
                // model field unchanged.
                switch (properties.ConcurrentAccessResolution)
                {
                    case PackageZOS.ConcurrentAccessResolutionEnum.UseCurrentlyCommitted:
                        subrtnObject.ConcurrentAccessResolution =
                            ConcurrentAccessResolutionInd.USE_CURRENTLY_COMMITED;
                        break;
                    case PackageZOS.ConcurrentAccessResolutionEnum.WaitForOutcome:
                        subrtnObject.ConcurrentAccessResolution =
                            ConcurrentAccessResolutionInd.WAIT_FOR_OUTCOME;
                        break;
                    case PackageZOS.ConcurrentAccessResolutionEnum.Blank:
                        subrtnObject.ConcurrentAccessResolution = ConcurrentAccessResolutionInd.Undefined;
                        break;
                }

                switch (properties.QueryAcceleration)
                {
                    case PackageZOS.QueryAccelerationEnum.None:
                        subrtnObject.QueryAcceleration = QueryAccelerationInd.None;
                        break;
                    case PackageZOS.QueryAccelerationEnum.Enable:
                        subrtnObject.QueryAcceleration = QueryAccelerationInd.Enable;
                        break;
                    case PackageZOS.QueryAccelerationEnum.EnableWithFailback:
                        subrtnObject.QueryAcceleration = QueryAccelerationInd.EnableWithFailback;
                        break;
                    case PackageZOS.QueryAccelerationEnum.Eligible:
                        subrtnObject.QueryAcceleration = QueryAccelerationInd.Eligible;
                        break;
                    case PackageZOS.QueryAccelerationEnum.All:
                        subrtnObject.QueryAcceleration = QueryAccelerationInd.All;
                        break;
                    case PackageZOS.QueryAccelerationEnum.Blank:
                        subrtnObject.QueryAcceleration = QueryAccelerationInd.Undefined;
                        break;
                }

                switch (properties.GetAccelArchive)
                {
                    case PackageZOS.GetAccelArchiveEnum.No:
                        subrtnObject.GetAccelArchive = GetAccelArchiveInd.No;
                        break;
                    case PackageZOS.GetAccelArchiveEnum.Yes:
                        subrtnObject.GetAccelArchive = GetAccelArchiveInd.Yes;
                        break;
                    case PackageZOS.GetAccelArchiveEnum.Blank:
                        subrtnObject.GetAccelArchive = GetAccelArchiveInd.Undefined;
                        break;
                }

                switch (properties.ConcentrateStatements)
                {
                    case PackageZOS.ConcentrateStatementsEnum.WithLiterals:
                        subrtnObject.ConcentrateStatements = ConcentrateStatementsInd.WithLiterals;
                        break;
                    case PackageZOS.ConcentrateStatementsEnum.Off:
                        subrtnObject.ConcentrateStatements = ConcentrateStatementsInd.Off;
                        break;
                    case PackageZOS.ConcentrateStatementsEnum.Default:
                        subrtnObject.ConcentrateStatements = ConcentrateStatementsInd.Undefined;
                        break;
                }

                subrtnObject.Qualifiers = properties.Qualifier == null ? null : properties.Qualifier.Name;
                subrtnObject.PackageOwner = properties.PackageOwner == null ? null : properties.PackageOwner.Name;
                subrtnObject.SqlPath = properties.SQLPath;
            }

            // Parameters are rebuilt only while the parameter page is enabled. Otherwise the
            // model's existing parameter list stays as loaded.
            if (ParmPageControl.Enabled)
            {
                string strParamName;

                // The existing parameter nodes are captured before ClearParameters. This lets a
                // recreated parameter with the same model name inherit the old node's settings,
                // which would otherwise be lost when the list is cleared.
                var paramNodes = new List<ICNSNode>();
                foreach (ICNSNode node in subrtnObject.Parameters)
                {
                    paramNodes.Add(node);
                }

                subrtnObject.ClearParameters();

                foreach (ParameterProperties para in properties.ParamProperties)
                {
                    // An unnamed parameter gets a generated name. Every name then goes through
                    // NameToModel, so the lookup against old nodes compares model-form names.
                    if (String.IsNullOrEmpty(para.Name))
                    {
                        strParamName = CNS2Node.GenerateFakeName();
                    }
                    else
                    {
                        strParamName = para.Name;
                    }
                    strParamName = NameToModel(strParamName);

                    // Position is the entry's 1-based index in ParamProperties, so the third entry
                    // is created at position 3. IndexOf returns the first matching entry.
                    var param = (CNS2Parameter_ZOS)subrtnObject.CreateParameter(strParamName,
                        properties.ParamProperties.IndexOf(para) + 1);

                    // Single throws if more than one old node has this name. CopyTo runs before
                    // the form values below are applied, so those assignments overwrite any copied
                    // fields they touch.
                    if (paramNodes.Any(p => p.Name == strParamName))
                    {
                        paramNodes.Single(p => p.Name == strParamName).CopyTo(param);
                    }

                    // Direction (IN/OUT/INOUT) is written only for procedures; function parameters
                    // keep whatever CreateParameter or CopyTo left.
                    if (properties.SubroutineType == SubroutineTrl.Type.Procedure)
                    {
                        param.Type = XlateDirection(para.Direction);
                    }

                    param.AsLocator = para.AsLocator;

                    pType = (SubroutineParamTypeTrl)para.DatatypeTrl;
                    // Encoding is set only when the parameter's type supports the CCSID attribute,
                    // otherwise it is left unchanged.
                    if (pType.SupportsAttribute(SubroutineParamTypeTrl.attribCCSID))
                    {
                        param.Encoding = XlateCCSID(para.ParamCCSID);
                    }
                    // Distinct and array types are stored as Custom with schema and type name.
                    // They set no precision, scale or subtype.
                    if (pType.Name == "Distinct Type")
                    {
                        param.Datatype.TypeInd = DataTypeInd.Custom;
                        param.Datatype.SetCustom(para.DistinctTypeSchema.Name, para.DistinctType.Name);
                    }
                    else if (pType.Name == "Array Type")
                    {
                        param.Datatype.TypeInd = DataTypeInd.Custom;
                        param.Datatype.SetCustom(para.ArrayTypeSchema.Name, para.ArrayType.Name);
                    }
                    else if (pType.DTName == "TABLE LIKE")
                    {
                        if (para.TableLikeCreator.Name == tableSchema)
                        {
                            param.TableLike.Schema = null;
                        }
                        else
                        {
                            param.TableLike.Schema = para.TableLikeCreator.Name;
                        }
                        // The table selection is used when it is a TableTrl; otherwise the name
                        // comes from the view selection.
                        if (para.TableLikeTableName != null && para.TableLikeTableName is TableTrl)
                        {
                            param.TableLike.Name = para.TableLikeTableName.Name;
                        }
                        else
                        {
                            param.TableLike.Name = para.TableLikeViewName.Name;
                        }
                    }
                    else
                    {
                        param.Datatype.TypeInd = XlateDatatype(pType);
                        param.Datatype.Subtype = XlateSubType(para.SubType);

                        // Precision-based types copy Precision directly. Length-based types store
                        // the length converted with its size type in the same Precision field.
                        if (pType.DTLengthType == SubroutineParamTypeTrl.LengthType.PrecisionBased)
                        {
                            param.Datatype.Precision = para.Precision;
                        }
                        else
                        {
                            param.Datatype.Precision = XlateLength(para.Length, para.SizeType);
                        }

                        // With a server major version of 10 or later, TIME and TIMESTAMP take
                        // Scale from the form's Precision, and continue skips the Scale assignment
                        // at the end of the loop body. For example, version 11 and TIMESTAMP with
                        // Precision 6 gives Scale 6, while version 9 uses para.Scale.
                        if (Connection.Version.Major >= 10)
                        {
                            if (param.Datatype.TypeInd == DataTypeInd.TimeStamp ||
                                param.Datatype.TypeInd == DataTypeInd.Time)
                            {
                                param.Datatype.Scale = para.Precision;
                                continue;
                            }
                        }
                        param.Datatype.Scale = para.Scale;
                    }
                } // ParmProperties loop
            }

            // Table-function result columns are rebuilt only for table functions and only when the
            // column page is enabled.
            if (properties.SpecificType == SpecificTypeEnum.ExternalTableFunction ||
                properties.SpecificType == SpecificTypeEnum.SQLTableFunction)
            {
                if (ColumnPageControl.Enabled)
                {
                    // Unlike parameters, old columns are not snapshotted, so nothing is copied
                    // from the previous column nodes.
                    subrtnObject.ClearColumns();
                    foreach (ColumnProperties colProp in properties.TableColProperties)
                    {
                        CNS2Parameter_ZOS cnsCol;
                        // A column with no original name is new and is created under its current
                        // name. An existing column is created under its original name and then
                        // renamed if the name changed, so original "A" with name "B" is created as
                        // A and renamed to B.
                        if (String.IsNullOrWhiteSpace(colProp.OriginalName))
                        {
                            cnsCol = (CNS2Parameter_ZOS)subrtnObject.CreateColumn(NameToModel(colProp.Name),
                                properties.TableColProperties.IndexOf(colProp) + 1);
                        }
                        else
                        {
                            cnsCol = (CNS2Parameter_ZOS)subrtnObject.CreateColumn(NameToModel(colProp.OriginalName),
                                properties.TableColProperties.IndexOf(colProp) + 1);

                            if (colProp.Name != colProp.OriginalName)
                            {
                                subrtnObject.RenameColumn(NameToModel(colProp.OriginalName), NameToModel(colProp.Name));
                            }
                        }
                        cnsCol.AsLocator = colProp.AsLocator;
                        cnsCol.Encoding = XlateCCSID(colProp.ParamCCSID);
                        pType = (SubroutineParamTypeTrl)colProp.DatatypeTrl;
                        // Columns read distinct-type fields for both distinct and array types,
                        // unlike parameters, which have separate array fields.
                        if (pType.Name == "Distinct Type" || pType.Name == "Array Type")
                        {
                            cnsCol.Datatype.TypeInd = DataTypeInd.Custom;
                            cnsCol.Datatype.SetCustom(colProp.DistinctTypeSchema.Name, colProp.DistinctType.Name);
                        }
                        else
                        {
                            cnsCol.Datatype.TypeInd = XlateDatatype(pType);
                            cnsCol.Datatype.Subtype = XlateSubType(colProp.SubType);

                            if (pType.DTLengthType == SubroutineParamTypeTrl.LengthType.PrecisionBased)
                            {
                                cnsCol.Datatype.Precision = colProp.Precision;
                            }
                            else
                            {
                                cnsCol.Datatype.Precision = XlateLength(colProp.Length,
                                    colProp.SizeType);
                            }

                            // For columns, TIME and TIMESTAMP take Scale from Precision with no
                            // server version check, unlike parameters.
                            if (cnsCol.Datatype.TypeInd == DataTypeInd.TimeStamp ||
                                cnsCol.Datatype.TypeInd == DataTypeInd.Time)
                            {
                                cnsCol.Datatype.Scale = colProp.Precision;
                            }
                            else
                            {
                                cnsCol.Datatype.Scale = colProp.Scale;
                            }
                        }
                    }
                }
            }

            // The return type is written only for functions and only when the returns page is
            // enabled.
            if (properties.SubroutineType == SubroutineTrl.Type.Function &&
                ReturnsPageControl.Enabled)
            {
                ReturnInfo r = properties.RetInfo;
                pType = r.ReturnTypeTrl;
                // Encoding is set only in the non-custom branch, so a distinct or array return
                // type keeps its previous encoding.
                if (pType.Name == "Distinct Type" || pType.Name == "Array Type")
                {
                    subrtnObject.ReturnType.Datatype.TypeInd = DataTypeInd.Custom;
                    subrtnObject.ReturnType.Datatype.SetCustom(r.RetDistinctSchemaTrl.Name, r.RetDistinctTypeTrl.Name);
                }
                else
                {
                    subrtnObject.ReturnType.Datatype.TypeInd = XlateDatatype(pType);
                    subrtnObject.ReturnType.Datatype.Subtype = XlateSubType(r.RetSubType);

                    if (pType.DTLengthType == SubroutineParamTypeTrl.LengthType.PrecisionBased)
                    {
                        subrtnObject.ReturnType.Datatype.Precision = r.RetPrecision;
                    }
                    else
                    {
                        subrtnObject.ReturnType.Datatype.Precision = XlateLength(r.RetLength, r.RetSizeType);
                    }

                    subrtnObject.ReturnType.Datatype.Scale = r.RetScale;
                    ((CNS2Parameter_ZOS)subrtnObject.ReturnType).Encoding = XlateCCSID(r.RetCCSID);
                }

                subrtnObject.ReturnType.AsLocator = r.RetAsLocator;

                // With CastFrom set, the cast-from descriptor is filled in the same way as the
                // return type. Without it, TypeInd Unknown marks that there is no cast-from type.
                if (r.CastFrom)
                {
                    pType = r.CastTypeTrl;
                    subrtnObject.ReturnTypeCastFrom.Datatype.TypeInd = XlateDatatype(pType);
                    subrtnObject.ReturnTypeCastFrom.Datatype.Subtype = XlateSubType(r.CastSubType);

                    if (pType.DTLengthType == SubroutineParamTypeTrl.LengthType.PrecisionBased)
                    {
                        subrtnObject.ReturnTypeCastFrom.Datatype.Precision = r.CastPrecision;
                    }
                    else
                    {
                        subrtnObject.ReturnTypeCastFrom.Datatype.Precision = XlateLength(r.CastLength, r.CastSizeType);
                    }

                    subrtnObject.ReturnTypeCastFrom.Datatype.Scale = r.CastScale;
                    ((CNS2Parameter_ZOS)subrtnObject.ReturnTypeCastFrom).Encoding = XlateCCSID(r.CastCCSID);
                }
                else
                {
                    subrtnObject.ReturnTypeCastFrom.Datatype.TypeInd = DataTypeInd.Unknown;
                }
            }
        }
    }
}
