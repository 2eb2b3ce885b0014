using System.Windows.Forms;

namespace Quest.Toad.Excel
{
    partial class ExcelConnectionControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Quest.Toad.Excel.ExcelConnectionControl));
            DevExpress.Utils.SerializableAppearanceObject sola1 = new DevExpress.Utils.SerializableAppearanceObject();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.cmbDataSources = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblFileName = new System.Windows.Forms.Label();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.hlOpenExcel = new DevExpress.XtraEditors.HyperLinkEdit();
            this.gcNamedRanges = new DevExpress.XtraEditors.GroupControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.clbHiddenRanges = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.ceAutoCreateRanges = new DevExpress.XtraEditors.CheckEdit();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.ceReadOnly = new DevExpress.XtraEditors.CheckEdit();
            this.ceSystemTables = new DevExpress.XtraEditors.CheckEdit();
            this.ceImportMode = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDataSources.Properties)).BeginInit();
            this.xtraTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hlOpenExcel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcNamedRanges)).BeginInit();
            this.gcNamedRanges.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbHiddenRanges)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceAutoCreateRanges.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceReadOnly.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSystemTables.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceImportMode.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // xtraTabControl1
            // 
            resources.ApplyResources(this.xtraTabControl1, "xtraTabControl1");
            this.globalImageListManager.SetGlobalImages(this.xtraTabControl1, null);
            this.helpTopicProvider.SetHelpFile(this.xtraTabControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabControl1, "");
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.cmbDataSources);
            this.xtraTabPage1.Controls.Add(this.lblFileName);
            this.helpTopicProvider.SetHelpFile(this.xtraTabPage1, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabPage1, "");
            this.xtraTabPage1.Name = "xtraTabPage1";
            resources.ApplyResources(this.xtraTabPage1, "xtraTabPage1");
            // 
            // cmbDataSources
            // 
            resources.ApplyResources(this.cmbDataSources, "cmbDataSources");
            this.helpTopicProvider.SetHelpFile(this.cmbDataSources, "");
            this.helpTopicProvider.SetHelpTopic(this.cmbDataSources, "");
            this.cmbDataSources.Name = "cmbDataSources";
            this.cmbDataSources.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbDataSources.Properties.Buttons"))), resources.GetString("cmbDataSources.Properties.Buttons1"), ((int)(resources.GetObject("cmbDataSources.Properties.Buttons2"))), ((bool)(resources.GetObject("cmbDataSources.Properties.Buttons3"))), ((bool)(resources.GetObject("cmbDataSources.Properties.Buttons4"))), ((bool)(resources.GetObject("cmbDataSources.Properties.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("cmbDataSources.Properties.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("cmbDataSources.Properties.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), ((DevExpress.Utils.AppearanceObject)(sola1)), resources.GetString("cmbDataSources.Properties.Buttons8"), resources.GetObject("cmbDataSources.Properties.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("cmbDataSources.Properties.Buttons10"))), ((bool)(resources.GetObject("cmbDataSources.Properties.Buttons11"))))});
            this.cmbDataSources.Properties.Sorted = true;
            this.cmbDataSources.Properties.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.cmbDataSources_ButtonClick);
            this.cmbDataSources.ToolTipController = this.toolTip;
            this.cmbDataSources.TextChanged += new System.EventHandler(this.cmbDataSources_TextChanged);
            // 
            // lblFileName
            // 
            resources.ApplyResources(this.lblFileName, "lblFileName");
            this.helpTopicProvider.SetHelpFile(this.lblFileName, "");
            this.helpTopicProvider.SetHelpTopic(this.lblFileName, "");
            this.lblFileName.Name = "lblFileName";
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.hlOpenExcel);
            this.xtraTabPage2.Controls.Add(this.gcNamedRanges);
            this.xtraTabPage2.Controls.Add(this.groupControl1);
            this.helpTopicProvider.SetHelpFile(this.xtraTabPage2, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabPage2, "");
            this.xtraTabPage2.Name = "xtraTabPage2";
            resources.ApplyResources(this.xtraTabPage2, "xtraTabPage2");
            // 
            // hlOpenExcel
            // 
            resources.ApplyResources(this.hlOpenExcel, "hlOpenExcel");
            this.helpTopicProvider.SetHelpFile(this.hlOpenExcel, "");
            this.helpTopicProvider.SetHelpTopic(this.hlOpenExcel, "");
            this.hlOpenExcel.Name = "hlOpenExcel";
            this.hlOpenExcel.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("hlOpenExcel.Properties.Appearance.BackColor")));
            this.hlOpenExcel.Properties.Appearance.Options.UseBackColor = true;
            this.hlOpenExcel.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.hlOpenExcel.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.hlOpenExcel_OpenLink);
            // 
            // gcNamedRanges
            // 
            resources.ApplyResources(this.gcNamedRanges, "gcNamedRanges");
            this.gcNamedRanges.Controls.Add(this.labelControl1);
            this.gcNamedRanges.Controls.Add(this.clbHiddenRanges);
            this.gcNamedRanges.Controls.Add(this.ceAutoCreateRanges);
            this.helpTopicProvider.SetHelpFile(this.gcNamedRanges, "");
            this.helpTopicProvider.SetHelpTopic(this.gcNamedRanges, "");
            this.gcNamedRanges.Name = "gcNamedRanges";
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // clbHiddenRanges
            // 
            this.clbHiddenRanges.CheckOnClick = true;
            resources.ApplyResources(this.clbHiddenRanges, "clbHiddenRanges");
            this.helpTopicProvider.SetHelpFile(this.clbHiddenRanges, "");
            this.helpTopicProvider.SetHelpTopic(this.clbHiddenRanges, "");
            this.clbHiddenRanges.Name = "clbHiddenRanges";
            this.clbHiddenRanges.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.clbHiddenRanges.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.clbHiddenRanges_ItemCheck);
            // 
            // ceAutoCreateRanges
            // 
            resources.ApplyResources(this.ceAutoCreateRanges, "ceAutoCreateRanges");
            this.helpTopicProvider.SetHelpFile(this.ceAutoCreateRanges, "");
            this.helpTopicProvider.SetHelpTopic(this.ceAutoCreateRanges, "");
            this.ceAutoCreateRanges.Name = "ceAutoCreateRanges";
            this.ceAutoCreateRanges.Properties.Caption = resources.GetString("ceAutoCreateRanges.Properties.Caption");
            this.ceAutoCreateRanges.CheckedChanged += new System.EventHandler(this.fireChange);
            // 
            // groupControl1
            // 
            resources.ApplyResources(this.groupControl1, "groupControl1");
            this.groupControl1.Controls.Add(this.ceReadOnly);
            this.groupControl1.Controls.Add(this.ceSystemTables);
            this.groupControl1.Controls.Add(this.ceImportMode);
            this.helpTopicProvider.SetHelpFile(this.groupControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.groupControl1, "");
            this.groupControl1.Name = "groupControl1";
            // 
            // ceReadOnly
            // 
            resources.ApplyResources(this.ceReadOnly, "ceReadOnly");
            this.helpTopicProvider.SetHelpFile(this.ceReadOnly, "");
            this.helpTopicProvider.SetHelpTopic(this.ceReadOnly, "");
            this.ceReadOnly.Name = "ceReadOnly";
            this.ceReadOnly.Properties.Caption = resources.GetString("ceReadOnly.Properties.Caption");
            // 
            // ceSystemTables
            // 
            this.helpTopicProvider.SetHelpFile(this.ceSystemTables, "");
            this.helpTopicProvider.SetHelpTopic(this.ceSystemTables, "");
            resources.ApplyResources(this.ceSystemTables, "ceSystemTables");
            this.ceSystemTables.Name = "ceSystemTables";
            this.ceSystemTables.Properties.Caption = resources.GetString("ceSystemTables.Properties.Caption");
            // 
            // ceImportMode
            // 
            resources.ApplyResources(this.ceImportMode, "ceImportMode");
            this.helpTopicProvider.SetHelpFile(this.ceImportMode, "");
            this.helpTopicProvider.SetHelpTopic(this.ceImportMode, "");
            this.ceImportMode.Name = "ceImportMode";
            this.ceImportMode.Properties.Caption = resources.GetString("ceImportMode.Properties.Caption");
            // 
            // ExcelConnectionControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.xtraTabControl1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "ExcelConnectionControl";
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            this.xtraTabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDataSources.Properties)).EndInit();
            this.xtraTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.hlOpenExcel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcNamedRanges)).EndInit();
            this.gcNamedRanges.ResumeLayout(false);
            this.gcNamedRanges.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbHiddenRanges)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceAutoCreateRanges.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ceReadOnly.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSystemTables.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceImportMode.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraEditors.ComboBoxEdit cmbDataSources;
        private System.Windows.Forms.Label lblFileName;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.CheckEdit ceSystemTables;
        private DevExpress.XtraEditors.CheckEdit ceImportMode;
        private DevExpress.XtraEditors.GroupControl gcNamedRanges;
        private DevExpress.XtraEditors.CheckedListBoxControl clbHiddenRanges;
        private DevExpress.XtraEditors.CheckEdit ceAutoCreateRanges;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.HyperLinkEdit hlOpenExcel;
        private DevExpress.XtraEditors.CheckEdit ceReadOnly;
             
    }
}
