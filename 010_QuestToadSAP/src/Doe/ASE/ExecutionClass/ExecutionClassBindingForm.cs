/*
 * Builds the script that binds selected logins, applications or procedures to the execution class
 * named by the form's Trl. CheckForErrors rejects the script when no grid row is selected.
 * Otherwise GetScript walks the selected rows, maps each row's type text to a two-letter code, and
 * appends one sp_bindexeclass call per row to a single notification. A login or application binds
 * server-wide with a null scope, or to the database named by the chosen scope. Any other row
 * switches to the scope database with use and binds with the row's owner.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Notification;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.ExecutionClass;
using Quest.Toad.SAP.Util;
using Quest.Toad.Util;
using System;
using System.Data;
using System.Windows.Forms;

namespace Quest.Toad.SAP.Doe.ASE.ExecutionClass
{
    public class ExecutionClassBindingForm : BaseDoeForm
    {
        /// <summary>
        /// Necessary designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The single page of the form; validation errors point to it together with the grid
        /// picker.
        /// </summary>
        private DoePageControl doePageControl_bindingObjects;
        /// <summary>
        /// Provides the grid of candidate objects and the scope text used for every selected row.
        /// </summary>
        private ExecutionClassBindObjectControl executionClassBindObjectControl;

        public ExecutionClassBindingForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            this.DatabaseType = Global.GetString("Execution Class");
        }

        #region Private

        /// <summary>
        /// An empty selection is the only error case; the selected rows themselves are not
        /// inspected.
        /// </summary>
        private void CheckForErrors(ScriptInfo script)
        {
            //Check if it choose objects to bind
            int[] array = this.executionClassBindObjectControl.PopupGridPickerControl.GridView.GetSelectedRows();
            if (array.Length == 0)
            {
                ScriptError error =
                    new ScriptError(
                        "Selecting a binding object at least",
                        "Selecting a binding object at least",
                        this.doePageControl_bindingObjects,
                        this.executionClassBindObjectControl.PopupGridPickerControl,
                        null
                        );
                script.Errors.Add(error);
            }
        }

        /// <summary>
        /// Maps the grid's type text to the code sp_bindexeclass receives. The match is exact and
        /// case-sensitive, and any other text yields null.
        /// </summary>
        private string GetBindingObjectType(string type)
        {
            if ("Application".Equals(type))
                return "ap";
            else if ("Login".Equals(type))
                return "lg";
            else if ("Procedure".Equals(type))
                return "pr";
            return null;
        }

        /// <summary>
        /// Doubles single quotes so a quote inside a value does not end the literal, e.g. a'b
        /// becomes a''b. Null is returned as null.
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

            executionClassBindObjectControl.Trl = this.Trl;
        }

        protected override bool HandleType(Quest.Toad.Trl.ITrl trl)
        {
            // Accepts only execution class Trl objects; the class name used in every bind call
            // comes from Trl.Name.
            return (trl is ExecutionClassTrl);
        }

        public override ScriptInfo GetScript()
        {
            ScriptInfo script = new ScriptInfo();

            this.CheckForErrors(script);

            NotificationInfo info =
                new NotificationInfo(ObjectActivity.Execute, this.Trl);

            // Errors stop generation before any selected row is read.
            if (script.Errors.Count > 0)
            {
                info.Append(Global.GetString("-- Errors encountered generating script"));
                info.Append("\n");
                info.Append(Global.GetString("-- Select items in the error list to the left"));
                script.NotificationInfo.Add(info);
                return script;
            }

            //Generate script to bind objects
            int[] array = this.executionClassBindObjectControl.PopupGridPickerControl.GridView.GetSelectedRows();
            // Row handles come from the current grid selection. A handle whose GetRow result is
            // null is skipped without output.
            for (int i = 0; i < array.Length; i++)
            {
                DataRowView row = (DataRowView)this.executionClassBindObjectControl.PopupGridPickerControl.GridView.GetRow(array[i]);
                if (row != null)
                {
                    // Surrounding whitespace and any NUL characters are removed before the name
                    // goes into the script.
                    string strName = row["name"].ToString().Trim().Replace("\0", "");
                    // The scope is read from the control for each row, so one scope applies to the
                    // whole selection.
                    string strScope = this.executionClassBindObjectControl.BindObjectScope.Trim().Replace("\0", "");
                    string strType = GetBindingObjectType(row["type"].ToString());
                    string strExecutionClass = this.Trl.Name;
                    // A fresh builder per row keeps each row's text separate before it is appended
                    // to info.
                    AseSqlBuilder sqlBuilder = new AseSqlBuilder(this.Connection);
                    sqlBuilder.Batch = true;
                    //if bind object is login or application for all databases
                    if ("lg".Equals(strType) || "ap".Equals(strType))
                    {
                        // Scope "All" binds server-wide. For login ab and class ec1 the call is
                        // sp_bindexeclass 'ab','lg',null,'ec1'.
                        if (strScope.Equals("All"))
                        {
                            sqlBuilder.AppendLine(string.Format("sp_bindexeclass '{0}','{1}',null,'{2}'\n{3}",
                                EscapeLiteral(strName), strType, EscapeLiteral(strExecutionClass), this.Connection.BatchTerminator));
                            info.Append(sqlBuilder.ToString());
                            continue;
                        }
                    }

                    //if bind object is login or application belongs to database
                    if ("lg".Equals(strType) || "ap".Equals(strType))
                    {
                        // Any other scope is passed as the database argument. Together, the two
                        // blocks end every login or application row with continue.
                        if (!strScope.Equals("All"))
                        {
                            sqlBuilder.AppendLine(string.Format("sp_bindexeclass '{0}','{1}','{2}','{3}'\n{4}",
                                EscapeLiteral(strName), strType, EscapeLiteral(strScope), EscapeLiteral(strExecutionClass), this.Connection.BatchTerminator));
                            info.Append(sqlBuilder.ToString());
                            continue;
                        }
                    }

                    //if bind object is stored procedure
                    strScope = QuotedUtil.Quote(this.Connection, strScope, true);
                    sqlBuilder.AppendLine(string.Format("use {0}", strScope));
                    sqlBuilder.AppendLine(this.Connection.BatchTerminator);
                    // Here the third argument is the row's owner rather than the scope.
                    string strOwner = row["owner"].ToString();
                    sqlBuilder.AppendLine(string.Format("sp_bindexeclass '{0}','{1}','{2}','{3}'\n{4}",
                        EscapeLiteral(strName), strType, EscapeLiteral(strOwner), EscapeLiteral(strExecutionClass), this.Connection.BatchTerminator));

                    info.Append(sqlBuilder.ToString());
                }
            }

            // All rows share one notification, so every row's statements form a single script.
            script.NotificationInfo.Add(info);

            return script;
        }

        protected override void Dispose(bool disposing)
        {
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
            this.doePageControl_bindingObjects = new DoePageControl();
            this.executionClassBindObjectControl = new ExecutionClassBindObjectControl();
            this.doePageControl_bindingObjects.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // globalImageListManager
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // doePageControl_bindingObjects
            // 
            this.doePageControl_bindingObjects.Controls.Add(this.executionClassBindObjectControl);
            this.doePageControl_bindingObjects.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageControl_bindingObjects, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControl_bindingObjects, "");
            this.doePageControl_bindingObjects.ImageIndex = 44;
            this.doePageControl_bindingObjects.Location = new System.Drawing.Point(144, 31);
            this.doePageControl_bindingObjects.Name = "doePageControl_bindingObjects";
            this.doePageControl_bindingObjects.ShowLabel = false;
            this.doePageControl_bindingObjects.ShowPage = true;
            this.doePageControl_bindingObjects.Size = new System.Drawing.Size(394, 342);
            this.doePageControl_bindingObjects.TabIndex = 7;
            this.doePageControl_bindingObjects.Text = "Binding Objects";
            // 
            // executionClassBindObjectControl
            // 
            this.executionClassBindObjectControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.executionClassBindObjectControl, "");
            this.helpTopicProvider.SetHelpTopic(this.executionClassBindObjectControl, "");
            this.executionClassBindObjectControl.Location = new System.Drawing.Point(0, 0);
            this.executionClassBindObjectControl.Name = "executionClassBindObjectControl";
            this.executionClassBindObjectControl.Size = new System.Drawing.Size(394, 342);
            this.executionClassBindObjectControl.TabIndex = 0;
            this.executionClassBindObjectControl.Trl = null;
            // 
            // ExecutionClassBindingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(538, 406);
            this.Controls.Add(doePageControl_bindingObjects);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.MinimumSize = new System.Drawing.Size(259, 188);
            this.Name = "ExecutionClassBindingForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doePageControl_bindingObjects});
            this.ShowSqlPage = true;
            this.Text = "Object Binding form";
            this.Controls.SetChildIndex(this.doePageControl_bindingObjects, 0);
            this.doePageControl_bindingObjects.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
