/*
 * Edits an ObjectListDefinition on top of the schema-list editor. The Definition setter fills the
 * owner-column text, the in-schema box and the two tab pickers from a definition. The getter
 * writes those editor values back into the definition returned by the base control. While the
 * in-schema box is checked, the control also offers and supplies a Schema parameter to the data
 * definition editor.
 */
using System.Collections.Generic;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.ObjectList
{
    public sealed partial class ObjectListConfigControl : SchemaList.SchemaListConfigControl
    {
        public ObjectListConfigControl()
        {
            InitializeComponent();
            // Parameters are switched on because DataParameters and AvailableParameters below can
            // expose a Schema parameter.
            DataDefinitionControl.AllowParameters = true;
        }

        protected override void UpdateAvailableColumns(List<string> columns)
        {
            base.UpdateAvailableColumns(columns);

            // The owner-column picker offers the same column names the base control has just
            // received. Clearing first stops repeated calls from piling up duplicate entries.
            ownerColumnEdit.Properties.Items.Clear();
            ownerColumnEdit.Properties.Items.AddRange(columns);
        }

        public override BaseTrlDefinition Definition
        {
            get
            {
                // The base getter supplies the definition object, and the cast requires it to be
                // an ObjectListDefinition. Empty owner text is stored as null, so SaveDefinition
                // leaves out the OwnerColumn attribute.
                ObjectListDefinition def = (ObjectListDefinition)base.Definition;
                if (!string.IsNullOrEmpty(ownerColumnEdit.Text))
                {
                    def.OwnerColumn = ownerColumnEdit.Text;
                }
                else
                {
                    def.OwnerColumn = null;
                }
                // Picking the leading "(none)" entry gives a string EditValue, which the as-cast
                // turns into null, so no tab is stored. The relation tab works the same way.
                def.ColumnTab = columnTabEdit.EditValue as BaseTrlDefinition;
                def.RelationTab = relationTabEdit.EditValue as BaseTrlDefinition;
                def.InSchema = inSchemaEdit.Checked;
                return def;
            }
            set
            {
                ObjectListDefinition def = (ObjectListDefinition)value;
                ownerColumnEdit.Text = def.OwnerColumn;
                inSchemaEdit.Checked = def.InSchema;

                // Each tab picker lists a "(none)" entry followed by every tab in TabTrls. When
                // the definition has no column tab, no item is selected here.
                columnTabEdit.Properties.Items.Clear();
                columnTabEdit.Properties.Items.Add(Global.GetString("(none)"));
                foreach (BaseTrlDefinition trl in def.TabTrls)
                {
                    columnTabEdit.Properties.Items.Add(trl);
                }
                if (def.ColumnTab != null)
                {
                    columnTabEdit.SelectedItem = def.ColumnTab;
                }

                relationTabEdit.Properties.Items.Clear();
                relationTabEdit.Properties.Items.Add(Global.GetString("(none)"));
                foreach (BaseTrlDefinition trl in def.TabTrls)
                {
                    relationTabEdit.Properties.Items.Add(trl);
                }
                if (def.RelationTab != null)
                {
                    relationTabEdit.SelectedItem = def.RelationTab;
                }

                // The base setter runs last, after this control's own editors have been filled.
                base.Definition = value;
            }
        }

        /// <summary>
        /// A Schema parameter set to ExampleSchema is returned only while the in-schema box is
        /// checked. Otherwise null means no parameters.
        /// </summary>
        protected override Dictionary<string, object> DataParameters(DataDefinitionItem item)
        {
            if (inSchemaEdit.Checked)
            {
                Dictionary<string, object> ret = new Dictionary<string, object>();
                ret["Schema"] = ExampleSchema;
                return ret;
            }
            return null;
        }

        /// <summary>
        /// Kept in step with DataParameters: the Schema name is offered only while the in-schema
        /// box is checked.
        /// </summary>
        protected override string[] AvailableParameters(DataDefinitionItem item)
        {
            if (inSchemaEdit.Checked)
            {
                return new string[] { "Schema" };
            }
            return null;
        }
    }
}
