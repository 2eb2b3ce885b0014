/*
 * Gathers the settings for a new encryption key and turns them into a SQL script. Initialize fills
 * the owner list, preselects the connected user, and on older servers forces the system password.
 * GetScript first runs CheckForErrors. If any error is found, it returns only comment lines and no
 * SQL. Otherwise it passes the form's values to AseSqlBuilder.CreateEncryptionKey and returns the
 * SQL it builds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Doe.Base.Controls;
using Quest.Toad.Notification;
using Quest.Toad.SAP.Doe.Base.Controls;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.User;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.ASE.EncryptionKey
{
  public sealed class EncryptionKeyEditForm : SybaseBaseDoeForm
  {
    private IContainer components;
    private DoePageControl doeGeneral;
    private TrlListComboBox cbOwner;
    private TextEdit teName;
    private LabelControl labelControl2;
    private LabelControl labelControl1;
    private RadioGroup rgKeyLength;
    private LabelControl labelControl3;
    /// <summary>
    /// ceSystemPassword and ceUserPassword share RadioGroupIndex 2 in InitializeComponent, so
    /// checking one unchecks the other.
    /// </summary>
    private CheckEdit ceSystemPassword;
    private CheckEdit ceUserPassword;
    private CheckEdit ceDefault;
    private LabelControl labelControl4;
    private TextEdit tePassword2;
    private TextEdit tePassword;
    private LabelControl labelControl5;
    private LabelControl labelControl6;
    private RadioGroup rgPad;
    private RadioGroup rgInitVector;
    private LabelControl labelControl7;

    /// <summary>
    /// The name is checked on every server version. The password checks run only from 15.5.0 on,
    /// and only when a user password is chosen. Both password errors can be added together: on
    /// 15.5, "abc" and "abd" are too short and do not match.
    /// </summary>
    private void CheckForErrors(ScriptInfo script)
    {
      if (string.IsNullOrEmpty(teName.Text))
        script.Errors.Add(new ScriptError(Global.GetString("Missing encryption key name"), Global.GetString("You need to enter a encryption key name"), this.doeGeneral, (Control) this.teName, null));
      if (!(this.Connection.Version >= new DatabaseVersion(15, 5, 0)))
        return;
      if (this.ceUserPassword.Checked && this.tePassword.Text.Length < 6)
        script.Errors.Add(new ScriptError(Global.GetString("Password must be at lest 6 characters long"), Global.GetString("Password must be at lest 6 characters long"), this.doeGeneral, (Control) this.tePassword, null));
      if (!this.ceUserPassword.Checked || this.tePassword.Text.Equals(this.tePassword2.Text))
        return;
      script.Errors.Add(new ScriptError(Global.GetString("Passwords must match"), Global.GetString("The passwords that you entered do not match"), this.doeGeneral, (Control) this.tePassword, null));
    }

    public EncryptionKeyEditForm()
    {
      this.InitializeComponent();
      // The label is set after InitializeComponent, so the designer code cannot overwrite it.
      this.DatabaseType = Global.GetString("Encryption Key");
    }

    protected override void Initialize()
    {
      // Assigning Trl is what fills the owner list. The loop below relies on that list already
      // being filled.
      this.cbOwner.Trl = new UserListTrl(this.Trl.Parser.Schema, this.Connection);
      CurrentUserTrl currentUser = new CurrentUserTrl(this.Trl.Parser.Schema, this.Connection);
      // Reads the first row, so the current-user query must return at least one row.
      string currentUserName = ((currentUser.Data as FastTable).Rows[0]["username"]).ToString();
      for (int index = 0; index < this.cbOwner.Properties.Items.Count; ++index)
      {
        // If no item matches the current user name, the selection is left as it was.
        if ((((DevExpress.XtraEditors.Controls.ImageComboBoxItem)this.cbOwner.Properties.Items[index]).Value as UserTrl).Name == currentUserName)
        {
          this.cbOwner.SelectedIndex = index;
          break;
        }
      }
      // Servers below 15.0.2, such as 15.0.1, cannot take a user password, so system password is
      // forced there.
      if (!(this.Connection.Version < new DatabaseVersion(15, 0, 2)))
        return;
      this.ceUserPassword.Enabled = (this.tePassword.Enabled = (this.tePassword2.Enabled = false));
      this.ceSystemPassword.Checked = true;
    }

    public override ScriptInfo GetScript()
    {
      ScriptInfo script = new ScriptInfo();
      this.CheckForErrors(script);
      // One NotificationInfo carries either the error hints or the generated SQL.
      NotificationInfo notificationInfo = new NotificationInfo(ObjectActivity.Create, this.Trl);
      if (script.Errors.Count > 0)
      {
        notificationInfo.Append(Global.GetString("-- Errors encountered generating script"));
        notificationInfo.Append("\n");
        notificationInfo.Append(Global.GetString("-- Select items in the error list to the left"));
        script.NotificationInfo.Add(notificationInfo);
        return script;
      }
      string enteredPassword = this.tePassword.Text;
      // A null password is passed when the system password option is checked.
      if (this.ceSystemPassword.Checked)
        enteredPassword = (string) null;
      AseSqlBuilder aseSqlBuilder = new AseSqlBuilder(this.Connection);
      aseSqlBuilder.Batch = true;
      int asDefault = this.ceDefault.Checked ? 1 : 0;
      string name = this.teName.Text;
      string owner = this.cbOwner.Text;
      object editValue1 = this.rgKeyLength.EditValue;
      string password = enteredPassword;
      object editValue2 = this.rgInitVector.EditValue;
      object editValue3 = this.rgPad.EditValue;
      // The radio EditValues are cast to string. They come from the resource item values set in
      // InitializeComponent.
      string keyLength = (string) editValue1;
      string initVector = (string) editValue2;
      string pad = (string) editValue3;
      // The schema from the parser is applied with Use before the key is created.
      aseSqlBuilder.Use(this.Trl.Parser.Schema).CreateEncryptionKey(asDefault != 0, name, owner, keyLength, password, initVector, pad);
      notificationInfo.Append(((object) aseSqlBuilder).ToString());
      script.NotificationInfo.Add(notificationInfo);
      return script;
    }

    /// <summary>
    /// Both password boxes are enabled only while a user password is chosen.
    /// </summary>
    private void ceUserPassword_CheckedChanged(object sender, EventArgs e) => this.tePassword2.Enabled = (this.tePassword.Enabled = this.ceUserPassword.Checked);

    /// <summary>
    /// Frees the designer container and then runs the base cleanup.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// The radio item captions and values come from resources, and so does the form layout.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new Container();
      ComponentResourceManager resources = new ComponentResourceManager(typeof (EncryptionKeyEditForm));
      this.doeGeneral = new DoePageControl();
      this.rgPad = new RadioGroup();
      this.rgInitVector = new RadioGroup();
      this.labelControl7 = new LabelControl();
      this.labelControl6 = new LabelControl();
      this.labelControl5 = new LabelControl();
      this.labelControl4 = new LabelControl();
      this.tePassword2 = new TextEdit();
      this.tePassword = new TextEdit();
      this.ceSystemPassword = new CheckEdit();
      this.ceUserPassword = new CheckEdit();
      this.ceDefault = new CheckEdit();
      this.rgKeyLength = new RadioGroup();
      this.labelControl3 = new LabelControl();
      this.cbOwner = new TrlListComboBox();
      this.teName = new TextEdit();
      this.labelControl2 = new LabelControl();
      this.labelControl1 = new LabelControl();
      this.doeGeneral.SuspendLayout();
      ((ISupportInitialize) this.rgPad.Properties).BeginInit();
      ((ISupportInitialize) this.rgInitVector.Properties).BeginInit();
      ((ISupportInitialize) this.tePassword2.Properties).BeginInit();
      ((ISupportInitialize) this.tePassword.Properties).BeginInit();
      ((ISupportInitialize) this.ceSystemPassword.Properties).BeginInit();
      ((ISupportInitialize) this.ceUserPassword.Properties).BeginInit();
      ((ISupportInitialize) this.ceDefault.Properties).BeginInit();
      ((ISupportInitialize) this.rgKeyLength.Properties).BeginInit();
      ((ISupportInitialize) this.cbOwner.Properties).BeginInit();
      ((ISupportInitialize) this.teName.Properties).BeginInit();
      ((ISupportInitialize) this).BeginInit();
      this.SuspendLayout();
      this.globalImageListManager.SetGlobalImages(this.toolTip, (string[]) null);
      // doeGeneral
      this.doeGeneral.Controls.Add(this.rgPad);
      this.doeGeneral.Controls.Add(this.rgInitVector);
      this.doeGeneral.Controls.Add(this.labelControl7);
      this.doeGeneral.Controls.Add(this.labelControl6);
      this.doeGeneral.Controls.Add(this.labelControl5);
      this.doeGeneral.Controls.Add(this.labelControl4);
      this.doeGeneral.Controls.Add(this.tePassword2);
      this.doeGeneral.Controls.Add(this.tePassword);
      this.doeGeneral.Controls.Add(this.ceSystemPassword);
      this.doeGeneral.Controls.Add(this.ceUserPassword);
      this.doeGeneral.Controls.Add(this.ceDefault);
      this.doeGeneral.Controls.Add(this.rgKeyLength);
      this.doeGeneral.Controls.Add(this.labelControl3);
      this.doeGeneral.Controls.Add(this.cbOwner);
      this.doeGeneral.Controls.Add(this.teName);
      this.doeGeneral.Controls.Add(this.labelControl2);
      this.doeGeneral.Controls.Add(this.labelControl1);
      this.doeGeneral.Description = (string) null;
      this.helpTopicProvider.SetHelpFile(this.doeGeneral, "");
      this.helpTopicProvider.SetHelpTopic(this.doeGeneral, "");
      this.doeGeneral.ImageIndex = 44;
      resources.ApplyResources(this.doeGeneral, "doeGeneral");
      this.doeGeneral.Name = "doeGeneral";
      this.doeGeneral.ShowLabel = false;
      this.doeGeneral.ShowPage = true;
      // rgPad
      resources.ApplyResources(this.rgPad, "rgPad");
      this.helpTopicProvider.SetHelpFile(this.rgPad, "");
      this.helpTopicProvider.SetHelpTopic(this.rgPad, "");
      this.rgPad.Name = "rgPad";
      this.rgPad.Properties.Items.AddRange(new RadioGroupItem[]
      {
        new RadioGroupItem(resources.GetString("rgPad.Properties.Items"), resources.GetString("rgPad.Properties.Items1")),
        new RadioGroupItem(resources.GetString("rgPad.Properties.Items2"), resources.GetString("rgPad.Properties.Items3"))
      });
      // rgInitVector
      resources.ApplyResources(this.rgInitVector, "rgInitVector");
      this.helpTopicProvider.SetHelpFile(this.rgInitVector, "");
      this.helpTopicProvider.SetHelpTopic(this.rgInitVector, "");
      this.rgInitVector.Name = "rgInitVector";
      this.rgInitVector.Properties.Items.AddRange(new RadioGroupItem[]
      {
        new RadioGroupItem(resources.GetString("rgInitVector.Properties.Items"), resources.GetString("rgInitVector.Properties.Items1")),
        new RadioGroupItem(resources.GetString("rgInitVector.Properties.Items2"), resources.GetString("rgInitVector.Properties.Items3"))
      });
      // labelControl7
      this.helpTopicProvider.SetHelpFile(this.labelControl7, "");
      this.helpTopicProvider.SetHelpTopic(this.labelControl7, "");
      resources.ApplyResources(this.labelControl7, "labelControl7");
      this.labelControl7.Name = "labelControl7";
      // labelControl6
      this.helpTopicProvider.SetHelpFile(this.labelControl6, "");
      this.helpTopicProvider.SetHelpTopic(this.labelControl6, "");
      resources.ApplyResources(this.labelControl6, "labelControl6");
      this.labelControl6.Name = "labelControl6";
      // labelControl5
      this.helpTopicProvider.SetHelpFile(this.labelControl5, "");
      this.helpTopicProvider.SetHelpTopic(this.labelControl5, "");
      resources.ApplyResources(this.labelControl5, "labelControl5");
      this.labelControl5.Name = "labelControl5";
      // labelControl4
      this.helpTopicProvider.SetHelpFile(this.labelControl4, "");
      this.helpTopicProvider.SetHelpTopic(this.labelControl4, "");
      resources.ApplyResources(this.labelControl4, "labelControl4");
      this.labelControl4.Name = "labelControl4";
      // tePassword2
      resources.ApplyResources(this.tePassword2, "tePassword2");
      this.helpTopicProvider.SetHelpFile(this.tePassword2, "");
      this.helpTopicProvider.SetHelpTopic(this.tePassword2, "");
      this.tePassword2.Name = "tePassword2";
      this.tePassword2.Properties.PasswordChar = '*';
      // tePassword
      resources.ApplyResources(this.tePassword, "tePassword");
      this.helpTopicProvider.SetHelpFile(this.tePassword, "");
      this.helpTopicProvider.SetHelpTopic(this.tePassword, "");
      this.tePassword.Name = "tePassword";
      this.tePassword.Properties.PasswordChar = '*';
      // ceSystemPassword
      this.helpTopicProvider.SetHelpFile(this.ceSystemPassword, "");
      this.helpTopicProvider.SetHelpTopic(this.ceSystemPassword, "");
      resources.ApplyResources(this.ceSystemPassword, "ceSystemPassword");
      this.ceSystemPassword.Name = "ceSystemPassword";
      this.ceSystemPassword.Properties.Caption = resources.GetString("ceSystemPassword.Properties.Caption");
      this.ceSystemPassword.Properties.CheckStyle = CheckStyles.Radio;
      this.ceSystemPassword.Properties.RadioGroupIndex = 2;
      this.ceSystemPassword.TabStop = false;
      // ceUserPassword
      resources.ApplyResources(this.ceUserPassword, "ceUserPassword");
      this.helpTopicProvider.SetHelpFile(this.ceUserPassword, "");
      this.helpTopicProvider.SetHelpTopic(this.ceUserPassword, "");
      this.ceUserPassword.Name = "ceUserPassword";
      this.ceUserPassword.Properties.Caption = resources.GetString("ceUserPassword.Properties.Caption");
      this.ceUserPassword.Properties.CheckStyle = CheckStyles.Radio;
      this.ceUserPassword.Properties.RadioGroupIndex = 2;
      this.ceUserPassword.CheckedChanged += new EventHandler(this.ceUserPassword_CheckedChanged);
      // ceDefault
      this.helpTopicProvider.SetHelpFile(this.ceDefault, "");
      this.helpTopicProvider.SetHelpTopic(this.ceDefault, "");
      resources.ApplyResources(this.ceDefault, "ceDefault");
      this.ceDefault.Name = "ceDefault";
      this.ceDefault.Properties.Caption = resources.GetString("ceDefault.Properties.Caption");
      // rgKeyLength
      resources.ApplyResources(this.rgKeyLength, "rgKeyLength");
      this.helpTopicProvider.SetHelpFile(this.rgKeyLength, "");
      this.helpTopicProvider.SetHelpTopic(this.rgKeyLength, "");
      this.rgKeyLength.Name = "rgKeyLength";
      this.rgKeyLength.Properties.Items.AddRange(new RadioGroupItem[]
      {
        new RadioGroupItem(resources.GetString("rgKeyLength.Properties.Items"), resources.GetString("rgKeyLength.Properties.Items1")),
        new RadioGroupItem(resources.GetString("rgKeyLength.Properties.Items2"), resources.GetString("rgKeyLength.Properties.Items3")),
        new RadioGroupItem(resources.GetString("rgKeyLength.Properties.Items4"), resources.GetString("rgKeyLength.Properties.Items5"))
      });
      // labelControl3
      this.helpTopicProvider.SetHelpFile(this.labelControl3, "");
      this.helpTopicProvider.SetHelpTopic(this.labelControl3, "");
      resources.ApplyResources(this.labelControl3, "labelControl3");
      this.labelControl3.Name = "labelControl3";
      // cbOwner
      resources.ApplyResources(this.cbOwner, "cbOwner");
      this.helpTopicProvider.SetHelpFile(this.cbOwner, "");
      this.helpTopicProvider.SetHelpTopic(this.cbOwner, "");
      this.cbOwner.Name = "cbOwner";
      this.cbOwner.Properties.Buttons.AddRange(new EditorButton[]
      {
        new EditorButton((ButtonPredefines) resources.GetObject("cbOwner.Properties.Buttons"))
      });
      this.cbOwner.Trl = null;
      // teName
      resources.ApplyResources(this.teName, "teName");
      this.helpTopicProvider.SetHelpFile(this.teName, "");
      this.helpTopicProvider.SetHelpTopic(this.teName, "");
      this.teName.Name = "teName";
      // labelControl2
      this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
      this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
      resources.ApplyResources(this.labelControl2, "labelControl2");
      this.labelControl2.Name = "labelControl2";
      // labelControl1
      this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
      this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
      resources.ApplyResources(this.labelControl1, "labelControl1");
      this.labelControl1.Name = "labelControl1";
      // EncryptionKeyEditForm
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.doeGeneral);
      this.helpTopicProvider.SetHelpFile(this, "toad.chm");
      this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
      this.Name = "EncryptionKeyEditForm";
      this.Pages.AddRange(new DoePageControl[] { this.doeGeneral });
      this.ShowSqlPage = true;
      this.Controls.SetChildIndex(this.doeGeneral, 0);
      this.doeGeneral.ResumeLayout(false);
      this.doeGeneral.PerformLayout();
      ((ISupportInitialize) this.rgPad.Properties).EndInit();
      ((ISupportInitialize) this.rgInitVector.Properties).EndInit();
      ((ISupportInitialize) this.tePassword2.Properties).EndInit();
      ((ISupportInitialize) this.tePassword.Properties).EndInit();
      ((ISupportInitialize) this.ceSystemPassword.Properties).EndInit();
      ((ISupportInitialize) this.ceUserPassword.Properties).EndInit();
      ((ISupportInitialize) this.ceDefault.Properties).EndInit();
      ((ISupportInitialize) this.rgKeyLength.Properties).EndInit();
      ((ISupportInitialize) this.cbOwner.Properties).EndInit();
      ((ISupportInitialize) this.teName.Properties).EndInit();
      ((ISupportInitialize) this).EndInit();
      this.ResumeLayout(false);
    }
  }
}
