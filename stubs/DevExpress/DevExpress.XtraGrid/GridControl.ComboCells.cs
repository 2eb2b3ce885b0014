// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid
{
    public partial class GridControl
    {
        /// <summary>While a combo cell's editor events run (inside the grid's commit of the cell), the grid reads its list again
        /// only once the commit is over.</summary>
        private bool ParsingComboCell { get; set; }

        /// <summary>
        /// A cell of a column that edits in a combo box. A text typed in it that the row's field can't hold as it is (an
        /// object the owner makes from the text) and that reads as one of the combo's items is that item picked: the combo's
        /// Closed is raised, as when its list closes on a pick, and the field gets the item. Another such text is the combo
        /// editor's new value: its EditValueChanging (which may refuse it) and EditValueChanged are raised with an editor
        /// holding the text, and the cell takes what their handlers put in the field.
        /// </summary>
        private sealed class ComboTextCell : DataGridViewTextBoxCell
        {
            public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle,
                TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
            {
                var col = OwningColumn == null ? null : OwningColumn.Tag as GridColumn;
                var combo = col == null ? null : col.ColumnEdit as RepositoryItemComboBox;
                object row = RowIndex < 0 ? null : DataGridView.Rows[RowIndex].DataBoundItem;
                PropertyDescriptor field = row == null ? null : TypeDescriptor.GetProperties(row)[col.FieldName];
                if (combo == null || combo is RepositoryItemImageComboBox || field == null || !(formattedValue is string)
                    || field.PropertyType.IsInstanceOfType(formattedValue) || field.Converter.CanConvertFrom(typeof(string)))
                    return base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
                var editor = new BaseEdit { EditValue = formattedValue };
                var owner = (GridControl)DataGridView.Parent;
                object item = combo.Items.Cast<object>().FirstOrDefault(i => field.PropertyType.IsInstanceOfType(i)
                    && string.Equals(i.ToString(), (string)formattedValue, StringComparison.OrdinalIgnoreCase));
                if (item != null && owner.ParsingComboCell) return item; // posted by a Closed handler (PostEditor)
                owner.ParsingComboCell = true;
                try
                {
                    if (item != null) combo.RaiseClosed(editor);
                    else if (combo.RaiseComboEditValueChanging(editor, field.GetValue(row), formattedValue))
                        combo.RaiseEditValueChanged(editor);
                }
                finally { owner.ParsingComboCell = false; }
                return item ?? field.GetValue(row);
            }
        }
    }
}
