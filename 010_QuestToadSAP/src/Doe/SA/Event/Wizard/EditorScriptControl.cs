/*
 * Puts an SQL editor on a wizard page, so a caller can load a script and a database connection
 * into it and read the edited script back.
 */
using System.Windows.Forms;

using Quest.Toad.SAP.Doe.Base.Controls;
using Quest.Toad.Editor;
using Quest.Toad.Db;

namespace Quest.Toad.SAP.Doe.SA.Event.Wizard
{
    public class EditorScriptControl : BaseWizardPageInnerControl 
    {
        public EditorScriptControl()
        {
            InitializeComponent();
        }

        public string Script
        {
            // Each read calls SendSql on the editor, and no copy of the script is kept in this
            // class.
            get { return this.editorControl.SendSql(); }

            set
            {
                editorControl.Editor.Text = "";
       
                this.editorControl.ReceiveSql(value);
            }
        }

        public override IConnection Connection
        {
            set
            {
                // The base page and the editor get the same connection object.
                base.Connection = value;

                this.editorControl.Connection = value;
            }
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private Label label1;
        private EditorControl editorControl;

        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose call and not when disposing is
            // false.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.editorControl = new EditorControl();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.helpTopicProvider.SetHelpFile(this.label1, "");
            this.helpTopicProvider.SetHelpTopic(this.label1, "");
            this.label1.Location = new System.Drawing.Point(7, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(140, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Script is sent from sql editor";
            // 
            // editorControl
            // 
            this.editorControl.AllowDrop = true;
            this.editorControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.editorControl.AutoList = true;
            this.editorControl.EditorForm = null;
            this.editorControl.Encoding = null;
            this.helpTopicProvider.SetHelpFile(this.editorControl, "");
            this.helpTopicProvider.SetHelpTopic(this.editorControl, "");
            this.editorControl.HighlightDateRangeLabels = false;
            this.editorControl.HighPerformanceMode = false;
            this.editorControl.Location = new System.Drawing.Point(12, 36);
            this.editorControl.Name = "editorControl";
            this.editorControl.ReadOnly = false;
            this.editorControl.Size = new System.Drawing.Size(475, 239);
            this.editorControl.TabIndex = 1;
            // 
            // EditorScriptControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.editorControl);
            this.Controls.Add(this.label1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "EditorScriptControl";
            this.Size = new System.Drawing.Size(501, 290);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
