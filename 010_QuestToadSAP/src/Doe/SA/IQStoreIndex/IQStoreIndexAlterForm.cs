/*
 * Lets the user rename an index, move it to another dbspace or change its comment, and scripts
 * that change. Initialize copies the original name, owner, comment and dbspace from the
 * IQStoreIndexTrl into the alter control. GetScript later compares the control's current values
 * against those originals. A detected change produces SQL from SASqlBuilder in batch mode. When
 * nothing has changed, the script carries a single error and no notification.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Quest.Toad.Doe;
using Quest.Toad.SAP;
using Quest.Toad.SAP.Trl.SA.IQStoreIndex;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.SA.IQStoreIndex
{
  public class IQStoreIndexAlterForm : SybaseBaseDoeForm
  {
    private System.ComponentModel.IContainer components;
    private Quest.Toad.Doe.Base.DoePageControl doePageControl_general;
    private IQStoreIndexAlterControl indexAlterControl;

    public IQStoreIndexAlterForm()
    {
      this.DatabaseType = Global.GetString("IQ Index");
      this.InitializeComponent();
    }

    /// <summary>
    /// Accepts only IQStoreIndexTrl objects; the casts in Initialize and GetScript depend on the
    /// Trl being of that type.
    /// </summary>
    protected override bool HandleType(Quest.Toad.Trl.ITrl trl)
    {
      return trl is IQStoreIndexTrl;
    }

    protected override void Initialize()
    {
      base.Initialize();
      this.indexAlterControl.Trl = this.Trl;
      this.indexAlterControl.OriginalIndexName = this.Trl.Name;
      this.indexAlterControl.IndexOwner = ((IQStoreIndexTrl)this.Trl).IndexData.Owner;
      this.indexAlterControl.Comment = ((IQStoreIndexTrl)this.Trl).IndexData.Comment;
      this.indexAlterControl.OriginalDBSpaceName = ((IQStoreIndexTrl)this.Trl).IndexData.DBSpaceName;
    }

    private void CheckForErrors(ScriptInfo script)
    {
    }

    public override ScriptInfo GetScript()
    {
      ScriptInfo scriptInfo = new ScriptInfo();
      this.CheckForErrors(scriptInfo);
      NotificationInfo notificationInfo = new NotificationInfo(Quest.Toad.Notification.ObjectActivity.ALL, this.Trl);
      if (scriptInfo.Errors.Count > 0)
      {
        notificationInfo.Append(Global.GetString("-- Errors encountered generating script"));
        notificationInfo.Append("\n");
        notificationInfo.Append(Global.GetString("-- Select items in the error list to the left"));
        scriptInfo.NotificationInfo.Add(notificationInfo);
        return scriptInfo;
      }
      Quest.Toad.SAP.SQL.SASqlBuilder sqlBuilder = new Quest.Toad.SAP.SQL.SASqlBuilder(this.Connection);
      sqlBuilder.Batch = true;
      string str1 = this.indexAlterControl.OriginalIndexName;
      // The original comment is read from the Trl, not from the control, because the control's
      // Comment holds the edited value.
      string comment1 = ((IQStoreIndexTrl)this.Trl).IndexData.Comment;
      string newIndexName = this.indexAlterControl.NewIndexName;
      string originalDbSpaceName = this.indexAlterControl.OriginalDBSpaceName;
      string currentBspaceName = this.indexAlterControl.CurrentBSpaceName;
      string type = this.Trl.Parser.Extra[0].ToString();
      string str2 = this.Trl.Parser.Extra[2].ToString();
      string comment2 = this.indexAlterControl.Comment;
      // Nothing counts as changed when the new name is null, empty or whitespace, the dbspace is
      // unchanged and the comment is unchanged. Example: new name "  ", same dbspace and same
      // comment leads to the error branch, which returns before any notification is added.
      if ((newIndexName == null || string.Empty.Equals(newIndexName.Trim())) && originalDbSpaceName.Equals(currentBspaceName) && comment2.Equals(comment1))
      {
        ScriptError scriptError = new ScriptError(Global.GetString("No changes detected!!\n"), (object) Global.GetString("No changes detected!!\n"), (Control) this.doePageControl_general, (Control) this.indexAlterControl);
        scriptInfo.Errors.Add(scriptError);
        return scriptInfo;
      }
      // An unchanged comment is sent as null. For a rename alone (new name "idx2", same comment),
      // the builder receives null instead of the stored text.
      if (comment2.Equals(comment1))
        comment2 = (string) null;
      sqlBuilder.AlterIQOrSAIndex(str1, newIndexName, originalDbSpaceName, currentBspaceName, type, str2, comment2);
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
      this.doePageControl_general = new Quest.Toad.Doe.Base.DoePageControl();
      this.indexAlterControl = new IQStoreIndexAlterControl();
      this.doePageControl_general.SuspendLayout();
      this.BeginInit();
      this.SuspendLayout();
      this.globalImageListManager.SetGlobalImages((System.ComponentModel.Component) this.toolTip, (string[]) null);
      this.doePageControl_general.Controls.Add((Control) this.indexAlterControl);
      this.doePageControl_general.Description = (string) null;
      this.helpTopicProvider.SetHelpFile((Control) this.doePageControl_general, "");
      this.helpTopicProvider.SetHelpTopic((Control) this.doePageControl_general, (string) null);
      this.doePageControl_general.ImageIndex = 44;
      this.doePageControl_general.Location = new System.Drawing.Point(144, 31);
      this.doePageControl_general.Name = "doePageControl_general";
      this.doePageControl_general.ShowLabel = false;
      this.doePageControl_general.ShowPage = true;
      this.doePageControl_general.Size = new System.Drawing.Size(504, 312);
      this.doePageControl_general.TabIndex = 7;
      this.doePageControl_general.Text = "General";
      this.indexAlterControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.helpTopicProvider.SetHelpFile((Control) this.indexAlterControl, "");
      this.helpTopicProvider.SetHelpTopic((Control) this.indexAlterControl, (string) null);
      this.indexAlterControl.IndexOwner = (string) null;
      this.indexAlterControl.Location = new System.Drawing.Point(0, 0);
      this.indexAlterControl.Name = "indexAlterControl";
      this.indexAlterControl.OriginalDBSpaceName = (string) null;
      this.indexAlterControl.OriginalIndexName = (string) null;
      this.indexAlterControl.Size = new System.Drawing.Size(504, 312);
      this.indexAlterControl.TabIndex = 0;
      this.indexAlterControl.Trl = (Quest.Toad.Trl.ITrl) null;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(648, 376);
      this.Controls.Add((Control) this.doePageControl_general);
      this.helpTopicProvider.SetHelpFile((Control) this, "toad.chm");
      this.helpTopicProvider.SetHelpTopic((Control) this, "Database_Browser\\Navigate_Object_Editors.htm");
      this.MinimumSize = new System.Drawing.Size(600, 400);
      this.Name = "IQStoreIndexAlterForm";
      this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[1]
      {
        this.doePageControl_general
      });
      this.ShowSqlPage = true;
      this.Text = "Index alter form";
      this.Controls.SetChildIndex((Control) this.doePageControl_general, 0);
      this.doePageControl_general.ResumeLayout(false);
      this.EndInit();
      this.ResumeLayout(false);
    }
  }
}
