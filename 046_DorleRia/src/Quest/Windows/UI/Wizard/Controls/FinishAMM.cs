/*
 * Shows a fixed-layout finish page with a title, a details caption, a read-only multiline details
 * box, a prompt and a "View log" button. Layout uses hard-coded pixel positions, and anchors keep
 * the page's edges aligned when it is resized. The public properties pass text straight to the
 * matching child controls.
 */
namespace Quest.Windows.UI.Wizard.Controls
{
    using Quest.Windows.UI.Wizard;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class FinishAMM : WizardStepControl
    {
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblDetails;
        private TextBox txtDetails;
        private System.Windows.Forms.Label lblPrompt;
        private Button btnViewLog;
        private Container components;

        public FinishAMM()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Uses the base constructor that stores the names but skips the base resource setup.
        /// </summary>
        public FinishAMM(string name, string caption, string bannerCaption, string bannerText) : base(name, caption, bannerCaption, bannerText)
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblDetails = new System.Windows.Forms.Label();
            this.txtDetails = new TextBox();
            this.lblPrompt = new System.Windows.Forms.Label();
            this.btnViewLog = new Button();
            base.SuspendLayout();
            this.lblTitle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblTitle.Location = new Point(8, 0x10);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(0x198, 0x20);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "You have finished what you did :)";
            this.lblDetails.Location = new Point(8, 0x38);
            this.lblDetails.Name = "lblDetails";
            this.lblDetails.Size = new Size(0x98, 0x10);
            this.lblDetails.TabIndex = 0;
            this.lblDetails.Text = "&Details:";
            this.txtDetails.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtDetails.Location = new Point(8, 80);
            this.txtDetails.Multiline = true;
            this.txtDetails.Name = "txtDetails";
            this.txtDetails.ReadOnly = true;
            this.txtDetails.Size = new Size(0x198, 0x88);
            this.txtDetails.TabIndex = 1;
            this.txtDetails.Text = "";
            this.lblPrompt.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lblPrompt.Location = new Point(8, 0xe0);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Size = new Size(0xb0, 0x10);
            this.lblPrompt.TabIndex = 3;
            this.lblPrompt.Text = "To quit, click Finish";
            this.btnViewLog.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnViewLog.Location = new Point(0x158, 0xe0);
            this.btnViewLog.Name = "btnViewLog";
            this.btnViewLog.Size = new Size(0x48, 0x18);
            this.btnViewLog.TabIndex = 3;
            this.btnViewLog.Text = "View &log";
            base.Controls.Add(this.btnViewLog);
            base.Controls.Add(this.lblPrompt);
            base.Controls.Add(this.txtDetails);
            base.Controls.Add(this.lblDetails);
            base.Controls.Add(this.lblTitle);
            base.Name = "FinishAMM";
            base.Size = new Size(0x1a8, 0x108);
            base.ResumeLayout(false);
        }

        public string Details
        {
            get => 
                this.txtDetails.Text;
            set
            {
                this.txtDetails.Text = value;
            }
        }

        public string DetailsCaption
        {
            get => 
                this.lblDetails.Text;
            set
            {
                this.lblDetails.Text = value;
            }
        }

        public string Prompt
        {
            get => 
                this.lblPrompt.Text;
            set
            {
                this.lblPrompt.Text = value;
            }
        }

        public string Title
        {
            get => 
                this.lblTitle.Text;
            set
            {
                this.lblTitle.Text = value;
            }
        }
    }
}
