/*
 * Loads a DB2 function definition into an editing form built from property grids, data grids,
 * combo boxes and a SQL editor. The constructor fills the parameter-mode drop-down, and Dispose
 * detaches the form's event handlers when the form is disposed. GetFunctionInformation creates a
 * FunctionProperties object with scalar and authorization sub-objects and binds those sub-objects
 * to their grids. It then obtains a CNS2Function_UDB model and, unless the form is in create mode,
 * copies the model's catalog attributes into those objects. Parameters, state variables and return
 * information or result columns are loaded last, and the body text is placed in the editor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using DorleRia.Schema.DB2.Scripter;
using Quest.FastData;
using Quest.Toad.DB2.Doe;
using Quest.Toad.DB2.Doe.Function;
using Quest.Toad.DB2.Doe.SchemaObject;
using Quest.Toad.DB2.Doe.SubroutineZOS;
using Quest.Toad.DB2.Trl.Index;
using Quest.Toad.DB2.Trl.Subroutine;
using Quest.Toad.Doe.Base;
using Quest.Toad.Editor;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Doe.Function
{
    public sealed partial class FunctionForm : DB2BaseDoeForm
    {
        /// <summary>
        /// Shortcut objects for find, find-next and print, kept as fields so the form holds them
        /// for its whole lifetime.
        /// </summary>
        private Quest.Toad.Shortcuts.Shortcut findShortcut;
        private Quest.Toad.Shortcuts.Shortcut findNextShortcut;
        private Quest.Toad.Shortcuts.Shortcut printShortcut;
        private DorleRia.Schema.DB2.DBModel.CNS2Function_UDB m_origcnsFunction;
        /// <summary>
        /// Model of the function being edited, produced by CreateNewCNSFunction inside
        /// GetFunctionInformation. When it is null, no attributes are loaded and the editor gets
        /// DefaultSQLBody.
        /// </summary>
        private DorleRia.Schema.DB2.DBModel.CNS2Function_UDB m_cnsFunction;
        private DorleRia.Schema.DB2.DBModel.CNS2Function_UDB m_sourceFunction;
        /// <summary>
        /// Root property object behind the general grid, rebuilt on each call to
        /// GetFunctionInformation.
        /// </summary>
        private FunctionProperties properties;
        /// <summary>
        /// The same instance as properties.ScalarReturn, because both are assigned in one
        /// statement, so edits through either reference reach one object.
        /// </summary>
        private ScalarProperties scalarProperties;
        /// <summary>
        /// The same instance as properties.AuthorizationReturn. It is also the SelectedObject of
        /// propertyGridAuthorization, which lets the aggregate-interface branch cast that grid's
        /// object back to this type.
        /// </summary>
        private AuthorizationProperties authorizationProperties;

        private bool isV97;
        private bool isInit;

        private SubroutineTrl FunctionTrl;
        /// <summary>
        /// Schema name copied into properties.Schema when an existing function is loaded. It starts
        /// as null.
        /// </summary>
        private string m_funcSchema = null;
        private DorleRia.Schema.DB2.Scripter.DB2Scripter.Factory factory;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Quest.Toad.Doe.Base.DoePageControl pgctlGeneral;
        private Quest.Toad.Doe.Base.DoePageControl pgctlAuthorization;
        private System.Windows.Forms.Panel panel1;
        private SchemaListControl schemaListControl;
        private DevExpress.XtraEditors.TextEdit textName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private Quest.Toad.GlobalizedProperties.LivePropertyGrid propertyGrid;
        private Quest.Toad.Doe.Base.DoePageControl pgctlParameters;
        private Quest.Toad.Doe.Base.DoePageControl pgctlStateVariables;
        private Quest.Toad.Doe.Base.DoePageControl pgctlBody;
        private Quest.Toad.Editor.EditorControl memoEdit1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private Quest.Toad.GlobalizedProperties.LivePropertyGrid propertyGridParam;
        private Quest.Toad.GlobalizedProperties.LivePropertyGrid propertyGridStateVar;
        private DevExpress.XtraEditors.ComboBoxEdit cbxSpecificType;
        private System.Windows.Forms.Label lblSpecificType;
        private Quest.Toad.Doe.Base.DoePageControl pgctlReturns;
        private Quest.Toad.Doe.Base.DoePageControl pgctlReturnedTable;
        private Quest.Toad.Doe.Components.TrlComboBoxEdit trlCbDatatypeName;
        private DevExpress.XtraEditors.TextEdit edtRetLength;
        private DevExpress.XtraEditors.ComboBoxEdit cbxRetLengthUnit;
        private Quest.Toad.Doe.Components.TrlComboBoxEdit trlCbDatatypeSchema;
        private System.Windows.Forms.Label lblRetLength;
        private System.Windows.Forms.Label lblRetSubtype;
        private System.Windows.Forms.Label lblRetSchema;
        private System.Windows.Forms.Label lblRetName;
        private DevExpress.XtraEditors.SimpleButton btnReturnUp;
        private DevExpress.XtraEditors.SimpleButton btnReturnDown;
        private DevExpress.XtraEditors.SimpleButton btnAddReturn;
        private DevExpress.XtraEditors.SimpleButton btnRemoveReturn;
        private Quest.Toad.GlobalizedProperties.LivePropertyGrid propertyGridReturn;
        private DevExpress.XtraGrid.GridControl gridParameter;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewParam;
        private DevExpress.XtraGrid.GridControl gridStateVar;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewStateVar;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riModeCombo;
        private DevExpress.XtraGrid.Columns.GridColumn paramName;
        private DevExpress.XtraGrid.Columns.GridColumn paramColumnSQL;
        private DevExpress.XtraGrid.Columns.GridColumn paramOrdinal;
        private DevExpress.XtraGrid.GridControl gridReturn;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewReturn;
        private DevExpress.XtraGrid.Columns.GridColumn columnName;
        private DevExpress.XtraGrid.Columns.GridColumn columnColumnSQL;
        private DevExpress.XtraGrid.Columns.GridColumn columnOrdinal;
        private Quest.Toad.GlobalizedProperties.LivePropertyGrid propertyGridScalar;
        private Quest.Toad.GlobalizedProperties.LivePropertyGrid propertyGridAuthorization;
        private DevExpress.XtraGrid.Columns.GridColumn paramMode;
        private DevExpress.XtraGrid.Columns.GridColumn paramDefaultValue;
        private DevExpress.XtraGrid.Columns.GridColumn colStateVarName;
        private DevExpress.XtraGrid.Columns.GridColumn colStateVarType;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemDefaultTextEdit;
        private DevExpress.XtraEditors.SimpleButton addParameterButton;
        private DevExpress.XtraEditors.SimpleButton upParameterButton;
        private DevExpress.XtraEditors.SimpleButton removeParameterButton;
        private DevExpress.XtraEditors.SimpleButton downParameterButton;
        private DevExpress.XtraEditors.SimpleButton addStateVarButton;
        private DevExpress.XtraEditors.SimpleButton upStateVarButton;
        private DevExpress.XtraEditors.SimpleButton removeStateVarButton;
        private DevExpress.XtraEditors.SimpleButton downStateVarButton;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.PanelControl modulePanel;
        private DevExpress.XtraEditors.TextEdit moduleTextEdit;
        private System.Windows.Forms.Label moduleLabel;
        private DevExpress.XtraGrid.Columns.GridColumn colStateVarOrdinal;

        /// <summary>
        /// InitializeComponent must run first because it creates riModeCombo. The combo then offers
        /// every ParmDirEnum value as a choice in the parameter mode column.
        /// </summary>
        public FunctionForm()
        {
            InitializeComponent();
            this.riModeCombo.Items.AddRange(System.Enum.GetValues(typeof(ParmDirEnum)));
        }

        /// <summary>
        /// Handlers are detached only when disposing is true, that is, on an explicit Dispose and
        /// not during finalization. The controls are still reachable through their fields at that
        /// point, so each -= removes the delegate added for that control's event.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();

                this.cbxSpecificType.SelectedValueChanged -= new EventHandler(this.cbxSpecificType_SelectedValueChanged);
                this.schemaListControl.SchemaChanged -= new EventHandler(this.schemaListControl_SchemaChanged);
                this.textName.TextChanged -= new EventHandler(textName_TextChanged);

                this.addParameterButton.Click -= new EventHandler(this.btnAddParameter_Click);
                this.upParameterButton.Click -= new EventHandler(this.btnParamUp_Click);
                this.removeParameterButton.Click -= new EventHandler(this.btnRemoveParam_Click);
                this.downParameterButton.Click -= new EventHandler(this.btnParamDown_Click);
                this.gridViewParam.FocusedRowChanged -= new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridViewParam_FocusedRowChanged);
                this.gridViewParam.CellValueChanged -= new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridViewParam_CellValueChanged);
                this.repositoryItemDefaultTextEdit.EditValueChanging -= new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.repositoryItemDefaultTextEdit_EditValueChanging);
                this.propertyGridParam.Enter -= new EventHandler(this.propertyGridParam_Enter);

                this.gridViewReturn.FocusedRowChanged -= new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridViewReturn_FocusedRowChanged);
                this.gridViewReturn.CellValueChanged -= new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridViewReturn_CellValueChanged);

                this.btnReturnUp.Click -= new EventHandler(this.btnReturnUp_Click);
                this.btnReturnDown.Click -= new EventHandler(this.btnReturnDown_Click);
                this.btnAddReturn.Click -= new EventHandler(this.btnAddReturn_Click);
                this.btnRemoveReturn.Click -= new EventHandler(this.btnRemoveReturn_Click);
                this.propertyGridReturn.Enter -= new EventHandler(this.propertyGridReturn_Enter);

                this.schemaListControl.SchemaChanged -= new EventHandler(this.schemaListControl_SchemaChanged);

                this.propertyGridStateVar.Enter -= new EventHandler(this.propertyGridStateVar_Enter);
                this.gridViewStateVar.FocusedRowChanged -= new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridViewStateVar_FocusedRowChanged);
                this.gridViewStateVar.CellValueChanged -= new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridViewStateVar_CellValueChanged);
                this.addStateVarButton.Click -= new EventHandler(this.addStateVarButton_Click);
                this.removeStateVarButton.Click -= new EventHandler(this.removeStateVarButton_Click);
                this.upStateVarButton.Click -= new EventHandler(this.upStateVarButton_Click);
                this.downStateVarButton.Click -= new EventHandler(this.downStateVarButton_Click);

            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The load steps run in a fixed order: build the property objects, fetch the model, map
        /// the function type, call SetSpecificType, copy the scalar options, resolve the
        /// sourced-function references, load parameters and state variables, fill the
        /// aggregate-interface routines, and then load the return data. In create mode, or when the
        /// model is null, only the property objects and the editor body are set.
        /// </summary>
        private void GetFunctionInformation()
        {
            properties = new FunctionProperties(this);
            // The sub-objects receive !IsAlter, which is true for every mode except alter, for
            // example create-like.
            scalarProperties = properties.ScalarReturn = new ScalarProperties(properties, !IsAlter);
            authorizationProperties = properties.AuthorizationReturn = new AuthorizationProperties(properties, !IsAlter);

            RegisterObject(this.scalarProperties);
            RegisterObject(this.authorizationProperties);

            // The scalar and authorization grids bind to the sub-objects before any values are
            // copied in. The authorization grid is refreshed explicitly later in the
            // aggregate-interface branch.
            propertyGridScalar.SelectedObject = this.scalarProperties;
            propertyGridAuthorization.SelectedObject = this.authorizationProperties;

            // The specific name starts empty, and only alter mode fills it in further down. A
            // create-like copy therefore begins with no specific name.
            properties.SpecificName = String.Empty;

            // A null result, or create mode, skips the whole attribute-loading block below.
            m_cnsFunction = this.CreateNewCNSFunction();

            if (!IsCreate && m_cnsFunction != null)
            {
                // In create-like mode every attribute except the name is copied, so the new object
                // starts out as a copy that still needs a name.
                if (!IsCreateLike)
                {
                    properties.Name = m_cnsFunction.TrueName;
                }
                properties.Schema = m_funcSchema;

                // The catalog function kind is mapped onto the form's type list. For a scalar
                // function the flags are checked in the order PLSQL, Sourced, Template, SQL
                // language, and External is the fallback; a scalar function that is both sourced
                // and a template becomes Sourced. An aggregate function that is neither sourced
                // nor a template leaves FunctionType unchanged. An aggregate interface is
                // recognised only when DBType is UDB. A blank kind maps to Sourced.
                switch (m_cnsFunction.FunctionType)
                {
                    case CNS2Function_UDB.FunctionTypeInd.Scalar:
                        if (m_cnsFunction.PLSQL)
                        {
                            properties.FunctionType = FunctionProperties.FunctionTypeEnum.PLSQL;
                        }
                        else if (m_cnsFunction.Sourced)
                        {
                            properties.FunctionType = FunctionProperties.FunctionTypeEnum.Sourced;
                        }
                        else if (m_cnsFunction.Template)
                        {
                            properties.FunctionType = FunctionProperties.FunctionTypeEnum.Template;
                        }
                        else if (m_cnsFunction.Language == CNS2Function_UDB.LanguageInd.SQL)
                        {
                            properties.FunctionType = FunctionProperties.FunctionTypeEnum.SQL_Scalar;
                        }
                        else
                        {
                            properties.FunctionType = FunctionProperties.FunctionTypeEnum.External_Scalar;
                        }
                        break;
                    case CNS2Function_UDB.FunctionTypeInd.Table:
                        if (m_cnsFunction.Language == CNS2Function_UDB.LanguageInd.SQL)
                        {
                            properties.FunctionType = FunctionProperties.FunctionTypeEnum.SQL_Table;
                        }
                        else
                        {
                            properties.FunctionType = FunctionProperties.FunctionTypeEnum.External_Table;
                        }
                        break;
                    case CNS2Function_UDB.FunctionTypeInd.Row:
                        properties.FunctionType = FunctionProperties.FunctionTypeEnum.SQL_Row;
                        break;
                    case CNS2Function_UDB.FunctionTypeInd.Aggregate:
                        if (m_cnsFunction.Sourced)
                        {
                            properties.FunctionType = FunctionProperties.FunctionTypeEnum.Sourced;
                        }
                        else if (m_cnsFunction.Template)
                        {
                            properties.FunctionType = FunctionProperties.FunctionTypeEnum.Template;
                        }
                        break;
                    case CNS2Function_UDB.FunctionTypeInd.UserDefinedAggregateInterface:
                        if (m_cnsFunction.DBType == DBInd.UDB)
                        {
                            properties.FunctionType = FunctionProperties.FunctionTypeEnum.AggregateInterface;
                        }
                        break;
                    case CNS2Function_UDB.FunctionTypeInd.Blank:
                        properties.FunctionType = FunctionProperties.FunctionTypeEnum.Sourced;
                        break;
                }

                // Runs only after FunctionType has been decided for the loaded function.
                SetSpecificType();

                if (IsAlter)
                {
                    // Only alter mode shows the existing specific name, converted for display by
                    // NameToUI.
                    properties.SpecificName = NameToUI(m_cnsFunction.SpecificName);
                }

                // Any parameter style not listed here falls back to SQL, the same as an explicit
                // SQL style.
                switch (m_cnsFunction.ParameterStyle)
                {
                    case CNS2Function_UDB.ParameterStyleInd.DB2GENERAL:
                        properties.ParamStyle = FunctionProperties.ParamStyleEnum.DB2GENERAL;
                        break;
                    case CNS2Function_UDB.ParameterStyleInd.JAVA:
                        properties.ParamStyle = FunctionProperties.ParamStyleEnum.JAVA;
                        break;
                    case CNS2Function_UDB.ParameterStyleInd.DB2SQL:
                        properties.ParamStyle = FunctionProperties.ParamStyleEnum.DB2SQL;
                        break;
                    case CNS2Function_UDB.ParameterStyleInd.SQL:
                        properties.ParamStyle = FunctionProperties.ParamStyleEnum.SQL;
                        break;
                    default:
                        properties.ParamStyle = FunctionProperties.ParamStyleEnum.SQL;
                        break;
                }

                // The CCSID is matched by its trimmed, upper-cased text, so " unicode " maps to
                // UNICODE. Any other text maps to Default.
                switch (m_cnsFunction.ParameterCCSID.ToString().Trim().ToUpperInvariant())
                {
                    case "ASCII":
                        properties.ParamCCSIDType = FunctionProperties.ParamCCSID.ASCII;
                        break;
                    case "UNICODE":
                        properties.ParamCCSIDType = FunctionProperties.ParamCCSID.UNICODE;
                        break;
                    default:
                        properties.ParamCCSIDType = FunctionProperties.ParamCCSID.Default;
                        break;
                }

                properties.ExternalName = m_cnsFunction.ExternalName;

                // Only C, JAVA, OLE, OLEDB and CLR are mapped. Any other language text, such as
                // SQL, leaves FuncLanguage as it was.
                switch (m_cnsFunction.Language.ToString().Trim().ToUpperInvariant())
                {
                    case "C":
                        properties.FuncLanguage = FunctionProperties.Language.C;
                        break;
                    case "JAVA":
                        properties.FuncLanguage = FunctionProperties.Language.JAVA;
                        break;
                    case "OLE":
                        properties.FuncLanguage = FunctionProperties.Language.OLE;
                        break;
                    case "OLEDB":
                        properties.FuncLanguage = FunctionProperties.Language.OLEDB;
                        break;
                    case "CLR":
                        properties.FuncLanguage = FunctionProperties.Language.CLR;
                        break;
                }

                properties.Comment = m_cnsFunction.Comments;
                properties.Published = m_cnsFunction.Published;
                properties.ModuleName = m_cnsFunction.ModuleName;

                // The catalog stores whether a scratchpad is used, while the property stores the
                // opposite, so the value is inverted and only for aggregate-interface functions.
                // For example, Scratchpad true gives NoScratchpad false.
                if (properties.FunctionType == FunctionProperties.FunctionTypeEnum.AggregateInterface)
                {
                    properties.NoScratchpad = !m_cnsFunction.Scratchpad;
                }

                // Tri-state: an unspecified value is shown as the default.
                if (!m_cnsFunction.AllowParallel.HasValue)
                {
                    // A null AllowParallel maps to Default. A stored true maps to YES and false to
                    // NO.
                    properties.AllowParallel = FunctionProperties.Parallel.Default;
                }
                else
                {
                    properties.AllowParallel = m_cnsFunction.AllowParallel.Value
                        ? FunctionProperties.Parallel.YES
                        : FunctionProperties.Parallel.NO;
                }

                properties.CallNullInput = m_cnsFunction.NullCall;

                // The data-access text must match one of the four underscore names exactly after
                // trimming and upper-casing. Anything else leaves SQLData unchanged.
                switch (m_cnsFunction.SqlDataAccess.ToString().Trim().ToUpperInvariant())
                {
                    case "MODIFIES_SQL_DATA":
                        properties.SQLData = FunctionProperties.DataAccessClass.MODIFIES_SQL_DATA;
                        break;
                    case "CONTAINS_SQL":
                        properties.SQLData = FunctionProperties.DataAccessClass.CONTAINS_SQL;
                        break;
                    case "READS_SQL_DATA":
                        properties.SQLData = FunctionProperties.DataAccessClass.READS_SQL_DATA;
                        break;
                    case "NO_SQL":
                        properties.SQLData = FunctionProperties.DataAccessClass.NO_SQL;
                        break;
                }                


                properties.DBInfo = m_cnsFunction.HasDbInfo;


                // Tri-state: an unspecified value is left empty.
                if (!m_cnsFunction.Deterministic.HasValue)
                {
                    // A null Deterministic stays null in the property, so the grid can show it as
                    // unset instead of as false.
                    properties.Deterministic = null;
                }
                else
                {
                    properties.Deterministic = m_cnsFunction.Deterministic.Value
                        ? MultiTrueFalseEnum.True_Check
                        : MultiTrueFalseEnum.False_Check;
                }

                // ExternalAction uses the same three-way mapping as Deterministic: null stays
                // null, and true or false map to the checked values.
                if (!m_cnsFunction.HasExternalAction.HasValue)
                {
                    properties.ExternalAction = null;
                }
                else
                {
                    properties.ExternalAction = m_cnsFunction.HasExternalAction.Value
                        ? MultiTrueFalseEnum.True_Check
                        : MultiTrueFalseEnum.False_Check;
                }

                properties.Secured = m_cnsFunction.Secured;
                properties.Fenced = m_cnsFunction.Fenced;
                properties.FinalCall = m_cnsFunction.FinalCalls;
                properties.InheritSpecialRegisters = m_cnsFunction.InheritSpecialRegisters;
                properties.ScratchPadLength = m_cnsFunction.ScratchpadLength;
                properties.Threadsafe = m_cnsFunction.Threadsafe;
                // Cardinality and InheritIsolationLevelWithLock are copied only when
                // PropertyFilter accepts that property name for the current function.
                if (properties.PropertyFilter("Cardinality"))
                {
                    properties.Cardinality = m_cnsFunction.Cardinality;
                }
                if (properties.PropertyFilter("InheritIsolationLevelWithLock"))
                {
                    properties.InheritIsolationLevelWithLock = m_cnsFunction.InheritLockRequest;
                }

                // A sourced function refers to another routine. Here the source schema and the
                // source routine, including its specific name, are resolved as TRL objects.
                if (properties.FunctionType == FunctionProperties.FunctionTypeEnum.Sourced)
                {
                    // The schema TRL path is the schema location, a slash, and the encoded schema
                    // name.
                    string sourceSchemaPath = Connection.SchemaTrl.Location + @"/";
                    string schemaName = m_cnsFunction.SourceRoutine.SchemaName;

                    sourceSchemaPath += TrlParser.Encode(schemaName);
                    properties.SourceSchema = new Quest.Toad.DB2.Trl.Schema.SchemaTrl(sourceSchemaPath, Connection);

                    // The routine path is TypeTrlPath, then "FUNCTION/", then the encoded schema,
                    // a slash, and the encoded routine name. SubroutinePropertyTrl looks up that
                    // routine's details from this path.
                    string trlPath = Connection.TypeTrlPath + @"FUNCTION/" + TrlParser.Encode(schemaName) + "/" + TrlParser.Encode(m_cnsFunction.SourceRoutine.Name);
                    SubroutinePropertyTrl sourcedFunctionInfo = new SubroutinePropertyTrl(trlPath, Connection);
                    string specificName = null;
                    // The specific name comes from the first row's ROUTINENAME with trailing
                    // blanks removed. If FastTable is null or has no rows, specificName stays null
                    // and is passed to CreateTrl as null.
                    if (sourcedFunctionInfo.FastTable != null)
                    {
                        if (sourcedFunctionInfo.FastTable.Rows.Count > 0)
                        {
                            FastRow row = sourcedFunctionInfo.FastTable.Rows[0];
                            specificName = row["ROUTINENAME"].ToString().TrimEnd();
                        }
                    }
                    // The source routine is identified by the type "FUNCTION", the schema, the
                    // routine name and the specific name found above. The remaining arguments are
                    // null.
                    properties.SourceSpecific = SubroutineTrl.CreateTrl(Connection, "FUNCTION", schemaName, m_cnsFunction.SourceRoutine.Name, specificName, null, null, null, null, null);
                }

                if (!IsCreate)
                {
                    // Parameters and state variables are loaded from the same model before the
                    // return data is loaded further down.
                    LoadParameters(m_cnsFunction);
                    LoadStateVariableProperties(m_cnsFunction);
                    // A transform group is set only when the model names one and PropertyFilter
                    // accepts TransformGroup. The group name is encoded into the last segment of
                    // the TRL path.
                    if (!String.IsNullOrEmpty(m_cnsFunction.TransformGroup))
                    {
                        if (properties.PropertyFilter("TransformGroup"))
                        {
                            properties.TransformGroup = new Quest.Toad.Trl.BaseTrl(Connection.TypeTrlPath + @"TRANSFORMGROUP/QUEST_SCHEMA_PLACE_HOLDER/" + TrlParser.Encode(m_cnsFunction.TransformGroup), Connection);
                        }
                    }
                }

                // Each of the four routines of an aggregate interface, the initialize, accumulate
                // and merge procedures and the finalize function, is stored either as a specific
                // name or as a plain routine name. The matching Switch flag is true when the name
                // is not specific. For example, when IsMergeProcNameSpecific is true,
                // MergeProcedureSpecific receives the name and MergeSwitch becomes false.
                if (properties.FunctionType == FunctionProperties.FunctionTypeEnum.AggregateInterface)
                {
                    if (m_cnsFunction.IsInitializeProcNameSpecific)
                    {
                        properties.AuthorizationReturn.InitializeProcedureSpecific = m_cnsFunction.InitializeProcName;
                    }
                    else
                    {
                        properties.AuthorizationReturn.InitializeProcedure = m_cnsFunction.InitializeProcName;
                    }
                    properties.AuthorizationReturn.InitializeSwitch = !m_cnsFunction.IsInitializeProcNameSpecific;

                    if (m_cnsFunction.IsAccumulateProcNameSpecific)
                    {
                        properties.AuthorizationReturn.AccumulateProcedureSpecific = m_cnsFunction.AccumulateProcName;
                    }
                    else
                    {
                        properties.AuthorizationReturn.AccumulateProcedure = m_cnsFunction.AccumulateProcName;
                    }
                    properties.AuthorizationReturn.AccumulateSwitch = !m_cnsFunction.IsAccumulateProcNameSpecific;

                    if (m_cnsFunction.IsMergeProcNameSpecific)
                    {
                        properties.AuthorizationReturn.MergeProcedureSpecific = m_cnsFunction.MergeProcName;
                    }
                    else
                    {
                        properties.AuthorizationReturn.MergeProcedure = m_cnsFunction.MergeProcName;
                    }
                    properties.AuthorizationReturn.MergeSwitch = !m_cnsFunction.IsMergeProcNameSpecific;

                    if (m_cnsFunction.IsFinalizeFuncNameSpecific)
                    {
                        properties.AuthorizationReturn.FinalizeFunctionSpecific = m_cnsFunction.FinalizeFuncName;
                    }
                    else
                    {
                        properties.AuthorizationReturn.FinalizeFunction = m_cnsFunction.FinalizeFuncName;
                    }
                    properties.AuthorizationReturn.FinalizeSwitch = !m_cnsFunction.IsFinalizeFuncNameSpecific;

                    // Notify the property grid that the properties have been updated.
                    AuthorizationProperties authorizationProperties2 = (AuthorizationProperties)this.propertyGridAuthorization.SelectedObject;
                    // The grid's SelectedObject is the authorizationProperties instance assigned
                    // earlier, so this cast succeeds. The values above were set in code rather
                    // than through the grid, which is why this update call and the Refresh that
                    // follows are needed to show them.
                    authorizationProperties2.OnPropertiesUpdated(this, null);

                    this.propertyGridAuthorization.Refresh();
                }

                if (!IsCreate)
                {
                    // Scalar functions, aggregate functions and UDB aggregate interfaces return a
                    // single value, so their return information is loaded. Table, row and blank
                    // kinds, and aggregate interfaces on other platforms, load result columns
                    // instead.
                    if (m_cnsFunction.FunctionType == CNS2Function_UDB.FunctionTypeInd.Scalar
                        || (m_cnsFunction.FunctionType == CNS2Function_UDB.FunctionTypeInd.UserDefinedAggregateInterface
                          && m_cnsFunction.DBType == DBInd.UDB)
                        || m_cnsFunction.FunctionType == CNS2Function_UDB.FunctionTypeInd.Aggregate)
                    {
                        LoadRetInfo(m_cnsFunction);
                    }
                    else
                    {
                        LoadColumns(m_cnsFunction);
                    }
                }
            }
            // The editor always gets text here. It is the model's body whenever a model exists,
            // including in create mode, and DefaultSQLBody when the model is null.
            memoEdit1.Editor.Text = (m_cnsFunction != null) ? m_cnsFunction.Body : DefaultSQLBody;
        }
    }
}
