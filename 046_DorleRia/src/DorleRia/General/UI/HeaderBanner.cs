/*
 * Shows a 384 by 60 pixel header strip with a 49-pixel picture at the left, a main caption, an
 * optional body line beside it, and a thin sunken line along the bottom. The public properties
 * read from and write to the child controls built in InitializeComponent, so the control keeps no
 * copy of its texts or image.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DorleRia.General.UI
{
	/// <summary>
	/// Summary description for HeaderBanner.
	/// </summary>
	public class HeaderBanner : UserControlBaseSC
	{
		private System.Windows.Forms.Panel panelMainBanner;
		private System.Windows.Forms.Label labelBody;
		private System.Windows.Forms.Label labelMain;
		protected internal System.Windows.Forms.PictureBox pictureBoxBanner;
        private Label lblBottomSpan;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;





		/// <summary>
		/// All child controls exist only after InitializeComponent has run, so the properties below
		/// are usable as soon as the constructor returns.
		/// </summary>
		public HeaderBanner()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #region Component Designer generated code
        /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(HeaderBanner));
            this.panelMainBanner = new System.Windows.Forms.Panel();
            this.labelBody = new System.Windows.Forms.Label();
            this.lblBottomSpan = new System.Windows.Forms.Label();
            this.labelMain = new System.Windows.Forms.Label();
            this.pictureBoxBanner = new System.Windows.Forms.PictureBox();
            this.panelMainBanner.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMainBanner
            // 
            this.panelMainBanner.Controls.Add(this.labelBody);
            this.panelMainBanner.Controls.Add(this.lblBottomSpan);
            this.panelMainBanner.Controls.Add(this.labelMain);
            this.panelMainBanner.Controls.Add(this.pictureBoxBanner);
            this.panelMainBanner.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMainBanner.Location = new System.Drawing.Point(0, 0);
            this.panelMainBanner.Name = "panelMainBanner";
            this.panelMainBanner.Size = new System.Drawing.Size(384, 60);
            this.panelMainBanner.TabIndex = 11;
            // 
            // labelBody
            // 
            this.labelBody.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelBody.BackColor = System.Drawing.Color.Transparent;
            this.labelBody.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.labelBody.Location = new System.Drawing.Point(52, 32);
            this.labelBody.Name = "labelBody";
            this.labelBody.Size = new System.Drawing.Size(328, 16);
            this.labelBody.TabIndex = 29;
            this.labelBody.Text = "Body text";
            // 
            // lblBottomSpan
            // 
            this.lblBottomSpan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblBottomSpan.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBottomSpan.Location = new System.Drawing.Point(0, 56);
            this.lblBottomSpan.Name = "lblBottomSpan";
            this.lblBottomSpan.Size = new System.Drawing.Size(384, 2);
            this.lblBottomSpan.TabIndex = 30;
            // 
            // labelMain
            // 
            this.labelMain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelMain.BackColor = System.Drawing.Color.Transparent;
            this.labelMain.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMain.Location = new System.Drawing.Point(52, 16);
            this.labelMain.Name = "labelMain";
            this.labelMain.Size = new System.Drawing.Size(328, 40);
            this.labelMain.TabIndex = 28;
            this.labelMain.Text = "HeaderText";
            // 
            // pictureBoxBanner
            // 
            this.pictureBoxBanner.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxBanner.Image")));
            this.pictureBoxBanner.Location = new System.Drawing.Point(0, 4);
            this.pictureBoxBanner.Name = "pictureBoxBanner";
            this.pictureBoxBanner.Size = new System.Drawing.Size(49, 49);
            this.pictureBoxBanner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxBanner.TabIndex = 27;
            this.pictureBoxBanner.TabStop = false;
            // 
            // HeaderBanner
            // 
            this.Controls.Add(this.panelMainBanner);
            this.Name = "HeaderBanner";
            this.Size = new System.Drawing.Size(384, 60);
            this.Resize += new System.EventHandler(this.HeaderBanner_Resize);
            this.panelMainBanner.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion Component Designer generated code

		#region control events
		private void HeaderBanner_Resize(object sender, System.EventArgs e)
		{
		

		}
		#endregion
		#region control properties

		public string HeaderText
		{
            get { return labelMain.Text; }
            set { 	labelMain.Text = value; }
		}
		public string BodyText
		{
			get { return labelBody.Text;}
			set { 
				// A null, empty or whitespace-only value such as "  " hides the body label, so the
				// banner shows only the main caption. Text such as "Ready" shows the label again,
				// and each later assignment repeats this check.
				labelBody.Text = value; 
				if ( labelBody.Text == null || 
					labelBody.Text.Trim() == String.Empty)
					labelBody.Hide();
				else
					labelBody.Show();
				}
		}
		/// <summary>
		/// Replaces the picture in the box at the banner's left edge. CenterImage mode centres the
		/// image in the 49 by 49 box without scaling it.
		/// </summary>
		public Image RightBanner
		{
			get { return pictureBoxBanner.Image;}
			set { pictureBoxBanner.Image = value;}
		}

        /// <summary>
        /// The span is a 2-pixel-high Fixed3D label that draws the bottom line. Its Visible getter
        /// also reports false while the banner itself is not shown.
        /// </summary>
        public bool ShowBottomSpan
        {
            get { return lblBottomSpan.Visible; }
            set { lblBottomSpan.Visible = value; }
        }
		#endregion
	}
}
