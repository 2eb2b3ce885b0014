using System.Windows.Forms;

namespace Quest.Toad.DimensionalBrowser
{
    partial class ViewDisplayProperties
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
            this.xTabControlDisplayProperties = new DevExpress.XtraTab.XtraTabControl();
            this.xTabPageValueFormats = new DevExpress.XtraTab.XtraTabPage();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.xTabControlAlignment = new DevExpress.XtraTab.XtraTabPage();
            this.btnPanel = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.xTabControlDisplayProperties)).BeginInit();
            this.xTabControlDisplayProperties.SuspendLayout();
            this.xTabPageValueFormats.SuspendLayout();
            this.SuspendLayout();
            // 
            // xTabControlDisplayProperties
            // 
            this.xTabControlDisplayProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xTabControlDisplayProperties.Location = new System.Drawing.Point(0, 0);
            this.xTabControlDisplayProperties.Name = "xTabControlDisplayProperties";
            this.xTabControlDisplayProperties.SelectedTabPage = this.xTabPageValueFormats;
            this.xTabControlDisplayProperties.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
            this.xTabControlDisplayProperties.Size = new System.Drawing.Size(356, 303);
            this.xTabControlDisplayProperties.TabIndex = 3;
            this.xTabControlDisplayProperties.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xTabPageValueFormats,
            this.xTabControlAlignment});
            // 
            // xTabPageValueFormats
            // 
            this.xTabPageValueFormats.Controls.Add(this.btnCancel);
            this.xTabPageValueFormats.Controls.Add(this.btnOk);
            this.xTabPageValueFormats.Controls.Add(this.btnPanel);
            this.xTabPageValueFormats.Name = "xTabPageValueFormats";
            this.xTabPageValueFormats.Size = new System.Drawing.Size(350, 297);
            this.xTabPageValueFormats.Text = "Format";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(268, 267);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(187, 267);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "&OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // xTabControlAlignment
            // 
            this.xTabControlAlignment.Name = "xTabControlAlignment";
            this.xTabControlAlignment.Size = new System.Drawing.Size(350, 297);
            this.xTabControlAlignment.Text = "Alignment";
            // 
            // btnPanel
            // 
            this.btnPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(248)))));
            this.btnPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.btnPanel.Location = new System.Drawing.Point(-1, 254);
            this.btnPanel.Name = "btnPanel";
            this.btnPanel.Size = new System.Drawing.Size(356, 52);
            this.btnPanel.TabIndex = 5;
            // 
            // ViewDisplayProperties
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(356, 303);
            this.Controls.Add(this.xTabControlDisplayProperties);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ViewDisplayProperties";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Display Properties";
            this.Load += new System.EventHandler(this.ViewDisplayProperties_Load);
            ((System.ComponentModel.ISupportInitialize)(this.xTabControlDisplayProperties)).EndInit();
            this.xTabControlDisplayProperties.ResumeLayout(false);
            this.xTabPageValueFormats.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraTab.XtraTabControl xTabControlDisplayProperties;
        private DevExpress.XtraTab.XtraTabPage xTabPageValueFormats;
        private DevExpress.XtraTab.XtraTabPage xTabControlAlignment;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.PanelControl btnPanel;
        private NumberFormatUC numberformatUC;
        private DateTimeFormatUC dateTimeFormatUC;
    }
}
