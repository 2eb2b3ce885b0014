/*
 * Lays out a fixed-size, screen-centered dialog with no taskbar entry, built from five docked
 * bands: a 59-pixel header holding a bold caption, a detail label and an image, a 3-pixel
 * separator, a filling client panel, another separator, and a 44-pixel footer with OK and Cancel
 * buttons. The constructor builds the layout first. Then, unless in design mode, it sizes the
 * header image to its bitmap and hooks the header's Resize so the image stays vertically centered
 * near the right edge. Caption and Description read and write the two header labels directly.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace DorleRia.General.UI
{
    // --<< BaseDlgForm >>------ 04/16/2010 09:39:13 AM ------

    /// <summary>
    /// Base dialog with a caption header, a main client panel and OK / Cancel buttons.
    /// </summary>
    public class BaseDlgForm : DorleRia.General.UI.BaseForm
    {

        // --<< Controls >>------ 04/16/2010 09:40:38 AM ------ 

        private DevExpress.XtraEditors.PanelControl pnlTop;
        /// <summary>
        /// Bold header line, read and written through Caption.
        /// </summary>
        protected System.Windows.Forms.Label m_lblCaption;
        /// <summary>
        /// Header image, sized in MyInitialize and placed by pnlTop_Resize.
        /// </summary>
        protected System.Windows.Forms.PictureBox pctBoxTop;
        /// <summary>
        /// Indented second header line, read and written through Description.
        /// </summary>
        protected System.Windows.Forms.Label m_lblDetail;

        // --<< Groups >>------ 04/16/2010 09:40:38 AM ------ 

        private System.Windows.Forms.GroupBox groupBoxTopLine;
        /// <summary>
        /// Footer docked to the bottom, holding both buttons.
        /// </summary>
        private DevExpress.XtraEditors.PanelControl pnlBottom;
        /// <summary>
        /// Protected so derived dialogs can reach the buttons.
        /// </summary>
        protected System.Windows.Forms.Button btnCancel;
        protected System.Windows.Forms.Button btnOk;
        /// <summary>
        /// A 3-pixel group box drawn as a separator line above the footer.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBoxBottom;

        // --<< Client Area >>------ 05/02/2006 10:45:54 AM ------ 

        protected DevExpress.XtraEditors.PanelControl pnlMain;

        /// <summary>
        /// May be null, so Dispose checks it before disposing.
        /// </summary>
        private System.ComponentModel.IContainer components;


        //=================================================================================
        // Constructors / Destructors
        //=================================================================================

        /// <summary>
        /// The constructor
        /// </summary>
        public BaseDlgForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // The steps below adjust the image at run time and are skipped while DesignMode is
            // true.
            if (!this.DesignMode)
            {
                MyInitialize();
            }

        }// ctor


        /// <summary>
        /// Disposal
        /// </summary>
        //---------------------------------------------------------------------------------
        protected override void Dispose(bool disposing)
        //---------------------------------------------------------------------------------
        {
            // Owned components are released only on an explicit dispose, not during finalization.
            if (disposing)
            {

                if (components != null)
                {
                    components.Dispose();
                }

            }  // if disposing
            // Runs on both paths so the base form always releases its own resources.
            base.Dispose(disposing);

        }  // Dispose


        //---------------------------------------------------------------------------------
        //
        //---------------------------------------------------------------------------------
        private void InitializeComponent()
        //---------------------------------------------------------------------------------
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BaseDlgForm));
            this.pnlTop = new DevExpress.XtraEditors.PanelControl();
            this.m_lblCaption = new System.Windows.Forms.Label();
            this.pctBoxTop = new System.Windows.Forms.PictureBox();
            this.m_lblDetail = new System.Windows.Forms.Label();
            this.groupBoxTopLine = new System.Windows.Forms.GroupBox();
            this.pnlBottom = new DevExpress.XtraEditors.PanelControl();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBoxBottom = new System.Windows.Forms.GroupBox();
            this.pnlMain = new DevExpress.XtraEditors.PanelControl();
            this.pnlTop.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.m_lblCaption);
            this.pnlTop.Controls.Add(this.pctBoxTop);
            this.pnlTop.Controls.Add(this.m_lblDetail);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(513, 59);
            this.pnlTop.TabIndex = 18;
            this.pnlTop.LookAndFeel.UseDefaultLookAndFeel = false;
            // 
            // m_lblCaption
            // 
            this.m_lblCaption.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.m_lblCaption.Location = new System.Drawing.Point(16, 8);
            this.m_lblCaption.Name = "m_lblCaption";
            this.m_lblCaption.Size = new System.Drawing.Size(329, 16);
            this.m_lblCaption.TabIndex = 27;
            // 
            // pctBoxTop
            // 
            this.pctBoxTop.Image = ((System.Drawing.Image)(resources.GetObject("pctBoxTop.Image")));
            this.pctBoxTop.Location = new System.Drawing.Point(352, 16);
            this.pctBoxTop.Name = "pctBoxTop";
            this.pctBoxTop.Size = new System.Drawing.Size(151, 30);
            this.pctBoxTop.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pctBoxTop.TabIndex = 26;
            this.pctBoxTop.TabStop = false;
            // 
            // m_lblDetail
            // 
            this.m_lblDetail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblDetail.Location = new System.Drawing.Point(32, 24);
            this.m_lblDetail.Name = "m_lblDetail";
            this.m_lblDetail.Size = new System.Drawing.Size(313, 23);
            this.m_lblDetail.TabIndex = 18;
            // 
            // groupBoxTopLine
            // 
            this.groupBoxTopLine.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxTopLine.Location = new System.Drawing.Point(0, 59);
            this.groupBoxTopLine.Name = "groupBoxTopLine";
            this.groupBoxTopLine.Size = new System.Drawing.Size(513, 3);
            this.groupBoxTopLine.TabIndex = 19;
            this.groupBoxTopLine.TabStop = false;
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnOk);
            this.pnlBottom.Controls.Add(this.btnCancel);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 308);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(513, 44);
            this.pnlBottom.TabIndex = 20;
            this.pnlBottom.LookAndFeel.UseDefaultLookAndFeel = false;
            // 
            // btnOk
            // 
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnOk.Location = new System.Drawing.Point(340, 12);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(78, 22);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancel.Location = new System.Drawing.Point(424, 12);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(78, 22);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            // 
            // groupBoxBottom
            // 
            this.groupBoxBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBoxBottom.Location = new System.Drawing.Point(0, 305);
            this.groupBoxBottom.Name = "groupBoxBottom";
            this.groupBoxBottom.Size = new System.Drawing.Size(513, 3);
            this.groupBoxBottom.TabIndex = 21;
            this.groupBoxBottom.TabStop = false;
            // 
            // pnlMain
            // 
            this.pnlMain.Dock = DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 62);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(513, 243);
            this.pnlMain.TabIndex = 0;
            this.pnlMain.LookAndFeel.UseDefaultLookAndFeel = false;
            // 
            // BaseDlgForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(513, 352);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.groupBoxBottom);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.groupBoxTopLine);
            this.Controls.Add(this.pnlTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BaseDlgForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.pnlTop.ResumeLayout(false);
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }// InitializeComponent


        //---------------------------------------------------------------------------------
        // Initialize controls on our own
        //---------------------------------------------------------------------------------
        private void MyInitialize()
        //---------------------------------------------------------------------------------
        {
            // Normal mode with the box sized to the bitmap shows the image unscaled at its natural
            // pixel size.
            pctBoxTop.SizeMode = PictureBoxSizeMode.Normal;
            pctBoxTop.Width = pctBoxTop.Image.Width;
            // The box height must match the image before positioning, because pnlTop_Resize
            // centers on pctBoxTop.Height.
            pctBoxTop.Height = pctBoxTop.Image.Height;

            // The handler is attached only on the next line, so it is called once here to place
            // the image for the initial header size.
            pnlTop_Resize(null, EventArgs.Empty);
            this.pnlTop.Resize += new System.EventHandler(this.pnlTop_Resize);
            // Fill takes the space left after the docked header, footer and separators, since
            // pnlMain was added first and is docked last.
            this.pnlMain.Dock = DockStyle.Fill;

        }  // MyInitialize


        //---------------------------------------------------------
        /// <summary>
        /// Adjust positionm of Top imsage
        /// </summary>
        //---------------------------------------------------------
        private void pnlTop_Resize(object sender, EventArgs e)
        //---------------------------------------------------------
        {
            int top;
            // Integer halving: a 59-pixel header and a 30-pixel image give (59 - 30) / 2 = 14.
            top = (this.pnlTop.Height - pctBoxTop.Height) / 2;
            // An image taller than the header would give a negative offset, so it is pinned to the
            // top instead.
            if (top < 0)
            {
                top = 0;
            }
            // The same gap is reused as the right margin; for a 513-pixel header and a 151-pixel
            // image this gives 513 - 151 - 14 = 348.
            pctBoxTop.Left = this.pnlTop.Width - pctBoxTop.Image.Width - top;
            pctBoxTop.Top = top;

        }  // pnlTop_Resize


        //=================================================================================
        // Properties
        //
        //---------------------------------------------------------------------------------

        /// <summary>
        /// Set or get the caption
        /// </summary>
        //---------------------------------------------------------------------------------
        public string Caption
        //---------------------------------------------------------------------------------
        {
            get { return m_lblCaption.Text; }
            // Setting null or empty simply blanks the caption label.
            set { m_lblCaption.Text = value; }

        }  // caption


        //---------------------------------------------------------------------------------
        /// <summary>
        /// Set or get the description label
        /// </summary>
        //---------------------------------------------------------------------------------
        public string Description
        //---------------------------------------------------------------------------------
        {
            get { return m_lblDetail.Text; }
            // The label is fixed at 313 by 23 pixels and anchored to widen with the header.
            set { m_lblDetail.Text = value; }

        }  // detail


    }  // BaseDlgForm

}  // namespace
