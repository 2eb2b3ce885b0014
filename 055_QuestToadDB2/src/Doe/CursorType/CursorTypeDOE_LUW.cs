/*
 * Provides the editor for creating, altering or create-like copying a DB2 LUW cursor type.
 * Initialize picks where the editable CursorTypeProperties come from based on the mode, fills the
 * schema, module, name and type controls, and then loads the existing object, or a template when
 * creating. The properties object is bound to the property grid and is the shared state between
 * the controls and the model. UpdateProperties rebuilds a DBCursorType from the controls and
 * properties on every GetScript or GetObjectProperties call. LoadEditorData maps a DBCursorType
 * back onto the properties and derives the result set type and base object class from its fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Quest.Toad.Db;
using Quest.Toad.DB2;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Doe;
using Quest.Toad.DB2.Exceptions;
using Quest.Toad.DB2.Model;
using Quest.Toad.DB2.Trl.RowType;
using Quest.Toad.DB2.Trl.Schema;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Components;
using Quest.Toad.Doe.Base;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Notification;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.GlobalizedProperties;

using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Trl.CursorType;
using Quest.Toad.Errors;
using Quest.Toad.Exceptions;
using Quest.Toad.DB2.Trl;

namespace Quest.Toad.DB2.Doe.CursorType
{
    public sealed class CursorTypeDOE_LUW : DB2BaseDoeForm
    {
        /// <summary>
        /// The three combo texts double as keys: Initialize and cmbType_SelectedValueChanged
        /// compare cmbType.Text against them to map to and from ResultSetType, so the displayed
        /// text and the mapping change together.
        /// </summary>
        private static string sGenericType = "Generic";
        private static string sRowTypeType = "Row Type";
        private static string sAnchoredRowType = "Anchored Row Type";

        /// <summary>
        /// Replaced with a fresh instance by UpdateProperties on every GetScript or
        /// GetObjectProperties call, and also assigned by SetObjectProperties.
        /// </summary>
        private DB.DBCursorType newCursorType;
        /// <summary>
        /// Bound to the property grid. It stays null when alter or create-like finds no property
        /// rows, and Initialize then warns and cancels.
        /// </summary>
        private CursorTypeProperties properties;

        private IContainer components;
        private DoePageControl doePageControl1;
        private Panel schemaPanel;
        private SchemaListControl schemaListControl;
        private TextEdit textName;
        private Label label2;
        private Label schemaLabel;
        private LivePropertyGrid propertyGrid;
        private Label lblType;
        private ComboBoxEdit cmbType;
        private PanelControl panelControl1;
        private PanelControl modulePanel;
        private TextEdit moduleTextEdit;
        private Label moduleLabel;

        public CursorTypeDOE_LUW()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Besides the designer components, unhooks the combo handler that InitializeComponent
        /// attached.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (cmbType != null)
                {
                    cmbType.SelectedValueChanged -= cmbType_SelectedValueChanged;
                }
            }
            base.Dispose(disposing);
        }

        protected override void Initialize()
        {
            base.Initialize();

            AddQualifierControl(QualifierTypeEnum.SchemaName, schemaListControl);
            AddQualifierControl(QualifierTypeEnum.ModuleName, moduleTextEdit);
            AddQualifierControl(QualifierTypeEnum.ObjectName, textName);

            // Any connection type other than DB2 throws here, after the qualifier controls are
            // already registered.
            if (Connection.Type != "DB2")
            {
                throw new Exception("Non supported database");
            }

            DB2ObjectTrl dbTrl = Trl as DB2ObjectTrl;

            if (IsAlter || IsCreateLike)
            {
                // Alter/CreateLike from the Object Browser/Tree will call CursorTypeDOE
                // and pass in a CursorTypeTrl. We need to get the properties from the 
                // property trl.
                CursorTypePropertyTrl cursorTypePropertyTrl = GetCursorTypePropertyTrl();
                // Cleared first so an empty property result is detectable by the null check
                // further down.
                properties = null;
                if (cursorTypePropertyTrl.FastTable.Rows.Count > 0)
                {
                    properties = new CursorTypeProperties(cursorTypePropertyTrl, IsAlter);
                    schemaListControl.SchemaName = properties.Schema;
                }
            }
            else
            {
                // New, Create.
                properties = new CursorTypeProperties(Connection);
            }
            // When the TRL carries a module, the module panel is shown read-only and the schema is
            // locked to the parser's schema, overriding any schema set from the properties above.
            if (dbTrl != null && !string.IsNullOrEmpty(dbTrl.Module))
            {
                modulePanel.Visible = true;
                moduleTextEdit.Text = dbTrl.Module;
                moduleTextEdit.Enabled = false;
                schemaListControl.SchemaName = Trl.Parser.Schema;
                schemaListControl.Enabled = false;
            }
            else
            {
                modulePanel.Visible = false;
            }
            
            // The grid binding and RegisterObject only happen when properties exist, so the editor
            // is not wired up for the cancel path below.
            if (properties != null)
            {
                // Hook up the properties to the PropertyGrid.
                propertyGrid.SelectedObject = properties;
                RegisterObject(properties);
                
                // set up the help to use the main help file, but to display the top help topic
                helpTopicProvider.SetHelpFile(doePageControl1, "TS90.chm");
                helpTopicProvider.SetHelpTopic(doePageControl1, "8");
            }            
            DatabaseType = "Cursor type";
            // Items are cleared before adding, so a second Initialize call does not duplicate
            // them.
            cmbType.Properties.Items.Clear();
            cmbType.Properties.Items.Add(sGenericType);
            cmbType.Properties.Items.Add(sRowTypeType);
            cmbType.Properties.Items.Add(sAnchoredRowType);


            // Any result set type other than RowType or AnchoredRowType shows as Generic.
            if (properties != null)
            switch (properties.CursorResultSetType)
            {
                case ResultSetType.RowType:
                    cmbType.Text = sRowTypeType;
                    break;

                case ResultSetType.AnchoredRowType:
                    cmbType.Text = sAnchoredRowType;
                    break;

                default:
                    cmbType.Text = sGenericType;
                    break;
            }

            // Only create and create-like let the user pick the result set type; in alter the type
            // is fixed.
            cmbType.Enabled = IsCreate || IsCreateLike;
            schemaListControl.Connection = Connection;
            schemaListControl.ShowSystemSchemas = false;
            // Missing properties mean the object could not be found: warn, invoke the cancel
            // handler and return before any data loading.
            if ((Connection.Type == "DB2") && (properties == null))
            {
                WarnInvalid(new TrlParser(Trl));
                buttonPanelControl_CancelButtonClick(null, null);
                return;
            }

            // Create loads the default template, alter loads and locks the existing object, and
            // create-like loads the existing object as a starting point.
            if (IsCreate)
            {
                LoadDefaultTemplate();
            }
            else if (IsAlter)
            {
                AlterCursorType(Trl);
            }
            else
            {
                CreateLikeCursorType(Trl);
            }
        }

        protected override Type TrlType
        {
            get { return typeof(BaseTrl); }
        }

        /// <summary>
        /// Validates the current editor state and, if there are no errors, builds a notification
        /// describing the target object with the generated script appended to it.
        /// </summary>
        public override ScriptInfo GetScript()
        {
            ScriptInfo result = new ScriptInfo();
            // Must run first so newCursorType reflects the current controls and properties before
            // they are checked.
            UpdateProperties();

            if (IsNullOrWhiteSpace(newCursorType.CursorTypeSchema))
            {
                result.Errors.Add(new ScriptError(Global.GetString("Missing Cursor Type Schema"), Global.GetString("Please select cursor type schema"), doePageControl1, schemaListControl));
            }
            if (IsNullOrWhiteSpace(newCursorType.CursorTypeName))
            {
                result.Errors.Add(new ScriptError(Global.GetString("Missing Cursor Type Name"), Global.GetString("Please select cursor type name"), doePageControl1, textName));
            }
            // For non-generic types, schemaError and nameError name the grid property the error
            // points at, chosen by result set type and base object class; for example, anchored
            // with RowOfTableView gives "TableViewBaseSchema" and "TableViewBaseName". With no
            // matching class they remain null.
            if (properties.CursorResultSetType != ResultSetType.Generic)
            {
                String schemaError = null;
                String nameError = null;
                if (properties.CursorResultSetType == ResultSetType.RowType)
                {                    
                    schemaError = "RowTypeBaseSchema";
                    nameError = "RowTypeBaseName";
                }
                else if (properties.CursorResultSetType == ResultSetType.AnchoredRowType)
                {
                    if (properties.BaseObjectClass == BaseObjectClasses.RowVariable)
                    {
                        schemaError = "RowVariableBaseSchema";
                        nameError = "RowVariableBaseName";
                    } else if (properties.BaseObjectClass == BaseObjectClasses.RowOfTableView)
                    {
                        schemaError = "TableViewBaseSchema";
                        nameError = "TableViewBaseName";
                    } else if (properties.BaseObjectClass == BaseObjectClasses.RowOfCursorType)
                    {
                        schemaError = "CursorVariableBaseSchema";
                        nameError = "CursorVariableBaseName";
                    }
                }
                
                if (IsNullOrWhiteSpace(newCursorType.BaseObjectSchema))
                {
                    result.Errors.Add(new ScriptError(Global.GetString("Missing Schema"), Global.GetString("Please select base object schema"), doePageControl1, propertyGrid, schemaError));
                }
                if (IsNullOrWhiteSpace(newCursorType.BaseObjectName))
                {
                    result.Errors.Add(new ScriptError(Global.GetString("Missing Name"), Global.GetString("Please select base object name"), doePageControl1, propertyGrid, nameError));
                }
            }

            // The notification and script are built only when validation produced no errors.
            if (result.Errors.Count == 0)
            {
                TrlParser trlParser = new TrlParser(Connection.TypeTrl);
                trlParser.Type = "CURSORTYPE";
                NotificationInfo notification = null;

                if (IsCreate || IsCreateLike)
                {
                    // An empty object schema falls back to the connection's default schema when
                    // building the target TRL.
                    if (string.IsNullOrEmpty(newCursorType.ObjectSchema))
                    {
                        trlParser.Schema = Connection.DefaultSchema;
                    }
                    else
                    {
                        trlParser.Schema = newCursorType.ObjectSchema;
                    }
                    // A non-blank module is passed to the parser as its Extra part.
                    if (!IsNullOrWhiteSpace(properties.Module))
                    {
                        trlParser.Extra = new String[] { properties.Module };
                    }
                    trlParser.DatabaseObject = newCursorType.CursorTypeName;
                    notification = new NotificationInfo(ObjectActivity.Create, new CursorTypeTrl(trlParser.Trl, Connection));
                }
                else
                {
                    // In alter mode the target is identified by the schema and name loaded into
                    // properties, not by the control values.
                    trlParser.Schema = properties.Schema;
                    trlParser.DatabaseObject = properties.Name;
                    if (!IsNullOrWhiteSpace(properties.Module))
                    {
                        trlParser.Extra = new String[] { properties.Module };
                    }
                    
                    notification = new NotificationInfo(ObjectActivity.Alter, new CursorTypeTrl(trlParser.Trl, Connection));
                }

                string script = newCursorType.GenerateScript();

                // An invalid generated type invokes the cancel handler; otherwise the execute
                // button text is set from the script.
                if (!newCursorType.IsValid)
                {
                    buttonPanelControl_CancelButtonClick(null, null);
                }
                else
                {
                    SetExecuteButtonText(script);
                }

                notification.Append(script);
                result.NotificationInfo.Add(notification);
            }
            return result;
        }

        /// <summary>
        /// Scans the child TRLs of the incoming cursor type TRL and returns the first one
        /// assignable to CursorTypePropertyTrl, throwing an InformationException when none is
        /// found.
        /// </summary>
        private CursorTypePropertyTrl GetCursorTypePropertyTrl()
        {
            CursorTypeTrl cursorTypeTrl = Trl as CursorTypeTrl;
            CursorTypePropertyTrl cursorTypePropertyTrl = null;

            foreach (ITrl trl in cursorTypeTrl.GetTrls())
            {
                if (typeof(CursorTypePropertyTrl).IsAssignableFrom(trl.GetType()))
                {
                    cursorTypePropertyTrl = (CursorTypePropertyTrl)trl;
                    break;
                }
            }

            if (cursorTypePropertyTrl == null)
            {
                throw new InformationException(SystemIcons.Error, GlobalString.WrongTrlTypePassedIn);
            }
            return cursorTypePropertyTrl;
        }

        /// <summary>
        /// Builds the display name, double-quoting the schema and name only where the connection
        /// scheme says SQL needs quoting, and shows a warning.
        /// </summary>
        private void WarnInvalid(TrlParser parser)
        {
            string schema =
                Connection.Scheme.NeedsQuoteInSql(Connection, parser.Schema)
                    ? DB2TrlParser.DoubleQuote(parser.Schema)
                    : parser.Schema;
            string name =
                Connection.Scheme.NeedsQuoteInSql(Connection, parser.DatabaseObject)
                    ? DB2TrlParser.DoubleQuote(parser.DatabaseObject)
                    : parser.DatabaseObject;
            String message = string.Format(Global.GetString("Unable to locate Cursor Type {0}.{1}."), schema, name) + Environment.NewLine;
            ConfirmationForm.Show(Confirmations.Message, ConfirmationButtons.Ok, DialogResult.OK, SystemIcons.Warning, Global.ApplicationTitle, message);

            // The trl has been accessed and cached. It is no longer valid.
            CursorTypeListTrl trl = new CursorTypeListTrl(Connection, null);
            trl.InvalidateCache();
            trl = new CursorTypeListTrl(Connection, parser.Schema);
            trl.InvalidateCache();
        }

        private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            GridItem item = e.ChangedItem;
            DB2ToadConnection connection = Connection as DB2ToadConnection;
            
            if (item.Label == "Length")
            {
                int size = int.Parse(item.Value.ToString());
            }
        }

        /// <summary>
        /// Returns a freshly rebuilt model, so callers always see the current control values.
        /// </summary>
        protected override object GetObjectProperties()
        {
            UpdateProperties();
            return newCursorType;
        }

        /// <summary>
        /// The incoming object is tried both as a DBCursorType and as CursorTypeProperties.
        /// Whichever cast succeeds is applied. A failed DBCursorType cast leaves newCursorType null,
        /// while a failed CursorTypeProperties cast keeps the current properties.
        /// </summary>
        protected override void SetObjectProperties(object properties)
        {
            newCursorType = properties as DB.DBCursorType;
            if (newCursorType != null)
            {
                // The connection is assigned before LoadEditorData, which builds TRLs from the
                // editor's connection.
                newCursorType.Connection = Connection;

                LoadEditorData(newCursorType);
            }

            CursorTypeProperties newProperties = properties as CursorTypeProperties;
            if (newProperties != null)
            {
                newProperties.Connection = Connection;

                // The previous grid object is unregistered before the grid is rebound and the new
                // one is registered afterwards, so change tracking follows the new instance.
                if (this.properties != null) UnregisterObject(this.properties);
                this.properties = newProperties;
                // The name box is refreshed from the new properties because LoadEditorData above
                // used the previous properties instance.
                textName.Text = NameToUI(this.properties.Name);
                propertyGrid.SelectedObject = this.properties;
                RegisterObject(this.properties);
            }
        }

        /// <summary>
        /// A TRL of another type makes the cast throw; a null TRL just returns. The type is loaded
        /// from the TRL, an invalid result cancels the editor, and a valid one is shown with schema
        /// and name locked.
        /// </summary>
        private void AlterCursorType(ITrl trl)
        {
            CursorTypeTrl theTrl = (CursorTypeTrl)trl;
            if (theTrl == null)
            {
                return;
            }
            DB.DBCursorType cursorType = new DB.DBCursorType(IsCreate || IsCreateLike, IsAlter);
            cursorType.LoadCursorType(theTrl);
            if (!cursorType.IsValid)
            {
                buttonPanelControl_CancelButtonClick(null, null);
                return;
            }

            LoadEditorData(cursorType);

            schemaListControl.SchemaControl.IsPreExistedSelect = true;
            schemaListControl.Enabled = false;
            // The name shown comes from properties, which Initialize filled from the property TRL.
            textName.Text = NameToUI(properties.Name);
            textName.Enabled = false;

        }

        /// <summary>
        /// Same loading as AlterCursorType, but schema and name stay editable; LoadEditorData
        /// clears the name so a new one must be entered.
        /// </summary>
        private void CreateLikeCursorType(ITrl trl)
        {
            CursorTypeTrl theTrl = (CursorTypeTrl)trl;
            if (theTrl == null)
            {
                return;
            }

            DB.DBCursorType cursorType = new DB.DBCursorType(IsCreate || IsCreateLike, IsAlter);

            cursorType.LoadCursorType(theTrl);
            if (!cursorType.IsValid)
            {
                buttonPanelControl_CancelButtonClick(null, null);
                return;
            }

            LoadEditorData(cursorType);
            schemaListControl.SchemaControl.IsPreExistedSelect = true;
        }

        /// <summary>
        /// Builds a new DBCursorType from scratch each call, taking schema, module and name from
        /// the controls and the remaining fields from properties.
        /// </summary>
        private void UpdateProperties()
        {
            newCursorType = new DB.DBCursorType(Connection, IsCreate || IsCreateLike, IsAlter);

            newCursorType.CursorTypeSchema = NameToModel(schemaListControl.SchemaName);
            newCursorType.Module = NameToModel(moduleTextEdit.Text);
            newCursorType.CursorTypeName = NameToModel(textName.Text);
            newCursorType.BaseObjectType = properties.BaseObjectType;
            newCursorType.Remarks = properties.Comment;
            newCursorType.Published = properties.Published;
            // Base object schema and name are always marked for quoting.
            newCursorType.QuoteBaseObjectSchema = true;
            newCursorType.QuoteBaseObjectName = true;

            // set the other fields based on the CursorType
            if (properties.CursorResultSetType == ResultSetType.Generic)
            {
                newCursorType.BaseObjectSchema = string.Empty;
                newCursorType.BaseObjectName = string.Empty;
                newCursorType.BaseObjectType = string.Empty;
                newCursorType.Anchored = false;
                newCursorType.GlobalVarType = string.Empty;
            }
            else if (properties.CursorResultSetType == ResultSetType.RowType)
            {
                // The base schema is read without a null check, so RowTypeBaseSchema must be set
                // for a row type; the base name is copied only when it is non-null.
                newCursorType.BaseObjectSchema = properties.RowTypeBaseSchema.Name;
                if (properties.RowTypeBaseName != null)
                {
                    newCursorType.BaseObjectName = properties.RowTypeBaseName.Name;
                }
                newCursorType.BaseObjectType = "Row type";
                newCursorType.Anchored = false;
                newCursorType.GlobalVarType = string.Empty;
            }
            else if (properties.CursorResultSetType == ResultSetType.AnchoredRowType)
            {
                // Each base object class maps to a BaseObjectType and GlobalVarType pair:
                // RowVariable gives "Global variable"/"Row", RowOfTableView gives "Table"/empty,
                // and RowOfCursorType gives "Global variable"/"Cursor". LoadEditorData reverses
                // this mapping.
                newCursorType.Anchored = true;
                if (properties.BaseObjectClass == BaseObjectClasses.RowVariable)
                {
                    newCursorType.BaseObjectSchema = properties.RowVariableBaseSchema.Name;
                    if (properties.RowVariableBaseName != null)
                    {
                        newCursorType.BaseObjectName = properties.RowVariableBaseName.Name;
                    }
                    newCursorType.BaseObjectType = "Global variable";
                    newCursorType.GlobalVarType = "Row";
                }
                else if (properties.BaseObjectClass == BaseObjectClasses.RowOfTableView)
                {
                    newCursorType.BaseObjectSchema = properties.TableViewBaseSchema.Name;
                    if (properties.TableViewBaseName != null)
                    {
                        newCursorType.BaseObjectName = properties.TableViewBaseName.Name;
                    }
                    newCursorType.BaseObjectType = "Table";
                    newCursorType.GlobalVarType = string.Empty;
                }
                else if (properties.BaseObjectClass == BaseObjectClasses.RowOfCursorType)
                {
                    newCursorType.BaseObjectSchema = properties.CursorVariableBaseSchema.Name;
                    if (properties.CursorVariableBaseName != null)
                    {
                        newCursorType.BaseObjectName = properties.CursorVariableBaseName.Name;
                    }
                    newCursorType.BaseObjectType = "Global variable";
                    newCursorType.GlobalVarType = "Cursor";
                }
            }
        }

        /// <param name="dbCursorType">DBCursorType object</param>
        private void LoadEditorData(DB.DBCursorType dbCursorType)
        {
            // Copies a loaded DBCursorType into the controls and properties, then derives the
            // result set type, the base object class and the base object TRLs the grid edits.
            schemaListControl.SchemaName = dbCursorType.CursorTypeSchema;
            // Create-like keeps the source schema but clears the name.
            if (IsCreateLike)
            {
                textName.Text = string.Empty;
            }
            else
            {
                textName.Text = NameToUI(dbCursorType.CursorTypeName);
            }
            properties.BaseObjectType = dbCursorType.BaseObjectType;
            properties.BaseObjectSchema = dbCursorType.BaseObjectSchema;
            properties.BaseObjectName = dbCursorType.BaseObjectName;
            properties.Anchored = dbCursorType.Anchored;
            properties.GlobalVarType = dbCursorType.GlobalVarType;
            properties.Comment = dbCursorType.Remarks;

            // Anchored takes priority, then a BaseObjectType of "Row type", then Generic. For
            // example, Anchored false with BaseObjectType "Row type" gives RowType.
            if (properties.Anchored)
            {
                properties.CursorResultSetType = ResultSetType.AnchoredRowType;
            }
            else if (properties.BaseObjectType == "Row type")
            {
                properties.CursorResultSetType = ResultSetType.RowType;
            }
            else
            {
                properties.CursorResultSetType = ResultSetType.Generic;
            }

            // For anchored types, "Global variable" with GlobalVarType "Cursor" gives
            // RowOfCursorType, "Global variable" with any other value gives RowVariable, and any
            // other BaseObjectType gives RowOfTableView.
            if (properties.CursorResultSetType == ResultSetType.AnchoredRowType)
            {
                if (properties.BaseObjectType == "Global variable")
                {
                    if (properties.GlobalVarType == "Cursor")
                    {
                        properties.BaseObjectClass = BaseObjectClasses.RowOfCursorType;
                    }
                    else
                    {
                        properties.BaseObjectClass = BaseObjectClasses.RowVariable;
                    }
                }
                else
                {
                    properties.BaseObjectClass = BaseObjectClasses.RowOfTableView;
                }
            }

            if (properties.CursorResultSetType != ResultSetType.Generic)
            {
                // The schema TRL is the connection's schema TRL location plus "/" and the encoded
                // base schema with trailing blanks trimmed; this requires BaseObjectSchema to be
                // non-null.
                var schemaTrl = new SchemaTrl(Connection.SchemaTrl.Location + "/" + TrlParser.Encode(properties.BaseObjectSchema.TrimEnd()), Connection);
                if (properties.CursorResultSetType == ResultSetType.RowType)
                {
                    properties.RowTypeBaseSchema = schemaTrl;
                    // Row types get their name TRL from MakeRowTypeTrl, while the anchored classes
                    // use the factory methods on properties.
                    properties.RowTypeBaseName = MakeRowTypeTrl(Connection, properties.BaseObjectSchema, properties.BaseObjectName);
                }
                else if (properties.CursorResultSetType == ResultSetType.AnchoredRowType)
                {
                    if (properties.BaseObjectClass == BaseObjectClasses.RowVariable)
                    {
                        properties.RowVariableBaseSchema = schemaTrl;
                        properties.RowVariableBaseName = properties.CreateRowTypeTrl(properties.BaseObjectName);
                    }
                    else if (properties.BaseObjectClass == BaseObjectClasses.RowOfTableView)
                    {
                        properties.TableViewBaseSchema = schemaTrl;
                        properties.TableViewBaseName = properties.CreateTableViewTrl(properties.BaseObjectName);
                    }
                    else if (properties.BaseObjectClass == BaseObjectClasses.RowOfCursorType)
                    {
                        properties.CursorVariableBaseSchema = schemaTrl;
                        properties.CursorVariableBaseName = properties.CreateCursorTypeTrl(properties.BaseObjectName);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a row type TRL path from the type TRL's base, followed by an encoded "ROWTYPE"
        /// segment and then the encoded schema and name, each with trailing blanks trimmed.
        /// </summary>
        private ITrl MakeRowTypeTrl(IConnection connection, string baseSchema, string baseName)
        {
            var trlParser = new TrlParser(connection.TypeTrl.Location);
            return new RowTypeTrl(trlParser.BaseTrl + "/" + TrlParser.Encode("ROWTYPE") + "/" + TrlParser.Encode(baseSchema.TrimEnd()) + "/" + TrlParser.Encode(baseName.TrimEnd()), connection);
        }

        /// <summary>
        /// Maps the combo text back to a ResultSetType. Empty or unrecognized text is reset to
        /// Generic, and properties then raises its update notification.
        /// </summary>
        private void cmbType_SelectedValueChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(cmbType.Text))
            {
                cmbType.Text = sGenericType;
            }
            if (cmbType.Text == sGenericType)
            {
                properties.CursorResultSetType = ResultSetType.Generic;                
            }
            else if (cmbType.Text == sRowTypeType)
            {
                properties.CursorResultSetType = ResultSetType.RowType;                
            }
            else if (cmbType.Text == sAnchoredRowType)
            {
                properties.CursorResultSetType = ResultSetType.AnchoredRowType;                
            }
            else
            {
                cmbType.Text = sGenericType;
                properties.CursorResultSetType = ResultSetType.Generic;                
            }
            properties.OnPropertiesUpdated(this, (EventArgs)null);
        }

        /// <summary>
        /// Designer layout for the single page: the schema panel is the top panel, the name/type
        /// panel and the optional module panel sit above the property grid, and the combo handler
        /// removed in Dispose is attached here.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CursorTypeDOE_LUW));
            this.doePageControl1 = new DoePageControl();
            this.propertyGrid = new LivePropertyGrid();
            this.panelControl1 = new PanelControl();
            this.lblType = new Label();
            this.textName = new TextEdit();
            this.cmbType = new ComboBoxEdit();
            this.label2 = new Label();
            this.modulePanel = new PanelControl();
            this.moduleTextEdit = new TextEdit();
            this.moduleLabel = new Label();
            this.schemaPanel = new Panel();
            this.schemaListControl = new SchemaListControl();
            this.schemaLabel = new Label();
            this.doePageControl1.SuspendLayout();
            ((ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((ISupportInitialize)(this.textName.Properties)).BeginInit();
            ((ISupportInitialize)(this.cmbType.Properties)).BeginInit();
            ((ISupportInitialize)(this.modulePanel)).BeginInit();
            this.modulePanel.SuspendLayout();
            ((ISupportInitialize)(this.moduleTextEdit.Properties)).BeginInit();
            this.schemaPanel.SuspendLayout();
            ((ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // toolTip
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // doePageControl1
            // 
            this.doePageControl1.Controls.Add(this.propertyGrid);
            this.doePageControl1.Controls.Add(this.panelControl1);
            this.doePageControl1.Controls.Add(this.modulePanel);
            this.doePageControl1.Controls.Add(this.schemaPanel);
            resources.ApplyResources(this.doePageControl1, "doePageControl1");
            this.helpTopicProvider.SetHelpFile(this.doePageControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControl1, "");
            this.doePageControl1.ImageIndex = 44;
            this.doePageControl1.Name = "doePageControl1";
            this.doePageControl1.ShowLabel = false;
            this.doePageControl1.ShowPage = true;
            // 
            // propertyGrid
            // 
            resources.ApplyResources(this.propertyGrid, "propertyGrid");
            this.helpTopicProvider.SetHelpFile(this.propertyGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.propertyGrid, "");
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.PropertySort = PropertySort.Categorized;
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.lblType);
            this.panelControl1.Controls.Add(this.textName);
            this.panelControl1.Controls.Add(this.cmbType);
            this.panelControl1.Controls.Add(this.label2);
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.helpTopicProvider.SetHelpFile(this.panelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl1, "");
            this.panelControl1.Name = "panelControl1";
            // 
            // lblType
            // 
            resources.ApplyResources(this.lblType, "lblType");
            this.globalImageListManager.SetGlobalImages(this.lblType, null);
            this.helpTopicProvider.SetHelpFile(this.lblType, "");
            this.helpTopicProvider.SetHelpTopic(this.lblType, "");
            this.lblType.Name = "lblType";
            this.lblType.TabStop = true;
            // 
            // textName
            // 
            resources.ApplyResources(this.textName, "textName");
            this.helpTopicProvider.SetHelpFile(this.textName, "");
            this.helpTopicProvider.SetHelpTopic(this.textName, "");
            this.textName.Name = "textName";
            // 
            // cmbType
            // 
            resources.ApplyResources(this.cmbType, "cmbType");
            this.helpTopicProvider.SetHelpFile(this.cmbType, "");
            this.helpTopicProvider.SetHelpTopic(this.cmbType, "");
            this.cmbType.Name = "cmbType";
            this.cmbType.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(((ButtonPredefines)(resources.GetObject("cmbType.Properties.Buttons"))))});
            this.cmbType.SelectedValueChanged += new EventHandler(this.cmbType_SelectedValueChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.globalImageListManager.SetGlobalImages(this.label2, null);
            this.helpTopicProvider.SetHelpFile(this.label2, "");
            this.helpTopicProvider.SetHelpTopic(this.label2, "");
            this.label2.Name = "label2";
            this.label2.TabStop = true;
            // 
            // modulePanel
            // 
            this.modulePanel.BorderStyle = BorderStyles.NoBorder;
            this.modulePanel.Controls.Add(this.moduleTextEdit);
            this.modulePanel.Controls.Add(this.moduleLabel);
            resources.ApplyResources(this.modulePanel, "modulePanel");
            this.helpTopicProvider.SetHelpFile(this.modulePanel, "");
            this.helpTopicProvider.SetHelpTopic(this.modulePanel, "");
            this.modulePanel.Name = "modulePanel";
            // 
            // moduleTextEdit
            // 
            resources.ApplyResources(this.moduleTextEdit, "moduleTextEdit");
            this.helpTopicProvider.SetHelpFile(this.moduleTextEdit, "");
            this.helpTopicProvider.SetHelpTopic(this.moduleTextEdit, "");
            this.moduleTextEdit.Name = "moduleTextEdit";
            // 
            // moduleLabel
            // 
            resources.ApplyResources(this.moduleLabel, "moduleLabel");
            this.globalImageListManager.SetGlobalImages(this.moduleLabel, null);
            this.helpTopicProvider.SetHelpFile(this.moduleLabel, "");
            this.helpTopicProvider.SetHelpTopic(this.moduleLabel, "");
            this.moduleLabel.Name = "moduleLabel";
            // 
            // schemaPanel
            // 
            this.schemaPanel.Controls.Add(this.schemaListControl);
            this.schemaPanel.Controls.Add(this.schemaLabel);
            resources.ApplyResources(this.schemaPanel, "schemaPanel");
            this.helpTopicProvider.SetHelpFile(this.schemaPanel, "");
            this.helpTopicProvider.SetHelpTopic(this.schemaPanel, "");
            this.schemaPanel.Name = "schemaPanel";
            this.schemaPanel.TabStop = true;
            // 
            // schemaListControl
            // 
            resources.ApplyResources(this.schemaListControl, "schemaListControl");
            this.schemaListControl.Connection = null;
            this.helpTopicProvider.SetHelpFile(this.schemaListControl, "");
            this.helpTopicProvider.SetHelpTopic(this.schemaListControl, "");
            this.schemaListControl.Name = "schemaListControl";
            this.schemaListControl.SchemaName = "";
            this.schemaListControl.ShowSystemSchemas = false;
            // 
            // schemaLabel
            // 
            resources.ApplyResources(this.schemaLabel, "schemaLabel");
            this.globalImageListManager.SetGlobalImages(this.schemaLabel, null);
            this.helpTopicProvider.SetHelpFile(this.schemaLabel, "");
            this.helpTopicProvider.SetHelpTopic(this.schemaLabel, "");
            this.schemaLabel.Name = "schemaLabel";
            this.schemaLabel.TabStop = true;
            // 
            // CursorTypeDOE_LUW
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.doePageControl1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.KeepMarqueeBar = true;
            this.Name = "CursorTypeDOE_LUW";
            this.Pages.AddRange(new DoePageControl[] {
                this.doePageControl1});
            this.ShowRefresh = false;
            this.ShowSqlPage = true;
            this.TopPanel = this.schemaPanel;
            this.Controls.SetChildIndex(this.doePageControl1, 0);
            this.doePageControl1.ResumeLayout(false);
            ((ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((ISupportInitialize)(this.textName.Properties)).EndInit();
            ((ISupportInitialize)(this.cmbType.Properties)).EndInit();
            ((ISupportInitialize)(this.modulePanel)).EndInit();
            this.modulePanel.ResumeLayout(false);
            this.modulePanel.PerformLayout();
            ((ISupportInitialize)(this.moduleTextEdit.Properties)).EndInit();
            this.schemaPanel.ResumeLayout(false);
            this.schemaPanel.PerformLayout();
            ((ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
