/*
 * Edits a relation-tab definition made of four data definitions (References, Referenced By, Source
 * Columns, Destination Columns) and a set of result-column names, using one set of four combo
 * boxes whose meaning changes with the item selected in dataDefinitionControl. The Definition
 * setter builds the item list and loads the boxes. Each selection change first calls SaveItem to
 * write the boxes back into the definition for the previously shown item (tracked by currentItem),
 * then relabels and refills them for the new item. The getter runs the same flush before copying
 * each item's definition text into the result. exampleConstraint is shared by both column items
 * and feeds the "Constraint" preview parameter.
 */
namespace Quest.Toad.Odbc.Scheme.RelationTab
{
	using System;
    using System.Collections.Generic;

    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Mask;
	
	using Quest.Toad.Util;
    using Toad.Odbc.Scheme.Editor;

    public sealed partial class RelationTabConfigControl : BaseDataConfigControl
	{
        /// <summary>
        /// Item whose values the combo boxes are showing; SaveItem writes only for this item, and
        /// null means there is nothing to write back.
        /// </summary>
        private DataDefinitionItem currentItem;
        /// <summary>
        /// Constraint name typed in the first box while a column item is selected. It lives only in
        /// this control, never in the definition, and is shared by Source Columns and Destination
        /// Columns.
        /// </summary>
        private string exampleConstraint;

		public RelationTabConfigControl()
		{
			InitializeComponent();
            DataDefinitionControl.BringToFront();
		}

        public override BaseTrlDefinition Definition
        {
            get
            {
                // The cast throws if the base holds some other definition type.
                RelationTabDefinition result = (RelationTabDefinition)base.Definition;
                // Flushes edits still sitting in the combo boxes, so the returned definition
                // includes what the user typed for the selected item.
                SaveItem();
                // Items are matched by Id; an item with any other Id is skipped, leaving that
                // definition field unchanged.
                foreach (DataDefinitionItem item in dataDefinitionControl.DataDefinitions)
                {
                    switch (item.Id)
                    {
                        case "REFERENCES":
                            result.ReferencesDefinition = item.Definition;
                            break;
                        case "REFERENCEDBY":
                            result.ReferencedByDefinition = item.Definition;
                            break;
                        case "SOURCECOLUMNS":
                            result.SourceColumnsDefinition = item.Definition;
                            break;
                        case "DESTINATIONCOLUMNS":
                            result.DestinationColumnsDefinition = item.Definition;
                            break;
                    }
                }
                return result;
            }
            set
            {
                RelationTabDefinition definition = (RelationTabDefinition)value;
                List<DataDefinitionItem> dataDefinitions = new List<DataDefinitionItem>();
                // Ids are fixed keys that the getter, the selection handler and SaveItem all
                // switch on; only the display names go through Global.GetString.
                dataDefinitions.Add(new DataDefinitionItem(definition.ReferencesDefinition, "REFERENCES", Global.GetString("References")));
                dataDefinitions.Add(new DataDefinitionItem(definition.ReferencedByDefinition, "REFERENCEDBY", Global.GetString("Referenced By")));
                dataDefinitions.Add(new DataDefinitionItem(definition.SourceColumnsDefinition, "SOURCECOLUMNS", Global.GetString("Source Columns")));
                dataDefinitions.Add(new DataDefinitionItem(definition.DestinationColumnsDefinition, "DESTINATIONCOLUMNS", Global.GetString("Destination Columns")));
                dataDefinitionControl.DataDefinitions = dataDefinitions;
                // Write pending edits back to the previous definition, then forget its item so
                // the handler below does not copy them into the new definition.
                SaveItem();
                currentItem = null;
                // Assigned after SaveItem, so the flush above still writes into the old definition
                // held by the base.
                base.Definition = value;
                // Called directly with null arguments to load the boxes for the new selection. Its
                // own SaveItem call does nothing here because currentItem was just cleared.
                dataDefinitionControl_SelectedItemChanged(null, null);
            }
        }

        /// <summary>
        /// Builds the parameter values used when running an item's definition for a preview.
        /// </summary>
        protected override Dictionary<string, object> DataParameters(DataDefinitionItem item)
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            result["Schema"] = ExampleSchema;
            Quest.Toad.Trl.ITrl trl = ExampleObjectTrl;
            if (trl != null)
            {
                result["Object"] = trl.Parser.DatabaseObject;
                // Owner is added only when the parser returned at least one extra part; otherwise
                // the key is absent, not null.
                if (trl.Parser.Extra != null && trl.Parser.Extra.Length > 0)
                {
                    result["Owner"] = trl.Parser.Extra[0];
                }
            }
            // May be null or empty if no constraint name has been typed yet.
            result["Constraint"] = exampleConstraint;
            return result;
        }

        /// <summary>
        /// Only the column items offer "Constraint", matching the extra value DataParameters
        /// supplies.
        /// </summary>
        protected override string[] AvailableParameters(DataDefinitionItem item)
        {
            // Tests the control's selected item, not the item argument; "SOURCECOLUMNS" and
            // "DESTINATIONCOLUMNS" are the Ids ending in "COLUMNS".
            if (dataDefinitionControl.SelectedItem.Id.EndsWith("COLUMNS"))
            {
                return new string[] { "Schema", "Owner", "Object", "Constraint" };
            }
            else
            {
                return new string[] { "Schema", "Owner", "Object" };
            }
        }

        private void dataDefinitionControl_SelectedItemChanged(object sender, DataDefinitionControl.SelectedItemChangedArgs args)
        {
            // Must run before the boxes are relabelled and refilled, or the previous item's edits
            // would be lost or written to the wrong fields.
            SaveItem();
            switch (dataDefinitionControl.SelectedItem.Id)
            {
                case "REFERENCES":
                case "REFERENCEDBY":
                    firstColumnLabel.Text = Global.GetString("Table Column:");
                    secondColumnLabel.Text = Global.GetString("Owner Column:");
                    thirdColumnLabel.Text = Global.GetString("Database Column:");
                    fourthColumnLabel.Text = Global.GetString("Constraint Column:");
                    // Both table items use all four boxes, so the second and fourth boxes are
                    // shown again after a column item hid them.
                    secondColumnEdit.Visible = true;
                    fourthColumnEdit.Visible = true;
                    break;
                case "SOURCECOLUMNS":
                case "DESTINATIONCOLUMNS":
                    firstColumnLabel.Text = Global.GetString("Constraint Name:");
                    // With the second and fourth boxes hidden, their labels carry hint text
                    // instead of field names.
                    secondColumnLabel.Text = Global.GetString("(Use to generate preview)");
                    thirdColumnLabel.Text = Global.GetString("Column name:");
                    fourthColumnLabel.Text = Global.GetString("(Leave empty to use all columns)");
                    secondColumnEdit.Visible = false;
                    fourthColumnEdit.Visible = false;
                    break;
            }
            // The 'as' cast yields null when no relation-tab definition is set; the else branch
            // then clears the boxes and currentItem so a later SaveItem writes nothing.
            RelationTabDefinition definition = base.Definition as RelationTabDefinition;
            if (definition != null)
            {
                currentItem = dataDefinitionControl.SelectedItem;
                switch (currentItem.Id)
                {
                    case "REFERENCES":
                        firstColumnEdit.Text = definition.ReferencesTableNameColumn;
                        secondColumnEdit.Text = definition.ReferencesTableOwnerColumn;
                        thirdColumnEdit.Text = definition.ReferencesTableSchemaColumn;
                        fourthColumnEdit.Text = definition.ReferencesContraintNameColumn;
                        break;
                    case "REFERENCEDBY":
                        firstColumnEdit.Text = definition.ReferencedByTableNameColumn;
                        secondColumnEdit.Text = definition.ReferencedByTableOwnerColumn;
                        thirdColumnEdit.Text = definition.ReferencedByTableSchemaColumn;
                        fourthColumnEdit.Text = definition.ReferencedByContraintNameColumn;
                        break;
                    case "SOURCECOLUMNS":
                        // Both column items show the same shared exampleConstraint, so switching
                        // between them keeps the constraint name typed on either one.
                        firstColumnEdit.Text = exampleConstraint;
                        thirdColumnEdit.Text = definition.SourceColumnNameColumn;
                        break;
                    case "DESTINATIONCOLUMNS":
                        firstColumnEdit.Text = exampleConstraint;
                        thirdColumnEdit.Text = definition.DestinationColumnNameColumn;
                        break;
                }
            }
            else
            {
                currentItem = null;
                // Clears all four boxes at once, including any hidden ones.
                firstColumnEdit.Text = secondColumnEdit.Text = thirdColumnEdit.Text = fourthColumnEdit.Text = null;
            }
        }

        /// <summary>
        /// Copies the combo box text into the definition fields that belong to currentItem. Empty
        /// text is stored as null, so "" becomes null while "TABLE_NAME" is stored as is. For the
        /// column items, the hidden second and fourth boxes are not read.
        /// </summary>
        private void SaveItem()
        {
            if (currentItem != null)
            {
                // A hard cast: this throws if currentItem is set while the base holds another
                // definition type.
                RelationTabDefinition definition = (RelationTabDefinition)base.Definition;
                switch (currentItem.Id)
                {
                    case "REFERENCES":
                        if (String.IsNullOrEmpty(firstColumnEdit.Text))
                        {
                            definition.ReferencesTableNameColumn = null;
                        }
                        else
                        {
                            definition.ReferencesTableNameColumn = firstColumnEdit.Text;
                        }
                        if (String.IsNullOrEmpty(secondColumnEdit.Text))
                        {
                            definition.ReferencesTableOwnerColumn = null;
                        }
                        else
                        {
                            definition.ReferencesTableOwnerColumn = secondColumnEdit.Text;
                        }
                        if (String.IsNullOrEmpty(thirdColumnEdit.Text))
                        {
                            definition.ReferencesTableSchemaColumn = null;
                        }
                        else
                        {
                            definition.ReferencesTableSchemaColumn = thirdColumnEdit.Text;
                        }
                        if (String.IsNullOrEmpty(fourthColumnEdit.Text))
                        {
                            definition.ReferencesContraintNameColumn = null;
                        }
                        else
                        {
                            definition.ReferencesContraintNameColumn = fourthColumnEdit.Text;
                        }
                        break;
                    case "REFERENCEDBY":
                        if (String.IsNullOrEmpty(firstColumnEdit.Text))
                        {
                            definition.ReferencedByTableNameColumn = null;
                        }
                        else
                        {
                            definition.ReferencedByTableNameColumn = firstColumnEdit.Text;
                        }
                        if (String.IsNullOrEmpty(secondColumnEdit.Text))
                        {
                            definition.ReferencedByTableOwnerColumn = null;
                        }
                        else
                        {
                            definition.ReferencedByTableOwnerColumn = secondColumnEdit.Text;
                        }
                        if (String.IsNullOrEmpty(thirdColumnEdit.Text))
                        {
                            definition.ReferencedByTableSchemaColumn = null;
                        }
                        else
                        {
                            definition.ReferencedByTableSchemaColumn = thirdColumnEdit.Text;
                        }
                        if (String.IsNullOrEmpty(fourthColumnEdit.Text))
                        {
                            definition.ReferencedByContraintNameColumn = null;
                        }
                        else
                        {
                            definition.ReferencedByContraintNameColumn = fourthColumnEdit.Text;
                        }
                        break;
                    case "SOURCECOLUMNS":
                        // Kept exactly as typed, so an empty string is not turned into null here,
                        // unlike the definition fields.
                        exampleConstraint = firstColumnEdit.Text;
                        if (String.IsNullOrEmpty(thirdColumnEdit.Text))
                        {
                            definition.SourceColumnNameColumn = null;
                        }
                        else
                        {
                            definition.SourceColumnNameColumn = thirdColumnEdit.Text;
                        }
                        break;
                    case "DESTINATIONCOLUMNS":
                        exampleConstraint = firstColumnEdit.Text;
                        if (String.IsNullOrEmpty(thirdColumnEdit.Text))
                        {
                            definition.DestinationColumnNameColumn = null;
                        }
                        else
                        {
                            definition.DestinationColumnNameColumn = thirdColumnEdit.Text;
                        }
                        break;
                }
            }
        }
    }
}
