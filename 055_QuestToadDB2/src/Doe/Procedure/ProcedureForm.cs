using Quest.Toad.Doe;
using Quest.Toad.DB2.Doe;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Quest.Toad.Editor;
using Quest.Toad.DB2.Doe.SubroutineZOS;
using Quest.Toad.Doe.Base;
using Quest.Toad.DB2.Doe.Table;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.DB2.Trl.Subroutine;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.ScriptGeneration;
using Quest.Toad.DB2.Trl.Schema;
using Quest.Toad.Plugin;
using DorleRia.Schema.DB2.DBModel;
using DorleRia.Schema.DB2.Scripter;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using Quest.Toad.Util;
using Quest.Toad.DB2.Trl.GlobalVariable;
using Quest.Toad.Trl;
using Toolbox = Quest.Toad.Gui.Confirmations;
using Quest.Toad.DB2.Trl.FederatedSystem;
using Quest.Toad.DB2.Common;
using Quest.Toad.Properties;
using Quest.Toad.Shortcuts;
using Quest.Toad.Gui.Confirmations;

namespace Quest.Toad.DB2.Doe.Procedure
{
	public sealed partial class ProcedureForm : DB2BaseDoeForm
	{
		/// <summary>
		/// Combo texts for the four procedure kinds. cbxSpecificType_SelectedValueChanged switches
		/// on the same literal strings, and GetProcedureInformation and SetObjectProperties write
		/// these values into the combo, so changing one text means changing that switch as well.
		/// </summary>
		private static string TypeSQL = "SQL"; //No LOC
		private static string TypeExternal = "External"; //No LOC
		private static string TypePLSQL = "PL/SQL"; //No LOC
		private static string TypeSourced = "Sourced"; //No LOC
		/// <summary>
		/// Template body for a new SQL procedure. GenerateScript, checkAllProperties and the type
		/// handler compare the editor text with this exact string to tell an untouched template
		/// from user text, so a body still equal to it counts as missing.
		/// </summary>
		private static readonly string DefaultSQLBody = String.Format(Global.GetString("BEGIN{0}\tSQL-procedure-body;{0}END"), Environment.NewLine);
		/// <summary>
		/// Template body for PL/SQL, used the same way: it replaces the SQL template when the kind
		/// changes to PL/SQL while that template is untouched, and a PL/SQL body still equal to it
		/// fails validation.
		/// </summary>
		private static readonly string DefaultPLSQLBody = String.Format(Global.GetString("\tPL/SQL-declarations{0}BEGIN{0}\tPL/SQL-procedure-body{0}\t\tEXCEPTION{0}\t\t\tException-handling{0}END"), Environment.NewLine);

		// Define keyboard shortcuts
		private static readonly Quest.Toad.Shortcuts.Shortcut procedureBodyPrintShortcut = new Quest.Toad.Shortcuts.Shortcut("ProcedureForm.Print", Global.GetString("Print Procedure body..."), new DevExpress.XtraBars.BarShortcut(Keys.Control | Keys.P));
		/// <summary>
		/// Find, find-next and print shortcuts taken from the main form in Initialize;
		/// memoEdit1_KeyDown tests each one for null before using it.
		/// </summary>
		private Quest.Toad.Shortcuts.Shortcut findShortcut;
		private Quest.Toad.Shortcuts.Shortcut findNextShortcut;
		private Quest.Toad.Shortcuts.Shortcut printShortcut;
		/// <summary>
		/// Definition read from the database by CreateNewCNSProcedure. It stays null for a new
		/// procedure and when the lookup throws UnableToFindSqlObjectException, which
		/// InitializeProcedure turns into a warning and a cancel for alter and create-like.
		/// </summary>
		private CNS2Procedure_UDB m_origcnsProcedure = null;
		/// <summary>
		/// Editable model shown in propertyGrid. It is null until GetProcedureInformation runs,
		/// which is why the name, schema and type handlers test it first, and SetObjectProperties
		/// can swap in a template's instance.
		/// </summary>
		private ProcedureProperties properties;
		/// <summary>
		/// Set in Initialize before InitializeProcedure reads it: true only when the form is
		/// neither creating nor creating-like.
		/// </summary>
		private bool isAlter = false;
		/// <summary>
		/// True when the connection is at V9.7 or later; the type handler uses it to show or hide
		/// the parameter default column.
		/// </summary>
		private bool isV97 = false;
		/// <summary>
		/// Stored by HandleType from the reference the form was opened on; CreateNewCNSProcedure
		/// looks up the existing definition with it and LoadParameters roots each parameter's type
		/// parser on it.
		/// </summary>
		private SubroutineTrl ProcedureTrl = null;
		/// <summary>
		/// Script factory shared by loading and scripting. CreateNewCNSProcedure replaces it, and
		/// GetScript and GetCreateScriptForBodyEditor create one only if it is still null.
		/// </summary>
		private DB2Scripter.Factory factory = null;
		#region constructor
		public ProcedureForm()
		{
			InitializeComponent();
			// Fills the mode drop-down with every ParmDirEnum value, the same enum that
			// XlateDirection produces and GenerateScript reads back from paramMode.
			riModeCombo.Items.AddRange(Enum.GetValues(typeof(ParmDirEnum)));
		}

		/// <summary>
		/// Disposes the designer components and detaches the handlers wired in InitializeComponent
		/// and Initialize, so the controls keep no delegates pointing back at this form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				cbxSpecificType.SelectedValueChanged -= cbxSpecificType_SelectedValueChanged;
				schemaListControl.SchemaChanged -= schemaListControl_SchemaChanged;
				textName.TextChanged -= textName_TextChanged;
				addParameterButton.Click -= btnAddParameter_Click;
				upParameterButton.Click -= btnParamUp_Click;
				removeParameterButton.Click -= btnRemoveParam_Click;
				downParameterButton.Click -= btnParamDown_Click;
				gridViewParam.FocusedRowChanged -= gridViewParam_FocusedRowChanged;
				gridViewParam.CellValueChanged -= gridViewParm_CellValueChanged;
				repositoryItemDefaultTextEdit.EditValueChanging -= repositoryItemDefaultTextEdit_EditValueChanging;
				propertyGridParam.Enter -= propertyGridParam_Enter;
				btnDeclUp.Click -= btnDeclUp_Click;
				btnDeclDown.Click -= btnDeclDown_Click;
				btnAddDecl.Click -= btnAddDecl_Click;
				btnRemoveDecl.Click -= btnRemoveDecl_Click;
				gridViewDecl.FocusedRowChanged -= gridViewDecl_FocusedRowChanged;
				gridViewDecl.CellValueChanged -= gridViewDecl_CellValueChanged;
				// This KeyDown handler is attached in Initialize rather than by the designer.
				memoEdit1.Editor.KeyDown -= memoEdit1_KeyDown;

				// Unregister events
				schemaListControl.SchemaChanged -= schemaListControl_SchemaChanged;
				gridViewParam.FocusedRowChanged -= gridViewParam_FocusedRowChanged;
			}

			base.Dispose(disposing);
		}
		#endregion

		#region private functions
		// outer cns loading
		private void GetProcedureInformation()
		{
			// Must run first: it resets m_origcnsProcedure and loads the existing definition,
			// which every later step of this method reads.
			CreateNewCNSProcedure();
			properties = new ProcedureProperties(this);
			// The specific name starts empty and is copied from the definition only for an alter,
			// so a create-like copy does not inherit the original's specific name.
			properties.SpecificName = string.Empty;
			if (!IsCreate && m_origcnsProcedure != null)
			{
				// Create-like keeps the original's schema and settings but leaves the name empty
				// so a new one must be entered.
				if (!IsCreateLike)
					properties.Name = m_origcnsProcedure.TrueName;
				properties.Schema = m_origcnsProcedure.ParentSchema.Name;
				// The kind is decided in order: sourced first, then any language other than SQL
				// makes it External, and only an SQL-language definition is split into PL/SQL or
				// plain SQL. Example: language "SQL" with PLSQL set gives PL/SQL, while language
				// "JAVA" gives External whatever the PLSQL flag holds.
				if (m_origcnsProcedure.Sourced)
					cbxSpecificType.Text = TypeSourced;
				else if (m_origcnsProcedure.Language.ToString().Trim().ToUpperInvariant() != "SQL") //No LOC
					cbxSpecificType.Text = TypeExternal;
				else if (m_origcnsProcedure.PLSQL)
					cbxSpecificType.Text = TypePLSQL;
				else
					cbxSpecificType.Text = TypeSQL;
				// Language names are compared after trimming and upper-casing; SQL and any
				// unlisted name match no case and leave ProcLanguage at its initial value. PLI and
				// REXX go to the CLR and OLE members, and GenerateScript maps those members back
				// to PLI and REXX, so the value survives a load and script.
				switch (m_origcnsProcedure.Language.ToString().Trim().ToUpperInvariant())
				{
					case "C": //No LOC
						properties.ProcLanguage = ProcedureProperties.Language.C;
						break;
					case "COBOL": //No LOC
						properties.ProcLanguage = ProcedureProperties.Language.COBOL;
						break;
					case "JAVA": //No LOC
						properties.ProcLanguage = ProcedureProperties.Language.JAVA;
						break;
					case "PLI": //No LOC
						properties.ProcLanguage = ProcedureProperties.Language.CLR;
						break;
					case "REXX": //No LOC
						properties.ProcLanguage = ProcedureProperties.Language.OLE;
						break;
				}

				// ProgramType None maps to DEFAULT, and GenerateScript maps DEFAULT back to None,
				// so an unset program type stays unset.
				switch (m_origcnsProcedure.ProgramType)
				{
					case CNS2Procedure_UDB.ProgramTypeInd.None:
						properties.ProgramType = ProcedureProperties.ProgramTypeEnum.DEFAULT;
						break;
					case CNS2Procedure_UDB.ProgramTypeInd.MAIN:
						properties.ProgramType = ProcedureProperties.ProgramTypeEnum.MAIN;
						break;
					case CNS2Procedure_UDB.ProgramTypeInd.SUB:
						properties.ProgramType = ProcedureProperties.ProgramTypeEnum.SUBROUTINE;
						break;
				}
				properties.Fenced = m_origcnsProcedure.Fenced;
				properties.Threadsafe = m_origcnsProcedure.Threadsafe;
				properties.CommitOnReturn = m_origcnsProcedure.CommitOnReturn;
				properties.Autonomous = m_origcnsProcedure.Autonomous;
				// Only an alter keeps the existing specific name; create-like leaves the empty
				// value set at the top.
				if (IsAlter)
				{
					properties.SpecificName = m_origcnsProcedure.SpecificName;
				}
				properties.ExternalName = m_origcnsProcedure.ExternalName;
				properties.ResultSets = m_origcnsProcedure.DynamicResSets;
				// The access level is matched case-insensitively; anything unrecognised becomes
				// Default, which GenerateScript writes back as DataAccessInd.None.
				switch (m_origcnsProcedure.SqlDataAccess.ToString().Trim().ToUpperInvariant())
				{
					case "MODIFIES_SQL_DATA": //No LOC
						properties.SQLDataType = ProcedureProperties.SQLData.MODIFIES_SQL_DATA;
						break;
					case "CONTAINS_SQL": //No LOC
						properties.SQLDataType = ProcedureProperties.SQLData.CONTAINS_SQL;
						break;
					case "READS_SQL_DATA": //No LOC
						properties.SQLDataType = ProcedureProperties.SQLData.READS_SQL_DATA;
						break;
					case "NO_SQL": //No LOC
						properties.SQLDataType = ProcedureProperties.SQLData.NO_SQL;
						break;
					default:
						properties.SQLDataType = ProcedureProperties.SQLData.Default;
						break;
				}
				// Any CCSID other than ASCII or UNICODE becomes Default, which GenerateScript
				// writes as NOT_SPECIFIED.
				switch (m_origcnsProcedure.ParameterCCSID.ToString().Trim().ToUpperInvariant())
				{
					case "ASCII":  //No LOC
						properties.ParamCCSIDType = ProcedureProperties.ParamCCSID.ASCII;
						break;
					case "UNICODE":  //No LOC
						properties.ParamCCSIDType = ProcedureProperties.ParamCCSID.UNICODE;
						break;
					default:
						properties.ParamCCSIDType = ProcedureProperties.ParamCCSID.Default;
						break;
				}
				// An unrecognised parameter style falls back to DB2GENERAL here; GenerateScript
				// writes Blank only for a properties value outside the listed styles.
				switch (m_origcnsProcedure.ParameterStyle.ToString().Trim().ToUpperInvariant())
				{
					case "DB2GENERAL":  //No LOC
						properties.ParamStyleType = ProcedureProperties.ParamStyle.DB2GENERAL;
						break;
					case "DB2SQL":  //No LOC
						properties.ParamStyleType = ProcedureProperties.ParamStyle.DB2SQL;
						break;
					case "GENERAL":  //No LOC
						properties.ParamStyleType = ProcedureProperties.ParamStyle.GENERAL;
						break;
					case "GENERAL_WITH_NULLS":  //No LOC
						properties.ParamStyleType = ProcedureProperties.ParamStyle.GNRLNULL;
						break;
					case "JAVA":  //No LOC
						properties.ParamStyleType = ProcedureProperties.ParamStyle.JAVA;
						break;
					case "SQL":
						properties.ParamStyleType = ProcedureProperties.ParamStyle.SQL;
						break;
					default:
						properties.ParamStyleType = ProcedureProperties.ParamStyle.DB2GENERAL;
						break;
				}
				// Nullable catalog flags map onto the three-state enum: no value stays null so the
				// property grid shows it as unspecified, and true or false become True or False.
				// External action and savepoint level below follow the same pattern.
				if (!m_origcnsProcedure.Deterministic.HasValue)
					properties.Deterministic = null;
				else
					properties.Deterministic = m_origcnsProcedure.Deterministic.Value ? MultiTrueFalseEnum.True : MultiTrueFalseEnum.False;

				if (!m_origcnsProcedure.HasExternalAction.HasValue)
					properties.ExternalAction = null;
				else
					properties.ExternalAction = m_origcnsProcedure.HasExternalAction.Value ? MultiTrueFalseEnum.True : MultiTrueFalseEnum.False;

				if (!m_origcnsProcedure.NewSavePoint.HasValue)
					properties.NewSavepointLevel = null;
				else
					properties.NewSavepointLevel = m_origcnsProcedure.NewSavePoint.Value ? MultiTrueFalseEnum.True : MultiTrueFalseEnum.False;

				properties.DBInformation = m_origcnsProcedure.HasDbInfo;
				properties.InheritSpecialRegisters = m_origcnsProcedure.InheritSpecialRegisters;
				properties.CallNullInput = m_origcnsProcedure.NullCall;
				properties.Comment = m_origcnsProcedure.Comments;
				properties.Published = m_origcnsProcedure.Published;
				// For a sourced procedure the source routine is copied. SourcePackage takes the
				// routine's Owner only when its parent node is not a schema; otherwise it stays
				// null and GenerateScript builds a schema-level path to the source.
				if (m_origcnsProcedure.Sourced)
				{
					properties.SourceSchema = m_origcnsProcedure.SourceRoutine.SchemaName;
					properties.SourcePackage = m_origcnsProcedure.SourceRoutine.Parent.Type != SQLObject.SCHEMA ? m_origcnsProcedure.SourceRoutine.Owner : null;
					properties.SourceName = m_origcnsProcedure.SourceRoutine.Name;
					properties.ParamCount = m_origcnsProcedure.SourceParameterCount;
					properties.UniqueID = m_origcnsProcedure.SourceUniqueID;
					if (!string.IsNullOrEmpty(m_origcnsProcedure.SourceServer))
					{
						// The server reference is built from the connection's type location, a
						// fixed schema segment and the encoded server name; with no server name
						// ForServer is left as it was.
						properties.ForServer = new Quest.Toad.DB2.Trl.FederatedSystem.ServerTrl(Connection.TypeTrl.Location + "/QUEST_SCHEMA_PLACE_HOLDER/" + TrlParser.Encode(m_origcnsProcedure.SourceServer), Connection); //No LOC
					}
					// Only ClientSpecified carries a result-set list; CallerAll and ClientAll
					// leave ReturnedResultSets untouched.
					switch (m_origcnsProcedure.SourceWithReturn)
					{
						case CNS2Procedure_UDB.WithReturnTypeInd.CallerAll:
							properties.WithReturn = ProcedureProperties.WithReturnEnum.CallerAll;
							break;
						case CNS2Procedure_UDB.WithReturnTypeInd.ClientAll:
							properties.WithReturn = ProcedureProperties.WithReturnEnum.ClientAll;
							break;
						case CNS2Procedure_UDB.WithReturnTypeInd.ClientSpecified:
							properties.WithReturn = ProcedureProperties.WithReturnEnum.ClientSpecified;
							properties.ReturnedResultSets = m_origcnsProcedure.SourceReturnedResultSets;
							break;
					}
				}
				// Parameters are loaded only for an existing definition, so a new procedure starts
				// with an empty list.
				LoadParameters(m_origcnsProcedure);
			}
			// A new procedure, or one whose definition was not found, starts with the SQL template
			// as its body.
			memoEdit1.Editor.Text = m_origcnsProcedure == null ? DefaultSQLBody : m_origcnsProcedure.Body;
		}

		/// <summary>
		/// Rebuilds properties.Parameters from a loaded definition. The grid is unbound first and
		/// each old parameter unhooked and unregistered, so no refresh runs against a list being
		/// cleared and dropped parameters stop raising updates.
		/// </summary>
		private void LoadParameters(CNS2Procedure_UDB procedure)
		{
			gridParameter.DataSource = null;
			foreach (ParameterProperties param in properties.Parameters)
			{
				param.CommonUpdated -= ParameterPropertiesUpdated;
				UnregisterObject(param);
			}

			properties.Parameters.Clear();

			if (procedure.ParamsCount > 0)
			{
				foreach (CNS2Parameter_UDB cnsParameter in procedure.Parameters)
				{
					ParameterProperties newParam = new ParameterProperties(this, false);
					newParam.ProcedureProperties = properties;
					newParam.CommonUpdated += ParameterPropertiesUpdated;
					// Names the model marks as generated show as empty in the grid; GenerateScript
					// derives a new generated name from the ordinal when the name is still empty
					// at script time.
					if (!CNS2Node.IsFakeName(cnsParameter.Name))
					{
						newParam.paramName = NameToUI(cnsParameter.Name);
						newParam.originalparamName = cnsParameter.Name;
					}
					else
					{
						newParam.paramName = String.Empty;
					}

					// Catalog type names are turned into the labels the type selector uses: CHAR
					// becomes CHARACTER, and the custom kinds become mixed-case labels that
					// GenerateScript and checkAllProperties match after upper-casing.
					newParam.paramDatatype = cnsParameter.Datatype.GetFriendlyName().Trim().ToUpperInvariant();
					if (newParam.paramDatatype == "CHAR") //--> CHARACTER //No LOC
					{
						newParam.paramDatatype = "CHARACTER"; //No LOC
					}
					else if (newParam.paramDatatype == "USER DEFINED") //No LOC
					{
						newParam.paramDatatype = "Distinct Type"; //No LOC
					}
					else if (newParam.paramDatatype == "ARRAY TYPE") //No LOC
					{
						newParam.paramDatatype = "Array Type"; //No LOC
					}
					else if (newParam.paramDatatype == "CURSOR TYPE") //No LOC
					{
						newParam.paramDatatype = "Cursor Type"; //No LOC
					}
					else if (newParam.paramDatatype == "ROW TYPE") //No LOC
					{
						newParam.paramDatatype = "Row Type"; //No LOC
					}

					// Every anchored parameter is shown as Anchored Type, whatever type name was
					// derived above.
					if (cnsParameter.AnchoredType != CNS2Parameter_UDB.ParmAnchoredInd.NONE)
					{
						newParam.paramDatatype = "Anchored Type"; //No LOC
					}

					// Custom types pass their owner and name to RebuildTypeTrls; built-in types
					// pass nulls for both.
					TrlParser typeParser = new TrlParser(ProcedureTrl);
					newParam.RebuildTypeTrls(typeParser, newParam.paramDatatype, cnsParameter.Datatype.Custom == null ? null : cnsParameter.Datatype.Custom.Owner, cnsParameter.Datatype.Custom == null ? null : cnsParameter.Datatype.Custom.Name);

					// ROW anchoring is passed as the final flag; object anchoring passes false.
					if (newParam.paramDatatype.StartsWith("Anchored") && cnsParameter.AnchoredTo != null) //No LOC
					{
						newParam.RebuildAnchoredType(cnsParameter.AnchoredTo.Schema, cnsParameter.AnchoredTo.NameContext, cnsParameter.AnchoredTo.Name,
							cnsParameter.AnchoredType == CNS2Parameter_UDB.ParmAnchoredInd.ROW );

					}

					newParam.paramMode = XlateDirection(cnsParameter.Type);
					// LOB precision is a byte count that FunctionForm.XlateLength splits into a
					// length and a unit; XlateLength in this form multiplies them back when
					// scripting.
					if (newParam.paramDatatype.ToUpperInvariant().EndsWith("LOB"))
					{
						long Len;
						SelectTypeControl.LOBUnits Units;

						Doe.Function.FunctionForm.XlateLength(cnsParameter.Datatype.Precision, out Len, out Units);
						newParam.paramSize = Len;
						newParam.lobUnit = Units;
					}
					else if (newParam.paramDatatype == "DECFLOAT") //No LOC
					{
						// DECFLOAT keeps only its precision; size and scale stay at the
						// parameter's initial values.
						newParam.paramPrecision = cnsParameter.Datatype.Precision;
					}
					else
					{
						newParam.paramSize = cnsParameter.Datatype.Precision;
						// For TIMESTAMP the catalog scale is the fractional-seconds precision:
						// TIMESTAMP(6) arrives with scale 6 and is stored as paramPrecision 6, and
						// GenerateScript writes paramPrecision back into Scale. A TIMESTAMP with
						// scale 0 stores 0 in paramScale instead.
						if (newParam.paramDatatype == "TIMESTAMP" && cnsParameter.Datatype.Scale > 0) //No LOC
							newParam.paramPrecision = cnsParameter.Datatype.Scale;
						else
							newParam.paramScale = cnsParameter.Datatype.Scale;
					}
					// The catalog sequence number becomes the ordinal that the grid sorts on and
					// that the move buttons swap.
					newParam.paramOrdinal = cnsParameter.SeqNo;
					newParam.paramBitData = cnsParameter.Datatype.Subtype == CNS2Datatype.SubtypeInd.FOR_BIT_DATA;

					if (!string.IsNullOrEmpty(cnsParameter.DataDefault))
					{
						// Only a non-empty default is translated; otherwise the parameter keeps
						// the default type it was constructed with.
						XlateDataDefault(cnsParameter.DataDefault, newParam);
					}

					// Now finished.
					properties.Parameters.Add(newParam);
					// Paired with the UnregisterObject calls made when the parameter is removed or
					// the list is reloaded.
					RegisterObject(newParam);
				}

				// The first parameter fills the side property grid; with no parameters the grid is
				// cleared.
				if (properties.Parameters.Count > 0)
				{
					propertyGridParam.SelectedObject = properties.Parameters[0];
				}
			}
			else
			{
				propertyGridParam.SelectedObject = null;
			}

			// The grid is bound only when there is at least one parameter; btnAddParameter_Click
			// binds it on the first add if it is still unbound.
			if (properties.Parameters.Count > 0)
			{
				gridParameter.DataSource = properties.Parameters;
			}
			gridViewParam.RefreshData();
		}

		/// <summary>
		/// Maps the catalog direction onto the mode enum; any value other than IN, OUT or INOUT
		/// falls back to Input.
		/// </summary>
		private ParmDirEnum XlateDirection(CNS2Parameter.ParmTypeInd parmType)
		{
			switch (parmType)
			{
				case CNS2Parameter.ParmTypeInd.IN:
					return ParmDirEnum.Input;
				case CNS2Parameter.ParmTypeInd.OUT:
					return ParmDirEnum.Output;
				case CNS2Parameter.ParmTypeInd.INOUT:
					return ParmDirEnum.InOut;
			}
			return ParmDirEnum.Input;
		}

		// create data default string
		private void XlateDataDefault(string cnsDataDefault, ParameterProperties _param)
		{
			// Special registers are matched in both underscore and space spellings and become
			// system defaults, with plain USER mapped to SessionUser. Any other text is tested as
			// a global variable below and, failing that, kept verbatim as a user default.
			switch (cnsDataDefault)
			{
				case "CURRENT_SCHEMA":
				case "CURRENT SCHEMA": //No LOC
					_param.paramDefaultType = ParameterProperties.ParameterDefaultTypeEnum.SysDefault;
					_param.paramSystemDefault = ColumnSystemDefaultEnum.CurrentSchema;
					return;
				case "CURRENT_DATE":
				case "CURRENT DATE": //No LOC
					_param.paramDefaultType = ParameterProperties.ParameterDefaultTypeEnum.SysDefault;
					_param.paramSystemDefault = ColumnSystemDefaultEnum.CurrentDate;
					return;
				case "CURRENT_TIME":
				case "CURRENT TIME": //No LOC
					_param.paramDefaultType = ParameterProperties.ParameterDefaultTypeEnum.SysDefault;
					_param.paramSystemDefault = ColumnSystemDefaultEnum.CurrentTime;
					return;
				case "CURRENT_TIMESTAMP":
				case "CURRENT TIMESTAMP": //No LOC
					_param.paramDefaultType = ParameterProperties.ParameterDefaultTypeEnum.SysDefault;
					_param.paramSystemDefault = ColumnSystemDefaultEnum.CurrentTimestamp;
					return;
				case "CURRENT_USER":
				case "CURRENT USER": //No LOC
					_param.paramDefaultType = ParameterProperties.ParameterDefaultTypeEnum.SysDefault;
					_param.paramSystemDefault = ColumnSystemDefaultEnum.CurrentUser;
					return;
				case "SESSION_USER":
				case "SESSION USER":
				case "USER": //No LOC
					_param.paramDefaultType = ParameterProperties.ParameterDefaultTypeEnum.SysDefault;
					_param.paramSystemDefault = ColumnSystemDefaultEnum.SessionUser;
					return;
				case "SYSTEM_USER":
				case "SYSTEM USER": //No LOC
					_param.paramDefaultType = ParameterProperties.ParameterDefaultTypeEnum.SysDefault;
					_param.paramSystemDefault = ColumnSystemDefaultEnum.SystemUser;
					return;
				case "NULL": //No LOC
					_param.paramDefaultType = ParameterProperties.ParameterDefaultTypeEnum.SysDefault;
					_param.paramSystemDefault = ColumnSystemDefaultEnum.Null;
					return;
			}
			// check it is a global variable
			GlobalVariableTrl globalVariableTrl = null;
			// The text counts as a global variable only if it parses as an object name with a
			// schema and a variable at exactly that location exists in that schema. Example:
			// "S1.GV" is kept as a variable only if S1 lists it; "42" has no schema and becomes a
			// user default with text "42".
			TrlParser parser = new TrlParser(Connection.TypeTrlPath);
			if (TrlUtil.ParseObjectName(cnsDataDefault, parser) && !string.IsNullOrEmpty(parser.Schema))
			{
				TrlParser gvParser = new TrlParser(Connection.TypeTrlPath);
				gvParser.Type = "GLOBALVARIABLE"; //No LOC
				gvParser.Schema = parser.Schema;
				gvParser.DatabaseObject = null;
				foreach (GlobalVariableTrl gvTrl in new GlobalVariableListTrl(gvParser.Trl, Connection).GetTrls())
				{
					if (parser.Trl == gvTrl.Location)
					{
						globalVariableTrl = gvTrl;
						break;
					}
				}
			}
			if (globalVariableTrl != null)
			{
				_param.paramDefaultType = ParameterProperties.ParameterDefaultTypeEnum.GlobalVariableDefault;
				// Schema and variable references are rebuilt on this connection so the property
				// grid can resolve and list them.
				_param.GlobalVariableSchema = new SchemaTrl(Connection.SchemaTrl.Location + "/" + TrlParser.Encode(globalVariableTrl.Parser.Schema), Connection); //No LOC
				_param.GlobalVariableName = new GlobalVariableTrl(globalVariableTrl.Location, Connection);
			}
			else
			{
				_param.paramDefaultType = ParameterProperties.ParameterDefaultTypeEnum.UserDefault;
				_param.paramUserDefault = cnsDataDefault;
			}
		}

		private TrlParser ParseGVName(string gvName)
		{
			return new TrlParser(Connection.TypeTrlPath);
		}
		// outer create cns string
		private void GenerateScript(CNS2Procedure_UDB _cnsProcedure)
		{
			// Schema as it would appear in the create statement; it is passed to ObjectSchema,
			// which returns the type's own schema unchanged.
			string newSchema = TrlUtil.RealObjectName(schemaListControl.GetSchemaForCreateStatement());
			// parameters from during panel
			_cnsProcedure.Parameters.Clear();
			// The model's parameters are cleared above and rebuilt only while the parameters page
			// is shown, so a sourced procedure with the page hidden scripts no parameters.
			if (pgctlParameters.ShowPage)
			{
				// Sorted first so that IndexOf plus one gives the 1-based position passed to
				// CreateParameter.
				properties.Parameters.Sort();
				foreach (ParameterProperties param in properties.Parameters)
				{
					string paramName = NameToModel(param.paramName);
					// An unnamed parameter gets a generated name from its ordinal, e.g. ordinal 3
					// gives GenerateFakeName("3"); LoadParameters shows such names as empty again.
					if (String.IsNullOrEmpty(paramName))
					{
						int generatedNumber = param.paramOrdinal;
						paramName = CNS2Node.GenerateFakeName(generatedNumber.ToString());
					}

					CNS2Parameter_UDB cnsParameter = (CNS2Parameter_UDB)_cnsProcedure.CreateParameter(paramName, properties.Parameters.IndexOf(param) + 1);

					string paramDatatype = param.paramDatatype.ToUpperInvariant();
                    // The stored label CHARACTER is turned back into CHAR on the parameter. The
                    // upper-case local copy still reads CHARACTER, so it reaches the default
                    // branch, where SwitchType receives CHAR from param.paramDatatype.
                    if (paramDatatype == "CHARACTER")
                    {
                        param.paramDatatype = "CHAR";
                    }
                    switch (paramDatatype )
                    {
                        case "DISTINCT TYPE":
                            cnsParameter.Datatype.TypeInd = DorleRia.Schema.Common.PlInterfaces.DataTypeInd.Distinct;
                            cnsParameter.Datatype.SetCustom(ObjectSchema(param.DistinctTypeSchema.Name, newSchema), ObjectName(param.DistinctType));
                            break;
                        case "ARRAY TYPE":
                            cnsParameter.Datatype.TypeInd = DorleRia.Schema.Common.PlInterfaces.DataTypeInd.ARRAY;
                            cnsParameter.Datatype.SetCustom(ObjectSchema(param.ArrayTypeSchema.Name, newSchema), ObjectName(param.ArrayTypeName));
                            break;
                        case "CURSOR TYPE":
                            cnsParameter.Datatype.TypeInd = DorleRia.Schema.Common.PlInterfaces.DataTypeInd.CURSOR;
                            cnsParameter.Datatype.SetCustom(ObjectSchema(param.CursorTypeSchema.Name, newSchema), ObjectName(param.CursorTypeName));
                            break;
                        case "ROW TYPE":
                            cnsParameter.Datatype.TypeInd = DorleRia.Schema.Common.PlInterfaces.DataTypeInd.ROWTYPE;
                            cnsParameter.Datatype.SetCustom(ObjectSchema(param.RowTypeSchema.Name, newSchema), ObjectName(param.RowTypeName));
                            break;
                        // Anchoring to a table or view row becomes ROW, and column or global
                        // variable value anchoring becomes OBJECT. Column-value anchors take
                        // schema, object and column from TypeColumnTrl, all others take schema and
                        // object from TypeTrl; with no AnchoredType only the Reference type is
                        // set.
                        case "ANCHORED TYPE":
                            cnsParameter.Datatype.TypeInd = DorleRia.Schema.Common.PlInterfaces.DataTypeInd.Reference;
                            if (param.AnchoredType != null)
                            {
                                AnchoredTypeProperties anchoredTypeProperties = param.AnchoredType;

                                switch (anchoredTypeProperties.AnchorTo)
                                {
                                    case AnchoredTypeProperties.AnchoredTypeEnum.TableViewColumnRowType:
                                        cnsParameter.AnchoredType = CNS2Parameter_UDB.ParmAnchoredInd.ROW;
                                        break;
                                    case AnchoredTypeProperties.AnchoredTypeEnum.TableViewColumnValue:
                                    case AnchoredTypeProperties.AnchoredTypeEnum.GlobalVariableValue:
                                        cnsParameter.AnchoredType = CNS2Parameter_UDB.ParmAnchoredInd.OBJECT;
                                        break;
                                    default:
                                        break;
                                }

                                if (anchoredTypeProperties.AnchorTo != AnchoredTypeProperties.AnchoredTypeEnum.TableViewColumnValue
                                    && anchoredTypeProperties.TypeTrl != null)
                                {
                                    cnsParameter.AnchoredTo = new CNS2FullName(anchoredTypeProperties.TypeTrl.Parser.Schema, anchoredTypeProperties.TypeTrl.Parser.DatabaseObject);
                                }
                                else if (anchoredTypeProperties.AnchorTo == AnchoredTypeProperties.AnchoredTypeEnum.TableViewColumnValue
                                    && anchoredTypeProperties.TypeColumnTrl != null)
                                {
                                    cnsParameter.AnchoredTo = new CNS2FullName(anchoredTypeProperties.TypeColumnTrl.Parser.Schema, anchoredTypeProperties.TypeColumnTrl.Parser.DatabaseObject, anchoredTypeProperties.TypeColumnTrl.Name);
                                }

                            }
                            break;
                        default:
                            cnsParameter.Datatype.TypeInd = CNS2Datatype.SwitchType(param.paramDatatype);
                            // LOB sizes are converted to bytes by XlateLength, decimal-like types
                            // take precision and scale, and every other type uses paramSize as its
                            // precision.
                            if (paramDatatype.EndsWith("LOB"))
                            {
                                cnsParameter.Datatype.Precision = XlateLength(param.paramSize, param.lobUnit);
                            }
                            else if (paramDatatype == "DECIMAL" || paramDatatype == "DECFLOAT" || paramDatatype == "NUMBER" || paramDatatype == "NUMERIC")
                            {
                                cnsParameter.Datatype.Precision = (int)param.paramPrecision;
                                cnsParameter.Datatype.Scale = (int)param.paramScale;
                            }
                            else
                            {
                                cnsParameter.Datatype.Precision = (int)param.paramSize;
                            }

                            // TIMESTAMP
                            cnsParameter.Datatype.Scale = (paramDatatype == "TIMESTAMP") ? (int)param.paramPrecision : (int)param.paramScale;

                            // The bit-data flag is written for every built-in type; FOR_BIT_DATA
                            // only when set, otherwise NONE.
                            cnsParameter.Datatype.Subtype = param.paramBitData ? CNS2Datatype.SubtypeInd.FOR_BIT_DATA : CNS2Datatype.SubtypeInd.NONE;

                            break;
                    }

					// Any mode other than Input or Output scripts as INOUT.
					if (param.paramMode == ParmDirEnum.Input)
					{
						cnsParameter.Type = CNS2Parameter.ParmTypeInd.IN;
					}
					else if (param.paramMode == ParmDirEnum.Output)
					{
						cnsParameter.Type = CNS2Parameter.ParmTypeInd.OUT;
					}
					else
					{
						cnsParameter.Type = CNS2Parameter.ParmTypeInd.INOUT;
					}

					// An empty default leaves DataDefault unset on the model parameter.
					if (!string.IsNullOrEmpty(param.paramDefaultValue))
					{
						cnsParameter.DataDefault = param.paramDefaultValue;
					}
				}
			}

            // PL/SQL is scripted as SQL-bodied with language SQL and the PLSQL flag set; that flag
            // makes the block below skip all options, so a PL/SQL procedure carries only
            // published, comment and body from this method.
            switch (properties.ProcType)
            {
                case ProcedureProperties.ProcedureTypeEnum.SQL:
                    _cnsProcedure.Origin = CNS2Procedure_UDB.OriginInd.SQLBodied;
                    break;
                case ProcedureProperties.ProcedureTypeEnum.EXTERNAL:
                    _cnsProcedure.Origin = CNS2Procedure_UDB.OriginInd.UserDefinedExternal;
                    break;
                case ProcedureProperties.ProcedureTypeEnum.SOURCED:
                    _cnsProcedure.Origin = CNS2Procedure_UDB.OriginInd.UserDefinedSourced;
                    break;
                case ProcedureProperties.ProcedureTypeEnum.PLSQL:
                    _cnsProcedure.Origin = CNS2Procedure_UDB.OriginInd.SQLBodied;
                    _cnsProcedure.Language = CNS2Procedure_UDB.LanguageInd.SQL;
                    _cnsProcedure.PLSQL = true;
                    break;
            }

            if (!_cnsProcedure.PLSQL)
            {
                // For an alter or create-like the specific name from properties is written here;
                // for a create, GetScript has already set it.
                if (!IsCreate)
                    _cnsProcedure.SpecificName = properties.SpecificName;

                if (properties.ProcType == ProcedureProperties.ProcedureTypeEnum.SOURCED)
                {
                    _cnsProcedure.Sourced = true;

                    string schemaName = properties.SourceSchema;
                    // The source path is built as schema, then the package if one is named, then
                    // the routine as a Function node, each name passed through RealObjectName.
                    // Example: schema S, package P and name R give S, P, R; with no package the
                    // path is S, R.
                    NodeId nodeId = NodeId.Create(TrlUtil.RealObjectName(schemaName),
                                                  SQLObject.SCHEMA, null);

                    string packageName = properties.SourcePackage;
                    if (!string.IsNullOrEmpty(packageName))
                    {
                        nodeId = NodeId.Create(nodeId, TrlUtil.RealObjectName(packageName), SQLObject.PACKAGE, null);
                    }

                    string procName = properties.SourceName;
                    nodeId = NodeId.Create(nodeId, TrlUtil.RealObjectName(procName), SQLObject.Function, null);
                    _cnsProcedure.SourceRoutine = nodeId;
                    _cnsProcedure.SourceParameterCount = properties.ParamCount;
                    _cnsProcedure.SourceUniqueID = properties.UniqueID;
                    // When reached from GetScript, ForServer is set, because checkAllProperties
                    // reports a missing server for sourced procedures and GetScript then stops.
                    _cnsProcedure.SourceServer = properties.ForServer.Parser.DatabaseObject;

                    switch (properties.WithReturn)
                    {
                        case ProcedureProperties.WithReturnEnum.CallerAll:
                            _cnsProcedure.SourceWithReturn = CNS2Procedure_UDB.WithReturnTypeInd.CallerAll;
                            break;
                        case ProcedureProperties.WithReturnEnum.ClientAll:
                            _cnsProcedure.SourceWithReturn = CNS2Procedure_UDB.WithReturnTypeInd.ClientAll;
                            break;
                        case ProcedureProperties.WithReturnEnum.ClientSpecified:
                            _cnsProcedure.SourceWithReturn = CNS2Procedure_UDB.WithReturnTypeInd.ClientSpecified;
                            _cnsProcedure.SourceReturnedResultSets = ResultSetsPropertyControl.GetString(ResultSetsPropertyControl.GetList(properties.ReturnedResultSets));
                            break;
                    }
                }
                else
                {
                    // The combo text, not ProcType, decides whether the language is forced to SQL;
                    // External uses the language chosen in the property grid.
                    if (cbxSpecificType.Text == TypeSQL)
                    {
                        _cnsProcedure.Language = CNS2Procedure_UDB.LanguageInd.SQL;
                    }
                    else
                    {
                        switch (properties.ProcLanguage)
                        {
                            case ProcedureProperties.Language.C:
                                _cnsProcedure.Language = CNS2Procedure_UDB.LanguageInd.C;
                                break;
                            case ProcedureProperties.Language.COBOL:
                                _cnsProcedure.Language = CNS2Procedure_UDB.LanguageInd.COBOL;
                                break;
                            case ProcedureProperties.Language.JAVA:
                                _cnsProcedure.Language = CNS2Procedure_UDB.LanguageInd.JAVA;
                                break;
                            case ProcedureProperties.Language.CLR:
                                _cnsProcedure.Language = CNS2Procedure_UDB.LanguageInd.PLI;
                                break;
                            case ProcedureProperties.Language.OLE:
                                _cnsProcedure.Language = CNS2Procedure_UDB.LanguageInd.REXX;
                                break;
                        }
                    }

                    switch (properties.ProgramType)
                    {
                        case ProcedureProperties.ProgramTypeEnum.DEFAULT:
                            _cnsProcedure.ProgramType = CNS2Procedure_UDB.ProgramTypeInd.None;
                            break;
                        case ProcedureProperties.ProgramTypeEnum.MAIN:
                            _cnsProcedure.ProgramType = CNS2Procedure_UDB.ProgramTypeInd.MAIN;
                            break;
                        case ProcedureProperties.ProgramTypeEnum.SUBROUTINE:
                            _cnsProcedure.ProgramType = CNS2Procedure_UDB.ProgramTypeInd.SUB;
                            break;
                    }

                    _cnsProcedure.Fenced = properties.Fenced;
                    _cnsProcedure.Threadsafe = properties.Threadsafe;
                    // Commit-on-return and autonomous are scripted only from 9.7 on: a server at
                    // 9.5 skips them, while 9.7 or any major version above 9 includes them.
                    if (Connection.Version.Major > 9 || (Connection.Version.Major == 9 && Connection.Version.Minor >= 7))
                    {
                        _cnsProcedure.CommitOnReturn = properties.CommitOnReturn;
                        _cnsProcedure.Autonomous = properties.Autonomous;
                    }
                    _cnsProcedure.ExternalName = properties.ExternalName;
                    // The result-set count is narrowed to short for the model.
                    _cnsProcedure.DynamicResSets = (short)properties.ResultSets;

                    switch (properties.ParamCCSIDType)
                    {
                        case ProcedureProperties.ParamCCSID.ASCII:
                            _cnsProcedure.ParameterCCSID = DB2EncodingInd.ASCII;
                            break;
                        case ProcedureProperties.ParamCCSID.UNICODE:
                            _cnsProcedure.ParameterCCSID = DB2EncodingInd.UNICODE;
                            break;
                        default:
                            _cnsProcedure.ParameterCCSID = DB2EncodingInd.NOT_SPECIFIED;
                            break;
                    }

                    switch (properties.ParamStyleType)
                    {
                        case ProcedureProperties.ParamStyle.DB2GENERAL:
                            _cnsProcedure.ParameterStyle = CNS2Procedure_UDB.ParameterStyleInd.DB2GENERAL;
                            break;
                        case ProcedureProperties.ParamStyle.DB2SQL:
                            _cnsProcedure.ParameterStyle = CNS2Procedure_UDB.ParameterStyleInd.DB2SQL;
                            break;
                        case ProcedureProperties.ParamStyle.GENERAL:
                            _cnsProcedure.ParameterStyle = CNS2Procedure_UDB.ParameterStyleInd.GENERAL;
                            break;
                        case ProcedureProperties.ParamStyle.GNRLNULL:
                            _cnsProcedure.ParameterStyle = CNS2Procedure_UDB.ParameterStyleInd.GENERAL_WITH_NULLS;
                            break;
                        case ProcedureProperties.ParamStyle.JAVA:
                            _cnsProcedure.ParameterStyle = CNS2Procedure_UDB.ParameterStyleInd.JAVA;
                            break;
                        case ProcedureProperties.ParamStyle.SQL:
                            _cnsProcedure.ParameterStyle = CNS2Procedure_UDB.ParameterStyleInd.SQL;
                            break;
                        default:
                            _cnsProcedure.ParameterStyle = CNS2Procedure_UDB.ParameterStyleInd.Blank;
                            break;
                    }

                    // A null savepoint level stays null; otherwise true only for True.
                    if (!properties.NewSavepointLevel.HasValue)
                        _cnsProcedure.NewSavePoint = null;
                    else
                        _cnsProcedure.NewSavePoint = (properties.NewSavepointLevel == MultiTrueFalseEnum.True);

                    _cnsProcedure.HasDbInfo = properties.DBInformation;
                    _cnsProcedure.InheritSpecialRegisters = properties.InheritSpecialRegisters;
                    _cnsProcedure.NullCall = properties.CallNullInput;
                }

                // Data access is scripted for every non-PL/SQL kind, sourced included.
                switch (properties.SQLDataType)
                {
                    case ProcedureProperties.SQLData.MODIFIES_SQL_DATA:
                        _cnsProcedure.SqlDataAccess = CNS2Procedure_UDB.DataAccessInd.MODIFIES_SQL_DATA;
                        break;
                    case ProcedureProperties.SQLData.CONTAINS_SQL:
                        _cnsProcedure.SqlDataAccess = CNS2Procedure_UDB.DataAccessInd.CONTAINS_SQL;
                        break;
                    case ProcedureProperties.SQLData.READS_SQL_DATA:
                        _cnsProcedure.SqlDataAccess = CNS2Procedure_UDB.DataAccessInd.READS_SQL_DATA;
                        break;
                    case ProcedureProperties.SQLData.NO_SQL:
                        _cnsProcedure.SqlDataAccess = CNS2Procedure_UDB.DataAccessInd.NO_SQL;
                        break;
                    default:
                        _cnsProcedure.SqlDataAccess = CNS2Procedure_UDB.DataAccessInd.None;
                        break;
                }

                if (!_cnsProcedure.PLSQL)
                {
                    // Null external action and determinism stay null on the model; True and False
                    // become true and false.
                    if (!properties.ExternalAction.HasValue)
                        _cnsProcedure.HasExternalAction = null;
                    else
                        _cnsProcedure.HasExternalAction = (properties.ExternalAction == MultiTrueFalseEnum.True);

                    if (!properties.Deterministic.HasValue)
                        _cnsProcedure.Deterministic = null;
                    else
                        _cnsProcedure.Deterministic = (properties.Deterministic == MultiTrueFalseEnum.True);
                }
            }

            // Published and comment are scripted for every kind, PL/SQL included.
            _cnsProcedure.Published = properties.Published;
            _cnsProcedure.Comments = properties.Comment;

            // parameters on body panel
            if (pgctlSqlBody.ShowPage)
            {
                // The body is taken only from the body page and only when it differs from the
                // template of the current kind; External and Sourced hide the page and carry no
                // new body. An untouched template leaves Body as it was, which for an alter is the
                // copied original body.
                string bodyText = memoEdit1.Editor.Text;
                if (!String.IsNullOrEmpty(bodyText))
                {
                    if (properties.ProcType == ProcedureProperties.ProcedureTypeEnum.SQL && bodyText != DefaultSQLBody)
                    {
                        _cnsProcedure.Body = memoEdit1.Editor.Text;
                    }
                    else
                    {
                        if (properties.ProcType == ProcedureProperties.ProcedureTypeEnum.PLSQL && bodyText != DefaultPLSQLBody)
                        {
                            // A new PL/SQL body goes through FixPLSQLBody; an alter keeps the text
                            // exactly as typed.
                            _cnsProcedure.Body = IsAlter ? bodyText : FixPLSQLBody(bodyText);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the given type schema as is.
        /// </summary>
        private string ObjectSchema(string schema, string procSchema)
        {
                return schema;
        }

        /// <summary>
        /// Returns the referenced object's name, or "???" for a null reference; checkAllProperties
        /// reports unselected type names before GetScript reaches this.
        /// </summary>
        private string ObjectName(ITrl objectTrl)
        {
            if (objectTrl != null)
                return objectTrl.Name;
            else
                return "???"; //No LOC
        }

		/// <summary>
		/// Converts a LOB size and unit to bytes. Values above int.MaxValue, such as 2 GBytes
		/// (2147483648), are capped before the cast to int.
		/// </summary>
		private int XlateLength(long specLength, SelectTypeControl.LOBUnits specSizeType)
		{
			// Example: 512 KBytes gives 512 × 1024 = 524288. Any other unit leaves the length as
			// given.
			long multPart = specLength;
			switch (specSizeType)
			{
				case SelectTypeControl.LOBUnits.KBytes:
					multPart *= 1024L;
					break;
				case SelectTypeControl.LOBUnits.MBytes:
					multPart *= 1048576L;
					break;
				case SelectTypeControl.LOBUnits.GBytes:
					multPart *= 1073741824L;
					break;
			}
			if (multPart > int.MaxValue)
			{
				multPart = int.MaxValue;
			}
			return (int)multPart;
		}

		private string FixPLSQLBody(string strBody)
		{
			// Trailing whitespace and one statement terminator are removed first, so "...END;"
			// with terminator ";" becomes "...END".
			string body = strBody.TrimEnd();
			if (body.EndsWith(Connection.StatementTerminator))
			{
				body = body.Substring(0, body.Length - Connection.StatementTerminator.Length);
				body = body.TrimEnd();
			}
			// The procedure name is appended only when the text ends in END preceded by
			// whitespace: "...\nEND" with name MYPROC becomes "...\nEND MYPROC", while text ending
			// "END MYPROC" or "BACKEND" is left alone, and a bare "END" of length 3 is too short
			// to match.
			if (body.ToUpperInvariant().EndsWith("END") && body.Length > 3 && Char.IsWhiteSpace(body[body.Length - 4]))
			{
				// Append procedure name to end statement if missing
				body = body + " " + NameToModel(textName.Text);
			}
			return body;
		}
		#endregion

		#region public functions
		// right panel
		private void InitializeProcedure()
		{
			// Version flag read before the combo handler runs, since that handler uses it to show
			// the default column.
			isV97 = Connection.Version >= Constants.Versions.V97;
			// The combo is filled before loading so GetProcedureInformation can select one of its
			// entries; while properties is still null the combo handler returns without effect.
			BuildProcedureTypeCombo();
			GetProcedureInformation(); // init cnsprocedure, properties
			// When no definition was loaded here, the object could not be found. The warning is
			// shown and the dialog cancels.
			if (isAlter || IsCreateLike)
			{
				// For alter or create-like, a null definition means the lookup failed: the user is
				// warned, the cached lists refreshed and the dialog cancelled before anything else
				// is bound. An alter also locks the schema and name.
				if (properties != null && m_origcnsProcedure != null)
				{
					schemaListControl.SchemaName = properties.Schema;
					if (isAlter)
					{
						schemaListControl.Enabled = false;
						textName.Text = NameToUI(properties.Name);
						textName.Enabled = false;
					}
				}
				else
				{
					WarnInvalid(Trl);
					buttonPanelControl_CancelButtonClick(null, null);
					return;
				}
			}

			DB2ObjectTrl db2ObjTrl = Trl as DB2ObjectTrl;
			// An object opened inside a module shows that module and pins the schema to the
			// reference's schema; both fields are disabled, and GetScript puts the module into the
			// node path.
			if (db2ObjTrl != null && !string.IsNullOrEmpty(db2ObjTrl.Module))
			{
				properties.Module = db2ObjTrl.Module;

				modulePanel.Visible = true;
				moduleTextEdit.Text = db2ObjTrl.Module;
				moduleTextEdit.Enabled = false;
				schemaListControl.SchemaName = Trl.Parser.Schema;
				schemaListControl.Enabled = false;
			}
			else
			{
				modulePanel.Visible = false;
			}

			// bind properties to the property grid			
			propertyGrid.SelectedObject = properties;
			// The handler is called directly so page visibility, buttons and ProcType match the
			// combo text even if setting the text raised no change event while properties was
			// null.
			RegisterObject(properties);
			cbxSpecificType_SelectedValueChanged(this, null);
			// Help files and topic ids for the SQL page and the General, Parameters and SQL body
			// pages.
			helpTopicProvider.SetHelpFile(base.SqlPageControl, "Toad.chm"); //No LOC
			helpTopicProvider.SetHelpTopic(base.SqlPageControl, "1010"); //No LOC
			helpTopicProvider.SetHelpFile(pgctlGeneral, "TS90.chm"); //No LOC
			helpTopicProvider.SetHelpFile(pgctlParameters, "TS90.chm"); //No LOC
			helpTopicProvider.SetHelpFile(pgctlSqlBody, "TS90.chm"); //No LOC
			helpTopicProvider.SetHelpTopic(pgctlGeneral, "70"); //No LOC
			helpTopicProvider.SetHelpTopic(pgctlParameters, "73"); //No LOC
			helpTopicProvider.SetHelpTopic(pgctlSqlBody, "71"); //No LOC
		}

		// check whether throw a warning exception for invalid procedure.
		private void WarnInvalid(ITrl trl)
		{
			// Schema display is forced on only while the message text is built and restored
			// afterwards, so the reference's own display setting is unchanged.
			bool oldShowSchema = false;
			ObjectTrl objTrl = trl as ObjectTrl;
			if (objTrl != null)
			{
				oldShowSchema = objTrl.ShowSchema;
				objTrl.ShowSchema = true;
			}
			string ail = string.Format(Global.GetString("Unable to locate {0} {1}."), trl.Parser.Type, trl.DisplayName()) + Environment.NewLine;
			Toolbox.ConfirmationForm.Show(Toolbox.Confirmations.None, Toolbox.ConfirmationButtons.OK, DialogResult.OK, SystemIcons.Warning, Global.ApplicationTitle, ail, null, null);
			// Both the type-wide and the per-schema subroutine lists drop their caches so the next
			// listing is read from the database again.
			SubroutineListTrl trls = new SubroutineListTrl(Connection.TypeTrl.Location + trl.Parser.Type, Connection);
			trls.InvalidateCache();
			trls = new SubroutineListTrl(Connection.TypeTrl.Location + trl.Parser.Type + "/" + TrlParser.Encode(trl.Parser.Schema), Connection); //No LOC
			trls.InvalidateCache();
			if (objTrl != null)
			{
				objTrl.ShowSchema = oldShowSchema;
			}
		}

		// check whether to create or alter a procedure
		private CNS2Procedure_UDB CreateNewCNSProcedure()
		{
			// Reset first so a failed lookup leaves null rather than a previously loaded
			// definition.
			m_origcnsProcedure = null;

			// create script factory
			factory = new DB2Scripter.Factory();
			// for concurrency
			IDbConnection dbConn = Connection.DbWithoutTransaction();
			// The connection is rolled back before use and released in the finally block on every
			// path.
			Connection.RollbackConnection(dbConn);
			try
			{
				factory.SetConnection(dbConn, false);
				if (!IsCreate)
				{
					NodeId nodeId = CNSScripterAdapter.GetCnsIdentifier(ProcedureTrl);

					System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

					try
					{
						// A missing object raises UnableToFindSqlObjectException, caught here so
						// m_origcnsProcedure stays null; any other exception propagates after the
						// connection is released.
						m_origcnsProcedure = ((CNS2Procedure_UDB)factory.GetNode(nodeId, false));
					}
					catch (UnableToFindSqlObjectException)
					{

					}

					System.Windows.Forms.Cursor.Current = Cursors.Default;
				}
			}
			finally
			{
				Connection.Release(dbConn);
			}
			return m_origcnsProcedure;
		}

		// check all the properties
		private void checkAllProperties(ScriptInfo info)
		{
			// Every problem is collected into info.Errors rather than stopping at the first;
			// GetScript scripts nothing while any error is present. Parameter errors point at grid
			// row paramOrdinal - 1.
			if (String.IsNullOrWhiteSpace(textName.Text))
			{
				info.Errors.Add(new ScriptError(GlobalString.MissingName, Global.GetString("Required Procedure name is missing"), pgctlGeneral, textName, null));
			}
			if (String.IsNullOrWhiteSpace(schemaListControl.SchemaName))
			{
				info.Errors.Add(new ScriptError(Global.GetString("Missing Schema"), Global.GetString("Required Procedure schema is missing"), pgctlGeneral, schemaListControl, null));
			}
			if (properties.ProcType == ProcedureProperties.ProcedureTypeEnum.SOURCED)
			{
				if (properties.ForServer == null)
				{
					info.Errors.Add(new ScriptError(Global.GetString("Missing Server name"), Global.GetString("Required Server name is missing"), pgctlGeneral, propertyGrid, "ForServer"));
				}
			}
			if (properties.Parameters.Count > 0)
			{
				// Maps each named parameter's ordinal to its model name for the duplicate check
				// below.
				Dictionary<int, string> uniqueNames = new Dictionary<int, string>();
				foreach (ParameterProperties param in properties.Parameters)
				{
					// Only SQL procedures require parameter names; other kinds accept unnamed
					// parameters, which GenerateScript names from their ordinal.
					if (properties.ProcType == ProcedureProperties.ProcedureTypeEnum.SQL && String.IsNullOrWhiteSpace(param.paramName))
					{
						info.Errors.Add(new ScriptError(Global.GetString("Missing parameter name"), Global.GetString("Parameter name is required for SQL procedures"), pgctlParameters, gridParameter, param.paramOrdinal - 1));
					}
					switch (param.paramDatatype.ToUpperInvariant())
					{
						case "DISTINCT TYPE": //NO LOC
							if (param.DistinctType == null)
							{
								info.Errors.Add(new ScriptError(Global.GetString("Missing Distinct type name"), Global.GetString("Select a distinct type name from the provided list"), pgctlParameters, gridParameter, param.paramOrdinal - 1));
							}
							break;
						case "ARRAY TYPE": //NO LOC
							if (param.ArrayTypeName == null)
							{
								info.Errors.Add(new ScriptError(Global.GetString("Missing Array type name"), Global.GetString("Select an array type name from the provided list"), pgctlParameters, gridParameter, param.paramOrdinal - 1));
							}
							break;
						case "CURSOR TYPE": //NO LOC
							if (param.CursorTypeName == null)
							{
								info.Errors.Add(new ScriptError(Global.GetString("Missing Cursor type name"), Global.GetString("Select a cursor type name from the provided list"), pgctlParameters, gridParameter, param.paramOrdinal - 1));
							}
							break;
						case "ROW TYPE": //NO LOC
							if (param.RowTypeName == null)
							{
								info.Errors.Add(new ScriptError(Global.GetString("Missing Row type name"), Global.GetString("Select a row type name from the provided list"), pgctlParameters, gridParameter, param.paramOrdinal - 1));
							}
							break;
						case "ANCHORED TYPE": //NO LOC
							// Anchored parameters are checked through AnchoredType.TypeTrl.
							if (param.AnchoredType.TypeTrl == null)
							{
								info.Errors.Add(new ScriptError(Global.GetString("Missing Anchored type object name"), Global.GetString("Select an anchored type object name from the provided list"), pgctlParameters, gridParameter, param.paramOrdinal - 1));
							}
							break;
					}

					// A global variable default needs a chosen variable, a user default needs
					// non-empty text, and a system default needs nothing more.
					if (param.paramDefaultType == ParameterProperties.ParameterDefaultTypeEnum.GlobalVariableDefault)
					{
						if (param.GlobalVariableName == null)
						{
							info.Errors.Add(new ScriptError(Global.GetString("Missing Default value"), Global.GetString("Select a default global variable type name from the provided list"), pgctlParameters, gridParameter, param.paramOrdinal - 1));
						}
					}
					else if (param.paramDefaultType == ParameterProperties.ParameterDefaultTypeEnum.UserDefault)
					{
						if (string.IsNullOrEmpty(param.paramDefaultValue))
						{
							info.Errors.Add(new ScriptError(Global.GetString("Missing Default value"), Global.GetString("Enter a user defined default parameter value"), pgctlParameters, gridParameter, param.paramOrdinal - 1));
						}
					}

					if (!string.IsNullOrWhiteSpace(param.paramName)) // name is empty, do not do with it.
					{
						uniqueNames.Add(param.paramOrdinal, NameToModel(param.paramName));
					}
				}

				// check parameter names
				foreach (ParameterProperties currentParam in properties.Parameters)
				{
					// Each parameter is compared with every other named one by model name, so a
					// pair of duplicates gives one error per member: ordinals 1 and 3 both named P
					// give errors on rows 0 and 2.
					foreach (int pOrdinal in uniqueNames.Keys)
					{
						if (pOrdinal != currentParam.paramOrdinal && uniqueNames[pOrdinal] == NameToModel(currentParam.paramName))
						{
							info.Errors.Add(new ScriptError(Global.GetString("Duplicate parameter name"),
								Global.GetString("Parameter name {0} has been used more than once", NameToModel(currentParam.paramName)), pgctlParameters, gridParameter, currentParam.paramOrdinal - 1));
						}
					}
				}
			}

			// common requirements
			if (properties.ProcType == ProcedureProperties.ProcedureTypeEnum.SOURCED && string.IsNullOrEmpty(properties.SourceName))
			{
				info.Errors.Add(new ScriptError(Global.GetString("Missing Source procedure name"), Global.GetString("Specify the source procedure name"), pgctlGeneral, propertyGrid, "SourceName"));
			}

			// pl/sql requirements
			string requiredPLSQLBody = memoEdit1.Editor.Text;
			// Applies only while the body page is shown: empty text, or text still equal to the
			// template of the current kind, is reported as missing.
			if (pgctlSqlBody.ShowPage &&
				(String.IsNullOrEmpty(requiredPLSQLBody)
				|| (properties.ProcType != ProcedureProperties.ProcedureTypeEnum.PLSQL && requiredPLSQLBody == DefaultSQLBody)
				|| (properties.ProcType == ProcedureProperties.ProcedureTypeEnum.PLSQL && requiredPLSQLBody == DefaultPLSQLBody)))
			{
				info.Errors.Add(new ScriptError(Global.GetString("Missing SQL body text"), Global.GetString("Please specify the SQL Procedure body text."), pgctlSqlBody, memoEdit1, null));
			}
		}

		// build procedure type combo items
		private void BuildProcedureTypeCombo()
		{
			// Item order is SQL, then PL/SQL when the database is PL/SQL compatible, External, and
			// Sourced when federation is supported; the first item, SQL, becomes the initial text.
			cbxSpecificType.Properties.Items.Clear();
			cbxSpecificType.Properties.Items.Add(TypeSQL);
			if (this.IsPLSQLSupported())
			{
				cbxSpecificType.Properties.Items.Add(TypePLSQL);
			}
			cbxSpecificType.Properties.Items.Add(TypeExternal);
			if (IsFederatedSupported())
			{
				cbxSpecificType.Properties.Items.Add(TypeSourced);
			}
			cbxSpecificType.Text = cbxSpecificType.Properties.Items[0].ToString();
		}
		private bool IsPLSQLSupported()
		{
			return ((DB2ToadConnection)Connection).DBIsPLSQLCompat();
		}
		private bool IsFederatedSupported()
		{
			// Federated procedures need major version 9 or later and a federated database.
			return Connection.Version.Major >= 9 && ((DB2ToadConnection)Connection).IsDB2Federated();
		}
		#endregion

		#region protected functions
		protected override void Initialize()
		{
			// Schema, module and name controls are registered as qualifiers before base.Initialize
			// runs.
			AddQualifierControl(QualifierTypeEnum.SchemaName, schemaListControl);
			AddQualifierControl(QualifierTypeEnum.ModuleName, moduleTextEdit);
			AddQualifierControl(QualifierTypeEnum.ObjectName, textName);

			base.Initialize();
			base.DatabaseType = "Procedure";

			// Computed before InitializeProcedure, which reads it to decide whether to lock schema
			// and name.
			isAlter = !IsCreate && !IsCreateLike;
			schemaListControl.Connection = Connection;
			schemaListControl.ShowSystemSchemas = false;
			InitializeProcedure();

			// Create-like keeps the loaded settings but clears the object and its name so a new
			// name must be given.
			if (IsCreateLike)
			{
				base.DatabaseObject = string.Empty;
				textName.Text = string.Empty;
			}
			else if (IsCreate)
			{
				LoadDefaultTemplate();
			}
			else
			{ //is alter   
				// The kind of an existing procedure cannot be changed when altering.
				cbxSpecificType.Enabled = false;				
			}

			findShortcut = Global.MainForm.FindShortcut;
			findNextShortcut = Global.MainForm.FindNextShortcut;
			printShortcut = Global.MainForm.PrintShortcut;

			// The editor gets the connection, and KeyDown is hooked for the find and print
			// shortcuts; Dispose detaches it.
			memoEdit1.Connection = Connection;
			memoEdit1.Editor.KeyDown += memoEdit1_KeyDown;
		}

		protected override Type TrlType
		{
			get { return typeof(SubroutineTrl); }
		}

		protected override bool HandleType(ITrl trl)
		{
			// The reference is stored whenever it is a SubroutineTrl, but the form accepts it only
			// on its own connection.
			if (trl is SubroutineTrl)
			{
				this.ProcedureTrl = (SubroutineTrl)trl;
				return trl.Connection == Connection;
			}
			return false;
		}

		public override ScriptInfo GetScript()
		{
			ScriptInfo info = new ScriptInfo();

			// Validation runs first; with any error the returned info holds only the errors.
			checkAllProperties(info);
			if (info.Errors.Count == 0)
			{
				if (factory == null)
					factory = new DB2Scripter.Factory();
				string createScript;
				NotificationInfo notificationInfo;
				// for concurrency
				IDbConnection dbConn = Connection.DbWithoutTransaction();
				Connection.RollbackConnection(dbConn);
				try
				{
					factory.SetConnection(dbConn, false);
					// for creation

					NodeId newNodeId = NodeId.Create(NameToModel(schemaListControl.SchemaName), SQLObject.SCHEMA, null);
					// The node path is schema, then module when one is set, then the procedure
					// keyed by specific name.
					if (!String.IsNullOrWhiteSpace(moduleTextEdit.Text))
					{
						newNodeId = NodeId.Create(newNodeId, NameToModel(moduleTextEdit.Text), SQLObject.MODULE, null);
					}

					string specificName;
					// A create without a specific name keys the node with a generated name; any
					// case other than create uses the loaded definition's specific name.
					if (IsCreate && string.IsNullOrEmpty(properties.SpecificName))
						specificName = CNS2Node.GenerateFakeName();
					else if (IsCreate)
						specificName = NameToModel(properties.SpecificName);
					else
						specificName = m_origcnsProcedure.SpecificName;

					newNodeId = NodeId.Create(newNodeId, specificName, SQLObject.PROCEDURE, null);
					// Create and create-like use the create settings, everything else the alter
					// settings.
					if (IsCreate || IsCreateLike)
					{
						DDLScriptAdapter.setFactorySettings(factory, Connection);
					}
					else
					{
						DDLScriptAdapter.setFactorySettingsForAlter(factory, Connection);
					}

					// create cns
					CNS2Procedure_UDB cnsProcedure = (CNS2Procedure_UDB)factory.CreateAddNode(newNodeId);
					// An alter starts from a copy of the original so unedited attributes are kept
					// and ScriptAlter can compare the two; otherwise name and specific name come
					// from properties. GenerateScript then overlays the edits.
					if (IsAlter)
					{
						m_origcnsProcedure.CopyTo(cnsProcedure);
					}
					else
					{
						cnsProcedure.TrueName = properties.Name;
						cnsProcedure.SpecificName = properties.SpecificName;
					}
					GenerateScript(cnsProcedure);

					// initialize trl
					TrlParser trlParser = new TrlParser(Connection.TypeTrl);
					// Reference for the create notification: type PROCEDURE, the node's schema,
					// the specific name or empty, and the signature in Extra.
					trlParser.Type = "PROCEDURE"; //No LOC
					trlParser.Schema = TrlUtil.RealObjectName(newNodeId.GetParent(SQLObject.SCHEMA).Name);
					if (properties.SpecificName != String.Empty)
					{
						trlParser.DatabaseObject = TrlUtil.RealObjectName(properties.SpecificName);
					}
					else
					{
						trlParser.DatabaseObject = String.Empty;
					}
					// The signature is the name, "(", each parameter's BuildExtra joined by
					// commas, then ")": name P with two parameters gives "P(" + first + "," +
					// second + ")", and no parameters gives "P()".
					string proctype = TrlUtil.RealObjectName(properties.Name) + "(";
					bool firstParm = true;
					foreach (ParameterProperties param in properties.Parameters)
					{
						if (!firstParm) proctype += ",";
						firstParm = false;
						proctype += param.BuildExtra();
					}
					proctype += ")";
					trlParser.Extra = new string[] { proctype, null, null };

					// fill script info by new cns
					if (isAlter)
					{
						// An alter notifies against the form's original reference and also updates
						// the execute button text; a create notifies against a new SubroutineTrl
						// built from the parser above.
						notificationInfo = new NotificationInfo(Quest.Toad.Notification.ObjectActivity.Alter, Trl);
						createScript = factory.ScriptAlter(m_origcnsProcedure, cnsProcedure, true);
						SetExecuteButtonText(this.factory);
					}
					else
					{
						notificationInfo = new NotificationInfo(Quest.Toad.Notification.ObjectActivity.Create, new SubroutineTrl(trlParser.Trl, Connection));
						createScript = factory.ScriptCreate(cnsProcedure);
					}

					// A commit statement is appended to either script.
					createScript = DDLScriptAdapter.AppendCommitStatement(createScript);
				}
				finally
				{
					Connection.Release(dbConn);
				}
				// The script is attached to the notification after the connection has been
				// released.
				notificationInfo.Append(createScript);
				info.NotificationInfo.Add(notificationInfo);
			}

			return info;
		}

		protected override object GetObjectProperties()
		{
			// Prepares properties for saving as a template: each type and variable reference is
			// copied into its string location field, skipping nulls and locations equal to the
			// parameter's DummyTrl, so SetObjectProperties can rebuild them. The live properties
			// object itself is returned.
			properties.Connection = Connection;
			foreach (ParameterProperties param in properties.Parameters)
			{
				string dummyLoc = param.DummyTrl.Location;
				if (param.DatatypeTrl != null && param.DatatypeTrl.Location != dummyLoc)
				{
					param.DatatypeTrlLocation = param.DatatypeTrl.Location;
				}
				if (param.DistinctTypeSchema != null && param.DistinctTypeSchema.Location != dummyLoc)
				{
					param.DistinctTypeSchemaTrlLocation = param.DistinctTypeSchema.Location;
				}
				if (param.DistinctType != null && param.DistinctType.Location != dummyLoc)
				{
					param.DistinctTypeNameTrlLocation = param.DistinctType.Location;
				}
				if (param.ArrayTypeSchema != null && param.ArrayTypeSchema.Location != dummyLoc)
				{
					param.ArrayTypeSchemaTrlLocation = param.ArrayTypeSchema.Location;
				}
				if (param.ArrayTypeName != null && param.ArrayTypeName.Location != dummyLoc)
				{
					param.ArrayTypeNameTrlLocation = param.ArrayTypeName.Location;
				}
				if (param.CursorTypeSchema != null && param.CursorTypeSchema.Location != dummyLoc)
				{
					param.CursorTypeSchemaTrlLocation = param.CursorTypeSchema.Location;
				}
				if (param.CursorTypeName != null && param.CursorTypeName.Location != dummyLoc)
				{
					param.CursorTypeNameTrlLocation = param.CursorTypeName.Location;
				}
				if (param.RowTypeSchema != null && param.RowTypeSchema.Location != dummyLoc)
				{
					param.RowTypeSchemaTrlLocation = param.RowTypeSchema.Location;
				}
				if (param.RowTypeName != null && param.RowTypeName.Location != dummyLoc)
				{
					param.RowTypeNameTrlLocation = param.RowTypeName.Location;
				}
				if (param.GlobalVariableSchema != null && param.GlobalVariableSchema.Location != dummyLoc)
				{
					param.GlobalVariableSchemaTrlLocation = param.GlobalVariableSchema.Location;
				}
				if (param.GlobalVariableName != null && param.GlobalVariableName.Location != dummyLoc)
				{
					param.GlobalVariableNameTrlLocation = param.GlobalVariableName.Location;
				}
				if (param.AnchoredType != null)
				{
					AnchoredTypeProperties anchoredType = param.AnchoredType;
					if (anchoredType.TypeSchema != null && anchoredType.TypeSchema.Location != dummyLoc)
					{
						anchoredType.TypeSchemaTrlLocation = anchoredType.TypeSchema.Location;
					}
					if (anchoredType.TypeTrl != null && anchoredType.TypeTrl.Location != dummyLoc)
					{
						anchoredType.TypeTrlLocation = anchoredType.TypeTrl.Location;
					}
					if (anchoredType.TypeColumnTrl != null && anchoredType.TypeColumnTrl.Location != dummyLoc)
					{
						anchoredType.TypeColumnTrlLocation = anchoredType.TypeColumnTrl.Location;
					}
				}
			}

			// The body is saved only while the body page is shown.
			if (pgctlSqlBody.ShowPage)
				properties.Body = memoEdit1.Editor.Text;

			if (properties.ProcType == ProcedureProperties.ProcedureTypeEnum.SOURCED && properties.ForServer != null)
			{
				// A sourced procedure's server is saved as its location string, which
				// SetObjectProperties parses back.
				properties.ServerLocation = properties.ForServer.Location;
			}

			return properties;
		}

		protected override void SetObjectProperties(object objectProperties)
		{
			ProcedureProperties newProperties = objectProperties as ProcedureProperties;

			// Anything that is not ProcedureProperties, null included, is ignored.
			if (newProperties == null)
				return;

			// Check for template support if initial settings are unsupported.
			if (newProperties.ProcType == ProcedureProperties.ProcedureTypeEnum.PLSQL && !IsPLSQLSupported())
			{
				// An unsupported template kind is rejected with a message before any state
				// changes, so the current procedure stays loaded.
				TemplateNotSupported(Global.GetString("PL/SQL Procedure templates are not supported on the current database."));
				return;
			}
			else if (newProperties.ProcType == ProcedureProperties.ProcedureTypeEnum.SOURCED && !IsFederatedSupported())
			{
				TemplateNotSupported(Global.GetString("Federated Procedure templates are not supported on the current database."));
				return;
			}

			// The current model is fully detached first: side grid cleared, grid unbound, and
			// every parameter unhooked and unregistered.
			if (properties != null)
			{
				propertyGridParam.SelectedObject = null;
				gridParameter.DataSource = null;
				foreach (ParameterProperties param in properties.Parameters)
				{
					param.CommonUpdated -= ParameterPropertiesUpdated;
					UnregisterObject(param);
				}
				properties.Parameters.Clear();
				UnregisterObject(properties);
			}

			properties = newProperties;
			if (properties != null)
			{
				// SchemaChanged is detached while the schema is set so the handler does not
				// overwrite properties.Schema with the value read back from the control.
				schemaListControl.SchemaChanged -= schemaListControl_SchemaChanged;
				schemaListControl.SchemaName = properties.Schema;
				schemaListControl.SchemaChanged += schemaListControl_SchemaChanged;
				// Setting textName raises textName_TextChanged, which writes NameToModel of the
				// shown text back into properties.Name.
				string objectName = TrlUtil.RealObjectName(properties.Name);
				textName.Text = NameToUI(objectName);
				properties.Owner = this;
				RegisterObject(properties);
				propertyGrid.SelectedObject = properties;
				// Setting the combo text lets cbxSpecificType_SelectedValueChanged show or hide
				// pages for the template's kind.
				switch (properties.ProcType)
				{
					case ProcedureProperties.ProcedureTypeEnum.EXTERNAL:
						cbxSpecificType.Text = TypeExternal;
						break;
					case ProcedureProperties.ProcedureTypeEnum.SQL:
						cbxSpecificType.Text = TypeSQL;
						break;
					case ProcedureProperties.ProcedureTypeEnum.PLSQL:
						cbxSpecificType.Text = TypePLSQL;
						break;
					case ProcedureProperties.ProcedureTypeEnum.SOURCED:
						cbxSpecificType.Text = TypeSourced;
						break;
				}

				// The saved server location is parsed and rebuilt on the current connection; a
				// location without an object name leaves ForServer as loaded.
				if (!string.IsNullOrEmpty(properties.ServerLocation))
				{
					TrlParser trlParser = new TrlParser(properties.ServerLocation);
					if (!string.IsNullOrEmpty(trlParser.DatabaseObject))
					{
						properties.ForServer = new Quest.Toad.DB2.Trl.FederatedSystem.ServerTrl(Connection.TypeTrl.Location + "/" + TrlParser.Encode(trlParser.Schema) + "/" + TrlParser.Encode(trlParser.DatabaseObject), Connection); //No LOC
					}
				}

				// Each parameter is linked back to the new properties and hooked for grid refresh;
				// the first fills the side grid.
				if (properties.Parameters.Count > 0)
				{
					foreach (ParameterProperties param in properties.Parameters)
					{
						param.ProcedureProperties = properties;
						param.CommonUpdated += ParameterPropertiesUpdated;
						RegisterObject(param);
					}
					gridParameter.DataSource = Properties.Parameters;
					propertyGridParam.SelectedObject = properties.Parameters[0];
				}
				gridParameter.DataSource = properties.Parameters;
				// An empty saved body leaves the editor text as it was.
				if (!string.IsNullOrEmpty(properties.Body))
				{
					memoEdit1.Editor.Text = properties.Body;
				}
			}
		}

		private void TemplateNotSupported(string msg)
		{
			// Error dialog with an OK button used when a template's kind is not supported by the
			// database.
			Quest.Toad.Gui.Confirmations.ConfirmationForm.Show(msg, new Quest.Toad.Gui.Confirmations.ConfParam[]
				{
					new Quest.Toad.Gui.Confirmations.ConfIcon(SystemIcons.Error),
					new Quest.Toad.Gui.Confirmations.ConfButtons(Quest.Toad.Gui.Confirmations.ConfirmationButtons.OK),
					new Quest.Toad.Gui.Confirmations.ConfCaption(Global.GetString("Procedure Template load error")),
					new Quest.Toad.Gui.Confirmations.ConfIdentifier(Quest.Toad.Gui.Confirmations.Confirmations.None)
				});
		}

		private bool FindTemplateSchema(string templateSchema)
		{
			// Exact, case-sensitive name match against the schema list; false when the list is not
			// available.
			bool foundTemplate = false;
			SchemaListTrl schemaListTrl = schemaListControl.SchemaListTrl;

			if (schemaListTrl != null)
			{
				foreach (ITrl trl in schemaListTrl.GetTrls())
				{
					if (trl.Name == templateSchema)
					{
						foundTemplate = true;
						break;
					}
				}
			}

			return foundTemplate;
		}

		private void ParameterPropertiesUpdated(object sender, EventArgs e)
		{
			// Raised by a parameter's CommonUpdated so edits made in the side property grid appear
			// in the parameter grid.
			gridViewParam.RefreshData();
		}
		#endregion

		#region events
		private void gridViewParm_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
		{
			/* Since propertyGridParam cannot be bound to gridViewParam object.
			 * The gridViewParam cell value change event will be handled to 
			 * explicitly refresh the propertyGridParam
			 */
			propertyGridParam.Refresh();
		}

		private void repositoryItemDefaultTextEdit_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
		{
			// Only allow edits if the default type is user entered
			int row = gridViewParam.FocusedRowHandle;
			// Negative handles are not data rows, so the edit is not checked there.
			if (row >= 0)
			{
				Object item = gridViewParam.GetRow(row);
				ParameterProperties param = (ParameterProperties)item;
				// Check for arbitrary text
				if (!param.PropertyFilter("paramDefaultType") || param.paramDefaultType != ParameterProperties.ParameterDefaultTypeEnum.UserDefault)
				{
					e.Cancel = true;
				}
			}
		}
		private void gridViewParam_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			// With no selection the move and remove buttons are disabled and the side grid
			// cleared.
			int[] selectedRows = gridViewParam.GetSelectedRows();
			if (selectedRows == null || selectedRows.Length == 0)
			{
				downParameterButton.Enabled = false;
				upParameterButton.Enabled = false;
				removeParameterButton.Enabled = false;
				propertyGridParam.SelectedObject = null;
				propertyGridParam.Enabled = false;
				return;
			}
			// Sorted handles give the top and bottom selected parameters. Up is enabled when the
			// top ordinal exceeds 1, down when the bottom ordinal is below the count: with three
			// parameters, selecting ordinal 3 disables down. For sourced procedures the buttons
			// keep the disabled state set by the type handler.
			List<int> selRows = new List<int>(selectedRows);
			selRows.Sort();

			ParameterProperties firstParam = (ParameterProperties)gridViewParam.GetRow(selRows[0]);
			ParameterProperties lastParam = (ParameterProperties)gridViewParam.GetRow(selRows[selRows.Count - 1]);

			if (properties.ProcType != ProcedureProperties.ProcedureTypeEnum.SOURCED)
			{
				removeParameterButton.Enabled = true;
				upParameterButton.Enabled = (firstParam.paramOrdinal > 1);
				downParameterButton.Enabled = (lastParam.paramOrdinal < properties.Parameters.Count);
			}

			// The side grid shows only the top selected parameter.
			propertyGridParam.SelectedObject = firstParam;
			propertyGridParam.Enabled = true;
			propertyGridParam.Refresh();
		}

		private void btnParamUp_Click(object sender, EventArgs e)
		{
			int[] selectedRows = gridViewParam.GetSelectedRows();
			if (selectedRows == null)
				return;
			List<int> selRows = new List<int>(selectedRows);
			// Handles are processed top-down so each swap sees the ordinals left by the previous
			// one. Example: A, B, C with B and C selected: B swaps with A (B=1, A=2), then C finds
			// ordinal 2, now A, and swaps (C=2, A=3), giving B, C, A.
			selRows.Sort();
			foreach (int selectedRow in selRows)
			{
				ParameterProperties firstParam = (ParameterProperties)gridViewParam.GetRow(selectedRow);
				if (selectedRow == 0)
				{
					//Should never happen but must be here to ensure logic is consistent
					return;
				}
				// The neighbour is found by ordinal, not by row, which relies on ordinals forming
				// the gapless 1..n sequence kept by add and remove.
				ParameterProperties prevParam = properties.Parameters.Find(p => p.paramOrdinal == firstParam.paramOrdinal - 1);
				prevParam.paramOrdinal++;
				firstParam.paramOrdinal--;
			}

			// List and view are re-sorted, then the moved rows are reselected one row higher and
			// focus moves to the first handle from GetSelectedRows minus one.
			properties.Parameters.Sort();
			gridViewParam.RefreshData();
			gridViewParam.ClearSelection();
			foreach (int selectedRow in selRows)
			{
				gridViewParam.SelectRow(selectedRow - 1);
			}
			gridViewParam.FocusedRowHandle = selectedRows[0] - 1;
		}

		private void btnParamDown_Click(object sender, EventArgs e)
		{
			int[] selectedRows = gridViewParam.GetSelectedRows();
			if (selectedRows == null)
				return;
			List<int> selRows = new List<int>(selectedRows);
			selRows.Sort();
			// Handles are processed bottom-up, mirroring the up button. Example: A, B, C with A
			// and B selected: B swaps with C (C=2, B=3), then A finds ordinal 2, now C, and swaps
			// (C=1, A=2), giving C, A, B.
			selRows.Reverse();
			foreach (int selectedRow in selRows)
			{
				ParameterProperties firstParam = (ParameterProperties)gridViewParam.GetRow(selectedRow);
				// The last row cannot move down. Rows are handled bottom-up, so this returns before
				// any swap is made.
				if (selectedRow >= (gridViewParam.RowCount - 1))
				{
					//Should never happen but must be here to ensure logic is consistent
					return;
				}
				ParameterProperties nextParam = properties.Parameters.Find(p => p.paramOrdinal == firstParam.paramOrdinal + 1);
				nextParam.paramOrdinal--;
				firstParam.paramOrdinal++;
			}

			// After re-sorting, the moved rows are reselected one row lower.
			properties.Parameters.Sort();
			gridViewParam.RefreshData();
			gridViewParam.ClearSelection();
			foreach (int selectedRow in selRows)
			{
				gridViewParam.SelectRow(selectedRow + 1);
			}
			gridViewParam.FocusedRowHandle = selectedRows[0] + 1;
		}

		private void btnRemoveParam_Click(object sender, EventArgs e)
		{
			int[] selectedRows = gridViewParam.GetSelectedRows();
			if (selectedRows == null)
				return;
			// Rows are removed bottom-up so the remaining handles still point at their parameters.
			List<int> selRows = new List<int>(selectedRows);
			selRows.Sort();
			selRows.Reverse();
			foreach (int selectedRow in selRows)
			{
				ParameterProperties param = (ParameterProperties)gridViewParam.GetRow(selectedRow);
				// Each removed parameter is unregistered before it leaves the list.
				UnregisterObject(param);
				properties.Parameters.Remove(param);
			}

			//update the remaining parameter ordinal.
			int ordinal = 0;
			foreach (ParameterProperties param in properties.Parameters)
			{
				param.paramOrdinal = ++ordinal;
			}

			properties.Parameters.Sort();

			gridViewParam.RefreshData();
		}

		private void btnAddParameter_Click(object sender, EventArgs e)
		{
			ParameterProperties param = new ParameterProperties(this, true);
			param.ProcedureProperties = properties;
			param.CommonUpdated += ParameterPropertiesUpdated;
			RegisterObject(param);
			// The focus handler is detached while the list grows and the grid may be bound, and
			// reattached before the explicit selection below.
			gridViewParam.FocusedRowChanged -= gridViewParam_FocusedRowChanged;

			// The new parameter goes last: with three existing ones it gets ordinal 4 and row
			// index 3.
			param.paramOrdinal = properties.Parameters.Count + 1;
			properties.Parameters.Add(param);
			int newRow = properties.Parameters.Count - 1;

			// The first add after an empty load binds the grid.
			if (gridParameter.DataSource == null)
			{
				gridParameter.DataSource = Properties.Parameters;
			}
			gridViewParam.FocusedRowChanged += gridViewParam_FocusedRowChanged;

			gridViewParam.RefreshData();
			gridViewParam.ClearSelection();
			gridViewParam.SelectRow(newRow);
			// The handler ignores its event argument, so passing null is enough to update the
			// buttons and side grid.
			if (gridViewParam.FocusedRowHandle == newRow)
			{
				// A focused row change event will not be fired if the new row is expected to
				// retain the focus.  As a result, the focused row changed event handler must
				// be manually called to update the enable/disable state of the buttons.
				gridViewParam_FocusedRowChanged(sender, null);
			}
			else
			{
				gridViewParam.FocusedRowHandle = newRow;
			}
		}

		private void DeclarationPropertiesUpdated(object sender, EventArgs e)
		{
			// Refreshes the declaration grid when a declaration reports a change.
			gridViewDecl.RefreshData();
		}

		private void gridViewDecl_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
		{
			/* Since propertyGridDeclaration cannot be bound to gridViewDecl object.
			 * The gridViewDecl cell value change event will be handled to 
			 * explicitly refresh the propertyGridDeclaration
			 */
			propertyGridDeclaration.Refresh();
		}

		private void gridViewDecl_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
		}

		private void btnDeclUp_Click(object sender, EventArgs e)
		{
		}

		private void btnDeclDown_Click(object sender, EventArgs e)
		{
		}

		private void btnRemoveDecl_Click(object sender, EventArgs e)
		{
		}

		private void btnAddDecl_Click(object sender, EventArgs e)
		{
		}

		#endregion

		#region control-events
		private void textName_TextChanged(object sender, EventArgs e)
		{
			// Keeps properties.Name in model form as the user types; skipped while properties does
			// not exist yet.
			if (properties != null)
			{
				properties.Name = NameToModel(textName.Text);
			}
		}

		private void schemaListControl_SchemaChanged(object sender, EventArgs e)
		{
			if (properties != null)
			{
				// Stores the schema as it would appear in the create statement, passed through
				// RealObjectName.
				properties.Schema = TrlUtil.RealObjectName(schemaListControl.GetSchemaForCreateStatement());
			}
		}

		private void propertyGridParam_Enter(object sender, EventArgs e)
		{
			ParameterProperties selectedParam = (ParameterProperties)propertyGridParam.SelectedObject;
			// Raises the selected parameter's update before editing so values that depend on
			// others are current, then redraws the grid.
			if (selectedParam != null) selectedParam.OnPropertiesUpdated((object)selectedParam, (EventArgs)null);
			propertyGridParam.Refresh();
		}

		private void propertyGridDeclaration_Enter(object sender, EventArgs e)
		{
			DeclarationProperties selectedDecl = (DeclarationProperties)propertyGridDeclaration.SelectedObject;
			// Same step for the selected declaration.
			if (selectedDecl != null) selectedDecl.OnPropertiesUpdated((object)selectedDecl, (EventArgs)null);
			propertyGridDeclaration.Refresh();
		}

		private void cbxSpecificType_SelectedValueChanged(object sender, EventArgs e)
		{
			// Deal with switching between SQL procedure to PL/SQL procedure to EXTERNAL procedure on the same panel. 
			if (properties == null)
				return;

			// Shared state is reset first: parameters page shown, declarations hidden, add and
			// remove enabled, mode and name editable; the branches below then narrow it.
			pgctlParameters.ShowPage = true;
			pgctlDeclarations.ShowPage = false;

			removeParameterButton.Enabled = addParameterButton.Enabled = true;
			gridViewParam.Columns["paramMode"].OptionsColumn.ReadOnly = false;
			gridViewParam.Columns["paramName"].OptionsColumn.ReadOnly = false;

			switch (cbxSpecificType.Text)
			{
				case "SQL":
					// Switching to SQL swaps the body back only when it is still the untouched
					// PL/SQL template, so user text survives a change of kind.
					if (properties.ProcType == ProcedureProperties.ProcedureTypeEnum.PLSQL &&
						memoEdit1.Editor.Text == DefaultPLSQLBody)
					{
						memoEdit1.Editor.Text = DefaultSQLBody;
					}
					properties.ProcType = ProcedureProperties.ProcedureTypeEnum.SQL;
					pgctlSqlBody.ShowPage = true;
					break;
				case "PL/SQL":
					// Switching to PL/SQL swaps in its template only over an untouched SQL
					// template.
					if (memoEdit1.Editor.Text == DefaultSQLBody)
					{
						memoEdit1.Editor.Text = DefaultPLSQLBody;
					}
					properties.ProcType = ProcedureProperties.ProcedureTypeEnum.PLSQL;
					pgctlSqlBody.ShowPage = true;
					break;
				case "External":
					// External procedures have no body page.
					properties.ProcType = ProcedureProperties.ProcedureTypeEnum.EXTERNAL;
					pgctlSqlBody.ShowPage = false;
					break;
				case "Sourced":
					// Data access is reset to Default only on the change into Sourced, so
					// selecting Sourced again keeps a chosen value.
					if (properties.ProcType != ProcedureProperties.ProcedureTypeEnum.SOURCED)
					{
						properties.ProcType = ProcedureProperties.ProcedureTypeEnum.SOURCED;
						properties.SQLDataType = ProcedureProperties.SQLData.Default;
					}

					// For Sourced the parameters page appears only when altering a procedure that
					// was already sourced, and then with name and mode read-only and add, remove
					// and move disabled.
					pgctlParameters.ShowPage = IsAlter && m_origcnsProcedure.Sourced;
					removeParameterButton.Enabled = addParameterButton.Enabled = false;
					upParameterButton.Enabled = downParameterButton.Enabled = false;
					gridViewParam.Columns["paramMode"].OptionsColumn.ReadOnly = true;
					gridViewParam.Columns["paramName"].OptionsColumn.ReadOnly = true;
					pgctlSqlBody.ShowPage = false;
					break;
			}

			// The default column shows only on V9.7 or later and not for PL/SQL or Sourced;
			// listeners are then told the kind changed.
			gridViewParam.Columns["paramDefaultValue"].Visible = isV97 && properties.ProcType != ProcedureProperties.ProcedureTypeEnum.PLSQL && !(properties.ProcType == ProcedureProperties.ProcedureTypeEnum.SOURCED);
			properties.OnPropertiesUpdated(this, null);
		}
		#endregion

		#region edit-menu-support-functions
		private void memoEdit1_KeyDown(object sender, KeyEventArgs e)
		{
			// Shortcuts are checked in DOE scope as find, find next, then print, and the first
			// match wins. Print accepts the main form's shortcut or this form's Ctrl+P, and prints
			// only when a document exists and the print dialog returns OK.
			if (findShortcut != null && findShortcut.CheckKey(Toad.Shortcuts.Scope.DOE, e))
			{
				memoEdit1.DoFind();
			}
			else if (findNextShortcut != null && findNextShortcut.CheckKey(Toad.Shortcuts.Scope.DOE, e))
			{
				memoEdit1.DoFindNext();
			}
			else if (
				(printShortcut != null && printShortcut.CheckKey(Toad.Shortcuts.Scope.DOE, e)) ||
				procedureBodyPrintShortcut.CheckKey(Quest.Toad.Shortcuts.Scope.DOE, e)
				)
			{
				System.Drawing.Printing.PrintDocument printDocument = memoEdit1.GetPrintDocument();
				if (printDocument != null)
					if (PrintServices.InvokePrintDialog(printDocument) == DialogResult.OK)
						printDocument.Print();
			}
		}
		#endregion

		#region bodyPanel-stuff
		private void pgctlSqlBody_Enter(object sender, EventArgs e)
		{
			// Header and footer are rebuilt on each entry so they reflect the current name,
			// schema, parameters and options.
			SetBodyEditorHeaderText();
		}
		private void SetBodyEditorHeaderText()
		{
			const string locationMarker = "{{BODY}}";
			// A full create script is generated with this marker as the body and split on it, so a
			// script of the form X{{BODY}}Y gives header X and footer Y around the editable body.
			// An empty script leaves both empty.
			string createScript = GetCreateScriptForBodyEditor(locationMarker);

			string header = String.Empty;
			string footer = String.Empty;
			if (!String.IsNullOrEmpty(createScript))
			{
				string[] splitScript = createScript.Split(new string[] { locationMarker },
					StringSplitOptions.None);
				header = splitScript[0];
				footer = splitScript[1];
			}

			memoEdit1.Editor.Document.HeaderText = header;
			memoEdit1.Editor.Document.FooterText = footer;
			// Reparse lets the editor take in the new header and footer.
			memoEdit1.Editor.Document.Reparse();
		}

		/// <summary>
		/// This function retrieves the create script to assist with editing the 
		/// specific text of the body segment
		/// </summary>
		/// <param name="bodyLocation">
		/// The display value of the body specific operation (replacing the actual body)
		/// </param>
		/// <returns>
		/// A complete create script of the procedure with body changes
		/// </returns>
		private string GetCreateScriptForBodyEditor(string bodyLocation)
		{
			// Mirrors GetScript's node setup, and also generates a specific name when an existing
			// definition is missing.
			if (factory == null)
				factory = new DB2Scripter.Factory();

			IDbConnection dbConn = Connection.DbWithoutTransaction();
			Connection.RollbackConnection(dbConn);
			try
			{
				factory.SetConnection(dbConn, false);
				// for creation

				NodeId newNodeId = NodeId.Create(NameToModel(schemaListControl.SchemaName), SQLObject.SCHEMA, null);
				if (!String.IsNullOrWhiteSpace(moduleTextEdit.Text))
				{
					newNodeId = NodeId.Create(newNodeId, NameToModel(moduleTextEdit.Text), SQLObject.MODULE, null);
				}

				string specificName;
				if (IsCreate && string.IsNullOrEmpty(properties.SpecificName))
					specificName = CNS2Node.GenerateFakeName();
				else if (IsCreate)
					specificName = NameToModel(properties.SpecificName);
				else if (m_origcnsProcedure == null)
					specificName = CNS2Node.GenerateFakeName();
				else
					specificName = m_origcnsProcedure.SpecificName;

				newNodeId = NodeId.Create(newNodeId, specificName, SQLObject.PROCEDURE, null);
				if (IsCreate || IsCreateLike)
				{
					DDLScriptAdapter.setFactorySettings(factory, Connection);
				}
				else
				{
					DDLScriptAdapter.setFactorySettingsForAlter(factory, Connection);
				}

				// create cns
				CNS2Procedure_UDB cnsProcedure = (CNS2Procedure_UDB)factory.CreateAddNode(newNodeId);
				if (IsAlter)
				{
					m_origcnsProcedure.CopyTo(cnsProcedure);
				}
				else
				{
					cnsProcedure.TrueName = properties.Name;
					cnsProcedure.SpecificName = properties.SpecificName;
				}
				GenerateScript(cnsProcedure);
				// The marker replaces the real body after GenerateScript so the split finds it,
				// and ScriptCreate is used even when altering so the whole definition is shown.
				cnsProcedure.Body = bodyLocation;
				return factory.ScriptCreate(cnsProcedure);
			}
			finally
			{
				Connection.Release(dbConn);
			}
		}
		#endregion

		/// <summary>
		/// Current model of the form; SetObjectProperties can replace the instance, so it is read
		/// afresh each time.
		/// </summary>
		public ProcedureProperties Properties { get { return properties; } }
	}
}
