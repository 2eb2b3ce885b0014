/*
 * Supplies the collection editor form for table type columns. It sets the form's editable flag
 * from the edited instance and makes new items as ColumnProperties built from that instance's Trl.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Quest.Toad.SAPHana.Doe.Common.Editor.CollectionEditor;
using Quest.Toad.SAPHana.Doe.Common.Column;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Gui;
using Quest.Toad.SAPHana.Doe.SAPHana.Function;

namespace Quest.Toad.SAPHana.Doe.SAPHana.Function {
    public class TableTypeColumnEditor : DoeCollectionEditor {
        protected override DoeCollectionEditorForm CreateForm(ITypeDescriptorContext context) {
            // Get the default form
            DoeCollectionEditorForm embeddedForm = new DoeCollectionEditorForm();
            // The form stays read-only when there is no context or the instance does not implement
            // IEditable.
            bool editable = false;

            if (context != null) {
                IEditable editObject = context.Instance as IEditable;

                if (editObject != null)
                    editable = editObject.Editable;
            }

            // Allow customization of the item instance
            embeddedForm.CreateItemInstanceHandler = new Func<ToadObjectType, object>(
            (ToadObjectType toadObjectTypePar) => {
                // This runs only when the form asks for a new item. The toadObjectTypePar argument
                // is ignored, and the instance must be a FunctionReturnParameterProperties or the
                // cast throws.
                FunctionReturnParameterProperties funcRetPar = (FunctionReturnParameterProperties)context.Instance;
                var um = new ColumnProperties(funcRetPar.Trl);
                return um;
            });

            embeddedForm.Editable = editable;

            return embeddedForm;
        }
    }
}
