using Quest.Toad.DB2.ProviderCommon;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Quest.Toad.DB2
{
    partial class DB2ConnectionControlSwitch
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.ceCatalog = new DevExpress.XtraEditors.CheckEdit();
            this.ceConnString = new DevExpress.XtraEditors.CheckEdit();
            this.ceFreeForm = new DevExpress.XtraEditors.CheckEdit();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceCatalog.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceConnString.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceFreeForm.Properties)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.ceCatalog);
            this.groupControl1.Controls.Add(this.ceConnString);
            this.groupControl1.Controls.Add(this.ceFreeForm);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.groupControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.groupControl1, "");
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(400, 42);
            this.groupControl1.TabIndex = 2;
            this.groupControl1.Text = "Connection method";
            // 
            // ceCatalog
            // 
            this.ceCatalog.EditValue = true;
            this.helpTopicProvider.SetHelpFile(this.ceCatalog, "");
            this.helpTopicProvider.SetHelpTopic(this.ceCatalog, "");
            this.ceCatalog.Location = new System.Drawing.Point(5, 19);
            this.ceCatalog.Name = "ceCatalog";
            this.ceCatalog.Properties.Caption = "Catalog";
            this.ceCatalog.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((((((DevExpress.XtraEditors.Controls.CheckStyles.Style1 | DevExpress.XtraEditors.Controls.CheckStyles.Style2) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style3) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style4) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style5) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style6) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style7)));
            this.ceCatalog.Properties.RadioGroupIndex = 1;
            this.ceCatalog.Size = new System.Drawing.Size(86, 19);
            this.ceCatalog.TabIndex = 0;
            this.ceCatalog.CheckedChanged += new System.EventHandler(this.ceCatalog_CheckedChanged);
            // 
            // ceConnString
            // 
            this.helpTopicProvider.SetHelpFile(this.ceConnString, "");
            this.helpTopicProvider.SetHelpTopic(this.ceConnString, "");
            this.ceConnString.Location = new System.Drawing.Point(213, 19);
            this.ceConnString.Name = "ceConnString";
            this.ceConnString.Properties.Caption = "Connection string";
            this.ceConnString.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((((((DevExpress.XtraEditors.Controls.CheckStyles.Style1 | DevExpress.XtraEditors.Controls.CheckStyles.Style2) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style3) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style4) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style5) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style6) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style7)));
            this.ceConnString.Properties.RadioGroupIndex = 1;
            this.ceConnString.Size = new System.Drawing.Size(151, 19);
            this.ceConnString.TabIndex = 0;
            this.ceConnString.TabStop = false;
            this.ceConnString.CheckedChanged += new System.EventHandler(this.ceConnString_CheckedChanged);
            // 
            // ceFreeForm
            // 
            this.helpTopicProvider.SetHelpFile(this.ceFreeForm, "");
            this.helpTopicProvider.SetHelpTopic(this.ceFreeForm, "");
            this.ceFreeForm.Location = new System.Drawing.Point(114, 19);
            this.ceFreeForm.Name = "ceFreeForm";
            this.ceFreeForm.Properties.Caption = "Direct";
            this.ceFreeForm.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((((((DevExpress.XtraEditors.Controls.CheckStyles.Style1 | DevExpress.XtraEditors.Controls.CheckStyles.Style2) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style3) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style4) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style5) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style6) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style7)));
            this.ceFreeForm.Properties.RadioGroupIndex = 1;
            this.ceFreeForm.Size = new System.Drawing.Size(97, 19);
            this.ceFreeForm.TabIndex = 0;
            this.ceFreeForm.TabStop = false;
            this.ceFreeForm.CheckedChanged += new System.EventHandler(this.ceNonCatalog_CheckedChanged);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.groupControl1, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.tableLayoutPanel1, "");
            this.helpTopicProvider.SetHelpTopic(this.tableLayoutPanel1, "");
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(400, 600);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // DB2ConnectionControlSwitch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "DB2ConnectionControlSwitch";
            this.Size = new System.Drawing.Size(400, 600);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ceCatalog.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceConnString.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceFreeForm.Properties)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private GroupControl groupControl1;
        private CheckEdit ceCatalog;
        private CheckEdit ceFreeForm;
        private CheckEdit ceConnString;
        private TableLayoutPanel tableLayoutPanel1;

    }
}
