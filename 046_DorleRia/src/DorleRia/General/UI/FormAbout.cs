/*
 * Builds and shows a fixed-size modal about dialog. The constructor binds the instance first, then
 * lays out the designer controls, then writes the version from that instance's link parameters
 * into the build label. Execute copies the title, background image, heading and licence details
 * from an AboutEventArgs onto a new form, chooses which licence lines to show, and reports how the
 * dialog closed.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DorleRia.Schema.Common.Pl;
using DorleRia.General.SysInterfaces;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace DorleRia.General.UI
{
    public class FormAbout : FormBaseSC
    {
        private Label labelURL;

        private HyperLinkEdit hyperLinkEditMail;

        private HyperLinkEdit hyperLinkEditURL;

        private Label labelMail;

        private PictureBox pictureBoxBackgroud;

        private Label labelEULA;

        private Panel panelMain;

        private Label lblAppType;

        private Label labelBuild;

        private Label labelBuildNumber;

        private Label label2;

        private Label label3;

        private Label labelReserver;

        private HyperLinkEdit hyperLinkEdit1;

        private SimpleButton btnOK;

        private Label label4;

        private Label lblDaysLeft;

        private Label lblExpirationDate;

        private IContainer components = null;

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormAbout));
            this.panelMain = new Panel();
            this.btnOK = new SimpleButton();
            this.hyperLinkEdit1 = new HyperLinkEdit();
            this.labelReserver = new Label();
            this.labelBuildNumber = new Label();
            this.labelBuild = new Label();
            this.lblAppType = new Label();
            this.labelEULA = new Label();
            this.label4 = new Label();
            this.labelURL = new Label();
            this.hyperLinkEditMail = new HyperLinkEdit();
            this.hyperLinkEditURL = new HyperLinkEdit();
            this.labelMail = new Label();
            this.pictureBoxBackgroud = new PictureBox();
            this.label2 = new Label();
            this.label3 = new Label();
            this.lblExpirationDate = new Label();
            this.lblDaysLeft = new Label();
            this.panelMain.SuspendLayout();
            this.hyperLinkEdit1.Properties.BeginInit();
            this.hyperLinkEditMail.Properties.BeginInit();
            this.hyperLinkEditURL.Properties.BeginInit();
            ((ISupportInitialize)this.pictureBoxBackgroud).BeginInit();
            base.SuspendLayout();
            this.panelMain.Controls.Add(this.btnOK);
            this.panelMain.Controls.Add(this.hyperLinkEdit1);
            this.panelMain.Controls.Add(this.labelReserver);
            this.panelMain.Controls.Add(this.labelBuildNumber);
            this.panelMain.Controls.Add(this.lblDaysLeft);
            this.panelMain.Controls.Add(this.lblExpirationDate);
            this.panelMain.Controls.Add(this.labelBuild);
            this.panelMain.Controls.Add(this.lblAppType);
            this.panelMain.Controls.Add(this.labelEULA);
            this.panelMain.Controls.Add(this.label4);
            this.panelMain.Controls.Add(this.labelURL);
            this.panelMain.Controls.Add(this.hyperLinkEditMail);
            this.panelMain.Controls.Add(this.hyperLinkEditURL);
            this.panelMain.Controls.Add(this.labelMail);
            this.panelMain.Controls.Add(this.pictureBoxBackgroud);
            this.panelMain.Controls.Add(this.label2);
            this.panelMain.Controls.Add(this.label3);
            this.panelMain.Dock = DockStyle.Fill;
            this.panelMain.Location = new Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new Size(376, 440);
            this.panelMain.TabIndex = 18;
            this.btnOK.Location = new Point(270, 364);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK1_Click);
            this.hyperLinkEdit1.EditValue = "http://support.vendor.example";
            this.hyperLinkEdit1.Location = new Point(97, 410);
            this.hyperLinkEdit1.Name = "hyperLinkEdit1";
            this.hyperLinkEdit1.Properties.Appearance.BackColor = Color.White;
            this.hyperLinkEdit1.Properties.Appearance.Options.UseBackColor = true;
            this.hyperLinkEdit1.Properties.BorderStyle = BorderStyles.NoBorder;
            this.hyperLinkEdit1.Size = new Size(138, 18);
            this.hyperLinkEdit1.TabIndex = 46;
            this.labelReserver.BackColor = Color.White;
            this.labelReserver.Location = new Point(12, 193);
            this.labelReserver.Name = "labelReserver";
            this.labelReserver.Size = new Size(264, 16);
            this.labelReserver.TabIndex = 45;
            this.labelReserver.Text = "© Vendor Corp. 2006. All rights reserved.";
            this.labelBuildNumber.AutoSize = true;
            this.labelBuildNumber.BackColor = Color.White;
            this.labelBuildNumber.Location = new Point(306, 39);
            this.labelBuildNumber.Name = "labelBuildNumber";
            this.labelBuildNumber.Size = new Size(13, 13);
            this.labelBuildNumber.TabIndex = 44;
            this.labelBuildNumber.Text = "0";
            this.labelBuild.AutoSize = true;
            this.labelBuild.BackColor = Color.White;
            this.labelBuild.Location = new Point(267, 39);
            this.labelBuild.Name = "labelBuild";
            this.labelBuild.Size = new Size(33, 13);
            this.labelBuild.TabIndex = 43;
            this.labelBuild.Text = "Build:";
            this.lblAppType.BackColor = Color.White;
            this.lblAppType.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold, GraphicsUnit.Point, 204);
            this.lblAppType.Image = (Image)resources.GetObject("lblAppType.Image");
            this.lblAppType.Location = new Point(218, 8);
            this.lblAppType.Name = "lblAppType";
            this.lblAppType.Size = new Size(136, 24);
            this.lblAppType.TabIndex = 41;
            this.lblAppType.Text = "Trial Version";
            this.labelEULA.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.labelEULA.Location = new Point(12, 216);
            this.labelEULA.Name = "labelEULA";
            this.labelEULA.Size = new Size(320, 80);
            this.labelEULA.TabIndex = 39;
            this.labelEULA.Text = resources.GetString("labelEULA.Text");
            this.label4.AutoSize = true;
            this.label4.BackColor = Color.White;
            this.label4.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, 0);
            this.label4.Location = new Point(12, 412);
            this.label4.Name = "label4";
            this.label4.Size = new Size(79, 13);
            this.label4.TabIndex = 38;
            this.label4.Text = "Support Link";
            this.labelURL.AutoSize = true;
            this.labelURL.BackColor = Color.White;
            this.labelURL.Location = new Point(12, 324);
            this.labelURL.Name = "labelURL";
            this.labelURL.Size = new Size(109, 13);
            this.labelURL.TabIndex = 38;
            this.labelURL.Text = "or visit our website at:";
            this.hyperLinkEditMail.EditValue = "support@vendor.example";
            this.hyperLinkEditMail.Location = new Point(124, 303);
            this.hyperLinkEditMail.Name = "hyperLinkEditMail";
            this.hyperLinkEditMail.Properties.Appearance.BackColor = Color.White;
            this.hyperLinkEditMail.Properties.Appearance.Options.UseBackColor = true;
            this.hyperLinkEditMail.Properties.BorderStyle = BorderStyles.NoBorder;
            this.hyperLinkEditMail.Properties.ReadOnly = true;
            this.hyperLinkEditMail.Size = new Size(176, 18);
            this.hyperLinkEditMail.TabIndex = 1;
            this.hyperLinkEditMail.OpenLink += new OpenLinkEventHandler(this.hyperLinkEditMail_OpenLink);
            this.hyperLinkEditURL.EditValue = "http://www.vendor.example";
            this.hyperLinkEditURL.Location = new Point(124, 322);
            this.hyperLinkEditURL.Name = "hyperLinkEditURL";
            this.hyperLinkEditURL.Properties.Appearance.BackColor = Color.White;
            this.hyperLinkEditURL.Properties.Appearance.Options.UseBackColor = true;
            this.hyperLinkEditURL.Properties.BorderStyle = BorderStyles.NoBorder;
            this.hyperLinkEditURL.Size = new Size(120, 18);
            this.hyperLinkEditURL.TabIndex = 2;
            this.labelMail.AutoSize = true;
            this.labelMail.BackColor = Color.White;
            this.labelMail.Location = new Point(12, 304);
            this.labelMail.Name = "labelMail";
            this.labelMail.Size = new Size(63, 13);
            this.labelMail.TabIndex = 38;
            this.labelMail.Text = "via email at:";
            this.pictureBoxBackgroud.BackColor = SystemColors.InactiveCaptionText;
            this.pictureBoxBackgroud.Dock = DockStyle.Fill;
            this.pictureBoxBackgroud.ErrorImage = null;
            this.pictureBoxBackgroud.InitialImage = null;
            this.pictureBoxBackgroud.Location = new Point(0, 0);
            this.pictureBoxBackgroud.Name = "pictureBoxBackgroud";
            this.pictureBoxBackgroud.Size = new Size(376, 440);
            this.pictureBoxBackgroud.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pictureBoxBackgroud.TabIndex = 33;
            this.pictureBoxBackgroud.TabStop = false;
            this.label2.AutoSize = true;
            this.label2.BackColor = Color.White;
            this.label2.Location = new Point(40, 344);
            this.label2.Name = "label2";
            this.label2.Size = new Size(33, 13);
            this.label2.TabIndex = 43;
            this.label2.Text = "Build:";
            this.label3.AutoSize = true;
            this.label3.BackColor = Color.White;
            this.label3.Location = new Point(72, 344);
            this.label3.Name = "label3";
            this.label3.Size = new Size(13, 13);
            this.label3.TabIndex = 44;
            this.label3.Text = "0";
            this.lblExpirationDate.AutoSize = true;
            this.lblExpirationDate.BackColor = Color.White;
            this.lblExpirationDate.Location = new Point(12, 357);
            this.lblExpirationDate.Name = "lblExpirationDate";
            this.lblExpirationDate.Size = new Size(80, 13);
            this.lblExpirationDate.TabIndex = 43;
            this.lblExpirationDate.Text = "Expiration date:";
            this.lblDaysLeft.AutoSize = true;
            this.lblDaysLeft.BackColor = Color.White;
            this.lblDaysLeft.Location = new Point(12, 374);
            this.lblDaysLeft.Name = "lblDaysLeft";
            this.lblDaysLeft.Size = new Size(51, 13);
            this.lblDaysLeft.TabIndex = 43;
            this.lblDaysLeft.Text = "Days left:";
            base.AutoScaleBaseSize = new Size(5, 13);
            base.ClientSize = new Size(376, 440);
            base.Controls.Add(this.panelMain);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FormAbout";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "About DB2 Schema Compare";
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            this.hyperLinkEdit1.Properties.EndInit();
            this.hyperLinkEditMail.Properties.EndInit();
            this.hyperLinkEditURL.Properties.EndInit();
            ((ISupportInitialize)this.pictureBoxBackgroud).EndInit();
            base.ResumeLayout(false);
        }

        public FormAbout(CNSInstance cnsminstance)
        {
            // SetInstance must run before MyInitializeComponents, which reads the instance back
            // through GetInstance.
            base.SetInstance(cnsminstance);
            this.InitializeComponent();
            this.MyInitializeComponents();
        }

        public static bool Execute(CNSInstance cnsminstance, AboutEventArgs args)
        {
            FormAbout formAbout = new FormAbout(cnsminstance);
            formAbout.Text = args.AppAbout;
            formAbout.pictureBoxBackgroud.Image = args.BackImage;
            formAbout.lblAppType.Text = args.AppType;
            // Release hides both licence lines. Trial and Beta fill them, writing the date as
            // two-digit day, month and year joined by dashes under the invariant culture. Any
            // other value keeps the designer texts.
            switch (args.License)
            {
                case LicType.Release:
                    formAbout.lblDaysLeft.Visible = false;
                    formAbout.lblExpirationDate.Visible = false;
                    break;

                case LicType.Trial:
                    formAbout.lblDaysLeft.Text = args.DaysLeft.ToString() + " Days left";
                    formAbout.lblExpirationDate.Text = "Expiration date: " + args.ExpirationDate.ToString("dd-MM-yy", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                    break;

                case LicType.Beta:
                    formAbout.lblDaysLeft.Text = args.DaysLeft.ToString() + " Days left";
                    formAbout.lblExpirationDate.Text = "Expiration date: " + args.ExpirationDate.ToString("dd-MM-yy", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                    break;
            }
            bool result;
            try
            {
                result = (formAbout.ShowDialog() == DialogResult.OK);
            }
            catch
            {
                // An exception while the dialog is shown is swallowed and counted as a success.
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Releases the component container when it exists, then lets the base form clean up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        private void MyInitializeComponents()
        {
            // The cast throws if LinkParameters is not a CNSParameters.
            this.labelBuildNumber.Text = ((CNSParameters)((CNSInstance)base.GetInstance()).LinkParameters).Version;
        }

        private void hyperLinkEditMail_OpenLink(object sender, OpenLinkEventArgs e)
        {
            // The check ignores case, so a value that already starts with the scheme, in any
            // casing, is passed on unchanged. Otherwise the scheme is prepended before the link
            // opens.
            if (!e.EditValue.ToString().ToLower().StartsWith("mailto:"))
            {
                e.EditValue = "mailto:" + e.EditValue.ToString();
            }
        }

        private void btnOK1_Click(object sender, EventArgs e)
        {
            base.Close();
        }
    }
}
