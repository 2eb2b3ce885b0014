/*
 * Hosts a docked, categorized property grid that edits one MaterializedViewProperties instance,
 * which the constructor creates and the MaterializedViewProperties property exposes. Assigning a
 * non-null Trl forwards it to that instance, which loads the DB space choices from the connection.
 * RefreshPropertyGrid rebinds the grid and raises the instance's update notification, so call it
 * after changing properties in code.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Quest.Toad.Base.Extensibility;
using Quest.Toad.Base.Toad.HelpTopics;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Doe.SA.View
{
    public class CreateMaterializedViewOptions : Base.Controls.BaseUserControlWithTrl
    {
        private System.ComponentModel.IContainer components;
        private Quest.Toad.GlobalizedProperties.LivePropertyGrid livePropertyGridOptions;
        private MaterializedViewProperties _properties;

        public override ITrl Trl
        {
            set
            {
                base.Trl = value;
                if (value != null)
                {
                    // Null is not forwarded, so the properties keep whatever DB space list they
                    // already hold.
                    _properties.Trl = value;
                }
            }
        }

        public MaterializedViewProperties MaterializedViewProperties => _properties;

        public void RefreshPropertyGrid()
        {
            // Rebinding makes the grid rebuild its rows from the current property values before
            // listeners are notified.
            livePropertyGridOptions.SelectedObject = _properties;
            _properties.OnPropertiesUpdated(this, EventArgs.Empty);
        }

        public CreateMaterializedViewOptions()
        {
            InitializeComponent();
            _properties = new MaterializedViewProperties();
            RefreshPropertyGrid();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            if (_properties != null)
            {
                _properties = null;
            }

            base.Dispose(disposing);
        }

        #region Private Methods

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.livePropertyGridOptions = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.SuspendLayout();
            // 
            // livePropertyGridOptions
            // 
            this.livePropertyGridOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            helpTopicProvider.SetHelpFile(this.livePropertyGridOptions, "");
            helpTopicProvider.SetHelpTopic(this.livePropertyGridOptions, "");
            this.livePropertyGridOptions.HelpVisible = true;
            this.livePropertyGridOptions.Location = new System.Drawing.Point(0, 0);
            this.livePropertyGridOptions.Name = "livePropertyGridOptions";
            this.livePropertyGridOptions.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.livePropertyGridOptions.Size = new System.Drawing.Size(440, 350);
            this.livePropertyGridOptions.TabIndex = 0;
            this.livePropertyGridOptions.ToolbarVisible = false;
            // 
            // CreateMaterializedViewOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.livePropertyGridOptions);
            helpTopicProvider.SetHelpFile(this, "");
            helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "CreateMaterializedViewOptions";
            this.Size = new System.Drawing.Size(440, 350);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
