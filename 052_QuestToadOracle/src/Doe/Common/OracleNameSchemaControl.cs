/*
 * Specializes a shared name and schema control. After designer setup, it makes the schema
 * drop-down sort its items and search without regard to case. The base class creates the inherited
 * labels and editors. This class's InitializeComponent only clears their help topics and tooltips.
 */
using System.ComponentModel;
using Quest.Toad.Doe.Components;

namespace Quest.Toad.Oracle.Doe.Common
{
    public sealed class OracleNameSchemaControl : NameSchemaControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        #region Constructor
        public OracleNameSchemaControl()
        {
            InitializeComponent();
            // Set after InitializeComponent, so these values override anything the designer code
            // assigns to the same properties.
            SchemaControl.Properties.Sorted = true;
            SchemaControl.Properties.CaseSensitiveSearch = false;
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.name.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.schema.Properties)).BeginInit();
            this.SuspendLayout();
            this.helpTopicProvider.SetHelpFile(this.labelName, "");
            this.helpTopicProvider.SetHelpTopic(this.labelName, "");
            this.toolTip.SetSuperTip(this.labelName, null);
            this.helpTopicProvider.SetHelpFile(this.name, "");
            this.helpTopicProvider.SetHelpTopic(this.name, "");
            this.helpTopicProvider.SetHelpFile(this.labelSchema, "");
            this.helpTopicProvider.SetHelpTopic(this.labelSchema, "");
            this.toolTip.SetSuperTip(this.labelSchema, null);
            this.helpTopicProvider.SetHelpFile(this.schema, "");
            this.helpTopicProvider.SetHelpTopic(this.schema, "");
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "OracleNameSchemaControl";
            this.toolTip.SetSuperTip(this, null);
            ((System.ComponentModel.ISupportInitialize)(this.name.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.schema.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
