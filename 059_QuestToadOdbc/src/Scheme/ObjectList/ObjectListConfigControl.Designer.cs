namespace Quest.Toad.Odbc.Scheme.ObjectList
{
    partial class ObjectListConfigControl
    {
        private System.ComponentModel.IContainer components;

        private DevExpress.XtraEditors.ComboBoxEdit ownerColumnEdit;
        private DevExpress.XtraEditors.LabelControl ownerColumnLabel;
        private DevExpress.XtraEditors.LabelControl columnTabLabel;
        private DevExpress.XtraEditors.ComboBoxEdit columnTabEdit;
        private DevExpress.XtraEditors.CheckEdit inSchemaEdit;
        private DevExpress.XtraEditors.LabelControl relationTabLabel;
        private DevExpress.XtraEditors.ComboBoxEdit relationTabEdit;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ObjectListConfigControl));
            ownerColumnEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            ownerColumnLabel = new DevExpress.XtraEditors.LabelControl();
            columnTabEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            columnTabLabel = new DevExpress.XtraEditors.LabelControl();
            inSchemaEdit = new DevExpress.XtraEditors.CheckEdit();
            relationTabLabel = new DevExpress.XtraEditors.LabelControl();
            relationTabEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            bottomPanel.BeginInit();
            bottomPanel.SuspendLayout();
            bottomGroup.BeginInit();
            bottomGroup.SuspendLayout();
            topPanel.BeginInit();
            topPanel.SuspendLayout();
            basicGroup.BeginInit();
            basicGroup.SuspendLayout();
            ownerColumnEdit.Properties.BeginInit();
            columnTabEdit.Properties.BeginInit();
            inSchemaEdit.Properties.BeginInit();
            relationTabEdit.Properties.BeginInit();
            SuspendLayout();
            // 
            // bottomPanel
            // 
            helpTopicProvider.SetHelpFile(bottomPanel, "");
            helpTopicProvider.SetHelpTopic(bottomPanel, "");
            resources.ApplyResources(bottomPanel, "bottomPanel");
            toolTip.SetSuperTip(bottomPanel, null);
            // 
            // bottomGroup
            // 
            bottomGroup.Controls.Add(relationTabLabel);
            bottomGroup.Controls.Add(relationTabEdit);
            bottomGroup.Controls.Add(columnTabLabel);
            bottomGroup.Controls.Add(columnTabEdit);
            bottomGroup.Controls.Add(ownerColumnLabel);
            bottomGroup.Controls.Add(ownerColumnEdit);
            helpTopicProvider.SetHelpFile(bottomGroup, "");
            helpTopicProvider.SetHelpTopic(bottomGroup, "");
            resources.ApplyResources(bottomGroup, "bottomGroup");
            toolTip.SetSuperTip(bottomGroup, null);
            bottomGroup.Controls.SetChildIndex(ownerColumnEdit, 0);
            bottomGroup.Controls.SetChildIndex(ownerColumnLabel, 0);
            bottomGroup.Controls.SetChildIndex(columnTabEdit, 0);
            bottomGroup.Controls.SetChildIndex(columnTabLabel, 0);
            bottomGroup.Controls.SetChildIndex(relationTabEdit, 0);
            bottomGroup.Controls.SetChildIndex(relationTabLabel, 0);
            // 
            // dataDefinitionControl
            // 
            dataDefinitionControl.AllowSetSchema = true;
            helpTopicProvider.SetHelpFile(dataDefinitionControl, "");
            helpTopicProvider.SetHelpTopic(dataDefinitionControl, "");
            resources.ApplyResources(dataDefinitionControl, "dataDefinitionControl");
            toolTip.SetSuperTip(dataDefinitionControl, null);
            // 
            // topPanel
            // 
            helpTopicProvider.SetHelpFile(topPanel, "");
            helpTopicProvider.SetHelpTopic(topPanel, "");
            toolTip.SetSuperTip(topPanel, null);
            // 
            // basicGroup
            // 
            basicGroup.Controls.Add(inSchemaEdit);
            helpTopicProvider.SetHelpFile(basicGroup, "");
            helpTopicProvider.SetHelpTopic(basicGroup, "");
            toolTip.SetSuperTip(basicGroup, null);
            basicGroup.Controls.SetChildIndex(inSchemaEdit, 0);
            // 
            // ownerColumnEdit
            // 
            helpTopicProvider.SetHelpFile(ownerColumnEdit, "");
            helpTopicProvider.SetHelpTopic(ownerColumnEdit, "");
            resources.ApplyResources(ownerColumnEdit, "ownerColumnEdit");
            ownerColumnEdit.Name = "ownerColumnEdit";
            ownerColumnEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            // 
            // ownerColumnLabel
            // 
            helpTopicProvider.SetHelpFile(ownerColumnLabel, "");
            helpTopicProvider.SetHelpTopic(ownerColumnLabel, "");
            resources.ApplyResources(ownerColumnLabel, "ownerColumnLabel");
            ownerColumnLabel.Name = "ownerColumnLabel";
            // 
            // columnTabEdit
            // 
            helpTopicProvider.SetHelpFile(columnTabEdit, "");
            helpTopicProvider.SetHelpTopic(columnTabEdit, "");
            resources.ApplyResources(columnTabEdit, "columnTabEdit");
            columnTabEdit.Name = "columnTabEdit";
            columnTabEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            columnTabEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // columnTabLabel
            // 
            helpTopicProvider.SetHelpFile(columnTabLabel, "");
            helpTopicProvider.SetHelpTopic(columnTabLabel, "");
            resources.ApplyResources(columnTabLabel, "columnTabLabel");
            columnTabLabel.Name = "columnTabLabel";
            // 
            // inSchemaEdit
            // 
            helpTopicProvider.SetHelpFile(inSchemaEdit, "");
            helpTopicProvider.SetHelpTopic(inSchemaEdit, "");
            resources.ApplyResources(inSchemaEdit, "inSchemaEdit");
            inSchemaEdit.Name = "inSchemaEdit";
            inSchemaEdit.Properties.Caption = resources.GetString("inSchemaEdit.Properties.Caption");
            // 
            // relationTabLabel
            // 
            helpTopicProvider.SetHelpFile(relationTabLabel, "");
            helpTopicProvider.SetHelpTopic(relationTabLabel, "");
            resources.ApplyResources(relationTabLabel, "relationTabLabel");
            relationTabLabel.Name = "relationTabLabel";
            // 
            // relationTabEdit
            // 
            resources.ApplyResources(relationTabEdit, "relationTabEdit");
            helpTopicProvider.SetHelpFile(relationTabEdit, "");
            helpTopicProvider.SetHelpTopic(relationTabEdit, "");
            relationTabEdit.Name = "relationTabEdit";
            relationTabEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            relationTabEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // ObjectListConfigControl
            // 
            helpTopicProvider.SetHelpFile(this, "");
            helpTopicProvider.SetHelpTopic(this, "");
            Name = "ObjectListConfigControl";
            toolTip.SetSuperTip(this, null);
            bottomPanel.EndInit();
            bottomPanel.ResumeLayout(false);
            bottomGroup.EndInit();
            bottomGroup.ResumeLayout(false);
            bottomGroup.PerformLayout();
            topPanel.EndInit();
            topPanel.ResumeLayout(false);
            basicGroup.EndInit();
            basicGroup.ResumeLayout(false);
            basicGroup.PerformLayout();
            ownerColumnEdit.Properties.EndInit();
            columnTabEdit.Properties.EndInit();
            inSchemaEdit.Properties.EndInit();
            relationTabEdit.Properties.EndInit();
            ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
