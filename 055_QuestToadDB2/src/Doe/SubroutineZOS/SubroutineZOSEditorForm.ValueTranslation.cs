/*
 * Translates the editor's UI values (enums and display strings) into the indicator enums of the
 * DB2 z/OS routine model, and handles the routine editor form's events. Several translators take
 * the model's current value and, for an unmatched input, return a NULL or NOT_SPECIFIED marker
 * when IsCreate is set and keep the current value otherwise. The event handlers push name and
 * schema edits into `properties` and show or hide pages by routine kind and specific type. They
 * also keep the parameter tree list and `properties.ParamProperties` in step: each node and its
 * ParameterProperties point at each other through their Tag fields.
 */
using System;
using System.Windows.Forms;
using Quest.Toad.Dictionary;
using Quest.Toad.DB2;
using Quest.Toad.DB2.Trl.Subroutine;
using Quest.Toad.History;
using Quest.Toad.Doe.Base;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Localizing;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraEditors;
using Quest.Toad.Doe;
using Quest.Toad.Util;
using Quest.Toad.TreeList;
using DorleRia.Schema.DB2.DBModel;
using DorleRia.Schema.Common.PlInterfaces;
using Constants = Quest.Toad.DB2.Constants;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Doe.PackageZOS;
using Quest.Toad.DB2.Doe.IndexZOS;
using Quest.Toad.Doe.Components;
using Quest.Toad.DB2.Trl;
using Quest.Toad.Trl;
using System.Collections.Generic;
using Quest.Toad.DB2.Doe.FunctionZOS;

namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
    public sealed partial class SubroutineZOSEditorForm : DB2DoeFormWithControllerSupport
    {
        /// <summary>
        /// Matching is exact and case-sensitive, so "cobol" yields Unknown. A null string and any
        /// unlisted string both yield Unknown, while the empty string yields Blank.
        /// </summary>
        private CNS2Routine.LanguageInd XlateLanguage(String strLanguage)
        {
            if (strLanguage != null)
            {
                switch (strLanguage)
                {
                    case "Assemble": return CNS2Routine.LanguageInd.ASSEMBLE;
                    case "C": return CNS2Routine.LanguageInd.C;
                    case "Cobol": return CNS2Routine.LanguageInd.COBOL;
                    case "Java": return CNS2Routine.LanguageInd.JAVA;
                    case "PLI": return CNS2Routine.LanguageInd.PLI;
                    case "Rexx": return CNS2Routine.LanguageInd.REXX;
                    case "SQL": return CNS2Routine.LanguageInd.SQL;
                    case "": return CNS2Routine.LanguageInd.Blank;
                }
            }
            return CNS2Routine.LanguageInd.Unknown;
        }

        /// <summary>
        /// Only Subroutine and Mainroutine are mapped; every other ProgramTypeEnum value becomes
        /// Unknown.
        /// </summary>
        private CNS2Routine.ProgramTypeInd XlateProgramType(ProgramTypeEnum programType)
        {
            switch (programType)
            {
                case ProgramTypeEnum.Subroutine: return CNS2Routine.ProgramTypeInd.SUB;
                case ProgramTypeEnum.Mainroutine: return CNS2Routine.ProgramTypeInd.MAIN;
            }
            return CNS2Routine.ProgramTypeInd.Unknown;
        }

        /// <summary>
        /// Exact, case-sensitive match on the display keys; null or any unlisted key yields
        /// Unknown.
        /// </summary>
        private CNS2Routine.ParameterStyleInd XlateParamStyle(string strParamStyle)
        {
            if (strParamStyle != null)
            {
                switch (strParamStyle)
                {
                    case "General": return CNS2Routine.ParameterStyleInd.GENERAL;
                    case "GeneralWNulls": return CNS2Routine.ParameterStyleInd.GENERAL_WITH_NULLS;
                    case "Java": return CNS2Routine.ParameterStyleInd.JAVA;
                    case "SQL": return CNS2Routine.ParameterStyleInd.SQL;
                }
            }
            return CNS2Routine.ParameterStyleInd.Unknown;
        }

        /// <summary>
        /// Any SecurityTypeEnum value other than DB2, Definer or User maps to None.
        /// </summary>
        private CNS2Routine_ZOS.SecurityInd XlateSecurity(SecurityTypeEnum security)
        {
            switch (security)
            {
                case SecurityTypeEnum.DB2: return CNS2Routine_ZOS.SecurityInd.DB2;
                case SecurityTypeEnum.Definer: return CNS2Routine_ZOS.SecurityInd.DEFINER;
                case SecurityTypeEnum.User: return CNS2Routine_ZOS.SecurityInd.USER;
            }
            return CNS2Routine_ZOS.SecurityInd.None;
        }

        /// <summary>
        /// The UI subtype becomes the datatype subtype indicator; values other than Bit, Mixed and
        /// SBCS map to NONE.
        /// </summary>
        private CNS2Datatype.SubtypeInd XlateSubType(SubTypeEnum subtype)
        {
            switch (subtype)
            {
                case SubTypeEnum.Bit: return CNS2Datatype.SubtypeInd.BIT;
                case SubTypeEnum.Mixed: return CNS2Datatype.SubtypeInd.MIXED;
                case SubTypeEnum.SBCS: return CNS2Datatype.SubtypeInd.SBCS;
            }
            return CNS2Datatype.SubtypeInd.NONE;
        }

        /// <summary>
        /// Turns a UI CCSID choice into an encoding indicator; Default or any unlisted value
        /// becomes NOT_SPECIFIED.
        /// </summary>
        private DB2EncodingInd XlateCCSID(CCSIDEnum ccsid)
        {
            switch (ccsid)
            {
                case CCSIDEnum.ASCII: return DB2EncodingInd.ASCII;
                case CCSIDEnum.EBCDIC: return DB2EncodingInd.EBCDIC;
                case CCSIDEnum.Unicode: return DB2EncodingInd.UNICODE;
            }
            return DB2EncodingInd.NOT_SPECIFIED;
        }

        private CNS2Routine_ZOS.ParameterVarcharInd XlateParamVarchar(VarcharEnum paramVarchar)
        {
            switch (paramVarchar)
            {
                // For NULTERM the result depends on the mode. Creating a routine yields Undefined,
                // the same result as an unlisted value, while in other modes NULTERM is passed
                // through.
                case VarcharEnum.NULTERM: if(IsCreate) { return CNS2Routine_ZOS.ParameterVarcharInd.Undefined; } else { return CNS2Routine_ZOS.ParameterVarcharInd.NULTERM; }
                case VarcharEnum.STRUCTURE: return CNS2Routine_ZOS.ParameterVarcharInd.STRUCTURE;
            }
            return CNS2Routine_ZOS.ParameterVarcharInd.Undefined;
        }

        /// <summary>
        /// Unlisted direction values fall back to IN, the same result as Input.
        /// </summary>
        private CNS2Parameter.ParmTypeInd XlateDirection(ParmDirEnum dir)
        {
            switch (dir)
            {
                case ParmDirEnum.Input: return CNS2Parameter.ParmTypeInd.IN;
                case ParmDirEnum.Output: return CNS2Parameter.ParmTypeInd.OUT;
                case ParmDirEnum.InOut: return CNS2Parameter.ParmTypeInd.INOUT;
            }
            return CNS2Parameter.ParmTypeInd.IN;
        }

        /// <summary>
        /// Matching is case-sensitive, and this method has no Unknown result. A null string and any
        /// unmatched string both end at READS_SQL_DATA.
        /// </summary>
        private CNS2Routine.DataAccessInd XlateDataAccess(string dataAccess)
        {
            if (dataAccess != null)
            {
                switch (dataAccess)
                {
                    case "ReadsSQLData": return CNS2Routine.DataAccessInd.READS_SQL_DATA;
                    case "ContainsSQL": return CNS2Routine.DataAccessInd.CONTAINS_SQL;
                    case "NoSQL": return CNS2Routine.DataAccessInd.NO_SQL;
                    case "ModifiesSQLData": return CNS2Routine.DataAccessInd.MODIFIES_SQL_DATA;
                }
            }
            return CNS2Routine.DataAccessInd.READS_SQL_DATA;//for procedures if its null, set the default 
        }

        /// <summary>
        /// The three explicit choices map directly. For any other value, creating yields NULL,
        /// while editing an existing routine returns currentValue unchanged, so the model keeps
        /// what it already had.
        /// </summary>
        private CNS2Routine_ZOS.DebugModeInd XlateDebugMode(DebugModeEnum debugMode, CNS2Routine_ZOS.DebugModeInd currentValue)
        {
            switch (debugMode)
            {
                case DebugModeEnum.Allow: return CNS2Routine_ZOS.DebugModeInd.ALLOW;
                case DebugModeEnum.Disable: return CNS2Routine_ZOS.DebugModeInd.DISABLE;
                case DebugModeEnum.Disallow: return CNS2Routine_ZOS.DebugModeInd.DISALLOW;        
            }
            if (IsCreate)
            {
                return CNS2Routine_ZOS.DebugModeInd.NULL;
            }
            else
            {
                return currentValue;
            }
        }

        /// <summary>
        /// The model type is looked up only by the translation object's Name; the conversion itself
        /// happens in Constants.DataTypes.ConvertToCnsTypeInd.
        /// </summary>
        private DorleRia.Schema.Common.PlInterfaces.DataTypeInd XlateDatatype(SubroutineParamTypeTrl datatypeTrl)
        {
            return Quest.Toad.DB2.Constants.DataTypes.ConvertToCnsTypeInd(datatypeTrl.Name);
        }

        /// <summary>
        /// Multiplies a length by the byte count of its unit (1024, 1048576 or 1073741824).
        /// </summary>
        private int XlateLength(int specLength, SizeTypeEnum specSizeType)
        {
            switch (specSizeType)
            {
                // The length is multiplied by the chosen unit. Example: 4 Kilobytes gives 4 * 1024
                // = 4096, and 2 Megabytes gives 2097152. A length above int.MaxValue, such as 2
                // Gigabytes, is capped.
                case SizeTypeEnum.Bytes: return specLength;
                case SizeTypeEnum.Kilobytes: return specLength * 1024;
                case SizeTypeEnum.Megabytes: return (int)Math.Min(specLength * 1048576L, int.MaxValue);
                case SizeTypeEnum.Gigabytes: return (int)Math.Min(specLength * 1073741824L, int.MaxValue);
            }
            // A unit outside the four listed ones leaves the length unchanged, as Bytes does.
            return specLength;
        }

        /// <summary>
        /// Maps the three concrete encodings. For any other value, creating yields NULL, while
        /// editing returns currentValue so the existing setting survives.
        /// </summary>
        private CNS2Routine_ZOS.ApplicationEncoding XlateApplicationEncoding(CCSIDEnum appEncoding, CNS2Routine_ZOS.ApplicationEncoding currentValue)
        {
            switch (appEncoding)
            {
                case CCSIDEnum.ASCII: return CNS2Routine_ZOS.ApplicationEncoding.ASCII;
                case CCSIDEnum.EBCDIC: return CNS2Routine_ZOS.ApplicationEncoding.EBCDIC;
                case CCSIDEnum.Unicode: return CNS2Routine_ZOS.ApplicationEncoding.UNICODE;
                default:
                    if (IsCreate)
                    {
                        return CNS2Routine_ZOS.ApplicationEncoding.NULL;
                    }
                    else
                    {
                        return currentValue;
                    }
            }
        }

        /// <summary>
        /// Yes maps to DEFER and No to NO. For anything else, creating gives NOT_SPECIFIED and
        /// editing keeps currentValue.
        /// </summary>
        private DB2ZOSEnvironment.DeferPrepareInd XlateDeferPrepare(DeferPrepareEnum deferPrepare, DB2ZOSEnvironment.DeferPrepareInd currentValue)
        {
            switch (deferPrepare)
            {
                case DeferPrepareEnum.No: return DB2ZOSEnvironment.DeferPrepareInd.NO;
                case DeferPrepareEnum.Yes: return DB2ZOSEnvironment.DeferPrepareInd.DEFER;
                
                default:
                    if (IsCreate)
                    {
                        return DB2ZOSEnvironment.DeferPrepareInd.NOT_SPECIFIED;
                    }
                    else
                    {
                        return currentValue;
                    }
            }
        }

        /// <summary>
        /// Only Any yields ANY; every other DegreeEnum value, including a default, yields ONE.
        /// </summary>
        private CNS2Routine_ZOS.Degree XlateDegree(DegreeEnum degree)
        {
            if (degree == DegreeEnum.Any)
            {
                return CNS2Routine_ZOS.Degree.ANY;
            }
            else
            {
                return CNS2Routine_ZOS.Degree.ONE;
            }
        }

        /// <summary>
        /// Six rule values map one to one; any other value falls back to RUN.
        /// </summary>
        private DynamicRulesInd XlateDynamicRules(DynamicRulesEnum dynamicRules)
        {
            switch (dynamicRules)
            {
                case DynamicRulesEnum.Run: return DynamicRulesInd.RUN;
                case DynamicRulesEnum.Bind: return DynamicRulesInd.BIND;
                case DynamicRulesEnum.DefineBind: return DynamicRulesInd.DEFINEBIND;
                case DynamicRulesEnum.DefineRun: return DynamicRulesInd.DEFINERUN;
                case DynamicRulesEnum.InvokeBind: return DynamicRulesInd.INVOKEBIND;
                case DynamicRulesEnum.InvokeRun: return DynamicRulesInd.INVOKERUN;
            }
            return DynamicRulesInd.RUN;
        }

        /// <summary>
        /// Only an explicit No yields NO; every other YesNoEnum value yields YES.
        /// </summary>
        private ImmedWriteInd XlateImmedWrite(YesNoEnum immedWrite)
        {
            return YesNoEnum.No == immedWrite ? ImmedWriteInd.NO : ImmedWriteInd.YES;
        }

        /// <summary>
        /// Unlisted isolation values fall back to CS, the same as choosing CS.
        /// </summary>
        private IsolationInd XlateIsolation(IsolationEnum isolation)
        {
            switch (isolation)
            {
                case IsolationEnum.CS: return IsolationInd.CS;
                case IsolationEnum.RS: return IsolationInd.RS;
                case IsolationEnum.RR: return IsolationInd.RR;
                case IsolationEnum.UR: return IsolationInd.UR;
            }
            return IsolationInd.CS;
        }

        /// <summary>
        /// Only Deallocate yields DEALLOCATE; every other value yields COMMIT.
        /// </summary>
        private DB2ZOSEnvironment.ReleaseInd XlateRelease(ReleaseEnum release)
        {
            if (release == ReleaseEnum.Deallocate)
            {
                return DB2ZOSEnvironment.ReleaseInd.DEALLOCATE;
            }
            else
            {
                return DB2ZOSEnvironment.ReleaseInd.COMMIT;
            }
        }

        /// <summary>
        /// Always and Once map directly; every other ReoptEnumV8 value yields NONE.
        /// </summary>
        private ReoptVarInd XlateReopt(ReoptEnumV8 reopt)
        {
            switch (reopt)
            {
                case ReoptEnumV8.Always: return ReoptVarInd.ALWAYS;
                case ReoptEnumV8.Once: return ReoptVarInd.ONCE;
                
            }
            return ReoptVarInd.NONE;// none
           
        }

        /// <summary>
        /// Seven rounding modes map one to one. For any other value, creating gives NULL and
        /// editing keeps currentValue.
        /// </summary>
        private DorleRia.Schema.DB2.DBModel.Rounding XlateRounding(RoundingEnum rounding, DorleRia.Schema.DB2.DBModel.Rounding currentValue)
        {
            switch (rounding)
            {
                case RoundingEnum.Ceiling: return DorleRia.Schema.DB2.DBModel.Rounding.CEILING;
                case RoundingEnum.Down: return DorleRia.Schema.DB2.DBModel.Rounding.DOWN;
                case RoundingEnum.Floor: return DorleRia.Schema.DB2.DBModel.Rounding.FLOOR;
                case RoundingEnum.HalfDown: return DorleRia.Schema.DB2.DBModel.Rounding.HALF_DOWN;
                case RoundingEnum.HalfEven: return DorleRia.Schema.DB2.DBModel.Rounding.HALF_EVEN;
                case RoundingEnum.HalfUp: return DorleRia.Schema.DB2.DBModel.Rounding.HALF_UP;
                case RoundingEnum.Up: return DorleRia.Schema.DB2.DBModel.Rounding.UP;
                default:
                    if (IsCreate)
                    {
                        return DorleRia.Schema.DB2.DBModel.Rounding.NULL;
                    }
                    else
                    {
                        return currentValue;
                    }
            }
        }

        /// <summary>
        /// Five date/time formats map directly. For any other value, creating gives NULL and
        /// editing keeps currentValue.
        /// </summary>
        private CNS2Routine_ZOS.DateTimeFormat XlateDTFormat(DateTimeFormatEnum dt, CNS2Routine_ZOS.DateTimeFormat currentValue)
        {
            switch (dt)
            {
                case DateTimeFormatEnum.ISO: return CNS2Routine_ZOS.DateTimeFormat.ISO;
                case DateTimeFormatEnum.EUR: return CNS2Routine_ZOS.DateTimeFormat.EUR;
                case DateTimeFormatEnum.USA: return CNS2Routine_ZOS.DateTimeFormat.USA;
                case DateTimeFormatEnum.JIS: return CNS2Routine_ZOS.DateTimeFormat.JIS;
                case DateTimeFormatEnum.Local: return CNS2Routine_ZOS.DateTimeFormat.LOCAL;
                default:
                    if (IsCreate)
                    {
                        return CNS2Routine_ZOS.DateTimeFormat.NULL;
                    }
                    else
                    {
                        return currentValue;
                    }
            }
        }

        /// <summary>
        /// Builds a DB2 DECIMAL option string from precision and scale. A Default precision returns
        /// null and ignores the scale.
        /// </summary>
        private String XlateDecimal(DecimalPrecisionEnum precision, DecimalScaleEnum scale)
        {
            String strResult = null;
            if (precision != DecimalPrecisionEnum.Default)
            {
                // Appending to a null string in C# treats null as empty, so strResult becomes "31"
                // or "15". Any non-default precision other than Precision31 produces "15".
                strResult += (precision == DecimalPrecisionEnum.Precision31 ? "31" : "15");
                if (scale != DecimalScaleEnum.Default)
                {
                    // The scale is written as the integer value of its enum, giving "31," or "15,"
                    // followed by that number. A Default scale leaves just the precision, for
                    // example "15".
                    strResult += "," + (int)scale;
                }
            }
            return strResult;
        }

        /// <summary>
        /// V10R1 and V11R1 map directly; all other levels map to Default.
        /// </summary>
        private CNS2Routine_ZOS.CompatibilityLevel XlateApplCompat(CompatibilityLevelEnum compactLevel)
        {
            switch (compactLevel)
            {
                case CompatibilityLevelEnum.V10R1: return CNS2Routine_ZOS.CompatibilityLevel.V10R1;
                case CompatibilityLevelEnum.V11R1: return CNS2Routine_ZOS.CompatibilityLevel.V11R1;
                default:
                    return CNS2Routine_ZOS.CompatibilityLevel.Default;
            }
        }

        /// <summary>
        /// Reverse of the enum-to-indicator subtype mapping, from a model string back to the UI
        /// enum. ToUpper makes the match case-insensitive, for example "mixed" gives Mixed, but a
        /// null subtype throws NullReferenceException. Unknown strings give None.
        /// </summary>
        private SubTypeEnum XlateSubType(string subtype)
        {
            switch (subtype.ToUpper())
            {
                case "BIT": return SubTypeEnum.Bit;
                case "MIXED": return SubTypeEnum.Mixed;
                case "SBCS": return SubTypeEnum.SBCS;
                default:
                    return SubTypeEnum.None;
            }
        }

        /// <summary>
        /// Reverse CCSID lookup from a string. It is case-sensitive and expects "Unicode" in mixed
        /// case, while ASCII and EBCDIC are upper case. Any other string, including null, gives
        /// Default.
        /// </summary>
        private CCSIDEnum XlateCCSID(string ccsid)
        {
            switch (ccsid)
            {
                case "ASCII": return CCSIDEnum.ASCII;
                case "EBCDIC": return CCSIDEnum.EBCDIC;
                case "Unicode": return CCSIDEnum.Unicode;
                default:
                    return CCSIDEnum.Default;
            }
        }

        private void SubroutineZOSEditorForm_Load(object sender, EventArgs e)
        {
            // All six page controls share one help file; the topic set below decides which section
            // each page opens.
            helpTopicProvider.SetHelpFile(this.doePageControl1, "TS90.chm");
            helpTopicProvider.SetHelpFile(this.ParmPageControl, "TS90.chm");
            helpTopicProvider.SetHelpFile(this.ReturnsPageControl, "TS90.chm");
            helpTopicProvider.SetHelpFile(this.ColumnPageControl, "TS90.chm");
            helpTopicProvider.SetHelpFile(this.BodyPageControl, "TS90.chm");
            helpTopicProvider.SetHelpFile(this.BuildPageControl, "TS90.chm");

            // Help topics depend on the parsed routine kind. Procedures set no topic for the
            // Returns and Column pages, and functions set none for the Build page. Any other
            // parser type leaves all topics unset.
            if (Trl.Parser.Type == "PROCEDURE")
            {
                helpTopicProvider.SetHelpTopic(doePageControl1, "70");
                helpTopicProvider.SetHelpTopic(ParmPageControl, "70");
                helpTopicProvider.SetHelpTopic(BodyPageControl, "71");
                helpTopicProvider.SetHelpTopic(BuildPageControl, "75");
            }
            else if (Trl.Parser.Type == "FUNCTION")
            {
                helpTopicProvider.SetHelpTopic(doePageControl1, "42");
                helpTopicProvider.SetHelpTopic(ParmPageControl, "41");
                helpTopicProvider.SetHelpTopic(ReturnsPageControl, "45");
                helpTopicProvider.SetHelpTopic(ColumnPageControl, "44");
                helpTopicProvider.SetHelpTopic(BodyPageControl, "43");
            }
            // The schema list reads schemas through the form's own connection and omits system
            // schemas.
            schemaListControl.Connection = base.Connection;
            schemaListControl.ShowSystemSchemas = false;

            // Focus is requested only when the name box can take it, because Focus on a hidden or
            // disabled control does nothing useful.
            if (this.edtSubroutineName.CanFocus == true)
            {
                this.edtSubroutineName.Focus();
            }

            if (this.edtSubroutineName.CanFocus == true)
            {
                this.edtSubroutineName.Focus();
            }

        }

        private void schemaListControl_SchemaChanged(object sender, EventArgs e)
        {
            // Nothing is stored until `properties` exists, so a schema change raised before it is
            // set is ignored.
            if (properties != null)
            {
                // TrimEnd with an empty char array removes trailing white space, so "SCHEMA1  " is
                // stored as "SCHEMA1".
                properties.Schema = schemaListControl.SchemaName.TrimEnd(new char[] { });
                // Runs after the new schema is stored in `properties`.
                this.PopulateRetDatatype();

                // When there is return info but no distinct return type, the distinct-type schema
                // is cleared and the schema combo is marked as a pre-existing selection.
                if (properties.RetInfo != null && properties.RetInfo.RetDistinctTypeTrl == null)
                {
                    properties.RetInfo.RetDistinctSchemaTrl = null;
                    trlCbDatatypeSchema.Text = properties.RetInfo.RetDistinctSchemaTrl.Name;
                    trlCbDatatypeSchema.IsPreExistedSelect = true;
                }
            }
        }

        private void edtSubroutineName_TextChanged(object sender, EventArgs e)
        {
            // Text changes that arrive before `properties` is assigned are dropped.
            if (properties == null)
            {
                return;
            }
            // Trailing white space is trimmed, as with the schema name.
            properties.Name = edtSubroutineName.Text.TrimEnd(new char[] { });
            // For procedures the specific name always follows the routine name. Functions keep
            // their specific name separate, so renaming a function leaves it as it was.
            if (properties.SubroutineType == SubroutineTrl.Type.Procedure)
            {
                properties.SpecificName = edtSubroutineName.Text.TrimEnd(new char[] { });
            }
        }

        private void cbxSpecificType_SpecificTypeChanged(object sender, EventArgs e)
        {
            // The selected display string is mapped to a SpecificTypeEnum by its position in
            // parallel string and value arrays. If no string matches, SpecificType keeps its
            // previous value.
            var selectedType = (string)cbxSpecificType.SelectedItem;

            if (properties.SubroutineType == SubroutineTrl.Type.Function)
            {
                // FunctionTypeStrings[i] must correspond to FunctionTypeValues[i]; reordering one
                // array without the other maps a choice to the wrong type.
                for (var i = 0; i < FunctionTypeStrings.Length; i++)
                {
                    if (selectedType == FunctionTypeStrings[i])
                    {
                        properties.SpecificType = FunctionTypeValues[i];
                        break;
                    }
                }

                // A VisibleIndex of -1 hides the direction column, because function parameters are
                // not given a direction in this editor.
                this.parmDirection.VisibleIndex = -1;
                // Table functions describe their result on the Column page, while other functions
                // use the Returns page; the two pages are never shown together.
                if ((properties.SpecificType == SpecificTypeEnum.ExternalTableFunction) ||
                    (properties.SpecificType == SpecificTypeEnum.SQLTableFunction))
                {
                    this.ColumnPageControl.ShowPage = true;
                    this.ReturnsPageControl.ShowPage = false;
                }
                else
                {
                    this.ColumnPageControl.ShowPage = false;
                    this.ReturnsPageControl.ShowPage = true;

                    // The return-as-locator option is offered only for external scalar and sourced
                    // functions. The checkbox is loaded from RetInfo only when it is enabled.
                    this.ckbRetLocator.Enabled = this.lblRetLocator.Enabled =
                        properties.SpecificType == SpecificTypeEnum.ExternalScalarFunction ||
                        properties.SpecificType == SpecificTypeEnum.SourcedFunction;
                    if (this.ckbRetLocator.Enabled)
                    {
                        this.ckbRetLocator.Checked = properties.RetInfo.RetAsLocator;
                    }

                    // Cast-from is enabled only for external scalar functions. The checkbox is
                    // still loaded from RetInfo for other types, and the cast-from group's enabled
                    // state follows that checked value.
                    this.ckbRetCast.Enabled = this.lblRetCast.Enabled =
                        properties.SpecificType == SpecificTypeEnum.ExternalScalarFunction;
                    this.ckbRetCast.Checked = properties.RetInfo.CastFrom;
                    this.castFromGroup.Enabled = this.ckbRetCast.Checked;
                }

                //Body Page
                if ((properties.SpecificType == SpecificTypeEnum.SQLScalarFunction)
                    || (properties.SpecificType == SpecificTypeEnum.SQLTableFunction)
                    || (properties.SpecificType == SpecificTypeEnum.InlinedSQLScalarFunction))
                {                
                       // SQL scalar, SQL table and inlined SQL scalar functions have a body to
                       // edit; other function types hide the Body page.
                       this.BodyPageControl.ShowPage = true;
                }
                else
                { this.BodyPageControl.ShowPage = false; }

                // Functions never show the Build page.
                this.BuildPageControl.ShowPage = false;
            }

            else if (properties.SubroutineType == SubroutineTrl.Type.Procedure)
            {
                // Servers below major version 9 use the older list of procedure type strings.
                // Either list is indexed against the same ProcedureTypeValues array, so both must
                // line up with it position by position.
                string[] ProcedureStrings = (this.Connection.Version.Major < 9) ? ProcedureTypeStrings : ProcedureTypeStringsV9;
                for (var i = 0; i < ProcedureStrings.Length; i++)
                {
                    if (selectedType == ProcedureStrings[i])
                    {
                        properties.SpecificType = ProcedureTypeValues[i];
                        break;
                    }
                }

                // Procedures show the direction column again, as the first visible column.
                this.parmDirection.VisibleIndex = 0;
                this.ColumnPageControl.ShowPage = false;
                this.ReturnsPageControl.ShowPage = false;

                // A native SQL procedure shows only the Body page. The early return skips the
                // BuildInfo setup below, so no build options are created for it.
                if(properties.SpecificType == SpecificTypeEnum.NativeSQLProcedure)
                {
                    this.BodyPageControl.ShowPage = true;

                    this.BuildPageControl.ShowPage = false;
                    return;
                }

                // An external SQL procedure shows both the Body and Build pages; all other
                // procedure types hide them.
                if ((properties.SpecificType == SpecificTypeEnum.ExternalSQLProcedure) 
                        || (properties.SpecificType == SpecificTypeEnum.NativeSQLProcedure))
                {                  
                        this.BodyPageControl.ShowPage = true;    //Body Page
                        this.BuildPageControl.ShowPage = true;       //Build Page
                    
                        // BuildInfo is created only once. Switching the type away and back keeps
                        // the existing build settings rather than replacing them.
                        if (properties.BuildInfo == null)
                        {
                            if (subroutineTrl != null)
                            {
                                // With an existing translation object, the build action is ALTER
                                // in alter mode and CREATE otherwise. Without one, BuildInfo is
                                // built from an empty name.
                                properties.BuildInfo = new BuildInfo((IsAlter) ? BuildInfo.BuildAction.ALTER : BuildInfo.BuildAction.CREATE, subroutineTrl, base.Connection);
                            }
                            else
                            {
                                properties.BuildInfo = new BuildInfo(string.Empty, base.Connection);
                            }
                            // For a new routine, or one created like another, the build step is
                            // set to BUILD and any build owner is cleared.
                            if (IsCreate || IsCreateLike)
                            {
                                properties.BuildInfo.CreateFunction = ProcCreateBuildEnum.BUILD;
                                properties.BuildInfo.BuildOwner = null;
                            }
                          // create a BuildInfo object and bind it to the Build property grid
                            this.buildPropertyGrid.SelectedObject = properties.BuildInfo;
                            // Registering BuildInfo includes it with the other objects the form
                            // tracks, alongside the parameter objects.
                            this.RegisterObject(properties.BuildInfo);
                           
                        }                  
                }
                else
                {
                    this.BodyPageControl.ShowPage = false;
                    this.BuildPageControl.ShowPage = false;
                }
            }
        }

        private void ParameterPropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // An edit in the parameter grid raises the routine-level update with a null argument,
            // which reaches properties_PropertiesUpdated and revalidates the whole routine.
            properties.OnPropertiesUpdated(this.properties, null);
        }

        private void properties_PropertiesUpdated(object sender, System.EventArgs e)
        {
            // Each update notification triggers a full CheckPropertyValues pass over the routine's
            // properties.
            properties.CheckPropertyValues();	
        }

        private void addParmButton_Click(object sender, System.EventArgs e)
        {
            // The new parameter is registered with the form and added to the model list before its
            // tree node is created.
            ParameterProperties parmProperties = new ParameterProperties(properties, base.Connection);
            this.RegisterObject(parmProperties);
            properties.ParamProperties.Add(parmProperties);

            // Any open cell editor is closed before a node is appended, so a pending edit is
            // committed to the node it belongs to.
            this.parmList.CloseEditor();
            // Node cells are kept in fixed positions: 0 is direction, 1 is name and 2 is datatype.
            // ParameterPropertiesUpdated relies on the same positions.
            TreeListNode tln = this.parmList.AppendNode(new object[] { parmProperties.Direction, parmProperties.Name, parmProperties.Datatype }, null);
            // Tag links point both ways: the node's Tag gives the parameter for removal, and the
            // parameter's Tag gives the node for syncing.
            tln.Tag = parmProperties;
            parmProperties.Tag = tln;
            parmProperties.CommonUpdated += new EventHandler(ParameterPropertiesUpdated);

            // If the new node is already focused, changing FocusedNode would raise no event, so
            // the focus handler is called directly to refresh the parameter grid.
            if (this.parmList.FocusedNode == tln)
                parmList_FocusedNodeChanged(sender, null);
            else
                this.parmList.FocusedNode = tln;
            this.parmList.Focus();
            // Opens an in-place editor on the new node so the user can type straight away.
            this.parmList.ShowEditor();
        }

        private void removeParmButton_Click(object sender, System.EventArgs e)
        {
            // if the list was clicked after clicking the Name field, there
            // is an editor opened for that field. In this situation, when
            // we remove the node, nothing awful happens as long as we've
            // closed the editor, which EndCurrentEdit does.
            this.parmList.EndCurrentEdit();
            // Nothing happens when no node is focused.
            TreeListNode toBeRemoved = this.parmList.FocusedNode;
            if (toBeRemoved != null)
            {
                // Focus moves to the next visible node, or to the previous one if this was the
                // last, before removal. This keeps focus from resting on the removed node.
                if (toBeRemoved.NextVisibleNode != null)
                {
                    this.parmList.FocusedNode = toBeRemoved.NextVisibleNode;
                }
                else
                {
                    this.parmList.FocusedNode = toBeRemoved.PrevVisibleNode;
                }
                ParameterProperties parmProperties = toBeRemoved.Tag as ParameterProperties;
                // The parameter is unregistered before its node is removed and before the model
                // list drops it.
                base.UnregisterObject(parmProperties);
                this.parmList.Nodes.Remove(toBeRemoved);
                // Called with null arguments to refresh the parameter grid for whatever node is
                // now focused.
                parmList_FocusedNodeChanged(null, null);
                // A named parameter is reported as renamed to null, marking its temporary location
                // as removed; unnamed parameters raise no notice.
                if (!String.IsNullOrEmpty(parmProperties.Name))
                {
                    base.OnRenamedTrl(this, new RenamedTrlArgs(this.CreateTempTrlLocation(parmProperties.Name), null));
                }

                // Removing it from ParamProperties keeps the model list matching the tree list's
                // nodes.
                properties.ParamProperties.Remove(parmProperties);

                // this logic deals with the unusual case of the user removing all the
                // column nodes. In this case, we need to clear the property page of column properties.
                if (this.parmList.Nodes.Count <= 0)
                {
                    this.parmPropertyGrid.SelectedObject = null;
                }
                // Focus goes back to the list so keyboard navigation continues there.
                this.parmList.Focus();
            }
        }

        private void ParameterPropertiesUpdated(object sender, System.EventArgs e)
        {
            // The cell-change handler is detached while the node's cells are written here, so
            // these writes do not loop back into parmList_CellValueChanged; it is attached again
            // at the end.
            this.parmList.CellValueChanged -= new CellValueChangedEventHandler(this.parmList_CellValueChanged);
            ParameterProperties parmProperties = (ParameterProperties)sender;
            TreeListNode tln = (TreeListNode)parmProperties.Tag;
            // if not being called by parmList_CellValueChanged, make sure node stays in sync with parmProperties
            if ((string)tln[1] != parmProperties.Name)
            {
                // A name that differs from cell 1 is reported as a rename from the old to the new
                // temporary location before the cell is overwritten. An unchanged name raises no
                // rename.
                base.OnRenamedTrl(this, new RenamedTrlArgs(this.CreateTempTrlLocation((string)tln[1]), this.CreateTempTrlLocation(parmProperties.Name)));
                tln[1] = parmProperties.Name;
            }
            // Direction and datatype are copied into cells 0 and 2 on every update, whether or not
            // they changed.
            tln[0] = parmProperties.Direction;
            tln[2] = parmProperties.Datatype;
            this.parmList.CellValueChanged += new CellValueChangedEventHandler(this.parmList_CellValueChanged);
        }
    }
}
