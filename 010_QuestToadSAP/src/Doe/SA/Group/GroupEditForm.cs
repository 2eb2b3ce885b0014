/*
 * Builds the editor form that collects a group name, a password with its confirmation and a
 * change-password flag, and turns them into a script that creates an SA group. Initialize fills
 * the database combo from the connection, selects the parser's schema and locks it. GetScript
 * first runs CheckForErrors into a fresh ScriptInfo. If any error is recorded it returns only
 * commented error text; otherwise it returns the SQL that SASqlBuilder generates in batch mode.
 */
using DevExpress.XtraEditors;
using Quest.Toad.Doe;
using Quest.Toad.SAP;
using Quest.Toad.SAP.Doe.Base.Controls;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.SA.Database;
using Quest.Toad.Util;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Quest.Toad.SAP.Doe.SA.Group
{
  public sealed class GroupEditForm : SybaseBaseDoeForm
  {
    private System.ComponentModel.IContainer components = (System.ComponentModel.IContainer) null;
    private Quest.Toad.Doe.Base.DoePageControl doeGeneral;
    private TextEdit teName;
    private LabelControl labelControl1;
    private TrlListComboBox dbCombo;
    private LabelControl labelControl4;
    private TextEdit teConfirmPassword;
    private TextEdit tePassword;
    private CheckEdit ceChangePassword;
    private LabelControl lPassword;

    public GroupEditForm()
    {
      this.InitializeComponent();
      this.DatabaseType = Global.GetString("Group");
    }

    /// <summary>
    /// Each failed check adds its own error, so an empty name together with mismatched passwords
    /// yields two errors, each pointing at the general page and the offending editor. Two empty
    /// password boxes compare equal and pass.
    /// </summary>
    private void CheckForErrors(ScriptInfo script)
    {
      if (string.IsNullOrEmpty(this.teName.Text))
      {
        ScriptError scriptError = new ScriptError(Global.GetString("Missing user name"), (object) Global.GetString("User name is required and cannot be blank"), (Control) this.doeGeneral, (Control) this.teName);
        script.Errors.Add(scriptError);
      }
      if (this.tePassword.Text.Equals(this.teConfirmPassword.Text))
        return;
      ScriptError scriptError1 = new ScriptError(Global.GetString("Passwords do not match"), (object) Global.GetString("Passwords must match"), (Control) this.doeGeneral, (Control) this.tePassword);
      script.Errors.Add(scriptError1);
    }

    protected override void Initialize()
    {
      base.Initialize();
      this.dbCombo.Trl = new DatabaseListTrl(this.Connection);
      // Selects the entry named after the parser's schema, then disables the combo so the user
      // cannot pick another database.
      this.dbCombo.SelectItemByName(this.Trl.Parser.Schema);
      this.dbCombo.Enabled = false;
    }

    public override ScriptInfo GetScript()
    {
      ScriptInfo scriptInfo = new ScriptInfo();
      this.CheckForErrors(scriptInfo);
      NotificationInfo notificationInfo = new NotificationInfo(Quest.Toad.Notification.ObjectActivity.ALL, this.Trl);
      // On errors the notification holds only comment lines and no SQL.
      if (scriptInfo.Errors.Count > 0)
      {
        notificationInfo.Append(Global.GetString("-- Errors encountered generating script"));
        notificationInfo.Append("\n");
        notificationInfo.Append(Global.GetString("-- Select items in the error list to the left"));
        scriptInfo.NotificationInfo.Add(notificationInfo);
        return scriptInfo;
      }
      string groupName = this.teName.Text;
      SASqlBuilder sqlBuilder = new SASqlBuilder(this.Connection);
      sqlBuilder.Batch = true;
      // The name is passed as typed. IsNullOrEmpty rejects only an empty name, so a name made of
      // spaces still reaches the builder.
      sqlBuilder.CreateSAGroup(groupName, this.tePassword.Text, this.ceChangePassword.Checked);
      notificationInfo.Append(sqlBuilder.ToString());
      scriptInfo.NotificationInfo.Add(notificationInfo);
      return scriptInfo;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (GroupEditForm));
      this.doeGeneral = new Quest.Toad.Doe.Base.DoePageControl();
      this.lPassword = new LabelControl();
      this.teConfirmPassword = new TextEdit();
      this.tePassword = new TextEdit();
      this.ceChangePassword = new CheckEdit();
      this.dbCombo = new TrlListComboBox();
      this.labelControl4 = new LabelControl();
      this.teName = new TextEdit();
      this.labelControl1 = new LabelControl();
      this.doeGeneral.SuspendLayout();
      this.teConfirmPassword.Properties.BeginInit();
      this.tePassword.Properties.BeginInit();
      this.ceChangePassword.Properties.BeginInit();
      this.dbCombo.Properties.BeginInit();
      this.teName.Properties.BeginInit();
      this.BeginInit();
      this.SuspendLayout();
      this.globalImageListManager.SetGlobalImages((System.ComponentModel.Component) this.toolTip, (string[]) null);
      this.doeGeneral.Controls.Add((Control) this.lPassword);
      this.doeGeneral.Controls.Add((Control) this.teConfirmPassword);
      this.doeGeneral.Controls.Add((Control) this.tePassword);
      this.doeGeneral.Controls.Add((Control) this.ceChangePassword);
      this.doeGeneral.Controls.Add((Control) this.dbCombo);
      this.doeGeneral.Controls.Add((Control) this.labelControl4);
      this.doeGeneral.Controls.Add((Control) this.teName);
      this.doeGeneral.Controls.Add((Control) this.labelControl1);
      this.doeGeneral.Description = (string) null;
      this.helpTopicProvider.SetHelpFile((Control) this.doeGeneral, "");
      this.helpTopicProvider.SetHelpTopic((Control) this.doeGeneral, (string) null);
      this.doeGeneral.ImageIndex = 44;
      resources.ApplyResources((object) this.doeGeneral, "doeGeneral");
      this.doeGeneral.Name = "doeGeneral";
      this.doeGeneral.ShowLabel = false;
      this.doeGeneral.ShowPage = true;
      this.helpTopicProvider.SetHelpFile((Control) this.lPassword, "");
      this.helpTopicProvider.SetHelpTopic((Control) this.lPassword, (string) null);
      resources.ApplyResources((object) this.lPassword, "lPassword");
      this.lPassword.Name = "lPassword";
      resources.ApplyResources((object) this.teConfirmPassword, "teConfirmPassword");
      this.helpTopicProvider.SetHelpFile((Control) this.teConfirmPassword, "");
      this.helpTopicProvider.SetHelpTopic((Control) this.teConfirmPassword, (string) null);
      this.teConfirmPassword.Name = "teConfirmPassword";
      this.teConfirmPassword.Properties.NullValuePrompt = resources.GetString("teConfirmPassword.Properties.NullValuePrompt");
      this.teConfirmPassword.Properties.PasswordChar = '*';
      resources.ApplyResources((object) this.tePassword, "tePassword");
      this.helpTopicProvider.SetHelpFile((Control) this.tePassword, "");
      this.helpTopicProvider.SetHelpTopic((Control) this.tePassword, (string) null);
      this.tePassword.Name = "tePassword";
      this.tePassword.Properties.NullValuePrompt = resources.GetString("tePassword.Properties.NullValuePrompt");
      this.tePassword.Properties.PasswordChar = '*';
      this.helpTopicProvider.SetHelpFile((Control) this.ceChangePassword, "");
      this.helpTopicProvider.SetHelpTopic((Control) this.ceChangePassword, (string) null);
      resources.ApplyResources((object) this.ceChangePassword, "ceChangePassword");
      this.ceChangePassword.Name = "ceChangePassword";
      this.ceChangePassword.Properties.Caption = resources.GetString("ceChangePassword.Properties.Caption");
      resources.ApplyResources((object) this.dbCombo, "dbCombo");
      this.helpTopicProvider.SetHelpFile((Control) this.dbCombo, "");
      this.helpTopicProvider.SetHelpTopic((Control) this.dbCombo, (string) null);
      this.dbCombo.Name = "dbCombo";
      this.dbCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[1]
      {
        new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines) resources.GetObject("dbCombo.Properties.Buttons"))
      });
      this.dbCombo.Trl = null;
      this.helpTopicProvider.SetHelpFile((Control) this.labelControl4, "");
      this.helpTopicProvider.SetHelpTopic((Control) this.labelControl4, (string) null);
      resources.ApplyResources((object) this.labelControl4, "labelControl4");
      this.labelControl4.Name = "labelControl4";
      resources.ApplyResources((object) this.teName, "teName");
      this.helpTopicProvider.SetHelpFile((Control) this.teName, "");
      this.helpTopicProvider.SetHelpTopic((Control) this.teName, (string) null);
      this.teName.Name = "teName";
      this.helpTopicProvider.SetHelpFile((Control) this.labelControl1, "");
      this.helpTopicProvider.SetHelpTopic((Control) this.labelControl1, (string) null);
      resources.ApplyResources((object) this.labelControl1, "labelControl1");
      this.labelControl1.Name = "labelControl1";
      resources.ApplyResources((object) this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add((Control) this.doeGeneral);
      this.helpTopicProvider.SetHelpFile((Control) this, "toad.chm");
      this.helpTopicProvider.SetHelpTopic((Control) this, "Database_Browser\\Navigate_Object_Editors.htm");
      this.Name = "UserEditForm";
      this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[1]
      {
        this.doeGeneral
      });
      this.ShowRefresh = false;
      this.ShowSqlPage = true;
      this.Controls.SetChildIndex((Control) this.doeGeneral, 0);
      this.doeGeneral.ResumeLayout(false);
      this.doeGeneral.PerformLayout();
      this.teConfirmPassword.Properties.EndInit();
      this.tePassword.Properties.EndInit();
      this.ceChangePassword.Properties.EndInit();
      this.dbCombo.Properties.EndInit();
      this.teName.Properties.EndInit();
      this.EndInit();
      this.ResumeLayout(false);
    }
  }
}
