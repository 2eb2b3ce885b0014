/*
 * Configuration panel for a script tab. It fills the source column list from the columns the data
 * definition reports, and copies the definition, source column and new-line option between the
 * editors and a ScriptTabDefinition in both directions. It also offers the Schema, Owner and
 * Object parameters, with example values taken from the example object's trl.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

using Quest.Toad.Odbc.Scheme.Editor;

using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

// ReSharper disable once CheckNamespace
namespace Quest.Toad.Odbc.Scheme.ScriptTab
{
    public sealed class ScriptTabConfigControl : BaseDataConfigControl
    {
        private System.ComponentModel.IContainer components;
        private ComboBoxEdit sourceColumnEdit;
        private LabelControl sourceColumnLabel;
        private CheckEdit addNewLineEdit;

        public ScriptTabConfigControl()
        {
            InitializeComponent();
            // Brings the data definition editor in front of the other controls in its container.
            DataDefinitionControl.BringToFront();
        }

        /// <summary>
        /// Replaces the source column choices with each new column list, so names from a previous
        /// definition are not kept.
        /// </summary>
        protected override void UpdateAvailableColumns(List<string> columns)
        {
            base.UpdateAvailableColumns(columns);
            sourceColumnEdit.Properties.Items.Clear();
            sourceColumnEdit.Properties.Items.AddRange(columns);
        }

        public override BaseTrlDefinition Definition
        {
            get
            {
                // The base definition object is updated in place. An empty combo leaves its
                // existing SourceColumn as it was.
                ScriptTabDefinition definition = (ScriptTabDefinition)base.Definition;                
                definition.Definition = DataDefinitionControl.DataDefinition;
                if (!String.IsNullOrEmpty(sourceColumnEdit.Text))
                    definition.SourceColumn = sourceColumnEdit.Text;
                definition.AddNewLines = addNewLineEdit.Checked;
                return definition;
            }
            set
            {
                ScriptTabDefinition definition = (ScriptTabDefinition)value;
                DataDefinitionControl.DataDefinition = definition.Definition;
                sourceColumnEdit.Text = definition.SourceColumn;
                addNewLineEdit.Checked = definition.AddNewLines;
                // The editors are filled before the base setter runs.
                base.Definition = value;
            }
        }

        #region Tab properties management

        /// <summary>
        /// Example values for trying the statement. Owner is added only when the example trl has an
        /// extra segment, and Object only when there is an example trl.
        /// </summary>
        protected override Dictionary<string, object> DataParameters(DataDefinitionItem item)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict["Schema"] = this.ExampleSchema;
            ITrl trl = this.ExampleObjectTrl;
            if (trl != null)
            {
                dict["Object"] = trl.Parser.DatabaseObject;
                if (trl.Parser.Extra != null && trl.Parser.Extra.Length > 0)
                    dict["Owner"] = trl.Parser.Extra[0];
            }
            return dict;
        }

        #endregion

        /// <summary>
        /// The same three names that ScriptSqlTabTrl puts in its parameter dictionary.
        /// </summary>
        protected override string[] AvailableParameters(DataDefinitionItem item)
        {
            return new string[] { "Schema", "Owner", "Object" };
        }

        protected override void Dispose(Boolean disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: adds the source column combo, its label and the new-line check box to
        /// the bottom group. Direct ODBC statements are disabled and setting the schema is allowed
        /// in the data definition editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScriptTabConfigControl));
            this.addNewLineEdit = new DevExpress.XtraEditors.CheckEdit();
            this.sourceColumnLabel = new DevExpress.XtraEditors.LabelControl();
            this.sourceColumnEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.bottomPanel)).BeginInit();
            this.bottomPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bottomGroup)).BeginInit();
            this.bottomGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.topPanel)).BeginInit();
            this.topPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.basicGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.addNewLineEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sourceColumnEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // bottomPanel
            // 
            this.helpTopicProvider.SetHelpFile(this.bottomPanel, "");
            this.helpTopicProvider.SetHelpTopic(this.bottomPanel, "");
            resources.ApplyResources(this.bottomPanel, "bottomPanel");
            this.toolTip.SetSuperTip(this.bottomPanel, null);
            // 
            // bottomGroup
            // 
            this.bottomGroup.Controls.Add(this.sourceColumnEdit);
            this.bottomGroup.Controls.Add(this.sourceColumnLabel);
            this.bottomGroup.Controls.Add(this.addNewLineEdit);
            this.helpTopicProvider.SetHelpFile(this.bottomGroup, "");
            this.helpTopicProvider.SetHelpTopic(this.bottomGroup, "");
            resources.ApplyResources(this.bottomGroup, "bottomGroup");
            this.toolTip.SetSuperTip(this.bottomGroup, null);
            // 
            // dataDefinitionControl
            // 
            this.dataDefinitionControl.AllowOdbc = false;
            this.dataDefinitionControl.AllowSetSchema = true;
            this.helpTopicProvider.SetHelpFile(this.dataDefinitionControl, "");
            this.helpTopicProvider.SetHelpTopic(this.dataDefinitionControl, "");
            resources.ApplyResources(this.dataDefinitionControl, "dataDefinitionControl");
            this.toolTip.SetSuperTip(this.dataDefinitionControl, null);
            // 
            // topPanel
            // 
            this.helpTopicProvider.SetHelpFile(this.topPanel, "");
            this.helpTopicProvider.SetHelpTopic(this.topPanel, "");
            resources.ApplyResources(this.topPanel, "topPanel");
            this.toolTip.SetSuperTip(this.topPanel, null);
            // 
            // basicGroup
            // 
            this.helpTopicProvider.SetHelpFile(this.basicGroup, "");
            this.helpTopicProvider.SetHelpTopic(this.basicGroup, "");
            resources.ApplyResources(this.basicGroup, "basicGroup");
            this.toolTip.SetSuperTip(this.basicGroup, null);
            // 
            // addNewLineEdit
            // 
            this.helpTopicProvider.SetHelpFile(this.addNewLineEdit, "");
            this.helpTopicProvider.SetHelpTopic(this.addNewLineEdit, "");
            resources.ApplyResources(this.addNewLineEdit, "addNewLineEdit");
            this.addNewLineEdit.Name = "addNewLineEdit";
            this.addNewLineEdit.Properties.Caption = resources.GetString("addNewLineEdit.Properties.Caption");
            // 
            // sourceColumnLabel
            // 
            this.helpTopicProvider.SetHelpFile(this.sourceColumnLabel, "");
            this.helpTopicProvider.SetHelpTopic(this.sourceColumnLabel, "");
            resources.ApplyResources(this.sourceColumnLabel, "sourceColumnLabel");
            this.sourceColumnLabel.Name = "sourceColumnLabel";
            // 
            // sourceColumnEdit
            // 
            this.helpTopicProvider.SetHelpFile(this.sourceColumnEdit, "");
            this.helpTopicProvider.SetHelpTopic(this.sourceColumnEdit, "");
            resources.ApplyResources(this.sourceColumnEdit, "sourceColumnEdit");
            this.sourceColumnEdit.Name = "sourceColumnEdit";
            this.sourceColumnEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});

            // 
            // ScriptTabConfigControl
            // 
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "ScriptTabConfigControl";
            this.toolTip.SetSuperTip(this, null);
            ((System.ComponentModel.ISupportInitialize)(this.bottomPanel)).EndInit();
            this.bottomPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bottomGroup)).EndInit();
            this.bottomGroup.ResumeLayout(false);
            this.bottomGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.topPanel)).EndInit();
            this.topPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.basicGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.addNewLineEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sourceColumnEdit.Properties)).EndInit();
            this.ResumeLayout(false);

        }

    }
}
