/*
 * Wizard page that asks for the new schedule's name through a single text box and exposes it as
 * ScheduleName. The getter returns the "<Untitled-Schedule>" placeholder whenever the box is null
 * or empty, so callers reading the property never receive an empty name.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quest.Toad.SAP.Doe.Base.Controls;

namespace Quest.Toad.SAP.Doe.SA.Event.Wizard
{
    public class SpecifyScheduleNameControl : BaseWizardPageInnerControl
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Placeholder returned by the ScheduleName getter when the text box is blank.
        /// </summary>
        private readonly string UntitledScheduleName = "<Untitled-Schedule>";

        public SpecifyScheduleNameControl()
        {
            InitializeComponent();
        }

        public string ScheduleName
        {
            // For example, a blank box reads back as "<Untitled-Schedule>", while "Nightly" is
            // returned unchanged.
            get { return string.IsNullOrEmpty(teScheduleName.Text) ? this.UntitledScheduleName : teScheduleName.Text; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    teScheduleName.Text = this.UntitledScheduleName;
                teScheduleName.Text = value;
            }
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.teScheduleName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.teScheduleName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // teScheduleName
            // 
            this.teScheduleName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.helpTopicProvider.SetHelpFile(this.teScheduleName, "");
            this.helpTopicProvider.SetHelpTopic(this.teScheduleName, "");
            this.teScheduleName.Location = new System.Drawing.Point(12, 44);
            this.teScheduleName.Name = "teScheduleName";
            this.teScheduleName.Size = new System.Drawing.Size(462, 20);
            this.teScheduleName.TabIndex = 10;
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            this.labelControl1.Location = new System.Drawing.Point(12, 15);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(223, 13);
            this.labelControl1.TabIndex = 9;
            this.labelControl1.Text = "What do you want to name the new schedule?";
            // 
            // SpecifyScheduleNameControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.teScheduleName);
            this.Controls.Add(this.labelControl1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "SpecifyScheduleNameControl";
            this.Size = new System.Drawing.Size(501, 280);
            ((System.ComponentModel.ISupportInitialize)(this.teScheduleName.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.TextEdit teScheduleName;
        private DevExpress.XtraEditors.LabelControl labelControl1;
    }
}
