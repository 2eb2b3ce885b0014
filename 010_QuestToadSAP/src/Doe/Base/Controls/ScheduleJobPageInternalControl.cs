/*
 * Shows two radio choices, running a script immediately or on a schedule, and a button that raises
 * SpecifyScheduleEvent when clicked. The button is enabled only while the scheduling choice is
 * selected, and IsExecuteImmediately reports whether the first choice is picked.
 */
namespace Quest.Toad.SAP.Doe.Base.Controls
{
    #region Using Directives

    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using DevExpress.XtraEditors;

    using Quest.Toad.Controls;
    using Quest.Toad.Util;

    #endregion

    public class ScheduleJobPageInternalControl : BaseUserControlWithTrl
    {
        #region Private Fields

        private RadioGroup radioGroup1;
        private SimpleButton simpleButtonScheduling;
        private System.ComponentModel.IContainer components;

        #endregion

        public ScheduleJobPageInternalControl()
        {
            this.InitializeComponent();
            // Starts on the first item, so IsExecuteImmediately reads true until the user switches
            // to the scheduling item.
            this.radioGroup1.SelectedIndex = 0;
        }

        #region Events

        public event EventHandler SpecifyScheduleEvent;

        #endregion

        #region Event Handlers
        private void simpleButtonScheduling_Click(object sender, EventArgs e)
        {
            // With no subscribers the click does nothing; the button itself is passed on as the
            // sender.
            if (this.SpecifyScheduleEvent != null)
            {
                this.SpecifyScheduleEvent(sender, e);
            }
        }

        public bool IsExecuteImmediately
        {
            get
            {
                // Only index 0 counts as immediate; index 1 or no selection (-1) yields false.
                return this.radioGroup1.SelectedIndex == 0;
            }
        }

        private void radioGroup1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 1 is the scheduling item, so the button is usable only for that choice and is
            // disabled again when index 0 is picked.
            this.simpleButtonScheduling.Enabled = (this.radioGroup1.SelectedIndex == 1);
        }

        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code
        private void InitializeComponent()
        {
            this.simpleButtonScheduling = new DevExpress.XtraEditors.SimpleButton();
            this.radioGroup1 = new DevExpress.XtraEditors.RadioGroup();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // simpleButtonScheduling
            // 
            this.simpleButtonScheduling.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.simpleButtonScheduling, "");
            this.helpTopicProvider.SetHelpTopic(this.simpleButtonScheduling, "");
            this.simpleButtonScheduling.Location = new System.Drawing.Point(0, 54);
            this.simpleButtonScheduling.Name = "simpleButtonScheduling";
            this.simpleButtonScheduling.Size = new System.Drawing.Size(245, 23);
            this.simpleButtonScheduling.TabIndex = 2;
            this.simpleButtonScheduling.Text = "Specify Scheduling";
            this.simpleButtonScheduling.Click += new System.EventHandler(this.simpleButtonScheduling_Click);
            // 
            // radioGroup1
            // 
            this.radioGroup1.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.radioGroup1, "");
            this.helpTopicProvider.SetHelpTopic(this.radioGroup1, "");
            this.radioGroup1.Location = new System.Drawing.Point(0, 0);
            this.radioGroup1.Name = "radioGroup1";
            this.radioGroup1.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Executing script immediately"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Executing script as scheduling")});
            this.radioGroup1.Size = new System.Drawing.Size(245, 54);
            this.radioGroup1.TabIndex = 3;
            this.radioGroup1.SelectedIndexChanged += new System.EventHandler(this.radioGroup1_SelectedIndexChanged);
            // 
            // ScheduleJobPageInternalControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.simpleButtonScheduling);
            this.Controls.Add(this.radioGroup1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "ScheduleJobPageInternalControl";
            this.Size = new System.Drawing.Size(245, 327);
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup1.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
    #endregion
}
