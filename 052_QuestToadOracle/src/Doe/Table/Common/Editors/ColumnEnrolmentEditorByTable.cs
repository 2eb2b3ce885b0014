/*
 * A property-grid editor for EditorDataTable values. It first loads the columns of the table named
 * by TempValueTableName and TempValueSchemaName into ValuesList, then hands the same object to a
 * new ColumnEnrolmentEditor to show the picker and write the result back.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using Quest.Toad.Notification;

namespace Quest.Toad.Oracle.Doe.Table.Common.Editors {
    public sealed class ColumnEnrolmentEditorByTable : System.Drawing.Design.UITypeEditor {

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
            object result = value;
            EditorDataTable data = value as EditorDataTable;
            if (data == null) {
                return value;
            }

            try {
                // ValuesList is replaced on every edit, so the choices always reflect the table
                // and schema currently set.
                data.ValuesList = data.CommonTableAttributes.GetColumnsListForTable(data.TempValueTableName, data.TempValueSchemaName);

                // A fresh editor per call means its BanEdit flag never carries over, and this
                // editor always reports Modal.
                ColumnEnrolmentEditor editor = new ColumnEnrolmentEditor();
                Doe.Common.Editors.EditorData result1 = (Doe.Common.Editors.EditorData)editor.EditValue(context, provider, data);
                return result1;
            } catch (Exception exc) {
                NotificationManager.Exception(this, exc, true);
            }
            return result;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
            return UITypeEditorEditStyle.Modal;
        }
    }
}
