/*
 * A property-grid editor for EditorData values that opens a modal ColumnEnrolmentForm. It joins
 * ValuesList into a comma-separated list of available columns, passes the current ObjectValue text
 * as the chosen ones, and on OK wraps the form's ResultString in a new EditorData. It writes this
 * back through the property descriptor in whichever type the property currently holds. An
 * EditorData with BanEdit set turns off the editor's modal button.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Text;
using Quest.Toad.Notification;

namespace Quest.Toad.Oracle.Doe.Table.Common.Editors {
    public sealed class ColumnEnrolmentEditor : System.Drawing.Design.UITypeEditor {
        /// <summary>
        /// Once EditValue meets a BanEdit value this becomes false, and nothing here sets it back
        /// to true, so GetEditStyle reports None for this editor instance from then on.
        /// </summary>
        private bool _show = true;

        /// <summary>
        /// Values that are not EditorData, and BanEdit values, are returned unchanged without
        /// showing the dialog.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
            object result = value;
            Doe.Common.Editors.EditorData data = value as Doe.Common.Editors.EditorData;
            if (data == null) {
                return value;
            } else {
                if (data.BanEdit) {
                    this._show = false;
                    return value;
                }
            }

            try {
                StringBuilder sb = new StringBuilder();
                string oldData = "";
                if (data.ObjectValue != null) {
                    oldData = data.ObjectValue.ToString();
                }

				// Example: ValuesList [A, B, C] becomes "A, B, C"; a null ValuesList gives an
				// empty string.
				if (data.ValuesList != null) {
					for (int i = 0; i < data.ValuesList.Count; i++) {
						if (i == 0) {
							sb.Append(data.ValuesList[i].ToString());
						} else {
							sb.Append(", ").Append(data.ValuesList[i].ToString());
						}
					}
				}

                ColumnEnrolmentForm dialog = new ColumnEnrolmentForm(sb.ToString(), oldData);
                if (!string.IsNullOrEmpty(data.Title1)) {
                    dialog.Title1 = data.Title1;
                }

                if (!string.IsNullOrEmpty(data.Title2)) {
                    dialog.Title2 = data.Title2;
                }

                if (!string.IsNullOrEmpty(data.CommonTitle)) {
                    dialog.CommonTitle = data.CommonTitle;
                }

                // Only DialogResult.OK changes anything; on any other result the original value is
                // returned.
                dialog.ShowDialog();
                if (dialog.DialogResult == DialogResult.OK) {
                    Doe.Common.Editors.EditorData result1 = new Doe.Common.Editors.EditorData(dialog.ResultString);
                    result1.ObjectValue = dialog.ResultString;
                    result = result1;

                    // The write-back matches the property's current value type. A string property
                    // gets the plain ResultString, an EditorData property gets the wrapper, and
                    // any other type is left unset, though the wrapper is still returned.
                    object source = context.PropertyDescriptor.GetValue(context.Instance);
                    if (source.GetType() == result1.ObjectValue.GetType()) {
                        context.PropertyDescriptor.SetValue(context.Instance, result1.ObjectValue);
                    } else if (source.GetType() == result1.GetType()) {
                        context.PropertyDescriptor.SetValue(context.Instance, result1);
                    }
                }
            } catch (Exception exc) {
                // Exceptions are reported, not rethrown, and the method returns whatever result
                // holds at that point.
                NotificationManager.Exception(this, exc, true);
            }
            return result;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
            if (this._show) {
                return UITypeEditorEditStyle.Modal;
            } else {
                return System.Drawing.Design.UITypeEditorEditStyle.None;
            }
        }
    }
}
