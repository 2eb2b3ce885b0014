using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quest.Toad.Doe.Base;

namespace Quest.Toad.SAP.Doe.SA.ConfigurationObject
{
    partial class TextConfigurationObjectAddForm
    {
        private IContainer components = null;
        private DoePageControl doePageControl_general;
        private TextConfigurationObjectAddControl textConfigurationObjectAddControl;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.doePageControl_general = new Quest.Toad.Doe.Base.DoePageControl();
            this.textConfigurationObjectAddControl = new Quest.Toad.SAP.Doe.SA.ConfigurationObject.TextConfigurationObjectAddControl();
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
            this.doePageControl_general.Controls.Add(this.textConfigurationObjectAddControl);
            this.doePageControl_general.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageControl_general, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControl_general, "");
            this.doePageControl_general.ImageIndex = 44;
            this.doePageControl_general.Location = new System.Drawing.Point(144, 31);
            this.doePageControl_general.Name = "doePageControl_general";
            this.doePageControl_general.ShowLabel = false;
            this.doePageControl_general.ShowPage = true;
            this.doePageControl_general.Size = new System.Drawing.Size(480, 365);
            this.doePageControl_general.TabIndex = 7;
            this.doePageControl_general.Text = "General";
            // 
            // textConfigurationObjectAddControl
            // 
            this.textConfigurationObjectAddControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.textConfigurationObjectAddControl, "");
            this.helpTopicProvider.SetHelpTopic(this.textConfigurationObjectAddControl, "");
            this.textConfigurationObjectAddControl.Location = new System.Drawing.Point(0, 0);
            this.textConfigurationObjectAddControl.Name = "textConfigurationObjectAddControl";
            this.textConfigurationObjectAddControl.Size = new System.Drawing.Size(480, 365);
            this.textConfigurationObjectAddControl.TabIndex = 0;
            this.textConfigurationObjectAddControl.Trl = null;
            // 
            // TextConfigurationObjectAddForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(624, 429);
            this.Controls.Add(this.doePageControl_general);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.Name = "TextConfigurationObjectAddForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doePageControl_general});
            this.ShowSqlPage = true;
            this.Text = "Text Config. Object Add Form";
            this.Controls.SetChildIndex(this.doePageControl_general, 0);
            this.doePageControl_general.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
