/*
 * Rebuilds the function editor's three editable lists from a catalog function object: its
 * parameters, its state variables and its returned table columns. Each loader detaches and
 * unregisters the old property objects, clears the shared list on `properties`, then builds one
 * new property object per catalog entry, linked back to the form and the function properties.
 * Datatype names are normalized, and precision and scale are split according to the type. The grid
 * is then rebound and the first entry is shown in the matching property grid. Parameter defaults
 * go through XlateDataDefault, which tries system registers, then global variables, and finally
 * keeps the raw text as a user default.
 */
using System;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DorleRia.Schema.DB2.DBModel;
using DorleRia.Schema.DB2.DBModel.SingleTree;
using Quest.Perspective.Doe.Forms;
using Quest.Toad.DB2.Doe.SubroutineZOS;
using Quest.Toad.DB2.Doe.Table;
using Quest.Toad.DB2.Trl.GlobalVariable;
using Quest.Toad.DoeForms;
using Quest.Toad.DoeForms.Forms;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Output;
using Quest.Toad.Trl;
using Trl = Quest.Toad.DB2.Trl;
using DevExpress.XtraEditors.Controls;
using Quest.Toad.DoeForms.SharedProperties;
using Quest.Toad.DB2.Trl.Databases;
using Quest.Toad.DB2.Trl.Schema;

namespace Quest.Toad.DB2.Doe.Function
{
   public sealed partial class FunctionForm : DB2BaseDoeForm
   {
      /// <summary>
      /// Replaces the contents of properties.Parameters with one ParameterProperties per catalog
      /// parameter, in the order the catalog enumerates them, and rebinds gridParameter to the
      /// refilled list.
      /// </summary>
      private void LoadParameters(CNS2Function_UDB function)
      {
         // The grid is unbound first, so it is not showing the list while the list is emptied and
         // refilled; it is bound again at the end.
         gridParameter.DataSource = null;
         foreach (ParameterProperties param in properties.Parameters)
         {
            // Old objects are unhooked from ParameterPropertiesUpdated and unregistered before
            // Clear, so discarded parameters no longer feed change notifications into the form.
            param.CommonUpdated -= ParameterPropertiesUpdated;
            UnregisterObject(param);
         }
         properties.Parameters.Clear();

         if (function.ParamsCount > 0)
         {
            foreach (CNS2Parameter_UDB parameter in function.Parameters)
            {
               ParameterProperties param = new ParameterProperties(this, false);
               param.FunctionProperties = properties;
               param.CommonUpdated += ParameterPropertiesUpdated;
               // A placeholder name from the catalog becomes an empty name, and originalparamName
               // is left unset, so only real names carry an original value.
               if (!CNS2Node.IsFakeName(parameter.Name))
               {
                  param.paramName = NameToUI(parameter.Name);
                  param.originalparamName = NameToUI(parameter.Name);
               }
               else
                  param.paramName = string.Empty;
               // The friendly type name is trimmed and upper-cased before the switch, so " char"
               // becomes "CHAR" and then "CHARACTER". Names with no case below stay upper-case,
               // such as "INTEGER".
               param.paramDatatype = parameter.Datatype.GetFriendlyName().Trim().ToUpperInvariant();
               switch (param.paramDatatype)
               {
                  case "CHAR":
                     param.paramDatatype = "CHARACTER";
                     break;
                  case "USER DEFINED":
                     param.paramDatatype = "Distinct Type";
                     break;
                  case "STRUCTURED":
                     param.paramDatatype = "Structured Type";
                     break;
                  case "ARRAY TYPE":
                     param.paramDatatype = "Array Type";
                     break;
                  case "CURSOR TYPE":
                     param.paramDatatype = "Cursor Type";
                     break;
                  case "ROW TYPE":
                     param.paramDatatype = "Row Type";
                     break;
               }

               // Any anchoring replaces the mapped name entirely. The StartsWith("Anchored") test
               // below depends on this exact text.
               if (parameter.AnchoredType != CNS2Parameter_UDB.ParmAnchoredInd.NONE)
                  param.paramDatatype = "Anchored Type";
               TrlParser TypeTrl = new TrlParser(this.Connection.TypeTrl);
               // Owner and name of a custom type are passed only when Datatype.Custom exists;
               // built-in types pass null for both.
               param.RebuildTypeTrls(TypeTrl, param.paramDatatype, parameter.Datatype.Custom == null ? null : parameter.Datatype.Custom.Owner, parameter.Datatype.Custom == null ? null : parameter.Datatype.Custom.Name);
               if (param.paramDatatype.StartsWith("Anchored") && parameter.AnchoredTo != null)
                  param.RebuildAnchoredType(parameter.AnchoredTo.Schema, parameter.AnchoredTo.NameContext, parameter.AnchoredTo.Name, parameter.AnchoredType == CNS2Parameter_UDB.ParmAnchoredInd.ROW);
               // When directions are hidden, every parameter is treated as Input, whatever the
               // catalog says.
               if (ShowDirection)
                  param.paramMode = XlateDirection(parameter.Type);
               else
                  param.paramMode = ParmDirEnum.Input;
               // The match is on the upper-cased name ending in "LOB", so BLOB, CLOB and DBCLOB
               // qualify. Their catalog precision is split by XlateLength into a size and a LOB
               // unit instead of being copied as a raw length.
               if (param.paramDatatype.ToUpperInvariant().EndsWith("LOB"))
               {
                  long size;
                  SelectTypeControl.LOBUnits lobUnit;
                  XlateLength(parameter.Datatype.Precision, out size, out lobUnit);
                  param.paramSize = size;
                  param.lobUnit = lobUnit;
               }
               else if(param.paramDatatype == "DECFLOAT")
               {
                  param.paramPrecision = parameter.Datatype.Precision;
               }
               else
               {
                  param.paramSize = parameter.Datatype.Precision;
                  // For TIMESTAMP with a positive scale, the scale holds the fractional-second
                  // digits and is stored as precision. For example, scale 6 gives paramPrecision 6
                  // with paramSize still set from Precision. Any other type, or TIMESTAMP with
                  // scale 0, stores the scale as paramScale.
                  if(param.paramDatatype == "TIMESTAMP" && parameter.Datatype.Scale > 0)
                  {
                     param.paramPrecision = parameter.Datatype.Scale;
                  }
                  else { param.paramScale = parameter.Datatype.Scale; }

               }
               param.paramOrdinal = parameter.SeqNo;
               param.paramBitData = parameter.Datatype.Subtype == CNS2Datatype.SubtypeInd.FOR_BIT_DATA;
               // Only a non-empty default is translated; otherwise the default fields keep
               // whatever the new object starts with.
               if (!string.IsNullOrEmpty(parameter.DataDefault))
               {
                  XlateDataDefault(parameter.DataDefault, param);
               }
               param.asLocator = parameter.AsLocator;
               properties.Parameters.Add(param);
            }
            // Shows the first loaded parameter in the property grid; with no parameters the grid
            // is cleared instead.
            propertyGridParam.SelectedObject = properties.Parameters[0];
         }
         else
         {
            propertyGridParam.SelectedObject = null;
         }
         gridParameter.DataSource = properties.Parameters;
         gridViewParam.RefreshData();
      }

      /// <summary>
      /// Mirrors LoadParameters for state variables, using the same type normalization, anchoring,
      /// sizing and direction rules, and rebinds gridStateVar to properties.StateVariables.
      /// </summary>
      private void LoadStateVariableProperties(CNS2Function_UDB function)
      {
         gridStateVar.DataSource = null;
         foreach(StateVariableProperties stateVariable in properties.StateVariables)
         {
            stateVariable.CommonUpdated -= StateVariablePropertiesUpdated;
            UnregisterObject(stateVariable);
         }
         properties.StateVariables.Clear();

         if(function.StateVariablesCount>0)
         {
            foreach(CNS2StateVariable_UDB stateVariable in function.StateVariables)
            {
               StateVariableProperties sv = new StateVariableProperties(this,false);
               sv.FunctionProperties = properties;
               sv.CommonUpdated += StateVariablePropertiesUpdated;
               if(!CNS2Node.IsFakeName(stateVariable.Name))
               {
                  sv.StateVarName = NameToUI(stateVariable.Name);
                  sv.originalStateVarName = NameToUI(stateVariable.Name);
               }
               else
                  sv.StateVarName = string.Empty;
               sv.StateVarType = stateVariable.Datatype.GetFriendlyName().Trim().ToUpperInvariant();
               switch(sv.StateVarType)
               {
                  case "CHAR":
                     sv.StateVarType = "CHARACTER";
                     break;
                  case "USER DEFINED":
                     sv.StateVarType = "Distinct Type";
                     break;
                  case "STRUCTURED":
                     sv.StateVarType = "Structured Type";
                     break;
                  case "ARRAY TYPE":
                     sv.StateVarType = "Array Type";
                     break;
                  case "CURSOR TYPE":
                     sv.StateVarType = "Cursor Type";
                     break;
                  case "ROW TYPE":
                     sv.StateVarType = "Row Type";
                     break;
               }

               if(stateVariable.AnchoredType != CNS2StateVariable_UDB.ParmAnchoredInd.NONE)
                  sv.StateVarType = "Anchored Type";
               TrlParser TypeTrl = new TrlParser(this.Connection.TypeTrl);
               sv.RebuildTypeTrls(TypeTrl,sv.StateVarType,stateVariable.Datatype.Custom==null ? null : stateVariable.Datatype.Custom.Owner, stateVariable.Datatype.Custom==null ? null : stateVariable.Datatype.Custom.Name);
               // Row anchoring is detected here through RowTypeInd on the state-variable enum,
               // where parameters use ROW.
               if(sv.StateVarType.StartsWith("Anchored") && stateVariable.AnchoredTo != null)
                  sv.RebuildAnchoredType(stateVariable.AnchoredTo.Schema,stateVariable.AnchoredTo.NameContext,stateVariable.AnchoredTo.Name, stateVariable.AnchoredType == CNS2StateVariable_UDB.ParmAnchoredInd.RowTypeInd);
               if(ShowDirection)
                  sv.stateVarMode = XlateDirection(stateVariable.Type);
               else
                  sv.stateVarMode = ParmDirEnum.Input;
               if(sv.StateVarType.ToUpperInvariant().EndsWith("LOB"))
               {
                  long size;
                  SelectTypeControl.LOBUnits lobUnit;
                  XlateLength(stateVariable.Datatype.Precision,out size, out lobUnit);
                  sv.stateVarSize = size;
                  sv.lobUnit = lobUnit;
               }
               else if(sv.StateVarType == "DECFLOAT")
               {
                  sv.stateVarPrecision = stateVariable.Datatype.Precision;
               }
               else
               {
                  sv.stateVarSize = stateVariable.Datatype.Precision;
                  if(sv.StateVarType == "TIMESTAMP" && stateVariable.Datatype.Scale > 0)
                  {
                     sv.stateVarPrecision = stateVariable.Datatype.Scale;
                  }
                  else { sv.stateVarScale = stateVariable.Datatype.Scale; }

               }
               sv.StateVarOrdinal = stateVariable.SeqNo;
               sv.stateVarBitData = stateVariable.Datatype.Subtype == CNS2Datatype.SubtypeInd.FOR_BIT_DATA;
               // Unlike parameters, a state-variable default is never matched against system
               // registers or global variables. Text such as "CURRENT DATE" is kept verbatim as a
               // user default.
               if(!string.IsNullOrEmpty(stateVariable.DataDefault))
               {
                  sv.paramDefaultType = StateVariableProperties.ParameterDefaultTypeEnum.UserDefault;
                  sv.paramUserDefault = stateVariable.DataDefault;
               }
               sv.asLocator = stateVariable.AsLocator;
               properties.StateVariables.Add(sv);
            }
            // Selects the first state variable for the property grid, or clears it when the
            // function has none.
            propertyGridStateVar.SelectedObject = properties.StateVariables[0];
         }
         else
         {
            propertyGridStateVar.SelectedObject = null;
         }
         gridStateVar.DataSource = properties.StateVariables;
         gridViewStateVar.RefreshData();
      }

      /// <summary>
      /// Maps the catalog direction to the UI direction enum; any value other than IN, OUT or INOUT
      /// falls back to Input.
      /// </summary>
      private ParmDirEnum XlateDirection(CNS2Parameter.ParmTypeInd parmType)
      {

         switch(parmType)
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


      /// <summary>
      /// Classifies a non-empty catalog default for a parameter as a system register, a global
      /// variable reference, or literal user text, and sets the matching fields on _param.
      /// </summary>
      private void XlateDataDefault(string cnsDataDefault, ParameterProperties _param)
      {
         // Both the underscore and space spellings of each special register are accepted, and bare
         // "USER" is treated the same as SESSION USER. The match is exact, so case or spacing
         // variants fall through to the global-variable lookup.
         switch(cnsDataDefault)
         {
            case "CURRENT_SCHEMA":
            case "CURRENT SCHEMA":

               _param.paramDefaultType = ParameterProperties.ParameterDefaultTypeEnum.SysDefault;
               _param.paramSystemDefault = ColumnSystemDefaultEnum.CurrentSchema;
               return;
            case "CURRENT_DATE":
            case "CURRENT DATE":

               _param.paramDefaultType = ParameterProperties.ParameterDefaultTypeEnum.SysDefault;
               _param.paramSystemDefault = ColumnSystemDefaultEnum.CurrentDate;
               return;
            case "CURRENT_TIME":
            case "CURRENT TIME":
               _param.paramDefaultType = ParameterProperties.ParameterDefaultTypeEnum.SysDefault;
               _param.paramSystemDefault = ColumnSystemDefaultEnum.CurrentTime;
               return;
            case "CURRENT_TIMESTAMP":
            case "CURRENT TIMESTAMP":
               _param.paramDefaultType = ParameterProperties.ParameterDefaultTypeEnum.SysDefault;
               _param.paramSystemDefault = ColumnSystemDefaultEnum.CurrentTimestamp;
               return;
            case "CURRENT_USER":
            case "CURRENT USER":
               _param.paramDefaultType = ParameterProperties.ParameterDefaultTypeEnum.SysDefault;
               _param.paramSystemDefault = ColumnSystemDefaultEnum.CurrentUser;
               return;
            case "SESSION_USER":
            case "SESSION USER":
            case "USER":
               _param.paramDefaultType = ParameterProperties.ParameterDefaultTypeEnum.SysDefault;
               _param.paramSystemDefault = ColumnSystemDefaultEnum.SessionUser;
               return;
            case "SYSTEM_USER":
            case "SYSTEM USER":
               _param.paramDefaultType = ParameterProperties.ParameterDefaultTypeEnum.SysDefault;
               _param.paramSystemDefault = ColumnSystemDefaultEnum.SystemUser;
               return;
            case "NULL":
               _param.paramDefaultType = ParameterProperties.ParameterDefaultTypeEnum.SysDefault;
               _param.paramSystemDefault = ColumnSystemDefaultEnum.Null;
               return;

         }
         // It's a little bit of a hack here to test if the default is a CNS2GlobalVariable_UDB object
         // or a string. If the default is a CNS2GlobalVariable_UDB object, the code will create the
         // correct GlobalVariable ivars in the parameter object.
         GlobalVariableTrl gvTrl = null;
         // ParseObjectName fills this parser from the default text; when it fails, the default is
         // treated as plain user text.
         TrlParser parser = new TrlParser(Connection.TypeTrlPath);
         if(global::Quest.Toad.DB2.Trl.TrlUtil.ParseObjectName(cnsDataDefault, parser))
         {
            // Only schema-qualified names are looked up, so an unqualified name always ends up as
            // a user default.
            if(!string.IsNullOrEmpty(parser.Schema))
            {
               // Builds a location for every global variable in the parsed schema, with no
               // database object set, and lists them from the connection.
               TrlParser workingTrl = new TrlParser(Connection.TypeTrlPath)
               {
                  Type = @"GLOBALVARIABLE",
                  Schema = parser.Schema,
                  DatabaseObject = null
               };

               var globalVariableList = new Trl.GlobalVariable.GlobalVariableListTrl(workingTrl.Trl, Connection);
               var trls = globalVariableList.GetTrls();

               foreach(Trl.GlobalVariable.GlobalVariableTrl trl in trls)
               {
                  // A match needs exact equality between the parsed TRL string and a listed
                  // variable's Location; the first match wins.
                  if(parser.Trl == trl.Location)
                  {
                     gvTrl = trl;
                     break;
                  }
               }
            }
         }
         // A resolved variable sets the schema as a SchemaTrl under the connection's schema
         // location plus the encoded schema name. It also sets the variable as a new
         // GlobalVariableTrl at the matched location.
         if(gvTrl != null)
         {
            _param.paramDefaultType = ParameterProperties.ParameterDefaultTypeEnum.GlobalVariableDefault;
            _param.GlobalVariableSchema = new SchemaTrl(Connection.SchemaTrl.Location + "/" + TrlParser.Encode(gvTrl.Parser.Schema), Connection);
            _param.GlobalVariableName = new GlobalVariableTrl(gvTrl.Location, Connection);
         }
         else
         {
            // Anything not recognized, including a schema-qualified name with no matching global
            // variable, is kept as the literal default text.
            _param.paramDefaultType = ParameterProperties.ParameterDefaultTypeEnum.UserDefault;
            _param.paramUserDefault = cnsDataDefault;
         }
      }

      private TrlParser ParseGVName(string gvName)
      {
         return new TrlParser(Connection.TypeTrlPath);
      }

      /// <summary>
      /// Replaces properties.Columns with one ColumnProperties per returned column of a table
      /// function, and rebinds gridReturn.
      /// </summary>
      private void LoadColumns(CNS2Function_UDB function)
      {
         foreach (ColumnProperties param in properties.Columns)
         {
            param.CommonUpdated -= ReturnColumnPropertiesUpdated;
            UnregisterObject(param);
         }
         properties.Columns.Clear();

         if (function.Columns.Count > 0)
         {
            // Returned columns come from the catalog as CNS2Parameter_UDB entries, but only type,
            // size, ordinal, bit data and locator are taken. Direction, anchoring and defaults are
            // not read here.
            foreach (CNS2Parameter_UDB parameter in function.Columns)
            {
               ColumnProperties param = new ColumnProperties(this, false);
               param.CommonUpdated += ReturnColumnPropertiesUpdated;
               param.FunctionProperties = properties;
               // Column names are copied without the placeholder check used for parameters, so
               // every column gets both a name and an original name.
               param.columnName = NameToUI(parameter.Name);
               param.originalName = NameToUI(parameter.Name);
               param.columnDatatype = parameter.Datatype.GetFriendlyName().Trim().ToUpperInvariant();
               // Only CHAR, USER DEFINED and STRUCTURED are renamed for columns; array, cursor and
               // row type names stay in upper case.
               switch (param.columnDatatype)
               {
                  case "CHAR":
                     param.columnDatatype = "CHARACTER";
                     break;
                  case "USER DEFINED":
                     param.columnDatatype = "Distinct Type";
                     break;
                  case "STRUCTURED":
                     param.columnDatatype = "Structured Type";
                     break;
               }
               TrlParser TypeTrl = new TrlParser(this.Connection.TypeTrl);
               param.RebuildTypeTrls(TypeTrl, param.columnDatatype, parameter.Datatype.Custom != null ? parameter.Datatype.Custom.Owner : null, parameter.Datatype.Custom != null ? parameter.Datatype.Custom.Name : null);
               
               // Column sizing follows the same LOB, DECFLOAT and TIMESTAMP rules as parameters,
               // writing to the column fields.
               if (param.columnDatatype.ToUpperInvariant().EndsWith("LOB"))
               {
                  long size;
                  SelectTypeControl.LOBUnits lobUnit;
                  XlateLength(parameter.Datatype.Precision, out size, out lobUnit);
                  param.columnSize = size;
                  param.lobUnit = lobUnit;
               }
               else if (param.columnDatatype == "DECFLOAT")
               {
                  param.columnPrecision = parameter.Datatype.Precision;
               }
               else
               {
                  param.columnSize = parameter.Datatype.Precision;
                  if(param.columnDatatype == "TIMESTAMP" && parameter.Datatype.Scale > 0)
                  {
                     param.columnPrecision = parameter.Datatype.Scale;
                  }
                  else { param.columnScale = parameter.Datatype.Scale; }

               }
               param.columnOrdinal = parameter.SeqNo;
               param.columnBitData = parameter.Datatype.Subtype == CNS2Datatype.SubtypeInd.FOR_BIT_DATA;
               param.asLocator = parameter.AsLocator;
               properties.Columns.Add(param);
            }
            // Selects the first returned column in propertyGridReturn, or clears it when the
            // function returns no columns.
            propertyGridReturn.SelectedObject = properties.Columns[0];
         }
         else
         {
            propertyGridReturn.SelectedObject = null;
         }
         gridReturn.DataSource = properties.Columns;
         gridViewReturn.RefreshData();
      }
   }
}
