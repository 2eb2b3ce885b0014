/*
 * Edits a table's name, schema and type in place on a TableAttributes object. Activate stores that
 * object and fills the controls from it, so it must run before any edit reaches the change
 * handlers. For the type combo, Activate builds a map from display label to enum value. The combo
 * shows the labels, and its selection handler turns the chosen label back into the enum through
 * the map. Alter shows the current values read-only. Create and CreateLike start with a blank name
 * and a choice of schemas.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Quest.Toad.Controls;
using Quest.Toad.Map;
using Quest.Toad.Oracle.Doe.Common.Enums;
using Quest.Toad.Oracle.Doe.Table.Enums;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Doe.Table.Common
{
    public sealed class TableNameOwnerTypeControl : BaseUserControl
    {
        /// <summary>
        /// Set by Activate, then written back to by the three change handlers.
        /// </summary>
        private TableAttributes _tableAttrs;
        /// <summary>
        /// Label shown in comboBoxTableType mapped to its TableEnumTableType; built in Activate,
        /// read on selection change.
        /// </summary>
        private Hashtable hashTableTypes;
        private IContainer components;
        private Label labelTableName;
        private Label labelSchema;
        private Label labelTableType;
        public TextEdit textBoxTableName;
        private ComboBoxEdit comboBoxSchema;
        private ComboBoxEdit comboBoxTableType;

        public TableNameOwnerTypeControl()
        {
            InitializeComponent();
        }

        public void Activate(TableAttributes tableAttrs)
        {
            _tableAttrs = tableAttrs;

            // Stays empty if the current type gets no label, and the combo is then given an empty
            // selection.
            string SelectedTableType = "";

            hashTableTypes = new Hashtable();

            // In the analysts build only Global Temporary, Index-Organized and Standard get
            // labels; every other type maps to an empty string and is skipped.
            bool isAnalysts = MapValidation.IsAnalystsApp();

            foreach (object o in Enum.GetValues(_tableAttrs.TableType.GetType()))
            {
                string s = string.Empty;
                Oracle.Doe.Table.Enums.TableEnumTableType t = (Oracle.Doe.Table.Enums.TableEnumTableType) o;

                if (!isAnalysts && t == Oracle.Doe.Table.Enums.TableEnumTableType.AdvancedQueuing)
                    s = Global.GetString("Advanced Queuing");
                else if (!isAnalysts && t == Oracle.Doe.Table.Enums.TableEnumTableType.Clustered)
                    s = Global.GetString("Clustered");
                else if (!isAnalysts && t == Oracle.Doe.Table.Enums.TableEnumTableType.External)
                    s = Global.GetString("External");
                else if (t == Oracle.Doe.Table.Enums.TableEnumTableType.GlobalTemporary)
                    s = Global.GetString("Global Temporary");
                else if (t == Oracle.Doe.Table.Enums.TableEnumTableType.IndexOrganized)
                    s = Global.GetString("Index-Organized");
                else if (t == Oracle.Doe.Table.Enums.TableEnumTableType.Standard)
                    s = Global.GetString("Standard");
                else if (!isAnalysts)
                    s = t.ToString();

                // Empty labels are dropped, and a repeated label keeps the first enum value that
                // produced it.
                if (!hashTableTypes.ContainsKey(s) && !string.IsNullOrEmpty(s))
                    hashTableTypes.Add(s, t);

                if (t == _tableAttrs.TableType)
                    SelectedTableType = s;
            }

            comboBoxTableType.Properties.Items.BeginUpdate();

            try
            {
                // Items are added in Hashtable key order, not enum declaration order, and this
                // combo is not Sorted.
                foreach (string s1 in hashTableTypes.Keys)
                {
                    Table.Enums.TableEnumTableType t = (Table.Enums.TableEnumTableType) hashTableTypes[s1];

                    // A new table lists every labelled type; an existing table lists only its
                    // current type, so it cannot be switched.
                    if (_tableAttrs.NewTable || _tableAttrs.TableType == t)
                        comboBoxTableType.Properties.Items.Add(s1);
                }
            }
            finally
            {
                comboBoxTableType.Properties.Items.EndUpdate();
            }

            comboBoxTableType.SelectedItem = SelectedTableType;

            // Create and CreateLike offer every schema in ArrSchemas; any other action shows the
            // existing quoted name and only the table's own schema.
            if (_tableAttrs.CreateAction == EnumActionType.Create || _tableAttrs.CreateAction == EnumActionType.CreateLike)
            {
                textBoxTableName.Text = string.Empty;
                comboBoxSchema.Properties.Items.AddRange(_tableAttrs.ArrSchemas);
            }
            else
            {
                textBoxTableName.Text = TableAttributes.SmartQuoteStr(_tableAttrs.ITrl.Name);
                comboBoxSchema.Properties.Items.Add(TableAttributes.SmartQuoteStr(_tableAttrs.SchemaName));
            }

            // Matches against the SmartQuoteStr form, the same form used when the items were
            // added.
            comboBoxSchema.SelectedItem = TableAttributes.SmartQuoteStr(_tableAttrs.SchemaName);
            
            Enabled = true;
            // Alter locks all three fields (an existing table keeps its name, schema and type); create
            // and create-like leave them editable.
            if (_tableAttrs.CreateAction == EnumActionType.Alter)
                textBoxTableName.Enabled = comboBoxTableType.Enabled = comboBoxSchema.Enabled = false;
        }

        [Description("Name Control")]
        public TextEdit NameControl => textBoxTableName;

        public void TableNameFocus()
        {
            textBoxTableName.Focus();
        }

        public void TableTypeFocus()
        {
            comboBoxTableType.Focus();
        }

        private void textBoxTableName_TextChanged(object sender, EventArgs e)
        {
            // Stores the text as typed, without the SmartQuoteStr quoting that Activate applied
            // when filling the box.
            _tableAttrs.TableName = textBoxTableName.Text;
        }

        private void comboBoxSchema_SelectedIndexChanged(object sender, EventArgs e)
        {
            _tableAttrs.SchemaName = comboBoxSchema.Text;
        }

        private void comboBoxTableType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The lookup always finds a key, because the combo was filled only from hashTableTypes
            // keys.
            string s = comboBoxTableType.SelectedItem.ToString();
            Table.Enums.TableEnumTableType t = (Table.Enums.TableEnumTableType) hashTableTypes[s];
            _tableAttrs.TableType = t;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Limits the name to 30 characters, sorts the schema list, and makes both combos pick-only
        /// through DisableTextEditor, so their text cannot be typed.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TableNameOwnerTypeControl));
            labelTableName = new Label();
            labelSchema = new Label();
            labelTableType = new Label();
            textBoxTableName = new TextEdit();
            comboBoxSchema = new ComboBoxEdit();
            comboBoxTableType = new ComboBoxEdit();
            ((ISupportInitialize) textBoxTableName.Properties).BeginInit();
            ((ISupportInitialize) comboBoxSchema.Properties).BeginInit();
            ((ISupportInitialize) comboBoxTableType.Properties).BeginInit();
            SuspendLayout();

            helpTopicProvider.SetHelpFile(labelTableName, "");
            helpTopicProvider.SetHelpTopic(labelTableName, "");
            resources.ApplyResources(labelTableName, "labelTableName");
            labelTableName.Name = "labelTableName";
            ((ToolTipController) toolTip).SetSuperTip(labelTableName, null);

            helpTopicProvider.SetHelpFile(labelSchema, "");
            helpTopicProvider.SetHelpTopic(labelSchema, "");
            resources.ApplyResources(labelSchema, "labelSchema");
            labelSchema.Name = "labelSchema";
            ((ToolTipController) toolTip).SetSuperTip(labelSchema, null);

            helpTopicProvider.SetHelpFile(labelTableType, "");
            helpTopicProvider.SetHelpTopic(labelTableType, "");
            resources.ApplyResources(labelTableType, "labelTableType");
            labelTableType.Name = "labelTableType";
            ((ToolTipController) toolTip).SetSuperTip(labelTableType, null);

            resources.ApplyResources(textBoxTableName, "textBoxTableName");
            helpTopicProvider.SetHelpFile(textBoxTableName, "");
            helpTopicProvider.SetHelpTopic(textBoxTableName, "");
            textBoxTableName.Name = "textBoxTableName";
            textBoxTableName.Properties.MaxLength = 30;
            textBoxTableName.TextChanged += textBoxTableName_TextChanged;

            resources.ApplyResources(comboBoxSchema, "comboBoxSchema");
            helpTopicProvider.SetHelpFile(comboBoxSchema, "");
            helpTopicProvider.SetHelpTopic(comboBoxSchema, "");
            comboBoxSchema.Name = "comboBoxSchema";
            comboBoxSchema.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            comboBoxSchema.Properties.Sorted = true;
            comboBoxSchema.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            comboBoxSchema.SelectedIndexChanged += comboBoxSchema_SelectedIndexChanged;

            resources.ApplyResources(comboBoxTableType, "comboBoxTableType");
            helpTopicProvider.SetHelpFile(comboBoxTableType, "");
            helpTopicProvider.SetHelpTopic(comboBoxTableType, "");
            comboBoxTableType.Name = "comboBoxTableType";
            comboBoxTableType.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            comboBoxTableType.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            comboBoxTableType.SelectedIndexChanged += comboBoxTableType_SelectedIndexChanged;

            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(comboBoxTableType);
            Controls.Add(comboBoxSchema);
            Controls.Add(textBoxTableName);
            Controls.Add(labelTableType);
            Controls.Add(labelSchema);
            Controls.Add(labelTableName);
            helpTopicProvider.SetHelpFile(this, "");
            helpTopicProvider.SetHelpTopic(this, "");
            Name = "TableNameOwnerTypeControl";
            ((ToolTipController) toolTip).SetSuperTip(this, null);
            ((ISupportInitialize) textBoxTableName.Properties).EndInit();
            ((ISupportInitialize) comboBoxSchema.Properties).EndInit();
            ((ISupportInitialize) comboBoxTableType.Properties).EndInit();
            ResumeLayout(false);
        }
    }
}
