/*
 * Builds the script that creates an execution class on an ASE server from the values entered on
 * one page. GetScript first runs CheckForErrors, which adds a ScriptError for each of the name,
 * priority and engine group that is blank after trimming. If any error exists, the result holds
 * only two comment lines and no SQL. Otherwise the three values pass through EscapeLiteral into
 * one sp_addexeclass call, followed by the connection's batch terminator. Initialize passes the
 * form's Trl on to the child control.
 */
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Notification;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Util;
using Quest.Toad.Util;
using System;
using System.Windows.Forms;

namespace Quest.Toad.SAP.Doe.ASE.ExecutionClass
{
    public class ExecutionClassAddForm : BaseDoeForm
    {
        /// <summary>
        /// Necessary designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The single page shown on the form; each ScriptError names it along with the input
        /// control.
        /// </summary>
        private DoePageControl doePageControl_general;
        /// <summary>
        /// Supplies the name, priority and engine group strings that CheckForErrors and GetScript
        /// both read.
        /// </summary>
        private ExecutionClassAddControl executionClassAddControl;

        public ExecutionClassAddForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            this.DatabaseType = Global.GetString("Execution Class");
        }

        #region Private

        /// <summary>
        /// Checks the three inputs independently, so a form with all three blank yields three
        /// errors, not one. A whitespace-only value counts as blank: "  " trims to empty.
        /// </summary>
        private void CheckForErrors(ScriptInfo script)
        {
            string strName = executionClassAddControl.ExecutionClassName;

            //Check if the name of execution class is empty
            if (string.Empty.Equals(strName.Trim()))
            {
                ScriptError error =
                    new ScriptError(
                        "Invalid execution class name",
                        "Invalid execution class name",
                        this.doePageControl_general,
                        this.executionClassAddControl,
                        null
                        );
                script.Errors.Add(error);
            }

            //Check if the priority of execution class is empty
            string strPriority = executionClassAddControl.ExecutionClassPriority;
            if (string.Empty.Equals(strPriority.Trim()))
            {
                ScriptError error =
                    new ScriptError
                    (
                        "Select priority of execution class",
                        "Select priority of execution class",
                        this.doePageControl_general,
                        this.executionClassAddControl,
                        null
                    );
                script.Errors.Add(error);
            }

            //Check if the engine of execution class is empty
            string strEngine = executionClassAddControl.EngineGroupName;
            if (string.Empty.Equals(strEngine.Trim()))
            {
                ScriptError error =
                    new ScriptError
                    (
                        "Select engine of execution class",
                        "Select engine of execution class",
                        this.doePageControl_general,
                        this.executionClassAddControl,
                        null
                    );
                script.Errors.Add(error);
            }
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside its quoted literal, e.g. O'Brien
        /// becomes O''Brien. A null value is returned as null.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            if (value == null)
                return null;
            return value.Replace("'", "''");
        }

        #endregion

        #region Overrides

        protected override void Initialize()
        {
            base.Initialize();

            // Hands the form's Trl to the child control once base initialization has run.
            executionClassAddControl.Trl = this.Trl;
        }

        /// <summary>
        /// Accepts any Trl passed in.
        /// </summary>
        protected override bool HandleType(Quest.Toad.Trl.ITrl trl)
        {
            return true;
        }

        public override ScriptInfo GetScript()
        {
            ScriptInfo script = new ScriptInfo();

            this.CheckForErrors(script);

            NotificationInfo info =
                new NotificationInfo(ObjectActivity.Create, this.Trl);

            // Any validation error stops here, so a partly filled form never produces SQL.
            if (script.Errors.Count > 0)
            {
                info.Append(Global.GetString("-- Errors encountered generating script"));
                info.Append("\n");
                info.Append(Global.GetString("-- Select items in the error list to the left"));
                script.NotificationInfo.Add(info);
                return script;
            }

            string strName = executionClassAddControl.ExecutionClassName;
            string strPriority = executionClassAddControl.ExecutionClassPriority;
            string strEngine = executionClassAddControl.EngineGroupName;

            AseSqlBuilder sqlBuilder = new AseSqlBuilder(this.Connection);
            sqlBuilder.Batch = true;
            // Example: name ec1, priority HIGH and engine group ANYENGINE give sp_addexeclass
            // 'ec1','HIGH',0,'ANYENGINE', then a newline and the batch terminator.
            sqlBuilder.AppendLine(string.Format("sp_addexeclass '{0}','{1}',0,'{2}'\n{3}",
                EscapeLiteral(strName), EscapeLiteral(strPriority), EscapeLiteral(strEngine), this.Connection.BatchTerminator));

            info.Append(sqlBuilder.ToString());

            script.NotificationInfo.Add(info);

            return script;
        }

        protected override void Dispose(bool disposing)
        {
            // Only the designer container is released here; the rest is left to the base Dispose.
            if (disposing)
            {
                if (components != null)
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
            this.doePageControl_general = new DoePageControl();
            this.executionClassAddControl = new ExecutionClassAddControl();
            this.doePageControl_general.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // globalImageListManager
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // doePageControl_general
            // 
            this.doePageControl_general.Controls.Add(this.executionClassAddControl);
            this.doePageControl_general.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageControl_general, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControl_general, "");
            this.doePageControl_general.ImageIndex = 44;
            this.doePageControl_general.Location = new System.Drawing.Point(144, 31);
            this.doePageControl_general.Name = "doePageControl_general";
            this.doePageControl_general.ShowLabel = false;
            this.doePageControl_general.ShowPage = true;
            this.doePageControl_general.Size = new System.Drawing.Size(391, 334);
            this.doePageControl_general.TabIndex = 7;
            this.doePageControl_general.Text = "General";
            // 
            // executionClassAddControl
            // 
            this.executionClassAddControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.executionClassAddControl, "");
            this.helpTopicProvider.SetHelpTopic(this.executionClassAddControl, "");
            this.executionClassAddControl.Location = new System.Drawing.Point(0, 0);
            this.executionClassAddControl.Name = "executionClassAddControl";
            this.executionClassAddControl.Size = new System.Drawing.Size(391, 334);
            this.executionClassAddControl.TabIndex = 0;
            this.executionClassAddControl.Trl = null;
            // 
            // ExecutionClassAddForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(535, 398);
            this.Controls.Add(this.doePageControl_general);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.MinimumSize = new System.Drawing.Size(259, 188);
            this.Name = "ExecutionClassAddForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doePageControl_general});
            this.ShowSqlPage = true;
            this.Text = "Execution Class";
            this.Controls.SetChildIndex(this.doePageControl_general, 0);
            this.doePageControl_general.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
