/*
 * Builds a wizard page where three check boxes choose script options, and a read-only syntax
 * editor shows a sample SQL script that matches the current choices. Each check box's
 * EditValueChanged event goes to OnEditValueChanged, which rebuilds the sample from constant
 * fragments. The constructors call it once so the preview matches the initial check states. OnLoad
 * then sets up the editor's assembly, language, margin and read-only settings from LinkParameters.
 * The page also keeps an environment object through GetInstance and SetInstance, and exposes two
 * of the options as boolean properties.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

using ActiproSoftware.SyntaxEditor;
using DorleRia.General.Sys;
using DorleRia.General.SysInterfaces;

namespace DorleRia.General.UI.WizardPages
{
	public class SyncObjectProperties : WizardBaseSC, ICNSInstantiated
	{
        /// <summary>
        /// Sample CREATE TABLE body that OnEditValueChanged always appends last, whatever options
        /// are checked.
        /// </summary>
        const string c_sDefaultScript = "CREATE TABLE SampleTable\r\n" +
                                        "(\r\n" +
                                        "\tcolumn1 integer NOT NULL,\r\n" +
                                        "\tcolumn2 varchar(255) NOT NULL,\r\n" +
                                        "\tcolumn3 SampleUDT)\r\n" +
                                        ");\r\n";

        const string c_sHeaderLineComment = "/*\r\n" +
                                            "Header line. Object: SampleTable; Script date: 1/1/2005\r\n" +
                                            "*/\r\n";

        /// <summary>
        /// Dependency fragment shown ahead of the table when ceGenScript is checked, because the
        /// table's column3 uses SampleUDT.
        /// </summary>
        const string c_sDependenceSample = "CREATE DISTINCT TYPE SampleUDT AS integer WITH COMPARISONS;\r\n";

        const string c_sDropTable = "DROP TABLE SampleTable;\r\n";

        #region Control Variables Declarations
        public DevExpress.XtraEditors.CheckEdit ceDescHead;
        private DevExpress.XtraEditors.CheckEdit ceGenScript;
        private DevExpress.XtraEditors.CheckEdit ceGenerateDrop;
        private System.Windows.Forms.Label labScriptOptions;
        private UISyntaxEditor synedScriptSample;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label labThisIsSample;
		private System.Windows.Forms.Label labNothingToDo;
        #endregion Control Variables Declarations

        /// <summary>
        /// Environment object set through SetInstance and handed back unchanged by GetInstance; the
        /// page itself never reads it.
        /// </summary>
        object m_oEnvironment;
        private System.Windows.Forms.Panel pnlTop;
        private System.ComponentModel.IContainer components;
        #region Constructors & Destructors
        public SyncObjectProperties(DorleRia.General.UI.CNSParameters link) : base(link)
		{
			InitializeComponent();

            // Must run after InitializeComponent, because it reads the check boxes and writes to
            // the editor that InitializeComponent creates.
            MyInitializeComponent();
		}

		public SyncObjectProperties() : base()
		{
			InitializeComponent();

            MyInitializeComponent();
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

        #endregion Constructors & Destructors

        #region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SyncObjectProperties));
            DorleRia.General.UI.SEDocumentAdv sEDocumentAdv1 = new DorleRia.General.UI.SEDocumentAdv();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labThisIsSample = new System.Windows.Forms.Label();
            this.labNothingToDo = new System.Windows.Forms.Label();
            this.ceDescHead = new DevExpress.XtraEditors.CheckEdit();
            this.ceGenScript = new DevExpress.XtraEditors.CheckEdit();
            this.ceGenerateDrop = new DevExpress.XtraEditors.CheckEdit();
            this.labScriptOptions = new System.Windows.Forms.Label();
            this.synedScriptSample = new DorleRia.General.UI.UISyntaxEditor();
            this.pnlTop.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceDescHead.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceGenScript.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceGenerateDrop.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.synedScriptSample)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.AccessibleDescription = resources.GetString("pnlTop.AccessibleDescription");
            this.pnlTop.AccessibleName = resources.GetString("pnlTop.AccessibleName");
            this.pnlTop.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pnlTop.Anchor")));
            this.pnlTop.AutoScroll = ((bool)(resources.GetObject("pnlTop.AutoScroll")));
            this.pnlTop.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("pnlTop.AutoScrollMargin")));
            this.pnlTop.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("pnlTop.AutoScrollMinSize")));
            this.pnlTop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlTop.BackgroundImage")));
            this.pnlTop.Controls.Add(this.panel2);
            this.pnlTop.Controls.Add(this.ceDescHead);
            this.pnlTop.Controls.Add(this.ceGenScript);
            this.pnlTop.Controls.Add(this.ceGenerateDrop);
            this.pnlTop.Controls.Add(this.labScriptOptions);
            this.pnlTop.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pnlTop.Dock")));
            this.pnlTop.Enabled = ((bool)(resources.GetObject("pnlTop.Enabled")));
            this.pnlTop.Font = ((System.Drawing.Font)(resources.GetObject("pnlTop.Font")));
            this.pnlTop.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pnlTop.ImeMode")));
            this.pnlTop.Location = ((System.Drawing.Point)(resources.GetObject("pnlTop.Location")));
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pnlTop.RightToLeft")));
            this.pnlTop.Size = ((System.Drawing.Size)(resources.GetObject("pnlTop.Size")));
            this.pnlTop.TabIndex = ((int)(resources.GetObject("pnlTop.TabIndex")));
            this.pnlTop.Text = resources.GetString("pnlTop.Text");
            this.pnlTop.Visible = ((bool)(resources.GetObject("pnlTop.Visible")));
            // 
            // panel2
            // 
            this.panel2.AccessibleDescription = resources.GetString("panel2.AccessibleDescription");
            this.panel2.AccessibleName = resources.GetString("panel2.AccessibleName");
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panel2.Anchor")));
            this.panel2.AutoScroll = ((bool)(resources.GetObject("panel2.AutoScroll")));
            this.panel2.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panel2.AutoScrollMargin")));
            this.panel2.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panel2.AutoScrollMinSize")));
            this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
            this.panel2.Controls.Add(this.pictureBox1);
            this.panel2.Controls.Add(this.labThisIsSample);
            this.panel2.Controls.Add(this.labNothingToDo);
            this.panel2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panel2.Dock")));
            this.panel2.Enabled = ((bool)(resources.GetObject("panel2.Enabled")));
            this.panel2.Font = ((System.Drawing.Font)(resources.GetObject("panel2.Font")));
            this.panel2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panel2.ImeMode")));
            this.panel2.Location = ((System.Drawing.Point)(resources.GetObject("panel2.Location")));
            this.panel2.Name = "panel2";
            this.panel2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panel2.RightToLeft")));
            this.panel2.Size = ((System.Drawing.Size)(resources.GetObject("panel2.Size")));
            this.panel2.TabIndex = ((int)(resources.GetObject("panel2.TabIndex")));
            this.panel2.Text = resources.GetString("panel2.Text");
            this.panel2.Visible = ((bool)(resources.GetObject("panel2.Visible")));
            // 
            // pictureBox1
            // 
            this.pictureBox1.AccessibleDescription = resources.GetString("pictureBox1.AccessibleDescription");
            this.pictureBox1.AccessibleName = resources.GetString("pictureBox1.AccessibleName");
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pictureBox1.Anchor")));
            this.pictureBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.BackgroundImage")));
            this.pictureBox1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pictureBox1.Dock")));
            this.pictureBox1.Enabled = ((bool)(resources.GetObject("pictureBox1.Enabled")));
            this.pictureBox1.Font = ((System.Drawing.Font)(resources.GetObject("pictureBox1.Font")));
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pictureBox1.ImeMode")));
            this.pictureBox1.Location = ((System.Drawing.Point)(resources.GetObject("pictureBox1.Location")));
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pictureBox1.RightToLeft")));
            this.pictureBox1.Size = ((System.Drawing.Size)(resources.GetObject("pictureBox1.Size")));
            this.pictureBox1.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("pictureBox1.SizeMode")));
            this.pictureBox1.TabIndex = ((int)(resources.GetObject("pictureBox1.TabIndex")));
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Text = resources.GetString("pictureBox1.Text");
            this.pictureBox1.Visible = ((bool)(resources.GetObject("pictureBox1.Visible")));
            // 
            // labThisIsSample
            // 
            this.labThisIsSample.AccessibleDescription = resources.GetString("labThisIsSample.AccessibleDescription");
            this.labThisIsSample.AccessibleName = resources.GetString("labThisIsSample.AccessibleName");
            this.labThisIsSample.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labThisIsSample.Anchor")));
            this.labThisIsSample.AutoSize = ((bool)(resources.GetObject("labThisIsSample.AutoSize")));
            this.labThisIsSample.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labThisIsSample.Dock")));
            this.labThisIsSample.Enabled = ((bool)(resources.GetObject("labThisIsSample.Enabled")));
            this.labThisIsSample.Font = ((System.Drawing.Font)(resources.GetObject("labThisIsSample.Font")));
            this.labThisIsSample.Image = ((System.Drawing.Image)(resources.GetObject("labThisIsSample.Image")));
            this.labThisIsSample.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labThisIsSample.ImageAlign")));
            this.labThisIsSample.ImageIndex = ((int)(resources.GetObject("labThisIsSample.ImageIndex")));
            this.labThisIsSample.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labThisIsSample.ImeMode")));
            this.labThisIsSample.Location = ((System.Drawing.Point)(resources.GetObject("labThisIsSample.Location")));
            this.labThisIsSample.Name = "labThisIsSample";
            this.labThisIsSample.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labThisIsSample.RightToLeft")));
            this.labThisIsSample.Size = ((System.Drawing.Size)(resources.GetObject("labThisIsSample.Size")));
            this.labThisIsSample.TabIndex = ((int)(resources.GetObject("labThisIsSample.TabIndex")));
            this.labThisIsSample.Text = resources.GetString("labThisIsSample.Text");
            this.labThisIsSample.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labThisIsSample.TextAlign")));
            this.labThisIsSample.Visible = ((bool)(resources.GetObject("labThisIsSample.Visible")));
            // 
            // labNothingToDo
            // 
            this.labNothingToDo.AccessibleDescription = resources.GetString("labNothingToDo.AccessibleDescription");
            this.labNothingToDo.AccessibleName = resources.GetString("labNothingToDo.AccessibleName");
            this.labNothingToDo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labNothingToDo.Anchor")));
            this.labNothingToDo.AutoSize = ((bool)(resources.GetObject("labNothingToDo.AutoSize")));
            this.labNothingToDo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labNothingToDo.Dock")));
            this.labNothingToDo.Enabled = ((bool)(resources.GetObject("labNothingToDo.Enabled")));
            this.labNothingToDo.Font = ((System.Drawing.Font)(resources.GetObject("labNothingToDo.Font")));
            this.labNothingToDo.Image = ((System.Drawing.Image)(resources.GetObject("labNothingToDo.Image")));
            this.labNothingToDo.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labNothingToDo.ImageAlign")));
            this.labNothingToDo.ImageIndex = ((int)(resources.GetObject("labNothingToDo.ImageIndex")));
            this.labNothingToDo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labNothingToDo.ImeMode")));
            this.labNothingToDo.Location = ((System.Drawing.Point)(resources.GetObject("labNothingToDo.Location")));
            this.labNothingToDo.Name = "labNothingToDo";
            this.labNothingToDo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labNothingToDo.RightToLeft")));
            this.labNothingToDo.Size = ((System.Drawing.Size)(resources.GetObject("labNothingToDo.Size")));
            this.labNothingToDo.TabIndex = ((int)(resources.GetObject("labNothingToDo.TabIndex")));
            this.labNothingToDo.Text = resources.GetString("labNothingToDo.Text");
            this.labNothingToDo.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labNothingToDo.TextAlign")));
            this.labNothingToDo.Visible = ((bool)(resources.GetObject("labNothingToDo.Visible")));
            // 
            // ceDescHead
            // 
            this.ceDescHead.AccessibleDescription = resources.GetString("ceDescHead.AccessibleDescription");
            this.ceDescHead.AccessibleName = resources.GetString("ceDescHead.AccessibleName");
            this.ceDescHead.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ceDescHead.Anchor")));
            this.ceDescHead.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ceDescHead.BackgroundImage")));
            this.ceDescHead.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ceDescHead.Dock")));
            this.ceDescHead.EditValue = resources.GetObject("ceDescHead.EditValue");
            this.ceDescHead.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ceDescHead.ImeMode")));
            this.ceDescHead.Location = ((System.Drawing.Point)(resources.GetObject("ceDescHead.Location")));
            this.ceDescHead.Name = "ceDescHead";
            this.ceDescHead.Properties.Caption = resources.GetString("ceDescHead.Properties.Caption");
            this.ceDescHead.Properties.NullText = resources.GetString("ceDescHead.Properties.NullText");
            this.ceDescHead.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ceDescHead.RightToLeft")));
            this.ceDescHead.Size = ((System.Drawing.Size)(resources.GetObject("ceDescHead.Size")));
            this.ceDescHead.TabIndex = ((int)(resources.GetObject("ceDescHead.TabIndex")));
            this.ceDescHead.Visible = ((bool)(resources.GetObject("ceDescHead.Visible")));
            this.ceDescHead.EditValueChanged += new System.EventHandler(this.OnEditValueChanged);
            // 
            // ceGenScript
            // 
            this.ceGenScript.AccessibleDescription = resources.GetString("ceGenScript.AccessibleDescription");
            this.ceGenScript.AccessibleName = resources.GetString("ceGenScript.AccessibleName");
            this.ceGenScript.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ceGenScript.Anchor")));
            this.ceGenScript.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ceGenScript.BackgroundImage")));
            this.ceGenScript.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ceGenScript.Dock")));
            this.ceGenScript.EditValue = resources.GetObject("ceGenScript.EditValue");
            this.ceGenScript.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ceGenScript.ImeMode")));
            this.ceGenScript.Location = ((System.Drawing.Point)(resources.GetObject("ceGenScript.Location")));
            this.ceGenScript.Name = "ceGenScript";
            this.ceGenScript.Properties.Caption = resources.GetString("ceGenScript.Properties.Caption");
            this.ceGenScript.Properties.NullText = resources.GetString("ceGenScript.Properties.NullText");
            this.ceGenScript.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ceGenScript.RightToLeft")));
            this.ceGenScript.Size = ((System.Drawing.Size)(resources.GetObject("ceGenScript.Size")));
            this.ceGenScript.TabIndex = ((int)(resources.GetObject("ceGenScript.TabIndex")));
            this.ceGenScript.Visible = ((bool)(resources.GetObject("ceGenScript.Visible")));
            this.ceGenScript.EditValueChanged += new System.EventHandler(this.OnEditValueChanged);
            // 
            // ceGenerateDrop
            // 
            this.ceGenerateDrop.AccessibleDescription = resources.GetString("ceGenerateDrop.AccessibleDescription");
            this.ceGenerateDrop.AccessibleName = resources.GetString("ceGenerateDrop.AccessibleName");
            this.ceGenerateDrop.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ceGenerateDrop.Anchor")));
            this.ceGenerateDrop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ceGenerateDrop.BackgroundImage")));
            this.ceGenerateDrop.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ceGenerateDrop.Dock")));
            this.ceGenerateDrop.EditValue = resources.GetObject("ceGenerateDrop.EditValue");
            this.ceGenerateDrop.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ceGenerateDrop.ImeMode")));
            this.ceGenerateDrop.Location = ((System.Drawing.Point)(resources.GetObject("ceGenerateDrop.Location")));
            this.ceGenerateDrop.Name = "ceGenerateDrop";
            this.ceGenerateDrop.Properties.Caption = resources.GetString("ceGenerateDrop.Properties.Caption");
            this.ceGenerateDrop.Properties.NullText = resources.GetString("ceGenerateDrop.Properties.NullText");
            this.ceGenerateDrop.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ceGenerateDrop.RightToLeft")));
            this.ceGenerateDrop.Size = ((System.Drawing.Size)(resources.GetObject("ceGenerateDrop.Size")));
            this.ceGenerateDrop.TabIndex = ((int)(resources.GetObject("ceGenerateDrop.TabIndex")));
            this.ceGenerateDrop.Visible = ((bool)(resources.GetObject("ceGenerateDrop.Visible")));
            this.ceGenerateDrop.EditValueChanged += new System.EventHandler(this.OnEditValueChanged);
            // 
            // labScriptOptions
            // 
            this.labScriptOptions.AccessibleDescription = resources.GetString("labScriptOptions.AccessibleDescription");
            this.labScriptOptions.AccessibleName = resources.GetString("labScriptOptions.AccessibleName");
            this.labScriptOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labScriptOptions.Anchor")));
            this.labScriptOptions.AutoSize = ((bool)(resources.GetObject("labScriptOptions.AutoSize")));
            this.labScriptOptions.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labScriptOptions.Dock")));
            this.labScriptOptions.Enabled = ((bool)(resources.GetObject("labScriptOptions.Enabled")));
            this.labScriptOptions.Font = ((System.Drawing.Font)(resources.GetObject("labScriptOptions.Font")));
            this.labScriptOptions.Image = ((System.Drawing.Image)(resources.GetObject("labScriptOptions.Image")));
            this.labScriptOptions.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labScriptOptions.ImageAlign")));
            this.labScriptOptions.ImageIndex = ((int)(resources.GetObject("labScriptOptions.ImageIndex")));
            this.labScriptOptions.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labScriptOptions.ImeMode")));
            this.labScriptOptions.Location = ((System.Drawing.Point)(resources.GetObject("labScriptOptions.Location")));
            this.labScriptOptions.Name = "labScriptOptions";
            this.labScriptOptions.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labScriptOptions.RightToLeft")));
            this.labScriptOptions.Size = ((System.Drawing.Size)(resources.GetObject("labScriptOptions.Size")));
            this.labScriptOptions.TabIndex = ((int)(resources.GetObject("labScriptOptions.TabIndex")));
            this.labScriptOptions.Text = resources.GetString("labScriptOptions.Text");
            this.labScriptOptions.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labScriptOptions.TextAlign")));
            this.labScriptOptions.Visible = ((bool)(resources.GetObject("labScriptOptions.Visible")));
            // 
            // synedScriptSample
            // 
            this.synedScriptSample.AccessibleDescription = resources.GetString("synedScriptSample.AccessibleDescription");
            this.synedScriptSample.AccessibleName = resources.GetString("synedScriptSample.AccessibleName");
            this.synedScriptSample.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("synedScriptSample.Anchor")));
            this.synedScriptSample.AutoScroll = ((bool)(resources.GetObject("synedScriptSample.AutoScroll")));
            this.synedScriptSample.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("synedScriptSample.AutoScrollMargin")));
            this.synedScriptSample.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("synedScriptSample.AutoScrollMinSize")));
            this.synedScriptSample.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("synedScriptSample.Dock")));
            this.synedScriptSample.DockPadding.Left = 11;
            this.synedScriptSample.DockPadding.Right = 11;
            sEDocumentAdv1.ComparedDocs = null;
            sEDocumentAdv1.ReadOnly = true;
            this.synedScriptSample.Document = sEDocumentAdv1;
            this.synedScriptSample.Enabled = ((bool)(resources.GetObject("synedScriptSample.Enabled")));
            this.synedScriptSample.Font = ((System.Drawing.Font)(resources.GetObject("synedScriptSample.Font")));
            this.synedScriptSample.HighlightBackColor = System.Drawing.SystemColors.WindowText;
            this.synedScriptSample.HighlightForeColor = System.Drawing.SystemColors.Window;
            this.synedScriptSample.HighlightModificationBackColor = System.Drawing.SystemColors.WindowText;
            this.synedScriptSample.HighlightModificationForeColor = System.Drawing.SystemColors.Window;
            this.synedScriptSample.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("synedScriptSample.ImeMode")));
            this.synedScriptSample.IndicatorMarginVisible = false;
            this.synedScriptSample.LineNumberMarginVisible = true;
            this.synedScriptSample.LineNumberMarginWidth = 30;
            this.synedScriptSample.Location = ((System.Drawing.Point)(resources.GetObject("synedScriptSample.Location")));
            this.synedScriptSample.Name = "synedScriptSample";
            this.synedScriptSample.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("synedScriptSample.RightToLeft")));
            this.synedScriptSample.Size = ((System.Drawing.Size)(resources.GetObject("synedScriptSample.Size")));
            this.synedScriptSample.SplitType = ActiproSoftware.SyntaxEditor.SyntaxEditorSplitType.None;
            this.synedScriptSample.TabIndex = ((int)(resources.GetObject("synedScriptSample.TabIndex")));
            this.synedScriptSample.Visible = ((bool)(resources.GetObject("synedScriptSample.Visible")));
            // 
            // SyncObjectProperties
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.synedScriptSample);
            this.Controls.Add(this.pnlTop);
            this.DockPadding.Left = 11;
            this.DockPadding.Right = 11;
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "SyncObjectProperties";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.pnlTop.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ceDescHead.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceGenScript.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceGenerateDrop.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.synedScriptSample)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Fills the preview once at construction, since no EditValueChanged event has fired yet.
        /// </summary>
        void MyInitializeComponent()
		{
            OnEditValueChanged(null, null);
		}
		#endregion Windows Form Designer generated code

        #region Methods Implementing Event Subscribing Interfaces

        /// <summary>
        /// Fragments go in a fixed order: header, dependency, drop, then the table. For example,
        /// with only ceDescHead and ceGenerateDrop checked, the text is the header comment, then
        /// DROP TABLE SampleTable, then the CREATE TABLE script.
        /// </summary>
        private void OnEditValueChanged(object sender, System.EventArgs e)
        {
            // Clears the text first so that repeated events replace the preview instead of
            // appending to it.
            synedScriptSample.Text = string.Empty;

            if (ceDescHead.Checked)
            {
                synedScriptSample.Text += SyncObjectProperties.c_sHeaderLineComment;
            }

            if (ceGenScript.Checked)
            {
                synedScriptSample.Text += SyncObjectProperties.c_sDependenceSample;
            }

            if (ceGenerateDrop.Checked)
            {
                synedScriptSample.Text += SyncObjectProperties.c_sDropTable;
            }

            synedScriptSample.Text += SyncObjectProperties.c_sDefaultScript;

        }

        #endregion Methods Implementing Event Subscribing Interfaces

        #region Methods Implementing ICNSInstantiated
        public object GetInstance()
        {
            return m_oEnvironment;
        }

        public void SetInstance(object oEnvironment)
        {
            m_oEnvironment	= oEnvironment;
        }
        #endregion Methods Implementing ICNSInstantiated

        #region Event OnLoad Handlers
        protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad (e);

            // Runs on load rather than in the constructor, because it reads LinkParameters.
            SyntaxEditor.AddParameter(SyntaxEditorAdv.Parameters.AssemblyName, true, LinkParameters.InstanceAssembly.GetName(), null);
            SyntaxEditor.SetSyntaxLanguage(LinkParameters.DefaultSynLanguage, true);
            SyntaxEditor.AddParameter(SyntaxEditorAdv.Parameters.LineNumberMargin, true, 30, null);
            this.SyntaxEditor.BackColor = SystemColors.Window;
            // Makes the editor read-only and turns off the indicator margin, so the sample can't
            // be edited.
            SyntaxEditor.SetSettings(SyntaxEditorAdv.Settings.ReadOnly | SyntaxEditorAdv.Settings.IndicatorMarginOff);
        }
        #endregion Event OnLoad Handlers
        #region Properties Declarations

        /// <summary>
        /// Returns the same control as synedScriptSample, typed as SyntaxEditorAdv, so OnLoad and
        /// callers can use the advanced editor API.
        /// </summary>
        public DorleRia.General.UI.SyntaxEditorAdv SyntaxEditor
        {
            get
            {
                return synedScriptSample;
            }
        }

        /// <summary>
        /// Reads and writes ceDescHead directly; setting it changes the check box, which refreshes
        /// the preview through the wired EditValueChanged handler.
        /// </summary>
        public bool IncludeDescreptiveHeaders
        {
            get
            {
                return ceDescHead.Checked;
            }
            set
            {
                ceDescHead.Checked = value;
            }
        }

        /// <summary>
        /// Maps to ceGenScript, the option that adds the dependency fragment to the preview.
        /// </summary>
        public bool IncludeAllDependences
        {
            get
            {
                return ceGenScript.Checked;
            }
            set
            {
                ceGenScript.Checked = value;
            }
        }
        #endregion Properties Declarations
    }
}
