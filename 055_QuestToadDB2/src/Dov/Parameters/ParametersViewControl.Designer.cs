namespace Quest.Toad.DB2.Dov.Parameters
{
    partial class ParametersViewControl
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
            if (disposing)
            {
                Trl = null;
                if (components != null)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParametersViewControl));
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.configurableParametersGridControl = new Quest.Toad.Grid.ToadGridControl();
            this.informationalParametersGridControl = new Quest.Toad.Grid.ToadGridControl();
            this.databaseParametersDataSet = new Quest.Toad.DB2.Dov.Parameters.DatabaseParametersDataSet();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.databaseParametersDataSet)).BeginInit();
            this.SuspendLayout();
            // 
            // toolTip
            // 
            this.toolTip.InitialDelay = 100;
            // 
            // splitContainer
            // 
            resources.ApplyResources(this.splitContainer, "splitContainer");
            this.helpTopicProvider.SetHelpFile(this.splitContainer, "");
            this.helpTopicProvider.SetHelpTopic(this.splitContainer, "");
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.configurableParametersGridControl);
            this.helpTopicProvider.SetHelpFile(this.splitContainer.Panel1, "");
            this.helpTopicProvider.SetHelpTopic(this.splitContainer.Panel1, "");
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.informationalParametersGridControl);
            this.helpTopicProvider.SetHelpFile(this.splitContainer.Panel2, "");
            this.helpTopicProvider.SetHelpTopic(this.splitContainer.Panel2, "");
            // 
            // configurableParametersGridControl
            // 
            this.configurableParametersGridControl.AllowCardView = false;
            this.configurableParametersGridControl.AllowDeleteRow = false;
            this.configurableParametersGridControl.AllowInsertRow = false;
            this.configurableParametersGridControl.AllowOpenInReportDesigner = true;
            resources.ApplyResources(this.configurableParametersGridControl, "configurableParametersGridControl");
            this.configurableParametersGridControl.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.configurableParametersGridControl.ColumnAutoWidth = false;
            this.configurableParametersGridControl.ConfirmationRowDeletion = true;
            this.configurableParametersGridControl.Connection = null;
            this.helpTopicProvider.SetHelpFile(this.configurableParametersGridControl, "");
            this.helpTopicProvider.SetHelpTopic(this.configurableParametersGridControl, "");
            this.configurableParametersGridControl.Name = "configurableParametersGridControl";
            this.configurableParametersGridControl.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.OFF;
            this.configurableParametersGridControl.ShowNavigatorPanelEditButtons = true;
            this.configurableParametersGridControl.UseEmbeddedNavigator = true;
            // 
            // informationalParametersGridControl
            // 
            this.informationalParametersGridControl.AllowCardView = false;
            this.informationalParametersGridControl.AllowDeleteRow = false;
            this.informationalParametersGridControl.AllowOpenInReportDesigner = true;
            resources.ApplyResources(this.informationalParametersGridControl, "informationalParametersGridControl");
            this.informationalParametersGridControl.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.informationalParametersGridControl.ColumnAutoWidth = false;
            this.informationalParametersGridControl.ConfirmationRowDeletion = true;
            this.informationalParametersGridControl.Connection = null;
            this.informationalParametersGridControl.Editable = false;
            this.helpTopicProvider.SetHelpFile(this.informationalParametersGridControl, "");
            this.helpTopicProvider.SetHelpTopic(this.informationalParametersGridControl, "");
            this.informationalParametersGridControl.Name = "informationalParametersGridControl";
            this.informationalParametersGridControl.UseEmbeddedNavigator = false;
            // 
            // databaseParametersDataSet
            // 
            this.databaseParametersDataSet.DataSetName = "DatabaseParametersDataSet";
            this.databaseParametersDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // ParametersViewControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "ParametersViewControl";
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.databaseParametersDataSet)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.SplitContainer splitContainer;
        private Quest.Toad.Grid.ToadGridControl configurableParametersGridControl;
        private DatabaseParametersDataSet databaseParametersDataSet;
        private Quest.Toad.Grid.ToadGridControl informationalParametersGridControl;
    }
}
