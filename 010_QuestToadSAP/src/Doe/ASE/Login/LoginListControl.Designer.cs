using DevExpress.XtraEditors;
using Quest.Toad.Controls;

namespace Quest.Toad.SAP.Doe.ASE.Login
{
    partial class LoginListControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            imageListBoxControl1 = new ImageListBoxControl();
            ((System.ComponentModel.ISupportInitialize) (imageListBoxControl1)).BeginInit();
            SuspendLayout();
            // 
            // imageListBoxControl1
            // 
            imageListBoxControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            globalImageListManager.SetGlobalImages(imageListBoxControl1, new [] {"ImageList"});
            helpTopicProvider.SetHelpFile(imageListBoxControl1, "");
            helpTopicProvider.SetHelpTopic(imageListBoxControl1, "");
            imageListBoxControl1.Location = new System.Drawing.Point(0, 0);
            imageListBoxControl1.Name = "imageListBoxControl1";
            imageListBoxControl1.Size = new System.Drawing.Size(285, 340);
            imageListBoxControl1.TabIndex = 0;
            // 
            // LoginListControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(imageListBoxControl1);
            helpTopicProvider.SetHelpFile(this, "");
            helpTopicProvider.SetHelpTopic(this, "");
            Name = "LoginListControl";
            Size = new System.Drawing.Size(285, 340);
            ((System.ComponentModel.ISupportInitialize) (imageListBoxControl1)).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private ImageListBoxControl imageListBoxControl1;
    }
}
