/*
 * Checks the function editor's current state for errors before a script is produced, and reloads
 * the editor from an existing source function when one is picked. checkAllProperties walks the
 * editor's pages in a fixed order: general, parameters, state variables, returned columns,
 * aggregate procedures, scalar return and body. It appends a ScriptError to info.Errors for every
 * problem it finds, and each error names the page and the control to focus, plus a grid row or a
 * property name where one applies. CheckShowDirection sets ShowDirection from isV97 and the
 * function type, and XlateLength splits a byte length into a number and a size unit.
 * LoadSourceInfo reads a function through the schema factory and, when found, replaces the
 * parameter, state variable and scalar return data with it, swapping the scalarProperties object
 * registered with the form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Quest.Toad.DB2.ClientTypes;
using Quest.Toad.Doe;
using System.IO;
using Quest.ToadPlugin.Util;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Util;
using Quest.Toad.Util.Cultures;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Doe.Procedure;

namespace Quest.Toad.DB2.Doe.Function
{
	/// <summary>
	/// Summary description for FunctionForm.
	/// </summary>
	public sealed partial class FunctionForm
		: DB2BaseDoeForm
	{
	#region Validation Methods

		/// <summary>
		/// Does not stop at the first problem: every check runs and appends to info.Errors, so one
		/// call can report many errors, and the caller inspects the list afterwards. Grid errors
		/// pass ordinal - 1 as the row, so an item with ordinal 3 is reported on row 2.
		/// </summary>
		private void checkAllProperties(ScriptInfo info)
		{
			// General page
			if (this.properties.FunctionType == Function.FunctionProperties.FunctionTypeEnum.Template)
			{
				// Only major version 8 with a minor below 2 fails the version test, so 8.1 is
				// rejected while 8.2 and 9.x pass it. A connection that is not federated is
				// rejected whatever its version. The cast assumes Connection is the DB2-specific
				// connection type and throws otherwise.
				if ((this.Connection.Version.Major == 8 && this.Connection.Version.Minor < 2)
					 || (!((DB2ToadConnection)this.Connection).IsDB2Federated()))
					info.Errors.Add(new ScriptError(Global.GetString("Invalid Function type"),
																								 Global.GetString("Template Functions are only valid for DB2 V8.2 or greater federated enabled databases "),
																								 this.pgctlGeneral, this.cbxSpecificType));
			}
			if (IsNullOrWhiteSpace(this.textName.Text))
				info.Errors.Add(new ScriptError(GlobalString.MissingName,
																					 Global.GetString("Requried Function name is missing"),
																					 this.pgctlGeneral, this.textName));
			// The schema comes from the schema list control, but the error focuses the name text
			// box on the general page.
			if (IsNullOrWhiteSpace(this.schemaListControl.SchemaName))
				info.Errors.Add(new ScriptError(Global.GetString("Missing Schema"),
																					 Global.GetString("Required Function schema is missing"),
																					 this.pgctlGeneral, this.textName));
			// if external, must have ExternalName, must have language
			if (this.properties.FunctionType == Function.FunctionProperties.FunctionTypeEnum.External_Table)
			{
				// IsNullOrEmpty only catches null or "", so an external name made of spaces passes
				// this check.
				if (string.IsNullOrEmpty(this.properties.ExternalName))
				{
					info.Errors.Add(new ScriptError(Global.GetString("External name missing"),
																					 Global.GetString("External name is required for External Table functions."),
																					 this.pgctlGeneral, this.propertyGrid, "ExternalName"));
				}
				// For external table functions, the DB2GENERAL parameter style requires JAVA and
				// the SQL style forbids it. Other style and language pairs pass, and both errors
				// focus the FuncLanguage row of the property grid.
				if (properties.ParamStyle == Function.FunctionProperties.ParamStyleEnum.DB2GENERAL && properties.FuncLanguage != FunctionProperties.Language.JAVA)
				{
					info.Errors.Add(new ScriptError(Global.GetString("Language is not correct"),
																					 Global.GetString("JAVA is the only language for current Parameter style."),
																					 this.pgctlGeneral, this.propertyGrid, "FuncLanguage"));
				}
				if (properties.ParamStyle == Function.FunctionProperties.ParamStyleEnum.SQL && properties.FuncLanguage == FunctionProperties.Language.JAVA)
				{
					info.Errors.Add(new ScriptError(Global.GetString("Language is not correct"),
																					 Global.GetString("JAVA is not an allowed language for current Parameter style."),
																					 this.pgctlGeneral, this.propertyGrid, "FuncLanguage"));
				}
			}
			else if (this.properties.FunctionType == Function.FunctionProperties.FunctionTypeEnum.External_Scalar)
			{
				if (string.IsNullOrEmpty(this.properties.ExternalName))
				{
					info.Errors.Add(new ScriptError(Global.GetString("External name missing"),
																					 Global.GetString("External name is required for External Scalar functions."),
																					 this.pgctlGeneral, this.propertyGrid, "ExternalName"));
				}
				// Unlike the table branch, external scalar functions require JAVA for both the
				// DB2GENERAL and the JAVA parameter styles.
				if (properties.ParamStyle == Function.FunctionProperties.ParamStyleEnum.DB2GENERAL || properties.ParamStyle == Function.FunctionProperties.ParamStyleEnum.JAVA)
				{
					if (properties.FuncLanguage != Function.FunctionProperties.Language.JAVA)
					{
						info.Errors.Add(new ScriptError(Global.GetString("Language is not correct"),
																					 Global.GetString("JAVA is the only language for current Parameter style."),
																					 this.pgctlGeneral, this.propertyGrid, "FuncLanguage"));
					}
				}
				if (properties.ParamStyle == Function.FunctionProperties.ParamStyleEnum.SQL && properties.FuncLanguage == Function.FunctionProperties.Language.JAVA)
				{
					info.Errors.Add(new ScriptError(Global.GetString("Language is not correct"),
																					 Global.GetString("JAVA is not an allowed language for current Parameter style."),
																					 this.pgctlGeneral, this.propertyGrid, "FuncLanguage"));
				}
			}
			// if sourced, must have Source function
			else if (this.properties.FunctionType == Function.FunctionProperties.FunctionTypeEnum.Sourced)
			{
				// Only a null SourceSpecific counts as missing, so an empty value passes.
				if (properties.SourceSpecific == null)
				{
					info.Errors.Add(new ScriptError(Global.GetString("Missing source function"),
																				   Global.GetString("Source function name is required."),
																				   this.pgctlGeneral, this.propertyGrid, "SourceSpecific"));
				}
			}
			// else we are OK
			// Parameters page
			if (properties.Parameters.Count > 0)
			{
				// The dictionary maps ordinal to name for the duplicate pass below. Dictionary.Add
				// throws ArgumentException if two named parameters share an ordinal, so ordinals
				// must be unique.
				Dictionary<int, string> names = new Dictionary<int, string>(properties.Parameters.Count);
				foreach (ParameterProperties param in properties.Parameters)
				{
					// An unnamed parameter is an error only for the SQL_Row, SQL_Scalar and
					// SQL_Table types; other function types accept it. Unnamed parameters are also
					// left out of the duplicate check.
					if (string.IsNullOrEmpty(param.paramName))
					{
						if (this.properties.FunctionType == FunctionProperties.FunctionTypeEnum.SQL_Row ||
								this.properties.FunctionType == FunctionProperties.FunctionTypeEnum.SQL_Scalar ||
								this.properties.FunctionType == FunctionProperties.FunctionTypeEnum.SQL_Table)
						{
							info.Errors.Add(new ScriptError(Global.GetString("Missing parameter name"),
																						 Global.GetString("Parameter name is required for SQL functions"),
																						 this.pgctlParameters, this.gridParameter, param.paramOrdinal - 1));
						}
					}
					// The datatype is upper-cased so the case labels match any casing, and it must
					// not be null or ToUpperInvariant throws. Datatypes not listed need no extra
					// selection and pass.
					switch (param.paramDatatype.ToUpperInvariant())
					{
						case "DISTINCT TYPE":
							if (param.DistinctType == null)
							{
								info.Errors.Add(new ScriptError(Global.GetString("Missing distinct type name"),
																							 Global.GetString("Select a distinct type name from the provided list"),
																							 this.pgctlParameters, this.gridParameter, param.paramOrdinal - 1));
							}
							break;
						case "STRUCTURED TYPE":
						case "REFERENCE":
							if (param.StructuredType == null)
							{
								info.Errors.Add(new ScriptError(Global.GetString("Missing structured type name"),
																							 Global.GetString("Select a structured type name from the provided list"),
																							 this.pgctlParameters, this.gridParameter, param.paramOrdinal - 1));
							}
							break;
						case "ARRAY TYPE":
							if (param.ArrayTypeName == null)
							{
								info.Errors.Add(new ScriptError(Global.GetString("Missing Array type name"),
																							 Global.GetString("Select an array type name from the provided list"),
																							 this.pgctlParameters, this.gridParameter, param.paramOrdinal - 1));
							}
							break;
						case "CURSOR TYPE":
							if (param.CursorTypeName == null)
							{
								info.Errors.Add(new ScriptError(Global.GetString("Missing Cursor type name"),
																							 Global.GetString("Select a cursor type name from the provided list"),
																							 this.pgctlParameters, this.gridParameter, param.paramOrdinal - 1));
							}
							break;
						case "ROW TYPE":
							if (param.RowTypeName == null)
							{
								info.Errors.Add(new ScriptError(Global.GetString("Missing Row type name"),
																							 Global.GetString("Select a row type name from the provided list"),
																							 this.pgctlParameters, this.gridParameter, param.paramOrdinal - 1));
							}
							break;
						case "ANCHORED TYPE":
							// AnchoredType must be set whenever the datatype is ANCHORED TYPE. A
							// column is also required, but only when the anchor targets a table or
							// view column value.
							if (param.AnchoredType.TypeTrl == null)
							{
								info.Errors.Add(new ScriptError(Global.GetString("Missing Anchored type object name"),
																							 Global.GetString("Select an anchored type object name from the provided list"),
																							 this.pgctlParameters, this.gridParameter, param.paramOrdinal - 1));
							}
							if (param.AnchoredType.AnchorTo == AnchoredTypeProperties.AnchoredTypeEnum.TableViewColumnValue
								&& param.AnchoredType.TypeColumnTrl == null)
							{
								info.Errors.Add(new ScriptError(Global.GetString("Missing Anchored type column"),
																							 Global.GetString("Select a returned anchored type column from the provided list"),
																							 this.pgctlParameters, this.gridParameter, param.paramOrdinal - 1));
							}
							break;
					}
					// check for missing default
					if (param.paramDefaultType == ParameterProperties.ParameterDefaultTypeEnum.GlobalVariableDefault
							&& param.GlobalVariableName == null)
					{
						// The global variable case and the user default case are exclusive. A
						// parameter with any other default type needs neither value.
						info.Errors.Add(new ScriptError(Global.GetString("Missing Default value"),
																					 Global.GetString("Select a default global variable type name from the provided list"),
																					 this.pgctlParameters, this.gridParameter, param.paramOrdinal - 1));
					}
					else if (param.paramDefaultType == ParameterProperties.ParameterDefaultTypeEnum.UserDefault
									 && string.IsNullOrEmpty(param.paramDefaultValue))
					{
						// A user default made of spaces is not empty, so it passes.
						info.Errors.Add(new ScriptError(Global.GetString("Missing Default value"),
																					 Global.GetString("Enter a user defined default parameter value"),
																					 this.pgctlParameters, this.gridParameter, param.paramOrdinal - 1));
					}

					// Duplicate check
					if (!string.IsNullOrEmpty(param.paramName))
						names.Add(param.paramOrdinal, param.paramName);
				}
				// Each parameter is compared against every recorded ordinal except its own, so
				// every occurrence of a shared name gets its own error. For example, "X" at
				// ordinals 1 and 3 yields two errors, on rows 0 and 2, and a name used three times
				// yields two errors per occurrence, six in all. An unnamed parameter never
				// matches, because empty names were not recorded.
				foreach (ParameterProperties param in properties.Parameters)
				{
					foreach (int i in names.Keys)
					{
						if (i != param.paramOrdinal && names[i] == param.paramName)
						{
							info.Errors.Add(new ScriptError(Global.GetString("Duplicate parameter name"),
																						 Global.GetString("Parameter name {0} has been used more than once", param.paramName),
																						 this.pgctlParameters, this.gridParameter, param.paramOrdinal - 1));
						}
					}
				}
			}
			// else we are OK
			// State Variables page
			if (this.properties.FunctionType == FunctionProperties.FunctionTypeEnum.AggregateInterface && this.properties.StateVariables.Count == 0)
			{
				// For aggregate interface functions an empty list is a single error that focuses
				// the grid. The per-item checks in the else branch then do not run.
				info.Errors.Add(new ScriptError(Global.GetString("Missing State variable"),
																				 Global.GetString("State variable is required"),
																				 this.pgctlStateVariables, this.gridStateVar));
			}
			else
			{
				// The else branch also runs for every non-aggregate type, so any state variables
				// present still get type and duplicate checks. StateVariables must therefore be
				// non-null for all types.
				Dictionary<int, string> names2 = new Dictionary<int, string>(properties.StateVariables.Count);
				foreach (StateVariableProperties stateVar in properties.StateVariables)
				{
					// A missing state variable name is an error only for aggregate interface
					// functions.
					if (string.IsNullOrEmpty(stateVar.StateVarName)
							&& this.properties.FunctionType == FunctionProperties.FunctionTypeEnum.AggregateInterface)
					{
						info.Errors.Add(new ScriptError(Global.GetString("Missing State variable name"),
																					 Global.GetString("State variable name is required for SQL functions"),
																					 this.pgctlStateVariables, this.gridStateVar, stateVar.StateVarOrdinal - 1));
					}
					// Same type rules as the parameter switch, reported against the state variable
					// grid. StateVarType must not be null.
					switch (stateVar.StateVarType.ToUpperInvariant())
					{
						case "DISTINCT TYPE":
							if (stateVar.DistinctType == null)
							{
								info.Errors.Add(new ScriptError(Global.GetString("Missing distinct type name"),
																							 Global.GetString("Select a distinct type name from the provided list"),
																							 this.pgctlStateVariables, this.gridStateVar, stateVar.StateVarOrdinal - 1));
							}
							break;
						case "STRUCTURED TYPE":
						case "REFERENCE":
							if (stateVar.StructuredType == null)
							{
								info.Errors.Add(new ScriptError(Global.GetString("Missing structured type name"),
																							 Global.GetString("Select a structured type name from the provided list"),
																							 this.pgctlStateVariables, this.gridStateVar, stateVar.StateVarOrdinal - 1));
							}
							break;
						case "ARRAY TYPE":
							if (stateVar.ArrayTypeName == null)
							{
								info.Errors.Add(new ScriptError(Global.GetString("Missing Array type name"),
																							 Global.GetString("Select an array type name from the provided list"),
																							 this.pgctlStateVariables, this.gridStateVar, stateVar.StateVarOrdinal - 1));
							}
							break;
						case "CURSOR TYPE":
							if (stateVar.CursorTypeName == null)
							{
								info.Errors.Add(new ScriptError(Global.GetString("Missing Cursor type name"),
																							 Global.GetString("Select a cursor type name from the provided list"),
																							 this.pgctlStateVariables, this.gridStateVar, stateVar.StateVarOrdinal - 1));
							}
							break;
						case "ROW TYPE":
							if (stateVar.RowTypeName == null)
							{
								info.Errors.Add(new ScriptError(Global.GetString("Missing Row type name"),
																						   Global.GetString("Select a row type name from the provided list"),
																						   this.pgctlStateVariables, this.gridStateVar, stateVar.StateVarOrdinal - 1));
							}
							break;
						case "ANCHORED TYPE":
							if (stateVar.AnchoredType.TypeTrl == null)
							{
								info.Errors.Add(new ScriptError(Global.GetString("Missing Anchored type object name"),
																						   Global.GetString("Select an anchored type object name from the provided list"),
																						   this.pgctlStateVariables, this.gridStateVar, stateVar.StateVarOrdinal - 1));
							}
							if (stateVar.AnchoredType.AnchorTo == AnchoredTypeProperties.AnchoredTypeEnum.TableViewColumnValue
								&& stateVar.AnchoredType.TypeColumnTrl == null)
							{
								info.Errors.Add(new ScriptError(Global.GetString("Missing Anchored type column"),
																							 Global.GetString("Select a returned anchored type column from the provided list"),
																							 this.pgctlStateVariables, this.gridStateVar, stateVar.StateVarOrdinal - 1));
							}
							break;
					}
					// Duplicate check
					if (!string.IsNullOrEmpty(stateVar.StateVarName))
						names2.Add(stateVar.StateVarOrdinal, stateVar.StateVarName);
				}
				// Works like the parameter duplicate pass: every occurrence of a repeated name is
				// reported once for each other ordinal that holds it.
				foreach (StateVariableProperties stateVar in properties.StateVariables)
				{
					foreach (int i in names2.Keys)
					{
						if (i != stateVar.StateVarOrdinal && names2[i] == stateVar.StateVarName)
						{
							info.Errors.Add(new ScriptError(Global.GetString("Duplicate state variable name"),
																						 Global.GetString("State variable name {0} has been used more than once", stateVar.StateVarName),
																						 this.pgctlStateVariables, this.gridStateVar, stateVar.StateVarOrdinal - 1));
						}
					}
				}
			}
			// else we are OK
			// Returned table columns page
			if (properties.Columns != null && properties.Columns.Count > 0)
			{
				// Columns may be null, which is treated the same as an empty list and handled by
				// the else branch.
				Dictionary<int, string> names = new Dictionary<int, string>(properties.Columns.Count);
				foreach (ColumnProperties column in properties.Columns)
				{
					// Whitespace-only column names count as missing here, unlike the IsNullOrEmpty
					// parameter check.
					if (IsNullOrWhiteSpace(column.columnName))
					{
						info.Errors.Add(new ScriptError(Global.GetString("Missing column name"),
																					 Global.GetString("A column name is required for each column in the returned table"),
																					 this.pgctlReturnedTable, this.gridReturn, column.columnOrdinal - 1));
					}
					// Only distinct, structured and reference column types need an extra
					// selection. columnDatatype must not be null.
					switch (column.columnDatatype.ToUpperInvariant())
					{
						case "DISTINCT TYPE":
							if (column.DistinctType == null)
							{
								info.Errors.Add(new ScriptError(Global.GetString("Missing distinct type name"),
																							 Global.GetString("Select a distinct type name from the provided list"),
																							 this.pgctlReturnedTable, this.gridReturn, column.columnOrdinal - 1));
							}
							break;
						case "STRUCTURED TYPE":
						case "REFERENCE":
							if (column.StructuredType == null)
							{
								info.Errors.Add(new ScriptError(Global.GetString("Missing structured type name"),
																							 Global.GetString("Select a structured type name from the provided list"),
																							 this.pgctlReturnedTable, this.gridReturn, column.columnOrdinal - 1));
							}
							break;
					}
					// Duplicate check
					names.Add(column.columnOrdinal, column.columnName);
				}
				// Every column is recorded, even one with a blank name, and string == treats two
				// nulls as equal. Two blank names therefore each also get a duplicate error on top
				// of their missing-name error. Duplicate ordinals make the Add above throw.
				foreach (ColumnProperties column in properties.Columns)
				{
					foreach (int i in names.Keys)
					{
						if (i != column.columnOrdinal && names[i] == column.columnName)
						{
							info.Errors.Add(new ScriptError(Global.GetString("Duplicate column name"),
																						 Global.GetString("Returned column name {0} has been used more than once", column.columnName),
																						 this.pgctlReturnedTable, this.gridReturn, column.columnOrdinal - 1));
						}
					}
				}
			}
			else
			{
				// Only external table, SQL row and SQL table functions need returned columns. The
				// error focuses the add button because there is no grid row to select.
				if (properties.FunctionType == FunctionProperties.FunctionTypeEnum.External_Table
					|| properties.FunctionType == FunctionProperties.FunctionTypeEnum.SQL_Row
					|| properties.FunctionType == FunctionProperties.FunctionTypeEnum.SQL_Table
					)
				{
					info.Errors.Add(new ScriptError(Global.GetString("No returned columns specified"),
																				 Global.GetString("Return column information is required"),
																				 this.pgctlReturnedTable, this.btnAddReturn));
				}
			}
			// else we are OK
			// Authorization2 page
			if (this.properties.FunctionType == FunctionProperties.FunctionTypeEnum.AggregateInterface)
			{
				// && binds tighter than ||, so the test reads (switch on and name blank) or
				// (switch off and specific name blank). The switch picks which property must be
				// filled, and the error focuses that same property. For example, with
				// InitializeSwitch true and InitializeProcedure "  " the error targets
				// InitializeProcedure, and InitializeProcedureSpecific is ignored.
				if (authorizationProperties.InitializeSwitch && string.IsNullOrWhiteSpace(authorizationProperties.InitializeProcedure)
						|| !authorizationProperties.InitializeSwitch && string.IsNullOrWhiteSpace(authorizationProperties.InitializeProcedureSpecific))
				{
					info.Errors.Add(new ScriptError(Global.GetString("Missing Initialize procedure name"),
																				 Global.GetString("Initialize procedure name is required"),
																				 this.pgctlAuthorization, this.propertyGridAuthorization,
																				 authorizationProperties.InitializeSwitch ? "InitializeProcedure" : "InitializeProcedureSpecific"));
				}
				// Same switch-selected rule as the initialize check, for the accumulate procedure.
				if (authorizationProperties.AccumulateSwitch && string.IsNullOrWhiteSpace(authorizationProperties.AccumulateProcedure)
						|| !authorizationProperties.AccumulateSwitch && string.IsNullOrWhiteSpace(authorizationProperties.AccumulateProcedureSpecific))
				{
					info.Errors.Add(new ScriptError(Global.GetString("Missing Accumulate procedure name"),
																				 Global.GetString("Accumulate procedure name is required"),
																				 this.pgctlAuthorization, this.propertyGridAuthorization,
																				 authorizationProperties.AccumulateSwitch ? "AccumulateProcedure" : "AccumulateProcedureSpecific"));
				}
				// Same switch-selected rule, for the merge procedure.
				if (authorizationProperties.MergeSwitch && string.IsNullOrWhiteSpace(authorizationProperties.MergeProcedure)
						|| !authorizationProperties.MergeSwitch && string.IsNullOrWhiteSpace(authorizationProperties.MergeProcedureSpecific))
				{
					info.Errors.Add(new ScriptError(Global.GetString("Missing Merge procedure name"),
																				 Global.GetString("Merge procedure name is required"),
																				 this.pgctlAuthorization, this.propertyGridAuthorization,
																				 authorizationProperties.MergeSwitch ? "MergeProcedure" : "MergeProcedureSpecific"));
				}
				// Same switch-selected rule, for the finalize function.
				if (authorizationProperties.FinalizeSwitch && string.IsNullOrWhiteSpace(authorizationProperties.FinalizeFunction)
						|| !authorizationProperties.FinalizeSwitch && string.IsNullOrWhiteSpace(authorizationProperties.FinalizeFunctionSpecific))
				{
					info.Errors.Add(new ScriptError(Global.GetString("Missing Finalize function name"),
																				 Global.GetString("Finalize function name is required"),
																				 this.pgctlAuthorization, this.propertyGridAuthorization,
																				 authorizationProperties.FinalizeSwitch ? "FinalizeFunction" : "FinalizeFunctionSpecific"));
				}
			}
			// Returned Page
			if (this.properties.FunctionType == FunctionProperties.FunctionTypeEnum.External_Scalar
				|| this.properties.FunctionType == FunctionProperties.FunctionTypeEnum.SQL_Scalar
				|| this.properties.FunctionType == FunctionProperties.FunctionTypeEnum.Sourced
				|| this.properties.FunctionType == FunctionProperties.FunctionTypeEnum.Template)
			{
				// Major type
				switch (this.scalarProperties.ScalarDatatype.ToUpperInvariant())
				{
					// The returned scalar type is checked only for external scalar, SQL scalar,
					// sourced and template functions. ScalarDatatype must not be null for those
					// types, and each error names the grid property to focus.
					case "DISTINCT TYPE":
						if (scalarProperties.DistinctType == null)
						{
							info.Errors.Add(new ScriptError(Global.GetString("Missing distinct type name"),
																						 Global.GetString("Select a returned distinct type name from the provided list"),
																						 this.pgctlReturns, this.propertyGridReturn, "DistinctType"));
						}
						break;
					case "STRUCTURED TYPE":
					case "REFERENCE":
						if (scalarProperties.StructuredType == null)
						{
							info.Errors.Add(new ScriptError(Global.GetString("Missing structured type name"),
																						 Global.GetString("Select a returned structured type name from the provided list"),
																						 this.pgctlReturns, this.propertyGridReturn, "StructuredType"));
						}
						break;
					case "ARRAY TYPE":
						if (scalarProperties.ArrayTypeName == null)
						{
							info.Errors.Add(new ScriptError(Global.GetString("Missing Array type name"),
																						 Global.GetString("Select a returned array type name from the provided list"),
																						 this.pgctlReturns, this.propertyGridReturn, "ArrayTypeName"));
						}
						break;
					case "CURSOR TYPE":
						if (scalarProperties.CursorTypeName == null)
						{
							info.Errors.Add(new ScriptError(Global.GetString("Missing Cursor type name"),
																						 Global.GetString("Select a returned cursor type name from the provided list"),
																						 this.pgctlReturns, this.propertyGridReturn, "CursorTypeName"));
						}
						break;
					case "ROW TYPE":
						if (scalarProperties.RowTypeName == null)
						{
							info.Errors.Add(new ScriptError(Global.GetString("Missing Row type name"),
																						 Global.GetString("Select a returned row type name from the provided list"),
																						 this.pgctlReturns, this.propertyGridReturn, "RowTypeName"));
						}
						break;
					case "ANCHORED TYPE":
						// For an anchored return only the object is checked. There is no column
						// check like the one on the parameter and state variable pages.
						if (scalarProperties.AnchoredType.TypeTrl == null)
						{
							info.Errors.Add(new ScriptError(Global.GetString("Missing Anchored type object name"),
																						 Global.GetString("Select a returned anchored type object name from the provided list"),
																						 this.pgctlReturns, this.propertyGridReturn, "AnchoredType"));
						}
						break;
				}
				// Cast from
				if (scalarProperties.CastFrom == true)
				{
					// A cast type is needed only when CastFrom is true. Once it is set, only
					// distinct and structured or reference cast types need a type name.
					if (scalarProperties.ScalarDatatypeCast == null)
					{
						info.Errors.Add(new ScriptError(Global.GetString("Missing cast from type"),
																						 Global.GetString("Select a cast from type from the provided list"),
																						 this.pgctlReturns, this.propertyGridReturn, "StructuredTypeCast"));
					}
					else
					{
						switch (scalarProperties.ScalarDatatypeCast.ToUpperInvariant())
						{
							case "DISTINCT TYPE":
								if (scalarProperties.DistinctTypeCast == null)
								{
									info.Errors.Add(new ScriptError(Global.GetString("Missing cast from distinct type name"),
																								 Global.GetString("Select a cast from distinct type name from the provided list"),
																								 this.pgctlReturns, this.propertyGridReturn, "DistinctTypeCast"));
								}
								break;
							case "STRUCTURED TYPE":
							case "REFERENCE":
								if (scalarProperties.StructuredTypeCast == null)
								{
									info.Errors.Add(new ScriptError(Global.GetString("Missing cast from structured type name"),
																								 Global.GetString("Select a cast from structured type name from the provided list"),
																								 this.pgctlReturns, this.propertyGridReturn, "StructuredTypeCast"));
								}
								break;
						}
					}
				}
			}
			// else we are OK
			// Body page
			string body = this.memoEdit1.Editor.Text;
			// The body is checked only while its page is shown. Text left equal to the default
			// template counts as missing: PLSQL functions are compared with DefaultPLSQLBody and
			// all other types with DefaultSQLBody.
			if (this.pgctlBody.ShowPage)
			{
				if (string.IsNullOrEmpty(body)
							|| properties.FunctionType != FunctionProperties.FunctionTypeEnum.PLSQL && body == DefaultSQLBody
							|| (properties.FunctionType == FunctionProperties.FunctionTypeEnum.PLSQL && body == DefaultPLSQLBody))
				{
					info.Errors.Add(new ScriptError(Global.GetString("Missing SQL body text"),
																				 Global.GetString("Please specify the SQL Function body text."),
																				 this.pgctlBody, this.memoEdit1));
				}
			}
			// else we are OK
		}

		// Turn on and off the direction fields based on the Function Type
		private void CheckShowDirection()
		{
			// The && inside the last condition binds tighter than ||, so external scalar functions
			// show direction only when written in C. Every other external scalar language hides
			// it.
			if (!this.isV97) // since no Function Direction property for v9.1
			{
				this.ShowDirection = false;
			}
			else if (properties.FunctionType == Function.FunctionProperties.FunctionTypeEnum.PLSQL ||
					 properties.FunctionType == Function.FunctionProperties.FunctionTypeEnum.SQL_Scalar ||
					 properties.FunctionType == Function.FunctionProperties.FunctionTypeEnum.Sourced ||
					 properties.FunctionType == Function.FunctionProperties.FunctionTypeEnum.Template ||
					 properties.FunctionType == FunctionProperties.FunctionTypeEnum.External_Scalar && properties.FuncLanguage == FunctionProperties.Language.C)
			{
				this.ShowDirection = true;
			}
			else
			{
				this.ShowDirection = false;
			}
		}

		/// <summary>
		/// Picks the largest unit that divides the length evenly, moving up one step at a time. For
		/// example, 2097152 becomes 2048 KBytes and then 2 MBytes, and stops there because 2 % 1024
		/// is not 0. 1536 stays 1536 Bytes, and 1024 becomes 1 KBytes.
		/// </summary>
		public static void XlateLength(Int32 precision, out Int64 oLength, out SelectTypeControl.LOBUnits oLobUnit)
		{
			oLength = precision;
			oLobUnit = SelectTypeControl.LOBUnits.Bytes;
			// The >= 1024 guard keeps 0 and negative lengths in Bytes. Without it, 0 % 1024 == 0
			// would carry a zero length up to GBytes.
			if (oLength >= 1024 && oLength % 1024 == 0)
			{
				oLength /= 1024;
				oLobUnit = SelectTypeControl.LOBUnits.KBytes;
				if (oLength % 1024 == 0)
				{
					oLength /= 1024;
					oLobUnit = SelectTypeControl.LOBUnits.MBytes;
					if (oLength % 1024 == 0)
					{
						oLength /= 1024;
						oLobUnit = SelectTypeControl.LOBUnits.GBytes;
					}
				}
			}
		}

		public void LoadSourceInfo(string sourceSchema, string sourceSpecific)
		{
			if (isInit)
				return; // avoid loading SourceInfo on loading an existing function

			// Cleared first so that a failed lookup leaves m_sourceFunction null and the reload
			// block below is skipped.
			m_sourceFunction = null;
			// The factory is created on first use and reused on later calls, and it is given a
			// fresh connection each time.
			if (factory == null)
				factory = new DorleRia.Schema.DB2.Scripter.DB2Scripter.Factory();
			// The connection is rolled back before the factory uses it and released in the finally
			// block. It is returned even if building the node id or the lookup throws.
			System.Data.IDbConnection connection = this.Connection.DbWithoutTransaction();
			this.Connection.RollbackConnection(connection);
			factory.SetConnection(connection, false);
			try
			{
				// Identifies the function by its specific name within sourceSchema.
				DorleRia.Schema.Common.PlInterfaces.NodeId requestedNode = DorleRia.Schema.Common.PlInterfaces.NodeId.Create(sourceSchema, DorleRia.Schema.Common.PlInterfaces.SQLObject.Schema, sourceSpecific, DorleRia.Schema.Common.PlInterfaces.SQLObject.Function, null);
				Cursor.Current = Cursors.WaitCursor;
				try
				{
					// Any lookup exception is swallowed, and the as cast yields null for a node of
					// another type. In both cases nothing is reloaded, and the wait cursor is
					// still reset below.
					m_sourceFunction = factory.GetNode(requestedNode, false) as DorleRia.Schema.DB2.DBModel.CNS2Function_UDB;
				}
				catch { }
				Cursor.Current = Cursors.Default;
			}
			finally
			{
				this.Connection.Release(connection);
			}
			// Load source function info
			if (m_sourceFunction != null)
			{
				// Parameters and state variables are reloaded before the scalar return, which is
				// rebuilt last.
				LoadParameters(m_sourceFunction);
				LoadStateVariableProperties(m_sourceFunction);
				// The old scalar object is unregistered before being replaced, so the form no
				// longer tracks it.
				this.UnregisterObject(this.scalarProperties);
				propertyGridScalar.SelectedObject = null; // needed to force refresh
				// The new object is assigned to both the form field and properties.ScalarReturn,
				// so both refer to the same instance. LoadRetInfo fills it before it is registered
				// and shown again in the grid.
				this.scalarProperties = properties.ScalarReturn = new ScalarProperties(this.properties, true);
				this.LoadRetInfo(m_sourceFunction);
				this.RegisterObject(this.scalarProperties);
				propertyGridScalar.SelectedObject = this.scalarProperties;
			}
		}
	#endregion Other

	} // end of FunctionForm class
} // end namespace
