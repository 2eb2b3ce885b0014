/*
 * Fills a CNS2Function_UDB model from the function editor's current state, ready for scripting. It
 * covers the transform group, parameters, state variables, the four
 * initialize/accumulate/merge/finalize routine names, the scalar return type or returned-table
 * columns, function kind and language, routine options and the body. Parameter, state-variable and
 * column collections are cleared and rebuilt from sorted property lists, and each item's position
 * is its place in the sorted order. Every datatype goes through the same split: named user types
 * get a kind plus schema and name, while built-in types get a length, or a precision and scale.
 * The function kind is set before the options and decides which options are written: PL/SQL skips
 * two option blocks, and sourced and template functions return before data access, the later
 * options and the body.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DorleRia.Schema.DB2.DBModel;
using DorleRia.Schema.DB2.DBModel.SingleTree;
using DorleRia.Schema.DB2.Scripter;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using Quest.Toad.DB2.Doe.Dialogs;
using Quest.Toad.DB2.Doe.Procedure;
using Quest.Toad.DB2.Doe.SubroutineZOS;
using Quest.Toad.DB2.General;
using Quest.Toad.ExceptionHandling;
using System;
using System.Windows.Forms;

namespace Quest.Toad.DB2.Doe.Function
{
	public sealed partial class FunctionForm : DB2BaseDoeForm
    {
		/// <summary>
		/// Writes the editor's values into the given model and overwrites the collections it
		/// rebuilds. Any property whose branch is not reached keeps the value already in the model,
		/// so on alter a skipped option survives unchanged. It reads properties, scalarProperties,
		/// the tab pages' ShowPage flags and the body editor, and returns nothing; callers see the
		/// result only through _cnsFunction.
		/// </summary>
		private void GenerateScript(CNS2Function_UDB _cnsFunction)
		{
			// The current schema in model form is passed to ObjectSchema together with each user
			// type's own schema whenever a distinct, structured, reference, array, cursor or row
			// type is resolved below.
			string currentmodel = NameToModel(schemaListControl.SchemaName);
			// The transform group is written only when the property filter exposes it; otherwise
			// the model keeps whatever transform group it already holds.
			if (properties.PropertyFilter("TransformGroup"))
			{
				// A missing or empty transform group sets the model value to an empty string
				// rather than null.
				if (properties.TransformGroup == null || String.IsNullOrEmpty(properties.TransformGroup.Parser.DatabaseObject))
				{
					_cnsFunction.TransformGroup = String.Empty;
				}
				else if (!IsAlter || _cnsFunction.TransformGroup != properties.TransformGroup.Parser.DatabaseObject)
				{
					// When not altering, or when the chosen group differs from the model's current
					// value, the name is stored double-quoted; on alter with an equal value the
					// model's existing entry is left as it is.
					_cnsFunction.TransformGroup = DB2TrlParser.DoubleQuote(properties.TransformGroup.Parser.DatabaseObject);
				}
			}
			// Parameters are rebuilt from scratch on each call, so rows removed in the editor
			// disappear and the model's order follows the sorted property list.
			_cnsFunction.Parameters.Clear();
			// Sorting must come first because each parameter's position below is its index in this
			// sorted list plus one, so the first sorted entry gets position 1.
			properties.Parameters.Sort();
			foreach (ParameterProperties param in properties.Parameters)
			{
				// A name that NameToModel turns into null or empty is replaced by a generated name
				// built from the parameter's own paramOrdinal. For example, ordinal 3 gives
				// GenerateFakeName("3"), so an unnamed parameter can still be created.
				string strcnsparam = NameToModel(param.paramName);
				if (String.IsNullOrEmpty(strcnsparam))
				{
					int ordinal = param.paramOrdinal;
					strcnsparam = CNS2Node.GenerateFakeName(ordinal.ToString());
				}
                // The position comes from IndexOf on the sorted list, not from paramOrdinal. The
                // cast requires CreateParameter to return the UDB parameter class and throws
                // InvalidCastException otherwise.
                CNS2Parameter_UDB cnsparam = (CNS2Parameter_UDB)_cnsFunction.CreateParameter(strcnsparam, properties.Parameters.IndexOf(param) + 1);
                // All type decisions below compare this upper-cased copy, so the user's casing of
                // the type name does not matter.
                string parmUptype = param.paramDatatype.ToUpperInvariant();
				// CHARACTER is rewritten on the parameter property itself, not on parmUptype. The
				// change therefore reaches the model only through SwitchType(param.paramDatatype)
				// in the default branch, and it stays in the form's property list afterwards.
				if (parmUptype == "CHARACTER")
				{
					param.paramDatatype = "CHAR";
				}

				// Deal with user types first.
				switch (parmUptype)
				{
					// The user-type cases set only a kind plus schema and object name and write no
					// precision, scale or subtype. REFERENCE reuses the structured type's schema
					// and name.
					case "DISTINCT TYPE":
						cnsparam.Datatype.TypeInd = DataTypeInd.Custom;
						cnsparam.Datatype.SetCustom(ObjectSchema(param.DistinctTypeSchema.Name, currentmodel), ObjectName(param.DistinctType));
						break;
					case "STRUCTURED TYPE":
						cnsparam.Datatype.TypeInd = DataTypeInd.Structured;
						cnsparam.Datatype.SetCustom(ObjectSchema(param.StructuredTypeSchema.Name, currentmodel), ObjectName(param.StructuredType));
						break;
					case "REFERENCE":
						cnsparam.Datatype.TypeInd = DataTypeInd.Reference;
						cnsparam.Datatype.SetCustom(ObjectSchema(param.StructuredTypeSchema.Name, currentmodel), ObjectName(param.StructuredType));
						break;
					case "ARRAY TYPE":
						cnsparam.Datatype.TypeInd = DataTypeInd.ARRAY;
						cnsparam.Datatype.SetCustom(ObjectSchema(param.ArrayTypeSchema.Name, currentmodel), ObjectName(param.ArrayTypeName));
						break;
					case "CURSOR TYPE":
						cnsparam.Datatype.TypeInd = DataTypeInd.Cursor;
						cnsparam.Datatype.SetCustom(ObjectSchema(param.CursorTypeSchema.Name, currentmodel), ObjectName(param.CursorTypeName));
						break;
					case "ROW TYPE":
						cnsparam.Datatype.TypeInd = DataTypeInd.Row;
						cnsparam.Datatype.SetCustom(ObjectSchema(param.RowTypeSchema.Name, currentmodel), ObjectName(param.RowTypeName));
						break;
					// Anchored types are marked Custom. When anchor details exist, they also point
					// at the anchored object; with no AnchoredType the parameter gets only the
					// Custom kind.
					case "ANCHORED TYPE":
						cnsparam.Datatype.TypeInd = DataTypeInd.Custom;
						if (param.AnchoredType != null)
						{
							// type
							switch (param.AnchoredType.AnchorTo)
							{
								// Each anchor kind listed here sets the OBJECT anchor indicator;
								// an AnchorTo value not listed leaves the indicator as the new
								// parameter has it.
								case AnchoredTypeProperties.AnchoredTypeEnum.Table:
								case AnchoredTypeProperties.AnchoredTypeEnum.TableColumn:
									cnsparam.AnchoredType = CNS2Parameter_UDB.ParmAnchoredInd.OBJECT;
									break;
								case AnchoredTypeProperties.AnchoredTypeEnum.TableRowColumn:
								case AnchoredTypeProperties.AnchoredTypeEnum.TableViewColumnValue:
									cnsparam.AnchoredType = CNS2Parameter_UDB.ParmAnchoredInd.OBJECT;
									break;
							}

							// Anchors other than a table/view column value use the two-part schema
							// and object name from TypeTrl. A column-value anchor uses the
							// three-part name with the column from TypeColumnTrl. If the needed
							// name object is null, AnchoredTo is not set.
							if (param.AnchoredType.AnchorTo != AnchoredTypeProperties.AnchoredTypeEnum.TableViewColumnValue && param.AnchoredType.TypeTrl != null)
							{
								cnsparam.AnchoredTo = new CNS2FullName(param.AnchoredType.TypeTrl.Parser.Schema, param.AnchoredType.TypeTrl.Parser.DatabaseObject);
							}
							else if (param.AnchoredType.AnchorTo == AnchoredTypeProperties.AnchoredTypeEnum.TableViewColumnValue && param.AnchoredType.TypeColumnTrl != null)
							{
								cnsparam.AnchoredTo = new CNS2FullName(param.AnchoredType.TypeColumnTrl.Parser.Schema, param.AnchoredType.TypeColumnTrl.Parser.DatabaseObject, param.AnchoredType.TypeColumnTrl.Name);
							}
						}
						break;
					// For built-in types, SwitchType maps the name to its indicator and the length
					// goes to Precision. A name ending in LOB converts size and LOB unit through
					// XlateLength, the four numeric names take precision and scale, and every
					// other type stores its size as Precision.
					default:
						cnsparam.Datatype.TypeInd = CNS2Datatype.SwitchType(param.paramDatatype);
						if (parmUptype.EndsWith("LOB"))
						{
							cnsparam.Datatype.Precision = XlateLength(param.paramSize, param.lobUnit);
						}
						else if (parmUptype == "DECIMAL" || parmUptype == "DECFLOAT" || parmUptype == "NUMBER" || parmUptype == "NUMERIC")
						{
							cnsparam.Datatype.Precision = (int)param.paramPrecision;
							cnsparam.Datatype.Scale = (int)param.paramScale;
						}
						else
						{
							cnsparam.Datatype.Precision = (int)param.paramSize;
						}
						// Scale is written again for every built-in type: TIMESTAMP takes
						// paramPrecision and all others take paramScale. For example, TIMESTAMP
						// with precision 6 gets Scale 6 while Precision keeps paramSize, and
						// DECIMAL(10,2) simply gets Scale 2 a second time.
						cnsparam.Datatype.Scale = (int)((parmUptype == "TIMESTAMP") ? param.paramPrecision : param.paramScale);
						// Only built-in types get a FOR BIT DATA subtype; the user-type branches
						// never set Subtype.
						cnsparam.Datatype.Subtype = param.paramBitData ? CNS2Datatype.SubtypeInd.FOR_BIT_DATA : CNS2Datatype.SubtypeInd.NONE;
						break;
				}

				// The enum's zero value maps to IN and Output maps to OUT; any other value falls
				// through to INOUT.
				if (param.paramMode == 0)
				{
					cnsparam.Type = CNS2Parameter.ParmTypeInd.IN;
				}
				else if (param.paramMode == ParmDirEnum.Output)
				{
					cnsparam.Type = CNS2Parameter.ParmTypeInd.OUT;
				}
				else
				{
					cnsparam.Type = CNS2Parameter.ParmTypeInd.INOUT;
				}
				// A null or empty default is not copied, so DataDefault stays as the freshly
				// created parameter has it.
				if (!String.IsNullOrEmpty(param.paramDefaultValue))
				{
					cnsparam.DataDefault = param.paramDefaultValue;
				}

                // AsLocator is copied for every parameter, user types included.
                cnsparam.AsLocator = param.asLocator;
            }

			// State Variables
			_cnsFunction.StateVariables.Clear();
			// State variables follow the same rebuild as parameters: clear, sort, then position
			// equals index in the sorted list plus one, with a generated name from StateVarOrdinal
			// when the name is blank.
			properties.StateVariables.Sort();
			foreach (StateVariableProperties stateVar in properties.StateVariables)
			{
				string strcnsstatevar = NameToModel(stateVar.StateVarName);
				if (String.IsNullOrEmpty(strcnsstatevar))
				{
					int ordinal = stateVar.StateVarOrdinal;
					strcnsstatevar = CNS2Node.GenerateFakeName(ordinal.ToString());
				}
				CNS2StateVariable_UDB cnsstatevar = (CNS2StateVariable_UDB)_cnsFunction.CreateStateVariable(strcnsstatevar, properties.StateVariables.IndexOf(stateVar) + 1);
				string statVarUptype = stateVar.StateVarType.ToUpperInvariant();
				// As with parameters, the CHAR rewrite is made on stateVar.StateVarType and takes
				// effect only through SwitchType in the default branch.
				if (statVarUptype == "CHARACTER")
				{
					stateVar.StateVarType = "CHAR";
				}

				// Deal with user types first.
				switch (statVarUptype)
				{
					case "DISTINCT TYPE":
						cnsstatevar.Datatype.TypeInd = DataTypeInd.Custom;
						cnsstatevar.Datatype.SetCustom(ObjectSchema(stateVar.DistinctTypeSchema.Name, currentmodel), ObjectName(stateVar.DistinctType));
						break;
					case "STRUCTURED TYPE":
						cnsstatevar.Datatype.TypeInd = DataTypeInd.Structured;
						cnsstatevar.Datatype.SetCustom(ObjectSchema(stateVar.StructuredTypeSchema.Name, currentmodel), ObjectName(stateVar.StructuredType));
						break;
					case "REFERENCE":
						cnsstatevar.Datatype.TypeInd = DataTypeInd.Reference;
						cnsstatevar.Datatype.SetCustom(ObjectSchema(stateVar.StructuredTypeSchema.Name, currentmodel), ObjectName(stateVar.StructuredType));
						break;
					case "ARRAY TYPE":
						cnsstatevar.Datatype.TypeInd = DataTypeInd.ARRAY;
						cnsstatevar.Datatype.SetCustom(ObjectSchema(stateVar.ArrayTypeSchema.Name, currentmodel), ObjectName(stateVar.ArrayTypeName));
						break;
					case "CURSOR TYPE":
						cnsstatevar.Datatype.TypeInd = DataTypeInd.Cursor;
						cnsstatevar.Datatype.SetCustom(ObjectSchema(stateVar.CursorTypeSchema.Name, currentmodel), ObjectName(stateVar.CursorTypeName));
						break;
					case "ROW TYPE":
						cnsstatevar.Datatype.TypeInd = DataTypeInd.Row;
						cnsstatevar.Datatype.SetCustom(ObjectSchema(stateVar.RowTypeSchema.Name, currentmodel), ObjectName(stateVar.RowTypeName));
						break;
					// Same anchoring rules as for parameters, written through the state-variable
					// anchor indicator.
					case "ANCHORED TYPE":
						cnsstatevar.Datatype.TypeInd = DataTypeInd.Custom;
						if (stateVar.AnchoredType != null)
						{
							// type
							switch (stateVar.AnchoredType.AnchorTo)
							{
								case AnchoredTypeProperties.AnchoredTypeEnum.Table:
								case AnchoredTypeProperties.AnchoredTypeEnum.TableColumn:
									cnsstatevar.AnchoredType = CNS2StateVariable_UDB.ParmAnchoredInd.OBJECT;
									break;
								case AnchoredTypeProperties.AnchoredTypeEnum.TableRowColumn:
								case AnchoredTypeProperties.AnchoredTypeEnum.TableViewColumnValue:
									cnsstatevar.AnchoredType = CNS2StateVariable_UDB.ParmAnchoredInd.OBJECT;
									break;
							}

							if (stateVar.AnchoredType.AnchorTo != AnchoredTypeProperties.AnchoredTypeEnum.TableViewColumnValue && stateVar.AnchoredType.TypeTrl != null)
							{
								cnsstatevar.AnchoredTo = new CNS2FullName(stateVar.AnchoredType.TypeTrl.Parser.Schema, stateVar.AnchoredType.TypeTrl.Parser.DatabaseObject);
							}
							else if (stateVar.AnchoredType.AnchorTo == AnchoredTypeProperties.AnchoredTypeEnum.TableViewColumnValue && stateVar.AnchoredType.TypeColumnTrl != null)
							{
								cnsstatevar.AnchoredTo = new CNS2FullName(stateVar.AnchoredType.TypeColumnTrl.Parser.Schema, stateVar.AnchoredType.TypeColumnTrl.Parser.DatabaseObject, stateVar.AnchoredType.TypeColumnTrl.Name);
							}
						}
						break;
					default:
						cnsstatevar.Datatype.TypeInd = CNS2Datatype.SwitchType(stateVar.StateVarType);
						if (statVarUptype.EndsWith("LOB"))
						{
							cnsstatevar.Datatype.Precision = XlateLength(stateVar.stateVarSize, stateVar.lobUnit);
						}
						else if (statVarUptype == "DECIMAL" || statVarUptype == "DECFLOAT" || statVarUptype == "NUMBER" || statVarUptype == "NUMERIC")
						{
							cnsstatevar.Datatype.Precision = (int)stateVar.stateVarPrecision;
							cnsstatevar.Datatype.Scale = (int)stateVar.stateVarScale;
						}
						else
						{
							cnsstatevar.Datatype.Precision = (int)stateVar.stateVarSize;
						}
						// As with parameters, TIMESTAMP keeps stateVarPrecision in Scale, while
						// every other built-in type takes stateVarScale.
						cnsstatevar.Datatype.Scale = (int)((statVarUptype == "TIMESTAMP") ? stateVar.stateVarPrecision : stateVar.stateVarScale);
						cnsstatevar.Datatype.Subtype = stateVar.stateVarBitData ? CNS2Datatype.SubtypeInd.FOR_BIT_DATA : CNS2Datatype.SubtypeInd.NONE;
						break;
				}

				// Direction uses the parameter direction values with the same mapping: zero gives
				// IN, Output gives OUT, and anything else gives INOUT.
				if (stateVar.stateVarMode == 0)
				{
					cnsstatevar.Type = CNS2Parameter.ParmTypeInd.IN;
				}
				else if (stateVar.stateVarMode == ParmDirEnum.Output)
				{
					cnsstatevar.Type = CNS2Parameter.ParmTypeInd.OUT;
				}
				else
				{
					cnsstatevar.Type = CNS2Parameter.ParmTypeInd.INOUT;
				}
				if (!String.IsNullOrEmpty(stateVar.paramDefaultValue))
				{
					cnsstatevar.DataDefault = stateVar.paramDefaultValue;
				}

                cnsstatevar.AsLocator = stateVar.asLocator;
            }

			// Authorization Return
			if (properties.AuthorizationReturn != null)
			{
				// This applies to each of the initialize, accumulate, merge and finalize names. A
				// set switch picks the plain routine name and clears the matching Is...Specific
				// flag, and a cleared switch picks the specific name and sets the flag. With no
				// AuthorizationReturn, the model keeps its current names.
				_cnsFunction.InitializeProcName = properties.AuthorizationReturn.InitializeSwitch ? properties.AuthorizationReturn.InitializeProcedure : properties.AuthorizationReturn.InitializeProcedureSpecific;
				_cnsFunction.IsInitializeProcNameSpecific = !properties.AuthorizationReturn.InitializeSwitch;
				_cnsFunction.AccumulateProcName = properties.AuthorizationReturn.AccumulateSwitch ? properties.AuthorizationReturn.AccumulateProcedure : properties.AuthorizationReturn.AccumulateProcedureSpecific;
				_cnsFunction.IsAccumulateProcNameSpecific = !properties.AuthorizationReturn.AccumulateSwitch;
				_cnsFunction.MergeProcName = properties.AuthorizationReturn.MergeSwitch ? properties.AuthorizationReturn.MergeProcedure : properties.AuthorizationReturn.MergeProcedureSpecific;
				_cnsFunction.IsMergeProcNameSpecific = !properties.AuthorizationReturn.MergeSwitch;
				_cnsFunction.FinalizeFuncName = properties.AuthorizationReturn.FinalizeSwitch ? properties.AuthorizationReturn.FinalizeFunction : properties.AuthorizationReturn.FinalizeFunctionSpecific;
				_cnsFunction.IsFinalizeFuncNameSpecific = !properties.AuthorizationReturn.FinalizeSwitch;
			}

			// Module Name (OS/390 only)
			_cnsFunction.ModuleName = properties.ModuleName;

			// Returned-table columns are cleared whichever page is shown, so a function edited on
			// the Returns tab ends with no columns. If neither return page is shown, the model
			// gets no columns and its return type is left unchanged.
			_cnsFunction.Columns.Clear();
			if (pgctlReturns.ShowPage)	// Returns tab
			{
				string columnUptype;

				// Unlike the parameter loop, CHARACTER is normalized on this local copy inside the
				// default branch, so scalarProperties itself is not changed.
				columnUptype = scalarProperties.ScalarDatatype.ToUpperInvariant();

				// Deal with user types first.
				switch (columnUptype)
				{
					case "DISTINCT TYPE":
						_cnsFunction.ReturnType.Datatype.TypeInd = DataTypeInd.Custom;
						_cnsFunction.ReturnType.Datatype.SetCustom(ObjectSchema(scalarProperties.DistinctTypeSchema.Name, currentmodel), ObjectName(scalarProperties.DistinctType));
						break;
					case "STRUCTURED TYPE":
						_cnsFunction.ReturnType.Datatype.TypeInd = DataTypeInd.Structured;
						_cnsFunction.ReturnType.Datatype.SetCustom(ObjectSchema(scalarProperties.StructuredTypeSchema.Name, currentmodel), ObjectName(scalarProperties.StructuredType));
						break;
					case "REFERENCE":
						_cnsFunction.ReturnType.Datatype.TypeInd = DataTypeInd.Reference;
						_cnsFunction.ReturnType.Datatype.SetCustom(ObjectSchema(scalarProperties.StructuredTypeSchema.Name, currentmodel), ObjectName(scalarProperties.StructuredType));
						break;
					case "ARRAY TYPE":
						_cnsFunction.ReturnType.Datatype.TypeInd = DataTypeInd.ARRAY;
						_cnsFunction.ReturnType.Datatype.SetCustom(ObjectSchema(scalarProperties.ArrayTypeSchema.Name, currentmodel), ObjectName(scalarProperties.ArrayTypeName));
						break;
					case "CURSOR TYPE":
						_cnsFunction.ReturnType.Datatype.TypeInd = DataTypeInd.Cursor;
						_cnsFunction.ReturnType.Datatype.SetCustom(ObjectSchema(scalarProperties.CursorTypeSchema.Name, currentmodel), ObjectName(scalarProperties.CursorTypeName));
						break;
					case "ROW TYPE":
						_cnsFunction.ReturnType.Datatype.TypeInd = DataTypeInd.Row;
						_cnsFunction.ReturnType.Datatype.SetCustom(ObjectSchema(scalarProperties.RowTypeSchema.Name, currentmodel), ObjectName(scalarProperties.RowTypeName));
						break;
					// For an anchored return type only AnchoredTo is set, through a cast of
					// ReturnType to the UDB parameter class; no anchor indicator is written here.
					case "ANCHORED TYPE":
						_cnsFunction.ReturnType.Datatype.TypeInd = DataTypeInd.Custom;
						if (scalarProperties.AnchoredType != null)
						{
							if (scalarProperties.AnchoredType.AnchorTo != AnchoredTypeProperties.AnchoredTypeEnum.TableViewColumnValue && scalarProperties.AnchoredType.TypeTrl != null)
							{
								((CNS2Parameter_UDB)_cnsFunction.ReturnType).AnchoredTo = new CNS2FullName(scalarProperties.AnchoredType.TypeTrl.Parser.Schema, scalarProperties.AnchoredType.TypeTrl.Parser.DatabaseObject);
							}
							else if (scalarProperties.AnchoredType.AnchorTo == AnchoredTypeProperties.AnchoredTypeEnum.TableViewColumnValue && scalarProperties.AnchoredType.TypeColumnTrl != null)
							{
								((CNS2Parameter_UDB)_cnsFunction.ReturnType).AnchoredTo = new CNS2FullName(scalarProperties.AnchoredType.TypeColumnTrl.Parser.Schema, scalarProperties.AnchoredType.TypeColumnTrl.Parser.DatabaseObject, scalarProperties.AnchoredType.TypeColumnTrl.Name);
							}
						}
						break;
					default:
						if (columnUptype == "CHARACTER")
						{
							columnUptype = "CHAR";
						}

						_cnsFunction.ReturnType.Datatype.TypeInd = CNS2Datatype.SwitchType(columnUptype);
						if (columnUptype.EndsWith("LOB"))
						{
							_cnsFunction.ReturnType.Datatype.Precision = XlateLength(scalarProperties.ScalarSize, scalarProperties.lobUnit);
						}
						else if (columnUptype == "DECIMAL" || columnUptype == "DECFLOAT" || columnUptype == "NUMBER" || columnUptype == "NUMERIC")
						{
							_cnsFunction.ReturnType.Datatype.Precision = (int)scalarProperties.ScalarPrecision;
							_cnsFunction.ReturnType.Datatype.Scale = (int)scalarProperties.ScalarScale;
						}
						else
						{
							_cnsFunction.ReturnType.Datatype.Precision = (int)scalarProperties.ScalarSize;
						}
						// The return type follows the same TIMESTAMP scale rule as parameters but
						// never gets a FOR BIT DATA subtype.
						_cnsFunction.ReturnType.Datatype.Scale = (int)((columnUptype == "TIMESTAMP") ? scalarProperties.ScalarPrecision : scalarProperties.ScalarScale);
						break;
				}

				// When Cast From is set, the locator flag is written to the cast-from type
				// instead, and ReturnType.AsLocator keeps its previous value.
				if (!scalarProperties.CastFrom)
				{
					_cnsFunction.ReturnType.AsLocator = scalarProperties.AsLocator;
				}

                // DB2 For LUW - Cast From button is active for Table type
                if (scalarProperties.CastFrom && (properties.FunctionType != FunctionProperties.FunctionTypeEnum.Sourced && properties.FunctionType != FunctionProperties.FunctionTypeEnum.Template) && scalarProperties.ScalarDatatypeCast != null)
                {
                    // The cast-from type is written only when Cast From is set, the function is
                    // neither sourced nor template, and a cast type name exists. In every other
                    // case the cast-from kind is reset to Unknown below.
                    string castUptype = scalarProperties.ScalarDatatypeCast.ToUpperInvariant();
                    switch (castUptype)
                    {
                        case "DISTINCT TYPE":
                            _cnsFunction.ReturnTypeCastFrom.Datatype.TypeInd = DataTypeInd.Custom;
                            _cnsFunction.ReturnTypeCastFrom.Datatype.SetCustom(ObjectSchema(scalarProperties.DistinctTypeSchemaCast.Name, currentmodel), ObjectName(scalarProperties.DistinctTypeCast));
                            break;
                        case "STRUCTURED TYPE":
                            _cnsFunction.ReturnTypeCastFrom.Datatype.TypeInd = DataTypeInd.Structured;
                            _cnsFunction.ReturnTypeCastFrom.Datatype.SetCustom(ObjectSchema(scalarProperties.StructuredTypeSchemaCast.Name, currentmodel), ObjectName(scalarProperties.StructuredTypeCast));
                            break;
                        case "REFERENCE":
                            _cnsFunction.ReturnTypeCastFrom.Datatype.TypeInd = DataTypeInd.Reference;
                            _cnsFunction.ReturnTypeCastFrom.Datatype.SetCustom(ObjectSchema(scalarProperties.StructuredTypeSchemaCast.Name, currentmodel), ObjectName(scalarProperties.StructuredTypeCast));
                            break;
                        default:
                            if (castUptype == "CHARACTER")
                            {
                                castUptype = "CHAR";
                            }

                            // Here only DECIMAL and DECFLOAT take precision and scale. Unlike the
                            // return type itself, NUMBER and NUMERIC store their size as
                            // Precision.
                            _cnsFunction.ReturnTypeCastFrom.Datatype.TypeInd = CNS2Datatype.SwitchType(castUptype);
                            if (castUptype.EndsWith("LOB"))
                            {
                                _cnsFunction.ReturnTypeCastFrom.Datatype.Precision = XlateLength(scalarProperties.ScalarSizeCast, scalarProperties.lobUnitCast);
                            }
                            else if (castUptype == "DECIMAL" || castUptype == "DECFLOAT")
                            {
                                _cnsFunction.ReturnTypeCastFrom.Datatype.Precision = (int)scalarProperties.ScalarPrecisionCast;
                                _cnsFunction.ReturnTypeCastFrom.Datatype.Scale = (int)scalarProperties.ScalarScaleCast;
                            }
                            else
                            {
                                _cnsFunction.ReturnTypeCastFrom.Datatype.Precision = (int)scalarProperties.ScalarSizeCast;
                            }
                            // Scale is tested against the unmodified cast type name; only
                            // CHARACTER is ever rewritten, so the TIMESTAMP test gives the same
                            // result as with castUptype.
                            _cnsFunction.ReturnTypeCastFrom.Datatype.Scale = (int)((scalarProperties.ScalarDatatypeCast.ToUpperInvariant() == "TIMESTAMP") ? scalarProperties.ScalarPrecisionCast : scalarProperties.ScalarScaleCast);
                            break;
                    }
                    _cnsFunction.ReturnTypeCastFrom.AsLocator = scalarProperties.AsLocatorCast;
                }
                else
                {
                    // Setting the kind to Unknown records that there is no cast-from type and
                    // replaces any cast-from kind the model held before.
                    _cnsFunction.ReturnTypeCastFrom.Datatype.TypeInd = DataTypeInd.Unknown;
                }
            }
			else if (pgctlReturnedTable.ShowPage) // Returned Table tab
			{
				// Columns are sorted and positioned by index in the sorted list plus one, the same
				// way as parameters.
				properties.Columns.Sort();
				foreach (ColumnProperties column in properties.Columns)
				{
                    CNS2Parameter_UDB cnsColumn;

					// A column with no original name is created under its current name. One with
					// an original name is created under that old name, and if the user changed it,
					// a rename from old to new is recorded. The model therefore sees an existing
					// column renamed rather than a new one.
					if (String.IsNullOrWhiteSpace(column.originalName))
                    {
						cnsColumn = (CNS2Parameter_UDB)_cnsFunction.CreateColumn(NameToModel(column.columnName), properties.Columns.IndexOf(column) + 1);
					}
					else
					{
                        cnsColumn = (CNS2Parameter_UDB)_cnsFunction.CreateColumn(NameToModel(column.originalName), properties.Columns.IndexOf(column) + 1);
                        if (column.columnName != column.originalName)
                        {
                            _cnsFunction.RenameColumn(NameToModel(column.originalName), NameToModel(column.columnName));                            
                        }
					}

                    string colInfoUptype = column.columnDatatype.ToUpperInvariant();
                    // As with parameters, the CHAR rewrite lands on column.columnDatatype and
                    // reaches the model only through SwitchType in the default branch.
                    if (colInfoUptype == "CHARACTER")
                    {
                        column.columnDatatype = "CHAR";
                    }

                    // Deal with user types first.
                    switch (colInfoUptype)
                    {
                        case "DISTINCT TYPE":
                            cnsColumn.Datatype.TypeInd = DataTypeInd.Custom;
                            cnsColumn.Datatype.SetCustom(ObjectSchema(column.DistinctTypeSchema.Name, currentmodel), ObjectName(column.DistinctType));
                            break;
                        case "STRUCTURED TYPE":
                            cnsColumn.Datatype.TypeInd = DataTypeInd.Structured;
                            cnsColumn.Datatype.SetCustom(ObjectSchema(column.DistinctTypeSchema.Name, currentmodel), ObjectName(column.StructuredType));
                            break;
                        case "REFERENCE":
                            cnsColumn.Datatype.TypeInd = DataTypeInd.Reference;
                            cnsColumn.Datatype.SetCustom(ObjectSchema(column.DistinctTypeSchema.Name, currentmodel), ObjectName(column.StructuredType));
                            break;
                        default:
                            cnsColumn.Datatype.TypeInd = CNS2Datatype.SwitchType(column.columnDatatype);
                            if (colInfoUptype.EndsWith("LOB"))
                            {
                                cnsColumn.Datatype.Precision = XlateLength(column.columnSize, column.lobUnit);
                            }
                            else if (colInfoUptype == "DECIMAL" || colInfoUptype == "DECFLOAT")
                            {
                                cnsColumn.Datatype.Precision = (int)column.columnPrecision;
                                cnsColumn.Datatype.Scale = (int)column.columnScale;
                            }
                            else
                            {
                                cnsColumn.Datatype.Precision = (int)column.columnSize;
                            }
                            cnsColumn.Datatype.Scale = (int)((column.columnDatatype.ToUpperInvariant() == "TIMESTAMP") ? column.columnPrecision : column.columnScale);
                            cnsColumn.Datatype.Subtype = column.columnBitData ? CNS2Datatype.SubtypeInd.FOR_BIT_DATA : CNS2Datatype.SubtypeInd.NONE;
                            break;
                    }

                    // AsLocator is copied for each column whatever its type.
                    cnsColumn.AsLocator = column.asLocator;
                }
			}

			// Function kind and language come from the editor's function type. The PLSQL flag set
			// here decides which option blocks the rest of the method writes.
			switch (properties.FunctionType)
			{
				case FunctionProperties.FunctionTypeEnum.SQL_Scalar:
					_cnsFunction.FunctionType = CNS2Routine.FunctionTypeInd.Scalar;
					_cnsFunction.Language = CNS2Routine.LanguageInd.SQL;
					break;

				case FunctionProperties.FunctionTypeEnum.SQL_Table:
					_cnsFunction.FunctionType = CNS2Routine.FunctionTypeInd.Table;
					_cnsFunction.Language = CNS2Routine.LanguageInd.SQL;
					break;

				case FunctionProperties.FunctionTypeEnum.External_Scalar:
					_cnsFunction.FunctionType = CNS2Routine.FunctionTypeInd.Scalar;
					// External functions map the chosen language through XlateLanguage, while the
					// SQL-bodied kinds are fixed to SQL.
					_cnsFunction.Language = XlateLanguage(properties.FuncLanguage);
					break;

				case FunctionProperties.FunctionTypeEnum.External_Table:
					_cnsFunction.FunctionType = CNS2Routine.FunctionTypeInd.Table;
					_cnsFunction.Language = XlateLanguage(properties.FuncLanguage);
					break;

				case FunctionProperties.FunctionTypeEnum.SQL_Row:
					_cnsFunction.FunctionType = CNS2Routine.FunctionTypeInd.Row;
					_cnsFunction.Language = CNS2Routine.LanguageInd.SQL;
					break;

				// A PL/SQL function is a scalar SQL function with PLSQL set, which skips both
				// blocks guarded by !PLSQL below.
				case FunctionProperties.FunctionTypeEnum.PLSQL:
					_cnsFunction.FunctionType = CNS2Routine.FunctionTypeInd.Scalar;
					_cnsFunction.Language = CNS2Routine.LanguageInd.SQL;
					_cnsFunction.PLSQL = true;
					break;

				case FunctionProperties.FunctionTypeEnum.Sourced:
					// A sourced function copies kind and language from the loaded source function;
					// with none loaded, it falls back to scalar SQL.
					if (m_sourceFunction != null)
					{
						_cnsFunction.FunctionType = m_sourceFunction.FunctionType;
						_cnsFunction.Language = m_sourceFunction.Language;
					}
					else
					{
						_cnsFunction.FunctionType = CNS2Routine.FunctionTypeInd.Scalar;
						_cnsFunction.Language = CNS2Routine.LanguageInd.SQL;
					}
					break;

				case FunctionProperties.FunctionTypeEnum.Template:
					_cnsFunction.FunctionType = CNS2Routine.FunctionTypeInd.Scalar;
					_cnsFunction.Language = CNS2Routine.LanguageInd.SQL;
					break;
                case FunctionProperties.FunctionTypeEnum.AggregateInterface:
                    _cnsFunction.FunctionType = CNS2Routine.FunctionTypeInd.Aggregate;
                    // An aggregate interface function has no language, recorded as Blank.
                    _cnsFunction.Language = CNS2Routine.LanguageInd.Blank;
                    break;
            }

			// For PL/SQL this skips the specific name, parameter style, CCSID, external name,
			// parallel and null-call settings, and also the sourced and template early returns.
			if (!_cnsFunction.PLSQL) // Skip this stuff if this is PL/SQL function
			{
				// Specific Name
				if (!IsCreate)
				{
					// The specific name is written only when the form is not creating; on create,
					// the model keeps its own specific name.
					_cnsFunction.SpecificName = NameToModel(properties.SpecificName);
				}
	
				// External Parameter Style
				if (properties.FunctionType == FunctionProperties.FunctionTypeEnum.External_Scalar)
				{
					// Parameter style is written only for external functions, and other kinds keep
					// the model's value. External scalar functions accept JAVA, while external
					// table functions map JAVA, like any unlisted style, to Blank.
					switch (properties.ParamStyle)
					{
						case FunctionProperties.ParamStyleEnum.DB2GENERAL:
							_cnsFunction.ParameterStyle = CNS2Routine.ParameterStyleInd.DB2GENERAL;
							break;
						case FunctionProperties.ParamStyleEnum.JAVA:
							_cnsFunction.ParameterStyle = CNS2Routine.ParameterStyleInd.JAVA;
							break;
						case FunctionProperties.ParamStyleEnum.SQL:
							_cnsFunction.ParameterStyle = CNS2Routine.ParameterStyleInd.SQL;
							break;
						case FunctionProperties.ParamStyleEnum.DB2SQL:
							_cnsFunction.ParameterStyle = CNS2Routine.ParameterStyleInd.DB2SQL;
							break;
						default:
							_cnsFunction.ParameterStyle = CNS2Routine.ParameterStyleInd.Blank;
							break;
					}
				}
				else if (properties.FunctionType == FunctionProperties.FunctionTypeEnum.External_Table)
				{
					switch (properties.ParamStyle)
					{
						case FunctionProperties.ParamStyleEnum.DB2GENERAL:
							_cnsFunction.ParameterStyle = CNS2Routine.ParameterStyleInd.DB2GENERAL;
							break;
						case FunctionProperties.ParamStyleEnum.SQL:
							_cnsFunction.ParameterStyle = CNS2Routine.ParameterStyleInd.SQL;
							break;
						case FunctionProperties.ParamStyleEnum.DB2SQL:
							_cnsFunction.ParameterStyle = CNS2Routine.ParameterStyleInd.DB2SQL;
							break;
						default:
							_cnsFunction.ParameterStyle = CNS2Routine.ParameterStyleInd.Blank;
							break;
					}
				}

				// Any CCSID choice other than ASCII or UNICODE becomes EBCDIC.
				switch (properties.ParamCCSIDType)
				{
					case FunctionProperties.ParamCCSID.ASCII:
						_cnsFunction.ParameterCCSID = DB2EncodingInd.ASCII;
						break;
					case FunctionProperties.ParamCCSID.UNICODE:
						_cnsFunction.ParameterCCSID = DB2EncodingInd.UNICODE;
						break;
					default:
						_cnsFunction.ParameterCCSID = DB2EncodingInd.EBCDIC;
						break;
				}

				// External Name / Source Specific
				_cnsFunction.ExternalName = properties.ExternalName;
				if (properties.FunctionType == FunctionProperties.FunctionTypeEnum.Sourced)
				{
					// A sourced function records its source routine and returns at once. Null
					// call, SQL data access, DBINFO, external action, deterministic, the later
					// options, Published, Comments and Body are therefore not written for it.
					_cnsFunction.Sourced = true;
					_cnsFunction.SourceRoutine = NodeId.Create(properties.SourceSpecific.Parser.Schema, SQLObject.DB2Function, properties.SourceSpecific.Parser.DatabaseObject, SQLObject.Procedure, null);
					return;
				}
				else if (properties.FunctionType == FunctionProperties.FunctionTypeEnum.Template)
				{
					// A template writes its own external action, deterministic and comments before
					// returning. It therefore also skips null call, SQL data access, the later
					// options, Published and the body.
					_cnsFunction.Template = true;
					_cnsFunction.HasExternalAction = !properties.ExternalAction.HasValue ? null : (bool?)(properties.ExternalAction == MultiTrueFalseEnum.True);
					_cnsFunction.Deterministic = !properties.Deterministic.HasValue ? null : (bool?)(properties.Deterministic == MultiTrueFalseEnum.True);
                    _cnsFunction.Comments = properties.Comment;
                    return;
				}
				else 
				{
					// NONE leaves AllowParallel as the model has it; YES sets true and any other
					// value sets false.
					if(properties.AllowParallel!=FunctionProperties.Parallel.NONE)
					{
						if(properties.AllowParallel== FunctionProperties.Parallel.YES)
							_cnsFunction.AllowParallel=true;
						else
							_cnsFunction.AllowParallel=false;
					}
				}

				// Only functions that are not sourced, template or PL/SQL reach this line.
				_cnsFunction.NullCall = properties.CallNullInput;
			}
			// SQL Data Access
			switch (properties.SQLData)
			{
				// SQL data access is written for PL/SQL functions as well; an unmapped value
				// becomes None.
				case FunctionProperties.DataAccessClass.CONTAINS_SQL:
					_cnsFunction.SqlDataAccess = CNS2Routine.DataAccessInd.CONTAINS_SQL;
					break;
				case FunctionProperties.DataAccessClass.READS_SQL_DATA:
					_cnsFunction.SqlDataAccess = CNS2Routine.DataAccessInd.READS_SQL_DATA;
					break;
				case FunctionProperties.DataAccessClass.MODIFIES_SQL_DATA:
					_cnsFunction.SqlDataAccess = CNS2Routine.DataAccessInd.MODIFIES_SQL_DATA;
					break;
				case FunctionProperties.DataAccessClass.NO_SQL:
					_cnsFunction.SqlDataAccess = CNS2Routine.DataAccessInd.NO_SQL;
					break;
				default:
					_cnsFunction.SqlDataAccess = CNS2Routine.DataAccessInd.None;
					break;
			}
			// DBINFO, External Action, Deterministic
			if (!_cnsFunction.PLSQL) // Skip this stuff if this is PL/SQL function
			{
				_cnsFunction.HasDbInfo = properties.DBInfo;
				// A tri-state with no value means no choice was made and becomes null in the
				// model; True becomes true and any other value becomes false.
				_cnsFunction.HasExternalAction = !properties.ExternalAction.HasValue ? null : (bool?)(properties.ExternalAction == MultiTrueFalseEnum.True);
				_cnsFunction.Deterministic = !properties.Deterministic.HasValue ? null : (bool?)(properties.Deterministic == MultiTrueFalseEnum.True);

				// Miscellaneous
				_cnsFunction.Secured = properties.Secured;
				_cnsFunction.Fenced = properties.Fenced;
				_cnsFunction.FinalCalls = properties.FinalCall;
				_cnsFunction.InheritSpecialRegisters = properties.InheritSpecialRegisters;
			    // For aggregate interface functions, InheritSpecialRegisters is forced to false
			    // after the copy above, and Scratchpad is the inverse of NoScratchpad. Other kinds
			    // leave Scratchpad unchanged, while ScratchpadLength and Threadsafe are copied for
			    // every kind.
			    if (properties.FunctionType == FunctionProperties.FunctionTypeEnum.AggregateInterface)
			    {
                    _cnsFunction.InheritSpecialRegisters = false;
                    _cnsFunction.Scratchpad = !properties.NoScratchpad;
			    }
                _cnsFunction.ScratchpadLength = properties.ScratchPadLength;

                _cnsFunction.Threadsafe = properties.Threadsafe;

				// Cardinality and lock-request inheritance are copied only when the property
				// filter exposes them; otherwise the model keeps its current values.
				if (properties.PropertyFilter("Cardinality"))
				{
					_cnsFunction.Cardinality = properties.Cardinality;
				}

				if (properties.PropertyFilter("InheritIsolationLevelWithLock"))
				{
                    _cnsFunction.InheritLockRequest = properties.InheritIsolationLevelWithLock;
				}
			}
			// Published and Comments are set for every function that did not return early, PL/SQL
			// included.
			_cnsFunction.Published = properties.Published;

			_cnsFunction.Comments = properties.Comment;
			// The body is taken from the editor only when the Main Definition page is shown and
			// its text is not empty.
			if (pgctlBody.ShowPage)	// Main Definition tab
			{
				string body = memoEdit1.Editor.Text;
				if (!String.IsNullOrEmpty(body))
				{
					// Text equal to the default skeleton for the function's kind counts as
					// unedited and leaves Body unchanged. Edited PL/SQL text goes through
					// FixPLSQLBody first, and other kinds store the text as typed.
					if (properties.FunctionType != FunctionProperties.FunctionTypeEnum.PLSQL && body != DefaultSQLBody)
					{
						_cnsFunction.Body = body;
					}
					else if (properties.FunctionType == FunctionProperties.FunctionTypeEnum.PLSQL && body != DefaultPLSQLBody)
					{
						_cnsFunction.Body = FixPLSQLBody(body);
					}
				}
			}
		}
	}
}
