namespace DorleRia.General.UI.MigrationWizard.Controls
{
    partial class MigrationAdvanceOptions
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
            PropertySettings propertySettings1 = new PropertySettings();
            this.m_vGridControl = new PropertyControl();
            this.SuspendLayout();
            // 
            // m_vGridControl
            // 
            this.m_vGridControl.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.m_vGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_vGridControl.LinkParameters = null;
            this.m_vGridControl.Location = new System.Drawing.Point(0, 0);
            this.m_vGridControl.Name = "m_vGridControl";
            propertySettings1.AddCompareDetailsToReport = false;
            propertySettings1.AutoConnectOnStartup = false;
            propertySettings1.AutoResolveConflicts = false;
            propertySettings1.ConflictResolution = default(DorleRia.Schema.Common.PlInterfaces.MigrationExecutionOptions.ConflictResolutionInd);
            propertySettings1.Db2TestPath = null;
            propertySettings1.IgnoreEqualObjects = false;
            propertySettings1.LinkParameters = null;
            propertySettings1.LookAndFeel = null;
            propertySettings1.RecentlyFileListCount = 0;
            propertySettings1.ShowMessages = false;
            propertySettings1.ShowRecentlyUsed = false;
            this.m_vGridControl.Settings = propertySettings1;
            this.m_vGridControl.Size = new System.Drawing.Size(532, 391);
            this.m_vGridControl.TabIndex = 8;
            // 
            // MigrationAdvanceOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.m_vGridControl);
            this.Name = "MigrationAdvanceOptions";
            this.Size = new System.Drawing.Size(532, 391);
            this.ResumeLayout(false);
        }

        #endregion

        private PropertyControl m_vGridControl;
    }
}
