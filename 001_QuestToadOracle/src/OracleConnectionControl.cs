/*
 * Shows and edits the Oracle connection settings held in an OracleConnectMediator. These are the
 * login, password, connect mode, schema and explain plan table, plus either a client connection
 * (an Oracle home and a TNS or LDAP alias) or a direct one (host, port, and SID or service name).
 * RefreshUI copies the mediator into the editors while their change handlers are detached; the
 * handlers then write each edit back to that same mediator and raise OnChange. Oracle homes come
 * from two home lists and are kept only when an oci.dll is present; the selected home decides
 * where tnsnames.ora, sqlnet.ora and ldap.ora are searched to fill the server list. RefreshUI,
 * directly or through InitUI, must run before the event handlers or SaveChanges, because they all
 * read the mediator field it sets.
 */
using System;
using System.Drawing;
using System.Collections;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using System.Data;
using System.Security.Cryptography;
using System.Text.RegularExpressions;


using Quest.Toad.ConnectionManager;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.Exceptions;
using Quest.Toad.Gui;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Util;
using Quest.Toad.Oracle.Proxy;
using Quest.Toad.Properties;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Quest.Toad.SupportBundle;
using Quest.Toad.Map;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;
using System.Collections.Generic;
using Microsoft.SqlServer.Server;
using System.Runtime.CompilerServices;

namespace Quest.Toad.Oracle
{
  /// <summary>
  /// Connection panel for Oracle. The base panel supplies OnChange, the tool tip and help
  /// providers; this class keeps the editors and the mediator in step in both directions.
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(false)]
  public sealed class OracleConnectionControl : BaseConnectionPropertiesPanel
  {
    #region declaration
    /// <summary>
    /// Text shown in place of a home whose name is empty, used by both the drop-down drawing and
    /// the closed-box display text of cmbOracleHomes.
    /// </summary>
    string instantClient = Global.GetString("Oracle Instant Client");

    private DevExpress.XtraEditors.TextEdit editCtrlLogin;
    private DevExpress.XtraEditors.TextEdit editCtrlPassword;
    private ConnectionFormStyle displayStyle;
    private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditConnectionType;
    private DevExpress.XtraEditors.ComboBoxEdit cmbOracleHomes;
    private DevExpress.XtraTab.XtraTabControl xtraTabControlConnectionType;
    private DevExpress.XtraTab.XtraTabPage xtraTabPageOracleClient;
    private DevExpress.XtraTab.XtraTabPage xtraTabPageDirect;
    private DevExpress.XtraEditors.TextEdit editCtrlSid;
    private SimpleButton sbtnTnsNamesEditor;
    private SimpleButton sbtnSqlNetEditor;
    /// <summary>
    /// Live mediator being edited; set by every RefreshUI call and updated in place by the
    /// EditValueChanged handlers below.
    /// </summary>
    private OracleConnectMediator connectMediator = null;
    /// <summary>
    /// Valid homes found by the last RefreshHomesUI call; null until then, and an empty list makes
    /// RefreshUI force the Direct tab and disable the client tab.
    /// </summary>
    private ArrayList toadOracleHomes = null;
    /// <summary>
    /// True once the password should be taken from this panel on save; SetCredentials also sets it
    /// when a stored password exists but is not shown, so an empty box keeps that stored password.
    /// </summary>
    private bool passwordModified = false;
    /// <summary>
    /// Index 0 of comboBoxEditConnectionType, the Default entry added by InitUI; AssignConnectType
    /// uses it as a case label.
    /// </summary>
    private const int CheckMarkEnabled = 0;
    /// <summary>
    /// Index 1 of comboBoxEditConnectionType, the SYSDBA entry; InitUI, SetCredentials and
    /// AssignConnectType must agree on this order.
    /// </summary>
    private const int CheckMarkDisabled = 1;
    private DevExpress.XtraEditors.ComboBoxEdit cmbServers;
    private DevExpress.XtraEditors.ComboBoxEdit cbxSchema;
    private Quest.Toad.Controls.ToadSpinEdit toadSpinEditPort;
    private DevExpress.XtraEditors.TextEdit directConnectServers;
    private DevExpress.XtraEditors.ComboBoxEdit edtExplainPlanTable;
    private ToadLabel toadLabelDefaultOdbcDriver;
    private OracleOdbcDriversCombo odbcDriversCombo1;
    private DevExpress.XtraTab.XtraTabControl xtraTabControlAdvanced;
    private DevExpress.XtraTab.XtraTabPage xtraTabPageLogin;
    private DevExpress.XtraTab.XtraTabPage xtraTabPageOdbc;
    private DevExpress.XtraEditors.GroupControl groupControlODBCDriver;
    private ToadLabel toadLabelODBCDriver;
    private DevExpress.XtraLayout.LayoutControl layoutControl1;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
    private DevExpress.XtraLayout.LayoutControlItem lciCmbServers;
    private DevExpress.XtraLayout.LayoutControlItem lciDirectConnectServers;
    private DevExpress.XtraLayout.LayoutControl layoutControl2;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
    private DevExpress.XtraLayout.LayoutControl layoutControl3;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
    private DevExpress.XtraEditors.CheckEdit radSid;
    private DevExpress.XtraEditors.CheckEdit radServiceName;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem14;

    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;
    #endregion
    /// <summary>
    /// Schema the mediator held when InitUI ran; AssignSchema compares against it so that re-saving
    /// the starting schema is not flagged as typed by the user.
    /// </summary>
    private string initialSchema = String.Empty;


    #region constructor
    public OracleConnectionControl()
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
      // The ODBC driver tab only exists in the analysts application; elsewhere it is removed from
      // the tab control entirely, not just hidden.
      bool isAnalystsApp = MapValidation.IsAnalystsApp();
      odbcDriversCombo1.Visible = isAnalystsApp;
      if(!isAnalystsApp)
        xtraTabControlAdvanced.TabPages.Remove(xtraTabPageOdbc);
      AddRefreshButtonImage();
    }

    /// <summary>
    /// Gives the third cmbServers button its image; that button is the one
    /// cmbServers_Properties_ButtonClick treats as the refresh button by its index 2.
    /// </summary>
    private void AddRefreshButtonImage()
    {
      // Guard so a resource set with fewer buttons does not throw on the index.
      if(cmbServers.Properties.Buttons.Count > 2)
      {
        cmbServers.Properties.Buttons[2].Image = Global.ImageList.Images[12]; // refreshIcon
      }
    }
    #endregion
    protected override void OnLoad(EventArgs e)
    {
      // Runtime-only setup; skipped in the designer so the designer does not add a default schema
      // item or change the edit style.
      if(!DesignMode)
      {
        editCtrlPassword.Properties.PasswordChar = '●';

        // Makes item 0 of the schema list the database-default marker, which RefreshUI selects
        // when the mediator has no schema and AssignSchema turns back into an empty Database.
        cbxSchema.Properties.Items.Add(ConnectMediator.DatabaseDefault);

        this.SuspendLayout();
        // Lets the user type a server alias that is not in the list, not only pick one.
        this.cmbServers.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
        this.ResumeLayout();
      }

      base.OnLoad(e);
    }

    #region Dispose
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Only managed disposal releases the designer container; the finalizer path goes straight to
      // the base.
      if(disposing)
      {
        if(components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }
    #endregion

    #region Windows Form Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OracleConnectionControl));
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
      this.editCtrlLogin = new DevExpress.XtraEditors.TextEdit();
      this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
      this.cmbServers = new DevExpress.XtraEditors.ComboBoxEdit();
      this.directConnectServers = new DevExpress.XtraEditors.TextEdit();
      this.xtraTabControlConnectionType = new DevExpress.XtraTab.XtraTabControl();
      this.xtraTabPageOracleClient = new DevExpress.XtraTab.XtraTabPage();
      this.layoutControl2 = new DevExpress.XtraLayout.LayoutControl();
      this.cmbOracleHomes = new DevExpress.XtraEditors.ComboBoxEdit();
      this.sbtnSqlNetEditor = new DevExpress.XtraEditors.SimpleButton();
      this.sbtnTnsNamesEditor = new DevExpress.XtraEditors.SimpleButton();
      this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
      this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
      this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
      this.xtraTabPageDirect = new DevExpress.XtraTab.XtraTabPage();
      this.layoutControl3 = new DevExpress.XtraLayout.LayoutControl();
      this.radSid = new DevExpress.XtraEditors.CheckEdit();
      this.radServiceName = new DevExpress.XtraEditors.CheckEdit();
      this.toadSpinEditPort = new Quest.Toad.Controls.ToadSpinEdit();
      this.editCtrlSid = new DevExpress.XtraEditors.TextEdit();
      this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
      this.layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
      this.edtExplainPlanTable = new DevExpress.XtraEditors.ComboBoxEdit();
      this.editCtrlPassword = new DevExpress.XtraEditors.TextEdit();
      this.cbxSchema = new DevExpress.XtraEditors.ComboBoxEdit();
      this.comboBoxEditConnectionType = new DevExpress.XtraEditors.ComboBoxEdit();
      this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
      this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
      this.lciCmbServers = new DevExpress.XtraLayout.LayoutControlItem();
      this.lciDirectConnectServers = new DevExpress.XtraLayout.LayoutControlItem();
      this.toadLabelDefaultOdbcDriver = new Quest.Toad.Controls.ToadLabel();
      this.odbcDriversCombo1 = new Quest.Toad.Oracle.OracleOdbcDriversCombo();
      this.xtraTabControlAdvanced = new DevExpress.XtraTab.XtraTabControl();
      this.xtraTabPageLogin = new DevExpress.XtraTab.XtraTabPage();
      this.xtraTabPageOdbc = new DevExpress.XtraTab.XtraTabPage();
      this.groupControlODBCDriver = new DevExpress.XtraEditors.GroupControl();
      this.toadLabelODBCDriver = new Quest.Toad.Controls.ToadLabel();
      ((System.ComponentModel.ISupportInitialize)(this.editCtrlLogin.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
      this.layoutControl1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.cmbServers.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.directConnectServers.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.xtraTabControlConnectionType)).BeginInit();
      this.xtraTabControlConnectionType.SuspendLayout();
      this.xtraTabPageOracleClient.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControl2)).BeginInit();
      this.layoutControl2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.cmbOracleHomes.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
      this.xtraTabPageDirect.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControl3)).BeginInit();
      this.layoutControl3.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.radSid.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.radServiceName.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.toadSpinEditPort.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.editCtrlSid.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edtExplainPlanTable.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.editCtrlPassword.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbxSchema.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditConnectionType.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lciCmbServers)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lciDirectConnectServers)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.odbcDriversCombo1.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.xtraTabControlAdvanced)).BeginInit();
      this.xtraTabControlAdvanced.SuspendLayout();
      this.xtraTabPageLogin.SuspendLayout();
      this.xtraTabPageOdbc.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.groupControlODBCDriver)).BeginInit();
      this.groupControlODBCDriver.SuspendLayout();
      this.SuspendLayout();
      // 
      // editCtrlLogin
      // 
      resources.ApplyResources(this.editCtrlLogin, "editCtrlLogin");
      this.helpTopicProvider.SetHelpFile(this.editCtrlLogin, resources.GetString("editCtrlLogin.HelpFile"));
      this.helpTopicProvider.SetHelpTopic(this.editCtrlLogin, resources.GetString("editCtrlLogin.HelpTopic"));
      this.editCtrlLogin.Name = "editCtrlLogin";
      this.editCtrlLogin.StyleController = this.layoutControl1;
      this.editCtrlLogin.ToolTipController = this.toolTip;
      this.editCtrlLogin.EditValueChanged += new System.EventHandler(this.editCtrlLogin_EditValueChanged);
      // 
      // layoutControl1
      // 
      this.layoutControl1.Controls.Add(this.cmbServers);
      this.layoutControl1.Controls.Add(this.directConnectServers);
      this.layoutControl1.Controls.Add(this.xtraTabControlConnectionType);
      this.layoutControl1.Controls.Add(this.editCtrlLogin);
      this.layoutControl1.Controls.Add(this.edtExplainPlanTable);
      this.layoutControl1.Controls.Add(this.editCtrlPassword);
      this.layoutControl1.Controls.Add(this.cbxSchema);
      this.layoutControl1.Controls.Add(this.comboBoxEditConnectionType);
      resources.ApplyResources(this.layoutControl1, "layoutControl1");
      this.globalImageListManager.SetGlobalImages(this.layoutControl1, null);
      this.helpTopicProvider.SetHelpFile(this.layoutControl1, resources.GetString("layoutControl1.HelpFile"));
      this.helpTopicProvider.SetHelpTopic(this.layoutControl1, resources.GetString("layoutControl1.HelpTopic"));
      this.layoutControl1.Name = "layoutControl1";
      this.layoutControl1.Root = this.layoutControlGroup1;
      // 
      // cmbServers
      // 
      resources.ApplyResources(this.cmbServers, "cmbServers");
      this.helpTopicProvider.SetHelpFile(this.cmbServers, resources.GetString("cmbServers.HelpFile"));
      this.helpTopicProvider.SetHelpTopic(this.cmbServers, resources.GetString("cmbServers.HelpTopic"));
      this.cmbServers.Name = "cmbServers";
      this.cmbServers.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbServers.Properties.Buttons")))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbServers.Properties.Buttons1"))), resources.GetString("cmbServers.Properties.Buttons2"), ((int)(resources.GetObject("cmbServers.Properties.Buttons3"))), ((bool)(resources.GetObject("cmbServers.Properties.Buttons4"))), ((bool)(resources.GetObject("cmbServers.Properties.Buttons5"))), ((bool)(resources.GetObject("cmbServers.Properties.Buttons6"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("cmbServers.Properties.Buttons7"))), ((System.Drawing.Image)(resources.GetObject("cmbServers.Properties.Buttons8"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, resources.GetString("cmbServers.Properties.Buttons9"), resources.GetObject("cmbServers.Properties.Buttons10"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("cmbServers.Properties.Buttons11"))), ((bool)(resources.GetObject("cmbServers.Properties.Buttons12")))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbServers.Properties.Buttons13"))), resources.GetString("cmbServers.Properties.Buttons14"), ((int)(resources.GetObject("cmbServers.Properties.Buttons15"))), ((bool)(resources.GetObject("cmbServers.Properties.Buttons16"))), ((bool)(resources.GetObject("cmbServers.Properties.Buttons17"))), ((bool)(resources.GetObject("cmbServers.Properties.Buttons18"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("cmbServers.Properties.Buttons19"))), ((System.Drawing.Image)(resources.GetObject("cmbServers.Properties.Buttons20"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject6, resources.GetString("cmbServers.Properties.Buttons21"), resources.GetObject("cmbServers.Properties.Buttons22"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("cmbServers.Properties.Buttons23"))), ((bool)(resources.GetObject("cmbServers.Properties.Buttons24"))))});
      this.cmbServers.Properties.Sorted = true;
      this.cmbServers.Properties.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.cmbServers_Properties_ButtonClick);
      this.cmbServers.StyleController = this.layoutControl1;
      this.cmbServers.ToolTipController = this.toolTip;
      this.cmbServers.EditValueChanged += new System.EventHandler(this.cmbServers_EditValueChanged);
      // 
      // directConnectServers
      // 
      resources.ApplyResources(this.directConnectServers, "directConnectServers");
      this.helpTopicProvider.SetHelpFile(this.directConnectServers, resources.GetString("directConnectServers.HelpFile"));
      this.helpTopicProvider.SetHelpTopic(this.directConnectServers, resources.GetString("directConnectServers.HelpTopic"));
      this.directConnectServers.Name = "directConnectServers";
      this.directConnectServers.StyleController = this.layoutControl1;
      this.directConnectServers.ToolTipController = this.toolTip;
      this.directConnectServers.EditValueChanged += new System.EventHandler(this.cmbServers_EditValueChanged);
      // 
      // xtraTabControlConnectionType
      // 
      resources.ApplyResources(this.xtraTabControlConnectionType, "xtraTabControlConnectionType");
      this.globalImageListManager.SetGlobalImages(this.xtraTabControlConnectionType, null);
      this.helpTopicProvider.SetHelpFile(this.xtraTabControlConnectionType, resources.GetString("xtraTabControlConnectionType.HelpFile"));
      this.helpTopicProvider.SetHelpTopic(this.xtraTabControlConnectionType, resources.GetString("xtraTabControlConnectionType.HelpTopic"));
      this.xtraTabControlConnectionType.Name = "xtraTabControlConnectionType";
      this.xtraTabControlConnectionType.SelectedTabPage = this.xtraTabPageOracleClient;
      this.xtraTabControlConnectionType.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPageOracleClient,
            this.xtraTabPageDirect});
      this.xtraTabControlConnectionType.TabStop = false;
      this.xtraTabControlConnectionType.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.xtraTabControlConnectionType_SelectedPageChanged);
      // 
      // xtraTabPageOracleClient
      // 
      this.xtraTabPageOracleClient.Controls.Add(this.layoutControl2);
      this.helpTopicProvider.SetHelpFile(this.xtraTabPageOracleClient, resources.GetString("xtraTabPageOracleClient.HelpFile"));
      this.helpTopicProvider.SetHelpTopic(this.xtraTabPageOracleClient, resources.GetString("xtraTabPageOracleClient.HelpTopic"));
      this.xtraTabPageOracleClient.Name = "xtraTabPageOracleClient";
      resources.ApplyResources(this.xtraTabPageOracleClient, "xtraTabPageOracleClient");
      // 
      // layoutControl2
      // 
      this.layoutControl2.Controls.Add(this.cmbOracleHomes);
      this.layoutControl2.Controls.Add(this.sbtnSqlNetEditor);
      this.layoutControl2.Controls.Add(this.sbtnTnsNamesEditor);
      resources.ApplyResources(this.layoutControl2, "layoutControl2");
      this.globalImageListManager.SetGlobalImages(this.layoutControl2, null);
      this.helpTopicProvider.SetHelpFile(this.layoutControl2, resources.GetString("layoutControl2.HelpFile"));
      this.helpTopicProvider.SetHelpTopic(this.layoutControl2, resources.GetString("layoutControl2.HelpTopic"));
      this.layoutControl2.Name = "layoutControl2";
      this.layoutControl2.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(824, 73, 250, 350);
      this.layoutControl2.Root = this.layoutControlGroup2;
      // 
      // cmbOracleHomes
      // 
      resources.ApplyResources(this.cmbOracleHomes, "cmbOracleHomes");
      this.helpTopicProvider.SetHelpFile(this.cmbOracleHomes, resources.GetString("cmbOracleHomes.HelpFile"));
      this.helpTopicProvider.SetHelpTopic(this.cmbOracleHomes, resources.GetString("cmbOracleHomes.HelpTopic"));
      this.cmbOracleHomes.Name = "cmbOracleHomes";
      this.cmbOracleHomes.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbOracleHomes.Properties.Buttons"))))});
      this.cmbOracleHomes.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      this.cmbOracleHomes.StyleController = this.layoutControl2;
      this.cmbOracleHomes.ToolTipController = this.toolTip;
      this.cmbOracleHomes.EditValueChanged += new System.EventHandler(this.cmbOracleHomes_EditValueChanged);
      // 
      // sbtnSqlNetEditor
      // 
      resources.ApplyResources(this.sbtnSqlNetEditor, "sbtnSqlNetEditor");
      this.globalImageListManager.SetGlobalImages(this.sbtnSqlNetEditor, null);
      this.helpTopicProvider.SetHelpFile(this.sbtnSqlNetEditor, resources.GetString("sbtnSqlNetEditor.HelpFile"));
      this.helpTopicProvider.SetHelpTopic(this.sbtnSqlNetEditor, resources.GetString("sbtnSqlNetEditor.HelpTopic"));
      this.sbtnSqlNetEditor.Name = "sbtnSqlNetEditor";
      this.sbtnSqlNetEditor.StyleController = this.layoutControl2;
      this.sbtnSqlNetEditor.Click += new System.EventHandler(this.sbtnSqlNetEditor_Click);
      // 
      // sbtnTnsNamesEditor
      // 
      resources.ApplyResources(this.sbtnTnsNamesEditor, "sbtnTnsNamesEditor");
      this.globalImageListManager.SetGlobalImages(this.sbtnTnsNamesEditor, null);
      this.helpTopicProvider.SetHelpFile(this.sbtnTnsNamesEditor, resources.GetString("sbtnTnsNamesEditor.HelpFile"));
      this.helpTopicProvider.SetHelpTopic(this.sbtnTnsNamesEditor, resources.GetString("sbtnTnsNamesEditor.HelpTopic"));
      this.sbtnTnsNamesEditor.Name = "sbtnTnsNamesEditor";
      this.sbtnTnsNamesEditor.StyleController = this.layoutControl2;
      this.sbtnTnsNamesEditor.Click += new System.EventHandler(this.sbtnTnsNamesEditor_Click);
      // 
      // layoutControlGroup2
      // 
      this.layoutControlGroup2.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
      this.layoutControlGroup2.GroupBordersVisible = false;
      this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem7,
            this.layoutControlItem8,
            this.layoutControlItem9,
            this.emptySpaceItem1});
      this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
      this.layoutControlGroup2.Name = "Root";
      this.layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.layoutControlGroup2.Size = new System.Drawing.Size(284, 81);
      this.layoutControlGroup2.TextVisible = false;
      // 
      // layoutControlItem7
      // 
      this.layoutControlItem7.Control = this.cmbOracleHomes;
      this.globalImageListManager.SetGlobalImages(this.layoutControlItem7, null);
      this.layoutControlItem7.Location = new System.Drawing.Point(0, 0);
      this.layoutControlItem7.Name = "layoutControlItem7";
      this.layoutControlItem7.Size = new System.Drawing.Size(284, 24);
      resources.ApplyResources(this.layoutControlItem7, "layoutControlItem7");
      this.layoutControlItem7.TextSize = new System.Drawing.Size(70, 13);
      // 
      // layoutControlItem8
      // 
      this.layoutControlItem8.Control = this.sbtnTnsNamesEditor;
      this.globalImageListManager.SetGlobalImages(this.layoutControlItem8, null);
      this.layoutControlItem8.Location = new System.Drawing.Point(70, 24);
      this.layoutControlItem8.Name = "layoutControlItem8";
      this.layoutControlItem8.Size = new System.Drawing.Size(214, 26);
      this.layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem8.TextVisible = false;
      // 
      // layoutControlItem9
      // 
      this.layoutControlItem9.Control = this.sbtnSqlNetEditor;
      this.globalImageListManager.SetGlobalImages(this.layoutControlItem9, null);
      this.layoutControlItem9.Location = new System.Drawing.Point(70, 50);
      this.layoutControlItem9.Name = "layoutControlItem9";
      this.layoutControlItem9.Size = new System.Drawing.Size(214, 31);
      this.layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem9.TextVisible = false;
      // 
      // emptySpaceItem1
      // 
      this.emptySpaceItem1.AllowHotTrack = false;
      this.globalImageListManager.SetGlobalImages(this.emptySpaceItem1, null);
      this.emptySpaceItem1.Location = new System.Drawing.Point(0, 24);
      this.emptySpaceItem1.Name = "emptySpaceItem1";
      this.emptySpaceItem1.Size = new System.Drawing.Size(70, 57);
      this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
      // 
      // xtraTabPageDirect
      // 
      this.xtraTabPageDirect.Controls.Add(this.layoutControl3);
      this.helpTopicProvider.SetHelpFile(this.xtraTabPageDirect, resources.GetString("xtraTabPageDirect.HelpFile"));
      this.helpTopicProvider.SetHelpTopic(this.xtraTabPageDirect, resources.GetString("xtraTabPageDirect.HelpTopic"));
      this.xtraTabPageDirect.Name = "xtraTabPageDirect";
      resources.ApplyResources(this.xtraTabPageDirect, "xtraTabPageDirect");
      // 
      // layoutControl3
      // 
      this.layoutControl3.Controls.Add(this.radSid);
      this.layoutControl3.Controls.Add(this.radServiceName);
      this.layoutControl3.Controls.Add(this.toadSpinEditPort);
      this.layoutControl3.Controls.Add(this.editCtrlSid);
      resources.ApplyResources(this.layoutControl3, "layoutControl3");
      this.globalImageListManager.SetGlobalImages(this.layoutControl3, null);
      this.helpTopicProvider.SetHelpFile(this.layoutControl3, resources.GetString("layoutControl3.HelpFile"));
      this.helpTopicProvider.SetHelpTopic(this.layoutControl3, resources.GetString("layoutControl3.HelpTopic"));
      this.layoutControl3.Name = "layoutControl3";
      this.layoutControl3.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(830, 144, 250, 350);
      this.layoutControl3.Root = this.layoutControlGroup3;
      // 
      // radSid
      // 
      resources.ApplyResources(this.radSid, "radSid");
      this.helpTopicProvider.SetHelpFile(this.radSid, resources.GetString("radSid.HelpFile"));
      this.helpTopicProvider.SetHelpTopic(this.radSid, resources.GetString("radSid.HelpTopic"));
      this.radSid.Name = "radSid";
      this.radSid.Properties.Caption = resources.GetString("radSid.Properties.Caption");
      this.radSid.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
      this.radSid.Properties.RadioGroupIndex = 1;
      this.radSid.StyleController = this.layoutControl3;
      this.radSid.CheckedChanged += new System.EventHandler(this.radSid_CheckedChanged);
      // 
      // radServiceName
      // 
      this.helpTopicProvider.SetHelpFile(this.radServiceName, resources.GetString("radServiceName.HelpFile"));
      this.helpTopicProvider.SetHelpTopic(this.radServiceName, resources.GetString("radServiceName.HelpTopic"));
      resources.ApplyResources(this.radServiceName, "radServiceName");
      this.radServiceName.Name = "radServiceName";
      this.radServiceName.Properties.Caption = resources.GetString("radServiceName.Properties.Caption");
      this.radServiceName.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
      this.radServiceName.Properties.RadioGroupIndex = 1;
      this.radServiceName.StyleController = this.layoutControl3;
      this.radServiceName.TabStop = false;
      // 
      // toadSpinEditPort
      // 
      resources.ApplyResources(this.toadSpinEditPort, "toadSpinEditPort");
      this.helpTopicProvider.SetHelpFile(this.toadSpinEditPort, resources.GetString("toadSpinEditPort.HelpFile"));
      this.helpTopicProvider.SetHelpTopic(this.toadSpinEditPort, resources.GetString("toadSpinEditPort.HelpTopic"));
      this.toadSpinEditPort.Name = "toadSpinEditPort";
      this.toadSpinEditPort.Properties.Appearance.Options.UseTextOptions = true;
      this.toadSpinEditPort.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.toadSpinEditPort.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
      this.toadSpinEditPort.Properties.IsFloatValue = false;
      this.toadSpinEditPort.Properties.Mask.EditMask = resources.GetString("toadSpinEditPort.Properties.Mask.EditMask");
      this.toadSpinEditPort.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("toadSpinEditPort.Properties.Mask.MaskType")));
      this.toadSpinEditPort.SelectAllOnFocus = true;
      this.toadSpinEditPort.StyleController = this.layoutControl3;
      this.toadSpinEditPort.ToolTipController = this.toolTip;
      this.toadSpinEditPort.EditValueChanged += new System.EventHandler(this.toadSpinEditPort_EditValueChanged);
      // 
      // editCtrlSid
      // 
      resources.ApplyResources(this.editCtrlSid, "editCtrlSid");
      this.helpTopicProvider.SetHelpFile(this.editCtrlSid, resources.GetString("editCtrlSid.HelpFile"));
      this.helpTopicProvider.SetHelpTopic(this.editCtrlSid, resources.GetString("editCtrlSid.HelpTopic"));
      this.editCtrlSid.Name = "editCtrlSid";
      this.editCtrlSid.StyleController = this.layoutControl3;
      this.editCtrlSid.ToolTipController = this.toolTip;
      this.editCtrlSid.EditValueChanged += new System.EventHandler(this.cmbServers_EditValueChanged);
      // 
      // layoutControlGroup3
      // 
      this.layoutControlGroup3.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
      this.layoutControlGroup3.GroupBordersVisible = false;
      this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem12,
            this.layoutControlItem11,
            this.layoutControlItem13,
            this.layoutControlItem14});
      this.layoutControlGroup3.Location = new System.Drawing.Point(0, 0);
      this.layoutControlGroup3.Name = "Root";
      this.layoutControlGroup3.Size = new System.Drawing.Size(284, 81);
      this.layoutControlGroup3.TextVisible = false;
      // 
      // layoutControlItem12
      // 
      this.layoutControlItem12.Control = this.toadSpinEditPort;
      this.globalImageListManager.SetGlobalImages(this.layoutControlItem12, null);
      this.layoutControlItem12.Location = new System.Drawing.Point(0, 27);
      this.layoutControlItem12.Name = "layoutControlItem12";
      this.layoutControlItem12.Size = new System.Drawing.Size(264, 34);
      resources.ApplyResources(this.layoutControlItem12, "layoutControlItem12");
      this.layoutControlItem12.TextSize = new System.Drawing.Size(24, 13);
      // 
      // layoutControlItem11
      // 
      this.layoutControlItem11.Control = this.editCtrlSid;
      this.globalImageListManager.SetGlobalImages(this.layoutControlItem11, null);
      this.layoutControlItem11.Location = new System.Drawing.Point(155, 0);
      this.layoutControlItem11.MaxSize = new System.Drawing.Size(0, 27);
      this.layoutControlItem11.MinSize = new System.Drawing.Size(54, 27);
      this.layoutControlItem11.Name = "layoutControlItem11";
      this.layoutControlItem11.Size = new System.Drawing.Size(109, 27);
      this.layoutControlItem11.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem11.TextVisible = false;
      // 
      // layoutControlItem13
      // 
      this.layoutControlItem13.Control = this.radServiceName;
      this.globalImageListManager.SetGlobalImages(this.layoutControlItem13, null);
      this.layoutControlItem13.Location = new System.Drawing.Point(0, 0);
      this.layoutControlItem13.Name = "layoutControlItem13";
      this.layoutControlItem13.Size = new System.Drawing.Size(102, 27);
      this.layoutControlItem13.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem13.TextVisible = false;
      // 
      // layoutControlItem14
      // 
      this.layoutControlItem14.Control = this.radSid;
      this.globalImageListManager.SetGlobalImages(this.layoutControlItem14, null);
      this.layoutControlItem14.Location = new System.Drawing.Point(102, 0);
      this.layoutControlItem14.Name = "layoutControlItem14";
      this.layoutControlItem14.Size = new System.Drawing.Size(53, 27);
      this.layoutControlItem14.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem14.TextVisible = false;
      // 
      // edtExplainPlanTable
      // 
      resources.ApplyResources(this.edtExplainPlanTable, "edtExplainPlanTable");
      this.helpTopicProvider.SetHelpFile(this.edtExplainPlanTable, resources.GetString("edtExplainPlanTable.HelpFile"));
      this.helpTopicProvider.SetHelpTopic(this.edtExplainPlanTable, resources.GetString("edtExplainPlanTable.HelpTopic"));
      this.edtExplainPlanTable.Name = "edtExplainPlanTable";
      this.edtExplainPlanTable.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
      this.edtExplainPlanTable.StyleController = this.layoutControl1;
      this.edtExplainPlanTable.ToolTipController = this.toolTip;
      this.edtExplainPlanTable.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.edtExplainPlanTable_ButtonClick);
      this.edtExplainPlanTable.EditValueChanged += new System.EventHandler(this.edtExplainPlanTable_EditValueChanged);
      // 
      // editCtrlPassword
      // 
      resources.ApplyResources(this.editCtrlPassword, "editCtrlPassword");
      this.helpTopicProvider.SetHelpFile(this.editCtrlPassword, resources.GetString("editCtrlPassword.HelpFile"));
      this.helpTopicProvider.SetHelpTopic(this.editCtrlPassword, resources.GetString("editCtrlPassword.HelpTopic"));
      this.editCtrlPassword.Name = "editCtrlPassword";
      this.editCtrlPassword.StyleController = this.layoutControl1;
      this.editCtrlPassword.ToolTipController = this.toolTip;
      this.editCtrlPassword.EditValueChanged += new System.EventHandler(this.editCtrlPassword_EditValueChanged);
      // 
      // cbxSchema
      // 
      resources.ApplyResources(this.cbxSchema, "cbxSchema");
      this.helpTopicProvider.SetHelpFile(this.cbxSchema, resources.GetString("cbxSchema.HelpFile"));
      this.helpTopicProvider.SetHelpTopic(this.cbxSchema, resources.GetString("cbxSchema.HelpTopic"));
      this.cbxSchema.Name = "cbxSchema";
      this.cbxSchema.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxSchema.Properties.Buttons")))),
            new DevExpress.XtraEditors.Controls.EditorButton()});
      this.cbxSchema.StyleController = this.layoutControl1;
      this.cbxSchema.ToolTipController = this.toolTip;
      this.cbxSchema.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.cbxSchema_ButtonClick);
      this.cbxSchema.EditValueChanged += new System.EventHandler(this.cbxSchema_EditValueChanged);
      // 
      // comboBoxEditConnectionType
      // 
      resources.ApplyResources(this.comboBoxEditConnectionType, "comboBoxEditConnectionType");
      this.helpTopicProvider.SetHelpFile(this.comboBoxEditConnectionType, resources.GetString("comboBoxEditConnectionType.HelpFile"));
      this.helpTopicProvider.SetHelpTopic(this.comboBoxEditConnectionType, resources.GetString("comboBoxEditConnectionType.HelpTopic"));
      this.comboBoxEditConnectionType.Name = "comboBoxEditConnectionType";
      this.comboBoxEditConnectionType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEditConnectionType.Properties.Buttons"))))});
      this.comboBoxEditConnectionType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      this.comboBoxEditConnectionType.StyleController = this.layoutControl1;
      this.comboBoxEditConnectionType.ToolTipController = this.toolTip;
      this.comboBoxEditConnectionType.EditValueChanged += new System.EventHandler(this.comboBoxEditConnectionType_EditValueChanged);
      // 
      // layoutControlGroup1
      // 
      this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
      this.layoutControlGroup1.GroupBordersVisible = false;
      this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutControlItem5,
            this.layoutControlItem6,
            this.lciCmbServers,
            this.lciDirectConnectServers});
      this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
      this.layoutControlGroup1.Name = "layoutControlGroup1";
      this.layoutControlGroup1.Size = new System.Drawing.Size(314, 301);
      this.layoutControlGroup1.TextVisible = false;
      // 
      // layoutControlItem1
      // 
      this.layoutControlItem1.Control = this.xtraTabControlConnectionType;
      this.globalImageListManager.SetGlobalImages(this.layoutControlItem1, null);
      this.layoutControlItem1.Location = new System.Drawing.Point(0, 144);
      this.layoutControlItem1.Name = "layoutControlItem1";
      this.layoutControlItem1.Size = new System.Drawing.Size(294, 113);
      this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem1.TextVisible = false;
      // 
      // layoutControlItem2
      // 
      this.layoutControlItem2.Control = this.edtExplainPlanTable;
      this.globalImageListManager.SetGlobalImages(this.layoutControlItem2, null);
      this.layoutControlItem2.Location = new System.Drawing.Point(0, 257);
      this.layoutControlItem2.Name = "layoutControlItem2";
      this.layoutControlItem2.Size = new System.Drawing.Size(294, 24);
      resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
      this.layoutControlItem2.TextSize = new System.Drawing.Size(88, 13);
      // 
      // layoutControlItem3
      // 
      this.layoutControlItem3.Control = this.cbxSchema;
      this.globalImageListManager.SetGlobalImages(this.layoutControlItem3, null);
      this.layoutControlItem3.Location = new System.Drawing.Point(0, 120);
      this.layoutControlItem3.Name = "layoutControlItem3";
      this.layoutControlItem3.Size = new System.Drawing.Size(294, 24);
      resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
      this.layoutControlItem3.TextSize = new System.Drawing.Size(88, 13);
      // 
      // layoutControlItem4
      // 
      this.layoutControlItem4.Control = this.comboBoxEditConnectionType;
      this.globalImageListManager.SetGlobalImages(this.layoutControlItem4, null);
      this.layoutControlItem4.Location = new System.Drawing.Point(0, 96);
      this.layoutControlItem4.Name = "layoutControlItem4";
      this.layoutControlItem4.Size = new System.Drawing.Size(294, 24);
      resources.ApplyResources(this.layoutControlItem4, "layoutControlItem4");
      this.layoutControlItem4.TextSize = new System.Drawing.Size(88, 13);
      // 
      // layoutControlItem5
      // 
      this.layoutControlItem5.Control = this.editCtrlPassword;
      this.globalImageListManager.SetGlobalImages(this.layoutControlItem5, null);
      this.layoutControlItem5.Location = new System.Drawing.Point(0, 72);
      this.layoutControlItem5.Name = "layoutControlItem5";
      this.layoutControlItem5.Size = new System.Drawing.Size(294, 24);
      resources.ApplyResources(this.layoutControlItem5, "layoutControlItem5");
      this.layoutControlItem5.TextSize = new System.Drawing.Size(88, 13);
      // 
      // layoutControlItem6
      // 
      this.layoutControlItem6.Control = this.editCtrlLogin;
      this.globalImageListManager.SetGlobalImages(this.layoutControlItem6, null);
      this.layoutControlItem6.Location = new System.Drawing.Point(0, 48);
      this.layoutControlItem6.Name = "layoutControlItem6";
      this.layoutControlItem6.Size = new System.Drawing.Size(294, 24);
      resources.ApplyResources(this.layoutControlItem6, "layoutControlItem6");
      this.layoutControlItem6.TextSize = new System.Drawing.Size(88, 13);
      // 
      // lciCmbServers
      // 
      this.lciCmbServers.Control = this.cmbServers;
      this.globalImageListManager.SetGlobalImages(this.lciCmbServers, null);
      this.lciCmbServers.Location = new System.Drawing.Point(0, 24);
      this.lciCmbServers.Name = "lciCmbServers";
      this.lciCmbServers.Size = new System.Drawing.Size(294, 24);
      resources.ApplyResources(this.lciCmbServers, "lciCmbServers");
      this.lciCmbServers.TextSize = new System.Drawing.Size(88, 13);
      // 
      // lciDirectConnectServers
      // 
      this.lciDirectConnectServers.Control = this.directConnectServers;
      this.globalImageListManager.SetGlobalImages(this.lciDirectConnectServers, null);
      this.lciDirectConnectServers.Location = new System.Drawing.Point(0, 0);
      this.lciDirectConnectServers.Name = "lciDirectConnectServers";
      this.lciDirectConnectServers.Size = new System.Drawing.Size(294, 24);
      resources.ApplyResources(this.lciDirectConnectServers, "lciDirectConnectServers");
      this.lciDirectConnectServers.TextSize = new System.Drawing.Size(88, 13);
      // 
      // toadLabelDefaultOdbcDriver
      // 
      resources.ApplyResources(this.toadLabelDefaultOdbcDriver, "toadLabelDefaultOdbcDriver");
      this.helpTopicProvider.SetHelpFile(this.toadLabelDefaultOdbcDriver, resources.GetString("toadLabelDefaultOdbcDriver.HelpFile"));
      this.helpTopicProvider.SetHelpTopic(this.toadLabelDefaultOdbcDriver, resources.GetString("toadLabelDefaultOdbcDriver.HelpTopic"));
      this.toadLabelDefaultOdbcDriver.Name = "toadLabelDefaultOdbcDriver";
      // 
      // odbcDriversCombo1
      // 
      this.odbcDriversCombo1.Allow64BitODBC = true;
      resources.ApplyResources(this.odbcDriversCombo1, "odbcDriversCombo1");
      this.helpTopicProvider.SetHelpFile(this.odbcDriversCombo1, resources.GetString("odbcDriversCombo1.HelpFile"));
      this.helpTopicProvider.SetHelpTopic(this.odbcDriversCombo1, resources.GetString("odbcDriversCombo1.HelpTopic"));
      this.odbcDriversCombo1.Name = "odbcDriversCombo1";
      this.odbcDriversCombo1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("odbcDriversCombo1.Properties.Buttons"))))});
      this.odbcDriversCombo1.Properties.Items.AddRange(new object[] {
            resources.GetString("odbcDriversCombo1.Properties.Items"),
            resources.GetString("odbcDriversCombo1.Properties.Items1"),
            resources.GetString("odbcDriversCombo1.Properties.Items2"),
            resources.GetString("odbcDriversCombo1.Properties.Items3"),
            resources.GetString("odbcDriversCombo1.Properties.Items4"),
            resources.GetString("odbcDriversCombo1.Properties.Items5"),
            resources.GetString("odbcDriversCombo1.Properties.Items6"),
            resources.GetString("odbcDriversCombo1.Properties.Items7"),
            resources.GetString("odbcDriversCombo1.Properties.Items8"),
            resources.GetString("odbcDriversCombo1.Properties.Items9"),
            resources.GetString("odbcDriversCombo1.Properties.Items10"),
            resources.GetString("odbcDriversCombo1.Properties.Items11"),
            resources.GetString("odbcDriversCombo1.Properties.Items12"),
            resources.GetString("odbcDriversCombo1.Properties.Items13"),
            resources.GetString("odbcDriversCombo1.Properties.Items14"),
            resources.GetString("odbcDriversCombo1.Properties.Items15"),
            resources.GetString("odbcDriversCombo1.Properties.Items16"),
            resources.GetString("odbcDriversCombo1.Properties.Items17"),
            resources.GetString("odbcDriversCombo1.Properties.Items18"),
            resources.GetString("odbcDriversCombo1.Properties.Items19")});
      this.odbcDriversCombo1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      this.odbcDriversCombo1.SelectedIndexChanged += new System.EventHandler(this.odbcDriversCombo1_SelectedIndexChanged);
      // 
      // xtraTabControlAdvanced
      // 
      resources.ApplyResources(this.xtraTabControlAdvanced, "xtraTabControlAdvanced");
      this.globalImageListManager.SetGlobalImages(this.xtraTabControlAdvanced, null);
      this.helpTopicProvider.SetHelpFile(this.xtraTabControlAdvanced, resources.GetString("xtraTabControlAdvanced.HelpFile"));
      this.helpTopicProvider.SetHelpTopic(this.xtraTabControlAdvanced, resources.GetString("xtraTabControlAdvanced.HelpTopic"));
      this.xtraTabControlAdvanced.Name = "xtraTabControlAdvanced";
      this.xtraTabControlAdvanced.SelectedTabPage = this.xtraTabPageLogin;
      this.xtraTabControlAdvanced.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPageLogin,
            this.xtraTabPageOdbc});
      // 
      // xtraTabPageLogin
      // 
      this.xtraTabPageLogin.Controls.Add(this.layoutControl1);
      this.helpTopicProvider.SetHelpFile(this.xtraTabPageLogin, resources.GetString("xtraTabPageLogin.HelpFile"));
      this.helpTopicProvider.SetHelpTopic(this.xtraTabPageLogin, resources.GetString("xtraTabPageLogin.HelpTopic"));
      this.xtraTabPageLogin.Name = "xtraTabPageLogin";
      resources.ApplyResources(this.xtraTabPageLogin, "xtraTabPageLogin");
      // 
      // xtraTabPageOdbc
      // 
      this.xtraTabPageOdbc.Controls.Add(this.groupControlODBCDriver);
      this.helpTopicProvider.SetHelpFile(this.xtraTabPageOdbc, resources.GetString("xtraTabPageOdbc.HelpFile"));
      this.helpTopicProvider.SetHelpTopic(this.xtraTabPageOdbc, resources.GetString("xtraTabPageOdbc.HelpTopic"));
      this.xtraTabPageOdbc.Name = "xtraTabPageOdbc";
      resources.ApplyResources(this.xtraTabPageOdbc, "xtraTabPageOdbc");
      // 
      // groupControlODBCDriver
      // 
      resources.ApplyResources(this.groupControlODBCDriver, "groupControlODBCDriver");
      this.groupControlODBCDriver.Controls.Add(this.toadLabelODBCDriver);
      this.groupControlODBCDriver.Controls.Add(this.odbcDriversCombo1);
      this.groupControlODBCDriver.Controls.Add(this.toadLabelDefaultOdbcDriver);
      this.helpTopicProvider.SetHelpFile(this.groupControlODBCDriver, resources.GetString("groupControlODBCDriver.HelpFile"));
      this.helpTopicProvider.SetHelpTopic(this.groupControlODBCDriver, resources.GetString("groupControlODBCDriver.HelpTopic"));
      this.groupControlODBCDriver.Name = "groupControlODBCDriver";
      // 
      // toadLabelODBCDriver
      // 
      resources.ApplyResources(this.toadLabelODBCDriver, "toadLabelODBCDriver");
      this.helpTopicProvider.SetHelpFile(this.toadLabelODBCDriver, resources.GetString("toadLabelODBCDriver.HelpFile"));
      this.helpTopicProvider.SetHelpTopic(this.toadLabelODBCDriver, resources.GetString("toadLabelODBCDriver.HelpTopic"));
      this.toadLabelODBCDriver.Name = "toadLabelODBCDriver";
      // 
      // OracleConnectionControl
      // 
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this.xtraTabControlAdvanced);
      this.helpTopicProvider.SetHelpFile(this, resources.GetString("$this.HelpFile"));
      this.helpTopicProvider.SetHelpTopic(this, resources.GetString("$this.HelpTopic"));
      this.Name = "OracleConnectionControl";
      ((System.ComponentModel.ISupportInitialize)(this.editCtrlLogin.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
      this.layoutControl1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.cmbServers.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.directConnectServers.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.xtraTabControlConnectionType)).EndInit();
      this.xtraTabControlConnectionType.ResumeLayout(false);
      this.xtraTabPageOracleClient.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.layoutControl2)).EndInit();
      this.layoutControl2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.cmbOracleHomes.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
      this.xtraTabPageDirect.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.layoutControl3)).EndInit();
      this.layoutControl3.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.radSid.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.radServiceName.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.toadSpinEditPort.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.editCtrlSid.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edtExplainPlanTable.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.editCtrlPassword.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbxSchema.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditConnectionType.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lciCmbServers)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lciDirectConnectServers)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.odbcDriversCombo1.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.xtraTabControlAdvanced)).EndInit();
      this.xtraTabControlAdvanced.ResumeLayout(false);
      this.xtraTabPageLogin.ResumeLayout(false);
      this.xtraTabPageOdbc.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.groupControlODBCDriver)).EndInit();
      this.groupControlODBCDriver.ResumeLayout(false);
      this.groupControlODBCDriver.PerformLayout();
      this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// SID and service name share one radio group, so a change of the SID radio is handled like a
    /// tab change: the connection type is rederived and the whole panel refreshed.
    /// </summary>
    private void radSid_CheckedChanged(object sender, EventArgs e)
    {
      xtraTabControlConnectionType_SelectedPageChanged(sender, e);
    }

    /// <summary>
    /// First-time setup: fills the connect-mode list in the fixed order Default, SYSDBA, SYSOPER,
    /// then refreshes from the mediator. The schema is recorded only after RefreshUI, and only when
    /// non-empty, so initialSchema stays empty for a new connection.
    /// </summary>
    public override void InitUI(ConnectMediator connectOptions, ConnectionFormStyle displayStyle)
    {
      this.displayStyle = displayStyle;
      comboBoxEditConnectionType.Properties.Items.Clear();
      comboBoxEditConnectionType.Properties.Items.Add(Global.GetString("Default"));
      comboBoxEditConnectionType.Properties.Items.Add(Global.GetString("SYSDBA"));
      comboBoxEditConnectionType.Properties.Items.Add(Global.GetString("SYSOPER"));
      RefreshUI(connectOptions);
      if(!String.IsNullOrEmpty(connectOptions.Database))
        initialSchema = connectOptions.Database;
    }

    /// <summary>
    /// Stores the new form style before the refresh, because SetCredentials reads displayStyle to
    /// decide whether to show the saved password.
    /// </summary>
    public override void RefreshUI(ConnectMediator connectOptions, ConnectionFormStyle displayStyle)
    {
      this.displayStyle = displayStyle;
      RefreshUI(connectOptions);
    }

    #region overrides
    /// <summary>
    /// Loads every editor from the mediator. Handlers that would write back into the mediator are
    /// detached while values are set and reattached afterwards, so the refresh itself raises no
    /// OnChange and does not recurse.
    /// </summary>
    public override void RefreshUI(ConnectMediator connectOptions)
    {
      this.SuspendLayout();
      // All later code in this class uses this field; a mediator that is not an
      // OracleConnectMediator leaves it null.
      connectMediator = connectOptions as OracleConnectMediator;

      cmbServers.EditValueChanged -= new System.EventHandler(this.cmbServers_EditValueChanged);
      directConnectServers.EditValueChanged -= new System.EventHandler(this.cmbServers_EditValueChanged);
      editCtrlSid.EditValueChanged -= new System.EventHandler(this.cmbServers_EditValueChanged);
      // Port and SID are set while the server and SID handlers are detached, so they do not reach
      // AssignSid during the refresh.
      toadSpinEditPort.Value = connectMediator.Port;
      editCtrlSid.Text = connectMediator.Sid;

      // Also fills the homes and server lists; it returns false when no home with an oci.dll was
      // found.
      bool toadOracleHomeConfigured =  RefreshHomesUI(connectMediator);
      // A saved client connection cannot be shown without a home, so it is switched to a SID
      // direct connection in the mediator itself.
      if(!toadOracleHomeConfigured && connectMediator.ConnectionType == OracleConnectionType.Client)
        connectMediator.ConnectionType = OracleConnectionType.Direct;

      // An empty explain plan table is displayed as the database-default marker; SaveChanges skips
      // that marker when writing back.
      if(string.IsNullOrEmpty(connectMediator.ExplainPlanTable))
      {
        edtExplainPlanTable.Text = ConnectMediator.DatabaseDefault;
      }
      else
      {
        edtExplainPlanTable.Text = connectMediator.ExplainPlanTable;
      }

      // Detached so that setting SelectedTabPage or radSid below does not call
      // xtraTabControlConnectionType_SelectedPageChanged, which would call RefreshUI again and
      // recurse (and, from radSid while the TNS tab is still shown, turn the connection back into a TNS one).
      xtraTabControlConnectionType.SelectedPageChanged -= new DevExpress.XtraTab.TabPageChangedEventHandler(this.xtraTabControlConnectionType_SelectedPageChanged);
      radSid.CheckedChanged -= new System.EventHandler(this.radSid_CheckedChanged);
      // Client connections show the alias combo; the other two types share the direct page and the
      // free-text server box.
      if(connectMediator.ConnectionType == OracleConnectionType.Client)
      {
        DebugLogging.Debug("ORACLE_HOME", "Oracle connection dialog set to use Oracle client");

        xtraTabControlConnectionType.SelectedTabPage = xtraTabPageOracleClient;
        // Both captions are set together so either label reads correctly whichever item is later
        // made visible.
        lciDirectConnectServers.Text = lciCmbServers.Text = Global.GetString("&Database name:");
        lciDirectConnectServers.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        lciCmbServers.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;

        if(string.IsNullOrEmpty(connectMediator.HostName))
        {
          cmbServers.Text = connectMediator.HostNameDefault;
        }
        else
        {
          // Looks up the saved host case-insensitively so a stored name like "orcl" selects the
          // list item "ORCL" instead of being typed as new text.
          int selectedIndex = -1;
          foreach(string item in cmbServers.Properties.Items)
          {
            if(item.Equals(connectMediator.HostName, StringComparison.OrdinalIgnoreCase))
            {
              selectedIndex = cmbServers.Properties.Items.IndexOf(item);
              break;
            }
          }
          if(selectedIndex > -1)
          {
            cmbServers.SelectedIndex = selectedIndex;
          }
          else
          {
            // Host not among the aliases: it is kept as typed text, which the Standard edit style
            // allows.
            cmbServers.Text = connectMediator.HostName;
          }
        }
      }
      else
      {
        lciDirectConnectServers.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
        lciCmbServers.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        DebugLogging.Debug("ORACLE_HOME", "Oracle connection dialog set to Direct connect");

        // Direct means SID and anything else reaching this branch means service name; radSid
        // events are detached, so this does not trigger a refresh.
        if(connectMediator.ConnectionType == OracleConnectionType.Direct)
          radSid.Checked = true;
        else
          radServiceName.Checked = true;

        xtraTabControlConnectionType.SelectedTabPage = xtraTabPageDirect;
        lciDirectConnectServers.Text = lciCmbServers.Text = Global.GetString("&Server:");
        // The client tab stays clickable only when a home exists; otherwise switching to it would
        // have no home to list aliases from.
        xtraTabPageOracleClient.PageEnabled = toadOracleHomeConfigured;

        if(string.IsNullOrEmpty(connectMediator.HostName))
        {
          directConnectServers.Text = connectMediator.HostNameDefault;
        }
        else
        {
          directConnectServers.Text = connectMediator.HostName;
        }
      }
      xtraTabControlConnectionType.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.xtraTabControlConnectionType_SelectedPageChanged);
      radSid.CheckedChanged += new System.EventHandler(this.radSid_CheckedChanged);

      cmbServers.EditValueChanged += new System.EventHandler(this.cmbServers_EditValueChanged);
      directConnectServers.EditValueChanged += new System.EventHandler(this.cmbServers_EditValueChanged);
      editCtrlSid.EditValueChanged += new System.EventHandler(this.cmbServers_EditValueChanged);

      // Login, password and connect mode are loaded by SetCredentials, which detaches its own
      // handlers.
      SetCredentials();
      if(string.IsNullOrEmpty(connectMediator.Database))
      {
        // Selects the database-default marker that OnLoad adds as item 0.
        cbxSchema.SelectedIndex = 0;
      }
      else
      {
        cbxSchema.Text = connectMediator.Database;
      }

      this.ResumeLayout();

      // When only credentials are edited, focus goes to the password box inside the login layout.
      if(displayStyle == ConnectionFormStyle.EditCredentialsOnly)
      {
        this.ActiveControl = layoutControl1;
        layoutControl1.ActiveControl = editCtrlPassword;
      }

      // The ODBC combo gets the mediator and the bitness of the chosen home so it can offer
      // matching drivers.
      if(MapValidation.IsAnalystsApp())
      {
        OracleConnectMediator mediator = connectOptions as OracleConnectMediator;
        odbcDriversCombo1.ConnectOptions = connectOptions;
        
        if(mediator != null)
          odbcDriversCombo1.Allow64BitODBC = mediator.Is64Bit;
      }

      // disable the Oracle client tab if no valid Oracle homes were found
      if(toadOracleHomes != null && toadOracleHomes.Count <= 0)
      {
        // Runs after the handlers are reattached, so when the homes list is empty this can raise
        // SelectedPageChanged and a further refresh.
        xtraTabControlConnectionType.SelectedTabPage = xtraTabPageDirect;
        xtraTabPageOracleClient.PageEnabled = false;
      }
    }
    #endregion
    #region helper methods

    /// <summary>
    /// Rebuilds the homes combo and, through PopulateServerList, the server list. It picks the home
    /// to select, records its bitness in the mediator, and shows the TNS-only server buttons for
    /// client connections. Returns false, leaving the combos untouched, when no valid home exists.
    /// </summary>
    private bool RefreshHomesUI(OracleConnectMediator connectMediator)
    {
      toadOracleHomes = ConvertOracleHomes();

      // Any failure reading the count is treated like an empty list.
      try
      {
        if(toadOracleHomes.Count == 0)
        {
          return false;
        }
      }
      catch
      {
        return false;
      }

      ToadOracleHome defaultHome = ConnectionHome(toadOracleHomes, connectMediator);
      if(!string.IsNullOrEmpty(defaultHome.Name))
      {
        DebugLogging.Debug("ORACLE_HOME", "Default Home set to {0} located at {1}", defaultHome.Name, defaultHome.Path);
      }
      else
      {
        DebugLogging.Debug("ORACLE_HOME", "No valid Oracle home found");
      }
      // Detached so that selecting the default item below does not run
      // cmbOracleHomes_EditValueChanged, which would call back into this method.
      cmbOracleHomes.EditValueChanged -= new System.EventHandler(this.cmbOracleHomes_EditValueChanged);
      cmbOracleHomes.Properties.Items.Clear();
      cmbOracleHomes.Properties.Items.AddRange(toadOracleHomes);
      cmbOracleHomes.SelectedItem = defaultHome;

      cmbOracleHomes.EditValueChanged += new System.EventHandler(this.cmbOracleHomes_EditValueChanged);
      cmbOracleHomes.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(cmbOracleHomes_CustomDisplayText);
      cmbOracleHomes.DrawItem += new ListBoxDrawItemEventHandler(cmbOracleHomes_DrawItem);
      // A null selection counts as 32-bit.
      connectMediator.Is64Bit = (defaultHome != null && defaultHome.Is64Bit);
      if(connectMediator.ConnectionType == OracleConnectionType.Client)
      {
        DebugLogging.Debug("ORACLE_HOME", "Connection window focues to Client");
        // Buttons 0 and 1 are the drop-down and the ellipsis that opens the configuration
        // assistant; the ellipsis works only when both of its files exist in the selected home.
        cmbServers.Properties.Buttons[0].Visible = true;
        cmbServers.Properties.Buttons[1].Visible = true;
        cmbServers.Properties.Buttons[1].Enabled = DatabaseConfigurationAssistantExists(cmbOracleHomes.SelectedItem as ToadOracleHome);
      }
      else
      {
        DebugLogging.Debug("ORACLE_HOME", "Connection window focues to Direct Connect");
        cmbServers.Properties.Buttons[0].Visible = false;
        cmbServers.Properties.Buttons[1].Visible = false;
      }

      // Repopulating the server list clears the typed host, so RefreshUI sets the host only after
      // this call returns.
      PopulateServerList(defaultHome);
      sbtnSqlNetEditor.Enabled = SqlnetExists(defaultHome);

      if(MapValidation.IsAnalystsApp())
      {
        odbcDriversCombo1.ConnectOptions = connectMediator;
        odbcDriversCombo1.Allow64BitODBC = connectMediator.Is64Bit;
      }
      
      return true;
    }

    /// <summary>
    /// Owner-draws each home in the drop-down so a home with an empty name reads as the instant
    /// client label; e.Handled stops the default drawing from painting over it.
    /// </summary>
    private void cmbOracleHomes_DrawItem(object sender, ListBoxDrawItemEventArgs e)
    {
      string text = cmbOracleHomes.Properties.Items[e.Index].ToString();
      if(String.IsNullOrEmpty(text))
        text = instantClient;

      Rectangle rect = new Rectangle(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, e.Bounds.Height);

      // Only the exact Selected state gets the highlight colours; combined states fall through to
      // the normal background.
      if(e.State == DrawItemState.Selected)
      {
        e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);
        e.Graphics.DrawString(text, e.Appearance.Font, SystemBrushes.HighlightText, rect);
      }
      else
      {
        e.Appearance.DrawBackground(e.Graphics, null, e.Bounds);
        e.Graphics.DrawString(text, e.Appearance.Font, e.Appearance.GetForeBrush(e.Cache), rect); 
      }
      e.Handled = true;
    }

    /// <summary>
    /// Same substitution as DrawItem, for the text shown in the closed combo.
    /// </summary>
    private void cmbOracleHomes_CustomDisplayText(object sender, DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e)
    {
      ToadOracleHome toadHome = e.Value as ToadOracleHome;
      if(toadHome != null && String.IsNullOrEmpty(toadHome.Name))
        e.DisplayText = instantClient;
    }

    /// <summary>
    /// Clears the alias list and the typed text, adds the sorted and de-duplicated tnsnames.ora
    /// aliases when that file is found, then appends LDAP aliases. The first item ends up selected
    /// when the list is not empty.
    /// </summary>
    private void PopulateServerList(ToadOracleHome selectedHome)
    {
      cmbServers.Properties.Items.Clear();
      cmbServers.Text = String.Empty;
      bool tnsNamesExists = TnsNamesExists(selectedHome);
      sbtnTnsNamesEditor.Enabled = tnsNamesExists;
      if(tnsNamesExists)
        cmbServers.Properties.Items.AddRange(ServerList(selectedHome));

      string ldapAdminPath = getLDAPPathFromTNS_ADMIN(selectedHome);
      string sqlnetfilepath = SqlnetFilePath(selectedHome);

      // LDAP aliases are appended after the TNS aliases, and the combo is Sorted, so the display
      // order is alphabetical across both sources.
      addLDAPAliasesIfAvailable(selectedHome.Is64Bit, selectedHome.Path, ldapAdminPath, sqlnetfilepath);

      if(cmbServers.Properties.Items.Count > 0)
      {
        cmbServers.SelectedIndex = 0;
      }
    }

    /// <summary>
    /// Keeps the first copy of each alias in its original order; HashSet.Add returns false for
    /// repeats, which RemoveAll drops. Example: A, B, A gives A, B. The comparison is
    /// case-sensitive.
    /// </summary>
    private ICollection RemoveDuplicate(string[] aliases)
    {
      List<string> uniqueAliases = new List<string>();
      uniqueAliases.AddRange(aliases);
      var exists = new HashSet<string>();
      uniqueAliases.RemoveAll(     x => !exists.Add(x));
      return uniqueAliases;
    }

    /// <summary>
    /// Asks OraLdap for aliases using the home path, the sqlnet.ora path and the ldap.ora path; any
    /// exception is swallowed, so the list simply has no LDAP entries.
    /// </summary>
    private void addLDAPAliasesIfAvailable(bool is64Bit, string oraclePath, string ldapPath, string sqlnetPath)
    {
      try
      {
        string[] ldapaliaslist = OraLdap.Instance.GetLDAPAliasList(oraclePath, sqlnetPath, ldapPath);
        if(ldapaliaslist != null)
        {
          cmbServers.Properties.Items.AddRange(RemoveDuplicate(ldapaliaslist));
        }
      }
      catch { }
    }

    /// <summary>
    /// Collects homes from two sources, OraConnection.Homes and Oracle64Homes. An
    /// InvalidOperationException while enumerating the first source skips only that source, and an
    /// exception for a single home skips only that home. The same name can appear from both
    /// sources; ConnectionHome tells them apart by bitness.
    /// </summary>
    private static ArrayList ConvertOracleHomes()
    {
      ArrayList toadHomes = new ArrayList();
      try
      {
        foreach(Devart.Data.Oracle.OracleHome oracleHome in OraConnection.Homes)
        {
          try
          {
            ToadOracleHome toadHome = new ToadOracleHome(oracleHome);
            DebugLogging.Debug("ORACLE_HOME", "Found Home {0} located at {1}", toadHome.Name, toadHome.Path);

            if(ValidHome(toadHome))
            {
              toadHomes.Add(toadHome);
              DebugLogging.Debug("ORACLE_HOME", "Home {0} is added as valid home, located at {1}", toadHome.Name, toadHome.Path);
            }
          }
          catch { }
        }
      }
      catch(InvalidOperationException) { }

      foreach(Devart.Data.Oracle.OracleHome oracleHome in Oracle64Homes.GetOracleHomes())
      {
        try
        {
          ToadOracleHome toadHome = new ToadOracleHome(oracleHome);

          if(ValidHome(toadHome))
          {
            toadHomes.Add(toadHome);
            DebugLogging.Debug("ORACLE_HOME", "Home {0} is added as valid home, located at {1}", toadHome.Name, toadHome.Path);
          }
        }
        catch { }
      }

      return toadHomes;
    }

    /// <summary>
    /// A home counts as usable when oci.dll sits either directly in its path or in its bin folder.
    /// </summary>
    private static bool ValidHome(ToadOracleHome toadHome)
    {
      string ociPath = System.IO.Path.Combine(toadHome.Path, "oci.dll");
      DebugLogging.Debug("ORACLE_HOME", "Start search for OCI.dll for Home {0} ", toadHome.Name);

      string ociLocation = string.Empty;
      if(System.IO.File.Exists(ociPath))
      {
        ociLocation = ociPath;
        DebugLogging.Debug("ORACLE_HOME", "OCI.dll for Home {0} found in location {1}", toadHome.Name, ociPath);
      }
      else
      {
        ociPath = System.IO.Path.Combine(toadHome.Path, "bin");
        ociPath = System.IO.Path.Combine(ociPath, "oci.dll");
        if(System.IO.File.Exists(ociPath))
        {
          ociLocation = ociPath;
          DebugLogging.Debug("ORACLE_HOME", "OCI.dll for Home {0} found in location {1}", toadHome.Name, ociPath);
        }
      }

      if(string.IsNullOrEmpty(ociLocation))
        DebugLogging.Debug("ORACLE_HOME", "Can't resolve oci.dll for Home {0} ", toadHome.Name);

      return !String.IsNullOrEmpty(ociLocation);
    }

    /// <summary>
    /// Chooses the home to select. A home matching the mediator's saved Home name and bitness wins,
    /// then the system default home with the same name and bitness, then the first home in the
    /// list. The default comes from OraConnection.Homes, then Oracle64Homes, then the only home
    /// when exactly one exists. An exception while testing one home skips that home, and when
    /// several homes match, the last one wins.
    /// </summary>
    private static ToadOracleHome ConnectionHome(ArrayList toadOracleHomes, OracleConnectMediator connectMediator)
    {
      ToadOracleHome defaultHome = null;
      ToadOracleHome homeMatched = null;
      ToadOracleHome defaultOracleHome;
      try
      {
        defaultOracleHome = new ToadOracleHome(OraConnection.Homes.DefaultHome);
      }
      catch(InvalidOperationException)
      {
        Devart.Data.Oracle.OracleHome oracle64Home = Oracle64Homes.GetDefaultOracleHome();
        if(oracle64Home != null)
          defaultOracleHome = new ToadOracleHome(oracle64Home);
        else
          defaultOracleHome = null;
      }

      if(defaultOracleHome == null && toadOracleHomes.Count == 1)
        defaultOracleHome = (ToadOracleHome)toadOracleHomes[0];

      foreach(ToadOracleHome toadHome in toadOracleHomes)
      {
        try
        {
          if(toadHome.Home.Name == defaultOracleHome.Name && toadHome.Is64Bit == defaultOracleHome.Is64Bit)
          {
            defaultHome = toadHome;
          }
          
          if (!String.IsNullOrEmpty(connectMediator.Home))
          {
            if(connectMediator.Home == toadHome.Home.Name && connectMediator.Is64Bit == toadHome.Is64Bit)
            {
              homeMatched = toadHome;
            }
          }
        }
        catch
        {
        }
      }

      ToadOracleHome selectedHome = defaultHome;
      if(homeMatched != null)
      {
        selectedHome = homeMatched;
      }

      if(selectedHome == null && toadOracleHomes.Count > 0)
        selectedHome = toadOracleHomes[0] as ToadOracleHome;

      return selectedHome;
    }

    /// <summary>
    /// Returns at least one entry; with no tnsnames.ora or no aliases in it, the result is a single
    /// empty string. PopulateServerList then selects that empty string.
    /// </summary>
    private static string[] ServerList(ToadOracleHome home)
    {
      string[] serverNames = null;
      if(TnsNamesExists(home))
        serverNames = GetDatabases(home);
      if(serverNames == null)
        serverNames = new string[] { "" };
      return serverNames;
    }

    /// <summary>
    /// Looks for fileName in the directory where tnsnames.ora was found, not by searching for
    /// fileName itself. SqlnetExists is therefore true only when sqlnet.ora sits beside the
    /// tnsnames.ora that was chosen.
    /// </summary>
    private static bool OraFileExists(ToadOracleHome oracleHome, string fileName)
    {
      if(oracleHome != null)
      {
        string instantClientPath = OracleInstantClientPath(oracleHome);
        if(!String.IsNullOrEmpty(instantClientPath))
        {
          return File.Exists(string.Concat(instantClientPath, "\\", fileName));
        }
      }
      return false;
    }

    private static bool SqlnetExists(ToadOracleHome oracleHome)
    {
      return OraFileExists(oracleHome, "sqlnet.ora");
    }

    private static bool TnsNamesExists(ToadOracleHome oracleHome)
    {
      return OraFileExists(oracleHome, "tnsnames.ora");
    }

    /// <summary>
    /// Returns the first directory that contains fileName, searched in this order: TNS_ADMIN for
    /// the process, then for the user, then for the machine, then the TNS path stored for the home,
    /// then the home's network\admin folder. Returns null when none holds the file. The last result
    /// keeps a trailing backslash, which Path.Combine handles.
    /// </summary>
    private static string OraFilePath(ToadOracleHome oracleHome, string fileName)
    {
      string tns_admin = getTNS_ADMINForProcess();
      if(!string.IsNullOrEmpty(tns_admin) && File.Exists(tns_admin + "\\" + fileName))
      {
        return tns_admin;
      }
      tns_admin = getTNS_ADMINForUser();
      if(!string.IsNullOrEmpty(tns_admin) && File.Exists(tns_admin + "\\" + fileName))
      {
        return tns_admin;
      }
      tns_admin = getTNS_ADMINForMachine();
      if(!string.IsNullOrEmpty(tns_admin) && File.Exists(tns_admin + "\\" + fileName))
      {
        return tns_admin;
      }
      tns_admin = getTNS_ADMINFromRegistry(oracleHome);
      if(!string.IsNullOrEmpty(tns_admin) && File.Exists(tns_admin + "\\" + fileName))
      {
        return tns_admin;
      }
      string oracleHomeDir = oracleHome.Path + "\\network\\admin\\";
      if(System.IO.File.Exists(oracleHomeDir + fileName))
      {
        return oracleHomeDir;
      }
      return null;
    }
    /// <summary>
    /// Full sqlnet.ora path from the same search order, or null.
    /// </summary>
    private static string SqlnetFilePath(ToadOracleHome oracleHome)
    {
      string fileLocation = OraFilePath(oracleHome, "sqlnet.ora");
      if(!String.IsNullOrEmpty(fileLocation))
        return System.IO.Path.Combine(fileLocation, "sqlnet.ora");

      return null;
    }

    /// <summary>
    /// Full tnsnames.ora path from the same search order, or null; GetDatabases and the TNS editor
    /// button both use it.
    /// </summary>
    public static string TnsNamesFilePath(ToadOracleHome oracleHome)
    {
      string fileLocation = OraFilePath(oracleHome, "tnsnames.ora");
      if(!String.IsNullOrEmpty(fileLocation))
        return System.IO.Path.Combine(fileLocation, "tnsnames.ora");

      return null;
    }

    private static bool IsOracleInstantClient(ToadOracleHome oracleHome)
    {
      bool oracleInstantClient = false;
      string oraclePath = OracleInstantClientPath(oracleHome);

      if(!String.IsNullOrEmpty(oraclePath))
      {
        oraclePath = Path.Combine(oraclePath, "oraociei10.dll");
        oracleInstantClient = File.Exists(oraclePath);
      }

      return oracleInstantClient;
    }

    private static string getTNS_ADMINForProcess()
    {
      return Environment.GetEnvironmentVariable("TNS_ADMIN");
    }

    private static string getTNS_ADMINForUser()
    {
      return Environment.GetEnvironmentVariable("TNS_ADMIN", EnvironmentVariableTarget.User);
    }

    private static string getTNS_ADMINForMachine()
    {
      return Environment.GetEnvironmentVariable("TNS_ADMIN", EnvironmentVariableTarget.Machine);
    }

    private static string getTNS_ADMINFromRegistry(ToadOracleHome oracleHome)
    {
      return Oracle64Homes.GetTnsPath(oracleHome.Home);
    }

    /// <summary>
    /// Same order as OraFilePath, except that each TNS_ADMIN or registry directory must hold both
    /// tnsnames.ora and ldap.ora. The home fallback needs only ldap.ora. The result is a full file
    /// path, or an empty string when nothing is found.
    /// </summary>
    private static string getLDAPPathFromTNS_ADMIN(ToadOracleHome oracleHome)
    {
      string path = getTNS_ADMINForProcess();
      string ldapFileName = "ldap.ora";
      string tnsnamesFileName = "tnsnames.ora";
      if(!string.IsNullOrEmpty(path) && File.Exists(path + "\\" + tnsnamesFileName) && File.Exists(path + "\\" + ldapFileName))
      {
        return path + "\\" + ldapFileName;
      }
      path = getTNS_ADMINForUser();
      if(!string.IsNullOrEmpty(path) && File.Exists(path + "\\" + tnsnamesFileName) && File.Exists(path + "\\" + ldapFileName))
      {
        return path + "\\" + ldapFileName;
      }
      path = getTNS_ADMINForMachine();
      if(!string.IsNullOrEmpty(path) && File.Exists(path + "\\" + tnsnamesFileName) && File.Exists(path + "\\" + ldapFileName))
      {
        return path + "\\" + ldapFileName;
      }
      path = getTNS_ADMINFromRegistry(oracleHome);
      if(!string.IsNullOrEmpty(path) && File.Exists(path + "\\" + tnsnamesFileName) && File.Exists(path + "\\" + ldapFileName))
      {
        return path + "\\" + ldapFileName;
      }
      if(oracleHome != null && oracleHome.Home != null && string.IsNullOrEmpty(oracleHome.Home.Path) == false)
      {
        string oracleHomeDir = Path.Combine(oracleHome.Home.Path, "network\\admin");
        if(Directory.Exists(oracleHomeDir))
        {
          string fPath = Path.Combine(oracleHomeDir,ldapFileName);
          if(File.Exists(fPath))
          {
            return fPath;
          }
        }
      }
      return string.Empty;
    }

    private static string OracleInstantClientPath(ToadOracleHome oracleHome)
    {
      return OraFilePath(oracleHome, "tnsnames.ora");
    }
    #endregion

    #region public SaveChanges
    /// <summary>
    /// Writes the editors into the given mediator, which may be the live one or a copy made for a
    /// browse connection. The host, login, schema, connect mode, connection type, port, SID, home
    /// and explain plan table are set. ODBC driver parameters are set only in the analysts
    /// application.
    /// </summary>
    public override void SaveChanges(ConnectMediator connectOptions)
    {
      OracleConnectMediator connectMediator = connectOptions as OracleConnectMediator;

      AssignHostName(connectMediator);
      if(!connectMediator.WindowsAuthentication)
      {
        // User names are stored trimmed and upper-cased in the current culture, unlike
        // editCtrlLogin_EditValueChanged, which only trims.
        string user = editCtrlLogin.Text.Trim().ToUpper(CultureInfo.CurrentCulture);
        connectMediator.UserName = user;
        connectMediator.ProxyUserName = user;
        if(passwordModified)
          connectMediator.Password = editCtrlPassword.Text.Length > 0 ? editCtrlPassword.Text : this.connectMediator.Password;
      }
      AssignSchema(connectMediator);

      AssignConnectType(connectMediator);

      // The connection type comes from the visible tab and the radio state, overriding whatever
      // AssignHostName read from the live mediator.
      if(xtraTabControlConnectionType.SelectedTabPage == xtraTabPageOracleClient)
      {
        connectMediator.ConnectionType = OracleConnectionType.Client;
      }
      else
      {
        connectMediator.ConnectionType = radServiceName.Checked ? OracleConnectionType.DirectServiceName : OracleConnectionType.Direct;
      }
      connectMediator.Port = Convert.ToInt32(toadSpinEditPort.Value);
      connectMediator.Sid = editCtrlSid.Text;

      // Cleared first so a missing selection saves no home; a non-ToadOracleHome item is saved by
      // its ToString text.
      connectMediator.Home = string.Empty;
      if(cmbOracleHomes.SelectedItem != null)
      {
        ToadOracleHome toadHome = cmbOracleHomes.SelectedItem as ToadOracleHome;
        connectMediator.Home = toadHome != null ? toadHome.Name : cmbOracleHomes.SelectedItem.ToString();
      }
      // The default marker, in any case, is not saved, so the mediator keeps its previous explain
      // plan table.
      if(String.Compare(this.edtExplainPlanTable.Text, ConnectMediator.DatabaseDefault, StringComparison.InvariantCultureIgnoreCase) != 0)
      {
        connectMediator.ExplainPlanTable = edtExplainPlanTable.Text;
      }
      if(MapValidation.IsAnalystsApp())
      {
        if(!string.IsNullOrEmpty(odbcDriversCombo1.SelectedODBCDriver))
        {
          connectOptions.ExtraParameters[Connection.ODBCDriverName] = odbcDriversCombo1.SelectedODBCDriver;

          // The 64-bit suffix parameter is kept only while the chosen driver is 64-bit and removed
          // otherwise; with no driver, only the name parameter is removed.
          if(odbcDriversCombo1.IsSelectedODBC64Bit())
          {
            connectOptions.ExtraParameters[Connection.ODBCDriver64BitSuffix] = Connection.SuffixFor64Bit;
          }
          else
          {
            connectOptions.ExtraParameters.Remove(Connection.ODBCDriver64BitSuffix);
          }
        }
        else
        {
          connectOptions.ExtraParameters.Remove(Connection.ODBCDriverName);
        }
      }
    }
    #endregion
    #region private SaveChanges
    /// <summary>
    /// Client connections take the database from the alias, so their SID is left unchanged.
    /// </summary>
    private void AssignSid(OracleConnectMediator connectMediator)
    {
      if(connectMediator.ConnectionType != OracleConnectionType.Client)
        connectMediator.Sid = editCtrlSid.Text.Trim();
    }

    /// <summary>
    /// The branch is chosen from the live mediator field while the result goes into connDetails.
    /// For direct types it also sets the radio that matches the stored type, before reading the
    /// trimmed, upper-cased server text.
    /// </summary>
    private void AssignHostName(OracleConnectMediator connDetails)
    {
      if(connectMediator.ConnectionType == OracleConnectionType.Client)
      {
        connDetails.HostName = cmbServers.Text.Trim().ToUpper(CultureInfo.CurrentCulture);
      }
      else
      {
        if(connectMediator.ConnectionType == OracleConnectionType.Direct)
          radSid.Checked = true;
        else
          radServiceName.Checked = true;
        connDetails.HostName = directConnectServers.Text.Trim().ToUpper(CultureInfo.CurrentCulture);
      }
    }

    /// <summary>
    /// Turns the default marker into an empty Database. Any other text is stored as-is and flagged
    /// as typed when it is neither a list item nor the starting schema. Example: with initialSchema
    /// "HR" and only the default item, "SCOTT" is flagged and "HR" is not. Both checks are
    /// case-sensitive.
    /// </summary>
    private void AssignSchema(OracleConnectMediator connDetails)
    {
      string schemaText = cbxSchema.Text.Trim();
      if(Global.CompareStrings(schemaText, ConnectMediator.DatabaseDefault))
      {
        connDetails.Database = String.Empty;
      }
      else
      {
        connDetails.Database = schemaText;

        connDetails.UserTypedSchema = (cbxSchema.Properties.Items.IndexOf(schemaText) <= -1) && !initialSchema.Equals(schemaText);
      }
    }

    private void AssignConnectType(OracleConnectMediator connDetails)
    {
      // The index follows InitUI's order; no selection (-1) leaves the mode unchanged.
      switch(comboBoxEditConnectionType.SelectedIndex)
      {
      case CheckMarkEnabled:
        connDetails.ConnectionMode = OracleConnectionMode.Default;
        break;
      case CheckMarkDisabled:
        connDetails.ConnectionMode = OracleConnectionMode.SysDba;
        break;
      case 2:
        connDetails.ConnectionMode = OracleConnectionMode.SysOper;
        break;
      default:
        break;
      }
    }
    #endregion
    #region support methods for connection
    private static System.Text.RegularExpressions.Regex standardName = new System.Text.RegularExpressions.Regex(@"^[A-Z][A-Z0-9_]*$");
    /// <summary>
    /// Returns every alias in a tnsnames file, including those in files named by ifile lines, which
    /// are read first through recursion. Duplicates and the original order are kept; GetDatabases
    /// sorts and de-duplicates. An ifile whose path does not exist is skipped silently.
    /// </summary>
    private static List<string> ParseTNSNames(string tnsFilePath)
    {
      List<string> tnsAliases = new List<string>(50);

      string content = File.ReadAllText(tnsFilePath);

      //find and capture the values of ifile
      const string patternIFile = @"^\s*ifile\s*=\s*(.+)$";
      // Multiline anchors ^ and $ at each line, so each line is tested on its own; IgnoreCase also
      // makes the ifile checks case-insensitive.
      const RegexOptions options = RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace;
      Regex regexIFile = new Regex(patternIFile, options);
      MatchCollection matchesIFile = regexIFile.Matches(content);
      foreach(Match match in matchesIFile)
      {
        if(match.Groups[1].Success)
        {
          string ifileValue = match.Groups[1].Value.Trim();
          if(File.Exists(ifileValue) == true)
          {
            tnsAliases.AddRange(ParseTNSNames(ifileValue));
          }
        }
      }

      //find and capture the server names
      const string patternDbName = @"^\s*([\w-.]+)(?<!ifile)\s*=";
      // An alias is a name at the start of a line followed by '='; the lookbehind rejects a name
      // ending in ifile, so ifile lines are not listed as aliases. Lines starting with '(' do not
      // match.
      Regex regexDbName = new Regex(patternDbName, options);
      matchesIFile = regexDbName.Matches(content); //reuse the existing MatchCollection
      foreach(Match match in matchesIFile)
      {
        if(match.Groups[1].Success)
        {
          tnsAliases.Add(match.Groups[1].Value);
        }
      }
      return tnsAliases;
    }

    /// <summary>
    /// Returns the aliases sorted with neighbouring duplicates removed, or null when the file has
    /// none. Example: B, A, B sorts to A, B, B; at i = 2 the second B equals its neighbour and is
    /// removed, leaving A, B.
    /// </summary>
    private static string[] GetDatabases(ToadOracleHome oracleHome)
    {
      List<string> parsedAliases = ParseTNSNames(TnsNamesFilePath(oracleHome));
      if(parsedAliases.Count == 0)
      {
        return null;
      }

      parsedAliases.Sort();
      int i = 1;
      while(i < parsedAliases.Count)
      {
        if(parsedAliases[i] == parsedAliases[i - 1])
        {
          parsedAliases.RemoveAt(i);
        }
        else
        {
          i++;
        }
      }

      string[] aliases = new string[parsedAliases.Count];
      parsedAliases.CopyTo(aliases);

      return aliases;
    }
    #endregion

    /// <summary>
    /// Loads connect mode, login and password with the login and password handlers detached, so
    /// these values neither set passwordModified nor raise OnChange.
    /// </summary>
    private void SetCredentials()
    {
      this.editCtrlLogin.EditValueChanged -= new System.EventHandler(this.editCtrlLogin_EditValueChanged);
      this.editCtrlPassword.EditValueChanged -= new System.EventHandler(this.editCtrlPassword_EditValueChanged);
      switch(connectMediator.ConnectionMode)
      {
      case OracleConnectionMode.Default:
        this.comboBoxEditConnectionType.SelectedIndex = 0;
        break;
      case OracleConnectionMode.SysDba:
        this.comboBoxEditConnectionType.SelectedIndex = 1;
        break;
      case OracleConnectionMode.SysOper:
        this.comboBoxEditConnectionType.SelectedIndex = 2;
        break;
      }

      bool winAuth = connectMediator.WindowsAuthentication;
      // The proxy user name is preferred; the true user name is shown only when no proxy is set.
      string user = string.IsNullOrEmpty(connectMediator.ProxyUserName) ? connectMediator.TrueUserName : connectMediator.ProxyUserName;

      this.editCtrlLogin.Text = (winAuth) ? String.Empty : user;
      passwordModified = false;

      // Windows authentication shows blank credentials. A saved password is shown when the
      // connection stores it or the form is Savable; otherwise the box stays empty, and an
      // existing password marks passwordModified so SaveChanges keeps it.
      if(winAuth)
      {
        this.editCtrlPassword.Text = String.Empty;
      }
      else if(connectMediator.SavePassword || displayStyle == ConnectionFormStyle.Savable)
      {
        this.editCtrlPassword.Text = connectMediator.Password;
      }
      else
      {
        editCtrlPassword.Text = String.Empty;
        if(connectMediator.Password != null && connectMediator.Password.Length > 0)
          passwordModified = true;
      }
      this.editCtrlLogin.EditValueChanged += new System.EventHandler(this.editCtrlLogin_EditValueChanged);
      this.editCtrlPassword.EditValueChanged += new System.EventHandler(this.editCtrlPassword_EditValueChanged);
    }

    /// <summary>
    /// The assistant can run only when both the launcher in bin and the netca.cl file under
    /// network\tools exist in the home; a null home gives false.
    /// </summary>
    private static bool DatabaseConfigurationAssistantExists(ToadOracleHome toadOracleHome)
    {
      if(toadOracleHome != null)
      {
        string launchPath = System.IO.Path.Combine(toadOracleHome.Path, @"bin\launch.exe");
        string netCaPath = System.IO.Path.Combine(toadOracleHome.Path, @"network\tools\netca.cl");
        return System.IO.File.Exists(launchPath) && System.IO.File.Exists(netCaPath);
      }
      return false;
    }

    /// <summary>
    /// Starts the launcher from the home's bin folder, passing the quoted tools directory and a
    /// path to netca.cl relative to that folder. Any start failure becomes an InformationException
    /// carrying the original message; a missing assistant does nothing.
    /// </summary>
    private static void OpenDatabaseConfigurationAssistant(ToadOracleHome toadOracleHome)
    {
      if(DatabaseConfigurationAssistantExists(toadOracleHome))

      {
        try
        {
          string launchExe = System.IO.Path.Combine(toadOracleHome.Path, @"bin\launch.exe");
          string args = new StringBuilder().AppendFormat(@"""{0}\network\tools\"" ..\network\tools\netca.cl", toadOracleHome.Path).ToString();
          System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo(launchExe, args);
          startInfo.WorkingDirectory = System.IO.Path.Combine(toadOracleHome.Path, "bin");
          System.Diagnostics.Process.Start(startInfo);
        }
        catch(Exception ex)
        {
          throw new InformationException(SystemIcons.Error, Global.GetString("Unable to invoke Database Configuration Assistant."), ex.Message);
        }
      }
    }

    #region events
    /// <summary>
    /// Shared by the alias combo, the direct server box and the SID box. It copies host and SID
    /// into the live mediator and raises OnChange.
    /// </summary>
    private void cmbServers_EditValueChanged(object sender, System.EventArgs e)
    {
      AssignHostName(connectMediator);
      AssignSid(connectMediator);
      OnChange(new ConnectionPanelEventArgs(this.connectMediator));
    }

    /// <summary>
    /// Keeps user and proxy user equal on every keystroke; upper-casing waits for SaveChanges.
    /// </summary>
    private void editCtrlLogin_EditValueChanged(object sender, System.EventArgs e)
    {
      connectMediator.UserName = this.editCtrlLogin.Text.Trim();
      connectMediator.ProxyUserName = this.editCtrlLogin.Text.Trim();
      OnChange(new ConnectionPanelEventArgs(this.connectMediator));
    }

    /// <summary>
    /// Any edit, even clearing the box, marks the password as taken from this panel.
    /// </summary>
    private void editCtrlPassword_EditValueChanged(object sender, System.EventArgs e)
    {
      connectMediator.Password = editCtrlPassword.Text;
      passwordModified = true;
      OnChange(new ConnectionPanelEventArgs(this.connectMediator));
    }

    private void comboBoxEditConnectionType_EditValueChanged(object sender, System.EventArgs e)
    {
      AssignConnectType(connectMediator);
      OnChange(new ConnectionPanelEventArgs(this.connectMediator));
    }

    private void cbxSchema_EditValueChanged(object sender, EventArgs e)
    {
      OnChange(new ConnectionPanelEventArgs(this.connectMediator));
    }

    /// <summary>
    /// Saves the chosen home and its bitness, then rebuilds the server list from that home, which
    /// clears the currently typed host.
    /// </summary>
    private void cmbOracleHomes_EditValueChanged(object sender, System.EventArgs e)
    {
      ToadOracleHome selected = cmbOracleHomes.SelectedItem as ToadOracleHome;
      connectMediator.Home = selected != null ? selected.Name : cmbOracleHomes.SelectedItem.ToString();
      connectMediator.Is64Bit = selected != null && selected.Is64Bit;
      RefreshHomesUI(connectMediator);
    }

    /// <summary>
    /// The connection type follows the tab, and inside the direct tab the service-name radio. A
    /// full RefreshUI then moves captions, visibility and values to the new type.
    /// </summary>
    private void xtraTabControlConnectionType_SelectedPageChanged(object sender, EventArgs e)
    {
      connectMediator.ConnectionType = 
        (xtraTabControlConnectionType.SelectedTabPage == xtraTabPageOracleClient) ? OracleConnectionType.Client : 
        (radServiceName.Checked ? OracleConnectionType.DirectServiceName : OracleConnectionType.Direct);
      
      RefreshUI(this.connectMediator);
    }

    /// <summary>
    /// Clears the LDAP alias cache in OraLdap before rebuilding, so the refresh button rereads LDAP
    /// instead of reusing old aliases.
    /// </summary>
    private void RefreshDropDownList()
    {
      // blow these out
      OraLdap.Instance.RemoveLdapAlliases();
      RefreshHomesUI(this.connectMediator);
    }

    /// <summary>
    /// The ellipsis button lists schemas from the server after a confirmation. The connection uses
    /// a copy of the mediator filled by SaveChanges, so the live settings are not changed by
    /// browsing. The result rows are appended to the existing items, with the update bracket closed
    /// in finally even if reading fails.
    /// </summary>
    private void cbxSchema_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
    {
      if(e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)
      {
        DialogResult confirmation = ConfirmationForm.Show(Confirmations.ConnectToServer,
          ConfirmationButtons.YesNo,
          Global.GetString("Toad"),
          Global.GetString("Browsing the available schemas requires making a connection.  Would you like to continue?"));

        if(confirmation != DialogResult.Yes)
          return;

        using(new Processing.Busy())
        {
          OracleConnectMediator connectMediator = ConnectMediator.CreateInstance(this.connectMediator) as OracleConnectMediator;
          SaveChanges(connectMediator);
          // Turns notifications off on the copy used for browsing.
          connectMediator.Notification = false;
          using(Quest.Toad.Db.Connection cnn = Provider.Connect(connectMediator))
          {
            Sql sql = Quest.Toad.Db.CommonSql.ListSchemas;
            string query = sql.String(cnn, false);
            IDataReader rdr = cnn.Query(query);

            try
            {
              this.cbxSchema.Properties.BeginUpdate();
              while(rdr.Read())
              {
                string schema = rdr.GetString(0);
                this.cbxSchema.Properties.Items.Add(schema);
              }
            }
            finally
            {
              this.cbxSchema.Properties.EndUpdate();
            }
          }
        }
        if(this.cbxSchema.Properties.Items.Count > 0)
        {
          this.cbxSchema.ShowPopup();
        }
      }
    }

    /// <summary>
    /// Opens the TNS editor on the selected home's tnsnames.ora, or an empty editor with no home,
    /// and rebuilds the server list afterwards so saved edits appear.
    /// </summary>
    private void sbtnTnsNamesEditor_Click(object sender, EventArgs e)
    {
      OraFileEditorForm oraFileEditorForm;
      var selectedVersion = cmbOracleHomes.SelectedItem as ToadOracleHome;
      if(selectedVersion != null)
      {
        string fileName = TnsNamesFilePath(selectedVersion);
        oraFileEditorForm = new OraFileEditorForm(OraFileEditorTypeEnum.TnsNames, fileName);
      }
      else
      {
        oraFileEditorForm = new OraFileEditorForm();
      }
      oraFileEditorForm.ShowDialog();
      oraFileEditorForm.Dispose();
      PopulateServerList(selectedVersion);
    }

    /// <summary>
    /// Opens the sqlnet.ora editor for the selected home; the server list is not rebuilt because
    /// aliases do not come from that file.
    /// </summary>
    private void sbtnSqlNetEditor_Click(object sender, EventArgs e)
    {
      OraFileEditorForm oraFileEditorForm;
      var selectedVersion = cmbOracleHomes.SelectedItem as ToadOracleHome;
      if(selectedVersion != null)
      {
        string fileName = SqlnetFilePath(selectedVersion);
        oraFileEditorForm = new OraFileEditorForm(OraFileEditorTypeEnum.SqlNet, fileName);
      }
      else
      {
        oraFileEditorForm = new OraFileEditorForm();
      }
      oraFileEditorForm.ShowDialog();
    }

    /// <summary>
    /// The ellipsis opens the configuration assistant; the button at index 2 is the refresh button
    /// that AddRefreshButtonImage sets up.
    /// </summary>
    private void cmbServers_Properties_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
    {
      if(e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)
      {
        OpenDatabaseConfigurationAssistant(cmbOracleHomes.SelectedItem as ToadOracleHome);
      }
      else if(e.Button.Index == 2)
      {
        RefreshDropDownList();
      }
    }

    /// <summary>
    /// Like the schema browse, but the explain plan dialog makes the connection; a blank result
    /// leaves the editor unchanged.
    /// </summary>
    private void edtExplainPlanTable_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
    {
      if(e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)
      {
        DialogResult confirmation = ConfirmationForm.Show(Confirmations.ConnectToServer,
          ConfirmationButtons.YesNo,
          Global.GetString("Toad"),
          Global.GetString("Browsing the available explain plan tables requires making a connection.  Would you like to continue?"));

        if(confirmation == DialogResult.Yes)
        {
          OracleConnectMediator connectMediator = ConnectMediator.CreateInstance((ConnectMediator)this.connectMediator) as OracleConnectMediator;
          SaveChanges(connectMediator);
          connectMediator.Notification = false;
          string explainTable = FindExplainPlanTableForm.GetExplainTable(connectMediator);
          if(!string.IsNullOrEmpty(explainTable))
          {
            edtExplainPlanTable.Text = explainTable;
          }
        }
      }
    }

    /// <summary>
    /// An empty value or the default marker is not written, so the mediator keeps its previous
    /// table; OnChange is raised either way.
    /// </summary>
    private void edtExplainPlanTable_EditValueChanged(object sender, System.EventArgs e)
    {
      if(!string.IsNullOrEmpty(edtExplainPlanTable.Text) && (string.Compare(ConnectMediator.DatabaseDefault, edtExplainPlanTable.Text.Trim(), StringComparison.InvariantCultureIgnoreCase) != 0))
      {
        connectMediator.ExplainPlanTable = this.edtExplainPlanTable.Text;
      }
      OnChange(new ConnectionPanelEventArgs(this.connectMediator));
    }

    /// <summary>
    /// Only signals a change; the chosen driver is read when SaveChanges runs.
    /// </summary>
    private void odbcDriversCombo1_SelectedIndexChanged(object sender, EventArgs e)
    {
      OnChange(new ConnectionPanelEventArgs(this.connectMediator));
    }

    /// <summary>
    /// Only signals a change; SaveChanges copies the port into the mediator.
    /// </summary>
    private void toadSpinEditPort_EditValueChanged(object sender, EventArgs e)
    {
      OnChange(new ConnectionPanelEventArgs(this.connectMediator));
    }
    #endregion
  }
}
