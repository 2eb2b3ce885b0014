/*
 * Provides the editor form for a DB2 z/OS alias, with fields for the alias's schema and name, an
 * optional location, the base object's schema and table, and a comment. The constructor binds the
 * controller. Initialize fills the location and object-schema lists.
 * MapOriginalCnsObjectToControls and MapControlsToTargetCnsObject copy values between the controls
 * and the alias node. Choosing a location reloads the object schemas, and choosing an object
 * schema reloads the table list, so the lists cascade. GetScript checks the required fields and
 * wraps the generated script in a create or refresh notification.
 */
namespace Quest.Toad.DB2.Doe.Alias {
  using System;
  using System.Windows.Forms;
  using DevExpress.XtraEditors;
  using Quest.Toad.DB2.Trl;
  using Quest.Toad.DB2.Trl.Alias;
  using Quest.Toad.Doe;
  using Quest.Toad.Doe.Base;
  using Quest.Toad;
  using Quest.Toad.Trl;
  using Quest.Toad.Util;
  using DorleRia.Schema.Common.PlInterfaces;
  using DorleRia.Schema.Common.Pl;
  using DorleRia.Schema.DB2.DBModel;

  #region "AliasEditorForm"
  /// <summary>
  /// The mode is read from IsCreate, IsCreateLike and IsAlter; in alter mode the base-object and
  /// location controls are locked.
  /// </summary>
  public sealed class AliasDOE_ZOS: DB2DoeFormWithControllerSupport {
    private System.ComponentModel.IContainer components;
    private DoePageControl pageProperties;
    private System.Windows.Forms.Panel pnlAliasName;
    private TextEdit edtAliasName;
    private System.Windows.Forms.Label lblSchema;
    private SchemaListControl schemaListControl;
    private System.Windows.Forms.Label lblName;
    private Panel pnlDetail;
    private DevExpress.XtraEditors.GroupControl grpboxBaseObject;
    private ObjectListControl objectTableListControl;
    private ObjectListControl objectSchemaListControl;
    private Label lblLocation;
    private ObjectListControl cbLocations;
    private TextEdit edtComment;
    private Label lblComment;
    private Label lblObjectSchema;
    private Label lblObjectName;

    /// <summary>
    /// New object constructor.
    /// </summary>
    public AliasDOE_ZOS() {
      this.InitializeComponent();
      // This must come after InitializeComponent, which sets this page's help file and topic to
      // empty strings; in the other order they would stay empty.
      this.helpTopicProvider.SetHelpFile(this.pageProperties, "TS90.chm");
      this.helpTopicProvider.SetHelpTopic(this.pageProperties, "1");
      // Binds the controller to AliasTrl and the Alias object type; both mapping methods read and
      // create nodes through this.Controller.
      this.InitController(typeof(AliasTrl), SQLObject.Alias);
    }

    /// <summary>
    /// Detaches the ObjectChanged handlers added in InitializeComponent and the RefreshClicked
    /// handler added in Initialize, then calls the base class.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing) {
        if (this.components != null) {
          this.components.Dispose();
        }
        this.objectSchemaListControl.ObjectChanged -= new EventHandler(this.objectSchemaListControl_ObjectChanged);
        this.cbLocations.ObjectChanged -= new EventHandler(this.cbLocations_ObjectChanged);
        this.RefreshClicked -= this.RefreshTrls;
      }
      base.Dispose(disposing);
    }

    internal override void MapOriginalCnsObjectToControls() {
      CNS2Alias_ZOS origin = this.Controller.GetOriginalNode<CNS2Alias_ZOS>();

      // The schema is copied only when the node's id has a schema parent; otherwise the schema
      // control keeps its current value.
      if (origin.FullID.GetParent(SQLObject.Schema) != null) {
        this.schemaListControl.SchemaName = origin.FullID.GetParent(SQLObject.Schema).Name;
      }

      this.edtAliasName.Text = NameToUI(origin.Name);

      this.cbLocations.ObjectName = origin.Location;

      // With no target, the table name is left as it is and the object schema falls back to the
      // connection's default schema for editors.
      if (origin.Target != null) {
        this.objectSchemaListControl.ObjectName = origin.Target.GetParent(SQLObject.Schema).Name;
        this.objectTableListControl.ObjectName = origin.Target.Name;
      } else {
        this.objectSchemaListControl.ObjectName = ((DB2ToadConnection)Connection).DefaultSchemaForDOE;
      }

      this.edtComment.Text = origin.Comments;

      if (IsAlter) {
        // These properties cannot be changed anymore. ALTER ALIAS does not exist
        this.objectSchemaListControl.Enabled = this.objectTableListControl.Enabled = this.cbLocations.Enabled = false;
      }

    }

    internal override void MapControlsToTargetCnsObject() {
      // The node id is the schema id followed by the alias id, each name passed through
      // NameToModel; for example, schema S and alias A give the two-level id S then A.
      CNS2Alias_ZOS binding = this.Controller.CreateAddTargetNode<CNS2Alias_ZOS>(
                                NodeId.Create(NameToModel(schemaListControl.SchemaName), SQLObject.Schema,null) +
                                NodeId.Create(NameToModel(((TextEdit)this.edtAliasName).Text), SQLObject.Alias,"T"));

      binding.Location = this.cbLocations.ObjectName;
      // The target is always a two-level schema-then-table id, whether or not a location is
      // chosen.
      binding.Target = NodeId.Create(this.objectSchemaListControl.ObjectName, SQLObject.Schema,
                                     this.objectTableListControl.ObjectName, SQLObject.Table,null);

      // Only trailing blanks are stripped from the comment; leading blanks are kept.
      binding.Comments = this.edtComment.Text.TrimEnd();

    }

    protected override void Initialize() {

      // Qualifier controls are registered before base.Initialize runs.
      this.AddQualifierControl(QualifierTypeEnum.SchemaName, this.schemaListControl);
      this.AddQualifierControl(QualifierTypeEnum.ObjectName, this.edtAliasName);

      base.Initialize();

      ITrl ddlTrl = this.Connection.TypeTrl;
      string trlPath = ddlTrl.Location + "LOCATIONS";
      LocationListTrl locListTrl = new LocationListTrl(trlPath, this.Connection);
      // Clears the location list's cache so the locations are queried afresh instead of being
      // served from the cache.
      locListTrl.InvalidateCache();
      cbLocations.LoadData(this.Connection, locListTrl);

      // This must follow cbLocations.LoadData, because LoadObjectSchemas reads the chosen location
      // to decide between a remote and a local schema list.
      LoadObjectSchemas();

      this.RefreshClicked += this.RefreshTrls;

      if (edtAliasName.CanFocus) {
        edtAliasName.Focus();
      }

    }

    public override ScriptInfo GetScript() {
      ScriptInfo info = new ScriptInfo();

      // Each missing field adds its own error that points at its control, so all four can be
      // reported together.
      if (IsNullOrWhiteSpace(schemaListControl.SchemaName)) {
        info.Errors.Add(new ScriptError(Global.GetString("Missing Alias Schema"),
          Global.GetString("Please select Alias schema"), this.pageProperties,
          this.schemaListControl, null));
      }

      if (IsNullOrWhiteSpace(this.edtAliasName.Text)) {
        info.Errors.Add(new ScriptError(Global.GetString("Missing Alias Name"),
          Global.GetString("Please specify Alias Name"), this.pageProperties,
          this.edtAliasName, null));
      }

      if (IsNullOrWhiteSpace(this.objectSchemaListControl.ObjectName)) {
        info.Errors.Add(new ScriptError(Global.GetString("Missing Object Schema"),
          Global.GetString("Please select Object Schema"), this.pageProperties,
          this.objectSchemaListControl, null));
      }

      if (IsNullOrWhiteSpace(this.objectTableListControl.ObjectName)) {
        info.Errors.Add(new ScriptError(Global.GetString("Missing Object Name"),
          Global.GetString("Please specify Object Name"), this.pageProperties,
          this.objectTableListControl, null)); ;
      }

      // If any check failed, the method returns here with the errors and no notification or
      // script.
      if (info.Errors.Count > 0) {
        return info;
      }

      TrlParser parser = new TrlParser(Connection.TypeTrl);
      parser.Type = "ALIAS";

      NotificationInfo notifyInfo;
      // The create modes resolve real names and trim the alias name. The other path uses the
      // control text as it is and sends a Refresh notification instead of a Create one.
      if (IsCreate || IsCreateLike) {
        parser.Schema = TrlUtil.RealObjectName(schemaListControl.GetSchemaForCreateStatement());
        parser.DatabaseObject = TrlUtil.RealObjectName(edtAliasName.Text.TrimEnd());
        notifyInfo = new NotificationInfo(Quest.Toad.Notification.ObjectActivity.Create,
                                          new AliasTrl(parser.Trl, this.Connection));


        notifyInfo.Append(this.GenerateScript());
      } else {
        parser.Schema = schemaListControl.SchemaName;
        parser.DatabaseObject = edtAliasName.Text;
        notifyInfo = new NotificationInfo(Quest.Toad.Notification.ObjectActivity.Refresh,
                                            new AliasTrl(parser.Trl, this.Connection));
        notifyInfo.Append(GenerateScript());
      }

      info.NotificationInfo.Add(notifyInfo);

      return info;
    }


    /// <summary>
    /// Chooses the schema source from the location. A non-empty location gives the path Location +
    /// REMOTESCHEMAS/ + the encoded, trimmed location and a remote owner list. An empty location
    /// gives the local schema list at the placeholder path. Without a connection the method does
    /// nothing.
    /// </summary>
    private void LoadObjectSchemas() {
      if (this.Connection == null) {
        return;
      }
      //Load Object Schemas ComboBox
      string location = this.cbLocations.ObjectName.TrimEnd();
      ITrl ddlTrl = this.Connection.TypeTrl;

      if (!string.IsNullOrEmpty(this.cbLocations.ObjectName)) {
        string trlPath = ddlTrl.Location + "REMOTESCHEMAS";
        trlPath = trlPath + "/" + TrlParser.Encode(location);

        RemoteTableOwnerListTrl listTrl = new RemoteTableOwnerListTrl(trlPath, this.Connection, location);
        this.objectSchemaListControl.LoadData(this.Connection, listTrl);
      } else {
        string trlPath = ddlTrl.Location + "SCHEMA/QUEST_SCHEMA_PLACE_HOLDER";

        SchemaListTrl listTrl = new SchemaListTrl(trlPath, this.Connection);
        this.objectSchemaListControl.LoadData(this.Connection, listTrl);
      }
    }

    /// <summary>
    /// Follows the same rule as LoadObjectSchemas. With location L and schema S, the path is
    /// Location + REMOTETABLE/S/L; with no location it is Location + ALIASOBJECTLIST/S. Each
    /// segment is trimmed and encoded. The new list's cache is cleared before loading so the tables
    /// match the chosen schema.
    /// </summary>
    private void LoadObjectNames() {
      if (this.Connection == null) {
        return;
      }

      ITrlCache cache;
      string location = this.cbLocations.ObjectName.TrimEnd();
      ITrl ddlTrl = this.Connection.TypeTrl;
      if (!string.IsNullOrEmpty(this.cbLocations.ObjectName)) {
        string trlPath = ddlTrl.Location + "REMOTETABLE";
        trlPath = trlPath + "/" + TrlParser.Encode(this.objectSchemaListControl.ObjectName.TrimEnd());
        trlPath = trlPath + "/" + TrlParser.Encode(location);

        RemoteTableListTrl listTrl = new RemoteTableListTrl(trlPath, this.Connection, location);
        cache = listTrl;
        if (cache != null) {
          cache.InvalidateCache();
        }

        this.objectTableListControl.LoadData(this.Connection, listTrl);
      } else {
        string trlPath = ddlTrl.Location + "ALIASOBJECTLIST";
        trlPath = trlPath + "/" + TrlParser.Encode(this.objectSchemaListControl.ObjectName.TrimEnd());

        AliasObjectListTrl listTrl = new AliasObjectListTrl(trlPath, this.Connection);
        cache = listTrl;
        if (cache != null) {
          cache.InvalidateCache();
        }

        this.objectTableListControl.LoadData(this.Connection, listTrl);
      }
    }

    private void cbLocations_ObjectChanged(object sender, EventArgs e) {
      // A new location changes which schemas exist, so the object-schema list is rebuilt.
      LoadObjectSchemas();
    }

    private void objectSchemaListControl_ObjectChanged(object sender, EventArgs e) {
      // Clears the table text first so that a table from the previous schema is not left in place
      // while the new list loads.
      this.objectTableListControl.ComboBoxControl.Text = string.Empty;
      LoadObjectNames();
    }

    /// <summary>
    /// Only the location list is reloaded here, with ListTrl set to null before LoadData. The
    /// schema and table lists only have their caches cleared and are not reloaded by this method.
    /// </summary>
    private void RefreshTrls(object sender, EventArgs args) {
      ITrl tmpTrl;
      ITrlCache cache;

      BaseSqlTrl listTrl = cbLocations.ListTrl;
      tmpTrl = listTrl;
      if (listTrl != null) {
        if ((cache = tmpTrl as ITrlCache) != null) {
          cache.InvalidateCache();
          this.cbLocations.ListTrl = null;
          this.cbLocations.LoadData(this.Connection, (BaseSqlTrl)tmpTrl);
        }
      }

      SchemaListTrl schemaListTrl = schemaListControl.SchemaListTrl;
      tmpTrl = schemaListTrl;
      if (schemaListTrl != null) {
        if ((cache = tmpTrl as ITrlCache) != null) {
          cache.InvalidateCache();
        }
      }

      BaseSqlTrl objListTrl = this.objectTableListControl.ListTrl;
      tmpTrl = objListTrl;
      if (objListTrl != null) {
        if ((cache = tmpTrl as ITrlCache) != null) {
          cache.InvalidateCache();
        }
      }
    }

    /// <summary>
    /// Builds the layout from resources and wires the two ObjectChanged handlers that Dispose later
    /// detaches. Each SuspendLayout and BeginInit here is paired with a ResumeLayout or EndInit at
    /// the end.
    /// </summary>
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AliasDOE_ZOS));
      this.pageProperties = new Quest.Toad.Doe.Base.DoePageControl();
      this.pnlDetail = new System.Windows.Forms.Panel();
      this.grpboxBaseObject = new DevExpress.XtraEditors.GroupControl();
      this.objectTableListControl = new ObjectListControl();
      this.objectSchemaListControl = new ObjectListControl();
      this.lblLocation = new System.Windows.Forms.Label();
      this.cbLocations = new ObjectListControl();
      this.edtComment = new DevExpress.XtraEditors.TextEdit();
      this.lblComment = new System.Windows.Forms.Label();
      this.lblObjectSchema = new System.Windows.Forms.Label();
      this.lblObjectName = new System.Windows.Forms.Label();
      this.pnlAliasName = new System.Windows.Forms.Panel();
      this.edtAliasName = new DevExpress.XtraEditors.TextEdit();
      this.lblSchema = new System.Windows.Forms.Label();
      this.schemaListControl = new SchemaListControl();
      this.lblName = new System.Windows.Forms.Label();
      this.pageProperties.SuspendLayout();
      this.pnlDetail.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.grpboxBaseObject)).BeginInit();
      this.grpboxBaseObject.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.edtComment.Properties)).BeginInit();
      this.pnlAliasName.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.edtAliasName.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();

      // pageProperties
      this.globalImageListManager.SetGlobalImages(this.toolTip, null);
      this.pageProperties.Controls.Add(this.pnlDetail);
      this.pageProperties.Controls.Add(this.pnlAliasName);
      this.pageProperties.Description = null;
      this.helpTopicProvider.SetHelpFile(this.pageProperties, "");
      this.helpTopicProvider.SetHelpTopic(this.pageProperties, "");
      this.pageProperties.ImageIndex = 44;
      resources.ApplyResources(this.pageProperties, "pageProperties");
      this.pageProperties.Name = "pageProperties";
      this.pageProperties.ShowLabel = false;
      this.pageProperties.ShowPage = true;

      // pnlDetail
      this.pnlDetail.Controls.Add(this.grpboxBaseObject);
      resources.ApplyResources(this.pnlDetail, "pnlDetail");
      this.helpTopicProvider.SetHelpFile(this.pnlDetail, "");
      this.helpTopicProvider.SetHelpTopic(this.pnlDetail, "");
      this.pnlDetail.Name = "pnlDetail";
      this.pnlDetail.TabStop = true;

      // grpboxBaseObject
      this.grpboxBaseObject.Controls.Add(this.objectTableListControl);
      this.grpboxBaseObject.Controls.Add(this.objectSchemaListControl);
      this.grpboxBaseObject.Controls.Add(this.lblLocation);
      this.grpboxBaseObject.Controls.Add(this.cbLocations);
      this.grpboxBaseObject.Controls.Add(this.edtComment);
      this.grpboxBaseObject.Controls.Add(this.lblComment);
      this.grpboxBaseObject.Controls.Add(this.lblObjectSchema);
      this.grpboxBaseObject.Controls.Add(this.lblObjectName);
      resources.ApplyResources(this.grpboxBaseObject, "grpboxBaseObject");
      this.helpTopicProvider.SetHelpFile(this.grpboxBaseObject, "");
      this.helpTopicProvider.SetHelpTopic(this.grpboxBaseObject, "");
      this.grpboxBaseObject.Name = "grpboxBaseObject";
      this.grpboxBaseObject.TabStop = true;

      // objectTableListControl
      resources.ApplyResources(this.objectTableListControl, "objectTableListControl");
      this.objectTableListControl.BindedControl = null;
      this.objectTableListControl.Connection = null;
      this.helpTopicProvider.SetHelpFile(this.objectTableListControl, "");
      this.helpTopicProvider.SetHelpTopic(this.objectTableListControl, "");
      this.objectTableListControl.ListTrl = null;
      this.objectTableListControl.Name = "objectTableListControl";
      this.objectTableListControl.ObjectName = "";

      // objectSchemaListControl
      resources.ApplyResources(this.objectSchemaListControl, "objectSchemaListControl");
      this.objectSchemaListControl.BindedControl = null;
      this.objectSchemaListControl.Connection = null;
      this.helpTopicProvider.SetHelpFile(this.objectSchemaListControl, "");
      this.helpTopicProvider.SetHelpTopic(this.objectSchemaListControl, "");
      this.objectSchemaListControl.ListTrl = null;
      this.objectSchemaListControl.Name = "objectSchemaListControl";
      this.objectSchemaListControl.ObjectName = "";
      this.objectSchemaListControl.ObjectChanged += new System.EventHandler(this.objectSchemaListControl_ObjectChanged);

      // lblLocation
      this.globalImageListManager.SetGlobalImages(this.lblLocation, null);
      this.helpTopicProvider.SetHelpFile(this.lblLocation, "");
      this.helpTopicProvider.SetHelpTopic(this.lblLocation, "");
      resources.ApplyResources(this.lblLocation, "lblLocation");
      this.lblLocation.Name = "lblLocation";
      this.lblLocation.TabStop = true;

      // cbLocations
      resources.ApplyResources(this.cbLocations, "cbLocations");
      this.cbLocations.BindedControl = null;
      this.cbLocations.Connection = null;
      this.helpTopicProvider.SetHelpFile(this.cbLocations, "");
      this.helpTopicProvider.SetHelpTopic(this.cbLocations, "");
      this.cbLocations.ListTrl = null;
      this.cbLocations.Name = "cbLocations";
      this.cbLocations.ObjectName = "";
      this.cbLocations.ObjectChanged += new System.EventHandler(this.cbLocations_ObjectChanged);

      // edtComment
      resources.ApplyResources(this.edtComment, "edtComment");
      this.helpTopicProvider.SetHelpFile(this.edtComment, "");
      this.helpTopicProvider.SetHelpTopic(this.edtComment, "");
      this.edtComment.Name = "edtComment";

      // lblComment
      this.globalImageListManager.SetGlobalImages(this.lblComment, null);
      this.helpTopicProvider.SetHelpFile(this.lblComment, "");
      this.helpTopicProvider.SetHelpTopic(this.lblComment, "");
      resources.ApplyResources(this.lblComment, "lblComment");
      this.lblComment.Name = "lblComment";
      this.lblComment.TabStop = true;

      // lblObjectSchema
      this.globalImageListManager.SetGlobalImages(this.lblObjectSchema, null);
      this.helpTopicProvider.SetHelpFile(this.lblObjectSchema, "");
      this.helpTopicProvider.SetHelpTopic(this.lblObjectSchema, "");
      resources.ApplyResources(this.lblObjectSchema, "lblObjectSchema");
      this.lblObjectSchema.Name = "lblObjectSchema";
      this.lblObjectSchema.TabStop = true;

      // lblObjectName
      this.globalImageListManager.SetGlobalImages(this.lblObjectName, null);
      this.helpTopicProvider.SetHelpFile(this.lblObjectName, "");
      this.helpTopicProvider.SetHelpTopic(this.lblObjectName, "");
      resources.ApplyResources(this.lblObjectName, "lblObjectName");
      this.lblObjectName.Name = "lblObjectName";
      this.lblObjectName.TabStop = true;

      // pnlAliasName
      this.pnlAliasName.Controls.Add(this.edtAliasName);
      this.pnlAliasName.Controls.Add(this.schemaListControl);
      this.pnlAliasName.Controls.Add(this.lblSchema);
      this.pnlAliasName.Controls.Add(this.lblName);
      resources.ApplyResources(this.pnlAliasName, "pnlAliasName");
      this.helpTopicProvider.SetHelpFile(this.pnlAliasName, "");
      this.helpTopicProvider.SetHelpTopic(this.pnlAliasName, "");
      this.pnlAliasName.Name = "pnlAliasName";
      this.pnlAliasName.TabStop = true;

      // edtAliasName
      resources.ApplyResources(this.edtAliasName, "edtAliasName");
      this.helpTopicProvider.SetHelpFile(this.edtAliasName, "");
      this.helpTopicProvider.SetHelpTopic(this.edtAliasName, "");
      this.edtAliasName.Name = "edtAliasName";

      // lblSchema
      this.globalImageListManager.SetGlobalImages(this.lblSchema, null);
      this.helpTopicProvider.SetHelpFile(this.lblSchema, "");
      this.helpTopicProvider.SetHelpTopic(this.lblSchema, "");
      resources.ApplyResources(this.lblSchema, "lblSchema");
      this.lblSchema.Name = "lblSchema";
      this.lblSchema.TabStop = true;

      // schemaListControl
      resources.ApplyResources(this.schemaListControl, "schemaListControl");
      this.schemaListControl.BindedControl = null;
      this.schemaListControl.Connection = null;
      this.helpTopicProvider.SetHelpFile(this.schemaListControl, "");
      this.helpTopicProvider.SetHelpTopic(this.schemaListControl, "");
      this.schemaListControl.Name = "schemaListControl";
      this.schemaListControl.SchemaName = "";
      this.schemaListControl.ShowSystemSchemas = true;

      // lblName
      this.globalImageListManager.SetGlobalImages(this.lblName, null);
      this.helpTopicProvider.SetHelpFile(this.lblName, "");
      this.helpTopicProvider.SetHelpTopic(this.lblName, "");
      resources.ApplyResources(this.lblName, "lblName");
      this.lblName.Name = "lblName";
      this.lblName.TabStop = true;

      // AliasZOSEditorForm
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.pageProperties);
      this.DatabaseObject = "";
      this.helpTopicProvider.SetHelpFile(this, "");
      this.helpTopicProvider.SetHelpTopic(this, "");
      this.KeepMarqueeBar = true;
      this.Name = "AliasZOSEditorForm";
      this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.pageProperties});
      this.ShowSqlPage = true;
      this.TopPanel = this.pnlAliasName;
      this.Controls.SetChildIndex(this.pageProperties, 0);
      this.pageProperties.ResumeLayout(false);
      this.pnlDetail.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.grpboxBaseObject)).EndInit();
      this.grpboxBaseObject.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.edtComment.Properties)).EndInit();
      this.pnlAliasName.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.edtAliasName.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);

    }
  }
  #endregion
}
