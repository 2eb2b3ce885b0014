/*
 * Rename dialog for SAP HANA objects that keeps the base rename form's behaviour and only sets its
 * own label look, size limits, title and help bindings.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Quest.Toad.Doe;

namespace Quest.Toad.SAPHana.Doe
{
    public class SAPHanaRenameEditForm : RenameEditForm
    {
        private IContainer components;

        public SAPHanaRenameEditForm()
            : base()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// The designer container is released only on explicit disposal, and only if it exists; the
        /// base form then releases its own resources.
        /// </summary>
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

        // required method for Designer support - do not modify
        // the contents of this method with the code editor
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SAPHanaRenameEditForm));
            ((System.ComponentModel.ISupportInitialize)(this.table)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();

            this.pageLabel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pageLabel.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.pageLabel.Appearance.ForeColor = System.Drawing.Color.Black;
            this.pageLabel.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("pageLabel.Appearance.Image")));
            this.pageLabel.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.pageLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.helpTopicProvider.SetHelpFile(this.pageLabel, "");
            this.helpTopicProvider.SetHelpTopic(this.pageLabel, "");
            // 
            // SAPHanaRenameEditForm
            //
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(624, 405);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.MinimumSize = new System.Drawing.Size(500, 300);
            this.Name = "SAPHanaRenameEditForm";
            this.Text = "Rename objects";

            ((System.ComponentModel.ISupportInitialize)(this.table)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
