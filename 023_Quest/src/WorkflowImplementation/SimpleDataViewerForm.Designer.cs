namespace Quest.WorkflowImplementation
{
    partial class SimpleDataViewerForm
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.toadGridControl1 = new Quest.Toad.Grid.ToadGridControl();
            this.SuspendLayout();
            // 
            // toadGridControl1
            // 
            this.toadGridControl1.AllowApplyToAllGrids = false;
            this.toadGridControl1.AllowCardView = false;
            this.toadGridControl1.AllowDataHistogram = false;
            this.toadGridControl1.AllowDeleteRow = false;
            this.toadGridControl1.AllowInsertRow = false;
            this.toadGridControl1.AllowPrint = false;
            this.toadGridControl1.AllowPublishing = false;
            this.toadGridControl1.AllowSendToVisualization = false;
            this.toadGridControl1.AllowTransformAndCleanse = false;
            this.toadGridControl1.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.toadGridControl1.CommandResult = null;
            this.toadGridControl1.ConfirmationRowDeletion = false;
            this.toadGridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toadGridControl1.Editable = false;
            this.helpTopicProvider.SetHelpFile(this.toadGridControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.toadGridControl1, "");
            this.toadGridControl1.IsProfilingMenuItemVisible = false;
            this.toadGridControl1.IsPublishingMenuItemVisible = false;
            this.toadGridControl1.IsToadDimensionalItemVisible = false;
            this.toadGridControl1.Location = new System.Drawing.Point(0, 0);
            this.toadGridControl1.Name = "toadGridControl1";
            this.toadGridControl1.ShowContextMenu = false;
            this.toadGridControl1.Size = new System.Drawing.Size(616, 485);
            this.toadGridControl1.TabIndex = 0;
            this.toadGridControl1.UseEmbeddedNavigator = true;
            // 
            // SimpleDataViewerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toadGridControl1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "SimpleDataViewerForm";
            this.ResumeLayout(false);

        }

        #endregion

        private Quest.Toad.Grid.ToadGridControl toadGridControl1;
    }
}
