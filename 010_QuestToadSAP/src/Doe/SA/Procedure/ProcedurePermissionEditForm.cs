/*
 * Hosts the procedure permission control on a single General page of an object editor for
 * procedure objects. Initialize hands the editor's Trl to the control, which loads the users and
 * their current permissions. GetScript then wraps the control's GRANT and REVOKE text in one
 * notification of the returned ScriptInfo.
 */
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quest.Toad.Gui;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Doe;
using Quest.Toad.SAP.Trl.SA.Procedure;
using Quest.Toad.Doe.Base;
using Quest.Toad.SAP.SQL;

namespace Quest.Toad.SAP.Doe.SA.Procedure
{
  public class ProcedurePermissionEditForm : SybaseBaseDoeForm
  {
    private IContainer components = null;
    private DoePageControl doePageControl_general;
    private ProcedurePermissionEditControl procedurePermissionEditControl;

    public ProcedurePermissionEditForm()
      : base()
    {
      InitializeComponent();

      DatabaseType = Global.GetString("Permissions");
    }

    protected override bool HandleType(ITrl trl)
    {
      // The editor accepts only ProcedureTrl objects, which makes the cast in Initialize hold.
      return (trl is ProcedureTrl);
    }

    protected override void Initialize()
    {
      base.Initialize();
      // Runs after base initialization so that Trl is available; assigning it triggers the
      // control's loading of names, permissions and users.
      procedurePermissionEditControl.ProcedureTrl = (ProcedureTrl)Trl;
    }

    private void CheckForErrors(ScriptInfo script)
    {
    }

    public override ScriptInfo GetScript()
    {
      ScriptInfo res = new ScriptInfo();
      CheckForErrors(res);
      NotificationInfo generalNotification = new NotificationInfo(Quest.Toad.Notification.ObjectActivity.Undefined, Trl);
      // When errors exist, only an error notice is returned and no SQL is generated.
      if (res.Errors.Count > 0)
      {
        generalNotification.Append(Global.GetString("-- Errors encountered generating script"));
        generalNotification.Append("\n");
        generalNotification.Append(Global.GetString("-- Select items in the error list to the left"));
        res.NotificationInfo.Add(generalNotification);
        return res;
      }

      AseSqlBuilder builder = new AseSqlBuilder(Connection) { Batch = true };
      StringBuilder customSql = procedurePermissionEditControl.GetScript();
      // The control's statement text becomes the content of the single notification.
      generalNotification.Append(customSql.ToString());
      res.NotificationInfo.Add(generalNotification);
      return res;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      doePageControl_general = new DoePageControl();
      procedurePermissionEditControl = new ProcedurePermissionEditControl();
      doePageControl_general.SuspendLayout();
      ((ISupportInitialize)this).BeginInit();
      SuspendLayout();
      globalImageListManager.SetGlobalImages(toolTip, null);
      // 
      // doePageControl_general
      // 
      doePageControl_general.Controls.Add(procedurePermissionEditControl);
      doePageControl_general.Description = null;
      helpTopicProvider.SetHelpFile(doePageControl_general, "");
      helpTopicProvider.SetHelpTopic(doePageControl_general, "");
      doePageControl_general.ImageIndex = 44;
      doePageControl_general.Location = new Point(144, 31);
      doePageControl_general.Name = "doePageControl_general";
      doePageControl_general.ShowLabel = false;
      doePageControl_general.ShowPage = true;
      doePageControl_general.Size = new Size(605, 365);
      doePageControl_general.TabIndex = 7;
      doePageControl_general.Text = "General";
      // 
      // procedurePermissionEditControl
      // 
      procedurePermissionEditControl.Dock = DockStyle.Fill;
      helpTopicProvider.SetHelpFile(procedurePermissionEditControl, "");
      helpTopicProvider.SetHelpTopic(procedurePermissionEditControl, "");
      procedurePermissionEditControl.Location = new Point(0, 0);
      procedurePermissionEditControl.Name = "procedurePermissionEditControl";
      procedurePermissionEditControl.ProcedureName = "";
      procedurePermissionEditControl.ProcedureTrl = null;
      procedurePermissionEditControl.Size = new Size(605, 365);
      procedurePermissionEditControl.TabIndex = 0;
      // 
      // ProcedurePermissionEditForm
      // 
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new Size(749, 429);
      Controls.Add(doePageControl_general);
      helpTopicProvider.SetHelpFile(this, "toad.chm");
      helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
      Name = "ProcedurePermissionEditForm";
      Pages.AddRange(new DoePageControl[] { doePageControl_general });
      ShowSqlPage = true;
      Text = "Procedure Permission Edit Form";
      Controls.SetChildIndex(doePageControl_general, 0);
      doePageControl_general.ResumeLayout(false);
      ((ISupportInitialize)this).EndInit();
      ResumeLayout(false);
    }
  }
}
