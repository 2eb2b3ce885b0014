/*
 * Shows the drop dialog for SAP HANA objects. It emits one DROP statement per listed object, with
 * an optional CASCADE or RESTRICT suffix. Initialize chooses whether that suffix panel is shown
 * from the Trl type or from a bool Tag in SAPHanaDoeCustomTagArgs. GetScript reads the resulting
 * m_contranDropOption flag. DropIndexes is a menu handler that opens the dialog for a table
 * context with the option turned off. After execution, a DROP alert goes to the custom refresh
 * target.
 */
using System;
using DevExpress.XtraEditors;
using Quest.Toad.ActionManagement;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Notification;
using Quest.Toad.SAPHana.Doe.Common;
using Quest.Toad.SAPHana.Trl.SAPHana.FTIndex;
using Quest.Toad.SAPHana.Trl.SAPHana.Index;
using Quest.Toad.SAPHana.Trl.SAPHana.Role;
using Quest.Toad.SAPHana.Trl.SAPHana.Statistic;
using Quest.Toad.SAPHana.Trl.SAPHana.Table;
using Quest.Toad.Trl;

namespace Quest.Toad.SAPHana.Doe
{
    public class SAPHanaDropEditForm : DropEditForm
    {
        /// <summary>
        /// Decides whether GetScript appends a CASCADE or RESTRICT suffix. Initialize and
        /// ShowDropOption both set it, so the flag and the panel's visibility change together.
        /// </summary>
        private bool m_contranDropOption = false;
        private System.ComponentModel.IContainer components = null;
        private CheckEdit ckRESTRICT;
        private CheckEdit ckCASCADE;
        private PanelControl panelControl1;

        public SAPHanaDropEditForm()
        {
            InitializeComponent();
            useBaseDoeFormExecuteAlgorythm = true;
        }      

        public bool ShowDropOption
        {
            get
            {
                return m_contranDropOption;
            }
            set
            {
                // The panel is shown exactly when the option is on, as in Initialize.
                m_contranDropOption = value;
                if (m_contranDropOption)
                {
                    this.panelControl1.Visible = true;
                }
                else
                {
                    this.panelControl1.Visible = false;
                }
            }
        }

        /// <summary>
        /// Accepts every trl, so the choice of type is left to Initialize.
        /// </summary>
        protected override bool HandleType(ITrl trl)
        {
            return true;
        }

        /// <summary>
        /// Index, role, full-text index and statistic list trls never get the option. For other
        /// types, a bool Tag in the custom args sets both the flag and the panel. Without such a
        /// Tag the flag becomes true but the panel's visibility is left as it is.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            if (this.Trl is IndexTrl || this.Trl is IndexListTrl || this.Trl is RoleTrl || this.Trl is RoleListTrl
                || this.Trl is FTIndexTrl || this.Trl is FTIndexListTrl
                || this.Trl is StatisticListTrl)
            {
                m_contranDropOption = this.panelControl1.Visible = false;
            }           
            else if (this.CustomModeTag is SAPHanaDoeCustomTagArgs && ((SAPHanaDoeCustomTagArgs)this.CustomModeTag).Tag is bool)
            {
                m_contranDropOption = this.panelControl1.Visible = (bool)((SAPHanaDoeCustomTagArgs)this.CustomModeTag).Tag;
            }
            else
                m_contranDropOption = true;
        }



        /// <summary>
        /// Reports every drop on the custom TrlToRefresh so that its view can update. Nothing is
        /// sent when no custom args are present.
        /// </summary>
        protected override void BackgroundExecutionFinished(object sender, ScriptEngineDoneArgs e)
        {
            base.BackgroundExecutionFinished(sender, e);
            var custom = this.CustomModeTag as SAPHanaDoeCustomTagArgs;
            if (custom != null && custom.TrlToRefresh != null)
            {
                NotificationManager.DBObjectAlert(this, custom.TrlToRefresh, ObjectActivity.DROP);
            }
        }

        /// <summary>
        /// Builds one notification per droppable object. For example, if GetDropSql returns S and
        /// CASCADE is checked, the item text is S + " CASCADE;\n".
        /// </summary>
        public override ScriptInfo GetScript()
        {
            ScriptInfo si = new ScriptInfo();
            string option = string.Empty;

            if (m_contranDropOption)
            {
                if (this.ckCASCADE.Checked)
                    option = " " + ckCASCADE.Text;
                // Checked second, so if both boxes were checked, RESTRICT would replace CASCADE.
                if (this.ckRESTRICT.Checked)
                    option = " " + ckRESTRICT.Text;
            }
            // Items whose Trl does not implement ITrlDrop are skipped without adding anything to
            // the script.
            foreach (DropListItem li in this.imageListBoxControl.Items)
            {
                var trl = li.Trl as ITrlDrop;
                if (trl != null)
                {
                    var infoItem = new NotificationInfo(ObjectActivity.DROP, li.Trl);
                    infoItem.Append(trl.GetDropSql(li.Options) + option + ";\n");
                    si.NotificationInfo.Add(infoItem);
                }
            }
            return si;
        }

        /// <summary>
        /// Clears RESTRICT only when CASCADE becomes checked. Unchecking CASCADE leaves both boxes
        /// clear, and no suffix is then written.
        /// </summary>
        private void ckCASCADE_CheckedChanged(object sender, EventArgs e)
        {
            if (this.ckCASCADE.Checked)
            {
                this.ckRESTRICT.Checked = !this.ckCASCADE.Checked;
            }
        }

        /// <summary>
        /// Mirrors the CASCADE handler so that at most one of the two boxes stays checked.
        /// </summary>
        private void ckRESTRICT_CheckedChanged(object sender, EventArgs e)
        {
            if (ckRESTRICT.Checked)
            {
                this.ckCASCADE.Checked = !this.ckRESTRICT.Checked;
            }
        }

        /// <summary>
        /// when drop table, drop the indexes need drop.
        /// </summary>
        public static void DropIndexes(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Acts only when the context trl is a table. Setting Tag to false makes Initialize
            // hide the CASCADE/RESTRICT panel. Because the table is stored as TrlToRefresh, it
            // receives the DROP alert once the script has run.
            UIActionEntry entry = UIActionEntry.GetUIActionEntry(e.Item);
            if (entry != null)
            {
                ITrl sourceTrl = UIActionEntry.GetContextTrl(entry);

                if (sourceTrl is TableTrl)
                {
                    ITrl[] trls = entry.UIInvocationPoint.GetDataTrls();

                    SAPHanaDoeCustomTagArgs args = new SAPHanaDoeCustomTagArgs();
                    args.TrlToRefresh = sourceTrl;
                    args.Tag = false;

                    BaseDoeForm.Alter(sender, entry, trls, args);
                }
            }
        }

        /// <summary>
        /// Disposes the designer container before the base form releases its own resources.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SAPHanaDropEditForm));
            this.ckRESTRICT = new DevExpress.XtraEditors.CheckEdit();
            this.ckCASCADE = new DevExpress.XtraEditors.CheckEdit();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.doePageControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imageListBoxControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pageLabelPanel)).BeginInit();
            this.pageLabelPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlExtra)).BeginInit();
            this.tabControlExtra.SuspendLayout();
            this.tabOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ckRESTRICT.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckCASCADE.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // doePageControl
            // 
            this.helpTopicProvider.SetHelpFile(this.doePageControl, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControl, "");
            this.doePageControl.Location = new System.Drawing.Point(146, 0);
            this.doePageControl.Size = new System.Drawing.Size(478, 396);
            // 
            // imageListBoxControl
            // 
            this.globalImageListManager.SetGlobalImages(this.imageListBoxControl, null);
            this.helpTopicProvider.SetHelpFile(this.imageListBoxControl, "");
            this.helpTopicProvider.SetHelpTopic(this.imageListBoxControl, "");
            this.imageListBoxControl.Location = new System.Drawing.Point(0, 84);
            this.imageListBoxControl.Size = new System.Drawing.Size(478, 312);
            // 
            // pageLabelPanel
            // 
            this.pageLabelPanel.Controls.Add(this.panelControl1);
            this.helpTopicProvider.SetHelpFile(this.pageLabelPanel, "");
            this.helpTopicProvider.SetHelpTopic(this.pageLabelPanel, "");
            this.pageLabelPanel.Size = new System.Drawing.Size(478, 84);
            this.pageLabelPanel.Controls.SetChildIndex(this.pageLabel, 0);
            this.pageLabelPanel.Controls.SetChildIndex(this.panelControl1, 0);
            // 
            // pageLabel
            // 
            this.pageLabel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pageLabel.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.pageLabel.Appearance.ForeColor = System.Drawing.Color.Black;
            this.pageLabel.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("pageLabel.Appearance.Image")));
            this.pageLabel.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.pageLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.helpTopicProvider.SetHelpFile(this.pageLabel, "");
            this.helpTopicProvider.SetHelpTopic(this.pageLabel, "");
            this.pageLabel.Size = new System.Drawing.Size(478, 84);
            this.pageLabel.Text = "All of these objects will be dropped.";
            // 
            // collapsibleSplitter
            // 
            this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter, "");
            this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter, "");
            this.collapsibleSplitter.Location = new System.Drawing.Point(0, 359);
            // 
            // tabControlExtra
            // 
            this.tabControlExtra.AppearancePage.Header.BorderColor = System.Drawing.Color.Transparent;
            this.tabControlExtra.AppearancePage.Header.Options.UseBorderColor = true;
            this.globalImageListManager.SetGlobalImages(this.tabControlExtra, null);
            this.helpTopicProvider.SetHelpFile(this.tabControlExtra, "");
            this.helpTopicProvider.SetHelpTopic(this.tabControlExtra, "");
            this.tabControlExtra.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.tabControlExtra.LookAndFeel.UseDefaultLookAndFeel = false;
            this.tabControlExtra.SelectedTabPage = this.tabOptions;
            // 
            // tabOptions
            // 
            this.helpTopicProvider.SetHelpFile(this.tabOptions, "");
            this.helpTopicProvider.SetHelpTopic(this.tabOptions, "");
            // 
            // propertyGrid
            // 
            this.helpTopicProvider.SetHelpFile(this.propertyGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.propertyGrid, "");
            // 
            // tabImpact
            // 
            this.helpTopicProvider.SetHelpFile(this.tabImpact, "");
            this.helpTopicProvider.SetHelpTopic(this.tabImpact, "");
            // 
            // toolTip
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // ckRESTRICT
            // 
            this.helpTopicProvider.SetHelpFile(this.ckRESTRICT, "");
            this.helpTopicProvider.SetHelpTopic(this.ckRESTRICT, "");
            this.ckRESTRICT.Location = new System.Drawing.Point(86, 5);
            this.ckRESTRICT.Name = "ckRESTRICT";
            this.ckRESTRICT.Properties.Caption = "RESTRICT";
            this.ckRESTRICT.Size = new System.Drawing.Size(75, 19);
            this.ckRESTRICT.TabIndex = 0;
            this.ckRESTRICT.TabStop = false;
            this.ckRESTRICT.CheckedChanged += new System.EventHandler(this.ckRESTRICT_CheckedChanged);
            // 
            // ckCASCADE
            // 
            this.ckCASCADE.EditValue = true;
            this.helpTopicProvider.SetHelpFile(this.ckCASCADE, "");
            this.helpTopicProvider.SetHelpTopic(this.ckCASCADE, "");
            this.ckCASCADE.Location = new System.Drawing.Point(5, 5);
            this.ckCASCADE.Name = "ckCASCADE";
            this.ckCASCADE.Properties.Caption = "CASCADE";
            this.ckCASCADE.Size = new System.Drawing.Size(75, 19);
            this.ckCASCADE.TabIndex = 0;
            this.ckCASCADE.CheckedChanged += new System.EventHandler(this.ckCASCADE_CheckedChanged);
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.ckRESTRICT);
            this.panelControl1.Controls.Add(this.ckCASCADE);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.helpTopicProvider.SetHelpFile(this.panelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl1, "");
            this.panelControl1.Location = new System.Drawing.Point(0, 58);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(478, 26);
            this.panelControl1.TabIndex = 7;
            // 
            // SAPHanaDropEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(633, 399);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\dropping_objects.htm");
            this.MinimumSize = new System.Drawing.Size(300, 200);
            this.Name = "SAPHanaDropEditForm";
            this.Text = "Drop Objects";
            this.doePageControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imageListBoxControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pageLabelPanel)).EndInit();
            this.pageLabelPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControlExtra)).EndInit();
            this.tabControlExtra.ResumeLayout(false);
            this.tabOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ckRESTRICT.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckCASCADE.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
