namespace Quest.Toad.Oracle.Doe.Partitions
{
    partial class PartitionsCreateAlterControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PartitionsCreateAlterControl));
            this.partitionsControl = new global::Quest.Toad.Oracle.Doe.Partitions.PartitionsControl();
            this.alterPartitionsControl = new global::Quest.Toad.Oracle.Doe.Partitions.Alter.AlterPartitionsControl();
            this.SuspendLayout();
            // 
            // partitionsControl
            // 
            resources.ApplyResources(this.partitionsControl, "partitionsControl");
            this.helpTopicProvider.SetHelpFile(this.partitionsControl, "");
            this.helpTopicProvider.SetHelpTopic(this.partitionsControl, "");
            this.partitionsControl.Name = "partitionsControl";
            // 
            // alterPartitionsControl
            // 
            resources.ApplyResources(this.alterPartitionsControl, "alterPartitionsControl");
            this.helpTopicProvider.SetHelpFile(this.alterPartitionsControl, "");
            this.helpTopicProvider.SetHelpTopic(this.alterPartitionsControl, "");
            this.alterPartitionsControl.Name = "alterPartitionsControl";
            // 
            // PartitionsCreateAlterControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.alterPartitionsControl);
            this.Controls.Add(this.partitionsControl);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "PartitionsCreateAlterControl";
            this.ResumeLayout(false);

        }

        #endregion

        private PartitionsControl partitionsControl;
        private Quest.Toad.Oracle.Doe.Partitions.Alter.AlterPartitionsControl alterPartitionsControl;

        public void ActivateControl(AttrPartitionParentObject parentAttrs)
        {
            if ((parentAttrs.ActionType == Common.Enums.EnumActionType.CopyTable || parentAttrs.ActionType == Common.Enums.EnumActionType.Create || parentAttrs.ActionType == Common.Enums.EnumActionType.CreateLike))
            {//Create partitions
                this.partitionsControl.Visible = true;
                this.alterPartitionsControl.Visible = false;
                this.partitionsControl.Dock = System.Windows.Forms.DockStyle.Fill;
                this.partitionsControl.ActivateControl(parentAttrs);
            }
            else
            {//Alter partitions
                this.partitionsControl.Visible = false;
                this.alterPartitionsControl.Visible = true;
                this.alterPartitionsControl.Dock = System.Windows.Forms.DockStyle.Fill;
                this.alterPartitionsControl.ActivateControl(parentAttrs);
            }
        }

        public PartitionsControl CreatePartitionControl
        {
            get
            {
                return partitionsControl;
            }
        }

        public Quest.Toad.Oracle.Doe.Partitions.Alter.AlterPartitionsControl AlterPartitionsControl
        {
            get
            {
                return alterPartitionsControl;
            }
        }
    }
}
