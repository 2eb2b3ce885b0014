/*
 * Hosts DBSpacePermissionEditControl on a single General page and turns its edits into the save
 * notification for a dbspace. HandleType accepts only DBSpaceTrl objects. Initialize hands the
 * current object to the control, which then loads the users and their stored permissions.
 * GetScript first runs an error check that adds nothing. It then copies the control's GRANT/REVOKE
 * text into a NotificationInfo for the Save activity and returns it inside a ScriptInfo.
 */
namespace Quest.Toad.SAP.Doe.SA.DBSpace
{
    using System.Data;
    using System.Windows.Forms;
    using Text = System.Text;
    using System.Collections.Generic;

    using Quest.Toad;
    using Quest.Toad.Doe;
    using Quest.Toad.Doe.Base;
    using Quest.Toad.Gui;
    using Quest.Toad.SAP.Doe.Base;
    using Quest.Toad.SAP.Doe.SA.DBSpace;
    using Quest.Toad.SAP.Trl;
    using Quest.Toad.SAP.Trl.SA.DBSpaces;
    using Quest.Toad.Trl;
    using Quest.Toad.Util;

    using FastData;

    /// <summary>
    /// Summary description for DBSpacePermissionEditForm.
    /// </summary>
    /// <remarks></remarks>
    public class DBSpacePermissionEditForm : SybaseBaseDoeForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        /// <remarks></remarks>
        private System.ComponentModel.IContainer components = null;
        private DoePageControl doePageControl_general;
        /// <summary>
        /// Docked to fill the General page. Its DBSpaceTrl is set in Initialize; the designer's
        /// null assignment is ignored by the control.
        /// </summary>
        private DBSpacePermissionEditControl dbspacePermissionEditControl;

        /// <summary>
        /// Create instance of user edit form.
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public DBSpacePermissionEditForm()
        {
            InitializeComponent();

            this.DatabaseType = Global.GetString("Permissions");
        }

        /// <summary>
        /// Perform checking.
        /// </summary>
        /// <param name="trl"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        protected override bool HandleType(ITrl trl)
        {
            // Only DBSpaceTrl objects are accepted; Initialize casts Trl to that type directly and
            // would throw InvalidCastException for anything else.
            return (trl is DBSpaceTrl);
        }

        /// <summary>
        /// Initialize controls.
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        protected override void Initialize()
        {
            // Base initialization runs before Trl is passed to the control below.
            base.Initialize();

            // Setting this property loads the dbspace name, its permission table and the user list
            // into the control.
            this.dbspacePermissionEditControl.DBSpaceTrl = (DBSpaceTrl)this.Trl;
        }

        /// <summary>
        /// Check for errors.
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        private void CheckForErrors(ScriptInfo script)
        {
            // No checks are needed for dbspace permissions.
        }

        /// <summary>
        /// Get script from database trlTableObject to perform CURD operations.
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public override ScriptInfo GetScript()
        {
            ScriptInfo script = new ScriptInfo();

            // First, check for errors.
            this.CheckForErrors(script);

            // Now create the notification object now to use later.
            NotificationInfo notification = new NotificationInfo(Toad.Notification.ObjectActivity.Save, this.Trl);

            // Return error, if any.
            if (script.Errors.Count > 0)
            {
                // In this branch the notification holds only these two comment lines and no
                // statements.
                notification.Append(Global.GetString("-- Errors encountered generating script"));
                notification.Append("\n");
                notification.Append(Global.GetString("-- Select items in the error list to the left"));
                script.NotificationInfo.Add(notification);
                return script;
            }

            Quest.Toad.SAP.SQL.AseSqlBuilder sql = new Quest.Toad.SAP.SQL.AseSqlBuilder(this.Connection);
            sql.Batch = true;

            // One GRANT or REVOKE per changed permission, each followed by the batch terminator;
            // empty when nothing changed.
            System.Text.StringBuilder sc = this.dbspacePermissionEditControl.GetScript();

            // The statements are carried as one block of notification text.
            notification.Append(sc.ToString());

            // Add notification now.
            script.NotificationInfo.Add(notification);
            
            // Return script.
            return script;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">If true, releases also the managed resources.</param>
        /// <returns></returns>
        /// <remarks></remarks>
        protected override void Dispose(bool disposing)
        {
            // Components are released only when disposing is true; base disposal always runs.
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        private void InitializeComponent()
        {
            this.doePageControl_general = new DoePageControl();
            this.dbspacePermissionEditControl = new DBSpacePermissionEditControl();
            this.doePageControl_general.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // doePageControl_general
            // 
            this.doePageControl_general.Controls.Add(this.dbspacePermissionEditControl);
            this.doePageControl_general.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageControl_general, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControl_general, "");
            this.doePageControl_general.ImageIndex = 44;
            this.doePageControl_general.Location = new System.Drawing.Point(144, 31);
            this.doePageControl_general.Name = "doePageControl_general";
            this.doePageControl_general.ShowLabel = false;
            this.doePageControl_general.ShowPage = true;
            this.doePageControl_general.Size = new System.Drawing.Size(755, 386);
            this.doePageControl_general.TabIndex = 7;
            this.doePageControl_general.Text = "General";
            // 
            // dbspacePermissionEditControl
            // 
            this.dbspacePermissionEditControl.DBSpaceName = "";
            this.dbspacePermissionEditControl.DBSpaceTrl = null;
            this.dbspacePermissionEditControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.dbspacePermissionEditControl, "");
            this.helpTopicProvider.SetHelpTopic(this.dbspacePermissionEditControl, "");
            this.dbspacePermissionEditControl.Location = new System.Drawing.Point(0, 0);
            this.dbspacePermissionEditControl.Name = "dbspacePermissionEditControl";
            this.dbspacePermissionEditControl.Size = new System.Drawing.Size(755, 386);
            this.dbspacePermissionEditControl.TabIndex = 0;
            // 
            // DBSpacePermissionEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(899, 450);
            this.Controls.Add(this.doePageControl_general);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.MinimumSize = new System.Drawing.Size(632, 428);
            this.Name = "DBSpacePermissionEditForm";
            this.Pages.AddRange(new DoePageControl[] {
            this.doePageControl_general});
            this.ShowSqlPage = true;
            this.Text = "DBSpace Permission Edit Form";
            this.Controls.SetChildIndex(this.doePageControl_general, 0);
            this.doePageControl_general.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
