namespace DorleRia.General.UI.Backup
{
    partial class BPImage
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
            this.lblText = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pnlTSM_XBSA_VendorDLL = new System.Windows.Forms.Panel();
            this.pnlFile = new System.Windows.Forms.Panel();
            this.btnFile = new System.Windows.Forms.Button();
            this.txtVendorDLLFile = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.pnlProvaidersOptions = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.txtProvidersOptions = new System.Windows.Forms.TextBox();
            this.pnlPerfomances = new System.Windows.Forms.Panel();
            this.numNumberOfPerfomances = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.pnlFileSystemTape = new System.Windows.Forms.Panel();
            this.lstLocation = new System.Windows.Forms.ListBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnChange = new System.Windows.Forms.Button();
            this.pnlMediaType = new System.Windows.Forms.Panel();
            this.cmbMediaType = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.pnlTSM_XBSA_VendorDLL.SuspendLayout();
            this.pnlFile.SuspendLayout();
            this.pnlProvaidersOptions.SuspendLayout();
            this.pnlPerfomances.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numNumberOfPerfomances)).BeginInit();
            this.pnlFileSystemTape.SuspendLayout();
            this.pnlMediaType.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblText
            // 
            this.lblText.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblText.Location = new System.Drawing.Point(0, 0);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(480, 17);
            this.lblText.TabIndex = 0;
            this.lblText.Text = "Specify the type of media on which your backup image will be stored and the assoc" +
                "iated options.";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.lblText);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(480, 439);
            this.panel1.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.pnlTSM_XBSA_VendorDLL);
            this.groupBox1.Controls.Add(this.pnlFileSystemTape);
            this.groupBox1.Controls.Add(this.pnlMediaType);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 17);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(480, 422);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            // 
            // pnlTSM_XBSA_VendorDLL
            // 
            this.pnlTSM_XBSA_VendorDLL.Controls.Add(this.pnlFile);
            this.pnlTSM_XBSA_VendorDLL.Controls.Add(this.pnlProvaidersOptions);
            this.pnlTSM_XBSA_VendorDLL.Controls.Add(this.pnlPerfomances);
            this.pnlTSM_XBSA_VendorDLL.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTSM_XBSA_VendorDLL.Location = new System.Drawing.Point(3, 307);
            this.pnlTSM_XBSA_VendorDLL.Name = "pnlTSM_XBSA_VendorDLL";
            this.pnlTSM_XBSA_VendorDLL.Size = new System.Drawing.Size(474, 112);
            this.pnlTSM_XBSA_VendorDLL.TabIndex = 8;
            // 
            // pnlFile
            // 
            this.pnlFile.Controls.Add(this.btnFile);
            this.pnlFile.Controls.Add(this.txtVendorDLLFile);
            this.pnlFile.Controls.Add(this.label4);
            this.pnlFile.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlFile.Location = new System.Drawing.Point(0, 68);
            this.pnlFile.Name = "pnlFile";
            this.pnlFile.Size = new System.Drawing.Size(474, 33);
            this.pnlFile.TabIndex = 2;
            // 
            // btnFile
            // 
            this.btnFile.AutoSize = true;
            this.btnFile.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnFile.Location = new System.Drawing.Point(286, 6);
            this.btnFile.Name = "btnFile";
            this.btnFile.Size = new System.Drawing.Size(29, 23);
            this.btnFile.TabIndex = 2;
            this.btnFile.Text = "...";
            this.btnFile.UseVisualStyleBackColor = true;
            this.btnFile.Click += new System.EventHandler(this.btnFile_Click);
            // 
            // txtVendorDLLFile
            // 
            this.txtVendorDLLFile.Location = new System.Drawing.Point(36, 6);
            this.txtVendorDLLFile.Name = "txtVendorDLLFile";
            this.txtVendorDLLFile.Size = new System.Drawing.Size(244, 21);
            this.txtVendorDLLFile.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 9);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(27, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "File:";
            // 
            // pnlProvaidersOptions
            // 
            this.pnlProvaidersOptions.Controls.Add(this.label3);
            this.pnlProvaidersOptions.Controls.Add(this.txtProvidersOptions);
            this.pnlProvaidersOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlProvaidersOptions.Location = new System.Drawing.Point(0, 34);
            this.pnlProvaidersOptions.Name = "pnlProvaidersOptions";
            this.pnlProvaidersOptions.Size = new System.Drawing.Size(474, 34);
            this.pnlProvaidersOptions.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(96, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Providers Options:";
            // 
            // txtProvidersOptions
            // 
            this.txtProvidersOptions.Location = new System.Drawing.Point(135, 6);
            this.txtProvidersOptions.Name = "txtProvidersOptions";
            this.txtProvidersOptions.Size = new System.Drawing.Size(145, 21);
            this.txtProvidersOptions.TabIndex = 1;
            // 
            // pnlPerfomances
            // 
            this.pnlPerfomances.Controls.Add(this.numNumberOfPerfomances);
            this.pnlPerfomances.Controls.Add(this.label2);
            this.pnlPerfomances.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlPerfomances.Location = new System.Drawing.Point(0, 0);
            this.pnlPerfomances.Name = "pnlPerfomances";
            this.pnlPerfomances.Size = new System.Drawing.Size(474, 34);
            this.pnlPerfomances.TabIndex = 0;
            // 
            // numNumberOfPerfomances
            // 
            this.numNumberOfPerfomances.Location = new System.Drawing.Point(135, 6);
            this.numNumberOfPerfomances.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numNumberOfPerfomances.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numNumberOfPerfomances.Name = "numNumberOfPerfomances";
            this.numNumberOfPerfomances.Size = new System.Drawing.Size(145, 21);
            this.numNumberOfPerfomances.TabIndex = 1;
            this.numNumberOfPerfomances.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(126, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Number of Perfomances:";
            // 
            // pnlFileSystemTape
            // 
            this.pnlFileSystemTape.Controls.Add(this.lstLocation);
            this.pnlFileSystemTape.Controls.Add(this.btnAdd);
            this.pnlFileSystemTape.Controls.Add(this.btnRemove);
            this.pnlFileSystemTape.Controls.Add(this.btnChange);
            this.pnlFileSystemTape.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlFileSystemTape.Location = new System.Drawing.Point(3, 44);
            this.pnlFileSystemTape.Name = "pnlFileSystemTape";
            this.pnlFileSystemTape.Size = new System.Drawing.Size(474, 263);
            this.pnlFileSystemTape.TabIndex = 6;
            // 
            // lstLocation
            // 
            this.lstLocation.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstLocation.FormattingEnabled = true;
            this.lstLocation.Location = new System.Drawing.Point(0, 3);
            this.lstLocation.Name = "lstLocation";
            this.lstLocation.Size = new System.Drawing.Size(390, 238);
            this.lstLocation.TabIndex = 4;
            this.lstLocation.SelectedIndexChanged += new System.EventHandler(this.lstLocation_SelectedIndexChanged);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdd.Location = new System.Drawing.Point(396, 6);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 5;
            this.btnAdd.Text = "Add...";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemove.Location = new System.Drawing.Point(396, 64);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.TabIndex = 5;
            this.btnRemove.Text = "Remove...";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnChange
            // 
            this.btnChange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnChange.Location = new System.Drawing.Point(396, 35);
            this.btnChange.Name = "btnChange";
            this.btnChange.Size = new System.Drawing.Size(75, 23);
            this.btnChange.TabIndex = 5;
            this.btnChange.Text = "Change...";
            this.btnChange.UseVisualStyleBackColor = true;
            this.btnChange.Click += new System.EventHandler(this.btnChange_Click);
            // 
            // pnlMediaType
            // 
            this.pnlMediaType.Controls.Add(this.cmbMediaType);
            this.pnlMediaType.Controls.Add(this.label1);
            this.pnlMediaType.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlMediaType.Location = new System.Drawing.Point(3, 17);
            this.pnlMediaType.Name = "pnlMediaType";
            this.pnlMediaType.Size = new System.Drawing.Size(474, 27);
            this.pnlMediaType.TabIndex = 7;
            // 
            // cmbMediaType
            // 
            this.cmbMediaType.FormattingEnabled = true;
            this.cmbMediaType.Location = new System.Drawing.Point(71, 0);
            this.cmbMediaType.Name = "cmbMediaType";
            this.cmbMediaType.Size = new System.Drawing.Size(121, 21);
            this.cmbMediaType.TabIndex = 3;
            this.cmbMediaType.SelectedIndexChanged += new System.EventHandler(this.cmbMediaType_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(62, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Media Type";
            // 
            // BPImage
            // 
            this.BannerCaption = "Image";
            this.BannerText = "Specify where to store your backup Image";
            this.Caption = "Image";
            this.Controls.Add(this.panel1);
            this.Name = "BPImage";
            this.Size = new System.Drawing.Size(480, 439);
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.pnlTSM_XBSA_VendorDLL.ResumeLayout(false);
            this.pnlFile.ResumeLayout(false);
            this.pnlFile.PerformLayout();
            this.pnlProvaidersOptions.ResumeLayout(false);
            this.pnlProvaidersOptions.PerformLayout();
            this.pnlPerfomances.ResumeLayout(false);
            this.pnlPerfomances.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numNumberOfPerfomances)).EndInit();
            this.pnlFileSystemTape.ResumeLayout(false);
            this.pnlMediaType.ResumeLayout(false);
            this.pnlMediaType.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblText;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnChange;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.ListBox lstLocation;
        private System.Windows.Forms.ComboBox cmbMediaType;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel pnlMediaType;
        private System.Windows.Forms.Panel pnlFileSystemTape;
        private System.Windows.Forms.Panel pnlTSM_XBSA_VendorDLL;
        private System.Windows.Forms.Panel pnlFile;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel pnlProvaidersOptions;
        private System.Windows.Forms.TextBox txtVendorDLLFile;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel pnlPerfomances;
        private System.Windows.Forms.NumericUpDown numNumberOfPerfomances;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnFile;
        private System.Windows.Forms.TextBox txtProvidersOptions;
        private System.Windows.Forms.GroupBox groupBox1;
    }
}
