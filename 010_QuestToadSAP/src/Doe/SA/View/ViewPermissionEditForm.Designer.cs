namespace Quest.Toad.SAP.Doe.SA.View
{
    partial class ViewPermissionEditForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.viewPermissionEditControl = new Quest.Toad.SAP.Doe.SA.View.ViewPermissionEditControl();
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
            this.doePageControl_general.Controls.Add(this.viewPermissionEditControl);
            this.doePageControl_general.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageControl_general, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControl_general, "");
            this.doePageControl_general.ImageIndex = 44;
            this.doePageControl_general.Location = new System.Drawing.Point(144, 31);
            this.doePageControl_general.Name = "doePageControl_general";
            this.doePageControl_general.ShowLabel = false;
            this.doePageControl_general.ShowPage = true;
            this.doePageControl_general.Size = new System.Drawing.Size(514, 365);
            this.doePageControl_general.TabIndex = 7;
            this.doePageControl_general.Text = "General";
            // 
            // viewPermissionEditControl
            // 
            this.viewPermissionEditControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.viewPermissionEditControl, "");
            this.helpTopicProvider.SetHelpTopic(this.viewPermissionEditControl, "");
            this.viewPermissionEditControl.Location = new System.Drawing.Point(0, 0);
            this.viewPermissionEditControl.Name = "viewPermissionEditControl";
            this.viewPermissionEditControl.Size = new System.Drawing.Size(514, 365);
            this.viewPermissionEditControl.TabIndex = 0;
            this.viewPermissionEditControl.TableName = "";
            this.viewPermissionEditControl.TableOwner = "";
            this.viewPermissionEditControl.ViewTrl = null;
            // 
            // ViewPermissionEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(658, 429);
            this.Controls.Add(this.doePageControl_general);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.Name = "ViewPermissionEditForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doePageControl_general});
            this.ShowSqlPage = true;
            this.Text = "View Permission Edit Form";
            this.Controls.SetChildIndex(this.doePageControl_general, 0);
            this.doePageControl_general.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Quest.Toad.Doe.Base.DoePageControl doePageControl_general;
        private ViewPermissionEditControl viewPermissionEditControl;
    }
}
