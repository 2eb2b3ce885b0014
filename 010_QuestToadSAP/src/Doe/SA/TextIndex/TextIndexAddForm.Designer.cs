using System.ComponentModel;
using System.Windows.Forms;
using Quest.Toad.Doe.Base;

namespace Quest.Toad.SAP.Doe.SA.TextIndex
{
    partial class TextIndexAddForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DoePageControl doePageControl_general;
        private TextIndexAddControl textIndexAddControl;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.doePageControl_general = new Quest.Toad.Doe.Base.DoePageControl();
            this.textIndexAddControl = new Quest.Toad.SAP.Doe.SA.TextIndex.TextIndexAddControl();
            this.doePageControl_general.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // toolTip
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // doePageControl_general
            // 
            this.doePageControl_general.Controls.Add(this.textIndexAddControl);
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
            // textIndexAddControl
            // 
            this.textIndexAddControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.textIndexAddControl, "");
            this.helpTopicProvider.SetHelpTopic(this.textIndexAddControl, "");
            this.textIndexAddControl.Location = new System.Drawing.Point(0, 0);
            this.textIndexAddControl.Name = "textIndexAddControl";
            this.textIndexAddControl.Size = new System.Drawing.Size(480, 365);
            this.textIndexAddControl.TabIndex = 0;
            this.textIndexAddControl.Trl = null;
            // 
            // TextIndexAddForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(624, 429);
            this.Controls.Add(this.doePageControl_general);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.MinimumSize = new System.Drawing.Size(600, 400);
            this.Name = "TextIndexAddForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doePageControl_general});
            this.ShowSqlPage = true;
            this.Text = "Text Index Add Form";
            this.Controls.SetChildIndex(this.doePageControl_general, 0);
            this.doePageControl_general.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
