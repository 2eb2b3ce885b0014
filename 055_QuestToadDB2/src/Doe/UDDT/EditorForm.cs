/*
 * Edits a DB2 user-defined type (distinct, array or associative array) over either a DB2 LUW or a
 * zOS connection. Initialize picks the branch once, from the connection type string. For alter or
 * create-like use, the stored definition is read from a child property TRL into an original
 * snapshot and a cloned working copy. Plain create starts from a new object. The property grid
 * edits the working copy and clamps lengths as they change. GetScript copies the name, module and
 * type text into that copy, validates it and returns create or alter DDL notifications.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Quest.Toad;
using Quest.Toad.DB2;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.Trl.DistinctType;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.DB2.ScriptGeneration;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Notification;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Doe.UDDT
{
    /// <summary>
    /// Holds two parallel sets of state, one for LUW and one for zOS. Initialize and
    /// SetObjectProperties fill only the pair that matches the connection, so any code touching a
    /// pair must sit behind the same connection check.
    /// </summary>
    public sealed class EditorForm : DB2BaseDoeForm
    {

        #region Constructor
        /// <summary>
        /// Only builds the control tree. Everything that depends on the connection or the edited
        /// object waits for Initialize.
        /// </summary>
        public EditorForm()
        {
            InitializeComponent();
        }
        #endregion

        #region Fields

        /// <summary>
        /// Snapshot loaded for alter or create-like editing. The grid is bound to its clone in
        /// _properties, not to this object.
        /// </summary>
        UDDTProperty _originalProperties;
        /// <summary>
        /// Working LUW object that the property grid edits and that is registered with the base
        /// form. GetScript and the grid handler both read and write it.
        /// </summary>
        UDDTProperty _properties;

        /// <summary>
        /// zOS counterparts of the two fields above. They are set only by InitializeZos, or by
        /// SetObjectProperties on a zOS connection.
        /// </summary>
        UDDTPropertyZOS _originalPropertiesZos;
        UDDTPropertyZOS _propertiesZos;

        /// <summary>
        /// Connection.Type captured in Initialize. "DB2" selects the LUW path and "DB2ZOS" the zOS
        /// path; Initialize and GetScript throw on any other value.
        /// </summary>
        string _dbType;

        /// <summary>
        /// Set in Initialize to true when the form is neither create nor create-like. It decides
        /// whether the name and temp-table settings are loaded and whether alter DDL is produced.
        /// </summary>
        bool _isAlter;

        private System.ComponentModel.IContainer components;
        private DoePageControl doePageControl1;
        private System.Windows.Forms.Panel schemaPanel;
        private SchemaListControl schemaListControl;
        private DevExpress.XtraEditors.TextEdit textName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label schemaLabel;
        private LivePropertyGrid propertyGrid;
        private System.Windows.Forms.Label lblType;
        private DevExpress.XtraEditors.ComboBoxEdit cmbType;
        private DevExpress.XtraEditors.PanelControl namePanel;
        private DevExpress.XtraEditors.PanelControl modulePanel;
        private DevExpress.XtraEditors.TextEdit moduleTextEdit;
        private System.Windows.Forms.Label moduleLabel;

        #endregion

        #region Dispose
        /// <summary>
        /// Detaches the two handlers attached in InitializeComponent before base disposal, so no
        /// grid or combo event reaches a form being torn down.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                propertyGrid.PropertyValueChanged -= PropertyGridPropertyValueChanged;

                cmbType.SelectedValueChanged -= CmbTypeSelectedValueChanged;
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Returns the first child of the current ObjectTrl whose runtime type is
        /// DistinctTypePropertyTrl or derives from it. Returns null when Trl is not an ObjectTrl or
        /// no child matches. If Trl is also a CachedTrl, its cache is invalidated before the
        /// children are enumerated.
        /// </summary>
        private DistinctTypePropertyTrl GetDistinctTypePropertyTrl()
        {
            ObjectTrl type = Trl as ObjectTrl;

            DB2.Trl.DistinctType.DistinctTypePropertyTrl _trl = null;
            if (type != null)
            {
                CachedTrl cachedTrl = Trl as CachedTrl;
                if (cachedTrl != null)
                {
                    cachedTrl.InvalidateCache();
                }

                foreach (ITrl child in type.GetTrls())
                {
                    // IsAssignableFrom also accepts subclasses, so a derived property TRL matches
                    // too; the break keeps only the first match.
                    if (typeof(DistinctTypePropertyTrl).IsAssignableFrom(child.GetType()))
                    {
                        _trl = child as DistinctTypePropertyTrl;
                        break;
                    }
                }
            }

            return _trl;
        }

        /// <summary>
        /// Init LUW properties
        /// </summary>
        private UDDTProperty InitializeUddtProperty()
        {
            // A null TRL, or a missing or empty FastTable, yields null. InitializeLuw then binds
            // nothing, and Initialize warns that the type cannot be located and cancels.
            DistinctTypePropertyTrl _trl = GetDistinctTypePropertyTrl();

            if (_trl != null)
            {
                // No property object is built from a missing table or one with zero rows.
                if (_trl.FastTable == null || _trl.FastTable.Rows.Count <= 0)
                {
                    return null;
                }

                UDDTProperty properties = new UDDTProperty(_trl);

                return properties;
            }
            return null;
        }

        /// <summary>
        /// Init zOS properties
        /// </summary>
        private UDDTPropertyZOS InitializeUddtZosProperty()
        {
            // Same lookup and empty-table rule as InitializeUddtProperty, but the result wraps the
            // TRL in the zOS property type.
            DistinctTypePropertyTrl _trl = GetDistinctTypePropertyTrl();

            if (_trl != null)
            {
                if (_trl.FastTable == null || _trl.FastTable.Rows.Count <= 0)
                {
                    return null;
                }

                UDDTPropertyZOS properties = new UDDTPropertyZOS(_trl);
                return properties;
            }
            return null;
        }


        /// <summary>
        /// Fills the LUW working copy. For alter or create-like it loads the stored definition and
        /// clones it; for plain create it starts from a new object tied to the connection. Schema
        /// and type text come from the loaded copy. The name is shown only for alter, because
        /// Initialize clears it for create-like anyway.
        /// </summary>
        private void InitializeLuw()
        {
            if (_isAlter || IsCreateLike)
            {
                _originalProperties = this.InitializeUddtProperty();
                if (_originalProperties != null)
                {
                    _properties = (UDDTProperty)_originalProperties.Clone();

                    this.schemaListControl.SchemaName = _properties.Schema;
                    this.cmbType.Text = _properties.MetaType;

                    if (_isAlter)
                    {
                        this.textName.Text = NameToUI(_properties.Name);

                        // The temp-tables button appears only when the advanced preserve-data
                        // setting is on, but UseTempTables takes the LUW utility default either
                        // way.
                        if (DB2Settings.Instance.AdvancedAlterPreserveData)
                        {
                            ShowUseTempTablesButton = true;
                        }
                        UseTempTables = DB2Settings.Instance.LUWSettings.AllUtilSettings.UseTempTables;
                    }
                }
            }
            else
            {
                _properties = new UDDTProperty(Connection);
            }

            // When the TRL belongs to a module, the module and schema are pinned to the TRL's
            // values and both controls are locked, so the qualified name cannot be changed here.
            DB2ObjectTrl modTrl = Trl as DB2ObjectTrl;
            if (modTrl != null && !string.IsNullOrEmpty(modTrl.Module))
            {
                this.modulePanel.Visible = true;

                this.moduleTextEdit.Text = modTrl.Module;
                this.moduleTextEdit.Enabled = false;

                this.schemaListControl.SchemaName = Trl.Parser.Schema;
                this.schemaListControl.Enabled = false;
            }
            else
            {
                this.modulePanel.Visible = false;
            }

            // The parser's object type overrides the combo text loaded above; an unrecognised type
            // keeps the earlier text. _properties is null here only when the alter or create-like
            // load failed, and then nothing is bound.
            if (_properties != null)
            {
                switch (Trl.Parser.Type)
                {
                    case "ARRAYTYPE":
                        this.cmbType.Text = DistinctTypePropertyTrl.ArrayMetaName;
                        break;

                    case "DISTINCTTYPE":
                        this.cmbType.Text = DistinctTypePropertyTrl.DistinctMetaName;
                        break;
                        
                    case "ASSOCIATIVEARRAYTYPE":
                        this.cmbType.Text = DistinctTypePropertyTrl.AssociatedMetaName;
                        break;
                }

                // The grid edits the working copy in place, and RegisterObject hands the same
                // instance to the base form.
                propertyGrid.SelectedObject = _properties;
                RegisterObject(_properties);

                // Help file and topic are attached only once an object has been bound.
                this.helpTopicProvider.SetHelpFile(doePageControl1, "TS90.chm");
                this.helpTopicProvider.SetHelpTopic(doePageControl1, "31");
            }
        }


        /// <summary>
        /// Mirrors InitializeLuw for zOS, without the module handling and with a different
        /// temp-table rule for alter.
        /// </summary>
        private void InitializeZos()
        {
            if (_isAlter || IsCreateLike)
            {
                _originalPropertiesZos = this.InitializeUddtZosProperty();
                if (_originalPropertiesZos != null)
                {
                    _propertiesZos = (UDDTPropertyZOS)_originalPropertiesZos.Clone();

                    this.schemaListControl.SchemaName = _propertiesZos.Schema;
                    this.cmbType.Text = _propertiesZos.MetaType;

                    if (_isAlter)
                    {
                        this.textName.Text = NameToUI(_propertiesZos.Name);

                        // If the connection reports no dataset template install for the configured
                        // preserve-data method, temporary tables become mandatory. The flag is
                        // forced on in both the form and the working copy, and the button is
                        // disabled for good. Otherwise both take the zOS utility default.
                        if (!((DB2ToadConnection)Connection).DatasetTemplateInstall(DB2Settings.Instance.PreserveDataMethod))
                        {
                            _propertiesZos.UseTemporaryTables = UseTempTables = true;
                            EnableUseTempTablesButton = false;
                            AlwaysDisableTempTablesButton = true;
                        }
                        else
                        {
                            _propertiesZos.UseTemporaryTables = UseTempTables = DB2Settings.Instance.ZOSSettings.AllUtilSettings.UseTempTables;
                        }
                    }
                }
            }
            else
            {
                _propertiesZos = new UDDTPropertyZOS(Connection);
            }

            if (_propertiesZos != null)
            {
                switch (Trl.Parser.Type)
                {
                    case "ARRAYTYPE":
                        this.cmbType.Text = DistinctTypePropertyTrl.ArrayMetaName;
                        break;

                    case "DISTINCTTYPE":
                        this.cmbType.Text = DistinctTypePropertyTrl.DistinctMetaName;
                        break;

                    case "ASSOCIATIVEARRAYTYPE":
                        this.cmbType.Text = DistinctTypePropertyTrl.AssociatedMetaName;
                        break;
                }

                propertyGrid.SelectedObject = _propertiesZos;
                RegisterObject(_propertiesZos);

                this.helpTopicProvider.SetHelpFile(doePageControl1, "TS90.chm");
                this.helpTopicProvider.SetHelpTopic(doePageControl1, "31");
            }
        }


        /// <summary>
        /// Appends one ScriptError for each failed check instead of stopping at the first. Each
        /// error names the page and control and, for grid fields, the property label to point at. A
        /// null, empty or whitespace-only name fails the first check.
        /// </summary>
        private void CheckAllProperties(ScriptInfo info)
        {
            if (IsNullOrWhiteSpace(_properties.Name))
            {
                info.Errors.Add(new ScriptError(GlobalString.MissingName, GlobalString.EnterName, doePageControl1, textName, null /*Name*/));
            }

            string message = null;
            if (!_properties.CheckLength(ref message))
            {
                info.Errors.Add(new ScriptError(GlobalString.WrongLength, message, doePageControl1, propertyGrid, "Length"));
            }

            if (!_properties.CheckPrecision(ref message))
            {
                info.Errors.Add(new ScriptError(GlobalString.WrongPrecision, message, doePageControl1, propertyGrid, "Precision"));
            }

            if (!_properties.CheckScale(ref message))
            {
                info.Errors.Add(new ScriptError(GlobalString.WrongScale, message, doePageControl1, propertyGrid, "Scale"));
            }

            // Associative-array length failures reuse the Length label, so they point at the same
            // grid row as ordinary length errors.
            if (!_properties.CheckAssotiativeLength(ref message))
            {
                info.Errors.Add(new ScriptError(GlobalString.WrongLength, message, doePageControl1, propertyGrid, "Length"));
            }
        }


        /// <summary>
        /// Same checks as CheckAllProperties, run against the zOS working copy.
        /// </summary>
        private void CheckAllPropertiesZos(ScriptInfo info)
        {
            if (IsNullOrWhiteSpace(_propertiesZos.Name))
            {
                info.Errors.Add(new ScriptError(GlobalString.MissingName, GlobalString.EnterName, doePageControl1, textName, null /*Name*/));
            }

            string message = null;
            if (!_propertiesZos.CheckLength(ref message))
            {
                info.Errors.Add(new ScriptError(GlobalString.WrongLength, message, doePageControl1, propertyGrid, "Length"));
            }

            if (!_propertiesZos.CheckPrecision(ref message))
            {
                info.Errors.Add(new ScriptError(GlobalString.WrongPrecision, message, doePageControl1, propertyGrid, "Precision"));
            }

            if (!_propertiesZos.CheckScale(ref message))
            {
                info.Errors.Add(new ScriptError(GlobalString.WrongScale, message, doePageControl1, propertyGrid, "Scale"));
            }

            if (!_propertiesZos.CheckAssotiativeLength(ref message))
            {
                info.Errors.Add(new ScriptError(GlobalString.WrongLength, message, doePageControl1, propertyGrid, "Length"));
            }
        }



        /// <summary>
        /// Copies the UI text into the working copy before validating, so the checks and the DDL
        /// see what is on screen. If any error is recorded, info gets no notification and the
        /// caller sees only the errors.
        /// </summary>
        private void GetScriptInfoLuw(ScriptInfo info)
        {
            _properties.Name = NameToModel(this.textName.Text);
            _properties.Module = NameToModel(this.moduleTextEdit.Text);
            _properties.MetaType = this.cmbType.Text;

            CheckAllProperties(info);

            if (info.Errors.Count == 0)
            {
                // For create, the TRL of the new object is built from scratch. The object type
                // comes from the form's TRL, a blank or whitespace schema falls back to the
                // connection default, the module with trailing spaces trimmed is the extra
                // qualifier, and the real object name is used. The notification carries the full
                // create DDL.
                if (IsCreate)
                {
                    _properties.Schema = NameToModel(this.schemaListControl.SchemaName);

                    TrlParser parser = new TrlParser(Connection.TypeTrl);
                    parser.Type = this.Trl.Parser.Type;
                    if (IsNullOrWhiteSpace(_properties.Schema))
                    {
                        parser.Schema = Connection.DefaultSchema;
                    }
                    else
                    {
                        parser.Schema = TrlUtil.RealObjectName(_properties.Schema);
                    }
                    parser.Extra = new string[] { this.moduleTextEdit.Text.TrimEnd() };
                    parser.DatabaseObject = TrlUtil.RealObjectName(_properties.Name);

                    NotificationInfo notificationInfo = new NotificationInfo(ObjectActivity.Create, new DistinctTypeTrl(parser.Trl, Connection));
                    notificationInfo.Append(DDLScriptAdapter.GetDDLScript(Connection, _properties));
                    info.NotificationInfo.Add(notificationInfo);
                }
                else if (_isAlter)
                {
                    _properties.Schema = NameToModel(this.schemaListControl.SchemaName);

                    // For alter, the existing type is identified by schema, name and module. The
                    // working copy receives the form's current temp-table choice before the alter
                    // script is generated.
                    TrlParser parser = new TrlParser(Connection.TypeTrl)
                    {
                        Type = "DISTINCTTYPE",
                        Schema = _properties.Schema,
                        DatabaseObject = _properties.Name,
                        Extra = new string[] { this.moduleTextEdit.Text.TrimEnd() }
                    };

                    NotificationInfo notificationInfo = new NotificationInfo(ObjectActivity.Alter, new DistinctTypeTrl(parser.Trl, Connection));

                    _properties.UseTemporaryTables = UseTempTables;

                    bool valid;
                    string sql = DDLScriptAdapter.GetAlterDDLScript(Connection, _properties, out valid);
                    // An invalid alter result is handled as a missing type: the user is warned,
                    // the form is cancelled, and info comes back with no notification.
                    if (!valid)
                    {
                        WarnInvalid(parser);
                        buttonPanelControl_CancelButtonClick(null, null);
                        return;
                    }

                    notificationInfo.Append(sql);
                    SetExecuteButtonText(sql);
                    info.NotificationInfo.Add(notificationInfo);
                }
                else
                {
                    // Any remaining mode adds an Alter notification for the form's own TRL, with
                    // no script text appended.
                    info.NotificationInfo.Add(new NotificationInfo(ObjectActivity.Alter, Trl));
                }
            }
        }


        /// <summary>
        /// Same flow as GetScriptInfoLuw with three differences. No module is copied or used as a
        /// qualifier. Only a null or empty schema falls back to the default, since IsNullOrEmpty
        /// does not treat whitespace as blank. The TRL is wrapped as BaseTrl, and the alter branch
        /// builds its parser from the form's TRL type and real names, as create does.
        /// </summary>
        private void GetScriptInfoZos(ScriptInfo info)
        {
            _propertiesZos.Name = NameToModel(this.textName.Text);
            _propertiesZos.MetaType = this.cmbType.Text;

            CheckAllPropertiesZos(info);

            if (info.Errors.Count == 0)
            {
                if (IsCreate)
                {
                    _propertiesZos.Schema = NameToModel(this.schemaListControl.SchemaName);

                    TrlParser parser = new TrlParser(Connection.TypeTrl);
                    parser.Type = this.Trl.Parser.Type;

                    if (string.IsNullOrEmpty(_propertiesZos.Schema))
                    {
                        parser.Schema = Connection.DefaultSchema;
                    }
                    else
                    {
                        parser.Schema = TrlUtil.RealObjectName(_propertiesZos.Schema);
                    }

                    parser.DatabaseObject = TrlUtil.RealObjectName(_propertiesZos.Name);

                    NotificationInfo notificationInfo = new NotificationInfo(ObjectActivity.Create, new BaseTrl(parser.Trl, Connection));
                    notificationInfo.Append(DDLScriptAdapter.GetDDLScript(Connection, _propertiesZos));
                    info.NotificationInfo.Add(notificationInfo);
                }
                else if (_isAlter)
                {
                    _propertiesZos.Schema = NameToModel(this.schemaListControl.SchemaName);

                    TrlParser parser = new TrlParser(Connection.TypeTrl);
                    parser.Type = this.Trl.Parser.Type;

                    if (string.IsNullOrEmpty(_propertiesZos.Schema))
                    {
                        parser.Schema = Connection.DefaultSchema;
                    }
                    else
                    {
                        parser.Schema = TrlUtil.RealObjectName(_propertiesZos.Schema);
                    }

                    parser.DatabaseObject = TrlUtil.RealObjectName(_propertiesZos.Name);
                    
                    NotificationInfo notificationInfo = new NotificationInfo(ObjectActivity.Alter, new BaseTrl(parser.Trl, Connection));

                    _propertiesZos.UseTemporaryTables = UseTempTables;

                    bool valid;
                    string sql = DDLScriptAdapter.GetAlterDDLScript(Connection, _propertiesZos, out valid);
                    if (!valid)
                    {
                        WarnInvalid(parser);
                        buttonPanelControl_CancelButtonClick(null, null);
                        return;
                    }

                    notificationInfo.Append(sql);
                    SetExecuteButtonText(sql);
                    info.NotificationInfo.Add(notificationInfo);
                }
                else
                {
                    info.NotificationInfo.Add(new NotificationInfo(ObjectActivity.Alter, this.Trl));
                }
            }
        }


        /// <summary>
        /// Builds the not-found message from the parser's schema and name. Each is wrapped in
        /// double quotes only when the connection's scheme says it needs quoting in SQL, so a plain
        /// name appears bare and one needing quotes appears quoted.
        /// </summary>
        private void WarnInvalid(TrlParser parser)
        {
            string schema = this.Connection.Scheme.NeedsQuoteInSql(Connection, parser.Schema) ? DB2TrlParser.DoubleQuote(parser.Schema) : parser.Schema;
            string name = this.Connection.Scheme.NeedsQuoteInSql(Connection, parser.DatabaseObject) ? DB2TrlParser.DoubleQuote(parser.DatabaseObject) : parser.DatabaseObject;

            string message = string.Format(Global.GetString(@"Unable to locate Distinct Type {0}.{1}."), schema, name) + Environment.NewLine;
            ConfirmationForm.Show(Confirmations.Information, ConfirmationButtons.Ok, DialogResult.OK, SystemIcons.Warning, Global.ApplicationTitle,
                message, null, null);

            // Invalidate caches so there is no history of the invalid object
            var planLocatorTrlGenericCacheStorage = new DistinctTypeListTrl(this.Connection, null);
            // The clearing is done twice: once on an instance built with a null schema and once on
            // an instance built with the parser's schema.
            planLocatorTrlGenericCacheStorage.InvalidateCache();
            planLocatorTrlGenericCacheStorage = new DistinctTypeListTrl(this.Connection, parser.Schema);
            planLocatorTrlGenericCacheStorage.InvalidateCache();
        }


        /// <summary>
        /// Runs after each grid edit and clamps the value typed by the user to the limit for the
        /// current source type, writing the limit back into the model. Only Length edits, and
        /// Precision edits for zOS DECFLOAT, are adjusted. Other labels and connections that are
        /// not DB2ToadConnection are ignored. For example, a DATALINK length of 250 becomes 200.
        /// </summary>
        private void PropertyGridPropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            GridItem nName = e.ChangedItem;

            DB2.DB2ToadConnection con = this.Connection as DB2.DB2ToadConnection;
            if (con == null)
                return;

            if (nName.Label == "Length")
            {
                // The value is parsed from the edited grid item's text. The checks below compare
                // this value, not the model's Length.
                int value = int.Parse(nName.Value.ToString());

                if (con.IsLuw())
                {
                    // The CHARACTER limit depends on the server version, unlike the fixed
                    // constants used for the other source types.
                    if (_properties.SourceDataType == UDDTProperty.BuildInType.CHARACTER && value > DatatypeLimits.MaxCharSize(this.Connection.Version))
                    {
                        _properties.Length = DatatypeLimits.MaxCharSize(this.Connection.Version);
                    }

                    if (_properties.SourceDataType == UDDTProperty.BuildInType.DATALINK && value > 200)
                    {
                        _properties.Length = 200;
                    }

                    if (_properties.SourceDataType == UDDTProperty.BuildInType.VARCHAR && value > UDDTProperty.MAX_VARCHAR)
                    {
                        _properties.Length = UDDTProperty.MAX_VARCHAR;
                    }

                    if (_properties.SourceDataType == UDDTProperty.BuildInType.GRAPHIC && value > UDDTProperty.MAX_GRAPHIC)
                    {
                        _properties.Length = UDDTProperty.MAX_GRAPHIC;
                    }

                    if (_properties.SourceDataType == UDDTProperty.BuildInType.VARGRAPHIC && value > UDDTProperty.MAX_VARGRAPHIC)
                    {
                        _properties.Length = UDDTProperty.MAX_VARGRAPHIC;
                    }

                    if (_properties.SourceDataType == UDDTProperty.BuildInType.DBCLOB && value > UDDTProperty.MAX_DBCLOB)
                    {
                        _properties.Length = UDDTProperty.MAX_DBCLOB;
                    }

                    if (_properties.SourceDataType == UDDTProperty.BuildInType.BLOB && value > UDDTProperty.MAX_LOB)
                    {
                        _properties.Length = UDDTProperty.MAX_LOB;
                    }

                    // Before V9, the V9-style source type is re-derived from SourceDataType after
                    // each length edit, which keeps the two in step.
                    if (this.Connection.Version < Constants.Versions.V9)
                    {
                        _properties.SourceDataTypeV9 = BuildInTypeToBuildInTypeV9.ToBuildInTypeV9(_properties.SourceDataType);
                    }
                }
                else
                {
                    // zOS source types are matched by SourceDataType.Name, and BINARY shares the
                    // CHARACTER maximum.
                    if (_propertiesZos.SourceDataType.Name == "BINARY" && value > UDDTPropertyZOS.MAX_CHAR)
                    {
                        _propertiesZos.Length = UDDTPropertyZOS.MAX_CHAR;
                    }

                    if (_propertiesZos.SourceDataType.Name == "CHARACTER" && value > UDDTPropertyZOS.MAX_CHAR)
                    {
                        _propertiesZos.Length = UDDTPropertyZOS.MAX_CHAR;
                    }

                    // VARBINARY is also clamped from below: an entry of 0 or a negative number
                    // becomes 1, and anything above the VARCHAR maximum is cut to it.
                    if (_propertiesZos.SourceDataType.Name == "VARBINARY")
                    {
                        if (value > UDDTPropertyZOS.MAX_VARCHAR)
                        {
                            _propertiesZos.Length = UDDTPropertyZOS.MAX_VARCHAR;
                        }
                        if (value < 1)
                        {
                            _propertiesZos.Length = 1;
                        }
                    }

                    if (_propertiesZos.SourceDataType.Name == "VARCHAR" && value > UDDTPropertyZOS.MAX_VARCHAR)
                    {
                        _propertiesZos.Length = UDDTPropertyZOS.MAX_VARCHAR;
                    }

                    if (_propertiesZos.SourceDataType.Name == "GRAPHIC" && value > UDDTPropertyZOS.MAX_GRAPHIC)
                    {
                        _propertiesZos.Length = UDDTPropertyZOS.MAX_GRAPHIC;
                    }

                    if (_propertiesZos.SourceDataType.Name == "VARGRAPHIC" && value > UDDTPropertyZOS.MAX_VARGRAPHIC)
                    {
                        _propertiesZos.Length = UDDTPropertyZOS.MAX_VARGRAPHIC;
                    }

                    if (_propertiesZos.SourceDataType.Name == "DBCLOB" && value > UDDTPropertyZOS.MAX_DBCLOB)
                    {
                        _propertiesZos.Length = UDDTPropertyZOS.MAX_DBCLOB;
                    }

                    if (_propertiesZos.SourceDataType.Name == "BLOB" && value > UDDTPropertyZOS.MAX_LOB)
                    {
                        _propertiesZos.Length = UDDTPropertyZOS.MAX_LOB;
                    }
                }
            }
            else if (nName.Label == "Precision" && con.IsZos() && _propertiesZos.SourceDataType.Name == "DECFLOAT")
            {
                // DECFLOAT precision snaps to one of two values. Any entry up to 16 becomes "16"
                // and anything larger becomes "34"; for example, 10 gives "16" and 20 gives "34".
                int val = int.Parse(nName.Value.ToString());

                if (val <= 16)
                {
                    _propertiesZos.Precision = "16";
                }
                else
                {
                    _propertiesZos.Precision = "34";
                }
            }
        }


        #endregion

        #region Overrides


        /// <summary>
        /// Registers the qualifier controls ahead of base.Initialize. Array and associative-array
        /// kinds are offered on LUW, or on zOS from major version 11. The combo starts on distinct
        /// type and stays disabled except for plain create. The connection type and mode flag are
        /// set before the dispatch, because the LUW and zOS initialisers read _isAlter.
        /// </summary>
        protected override void Initialize()
        {
            AddQualifierControl(QualifierTypeEnum.SchemaName, this.schemaListControl);
            AddQualifierControl(QualifierTypeEnum.ModuleName, this.moduleTextEdit);
            AddQualifierControl(QualifierTypeEnum.ObjectName, this.textName);
            base.Initialize();

            DatabaseType = "Type";

            this.cmbType.Properties.Items.Clear();
            this.cmbType.Properties.Items.Add(DistinctTypePropertyTrl.DistinctMetaName);
            if (Connection.IsLuw() || Connection.Version.Major >= 11)
            {
                this.cmbType.Properties.Items.Add(DistinctTypePropertyTrl.ArrayMetaName);
            }
            if (Connection.IsLuw() || Connection.Version.Major >= 11)
            {
                this.cmbType.Properties.Items.Add(DistinctTypePropertyTrl.AssociatedMetaName);
            }
            this.cmbType.Text = DistinctTypePropertyTrl.DistinctMetaName;
            this.cmbType.Enabled = false;

            _dbType = Connection.Type;
            _isAlter = !IsCreate && !IsCreateLike;

            this.schemaListControl.Connection = Connection;
            this.schemaListControl.ShowSystemSchemas = false;

            switch (_dbType)
            {
                case "DB2":
                    InitializeLuw();
                    break;

                case "DB2ZOS":
                    InitializeZos();
                    break;

                default:
                    throw new Exception("Non supported database");
            }

            // A missing working copy means the stored type could not be loaded, which can happen
            // only for alter or create-like. The user is warned using the form's own TRL, and the
            // form cancels without further setup.
            if ((_dbType == "DB2" && _properties == null) ||
                (_dbType == "DB2ZOS" && _propertiesZos == null))
            {
                WarnInvalid(new TrlParser(Trl));
                buttonPanelControl_CancelButtonClick(null, null);
                return;
            }

            // Create-like keeps the loaded attributes but clears the object name, so a new name
            // has to be entered.
            if (IsCreateLike)
            {
                DatabaseObject = string.Empty;
                this.textName.Text = string.Empty;
            }

            // Only plain create lets the user switch the type kind, and it then applies the
            // default template.
            if (IsCreate)
            {
                this.cmbType.Enabled = true;
                LoadDefaultTemplate();
            }

            // The same show rule InitializeLuw applies, here for both connection kinds, so the
            // button also appears for zOS alter when the advanced preserve-data setting is on.
            if (_isAlter && DB2Settings.Instance.AdvancedAlterPreserveData)
            {
                ShowUseTempTablesButton = true;
            }
        }

        #region TRL
        /// <summary>
        /// The form's TRL is handled as BaseTrl.
        /// </summary>
        protected override Type TrlType
        {
            get
            {
                return typeof(BaseTrl);
            }
        }

        #endregion

        #region DOE

        /// <summary>
        /// Dispatches on the connection type fixed in Initialize. The chosen builder fills info
        /// with either errors or notifications, and info is returned even when it holds errors.
        /// </summary>
        public override ScriptInfo GetScript()
        {
            ScriptInfo info = new ScriptInfo();

            switch (_dbType)
            {
                case "DB2":
                    GetScriptInfoLuw(info);
                    break;

                case "DB2ZOS":
                    GetScriptInfoZos(info);
                    break;

                default:
                    throw new Exception("Non supported database");
            }

            return info;
        }


        /// <summary>
        /// Refreshes the working copy's connection and name from the text box before returning it.
        /// Returns null for a connection that is neither LUW nor zOS.
        /// </summary>
        protected override object GetObjectProperties()
        {
            if (this.Connection.IsLuw())
            {
                _properties.Connection = this.Connection;
                _properties.Name = NameToModel(this.textName.Text);
                return _properties;
            }
            else if (this.Connection.IsZos())
            {
                _propertiesZos.Connection = this.Connection;
                _propertiesZos.Name = NameToModel(this.textName.Text);
                return _propertiesZos;
            }
            return null;
        }


        /// <summary>
        /// Replaces the working copy with the given object for the active connection kind. An
        /// object of the wrong type sets the field to null and nothing else is updated. The object
        /// is unregistered while the name and grid are refreshed, then registered again at the end.
        /// </summary>
        protected override void SetObjectProperties(object properties)
        {
            if (this.Connection.IsLuw())
            {
                _properties = properties as UDDTProperty;
                if (_properties != null)
                {
                    _properties.Connection = this.Connection;

                    UnregisterObject(_properties);

                    // Update fields
                    this.textName.Text = NameToUI(_properties.Name);

                    // Length is saved before rebinding because assigning SelectedObject can change
                    // it. If it did, the saved length is written back and the grid is rebound.
                    int length = _properties.Length;

                    propertyGrid.SelectedObject = _properties;
                    UDDTProperty uddtprop = (UDDTProperty)propertyGrid.SelectedObject;
                    // Check for automatic change in control
                    if (uddtprop.Length != length)
                    {
                        _properties.Length = length;
                        propertyGrid.SelectedObject = _properties;
                    }

                    // Update properties.
                    RegisterObject(_properties);

                }
            }
            else if (this.Connection.IsZos())
            {
                _propertiesZos = properties as UDDTPropertyZOS;

                if (_propertiesZos != null)
                {
                    _propertiesZos.Connection = this.Connection;

                    UnregisterObject(_propertiesZos);

                    // Update fields
                    this.textName.Text = NameToUI(_propertiesZos.Name);

                    int length = _propertiesZos.Length;

                    propertyGrid.SelectedObject = _propertiesZos;
                    UDDTPropertyZOS uddtprop = (UDDTPropertyZOS)propertyGrid.SelectedObject;
                    if (uddtprop.Length != length)
                    {
                        _propertiesZos.Length = length;
                        propertyGrid.SelectedObject = _propertiesZos;
                    }

                    // Update properties.
                    RegisterObject(_propertiesZos);
                }
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Copies the chosen type kind into the working copy and raises its update notification.
        /// Any connection that is not LUW goes to the zOS copy.
        /// </summary>
        private void CmbTypeSelectedValueChanged(object sender, EventArgs e)
        {
            if (this.Connection.IsLuw())
            {
                _properties.MetaType = this.cmbType.Text;
                _properties.OnPropertiesUpdated(this, null);
            }
            else
            {
                _propertiesZos.MetaType = this.cmbType.Text;
                _propertiesZos.OnPropertiesUpdated(this, null);
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Builds a single page holding the schema, module and name panels and the property grid.
        /// It wires the grid and combo events that Dispose later detaches and makes the combo
        /// list-only by disabling its text editor. The schema panel becomes the form's top panel.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditorForm));
            this.doePageControl1 = new DoePageControl();
            this.propertyGrid = new LivePropertyGrid();
            this.namePanel = new DevExpress.XtraEditors.PanelControl();
            this.lblType = new System.Windows.Forms.Label();
            this.textName = new DevExpress.XtraEditors.TextEdit();
            this.cmbType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.modulePanel = new DevExpress.XtraEditors.PanelControl();
            this.moduleTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.moduleLabel = new System.Windows.Forms.Label();
            this.schemaPanel = new System.Windows.Forms.Panel();
            this.schemaListControl = new SchemaListControl();
            this.schemaLabel = new System.Windows.Forms.Label();
            this.doePageControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.namePanel)).BeginInit();
            this.namePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.modulePanel)).BeginInit();
            this.modulePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.moduleTextEdit.Properties)).BeginInit();
            this.schemaPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // toolTip
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // doePageControl1
            // 
            resources.ApplyResources(this.doePageControl1, "doePageControl1");
            this.doePageControl1.Controls.Add(this.propertyGrid);
            this.doePageControl1.Controls.Add(this.namePanel);
            this.doePageControl1.Controls.Add(this.modulePanel);
            this.doePageControl1.Controls.Add(this.schemaPanel);
            this.helpTopicProvider.SetHelpFile(this.doePageControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControl1, "");
            this.doePageControl1.ImageIndex = 44;
            this.doePageControl1.Name = "doePageControl1";
            this.doePageControl1.ShowLabel = false;
            this.doePageControl1.ShowPage = true;
            // 
            // propertyGrid
            // 
            this.propertyGrid.CategoryForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            resources.ApplyResources(this.propertyGrid, "propertyGrid");
            this.helpTopicProvider.SetHelpFile(this.propertyGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.propertyGrid, "");
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.propertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.PropertyGridPropertyValueChanged);
            // 
            // namePanel
            // 
            this.namePanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.namePanel.Controls.Add(this.lblType);
            this.namePanel.Controls.Add(this.textName);
            this.namePanel.Controls.Add(this.cmbType);
            this.namePanel.Controls.Add(this.label2);
            resources.ApplyResources(this.namePanel, "namePanel");
            this.helpTopicProvider.SetHelpFile(this.namePanel, "");
            this.helpTopicProvider.SetHelpTopic(this.namePanel, "");
            this.namePanel.Name = "namePanel";
            // 
            // lblType
            // 
            resources.ApplyResources(this.lblType, "lblType");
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
            this.cmbType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbType.Properties.Buttons"))))});
            this.cmbType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbType.SelectedValueChanged += new System.EventHandler(this.CmbTypeSelectedValueChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.helpTopicProvider.SetHelpFile(this.label2, "");
            this.helpTopicProvider.SetHelpTopic(this.label2, "");
            this.label2.Name = "label2";
            this.label2.TabStop = true;
            // 
            // modulePanel
            // 
            this.modulePanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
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
            this.helpTopicProvider.SetHelpFile(this.schemaLabel, "");
            this.helpTopicProvider.SetHelpTopic(this.schemaLabel, "");
            this.schemaLabel.Name = "schemaLabel";
            this.schemaLabel.TabStop = true;
            // 
            // EditorForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.doePageControl1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.KeepMarqueeBar = true;
            this.Name = "EditorForm";
            this.Pages.AddRange(new DoePageControl[] {
            this.doePageControl1});
            this.ShowRefresh = false;
            this.ShowSqlPage = true;
            this.TopPanel = this.schemaPanel;
            this.Controls.SetChildIndex(this.doePageControl1, 0);
            this.doePageControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.namePanel)).EndInit();
            this.namePanel.ResumeLayout(false);
            this.namePanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.modulePanel)).EndInit();
            this.modulePanel.ResumeLayout(false);
            this.modulePanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.moduleTextEdit.Properties)).EndInit();
            this.schemaPanel.ResumeLayout(false);
            this.schemaPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
