/*
 * Shows the roles of the assigned Connection as entries in a single image list box that fills the
 * control, each entry pairing a role name with its icon index.
 */
using DevExpress.XtraEditors;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.SAPHana.Trl.SAPHana.Role;
using Quest.Toad.Trl;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Quest.Toad.SAPHana.Doe.SAPHana.User
{
    public class RoleListControl : BaseUserImageListControl
    {
        private IContainer components;
        private ImageListBoxControl imageListBoxControl1;

        public RoleListControl()
        {
            this.InitializeComponent();
        }

        public Connection Connection { get; set; }

        public void Clear() =>
             imageListBoxControl1.Items.Clear();

        public void LoadAllLogins()
        {
            // Batching the refill inside BeginUpdate/EndUpdate, with EndUpdate in finally, means
            // the list resumes redrawing even if fetching the roles throws.
            imageListBoxControl1.BeginUpdate();
            try
            {
                imageListBoxControl1.Items.Clear();
                // Connection should be assigned before this call, since it is handed straight to
                // RoleListTrl to fetch the roles.
                RoleListTrl roles = new RoleListTrl("", Connection);

                foreach (ITrl trl in roles.GetTrls())
                {
                    imageListBoxControl1.Items.Add(new DevExpress.XtraEditors.Controls.ImageListBoxItem(trl.Name, trl.ImageIndex()));
                }
            }
            finally
            {
                imageListBoxControl1.EndUpdate();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.imageListBoxControl1 = new ImageListBoxControl();
            ((ISupportInitialize)(this.imageListBoxControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // imageListBoxControl1
            // 
            this.imageListBoxControl1.Dock = DockStyle.Fill;
            this.globalImageListManager.SetGlobalImages(this.imageListBoxControl1, new string[] { "ImageList" });
            this.helpTopicProvider.SetHelpFile(this.imageListBoxControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.imageListBoxControl1, "");
            this.imageListBoxControl1.Location = new Point(0, 0);
            this.imageListBoxControl1.Name = "imageListBoxControl1";
            this.imageListBoxControl1.Size = new Size(285, 340);
            this.imageListBoxControl1.TabIndex = 0;
            // 
            // RoleListControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.imageListBoxControl1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "LoginListControl";
            this.Size = new Size(285, 340);
            ((ISupportInitialize)(this.imageListBoxControl1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
