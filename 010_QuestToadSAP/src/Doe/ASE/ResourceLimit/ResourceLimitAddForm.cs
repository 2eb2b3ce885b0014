/*
 * Edits a single resource limit, either creating a new one or altering an existing one, through
 * one embedded ResourceLimitAddControl. Initialize hands the control the form's Trl, and in alter
 * mode it also copies the stored limit's fields into the control. GetScript then reads those
 * fields back. If the control reports an error, the script holds only error text. Otherwise it
 * holds one exec call with eight positional arguments, in this order: login, application, time
 * range, limit type, limit value, enforced, action and scope. Any argument left empty is written
 * as null.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Grid;
using Quest.Toad.Notification;
using Quest.Toad.SAP.Doe;
using Quest.Toad.SAP.Doe.ASE;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.SAP.Trl.ASE.ResourceLimit;
using Quest.Toad.SAP.Trl.ASE.Tabs;

namespace Quest.Toad.SAP.Doe.ASE.ResourceLimit
{
    public class ResourceLimitAddForm : SybaseBaseDoeForm
    {
        /// <summary>
        /// A snapshot of the existing limit, read only in alter mode and used just to prefill the
        /// control.
        /// </summary>
        private ResourceLimitInfoTrl _originalResourceLimitInfo;
        private IContainer components;
        private DoePageControl doeGeneral;
        private ResourceLimitAddControl resourceLimitAddControl1;
        

        public ResourceLimitAddForm()
        {
            InitializeComponent();
            DatabaseType = Global.GetString("Resource Limit");

        }
  

        #region BaseForm Methods
        protected override void Initialize()
        {
            base.Initialize();

            resourceLimitAddControl1.Trl = Trl;
            // For a new limit the control keeps its designer defaults; only alter mode overwrites
            // them with the stored values and marks the control as altering.
            if (IsAlter)
            {
                _originalResourceLimitInfo = (ResourceLimitInfoTrl)ResourceLimitInfoTab.CreateTrl((ResourceLimitTrl)Trl, Connection);
                resourceLimitAddControl1.LoginName = _originalResourceLimitInfo.LoginName;
                resourceLimitAddControl1.Application = _originalResourceLimitInfo.ApplicationName;
                resourceLimitAddControl1.TimeRange = _originalResourceLimitInfo.TimeRange;
                resourceLimitAddControl1.LimitType = _originalResourceLimitInfo.LimitType;
                resourceLimitAddControl1.LimitValue = _originalResourceLimitInfo.limitvalue;
                resourceLimitAddControl1.Enforced = _originalResourceLimitInfo.enforced;
                resourceLimitAddControl1.Action = _originalResourceLimitInfo.action;
                resourceLimitAddControl1.Scope = _originalResourceLimitInfo.scope;

                resourceLimitAddControl1.IsAlter = true;

            }
        }

        protected override Boolean HandleType(ITrl trl)
        {
            return trl is ResourceLimitTrl;
        }

        /// <summary>
        /// Validation belongs to the control: any non-empty Error text becomes exactly one
        /// ScriptError.
        /// </summary>
        private void CheckForErrors(ScriptInfo script)
        {
            if (!string.IsNullOrEmpty(resourceLimitAddControl1.Error))
            {
                var scriptError = new ScriptError("Invalid Resource Limit", resourceLimitAddControl1.Error);
                script.Errors.Add(scriptError);
            }
        }

        public override ScriptInfo GetScript()
        {
            var script = new ScriptInfo();
            CheckForErrors(script);

            var notificationInfo = new NotificationInfo(ObjectActivity.Create, Trl);
            // When there are errors, the returned script carries only explanatory comment lines
            // and no SQL.
            if (script.Errors.Count > 0)
            {
                notificationInfo.Append(Global.GetString("-- Errors Resource Limit generating script"));
                notificationInfo.Append("\n");
                notificationInfo.Append(Global.GetString("-- Select items in the error list to the left"));
                script.NotificationInfo.Add(notificationInfo);
                return script;
            }

            var builder = new AseSqlBuilder(Connection)
            {
                Batch = true
            };
            
            // build add/modify sql here. 

            if (IsAlter)
            {
                builder.Append("exec sp_modify_resource_limit ");
            }
            else
            {
                builder.Append("exec sp_add_resource_limit ");
            }



            // Each argument writes either null or a value so the positions never shift. Strings
            // are quoted with apostrophes doubled, so a login a'b is written as 'a''b'.
            if (string.IsNullOrEmpty(resourceLimitAddControl1.LoginName))
            {
                builder.Append(" null ");
            }
            else
            {
                builder.Append(string.Format(" '{0}' ", resourceLimitAddControl1.LoginName.Trim().Replace("'", "''")));
            }

            if (string.IsNullOrEmpty(resourceLimitAddControl1.Application))
            {
                builder.Append(",null ");
            }
            else
            {
                // Only the application name has NUL characters removed, and only the login and
                // application are trimmed; the time range and limit type are passed as typed.
                builder.Append(string.Format(",'{0}' ", resourceLimitAddControl1.Application.Replace("\0","").Trim().Replace("'", "''")));
            }

            if (string.IsNullOrEmpty(resourceLimitAddControl1.TimeRange))
            {
                builder.Append(",null ");
            }
            else
            {
                builder.Append(string.Format(",'{0}' ", resourceLimitAddControl1.TimeRange.Replace("'", "''")));
            }

            if (string.IsNullOrEmpty(resourceLimitAddControl1.LimitType))
            {
                builder.Append(",null ");
            }
            else
            {
                builder.Append(string.Format(",'{0}' ", resourceLimitAddControl1.LimitType.Replace("'", "''")));
            }

            // A limit value below 1 is sent as null: 0 becomes ",null" while 30 becomes ",30".
            if (resourceLimitAddControl1.LimitValue < 1)
            {
                builder.Append(",null");
            }
            else
            {
                builder.Append(string.Format(",{0}", resourceLimitAddControl1.LimitValue));
            }

            // Enforced, Action and Scope are nullable. Unset values are sent as null, and set
            // values are written unquoted in their default string form.
            if(!resourceLimitAddControl1.Enforced.HasValue)
            {
                builder.Append(",null");
            }
            else
            {
                builder.Append(string.Format(",{0}", resourceLimitAddControl1.Enforced));
            }

            if (!resourceLimitAddControl1.Action.HasValue)
            {
                builder.Append(",null ");
            }
            else
            {
                builder.Append(string.Format(",{0}", resourceLimitAddControl1.Action));
            }

            if (!resourceLimitAddControl1.Scope.HasValue)
            {
                builder.Append(",null");
            }
            else
            {
                builder.Append(string.Format(",{0}", resourceLimitAddControl1.Scope));
            }
            // The connection's batch terminator, placed on its own line, closes the statement.
            builder.AppendLine("\n" +Connection.BatchTerminator);
            notificationInfo.Append(builder.ToString());

            script.NotificationInfo.Add(notificationInfo);

            return script;
        }
        

        #endregion

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// The designer sets LimitValue to 1, so a new limit starts with a value that GetScript
        /// writes as a number rather than null.
        /// </summary>
        private void InitializeComponent()
        {
            this.doeGeneral = new DoePageControl();
            this.resourceLimitAddControl1 = new ResourceLimitAddControl();
            this.doeGeneral.SuspendLayout();
            ((ISupportInitialize)this).BeginInit();
            this.SuspendLayout();
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // doeGeneral
            // 
            this.doeGeneral.Controls.Add(this.resourceLimitAddControl1);
            this.doeGeneral.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doeGeneral, "");
            this.helpTopicProvider.SetHelpTopic(this.doeGeneral, "");
            this.doeGeneral.ImageIndex = 44;
            this.doeGeneral.Location = new Point(144, 31);
            this.doeGeneral.Name = "doeGeneral";
            this.doeGeneral.ShowLabel = false;
            this.doeGeneral.ShowPage = true;
            this.doeGeneral.Size = new Size(440, 326);
            this.doeGeneral.TabIndex = 7;
            this.doeGeneral.Text = "General";
            // 
            // resourceLimitAddControl1
            // 
            this.resourceLimitAddControl1.Action = null;
            this.resourceLimitAddControl1.Application = null;
            this.resourceLimitAddControl1.Dock = DockStyle.Fill;
            this.resourceLimitAddControl1.Enforced = null;
            this.helpTopicProvider.SetHelpFile(this.resourceLimitAddControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.resourceLimitAddControl1, "");
            this.resourceLimitAddControl1.LimitType = null;
            this.resourceLimitAddControl1.LimitValue = 1;
            this.resourceLimitAddControl1.Location = new Point(0, 0);
            this.resourceLimitAddControl1.LoginName = null;
            this.resourceLimitAddControl1.Name = "resourceLimitAddControl1";
            this.resourceLimitAddControl1.Scope = null;
            this.resourceLimitAddControl1.Size = new Size(440, 326);
            this.resourceLimitAddControl1.TabIndex = 2;
            this.resourceLimitAddControl1.TimeRange = null;
            this.resourceLimitAddControl1.Trl = null;
            // 
            // ResourceLimitAddForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(584, 390);
            this.Controls.Add(this.doeGeneral);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.MinimumSize = new Size(300, 200);
            this.Name = "ResourceLimitAddForm";
            this.Pages.AddRange(new DoePageControl[] { this.doeGeneral });
            this.ShowSqlPage = true;
            this.Text = "Resource Limit Form";
            this.Controls.SetChildIndex(this.doeGeneral, 0);
            this.doeGeneral.ResumeLayout(false);
            ((ISupportInitialize)this).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
