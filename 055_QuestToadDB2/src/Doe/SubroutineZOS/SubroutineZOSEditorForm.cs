/*
 * Edits the properties of a database subroutine, either a procedure or a function, using
 * designer-built pages for general fields, parameters, table columns, return type, SQL body and
 * build options. All state lives in one properties object held by the form. SetObjectProperties
 * takes a template object, rebuilds its object references from stored location strings against
 * this form's Connection, detaches the previous object and fills the controls. GetObjectProperties
 * reads the body text and return fields back into that object and turns each live reference into a
 * plain location string, the form the rebuild helpers read. GetObjectProperties therefore needs a
 * prior successful SetObjectProperties, because it dereferences the properties field without a
 * null check.
 */
using System;
using System.Windows.Forms;
using Quest.Toad.ExceptionHandling;
using Quest.Toad.Editor;
using Quest.Toad.Trl;
using Quest.Toad.ApplicationConfig;
using Quest.Toad.Docking;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Command;
using Quest.Toad.TreeList;
using Quest.Toad.Shortcuts;
using Shortcut = Quest.Toad.Shortcuts.Shortcut;
using Quest.Toad.Templates;
using Quest.Toad.PlugInHelp;

using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

using Quest.Toad.DB2.Trl.Schema;
using Quest.Toad.DB2.Trl.Subroutine;
using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.DB2.Trl.View;
using Quest.Toad.DB2.Trl.DistinctType;
using Quest.Toad.DB2.Trl.Security;

using Quest.Toad.GlobalizedProperties.ControlGenePorts;
using Quest.Toad.Controls;

namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
    public sealed partial class SubroutineZOSEditorForm : Doe.DB2DoeFormWithControllerSupport
    {
        #region Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Quest.Toad.Doe.Base.DoePageControl doePageControl1;
        /// <summary>
        /// Registered in Initialize as the object-name qualifier control, and filled from
        /// properties.Name whenever a template is applied.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit edtSubroutineName;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblName;
        /// <summary>
        /// Registered in Initialize as the schema qualifier control; its text is set from the
        /// template's Schema value in SetObjectProperties.
        /// </summary>
        private SchemaListControl schemaListControl;
        private System.Windows.Forms.Label lblSchema;
        /// <summary>
        /// Its item list is rebuilt by SetSpecificType for each subroutine type and server version,
        /// so designer items do not survive a template load.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit cbxSpecificType;
        private Toad.Doe.Base.DoePageControl ParmPageControl;
        private System.Windows.Forms.SplitContainer parmSplitContainer;
        private Toad.GlobalizedProperties.LivePropertyGrid parmPropertyGrid;
        private Quest.Toad.TreeList.ToadTreeList parmList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn parmName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn parmType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn parmDirection;
        private Toad.Doe.Base.DoePageControl ColumnPageControl;
        private System.Windows.Forms.SplitContainer columnSplitContainer;
        private Quest.Toad.TreeList.ToadTreeList columnList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn columnName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn columnType;
        private Toad.GlobalizedProperties.LivePropertyGrid columnPropertyGrid;
        private DevExpress.XtraEditors.SimpleButton removeColumnButton;
        private DevExpress.XtraEditors.SimpleButton addColumnButton;
        private DevExpress.XtraEditors.SimpleButton columnMoveDown;
        private DevExpress.XtraEditors.SimpleButton columnMoveUp;
        private Toad.Doe.Base.DoePageControl ReturnsPageControl;
        private DevExpress.XtraEditors.GroupControl returnsGroup;
        private DevExpress.XtraEditors.GroupControl castFromGroup;
        private DevExpress.XtraEditors.ComboBoxEdit cbxCastDatatype;
        private System.Windows.Forms.Label lblRetDatatype;
        private DevExpress.XtraEditors.ComboBoxEdit cbxRetDatatype;
        private System.Windows.Forms.Label lblRetLength;
        private System.Windows.Forms.Label lblCastLength;
        private DevExpress.XtraEditors.ComboBoxEdit cbxRetLengthUnit;
        private DevExpress.XtraEditors.ComboBoxEdit cbxCastLengthUnit;
        private System.Windows.Forms.Label lblCastScale;
        private System.Windows.Forms.Label lblRetScale;
        private DevExpress.XtraEditors.ComboBoxEdit cbxRetSubtype;
        private System.Windows.Forms.Label lblRetSubtype;
        private DevExpress.XtraEditors.ComboBoxEdit cbxRetCCSID;
        private System.Windows.Forms.Label lblRetCCSID;
        private System.Windows.Forms.Label lblRetLocator;
        private System.Windows.Forms.Label lblRetCast;
        private System.Windows.Forms.Label lblCastCCSID;
        private DevExpress.XtraEditors.ComboBoxEdit cbxCastSubtype;
        private System.Windows.Forms.Label lblCastSubtype;
        private DevExpress.XtraEditors.ComboBoxEdit cbxCastCCSID;
        private Toad.Doe.Base.DoePageControl BodyPageControl;
        private System.Windows.Forms.Panel pnlButtons;
        /// <summary>
        /// Holds the SQL body; GetObjectProperties copies its text into SQLBodyText, and a template
        /// overwrites it only when its body is non-empty.
        /// </summary>
        private EditorControl bodyEditorControl;
        private System.Windows.Forms.Label lblSpecificType;
        private System.Windows.Forms.Label lblRetSchema;
        private System.Windows.Forms.Label lblRetName;
        private Toad.Doe.Components.TrlComboBoxEdit trlCbDatatypeSchema;
        private Toad.Doe.Components.TrlComboBoxEdit trlCbDatatypeName;
        private DevExpress.XtraEditors.CheckEdit ckbRetLocator;
        private DevExpress.XtraEditors.CheckEdit ckbRetCast;
        private Toad.Doe.Base.DoePageControl BuildPageControl;
        private Toad.GlobalizedProperties.LivePropertyGrid buildPropertyGrid;
        private Toad.GlobalizedProperties.LivePropertyGrid ParameterPropertyGrid;
        private ToadSpinEdit spnRetLength;
        private ToadSpinEdit spnRetScale;
        private ToadSpinEdit spnCastScale;
        private ToadSpinEdit spnCastLength;
        /// <summary>
        /// Filled in the constructor with every ParmDirEnum value, giving parameter rows their
        /// direction choices.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemDirection;
        private DevExpress.XtraEditors.SimpleButton addParameterButton;
        private DevExpress.XtraEditors.SimpleButton upParameterButton;
        private DevExpress.XtraEditors.SimpleButton removeParameterButton;
        private DevExpress.XtraEditors.SimpleButton downParameterButton;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.PanelControl panelControl2;

        #endregion
        #region Member variables

        private Shortcut findShortcut;
        private Shortcut findNextShortcut;
        private Shortcut printShortcut;

        /// <summary>
        /// The object being edited, shared by every page. It is null until SetObjectProperties
        /// accepts a SubroutineZOSProperties, and it is replaced, not merged, on each template
        /// load.
        /// </summary>
        private SubroutineZOSProperties properties;

        bool otherVersionsExist = false;

        int activeParamCount = 0;

        int m_callOffset = 0;
        int m_callLength = 0;

        /// <summary>
        /// Schema taken from the last applied template; it fills the schema control and is passed
        /// to BuildInfo.InitBuildInfo.
        /// </summary>
        string m_schema = string.Empty;
        string m_procName = string.Empty;

        string m_createStmt = string.Empty;
        string m_alterStmt = string.Empty;
        bool isActiveVersion = true;

        /// <summary>
        /// Set by HandleType for any SubroutineTrl it sees, including one whose connection does not
        /// match.
        /// </summary>
        SubroutineTrl subroutineTrl;
        #endregion

        public SubroutineZOSEditorForm()
        {
            // Required for Windows Form Designer support
            InitializeComponent();

            // Runs after InitializeComponent because the repository item only exists once the
            // designer code has created it.
            repositoryItemDirection.Items.AddRange(Enum.GetValues(typeof(ParmDirEnum)));

            base.DatabaseType = "Subroutine";
        }

        /// <summary>
        /// Capture runs in a fixed order: body text first, then return fields for functions only,
        /// then every reference is flattened into a location string. Each location is set to null
        /// before it is reassigned, so a reference that was cleared in the UI does not keep an old
        /// location. The same object is returned, not a copy.
        /// </summary>
        protected override object GetObjectProperties()
        {
            properties.SQLBodyText = bodyEditorControl.Editor.Text;

            if (properties.SubroutineType == SubroutineTrl.Type.Function)
            {
                // Only functions have a returns page. For procedures, any RetInfo already present
                // is still flattened below, but it is not refreshed from the controls.
                GetReturnInfo();
            }

            properties.PackageOwnerLocation = null;
            if (properties.PackageOwner != null)
                properties.PackageOwnerLocation = properties.PackageOwner.Location;
            properties.QualifierLocation = null;
            if (properties.Qualifier != null)
                properties.QualifierLocation = properties.Qualifier.Location;

            // Reaches only one level of nesting: the parameters and, when present, each
            // parameter's TableColumns list.
            foreach (ParameterProperties parm in properties.ParamProperties)
            {
                SetParmLocations(parm);

                if (parm.TableColumns != null)
                {
                    foreach (ParameterProperties col in parm.TableColumns)
                    {
                        SetParmLocations(col);
                    }
                }
            }

            if (properties.RetInfo != null)
            {
                SetRetInfoLocations(properties.RetInfo);
            }

            foreach (ColumnProperties col in properties.TableColProperties)
            {
                SetColumnLocations(col);
            }

            // Build references follow the same clear-then-set pattern, so a missing BuildSchema,
            // BuildName or BuildOwner leaves its location null.
            if (properties.BuildInfo != null)
            {
                properties.BuildInfo.BuildSchemaLocation = null;
                if (properties.BuildInfo.BuildSchema != null)
                    properties.BuildInfo.BuildSchemaLocation = properties.BuildInfo.BuildSchema.Location;

                properties.BuildInfo.BuildNameLocation = null;
                if (properties.BuildInfo.BuildName != null)
                    properties.BuildInfo.BuildNameLocation = properties.BuildInfo.BuildName.Location;

                properties.BuildInfo.BuildOwnerLocation = null;
                if (properties.BuildInfo.BuildOwner != null)
                    properties.BuildInfo.BuildOwnerLocation = properties.BuildInfo.BuildOwner.Location;
            }

            return properties;
        }

        /// <summary>
        /// Every location is cleared first, so only the references that are present and of the
        /// expected type leave a value. Apart from DatatypeTrl, each reference is type-checked, and
        /// one of another TRL type gives a null location. DatatypeTrl is cast directly, so a
        /// non-null value that is not a SubroutineParamTypeTrl throws InvalidCastException.
        /// </summary>
        private void SetParmLocations(ParameterProperties parm)
        {
            parm.DatatypeLocation = null;
            parm.DistinctTypeSchemaLocation = null;
            parm.DistinctTypeNameLocation = null;
            parm.TableLikeCreatorLocation = null;
            parm.TableLikeTableLocation = null;
            parm.TableLikeViewLocation = null;

            if (parm.DatatypeTrl != null)
                parm.DatatypeLocation = ((SubroutineParamTypeTrl)parm.DatatypeTrl).Location;
            if (parm.DistinctTypeSchema != null && parm.DistinctTypeSchema is SchemaTrl)
                parm.DistinctTypeSchemaLocation = ((SchemaTrl)parm.DistinctTypeSchema).Location;
            if (parm.DistinctType != null && parm.DistinctType is DistinctTypeTrl)
                parm.DistinctTypeNameLocation = ((DistinctTypeTrl)parm.DistinctType).Location;
            if (parm.TableLikeCreator != null && parm.TableLikeCreator is SchemaTrl)
                parm.TableLikeCreatorLocation = ((SchemaTrl)parm.TableLikeCreator).Location;
            if (parm.TableLikeTableName != null && parm.TableLikeTableName is TableTrl)
                parm.TableLikeTableLocation = ((TableTrl)parm.TableLikeTableName).Location;
            if (parm.TableLikeViewName != null && parm.TableLikeViewName is ViewTrl)
                parm.TableLikeViewLocation = ((ViewTrl)parm.TableLikeViewName).Location;
        }

        /// <summary>
        /// Needs no casts because ReturnInfo exposes typed references. Each of the six locations
        /// ends up null or equal to its reference's Location.
        /// </summary>
        private void SetRetInfoLocations(ReturnInfo retInfo)
        {
            retInfo.RetTypeLocation = null;
            retInfo.RetDistinctSchemaLocation = null;
            retInfo.RetDistinctTypeLocation = null;
            retInfo.CastTypeLocation = null;
            retInfo.CastDistinctSchemaLocation = null;
            retInfo.CastDistinctTypeLocation = null;

            if (retInfo.ReturnTypeTrl != null)
                retInfo.RetTypeLocation = retInfo.ReturnTypeTrl.Location;
            if (retInfo.RetDistinctSchemaTrl != null)
                retInfo.RetDistinctSchemaLocation = retInfo.RetDistinctSchemaTrl.Location;
            if (retInfo.RetDistinctTypeTrl != null)
                retInfo.RetDistinctTypeLocation = retInfo.RetDistinctTypeTrl.Location;
            if (retInfo.CastTypeTrl != null)
                retInfo.CastTypeLocation = retInfo.CastTypeTrl.Location;
            if (retInfo.CastDistinctSchemaTrl != null)
                retInfo.CastDistinctSchemaLocation = retInfo.CastDistinctSchemaTrl.Location;
            if (retInfo.CastDistinctTypeTrl != null)
                retInfo.CastDistinctTypeLocation = retInfo.CastDistinctTypeTrl.Location;
        }

        /// <summary>
        /// Only the datatype location is refreshed here; the direct cast throws if DatatypeTrl is
        /// not a SubroutineParamTypeTrl.
        /// </summary>
        private void SetColumnLocations(ColumnProperties col)
        {
            col.DatatypeLocation = null;

            if (col.DatatypeTrl  != null)
                col.DatatypeLocation = ((SubroutineParamTypeTrl)col.DatatypeTrl).Location;
        }

        /// <summary>
        /// Any object that is not a SubroutineZOSProperties is ignored, and the form stays as it
        /// was. Order matters here. The template's references are rebuilt first. The previous
        /// object is detached while the field still points to it. Only then is the field replaced,
        /// the controls filled and events attached. The closing call to
        /// properties_PropertiesUpdated syncs the controls once without waiting for a real change.
        /// </summary>
        protected override void SetObjectProperties(object templateObject)
        {
            SubroutineZOSProperties subroutineInfo = templateObject as SubroutineZOSProperties;

            if (subroutineInfo != null)
            {
                // Switches back to the first page so a reload does not leave a page from the
                // previous object in front.
                ActivePage = this.doePageControl1;

                // The form and its connection are attached to the template before any rebuild, so
                // later Init calls can work against this connection.
                subroutineInfo.Owner = this;
                subroutineInfo.Connection = Connection;
                m_schema = subroutineInfo.Schema;

            	subroutineInfo.DisableProperties();

                global::Quest.Toad.Trl.ITrl newTrl;

                // Each rebuild keeps the template's existing reference when it returns null. A
                // missing or unparsable location therefore never clears a value.
                if (subroutineInfo.SourceSchemaLocation != null)
                {
                    newTrl = this.RebuildSchemaTrl(subroutineInfo.SourceSchemaLocation);
                    if (newTrl != null)
                        subroutineInfo.SourceSchema = newTrl;
                }

                if (subroutineInfo.SourceSpecificLocation != null)
                {
                    newTrl = this.RebuildSourceSpecificTrl(subroutineInfo.SourceSpecificLocation);
                    if (newTrl != null)
                        subroutineInfo.SourceSpecific = newTrl;
                }

                if (subroutineInfo.PackageOwnerLocation != null)
                {
                    newTrl = this.RebuildUserTrl(subroutineInfo.PackageOwnerLocation);
                    if (newTrl != null)
                        subroutineInfo.PackageOwner = newTrl;
                }

                if (subroutineInfo.QualifierLocation != null)
                {
                    newTrl = this.RebuildSchemaTrl(subroutineInfo.QualifierLocation);
                    if (newTrl != null)
                        subroutineInfo.Qualifier = newTrl;
                }

                // Each parameter, and each table column under it, is initialized against the new
                // object and connection before its references are rebuilt from their locations.
                foreach (ParameterProperties parm in subroutineInfo.ParamProperties)
                {
                    parm.InitParameterProperties(subroutineInfo, Connection);
                    SetTemplateParameterProperties(parm);

                    if (parm.TableColumns != null)
                    {
                        foreach (ParameterProperties col in parm.TableColumns)
                        {
                            col.InitParameterProperties(subroutineInfo, Connection);
                            SetTemplateParameterProperties(col);
                        }
                    }
                }

                if (subroutineInfo.RetInfo != null)
                {
                    subroutineInfo.RetInfo.InitReturnInfo(subroutineInfo, Connection);
                    SetTemplateReturnInfoProperties(subroutineInfo.RetInfo);
                }

                foreach (ColumnProperties col in subroutineInfo.TableColProperties)
                {
                    col.InitColumnProperties(subroutineInfo, Connection);
                    SetTemplateColumnProperties(col);
                }

                // An empty or null body in the template leaves the editor's current text in place.
                if (subroutineInfo.SQLBodyText != null && subroutineInfo.SQLBodyText.Length > 0)
                    this.bodyEditorControl.Editor.Text = subroutineInfo.SQLBodyText;

                if (subroutineInfo.BuildInfo != null)
                {
                    // The build information is initialized with the schema just taken from the
                    // template, before its own references are rebuilt.
                    subroutineInfo.BuildInfo.InitBuildInfo(m_schema, Connection);
                    SetTemplateBuildInfoProperties(subroutineInfo.BuildInfo);
                }

                // This runs before properties is reassigned. ClearParameters and ClearTableColumns
                // therefore remove entries from the old object's lists, not the template's.
                // Unsubscribing here also stops the old object from driving this form after the
                // switch.
                if (properties != null)
                {
                    properties.PropertiesUpdated -= new EventHandler(properties_PropertiesUpdated);
                    ParameterPropertyGrid.SelectedObject = null;
                    this.UnregisterObject(properties);
                    ClearParameters();
                    ClearTableColumns();
                    if (properties.BuildInfo != null)
                    {
                        this.buildPropertyGrid.SelectedObject = null;
                        this.UnregisterObject(properties.BuildInfo);
                    }
                }

                // From here on, every helper that reads the properties field works on the template
                // object.
                properties = subroutineInfo;

                this.schemaListControl.SchemaControl.Text = m_schema;
                this.edtSubroutineName.Text = properties.Name;

                // The list helpers append nodes, which is why the old nodes were cleared above
                // before this call.
                SetParameters();
                SetColumns();
                // Return controls are filled only when the template carries return information;
                // otherwise they keep their current values.
                if (properties.RetInfo != null)
                    SetReturnInfo();

                if (properties.BuildInfo != null)
                {
                    this.buildPropertyGrid.SelectedObject = properties.BuildInfo;
                    this.RegisterObject(properties.BuildInfo);
                }

                // The handler is attached only after the controls are filled, so filling them does
                // not raise updates part-way through.
                properties.PropertiesUpdated += new EventHandler(properties_PropertiesUpdated);
                ParameterPropertyGrid.SelectedObject = properties;
                this.RegisterObject(properties);

                // Must follow the assignment because it branches on properties.SubroutineType.
                SetSpecificType();

                // Update the control for the current state
                properties_PropertiesUpdated(null, null);
            }
        }

        /// <summary>
        /// Rebuilds every reference of one parameter from its stored location. The datatype is
        /// matched by name against the parameter's own type list, and the schemas and distinct
        /// types are rebased onto this connection. Table and view LIKE targets keep their parsed
        /// type and schema: a location that parses to type X, schema S and object O becomes
        /// TypeTrlPath followed by X/S/O, with S and O passed through TrlParser.Encode.
        /// </summary>
        private void SetTemplateParameterProperties(ParameterProperties parm)
        {
            global::Quest.Toad.Trl.ITrl newTrl;

            // Rebuild datatype
            newTrl = this.RebuildParamTypeTrl(parm.DatatypeLocation, parm.DatatypeContext);
            if (newTrl != null)
                parm.DatatypeTrl = newTrl;

            // Rebuild distinct datatype
            newTrl = this.RebuildSchemaTrl(parm.DistinctTypeSchemaLocation);
            if (newTrl != null)
                parm.DistinctTypeSchema = newTrl;

            newTrl = this.RebuildDTTrl(parm.DistinctTypeNameLocation);
            if (newTrl != null)
                parm.DistinctType = newTrl;

            // Rebuild LIKE
            newTrl = this.RebuildSchemaTrl(parm.TableLikeCreatorLocation);
            if (newTrl != null)
                parm.TableLikeCreator = newTrl;

            if (parm.TableLikeTableLocation != null && parm.TableLikeTableLocation.Length > 0)
            {
                TrlParser parser = new TrlParser (parm.TableLikeTableLocation);
                // A location that parses without an object name is skipped, so the existing LIKE
                // table reference is kept.
                if (parser.DatabaseObject != null && parser.DatabaseObject.Length > 0)
                {
                    string trlStr = Connection.TypeTrlPath + parser.Type + "/" + TrlParser.Encode(parser.Schema) + "/" + TrlParser.Encode(parser.DatabaseObject);
                    parm.TableLikeTableName = new TableTrl(trlStr, Connection);
                }
            }

            if (parm.TableLikeViewLocation != null && parm.TableLikeViewLocation.Length > 0)
            {
                TrlParser parser = new TrlParser(parm.TableLikeViewLocation);
                if (parser.DatabaseObject != null && parser.DatabaseObject.Length > 0)
                {
                    string trlStr = Connection.TypeTrlPath + parser.Type + "/" + TrlParser.Encode(parser.Schema) + "/" + TrlParser.Encode(parser.DatabaseObject);
                    parm.TableLikeViewName = new ViewTrl(trlStr, Connection);
                }
            }

            // Records the name as it stands after loading, so that later renames can be told apart
            // from the loaded name.
            parm.OriginalName = parm.Name;
        }

        /// <summary>
        /// Return and cast types are matched against a list built with the placeholder schema and
        /// with table-like entries excluded. Only a successful match replaces the type and calls
        /// the matching change handler; a miss leaves both the type and its dependent controls as
        /// they were.
        /// </summary>
        private void SetTemplateReturnInfoProperties(ReturnInfo retInfo)
        {
            global::Quest.Toad.Trl.ITrl newTrl;

            // The list is built once and reused for both the return type and the cast type.
            SubroutineParamTypeListTrl parmtypetrl = new SubroutineParamTypeListTrl(Connection.TypeTrl.Location + "PARAMETERTYPES/QUEST_SCHEMA_PLACE_HOLDER", Connection);
            parmtypetrl.IncludeTableLike = false;

            // Rebuild ReturnType
            newTrl = this.RebuildParamTypeTrl(retInfo.RetTypeLocation, parmtypetrl);
            if (newTrl != null)
            {
                retInfo.ReturnTypeTrl = newTrl as SubroutineParamTypeTrl;
                ReturnTypeChanged();
            }

            // Rebuild DistinctType
            newTrl = this.RebuildSchemaTrl(retInfo.RetDistinctSchemaLocation);
            if (newTrl != null)
                retInfo.RetDistinctSchemaTrl = newTrl as SchemaTrl;

            newTrl = this.RebuildDTTrl(retInfo.RetDistinctTypeLocation);
            if (newTrl != null)
                retInfo.RetDistinctTypeTrl = newTrl as DistinctTypeTrl;

            // Rebuild CastType
            newTrl = this.RebuildParamTypeTrl(retInfo.CastTypeLocation, parmtypetrl);
            if (newTrl != null)
            {
                retInfo.CastTypeTrl = newTrl as SubroutineParamTypeTrl;
                CastTypeChanged();
            }

            // Rebuild DistinctType
            newTrl = this.RebuildSchemaTrl(retInfo.CastDistinctSchemaLocation);
            if (newTrl != null)
                retInfo.CastDistinctSchemaTrl = newTrl as SchemaTrl;

            newTrl = this.RebuildDTTrl(retInfo.CastDistinctTypeLocation);
            if (newTrl != null)
                retInfo.CastDistinctTypeTrl = newTrl as DistinctTypeTrl;
        }

        /// <summary>
        /// Follows the same rebuild pattern as parameters but has no LIKE references; the datatype
        /// is matched within the column's own type list.
        /// </summary>
        private void SetTemplateColumnProperties(ColumnProperties col)
        {
            global::Quest.Toad.Trl.ITrl newTrl;

            // Rebuild datatype
            newTrl = this.RebuildParamTypeTrl(col.DatatypeLocation, col.DatatypeContext);
            if (newTrl != null)
                col.DatatypeTrl = newTrl;

            // Rebuild distinct datatype
            newTrl = this.RebuildSchemaTrl(col.DistinctTypeSchemaLocation);
            if (newTrl != null)
                col.DistinctTypeSchema = newTrl;

            newTrl = this.RebuildDTTrl(col.DistinctTypeNameLocation);
            if (newTrl != null)
                col.DistinctType = newTrl;

            // Marks the loaded name, as is done for parameters.
            col.OriginalName = col.Name;   
        }

        /// <summary>
        /// The build schema and owner are rebuilt as schema references. The build name is resolved
        /// by buildInfo.findBuildProcedure instead of by a location rebuild, and only when its
        /// location is non-empty.
        /// </summary>
        private void SetTemplateBuildInfoProperties(BuildInfo buildInfo)
        {
            global::Quest.Toad.Trl.ITrl newTrl;

            // Rebuild build schema
            newTrl = this.RebuildSchemaTrl(buildInfo.BuildSchemaLocation);
            if (newTrl != null)
                buildInfo.BuildSchema = newTrl;

            if (!string.IsNullOrEmpty(buildInfo.BuildNameLocation))
            {
                buildInfo.BuildName = buildInfo.findBuildProcedure(buildInfo.BuildNameLocation);
            }

            // Rebuild build source schema
            newTrl = this.RebuildSchemaTrl(buildInfo.BuildOwnerLocation);
            if (newTrl != null)
                buildInfo.BuildOwner = newTrl;
        }

        /// <summary>
        /// Finds the entry in the context list whose parsed object name equals the one in the
        /// template location, and returns the first match. It returns null when the location is
        /// empty, when the context is not a SubroutineParamTypeListTrl, or when no entry matches.
        /// Every entry from GetTrls is cast to SubroutineParamTypeTrl, so an entry of another type
        /// throws InvalidCastException.
        /// </summary>
        private global::Quest.Toad.Trl.ITrl RebuildParamTypeTrl(string templateLocation, global::Quest.Toad.Trl.ITrl contextTrl)
        {
            SubroutineParamTypeListTrl listTrl = contextTrl as SubroutineParamTypeListTrl;
            if (string.IsNullOrEmpty(templateLocation) || listTrl == null)
                return null;

            TrlParser overrideParser = new TrlParser(templateLocation);

            System.Collections.Generic.List<global::Quest.Toad.Trl.ITrl> trls = listTrl.GetTrls();

            foreach (SubroutineParamTypeTrl trl in trls)
            {
                // Only the object names are compared, so a template taken from another connection
                // still matches a type with the same name.
                if (overrideParser.DatabaseObject == trl.Parser.DatabaseObject)
                    return trl;
            }

            return null;
        }

        /// <summary>
        /// Keeps only the object part of the template location and places it under this
        /// connection's schema location. For a location whose object is ABC, the result is
        /// Connection.SchemaTrl.Location + "/" + Encode("ABC").
        /// </summary>
        private global::Quest.Toad.Trl.ITrl RebuildSchemaTrl(string templateLocation)
        {
            if (string.IsNullOrEmpty(templateLocation))
                return null;

            TrlParser overrideParser = new TrlParser(templateLocation);

            // Only null is rejected here, so a location with an empty object name still yields a
            // schema reference.
            if (overrideParser.DatabaseObject == null)
                return null;

            string trlStr = Connection.SchemaTrl.Location + "/" + TrlParser.Encode(overrideParser.DatabaseObject);
            return new SchemaTrl(trlStr, Connection);
        }

        /// <summary>
        /// Drops the template's type and schema. The result always has type USER and the
        /// placeholder schema, with only the user name taken from the template.
        /// </summary>
        private global::Quest.Toad.Trl.ITrl RebuildUserTrl(string templateLocation)
        {
            if (string.IsNullOrEmpty(templateLocation))
                return null;

            TrlParser overrideParser = new TrlParser(templateLocation);

            if (overrideParser.DatabaseObject == null)
                return null;

            string trlStr = Connection.TypeTrlPath + "USER" + "/QUEST_SCHEMA_PLACE_HOLDER" + "/" + TrlParser.Encode(overrideParser.DatabaseObject);
            return new UserTrl(trlStr, Connection);
        }

        /// <summary>
        /// Unlike the schema rebuild, this keeps the parsed type and schema and joins them with the
        /// encoded object name under TypeTrlPath.
        /// </summary>
        private global::Quest.Toad.Trl.ITrl RebuildDTTrl(string templateLocation)
        {
            if (string.IsNullOrEmpty(templateLocation))
                return null;

            TrlParser overrideParser = new TrlParser(templateLocation);

            if (overrideParser.DatabaseObject == null)
                return null;

            string trlStr = Connection.TypeTrlPath + overrideParser.Type + "/" + TrlParser.Encode(overrideParser.Schema) + "/" + TrlParser.Encode(overrideParser.DatabaseObject);
            return new DistinctTypeTrl(trlStr, Connection);
        }

        /// <summary>
        /// Builds a specific-name reference five segments deep: type, schema and object from the
        /// template, then the first and second Extra items. Missing Extra items become empty
        /// segments. Each item is cast to string, so a non-string item throws InvalidCastException.
        /// The returned reference's Name is set to the specific name.
        /// </summary>
        private global::Quest.Toad.Trl.ITrl RebuildSourceSpecificTrl(string templateLocation)
        {
            if (string.IsNullOrEmpty(templateLocation))
                return null;

            TrlParser overrideParser = new TrlParser(templateLocation);

            // Stricter than the other rebuilds: an empty object name is rejected as well as null.
            if (string.IsNullOrEmpty(overrideParser.DatabaseObject))
                return null;

            string specName = string.Empty;
            string unknown = string.Empty;

            if (overrideParser.Extra != null)
            {
                if (overrideParser.Extra.Length >= 1)
                    specName = (string)overrideParser.Extra[0];

                if (overrideParser.Extra.Length >= 2)
                    unknown = (string)overrideParser.Extra[1];
            }

            string trlStr = Connection.TypeTrlPath + overrideParser.Type + "/" + TrlParser.Encode(overrideParser.Schema) + "/" + TrlParser.Encode(overrideParser.DatabaseObject) + "/" + TrlParser.Encode(specName) + "/" + TrlParser.Encode(unknown);
            BaseTrl trl = new BaseTrl(trlStr, Connection);
            trl.Name = specName;
            return trl;
        }

        /// <summary>
        /// Registers the schema and name controls as qualifiers, chooses the controller from the
        /// form's own parsed type, and sets the editor's connection, all before base.Initialize
        /// runs.
        /// </summary>
        protected override void Initialize()
        {
            AddQualifierControl(DB2BaseDoeForm.QualifierTypeEnum.SchemaName, this.schemaListControl);
            AddQualifierControl(DB2BaseDoeForm.QualifierTypeEnum.ObjectName, this.edtSubroutineName);

            ITrlParser trlParser = Trl.Parser;

            // Any parsed type other than FUNCTION, including an unexpected one, is treated as a
            // procedure.
            InitController(typeof(Quest.Toad.DB2.Trl.Subroutine.SubroutineTrl), trlParser.Type == "FUNCTION" ? DorleRia.Schema.Common.PlInterfaces.SQLObject.Function : DorleRia.Schema.Common.PlInterfaces.SQLObject.Procedure);

            bodyEditorControl.Connection = Connection;

            base.Initialize();
        }

        protected override Type TrlType
        {
            get
            {
                return typeof(Quest.Toad.DB2.Trl.Subroutine.SubroutineTrl);
            }
        }

        /// <summary>
        /// Accepts only a SubroutineTrl on this form's connection. The reference is stored before
        /// the connection check, so one from another connection is kept even though false is
        /// returned.
        /// </summary>
        protected override bool HandleType(ITrl trl)
        {
            if (trl is SubroutineTrl)
            {
                subroutineTrl = (SubroutineTrl)trl;
                return trl.Connection == Connection;
            }
            return false;
        }

        /// <summary>
        /// Rebuilds the specific-type choices and selects the one matching properties.SpecificType.
        /// Names and values are paired by index, so each name array must line up with its value
        /// array. For example, if SpecificType equals ProcedureTypeValues[2], the text becomes
        /// specificNames[2]. When nothing matches, the text is left unchanged.
        /// </summary>
        public void SetSpecificType()
        {
            cbxSpecificType.Properties.Items.Clear();

            if (properties.SubroutineType == SubroutineTrl.Type.Procedure)
            {
                // Major versions below 9 get ProcedureTypeStrings; version 9 and above get
                // ProcedureTypeStringsV9.
                string[] specificNames = Connection.Version.Major < 9 ? ProcedureTypeStrings : ProcedureTypeStringsV9;
                cbxSpecificType.Properties.Items.AddRange(specificNames);
                for (int index = 0; index < SubroutineZOSEditorForm.ProcedureTypeValues.Length; index++)
                {
                    if (properties.SpecificType == SubroutineZOSEditorForm.ProcedureTypeValues[index])
                        this.cbxSpecificType.Text = specificNames[index];
                }
            }
            else
            {
                cbxSpecificType.Properties.Items.AddRange(FunctionTypeStrings);
                if (Connection.Version.Major < 10)
                {
                    // Below major version 10 the SQL Table choice is taken out of the list. The
                    // selection below still reads FunctionTypeStrings, which this removal does not
                    // change.
                    cbxSpecificType.Properties.Items.Remove("SQL Table");
                }
                for (int index = 0; index < SubroutineZOSEditorForm.FunctionTypeValues.Length; index++)
                {
                    if (properties.SpecificType == SubroutineZOSEditorForm.FunctionTypeValues[index])
                        this.cbxSpecificType.Text = SubroutineZOSEditorForm.FunctionTypeStrings[index];
                }
            }
        }

        /// <summary>
        /// Walks only the top-level nodes. For each one it unsubscribes the handler, unregisters
        /// the parameter and removes it from properties.ParamProperties. A parameter that has no
        /// node therefore stays in the list. The nodes and the grid selection are then cleared.
        /// </summary>
        public void ClearParameters()
        {
            ParameterProperties parm;
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode n in parmList.Nodes)
            {
                parm = n.Tag as ParameterProperties;
                if (parm != null)
                {
                    parm.CommonUpdated -= new EventHandler(ParameterPropertiesUpdated);
                    this.UnregisterObject(parm);
                    properties.ParamProperties.Remove(parm);
                }
            }
            parmList.ClearNodes();
            parmPropertyGrid.SelectedObject = null;

        }

        /// <summary>
        /// Appends nodes without clearing, so existing nodes stay unless ClearParameters ran first.
        /// Focus and the editor are restored afterwards so the user can keep typing in the list.
        /// </summary>
        public void ReloadParameters()
        {
           parmList.CloseEditor();
           SetParameters();
           this.parmList_FocusedNodeChanged(null, null);
           parmList.Focus();
           parmList.ShowEditor();
        }

        /// <summary>
        /// Mirrors ClearParameters for the table-column list and properties.TableColProperties.
        /// </summary>
        public void ClearTableColumns()
        {
            ColumnProperties col;
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode n in columnList.Nodes)
            {
                col = n.Tag as ColumnProperties;
                if (col != null)
                {
                    col.CommonUpdated -= new EventHandler(ColumnPropertiesUpdated);
                    this.UnregisterObject(col);
                    properties.TableColProperties.Remove(col);
                }
            }
            columnList.ClearNodes();
            columnPropertyGrid.SelectedObject = null;
        }

        /// <summary>
        /// Like ReloadParameters, this appends through SetColumns without clearing, but it does not
        /// call the focus-change handler.
        /// </summary>
        public void ReloadTableColumns()
        {
            columnList.CloseEditor();
            SetColumns();
            columnList.Focus();
            columnList.ShowEditor();
        }

        public void ReloadReturnInfo()
        {
            SetReturnInfo();
        }

        /// <summary>
        /// Toggles only the parameter, column and returns pages; the body and build pages stay as
        /// they are.
        /// </summary>
        public void SetExtendedAlter(bool bEnabled)
        {
            ParmPageControl.Enabled = bEnabled;
            ColumnPageControl.Enabled = bEnabled;
            ReturnsPageControl.Enabled = bEnabled;

        }
        #region Methods

		/// <summary>
		/// For each parameter it subscribes CommonUpdated, appends a row and links node and
		/// parameter both ways through their Tag fields, then registers the parameter. Values go in
		/// the order direction, name, datatype, so they must match the list's column order. Calling
		/// it again without ClearParameters adds the rows and subscriptions a second time.
		/// </summary>
		private void SetParameters()
        {
            // Batches the appends so the list redraws once, at EndUpdate.
            parmList.BeginUpdate();

            foreach (ParameterProperties parm in properties.ParamProperties)
            {
                parm.CommonUpdated += new EventHandler(ParameterPropertiesUpdated);

                DevExpress.XtraTreeList.Nodes.TreeListNode node = parmList.AppendNode(
                    new object[] { parm.Direction, parm.Name, parm.Datatype}, null);

                node.Tag = parm;

                parm.Tag = node;

                this.RegisterObject(parm);
            }

            parmList.EndUpdate();

            // With at least one parameter, the focus handler runs and the first node's parameter
            // raises its update, so the grid and dependent controls reflect a row at once. An
            // empty list skips both.
            if (properties.ParamProperties.Count > 0)
            {
                parmList_FocusedNodeChanged(null, null);
                ParameterProperties parameterProperties = (ParameterProperties)this.parmList.Nodes[0].Tag;
                parameterProperties.OnPropertiesUpdated(parameterProperties, null);
            }
        }
        #endregion
    }
}
